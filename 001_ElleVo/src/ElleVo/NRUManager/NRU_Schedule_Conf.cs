/*
 * Edits one storage schedule for a set of devices: its name, a start and end time (each can
 * instead be "start now" or "never end"), a weekly plan of time slices held by
 * puConf_TimeSlice_NRU, a record-audio flag, and a tri-state tree of devices and their channels.
 * setSchedule rebuilds the tree from the session's device list and then loads a schedule into
 * every control. The caller is expected to run checkValid, then getScheduleStruct, which packs the
 * choices into a GARNEMEX_NRUCFG_Storage_Schedule whose device and channel arrays live in
 * unmanaged HGlobal memory. That memory stays allocated until freeMem is called on the same
 * struct. Search and owner-drawing work on the node texts that refreshPuList builds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.InteropServices;
using ElleVo.PUControlManager;
using ElleVo.CustomControls;
using SelraRix;
using static SelraRix.NruManage;

namespace ElleVo.NRUManager
{
    public class NRU_Schedule_Conf : UserControl
    {
        /// <summary>
        /// Indices into imageListPu, in the order InitializeComponent names its images: 0 online
        /// device, 1 offline device, 2 channel, 3 offline channel. Offline devices get their icon
        /// by adding 1 to index 0, so these two entries must stay next to each other.
        /// </summary>
        const int IMG_DEVICE_IDX_PU = 0;
        const int IMG_DEVICE_IDX_OFFLINE = 1;
        public const int IMG_DEVICE_IDX_CHANNEL = 2;
        public const int IMG_DEVICE_IDX_CHANNEL_OFFLINE = 3;

        /// <summary>
        /// Devices sit at the root of the tree, and their channels are the only child level.
        /// </summary>
        const int TREE_NODE_LEVEL_PU = 0;
        const int TREE_NODE_LEVEL_CHANNEL = 1;

        /// <summary>
        /// Size of every per-day array here: stWeek, NruScheduleDay and WeekPlan all hold seven
        /// entries.
        /// </summary>
        const int WEEK_HAS_SEVEN_DAY = 7;

        /// <summary>
        /// Per-day copy of the slice times that setWeekPlan fills. setWeekPlayContent also writes
        /// to it and reads it back.
        /// </summary>
        WeekPlan m_weekPlan;
        /// <summary>
        /// Day index (0–6) into m_weekPlan that setWeekPlayContent saves and redisplays.
        /// </summary>
        int m_weekComboBoxSelectIdx;
        /// <summary>
        /// Begin and end pickers for the slices of one day. setWeekPlayContent reads indices 0–5,
        /// so when these arrays are set they need at least six entries.
        /// </summary>
        DateTimePicker[] m_dayTimeSliceBegin;
        DateTimePicker[] m_dayTimeSliceEnd;
        /// <summary>
        /// Number of slice picker pairs currently shown. It has to stay at 6 or below, because each
        /// day in WeekPlan holds six slices.
        /// </summary>
        int m_visibleTimeSliceCnt;

        /// <summary>
        /// Shared application state. It supplies the session with its device list and the interface
        /// adapter used to request that list again.
        /// </summary>
        ManagerGlobalParam m_globalParam;
        
        /// <summary>
        /// m_weekPlan is created before InitializeComponent. The tree is then made as wide as the
        /// time-slice control, and it sorts with TreeSort whenever Sort is called, as setSchedule
        /// does.
        /// </summary>
        public NRU_Schedule_Conf(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            m_weekPlan = new WeekPlan();
            InitializeComponent();
            this.treeViewPuList.Width = this.puConf_TimeSlice_NRU.Width;
            //自定义树形控件状态图标

            this.treeViewPuList.CheckedImageIndex = 4;
            // Together with CheckedImageIndex 4 above, indices 5 and 6 select the subselected and
            // unselected bitmaps in imageListPu for the indeterminate and unchecked states.
            this.treeViewPuList.IndeterminateImageIndex = 5;
            this.treeViewPuList.UncheckedImageIndex= 6;
            this.treeViewPuList.UseCustomImages = true;

            treeViewPuList.TreeViewNodeSorter = new TreeSort();
        }

        /// <summary>
        /// While the box is disabled, checkValid does not check for duplicate names. This lets an
        /// existing schedule be saved again under its own name.
        /// </summary>
        public bool ScheduleNameEnable
        {
            set
            {
                textBoxName.Enabled = value;
            }
        }

        public void onGetPuList()
        {
        }

        /// <summary>
        /// Rebuilds the tree from the session's device list. When the session or its list is null
        /// it returns before Nodes.Clear, so the old nodes stay. Each device node keeps the device
        /// id in Name, which findPuNode, checkValid and getScheduleStruct all match against.
        /// </summary>
        private void refreshPuList()
        {
            if (m_globalParam.garnemexSession == null ||
                m_globalParam.garnemexSession.PuList == null)
            {
                return;
            }
            this.treeViewPuList.Nodes.Clear();

            foreach (CuSession.Pu pu in m_globalParam.garnemexSession.PuList)
            {
                TriStateTreeNode tnPu = new TriStateTreeNode();
                tnPu.Name = pu.id;
                // Shows only the part of the id after the first underscore. For example,
                // "ab_123_x" splits into ["ab","123","x"] and shows "123", while an id with no
                // underscore is shown whole.
                String[] items = pu.id.Split(new char[] { '_' });
                String puText = String.Empty;
                if (items.Length < 2)
                {
                    puText = pu.id;
                }
                else
                {
                    puText = items[1];
                }
                // The "[|]" marker between the name and the id part is what
                // treeViewPuList_DrawNode splits on to draw the name in black and the id in gray.
                // It also means a search can match the id part.
                tnPu.Text = string.Format("{0}[|]({1})", pu.Name, puText);
                tnPu.ImageIndex = tnPu.SelectedImageIndex = IMG_DEVICE_IDX_PU;
                tnPu.IsContainer = true;

                // Moves the offline device icon from index 0 to index 1.
                if (!pu.onlineStatus)
                {
                    tnPu.ImageIndex += 1;
                    tnPu.SelectedImageIndex += 1;
                }

                // Only sound/video or GPS channels become child nodes. Any other channel of the
                // device does not appear and cannot be scheduled.
                foreach (CuSession.Channel channel in pu.channel.deviceInfo)
                {
                    //区分是视频还是GPS
                    if (channel.isSoundVideoChannel || channel.isGpsChannel)
                    {
                        TriStateTreeNode tnChannel = new TriStateTreeNode();
                        // The channel number is kept in Tag. checkValid, getScheduleStruct and
                        // findChannelNode unbox it with (int), so the value stored here must box
                        // as an int.
                        tnChannel.Tag = channel.channelNo;
                        tnChannel.Text = channel.channelName;
                        tnChannel.ImageIndex = tnChannel.SelectedImageIndex = IMG_DEVICE_IDX_CHANNEL;
                        tnChannel.IsContainer = false;

                        // Only ImageIndex changes for an offline channel. SelectedImageIndex keeps
                        // the normal channel icon.
                        if (!pu.onlineStatus)
                        {
                            tnChannel.ImageIndex = IMG_DEVICE_IDX_CHANNEL_OFFLINE;
                        }

                        tnPu.Nodes.Add(tnChannel);
                    }
                }

                this.treeViewPuList.Nodes.Add(tnPu);
            }
        }


        /// <summary>
        /// The four handlers below keep each "now"/"never" checkbox the inverse of its picker's
        /// built-in checkbox. Ticking "start now" clears the picker's box, and ticking the picker's
        /// box clears "start now". The inequality test means a handler fired by its partner's
        /// change finds the pair already consistent and sets nothing.
        /// </summary>
        private void dateTimePickerStartTime_ValueChanged(object sender, EventArgs e)
        {
            if (checkBoxStartTime.Checked != !dateTimePickerStartTime.Checked)
            {
                checkBoxStartTime.Checked = !dateTimePickerStartTime.Checked;
            }
        }

        /// <summary>
        /// This is the reverse direction of the start-time pair: the picker's box is set to the
        /// opposite of "start now".
        /// </summary>
        private void checkBoxStartTime_CheckedChanged(object sender, EventArgs e)
        {
            if (dateTimePickerStartTime.Checked != !checkBoxStartTime.Checked)
            {
                dateTimePickerStartTime.Checked = !checkBoxStartTime.Checked;
            }
        }

        /// <summary>
        /// The end-time pair follows the same inverse rule as the start-time pair, with "never end"
        /// in place of "start now".
        /// </summary>
        private void dateTimePickerEndTime_ValueChanged(object sender, EventArgs e)
        {
            if (checkBoxEndTime.Checked != !dateTimePickerEndTime.Checked)
            {
                checkBoxEndTime.Checked = !dateTimePickerEndTime.Checked;
            }
        }

        /// <summary>
        /// The picker's box is set to the opposite of "never end", and only when the two disagree.
        /// </summary>
        private void checkBoxEndTime_CheckedChanged(object sender, EventArgs e)
        {
            if (dateTimePickerEndTime.Checked != !checkBoxEndTime.Checked)
            {
                dateTimePickerEndTime.Checked = !checkBoxEndTime.Checked;
            }
        }

        /// <summary>
        /// Saves the visible slice pickers into m_weekPlan for the selected day and stores their
        /// count, then redraws them from m_weekPlan. For example, with a count of 2, pickers 0 and
        /// 1 show the stored begin and end times and pickers 2–5 are hidden.
        /// </summary>
        private void setWeekPlayContent()
        {
            // It is a no-op until both picker arrays have been assigned.
            if (m_dayTimeSliceBegin == null || m_dayTimeSliceEnd == null)
            {
                return;
            }
            for (int i = 0; i < m_visibleTimeSliceCnt; i++)
            {
                m_weekPlan.weekDay[m_weekComboBoxSelectIdx][i][0] = m_dayTimeSliceBegin[i].Value;
                m_weekPlan.weekDay[m_weekComboBoxSelectIdx][i][1] = m_dayTimeSliceEnd[i].Value;
            }
            m_weekPlan.validTimeSliceCnt[m_weekComboBoxSelectIdx] = m_visibleTimeSliceCnt;

            // This reads back the count that was just stored, so the visible count stays the same
            // across the save and redraw.
            m_visibleTimeSliceCnt = m_weekPlan.validTimeSliceCnt[m_weekComboBoxSelectIdx];
            for (int i = 0; i < 6; i++)
            {
                if (i < m_visibleTimeSliceCnt)
                {
                    m_dayTimeSliceBegin[i].Visible = true;
                    m_dayTimeSliceEnd[i].Visible = true;
                    m_dayTimeSliceBegin[i].Value = m_weekPlan.weekDay[m_weekComboBoxSelectIdx][i][0];
                    m_dayTimeSliceEnd[i].Value = m_weekPlan.weekDay[m_weekComboBoxSelectIdx][i][1];
                }
                else
                {
                    m_dayTimeSliceBegin[i].Visible = false;
                    m_dayTimeSliceEnd[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// Asks the interface adapter to fetch the device list of the default session again. The
        /// button is hidden in InitializeComponent.
        /// </summary>
        private void buttonRefreshPuList_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                m_globalParam.interfaceAdapter.getPuList(m_globalParam.garnemexSession.DefaultSession, false);
            }
        }

        int m_avoidRecursion = 0;
        private void treeViewPuList_AfterCheck(object sender, TreeViewEventArgs e)
        {
        }

        /// <summary>
        /// Returns a boxed GARNEMEX_NRUCFG_Storage_Schedule, or null when more than 1000 devices
        /// are selected, so callers must test for null before unboxing. A non-null result owns
        /// HGlobal blocks that only freeMem releases.
        /// </summary>
        public Object getScheduleStruct()
        {
            GARNEMEX_NRUCFG_Storage_Schedule sche = new GARNEMEX_NRUCFG_Storage_Schedule();

            sche.szName = textBoxName.Text;
            // Each of the seven days gets room for six slices before the time-slice control copies
            // the weekly plan into them.
            sche.stWeek = new Max_Time_Slice_Count[WEEK_HAS_SEVEN_DAY];
            for (int i = 0; i < WEEK_HAS_SEVEN_DAY; i++)
            {
                sche.stWeek[i].maxTimeSlice = new GARNEMEX_DayTimeSlice[6];
            }
            this.puConf_TimeSlice_NRU.getTimeSlice(sche.stWeek);


            // "Start now" is sent as the fixed time 1970-01-01 00:00:00 instead of the picker
            // value. Otherwise the picker fields are narrowed to short and byte, which fits
            // because the pickers only allow 1970–2049.
            if (checkBoxStartTime.Checked)
            {
                sche.stBegin.iYear = 1970;
                sche.stBegin.iMonth = sche.stBegin.iDay = 1;
                sche.stBegin.iHour = sche.stBegin.iMinute = sche.stBegin.iSecond = 0;
            }
            else
            {
                sche.stBegin.iYear = (short)dateTimePickerStartTime.Value.Year;
                sche.stBegin.iMonth = (byte)dateTimePickerStartTime.Value.Month;
                sche.stBegin.iDay = (byte)dateTimePickerStartTime.Value.Day;
                sche.stBegin.iHour = (byte)dateTimePickerStartTime.Value.Hour;
                sche.stBegin.iMinute = (byte)dateTimePickerStartTime.Value.Minute;
                sche.stBegin.iSecond = (byte)dateTimePickerStartTime.Value.Second;
            }
            if (checkBoxEndTime.Checked)
            {
                // "Never end" is sent as the fixed time 9999-01-01 00:00:00.
                sche.stEnd.iYear = 9999;
                sche.stEnd.iMonth = sche.stEnd.iDay = 1;
                sche.stEnd.iHour = sche.stEnd.iMinute = sche.stEnd.iSecond = 0;
            }
            else
            {
                sche.stEnd.iYear = (short)dateTimePickerEndTime.Value.Year;
                sche.stEnd.iMonth = (byte)dateTimePickerEndTime.Value.Month;
                sche.stEnd.iDay = (byte)dateTimePickerEndTime.Value.Day;
                sche.stEnd.iHour = (byte)dateTimePickerEndTime.Value.Hour;
                sche.stEnd.iMinute = (byte)dateTimePickerEndTime.Value.Minute;
                sche.stEnd.iSecond = (byte)dateTimePickerEndTime.Value.Second;
            }
            // Collects one boxed device struct per device that has channels in the schedule. The
            // list is copied into unmanaged memory once it is complete.
            ArrayList puList = new ArrayList();
            foreach (TriStateTreeNode nd in treeViewPuList.Nodes)
            {
                ArrayList ndChannelList = new ArrayList();
                // A fully checked device takes all of its child channels. For example, a device
                // with 4 children gets a block of 4 × SizeOf(GARNEMEX_NRUCFG_Storage_Channel)
                // bytes.
                if (nd.CheckState == CheckState.Checked)
                {
                    GARNEMEX_NRUCFG_Storage_PU pu = new GARNEMEX_NRUCFG_Storage_PU();
                    pu.szID = nd.Name;
                    pu.iChannelCount = nd.Nodes.Count;
                    // freeMem later reads this pointer back through pStoragePU and releases the
                    // block.
                    pu.pChannel = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                        System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_Storage_Channel)) * pu.iChannelCount);
                    foreach (TriStateTreeNode child in nd.Nodes)
                    {
                        GARNEMEX_NRUCFG_Storage_Channel channel = new GARNEMEX_NRUCFG_Storage_Channel();
                        // The single record-audio checkbox sets the same flag on every channel of
                        // every device.
                        channel.bRecordAudio = this.checkBoxIfRecordAudio.Checked ? 1 : 0;
                        channel.iChannelIndex = (int)child.Tag;
                        ndChannelList.Add(channel);
                    }
                    // StructureToPtr is called with fDeleteOld false because the block is freshly
                    // allocated and holds no earlier struct.
                    IntPtr chnPtr = pu.pChannel;
                    for (int i = 0; i < ndChannelList.Count; i++)
                    {
                        Marshal.StructureToPtr(ndChannelList[i], chnPtr, false);
                        // Channel structs are packed back to back at their marshaled size. For
                        // example, the third channel starts at pChannel + 2 ×
                        // SizeOf(GARNEMEX_NRUCFG_Storage_Channel).
                        chnPtr += Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_Storage_Channel));
                    }
                    puList.Add(pu);
                }
                else
                {
                    // Unchecked and indeterminate devices come here. Only their checked channels
                    // are sent, and a device with no checked channel is left out entirely.
                    ArrayList checkedNdChildList = new ArrayList();
                    foreach (TriStateTreeNode child in nd.Nodes)
                    {
                        if (child.CheckState == CheckState.Checked)
                        {
                            checkedNdChildList.Add(child);
                        }
                    }
                    if (checkedNdChildList.Count > 0)
                    {
                        GARNEMEX_NRUCFG_Storage_PU pu = new GARNEMEX_NRUCFG_Storage_PU();
                        pu.szID = nd.Name;
                        pu.iChannelCount = checkedNdChildList.Count;
                        pu.pChannel = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                            System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_Storage_Channel)) * checkedNdChildList.Count);
                        IntPtr ptr = pu.pChannel;
                        foreach (TriStateTreeNode childNd in checkedNdChildList)
                        {
                            GARNEMEX_NRUCFG_Storage_Channel chn = new GARNEMEX_NRUCFG_Storage_Channel();
                            chn.iChannelIndex = (int)childNd.Tag;
                            chn.bRecordAudio = this.checkBoxIfRecordAudio.Checked ? 1 : 0;
                            Marshal.StructureToPtr(chn, ptr, false);
                            ptr += Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_Storage_Channel));
                        }
                        puList.Add(pu);
                    }
                }
            }
            //设备数量最大为1000
            if (puList.Count > 1000)
            {
                // The 1000 limit counts devices, not channels. A device with many checked channels
                // still counts once.
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("NRU_Schedule_Conf", "strMaxPUCount", "最多只能添加1000个设备"),
                    MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
                return null;
            }
            // iPUCount must match the number of structs written below, because freeMem walks
            // exactly that many entries.
            sche.iPUCount = puList.Count;

            // Each device struct is copied by value into this block, and its pChannel pointer
            // along with it. That copy is what freeMem reads to find the channel blocks.
            sche.pStoragePU = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_Storage_PU)) * puList.Count);
            IntPtr chPtr = sche.pStoragePU;
            for (int i = 0; i < puList.Count; i++)
            {
                Marshal.StructureToPtr(puList[i], chPtr, false);
                chPtr += Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_Storage_PU));
            }

            // The schedule struct is returned boxed as object.
            return sche;
        }

        /// <summary>
        /// 释放儲存计划占用的内存
        /// </summary>
        /// <param name="sche"></param>
        public void freeMem(GARNEMEX_NRUCFG_Storage_Schedule sche)
        {
            // Walks the iPUCount device structs in pStoragePU and reads each one back to free its
            // channel block. It frees the device array last, because the pChannel values are
            // stored inside it. Pass only a struct built by getScheduleStruct.
            IntPtr chPtr = sche.pStoragePU;
            for (int i = 0; i < sche.iPUCount; i++)
            {
                // PtrToStructure copies out the device struct only to reach its pChannel pointer.
                GARNEMEX_NRUCFG_Storage_PU pu = (GARNEMEX_NRUCFG_Storage_PU)
                    System.Runtime.InteropServices.Marshal.PtrToStructure(chPtr,
                        typeof(GARNEMEX_NRUCFG_Storage_PU));
                Marshal.FreeHGlobal(pu.pChannel);
                chPtr += Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_Storage_PU));
            }
            System.Runtime.InteropServices.Marshal.FreeHGlobal(sche.pStoragePU);
        }
        /// <summary>
        /// 检查录像计划添加正确
        /// </summary>
        /// <returns></returns>
        public bool checkValid(SelraRix.NruManage.Nru nru)
        {
            // Checks run in order, and the first failure shows a message and returns false. The
            // order is: name present, no underscore, unique name (while the box is enabled), end
            // not in the past, end not before start (each date checked only when its "now"/"never"
            // box is clear), and finally at least one selected device or channel still present in
            // the session.
            bool ret = false;
            if (textBoxName.Text.Length == 0)
            {
                MessageBox.Show(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "名字不能为空"));
                return false;
            }
            // The name is rejected if it contains an underscore anywhere.
            string newitem = "_";
            int indexof = textBoxName.Text.IndexOf(newitem);
            if (indexof >= 0)
            {
                MessageBox.Show(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "名字不能有下划线"));
                return false;
            }
            if (textBoxName.Enabled)
            {
                //修改录像计划是不需要检查这一项
                if (nru.getSchedule(textBoxName.Text) != null)
                {
                    MessageBox.Show(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "不能与当前存储计划重名"));
                    return false;
                }
            }
            // The end-time checks apply only to a dated end. A dated start is compared only when
            // the end is dated too.
            if (!checkBoxEndTime.Checked)
            {
                if (dateTimePickerEndTime.Value < DateTime.Now)
                {
                    MessageBox.Show(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "录像结束时间不能早于当前时间"));
                    return false;
                }
                if (!checkBoxStartTime.Checked)
                {
                    if (dateTimePickerEndTime.Value < dateTimePickerStartTime.Value)
                    {
                        MessageBox.Show(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "录像结束时间不能早于开始时间"));
                        return false; 
                    }
                }
            }
            // ret becomes true at the first device or channel that is selected and still exists.
            // Scanning stops there, so later nodes are not examined.
            ret = false;
            foreach (TriStateTreeNode nd in treeViewPuList.Nodes)
            {
                // Each node is looked up by its Name (the device id) in the default session.
                CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, nd.Name);
                if (pu == null)
                {
                    if (nd.CheckState != CheckState.Unchecked)
                    {
                        CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "设备已不存在: ") + nd.Text,
                            MessageBoxIcon.Error, MessageBoxButtons.OK);
                        return false;
                    }
                }
                else
                {
                    if (nd.CheckState != CheckState.Unchecked)
                    {
                        ret = true;
                        break;
                    }
                    else
                    {
                        // For a device node that is Unchecked, its children are still scanned one
                        // by one.
                        foreach (TriStateTreeNode child in nd.Nodes)
                        {
                            // A checked channel whose number is not below the device's DeviceCount
                            // is reported as gone. For example, with DeviceCount 4, channel 4 or 5
                            // fails, while channels 0–3 pass.
                            if ((int)child.Tag >= pu.channel.DeviceCount &&
                                child.CheckState != CheckState.Unchecked)
                            {
                                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "设备已不存在: ") + nd.Text 
                                    + MultiLanguage.ConvertString2("SHOW_BOX_MSG", " 通道") + child.Tag,
                                    MessageBoxIcon.Error, MessageBoxButtons.OK);
                                return false;
                            }
                            else if (child.CheckState != CheckState.Unchecked)
                            {
                                ret = true;
                                break;
                            }
                        }
                        if (ret)
                        {
                            break;
                        }
                    }
                }
            }
            // Reaching this point with ret false means no selected node was found anywhere in the
            // tree.
            if (!ret)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "未选择执行录像计划的设备"),
                    MessageBoxIcon.Error, MessageBoxButtons.OK);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 设置修改的录像计划
        /// </summary>
        /// <param name="schedule">设置的录像计划</param>
        public void setSchedule(SelraRix.NruManage.Schedule schedule)
        {
            // BeginUpdate and EndUpdate bracket the whole rebuild. The early return for a null
            // schedule calls EndUpdate itself, leaving a fresh device list with defaults for a new
            // schedule.
            treeViewPuList.BeginUpdate();
            refreshPuList();
            if (schedule == null)
            {
                treeViewPuList.EndUpdate();
                return;
            }
            textBoxName.Text = schedule.name;
            // Both boxes follow the schedule: ticked for "start now" / "never end", cleared for a dated
            // schedule, whose pickers then show its times.
            checkBoxStartTime.Checked = schedule.beginNow;
            // The start picker is loaded only when the schedule has a real start time. The
            // checkbox assignment above makes the picker's own box follow through the sync
            // handlers.
            if (!schedule.beginNow)
            {
                dateTimePickerStartTime.Value = schedule.beginTime;
            }
            checkBoxEndTime.Checked = schedule.neverEnd;
            if (!schedule.neverEnd)
            {
                dateTimePickerEndTime.Value = schedule.endTime;
            }
            setWeekPlan(schedule.weekPlan);
            // Only a recordAudio value of 1 ticks the box. Any other value leaves it clear.
            checkBoxIfRecordAudio.Checked = ((schedule.recordAudio == 1 ? true : false));
            foreach (SchedulePu pu in schedule.puList)
            {
                // A device that is in the schedule but not in the session list gets a placeholder
                // node. Its channel nodes are built from the schedule's own channel numbers, so
                // the selection can still be shown.
                if (findPuNode(pu.puId) == null)
                {
                    TriStateTreeNode tnPu = new TriStateTreeNode();
                    tnPu.Name = pu.puId;
                    String[] items = pu.puId.Split(new char[] { '_' });
                    // The placeholder text has no "[|]" marker, so DrawNode draws it as a single
                    // gray root label. For example, id "ab_123" shows "(123)".
                    tnPu.Text = String.Format("({0})", items.Length < 2 ? pu.puId : items[1]);
                    tnPu.ImageIndex = tnPu.SelectedImageIndex = IMG_DEVICE_IDX_PU;
                    tnPu.IsContainer = true;
                    // Adding 1 turns the device icon into the offline icon. Placeholders are
                    // always shown as offline.
                    tnPu.ImageIndex += 1;
                    tnPu.SelectedImageIndex += 1;
                    foreach (int channel in pu.channelList)
                    {
                        TriStateTreeNode tnChannel = new TriStateTreeNode();
                        tnChannel.Tag = channel;
                        tnChannel.Text = channel.ToString();
                        tnChannel.ImageIndex = tnChannel.SelectedImageIndex = IMG_DEVICE_IDX_CHANNEL_OFFLINE;
                        tnChannel.IsContainer = false;
                        tnPu.Nodes.Add(tnChannel);
                    }
                    this.treeViewPuList.Nodes.Add(tnPu);
                }
                // Each scheduled channel is found under its device and checked. A channel the
                // listed device does not have gives null from findChannelNode and is skipped.
                foreach (int channel in pu.channelList)
                {
                    TriStateTreeNode tnChannel =
                        this.findChannelNode(pu.puId, channel) as TriStateTreeNode;
                    if (tnChannel != null)
                    {
                        treeViewPuList.SetNodeState(tnChannel, true, false);
                    }
                }
            }
            // Sorting after the placeholders are added puts them into TreeSort's order alongside
            // the listed devices.
            treeViewPuList.Sort();
            treeViewPuList.EndUpdate();
        }

        /// <summary>
        /// Searches only the root level and returns the first device whose Name matches the id,
        /// ignoring case under the current culture, or null.
        /// </summary>
        private TreeNode findPuNode(string puId)
        {
            foreach (TreeNode nd in this.treeViewPuList.Nodes)
            {
                if (nd.Name.Equals(puId, StringComparison.CurrentCultureIgnoreCase))
                {
                    return nd;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first channel node whose unboxed Tag equals channelIdx under any root node
        /// with a matching id. If a matching device lacks that channel, the scan goes on to later
        /// root nodes.
        /// </summary>
        private TreeNode findChannelNode(string puId, int channelIdx)
        {
            foreach (TreeNode nd in this.treeViewPuList.Nodes)
            {
                if (nd.Name.Equals(puId, StringComparison.CurrentCultureIgnoreCase))
                {
                    foreach (TreeNode chnND in nd.Nodes)
                    {
                        if ((int)chnND.Tag == channelIdx)
                        {
                            return chnND;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Loads up to 7 days of GARNEMEX_DayTimeSlice lists into m_weekPlan and the time-slice
        /// control. Any exception, such as more than 6 slices in a day or an hour outside 0–23, is
        /// caught. In that case showTimeSlice is not reached.
        /// </summary>
        private void setWeekPlan(ArrayList[] week)
        {
            // A second copy of the week is built here in the GARNEMEX_NRU_SCHEDULE_TIME layout,
            // seven days of six slices each, for the time-slice control to display.
            GARNEMEX_NRU_SCHEDULE_TIME stNruTime = new GARNEMEX_NRU_SCHEDULE_TIME();
            stNruTime.NruScheduleDay = new Max_Time_Slice_Count[WEEK_HAS_SEVEN_DAY];
            for (int i = 0; i < WEEK_HAS_SEVEN_DAY; i++)
            {
                stNruTime.NruScheduleDay[i].maxTimeSlice = new GARNEMEX_DayTimeSlice[6]; 
            }
            try
            {
                // m_weekPlan is cleared first, so if an exception is caught partway, the days
                // already read remain in it and the rest stay empty.
                m_weekPlan.clear();
                for (int i = 0; i < week.Length; i++)
                {
                    m_weekPlan.validTimeSliceCnt[i] = week[i].Count;
                    for (int j = 0; j < week[i].Count; j++)
                    {
                        GARNEMEX_DayTimeSlice daySlice = (GARNEMEX_DayTimeSlice)week[i][j];
                        stNruTime.NruScheduleDay[i].maxTimeSlice[j] = (GARNEMEX_DayTimeSlice)week[i][j];

                        // Only the time of day matters, so the date is fixed. For example, a slice
                        // from 08:30:00 to 17:00:00 becomes 2001-01-01 08:30:00 and 2001-01-01
                        // 17:00:00.
                        m_weekPlan.weekDay[i][j][0] = new DateTime(2001, 1, 1, daySlice.cHourBegin, daySlice.cMinuteBegin, daySlice.cSecondBegin);
                        m_weekPlan.weekDay[i][j][1] = new DateTime(2001, 1, 1, daySlice.cHourEnd, daySlice.cMinuteEnd, daySlice.cSecondEnd);
                    }
                }
                this.puConf_TimeSlice_NRU.showTimeSlice(stNruTime.NruScheduleDay);
            }
            catch { }
        }

        /// <summary>
        /// Applies translated strings and fonts when the control first loads.
        /// </summary>
        private void NRU_Schedule_Conf_Load(object sender, EventArgs e)
        {
            ChangeLanguage();
        }

        /// <summary>
        /// Uses MultiLanguage to read the translated text for this control and apply its font.
        /// Being virtual, it can be overridden.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
        } 

        /// <summary>
        /// Search cursor. It is reset from the current selection on every search and then holds the
        /// node found, which search selects, so the next click continues after it.
        /// </summary>
        TreeNode m_tnCurrent;//当前选中的节点

        /// <summary>
        /// Each click runs one search from the current selection.
        /// </summary>
        private void buttonSearchPu_Click(object sender, System.EventArgs e)
        {
            SearchOnUserInput();
        }

        /// <summary>
        /// 递归查找符合条件的节点并进行相应的操作,
        /// 先向深处递归,即先查找子树,然后一层层的返回来查找兄弟树,如果有符合条件的节点就return
        /// </summary>
        /// <param name="sSearchKey">要查找的关键字</param>
        /// <param name="tnRoot">递归的根节点</param>
        /// <param name="tnBegin">遍历的开始节点</param>
        /// <returns></returns>
        private TreeNode SearchNode(string sSearchKey, TreeNode tnRoot, TreeNode tnBegin)
        {
            // If the start node is null or no longer in a tree, the search falls back to tnRoot
            // and then to the first root node. That first root node is tested itself. Every other
            // start node is skipped, and only the nodes after it are tested.
            if (tnBegin == null || tnBegin.TreeView == null)
            {
                tnBegin = tnRoot;
                if (tnBegin == null || tnBegin.TreeView == null)
                {
                    // This assumes the tree has at least one root node, which SearchOnUserInput
                    // checks before calling.
                    tnBegin = this.treeViewPuList.Nodes[0];
                    if (tnBegin.Text.IndexOf(sSearchKey, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        return tnBegin;
                    }
                }
            }
            // When a root is given but has no children, there is nothing to search.
            if (tnRoot != null && tnRoot.Nodes.Count <= 0)
            {
                return null;
            }
            System.Windows.Forms.TreeNode tn = null;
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
                // After the start node's own descendants, each following sibling's whole subtree
                // is searched. For example, starting at a1 in A{a1,a2}, B{b1}, the order is a2,
                // then later B and b1 via the climb below.
                while (tnBegin.NextNode != null)
                {
                    tn = SearchOneTree(sSearchKey, tnBegin.NextNode);
                    if (tn != null)
                    {
                        return tn;
                    }
                    tnBegin = tnBegin.NextNode;
                }
                // Climbs one level at a time and searches the siblings after each ancestor. It
                // stops early if it reaches tnRoot, which is never the case when tnRoot is null,
                // so with a null root the climb goes up to the top level.
                while (tnBegin.Parent != null)
                {
                    tnBegin = tnBegin.Parent;
                    if (tnBegin == tnRoot)
                    {
                        return null;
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
        /// 查找子树
        /// </summary>
        /// <param name="sSearchKey"></param>
        /// <param name="tnRoot"></param>
        /// <returns></returns>
        private TreeNode SearchOneTree(string sSearchKey, System.Windows.Forms.TreeNode tnRoot)
        {
            // Searches depth-first with the root before its children and returns the first node
            // whose text contains the key as a case-insensitive ordinal substring. Any exception
            // gives null.
            System.Windows.Forms.TreeNode tn = null;
            try
            {
                if (tnRoot == null)
                {
                    return null;
                }
                // 先验根节点并顺便检查是否存在子树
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

        /// <summary>
        /// 查找符合条件的节点
        /// </summary>
        private void SearchOnUserInput()
        {
            // Nothing is searched when the key is empty or the tree has no nodes.
            if (treeViewPuList == null)
            {
                return;
            }
            else if (this.textBoxSearchPu.Text == null || this.textBoxSearchPu.TextLength <= 0)
            {
                return;
            }
            else if (this.treeViewPuList.Nodes.Count <= 0)
            {
                return;
            }
            // tn remembers whether the search started from a selected node, which decides whether
            // a second pass is allowed.
            m_tnCurrent = this.treeViewPuList.SelectedNode;
            System.Windows.Forms.TreeNode tn = m_tnCurrent;
            int nLoop = 0;
            // At most two passes. If the first pass from the selection finds nothing, m_tnCurrent
            // is now null, so the second pass starts over from the first root node. This wraps a
            // repeated search back to the top.
            while (nLoop < 2)
            {
                m_tnCurrent = SearchNode(this.textBoxSearchPu.Text, null, m_tnCurrent);
                ++nLoop;
                if (m_tnCurrent != null)
                {
                    try
                    {
                        if (m_tnCurrent.TreeView != null)
                        {
                            treeViewPuList.SelectedNode = m_tnCurrent;
                            if (!m_tnCurrent.IsVisible && m_tnCurrent.TreeView != null)
                            {
                                m_tnCurrent.TreeView.TopNode = m_tnCurrent;//将当前节点顶端显示
                            }
                        }
                    }
                    catch
                    {
                    }
                    break;
                }
                else if (tn == null)
                {//一次查不到了第二次进不来的
                    // With no selection, the first pass has already started at the top, so a
                    // second pass would only repeat it.
                    break;
                }
            }
        }

        /// <summary>
        /// 自定义绘制树形控件节点的时候隐藏系统自带的高亮区域效果,采用自定义的颜色来填充,
        /// 当节点处于被选中状态的时候用蓝色来填充,否则采用白色来填充
        /// 当是PU节点的话第二页文本显示灰色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeViewPuList_DrawNode(object sender, System.Windows.Forms.DrawTreeNodeEventArgs e)
        {
            // Nodes with empty text are left to the default drawing.
            if (e == null || e.Node == null || string.IsNullOrEmpty(e.Node.Text))
            {
                return;
            }
            // The split breaks on any of '[', '|' or ']' and drops empty pieces. For example,
            // "Cam[|](123)" becomes ["Cam","(123)"], while "(123)" or "1" stays one piece.
            char[] separator = { '[', '|', ']' };
            string[] items = e.Node.Text.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            System.Drawing.Font nodeFont = this.treeViewPuList.Font;
            Brush brush = new SolidBrush(Color.White);
            // The state comparison is exact, so the blue fill appears only when the state is
            // precisely Focused plus Selected. Any other state gets the white fill.
            if (e.State == (TreeNodeStates.Focused | TreeNodeStates.Selected))
            {
                brush = new SolidBrush(Color.FromArgb(51, 153, 255));
                e.Graphics.FillRectangle(brush, e.Node.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(brush, e.Node.Bounds);
            }
            // For two-part text, the id part is drawn in gray right after the measured width of
            // the name, moved back 5 pixels to close the gap that MeasureString leaves.
            if (items.Length > 1)
            {
                e.Graphics.DrawString(
                 items[0], nodeFont, System.Drawing.Brushes.Black,
                 e.Node.Bounds.Location);

                // MeasureString gives the width of the name in the tree's font, which sets where
                // the gray id text starts.
                SizeF sizeF = e.Graphics.MeasureString(items[0], nodeFont);
                e.Graphics.DrawString(
                      items[1], nodeFont, System.Drawing.Brushes.Gray,
                      new PointF(e.Node.Bounds.Left + sizeF.Width - 5, e.Node.Bounds.Top));
            }
            else
            {
                // A single-part root label is drawn in gray, but only when its bounds start right
                // of x = 0.
                if (e.Node.Parent == null)
                {
                    if (e.Node.Bounds.X > 0)
                    {
                        e.Graphics.DrawString(
                          items[0], nodeFont, System.Drawing.Brushes.Gray,
                          e.Node.Bounds.Location);
                    }
                }
                // A single-part child label is drawn in black, but only when it is indented
                // further than its parent.
                if (e.Node.Parent != null)
                {
                    if (e.Node.Parent.Bounds.X < e.Node.Bounds.X)
                    {
                        e.Graphics.DrawString(
                          items[0], nodeFont, System.Drawing.Brushes.Black,
                          e.Node.Bounds.Location);
                    }
                }
            }
        }


        /// <summary>
        /// Sets every root node to checked in one batch. BeginUpdate holds back repainting until
        /// all nodes are set.
        /// </summary>
        private void labelSelectAll_Click(object sender, EventArgs e)
        {
            this.treeViewPuList.BeginUpdate();
            for (int i = 0; i < this.treeViewPuList.Nodes.Count; i++)
            {
                this.treeViewPuList.SetNodeState(this.treeViewPuList.Nodes[i] as TriStateTreeNode, true, false);
            }
            this.treeViewPuList.EndUpdate();
        }

        /// <summary>
        /// Clears every root node the same way, with the second argument false.
        /// </summary>
        private void labelCancelSelectAll_Click(object sender, EventArgs e)
        {
            this.treeViewPuList.BeginUpdate();
            for (int i = 0; i < this.treeViewPuList.Nodes.Count; i++)
            {
                this.treeViewPuList.SetNodeState(this.treeViewPuList.Nodes[i] as TriStateTreeNode, false, false);
            }
            this.treeViewPuList.EndUpdate();
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer's component container, which holds imageListPu, before the base
        /// control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Both "now"/"never" boxes start ticked while the pickers' own boxes
        /// start clear, which already satisfies the inverse rule. The pickers only accept
        /// 1970–2049, names are limited to 32 characters, and the tree owner-draws its text from
        /// imageListPu, whose image order the index constants depend on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NRU_Schedule_Conf));
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.checkBoxStartTime = new System.Windows.Forms.CheckBox();
            this.checkBoxEndTime = new System.Windows.Forms.CheckBox();
            this.dateTimePickerStartTime = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerEndTime = new System.Windows.Forms.DateTimePicker();
            this.imageListPu = new System.Windows.Forms.ImageList(this.components);
            this.buttonRefreshPuList = new System.Windows.Forms.Button();
            this.checkBoxIfRecordAudio = new System.Windows.Forms.CheckBox();
            this.buttonSearchPu = new System.Windows.Forms.Button();
            this.textBoxSearchPu = new System.Windows.Forms.TextBox();
            this.labelCancelSelectAll = new System.Windows.Forms.Label();
            this.labelSelectAll = new System.Windows.Forms.Label();
            this.puConf_TimeSlice_NRU = new ElleVo.PUControlManager.PuConf_TimeSlice();
            this.treeViewPuList = new ElleVo.CustomControls.TriStateTreeView();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(38, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "录像计划名称:";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(135, 8);
            this.textBoxName.MaxLength = 32;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(253, 21);
            this.textBoxName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(38, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(107, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "录像计划开始时间:";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(457, 36);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(107, 18);
            this.label15.TabIndex = 15;
            this.label15.Text = "录像计划结束时间:";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // checkBoxStartTime
            // 
            this.checkBoxStartTime.AutoSize = true;
            this.checkBoxStartTime.Checked = true;
            this.checkBoxStartTime.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxStartTime.Location = new System.Drawing.Point(330, 37);
            this.checkBoxStartTime.Name = "checkBoxStartTime";
            this.checkBoxStartTime.Size = new System.Drawing.Size(72, 16);
            this.checkBoxStartTime.TabIndex = 28;
            this.checkBoxStartTime.Text = "立即生效";
            this.checkBoxStartTime.UseVisualStyleBackColor = true;
            this.checkBoxStartTime.CheckedChanged += new System.EventHandler(this.checkBoxStartTime_CheckedChanged);
            // 
            // checkBoxEndTime
            // 
            this.checkBoxEndTime.AutoSize = true;
            this.checkBoxEndTime.Checked = true;
            this.checkBoxEndTime.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEndTime.Location = new System.Drawing.Point(749, 35);
            this.checkBoxEndTime.Name = "checkBoxEndTime";
            this.checkBoxEndTime.Size = new System.Drawing.Size(72, 16);
            this.checkBoxEndTime.TabIndex = 29;
            this.checkBoxEndTime.Text = "永不结束";
            this.checkBoxEndTime.UseVisualStyleBackColor = true;
            this.checkBoxEndTime.CheckedChanged += new System.EventHandler(this.checkBoxEndTime_CheckedChanged);
            // 
            // dateTimePickerStartTime
            // 
            this.dateTimePickerStartTime.Checked = false;
            this.dateTimePickerStartTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dateTimePickerStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerStartTime.Location = new System.Drawing.Point(151, 32);
            this.dateTimePickerStartTime.MaxDate = new System.DateTime(2049, 12, 31, 0, 0, 0, 0);
            this.dateTimePickerStartTime.MinDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
            this.dateTimePickerStartTime.Name = "dateTimePickerStartTime";
            this.dateTimePickerStartTime.ShowCheckBox = true;
            this.dateTimePickerStartTime.Size = new System.Drawing.Size(173, 21);
            this.dateTimePickerStartTime.TabIndex = 30;
            this.dateTimePickerStartTime.ValueChanged += new System.EventHandler(this.dateTimePickerStartTime_ValueChanged);
            // 
            // dateTimePickerEndTime
            // 
            this.dateTimePickerEndTime.Checked = false;
            this.dateTimePickerEndTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dateTimePickerEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerEndTime.Location = new System.Drawing.Point(570, 33);
            this.dateTimePickerEndTime.MaxDate = new System.DateTime(2049, 12, 31, 0, 0, 0, 0);
            this.dateTimePickerEndTime.MinDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
            this.dateTimePickerEndTime.Name = "dateTimePickerEndTime";
            this.dateTimePickerEndTime.ShowCheckBox = true;
            this.dateTimePickerEndTime.Size = new System.Drawing.Size(173, 21);
            this.dateTimePickerEndTime.TabIndex = 31;
            this.dateTimePickerEndTime.ValueChanged += new System.EventHandler(this.dateTimePickerEndTime_ValueChanged);
            // 
            // imageListPu
            // 
            this.imageListPu.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListPu.ImageStream")));
            this.imageListPu.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListPu.Images.SetKeyName(0, "RecordTreePu.png");
            this.imageListPu.Images.SetKeyName(1, "DeviceOffline.png");
            this.imageListPu.Images.SetKeyName(2, "RecordTreeChannel.png");
            this.imageListPu.Images.SetKeyName(3, "ChannelOffline.png");
            this.imageListPu.Images.SetKeyName(4, "selected.bmp");
            this.imageListPu.Images.SetKeyName(5, "subselected.bmp");
            this.imageListPu.Images.SetKeyName(6, "unselected.bmp");
            // 
            // buttonRefreshPuList
            // 
            this.buttonRefreshPuList.Location = new System.Drawing.Point(489, 349);
            this.buttonRefreshPuList.Name = "buttonRefreshPuList";
            this.buttonRefreshPuList.Size = new System.Drawing.Size(75, 23);
            this.buttonRefreshPuList.TabIndex = 38;
            this.buttonRefreshPuList.Text = "刷新";
            this.buttonRefreshPuList.UseVisualStyleBackColor = true;
            this.buttonRefreshPuList.Visible = false;
            this.buttonRefreshPuList.Click += new System.EventHandler(this.buttonRefreshPuList_Click);
            // 
            // checkBoxIfRecordAudio
            // 
            this.checkBoxIfRecordAudio.AutoSize = true;
            this.checkBoxIfRecordAudio.Location = new System.Drawing.Point(459, 10);
            this.checkBoxIfRecordAudio.Name = "checkBoxIfRecordAudio";
            this.checkBoxIfRecordAudio.Size = new System.Drawing.Size(72, 16);
            this.checkBoxIfRecordAudio.TabIndex = 39;
            this.checkBoxIfRecordAudio.Text = "录制音频";
            this.checkBoxIfRecordAudio.UseVisualStyleBackColor = true;
            // 
            // buttonSearchPu
            // 
            this.buttonSearchPu.Location = new System.Drawing.Point(206, 347);
            this.buttonSearchPu.Name = "buttonSearchPu";
            this.buttonSearchPu.Size = new System.Drawing.Size(77, 23);
            this.buttonSearchPu.TabIndex = 41;
            this.buttonSearchPu.Text = "查找";
            this.buttonSearchPu.UseVisualStyleBackColor = true;
            this.buttonSearchPu.Click += new System.EventHandler(this.buttonSearchPu_Click);
            // 
            // textBoxSearchPu
            // 
            this.textBoxSearchPu.Location = new System.Drawing.Point(40, 349);
            this.textBoxSearchPu.Name = "textBoxSearchPu";
            this.textBoxSearchPu.Size = new System.Drawing.Size(160, 21);
            this.textBoxSearchPu.TabIndex = 42;
            // 
            // labelCancelSelectAll
            // 
            this.labelCancelSelectAll.AutoSize = true;
            this.labelCancelSelectAll.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelCancelSelectAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelCancelSelectAll.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelCancelSelectAll.Location = new System.Drawing.Point(429, 354);
            this.labelCancelSelectAll.Name = "labelCancelSelectAll";
            this.labelCancelSelectAll.Size = new System.Drawing.Size(43, 14);
            this.labelCancelSelectAll.TabIndex = 44;
            this.labelCancelSelectAll.Text = "全不选";
            this.labelCancelSelectAll.Click += new System.EventHandler(this.labelCancelSelectAll_Click);
            // 
            // labelSelectAll
            // 
            this.labelSelectAll.AutoSize = true;
            this.labelSelectAll.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelSelectAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelSelectAll.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelSelectAll.Location = new System.Drawing.Point(341, 354);
            this.labelSelectAll.Name = "labelSelectAll";
            this.labelSelectAll.Size = new System.Drawing.Size(31, 14);
            this.labelSelectAll.TabIndex = 43;
            this.labelSelectAll.Text = "全选";
            this.labelSelectAll.Click += new System.EventHandler(this.labelSelectAll_Click);
            // 
            // puConf_TimeSlice_NRU
            // 
            this.puConf_TimeSlice_NRU.Location = new System.Drawing.Point(40, 57);
            this.puConf_TimeSlice_NRU.Name = "puConf_TimeSlice_NRU";
            this.puConf_TimeSlice_NRU.Size = new System.Drawing.Size(770, 284);
            this.puConf_TimeSlice_NRU.TabIndex = 40;
            // 
            // treeViewPuList
            // 
            this.treeViewPuList.CheckBoxes = true;
            this.treeViewPuList.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeViewPuList.HideSelection = false;
            this.treeViewPuList.ImageIndex = 0;
            this.treeViewPuList.ImageList = this.imageListPu;
            this.treeViewPuList.Location = new System.Drawing.Point(40, 376);
            this.treeViewPuList.MinimumSize = new System.Drawing.Size(200, 200);
            this.treeViewPuList.Name = "treeViewPuList";
            this.treeViewPuList.SelectedImageIndex = 0;
            this.treeViewPuList.Size = new System.Drawing.Size(409, 344);
            this.treeViewPuList.TabIndex = 35;
            this.treeViewPuList.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewPuList_AfterCheck);
            this.treeViewPuList.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeViewPuList_DrawNode);
            // 
            // NRU_Schedule_Conf
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(800, 500);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.labelCancelSelectAll);
            this.Controls.Add(this.labelSelectAll);
            this.Controls.Add(this.textBoxSearchPu);
            this.Controls.Add(this.buttonSearchPu);
            this.Controls.Add(this.puConf_TimeSlice_NRU);
            this.Controls.Add(this.checkBoxIfRecordAudio);
            this.Controls.Add(this.buttonRefreshPuList);
            this.Controls.Add(this.treeViewPuList);
            this.Controls.Add(this.dateTimePickerEndTime);
            this.Controls.Add(this.dateTimePickerStartTime);
            this.Controls.Add(this.checkBoxEndTime);
            this.Controls.Add(this.checkBoxStartTime);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.label1);
            this.Name = "NRU_Schedule_Conf";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Size = new System.Drawing.Size(861, 758);
            this.Load += new System.EventHandler(this.NRU_Schedule_Conf_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.CheckBox checkBoxStartTime;
        private System.Windows.Forms.CheckBox checkBoxEndTime;
        private System.Windows.Forms.DateTimePicker dateTimePickerStartTime;
        private System.Windows.Forms.DateTimePicker dateTimePickerEndTime;
        private ElleVo.CustomControls.TriStateTreeView treeViewPuList;
        private System.Windows.Forms.ImageList imageListPu;
        private System.Windows.Forms.Button buttonRefreshPuList;
        private System.Windows.Forms.CheckBox checkBoxIfRecordAudio;
        private ElleVo.PUControlManager.PuConf_TimeSlice puConf_TimeSlice_NRU;
        private System.Windows.Forms.Button buttonSearchPu;
        private System.Windows.Forms.TextBox textBoxSearchPu;
        private System.Windows.Forms.Label labelCancelSelectAll;
        private System.Windows.Forms.Label labelSelectAll;

        /// <summary>
        /// Holds seven days of six [begin, end] time pairs, plus how many pairs are in use on each
        /// day.
        /// </summary>
        private class WeekPlan
        {
            /// <summary>
            /// Indexed as weekDay[day][slice][0 = begin, 1 = end]. Only the time-of-day part of
            /// each value is meaningful.
            /// </summary>
            public DateTime[][][] weekDay;
            /// <summary>
            /// Number of valid slices per day, from 0 to 6. Entries at or past this count are not
            /// read by setWeekPlayContent.
            /// </summary>
            public int[] validTimeSliceCnt;

            /// <summary>
            /// Every slice array is allocated up front, so any index within 7 × 6 × 2 can be
            /// written without further checks.
            /// </summary>
            public WeekPlan()
            {
                weekDay = new DateTime[7][][];
                validTimeSliceCnt = new int[7];
                for (int i = 0; i < weekDay.Length; i++)
                {
                    weekDay[i] = new DateTime[6][];
                    for (int j = 0; j < weekDay[i].Length; j++)
                    {
                        weekDay[i][j] = new DateTime[2];
                    }
                }
            }

            /// <summary>
            /// Sets every count to zero and replaces each pair with a new array, which resets both
            /// times to default(DateTime).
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
