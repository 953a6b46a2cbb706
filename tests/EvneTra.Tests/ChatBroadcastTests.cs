using System;
using System.Linq;
using System.Windows.Forms;
using EvneTra;
using EvneTra.MainLeftPanel;
using SelraRix;
using Xunit;

namespace EvneTra.Tests
{
    /// <summary>
    /// Broadcast (the device tree's 广播): the operator's voice to the loudspeakers of the devices chosen in the
    /// broadcast window, against the ManagedLayer stand-in.
    /// </summary>
    [Collection("Monitor")]
    public class ChatBroadcastTests
    {
        private readonly MonitorFixture m_monitor;

        public ChatBroadcastTests(MonitorFixture monitor)
        {
            m_monitor = monitor;
            monitor.MainForm.Enabled = true;
        }

        // The broadcast window opened on a device lists the online devices that can play sound, the chosen one
        // ticked into the ready list; started, each listed device gets a broadcast (OK mark, pause button); closed,
        // the broadcasts end.
        [Fact]
        public void BroadcastToTheChosenDeviceStartsAndEndsWithTheWindow()
        {
            TreeView tree = MonitorFixture.Field<TreeView>(m_monitor.GlobalParam.videoReview, "treeViewVideo");
            Assert.True(m_monitor.WaitFor(() => tree.Nodes.Find("PU_0002", true).Length > 0), "no PU_0002");
            tree.SelectedNode = tree.Nodes.Find("PU_0002", true)[0];
            MonitorFixture.Call(m_monitor.GlobalParam.videoReview, "stripMenuItemPropagandaCtr", null, EventArgs.Empty);
            Propaganda window = m_monitor.GlobalParam.videoReview.PropagandaInstance;
            Assert.True(window.Visible);
            ListView ready = MonitorFixture.Field<ListView>(window, "listViewPropagandaPu");
            Assert.Equal(new[] { "PU_0002" }, ready.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));

            MonitorFixture.Field<Button>(window, "btn_StartPropaganda").PerformClick();
            CuSession.Pu pu = m_monitor.GlobalParam.garnemexSession.getPu(m_monitor.GlobalParam.garnemexSession.DefaultSessionName, "PU_0002");
            Assert.True(m_monitor.WaitFor(() => pu.m_propagandaDialog != null && pu.beginPropaganda && ready.Items[0].ImageIndex == 0), "not broadcasting");
            Assert.True(MonitorFixture.Field<Button>(window, "buttonPause").Visible);

            window.Close();
            Assert.False(window.Visible);
            Assert.True(m_monitor.WaitFor(() => pu.m_propagandaDialog == null), "broadcast not ended");
        }

        // The user broadcast window (the personnel list's 广播) lists the online phones; the ticked one gets a
        // broadcast when started (广播中), which stops with the stop button.
        [Fact]
        public void BroadcastToAPhoneStartsAndStops()
        {
            new ConferenceOtherClient(m_monitor.GlobalParam, "operator", "operator", "UA_08", "Phone");
            TreeView people = m_monitor.GlobalParam.videoReview.GetTreeViewPersonnalList();
            Func<PersonnalList.TreeNodePersonnal> phone = () => people.Nodes.Find("operator", true).Cast<PersonnalList.TreeNodePersonnal>()
                .FirstOrDefault(n => n.GetNodeType() == PersonnalList.TreeNodePersonnal.NodeType.UserAgent && n.IsOnline);
            Assert.True(m_monitor.WaitFor(() => phone() != null), "no phone in the personnel list");
            MonitorFixture.Call(m_monitor.GlobalParam.videoReview, "toolStripMenuItemPropaganda_Click", null, EventArgs.Empty);
            FormPropagandaUA window = MonitorFixture.Field<FormPropagandaUA>(m_monitor.GlobalParam.videoReview, "m_formPropagandaUA");
            ListView users = MonitorFixture.Field<ListView>(window, "listViewUser");
            Assert.True(window.Visible);
            ListViewItem item = users.Items[phone().DeviceID];
            item.Checked = true;

            MonitorFixture.Field<Button>(window, "buttonStart").PerformClick();
            Assert.True(m_monitor.WaitFor(() => item.SubItems[1].Text == "广播中"), "not broadcasting");
            MonitorFixture.Field<Button>(window, "buttonStop").PerformClick();
            Assert.Equal("", item.SubItems[1].Text);
            string session = m_monitor.GlobalParam.garnemexSession.DefaultSessionName;
            Assert.True(m_monitor.WaitFor(() => m_monitor.GlobalParam.dialogManager.FindDialogNodeWithData(
                MonitorFixture.Call(window, "getDialogParam", phone()) as DialogParam) == null), "broadcast not ended");
            window.Close();
        }
    }
}
