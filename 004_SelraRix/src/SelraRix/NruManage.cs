/*
 * Keeps a client-side model of each recording unit (Nru): its settings, storage media and
 * recording schedules, with each schedule's weekly time slices and channels. Three methods shaped
 * like NetworkCmdSend.NetCommand.SndCommandFunc issue SDK requests over the default session. They
 * return null for a null command and otherwise DELETE_CMD_IMMEDIATE, so the queue never keeps them
 * in flight. The on-prefixed methods merge SDK results into m_nruList. onGetNruList must add a
 * unit first, because onGetNruInfo, onGetScheduleList and onGetSchedule ignore an unknown id.
 * Units are matched by id ignoring case, and schedules by exact name.
 */
using System;
using System.Collections;
using System.Text;

namespace SelraRix
{
    public class NruManage
    {
        public class Nru
        {
            /// <summary>
            /// Values for spaceOutRule, which onGetNruInfo copies from iNoSpaceRule.
            /// </summary>
            public const int SPACE_OUT_RULE_STOP_RECORD = 0;
            public const int SPACE_OUT_RULE_OVERWRITE_OLD = 1;

            public string id;

            public string Name;

            /// <summary>
            /// 厂商
            /// </summary>
            public string manufactor;
            /// <summary>
            /// 软件版本
            /// </summary>
            public string softVer;
            /// <summary>
            /// 硬件版本
            /// </summary>
            public string firmVer;

            public int spaceOutRule;

            public int recordSaveDays;

            public int recordTimeLength;

            public int captureSaveDays;

            public int gpsSaveDays;

            public ArrayList diskList;

            public ArrayList schedule;

            public bool onlineStatus;

            public int minSpaceLimit;

            public int saveAllGPS;


            public int iAutoSaveAVStream;

            public int iTransCountMax;

            public int iTransTotalLimit;

            public int iDownloadMaxCount;

            public int iFileFormat;


            /// <summary>
            /// Returns the first schedule whose name matches exactly and case-sensitively, or null
            /// if none does; unlike getNru, it does no case folding.
            /// </summary>
            public Schedule getSchedule(string name)
            {
                foreach (Schedule s in schedule)
                {
                    if (s.name.Equals(name))
                    {
                        return s;
                    }
                }
                return null;
            }

            public Nru(string id)
            {
                this.id = id;
                this.schedule = new ArrayList();
                diskList = new ArrayList();
            }
        }

        /// <summary>
        /// One disk of a unit. onGetNruInfo copies the space figures straight from iTotalSpace and
        /// iFreeSpace, and sets inUse to true only when bInUse is 1.
        /// </summary>
        public class StorageMedia
        {
            public string name;

            public uint totalSpace;

            public uint remainSpace;

            public bool inUse;
        }

        /// <summary>
        /// channelList holds boxed int channel indices taken from iChannelIndex.
        /// </summary>
        public class SchedulePu
        {
            public string puId;

            public ArrayList channelList;

            public SchedulePu(string id)
            {
                this.puId = id;
                this.channelList = new ArrayList();
            }
        }

        public class Schedule
        {
            public string name;

            public bool beginNow;

            public DateTime beginTime;

            public bool neverEnd;

            public DateTime endTime;

            public Nru parent;

            /// <summary>
            /// Holds one list per day, DAYS_OF_WEEK lists in all, each containing the
            /// GARNEMEX_DayTimeSlice values that passed timeSliceValidValue.
            /// </summary>
            public ArrayList[] weekPlan;

            public ArrayList puList;

            /*
             *  下行中转方式
             *  recordAudio >> 16
             */
            public int iNetThrough
            {
                get
                {
                    // For recordAudio 131075, which is (2 << 16) | 3, this returns 2. An upload
                    // schedule's 0 or 1 gives 0.
                    return this.recordAudio >> 16;
                }
            }

            /*
             *  下行文件类型
             *  recordAudio & 0xFF
             */
            public int iDownFileType
            {
                get
                {
                    // Only the low 8 bits are read back: 131075 gives 3, and an upload schedule's
                    // recordAudio of 1 gives 1.
                    return this.recordAudio & 0xFF;
                }
            }

            /// <summary>
            /// onGetSchedule resets this to 1 before reading channels, so a schedule with no
            /// channels keeps 1.
            /// </summary>
            public int recordAudio;

            public Schedule(Nru parent)
            {
                this.parent = parent;
                weekPlan = new ArrayList[BVSDK.CuNRU.DAYS_OF_WEEK];
                for (int i = 0; i < weekPlan.Length; i++)
                {
                    weekPlan[i] = new ArrayList();
                }
                puList = new ArrayList();
            }

            /// <summary>
            /// Empties each day's list but keeps the lists themselves, so weekPlan still has one
            /// entry per day.
            /// </summary>
            public void clearWeekPlan()
            {
                foreach (ArrayList al in weekPlan)
                {
                    al.Clear();
                }
            }
        }

        private GlobalParam m_globalParam;

        private ArrayList m_nruList;

        public NruManage(GlobalParam globalParam)
        {
            this.m_globalParam = globalParam;
            this.m_nruList = new ArrayList();
        }

        /// <summary>
        /// Returns null for a null command, which NetCommand.send treats as a discard. commandData
        /// must be a CuSession.Session, or the cast throws. With no default session nothing is
        /// requested, yet DELETE_CMD_IMMEDIATE is still returned.
        /// </summary>
        public object getNruList(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            CuSession.Session session = (CuSession.Session)((NetworkCmdSend.NetCommand)obj).commandData;
            if (m_globalParam.garnemexSession.DefaultSession != null)
                BVSDKAdapter.ManagedLayer_NruGetList(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, 0);
            return NetworkCmdSend.NetCommand.DELETE_CMD_IMMEDIATE;
        }

        public object getScheduleList(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            // commandData must be the Nru whose schedules are wanted; its id is passed to the SDK
            // as UTF-8 bytes.
            Nru nru = (Nru)((NetworkCmdSend.NetCommand)obj).commandData;
            // Like getNruList, nothing is sent when there is no default session.
            if (m_globalParam.garnemexSession.DefaultSession != null)
                BVSDKAdapter.ManagedLayer_NruGetScheduleList(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(nru.id));
            return NetworkCmdSend.NetCommand.DELETE_CMD_IMMEDIATE;
        }

        /// <summary>
        /// Needs a Schedule in commandData and its Nru in userData; if either is missing it returns
        /// null, so the command is discarded. Only szName is filled in the item passed by ref.
        /// </summary>
        public object getOneSchedule(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            NetworkCmdSend.NetCommand netCmd = (NetworkCmdSend.NetCommand)obj;
            if (netCmd.commandData == null || netCmd.userData == null)
            {
                return null;
            }
            Schedule schedule = (Schedule)netCmd.commandData;
            Nru nru = (Nru)netCmd.userData;

            GARNEMEX_NRUCFG_Storage_Schedule_ListItem item = new GARNEMEX_NRUCFG_Storage_Schedule_ListItem();
            item.szName = schedule.name;
            if (m_globalParam.garnemexSession.DefaultSession != null)
                BVSDKAdapter.ManagedLayer_NruGetOneSchedule(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(nru.id), ref item);

            return NetworkCmdSend.NetCommand.DELETE_CMD_IMMEDIATE;
        }

        /// <summary>
        /// Returns the live list itself, so changes made by callers alter this manager's state.
        /// </summary>
        public ArrayList NruList
        {
            get
            {
                return this.m_nruList;
            }
        }

        /// <summary>
        /// Merges rather than replaces. Known ids, matched ignoring case, get their name and online
        /// status updated; new ids are appended; units missing from list stay. onlineStatus is true
        /// only when iOnlineStatus is 1.
        /// </summary>
        public void onGetNruList(GARNEMEX_NRUCFG_NRUItem[] list)
        {
            for (int i = 0; i < list.Length; i++)
            {
                GARNEMEX_NRUCFG_NRUItem item = list[i];
                Nru nru = getNru(item.szID);
                if (nru == null)
                {
                    nru = new Nru(item.szID);
                    this.m_nruList.Add(nru);
                }
                nru.Name = item.szName;
                nru.onlineStatus = item.iOnlineStatus == 1;
            }
        }

        /// <summary>
        /// Updates only a unit already added by onGetNruList; an unknown id returns null and
        /// creates nothing. The disk list is rebuilt from disk on every call. iOnlineStatus and
        /// bInUse count as true only at 1, while bAutoSaveAVStream and bAlwaysSaveAllGPS are copied
        /// as raw ints.
        /// </summary>
        public Nru onGetNruInfo(GARNEMEX_NRUCFG_NRUInfo info, GARNEMEX_NRUCFG_StorageMedia[] disk)
        {
            Nru nru = getNru(info.szID);
            if (nru == null)
            {
                return null;
            }
            nru.Name = info.szName;
            nru.manufactor = info.szManufacturer;
            nru.softVer = info.szSoftwareVersion;
            nru.firmVer = info.szHardwareVersion;
            nru.spaceOutRule = info.iNoSpaceRule;
            nru.recordSaveDays = info.iReserveRecordDays;
            nru.recordTimeLength = info.iRecordFileLength;
            nru.captureSaveDays = info.iReservePicDays;
            nru.gpsSaveDays = info.iReserveGPSDays;
            nru.onlineStatus = info.iOnlineStatus == 1;
            nru.minSpaceLimit = info.iMinSpaceLimit;
            nru.iAutoSaveAVStream = info.bAutoSaveAVStream;
            nru.iTransCountMax = info.iMaxTransferCount;
            nru.iTransTotalLimit = info.iBandwidthLimit;
            nru.iDownloadMaxCount = info.iMaxDownloadCount;
            nru.iFileFormat = info.iFileFormat;
            nru.diskList.Clear();
            foreach (GARNEMEX_NRUCFG_StorageMedia media in disk)
            {
                StorageMedia s = new StorageMedia();
                s.name = media.szName;
                s.remainSpace = media.iFreeSpace;
                s.totalSpace = media.iTotalSpace;
                s.inUse = media.bInUse == 1;
                nru.diskList.Add(s);
            }
            nru.saveAllGPS = info.bAlwaysSaveAllGPS;
            return nru;
        }

        /// <summary>
        /// Compares ids with CurrentCultureIgnoreCase, so "nru01" finds "NRU01". The first match
        /// wins, and a null id matches nothing.
        /// </summary>
        public Nru getNru(string id)
        {
            foreach (Nru nru in this.m_nruList)
            {
                if (nru.id.Equals(id, StringComparison.CurrentCultureIgnoreCase))
                {
                    return nru;
                }
            }
            return null;
        }

        public void clearResource()
        {
            this.m_nruList.Clear();
        }

        /// <summary>
        /// Replaces the unit's whole schedule list. The new entries carry only a name and begin/end
        /// times, with empty week plans and PU lists until onGetSchedule fills them. For an unknown
        /// id, list is ignored and null is returned.
        /// </summary>
        public Nru onGetScheduleList(string id, GARNEMEX_NRUCFG_Storage_Schedule_ListItem[] list)
        {
            Nru nru = getNru(id);
            if (nru != null)
            {
                nru.schedule.Clear();
                foreach (GARNEMEX_NRUCFG_Storage_Schedule_ListItem item in list)
                {
                    Schedule sched = new Schedule(nru);
                    sched.name = item.szName;
                    setSchedule(ref sched, item);
                    nru.schedule.Add(sched);
                }
            }
            return nru;
        }

        /// <summary>
        /// Updates the named schedule in place, or adds it when the name is new, then rebuilds its
        /// week plan and PU list from scratch. channelList[i] must hold the channels of puList[i],
        /// and stWeek must not have more days than weekPlan, or the indexing throws.
        /// </summary>
        public Schedule onGetSchedule(string id, GARNEMEX_NRUCFG_Storage_Schedule schedule, GARNEMEX_NRUCFG_Storage_PU[] puList, ArrayList[] channelList)
        {
            Nru nru = getNru(id);
            if (nru == null)
            {
                return null;
            }
            Schedule sched = nru.getSchedule(schedule.szName);
            if (sched == null)
            {
                sched = new Schedule(nru);
                sched.name = schedule.szName;
                nru.schedule.Add(sched);
            }
            setSchedule(ref sched, schedule);
            sched.clearWeekPlan();
            sched.recordAudio = 1;
            for (int i = 0; i < schedule.stWeek.Length; i++)
            {
                for (int j = 0; j < schedule.stWeek[i].maxTimeSlice.Length; j++)
                {
                    GARNEMEX_DayTimeSlice time = schedule.stWeek[i].maxTimeSlice[j];
                    if (timeSliceValidValue(time))
                    {
                        sched.weekPlan[i].Add(time);
                    }
                }
            }
            sched.puList.Clear();
            for (int i = 0; i < puList.Length; i++)
            {
                SchedulePu pu = new SchedulePu(puList[i].szID);
                // recordAudio is overwritten for each channel, so the last channel of the last PU
                // decides it: upload channels with bRecordAudio 1 and then 0 leave it at 0.
                foreach (GARNEMEX_NRUCFG_Storage_Channel ch in channelList[i])
                {
                    pu.channelList.Add(ch.iChannelIndex);

                    // For a name containing DOWN_, recordAudio packs the channel's relay mode
                    // (iNetThrough) and file type (iDownFileType). For other schedules it is 0
                    // or 1.
                    string sSchNameSubPrefixDown = "DOWN_";
                    /* 下行录像，启用专用设置 */
                    if (sched.name.IndexOf(sSchNameSubPrefixDown) >= 0)
                    {
                        // iNetThrough 1 and iDownFileType 2 give (1 << 16) | 2 = 65538.
                        sched.recordAudio = (ch.iNetThrough << 16) | ch.iDownFileType;
                    }
                    /* 上行录像 */
                    else
                    {
                        if (ch.bRecordAudio == 1)
                        {
                            sched.recordAudio = 1;
                        }
                        else
                        {
                            sched.recordAudio = 0;
                        }
                    }
                }
                sched.puList.Add(pu);
            }

            return sched;
        }

        /// <summary>
        /// Does nothing for an unknown id. A missing schedule name leads to Remove(null), which
        /// leaves the list unchanged.
        /// </summary>
        public void onDelSchedule(string id, GARNEMEX_NRUCFG_Storage_Schedule_ListItem item)
        {
            Nru nru = getNru(id);
            if (nru == null)
            {
                return;
            }
            Schedule sched = nru.getSchedule(item.szName);
            nru.schedule.Remove(sched);
        }

        /// <summary>
        /// A begin year below 2000 means start now and leaves beginTime untouched; an end year
        /// above 9000 means never end and leaves endTime untouched. A begin year of exactly 2000 is
        /// converted by setDateTime, as is an end year of exactly 9000.
        /// </summary>
        private void setSchedule(ref Schedule sche, GARNEMEX_NRUCFG_Storage_Schedule_ListItem item)
        {
            if (item.stBegin.iYear < 2000)
            {
                sche.beginNow = true;
            }
            else
            {
                sche.beginTime = setDateTime(item.stBegin);
                sche.beginNow = false;
            }
            if (item.stEnd.iYear > 9000)
            {
                sche.neverEnd = true;
            }
            else
            {
                sche.endTime = setDateTime(item.stEnd);
                sche.neverEnd = false;
            }
        }

        /// <summary>
        /// Applies the same year rules as the list-item overload, but to the full schedule
        /// structure.
        /// </summary>
        private void setSchedule(ref Schedule sche, GARNEMEX_NRUCFG_Storage_Schedule storage)
        {
            if (storage.stBegin.iYear < 2000)
            {
                sche.beginNow = true;
            }
            else
            {
                sche.beginTime = setDateTime(storage.stBegin);
                sche.beginNow = false;
            }
            if (storage.stEnd.iYear > 9000)
            {
                sche.neverEnd = true;
            }
            else
            {
                sche.endTime = setDateTime(storage.stEnd);
                sche.neverEnd = false;
            }
        }

        /// <summary>
        /// A slice whose six fields sum to 0, such as the all-zero 00:00:00 to 00:00:00, is treated
        /// as unset and dropped. A slice from 08:00:00 to 12:00:00 sums to 20 and is kept.
        /// </summary>
        private bool timeSliceValidValue(GARNEMEX_DayTimeSlice time)
        {
            if ((time.cHourBegin + time.cHourEnd + time.cMinuteBegin + time.cMinuteEnd + time.cSecondBegin + time.cSecondEnd) == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The fields are cast to int and passed to the DateTime constructor, which throws
        /// ArgumentOutOfRangeException for values such as month 0. The result has
        /// DateTimeKind.Unspecified.
        /// </summary>
        private DateTime setDateTime(GARNEMEX_WallTime time)
        {
            return new DateTime((int)time.iYear, (int)time.iMonth, (int)(time.iDay), (int)time.iHour, (int)time.iMinute, (int)time.iSecond);
        }
    }
}
