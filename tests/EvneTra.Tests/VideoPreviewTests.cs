using System.Linq;
using System.Windows.Forms;
using EvneTra;
using SelraRix;
using Xunit;

namespace EvneTra.Tests
{
    /// <summary>
    /// Video preview (issue 10): login, device tree, live video in the grid, against the ManagedLayer stand-in.
    /// </summary>
    [Collection("Monitor")]
    public class VideoPreviewTests
    {
        private readonly MonitorFixture m_monitor;

        public VideoPreviewTests(MonitorFixture monitor)
        {
            m_monitor = monitor;
        }

        private TreeView Tree
        {
            get { return MonitorFixture.Field<TreeView>(m_monitor.GlobalParam.videoReview, "treeViewVideo"); }
        }

        private TreeNode Node(string name)
        {
            TreeNode[] nodes = Tree.Nodes.Find(name, true);
            return nodes.Length > 0 ? nodes[0] : null;
        }

        private VideoDialog PaneOf(string puId, int channel)
        {
            for (int i = 0; i < 64; i++)
            {
                VideoDialog dlg = m_monitor.GlobalParam.monitors.getVideoDialog(i);
                if (dlg == null)
                {
                    break;
                }
                CuDialog.Dialog dialog = m_monitor.GlobalParam.garnemexDialog.getDialog(dlg);
                if (dlg.Used && dialog != null && dialog.channel.parent.id == puId && dialog.channel.channelNo == channel)
                {
                    return dlg;
                }
            }
            return null;
        }

        // A wrong password leaves the login window with its failure message; the right one logs in.
        [Fact]
        public void WrongPasswordShowsTheLoginFailureAndAdminLogsIn()
        {
            Assert.Equal("登录失败", m_monitor.WrongPasswordMessage);
            Assert.Equal("admin", m_monitor.GlobalParam.currentUser.id);
        }

        // Job 1: the tree shows the server, its devices and their channels.
        [Fact]
        public void DeviceTreeShowsTheServersDevicesAndChannels()
        {
            Assert.True(m_monitor.WaitFor(() => Node("PU_0001") != null && Node("PU_0002") != null && Node("PU_0003") != null));
            TreeNodeInType pu = (TreeNodeInType)Node("PU_0001");
            Assert.Equal(TreeNodeInType.Type.Pu, pu.type);
            Assert.Equal("Gate camera", pu.Text.Split('[')[0]);
            Assert.Contains(pu.Nodes.Cast<TreeNodeInType>(), n => n.type == TreeNodeInType.Type.Channel);
        }

        // Job 2: a channel opens into a free grid pane and closes again with the pane's close button.
        [Fact]
        public void ChannelOpensIntoAGridPaneAndCloses()
        {
            string session = m_monitor.GlobalParam.garnemexSession.DefaultSessionName;
            m_monitor.GlobalParam.CuAdapter.setChannelTransportStatus_BeginTrans(session, "PU_0001", 0);
            Assert.True(m_monitor.WaitFor(() => PaneOf("PU_0001", 0) != null && PaneOf("PU_0001", 0).IsPlaying), "no pane plays PU_0001/0");
            VideoDialog pane = PaneOf("PU_0001", 0);
            pane.panelBottomContainerVisible();
            MonitorFixture.Field<Button>(pane, "buttonClose").PerformClick();
            Assert.True(m_monitor.WaitFor(() => PaneOf("PU_0001", 0) == null && !pane.Used), "pane still used: " + pane.Used);
            Assert.Null(m_monitor.GlobalParam.garnemexDialog.getDialog(session, "PU_0001", 0));
        }

        // The grid pattern chosen in the combo box lays out that many panes.
        [Fact]
        public void GridPatternLaysOutItsPanes()
        {
            ComboBox combo = MonitorFixture.Field<ComboBox>(m_monitor.MainForm, "comboBoxVideoArrange");
            combo.SelectedIndex = 2;
            m_monitor.Pump(200);
            int visible = m_monitor.MainForm.VideoPreviewPanel.Controls.Cast<Control>().Count(c => c is VideoDialog && c.Visible);
            Assert.Equal(FormMonitorMain.SCREEN_NUMS[2], visible);
            combo.SelectedIndex = 0;
            m_monitor.Pump(200);
        }
    }
}
