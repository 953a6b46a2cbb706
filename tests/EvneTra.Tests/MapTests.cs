/*
 * These tests drive the map view of the main window through the shared fixture. They fire the map
 * adapter's click callbacks, click context-menu items looked up by field name, and fill each modal
 * dialog through a handler registered before the click that opens it. Each result is checked three
 * ways: in the live collections under localData, in collections read back from their files, and in
 * the map library, queried by handle. The fixture is shared, so data left by earlier tests stays,
 * and counts are compared with a "before" value taken inside the test.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EvneTra;
using SelraRix;
using Xunit;

namespace EvneTra.Tests
{
    /// <summary>
    /// The collection name binds this class to the one MonitorFixture of the "Monitor" collection,
    /// so its tests run one at a time against the same main window and saved data.
    /// </summary>
    [Collection("Monitor")]
    public class MapTests
    {
        /// <summary>
        /// The fixture outlives each instance of this class, because xUnit builds a new instance
        /// for every test.
        /// </summary>
        private readonly MonitorFixture m_monitor;

        /// <summary>
        /// Runs before every test. It opens the map review through the private left-panel button,
        /// then pumps messages until the device tree has filled.
        /// </summary>
        public MapTests(MonitorFixture monitor)
        {
            m_monitor = monitor;
            MonitorFixture.Field<LeftPanelShiftButton>(m_monitor.MainForm, "leftPanelShiftButton").showMapReview();
            // The tree loads while messages are pumped, so the test waits for a child under the
            // first root rather than only a root node.
            Assert.True(m_monitor.WaitFor(() => Tree.Nodes.Count > 0 && Tree.Nodes[0].Nodes.Count > 0), "no map tree");
        }

        private TreeView Tree
        {
            // The tree is read by reflection on each use, so it always returns the control
            // currently inside the map review list.
            get { return MonitorFixture.Field<TreeView>(m_monitor.GlobalParam.mapReviewList, "treeViewGpsPu"); }
        }

        private IntPtr MapHandle
        {
            // This is read fresh each time and never cached, because refreshing the map replaces
            // the panel's handle, as the first test checks.
            get { return ((MapReviewer.MapDisplayPanel)m_monitor.GlobalParam.mapReviewer.m_mapReviewPanel[0]).handle; }
        }

        /// <summary>
        /// The library fills an unmanaged buffer sized to the struct. A return of 0 gives the
        /// copied struct and any other code gives null, so this can be polled inside WaitFor
        /// without failing the test. The finally block frees the buffer on both paths.
        /// </summary>
        private BVMapAdapter.BVMAP_PointParam? PointOnMapOrNull(IntPtr hPoint)
        {
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_PointParam)));
            try
            {
                return BVMapAdapter.ManagedLayer_BVMapGetPointParam(m_monitor.GlobalParam.bvMapHandle, hPoint, p) == 0
                    ? Marshal.PtrToStructure<BVMapAdapter.BVMAP_PointParam>(p) : (BVMapAdapter.BVMAP_PointParam?)null;
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
        }

        /// <summary>
        /// This makes the same query as PointOnMapOrNull but asserts a 0 return, so a handle the
        /// map does not know fails the test at once.
        /// </summary>
        private BVMapAdapter.BVMAP_PointParam PointOnMap(IntPtr hPoint)
        {
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_PointParam)));
            Assert.Equal(0, BVMapAdapter.ManagedLayer_BVMapGetPointParam(m_monitor.GlobalParam.bvMapHandle, hPoint, p));
            BVMapAdapter.BVMAP_PointParam param = Marshal.PtrToStructure<BVMapAdapter.BVMAP_PointParam>(p);
            Marshal.FreeHGlobal(p);
            return param;
        }

        // A mark added from the map's menu is on the map, kept in the mark file and listed again after a restart.
        [Fact]
        public void MarkAddedFromTheMapMenuIsKeptAfterARestart()
        {
            BVMapAdapter.BVMAP_Point pos = new BVMapAdapter.BVMAP_Point() { dLat = 31.2, dLng = 121.5 };
            // The mark takes its position from this right-click, which is why the map point is
            // later expected at latitude 31.2.
            m_monitor.GlobalParam.IfAdapter.onBVMapRButtonClick(MapHandle, pos);
            // The fixture's timer hands the next modal FormMapCustomPoint to this handler once and
            // then removes it, so the handler must be registered before the menu click.
            m_monitor.DialogHandlers[typeof(FormMapCustomPoint)] = form =>
            {
                MonitorFixture.Field<TextBox>(form, "textBoxName").Text = "Gate post";
                MonitorFixture.Field<Button>(form, "buttonOK").PerformClick();
            };
            // The dialog is modal, so this click returns only after the handler has pressed OK.
            // That lets the next line read the mark list at once.
            MonitorFixture.Field<ToolStripMenuItem>(m_monitor.GlobalParam.mapReviewList, "mMenuItemAddMapPoint").PerformClick();
            // Single fails on zero or on several matches, so the name must be unique in the data
            // shared by every test.
            CustomMapMarkPoint mark = m_monitor.GlobalParam.localData.mapCustomMarkPoint.PointList.Single(m => m.Name == "Gate post");
            BVMapAdapter.BVMAP_PointParam onMap = PointOnMap(mark.RefList[0].hand);
            // The last argument compares to 6 decimal places.
            Assert.Equal(31.2, onMap.stPoint.dLat, 6);

            // A new collection built from the mark file reads only what was saved, standing for
            // the program's state after a restart.
            MapCustomMarkPointCollection afterRestart = new MapCustomMarkPointCollection(m_monitor.GlobalParam.localData.MapCustomMarkFileLocation);
            Assert.Contains(afterRestart.PointList, m => m.Name == "Gate post" && m.Pos.dLng == 121.5);

            // Export the marks, delete the mark, import the export: the mark is back on the map.
            string bml = Path.Combine(m_monitor.DataDir, "marks.bml");
            // The file-dialog answer is used up by one dialog, so it is set before each menu click
            // that opens a file dialog.
            m_monitor.AnswerFileDialog(bml);
            ClickMapMenu("mMenuItemLineExportFromOtherXml");
            Assert.True(File.Exists(bml));
            // Right-clicking on the mark's own map point picks it as the target of the delete
            // item.
            m_monitor.GlobalParam.IfAdapter.onBVMapOnPointRButtonClick(mark.RefList[0].hand, pos);
            ClickMapMenu("mMenuItemDelMapPoint");
            Assert.DoesNotContain(m_monitor.GlobalParam.localData.mapCustomMarkPoint.PointList, m => m.Name == "Gate post");
            // A fresh answer is needed because the export's dialog consumed the earlier one.
            m_monitor.AnswerFileDialog(bml);
            ClickMapMenu("mMenuItemLineImportFromOtherXml");
            // The import builds a new mark object, so it is looked up again. Single also proves
            // the import did not add a duplicate.
            mark = m_monitor.GlobalParam.localData.mapCustomMarkPoint.PointList.Single(m => m.Name == "Gate post");
            // The imported map object is read through the newest handle in RefList.
            Assert.Equal(121.5, PointOnMap(mark.RefList.Last().hand).stPoint.dLng, 6);

            // Refreshing the map makes a new map plane, and the marks are put on it again.
            IntPtr oldMap = MapHandle;
            // The toolbar is reached by reflection, and its private click handler is invoked with
            // a null sender.
            object toolbar = MonitorFixture.Field<object>(m_monitor.GlobalParam.mapReviewList, "mapReviewCtrlsSelection1");
            MonitorFixture.Call(toolbar, "pictureBoxRefreshMap_Click", null, EventArgs.Empty);
            // This waits until the newest handle is known to the map and differs from the first
            // one. That shows the mark was placed again on the new plane, not left with its old
            // handle.
            Assert.True(m_monitor.WaitFor(() => mark.RefList.Count > 0 && PointOnMapOrNull(mark.RefList.Last().hand) != null
                && mark.RefList.Last().hand != mark.RefList.First().hand), "marks not on the refreshed map");
            Assert.NotEqual(oldMap, MapHandle);
        }

        // A route drawn with the map menu, a KML line and a line from a .gps file are on the map and kept.
        [Fact]
        public void LinesFromTheMenuFromKmlAndFromAGpsFileAreKept()
        {
            // A reference to the live collection is taken once; LineList is read again after each
            // step.
            MapCustomMarkLineCollection lines = m_monitor.GlobalParam.localData.mapCustomMarkLine;
            // The first right-click position becomes the start point and the second, before the
            // end-point item, becomes the end.
            m_monitor.GlobalParam.IfAdapter.onBVMapRButtonClick(MapHandle, new BVMapAdapter.BVMAP_Point() { dLat = 31.20, dLng = 121.40 });
            ClickMapMenu("mMenuItemLineStartPoint");
            m_monitor.GlobalParam.IfAdapter.onBVMapRButtonClick(MapHandle, new BVMapAdapter.BVMAP_Point() { dLat = 31.25, dLng = 121.45 });
            // Setting DialogResult on a modal form closes it, so no OK button is clicked here.
            m_monitor.DialogHandlers[typeof(FormMapCustomLine)] = form =>
            {
                MonitorFixture.Field<TextBox>(form, "textBoxName").Text = "Ring road";
                form.DialogResult = DialogResult.OK;
            };
            ClickMapMenu("mMenuItemLineEndPoint");
            CustomMapMarkLine road = lines.LineList.Single(l => ((CustomMapMarkLineBase)l).Name == "Ring road");
            // A line drawn from a start and an end point has exactly 2 points on the map.
            Assert.Equal(2, LineOnMap(((CustomMapMarkLineBase)road).RefList.Last().hand).iPoint);

            string kml = Path.Combine(m_monitor.DataDir, "river.kml");
            // KML coordinates are longitude,latitude,altitude triples, so three triples give the 3
            // map points checked below.
            File.WriteAllText(kml, "<?xml version=\"1.0\"?><kml><Document><Placemark><name>River</name><LineString><coordinates>"
                + "121.40,31.20,0 121.41,31.21,0 121.42,31.23,0</coordinates></LineString></Placemark></Document></kml>");
            m_monitor.AnswerFileDialog(kml);
            ClickMapMenu("mMenuItemLineImportFromOtherXml");
            CustomMapMarkLine river = lines.LineList.Single(l => ((CustomMapMarkLineBase)l).Name == "River");
            Assert.Equal(3, LineOnMap(((CustomMapMarkLineBase)river).RefList.Last().hand).iPoint);

            string gps = Path.Combine(m_monitor.DataDir, "PU_0002_00_20240101_080000.gps");
            // The .gps file is copied from the stubs tree, overwriting any copy left by an earlier
            // run.
            File.Copy(Path.Combine(StubsDir, "ManagedLayer", "remote", "PU_0002", "gps", "PU_0002_00_20240101_080000.gps"), gps, true);
            int before = lines.LineList.Count;
            // load the file (its own file dialog answers), then OK once it is loaded; the window stays open meanwhile
            bool started = false;
            // The delegate starts as null so the lambda can refer to itself and register itself
            // again.
            Action<Form> fromFile = null;
            fromFile = form =>
            {
                // The fixture removes a handler before calling it, so re-registering lets each 50
                // ms timer tick call it again while the window stays open.
                m_monitor.DialogHandlers[typeof(FormMapCustomLineFromFile)] = fromFile;
                // On later calls the handler waits until the Preview button is enabled, taken as
                // the sign that the file is loaded, and only then presses OK.
                if (started)
                {
                    if (MonitorFixture.Field<Button>(form, "mBtnPreview").Enabled)
                    {
                        // Removing the handler before OK means no further tick can reach the
                        // closing window.
                        m_monitor.DialogHandlers.Remove(typeof(FormMapCustomLineFromFile));
                        MonitorFixture.Field<Button>(form, "mBtnOK").PerformClick();
                    }
                    return;
                }
                started = true;
                // This answers the file dialog that the Load button opens.
                m_monitor.AnswerFileDialog(gps);
                // The Load click is posted, so this handler returns first and the timer tick does
                // not block inside the file dialog that Load opens.
                form.BeginInvoke(new Action(() => MonitorFixture.Field<Button>(form, "mBtnLoad").PerformClick()));
            };
            m_monitor.DialogHandlers[typeof(FormMapCustomLineFromFile)] = fromFile;
            ClickMapMenu("mMenuItemLineImportFromGPSFile");
            // Exactly one line must be added by the .gps import.
            Assert.Equal(before + 1, lines.LineList.Count);
            CustomMapMarkLine track = lines.LineList.Last();
            // The track's point count depends on the copied file, so only a lower bound of 2 is
            // checked.
            Assert.True(LineOnMap(((CustomMapMarkLineBase)track).RefList.Last().hand).iPoint >= 2);

            // The saved line file is read back as after a restart. Its count must match the live
            // list, showing the track was saved as well.
            MapCustomMarkLineCollection afterRestart = new MapCustomMarkLineCollection(m_monitor.GlobalParam.localData.MapCustomMarkLineFileLocation);
            Assert.Contains(afterRestart.LineList, l => ((CustomMapMarkLineBase)l).Name == "Ring road");
            Assert.Contains(afterRestart.LineList, l => ((CustomMapMarkLineBase)l).Name == "River");
            Assert.Equal(before + 1, afterRestart.LineList.Count);
        }

        // Two marks linked on the map make a point line; the mark manager lists the marks and the line.
        [Fact]
        public void MarksLinkedOnTheMapMakeAPointLineListedByTheManager()
        {
            string[] names = { "Post A", "Post B" };
            IntPtr[] points = new IntPtr[2];
            for (int i = 0; i < 2; i++)
            {
                // The two marks sit at latitudes 31.1 and 31.11, since i / 100.0 gives 0 and 0.01.
                m_monitor.GlobalParam.IfAdapter.onBVMapRButtonClick(MapHandle, new BVMapAdapter.BVMAP_Point() { dLat = 31.1 + i / 100.0, dLng = 121.1 });
                string name = names[i];
                // The name is copied into a loop-local variable, so each handler captures its own
                // value.
                m_monitor.DialogHandlers[typeof(FormMapCustomPoint)] = form =>
                {
                    MonitorFixture.Field<TextBox>(form, "textBoxName").Text = name;
                    MonitorFixture.Field<Button>(form, "buttonOK").PerformClick();
                };
                ClickMapMenu("mMenuItemAddMapPoint");
                // The handle of each mark's newest map object is kept for the link clicks below.
                points[i] = m_monitor.GlobalParam.localData.mapCustomMarkPoint.PointList.Single(m => m.Name == name).RefList.Last().hand;
            }
            MapCustomMarkPointLineCollection pointLines = m_monitor.GlobalParam.localData.mapCustomMarkPointLine;
            int before = pointLines.LineList.Count;
            m_monitor.GlobalParam.IfAdapter.onBVMapRButtonClick(MapHandle, new BVMapAdapter.BVMAP_Point() { dLat = 31.2, dLng = 121.2 });
            // This menu item switches linking mode on. The left-clicks that follow add marks to a
            // new line in click order, as the name check below asserts.
            ClickMapMenu("mMenuItemLineCreateFromMarkPoint");
            foreach (IntPtr point in points)
            {
                m_monitor.GlobalParam.IfAdapter.onBVMapPointLClick(point, new BVMapAdapter.BVMAP_Point());
            }
            // The new line is taken as the last in the list, and the count check confirms that
            // exactly one was added.
            CustomMapMarkPointLine line = pointLines.LineList.Last();
            Assert.Equal(before + 1, pointLines.LineList.Count);
            Assert.Equal(names, line.PointList.Select(m => m.Name).ToArray());
            Assert.Equal(2, LineOnMap(((CustomMapMarkLineBase)line).RefList.Last().hand).iPoint);

            m_monitor.GlobalParam.IfAdapter.onBVMapRButtonClick(MapHandle, new BVMapAdapter.BVMAP_Point() { dLat = 31.2, dLng = 121.2 });
            ClickMapMenu("mMenuItemMarkManager");
            // The manager form is got through its static Instance method, and the test waits for
            // it to become visible.
            FormMapMarkManager manager = FormMapMarkManager.Instance();
            Assert.True(m_monitor.WaitFor(() => manager.Visible));
            Assert.Contains(MonitorFixture.Field<ListView>(manager, "mListViewMarkPoint").Items.Cast<ListViewItem>(), item => item.Text == "Post B");
            // The point-line page is selected before its list is read.
            MonitorFixture.Field<TabControl>(manager, "mTabControl").SelectedTab = MonitorFixture.Field<TabPage>(manager, "mPageMarkPointLine");
            // The manager's point-line list must hold as many rows as the live collection.
            Assert.Equal(before + 1, MonitorFixture.Field<ListView>(manager, "mListViewMarkPointLine").Items.Count);
            manager.Close();

            // A second line links Post A to a new Post C; deleting Post A leaves each line one mark, and both are gone.
            m_monitor.GlobalParam.IfAdapter.onBVMapRButtonClick(MapHandle, new BVMapAdapter.BVMAP_Point() { dLat = 31.13, dLng = 121.1 });
            // Post C lies at latitude 31.13, away from Post A and Post B.
            m_monitor.DialogHandlers[typeof(FormMapCustomPoint)] = form =>
            {
                MonitorFixture.Field<TextBox>(form, "textBoxName").Text = "Post C";
                MonitorFixture.Field<Button>(form, "buttonOK").PerformClick();
            };
            ClickMapMenu("mMenuItemAddMapPoint");
            IntPtr postC = m_monitor.GlobalParam.localData.mapCustomMarkPoint.PointList.Single(m => m.Name == "Post C").RefList.Last().hand;
            for (int i = 0; i < 2; i++)   // linking off, then on again for a new line
            {
                m_monitor.GlobalParam.IfAdapter.onBVMapRButtonClick(MapHandle, new BVMapAdapter.BVMAP_Point() { dLat = 31.2, dLng = 121.2 });
                ClickMapMenu("mMenuItemLineCreateFromMarkPoint");
            }
            // Post A is clicked first, so the second line runs from Post A to Post C.
            m_monitor.GlobalParam.IfAdapter.onBVMapPointLClick(points[0], new BVMapAdapter.BVMAP_Point());
            m_monitor.GlobalParam.IfAdapter.onBVMapPointLClick(postC, new BVMapAdapter.BVMAP_Point());
            CustomMapMarkPointLine second = pointLines.LineList.Last();
            Assert.Equal(new[] { "Post A", "Post C" }, second.PointList.Select(m => m.Name).ToArray());
            // Right-clicking Post A's own point picks it as the target of the delete item.
            m_monitor.GlobalParam.IfAdapter.onBVMapOnPointRButtonClick(points[0], new BVMapAdapter.BVMAP_Point());
            ClickMapMenu("mMenuItemDelMapPoint");
            Assert.DoesNotContain(m_monitor.GlobalParam.localData.mapCustomMarkPoint.PointList, m => m.Name == "Post A");
            // The count falling back to before shows that both lines holding Post A were removed.
            Assert.Equal(before, pointLines.LineList.Count);
            BVMapAdapter.BVMAP_LineParam gone = new BVMapAdapter.BVMAP_LineParam();
            // A nonzero return means the map no longer knows the second line's handle.
            Assert.NotEqual(0, BVMapAdapter.ManagedLayer_BVMapGetLineParam(m_monitor.GlobalParam.bvMapHandle, ((CustomMapMarkLineBase)second).RefList.Last().hand, ref gone));
        }

        /// <summary>
        /// This walks up from the test binary folder until a folder holds stubs/ManagedLayer.
        /// TrimEnd('/') makes GetDirectoryName drop one segment each time, so "/x/bin/Debug/"
        /// becomes "/x/bin".
        /// </summary>
        private static string StubsDir
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(dir, "stubs", "ManagedLayer")))
                {
                    dir = Path.GetDirectoryName(dir.TrimEnd('/'));
                }
                return Path.Combine(dir, "stubs");
            }
        }

        /// <summary>
        /// The library fills the struct by reference, and any nonzero return fails the test.
        /// </summary>
        private BVMapAdapter.BVMAP_LineParam LineOnMap(IntPtr hLine)
        {
            BVMapAdapter.BVMAP_LineParam param = new BVMapAdapter.BVMAP_LineParam();
            Assert.Equal(0, BVMapAdapter.ManagedLayer_BVMapGetLineParam(m_monitor.GlobalParam.bvMapHandle, hLine, ref param));
            return param;
        }

        // A device ticked on the map tree shows its GPS position, draws its track and records it into a .gps file;
        // Its alarm flashes it until relieved.
        [Fact]
        public void DeviceShownOnTheMapDrawsAndRecordsItsTrack()
        {
            MapReview map = m_monitor.GlobalParam.mapReviewList;
            // Find searches the whole tree, and the first match is used.
            TreeNode car = Tree.Nodes.Find("PU_0002", true)[0];
            // The click lands 30 pixels left of the node's text bounds, at its tick box. The later
            // right-click lands on the text instead.
            MonitorFixture.Call(map, "treeViewGpsPu_NodeMouseClick", Tree, new TreeNodeMouseClickEventArgs(car, MouseButtons.Left, 1, car.Bounds.X - 30, car.Bounds.Y + 3));
            CuSession.Pu pu = m_monitor.GlobalParam.garnemexSession.DefaultSession.GetPuByID("PU_0002");
            // Two conditions must hold: the device has a map point, and that point carries a GPS
            // time, meaning a position has arrived.
            Assert.True(m_monitor.WaitFor(() => m_monitor.GlobalParam.mapReviewer.getPuPosPoint(pu) != null
                && PointOnMap(m_monitor.GlobalParam.mapReviewer.getPuPosPoint(pu).hPoint).sGpsTime.Length > 0), "no GPS position on the map");
            // The latitude is compared to 4 decimal places.
            Assert.Equal(31.2304, PointOnMap(m_monitor.GlobalParam.mapReviewer.getPuPosPoint(pu).hPoint).stPoint.dLat, 4);

            // The right-click selects the car node, so the menu items below act on it.
            MonitorFixture.Call(map, "treeViewGpsPu_NodeMouseClick", Tree, new TreeNodeMouseClickEventArgs(car, MouseButtons.Right, 1, car.Bounds.X + 5, car.Bounds.Y + 3));
            MonitorFixture.Field<ToolStripMenuItem>(map, "toolStripMenuItemShowTrack").PerformClick();
            MonitorFixture.Field<ToolStripMenuItem>(map, "toolStripMenuItemRecordGps").PerformClick();
            Assert.True(m_monitor.WaitFor(() => m_monitor.GlobalParam.mapReviewer.findTrackLine(pu) != null, 6000), "no track");
            string[] gps = new string[0];
            // The assignment inside the lambda keeps the file list for the next line, and the
            // pattern is searched through every subfolder.
            Assert.True(m_monitor.WaitFor(() => (gps = Directory.GetFiles(m_monitor.GlobalParam.config.LocalRecordPath, "PU_0002_00_*.gps", SearchOption.AllDirectories)).Length > 0, 6000), "no .gps file");
            Assert.Contains("<Pu id=\"PU_0002\" name=\"Patrol car\">", File.ReadAllText(gps[0]));

            // An overspeed alarm of the device flashes its point and track; "relieve alarm" clears it.
            GARNEMEX_Event_Source alarm = new GARNEMEX_Event_Source() { iEventType = 4110, szID = "PU_0002", szDevID = "PU_0002", bEnd = 0 };
            // The event goes straight into the adapter's notify callback, and bEnd 0 marks it as a
            // starting alarm.
            m_monitor.GlobalParam.IfAdapter.OnNotify(alarm);
            // The point object is read once, so the same instance is checked before and after the
            // alarm is relieved.
            MapReviewer.PuPosPoint point = m_monitor.GlobalParam.mapReviewer.getPuPosPoint(pu);
            Assert.True(point.isFlicker);
            Assert.True(m_monitor.GlobalParam.mapReviewer.findTrackLine(pu).isFlicker);
            Assert.NotEmpty(point.szAlertInfo);
            // The menu's Opening handler is invoked directly, because it is what sets the relieve
            // item's Enabled state for the selected device.
            MonitorFixture.Call(map, "contextMenuStripPu_Opening", null, new System.ComponentModel.CancelEventArgs());
            ToolStripMenuItem relieve = MonitorFixture.Field<ToolStripMenuItem>(map, "tsmiRelieveAlarm");
            Assert.True(relieve.Enabled);
            relieve.PerformClick();
            Assert.False(point.isFlicker);
            Assert.Empty(point.szAlertInfo);
        }

        // Double-clicking a channel on the map tree plays it in the video panes beside the map; again, it closes.
        [Fact]
        public void ChannelOpensInAPaneBesideTheMap()
        {
            MapReview map = m_monitor.GlobalParam.mapReviewList;
            TreeNode pu = Tree.Nodes.Find("PU_0001", true)[0];
            pu.Expand();
            // The channel is found by node name "0" after expanding the device node.
            TreeNode channel = pu.Nodes.Cast<TreeNode>().First(n => n.Name == "0");
            TreeNodeMouseClickEventArgs click = new TreeNodeMouseClickEventArgs(channel, MouseButtons.Left, 2, channel.Bounds.X + 5, channel.Bounds.Y + 3);
            // The single-click handler runs before the double-click handler, as in a real double
            // click, and both share one event-args object.
            MonitorFixture.Call(map, "treeViewGpsPu_NodeMouseClick", Tree, click);
            MonitorFixture.Call(map, "treeViewGpsPu_NodeMouseDoubleClick", Tree, click);
            // Panel2 of the map split holds the video panes, so it must be shown after the channel
            // opens.
            Assert.False(m_monitor.GlobalParam.mapPanel.MapPanel.Panel2Collapsed);
            string session = m_monitor.GlobalParam.garnemexSession.DefaultSessionName;
            DialogNode node = null;
            // The node is kept from inside the lambda, and GetBeginTrans must report that transfer
            // has begun.
            Assert.True(m_monitor.WaitFor(() => (node = m_monitor.GlobalParam.dialogManager.FindDialogNodeByInfo(session, "PU_0001", 0)) != null && node.GetBeginTrans()), "the channel does not open");
            VideoDialog pane = (VideoDialog)node.GetDialogParam().PlayControl;
            Assert.Contains(pane, m_monitor.GlobalParam.mapPanel.m_DialogList);
            Assert.True(pane.Used);
            // A second double-click on the same channel closes it, freeing the pane.
            MonitorFixture.Call(map, "treeViewGpsPu_NodeMouseDoubleClick", Tree, click);
            Assert.True(m_monitor.WaitFor(() => m_monitor.GlobalParam.dialogManager.FindDialogNodeByInfo(session, "PU_0001", 0) == null && !pane.Used), "the map pane still plays");
        }

        // The device menu lists the route and fence of the device under the mouse (under Mono the click on a node
        // comes after its menu opened: here Gate camera was clicked before); a path ticked is drawn on the map; opened
        // again, the menu shows it ticked, and unticked it is removed.
        [Fact]
        public void RouteAndFenceOfADeviceAreDrawnAndHidden()
        {
            MapReview map = m_monitor.GlobalParam.mapReviewList;
            TreeNode car = Tree.Nodes.Find("PU_0002", true)[0], gate = Tree.Nodes.Find("PU_0001", true)[0];
            MonitorFixture.Call(map, "treeViewGpsPu_NodeMouseClick", Tree, new TreeNodeMouseClickEventArgs(gate, MouseButtons.Right, 1, gate.Bounds.X + 5, gate.Bounds.Y + 3));
            // The screen point is taken from the car node's bounds, converted through the tree's
            // PointToScreen.
            Cursor.Position = Tree.PointToScreen(new System.Drawing.Point(car.Bounds.X + 5, car.Bounds.Y + 3));
            ContextMenuStrip menu = MonitorFixture.Field<ContextMenuStrip>(map, "contextMenuStripPu");
            ToolStripMenuItem limits = MonitorFixture.Field<ToolStripMenuItem>(map, "gPSLimitToolStripMenuItem");
            ToolStripMenuItem route = null;
            // the device's menu opened down to the route's path
            Func<ToolStripMenuItem> openPath = () =>
            {
                // The menu's screen position does not matter here; only its items are inspected.
                menu.Show(new System.Drawing.Point(100, 100));
                // The region items fill in later, so the test waits for exactly two of them and an
                // enabled parent.
                Assert.True(m_monitor.WaitFor(() => limits.DropDownItems.Count == 2 && limits.Enabled), "no regions of the device");
                limits.ShowDropDown();
                // route is set inside the lambda, so the test can check its text after the call.
                Assert.True(m_monitor.WaitFor(() => (route = (ToolStripMenuItem)limits.DropDownItems[0]).Enabled && route.DropDownItems.Count == 1), "the route has no path");
                route.ShowDropDown();
                // Pumping messages lets the drop-down finish opening before its item is returned.
                m_monitor.Pump(200);
                return (ToolStripMenuItem)route.DropDownItems[0];
            };
            ToolStripMenuItem path = openPath();
            Assert.Equal("Patrol route", route.Text);
            Assert.Equal("Ring road", path.Text);
            path.PerformClick();
            menu.Close();
            // The handle lives in the compiler-made backing field of the MapLineHandle
            // auto-property on the item's Tag.
            IntPtr line = (IntPtr)MonitorFixture.Field<object>(path.Tag, "<MapLineHandle>k__BackingField");
            BVMapAdapter.BVMAP_LineParam onMap = new BVMapAdapter.BVMAP_LineParam();
            Assert.Equal(0, BVMapAdapter.ManagedLayer_BVMapGetLineParam(m_monitor.GlobalParam.bvMapHandle, line, ref onMap));
            // The ticked path must be on the map with 4 points.
            Assert.Equal(4, onMap.iPoint);
            ToolStripMenuItem again = openPath();
            Assert.True(again.Visible && again.Checked, "the drawn path's item is not shown ticked");
            again.PerformClick();
            menu.Close();
            // A nonzero return shows the unticked path was removed from the map.
            Assert.NotEqual(0, BVMapAdapter.ManagedLayer_BVMapGetLineParam(m_monitor.GlobalParam.bvMapHandle, line, ref onMap));
            // A third opening must show the path unticked.
            Assert.False(openPath().Checked);
            menu.Close();
        }

        // Devices ticked on the map tree are dispatched into a new conference, which is started.
        [Fact]
        public void DispatchStartsAConferenceWithTheTickedDevices()
        {
            MapReview map = m_monitor.GlobalParam.mapReviewList;
            Tree.Nodes.Find("PU_0001", true)[0].Checked = true;
            Tree.Nodes.Find("PU_0002", true)[0].Checked = true;
            Conference.Conf conf = null;
            // The handler waits inside the modal window until the conference exists, has a nonzero
            // status and holds both devices, and then closes the window. conf is kept for the
            // asserts below.
            m_monitor.DialogHandlers[typeof(DispitchWindow)] = form =>
            {
                m_monitor.WaitFor(() => (conf = MonitorFixture.Field<Conference.Conf>(form, "m_conf")) != null && conf.iStatus != 0
                    && conf.userList.Cast<Conference.User>().Count(u => u.id == "PU_0001" || u.id == "PU_0002") == 2);
                form.Close();
            };
            // The toolbar's private handler is invoked by reflection with a null sender.
            MonitorFixture.Call(MonitorFixture.Field<object>(map, "mapReviewCtrlsSelection1"), "button2_Click", null, EventArgs.Empty);
            Assert.NotNull(conf);
            Assert.Equal(7200, conf.iTimeOut);
            Assert.NotEqual(0, conf.iStatus);
            Assert.Equal(2, conf.userList.Cast<Conference.User>().Count(u => u.id == "PU_0001" || u.id == "PU_0002"));
        }

        /// <summary>
        /// The item is looked up by field name on the map review list and clicked, so any dialog it
        /// opens needs its handler registered first.
        /// </summary>
        private void ClickMapMenu(string item)
        {
            MonitorFixture.Field<ToolStripMenuItem>(m_monitor.GlobalParam.mapReviewList, item).PerformClick();
        }
    }
}
