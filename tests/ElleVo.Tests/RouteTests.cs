using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ElleVo.RoutePlanning;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using SelraRix;
using SPRouteMapFacade.SPRouteMap.SPMapEvent;
using SPRouteMapFacade.SPRouteMap.SPMapMember.SPMAPLine;
using Xunit;

namespace ElleVo.Tests
{
    /// <summary>
    /// Route planning (issue 9): route paths drawn on the route map page and kept by the server, device plans on them,
    /// and their export to .xls. The stand-in's map engine draws nothing; the clicks a user makes on the map come in
    /// as the engine reports them, through the map callback the page registered.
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
            manager.MainPage.SelectButton(SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_ROUTE);
            Assert.True(manager.WaitFor(() => Page != null && Page.map != null && Page.map.Handle != IntPtr.Zero), "no route map");
        }

        private FormRouteMapRegion Page
        {
            get { return m_routeLeft.formRouteMapRegion; }
        }

        private TreeView Tree
        {
            get { return ManagerFixture.Field<TreeView>(m_routeLeft, "treeViewRoute"); }
        }

        private string Status
        {
            get { return ManagerFixture.Field<ToolStripStatusLabel>(m_manager.MainPage, "toolStripStatusLabelInfo").Text; }
        }

        /// <summary>
        /// A click of the map engine on the route map: one point in a BVMAP_Message.
        /// </summary>
        private void mapClick(MAPEventType eventType, MAPHandleType handleType, double lng, double lat)
        {
            BVMapAdapter.BVMAP_Point point = new BVMapAdapter.BVMAP_Point();
            point.dLat = lat;
            point.dLng = lng;
            IntPtr pPoint = Marshal.AllocHGlobal(Marshal.SizeOf(point));
            Marshal.StructureToPtr(point, pPoint, false);
            BVMapAdapter.BVMAP_Message message = new BVMapAdapter.BVMAP_Message();
            message.iCount = 1;
            message.pData = pPoint;
            IntPtr pMessage = Marshal.AllocHGlobal(Marshal.SizeOf(message));
            Marshal.StructureToPtr(message, pMessage, false);
            m_manager.GlobalParam.globalPage.mainPage.m_mapHandleInfo.onRouteEvent(Page.map.Handle, (int)handleType, (int)eventType, pMessage);
            Marshal.FreeHGlobal(pMessage);
            Marshal.FreeHGlobal(pPoint);
        }

        private void apply()
        {
            ManagerFixture.Call(Page, "buttonApply_Click", null, EventArgs.Empty);
        }

        private void setRoute(string name, int width)
        {
            ManagerFixture.Field<TextBox>(Page.routeManager, "textBoxName").Text = name;
            ManagerFixture.Field<NumericUpDown>(Page.routeManager, "numericUpDownWidth").Value = width;
        }

        private GARNEMEX_Route_Path? route(string name)
        {
            foreach (GARNEMEX_Route_Path path in m_routeLeft.RoutePathRegionMamageCmd.mapRegionRoutePathList)
            {
                if (path.szName == name)
                {
                    return path;
                }
            }
            return null;
        }

        private void clickNode(TreeNode node, MouseButtons button = MouseButtons.Left)
        {
            ManagerFixture.Call(m_routeLeft, "treeViewRoute_NodeMouseClick", null, new TreeNodeMouseClickEventArgs(node, button, 1, 0, 0));
        }

        private TreeNode node(string key)
        {
            TreeNode[] nodes = Tree.Nodes.Find(key, true);
            return nodes.Length == 0 ? null : nodes[0];
        }

        /// <summary>
        /// "New route" from the menu of the route node, three points clicked on the map, name and width, Apply.
        /// </summary>
        private GARNEMEX_Route_Path addRoute(string name, int width)
        {
            ManagerFixture.Call(m_routeLeft, "toolStripMenuItemAddRoute_Click", null, EventArgs.Empty);
            mapClick(MAPEventType.BVMAP_EVENT_TYPE_LCLICK, MAPHandleType.MAP, 116.30, 39.90);
            mapClick(MAPEventType.BVMAP_EVENT_TYPE_LCLICK, MAPHandleType.MAP, 116.31, 39.91);
            mapClick(MAPEventType.BVMAP_EVENT_TYPE_LCLICK, MAPHandleType.MAP, 116.32, 39.93);
            setRoute(name, width);
            apply();
            Assert.True(m_manager.WaitFor(() => route(name) != null), "route not listed: " + Status);
            return route(name).Value;
        }

        private static int e7(double degrees)
        {
            return (int)Math.Round(degrees * 1e7);
        }

        [Fact]
        public void RouteDrawnOnTheMapIsKeptWithItsPointsModifiedAndDeleted()
        {
            string name = "Route " + Guid.NewGuid().ToString("N").Substring(0, 6);
            GARNEMEX_Route_Path path = addRoute(name, 30);
            Assert.Equal(30, path.iWidth);
            Assert.Equal((int)BVMapRegionType.RouteMap, path.iRouteType);
            List<GARNEMEX_Path_Coord> points = path.CoordPointList;
            Assert.Equal(3, points.Count);
            Assert.Equal(e7(39.93), points[2].iLatitude);
            Assert.Equal(e7(116.32), points[2].iLongitude);
            Assert.NotNull(node(path.szID));

            // the route shown again: its line is on the map with its points; rename it and add a point, Apply
            clickNode(node(path.szID));
            MAPFoldLine line = Page.map.MapLineManagerCmd.GetMapLine(path.szID);
            Assert.NotNull(line);
            BVMapAdapter.BVMAP_LineParam lineParam = new BVMapAdapter.BVMAP_LineParam();
            Assert.Equal(0, BVMapAdapter.ManagedLayer_BVMapGetLineParam(IntPtr.Zero, line.Handle, ref lineParam));
            Assert.Equal(3, lineParam.iPoint);
            setRoute(name + " new", 40);
            mapClick(MAPEventType.BVMAP_EVENT_TYPE_LCLICK, MAPHandleType.MAP, 116.33, 39.95);
            apply();
            Assert.True(m_manager.WaitFor(() => route(name + " new") != null), "route not renamed");
            path = route(name + " new").Value;
            Assert.Equal(40, path.iWidth);
            Assert.Equal(4, path.CoordPointList.Count);
            Assert.Equal(e7(39.95), path.CoordPointList[3].iLatitude);

            // delete from the route's menu, confirmed
            m_manager.DialogHandlers[typeof(WinMsgBox)] = f => ((Button)f.Controls.Find("buttonOK", true)[0]).PerformClick();
            Tree.SelectedNode = node(path.szID);
            ManagerFixture.Call(m_routeLeft, "toolStripMenuItemDeleteRoute_Click", null, EventArgs.Empty);
            Assert.True(m_manager.WaitFor(() => route(name + " new") == null && node(path.szID) == null), "route not deleted: " + string.Join(" / ", m_manager.Messages) + " routes " + m_routeLeft.RoutePathRegionMamageCmd.mapRegionRoutePathList.Count);
        }

        [Fact]
        public void RouteNeedsNameWidthAndALine()
        {
            string name = "Checked " + Guid.NewGuid().ToString("N").Substring(0, 6);
            ManagerFixture.Call(m_routeLeft, "toolStripMenuItemAddRoute_Click", null, EventArgs.Empty);
            setRoute("  ", 20);
            apply();
            Assert.Contains("线路名称不能为空", Status);
            setRoute(name, 0);
            apply();
            Assert.Contains("线路半径不能为0", Status);
            setRoute(name, 20);
            apply();
            Assert.Contains("地图未画线", Status);
            m_manager.Pump();
            Assert.Null(route(name));

            // the right-click menu takes the last point back; with the one point left the route is added
            mapClick(MAPEventType.BVMAP_EVENT_TYPE_LCLICK, MAPHandleType.MAP, 116.40, 39.80);
            mapClick(MAPEventType.BVMAP_EVENT_TYPE_LCLICK, MAPHandleType.MAP, 116.41, 39.81);
            mapClick(MAPEventType.BVMAP_EVENT_TYPE_RCLICK, MAPHandleType.NULL, 116.41, 39.81);
            ContextMenuStrip menu = ManagerFixture.Field<ContextMenuStrip>(Page.routeManager, "contextMenuStripMap");
            Assert.True(menu.Visible, "menu");
            menu.Items["toolStripMenuItemDeletePoint"].PerformClick();
            apply();
            Assert.True(m_manager.WaitFor(() => route(name) != null), "route not added: " + Status);
            Assert.Single(route(name).Value.CoordPointList);
            Assert.Equal(e7(39.80), route(name).Value.CoordPointList[0].iLatitude);
        }
    }
}
