/*
 * Drives the path manager's page through the shared logged-in Manager. Each test opens the path
 * page and builds a region by calling the page's private handlers through reflection. It feeds map
 * clicks in as engine messages, applies, and waits on the message loop until the server's copy of
 * the region is listed again. The kept region, path and point values are then checked, with
 * coordinates in integer units of 1e-7 degrees. All tests share one server, so region names carry
 * a random suffix to keep them apart.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ElleVo.PathManager;
using SelraRix;
using SPMapFacade.SPMap.SPMapEvent;
using SPMapFacade.SPMap.SPMapMember.SPMAPLine;
using Xunit;

namespace ElleVo.Tests
{
    /// <summary>
    /// Path manager: map regions (electronic fences) with their paths, points and limits, made on the path
    /// manager's page, sent to the server and read back. Map clicks come in as the engine reports them.
    /// </summary>
    [Collection("Manager")]
    public class PathTests
    {
        private readonly ManagerFixture m_manager;
        /// <summary>
        /// The path manager's left panel. It holds the region tree and its menu handlers, and owns
        /// the page that edits the selected region.
        /// </summary>
        private readonly PathManagerLeftSetting m_pathLeft;

        public PathTests(ManagerFixture manager)
        {
            m_manager = manager;
            m_pathLeft = manager.GlobalParam.globalPage.pathLeft;
            manager.MainPage.SelectButton(SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_PATH);
            // The path key creates the page and its map. The wait needs a map window handle, since
            // clicks are addressed to Page.map.Handle, and a filled tree, since newRegion looks
            // type nodes up in it. The failure text gathers that state along with any message box
            // texts the fixture closed.
            Assert.True(manager.WaitFor(() => Page != null && Page.map != null && Page.map.Handle != IntPtr.Zero && Tree.Nodes.Count > 0), "no path map " + (Page == null) + " " + (Page != null && Page.map != null) + " " + Tree.Nodes.Count + string.Join("/", m_manager.Messages));
        }

        private MapRegionPage Page
        {
            get { return m_pathLeft.mapRegionPage; }
        }

        private TreeView Tree
        {
            get { return ManagerFixture.Field<TreeView>(m_pathLeft, "treeViewRegion"); }
        }

        private T control<T>(string name)
        {
            return ManagerFixture.Field<T>(Page, name);
        }

        private void mapClick(MAPEventType eventType, double lng, double lat)
        {
            // Arguments come as longitude then latitude, while MapPoint takes latitude first. The
            // message reaches the main page's map handler as a MAP-type event on this page's map,
            // so the page reacts as it would to a user's click.
            ManagerFixture.MapMessage(ManagerFixture.MapPoint(lat, lng), message =>
                m_manager.GlobalParam.globalPage.mainPage.m_mapHandleInfo.onEvent(Page.map.Handle, (int)MAPHandleType.MAP, (int)eventType, message));
        }

        private void menu(string item)
        {
            // The menu must already be open from a preceding right click, positioned at the
            // cursor, before the named item is clicked.
            ContextMenuStrip strip = control<ContextMenuStrip>("contextMenuStripMap");
            Assert.True(strip.Visible, "no map menu");
            Assert.Equal(Cursor.Position, strip.Bounds.Location);
            strip.Items[item].PerformClick();
        }

        /// <summary>
        /// The region as the server keeps it, once its paths have been read.
        /// </summary>
        private GARNEMEX_Region_Info? region(string name)
        {
            foreach (GARNEMEX_Region_Info info in Page.map.MapRegionManageCmd.MapRegionList)
            {
                // The server list names a region before its paths are read, and PathInfoList is
                // null until then. Skipping such entries makes a WaitFor on this method wait for
                // the paths too. Null means the region is not listed yet, or no longer.
                if (info.stBase.szName == name && info.PathInfoList != null)
                {
                    return info;
                }
            }
            return null;
        }

        private void newRegion(string typeKey, string name)
        {
            // Type nodes are keyed by region type, such as LINE or AREA. Find searches every level
            // and takes the first match, so an unknown key throws here. Adding a region and then a
            // path leaves a new path row for setPath to fill.
            Tree.SelectedNode = Tree.Nodes.Find(typeKey, true)[0];
            ManagerFixture.Call(m_pathLeft, "toolStripMenuItemAddRegion_Click", null, EventArgs.Empty);
            control<TextBox>("textBoxRegionName").Text = name;
            ManagerFixture.Call(Page, "buttonAddPath_Click", null, EventArgs.Empty);
        }

        private void setPath(string controlName, Action<Control> set)
        {
            Control c = control<Control>(controlName);
            set(c);
            // The control is passed as sender, as a real change event would pass it, so the
            // handler knows which value to copy into the path row.
            ManagerFixture.Call(Page, "path_Changed", c, EventArgs.Empty);
        }

        private void apply()
        {
            ManagerFixture.Call(Page, "buttonApply_Click", null, EventArgs.Empty);
        }

        private static int e7(double degrees)
        {
            // Degrees are converted to the integer form the server keeps: e7(39.95) = 399500000
            // and e7(116.35) = 1163500000, both within int range.
            return (int)Math.Round(degrees * 1e7);
        }

        [Fact]
        public void LineFenceWithItsLimitsIsSentReadBackAndDeleted()
        {
            string name = "Fence " + Guid.NewGuid().ToString("N").Substring(0, 6);
            newRegion("LINE", name);
            setPath("textBoxPathName", c => c.Text = "Gate road");
            setPath("checkBoxEnable", c => ((CheckBox)c).Checked = true);
            setPath("textBoxPathWidth", c => c.Text = "25.5");
            setPath("comboBoxPathType", c => ((ComboBox)c).SelectedIndex = 2);
            setPath("numericUpDownMaxVel", c => ((NumericUpDown)c).Value = 80);
            setPath("numericUpDownMinVel", c => ((NumericUpDown)c).Value = 10);
            setPath("tbxBufferTime", c => c.Text = "30");
            ListViewItem row = control<ListView>("listViewPath").Items[0];
            Assert.Equal("Gate road", row.Text);
            Assert.Equal("25.5", row.SubItems[2].Text);
            mapClick(MAPEventType.BVMAP_EVENT_TYPE_LCLICK, 116.30, 39.90);
            mapClick(MAPEventType.BVMAP_EVENT_TYPE_LCLICK, 116.31, 39.91);
            mapClick(MAPEventType.BVMAP_EVENT_TYPE_LCLICK, 116.32, 39.92);
            // the last point moved to where the map was right-clicked
            mapClick(MAPEventType.BVMAP_EVENT_TYPE_RCLICK, 116.35, 39.95);
            menu("toolStripMenuItemMovePoint");
            apply();
            // The status line is polled for the text expected after adding a region. The wait lets
            // the server's answer arrive through the message loop.
            Assert.True(m_manager.WaitFor(() => m_manager.Status.Contains("添加区域")), m_manager.Status);

            Assert.True(m_manager.WaitFor(() => region(name) != null), "region not read back");
            GARNEMEX_Region_Info info = region(name).Value;
            Assert.Equal((int)BVMapRegionType.LINE, info.stBase.iRegionType);
            GARNEMEX_Path_Info path = Assert.Single(info.PathInfoList);
            Assert.Equal("Gate road", path.szBase.szPathName);
            Assert.Equal(1, path.szBase.bEnable);
            Assert.Equal((int)SPMapFacade.LimitType.PATH_ACTION_TYPE_ENTRY, path.szBase.iActionType);
            // A width of 25.5 is kept as 25500, in thousandths. The speeds 80 and 10 are kept as
            // 22222 and 2778. These match 80 / 3.6 × 1000 = 22222.2 and 10 / 3.6 × 1000 = 2777.8
            // rounded to whole numbers.
            Assert.Equal(25500, path.szBase.iWidth);
            Assert.Equal(22222, path.szBase.iMaxSpeed);
            Assert.Equal(2778, path.szBase.iMinSpeed);
            Assert.Equal(30, path.szBase.iBufferTime);
            // Three points, not four, because the right click moved the third point rather than
            // adding one.
            Assert.Equal(3, path.CoordPointList.Count);
            Assert.Equal(e7(39.95), path.CoordPointList[2].iLatitude);
            Assert.Equal(e7(116.35), path.CoordPointList[2].iLongitude);
            // The region's tree node holds exactly one child, the new path.
            Assert.Single(Tree.Nodes.Find(info.stBase.szID, true)[0].Nodes);

            // shown again from the tree: the path's limits are in the controls, its line on the map
            ManagerFixture.Call(m_pathLeft, "treeViewRegion_NodeMouseClick", null,
                new TreeNodeMouseClickEventArgs(Tree.Nodes.Find(info.stBase.szID, true)[0], MouseButtons.Left, 1, 0, 0));
            ListView paths = control<ListView>("listViewPath");
            Assert.Equal(1, paths.Items.Count);
            Assert.Equal("Gate road", paths.Items[0].Text);
            // Selecting the row fills the limit controls from the path. The speed is rounded
            // before comparing, since the value converted back may not be exactly 80.
            paths.Items[0].Selected = true;
            Assert.Equal("25.5", control<TextBox>("textBoxPathWidth").Text);
            Assert.Equal(2, control<ComboBox>("comboBoxPathType").SelectedIndex);
            Assert.Equal(80m, Math.Round(control<NumericUpDown>("numericUpDownMaxVel").Value));
            Assert.Equal("30", control<DigitTextBox>("tbxBufferTime").Text);
            MAPFoldLine line = Page.map.MapLineManagerCmd.GetMapLine(path.szBase.szID);
            BVMapAdapter.BVMAP_LineParam lineParam = new BVMapAdapter.BVMAP_LineParam();
            // The engine's line query returns 0 on success. The drawn line has the same three
            // points the server kept.
            Assert.Equal(0, BVMapAdapter.ManagedLayer_BVMapGetLineParam(IntPtr.Zero, line.Handle, ref lineParam));
            Assert.Equal(3, lineParam.iPoint);

            // a copy of the region shown is the same region: its path keeps its limits
            SPMapFacade.MapPathAPP shown = Page.Region.MapPathAppManage.PathList[0];
            SPMapFacade.MapPathAPP copied = Page.Region.Copy().MapPathAppManage.GetPath(shown.ID);
            Assert.Equal(SPMapFacade.LimitType.PATH_ACTION_TYPE_ENTRY, copied.PathType);
            Assert.Equal(shown.MaxSpeed, copied.MaxSpeed);
            Assert.Equal(shown.MinSpeed, copied.MinSpeed);
            Assert.Equal(30, copied.BufferTime);

            // the last point deleted from the map's menu, applied: two points kept
            mapClick(MAPEventType.BVMAP_EVENT_TYPE_RCLICK, 116.50, 39.50);
            menu("toolStripMenuItemDeletePoint");
            apply();
            // The same Apply now reports a change to an existing region. The second wait checks
            // the point count, not only that the region is listed.
            Assert.True(m_manager.WaitFor(() => m_manager.Status.Contains("修改区域")), m_manager.Status);
            Assert.True(m_manager.WaitFor(() => region(name) != null && region(name).Value.PathInfoList[0].CoordPointList.Count == 2), "point not deleted");

            // every event of the map went to the facade's log in the program's log folder
            string log = File.ReadAllText(Path.Combine(m_manager.GlobalParam.localData.LogLocation.Replace('\\', '/'), "MapFacade.txt"));
            Assert.Contains("MapEventType:BVMAP_EVENT_TYPE_LCLICK", log);

            // Deleting asks for confirmation in a modal WinMsgBox. The handler is registered
            // first, so the fixture's timer hands that box to it and OK is pressed. The fixture
            // drops the handler after this one use.
            m_manager.DialogHandlers[typeof(WinMsgBox)] = f => ((Button)f.Controls.Find("buttonOK", true)[0]).PerformClick();
            Tree.SelectedNode = Tree.Nodes.Find(info.stBase.szID, true)[0];
            ManagerFixture.Call(m_pathLeft, "toolStripMenuItemDeleteRegion_Click", null, EventArgs.Empty);
            Assert.True(m_manager.WaitFor(() => Tree.Nodes.Find(info.stBase.szID, true).Length == 0), "region not deleted");
            Assert.True(m_manager.WaitFor(() => m_manager.Status.Contains("删除区域")), m_manager.Status);
            Assert.Null(region(name));
        }

        [Fact]
        public void AreaFenceIsAClosedArea()
        {
            string name = "Area " + Guid.NewGuid().ToString("N").Substring(0, 6);
            newRegion("AREA", name);
            mapClick(MAPEventType.BVMAP_EVENT_TYPE_LCLICK, 116.00, 40.00);
            mapClick(MAPEventType.BVMAP_EVENT_TYPE_LCLICK, 116.10, 40.00);
            mapClick(MAPEventType.BVMAP_EVENT_TYPE_LCLICK, 116.10, 40.10);
            MAPFoldLine line = Page.map.MapLineManagerCmd.GetMapLine(Page.Region.MapPathAppManage.PathList[0].ID);
            BVMapAdapter.BVMAP_LineParam lineParam = new BVMapAdapter.BVMAP_LineParam();
            Assert.Equal(0, BVMapAdapter.ManagedLayer_BVMapGetLineParam(IntPtr.Zero, line.Handle, ref lineParam));
            // The map draws the area as a closed polygon whose line has 4 points for the 3 clicks.
            // The server keeps only the 3 clicked points.
            Assert.Equal(1, lineParam.iPolyType);
            Assert.Equal(4, lineParam.iPoint);
            apply();

            Assert.True(m_manager.WaitFor(() => region(name) != null), "area not read back");
            // An AREA region is read back with the RouteMap type value.
            Assert.Equal((int)BVMapRegionType.RouteMap, region(name).Value.stBase.iRegionType);
            Assert.Equal(3, region(name).Value.PathInfoList[0].CoordPointList.Count);
        }
    }
}
