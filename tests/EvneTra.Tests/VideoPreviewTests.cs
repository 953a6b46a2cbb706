/*
 * Exercises the video preview page of the Monitor shared through MonitorFixture: device tree, grid
 * panes, PTZ, view groups, personnel list and device commands. Most tests reach private handlers
 * and controls of VideoReviewControl by name through MonitorFixture.Call and MonitorFixture.Field.
 * They then poll with WaitFor until the UI, or the server state read back through StandInState and
 * StandInSections, shows the result. Every test sees the same Monitor, so each one closes its
 * panes and resets tabs, check boxes and files in finally.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using EvneTra;
using SelraRix;
using Xunit;

namespace EvneTra.Tests
{
    /// <summary>
    /// Video preview: login, device tree, live video in the grid, against the ManagedLayer stand-in.
    /// </summary>
    [Collection("Monitor")]
    public class VideoPreviewTests
    {
        /// <summary>
        /// Injected for the "Monitor" collection and shared with the other test classes in it, so
        /// state one test leaves behind is seen by the next.
        /// </summary>
        private readonly MonitorFixture m_monitor;

        public VideoPreviewTests(MonitorFixture monitor)
        {
            m_monitor = monitor;
        }

        /// <summary>
        /// The private tree is looked up again on each access; after a tab switch on
        /// tabControlPuList it shows that tab's nodes, which ServerDeviceGroupsShowTheirDevices
        /// relies on.
        /// </summary>
        private TreeView Tree
        {
            get { return MonitorFixture.Field<TreeView>(m_monitor.GlobalParam.videoReview, "treeViewVideo"); }
        }

        /// <summary>
        /// Find with searchAllChildren matches the node key (Name), not its Text, at any depth.
        /// Returning null instead of throwing lets callers poll both for a node appearing and for
        /// it disappearing.
        /// </summary>
        private TreeNode Node(string name)
        {
            TreeNode[] nodes = Tree.Nodes.Find(name, true);
            return nodes.Length > 0 ? nodes[0] : null;
        }

        // A wrong password leaves the login window with its failure message; the right one logs in.
        [Fact]
        public void WrongPasswordShowsTheLoginFailureAndAdminLogsIn()
        {
            // Only checks values the fixture recorded while logging in at start-up, the failure
            // text of the wrong password and the user that then logged in.
            Assert.Equal("登录失败", m_monitor.WrongPasswordMessage);
            Assert.Equal("admin", m_monitor.GlobalParam.currentUser.id);
        }

        // The tree shows the server, its devices and their channels.
        [Fact]
        public void DeviceTreeShowsTheServersDevicesAndChannels()
        {
            // All three devices are polled for, since the tree can still be filling when the test
            // starts.
            Assert.True(m_monitor.WaitFor(() => Node("PU_0001") != null && Node("PU_0002") != null && Node("PU_0003") != null));
            TreeNodeInType pu = (TreeNodeInType)Node("PU_0001");
            Assert.Equal(TreeNodeInType.Type.Pu, pu.type);
            // The node text is the device name followed by '[' and more text, so splitting on '['
            // keeps the name, e.g. "Gate camera[..." gives "Gate camera".
            Assert.Equal("Gate camera", pu.Text.Split('[')[0]);
            Assert.Contains(pu.Nodes.Cast<TreeNodeInType>(), n => n.type == TreeNodeInType.Type.Channel);
        }

        // "不显示离线设备" under the tree takes the offline warehouse camera out of the tree; unticked, it is back.
        [Fact]
        public void OfflineDevicesAreHiddenWhenAsked()
        {
            // Bottom <= Height checks that the check box lies fully inside its bar, so a layout
            // that pushes it out of view fails here before the box is used.
            SelraRix.LoadPuList bar = MonitorFixture.Field<SelraRix.LoadPuList>(Review, "loadPuListControl");
            CheckBox hide = MonitorFixture.Field<CheckBox>(bar, "checkBoxHideOffline");
            Assert.True(hide.Bottom <= bar.Height && hide.Enabled, "the check box is cut off or disabled");
            try
            {
                hide.Checked = true;
                // Requires PU_0001 to still be present as well, so a tree that was simply emptied
                // does not pass as hiding the offline device.
                Assert.True(m_monitor.WaitFor(() => Node("PU_0003") == null && Node("PU_0001") != null), "offline device still shown");
            }
            finally
            {
                // Unticked in finally, so later tests that look up PU_0003 find it even when the
                // hiding assertion failed.
                hide.Checked = false;
            }
            Assert.True(m_monitor.WaitFor(() => Node("PU_0003") != null), "offline device not shown again");
        }

        // A channel opens into a free grid pane and closes again with the pane's close button.
        [Fact]
        public void ChannelOpensIntoAGridPaneAndCloses()
        {
            string session = m_monitor.GlobalParam.garnemexSession.DefaultSessionName;
            // Asks the Monitor to begin transport of PU_0001 channel 0, which places the video in
            // a free pane.
            m_monitor.GlobalParam.CuAdapter.setChannelTransportStatus_BeginTrans(session, "PU_0001", 0);
            Assert.True(m_monitor.WaitFor(() => m_monitor.PaneOf("PU_0001", 0) != null && m_monitor.PaneOf("PU_0001", 0).IsPlaying), "no pane plays PU_0001/0");
            VideoDialog pane = m_monitor.PaneOf("PU_0001", 0);
            // the device's info read again (as a click on its node does) leaves the playing pane's "opening" status off
            Label status = MonitorFixture.Field<Label>(pane, "labelStatus");
            // The label must first become empty on its own. Only then does the check below mean
            // anything.
            Assert.True(m_monitor.WaitFor(() => status.Text == ""), status.Text);
            MonitorFixture.Call(Review, "getPuDeviceInfo", m_monitor.GlobalParam.garnemexSession.getPu(session, "PU_0001"));
            // Assert.False on WaitFor passes only if the label stays empty for the whole 3000 ms,
            // so a passing run always spends those 3 s.
            Assert.False(m_monitor.WaitFor(() => status.Text != "", 3000), status.Text);
            // Button.PerformClick does nothing on a button that is not visible and enabled, so the
            // pane's bottom container is shown before the close button is clicked.
            pane.panelBottomContainerVisible();
            MonitorFixture.Field<Button>(pane, "buttonClose").PerformClick();
            // Closing must both drop the pane from PaneOf and mark it unused; the labelAV and
            // getDialog checks then show the pane's label and the dialog record were cleared too.
            Assert.True(m_monitor.WaitFor(() => m_monitor.PaneOf("PU_0001", 0) == null && !pane.Used), "pane still used: " + pane.Used);
            Assert.Equal("", MonitorFixture.Field<Label>(pane, "labelAV").Text);
            Assert.Null(m_monitor.GlobalParam.garnemexDialog.getDialog(session, "PU_0001", 0));
        }

        // The grid pattern chosen in the combo box lays out that many panes.
        [Fact]
        public void GridPatternLaysOutItsPanes()
        {
            ComboBox combo = MonitorFixture.Field<ComboBox>(m_monitor.MainForm, "comboBoxVideoArrange");
            // Index 2 must lay out SCREEN_NUMS[2] visible VideoDialog panes; the count includes
            // only visible panes, since hidden ones can stay in the panel's controls.
            combo.SelectedIndex = 2;
            m_monitor.Pump(200);
            int visible = m_monitor.MainForm.VideoPreviewPanel.Controls.Cast<Control>().Count(c => c is VideoDialog && c.Visible);
            Assert.Equal(FormMonitorMain.SCREEN_NUMS[2], visible);
            // Set back to the first pattern so later tests see the usual grid; this runs only if
            // the assertion above passed.
            combo.SelectedIndex = 0;
            m_monitor.Pump(200);
        }
    
        private VideoReviewControl Review
        {
            get { return m_monitor.GlobalParam.videoReview; }
        }

        /// <summary>
        /// Makes a tree node the one the menus work on, as a right click on it does.
        /// </summary>
        private void ChooseNode(TreeNode node)
        {
            // The menu handlers act on the private m_currentNode rather than on SelectedNode, so
            // both are set. The field is bound by its name in a string; if it were renamed,
            // GetField would return null and SetValue would throw NullReferenceException.
            Tree.SelectedNode = node;
            typeof(VideoReviewControl).GetField("m_currentNode", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Review, node);
        }

        private VideoDialog Open(string puId, int channel)
        {
            // Transport is begun only when no pane shows the channel yet, so calling Open for a
            // channel already playing reuses its pane instead of asking again.
            if (m_monitor.PaneOf(puId, channel) == null)
            {
                m_monitor.GlobalParam.CuAdapter.setChannelTransportStatus_BeginTrans(m_monitor.GlobalParam.garnemexSession.DefaultSessionName, puId, channel);
            }
            // Waits until the pane is also playing, not just assigned, and returns the pane looked
            // up afresh.
            Assert.True(m_monitor.WaitFor(() => m_monitor.PaneOf(puId, channel) != null && m_monitor.PaneOf(puId, channel).IsPlaying), "no pane plays " + puId);
            return m_monitor.PaneOf(puId, channel);
        }

        // Talk with a device from its menu, and end it again; the node shows the talk.
        [Fact]
        public void TalkWithADeviceStartsAndEnds()
        {
            TreeNodeInType pu = (TreeNodeInType)Node("PU_0001");
            ChooseNode(pu);
            // The same handler starts the talk here and ends it on the second call, and the node's
            // image index tells the two states apart, 4 while talking and 3 after.
            MonitorFixture.Call(Review, "stripMenuItemSpeakCtrl_Click", null, EventArgs.Empty);
            Assert.True(m_monitor.WaitFor(() => m_monitor.GlobalParam.garnemexDialog.SpeakDialog != null), "no talk dialog");
            Assert.Equal(4, pu.ImageIndex);
            // m_currentNode is set again before the second call, so the toggle acts on PU_0001
            // even if the first call changed the current node.
            ChooseNode(pu);
            MonitorFixture.Call(Review, "stripMenuItemSpeakCtrl_Click", null, EventArgs.Empty);
            Assert.True(m_monitor.WaitFor(() => m_monitor.GlobalParam.garnemexDialog.SpeakDialog == null && pu.ImageIndex == 3), "talk not ended");
        }

        // The pane chosen in the grid drives the PTZ page, which lists the device's presets; its AUX page switches
        // the device's auxiliary outputs (PTZ command 22, kept in the server's operation log).
        [Fact]
        public void SelectedPaneShowsTheDevicesPresets()
        {
            VideoDialog pane = Open("PU_0001", 0);
            try
            {
                // Selecting the pane is what binds the PTZ page to PU_0001 channel 0; the presets
                // are fetched only when the combo box is clicked, and the handler is called with
                // null event arguments.
                m_monitor.GlobalParam.monitors.SelectedDlg = pane;
                ComboBox presets = MonitorFixture.Field<ComboBox>(Review, "comboBoxPTZPresetPoint");
                MonitorFixture.Call(Review, "comboBoxPTZPresetPoint_MouseClick", presets, null);
                Assert.True(m_monitor.WaitFor(() => presets.Items.Contains("Gate") && presets.Items.Contains("Parking")), "presets: " + string.Join("|", presets.Items.Cast<object>()));
                Assert.True(presets.Enabled);
                TabControl ptzTabs = MonitorFixture.Field<TabControl>(Review, "tabControlVideoReview");
                ptzTabs.SelectedTab = MonitorFixture.Field<TabPage>(Review, "tabPage_AUX");
                m_monitor.Pump(100);
                MonitorFixture.Field<Button>(Review, "button_AUX0_Start").PerformClick();
                // The PTZ tabs go back to the first page right after the click, so the log is
                // checked and the test ends with the usual page shown.
                ptzTabs.SelectedIndex = 0;
                // Each section is a block of key=value lines ended by "\n"; the trailing "\n" in
                // the match rejects longer values, e.g. a target "PU_00012" does not count as
                // "PU_0001".
                Assert.True(m_monitor.WaitFor(() => m_monitor.StandInSections("GARNEMEX_Search_OperateLog ").Any(log => log.Contains("szTargetID=PU_0001\n")
                    && log.Contains("szDescription=PTZ 22\n"))), "no AUX command");
                // With no pane selected the preset list must become disabled, which also shows
                // that its enabled state follows the selection.
                m_monitor.GlobalParam.monitors.SelectedDlg = null;
                Assert.False(presets.Enabled);
            }
            finally
            {
                // The pane is closed even after a failed assertion, so no channel keeps playing
                // into later tests.
                m_monitor.GlobalParam.monitors.close(pane);
            }
        }

        // A direction button of the PTZ page held and let go moves the selected pane's camera at the page's speed and stops it
        // (kept in the server's operation log).
        [Fact]
        public void DirectionButtonMovesTheCameraAtTheChosenSpeed()
        {
            VideoDialog pane = Open("PU_0001", 0);
            try
            {
                m_monitor.GlobalParam.monitors.SelectedDlg = pane;
                SelraRix.CameraMoveCtrl ptz = MonitorFixture.Field<SelraRix.CameraMoveCtrl>(Review, "m_cameraMoveCtrl");
                // Speed 3 set here must reappear in both logged descriptions below.
                MonitorFixture.Field<TrackBar>(ptz, "trackBarPTZSpeed").Value = 3;
                Button up = MonitorFixture.Field<Button>(MonitorFixture.Field<SelraRix.PTZControl>(ptz, "m_ptzControl"), "buttonUp");
                // A button inside a disabled parent takes no input, so the parent's state is
                // checked as well as the button's.
                Assert.True(up.Enabled && up.Parent.Enabled);
                // OnMouseDown and OnMouseUp are protected, so they are called through
                // MonitorFixture.Call; holding and letting go is carried by these two events,
                // which PerformClick would not raise.
                MonitorFixture.Call(up, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                MonitorFixture.Call(up, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Func<string, bool> logged = text => m_monitor.StandInSections("GARNEMEX_Search_OperateLog ").Any(log => log.Contains("szTargetID=PU_0001\n")
                    && log.Contains("szDescription=" + text + "\n"));
                // Both entries are required; because of the trailing "\n", the stop entry "PTZ 0
                // speed 3 stop" does not also satisfy the match for "PTZ 0 speed 3".
                Assert.True(m_monitor.WaitFor(() => logged("PTZ 0 speed 3") && logged("PTZ 0 speed 3 stop")), "no move up at speed 3 and its stop");
            }
            finally
            {
                m_monitor.GlobalParam.monitors.SelectedDlg = null;
                m_monitor.GlobalParam.monitors.close(pane);
            }
        }

        // The cruise line chosen on the PTZ page starts on the selected pane's camera and stops again.
        [Fact]
        public void CruiseStartsAndStopsOnTheDevice()
        {
            TabControl tabs = MonitorFixture.Field<TabControl>(Review, "tabControlVideoReview");
            VideoDialog pane = Open("PU_0001", 0);
            try
            {
                m_monitor.GlobalParam.monitors.SelectedDlg = pane;
                tabs.SelectedTab = MonitorFixture.Field<TabPage>(Review, "PTZ_PresetCruise");
                // a click on the route list asks the device for its routes (at most every 20 s; an answer is kept 60 s)
                ComboBox cruises = MonitorFixture.Field<ComboBox>(Review, "comboBoxPTZCruiseRoute");
                Assert.True(m_monitor.WaitFor(() =>
                {
                    // The click handler runs on every poll, so a request held back by the interval
                    // in the comment above is sent again on a later poll; the 75000 ms limit
                    // allows for that interval.
                    MonitorFixture.Call(Review, "comboBoxPTZCruiseRoute_Click", cruises, EventArgs.Empty);
                    return cruises.Items.Contains("Perimeter");
                }, 75000), "cruises: " + string.Join("|", cruises.Items.Cast<object>()));
                cruises.SelectedItem = "Perimeter";
                Button cruise = MonitorFixture.Field<Button>(Review, "PTZ_PresetCruise_BeganToCruise");
                cruise.PerformClick();
                // The device's PTZ state must show cruise 1 active after the first click and -1
                // after the second; the button text taken between the two clicks must change, so
                // the same button toggles start and stop.
                Assert.True(m_monitor.WaitFor(() => m_monitor.StandInState("GARNEMEX_PUCFG_PTZAttr PU_0001/0").Contains("iActiveCruiseID=1\n")), "cruise not started");
                string started = cruise.Text;
                cruise.PerformClick();
                Assert.True(m_monitor.WaitFor(() => m_monitor.StandInState("GARNEMEX_PUCFG_PTZAttr PU_0001/0").Contains("iActiveCruiseID=-1\n")), "cruise not stopped");
                Assert.NotEqual(started, cruise.Text);
            }
            finally
            {
                m_monitor.GlobalParam.monitors.SelectedDlg = null;
                m_monitor.GlobalParam.monitors.close(pane);
                // The PTZ tab page is put back to the first one even when the cruise assertions
                // fail.
                tabs.SelectedIndex = 0;
            }
        }

        // Remote recording and remote snapshot on the device start and stop from the channel menu.
        [Fact]
        public void RemoteRecordAndSnapshotOnTheDevice()
        {
            // Nodes[0] is the first child of PU_0002, the channel the record and snapshot commands
            // act on.
            ChooseNode(Node("PU_0002").Nodes[0]);
            // One handler serves both menu items and is told start from stop by the sender passed
            // in, here the begin item and below the end item.
            MonitorFixture.Call(Review, "VideoReview_ChannelMenu_RemoteRecord_Click", MonitorFixture.Field<ToolStripMenuItem>(Review, "VideoReview_ChannelMenu_PuRecordBegin"), EventArgs.Empty);
            Assert.True(m_monitor.WaitFor(() => m_monitor.StandInState("GARNEMEX_PUCFG_RecordStatus PU_0002/0").Contains("bRecordVideo=1")), "recording not started");
            MonitorFixture.Call(Review, "VideoReview_ChannelMenu_RemoteRecord_Click", MonitorFixture.Field<ToolStripMenuItem>(Review, "VideoReview_ChannelMenu_PuRecordEnd"), EventArgs.Empty);
            Assert.True(m_monitor.WaitFor(() => !m_monitor.StandInState("GARNEMEX_PUCFG_RecordStatus PU_0002/0").Contains("bRecordVideo=1")), "recording not stopped");
            // Only the start of the snapshot is checked; it is not stopped again in this test.
            MonitorFixture.Call(Review, "toolStripMenuItemPuCaptureBegin_Click", null, EventArgs.Empty);
            Assert.True(m_monitor.WaitFor(() => m_monitor.StandInState("GARNEMEX_PUCFG_Snapshot PU_0002/0").Contains("bStart=1")), "snapshot not started");
        }
    
        // A device folder created on the server node is added to the tree and kept in the user's folder file; another
        // folder can't take its name.
        [Fact]
        public void DeviceFolderIsCreatedAndKept()
        {
            // Tree.Nodes[0] is the server node the folder is created under.
            TreeNode session = Tree.Nodes[0];
            ChooseNode(session);
            int before = m_monitor.GlobalParam.puGroup.PuFolderList.Count;
            MonitorFixture.Call(Review, "toolStripMenuItemCreatePuFolder_Click", null, EventArgs.Empty);
            Assert.Equal(before + 1, m_monitor.GlobalParam.puGroup.PuFolderList.Count);
            // The new folder is expected as the server node's first child; EndEdit(true) then
            // cancels the label edit, so it keeps its given name.
            TreeNodeInType folder = (TreeNodeInType)session.Nodes[0];
            Assert.Equal(TreeNodeInType.Type.PuFolder, folder.type);
            folder.EndEdit(true);
            // Single requires exactly one Pu_Group_*.xml file in MonitorDataLocation and throws if
            // there are none or several; the folder's Tag, its id, must appear in it.
            string file = System.IO.Directory.GetFiles(m_monitor.GlobalParam.localData.MonitorDataLocation, "Pu_Group_*.xml").Single();
            Assert.Contains(folder.Tag.ToString(), System.IO.File.ReadAllText(file));

            // another folder named as this one is refused with the message and keeps its name
            ChooseNode(session);
            MonitorFixture.Call(Review, "toolStripMenuItemCreatePuFolder_Click", null, EventArgs.Empty);
            TreeNodeInType other = session.Nodes.Cast<TreeNodeInType>().Single(n => n.type == TreeNodeInType.Type.PuFolder && n != folder);
            m_monitor.Messages.Clear();
            // Simulates renaming the second folder to the first folder's text by calling the
            // AfterLabelEdit handler directly with that label.
            NodeLabelEditEventArgs rename = new NodeLabelEditEventArgs(other, folder.Text);
            MonitorFixture.Call(Review, "treeViewVideo_AfterLabelEdit", Tree, rename);
            other.EndEdit(true);
            // The handler must cancel the edit and show the message; the model name read by the
            // node's Tag must still differ from the first folder's text.
            Assert.True(rename.CancelEdit);
            Assert.Contains(m_monitor.Messages, m => m.Contains("不可命名同名设备分组"));
            Assert.NotEqual(folder.Text, m_monitor.GlobalParam.puGroup.getPuFolderById((string)other.Tag).name);
        }

        // The Monitor's login reads the folders of the user logged in (not those read at its start, of the previous
        // login's user).
        [Fact]
        public void LoginReadsTheUsersFolders()
        {
            MonitorGlobalParam g = m_monitor.GlobalParam;
            // The folder file is named from the session name with ':' turned into '_' and the user
            // admin, e.g. a session "a:b" gives "Pu_Group_a_b_admin.xml".
            string file = g.localData.MonitorDataLocation + "\\Pu_Group_" + g.garnemexSession.DefaultSessionName.Replace(':', '_') + "_admin.xml";
            // The file's old content is kept, or null when there was none, so it can be put back
            // after the test.
            string kept = System.IO.File.Exists(file) ? System.IO.File.ReadAllText(file) : null;
            System.IO.File.WriteAllText(file, "<PuGroup><PuFolder name=\"Night\" id=\"n26\"><PuId>PU_0001</PuId></PuFolder></PuGroup>");
            // loginOk must read the file just written, so the folder id n26 appears in puGroup.
            m_monitor.MainForm.loginOk();
            // The result is taken before the file is restored, so the original file is back even
            // when the assertion at the end fails.
            bool read = g.puGroup.getPuFolderById("n26") != null;
            if (kept == null)
            {
                System.IO.File.Delete(file);
            }
            else
            {
                System.IO.File.WriteAllText(file, kept);
            }
            // A second loginOk reads the restored file again, so later tests see the user's real
            // folders.
            m_monitor.MainForm.loginOk();
            Assert.True(read);
        }

        // A view group keeps the channels playing in the grid and opens them again.
        [Fact]
        public void ViewGroupKeepsTheGridAndOpensItAgain()
        {
            VideoDialog pane = Open("PU_0002", 0);
            // The handler fills the group name and sets OK on the modal dialog instead of a user
            // doing so.
            m_monitor.DialogHandlers[typeof(FormCreateReviewGroup)] = form =>
            {
                MonitorFixture.Field<TextBox>(form, "textBoxName").Text = "Entrance";
                form.DialogResult = DialogResult.OK;
            };
            MonitorFixture.Call(Review, "buttonCreateReviewGroup_Click", null, EventArgs.Empty);
            m_monitor.Pump(300);
            // The group is found by its private name field; Single fails when no group, or more
            // than one, is named "Entrance".
            ReviewGroup.Group group = m_monitor.GlobalParam.reviewGroup.GroupList.Cast<ReviewGroup.Group>().Single(g => MonitorFixture.Field<string>(g, "name") == "Entrance");
            Assert.Contains(group.video.Cast<ReviewGroup.Group.Video>(), v => v.puId == "PU_0002" && v.channelNo == 0);
            m_monitor.GlobalParam.monitors.close(pane);
            Assert.True(m_monitor.WaitFor(() => m_monitor.PaneOf("PU_0002", 0) == null));
            // Setting the combo box Text picks the group the open button reopens; the pane must
            // then play PU_0002 channel 0 again.
            MonitorFixture.Field<ComboBox>(Review, "comboBoxReviewGroup").Text = "Entrance";
            MonitorFixture.Call(Review, "buttonReviewGroup_Click", null, EventArgs.Empty);
            Assert.True(m_monitor.WaitFor(() => m_monitor.PaneOf("PU_0002", 0) != null && m_monitor.PaneOf("PU_0002", 0).IsPlaying), "group not reopened");
            m_monitor.GlobalParam.monitors.close(m_monitor.PaneOf("PU_0002", 0));
        }

        // Deleting the user's last view group keeps the view groups of the other users in the file.
        [Fact]
        public void DeletingTheLastViewGroupKeepsTheOtherUsersGroups()
        {
            MonitorGlobalParam g = m_monitor.GlobalParam;
            string file = g.localData.MonitorDataLocation + "\\Review_Group.xml";
            string kept = System.IO.File.Exists(file) ? System.IO.File.ReadAllText(file) : null;
            string session = g.garnemexSession.DefaultSessionName;
            // Two sessions with the same server name but different users: only "Hall", stored for
            // the user logged in through config.LoginUsrName, may be listed.
            System.IO.File.WriteAllText(file, "<ReviewGroup>"
                + "<Session Name=\"" + session + "\" User=\"operator\"><Group Name=\"Night\" DivideType=\"0\"><Video PuId=\"PU_0001\" ChannelNo=\"0\" Position=\"0\" /></Group></Session>"
                + "<Session Name=\"" + session + "\" User=\"" + g.config.LoginUsrName + "\"><Group Name=\"Hall\" DivideType=\"0\"><Video PuId=\"PU_0002\" ChannelNo=\"0\" Position=\"0\" /></Group></Session>"
                + "</ReviewGroup>");
            ComboBox groups = MonitorFixture.Field<ComboBox>(Review, "comboBoxReviewGroup");
            try
            {
                MonitorFixture.Call(Review, "loadReviewGroupName");
                Assert.Equal(new[] { "Hall" }, groups.Items.Cast<string>());
                groups.SelectedIndex = 0;
                MonitorFixture.Call(Review, "buttonDelReviewGroup_Click", null, EventArgs.Empty);
                Assert.Empty(groups.Items);
                // Deleting the last own group must rewrite the file rather than remove it, keeping
                // the other user's "Night" group.
                Assert.True(System.IO.File.Exists(file), "the view group file is deleted");
                Assert.Contains("Night", System.IO.File.ReadAllText(file));
            }
            finally
            {
                if (kept == null)
                {
                    System.IO.File.Delete(file);
                }
                else
                {
                    System.IO.File.WriteAllText(file, kept);
                }
                // The in-memory session list filled from the test's file is cleared before the
                // names are loaded again after the file is restored.
                MonitorFixture.Field<System.Collections.ArrayList>(g.reviewGroup, "m_sessionList").Clear();
                MonitorFixture.Call(Review, "loadReviewGroupName");
            }
        }

        // With "循环" ticked, "轮巡" opens the view groups one after the other every interval and closes the grid when the
        // total time is over.
        [Fact]
        public void ViewGroupsCycleThroughTheGridForTheTotalTime()
        {
            TabControl tabs = MonitorFixture.Field<TabControl>(Review, "tabControlVideoReview");
            tabs.SelectedTab = MonitorFixture.Field<TabPage>(Review, "ViewGroup");
            ComboBox groups = MonitorFixture.Field<ComboBox>(Review, "comboBoxReviewGroup");
            Button cycle = MonitorFixture.Field<Button>(Review, "ViewGroup_CycleVideo");
            try
            {
                // Every existing view group is deleted first, so the combo box holds just the two
                // groups created below.
                while (groups.Items.Count > 0)
                {
                    groups.SelectedIndex = 0;
                    MonitorFixture.Call(Review, "buttonDelReviewGroup_Click", null, EventArgs.Empty);
                }
                foreach (string name in new[] { "Gate", "Rear" })
                {
                    // All panes are closed before each group is created, so "Gate" holds only
                    // PU_0001 channel 0 and "Rear" only PU_0002 channel 1.
                    m_monitor.GlobalParam.monitors.closeAll();
                    VideoDialog pane = name == "Gate" ? Open("PU_0001", 0) : Open("PU_0002", 1);
                    m_monitor.DialogHandlers[typeof(FormCreateReviewGroup)] = form =>
                    {
                        MonitorFixture.Field<TextBox>(form, "textBoxName").Text = name;
                        form.DialogResult = DialogResult.OK;
                    };
                    MonitorFixture.Call(Review, "buttonCreateReviewGroup_Click", null, EventArgs.Empty);
                    m_monitor.GlobalParam.monitors.close(pane);
                }
                Assert.Equal(2, groups.Items.Count);
                // Both channels must be closed before cycling starts, so each pane seen below
                // comes from the cycling itself.
                Assert.True(m_monitor.WaitFor(() => m_monitor.PaneOf("PU_0001", 0) == null && m_monitor.PaneOf("PU_0002", 1) == null));

                MonitorFixture.Field<CheckBox>(Review, "checkBoxIsCycle").Checked = true;
                // An interval of 5 s and a total of 10 s: "Gate" must show within 6 s, then "Rear"
                // within 8 s with "Gate" gone. After that the grid must be closed and the button
                // text changed within 8 s.
                MonitorFixture.Field<NumericUpDown>(Review, "numericUpDownCycleTime").Value = 5;
                MonitorFixture.Field<NumericUpDown>(Review, "numericUpDownTotalTime").Value = 10;
                cycle.PerformClick();
                string running = cycle.Text;
                Assert.True(m_monitor.WaitFor(() => m_monitor.PaneOf("PU_0001", 0) != null && m_monitor.PaneOf("PU_0001", 0).IsPlaying && m_monitor.PaneOf("PU_0002", 1) == null, 6000), "first group not shown");
                Assert.True(m_monitor.WaitFor(() => m_monitor.PaneOf("PU_0002", 1) != null && m_monitor.PaneOf("PU_0002", 1).IsPlaying && m_monitor.PaneOf("PU_0001", 0) == null, 8000), "second group not shown");
                Assert.True(m_monitor.WaitFor(() => m_monitor.PaneOf("PU_0002", 1) == null && cycle.Text != running, 8000), "cycling not ended after the total time");
            }
            finally
            {
                // In finally the cycle button is clicked once more when the private isPlay field
                // is false.
                if (MonitorFixture.Field<bool>(Review, "isPlay") == false)
                {
                    cycle.PerformClick();
                }
                // The check box and total time are reset, so later tests do not start a cycle with
                // these values.
                MonitorFixture.Field<CheckBox>(Review, "checkBoxIsCycle").Checked = false;
                MonitorFixture.Field<NumericUpDown>(Review, "numericUpDownTotalTime").Value = 0;
                tabs.SelectedIndex = 0;
            }
        }

        // The image settings of the chosen channel are read from the device and written back with Apply.
        [Fact]
        public void VideoImageSettingsAreReadAndApplied()
        {
            TreeNode channelNode = Node("PU_0001").Nodes.Cast<TreeNode>().First(n => n.Name == "0");
            // The channel node is selected in the tree before the pane opens; brightness becomes
            // enabled only once the image settings have been read.
            Tree.SelectedNode = channelNode;
            VideoDialog pane = Open("PU_0001", 0);
            try
            {
                m_monitor.GlobalParam.monitors.SelectedDlg = pane;
                TrackBar brightness = MonitorFixture.Field<TrackBar>(Review, "m_tb_lighteness");
                Assert.True(m_monitor.WaitFor(() => brightness.Enabled), "image settings not read");
                brightness.Value = 77;
                MonitorFixture.Call(Review, "btn_VideoParamApply_Click", null, EventArgs.Empty);
                // Apply must write brightness 77 to the device's video-in state; the state text is
                // given as the failure message.
                Assert.True(m_monitor.WaitFor(() => m_monitor.StandInState("GARNEMEX_PUCFG_VideoIn PU_0001/0").Contains("cBrightness=77")),
                    m_monitor.StandInState("GARNEMEX_PUCFG_VideoIn PU_0001/0"));
            }
            finally
            {
                m_monitor.GlobalParam.monitors.SelectedDlg = null;
                m_monitor.GlobalParam.monitors.close(pane);
            }
        }

        // The personnel list shows the users of the server's groups; a user logging in from a phone (user agent)
        // becomes a user-agent node (and goes when it logs out), and the user agents' broadcast reaches the phone.
        [Fact]
        public void PersonnelListShowsAUserAgentThatLogsIn()
        {
            TreeView people = Review.GetTreeViewPersonnalList();
            // Returns the first personnel node keyed by the user id, or null, so the lookup can be
            // polled.
            Func<string, PersonnalList.TreeNodePersonnal> user = id => people.Nodes.Find(id, true).Cast<PersonnalList.TreeNodePersonnal>().FirstOrDefault();
            Assert.True(m_monitor.WaitFor(() => user("operator") != null), "no user operator");
            // Before the phone logs in, operator is not a user-agent node.
            Assert.NotEqual(PersonnalList.TreeNodePersonnal.NodeType.UserAgent, user("operator").GetNodeType());

            // A second client logs in as operator with client id UA_07; the node must turn into an
            // online user-agent node whose DeviceID is that id.
            IntPtr phone = m_monitor.OtherClient("UA_07", "Phone", "operator", "operator");
            FormPropagandaUA broadcast = MonitorFixture.Field<FormPropagandaUA>(Review, "m_formPropagandaUA");
            try
            {
                Assert.True(m_monitor.WaitFor(() => user("operator").GetNodeType() == PersonnalList.TreeNodePersonnal.NodeType.UserAgent && user("operator").IsOnline),
                    "operator is " + user("operator").GetNodeType());
                Assert.Equal("UA_07", user("operator").DeviceID);

                // The phone's 开始传输 opens its video in a free pane, and again closes it
                people.SelectedNode = user("operator");
                // The same menu item toggles the phone's video: the first click opens it into a
                // pane, the second closes it, so the dialog node disappears.
                ToolStripMenuItem transfer = Review.GettoolStripMenuItemOpenDialog();
                Func<DialogNode> video = () => m_monitor.GlobalParam.dialogManager.FindDialogNodeByInfo(m_monitor.GlobalParam.garnemexSession.DefaultSessionName, "UA_07", 0);
                transfer.PerformClick();
                Assert.True(m_monitor.WaitFor(() => video() != null && video().GetBeginTrans() && ((VideoDialog)video().GetDialogParam().PlayControl).Used), "the phone's video is not opened");
                transfer.PerformClick();
                Assert.True(m_monitor.WaitFor(() => video() == null), "the phone's video is not closed");

                // The user agents' broadcast window lists the phone; ticked and started, the broadcast reaches it
                MonitorFixture.Call(Review, "toolStripMenuItemPropaganda_Click", null, EventArgs.Empty);
                // The string indexer finds an item by its Name key and gives null when none has
                // it, so NotNull shows the phone is listed.
                ListViewItem item = MonitorFixture.Field<ListView>(broadcast, "listViewUser").Items["UA_07"];
                Assert.NotNull(item);
                item.Checked = true;
                MonitorFixture.Field<Button>(broadcast, "buttonStart").PerformClick();
                // OnOpenPropagandaUADialog is called on each poll to refresh the list's status
                // column before it is read.
                Assert.True(m_monitor.WaitFor(() => { broadcast.OnOpenPropagandaUADialog(); return item.SubItems[1].Text == "广播中"; }), "no broadcast to the phone");
                MonitorFixture.Field<Button>(broadcast, "buttonStop").PerformClick();
                Assert.True(m_monitor.WaitFor(() => { broadcast.OnOpenPropagandaUADialog(); return item.SubItems[1].Text == ""; }), "broadcast not stopped");
                // The DialogParam for the operator node is fetched through the private
                // getDialogParam; no dialog node holding it means the broadcast has really ended,
                // not just the label.
                Assert.True(m_monitor.WaitFor(() => m_monitor.GlobalParam.dialogManager.FindDialogNodeWithData(
                    MonitorFixture.Call(broadcast, "getDialogParam", user("operator")) as DialogParam) == null), "broadcast not ended");

                // the phone logging out leaves no online user-agent node
                m_monitor.Logout(phone);
                // Cleared after logging out, so finally does not log the phone out a second time.
                phone = IntPtr.Zero;
                Assert.True(m_monitor.WaitFor(() => !people.Nodes.Find("operator", true).Cast<PersonnalList.TreeNodePersonnal>().Any(n => n.DeviceID == "UA_07" && n.IsOnline)),
                    "the phone is still listed");
            }
            finally
            {
                broadcast.Hide();
                if (phone != IntPtr.Zero)
                {
                    m_monitor.Logout(phone);
                }
            }
        }

        // The server's device groups tab shows the groups defined on the server with their devices; back on the
        // local tab, the search box and the load bar are still there.
        [Fact]
        public void ServerDeviceGroupsShowTheirDevices()
        {
            TabControl tabs = MonitorFixture.Field<TabControl>(Review, "tabControlPuList");
            try
            {
                tabs.SelectedTab = MonitorFixture.Field<TabPage>(Review, "RemotePuGroup");
                // After switching to RemotePuGroup, the tree's server node must hold a RemoteGroup
                // node whose text contains "North gate", and the first such group must contain
                // PU_0001.
                Assert.True(m_monitor.WaitFor(() => Tree.Nodes.Count > 0 && Tree.Nodes[0].Nodes.Cast<TreeNodeInType>().Any(n => n.type == TreeNodeInType.Type.RemoteGroup && n.Text.Contains("North gate"))),
                    "no group North gate");
                TreeNodeInType group = Tree.Nodes[0].Nodes.Cast<TreeNodeInType>().First(n => n.type == TreeNodeInType.Type.RemoteGroup);
                Assert.Contains(group.Nodes.Cast<TreeNodeInType>(), n => n.Name == "PU_0001");
            }
            finally
            {
                tabs.SelectedTab = MonitorFixture.Field<TabPage>(Review, "LocalGroup");
                m_monitor.Pump(300);
            }
            // FindForm returns null for a control taken out of the window, so both checks fail if
            // switching tabs left the search box or load bar detached from the main form.
            Assert.Same(m_monitor.MainForm, MonitorFixture.Field<Control>(Review, "m_findTreeNode").FindForm());
            Assert.Same(m_monitor.MainForm, MonitorFixture.Field<Control>(Review, "loadPuListControl").FindForm());
        }

        // Sound-only recording on the device and on the recorder starts and stops from the channel menu.
        [Fact]
        public void SoundOnlyRecordingOnTheDeviceAndTheRecorder()
        {
            ChooseNode(Node("PU_0002").Nodes.Cast<TreeNode>().First(n => n.Name == "0"));
            // Start and stop go through one handler, chosen by the menu item passed as sender; the
            // device's manual record state must show iFileType=8 together with bStart=1.
            MonitorFixture.Call(Review, "tsmiPuSoundRecord_Click", MonitorFixture.Field<ToolStripMenuItem>(Review, "tsmiPuSoundRecordBegin"), EventArgs.Empty);
            Assert.True(m_monitor.WaitFor(() => m_monitor.StandInState("GARNEMEX_PUCFG_ManualRecord PU_0002/0").Contains("iFileType=8")
                && m_monitor.StandInState("GARNEMEX_PUCFG_ManualRecord PU_0002/0").Contains("bStart=1")), m_monitor.StandInState("GARNEMEX_PUCFG_ManualRecord PU_0002/0"));
            MonitorFixture.Call(Review, "tsmiPuSoundRecord_Click", MonitorFixture.Field<ToolStripMenuItem>(Review, "tsmiPuSoundRecordEnd"), EventArgs.Empty);
            Assert.True(m_monitor.WaitFor(() => !m_monitor.StandInState("GARNEMEX_PUCFG_ManualRecord PU_0002/0").Contains("bStart=1")), "device sound recording not stopped");
            // The recorder's command is checked in its own NRUCFG state, which must show
            // iMediaDir=8 together with bStart=1, and lose bStart=1 after the end item.
            MonitorFixture.Call(Review, "VideoReview_ChannelMenu_RemoteSoundRecord_Click", MonitorFixture.Field<ToolStripMenuItem>(Review, "VideoReview_ChannelMenu_BvSoundRecordBegin"), EventArgs.Empty);
            Assert.True(m_monitor.WaitFor(() => m_monitor.StandInState("GARNEMEX_NRUCFG_ManualRecord PU_0002/0").Contains("iMediaDir=8")
                && m_monitor.StandInState("GARNEMEX_NRUCFG_ManualRecord PU_0002/0").Contains("bStart=1")), m_monitor.StandInState("GARNEMEX_NRUCFG_ManualRecord PU_0002/0"));
            MonitorFixture.Call(Review, "VideoReview_ChannelMenu_RemoteSoundRecord_Click", MonitorFixture.Field<ToolStripMenuItem>(Review, "VideoReview_ChannelMenu_BvSoundRecordEnd"), EventArgs.Empty);
            Assert.True(m_monitor.WaitFor(() => !m_monitor.StandInState("GARNEMEX_NRUCFG_ManualRecord PU_0002/0").Contains("bStart=1")), "recorder sound recording not stopped");
        }

        // A pane playing a device with a mobile network shows the network's kind and signal level.
        [Fact]
        public void PaneShowsTheDevicesSignalLevel()
        {
            VideoDialog pane = Open("PU_0002", 0);
            try
            {
                Label signal = MonitorFixture.Field<Label>(pane, "labelSignal");
                // PU_0002's signal label must start with "GPRS " followed by its level.
                Assert.True(m_monitor.WaitFor(() => signal.Text.StartsWith("GPRS ")), "signal: " + signal.Text);
            }
            finally
            {
                m_monitor.GlobalParam.monitors.close(pane);
            }
        }

        // The broadcast window opened from a device's menu lists the device; its start button opens the broadcast,
        // closing the window ends it.
        [Fact]
        public void BroadcastToADeviceStartsAndEndsWithItsWindow()
        {
            ChooseNode(Node("PU_0001"));
            // The handler opens the broadcast window kept in the private propagandaInstance field;
            // the device list shows each device's id in SubItems[2].
            MonitorFixture.Call(Review, "stripMenuItemPropagandaCtr", null, EventArgs.Empty);
            Form window = MonitorFixture.Field<Form>(Review, "propagandaInstance");
            Assert.True(window.Visible);
            ListView ready = MonitorFixture.Field<ListView>(window, "listViewPropagandaPu");
            Assert.Contains(ready.Items.Cast<ListViewItem>(), item => item.SubItems[2].Text == "PU_0001");
            CuSession.Pu pu = m_monitor.GlobalParam.garnemexSession.getPu(m_monitor.GlobalParam.garnemexSession.DefaultSessionName, "PU_0001");
            MonitorFixture.Field<Button>(window, "btn_StartPropaganda").PerformClick();
            // The start button must give the device's Pu object a broadcast dialog and set
            // beginPropaganda; closing the window must clear the dialog again.
            Assert.True(m_monitor.WaitFor(() => pu.m_propagandaDialog != null && pu.beginPropaganda), "no broadcast");
            window.Close();
            Assert.False(window.Visible);
            Assert.True(m_monitor.WaitFor(() => pu.m_propagandaDialog == null), "broadcast not ended");
        }

        /// <summary>
        /// Renames the warehouse camera on the server from the Manager's own session, as its device page does (the other
        /// values as the server has them).
        /// </summary>
        private void RenameWarehouse(IntPtr manager, string name)
        {
            // Every field of the device info is filled, not only the name, so that saving it keeps
            // the server's other values.
            GARNEMEX_PUCFG_DeviceInfo info = new GARNEMEX_PUCFG_DeviceInfo();
            info.szID = "PU_0003";
            info.szName = name;
            info.szManufacturer = "SelraRix stand-in";
            info.szProductName = "IPC-100";
            info.szSoftwareVersion = "2.0.7";
            // The array is given explicitly rather than left null before the structure is
            // marshalled.
            info.iLanguage = new int[4];
            info.iLatitude = 230000000;
            info.iLongitude = 1132600000;
            info.iChannelCount = 1;
            info.iVideoInCount = 1;
            info.iAudioInCount = 1;
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_PUCFG_DeviceInfo)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(info, ptr, false);
            // The device id is passed as UTF-8 bytes, and the set call must succeed on the
            // Manager's session.
            Assert.True(BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuSetPuDeviceInfo(m_monitor.GlobalParam.garnemexSdkHandle,
                manager, System.Text.Encoding.UTF8.GetBytes("PU_0003"), ptr)));
            m_monitor.Pump(300);
        }

        // A device renamed on the server shows its new name in the tree after "刷新通道" of its menu.
        [Fact]
        public void RefreshOfADeviceShowsItsNameFromTheServer()
        {
            // The Manager's separate session makes the change on the server, so the Monitor learns
            // of it only through the refresh below.
            IntPtr manager = m_monitor.OtherClient("CU_02", "CU_Manager", "admin", "admin");
            RenameWarehouse(manager, "Warehouse east");
            try
            {
                // Before the refresh the node still shows the old name, so the new name seen
                // afterwards comes from the refresh and not from an automatic update.
                Assert.StartsWith("Warehouse[", Node("PU_0003").Text);
                ChooseNode(Node("PU_0003"));
                MonitorFixture.Call(Review, "toolStripMenuItemGetPuChannelInfo_Click", null, EventArgs.Empty);
                Assert.True(m_monitor.WaitFor(() => Node("PU_0003").Text.StartsWith("Warehouse east[")), Node("PU_0003").Text);
            }
            finally
            {
                // The old name is put back, the Manager logged out and the node refreshed; the
                // final wait is not asserted.
                RenameWarehouse(manager, "Warehouse");
                m_monitor.Logout(manager);
                ChooseNode(Node("PU_0003"));
                MonitorFixture.Call(Review, "toolStripMenuItemGetPuChannelInfo_Click", null, EventArgs.Empty);
                m_monitor.WaitFor(() => Node("PU_0003").Text.StartsWith("Warehouse["));
            }
        }

        // A click on a device lists its alarm outputs on the alarm-output tab; choosing "通" for one in the list's
        // in-place combo box sets that output on the device.
        [Fact]
        public void AlarmOutputsAreListedAndSetOnTheDevice()
        {
            TabControl tabs = MonitorFixture.Field<TabControl>(Review, "tabControlVideoReview");
            tabs.SelectedTab = MonitorFixture.Field<TabPage>(Review, "tabPageAlertOutSet");
            try
            {
                TreeNode pu = Node("PU_0001");
                Tree.SelectedNode = pu;
                // The node click handler is called with a point just inside the node's bounds, as
                // a real click would give, which loads the device's alarm outputs.
                MonitorFixture.Call(Review, "treeViewVideo_NodeMouseClick", Tree, new TreeNodeMouseClickEventArgs(pu, MouseButtons.Left, 1, pu.Bounds.X + 2, pu.Bounds.Y + 2));
                ListView outputs = MonitorFixture.Field<ListView>(Review, "alertOutListViewAlert");
                // PU_0001 must list exactly two outputs; output 0 is found by SubItems[2], with
                // its status in SubItems[1] and its name in SubItems[3].
                Assert.True(m_monitor.WaitFor(() => outputs.Items.Count == 2), "outputs: " + outputs.Items.Count);
                ListViewItem first = outputs.Items.Cast<ListViewItem>().Single(i => i.SubItems[2].Text == "0");
                Assert.Equal("断", first.SubItems[1].Text);
                Assert.Equal("Siren off", first.SubItems[3].Text);

                first.Selected = true;
                System.Drawing.Rectangle row = first.Bounds;
                // A point just past the first column's width, at the middle of the row, falls on
                // the status column, where mouse-up shows the in-place combo box.
                MonitorFixture.Call(Review, "alertOutListViewAlert_MouseUp", outputs,
                    new MouseEventArgs(MouseButtons.Left, 1, outputs.Columns[0].Width + 5, row.Y + row.Height / 2, 0));
                ComboBox status = MonitorFixture.Field<ComboBox>(Review, "comboBoxAlertOut");
                Assert.True(status.Visible);
                // Index 0 is chosen for the output; the device state must then hold "Siren on"
                // without iStatus=1, and the row's status column must read "通".
                status.SelectedIndex = 0;
                Assert.True(m_monitor.WaitFor(() => m_monitor.StandInState("GARNEMEX_PUCFG_AlertOut PU_0001/0").Contains("Siren on")
                    && !m_monitor.StandInState("GARNEMEX_PUCFG_AlertOut PU_0001/0").Contains("iStatus=1")), m_monitor.StandInState("GARNEMEX_PUCFG_AlertOut PU_0001/0"));
                Assert.Equal("通", first.SubItems[1].Text);
            }
            finally
            {
                // The tab page is put back to the first one even when an assertion fails.
                tabs.SelectedIndex = 0;
            }
        }
}
}
