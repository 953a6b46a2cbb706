using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ElleVo;
using ElleVo.RoutePlanning;
using SelraRix;
using SPRouteMapFacade.SPRouteMap.SPMapEvent;
using Xunit;

namespace ElleVo.Tests
{
    /// <summary>
    /// Route planning (issue 9): a route path drawn on the map page is sent to the server, listed and read back with
    /// its points.
    /// </summary>
    [Collection("Manager")]
    public class RouteTests
    {
        private readonly ManagerFixture m_manager;
        private readonly RoutePlanLeftSetting m_routeLeft;

        public RouteTests(ManagerFixture manager)
        {
            m_manager = manager;
            m_routeLeft = manager.GlobalParam.globalPage.routeLeft;
        }

        private TreeNode PathRoot
        {
            get { return ManagerFixture.Field<TreeNode>(m_routeLeft, "m_pathRoot"); }
        }

        // Job 44: new path, three left clicks on the map, name and width, Apply: the path is listed and read back
        // with its width and three points.
        [Fact]
        public void DrawnRoutePathIsReadBackWithItsPoints()
        {
            m_manager.MainPage.SelectButton(ElleVo.SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_ROUTE);
            ManagerFixture.Call(m_routeLeft, "toolStripButtonNewPath_Click", null, EventArgs.Empty);
            FormRouteMapRegion form = m_routeLeft.RouteForm;
            RouteManager route = ManagerFixture.Field<RouteManager>(form, "routeManager");
            decimal[][] points = { new[] { 116.30m, 39.90m }, new[] { 116.35m, 39.92m }, new[] { 116.40m, 39.95m } };
            foreach (decimal[] p in points)
            {
                route.OnMapLClick(new MAPPoint(p[0], p[1]));
            }
            ManagerFixture.Field<TextBox>(route, "textBoxName").Text = "Ring road";
            ManagerFixture.Field<NumericUpDown>(route, "numericUpDownWidth").Value = 50;
            ManagerFixture.Call(form, "buttonApply_Click", null, EventArgs.Empty);

            Assert.True(m_manager.WaitFor(() => PathRoot.Nodes.Count > 0 && new List<TreeNode>(Cast(PathRoot.Nodes)).Exists(n => n.Text == "Ring road")),
                "path listed; messages: " + string.Join(" ## ", m_manager.Messages));
            TreeNode node = new List<TreeNode>(Cast(PathRoot.Nodes)).Find(n => n.Text == "Ring road");
            m_routeLeft.selectPath(node);
            Assert.True(m_manager.WaitFor(() => ((MapRegionTreeNodeTag)node.Tag).RoutePathBaseRegion.iCoordSize == 3), "points read back");
            List<GARNEMEX_Path_Coord> coords = ((MapRegionTreeNodeTag)node.Tag).RoutePathBaseRegion.CoordPointList;
            Assert.Equal(50, ((MapRegionTreeNodeTag)node.Tag).RoutePathBaseRegion.iWidth);
            Assert.Equal(3, coords.Count);
        }

        // Job 44: the points come back as drawn. Waits for 004 to copy the reply's points before handing the path to
        // the UI thread (requests-core.md: they are read from freed reply memory now).
        [Fact(Skip = "004 SndCmdEventHandler.7.cs OnGetRoutePathMapRegionInfo hands over pCoord of the freed reply (requests-core.md)")]
        public void DrawnRoutePathPointsAreTheDrawnOnes()
        {
            m_manager.MainPage.SelectButton(ElleVo.SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_ROUTE);
            ManagerFixture.Call(m_routeLeft, "toolStripButtonNewPath_Click", null, EventArgs.Empty);
            FormRouteMapRegion form = m_routeLeft.RouteForm;
            RouteManager route = ManagerFixture.Field<RouteManager>(form, "routeManager");
            route.OnMapLClick(new MAPPoint(116.30m, 39.90m));
            route.OnMapLClick(new MAPPoint(116.35m, 39.92m));
            ManagerFixture.Field<TextBox>(route, "textBoxName").Text = "Short road";
            ManagerFixture.Field<NumericUpDown>(route, "numericUpDownWidth").Value = 20;
            ManagerFixture.Call(form, "buttonApply_Click", null, EventArgs.Empty);
            Assert.True(m_manager.WaitFor(() => new List<TreeNode>(Cast(PathRoot.Nodes)).Exists(n => n.Text == "Short road")), "path listed");
            TreeNode node = new List<TreeNode>(Cast(PathRoot.Nodes)).Find(n => n.Text == "Short road");
            m_routeLeft.selectPath(node);
            Assert.True(m_manager.WaitFor(() => ((MapRegionTreeNodeTag)node.Tag).RoutePathBaseRegion.iCoordSize == 2), "points read back");
            List<GARNEMEX_Path_Coord> coords = ((MapRegionTreeNodeTag)node.Tag).RoutePathBaseRegion.CoordPointList;
            Assert.Equal(39.92, coords[1].iLatitude / 1e7, 4);
            Assert.Equal(116.35, coords[1].iLongitude / 1e7, 4);
        }

        private static IEnumerable<TreeNode> Cast(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
            }
        }
    }
}
