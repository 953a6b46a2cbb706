/*
 * Exports the log records of the selected log tab to an .xls workbook written to a stream the
 * caller supplies, fetching the search results page by page while a small dialog shows progress.
 * The constructor requests the first page of 500. Each page that reaches onResponse is written as
 * rows by exportLogData, which advances the shared row counter m_RowNumber, and the next request
 * starts where that page ended. When the written count reaches the reported total, the progress
 * display closes the form, and the FormClosed handler writes the workbook and closes the stream.
 * Closing the dialog early therefore saves the rows written so far.
 */
namespace ElleVo
{
    using NPOI.HSSF.UserModel;
    using NPOI.SS.UserModel;
    using NPOI.XSSF.UserModel;
    using SelraRix;
    using static SelraRix.Event;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using static SelraRix.BVSearchLogAdapt;

    public class FormLogExportStatus : Form
    {
        /// <summary>
        /// Source of the search requests, the selected tab name, the grid column headers and the
        /// name lookups used for the exported cells.
        /// </summary>
        private ShowLogQurryResult m_ShowLogResult;
        private ProgressBar progressBar1;
        private Label labelPercent;
        private Label labelStatus;
        private const int m_Count = 500;
        /// <summary>
        /// Output stream handed in by the caller; saveExcel writes the workbook to it and then
        /// closes it.
        /// </summary>
        private FileStream m_File;
        /// <summary>
        /// Set by the FormClosed handler; once true, onResponse ignores later pages and requests no
        /// more.
        /// </summary>
        private bool m_bFormClosed;
        private HSSFWorkbook m_xlsWorkBook;
        private ISheet m_Sheet;
        private ICellStyle m_CellStyle;
        /// <summary>
        /// Next sheet row to create. The header takes row 0, so while data is written this equals
        /// the 1-based index of the current record.
        /// </summary>
        private int m_RowNumber;
        private IContainer components;

        /// <summary>
        /// The first search request goes out before the constructor returns, so results can reach
        /// onResponse as soon as the caller's request path delivers them.
        /// </summary>
        public FormLogExportStatus(ShowLogQurryResult showLogResult, FileStream file)
        {
            this.InitializeComponent();
            this.m_ShowLogResult = showLogResult;
            this.m_File = file;
            this.m_bFormClosed = false;
            this.initializeExcelSheet();
            this.sendSearchCmd(0);
        }

        /// <summary>
        /// Each data cell is stored as text in the shared centred style, so numbers such as ports
        /// and ids are converted with ToString before they get here.
        /// </summary>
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
        /// Replaces the workbook made by initializeExcelSheet. It writes one header row from the
        /// grid's column titles and advances m_RowNumber so that data starts on row 1.
        /// </summary>
        private void createSheet()
        {
            this.m_xlsWorkBook = new HSSFWorkbook();
            this.m_Sheet = this.m_xlsWorkBook.CreateSheet(this.m_ShowLogResult.MyTabControl.SelectedTab.Text);
            this.m_CellStyle = this.m_xlsWorkBook.CreateCellStyle();
            this.m_CellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            this.m_CellStyle.VerticalAlignment = VerticalAlignment.Center;
            IRow row = this.m_Sheet.CreateRow(this.m_RowNumber);
            this.m_RowNumber++;
            for (int i = 0; i < this.m_ShowLogResult.currentControl.m_DataGridView.ColumnCount; i++)
            {
                ICell cell = row.CreateCell(i);
                cell.CellStyle = this.m_CellStyle;
                cell.SetCellValue(this.m_ShowLogResult.currentControl.m_DataGridView.Columns[i].HeaderText);
                // Column width is in 1/256 of a character. A 4-character header gives 4 * 6 * 256
                // = 6144, about 24 characters wide.
                this.m_Sheet.SetColumnWidth(i, this.m_ShowLogResult.currentControl.m_DataGridView.Columns[i].HeaderText.Length * 6 * 256);

            }
        }

        /// <summary>
        /// Callers pass the number of records written so far and the reported total. The
        /// empty-result path passes (1, 1) so that it never divides by zero. Reaching 100 closes
        /// the form, which triggers the save.
        /// </summary>
        private void displayProcess(int rowNumber, int totalCount)
        {
            // Percentage rounded down: 250 of 1000 gives 25, and only the last record gives 100.
            int num = Convert.ToInt32(Math.Floor((double) ((((double) rowNumber) / ((double) totalCount)) * 100.0)));
            this.progressBar1.Value = num;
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
        /// The search type chooses which result list is read and which column layout is written. A
        /// type other than 3, 2, 4 or 5, or a null result, writes nothing.
        /// </summary>
        private void exportLogData(LogResult logResult)
        {
            if (logResult != null)
            {
                if (logResult.searchInfo.iType == 3)
                {
                    for (int i = 0; i < logResult.puLoginLog.Count; i++)
                    {
                        IRow row = this.m_Sheet.CreateRow(this.m_RowNumber);
                        GARNEMEX_Search_PULoginLog log = logResult.puLoginLog[i];
                        // Column 0 holds a running record number: 1 for the first data row,
                        // carried on across pages because m_RowNumber is never reset.
                        this.addCell(row, 0, this.m_CellStyle, this.m_RowNumber.ToString());
                        this.addCell(row, 1, this.m_CellStyle, log.puID);
                        this.addCell(row, 2, this.m_CellStyle, this.m_ShowLogResult.currentControl.puNames.getPuName(log.puID));
                        this.addCell(row, 3, this.m_CellStyle, log.IP);
                        this.addCell(row, 4, this.m_CellStyle, log.iPort.ToString());
                        this.addCell(row, 5, this.m_CellStyle, log.iApplierId.ToString());
                        this.addCell(row, 6, this.m_CellStyle, log.onlineTime);
                        this.addCell(row, 7, this.m_CellStyle, log.offlineTime);
                        this.addCell(row, 8, this.m_CellStyle, log.duration);
                        this.addCell(row, 9, this.m_CellStyle, log.totalDuration);
                        // Progress is taken before the increment, so m_RowNumber is the count
                        // written including this record. With a total of 1000, the 1000th record
                        // gives 100 and closes the form.
                        this.displayProcess(this.m_RowNumber, logResult.searchInfo.iTotalCount);
                        this.m_RowNumber++;
                    }
                }
                else if (logResult.searchInfo.iType == 2)
                {
                    for (int i = 0; i < logResult.cuLoginLog.Count; i++)
                    {
                        IRow row = this.m_Sheet.CreateRow(this.m_RowNumber);
                        GARNEMEX_Search_CULoginLog log = logResult.cuLoginLog[i];
                        this.addCell(row, 0, this.m_CellStyle, this.m_RowNumber.ToString());
                        this.addCell(row, 1, this.m_CellStyle, log.cuID);
                        this.addCell(row, 2, this.m_CellStyle, this.m_ShowLogResult.currentControl.getUserCombinationName(log.userName));
                        this.addCell(row, 3, this.m_CellStyle, log.iP);
                        this.addCell(row, 4, this.m_CellStyle, log.iPort.ToString());
                        this.addCell(row, 5, this.m_CellStyle, log.iApplierId.ToString());
                        this.addCell(row, 6, this.m_CellStyle, log.onlineTime);
                        this.addCell(row, 7, this.m_CellStyle, log.offlineTime);
                        this.addCell(row, 8, this.m_CellStyle, log.duration);
                        this.addCell(row, 9, this.m_CellStyle, log.totalDuration);
                        this.displayProcess(this.m_RowNumber, logResult.searchInfo.iTotalCount);
                        this.m_RowNumber++;
                    }
                }
                else if (logResult.searchInfo.iType == 4)
                {
                    for (int i = 0; i < logResult.operateLog.Count; i++)
                    {
                        IRow row = this.m_Sheet.CreateRow(this.m_RowNumber);
                        GARNEMEX_Search_OperateLog log = logResult.operateLog[i];
                        this.addCell(row, 0, this.m_CellStyle, this.m_RowNumber.ToString());
                        this.addCell(row, 1, this.m_CellStyle, log.method);
                        this.addCell(row, 2, this.m_CellStyle, log.subMethod);
                        this.addCell(row, 3, this.m_CellStyle, log.sourseID);
                        this.addCell(row, 4, this.m_CellStyle, this.m_ShowLogResult.currentControl.getUserCombinationName(log.userName));
                        this.addCell(row, 5, this.m_CellStyle, log.iApplierId.ToString());
                        this.addCell(row, 6, this.m_CellStyle, log.targetID);
                        this.addCell(row, 7, this.m_CellStyle, log.targetIndex);
                        this.addCell(row, 8, this.m_CellStyle, log.operateTime);
                        this.addCell(row, 9, this.m_CellStyle, log.result);
                        this.addCell(row, 10, this.m_CellStyle, log.description);
                        this.displayProcess(this.m_RowNumber, logResult.searchInfo.iTotalCount);
                        this.m_RowNumber++;
                    }
                }
                else if (logResult.searchInfo.iType == 5)
                {
                    for (int i = 0; i < logResult.dialogLog.Count; i++)
                    {
                        IRow row = this.m_Sheet.CreateRow(this.m_RowNumber);
                        GARNEMEX_Search_DialogLog log = logResult.dialogLog[i];
                        this.addCell(row, 0, this.m_CellStyle, this.m_RowNumber.ToString());
                        this.addCell(row, 1, this.m_CellStyle, this.m_ShowLogResult.currentControl.puNames.getPuName(log.puID));
                        this.addCell(row, 2, this.m_CellStyle, log.channelIndex);
                        this.addCell(row, 3, this.m_CellStyle, log.mediaDir);
                        this.addCell(row, 4, this.m_CellStyle, log.sourceID);
                        this.addCell(row, 5, this.m_CellStyle, this.m_ShowLogResult.currentControl.getUserCombinationName(log.userName));
                        this.addCell(row, 6, this.m_CellStyle, log.iApplierId.ToString());
                        this.addCell(row, 7, this.m_CellStyle, log.openTime);
                        this.addCell(row, 8, this.m_CellStyle, log.closeTime);
                        this.addCell(row, 9, this.m_CellStyle, log.duration);
                        this.addCell(row, 10, this.m_CellStyle, log.cuPUDuration);
                        this.displayProcess(this.m_RowNumber, logResult.searchInfo.iTotalCount);
                        this.m_RowNumber++;
                    }
                }
            }
        }

        /// <summary>
        /// Runs however the dialog closes, whether at 100% or by the user, so a partial export is
        /// saved too.
        /// </summary>
        private void FormLogExportStatus_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.m_bFormClosed = true;
            this.saveExcel();
        }

        private void FormLogExportStatus_Load(object sender, EventArgs e)
        {
            this.changeLanguage();
        }

        /// <summary>
        /// Builds the dialog: a progress bar, a percentage label and a status label in a fixed,
        /// topmost box, with the Load and FormClosed handlers hooked up at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar1 = new ProgressBar();
            this.labelPercent = new Label();
            this.labelStatus = new Label();
            base.SuspendLayout();
            this.progressBar1.Location = new Point(0x6f, 0x47);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(340, 0x1a);
            this.progressBar1.TabIndex = 0;
            this.labelPercent.AutoSize = true;
            this.labelPercent.Location = new Point(0x1ca, 82);
            this.labelPercent.Name = "labelPercent";
            this.labelPercent.Size = new Size(0x11, 12);
            this.labelPercent.TabIndex = 1;
            this.labelPercent.Text = "0%";
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new Point(7, 82);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(0x41, 12);
            this.labelStatus.TabIndex = 2;
            this.labelStatus.Text = "导出状态：";
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x1f3, 0xbd);
            base.Controls.Add(this.labelStatus);
            base.Controls.Add(this.labelPercent);
            base.Controls.Add(this.progressBar1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormLogExportStatus";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "日志导出中...";
            base.TopMost = true;
            base.FormClosed += new FormClosedEventHandler(this.FormLogExportStatus_FormClosed);
            base.Load += new EventHandler(this.FormLogExportStatus_Load);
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
        /// Handles one page of search results. The header is created on the first page (m_RowNumber
        /// still 0), the rows are written, and the next page is requested until the total is
        /// covered.
        /// </summary>
        public void onResponse(LogResult logResult)
        {
            // An empty result still produces a file: a header-only sheet, then displayProcess(1,
            // 1) reports 100%, which closes the form and saves.
            if (logResult.searchInfo.iTotalCount <= 0)
            {
                this.createSheet();
                this.displayProcess(1, 1);
            }
            else
            {
                if (this.m_RowNumber == 0)
                {
                    this.createSheet();
                }
                if (!this.m_bFormClosed)
                {
                    this.exportLogData(logResult);
                    // Paging example: a total of 1200 with pages of 500 requests positions 500 and
                    // then 1000. The page at 1000 returns 200, and 1000 + 200 is not below 1200,
                    // so requests stop.
                    if ((logResult.searchInfo.iPostition + logResult.searchInfo.iCount) < logResult.searchInfo.iTotalCount)
                    {
                        this.sendSearchCmd(logResult.searchInfo.iPostition + logResult.searchInfo.iCount);
                    }
                }
            }
        }

        /// <summary>
        /// Called from FormClosed. The current percentage text is appended to the success message,
        /// so an early close reports how much was exported.
        /// </summary>
        private void saveExcel()
        {
            try
            {
                // Any exception from writing or closing the stream goes to the catch, which
                // reports the failure instead of rethrowing.
                this.m_xlsWorkBook.Write(this.m_File);
                this.m_File.Close();
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("FormLogExportStatus", "LogExportSuccess", "日志导出成功，已导出") + this.labelPercent.Text, MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
            }
            catch
            {
                MessageBox.Show("Excel文件保存失败！");
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("FormLogExportStatus", "ExcelFileSaveFailed", "Excel文件保存失败！"), MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
            }
        }

        private void sendSearchCmd(int position)
        {
           // The search type is taken from the current control's last result, so every page asks
           // for the same log type. Each request asks for 500 records from the given position.
           this.m_ShowLogResult.sendRequire((BVSDKAdapter.GARNEMEX_SEARCH_TYPE)this.m_ShowLogResult.currentControl.m_LogResult.searchInfo.iType, position, 500);
        }
    }
}
