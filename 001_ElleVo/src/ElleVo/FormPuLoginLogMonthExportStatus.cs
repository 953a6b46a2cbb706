/*
 * Builds a monthly .xls report of online time per device and shows its progress in a small dialog.
 * The constructor creates the sheet with its header row and sends the first paged search for the
 * first device in the session's PuList. Each result page passed to onSearchResponse is collected;
 * when more pages remain the next one is requested, otherwise the device's month is split into one
 * row per day plus a monthly total row and the search moves to the next device. Closing the
 * dialog, after the last device or earlier, writes the rows built so far to the chosen file.
 * m_iPuIndex, m_puLoginLogList, m_iOneMonthTotalDuration and m_RowNumber carry the export's state
 * from one response to the next.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelraRix;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.IO;
using System.Runtime.InteropServices;

namespace ElleVo
{
    public partial class FormPuLoginLogMonthExportStatus : Form
    {
        /// <summary>
        /// Source of the SDK handle and session, the device list, the report month through
        /// globalPage.logLeft.StartTime, and the message box interface.
        /// </summary>
        private ManagerGlobalParam m_globalParam;                   //全局公共变量
        /// <summary>
        /// Number of records asked for in each search request; onSearchResponse computes the next
        /// page's start from the position and count it gets back.
        /// </summary>
        private const int SEARCH_PAGE_SIZE = 128;
        private string m_strFileName;
        /// <summary>
        /// Set in FormClosed; once true, onSearchResponse ignores any further results, so nothing
        /// is added after the workbook has been saved.
        /// </summary>
        private bool m_bFormClosed;                                 //窗体是否关闭
        /// <summary>
        /// Index into PuList of the device being exported. It also picks the name written in each
        /// day row, and it reaches PuList.Count after the last device, which stops sendSearchCmd
        /// from sending anything.
        /// </summary>
        private int m_iPuIndex;                                     //当前pu id
        /// <summary>
        /// Every result page collected for the current device; it is cleared once that device's
        /// rows are written.
        /// </summary>
        List<SelraRix.BVSearchLogAdapt.GARNEMEX_Search_PULoginLog> m_puLoginLogList;   //pu登录日志
        /// <summary>
        /// Running sum of the current device's daily totals, written by generateOneMonthData and
        /// set back to zero before the next device.
        /// </summary>
        private int m_iOneMonthTotalDuration;

        //XlsWorkBook变量
        private HSSFWorkbook m_xlsWorkBook;
        private ISheet m_Sheet;
        private ICellStyle m_CellStyle;
        /// <summary>
        /// Index of the next row to create. It is shared by all devices, so each device's day rows
        /// and total row follow the previous device's on the one sheet.
        /// </summary>
        private int m_RowNumber;
        /*-------------------------------------------------------------------------------
        功能：  构造函数
        参数：  Null
        返回值：Null
        日期：  2010-6-5
        -------------------------------------------------------------------------------*/
        public FormPuLoginLogMonthExportStatus(ManagerGlobalParam globalParam, string fileName)
        {
            InitializeComponent();
            this.m_globalParam = globalParam;
            this.m_strFileName = fileName;
            this.m_bFormClosed = false;
            this.m_iPuIndex = 0;
            this.m_puLoginLogList = new List<SelraRix.BVSearchLogAdapt.GARNEMEX_Search_PULoginLog>();
            this.m_iOneMonthTotalDuration = 0;

            // initializeExcelSheet must run before createSheet because it zeroes m_RowNumber,
            // which createSheet uses for the header row; sendSearchCmd(0) comes last, once m_Sheet
            // and m_CellStyle exist for the rows the results will fill.
            initializeExcelSheet();
            createSheet();
            sendSearchCmd(0);
        }

        /*-------------------------------------------------------------------------------
        功能：  初始化excel
        参数：  Null
        返回值：Null
        日期：  2010-6-5
        -------------------------------------------------------------------------------*/
        private void initializeExcelSheet()
        {
            // Sets the row counter to zero. The workbook made here is replaced by createSheet,
            // which builds the one that is saved.
            this.m_xlsWorkBook = new HSSFWorkbook();
            this.m_RowNumber = 0;
        }

        /*-------------------------------------------------------------------------------
        功能：  创建Sheet
        参数：  Null
        返回值：Null
        日期：  2010-6-5
        -------------------------------------------------------------------------------*/
        private void createSheet()
        {
            // Creates the workbook that saveExcel writes, with a single sheet that holds every
            // device's rows.
            this.m_xlsWorkBook = new HSSFWorkbook();
            this.m_Sheet = m_xlsWorkBook.CreateSheet("设备在线时长月度报表");

            // Centered style shared by every data cell except the label of the monthly total.
            this.m_CellStyle = this.m_xlsWorkBook.CreateCellStyle();
            m_CellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            m_CellStyle.VerticalAlignment = VerticalAlignment.Center;

            // The header takes row 0, so day rows start at 1, which is also the sequence number
            // printed in their column 0.
            IRow headTitleRow = m_Sheet.CreateRow(m_RowNumber);
            this.m_RowNumber += 1;

            createHeadCell(headTitleRow, 0, "序号");
            createHeadCell(headTitleRow, 1, "设备名称");
            createHeadCell(headTitleRow, 2, "日期");
            createHeadCell(headTitleRow, 3, "总在线时长");
        }

        /*-------------------------------------------------------------------------------
        功能：  创建表头单元格
        参数：  Null
        返回值：Null
        日期：  2010-6-5
        -------------------------------------------------------------------------------*/
        private void createHeadCell(IRow row, int columnIndex, string text)
        {
            // Each header cell gets its own style and font object in the workbook.
            ICellStyle headCellStyle = m_xlsWorkBook.CreateCellStyle();
            headCellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;

            IFont headCellFont = m_xlsWorkBook.CreateFont();
            headCellFont.Boldweight = 18;
            headCellFont.FontHeightInPoints = 14;
            headCellStyle.SetFont(headCellFont);

            ICell headCell = row.CreateCell(columnIndex);
            headCell.CellStyle = headCellStyle;
            headCell.SetCellValue(text);

            // SetColumnWidth counts in 1/256 of a character width, so each column is six
            // characters wide per header character: the four-character device-name header gives 24
            // characters, 6144 units. Data rows do not change these widths.
            m_Sheet.SetColumnWidth(columnIndex, (text.Length * 6) * 256);
        }

        /*-------------------------------------------------------------------------------
        功能：  发送搜索命令
        参数：  Null
        返回值：Null
        日期：  2010-6-5
        -------------------------------------------------------------------------------*/
        private void sendSearchCmd(int position)
        {
            // Sends nothing when a needed object is missing or m_iPuIndex has run past the end of
            // PuList; the second case is how the export stops after the last device.
            if (this.m_globalParam != null
                && this.m_globalParam.garnemexSession != null
                && this.m_globalParam.garnemexSession.DefaultSession != null
                && this.m_globalParam.globalPage != null
                && this.m_globalParam.globalPage.logLeft != null
                && this.m_globalParam.garnemexSession.PuList != null
                && this.m_globalParam.garnemexSession.PuList.Count > this.m_iPuIndex
                && this.m_globalParam.garnemexSession.PuList[this.m_iPuIndex] != null)
            {
                SelraRix.CuSession.Pu pu = (SelraRix.CuSession.Pu)(this.m_globalParam.garnemexSession.PuList[this.m_iPuIndex]);
                if (pu != null)
                {
                    DateTime time = this.m_globalParam.globalPage.logLeft.StartTime;
                    // The search always covers the whole calendar month of the start time chosen
                    // in logLeft. For a start time in March, AddMonths(1) gives 1 April and taking
                    // off one second gives 31 March 23:59:59, so the range is 1 March 00:00:00 to
                    // 31 March 23:59:59.
                    DateTime startTime = new DateTime(time.Year, time.Month, 1, 0, 0, 0);
                    DateTime endTime = startTime.AddMonths(1).AddSeconds(-1);

                    //查询条件
                    SelraRix.BVSearchLogAdapt.GARNEMEX_Search_PULoginLog log = new SelraRix.BVSearchLogAdapt.GARNEMEX_Search_PULoginLog();
                    // Only the device id and the time range narrow the query.
                    log.puID = pu.id;
                    // 未分配的 IP 数组封送后不是空串（Mono 不清零），条件中的 IP 须为空
                    log.IP = "";
                    // The query takes seconds since 1970 in UTC, so the local bounds go through
                    // getMilliSec and are divided by 1000.
                    log.iOnlineTime = this.getMilliSec(startTime) / 1000;
                    log.iOfflineTime = this.getMilliSec(endTime) / 1000;
                    SelraRix.GARNEMEX_Search_Request req = new GARNEMEX_Search_Request();
                    req.pData = GARNEMEX_Search_Request.CreateDataArray();
                    req.stSearchInfo = new GARNEMEX_SearchInfo();
                    // onSearchResponse only handles results whose iType matches the value set
                    // here.
                    req.stSearchInfo.iType = 3;     //pu登录日志
                    // position is where this page starts: 0 for a device's first page, then the
                    // offset computed in onSearchResponse.
                    req.stSearchInfo.iPostition = position;
                    req.stSearchInfo.iCount = FormPuLoginLogMonthExportStatus.SEARCH_PAGE_SIZE;

                    System.IntPtr ptr = System.IntPtr.Zero;
                    System.IntPtr searchRequestPtr = System.IntPtr.Zero;

                    // The query structure is marshalled into unmanaged memory and its bytes are
                    // copied into req.pData, so the request carries the query as raw bytes of its
                    // marshalled size.
                    ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.BVSearchLogAdapt.GARNEMEX_Search_PULoginLog)));
                    Marshal.StructureToPtr(log, ptr, false);
                    Marshal.Copy(ptr, req.pData, 0, System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.BVSearchLogAdapt.GARNEMEX_Search_PULoginLog)));

                    if (ptr == System.IntPtr.Zero)
                    {
                        return;
                    }

                    // The request is marshalled into a second unmanaged block, and that pointer is
                    // passed to the SDK together with the SDK handle and the default session.
                    searchRequestPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Search_Request)));
                    System.Runtime.InteropServices.Marshal.StructureToPtr(req, searchRequestPtr, false);
                    // The return value is only tested with SUCCEEDED here; the records themselves
                    // are handled in onSearchResponse.
                    var ret = SelraRix.BVSearchLogAdapt.ManagedLayer_SearchLog(this.m_globalParam.garnemexSdkHandle, this.m_globalParam.garnemexSession.DefaultSession.session, searchRequestPtr);
                    if (!BVSDKAdapter.SUCCEEDED(ret))
                    {
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(searchRequestPtr);
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
                    }
                }
            }
        }

        /*-------------------------------------------------------------------------------
        功能：   接收搜索结果
        参数：   Null
        返回值：  Null
        日期：   2010-6-5
        -------------------------------------------------------------------------------*/
        public void onSearchResponse(SelraRix.LogResult logResult)
        {
            // Accepts only login-log results, matching the iType that was sent, and ignores
            // everything once the dialog has closed.
            if ((logResult != null)
                && (logResult.searchInfo.iType == 3)
                && !this.m_bFormClosed)
            {
                if (logResult.puLoginLog != null
                    && this.m_puLoginLogList != null)
                {
                    for (int index = 0; index < logResult.puLoginLog.Count; index++)
                    {
                        // Each record goes in at the front, so the list ends up in reverse arrival
                        // order; getLogDataByDay scans the whole list, so the order does not
                        // change any total.
                        m_puLoginLogList.Insert(0, logResult.puLoginLog[index]);
                    }
                }

                // Offset of the next page. With 300 records and an iCount of 128 per page, pages
                // start at 0, 128 and 256; after the third, 256 + 128 = 384 is not below 300, so
                // the device is finished.
                int curPos = logResult.searchInfo.iPostition + logResult.searchInfo.iCount;
                if (curPos < logResult.searchInfo.iTotalCount)
                {
                    this.sendSearchCmd(curPos);
                }
                else
                {
                    // Writes this device's day rows and month total from all pages collected
                    // before moving on.
                    exportLogData();

                    if (this.m_globalParam != null
                        && this.m_globalParam.garnemexSession != null
                        && this.m_globalParam.garnemexSession.PuList != null)
                    {
                        // Progress is reported before the index advances, so it counts finished
                        // devices. For the last device displayProcess closes the form, which saves
                        // the workbook, and the later sendSearchCmd(0) finds the index past the
                        // end of PuList and sends nothing.
                        this.displayProcess((this.m_iPuIndex + 1), this.m_globalParam.garnemexSession.PuList.Count);
                        this.m_iPuIndex += 1;
                        // The list and the month total both belong to one device, so they must be
                        // emptied before the next device's first page.
                        this.m_puLoginLogList.Clear();
                        this.m_iOneMonthTotalDuration = 0;
                        this.sendSearchCmd(0);
                    }
                    else
                    {
                        // Without the device list nothing more can be queried, so the dialog
                        // closes and the rows written so far are saved.
                        Close();
                    }
                }
            }
        }

        /*-------------------------------------------------------------------------------
        功能：   导出日志数据
        参数：   Null
        返回值：  Null
        日期：   2010-6-6
        -------------------------------------------------------------------------------*/
        private void exportLogData()
        {
            // Recomputes the month bounds from logLeft.StartTime in the same way sendSearchCmd
            // does.
            if (this.m_globalParam != null
                && this.m_globalParam.globalPage != null
                && this.m_globalParam.globalPage.logLeft != null)
            {
                DateTime time = this.m_globalParam.globalPage.logLeft.StartTime;
                DateTime startTime = new DateTime(time.Year, time.Month, 1, 0, 0, 0);
                DateTime endTime = startTime.AddMonths(1).AddSeconds(-1);

                // Last day number minus first day number, so the inclusive loop runs once per
                // calendar day: 31 - 1 = 30 gives 31 passes for March, and 29 - 1 = 28 gives 29
                // for a leap-year February.
                int secondsDiff = endTime.Day - startTime.Day;
                for (int index = 0; index <= secondsDiff; index++)
                {
                    DateTime curTime = startTime.AddDays(index);
                    // Every day gets a row, with a zero total when no record touches it.
                    List<SelraRix.BVSearchLogAdapt.GARNEMEX_Search_PULoginLog> oneDayLogData = getLogDataByDay(curTime);
                    generateOneDayData(curTime, oneDayLogData);
                }

                //一个月数据小计
                generateOneMonthData();
            }
        }

        /*-------------------------------------------------------------------------------
        功能：   得到某一天日志数据
        参数：   time-指定时间
        返回值：  
        日期：   2010-6-7
        -------------------------------------------------------------------------------*/
        private List<SelraRix.BVSearchLogAdapt.GARNEMEX_Search_PULoginLog> getLogDataByDay(DateTime time)
        {
            // Returns copies of the records that overlap the given day, each clipped to that day's
            // bounds, and leaves m_puLoginLogList unchanged. The chain of conditions compares the
            // calendar year, month and day of DTOnlineTime and DTOfflineTime with the day. A
            // record is taken when it starts on or before the day and ends on or after it; records
            // that lie wholly before or after the day match no branch and are skipped.
            List<SelraRix.BVSearchLogAdapt.GARNEMEX_Search_PULoginLog> list = new List<SelraRix.BVSearchLogAdapt.GARNEMEX_Search_PULoginLog>();
            if (this.m_puLoginLogList != null)
            {
                for (int index = 0; index < m_puLoginLogList.Count; index++)
                {
                    SelraRix.BVSearchLogAdapt.GARNEMEX_Search_PULoginLog newLog = new BVSearchLogAdapt.GARNEMEX_Search_PULoginLog();
                    bool canAdd = false;
                    // isStartAfterCurTime is set when the record starts on an earlier day, so its
                    // start must move to the day's 00:00:00; isEndAfterCurTime is set when it ends
                    // on a later day, so its end must move to 23:59:59.
                    bool isStartAfterCurTime = false;
                    bool isEndAfterCurTime = false;
                    SelraRix.BVSearchLogAdapt.GARNEMEX_Search_PULoginLog log = m_puLoginLogList[index];

                    if ((log.DTOnlineTime.Year == time.Year)
                        && (log.DTOfflineTime.Year == time.Year)
                        && (log.DTOnlineTime.Month == time.Month)
                        && (log.DTOfflineTime.Month == time.Month)
                        && (log.DTOnlineTime.Day == time.Day)
                        && (log.DTOfflineTime.Day == time.Day))
                    {
                        // Starts and ends within the day, so it is kept unchanged.
                        canAdd = true;
                        isStartAfterCurTime = false;
                        isEndAfterCurTime = false;
                    }
                    else if ((log.DTOnlineTime.Year == time.Year)
                        && (log.DTOfflineTime.Year == time.Year)
                        && (log.DTOnlineTime.Month == time.Month)
                        && (log.DTOfflineTime.Month == time.Month)
                        && (log.DTOnlineTime.Day == time.Day)
                        && (log.DTOfflineTime.Day > time.Day))
                    {
                        // Starts on the day and ends on a later day of the same month, so only the
                        // end is cut.
                        canAdd = true;
                        isStartAfterCurTime = false;
                        isEndAfterCurTime = true;
                    }
                    else if ((log.DTOnlineTime.Year == time.Year)
                        && (log.DTOfflineTime.Year == time.Year)
                        && (log.DTOnlineTime.Month == time.Month)
                        && (log.DTOfflineTime.Month == time.Month)
                        && (log.DTOnlineTime.Day < time.Day)
                        && (log.DTOfflineTime.Day == time.Day))
                    {
                        // Started earlier in the month and ends on the day, so only the start is
                        // cut.
                        canAdd = true;
                        isStartAfterCurTime = true;
                        isEndAfterCurTime = false;
                    }
                    else if ((log.DTOnlineTime.Year == time.Year)
                        && (log.DTOfflineTime.Year == time.Year)
                        && (log.DTOnlineTime.Month == time.Month)
                        && (log.DTOfflineTime.Month == time.Month)
                        && (log.DTOnlineTime.Day < time.Day)
                        && (log.DTOfflineTime.Day > time.Day))
                    {
                        // Covers the whole day from inside the same month.
                        canAdd = true;
                        isStartAfterCurTime = true;
                        isEndAfterCurTime = true;
                    }
                    else if ((log.DTOnlineTime.Year == time.Year)
                        && (log.DTOfflineTime.Year == time.Year)
                        && (log.DTOnlineTime.Month == time.Month)
                        && (log.DTOfflineTime.Month > time.Month)
                        && (log.DTOnlineTime.Day == time.Day))
                    {
                        // Ends in a later month of the same year, so the offline day needs no
                        // check.
                        canAdd = true;
                        isStartAfterCurTime = false;
                        isEndAfterCurTime = true;
                    }
                    else if ((log.DTOnlineTime.Year == time.Year)
                        && (log.DTOfflineTime.Year == time.Year)
                        && (log.DTOnlineTime.Month == time.Month)
                        && (log.DTOfflineTime.Month > time.Month)
                        && (log.DTOnlineTime.Day < time.Day))
                    {
                        canAdd = true;
                        isStartAfterCurTime = true;
                        isEndAfterCurTime = true;
                    }
                    else if ((log.DTOnlineTime.Year == time.Year)
                        && (log.DTOfflineTime.Year == time.Year)
                        && (log.DTOnlineTime.Month < time.Month)
                        && (log.DTOfflineTime.Month == time.Month)
                        && (log.DTOfflineTime.Day == time.Day))
                    {
                        canAdd = true;
                        isStartAfterCurTime = true;
                        isEndAfterCurTime = false;
                    }
                    else if ((log.DTOnlineTime.Year == time.Year)
                        && (log.DTOfflineTime.Year == time.Year)
                        && (log.DTOnlineTime.Month < time.Month)
                        && (log.DTOfflineTime.Month == time.Month)
                        && (log.DTOfflineTime.Day > time.Day))
                    {
                        canAdd = true;
                        isStartAfterCurTime = true;
                        isEndAfterCurTime = true;
                    }
                    else if ((log.DTOnlineTime.Year == time.Year)
                        && (log.DTOfflineTime.Year == time.Year)
                        && (log.DTOnlineTime.Month < time.Month)
                        && (log.DTOfflineTime.Month > time.Month))
                    {
                        // Runs from an earlier month to a later one, so the day is fully covered.
                        canAdd = true;
                        isStartAfterCurTime = true;
                        isEndAfterCurTime = true;
                    }
                    else if ((log.DTOnlineTime.Year == time.Year)
                        && (log.DTOfflineTime.Year > time.Year)
                        && (log.DTOnlineTime.Month == time.Month)
                        && (log.DTOnlineTime.Day == time.Day))
                    {
                        canAdd = true;
                        isStartAfterCurTime = false;
                        isEndAfterCurTime = true;
                    }
                    else if ((log.DTOnlineTime.Year == time.Year)
                        && (log.DTOfflineTime.Year > time.Year)
                        && (log.DTOnlineTime.Month == time.Month)
                        && (log.DTOnlineTime.Day < time.Day))
                    {
                        canAdd = true;
                        isStartAfterCurTime = true;
                        isEndAfterCurTime = true;
                    }
                    else if ((log.DTOnlineTime.Year == time.Year)
                        && (log.DTOfflineTime.Year > time.Year)
                        && (log.DTOnlineTime.Month < time.Month))
                    {
                        canAdd = true;
                        isStartAfterCurTime = true;
                        isEndAfterCurTime = true;
                    }
                    else if ((log.DTOnlineTime.Year < time.Year)
                        && (log.DTOfflineTime.Year == time.Year)
                        && (log.DTOfflineTime.Month == time.Month)
                        && (log.DTOfflineTime.Day == time.Day))
                    {
                        // Started in an earlier year and ends on the day.
                        canAdd = true;
                        isStartAfterCurTime = true;
                        isEndAfterCurTime = false;
                    }
                    else if ((log.DTOnlineTime.Year < time.Year)
                        && (log.DTOfflineTime.Year == time.Year)
                        && (log.DTOfflineTime.Month == time.Month)
                        && (log.DTOfflineTime.Day > time.Day))
                    {
                        canAdd = true;
                        isStartAfterCurTime = true;
                        isEndAfterCurTime = true;
                    }
                    else if ((log.DTOnlineTime.Year < time.Year)
                        && (log.DTOfflineTime.Year == time.Year)
                        && (log.DTOfflineTime.Month > time.Month))
                    {
                        canAdd = true;
                        isStartAfterCurTime = true;
                        isEndAfterCurTime = true;
                    }
                    else if ((log.DTOnlineTime.Year < time.Year)
                        && (log.DTOfflineTime.Year > time.Year))
                    {
                        // Starts in an earlier year and ends in a later one, so the whole day is
                        // covered.
                        canAdd = true;
                        isStartAfterCurTime = true;
                        isEndAfterCurTime = true;
                    }

                    if (canAdd)
                    {
                        // Day bounds used for clipping run from 00:00:00 to 23:59:59 local time,
                        // so a fully covered day counts 86399 seconds, not 86400.
                        DateTime startTime = new DateTime(time.Year, time.Month, time.Day, 0, 0, 0);
                        DateTime endTime = startTime.AddDays(1).AddSeconds(-1);

                        newLog.puID = log.puID;
                        newLog.IP = log.IP;
                        newLog.iPort = log.iPort;
                        newLog.iApplierId = log.iApplierId;
                        if ((!isStartAfterCurTime) && (!isEndAfterCurTime))
                        {
                            // No clipping: the stored times and durations are copied as they are.
                            newLog.iOnlineTime = log.iOnlineTime;
                            newLog.iOfflineTime = log.iOfflineTime;
                            newLog.iDuration = log.iDuration;
                            newLog.iTotalDuration = log.iTotalDuration;
                        }
                        else if ((!isStartAfterCurTime) && (isEndAfterCurTime))
                        {
                            // Example: a record from 22:00 on the 10th to 02:00 on the 11th gives,
                            // for the 10th, 22:00 to 23:59:59 = 7199 seconds here, and in the next
                            // branch, for the 11th, 00:00:00 to 02:00 = 7200 seconds.
                            newLog.iOnlineTime = log.iOnlineTime;
                            newLog.iOfflineTime = this.getMilliSec(endTime) / 1000;
                            // Clipped durations are recomputed in seconds from the new bounds, and
                            // iTotalDuration is given the same value.
                            newLog.iDuration = (int)(newLog.iOfflineTime - newLog.iOnlineTime);
                            newLog.iTotalDuration = newLog.iDuration;
                        }
                        else if ((isStartAfterCurTime) && (!isEndAfterCurTime))
                        {
                            newLog.iOnlineTime = this.getMilliSec(startTime) / 1000;
                            newLog.iOfflineTime = log.iOfflineTime;
                            newLog.iDuration = (int)(newLog.iOfflineTime - newLog.iOnlineTime);
                            newLog.iTotalDuration = newLog.iDuration;
                        }
                        else
                        {
                            newLog.iOnlineTime = this.getMilliSec(startTime) / 1000;
                            newLog.iOfflineTime = this.getMilliSec(endTime) / 1000;
                            newLog.iDuration = (int)(newLog.iOfflineTime - newLog.iOnlineTime);
                            newLog.iTotalDuration = newLog.iDuration;
                        }

                        list.Add(newLog);
                    }
                }
            }

            return list;
        }

        /*-------------------------------------------------------------------------------
        功能：获取自1970年1月1日(UTC)起的毫秒数
        参数：time--待转换的时间
        返回值：毫秒数
        日期：   2011-1-13
        -------------------------------------------------------------------------------*/
        private long getMilliSec(DateTime time)
        {
            // Treats time as local, converts it to UTC with the machine's current zone, and
            // returns milliseconds since 1970-01-01 00:00 UTC. In a UTC+8 zone, local midnight on
            // 2 January 1970 becomes 16:00 on 1 January UTC, which gives 57,600,000. Callers
            // divide by 1000 to get seconds comparable with iOnlineTime and iOfflineTime.
            DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            time = TimeZone.CurrentTimeZone.ToUniversalTime(time);
            TimeSpan ts = time - startTime;

            return (long)(ts.TotalMilliseconds);
        }

        /*-------------------------------------------------------------------------------
        功能：   生成一天数据
        参数：   Null
        返回值：  Null
        日期：   2010-6-6
        -------------------------------------------------------------------------------*/
        private void generateOneDayData(DateTime time, List<SelraRix.BVSearchLogAdapt.GARNEMEX_Search_PULoginLog> list)
        {
            // Adds up iDuration over the day's clipped records; with no records the row shows a
            // zero total.
            int totalDuration = 0;
            if (list != null)
            {
                for (int index = 0; index < list.Count; index++)
                {
                    SelraRix.BVSearchLogAdapt.GARNEMEX_Search_PULoginLog log = (SelraRix.BVSearchLogAdapt.GARNEMEX_Search_PULoginLog)(list[index]);
                    totalDuration += log.iDuration;
                }
            }

            IRow row = this.m_Sheet.CreateRow(m_RowNumber);

            string puName = string.Empty;
            // The device name comes from the same PuList entry the search used, and it stays empty
            // if that entry is missing.
            if (this.m_globalParam != null
                && this.m_globalParam.garnemexSession != null
                && this.m_globalParam.garnemexSession.PuList != null
                && this.m_globalParam.garnemexSession.PuList.Count > this.m_iPuIndex
                && this.m_globalParam.garnemexSession.PuList[this.m_iPuIndex] != null)
            {
                SelraRix.CuSession.Pu pu = (SelraRix.CuSession.Pu)(this.m_globalParam.garnemexSession.PuList[this.m_iPuIndex]);
                if (pu != null)
                {
                    puName = pu.Name;
                }
            }

            // Column 0 holds the row index, which equals the running sequence number because the
            // header occupies row 0. The date has no zero padding, so 5 March appears as the year
            // followed by .3.5, and the total is formatted by BVSearchLogAdapt.createTime.
            this.addCell(row, 0, this.m_CellStyle, this.m_RowNumber.ToString());
            this.addCell(row, 1, this.m_CellStyle, puName);
            this.addCell(row, 2, this.m_CellStyle, string.Format("{0}.{1}.{2}", time.Year, time.Month, time.Day));
            this.addCell(row, 3, this.m_CellStyle, BVSearchLogAdapt.createTime(totalDuration));
            this.m_RowNumber += 1;

            // Feeds the month total that generateOneMonthData writes after the last day.
            this.m_iOneMonthTotalDuration += totalDuration;
        }

        /*-------------------------------------------------------------------------------
        功能：生成一个月数据
        参数：
        返回值：
        日期：   2011-1-13
        -------------------------------------------------------------------------------*/
        private void generateOneMonthData()
        {
            // Appends the device's summary row right after its last day row.
            IRow row = this.m_Sheet.CreateRow(m_RowNumber);

            // The label in column 1 gets a left-aligned style with its own font; the other cells
            // keep the shared centered style.
            ICellStyle boldStyle = this.m_xlsWorkBook.CreateCellStyle();
            boldStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
            boldStyle.VerticalAlignment = VerticalAlignment.Center;

            IFont boldFont = m_xlsWorkBook.CreateFont();
            boldFont.Color = 10;
            boldStyle.SetFont(boldFont);

            this.addCell(row, 0, this.m_CellStyle, this.m_RowNumber.ToString());
            this.addCell(row, 1, boldStyle, "全月在线总时长");
            // The date column is left empty on the summary row.
            this.addCell(row, 2, this.m_CellStyle, "");
            this.addCell(row, 3, this.m_CellStyle, BVSearchLogAdapt.createTime(m_iOneMonthTotalDuration));
            // Advancing the counter keeps the next device's first day row below this one.
            this.m_RowNumber += 1;
        }

        /*-------------------------------------------------------------------------------
        功能：给某一行添加单元格
        参数：Null
        返回值：Null
        日期：   2010-6-6
        -------------------------------------------------------------------------------*/
        private void addCell(IRow row, int columnIndex, ICellStyle cellStyle, string text)
        {
            // Every cell is written as text, including the sequence number and the durations.
            ICell Cell = row.CreateCell(columnIndex);
            Cell.CellStyle = cellStyle;
            Cell.SetCellValue(text);
        }

        /*-------------------------------------------------------------------------------
        功能：   显示进度
        参数：   Null
        返回值：  Null
        日期：   2010-6-6
        -------------------------------------------------------------------------------*/
        private void displayProcess(int loadedCount, int totalCount)
        {
            // Percent of devices finished, rounded by Convert.ToInt32 to the nearest integer with
            // ties to even: 1 of 3 gives 33 and 2 of 3 gives 67. It stays within the progress
            // bar's default 0 to 100 as long as loadedCount does not exceed totalCount.
            int percent = Convert.ToInt32(Convert.ToDouble(loadedCount) / Convert.ToDouble(totalCount) * 100);
            this.m_progressBar.Value = percent;
            this.labelPercent.Text = string.Format("{0}%", percent);

            // Reaching the total closes the form, and that close triggers the save in FormClosed.
            if (loadedCount >= totalCount)
            {
                Close();
            }
        }

        /*-------------------------------------------------------------------------------
        功能：   窗体加载事件
        参数：   Null
        返回值：  Null
        日期：   2010-6-6
        -------------------------------------------------------------------------------*/
        private void FormPuLoginLogMonthExportStatus_Load(object sender, EventArgs e)
        {
            changeLanguage();
        }

        /*-------------------------------------------------------------------------------
        功能:更改语言
        参数:
        返回值:
        日期：   2009-12-17
        -------------------------------------------------------------------------------*/
        public void changeLanguage()
        {
            // Runs the MultiLanguage text and font helpers over this form; Load calls it once, and
            // other code can call it too.
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
        }

        /*-------------------------------------------------------------------------------
        功能：   窗体关闭事件
        参数：   Null
        返回值：  Null
        日期：   2010-6-6
        -------------------------------------------------------------------------------*/
        private void FormPuLoginLogMonthExportStatus_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The flag is set before saving, so any response that arrives afterwards is ignored.
            // The save runs on every close: after the last device, on a missing device list,
            // through clearResource, or by the user, so an early close writes a partial report.
            this.m_bFormClosed = true;
            this.saveExcel();
        }

        /*-------------------------------------------------------------------------------
        功能：   保存Excel文件
        参数：   Null
        返回值：  Null
        日期：   2010-6-6
        -------------------------------------------------------------------------------*/
        private void saveExcel()
        {
            try
            {
                // FileMode.Create replaces any existing file with that name.
                FileStream file = new FileStream(this.m_strFileName, FileMode.Create);
                this.m_xlsWorkBook.Write(file);
                file.Close();

                // The success message ends with the percent label's text, such as 100%, so an
                // early close shows how far the export got.
                string successString = MultiLanguage.ConvertString("FormLogExportStatus", "LogExportSuccess", "日志导出成功，已导出");
                if (this.m_globalParam != null
                    && this.m_globalParam.cuToInterface != null)
                {
                    this.m_globalParam.cuToInterface.showMessageBox( new SelraRix.Event.EventRecord( successString + this.labelPercent.Text ), SelraRix.CuToInterface.SHOW_MSG_TYPE.MSG_BOX );
                }
            }
            catch
            {
                // Any exception while creating or writing the file ends up here; when there is no
                // cuToInterface, nothing is shown.
                if (this.m_globalParam != null
                    && this.m_globalParam.cuToInterface != null)
                {
                    string failedString = MultiLanguage.ConvertString("FormLogExportStatus", "ExcelFileSaveFailed", "Excel文件保存失败！");
                    this.m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(failedString), SelraRix.CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                }
            }
        }

        /*-------------------------------------------------------------------------------
        功能：   清理资源
        参数：   Null
        返回值：  Null
        日期：   2010-6-6
        -------------------------------------------------------------------------------*/
        public void clearResource()
        {
            // Closing runs the FormClosed handler, so the workbook is saved with the rows written
            // so far.
            Close();
        }
    }
}
