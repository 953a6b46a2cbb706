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
    /// Playback: a device's GPS track played on the playback map, a recorder's file played on
    /// the remote-playback timeline, against the ManagedLayer stand-in.
    /// </summary>
    [Collection("Monitor")]
    public class RecordPlayTests
    {
        private readonly MonitorFixture m_monitor;

        public RecordPlayTests(MonitorFixture monitor)
        {
            m_monitor = monitor;
            // xUnit builds a new instance for each test, so clearing here means message assertions
            // only see what this test caused.
            m_monitor.Messages.Clear();
        }

        /// <summary>
        /// A shorthand for the fixture's field reader, used to reach private controls by their
        /// field name.
        /// </summary>
        private T Field<T>(object owner, string name)
        {
            return MonitorFixture.Field<T>(owner, name);
        }

        // A .gps file downloaded from the device opens on the playback page and plays its track.
        [Fact]
        public void GpsFilePlaysItsTrack()
        {
            RecordCheckControl search = m_monitor.GlobalParam.recordCheck;
            DataGridView grid = m_monitor.GlobalParam.recordDataSheet.dataGridViewRecord;
            Field<LeftPanelShiftButton>(m_monitor.MainForm, "leftPanelShiftButton").SelectButton(FormMonitorMain.CHECK_BUTTON_IDX);
            Field<TabControl>(search, "tabControl").SelectedTab = Field<TabPage>(search, "tabPage_DeviceRecord");
            TreeView tree = Field<TreeView>(search, "treeView_DeviceRecord");
            TreeNode pu = tree.Nodes.Find("PU_0002", true)[0];
            // The right-click is sent first so that the device search, called next, works on
            // PU_0002 as a user would pick it before opening its menu.
            MonitorFixture.Call(search, "treeView_DeviceRecord_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(pu, MouseButtons.Right, 1, 0, 0));
            Field<CheckBox>(search, "checkBoxDatePeriodEnable").Checked = true;
            Field<DateTimePicker>(search, "dateTimePickerBegin").Value = new DateTime(2023, 12, 31);
            Field<DateTimePicker>(search, "dateTimePickerEnd").Value = new DateTime(2024, 1, 2);
            MonitorFixture.Call(search, "toolStripMenuItemPuSeaarch_Click", null, EventArgs.Empty);
            // The date range from 2023-12-31 to 2024-01-02 surrounds the device's 2024-01-01 file,
            // so exactly one row is expected.
            Assert.True(m_monitor.WaitFor(() => grid.Rows.Count == 1), "no .gps file found");
            MonitorFixture.Call(m_monitor.GlobalParam.recordDataSheet, "dataGridViewRecord_CellMouseUp", grid,
                new DataGridViewCellMouseEventArgs(1, 0, 0, 0, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)));
            Field<ToolStripMenuItem>(m_monitor.GlobalParam.recordDataSheet, "toolStripMenuItemDownload").PerformClick();
            // Cell 8 holds the download progress. Prefixing "" turns a null Value into an empty
            // string, so the wait keeps polling instead of throwing.
            Assert.True(m_monitor.WaitFor(() => "" + grid.Rows[0].Cells[8].Value == "100"), "not downloaded");
            MonitorFixture.Call(m_monitor.GlobalParam.recordDataSheet, "dataGridViewRecord_CellDoubleClick", grid, new DataGridViewCellEventArgs(1, 0));
            RecordPlay play = m_monitor.GlobalParam.recordPlay;
            // Double-clicking the downloaded row must also switch the left panel to playback.
            Assert.Equal(FormMonitorMain.RECORDPLAY_BUTTON_IDX, m_monitor.MainForm.CurrentLeftPanel);
            DataGridView tracks = Field<DataGridView>(play, "dgvTrackList");
            Assert.Equal("Patrol car(PU_0002)", "" + tracks.Rows[0].Cells[0].Value);
            // Right after opening, the track already shows 10.0% progress.
            Assert.Equal("10.0%", "" + tracks.Rows[0].Cells[1].Value);
            RecordPlayReplaceDialog dialog = Field<RecordPlayReplaceDialog>(play, "m_currentDialog");
            // The first point's latitude is compared to 4 decimal places.
            Assert.Equal(31.2304, PointOnMap(dialog.hPoint).stPoint.dLat, 4);

            // the same file opened again is refused, and the track that plays keeps its controls
            MonitorFixture.Call(m_monitor.GlobalParam.recordDataSheet, "dataGridViewRecord_CellDoubleClick", grid, new DataGridViewCellEventArgs(1, 0));
            Assert.Contains(m_monitor.Messages, m => m.Contains("已存在"));
            // A second open must leave the same dialog instance in place, not replace the track
            // that is playing.
            Assert.Same(dialog, Field<RecordPlayReplaceDialog>(play, "m_currentDialog"));

            // 8x: a point every half second; then pause, and the track stays where it is
            ((ToolStripMenuItem)MonitorFixture.Call(play, "getTSMIDoubleSpeedItem", 7)).PerformClick();
            // The speed item at index 7 is 8x. At that speed the progress must go from 10.0% to
            // 40.0% within 4000 ms.
            Assert.True(m_monitor.WaitFor(() => ("" + tracks.Rows[0].Cells[1].Value) == "40.0%", 4000), "track does not play: " + tracks.Rows[0].Cells[1].Value);
            MonitorFixture.Call(play, "buttonPlayPause_Click", null, EventArgs.Empty);
            string paused = "" + tracks.Rows[0].Cells[1].Value;
            m_monitor.Pump(1200);
            // After the pause, 1200 ms of pumped messages must leave the progress unchanged.
            Assert.Equal(paused, "" + tracks.Rows[0].Cells[1].Value);
            // A latitude above the starting 31.2304 shows that the point moved along the track
            // before the pause.
            Assert.True(PointOnMap(dialog.hPoint).stPoint.dLat > 31.2304);
            MonitorFixture.Call(play, "buttonStopPlay_Click", null, EventArgs.Empty);
            // Stopping removes the track, leaving the list empty.
            Assert.Equal(0, tracks.Rows.Count);
        }

        // The playback page finds the recorder's GPS files of a device and day, and plays the one picked.
        [Fact]
        public void RecordersGpsFileOfTheDayPlays()
        {
            // Unlike the first test, this one goes straight to the playback panel and uses its own
            // device tree and day picker.
            Field<LeftPanelShiftButton>(m_monitor.MainForm, "leftPanelShiftButton").SelectButton(FormMonitorMain.RECORDPLAY_BUTTON_IDX);
            RecordPlayLeftPanel left = m_monitor.GlobalParam.recordPlayLeftPanel;
            RecordPlay play = m_monitor.GlobalParam.recordPlay;
            DataGridView tracks = Field<DataGridView>(play, "dgvTrackList");
            TreeView devices = Field<TreeView>(left, "treeViewPu");
            devices.SelectedNode = devices.Nodes.Find("PU_0002", false)[0];
            Field<DateTimePicker>(left, "dateTimePickerDay").Value = new DateTime(2024, 1, 1);
            Field<Button>(left, "buttonSearch").PerformClick();
            ListBox files = Field<ListBox>(left, "listBoxGpsFile");
            // Only one of the recorder's files falls on PU_0002 and 2024-01-01; its name encodes
            // device, channel, date and start time.
            Assert.True(m_monitor.WaitFor(() => files.Items.Count == 1), "no GPS file of the day");
            Assert.Equal("PU_0002_00_20240101_080000.gps", files.Items[0].ToString());
            files.SelectedIndex = 0;
            MonitorFixture.Call(left, "listBoxGpsFile_DoubleClick", null, EventArgs.Empty);
            // On failure, the collected messages are joined into the assertion text to show why
            // nothing played.
            Assert.True(m_monitor.WaitFor(() => tracks.Rows.Count == 1), "the track does not play: " + string.Join(";", m_monitor.Messages));
            Assert.Equal("Patrol car(PU_0002)", "" + tracks.Rows[0].Cells[0].Value);
            MonitorFixture.Call(play, "buttonStopPlay_Click", null, EventArgs.Empty);
            Assert.Equal(0, tracks.Rows.Count);
        }

        // A recorder's file of the day is shown on the timeline, opens in a player and pauses.
        [Fact]
        public void RemoteFilePlaysOnTheTimelineAndPauses()
        {
            Field<LeftPanelShiftButton>(m_monitor.MainForm, "leftPanelShiftButton").SelectButton(FormMonitorMain.USER_RECORDPLAY_REMOTE_PANEL_IDX);
            UCRecordPlayRemoteLeftPanel left = m_monitor.GlobalParam.RecordPlayRemoteLeftPanel;
            UCRecordPlayRemote remote = m_monitor.GlobalParam.RecordPlayRemote;
            Field<DateTimePicker>(left, "dateTimePickerDay").Value = new DateTime(2024, 1, 1);
            TreeView tree = Field<TreeView>(left, "treeViewDevice");
            // Channel "0" is the child node under the device node.
            TreeNode channel = tree.Nodes.Find("PU_0002", false)[0].Nodes.Find("0", false)[0];
            MonitorFixture.Call(left, "treeViewDevice_NodeMouseDoubleClick", tree, new TreeNodeMouseClickEventArgs(channel, MouseButtons.Left, 2, 0, 0));
            UCVideoPlayer player = null;
            TimeScale.CursorNonius nonius = null;
            // The lambda assigns player and nonius so they can be used after the wait. The &&
            // chain only reads TagNonius once a player exists, and CurrentTs once the cast has
            // succeeded.
            Assert.True(m_monitor.WaitFor(() => (player = Field<UCVideoPlayerPanel>(remote, "mPlayerPanel").GetCurrentPlayer()) != null
                && (nonius = player.TagNonius as TimeScale.CursorNonius) != null && nonius.CurrentTs != null), "nothing on the timeline");
            // Before opening, the cursor sits at the file's 08:00 start.
            Assert.Equal(new DateTime(2024, 1, 1, 8, 0, 0), nonius.CurrentTime);

            Field<Button>(remote, "mBtnOpen").PerformClick();
            Assert.True(m_monitor.WaitFor(() => player.IsOpend && player.PTS > 0), "the file does not play");
            Assert.Contains(m_monitor.Messages, m => m.Contains("打开视频成功"));
            // Once the file is playing, the cursor must move past the start, which is converted
            // with ToLocalTime before comparing.
            Assert.True(m_monitor.WaitFor(() => nonius.CurrentTime > new DateTime(2024, 1, 1, 8, 0, 0).ToLocalTime()), "the cursor does not follow: " + nonius.CurrentTime);

            // speed, snapshot, saving the clip
            Field<Button>(remote, "mBtnSpeedAdd").PerformClick();
            // One speed-up step from normal speed gives the label "x 2.00".
            Assert.Equal("x 2.00", Field<Label>(remote, "mLabSpeed").Text);
            Field<Button>(remote, "mBtnCapture").PerformClick();
            // The snapshot name begins with the played file's name, so the search covers every
            // capture folder.
            Assert.True(Directory.GetFiles(m_monitor.GlobalParam.config.DefaultCaptureRoot, "PU_0002_00_20240101_080000_*.jpg", SearchOption.AllDirectories).Length > 0, "no snapshot");
            // The listing taken before the save lets the later check find only files created by
            // these clicks.
            string[] before = Directory.GetFiles(m_monitor.GlobalParam.config.LocalRecordPath, "*", SearchOption.AllDirectories);
            Field<ToolStripMenuItem>(player, "mMenuItemSaveRecord").PerformClick();
            m_monitor.Pump(500);
            // The save item is clicked twice, half a second apart. A file missing from the earlier
            // listing must then appear.
            Field<ToolStripMenuItem>(player, "mMenuItemSaveRecord").PerformClick();
            Assert.True(m_monitor.WaitFor(() => Directory.GetFiles(m_monitor.GlobalParam.config.LocalRecordPath, "*", SearchOption.AllDirectories).Except(before).Any()), "the clip is not saved");

            // full screen and back
            Control parent = player.Parent;
            Field<ToolStripMenuItem>(player, "mMenuItemFullScreen").PerformClick();
            // Full screen moves the player into a different, borderless Form. The second click
            // must return it to its original parent.
            Assert.True(player.Parent is Form && player.Parent != parent && ((Form)player.Parent).FormBorderStyle == FormBorderStyle.None);
            Field<ToolStripMenuItem>(player, "mMenuItemFullScreen").PerformClick();
            Assert.Same(parent, player.Parent);

            // pause: the position stays
            Field<Button>(remote, "mBtnPause").PerformClick();
            // The 300 ms pump lets the pause take effect before PTS is read. After another 1500
            // ms, PTS must be unchanged.
            m_monitor.Pump(300);
            long paused = player.PTS;
            m_monitor.Pump(1500);
            Assert.Equal(paused, player.PTS);
        }

        /// <summary>
        /// Reads a map point's parameters through the native call, which writes into a buffer of
        /// unmanaged memory.
        /// </summary>
        private BVMapAdapter.BVMAP_PointParam PointOnMap(IntPtr hPoint)
        {
            // The buffer is sized to the struct's marshalled size, so the native side can fill the
            // whole layout.
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_PointParam)));
            // A return value of 0 is asserted as success before the buffer is read.
            Assert.Equal(0, BVMapAdapter.ManagedLayer_BVMapGetPointParam(m_monitor.GlobalParam.bvMapHandle, hPoint, p));
            // The struct is copied into managed memory before the buffer is freed, so the returned
            // value does not depend on freed memory.
            BVMapAdapter.BVMAP_PointParam param = Marshal.PtrToStructure<BVMapAdapter.BVMAP_PointParam>(p);
            Marshal.FreeHGlobal(p);
            return param;
        }
    }
}
