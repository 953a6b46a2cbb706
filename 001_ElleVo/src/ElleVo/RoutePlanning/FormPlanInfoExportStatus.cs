/*
 * Builds an .xls spreadsheet of route plan entries and writes it to a file stream the caller
 * supplies, while showing a small progress form. The constructor does all of the building in a
 * fixed order: it resets the row counter, creates the sheet, style and header rows, then sorts the
 * plans by name and adds one row for each. m_RowNumber is shared by these steps as the index of
 * the next free row. The route type chooses the layout: BY_DEVICE puts a device line and a blank
 * line above the headers, and BY_ROUTE adds a seventh column for the target ID. Loading sets the
 * bar to 100% and closes the form, and closing writes the workbook to the stream, closes it and
 * reports the outcome.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace ElleVo.RoutePlanning
{
    public partial class FormPlanInfoExportStatus : Form
    {
        /// <summary>
        /// 当前设备的所有规划信息
        /// </summary>
        private List<FormRouteMapRegion.devicePlanParam> m_devicePlanInfoList;
        /// <summary>
        /// 导出文件信息
        /// </summary>
        private FileStream m_File;
        /// <summary>
        /// Workbook, its single sheet and the one centered style that every cell gets; createSheet
        /// sets all three, so it must run before any row is added.
        /// </summary>
        private HSSFWorkbook m_xlsWorkBook;
        private ISheet m_Sheet;
        private ICellStyle m_CellStyle;
        /// <summary>
        /// 当前的行坐标
        /// </summary>
        private int m_RowNumber;
        /// <summary>
        /// When routeType is BY_DEVICE the list must hold at least one entry, because createSheet
        /// reads its first element. The stream stays open here and is only written and closed when
        /// the form closes.
        /// </summary>
        public FormPlanInfoExportStatus(List<FormRouteMapRegion.devicePlanParam> devicePlanInfoList, FileStream file, SelraRix.BVSDKAdapter.ERoutePlanType routeType = SelraRix.BVSDKAdapter.ERoutePlanType.BY_DEVICE)
        {
            InitializeComponent();
            this.m_devicePlanInfoList = devicePlanInfoList;

            // Set before createSheet and exportLogData because both read it to pick the layout.
            this.routeType = routeType;
            this.m_File = file;

            this.initializeExcelSheet();
            this.createSheet();

            this.exportLogData();
        }

        public SelraRix.BVSDKAdapter.ERoutePlanType routeType { get; set; }

        /// <summary>
        /// Orders plans by szName using the culture-aware string.CompareTo; a null name on the
        /// left-hand entry throws.
        /// </summary>
        private  static int list_sort(FormRouteMapRegion.devicePlanParam A, FormRouteMapRegion.devicePlanParam B)
        {
             return A.routePlanParam.szName.CompareTo(B.routePlanParam.szName) ;
        }
        private void exportLogData()
        {
            // Sorts the caller's list in place, so the caller sees the new order as well.
            m_devicePlanInfoList.Sort(list_sort);
            //开始导出数据
            for (int i = 0; i < m_devicePlanInfoList.Count; i++)
            {
                string limitationText = "";
                // Value 0 means no limit, 1 means no leaving, and any other value means no
                // entering.
                if (m_devicePlanInfoList[i].routePlanParam.iActionType == 0)
                    limitationText = SelraRix.MultiLanguage.ConvertString("FormPlanInfoExportStatus", "noLimit", "不限制");
                else if (m_devicePlanInfoList[i].routePlanParam.iActionType == 1)
                    limitationText = SelraRix.MultiLanguage.ConvertString("FormPlanInfoExportStatus", "noLeave", "禁止离开");
                else
                    limitationText = SelraRix.MultiLanguage.ConvertString("FormPlanInfoExportStatus", "noEnter", "禁止驶入");


                IRow row = this.m_Sheet.CreateRow(this.m_RowNumber);
                this.addCell(row, 0, this.m_CellStyle, m_devicePlanInfoList[i].routePlanParam.szName);//名称
                this.addCell(row, 1, this.m_CellStyle, ConvertDataTime(m_devicePlanInfoList[i].routePlanParam.stBeginTime));//开始时间
                this.addCell(row, 2, this.m_CellStyle, ConvertDataTime(m_devicePlanInfoList[i].routePlanParam.stEndTime));//结束时间
                // Only exactly 1 counts as enabled; 0 or any other value shows No.
                this.addCell(row, 3, this.m_CellStyle, (m_devicePlanInfoList[i].routePlanParam.bEnable == 1 ? "Yes" : "No"));//是否使能
                this.addCell(row, 4, this.m_CellStyle, limitationText);//禁止离开/驶入
                this.addCell(row, 5, this.m_CellStyle, m_devicePlanInfoList[i].routeName);//线路
                // This seventh column lines up with the puID header that createSheet adds for this
                // type only.
                if (routeType == SelraRix.BVSDKAdapter.ERoutePlanType.BY_ROUTE)
                {
                    this.addCell(row, 6, this.m_CellStyle, m_devicePlanInfoList[i].routePlanParam.szTargetID);//设备ID
                }

                m_RowNumber++;
 
            }
        }
        private string ConvertDataTime(SelraRix.GARNEMEX_WallTime walltime)
        {
            // The DateTime constructor throws if any field is out of range, such as a month of
            // zero.
            DateTime dt = new DateTime((Int32)walltime.iYear, (Int32)walltime.iMonth, (Int32)walltime.iDay, (Int32)walltime.iHour, (Int32)walltime.iMinute, (Int32)walltime.iSecond);
            // Only the whole-hour part of the standard local offset is added, and daylight saving
            // is ignored. For example, 08:00:00 becomes 16:00:00 at +8, and becomes 13:00:00 at
            // +5:30 because the minutes are dropped.
            dt = dt.AddHours(TimeZoneInfo.Local.BaseUtcOffset.Hours);

            return dt.ToString("yyyy/MM/dd HH:mm:ss");
        }
        // 添加单元格，设置单元格的值
        private void addCell(IRow row, int index, ICellStyle cellStyle, string text)
        {
            ICell cell = row.CreateCell(index);
            cell.CellStyle = cellStyle;
            cell.SetCellValue(text);
        }
        private void createSheet()
        {
            // xls文件时，sheetName长度不能大于31个字母
            this.m_xlsWorkBook = new HSSFWorkbook();
            this.m_Sheet = this.m_xlsWorkBook.CreateSheet("PlanInfo");
            // 添加列
            this.m_CellStyle = this.m_xlsWorkBook.CreateCellStyle();
            this.m_CellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center; // 水平对齐
            this.m_CellStyle.VerticalAlignment = VerticalAlignment.Center; // 垂直对齐

            // The device line uses the target ID and device name of the first plan in the list.
            // This runs before exportLogData sorts, so it is the first entry in the caller's
            // order. The counter then skips one extra row to leave a blank line.
            if (routeType == SelraRix.BVSDKAdapter.ERoutePlanType.BY_DEVICE)
            {//按设备导出显示设备名称
                IRow row = this.m_Sheet.CreateRow(this.m_RowNumber);
                this.addCell(row, 0, this.m_CellStyle, "PuID:");
                this.addCell(row, 1, this.m_CellStyle, m_devicePlanInfoList[0].routePlanParam.szTargetID);
                this.addCell(row, 2, this.m_CellStyle, "PuName:");
                this.addCell(row, 3, this.m_CellStyle, m_devicePlanInfoList[0].szPuName);

                this.m_RowNumber++;
                this.m_RowNumber++;
            }
            // Column header row; the counter moves past it so data starts on the next row.
            IRow row1 = this.m_Sheet.CreateRow(this.m_RowNumber);
            this.m_RowNumber++;
            
            for (int i = 0; i < cellKind.Length; i++)
            {
                // Lookup keys run from cellKind0 to cellKind5, and the matching cellKind entry is
                // passed as the third argument.
                string cellKindText = SelraRix.MultiLanguage.ConvertString("FormPlanInfoExportStatus", "cellKind" + i.ToString(), cellKind[i]);
                this.addCell(row1, i, this.m_CellStyle, cellKindText);
            }
            if (routeType == SelraRix.BVSDKAdapter.ERoutePlanType.BY_ROUTE)
            {//按线路导出显示多一项PUID
                this.m_Sheet.SetColumnWidth(6, 5000);
                this.addCell(row1, 6, this.m_CellStyle, "puID");
            }
          
            // Widths are in 1/256 of a character, so 8000 gives the name column about 31
            // characters and 5000 gives the other columns about 19.
            this.m_Sheet.SetColumnWidth(0, 8000);
            this.m_Sheet.SetColumnWidth(1, 5000);
            this.m_Sheet.SetColumnWidth(2, 5000);
            this.m_Sheet.SetColumnWidth(3, 5000);
            this.m_Sheet.SetColumnWidth(4, 5000);
            this.m_Sheet.SetColumnWidth(5, 5000);
            
        }
        // 初始化excel工作薄
        private void initializeExcelSheet()
        {
            this.m_xlsWorkBook = new HSSFWorkbook();
            // createSheet relies on this zero to start writing at the top of the sheet.
            this.m_RowNumber = 0;
        }

        /// <summary>
        /// Default header texts for the six shared columns, in the order exportLogData fills
        /// columns 0 to 5.
        /// </summary>
        private string[] cellKind = { "规划名称", "开始时间", "结束时间", "是否使能", "禁止离开/驶入", "线路名称" };
        private void FormPlanInfoExportStatus_Load(object sender, EventArgs e)
        {
            ChangeLanguage();

            // The export has already finished in the constructor, so progress goes straight to 100
            // and the form closes as soon as it loads, which starts the save in FormClosed.
            int percent = 100;
            this.progressBar1.Value = percent;
            this.labelPercent.Text = string.Format("{0}%", percent);
            // 导出完成
            if(percent == 100)
            {
                this.Close();
            }
        }
        // 根据选择的语言改变控件内所显示的文字内容
        private void ChangeLanguage()
        {
            SelraRix.MultiLanguage.ReadConvertString(this);
            SelraRix.MultiLanguage.ChangeFont(this);
        }
        private void FormPlanInfoExportStatus_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Writes the whole workbook into the stream given to the constructor, then closes
                // that stream.
                this.m_xlsWorkBook.Write(this.m_File);
                this.m_File.Close();
                // The success text appends labelPercent, which holds 100% by this point.
                SelraRix.CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString("FormLogExportStatus", "LogExportSuccess", "日志导出成功，已导出") + this.labelPercent.Text, MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
            }
            catch
            {
                // Any exception from writing or closing the stream ends up here and is reported to
                // the user without being rethrown.
                MessageBox.Show("Excel文件保存失败！");

                SelraRix.CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString("FormLogExportStatus", "ExcelFileSaveFailed", "Excel文件保存失败！"), MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
            }
        }
    }
}
