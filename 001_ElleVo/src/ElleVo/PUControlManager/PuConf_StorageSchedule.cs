/*
 * Loads one channel's storage schedule from a device, shows it for editing, and writes changes
 * back. The schedule has weekly snapshot and record time slices, an audio flag and a validity
 * window. setChannel picks the channel, and showStorageSchedule queues a network command whose
 * send function, getStorageSchedule, asks the SDK for the schedule. onGetStorageSchedule then
 * copies the channel's returned schedule into m_GARNEMEX_PUCFG_Storage_Schedule and into the
 * controls. applyStorageSchedule copies the controls back into that same cached value, marshals it
 * to unmanaged memory and calls the SDK setter. The radio-button and checkbox/date-picker handlers
 * keep the time slice editor and the paired controls in step with that cached value.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using SelraRix;
using static SelraRix.Event;

namespace ElleVo.PUControlManager
{
    public partial class PuConf_StorageSchedule : UserControl
    {
        ManagerGlobalParam m_globalParam = null;
        /// <summary>
        /// Cached schedule that loading, applying and both radio handlers read and write. It is
        /// only filled once onGetStorageSchedule succeeds for a channel; before that, the handlers
        /// work on whatever it already holds.
        /// </summary>
        GARNEMEX_PUCFG_Storage_Schedule m_GARNEMEX_PUCFG_Storage_Schedule;
        /// <summary>
        /// Null until setChannel. It is compared against the callback's channel so results for a
        /// channel no longer selected are ignored.
        /// </summary>
        CuSession.Channel m_Channel = null;
        public PuConf_StorageSchedule(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            // InitializeComponent must run first so ChangeLanguage finds the controls it
            // translates.
            InitializeComponent();
            ChangeLanguage();
        }
        public void setChannel(CuSession.Channel channel)
        {
            // Only stores the channel; nothing is fetched until showStorageSchedule is called.
            m_Channel = channel;
        }
        /// 显示当前选中的存储计划
        public void showStorageSchedule()
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            // Offline or unset channels send no request and leave the controls as they were.
            if (null == m_Channel || !m_Channel.onlineStatus)
            {
                return;
            }
            // The tab is re-enabled only in onGetStorageSchedule, and only when the result belongs
            // to the current channel.
            tabControlStorage_Schedule.Enabled = false;
            NetworkCmdSend.NetCommand cmd = new NetworkCmdSend.NetCommand();
            cmd.commandType = 65552;
            cmd.commandOper = -2;
            cmd.commandData = m_Channel;
            cmd.pu = m_Channel.parent;
            // The sender calls getStorageSchedule with this command as its argument, so the
            // channel travels through commandData.
            cmd.sendFunction = new NetworkCmdSend.NetCommand.SndCommandFunc(getStorageSchedule);
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);

        }
        /// 获取存储计划
        object getStorageSchedule(object obj)
        {
            // Returns 10002 only when the SDK call fails. It returns 10001 on success and also
            // when there is no default session, in which case no request is made.
            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                CuSession.Channel channel = (CuSession.Channel)((NetworkCmdSend.NetCommand)obj).commandData;
                // Uses the session held by the channel's grandparent and passes the device id as
                // UTF-8 bytes.
                Int32 ret = BVSDKAdapter.ManagedLayer_CuGetPuStorageSchedule(m_globalParam.garnemexSdkHandle, channel.parent.parent.session, Encoding.UTF8.GetBytes(channel.parent.id), channel.channelNo);
                if (!BVSDKAdapter.SUCCEEDED(ret))
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取存储计划失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                    return 10002;
                }
            }
            return 10001;
        }

        /// 获取存储计划回调
        public void onGetStorageSchedule(CuSession.Channel channel)
        {
            // Reference comparison. A stale result returns before the Enabled line, so the tab
            // stays disabled.
            if (m_Channel != channel)
            {
                /// 用户已经切换通道
                return;
            }
            tabControlStorage_Schedule.Enabled = true;

            // The tab is shown only when the device returned a schedule. Otherwise it is removed,
            // and m_GARNEMEX_PUCFG_Storage_Schedule keeps whatever it held before.
            if (channel.storageSchedule.deviceInfo.Count > 0)
            {
                m_globalParam.globalPage.puConfigChannel.addTabPage(tabPageStorage_Schedule);
            }
            else
            {
                m_globalParam.globalPage.puConfigChannel.removeTabPage(tabPageStorage_Schedule);
                return;
            }
            // Only the first entry of deviceInfo is used.
            m_GARNEMEX_PUCFG_Storage_Schedule = (GARNEMEX_PUCFG_Storage_Schedule)channel.storageSchedule.deviceInfo[0];
            // 7 days by 6 slices, in both the snapshot and record arrays. Each slice is passed by
            // ref so the check can rewrite it before display.
            for (int j = 0; j < 7; j++)
            {
                for (int k = 0; k < 6; k++)
                {
                    BVSDKAdapter.DayTimeSliceValidCheck(ref m_GARNEMEX_PUCFG_Storage_Schedule.stWeekSnapshot[j].maxTimeSlice[k]);
                    BVSDKAdapter.DayTimeSliceValidCheck(ref m_GARNEMEX_PUCFG_Storage_Schedule.stWeekRecord[j].maxTimeSlice[k]);
                }
            }
            // 显示抓拍计划
            if (radioButtonSnapshotSchedule.Checked)
            {
                // The editor shows one array at a time. The other array lives only in the cached
                // struct until its radio button is selected.
                puConf_TimeSlice_storageschedule.showTimeSlice(m_GARNEMEX_PUCFG_Storage_Schedule.stWeekSnapshot);
            }
            else// 显示录像计划
            {
                puConf_TimeSlice_storageschedule.showTimeSlice(m_GARNEMEX_PUCFG_Storage_Schedule.stWeekRecord);
            }

            // 是否存储音频
            checkBoxRecordAudio.Checked = m_GARNEMEX_PUCFG_Storage_Schedule.bRecordAudio == 0 ? false : true;

            // 有效期开始时间
            if ((m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iYear + m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iMonth + m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iDay +
                m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iHour + m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iMinute + m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iSecond) == 0)
            {
                // All fields summing to zero marks start-immediately, as applyStorageSchedule
                // writes it. Checking checkBoxBegin then unchecks the picker through
                // checkBoxBegin_CheckedChanged.
                dateTimePicker_ValidBegin.Value = System.DateTime.Now;
                checkBoxBegin.Checked = true;
            }
            else
            {
                if (BVSDKAdapter.WallTimeValidCheck(ref m_GARNEMEX_PUCFG_Storage_Schedule.stBegin))
                {
                    DateTime ValidBegin = new DateTime(m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iYear, m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iMonth, m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iDay,
                    m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iHour, m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iMinute, m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iSecond);
                    dateTimePicker_ValidBegin.Value = ValidBegin;
                    checkBoxBegin.Checked = false;
                }
                else
                {
                    string str = MultiLanguage.ConvertString2("PuConf_StorageSchedule", "获取的开始时间参数不合法");
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord(str), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                    // Returning here skips the end-time block, so the end controls keep their
                    // previous values.
                    return;
                }
                
            }

            // 有效期结束时间
            if ((9999 == m_GARNEMEX_PUCFG_Storage_Schedule.stEnd.iYear) || (-1 == m_GARNEMEX_PUCFG_Storage_Schedule.stEnd.iYear))
            {
                dateTimePicker_ValidEnd.Value = System.DateTime.Now;
                checkBoxEnd.Checked = true;
                return;
            }
            if (BVSDKAdapter.WallTimeValidCheck(ref m_GARNEMEX_PUCFG_Storage_Schedule.stEnd))
            {
                DateTime ValidEnd = new DateTime(m_GARNEMEX_PUCFG_Storage_Schedule.stEnd.iYear, m_GARNEMEX_PUCFG_Storage_Schedule.stEnd.iMonth, m_GARNEMEX_PUCFG_Storage_Schedule.stEnd.iDay,
                    m_GARNEMEX_PUCFG_Storage_Schedule.stEnd.iHour, m_GARNEMEX_PUCFG_Storage_Schedule.stEnd.iMinute, m_GARNEMEX_PUCFG_Storage_Schedule.stEnd.iSecond);
                dateTimePicker_ValidEnd.Value = ValidEnd;
                checkBoxEnd.Checked = false;
            }
            else
            {
                string str = MultiLanguage.ConvertString2("PuConf_StorageSchedule", "获取的结束时间参数不合法");
                m_globalParam.cuToInterface.showMessageBox(new EventRecord(str), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                return;
            }
        }

        /// 设置存储计划
        public void applyStorageSchedule()
        {
            // DeviceCount 0 means no schedule was loaded for this channel, so the cached struct is
            // not sent.
            if ((m_globalParam.garnemexSession.DefaultSession == null) || (m_Channel == null) || (m_Channel.storageSchedule.DeviceCount == 0))
            {
                return;
            }
            //更新timeslice值
            if (radioButtonSnapshotSchedule.Checked)
            {
                // Saves the editor into the array now shown. The hidden array was already saved
                // when its radio button lost selection.
                puConf_TimeSlice_storageschedule.getTimeSlice(m_GARNEMEX_PUCFG_Storage_Schedule.stWeekSnapshot);
            }
            else
            {
                puConf_TimeSlice_storageschedule.getTimeSlice(m_GARNEMEX_PUCFG_Storage_Schedule.stWeekRecord);
            }


            m_GARNEMEX_PUCFG_Storage_Schedule.bRecordAudio = checkBoxRecordAudio.Checked == false ? (byte)0 : (byte)1;


            //有效期起始时间
            if (checkBoxBegin.Checked)
            {
                // All zeros is the start-immediately marker that onGetStorageSchedule recognises
                // by the fields summing to 0.
                m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iYear = m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iMonth = m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iDay = m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iHour = m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iMinute = m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iSecond = 0;
            }
            else
            {
                // The picker shows only minutes, but its Value can still carry seconds, for
                // example from DateTime.Now set during loading, and those seconds are stored.
                m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iYear = (Int16)dateTimePicker_ValidBegin.Value.Year;
                m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iMonth = (byte)dateTimePicker_ValidBegin.Value.Month;
                m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iDay = (byte)dateTimePicker_ValidBegin.Value.Day;
                m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iHour = (byte)dateTimePicker_ValidBegin.Value.Hour;
                m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iMinute = (byte)dateTimePicker_ValidBegin.Value.Minute;
                m_GARNEMEX_PUCFG_Storage_Schedule.stBegin.iSecond = (byte)dateTimePicker_ValidBegin.Value.Second;
            }

            // 有效期结束时间
            if (checkBoxEnd.Checked)
            {
                // Never-ending is written as 255 in month through second and 9999 in year; on load
                // only the year is tested.
                m_GARNEMEX_PUCFG_Storage_Schedule.stEnd.iMonth = m_GARNEMEX_PUCFG_Storage_Schedule.stEnd.iDay = m_GARNEMEX_PUCFG_Storage_Schedule.stEnd.iHour = m_GARNEMEX_PUCFG_Storage_Schedule.stEnd.iMinute = m_GARNEMEX_PUCFG_Storage_Schedule.stEnd.iSecond = 255;
                m_GARNEMEX_PUCFG_Storage_Schedule.stEnd.iYear = 9999;
            }
            else
            {
                m_GARNEMEX_PUCFG_Storage_Schedule.stEnd.iYear = (Int16)dateTimePicker_ValidEnd.Value.Year;
                m_GARNEMEX_PUCFG_Storage_Schedule.stEnd.iMonth = (byte)dateTimePicker_ValidEnd.Value.Month;
                m_GARNEMEX_PUCFG_Storage_Schedule.stEnd.iDay = (byte)dateTimePicker_ValidEnd.Value.Day;
                m_GARNEMEX_PUCFG_Storage_Schedule.stEnd.iHour = (byte)dateTimePicker_ValidEnd.Value.Hour;
                m_GARNEMEX_PUCFG_Storage_Schedule.stEnd.iMinute = (byte)dateTimePicker_ValidEnd.Value.Minute;
                m_GARNEMEX_PUCFG_Storage_Schedule.stEnd.iSecond = (byte)dateTimePicker_ValidEnd.Value.Second;
            }

            // The block is sized to the marshalled layout of the struct. fDeleteOld is false
            // because the block is freshly allocated and holds nothing to release.
            IntPtr StoragePtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_PUCFG_Storage_Schedule)));
            Marshal.StructureToPtr(m_GARNEMEX_PUCFG_Storage_Schedule, StoragePtr, false);

            // Unlike getStorageSchedule, this uses the default session rather than the channel's
            // own session.
            Int32 ret = BVSDKAdapter.ManagedLayer_CuSetPuStorageSchedule(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_Channel.parent.id), m_Channel.channelNo, StoragePtr);
            if (!BVSDKAdapter.SUCCEEDED(ret))
            {
                m_globalParam.cuToInterface.showMessageBox(new EventRecord("配置存储计划失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                Marshal.FreeHGlobal(StoragePtr);
                return;
            }
        }

        /// <summary>
        /// When the selection moves, the button losing it writes the editor back into its own
        /// array. The button gaining it then loads its array into the editor.
        /// </summary>
        private void radioButtonSnapshotSchedule_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonSnapshotSchedule.Checked)
            {
                puConf_TimeSlice_storageschedule.showTimeSlice(m_GARNEMEX_PUCFG_Storage_Schedule.stWeekSnapshot);
            }
            else
            {
                puConf_TimeSlice_storageschedule.getTimeSlice(m_GARNEMEX_PUCFG_Storage_Schedule.stWeekSnapshot);
            }
        }

        /// <summary>
        /// Same as the snapshot handler, but for the record array.
        /// </summary>
        private void radioButtonRecordSchedule_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonRecordSchedule.Checked)
            {
                puConf_TimeSlice_storageschedule.showTimeSlice(m_GARNEMEX_PUCFG_Storage_Schedule.stWeekRecord);
            }
            else
            {
                puConf_TimeSlice_storageschedule.getTimeSlice(m_GARNEMEX_PUCFG_Storage_Schedule.stWeekRecord);
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs again at load, in addition to the constructor call.
            ChangeLanguage();
        }

        /// <summary>
        /// 切换语言
        /// </summary>
        public virtual void ChangeLanguage()
        {
            // 切换语言
            SelraRix.MultiLanguage.ReadConvertString(this);
            // Applies the language's font after the strings are replaced.
            MultiLanguage.ChangeFont(this);
        }

        private void dateTimePicker_ValidBegin_ValueChanged(object sender, EventArgs e)
        {
            // The picker's own checkbox means a date is set, so checkBoxBegin is kept as its
            // inverse. The inequality guard stops the two handlers from setting each other again
            // once they agree.
            if (checkBoxBegin.Checked != !dateTimePicker_ValidBegin.Checked)
            {
                checkBoxBegin.Checked = !dateTimePicker_ValidBegin.Checked;
            }
        }

        private void checkBoxBegin_CheckedChanged(object sender, EventArgs e)
        {
            // Mirror of the picker handler. Checking start-immediately unchecks the picker, and
            // unchecking it re-enables the date.
            if (dateTimePicker_ValidBegin.Checked != !checkBoxBegin.Checked)
            {
                dateTimePicker_ValidBegin.Checked = !checkBoxBegin.Checked;
            }
        }

        private void dateTimePicker_ValidEnd_ValueChanged(object sender, EventArgs e)
        {
            // Same inverse pairing, for the end picker and checkBoxEnd.
            if (checkBoxEnd.Checked != !dateTimePicker_ValidEnd.Checked)
            {
                checkBoxEnd.Checked = !dateTimePicker_ValidEnd.Checked;
            }
        }

        private void checkBoxEnd_CheckedChanged(object sender, EventArgs e)
        {
            // Checking never-end unchecks the end picker. The guard ends the exchange after one
            // change.
            if (dateTimePicker_ValidEnd.Checked != !checkBoxEnd.Checked)
            {
                dateTimePicker_ValidEnd.Checked = !checkBoxEnd.Checked;
            }
        }
    }
}
