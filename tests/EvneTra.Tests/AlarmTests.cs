using System;
using System.Linq;
using System.Windows.Forms;
using EvneTra;
using SelraRix;
using Xunit;

namespace EvneTra.Tests
{
    /// <summary>
    /// Alarms of a device: the alarm mode chosen on the settings page decides how the Monitor shows them.
    /// </summary>
    [Collection("Monitor")]
    public class AlarmTests
    {
        private readonly MonitorFixture m_monitor;

        public AlarmTests(MonitorFixture monitor)
        {
            m_monitor = monitor;
        }

        /// <summary>
        /// Turns the tone of the alarm "视频丢失" (video lost) on or off on the settings page and saves it with OK.
        /// </summary>
        private void SetVideoLostTone(bool on)
        {
            m_monitor.MainForm.leftPanelShiftButton.SelectButton(FormMonitorMain.SETTING_BUTTON_IDX);
            m_monitor.Pump(100);
            SettingDialog page = m_monitor.MainForm.SetDlg.pbSettingDialog;
            MonitorFixture.Field<ComboBox>(page, "comboBoxAlarmEventType").SelectedIndex = (int)EventSourceIndex.INDEX_VIDEOLOST;
            CheckBox tone = MonitorFixture.Field<CheckBox>(page, "checkBoxPlayAudio");
            if (tone.Checked != on)
            {
                // a click of the user: the box toggles, then its Click handler records the mode
                MonitorFixture.Call(tone, "OnClick", EventArgs.Empty);
            }
            MonitorFixture.Field<Button>(m_monitor.MainForm.SetDlg, "buttonOK").PerformClick();
            m_monitor.Pump(300);
        }

        // A video-lost alarm of a device, set to blink and sound, blinks its node, loops the alarm tone and
        // goes into the alarm list; a click on the node stops the blink and the tone.
        [Fact]
        public void AlarmBlinksTheDeviceNodeAndLoopsItsToneUntilTheNodeIsClicked()
        {
            SetVideoLostTone(true);
            try
            {
                m_monitor.MainForm.leftPanelShiftButton.SelectButton(FormMonitorMain.VIDEO_BUTTON_IDX);
                TreeView tree = MonitorFixture.Field<TreeView>(m_monitor.GlobalParam.videoReview, "treeViewVideo");
                TreeNodeInType node = (TreeNodeInType)tree.Nodes.Find("PU_0001", true)[0];
                string name = node.Text;
                ListView alarms = MonitorFixture.Field<ListView>(m_monitor.GlobalParam.userControlAlarmInfo, "listViewAlarmInfo");
                int rows = alarms.Items.Count;

                CuSession.Pu pu = m_monitor.GlobalParam.garnemexSession.getPu(m_monitor.GlobalParam.garnemexSession.DefaultSessionName, "PU_0001");
                Assert.True(m_monitor.WaitFor(() => pu.onlineStatus), "the device is offline");
                // device notifications still on their way (a device that came online again) refresh its node and end a blink
                m_monitor.WaitFor(() => MonitorFixture.Field<int>(m_monitor.GlobalParam.garnemexSession, "m_notifyTimerTickCount") == -1, 6000);
                // the server's event notify of the device (SessionEventHandler.onEventNotify hands it on)
                GARNEMEX_Event_Source alarm = new GARNEMEX_Event_Source();
                alarm.iEventType = (int)GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_VIDEOLOS;
                alarm.szID = "PU_0001";
                alarm.szDevID = "PU_0001";
                alarm.szEventDesc = "";
                m_monitor.GlobalParam.alarmEventMode.StartAlertToUser(alarm);

                Assert.True(m_monitor.WaitFor(() => node.bFlicker && node.Text == ""), "the node does not blink");
                Assert.True(m_monitor.WaitFor(() => node.Text == name), "the node does not blink back");
                Assert.True(m_monitor.WaitFor(MonitorFixture.SoundOpen), "no alarm tone");
                Assert.Equal(rows + 1, alarms.Items.Count);
                Assert.Contains(alarms.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>(), cell => cell.Text == "Gate camera(PU_0001)");
                MonitorFixture.Call(m_monitor.GlobalParam.videoReview, "treeViewVideo_NodeMouseClick", tree,
                    new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, node.Bounds.X + 2, node.Bounds.Y + 2));
                m_monitor.Pump(1200);
                Assert.False(node.bFlicker);
                Assert.Equal(name, node.Text);
                Assert.False(MonitorFixture.SoundOpen(), "the alarm tone still plays");
            }
            finally
            {
                SetVideoLostTone(false);
            }
        }

        // The tray menu's 事件管理 opens the core's event manager, which gets the server's answers while it is
        // open: the day's server events are searched from its date menu, a device's event handled with a note, the grid
        // exported and the event settings saved.
        [Fact]
        public void EventManagerSearchesHandlesAndExportsTheServersEvents()
        {
            // the warehouse camera shut down: the server keeps its offline event
            Assert.True(BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuShutdownPu(m_monitor.GlobalParam.garnemexSdkHandle,
                m_monitor.GlobalParam.garnemexSession.DefaultSession.session, System.Text.Encoding.UTF8.GetBytes("PU_0003"))));
            m_monitor.Pump(500);
            MonitorFixture.Field<ToolStripMenuItem>(m_monitor.MainForm, "toolStripMenuItemEventManager").PerformClick();
            FormEventManager manager = m_monitor.GlobalParam.eventLog.m_formEventManager;
            Assert.True(manager != null && manager.Visible, "no event manager");
            try
            {
                MonitorFixture.Field<TreeView>(manager, "treeView").ContextMenuStrip.Items[0].PerformClick();
                DataGridView grid = MonitorFixture.Field<DataGridView>(manager, "dataGridView");
                Func<DataGridViewRow> offline = () => grid.Rows.Cast<DataGridViewRow>().LastOrDefault(r => r.Tag is Event.CmsEvent && "" + r.Cells[7].Value == "PU_0003");
                Assert.True(m_monitor.WaitFor(() => offline() != null), "no server event of the device");

                m_monitor.DialogHandlers[typeof(FormAlarmOper)] = form =>
                {
                    MonitorFixture.Field<TextBox>(form, "textBoxComment").Text = "power cut";
                    MonitorFixture.Field<Button>(form, "buttonOK").PerformClick();
                };
                MonitorFixture.Call(manager, "dataGridView_CellMouseUp", grid, new DataGridViewCellMouseEventArgs(0, offline().Index, 0, 0,
                    new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)));
                Assert.True(offline().ContextMenuStrip.Visible, "no handling menu on the right-clicked row");
                offline().ContextMenuStrip.Items["toolStripMenuItemComment"].PerformClick();
                Assert.True(m_monitor.WaitFor(() => m_monitor.StandInSections("GARNEMEX_Event_SourceSaved").Any(e => e.Contains("bProcessed=1") && e.Contains("szProcesserDesc=power cut"))),
                    "the event is not handled on the server");

                string xls = System.IO.Path.Combine(m_monitor.DataDir, "events.xls");
                m_monitor.AnswerFileDialog(xls);
                MonitorFixture.Field<Button>(manager, "buttonExport").PerformClick();
                Assert.True(m_monitor.WaitFor(() => System.IO.File.Exists(xls) && System.IO.File.ReadAllBytes(xls).Length > 0), "not exported");
                using (System.IO.FileStream fs = System.IO.File.OpenRead(xls))
                {
                    NPOI.SS.UserModel.ISheet sheet = new NPOI.HSSF.UserModel.HSSFWorkbook(fs).GetSheetAt(0);
                    Assert.Contains(Enumerable.Range(0, sheet.LastRowNum + 1).Select(r => sheet.GetRow(r)).Where(r => r != null)
                        .SelectMany(r => r.Cells), c => c.ToString() == "PU_0003");
                }

                int seconds = m_monitor.GlobalParam.config.EventMsgBoxAppearSecond + 1;
                m_monitor.DialogHandlers[typeof(FormEventSetting)] = form =>
                {
                    MonitorFixture.Field<NumericUpDown>(form, "numericMsgBoxAppearSecond").Value = seconds;
                    MonitorFixture.Field<Button>(form, "buttonOK").PerformClick();
                };
                MonitorFixture.Field<ToolStripMenuItem>(manager, "toolStripMenuItemSetting").PerformClick();
                Assert.Contains("eventMsgBoxAppearSecond=" + seconds, System.IO.File.ReadAllLines(m_monitor.GlobalParam.localData.AppConfig));
            }
            finally
            {
                manager.Close();
            }
            Assert.Null(m_monitor.GlobalParam.eventLog.m_formEventManager);
        }
    }
}
