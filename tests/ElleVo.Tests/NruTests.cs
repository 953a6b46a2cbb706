using System;
using System.Windows.Forms;
using ElleVo;
using ElleVo.NRUManager;
using SelraRix;
using Xunit;

namespace ElleVo.Tests
{
    /// <summary>
    /// Recorders (issue 9): the NRU section lists the server's recorders with their storage schedules and shows them.
    /// </summary>
    [Collection("Manager")]
    public class NruTests
    {
        private readonly ManagerFixture m_manager;
        private readonly NRUManageLeftSetting m_nruLeft;

        public NruTests(ManagerFixture manager)
        {
            m_manager = manager;
            m_nruLeft = manager.GlobalParam.globalPage.nruLeft;
        }

        private TreeView Tree
        {
            get { return ManagerFixture.Field<TreeView>(m_nruLeft, "treeViewNru"); }
        }

        // Jobs 36 and 38: the recorder and its schedule are listed; the recorder page shows what the list says, the
        // schedule page the schedule read from the server.
        [Fact]
        public void RecorderAndScheduleAreShown()
        {
            m_manager.MainPage.SelectButton(ElleVo.SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_NRU);
            Assert.True(m_manager.WaitFor(() => Tree.Nodes.ContainsKey("NRU_0001") && Tree.Nodes["NRU_0001"].Nodes.ContainsKey("Working hours")), "recorder tree");
            Assert.Equal("Recorder 1", Tree.Nodes["NRU_0001"].Text);

            Tree.SelectedNode = Tree.Nodes["NRU_0001"];
            NRU_Conf_Nru_Info info = m_manager.GlobalParam.globalPage.nruInfo;
            Assert.True(m_manager.GlobalParam.globalPage.panelMainPage.Controls.Contains(info));
            ListView rows = ManagerFixture.Field<ListView>(info, "listViewInfo");
            Assert.Equal("NRU_0001", rows.Items["ID"].SubItems[1].Text);

            Tree.SelectedNode = Tree.Nodes["NRU_0001"].Nodes["Working hours"];
            Nru_Conf_Schedule_Info page = m_manager.GlobalParam.globalPage.nruScheduleInfo;
            Assert.True(m_manager.GlobalParam.globalPage.panelMainPage.Controls.Contains(page));
            NRU_Schedule_Conf editor = ManagerFixture.Field<NRU_Schedule_Conf>(page, "nruScheduleConf");
            Assert.True(m_manager.WaitFor(() => ManagerFixture.Field<TextBox>(editor, "textBoxName").Text == "Working hours"), "schedule page");
            DateTimePicker start = ManagerFixture.Field<DateTimePicker>(editor, "dateTimePickerStartTime");
            Assert.True(m_manager.WaitFor(() => start.Value.Year == 2024), "schedule start read from the server: " + start.Value);
            Assert.False(ManagerFixture.Field<CheckBox>(editor, "checkBoxStartTime").Checked);
            Assert.False(ManagerFixture.Field<CheckBox>(editor, "checkBoxEndTime").Checked);
            TreeView pus = ManagerFixture.Field<TreeView>(editor, "treeViewPuList");
            TreeNode gate = pus.Nodes.Find("PU_0001", false)[0];
            string states = "";
            foreach (TreeNode ch in gate.Nodes)
            {
                states += ch.Tag + ":" + ((ElleVo.CustomControls.TriStateTreeNode)ch).CheckState + " ";
            }
            Assert.True(((ElleVo.CustomControls.TriStateTreeNode)gate.Nodes[0]).CheckState == CheckState.Checked, "recorded channel of PU_0001: " + states);
        }
    }
}
