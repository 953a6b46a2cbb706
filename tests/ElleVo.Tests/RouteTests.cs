/*
 * Exercises route planning over the shared logged-in Manager. Routes are started from the left
 * panel's menu, given points by clicks sent to the route map callback, then named and applied.
 * Each route is looked up in the left panel's list once the server's answer has come through the
 * message loop. Device plans go through the modal add-plan dialog, which is handed to a handler
 * registered before it opens; they are then modified, deleted and exported to .xls through private
 * methods reached by reflection. Random suffixes keep each test's routes and plans apart on the
 * shared server.
 */
using System;
using System.Collections.Generic;
using System.IO;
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
    /// Route planning: route paths drawn on the route map page and kept by the server, device plans on them,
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
            // Tests send clicks to Page.map.Handle, so the page must have created its map window
            // first.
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

        /// <summary>
        /// A click of the map engine on the route map: one point in a BVMAP_Message.
        /// </summary>
        private void mapClick(MAPEventType eventType, MAPHandleType handleType, double lng, double lat)
        {
            // These clicks go to onRouteEvent with the handle type the caller chooses. Longitude
            // comes first here, while MapPoint takes latitude first.
            ManagerFixture.MapMessage(ManagerFixture.MapPoint(lat, lng), message =>
                m_manager.GlobalParam.globalPage.mainPage.m_mapHandleInfo.onRouteEvent(Page.map.Handle, (int)handleType, (int)eventType, message));
        }

        private void apply()
        {
            ManagerFixture.Call(Page, "buttonApply_Click", null, EventArgs.Empty);
        }

        private void setRoute(string name, int width)
        {
            // The name and width controls live on the page's route manager, not on the page
            // itself.
            ManagerFixture.Field<TextBox>(Page.routeManager, "textBoxName").Text = name;
            ManagerFixture.Field<NumericUpDown>(Page.routeManager, "numericUpDownWidth").Value = width;
        }

        private GARNEMEX_Route_Path? route(string name)
        {
            // Returns the first route with this name in the left panel's list. The result is null
            // until the server's answer lists the route, and null again once it is deleted, so
            // WaitFor can poll it in either direction.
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
            // Searches every level of the tree. It returns null rather than throwing, so a wait
            // can poll for a node's removal.
            return nodes.Length == 0 ? null : nodes[0];
        }

        /// <summary>
        /// "New route" from the menu of the route node, three points clicked on the map, name and width, Apply.
        /// </summary>
        private GARNEMEX_Route_Path addRoute(string name, int width)
        {
            // Three clicks on the new route give it its points before the name, width and Apply.
            // The method waits up to the fixture's default ten seconds for the route to be listed,
            // then returns the listed copy.
            ManagerFixture.Call(m_routeLeft, "toolStripMenuItemAddRoute_Click", null, EventArgs.Empty);
            mapClick(MAPEventType.BVMAP_EVENT_TYPE_LCLICK, MAPHandleType.MAP, 116.30, 39.90);
            mapClick(MAPEventType.BVMAP_EVENT_TYPE_LCLICK, MAPHandleType.MAP, 116.31, 39.91);
            mapClick(MAPEventType.BVMAP_EVENT_TYPE_LCLICK, MAPHandleType.MAP, 116.32, 39.93);
            setRoute(name, width);
            apply();
            Assert.True(m_manager.WaitFor(() => route(name) != null), "route not listed: " + m_manager.Status);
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
            // The third click, 116.32/39.93, is kept as 1163200000/399300000.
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
            // The route is looked up by its new name, which proves the rename reached the server.
            Assert.True(m_manager.WaitFor(() => route(name + " new") != null), "route not renamed");
            path = route(name + " new").Value;
            Assert.Equal(40, path.iWidth);
            Assert.Equal(4, path.CoordPointList.Count);
            Assert.Equal(e7(39.95), path.CoordPointList[3].iLatitude);

            // delete from the route's menu, confirmed
            m_manager.DialogHandlers[typeof(WinMsgBox)] = f => ((Button)f.Controls.Find("buttonOK", true)[0]).PerformClick();
            Tree.SelectedNode = node(path.szID);
            ManagerFixture.Call(m_routeLeft, "toolStripMenuItemDeleteRoute_Click", null, EventArgs.Empty);
            // Both the list entry and the tree node must disappear. The failure text lists the
            // closed message texts and the number of routes left.
            Assert.True(m_manager.WaitFor(() => route(name + " new") == null && node(path.szID) == null), "route not deleted: " + string.Join(" / ", m_manager.Messages) + " routes " + m_routeLeft.RoutePathRegionMamageCmd.mapRegionRoutePathList.Count);
        }

        // A copy of a region of the route map is the same region: its path keeps its points, width, buffer time, alarm
        // type and speed limits.
        [Fact]
        public void RouteRegionCopyKeepsItsPathsLimits()
        {
            // The region is built directly, with no page or server, so only the facade's Copy is
            // tested. The action type is set through SetPath, and the speed limits through their
            // own setters.
            SPRouteMapFacade.MapRegionAPP region = new SPRouteMapFacade.MapRegionAPP("Depot", "RG_COPY", BVMapRegionType.LINE, 1);
            region.MapPathAppManage.AddPath("Gate road", "PATH_COPY", true, 25.5, new List<MAPPoint> { new MAPPoint(116.30m, 39.90m), new MAPPoint(116.31m, 39.91m) }, 30);
            region.MapPathAppManage.SetPath("PATH_COPY", SPRouteMapFacade.LimitType.PATH_ACTION_TYPE_ENTRY);
            region.MapPathAppManage.SetPathMaxVel("PATH_COPY", 80);
            region.MapPathAppManage.SetPathMinVel("PATH_COPY", 10);
            SPRouteMapFacade.MapPathAPP copied = region.Copy().MapPathAppManage.GetPath("PATH_COPY");
            Assert.Equal(2, copied.PointList.Count);
            Assert.Equal(25.5, copied.PathWidth);
            Assert.Equal(30, copied.BufferTime);
            Assert.Equal(SPRouteMapFacade.LimitType.PATH_ACTION_TYPE_ENTRY, copied.PathType);
            Assert.Equal(80, copied.MaxSpeed);
            Assert.Equal(10, copied.MinSpeed);
        }

        [Fact]
        public void RouteNeedsNameWidthAndALine()
        {
            string name = "Checked " + Guid.NewGuid().ToString("N").Substring(0, 6);
            ManagerFixture.Call(m_routeLeft, "toolStripMenuItemAddRoute_Click", null, EventArgs.Empty);
            // Each Apply below is checked right after the call, with no wait, so these checks run
            // within the click handler. A name of spaces counts as empty, a width of 0 is refused,
            // and a route without points is refused, in that order.
            setRoute("  ", 20);
            apply();
            Assert.Contains("线路名称不能为空", m_manager.Status);
            setRoute(name, 0);
            apply();
            Assert.Contains("线路半径不能为0", m_manager.Status);
            setRoute(name, 20);
            apply();
            Assert.Contains("地图未画线", m_manager.Status);
            // Pumping gives any late server answer time to arrive, and none should list the route.
            m_manager.Pump();
            Assert.Null(route(name));

            // the right-click menu takes the last point back; with the one point left the route is added
            mapClick(MAPEventType.BVMAP_EVENT_TYPE_LCLICK, MAPHandleType.MAP, 116.40, 39.80);
            mapClick(MAPEventType.BVMAP_EVENT_TYPE_LCLICK, MAPHandleType.MAP, 116.41, 39.81);
            // a right click on the blank map: the engine reports it as MAP
            mapClick(MAPEventType.BVMAP_EVENT_TYPE_RCLICK, MAPHandleType.MAP, 116.41, 39.81);
            // The map menu belongs to the route manager and opens at the cursor. Deleting a point
            // takes the second click back and leaves 116.40/39.80.
            ContextMenuStrip menu = ManagerFixture.Field<ContextMenuStrip>(Page.routeManager, "contextMenuStripMap");
            Assert.True(menu.Visible, "menu");
            Assert.Equal(Cursor.Position, menu.Bounds.Location);
            menu.Items["toolStripMenuItemDeletePoint"].PerformClick();
            apply();
            Assert.True(m_manager.WaitFor(() => route(name) != null), "route not added: " + m_manager.Status);
            // A single point is enough for the route to be added, and latitude 39.80 is kept as
            // 398000000.
            Assert.Single(route(name).Value.CoordPointList);
            Assert.Equal(e7(39.80), route(name).Value.CoordPointList[0].iLatitude);
        }

        private static object invoke(object owner, string name, params object[] args)
        {
            // A Type as owner means a static method, called with a null target. Methods match by
            // name and parameter count only, and the first one GetMethods lists is used. If none
            // matches, a MissingMethodException is thrown.
            Type type = owner as Type ?? owner.GetType();
            foreach (System.Reflection.MethodInfo method in type.GetMethods(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public
                | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static))
            {
                if (method.Name == name && method.GetParameters().Length == args.Length)
                {
                    return method.Invoke(owner is Type ? null : owner, args);
                }
            }
            throw new MissingMethodException(type.Name, name);
        }

        private List<GARNEMEX_Route_Plan> plans(string deviceId)
        {
            // Collects one device's plans from the left panel's plan list by target ID. Tests
            // compare these counts before and after they change plans.
            List<GARNEMEX_Route_Plan> list = new List<GARNEMEX_Route_Plan>();
            foreach (GARNEMEX_Route_Plan plan in m_routeLeft.RouteRegionManageCmd.MapRegionList)
            {
                if (plan.szTargetID == deviceId)
                {
                    list.Add(plan);
                }
            }
            return list;
        }

        private GARNEMEX_Route_Plan? plan(string name)
        {
            // Returns the first plan with this name, or null while none is listed.
            foreach (GARNEMEX_Route_Plan plan in m_routeLeft.RouteRegionManageCmd.MapRegionList)
            {
                if (plan.szName == name)
                {
                    return plan;
                }
            }
            return null;
        }

        /// <summary>
        /// The add-plan dialog as a user fills it: the route picked in its tree, a plan name, enabled, OK.
        /// </summary>
        private void addPlan(string routePathId, string planName)
        {
            // The dialog is modal, so the handler is registered before buttonAdd_Click opens it,
            // and the fixture's timer hands the dialog over once. BeginInvoke queues the filling
            // on the dialog's message loop instead of running it inside the timer tick. The
            // handler picks the route by its ID key in the dialog's tree, sets the name and the
            // enable box in the plan info, and presses OK.
            m_manager.DialogHandlers[typeof(FormAddDevicePlan)] = f => f.BeginInvoke((Action)(() =>
            {
                TreeView tree = ManagerFixture.Field<TreeView>(f, "trMapRegionList");
                TreeNode routeNode = tree.Nodes.Find(routePathId, true)[0];
                ManagerFixture.Call(f, "trMapRegionList_NodeMouseClick", null, new TreeNodeMouseClickEventArgs(routeNode, MouseButtons.Left, 1, 0, 0));
                DevicePlanInfo info = ManagerFixture.Field<DevicePlanInfo>(f, "m_devicePlanInfo");
                ManagerFixture.Field<TextBox>(info, "textBoxPlanName").Text = planName;
                ManagerFixture.Field<CheckBox>(info, "checkBoxEnablbe").Checked = true;
                ManagerFixture.Field<Button>(f, "buttonOK").PerformClick();
            }));
            ManagerFixture.Call(Page.devicePlan, "buttonAdd_Click", null, EventArgs.Empty);
        }

        private void selectPlan(string name)
        {
            // Selects only the named plan and deselects the rest, so Modify and Delete work on
            // that plan alone.
            ListView list = ManagerFixture.Field<ListView>(Page.devicePlan, "listViewPlan");
            foreach (ListViewItem item in list.Items)
            {
                item.Selected = item.Text == name;
            }
        }

        [Fact]
        public void DevicePlanOnARouteIsAddedModifiedAndDeleted()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
            GARNEMEX_Route_Path path = addRoute("Plan route " + suffix, 25);
            // Plans are added for PU_0002, chosen by clicking its node. Its current plan count is
            // compared at the end of the test.
            clickNode(node("PU_0002"));
            int before = plans("PU_0002").Count;

            // a plan without a name is not taken: nothing to apply
            addPlan(path.szID, "");
            // With an empty name OK adds nothing, and the state label stays empty, so nothing is
            // left waiting for Apply.
            Assert.Equal("", ManagerFixture.Field<Label>(Page.devicePlan, "labelState").Text);

            addPlan(path.szID, "Night " + suffix);
            apply();
            Assert.True(m_manager.WaitFor(() => plan("Night " + suffix) != null), "plan not added");
            Assert.Equal(before + 1, plans("PU_0002").Count);
            GARNEMEX_Route_Plan added = plan("Night " + suffix).Value;
            Assert.Equal("PU_0002", added.szTargetID);
            Assert.Equal(path.szID, added.szRoutePathID);
            Assert.Equal(1, added.bEnable);
            Assert.Equal(1, added.iActionType);
            // The plan runs from today's local midnight to 23:59 and is compared in UTC. At UTC+8,
            // for example, it begins at hour 16 of the day before and ends at hour 15. Only the
            // year and the hours are checked.
            DateTime begin = DateTime.Today.ToUniversalTime();
            Assert.Equal(begin.Year, added.stBeginTime.iYear);
            Assert.Equal(begin.Hour, added.stBeginTime.iHour);
            Assert.Equal(DateTime.Today.AddHours(23).AddMinutes(59).ToUniversalTime().Hour, added.stEndTime.iHour);

            // modify: the selected plan shown below the list, renamed and set to "no entering"
            selectPlan("Night " + suffix);
            // The plan info under the list shows the selected plan. Its route name box is read
            // directly and its other controls by reflection.
            DevicePlanInfo info = ManagerFixture.Field<DevicePlanInfo>(Page.devicePlan, "m_planInfo");
            Assert.Equal(path.szName, info.textBoxRouteName.Text);
            ManagerFixture.Field<TextBox>(info, "textBoxPlanName").Text = "Day " + suffix;
            ManagerFixture.Field<ComboBox>(info, "comboBoxType").SelectedIndex = 2;
            ManagerFixture.Call(Page.devicePlan, "buttonModify_Click", null, EventArgs.Empty);
            apply();
            Assert.True(m_manager.WaitFor(() => plan("Day " + suffix) != null), "plan not modified");
            Assert.Null(plan("Night " + suffix));
            Assert.Equal(2, plan("Day " + suffix).Value.iActionType);
            // Combo index 2 is stored as action type 2. The plan keeps its ID, so it was changed
            // in place rather than added again.
            Assert.Equal(added.szID, plan("Day " + suffix).Value.szID);

            selectPlan("Day " + suffix);
            ManagerFixture.Call(Page.devicePlan, "buttonDelete_Click", null, EventArgs.Empty);
            apply();
            // Deleting brings the device's count back to its starting value, both in the server
            // list and in the plan list view.
            Assert.True(m_manager.WaitFor(() => plans("PU_0002").Count == before), "plan not deleted");
            Assert.Equal(before, ManagerFixture.Field<ListView>(Page.devicePlan, "listViewPlan").Items.Count);
        }

        private static HSSFWorkbook readXls(string path)
        {
            // The workbook is built while the file is open, and the stream is closed before the
            // workbook is returned.
            using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return new HSSFWorkbook(file);
            }
        }

        [Fact]
        public void PlansExportToXlsByDeviceAndByRoute()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
            GARNEMEX_Route_Path path = addRoute("Export route " + suffix, 10);
            clickNode(node("PU_0003"));
            addPlan(path.szID, "Export " + suffix);
            apply();
            Assert.True(m_manager.WaitFor(() => plan("Export " + suffix) != null), "plan not added");
            // Export reads the page's plan list, so the wait first makes sure the list view holds
            // every plan of PU_0003.
            Assert.True(m_manager.WaitFor(() => ManagerFixture.Field<ListView>(Page.devicePlan, "listViewPlan").Items.Count == plans("PU_0003").Count));

            string byDevice = Path.Combine(m_manager.DataDir, "device_" + suffix + ".xls");
            // ExportPlans is static. The plans come from the page's private planList and are
            // written BY_DEVICE to the given file.
            invoke(typeof(DevicePlan), "ExportPlans", invoke(Page.devicePlan, "planList"), BVSDKAdapter.ERoutePlanType.BY_DEVICE, byDevice);
            ISheet sheet = readXls(byDevice).GetSheet("PlanInfo");
            // In the by-device layout the device ID sits in row 0, the headers in row 2 and the
            // plans from row 3. The new plan's row shows its start as today's local date at
            // midnight, Yes in the enabled column, its action text and the route name.
            Assert.Equal("PU_0003", sheet.GetRow(0).GetCell(1).StringCellValue);
            Assert.Equal("规划名称", sheet.GetRow(2).GetCell(0).StringCellValue);
            bool found = false;
            for (int i = 3; i <= sheet.LastRowNum; i++)
            {
                IRow row = sheet.GetRow(i);
                if (row.GetCell(0).StringCellValue == "Export " + suffix)
                {
                    found = true;
                    Assert.Equal(DateTime.Today.ToString("yyyy/MM/dd") + " 00:00:00", row.GetCell(1).StringCellValue);
                    Assert.Equal("Yes", row.GetCell(3).StringCellValue);
                    Assert.Equal("禁止离开", row.GetCell(4).StringCellValue);
                    Assert.Equal(path.szName, row.GetCell(5).StringCellValue);
                }
            }
            Assert.True(found, "plan row not exported");

            string byRoute = Path.Combine(m_manager.DataDir, "route_" + suffix + ".xls");
            // By route, the plans come from the left panel's routePlanList for this route ID. Row
            // 0 holds the headers, with the device column at index 6. LastRowNum is zero-based, so
            // a value of 1 means the new plan is the route's only row.
            invoke(typeof(DevicePlan), "ExportPlans", invoke(m_routeLeft, "routePlanList", path.szID), BVSDKAdapter.ERoutePlanType.BY_ROUTE, byRoute);
            sheet = readXls(byRoute).GetSheet("PlanInfo");
            Assert.Equal("puID", sheet.GetRow(0).GetCell(6).StringCellValue);
            Assert.Equal("Export " + suffix, sheet.GetRow(1).GetCell(0).StringCellValue);
            Assert.Equal("PU_0003", sheet.GetRow(1).GetCell(6).StringCellValue);
            Assert.Equal(1, sheet.LastRowNum);
        }
    }
}
