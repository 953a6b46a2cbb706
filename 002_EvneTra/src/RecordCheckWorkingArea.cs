/*
 * Shows record search results in a paged grid and acts on the chosen row's file: open, download,
 * pause, delete, open its folder, or export the grid. Local results arrive as LocalFileRecord
 * lists through refreshLocalDataSheet and are paged from m_records. Device and platform results
 * pass through the nested RecordCache, which keeps fetched slices and hands one page, through the
 * static m_showRecords callback set in the constructor, to showRecords for conversion and drawing.
 * Device-group results are appended in bulk by showSearchRecordFilesByPUGroup without paging. The
 * paging buttons and size labels change m_currentPage and m_itemsPerPage, clear the grid, then
 * redraw through showPage; both paged drawing methods return early when the grid already holds a
 * full page, so the clear must come first.
 */
using SelraRix;
using static SelraRix.BVSearchLogAdapt;
using EvneTra.RecordCheck;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace EvneTra
{
    /// <summary>
    /// 记录查询区域，用于显示查询得到的记录的列表。
    /// </summary>
    public class RecordCheckWorkingArea : UserControl
    {
        #region "私有成员变量"

        // 全局数据
        private MonitorGlobalParam m_globalParam;                              
        // 当前记录类型
        private RecordType m_currentType;
        
        /// <summary>
        /// 用来保存本地录像查询结果
        /// </summary>
        private ArrayList m_recordsBackup;
        /// <summary>
        /// 当前从Dataset得到的查询结果
        /// </summary>        
        private ArrayList m_records;
        /// <summary>
        /// 当前页号
        /// </summary>
        private int m_currentPage = 1;
        /// <summary>
        /// 缓存
        /// </summary>
        private RecordCache m_RecordCache = new RecordCache();
        /// <summary>
        /// 每页大小
        /// </summary>
        private int m_itemsPerPage = 20;
        /// <summary>
        /// Records of m_records whose type is ticked in the search panel, rebuilt by
        /// setCountPageView; column-header sorting sorts and draws this list, not m_records.
        /// </summary>
        ArrayList m_recordList = new ArrayList();       //筛选的文件结果集
        /// <summary>
        /// Sort direction toggle: true means the next header click sorts with direction 1 and then
        /// flips it to false; data_Sort_CompareHandle also reads it while a sort runs.
        /// </summary>
        bool flag = true;                               //对设备路径进行排序的参数
        /// <summary>
        /// Column positions in dataGridViewRecord; they must match the order of Columns.AddRange in
        /// InitializeComponent (num, puId, channelNo, reason, beginTime, endTime, fileType,
        /// fileSize, downloadPercent, fileName, filePath, description1, description2), so column 1
        /// is the device id.
        /// </summary>
        private const int PUID_INDEX = 1;               
        private const int RECORD_BEGIN_TIME_COLUMN_INDEX = 4;
        private const int TOTAL_FILE_SIZE = 7;
        /// <summary>
        /// Column 8 holds the download percent as a boxed float in every row this class writes;
        /// getRowDownPercent unboxes it as float, so any other value type would make that cast
        /// throw.
        /// </summary>
        private const int DOWNDLOAD_PERCENT_INDEX = 8;
        /// <summary>
        /// Column 10 holds the record's path as searched; local actions open it directly, remote
        /// actions map it to a local copy with getLocalStoragePath.
        /// </summary>
        private const int FILE_PATH_COLUMN_INDEX = 10;
        /// <summary>
        /// Search panel that supplies the type filter bits, download state and local path mapping;
        /// each show or refresh entry point sets it, so one of those must run before any menu or
        /// double-click handler uses it.
        /// </summary>
        private RecordCheckControl m_recordLeftCtrl;
        // 当前选中行的索引
        private int m_currentRowIndex;
        /// <summary>
        /// Per-type counts refreshed by setCountFilterType and setCountPageView; a type is only
        /// counted while it is ticked in the search panel.
        /// </summary>
        int gpsCount = 0;
        int videoCount = 0;
        int figureCount = 0;
        int audioCount = 0;
        int logCount = 0;
        /// <summary>
        /// Running serial number for device-group rows; refreshDataSheetByPUGroup keeps counting
        /// across batches until clearRecords sets it back to 0.
        /// </summary>
        private int m_DataSheetItemIndex = 0;
        
        #endregion
        /// <summary>
        /// 刷新本地录像查询界面
        /// </summary>
        /// <param name="recordLeftCtrl"></param>
        /// <param name="records"></param>
        public void refreshLocalDataSheet(RecordCheckControl recordLeftCtrl, ArrayList records, bool append)
        {
            m_recordLeftCtrl = recordLeftCtrl;
            // Local mode makes paging use m_records.Count and keeps refreshDataSheet from scanning
            // the save folder for a download percent.
            m_currentType = RecordType.Local;
            // m_records is rebuilt from this batch, or keeps the earlier batches when append is true.
            if (!append)
            {
                // A fresh list is built instead of clearing the old one: showPage passes m_records
                // itself as records, so the old list is still enumerated below while the new one
                // fills.
                m_records = new ArrayList();
                m_records.Clear();
            }
            foreach (RecordCheckControl.LocalFileRecord record in records)
            {
                m_records.Add(record);
            }
            // Only this batch is drawn; with append the grid keeps its rows and the serial numbers
            // continue from them.
            refreshDataSheet(records, append, m_currentType);
            // Every row now in the grid gets the local menu; rows added later need another call.
            setRecordContextMenuStrip(contextMenuStripLocal);
        }

        /// <summary>
        /// Gives each row currently in the grid the menu; rows added afterwards have none until
        /// this runs again, and CellMouseUp shows a row's menu on right-click only when it has one.
        /// </summary>
        private void setRecordContextMenuStrip(ContextMenuStrip strip)
        {
            foreach (DataGridViewRow row in dataGridViewRecord.Rows)
            {
                row.ContextMenuStrip = strip;
            }
        }

        public RecordCheckWorkingArea(MonitorGlobalParam globalParam)
        {
            // RecordCache.m_showRecords is static, so the most recently constructed area receives
            // every page any cache shows.
            m_globalParam = globalParam;
            InitializeComponent();
            // The tooltip repeats the label text; every later label update resets the tooltip the
            // same way.
            toolTip.SetToolTip(label_TotalPage, label_TotalPage.Text);
            // 设置数据缓存回调函数
            RecordCache.m_showRecords = this.showRecords;
        }

        /// <summary>
        /// 显示本地查询结果
        /// </summary>
        /// <param name="records">ArrayList</param>
        /// <param name="append">ture已有的数据后面追加新内容，false替换数据</param>
        /// <param name="type">要刷新的数据类型</param>
        private void refreshDataSheet(ArrayList records, bool append, RecordType type)
        {
            // k counts valid records consumed so far and becomes each row's serial number; with
            // append it starts from the rows already in the grid.
            int k = 0;
            // Ceiling division over all local records, not only this batch. Example: 45 records at
            // 20 per page give 2 + 1 = 3 pages; 0 records give 0, which is raised to 1 below.
            int totalPage = this.m_records.Count / m_itemsPerPage + (this.m_records.Count % m_itemsPerPage == 0 ? 0 : 1);
            if (totalPage == 0)
            {
                totalPage = 1;
            }
            label_TotalPage.Text = MultiLanguage.ConvertString("RecordCheckWorkingArea", "TotalPage", "总页数") + ":" + totalPage;
            toolTip.SetToolTip(label_TotalPage, label_TotalPage.Text);
            // NumericUpDown throws when Value is below its Minimum of 1, so m_currentPage must
            // stay 1-based.
            numericUpDown_CurrentPage.Value = this.m_currentPage;
            // 若最后一页不为满，需要挪到非最后一页中
            if (dataGridViewRecord.Rows.Count >= m_itemsPerPage)
            {
                // Callers that redraw a page clear the grid first; without that this returns and
                // the old page stays on screen.
                return;
            }
            if (!append)
            {
                dataGridViewRecord.Rows.Clear();
            }
            else
            {
                k = dataGridViewRecord.Rows.Count;
            }

            #region 序号
            // Serial numbers are zero-padded to the digit count of this batch's size. Example: 150
            // records give the format "000", so record 7 shows as 007.
            String size = records.Count.ToString();
            int iSize = size.Length;
            String formatString = "";
            for (int i = 0; i < iSize; i++)
            {
                formatString += "0";
            }
            #endregion
            
            foreach (RecordCheckControl.LocalFileRecord record in records)
            {
                // k counts only the rows of valid records, shown or of an earlier page; filtered rows and
                // rows with bad dates do not advance it. The loop stops once k reaches
                // m_itemsPerPage * m_currentPage.
                if (k >= m_itemsPerPage * m_currentPage)
                {
                    return;
                }
                string type1 = "";
                string endTime = "";
                string startTime = "";
                // 设置记录起始时间   
                if (record.beginTime.Year != 1970)
                {
                    startTime = record.beginTime.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    // A begin year of 1970 is treated as no valid start time and gets a fixed text
                    // instead.
                    startTime = "无效时间";
                }
                // Each case sets the type label and skips the record when a nonzero FilterFileType
                // lacks that type's bit; FilterFileType 0 shows every type. Figures keep an empty
                // end time; the other types show the full end time, or only the clock time when
                // its year is 1970. A type with no case keeps an empty label and is still drawn.
                switch (record.fileType)
                {
                    #region 图片文件
                    case RecordCheckControl.FileType.FIGURE:  // 图片文件
                        type1 = MultiLanguage.ConvertString("RecordCheckWorkingArea", "FILE_TYPE_IMG", "截图文件");
                        // 文件类型过滤
                        if (m_recordLeftCtrl.FilterFileType != 0)
                        {
                            if ((m_recordLeftCtrl.FilterFileType & RecordCheckControl.BColumnFilter_fileType_image) != RecordCheckControl.BColumnFilter_fileType_image)
                            {
                                continue;
                            }
                        }                        
                        break;
                    #endregion
                    #region 视频文件
                    case RecordCheckControl.FileType.VIDEO:  // 视频文件
                        type1 = MultiLanguage.ConvertString("RecordCheckWorkingArea", "FILE_TYPE_VIDEO", "视频文件");
                        // 文件类型过滤
                        if (m_recordLeftCtrl.FilterFileType != 0)
                        {
                            if ((m_recordLeftCtrl.FilterFileType & RecordCheckControl.BColumnFilter_fileType_video) != RecordCheckControl.BColumnFilter_fileType_video)
                            {
                                continue;
                            }
                        }
                        if (record.endTime.Year != 1970)
                        {
                            endTime = record.endTime.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        else
                        {
                            endTime = record.endTime.ToString("HH:mm:ss");
                        }
                        break;
                    #endregion
                    #region GPS文件
                    case RecordCheckControl.FileType.GPS:  // GPS文件
                        type1 = MultiLanguage.ConvertString("RecordCheckWorkingArea", "FILE_TYPE_GPS", "GPS文件");
                        // 文件类型过滤
                        if (m_recordLeftCtrl.FilterFileType != 0)
                        {
                            if ((m_recordLeftCtrl.FilterFileType & RecordCheckControl.BColumnFilter_fileType_GPS) != RecordCheckControl.BColumnFilter_fileType_GPS)
                            {
                                continue;
                            }
                        }
                        if (record.endTime.Year != 1970)
                        {
                            endTime = record.endTime.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        else
                        {
                            endTime = record.endTime.ToString("HH:mm:ss");
                        }
                        break;
                    #endregion
                    #region 音频文件
                    case RecordCheckControl.FileType.AUDIO:  // 音频文件
                        type1 = MultiLanguage.ConvertString("RecordCheckWorkingArea", "FILE_TYPE_AUDIO", "音频文件");
                        // 文件类型过滤
                        if (m_recordLeftCtrl.FilterFileType != 0)
                        {
                            if ((m_recordLeftCtrl.FilterFileType & RecordCheckControl.BColumnFilter_fileType_VOICE) != RecordCheckControl.BColumnFilter_fileType_VOICE)
                            {
                                continue;
                            }
                        }
                        if (record.endTime.Year != 1970)
                        {
                            endTime = record.endTime.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        else
                        {
                            endTime = record.endTime.ToString("HH:mm:ss");
                        }
                        break;
                    #endregion
                    #region 日志文件
                    case RecordCheckControl.FileType.LOG:  // 日志文件
                        type1 = MultiLanguage.ConvertString("RecordCheckWorkingArea", "FILE_TYPE_LOG", "日志文件");
                        // 文件类型过滤
                        if (m_recordLeftCtrl.FilterFileType != 0)
                        {
                            if ((m_recordLeftCtrl.FilterFileType & RecordCheckControl.BColumnFilter_fileType_log) != RecordCheckControl.BColumnFilter_fileType_log)
                            {
                                continue;
                            }
                        }
                        if (record.endTime.Year != 1970)
                        {
                            endTime = record.endTime.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        else
                        {
                            endTime = record.endTime.ToString("HH:mm:ss");
                        }
                        break;
                    #endregion
                }
                // Date check on the begin time; a record that fails it is neither drawn nor
                // counted in k, so it shifts no page boundary.
                if (record.beginTime.Year >= 1970
                    && record.beginTime.Month >= 1 && record.beginTime.Month <= 12
                    && record.beginTime.Day >= 1 && record.beginTime.Day <= 31)
                {
                    // Records before the current page are only counted. Example: page 3 at 20 per
                    // page skips the first 40 valid records, then adds rows until k reaches 60.
                    if (k < m_itemsPerPage * (m_currentPage - 1))
                    {
                        k++;
                        continue;
                    }
                    string fileName = BVSDKAdapter.ParsePathGetFileName(record.filePath, -1);
                    int channelNo = 0;

                    // 通道号解析
                    // 设备ID_通道号_日期_时间...
                    // 无效设备： NRU_NRU_0_9999999999999_0_1-1_1.jpg
                    int beginPost = 0;
                    // A PU prefix makes the device id span two segments. Example:
                    // "PU_0007_03_x.jpg" gives devId "PU_0007", then the segment between the next
                    // underscores, "03", gives channel 3.
                    int endPost = fileName.IndexOf('_');
                    if (fileName.Substring(beginPost, endPost).Equals("PU", StringComparison.CurrentCultureIgnoreCase))
                    {
                        endPost = fileName.IndexOf('_', endPost + 1);
                    }
                    string devId = fileName.Substring(beginPost, endPost);
                    beginPost = endPost + 1;
                    endPost = fileName.IndexOf('_', beginPost);
                    // A channel segment that is not a number becomes -1 and is shown as X.
                    if (!int.TryParse(fileName.Substring(beginPost, endPost - beginPost), out channelNo))
                    {
                        channelNo = -1;
                    }
                    // The only caller sets m_currentType to Local before this runs, so the scan
                    // below is skipped and the progress column shows 100 for every local row.
                    float percent = 1f;
                    // 有些记录文件可能已被还原路径，远程存储路径设置成与本地一致
                    if (m_currentType == RecordType.Remote || m_currentType == RecordType.Device)
                    {
                        percent = scanRemoteSaveFolderPercent(record.filePath, record.FileSize, type);
                    }
                    float downLoadPercent = (float)Math.Round((double)(percent * 100), 2);
                    float size2 = (float)Math.Round((double)record.FileSize, 2);// 保留两位小数
                    // Two-digit channel text, e.g. 3 becomes "03"; the same text is used below to
                    // strip the prefix from the shown file name.
                    String strChannel = channelNo.ToString("00");
                    if (channelNo == -1)
                        strChannel = "X";
                    string reason = record.reason;
                    // Only this exact stored reason is translated; any other reason is shown as
                    // stored.
                    if (reason.Equals("用户操作"))
                    {
                        reason = MultiLanguage.ConvertString("RecordCheckWorkingArea", "RECORD_REASON_USER OPERATION", "用户操作");
                    }
                    // Eleven values fill columns 0 to 10, leaving both description columns empty
                    // for local rows. The name column drops the "devId_channel_" prefix. Example:
                    // "D01_02_20240101.mkv" shows "20240101.mkv", but "D01_2_20240101.mkv" keeps
                    // its full name because the prefix built from "02" does not match.
                    object[] rowValues = new object[] {
                        (k + 1).ToString(formatString),
                        devId,
                        strChannel,      
                        reason,           
                        startTime,      
                        endTime,      
                        type1,
                        size2,       
                        downLoadPercent,
                        fileName.Replace(devId + "_" + strChannel + "_", ""), 
                        record.filePath
                    };
                    int rowIndex = dataGridViewRecord.Rows.Add(rowValues);
                    // The Tag keeps the record so actions on the selected row can read its size
                    // back.
                    dataGridViewRecord.Rows[rowIndex].Tag = record;
                    k++;
                }
            }
        }

        /// <summary>
        /// 重置当前页号
        /// 供先查询旧条件的结果,然后查询新条件的结果时进行重置，以免引起错误
        /// </summary>
        public void resetPageNumber()
        {
            // Puts paging back to page 1 and the label to one page before a new query fills the
            // grid; the grid and lists are left as they are.
            m_currentPage = 1;
            label_TotalPage.Text = MultiLanguage.ConvertString("RecordCheckWorkingArea", "TotalPage", "总页数") + ":1";
            toolTip.SetToolTip(label_TotalPage, label_TotalPage.Text);
            numericUpDown_CurrentPage.Value = this.m_currentPage;
        }

        /// <summary>
        /// Recounts m_records per type, counting only types ticked in the search panel; unlike
        /// setCountPageView it leaves m_recordList and the page label alone.
        /// </summary>
        private void setCountFilterType()
        {
            if (m_globalParam == null || m_globalParam.recordCheck == null) return;
            if (m_records == null) return;
            gpsCount = 0;
            videoCount = 0;
            figureCount = 0;
            audioCount = 0;
            logCount = 0;
            for (int i = 0; i < m_records.Count; i++)
			{
                RecordCheckControl.LocalFileRecord recordTemp = (RecordCheckControl.LocalFileRecord)m_records[i];
                if (m_globalParam.recordCheck.getCheckGPS())
                {
                    if (recordTemp.fileType == RecordCheckControl.FileType.GPS)
                    {
                        gpsCount++;
                    }
                }
                if (m_globalParam.recordCheck.getCheckVideo())
                {
                    if (recordTemp.fileType == RecordCheckControl.FileType.VIDEO)
                    {
                        videoCount++;
                    }
                }
                if (m_globalParam.recordCheck.getCheckFigure())
                {
                    if (recordTemp.fileType == RecordCheckControl.FileType.FIGURE)
                    {
                        figureCount++;
                    }
                }
                if (m_globalParam.recordCheck.getCheckAudio())
                {
                    if (recordTemp.fileType == RecordCheckControl.FileType.AUDIO)
                    {
                        audioCount++;
                    }
                }
                if (m_globalParam.recordCheck.getCheckLog())
                {
                    if (recordTemp.fileType == RecordCheckControl.FileType.LOG)
                    {
                        logCount++;
                    }
                }
			}          
        }

        /// <summary>
        /// A local list counts its own records; remote results hold one page at a time, so they use
        /// the server-side total in m_RecordCache.iTotal. Example: iTotal 101 at 50 per page gives 3
        /// pages.
        /// </summary>
        private int setCountPage()
        {
            // Returns 0 without touching the labels when the search panel is missing; otherwise
            // the result is at least 1.
            if (m_globalParam.recordCheck == null)
                return 0;
            int total = m_currentType == RecordType.Local ? m_records.Count : m_RecordCache.iTotal;
            int totalPage = total / this.m_itemsPerPage + (total % this.m_itemsPerPage == 0 ? 0 : 1);
            if (totalPage == 0)
            {
                totalPage = 1;
            }
            // A page past the end is clamped. Example: on page 4 when the list now has 3 pages,
            // both m_currentPage and the spin box become 3.
            if (m_currentPage > totalPage)// 修复最后一页排序后不会自动向上一页的问题
            {
                m_currentPage = totalPage;
                if (numericUpDown_CurrentPage != null)
                {
                    numericUpDown_CurrentPage.Value = this.m_currentPage;
                }
            }
            label_TotalPage.Text = MultiLanguage.ConvertString("RecordCheckWorkingArea", "TotalPage", "总页数") + ":" + totalPage;
            toolTip.SetToolTip(label_TotalPage, label_TotalPage.Text);
            return totalPage;
        }

        /// <summary>
        /// 刷新本地录像的界面
        /// </summary>
        /// <param name="records">distraction中过滤出来的数据</param>
        private void refreshDataSheet(ArrayList records)
        {
            // This overload serves cache pages, time filters and sorted lists: it recomputes the
            // page count for the current mode, then draws from records.
            setCountPage();
            numericUpDown_CurrentPage.Value = this.m_currentPage;
            // 若最后一页不为满，需要挪到非最后一页中
            if (dataGridViewRecord.Rows.Count >= m_itemsPerPage)
            {
                return;
            }
            // The grid is always cleared here, so this overload replaces rows and never appends.
            dataGridViewRecord.Rows.Clear();

            int i = 0;
            #region 序号
            String size = records.Count.ToString();
            int iSize = size.Length;
            String formatString = "";
            for (int j = 0; j < iSize; j++)
            {
                formatString += "0";
            }
            #endregion
            
            // Rows are taken from the start of records up to m_itemsPerPage * m_currentPage. A
            // cache page holds only that page's records, so the record count ends the loop first.
            for (; i < records.Count && i < m_itemsPerPage * m_currentPage; i++)
            {
                RecordCheckControl.LocalFileRecord record = (RecordCheckControl.LocalFileRecord)records[i];
                string type = "";
                string startTime = "";
                string endTime = "";
                // 设置记录起始时间
                if (record.beginTime.Year != 1970)
                {
                    startTime = record.beginTime.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    startTime = "无效时间";
                }
                // Same type labels, filter bits and end-time rule as the local overload; a skipped
                // record leaves a gap in numbering because the serial comes from i. Example: if
                // the second record is filtered out, rows show 1 and 3.
                switch (record.fileType)
                {
                    #region 图片文件
                    case RecordCheckControl.FileType.FIGURE:  // 图片文件
                        type = MultiLanguage.ConvertString("RecordCheckWorkingArea", "FILE_TYPE_IMG", "截图文件");
                        // 文件类型过滤
                        if (m_recordLeftCtrl.FilterFileType != 0)
                        {
                            if ((m_recordLeftCtrl.FilterFileType & RecordCheckControl.BColumnFilter_fileType_image) != RecordCheckControl.BColumnFilter_fileType_image)
                            {
                                continue;
                            }
                        }
                        break;
                    #endregion
                    #region 视频文件
                    case RecordCheckControl.FileType.VIDEO:  // 视频文件
                        type = MultiLanguage.ConvertString("RecordCheckWorkingArea", "FILE_TYPE_VIDEO", "视频文件");
                        // 文件类型过滤
                        if (m_recordLeftCtrl.FilterFileType != 0)
                        {
                            if ((m_recordLeftCtrl.FilterFileType & RecordCheckControl.BColumnFilter_fileType_video) != RecordCheckControl.BColumnFilter_fileType_video)
                            {
                                continue;
                            }
                        }
                        if (record.endTime.Year != 1970)
                        {
                            endTime = record.endTime.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        else
                        {
                            endTime = record.endTime.ToString("HH:mm:ss");
                        }
                        break;
                    #endregion
                    #region GPS文件
                    case RecordCheckControl.FileType.GPS:  // GPS文件
                        type = MultiLanguage.ConvertString("RecordCheckWorkingArea", "FILE_TYPE_GPS", "GPS文件");
                        // 文件类型过滤
                        if (m_recordLeftCtrl.FilterFileType != 0)
                        {
                            if ((m_recordLeftCtrl.FilterFileType & RecordCheckControl.BColumnFilter_fileType_GPS) != RecordCheckControl.BColumnFilter_fileType_GPS)
                            {
                                continue;
                            }
                        }
                        if (record.endTime.Year != 1970)
                        {
                            endTime = record.endTime.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        else
                        {
                            endTime = record.endTime.ToString("HH:mm:ss");
                        }
                        break;
                    #endregion
                    #region 音频文件
                    case RecordCheckControl.FileType.AUDIO:  // 音频文件
                        type = MultiLanguage.ConvertString("RecordCheckWorkingArea", "FILE_TYPE_AUDIO", "音频文件");
                        // 文件类型过滤
                        if (m_recordLeftCtrl.FilterFileType != 0)
                        {
                            if ((m_recordLeftCtrl.FilterFileType & RecordCheckControl.BColumnFilter_fileType_VOICE) != RecordCheckControl.BColumnFilter_fileType_VOICE)
                            {
                                continue;
                            }
                        }
                        if (record.endTime.Year != 1970)
                        {
                            endTime = record.endTime.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        else
                        {
                            endTime = record.endTime.ToString("HH:mm:ss");
                        }
                        break;
                    #endregion
                    #region 日志文件
                    case RecordCheckControl.FileType.LOG:  // 日志文件
                        type = MultiLanguage.ConvertString("RecordCheckWorkingArea", "FILE_TYPE_LOG", "日志文件");
                        // 文件类型过滤
                        if (m_recordLeftCtrl.FilterFileType != 0)
                        {
                            if ((m_recordLeftCtrl.FilterFileType & RecordCheckControl.BColumnFilter_fileType_log) != RecordCheckControl.BColumnFilter_fileType_log)
                            {
                                continue;
                            }
                        }
                        if (record.endTime.Year != 1970)
                        {
                            endTime = record.endTime.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        else
                        {
                            endTime = record.endTime.ToString("HH:mm:ss");
                        }
                        break;
                    #endregion
                }
                // Records with a bad begin date are skipped the same way and also leave a gap in
                // numbering.
                if (record.beginTime.Year >= 1970 && record.beginTime.Month >= 1 && record.beginTime.Month <= 12 && record.beginTime.Day >= 1 && record.beginTime.Day <= 31)
                {
                    string fileName = BVSDKAdapter.ParsePathGetFileName(record.filePath, -1);
                    int channelNo = 0;

                    // 通道号解析
                    // 设备ID_通道号_日期_时间..., split as in the other grids; a name with no
                    // underscore after the channel segment, or a segment that is not a number,
                    // shows "X". Example: "PU_0001_20240101.jpg" has no channel segment.
                    string[] nameParts = fileName.Split('_');
                    int channelPart = nameParts[0].Equals("PU", StringComparison.CurrentCultureIgnoreCase) ? 2 : 1;
                    if (nameParts.Length <= channelPart + 1 || !int.TryParse(nameParts[channelPart], out channelNo))
                    {
                        channelNo = -1;
                    }

                    float percent = 1f;
                    // 有些记录文件可能已被还原路径，远程存储路径设置成与本地一致
                    if (m_currentType == RecordType.Remote || m_currentType == RecordType.Device)
                    {
                        // record.recordType was copied from m_currentType when the record was
                        // built in showRecords.
                        percent = scanRemoteSaveFolderPercent(record.filePath, record.FileSize, record.recordType);
                    }
                    float size2 = (float)Math.Round((double)record.FileSize, 2);// 保留两位小数
                    // Fraction to percent with two decimals. Example: 0.123456 becomes 12.35.
                    float downLoadPercent = (float)Math.Round((double)(percent * 100), 2);
                    String strChannel = channelNo.ToString("00");
                    if (channelNo == -1)
                        strChannel = "X";

                    // For cache pages the device column shows the cache's target id rather than a
                    // part of the file name.
                    string puId = m_RecordCache.szTargetId;

                    // Offset of the page's first row. Example: page 3 at 20 per page gives 40, so
                    // the first row shows 41, zero-padded to the digit count of records.Count.
                    int dataGridSheetItemIndex = (m_currentPage - 1) * m_itemsPerPage;

                    // Thirteen values fill every column, including both descriptions, and the file
                    // name is shown whole.
                    object[] rowValues = new object[] {
                        (dataGridSheetItemIndex + i + 1).ToString(formatString),
                        puId,
                        strChannel,      
                        record.reason,           
                        startTime,      
                        endTime,      
                        type,
                        size2,       
                        downLoadPercent,
                        fileName, 
                        record.filePath,
                        record.des1,
                        record.des2
                    };
                    int rowIndex = dataGridViewRecord.Rows.Add(rowValues);
                    dataGridViewRecord.Rows[rowIndex].Tag = record;
                }
            }

            //filterContextMenu状态的切换，需要加入filter
            if (m_globalParam.recordCheck.tabControl.SelectedTab != m_globalParam.recordCheck.tabPageLocalRecord)
            {
                setRecordContextMenuStrip(contextMenuStripRemote);
            }
            else
            {
                setRecordContextMenuStrip(contextMenuStripLocal);
            }
        }

        /// <summary>
        /// 判断设备上传到本地的文件下载进度
        /// </summary>
        /// <param name="filePath">记录文件的远程路径</param>
        /// <param name="remoteSize">远程文件大小(MB)</param>
        /// <param name="type">记录类型</param>
        /// <returns>文件在本地的保存文件夹中已存在的比例</returns>
        public float scanRemoteSaveFolderPercent(string filePath, float remoteSize, RecordType type)
        {
            // 下载文件路径为空，则返回0
            if (m_globalParam.config.DownloadFileSavePath == "")
            {
                return 0;
            }
            string localFileName = "";
            float downPercent = 0;
            // 有些记录文件可能已被还原路径，远程存储路径设置成与本地一致
            try
            {
                if (m_RecordCache.szPuid == "" || m_RecordCache.szTargetId == "")
                {
                    // An empty device or target id is replaced by "NRU_" in the shared cache
                    // itself, so later mapping calls and menu actions see that value too.
                    m_RecordCache.szPuid = m_RecordCache.szTargetId = "NRU_";
                }
                localFileName = m_recordLeftCtrl.getLocalStoragePath(m_RecordCache.szPuid, m_RecordCache.szTargetId, filePath);
                if (localFileName == null || localFileName.Length == 0)
                {
                    return 0;
                }
                if (!File.Exists(localFileName))
                {
                    return 0;
                }
                FileInfo file = new FileInfo(localFileName);
                // Float division: a remoteSize of 0 gives infinity, or NaN when the local file is
                // also empty, rather than an exception.
                downPercent = (file.Length / 1024f / 1024f) / remoteSize;

                // A .gps copy must match the remote size exactly; a partial or larger one is
                // deleted and reported as 0, so a GPS row reads either 0 or 100.
                if (localFileName.EndsWith(".gps"))
                {
                    if ((downPercent > 0f && downPercent < 1f) || downPercent > 1f)
                    {
                        file.Delete();
                        downPercent = 0f;
                    }
                }
            }
            catch (Exception e)
            {
                // 打印异常信息到界面 - 可能是导致卡顿出现的原因
                CuToInterface.showWinMsgBox(string.Format("[msg:{0}]  [stackTrace:{1}]", e.Message, e.StackTrace), MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
            }

            // After an exception the message box is shown and whatever downPercent held is
            // returned, 0 if the failure came before the division.
            return downPercent;
        }

        /// <summary>
        /// 清空dataGridViewRecord中的数据
        /// </summary>
        public void clearDataSheet()
        {
            // Empties the grid and m_records; m_recordsBackup is kept, so a later time filter
            // brings the old results back.
            dataGridViewRecord.Rows.Clear();
            if (m_records != null)
            {
                m_records.Clear();
            }
            m_globalParam.recordCheck.enable_buttonFilter(false);
        }

        #region 右击菜单
        /// <summary>
        /// Local rows open their path directly; remote rows open the local copy when fully
        /// downloaded, otherwise only .jpg rows start a download. The remote branch reads the
        /// selected row and m_currentRowIndex, both set by CellMouseUp for the clicked row.
        /// </summary>
        private void dataGridViewRecord_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // m_currentRowIndex can point past the end after rows were removed, and a header
            // double-click gives a row index of -1.
            if (dataGridViewRecord.Rows.Count <= m_currentRowIndex)
            {
                return;
            }
            if (e.RowIndex < 0)
            {
                return;
            }

            if (m_currentType == RecordType.Local)
            {
                openFile((string)dataGridViewRecord.Rows[e.RowIndex].Cells[FILE_PATH_COLUMN_INDEX].Value);
            }
            else if (m_currentType == RecordType.Remote || m_currentType == RecordType.Device)
            {
                if (getRowDownPercent(m_currentRowIndex) >= 100)
                {
                    string filePath = (string)dataGridViewRecord.SelectedRows[0].Cells[FILE_PATH_COLUMN_INDEX].Value;
                    string localPath = "";
                    localPath = m_recordLeftCtrl.getLocalStoragePath(m_RecordCache.szPuid, m_RecordCache.szTargetId, filePath);
                    openFile(localPath);
                }
                else
                {
                    if (((string)dataGridViewRecord.SelectedRows[0].Cells[FILE_PATH_COLUMN_INDEX].Value).EndsWith(".jpg"))
                    {
                        string filePath = (string)dataGridViewRecord.SelectedRows[0].Cells[FILE_PATH_COLUMN_INDEX].Value;
                        // Record size in MB back to bytes. Example: 2 MB gives 2,097,152.
                        long iFileSize = (long)(((RecordCheckControl.LocalFileRecord)dataGridViewRecord.SelectedRows[0].Tag).FileSize * 1024f * 1024f);
                        string puId = (string)dataGridViewRecord.SelectedRows[0].Cells[PUID_INDEX].Value;
                        m_recordLeftCtrl.DownloadFileThroughNewFtp(puId, m_RecordCache.szTargetId, filePath, iFileSize, true);
                    }
                }
            }  
        }

        /// <summary>
        /// Acts on the selected row by its percent: below 100 it pauses a running download or
        /// starts and resumes one; at 100 it opens the local copy in the given mode.
        /// </summary>
        private void mOpenSelectFile(OpenMode openMode= OpenMode.OPEN_MODE_DEFAULT)
        {
            if (dataGridViewRecord.Rows.Count <= m_currentRowIndex)
            {
                return;
            }

            #region  如果是续传中，点击行为变为暂停
            string szTargetId = m_RecordCache.szTargetId;
            // A null target id falls back to "NRU_", the same default used elsewhere in this class
            // when mapping local paths.
            if (szTargetId == null)
                szTargetId = "NRU_";
            float iOldPercent = getRowDownPercent(m_currentRowIndex);
            string puId = (string)dataGridViewRecord.SelectedRows[0].Cells[PUID_INDEX].Value;
            string filePath = (string)dataGridViewRecord.SelectedRows[0].Cells[FILE_PATH_COLUMN_INDEX].Value;
            long iFileSize = (long)(((RecordCheckControl.LocalFileRecord)dataGridViewRecord.SelectedRows[0].Tag).FileSize * 1024f * 1024f);
            if (iOldPercent < 100)
            {
                // fileIsDownloading decides whether this click pauses or resumes; pausing returns
                // at once.
                if (m_recordLeftCtrl.fileIsDownloading(filePath))
                {
                    m_recordLeftCtrl.StopNewDownload(filePath);
                    return;
                }
                else
                {
                    m_recordLeftCtrl.DownloadFileThroughNewFtp(puId, szTargetId, filePath, iFileSize, true);
                }
            }
            else
            {
                string filePath1 = (string)dataGridViewRecord.SelectedRows[0].Cells[FILE_PATH_COLUMN_INDEX].Value;
                string localPath = m_recordLeftCtrl.getLocalStoragePath(puId, szTargetId, filePath1);
                openFile(localPath, openMode);
            }
            #endregion
        }
        /// <summary>
        /// 打开指定的文件
        ///     如果是视频文件，播放
        ///     如果是照片，弹出照片框
        ///     如果是GPS，调用回放
        ///     如果是语音，播放语音
        /// </summary>
        /// <param name="filePath">文件的绝对路径</param>
        public void openFile(string filePath, OpenMode openMode= OpenMode.OPEN_MODE_DEFAULT)
        {
            // Video, picture and audio extensions go through openMode. EndsWith here is
            // case-sensitive, so ".MKV" falls to the last branch and opens with the system default
            // program.
            if (filePath.EndsWith(".mkv") || filePath.EndsWith(".dav")
                || filePath.EndsWith(".mp4")
                || filePath.EndsWith(".jpg")
                || filePath.EndsWith(".aac"))
            {
                // 视频文件 走播放器或者播放界面
                #region 播放器
                if (openMode == OpenMode.OPEN_MODE_DEFAULT || openMode == OpenMode.OPEN_MODE_SMARTEYE_PLAYER)
                {
                    // Default and player modes start Player.exe from the application folder; the
                    // path is quoted so one with spaces stays a single argument. A failed start
                    // shows a message box.
                    Process playerProcess = new Process();
                    string appFolder = GlobalLocalData.AppLocation;
                    string str = "\"" + filePath + "\"";
                    playerProcess.StartInfo.FileName = Path.Combine(appFolder, "Player.exe");
                    playerProcess.StartInfo.Arguments = str;
                    playerProcess.StartInfo.UseShellExecute = true;

                    try
                    {
                        playerProcess.Start();
                    }
                    catch
                    {
                        CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "打开失败"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                    }
                }
                #endregion
                else
                {
                    #region 打开回放
                    if (openMode == OpenMode.OPEN_MODE_SMARTEYE_PLAYBACK)
                    {
                        // The left panel's record-play button handler is invoked first, then the
                        // file is handed to recordPlay.
                        m_globalParam.MonitorMainForm.leftPanelShiftButton.buttonRecordPlay_Click(null, null);
                        m_globalParam.recordPlay.OpenPlayBackFile(filePath);
                    }
                    #endregion
                    else
                    {
                        #region 打开系统默认播放器
                        // 打开系统默认程序
                        if (openMode == OpenMode.OPEN_MODE_SYSTEM_PLAYER)
                        {
                            Process playerProcess = new Process();
                            playerProcess.StartInfo.FileName = filePath;
                            playerProcess.StartInfo.UseShellExecute = true;
                            try
                            {
                                playerProcess.Start();
                            }
                            catch
                            {
                                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "打开失败"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                            }
                        }
                        #endregion
                    }
                }
            }
            else if (filePath.EndsWith(".gps"))
            {
                // GPS文件 走回放接口
                m_globalParam.MonitorMainForm.leftPanelShiftButton.buttonRecordPlay_Click(null, null);
                // GPS files always go to playback, whatever openMode says.
                m_globalParam.recordPlay.OpenPlayBackFile(filePath);
            }
            else // 其他文件直接用默认程序打开
            {
                // Any other extension is opened by the shell's default program.
                Process playerProcess = new Process();
                playerProcess.StartInfo.FileName = filePath;
                playerProcess.StartInfo.UseShellExecute = true;
                try
                {
                    playerProcess.Start();
                }
                catch
                {
                    CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "打开失败"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                }
            }
        }

        #region 按时间过滤查询结果

        /// <summary>
        /// 按时间过滤查询结果
        /// </summary>
        /// <param name="date"></param>
        public void filterOneDayRecord(DateTime date)
        {
            // With no backup yet, nothing is filtered.
            if (m_recordsBackup == null)
            {
                return;
            }
            // 过滤之前首先恢复列表
            m_records = (ArrayList)m_recordsBackup.Clone();
            try
            {
                // Walks backwards so RemoveAt does not shift items not yet visited. Example:
                // removing index 4 of 5 leaves indices 0 to 3 in place.
                for (int i = m_records.Count; i > 0; i--)
                {
                    RecordCheckControl.LocalFileRecord record = (RecordCheckControl.LocalFileRecord)this.m_records[i - 1];
                    // Only the date parts are compared; the time of day is ignored.
                    if (record.beginTime.Date != date.Date)
                    {
                        m_records.RemoveAt(i - 1);
                    }
                }
                // The grid is cleared because refreshDataSheet returns early when it already holds
                // a full page.
                this.dataGridViewRecord.Rows.Clear();
                this.refreshDataSheet(m_records);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 按时间过滤查询结果
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        public void filterDayPeriodRecord(DateTime begin, DateTime end)
        {
            if (m_recordsBackup == null)
            {
                return;
            }
            // 过滤之前首先恢复列表
            m_records = (ArrayList)m_recordsBackup.Clone();
            try
            {
                for (int i = m_records.Count; i > 0; i--)
                {
                    RecordCheckControl.LocalFileRecord record = (RecordCheckControl.LocalFileRecord)this.m_records[i - 1];
                    // The range is inclusive: a begin time equal to begin or end is kept.
                    if (record.beginTime < begin || record.beginTime > end)
                    {
                        m_records.RemoveAt(i - 1);
                    }
                }
                this.dataGridViewRecord.Rows.Clear();
                this.refreshDataSheet(m_records);
            }
            catch
            {
            }
        }
        #endregion

        #endregion


        #region 右击菜单中方法的实现
        /// <summary>
        /// 删除记录文件
        /// </summary>
        private void dataGridViewRecord_KeyUp(object sender, KeyEventArgs e)
        {
            // Delete key on the grid acts like the local menu's delete item.
            if (e.KeyCode == Keys.Delete)
            {
                deleteCurrentRowFile();
            }
        }

        private void toolStripMenuItemDel_Click(object sender, EventArgs e)
        {
            deleteCurrentRowFile();
        }

        /// <summary>
        /// 删除当前选中行的文件
        /// </summary>
        private void deleteCurrentRowFile()
        {
            // Guard for an empty selection, since the path is read from the first selected row.
            if (dataGridViewRecord.SelectedRows.Count == 0) return;
            string filePath = (string)dataGridViewRecord.SelectedRows[0].Cells[FILE_PATH_COLUMN_INDEX].Value;
            string localPath = "";
            // On the remote tab the row's path is mapped to the local copy; on the local tab the
            // row path is the file itself.
            if (m_globalParam.recordCheck.tabControl.SelectedTab != m_globalParam.recordCheck.tabPageLocalRecord)
            {
                localPath = m_recordLeftCtrl.getLocalStoragePath(m_RecordCache.szPuid, m_RecordCache.szTargetId, filePath);
            }
            else
            {
                localPath = filePath;
            }
            // An empty mapped path means no local location, reported as a failed delete.
            if (("" == localPath))
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "删除文件失败"),MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }

            if (dataGridViewRecord.SelectedRows.Count == 0) return;

            if (CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "是否删除文件 ") + localPath, MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxButtons.OKCancel)
                == DialogResult.OK)
            {
                // Only after FileOperation.FileDelete reports success are the record and the row
                // removed, keeping the grid in step with the disk.
                if (FileOperation.FileDelete(localPath))
                {
                    m_recordLeftCtrl.removeRecord(localPath);
                    dataGridViewRecord.Rows.RemoveAt(dataGridViewRecord.SelectedRows[0].Index);
                }
            }
        }

        /// <summary>
        /// 打开文件存储目录
        /// </summary>
        private void toolStripMenuItemOpenFolder_Click(object sender, EventArgs e)
        {
            if (dataGridViewRecord.SelectedRows.Count == 0)
            {
                return;
            }
            string filePath = (string)dataGridViewRecord.SelectedRows[0].Cells[FILE_PATH_COLUMN_INDEX].Value;// 文件名称
            // Cuts at the last backslash, so the row path is expected to contain one.
            filePath = filePath.Substring(0, filePath.LastIndexOf("\\"));
            OpenFolder(filePath);
        }

        #region 远程查询
        /// <summary>
        /// Unboxes the percent cell as float; the cell must hold a float, which every writer in
        /// this class stores.
        /// </summary>
        private float getRowDownPercent(int rowIndex)
        {
            return (float)dataGridViewRecord.Rows[rowIndex].Cells[DOWNDLOAD_PERCENT_INDEX].Value;
        }
        private void dataGridViewRecord_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Stored for every button and for header clicks (-1), so later handlers see the last
            // clicked row.
            m_currentRowIndex = e.RowIndex;
            if (e.Button == MouseButtons.Right)
            {
                if (e.RowIndex >= 0)
                {
                    dataGridViewRecord.ClearSelection();
                    dataGridViewRecord.Rows[e.RowIndex].Selected = true;
                    float iDownPercent = getRowDownPercent(e.RowIndex);
                    if (m_currentType == RecordType.Remote || m_currentType == RecordType.Device)
                    {
                        toolStripMenuItemFolder.Enabled = true;
                        this.ToolStripMenuItemDeleteFile.Enabled = true;
                        // Menu text follows the download state: 0 means not started, 100 or more
                        // means done, anything between reads pause or resume according to
                        // fileIsDownloading. isDownloading later compares against the pause text
                        // set here.
                        if (iDownPercent == 0)
                        {
                            toolStripMenuItemDownload.Text = MultiLanguage.ConvertString("RecordCheckWorkingArea", "TSMI_DOWNLOAD", "下载");
                            // Folder and delete need a local copy, so both are off at 0.
                            toolStripMenuItemFolder.Enabled = false;
                            this.ToolStripMenuItemDeleteFile.Enabled = false;
                        }
                        else if (iDownPercent >= 100)
                        {
                            toolStripMenuItemDownload.Text = MultiLanguage.ConvertString("RecordCheckWorkingArea", "TSMI_OPEN", "打开");
                        }
                        else if (m_recordLeftCtrl.fileIsDownloading((string)dataGridViewRecord.Rows[e.RowIndex].Cells[FILE_PATH_COLUMN_INDEX].Value))
                        {
                            toolStripMenuItemDownload.Text = MultiLanguage.ConvertString("RecordCheckWorkingArea", "TSMI_PAUSE", "暂停");
                        }
                        else
                        {
                            toolStripMenuItemDownload.Text = MultiLanguage.ConvertString("RecordCheckWorkingArea", "TSMI_CONTINUE_TRANSMISSION", "续传");
                        }
                    }
                }
            }

            // With an empty grid the local menu's delete and folder items are disabled.
            if (dataGridViewRecord.Rows.Count == 0)
            {
                toolStripMenuItemDel.Enabled = false;
                toolStripMenuItemOpenFolder.Enabled = false;
                return;
            }
            toolStripMenuItemDel.Enabled = true;
            toolStripMenuItemOpenFolder.Enabled = true;
            // The row's menu is opened here too: Mono's DataGridView opens no row ContextMenuStrip itself.
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && dataGridViewRecord.Rows[e.RowIndex].ContextMenuStrip != null)
            {
                dataGridViewRecord.Rows[e.RowIndex].ContextMenuStrip.Show(Cursor.Position);
            }
        }

        private void toolStripMenuItemOpenFile_Click(object sender, EventArgs e)
        {
            // Opens the selected row's path as it stands, which suits local rows; it expects a
            // selection to exist.
            openFile((string)dataGridViewRecord.SelectedRows[0].Cells[FILE_PATH_COLUMN_INDEX].Value);
        }

        public void showSearchRecordFiles(RecordCheckControl recordCheck, string szTargetId,
            GARNEMEX_SearchInfo searchInfo, GARNEMEX_Search_FileFilter fileFilter, List<GARNEMEX_Search_FileInfo> records, RecordType type)
        {
            // Stores one fetched slice in the cache and asks it for the current page; a covered
            // page reaches showRecords through the static callback, otherwise the cache requests a
            // new slice.
            m_recordLeftCtrl = recordCheck;
            m_currentType = type;
            m_RecordCache.OnGetSearchResult(szTargetId, searchInfo, fileFilter, records);
            m_RecordCache.show((m_currentPage - 1) * this.m_itemsPerPage, this.m_itemsPerPage);
        }

        public void showRecords(IList records)
        {
            ArrayList tmp = new ArrayList();
            foreach (GARNEMEX_Search_FileInfo info in records)
            {
                RecordCheckControl.LocalFileRecord record = new RecordCheckControl.LocalFileRecord();
                // Times arrive in seconds and are scaled to microseconds; the cast to long comes
                // before the multiplication so large values do not overflow int.
                record.beginTime = BVSDKAdapter.getDateTimeFromMicroSecond((long)info.iTimeBegin * 1000000);
                record.endTime = BVSDKAdapter.getDateTimeFromMicroSecond((long)info.iTimeEnd * 1000000);
                record.filePath = info.filePath;
                // Bytes to MB. Example: 5,242,880 bytes gives 5.0.
                record.FileSize = (float)info.iFileSize / 1024f / 1024f;
                // File type codes map to grid types; an unknown code leaves the record's default
                // type.
                if (info.iFileType == (int)GARNEMEX_Search_FileType.GARNEMEX_SEARCH_FILE_AUDIO)
                {
                    record.fileType = RecordCheckControl.FileType.AUDIO;
                }
                else if (info.iFileType == (int)GARNEMEX_Search_FileType.GARNEMEX_SEARCH_FILE_VIDEO)
                {
                    record.fileType = RecordCheckControl.FileType.VIDEO;
                }
                else if (info.iFileType == (int)GARNEMEX_Search_FileType.GARNEMEX_SEARCH_FILE_JPG)
                {
                    record.fileType = RecordCheckControl.FileType.FIGURE;
                }
                else if (info.iFileType == (int)GARNEMEX_Search_FileType.GARNEMEX_SEARCH_FILE_GPS)
                {
                    record.fileType = RecordCheckControl.FileType.GPS;
                }
                else if (info.iFileType == (int)GARNEMEX_Search_FileType.GARNEMEX_SEARCH_FILE_TXT)
                {
                    record.fileType = RecordCheckControl.FileType.LOG;
                }
                record.reason = BVSDKAdapter.GetRecordReason(info.iRecordType);
                record.recordType = m_currentType;
                record.des1 = info.desc1;
                record.des2 = info.desc2;
                record.sourceID = info.sourceID;
                tmp.Add(record);
            }
            // The backup holds only this page, so the time filters work within the page on screen.
            m_recordsBackup = tmp;
            m_records = (ArrayList)m_recordsBackup.Clone();
            refreshDataSheet(m_records);
        }
        private void toolStripMenuItemDownload_Click(object sender, EventArgs e)
        {
            mOpenSelectFile(OpenMode.OPEN_MODE_DEFAULT);
        }

        /// <summary>
        /// Progress callback: updates the percent cell of each row whose path equals downFileName,
        /// and does nothing unless the left panel's current button index is 1.
        /// </summary>
        public void onFtpDownloadProgress(string localFileName, string downFileName, float percent ,EmumDownloadProgressType edtype = EmumDownloadProgressType.DOWNLOAD)
        {
            // 页面席位变更 - 下载文件回调函数 不再执行
            if (m_globalParam.MonitorMainForm.leftPanelShiftButton.CurrentButtonIdx != 1)
            {
                return;
            }
            foreach (DataGridViewRow row in dataGridViewRecord.Rows)
            {
                if (((string)row.Cells[FILE_PATH_COLUMN_INDEX].Value).Equals(downFileName))
                {
                    if (edtype == EmumDownloadProgressType.DOWNLOAD)
                    {
                        // A DOWNLOAD report of 1 or more is held at 0.99, shown as 99, so through
                        // this callback only a DOWNLOAD_CLOSED report can set a row to 100.
                        if (percent >=1)//没有用新的ftp下载，但是已经100%了
                        {
                            percent = 0.99f;
                        }
                    }                   
                    // Stored as a boxed float so getRowDownPercent can unbox it.
                    row.Cells[DOWNDLOAD_PERCENT_INDEX].Value = (float)Math.Round((double)(percent * 100), 2);
                }
            }
        }

        /// <summary>
        /// Opens the folder of the selected row's local copy. The device id comes from the cache,
        /// or from the row's device column when the cache has none; a null target id becomes
        /// "NRU_".
        /// </summary>
        private void toolStripMenuItemFolder_Click(object sender, EventArgs e)
        {
            string filePath = (string)dataGridViewRecord.SelectedRows[0].Cells[FILE_PATH_COLUMN_INDEX].Value;// 文件名称
            string localPath;
            string puId = m_RecordCache.szPuid;
            if (puId == null || puId == "")
            {
                puId = (string)dataGridViewRecord.SelectedRows[0].Cells[PUID_INDEX].Value;
            }
            string szTargetId = m_RecordCache.szTargetId;
            if (szTargetId == null)
                szTargetId = "NRU_";
            localPath = m_recordLeftCtrl.getLocalStoragePath(puId, szTargetId, filePath);
            if (("" == localPath))
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "打开文件目录失败"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            string tempFolderPath = BVSDKAdapter.ParsePathGetFileDir(localPath);
            OpenFolder(tempFolderPath);
        }

        /// <summary>
        /// 打开文件夹：Windows 用资源管理器，其他系统用 xdg-open；打不开时提示
        /// </summary>
        public static void OpenFolder(string folder)
        {
            try
            {
                // Backslashes become the platform separator, so a Windows-style path also opens
                // with xdg-open; on Windows the path is unchanged.
                Process.Start(Environment.OSVersion.Platform == PlatformID.Win32NT ? "explorer.exe" : "xdg-open", "\"" + folder.Replace('\\', Path.DirectorySeparatorChar) + "\"");
            }
            catch
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "打开失败"), MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
        }
        #endregion

        public bool hasRecord()
        {
            // Reflects only the rows on the current page, not the whole result list.
            return dataGridViewRecord.Rows.Count != 0;
        }

        #region 多语言设置

        /// <summary>
        /// 多语言设置
        /// </summary>
        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            // The total-page label is reset to 1 whatever the current results are, until the next
            // refresh writes the real count.
            label_TotalPage.Text = MultiLanguage.ConvertString("RecordCheckWorkingArea", "TotalPage", "总页数") + ":1";
            toolTip.SetToolTip(label_TotalPage, label_TotalPage.Text);
            toolTip.SetToolTip(label_CurrentPage, label_CurrentPage.Text);
            toolTip.SetToolTip(label_Items, label_Items.Text);
            MultiLanguage.ChangeFont(this);
        }

        #endregion
        #endregion

        #region 翻页控件
        private void RecordCheckWorkingArea_Load(object sender, EventArgs e)
        {
            // Language strings and fonts are applied once when the control loads.
            ChangeLanguage();
        }

        #region 每页显示条目选择控件
        /// <summary>
        /// 每页显示20
        /// label_20的事件
        /// </summary>
        private void label_20_Click(object sender, EventArgs e)
        {
            // A dark background marks the active page size, so clicking the active label again
            // does nothing.
            if (label_20.BackColor == SystemColors.ControlDark)
            {
                return;
            }

            label_20.BackColor = SystemColors.ControlDark;
            label_50.BackColor = SystemColors.Control;
            label_100.BackColor = SystemColors.Control;
            label_all.BackColor = SystemColors.Control;

            // The size changes even with no records, so the next query already uses it.
            m_itemsPerPage = 20;

            if (m_records == null || m_records.Count == 0)
            {
                return;
            }

            // Back to page 1 on an empty grid, since the drawing methods return early on a full
            // one.
            this.m_currentPage = 1;
            dataGridViewRecord.Rows.Clear();
            showPage();
        }

        /// <summary>
        /// 每页显示50
        /// label_50的事件
        /// </summary>
        private void label_50_Click(object sender, EventArgs e)
        {
            if (label_50.BackColor == SystemColors.ControlDark)
            {
                return;
            }

            label_20.BackColor = SystemColors.Control;
            label_50.BackColor = SystemColors.ControlDark;
            label_100.BackColor = SystemColors.Control;
            label_all.BackColor = SystemColors.Control;

            // Same steps as label_20_Click with 50 rows per page.
            m_itemsPerPage = 50;

            if (m_records == null || m_records.Count == 0)
            {
                return;
            }

            this.m_currentPage = 1;
            dataGridViewRecord.Rows.Clear();
            showPage();
        }

        /// <summary>
        /// 每页显示100
        /// label_100的事件
        /// </summary>
        private void label_100_Click(object sender, EventArgs e)
        {
            if (label_100.BackColor == SystemColors.ControlDark)
            {
                return;
            }

            label_20.BackColor = SystemColors.Control;
            label_50.BackColor = SystemColors.Control;
            label_100.BackColor = SystemColors.ControlDark;
            label_all.BackColor = SystemColors.Control;

            // Same steps as label_20_Click with 100 rows per page.
            m_itemsPerPage = 100;

            if (m_records == null || m_records.Count == 0)
            {
                return;
            }

            this.m_currentPage = 1;
            dataGridViewRecord.Rows.Clear();
            showPage();
        }

        /// <summary>
        /// 每页显示全部
        /// label_all的事件
        /// </summary>
        private void label_all_Click(object sender, EventArgs e)
        {
            if (label_all.BackColor == SystemColors.ControlDark)
            {
                return;
            }

            label_20.BackColor = SystemColors.Control;
            label_50.BackColor = SystemColors.Control;
            label_100.BackColor = SystemColors.Control;
            label_all.BackColor = SystemColors.ControlDark;

            // 10000 rows per page stands for all; this label starts hidden. It redraws m_records
            // directly instead of through showPage, so a cache-backed list is not fetched again.
            m_itemsPerPage = 10000;

            if (m_records == null || m_records.Count == 0)
            {
                return;
            }

            this.m_currentPage = 1;
            dataGridViewRecord.Rows.Clear();
            this.refreshDataSheet(m_records);
        }
        #endregion

        #region  分页-跳转按钮
        /// <summary>
        /// 首页
        /// button_Frist的事件
        /// </summary>
        private void button_Frist_Click(object sender, EventArgs e)
        {
            if (m_records == null || m_records.Count == 0)
            {
                return;
            }
            // Already on the first page: no redraw.
            if (1 == m_currentPage)
            {
                return;
            }

            this.m_currentPage = 1;  //点击首页按钮，
            dataGridViewRecord.Rows.Clear();
            showPage();

            
        }

        /// <summary>
        /// 前页
        /// </summary>
        private void button_Prev_Click(object sender, EventArgs e)
        {
            if (m_records == null || m_records.Count == 0)
            {
                return;
            }
            // Page 1 has no previous page.
            if (m_currentPage <= 1)
            {
                return;
            }


            this.m_currentPage = this.m_currentPage - 1;
            dataGridViewRecord.Rows.Clear();
            showPage();

        }

        /// <summary>
        /// 后页
        /// </summary>
        private void button_Next_Click(object sender, EventArgs e)
        {
            if (m_records == null || m_records.Count == 0)
            {
                return;
            }
            // setCountPage also refreshes the label and clamps the page; Next stops at the last
            // page it returns.
            if (m_currentPage >= setCountPage())
            {
                return;
            }
            this.m_currentPage = this.m_currentPage + 1;
            dataGridViewRecord.Rows.Clear();
            showPage();
        }

        /// <summary>
        /// 末页
        /// </summary>
        private void button_Last_Click(object sender, EventArgs e)
        {
            if (m_records == null || m_records.Count == 0)
            {
                return;
            }
            int lastPage = setCountPage();
            // Already on the last page: no redraw.
            if (lastPage == m_currentPage)
            {
                return;
            }



            this.m_currentPage = lastPage;
            dataGridViewRecord.Rows.Clear();
            showPage();            
        }

        /// <summary>
        /// 跳转
        /// </summary>
        private void button_Jump_Click(object sender, EventArgs e)
        {
            if (m_records == null || m_records.Count == 0)
            {
                return;
            }
            int lastPage = setCountPage();
            // A spin box value past the last page is clamped; its Minimum of 1 keeps it from going
            // lower.
            if ((int)numericUpDown_CurrentPage.Value > lastPage)
            {
                this.m_currentPage = lastPage;
            }
            else
            {
                this.m_currentPage = (int)numericUpDown_CurrentPage.Value;
            }

            dataGridViewRecord.Rows.Clear();
            showPage();

        }
        #endregion
        /// <summary>
        /// Shows the current page: a local list from its own records, a device or platform list from
        /// the search cache.
        /// </summary>
        private void showPage()
        {
            if (m_currentType == RecordType.Local)
            {
                // Rebuilds from m_records with append false; refreshLocalDataSheet copies it into
                // a new list first.
                refreshLocalDataSheet(m_recordLeftCtrl, m_records, false);
            }
            else
            {
                // Asks the cache for the page's offset. Example: page 2 at 50 per page asks for
                // records 50 to 99.
                m_RecordCache.show((m_currentPage - 1) * this.m_itemsPerPage, this.m_itemsPerPage);
            }
        }

        public int return_dataGridViewRecord_count()
        {
            int dataGridViewRecord_count = dataGridViewRecord.RowCount;
            return dataGridViewRecord_count;
        }
        /// <summary>
        /// Rebuilds m_recordList and the type counts from m_records, keeping only types ticked in
        /// the search panel, then refreshes the page count. Each record matches one type, so it is
        /// added at most once.
        /// </summary>
        public void setCountPageView()
        {
            if (m_globalParam == null || m_globalParam.recordCheck == null) return;
            if (m_recordList != null)
            {
                this.m_recordList.Clear();
            }
            gpsCount = 0;
            videoCount = 0;
            figureCount = 0;
            audioCount = 0;
            logCount = 0;
            // The counts are zeroed even when m_records is null, leaving m_recordList empty.
            if (m_records == null) return;
            for (int i = 0; i < m_records.Count; i++)
            {
                RecordCheckControl.LocalFileRecord recordTemp = (RecordCheckControl.LocalFileRecord)m_records[i];
                if (m_globalParam.recordCheck.getCheckGPS())
                {
                    if (recordTemp.fileType == RecordCheckControl.FileType.GPS)
                    {
                        gpsCount++;
                        m_recordList.Add(recordTemp);
                    }
                }
                if (m_globalParam.recordCheck.getCheckVideo())
                {
                    if (recordTemp.fileType == RecordCheckControl.FileType.VIDEO)
                    {
                        videoCount++;
                        m_recordList.Add(recordTemp);
                    }
                }
                if (m_globalParam.recordCheck.getCheckFigure())
                {
                    if (recordTemp.fileType == RecordCheckControl.FileType.FIGURE)
                    {
                        figureCount++;
                        m_recordList.Add(recordTemp);
                    }
                }
                if (m_globalParam.recordCheck.getCheckAudio())
                {
                    if (recordTemp.fileType == RecordCheckControl.FileType.AUDIO)
                    {
                        audioCount++;
                        m_recordList.Add(recordTemp);
                    }
                }
                if (m_globalParam.recordCheck.getCheckLog())
                {
                    if (recordTemp.fileType == RecordCheckControl.FileType.LOG)
                    {
                        logCount++;
                        m_recordList.Add(recordTemp);
                    }
                }
            }
            setCountPage();
        }

        /// <summary>
        /// 单击列标题，排序
        /// </summary>
        private void dataGridViewRecord_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The type-filtered list is rebuilt first, so a sort also applies the current type
            // ticks.
            this.setCountPageView();
            if (2 == e.ColumnIndex // 设备路径排序
                || 4 == e.ColumnIndex // 开始时间排序
                || 5 == e.ColumnIndex // 结束时间排序
                || 6 == e.ColumnIndex // 文件类型排序
                || 7 == e.ColumnIndex // 文件大小排序
                || 8 == e.ColumnIndex)// 下载进度排序
            {
                if (m_recordList != null)
                {
                    // Directions 1 and -1 alternate on successive clicks, shared by all sortable
                    // columns, so clicking a different column continues the alternation.
                    if (flag)
                    {
                        dataGridView_Sort gds = new dataGridView_Sort(1, e.ColumnIndex);
                        gds.CompareHandle += new LocalFileRecordCompare(data_Sort_CompareHandle);
                        // While Sort runs, flag still holds its value from before the toggle, and
                        // data_Sort_CompareHandle reads that value.
                        m_recordList.Sort(gds);
                        flag = false;
                    }
                    else
                    {
                        dataGridView_Sort gds = new dataGridView_Sort(-1, e.ColumnIndex);
                        gds.CompareHandle += new LocalFileRecordCompare(data_Sort_CompareHandle);
                        m_recordList.Sort(gds);
                        flag = true;
                    }
                    // The sorted list replaces the grid content but not m_records, so a later
                    // local showPage draws the unsorted order again.
                    this.dataGridViewRecord.Rows.Clear();
                    this.refreshDataSheet(m_recordList);

                }
            }
        }



        /// <summary>
        /// Orders two records by the fraction of each found on disk, scaled by 10000 so differences
        /// of 0.0001 survive the int cast. Example: mx at 0.5 and my at 0.25 give 5000 and 2500;
        /// with flag true it returns -2500. Each call scans the disk through
        /// scanRemoteSaveFolderPercent.
        /// </summary>
        public int data_Sort_CompareHandle(RecordCheckControl.LocalFileRecord mx, RecordCheckControl.LocalFileRecord my)
        {
            float file_mx = scanRemoteSaveFolderPercent(mx.filePath, mx.FileSize, mx.recordType) * 10000;
            float file_my = scanRemoteSaveFolderPercent(my.filePath, my.FileSize, my.recordType) * 10000;
            if (flag)
            {
                return (int)(file_my - file_mx);
            }
            return (int)(file_mx - file_my);
        }
        #endregion       
        private void contextMenuStripRemote_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Enables the open-mode submenu only for .mkv or .dav rows already at 100 percent.
                string filePath = (string)dataGridViewRecord.SelectedRows[0].Cells[FILE_PATH_COLUMN_INDEX].Value;
                string extension = "";
                // The suffix runs from the first dot, so "a.b.mkv" gives ".b.mkv", which matches
                // neither extension.
                int lastDotIndex = filePath.IndexOf(".");
                if (lastDotIndex > 0)
                {
                    extension = filePath.Substring(lastDotIndex,
                        filePath.Length - lastDotIndex);
                }

                this.m_menuItemOpenMode.Enabled = false;
                if (
                    extension.Equals(".mkv", StringComparison.OrdinalIgnoreCase) ||
                    extension.Equals(".dav", StringComparison.OrdinalIgnoreCase)
                    )
                {
                    if (getRowDownPercent(m_currentRowIndex) >= 100)  //如果文件未下载则暂时不允许打开回放界面
                    {
                        this.m_menuItemOpenMode.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception before the Enabled assignment, such as an empty selection, leaves
                // the submenu as it was.
                Console.WriteLine(ex);
            }
        }

        private void menuItemOpenModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The three open-mode items share this handler and are told apart by sender.
            if (this.m_menuItemOpenModePlayBack == sender)
            {
                this.mOpenSelectFile(OpenMode.OPEN_MODE_SMARTEYE_PLAYBACK);
            }
            else if (this.m_menuItemOpenModeSmartEyePlayer == sender)
            {
                this.mOpenSelectFile(OpenMode.OPEN_MODE_SMARTEYE_PLAYER);
            }
            else if(this.m_menuItemOpenModeSystemPlayer == sender)
            {
                this.mOpenSelectFile(OpenMode.OPEN_MODE_SYSTEM_PLAYER);
            }
        }

        private bool isDownloading()
        {
            // The row counts as busy when its percent lies strictly between 0 and 100 and the
            // download item reads the pause text, which CellMouseUp sets only for a running
            // download; a warning is shown and true returned.
            float iOldPercent = getRowDownPercent(m_currentRowIndex);
            if (iOldPercent > 0 && iOldPercent < 100 && this.toolStripMenuItemDownload.Text == MultiLanguage.ConvertString("RecordCheckWorkingArea", "TSMI_PAUSE", "暂停"))
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "文件占用,请暂停后删除"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
                return true;
            }
            return false;
        }
        private void ToolStripMenuItemDeleteFile_Click(object sender, EventArgs e)
        {
            string filePath = (string)dataGridViewRecord.SelectedRows[0].Cells[FILE_PATH_COLUMN_INDEX].Value;
            string localPath = "";
            // Unlike the folder action, only a null device id, not an empty one, falls back to the
            // row's device column.
            string puId = m_RecordCache.szPuid;
            if (puId == null)
            {
                puId = (string)dataGridViewRecord.SelectedRows[0].Cells[PUID_INDEX].Value;
            }
            string szTargetId = m_RecordCache.szTargetId;
            if (szTargetId == null)
                szTargetId = "NRU_";
            localPath = m_recordLeftCtrl.getLocalStoragePath(puId, szTargetId, filePath);
           
            if (("" == localPath))
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "删除文件失败"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }

            if (dataGridViewRecord.SelectedRows.Count == 0) return;

            if (CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "是否删除文件 ") + localPath, MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxButtons.OKCancel)
                == DialogResult.OK)
            {
                // The busy check runs after the confirmation, so the user confirms before learning
                // the file is in use.
                if (isDownloading())
                    return;
                if (FileOperation.FileDelete(localPath))
                {
                    m_recordLeftCtrl.removeRecord(localPath);
                    dataGridViewRecord.Rows.RemoveAt(dataGridViewRecord.SelectedRows[0].Index);
                }
            }
        }

        internal void onServerDisconnect()
        {
            // A server disconnect empties the grid and m_records.
            clearDataSheet();
        }
        #region 按设备组的查询
        /// <summary>
        /// 显示查找的所有设备分段结果，支持按设备组或者前端上传分段文件的本地查询
        /// </summary>
        /// <param name="records">查询得到的记录列表</param>
        /// <param name="type">设备类型</param>
        public void showSearchRecordFilesByPUGroup(RecordCheckControl recordCheck, List<GARNEMEX_Search_FileInfo> records, RecordType type)
        {
            // Device-group results bypass the cache: each batch is converted, appended to
            // m_records and drawn at once with no paging. m_records must already exist, which
            // clearRecords ensures.
            m_recordLeftCtrl = recordCheck;
            m_currentType = type;
            // 保存查询得到的结果，方便用数据显示界面的过滤
            ArrayList tmp = new ArrayList();
            // 将bvsearch中返回的结果转换为界面上显示的格式
            foreach (GARNEMEX_Search_FileInfo info in records)
            {
                RecordCheckControl.LocalFileRecord record = new RecordCheckControl.LocalFileRecord();
                record.beginTime = BVSDKAdapter.getDateTimeFromMicroSecond((long)info.iTimeBegin * 1000000);
                record.endTime = BVSDKAdapter.getDateTimeFromMicroSecond((long)info.iTimeEnd * 1000000);
                record.filePath = info.filePath;
                record.FileSize = (float)info.iFileSize / 1024f / 1024f;
                // The type comes from the text after the last dot, compared case-insensitively:
                // dav or mkv video, jpg figure, gps GPS, aac audio, text log; any other extension,
                // such as mp4, keeps the default type.
                string szExten = info.filePath.Substring(info.filePath.LastIndexOf(".") + 1);
                if (szExten.Equals("dav", StringComparison.CurrentCultureIgnoreCase) || szExten.Equals("mkv", StringComparison.CurrentCultureIgnoreCase))
                {
                    record.fileType = RecordCheckControl.FileType.VIDEO;
                }
                if (szExten.Equals("jpg", StringComparison.CurrentCultureIgnoreCase))
                {
                    record.fileType = RecordCheckControl.FileType.FIGURE;
                }
                if (szExten.Equals("gps", StringComparison.CurrentCultureIgnoreCase))
                {
                    record.fileType = RecordCheckControl.FileType.GPS;
                }
                if (szExten.Equals("AAC", StringComparison.CurrentCultureIgnoreCase))
                {
                    record.fileType = RecordCheckControl.FileType.AUDIO;
                }
                if (szExten.Equals("text", StringComparison.CurrentCultureIgnoreCase))
                {
                    record.fileType = RecordCheckControl.FileType.LOG;
                }
                record.reason = BVSDKAdapter.GetRecordReason(info.iRecordType);
                record.recordType = m_currentType;

                record.des1 = info.desc1;
                record.des2 = info.desc2;
                record.sourceID = info.sourceID;
                tmp.Add(record);
                // m_records gathers every batch for filters and counts, while tmp holds only this
                // batch for drawing.
                this.m_records.Add(record);
            }

            this.refreshDataSheetByPUGroup(tmp);
        }

        /// <summary>
        /// 刷新本地录像的界面--按设备组的查询
        /// </summary>
        /// <param name="records">ArrayList</param>
        private void refreshDataSheetByPUGroup(ArrayList records)
        {
            // Appends the batch without clearing the grid and without the full-page check, so rows
            // accumulate across batches.
            for (int i = 0; i < records.Count; i++)
            {
                RecordCheckControl.LocalFileRecord record = (RecordCheckControl.LocalFileRecord)records[i];
                string type1 = "";
                string endTime = "";
                string startTime = "";

                // 设置记录起始时间   
                if (record.beginTime.Year != 1970)
                {
                    startTime = record.beginTime.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    startTime = "无效时间";
                }
                switch (record.fileType)
                {
                    #region 图片文件
                    case RecordCheckControl.FileType.FIGURE:  // 图片文件
                        type1 = MultiLanguage.ConvertString("RecordCheckWorkingArea", "FILE_TYPE_IMG", "截图文件");
                        // 文件类型过滤
                        if (m_recordLeftCtrl.FilterFileType != 0)
                        {
                            if ((m_recordLeftCtrl.FilterFileType & RecordCheckControl.BColumnFilter_fileType_image) != RecordCheckControl.BColumnFilter_fileType_image)
                            {
                                continue;
                            }
                        }
                        break;
                    #endregion
                    #region 视频文件
                    case RecordCheckControl.FileType.VIDEO:  // 视频文件
                        type1 = MultiLanguage.ConvertString("RecordCheckWorkingArea", "FILE_TYPE_VIDEO", "视频文件");
                        // 文件类型过滤
                        if (m_recordLeftCtrl.FilterFileType != 0)
                        {
                            if ((m_recordLeftCtrl.FilterFileType & RecordCheckControl.BColumnFilter_fileType_video) != RecordCheckControl.BColumnFilter_fileType_video)
                            {
                                continue;
                            }
                        }
                        if (record.endTime.Year != 1970)
                        {
                            endTime = record.endTime.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        else
                        {
                            endTime = record.endTime.ToString("HH:mm:ss");
                        }
                        break;
                    #endregion
                    #region GPS文件
                    case RecordCheckControl.FileType.GPS:  // GPS文件
                        type1 = MultiLanguage.ConvertString("RecordCheckWorkingArea", "FILE_TYPE_GPS", "GPS文件");
                        // 文件类型过滤
                        if (m_recordLeftCtrl.FilterFileType != 0)
                        {
                            if ((m_recordLeftCtrl.FilterFileType & RecordCheckControl.BColumnFilter_fileType_GPS) != RecordCheckControl.BColumnFilter_fileType_GPS)
                            {
                                continue;
                            }
                        }
                        if (record.endTime.Year != 1970)
                        {
                            endTime = record.endTime.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        else
                        {
                            endTime = record.endTime.ToString("HH:mm:ss");
                        }
                        break;
                    #endregion
                    #region 音频文件
                    case RecordCheckControl.FileType.AUDIO:  // 音频文件
                        type1 = MultiLanguage.ConvertString("RecordCheckWorkingArea", "FILE_TYPE_AUDIO", "音频文件");
                        // 文件类型过滤
                        if (m_recordLeftCtrl.FilterFileType != 0)
                        {
                            if ((m_recordLeftCtrl.FilterFileType & RecordCheckControl.BColumnFilter_fileType_VOICE) != RecordCheckControl.BColumnFilter_fileType_VOICE)
                            {
                                continue;
                            }
                        }
                        if (record.endTime.Year != 1970)
                        {
                            endTime = record.endTime.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        else
                        {
                            endTime = record.endTime.ToString("HH:mm:ss");
                        }
                        break;
                    #endregion
                    #region 日志文件
                    case RecordCheckControl.FileType.LOG:  // 日志文件
                        type1 = MultiLanguage.ConvertString("RecordCheckWorkingArea", "FILE_TYPE_LOG", "日志文件");
                        // 文件类型过滤
                        if (m_recordLeftCtrl.FilterFileType != 0)
                        {
                            if ((m_recordLeftCtrl.FilterFileType & RecordCheckControl.BColumnFilter_fileType_log) != RecordCheckControl.BColumnFilter_fileType_log)
                            {
                                continue;
                            }
                        }
                        if (record.endTime.Year != 1970)
                        {
                            endTime = record.endTime.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        else
                        {
                            endTime = record.endTime.ToString("HH:mm:ss");
                        }
                        break;
                    #endregion
                }
                // Same date check, filter rule and channel parsing as the local overload of
                // refreshDataSheet.
                if (record.beginTime.Year >= 1970
                    && record.beginTime.Month >= 1 && record.beginTime.Month <= 12
                    && record.beginTime.Day >= 1 && record.beginTime.Day <= 31)
                {
                    string fileName = BVSDKAdapter.ParsePathGetFileName(record.filePath, -1);
                    int channelNo = 0;

                    // 通道号解析
                    // 设备ID_通道号_日期_时间...
                    int beginPost = 0;
                    int endPost = fileName.IndexOf('_');
                    if (fileName.Substring(beginPost, endPost).Equals("PU", StringComparison.CurrentCultureIgnoreCase))
                    {
                        endPost = fileName.IndexOf('_', endPost + 1);
                    }
                    string devId = fileName.Substring(beginPost, endPost);
                    beginPost = endPost + 1;
                    endPost = fileName.IndexOf('_', beginPost);
                    if (!int.TryParse(fileName.Substring(beginPost, endPost - beginPost), out channelNo))
                    {
                        channelNo = -1;
                    }

                    // 根据下载文件路径判断已经下载比例
                    float percent = 1f;
                    if (m_currentType == RecordType.Remote || m_currentType == RecordType.Device)
                    {
                        // Looks up the local copy with the device id parsed from the file name.
                        percent = scanRemoteSaveFolderPercentByPUGroup(record.filePath, record.FileSize, record.recordType, devId);
                    }
                    float downLoadPercent = (float)Math.Round((double)(percent * 100), 2);
                    float size = (float)Math.Round((double)record.FileSize, 2);// 保留两位小数
                    String strChannel = channelNo.ToString("00");
                    if (channelNo == -1)
                        strChannel = "X";
                    // The serial is the running m_DataSheetItemIndex + 1, unpadded, and counts
                    // only rows actually added.
                    object[] rowValues = new object[] {
                        (m_DataSheetItemIndex + 1).ToString(), // 序号
                        devId, // 设备ID
                        strChannel, // 通道号      
                        record.reason, // 录像原因          
                        startTime, // 开始时间      
                        endTime, // 结束时间      
                        type1,//文件类型
                        size, // 文件大小 
                        downLoadPercent,//下载进度
                        fileName.Replace(devId + "_" + strChannel + "_", ""),//文件名 
                        record.filePath,//存储路径
                        record.des1,
                        record.des2
                    };
                    int rowIndex = dataGridViewRecord.Rows.Add(rowValues);
                    m_DataSheetItemIndex++;
                    dataGridViewRecord.Rows[rowIndex].Tag = record;
                }
            }

            // Device-group rows always get the remote menu.
            setRecordContextMenuStrip(contextMenuStripRemote);
        }

        private void label_TotalPage_MouseHover(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 判断设备上传到本地的文件下载进度
        /// </summary>
        /// <param name="filePath">记录文件的远程路径</param>
        /// <param name="remoteSize">远程文件大小(MB)</param>
        /// <param name="type">记录类型</param>
        /// <param name="puId">设备ID</param>
        /// <returns>文件在本地的保存文件夹中已存在的比例</returns>
        public float scanRemoteSaveFolderPercentByPUGroup(string filePath, float remoteSize, RecordCheckWorkingArea.RecordType type, string puId)
        {
            // 下载文件路径为空，则返回0
            if (m_globalParam.config.DownloadFileSavePath == "")
            {
                return 0;
            }
            string localFileName = "";
            float downPercent = 0;
            // 有些记录文件可能已被还原路径，远程存储路径设置成与本地一致
            try
            {
                // Same measure as scanRemoteSaveFolderPercent, but the device id is passed in with
                // a fixed "NRU_" target, and the cache ids are neither read nor changed.
                localFileName = m_recordLeftCtrl.getLocalStoragePath(puId, "NRU_", filePath); //按设备组查询的时候，没有设置szTargetId
                if (localFileName == null || localFileName.Length == 0)
                {
                    return 0;
                }
                if (!File.Exists(localFileName))
                {
                    return 0;
                }
                FileInfo file = new FileInfo(localFileName);
                downPercent = (file.Length / 1024f / 1024f) / remoteSize;

                if (localFileName.EndsWith(".gps"))
                {
                    if ((downPercent > 0f && downPercent < 1f) || downPercent > 1f)
                    {
                        file.Delete();
                        downPercent = 0f;
                    }
                }
            }

            catch (Exception e)
            {
                // 打印异常信息到界面 - 可能是导致卡顿出现的原因
                CuToInterface.showWinMsgBox(string.Format("[msg:{0}]  [stackTrace:{1}]", e.Message, e.StackTrace), MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
            }

            return downPercent;
        }
        /// <summary>
        /// 重置序号计数，并确保记录列表已创建
        /// </summary>
        public void clearRecords()
        {
            // Resets the serial counter; an existing m_records is kept, so earlier group batches
            // stay in it.
            this.m_DataSheetItemIndex = 0;
            if (m_records == null)
            {
                m_records = new ArrayList();
            }
        }

        public void panelIsEnable()
        {
            // Paging is disabled for device-group and device-type searches, whose rows are
            // appended unpaged.
            if (m_globalParam.recordCheck.CurrentSearchFilterType == RecordCheckControl.SearchFilterType.SearchFilterType_PUGroup ||
                m_globalParam.recordCheck.CurrentSearchFilterType == RecordCheckControl.SearchFilterType.SearchFilterType_PUType)
            {
                this.panel1.Enabled = false;
            }
            else
            {
                this.panel1.Enabled = true;
            }
        }
        #endregion

        private void ToolStripMenuItemExport_Click(object sender, EventArgs e)
        {                   
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            // The default file name carries the current time down to the second.
            saveFileDialog.FileName = "Event Manager " + System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss");
            saveFileDialog.Filter = "Excel 工作薄（*.xls）|*.xls";
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.RestoreDirectory = true;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {                    
                    // FileMode.Create overwrites an existing file; the stream and the grid go to
                    // the export dialog, which is shown modally.
                    FileStream fs = new FileStream(saveFileDialog.FileName, FileMode.Create);
                    FormEventExportStatus frm = new FormEventExportStatus(dataGridViewRecord, fs);
                    frm.ShowDialog();
                }
                catch
                {
                    // Failing to create the file, or an exception from the dialog, ends in this
                    // warning.
                    CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("ShowLogQurryResult", "CreateExcelFileFailed", "创建Excel文件失败！"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
                }
            }
        }

        #region 组件设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripLocal;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDel;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOpenFolder;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOpenFile;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripRemote;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDownload;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFolder;
        private System.Windows.Forms.Button button_Frist;
        private System.Windows.Forms.Button button_Prev;
        private System.Windows.Forms.Button button_Next;
        private System.Windows.Forms.Button button_Last;
        private System.Windows.Forms.Label label_20;
        private System.Windows.Forms.Label label_50;
        private System.Windows.Forms.Label label_100;
        private System.Windows.Forms.Label label_all;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label_Items;
        private System.Windows.Forms.Label label_TotalPage;
        private System.Windows.Forms.Label label_CurrentPage;
        private System.Windows.Forms.NumericUpDown numericUpDown_CurrentPage;
        private System.Windows.Forms.Button button_Jump;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemOpenMode;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemOpenModePlayBack;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemOpenModeSmartEyePlayer;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemOpenModeSystemPlayer;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDeleteFile;
        private System.Windows.Forms.DataGridViewTextBoxColumn num;
        private System.Windows.Forms.DataGridViewTextBoxColumn puId;
        private System.Windows.Forms.DataGridViewTextBoxColumn channelNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn reason;
        private System.Windows.Forms.DataGridViewTextBoxColumn beginTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn endTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn fileType;
        private System.Windows.Forms.DataGridViewTextBoxColumn fileSize;
        private System.Windows.Forms.DataGridViewTextBoxColumn downloadPercent;
        private System.Windows.Forms.DataGridViewTextBoxColumn fileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn filePath;
        private System.Windows.Forms.DataGridViewTextBoxColumn description1;
        private System.Windows.Forms.DataGridViewTextBoxColumn description2;
        public System.Windows.Forms.DataGridView dataGridViewRecord;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemExport;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemRemoteExport;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components created with this.components, such as the menus and the tooltip, are
            // disposed with the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the order of Columns.AddRange fixes the column indices the constants
        /// rely on, and the handlers for the grid, menus, paging buttons and size labels are wired
        /// here. label_20 starts dark, matching m_itemsPerPage 20, and label_all starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridViewRecord = new System.Windows.Forms.DataGridView();
            this.num = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.puId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.channelNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.reason = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.beginTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.endTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fileType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fileSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.downloadPercent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.filePath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.description1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.description2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStripLocal = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemOpenFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOpenFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripRemote = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemDownload = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemOpenMode = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemOpenModePlayBack = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemOpenModeSmartEyePlayer = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuItemOpenModeSystemPlayer = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDeleteFile = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemRemoteExport = new System.Windows.Forms.ToolStripMenuItem();
            this.button_Frist = new System.Windows.Forms.Button();
            this.button_Prev = new System.Windows.Forms.Button();
            this.button_Next = new System.Windows.Forms.Button();
            this.button_Last = new System.Windows.Forms.Button();
            this.label_20 = new System.Windows.Forms.Label();
            this.label_50 = new System.Windows.Forms.Label();
            this.label_100 = new System.Windows.Forms.Label();
            this.label_all = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.numericUpDown_CurrentPage = new System.Windows.Forms.NumericUpDown();
            this.label_CurrentPage = new System.Windows.Forms.Label();
            this.label_TotalPage = new System.Windows.Forms.Label();
            this.label_Items = new System.Windows.Forms.Label();
            this.button_Jump = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRecord)).BeginInit();
            this.contextMenuStripLocal.SuspendLayout();
            this.contextMenuStripRemote.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CurrentPage)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewRecord
            // 
            this.dataGridViewRecord.AllowUserToAddRows = false;
            this.dataGridViewRecord.AllowUserToDeleteRows = false;
            this.dataGridViewRecord.AllowUserToResizeRows = false;
            this.dataGridViewRecord.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewRecord.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewRecord.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewRecord.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewRecord.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewRecord.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewRecord.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.num,
            this.puId,
            this.channelNo,
            this.reason,
            this.beginTime,
            this.endTime,
            this.fileType,
            this.fileSize,
            this.downloadPercent,
            this.fileName,
            this.filePath,
            this.description1,
            this.description2});
            this.dataGridViewRecord.Location = new System.Drawing.Point(3, -3);
            this.dataGridViewRecord.Name = "dataGridViewRecord";
            this.dataGridViewRecord.ReadOnly = true;
            this.dataGridViewRecord.RowHeadersVisible = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(3);
            this.dataGridViewRecord.RowsDefaultCellStyle = dataGridViewCellStyle2;
            // Rows fit the padded text of the Chinese font Mono substitutes for 宋体 (it draws no text that does not fit).
            this.dataGridViewRecord.RowTemplate.Height = 26;
            this.dataGridViewRecord.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewRecord.Size = new System.Drawing.Size(855, 464);
            this.dataGridViewRecord.TabIndex = 0;
            this.dataGridViewRecord.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRecord_CellDoubleClick);
            this.dataGridViewRecord.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewRecord_CellMouseUp);
            this.dataGridViewRecord.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewRecord_ColumnHeaderMouseClick);
            this.dataGridViewRecord.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dataGridViewRecord_KeyUp);
            // 
            // num
            // 
            this.num.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.num.HeaderText = "序号";
            this.num.Name = "num";
            this.num.ReadOnly = true;
            this.num.Width = 60;
            // 
            // puId
            // 
            this.puId.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.puId.HeaderText = "设备ID";
            this.puId.Name = "puId";
            this.puId.ReadOnly = true;
            this.puId.Width = 72;
            // 
            // channelNo
            // 
            this.channelNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.channelNo.HeaderText = "通道号";
            this.channelNo.Name = "channelNo";
            this.channelNo.ReadOnly = true;
            this.channelNo.Width = 72;
            // 
            // reason
            // 
            this.reason.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.reason.HeaderText = "录像原因";
            this.reason.Name = "reason";
            this.reason.ReadOnly = true;
            this.reason.Width = 84;
            // 
            // beginTime
            // 
            this.beginTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.beginTime.HeaderText = "开始时间";
            this.beginTime.Name = "beginTime";
            this.beginTime.ReadOnly = true;
            this.beginTime.Width = 84;
            // 
            // endTime
            // 
            this.endTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.endTime.HeaderText = "结束时间";
            this.endTime.Name = "endTime";
            this.endTime.ReadOnly = true;
            this.endTime.Width = 84;
            // 
            // fileType
            // 
            this.fileType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.fileType.HeaderText = "文件类型";
            this.fileType.Name = "fileType";
            this.fileType.ReadOnly = true;
            this.fileType.Width = 84;
            // 
            // fileSize
            // 
            this.fileSize.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.fileSize.HeaderText = "文件大小(MB)";
            this.fileSize.Name = "fileSize";
            this.fileSize.ReadOnly = true;
            this.fileSize.Width = 108;
            // 
            // downloadPercent
            // 
            this.downloadPercent.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle3.Format = "N2";
            dataGridViewCellStyle3.NullValue = null;
            this.downloadPercent.DefaultCellStyle = dataGridViewCellStyle3;
            this.downloadPercent.HeaderText = "下载进度(%)";
            this.downloadPercent.Name = "downloadPercent";
            this.downloadPercent.ReadOnly = true;
            this.downloadPercent.Width = 102;
            // 
            // fileName
            // 
            this.fileName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.fileName.HeaderText = "文件名";
            this.fileName.Name = "fileName";
            this.fileName.ReadOnly = true;
            this.fileName.Width = 160;
            // 
            // filePath
            // 
            this.filePath.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.filePath.HeaderText = "存储路径";
            this.filePath.MinimumWidth = 140;
            this.filePath.Name = "filePath";
            this.filePath.ReadOnly = true;
            // 
            // description1
            // 
            this.description1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.description1.HeaderText = "描述1";
            this.description1.MinimumWidth = 80;
            this.description1.Name = "description1";
            this.description1.ReadOnly = true;
            this.description1.Width = 80;
            // 
            // description2
            // 
            this.description2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.description2.HeaderText = "描述2";
            this.description2.MinimumWidth = 80;
            this.description2.Name = "description2";
            this.description2.ReadOnly = true;
            this.description2.Width = 80;
            // 
            // contextMenuStripLocal
            // 
            this.contextMenuStripLocal.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemOpenFile,
            this.toolStripMenuItemDel,
            this.toolStripMenuItemOpenFolder,
            this.ToolStripMenuItemExport});
            this.contextMenuStripLocal.Name = "contextMenuStrip";
            this.contextMenuStripLocal.Size = new System.Drawing.Size(158, 92);
            // 
            // toolStripMenuItemOpenFile
            // 
            this.toolStripMenuItemOpenFile.Name = "toolStripMenuItemOpenFile";
            this.toolStripMenuItemOpenFile.Size = new System.Drawing.Size(157, 22);
            this.toolStripMenuItemOpenFile.Text = "打开文件";
            this.toolStripMenuItemOpenFile.Click += new System.EventHandler(this.toolStripMenuItemOpenFile_Click);
            // 
            // toolStripMenuItemDel
            // 
            this.toolStripMenuItemDel.Name = "toolStripMenuItemDel";
            this.toolStripMenuItemDel.Size = new System.Drawing.Size(157, 22);
            this.toolStripMenuItemDel.Text = "删除";
            this.toolStripMenuItemDel.Click += new System.EventHandler(this.toolStripMenuItemDel_Click);
            // 
            // toolStripMenuItemOpenFolder
            // 
            this.toolStripMenuItemOpenFolder.Name = "toolStripMenuItemOpenFolder";
            this.toolStripMenuItemOpenFolder.Size = new System.Drawing.Size(157, 22);
            this.toolStripMenuItemOpenFolder.Text = "打开文件目录...";
            this.toolStripMenuItemOpenFolder.Click += new System.EventHandler(this.toolStripMenuItemOpenFolder_Click);
            // 
            // ToolStripMenuItemExport
            // 
            this.ToolStripMenuItemExport.Name = "ToolStripMenuItemExport";
            this.ToolStripMenuItemExport.Size = new System.Drawing.Size(157, 22);
            this.ToolStripMenuItemExport.Text = "文件导出";
            this.ToolStripMenuItemExport.Click += new System.EventHandler(this.ToolStripMenuItemExport_Click);
            // 
            // contextMenuStripRemote
            // 
            this.contextMenuStripRemote.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDownload,
            this.m_menuItemOpenMode,
            this.toolStripMenuItemFolder,
            this.ToolStripMenuItemDeleteFile,
            this.ToolStripMenuItemRemoteExport});
            this.contextMenuStripRemote.Name = "contextMenuStripRemote";
            this.contextMenuStripRemote.Size = new System.Drawing.Size(158, 114);
            this.contextMenuStripRemote.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripRemote_Opening);
            // 
            // toolStripMenuItemDownload
            // 
            this.toolStripMenuItemDownload.Name = "toolStripMenuItemDownload";
            this.toolStripMenuItemDownload.Size = new System.Drawing.Size(157, 22);
            this.toolStripMenuItemDownload.Text = "下载";
            this.toolStripMenuItemDownload.Click += new System.EventHandler(this.toolStripMenuItemDownload_Click);
            // 
            // m_menuItemOpenMode
            // 
            this.m_menuItemOpenMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemOpenModePlayBack,
            this.m_menuItemOpenModeSmartEyePlayer,
            this.m_menuItemOpenModeSystemPlayer});
            this.m_menuItemOpenMode.Name = "m_menuItemOpenMode";
            this.m_menuItemOpenMode.Size = new System.Drawing.Size(157, 22);
            this.m_menuItemOpenMode.Text = "打开方式";
            // 
            // m_menuItemOpenModePlayBack
            // 
            this.m_menuItemOpenModePlayBack.Name = "m_menuItemOpenModePlayBack";
            this.m_menuItemOpenModePlayBack.Size = new System.Drawing.Size(160, 22);
            this.m_menuItemOpenModePlayBack.Text = "回放";
            this.m_menuItemOpenModePlayBack.Click += new System.EventHandler(this.menuItemOpenModeToolStripMenuItem_Click);
            // 
            // m_menuItemOpenModeSmartEyePlayer
            // 
            this.m_menuItemOpenModeSmartEyePlayer.Name = "m_menuItemOpenModeSmartEyePlayer";
            this.m_menuItemOpenModeSmartEyePlayer.Size = new System.Drawing.Size(160, 22);
            this.m_menuItemOpenModeSmartEyePlayer.Text = "播放器";
            this.m_menuItemOpenModeSmartEyePlayer.Click += new System.EventHandler(this.menuItemOpenModeToolStripMenuItem_Click);
            // 
            // m_menuItemOpenModeSystemPlayer
            // 
            this.m_menuItemOpenModeSystemPlayer.Name = "m_menuItemOpenModeSystemPlayer";
            this.m_menuItemOpenModeSystemPlayer.Size = new System.Drawing.Size(160, 22);
            this.m_menuItemOpenModeSystemPlayer.Text = "系统默认播放器";
            this.m_menuItemOpenModeSystemPlayer.Click += new System.EventHandler(this.menuItemOpenModeToolStripMenuItem_Click);
            // 
            // toolStripMenuItemFolder
            // 
            this.toolStripMenuItemFolder.Name = "toolStripMenuItemFolder";
            this.toolStripMenuItemFolder.Size = new System.Drawing.Size(157, 22);
            this.toolStripMenuItemFolder.Text = "打开文件目录...";
            this.toolStripMenuItemFolder.Click += new System.EventHandler(this.toolStripMenuItemFolder_Click);
            // 
            // ToolStripMenuItemDeleteFile
            // 
            this.ToolStripMenuItemDeleteFile.Name = "ToolStripMenuItemDeleteFile";
            this.ToolStripMenuItemDeleteFile.Size = new System.Drawing.Size(157, 22);
            this.ToolStripMenuItemDeleteFile.Text = "删除";
            this.ToolStripMenuItemDeleteFile.Click += new System.EventHandler(this.ToolStripMenuItemDeleteFile_Click);
            // 
            // ToolStripMenuItemRemoteExport
            // 
            this.ToolStripMenuItemRemoteExport.Name = "ToolStripMenuItemRemoteExport";
            this.ToolStripMenuItemRemoteExport.Size = new System.Drawing.Size(157, 22);
            this.ToolStripMenuItemRemoteExport.Text = "文件导出";
            this.ToolStripMenuItemRemoteExport.Click += new System.EventHandler(this.ToolStripMenuItemExport_Click);
            // 
            // button_Frist
            // 
            this.button_Frist.Location = new System.Drawing.Point(13, 3);
            this.button_Frist.Name = "button_Frist";
            this.button_Frist.Size = new System.Drawing.Size(35, 23);
            this.button_Frist.TabIndex = 2;
            this.button_Frist.Text = "<<";
            this.button_Frist.UseVisualStyleBackColor = true;
            this.button_Frist.Click += new System.EventHandler(this.button_Frist_Click);
            // 
            // button_Prev
            // 
            this.button_Prev.Location = new System.Drawing.Point(62, 3);
            this.button_Prev.Name = "button_Prev";
            this.button_Prev.Size = new System.Drawing.Size(35, 23);
            this.button_Prev.TabIndex = 2;
            this.button_Prev.Text = "|<";
            this.button_Prev.UseVisualStyleBackColor = true;
            this.button_Prev.Click += new System.EventHandler(this.button_Prev_Click);
            // 
            // button_Next
            // 
            this.button_Next.Location = new System.Drawing.Point(111, 3);
            this.button_Next.Name = "button_Next";
            this.button_Next.Size = new System.Drawing.Size(35, 23);
            this.button_Next.TabIndex = 2;
            this.button_Next.Text = ">|";
            this.button_Next.UseVisualStyleBackColor = true;
            this.button_Next.Click += new System.EventHandler(this.button_Next_Click);
            // 
            // button_Last
            // 
            this.button_Last.Location = new System.Drawing.Point(160, 3);
            this.button_Last.Name = "button_Last";
            this.button_Last.Size = new System.Drawing.Size(35, 23);
            this.button_Last.TabIndex = 2;
            this.button_Last.Text = ">>";
            this.button_Last.UseVisualStyleBackColor = true;
            this.button_Last.Click += new System.EventHandler(this.button_Last_Click);
            // 
            // label_20
            // 
            this.label_20.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_20.AutoSize = false;
            this.label_20.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label_20.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_20.Location = new System.Drawing.Point(714, 8);
            this.label_20.Name = "label_20";
            this.label_20.Size = new System.Drawing.Size(19, 16);
            this.label_20.TabIndex = 3;
            this.label_20.Text = "20";
            this.label_20.Click += new System.EventHandler(this.label_20_Click);
            // 
            // label_50
            // 
            this.label_50.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_50.AutoSize = false;
            this.label_50.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_50.Location = new System.Drawing.Point(742, 8);
            this.label_50.Name = "label_50";
            this.label_50.Size = new System.Drawing.Size(19, 16);
            this.label_50.TabIndex = 3;
            this.label_50.Text = "50";
            this.label_50.Click += new System.EventHandler(this.label_50_Click);
            // 
            // label_100
            // 
            this.label_100.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_100.AutoSize = false;
            this.label_100.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_100.Location = new System.Drawing.Point(770, 8);
            this.label_100.Name = "label_100";
            this.label_100.Size = new System.Drawing.Size(25, 16);
            this.label_100.TabIndex = 3;
            this.label_100.Text = "100";
            this.label_100.Click += new System.EventHandler(this.label_100_Click);
            // 
            // label_all
            // 
            this.label_all.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_all.AutoSize = true;
            this.label_all.BackColor = System.Drawing.SystemColors.Control;
            this.label_all.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_all.Location = new System.Drawing.Point(804, 8);
            this.label_all.Name = "label_all";
            this.label_all.Size = new System.Drawing.Size(31, 14);
            this.label_all.TabIndex = 3;
            this.label_all.Text = "全部";
            this.label_all.Visible = false;
            this.label_all.Click += new System.EventHandler(this.label_all_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel1.Controls.Add(this.numericUpDown_CurrentPage);
            this.panel1.Controls.Add(this.button_Frist);
            this.panel1.Controls.Add(this.label_CurrentPage);
            this.panel1.Controls.Add(this.label_TotalPage);
            this.panel1.Controls.Add(this.label_Items);
            this.panel1.Controls.Add(this.label_all);
            this.panel1.Controls.Add(this.button_Prev);
            this.panel1.Controls.Add(this.label_100);
            this.panel1.Controls.Add(this.button_Next);
            this.panel1.Controls.Add(this.label_50);
            this.panel1.Controls.Add(this.button_Jump);
            this.panel1.Controls.Add(this.button_Last);
            this.panel1.Controls.Add(this.label_20);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 467);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(858, 29);
            this.panel1.TabIndex = 4;
            // 
            // numericUpDown_CurrentPage
            // 
            this.numericUpDown_CurrentPage.Location = new System.Drawing.Point(339, 4);
            this.numericUpDown_CurrentPage.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.numericUpDown_CurrentPage.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_CurrentPage.Name = "numericUpDown_CurrentPage";
            this.numericUpDown_CurrentPage.Size = new System.Drawing.Size(41, 21);
            this.numericUpDown_CurrentPage.TabIndex = 31;
            this.numericUpDown_CurrentPage.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label_CurrentPage
            // 
            this.label_CurrentPage.Location = new System.Drawing.Point(289, 8);
            this.label_CurrentPage.Name = "label_CurrentPage";
            this.label_CurrentPage.Size = new System.Drawing.Size(47, 16);
            this.label_CurrentPage.TabIndex = 3;
            this.label_CurrentPage.Text = "当前页:";
            this.label_CurrentPage.MouseHover += new System.EventHandler(this.label_TotalPage_MouseHover);
            // 
            // label_TotalPage
            // 
            this.label_TotalPage.Location = new System.Drawing.Point(213, 8);
            this.label_TotalPage.Name = "label_TotalPage";
            this.label_TotalPage.Size = new System.Drawing.Size(70, 16);
            this.label_TotalPage.TabIndex = 3;
            this.label_TotalPage.Text = "总页数:1";
            this.label_TotalPage.MouseHover += new System.EventHandler(this.label_TotalPage_MouseHover);
            // 
            // label_Items
            // 
            this.label_Items.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_Items.Location = new System.Drawing.Point(560, 8);
            this.label_Items.Name = "label_Items";
            this.label_Items.Size = new System.Drawing.Size(142, 16);
            this.label_Items.TabIndex = 3;
            this.label_Items.Text = "每页显示条目:";
            this.label_Items.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // button_Jump
            // 
            this.button_Jump.Location = new System.Drawing.Point(389, 3);
            this.button_Jump.Name = "button_Jump";
            this.button_Jump.Size = new System.Drawing.Size(42, 23);
            this.button_Jump.TabIndex = 2;
            this.button_Jump.Text = "跳转";
            this.button_Jump.UseVisualStyleBackColor = true;
            this.button_Jump.Click += new System.EventHandler(this.button_Jump_Click);
            // 
            // RecordCheckWorkingArea
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.dataGridViewRecord);
            this.Name = "RecordCheckWorkingArea";
            this.Size = new System.Drawing.Size(858, 496);
            this.Load += new System.EventHandler(this.RecordCheckWorkingArea_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRecord)).EndInit();
            this.contextMenuStripLocal.ResumeLayout(false);
            this.contextMenuStripRemote.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CurrentPage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Holds up to INFO_SIZE fetched slices of one device, channel and filter search.
        /// OnGetSearchResult stores slices; show serves a page from a slice that covers it, or asks
        /// m_searchRecords for a new slice when none does.
        /// </summary>
        public class RecordCache
        {
            public delegate void DeleShowRecords(IList records);// 回调，把得到的数据显示到界面
            public delegate void DeleSearchRecords(string szTargetId, GARNEMEX_SearchInfo searchInfo, GARNEMEX_Search_FileFilter fileFilter);// 回调，重新取数据
            /// <summary>
            /// Slot count read by clear; a change affects only caches cleared afterwards.
            /// </summary>
            public static int INFO_SIZE = 5;                    // 目前缓存的结果数量
            /// <summary>
            /// One fetched slice: iStart -1 marks an empty slot; otherwise records holds iCount
            /// results starting at iStart.
            /// </summary>
            public class Info
            {
                public int iStart;
                public int iCount;
                public List<GARNEMEX_Search_FileInfo> records;

                public Info()
                {
                    iStart = -1;
                }
            }
            /// <summary>
            /// Static callbacks shared by every cache: the RecordCheckWorkingArea constructor sets
            /// m_showRecords; m_searchRecords is not set in this class, and while it is null a miss
            /// does nothing.
            /// </summary>
            public static DeleShowRecords m_showRecords;    
            public static DeleSearchRecords m_searchRecords;
            public string szPuid;     // 设备Id
            public string szTargetId; // 通道id
            public int iTargetId;     // 视频源
            public int iTotal;        // 搜索结果条数

            /// <summary>
            /// Null until clear runs, which the first OnGetSearchResult with a new device, channel
            /// or filter does.
            /// </summary>
            public Info[] szInfo;     // 搜索到的结果
            private GARNEMEX_Search_FileFilter fileFilter;
            public void OnGetSearchResult(string szTargetId, GARNEMEX_SearchInfo searchInfo, 
                GARNEMEX_Search_FileFilter fileFilter, List<GARNEMEX_Search_FileInfo> records)
            {
                // A different device, channel or filter empties all slots first, so slices of
                // different searches never mix.
                if (this.szPuid != fileFilter.puID || this.iTargetId != fileFilter.iChannelIndex || !fileFilter.Equals(this.fileFilter))
                {
                    clear();
                }            
                
                this.szTargetId = szTargetId;
                this.szPuid = fileFilter.puID;
                this.iTargetId = fileFilter.iChannelIndex;
                // iTotal is the server-side total; it drives the page count and the end-of-results
                // checks.
                this.iTotal = searchInfo.iTotalCount;
                Info oneInfo = getAInfo(searchInfo);
                if (oneInfo != null)
                {
                    oneInfo.iStart = searchInfo.iPostition;
                    oneInfo.iCount = searchInfo.iCount;
                    oneInfo.records = records;
                }
                this.fileFilter = fileFilter;
            }

            private void clear()
            {
                szInfo = new Info[INFO_SIZE];
                for (int i = 0; i < INFO_SIZE; i++)
                {
                    szInfo[i] = new Info();
                }
            }

            /// <summary>
            /// Takes the first empty slot; when all are full, it replaces the slot whose start is
            /// farthest from the new position. Example: slots at 0, 100, 200, 300, 400 and a new
            /// slice at 500 replace the slot at 0.
            /// </summary>
            private Info getAInfo(GARNEMEX_SearchInfo searchInfo)
            {
                Info info = null;
                int maxDistance = 0;
                int distance = 0;
                foreach (Info p in szInfo)
                {
                    if (p.iStart == -1)
                    {
                        info = p;
                        break;
                    }
                    distance = Math.Abs(searchInfo.iPostition - p.iStart);
                    if(distance > maxDistance)
                    {
                        info = p;
                        maxDistance = distance;
                    }
                }
                return info;
            }

            /// <summary>
            /// Serves the range from iPosition of length iCount from a slice that covers it, or the
            /// rest of a slice that ends exactly at iTotal. Example: iTotal 130, a 30-record slice
            /// at 100, request 100 for 50: 130 &lt; 150 but equals iTotal, so the 30 records from
            /// offset 0 are returned. null means no slice fits.
            /// </summary>
            private IList getRecords(int iPosition, int iCount)
            {
                foreach (Info p in szInfo)
                {
                    if (p.iStart == -1)
                    {
                        continue;
                    }
                    if (p.iStart <= iPosition)
                    {
                        if ((p.iStart + p.iCount) >= (iPosition + iCount))
                        {
                            return p.records.GetRange(iPosition - p.iStart, iCount);
                        }
                        else if ((p.iStart + p.iCount) == iTotal)
                        {
                            int i = iPosition - p.iStart;
                            return p.records.GetRange(i, p.records.Count - i);
                        }
                    }
                }
                return null;
            }

            public void show(int iPosition, int iCount)
            {            
                // With a positive iCount this test reduces to iPosition < iTotal, so a start at or
                // past the end shows nothing.
                if ((iPosition + iCount) <= iTotal || iPosition < iTotal)
                {
                    IList record = getRecords(iPosition, iCount);
                    if (record != null)
                    {
                        if (m_showRecords != null)
                            m_showRecords(record);
                    }
                    else if(m_searchRecords != null)
                    {
                        GARNEMEX_SearchInfo searchInfo = new GARNEMEX_SearchInfo();
                        // A miss requests 100 records from iPosition; such a slice covers five
                        // pages of 20 or two of 50.
                        searchInfo.iCount = 100;
                        searchInfo.iPostition = iPosition;
                        searchInfo.iType = 1;
                        
                        if (m_searchRecords != null)
                            m_searchRecords(szTargetId, searchInfo, fileFilter);  
                    }
                }
               
            }
        }

        #region 枚举类型
        /// <summary>
        /// 记录类型
        /// </summary>
        public enum RecordType
        {
            /// <summary>
            /// Local rows come from disk; Device and Remote rows are search results whose download
            /// percent is checked against the save folder.
            /// </summary>
            Local = 0,    // 本地录像
            Device = 1,   // 远程查询 - 前端 
            Remote = 2,   // 远程查询 - 存储
        }

        public enum OpenMode
        {
            /// <summary>
            /// OPEN_MODE_DEFAULT and OPEN_MODE_SMARTEYE_PLAYER both start Player.exe in openFile.
            /// </summary>
            OPEN_MODE_DEFAULT, // 系统配置默认打开方式
            OPEN_MODE_SYSTEM_PLAYER, // 调用系统播放器播放
            OPEN_MODE_SMARTEYE_PLAYER, // SmartEye播放器
            OPEN_MODE_SMARTEYE_PLAYBACK, // SmartEye本地回放功能
        }

        public enum EmumDownloadProgressType
        {
            /// <summary>
            /// DOWNLOAD progress is held below 100 in onFtpDownloadProgress; DOWNLOAD_CLOSED
            /// progress is stored as given.
            /// </summary>
            DOWNLOAD = 0,//下载进度
            DOWNLOAD_CLOSED = 1,//stop click the download 
        }
        #endregion
    }

}
