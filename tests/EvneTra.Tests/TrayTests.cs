/*
 * Checks that a text message from another user's own client session blinks the Monitor's tray icon
 * and plays its new-message sound, and that the tray's double-click action then opens the
 * point-to-point talk tab of the conference panel. The message is marshalled into unmanaged memory
 * and sent to "admin" through BVSDKAdapter, and the second session is logged out in finally.
 */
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
    /// Tray and taskbar: a message of another user, sent from his own client session to the stand-in.
    /// </summary>
    [Collection("Monitor")]
    public class TrayTests
    {
        private readonly MonitorFixture m_monitor;

        public TrayTests(MonitorFixture monitor)
        {
            m_monitor = monitor;
        }

        // A message from another user plays the new-message sound and blinks the tray icon; a double click on the
        // tray icon opens the chat page.
        [Fact]
        public void NewMessageBlinksTheTrayAndItsDoubleClickOpensTheChat()
        {
            // The video panel is chosen first, so the conference panel asserted at the end can
            // only have been opened by the double click.
            m_monitor.MainForm.leftPanelShiftButton.SelectButton(FormMonitorMain.VIDEO_BUTTON_IDX);
            m_monitor.GlobalParam.loginForm.Show();
            m_monitor.GlobalParam.loginForm.Activate();
            m_monitor.Pump(200);

            // Any sound already playing is closed here, so SoundOpen afterwards shows the sound
            // started by this message.
            MonitorFixture.CloseSound();
            GARNEMEX_IM_Msg msg = new GARNEMEX_IM_Msg();
            msg.msgType = GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_TEXT;
            // stMsg gets the full MSG_SIZE length; the UTF-8 bytes fill its start and the rest
            // stays zero, and a text longer than MSG_SIZE would make Array.Copy throw.
            msg.stMsg = new byte[GARNEMEX_IM_Msg.MSG_SIZE];
            byte[] text = Encoding.UTF8.GetBytes("are you there?");
            Array.Copy(text, msg.stMsg, text.Length);
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_IM_Msg)));
            Marshal.StructureToPtr(msg, ptr, false);
            IntPtr other = m_monitor.OtherClient("CU_09", "CU_Test", "operator", "operator");
            try
            {
                Assert.True(BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_SendIMMessage(m_monitor.GlobalParam.garnemexSdkHandle, other, "admin", 0, ptr, IntPtr.Zero)));
                Marshal.FreeHGlobal(ptr);

                Assert.True(m_monitor.WaitFor(() => m_monitor.MainForm.TrayIconBlinkStatus()), "tray does not blink");
                Assert.True(MonitorFixture.SoundOpen(), "no new-message sound");
                m_monitor.GlobalParam.loginForm.Hide();
                TrayIconDBClick.GetTrayIconDBClick(m_monitor.MainForm).OnAction();
                m_monitor.Pump(300);
                Assert.Equal(FormMonitorMain.CONF_BUTTON_IDX, m_monitor.MainForm.CurrentLeftPanel);
                Assert.Equal(ConferenceLeft.TabCtrlSelectedTab.TabPageP2PTalk, m_monitor.GlobalParam.conferenceLeft.GetTabCtrlSelectedTab);
            }
            finally
            {
                m_monitor.Logout(other);
            }
        }
    }
}
