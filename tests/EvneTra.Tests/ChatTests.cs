/*
 * Drives the Monitor's conference chat and private (P2P) chat through their own controls and
 * handlers, then checks what each send or receive leaves on screen, in the SQLite chat store read
 * through SQLiteDBHelper, and under the ManagedLayer folder of the test data directory. Each test
 * gets a new instance: the constructor opens the conference page, and Dispose goes back to the
 * conference tab and calls ConferenceOtherClient.LogoutAll. Other users are played by
 * ConferenceOtherClient objects that create conferences, send messages and place calls. Controls
 * and private handlers are reached by member name through MonitorFixture.Field and
 * MonitorFixture.Call. Asynchronous results are polled with WaitFor, and DialogHandlers maps a
 * form type to the action that answers that form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EvneTra;
using Xunit;

namespace EvneTra.Tests
{
    /// <summary>
    /// Chat in a conference: text kept in the local chat store, files through the
    /// stand-in's transfer.
    /// </summary>
    [Collection("Monitor")]
    public class ChatTests : IDisposable
    {
        /// <summary>
        /// Shared Monitor from the "Monitor" collection; xUnit passes the same fixture to every
        /// test class in that collection and does not run those tests in parallel.
        /// </summary>
        private readonly MonitorFixture m_monitor;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts on an opened conference
        /// page.
        /// </summary>
        public ChatTests(MonitorFixture monitor)
        {
            m_monitor = monitor;
            // Opening the conference page here means any test that calls ConferencePage.Create or
            // reads SendBox can rely on the conference UI being ready.
            ConferencePage.Open(monitor);
        }

        /// <summary>
        /// Runs after each test. It returns to the conference tab because several tests leave the
        /// P2P tab selected, and it logs out the other clients so the next test starts with none of
        /// them online.
        /// </summary>
        public void Dispose()
        {
            m_monitor.GlobalParam.conferenceLeft.SelectConferenctTabPage();
            ConferenceOtherClient.LogoutAll();
            // Gives the logouts time to reach the UI before the next test's constructor runs.
            m_monitor.Pump(300);
        }

        /// <summary>
        /// Read again on each use, so it always follows the conference currently shown on the right
        /// panel; the background-join test depends on this when it compares receivedControl before
        /// and after a join.
        /// </summary>
        private ConferenceDialogSend SendBox
        {
            get { return MonitorFixture.Field<ConferenceDialogSend>(m_monitor.GlobalParam.conferenceRight.GetConferenceParam().m_chatDialog, "m_dialogSend"); }
        }

        /// <summary>
        /// Opens a private chat the way a user would. It selects the P2P tab, waits for the user's
        /// node, and calls the double-click handler with a click count of 2. It returns the send
        /// dialog that the P2P main panel now holds.
        /// </summary>
        private P2PTalkSend openPrivateChat(string user)
        {
            m_monitor.GlobalParam.conferenceLeft.SelectTabPageP2PTalk();
            TreeView users = m_monitor.GlobalParam.p2pTalk.GetP2PTalkTreeView();
            // Nodes.Find searches by node key (Name) and, with true, through all child nodes;
            // users appear in the tree only once the server's user list has arrived, so the test
            // waits instead of looking once.
            Assert.True(m_monitor.WaitFor(() => users.Nodes.Find(user, true).Length > 0), "no " + user + " in the P2P tree");
            m_monitor.GlobalParam.p2pTalk.P2PTalk_NodeMouseDoubleClick(users, new TreeNodeMouseClickEventArgs(users.Nodes.Find(user, true)[0], MouseButtons.Left, 2, 0, 0));
            return m_monitor.GlobalParam.p2pTalkMain.GetP2PTalkSendDialog();
        }

        /// <summary>
        /// Lazily walks the whole control tree depth-first, yielding each child before that child's
        /// descendants. Because the walk is lazy, each enumeration sees the controls as they are at
        /// that moment, which is why the WaitFor lambdas can call it again on every poll.
        /// </summary>
        internal static IEnumerable<Control> all(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                // The recursion gives pre-order: for a panel holding a label and a picture box,
                // the panel comes first, then the label, then the picture box.
                foreach (Control grandChild in all(child))
                {
                    yield return grandChild;
                }
            }
        }

        // A text sent is shown as the user's own message with the server's time, and kept in
        // IMMsgRecord.db, which the next login opens again.
        [Fact]
        public void TextSentIsShownAndKeptInTheChatStore()
        {
            // Create makes the new conference the current one, so CurrentConf.id on the next line
            // is its id.
            ConferencePage.Create(m_monitor, "Night shift");
            string confId = m_monitor.GlobalParam.conferenceLeft.CurrentConf.id;
            MonitorFixture.Field<TextBox>(SendBox, "textBoxSend").Text = "gate 3 is open";
            MonitorFixture.Field<Button>(SendBox, "buttonSend").PerformClick();

            // The send box keeps a reference to the received-messages control of its conference;
            // the checks below look inside that control.
            ConferenceDialogReceived received = SendBox.receivedControl;
            // The time bar shows the time the server sent back for the message, and its first
            // control text starts with the date in yyyy-MM-dd form.
            Assert.True(m_monitor.WaitFor(() => all(received).OfType<ConferenceDialogTimeBar>().Any(t => all(t).Any(c => c.Text.StartsWith(DateTime.Now.ToString("yyyy-MM-dd"))))),
                "no time bar with today's date");
            // No wait is needed here, because the time bar found above belongs to the same message
            // as this label.
            Assert.Contains(all(received), c => c is Label && c.Text == "gate 3 is open");

            // a new login opens the same store again (InterfaceAdapter.onSessionLoginOk)
            string dbFile = SQLiteDBHelper.ConnectionString.Split(';')[0].Substring("Data Source=".Length);
            // Example: a connection string "Data Source=/d/IMMsgRecord.db;..." gives
            // "/d/IMMsgRecord.db", and cutting off the file name leaves "/d/". GetDBFilePath must
            // then succeed for that directory, as it does on a new login.
            Assert.True(SQLiteDBHelper.GetDBFilePath(dbFile.Substring(0, dbFile.Length - "IMMsgRecord.db".Length)));
            // Single requires exactly one row for this conference, so a message stored twice fails
            // the test as well.
            DataRow row = SQLiteDBHelper.ExecuteDataTable("select * from IMMsgRecord").Rows.Cast<DataRow>().Single(r => (string)r["szconfid"] == confId);
            Assert.Equal("gate 3 is open", row["stmsgcontent"]);
            // The sender is the logged-in Monitor user, admin.
            Assert.Equal("admin", row["szsenduserid"]);
        }

        // A text longer than a message's 512 bytes is sent with the bytes that fit, and the send box is emptied.
        [Fact]
        public void LongTextIsSentWithTheBytesThatFit()
        {
            ConferencePage.Create(m_monitor, "Long report");
            string confId = m_monitor.GlobalParam.conferenceLeft.CurrentConf.id;
            // "gate 3 is open. " has 16 ASCII characters, so 40 copies give 640 characters and 640
            // bytes, which is 128 more than a message holds.
            string text = string.Concat(Enumerable.Repeat("gate 3 is open. ", 40));
            TextBox box = MonitorFixture.Field<TextBox>(SendBox, "textBoxSend");
            box.Text = text;
            MonitorFixture.Field<Button>(SendBox, "buttonSend").PerformClick();
            // The box is empty as soon as PerformClick returns, before the server has answered.
            Assert.Equal("", box.Text);
            // Since the text is ASCII, its first 512 characters are exactly the 512 bytes that
            // fit; the row must hold that prefix and nothing more.
            Assert.True(m_monitor.WaitFor(() => SQLiteDBHelper.ExecuteDataTable("select * from IMMsgRecord").Rows.Cast<DataRow>()
                .Any(r => (string)r["szconfid"] == confId && (string)r["stmsgcontent"] == text.Substring(0, 512))), "not kept");
        }

        // A conference joined from the conference window while another is shown gets its chat in the background:
        // the shown conference keeps its messages on the panel and the send box.
        [Fact]
        public void ConferenceJoinedInTheBackgroundLeavesTheShownChat()
        {
            // The other client creates "Loading bay" with password "4321" before this user's own
            // conference exists, so joining it later is a real background join.
            new ConferenceOtherClient(m_monitor.GlobalParam, "operator", "operator").CreateConference("Loading bay", "4321");
            // Front desk becomes the conference shown, and its received control is the one checked
            // after the join.
            ConferencePage.Create(m_monitor, "Front desk");
            MonitorFixture.Field<TextBox>(SendBox, "textBoxSend").Text = "desk is staffed";
            MonitorFixture.Field<Button>(SendBox, "buttonSend").PerformClick();
            ConferenceDialogReceived shown = SendBox.receivedControl;
            Assert.True(m_monitor.WaitFor(() => all(shown).Any(c => c is Label && c.Text == "desk is staffed")), "not shown");

            TreeView tree = m_monitor.GlobalParam.conferenceLeft.GetTreeView_Conference;
            // The join has to come from the conference window, so the window is shown first;
            // finally hides it again so later tests do not find it open.
            m_monitor.GlobalParam.formConference.Show();
            try
            {
                ConferencePage.Join(m_monitor, "Loading bay", "4321");
                // The failure message includes the Monitor's status text, so a rejected join shows
                // why it failed.
                Assert.True(m_monitor.WaitFor(() => tree.Nodes.Cast<TreeNode>().Any(n => n.Text == "Loading bay")), "status: " + m_monitor.Status);
                // Gives the joined conference's chat time to be built in the background before the
                // shown chat is checked.
                m_monitor.Pump(500);
            }
            finally
            {
                m_monitor.GlobalParam.formConference.Hide();
            }
            // The join must not change the current conference.
            Assert.Equal("Front desk", m_monitor.GlobalParam.conferenceLeft.CurrentConf.name);
            // Assert.Same checks identity: the send box still holds the same received control, not
            // a new one for Loading bay.
            Assert.Same(shown, SendBox.receivedControl);
            // The received control must still be a child of the chat dialog's panel, so it has not
            // been swapped out of view.
            Assert.Contains(shown, MonitorFixture.Field<Panel>(m_monitor.GlobalParam.conferenceRight.GetConferenceParam().m_chatDialog, "panelReceived").Controls.Cast<Control>());
        }

        // A face picked in the face picker goes into the send box as its code; sent, it is a face part of
        // the message, shown as the face's picture beside the text and kept as a face in the chat store.
        [Fact]
        public void FacePickedIsSentAndShownAsItsPicture()
        {
            ConferencePage.Create(m_monitor, "Faces");
            string confId = m_monitor.GlobalParam.conferenceLeft.CurrentConf.id;
            TextBox text = MonitorFixture.Field<TextBox>(SendBox, "textBoxSend");
            text.Text = "well done";
            MonitorFixture.Field<Button>(SendBox, "buttonFace").PerformClick();
            // The face picker belongs to the send box and opens on the face button.
            ConferenceImagePopup popup = MonitorFixture.Field<ConferenceImagePopup>(SendBox, "m_imagePopup");
            // the first key marks the first face, Enter picks it
            MonitorFixture.Call(popup, "OnKeyDown", new KeyEventArgs(Keys.Right));
            // OnKeyDown is called directly, so no window focus is needed for the keys to reach the
            // popup.
            MonitorFixture.Call(popup, "OnKeyDown", new KeyEventArgs(Keys.Enter));
            // The picked face's code is appended to the existing text with no separator, which
            // gives the expected "well done/base/blank".
            Assert.Equal("well done/base/blank", text.Text);
            MonitorFixture.Field<Button>(SendBox, "buttonSend").PerformClick();

            ConferenceDialogReceived received = SendBox.receivedControl;
            // Both parts have to be inside the same received item: a label with the text and a
            // picture box with an image of non-zero width.
            Assert.True(m_monitor.WaitFor(() => all(received).OfType<ConferenceDialogReceivedItem>().Any(i => all(i).Any(c => c is Label && c.Text == "well done")
                && all(i).OfType<PictureBox>().Any(p => p.Image != null && p.Size.Width > 0))), "no face shown");
            // The stored row for the face part has type GARNEMEX_IM_TYPE_FACE and only the code as
            // content; the text part is stored apart from it.
            Assert.True(m_monitor.WaitFor(() => SQLiteDBHelper.ExecuteDataTable("select * from IMMsgRecord").Rows.Cast<DataRow>()
                .Any(r => (string)r["szconfid"] == confId && Convert.ToInt32(r["imsgtype"]) == (int)SelraRix.GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_FACE && (string)r["stmsgcontent"] == "/base/blank")),
                "face not kept");
        }

        // The position button opens the map; a point clicked on it is sent as a GPS message, shown as the
        // user's own and kept in the chat store.
        [Fact]
        public void PositionPickedOnTheMapIsSentAndKept()
        {
            ConferencePage.Create(m_monitor, "Patrol route");
            string confId = m_monitor.GlobalParam.conferenceLeft.CurrentConf.id;
            // The GPS button opens the map form that SendBox.FormGpsMap exposes.
            MonitorFixture.Field<Button>(SendBox, "buttonGps").PerformClick();
            FormGpsMap map = SendBox.FormGpsMap;
            Assert.True(map.Visible);
            // the user's click on the map (xdotool on the test's display, the window raised over those of other tests),
            // once the program has put its map there
            map.BringToFront();
            // Pumping lets the map draw into its panel before the click arrives.
            m_monitor.Pump();
            // xdotool moves the pointer to 200,100 inside the window given by the map panel's
            // handle, presses button 1, and WaitForExit blocks until it has finished. Shell
            // execution is off so the program runs directly.
            Process.Start(new ProcessStartInfo("xdotool", "mousemove --window " + MonitorFixture.Field<Panel>(map, "panelMap").Handle + " 200 100 click 1") { UseShellExecute = false }).WaitForExit();
            Button send = MonitorFixture.Field<Button>(map, "buttonSend");
            // The map's send button becomes enabled only after a point is picked, so its state
            // shows the click landed.
            Assert.True(m_monitor.WaitFor(() => send.Enabled), "no position picked");
            // The position text is captured before sending, because the form is hidden afterwards
            // and the chat label must contain exactly this text.
            string position = MonitorFixture.Field<Label>(map, "labelPosition").Text;
            send.PerformClick();
            // Sending closes the map view at once.
            Assert.False(map.Visible);

            Assert.True(m_monitor.WaitFor(() => all(SendBox.receivedControl).Any(c => c is Label && c.Text.Contains(position))), "not shown");
            // Only the type is checked, because the stored content format of a GPS message is not
            // compared here.
            Assert.True(m_monitor.WaitFor(() => SQLiteDBHelper.ExecuteDataTable("select * from IMMsgRecord").Rows.Cast<DataRow>()
                .Any(r => (string)r["szconfid"] == confId && Convert.ToInt32(r["imsgtype"]) == (int)SelraRix.GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_GPS)), "not kept");
        }

        // A message of another member to a conference not shown counts as unread on its node; opened, the
        // conference shows it and the count goes back to zero.
        [Fact]
        public void MessageOfAnotherMemberIsCountedUnreadAndShownWhenOpened()
        {
            ConferenceOtherClient other = new ConferenceOtherClient(m_monitor.GlobalParam, "operator", "operator");
            // Create returns the conference's tree node, which is needed later for its unread
            // count and to select it.
            TreeNode shiftB = ConferencePage.Create(m_monitor, "Shift B");
            string confId = m_monitor.GlobalParam.conferenceLeft.CurrentConf.id;
            // Creating a second conference makes Shift C the shown one, so Shift B's messages
            // arrive while it is not displayed.
            ConferencePage.Create(m_monitor, "Shift C");

            other.SendText(confId, "copy that");
            ConferenceLeft.ConferenceInfo info = ConferenceLeft.ConferenceInfo.getConferenct(shiftB);
            // The count is read from the ConferenceInfo attached to the node; exactly one message
            // means exactly one unread.
            Assert.True(m_monitor.WaitFor(() => info.iMessageCount == 1), "unread: " + info.iMessageCount);

            // Selecting the node opens the conference, which shows the waiting message and resets
            // the count.
            m_monitor.GlobalParam.conferenceLeft.GetTreeView_Conference.SelectedNode = shiftB;
            Assert.True(m_monitor.WaitFor(() => all(SendBox.receivedControl).Any(c => c is Label && c.Text == "copy that")), "not shown");
            // No wait is needed because the message was already shown by the time the wait above
            // returned.
            Assert.Equal(0, info.iMessageCount);
        }

        // With no more history to see, "see more" gives way to the message manager, which lists the conferences
        // deleted on the server and, for the one picked, its creator and its messages.
        [Fact]
        public void MessageManagerShowsADeletedConferencesMessages()
        {
            ConferenceOtherClient other = new ConferenceOtherClient(m_monitor.GlobalParam, "operator", "operator");
            // The empty password makes the conference open to anyone; its id is kept to find it
            // again in the message manager.
            string confId = other.CreateConference("Old watch", "");
            other.SendText(confId, "handover done");
            // Deleting on the server makes "Old watch" one of the server's deleted conferences,
            // which is what the manager lists.
            other.Delete(confId);
            ConferencePage.Create(m_monitor, "Day watch");
            ConferenceDialogReceived received = SendBox.receivedControl;
            // Day watch has no older history, so "see more" finds nothing and swaps itself for the
            // link to the message manager.
            MonitorFixture.Call(received, "linkLabelSeeMoreMsg_LinkClicked", null, new LinkLabelLinkClickedEventArgs(null));
            LinkLabel open = MonitorFixture.Field<LinkLabel>(received, "linkLabelOpenMsgManager");
            Assert.True(open.Visible);

            // Set only inside the dialog handler; NotNull below shows that the manager was shown
            // and handled during the link click.
            string seen = null;
            m_monitor.DialogHandlers[typeof(FormMessageManager)] = form =>
            {
                ListBox deleted = MonitorFixture.Field<ListBox>(form, "listBoxDelConf");
                ListView messages = MonitorFixture.Field<ListView>(form, "listViewMsg");
                Label info = MonitorFixture.Field<Label>(form, "labelConfInfo");
                // List entries are formatted as name(id), for example "Old watch(" followed by the
                // conference id and ")".
                m_monitor.WaitFor(() => deleted.Items.Contains("Old watch(" + confId + ")"));
                deleted.SelectedItem = "Old watch(" + confId + ")";
                // Picking the conference loads its messages and its info label asynchronously, so
                // the handler waits for both.
                m_monitor.WaitFor(() => messages.Items.Count > 0 && info.Text.Contains("operator"));
                // Builds one string from the info text and each message row as "sender: content",
                // taken from sub-items 1 and 2, all joined with "|".
                seen = info.Text + "|" + string.Join("|", messages.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + ": " + i.SubItems[2].Text));
                form.Close();
            };
            MonitorFixture.Call(received, "linkLabelOpenMsgManager_LinkClicked", open, new LinkLabelLinkClickedEventArgs(null));
            Assert.NotNull(seen);
            Assert.Contains("创建者: operator", seen);
            // EndsWith means the last message row in the list is the other user's text.
            Assert.EndsWith("|operator: handover done", seen);
            // Closing the manager must also clear the global reference to it.
            Assert.Null(m_monitor.GlobalParam.formMessageManager);
        }

        // On the P2P tab a double-click on a user opens the private chat; a text sent there is shown in it,
        // and the other user's answer comes into the same chat.
        [Fact]
        public void PrivateMessagesShowInTheP2PTab()
        {
            m_monitor.GlobalParam.conferenceLeft.SelectTabPageP2PTalk();
            TreeView users = m_monitor.GlobalParam.p2pTalk.GetP2PTalkTreeView();
            Assert.True(m_monitor.WaitFor(() => users.Nodes.Find("operator", true).Length > 0), "no operator in the P2P tree");
            m_monitor.GlobalParam.p2pTalk.P2PTalk_NodeMouseDoubleClick(users, new TreeNodeMouseClickEventArgs(users.Nodes.Find("operator", true)[0], MouseButtons.Left, 2, 0, 0));
            // The double-click handler is called directly with a click count of 2, then the send
            // dialog of the opened chat is fetched.
            P2PTalkSend send = m_monitor.GlobalParam.p2pTalkMain.GetP2PTalkSendDialog();
            MonitorFixture.Field<TextBox>(send, "textBoxSend").Text = "come to gate 3";
            MonitorFixture.Field<Button>(send, "buttonSend").PerformClick();
            Control panel = m_monitor.GlobalParam.p2pTalkMain;
            // The panel has to be visible as well, so a message added to a hidden panel does not
            // pass.
            Assert.True(m_monitor.WaitFor(() => panel.Visible && all(panel).Any(c => c is Label && c.Text == "come to gate 3")), "own message not shown");

            // the Monitors of guard and of operator asked for the client id this one has: the server gives each its own
            new ConferenceOtherClient(m_monitor.GlobalParam, "guard", "guard", "CU_01");
            // SendText with a user name sends a private message to that user, here to admin.
            new ConferenceOtherClient(m_monitor.GlobalParam, "operator", "operator", "CU_01").SendText("admin", "on my way");
            Assert.True(m_monitor.WaitFor(() => all(panel).Any(c => c is Label && c.Text == "on my way")), "answer not shown");

            // a text longer than the message's 512 bytes is sent with the bytes that fit
            MonitorFixture.Field<TextBox>(send, "textBoxSend").Text = string.Concat(Enumerable.Repeat("gate 3 is open. ", 40));
            // The 640-byte text (40 copies of a 16-byte sentence) exceeds the 512-byte limit; the
            // send still empties the box.
            MonitorFixture.Field<Button>(send, "buttonSend").PerformClick();
            Assert.Equal("", MonitorFixture.Field<TextBox>(send, "textBoxSend").Text);
            // Goes back to the conference tab itself, as do the other tests that switch to P2P.
            m_monitor.GlobalParam.conferenceLeft.SelectConferenctTabPage();
        }

        // A voice clip recorded with the voice button is sent as the user's own clip, which plays through
        // the player library until its end.
        [Fact]
        public void VoiceClipIsRecordedSentAndPlayed()
        {
            m_monitor.GlobalParam.conferenceLeft.SelectTabPageP2PTalk();
            TreeView users = m_monitor.GlobalParam.p2pTalk.GetP2PTalkTreeView();
            Assert.True(m_monitor.WaitFor(() => users.Nodes.Find("operator", true).Length > 0));
            m_monitor.GlobalParam.p2pTalk.P2PTalk_NodeMouseDoubleClick(users, new TreeNodeMouseClickEventArgs(users.Nodes.Find("operator", true)[0], MouseButtons.Left, 2, 0, 0));
            P2PTalkSend send = m_monitor.GlobalParam.p2pTalkMain.GetP2PTalkSendDialog();
            // The clip count before sending lets the wait below spot the new clip even if the chat
            // already shows older clips.
            int clips = all(m_monitor.GlobalParam.p2pTalkMain).OfType<ConferenceDialogAudio>().Count();
            MonitorFixture.Field<Button>(send, "buttonVoiceMsg").PerformClick();
            // Recording runs while the test waits 2200 ms; the clip is expected to show 2" for
            // that time.
            m_monitor.Pump(2200);
            MonitorFixture.Field<Button>(MonitorFixture.Field<P2PTalkVoiceMsg>(send, "m_voiceMsg"), "buttonSend").PerformClick();

            Assert.True(m_monitor.WaitFor(() => all(m_monitor.GlobalParam.p2pTalkMain).OfType<ConferenceDialogAudio>().Count() > clips), "no clip shown");
            // The newest clip is the last one in the tree walk.
            ConferenceDialogAudio clip = all(m_monitor.GlobalParam.p2pTalkMain).OfType<ConferenceDialogAudio>().Last();
            Assert.Contains(all(clip), c => c.Text == "2\"");
            // Reads the clip's play state by name; its ToString gives names such as mPlaying and
            // mStop.
            Func<string> state = () => MonitorFixture.Field<object>(clip, "m_audioPlayState").ToString();
            // it plays once its upload has finished
            Assert.True(m_monitor.WaitFor(() => MonitorFixture.Field<object>(clip, "m_fileStatus").ToString() == "Finish"), "not uploaded");
            MonitorFixture.Call(clip, "pictureBoxRecord_Click", clip, EventArgs.Empty);
            Assert.True(m_monitor.WaitFor(() => state() == "mPlaying"), "not playing");
            // The state has to pass through mPlaying and then return to mStop when playback
            // reaches the end.
            Assert.True(m_monitor.WaitFor(() => state() == "mStop"), "not stopped at the end");
            m_monitor.GlobalParam.conferenceLeft.SelectConferenctTabPage();
        }

        // A conference's chat, first shown, asks the server for the conference's history: its messages are shown,
        // with 查看更多消息, which then gives way to the message manager's link.
        [Fact]
        public void ConferenceChatFirstShownShowsItsHistory()
        {
            ConferenceOtherClient other = new ConferenceOtherClient(m_monitor.GlobalParam, "operator", "operator");
            // InvitedBy has the other user create the conference with this user in it and returns
            // its id.
            string confId = ConferencePage.InvitedBy(m_monitor, other, "Briefing");
            other.SendText(confId, "road closed at km 12");
            TreeView tree = m_monitor.GlobalParam.conferenceLeft.GetTreeView_Conference;
            Assert.True(m_monitor.WaitFor(() => tree.Nodes.Cast<TreeNode>().Any(n => n.Text == "Briefing")), "not listed");
            // Lets the conference node settle before it is selected.
            m_monitor.Pump(300);
            // Selecting the conference shows its chat for the first time, which is what triggers
            // the history request.
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().First(n => n.Text == "Briefing");
            // The received control is looked up by conference id in the chat dialog, not through
            // SendBox.
            ConferenceDialogReceived received = m_monitor.GlobalParam.conferenceRight.GetConferenceParam().m_chatDialog.GetConferenceDialogReceived(confId);
            LinkLabel seeMore = MonitorFixture.Field<LinkLabel>(received, "linkLabelSeeMoreMsg");
            // Both have to hold: the history text has arrived and the see-more link is offered
            // with it.
            Assert.True(m_monitor.WaitFor(() => seeMore.Visible && MonitorFixture.AllText(received).Contains("road closed at km 12")), "no history");
            // Clicking see more here shows no further messages, so the link hides and the
            // manager's link appears in its place.
            MonitorFixture.Call(received, "linkLabelSeeMoreMsg_LinkClicked", seeMore, new LinkLabelLinkClickedEventArgs(null));
            Assert.False(seeMore.Visible);
            Assert.True(MonitorFixture.Field<LinkLabel>(received, "linkLabelOpenMsgManager").Visible);
        }

        // A voice call of another user rings with the invitation window, which names the calling user; answered,
        // the private chat shows the call, and the caller's hang-up ends it.
        [Fact]
        public void VoiceCallOfAnotherUserIsAnsweredAndEnds()
        {
            ConferenceOtherClient other = new ConferenceOtherClient(m_monitor.GlobalParam, "operator", "operator");
            string invitation = null;
            // The handler keeps all the invitation's text, then answers by clicking the one button
            // whose DialogResult is OK; Single fails if there is none or more than one.
            m_monitor.DialogHandlers[typeof(FormVoiceCallInvitation)] = form =>
            {
                invitation = MonitorFixture.AllText(form);
                form.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
            };
            // The final argument false starts a call and true hangs it up, as the two calls in
            // this test show.
            other.CallVoice("operator", "admin", false);
            Func<P2PTalkNode> call = () => m_monitor.GlobalParam.p2pTalk.GetCurrentVoiceCallTalkNode();
            // A call counts as going on only when the current call node exists and has the status
            // Chating.
            Assert.True(m_monitor.WaitFor(() => call() != null && call().VoiceCallStatus == P2PTalkNode.EVoiceCallStatus.Chating), "no call");
            Assert.Equal("operator", call().szTalkUserID);
            // The invitation has to name the caller by the display text that userGroupInfo gives
            // for the account.
            Assert.Contains(m_monitor.GlobalParam.userGroupInfo.getUserNameAndAccountText("operator") + " 邀请您语音通话", invitation);
            Assert.True(MonitorFixture.Field<Panel>(m_monitor.GlobalParam.p2pTalkMain, "panelVoiceCall").Visible);

            other.CallVoice("operator", "admin", true);
            // After the hang-up the current call node must be cleared.
            Assert.True(m_monitor.WaitFor(() => call() == null), "call not ended");
            m_monitor.GlobalParam.conferenceLeft.SelectConferenctTabPage();
        }

        // An answered voice call goes on, shown as going on, when the caller's other login (the same user on
        // another client) logs out.
        [Fact]
        public void VoiceCallGoesOnWhenTheCallersOtherLoginLogsOut()
        {
            ConferenceOtherClient other = new ConferenceOtherClient(m_monitor.GlobalParam, "operator", "operator");
            // A second login of the same user, operator, on another client; the call comes from
            // the ConferenceOtherClient login and not from this one.
            IntPtr secondLogin = m_monitor.OtherClient("CU_03", "EvneTra.Tests", "operator", "operator");
            m_monitor.DialogHandlers[typeof(FormVoiceCallInvitation)] = form => form.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
            other.CallVoice("operator", "admin", false);
            Func<P2PTalkNode> call = () => m_monitor.GlobalParam.p2pTalk.GetCurrentVoiceCallTalkNode();
            Assert.True(m_monitor.WaitFor(() => call() != null && call().VoiceCallStatus == P2PTalkNode.EVoiceCallStatus.Chating), "no call");
            // The node is kept so its status can still be read after the logout.
            P2PTalkNode node = call();

            m_monitor.Logout(secondLogin);
            // No change is expected here, so there is nothing to wait for; the pause only gives a
            // wrong end of the call time to arrive.
            m_monitor.Pump(500);
            // The other login's logout must not end the call or change its status.
            Assert.Equal(P2PTalkNode.EVoiceCallStatus.Chating, node.VoiceCallStatus);
            Assert.True(MonitorFixture.Field<Panel>(m_monitor.GlobalParam.p2pTalkMain, "panelVoiceCall").Visible);
            other.CallVoice("operator", "admin", true);
            Assert.True(m_monitor.WaitFor(() => call() == null), "call not ended");
            m_monitor.GlobalParam.conferenceLeft.SelectConferenctTabPage();
        }

        // A voice call answered and ended leaves its call record in the private chat; the record's download
        // link (confirmed) finds the call's recording on the recorder, and the download manager fetches it into the
        // voice call folder of the download path.
        [Fact]
        public void RecordedVoiceCallIsDownloadedFromItsCallRecord()
        {
            ConferenceOtherClient other = new ConferenceOtherClient(m_monitor.GlobalParam, "operator", "operator");
            m_monitor.DialogHandlers[typeof(FormVoiceCallInvitation)] = form => form.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
            other.CallVoice("operator", "admin", false);
            Func<P2PTalkNode> call = () => m_monitor.GlobalParam.p2pTalk.GetCurrentVoiceCallTalkNode();
            Assert.True(m_monitor.WaitFor(() => call() != null && call().VoiceCallStatus == P2PTalkNode.EVoiceCallStatus.Chating), "no call");
            // The call runs about 2.2 seconds so that there is a recording to download.
            m_monitor.Pump(2200);
            other.CallVoice("operator", "admin", true);
            // The call record is the last IMVoiceCallCtrl in the private chat; LastOrDefault gives
            // null until one exists.
            Func<IMVoiceCallCtrl> record = () => all(m_monitor.GlobalParam.p2pTalkMain).OfType<IMVoiceCallCtrl>().LastOrDefault();
            Assert.True(m_monitor.WaitFor(() => record() != null), "no call record");
            LinkLabel download = MonitorFixture.Field<LinkLabel>(record(), "linkLabelDownload");
            // The duration text begins 00:00:0, so the call was shorter than ten seconds.
            Assert.StartsWith("通话时长 00:00:0", MonitorFixture.Field<LinkLabel>(record(), "linkLabelVoiceCall").Text);
            Assert.True(download.Visible);

            // The confirmation box is answered with OK before the download starts.
            m_monitor.DialogHandlers[typeof(SelraRix.WinMsgBox)] = form =>
            {
                MonitorFixture.Field<Button>(form, "buttonOK").PerformClick();
                MonitorFixture.UsedFilterMemory();
            };
            MonitorFixture.Call(record(), "linkLabelDownload_LinkClicked", download, new LinkLabelLinkClickedEventArgs(null));
            // The download goes through the global download manager form, which must become
            // visible.
            FormDownloadManage manager = m_monitor.GlobalParam.formDownloadManage;
            Func<UCDownloadFileItem> item = () => all(manager).OfType<UCDownloadFileItem>().LastOrDefault();
            Assert.True(m_monitor.WaitFor(() => manager.Visible && item() != null && item().EDownloadStatus == UCDownloadFileItem.DownLoadStatus.Downloaded), "not downloaded");
            // The download item's desc1 holds the call id, which names the folder under
            // voiceCallRecord.
            string callId = item().SearchFileInfo.desc1;
            // Builds the expected local path as DownloadFileSavePath, voiceCallRecord, the call id
            // and the file name joined with backslashes, then turns them into forward slashes for
            // this file system.
            string file = (m_monitor.GlobalParam.config.DownloadFileSavePath + "voiceCallRecord\\" + callId + "\\" + item().GetFileName()).Replace('\\', '/');
            // The source recording is found by name anywhere under the remote folder; Single
            // requires exactly one match.
            string recording = Directory.GetFiles(Path.Combine(m_monitor.DataDir, "ManagedLayer", "remote"), item().GetFileName(), SearchOption.AllDirectories).Single();
            Assert.Equal(File.ReadAllBytes(recording), File.ReadAllBytes(file));
            // A finished download leaves its progress bar at 100.
            Assert.Equal(100, MonitorFixture.Field<ProgressBar>(item(), "progressBarDownload").Value);
            manager.Close();
            m_monitor.GlobalParam.conferenceLeft.SelectConferenctTabPage();
        }

        // A private chat opened shows the newest ten messages of its history, "see more" puts the older
        // ones above them and then goes away.
        [Fact]
        public void PrivateChatHistoryShowsTheNewestAndSeeMoreTheOlder()
        {
            ConferenceOtherClient admin = new ConferenceOtherClient(m_monitor.GlobalParam, "admin", "admin");
            for (int i = 1; i <= 12; i++)
            {
                // This client logs in as admin itself, so the twelve notes become history in
                // admin's private chat with guard.
                admin.SendText("guard", "note " + i);
            }
            m_monitor.GlobalParam.conferenceLeft.SelectTabPageP2PTalk();
            TreeView users = m_monitor.GlobalParam.p2pTalk.GetP2PTalkTreeView();
            Assert.True(m_monitor.WaitFor(() => users.Nodes.Find("guard", true).Length > 0), "no guard in the P2P tree");
            m_monitor.GlobalParam.p2pTalk.P2PTalk_NodeMouseDoubleClick(users, new TreeNodeMouseClickEventArgs(users.Nodes.Find("guard", true)[0], MouseButtons.Left, 2, 0, 0));
            // The receive view of the chat just opened, where the history is shown.
            P2PTalkRecv recv = m_monitor.GlobalParam.p2pTalkMain.GetCurrentSelectNode().GetTalkRecvDialog();
            Func<string, Label> note = text => all(recv).OfType<Label>().FirstOrDefault(l => l.Text == text);
            // Ten newest of twelve: notes 3 to 12 are shown, and note 2 must be missing.
            Assert.True(m_monitor.WaitFor(() => note("note 12") != null && note("note 3") != null), "newest not shown");
            Assert.Null(note("note 2"));
            // Each label's top is measured in the receive view's coordinates through the screen,
            // so labels inside different nested panels can be compared.
            Func<string, int> top = text => recv.PointToClient(note(text).PointToScreen(Point.Empty)).Y;
            // Older notes sit above newer ones.
            Assert.True(top("note 3") < top("note 12"));

            LinkLabel seeMore = MonitorFixture.Field<LinkLabel>(recv, "linkLabelSeeMore");
            Assert.True(seeMore.Visible);
            MonitorFixture.Call(recv, "linkLabelSeeMore_LinkClicked", seeMore, new LinkLabelLinkClickedEventArgs(null));
            // See more loads the two older notes, 1 and 2.
            Assert.True(m_monitor.WaitFor(() => note("note 1") != null && note("note 2") != null), "older not shown");
            // The older notes go above note 3 in time order, not below the newest.
            Assert.True(top("note 1") < top("note 2") && top("note 2") < top("note 3"));
            // A second click finds no older history left, so the link hides.
            MonitorFixture.Call(recv, "linkLabelSeeMore_LinkClicked", seeMore, new LinkLabelLinkClickedEventArgs(null));
            Assert.False(seeMore.Visible);
            m_monitor.GlobalParam.conferenceLeft.SelectConferenctTabPage();
        }

        // A request to open a device's live video asks the user in the command window; opened, the channel
        // plays in a grid pane.
        [Fact]
        public void RequestToOpenADevicesVideoIsAskedAndOpened()
        {
            // Asks this user to open channel 0 of device PU_0002.
            new ConferenceOtherClient(m_monitor.GlobalParam, "operator", "operator").PushLiveVideo("admin", "PU_0002", 0);
            // The request is found as the first visible command dialog among the program's open
            // forms.
            Func<SelraRix.FormCommandDialog> asking = () => MonitorFixture.OpenForms().OfType<SelraRix.FormCommandDialog>().FirstOrDefault(f => f.Visible);
            Assert.True(m_monitor.WaitFor(() => asking() != null), "not asked");
            MonitorFixture.Field<Button>(asking(), "buttonOpen").PerformClick();
            string session = m_monitor.GlobalParam.garnemexSession.DefaultSessionName;
            // A video dialog for that session, device and channel 0 exists only once the channel
            // is open.
            Assert.True(m_monitor.WaitFor(() => m_monitor.GlobalParam.garnemexDialog.getDialog(session, "PU_0002", 0) != null), "not opened");
            // Closing every pane keeps the opened video from affecting later tests.
            m_monitor.GlobalParam.monitors.closeAll();
            m_monitor.Pump(300);
        }

        // A file picked with the file button is shown, uploaded through the transfer with its progress,
        // and then is the remote side's copy.
        [Fact]
        public void FileSentIsCopiedThroughTheTransferWithProgress()
        {
            ConferencePage.Create(m_monitor, "Evidence");
            string file = Path.Combine(m_monitor.DataDir, "scene.bin");
            // 3 << 20 is 3,145,728 bytes (3 MiB), large enough that the upload reports progress
            // between start and end; seed 7 makes the content repeatable.
            byte[] bytes = new byte[3 << 20];
            new Random(7).NextBytes(bytes);
            File.WriteAllBytes(file, bytes);
            // The next file dialog is answered with this path, so the file button picks it without
            // user input.
            m_monitor.AnswerFileDialog(file);
            MonitorFixture.Field<Button>(SendBox, "buttonFile").PerformClick();

            ConferenceDialogReceived received = SendBox.receivedControl;
            Assert.True(m_monitor.WaitFor(() => all(received).OfType<ConferenceDialogFile>().Any()), "no file item");
            ConferenceDialogFile item = all(received).OfType<ConferenceDialogFile>().Last();
            ProgressBar progress = MonitorFixture.Field<ProgressBar>(item, "progressBarTransfer");
            Label status = MonitorFixture.Field<Label>(item, "labelStatus");
            List<int> seen = new List<int>();
            // Every poll also records the current progress value, so the values seen on the way to
            // 已发送 can be checked afterwards.
            Assert.True(m_monitor.WaitFor(() => { seen.Add(progress.Value); return status.Text == "已发送"; }), "status: " + status.Text);
            // At least one poll must have seen a value strictly between 0 and 100, showing
            // progress was reported during the transfer.
            Assert.Contains(seen, v => v > 0 && v < 100);
            Assert.Equal(100, progress.Value);

            // The uploaded copy's name contains "scene" but not the exact local name; the pattern
            // *scene*.bin must match exactly one file.
            string copy = Directory.GetFiles(Path.Combine(m_monitor.DataDir, "ManagedLayer", "remote"), "*scene*.bin", SearchOption.AllDirectories).Single();
            Assert.Equal(bytes, File.ReadAllBytes(copy));
            // The sent message must refer to the uploaded file, whose server path contains
            // /scene_.
            Assert.True(m_monitor.WaitFor(() => m_monitor.StandInSections("GARNEMEX_Search_IMMsg").Any(r => r.Contains("/scene_"))), "message without its file");
        }

        // A picture picked with the file button is shown as a picture, uploaded and sent as a picture message.
        [Fact]
        public void PictureSentIsShownAndUploaded()
        {
            ConferencePage.Create(m_monitor, "Photos");
            string file = Path.Combine(m_monitor.DataDir, "gate.png");
            // A blank 40 by 30 bitmap saved as PNG is enough to count as a picture.
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(40, 30))
            {
                bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }
            m_monitor.AnswerFileDialog(file);
            MonitorFixture.Field<Button>(SendBox, "buttonFile").PerformClick();

            ConferenceDialogReceived received = SendBox.receivedControl;
            // A picture arrives as a received item with a picture box, not as a file item; the
            // next assert checks there is no file item.
            Assert.True(m_monitor.WaitFor(() => all(received).OfType<ConferenceDialogReceivedItem>().Any(i => MonitorFixture.Field<PictureBox>(i, "pictureBoxImage") != null)), "no picture item");
            Assert.False(all(received).OfType<ConferenceDialogFile>().Any());
            Func<string[]> copies = () => Directory.GetFiles(Path.Combine(m_monitor.DataDir, "ManagedLayer", "remote"), "*gate*.png", SearchOption.AllDirectories);
            // Exactly one uploaded copy must match *gate*.png.
            Assert.True(m_monitor.WaitFor(() => copies().Length == 1), "not uploaded");
            // The copy is compared again on each poll until it matches, since it may still be
            // being written.
            Assert.True(m_monitor.WaitFor(() => File.ReadAllBytes(copies()[0]).SequenceEqual(File.ReadAllBytes(file))), "copy differs");
            // Splits server.ini at each "\n[" so that every part after the first begins with its
            // section name. The trailing "\n" after the type value makes the match exact, so a
            // type of 1 does not also match 12.
            Func<bool> sent = () => File.ReadAllText(Path.Combine(m_monitor.DataDir, "ManagedLayer", "server.ini")).Split(new[] { "\n[" }, StringSplitOptions.None)
                .Any(r => r.StartsWith("GARNEMEX_Search_IMMsg") && r.Contains("stMsg.msgType=" + (int)SelraRix.GARNEMEX_IM_TYPE.eIM_PICTURE + "\n") && r.Contains("/gate_"));
            Assert.True(m_monitor.WaitFor(sent), "no picture message");
        }

        // A voice clip another member sends, whose download fails, is downloaded by the next click once the
        // file server has it.
        [Fact]
        public void VoiceClipThatFailedToDownloadIsDownloadedByTheNextClick()
        {
            ConferenceOtherClient other = new ConferenceOtherClient(m_monitor.GlobalParam, "operator", "operator");
            ConferencePage.Create(m_monitor, "Radio check");
            string confId = m_monitor.GlobalParam.conferenceLeft.CurrentConf.id;
            // The clip is announced with a file size of 5 and a duration of 2000 before the file
            // exists on the server, so the first download has to fail.
            other.Send(confId, SelraRix.GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_AUDIO, new SelraRix.GARNEMEX_IM_File { ID = "NRU_", FilePath = "/temp/2024-05-06/check_1.aac", iFileSize = 5, iDuration = 2000 });
            Func<ConferenceDialogAudio> clip = () => all(SendBox.receivedControl).OfType<ConferenceDialogAudio>().LastOrDefault();
            Assert.True(m_monitor.WaitFor(() => clip() != null), "no clip shown");
            // Clicking the clip starts its download before it can play.
            MonitorFixture.Call(clip(), "pictureBoxRecord_Click", clip(), EventArgs.Empty);
            // The failure shows up in the Monitor's status text, not on the clip.
            Assert.True(m_monitor.WaitFor(() => m_monitor.Status.Contains("音频文件下载失败")), "status: " + m_monitor.Status);

            // The server-side path is the remote folder, then the file ID NRU_, then the clip's
            // FilePath split into its directory parts.
            string remote = Path.Combine(m_monitor.DataDir, "ManagedLayer", "remote", "NRU_", "temp", "2024-05-06", "check_1.aac");
            Directory.CreateDirectory(Path.GetDirectoryName(remote));
            // Five bytes match the announced iFileSize of 5.
            File.WriteAllBytes(remote, new byte[] { 1, 2, 3, 4, 5 });
            // The second click must retry the download instead of keeping the failed state.
            MonitorFixture.Call(clip(), "pictureBoxRecord_Click", clip(), EventArgs.Empty);
            Assert.True(m_monitor.WaitFor(() => MonitorFixture.Field<object>(clip(), "m_fileStatus").ToString() == "Finish"), "not downloaded");
            // Backslashes in the local path are turned into forward slashes so the file can be
            // read on this file system.
            string local = MonitorFixture.Field<ConferenceFileUpDownLoad>(clip(), "m_fileUpDownload").GetLocalFilePath().Replace('\\', '/');
            Assert.Equal(File.ReadAllBytes(remote), File.ReadAllBytes(local));
        }

        // A file sent in a private chat goes out with its file; the sender's click on its name opens its folder,
        // and the other side's message of it names it and downloads the same bytes.
        [Fact]
        public void FileSentInAPrivateChatIsNamedAndDownloadedOnTheOtherSide()
        {
            ConferenceOtherClient other = new ConferenceOtherClient(m_monitor.GlobalParam, "operator", "operator");
            P2PTalkSend send = openPrivateChat("operator");
            string file = Path.Combine(m_monitor.DataDir, "patrol.txt");
            File.WriteAllText(file, "gate 3 closed at 22:10");
            m_monitor.AnswerFileDialog(file);
            MonitorFixture.Field<Button>(send, "buttonFile").PerformClick();
            Func<ConferenceDialogFile> item = () => all(m_monitor.GlobalParam.p2pTalkMain).OfType<ConferenceDialogFile>().LastOrDefault();
            Assert.True(m_monitor.WaitFor(() => item() != null && MonitorFixture.Field<Label>(item(), "labelStatus").Text == "已发送"), "not sent");
            // The sender's own item keeps the local path it sent from.
            Assert.Equal(file, item().IMMsgData.stFile.FilePath);
            MonitorFixture.Call(item(), "labelFileName_Click", item(), EventArgs.Empty);
            Assert.True(m_monitor.WaitFor(() => m_monitor.StandInSections("GARNEMEX_Search_IMMsg").Any(r => r.Contains("/patrol_"))), "message without its file");

            // Uploaded files sit under the remote folder inside a folder named by the file ID
            // NRU_.
            string remote = Path.Combine(m_monitor.DataDir, "ManagedLayer", "remote", "NRU_");
            string copy = Directory.GetFiles(remote, "patrol_*", SearchOption.AllDirectories).Single();
            // The path sent is the copy's path relative to the NRU_ folder, starting with a
            // separator; 22 is the byte length of "gate 3 closed at 22:10".
            other.Send("admin", SelraRix.GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_FILE, new SelraRix.GARNEMEX_IM_File { ID = "NRU_", FilePath = copy.Substring(remote.Length), iFileSize = 22 });
            // item() now returns the received message's item, because it is the last file item in
            // the chat.
            Assert.True(m_monitor.WaitFor(() => MonitorFixture.Field<Label>(item(), "labelStatus").Text == "点击下载"), "not received");
            // 22 bytes are shown as 0KB after the file name.
            Assert.Equal(Path.GetFileName(copy) + " (0KB)", MonitorFixture.Field<Label>(item(), "labelFileName").Text);
            MonitorFixture.Call(item(), "labelFileName_Click", item(), EventArgs.Empty);
            // Clicking the name on a received item downloads the file, and a full progress bar
            // marks its end.
            Assert.True(m_monitor.WaitFor(() => MonitorFixture.Field<ProgressBar>(item(), "progressBarTransfer").Value == 100), "not downloaded");
            string local = MonitorFixture.Field<ConferenceFileUpDownLoad>(item(), "m_fileUpDownload").GetLocalFilePath().Replace('\\', '/');
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(local));
        }

        // A position the other user sends in a private chat shows its coordinates.
        [Fact]
        public void PositionReceivedInAPrivateChatShowsItsCoordinates()
        {
            ConferenceOtherClient other = new ConferenceOtherClient(m_monitor.GlobalParam, "operator", "operator");
            openPrivateChat("operator");
            // Sends a position with latitude 312345670 and longitude 1214567890.
            other.Send("admin", SelraRix.GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_GPS, new SelraRix.GARNEMEX_PUCFG_GPSData { iLatitude = 312345670, iLongitude = 1214567890 });
            // The expected label is each raw value divided by 10,000,000 and shown with six
            // decimals, for example 312345670 gives 31.234567 and 1214567890 gives 121.456789.
            Assert.True(m_monitor.WaitFor(() => all(m_monitor.GlobalParam.p2pTalkMain).Any(c => c is Label && c.Text == "31.234567, 121.456789")), "no coordinates");
        }

        // A voice call the user starts, answered by the other user, shows in the caller's chat as going on; the
        // other's hang-up ends it.
        [Fact]
        public void VoiceCallStartedIsShownGoingOnOnceAnsweredAndEnds()
        {
            ConferenceOtherClient other = new ConferenceOtherClient(m_monitor.GlobalParam, "operator", "operator");
            openPrivateChat("operator");
            P2PTalkNode node = m_monitor.GlobalParam.p2pTalkMain.GetCurrentSelectNode();
            // The title bar's call button handler is called directly with a null sender.
            MonitorFixture.Call(node.GetTalkTitleDialog(), "toolStripButtonVoiceCall_Click", null, EventArgs.Empty);
            // Waits until the other client's received commands include 131084 before it answers.
            Assert.True(m_monitor.WaitFor(() => other.Commands.Contains(131084)), "no call");
            // The other user accepts the call.
            other.Answer(0);
            Assert.True(m_monitor.WaitFor(() => node.VoiceCallStatus == P2PTalkNode.EVoiceCallStatus.Chating), "not going on");
            // The node's text, with spaces trimmed, must end with 通话中 while the call goes on.
            Assert.EndsWith("通话中", MonitorFixture.AllText(node.GetTalkNodeDialog()).Trim());
            other.CallVoice("operator", "admin", true);
            // After the hang-up the caller's node returns to Normal.
            Assert.True(m_monitor.WaitFor(() => node.VoiceCallStatus == P2PTalkNode.EVoiceCallStatus.Normal), "not ended");
        }

        // 退出: the worker thread of a conference's chat does not keep the program from ending.
        [Fact]
        public void ConferenceChatsThreadDoesNotKeepTheProgramRunning()
        {
            ConferencePage.Create(m_monitor, "Late shift");
            // Reads the received control's worker thread by its field name.
            System.Threading.Thread worker = MonitorFixture.Field<System.Threading.Thread>(SendBox.receivedControl, "m_reLocationThread");
            // A background thread does not keep a .NET process running once all foreground threads
            // have ended, so IsBackground is what lets the program end while the thread is alive.
            Assert.True(worker.IsAlive && worker.IsBackground);
        }
    }
}
