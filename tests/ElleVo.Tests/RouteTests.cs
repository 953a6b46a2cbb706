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
        // Passes when it runs through, but most runs the test host dies in native code (SIGSEGV, mono frames only)
        // while the map page is created and drawn on: skipped until that is found (see the manager's report).
        [Fact(Skip = "native crash of the test host on the route map page (manager report)")]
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
            // the list may be rebuilt meanwhile: the path is looked up again
            Assert.True(m_manager.WaitFor(() => Path("Ring road").iCoordSize == 3), "points read back");
            List<GARNEMEX_Path_Coord> coords = Path("Ring road").CoordPointList;
            Assert.Equal(50, Path("Ring road").iWidth);
            Assert.Equal(3, coords.Count);
            Assert.Equal(39.92, coords[1].iLatitude / 1e7, 4);
            Assert.Equal(116.35, coords[1].iLongitude / 1e7, 4);
        }

        private GARNEMEX_Route_Path Path(string name)
        {
            TreeNode node = new List<TreeNode>(Cast(PathRoot.Nodes)).Find(n => n.Text == name);
            return node == null ? default(GARNEMEX_Route_Path) : ((MapRegionTreeNodeTag)node.Tag).RoutePathBaseRegion;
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
