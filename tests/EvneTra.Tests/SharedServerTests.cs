using System;
using System.Linq;
using System.Windows.Forms;
using EvneTra;
using SelraRix;
using Xunit;

namespace EvneTra.Tests
{
    /// <summary>
    /// One server for every program on the machine: another program's user, conference and devices reach the
    /// running Monitor through the stand-in's shared state and mailboxes.
    /// </summary>
    [Collection("Monitor")]
    public class SharedServerTests
    {
        private readonly MonitorFixture m_monitor;

        public SharedServerTests(MonitorFixture monitor)
        {
            m_monitor = monitor;
        }

        // The user of another program (a second Monitor) is online in the personnel list; its message in its
        // conference with this user is shown live, and the answer sent from here leaves both messages on the server (this
        // program's save keeps what the other saved); the program ending without logging out takes the user off line.
        [Fact]
        public void UserOfAnotherProgramTalksLiveAndGoesOffLineWhenItEnds()
        {
            TreeView people = m_monitor.GlobalParam.videoReview.GetTreeViewPersonnalList();
            Func<bool> online = () => people.Nodes.Find("operator", true).Cast<PersonnalList.TreeNodePersonnal>().Any(n => n.IsOnline);
            ConferencePage.Open(m_monitor);
            using (OtherProgram other = new OtherProgram("operator", "operator", "CU_01"))
            {
                Assert.True(m_monitor.WaitFor(online, 20000), "operator not online");
                other.Send("create Harbour admin");
                Assert.True(m_monitor.WaitFor(() => other.Printed("CONF_") != null), "no conference");
                string confId = other.Printed("CONF_");
                m_monitor.GlobalParam.conferenceLeft.onSessionConnectOk(m_monitor.GlobalParam.garnemexSession.DefaultSession);
                TreeView conferences = m_monitor.GlobalParam.conferenceLeft.GetTreeView_Conference;
                Assert.True(m_monitor.WaitFor(() => conferences.Nodes.Cast<TreeNode>().Any(n => n.Text == "Harbour")), "not listed");
                conferences.SelectedNode = conferences.Nodes.Cast<TreeNode>().First(n => n.Text == "Harbour");
                ConferenceDialogSend send = MonitorFixture.Field<ConferenceDialogSend>(m_monitor.GlobalParam.conferenceRight.GetConferenceParam().m_chatDialog, "m_dialogSend");

                other.Send("text " + confId + " convoy leaves at six");
                Assert.True(m_monitor.WaitFor(() => ChatTests.all(send.receivedControl).Any(c => c is Label && c.Text == "convoy leaves at six")), "not shown");
                MonitorFixture.Field<TextBox>(send, "textBoxSend").Text = "copy, six";
                MonitorFixture.Field<Button>(send, "buttonSend").PerformClick();
                Assert.True(m_monitor.WaitFor(() => ChatTests.all(send.receivedControl).Any(c => c is Label && c.Text == "copy, six")), "own message not shown");
                string history = string.Join("", m_monitor.StandInSections("GARNEMEX_Search_IMMsg"));
                Assert.Contains("convoy leaves at six", history);
                Assert.Contains("copy, six", history);
            }
            Assert.True(m_monitor.WaitFor(() => !online(), 15000), "operator still online");
        }

        // A conference of another program, started there, asks this user with the invitation window, which waits
        // for the answer as long as the server does (30 s); accepted, the other program's server records the user in.
        [Fact]
        public void InvitationOfAnotherProgramWaitsForTheAnswer()
        {
            ConferencePage.Open(m_monitor);
            using (OtherProgram other = new OtherProgram("operator", "operator", "CU_01"))
            {
                Assert.True(m_monitor.WaitFor(() => other.Printed("online") != null, 20000), "the other program is not logged in");
                other.Send("create Ferry admin");
                Assert.True(m_monitor.WaitFor(() => other.Printed("CONF_") != null), "no conference");
                string confId = other.Printed("CONF_");
                m_monitor.GlobalParam.conferenceLeft.onSessionConnectOk(m_monitor.GlobalParam.garnemexSession.DefaultSession);
                Assert.True(m_monitor.WaitFor(() => m_monitor.GlobalParam.conference.getConf(confId) != null), "not listed");
                int seconds = -1;
                m_monitor.DialogHandlers[typeof(FormHandleConfStartInvite)] = form =>
                {
                    seconds = MonitorFixture.Field<int>(form, "m_iTimeOut");
                    MonitorFixture.Field<Button>(form, "buttonOK").PerformClick();
                };
                other.Send("start " + confId);
                Assert.True(m_monitor.WaitFor(() => seconds >= 0), "no invitation");
                Assert.Equal(30, seconds);
                Assert.True(m_monitor.WaitFor(() => m_monitor.StandInState("GARNEMEX_Conf_Info " + confId).Contains("pParticipators[1].iStatus=2")),
                    "not joined: " + m_monitor.StandInState("GARNEMEX_Conf_Info " + confId));
            }
        }

        // A device asks to open its live video (the stand-in's device command, another program): with "允许设备推送打开视频"
        // off, the Monitor asks with its prompt, whose open button opens the video.
        [Fact]
        public void DevicesRequestToOpenItsVideoShowsThePromptThatOpensIt()
        {
            CheckBox allow = MonitorFixture.Field<CheckBox>(m_monitor.MainForm.SetDlg.pbSettingDialog, "checkBoxAlloweOpenDialog");
            Action<bool> setAllow = on =>
            {
                m_monitor.MainForm.leftPanelShiftButton.SelectButton(FormMonitorMain.SETTING_BUTTON_IDX);
                m_monitor.Pump(100);
                allow.Checked = on;
                MonitorFixture.Field<Button>(m_monitor.MainForm.SetDlg, "buttonOK").PerformClick();
                m_monitor.Pump(300);
            };
            setAllow(false);
            string session = m_monitor.GlobalParam.garnemexSession.DefaultSessionName;
            try
            {
                Assert.Null(m_monitor.GlobalParam.garnemexDialog.getDialog(session, "PU_0002", 0));
                Assert.True(OtherProgram.Device("PU_0002", "video", 0), "the device command failed");
                Func<FormCommandDialog> prompt = () => MonitorFixture.OpenForms().OfType<FormCommandDialog>().FirstOrDefault(f => f.Visible);
                Assert.True(m_monitor.WaitFor(() => prompt() != null), "no prompt");
                Assert.Contains("Patrol car", MonitorFixture.AllText(prompt()));
                MonitorFixture.Field<Button>(prompt(), "buttonOpen").PerformClick();
                Assert.True(m_monitor.WaitFor(() => m_monitor.GlobalParam.garnemexDialog.getDialog(session, "PU_0002", 0) != null), "the video did not open");
                m_monitor.GlobalParam.CuAdapter.setChannelTransportStatus_BeginTrans(session, "PU_0002", 0);
            }
            finally
            {
                setAllow(true);
            }
        }
    }
}
