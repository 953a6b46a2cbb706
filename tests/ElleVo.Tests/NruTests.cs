/*
 * Drives the recorder section of the shared manager through its private fields and click handlers,
 * reached by reflection, and checks both what the pages show and what the server's state file
 * holds after each apply. Each test first selects the recorder button and waits, because the tree
 * is filled by answers that arrive through the message loop, which WaitFor pumps. Stored schedules
 * are read back by cutting their section out of server.ini under DataDir. All tests share one
 * fixture and one server state, so a schedule left in place by one test is still listed for the
 * others.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ElleVo;
using ElleVo.CustomControls;
using ElleVo.NRUManager;
using SelraRix;
using Xunit;

namespace ElleVo.Tests
{
    /// <summary>
    /// Recorders: the NRU section lists the server's recorders with their storage schedules and shows them.
    /// </summary>
    [Collection("Manager")]
    public class NruTests
    {
        /// <summary>
        /// Shared by every test of the "Manager" collection: its pages, messages and server state
        /// carry over from test to test.
        /// </summary>
        private readonly ManagerFixture m_manager;
        /// <summary>
        /// The recorder tree page of the global page; the tests call its toolbar handlers directly.
        /// </summary>
        private readonly NRUManageLeftSetting m_nruLeft;

        public NruTests(ManagerFixture manager)
        {
            m_manager = manager;
            m_nruLeft = manager.GlobalParam.globalPage.nruLeft;
        }

        /// <summary>
        /// Read by reflection on each access, so it always returns the field's current tree.
        /// </summary>
        private TreeView Tree
        {
            get { return ManagerFixture.Field<TreeView>(m_nruLeft, "treeViewNru"); }
        }

        // The recorder and its schedule are listed; the recorder page shows what the list says, the
        // schedule page the schedule read from the server, a partly held device partly ticked.
        [Fact]
        public void RecorderAndScheduleAreShown()
        {
            m_manager.MainPage.SelectButton(ElleVo.SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_NRU);
            // The tree fills asynchronously; waiting for the schedule child as well as the
            // recorder makes sure the schedules have been listed too.
            Assert.True(m_manager.WaitFor(() => Tree.Nodes.ContainsKey("NRU_0001") && Tree.Nodes["NRU_0001"].Nodes.ContainsKey("Working hours")), "recorder tree");
            Assert.Equal("Recorder 1", Tree.Nodes["NRU_0001"].Text);

            // Selecting a node runs the tree's selection handling, which puts the matching page
            // into the main panel; the next assert checks that swap.
            Tree.SelectedNode = Tree.Nodes["NRU_0001"];
            NRU_Conf_Nru_Info info = m_manager.GlobalParam.globalPage.nruInfo;
            Assert.True(m_manager.GlobalParam.globalPage.panelMainPage.Controls.Contains(info));
            ListView rows = ManagerFixture.Field<ListView>(info, "listViewInfo");
            // The row keyed "ID" holds the recorder's id in its second column.
            Assert.Equal("NRU_0001", rows.Items["ID"].SubItems[1].Text);

            Tree.SelectedNode = Tree.Nodes["NRU_0001"].Nodes["Working hours"];
            Nru_Conf_Schedule_Info page = m_manager.GlobalParam.globalPage.nruScheduleInfo;
            Assert.True(m_manager.GlobalParam.globalPage.panelMainPage.Controls.Contains(page));
            NRU_Schedule_Conf editor = ManagerFixture.Field<NRU_Schedule_Conf>(page, "nruScheduleConf");
            // The editor is filled from the server's answer, so its name is awaited before
            // anything else on it is read.
            Assert.True(m_manager.WaitFor(() => ManagerFixture.Field<TextBox>(editor, "textBoxName").Text == "Working hours"), "schedule page");
            DateTimePicker start = ManagerFixture.Field<DateTimePicker>(editor, "dateTimePickerStartTime");
            // Waits separately for the start date to carry the stored year; the failure message
            // shows the value the picker held.
            Assert.True(m_manager.WaitFor(() => start.Value.Year == 2024), "schedule start read from the server: " + start.Value);
            Assert.False(ManagerFixture.Field<CheckBox>(editor, "checkBoxStartTime").Checked);
            Assert.False(ManagerFixture.Field<CheckBox>(editor, "checkBoxEndTime").Checked);
            TreeView pus = ManagerFixture.Field<TreeView>(editor, "treeViewPuList");
            // Find with false searches only the top-level device nodes; indexing [0] throws if
            // PU_0001 is not listed.
            TreeNode gate = pus.Nodes.Find("PU_0001", false)[0];
            // Each channel's tag and state are gathered only to explain a failure.
            string states = "";
            foreach (TreeNode ch in gate.Nodes)
            {
                states += ch.Tag + ":" + ((ElleVo.CustomControls.TriStateTreeNode)ch).CheckState + " ";
            }
            Assert.True(((ElleVo.CustomControls.TriStateTreeNode)gate.Nodes[0]).CheckState == CheckState.Checked, "recorded channel of PU_0001: " + states);

            // PU_0001 holds one of its two channels: its box is drawn otherwise than an unticked one
            gate.Collapse();
            // Renders the whole device tree into a bitmap, so the partly ticked box can be
            // compared by pixels with an unticked one.
            Func<System.Drawing.Bitmap> draw = () =>
            {
                System.Drawing.Bitmap b = new System.Drawing.Bitmap(pus.Width, pus.Height);
                pus.DrawToBitmap(b, new System.Drawing.Rectangle(0, 0, b.Width, b.Height));
                return b;
            };
            System.Drawing.Bitmap partly = draw();
            ((TriStateTreeView)pus).SetNodeState((TriStateTreeNode)gate, false, false);
            // Drawn again after the device node is set unticked, the only change between the two
            // images.
            System.Drawing.Bitmap none = draw();
            // Passes if any pixel differs; index i walks the image row by row, e.g. with width
            // 200, i = 450 gives pixel (50, 2).
            Assert.Contains(Enumerable.Range(0, none.Width * none.Height), i => partly.GetPixel(i % none.Width, i / none.Width) != none.GetPixel(i % none.Width, i / none.Width));
        }

        /// <summary>
        /// Returns the schedule's section of the server's state file, from its header up to the
        /// next header, or null when no such section exists.
        /// </summary>
        private string serverSchedule(string name)
        {
            string state = System.IO.File.ReadAllText(System.IO.Path.Combine(m_manager.DataDir, "ManagedLayer", "server.ini"));
            int section = state.IndexOf("[GARNEMEX_NRUCFG_Storage_Schedule NRU_0001/" + name + "]");
            if (section < 0)
            {
                return null;
            }
            // Searching from one past the header's start skips the section's own bracket; with no
            // later section the rest of the file is taken.
            int next = state.IndexOf("\n[", section + 1);
            return next < 0 ? state.Substring(section) : state.Substring(section, next - section);
        }

        /// <summary>
        /// Ticks every channel of the device whose tag equals channel; the tags must be boxed ints,
        /// or the cast throws.
        /// </summary>
        private static void tick(TriStateTreeView devices, string puId, int channel)
        {
            foreach (TreeNode node in devices.Nodes.Find(puId, false)[0].Nodes)
            {
                if ((int)node.Tag == channel)
                {
                    devices.SetNodeState((TriStateTreeNode)node, true, false);
                }
            }
        }

        /// <summary>
        /// Leaves the recorder selected, with the rest of the tree as earlier tests left it.
        /// </summary>
        private void selectRecorder()
        {
            m_manager.MainPage.SelectButton(ElleVo.SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_NRU);
            Assert.True(m_manager.WaitFor(() => Tree.Nodes.ContainsKey("NRU_0001")), "recorder tree");
            Tree.SelectedNode = Tree.Nodes["NRU_0001"];
        }

        // A recording schedule made on the new-schedule page (blank after a schedule was shown) is sent to the
        // recorder and listed; its page shows it again, a change is sent and kept; deleted after the confirmation it
        // leaves the list and the recorder. An empty or taken name gets the page's message.
        [Fact]
        public void RecordingScheduleIsAddedChangedAndDeleted()
        {
            selectRecorder();
            Nru_Conf_Schedule_Info page = m_manager.GlobalParam.globalPage.nruScheduleInfo;
            // shown after a schedule, the new-schedule page is blank
            Tree.SelectedNode = Tree.Nodes["NRU_0001"].Nodes["Working hours"];
            // The stored schedule must be on the page first, so the new-schedule page that follows
            // is checked for being blank after showing one.
            Assert.True(m_manager.WaitFor(() => ManagerFixture.Field<DateTimePicker>(ManagerFixture.Field<NRU_Schedule_Conf>(page, "nruScheduleConf"), "dateTimePickerStartTime").Value.Year == 2024), "schedule shown");
            // Handlers are called as a click would call them, with a null sender and empty
            // arguments.
            ManagerFixture.Call(m_nruLeft, "toolStripButtonAddSchedule_Click", null, EventArgs.Empty);
            // Read after the add handler has run, so the editor the page now holds is the one
            // used.
            NRU_Schedule_Conf editor = ManagerFixture.Field<NRU_Schedule_Conf>(page, "nruScheduleConf");
            TextBox name = ManagerFixture.Field<TextBox>(editor, "textBoxName");
            TriStateTreeView devices = ManagerFixture.Field<TriStateTreeView>(editor, "treeViewPuList");
            // The page's apply handler reports refusals in message boxes, which the fixture closes
            // and records in Messages.
            Action apply = () => ManagerFixture.Call(page, "buttonApply_Click", null, EventArgs.Empty);
            Assert.Equal("", name.Text);
            Assert.True(ManagerFixture.Field<CheckBox>(editor, "checkBoxStartTime").Checked);
            Assert.True(m_manager.GlobalParam.globalPage.panelMainPage.Controls.Contains(page));
            tick(devices, "PU_0002", 0);
            // Cleared so that only the messages of the next applies are checked.
            m_manager.Messages.Clear();
            name.Text = "";
            apply();
            Assert.Contains(m_manager.Messages, m => m.Contains("名字不能为空"));
            // A name already listed under the recorder is refused in turn.
            name.Text = "Working hours";
            apply();
            Assert.Contains(m_manager.Messages, m => m.Contains("不能与当前存储计划重名"));

            name.Text = "Night";
            apply();
            // The list is updated from the server's reply, hence the wait.
            Assert.True(m_manager.WaitFor(() => Tree.Nodes["NRU_0001"].Nodes.ContainsKey("Night")), "new schedule listed");
            // The ticked device is stored as the schedule's first device.
            Assert.Contains("pStoragePU[0].szID=PU_0002", serverSchedule("Night"));

            // its page again: the ticked channel is shown; one more is sent
            Tree.SelectedNode = Tree.Nodes["NRU_0001"].Nodes["Night"];
            Assert.True(m_manager.WaitFor(() => name.Text == "Night" && ((TriStateTreeNode)devices.Nodes.Find("PU_0002", false)[0].Nodes[0]).CheckState == CheckState.Checked), "schedule page");
            // An existing schedule's name can't be edited.
            Assert.False(name.Enabled);
            tick(devices, "PU_0001", 0);
            apply();
            // With a second device ticked, the stored device count rises to 2.
            Assert.True(m_manager.WaitFor(() => serverSchedule("Night").Contains("iPUCount=2")), "changed schedule kept: " + serverSchedule("Night"));

            // Deleting asks for confirmation in a WinMsgBox; this handler presses OK, and the
            // fixture removes it after its one use.
            m_manager.DialogHandlers[typeof(WinMsgBox)] = box => ManagerFixture.Field<Button>(box, "buttonOK").PerformClick();
            ManagerFixture.Call(m_nruLeft, "toolStripButtonDelSchedule_Click", null, EventArgs.Empty);
            Assert.True(m_manager.WaitFor(() => !Tree.Nodes["NRU_0001"].Nodes.ContainsKey("Night")), "deleted schedule left the list");
            // Null means the section is gone from the server's file.
            Assert.Null(serverSchedule("Night"));
            // The schedule not deleted is still listed.
            Assert.True(Tree.Nodes["NRU_0001"].Nodes.ContainsKey("Working hours"));
        }

        // A download schedule made on its page is stored under the DOWN_ prefix, with its file types and network,
        // and shown as stored without the prefix; a name with an underscore gets the page's message.
        [Fact]
        public void DownloadScheduleIsAdded()
        {
            selectRecorder();
            Nru_Conf_Schedule_Info page = m_manager.GlobalParam.globalPage.nruScheduleInfo;
            // The download editor lives in its own field of the same page, next to the recording
            // editor.
            ManagerFixture.Call(m_nruLeft, "toolStripButtonAddDownload_Click", null, EventArgs.Empty);
            NRU_Conf_AddDownloadSchedule editor = ManagerFixture.Field<NRU_Conf_AddDownloadSchedule>(page, "nruDownloadConf");
            Assert.True(page.Controls.Contains(editor));
            TextBox name = ManagerFixture.Field<TextBox>(editor, "textBox_DownloadName");
            TriStateTreeView devices = ManagerFixture.Field<TriStateTreeView>(editor, "treeViewPuList");
            // Channel 1 of PU_0002, found again below as the stored channel index 1.
            tick(devices, "PU_0002", 1);
            name.Text = "car_files";
            m_manager.Messages.Clear();
            // The name with an underscore is refused, and nothing is sent.
            ManagerFixture.Call(page, "buttonApply_Click", null, EventArgs.Empty);
            Assert.Contains(m_manager.Messages, m => m.Contains("名称不能有下划线"));

            name.Text = "carfiles";
            // records and pictures, over Ethernet only
            ManagerFixture.Field<CheckBox>(editor, "checkBox_DownloadPicture").Checked = true;
            ManagerFixture.Field<CheckBox>(editor, "checkBoxDTEthernet").Checked = true;
            ManagerFixture.Call(page, "buttonApply_Click", null, EventArgs.Empty);
            // In the tree the stored name carries the DOWN_ prefix.
            Assert.True(m_manager.WaitFor(() => Tree.Nodes["NRU_0001"].Nodes.ContainsKey("DOWN_carfiles")), "download schedule listed");
            string kept = serverSchedule("DOWN_carfiles");
            Assert.Contains("pStoragePU[0].szID=PU_0002", kept);
            Assert.Contains("pStoragePU[0].pChannel[0].iChannelIndex=1", kept);
            // The stored values the test expects for the ticked file types and network.
            Assert.Contains("pStoragePU[0].pChannel[0].iDownFileType=3", kept);
            Assert.Contains("pStoragePU[0].pChannel[0].iNetThrough=2", kept);

            // its page shows it with the name fixed; a new one starts empty
            Tree.SelectedNode = Tree.Nodes["NRU_0001"].Nodes["DOWN_carfiles"];
            // The page shows the name without the prefix and read-only.
            Assert.True(m_manager.WaitFor(() => page.Controls.Contains(editor) && name.Text == "carfiles" && name.ReadOnly), "download schedule page: " + name.Text);
            Func<string, bool> ticked = box => ManagerFixture.Field<CheckBox>(editor, box).Checked;
            Assert.True(ticked("checkBox_DownloadRecord") && ticked("checkBox_DownloadPicture") && ticked("checkBoxDTEthernet"));
            Assert.False(ticked("checkBox_DownloadAudio") || ticked("checkBoxDTWifi") || ticked("checkBoxDTRadio"));
            // A second add must give a blank, editable name, so the editor field is fetched anew.
            ManagerFixture.Call(m_nruLeft, "toolStripButtonAddDownload_Click", null, EventArgs.Empty);
            name = ManagerFixture.Field<TextBox>(ManagerFixture.Field<NRU_Conf_AddDownloadSchedule>(page, "nruDownloadConf"), "textBox_DownloadName");
            Assert.Equal("", name.Text);
            Assert.False(name.ReadOnly);
        }
    }
}
