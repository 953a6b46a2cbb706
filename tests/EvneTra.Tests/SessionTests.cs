using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EvneTra;
using SelraRix;
using Xunit;

namespace EvneTra.Tests
{
    /// <summary>
    /// The server's events about the Monitor's own session, through InterfaceAdapter to the panels.
    /// </summary>
    [Collection("Monitor")]
    public class SessionTests
    {
        private readonly MonitorFixture m_monitor;

        public SessionTests(MonitorFixture monitor)
        {
            m_monitor = monitor;
        }

        // The Manager drops the Monitor's session (kick-out for a "normal" reason): the Monitor shows the reason (its
        // notice counts down the server's time-out, 30 s), the server offline in its status bar, plays the
        // disconnect sound and logs in again by itself after the retry interval.
        [Fact]
        public void DroppedByTheServerTheMonitorShowsItAndLogsInAgain()
        {
            GARNEMEX_UCFG_Kickout kickout = new GARNEMEX_UCFG_Kickout();
            kickout.m_iReason = BVSDKAdapter.GARNEMEX_KICKOUT_REASON_NORMAL;
            kickout.szSourceId = "CU_01";
            kickout.sAddr = "";
            IntPtr manager = m_monitor.OtherClient("CU_02", "CU_Manager", "admin", "admin");
            try
            {
                m_monitor.Messages.Clear();
                int seconds = -1;
                m_monitor.DialogHandlers[typeof(FormTimeOutConfirm)] = form =>
                {
                    seconds = MonitorFixture.Field<int>(form, "m_timeOutTime");
                    m_monitor.Messages.Add(MonitorFixture.AllText(form));
                    form.Close();
                };
                MonitorFixture.CloseSound();
                IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_UCFG_Kickout)));
                Marshal.StructureToPtr(kickout, data, false);
                Assert.True(BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_KickOutUser(m_monitor.GlobalParam.garnemexSdkHandle, manager, data)));

                Assert.True(m_monitor.WaitFor(() => m_monitor.Messages.Any(m => m.Contains("常规操作"))), "no reason shown: " + string.Join("/", m_monitor.Messages));
                Assert.Equal(30, seconds);
                Assert.True(m_monitor.WaitFor(() => m_monitor.Status == "服务器断开"), "status: " + m_monitor.Status);
                Assert.True(m_monitor.WaitFor(MonitorFixture.SoundOpen), "no disconnect sound");
                Assert.True(m_monitor.WaitFor(() => m_monitor.GlobalParam.garnemexSession.DefaultSession != null
                    && m_monitor.GlobalParam.garnemexSession.DefaultSession.status && m_monitor.Status != "服务器断开", 30000), "not logged in again: " + m_monitor.Status);
                TreeView tree = MonitorFixture.Field<TreeView>(m_monitor.GlobalParam.videoReview, "treeViewVideo");
                Assert.True(m_monitor.WaitFor(() => tree.Nodes.Find("PU_0001", true).Length > 0), "no devices after the new login");
            }
            finally
            {
                m_monitor.Logout(manager);
            }
        }
    }
}
