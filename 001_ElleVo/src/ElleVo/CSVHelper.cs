/*
 * Holds helpers for a Windows Forms management client. CSVHelper reads and writes CSV files
 * through DataTable, and keeps a per-device key table in which BindDataTable deletes before
 * adding, so each PuID has at most one row and its key is stored as Base64. The map line types
 * turn a managed line description into native structs in unmanaged memory and create the line
 * through the map adapter. Later points are pushed one at a time, while the managed point list
 * keeps the full history. GlobalPage builds every page around one shared ManagerGlobalParam, and
 * SetMainPage must run before CuAdapter.logout, which clears the main page along with session,
 * user and NRU state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using SPMapFacade.SPMap.SPMapEvent;

namespace ElleVo
{
    /// <summary>
    /// Static helpers only: no state is kept between calls, so each method works only on the
    /// DataTable or file it is given.
    /// </summary>
    public class CSVHelper
    {
        /// <summary>
        /// 设备密钥表的列：设备号、密钥、算法
        /// </summary>
        private const string KEY_TABLE_PUID = "PuID";
        private const string KEY_TABLE_KEY = "key";
        private const string KEY_TABLE_ALGO = "Arithmetic";

        /// <summary>
        /// 在设备密钥表中添加设备的一行，已有该设备时替换它
        /// </summary>
        public static void BindDataTable(ref DataTable table, string puId, string key, string algo)
        {
            // Columns are created only on a table that has none, so an empty DataTable can be
            // passed in. A table that already has other columns must already contain these three
            // names, or the row indexers below throw.
            if (table.Columns.Count == 0)
            {
                table.Columns.Add(KEY_TABLE_PUID, typeof(String));
                table.Columns.Add(KEY_TABLE_KEY, typeof(String));
                table.Columns.Add(KEY_TABLE_ALGO, typeof(String));
            }
            // Deleting first keeps at most one row per device: binding the same PuID twice leaves
            // only the second key and algorithm.
            DelDataTable(ref table, puId);
            DataRow row = table.NewRow();
            row[KEY_TABLE_PUID] = puId;
            // the key column is kept in Base64, as its readers decode it (DecodeBase64)
            row[KEY_TABLE_KEY] = Convert.ToBase64String(Encoding.UTF8.GetBytes(key));
            row[KEY_TABLE_ALGO] = algo;
            table.Rows.Add(row);
        }

        /// <summary>
        /// 设备那一行中某列的值，没有时为 ""
        /// </summary>
        public static string FindDataTable(DataTable table, string puId, string column)
        {
            // Returns "" both when a needed column is missing and when no row matches, so callers
            // cannot tell an absent device from an empty value.
            if (!table.Columns.Contains(KEY_TABLE_PUID) || !table.Columns.Contains(column))
            {
                return "";
            }
            foreach (DataRow row in table.Rows)
            {
                // The comparison is exact and case-sensitive, and the first matching row wins.
                if (row[KEY_TABLE_PUID].ToString() == puId)
                {
                    // A DBNull cell reads back as "".
                    return row[column].ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Removes every row whose PuID text equals puId. A table without the PuID column is left
        /// untouched.
        /// </summary>
        public static void DelDataTable(ref DataTable table, string puId)
        {
            if (!table.Columns.Contains(KEY_TABLE_PUID))
            {
                return;
            }
            // Walking from the last index down keeps RemoveAt from shifting rows that have not
            // been visited yet. With rows A, A, B walked forward, removing index 0 would move the
            // second A to index 0, and the loop would skip it.
            for (int i = table.Rows.Count - 1; i >= 0; i--)
            {
                if (table.Rows[i][KEY_TABLE_PUID].ToString() == puId)
                {
                    table.Rows.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Reverses the Base64 step of BindDataTable under the named encoding:
        /// DecodeBase64("utf-8", "YWI=") gives "ab". Text that is not valid Base64 makes
        /// FromBase64String throw FormatException, and an unknown encoding name makes GetEncoding
        /// throw.
        /// </summary>
        public static string DecodeBase64(string encoding, string s)
        {
            return Encoding.GetEncoding(encoding).GetString(Convert.FromBase64String(s));
        }

        /// <summary>
        /// Appends one row of string values by position. String columns are created from strHead
        /// only while the table has neither rows nor columns.
        /// </summary>
        public static void BindDataTable(DataTable table, string[] strHead, string[] strTable)
        {
            // An empty value array adds nothing, not even the header columns.
            if (strTable.Length == 0)
            {
                return;
            }
            if (table.Rows.Count == 0 && table.Columns.Count == 0)
            {
                for (int i = 0; i < strHead.Length; i++)
                {
                    table.Columns.Add(strHead[i], typeof(String));
                }
            }
            DataRow row = table.NewRow();
            // Values map to columns by index. More values than columns makes the indexer throw,
            // while fewer leave the remaining cells DBNull.
            for (int i = 0; i < strTable.Length; i++)
            {
                row[i] = strTable[i];
            }
            table.Rows.Add(row);
        }

        /// <summary>
        /// Asks the user for a .csv file and parses it with ReadCSV. Cancelling the dialog leaves
        /// the name empty, so null is returned instead of a table.
        /// </summary>
        public static DataTable OpenCSV()
        {
            DataTable dt = new DataTable();
            string fileName = string.Empty;
            OpenFileDialog opDlg = new OpenFileDialog();
            opDlg.DefaultExt = "csv";
            opDlg.Filter = "csv|*.csv";
            DialogResult result = opDlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                fileName = opDlg.FileName;
            }
            if (fileName == null || fileName.Trim() == "")
            {
                return null;
            }
            return ReadCSV(fileName);
        }

        /// <summary>
        /// Reads a CSV file as OpenCSV does after its dialog: the first line names the columns.
        /// </summary>
        public static DataTable ReadCSV(string fileName)
        {
            DataTable dt = new DataTable();
            // FileShare.ReadWrite lets the file be read while another program still has it open
            // for writing.
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            // A byte order mark in the file is honoured; otherwise the bytes are read as UTF-8.
            StreamReader sr = new StreamReader(fs, Encoding.UTF8);
            string strLine = "";
            string[] aryLine = null;
            string[] tableHead = null;
            int columnCount = 0;
            bool IsFirst = true;
            while ((strLine = sr.ReadLine()) != null)
            {
                // Whitespace-only lines are skipped everywhere, including before the header, so
                // the first non-blank line becomes the header.
                if (strLine.Trim() == "")
                {
                    continue;
                }
                if (IsFirst == true)
                {
                    tableHead = strLine.Split(',');
                    IsFirst = false;
                    columnCount = tableHead.Length;
                    //创建列
                    for (int i = 0; i < columnCount; i++)
                    {
                        // A blank header name adds no column. Columns are typed string because
                        // that is the DataColumn default, and a repeated name makes Columns.Add
                        // throw DuplicateNameException.
                        if (tableHead[i].Trim() != String.Empty)
                        {
                            DataColumn dcColumn = new DataColumn(tableHead[i]);
                            dt.Columns.Add(dcColumn);
                        }
                    }
                }
                else
                {
                    // Fields are split on every comma and trimmed, and j stops at the smaller of
                    // the column and field counts. Under a two-column header, row "1,2,3" keeps
                    // "1" and "2", and row "1" leaves the second cell DBNull.
                    aryLine = strLine.Split(',');
                    DataRow dr = dt.NewRow();
                    for (int j = 0; j < dr.ItemArray.Length && j < aryLine.Length; j++)
                    {
                        dr[j] = aryLine[j].Trim();
                    }
                    dt.Rows.Add(dr);
                }
            }
            // aryLine is set only once a data row has been read, so a header-only or empty file
            // gets no sort. The sort applies to DefaultView by the first header text; the rows of
            // dt itself stay in file order.
            if (aryLine != null && aryLine.Length > 0)
            {
                dt.DefaultView.Sort = tableHead[0] + " " + "asc";
            }

            fs.Close();
            sr.Close();
            return dt;
        }
        /// <summary>
        /// 将DataTable数据保存为Csv文件
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fullPath"></param>
        public static void SaveCSV(DataTable dt, string fullPath)
        {
            FileInfo fi = new FileInfo(fullPath);
            // Missing parent folders are created so the FileStream below can open the path.
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            // FileMode.Create replaces any existing file. Encoding.UTF8 writes a byte order mark
            // first, which ReadCSV's reader consumes.
            FileStream fs = new FileStream(fullPath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8);
            string data = "";
            //写出列名称
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // Column names are written as they are, without the quoting applied to cell values
                // below.
                data += dt.Columns[i].ColumnName.ToString();
                if (i < dt.Columns.Count - 1)
                {
                    data += ",";
                }
            }
            sw.WriteLine(data);
            //写出各行数据
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                data = "";
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    string str = dt.Rows[i][j].ToString();
                    str = str.Replace("\"", "\"\"");//英文双引号需要换成两个双引号
                    if (str.Contains(',') || str.Contains('"')
                        || str.Contains('\r') || str.Contains('\n')) //含逗号、双引号或换行时，需要在前后加英文双引号
                    {
                        // Example: cell a"b,c becomes a""b,c after doubling, then contains a comma
                        // and a quote, so it is written as "a""b,c". A cell holding a line break
                        // is quoted the same way, which keeps the row a single CSV record.
                        str = string.Format("\"{0}\"", str);
                    }
                    data += str;
                    if (j < dt.Columns.Count - 1)
                    {
                        data += ",";
                    }
                }
                sw.WriteLine(data);
            }
            // Closing the writer first flushes its buffer into fs; closing fs first would drop any
            // text still buffered.
            sw.Close();
            fs.Close();

        }

        /// <summary>
        /// Returns the chosen folder, or "" when the dialog is cancelled.
        /// </summary>
        public static String getOpenFilePath()
        {
            String path = "";
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                path = folderBrowserDialog.SelectedPath;
            }
            return path;
        }

        /// <summary>
        /// Uses the same dialog and parsing as OpenCSV and ReadCSV, with two differences: the
        /// header is the first line starting with * or "*, and one level of surrounding quotes is
        /// cut from each field.
        /// </summary>
        public static DataTable OpenUserGroupCSV()
        {
            DataTable dt = new DataTable();
            string fileName = string.Empty;
            OpenFileDialog opDlg = new OpenFileDialog();
            opDlg.DefaultExt = "csv";
            opDlg.Filter = "csv|*.csv";
            DialogResult result = opDlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                fileName = opDlg.FileName;
            }
            if (fileName == null || fileName.Trim() == "")
            {
                return null;
            }
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            StreamReader sr = new StreamReader(fs, Encoding.UTF8);
            string strLine = "";
            string[] aryLine = null;
            string[] tableHead = null;
            int columnCount = 0;
            bool IsFirst = true;
            while ((strLine = sr.ReadLine()) != null)
            {
                if (strLine.Trim() == "")
                {
                    continue;
                }
                if (IsFirst == true)
                {
                    // Until such a line is found every line is ignored, so a file without one
                    // yields a table with no columns and no rows. The header texts, asterisk and
                    // quotes included, become the column names.
                    if (strLine.StartsWith("\"*") ||
                        strLine.StartsWith("*"))
                    {
                        tableHead = strLine.Split(',');
                        IsFirst = false;
                        columnCount = tableHead.Length;

                        //创建列
                        for (int i = 0; i < columnCount; i++)
                        {
                            if (tableHead[i].Trim() != String.Empty)
                            {
                                DataColumn dcColumn = new DataColumn(tableHead[i]);
                                dt.Columns.Add(dcColumn);
                            }
                        }
                    }
                }
                else
                {
                    aryLine = strLine.Split(',');
                    DataRow dr = dt.NewRow();
                    for (int j = 0; j < dr.ItemArray.Length && j < aryLine.Length; j++)
                    {
                        String temp = aryLine[j].Trim();
                        // Only the first character is checked, and the last character is dropped
                        // as the closing quote. So "abc" gives abc, "" gives an empty string, and
                        // a lone " is kept as it is.
                        if (temp.StartsWith("\"") &&
                            temp.Length >= 2)
                        {
                            temp = temp.Substring(1, temp.Length - 2);
                        }

                        dr[j] = temp;
                    }
                    dt.Rows.Add(dr);
                }
            }
            // Unlike ReadCSV, ToTable copies the rows into a new table in sorted order, so the
            // returned rows themselves are sorted by the text of the first column.
            if (aryLine != null && aryLine.Length > 0)
            {
                dt.DefaultView.Sort = tableHead[0] + " " + "ASC";
                dt = dt.DefaultView.ToTable();
            }

            fs.Close();
            sr.Close();
            return dt;
        }
    }
}

namespace SPMapFacade.SPMap.SPMapMember.SPMAPLine
{
    /// <summary>
    /// Wraps one native map line: the constructor creates it, and Handle is the native line that
    /// later updates address.
    /// </summary>
    public class MAPFoldLine
    {
        private bool _isCreateLineSuss;
        public MAPFoldLine(SPMapFacade.SPMap.SPMapMember.SPMAPLine.SPMAPLineInfo.MAPLineInfo info,
           SPMapFacade.SPMap.SPMapMember.SPMAPLine.MAPLineParam param)
        {
            this.Info = info;
            this.Param = param;
            // Creation happens in the constructor, so a failed line still yields an object.
            // Callers must check IsCreateLineSuss before using Handle, which stays IntPtr.Zero on
            // failure.
            if (!Init())
            {
                this._isCreateLineSuss = false;
                return;
            }
            this._isCreateLineSuss = true;
        }
        /// <summary>
        /// 是否添加地图标签成功
        /// </summary>
        public bool IsCreateLineSuss
        {
            get { return _isCreateLineSuss; }
        }

        private Boolean Init()
        {
            // Both structs are copied into unmanaged blocks and freed right after the create call
            // whatever its result, so they are valid only during that call.
            IntPtr ptr_LineInfo = Info.GetCPtrMapLineInfo();
            IntPtr ptr_LineParam = Param.GetCPtrMapLineParam();
            IntPtr ptrLine = IntPtr.Zero;
            // ptrLine receives the native line on success. The map comes from
            // MAPSDKHandle.GetMapHandle(), while Info.MapHandle travels separately inside the info
            // struct as pMap.
            int iret = SelraRix.BVMapAdapter.ManagedLayer_BVMapCreateLine(MAPSDKHandle.GetMapHandle(), ref ptrLine, ptr_LineInfo, ptr_LineParam);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr_LineInfo);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr_LineParam);
            if (SelraRix.BVSDKAdapter.SUCCEEDED(iret))
            {
                this.Handle = ptrLine;
                return true;
            }

            SPDebugFacade.DebugHelper.Printf("地图线创建失败, 错误码: " + iret.ToString());
            return false;
        }
        /// <summary>
        /// Sends only the new point to the native line and, on success, appends it to Param.Points.
        /// Param thus stays the full managed point list while each update carries one point. A null
        /// point or a failed update returns false and leaves Param unchanged.
        /// </summary>
        public Boolean AddPoint(SPMapFacade.SPMap.SPMapEvent.MAPPoint point)
        {
            if (point == null)
            {
                return false;
            }
            // Working on a clone keeps Param.Points intact while the single-point list is
            // marshalled. The clone's points are new MAPPoint objects, so clearing them touches
            // nothing shared.
            SPMapFacade.SPMap.SPMapMember.SPMAPLine.MAPLineParam
                param = (SPMapFacade.SPMap.SPMapMember.SPMAPLine.MAPLineParam)this.Param.Clone();
            param.Points.Clear();
            param.Points.Add(point);
            IntPtr ptr_LineParam = param.GetCPtrMapLineParam();
            try
            {
                int iRetCode = SelraRix.BVMapAdapter.ManagedLayer_BVMapUpdateLine(MAPSDKHandle.GetMapHandle(), Handle, ptr_LineParam);
                if (SelraRix.BVSDKAdapter.SUCCEEDED(iRetCode))
                {
                    // The point is appended only after the native update succeeded, so the managed
                    // list never gains a point the native call rejected.
                    Param.Points.Add(point);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions from marshalling or the native call are printed to the console and
                // reported as false.
                System.Console.WriteLine(ex.Message + "\n" + ex.StackTrace);
            }

            return false;

        }

        /// <summary>
        /// Native line from Init; IntPtr.Zero until creation succeeds.
        /// </summary>
        public IntPtr Handle { set; get; }
        public SPMapFacade.SPMap.SPMapMember.SPMAPLine.SPMAPLineInfo.MAPLineInfo Info { set; get; }
        /// <summary>
        /// Managed flags and full point list of the line; AddPoint appends to it.
        /// </summary>
        public SPMapFacade.SPMap.SPMapMember.SPMAPLine.MAPLineParam Param { set; get; }

        /// <summary>
        /// 判断地图标签是否相同
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Two lines are equal when their Info.ID strings are equal, whatever their handles or
            // points.
            return (obj as MAPFoldLine).Info.ID.Equals(this.Info.ID);
        }
        /// <summary>
        /// HashCode用于判断覆盖成员判断
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}

namespace SPMapFacade.SPMap.SPMapMember.SPMAPLine
{
    public class MAPLineParam : ICloneable
    {
        /// <summary>
        /// The incoming list is copied into a new List, so later changes to the caller's list do
        /// not change Points. The MAPPoint objects themselves are shared.
        /// </summary>
        public MAPLineParam(Boolean isShowInfo,
                         Boolean isCleanOldPoints,
                        List<SPMapEvent.MAPPoint> point)
        {
            IsShowInfo = isShowInfo;
            IsCleanOldPoints = isCleanOldPoints;
            Points = new List<SPMapFacade.SPMap.SPMapEvent.MAPPoint>();
            foreach (var item in point)
            {
                Points.Add(item);
            }
        }
        /// <summary>
        /// Both flags default to false.
        /// </summary>
        public MAPLineParam(List<SPMapEvent.MAPPoint> point)
            : this(false, false, point)
        {
        }

        /// <summary>
        /// 是否显示信息
        /// </summary>
        public Boolean IsShowInfo { set; get; }
        /// <summary>
        /// 多边形类型
        /// </summary>
        public int PloyType { set; get; }
        /// <summary>
        /// 是否清除旧点
        /// </summary>
        public Boolean IsCleanOldPoints { set; get; }

        /// <summary>
        /// 图形坐标
        /// </summary>
        public List<SPMapFacade.SPMap.SPMapEvent.MAPPoint> Points { set; get; }
        /// <summary>
        /// 描述
        /// </summary>
        public string Description { set; get; }


        /// <summary>
        /// Builds the native parameter struct. The point array lives in a separate HGlobal block
        /// referenced by pPoint, not inside the struct.
        /// </summary>
        public SelraRix.BVMapAdapter.BVMAP_LineParam GetCMapLineParam()
        {
            SelraRix.BVMapAdapter.BVMAP_LineParam cMAPLineParam = new SelraRix.BVMapAdapter.BVMAP_LineParam();
            //系统标准属性
            cMAPLineParam.iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.BVMapAdapter.BVMAP_LineParam));
            cMAPLineParam.bShowInfo = IsShowInfo ? 1 : 0;
            cMAPLineParam.bCleanOldPoints = IsCleanOldPoints ? 1 : 0;
            // iPoint counts the managed points. With none it stays 0, even though pPoint below
            // gets a placeholder.
            cMAPLineParam.iPoint = Points.Count;
            cMAPLineParam.iPolyType = PloyType;
            //需求释放
            cMAPLineParam.pPoint = System.Runtime.InteropServices.Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SelraRix.BVMapAdapter.BVMAP_Point)) * Points.Count);
            // Points are written back to back: point i sits at offset i times the size of
            // BVMAP_Point, so the third point starts at twice that size.
            if (Points.Count > 0)
            {
                IntPtr ptr = cMAPLineParam.pPoint;
                for (int i = 0; i < Points.Count; i++)
                {
                    Marshal.StructureToPtr(Points[i].GetCPoint(), ptr, false);
                    ptr = ptr + Marshal.SizeOf(typeof(SelraRix.BVMapAdapter.BVMAP_Point));
                }
            }
            else
            {
                // With an empty list, pPoint is replaced by a pointer to one point at (0, 0), so
                // the struct always points at a filled point block.
                cMAPLineParam.pPoint = new SPMapFacade.SPMap.SPMapEvent.MAPPoint(0m, 0m).GetCPtrPoint();
            }
            return cMAPLineParam;

        }
        /// <summary>
        /// Copies the struct from GetCMapLineParam into a new HGlobal block. The caller owns that
        /// block and frees it with FreeHGlobal, as Init does.
        /// </summary>
        public IntPtr GetCPtrMapLineParam()
        {
            IntPtr devicePtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SelraRix.BVMapAdapter.BVMAP_LineParam)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(this.GetCMapLineParam(), devicePtr, false);
            return devicePtr;
        }

        /// <summary>
        /// Each point is rebuilt from Lng and Lat, so the copy's list and points are independent of
        /// this one, which is what AddPoint relies on.
        /// </summary>
        public object Clone()
        {
            List<SPMapEvent.MAPPoint> newPoints = new List<SPMapEvent.MAPPoint>();
            foreach (var item in Points)
            {
                newPoints.Add(new SPMapEvent.MAPPoint(item.Lng, item.Lat));
            }
            return new MAPLineParam(this.IsShowInfo, this.IsCleanOldPoints, newPoints);
        }
    }
}

namespace SPMapFacade.SPMap.SPMapMember.SPMAPLine.SPMAPLineInfo
{
    /// <summary>
    /// Managed description of a line's identity, size limit and look, turned into the native
    /// BVMAP_LineInfo when the line is created.
    /// </summary>
    public class MAPLineInfo
    {
        public MAPLineInfo(IntPtr mapHandle, String id, String name, int maxPointCout, MAPLineBaseAttribute baseAttribute)
        {
            MapHandle = mapHandle;
            ID = id;
            Name = name;
            MaxPointCount = maxPointCout;
            BaseAttribute = baseAttribute;
        }
        public IntPtr MapHandle { set; get; }
        public String ID { set; get; }
        public String Name { set; get; }
        public int MaxPointCount { set; get; }
        public MAPLineBaseAttribute BaseAttribute { set; get; }


        /// <summary>
        /// The options struct is embedded by value from BaseAttribute, so BaseAttribute must be set
        /// or this throws NullReferenceException.
        /// </summary>
        public SelraRix.BVMapAdapter.BVMAP_LineInfo GetCMAPLineInfo()
        {
            return new SelraRix.BVMapAdapter.BVMAP_LineInfo()
            {
                iMaxPointCount = MaxPointCount,
                iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.BVMapAdapter.BVMAP_LineInfo)),
                szLine = BaseAttribute.GetCMapLineOpetion(),
                pMap = MapHandle,
                sID = (ID),
                sName = (Name)
            };
        }
        /// <summary>
        /// Allocates and fills an HGlobal copy of the info struct; Init frees it right after the
        /// create call.
        /// </summary>
        public IntPtr GetCPtrMapLineInfo()
        {
            IntPtr ptrInfo = System.Runtime.InteropServices.Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SelraRix.BVMapAdapter.BVMAP_LineInfo)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(this.GetCMAPLineInfo(), ptrInfo, false);
            return ptrInfo;
        }

    }
    public class MAPLineBaseAttribute
    {
        public MAPLineBaseAttribute(MAPLineColor lineColor,
                                   MAPLineStyle lineStyle,
                                   int lineWeight,
                                   float opactity)
        {
            LineColor = lineColor;
            LineStyle = lineStyle;
            LineWeight = lineWeight;
            Opacity = opactity;
        }
        public MAPLineColor LineColor { set; get; }
        public int LineWeight { set; get; }
        public float Opacity { set; get; }
        public MAPLineStyle LineStyle { set; get; }


        /// <summary>
        /// Color and style enums pass to native code as their integer values. As with the other
        /// native structs here, iSize is the struct's marshalled size.
        /// </summary>
        public SelraRix.BVMapAdapter.BVMAP_LineOptions GetCMapLineOpetion()
        {
            return new SelraRix.BVMapAdapter.BVMAP_LineOptions()
            {
                fOpacity = Opacity,
                iColor = (int)LineColor,
                iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.BVMapAdapter.BVMAP_LineOptions)),
                iStyle = (int)LineStyle,
                iWeight = LineWeight
            };
        }
    }
}

namespace ElleVo
{
    #region TreeView 屏蔽双击
    /// <summary>
    /// TreeView that ignores left-button double-clicks.
    /// </summary>
    class TreeViewEx : System.Windows.Forms.TreeView
    {
        protected override void WndProc(ref Message m)
        {
            // 0x0203 is the Win32 left-button double-click message. Returning without calling
            // base.WndProc keeps the control's own double-click handling from running.
            if (m.Msg == 0x0203)
            {
                m.Result = (IntPtr)0;
                return;
            }
            base.WndProc(ref m);
        }
    }
    #endregion

    #region ManagerGlobalParam
    /// <summary>
    /// Shared state for the manager component, handed to every page and adapter; it registers with
    /// the base as ComponentType.Manager.
    /// </summary>
    public class ManagerGlobalParam : SelraRix.GlobalParam
    {
        /// <summary>
        /// Set by its owner; CuAdapter.logout reaches the main page through it.
        /// </summary>
        public GlobalPage globalPage;
        public ManagerGlobalParam() 
            : base(SelraRix.GlobalParam.ComponentType.Manager)
        {

        }

        /// <summary>
        /// Casts the base's cuToInterface; an object of another type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public InterfaceAdapter interfaceAdapter
        {
            get
            {
                return (InterfaceAdapter)cuToInterface;
            }
        }

        /// <summary>
        /// Forwards to the base Dispose.
        /// </summary>
        public void Dispose()
        {
            base.Dispose();
        }

    }
    #endregion ManagerGlobalParam

    #region CuAdapter
    /// <summary>
    /// Performs logout for the manager component through the shared ManagerGlobalParam.
    /// </summary>
    class CuAdapter : SelraRix.InterfaceToCu
    {
        private ManagerGlobalParam m_globalParam;

        public CuAdapter(ManagerGlobalParam global)
            : base(global)
        {
            m_globalParam = global;
        }

        /// <summary>
        /// The session first logs out from the configured login IP and port. Then dialogs, the
        /// retry timer, user group data, the current user, the main page, queued net commands and
        /// NRU data are cleared in that order. globalPage.mainPage must already be set through
        /// SetMainPage, or the main page step throws.
        /// </summary>
        public override void logout()
        {
            //退出账号
            m_globalParam.garnemexSession.logout(m_globalParam.config.LoginIp, m_globalParam.config.LoginPort);
            m_globalParam.garnemexDialog.onLogoutClearDialog(null);
            m_globalParam.garnemexSession.releaseRetryPuTimer();
            m_globalParam.userGroupInfo.clearResource();
            new SelraRix.UserGroupInfo.GroupInfo("");
            m_globalParam.currentUser = null;
            m_globalParam.globalPage.mainPage.ClearResource();
            m_globalParam.netCmdSender.clearNetCmdListAll();
            m_globalParam.nruManager.clearResource();
        }
    }
    #endregion CuAdapter
}

namespace ElleVo
{
#region 全局数据
    //全局信息
    public class GlobalPage
    {
        /// <summary>
        /// The shared parameter object handed to every page built here and updated by SetMainPage.
        /// </summary>
        private ManagerGlobalParam m_globalParam;

        /// <summary>
        /// Stays null until SetMainPage is called.
        /// </summary>
        public BVManager mainPage;                  //主页面
        public Panel panelMainPage;                 //主页面Panel


        //左侧子页面
        public ElleVo.PUControlManager.PuConf_StartInfo puConfigStartInfo;
        public ElleVo.PUControlManager.PuConf_Channel puConfigChannel;
        public ElleVo.PUControlManager.PuConf_SourceOfInput puConfigSourceOfInput;
        public PuConf_SerialPortConf puConfigSerialPortConf;
        public PuConf_PTZConf puPtzConf;
        public ElleVo.PUControlManager.PuConf_AudioIn puConfigAudioIn;
        public ElleVo.PUControlManager.PuConf_AudioOut puConfigAudioOut;
        public ElleVo.PUControlManager.PuConf_VideoIn puConfigVideoIn;
        public ElleVo.PUControlManager.PuConf_StorageSchedule puConfigStorageSchedule;
        public ElleVo.PUControlManager.PuConf_GPS puConfigGPS;
        public ElleVo.PUControlManager.PuConf_AlertIn puConfigAlertIn;
        public ElleVo.PUControlManager.PuConf_AlertOut puConfigAlertOut;
        public ElleVo.PUControlManager.PuConf_Storage puConfigStorage;
        public PuConf_PuServers puConfigPuServer;
        public PuConf_Infrared puConfigInfrared;
        public DeviceAuth deviceAuth;
        public PuConf_RecordStatus puConfigRecordStatus;
        public ElleVo.PUControlManager.PuConf_Ethernet puConfigEthernet;
        public ElleVo.PUControlManager.PuConf_RadioNetwork puConfigRadioNet;
        public ElleVo.PUControlManager.PuConf_Wifi puConfigWifi;
        public ElleVo.PUControlManager.PuConf_LinkAction puConfigLinkAction;
        public ElleVo.PUControlManager.PuConf_CarInfo puConfigCarInfo;
        public ElleVo.PUControlManager.PuConf_PoliceInfo puConfigPoliceInfo;

        //左侧主页面
        public PUManageLeftSetting deviceLeft;
        public UserManageLeftSetting userLeft;
        public LogManageLeftSetting logLeft;
        public ElleVo.DecoderManager.DecoderManagerLeftSetting decoderManagerLeft;
        public ElleVo.NRUManager.NRUManageLeftSetting nruLeft;
        public ElleVo.VTDUManager.VTDUManageLeftSetting vtduLeft;
        public ElleVo.CentralServerManager.CentralServerManagerLeftSetting centralServerManagerLeft;
        public ElleVo.AlarmEventManager.AlarmManageLeftSetting alarmLeft;
        public ElleVo.PathManager.PathManagerLeftSetting pathLeft;
        public ElleVo.RoutePlanning.RoutePlanLeftSetting routeLeft;

        //右侧主页面
        public SelraRix.Configuration loginConfigure;
        public ShowGroupInfo groupInfo;                     //显示群组信息
        public ShowUserInfo userInfo;                       //显示用户信息
        public ShowOnlineUserList OnlineUserInfo;           //显示在线用户信息
        public ElleVo.NRUManager.NRU_Conf_Nru_Info nruInfo;// 显示 NRU 信息
        public ElleVo.NRUManager.Nru_Conf_Schedule_Info nruScheduleInfo;
        public ElleVo.VTDUManager.VTDU_Info vtduInfo;// 显示 VTDU 信息
        public ElleVo.CentralServerManager.CentralServer_Info centralServerInfo;
        public ElleVo.AlarmEventManager.ShowAlarmEventActionInfo alarmEventActionInfo;     //显示运动、摄像机故障、磁盘故障、GPS轨迹事件联动等
        public ElleVo.AlarmEventManager.UCShowBatchAlarmLinkageInfo batchAlarmLinkageInfo;//告警事件联动批量修改
        public ElleVo.PUControlManager.UserControlRemotePuGroup userControlRemotePuGroup;  //地址组操作
        public ShowLogQurryResult logQurryResult;                               //查询日志结果
        public ElleVo.DecoderManager.DecDevice_StartInfo decoderDeviceStartInfo;           //解码设备启动信息
        public ElleVo.DecoderManager.DecoderOptions decoderOptions;                //解码设备增减
        public ElleVo.DecoderManager.DecChan_StartInfo decoderChannelStartInfo;   //解码设备通道信息
        public ElleVo.DecoderManager.DecoderChanStatus decoderChanStatus;   //解码设备通道状态
        public ElleVo.DecoderManager.DisChan_StartInfo displayChannelStartInfo;  //屏幕通道信息
        public ElleVo.DecoderManager.DisplayChanStatus displayChanStatus;          //屏幕通道层叠信息
        public ElleVo.PUControlManager.PuConf_ChannelStatus puChannelStatus;   //设备通道状态

        /// <summary>
        /// Creates the main panel and each page eagerly, all sharing the one globalParam; the main
        /// page is not created here.
        /// </summary>
        public GlobalPage(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            panelMainPage = new Panel();


            // 左侧子页面 
            deviceLeft = new PUManageLeftSetting(globalParam);
            userLeft = new UserManageLeftSetting(m_globalParam);
            logLeft = new LogManageLeftSetting(m_globalParam);
            decoderManagerLeft = new ElleVo.DecoderManager.DecoderManagerLeftSetting(m_globalParam);
            nruLeft = new ElleVo.NRUManager.NRUManageLeftSetting(m_globalParam);
            vtduLeft = new ElleVo.VTDUManager.VTDUManageLeftSetting(m_globalParam);
            centralServerManagerLeft = new ElleVo.CentralServerManager.CentralServerManagerLeftSetting(m_globalParam);
            alarmLeft = new ElleVo.AlarmEventManager.AlarmManageLeftSetting(m_globalParam);
            pathLeft = new ElleVo.PathManager.PathManagerLeftSetting(m_globalParam);
            routeLeft = new ElleVo.RoutePlanning.RoutePlanLeftSetting(m_globalParam);

            // 右侧子页面 
            puConfigStartInfo = new ElleVo.PUControlManager.PuConf_StartInfo(m_globalParam);
            puConfigSerialPortConf = new PuConf_SerialPortConf(m_globalParam);
            puConfigChannel = new ElleVo.PUControlManager.PuConf_Channel(m_globalParam);
            puConfigSourceOfInput = new ElleVo.PUControlManager.PuConf_SourceOfInput(m_globalParam);
            puPtzConf = new PuConf_PTZConf(m_globalParam);
            puConfigAudioIn = new ElleVo.PUControlManager.PuConf_AudioIn(m_globalParam);
            puConfigAudioOut = new ElleVo.PUControlManager.PuConf_AudioOut(m_globalParam);
            puConfigVideoIn = new ElleVo.PUControlManager.PuConf_VideoIn(m_globalParam);
            puConfigStorageSchedule = new ElleVo.PUControlManager.PuConf_StorageSchedule(m_globalParam);
            puConfigGPS = new ElleVo.PUControlManager.PuConf_GPS(m_globalParam);
            puConfigAlertIn = new ElleVo.PUControlManager.PuConf_AlertIn(m_globalParam);
            puConfigAlertOut = new ElleVo.PUControlManager.PuConf_AlertOut(m_globalParam);
            puConfigStorage = new ElleVo.PUControlManager.PuConf_Storage(m_globalParam);
            puConfigPuServer = new PuConf_PuServers(m_globalParam);
            puConfigInfrared = new PuConf_Infrared(m_globalParam);
            deviceAuth = new DeviceAuth(m_globalParam);
            puConfigRecordStatus = new PuConf_RecordStatus(m_globalParam);
            puConfigEthernet = new ElleVo.PUControlManager.PuConf_Ethernet(m_globalParam);
            puConfigRadioNet = new ElleVo.PUControlManager.PuConf_RadioNetwork(m_globalParam);
            puConfigWifi = new ElleVo.PUControlManager.PuConf_Wifi(m_globalParam);
            puConfigLinkAction = new ElleVo.PUControlManager.PuConf_LinkAction(m_globalParam);
            puConfigCarInfo = new ElleVo.PUControlManager.PuConf_CarInfo(m_globalParam);
            puConfigPoliceInfo = new ElleVo.PUControlManager.PuConf_PoliceInfo(m_globalParam);
            groupInfo = new ShowGroupInfo(m_globalParam);
            userInfo = new ShowUserInfo(m_globalParam);
            OnlineUserInfo = new ShowOnlineUserList(m_globalParam);
            nruInfo = new ElleVo.NRUManager.NRU_Conf_Nru_Info(m_globalParam);
            nruScheduleInfo = new ElleVo.NRUManager.Nru_Conf_Schedule_Info(m_globalParam);
            vtduInfo = new ElleVo.VTDUManager.VTDU_Info(m_globalParam);
            centralServerInfo = new ElleVo.CentralServerManager.CentralServer_Info(m_globalParam);
            alarmEventActionInfo = new ElleVo.AlarmEventManager.ShowAlarmEventActionInfo(m_globalParam);
            batchAlarmLinkageInfo = new ElleVo.AlarmEventManager.UCShowBatchAlarmLinkageInfo(m_globalParam);
            userControlRemotePuGroup = new ElleVo.PUControlManager.UserControlRemotePuGroup(m_globalParam);
            logQurryResult = new ShowLogQurryResult(m_globalParam);
            decoderDeviceStartInfo = new ElleVo.DecoderManager.DecDevice_StartInfo(m_globalParam);
            decoderOptions = new ElleVo.DecoderManager.DecoderOptions(m_globalParam);
            decoderChannelStartInfo = new ElleVo.DecoderManager.DecChan_StartInfo(m_globalParam);
            decoderChanStatus = new ElleVo.DecoderManager.DecoderChanStatus(m_globalParam);
            displayChannelStartInfo = new ElleVo.DecoderManager.DisChan_StartInfo(m_globalParam);
            displayChanStatus = new ElleVo.DecoderManager.DisplayChanStatus(m_globalParam);
            puChannelStatus = new ElleVo.PUControlManager.PuConf_ChannelStatus(m_globalParam);
        }
		
        /// <summary>
        /// Stores the main form both here and as globalParam.mainForm, and routes its select-button
        /// changes to ShowLogQurryResult.procOnSelectButtonChange. The assignment replaces any
        /// handler set earlier.
        /// </summary>
        public void SetMainPage(BVManager bm)
        {
            mainPage = bm;
            m_globalParam.mainForm = mainPage;
            mainPage.onSelectButtonChange = new BVManager.eventOnSelectButtonChange(ShowLogQurryResult.procOnSelectButtonChange);
        }
    }
#endregion 全局数据

}
