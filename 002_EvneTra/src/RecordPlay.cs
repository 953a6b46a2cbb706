/*
 * Replays recorded GPS tracks on an embedded map control and shows their progress in a bottom
 * panel. A track enters either from a dropped .gps file (OpenPlayBackFile) or from an XmlDocument
 * (LoadPlayBackXmlObj). A successful load builds a RecordPlayReplaceDialog that holds the parsed
 * track, its map handles, a WinForms timer and its playback flags; the dialog is added to
 * m_DialogList and becomes m_currentDialog, which the play, stop, speed and progress controls act
 * on. The timer's Tick goes to onGetGpsData, which takes the next point and passes it to
 * mShowWgsPoint; that method adds or moves the map marker, draws the whole line once, and
 * refreshes the track grid row. InitMap has to run before any point is added, because every marker
 * and line carries m_mapHandle as its map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Data.SQLite;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Xml;
using BrariDex;
using SelraRix;

using static SelraRix.Event;
using SE = SelraRix.BVSDKAdapter;
namespace EvneTra
{
    /// <summary>
    /// User control whose splitContainerRP.Panel2 window becomes the map surface in InitMap. Below
    /// it, panelPlayCtrl holds the play/stop buttons, the point-index trackbar, the speed menu and
    /// the track grid.
    /// </summary>
    public class RecordPlay : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Display pattern index passed to monitors.changeDisplayPattern whenever Panel1 is
        /// resized; it stays 0 unless outside code sets it.
        /// </summary>
        public int iComboIndex = 0;
        /// <summary>
        /// The dialog that the bottom controls drive. Many methods return early when it is null,
        /// and the paths that set it to null also call updateControlEnabled(false).
        /// </summary>
        private RecordPlayReplaceDialog m_currentDialog = null;
        public RecordPlayReplaceDialog CurrentDialog { get { return m_currentDialog; } } //只读
        private MonitorGlobalParam m_globalParam = null;  //全局参数
        /// <summary>
        /// Set to true in RecordPlay_Load; the Panel1 resize handler ignores events that arrive
        /// before then, such as those raised while the designer layout is built.
        /// </summary>
        private bool bLoaded = false; //是否已加载的标志
        /// <summary>
        /// Every track currently loaded. GetDialogWithPuid scans it by szPUID and returns the first
        /// match, so two entries with the same PUID resolve to the earlier one.
        /// </summary>
        public List<RecordPlayReplaceDialog> m_DialogList = new List<RecordPlayReplaceDialog>();//管理资源:回放窗口列表
        /// <summary>
        /// Map instance handle filled by InitMap; marker creation, point deletion and recentering
        /// all pass it, so it must be non-zero before playback starts.
        /// </summary>
        public System.IntPtr m_mapHandle = System.IntPtr.Zero;//管理资源指针句柄
        /// <summary>
        /// Delegate type with the same parameter list as mShowWgsPoint.
        /// </summary>
        private delegate void ShowWgsPoint(RecordPlayReplaceDialog dlg, XmlGPSData gpsData, BVMapAdapter.BVMAP_Point wgsPoint, RecordPlayReplaceDialog.PlaybackJump jumpStatus, string sDescrption);
        /// <summary>
        /// Double-click toggle state for the splitter: true after the splitter has been pushed to
        /// the container's full width.
        /// </summary>
        private bool mSplitContainerFlag = false; //.net是折叠RP窗口吧

        /// <summary>
        /// Gray shades for the collapse button; resizeBottomPanel uses COLOR_56 when collapsed and
        /// COLOR_71 when expanded.
        /// </summary>
        private System.Drawing.Color COLOR_56 = System.Drawing.Color.FromArgb(156, 156, 156);
        private System.Drawing.Color COLOR_71 = System.Drawing.Color.FromArgb(171, 171, 171);
        private System.Drawing.Color COLOR_83 = System.Drawing.Color.FromArgb(183, 183, 183);
        private System.Drawing.Color COLOR_99 = System.Drawing.Color.FromArgb(199, 199, 199);

        /// <summary>
        /// Localized tooltip texts, empty until ChangeLanguage fills them from the "RecordPlay"
        /// section.
        /// </summary>
        private string silenceVoiceTip = "";
        private string stopVideoTip = "";
        private string openVideoFileTip = "";
        private string pauseResumeTip = "";
        private string stepFrameForwardTip = "";
        private string playSpeedTip = "";

        /// <summary>
        /// Static strings are evaluated once, on the first access to this class, so these two
        /// location labels keep the language active at that moment. m_shwoStartAndEndPoint reads
        /// them, while onGetGpsData translates the same keys again on every tick.
        /// </summary>
        public static class LanguageTranslateCache
        {
            public static string Satellite = MultiLanguage.ConvertString("MapReview", "SatelliteLocation", "卫星定位");
            public static string BaseStation = MultiLanguage.ConvertString("MapReview", "BaseStationLocation", "基站定位");
        }

        /// <summary>
        /// InitializeComponent must run first because the process bar and panels it creates are
        /// used on the next lines. initBottomPanelDisplay(false) then records the expanded state.
        /// </summary>
        public RecordPlay(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            InitializeComponent();

            recordPlayProcessBar1.RecordPlayProcessBarInitial(m_globalParam);

            initBottomPanelDisplay(false);
        }

        /// <summary>
        /// Creates the map layer inside Panel2's window, using the shared bvMapHandle, and stores
        /// the new instance in m_mapHandle by ref. Markers and lines added before this call would
        /// carry a zero map handle.
        /// </summary>
        public void InitMap()
        {
            SE.FAILED(BVMapAdapter.ManagedLayer_BVMapCreate(m_globalParam.bvMapHandle, ref m_mapHandle, splitContainerRP.Panel2.Handle, Encoding.UTF8.GetBytes("")));
        }

        /// <summary>
        /// Thin wrapper that forwards to mapReviewer together with this control's map instance;
        /// DeleteMapPoint below does the same for points.
        /// </summary>
        internal void DeleteMapLine(IntPtr lineHandle)
        {
            m_globalParam.mapReviewer.DeleteMapLine(m_mapHandle, lineHandle);
        }

        internal void DeleteMapPoint(IntPtr pointHandle)
        {
            m_globalParam.mapReviewer.DeleteMapPoint(m_mapHandle, pointHandle);
        }

        /// <summary>
        /// Skipped when no mapReviewer has been assigned to the global parameters.
        /// </summary>
        internal void UpdateCustomMark()
        {
            if (m_globalParam.mapReviewer != null)
            {
                m_globalParam.mapReviewer.UpdateCustomMark(m_mapHandle);
            }
        }

        //用于获取gps进度条长效
        private int mGetGpsFileDuration(long fileDuration)
        {
            // Converts .NET ticks (100 ns each, 10,000 per millisecond) to milliseconds. For
            // example, one hour is 36,000,000,000 ticks, which gives 3,600,000 ms. The int cast
            // holds at most about 24.8 days of milliseconds.
            return (int)(fileDuration / 10000);
        }

        //用于获取当前gps文件播放的进度
        private long mGetGpsPlayedTimeTicks()
        {
            // Returns the absolute Ticks of the point at the play cursor, not the elapsed time. It
            // returns 0 when there is no current dialog, no track, no first point or no current
            // point.
            if (null == m_currentDialog || null == m_currentDialog.m_xmlGps)
            {
                return 0;
            }

            if (null == m_currentDialog.m_xmlGps.First || null == m_currentDialog.m_xmlGps.PlayCurrent)
            {
                return 0;
            }

            return m_currentDialog.m_xmlGps.PlayCurrent.time.Ticks;
        }

        //用于播放gps文件的时候更新进度条
        private int mGetGpsPlayedTime(XmlGPSData gpsData)
        {
            if (null == m_currentDialog || null == m_currentDialog.m_xmlGps)
            {
                return 0;
            }
            // Elapsed milliseconds from the track's PlayFirst point to gpsData. It returns 0 when
            // there is no current dialog or track or no PlayFirst.
            if (null == m_currentDialog.m_xmlGps.PlayFirst)
            {
                return 0;
            }
            DateTime start = m_currentDialog.m_xmlGps.PlayFirst.time;
            DateTime cur = gpsData.time;

            // Worked example: PlayFirst at 10:00:00.0 and gpsData at 10:00:02.5 differ by
            // 25,000,000 ticks, and dividing by 10,000 gives 2500 ms. A point earlier than
            // PlayFirst would go negative, so it is clamped to 0 on the next line.
            long gps = (cur.Ticks - start.Ticks) / 10000;
            if (gps < 0) gps = 0;

            return (int)gps;
        }


        //[e896、 gps数据播放后，更新map地图上的的点，以及任务栏，这个函数触发]
        //第三步，播放时，显示点
        public void mShowWgsPoint(RecordPlayReplaceDialog dlg, XmlGPSData gpsData,
            BVMapAdapter.BVMAP_Point wgsPoint, RecordPlayReplaceDialog.PlaybackJump jumpStatus, string sDescrption)
        {
            // Called once per shown point with the decoded coordinate and a location-type label.
            // Points whose orientationState is not 1 are dropped here, so they move no marker,
            // draw no line and leave the grid row unchanged.
            if (gpsData.orientationState != 1)
            {
                return;
            }

            BVMapAdapter.BVMAP_PointParam param;
            //如果没有需要动态添加进去，有的话就更新数据，dlg.xx 是owner，只是方便转换类型
            if (dlg.hPoint == IntPtr.Zero)
            {
                BVMapAdapter.BVMAP_PointParam p;
                p = new BVMapAdapter.BVMAP_PointParam();
                // Each struct sent to the map API carries its own marshaled size in iSize.
                p.iSize = Marshal.SizeOf(p);
                
                p.iShowSummaryInfo = (short)(m_globalParam.config.IsShowGeneralInfo ? 1 : 0);
                p.stPoint = wgsPoint;
                // Raw angle is divided by 1000 and height by 100; for example, a raw angle of
                // 90000 becomes 90.0. Speed is passed unscaled.
                p.dDirection = gpsData.angle/1000.0;
                p.dHeight = gpsData.height/100.0;
                p.dSpeed = gpsData.speed;
                p.sDescription = sDescrption;
                p.sGpsTime = gpsData.GetStrTime();

                BVMapAdapter.BVMAP_PointInfo info;
                info = new BVMapAdapter.BVMAP_PointInfo();
                info.iSize = Marshal.SizeOf(info);
                info.pMap = m_mapHandle;

                // TrimStart treats 'P', 'U', '_' and '0' as a set rather than as a prefix, then
                // "PU_" is put back. For example, "PU_0010" loses P, U, _, 0 and 0, giving "10"
                // and then "PU_10".
                info.sID = "PU_" + dlg.szPUID.TrimStart(new char[] {'P','U', '_' , '0'});
                info.sName = dlg.m_xmlGps.m_puName;
                // When the track file carries no device name, the name is looked up in the
                // session's device table with the rebuilt ID. It stays null or empty when there is
                // no session or the ID is unknown.
                if (null == dlg.m_xmlGps.m_puName || dlg.m_xmlGps.m_puName.Length == 0)
                {
                    if (m_globalParam.garnemexSession.DefaultSession != null) //xmlGps.m_pu_name为null,从pu表取名称
                    {
                        SelraRix.CuSession.Pu pu = m_globalParam.garnemexSession.DefaultSession.GetPuByID(info.sID);
                        if (pu != null)
                        {
                            info.sName = pu.Name;
                        }
                    }
                }
                info.szPicture.iAnchorX = info.szPicture.iAnchorY = 0;
                info.szPicture.iHeight = info.szPicture.iWidth = 48;
                // The icon file is chosen from the configured icon set together with the direction
                // and speed, so the first marker image already reflects the heading.
                info.szPicture.sPicture = GlobalLocalData.AppLocation + "\\" + BVMapAdapter.GetGpsMapImage(m_globalParam.config.mapIcon, p.dDirection, p.dSpeed);

                IntPtr result = IntPtr.Zero;
                SE.SUCCEEDED(BVMapAdapter.ManagedLayer_BVMapAddPoint(m_globalParam.bvMapHandle, ref result, ref info, ref p, 0));
                dlg.hPoint = result;
                param = p;

                // bLine keeps the track line from being built twice. createLine draws the whole
                // point list at once when the first marker appears, and buttonStopPlay_Click
                // resets bLine to false when the track is stopped.
                if (!dlg.bLine)
                {
                    //这里遇见过，gps数据只有最后一个点，其他全是0的情况。应该会crash，但是没有检查出来
                    createLine(dlg, wgsPoint);
                    dlg.bLine = true;
                }
            }
            else
            { 
                // Read-modify-write: the marker's current native parameters are copied into an
                // unmanaged buffer, marshaled back and freed. Only position, direction, height,
                // speed, description and time are then overwritten, so fields set at creation,
                // such as iShowSummaryInfo, are kept.
                IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_PointParam)));

                // [1] 取点数据
                if (!SE.SUCCEEDED(BVMapAdapter.ManagedLayer_BVMapGetPointParam(m_globalParam.bvMapHandle, dlg.hPoint, p)))
                {
                    Marshal.FreeHGlobal(p);
                    return;
                }

                param = (BVMapAdapter.BVMAP_PointParam)(Marshal.PtrToStructure(p, typeof(BVMapAdapter.BVMAP_PointParam)));
                Marshal.FreeHGlobal(p);
                param.stPoint = wgsPoint;
                param.dDirection = gpsData.angle/1000.0;
                param.dHeight = gpsData.height/100.0;
                param.dSpeed = gpsData.speed;
                param.sDescription = sDescrption;

                param.sGpsTime = gpsData.GetStrTime();


                // The icon is only swapped when the direction is non-zero; a zero direction keeps
                // whatever image the marker already shows.
                if (param.dDirection != 0) //云台角度不是0度，可能云台有在旋转
                {
                    updatePointIco(dlg.hPoint, param.dDirection, param.dSpeed);
                }

                // [3] ECG6 s3 更新数据点
                SE.SUCCEEDED(BVMapAdapter.ManagedLayer_BVMapUpdatePoint(m_globalParam.bvMapHandle, dlg.hPoint, ref param));
            }
            // Only a followed dialog (bShowMeCenter, which setPuToFollow keeps to at most one
            // dialog) recenters the map on each new point.
            if (dlg.bShowMeCenter)
            {
                SE.SUCCEEDED(BVMapAdapter.BVMapUpdate_Adapter(m_globalParam.bvMapHandle, m_mapHandle, ref param.stPoint));
            }
            // Runs for both branches, so param holds exactly the values just sent to the map.
            showTrackPointData(param, dlg, gpsData);
        }


        /// <summary>
        /// 显示轨迹的开始点和结束点
        /// </summary>
        /// <param name="dlg"></param>
        /// <param name="hPointS"></param>
        /// <param name="gpsData"></param>
        /// <param name="sDescrption"></param>
        /// <param name="isStart"></param>
        private void m_shwoStartAndEndPoint(RecordPlayReplaceDialog dlg, ref IntPtr hPointS, XmlGPSData gpsData, string sDescrption, bool isStart)
        {
            //offline mode | not vaildate

            if (gpsData.orientationState != 1)
            {
                // No start or end marker is drawn for a point whose orientationState is not 1, so
                // that end of the track stays unmarked.
                return;
            }

            // The description combines " Start Point" or " End Point" with a location-type tag:
            // the satellite label when starCount is above 0, otherwise the base-station label.
            string langSatellite = "[" + LanguageTranslateCache.Satellite + "]";
            string langBaseStation = "[" + LanguageTranslateCache.BaseStation + "]";
            string starCnt = gpsData.starCount > 0 ? langSatellite : langBaseStation;
            string curPoint = isStart ? " Start Point" : " End Point";
            BVMapAdapter.BVMAP_Point wgsPoint;

            wgsPoint = new BVMapAdapter.BVMAP_Point();
            // Coordinates are stored as integers scaled by 10^7; for example, a lat of 301234567
            // becomes 30.1234567.
            wgsPoint.dLat = (double)gpsData.lat / 10000000;
            wgsPoint.dLng = (double)gpsData.lng / 10000000;

            // hPointS is passed by ref, so the first call writes the new handle straight into
            // dlg.hPointStart or dlg.hPointEnd. Later calls only move that marker and zero its
            // speed.
            if (hPointS == IntPtr.Zero)
            {
                BVMapAdapter.BVMAP_PointParam p;
                p = new BVMapAdapter.BVMAP_PointParam();
                p.iSize = Marshal.SizeOf(p);
                p.iShowSummaryInfo = (short)(0);
                p.stPoint = wgsPoint;
                p.sDescription = curPoint + " " + starCnt;
                p.dSpeed = 0;
                p.sGpsTime = gpsData.GetStrTime();

                BVMapAdapter.BVMAP_PointInfo info;
                info = new BVMapAdapter.BVMAP_PointInfo();
                info.iSize = Marshal.SizeOf(info);
                info.pMap = m_mapHandle;
                // The " Start Point" or " End Point" suffix gives these markers IDs distinct from
                // the moving marker built in mShowWgsPoint for the same device.
                info.sID = "PU_" + dlg.szPUID.TrimStart(new char[] { 'P', 'U', '_', '0' }) + curPoint;
                info.sName = dlg.m_xmlGps.m_puName;
                if (null == dlg.m_xmlGps.m_puName || dlg.m_xmlGps.m_puName.Length == 0)
                {
                    if (m_globalParam.garnemexSession.DefaultSession != null)
                    {
                        SelraRix.CuSession.Pu pu = m_globalParam.garnemexSession.DefaultSession.GetPuByID(info.sID);
                        if (pu != null)
                        {
                            info.sName = pu.Name;
                        }
                    }
                }


                info.szPicture.iAnchorX = info.szPicture.iAnchorY = 0;
                info.szPicture.iHeight = info.szPicture.iWidth = 48;
                // The start and end markers use two different marker image types instead of the
                // direction-based icon.
                info.szPicture.sPicture = GlobalLocalData.AppLocation + "\\" + BVMapAdapter.GetGpsMapImage(m_globalParam.config.mapIcon,
                    isStart ? BVMapAdapter.IMAGE_TYPE.MAP_I_B_MARKER : BVMapAdapter.IMAGE_TYPE.MAP_I_R_MARKER);

                IntPtr result = IntPtr.Zero;
                // A failed add shows an error box. hPointS is still assigned from result
                // afterwards.
                if (!SE.SUCCEEDED(BVMapAdapter.ManagedLayer_BVMapAddPoint(m_globalParam.bvMapHandle, ref result, ref info, ref p, 0)))
                {
                    SelraRix.CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("RecordPlay", "ADD_POINT_FAIL", "添加坐标点失败"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                }
                hPointS = result;
            }
            else
            {
                // Same read-modify-write pattern as in mShowWgsPoint; only position and speed
                // change, and the description set at creation stays.
                IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_PointParam)));
                if (!SE.SUCCEEDED(BVMapAdapter.ManagedLayer_BVMapGetPointParam(m_globalParam.bvMapHandle, hPointS, p)))
                {
                    Marshal.FreeHGlobal(p);
                    return;
                }

                BVMapAdapter.BVMAP_PointParam param;
                param = (BVMapAdapter.BVMAP_PointParam)(Marshal.PtrToStructure(p, typeof(BVMapAdapter.BVMAP_PointParam)));
                Marshal.FreeHGlobal(p);

                param.stPoint = wgsPoint;
                param.dSpeed = 0;

                SE.SUCCEEDED(BVMapAdapter.ManagedLayer_BVMapUpdatePoint(m_globalParam.bvMapHandle, hPointS, ref param));
            }
        }

        /// <summary>
        /// Derives szPUID from a file path: the name after the last backslash is cut at its second
        /// underscore, or at the first '.' when there is only one underscore. For example,
        /// "PU_00A1_x.gps" gives "PU_00A1". With no underscore, szPUID is left unchanged. It writes
        /// to m_currentDialog, which must already be set.
        /// </summary>
        private void mSetPuID(string fileName)  //gps文件会没有设备名称(puName)，但是文件名包含名称-设备码号
        {
            //这是把gps文件的路径去除掉？也会去除.gps的
            int maxIndex = fileName.LastIndexOf('\\');
            // The pre-increment turns a missing backslash (-1) into 0, so a bare file name is used
            // whole.
            string aimStr = fileName.Substring(++maxIndex);
            maxIndex = aimStr.IndexOf('_');
            if (-1 != maxIndex)
            {
                maxIndex = aimStr.IndexOf('_', maxIndex + 1);
                if (-1 != maxIndex)
                {
                    m_currentDialog.szPUID = aimStr.Substring(0, maxIndex);
                }
                else
                {
                    // With exactly one underscore and no '.', IndexOf returns -1 and Substring
                    // throws ArgumentOutOfRangeException.
                    m_currentDialog.szPUID = aimStr.Substring(0, aimStr.IndexOf('.'));
                }
            }
        }

        private void RecordPlay_Load(object sender, EventArgs e)
        {
            // On load, the process bar is reset to its cleared state and the playback buttons
            // start disabled until a track becomes current; the language is then applied.
            mUpdateVolSpeedButtonStatus(false);
            bLoaded = true; //加载完成
            updateControlEnabled(false); //默认update control button都是false的
            ChangeLanguage();
        }

        private void m_nowDlg_DragEnter(object sender, DragEventArgs e)
        {
            // A drag is accepted only for exactly one file ending in .mkv, .dav or .gps, matched
            // case-sensitively; otherwise Effect stays None and the drop is refused.
            if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))//判断拖进来的是否是文件类型
            {
                string[] filepath = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (filepath.Length == 1)
                {
                    if (filepath[0].EndsWith(".mkv") || filepath[0].EndsWith(".dav") || filepath[0].EndsWith(".gps"))
                    {
                        e.Effect = DragDropEffects.Move; //这个是移动
                    }
                }
            }
        }

        private void m_nowDlg_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))//判断拖进来的是否是文件类型
            {
                string[] filepath = (string[])e.Data.GetData(DataFormats.FileDrop);
                // Only the first dropped path is used; OpenPlayBackFile ignores anything that is
                // not a .gps file.
                OpenPlayBackFile(filepath[0]);
            }
        }

        //打开gps文件重载的；
        public void OpenPlayBackFile(string filename)
        {
            // Opens a local .gps file as a new playback track. A null or empty name does nothing.
            // The extension check ignores case, and any other extension returns before the play
            // toggle at the end.
            if (null == filename || filename.Length == 0)
            {
                return;
            }
            openFileDialog.FileName = filename;
            if (openFileDialog.FileName.EndsWith(".gps", StringComparison.CurrentCultureIgnoreCase))
            {
                RecordPlayReplaceDialog dlg = new RecordPlayReplaceDialog();
                dlg.szPUID = "";
                dlg.isLocal = true;
                // Parses the file using the configured point type. On failure, the error box shows
                // the returned code, plus a base-station hint when fewer than two points were
                // loaded.
                int ret = dlg.m_xmlGps.Load(openFileDialog.FileName, m_globalParam.config.RecordPlayPointType);

                if (false == SE.SUCCEEDED(ret))
                {
                    string getGPSData = MultiLanguage.ConvertString("SHOW_BOX_MSG", "ERROR_LOAD_GPS", "加载GPS文件失败！");
                    string showErrInfo = (dlg.m_xmlGps.GpsDataList.Count < 2) ? MultiLanguage.ConvertString("SHOW_BOX_MSG", "ERROR_CODE-65527", "只有基站数据，请配置显示基站数据") : "";
                    getGPSData = String.Format("{0}:{1} {2}", getGPSData, ret, showErrInfo);
                    SelraRix.CuToInterface.showWinMsgBox(getGPSData, MessageBoxIcon.Error, MessageBoxButtons.OK);
                    return;
                }

                //该gps文件是否已加载
                string puName = "";
                // The left panel decides whether this device's track is already loaded; if it is,
                // the new dialog is discarded and a warning names the existing device.
                if (checkPuGpsExist(dlg.m_xmlGps, ref puName))
                {
                    SelraRix.CuToInterface.showWinMsgBox(puName + MultiLanguage.ConvertString2("SHOW_BOX_MSG", "打开失败,已存在"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
                    return;
                }

                // The dialog only becomes current after a successful parse and the duplicate
                // check, so a rejected file leaves the previous selection untouched.
                m_currentDialog = dlg;
                m_currentDialog.szPUID = m_currentDialog.m_xmlGps.PuID; //加载成功后才更新
                m_currentDialog.m_isOnlyPlayGpsFile = true;
                m_currentDialog.m_gpsTimer = new System.Windows.Forms.Timer();
                // 4000 ms per point is the 1x rate; toolStripMenuItemDoubleSpeed_Click later sets
                // Interval to 256000 divided by a speed-dependent count (64 at 1x).
                m_currentDialog.m_gpsTimer.Interval = 4000;
                m_currentDialog.m_gpsTimer.Tick += new System.EventHandler(onGetGpsData);
                // The timer's Tag carries its dialog, so the shared onGetGpsData handler knows
                // which track ticked.
                m_currentDialog.m_gpsTimer.Tag = m_currentDialog;
                m_currentDialog.videoDuration = mGetGpsFileDuration(m_currentDialog.m_xmlGps.FileDuration);
                m_currentDialog.szVideoDurationString = sFormatSec2String(m_currentDialog.videoDuration);


                m_DialogList.Add(m_currentDialog);

                setPuToFollow(m_currentDialog.szPUID, true);

                trackBarStepSpeed.Enabled = true;
                // A direct call shows the first point, builds the line and adds the grid row right
                // away. The buttonPlayPause_Click below then starts the timer, whose first tick
                // comes one Interval later.
                onGetGpsData(m_currentDialog.m_gpsTimer, null);
            }
            else
            {
                return;
            }
            buttonPlayPause_Click(null, null);
        }

        public bool LoadPlayBackXmlObj(XmlDocument gpsXml, string puName, RecordPlayProcessBar.Ticks ticks)
        {
            
            // Remote counterpart of OpenPlayBackFile: it loads from an XmlDocument, marks the
            // dialog non-local so CloseAllDialog can remove it, and reports problems through the
            // message log instead of a modal box.
            RecordPlayReplaceDialog dlg = new RecordPlayReplaceDialog();
            dlg.szPUID = "";
            dlg.isLocal = false;
            int ret = dlg.m_xmlGps.Load(gpsXml, m_globalParam.config.RecordPlayPointType);

            if (false == SE.SUCCEEDED(ret))
            {
                string getGPSData = MultiLanguage.ConvertString("SHOW_BOX_MSG", "ERROR_LOAD_GPS", "加载GPS文件失败！");
                if (m_globalParam != null && m_globalParam.cuToInterface != null)
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord(getGPSData + ":" + ret.ToString()), SelraRix.CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
                }
                return false;
            }

            //不知道为什么呀，会出现两个一样的pu，why？？？
            DataGridViewRow checkDlg = checkPuTrackIsExist(dlg.m_xmlGps.PuID);
            if (null != checkDlg)
            {
                //如果已经存在了，就直接退出，这里会把原来的用指针保存着的ticks给我加载
                //其他没有已经存在的，也没有播放过的直接从进度条加载。
                return true;
            }

            dlg.ticks = ticks;

            // Equal begin and end ticks mean an empty time window, so "no result" is reported and
            // nothing is added.
            if (dlg.ticks.beginTicks == dlg.ticks.endTicks)
            {
                string rightStr = MultiLanguage.ConvertString("SHOW_BOX_MSG", "NO_SEARCH_RESULT_MSG", "无查询结果");
                string showStr = puName + rightStr;
                m_globalParam.cuToInterface.showMessageBox(new EventRecord(showStr), SelraRix.CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
                return false;
            }

            dlg.szPUID = dlg.m_xmlGps.PuID;
            dlg.m_isOnlyPlayGpsFile = true;

            dlg.m_gpsTimer = new System.Windows.Forms.Timer();
            dlg.m_gpsTimer.Interval = 4000;
            dlg.m_gpsTimer.Tick += new System.EventHandler(onGetGpsData);
            dlg.m_gpsTimer.Tag = dlg;
            dlg.videoDuration = mGetGpsFileDuration(dlg.m_xmlGps.FileDuration);
            dlg.szVideoDurationString = sFormatSec2String(dlg.videoDuration);

            m_DialogList.Add(dlg);
            // Set as current before setPuToFollow, onGetGpsData and the play toggle, because all
            // three act on m_currentDialog.
            m_currentDialog = dlg; //还必须记得加回m_currentDialog

            setPuToFollow(m_currentDialog.szPUID, true);

            labelDoubleSpeed.Enabled = true;
            onGetGpsData(m_currentDialog.m_gpsTimer, null);

            // The new dialog is not yet playing, so this toggle starts its timer.
            buttonPlayPause_Click(null, null);  //模拟第一次加载就点击播放一下
            return true;
        }

        /// <summary>
        /// 设置回放的内容
        /// </summary>
        /// <param name="dlg"></param>
        private void SetSelectGPSListToPlay(RecordPlayReplaceDialog dlg)
        {
            // Recenters the map on dlg's marker by reading the marker's native parameters. If that
            // read fails, the method returns before switching the current dialog.
            if (dlg != null && dlg.hPoint != IntPtr.Zero)
            {
                IntPtr pParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_PointParam)));
                if (!SE.SUCCEEDED(BVMapAdapter.ManagedLayer_BVMapGetPointParam(m_globalParam.bvMapHandle, dlg.hPoint, pParam)))
                {
                    Marshal.FreeHGlobal(pParam);
                    return;
                }

                BVMapAdapter.BVMAP_PointParam param;
                param = (BVMapAdapter.BVMAP_PointParam)(Marshal.PtrToStructure(pParam, typeof(BVMapAdapter.BVMAP_PointParam)));

                if (!SE.SUCCEEDED(BVMapAdapter.BVMapUpdate_Adapter(m_globalParam.bvMapHandle, m_mapHandle, ref param.stPoint)))
                {
                    if (m_globalParam != null && m_globalParam.cuToInterface != null)
                        m_globalParam.cuToInterface.showMessageBox(new EventRecord("设置中心坐标点失败"), CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
                }
                Marshal.FreeHGlobal(pParam);
            }

            // A null dlg clears the current dialog, and RestoreControlStatus then disables the
            // controls and zeroes the progress bar.
            if (m_currentDialog != dlg)
            {
                m_currentDialog = dlg;
            }
            // Controls are reloaded from the newly selected dialog: speed menu and label, trackbar
            // range and position, and the play/pause icon.
            RestoreControlStatus(m_currentDialog);  //当前的button进度条，速度啊要重新加载未当前点的gps文件而不是之前那个！
        }

        public SplitContainer SplitContainerRP
        {
            // Exposes the container so outside code can reach Panel1 and Panel2.
            get { return splitContainerRP; }
        }

        private void splitContainerRP_Panel1_Resize(object sender, EventArgs e) //只有改变rp的左右箭头，会resize
        {
            // Panel1 resizes re-lay out the monitors into Panel1 with the current pattern index;
            // they are ignored before Load or when no monitors object exists.
            if (bLoaded && m_globalParam.monitors != null)
            {
                m_globalParam.monitors.changeDisplayPattern(iComboIndex, splitContainerRP.Panel1); //重新刷新视频播放，但是不设置地图窗口
            }
        }


        private RecordPlayReplaceDialog GetDialogWithPuid(string puid)
        {
            // Linear search comparing szPUID with ordinal string equality; returns null when no
            // dialog matches.
            for (int i = 0; i < m_DialogList.Count; ++i)
            {
                if (m_DialogList[i].szPUID == puid)
                {
                    return m_DialogList[i];
                }
            }
            return null;
        }

        //[e1041 在地图上显示出当前选定回放的PU，切换回放对象的时候，会主动去加载地图轨迹(不是，是加载gps文件数据才对)]设置回放对象puid，并且加载到地图，显示更新
        public void setPuToPlay(string puid)
        { //设置gps回放的内容，当前时间段mouse click/PU_online up selected或者chinaMap的选择
            // Both branches clear the follow flag on every dialog and untick every Track cell
            // before switching. A non-null PUID with no dialog returns without changing anything;
            // null detaches playback and returns to browse mode.
            if (puid != null)
            {
                RecordPlayReplaceDialog dlg = GetDialogWithPuid(puid);  //获取list对应的dlg
                if (null == dlg)
                {
                    return;
                }

                foreach (RecordPlayReplaceDialog item in m_DialogList)
                {
                    item.bShowMeCenter = false;
                }
                setTrackChecked(false);//所有list的checkbox都设置为 不选
                SetSelectGPSListToPlay(dlg);
            }
            else  //设置回放停止，解除回放的绑定，回到浏览模式
            {
                foreach (RecordPlayReplaceDialog item in m_DialogList)
                {
                    item.bShowMeCenter = false;
                }
                setTrackChecked(false);//所有list的checkbox都设置为 不选
                SetSelectGPSListToPlay(null);
            }
        }

        /// <summary>
        /// Resets the hidden process bar to either its playing or its cleared state.
        /// </summary>
        private void mUpdateVolSpeedButtonStatus(bool bEnable)
        {
            if (bEnable)
            {
                //播放的时候，恢复按钮
                recordPlayProcessBar1.reset(true);
            }
            else
            {
                //停止播放的时候清空
                recordPlayProcessBar1.reset(false);
            }
        }

        // just stop remove dlg
        private void dialogClose(RecordPlayReplaceDialog dlg)
        {
            // For GPS-playback dialogs, stops and disposes the timer, deletes the moving, start
            // and end markers and the line, and resets the marker, line and bLine state. Every
            // dialog is then removed from the list, and closing the current one also disables the
            // controls.
            if (dlg.m_isOnlyPlayGpsFile)
            {
                dlg.m_isOnlyPlayGpsFile = false;
                dlg.m_isOnlyPlayGpsFilePlaying = false;
                dlg.m_gpsTimer.Stop();
                dlg.m_gpsTimer.Dispose();

                //地图删点
                if (dlg.hPoint != IntPtr.Zero)
                {
                    // Points are deleted with this control's map instance, while the line further
                    // down is deleted with the global bvMapHandle, matching how each was created.
                    BVMapAdapter.ManagedLayer_BVMapDelPoint(m_mapHandle, dlg.hPoint);
                }

                if (dlg.hPointStart != IntPtr.Zero)
                {
                    BVMapAdapter.ManagedLayer_BVMapDelPoint(m_mapHandle, dlg.hPointStart);
                }

                if (dlg.hPointEnd != IntPtr.Zero)
                {
                    BVMapAdapter.ManagedLayer_BVMapDelPoint(m_mapHandle, dlg.hPointEnd);
                }


                dlg.hPoint = IntPtr.Zero;

                //地图删线
                if (dlg.mapLine != IntPtr.Zero)
                {
                    BVMapAdapter.ManagedLayer_BVMapDeleteLine(m_globalParam.bvMapHandle, dlg.mapLine);
                }
                dlg.mapLine = IntPtr.Zero;
                dlg.bLine = false;
            }

            //list/var删除dlg
            m_DialogList.Remove(dlg);

            //关闭的是currentdlg，还需要设置为null
            if (dlg == m_currentDialog)
            {
                m_currentDialog = null;
                updateControlEnabled(false);
            }
        }

        public void ChangeLanguage()
        {
            // Control texts are read from the language files first, then the tooltip strings are
            // loaded and attached to their controls.
            MultiLanguage.ReadConvertString(this);

            silenceVoiceTip = MultiLanguage.ConvertString("RecordPlay", "RecordPlay_silenceVoiceTip");
            stopVideoTip = MultiLanguage.ConvertString("RecordPlay", "RecordPlay_stopVideoTip");
            openVideoFileTip = MultiLanguage.ConvertString("RecordPlay", "RecordPlay_openVideoFileTip");
            pauseResumeTip = MultiLanguage.ConvertString("RecordPlay", "RecordPlay_pauseResumeTip");
            stepFrameForwardTip = MultiLanguage.ConvertString("RecordPlay", "RecordPlay_stepFrameForwardTip");
            playSpeedTip = MultiLanguage.ConvertString("RecordPlay", "RecordPlay_playSpeedTip");

            toolTip.SetToolTip(labelPlaySpeed, playSpeedTip);
            toolTip.SetToolTip(buttonPlayPause, pauseResumeTip);
            toolTip.SetToolTip(buttonStopPlay, stopVideoTip);
            toolTip.SetToolTip(labelDoubleSpeed, MultiLanguage.ConvertString("RecordPlay", "labelDoubleSpeed.Ct", "倍速"));

            ColumnTrack.HeaderText = MultiLanguage.ConvertString("RecordPlay", "ColumnTrack.DGVTBCHeader", "追踪");

            MultiLanguage.ChangeFont(this);

            // Set after MultiLanguage.ChangeFont, so this 13-pixel bold header font is the one
            // that remains.
            dgvTrackList.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("Microsoft YaHei UI",
                Convert.ToSingle(13), System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
        }
        //timer controll for single gps
        private void onGetGpsData(object o, EventArgs e)  //处理单gps文件的回放
        {
            // Tick handler shared by every dialog's timer; it is also called directly with the
            // current timer to show a point right after a jump or window change. A null sender,
            // for example a dialog without a timer, is ignored.
            if (null == o)
            {
                return;
            }

            RecordPlayReplaceDialog dlg = (RecordPlayReplaceDialog)(((System.Windows.Forms.Timer)o).Tag); //timer时候，获取dlg为了后面的坐标点数据
            // i is read before Next is taken and is later handed to the progress bar as the index
            // of the point being shown; other methods compare the bar with CurrentIndex - 1 for
            // the same position.
            int i = dlg.m_xmlGps.CurrentIndex;  //是指gps文件的坐标点的索引，而我要的是现在进度条的当前playing进度值 ,非gps的receive的index
            XmlGPSData point = dlg.m_xmlGps.Next; //用时间播一定会播放匹配的数据，除非gps是空的
            // With no next point, for example an empty track, only a debug line is logged and the
            // screen is left as it was.
            if (null == point)
            {
                LogUtility.Logger.Debug("onGetGpsData: dlg.m_xmlGps.Next is null");
                return;
            }
            BVMapAdapter.BVMAP_Point wgsPoint;
            wgsPoint = new BVMapAdapter.BVMAP_Point();
            wgsPoint.dLat = (double)point.lat / 10000000;
            wgsPoint.dLng = (double)point.lng / 10000000;

            string langSatellite = "[" + MultiLanguage.ConvertString("MapReview", "SatelliteLocation", "卫星定位") + "]";
            string langBaseStation = "[" + MultiLanguage.ConvertString("MapReview", "BaseStationLocation", "基站定位") + "]";
            string starCnt = point.starCount > 0 ? langSatellite : langBaseStation;
            //此步显示地图上指点

            mShowWgsPoint(dlg, point, wgsPoint, dlg.mJump, starCnt);
            // The jump flag is cleared after each shown point, so only the first point after a
            // jump carries it.
            dlg.mJump = RecordPlayReplaceDialog.PlaybackJump.NO_JUMP; //拉了时间(不是index的时间)后，还是要播放现在这个时间的

            if (null != m_currentDialog)
            {
                // Only the current dialog's ticks move the progress bar; other tracks still move
                // their markers and grid rows.
                if (dlg.szPUID.Equals(m_currentDialog.szPUID))
                {
                    if (m_currentDialog.m_isOnlyPlayGpsFile)
                    {
                        setTrackBarPlaybackProgress(i);
                    }
                }

                // The end test looks at the current dialog whichever timer fired. At the end it
                // rewinds the cursor to index 0, marks the dialog not playing, shows the Play icon
                // and stops that dialog's timer.
                if (m_currentDialog.m_xmlGps.IsToEnd)
                {
                    m_currentDialog.m_xmlGps.Jump(0);
                    m_currentDialog.m_isOnlyPlayGpsFilePlaying = false;
                    buttonPlayPause.Image = global::EvneTra.Properties.Resources.Play;
                    if (m_currentDialog.m_gpsTimer != null)
                    {
                        m_currentDialog.m_gpsTimer.Stop();
                    }
                }
            }
        }

        public void reCreateLint()
        {
            // Rebuilds the current dialog's line after the time window changes. The old line is
            // deleted and the first point of the new slice seeds createLine, which then pushes the
            // dialog's whole GpsDataList, not just the slice.
            if (m_currentDialog != null)
            {
                if (m_currentDialog.mapLine != IntPtr.Zero)
                {
                    BVMapAdapter.ManagedLayer_BVMapDeleteLine(m_globalParam.bvMapHandle, m_currentDialog.mapLine);
                    m_currentDialog.mapLine = IntPtr.Zero;
                }

                BVMapAdapter.BVMAP_Point wgsPoint;
                wgsPoint = new BVMapAdapter.BVMAP_Point();

                List<XmlGPSData> listGpsData = m_currentDialog.m_xmlGps.GetGpsDataListByTimeSlice(m_currentDialog.ticks.beginTicks, m_currentDialog.ticks.endTicks);
                if (listGpsData != null)
                {
                    wgsPoint.dLat = gpsToNormalGps(listGpsData[0].lat);
                    wgsPoint.dLng = gpsToNormalGps(listGpsData[0].lng);

                    createLine(m_currentDialog, wgsPoint);
                }
            }
        }
        private double gpsToNormalGps(int iGps)
        {
            // Undoes the 10^7 scaling; for example, -1234567890 becomes -123.456789.
            return (double)iGps / 10000000;
        }

        /// <summary>
        /// 创建播放轨迹
        /// </summary>
        /// <param name="dlg"></param>
        /// <param name="point"></param>
        private void createLine(RecordPlayReplaceDialog dlg, BVMapAdapter.BVMAP_Point point) //dlg,wgsPoint
        {
            // Builds the line description and a one-point seed in unmanaged memory, and the native
            // call writes the new line handle into dlg.mapLine by ref. On success, the full point
            // list is pushed at once, start and end markers are placed, and the current dialog is
            // moved to its current ticks.
            if (null == dlg || null == dlg.m_xmlGps)
            {
                return;
            }

            BVMapAdapter.BVMAP_LineInfo info;

            info = new BVMapAdapter.BVMAP_LineInfo();
            info.iSize = Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_LineInfo));
            info.sID = dlg.szPUID;
            info.sName = dlg.m_xmlGps.PuName;
            info.pMap = m_mapHandle;

            info.szLine.iSize = Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_LineOptions));
            info.szLine.fOpacity = (float)1.0;
            info.szLine.iColor = dlg.lineColor;
            info.szLine.iStyle = 1;

            // Point capacity handed to the native line.
            info.iMaxPointCount = 32767;

            IntPtr pInfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_LineInfo)));
            Marshal.StructureToPtr(info, pInfo, false);

            IntPtr pParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_LineParam)));
            BVMapAdapter.BVMAP_LineParam param;

            param = new BVMapAdapter.BVMAP_LineParam();
            param.iSize = Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_LineParam));
            // No info balloon and no clearing for the initial single-point seed.
            param.bShowInfo = param.bCleanOldPoints = 0;
            param.iPoint = 1;
            param.pPoint = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_Point)));
            Marshal.StructureToPtr(point, param.pPoint, true);

            Marshal.StructureToPtr(param, pParam, false);

            if (SE.SUCCEEDED(BVMapAdapter.ManagedLayer_BVMapCreateLine(m_globalParam.bvMapHandle, ref dlg.mapLine, pInfo, pParam)))
            {
                //把gps数据取出来，一次性更新整条轨迹线
                List<BVMapAdapter.BVMAP_Point> pointList = new List<BVMapAdapter.BVMAP_Point>();
                List<XmlGPSData> listGpsData = dlg.m_xmlGps.GpsDataList;
                if (null != listGpsData)
                {
                    for (int i = 0; i < listGpsData.Count; ++i)
                    {
                        XmlGPSData xmlGps = listGpsData[i];
                        BVMapAdapter.BVMAP_Point wgsPoint;
                        wgsPoint = new BVMapAdapter.BVMAP_Point();
                        {
                            // Entries at exactly (0,0) are left out, so such points add no vertex
                            // at the origin; a list of all zeros yields an empty point list.
                            if (!(xmlGps.lat == 0 && xmlGps.lng == 0))
                            {
                                wgsPoint.dLat = gpsToNormalGps(xmlGps.lat);
                                wgsPoint.dLng = gpsToNormalGps(xmlGps.lng);

                                pointList.Add(wgsPoint);
                            }
                        }
                    }


                    if (listGpsData.Count > 0)
                    {
                        // The start and end markers use the unfiltered first and last entries;
                        // m_shwoStartAndEndPoint draws nothing for either one whose
                        // orientationState is not 1.
                        m_shwoStartAndEndPoint(dlg, ref dlg.hPointStart, listGpsData[0], "", true);

                        m_shwoStartAndEndPoint(dlg, ref dlg.hPointEnd, listGpsData[listGpsData.Count - 1], "", false);
                    }

                    m_globalParam.mapReviewer.UpdateCustomMapLine(m_globalParam.bvMapHandle, dlg.mapLine, pointList);

                    m_currentDialog.JumpToCurrentTicks();
                }
            }

            // All three unmanaged buffers are freed whether or not the line was created.
            Marshal.FreeHGlobal(param.pPoint);
            Marshal.FreeHGlobal(pParam);
            Marshal.FreeHGlobal(pInfo);
        }

        //push lineHandle line，地图插入轨迹线，去除之前不是当前bytime的点
        private void mAddPoint2MapLine(RecordPlayReplaceDialog dlg, XmlGPSData gpsData, BVMapAdapter.BVMAP_Point point, RecordPlayReplaceDialog.PlaybackJump jumpStatus)
        {

            // Appends to an existing line. Without a jump, one point is added and
            // mLastMapPointIndex grows by one. After a jump, the cursor is resynchronized to
            // gpsData.time and a range of points is sent in batches of 30.
            if (dlg.mapLine == IntPtr.Zero)
            {
                return;  //线轨迹不存在不管了==
            }

            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_LineParam)));
            BVMapAdapter.BVMAP_LineParam param;

            param = new BVMapAdapter.BVMAP_LineParam();
            param.iSize = Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_LineParam));
            param.bShowInfo = 0;

            if (jumpStatus != RecordPlayReplaceDialog.PlaybackJump.NO_JUMP)
            {
                bool isAfter = false;  //是否往后拉了
                dlg.m_xmlGps.Jump(gpsData.time);  //这里只有拖动可以触发，重新计算
                // Example: the last drawn index was 40 and the cursor now sits at 115, so
                // nDiffCount is 75 and mLastMapPointIndex becomes 115.
                int nDiffCount = dlg.m_xmlGps.CurrentIndex - dlg.mLastMapPointIndex;  //获取差额的index计数
                dlg.mLastMapPointIndex = dlg.m_xmlGps.CurrentIndex;  //index instead of gps开始的start

                if (jumpStatus == RecordPlayReplaceDialog.PlaybackJump.JUMP_FORWARD)
                {
                    isAfter = true;
                }
                else
                {
                    //往回拉时，从头重新描绘，最多65535个点
                    nDiffCount = dlg.m_xmlGps.CurrentIndex;
                    if (dlg.m_xmlGps.CurrentIndex > ushort.MaxValue)
                    {
                        nDiffCount = ushort.MaxValue;
                    }
                }
                if (nDiffCount < 0)
                {
                    nDiffCount = 0;
                }

                // Example with 75 points and the cursor at 115: mID is 40, k1 is 15 and j1 is 2.
                // Indices 40 to 54 are sent first, then 55 to 84 and 85 to 114, in order.
                int mID = (dlg.m_xmlGps.CurrentIndex - nDiffCount);
                int j1 = nDiffCount / 30; //每批30个点，批数
                int k1 = nDiffCount % 30; //剩余的点
                if (j1 == 0)
                {
                    // The buffer is sized for the larger batch: 30 points when at least one full
                    // batch exists, otherwise just the remainder.
                    param.pPoint = Marshal.AllocHGlobal(k1 * Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_Point)));
                }
                else
                {
                    param.pPoint = Marshal.AllocHGlobal(30 * Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_Point)));
                }

                IntPtr pPoint2 = param.pPoint;
                for (int i2 = 0; i2 < k1; i2++)
                {
                    BVMapAdapter.BVMAP_Point wgsPoint2;
                    wgsPoint2.dLat = (double)dlg.m_xmlGps.GpsDataList[i2 + mID].lat / 10000000;
                    wgsPoint2.dLng = (double)dlg.m_xmlGps.GpsDataList[i2 + mID].lng / 10000000;

                    Marshal.StructureToPtr(wgsPoint2, pPoint2, true);
                    pPoint2 = pPoint2 + Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_Point));  //seek指针，为了给每个元素赋值
                }
                // Whichever batch goes first on a backward jump sets bCleanOldPoints to 1 so the
                // old line is replaced; later batches append. A forward jump starts with isAfter
                // true, so it never clears.
                if (k1 != 0)
                {
                    if (!isAfter) //先后的，左的》右的
                    {
                        isAfter = true;
                        param.bCleanOldPoints = 1;
                    }
                    else
                    {
                        param.bCleanOldPoints = 0;
                    }

                    param.iPoint = k1;
                    Marshal.StructureToPtr(param, p, true);
                    SelraRix.BVMapAdapter.ManagedLayer_BVMapUpdateLine(m_globalParam.bvMapHandle, dlg.mapLine, p);
                }

                for (int k2 = 0; k2 < j1; k2++) //j1地图描绘的次数
                {
                    pPoint2 = param.pPoint;
                    for (int k3 = 0; k3 < 30; k3++)  //map一次描绘30个点
                    {
                        // Index of the k3-th point in batch k2, counted after the k1 remainder
                        // points that were sent first.
                        int n = k1 + k2 * 30 + k3 + mID;
                        BVMapAdapter.BVMAP_Point wgsPoint2;
                        wgsPoint2.dLat = (double)dlg.m_xmlGps.GpsDataList[n].lat / 10000000;
                        wgsPoint2.dLng = (double)dlg.m_xmlGps.GpsDataList[n].lng / 10000000;
                        Marshal.StructureToPtr(wgsPoint2, pPoint2, true);
                        pPoint2 = pPoint2 + Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_Point));
                    }
                    if (!isAfter)
                    {
                        isAfter = true;
                        param.bCleanOldPoints = 1;
                    }
                    else
                    {
                        param.bCleanOldPoints = 0;
                    }
                    param.iPoint = 30;
                    Marshal.StructureToPtr(param, p, true);
                    SelraRix.BVMapAdapter.ManagedLayer_BVMapUpdateLine(m_globalParam.bvMapHandle, dlg.mapLine, p);
                }
                Marshal.FreeHGlobal(param.pPoint);
            }
            else
            {
                param.bCleanOldPoints = 0;
                param.iPoint = 1;
                param.pPoint = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_Point)));
                Marshal.StructureToPtr(point, param.pPoint, true);

                Marshal.StructureToPtr(param, p, true);

                SelraRix.BVMapAdapter.ManagedLayer_BVMapUpdateLine(m_globalParam.bvMapHandle, dlg.mapLine, p);
                dlg.mLastMapPointIndex += param.iPoint;
                Marshal.FreeHGlobal(param.pPoint);
            }
            Marshal.FreeHGlobal(p);
        }

        //on play gps process the time
        public void updatePointIco(System.IntPtr hPoint, double direction, double speed)
        {
            // Builds a 48x48 picture anchored at (0,0) from the direction- and speed-based icon,
            // marshals it to unmanaged memory and assigns it to the marker.
            BVMapAdapter.BVMAP_Picture picture;

            picture = new BVMapAdapter.BVMAP_Picture();
            picture.iAnchorX = picture.iAnchorY = 0;
            picture.iHeight = picture.iWidth = 48;
            picture.sPicture = GlobalLocalData.AppLocation + "\\" + BVMapAdapter.GetGpsMapImage(m_globalParam.config.mapIcon, direction, speed);

            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_Picture)));
            Marshal.StructureToPtr(picture, p, false);


            // ECG6 s2
            SE.SUCCEEDED(SelraRix.BVMapAdapter.ManagedLayer_BVMapControlPoint_picture(m_globalParam.bvMapHandle, hPoint, p));
        }



        /// <summary>
        /// 去除重复的gps文件，获取该gps文件中获取的puname
        /// </summary>
        /// <param name="xmlGPS"></param>
        /// <param name="refpuName"></param>
        /// <returns></returns>
        private bool checkPuGpsExist(XmlGPS xmlGPS, ref string refpuName)
        {
            // The left panel owns the duplicate rule; refpuName receives the existing device name
            // for the warning text.
            return m_globalParam.recordPlayLeftPanel.checkPuGpsExist(xmlGPS,ref refpuName);
        }

        /// <summary>
        /// 地图单击点的时候调用
        /// </summary>
        /// <param name="pointHandle"></param>
        public void onMapPointLClick(System.IntPtr pointHandle)
        {
            // Shows the info box for whichever dialog's moving marker was clicked; clicks on start
            // or end markers match no hPoint and do nothing.
            foreach (RecordPlayReplaceDialog dlg in m_DialogList)
            {
                if (dlg.hPoint == pointHandle)
                {
                    BVMapAdapter.ManagedLayer_BVMapShowPointMsgBox(m_globalParam.bvMapHandle, pointHandle, 1);
                }
            }
        }
        //format gps data
        private static string sFormatSec2String(long milesecond)
        {
            // Formats milliseconds as HH:MM:SS; zero or negative values give "00:00:00".
            if (milesecond <= 0)
            {
                return "00:00:00";
            }

            // Example: 3,725,000 ms gives 3725 s, which is 1 h, 2 min and 5 s, shown as
            // "01:02:05". Hours do not wrap at 24, so 90,000,000 ms gives "25:00:00".
            Int32 ss = (Int32)(milesecond / 1000);
            Int32 hh = ss / 3600;
            Int32 mm = (ss - hh * 3600) / 60;
            Int32 ss2 = (ss - hh * 3600 - mm * 60);
            string sFormat = "";
            string s = "00";
            return sFormat + hh.ToString(s) + ":" + mm.ToString(s) + ":" + ss2.ToString(s);  //01：01：01
        }
        private void splitContainerRP_DoubleClick(object sender, MouseEventArgs e)
        {
            // The first double-click pushes the splitter to the full width with a 5 px splitter;
            // the next one restores a 462 px distance.
            if (false == mSplitContainerFlag)  //是折叠回放窗口吧，双击
            {
                splitContainerRP.SplitterDistance = splitContainerRP.Width;
                splitContainerRP.SplitterWidth = 5;
                mSplitContainerFlag = true;
            }
            else
            {
                splitContainerRP.SplitterDistance = 462; //hard code ==
                mSplitContainerFlag = false;
            }
        }

        internal void onServerDisconnect()
        {
            // Clears the grid and disables the controls; m_DialogList and the map items are not
            // touched here.
            dgvTrackList.Rows.Clear();
            recordPlayProcessBar1.Enabled = false;
            updateControlEnabled(false);
            trackBarPlaybackProgress.Value = 0;
        }

        //左侧replay列表context menu,关闭按钮--关闭窗口
        internal void CloseDialogByPuID(string puid) //移除指定puid的dlg
        {
            // Unknown PUIDs are ignored.
            RecordPlayReplaceDialog dlg = GetDialogWithPuid(puid);
            if (null != dlg)
            {
                dialogClose(dlg);
            }
        }

        public void CloseAllDialog()
        {
            // Only remote tracks (isLocal false) are closed; tracks opened from files stay.
            // dialogClose removes the entry from the list, so i is stepped back to avoid skipping
            // the next one.
            for (int i = 0; i < m_DialogList.Count; ++i)
            {
                if (false == m_DialogList[i].isLocal)
                {
                    dialogClose(m_DialogList[i]);
                    --i;
                }
            }
        }

        //跟踪点的设置，所谓的跟踪不是设置mapcenter的本点地图中心，之前有问题，后面有更情况的流程了
        internal void setPuToFollow(string puid, bool bIsFollow)
        {
            // Following is exclusive: turning it on for one dialog turns it off for all others,
            // while turning it off only affects this dialog. Unknown PUIDs are ignored.
            RecordPlayReplaceDialog dlg = GetDialogWithPuid(puid);
            if (null == dlg)
            {
                return;
            }

            if (bIsFollow)
            {
                foreach (RecordPlayReplaceDialog item in m_DialogList)
                {
                    if (item != dlg)
                    {
                        item.bShowMeCenter = false;
                    }
                }
            }
            dlg.bShowMeCenter = bIsFollow;
        }

        internal bool getIsFollow(String puid) //判断是否跟踪，即是否需要设置mapcenter到当前点
        {
            // False for unknown PUIDs.
            RecordPlayReplaceDialog dlg = GetDialogWithPuid(puid);
            if (null == dlg)
            {
                return false;
            }
            return dlg.bShowMeCenter;
        }

        //这里只是描绘 逻辑放在recodePlayleftpanel层上面了
        internal void JumpToDesTicks(long timeTicks)
        {
            // Pauses the timer if it is playing, moves the cursor to the given ticks, shows that
            // point and resumes; the restart also restarts the timer's interval countdown.
            if (m_currentDialog != null)
            {//描绘新轨迹
                bool m_is_playing = m_currentDialog.m_isOnlyPlayGpsFilePlaying;
                if (m_is_playing)
                {
                    m_currentDialog.m_gpsTimer.Stop();
                }

                m_currentDialog.m_xmlGps.JumpTimeTick(timeTicks);
                onGetGpsData(m_currentDialog.m_gpsTimer, null); //显示当前时间点的gpspoint

                if (m_is_playing)
                {
                    m_currentDialog.m_gpsTimer.Start();
                }
            }
        }

        internal void changeTicks(RecordPlayProcessBar.Ticks ticks)
        {
            // The cursor is first rewound to the first point. Only when the begin or end ticks
            // differ from the stored window is the window replaced, the line rebuilt and the point
            // shown, with the timer paused around that work.
            if (m_currentDialog != null)
            {
                bool m_is_playing = m_currentDialog.m_isOnlyPlayGpsFilePlaying;
                m_currentDialog.m_xmlGps.Front(); //这个是执行跳动到第一个

                if (m_currentDialog.ticks != null)
                {//是否跳动完整个时间段，也就是拉动进度条了
                    if (m_currentDialog.ticks.beginTicks != ticks.beginTicks ||
                        m_currentDialog.ticks.endTicks != ticks.endTicks)
                    {
                        if (m_is_playing)
                        {
                            m_currentDialog.m_gpsTimer.Stop();
                        }

                        m_currentDialog.ticks = ticks; //两个位置设置
                        reCreateLint(); //重新描绘线了
                        onGetGpsData(m_currentDialog.m_gpsTimer, null);  //显示当前时间点的gpspoint

                        if (m_is_playing)
                        {
                            m_currentDialog.m_gpsTimer.Start();
                        }
                    }
                }
            }
        }

        #region RecordPlay底部收缩按钮

        /// <summary>
        /// Current collapse state; it is only changed through the BottomPanelCollapse setter or
        /// initBottomPanelDisplay.
        /// </summary>
        private bool m_bBottomPanelCollapse = false;
        private const int m_CollapseHeight = 28;
        /// <summary>
        /// 282 minus the 28 px collapsed height is the 254 px shift used in resizeBottomPanel.
        /// </summary>
        private const int m_NormalHeight = 282;



        private bool BottomPanelCollapse
        {
            set
            {
                // Setting the same value again does nothing, so the 254 px offset in
                // resizeBottomPanel is never applied twice in one direction.
                if (value != m_bBottomPanelCollapse)
                {
                    m_bBottomPanelCollapse = value;
                    resizeBottomPanel(value);
                }
            }
        }

        public int GetDGVTrackListRowCount()
        {
            return dgvTrackList.Rows.Count;
        }

        private void initBottomPanelDisplay(bool bCollapse)
        {
            // The field is forced to false first, so passing false makes the setter see no change
            // and keeps the designer layout, while true collapses the panel.
            m_bBottomPanelCollapse = false;
            BottomPanelCollapse = bCollapse;
        }

        private void resizeButtonCollapse()
        {
            // Expanded: a 60 px button centered in the header, so a 898 px header puts it at
            // (898-60)/2 = 419. Collapsed: the button spans the whole header from x = 0.
            if (false == m_bBottomPanelCollapse)
            {
                buttonCollapse.Size = new Size(60, buttonCollapse.Height);
                int left = (panelTLTop.Size.Width - buttonCollapse.Width) / 2;
                buttonCollapse.Location = new Point(left, buttonCollapse.Location.Y);
            }
            else
            {
                buttonCollapse.Size = new Size(panelTLTop.Width, buttonCollapse.Height);
                buttonCollapse.Location = new Point(0, buttonCollapse.Location.Y);
            }
        }

        //点击收缩的控件，两种状态切换
        private void resizeBottomPanel(bool bCollapse)
        {
            // Designer layout: panelPlayCtrl starts at y 238 with height 282, ending at 520, the
            // control's height. Collapsing moves its top to 492 and its height to 28, so its
            // bottom edge stays at 520.
            int iDiff = 254; // simplify it
            if (bCollapse)
            {
                panelPlayCtrl.Top = panelPlayCtrl.Top + iDiff;
                panelPlayCtrl.Height = m_CollapseHeight;
                panelTLTop.BorderStyle = BorderStyle.None;
                labelTrackList.Visible = false;
                buttonCollapse.BackColor = COLOR_56;
                buttonCollapse.Image = global::EvneTra.Properties.Resources.up_arrow_on;
            }
            else
            {
                panelPlayCtrl.Top = panelPlayCtrl.Top - iDiff;
                panelPlayCtrl.Height = m_NormalHeight;
                panelTLTop.BorderStyle = BorderStyle.FixedSingle;
                labelTrackList.Visible = true;
                buttonCollapse.BackColor = COLOR_71;
                buttonCollapse.Image = global::EvneTra.Properties.Resources.down_arrow_on;
            }

            // The split container takes whatever height the panel leaves above it.
            splitContainerRP.Height = this.Height - panelPlayCtrl.Height;

            resizeButtonCollapse();

        }
        private void buttonCollapse_MouseEnter(object sender, System.EventArgs e)
        {
            // A 1 px border appears only while the pointer is over the button.
            buttonCollapse.FlatAppearance.BorderSize = 1;
        }

        private void buttonCollapse_MouseLeave(object sender, System.EventArgs e)
        {
            buttonCollapse.FlatAppearance.BorderSize = 0;
        }

        private void buttonCollapse_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            BottomPanelCollapse = !m_bBottomPanelCollapse;
        }

        private void panelTLTop_SizeChanged(object sender, EventArgs e)
        {
            resizeButtonCollapse();
        }

        #endregion

        #region RecordPlay底部轨迹列表DataGridView

        /// <summary>
        /// 检查回放轨迹列表轨迹是否已存在
        /// </summary>
        /// <param name="puID"></param>
        /// <returns></returns>
        private DataGridViewRow checkPuTrackIsExist(string puID)
        {
            // Returns the first row whose Tag equals the PUID; showTrackPointData sets each row's
            // Tag when it creates the row.
            for (int i = 0; i < dgvTrackList.Rows.Count; i++)
            {
                DataGridViewRow item = dgvTrackList.Rows[i];
                if (null != item.Tag && ((string)(item.Tag)).Equals(puID))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 得到回放进度
        /// </summary>
        /// <param name="currentIndex">当前播放坐标点位置</param>
        /// <param name="maxIndex">轨迹总坐标点数</param>
        /// <returns></returns>
        private string getPlaybackProgress(int currentIndex, int maxIndex)
        {
            double d_currentIndex = Convert.ToDouble(currentIndex);
            double d_maxIndex = Convert.ToDouble(maxIndex);

            // Example: 37 of 120 gives 0.308333, formatted as "0.3083", parsed, multiplied by 100
            // to 30.83 and rounded to 30.8, so "30.8%" is shown.
            System.Decimal result =
                    System.Math.Round(decimal.Parse((d_currentIndex / d_maxIndex).ToString("0.0000")) * 100, 1);

            return result.ToString() + "%";
        }

        /// <summary>
        /// 显示轨迹列表的名称、回放进度、当前经纬度、速度和方向
        /// </summary>
        /// <param name="param">坐标信息</param>
        /// <param name="dlg"></param>
        /// <param name="gpsData"></param>
        private void showTrackPointData(SelraRix.BVMapAdapter.BVMAP_PointParam param, RecordPlayReplaceDialog dlg, XmlGPSData gpsData)
        {
            // Fills or refreshes the grid row for this device with name, progress, time,
            // longitude, latitude, speed and direction. The row is found by PuID through
            // checkPuTrackIsExist.
            if (null == dlg || null == dlg.m_xmlGps || null == dlg.m_xmlGps.GpsDataList)
            {
                return;
            }

            //追踪名称
            string puID = dlg.m_xmlGps.PuID;
            string puName = dlg.m_xmlGps.m_puName;

            //回放进度
            int iCurrentGPSDataIndex = -1;
            if (gpsData != null)
            {
                iCurrentGPSDataIndex = dlg.m_xmlGps.getIndexByTime(gpsData.time);
            }

            // A point not found by time shows 0%. Otherwise the index is 1-based, so the last of
            // 120 points, index 119, shows 120/120 = 100%.
            if (-1 == iCurrentGPSDataIndex)
            {
                iCurrentGPSDataIndex = 0;
            }
            else
            {
                iCurrentGPSDataIndex++;
            }

            // Same device-table fallback as for the marker name, applied when the track has no
            // name.
            if (string.IsNullOrEmpty(puName))
            {
                if (m_globalParam != null && m_globalParam.garnemexSession != null)
                {
                    if (m_globalParam.garnemexSession.DefaultSession != null)
                    {
                        SelraRix.CuSession.Pu pu = m_globalParam.garnemexSession.DefaultSession.GetPuByID(puID);

                        if (pu != null)
                        {
                            puName = pu.Name;
                        }
                    }
                }
            }

            string name = puName + "(" + puID + ")";
            string playbackProgress = getPlaybackProgress(iCurrentGPSDataIndex, dlg.m_xmlGps.GpsDataList.Count);

            string time = param.sGpsTime;
            // Speed is shown divided by 1000; a raw 36000 displays as "36".
            double par = param.dSpeed / 1000.0f;
            string speed = par.ToString();

            //情况1：已经保存存在的轨迹回放，更新信息
            DataGridViewRow item = checkPuTrackIsExist(puID);
            // A new row is added, selected and made current through setPuToPlay; cell 7 is the
            // Track checkbox, which starts unticked.
            if (null == item)
            {
                int rowIndex = dgvTrackList.Rows.Add();
                item = dgvTrackList.Rows[rowIndex];

                item.Cells[0].Value = name;
                item.Cells[1].Value = playbackProgress;
                item.Cells[2].Value = time;
                item.Cells[3].Value = param.stPoint.dLng.ToString();
                item.Cells[4].Value = param.stPoint.dLat.ToString();
                item.Cells[5].Value = speed;
                item.Cells[6].Value = param.dDirection.ToString();
                item.Cells[7].Value = false;
                item.Tag = puID;
                item.Selected = true; //数据显示则高亮
                // setPuToPlay clears every follow flag. A track loaded with follow turned on
                // therefore stops recentering after its first row appears, unless its Track cell
                // is ticked.
                setPuToPlay(puID);
            }
            else
            {
                item.Cells[1].Value = playbackProgress;
                item.Cells[2].Value = time;
                item.Cells[3].Value = param.stPoint.dLng.ToString();
                item.Cells[4].Value = param.stPoint.dLat.ToString();
                item.Cells[5].Value = speed;
                item.Cells[6].Value = param.dDirection.ToString();
            }
        }

        /// <summary>
        /// 删除已转入历史轨迹库的轨迹列表中指定的回放轨迹
        /// </summary>
        /// <param name="puID"></param>
        private void deletePuTrackItem(string puID)
        {
            DataGridViewRow item = checkPuTrackIsExist(puID);
            if (null != item)
            {
                dgvTrackList.Rows.RemoveAt(item.Index);
            }
        }

        #endregion

        #region RecordPlay底部播放控制（播放进度条、速度选择窗格）
        /// <summary>
        /// 播放 / 暂停
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonPlayPause_Click(object sender, EventArgs e)
        {
            // Only dialogs in GPS-file playback react. The playing flag, button image and timer
            // are toggled together, and a finished track is rewound to index 0 before restarting.
            if (null == m_currentDialog)
            {
                return;
            }


            if (m_currentDialog.m_isOnlyPlayGpsFile)
            {
                if (!m_currentDialog.m_isOnlyPlayGpsFilePlaying)
                {
                    m_currentDialog.m_isOnlyPlayGpsFilePlaying = true;

                    buttonPlayPause.Image = global::EvneTra.Properties.Resources.Pause;

                    if (m_currentDialog.m_xmlGps.IsToEnd)
                    {
                        m_currentDialog.m_xmlGps.Jump(0);
                    }

                    m_currentDialog.m_gpsTimer.Start(); //开启onGetGpsData进度条刷新处理回放gps文件
                }
                else
                {
                    m_currentDialog.m_isOnlyPlayGpsFilePlaying = false;

                    buttonPlayPause.Image = global::EvneTra.Properties.Resources.Play;

                    m_currentDialog.m_gpsTimer.Stop();
                }
            }
        }

        /// <summary>
        /// 根据播放状态设置按键有效性
        /// </summary>
        /// <param name="bEnable">true启用, false禁用</param>
        private void updateControlEnabled(bool bEnable)
        {
            // The trackbar and speed label are enabled and disabled together with the two buttons.
            buttonPlayPause.Enabled = bEnable;
            buttonStopPlay.Enabled = bEnable;
            trackBarPlaybackProgress.Enabled = bEnable;
            labelDoubleSpeed.Enabled = bEnable;
        }

        /// <summary>
        /// 恢复当前Dialog的状态
        /// </summary>
        public void RestoreControlStatus(RecordPlayReplaceDialog dlg)
        {
            // Without a dialog, speed 4 (1x) is shown. The speed menu and label are synced before
            // the buttons are enabled.
            int iPlaySpeed = dlg != null ? dlg.playSpeed : 4; //4是1倍速度
            setTSMIDoubleSpeedChecked(getTSMIDoubleSpeedItem(iPlaySpeed));
            setlabelDoubleSpeedText(iPlaySpeed);


            if (dlg == null)
            {
                updateControlEnabled(false);
                trackBarPlaybackProgress.Value = 0;
            }
            else
            {
                updateControlEnabled(true);

                // gps
                if (dlg.m_xmlGps != null && dlg.m_xmlGps.GpsDataList != null)
                {
                    if (dlg.m_xmlGps.GpsDataList.Count > 0)
                    {
                        // The range is set before the value, so the bounds check in
                        // setTrackBarPlaybackProgress uses this track's point count. Setting the
                        // value fires ValueChanged, which does not jump when it already equals
                        // CurrentIndex - 1.
                        setTrackBarPlaybackProgressParam();

                        setTrackBarPlaybackProgress(dlg.m_xmlGps.CurrentIndex - 1);

                    }
                    else
                    {
                        trackBarPlaybackProgress.Value = 0;
                    }
                }

                // gps file
                if (dlg.m_isOnlyPlayGpsFile)
                {
                    if (dlg.m_isOnlyPlayGpsFilePlaying)
                    {
                        buttonPlayPause.Image = global::EvneTra.Properties.Resources.Pause;
                    }
                    else
                    {
                        buttonPlayPause.Image = global::EvneTra.Properties.Resources.Play;
                    }
                }
            }
        }

        /// <summary>
        /// 结束回放,这和window.cs关闭没有什么关系，关闭window.lefttree还需要选择文件路径的
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonStopPlay_Click(object sender, EventArgs e)
        {
            // m_currentDialog is used without a null check; the shown paths that set it to null
            // also disable this button. The grid row and speed display are reset even for non-GPS
            // dialogs, which then return and stay in the list.
            deletePuTrackItem(m_currentDialog.szPUID);

            buttonPlayPause.Image = global::EvneTra.Properties.Resources.Play;
            setTSMIDoubleSpeedChecked(getTSMIDoubleSpeedItem(4));
            setlabelDoubleSpeedText(4);
            if (m_currentDialog.m_isOnlyPlayGpsFile)
            {
                m_currentDialog.m_isOnlyPlayGpsFile = false;
                m_currentDialog.m_isOnlyPlayGpsFilePlaying = false;
                m_currentDialog.m_gpsTimer.Stop();
                m_currentDialog.m_gpsTimer.Dispose();

                //地图删点
                if (m_currentDialog.hPoint != IntPtr.Zero)
                {
                    BVMapAdapter.ManagedLayer_BVMapDelPoint(m_mapHandle, m_currentDialog.hPoint);
                    m_currentDialog.hPoint = IntPtr.Zero;
                }

                if (m_currentDialog.hPointStart != IntPtr.Zero)
                {
                    BVMapAdapter.ManagedLayer_BVMapDelPoint(m_mapHandle, m_currentDialog.hPointStart);
                    m_currentDialog.hPointStart = IntPtr.Zero;
                }

                if (m_currentDialog.hPointEnd != IntPtr.Zero)
                {
                    BVMapAdapter.ManagedLayer_BVMapDelPoint(m_mapHandle, m_currentDialog.hPointEnd);
                    m_currentDialog.hPointEnd = IntPtr.Zero;
                }

                //地图删线
                if (m_currentDialog.mapLine != IntPtr.Zero)
                {
                    BVMapAdapter.ManagedLayer_BVMapDeleteLine(m_globalParam.bvMapHandle, m_currentDialog.mapLine);
                    m_currentDialog.mapLine = IntPtr.Zero;
                }

            }
            else
            {
                return;
            }

            if (m_globalParam != null && m_globalParam.recordPlayLeftPanel != null)
            {
                // The left panel is notified with the PUID before szPUID is blanked a few lines
                // below, so this call must stay above that reset.
                m_globalParam.recordPlayLeftPanel.StopGPSPlay(m_currentDialog.szPUID);
            }

            m_currentDialog.mLastMapPointIndex = 0;
            m_currentDialog.bLine = false;
            m_currentDialog.playSpeed = 4;
            m_currentDialog.playVol = 0;
            m_currentDialog.bMute = false;
            m_currentDialog.videoDuration = 0;
            m_currentDialog.iSyncGroupID = 0;
            m_currentDialog.szPUID = "";

            m_DialogList.Remove(m_currentDialog);
            m_currentDialog = null;
            trackBarPlaybackProgress.Value = 0;

            updateControlEnabled(false);
        }

        /// <summary>
        /// 设置进度条参数
        /// </summary>
        private void setTrackBarPlaybackProgressParam()
        {
            if (null != m_currentDialog && null != m_currentDialog.m_xmlGps)
            {
                // The range covers point indices, so 120 points give 0 to 119.
                trackBarPlaybackProgress.Maximum = m_currentDialog.m_xmlGps.GpsDataList.Count - 1;
            }
        }

        /// <summary>
        /// 更新进度条： 参数表示当前轨迹点索引，请用 CurrentIndex - 1
        /// </summary>
        /// <param name="iCurrentGPSDataIndex"></param>
        private void setTrackBarPlaybackProgress(int iCurrentGPSDataIndex)
        {
            if (null == m_currentDialog || null == m_currentDialog.m_xmlGps)
            {
                return;
            }

            // Out-of-range indices leave the bar where it is; for example, CurrentIndex 0 gives
            // -1, which is ignored.
            if (trackBarPlaybackProgress.Minimum <= iCurrentGPSDataIndex &&
                        trackBarPlaybackProgress.Maximum >= iCurrentGPSDataIndex)
            {
                trackBarPlaybackProgress.Value = iCurrentGPSDataIndex;
            }

            // Reaching the last index only swaps in the Play icon; onGetGpsData stops the timer
            // once the track reports IsToEnd.
            if (trackBarPlaybackProgress.Value >= (m_currentDialog.m_xmlGps.GpsDataList.Count - 1))
            {
                buttonPlayPause.Image = global::EvneTra.Properties.Resources.Play;
            }
        }
        private void JumpToSpecifiedTrackPoint(int iIndex)
        {
            if (null != m_currentDialog && null != m_currentDialog.m_xmlGps)
            {
                // Same pause, jump, show and resume sequence as JumpToDesTicks, but keyed by point
                // index.
                bool bIsPlaying = m_currentDialog.m_isOnlyPlayGpsFilePlaying;
                if (bIsPlaying)
                {
                    m_currentDialog.m_gpsTimer.Stop();
                }

                m_currentDialog.m_xmlGps.Jump(iIndex); //调用到onGetGpsData就会 setTrackBarPlaybackProgress

                onGetGpsData(m_currentDialog.m_gpsTimer, null); //显示当前时间点的gpspoint


                if (bIsPlaying)
                {
                    m_currentDialog.m_gpsTimer.Start();
                }
            }
        }
        /// <summary>
        /// 拖动回放进度条进行设备轨迹回放跳转
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trackBarPlaybackProgress_ValueChanged(object sender, System.EventArgs e)
        {
            {
                // When the bar already equals CurrentIndex - 1 nothing happens. A drag or click
                // that moves it elsewhere jumps playback to that index.
                if (null != m_currentDialog && null != m_currentDialog.m_xmlGps && (m_currentDialog.m_xmlGps.CurrentIndex - 1) != trackBarPlaybackProgress.Value)
                {
                    {
                        JumpToSpecifiedTrackPoint(trackBarPlaybackProgress.Value);
                    }
                }
            }
        }
        /// <summary>
        /// 选中DataGridView的行，显示对应的已回放轨迹数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvTrackList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks (row -1) are ignored; selecting another track's row switches playback
            // to it.
            if (dgvTrackList.SelectedRows.Count > 0 && e.RowIndex > -1)
            {
                DataGridViewRow row = dgvTrackList.SelectedRows[0];
                if (null != row)
                {
                    string puID = (string)row.Tag;

                    if (GetDialogWithPuid(puID) != m_currentDialog)
                    {
                        setPuToPlay(puID);
                    }
                }

            }
        }

        /// <summary>
        /// 显示播放速度倍率选择窗格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void labelDoubleSpeed_Click(object sender, EventArgs e)
        {
            bool bShowContextMenuStrip = false;
            if (null != contextMenuStripDoubleSpeed.Tag)
            {
                // The menu's Tag records whether it was last shown, so each click alternates
                // between showing and hiding it.
                bShowContextMenuStrip = (bool)contextMenuStripDoubleSpeed.Tag;
            }

            if (false == bShowContextMenuStrip)
            {
                // The menu is centered above the label. With the designer sizes, 97 - (116 - 64)/2
                // = 71 and t = 0 - 158, converted to screen coordinates through panelTLCentral.
                int l = labelDoubleSpeed.Left - ((contextMenuStripDoubleSpeed.Width - labelDoubleSpeed.Width) / 2);
                int t = labelDoubleSpeed.Top - contextMenuStripDoubleSpeed.Height;
                Point p = panelTLCentral.PointToScreen(new Point(l, t));
                contextMenuStripDoubleSpeed.Show(p);
            }
            else
            {
                contextMenuStripDoubleSpeed.Hide();
            }
            contextMenuStripDoubleSpeed.Tag = !bShowContextMenuStrip;
        }

        /// <summary>
        /// 设置labelDoubleSpeed的文本
        /// </summary>
        /// <param name="number"></param>
        private void setlabelDoubleSpeedText(int number)
        {
            // Value 4 shows the localized label text instead of "1X"; unknown values leave the
            // text unchanged.
            switch (number)  //1 = 0.125X, 2 = 0.25X, 3 = 0.5X, 4 = 1X
            {
                case 1: { labelDoubleSpeed.Text = "0.125X"; break; }
                case 2: { labelDoubleSpeed.Text = "0.25X"; break; }
                case 3: { labelDoubleSpeed.Text = "0.5X"; break; }
                case 4: { labelDoubleSpeed.Text = MultiLanguage.ConvertString("RecordPlay", "labelDoubleSpeed.Ct", "倍速"); break; }
                case 5: { labelDoubleSpeed.Text = "2X"; break; }
                case 6: { labelDoubleSpeed.Text = "4X"; break; }
                case 7: { labelDoubleSpeed.Text = "8X"; break; }
                default: break;
            }
        }

        /// <summary>
        /// 设置tsmiDoubleSpeed的选中状态
        /// </summary>
        /// <param name="item"></param>
        private void setTSMIDoubleSpeedChecked(ToolStripMenuItem item)
        {
            // Forces single selection: every other item is unchecked and the chosen one is
            // checked, which also re-checks an item that CheckOnClick just unchecked.
            foreach (ToolStripMenuItem subItem in contextMenuStripDoubleSpeed.Items)
            {
                if (null != subItem && subItem != item && subItem.Checked)
                {
                    subItem.Checked = false;
                }
            }

            if (false == item.Checked)
            {
                item.Checked = true;
            }
        }

        /// <summary>
        /// 得到tsmiDoubleSpeed项目number
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private int getTSMIDoubleSpeedNumber(ToolStripMenuItem item)
        {
            // Inverse of getTSMIDoubleSpeedItem; an unknown item maps to 4 (1x).
            if (item == toolStripMenuItem_1_8x)
                return 1;
            if (item == toolStripMenuItem_1_4x)
                return 2;
            if (item == toolStripMenuItem_1_2x)
                return 3;
            if (item == toolStripMenuItem1x)
                return 4;
            if (item == toolStripMenuItem2x)
                return 5;
            if (item == toolStripMenuItem4x)
                return 6;
            if (item == toolStripMenuItem8x)
                return 7;
            return 4;
        }

        /// <summary>
        /// 得到tsmiDoubleSpeed项目item
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        private ToolStripMenuItem getTSMIDoubleSpeedItem(int number)
        {
            // Unknown numbers fall back to the 1x item, so the result is never null.
            ToolStripMenuItem item = toolStripMenuItem1x;
            switch (number)
            {
                case 1: { item = toolStripMenuItem_1_8x; break; }
                case 2: { item = toolStripMenuItem_1_4x; break; }
                case 3: { item = toolStripMenuItem_1_2x; break; }
                case 4: { item = toolStripMenuItem1x; break; }
                case 5: { item = toolStripMenuItem2x; break; }
                case 6: { item = toolStripMenuItem4x; break; }
                case 7: { item = toolStripMenuItem8x; break; }
                default: break;
            }
            return item;
        }

        /// <summary>
        /// 点击页签项目时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemDoubleSpeed_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;

            // The menu check, label and stored speed are updated even when no dialog is current;
            // the timer interval changes only for a dialog in GPS-file playback.
            int playSpeed = getTSMIDoubleSpeedNumber(item);
            setTSMIDoubleSpeedChecked(item);
            setlabelDoubleSpeedText(playSpeed);

            if (null != m_currentDialog)
            {
                //4=256/64 倍速理解成每秒有256点，那么1/4秒播放1个点，也就是4 = 256/64
                int gpsControlCount = 64; 
                m_currentDialog.playSpeed = playSpeed; // 记录到一个dlg中
                switch (m_currentDialog.playSpeed)
                {
                    case 1: 
                        {
                            //0.125
                            gpsControlCount = gpsControlCount / 8;
                            break;
                        }
                    case 2: 
                        {
                            //0.25
                            gpsControlCount = gpsControlCount / 4;
                            break;
                        }
                    case 3: 
                        {
                            //0.5
                            gpsControlCount = gpsControlCount / 2;
                            break;
                        }
                    case 5: 
                        {
                            //2
                            gpsControlCount = gpsControlCount * 2;
                            break;
                        }
                    case 6: 
                        {
                            //4
                            gpsControlCount = gpsControlCount * 4;
                            break;
                        }
                    case 7: 
                        {
                            //8
                            gpsControlCount = gpsControlCount * 8;
                            break;
                        }
                }

                if (m_currentDialog.m_isOnlyPlayGpsFile)
                {
                    // Examples: 1x gives 256000/64 = 4000 ms per point, 2x gives 2000, 8x (512)
                    // gives 500 and 0.125x (8) gives 32000.
                    m_currentDialog.m_gpsTimer.Interval = (256 * 1000) / gpsControlCount ;
                }
            }
        }
        #endregion

        #region Msg Response    
        //设置回放进度条
        private void trackBarPlaybackProgress_MouseDown(object sender, MouseEventArgs e)
        {
            //获取当前鼠标鼠标点击位置在进度条的像素
            double d_MouseDownAxis = Convert.ToDouble(e.X);
            // Maps the click x to a value in proportion to the bar's width. For example, x 355 on
            // the 711 px bar with a range of 0 to 119 gives 59.4, which rounds to 59. The new
            // value fires ValueChanged, which performs the jump.
            double d_trackBarPlaybackProgressWidth = Convert.ToDouble(trackBarPlaybackProgress.Width);

            //求得鼠标点击位置占进度条长度的百分比，用该百分比值与设定的进度条值区间相乘得到的积赋给进度条
            double d_ValuePercentageOfBar = d_MouseDownAxis / d_trackBarPlaybackProgressWidth * (trackBarPlaybackProgress.Maximum - trackBarPlaybackProgress.Minimum);
            trackBarPlaybackProgress.Value = Convert.ToInt32(d_ValuePercentageOfBar);
        }

        //地图是否跟随设置：DataGridView中
        private void setTrackChecked(Boolean bChecked)
        {
            // The Track checkbox is the grid's last column.
            foreach (DataGridViewRow item in dgvTrackList.Rows)
            {
                item.Cells[dgvTrackList.ColumnCount - 1].Value = bChecked;
            }
        }

        //地图是否跟随设置：DataGridView中
        private void dgvTrackList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // The grid is read-only, so the Track checkbox is toggled by hand here. Ticking one
            // row unticks the others, matching the exclusive following in setPuToFollow.
            if (dgvTrackList.Columns[e.ColumnIndex].Name.Equals("ColumnTrack") && e.RowIndex >= 0)
            {
                DataGridViewRow item = dgvTrackList.Rows[e.RowIndex];
                bool bChecked = false == (bool)(item.Cells[e.ColumnIndex].Value);

                if (null != item && null != item.Tag)
                {
                    string puid = (string)item.Tag;

                    setPuToFollow(puid, bChecked);

                    if (bChecked)
                    {
                        //取消其他追踪
                        foreach (DataGridViewRow dr in dgvTrackList.Rows)
                        {
                            if (null != dr && dr.Index != e.RowIndex)
                            {
                                dr.Cells[e.ColumnIndex].Value = false;
                            }
                        }
                    }

                    item.Cells[e.ColumnIndex].Value = bChecked;
                }
            }
        }
        #endregion

        #region 组件设计器生成的代码

        /// <summary>
        /// Designer container; Dispose releases it. Map items and dialog timers are released by
        /// dialogClose or buttonStopPlay_Click instead.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel panelPlayCtrl;
        private System.Windows.Forms.Panel panelBottomContainer;
        private System.Windows.Forms.TrackBar trackBarStepSpeed;
        private System.Windows.Forms.Label labelPlaySpeed;
        private System.Windows.Forms.SplitContainer splitContainerRP;
        private RecordPlayProcessBar recordPlayProcessBar1;
        private System.Windows.Forms.Panel panelTLCentral;
        private System.Windows.Forms.Label labelDoubleSpeed;
        private System.Windows.Forms.Button buttonStopPlay;
        private System.Windows.Forms.Button buttonPlayPause;
        private System.Windows.Forms.TrackBar trackBarPlaybackProgress;
        private System.Windows.Forms.DataGridView dgvTrackList;
        private System.Windows.Forms.Panel panelTLTop;
        private System.Windows.Forms.Button buttonCollapse;
        private System.Windows.Forms.Label labelTrackList;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripDoubleSpeed;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8x;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4x;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2x;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1x;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_1_2x;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_1_4x;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_1_8x;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPlaybackProgress;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLongitude;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLatitude;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSpeed;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDirection;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnTrack;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only designer components are disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: Panel1 of splitContainerRP starts collapsed, so Panel2 holds the map.
        /// panelPlayCtrl sits below at y 238, 282 px tall. All seven speed menu items share one
        /// click handler, with 1x checked at start.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.labelPlaySpeed = new System.Windows.Forms.Label();
            this.buttonStopPlay = new System.Windows.Forms.Button();
            this.buttonPlayPause = new System.Windows.Forms.Button();
            this.labelDoubleSpeed = new System.Windows.Forms.Label();
            this.panelPlayCtrl = new System.Windows.Forms.Panel();
            this.panelTLCentral = new System.Windows.Forms.Panel();
            this.trackBarPlaybackProgress = new System.Windows.Forms.TrackBar();
            this.panelTLTop = new System.Windows.Forms.Panel();
            this.buttonCollapse = new System.Windows.Forms.Button();
            this.labelTrackList = new System.Windows.Forms.Label();
            this.recordPlayProcessBar1 = new RecordPlayProcessBar();
            this.panelBottomContainer = new System.Windows.Forms.Panel();
            this.dgvTrackList = new System.Windows.Forms.DataGridView();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnPlaybackProgress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLongitude = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLatitude = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDirection = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTrack = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.trackBarStepSpeed = new System.Windows.Forms.TrackBar();
            this.splitContainerRP = new System.Windows.Forms.SplitContainer();
            this.contextMenuStripDoubleSpeed = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem8x = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4x = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2x = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1x = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_1_2x = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_1_4x = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_1_8x = new System.Windows.Forms.ToolStripMenuItem();
            this.panelPlayCtrl.SuspendLayout();
            this.panelTLCentral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPlaybackProgress)).BeginInit();
            this.panelTLTop.SuspendLayout();
            this.panelBottomContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrackList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarStepSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerRP)).BeginInit();
            this.splitContainerRP.SuspendLayout();
            this.contextMenuStripDoubleSpeed.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelPlaySpeed
            // 
            this.labelPlaySpeed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelPlaySpeed.Location = new System.Drawing.Point(270, -122);
            this.labelPlaySpeed.Name = "labelPlaySpeed";
            this.labelPlaySpeed.Size = new System.Drawing.Size(48, 12);
            this.labelPlaySpeed.TabIndex = 6;
            this.labelPlaySpeed.Text = "1 X";
            this.labelPlaySpeed.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.toolTip.SetToolTip(this.labelPlaySpeed, "播放速度");
            // 
            // buttonStopPlay
            // 
            this.buttonStopPlay.Enabled = false;
            this.buttonStopPlay.Image = global::EvneTra.Properties.Resources.Stop;
            this.buttonStopPlay.Location = new System.Drawing.Point(53, 7);
            this.buttonStopPlay.Name = "buttonStopPlay";
            this.buttonStopPlay.Size = new System.Drawing.Size(24, 24);
            this.buttonStopPlay.TabIndex = 16;
            this.toolTip.SetToolTip(this.buttonStopPlay, "停止");
            this.buttonStopPlay.UseVisualStyleBackColor = true;
            this.buttonStopPlay.Click += new System.EventHandler(this.buttonStopPlay_Click);
            // 
            // buttonPlayPause
            // 
            this.buttonPlayPause.Enabled = false;
            this.buttonPlayPause.Image = global::EvneTra.Properties.Resources.Play;
            this.buttonPlayPause.Location = new System.Drawing.Point(15, 7);
            this.buttonPlayPause.Name = "buttonPlayPause";
            this.buttonPlayPause.Size = new System.Drawing.Size(24, 24);
            this.buttonPlayPause.TabIndex = 15;
            this.toolTip.SetToolTip(this.buttonPlayPause, "播放/暂停");
            this.buttonPlayPause.UseVisualStyleBackColor = true;
            this.buttonPlayPause.Click += new System.EventHandler(this.buttonPlayPause_Click);
            // 
            // labelDoubleSpeed
            // 
            this.labelDoubleSpeed.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelDoubleSpeed.Font = new System.Drawing.Font("Microsoft YaHei UI", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.labelDoubleSpeed.ForeColor = System.Drawing.Color.White;
            this.labelDoubleSpeed.Location = new System.Drawing.Point(97, 0);
            this.labelDoubleSpeed.Name = "labelDoubleSpeed";
            this.labelDoubleSpeed.Size = new System.Drawing.Size(64, 42);
            this.labelDoubleSpeed.TabIndex = 17;
            this.labelDoubleSpeed.Text = "倍速";
            this.labelDoubleSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.labelDoubleSpeed, "倍速");
            this.labelDoubleSpeed.Click += new System.EventHandler(this.labelDoubleSpeed_Click);
            // 
            // panelPlayCtrl
            // 
            this.panelPlayCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPlayCtrl.BackColor = System.Drawing.SystemColors.Control;
            this.panelPlayCtrl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPlayCtrl.Controls.Add(this.dgvTrackList);
            this.panelPlayCtrl.Controls.Add(this.panelTLCentral);
            this.panelPlayCtrl.Controls.Add(this.panelTLTop);
            this.panelPlayCtrl.Controls.Add(this.recordPlayProcessBar1);
            this.panelPlayCtrl.Controls.Add(this.panelBottomContainer);
            this.panelPlayCtrl.Location = new System.Drawing.Point(0, 238);
            this.panelPlayCtrl.MinimumSize = new System.Drawing.Size(395, 0);
            this.panelPlayCtrl.Name = "panelPlayCtrl";
            this.panelPlayCtrl.Size = new System.Drawing.Size(896, 282);
            this.panelPlayCtrl.TabIndex = 4;
            // 
            // panelTLCentral
            // 
            this.panelTLCentral.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTLCentral.BackColor = System.Drawing.Color.FromArgb(183, 183, 183);
            this.panelTLCentral.Controls.Add(this.labelDoubleSpeed);
            this.panelTLCentral.Controls.Add(this.buttonStopPlay);
            this.panelTLCentral.Controls.Add(this.buttonPlayPause);
            this.panelTLCentral.Controls.Add(this.trackBarPlaybackProgress);
            this.panelTLCentral.Location = new System.Drawing.Point(-3, 28);
            this.panelTLCentral.Name = "panelTLCentral";
            this.panelTLCentral.Size = new System.Drawing.Size(898, 42);
            this.panelTLCentral.TabIndex = 27;
            // 
            // trackBarPlaybackProgress
            // 
            this.trackBarPlaybackProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBarPlaybackProgress.AutoSize = false;
            this.trackBarPlaybackProgress.LargeChange = 1;
            this.trackBarPlaybackProgress.Location = new System.Drawing.Point(172, 9);
            this.trackBarPlaybackProgress.Maximum = 5;
            this.trackBarPlaybackProgress.Name = "trackBarPlaybackProgress";
            this.trackBarPlaybackProgress.Size = new System.Drawing.Size(711, 24);
            this.trackBarPlaybackProgress.TabIndex = 0;
            this.trackBarPlaybackProgress.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarPlaybackProgress.ValueChanged += new System.EventHandler(this.trackBarPlaybackProgress_ValueChanged);
            this.trackBarPlaybackProgress.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trackBarPlaybackProgress_MouseDown);
            // 
            // panelTLTop
            // 
            this.panelTLTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTLTop.BackColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.panelTLTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelTLTop.Controls.Add(this.buttonCollapse);
            this.panelTLTop.Controls.Add(this.labelTrackList);
            this.panelTLTop.Location = new System.Drawing.Point(-3, -1);
            this.panelTLTop.Name = "panelTLTop";
            this.panelTLTop.Size = new System.Drawing.Size(898, 28);
            this.panelTLTop.TabIndex = 25;
            this.panelTLTop.SizeChanged += new System.EventHandler(this.panelTLTop_SizeChanged);
            // 
            // buttonCollapse
            // 
            this.buttonCollapse.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(199, 199, 199);
            this.buttonCollapse.FlatAppearance.BorderSize = 0;
            this.buttonCollapse.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(156, 156, 156);
            this.buttonCollapse.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.buttonCollapse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCollapse.ForeColor = System.Drawing.Color.White;
            this.buttonCollapse.Image = global::EvneTra.Properties.Resources.down_arrow_on;
            this.buttonCollapse.Location = new System.Drawing.Point(420, 2);
            this.buttonCollapse.Name = "buttonCollapse";
            this.buttonCollapse.Size = new System.Drawing.Size(60, 22);
            this.buttonCollapse.TabIndex = 1;
            this.buttonCollapse.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonCollapse.UseVisualStyleBackColor = true;
            this.buttonCollapse.MouseEnter += new System.EventHandler(this.buttonCollapse_MouseEnter);
            this.buttonCollapse.MouseLeave += new System.EventHandler(this.buttonCollapse_MouseLeave);
            this.buttonCollapse.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonCollapse_MouseUp);
            // 
            // labelTrackList
            // 
            this.labelTrackList.Font = new System.Drawing.Font("Microsoft YaHei UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.labelTrackList.ForeColor = System.Drawing.Color.White;
            this.labelTrackList.Location = new System.Drawing.Point(2, 2);
            this.labelTrackList.Name = "labelTrackList";
            this.labelTrackList.Size = new System.Drawing.Size(100, 22);
            this.labelTrackList.TabIndex = 0;
            this.labelTrackList.Text = "轨迹列表";
            this.labelTrackList.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // recordPlayProcessBar1
            // 
            this.recordPlayProcessBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.recordPlayProcessBar1.BackColor = System.Drawing.SystemColors.Control;
            this.recordPlayProcessBar1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.recordPlayProcessBar1.Enabled = false;
            this.recordPlayProcessBar1.Location = new System.Drawing.Point(1, 1);
            this.recordPlayProcessBar1.Name = "recordPlayProcessBar1";
            this.recordPlayProcessBar1.Size = new System.Drawing.Size(0, 0);
            this.recordPlayProcessBar1.TabIndex = 20;
            this.recordPlayProcessBar1.Visible = false;
            // 
            // panelBottomContainer
            // 
            this.panelBottomContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBottomContainer.Controls.Add(this.labelPlaySpeed);
            this.panelBottomContainer.Location = new System.Drawing.Point(1, 241);
            this.panelBottomContainer.Name = "panelBottomContainer";
            this.panelBottomContainer.Size = new System.Drawing.Size(0, 0);
            this.panelBottomContainer.TabIndex = 16;
            this.panelBottomContainer.Visible = false;
            // 
            // dgvTrackList
            // 
            this.dgvTrackList.AllowUserToAddRows = false;
            this.dgvTrackList.AllowUserToDeleteRows = false;
            this.dgvTrackList.AllowUserToResizeRows = false;
            this.dgvTrackList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvTrackList.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgvTrackList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft YaHei UI", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTrackList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTrackList.ColumnHeadersHeight = 30;
            this.dgvTrackList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvTrackList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnName,
            this.ColumnPlaybackProgress,
            this.ColumnTime,
            this.ColumnLongitude,
            this.ColumnLatitude,
            this.ColumnSpeed,
            this.ColumnDirection,
            this.ColumnTrack});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvTrackList.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvTrackList.EnableHeadersVisualStyles = false;
            this.dgvTrackList.Location = new System.Drawing.Point(-4, 72);
            this.dgvTrackList.MultiSelect = false;
            this.dgvTrackList.Name = "dgvTrackList";
            this.dgvTrackList.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(156, 156, 156);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTrackList.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvTrackList.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft YaHei UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dgvTrackList.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvTrackList.RowTemplate.Height = 30;
            this.dgvTrackList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTrackList.Size = new System.Drawing.Size(898, 208);
            this.dgvTrackList.TabIndex = 26;
            this.dgvTrackList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTrackList_CellClick);
            this.dgvTrackList.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTrackList_CellContentClick);
            // 
            // ColumnName
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.White;
            this.ColumnName.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnName.HeaderText = "名称";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            this.ColumnName.Width = 200;
            // 
            // ColumnPlaybackProgress
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.White;
            this.ColumnPlaybackProgress.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColumnPlaybackProgress.HeaderText = "回放进度";
            this.ColumnPlaybackProgress.Name = "ColumnPlaybackProgress";
            this.ColumnPlaybackProgress.ReadOnly = true;
            // 
            // ColumnTime
            // 
            this.ColumnTime.HeaderText = "时间";
            this.ColumnTime.Name = "ColumnTime";
            this.ColumnTime.ReadOnly = true;
            this.ColumnTime.Width = 260;
            // 
            // ColumnLongitude
            // 
            this.ColumnLongitude.HeaderText = "经度";
            this.ColumnLongitude.Name = "ColumnLongitude";
            this.ColumnLongitude.ReadOnly = true;
            this.ColumnLongitude.Width = 120;
            // 
            // ColumnLatitude
            // 
            this.ColumnLatitude.HeaderText = "纬度";
            this.ColumnLatitude.Name = "ColumnLatitude";
            this.ColumnLatitude.ReadOnly = true;
            this.ColumnLatitude.Width = 120;
            // 
            // ColumnSpeed
            // 
            this.ColumnSpeed.HeaderText = "速度 (km/h)";
            this.ColumnSpeed.Name = "ColumnSpeed";
            this.ColumnSpeed.ReadOnly = true;
            // 
            // ColumnDirection
            // 
            this.ColumnDirection.HeaderText = "方向";
            this.ColumnDirection.Name = "ColumnDirection";
            this.ColumnDirection.ReadOnly = true;
            // 
            // ColumnTrack
            // 
            this.ColumnTrack.HeaderText = "追踪";
            this.ColumnTrack.Name = "ColumnTrack";
            this.ColumnTrack.ReadOnly = true;
            this.ColumnTrack.Width = 50;
            // 
            // trackBarStepSpeed
            // 
            this.trackBarStepSpeed.Location = new System.Drawing.Point(0, 0);
            this.trackBarStepSpeed.Name = "trackBarStepSpeed";
            this.trackBarStepSpeed.Size = new System.Drawing.Size(104, 45);
            this.trackBarStepSpeed.TabIndex = 0;
            // 
            // splitContainerRP
            // 
            this.splitContainerRP.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerRP.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainerRP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainerRP.Location = new System.Drawing.Point(0, 0);
            this.splitContainerRP.Name = "splitContainerRP";
            // 
            // splitContainerRP.Panel1
            // 
            this.splitContainerRP.Panel1.AllowDrop = true;
            this.splitContainerRP.Panel1.Resize += new System.EventHandler(this.splitContainerRP_Panel1_Resize);
            this.splitContainerRP.Panel1Collapsed = true;
            this.splitContainerRP.Panel1MinSize = 0;
            this.splitContainerRP.Panel2MinSize = 0;
            this.splitContainerRP.Size = new System.Drawing.Size(896, 237);
            this.splitContainerRP.SplitterDistance = 232;
            this.splitContainerRP.TabIndex = 5;
            this.splitContainerRP.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.splitContainerRP_DoubleClick);
            // 
            // contextMenuStripDoubleSpeed
            // 
            this.contextMenuStripDoubleSpeed.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem8x,
            this.toolStripMenuItem4x,
            this.toolStripMenuItem2x,
            this.toolStripMenuItem1x,
            this.toolStripMenuItem_1_2x,
            this.toolStripMenuItem_1_4x,
            this.toolStripMenuItem_1_8x});
            this.contextMenuStripDoubleSpeed.Name = "contextMenuStripDoubleSpeed";
            this.contextMenuStripDoubleSpeed.Size = new System.Drawing.Size(116, 158);
            // 
            // toolStripMenuItem8x
            // 
            this.toolStripMenuItem8x.CheckOnClick = true;
            this.toolStripMenuItem8x.Name = "toolStripMenuItem8x";
            this.toolStripMenuItem8x.Size = new System.Drawing.Size(115, 22);
            this.toolStripMenuItem8x.Text = "8.0X";
            this.toolStripMenuItem8x.Click += new System.EventHandler(this.toolStripMenuItemDoubleSpeed_Click);
            // 
            // toolStripMenuItem4x
            // 
            this.toolStripMenuItem4x.CheckOnClick = true;
            this.toolStripMenuItem4x.Name = "toolStripMenuItem4x";
            this.toolStripMenuItem4x.Size = new System.Drawing.Size(115, 22);
            this.toolStripMenuItem4x.Text = "4.0X";
            this.toolStripMenuItem4x.Click += new System.EventHandler(this.toolStripMenuItemDoubleSpeed_Click);
            // 
            // toolStripMenuItem2x
            // 
            this.toolStripMenuItem2x.CheckOnClick = true;
            this.toolStripMenuItem2x.Name = "toolStripMenuItem2x";
            this.toolStripMenuItem2x.Size = new System.Drawing.Size(115, 22);
            this.toolStripMenuItem2x.Text = "2.0X";
            this.toolStripMenuItem2x.Click += new System.EventHandler(this.toolStripMenuItemDoubleSpeed_Click);
            // 
            // toolStripMenuItem1x
            // 
            this.toolStripMenuItem1x.Checked = true;
            this.toolStripMenuItem1x.CheckOnClick = true;
            this.toolStripMenuItem1x.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItem1x.Name = "toolStripMenuItem1x";
            this.toolStripMenuItem1x.Size = new System.Drawing.Size(115, 22);
            this.toolStripMenuItem1x.Text = "1.0X";
            this.toolStripMenuItem1x.Click += new System.EventHandler(this.toolStripMenuItemDoubleSpeed_Click);
            // 
            // toolStripMenuItem_1_2x
            // 
            this.toolStripMenuItem_1_2x.CheckOnClick = true;
            this.toolStripMenuItem_1_2x.Name = "toolStripMenuItem_1_2x";
            this.toolStripMenuItem_1_2x.Size = new System.Drawing.Size(115, 22);
            this.toolStripMenuItem_1_2x.Text = "0.5X";
            this.toolStripMenuItem_1_2x.Click += new System.EventHandler(this.toolStripMenuItemDoubleSpeed_Click);
            // 
            // toolStripMenuItem_1_4x
            // 
            this.toolStripMenuItem_1_4x.CheckOnClick = true;
            this.toolStripMenuItem_1_4x.Name = "toolStripMenuItem_1_4x";
            this.toolStripMenuItem_1_4x.Size = new System.Drawing.Size(115, 22);
            this.toolStripMenuItem_1_4x.Text = "0.25X";
            this.toolStripMenuItem_1_4x.Click += new System.EventHandler(this.toolStripMenuItemDoubleSpeed_Click);
            // 
            // toolStripMenuItem_1_8x
            // 
            this.toolStripMenuItem_1_8x.CheckOnClick = true;
            this.toolStripMenuItem_1_8x.Name = "toolStripMenuItem_1_8x";
            this.toolStripMenuItem_1_8x.Size = new System.Drawing.Size(115, 22);
            this.toolStripMenuItem_1_8x.Text = "0.125X";
            this.toolStripMenuItem_1_8x.Click += new System.EventHandler(this.toolStripMenuItemDoubleSpeed_Click);
            // 
            // RecordPlay
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.splitContainerRP);
            this.Controls.Add(this.panelPlayCtrl);
            this.MinimumSize = new System.Drawing.Size(750, 400);
            this.Name = "RecordPlay";
            this.Size = new System.Drawing.Size(896, 520);
            this.Load += new System.EventHandler(this.RecordPlay_Load);
            this.panelPlayCtrl.ResumeLayout(false);
            this.panelTLCentral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPlaybackProgress)).EndInit();
            this.panelTLTop.ResumeLayout(false);
            this.panelBottomContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrackList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarStepSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerRP)).EndInit();
            this.splitContainerRP.ResumeLayout(false);
            this.contextMenuStripDoubleSpeed.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
