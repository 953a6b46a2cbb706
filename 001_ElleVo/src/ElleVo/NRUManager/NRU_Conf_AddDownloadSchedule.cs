/*
 * An editor panel for one NRU download schedule. It lists the session's devices and their
 * sound/video channels in a tri-state tree, and loads an existing schedule into the form. It
 * checks the user's input and packs the form into a native schedule struct. Callers use
 * setSchedule to fill the form, then checkValid, then getScheduleStruct. getScheduleStruct
 * allocates unmanaged device and channel arrays that only freeMem releases, so each result must be
 * passed to freeMem once. The checkbox handlers keep each date picker's own checkbox opposite to
 * its "all history" or "never end" box. They also keep at least one file type and one network type
 * checked.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;  // For Marshal
using System.Text.RegularExpressions;  // For Regex

using SelraRix;
using ElleVo.NRUManager;
using ElleVo.CustomControls;
using ElleVo.PUControlManager; // For PuConf_TimeSlice


namespace ElleVo.NRUManager
{
    public partial class NRU_Conf_AddDownloadSchedule : UserControl
    {
        /// <summary>
        /// Indexes into imageListPu. An offline device or channel uses its base index plus
        /// IMG_DEVICE_IDX_OFFLINE: device 0 becomes 1 and channel 2 becomes 3, which are the
        /// offline bitmaps in the designer's key list.
        /// </summary>
        private const int IMG_DEVICE_IDX_PU = 0;
        private const int IMG_DEVICE_IDX_CHANNEL = 2;
        private const int IMG_DEVICE_IDX_OFFLINE = 1;
        private const int TREE_NODE_LEVEL_PU = 0;
        private const int TREE_NODE_LEVEL_CHANNEL = 1;
        /// <summary>
        /// Sizes every per-day array here, in WeekPlan, and in the schedule structs; each day holds
        /// six time slices.
        /// </summary>
        private const int WEEK_HAS_SEVEN_DAY = 7;

        /// <summary>
        /// Holds the loaded schedule's time slices as begin/end DateTime pairs per day; setWeekPlan
        /// rebuilds it.
        /// </summary>
        private WeekPlan m_weekPlan;

        /// <summary>
        /// Shared application state: the session with the device list, and the interface adapter
        /// used to request a new list.
        /// </summary>
        ManagerGlobalParam m_globalParam;

        /// <summary>
        /// Last search hit. SearchOnUserInput starts the next search from here, so repeated clicks
        /// step through later matches.
        /// </summary>
        private System.Windows.Forms.TreeNode m_tnCurrent;

        /// <summary>
        /// InitializeComponent must run before any control is touched. The tree is then widened to
        /// match the time slice control, so both line up on the panel.
        /// </summary>
        public NRU_Conf_AddDownloadSchedule(ManagerGlobalParam global)
        {
            m_globalParam = global;

            m_weekPlan = new WeekPlan();

            InitializeComponent();

            treeViewPuList.Width = puConf_TimeSlice_NRU_Download.Width;
            // Images 4, 5 and 6 in imageListPu are the selected, subselected and unselected
            // bitmaps drawn in place of the standard check boxes.
            treeViewPuList.CheckedImageIndex = 4;
            treeViewPuList.IndeterminateImageIndex = 5;
            treeViewPuList.UncheckedImageIndex = 6;
            treeViewPuList.UseCustomImages = true;

            InitTheDialog();
            // 只是使用设备树的排序方法
            treeViewPuList.TreeViewNodeSorter = new TreeSort();
        }

        /// <summary>
        /// Defaults for a new schedule: download recordings, start from all history and never end.
        /// Each assignment raises its CheckedChanged handler, which brings the matching date picker
        /// in line.
        /// </summary>
        private void InitTheDialog()
        {
            checkBox_DownloadRecord.Checked = true;
            checkBox_DownloadAll.Checked = true;
            checkBox_NerverEnd.Checked = true;
        }

        /// <summary>
        /// Rebuilds the tree from the session first, which drops any earlier checks. Then it copies
        /// the schedule's fields into the controls and checks its channels. With a null schedule
        /// the form keeps its defaults and shows an unchecked tree. BeginUpdate is paired with
        /// EndUpdate on both return paths.
        /// </summary>
        public void setSchedule(NruManage.Schedule schedule)
        {
            treeViewPuList.BeginUpdate();
            refreshPuList();

            if (schedule == null)
            {
                treeViewPuList.EndUpdate();
                return;
            }

            // The prefix is stripped only when it starts the name, and getScheduleStruct adds it
            // back. Example: "DOWN_gate" shows as "gate", while "gate_DOWN_" is shown unchanged.
            const string DEFAULT_NAME_PREFIX = "DOWN_";
            int index = schedule.name.IndexOf(DEFAULT_NAME_PREFIX);
            if (index == 0)
            {
                textBox_DownloadName.Text = schedule.name.Substring(DEFAULT_NAME_PREFIX.Length);
            }
            else
            {
                textBox_DownloadName.Text = schedule.name;
            }

            // beginNow maps to the "all history" box. Otherwise the stored begin time goes into
            // the picker, and the picker's checkbox is set explicitly.
            if (schedule.beginNow)
            {
                checkBox_DownloadAll.Checked = true;
                dateTimePicker_DownloadBeginTime.Checked = false;
            }
            else
            {
                dateTimePicker_DownloadBeginTime.Value = schedule.beginTime;
                dateTimePicker_DownloadBeginTime.Checked = true;
                checkBox_DownloadAll.Checked = false;
            }

            if (schedule.neverEnd)
            {
                checkBox_NerverEnd.Checked = true;
                dateTimePicker_DownloadEndTime.Checked = false;
            }
            else
            {
                dateTimePicker_DownloadEndTime.Value = schedule.endTime;
                dateTimePicker_DownloadEndTime.Checked = true;
                checkBox_NerverEnd.Checked = false;
            }

            // iDownFileType is a bit mask: 1 for recordings, 2 for pictures, 8 for audio, the same
            // bits getScheduleStruct writes. Example: 9 sets recordings and audio and clears
            // pictures.
            if ((1 & schedule.iDownFileType) == 1)
            {
                checkBox_DownloadRecord.Checked = true;
            }
            else
            {
                checkBox_DownloadRecord.Checked = false;
            }

            if ((2 & schedule.iDownFileType) == 2)
            {
                checkBox_DownloadPicture.Checked = true;
            }
            else
            {
                checkBox_DownloadPicture.Checked = false;
            }

            // 音频下载类型
            if ((8 & schedule.iDownFileType) == 8)
            {
                checkBox_DownloadAudio.Checked = true;
            }
            else
            {
                checkBox_DownloadAudio.Checked = false;
            }

            // A zero mask is treated as every file type selected.
            if (schedule.iDownFileType == 0)
            {
                checkBox_DownloadRecord.Checked = true;
                checkBox_DownloadPicture.Checked = true;
                checkBox_DownloadAudio.Checked = true;
            }

            // 设置网络类型
            checkBoxDTEthernet.Checked = ((2 & schedule.iNetThrough) == 2) || (schedule.iNetThrough == 0);
            // iNetThrough uses bit 2 for Ethernet, 4 for WiFi and 8 for radio, matching
            // getScheduleStruct, and zero checks all three. Example: 6 checks Ethernet and WiFi
            // and leaves radio unchecked.
            checkBoxDTWifi.Checked = ((4 & schedule.iNetThrough) == 4) || (schedule.iNetThrough == 0);
            checkBoxDTRadio.Checked = ((8 & schedule.iNetThrough) == 8) || (schedule.iNetThrough == 0);

            setWeekPlan(schedule.weekPlan);

            // A device in the schedule but not in the session still gets a node so its channels
            // can be shown checked. Its text is only the part of the id after the first underscore
            // in parentheses, with no "[|]" separator. Example: "A_123_x" shows as "(123)".
            foreach (NruManage.SchedulePu scheduleUnit in schedule.puList)
            {
                if (findPuNode(scheduleUnit.puId) == null)
                {
                    string[] idParts = scheduleUnit.puId.Split('_');
                    TriStateTreeNode nodePu = new TriStateTreeNode
                    {
                        Name = scheduleUnit.puId,
                        Text = string.Format("({0})", idParts.Length < 2 ? scheduleUnit.puId : idParts[1]),
                        SelectedImageIndex = IMG_DEVICE_IDX_PU,
                        ImageIndex = IMG_DEVICE_IDX_PU,
                        IsContainer = true
                    };

                    // Adding 1 turns the device image into the offline one (0 to 1), since this
                    // device is not in the current list.
                    nodePu.ImageIndex += 1;
                    nodePu.SelectedImageIndex += 1;

                    // Channel nodes for a missing device show their index as text and use the
                    // offline channel image (2 + 1 = 3).
                    foreach (int channelIdx in scheduleUnit.channelList)
                    {
                        TriStateTreeNode nodeChannel = new TriStateTreeNode
                        {
                            Tag = channelIdx,
                            Text = channelIdx.ToString(),
                            SelectedImageIndex = IMG_DEVICE_IDX_CHANNEL + IMG_DEVICE_IDX_OFFLINE,
                            ImageIndex = IMG_DEVICE_IDX_CHANNEL + IMG_DEVICE_IDX_OFFLINE,
                            IsContainer = false
                        };
                        nodePu.Nodes.Add(nodeChannel);
                    }

                    treeViewPuList.Nodes.Add(nodePu);
                }
            }

            // This runs only after every device node exists, so channels of both live and
            // placeholder devices can be found. Scheduled channels with no matching node are
            // skipped.
            foreach (NruManage.SchedulePu schedulePu in schedule.puList)
            {
                foreach (int connelIdx in schedulePu.channelList)
                {
                    TriStateTreeNode node = findChannelNode(schedulePu.puId, connelIdx) as TriStateTreeNode;
                    if (node != null)
                    {
                        treeViewPuList.SetNodeState(node, true, false);
                    }
                }
            }

            // Sorting comes last so the appended placeholder devices take their place among the
            // session's devices.
            treeViewPuList.Sort();

            treeViewPuList.EndUpdate();
        }

        /// <summary>
        /// Clears the tree and rebuilds it from the session's device list; with no session or no
        /// list the tree stays empty. Each device node is named by its full id and shows
        /// "name[|](number)". The number is the second underscore-separated part of the id, or the
        /// whole id if it has no underscore. Example: id "X_42" named "Gate" gives "Gate[|](42)".
        /// Only sound/video channels become children, tagged with their channel number.
        /// </summary>
        private void refreshPuList()
        {
            treeViewPuList.Nodes.Clear();

            if (m_globalParam.garnemexSession == null || m_globalParam.garnemexSession.PuList == null)
            {
                return;
            }

            foreach (CuSession.Pu pu in m_globalParam.garnemexSession.PuList)
            {
                string[] idParts = pu.id.Split('_');
                string puNo = string.Empty;
                if (idParts.Length < 2)
                {
                    puNo = pu.id;
                }
                else
                {
                    puNo = idParts[1];
                }

                TriStateTreeNode puNode = new TriStateTreeNode
                {
                    Name = pu.id,
                    // 先用冒号（[|]）分开
                    Text = string.Format("{0}[|]({1})", pu.Name, puNo),
                    SelectedImageIndex = IMG_DEVICE_IDX_PU,
                    ImageIndex = IMG_DEVICE_IDX_PU,
                    IsContainer = true
                };
                // Offline devices and all their channels switch to the offline image by adding 1
                // to the base index.
                if (!pu.onlineStatus)
                {
                    puNode.ImageIndex += IMG_DEVICE_IDX_OFFLINE;
                    puNode.SelectedImageIndex += IMG_DEVICE_IDX_OFFLINE;
                }

                foreach (CuSession.Channel channel in pu.channel.deviceInfo)
                {
                    if (channel.isSoundVideoChannel)
                    {
                        TriStateTreeNode chNode = new TriStateTreeNode
                        {
                            Tag = channel.channelNo,
                            Text = channel.channelName,
                            SelectedImageIndex = IMG_DEVICE_IDX_CHANNEL,
                            ImageIndex = IMG_DEVICE_IDX_CHANNEL,
                            IsContainer = false
                        };
                        if (!pu.onlineStatus)
                        {
                            chNode.ImageIndex += IMG_DEVICE_IDX_OFFLINE;
                            chNode.SelectedImageIndex += IMG_DEVICE_IDX_OFFLINE;
                        }
                        puNode.Nodes.Add(chNode);
                    }
                }

                treeViewPuList.Nodes.Add(puNode);
            }
        }

        /// <summary>
        /// Rebuilds the tree from the current device list, so any checks the user made are lost.
        /// </summary>
        public void onGetPuList()
        {
            refreshPuList();
        }

        /// <summary>
        /// Looks only at top-level nodes and compares the full device id case-insensitively under
        /// the current culture; returns null when nothing matches.
        /// </summary>
        private TreeNode findPuNode(String puId)
        {
            foreach (TreeNode node in treeViewPuList.Nodes)
            {
                if (node.Name.Equals(puId, StringComparison.CurrentCultureIgnoreCase))
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>
        /// Searches the channels of the device node with this id and matches on the Tag set when
        /// the node was built; returns null if either the device or the channel is missing.
        /// </summary>
        private TreeNode findChannelNode(String puId, int channelIdx)
        {
            foreach (TreeNode node in treeViewPuList.Nodes)
            {
                if (node.Name.Equals(puId, StringComparison.CurrentCultureIgnoreCase))
                {
                    foreach (TreeNode connelNode in node.Nodes)
                    {
                        if (((int)connelNode.Tag) == channelIdx)
                        {
                            return connelNode;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Turns each day's list of GARNEMEX_DayTimeSlice into the fixed 7 × 6 layout that the time
        /// slice control shows, and mirrors the slices into m_weekPlan. An exception, such as a day
        /// with more than six slices or more than seven days, ends the method silently, and the
        /// control is then not updated.
        /// </summary>
        private void setWeekPlan(ArrayList[] week)
        {
            GARNEMEX_NRU_SCHEDULE_TIME scheduleTime = new GARNEMEX_NRU_SCHEDULE_TIME();
            scheduleTime.NruScheduleDay = new Max_Time_Slice_Count[WEEK_HAS_SEVEN_DAY];
            for (int i = 0; i < WEEK_HAS_SEVEN_DAY; i++)
            {
                scheduleTime.NruScheduleDay[i].maxTimeSlice = new GARNEMEX_DayTimeSlice[6];
            }

            try
            {
                // Cleared first so slices from an earlier schedule do not remain in days that now
                // have fewer slices.
                m_weekPlan.clear();
                for (int i = 0; i < week.Length; i++)
                {
                    m_weekPlan.validTimeSliceCnt[i] = week[i].Count;
                    for (int j = 0; j < week[i].Count; j++)
                    {
                        GARNEMEX_DayTimeSlice dayTimeSlice = (GARNEMEX_DayTimeSlice)(week[i][j]);
                        scheduleTime.NruScheduleDay[i].maxTimeSlice[j] = (GARNEMEX_DayTimeSlice)(week[i][j]);
                        // Only the time of day matters, so every slice is placed on the same fixed
                        // calendar day.
                        m_weekPlan.weekDay[i][j][0] = new DateTime(2001, 1, 1, dayTimeSlice.cHourBegin, dayTimeSlice.cMinuteBegin, dayTimeSlice.cSecondBegin);
                        m_weekPlan.weekDay[i][j][1] = new DateTime(2001, 1, 1, dayTimeSlice.cHourEnd, dayTimeSlice.cMinuteEnd, dayTimeSlice.cSecondEnd);
                    }
                }

                // The control is updated only after every day converts without error.
                puConf_TimeSlice_NRU_Download.showTimeSlice(scheduleTime.NruScheduleDay);
            }
            catch
            { }
        }

        /// <summary>
        /// Shows a message and returns false at the first failed rule. The rules are checked in
        /// this order: empty name, underscore in the name, duplicate name, end before begin, begin
        /// in the future, then device selection. Returns true only when at least one device or
        /// channel is selected and every selected entry still exists.
        /// </summary>
        public bool checkValid(NruManage.Nru nru)
        {
            if (textBox_DownloadName.Text.Length == 0)
            {
                MessageBox.Show(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "名字不能为空"));
                return false;
            }

            int uSplitterIndex;
            const string splitterText = "_";
            uSplitterIndex = textBox_DownloadName.Text.IndexOf(splitterText);
            // Example: "gate_1" has its underscore at index 4 and is rejected.
            if (uSplitterIndex > 0)
            {
                MessageBox.Show(MultiLanguage.ConvertString("SHOW_BOX_MSG", "NAME_NO_UNDERLINE", "名称不能有下划线"));
                return false;
            }

            // The duplicate check runs only while the name box is enabled, and looks up the name
            // as typed, without the prefix.
            if (textBox_DownloadName.Enabled && (nru.getSchedule(textBox_DownloadName.Text) != null))
            {
                MessageBox.Show(MultiLanguage.ConvertString("SHOW_BOX_MSG", "NO_SAME_NAME", "不能与当前下载计划重名"));
                return false;
            }

            // The order of the two times is compared only when both pickers are in use.
            if (!checkBox_DownloadAll.Checked &&
                !checkBox_NerverEnd.Checked &&
                dateTimePicker_DownloadBeginTime.Value > dateTimePicker_DownloadEndTime.Value)
            {
                MessageBox.Show(MultiLanguage.ConvertString("SHOW_BOX_MSG", "END_TIME_EARLIER_BEGIN_TIME", "下载结束时间不能早于开始时间"));
                return false;
            }

            if (!checkBox_DownloadAll.Checked && dateTimePicker_DownloadBeginTime.Value > DateTime.Now)
            {
                MessageBox.Show(MultiLanguage.ConvertString("SHOW_BOX_MSG", "BEGIN_TIME_LATER_CUR_TIME", "下载开始时间不能迟于当前时间"));
                return false;
            }

            // Walks the device nodes until one counts as selected. A device node that is checked
            // or partly checked, and whose device is no longer in the session, fails the check. A
            // fully unchecked device node is scanned channel by channel instead.
            bool selected = false;
            foreach (TriStateTreeNode nodePuTemp in treeViewPuList.Nodes)
            {
                // 检测设备是否在线
                CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, nodePuTemp.Name);
                if (pu == null && nodePuTemp.CheckState != System.Windows.Forms.CheckState.Unchecked)
                {
                    CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "设备已不存在: ") + nodePuTemp.Text,
                        MessageBoxIcon.Error, MessageBoxButtons.OK);
                    return false;
                }

                if (nodePuTemp.CheckState != System.Windows.Forms.CheckState.Unchecked)
                {
                    selected = true;
                    break;
                }
                else if (pu != null)
                {
                    foreach (TriStateTreeNode nodeChannelTemp in nodePuTemp.Nodes)
                    {
                        // A channel is treated as gone when its index is at or past the device's
                        // channel count. Example: DeviceCount 4 and Tag 4 fails.
                        if ((int)nodeChannelTemp.Tag >= pu.channel.DeviceCount && nodeChannelTemp.CheckState != System.Windows.Forms.CheckState.Unchecked)
                        {
                            CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "设备已不存在: ") + nodePuTemp.Text
                            + MultiLanguage.ConvertString2("SHOW_BOX_MSG", " 通道") + nodeChannelTemp.Tag, MessageBoxIcon.Error, MessageBoxButtons.OK);
                            return false;
                        }
                        if (nodeChannelTemp.CheckState != System.Windows.Forms.CheckState.Unchecked)
                        {
                            selected = true;
                            break;
                        }
                    }
                    
                    if (selected)
                    {
                        break;
                    }
                }
            }

            if (!selected)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG", "NO_DEVICE_SELECTED", "未选择执行下载计划的设备"),
                        MessageBoxIcon.Error, MessageBoxButtons.OK);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a GARNEMEX_NRUCFG_Storage_Schedule from the form and returns it boxed. It returns
        /// null when more than 1000 devices are selected. Otherwise the result holds unmanaged
        /// memory for the device array and each device's channel array, which must be released with
        /// freeMem.
        /// </summary>
        public Object getScheduleStruct()
        {
            GARNEMEX_NRUCFG_Storage_Schedule schedule = new GARNEMEX_NRUCFG_Storage_Schedule();

            schedule.szName = textBox_DownloadName.Text;
            const string DEFAULT_NAME_PREFIX = "DOWN_";
            // The prefix is added unless the name already starts with it. Example: "gate" becomes
            // "DOWN_gate", "DOWN_gate" stays as it is, and "aDOWN_" becomes "DOWN_aDOWN_".
            int index = schedule.szName.IndexOf(DEFAULT_NAME_PREFIX);
            if (-1 == index || index > 0)
            {
                schedule.szName = schedule.szName.Insert(0, DEFAULT_NAME_PREFIX);
            }

            // Seven days of six slices each, allocated here and filled by the time slice control.
            schedule.stWeek = new Max_Time_Slice_Count[WEEK_HAS_SEVEN_DAY];

            for (int i = 0; i < WEEK_HAS_SEVEN_DAY; i++)
            {
                schedule.stWeek[i].maxTimeSlice = new GARNEMEX_DayTimeSlice[6];
            }

            puConf_TimeSlice_NRU_Download.getTimeSlice(schedule.stWeek);

            // "All history" is written as a fixed earliest timestamp rather than the picker value.
            if (checkBox_DownloadAll.Checked)
            {
                schedule.stBegin.iYear = 1970;
                schedule.stBegin.iMonth = schedule.stBegin.iDay = 1;
                schedule.stBegin.iHour = schedule.stBegin.iMinute = schedule.stBegin.iSecond = 0;
            }
            else
            {
                // The picker value is split into the struct's short year and byte fields.
                schedule.stBegin.iYear = (short)this.dateTimePicker_DownloadBeginTime.Value.Year;
                schedule.stBegin.iMonth = (byte)this.dateTimePicker_DownloadBeginTime.Value.Month;
                schedule.stBegin.iDay = (byte)this.dateTimePicker_DownloadBeginTime.Value.Day;
                schedule.stBegin.iHour = (byte)this.dateTimePicker_DownloadBeginTime.Value.Hour;
                schedule.stBegin.iMinute = (byte)this.dateTimePicker_DownloadBeginTime.Value.Minute;
                schedule.stBegin.iSecond = (byte)this.dateTimePicker_DownloadBeginTime.Value.Second;
            }

            // "Never end" is written as a fixed far-future year instead of the picker value.
            if (checkBox_NerverEnd.Checked)
            {
                schedule.stEnd.iYear = 9999;
                schedule.stEnd.iMonth = schedule.stEnd.iDay = 1;
                schedule.stEnd.iHour = schedule.stEnd.iMinute = schedule.stEnd.iSecond = 0;
            }
            else
            {
                schedule.stEnd.iYear = (short)this.dateTimePicker_DownloadEndTime.Value.Year;
                schedule.stEnd.iMonth = (byte)this.dateTimePicker_DownloadEndTime.Value.Month;
                schedule.stEnd.iDay = (byte)this.dateTimePicker_DownloadEndTime.Value.Day;
                schedule.stEnd.iHour = (byte)this.dateTimePicker_DownloadEndTime.Value.Hour;
                schedule.stEnd.iMinute = (byte)this.dateTimePicker_DownloadEndTime.Value.Minute;
                schedule.stEnd.iSecond = (byte)this.dateTimePicker_DownloadEndTime.Value.Second;
            }

            // Collects one device struct for each device node with at least one checked channel.
            ArrayList arraylist = new ArrayList();
            foreach (TriStateTreeNode node in treeViewPuList.Nodes)
            {
                ArrayList arraylist2 = new ArrayList();
                // A fully checked device sends all its child channels. A partly checked or
                // unchecked device goes to the else branch, which sends only its checked children.
                if (node.CheckState == System.Windows.Forms.CheckState.Checked)
                {
                    GARNEMEX_NRUCFG_Storage_PU pu = new GARNEMEX_NRUCFG_Storage_PU();
                    pu.szID = node.Name;
                    pu.iChannelCount = node.Nodes.Count;
                    // A fully checked device sends every child channel. n children take n ×
                    // SizeOf(GARNEMEX_NRUCFG_Storage_Channel) bytes, filled in tree order.
                    pu.pChannel = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_Storage_Channel)) * pu.iChannelCount);

                    foreach (TreeNode tn in node.Nodes)
                    {
                        GARNEMEX_NRUCFG_Storage_Channel channel = new GARNEMEX_NRUCFG_Storage_Channel();
                        channel.bRecordAudio = 0;

                        // 下载文件类型
                        int downTypeTemp = 0;
                        // Every channel gets the same masks, built from the form's checkboxes, and
                        // setSchedule decodes the same bits. Example: recordings and audio give 1
                        // | 8 = 9.
                        if (checkBox_DownloadPicture.Checked) downTypeTemp |= 2;
                        if (checkBox_DownloadRecord.Checked) downTypeTemp |= 1;
                        if (checkBox_DownloadAudio.Checked) downTypeTemp |= 8;
                        channel.iDownFileType = downTypeTemp;
                        // 下载网络类型
                        int netTypeTemp = 0;
                        // Example: Ethernet and radio give 2 | 8 = 10.
                        if (checkBoxDTEthernet.Checked) netTypeTemp |= 2;
                        if (checkBoxDTWifi.Checked) netTypeTemp |= 4;
                        if (checkBoxDTRadio.Checked) netTypeTemp |= 8;
                        channel.iNetThrough = netTypeTemp;

                        channel.iChannelIndex = (int)tn.Tag;
                        arraylist2.Add(channel);
                    }

                    // Copies the channel structs one after another into the block. The last
                    // argument is false because the block is fresh and holds no earlier structure
                    // to release.
                    IntPtr ptrChannel = pu.pChannel;
                    for (int i = 0; i < arraylist2.Count; i++)
                    {
                        Marshal.StructureToPtr(((GARNEMEX_NRUCFG_Storage_Channel)arraylist2[i]), ptrChannel, false);
                        ptrChannel = ptrChannel + Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_Storage_Channel));
                    }
                    arraylist.Add(pu);
                }
                else
                {
                    // Only fully checked children are collected; a device with none adds nothing
                    // to the schedule.
                    ArrayList checkedNodes = new ArrayList();

                    foreach (TriStateTreeNode n in node.Nodes)
                    {
                        if (n.CheckState == System.Windows.Forms.CheckState.Checked)
                        {
                            checkedNodes.Add(n);
                        }
                    }

                    if (checkedNodes.Count > 0)
                    {
                        GARNEMEX_NRUCFG_Storage_PU puu = new GARNEMEX_NRUCFG_Storage_PU();
                        puu.szID = node.Name;
                        puu.iChannelCount = checkedNodes.Count;
                        puu.pChannel = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_Storage_Channel)) * checkedNodes.Count);

                        IntPtr ptrChannel = puu.pChannel;
                        foreach (TriStateTreeNode n in checkedNodes)
                        {
                            GARNEMEX_NRUCFG_Storage_Channel channel = new GARNEMEX_NRUCFG_Storage_Channel();
                            channel.iChannelIndex = (int)n.Tag;

                            // 下载文件类型
                            int downTypeTemp = 0;
                            if (checkBox_DownloadPicture.Checked) downTypeTemp |= 2;
                            if (checkBox_DownloadRecord.Checked) downTypeTemp |= 1;
                            if (checkBox_DownloadAudio.Checked) downTypeTemp |= 8;
                            channel.iDownFileType = downTypeTemp;
                            // 下载网络类型
                            int netTypeTemp = 0;
                            if (checkBoxDTEthernet.Checked) netTypeTemp |= 2;
                            if (checkBoxDTWifi.Checked) netTypeTemp |= 4;
                            if (checkBoxDTRadio.Checked) netTypeTemp |= 8;
                            channel.iNetThrough = netTypeTemp;

                            Marshal.StructureToPtr(channel, ptrChannel, false);
                            ptrChannel = ptrChannel + Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_Storage_Channel));
                        }

                        arraylist.Add(puu);
                    }
                }
            }

            // Checked after all channel blocks are allocated; over the limit the method returns
            // null.
            const int DOWNLOAD_NRU_SCHEDULL_PU_COUNT_MAX = 1000; // 最大设备数1000
            if (arraylist.Count > DOWNLOAD_NRU_SCHEDULL_PU_COUNT_MAX)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("NRU_Schedule_Conf", "strMaxPUCount", "最多只能添加1000个设备"), System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxButtons.OK);
                return null;
            }
            schedule.iPUCount = arraylist.Count;
            // Each device struct is copied in together with its pChannel pointer, so freeMem can
            // find the channel blocks through this array. For example, 3 devices take 3 ×
            // SizeOf(GARNEMEX_NRUCFG_Storage_PU) bytes.
            schedule.pStoragePU = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_Storage_PU)) * arraylist.Count);

            // Steps through the block by the struct size so device i lands at offset i × SizeOf.
            IntPtr ptr = schedule.pStoragePU;
            for (int i = 0; i < arraylist.Count; i++)
            {
                Marshal.StructureToPtr(((GARNEMEX_NRUCFG_Storage_PU)arraylist[i]), ptr, false);
                ptr = ptr + Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_Storage_PU));
            }

            return schedule;
        }

        /// <summary>
        /// Reads each device struct back from the device array to find its channel block, frees
        /// that block, then frees the device array. It relies on iPUCount matching the number of
        /// structs written by getScheduleStruct.
        /// </summary>
        public void freeMem(GARNEMEX_NRUCFG_Storage_Schedule sche)
        {
            IntPtr ptr = sche.pStoragePU;
            for (int i = 0; i < sche.iPUCount; i++)
            {
                GARNEMEX_NRUCFG_Storage_PU pu = (GARNEMEX_NRUCFG_Storage_PU)Marshal.PtrToStructure(ptr, typeof(GARNEMEX_NRUCFG_Storage_PU));
                Marshal.FreeHGlobal(pu.pChannel);
                ptr = ptr + Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_Storage_PU));
            }
            Marshal.FreeHGlobal(sche.pStoragePU);
        }

        #region "UI event process"

        private void buttonSearchPu_Click(object sender, EventArgs e)
        {
            SearchOnUserInput();
        }

        /// <summary>
        /// Asks for a new device list only when a default session exists; the button is hidden in
        /// the designer.
        /// </summary>
        private void buttonRefreshPuList_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                m_globalParam.interfaceAdapter.getPuList(m_globalParam.garnemexSession.DefaultSession, false);
            }
        }

        #endregion

        //查找设备输入字串
        private void SearchOnUserInput()
        {
            // An empty search box or an empty tree leaves the selection as it is.
            if (treeViewPuList == null || textBoxSearchPu.Text == null ||
                textBoxSearchPu.TextLength <= 0)
            {
                return;
            }

            // 没有节点时直接退出
            if (treeViewPuList.Nodes.Count <= 0)
            {
                return;
            }

            // 保存当前的节点
            m_tnCurrent = treeViewPuList.SelectedNode;
            // Up to two passes. The first searches after the selected node. If it finds nothing
            // and a node was selected, m_tnCurrent is now null, so the second pass starts again
            // from the first root and the search wraps. With no selection, the first pass already
            // began at the top, so there is no second pass.
            TreeNode tnSearchBegin = m_tnCurrent;
            for (int i = 0; i < 2; i++) // 范围查找：左节点的当前及右节点的开始
            {
                m_tnCurrent = SearchNode(textBoxSearchPu.Text, null, m_tnCurrent);
                if (m_tnCurrent != null)
                {
                    try
                    {
                        if (m_tnCurrent.TreeView != null)
                        {
                            // Selects the match, and when it is out of view scrolls it to the top
                            // of the tree.
                            treeViewPuList.SelectedNode = m_tnCurrent;
                            if (!m_tnCurrent.IsVisible)
                            {
                                if (m_tnCurrent.TreeView != null)
                                {
                                    m_tnCurrent.TreeView.TopNode = m_tnCurrent;
                                }
                            }
                        }
                    }
                    catch
                    { }
                    break;
                }
                if (tnSearchBegin == null)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Looks for the first node after tnBegin, in tree order, whose text contains the key. It
        /// searches tnBegin's descendants, then the subtrees of its following siblings, then the
        /// following siblings of each ancestor in turn. tnBegin itself is not tested, so a repeated
        /// search moves past the last hit. With no usable start it falls back to the first root
        /// node, which is tested directly because the later steps never test the start node. Any
        /// exception gives null.
        /// </summary>
        private TreeNode SearchNode(String sSearchKey, TreeNode tnRoot, TreeNode tnBegin)// 树节点比较
        {
            if (tnBegin == null || tnBegin.TreeView == null)
            {
                tnBegin = tnRoot;
                if (tnBegin == null || tnBegin.TreeView == null)
                {
                    tnBegin = treeViewPuList.Nodes[0];
                    if (tnBegin.Text.IndexOf(sSearchKey, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        return tnBegin;
                    }
                }
            }

            // tnRoot is null in the only call here, so this check and the stop at tnRoot do not
            // apply, and the climb goes on to the top level.
            if (tnRoot != null && tnRoot.Nodes.Count <= 0)
            {
                return null;
            }

            TreeNode tn = null;
            try
            {
                if (tnBegin.Nodes.Count > 0)
                {
                    for (int i = 0; i < tnBegin.Nodes.Count; i++)
                    {
                        tn = SearchOneTree(sSearchKey, tnBegin.Nodes[i]);
                        if (tn != null)
                        {
                            return tn;
                        }
                    }
                }
                while (tnBegin.NextNode != null)
                {
                    tn = SearchOneTree(sSearchKey, tnBegin.NextNode);
                    if (tn != null)
                    {
                        return tn;
                    }
                    tnBegin = tnBegin.NextNode;
                }

                while (tnBegin.Parent != null)
                {
                    tnBegin = tnBegin.Parent;
                    if (tnBegin == tnRoot)
                    {
                        // 刚好是根节点就不需要继续查找了
                        break;
                    }

                    while (tnBegin.NextNode != null)
                    {
                        tn = SearchOneTree(sSearchKey, tnBegin.NextNode);
                        if (tn != null)
                        {
                            return tn;
                        }
                        tnBegin = tnBegin.NextNode;
                    }
                }
            }
            catch
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// Pre-order search of one subtree, matching a case-insensitive substring of the node text.
        /// Device texts include the "[|]" separator and parentheses, so "(42)" finds the device
        /// numbered 42.
        /// </summary>
        private TreeNode SearchOneTree(String sSearchKey, TreeNode tnRoot)// 指定树查找
        {
            TreeNode tn = null;
            try
            {
                if (tnRoot == null)
                {
                    return null;
                }

                if (tnRoot.Text.IndexOf(sSearchKey, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return tnRoot;
                }
                if (tnRoot.Nodes.Count > 0)
                {
                    for (int i = 0; i < tnRoot.Nodes.Count; i++)
                    {
                        tn = SearchOneTree(sSearchKey, tnRoot.Nodes[i]);
                        if (tn != null)
                        {
                            return tn;
                        }
                    }
                }
            }
            catch
            {
                tn = null;
            }
            return tn;
        }

        // 选中复选框的校验
        private void checkBox_DownloadRecord_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps at least one file type checked. Clearing the last one re-checks pictures here,
            // or recordings in the two handlers below. The nested CheckedChanged then finds a box
            // checked and does nothing.
            if (!checkBox_DownloadRecord.Checked && !checkBox_DownloadPicture.Checked && !checkBox_DownloadAudio.Checked)
            {
                checkBox_DownloadPicture.Checked = true;
            }
        }

        private void checkBox_DownloadPicture_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBox_DownloadPicture.Checked && !checkBox_DownloadRecord.Checked && !checkBox_DownloadAudio.Checked)
            {
                checkBox_DownloadRecord.Checked = true;
            }
        }

        private void checkBox_DownloadAudio_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBox_DownloadAudio.Checked && !checkBox_DownloadRecord.Checked && !checkBox_DownloadPicture.Checked)
            {
                checkBox_DownloadRecord.Checked = true;
            }
        }

        private void dateTimePicker_DownloadBeginTime_ValueChanged(object sender, EventArgs e)
        {
            // The begin picker's own checkbox and the "all history" box are kept opposite. Each
            // side assigns only when the states differ, so the two handlers stop after one round.
            if (checkBox_DownloadAll.Checked != !dateTimePicker_DownloadBeginTime.Checked)
            {
                checkBox_DownloadAll.Checked = !dateTimePicker_DownloadBeginTime.Checked;
            }
        }

        private void checkBox_DownloadAll_CheckedChanged(object sender, EventArgs e)
        {
            if (dateTimePicker_DownloadBeginTime.Checked != !checkBox_DownloadAll.Checked)
            {
                dateTimePicker_DownloadBeginTime.Checked = !checkBox_DownloadAll.Checked;
            }
        }

        private void dateTimePicker_DownloadEndTime_ValueChanged(object sender, EventArgs e)
        {
            // Same pairing for the end picker and the "never end" box.
            if (checkBox_NerverEnd.Checked != !dateTimePicker_DownloadEndTime.Checked)
            {
                checkBox_NerverEnd.Checked = !dateTimePicker_DownloadEndTime.Checked;
            }
        }

        private void checkBox_NerverEnd_CheckedChanged(object sender, EventArgs e)
        {
            if (dateTimePicker_DownloadEndTime.Checked != !checkBox_NerverEnd.Checked)
            {
                dateTimePicker_DownloadEndTime.Checked = !checkBox_NerverEnd.Checked;
            }
        }

        /// <summary>
        /// Only ReadOnly is set; Enabled, which checkValid tests before its duplicate-name check,
        /// is left as it is.
        /// </summary>
        public void setTextNameReadOnly()
        {
            textBox_DownloadName.ReadOnly = true;
        }

        private void NRU_Conf_AddDownloadSchedule_Load(object sender, EventArgs e)
        {
            ChangeLanguage();
        }

        /// <summary>
        /// Translates the control texts first, so the tooltip gets the translated network label
        /// text, then applies the language font.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);

            toolTip1.SetToolTip(labelDownloadNetType, labelDownloadNetType.Text);

            MultiLanguage.ChangeFont(this);
        }

        /// <summary>
        /// Shared by all three network boxes. When the last checked box is cleared, the other two
        /// are checked again and the sender stays unchecked. Example: only WiFi checked, and the
        /// user clears it, so Ethernet and radio become checked.
        /// </summary>
        private void checkBoxDTEthernet_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox check = sender as CheckBox;
            if (!checkBoxDTEthernet.Checked && !checkBoxDTWifi.Checked && !checkBoxDTRadio.Checked)
            {
                if (checkBoxDTEthernet != check)
                {
                    checkBoxDTEthernet.Checked = true;
                }
                if (checkBoxDTRadio != check)
                {
                    checkBoxDTRadio.Checked = true;
                }
                if (checkBoxDTWifi != check)
                {
                    checkBoxDTWifi.Checked = true;
                }
            }
        }

        /// <summary>
        /// Draws device and channel text itself. Split with a char array splits on each of '[', '|'
        /// and ']' and drops empty parts. So "Gate[|](42)" becomes "Gate" and "(42)", while a name
        /// containing any of those characters splits into more parts, and only the first two are
        /// drawn.
        /// </summary>
        private void treeViewPuList_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (e == null || e.Node == null || String.IsNullOrEmpty(e.Node.Text))
            {
                return;
            }

            // 用"[|]"分开成两部分：名称和编号
            char[] sParam = "[|]".ToCharArray();
            string[] arrText = e.Node.Text.Split(sParam, StringSplitOptions.RemoveEmptyEntries);

            // 保存默认字体
            Font fontNormal = treeViewPuList.Font;

            // 设置显示字体颜色			
            Brush myBrush = new SolidBrush(Color.White);

            // Only the exact focused-and-selected state gets the blue background; every other node
            // is filled white.
            if (e.State == (TreeNodeStates.Focused | TreeNodeStates.Selected))
            {
                myBrush = new SolidBrush(Color.FromArgb(51, 153, 255));
                e.Graphics.FillRectangle(myBrush, e.Node.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(myBrush, e.Node.Bounds);
            }

            // 分成两段处理节点文本，第二段用字体
            if (arrText.Length > 1)
            {
                // The name is drawn in black, with the number in gray just after it, pulled 5
                // pixels left.
                e.Graphics.DrawString(arrText[0], fontNormal, System.Drawing.Brushes.Black, e.Node.Bounds.Location);
                SizeF szText = e.Graphics.MeasureString(arrText[0], fontNormal);
                e.Graphics.DrawString(arrText[1], fontNormal, System.Drawing.Brushes.Gray, new PointF(e.Node.Bounds.Left + szText.Width - 5f, e.Node.Bounds.Top));
            }
            else // 当取不到前面的字符串是
            {
                // A single-part text is drawn in gray for a top-level node only when its bounds
                // start right of 0, and in black for a child only when it is indented past its
                // parent. Placeholder devices such as "(123)" take the gray path.
                if (e.Node.Parent == null)
                {
                    if (e.Node.Bounds.X > 0)
                    {
                        e.Graphics.DrawString(arrText[0], fontNormal, System.Drawing.Brushes.Gray, e.Node.Bounds.Location);
                    }
                }

                if (e.Node.Parent != null)
                {
                    if (e.Node.Parent.Bounds.X < e.Node.Bounds.X)
                    {
                        e.Graphics.DrawString(arrText[0], fontNormal, System.Drawing.Brushes.Black, e.Node.Bounds.Location);
                    }
                }
            }
        }

        /// <summary>
        /// Sets every top-level node to checked inside one BeginUpdate/EndUpdate pair, so the tree
        /// redraws once.
        /// </summary>
        private void labelSelectAll_Click(object sender, EventArgs e)
        {
            treeViewPuList.BeginUpdate();

            for (int i = 0; i < treeViewPuList.Nodes.Count; ++i)
            {
                treeViewPuList.SetNodeState(treeViewPuList.Nodes[i] as TriStateTreeNode, true, false);
            }

            treeViewPuList.EndUpdate();
        }

        private void labelCancelSelectAll_Click(object sender, EventArgs e)
        {
            treeViewPuList.BeginUpdate();

            for (int i = 0; i < treeViewPuList.Nodes.Count; ++i)
            {
                treeViewPuList.SetNodeState(treeViewPuList.Nodes[i] as TriStateTreeNode, false, false);
            }

            treeViewPuList.EndUpdate();
        }

        /// <summary>
        /// Time slices of one week: weekDay[day][slice] is a two-element array of begin and end
        /// times, with six slices per day, and validTimeSliceCnt holds how many slices each day
        /// uses.
        /// </summary>
        class WeekPlan // 一周计划
        {
            public DateTime[][][] weekDay;
            public int[] validTimeSliceCnt;

            public WeekPlan()
            {
                weekDay = new DateTime[WEEK_HAS_SEVEN_DAY][][];
                validTimeSliceCnt = new int[WEEK_HAS_SEVEN_DAY];

                for (int i = 0;
                    i < weekDay.Length;//周日到周六共7天
                    i++)
                {
                    weekDay[i] = new DateTime[6][];
                    for (int j = 0;
                        j < weekDay[i].Length;
                        j++)
                    {
                        weekDay[i][j] = new DateTime[2];
                    }
                }
            }

            /// <summary>
            /// Zeroes the slice counts and gives every slice a fresh pair of default DateTime
            /// values.
            /// </summary>
            public void clear()
            {
                for (int i = 0; i < validTimeSliceCnt.Length; i++)
                {
                    validTimeSliceCnt[i] = 0;
                }

                for (int i = 0; i < weekDay.Length; i++)
                {
                    for (int j = 0; j < weekDay[i].Length; j++)
                    {
                        weekDay[i][j] = new DateTime[2];
                    }
                }
            }
        }
    }
}
