/*
 * Loads a recorded GPS track from an XML file, thins its points by distance and turning angle, and
 * lets the user pick a slice of the thinned list with a two-thumb track bar before handing it back
 * as a map line. Loading runs on a background task and posts its result back to the UI thread,
 * which then enables the controls. Filtering, the track bar and the labels all share the filtered
 * list and the inclusive start/end indices into it. Preview creates or updates one line on the
 * shared map viewer through `lineHandle`. OK is refused while the slice holds more than 2048
 * points.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using SelraRix;
using static SelraRix.BVMapAdapter;

namespace EvneTra
{
    public class FormMapCustomLineFromFile : Form
    {
        // >> Constant Var.
        /** 自定义路线点最大个数 */
        private const int MAX_CUSTOM_LINE_POINT_COUNT = 2048;

        // >> Basic Var.
        private List<XmlGPSData> mGPSDataList;
        /// <summary>
        /// Points kept by `mFilter`; `mStartIndex` and `mEndIndex` index into this list, not into
        /// `mGPSDataList`.
        /// </summary>
        private List<XmlGPSData> mFilterGPSDataList = new List<XmlGPSData>();

        /** 起始索引 */
        private int mStartIndex;
        /** 结束索引 */
        private int mEndIndex;

        // >> Other external parameters.
        public MonitorGlobalParam mGlobalParam;

        /** 设备编号 */
        private string mPuId;
        /** 设备名称 */
        private string mPuName;
        /** 自定义线路对象ID */
        public string LineID { get; set; }

        /**
         * 获取位置列表信息
         */
        public List<BVMAP_Point> PointList
        {
            // Builds a new list on each read from the inclusive range `mStartIndex`..`mEndIndex`,
            // so a 0..9 selection yields 10 points.
            get
            {
                // >> 基于用户拖动条确定的起始结束索引确定点集合
                List<BVMAP_Point> pointList = new List<BVMAP_Point>();
                for (int i = mStartIndex; i <= mEndIndex; i++)
                {
                    XmlGPSData gpsData = mFilterGPSDataList[i];

                    BVMAP_Point pt = new BVMAP_Point();
                    // File coordinates are integers scaled by 1e7, so 399123456 becomes 39.9123456
                    // degrees.
                    pt.dLat = gpsData.lat / 1e7;
                    pt.dLng = gpsData.lng / 1e7;
                    pointList.Add(pt);
                }

                return pointList;
            }
        }

        // <<

        /// <summary>
        /// 构造函数
        /// </summary>
        public FormMapCustomLineFromFile()
        {
            InitializeComponent();
            // Setting both thumbs to 0 fires `ValueChanged`, but the handler returns early because
            // `mIsLoadOK` is still false.
            mLabNumPointCount.Text = "0";

            // >> 函数注册
            mTBBar.ValueChanged += new BVTrackBar.HandlerValueChanged(mTBBar_ValueChanged);
            mTBBar.PercentRight = mTBBar.PercentLeft = 0;

            mTBBar.SizeChanged += new EventHandler(this.mTBBar_SizeChanged);
            mTBBar.ButtonMouseUp += new BVTrackBar.HandlerButtonMouseUp(this.mTBBar_ButtonMouseUp);
            // <<

            // -- 生成线路ID
            LineID = "CM_" + DateTime.Now.ToString("yyMMddhhmmssfff") + (new Random()).Next(1000);
        }


        /// <summary>
        /// Countdown shared by every pending `mInvokeAfter` task; a new call resets it, which also
        /// extends any countdown still running.
        /// </summary>
        private int mMillisecondsTimeout = 5000;
        /// <summary>
        /// Runs `method` on the UI thread after at least `ms` milliseconds, polling in 1500 ms
        /// steps. For 5000 the countdown goes 3500, 2000, 500, -1000, so the call happens after
        /// four sleeps, about 6 s. Exceptions, such as `BeginInvoke` on a form that has already
        /// closed, are swallowed.
        /// </summary>
        private void mInvokeAfter(Delegate method, int ms)
        {
            mMillisecondsTimeout = ms;
            new Task(() =>
            {
                try
                {
                    while (mMillisecondsTimeout > 0)
                    {
                        Thread.Sleep(1500);
                        mMillisecondsTimeout -= 1500;
                    }

                    this.BeginInvoke(method);
                }
                catch (Exception)
                {

                }
            }).Start();
        }

        /// <summary>
        /// Runs when a thumb is released. Small selections are previewed on the map at once; larger
        /// ones only show a warning that clears itself after the delay.
        /// </summary>
        private void mTBBar_ButtonMouseUp()
        {
            int num = 1 + mEndIndex - mStartIndex;
            if (num > MAX_CUSTOM_LINE_POINT_COUNT)
            {
                string warnMsg = MultiLanguage.ConvertString(GetType().Name, "Warning_msg_morepoint", "点数较多，不支持实时预览");
                mLabMsg.ForeColor = Color.Red;
                mLabMsg.Text = string.Format("{0} ({1} > {2})", warnMsg, num, MAX_CUSTOM_LINE_POINT_COUNT);
                mInvokeAfter(new Action(() =>
                {
                    mLabMsg.Text = string.Empty;
                }), 5000);
                return;
            }
            else
            {
                mLabMsg.Text = string.Empty;
            }

            mButtonClick(mBtnPreview, null);
        }
        private void mTBBar_SizeChanged(object sender, EventArgs e)
        {
            mUpdateUIBar();
        }
        /// <summary>
        /// Maps each thumb's 0..1 fraction to an index by truncation. With 100 points, a left value
        /// of 0.5 gives 50, and a right value of 1.0 gives 100, which is clamped to 99. A value
        /// outside 0..1 leaves that index unchanged.
        /// </summary>
        private void mTBBar_ValueChanged(double leftValue, double rightValue)
        {
            if (!mIsLoadOK)
            {
                return;
            }

            if ((leftValue >= 0) && (leftValue <= 1))
            {
                this.mStartIndex = (int)(leftValue * mFilterGPSDataList.Count);
                if (this.mStartIndex == mFilterGPSDataList.Count)
                {
                    this.mStartIndex = mFilterGPSDataList.Count - 1;
                }
            }

            if ((rightValue >= 0) && (rightValue <= 1))
            {
                this.mEndIndex = (int)(rightValue * mFilterGPSDataList.Count);
                if (this.mEndIndex == mFilterGPSDataList.Count)
                {
                    this.mEndIndex = mFilterGPSDataList.Count - 1;
                }
            }
            mUpdateUILabel();
        }
        private void mButtonClick(object sender, EventArgs e)
        {
            // Refilters with the current settings and then keeps the user's time window. The first
            // and last selected records are saved before `mFilter` replaces the list and resets
            // the indices.
            if (sender == mBtnFilter)
            {
                // !!! 保留一下原时间范围，复现过滤效果时重新调整时间范围
                XmlGPSData gpsDataStart = mFilterGPSDataList[mStartIndex];
                XmlGPSData gpsDataEnd = mFilterGPSDataList[mEndIndex];

                mFilter((double)mNumPointDistance.Value, (double)mNumAngle.Value);

                // >> 开始index
                int startIndex = 0;

                // The new start is the first filtered point whose time is at or after the old
                // start time. If there is none, the loop ends at `Count`.
                for (int i = 0; i < mFilterGPSDataList.Count; i++)
                {
                    if (gpsDataStart.time <= mFilterGPSDataList[i].time)
                    {
                        break;
                    }
                    startIndex++;
                }

                // >> 结束index
                int endIndex = mFilterGPSDataList.Count - 1;
                // The new end is the last filtered point whose time is at or before the old end
                // time. If there is none, it reaches -1.
                for (int i = (mFilterGPSDataList.Count - 1); i >= 0; i--)
                {
                    if (gpsDataEnd.time >= mFilterGPSDataList[i].time)
                    {
                        break;
                    }
                    endIndex--;
                }

                this.mStartIndex = startIndex;
                this.mEndIndex = endIndex;
                // <<

                mUpdateUIBar();
                mUpdateUILabel();
            }
            else if (sender == mBtnOK)
            {
                // The same 2048 limit as the live preview, but here it blocks closing with OK.
                int num = 1 + mEndIndex - mStartIndex;
                if (num > MAX_CUSTOM_LINE_POINT_COUNT)
                {
                    string warnMsg = MultiLanguage.ConvertString(GetType().Name, "Warning_msg_more_count", "点数大于最大值，请调整过滤参数");
                    mLabMsg.ForeColor = Color.Red;
                    mLabMsg.Text = string.Format("{0} ({1} > {2})", warnMsg, num, MAX_CUSTOM_LINE_POINT_COUNT);
                    mInvokeAfter(new Action(() =>
                    {
                        mLabMsg.Text = string.Empty;
                    }), 5000);
                    return;
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else if (sender == mBtnCancel)
            {
                // Setting `DialogResult` on a modally shown form closes it, so no `Close` call is
                // needed.
                this.DialogResult = DialogResult.Cancel;
            }
            else if (sender == mBtnPreview)
            {
                // `AddLine` only creates the line, using its first two points. `UpdateLine` then
                // pushes the whole selection, so the order matters.
                AddLine();
                UpdateLine();
            }
            else if (sender == mBtnLoad)
            {
                // The filter controls and preview stay disabled until the background load reports
                // success.
                mBtnPreview.Enabled = mGbx_1.Enabled = false;

                OpenFileDialog openFileDlg = new OpenFileDialog();
                openFileDlg.Multiselect = false;
                openFileDlg.Filter = "GPS文件|*.gps;|所有文件|*.*";
                DialogResult result = openFileDlg.ShowDialog();
                if (result == DialogResult.OK || result == DialogResult.Yes)
                {
                    mTxtFile.Text = openFileDlg.FileName;

                    // --
                    new Task(() =>
                    {
                        // -- 加载数据文件
                        bool isOK = mLoadGPSFile(openFileDlg.FileName, out mGPSDataList) && mGPSDataList.Count > 0;
                        // -- 保证不超过2048的最大点数
                        int distance = 10;
                        if (isOK)
                        {
                            // Raises the point spacing by 10 m at a time, from 10 to 100, with a 1
                            // degree angle, until the filtered list fits the 2048 limit.
                            for (; distance <= 100; distance += 10)
                            {
                                mFilter(distance, 1);
                                if (mFilterGPSDataList.Count <= MAX_CUSTOM_LINE_POINT_COUNT)
                                {
                                    break;
                                }
                            }
                        }
                        // --
                        this.BeginInvoke(new Action<bool, int>((flag, distance2) =>
                        {
                            // Runs on the UI thread. `mIsLoadOK` is set here so `ValueChanged`
                            // starts reacting only once the data and indices are in place.
                            mGbx_1.Enabled = mIsLoadOK = mBtnPreview.Enabled = flag;
                            if (flag)
                            {
                                // Shows the spacing that the automatic loop ended on, so pressing
                                // Filter again reproduces the same list.
                                mNumPointDistance.Value = distance2;
                                mUpdateUIBar();
                                mUpdateUILabel();
                            }
                        }), isOK, distance);
                    }).Start();
                }
            }
        }

        /**
         * 更新Label显示信息
         */
        protected void mUpdateUILabel()
        {
            if (mFilterGPSDataList.Count >= 1)
            {
                // `{0,4}` right-aligns each count in four characters, for example " 120 / 1500".
                // The times use `hh`, a 12-hour clock.
                mLabNumPointCount.Text = string.Format("{0,4} / {1,4}", 1 + mEndIndex - mStartIndex, mFilterGPSDataList.Count);
                string timeStrStart = mFilterGPSDataList[mStartIndex].time.ToString("yyyy/MM/dd hh:mm:ss");
                string timeStrEnd = mFilterGPSDataList[mEndIndex].time.ToString("yyyy/MM/dd hh:mm:ss");
                mLabDataStartEndTime.Text = string.Format("{0} --> {1}", timeStrStart, timeStrEnd);
            }
            else
            {
                mLabNumPointCount.Text = "0";
                mLabDataStartEndTime.Text = "0";
            }
        }

        /**
         * 更新Bar显示信息
         */
        protected void mUpdateUIBar()
        {
            // The handler is detached while the thumbs are set from the indices. Otherwise the
            // change would be fed back through `mTBBar_ValueChanged` and the indices recomputed
            // from truncated fractions.
            mTBBar.ValueChanged -= new BVTrackBar.HandlerValueChanged(mTBBar_ValueChanged);
            mTBBar.PercentLeft = 1.0 * mStartIndex / mFilterGPSDataList.Count;
            // Uses `mEndIndex + 1` so a full selection puts the right thumb at 1.0. The value
            // handler then clamps that back to the last index: 99 of 100 maps to 1.0, then to 100,
            // then to 99.
            mTBBar.PercentRight = 1.0 * (mEndIndex + 1) / mFilterGPSDataList.Count;
            mTBBar.ValueChanged += new BVTrackBar.HandlerValueChanged(mTBBar_ValueChanged);
        }

        // >> 过滤相关代码
        /**
         * 过滤过滤点集（只限GPS点文件中所有当前的点集合）
         */
        protected void mFilter(double distance, double angle)
        {
            // Always keeps the first and last raw points. With a single raw point, that point is
            // added twice. Interior points are measured from the last kept point, not from their
            // neighbour.
            mFilterGPSDataList.Clear();
            this.mFilterGPSDataList.Add(this.mGPSDataList[0]);

            double orign_angle = -1;        // 原始角度（上一个点到本点的方向）
            double temp_angle = -1;         // 上一个点的方向
            XmlGPSData lastGPSData = this.mGPSDataList[0];

            for (int i = 1; i < this.mGPSDataList.Count - 1; i++)
            {
                XmlGPSData gpsd = this.mGPSDataList[i];
                double lat1 = lastGPSData.lat / 1e7;
                double lon1 = lastGPSData.lng / 1e7;
                double lat2 = gpsd.lat / 1e7;
                double lon2 = gpsd.lng / 1e7;
                // -- 至少有一个点的距离在设定值之上，才能作为拐点存在
                double _distance = BVSDKAdapter.GetTwoLatLngDistance(lat1, lon1, lat2, lon2);
                // Points closer than `distance` metres to the last kept point are skipped without
                // touching either angle.
                if (_distance > distance)
                {
                    double _lat_ = lat2 - lat1;
                    double _lon_ = lon2 - lon1;
                    if (orign_angle == -1)
                    {
                        // -- 角度转换为0~360度显示
                        double _curr_angle = (Math.Atan(_lat_ / _lon_) / Math.PI * 180 + 360) % 360;
                        // The first far-enough point only sets the reference direction; it is not
                        // added to the list.
                        orign_angle = _curr_angle;
                    }
                    else
                    {
                        double curr_angle = (Math.Atan(_lat_ / _lon_) / Math.PI * 180 + 360) % 360;

                        // -- 至少有一个点的角度要在设定值之上，才能作为拐点存在
                        if (Math.Abs(curr_angle - orign_angle) > angle || Math.Abs(curr_angle - temp_angle) > angle)
                        {
                            this.mFilterGPSDataList.Add(gpsd);
                            // Only a kept point moves the distance reference and the reference
                            // direction. `temp_angle` follows every far-enough point.
                            lastGPSData = this.mGPSDataList[i];
                            orign_angle = curr_angle;
                        }

                        temp_angle = curr_angle;
                    }
                }
            }
            this.mFilterGPSDataList.Add(this.mGPSDataList[mGPSDataList.Count - 1]);

            // >> 默认全选
            this.mStartIndex = 0;
            // Resets the selection to the full filtered list. The Filter button overwrites these
            // indices afterwards with its time-based ones.
            this.mEndIndex = mFilterGPSDataList.Count - 1;
        }
        // <<


        // >> 地图线路操作
        /**
         * 根据位置列表信息添加线路
         */
        public void AddLine()
        {
            // Only one map line exists per form. Once `CreateLine` has filled `lineHandle` through
            // `ref`, later calls do nothing and `UpdateLine` takes over.
            if (this.lineHandle == IntPtr.Zero)
            {
                // >> 创建本地轨迹
                List<BVMAP_Point> pointList = this.PointList;
                if (pointList != null && pointList.Count >= 2)
                {
                    List<BVMAP_Point> markList = new List<BVMAP_Point>();
                    markList.Add(pointList[0]);
                    markList.Add(pointList[1]);
                    // --
                    string lineID = LineID;
                    BVMAP_LineOptions lineOpt = new BVMAP_LineOptions();
                    lineOpt.iWeight = 2;
                    lineOpt.iStyle = 1;
                    lineOpt.iColor = 1;
                    lineOpt.fOpacity = 1;
                    // The line is labelled with the device name from the file, or with the device
                    // id when the name is empty. `mGlobalParam` must be set by the caller before a
                    // preview.
                    mGlobalParam.mapReviewer.CreateLine(IntPtr.Zero, ref this.lineHandle, lineID, ((mPuName == null || mPuName.Length == 0) ? mPuId : mPuName), mPuId, lineOpt, markList);

                    BVMAP_Point center = pointList[0];
                    mGlobalParam.mapReviewer.CenterMapPoint(center);
                }
            }
        }

        /**
         * 路线信息更新
         */
        public void UpdateLine()
        {
            // Sends the current selection to the map when it has at least two points. The stored
            // mark registered under the same handle is then given the same list.
            if (this.lineHandle != IntPtr.Zero)
            {
                List<BVMAP_Point> pointList = PointList;
                if (pointList != null && pointList.Count >= 2)
                {
                    mGlobalParam.mapReviewer.UpdateCustomMapLine(IntPtr.Zero, lineHandle, pointList);
                }

                // Even when the selection is too short to redraw, the stored mark still receives
                // the current point list.
                CustomMapMarkLine curLine = mGlobalParam.localData.mapCustomMarkLine.GetMark(lineHandle);
                if (curLine != null)
                {
                    curLine.PointList = pointList;
                }
            }
        }

        /**
         * 删除线路
         */
        public void DeleteLine()
        {
            // Removes the line from the map viewer and from the local mark store that `UpdateLine`
            // writes to.
            if (this.lineHandle != IntPtr.Zero)
            {
                mGlobalParam.mapReviewer.DeleteMapLine(IntPtr.Zero, lineHandle);

                CustomMapMarkLine curLine = mGlobalParam.localData.mapCustomMarkLine.GetMark(lineHandle);
                if (curLine != null)
                {
                    mGlobalParam.localData.mapCustomMarkLine.DelMark(curLine);
                }
            }
        }
        // <<

        /// <summary>
        /// GPS 文件的读取，获得可以分析的GPS数据集
        /// </summary>
        /// <param name="path"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        protected bool mLoadGPSFile(string path, out List<XmlGPSData> data)
        {
            List<XmlGPSData> result;
            // `data` and `result` point to the same list, so the caller sees an empty list rather
            // than null when loading fails.
            data = (result = new List<XmlGPSData>());

            try
            {
                XmlDocument xmlDoc = m_LoadXML(path);
                if (xmlDoc == null)
                {
                    return false;
                }

                XmlElement xmlRoot = xmlDoc.DocumentElement;
                // <! -- 设备编号
                this.mPuId = xmlRoot.GetAttribute("id");
                // <! -- 设备名称
                this.mPuName = xmlRoot.GetAttribute("name");

                // <! -- GPS 数据集合
                foreach (XmlNode childNode in xmlRoot.ChildNodes)
                {
                    XmlGPSData gpsData = new XmlGPSData();

                    bool isOK = true;
                    //
                    // >> 通过 GPS 数据属性构造 GPS 数据对象
                    foreach (XmlAttribute xmlAttribute in childNode.Attributes)
                    {
                        string attribName = xmlAttribute.Name;
                        string attribValue = xmlAttribute.Value;
                        // Each child element is one fix. `time` is parsed as a date, and every
                        // other attribute must be an integer.
                        if (attribName.Equals("time"))
                        {
                            DateTime timeValue;
                            if (!DateTime.TryParse(attribValue, out timeValue))
                            {
                                isOK = false;
                                break;
                            }
                            else
                            {
                                gpsData.time = timeValue;
                            }
                        }
                        else
                        {
                            int intValue = 0;
                            // A single unparsable attribute drops the whole element. The rest of
                            // the file is still read.
                            if (!int.TryParse(attribValue, out intValue))
                            {
                                isOK = false;
                                break;
                            }
                            else
                            {
                                PropertyInfo[] pros = gpsData.GetType().GetProperties();
                                for (int i = 0; i < pros.Length; i++)
                                {
                                    PropertyInfo proper = pros[i];
                                    // Assigns the integer to the `XmlGPSData` property whose name
                                    // matches the attribute exactly, including case. Attributes
                                    // with no matching property are ignored.
                                    if (proper.Name.Equals(attribName))
                                    {
                                        proper.SetValue(gpsData, intValue, null);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // <<
                    if (isOK)
                    {
                        result.Add(gpsData);
                    }
                }
                // The method only returns true once parsing completes; any exception is logged to
                // the console and yields false.
                GC.Collect();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }

        /**
         * 将整个文档读入到XmlDocument中，并且添加缺失的尾节点
         */
        protected XmlDocument m_LoadXML(string path)
        {
            try
            {
                // 因为停止追加到文档，会导致XMl结尾丢失
                StreamReader sr = new StreamReader(path);
                string content = sr.ReadToEnd();
                sr.Close();

                // Repairs a file that lacks the closing root tag. When the text contains `<Pu` but
                // no `</Pu>`, the tag is appended both to the file on disk and to the in-memory
                // text before parsing.
                string endEle = "</Pu>";
                // --
                if (-1 == content.LastIndexOf(endEle))
                {
                    if (content.IndexOf("<Pu") >= 0)
                    {
                        StreamWriter sw = new StreamWriter(path, true);
                        sw.Write(Environment.NewLine + endEle);
                        sw.Flush();
                        sw.Close();
                        content += endEle;
                    }
                }

                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, the parser fetches no external DTDs or entities referenced by
                // the file.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(content);
                return xmlDoc;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
        }

        // >> 加载本地化
        private void FormMapCustomLineFromFile_Load(object sender, EventArgs e)
        {
            // ++ 根据指定语言文件中信息更新本控件中信息
            ChangeLanguage();
        }
        /// <summary>
        /// Called from the form's `Load` handler. It replaces control texts and fonts according to
        /// the active language file.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            // 替换控件文字
            MultiLanguage.ReadConvertString(this);
            // 解决界面不同语言显示的问题
            MultiLanguage.ChangeFont(this);
        }
        // <<


        /**
         * 当前对象是否已加载完成数据
         */
        private bool mIsLoadOK = false;

        // >> 走过路程线主句柄
        private IntPtr lineHandle = IntPtr.Zero;

        // <<





        #region 资源释放
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion


        #region 组件设计器生成的代码
        private IContainer components;
        /// <summary>
        /// Two-thumb range bar whose `PercentLeft`/`PercentRight` fractions map to the inclusive
        /// start and end indices of the filtered list.
        /// </summary>
        private SelraRix.BVTrackBar mTBBar;
        private Button mBtnLoad;
        private TextBox mTxtFile;
        private Label mLabFile;
        private GroupBox mGbx_2;
        private Label mLabTwoPointDistance;
        /// <summary>
        /// Spacing in metres for the filter, 0 to 10000 with two decimals. The load routine sets it
        /// to the spacing it chose; `mNumAngle` is the turning threshold in degrees, 0 to 360.
        /// </summary>
        private NumericUpDown mNumPointDistance;
        private Button mBtnOK;
        private Button mBtnCancel;
        private Label mLabM;
        private GroupBox mGbx_1;
        private Button mBtnFilter;
        private Label mLabPointCount;
        private Label mLabNumPointCount;
        private Label mLabStartEndTime;
        private Label mLabDataStartEndTime;
        private Button mBtnPreview;
        private Label mLabAngle;
        private NumericUpDown mNumAngle;
        private Label mLabAngleUnit;
        /// <summary>
        /// Shows the too-many-points warnings, which `mInvokeAfter` clears after its delay.
        /// </summary>
        private Label mLabMsg;

        #endregion
        /// <summary>
        /// 初始化窗体
        /// </summary>
        private void InitializeComponent()
        {
            this.mBtnLoad = new System.Windows.Forms.Button();
            this.mTxtFile = new System.Windows.Forms.TextBox();
            this.mLabFile = new System.Windows.Forms.Label();
            this.mGbx_2 = new System.Windows.Forms.GroupBox();
            this.mLabAngleUnit = new System.Windows.Forms.Label();
            this.mLabAngle = new System.Windows.Forms.Label();
            this.mNumAngle = new System.Windows.Forms.NumericUpDown();
            this.mLabDataStartEndTime = new System.Windows.Forms.Label();
            this.mLabStartEndTime = new System.Windows.Forms.Label();
            this.mLabNumPointCount = new System.Windows.Forms.Label();
            this.mLabPointCount = new System.Windows.Forms.Label();
            this.mBtnFilter = new System.Windows.Forms.Button();
            this.mLabM = new System.Windows.Forms.Label();
            this.mLabTwoPointDistance = new System.Windows.Forms.Label();
            this.mNumPointDistance = new System.Windows.Forms.NumericUpDown();
            this.mBtnOK = new System.Windows.Forms.Button();
            this.mBtnCancel = new System.Windows.Forms.Button();
            this.mGbx_1 = new System.Windows.Forms.GroupBox();
            this.mTBBar = new SelraRix.BVTrackBar();
            this.mBtnPreview = new System.Windows.Forms.Button();
            this.mLabMsg = new System.Windows.Forms.Label();
            this.mGbx_2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mNumAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mNumPointDistance)).BeginInit();
            this.mGbx_1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mBtnLoad
            // 
            this.mBtnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mBtnLoad.Location = new System.Drawing.Point(421, 9);
            this.mBtnLoad.Name = "mBtnLoad";
            this.mBtnLoad.Size = new System.Drawing.Size(28, 23);
            this.mBtnLoad.TabIndex = 0;
            this.mBtnLoad.Text = "...";
            this.mBtnLoad.UseVisualStyleBackColor = true;
            this.mBtnLoad.Click += new System.EventHandler(this.mButtonClick);
            // 
            // mTxtFile
            // 
            this.mTxtFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mTxtFile.Location = new System.Drawing.Point(74, 11);
            this.mTxtFile.Name = "mTxtFile";
            this.mTxtFile.ReadOnly = true;
            this.mTxtFile.Size = new System.Drawing.Size(341, 20);
            this.mTxtFile.TabIndex = 0;
            // 
            // mLabFile
            // 
            this.mLabFile.Location = new System.Drawing.Point(12, 9);
            this.mLabFile.Name = "mLabFile";
            this.mLabFile.Size = new System.Drawing.Size(56, 23);
            this.mLabFile.TabIndex = 3;
            this.mLabFile.Text = "文件:";
            this.mLabFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // mGbx_2
            // 
            this.mGbx_2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mGbx_2.Controls.Add(this.mLabAngleUnit);
            this.mGbx_2.Controls.Add(this.mLabAngle);
            this.mGbx_2.Controls.Add(this.mNumAngle);
            this.mGbx_2.Controls.Add(this.mLabDataStartEndTime);
            this.mGbx_2.Controls.Add(this.mLabStartEndTime);
            this.mGbx_2.Controls.Add(this.mLabNumPointCount);
            this.mGbx_2.Controls.Add(this.mLabPointCount);
            this.mGbx_2.Controls.Add(this.mBtnFilter);
            this.mGbx_2.Controls.Add(this.mLabM);
            this.mGbx_2.Controls.Add(this.mLabTwoPointDistance);
            this.mGbx_2.Controls.Add(this.mNumPointDistance);
            this.mGbx_2.Location = new System.Drawing.Point(7, 19);
            this.mGbx_2.Name = "mGbx_2";
            this.mGbx_2.Size = new System.Drawing.Size(424, 136);
            this.mGbx_2.TabIndex = 4;
            this.mGbx_2.TabStop = false;
            // 
            // mLabAngleUnit
            // 
            this.mLabAngleUnit.AutoSize = true;
            this.mLabAngleUnit.Location = new System.Drawing.Point(202, 52);
            this.mLabAngleUnit.Name = "mLabAngleUnit";
            this.mLabAngleUnit.Size = new System.Drawing.Size(19, 13);
            this.mLabAngleUnit.TabIndex = 18;
            this.mLabAngleUnit.Text = "度";
            // 
            // mLabAngle
            // 
            this.mLabAngle.Location = new System.Drawing.Point(46, 42);
            this.mLabAngle.Name = "mLabAngle";
            this.mLabAngle.Size = new System.Drawing.Size(73, 32);
            this.mLabAngle.TabIndex = 17;
            this.mLabAngle.Text = "角度:";
            this.mLabAngle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // mNumAngle
            // 
            this.mNumAngle.Location = new System.Drawing.Point(125, 50);
            this.mNumAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.mNumAngle.Name = "mNumAngle";
            this.mNumAngle.Size = new System.Drawing.Size(72, 20);
            this.mNumAngle.TabIndex = 2;
            this.mNumAngle.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mNumAngle.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // mLabDataStartEndTime
            // 
            this.mLabDataStartEndTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mLabDataStartEndTime.Location = new System.Drawing.Point(127, 103);
            this.mLabDataStartEndTime.Name = "mLabDataStartEndTime";
            this.mLabDataStartEndTime.Size = new System.Drawing.Size(297, 23);
            this.mLabDataStartEndTime.TabIndex = 15;
            this.mLabDataStartEndTime.Text = "0";
            this.mLabDataStartEndTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mLabStartEndTime
            // 
            this.mLabStartEndTime.Location = new System.Drawing.Point(6, 103);
            this.mLabStartEndTime.Name = "mLabStartEndTime";
            this.mLabStartEndTime.Size = new System.Drawing.Size(113, 23);
            this.mLabStartEndTime.TabIndex = 14;
            this.mLabStartEndTime.Text = "起始/结束时间:";
            this.mLabStartEndTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // mLabNumPointCount
            // 
            this.mLabNumPointCount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mLabNumPointCount.Location = new System.Drawing.Point(127, 80);
            this.mLabNumPointCount.Name = "mLabNumPointCount";
            this.mLabNumPointCount.Size = new System.Drawing.Size(297, 23);
            this.mLabNumPointCount.TabIndex = 13;
            this.mLabNumPointCount.Text = "0";
            this.mLabNumPointCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mLabPointCount
            // 
            this.mLabPointCount.Location = new System.Drawing.Point(9, 80);
            this.mLabPointCount.Name = "mLabPointCount";
            this.mLabPointCount.Size = new System.Drawing.Size(110, 23);
            this.mLabPointCount.TabIndex = 11;
            this.mLabPointCount.Text = "点数:";
            this.mLabPointCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // mBtnFilter
            // 
            this.mBtnFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mBtnFilter.Location = new System.Drawing.Point(343, 15);
            this.mBtnFilter.Name = "mBtnFilter";
            this.mBtnFilter.Size = new System.Drawing.Size(75, 23);
            this.mBtnFilter.TabIndex = 3;
            this.mBtnFilter.Text = "过滤";
            this.mBtnFilter.UseVisualStyleBackColor = true;
            this.mBtnFilter.Click += new System.EventHandler(this.mButtonClick);
            // 
            // mLabM
            // 
            this.mLabM.AutoSize = true;
            this.mLabM.Location = new System.Drawing.Point(203, 20);
            this.mLabM.Name = "mLabM";
            this.mLabM.Size = new System.Drawing.Size(15, 13);
            this.mLabM.TabIndex = 6;
            this.mLabM.Text = "m";
            // 
            // mLabTwoPointDistance
            // 
            this.mLabTwoPointDistance.Location = new System.Drawing.Point(46, 10);
            this.mLabTwoPointDistance.Name = "mLabTwoPointDistance";
            this.mLabTwoPointDistance.Size = new System.Drawing.Size(73, 32);
            this.mLabTwoPointDistance.TabIndex = 5;
            this.mLabTwoPointDistance.Text = "点距:";
            this.mLabTwoPointDistance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // mNumPointDistance
            // 
            this.mNumPointDistance.DecimalPlaces = 2;
            this.mNumPointDistance.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.mNumPointDistance.Location = new System.Drawing.Point(125, 18);
            this.mNumPointDistance.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.mNumPointDistance.Name = "mNumPointDistance";
            this.mNumPointDistance.Size = new System.Drawing.Size(72, 20);
            this.mNumPointDistance.TabIndex = 1;
            this.mNumPointDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mNumPointDistance.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // mBtnOK
            // 
            this.mBtnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mBtnOK.Location = new System.Drawing.Point(285, 250);
            this.mBtnOK.Name = "mBtnOK";
            this.mBtnOK.Size = new System.Drawing.Size(75, 23);
            this.mBtnOK.TabIndex = 5;
            this.mBtnOK.Text = "确定";
            this.mBtnOK.UseVisualStyleBackColor = true;
            this.mBtnOK.Click += new System.EventHandler(this.mButtonClick);
            // 
            // mBtnCancel
            // 
            this.mBtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mBtnCancel.Location = new System.Drawing.Point(374, 250);
            this.mBtnCancel.Name = "mBtnCancel";
            this.mBtnCancel.Size = new System.Drawing.Size(75, 23);
            this.mBtnCancel.TabIndex = 6;
            this.mBtnCancel.Text = "取消";
            this.mBtnCancel.UseVisualStyleBackColor = true;
            this.mBtnCancel.Click += new System.EventHandler(this.mButtonClick);
            // 
            // mGbx_1
            // 
            this.mGbx_1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mGbx_1.Controls.Add(this.mGbx_2);
            this.mGbx_1.Controls.Add(this.mTBBar);
            this.mGbx_1.Enabled = false;
            this.mGbx_1.Location = new System.Drawing.Point(12, 38);
            this.mGbx_1.Name = "mGbx_1";
            this.mGbx_1.Size = new System.Drawing.Size(437, 196);
            this.mGbx_1.TabIndex = 7;
            this.mGbx_1.TabStop = false;
            // 
            // mTBBar
            // 
            this.mTBBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mTBBar.Location = new System.Drawing.Point(6, 165);
            this.mTBBar.Name = "mTBBar";
            this.mTBBar.PercentLeft = 0.4894117647058824;
            this.mTBBar.PercentRight = 0.5058823529411764;
            this.mTBBar.Size = new System.Drawing.Size(425, 18);
            this.mTBBar.TabIndex = 0;
            this.mTBBar.TabStop = false;
            // 
            // mBtnPreview
            // 
            this.mBtnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.mBtnPreview.Enabled = false;
            this.mBtnPreview.Location = new System.Drawing.Point(12, 250);
            this.mBtnPreview.Name = "mBtnPreview";
            this.mBtnPreview.Size = new System.Drawing.Size(75, 23);
            this.mBtnPreview.TabIndex = 4;
            this.mBtnPreview.Text = "预览";
            this.mBtnPreview.UseVisualStyleBackColor = true;
            this.mBtnPreview.Click += new System.EventHandler(this.mButtonClick);
            // 
            // mLabMsg
            // 
            this.mLabMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mLabMsg.Location = new System.Drawing.Point(93, 250);
            this.mLabMsg.Name = "mLabMsg";
            this.mLabMsg.Size = new System.Drawing.Size(164, 23);
            this.mLabMsg.TabIndex = 8;
            this.mLabMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FormMapCustomLineFromFile
            // 
            this.AcceptButton = this.mBtnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(461, 285);
            this.Controls.Add(this.mLabMsg);
            this.Controls.Add(this.mBtnPreview);
            this.Controls.Add(this.mGbx_1);
            this.Controls.Add(this.mBtnCancel);
            this.Controls.Add(this.mBtnOK);
            this.Controls.Add(this.mLabFile);
            this.Controls.Add(this.mTxtFile);
            this.Controls.Add(this.mBtnLoad);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMapCustomLineFromFile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "从文件中加载路线";
            this.Load += new System.EventHandler(this.FormMapCustomLineFromFile_Load);
            this.mGbx_2.ResumeLayout(false);
            this.mGbx_2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mNumAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mNumPointDistance)).EndInit();
            this.mGbx_1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
