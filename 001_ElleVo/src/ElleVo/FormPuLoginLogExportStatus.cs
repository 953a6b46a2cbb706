/*
 * Exports PU login records (search type 3) to an .xls file. It first downloads every page, then
 * writes the records grouped by calendar day with a total-duration line after each day. The
 * constructor requests the first page of 128, and onResponse adds each page to m_puLoginLogList
 * and asks for the next until the reported total is reached. exportLogData then walks each day of
 * the range set on the global log panel. For each day, getLogDataByDay cuts every record down to
 * the part inside that day, and generateOneDayData writes those rows plus a merged summary row.
 * Reaching 100% download progress closes the dialog, and the FormClosed handler saves the workbook
 * to the given file name.
 */
namespace ElleVo
{
    using NPOI.HSSF.UserModel;
    using NPOI.SS.UserModel;
    using NPOI.SS.Util;
    using NPOI.XSSF.UserModel;
    using SelraRix;
    using static SelraRix.Event;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using static SelraRix.BVSearchLogAdapt;

    public class FormPuLoginLogExportStatus : Form
    {
        private ManagerGlobalParam m_globalParam;
        private ShowLogQurryResult m_ShowLogResult;
        /// <summary>
        /// Page size of each search request (128 records). onResponse advances by the count each
        /// page actually returns.
        /// </summary>
        private const int SEARCH_PAGE_SIZE = 0x80;
        private string m_strFileName;
        private bool m_bFormClosed;
        /// <summary>
        /// Every downloaded record, gathered across pages before anything is written to the sheet.
        /// </summary>
        private List<GARNEMEX_Search_PULoginLog> m_puLoginLogList;
        private HSSFWorkbook m_xlsWorkBook;
        private ISheet m_Sheet;
        private ICellStyle m_CellStyle;
        /// <summary>
        /// Next sheet row to create. It counts the header, data and summary rows, so it runs ahead
        /// of m_iSerialNumber.
        /// </summary>
        private int m_RowNumber;
        private Label labelStatus;
        private Label labelPercent;
        private ProgressBar m_progressBar;
        private IContainer components;
        /// <summary>
        /// Number shown in column 0 of data rows. It counts only records, continuing across days
        /// and starting at 1.
        /// </summary>
        private int m_iSerialNumber = 1;

        /// <summary>
        /// The file is only opened in saveExcel, so nothing touches fileName until the dialog
        /// closes.
        /// </summary>
        public FormPuLoginLogExportStatus(ManagerGlobalParam globalParam, ShowLogQurryResult showLogResult, string fileName)
        {
            this.InitializeComponent();
            this.m_globalParam = globalParam;
            this.m_puLoginLogList = new List<GARNEMEX_Search_PULoginLog>();
            this.m_ShowLogResult = showLogResult;
            this.m_strFileName = fileName;
            this.m_bFormClosed = false;
            this.initializeExcelSheet();
            this.sendSearchCmd(0);
        }

        private void addCell(IRow row, int index, ICellStyle cellStyle, string text)
        {
            ICell cell = row.CreateCell(index);
            cell.CellStyle = cellStyle;
            cell.SetCellValue(text);
        }

        public void changeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
        }

        public void clearResource()
        {
            this.Close();
        }

        /// <summary>
        /// If any object in the chain is missing, no sheet or header is made and m_RowNumber stays
        /// 0, so the next response tries again.
        /// </summary>
        private void createSheet()
        {
            if (((this.m_ShowLogResult != null) && (this.m_ShowLogResult.MyTabControl != null)) && ((this.m_ShowLogResult.MyTabControl.SelectedTab != null) && (this.m_ShowLogResult.currentControl != null)))
            {
                if (this.m_ShowLogResult.currentControl.m_DataGridView != null)
                {
                    this.m_xlsWorkBook = new HSSFWorkbook();
                    this.m_Sheet = this.m_xlsWorkBook.CreateSheet(this.m_ShowLogResult.MyTabControl.SelectedTab.Text);
                    this.m_CellStyle = this.m_xlsWorkBook.CreateCellStyle();
                    this.m_CellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                    this.m_CellStyle.VerticalAlignment = VerticalAlignment.Center;
                    IRow row = this.m_Sheet.CreateRow(this.m_RowNumber);
                    this.m_RowNumber++;
                    // The header gets its own bold 14-point centred style. Data rows use
                    // m_CellStyle, which is centred both ways.
                    ICellStyle cellStyle = this.m_xlsWorkBook.CreateCellStyle();
                    cellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                    IFont font = this.m_xlsWorkBook.CreateFont();
                    font.Boldweight = 18;
                    font.FontHeightInPoints = 14;
                    cellStyle.SetFont(font);
                    for (int i = 0; i < this.m_ShowLogResult.currentControl.m_DataGridView.ColumnCount; i++)
                    {
                        ICell cell = row.CreateCell(i);
                        cell.CellStyle = cellStyle;
                        cell.SetCellValue(this.m_ShowLogResult.currentControl.m_DataGridView.Columns[i].HeaderText);
                        // Width is in 1/256 of a character: six times the header length, e.g. a
                        // 5-character title becomes 30 characters wide.
                        this.m_Sheet.SetColumnWidth(i, this.m_ShowLogResult.currentControl.m_DataGridView.Columns[i].HeaderText.Length * 6 * 0x100);
                    }
                }
            }
        }

        /// <summary>
        /// Here the counts are records downloaded, not rows written. For example, 256 of 300 gives
        /// 85.33, floored to 85. Reaching 100 closes the form, which saves the workbook.
        /// </summary>
        private void displayProcess(int loadedCount, int totalCount)
        {
            int num = (int)Math.Floor((double)((((double)loadedCount) / ((double)totalCount)) * 100.0));
            this.m_progressBar.Value = num;
            this.labelPercent.Text = $"{num}%";
            if (num == 100)
            {
                this.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Writes the data only after all pages have arrived. Without the global log panel, no data
        /// rows are written.
        /// </summary>
        private void exportLogData()
        {
            if (((this.m_globalParam != null) && (this.m_globalParam.globalPage != null)) && (this.m_globalParam.globalPage.logLeft != null))
            {
                DateTime startTime = this.m_globalParam.globalPage.logLeft.StartTime;
                DateTime endTime = this.m_globalParam.globalPage.logLeft.EndTime;
                // Only the date parts are kept, so the day count depends on calendar days and
                // ignores the clock time.
                DateTime time3 = new DateTime(startTime.Year, startTime.Month, startTime.Day);
                DateTime time4 = new DateTime(endTime.Year, endTime.Month, endTime.Day);
                // Example: a start on the 3rd at 18:00 and an end on the 5th at 08:00 give 2, so
                // days 3, 4 and 5 are exported.
                int num = (int)time4.Subtract(time3).TotalDays;
                if (num == 0)
                {
                    List<GARNEMEX_Search_PULoginLog> logDataByDay = this.getLogDataByDay(time3);
                    this.generateOneDayData(time3, logDataByDay);
                }
                else
                {
                    // The loop runs to num inclusive, so both the start day and the end day are
                    // covered.
                    for (int i = 0; i <= num; i++)
                    {
                        DateTime time5 = time3.AddDays((double)i);
                        List<GARNEMEX_Search_PULoginLog> list2 = this.getLogDataByDay(time5);
                        this.generateOneDayData(time5, list2);
                    }
                }
            }
        }

        private void FormPuLoginLogExportStatus_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.m_bFormClosed = true;
            this.saveExcel();
        }

        private void FormPuLoginLogExportStatus_Load(object sender, EventArgs e)
        {
            this.changeLanguage();
        }

        /// <summary>
        /// Builds a per-day copy of each stored record whose online-to-offline span overlaps the
        /// given day. The copy's times are clipped to that day. Records that overlap no part of the
        /// day are left out.
        /// </summary>
        private List<GARNEMEX_Search_PULoginLog> getLogDataByDay(DateTime time)
        {
            List<GARNEMEX_Search_PULoginLog> list = new List<GARNEMEX_Search_PULoginLog>();
            if (this.m_puLoginLogList != null)
            {
                for (int i = 0; i < this.m_puLoginLogList.Count; i++)
                {
                    // A fresh item is filled in, so the stored records are never altered by the
                    // clipping.
                    GARNEMEX_Search_PULoginLog item = new GARNEMEX_Search_PULoginLog();
                    // flag marks that the record overlaps the day, flag2 that it went online
                    // before the day, and flag3 that it went offline after the day.
                    bool flag = false;
                    bool flag2 = false;
                    bool flag3 = false;
                    GARNEMEX_Search_PULoginLog log2 = this.m_puLoginLogList[i];
                    // The checks compare year, then month, then day. A record that fits none of
                    // the branches leaves flag false and is skipped.
                    if ((log2.DTOnlineTime.Year == time.Year) && (log2.DTOfflineTime.Year == time.Year))
                    {
                        if ((log2.DTOnlineTime.Month == time.Month) && (log2.DTOfflineTime.Month == time.Month))
                        {
                            if ((log2.DTOnlineTime.Day == time.Day) && (log2.DTOfflineTime.Day == time.Day))
                            {
                                flag = true;
                                flag2 = false;
                                flag3 = false;
                            }
                            else if ((log2.DTOnlineTime.Day == time.Day) && (log2.DTOfflineTime.Day > time.Day))
                            {
                                flag = true;
                                flag2 = false;
                                flag3 = true;
                            }
                            else if ((log2.DTOnlineTime.Day < time.Day) && (log2.DTOfflineTime.Day == time.Day))
                            {
                                flag = true;
                                flag2 = true;
                                flag3 = false;
                            }
                            else if ((log2.DTOnlineTime.Day < time.Day) && (log2.DTOfflineTime.Day > time.Day))
                            {
                                flag = true;
                                flag2 = true;
                                flag3 = true;
                            }
                        }
                        else if ((log2.DTOnlineTime.Month == time.Month) && (log2.DTOfflineTime.Month > time.Month))
                        {
                            if (log2.DTOnlineTime.Day == time.Day)
                            {
                                flag = true;
                                flag2 = false;
                                flag3 = true;
                            }
                            else if (log2.DTOnlineTime.Day < time.Day)
                            {
                                flag = true;
                                flag2 = true;
                                flag3 = true;
                            }
                        }
                        else if ((log2.DTOnlineTime.Month < time.Month) && (log2.DTOfflineTime.Month == time.Month))
                        {
                            if (log2.DTOfflineTime.Day == time.Day)
                            {
                                flag = true;
                                flag2 = true;
                                flag3 = false;
                            }
                            else if (log2.DTOfflineTime.Day > time.Day)
                            {
                                flag = true;
                                flag2 = true;
                                flag3 = true;
                            }
                        }
                        else if ((log2.DTOnlineTime.Month < time.Month) && (log2.DTOfflineTime.Month > time.Month))
                        {
                            flag = true;
                            flag2 = true;
                            flag3 = true;
                        }
                    }
                    else if ((log2.DTOnlineTime.Year == time.Year) && (log2.DTOfflineTime.Year > time.Year))
                    {
                        if (log2.DTOnlineTime.Month == time.Month)
                        {
                            if (log2.DTOnlineTime.Day == time.Day)
                            {
                                flag = true;
                                flag2 = false;
                                flag3 = true;
                            }
                            else if (log2.DTOnlineTime.Day < time.Day)
                            {
                                flag = true;
                                flag2 = true;
                                flag3 = true;
                            }
                        }
                        else if (log2.DTOnlineTime.Month < time.Month)
                        {
                            flag = true;
                            flag2 = true;
                            flag3 = true;
                        }
                    }
                    else if ((log2.DTOnlineTime.Year < time.Year) && (log2.DTOfflineTime.Year == time.Year))
                    {
                        if (log2.DTOfflineTime.Month == time.Month)
                        {
                            if (log2.DTOfflineTime.Day == time.Day)
                            {
                                flag = true;
                                flag2 = true;
                                flag3 = false;
                            }
                            else if (log2.DTOfflineTime.Day > time.Day)
                            {
                                flag = true;
                                flag2 = true;
                                flag3 = true;
                            }
                        }
                        else if (log2.DTOfflineTime.Month > time.Month)
                        {
                            flag = true;
                            flag2 = true;
                            flag3 = true;
                        }
                    }
                    else if ((log2.DTOnlineTime.Year < time.Year) && (log2.DTOfflineTime.Year > time.Year))
                    {
                        flag = true;
                        flag2 = true;
                        flag3 = true;
                    }
                    if (flag)
                    {
                        // Bounds of the day: 00:00:00 and 23:59:59. A fully covered day therefore
                        // gets a duration of 86399.
                        DateTime time2 = new DateTime(time.Year, time.Month, time.Day, 0, 0, 0);
                        DateTime time3 = time2.AddDays(1.0).AddSeconds(-1.0);
                        item.puID = log2.puID;
                        item.IP = log2.IP;
                        item.iPort = log2.iPort;
                        item.iApplierId = log2.iApplierId;
                        // A record that lies wholly inside the day keeps its original times and
                        // durations, including its original iTotalDuration.
                        if (!flag2 && !flag3)
                        {
                            item.iOnlineTime = log2.iOnlineTime;
                            item.iOfflineTime = log2.iOfflineTime;
                            item.iDuration = log2.iDuration;
                            item.iTotalDuration = log2.iTotalDuration;
                        }
                        else if (!flag2 && flag3)
                        {
                            item.iOnlineTime = log2.iOnlineTime;
                            item.iOfflineTime = this.getMilliSec(time3) / 0x3e8L;
                            // Both durations are set to the clipped span, so each day's row counts
                            // only the time inside that day.
                            item.iDuration = (int)(item.iOfflineTime - item.iOnlineTime);
                            item.iTotalDuration = item.iDuration;
                        }
                        else if (flag2 && !flag3)
                        {
                            item.iOnlineTime = this.getMilliSec(time2) / 0x3e8L;
                            item.iOfflineTime = log2.iOfflineTime;
                            item.iDuration = (int)(item.iOfflineTime - item.iOnlineTime);
                            item.iTotalDuration = item.iDuration;
                        }
                        else
                        {
                            item.iOnlineTime = this.getMilliSec(time2) / 0x3e8L;
                            item.iOfflineTime = this.getMilliSec(time3) / 0x3e8L;
                            item.iDuration = (int)(item.iOfflineTime - item.iOnlineTime);
                            item.iTotalDuration = item.iDuration;
                        }
                        list.Add(item);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Converts local time to UTC with the current time zone, then counts milliseconds from
        /// 1970-01-01. Callers divide by 1000 to get whole seconds for the clipped times.
        /// </summary>
        private long getMilliSec(DateTime time)
        {
            DateTime time2 = new DateTime(0x7b2, 1, 1, 0, 0, 0, 0);
            time = TimeZone.CurrentTimeZone.ToUniversalTime(time);
            return (long)(time - time2).TotalMilliseconds;
        }

        /// <summary>
        /// Writes one row per record for the day, then a summary row. A day with no records writes
        /// neither.
        /// </summary>
        private void generateOneDayData(DateTime time, List<GARNEMEX_Search_PULoginLog> list)
        {
            if ((list != null) && (list.Count > 0))
            {
                int num = 0;
                for (int i = 0; i < list.Count; i++)
                {
                    IRow row = this.m_Sheet.CreateRow(this.m_RowNumber);
                    GARNEMEX_Search_PULoginLog log = list[i];
                    // Example: a first day with two records uses rows 1–2 with numbers 1–2 and its
                    // summary on row 3. The next day's first record goes on row 4 with number 3.
                    this.addCell(row, 0, this.m_CellStyle, this.m_iSerialNumber.ToString());
                    this.addCell(row, 1, this.m_CellStyle, log.puID);
                    string puName = log.puID;
                    if (((this.m_ShowLogResult != null) && (this.m_ShowLogResult.currentControl != null)) && (this.m_ShowLogResult.currentControl.puNames != null))
                    {
                        puName = this.m_ShowLogResult.currentControl.puNames.getPuName(log.puID);
                    }
                    this.addCell(row, 2, this.m_CellStyle, puName);
                    this.addCell(row, 3, this.m_CellStyle, log.IP);
                    this.addCell(row, 4, this.m_CellStyle, log.iPort.ToString());
                    this.addCell(row, 5, this.m_CellStyle, log.iApplierId.ToString());
                    this.addCell(row, 6, this.m_CellStyle, log.onlineTime);
                    this.addCell(row, 7, this.m_CellStyle, log.offlineTime);
                    this.addCell(row, 8, this.m_CellStyle, log.duration);
                    this.addCell(row, 9, this.m_CellStyle, log.totalDuration);
                    this.m_RowNumber++;
                    this.m_iSerialNumber++;
                    // Sums the clipped durations for the summary line, which formats the total
                    // with BVSearchLogAdapt.createTime.
                    num += log.iDuration;
                }
                IRow row2 = this.m_Sheet.CreateRow(this.m_RowNumber);
                // A separate left-aligned style keeps the summary text from being centred like the
                // data cells.
                ICellStyle cellStyle = this.m_xlsWorkBook.CreateCellStyle();
                cellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
                cellStyle.VerticalAlignment = VerticalAlignment.Center;
                string text = $"{time.ToShortDateString()}  总上线时长  {BVSearchLogAdapt.createTime(num)}";
                this.addCell(row2, 0, cellStyle, text);
                // Merges columns 0–9 of the summary row so its text spans the ten data columns.
                CellRangeAddress cra = new CellRangeAddress(this.m_RowNumber, this.m_RowNumber, 0, 9);
                this.m_Sheet.AddMergedRegion(cra);
                this.m_RowNumber++;
            }
        }

        /// <summary>
        /// Builds the dialog: a progress bar, a percentage label and a status label in a fixed,
        /// topmost box, with the Load and FormClosed handlers hooked up at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelStatus = new Label();
            this.labelPercent = new Label();
            this.m_progressBar = new ProgressBar();
            base.SuspendLayout();
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new Point(15, 90);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(0x41, 12);
            this.labelStatus.TabIndex = 5;
            this.labelStatus.Text = "导出状态：";
            this.labelPercent.AutoSize = true;
            this.labelPercent.Location = new Point(0x1d2, 0x59);
            this.labelPercent.Name = "labelPercent";
            this.labelPercent.Size = new Size(0x11, 12);
            this.labelPercent.TabIndex = 4;
            this.labelPercent.Text = "0%";
            this.m_progressBar.Location = new Point(0x77, 0x51);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new Size(340, 0x1a);
            this.m_progressBar.TabIndex = 3;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x1f3, 0xbd);
            base.Controls.Add(this.labelStatus);
            base.Controls.Add(this.labelPercent);
            base.Controls.Add(this.m_progressBar);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormPuLoginLogExportStatus";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "设备上下线日志导出中...";
            base.TopMost = true;
            base.FormClosed += new FormClosedEventHandler(this.FormPuLoginLogExportStatus_FormClosed);
            base.Load += new EventHandler(this.FormPuLoginLogExportStatus_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Gives the workbook and row counter a starting state. createSheet builds a new workbook
        /// again on the first response.
        /// </summary>
        private void initializeExcelSheet()
        {
            this.m_xlsWorkBook = new HSSFWorkbook();
            this.m_RowNumber = 0;
        }

        /// <summary>
        /// Only type-3 results are handled. A null result or any other type is ignored.
        /// </summary>
        public void onResponse(LogResult logResult)
        {
            // An empty type-3 result writes a header-only sheet. displayProcess(1, 1) then reports
            // 100% and closes the form, which saves it.
            if (((logResult != null) && (logResult.searchInfo.iType == 3)) && (logResult.searchInfo.iTotalCount <= 0))
            {
                this.createSheet();
                this.displayProcess(1, 1);
            }
            else
            {
                if ((logResult != null) && (logResult.searchInfo.iType == 3))
                {
                    if (this.m_RowNumber == 0)
                    {
                        this.createSheet();
                    }
                    // After the dialog has closed, later pages are neither stored nor followed up.
                    if (!this.m_bFormClosed)
                    {
                        if ((logResult.puLoginLog != null) && (this.m_puLoginLogList != null))
                        {
                            for (int i = 0; i < logResult.puLoginLog.Count; i++)
                            {
                                // Each record is inserted at the front, so the list ends up
                                // reversed: pages [a, b] then [c] give [c, b, a], and rows within
                                // a day follow that order.
                                this.m_puLoginLogList.Insert(0, logResult.puLoginLog[i]);
                            }
                        }
                        // Example: a total of 300 with pages of 128 requests positions 128 and
                        // 256. The last page returns 44, and 256 + 44 = 300 starts the export.
                        int loadedCount = logResult.searchInfo.iPostition + logResult.searchInfo.iCount;
                        if (loadedCount < logResult.searchInfo.iTotalCount)
                        {
                            this.sendSearchCmd(loadedCount);
                        }
                        else
                        {
                            this.exportLogData();
                        }
                        // This call comes after exportLogData, so every row is already in the
                        // workbook when 100% closes the form and FormClosed saves it.
                        this.displayProcess(loadedCount, logResult.searchInfo.iTotalCount);
                    }
                }
            }
        }

        /// <summary>
        /// Called from FormClosed, including when the user closes the dialog before the download
        /// finishes.
        /// </summary>
        private void saveExcel()
        {
            try
            {
                // FileMode.Create makes the file, or empties an existing one, before the workbook
                // is written.
                FileStream file = new FileStream(this.m_strFileName, FileMode.Create);
                this.m_xlsWorkBook.Write(file);
                file.Close();
                string text = MultiLanguage.ConvertString("FormLogExportStatus", "LogExportSuccess", "日志导出成功，已导出");
                // The success or failure message is shown only when the global interface object
                // exists. Otherwise the outcome is not shown.
                if ((this.m_globalParam != null) && (this.m_globalParam.cuToInterface != null))
                {
                    this.m_globalParam.cuToInterface.showMessageBox(new EventRecord(text + this.labelPercent.Text), CuToInterface.SHOW_MSG_TYPE.SHOW);
                }
            }
            catch
            {
                if ((this.m_globalParam != null) && (this.m_globalParam.cuToInterface != null))
                {
                    string str2 = MultiLanguage.ConvertString("FormLogExportStatus", "ExcelFileSaveFailed", "Excel文件保存失败！");
                    this.m_globalParam.cuToInterface.showMessageBox(new EventRecord(str2), CuToInterface.SHOW_MSG_TYPE.SHOW);
                }
            }
        }

        /// <summary>
        /// The request is sent only when the result view, its send delegate and the current
        /// control's last result all exist. The search type is copied from that last result.
        /// </summary>
        private void sendSearchCmd(int position)
        {
            if (((this.m_ShowLogResult != null) && (this.m_ShowLogResult.sendRequire != null)) && ((this.m_ShowLogResult.currentControl != null) && (this.m_ShowLogResult.currentControl.m_LogResult != null)))
            {
                this.m_ShowLogResult.sendRequire((BVSDKAdapter.GARNEMEX_SEARCH_TYPE)this.m_ShowLogResult.currentControl.m_LogResult.searchInfo.iType, position, 0x80);
            }
        }
    }
}
