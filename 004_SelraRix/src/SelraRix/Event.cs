/*
 * Buffers event records in memory and appends them to one plain-text log file per day, and holds
 * the label tables that turn event codes into localized text. addEvent is the entry point: it
 * first writes the buffer when it holds 300 records or the newest buffered record is from a
 * different day, then queues the new record and shows it in the interface. flushEvent applies a
 * lower 100-record threshold, and writeLogFile drains the buffer into date-named files.
 * deleteOverDateFile prunes old files and is rerun whenever the day differs from its last run. A
 * second list holds events from a CMS search, and cmsEventCode2Str maps their codes to labels.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace SelraRix
{
    public class Event : IDisposable
    {
        /// <summary>
        /// The integer values index MAIN_EVENT_TYPE_STR and the first dimension of SUB_EVENT_STR,
        /// and are written as numbers into each log line, so reordering them changes the numbers
        /// stored in files.
        /// </summary>
        public enum MainEventType:int
        {
            LocalOperation,
            RemoteOperation,
            Alarm,
            System
        }

        /// <summary>
        /// writeLogFile looks up the subType of a local or remote operation record in
        /// OPERATION_EVENT_STR, so this enum's order must match that array's 13 entries.
        /// </summary>
        public enum OperationEvent:int
        {
            Setting,
            OpenPuDialog,
            ModifyPuDialog,
            ClosePuDialog,
            ReOpenDialog,
            UserChange,
            GroupChange,
            ConfigPu,
            DeletePu,
            RebootPu,
            Shutdown,
            PTZConfig,
            ChannelEncode,
        }

        /// <summary>
        /// The order must match the 6 entries of SYSTEM_EVENT_STR, which is the label table for
        /// System records.
        /// </summary>
        public enum SystemEvent:int
        {
            PuOnline,
            PuOffline,
            Login,
            Logout,
            ServerDisconnect,
            StorageError
        }

        /// <summary>
        /// Field initializers run before the static constructor, so these literal arrays are
        /// replaced by ChangeLanguage before any code can read them.
        /// </summary>
        public static String[] MAIN_EVENT_TYPE_STR = {"本地操作", "远端操作", "报警", "系统日志"};
        /// <summary>
        /// Stays null until the first Event instance is constructed. The Alarm slot is never
        /// filled, because alarm records are not looked up in this table.
        /// </summary>
        public static String[][] SUB_EVENT_STR = null;
        public static String[] OPERATION_EVENT_STR = {"设置修改", "打开对话", "更改对话状态", "关闭对话", "设备断线重连", "修改用户", "修改组", "配置设备", "删除设备", "重启设备", "关闭设备", "云台设置", "编码通道设置"};
        public static String[] SYSTEM_EVENT_STR = { "设备上线", "设备下线", "用户登录", "用户注销", "服务器断线", "录像出错" };

        /// <summary>
        /// The values line up with EVENT_SOURCE and are written to the log as numbers.
        /// </summary>
        public enum EventSource:int
        {
            Server,              //服务器事件
            Local,               //本地客户端事件
            Remote               //远端客户端事件
        }

        /// <summary>
        /// This is one buffered log entry. The timestamp set by the constructor decides both which
        /// daily file the entry lands in and whether adding it triggers a flush.
        /// </summary>
        public class EventRecord   //记事条目
        {
            public bool needOper;         //是否需要操作员处理
            public DateTime time;         //时间
            public String usrName;        //用户名
            public String sessionName;    //回话名
            public MainEventType mainType;       //主事件
            public int subType;          //次级事件，和主事件相联系
            public EventSource source;   //事件来源
            public String message;        //事件描述
            public String comment;        //备注（如密码修改时，使用的新密码将记录）
            public GARNEMEX_Event_Source eventSource;        
            //初始化记录
            public EventRecord(String msg)
            {
                message = msg;
                // The flush checks in addEvent and flushEvent compare against this creation time,
                // not the time the record is added.
                time = DateTime.Now;
                needOper = false;
            }
        }

        /// <summary>
        /// The order follows EventSource: server, local, remote.
        /// </summary>
        public static String[] EVENT_SOURCE = {"服务器", "本地操作", "远端客户端"};               

        //事件列表
        ArrayList m_event2WriteFile;

        /// <summary>
        /// Supplies the retention day count, the event folder, the component type written into
        /// every log line, and the interface that displays each added record.
        /// </summary>
        GlobalParam m_globalParam;

        //事件配置管理FORM
        public FormEventManager m_formEventManager;

        //删除过期文件
        private DateTime m_deleteOverDateFileTime;

        /// <summary>
        /// Localizes all label arrays once, before any instance exists or any static member is
        /// read.
        /// </summary>
        static Event()
        {
            ChangeLanguage();
        }

        /// <summary>
        /// Builds SUB_EVENT_STR from whatever label arrays exist now, then prunes old files. The
        /// prune also records the check time that the daily recheck compares against.
        /// </summary>
        public Event(GlobalParam global)
        {
            m_globalParam = global;
            m_event2WriteFile = new ArrayList();
            SUB_EVENT_STR = new String[MAIN_EVENT_TYPE_STR.Length][];
            // Local and remote operations share one label array, so their subType values use the
            // same numbering.
            SUB_EVENT_STR[(int)MainEventType.LocalOperation] = SUB_EVENT_STR[(int)MainEventType.RemoteOperation] = OPERATION_EVENT_STR;
            SUB_EVENT_STR[(int)MainEventType.System] = SYSTEM_EVENT_STR;
            //检测过期文件
            deleteOverDateFile();
        }

        /// <summary>
        /// This is the periodic flush. It writes once 100 or more records are buffered, or when the
        /// newest record's day of year differs from today's. For example, 40 records buffered
        /// before midnight are written by the first call after midnight. Every exception is
        /// swallowed, so a failed write simply leaves the buffer for a later call.
        /// </summary>
        public void flushEvent()
        {
            try
            {
                //若超过100条或者已跨天，则写文件
                if (m_event2WriteFile.Count >= 100 || (m_event2WriteFile.Count > 0 && System.DateTime.Now.DayOfYear != ((EventRecord)m_event2WriteFile[m_event2WriteFile.Count - 1]).time.DayOfYear))
                {
                    writeLogFile(); 
                }
                if (m_deleteOverDateFileTime.DayOfYear != System.DateTime.Now.DayOfYear)
                    deleteOverDateFile();
            }
            catch
            {

            }
        }

        //添加一条事件
        public void addEvent(EventRecord record)
        {
            // Newlines become spaces because each record must occupy exactly one line of the log
            // file. A null message throws here, before anything is queued.
            record.message = record.message.Replace('\n', ' ');
            //若超过300条或者为第二天，就输出文件

            DateTime lastTime = record.time;
            // With an empty buffer, lastTime is the new record's own time, so normally only the
            // 300 limit could trigger a write, and writeLogFile returns at once on an empty buffer
            // anyway.
            if (m_event2WriteFile.Count != 0)
            {
                lastTime = ((EventRecord)m_event2WriteFile[m_event2WriteFile.Count - 1]).time;
            }

            // The flush runs before the new record is queued, so the record starts the next batch.
            // For example, if the last buffered record is from yesterday, the old records go to
            // yesterday's file and today's record waits in a fresh buffer. Write errors are
            // ignored, and the record is queued regardless.
            if (m_event2WriteFile.Count >= 300 || System.DateTime.Now.DayOfYear != lastTime.DayOfYear)
            {
                try
                {
                    writeLogFile();
                }
                catch
                {
                }
            }

            //加入待写文件列表
            m_event2WriteFile.Add(record);

            //到界面显示
            m_globalParam.cuToInterface.showMessageBox(record, CuToInterface.SHOW_MSG_TYPE.SHOW);

            //检测删除过期文件
            if (m_deleteOverDateFileTime.DayOfYear != System.DateTime.Now.DayOfYear)
                deleteOverDateFile();
        }

        //输出文件
        private void writeLogFile()
        {
            //如果为空
            if (m_event2WriteFile == null || m_event2WriteFile.Count <= 0 || m_event2WriteFile[0] == null)
                return;
            // The first buffered record's date picks the file the writer opens first.
            EventRecord evtRec = (EventRecord)m_event2WriteFile[0];
            string allPath = String.Empty;
            // getEventLogFilePath creates the day's file, with its header, if it is missing. If
            // another process holds the file, the method writes nothing and keeps the buffer,
            // which keeps growing until a later call finds the file free.
            allPath = getEventLogFilePath(evtRec.time);
            //测试是否占用
            if (!FileOperation.FileIsUsed(allPath))
            {

                // The file is opened in append mode, so several flushes on one day accumulate in a
                // single file.
                StreamWriter sw = new StreamWriter(allPath, true);
                foreach (EventRecord ev in m_event2WriteFile)
                {
                    String subEventStr;
                    if (ev.mainType != MainEventType.Alarm)
                        subEventStr = SUB_EVENT_STR[(int)ev.mainType][ev.subType];
                    else
                        subEventStr = BVSDKAdapter.ConvertEvent2String(ev.subType);
                    // This compares each record against the first record, not the previous one. In
                    // a batch spanning two days, every record from the second day closes the
                    // writer and reopens that day's file in append mode.
                    if (ev.time.DayOfYear != evtRec.time.DayOfYear) //如果数据里面存在其他日期的数据，统一存到新建见的文件里面
                    {
                        sw.Close();
                        sw = new StreamWriter(getEventLogFilePath(ev.time), true);
                    }
                    // Fields are joined by GlobalConst.gsLogContentSplitter. The date uses the
                    // culture's short date format. The time is TimeOfDay cut at its first dot, so
                    // 09:05:07.1234567 becomes 09:05:07. Main type, sub type and source are
                    // written as integers, not labels.
                    sw.WriteLine(ev.time.Date.ToShortDateString()     //日期
                                + " " + ev.time.TimeOfDay.ToString().Split('.')[0]                   //时间                           
                                + GlobalConst.gsLogContentSplitter + ev.usrName
                                + GlobalConst.gsLogContentSplitter + ev.sessionName
                                + GlobalConst.gsLogContentSplitter + m_globalParam.componentType.ToString()
                                + GlobalConst.gsLogContentSplitter + ((int)ev.mainType).ToString()
                                + GlobalConst.gsLogContentSplitter + ev.subType.ToString()                    //事件种类
                                + GlobalConst.gsLogContentSplitter + ((int)ev.source).ToString()         //事件来源
                                + GlobalConst.gsLogContentSplitter + ev.message    //事件描述
                                + GlobalConst.gsLogContentSplitter + ev.comment);    //备注
                    
                    
                }
                // The buffer is cleared only after the whole loop has finished, so an exception
                // part way through leaves every record in the buffer.
                m_event2WriteFile.Clear();
                sw.Close();
            }
        }

        /// <summary>
        /// This returns the live buffer object, which holds only records not yet written to disk.
        /// </summary>
        public System.Collections.ArrayList AllEvent
        {
            get { return m_event2WriteFile; }
        }

        /// <summary>
        /// Reruns pruning so that a changed retention count takes effect immediately, without
        /// waiting for a day change.
        /// </summary>
        public void onSettingChange()
        {
            deleteOverDateFile();
        }

        /// <summary>
        /// Deletes every file in the event folder whose name, before the last dot, parses as a date
        /// further than EventFileSaveDayCnt days from today. A count of 0 keeps all files. The
        /// check time is stored before the early return, so addEvent and flushEvent do not rerun
        /// this on the same day.
        /// </summary>
        public void deleteOverDateFile()
        {
            m_deleteOverDateFileTime = System.DateTime.Now;
            if(m_globalParam.config.EventFileSaveDayCnt == 0)
                return;
            DirectoryInfo folder = new DirectoryInfo(this.getEventLogFolderPath());
            foreach (FileInfo file in folder.GetFiles())
            {
                try
                {
                    // A name without a dot makes Substring throw, as does a name that is not a
                    // date. The catch skips such files and moves on to the next one.
                    DateTime date = System.DateTime.Parse(file.Name.Substring(0, file.Name.LastIndexOf('.')));                    
                    // The distance is the year difference times 365 plus the day-of-year
                    // difference. For example, day 10 against day 360 of the previous year gives
                    // 365 + 10 - 360 = 15, so the file is deleted when the count is below 15. Abs
                    // makes future-dated files count as well.
                    if ( Math.Abs((System.DateTime.Now.Year - date.Year) * 365 + System.DateTime.Now.DayOfYear - date.DayOfYear) > this.m_globalParam.config.EventFileSaveDayCnt)
                    {
                        File.Delete(file.FullName);
                    }
                }
                catch (Exception ee)
                     {
                     }
            }
        }

        /// <summary>
        /// Creates the configured folder if needed and ends the path with a backslash, so callers
        /// can append a file name directly.
        /// </summary>
        public String getEventLogFolderPath()
        {
            String dataPath = m_globalParam.localData.EventDataLocation+ "\\";
            if (!Directory.Exists(dataPath))
            {
                Directory.CreateDirectory(dataPath);
            }
            return dataPath;
        }

        /// <summary>
        /// Produces the stem of a daily log file name: the year, then the month and day each padded
        /// to two digits, joined by hyphens. For example, month 3 and day 9 become 03 and 09.
        /// </summary>
        public static String getDateString(DateTime time)
        {
            return String.Format("{0:D}-{1,2:D2}-{2,2:D2}", time.Year, time.Month, time.Day);
        }

        /// <summary>
        /// This is the inverse of getDateString. Fewer than three hyphen-separated parts, a
        /// non-numeric part or an impossible date throws to the caller.
        /// </summary>
        public static DateTime getDateFromString(String dateString)
        {
            int year = 0, mon = 0, day = 0;
            String[] strings = dateString.Split('-');
            year = int.Parse(strings[0]); mon = int.Parse(strings[1]); day = int.Parse(strings[2]);

            return new DateTime(year, mon, day);
        }

        /// <summary>
        /// Returns the path of the daily file for the given date, creating the file with a version
        /// header line when it does not exist yet. That way, every log file starts with the header
        /// before any event lines.
        /// </summary>
        private String getEventLogFilePath(DateTime date)
        {
            String allPath = getEventLogFolderPath();         
            allPath += getDateString(date) + ".log";

            if (!File.Exists(allPath))
            {
                FileStream fs = File.Create(allPath);
                StreamWriter sw = new StreamWriter(fs);
                sw.WriteLine("Version=1.0");
                sw.Close();
                fs.Close();
            }

            return allPath;
        }

        /// <summary>
        /// Writes any remaining records. Unlike in addEvent and flushEvent, exceptions from
        /// writeLogFile reach the caller here.
        /// </summary>
        public void Dispose()
        {
            if (m_event2WriteFile.Count > 0)
                writeLogFile();
        }
        #region CMS告警事件处理

        ///<summary>
        ///TRUE 是否在事件查询
        ///</summary>
        public bool OnTransfer
        {
            get
            {
                // True whenever m_transferHandle is non-zero. clearCmsFtp is the only shown code
                // that resets it.
                return (m_transferHandle != IntPtr.Zero);
            }
        }

        /// <summary>
        /// Only zeroes the stored handle, which makes OnTransfer false; nothing is closed or
        /// released.
        /// </summary>
        public void clearCmsFtp()
        {
            m_transferHandle = IntPtr.Zero;
        }

        IntPtr m_transferHandle;      //数据传输用的句柄

        ///<summary>
        ///CMS事件列表
        ///</summary>
        ArrayList m_cmsEventList;

        /// <summary>
        /// Null until onGetCmsEvtBySearch has run once. After that it holds only the results of the
        /// most recent search.
        /// </summary>
        public ArrayList CmsEventList
        {
            get
            {
                return m_cmsEventList;
            }
        }

        /// <summary>
        /// A flattened copy of one GARNEMEX_Event_SourceSaved entry. Its eventType code is turned
        /// into text by cmsEventCode2Str.
        /// </summary>
        public class CmsEvent
        {
            public CmsEvent()
            { 
            }
            ///<summary>
            /// 已经处理过 
            ///</summary>
            public bool processed;

            ///<summary>
            ///事件类型 
            ///<para>取值范围：GARNEMEX_EVENT_TYPE</para>
            ///</summary>
            public int eventType;

            public int id;

            ///<summary>
            ///子设备索引 
            ///</summary>
            public int subDeviceIdx;

            public DateTime time;

            public string deviceId;

            ///<summary>
            ///处理人描述 
            ///</summary>
            public string processerDesc;
            
            ///<summary>
            ///处理人ID 
            ///</summary>
            public string processerId;

        }

        /// <summary>
        /// Replaces the list contents with the given results. After the first call the same list
        /// object is reused, so holders of CmsEventList see the new entries. A null array throws at
        /// the foreach, after the old entries have already been cleared.
        /// </summary>
        public void onGetCmsEvtBySearch(GARNEMEX_Event_SourceSaved[] sourceSavedList)
        {
            if (m_cmsEventList == null)
            {
                m_cmsEventList = new ArrayList();
            }
            else
            {
                m_cmsEventList.Clear();
            }

            //解析消息并添加到事件队列
            foreach (GARNEMEX_Event_SourceSaved arg in sourceSavedList)
            {
                GARNEMEX_Event_SourceSaved m_currentEventSource = arg;
                // A time field that forms an impossible date, such as month 0, makes the DateTime
                // constructor throw. The catch drops only that entry, and the remaining entries
                // are still added.
                try
                {
                    CmsEvent evt = new CmsEvent();
                    // Any non-zero flag counts as processed.
                    evt.processed = (m_currentEventSource.bProcessed != 0);
                    evt.eventType = m_currentEventSource.stEvent.iEventType;
                    evt.id = m_currentEventSource.iEventIndex;
                    evt.subDeviceIdx = m_currentEventSource.stEvent.iSubDevIdx;
                    evt.time = new DateTime((int)m_currentEventSource.stEvent.stTime.iYear,
                                                (int)m_currentEventSource.stEvent.stTime.iMonth,
                                                (int)m_currentEventSource.stEvent.stTime.iDay,
                                                (int)m_currentEventSource.stEvent.stTime.iHour,
                                                (int)m_currentEventSource.stEvent.stTime.iMinute,
                                                (int)m_currentEventSource.stEvent.stTime.iSecond
                                                );
                    evt.deviceId = m_currentEventSource.stEvent.szID;
                    evt.processerDesc = m_currentEventSource.szProcesserDesc;
                    evt.processerId = m_currentEventSource.szProcesserID;
                    m_cmsEventList.Add(evt);
                }
                catch (Exception ee)
                {
                }
            }
        }

        /// <summary>
        /// 保留事件类型代码
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_NONE = 0x00000000; 
        /// <summary>
        /// 磁盘出错
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_DISKERROR = GARNEMEX_EVENT_TYPE_NONE + 0x00000001;
        /// <summary>
        /// 磁盘空间不足
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_OUTOFDISKSPACE = GARNEMEX_EVENT_TYPE_DISKERROR + 0x00000001;
        /// <summary>
        /// 发现人脸
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_FACE = GARNEMEX_EVENT_TYPE_DISKERROR + 0x00000002;
        /// <summary>
        /// 跌倒检测
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_FALLDOWN = GARNEMEX_EVENT_TYPE_DISKERROR + 0x00000003;
        /// <summary>
        /// SOS报警
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_SOS = GARNEMEX_EVENT_TYPE_DISKERROR + 0x00000004;
        
        /// <summary>
        /// 视频丢失
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_VIDEOLOST = 0x00001000;
        /// <summary>
        /// 移动侦测
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_VIDEOMD = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x00000001;
        /// <summary>
        /// 视频遮挡
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_VIDEOOCCLUSION = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x00000002;
        /// <summary>
        /// 报警输入
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_ALERTIN = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x00000003;
        /// <summary>
        /// 运行中工作周期消息
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_PERIOD = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x00000004;

        /// <summary>
        /// 设备上线
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_PUONLINE = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x00000005;
        /// <summary>
        /// 设备下线
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_PUOFFLINE = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x00000006;

        /// <summary>
        /// 低温报警
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_LOWTEMPERATURE = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x00000007;
        /// <summary>
        /// 高温报警
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_HIGHTEMPERATURE = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x00000008;
        /// <summary>
        /// 低速报警
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_SLOWSPEED = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x00000009;
        /// <summary>
        /// 超速报警
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_OVERSPEED = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x0000000A;
        /// <summary>
        /// 进入区域
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_INTOREGION = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x0000000B;
        /// <summary>
        /// 离开区域
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_OUTREGION = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x0000000C;

        /// <summary>
        /// 低压报警
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_LOWVOLTAGE = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x0000000D;
        /// <summary>
        /// 高压报警
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_HIGHVOLTAGE = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x0000000E;

        /// <summary>
        /// 静止报警
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_DEVICESTILL = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x0000000F;
        /// <summary>
        /// 倒置（出口朝上）报警
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_DEVICEINVERTED = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x00000010;
        /// <summary>
        /// 电池报警
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_REMBATTERY = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x00000011;
        /// <summary>
        /// 拆卸报警
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_DISASSEMBLE = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x00000012;
        /// <summary>
        /// 开关低电量报警
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_LOWPOWER = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x00000013;
        /// <summary>
        /// 警戒线入侵 
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_INTROUTE = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x00000014;
        /// <summary>
        /// 警戒线越过 
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_OUTROUTE = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x00000015;

        /// <summary>
        /// 脱帽事件
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_TAKEOFFHAT = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x00000016;

        /// <summary>
        /// 撞帽事件 
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_COLLIDEHAT = GARNEMEX_EVENT_TYPE_VIDEOLOST + 0x00000017;

        /// <summary>
        /// NRU上线
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_NRUONLINE = 0x00002000;
        /// <summary>
        /// NRU下线
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_NRUOFFLINE = GARNEMEX_EVENT_TYPE_NRUONLINE + 0x00000001;


        /// <summary>
        /// VTDU上线
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_VTDUONLINE = 0x00003000;
        /// <summary>
        /// VTDU下线
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_VTDUOFFLINE = GARNEMEX_EVENT_TYPE_VTDUONLINE + 0x00000001;

        /// <summary>
        /// CMS上线
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_CMSONLINE = 0x00004000;
        /// <summary>
        /// CMS下线
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_CMSOFFLINE = GARNEMEX_EVENT_TYPE_CMSONLINE + 0x00000001;
        
        /// <summary>
        /// 用户登录
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_USERLOGIN = 0x00005000;
        /// <summary>
        /// 用户注销
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_USERLOGOUT = GARNEMEX_EVENT_TYPE_USERLOGIN + 0x00000001;

        /// <summary>
        /// 自定义消息，厂商SDK内部使用；【0x10000000 ~ 0x7FFFFFFF】
        /// </summary>
        private static int GARNEMEX_EVENT_TYPE_CUSTOM = 0x10000000;

        /// <summary>
        /// 通用消息描述
        /// </summary>
        private static String[] GARNEMEX_EVENT_STR_GEN = { "磁盘错误" };

        /// <summary>
        /// PU消息描述
        /// </summary>
        private static String[] GARNEMEX_EVENT_STR_PU = { "视频丢失", "运动检测", "视频遮挡", "报警输入", "周期报警", "设备上线", "设备下线", "低温报警","高温报警","低速报警",
                                        "超速报警","进入区域","离开区域","低压报警","高压报警"};

        /// <summary>
        /// NRU消息描述
        /// </summary>
        private static String[] GARNEMEX_EVENT_STR_NRU = { "NRU上线", "NRU下线" };

        /// <summary>
        /// VTDU消息描述
        /// </summary>
        private static String[] GARNEMEX_EVENT_STR_VTDU = { "VTDU上线", "VTDU下线" };

        /// <summary>
        /// CMS消息描述
        /// </summary>
        private static String[] GARNEMEX_EVENT_STR_CMS = { "CMS上线", "CMS下线" };

        /// <summary>
        /// 用户消息描述
        /// </summary>
        private static String[] GARNEMEX_EVENT_STR_USER = { "用户登录", "用户注销"};

        /// <summary>
        /// Finds the code's block by comparing against the block bases (1, 0x1000, 0x2000, 0x3000,
        /// 0x4000, 0x5000, 0x10000000) and uses the offset from the base as an index into that
        /// block's label array. For example, 0x1006 is in the PU block at offset 6, which gives the
        /// seventh PU label. Negative codes and codes from 0x10000000 upward fall through to the
        /// custom-event label.
        /// </summary>
        public static String cmsEventCode2Str(int eventCode)
        {
            try
            {
                if (eventCode == GARNEMEX_EVENT_TYPE_NONE)
                {
                    return "无效值";
                }


                /************************************************************************/
                /* 通用事件                                                              */
                /************************************************************************/
                if (eventCode >= GARNEMEX_EVENT_TYPE_DISKERROR
                 && eventCode < GARNEMEX_EVENT_TYPE_VIDEOLOST)
                {
                    // Only offset 0, the disk error code, has a label here. Any other code in this
                    // block indexes past the one-entry array and ends in the catch.
                    return GARNEMEX_EVENT_STR_GEN[eventCode - GARNEMEX_EVENT_TYPE_DISKERROR];
                }

                /************************************************************************/
                /* 前端设备(PU)事件                                                       */
                /************************************************************************/
                if (eventCode >= GARNEMEX_EVENT_TYPE_VIDEOLOST
                 && eventCode < GARNEMEX_EVENT_TYPE_NRUONLINE)
                {
                    // The PU table has 15 labels, so offsets 0x0F and above, from DEVICESTILL
                    // onward, index past the end and return the undefined label.
                    return GARNEMEX_EVENT_STR_PU[eventCode - GARNEMEX_EVENT_TYPE_VIDEOLOST];
                }

                /************************************************************************/
                /* 流媒体服务器(NRU)事件                                                  */
                /************************************************************************/
                if (eventCode >= GARNEMEX_EVENT_TYPE_NRUONLINE
                 && eventCode < GARNEMEX_EVENT_TYPE_VTDUONLINE)
                {
                    return GARNEMEX_EVENT_STR_NRU[eventCode - GARNEMEX_EVENT_TYPE_NRUONLINE];
                }

                /************************************************************************/
                /* 转发服务器(VTDU)事件                                                   */
                /************************************************************************/
                if (eventCode >= GARNEMEX_EVENT_TYPE_VTDUONLINE
                 && eventCode < GARNEMEX_EVENT_TYPE_CMSONLINE)
                {
                    return GARNEMEX_EVENT_STR_VTDU[eventCode - GARNEMEX_EVENT_TYPE_VTDUONLINE];
                }

                /************************************************************************/
                /* 级联CMS事件                                                          */
                /************************************************************************/
                if (eventCode >= GARNEMEX_EVENT_TYPE_CMSONLINE
                 && eventCode < GARNEMEX_EVENT_TYPE_USERLOGIN)
                {
                    return GARNEMEX_EVENT_STR_CMS[eventCode - GARNEMEX_EVENT_TYPE_CMSONLINE];
                }

                /************************************************************************/
                /* 操作事件                                                             */
                /************************************************************************/
                if (eventCode >= GARNEMEX_EVENT_TYPE_USERLOGIN
                 && eventCode < GARNEMEX_EVENT_TYPE_CUSTOM)
                {
                    // This range runs from 0x5000 up to the custom base, but only offsets 0 and 1
                    // have labels.
                    return GARNEMEX_EVENT_STR_USER[eventCode - GARNEMEX_EVENT_TYPE_USERLOGIN];
                }

                /************************************************************************/
                /* 自定义事件                                                           */
                /************************************************************************/
                return  MultiLanguage.ConvertString("String", "EVENT_CUSTOM", "自定义事件");
            }
            catch
            {
                // Every out-of-range index in the blocks above lands here.
                return "未定义";
            }
        }
        /// <summary>
        /// Rebuilds every label array through MultiLanguage, passing the built-in text as the third
        /// argument. Entry order must keep matching the enums and the code offsets used by
        /// cmsEventCode2Str. SUB_EVENT_STR is not rebuilt here, so it keeps the arrays that existed
        /// when the last Event instance was constructed.
        /// </summary>
        public static void ChangeLanguage()
        {
            //本地操作 远端操作 报警 系统日志
                MAIN_EVENT_TYPE_STR = new String[]{MultiLanguage.ConvertString("String", "LOCAL_OPERATE", "本地操作"),
                                                MultiLanguage.ConvertString("String","REMOTE_OPERATE","远端操作"), 
                                                MultiLanguage.ConvertString("String","ALARM","报警"),
                                                MultiLanguage.ConvertString("String","SYSTEM_LOG","系统日志")};

            //设置修改 打开对话 更改对话状态 关闭对话 设备断线重连 修改用户 修改组 配置设备 删除设备 重启设备 关闭设备 云台设置 编码通道设置
OPERATION_EVENT_STR = new String[]{MultiLanguage.ConvertString("String", "SET_MOD", "设置修改"),
                                                MultiLanguage.ConvertString("String","OPEN_DIALOG","打开对话"), 
                                                MultiLanguage.ConvertString("String","MOD_DIALOG_STATE","更改对话状态"),
                                                MultiLanguage.ConvertString("String","CLOSE_DIALOG","关闭对话"),
                                                MultiLanguage.ConvertString("String","DEV_REP_CONN","设备断线重连"),
                                                MultiLanguage.ConvertString("String","USER_MOD","修改用户"),
                                                MultiLanguage.ConvertString("String","GROUP_MOD","修改组"),
                                                MultiLanguage.ConvertString("String","DEV_CONFIG","配置设备"),
                                                MultiLanguage.ConvertString("String","DEV_DEL","删除设备"),
                                                MultiLanguage.ConvertString("String","DEV_REBOOT","重启设备"),
                                                MultiLanguage.ConvertString("String","DEV_CLOSE","关闭设备"),
                                                MultiLanguage.ConvertString("String","YUNTAI_CONFIG","云台设置"),
                                                MultiLanguage.ConvertString("String","ENCODE_CHANNEL_CONFIG","编码通道设置")};

            //设备上线 设备下线 用户登录 用户注销 服务器断线 录像出错
            SYSTEM_EVENT_STR = new String[]{MultiLanguage.ConvertString("String", "DEV_ONLINE", "设备上线"), 
                                        MultiLanguage.ConvertString("String", "DEV_OFFLINE", "设备下线"),
                                        MultiLanguage.ConvertString("String", "USER_LOGIN", "用户登录"),  
                                        MultiLanguage.ConvertString("String", "USER_LOGIN_OUT", "用户注销"),
                                        MultiLanguage.ConvertString("String", "DIS_CONN_SERVER", "服务器断线"),
                                        MultiLanguage.ConvertString("String", "RECORD_ERROR", "录像出错" ) };

            // The order must stay server, local, remote to match EventSource.
            EVENT_SOURCE = new String[] { MultiLanguage.ConvertString("String", "SERVER", "服务器"),
                                          MultiLanguage.ConvertString("String", "LOCAL_IPERATE", "本地操作"),
                                          MultiLanguage.ConvertString("String", "REMOTE_CLIENT", "远端客户端" )};

            //用户
            GARNEMEX_EVENT_STR_USER = new String[]{ MultiLanguage.ConvertString("String", "USER_LOGIN", "用户登录"),MultiLanguage.ConvertString("String", "USER_LOGIN_OUT", "用户注销")};

            // 通用消息描述
            GARNEMEX_EVENT_STR_GEN = new String[] { MultiLanguage.ConvertString("String", "DISK_ERROR", "磁盘错误" ) };

            // PU消息描述
            GARNEMEX_EVENT_STR_PU = new String[] { MultiLanguage.ConvertString("String", "VIDEO_LOSE", "视频丢失" ), 
                                    MultiLanguage.ConvertString("String", "MOVE_CHECK", "运动检测" ), 
                                    MultiLanguage.ConvertString("String", "VIDEO_SHELTER", "视频遮挡" ),
                                    MultiLanguage.ConvertString("String", "ALERM_INPUT", "报警输入" ),
                                    MultiLanguage.ConvertString("String", "ALERM_CYCLE", "周期报警" ),
                                    MultiLanguage.ConvertString("String", "DEV_ONLINE", "设备上线" ),
                                    MultiLanguage.ConvertString("String", "DEV_OFFLINE", "设备下线" ),
                                    MultiLanguage.ConvertString("String", "ALERM_LOW_TEMPERATURE", "低温报警" ),
                                    MultiLanguage.ConvertString("String", "ALERM_HIGH_TEMPERATURE", "高温报警"),
                                    MultiLanguage.ConvertString("String", "ALERM_LOW_VELOCITY", "低速报警" ),
                                    MultiLanguage.ConvertString("String", "ALERM_HIGH_VELOCITY", "超速报警" ),
                                    MultiLanguage.ConvertString("String", "AREA_IN", "进入区域" ),
                                    MultiLanguage.ConvertString("String", "AREA_OUT", "离开区域" ),
                                    MultiLanguage.ConvertString("String", "ALERM_LOW_PRESSURE", "低压报警" ),
                                    MultiLanguage.ConvertString("String", "ALERM_HIGH_PRESSURE", "高压报警" )};

            // NRU消息描述
            GARNEMEX_EVENT_STR_NRU = new String[] { MultiLanguage.ConvertString("String", "NRU_ONLINE", "NRU上线"), 
                                    MultiLanguage.ConvertString("String", "NRU_OFFLINE", "NRU下线" ) };

            // VTDU消息描述
            GARNEMEX_EVENT_STR_VTDU = new String[] { MultiLanguage.ConvertString("String", "VTDU_ONLINE", "VTDU上线" ), 
                                    MultiLanguage.ConvertString("String", "VTDU_OFFLINE", "VTDU下线" ) };

            // CMS消息描述
            GARNEMEX_EVENT_STR_CMS = new String[] { MultiLanguage.ConvertString("String", "CMS_ONLINE", "CMS上线" ),
                                    MultiLanguage.ConvertString("String", "CMS_OFFLINE", "CMS下线"  ) };
        }
        #endregion
    }
}
