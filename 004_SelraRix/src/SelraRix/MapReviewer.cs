/*
 * Wraps a native map library in one object that owns the map instance, its display panels, and the
 * PU markers, share points and lines the client draws. The constructor starts the library with a
 * parameter buffer that depends on the map type, plus an event callback. createMapPanel then
 * attaches map views: most methods use the first panel in m_mapReviewPanel, and the conference
 * methods use the second. Native events reach procOnMapEvent, are decoded from unmanaged memory,
 * and are forwarded through BeginInvoke on the main form to cuToInterface handlers. PU markers
 * live in m_puPosPoints and track lines in m_trackLines, both found by case-insensitive PU id,
 * while custom points and lines are also recorded in localData so UpdateCustomMark can redraw
 * them. With TRACE defined, the Trace.WriteLine calls below are compiled in.
 */
#define TRACE
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using LogUtility;

namespace SelraRix
{
    using static BVMapAdapter;
    using static BVSDKAdapter;

    /// <summary>
    /// Calls to the map library go through m_globalParam.bvMapHandle, which the constructor fills.
    /// Dispose passes that same handle to ManagedLayer_BVMapFinish.
    /// </summary>
    public class MapReviewer : IDisposable
    {
        /// <summary>
        /// A struct, so each read from the ArrayList unboxes a copy. Changing that copy never
        /// changes the stored entry.
        /// </summary>
        public struct MapDisplayPanel
        {
            /// <summary>
            /// The WinForms control whose window hosts the map view.
            /// </summary>
            public Control panel;
            /// <summary>
            /// Map-view handle filled by ManagedLayer_BVMapCreate. It is passed as the map argument
            /// when adding points, lines and centering.
            /// </summary>
            public System.IntPtr handle;
        }

        /// <summary>
        /// Links one PU to the marker drawn for it. Instances are created only by the setPuPoint
        /// overloads, after the native add succeeds.
        /// </summary>
        public class PuPosPoint
        {
            /// <summary>
            /// Its id is the key for every lookup in m_puPosPoints, compared case-insensitively
            /// with the current culture.
            /// </summary>
            public CuSession.Pu pu;
            /// <summary>
            /// Marker handle returned by ManagedLayer_BVMapAddPoint. Delete, update, flicker and
            /// animation calls all use it.
            /// </summary>
            public System.IntPtr hPoint;
            /// <summary>
            /// Set to true by PuFlicker and to false by RelievePuFlicker.
            /// </summary>
            public bool isFlicker;
            public string szAlertInfo;
            private object m_objData;
            public bool m_bFirstTimeGetData = true;
            private bool m_bIsIndoorMapPoint;
            /// <summary>
            /// Caller data supplied only through the second setPuPoint overload. It is replaced on
            /// every update of an existing marker.
            /// </summary>
            public object ObjData
            {
                get { return m_objData; }
                set { m_objData = value; }
            }
            public bool IsIndoorMapPoint
            {
                get { return m_bIsIndoorMapPoint; }
                set { m_bIsIndoorMapPoint = value; }
            }
        }

        public enum PoliceStatus
        {
            ALARM,
            MOVE,
            OFFLINE,
            STATIC
        }

        /// <summary>
        /// Input to GetMarkPointPicPath. It chooses the icon folder from policeType and the file
        /// name from policeStatus.
        /// </summary>
        public class MarkPoliceParams
        { 
            public GARNEMEX_POLICETYPE policeType;

            public PoliceStatus policeStatus;
        }

        public enum MarkPointType
        { 
            NORMAL,
            POLICE,
        }

        /// <summary>
        /// A PU track line: the native line handle, plus the PU id used by findTrackLine,
        /// deleteLine and isPuBeTracked to find it.
        /// </summary>
        public class Line
        {
            public IntPtr handle;
            public string puId;
            public bool isFlicker;
            public Line(string id, IntPtr pt)
            {
                handle = pt;
                puId = id;
            }
        }

        /// <summary>
        /// Kept in a field so the delegate handed to native code stays reachable as long as this
        /// object exists. Otherwise the garbage collector could reclaim it while the library still
        /// calls it.
        /// </summary>
        private BVMapAdapter.OnEvent m_deleOnMapEvent;
        private GlobalParam m_globalParam;
        /// <summary>
        /// Index 0 is the main map that most methods use. Index 1, when present, is the conference
        /// map used by deleConferMap and the first showSharePointV2 overload.
        /// </summary>
        public ArrayList m_mapReviewPanel;

        /// <summary>
        /// Passed as iMaxPointCount for every line created in this class.
        /// </summary>
        public const int MAX_LINE_POINT_COUNT = 32767;
        Dictionary<IntPtr, BVMAP_Point> m_mapConferenceHandle;

        /// <summary>
        /// Updated on each map right-click event that carries data. addPuAtCurrentPos and the first
        /// creation of the share point use it as the position.
        /// </summary>
        private BVMAP_Point m_currentMousePoint;

        /// <summary>
        /// The cached event delegates are created lazily on first use and reused for later
        /// BeginInvoke calls.
        /// </summary>
        private OnPointRClick deleOnRButtonClick;
        private OnPointRClick deleOnPointRButtonClick;
        private OnPointDrag deleOnPointDrag;
        private OnLineRClick deleOnLineRClick;
        private OnMapInitFinshed deleOnMapInitFinish;
        private OnPointLClick deleOnPointLClick;
        private OnPointLClick deleOnLButtonClick;
        /// <summary>
        /// Time of the last event whose handle type was not 0. procOnMapEvent uses it to drop
        /// handle-type-0 events that arrive less than 5 ms later.
        /// </summary>
        private DateTime mLastMapEventTime = DateTime.MinValue;

        private ArrayList m_puPosPoints;
        /// <summary>
        /// Counts failed marker updates in both setPuPoint overloads and is never reset. Together
        /// with bIsShowErrorInfo it limits how many error boxes appear.
        /// </summary>
        private int iErrorCount;

        private CuSession.Pu m_CurrentMapPu;
        /// <summary>
        /// The PU marker whose message box was last opened by selectPuPointShowMsgBox, so the next
        /// selection can close it first.
        /// </summary>
        private PuPosPoint m_currentSelectPuPoint;
        private System.IntPtr m_sharePointV2;
        /// <summary>
        /// Share marker on the main map. It is created on the first showSharePoint call, shown or
        /// hidden through ManagedLayer_BVMapControlPoint, and deleted on session disconnect.
        /// </summary>
        private System.IntPtr m_sharePoint;
        /// <summary>
        /// Holds the marker most recently added by the two-argument showSharePointV2. Each call
        /// overwrites it.
        /// </summary>
        private System.IntPtr m_sharePointV2_temp = IntPtr.Zero;
        private ArrayList m_trackLines;
        private ArrayList m_puListForShowInstantGps;
        /// <summary>
        /// pointHandList and pointHandSelectList are parallel lists: the flag at index i is the
        /// selection state of the handle at index i. Entries are only ever added together.
        /// </summary>
        private List<IntPtr> pointHandList = new List<IntPtr>();
        private List<bool> pointHandSelectList = new List<bool>();
        /// <summary>
        /// Handles currently selected by marker animation, kept in selection order.
        /// notifySelectPuChange turns them into PU ids.
        /// </summary>
        private List<IntPtr> m_SzPuHandle;
        /// <summary>
        /// Raised on the UI thread after map initialization finishes, after the default position
        /// has been applied.
        /// </summary>
        public event Action MapInitSuc;
        private bool bIsShowErrorInfo = true;
        /// <summary>
        /// The custom mark point whose message box SetMapMarkPointMsgBox last opened.
        /// </summary>
        protected IntPtr mCurrntMapMarkPoint = IntPtr.Zero;

        public Dictionary<IntPtr, BVMAP_Point> MapConferenceHandle
        {
            get { return m_mapConferenceHandle; }
        }

        /// <summary>
        /// Initialization order matters. The callback delegate must exist before
        /// ManagedLayer_BVMapInit receives it, and the collections are created right after. A
        /// failed init is only passed to FAILED, whose result is ignored, so the object is still
        /// built.
        /// </summary>
        public MapReviewer(GlobalParam global)
        {
            m_globalParam = global;
            m_deleOnMapEvent = new BVMapAdapter.OnEvent(procOnMapEvent);

            int mapType = m_globalParam.config.EleMapType;
            // The 256-byte buffer carries the one setting each map type needs: a UTF-8 file path
            // for flash, a single language byte for Google, or a UTF-8 offline URL for Baidu and
            // OSM offline maps.
            byte[] mapSpecPara = new byte[256];
            if (BVMapAdapter.BVMAP_Map_Type.BVMAP_MAP_TYPE_FLASH == mapType)
            {
                BVSDKAdapter.String2Utf8Byte(m_globalParam.config.EleMapFilePath, ref mapSpecPara, mapSpecPara.Length);
            }
            else if (BVMapAdapter.BVMAP_Map_Type.BVMAP_MAP_TYPE_GOOGLE == mapType)
            {
                mapSpecPara[0] = (byte)m_globalParam.config.BVMapLanguageType;
            }
            // BaiduMap offline
            else if (BVMapAdapter.BVMAP_Map_Type.BVMAP_MAP_TYPE_BAIDU_OFFLINE == mapType)
            {
                BVSDKAdapter.String2Utf8Byte(m_globalParam.config.EleMapBDOfflineUrl, ref mapSpecPara, mapSpecPara.Length);
            }
            else if (BVMapAdapter.BVMAP_Map_Type.BVMAP_MAP_TYPE_OSM_OFFLINE == mapType)
            {
                BVSDKAdapter.String2Utf8Byte(m_globalParam.config.EleMapOSMOfflineUrl, ref mapSpecPara, mapSpecPara.Length);
            }
            // bvMapHandle is filled by reference. Every later library call in this class depends
            // on it.
            BVSDKAdapter.FAILED(BVMapAdapter.ManagedLayer_BVMapInit(m_globalParam.config.EleMapType, mapSpecPara, ref m_globalParam.bvMapHandle, m_deleOnMapEvent));

            m_mapReviewPanel = new ArrayList();
            m_puPosPoints = new ArrayList();
            m_trackLines = new ArrayList();
            m_puListForShowInstantGps = new ArrayList();
            m_SzPuHandle = new List<IntPtr>();
            m_mapConferenceHandle = new Dictionary<IntPtr, BVMAP_Point>();
        }

        /// <summary>
        /// Creates a map view inside the control's window. The panel is recorded only when creation
        /// succeeds, so a failure leaves m_mapReviewPanel unchanged.
        /// </summary>
        public void createMapPanel(Control panel)
        {
            MapDisplayPanel tmpPanel = new MapDisplayPanel();
            tmpPanel.panel = panel;
            if (BVSDKAdapter.SUCCEEDED(BVMapAdapter.ManagedLayer_BVMapCreate(m_globalParam.bvMapHandle, ref tmpPanel.handle, panel.Handle, Encoding.UTF8.GetBytes(""))))
            {
                m_mapReviewPanel.Add(tmpPanel);
            }
        }

        /// <summary>
        /// Deletes the map view of the first recorded panel, then empties the whole list. Methods
        /// that check Count then do nothing until createMapPanel runs again.
        /// </summary>
        public void delMapPanel(Control panel)
        {
            if (m_mapReviewPanel.Count == 0)
            {
                return;
            }

            MapDisplayPanel tmpPanel = (MapDisplayPanel)m_mapReviewPanel[0];
            BVMapAdapter.ManagedLayer_BVMapDelete(m_globalParam.bvMapHandle, tmpPanel.handle);
            m_mapReviewPanel.Clear();
        }

        /// <summary>
        /// Linear search by marker handle. Returns null for handles that belong to no PU marker,
        /// such as custom points or share points.
        /// </summary>
        private MapReviewer.PuPosPoint getPuPosPointByGpsPointHandle(IntPtr szPuHandle)
        {
            foreach (PuPosPoint pt in m_puPosPoints)
            {
                if (pt.hPoint == szPuHandle)
                {
                    return pt;
                }
            }

            return null;
        }

        /// <summary>
        /// The proc* handlers below run on the main form's thread through BeginInvoke. Each one
        /// only forwards its arguments to the matching cuToInterface handler.
        /// </summary>
        private void procOnRButtonClick(IntPtr mapHandle, BVMAP_Point pointPos)
        {
            m_globalParam.cuToInterface.onBVMapRButtonClick(mapHandle, pointPos);
        }

        private void procOnPointRButtionClick(IntPtr pointHandle, BVMAP_Point pointPos)
        {
            m_globalParam.cuToInterface.onBVMapOnPointRButtonClick(pointHandle, pointPos);
        }

        /// <summary>
        /// Ignores drags while there is no default session. A drag of the main share point is
        /// reported to both the share-point handler and the generic drag handler.
        /// </summary>
        private void procOnPointDrag(IntPtr pointHandle, BVMAP_Point pointPos)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            if (pointHandle == m_sharePoint)
            {
                m_globalParam.cuToInterface.onBVMapSharePointDrag(pointHandle, pointPos);
            }

            m_globalParam.cuToInterface.onBVMapPointDrag(pointHandle, pointPos);
        }

        private void proOnLineRClick(IntPtr lineHandle, BVMAP_Point postion)
        {
            m_globalParam.cuToInterface.onBVMapOnLineRButtonClick(lineHandle, postion);
        }

        /// <summary>
        /// Exceptions from the handlers are caught and shown in a message box, so a failure inside
        /// initialization handling never propagates into the WinForms message loop.
        /// </summary>
        private void procOnMapInitFinish(IntPtr mapHandle)
        {
            try
            {
                m_globalParam.cuToInterface.onBVMapInitFinish(mapHandle);
                //默认显示地图位置
                if (m_globalParam.config.StartupLatitude != Configuration.INVALID_POSITION &&
                    m_globalParam.config.StartupLongitude != Configuration.INVALID_POSITION)
                {
                    showMapAtDefaultPos();
                }
                if (MapInitSuc != null)
                {
                    MapInitSuc();
                }
            }
            catch (Exception ex)
            {
                CuToInterface.showWinMsgBox(string.Format("[msg:{0}]  [stackTrace:{1}]", ex.Message, ex.StackTrace),
                    MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
            }
        }

        private void procOnPointLClick(IntPtr pointHandle, BVMAP_Point point)
        {
            m_globalParam.cuToInterface.onBVMapPointLClick(pointHandle, point);
        }

        private void procOnLButtonClick(IntPtr pointHandle, BVMAP_Point point)
        {
            m_globalParam.cuToInterface.onLButtonClick(pointHandle, point);
        }

        /// <summary>
        /// Native callback for every map event; it always returns 0. It decodes the payload from
        /// unmanaged memory on the calling thread, then queues UI work with BeginInvoke on
        /// mainForm, which runs the delegate on the form's own thread. Most branches skip the work
        /// when the form has no window handle yet.
        /// </summary>
        private int procOnMapEvent(IntPtr handle, int handleType, int eventType, IntPtr message)
        {
            DateTime now = DateTime.Now;

            // Throttle: an event with handle type 0 is dropped if it comes within 5 ms of the last
            // event of another handle type. Example: a point event at t=100 ms suppresses a type-0
            // event at t=103 ms, but one at t=106 ms is processed.
            if (handleType == 0)
            {
                if ((now - mLastMapEventTime).TotalMilliseconds < 5)
                {
                    return 0;
                }
            }
            else
            {
                mLastMapEventTime = now;
            }
            switch (eventType)
            {
                case (int)BVMapAdapter.BVMAP_Event_Type.BVMAP_EVENT_MOUSE_RBUTTON_CLICK:
                    if (message != IntPtr.Zero)
                    {
                        // The message wraps a pointer to the click position. The position is
                        // copied out before BeginInvoke, so the handler receives a value rather
                        // than unmanaged memory that may be gone by then.
                        BVMAP_Message msg = (BVMAP_Message)Marshal.PtrToStructure(message, typeof(BVMAP_Message));
                        m_currentMousePoint = (BVMAP_Point)Marshal.PtrToStructure(msg.pData, typeof(BVMAP_Point));

                        if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
                        {
                            if (handleType == (int)BVMAP_EventHandle_Type.BVMAP_EVENTHANDLE_MAP)
                            {
                                if (deleOnRButtonClick == null)
                                {
                                    deleOnRButtonClick = new OnPointRClick(procOnRButtonClick);
                                }
                                m_globalParam.mainForm.BeginInvoke(deleOnRButtonClick, handle, m_currentMousePoint);
                            }
                            else if (handleType == (int)BVMAP_EventHandle_Type.BVMAP_EVENTHANDLE_POINT)
                            {
                                if (deleOnPointRButtonClick == null)
                                {
                                    deleOnPointRButtonClick = new OnPointRClick(procOnPointRButtionClick);
                                }
                                m_globalParam.mainForm.BeginInvoke(deleOnPointRButtonClick, handle, m_currentMousePoint);
                            }
                            else if (handleType == (int)BVMAP_EventHandle_Type.BVMAP_EVENTHANDLE_LINE)
                            {
                                if (deleOnLineRClick == null)
                                {
                                    deleOnLineRClick = new OnLineRClick(proOnLineRClick);
                                }
                                m_globalParam.mainForm.BeginInvoke(deleOnLineRClick, handle, m_currentMousePoint);
                            }
                        }
                    }
                    break;
                case (int)BVMapAdapter.BVMAP_Event_Type.BVMAP_EVENT_DOMAP_FINISH://mapinit完成
                    if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
                    {
                        if (deleOnMapInitFinish == null)
                        {
                            deleOnMapInitFinish = new OnMapInitFinshed(procOnMapInitFinish);
                        }
                        m_globalParam.mainForm.BeginInvoke(deleOnMapInitFinish, handle);
                    }
                    break;
                case (int)BVMapAdapter.BVMAP_Event_Type.BVMAP_EVENT_MOVE_MARKER:
                    if (message != IntPtr.Zero && handleType == (int)BVMAP_EventHandle_Type.BVMAP_EVENTHANDLE_POINT)
                    {
                        BVMAP_Message msg = (BVMAP_Message)Marshal.PtrToStructure(message, typeof(BVMAP_Message));
                        BVMAP_DragData data = (BVMAP_DragData)Marshal.PtrToStructure(msg.pData, typeof(BVMAP_DragData));
                        // Only the final drag message, with bEnd equal to 1, is forwarded.
                        // Intermediate marker moves are ignored.
                        if (data.bEnd == 1)
                        {
                            if (deleOnPointDrag == null)
                            {
                                deleOnPointDrag = new OnPointDrag(procOnPointDrag);
                            }
                            m_globalParam.mainForm.BeginInvoke(deleOnPointDrag, handle, data.stPoint);
                        }
                    }
                    break;
                case (int)BVMapAdapter.BVMAP_Event_Type.BVMAP_EVENT_MOUSE_LBUTTON_CLICK:
                    if (handleType == (int)BVMAP_EventHandle_Type.BVMAP_EVENTHANDLE_MAP)//map
                    {
                        BVMAP_Message msg = (BVMAP_Message)Marshal.PtrToStructure(message, typeof(BVMAP_Message));
                        BVMAP_Point point = (BVMAP_Point)Marshal.PtrToStructure(msg.pData, typeof(BVMAP_Point));
                        if (deleOnLButtonClick == null)
                        {
                            deleOnLButtonClick = new OnPointLClick(procOnLButtonClick);
                        }
                        m_globalParam.mainForm.BeginInvoke(deleOnLButtonClick, handle, point);
                    }
                    else if (handleType == (int)BVMAP_EventHandle_Type.BVMAP_EVENTHANDLE_POINT)//point
                    {
                        BVMAP_Message msg = (BVMAP_Message)Marshal.PtrToStructure(message, typeof(BVMAP_Message));
                        BVMAP_Point point = (BVMAP_Point)Marshal.PtrToStructure(msg.pData, typeof(BVMAP_Point));
                        if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
                        {
                            if (deleOnPointLClick == null)
                            {
                                deleOnPointLClick = new OnPointLClick(procOnPointLClick);
                            }
                            m_globalParam.mainForm.BeginInvoke(deleOnPointLClick, handle, point);
                        }
                    }
                    else if (handleType == (int)BVMAP_EventHandle_Type.BVMAP_EVENTHANDLE_LINE)
                    {
                        BVMAP_Message msg = (BVMAP_Message)Marshal.PtrToStructure(message, typeof(BVMAP_Message));
                        BVMAP_Point point = (BVMAP_Point)Marshal.PtrToStructure(msg.pData, typeof(BVMAP_Point));
                        if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
                        {
                            // A lambda needs an explicit cast to a delegate type here because
                            // BeginInvoke accepts a Delegate, not an untyped lambda.
                            m_globalParam.mainForm.BeginInvoke((Action<IntPtr, BVMAP_Point>)((IntPtr lineHandle, BVMAP_Point clickPoint) =>
                            {
                                m_globalParam.cuToInterface.onBVMapOnLineLButtonClick(lineHandle, clickPoint);
                            }), handle, point);
                        }
                    }
                    break;
                case (int)BVMapAdapter.BVMAP_Event_Type.BVMAP_EVENT_MARKER_ANMATION://地图跳动动画
                    {
                        if (message != IntPtr.Zero && handleType == (int)BVMAP_EventHandle_Type.BVMAP_EVENTHANDLE_MAP)
                        {
                            BVMAP_Message msg = (BVMAP_Message)Marshal.PtrToStructure(message, typeof(BVMAP_Message));
                            // pData holds msg.iCount 32-bit values, each read as a marker handle.
                            // Each handle that belongs to a PU marker has its selection toggled,
                            // and then the full selected set is reported once.
                            for (int i = 0; i < msg.iCount; i++)
                            {
                                int m = Marshal.ReadInt32(msg.pData, (i) * Marshal.SizeOf(typeof(int)));


                                IntPtr szPuHandle = new IntPtr(m);
                                if (this.getPuPosPointByGpsPointHandle(szPuHandle) != null)
                                    this.onGetPHandle(szPuHandle);

                            }
                            this.notifySelectPuChange(this.m_SzPuHandle);
                            Console.WriteLine("");
                        }
                    }
                    break;
            }

            return 0;
        }
        /// <summary>
        /// Toggles one marker's selection. The first time a handle appears it is registered as
        /// unselected, so its first toggle selects it. Example: first call gives selected,
        /// animation 1, handle added to m_SzPuHandle; a second call gives unselected, animation 2,
        /// handle removed.
        /// </summary>
        private void onGetPHandle(IntPtr pHand)
        {
            if (!this.pointHandList.Contains(pHand))
            {
                this.pointHandList.Add(pHand);
                this.pointHandSelectList.Add(false);
            }

            int pHandIndex = pointHandList.IndexOf(pHand);
            if (pHandIndex >= 0)
            {
                pointHandSelectList[pHandIndex] = !pointHandSelectList[pHandIndex];

                bool isS = pointHandSelectList[pHandIndex];
                BVMapAdapter.ManagedLayer_BVMapControlPoint_Animation(m_globalParam.bvMapHandle, pHand, isS == true ? 1 : 2);
                if (isS == true)
                {
                    if (!this.m_SzPuHandle.Contains(pHand))
                        this.m_SzPuHandle.Add(pHand);
                }
                else
                {
                    if (this.m_SzPuHandle.Contains(pHand))
                        this.m_SzPuHandle.Remove(pHand);
                }
            }
        }

        /// <summary>
        /// Forces a marker to isSelected through the same toggle path. It stores the opposite state
        /// first, and onGetPHandle flips it back. Example: isSelected true stores false, the toggle
        /// makes it true and sends animation 1. Unlike the event path, no selection-change
        /// notification is sent.
        /// </summary>
        private void onPHandleEnforce(IntPtr hPoint, bool isSelected)
        {
            if (!this.pointHandList.Contains(hPoint))
            {
                this.pointHandList.Add(hPoint);
                this.pointHandSelectList.Add(false);
            }

            int pHandIndex = pointHandList.IndexOf(hPoint);
            pointHandSelectList[pHandIndex] = !isSelected;
            this.onGetPHandle(hPoint);

        }
        public void Dispose()
        {
            BVMapAdapter.ManagedLayer_BVMapFinish(m_globalParam.bvMapHandle);
        }
        public ArrayList PuPosPoints
        {
            get { return m_puPosPoints; }
        }

        /// <summary>
        /// Adds a marker to mapHandle and returns the native result code. handPoint receives the
        /// new handle. The icon size starts at 48x48 and is replaced by the real image size when
        /// the file loads. If loading fails, only a log entry is written and 48x48 is kept.
        /// </summary>
        private int AddMapPoint(ref IntPtr handPoint, IntPtr mapHandle, string id, string name, BVMAP_Point pos, string picture, bool isDragAble, string time)
        {
            BVMAP_PointParam param = new BVMAP_PointParam();
            param.iSize = Marshal.SizeOf(typeof(BVMAP_PointParam));
            param.stPoint = pos;
            // The summary-info flag follows the IsShowGeneralInfo configuration setting.
            param.iShowSummaryInfo = m_globalParam.config.IsShowGeneralInfo ? (short)1 : (short)0;
            param.sGpsTime = time;

            BVMAP_PointInfo pointInfo = new BVMAP_PointInfo();
            pointInfo.iSize = Marshal.SizeOf<BVMAP_PointInfo>(pointInfo);
            pointInfo.pMap = mapHandle;

            pointInfo.sID = id;
            pointInfo.sName = name;

            pointInfo.szPicture.iAnchorX = pointInfo.szPicture.iAnchorY = 0;
            pointInfo.szPicture.iHeight = pointInfo.szPicture.iWidth = 48;
            pointInfo.szPicture.sPicture = picture;

            try
            {
                System.Drawing.Image i = System.Drawing.Image.FromFile(picture);
                pointInfo.szPicture.iWidth = i.Width;
                pointInfo.szPicture.iHeight = i.Height;
            }
            catch (Exception ex)
            {
                Logger.Exception("获取地图标记图片大小错误:" + ex.Message);
            }

            int nRet = BVMapAdapter.ManagedLayer_BVMapAddPoint(mapHandle, ref handPoint, ref pointInfo, ref param, isDragAble ? 1 : 0);
            return nRet;
        }

        public void AddLButtonPoint(IntPtr mapHandle, string id, string name, BVMAP_Point pos, string picture, string time = "")//IP广播
        {
        }

        /// <summary>
        /// 添加自定义的图像
        /// </summary>
        /// <param name="mapHandle">地图句柄 如果为System.IntPtr.Zero表示使用默认地图</param>
        /// <param name="id">唯一ID</param>
        /// <param name="name">名称lab</param>
        /// <param name="pos">地图位置</param>
        /// <param name="picture">标记图片</param>
        /// <param name="time">时间记录点数据</param>
        /// <returns></returns>
        public int AddCustomMapPoint(IntPtr mapHandle, string id, string name, BVMAP_Point pos, string picture, string time = "")
        {
            // With no panel recorded, panel.handle stays Zero. A Zero mapHandle then stays Zero
            // when passed to AddMapPoint.
            MapDisplayPanel panel = new MapDisplayPanel();
            panel.handle = IntPtr.Zero;
            if (m_mapReviewPanel.Count > 0)
            {
                panel = (MapDisplayPanel)m_mapReviewPanel[0];
            }

            IntPtr handPoint = IntPtr.Zero;

            bool isDragAble = false;

            // Points on the main map, whether passed explicitly or as Zero, are recorded with
            // parent MONITOR. Any other map handle is recorded as PLAY_RECORD.
            MapObjectParent parent = MapObjectParent.MAP_OBJECT_PARENT_PLAY_RECORD;
            if (mapHandle == IntPtr.Zero ||
                mapHandle == panel.handle)
            {
                mapHandle = panel.handle;

                parent = MapObjectParent.MAP_OBJECT_PARENT_MONITOR;
            }

            int nRet = AddMapPoint(ref handPoint, mapHandle, id, name, pos, picture, isDragAble, time);

            // Only successful adds are recorded in localData.mapCustomMarkPoint, which is the list
            // UpdateCustomMark replays.
            if (BVSDKAdapter.SUCCEEDED(nRet))
            {
                CustomMapMarkPoint p = new CustomMapMarkPoint(handPoint, parent, id, name, pos, picture);
                m_globalParam.localData.mapCustomMarkPoint.AddMark(p);
            }

            return nRet;
        }

        /// <summary>
        /// Turns dragging of a marker on or off. The call goes through the library handle
        /// bvMapHandle.
        /// </summary>
        public int UpdateCustomMapPoint(IntPtr mapHandle, IntPtr pointHandle, bool isDragAble)
        {
            return BVMapAdapter.ManagedLayer_BVMapControlPoint_drag(m_globalParam.bvMapHandle, pointHandle, isDragAble == true ? 1 : 0);
        }

        /// <summary>
        /// Renames a PU marker to the PU name plus an optional suffix in brackets. Example: name
        /// "Car1" with "Fire" becomes "Car1(Fire)", and an empty type leaves "Car1". Returns -1
        /// when no marker exists for puId.
        /// </summary>
        public int SetCustomAlertInfo(string puId, string alertEventType = "")
        {
            MapReviewer.PuPosPoint tmpPuPoint = getPuPosPoint(puId);
            if (tmpPuPoint != null)
            {
                string name = tmpPuPoint.pu.Name;
                if (alertEventType.Length > 0)
                {
                    name += string.Format("({0})", alertEventType);
                }
                // The UTF-8 name is written into a 256-byte buffer, the size used for every name
                // buffer in this class.
                byte[] arrayName = new byte[256];
                BVSDKAdapter.String2Utf8Byte(name, ref arrayName, arrayName.Length);
                return BVMapAdapter.ManagedLayer_BVMapControlPoint_name(m_globalParam.bvMapHandle, tmpPuPoint.hPoint, arrayName);
            }
            return -1;
        }

        //更新标记的位置 图片
        public int UpdateCustomMapPoint(IntPtr mapHandle, IntPtr pointHandle, BVMAP_Point pos, string name = null, string picture = null)
        {

            // Applies name, then picture, then position, and returns at the first failed step with
            // its code. A null or empty name or picture skips that step.
            int nRet = -65535;
            if (name != null && name.Length > 0)
            {
                byte[] arrayName = new byte[256];
                BVSDKAdapter.String2Utf8Byte(name, ref arrayName, arrayName.Length);
                nRet = BVMapAdapter.ManagedLayer_BVMapControlPoint_name(mapHandle, pointHandle, arrayName);

                if (!BVSDKAdapter.SUCCEEDED(nRet))
                {
                    Logger.Error("ManagedLayer_BVMapControlPoint_name fail " + nRet.ToString());
                    return nRet;
                }
            }

            if (picture != null && picture.Length > 0 )
            {
                BVMAP_Picture p = new BVMAP_Picture();

                p.iAnchorX = p.iAnchorY = 0;
                p.sPicture = picture;
                p.iHeight = p.iWidth = 48;

                try
                {
                    System.Drawing.Image i = System.Drawing.Image.FromFile(picture);
                    p.iWidth = i.Width;
                    p.iHeight = i.Height;
                }
                catch (Exception ex)
                {
                    Logger.Exception("获取地图标记图片大小错误:" + ex.Message);
                }
                // The picture struct is marshaled into unmanaged memory only for this call and
                // freed right after, whatever the result.
                IntPtr ptSetting = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMAP_Picture)));
                Marshal.StructureToPtr(p, ptSetting, false);

                nRet = BVMapAdapter.ManagedLayer_BVMapControlPoint_picture(mapHandle, pointHandle, ptSetting);
                Marshal.FreeHGlobal(ptSetting);

                if (!BVSDKAdapter.SUCCEEDED(nRet))
                {
                    Logger.Exception("ManagedLayer_BVMapControlPoint_picture fail " + nRet.ToString());
                    return nRet;
                }
            }

            // Position is changed by read-modify-write. The current parameters are read, only
            // stPoint is replaced, and the rest is written back, so time, description and summary
            // settings are kept.
            IntPtr old = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMAP_PointParam)));
            nRet = BVMapAdapter.ManagedLayer_BVMapGetPointParam(m_globalParam.bvMapHandle, pointHandle, old);
            if (!BVSDKAdapter.SUCCEEDED(nRet))
            {
                Marshal.FreeHGlobal(old);
                return nRet;
            }
            BVMAP_PointParam param = (BVMAP_PointParam)Marshal.PtrToStructure(old, typeof(BVMAP_PointParam));
            param.stPoint = pos;
            nRet = BVMapAdapter.ManagedLayer_BVMapUpdatePoint(m_globalParam.bvMapHandle, pointHandle, ref param);
            Marshal.FreeHGlobal(old);
            BVSDKAdapter.SUCCEEDED(nRet);
            return nRet;
        }
        //删除标记
        public int DeleteMapPoint(IntPtr mapHandle, IntPtr pointHandle)
        {
            return BVMapAdapter.ManagedLayer_BVMapDelPoint(mapHandle, pointHandle);
        }

        /// <summary>
        /// Builds an icon path. Normal markers, and police markers of unknown type, use the GPS
        /// icon chosen from the configured icon set, direction and speed. Other police markers use
        /// data\mapIcon\&lt;last '_' segment of the type name&gt;\&lt;status name&gt;.png. Example:
        /// a type named X_Y_Z with status MOVE gives data\mapIcon\Z\MOVE.png. A POLICE request with
        /// null params returns an empty string.
        /// </summary>
        public string GetMarkPointPicPath(BVMAP_PointParam param, MarkPointType mpType = MarkPointType.NORMAL, MarkPoliceParams markPoliceParams = null)
         {
            string picPath = "";
            if (mpType == MarkPointType.NORMAL || (markPoliceParams != null && markPoliceParams.policeType == GARNEMEX_POLICETYPE.GARNEMEX_POLICETYPE_UNKNOWN))
            {
                if (m_globalParam != null && m_globalParam.config != null)
                {
                    picPath = GlobalLocalData.AppLocation + "\\" + BVMapAdapter.GetGpsMapImage(m_globalParam.config.mapIcon, param.dDirection, param.dSpeed);
                }
            }
            else
            {
                if (markPoliceParams != null)
                {
                    string policeTypeStr = System.Enum.GetName(typeof(GARNEMEX_POLICETYPE), markPoliceParams.policeType);
                    string[] typeStrArray = policeTypeStr.Split(new char[] { '_' });
                    if (typeStrArray.Length > 0)
                    {
                        picPath = GlobalLocalData.AppLocation + "\\data\\mapIcon\\" + typeStrArray[typeStrArray.Length - 1] + "\\" + System.Enum.GetName(typeof(PoliceStatus), markPoliceParams.policeStatus) + ".png";
                    }
                }
            }
            return picPath;
        }  

        /// <summary>
        /// Replaces only the description of a PU's marker, keeping the stored position and time. It
        /// does nothing when no panel exists or the PU has no marker. A failed update is reported
        /// in a message box.
        /// </summary>
        public void updatePuPointZfyInfo(string puId, string strZfyInfo)
        {
            if (m_mapReviewPanel.Count == 0)
            {
                return;
            }

            MapReviewer.PuPosPoint puPoint = getPuPosPoint(puId);
            if (puPoint == null)
            {
                Trace.WriteLine("get point infomation failed");
                return;
            }

            Trace.WriteLine(string.Format("updatePuPointZfyInfo--point:{0}|{1}", puPoint.pu.Name, puPoint.pu.id));
            if (puPoint != null)
            {
                IntPtr ptSetting = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMAP_PointParam)));
                int iRet = BVMapAdapter.ManagedLayer_BVMapGetPointParam(m_globalParam.bvMapHandle, puPoint.hPoint, ptSetting);

                if (!BVSDKAdapter.SUCCEEDED(iRet))
                {
                    Trace.WriteLine(string.Format("get history location failed"));
                    Marshal.FreeHGlobal(ptSetting);
                    return;
                }
                // The structure is copied into managed memory before the block is freed, so the
                // buffer can be released before the update call.
                BVMAP_PointParam param = (BVMAP_PointParam)Marshal.PtrToStructure(ptSetting, typeof(BVMAP_PointParam));
                param.sDescription = strZfyInfo;

                Trace.WriteLine(string.Format("history location: lat={0} lng={1} time={2}", param.stPoint.dLat, param.stPoint.dLng, param.sGpsTime));
                Marshal.FreeHGlobal(ptSetting);

                if (!BVSDKAdapter.SUCCEEDED(BVMapAdapter.ManagedLayer_BVMapUpdatePoint(m_globalParam.bvMapHandle, puPoint.hPoint, ref param)))
                {
                    Trace.WriteLine(string.Format("updata location failed"));
                    Event.EventRecord message = new Event.EventRecord(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "更新执法仪信息失败"));
                    m_globalParam.cuToInterface.showMessageBox(message, CuToInterface.SHOW_MSG_TYPE.SHOW);
                }
                Trace.WriteLine(string.Format("updata location: lat={0} lng={1} time={2}", param.stPoint.dLat, param.stPoint.dLng, param.sGpsTime));
            }
        }

        //设置Pu的位置
        public void setPuPoint(CuSession.Pu pu, BVMAP_PointParam param, string strPicture)
        {
            if (m_mapReviewPanel == null || m_mapReviewPanel.Count == 0)
            {
                return;
            }
            MapReviewer.PuPosPoint puPoint = getPuPosPoint(pu);

            if (puPoint != null)
            {
                Trace.WriteLine(string.Format("setPuPoint--point:{0}|{1}", puPoint.pu.Name, puPoint.pu.id));
                IntPtr ptSetting = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMAP_PointParam)));
                int iRet = BVMapAdapter.ManagedLayer_BVMapGetPointParam(m_globalParam.bvMapHandle, puPoint.hPoint, ptSetting);

                if (!BVSDKAdapter.SUCCEEDED(iRet))
                {
                    Marshal.FreeHGlobal(ptSetting);
                    return;
                }
                BVMAP_PointParam tmpParam = (BVMAP_PointParam)Marshal.PtrToStructure(ptSetting, typeof(BVMAP_PointParam));

                Trace.WriteLine(string.Format("history location: lat={0} lng={1} time={2}", tmpParam.stPoint.dLat, tmpParam.stPoint.dLng, tmpParam.sGpsTime));
                DateTime newGpsTime;
                DateTime oldGpsTime;
                // Out-of-order fixes are dropped. If both GPS times parse and the incoming one is
                // earlier than the stored one, nothing changes. If either time fails to parse, the
                // update always goes ahead.
                if (DateTime.TryParse(param.sGpsTime, out newGpsTime) && DateTime.TryParse(tmpParam.sGpsTime, out oldGpsTime) && newGpsTime < oldGpsTime)
                {
                    Marshal.FreeHGlobal(ptSetting);
                    Trace.WriteLine(string.Format("point:{0}|{1} don't need updata,receive message time={2}", puPoint.pu.Name, puPoint.pu.id, tmpParam.sGpsTime));
                    return;
                }

                // Only the position, motion, summary flag, description and time fields are copied.
                // All other stored fields of the marker are kept.
                tmpParam.stPoint = param.stPoint;
                tmpParam.dDirection = param.dDirection;
                tmpParam.dHeight = param.dHeight;
                tmpParam.dSpeed = param.dSpeed;
                tmpParam.iShowSummaryInfo = param.iShowSummaryInfo;
                tmpParam.sDescription = param.sDescription;
                tmpParam.sGpsTime = param.sGpsTime;
                Marshal.FreeHGlobal(ptSetting);


                if (!BVSDKAdapter.SUCCEEDED(BVMapAdapter.ManagedLayer_BVMapUpdatePoint(m_globalParam.bvMapHandle, puPoint.hPoint, ref tmpParam)))
                {
                    // Error boxes are shown until a failure makes iErrorCount a multiple of 3,
                    // then suppressed until a success turns them back on. iErrorCount is never
                    // reset, so after a success the count before suppression varies. Example:
                    // after a success at count 4, failures 5 and 6 show boxes and 6 silences them.
                    iErrorCount++;

                    if (bIsShowErrorInfo)
                    {
                        string msg = string.Format("lat:{0} lng: {1}, hPoint: {2}", param.stPoint.dLat, param.stPoint.dLng, puPoint.hPoint);
                        Event.EventRecord message = new Event.EventRecord(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "setLocationErr") + msg);
                        m_globalParam.cuToInterface.showMessageBox(message, CuToInterface.SHOW_MSG_TYPE.SHOW);
                    }

                    if (bIsShowErrorInfo && iErrorCount % 3 == 0)
                    {
                        bIsShowErrorInfo = false;
                    }
                    return;
                }
                Trace.WriteLine(string.Format("updata location: lat={0} lng={1} time={2}", tmpParam.stPoint.dLat, tmpParam.stPoint.dLng, tmpParam.sGpsTime));
                bIsShowErrorInfo = true;
                return;
            }

            MapDisplayPanel tmpMapPanel = (MapDisplayPanel)m_mapReviewPanel[0];

            BVMAP_PointInfo info = new BVMAP_PointInfo();
            info.iSize = Marshal.SizeOf<BVMAP_PointInfo>(info);
            info.pMap = tmpMapPanel.handle;
            info.sID = pu.id;
            info.sName = pu.Name;

            // New markers use a fixed 48x48 icon size. Unlike AddMapPoint, the image file is not
            // read to get its size.
            info.szPicture.iAnchorX = info.szPicture.iAnchorY = 0;
            info.szPicture.iHeight = info.szPicture.iWidth = 48;
            info.szPicture.sPicture = strPicture;

            PuPosPoint posPoint = new PuPosPoint();
            posPoint.pu = pu;

            // The final 0 creates the marker as not draggable.
            if (!BVSDKAdapter.SUCCEEDED(BVMapAdapter.ManagedLayer_BVMapAddPoint(m_globalParam.bvMapHandle, ref posPoint.hPoint, ref info, ref param, 0)))
            {
                Event.EventRecord message = new Event.EventRecord(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "添加位置失败"));
                m_globalParam.cuToInterface.showMessageBox(message, CuToInterface.SHOW_MSG_TYPE.SHOW);
                return;
            }
            m_puPosPoints.Add(posPoint);
        }

        //设置Pu的位置,PU主机数据
        public void setPuPoint(CuSession.Pu pu, BVMAP_PointParam param, string strPicture, object objData, bool bIndoorMapPoint = false)
        {
            if (m_mapReviewPanel == null || m_mapReviewPanel.Count == 0)
            {
                return;
            }
            MapReviewer.PuPosPoint puPoint = getPuPosPoint(pu);

            if (puPoint != null)
            {
                Trace.WriteLine(string.Format("setPuPoint2--point:{0}|{1}", puPoint.pu.Name, puPoint.pu.id));
                IntPtr ptSetting = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMAP_PointParam)));
                int iRet = BVMapAdapter.ManagedLayer_BVMapGetPointParam(m_globalParam.bvMapHandle, puPoint.hPoint, ptSetting);

                if (!BVSDKAdapter.SUCCEEDED(iRet))
                {
                    Marshal.FreeHGlobal(ptSetting);
                    return;
                }
                BVMAP_PointParam tmpParam = (BVMAP_PointParam)Marshal.PtrToStructure(ptSetting, typeof(BVMAP_PointParam));

                Trace.WriteLine(string.Format("history location: lat={0} lng={1} time={2}", tmpParam.stPoint.dLat, tmpParam.stPoint.dLng, tmpParam.sGpsTime));

                tmpParam.stPoint = param.stPoint;
                tmpParam.dDirection = param.dDirection;
                tmpParam.dHeight = param.dHeight;
                tmpParam.dSpeed = param.dSpeed;
                tmpParam.iShowSummaryInfo = param.iShowSummaryInfo;
                tmpParam.sDescription = param.sDescription;
                tmpParam.sGpsTime = param.sGpsTime;
                Marshal.FreeHGlobal(ptSetting);
                puPoint.ObjData = objData;

                if (!BVSDKAdapter.SUCCEEDED(BVMapAdapter.ManagedLayer_BVMapUpdatePoint(m_globalParam.bvMapHandle, puPoint.hPoint, ref tmpParam)))
                {
                    iErrorCount++;

                    if (bIsShowErrorInfo)
                    {
                        string msg = string.Format("lat:{0} lng: {1}, hPoint: {2}", param.stPoint.dLat, param.stPoint.dLng, puPoint.hPoint);
                        Event.EventRecord message = new Event.EventRecord(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "setLocationErr") + msg);
                        m_globalParam.cuToInterface.showMessageBox(message, CuToInterface.SHOW_MSG_TYPE.SHOW);
                    }

                    if (bIsShowErrorInfo && iErrorCount % 3 == 0)
                    {
                        bIsShowErrorInfo = false;
                    }
                    return;
                }
                Trace.WriteLine(string.Format("updata location: lat={0} lng={1} time={2}", tmpParam.stPoint.dLat, tmpParam.stPoint.dLng, tmpParam.sGpsTime));
                bIsShowErrorInfo = true;
                return;
            }

            MapDisplayPanel tmpMapPanel = (MapDisplayPanel)m_mapReviewPanel[0];

            BVMAP_PointInfo info = new BVMAP_PointInfo();
            info.iSize = Marshal.SizeOf<BVMAP_PointInfo>(info);
            info.pMap = tmpMapPanel.handle;
            info.sID = pu.id;
            info.sName = pu.Name;

            info.szPicture.iAnchorX = info.szPicture.iAnchorY = 0;
            info.szPicture.iHeight = info.szPicture.iWidth = 48;
            info.szPicture.sPicture = strPicture;

            PuPosPoint posPoint = new PuPosPoint();
            posPoint.pu = pu;
            posPoint.ObjData = objData;
            posPoint.IsIndoorMapPoint = bIndoorMapPoint;

            if (!BVSDKAdapter.SUCCEEDED(BVMapAdapter.ManagedLayer_BVMapAddPoint(m_globalParam.bvMapHandle, ref posPoint.hPoint, ref info, ref param, 0)))
            {
                Event.EventRecord message = new Event.EventRecord(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "添加位置失败"));
                m_globalParam.cuToInterface.showMessageBox(message, CuToInterface.SHOW_MSG_TYPE.SHOW);
                return;
            }
            m_puPosPoints.Add(posPoint);
        }

        //根据右键位置， 添加某个PU位置 
        public void addPuAtCurrentPos(CuSession.Pu pu)
        {
            BVMAP_PointParam param = new BVMAP_PointParam();

            param.iSize = Marshal.SizeOf(typeof(BVMAP_PointParam));
            param.iShowSummaryInfo = m_globalParam.config.IsShowGeneralInfo ? (short)1 : (short)0;
            param.stPoint = m_currentMousePoint;

            setPuPoint(pu, param, m_globalParam.mapReviewer.GetMarkPointPicPath(param));
        }

        /// <summary>
        /// Keeps at most one custom mark message box open. It closes the previous one first, and if
        /// that fails it returns without opening the new one. The handle is remembered only after
        /// the new box opens.
        /// </summary>
        public int SetMapMarkPointMsgBox(IntPtr pointHandle, bool isShowMsgBox)
        {
            int nRet = -65535;

            if (mCurrntMapMarkPoint != IntPtr.Zero)
            {
                nRet = BVMapAdapter.ManagedLayer_BVMapShowPointMsgBox(m_globalParam.bvMapHandle, mCurrntMapMarkPoint, 0);
                if (nRet != (int)eBVMapAdapterError.BVMAP_ADAPTER_NO_ERROR)
                {
                    Logger.Error("ManagedLayer_BVMapShowPointMsgBox fail" + nRet.ToString());
                    return nRet;
                }
            }


            nRet = BVMapAdapter.ManagedLayer_BVMapShowPointMsgBox(m_globalParam.bvMapHandle, pointHandle, 1);
            if (nRet != (int)eBVMapAdapterError.BVMAP_ADAPTER_NO_ERROR)
            {
                Logger.Error("ManagedLayer_BVMapShowPointMsgBox fail" + nRet.ToString());
                return nRet;
            }

            mCurrntMapMarkPoint = pointHandle;
            return nRet;
        }

        /// <summary>
        /// Set only by centralizePuPoint, after the marker's position was read.
        /// </summary>
        public CuSession.Pu CurrentMapPu
        {
            get { return m_CurrentMapPu; }
        }

        //移动地图到PU的位置 
        public void centralizePuPoint(CuSession.Pu pu)
        {
            selectPuPointShowMsgBox(pu);
            if (m_mapReviewPanel.Count == 0 || m_currentSelectPuPoint == null)
            {
                return;
            }

            IntPtr ptSetting = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMAP_PointParam)));
            int iRet = BVMapAdapter.ManagedLayer_BVMapGetPointParam(m_globalParam.bvMapHandle, m_currentSelectPuPoint.hPoint, ptSetting);
            if (!BVSDKAdapter.SUCCEEDED(iRet))
            {
                Marshal.FreeHGlobal(ptSetting);
                return;
            }

            BVMAP_PointParam param = (BVMAP_PointParam)Marshal.PtrToStructure(ptSetting, typeof(BVMAP_PointParam));
            Marshal.FreeHGlobal(ptSetting);

            MapDisplayPanel mapPanel = (MapDisplayPanel)m_mapReviewPanel[0];

            BVMapAdapter.BVMapUpdate_Adapter(m_globalParam.bvMapHandle, mapPanel.handle, ref param.stPoint);

            m_CurrentMapPu = pu;
        }

        //移动地图到其他位置, center是经纬度坐标    
        public int CenterMapPoint(BVMAP_Point center)
        {
            MapDisplayPanel mapPanel = (MapDisplayPanel)m_mapReviewPanel[0];

            return BVMapAdapter.BVMapUpdate_Adapter(m_globalParam.bvMapHandle, mapPanel.handle, ref center);
        }

        //选中PU， 显示弹出信息 
        public void selectPuPointShowMsgBox(CuSession.Pu pu)
        {
            MapReviewer.PuPosPoint puPoint = getPuPosPoint(pu);
            if (puPoint == null)
            {
                return;
            }

            if (m_currentSelectPuPoint != null)
            {
                BVMapAdapter.ManagedLayer_BVMapShowPointMsgBox(m_globalParam.bvMapHandle, m_currentSelectPuPoint.hPoint, 0);
            }

            BVMapAdapter.ManagedLayer_BVMapShowPointMsgBox(m_globalParam.bvMapHandle, puPoint.hPoint, 1);
            m_currentSelectPuPoint = puPoint;
        }

        //跳转地图到某个位置
        public void centralizeMapAtPoint(BVMAP_Point center)
        {
            if (m_mapReviewPanel.Count == 0)
            {
                return;
            }

            if (m_currentSelectPuPoint != null)
            {
                BVMapAdapter.ManagedLayer_BVMapShowPointMsgBox(m_globalParam.bvMapHandle, m_currentSelectPuPoint.hPoint, 0);
            }

            if (m_mapReviewPanel.Count == 0)
            {
                return;
            }

            MapDisplayPanel mapPanel = (MapDisplayPanel)m_mapReviewPanel[0];

            BVMapAdapter.BVMapUpdate_Adapter(m_globalParam.bvMapHandle, mapPanel.handle, ref center);
        }

        //页面加载完成后显示的位置
        public void showMapAtDefaultPos()
        {
            if (m_mapReviewPanel != null)
            {
                for (int i = 0; i < m_mapReviewPanel.Count; ++i)
                {
                    BVMAP_Point point = new BVMAP_Point();
                    point.dLat = m_globalParam.config.StartupLatitude;
                    point.dLng = m_globalParam.config.StartupLongitude;

                    if (m_mapReviewPanel[i] != null)
                    {
                        MapDisplayPanel mapPanel = (MapDisplayPanel)m_mapReviewPanel[i];

                        BVMapAdapter.BVMapUpdate_Adapter(m_globalParam.bvMapHandle, mapPanel.handle, ref point);
                    }
                }
            }
        }

        //删除某个PU的位置
        public void deletePuPoint(CuSession.Pu pu)
        {
            MapReviewer.PuPosPoint posPoint = getPuPosPoint(pu);
            if (posPoint == null)
            {
                return;
            }
            BVMapAdapter.ManagedLayer_BVMapDelPoint(m_globalParam.bvMapHandle, posPoint.hPoint);

            m_puPosPoints.Remove(posPoint);
        }

        //登出的时候，需要清除所有的PU的位置 
        public void onSessionDisconnect()
        {
            foreach (MapReviewer.PuPosPoint posPoint in m_puPosPoints)
            {
                BVMapAdapter.ManagedLayer_BVMapDelPoint(m_globalParam.bvMapHandle, posPoint.hPoint);
            }

            m_puPosPoints.Clear();

            if (m_sharePoint != IntPtr.Zero)
            {
                BVMapAdapter.ManagedLayer_BVMapDelPoint(m_globalParam.bvMapHandle, m_sharePoint);
                m_sharePoint = IntPtr.Zero;
            }

            //清除所有轨迹
            foreach (MapReviewer.MapDisplayPanel panel in m_mapReviewPanel)
            {
                BVMapAdapter.ManagedLayer_BVMapClearAllLines(m_globalParam.bvMapHandle, panel.handle);
            }

            m_trackLines.Clear();

            m_puListForShowInstantGps.Clear();
            m_currentMousePoint = new BVMAP_Point();
            m_currentSelectPuPoint = null;
        }

        /// <summary>
        /// The three getPuPosPoint overloads return the first match, or null. The id overloads
        /// compare case-insensitively using the current culture, and the handle overload compares
        /// exactly.
        /// </summary>
        public MapReviewer.PuPosPoint getPuPosPoint(CuSession.Pu pu)
        {
            foreach (MapReviewer.PuPosPoint posPoint in m_puPosPoints)
            {
                if (posPoint.pu.id.Equals(pu.id, StringComparison.CurrentCultureIgnoreCase))
                {
                    return posPoint;
                }
            }
            return null;
        }

        public MapReviewer.PuPosPoint getPuPosPoint(string puID)
        {
            foreach (MapReviewer.PuPosPoint posPoint in m_puPosPoints)
            {
                if (posPoint.pu.id.Equals(puID, StringComparison.CurrentCultureIgnoreCase))
                {
                    return posPoint;
                }
            }
            return null;
        }

        public MapReviewer.PuPosPoint getPuPosPoint(IntPtr pointHandle)
        {
            foreach (MapReviewer.PuPosPoint posPoint in m_puPosPoints)
            {
                if (posPoint.hPoint == pointHandle)
                {
                    return posPoint;
                }
            }

            return null;
        }

        public BVMAP_Point CurrentPoint
        {
            get { return m_currentMousePoint; }
        }

        /// <summary>
        /// Drops the conference panel from the list only when exactly two panels are recorded. With
        /// any other count nothing changes.
        /// </summary>
        public void deleConferMap()
        {
            if (m_mapReviewPanel.Count == 2)
            {
                MapReviewer.MapDisplayPanel tmpMapPanel = (MapReviewer.MapDisplayPanel)m_mapReviewPanel[1];
                m_mapReviewPanel.RemoveAt(1); //remove conference map
            }
        }

        public IntPtr pbSharePointV2
        {
            set { m_sharePointV2 = value; }
            get { return m_sharePointV2; }
        }

        /// <summary>
        /// Shows the conference share marker on the second panel. It needs at least two panels and
        /// a latitude that ValidLatLngValue accepts. The marker is created once as draggable,
        /// shown, updated to the new position and motion, and then the conference map is centered
        /// on it.
        /// </summary>
        public void showSharePointV2(BVMAP_PointParam ptParam)
        {
            if (m_mapReviewPanel.Count == 0 || !BVMapAdapter.ValidLatLngValue(ptParam.stPoint.dLat) || m_mapReviewPanel.Count < 2)
            {
                return;
            }

            MapReviewer.MapDisplayPanel tmpMapPanel = (MapReviewer.MapDisplayPanel)m_mapReviewPanel[1];

            if (m_sharePointV2 == IntPtr.Zero)
            {
                BVMAP_PointInfo info = new BVMAP_PointInfo();
                info.iSize = Marshal.SizeOf<BVMAP_PointInfo>(info);
                info.pMap = tmpMapPanel.handle;
                info.sID = "BVMap_SharePointV2";
                info.szPicture.iAnchorX = info.szPicture.iAnchorY = 0;
                info.szPicture.iHeight = info.szPicture.iWidth = 48;
                info.szPicture.sPicture = GlobalLocalData.AppLocation + "\\data\\mapIcon\\PuGPS.png";

                BVMAP_PointParam tmpParam = ptParam;
                tmpParam.stPoint = ptParam.stPoint;

                if (!BVSDKAdapter.SUCCEEDED(BVMapAdapter.ManagedLayer_BVMapAddPoint(m_globalParam.bvMapHandle, ref m_sharePointV2,
                    ref info, ref tmpParam, 1)))
                {
                    Event.EventRecord message = new Event.EventRecord("添加位置失败");
                    m_globalParam.cuToInterface.showMessageBox(message, CuToInterface.SHOW_MSG_TYPE.SHOW);
                    return;
                }
            }

            // A state value of 0 here, where hideSharePoint passes 1, for the same marker control
            // call.
            BVMapAdapter.ManagedLayer_BVMapControlPoint(m_globalParam.bvMapHandle, m_sharePointV2, 0);
            IntPtr ptSetting = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMAP_PointParam)));
            BVMapAdapter.ManagedLayer_BVMapGetPointParam(m_globalParam.bvMapHandle, m_sharePointV2, ptSetting);
            BVMAP_PointParam param = (BVMAP_PointParam)Marshal.PtrToStructure(ptSetting, typeof(BVMAP_PointParam));

            param.stPoint = ptParam.stPoint;
            param.dDirection = ptParam.dDirection;
            param.dHeight = ptParam.dHeight;
            param.dSpeed = ptParam.dSpeed;
            BVMapAdapter.ManagedLayer_BVMapUpdatePoint(m_globalParam.bvMapHandle, m_sharePointV2, ref param);
            //会议室成员位置移动
            if (!BVSDKAdapter.SUCCEEDED(BVMapAdapter.BVMapUpdate_Adapter(m_globalParam.bvMapHandle, tmpMapPanel.handle, ref param.stPoint)))
            {
                Event.EventRecord message = new Event.EventRecord("Conference:更改位置中心失败");
                m_globalParam.cuToInterface.showMessageBox(message, CuToInterface.SHOW_MSG_TYPE.SHOW);
                return;
            }

            Marshal.FreeHGlobal(ptSetting);
        }

        //会议主机， 更改地图位置
        public void showSharePointV2(BVMAP_PointParam ptParam, IntPtr handle)
        {
            if (m_mapReviewPanel.Count == 0 || !BVMapAdapter.ValidLatLngValue(ptParam.stPoint.dLat))
            {
                return;
            }

            BVMAP_PointInfo info = new BVMAP_PointInfo();
            info.iSize = Marshal.SizeOf<BVMAP_PointInfo>(info);
            info.pMap = handle;
            info.sID = "BVMap_SharePointV2_temp";
            info.szPicture.iAnchorX = info.szPicture.iAnchorY = 0;
            info.szPicture.iHeight = info.szPicture.iWidth = 48;
            info.szPicture.sPicture = GlobalLocalData.AppLocation + "\\data\\mapIcon\\PuGPS.png";

            BVMAP_PointParam tmpParam = ptParam;
            tmpParam.stPoint = ptParam.stPoint;

            if (!BVSDKAdapter.SUCCEEDED(BVMapAdapter.ManagedLayer_BVMapAddPoint(m_globalParam.bvMapHandle, ref m_sharePointV2_temp, ref info, ref tmpParam, 1)))
            {
                Event.EventRecord message = new Event.EventRecord("添加位置失败");
                m_globalParam.cuToInterface.showMessageBox(message, CuToInterface.SHOW_MSG_TYPE.SHOW);
                return;
            }

            if (!BVSDKAdapter.SUCCEEDED(BVMapAdapter.BVMapUpdate_Adapter(m_globalParam.bvMapHandle, handle, ref tmpParam.stPoint)))
            {
                Event.EventRecord message = new Event.EventRecord("Conference:更改位置中心失败");
                m_globalParam.cuToInterface.showMessageBox(message, CuToInterface.SHOW_MSG_TYPE.SHOW);
                return;
            }
        }

        //会议主机， 更改地图位置
        public void showSharePoint(BVMAP_PointParam ptParam)
        {
            if (m_mapReviewPanel.Count == 0 || !BVMapAdapter.ValidLatLngValue(ptParam.stPoint.dLat))
            {
                return;
            }

            MapReviewer.MapDisplayPanel tmpMapPanel = (MapReviewer.MapDisplayPanel)m_mapReviewPanel[0];

            if (m_sharePoint == IntPtr.Zero)
            {
                BVMAP_PointInfo info = new BVMAP_PointInfo();
                info.iSize = Marshal.SizeOf<BVMAP_PointInfo>(info);
                info.pMap = tmpMapPanel.handle;
                info.sID = "BVMap_SharePoint";
                info.szPicture.iAnchorX = info.szPicture.iAnchorY = 0;
                info.szPicture.iHeight = info.szPicture.iWidth = 48;
                info.szPicture.sPicture = GlobalLocalData.AppLocation + "\\data\\mapIcon\\PuGPS.png";

                BVMAP_PointParam tmpParam = ptParam;
                tmpParam.stPoint = m_currentMousePoint;

                if (!BVSDKAdapter.SUCCEEDED(BVMapAdapter.ManagedLayer_BVMapAddPoint(m_globalParam.bvMapHandle, ref m_sharePoint,
                    ref info, ref tmpParam, 1)))
                {
                    Event.EventRecord message = new Event.EventRecord("添加位置失败");
                    m_globalParam.cuToInterface.showMessageBox(message, CuToInterface.SHOW_MSG_TYPE.SHOW);
                    return;
                }
            }

            BVMapAdapter.ManagedLayer_BVMapControlPoint(m_globalParam.bvMapHandle, m_sharePoint, 0);
            IntPtr ptSetting = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMAP_PointParam)));
            BVMapAdapter.ManagedLayer_BVMapGetPointParam(m_globalParam.bvMapHandle, m_sharePoint, ptSetting);
            BVMAP_PointParam param = (BVMAP_PointParam)Marshal.PtrToStructure(ptSetting, typeof(BVMAP_PointParam));

            param.stPoint = ptParam.stPoint;
            param.dDirection = ptParam.dDirection;
            param.dHeight = ptParam.dHeight;
            param.dSpeed = ptParam.dSpeed;
            BVMapAdapter.ManagedLayer_BVMapUpdatePoint(m_globalParam.bvMapHandle, m_sharePoint, ref param);

            Marshal.FreeHGlobal(ptSetting);
        }

        /// <summary>
        /// Passes the marker's current handle, which is Zero before showSharePoint first creates it
        /// or after a disconnect.
        /// </summary>
        public void hideSharePoint()
        {
            BVMapAdapter.ManagedLayer_BVMapControlPoint(m_globalParam.bvMapHandle, m_sharePoint, 1);
        }

        /// <summary>
        /// Bounds are exclusive. Example: latitude 90 or longitude -180 is rejected, while 89.9 and
        /// 179.9 pass. The -200 placeholder used in ShowInstantGpsPu always fails.
        /// </summary>
        public bool validPoint(BVMAP_Point point)
        {
            if (point.dLat <= -90 || point.dLat >= 90 ||
                point.dLng <= -180 || point.dLng >= 180)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Clears all lines on the main map only. The m_trackLines entries are kept, unlike in
        /// clearLine and onSessionDisconnect.
        /// </summary>
        public void clearAllLines()
        {
            if (m_mapReviewPanel.Count == 0)
            {
                return;
            }

            MapReviewer.MapDisplayPanel tmpMapPanel = (MapReviewer.MapDisplayPanel)m_mapReviewPanel[0];
            BVMapAdapter.ManagedLayer_BVMapClearAllLines(m_globalParam.bvMapHandle, tmpMapPanel.handle);
        }

        //依次获得下一个颜色，在[1,16]中循环
        private int lineColor = 1;
        /// <summary>
        /// Returns the current color, then advances it, so consecutive track lines get different
        /// colors until the cycle wraps from LEMON_CHIFFON back to NAVY.
        /// </summary>
        private int getLineColor()
        {
            int result = lineColor;

            lineColor++;

            if (lineColor > (int)BVMAP_Line_Color.BVMAP_LINE_COLOR_LEMON_CHIFFON) //最多16种
            {
                lineColor = (int)BVMAP_Line_Color.BVMAP_LINE_COLOR_NAVY;
            }
            return result;
        }

        /// <summary>
        /// Returns the first track line whose PU id matches case-insensitively. The string overload
        /// is private and is used by the flicker methods.
        /// </summary>
        public MapReviewer.Line findTrackLine(CuSession.Pu pu)
        {
            foreach (MapReviewer.Line line in m_trackLines)
            {
                if (pu.id.Equals(line.puId, StringComparison.CurrentCultureIgnoreCase))
                {
                    return line;
                }
            }
            return null;
        }

        private MapReviewer.Line findTrackLine(string puID)
        {
            foreach (MapReviewer.Line line in m_trackLines)
            {
                if (puID.Equals(line.puId, StringComparison.CurrentCultureIgnoreCase))
                {
                    return line;
                }
            }
            return null;
        }

        public int getLineCount()
        {
            return m_trackLines.Count;
        }

        //为当前线段添加路径点, point是经纬度坐标
        public void createLine(CuSession.Pu pu, BVMAP_Point point)
        {
            if (m_mapReviewPanel.Count == 0)
            {
                return;
            }

            MapReviewer.MapDisplayPanel tmpMapPanel = (MapReviewer.MapDisplayPanel)m_mapReviewPanel[0];
            IntPtr lineHandle = IntPtr.Zero;

            BVMAP_LineInfo info = new BVMAP_LineInfo();
            info.iSize = Marshal.SizeOf(typeof(BVMAP_LineInfo));
            info.sID = pu.id;
            info.pMap = tmpMapPanel.handle;

            //默认Line Style值为-1，导致线路不显示，更改默认Line Style劝导代码中。
            info.szLine.iSize = Marshal.SizeOf(typeof(BVMAP_LineOptions));
            info.szLine.fOpacity = 1F;
            info.szLine.iColor = getLineColor();
            info.szLine.iStyle = (int)BVMAP_Line_Style.BVMAP_LINE_STYPE_SOLID;
            info.iMaxPointCount = MAX_LINE_POINT_COUNT;

            //LineInfo内存
            IntPtr ptSetting = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMAP_LineInfo)));
            Marshal.StructureToPtr(info, ptSetting, true);

            BVMAP_LineParam param = new BVMAP_LineParam();
            param.iSize = Marshal.SizeOf(typeof(BVMAP_LineParam));
            param.bShowInfo = param.bCleanOldPoints = 0;
            param.iPoint = 1;

            //point 专门分配
            param.pPoint = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMAP_Point)));
            Marshal.StructureToPtr(point, param.pPoint, true);

            //LineParam 内存操作
            IntPtr ptSettingParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMAP_LineParam)));
            Marshal.StructureToPtr(param, ptSettingParam, true);

            if (BVSDKAdapter.SUCCEEDED(BVMapAdapter.ManagedLayer_BVMapCreateLine(m_globalParam.bvMapHandle, ref lineHandle,
                ptSetting, ptSettingParam)))
            {
                MapReviewer.Line newLine = new MapReviewer.Line(pu.id, lineHandle);
                m_trackLines.Add(newLine);
            }

            Marshal.FreeHGlobal(param.pPoint);
            Marshal.FreeHGlobal(ptSettingParam);
            Marshal.FreeHGlobal(ptSetting);
        }

        /// <summary>
        /// Creates a line from only the first point, then pushes the whole list through
        /// UpdateCustomMapLine. That update's first batch clears old points, so the single starting
        /// point is replaced. The create result is returned, not the update result. A missing panel
        /// or an empty list returns -65535 without a native call.
        /// </summary>
        private int mCreateLine(IntPtr mapHandle, ref IntPtr lineHandle, string lineID, string lineName, string lineDesc,
                                          BVMAP_LineOptions lineOption, List<BVMAP_Point> pointList)
        {
            if (m_mapReviewPanel == null || m_mapReviewPanel.Count == 0 || m_mapReviewPanel[0] == null ||
                pointList == null || pointList.Count == 0)
            {
                return -65535;
            }

            MapReviewer.MapDisplayPanel tmpMapPanel = (MapReviewer.MapDisplayPanel)m_mapReviewPanel[0];
           
            BVMAP_LineInfo info = new BVMAP_LineInfo();
            info.iSize = Marshal.SizeOf(typeof(BVMAP_LineInfo));
            info.sID = lineID;
            info.sName = lineName;
            info.pMap = mapHandle;

            info.szLine.iSize = Marshal.SizeOf(typeof(BVMAP_LineOptions));
            info.szLine.fOpacity = lineOption.fOpacity;
            info.szLine.iColor = lineOption.iColor;
            info.szLine.iStyle = lineOption.iStyle;
            info.szLine.iWeight = lineOption.iWeight;

            info.iMaxPointCount = MAX_LINE_POINT_COUNT;

            //LineInfo内存
            IntPtr ptSetting = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMAP_LineInfo)));
            Marshal.StructureToPtr(info, ptSetting, false);

            BVMAP_LineParam param = new BVMAP_LineParam();
            param.iSize = Marshal.SizeOf(typeof(BVMAP_LineParam));
            param.bShowInfo = param.bCleanOldPoints = 0;
            param.sDescription = lineDesc;
            param.iPoint = 1;

            //point 专门分配
            param.pPoint = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMAP_Point)));
            Marshal.StructureToPtr(pointList[0], param.pPoint, false);

            //LineParam 内存操作
            IntPtr ptSettingParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMAP_LineParam)));
            Marshal.StructureToPtr(param, ptSettingParam, false);

            int nRet = BVMapAdapter.ManagedLayer_BVMapCreateLine(mapHandle, ref lineHandle, ptSetting, ptSettingParam);

            if (BVMapAdapter.Success(nRet))
            {
                //创建之后 再更新点
                UpdateCustomMapLine(mapHandle, lineHandle, pointList);
            }

            Marshal.FreeHGlobal(ptSetting);
            Marshal.FreeHGlobal(param.pPoint);
            Marshal.FreeHGlobal(ptSettingParam);
            BVSDKAdapter.SUCCEEDED(nRet);

            return nRet;
        }

        /// <summary>
        /// Turns line editing on (1) or off (0) for the given line.
        /// </summary>
        public int UpdateCustomMapLine(IntPtr mapHandle, IntPtr lineHandle, bool isEditAble)
        {
            return BVMapAdapter.ManagedLayer_BVMapControlLineEnableEdit(mapHandle, lineHandle, isEditAble == true ? 1 : 0);
        }

        /// <summary>
        /// Updates the line description, then its style options and name. The name is copied as
        /// UTF-8 into an unmanaged buffer with a terminating zero byte and freed after the call.
        /// The returned code comes from the last native call that ran.
        /// </summary>
        public int UpdateCustomMapLine(IntPtr mapHandle, IntPtr lineHandle, string lineName, string lineDesc,
                                         BVMAP_LineOptions lineOption)
        {
            int nRet = 0;

            //param
            BVMAP_LineParam param = new BVMAP_LineParam();
            param.iPoint = 0;
            nRet = BVMapAdapter.ManagedLayer_BVMapGetLineParam(mapHandle, lineHandle, ref param);
            if (BVMapAdapter.Success(nRet))
            {
                param.bCleanOldPoints = 1;
                param.sDescription = lineDesc;
                nRet = BVMapAdapter.ManagedLayer_BVMapUpdateLineParam(mapHandle, lineHandle, ref param);

                BVMapAdapter.Success(nRet);
            }

            //Control Param
            BVMAP_LineControlParam ctrParam = new BVMAP_LineControlParam();

            nRet = BVMapAdapter.ManagedLayer_BVMapGetLineCtrlParam(mapHandle, lineHandle, ref ctrParam);
            if (BVMapAdapter.Success(nRet))
            {
                BVMAP_LineOptions pLine = (BVMAP_LineOptions)Marshal.PtrToStructure(ctrParam.pLine, typeof(BVMAP_LineOptions));
                pLine.fOpacity = lineOption.fOpacity;
                pLine.iColor = lineOption.iColor;
                pLine.iStyle = lineOption.iStyle;
                pLine.iWeight = lineOption.iWeight;
                Marshal.StructureToPtr(lineOption, ctrParam.pLine, false);

                byte[] name = Encoding.UTF8.GetBytes(lineName);

                ctrParam.spName = Marshal.AllocHGlobal((name.Length + 2) * Marshal.SizeOf(typeof(byte)));
                Marshal.Copy(name, 0, ctrParam.spName, name.Length);
                Marshal.WriteByte(ctrParam.spName, name.Length, (byte)0);

                nRet = BVMapAdapter.ManagedLayer_BVMapUpdateLineCtrlParam(mapHandle, lineHandle, ref ctrParam);

                Marshal.FreeHGlobal(ctrParam.spName);
                BVMapAdapter.Success(nRet);
            }
            return nRet;
        }

        //只更新点信息
        protected int mUdpdateCustomMapLine(IntPtr mapHandle, IntPtr lineHandle, List<BVMAP_Point> pointList, bool isClearOldPoint)
        {
            int nRet = 0;

            //param
            BVMAP_LineParam param = new BVMAP_LineParam();

            //点数
            param.iPoint = 1;
            nRet = BVMapAdapter.ManagedLayer_BVMapGetLineParam(mapHandle, lineHandle, ref param);
            if (BVMapAdapter.Success(nRet))
            {
                param.iPoint = pointList.Count;
                IntPtr p = param.pPoint = Marshal.AllocHGlobal(param.iPoint * Marshal.SizeOf(typeof(BVMAP_Point)));

                var itrPointEndCount = param.iPoint;
                for (int cntPoint = 0; cntPoint < itrPointEndCount; ++cntPoint)
                {
                    Marshal.StructureToPtr(pointList[cntPoint], p, false);
                    p = p + Marshal.SizeOf(typeof(BVMAP_Point));
                }

                param.bCleanOldPoints = (isClearOldPoint == true) ? 1 : 0;
                nRet = BVMapAdapter.ManagedLayer_BVMapUpdateLineParam(mapHandle, lineHandle, ref param);

                Marshal.FreeHGlobal(param.pPoint);
                BVMapAdapter.Success(nRet);
            }
            return nRet;
        }

        //为当前线段添加路径点, point是经纬度坐标
        public int UpdateCustomMapLine(IntPtr mapHandle, IntPtr lineHandle, List<BVMAP_Point> pointList)
        {
            // Points are sent in batches of 30. The remainder goes first and clears old points,
            // and each full batch of 30 is appended after it; with no remainder, the first full
            // batch clears old points instead. For example, 65 points give one call
            // with the first 5 (clearing), then calls with points 5–34 and 35–64. Only the last
            // call's return value is reported.
            int pointCount = pointList.Count;
            // An empty list makes no native call and returns 0.
            int segmentCount = pointCount / 30;
            int remainCount = pointCount % 30;
            int nRet = 0;

            List<BVMAP_Point> tmpList = null;

            if (remainCount > 0)
            {
                tmpList = pointList.GetRange(0, remainCount);

                nRet = mUdpdateCustomMapLine(mapHandle, lineHandle, tmpList, true);
            }

            for (int i = 0; i < segmentCount; i++)
            {
                tmpList = pointList.GetRange(remainCount + i * 30, 30);

                nRet = mUdpdateCustomMapLine(mapHandle, lineHandle, tmpList, remainCount == 0 && i == 0);
            }

            return nRet;
        }

        //添加线
        public int CreateLine(IntPtr mapHandle, ref IntPtr lineHandle, string lineId, string lineName, string lineDesc,
                               BVMAP_LineOptions lineOption, List<BVMAP_Point> pointList)
        {
            MapObjectParent parent = MapObjectParent.MAP_OBJECT_PARENT_PLAY_RECORD;

            if (m_mapReviewPanel != null && m_mapReviewPanel.Count > 0 && m_mapReviewPanel[0] != null)
            {
                MapReviewer.MapDisplayPanel tmpMapPanel = (MapReviewer.MapDisplayPanel)m_mapReviewPanel[0];

                if (mapHandle == IntPtr.Zero ||
                    mapHandle == tmpMapPanel.handle)
                {
                    mapHandle = tmpMapPanel.handle;

                    parent = MapObjectParent.MAP_OBJECT_PARENT_MONITOR;
                }
            }

            int nRet = mCreateLine(mapHandle, ref lineHandle, lineId, lineName, lineDesc, lineOption, pointList);

            if (BVSDKAdapter.SUCCEEDED(nRet))
            {
                CustomMapMarkLine pl = new CustomMapMarkLine(lineHandle, parent, lineId);
                pl.PointList = pointList;
                pl.Option = lineOption;
                pl.Name = lineName;
                pl.Desc = lineDesc;

                m_globalParam.localData.mapCustomMarkLine.AddMark(pl);
            }
            return nRet;
        }

        //添加线
        public int CreateLine(IntPtr mapHandle, ref IntPtr lineHandle, string lineId, string lineName, string lineDesc,
                               BVMAP_LineOptions lineOption, List<CustomMapMarkPoint> markPointList)
        {
            MapObjectParent parent = MapObjectParent.MAP_OBJECT_PARENT_PLAY_RECORD;

            if (m_mapReviewPanel != null && m_mapReviewPanel.Count > 0 && m_mapReviewPanel[0] != null)
            {
                MapReviewer.MapDisplayPanel tmpMapPanel = (MapReviewer.MapDisplayPanel)m_mapReviewPanel[0];

                if (mapHandle == IntPtr.Zero ||
                    mapHandle == tmpMapPanel.handle)
                {
                    mapHandle = tmpMapPanel.handle;

                    parent = MapObjectParent.MAP_OBJECT_PARENT_MONITOR;
                }
            }

            List<BVMAP_Point> pointList = new List<BVMAP_Point>();
            foreach (CustomMapMarkPoint cmmPoint in markPointList)
            {
                pointList.Add(cmmPoint.Pos);
            }

            int nRet = mCreateLine(mapHandle, ref lineHandle, lineId, lineName, lineDesc, lineOption, pointList);

            if (BVSDKAdapter.SUCCEEDED(nRet))
            {
                CustomMapMarkPointLine pl = new CustomMapMarkPointLine(lineHandle, parent, lineId);

                //点也拷贝添加
                foreach (CustomMapMarkPoint point in markPointList)
                {
                    pl.Add(point);
                }

                pl.Option = lineOption;
                pl.Name = lineName;
                pl.Desc = lineDesc;

                m_globalParam.localData.mapCustomMarkPointLine.AddMark(pl);
            }
            return nRet;
        }

        /// <summary>
        /// Appends one mark point to a recorded line without clearing its points. The local record
        /// grows only when the native update succeeds. Returns -65535 if the line is unknown, has
        /// no points, or markPoint equals (==) its last point.
        /// </summary>
        public int UpdateCustomMapLine(IntPtr mapHandle, IntPtr lineHandle, CustomMapMarkPoint markPoint)
        {
            CustomMapMarkPointLine cmmLine = m_globalParam.localData.mapCustomMarkPointLine.GetMark(lineHandle);
            if (cmmLine != null && cmmLine.PointList.Count >= 1)
            {
                CustomMapMarkPoint cmmPoint = cmmLine.PointList[cmmLine.PointList.Count - 1];

                if (cmmPoint == markPoint)
                {
                    return -65535;
                }

                List<BVMAP_Point> newPointList = new List<BVMAP_Point>();

                newPointList.Add(markPoint.Pos);

                int nRetLine = mUdpdateCustomMapLine(mapHandle, lineHandle, newPointList, false);

                if (BVMapAdapter.Success(nRetLine))
                {
                    cmmLine.Add(markPoint);
                }
                return nRetLine;
            }
            return -65535;
        }

        /// <summary>
        /// Replaces all the line's points with the positions of the given mark points, using the
        /// batched update.
        /// </summary>
        public int UpdateCustomMapLine(IntPtr mapHandle, IntPtr lineHandle, CustomMapMarkPointLine markPointLine)
        {
            List<BVMAP_Point> pointList = new List<BVMAP_Point>();

            foreach (CustomMapMarkPoint cmmPoint in markPointLine.PointList)
            {
                pointList.Add(cmmPoint.Pos);
            }


            int nRtLine = UpdateCustomMapLine(mapHandle, lineHandle, pointList);
            BVMapAdapter.Success(nRtLine);

            return nRtLine;
        }

        //createfence
        public bool CreateLine(string regionName, string lineDescription, GARNEMEX_Path_Info pathInfo, out IntPtr regionHandle)
        {
            regionHandle = IntPtr.Zero;


            IntPtr info = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMAP_LineInfo)));
            IntPtr param;

            BVMAP_LineInfo info1 = new BVMAP_LineInfo();
            info1.iSize = Marshal.SizeOf(typeof(BVMAP_LineInfo));
            info1.sID = pathInfo.szBase.szID;
            info1.sName = regionName + "-" + pathInfo.szBase.szPathName;
            info1.pMap = ((MapDisplayPanel)m_mapReviewPanel[0]).handle;

            //默认Line Style值为-1，导致线路不显示，更改默认Line Style劝导代码中。
            info1.szLine.iSize = Marshal.SizeOf(typeof(BVMAP_LineOptions));
            info1.szLine.fOpacity = 1F;
            info1.szLine.iColor = (int)BVMAP_Line_Color.BVMAP_LINE_COLOR_NAVY;
            info1.szLine.iStyle = (int)BVMAP_Line_Style.BVMAP_LINE_STYPE_SOLID;
            info1.iMaxPointCount = MAX_LINE_POINT_COUNT;

            Marshal.StructureToPtr(info1, info, true);

            param = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMAP_LineParam)));
            BVMAP_LineParam param1 = new BVMAP_LineParam();
            param1.iSize = Marshal.SizeOf(typeof(BVMAP_LineParam));
            param1.bShowInfo = param1.bCleanOldPoints = 0;
            param1.sDescription = @"@"+lineDescription;	// mark this geo fence description is "@..."
            param1.iPoint = pathInfo.CoordPointList.Count;
            param1.pPoint = Marshal.AllocHGlobal(param1.iPoint * Marshal.SizeOf(typeof(BVMAP_Point)));
            IntPtr p = param1.pPoint;
            for (int i = 0; i < pathInfo.CoordPointList.Count; ++i)
            {
                GARNEMEX_Path_Coord bvCoord = pathInfo.CoordPointList[i];
                BVMAP_Point l;

                l.dLat = bvCoord.iLatitude / 10000000.0;
                l.dLng = bvCoord.iLongitude / 10000000.0;

                Marshal.StructureToPtr(l, p, true);
                p = p + Marshal.SizeOf(typeof(BVMAP_Point));
            }
            Marshal.StructureToPtr(param1, param, true);

            regionHandle = IntPtr.Zero;
            BVMapAdapter.ManagedLayer_BVMapCreateLine(m_globalParam.bvMapHandle, ref regionHandle, info, param);

            Marshal.FreeHGlobal(info);
            Marshal.FreeHGlobal(param1.pPoint);
            Marshal.FreeHGlobal(param);
            return true;
        }

        //添加自定义的图像
        public void UpdateCustomMark(IntPtr mapHandle)
        {
            foreach (CustomMapMarkPoint point in m_globalParam.localData.mapCustomMarkPoint.PointList)
            {
                if (!BVSDKAdapter.SUCCEEDED(m_globalParam.mapReviewer.AddCustomMapPoint(mapHandle, point.Id, point.Name, point.Pos, point.Icon)))
                {
                    foreach (MapObjectMatchData match in point.RefList)
                    {
                        if (match.Parent == MapObjectParent.MAP_OBJECT_PARENT_PLAY_RECORD)
                        {
                            m_globalParam.mapReviewer.UpdateCustomMapPoint(mapHandle, match.hand, point.Pos, point.Name, point.Icon);
                        }
                    }
                }
            }


            foreach (CustomMapMarkLine line in m_globalParam.localData.mapCustomMarkLine.LineList)
            {
                IntPtr nw = IntPtr.Zero;
                if (!BVSDKAdapter.SUCCEEDED(m_globalParam.mapReviewer.CreateLine(mapHandle, ref nw, line.Id, line.Name, line.Desc, line.Option, line.PointList))) // 更新失败
                {
                    foreach (MapObjectMatchData match in line.RefList)
                    {
                        if (match.Parent == MapObjectParent.MAP_OBJECT_PARENT_PLAY_RECORD)
                        {
                            m_globalParam.mapReviewer.UpdateCustomMapLine(mapHandle, match.hand, line.Name, line.Desc, line.Option);
                            m_globalParam.mapReviewer.UpdateCustomMapLine(mapHandle, match.hand, line.PointList);
                        }
                    }
                }
            }


            foreach (CustomMapMarkPointLine line in m_globalParam.localData.mapCustomMarkPointLine.LineList)
            {
                IntPtr nw = IntPtr.Zero;
                if (!BVSDKAdapter.SUCCEEDED(m_globalParam.mapReviewer.CreateLine(mapHandle, ref nw, line.Id, line.Name, line.Desc, line.Option, line.PointList))) // 更新失败
                {
                    foreach (MapObjectMatchData match in line.RefList)
                    {
                        if (match.Parent == MapObjectParent.MAP_OBJECT_PARENT_PLAY_RECORD)
                        {
                            m_globalParam.mapReviewer.UpdateCustomMapLine(mapHandle, match.hand, line.Name, line.Desc, line.Option);
                            m_globalParam.mapReviewer.UpdateCustomMapLine(mapHandle, match.hand, line);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when the outline was not created or has no coordinates. Otherwise it sends
        /// the first coordinate again as a one-point update with bCleanOldPoints 0, under the same
        /// "@" description.
        /// </summary>
        public bool CreateFence(string regionName, string fenceDescription, GARNEMEX_Path_Info regionInfo, out IntPtr regionHandle)
        {
            CreateLine(regionName, fenceDescription, regionInfo, out regionHandle);

            if (regionHandle == IntPtr.Zero)
            {
                return false;
            }

            if (regionInfo.CoordPointList == null || regionInfo.CoordPointList.Count == 0)
            {
                return false;
            }
            BVMAP_Point b1;
            // The coordinates use the same 10,000,000 scale as CreateLine, but are converted
            // through float here.
            b1.dLat = ((float)regionInfo.CoordPointList[0].iLatitude) / 10000000;
            b1.dLng = ((float)regionInfo.CoordPointList[0].iLongitude) / 10000000;

            IntPtr b = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMAP_LineParam)));
            BVMAP_LineParam param1 = new BVMAP_LineParam();
            param1.iSize = Marshal.SizeOf(typeof(BVMAP_LineParam));
            param1.bShowInfo = param1.bCleanOldPoints = 0;
            param1.sDescription = @"@" + fenceDescription;	// mark this geo fence description is "@..."
            param1.iPoint = 1;
            param1.pPoint = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMAP_Point)));

            Marshal.StructureToPtr(b1, param1.pPoint, true);
            Marshal.StructureToPtr(param1, b, true);
            BVMapAdapter.ManagedLayer_BVMapUpdateLine(m_globalParam.bvMapHandle, regionHandle, b);

            Marshal.FreeHGlobal(param1.pPoint);
            Marshal.FreeHGlobal(b);


            return true;
        }

        /// <summary>
        /// Appends one point to a PU's track. It does nothing when no tracks exist or the line
        /// belongs to another PU. If the library reports NOT_SUPPORT, the PU's track is deleted,
        /// recreated starting at this point, and the update is sent again.
        /// </summary>
        public void addPt2Line(MapReviewer.Line line, CuSession.Pu pu, BVMAP_Point point)
        {
            if (m_trackLines.Count == 0)
            {
                return;
            }

            if (!pu.id.Equals(line.puId, StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }

            IntPtr ptLine = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMAP_LineParam)));
            BVMAP_LineParam param = new BVMAP_LineParam();
            param.iSize = Marshal.SizeOf(typeof(BVMAP_LineParam));
            param.bShowInfo = param.bCleanOldPoints = 0;
            param.iPoint = 1;
            param.pPoint = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMAP_Point)));

            Marshal.StructureToPtr(point, param.pPoint, true);
            Marshal.StructureToPtr(param, ptLine, true);
            if ((int)BVMapAdapter.BVMAP_ERROR_CODE.BVMAP_ERROR_NOT_SUPPORT == BVMapAdapter.ManagedLayer_BVMapUpdateLine(m_globalParam.bvMapHandle, line.handle, ptLine))
            {
                deleteLine(pu);
                createLine(pu, point);
                BVMapAdapter.ManagedLayer_BVMapUpdateLine(m_globalParam.bvMapHandle, line.handle, ptLine);
            }

            Marshal.FreeHGlobal(param.pPoint);
            Marshal.FreeHGlobal(ptLine);
        }

        /// <summary>
        /// Deletes the PU's track line from the map and from m_trackLines. A PU without a track is
        /// ignored.
        /// </summary>
        public void deleteLine(CuSession.Pu pu)
        {
            MapReviewer.Line line = findTrackLine(pu);
            if (line != null)
            {
                BVMapAdapter.ManagedLayer_BVMapDeleteLine(m_globalParam.bvMapHandle, line.handle);
                m_trackLines.Remove(line);
            }
        }

        /// <summary>
        /// Deletes every track line from the map, skipping entries that are not Line objects, then
        /// empties the list.
        /// </summary>
        public void clearLine()
        {
            foreach (object l in m_trackLines)
            {
                MapReviewer.Line line = l as MapReviewer.Line;
                if (line != null)
                {
                    BVMapAdapter.ManagedLayer_BVMapDeleteLine(m_globalParam.bvMapHandle, line.handle);
                } 
            }
            m_trackLines.Clear();
        }

        public int DeleteMapLine(IntPtr mapHandle, IntPtr lineHandle)
        {
            return BVMapAdapter.ManagedLayer_BVMapDeleteLine(mapHandle, lineHandle);
        }

        public ArrayList InstantGpsPuList
        {
            get { return m_puListForShowInstantGps; }
        }

        private delegate void OnDelegate();
        private delegate void OnLineRClick(IntPtr lineHandle, BVMAP_Point postion);
        private delegate void OnMapInitFinshed(IntPtr mapHandle);
        private delegate void OnPointDrag(IntPtr pointHandle, BVMAP_Point pointPos);
        private delegate void OnPointLClick(IntPtr pointHandle, BVMAP_Point point);
        private delegate void OnPointRClick(IntPtr pointHandle, BVMAP_Point pointPos);

        /// <summary>
        /// A PU selected to show its live position, plus the coordinate to display.
        /// </summary>
        public class ShowInstantGpsPu
        {
            private CuSession.Pu m_pu;

            /// <summary>
            /// Setting the PU also copies its current position into point, so the coordinate always
            /// starts from the PU's last known fix.
            /// </summary>
            public CuSession.Pu pu
            {
                set
                {
                    m_pu = value;
                    point = m_pu.position; //填充尾经纬度
                }
                get { return m_pu; }
            }
            public BVMAP_Point point; //经纬度

            public ShowInstantGpsPu()
            {
                // Both coordinates start at -200, which is outside the range validPoint accepts.
                point.dLat = point.dLng = -200; //避免0,0坐标点
            }
        }

        //增加显示设备定位 方法 与删除
        public ShowInstantGpsPu addShowGpsPu(CuSession.Pu pu)
        {
            MapReviewer.ShowInstantGpsPu showInstantGpsPu = findInstantGpsPu(pu);
            if (showInstantGpsPu == null)
            {
                showInstantGpsPu = new ShowInstantGpsPu();
                showInstantGpsPu.pu = pu;
                m_puListForShowInstantGps.Add(showInstantGpsPu);
            }
            return showInstantGpsPu;
        }

        /// <summary>
        /// The loop stops right after Remove. Continuing to enumerate an ArrayList after it has
        /// been changed would throw InvalidOperationException.
        /// </summary>
        public void removeGpsPu(CuSession.Pu pu)
        {
            foreach (MapReviewer.ShowInstantGpsPu insPu in m_puListForShowInstantGps)
            {
                if (pu.id.Equals(insPu.pu.id, StringComparison.CurrentCultureIgnoreCase))
                {
                    m_puListForShowInstantGps.Remove(insPu);
                    break;
                }
            }
        }

        public MapReviewer.ShowInstantGpsPu findInstantGpsPu(CuSession.Pu pu)
        {
            foreach (MapReviewer.ShowInstantGpsPu insPu in m_puListForShowInstantGps)
            {
                if (pu.id.Equals(insPu.pu.id, StringComparison.CurrentCultureIgnoreCase))
                    return insPu;
            }
            return null;
        }

        /// <summary>
        /// Starts flicker (state 1) on the PU's marker, with the description as UTF-8 bytes, and on
        /// its track line if it has one. Both isFlicker flags are set. Does nothing if the PU has
        /// no marker.
        /// </summary>
        public void PuFlicker(string puID, string flickerDesc)
        {
            MapReviewer.PuPosPoint puPoint = getPuPosPoint(puID);

            if (puPoint == null)
            {
                return;
            }

            byte[] arrayDesc = Encoding.UTF8.GetBytes(flickerDesc);

            BVMapAdapter.ManagedLayer_BVMapControlPoint_Flicker(m_globalParam.bvMapHandle, puPoint.hPoint, 1, 1000, arrayDesc);
            puPoint.isFlicker = true;
            MapReviewer.Line puLine = m_globalParam.mapReviewer.findTrackLine(puID);
            if (puLine != null)
            {
                BVMapAdapter.ManagedLayer_BVMapControlLineFlicker(m_globalParam.bvMapHandle, puLine.handle, 1, 2600, null);
                puLine.isFlicker = true;
            }
        }

        /// <summary>
        /// Stops flicker (state 0) on the PU's marker and track line and clears both flags. Does
        /// nothing if the PU has no marker.
        /// </summary>
        public void RelievePuFlicker(string puID)
        {
            MapReviewer.PuPosPoint puPoint = getPuPosPoint(puID);

            if (puPoint == null)
            {
                return;
            }

            BVMapAdapter.ManagedLayer_BVMapControlPoint_Flicker(m_globalParam.bvMapHandle, puPoint.hPoint, 0, 1000, null);
            puPoint.isFlicker = false;
            MapReviewer.Line puLine = m_globalParam.mapReviewer.findTrackLine(puID);
            if (puLine != null)
            {
                BVMapAdapter.ManagedLayer_BVMapControlLineFlicker(m_globalParam.bvMapHandle, puLine.handle, 0, 0, null);
                puLine.isFlicker = false;
            }
        }

        /// <summary>
        /// 删除某个未进线的PU采集的线路
        /// </summary>
        /// <param name="szPuNames">目前处于登录状态下的Pu的名称</param>
        public void deleteAOfflineGPS_PU_Line(string[] szPuNames)
        {
            ///判断m_trackLines其中有没有PU不是我们登录许可范围内的线
            bool isFind;
            string deleLineOfPuid = null;
            // Finds the first track line whose PU id is not in szPuNames, compared
            // case-insensitively. Only that one line is deleted per call. Example: tracks for A,
            // B, C with names {A} delete B now and C on the next call.
            foreach (MapReviewer.Line line in m_trackLines)
            {
                isFind = true;
                foreach (string s in szPuNames)
                {
                    if (s.Equals(line.puId, StringComparison.CurrentCultureIgnoreCase))
                    {
                        //找到符合的线路
                        isFind = false;
                        break;
                    }

                }
                if (isFind)
                { 
                //没找到符合的线路
                    deleLineOfPuid = line.puId;
                    break;
                }
            }

            if (deleLineOfPuid != null)
            {
                // The PU is looked up through the default session, so DefaultSession must be
                // non-null here.
                CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSession.session, deleLineOfPuid);
                if (pu != null)
                {
                    deleteLine(pu);
                }
            }
        }

        /// <summary>
        /// 查找某一个Puid是否已经在画线了
        /// </summary>
        /// <param name="puid"></param>
        /// <returns>true：是的，已经是有一个路线了</returns>
        public bool isPuBeTracked(string puid)
        {
            foreach (MapReviewer.Line line in m_trackLines)
            {
                if (line.puId == puid)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns -1 with no panel. Otherwise it sends a map update with flags 1 to enable or 2 to
        /// disable, a center of (-200, -200) outside the range validPoint accepts, and -1 as the
        /// fourth argument.
        /// </summary>
        public int EnableSelectPu(bool isEnable)
        {
            if (m_mapReviewPanel.Count <= 0)
            {
                return -1;
            }
            MapReviewer.MapDisplayPanel tmpMapPanel = (MapReviewer.MapDisplayPanel)m_mapReviewPanel[0];
            BVMAP_Point center = new BVMAP_Point();
            center.dLat = -200;
            center.dLng = -200;
            int flags = ((isEnable == true) ? 1 : 2);
            int nRet = BVMapAdapter.ManagedLayer_BVMapUpdate(
                m_globalParam.bvMapHandle,
                tmpMapPanel.handle,
                ref center,
                -1,
                flags);

            BVMapAdapter.Success(nRet);

            return nRet;
        }

        /// <summary>
        /// Converts selected marker handles to PU ids in selection order, skipping handles whose
        /// marker is no longer in m_puPosPoints, and reports the list to cuToInterface.
        /// </summary>
        private void notifySelectPuChange(List<IntPtr> szPuHandle)
        {
            List<string> szPuId = new List<string>();
            PuPosPoint tmpPt;
            foreach (IntPtr ptr in szPuHandle)
            {
                tmpPt = this.getPuPosPointByGpsPointHandle(ptr);
                if (tmpPt != null)
                {
                    szPuId.Add(tmpPt.pu.id);
                }
            }

            m_globalParam.cuToInterface.mapOnSelectedPuOver(szPuId);
        }

        /// <summary>
        /// Returns Zero when the PU has no marker. AnimationOperateMarkerPointByPuid relies on
        /// that.
        /// </summary>
        private IntPtr getPointHandleByPuid(string puid)
        {
            foreach (PuPosPoint pt in m_puPosPoints)
            {
                if (pt.pu.id.Equals(puid,StringComparison.CurrentCultureIgnoreCase))
                {
                    return pt.hPoint;
                }
            }

            return IntPtr.Zero;  
        }
        /// <summary>
        /// Forces the PU marker's animation and selection state to isActive. Returns -1 when the PU
        /// has no marker, otherwise 0. Unlike map-driven selection, no selection-change
        /// notification is sent.
        /// </summary>
        public int AnimationOperateMarkerPointByPuid(bool isActive, string puid)
        {
           
            IntPtr hPoint = this.getPointHandleByPuid(puid);
            if (hPoint == IntPtr.Zero)
            {
                return -1;
            }

            this.onPHandleEnforce(hPoint, isActive);

            return 0;
        }
    }
}
