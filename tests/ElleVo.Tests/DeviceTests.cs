using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ElleVo;
using ElleVo.PUControlManager;
using SelraRix;
using Xunit;

namespace ElleVo.Tests
{
    /// <summary>
    /// Device section through the device tree and the device pages, against the ManagedLayer stand-in.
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
        /// Opens a device's page on its basic tab as a click on its node does, and waits for the device info that fills
        /// it.
        /// </summary>
        private PuConf_StartInfo OpenDevice(string id)
        {
            PuConf_StartInfo startInfo = m_manager.GlobalParam.globalPage.puConfigStartInfo;
            TabControl tabs = ManagerFixture.Field<TabControl>(startInfo, "tabControlServerNetConf");
            tabs.SelectedTab = ManagerFixture.Field<TabPage>(startInfo, "langLabel");
            ManagerFixture.Field<TextBox>(startInfo, "textBoxDeviceId").Text = "";
            ManagerFixture.Call(m_deviceLeft, "SelectTreeNode", PuNode(id));
            Assert.True(m_manager.WaitFor(() => ManagerFixture.Field<TextBox>(startInfo, "textBoxDeviceId").Text == id), "device page of " + id);
            return startInfo;
        }

        /// <summary>
        /// The sub-device node of a device (channel, PTZ, GPS, alarm output...) with the given index.
        /// </summary>
        private PUManageLeftSetting.TreeNodePuDevice SubNode(string id, PUManageLeftSetting.TreeNodePuDevice.PU_DEVICE_TYPE type, int index = 0)
        {
            foreach (TreeNode node in PuNode(id).Nodes)
            {
                PUManageLeftSetting.TreeNodePuDevice device = node as PUManageLeftSetting.TreeNodePuDevice;
                if (device != null && device.Type == type && device.PuDeviceIndex == index)
                {
                    return device;
                }
            }
            return null;
        }

        /// <summary>
        /// The value column of a parameter table's row (null while the row is not there).
        /// </summary>
        private static DataGridViewCell Cell(StructView view, string field)
        {
            foreach (DataGridViewRow row in view.Rows)
            {
                if ((string)row.Cells[0].Value == field)
                {
                    return row.Cells[1];
                }
            }
            return null;
        }

        private static string Value(StructView view, string field)
        {
            DataGridViewCell cell = Cell(view, field);
            return cell == null ? null : (string)cell.Value;
        }

        // The tree lists the stand-in's devices under the session, online ones before offline ones, with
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

        // "刷新设备列表" builds the tree again from the server: new nodes, each group with its devices.
        [Fact]
        public void DeviceListIsRefreshed()
        {
            Func<string, TreeNode> groupNode = id => Tree.Nodes[0].Nodes.Find(id, false).FirstOrDefault();
            Assert.True(m_manager.WaitFor(() => PuNode("PU_0004") != null && groupNode("GRP_0001") != null), "tree");
            TreeNode before = PuNode("PU_0004");
            ManagerFixture.Call(m_deviceLeft, "toolStripMenuItemRefreshPuList_Click", null, EventArgs.Empty);
            Assert.True(m_manager.WaitFor(() => PuNode("PU_0004") != null && PuNode("PU_0004") != before
                && groupNode("GRP_0001") != null && groupNode("GRP_0001").Nodes.ContainsKey("PU_0001")), "tree again");
        }

        // The basic page shows the device, on line since the server started (today) through its radio from its
        // carrier's address; a new name is applied through CuSetPuDeviceInfo and comes back from the server on the next
        // read.
        [Fact]
        public void DeviceNameIsAppliedAndReadBack()
        {
            PuConf_StartInfo startInfo = OpenDevice("PU_0002");
            Assert.Equal("MDVR-4", ManagerFixture.Field<TextBox>(startInfo, "textBoxDeviceType").Text);
            Assert.Equal("RADIO", ManagerFixture.Field<TextBox>(startInfo, "textBoxDrawStyOfOnlineDev").Text);
            Assert.Matches(@"^10\.64\.12\.7:[1-9]\d*$", ManagerFixture.Field<TextBox>(startInfo, "textBoxOnlineAddr").Text);
            Assert.StartsWith(DateTime.Now.ToShortDateString() + " ", ManagerFixture.Field<TextBox>(startInfo, "textBoxBootTM").Text);
            Assert.StartsWith(DateTime.Now.ToShortDateString() + " ", ManagerFixture.Field<TextBox>(startInfo, "textBoxOnlineTM").Text);
            ManagerFixture.Field<TNumEditBox>(startInfo, "tNumEditBoxDeviceName").Text = "Patrol car 7";
            ManagerFixture.Call(startInfo, "buttonConfig_Click", null, EventArgs.Empty);
            m_manager.Pump();

            OpenDevice("PU_0002");
            Assert.True(m_manager.WaitFor(() => ManagerFixture.Field<TNumEditBox>(startInfo, "tNumEditBoxDeviceName").Text == "Patrol car 7"));
            Assert.StartsWith("Patrol car 7", PuNode("PU_0002").Text);
        }

        // The wired network page shows the device's address; a new address is applied through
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

        // A device group made in the dialog of the server's menu appears in the tree with the device
        // ticked in it; deleted from its menu, its device goes back under the server; a deleted device leaves the tree
        // and the server's list.
        [Fact]
        public void DeviceGroupIsCreatedAndDeletedAndDeviceDeleted()
        {
            m_manager.DialogHandlers[typeof(FormCreateRemotePuGroup)] = form =>
            {
                ManagerFixture.Field<TextBox>(form, "textBoxGroupID").Text = "GRP_T1";
                ManagerFixture.Field<TextBox>(form, "textBoxGroupName").Text = "Test group";
                CheckedListBox devices = ManagerFixture.Field<CheckedListBox>(form, "checkedListBoxPu");
                devices.SetItemChecked(devices.Items.Cast<object>().ToList().FindIndex(i => i.ToString().Contains("PU_0003")), true);
                ManagerFixture.Call(form, "buttonOK_Click", null, EventArgs.Empty);
            };
            ManagerFixture.Call(m_deviceLeft, "toolStripMenuItemCreateRemotePuGroup_Click", null, EventArgs.Empty);
            Func<TreeNode> groupNode = () => Tree.Nodes[0].Nodes.Find("GRP_T1", false).FirstOrDefault();
            Assert.True(m_manager.WaitFor(() => groupNode() != null && groupNode().Nodes.ContainsKey("PU_0003")), "group node with its device");
            ManagerFixture.Call(m_deviceLeft, "treeViewPuInfo_NodeMouseClick", Tree, new TreeNodeMouseClickEventArgs(groupNode(), MouseButtons.Right, 1, 0, 0));
            ManagerFixture.Call(m_deviceLeft, "toolStripMenuItemDelRemotePuGroup_Click", null, EventArgs.Empty);
            Assert.True(m_manager.WaitFor(() => groupNode() == null && Tree.Nodes[0].Nodes.ContainsKey("PU_0003")), "group deleted, device under the server");

            CuSession.Session session = m_manager.GlobalParam.garnemexSession.DefaultSession;
            CuSession.Pu pu = session.GetPuByID("PU_0003");
            NetworkCmdSend.NetCommand cmd = new NetworkCmdSend.NetCommand();
            cmd.commandData = pu;
            cmd.pu = pu;
            m_deviceLeft.GetType().GetMethod("deletePu", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(m_deviceLeft, new object[] { cmd });
            Assert.True(m_manager.WaitFor(() => PuNode("PU_0003") == null && session.GetPuByID("PU_0003") == null), "device deleted");
        }

        // A channel opens its pages: encoder (its streams as the device keeps them, applied as the command
        // PU_SET_ENC_PARAM), video input (applied through CuSetPuVideoIn; a value that is no number gets the table's
        // message), storage schedule (applied through CuSetPuStorageSchedule with its week slices, audio and end date)
        // and channel status; slices cleared with "清除" are applied as empty ones, and a period emptied while every day
        // is the same is emptied on every day.
        [Fact]
        public void ChannelPagesApplyEncoderVideoInAndStorageSchedule()
        {
            Assert.True(m_manager.WaitFor(() => PuNode("PU_0004") != null && SubNode("PU_0004", PUManageLeftSetting.TreeNodePuDevice.PU_DEVICE_TYPE.CHANNEL) != null), "channel node of PU_0004");
            GlobalPage page = m_manager.GlobalParam.globalPage;
            TabControl tabs = ManagerFixture.Field<TabControl>(page.puConfigChannel, "tabControlChannel");
            StructView videoIn = ManagerFixture.Field<StructView>(page.puConfigVideoIn, "structViewVideoIn");
            PuConf_StorageSchedule schedule = page.puConfigStorageSchedule;
            CheckBox audio = ManagerFixture.Field<CheckBox>(schedule, "checkBoxRecordAudio");
            CheckBox neverEnds = ManagerFixture.Field<CheckBox>(schedule, "checkBoxEnd");
            DateTimePicker end = ManagerFixture.Field<DateTimePicker>(schedule, "dateTimePicker_ValidEnd");
            Action open = () =>
            {
                videoIn.ShowStruct(null, false);
                ManagerFixture.Call(m_deviceLeft, "SelectTreeNode", SubNode("PU_0004", PUManageLeftSetting.TreeNodePuDevice.PU_DEVICE_TYPE.CHANNEL));
                Assert.True(m_manager.WaitFor(() => tabs.TabPages.Contains(schedule.tabPageStorage_Schedule) && Value(videoIn, "stVCC[0].cBrightness") != null
                    && ManagerFixture.Field<TabControl>(schedule, "tabControlStorage_Schedule").Enabled), "channel pages");
            };
            PuConf_AVEncoderParam encoder = ManagerFixture.Field<PuConf_AVEncoderParam>(page.puConfigChannel, "puConf_AVEncoderParam");
            ComboBox streams = ManagerFixture.Field<ComboBox>(encoder, "comboBoxEncodeStreamType");
            NumericUpDown fps = ManagerFixture.Field<NumericUpDown>(encoder, "numericUpDownExFramesPerSec");
            open();
            Assert.True(m_manager.WaitFor(() => streams.Items.Count == 1 && fps.Value == 25), "encoder page: " + streams.Items.Count + " " + fps.Value);
            Assert.True(page.panelMainPage.Controls.Contains(page.puConfigChannel));
            Assert.True(tabs.TabPages.Contains(page.puChannelStatus.tabPageChannelStatus));
            Assert.Equal("128", Value(videoIn, "stVCC[0].cBrightness"));
            Assert.True(neverEnds.Checked);
            Assert.False(audio.Checked);

            // encoder: 15 frames a second for the storage stream
            fps.Value = 15;
            tabs.SelectedTab = ManagerFixture.Field<TabPage>(page.puConfigChannel, "tabPageEncoder");
            ManagerFixture.Call(page.puConfigChannel, "buttonApply_Click", null, EventArgs.Empty);
            m_manager.Pump(300);

            // video input: a value that is no number is refused, a number is sent and read back
            tabs.SelectedTab = page.puConfigVideoIn.tabPageTimeParam;
            Action applyVideoIn = () => ManagerFixture.Call(page.puConfigVideoIn, "buttonApply_Click", null, EventArgs.Empty);
            Cell(videoIn, "stVCC[0].cBrightness").Value = "bright";
            m_manager.Messages.Clear();
            applyVideoIn();
            Assert.True(m_manager.WaitFor(() => m_manager.Messages.Exists(m => m.Contains("输入的值不正确") && m.Contains("stVCC[0].cBrightness"))), string.Join(" ## ", m_manager.Messages));
            Cell(videoIn, "stVCC[0].cBrightness").Value = "200";
            applyVideoIn();

            // storage schedule: audio on, ends on a date; the week's slices go back as they came
            audio.Checked = true;
            neverEnds.Checked = false;
            end.Value = new DateTime(2031, 6, 30, 12, 0, 0);
            tabs.SelectedTab = schedule.tabPageStorage_Schedule;
            ManagerFixture.Call(page.puConfigChannel, "buttonApply_Click", null, EventArgs.Empty);
            m_manager.Pump(500);

            audio.Checked = false;
            fps.Value = 1;
            open();
            Assert.True(m_manager.WaitFor(() => fps.Value == 15), "frame rate read back: " + fps.Value);
            Assert.Equal("200", Value(videoIn, "stVCC[0].cBrightness"));
            Assert.True(audio.Checked);
            Assert.False(neverEnds.Checked);
            Assert.Equal(new DateTime(2031, 6, 30), end.Value.Date);
            CuSession.Channel channel = m_manager.GlobalParam.garnemexSession.getChannel(m_manager.GlobalParam.garnemexSession.DefaultSessionName, "PU_0004", 0);
            GARNEMEX_PUCFG_Storage_Schedule stored = (GARNEMEX_PUCFG_Storage_Schedule)channel.storageSchedule.deviceInfo[0];
            Assert.Equal(8, stored.stWeekRecord[1].maxTimeSlice[0].cHourBegin);
            Assert.Equal(18, stored.stWeekRecord[1].maxTimeSlice[0].cHourEnd);

            // the recording week's slices cleared with "清除" go as empty ones
            tabs.SelectedTab = schedule.tabPageStorage_Schedule;
            ManagerFixture.Field<RadioButton>(schedule, "radioButtonRecordSchedule").Checked = true;
            ManagerFixture.Call(ManagerFixture.Field<PuConf_TimeSlice>(schedule, "puConf_TimeSlice_storageschedule"), "button_clear_Click", null, EventArgs.Empty);
            ManagerFixture.Call(page.puConfigChannel, "buttonApply_Click", null, EventArgs.Empty);
            m_manager.Pump(500);
            open();
            Assert.True(m_manager.WaitFor(() => ((GARNEMEX_PUCFG_Storage_Schedule)channel.storageSchedule.deviceInfo[0]).stWeekRecord[1].maxTimeSlice[0].cHourEnd == 0), "cleared slices read back");

            // every day filled; with "每天相同的设置" ticked, Monday's first period ended at 00:00 empties it on every day
            PuConf_TimeSlice slices = ManagerFixture.Field<PuConf_TimeSlice>(schedule, "puConf_TimeSlice_storageschedule");
            Func<int, GARNEMEX_DayTimeSlice> firstOf = day => ((GARNEMEX_PUCFG_Storage_Schedule)channel.storageSchedule.deviceInfo[0]).stWeekRecord[day].maxTimeSlice[0];
            tabs.SelectedTab = schedule.tabPageStorage_Schedule;
            ManagerFixture.Call(slices, "button_fill_Click", null, EventArgs.Empty);
            ManagerFixture.Call(page.puConfigChannel, "buttonApply_Click", null, EventArgs.Empty);
            m_manager.Pump(500);
            open();
            Assert.True(m_manager.WaitFor(() => firstOf(3).cHourEnd == 23), "filled slices read back");
            tabs.SelectedTab = schedule.tabPageStorage_Schedule;
            ManagerFixture.Field<CheckBox>(slices, "checkBox_Everyday").Checked = true;
            ManagerFixture.Field<PuConf_TimeSliceV2>(slices, "puConf_TimeSliceInStance").SetFocus(1, 0);
            DateTimePicker periodEnd = ManagerFixture.Field<DateTimePicker>(slices, "dateTimePicker_05End");
            periodEnd.Value = periodEnd.Value.Date;
            ManagerFixture.Call(page.puConfigChannel, "buttonApply_Click", null, EventArgs.Empty);
            m_manager.Pump(500);
            open();
            Assert.True(m_manager.WaitFor(() => firstOf(1).cHourEnd == 0 && firstOf(3).cHourEnd == 0), "emptied on every day: " + firstOf(3).cHourEnd);
        }

        // The sub-device pages of a device show it by name and the device's settings: audio in and out, serial
        // port and storage media (asked as query commands), the alarm input (the server's settings); the alarm output
        // is applied through CuSetPuAlertOut and read back, a value of the wrong kind gets the table's message.
        [Fact]
        public void SubDevicePagesShowAndAlarmOutputIsApplied()
        {
            Assert.True(m_manager.WaitFor(() => PuNode("PU_0004") != null && SubNode("PU_0004", PUManageLeftSetting.TreeNodePuDevice.PU_DEVICE_TYPE.ALERT_OUT) != null
                && SubNode("PU_0001", PUManageLeftSetting.TreeNodePuDevice.PU_DEVICE_TYPE.STORAGE) != null), "sub-devices of PU_0004 and PU_0001");
            GlobalPage page = m_manager.GlobalParam.globalPage;
            foreach (var device in new[] { (PUManageLeftSetting.TreeNodePuDevice.PU_DEVICE_TYPE.AUDIO_IN, "stChannelDevConnectCfg.szChannelConnectTypeOption[0]", "3"),
                (PUManageLeftSetting.TreeNodePuDevice.PU_DEVICE_TYPE.AUDIO_OUT, "iVolume", "80"), (PUManageLeftSetting.TreeNodePuDevice.PU_DEVICE_TYPE.SERIAL_Port, "stRS232.iBaudRate", "9600"),
                (PUManageLeftSetting.TreeNodePuDevice.PU_DEVICE_TYPE.STORAGE, "szMediaName", "SD card") })
            {
                ManagerFixture.Call(m_deviceLeft, "SelectTreeNode", SubNode("PU_0001", device.Item1));
                Control shown = page.panelMainPage.Controls.Count == 1 ? page.panelMainPage.Controls[0] : null;
                Assert.True(shown is PuConfDevicePage, device.Item1 + " page");
                Assert.StartsWith("Gate camera - ", ManagerFixture.Field<Label>(shown, "labelTitle").Text);
                StructView values = ManagerFixture.Field<StructView>(shown, "structView");
                Assert.True(m_manager.WaitFor(() => Value(values, device.Item2) == device.Item3), device.Item1 + " of PU_0001: " + Value(values, device.Item2));
            }

            ManagerFixture.Call(m_deviceLeft, "SelectTreeNode", SubNode("PU_0004", PUManageLeftSetting.TreeNodePuDevice.PU_DEVICE_TYPE.ALERT_IN));
            StructView alertIn = ManagerFixture.Field<StructView>(page.puConfigAlertIn, "structView");
            Assert.True(m_manager.WaitFor(() => Value(alertIn, "iAlertInType") == "1"), "alarm input of PU_0004");

            StructView alertOut = ManagerFixture.Field<StructView>(page.puConfigAlertOut, "structView");
            ManagerFixture.Call(m_deviceLeft, "SelectTreeNode", SubNode("PU_0004", PUManageLeftSetting.TreeNodePuDevice.PU_DEVICE_TYPE.ALERT_OUT));
            Assert.True(m_manager.WaitFor(() => Value(alertOut, "szOnName") == "Siren on"), "alarm output of PU_0004");
            Action apply = () => ManagerFixture.Call(page.puConfigAlertOut, "buttonApply_Click", null, EventArgs.Empty);
            Cell(alertOut, "iStatus").Value = "on";
            m_manager.Messages.Clear();
            apply();
            Assert.True(m_manager.WaitFor(() => m_manager.Messages.Exists(m => m.Contains("输入的值不正确") && m.Contains("iStatus"))), string.Join(" ## ", m_manager.Messages));
            Cell(alertOut, "iStatus").Value = "1";
            Cell(alertOut, "szOnName").Value = "Lamp on";
            apply();
            m_manager.Pump(300);

            alertOut.ShowStruct(null, false);
            ManagerFixture.Call(m_deviceLeft, "SelectTreeNode", SubNode("PU_0004", PUManageLeftSetting.TreeNodePuDevice.PU_DEVICE_TYPE.ALERT_OUT));
            Assert.True(m_manager.WaitFor(() => Value(alertOut, "szOnName") == "Lamp on"), "alarm output read back");
            Assert.Equal("1", Value(alertOut, "iStatus"));
        }

        // The PTZ page lists the device's presets; a preset added in the preset dialog and cruise
        // lines made in the cruise dialog (beside the device's "Perimeter") are sent through CuSetPuPtzControl and
        // listed; a preset without a name gets the dialog's message.
        [Fact]
        public void PtzPresetAndCruiseAreAdded()
        {
            Assert.True(m_manager.WaitFor(() => PuNode("PU_0001") != null && SubNode("PU_0001", PUManageLeftSetting.TreeNodePuDevice.PU_DEVICE_TYPE.PTZ) != null), "PTZ node");
            PuConf_PTZConf ptzPage = m_manager.GlobalParam.globalPage.puPtzConf;
            ListView presets = ManagerFixture.Field<ListView>(ptzPage, "listViewPreset");
            ListView cruises = ManagerFixture.Field<ListView>(ptzPage, "listViewCruise");
            Func<ListView, string, bool> listed = (list, name) => list.Items.Cast<ListViewItem>().Any(i => i.SubItems[1].Text == name);
            ManagerFixture.Call(m_deviceLeft, "SelectTreeNode", SubNode("PU_0001", PUManageLeftSetting.TreeNodePuDevice.PU_DEVICE_TYPE.PTZ));
            Assert.True(m_manager.WaitFor(() => listed(presets, "Gate") && listed(presets, "Parking")), "presets of PU_0001");

            // no name: the dialog says so and stays open
            m_manager.DialogHandlers[typeof(PuConf_Preset)] = form => form.BeginInvoke((Action)(() =>
            {
                m_manager.Messages.Clear();
                ManagerFixture.Call(form, "buttonOK_Click", null, EventArgs.Empty);
                m_manager.Messages.Add("preset dialog open: " + form.Visible);
                form.Close();
            }));
            ManagerFixture.Call(ptzPage, "buttonAddPreset_Click", null, EventArgs.Empty);
            Assert.Contains(m_manager.Messages, m => m.Contains("预置位名称未设置"));
            Assert.Contains("preset dialog open: True", m_manager.Messages);

            m_manager.DialogHandlers[typeof(PuConf_Preset)] = form => form.BeginInvoke((Action)(() =>
            {
                ManagerFixture.Field<TNumEditBox>(form, "tNumEditBoxPresetName").Text = "Dock";
                ManagerFixture.Call(form, "buttonOK_Click", null, EventArgs.Empty);
            }));
            ManagerFixture.Call(ptzPage, "buttonAddPreset_Click", null, EventArgs.Empty);
            Assert.True(m_manager.WaitFor(() => listed(presets, "Dock")), "new preset listed");

            // two lines one after the other: each keeps its points
            foreach (string name in new[] { "Round", "Dawn check" })
            {
                m_manager.DialogHandlers[typeof(PuConf_Cruise)] = form => form.BeginInvoke((Action)(() =>
                {
                    ListView choice = ManagerFixture.Field<ListView>(form, "listViewPreset");
                    ManagerFixture.Field<TNumEditBox>(form, "tNumEditBoxCruiseLineName").Text = name;
                    foreach (ListViewItem item in choice.Items)
                    {
                        choice.SelectedItems.Clear();
                        item.Selected = true;
                        ManagerFixture.Call(form, "buttonAddPresetToCruiseLine_Click", null, EventArgs.Empty);
                    }
                    ManagerFixture.Call(form, "buttonSetCruiseLine_Click", null, EventArgs.Empty);
                }));
                ManagerFixture.Call(ptzPage, "buttonAddCruise_Click", null, EventArgs.Empty);
                Assert.True(m_manager.WaitFor(() => listed(cruises, name)), "new cruise listed: " + name);
                PuCruiseLine line = (PuCruiseLine)cruises.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == name).Tag;
                Assert.Equal(3, line.cruisePoints.Count);
            }

            // read again from the server
            presets.Items.Clear();
            ManagerFixture.Call(m_deviceLeft, "SelectTreeNode", SubNode("PU_0001", PUManageLeftSetting.TreeNodePuDevice.PU_DEVICE_TYPE.PTZ));
            Assert.True(m_manager.WaitFor(() => listed(presets, "Dock") && listed(cruises, "Round")), "preset and cruise read back");
            Assert.True(listed(cruises, "Perimeter"), "the new cruise line took an unused number");
        }

        // The GPS page shows the device's position and GPS parameters and lists the device's fences.
        [Fact]
        public void GpsPageShowsPositionParametersAndFences()
        {
            Assert.True(m_manager.WaitFor(() => PuNode("PU_0002") != null && SubNode("PU_0002", PUManageLeftSetting.TreeNodePuDevice.PU_DEVICE_TYPE.GPS) != null), "GPS node");
            PuConf_GPS gps = m_manager.GlobalParam.globalPage.puConfigGPS;
            ManagerFixture.Call(m_deviceLeft, "SelectTreeNode", SubNode("PU_0002", PUManageLeftSetting.TreeNodePuDevice.PU_DEVICE_TYPE.GPS));
            Assert.True(m_manager.GlobalParam.globalPage.panelMainPage.Controls.Contains(gps));
            StructView data = ManagerFixture.Field<PuConfTabPage>(gps, "tabPageGpsData").structView;
            StructView param = ManagerFixture.Field<PuConfTabPage>(gps, "tabPageGpsParam").structView;
            ListBox fences = ManagerFixture.Field<ListBox>(gps, "listBoxPuRegion");
            Assert.True(m_manager.WaitFor(() => Value(data, "iLatitude") == "312304000" && Value(param, "iReportInterval") == "5"
                && fences.Items.Contains("Patrol route") && fences.Items.Contains("Depot fence")),
                "GPS page: " + Value(data, "iLatitude") + " " + Value(param, "iReportInterval") + " " + fences.Items.Count);
            Assert.Equal("9", Value(data, "iStarCount"));
        }

        // The device page's tabs show the device's power and 4G settings (no setter in the code), its
        // time, vehicle, body camera and link action (asked when the page is shown); the vehicle is applied as the
        // command PU_CARINFO_SET and read back; the upload policy is read with CuGetPuUploadConfig, applied with
        // CuSetPuUploadConfig and read back.
        [Fact]
        public void DeviceTabsShowSettingsAndUploadPolicyIsApplied()
        {
            Assert.True(m_manager.WaitFor(() => PuNode("PU_0002") != null), "PU_0002");
            PuConf_StartInfo startInfo = OpenDevice("PU_0002");
            GlobalPage page = m_manager.GlobalParam.globalPage;
            TabControl tabs = ManagerFixture.Field<TabControl>(startInfo, "tabControlServerNetConf");
            StructView power = ManagerFixture.Field<StructView>(page.puConfigPuServer, "structViewPower");
            Assert.True(m_manager.WaitFor(() => tabs.TabPages.Contains(page.puConfigPuServer.tabPagePower)), "power tab");
            tabs.SelectedTab = page.puConfigPuServer.tabPagePower;
            Assert.True(m_manager.WaitFor(() => Value(power, "iBatteryPower") == "80"), "power of PU_0002");

            StructView radio = ManagerFixture.Field<StructView>(page.puConfigRadioNet, "structViewRadio");
            tabs.SelectedTab = ManagerFixture.Field<TabPage>(startInfo, "tabPageNetConfig");
            ManagerFixture.Field<TabControl>(startInfo, "tabControlNetConfig").SelectedTab = ManagerFixture.Field<TabPage>(startInfo, "tabPageRadioNet");
            Assert.True(m_manager.WaitFor(() => Value(radio, "iTypeIndex") == "1"), "4G settings of PU_0002");

            tabs.SelectedTab = page.puConfigPuServer.tabPageServerTime;
            Assert.True(m_manager.WaitFor(() => Value(ManagerFixture.Field<StructView>(page.puConfigPuServer, "structViewTime"), "iMinute") == "30"), "time of PU_0002");
            Assert.True(m_manager.WaitFor(() => tabs.TabPages.Contains(page.puConfigCarInfo.tabPage_CarInfo) && tabs.TabPages.Contains(page.puConfigPoliceInfo.tabPagePoliceInfo)
                && tabs.TabPages.Contains(page.puConfigLinkAction.tabPage_LinkAction)), "vehicle, body camera and link action tabs");
            Assert.Equal("Officer Li", Value(page.puConfigPoliceInfo.tabPagePoliceInfo.structView, "szUserName"));
            Assert.Equal("Rear door open", ManagerFixture.Field<ListView>(page.puConfigLinkAction, "listViewLinkAction").Items[0].Text);
            StructView car = page.puConfigCarInfo.tabPage_CarInfo.structView;
            Assert.Equal("SH-A12345", Value(car, "szLicencePlate"));
            tabs.SelectedTab = page.puConfigCarInfo.tabPage_CarInfo;
            Cell(car, "szLicencePlate").Value = "SH-B67890";
            ManagerFixture.Call(startInfo, "buttonConfig_Click", null, EventArgs.Empty);
            m_manager.Pump(300);
            Cell(car, "szLicencePlate").Value = "";
            startInfo = OpenDevice("PU_0002");
            Assert.True(m_manager.WaitFor(() => Value(car, "szLicencePlate") == "SH-B67890"), "vehicle read back: " + Value(car, "szLicencePlate"));

            TabPage upload = ManagerFixture.Field<TabPage>(startInfo, "tabPageUploadConfig");
            CheckBox snapshots = ManagerFixture.Field<CheckBox>(startInfo, "snapshotAutoUploadCheckBox");
            CheckBox delete = ManagerFixture.Field<CheckBox>(startInfo, "delUploadedFileCheckBox");
            tabs.SelectedTab = upload;
            Assert.True(m_manager.WaitFor(() => snapshots.Enabled), "upload policy read");
            Assert.False(snapshots.Checked);
            snapshots.Checked = true;
            delete.Checked = true;
            ManagerFixture.Call(startInfo, "buttonConfig_Click", null, EventArgs.Empty);
            m_manager.Pump(300);

            snapshots.Checked = false;
            delete.Checked = false;
            tabs.SelectedTab = page.puConfigPuServer.tabPagePower;
            tabs.SelectedTab = upload;
            Assert.True(m_manager.WaitFor(() => snapshots.Enabled && snapshots.Checked), "upload policy read back");
            Assert.True(delete.Checked);
            Assert.False(ManagerFixture.Field<CheckBox>(startInfo, "imptFileAutoUploadCheckBox").Checked);
        }

        // A reboot from the device's menu takes the device off line and back, long enough for the tree to show
        // both; a device shut down from its page goes off line, in its group after the group's online device. Each
        // writes its operator message. The page of the device off line keeps "应用" off when its tab changes.
        [Fact]
        public void DeviceIsRebootedAndShutDown()
        {
            Assert.True(m_manager.WaitFor(() => PuNode("PU_0001") != null && PuNode("PU_0005") != null && PuNode("PU_0005").ImageIndex == 12), "devices");
            ManagerFixture.Call(m_deviceLeft, "SelectTreeNode", PuNode("PU_0001"));
            m_manager.Messages.Clear();
            ManagerFixture.Call(m_deviceLeft, "toolStripMenuItemPuRestart_Click", null, EventArgs.Empty);
            Assert.True(m_manager.WaitFor(() => m_manager.Messages.Exists(m => m.Contains("重启设备"))), string.Join(" ## ", m_manager.Messages));
            Assert.True(m_manager.WaitFor(() => PuNode("PU_0001").ImageIndex == 13), "PU_0001 off line in the tree while it reboots");
            Assert.True(m_manager.WaitFor(() => PuNode("PU_0001").ImageIndex == 12, 15000), "PU_0001 back on line in the tree");

            PuConf_StartInfo startInfo = OpenDevice("PU_0005");
            Button shutdown = ManagerFixture.Field<Button>(startInfo, "buttonDeviceShutdown");
            Assert.True(m_manager.WaitFor(() => shutdown.Enabled), "shut-down button");
            m_manager.Messages.Clear();
            ManagerFixture.Call(startInfo, "buttonDeviceShutdown_Click", null, EventArgs.Empty);
            Assert.True(m_manager.WaitFor(() => m_manager.Messages.Exists(m => m.Contains("关闭设备"))), string.Join(" ## ", m_manager.Messages));
            Assert.True(m_manager.WaitFor(() => PuNode("PU_0005").ImageIndex == 13), "PU_0005 off line");
            TreeNode group = Tree.Nodes[0].Nodes.Find("GRP_0003", false)[0];
            Assert.Equal("PU_0008,PU_0005", string.Join(",", group.Nodes.Cast<TreeNode>().Select(n => n.Name)));

            // the page of the device off line keeps "应用" off on every tab
            startInfo = OpenDevice("PU_0005");
            Button apply = ManagerFixture.Field<Button>(startInfo, "buttonConfig");
            Assert.False(apply.Enabled);
            ManagerFixture.Field<TabControl>(startInfo, "tabControlServerNetConf").SelectedTab = ManagerFixture.Field<TabPage>(startInfo, "tabPageMap");
            Assert.False(apply.Enabled, "应用 of a device off line on its map tab");
        }

        // The batch dialog lists the devices found by its filter; with none ticked it says so; the ticked ones
        // are deleted after the confirmation and leave the dialog, the tree and the server.
        [Fact]
        public void DevicesAreDeletedInABatch()
        {
            Assert.True(m_manager.WaitFor(() => PuNode("PU_0006") != null && PuNode("PU_0007") != null), "devices to delete");
            CuSession.Session session = m_manager.GlobalParam.garnemexSession.DefaultSession;
            string listed = null;
            m_manager.DialogHandlers[typeof(FormDeleteDevice)] = form => form.BeginInvoke((Action)(() =>
            {
                TreeView devices = ManagerFixture.Field<TreeView>(form, "treeViewDevices");
                ManagerFixture.Field<TextBox>(form, "filterText").Text = "Old camera";
                ManagerFixture.Call(form, "filterButton_Click", null, EventArgs.Empty);
                listed = string.Join(",", devices.Nodes.Cast<TreeNode>().Select(n => n.Name));
                ManagerFixture.Call(form, "button_DeleteDevice_Click", null, EventArgs.Empty);

                ManagerFixture.Field<CheckBox>(form, "checkBoxSelectAll").Checked = true;
                m_manager.DialogHandlers[typeof(WinMsgBox)] = box => ManagerFixture.Field<Button>(box, "buttonOK").PerformClick();
                ManagerFixture.Call(form, "button_DeleteDevice_Click", null, EventArgs.Empty);
                m_manager.WaitFor(() => devices.Nodes.Count == 0);
                form.Close();
            }));
            m_manager.Messages.Clear();
            ManagerFixture.Call(m_deviceLeft, "ToolStripMenuItemDeleteBatchPu_Click", null, EventArgs.Empty);
            Assert.Equal("PU_0006,PU_0007", listed);
            Assert.Contains(m_manager.Messages, m => m.Contains("请选择要批量删除的设备"));
            Assert.True(m_manager.WaitFor(() => PuNode("PU_0006") == null && PuNode("PU_0007") == null
                && session.GetPuByID("PU_0006") == null && session.GetPuByID("PU_0007") == null), "devices deleted");
            Assert.NotNull(PuNode("PU_0001"));
        }

        /// <summary>
        /// The user's mouse on the page's map: xdotool on the test's display, "{0}" standing for the map panel's window.
        /// The window is raised over those of other tests first, and the program given time to flush what it asked of
        /// X (such as the end of a menu's pointer grab).
        /// </summary>
        private void Mouse(Panel panelMap, string actions)
        {
            panelMap.FindForm().BringToFront();
            m_manager.Pump(100);
            Process.Start(new ProcessStartInfo("xdotool", string.Format(actions, panelMap.Handle)) { UseShellExecute = false }).WaitForExit();
        }

        // The device's point on the page's map is put at its position; the map's menu puts it where the map was
        // right-clicked, a drag moves it, and "应用" sends the position (CuSetPuDeviceInfo), which the device keeps and
        // the page reads back. The point's menu deletes it: set again, "应用" sends the new position, else none.
        [Fact]
        public void DevicePointIsMovedAndDeletedOnTheMap()
        {
            Assert.True(m_manager.WaitFor(() => PuNode("PU_0008") != null), "PU_0008");
            PuConf_StartInfo startInfo = OpenDevice("PU_0008");
            MapReviewer map = m_manager.GlobalParam.mapReviewer;
            Panel panelMap = ManagerFixture.Field<Panel>(startInfo, "panelMap");
            Func<BVMapAdapter.BVMAP_Point> shown = () =>
            {
                IntPtr param = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_PointParam)));
                BVMapAdapter.ManagedLayer_BVMapGetPointParam(m_manager.GlobalParam.bvMapHandle, ManagerFixture.Field<IntPtr>(map, "m_sharePoint"), param);
                BVMapAdapter.BVMAP_Point point = ((BVMapAdapter.BVMAP_PointParam)Marshal.PtrToStructure(param, typeof(BVMapAdapter.BVMAP_PointParam))).stPoint;
                Marshal.FreeHGlobal(param);
                return point;
            };
            // the device's entry in the stand-in's saved state
            Func<string> stored = () =>
            {
                string state = File.ReadAllText(Path.Combine(m_manager.DataDir, "ManagedLayer", "server.ini"));
                int start = state.IndexOf("[GARNEMEX_PUChannelInfo PU_0008]");
                int end = state.IndexOf("\n[", start);
                return state.Substring(start, (end < 0 ? state.Length : end) - start);
            };
            TabControl tabs = ManagerFixture.Field<TabControl>(startInfo, "tabControlServerNetConf");
            tabs.SelectedTab = ManagerFixture.Field<TabPage>(startInfo, "tabPageMap");
            Assert.True(m_manager.WaitFor(() => panelMap.Visible && shown().dLat == 30.0 && shown().dLng == 120.0), "point at the device's position: " + shown().dLat);

            // right click on the map, "设置当前设备位置": the point is where the map was clicked
            ContextMenuStrip mapMenu = ManagerFixture.Field<ContextMenuStrip>(startInfo, "contextMenuStripMapReview");
            Mouse(panelMap, "mousemove --window {0} 60 50 click 3");
            Assert.True(m_manager.WaitFor(() => mapMenu.Visible), "map menu");
            ManagerFixture.Field<ToolStripMenuItem>(startInfo, "toolStripMenuItemSetPuPos").PerformClick();
            BVMapAdapter.BVMAP_Point set = shown();
            Assert.NotEqual(30.0, set.dLat);

            // the point dragged down and right
            Mouse(panelMap, "mousemove --window {0} 60 50 mousedown 1 mousemove --window {0} 120 90 mouseup 1");
            // the program takes the position the engine reports for the drag
            CuSession.Pu pu = m_manager.GlobalParam.garnemexSession.DefaultSession.GetPuByID("PU_0008");
            Assert.True(m_manager.WaitFor(() => shown().dLat < set.dLat && shown().dLng > set.dLng && pu.position.dLat == shown().dLat), "point dragged: " + shown().dLat);
            BVMapAdapter.BVMAP_Point dragged = shown();
            ManagerFixture.Call(startInfo, "buttonConfig_Click", null, EventArgs.Empty);
            string lat = "iLatitude=" + (int)(dragged.dLat * 1e7) + "\n", lng = "iLongitude=" + (int)(dragged.dLng * 1e7) + "\n";
            Assert.True(m_manager.WaitFor(() => stored().Contains(lat) && stored().Contains(lng)), "position kept by the device: " + stored());

            pu.position = ManagerFixture.MapPoint(0, 0);
            OpenDevice("PU_0008");
            Assert.True(m_manager.WaitFor(() => Math.Abs(pu.position.dLat - dragged.dLat) < 1e-6 && Math.Abs(pu.position.dLng - dragged.dLng) < 1e-6), "position read back: " + pu.position.dLat);
            tabs.SelectedTab = ManagerFixture.Field<TabPage>(startInfo, "tabPageMap");

            // right click on the point, "删除点", then set again from the map's menu, "应用": the new position is kept
            ContextMenuStrip pointMenu = ManagerFixture.Field<ContextMenuStrip>(startInfo, "contextMenuStripMapPoint");
            Mouse(panelMap, "mousemove --window {0} 120 90 click 3");
            Assert.True(m_manager.WaitFor(() => pointMenu.Visible), "point menu");
            ManagerFixture.Field<ToolStripMenuItem>(startInfo, "toolStripMenuItemDelPoint").PerformClick();
            Mouse(panelMap, "mousemove --window {0} 60 50 click 3");
            Assert.True(m_manager.WaitFor(() => mapMenu.Visible), "map menu again");
            ManagerFixture.Field<ToolStripMenuItem>(startInfo, "toolStripMenuItemSetPuPos").PerformClick();
            ManagerFixture.Call(startInfo, "buttonConfig_Click", null, EventArgs.Empty);
            Assert.True(m_manager.WaitFor(() => stored().Contains("iLatitude=" + (int)(shown().dLat * 1e7) + "\n")), "position set again: " + stored());

            // deleted, "应用": no position kept
            Mouse(panelMap, "mousemove --window {0} 60 50 click 3");
            Assert.True(m_manager.WaitFor(() => pointMenu.Visible), "point menu again");
            ManagerFixture.Field<ToolStripMenuItem>(startInfo, "toolStripMenuItemDelPoint").PerformClick();
            ManagerFixture.Call(startInfo, "buttonConfig_Click", null, EventArgs.Empty);
            Assert.True(m_manager.WaitFor(() => stored().Contains("iLatitude=-2000000000")), "no position kept");
        }

        /// <summary>The next open-file dialog answers with this file (null: it is cancelled).</summary>
        private void AnswerFileDialog(string file)
        {
            m_manager.DialogHandlers[typeof(CommonDialog).GetNestedType("DialogForm", System.Reflection.BindingFlags.NonPublic)] = form =>
            {
                FileDialog dialog = ManagerFixture.Field<FileDialog>(form, "owner");
                if (file == null)
                {
                    ManagerFixture.Field<Button>(dialog, "cancelButton").PerformClick();
                    return;
                }
                ManagerFixture.Field<ComboBox>(dialog, "fileNameComboBox").Text = file;
                ManagerFixture.Field<Button>(dialog, "openSaveButton").PerformClick();
            };
        }

        /// <summary>A firmware file of the given size (the stand-in copies 200 KB every 100 ms).</summary>
        private string Firmware(string name, int kilobytes)
        {
            string file = Path.Combine(m_manager.DataDir, name);
            File.WriteAllBytes(file, new byte[kilobytes * 1024]);
            return file;
        }

        /// <summary>The upgrade the stand-in's device was told to make ("" if none).</summary>
        private string UpgradeOrdered(string id)
        {
            return StandInSection("GARNEMEX_PUCFG_Upgrade " + id + "/0");
        }

        /// <summary>A section of the stand-in's saved state, "" while it is not there.</summary>
        private string StandInSection(string name)
        {
            string state = File.ReadAllText(Path.Combine(m_manager.DataDir, "ManagedLayer", "server.ini"));
            int start = state.IndexOf("[" + name + "]");
            if (start < 0)
            {
                return "";
            }
            int end = state.IndexOf("\n[", start);
            return state.Substring(start, (end < 0 ? state.Length : end) - start);
        }

        // A device that is not upgrading lets a firmware file be picked (none picked: no upgrade); the file is
        // uploaded to the recorder (FileTransferOpen, "NRU_", /temp/<name>) with the progress bar, then the upgrade
        // is ordered (CuPuUpgrade) and its status polled (CuGetPuUpdateStatus) until the device is done.
        [Fact]
        public void FirmwareIsUploadedAndDeviceUpgradedFromItsPage()
        {
            Assert.True(m_manager.WaitFor(() => PuNode("PU_0009") != null), "PU_0009");
            PuConf_StartInfo startInfo = OpenDevice("PU_0009");
            Button open = ManagerFixture.Field<Button>(startInfo, "buttonOpenUpgradeFile");
            Button upgrade = ManagerFixture.Field<Button>(startInfo, "buttonUpgrade");
            TextBox file = ManagerFixture.Field<TextBox>(startInfo, "textBoxUpgradeFile");
            TextBox finished = ManagerFixture.Field<TextBox>(startInfo, "textBoxUpgradeTime");
            Label status = ManagerFixture.Field<Label>(startInfo, "labelUpgradeStatus");
            ProgressBar progress = ManagerFixture.Field<ProgressBar>(startInfo, "progressBarUpgradeStatus");
            Assert.True(m_manager.WaitFor(() => open.Enabled && open.Visible), "file button of a device that is not upgrading");

            AnswerFileDialog(null);
            ManagerFixture.Call(startInfo, "buttonOpenUpgradeFile_Click", null, EventArgs.Empty);
            Assert.Equal("", file.Text);
            Assert.False(upgrade.Enabled);

            string firmware = Firmware("mast_2.0.bin", 3000);
            AnswerFileDialog(firmware);
            ManagerFixture.Call(startInfo, "buttonOpenUpgradeFile_Click", null, EventArgs.Empty);
            Assert.Equal(firmware, file.Text);
            Assert.True(upgrade.Enabled);

            m_manager.DialogHandlers[typeof(WinMsgBox)] = box => ManagerFixture.Field<Button>(box, "buttonOK").PerformClick();
            ManagerFixture.Call(startInfo, "buttonUpgrade_Click", null, EventArgs.Empty);
            string uploaded = Path.Combine(m_manager.DataDir, "ManagedLayer", "remote", "NRU_", "temp", "mast_2.0.bin");
            System.Collections.Generic.HashSet<int> steps = new System.Collections.Generic.HashSet<int>();
            Assert.True(m_manager.WaitFor(() =>
            {
                steps.Add(progress.Value);
                return UpgradeOrdered("PU_0009").Contains("szFileName=mast_2.0.bin");
            }), "upgrade ordered");
            Assert.Contains(steps, v => v > 0 && v < 100);
            Assert.Equal(3000 * 1024, new FileInfo(uploaded).Length);
            Assert.Contains("szFTPID=NRU_", UpgradeOrdered("PU_0009"));
            Assert.Contains("szFilePath=/temp/", UpgradeOrdered("PU_0009"));

            Assert.True(m_manager.WaitFor(() => status.Text.Contains("正在升级")), "upgrading: " + status.Text);
            Assert.False(open.Visible);
            Assert.True(m_manager.WaitFor(() => finished.Text.StartsWith(DateTime.Now.Year + "-") && open.Visible && open.Enabled, 20000), "upgrade finished: " + finished.Text + " " + status.Text);
        }

        // A failed upload: the recorder cannot store the file; after its retries the page says so and lets a
        // file be picked again, no upgrade is ordered and the device no longer counts as upgrading.
        [Fact]
        public void FailedFirmwareUploadIsReported()
        {
            Assert.True(m_manager.WaitFor(() => PuNode("PU_0010") != null), "PU_0010");
            // a folder where the recorder would store the file
            string folder = Path.Combine(m_manager.DataDir, "ManagedLayer", "remote", "NRU_", "temp", "pole_2.0.bin");
            Directory.CreateDirectory(folder);
            try
            {
                PuConf_StartInfo startInfo = OpenDevice("PU_0010");
                Button open = ManagerFixture.Field<Button>(startInfo, "buttonOpenUpgradeFile");
                Assert.True(m_manager.WaitFor(() => open.Enabled && open.Visible), "file button");
                AnswerFileDialog(Firmware("pole_2.0.bin", 100));
                ManagerFixture.Call(startInfo, "buttonOpenUpgradeFile_Click", null, EventArgs.Empty);
                m_manager.DialogHandlers[typeof(WinMsgBox)] = box => ManagerFixture.Field<Button>(box, "buttonOK").PerformClick();
                m_manager.Messages.Clear();
                ManagerFixture.Call(startInfo, "buttonUpgrade_Click", null, EventArgs.Empty);
                Assert.True(m_manager.WaitFor(() => m_manager.Messages.Exists(m => m.Contains("升级PU_0010时上传固件失败"))), string.Join(" ## ", m_manager.Messages));
                Assert.Single(m_manager.Messages);
                Assert.True(open.Visible && open.Enabled);
                Assert.Equal("", UpgradeOrdered("PU_0010"));
                Assert.False(startInfo.bUpgradeTransferring(m_manager.GlobalParam.garnemexSession.DefaultSession.GetPuByID("PU_0010")), "upload given up still counted as running");
            }
            finally
            {
                Directory.Delete(folder);
            }
        }

        // A group upgrade whose uploads fail: each device's upload is retried for that device, and after the
        // retries each failure is told with its own device; no upgrade is ordered.
        [Fact]
        public void FailedGroupFirmwareUploadNamesEachDevice()
        {
            Func<TreeNode> groupNode = () => Tree.Nodes[0].Nodes.Find("GRP_0002", false).FirstOrDefault();
            Assert.True(m_manager.WaitFor(() => groupNode() != null && groupNode().Nodes.Find("PU_0009", false).Length == 1 && groupNode().Nodes.Find("PU_0010", false).Length == 1), "group GRP_0002 with its devices");
            // a folder where the recorder would store the file
            string folder = Path.Combine(m_manager.DataDir, "ManagedLayer", "remote", "NRU_", "temp", "masts_2.5.bin");
            Directory.CreateDirectory(folder);
            try
            {
                string firmware = Firmware("masts_2.5.bin", 100);
                m_manager.DialogHandlers[typeof(FormPuUpgrade)] = form => form.BeginInvoke((Action)(() =>
                {
                    AnswerFileDialog(firmware);
                    ManagerFixture.Call(form, "buttonOpenFile_Click", null, EventArgs.Empty);
                    m_manager.Messages.Clear();
                    ManagerFixture.Call(form, "buttonUpgrade_Click", null, EventArgs.Empty);
                }));
                ManagerFixture.Call(m_deviceLeft, "treeViewPuInfo_NodeMouseClick", Tree, new TreeNodeMouseClickEventArgs(groupNode(), MouseButtons.Right, 1, 0, 0));
                ManagerFixture.Call(m_deviceLeft, "toolStripMenuItemPuGroupUpgrade_Click", null, EventArgs.Empty);
                Assert.True(m_manager.WaitFor(() => m_manager.Messages.Exists(m => m.Contains("升级PU_0009时上传固件失败"))
                    && m_manager.Messages.Exists(m => m.Contains("升级PU_0010时上传固件失败"))), string.Join(" ## ", m_manager.Messages));
                Assert.Equal(2, m_manager.Messages.Count);
                Assert.DoesNotContain("masts_2.5.bin", UpgradeOrdered("PU_0009") + UpgradeOrdered("PU_0010"));
            }
            finally
            {
                Directory.Delete(folder);
            }
        }

        // "设备组升级..." on a group opens the upgrade dialog with the group's devices ticked ("设备升级..." on a device
        // with that device); without a file it says so; with one, each ticked device gets the file uploaded and its
        // upgrade ordered.
        [Fact]
        public void GroupFirmwareIsUpgradedFromTheTree()
        {
            Func<TreeNode> groupNode = () => Tree.Nodes[0].Nodes.Find("GRP_0002", false).FirstOrDefault();
            Assert.True(m_manager.WaitFor(() => groupNode() != null && groupNode().Nodes.Find("PU_0009", false).Length == 1 && groupNode().Nodes.Find("PU_0010", false).Length == 1), "group GRP_0002 with its devices");
            Func<CheckedListBox, string> ticked = list => string.Join(",", list.CheckedItems.Cast<object>().Select(i => i.ToString()));
            string fromDevice = null;
            m_manager.DialogHandlers[typeof(FormPuUpgrade)] = form => form.BeginInvoke((Action)(() =>
            {
                fromDevice = ticked(ManagerFixture.Field<CheckedListBox>(form, "checkedListBoxPu"));
                form.Close();
            }));
            ManagerFixture.Call(m_deviceLeft, "treeViewPuInfo_NodeMouseClick", Tree, new TreeNodeMouseClickEventArgs(PuNode("PU_0010"), MouseButtons.Right, 1, 0, 0));
            ManagerFixture.Call(m_deviceLeft, "toolStripMenuItemPuUpgrade_Click", null, EventArgs.Empty);
            Assert.Equal("Pole camera(PU_0010)", fromDevice);

            string firmware = Firmware("masts_3.0.bin", 300);
            string fromGroup = null;
            m_manager.DialogHandlers[typeof(FormPuUpgrade)] = form => form.BeginInvoke((Action)(() =>
            {
                fromGroup = ticked(ManagerFixture.Field<CheckedListBox>(form, "checkedListBoxPu"));
                m_manager.Messages.Clear();
                ManagerFixture.Call(form, "buttonUpgrade_Click", null, EventArgs.Empty);
                m_manager.Messages.Add("dialog open: " + form.Visible);
                AnswerFileDialog(firmware);
                ManagerFixture.Call(form, "buttonOpenFile_Click", null, EventArgs.Empty);
                ManagerFixture.Call(form, "buttonUpgrade_Click", null, EventArgs.Empty);
            }));
            ManagerFixture.Call(m_deviceLeft, "treeViewPuInfo_NodeMouseClick", Tree, new TreeNodeMouseClickEventArgs(groupNode(), MouseButtons.Right, 1, 0, 0));
            ManagerFixture.Call(m_deviceLeft, "toolStripMenuItemPuGroupUpgrade_Click", null, EventArgs.Empty);
            Assert.Equal("Mast camera(PU_0009),Pole camera(PU_0010)", fromGroup);
            Assert.Contains(m_manager.Messages, m => m.Contains("请指定升级文件"));
            Assert.Contains("dialog open: True", m_manager.Messages);
            Assert.True(m_manager.WaitFor(() => UpgradeOrdered("PU_0009").Contains("szFileName=masts_3.0.bin") && UpgradeOrdered("PU_0010").Contains("szFileName=masts_3.0.bin")),
                "upgrades ordered: " + UpgradeOrdered("PU_0009") + " / " + UpgradeOrdered("PU_0010"));
            Assert.Equal(300 * 1024, new FileInfo(Path.Combine(m_manager.DataDir, "ManagedLayer", "remote", "NRU_", "temp", "masts_3.0.bin")).Length);
        }

        // "移动到设备组" on a device of a group moves it into the group picked: it leaves its old group, in the tree
        // and on the server (a device stands in one group at a time); a deleted device leaves its group.
        [Fact]
        public void DeviceMovedToAnotherGroupLeavesItsOldGroup()
        {
            Func<string, TreeNode> groupNode = id => Tree.Nodes[0].Nodes.Find(id, false).FirstOrDefault();
            Func<string, string, bool> inGroup = (group, pu) => groupNode(group) != null && groupNode(group).Nodes.ContainsKey(pu);
            Assert.True(m_manager.WaitFor(() => inGroup("GRP_0004", "PU_0011") && groupNode("GRP_0001") != null), "group GRP_0004 with PU_0011");
            ManagerFixture.Call(m_deviceLeft, "treeViewPuInfo_NodeMouseClick", Tree, new TreeNodeMouseClickEventArgs(groupNode("GRP_0004").Nodes["PU_0011"], MouseButtons.Right, 1, 0, 0));
            ManagerFixture.Field<ToolStripMenuItem>(m_deviceLeft, "toolStripMenuItemMovePu2RemoteGroup").DropDownItems.Cast<ToolStripItem>()
                .Single(i => (string)i.Tag == "GRP_0001").PerformClick();
            Assert.True(m_manager.WaitFor(() => inGroup("GRP_0001", "PU_0011") && !inGroup("GRP_0004", "PU_0011")), "not moved in the tree");
            Assert.DoesNotContain("PU_0011", StandInSection("GARNEMEX_PUCFG_GroupInfo GRP_0004"));

            CuSession.Session session = m_manager.GlobalParam.garnemexSession.DefaultSession;
            NetworkCmdSend.NetCommand cmd = new NetworkCmdSend.NetCommand();
            cmd.commandData = cmd.pu = session.GetPuByID("PU_0011");
            m_deviceLeft.GetType().GetMethod("deletePu", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(m_deviceLeft, new object[] { cmd });
            Assert.True(m_manager.WaitFor(() => session.GetPuByID("PU_0011") == null), "device deleted");
            Assert.DoesNotContain("PU_0011", StandInSection("GARNEMEX_PUCFG_GroupInfo GRP_0001"));
        }

        // The gate camera holds no vehicle, body camera or clock: its page gets no vehicle or body camera
        // tab and shows no device time.
        [Fact]
        public void DeviceWithoutVehicleBodyCameraOrClockShowsNone()
        {
            Assert.True(m_manager.WaitFor(() => PuNode("PU_0001") != null && m_manager.GlobalParam.garnemexSession.DefaultSession.GetPuByID("PU_0001").onlineStatus), "PU_0001");
            PuConf_StartInfo startInfo = OpenDevice("PU_0001");
            GlobalPage page = m_manager.GlobalParam.globalPage;
            TabControl tabs = ManagerFixture.Field<TabControl>(startInfo, "tabControlServerNetConf");
            tabs.SelectedTab = page.puConfigPuServer.tabPageServerTime;
            m_manager.Pump(1000);
            Assert.False(tabs.TabPages.Contains(page.puConfigCarInfo.tabPage_CarInfo) || tabs.TabPages.Contains(page.puConfigPoliceInfo.tabPagePoliceInfo), "vehicle or body camera tab");
            Assert.Null(Value(ManagerFixture.Field<StructView>(page.puConfigPuServer, "structViewTime"), "iYear"));
        }

        // With 不显示离线设备 ticked, a device that goes off line leaves the tree and the online count.
        [Fact]
        public void HiddenOfflineDeviceLeavesTheOnlineCount()
        {
            CuSession.Session session = m_manager.GlobalParam.garnemexSession.DefaultSession;
            Func<string> counts = () => "在线: " + session.puList.Cast<CuSession.Pu>().Count(p => p.onlineStatus) + " / 全部: " + session.puList.Count;
            Label count = ManagerFixture.Field<Label>(ManagerFixture.Field<PuQuantityShow>(m_deviceLeft, "puQuantityShowManageLeft"), "labelQuantity");
            CheckBox hide = ManagerFixture.Field<CheckBox>(ManagerFixture.Field<LoadPuList>(m_deviceLeft, "loadPuListControl"), "checkBoxHideOffline");
            Assert.True(m_manager.WaitFor(() => PuNode("PU_0002") != null && session.GetPuByID("PU_0002").onlineStatus), "PU_0002");
            hide.Checked = true;
            try
            {
                ManagerFixture.Call(m_deviceLeft, "SelectTreeNode", PuNode("PU_0002"));
                ManagerFixture.Call(m_deviceLeft, "toolStripMenuItemPuRestart_Click", null, EventArgs.Empty);
                Assert.True(m_manager.WaitFor(() => PuNode("PU_0002") == null), "PU_0002 still in the tree");
                Assert.Equal(counts(), count.Text);
                Assert.True(m_manager.WaitFor(() => PuNode("PU_0002") != null, 20000), "PU_0002 not back");
                Assert.Equal(counts(), count.Text);
            }
            finally
            {
                hide.Checked = false;
            }
        }
    }
}
