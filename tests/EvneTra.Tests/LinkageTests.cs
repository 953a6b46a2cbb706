using System;
using System.Runtime.InteropServices;
using System.Text;
using EvneTra;
using SelraRix;
using Xunit;

namespace EvneTra.Tests
{
    /// <summary>
    /// Alarm linkage (issue 13): a link action saved on the server runs when its event happens, and the Monitor acts on it.
    /// </summary>
    [Collection("Monitor")]
    public class LinkageTests
    {
        private readonly MonitorFixture m_monitor;

        public LinkageTests(MonitorFixture monitor)
        {
            m_monitor = monitor;
        }

        private static IntPtr Native<T>(T value)
        {
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(T)));
            Marshal.StructureToPtr(value, ptr, false);
            return ptr;
        }

        /// <summary>
        /// Saves on the server, as the Manager does, a link action: when device puId comes online, open its channel 0 for admin.
        /// </summary>
        private void SaveOpenVideoOnOnline(string name, string puId)
        {
            GARNEMEX_Event_Action_OpenDialog open = new GARNEMEX_Event_Action_OpenDialog();
            open.szID = puId;
            open.iChannelIndex = 0;
            open.iAVStreamDir = 10;
            open.szUserID = "admin";
            GARNEMEX_Event_Action action = new GARNEMEX_Event_Action();
            action.iAction = (int)GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_CU_OPENCHN;
            action.iCount = 1;
            action.pAction = Native(open);
            GARNEMEX_Event_Source source = new GARNEMEX_Event_Source();
            source.iEventType = (int)GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_ONLINE;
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

        // Job 53: a link-action notify of the server opens the video it names, on the video preview page.
        [Fact]
        public void LinkActionNotifyOpensTheVideoItNames()
        {
            SaveOpenVideoOnOnline("Gate camera back", "PU_0003");
            m_monitor.MainForm.leftPanelShiftButton.SelectButton(FormMonitorMain.SETTING_BUTTON_IDX);
            // the device restarts: it goes offline and comes online again, which sets the link action off
            Assert.True(BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuRebootPu(m_monitor.GlobalParam.garnemexSdkHandle,
                m_monitor.GlobalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes("PU_0003"))));
            Assert.True(m_monitor.WaitFor(() => m_monitor.GlobalParam.garnemexDialog.getDialog(m_monitor.GlobalParam.garnemexSession.DefaultSessionName, "PU_0003", 0) != null, 15000),
                "the linked video did not open");
            Assert.Equal(FormMonitorMain.VIDEO_BUTTON_IDX, m_monitor.MainForm.CurrentLeftPanel);
            m_monitor.GlobalParam.CuAdapter.setChannelTransportStatus_BeginTrans(m_monitor.GlobalParam.garnemexSession.DefaultSessionName, "PU_0003", 0);
        }
    }
}
