/*
 * A user control that stacks a start picker and an end picker (both DateTimeSet) above a
 * SearchTree and turns their values into a FilterInfo for log queries. The constructor creates
 * both pickers, passes isTimeEffective to DateTimeSet as its time-set delegate, and docks the
 * controls. After that, getFilterInfo reads the picker times, as seconds since 1970 UTC, and the
 * search box text every time it is called.
 */
using System;
using System.Windows.Forms;
using SelraRix;
namespace ElleVo
{
    public partial class LogFilter : UserControl
    {
        /// <summary>
        /// Leaves this class only through getFilterInfo, which refreshes the times and target
        /// first. logType and whoseLog are never set here, so they keep their defaults, CU_LOG and
        /// SESSION.
        /// </summary>
        private FilterInfo filterInfo;
        public LogManager.DateTimeSet dateTimeSetStart;
        public LogManager.DateTimeSet dateTimeSetEnd;
        private bool isTimeSetLegal;

        private ManagerGlobalParam m_globalParam;


        /// <summary>
        /// As filled by getFilterInfo, both values are seconds since 1970-01-01 UTC.
        /// </summary>
        public struct TimeSlice
        {
            public long startTime;
            public long endTime;
        }
        public enum LogType
        {
            CU_LOG,
            PU_LOG,
            DIALOG_LOG,
            UNKNOW
        }
        public enum WhoseLog
        {
            SESSION,
            PU,
            CHANNEL,
            USER
        }
        public struct FilterInfo
        {
            public TimeSlice timeSlice;
            public LogType logType;
            public WhoseLog whoseLog;
            public string target;
        }

       

        public DateTime StartTime
        {
            get
            {
                // Falls back to default(DateTime), midnight on 1 January of year 1, if the public
                // picker field has been set to null.
                if (dateTimeSetStart != null)
                    return dateTimeSetStart.StartDateTime;
                else
                    return new DateTime();
            }
        }

        public DateTime EndTime
        {
            get
            {
                if (dateTimeSetEnd != null)
                    return dateTimeSetEnd.endDateTime;
                else
                    return new DateTime();
            }
        }

        /*-------------------------------------------------------------------------------
        功能:构造函数
        参数:Null
        返回值: Null
        日期: 2008-11-7
        -------------------------------------------------------------------------------*/
        public LogFilter()
        {
            dateTimeSetStart = new LogManager.DateTimeSet(LogManager.DateTimeSet.type.START);
            dateTimeSetEnd = new LogManager.DateTimeSet(LogManager.DateTimeSet.type.ENDDING);
            isTimeSetLegal = true;
            // isTimeEffective is handed over through a static member of DateTimeSet, not through
            // either picker instance.
            LogManager.DateTimeSet.setOnTimeSeted(new LogManager.DateTimeSet.DeleOnTimeSeted(isTimeEffective));
            InitializeComponent();
            // Must follow InitializeComponent because it docks m_SearchTree, which
            // InitializeComponent creates.
            initialFilterInfo();
        }

        /*
        * 功能：设置 globalParam
        * 参数：
        * 返回值：
        * 日期：2009,12-18
        */
        public void SetGlobalParam(ManagerGlobalParam globalParam)
        {
            // save global param
            m_globalParam = globalParam;

            //search tree
            m_SearchTree.SetGlobalParam(m_globalParam);
        }

        /*-------------------------------------------------------------------------------
        功能:初始化FilterInfo
        参数:Null
        返回值: Null
        日期: 2009-2-26
        -------------------------------------------------------------------------------*/
        private void initialFilterInfo()
        {
            filterInfo = new FilterInfo();
            // These starting values are replaced by getFilterInfo before filterInfo is returned,
            // so callers never see them.
            filterInfo.timeSlice.endTime = System.DateTime.Now.ToBinary();
            filterInfo.timeSlice.startTime = getMilliSec(dateTimeSetStart.StartDateTime);

            this.Controls.Add(dateTimeSetEnd);
            dateTimeSetEnd.Dock = DockStyle.Top;
            this.Controls.Add(dateTimeSetStart);
            dateTimeSetStart.Dock = DockStyle.Top;
            m_SearchTree.Dock = DockStyle.Top;
        }

        /*-------------------------------------------------------------------------------
        功能:获取FilterInfo
        参数:Null
        返回值: Null
        日期: 2009-2-26
        -------------------------------------------------------------------------------*/
        public FilterInfo getFilterInfo()
        {

            // Reads the pickers on every call, so the result reflects their values at that moment.
            filterInfo.timeSlice.startTime = this.getMilliSec(this.dateTimeSetStart.StartDateTime)/1000;
            filterInfo.timeSlice.endTime = this.getMilliSec(this.dateTimeSetEnd.endDateTime)/1000;
            // the target typed in the search box (a device or user id, empty for all)
            filterInfo.target = m_SearchTree.Controls.Find("textBoxSearch", true)[0].Text;
            // The struct is returned by value, so later changes by the caller do not touch
            // filterInfo. The target lookup above throws IndexOutOfRangeException if the tree
            // holds no control named textBoxSearch.
            return filterInfo;
        }

        /*-------------------------------------------------------------------------------
        功能:获取时间设置是否合法
        参数:Null
        返回值: Null
        日期: 2009-12-28
        -------------------------------------------------------------------------------*/
        public bool isTimeLegal
        {
            get 
            {
                return isTimeSetLegal;
            }
            
        }

        /*-------------------------------------------------------------------------------
        功能:检测时间有效性
        参数:Null
        返回值: Null
        日期: 2009-2-26
        -------------------------------------------------------------------------------*/
        public bool isTimeEffective(LogManager.DateTimeSet.type index)
        {
            filterInfo.timeSlice.startTime = this.getMilliSec(this.dateTimeSetStart.StartDateTime)/1000;
            filterInfo.timeSlice.endTime = this.getMilliSec(this.dateTimeSetEnd.endDateTime) / 1000;
            if (filterInfo.timeSlice.startTime > filterInfo.timeSlice.endTime)
            {
                isTimeSetLegal = false;
                MessageBox.Show(MultiLanguage.ConvertString("ShowLogQurryResult", "TimeSetError", "Time set error,please reset!"));

                // The picker named by index is moved one day away from the other. With a start of
                // 10 March 08:00 and an end set to 9 March, the end becomes 11 March 08:00; a
                // start set later than the end becomes the end minus one day.
                if (index == LogManager.DateTimeSet.type.ENDDING)
                {
                    dateTimeSetEnd.setValue(dateTimeSetStart.StartDateTime.AddDays(1));
                }
                else if (index == LogManager.DateTimeSet.type.START)
                {
                    dateTimeSetStart.setValue(dateTimeSetEnd.endDateTime.AddDays(-1));
                }

            }
            isTimeSetLegal = true;
            return true;
        }

        /// <summary>
        /// Same conversion as in the export dialog: local time to UTC by the machine zone, then
        /// milliseconds since 1970-01-01; callers divide by 1000.
        /// </summary>
        private long getMilliSec(DateTime time)
        {
            DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            time = TimeZone.CurrentTimeZone.ToUniversalTime(time);
            TimeSpan ts = time - startTime;

            return (long)(ts.TotalMilliseconds);
        }

        /*-------------------------------------------------------------------------------
        功能:LogFilter加载事件
        参数:
        返回值:
        日期: 2009-12-25
        -------------------------------------------------------------------------------*/
        private void LogFilter_Load(object sender, EventArgs e)
        {
            // Only fonts are changed on load; ReadConvertString is not called for this control.
            MultiLanguage.ChangeFont(this);
        }
    }
}
