using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EvneTra;
using SelraRix;
using Xunit;

namespace EvneTra.Tests
{
    /// <summary>
    /// Record search and download against the ManagedLayer stand-in's files.
    /// </summary>
    [Collection("Monitor")]
    public class RecordTests
    {
        private readonly MonitorFixture m_monitor;
        private readonly RecordCheckControl m_search;

        public RecordTests(MonitorFixture monitor)
        {
            m_monitor = monitor;
            m_search = monitor.GlobalParam.recordCheck;
            MonitorFixture.Field<LeftPanelShiftButton>(monitor.MainForm, "leftPanelShiftButton").SelectButton(FormMonitorMain.CHECK_BUTTON_IDX);
            m_monitor.Messages.Clear();
        }

        private DataGridView Grid
        {
            get { return m_monitor.GlobalParam.recordDataSheet.dataGridViewRecord; }
        }

        private T Control<T>(string name)
        {
            return MonitorFixture.Field<T>(m_search, name);
        }

        private void SelectTab(string page)
        {
            Control<TabControl>("tabControl").SelectedTab = Control<TabPage>(page);
            m_monitor.Pump(200);
        }

        private string[] Row(int i)
        {
            return Grid.Rows[i].Cells.Cast<DataGridViewCell>().Select(c => "" + c.Value).ToArray();
        }

        /// <summary>Right-click on the row, as a user opens its menu.</summary>
        private void SelectRow(int i)
        {
            MonitorFixture.Call(m_monitor.GlobalParam.recordDataSheet, "dataGridViewRecord_CellMouseUp", Grid,
                new DataGridViewCellMouseEventArgs(1, i, 0, 0, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)));
        }

        /// <summary>
        /// The device search (前端存储) of PU_0001's files from 2023-12-31 to 2024-01-02: its two files are listed
        /// (the filter's file name, never set, is empty).
        /// </summary>
        private void SearchDevice()
        {
            SelectTab("tabPage_DeviceRecord");
            TreeView tree = Control<TreeView>("treeView_DeviceRecord");
            TreeNode pu = tree.Nodes.Find("PU_0001", true)[0];
            MonitorFixture.Call(m_search, "treeView_DeviceRecord_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(pu, MouseButtons.Right, 1, 0, 0));
            Control<CheckBox>("checkBoxDatePeriodEnable").Checked = true;
            Control<DateTimePicker>("dateTimePickerBegin").Value = new DateTime(2023, 12, 31);
            Control<DateTimePicker>("dateTimePickerEnd").Value = new DateTime(2024, 1, 2);
            MonitorFixture.UsedFilterMemory();
            MonitorFixture.Call(m_search, "toolStripMenuItemPuSeaarch_Click", null, EventArgs.Empty);
            Assert.True(m_monitor.WaitFor(() => Grid.Rows.Count == 2), "no search result");
        }

        // A device search lists the stand-in's files of the chosen dates; a download writes the
        // file into the device/type/date folder with its progress.
        [Fact]
        public void DeviceSearchListsItsFilesOfTheDatesAndDownloadsOne()
        {
            SearchDevice();
            Assert.Equal("/record/PU_0001_20240101_0000.mkv", Row(1)[10]);
            Assert.Equal("2024-01-01 00:00:10", Row(1)[5]);

            SelectRow(1);
            MonitorFixture.Field<ToolStripMenuItem>(m_monitor.GlobalParam.recordDataSheet, "toolStripMenuItemDownload").PerformClick();
            Assert.True(m_monitor.WaitFor(() => Row(1)[8] == "100"), "download not finished: " + Row(1)[8]);
            string folder = m_monitor.GlobalParam.config.DownloadFileSavePath + "Device\\Gate camera_PU_0001\\Video\\" + DateTime.Now.ToString("yyyyMMdd");
            Assert.Equal(5193, new FileInfo(folder + "\\PU_0001_20240101_0000.mkv").Length);

            // the grid exported to .xls
            string xls = Path.Combine(m_monitor.DataDir, "records.xls");
            m_monitor.AnswerFileDialog(xls);
            MonitorFixture.Field<ToolStripMenuItem>(m_monitor.GlobalParam.recordDataSheet, "ToolStripMenuItemExport").PerformClick();
            using (FileStream fs = File.OpenRead(xls))
            {
                NPOI.SS.UserModel.ISheet sheet = new NPOI.HSSF.UserModel.HSSFWorkbook(fs).GetSheetAt(0);
                Assert.Contains(Enumerable.Range(0, sheet.LastRowNum + 1).Select(r => sheet.GetRow(r)).Where(r => r != null)
                    .SelectMany(r => r.Cells), c => c.ToString() == "/record/PU_0001_20240101_0000.mkv");
            }

            // another day: nothing, with the search's message
            Control<DateTimePicker>("dateTimePickerBegin").Value = new DateTime(2024, 2, 1);
            Control<DateTimePicker>("dateTimePickerEnd").Value = new DateTime(2024, 2, 2);
            MonitorFixture.Call(m_search, "toolStripMenuItemPuSeaarch_Click", null, EventArgs.Empty);
            Assert.True(m_monitor.WaitFor(() => m_monitor.Messages.Any(m => m.Contains("无查询结果"))));
            Assert.Equal(0, Grid.Rows.Count);
        }

        // A local recording of a live channel is found by its File.nfo and listed under its device and channel
        // when the record search is shown again; paged, the local list keeps to its own records (not a device search's).
        [Fact]
        public void LocalRecordingIsListedByItsFileNfo()
        {
            SearchDevice();
            SelectTab("tabPageLocalRecord");
            string session = m_monitor.GlobalParam.garnemexSession.DefaultSessionName;
            // (other tests may have turned on recording at opening: the recording is the file made after this)
            string[] before = Directory.GetFiles(m_monitor.GlobalParam.config.LocalRecordPath, "*.mkv", SearchOption.AllDirectories);
            m_monitor.GlobalParam.CuAdapter.setChannelTransportStatus_BeginTrans(session, "PU_0002", 1);
            VideoDialog pane = null;
            Assert.True(m_monitor.WaitFor(() => (pane = m_monitor.PaneOf("PU_0002", 1)) != null && pane.IsPlaying), "no live video");
            Assert.True(m_monitor.WaitFor(() => MonitorFixture.Field<Label>(pane, "labelDialogName").Text.Length > 0), "the channel does not play");
            pane.clickRecordCtrl(true);
            Assert.True(m_monitor.WaitFor(() => MonitorFixture.Field<bool>(pane, "m_bRecording")), "no recording");
            m_monitor.Pump(1000);
            pane.clickRecordCtrl(false);
            string[] made = null;
            Assert.True(m_monitor.WaitFor(() => (made = Directory.GetFiles(m_monitor.GlobalParam.config.LocalRecordPath, "PU_0002_1_*.mkv", SearchOption.AllDirectories)
                .Except(before).ToArray()).Length == 1 && NfoHas(made[0])), "no recording in File.nfo");
            m_monitor.GlobalParam.CuAdapter.setChannelTransportStatus_BeginTrans(session, "PU_0002", 1);

            m_monitor.MainForm.leftPanelShiftButton.SelectButton(FormMonitorMain.VIDEO_BUTTON_IDX);
            m_monitor.MainForm.leftPanelShiftButton.SelectButton(FormMonitorMain.CHECK_BUTTON_IDX);
            TreeView tree = Control<TreeView>("treeViewLocalRecord");
            TreeNode pu = tree.Nodes.Find("PU_0002", false).Single();
            tree.SelectedNode = pu.Nodes.Cast<TreeNode>().Single(n => n.Text == "Rear");
            Func<int> madeRow = () => Enumerable.Range(0, Grid.Rows.Count).Single(i => Path.GetFileName(Row(i)[10].Replace('\\', '/')) == Path.GetFileName(made[0]));
            string file = Row(madeRow())[10];
            Assert.EndsWith("_Patrol car.mkv", file);
            int rows = Grid.Rows.Count;
            MonitorFixture.Call(m_monitor.GlobalParam.recordDataSheet, "label_50_Click", null, EventArgs.Empty);
            try
            {
                Assert.Equal(rows, Grid.Rows.Count);
                Assert.Equal(file, Row(madeRow())[10]);
            }
            finally
            {
                MonitorFixture.Call(m_monitor.GlobalParam.recordDataSheet, "label_20_Click", null, EventArgs.Empty);
            }
            int row = madeRow();

            // delete it (the confirmation is answered with OK)
            m_monitor.DialogHandlers[typeof(WinMsgBox)] = form => MonitorFixture.Field<Button>(form, "buttonOK").PerformClick();
            SelectRow(row);
            MonitorFixture.Field<ToolStripMenuItem>(m_monitor.GlobalParam.recordDataSheet, "toolStripMenuItemDel").PerformClick();
            Assert.False(File.Exists(made[0]));
            Assert.Equal(rows - 1, Grid.Rows.Count);
        }

        // In a record folder so long that the name with its date folder and device name no longer fits the SDK's
        // 256-byte name buffer, the recording is made under the SDK's own name.
        [Fact]
        public void LocalRecordingInALongFolderIsMade()
        {
            string old = m_monitor.GlobalParam.config.LocalRecordPath;
            string dir = Path.Combine(old, new string('r', 214 - old.Length));
            Directory.CreateDirectory(dir);
            m_monitor.GlobalParam.config.saveSystemConfig(new Configuration.SystemConfig { localRecordPath = dir });
            string session = m_monitor.GlobalParam.garnemexSession.DefaultSessionName;
            try
            {
                m_monitor.GlobalParam.CuAdapter.setChannelTransportStatus_BeginTrans(session, "PU_0002", 1);
                VideoDialog pane = null;
                Assert.True(m_monitor.WaitFor(() => (pane = m_monitor.PaneOf("PU_0002", 1)) != null && pane.IsPlaying), "no live video");
                pane.clickRecordCtrl(true);
                Assert.True(m_monitor.WaitFor(() => Directory.GetFiles(dir, "PU_0002_1_*.mkv").Length == 1), "no recording");
                pane.clickRecordCtrl(false);
                m_monitor.GlobalParam.CuAdapter.setChannelTransportStatus_BeginTrans(session, "PU_0002", 1);
            }
            finally
            {
                m_monitor.GlobalParam.config.saveSystemConfig(new Configuration.SystemConfig { localRecordPath = old });
                Directory.Delete(dir, true);
            }
        }

        // A device's local list holds every channel's recordings, paged: 21 of Front and 1 of Rear give page 2
        // with rows 21-22, and 50 per page lists all 22, sorted too with each file's channel.
        [Fact]
        public void LocalListOfADeviceKeepsEveryChannelAndPages()
        {
            string dir = Path.Combine(m_monitor.GlobalParam.config.LocalRecordPath, "paged");
            Directory.CreateDirectory(dir);
            string nfo = "Version=1.0\n";
            for (int i = 1; i <= 22; i++)
            {
                string file = string.Format("PU_0099_{0}_20240101_0000{1:00}.mkv", i / 22, i);
                File.WriteAllText(Path.Combine(dir, file), "");
                nfo += string.Join("{|}", "s", "s", "PU_0099", "Car", "" + i / 22, i < 22 ? "Front" : "Rear", "r", file, "2024-01-01 00:00:" + i, "##") + "\n";
            }
            File.WriteAllText(Path.Combine(dir, "File.nfo"), nfo);
            m_monitor.MainForm.leftPanelShiftButton.SelectButton(FormMonitorMain.VIDEO_BUTTON_IDX);
            m_monitor.MainForm.leftPanelShiftButton.SelectButton(FormMonitorMain.CHECK_BUTTON_IDX);
            SelectTab("tabPageLocalRecord");
            TreeView tree = Control<TreeView>("treeViewLocalRecord");
            tree.SelectedNode = tree.Nodes.Find("PU_0099", false).Single();
            MonitorFixture.Call(m_monitor.GlobalParam.recordDataSheet, "button_Next_Click", null, EventArgs.Empty);
            string[] page2 = Enumerable.Range(0, Grid.Rows.Count).Select(i => Row(i)[0]).ToArray();
            MonitorFixture.Call(m_monitor.GlobalParam.recordDataSheet, "label_50_Click", null, EventArgs.Empty);
            int rows = Grid.Rows.Count;
            // sorted by its start time (a click on the column's header), the Rear file keeps its channel 1
            MonitorFixture.Call(m_monitor.GlobalParam.recordDataSheet, "dataGridViewRecord_ColumnHeaderMouseClick", Grid,
                new DataGridViewCellMouseEventArgs(4, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            string[] rear = Enumerable.Range(0, Grid.Rows.Count).Select(i => Row(i)).Single(r => r[10].EndsWith("PU_0099_1_20240101_000022.mkv"));
            MonitorFixture.Call(m_monitor.GlobalParam.recordDataSheet, "label_20_Click", null, EventArgs.Empty);
            Directory.Delete(dir, true);
            Assert.Equal(new[] { "21", "22" }, page2);
            Assert.Equal(22, rows);
            Assert.Equal("01", rear[2]);
        }

        // Record lists: each page label holds its line of text (Mono draws no text whose line does not fit).
        [Fact]
        public void PageLabelsHoldTheirLine()
        {
            foreach (string name in new[] { "label_20", "label_50", "label_100", "label_TotalPage", "label_CurrentPage", "label_Items" })
            {
                Label label = MonitorFixture.Field<Label>(m_monitor.GlobalParam.recordDataSheet, name);
                Assert.True(label.ClientSize.Height >= TextRenderer.MeasureText(label.Text, label.Font).Height, name + " " + label.ClientSize);
            }
        }

        private static bool NfoHas(string file)
        {
            string nfo = Path.Combine(Path.GetDirectoryName(file), "File.nfo");
            return File.Exists(nfo) && File.ReadAllText(nfo).Contains(Path.GetFileName(file));
        }

        // The platform (recorder) search lists the recorder's file of the device and downloads it.
        [Fact]
        public void PlatformSearchListsTheRecordersFileAndDownloadsIt()
        {
            SelectTab("tabPage_RemoteRecord");
            TreeView tree = Control<TreeView>("treeView_RemoteRecord");
            TreeNode pu = tree.Nodes.Find("PU_0002", true)[0];
            MonitorFixture.Call(m_search, "treeView_RemoteRecord_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(pu, MouseButtons.Right, 1, 0, 0));
            Control<CheckBox>("checkBoxDatePeriodEnable").Checked = true;
            Control<DateTimePicker>("dateTimePickerBegin").Value = new DateTime(2023, 12, 31);
            Control<DateTimePicker>("dateTimePickerEnd").Value = new DateTime(2024, 1, 2);
            MonitorFixture.Call(m_search, "toolStripMenuItemSearchNru_Click", null, EventArgs.Empty);
            int row = -1;
            Assert.True(m_monitor.WaitFor(() => (row = Enumerable.Range(0, Grid.Rows.Count).Where(i => Row(i)[10] == "/record/PU_0002_00_20240101_080000.mkv").DefaultIfEmpty(-1).First()) >= 0), "no search result");
            SelectRow(row);
            MonitorFixture.Field<ToolStripMenuItem>(m_monitor.GlobalParam.recordDataSheet, "toolStripMenuItemDownload").PerformClick();
            Assert.True(m_monitor.WaitFor(() => Row(row)[8] == "100"), "download not finished: " + Row(row)[8]);
            Assert.Equal(5193, new FileInfo(Directory.GetFiles(m_monitor.GlobalParam.config.DownloadFileSavePath.Replace('\\', '/'), "PU_0002_00_20240101_080000.mkv", SearchOption.AllDirectories).Single()).Length);

            // the search of all the platform's files, from the menu of the clicked device, lists them too
            MonitorFixture.Call(m_search, "toolStripMenuItemPlatformSearchAll_Click", null, EventArgs.Empty);
            Assert.True(m_monitor.WaitFor(() => Enumerable.Range(0, Grid.Rows.Count).Any(i => Row(i)[10] == "/record/PU_0002_00_20240101_080000.mkv")), "no result of the search of all files");

            // the advanced query by file name finds the recorder's files whose name holds the text
            Control<CheckBox>("checkBoxFileName").Checked = true;
            Control<CheckBox>("checkBoxPUGroup").Checked = false;
            Control<CheckBox>("checkBoxPUType").Checked = false;
            Control<TextBox>("textBoxFileName").Text = "20240101_0800";
            MonitorFixture.Call(m_search, "buttonAdvancedQuery_Click", null, EventArgs.Empty);
            Assert.True(m_monitor.WaitFor(() => Grid.Rows.Count == 2), "the file-name query finds " + Grid.Rows.Count);
            Assert.True(Enumerable.Range(0, 2).All(i => Row(i)[10].Contains("20240101_0800")));
            Control<CheckBox>("checkBoxFileName").Checked = false;
        }

        // An end date before the start date gets the search's own message and is put back to the start.
        [Fact]
        public void EndBeforeStartGetsTheSearchMessage()
        {
            Control<CheckBox>("checkBoxDatePeriodEnable").Checked = true;
            Control<DateTimePicker>("dateTimePickerBegin").Value = new DateTime(2000, 1, 1);
            Control<DateTimePicker>("dateTimePickerEnd").Value = new DateTime(2024, 3, 20);
            Control<DateTimePicker>("dateTimePickerBegin").Value = new DateTime(2024, 3, 10);
            Assert.Empty(m_monitor.Messages);
            Control<DateTimePicker>("dateTimePickerEnd").Value = new DateTime(2024, 3, 1);
            Assert.Contains(m_monitor.Messages, m => m.Contains("开始时间不能在结束时间之后"));
            Assert.Equal(new DateTime(2024, 3, 10), Control<DateTimePicker>("dateTimePickerEnd").Value);
        }
    }
}
