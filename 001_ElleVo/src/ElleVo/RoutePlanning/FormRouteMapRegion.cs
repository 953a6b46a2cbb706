/*
 * Provides a user control where a map sits beside a swappable side panel for editing route paths
 * and device route plans, and sends the edits to the SDK session. InitializationMap creates the
 * map once and passes the engine's events to Map_MapEvents on the UI thread, which forwards clicks
 * to RouteManager. The show methods and AddPathPlanningPrelude choose what the side panel holds
 * and set the add, delete or modify flags. LeftSelect and those flags decide what
 * buttonApply_Click sends, and that handler clears every flag when it finishes, so each Apply acts
 * once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using SPRouteMapFacade;
using SPRouteMapFacade.SPRouteMap.SPMapEvent;
using SPMAPEventData = SPRouteMapFacade.SPRouteMap.SPMapEvent.SPMAPEventData;
using static ElleVo.BVManager;
using SelraRix;
using static SelraRix.CuSession;
using static SelraRix.Event;

namespace ElleVo.RoutePlanning
{
    public class FormRouteMapRegion : UserControl
    {
        /// <summary>
        /// Holds the add, delete and modify flags for route paths; AddPathPlanningPrelude and
        /// judgetMarkSetData set them, and buttonApply_Click reads and then clears bAdd and bMod.
        /// </summary>
        public FormRouteMapRegion.JudgeMark routeMark;
        public FormRouteMapRegion.JudgeMark ManagerMark;
        /// <summary>
        /// Set by savePathId: emptied on a delete-all, otherwise taken from the current region when
        /// one is set.
        /// </summary>
        public string CMSID = "";
        public ManagerGlobalParam m_globalParam;
        private MapRegionAPP _currentCtrlMapRegion = null;
        public Map map;
        public RouteManager routeManager;
        public DevicePlan devicePlan;
        /// <summary>
        /// savePathId stores the split container's Panel1Collapsed value here, so true means the
        /// side panel was collapsed.
        /// </summary>
        public bool isPanel1Expand = true;
        public bool isFirstTimeOpenThePanel = false;
        private FormRouteMapRegion.devicePlanParam pathPlanParam;
        /// <summary>
        /// Last event whose handle type was LINE, POINT or NULL; Map_MapEvents uses it to drop the
        /// next event of any other handle type that follows a line or point event.
        /// </summary>
        private SPMAPEventData.MAPEventData eRecord = (SPMAPEventData.MAPEventData)null;
        /// <summary>
        /// 1 while the route manager is shown and 2 while the device plan is shown; SetDate can set
        /// any index. It is passed with each right click to RouteManager.OnMapRClick.
        /// </summary>
        private int tabSelect = 0;
        /// <summary>
        /// Coordinate list handed by ref to RouteManager.setMark in SetCurrentMapRegion; the modify
        /// branch of buttonApply_Click reads it as the route's points.
        /// </summary>
        private List<GARNEMEX_Path_Coord> retPointList = new List<GARNEMEX_Path_Coord>();
        /// <summary>
        /// Id of the route being modified, set by setRoutePathId and copied into the route sent by
        /// the modify branch of buttonApply_Click.
        /// </summary>
        private string lastRoutePathId = "";
        private FormRouteMapRegion.AddPathPlanningPreludeParma mAddPathPlanningPreludeParma;
        /// <summary>
        /// A class instance, so RouteManager gets this same object through setMod and can raise
        /// bManagerM, which buttonApply_Click reads.
        /// </summary>
        private FormRouteMapRegion.ManagerMod manager = new FormRouteMapRegion.ManagerMod();
        private GARNEMEX_Route_Path currentRoutePath = new GARNEMEX_Route_Path();
        /// <summary>
        /// Chooses what Apply sends: 1 means route paths and 2 means route plans. Any other value
        /// makes Apply only clear the flags.
        /// </summary>
        private int LeftSelect = 0;

        private IContainer components = null;
        private Panel panel1;
        public Button buttonPanelSwitch;
        private Button buttonApply;
        public Label isWorklabel;
        private Label isCurrentConfigWork;
        private Label label9;
        public SplitContainer splitContainerRoutePath;
        private Panel panelPlanCtrl;

        public FormRouteMapRegion(ManagerGlobalParam globalParam)
        {
            // InitializeComponent has to run first because the lines below use
            // splitContainerRoutePath.
            this.InitializeComponent();
            this.m_globalParam = globalParam;
            this.ManagerMark = new FormRouteMapRegion.JudgeMark();
            this.routeMark = new FormRouteMapRegion.JudgeMark();
            devicePlan = new DevicePlan(m_globalParam);
            this.routeManager = new RouteManager(ref ManagerMark);
            // The map reviewer lives on the shared global parameters, so it is created only when
            // no earlier instance has set it.
            if (this.m_globalParam.mapReviewer == null)
                this.m_globalParam.mapReviewer = new MapReviewer((GlobalParam)this.m_globalParam);
            // The side panel starts hidden, and a show method opens it.
            this.splitContainerRoutePath.Panel1Collapsed = true;
            this.pathPlanParam = new FormRouteMapRegion.devicePlanParam();
            this.pathPlanParam.planMark.bAdd = false;
            this.pathPlanParam.planMark.bDel = false;
            this.pathPlanParam.planMark.bMod = false;
        }

        public void InitializationMap(ref BVManager.CMapHandleInfo mapHandleInfo)
        {
            // The map is built only on the first call; later calls return at once, so the event
            // handler is never attached twice.
            if (this.map != null)
                return;
            this.map = new Map(this.splitContainerRoutePath.Panel2, "BaiduMap", ref mapHandleInfo);
            // The engine raises its events on its own thread: they are handled on the page's thread, where the map's
            // menu opens at the mouse.
            this.map.MapEvents += (sender, e) => this.BeginInvoke(new MapEvent.MAPEventHandle(this.Map_MapEvents), sender, e);
            // Both side controls work on this same map instance.
            this.routeManager.Map = this.map;
            this.devicePlan.Map = this.map;
        }

        private void Map_MapEvents(nint sender, SPMAPEventData.MAPEventData e)
        {
            // When the map reports it has initialised, it is centred on the configured startup
            // point, but only if both the latitude and the longitude are valid.
            if (e.MapEventInfo.MapEventType == MAPEventType.BVMAP_EVENT_TYPE_MAPINI)
            {
                if (this.map != null)
                {
                    if (m_globalParam.config.StartupLatitude != Configuration.INVALID_POSITION && m_globalParam.config.StartupLongitude != Configuration.INVALID_POSITION)
                    {
                        this.map.SetCenterPoint(new MAPPoint(this.m_globalParam.config.StartupLongitude, this.m_globalParam.config.StartupLatitude));
                    }
                }
            }
            if (e.MapHandleType == MAPHandleType.LINE || e.MapHandleType == MAPHandleType.POINT || e.MapHandleType == MAPHandleType.NULL)
            {
                this.eRecord = e;
            }
            else if (this.eRecord != null && (this.eRecord.MapHandleType == MAPHandleType.LINE || this.eRecord.MapHandleType == MAPHandleType.POINT))
            {
                this.eRecord = (SPMAPEventData.MAPEventData)null;
                return;
            }
            // Clicks with no points carry nothing to forward.
            if (e.MapEventInfo.MSGList == null || e.MapEventInfo.MSGList.Count == 0)
                return;
            switch (e.MapEventInfo.MapEventType)
            {
                case MAPEventType.BVMAP_EVENT_TYPE_LCLICK:
                    foreach (MAPPoint msg in e.MapEventInfo.MSGList)
                        this.routeManager.OnMapLClick(msg);
                    break;
                // Any right click switches Apply to route-path mode, but points go to RouteManager
                // only when the click hit no line or point, that is when the handle type is NULL.
                case MAPEventType.BVMAP_EVENT_TYPE_RCLICK:
                    this.LeftSelect = 1;
                    if (e.MapHandleType != MAPHandleType.NULL)
                        break;
                    foreach (MAPPoint msg in e.MapEventInfo.MSGList)
                    {
                        this.routeManager.OnMapRClick(msg, this.tabSelect);
                    }
                    break;
            }
        }

        /// <summary>
        /// map is used without a null check, so InitializationMap must have run before this is
        /// called.
        /// </summary>
        public void ClearControlData()
        {
            this.panelPlanCtrl.Controls.Clear();
            this.map.MapLineManagerCmd.ClearMapLine();
            this.routeManager.ClearData();
            this.devicePlan.clearConctrolData();
        }

        /// <summary>
        /// A region is always added to the map and its lines cleared, but only a LINE region is
        /// handed to the route manager and device plan.
        /// </summary>
        public void SetCurrentMapRegion(MapRegionAPP regionApp)
        {
            if (regionApp == null)
                return;
            this.map.MapRegionManageApp.AddMapRegion(regionApp);
            this.map.MapLineManagerCmd.ClearMapLine();
            if (regionApp.RegionType != BVMapRegionType.LINE)
                return;
            this.routeManager.SetCurrentMapRegion(regionApp);
            this.routeManager.setMark(ref this.retPointList);
            this.devicePlan.SetCurrentMapRegion(regionApp);
        }

        internal void Clear()
        {
            if (this.map != null)
            {
                this.map.HideMarkPoint();
            }
            splitContainerRoutePath.Panel1Collapsed = true;
        }

        /// <summary>
        /// With isDeleteAll set, CMSID is emptied and the region check is skipped.
        /// </summary>
        public void savePathId(bool isDeleteAll = false)
        {
            this.isPanel1Expand = this.splitContainerRoutePath.Panel1Collapsed;
            if (isDeleteAll)
            {
                CMSID = "";
                return;
            }
            if (_currentCtrlMapRegion != null)
                this.CMSID = this._currentCtrlMapRegion.ID;

        }

        /// <summary>
        /// Panel1 is cleared before adding, so it holds exactly one side control at a time; this
        /// also removes panelPlanCtrl, which the designer placed there.
        /// </summary>
        public void showDevicePlan()
        {
            this.splitContainerRoutePath.Panel1Collapsed = false;
            this.splitContainerRoutePath.Panel1.Controls.Clear();
            this.splitContainerRoutePath.Panel1.Controls.Add((Control)this.devicePlan);
            this.tabSelect = 2;
        }


        public void showRouteManager()
        {
            this.splitContainerRoutePath.Panel1Collapsed = false;
            this.splitContainerRoutePath.Panel1.Controls.Clear();
            this.splitContainerRoutePath.Panel1.Controls.Add((Control)this.routeManager);
            this.tabSelect = 1;
        }
        /// <summary>
        /// The route manager is cleared and then added to Panel1 again, so the panel ends up
        /// holding it alone.
        /// </summary>
        private void clrearRouteManager()
        {
            this.routeManager.ClearData();
            this.splitContainerRoutePath.Panel1.Controls.Clear();
            this.splitContainerRoutePath.Panel1.Controls.Add((Control)this.routeManager);
        }
        /// <summary>
        /// Starts a new route drawing: the panel shows a cleared route manager, only the add flag
        /// is set, and one new id serves as the text box value, the region id, the region name and
        /// the id of its single path. buttonApply_Click later looks up both the region and the path
        /// by that one id.
        /// </summary>
        public void AddPathPlanningPrelude(AddPathPlanningPreludeParma para)
        {

            this.splitContainerRoutePath.Panel1Collapsed = false;
            this.splitContainerRoutePath.Panel1.Controls.Clear();
            this.splitContainerRoutePath.Panel1.Controls.Add((Control)this.routeManager);
            clrearRouteManager();
            this.mAddPathPlanningPreludeParma = para;
            this.routeMark.setData(false, false, false);
            this.routeMark.bAdd = true;
            string newId = SelraRix.BVSDKAdapter.CreateId();
            this.routeManager.TextBoxID = newId;
            this.mAddPathPlanningPreludeParma.regionID = newId;
            MapRegionAPP mapRegionApp = new MapRegionAPP(mAddPathPlanningPreludeParma.regionID, mAddPathPlanningPreludeParma.regionID, BVMapRegionType.LINE, 1);
            mapRegionApp.IsModify = false;
            this.map.MapRegionManageApp.AddMapRegion(mapRegionApp);
            // SetCurrentMapRegion adds the region a second time and, because its type is LINE,
            // hands it to the route manager and device plan.
            this.SetCurrentMapRegion(mapRegionApp);
            this.map.MapLineManagerCmd.ClearMapLine();
            // Only the PATH type passes the prelude parameters on to the route manager.
            if (para.type == AddPathPlanningType.PATH)
            {
                this.routeManager.SetRouteParam(mAddPathPlanningPreludeParma);
            }
            mapRegionApp.MapPathAppManage.AddPath(newId, newId, false, 2.0, 0);
        }

        /// <summary>
        /// Route-path mode (LeftSelect 1) adds a new path and/or sends a modified one, and
        /// route-plan mode (LeftSelect 2) runs add, delete and modify in that order for each flag
        /// that is set. Every flag is cleared at the end, even after a validation failure returns
        /// early.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            GARNEMEX_Route_Path iPlanRoutePath;
            if (LeftSelect == 1)
            {
                if (this.routeMark.bAdd)
                {
                    // A new path can only be added after AddPathPlanningPrelude has stored its
                    // parameters.
                    if (this.mAddPathPlanningPreludeParma == null) return;
                    iPlanRoutePath = new GARNEMEX_Route_Path();
                    if (this.routeManager != null)
                        this.routeManager.getRoutePathInfo(ref iPlanRoutePath);
                    // Each check shows a localized message when the message interface exists and
                    // stops the add: the name must not be empty, the width must not be 0, and the
                    // drawn path must have at least one point.
                    if (iPlanRoutePath.szName == "")
                    {
                        string error = MultiLanguage.ConvertString("FormRouteMapRegion", "RouteName", "线路名称不能为空");
                        if (this.m_globalParam !=null && this.m_globalParam.cuToInterface != null)
                        {
                            EventRecord eventRecord = new EventRecord(error);
                            this.m_globalParam.cuToInterface.showMessageBox(eventRecord);
                        }
                        return;
                    }
                    if (iPlanRoutePath.iWidth == 0)
                    {
                        string error = MultiLanguage.ConvertString("FormRouteMapRegion", "RouteRadius", "线路半径不能为0");
                        if (this.m_globalParam !=null && this.m_globalParam.cuToInterface != null)
                        {
                            EventRecord eventRecord = new EventRecord(error);
                            this.m_globalParam.cuToInterface.showMessageBox(eventRecord);
                        }
                        return;
                    }
                    MapRegionAPP mapRegion = (MapRegionAPP)null;
                    MapPathAPP path = (MapPathAPP)null;
                    if (this.map != null && this.map.MapRegionManageApp != null)
                    {
                        // The region and its path are both found under the prelude's regionID,
                        // because AddPathPlanningPrelude used the same id for each.
                        this.map.MapRegionManageApp.GetMapRegion(this.mAddPathPlanningPreludeParma.regionID, out mapRegion);
                        if (mapRegion != null && mapRegion.MapPathAppManage != null)
                            path = mapRegion.MapPathAppManage.GetPath(this.mAddPathPlanningPreludeParma.regionID);
                    }
                    if (path == null || path.PointList == null || path.PointList.Count == 0)
                    {
                        string error = MultiLanguage.ConvertString("FormRouteMapRegion", "MapNoLine", "地图未画线！");
                        if (this.m_globalParam !=null && this.m_globalParam.cuToInterface != null)
                        {
                            EventRecord eventRecord = new EventRecord(error);
                            this.m_globalParam.cuToInterface.showMessageBox(eventRecord);
                        }
                        return;
                    }
                    this.mAddPathPlanningPreludeParma.bRoutePathAdd = false;
                    // The coordinates are packed back to back in one unmanaged block. With 3
                    // points the block holds 3 structs, and point 2 starts at 2 ×
                    // SizeOf(GARNEMEX_Path_Coord).
                    IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Path_Coord)) * path.PointList.Count);
                    for (int i = 0; i < path.PointList.Count; i++)
                    {
                        // Each point gives its latitude and then its longitude to the coordinate
                        // constructor and is written at offset i times the struct size.
                        Marshal.StructureToPtr(new GARNEMEX_Path_Coord(path.PointList[i].MapPoint.Lat, path.PointList[i].MapPoint.Lng), ptr + i * Marshal.SizeOf(typeof(GARNEMEX_Path_Coord)), false);
                    }
                    iPlanRoutePath.iCoordSize = path.PointList.Count;
                    iPlanRoutePath.pCoord = ptr;
                    IntPtr lpRoutePath = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Route_Path)));
                    // The whole route, with its coordinate count and coordinate pointer, is copied
                    // into its own unmanaged block so the SDK call can take a pointer.
                    Marshal.StructureToPtr(iPlanRoutePath, lpRoutePath, false);
                    GARNEMEX_Route_Path planRoutePath = (GARNEMEX_Route_Path)Marshal.PtrToStructure(lpRoutePath, typeof(GARNEMEX_Route_Path));
                    // The add is sent only when a default session exists; the coordinate block is
                    // freed and the route list requested either way.
                    if (this.m_globalParam != null && this.m_globalParam.garnemexSession != null && this.m_globalParam.garnemexSession.DefaultSession != null)
                    {
                        BVSDKAdapter.ManagedLayer_CuAddRoutePathInfo(this.m_globalParam.garnemexSdkHandle, this.m_globalParam.garnemexSession.DefaultSession.session, lpRoutePath);
                    }
                    Marshal.FreeHGlobal(ptr);
                    MapRegionCmd.SendGetRouteList();
                }

                // && binds tighter than ||, so this runs when the shared ManagerMod has bManagerM
                // set or when routeMark.bMod is set.
                if (this.manager != null && manager.bManagerM || this.routeMark.bMod)
                {
                    iPlanRoutePath = new GARNEMEX_Route_Path();
                    // The id is set before getRoutePathInfo, which receives the struct by ref and
                    // fills in the rest of the route.
                    iPlanRoutePath.szID = this.lastRoutePathId;
                    if (this.routeManager != null)
                    {
                        this.routeManager.getRoutePathInfo(ref iPlanRoutePath);
                        // Editing of the map line is turned off before the changed points are
                        // read.
                        this.routeManager.MapLineNoEdit();
                    }
                    if (this.retPointList != null)
                    {
                        IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Path_Coord)) * retPointList.Count);
                        for (int i = 0; i < this.retPointList.Count; i++)
                        {
                            // Unlike the add branch, these points come from retPointList, read as
                            // iLatitude and then iLongitude.
                            Marshal.StructureToPtr(new GARNEMEX_Path_Coord(retPointList[i].iLatitude, retPointList[i].iLongitude), ptr + i * Marshal.SizeOf(typeof(GARNEMEX_Path_Coord)), false);
                        }
                        iPlanRoutePath.iCoordSize = retPointList.Count;
                        iPlanRoutePath.pCoord = ptr;
                        if (this.m_globalParam != null && this.m_globalParam.garnemexSession != null && this.m_globalParam.garnemexSession.DefaultSession != null)
                        {
                            BVSDKAdapter.ManagedLayer_CuModRoutePathInfo(this.m_globalParam.garnemexSdkHandle, this.m_globalParam.garnemexSession.DefaultSession.session, iPlanRoutePath.GetCIntPtr());
                        }
                        MapRegionCmd.SendGetRouteList();
                    }
                }
            }
            if (LeftSelect == 2 && this.pathPlanParam != null)
            {
                if (this.pathPlanParam.planMark.bAdd)
                {
                    // The plan counter is reset to 0 before each add is sent.
                    pathPlanParam.addNum = 0;
                    if (this.m_globalParam != null && this.m_globalParam.garnemexSession != null && this.m_globalParam.garnemexSession.DefaultSession != null)
                    {
                        BVSDKAdapter.ManagedLayer_CuAddRoutePlanInfo(this.m_globalParam.garnemexSdkHandle, this.m_globalParam.garnemexSession.DefaultSession.session, this.pathPlanParam.routePlanParam.GetCIntPtr());
                    }
                }

                if (this.pathPlanParam.planMark.bDel)
                {

                    // A delete sends a plan struct that carries only the id of the plan to remove.
                    GARNEMEX_Route_Plan planRoutePath = new GARNEMEX_Route_Plan();
                    planRoutePath.szID = this.pathPlanParam.DelRoutePlanId;
                    if (this.m_globalParam != null && this.m_globalParam.garnemexSession != null && this.m_globalParam.garnemexSession.DefaultSession != null)
                    {
                        BVSDKAdapter.ManagedLayer_CuDelRoutePlanInfo(this.m_globalParam.garnemexSdkHandle, this.m_globalParam.garnemexSession.DefaultSession.session, planRoutePath.GetCIntPtr());
                    }

                }

                if (this.pathPlanParam.planMark.bMod)
                {

                    // The plan is copied into its own unmanaged block for the call, and that block
                    // is freed right after it.
                    var lpMidRoutePlan = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Route_Plan)));
                    Marshal.StructureToPtr(pathPlanParam.routePlanParam, lpMidRoutePlan, false);
                    if (this.m_globalParam != null && this.m_globalParam.garnemexSession != null && this.m_globalParam.garnemexSession.DefaultSession != null)
                    {
                        BVSDKAdapter.ManagedLayer_CuModRoutePlanInfo(this.m_globalParam.garnemexSdkHandle, this.m_globalParam.garnemexSession.DefaultSession.session, lpMidRoutePlan);
                    }
                    Marshal.FreeHGlobal(lpMidRoutePlan);
                }
                // The plan list is read again so the device's plans show what was sent.
                this.m_globalParam.globalPage.routeLeft.RequestRoutePlanList();
            }
                if (pathPlanParam != null)
            {
                this.pathPlanParam.planMark.bAdd = false;
                this.pathPlanParam.planMark.bDel = false;
                this.pathPlanParam.planMark.bMod = false;
            }
            this.routeMark.bAdd = false;
            this.routeMark.bMod = false;
            if (manager != null)
                this.manager.bManagerM = false;

        }

        /// <summary>
        /// Keeps the result of BVSDKAdapter.DeepClone rather than the passed route, and sets
        /// tabSelect to index, which later goes with right clicks.
        /// </summary>
        internal void SetDate(GARNEMEX_Route_Path regionInfo, int index)
        {
            this.currentRoutePath = BVSDKAdapter.DeepClone(regionInfo);
            tabSelect = index;
        }

        /// <summary>
        /// Panel1 is not cleared here, so the route manager is added next to whatever Panel1
        /// already holds. The id goes to both side controls, and the shared ManagerMod is handed to
        /// the route manager.
        /// </summary>
        internal void setRoutePathId(string lastRoutePathId)
        {
            this.splitContainerRoutePath.Panel1Collapsed = false;
            this.splitContainerRoutePath.Panel1.Controls.Add((Control) this.routeManager);
            this.lastRoutePathId = lastRoutePathId;
            this.devicePlan.setRoutePathId(lastRoutePathId);
            this.routeManager.setRoutePathId(lastRoutePathId);
            this.routeManager.setMod(ref this.manager);
        }

        /// <summary>
        /// The target id and name are set first, then the device plan fills the rest of the
        /// parameters by ref.
        /// </summary>
        internal void setPuInfo(Pu puInfo)
        {
            if (this.pathPlanParam == null)
            {
                this.pathPlanParam = new FormRouteMapRegion.devicePlanParam();
            }
            this.pathPlanParam.routePlanParam.szTargetID = puInfo.id;
            this.pathPlanParam.szPuName = puInfo.Name;
            this.devicePlan.getRoutePlanInfo(ref this.pathPlanParam);
        }

        /// <summary>
        /// Lets the caller pick what Apply sends: 1 for route paths, 2 for route plans.
        /// </summary>
        internal void leftSelect(int LeftSelect)
        {
            this.LeftSelect = LeftSelect;
        }

        private void FormRouteMapRegion_Load(object sender, EventArgs e)
        {
            this.ChangeLanguage();
        }

        /// <summary>
        /// Reloads the translated texts and the font for this control and its children; Load calls
        /// it once, and it can be called again when the language changes.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString((Control)this);
            MultiLanguage.ChangeFont((Control)this);
        }

        /// <summary>
        /// A class rather than a struct, so every holder of the instance sees the same bManagerM
        /// flag.
        /// </summary>
        public class ManagerMod
        {
            public bool bManagerM;
        }

        /// <summary>
        /// The flags are first reset and then set by name, so passing the arguments in the order
        /// add, mod, del is correct even though setData takes add, del, mod.
        /// </summary>
        internal void judgetMarkSetData(bool add, bool mod, bool del)
        {
            this.routeMark.setData(false, false, false);
            this.routeMark.bAdd = add;
            this.routeMark.bMod = mod;
            this.routeMark.bDel = del;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the header bar with the Apply button and the split container whose Panel2 later
        /// receives the map, and wires Apply's Click and the control's Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.buttonPanelSwitch = new Button();
            this.buttonApply = new Button();
            this.isWorklabel = new Label();
            this.isCurrentConfigWork = new Label();
            this.label9 = new Label();
            this.splitContainerRoutePath = new SplitContainer();
            this.panelPlanCtrl = new Panel();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.splitContainerRoutePath).BeginInit();
            this.splitContainerRoutePath.Panel1.SuspendLayout();
            this.splitContainerRoutePath.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.BackColor = SystemColors.ControlLightLight;
            this.panel1.Controls.Add((Control)this.buttonPanelSwitch);
            this.panel1.Controls.Add((Control)this.buttonApply);
            this.panel1.Controls.Add((Control)this.isWorklabel);
            this.panel1.Controls.Add((Control)this.isCurrentConfigWork);
            this.panel1.Controls.Add((Control)this.label9);
            this.panel1.Location = new Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(752, 33);
            this.panel1.TabIndex = 24;
            // 
            // buttonPanelSwitch
            // 
            this.buttonPanelSwitch.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonPanelSwitch.Location = new Point(631, 3);
            this.buttonPanelSwitch.Name = "buttonPanelSwitch";
            this.buttonPanelSwitch.Size = new Size(29, 27);
            this.buttonPanelSwitch.TabIndex = 1;
            this.buttonPanelSwitch.Text = "◀";
            this.buttonPanelSwitch.UseVisualStyleBackColor = true;
            this.buttonPanelSwitch.Visible = false;
            // 
            // buttonApply
            // 
            this.buttonApply.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonApply.Location = new Point(667, 3);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new Size(75, 27);
            this.buttonApply.TabIndex = 1;
            this.buttonApply.Text = "应用";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new EventHandler(this.buttonApply_Click);
            // 
            // isWorklabel
            // 
            this.isWorklabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.isWorklabel.AutoSize = true;
            this.isWorklabel.Location = new Point(351, 12);
            this.isWorklabel.Name = "isWorklabel";
            this.isWorklabel.RightToLeft = RightToLeft.No;
            this.isWorklabel.Size = new Size(0, 12);
            this.isWorklabel.TabIndex = 12;
            this.isWorklabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // isCurrentConfigWork
            // 
            this.isCurrentConfigWork.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.isCurrentConfigWork.AutoSize = true;
            this.isCurrentConfigWork.Location = new Point(242, 11);
            this.isCurrentConfigWork.Name = "isCurrentConfigWork";
            this.isCurrentConfigWork.RightToLeft = RightToLeft.No;
            this.isCurrentConfigWork.Size = new Size(101, 12);
            this.isCurrentConfigWork.TabIndex = 11;
            this.isCurrentConfigWork.Text = "配置是否已生效：";
            this.isCurrentConfigWork.TextAlign = ContentAlignment.MiddleRight;
            this.isCurrentConfigWork.Visible = false;
            // 
            // label9
            // 
            this.label9.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.label9.AutoSize = true;
            this.label9.Font = new Font("宋体", 15f, FontStyle.Bold);
            this.label9.ForeColor = SystemColors.HotTrack;
            this.label9.Location = new Point(4, 4);
            this.label9.Name = "label9";
            this.label9.Size = new Size(93, 20);
            this.label9.TabIndex = 0;
            this.label9.Text = "配置中心";
            // 
            // splitContainerRoutePath
            // 
            this.splitContainerRoutePath.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitContainerRoutePath.BorderStyle = BorderStyle.FixedSingle;
            this.splitContainerRoutePath.Location = new Point(3, 42);
            this.splitContainerRoutePath.Name = "splitContainerRoutePath";
            this.splitContainerRoutePath.Panel1.AutoScroll = true;
            this.splitContainerRoutePath.Panel1.Controls.Add((Control)this.panelPlanCtrl);
            this.splitContainerRoutePath.Size = new Size(752, 384);
            this.splitContainerRoutePath.SplitterDistance = 162;
            this.splitContainerRoutePath.TabIndex = 25;
            // 
            // panelPlanCtrl
            // 
            this.panelPlanCtrl.AutoSize = true;
            this.panelPlanCtrl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panelPlanCtrl.Location = new Point(3, 164);
            this.panelPlanCtrl.Name = "panelPlanCtrl";
            this.panelPlanCtrl.Size = new Size(0, 0);
            this.panelPlanCtrl.TabIndex = 25;
            // 
            // FormRouteMapRegion
            // 
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add((Control)this.splitContainerRoutePath);
            this.Controls.Add((Control)this.panel1);
            this.Name = "FormRouteMapRegion";
            this.Size = new Size(758, 440);
            this.Load += new EventHandler(this.FormRouteMapRegion_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.splitContainerRoutePath.Panel1.ResumeLayout(false);
            this.splitContainerRoutePath.Panel1.PerformLayout();
            ((ISupportInitialize)this.splitContainerRoutePath).EndInit();
            this.splitContainerRoutePath.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A struct, so assigning it copies the flags; the fields of routeMark and planMark are
        /// changed in place through the field itself.
        /// </summary>
        public struct JudgeMark
        {
            public bool bAdd;
            public bool bDel;
            public bool bMod;

            /// <summary>
            /// Parameter order is add, del, mod, and every flag is overwritten, so a call with no
            /// arguments clears all three.
            /// </summary>
            public void setData(bool add = false, bool del = false, bool mod = false)
            {
                this.bAdd = add;
                this.bDel = del;
                this.bMod = mod;
            }
        }
        /// <summary>
        /// The planMark flags choose which route-plan calls Apply makes; DelRoutePlanId names the
        /// plan to delete, and routePlanParam is what add and modify send.
        /// </summary>
        public class devicePlanParam
        {
            public GARNEMEX_Route_Plan routePlanParam;
            public string DelRoutePlanId;
            public string szPuName;
            public string routeName;
            public FormRouteMapRegion.JudgeMark planMark;
            public int addNum = 0;
            public DateTime startTime;
            public DateTime endTime;
        }

        /// <summary>
        /// regionID receives the new id in AddPathPlanningPrelude, and type decides whether the
        /// route manager gets these parameters.
        /// </summary>
        public class AddPathPlanningPreludeParma
        {
            public FormRouteMapRegion.AddPathPlanningType type;
            public string regionID;
            public bool bRoutePathAdd;
        }

        /// <summary>
        /// Only PATH is tested in this control; the other values skip SetRouteParam.
        /// </summary>
        public enum AddPathPlanningType
        {
            UNKNOWN,
            PATH,
            PU_PATH,
        }
    }
}
