using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EvneTra;
using Xunit;

namespace EvneTra.Tests
{
    /// <summary>
    /// Conferences on the Monitor's conference page, against the ManagedLayer stand-in.
    /// </summary>
    [Collection("Monitor")]
    public class ConferenceTests : IDisposable
    {
        private readonly MonitorFixture m_monitor;

        public ConferenceTests(MonitorFixture monitor)
        {
            m_monitor = monitor;
            ConferencePage.Open(monitor);
        }

        public void Dispose()
        {
            ConferenceOtherClient.LogoutAll();
            m_monitor.Pump(300);
        }

        // A conference created with the page's button is listed and shown; a user ticked in the
        // invite dialog shows in its member list.
        [Fact]
        public void CreatedConferenceIsListedAndAnInvitedUserShowsInItsMembers()
        {
            TreeNode node = ConferencePage.Create(m_monitor, "Patrol team");
            Assert.Equal("Patrol team", m_monitor.GlobalParam.conferenceLeft.CurrentConf.name);
            ConferenceAdminInfo adminInfo = MonitorFixture.Field<ConferenceAdminInfo>(ConferencePage.Info(m_monitor), "adminInfo");
            Assert.Equal("讨论组 / 邀请", MonitorFixture.Field<Label>(adminInfo, "labelMode").Text);

            ConferencePage.Invite(m_monitor, "(operator)");
            ListView members = MonitorFixture.Field<ListView>(ConferencePage.Info(m_monitor), "listViewConfUser");
            Assert.True(m_monitor.WaitFor(() => members.Items.Cast<ListViewItem>().Any(i => i.SubItems[3].Text.StartsWith("Operator"))),
                "members: " + string.Join(",", members.Items.Cast<ListViewItem>().Select(i => i.SubItems[3].Text)));
            Assert.Equal(2, m_monitor.GlobalParam.conference.getConf(m_monitor.GlobalParam.conferenceLeft.CurrentConf.id).userList.Count);
        }

        // At login the user's conferences are asked for and listed, also those another user invited the
        // user to.
        [Fact]
        public void ConferencesTheUserWasInvitedToAreListedAtLogin()
        {
            ConferenceOtherClient other = new ConferenceOtherClient(m_monitor.GlobalParam, "operator", "operator");
            ConferencePage.InvitedBy(m_monitor, other, "Relay");
            TreeView tree = m_monitor.GlobalParam.conferenceLeft.GetTreeView_Conference;
            Assert.True(m_monitor.WaitFor(() => tree.Nodes.Cast<TreeNode>().Any(n => n.Text == "Relay")), "not listed");
        }

        // The member menu makes the conference a member's default conference; the member's info window (its
        // menu item) shows the user and that default conference, as the server keeps it.
        [Fact]
        public void MembersDefaultConferenceIsShownInItsUserInfo()
        {
            ConferenceDialogInfo info = ConferencePage.CreateWithOperator(m_monitor, "Harbor");
            ConferencePage.PickOperator(info);
            MonitorFixture.Field<ToolStripMenuItem>(info, "toolStripMenuItemDefaultConf").PerformClick();

            string shown = null;
            m_monitor.DialogHandlers[typeof(FormShowUserInfo)] = form =>
            {
                Label defaultConf = MonitorFixture.Field<Label>(form, "labelDefaultConf");
                m_monitor.WaitFor(() => defaultConf.Text.EndsWith(" Harbor") && MonitorFixture.Field<Label>(form, "labelInfo").Text.Contains("operator"));
                shown = MonitorFixture.Field<Label>(form, "labelInfo").Text + "|" + defaultConf.Text;
                form.Close();
            };
            ConferencePage.PickOperator(info);
            MonitorFixture.Field<ToolStripMenuItem>(info, "toolStripMenuItemShowUserInfo").PerformClick();
            Assert.NotNull(shown);
            Assert.Contains("用户ID: operator", shown);
            Assert.EndsWith("|默认会议: Harbor", shown);
        }

        // The page's leave button takes the user out of a conference another user invited the user to: the
        // conference leaves the list, and the server's members.
        [Fact]
        public void LeftConferenceIsGoneFromTheListAndTheServersMembers()
        {
            ConferenceOtherClient other = new ConferenceOtherClient(m_monitor.GlobalParam, "operator", "operator");
            string confId = ConferencePage.InvitedBy(m_monitor, other, "Escort");
            TreeView tree = m_monitor.GlobalParam.conferenceLeft.GetTreeView_Conference;
            Func<TreeNode> node = () => tree.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == "Escort");
            Assert.True(m_monitor.WaitFor(() => node() != null), "not listed");
            tree.SelectedNode = node();
            Assert.True(m_monitor.WaitFor(() => m_monitor.GlobalParam.conferenceLeft.CurrentConf != null && m_monitor.GlobalParam.conferenceLeft.CurrentConf.id == confId));
            Assert.Contains("=admin\n", m_monitor.StandInState("GARNEMEX_Conf_Info " + confId));

            MonitorFixture.Field<Button>(m_monitor.GlobalParam.conferenceRight.GetConferenceParam().m_functions, "buttonLeave").PerformClick();
            Assert.True(m_monitor.WaitFor(() => node() == null), "still listed");
            Assert.DoesNotContain("=admin\n", m_monitor.StandInState("GARNEMEX_Conf_Info " + confId));
        }

        // A conference the user is in, started by another user, asks the user with the invitation window;
        // accepted, the conference is shown started.
        [Fact]
        public void StartedConferenceAsksTheUserWhoAccepts()
        {
            ConferenceOtherClient other = new ConferenceOtherClient(m_monitor.GlobalParam, "operator", "operator");
            string confId = ConferencePage.InvitedBy(m_monitor, other, "Muster");
            Assert.True(m_monitor.WaitFor(() => m_monitor.GlobalParam.conference.getConf(confId) != null), "not listed");
            bool asked = false;
            m_monitor.DialogHandlers[typeof(FormHandleConfStartInvite)] = form =>
            {
                asked = true;
                MonitorFixture.Field<Button>(form, "buttonOK").PerformClick();
            };
            other.Start(confId);
            Assert.True(m_monitor.WaitFor(() => asked), "no invitation");
            Assert.True(m_monitor.WaitFor(() => m_monitor.GlobalParam.conference.getConf(confId).status == Conference.Conf.Status.Started), "not started");
        }

        // Another member's ring brings up the ring window; its OK answers it, and a ring ended by the
        // ringer goes away by itself.
        [Fact]
        public void RingOfAnotherMemberIsShownAndAnswered()
        {
            ConferenceOtherClient other = new ConferenceOtherClient(m_monitor.GlobalParam, "operator", "operator");
            ConferencePage.Create(m_monitor, "Night ring");
            string confId = m_monitor.GlobalParam.conferenceLeft.CurrentConf.id;
            Func<FormRinging> ringing = () => MonitorFixture.OpenForms().OfType<FormRinging>().FirstOrDefault(f => f.Visible);

            other.Ring(confId, true);
            Assert.True(m_monitor.WaitFor(() => ringing() != null), "no ring window");
            MonitorFixture.Field<Button>(ringing(), "buttonOK").PerformClick();
            Assert.True(m_monitor.WaitFor(() => ringing() == null), "ring window stays");

            other.Ring(confId, true);
            Assert.True(m_monitor.WaitFor(() => ringing() != null), "no second ring window");
            other.Ring(confId, false);
            Assert.True(m_monitor.WaitFor(() => ringing() == null), "ended ring stays");
        }

        // The member list's tool button starts and stops the conference; a member picked in the list is
        // removed with its menu item.
        [Fact]
        public void ConferenceStartsAndStopsAndAMemberIsRemoved()
        {
            ConferenceDialogInfo info = ConferencePage.CreateWithOperator(m_monitor, "Gate watch");
            ListView members = MonitorFixture.Field<ListView>(info, "listViewConfUser");
            Conference.Conf conf = m_monitor.GlobalParam.conferenceLeft.CurrentConf;

            ToolStripButton startStop = MonitorFixture.Field<ToolStripButton>(info, "toolStripButtonStartEndLaunchConference");
            startStop.PerformClick();
            Assert.True(m_monitor.WaitFor(() => conf.status == Conference.Conf.Status.Started), "not started");
            // the button is held back for a moment after each command
            Assert.True(m_monitor.WaitFor(() => !MonitorFixture.Field<bool>(info, "_isSendAlready")));
            startStop.PerformClick();
            Assert.True(m_monitor.WaitFor(() => conf.status == Conference.Conf.Status.Stopped), "not stopped");
            // started again, its creator is in it again and can end it
            Assert.True(m_monitor.WaitFor(() => !MonitorFixture.Field<bool>(info, "_isSendAlready")));
            startStop.PerformClick();
            Assert.True(m_monitor.WaitFor(() => conf.status == Conference.Conf.Status.Started), "not started again");
            Assert.True(m_monitor.WaitFor(() => m_monitor.GlobalParam.conference.getLoginUser(conf).UserStatus == Conference.User.Status.INSEAT), "creator left out");
            Assert.True(m_monitor.WaitFor(() => !MonitorFixture.Field<bool>(info, "_isSendAlready")));
            startStop.PerformClick();
            Assert.True(m_monitor.WaitFor(() => conf.status == Conference.Conf.Status.Stopped), "not stopped again");

            ListViewItem operatorItem = members.Items.Cast<ListViewItem>().Single(i => i.SubItems[3].Text.StartsWith("Operator"));
            operatorItem.Selected = true;
            MonitorFixture.Call(info, "listviewConfUser_MouseUp", members, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            MonitorFixture.Field<ToolStripMenuItem>(info, "toolStripMenuItemDelUser").PerformClick();
            Assert.True(m_monitor.WaitFor(() => members.Items.Count == 1 && conf.userList.Count == 1), "members: " + members.Items.Count);
        }

        // A member picked in the list loses the right to speak (a discussion's members have it) with its menu
        // item; the user's own row gets a new alias with the alias item (typed into FormConfUserMod): the list shows it
        // and the creator keeps his rights (the alias only changes), so he can still start and end the conference.
        [Fact]
        public void MembersRightToSpeakAndAliasAreChangedFromItsMenu()
        {
            ConferenceDialogInfo info = ConferencePage.CreateWithOperator(m_monitor, "Road block");
            ListView members = MonitorFixture.Field<ListView>(info, "listViewConfUser");
            Conference.Conf conf = m_monitor.GlobalParam.conferenceLeft.CurrentConf;
            Func<Conference.User> member = () => conf.userList.Cast<Conference.User>().Single(u => u.cuUserName == "operator");
            Assert.True(member().AllowSpeak);

            ConferencePage.PickOperator(info);
            MonitorFixture.Field<ToolStripMenuItem>(info, "toolStripMenuItemAllowSpeak").PerformClick();
            Assert.True(m_monitor.WaitFor(() => !member().AllowSpeak), "right to speak kept");

            m_monitor.DialogHandlers[typeof(FormConfUserMod)] = form =>
            {
                MonitorFixture.Field<TextBox>(form, "textBoxAlias").Text = "Car 7";
                form.AcceptButton.PerformClick();
            };
            members.Items[0].Selected = true;
            MonitorFixture.Call(info, "listviewConfUser_MouseUp", members, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
            MonitorFixture.Field<ToolStripMenuItem>(info, "toolStripMenuItemModAlias").PerformClick();
            Assert.True(m_monitor.WaitFor(() => members.Items[0].SubItems[4].Text == "Car 7"), "alias not shown");
            Assert.True(MonitorFixture.Field<ToolStripButton>(info, "toolStripButtonStartEndLaunchConference").Enabled, "the creator lost his rights");
        }

        // Members added while off line all have the client id "CU_"; the right to speak taken from the one picked
        // (the second) changes that member only.
        [Fact]
        public void RightToSpeakChangesOnTheMemberPickedAmongMembersOffLine()
        {
            ConferenceDialogInfo info = ConferencePage.CreateWithOperator(m_monitor, "Night patrol");
            ConferencePage.Invite(m_monitor, "(guard)");
            ListView members = MonitorFixture.Field<ListView>(info, "listViewConfUser");
            Assert.True(m_monitor.WaitFor(() => members.Items.Count == 3), "members: " + members.Items.Count);
            Conference.Conf conf = m_monitor.GlobalParam.conferenceLeft.CurrentConf;
            Func<string, Conference.User> member = account => conf.userList.Cast<Conference.User>().Single(u => u.cuUserName == account);
            members.Items.Cast<ListViewItem>().Single(i => i.SubItems[3].Text.StartsWith("Guard")).Selected = true;
            MonitorFixture.Call(info, "listviewConfUser_MouseUp", members, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
            MonitorFixture.Field<ToolStripMenuItem>(info, "toolStripMenuItemAllowSpeak").PerformClick();
            Assert.True(m_monitor.WaitFor(() => !member("guard").AllowSpeak), "guard keeps the right to speak");
            Assert.True(member("operator").AllowSpeak);
            // the server still has both members, operator's record untouched
            string state = m_monitor.StandInState("GARNEMEX_Conf_Info " + conf.id);
            Assert.Contains("].szUserName=operator\n", state);
            Assert.Contains("].szUserName=guard\n", state);
        }

        // The conference window's manage list switches the window to another of the user's conferences (a
        // started one, which the user returns to through the server) and deletes it, from the list and the server.
        [Fact]
        public void ConferenceWindowSwitchesToAConferenceAndDeletesIt()
        {
            ConferencePage.Create(m_monitor, "Checkpoint");
            Conference.Conf conf = m_monitor.GlobalParam.conferenceLeft.CurrentConf;
            MonitorFixture.Field<ToolStripButton>(ConferencePage.Info(m_monitor), "toolStripButtonStartEndLaunchConference").PerformClick();
            Assert.True(m_monitor.WaitFor(() => conf.status == Conference.Conf.Status.Started), "not started");
            ConferencePage.Create(m_monitor, "Checkpoint 2");
            FormConference window = m_monitor.GlobalParam.formConference;
            ToolStripStatusLabel shown = MonitorFixture.Field<ToolStripStatusLabel>(window, "toolStripStatusLabelCurrentConfName");
            Assert.Equal("当前会议:Checkpoint 2", shown.Text);
            window.Show();
            try
            {
                ConferencePage.Manage(m_monitor, "Checkpoint", "toolStripMenuItemReturnConf");
                Assert.True(m_monitor.WaitFor(() => shown.Text == "当前会议:Checkpoint"), "shown: " + shown.Text);
                Assert.True(MonitorFixture.Field<Button>(window, "buttonConfBeginStop").Enabled);

                ConferencePage.Manage(m_monitor, "Checkpoint", "toolStripMenuItemDelConf");
                TreeView tree = m_monitor.GlobalParam.conferenceLeft.GetTreeView_Conference;
                Assert.True(m_monitor.WaitFor(() => shown.Text == "" && !tree.Nodes.Cast<TreeNode>().Any(n => n.Text == "Checkpoint")), "still listed");
                Assert.Equal("", m_monitor.StandInState("GARNEMEX_Conf_Info " + conf.id));
            }
            finally
            {
                window.Hide();
            }
        }

        // In a chairman conference the member menu sets a member's volume (FormConfVolumeChange), kept by the
        // server with the member's other settings, invites the member to speak, which the member's client is asked, and
        // takes its right to speak (允许发言), which keeps its volume.
        [Fact]
        public void MembersVolumeIsSetAndItIsInvitedToSpeak()
        {
            ConferenceOtherClient other = new ConferenceOtherClient(m_monitor.GlobalParam, "operator", "operator");
            ConferenceDialogInfo info = ConferencePage.CreateWithOperator(m_monitor, "Convoy", true);
            Conference.Conf conf = m_monitor.GlobalParam.conferenceLeft.CurrentConf;
            Func<Conference.User> member = () => conf.userList.Cast<Conference.User>().Single(u => u.cuUserName == "operator");
            m_monitor.DialogHandlers[typeof(FormConfVolumeChange)] = form =>
            {
                MonitorFixture.Field<TrackBar>(form, "trackBarVolume").Value = 40;
                form.AcceptButton.PerformClick();
            };
            ConferencePage.PickOperator(info);
            MonitorFixture.Field<ToolStripMenuItem>(info, "toolStripMenuItemVolumeChange").PerformClick();
            Assert.True(m_monitor.WaitFor(() => member().volume == 40), "volume: " + member().volume);
            Assert.Contains("iVolume=40\n", m_monitor.StandInState("GARNEMEX_Conf_Info " + conf.id));
            Assert.True(member().AllowListen, "listen right lost");

            ConferencePage.PickOperator(info);
            MonitorFixture.Field<ToolStripMenuItem>(info, "toolStripMenuItemInviteSpeak").PerformClick();
            Assert.True(m_monitor.WaitFor(() => other.Commands.Contains(140807)), "not invited");

            // 允许发言 changes the right to speak only: the volume stays
            bool speak = member().AllowSpeak;
            ConferencePage.PickOperator(info);
            MonitorFixture.Field<ToolStripMenuItem>(info, "toolStripMenuItemAllowSpeak").PerformClick();
            Assert.True(m_monitor.WaitFor(() => member().AllowSpeak != speak), "right to speak not changed");
            Assert.Contains("iVolume=40\n", m_monitor.StandInState("GARNEMEX_Conf_Info " + conf.id));
        }

        // A member of a started conference applies to speak with the send box's button and gets the floor; the
        // same button gives it back.
        [Fact]
        public void MemberAppliesToSpeakAndEndsSpeaking()
        {
            ConferenceOtherClient other = new ConferenceOtherClient(m_monitor.GlobalParam, "operator", "operator");
            string confId = ConferencePage.InvitedBy(m_monitor, other, "Briefing");
            TreeView tree = m_monitor.GlobalParam.conferenceLeft.GetTreeView_Conference;
            Assert.True(m_monitor.WaitFor(() => tree.Nodes.Cast<TreeNode>().Any(n => n.Text == "Briefing")), "not listed");
            m_monitor.DialogHandlers[typeof(FormHandleConfStartInvite)] = form => MonitorFixture.Field<Button>(form, "buttonOK").PerformClick();
            other.Start(confId);
            Conference.Conf conf = m_monitor.GlobalParam.conference.getConf(confId);
            Assert.True(m_monitor.WaitFor(() => conf.status == Conference.Conf.Status.Started), "not started");
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().First(n => n.Text == "Briefing");
            Func<Conference.User> me = () => m_monitor.GlobalParam.conference.getLoginUser(conf);
            Assert.True(m_monitor.WaitFor(() => m_monitor.GlobalParam.conferenceLeft.CurrentConf == conf && me() != null));
            Assert.False(me().AllowSpeak);

            ConferenceDialogSend send = MonitorFixture.Field<ConferenceDialogSend>(m_monitor.GlobalParam.conferenceRight.GetConferenceParam().m_chatDialog, "m_dialogSend");
            Button speak = MonitorFixture.Field<Button>(send, "buttonSpeak");
            Assert.True(m_monitor.WaitFor(() => speak.Enabled), "speak button off");
            speak.PerformClick();
            Assert.True(m_monitor.WaitFor(() => me().AllowSpeak), "no floor");
            Assert.True(m_monitor.WaitFor(() => m_monitor.Status.Contains("开始发言")), m_monitor.Status);
            speak.PerformClick();
            Assert.True(m_monitor.WaitFor(() => !me().AllowSpeak), "floor kept");
            Assert.True(m_monitor.WaitFor(() => m_monitor.Status.Contains("结束发言")), m_monitor.Status);
        }

        // The general call button creates a call conference with the online operators and starts it; the
        // window's speak button gives the caller the floor; closing the window ends the call.
        [Fact]
        public void GeneralCallStartsWithTheOnlineUsersAndEndsWhenClosed()
        {
            new ConferenceOtherClient(m_monitor.GlobalParam, "operator", "operator");
            m_monitor.GlobalParam.IfAdapter.GetOnlineUserList(m_monitor.GlobalParam.garnemexSession.DefaultSession);
            Assert.True(m_monitor.WaitFor(() => MonitorFixture.Field<System.Collections.ArrayList>(m_monitor.GlobalParam.conferenceLeft, "m_onlineUserList")
                .Cast<SelraRix.GARNEMEX_UCFG_User_Online>().Any(u => u.sUserId == "operator")), "operator not online");
            m_monitor.Pump(1000);
            // the call window is modal: each tick of the fixture hands it to this step, until it is closed
            Conference.Conf call = null;
            bool spoke = false;
            DateTime end = DateTime.Now.AddSeconds(10);
            Action<Form> step = null;
            step = form =>
            {
                call = MonitorFixture.Field<Conference.Conf>(form, "m_currentConf");
                Button speak = (Button)form.Controls.Find("buttonSpeak", true)[0];
                Conference.User me = call == null ? null : m_monitor.GlobalParam.conference.getLoginUser(call);
                if (me != null && me.AllowSpeak && call.status == Conference.Conf.Status.Started)
                {
                    spoke = true;
                }
                else if (call != null && call.status == Conference.Conf.Status.Started && speak.Enabled && speak.Tag == null)
                {
                    speak.Tag = "clicked";
                    speak.PerformClick();
                }
                if (spoke || DateTime.Now > end)
                {
                    form.Close();
                    return;
                }
                m_monitor.DialogHandlers[typeof(GeneralCallWindow)] = step;
            };
            m_monitor.DialogHandlers[typeof(GeneralCallWindow)] = step;
            MonitorFixture.Field<Button>(m_monitor.GlobalParam.conferenceLeft, "buttonGeneralCall").PerformClick();

            Assert.NotNull(call);
            Assert.Equal(Conference.Conf.Status.Started, call.status);
            Assert.Contains(call.userList.Cast<Conference.User>(), u => u.cuUserName == "operator");
            Assert.True(spoke, "the caller has no floor");
            Assert.False(m_monitor.GlobalParam.generalCallWindow.Visible);
            Assert.Null(MonitorFixture.Field<Conference.Conf>(m_monitor.GlobalParam.generalCallWindow, "m_currentConf"));
        }

        // Another user's conference with a password is joined from the conference window's list of the
        // others' conferences; a wrong password is refused with the code's own message, the right one joins it.
        [Fact]
        public void JoiningWithAWrongPasswordIsRefusedAndTheRightOneJoins()
        {
            new ConferenceOtherClient(m_monitor.GlobalParam, "operator", "operator").CreateConference("Bridge", "5678");
            m_monitor.GlobalParam.formConference.Show();
            try
            {
                ConferencePage.Join(m_monitor, "Bridge", "1111");
                Assert.True(m_monitor.WaitFor(() => m_monitor.Status.Contains("加入会议") && m_monitor.Status.Contains("用户名或密码错误")), "status: " + m_monitor.Status);

                ConferencePage.Join(m_monitor, "Bridge", "5678");
                TreeView tree = m_monitor.GlobalParam.conferenceLeft.GetTreeView_Conference;
                Assert.True(m_monitor.WaitFor(() => tree.Nodes.Cast<TreeNode>().Any(n => n.Text == "Bridge")), "status: " + m_monitor.Status);
            }
            finally
            {
                m_monitor.GlobalParam.formConference.Hide();
            }
        }
    }

    /// <summary>
    /// The steps a user takes on the conference page, shared by the conference and chat tests.
    /// </summary>
    public static class ConferencePage
    {
        public static void Open(MonitorFixture monitor)
        {
            // the installed chat faces (the installer puts them into the user's folder; README)
            string faces = monitor.GlobalParam.localData.ChatFaceLocation.Replace('\\', '/');
            Directory.CreateDirectory(faces);
            string blank = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../002_EvneTra/DATA/ChatFace/Base/blank.gif");
            File.Copy(blank, faces + "blank.gif", true);
            // an earlier test's modal window that cancelled its own close leaves the main window disabled under
            // Mono (DispitchWindow; requests-monmap.md); these tests start from a usable main window
            monitor.MainForm.Enabled = true;
            monitor.MainForm.SwitchToConferenct();
            monitor.GlobalParam.conferenceLeft.SelectConferenctTabPage();
            monitor.Pump(200);
        }

        public static ConferenceDialogInfo Info(MonitorFixture monitor)
        {
            return monitor.GlobalParam.conferenceRight.GetConferenceParam().m_chatDialog.dialogInfo;
        }

        /// <summary>
        /// The create button, the name typed into FormCreateConference (and a password when given); the new
        /// conference's node is selected.
        /// </summary>
        public static TreeNode Create(MonitorFixture monitor, string name, string password = null, bool chairman = false)
        {
            ConferenceLeft left = monitor.GlobalParam.conferenceLeft;
            monitor.DialogHandlers[typeof(FormCreateConference)] = form =>
            {
                MonitorFixture.Field<TextBox>(form, "textBoxName").Text = name;
                MonitorFixture.Field<RadioButton>(form, "radioButtonChairman").Checked = chairman;
                if (password != null)
                {
                    MonitorFixture.Field<RadioButton>(form, "radioButtonPassword").Checked = true;
                    MonitorFixture.Field<TextBox>(form, "textBoxPassword").Text = password;
                }
                ((Button)form.Controls.Find("buttonOK", true)[0]).PerformClick();
            };
            MonitorFixture.Field<Button>(left, "buttonCreateConf").PerformClick();
            TreeView tree = left.GetTreeView_Conference;
            Assert.True(monitor.WaitFor(() => tree.Nodes.Cast<TreeNode>().Any(n => n.Text == name) && left.CurrentConf != null && left.CurrentConf.name == name),
                "conference " + name + " not listed");
            return tree.SelectedNode;
        }

        /// <summary>
        /// The conference window's "join" item: the conference picked in FormSwitchConf, its password typed into
        /// FormPswInput.
        /// </summary>
        public static void Join(MonitorFixture monitor, string name, string password)
        {
            monitor.DialogHandlers[typeof(FormSwitchConf)] = form =>
            {
                TreeView list = MonitorFixture.Field<TreeView>(form, "treeView");
                monitor.WaitFor(() => list.Nodes.Cast<TreeNode>().Any(n => n.Text == name));
                monitor.Pump(500);
                list.SelectedNode = list.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == name);
                MonitorFixture.Field<Button>(form, "buttonOK").PerformClick();
            };
            monitor.DialogHandlers[typeof(FormPswInput)] = form =>
            {
                MonitorFixture.Field<TextBox>(form, "textBoxPassword").Text = password;
                MonitorFixture.Field<Button>(form, "buttonOK").PerformClick();
            };
            MonitorFixture.Field<ToolStripMenuItem>(monitor.GlobalParam.formConference, "toolStripMenuItemAttendConf").PerformClick();
        }

        /// <summary>
        /// The conference window's manage item: a menu item of the conference picked in FormSwitchConf.
        /// </summary>
        public static void Manage(MonitorFixture monitor, string name, string menuItem)
        {
            monitor.DialogHandlers[typeof(FormSwitchConf)] = form =>
            {
                TreeView list = MonitorFixture.Field<TreeView>(form, "treeView");
                Assert.True(monitor.WaitFor(() => list.Nodes.Cast<TreeNode>().Any(n => n.Text == name)), "not in the manage list");
                TreeNode node = list.Nodes.Cast<TreeNode>().First(n => n.Text == name);
                MonitorFixture.Call(form, "treeView_MouseUp", list, new MouseEventArgs(MouseButtons.Right, 1, node.Bounds.X + 2, node.Bounds.Y + 2, 0));
                MonitorFixture.Field<ToolStripMenuItem>(form, menuItem).PerformClick();
                form.Close();
            };
            MonitorFixture.Field<ToolStripMenuItem>(monitor.GlobalParam.formConference, "toolStripMenuItemManageConf").PerformClick();
        }

        /// <summary>
        /// A conference created (Create) with the operator invited (Invite); its member list shows both members.
        /// </summary>
        public static ConferenceDialogInfo CreateWithOperator(MonitorFixture monitor, string name, bool chairman = false)
        {
            Create(monitor, name, null, chairman);
            Invite(monitor, "(operator)");
            ConferenceDialogInfo info = Info(monitor);
            ListView members = MonitorFixture.Field<ListView>(info, "listViewConfUser");
            Assert.True(monitor.WaitFor(() => members.Items.Count == 2));
            return info;
        }

        /// <summary>
        /// The operator picked in the member list and the list's menu opened on it, as a right click does.
        /// </summary>
        public static void PickOperator(ConferenceDialogInfo info)
        {
            ListView members = MonitorFixture.Field<ListView>(info, "listViewConfUser");
            members.Items.Cast<ListViewItem>().Single(i => i.SubItems[3].Text.StartsWith("Operator")).Selected = true;
            MonitorFixture.Call(info, "listviewConfUser_MouseUp", members, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
        }

        /// <summary>
        /// A conference the other client creates and invites admin to; the page asks for the user's conferences
        /// again, as at login. The server's id of it.
        /// </summary>
        public static string InvitedBy(MonitorFixture monitor, ConferenceOtherClient other, string name)
        {
            string confId = other.CreateConference(name, "");
            other.Invite(confId, "admin");
            monitor.GlobalParam.conferenceLeft.onSessionConnectOk(monitor.GlobalParam.garnemexSession.DefaultSession);
            return confId;
        }

        /// <summary>
        /// The invite button of the member list, the user ticked in FormConfAddUser by its account.
        /// </summary>
        public static void Invite(MonitorFixture monitor, string account)
        {
            monitor.DialogHandlers[typeof(FormConfAddUser)] = form =>
            {
                tick(MonitorFixture.Field<TreeView>(form, "treeViewUserList").Nodes, account);
                MonitorFixture.Field<Button>(form, "buttonOK").PerformClick();
            };
            MonitorFixture.Field<ToolStripButton>(Info(monitor), "toolStripButtonInvite").PerformClick();
        }

        private static void tick(TreeNodeCollection nodes, string account)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Text.Contains(account))
                {
                    node.Checked = true;
                }
                tick(node.Nodes, account);
            }
        }
    }
}
