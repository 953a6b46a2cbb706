using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using EvneTra;
using SelraRix;
using Xunit;

namespace EvneTra.Tests
{
    /// <summary>
    /// Alarm linkage: a link action saved on the server runs when its event happens, and the Monitor acts on it.
    /// </summary>
    [Collection("Monitor")]
    public class LinkageTests
    {
        private readonly MonitorFixture m_monitor;

        // the Monitor switches pages for link actions at most every 5 s (DoLinkAction.lastShow): each test waits for that
        private static DateTime s_lastLinkAction = DateTime.MinValue;

        public LinkageTests(MonitorFixture monitor)
        {
            m_monitor = monitor;
            m_monitor.WaitFor(() => DateTime.Now - s_lastLinkAction > TimeSpan.FromSeconds(5.5), 6000);
        }

        private static IntPtr Native<T>(T value)
        {
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(T)));
            Marshal.StructureToPtr(value, ptr, false);
            return ptr;
        }

        /// <summary>
        /// Saves on the server, as the Manager does, a link action: when device puId comes online (or raises the event
        /// given), open its channel for admin in the stream direction given (10 audio and video, 4 talk; a GPS channel
        /// opens the map track).
        /// </summary>
        private void SaveOpenChannelOnOnline(string name, string puId, int channel, int streamDir,
            GARNEMEX_Event_Type eventType = GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_ONLINE)
        {
            GARNEMEX_Event_Action_OpenDialog open = new GARNEMEX_Event_Action_OpenDialog();
            open.szID = puId;
            open.iChannelIndex = channel;
            open.iAVStreamDir = streamDir;
            open.szUserID = "admin";
            GARNEMEX_Event_Action action = new GARNEMEX_Event_Action();
            action.iAction = (int)GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_CU_OPENCHN;
            action.iCount = 1;
            action.pAction = Native(open);
            GARNEMEX_Event_Source source = new GARNEMEX_Event_Source();
            source.iEventType = (int)eventType;
            source.szID = puId;
            source.szDevID = "";
            source.szEventDesc = "";
            GARNEMEX_Event_LinkAction linkAction = new GARNEMEX_Event_LinkAction();
            linkAction.stBase.szName = name;
            linkAction.stBase.bEnable = 1;
            linkAction.stWeek = new Max_Time_Slice_Count[7];
            for (int i = 0; i < 7; i++)
            {
                linkAction.stWeek[i].maxTimeSlice = new GARNEMEX_DayTimeSlice[6];
                linkAction.stWeek[i].maxTimeSlice[0].cHourEnd = 23;
                linkAction.stWeek[i].maxTimeSlice[0].cMinuteEnd = 59;
                linkAction.stWeek[i].maxTimeSlice[0].cSecondEnd = 59;
            }
            linkAction.iSourceCount = 1;
            linkAction.pSource = Native(source);
            linkAction.iActionCount = 1;
            linkAction.pAction = Native(action);
            Assert.True(BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_EventAddLinkAction(m_monitor.GlobalParam.garnemexSdkHandle,
                m_monitor.GlobalParam.garnemexSession.DefaultSession.session, Native(linkAction))));
            m_monitor.Pump(500);
        }

        /// <summary>
        /// The device restarts: it goes offline and comes online again, which sets its link actions off.
        /// </summary>
        private void Reboot(string puId)
        {
            Assert.True(BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuRebootPu(m_monitor.GlobalParam.garnemexSdkHandle,
                m_monitor.GlobalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(puId))));
        }

        // A link-action notify of the server opens the video it names, on the video preview page.
        [Fact]
        public void LinkActionNotifyOpensTheVideoItNames()
        {
            SaveOpenChannelOnOnline("Warehouse back", "PU_0003", 0, 10);
            m_monitor.MainForm.leftPanelShiftButton.SelectButton(FormMonitorMain.SETTING_BUTTON_IDX);
            Reboot("PU_0003");
            Assert.True(m_monitor.WaitFor(() => m_monitor.GlobalParam.garnemexDialog.getDialog(m_monitor.GlobalParam.garnemexSession.DefaultSessionName, "PU_0003", 0) != null, 15000),
                "the linked video did not open");
            s_lastLinkAction = DateTime.Now;
            Assert.Equal(FormMonitorMain.VIDEO_BUTTON_IDX, m_monitor.MainForm.CurrentLeftPanel);
            m_monitor.GlobalParam.CuAdapter.setChannelTransportStatus_BeginTrans(m_monitor.GlobalParam.garnemexSession.DefaultSessionName, "PU_0003", 0);
        }

        // A link action that sends to the device opens a talk with it.
        [Fact]
        public void LinkActionOfTalkOpensATalkWithTheDevice()
        {
            SaveOpenChannelOnOnline("Gate camera back, talk", "PU_0001", 0, 4);
            Reboot("PU_0001");
            Assert.True(m_monitor.WaitFor(() => m_monitor.GlobalParam.garnemexDialog.SpeakDialog != null, 15000), "no talk opened");
            s_lastLinkAction = DateTime.Now;
            Assert.Equal("PU_0001", m_monitor.GlobalParam.garnemexDialog.SpeakDialog.channel.parent.id);
            m_monitor.GlobalParam.garnemexDialog.closeTalk();
            Assert.True(m_monitor.WaitFor(() => m_monitor.GlobalParam.garnemexDialog.SpeakDialog == null), "talk not ended");
        }

        // A link action naming the device's GPS channel shows the e-map with the device's track.
        [Fact]
        public void LinkActionOfAGpsChannelShowsTheTrackOnTheMap()
        {
            SaveOpenChannelOnOnline("Patrol car back, track", "PU_0002", 65536, 10);
            m_monitor.MainForm.leftPanelShiftButton.SelectButton(FormMonitorMain.VIDEO_BUTTON_IDX);
            Reboot("PU_0002");
            Assert.True(m_monitor.WaitFor(() => m_monitor.MainForm.CurrentLeftPanel == FormMonitorMain.GPSMAP_BUTTON_IDX, 15000), "the map is not shown");
            s_lastLinkAction = DateTime.Now;
            CuSession.Pu pu = m_monitor.GlobalParam.garnemexSession.getPu(m_monitor.GlobalParam.garnemexSession.DefaultSessionName, "PU_0002");
            Assert.True(m_monitor.WaitFor(() => pu.m_bShowTrack), "no track");
            m_monitor.MainForm.leftPanelShiftButton.SelectButton(FormMonitorMain.VIDEO_BUTTON_IDX);
        }

        // The alarm input that a device raises (the stand-in's device command, another program) blinks the
        // device's node and opens the video that a link action saved for that alarm names.
        [Fact]
        public void AlarmRaisedByADeviceBlinksItsNodeAndOpensItsLinkedVideo()
        {
            SaveOpenChannelOnOnline("Patrol car alarm", "PU_0002", 1, 10, GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_ALERTIN);
            m_monitor.MainForm.leftPanelShiftButton.SelectButton(FormMonitorMain.SETTING_BUTTON_IDX);
            string session = m_monitor.GlobalParam.garnemexSession.DefaultSessionName;
            TreeNodeInType node = (TreeNodeInType)MonitorFixture.Field<TreeView>(m_monitor.GlobalParam.videoReview, "treeViewVideo").Nodes.Find("PU_0002", true)[0];
            Assert.Null(m_monitor.GlobalParam.garnemexDialog.getDialog(session, "PU_0002", 1));
            // device notifications still on their way refresh its node and end a blink
            m_monitor.WaitFor(() => MonitorFixture.Field<int>(m_monitor.GlobalParam.garnemexSession, "m_notifyTimerTickCount") == -1, 6000);
            try
            {
                Assert.True(OtherProgram.Device("PU_0002", "alarm", 1), "the device command failed");
                Assert.True(m_monitor.WaitFor(() => node.bFlicker), "the node does not blink");
                Assert.True(m_monitor.WaitFor(() => m_monitor.GlobalParam.garnemexDialog.getDialog(session, "PU_0002", 1) != null, 15000),
                    "the linked video did not open");
                s_lastLinkAction = DateTime.Now;
                Assert.Equal(FormMonitorMain.VIDEO_BUTTON_IDX, m_monitor.MainForm.CurrentLeftPanel);
                m_monitor.GlobalParam.CuAdapter.setChannelTransportStatus_BeginTrans(session, "PU_0002", 1);
            }
            finally
            {
                m_monitor.GlobalParam.videoReview.StopNodeBlink("PU_0002");
            }
        }

        // A device restarting goes off and on line with the device events: the alarm list names them
        // 设备下线 and 设备上线, and the device goes off and on line in the Monitor.
        [Fact]
        public void RestartedDeviceIsListedAsDeviceOffAndOnLine()
        {
            CuSession.Pu pu = m_monitor.GlobalParam.garnemexSession.getPu(m_monitor.GlobalParam.garnemexSession.DefaultSessionName, "PU_0002");
            ListView alarms = MonitorFixture.Field<ListView>(m_monitor.GlobalParam.userControlAlarmInfo, "listViewAlarmInfo");
            Func<string, bool> listed = type => alarms.Items.Count > 0 && alarms.Items[0].Text == type && alarms.Items[0].SubItems[2].Text == "Patrol car(PU_0002)";
            Reboot("PU_0002");
            Assert.True(m_monitor.WaitFor(() => !pu.onlineStatus && listed("设备下线")), "off line: " + (alarms.Items.Count > 0 ? alarms.Items[0].Text : ""));
            Assert.True(m_monitor.WaitFor(() => pu.onlineStatus && listed("设备上线"), 15000), "on line: " + (alarms.Items.Count > 0 ? alarms.Items[0].Text : ""));
            s_lastLinkAction = DateTime.Now;
            m_monitor.MainForm.leftPanelShiftButton.SelectButton(FormMonitorMain.VIDEO_BUTTON_IDX);
        }
    }
}
