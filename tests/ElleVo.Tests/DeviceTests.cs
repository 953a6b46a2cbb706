using System;
using System.Linq;
using System.Windows.Forms;
using ElleVo;
using ElleVo.PUControlManager;
using SelraRix;
using Xunit;

namespace ElleVo.Tests
{
    /// <summary>
    /// Device section (issue 7) through the device tree and the device pages, against the ManagedLayer stand-in.
    /// </summary>
    [Collection("Manager")]
    public class DeviceTests
    {
        private readonly ManagerFixture m_manager;
        private readonly PUManageLeftSetting m_deviceLeft;

        public DeviceTests(ManagerFixture manager)
        {
            m_manager = manager;
            m_deviceLeft = manager.GlobalParam.globalPage.deviceLeft;
        }

        private TreeView Tree
        {
            get { return ManagerFixture.Field<TreeView>(m_deviceLeft, "treeViewPuInfo"); }
        }

        private TreeNode PuNode(string id)
        {
            TreeNode[] nodes = Tree.Nodes[0].Nodes.Find(id, true);
            return nodes.Length > 0 ? nodes[0] : null;
        }

        /// <summary>
        /// Opens a device's page as a click on its node does, and waits for the device info that fills it.
        /// </summary>
        private PuConf_StartInfo OpenDevice(string id)
        {
            PuConf_StartInfo startInfo = m_manager.GlobalParam.globalPage.puConfigStartInfo;
            ManagerFixture.Call(m_deviceLeft, "SelectTreeNode", PuNode(id));
            Assert.True(m_manager.WaitFor(() => ManagerFixture.Field<TextBox>(startInfo, "textBoxDeviceId").Text == id), "device page of " + id);
            return startInfo;
        }

        // Job 1: the tree lists the stand-in's devices under the session, online ones before offline ones, with
        // their sub-devices.
        [Fact]
        public void DeviceTreeShowsTheServersDevices()
        {
            m_manager.MainPage.SelectButton(ElleVo.SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_DEVICE);
            Assert.True(m_manager.WaitFor(() => Tree.Nodes.Count == 1 && PuNode("PU_0001") != null && PuNode("PU_0002") != null));
            Assert.Contains("[|](0001)", PuNode("PU_0001").Text);
            bool offlineSeen = false;
            foreach (TreeNode node in Tree.Nodes[0].Nodes)
            {
                if ((PUManageLeftSetting.TREE_NODE_TYPE)node.Tag != PUManageLeftSetting.TREE_NODE_TYPE.PU)
                {
                    continue;
                }
                bool offline = node.ImageIndex == 13; // IMAGE_IDX_PU_DEVICE_OFFLINE
                Assert.False(offlineSeen && !offline, "online device after an offline one");
                offlineSeen |= offline;
            }
            Assert.True(PuNode("PU_0001").Nodes.Count > 0);
        }

        // Job 8: the basic page shows the device; a new name is applied through CuSetPuDeviceInfo and comes back
        // from the server on the next read.
        [Fact]
        public void DeviceNameIsAppliedAndReadBack()
        {
            PuConf_StartInfo startInfo = OpenDevice("PU_0002");
            Assert.Equal("MDVR-4", ManagerFixture.Field<TextBox>(startInfo, "textBoxDeviceType").Text);
            ManagerFixture.Field<TNumEditBox>(startInfo, "tNumEditBoxDeviceName").Text = "Patrol car 7";
            ManagerFixture.Call(startInfo, "buttonConfig_Click", null, EventArgs.Empty);
            m_manager.Pump();

            OpenDevice("PU_0002");
            Assert.True(m_manager.WaitFor(() => ManagerFixture.Field<TNumEditBox>(startInfo, "tNumEditBoxDeviceName").Text == "Patrol car 7"));
            Assert.StartsWith("Patrol car 7", PuNode("PU_0002").Text);
        }

        // Job 12: the wired network page shows the device's address; a new address is applied through
        // CuSetPuEthernet and read back.
        [Fact]
        public void EthernetAddressIsCheckedAppliedAndReadBack()
        {
            OpenDevice("PU_0001");
            PuConf_Ethernet ethernet = m_manager.GlobalParam.globalPage.puConfigEthernet;
            TextBox ip = ManagerFixture.Field<TextBox>(ethernet, "textBoxIPAddr");
            Assert.True(m_manager.WaitFor(() => ip.Text == "192.168.1.21"), "ethernet of PU_0001");

            ManagerFixture.Field<TextBox>(ethernet, "textBoxDns1").Text = "192.168.1.1";
            ManagerFixture.Field<RadioButton>(ethernet, "radioButtonAssignDNS").Checked = true;
            ManagerFixture.Field<RadioButton>(ethernet, "radioButtonAssigndIp").Checked = true;

            // the page's own check: an empty address is not sent
            ip.Text = "";
            m_manager.Messages.Clear();
            Assert.False(ethernet.applyConfig());
            Assert.True(m_manager.Messages.Exists(m => m.Contains("IP地址不能为空")), string.Join(" ## ", m_manager.Messages));

            ip.Text = "192.168.1.30";
            Assert.True(ethernet.applyConfig());
            m_manager.Pump();

            ip.Text = "";
            OpenDevice("PU_0001");
            Assert.True(m_manager.WaitFor(() => ip.Text == "192.168.1.30"));
        }

        // Jobs 4 and 6: a device group made in the dialog appears in the tree; a deleted device leaves the tree and
        // the server's list.
        [Fact]
        public void DeviceGroupIsCreatedAndDeviceDeleted()
        {
            m_manager.GlobalParam.remotePuGroup.addGroup("GRP_T1", "Test group", "", "made by a test", new System.Collections.ArrayList { "PU_0003" });
            Assert.True(m_manager.WaitFor(() => Tree.Nodes[0].Nodes.Find("GRP_T1", false).Length == 1), "group node");

            CuSession.Session session = m_manager.GlobalParam.garnemexSession.DefaultSession;
            CuSession.Pu pu = session.GetPuByID("PU_0003");
            NetworkCmdSend.NetCommand cmd = new NetworkCmdSend.NetCommand();
            cmd.commandData = pu;
            cmd.pu = pu;
            m_deviceLeft.GetType().GetMethod("deletePu", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(m_deviceLeft, new object[] { cmd });
            Assert.True(m_manager.WaitFor(() => PuNode("PU_0003") == null && session.GetPuByID("PU_0003") == null), "device deleted");
        }
    }
}
