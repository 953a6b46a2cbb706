/*
 * A WinForms UserControl that shows the session's Pu tree (one session root, nested Pu folders, Pu
 * nodes and their channel nodes) and handles the map's mouse callbacks, all through the shared
 * MonitorGlobalParam. Map clicks store the hit point, line or point line in shared fields, rebuild
 * the single mMenuMap from fixed items, and mMenuItemMapClick acts on those fields and then saves
 * every custom mark. Session callbacks (onNotifyPuChannel, onGpsDialogData, OnNotify,
 * OnGetPuResionList, OnGetRegion) refresh nodes, draw GPS positions, tracks and alarms, and fill
 * the region submenu. Tree clicks switch map display through callbacks handed to each
 * MapReviewTreeType node and open, update or close media dialogs through the dialog manager.
 * OnMapInitSuccess must run before the tree is built or display toggles succeed, and the first GPS
 * data starts a one-minute timer whose work is marshalled onto the main form's thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using SelraRix;
using static SelraRix.CuDialog;
using static SelraRix.HTTPOperation;
using EvneTra.MainLeftPanel;
using System.Timers;


namespace EvneTra
{
    /// <summary>
    /// Every member reaches session, map, dialog and local mark data through m_globalParam. Many
    /// handlers read state left by an earlier click (m_currentNode, m_mapCurrentRClickPu, the
    /// mLast... fields), so a menu handler must run after the click that opened its menu.
    /// </summary>
    public class MapReview : UserControl
    {
        /// <summary>
        /// The shared object supplied to the constructor. Only some methods check it for null; most
        /// assume it and its garnemexSession are set.
        /// </summary>
        private MonitorGlobalParam m_globalParam;
        /// <summary>
        /// Menu shown by onMapPointRClick for a Pu point that is not an indoor map point; it holds
        /// the transmission and intercom items built in the constructor.
        /// </summary>
        private ContextMenuStrip m_MenuPUOperate = null;
        /// <summary>
        /// Menu shown by onMapPointRClick for an indoor map point; built by
        /// initMenuIndoorMapOperate with a single item.
        /// </summary>
        private ContextMenuStrip m_MenuIndoorMapOperate = null;

        /// <summary>
        /// The only item of m_MenuIndoorMapOperate; its click goes to
        /// MenuIndoorMapOperateItemClick.
        /// </summary>
        private ToolStripMenuItem m_MenuItemTransferToIndoorMap = null;
        /// <summary>
        /// Comparer assigned as the tree's TreeViewNodeSorter in the constructor.
        /// </summary>
        private MapReviewTreeNodeSort m_treeNodeSort;
        /// <summary>
        /// Pu whose map point was right-clicked last, set in onMapPointRClick and read by the
        /// transmission, intercom and indoor map handlers; it stays set after the menu closes.
        /// </summary>
        private CuSession.Pu m_mapCurrentRClickPu = null;
        /// <summary>
        /// One PuGpsTrackData per Pu id, created on first request by mGetPuGpsTrackData. It
        /// survives tree rebuilds, so addPuNode can copy the saved show, track and record flags
        /// back into a Pu; only clearPuTree empties it.
        /// </summary>
        private List<PuGpsTrackData> mOpenedPuGspList = new List<PuGpsTrackData>();
        /// <summary>
        /// Set once by OnMapInitSuccess. Until then showMapGpsPuTree does nothing and
        /// MOnGpsShownFlagChange returns UN_INIT.
        /// </summary>
        private bool b_map_init_success = false;

        #region
        /// <summary>
        /// Builds the indoor map menu with its one item, localised with a fallback text, and
        /// attaches the click handler; the constructor calls it last.
        /// </summary>
        private void initMenuIndoorMapOperate()
        {
            m_MenuIndoorMapOperate = new ContextMenuStrip();

            m_MenuItemTransferToIndoorMap = new ToolStripMenuItem();
            // ConvertString takes a section, a key and the text used when no translation is found;
            // every localised string in this control follows that pattern.
            m_MenuItemTransferToIndoorMap.Text = MultiLanguage.ConvertString("MapReview", "strTransferToIndoorMap", "转入室内地图");
            m_MenuItemTransferToIndoorMap.Click += new EventHandler(MenuIndoorMapOperateItemClick);

            m_MenuIndoorMapOperate.Items.Add(m_MenuItemTransferToIndoorMap);
        }

        /// <summary>
        /// Downloads the image of the indoor map that the right-clicked Pu point sits on. The Pu
        /// comes from m_mapCurrentRClickPu, its point from the map by Pu id, and only an indoor map
        /// point whose ObjData is an IndoorMap reaches the map panel.
        /// </summary>
        private void MenuIndoorMapOperateItemClick(object sender, System.EventArgs e)
        {
            // Without a logged-in default session the click is ignored silently.
            if (m_globalParam == null || m_globalParam.garnemexSession == null || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            // A missing map is reported in a message box instead of being ignored, so the user
            // learns why nothing happened.
            if (m_globalParam.mapReviewer == null)
            {
                string strMsg = MultiLanguage.ConvertString("SHOW_BOX_MSG", "MAP_NOT_INIT", "地图未初始化");
                m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(strMsg), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                return;
            }
            else
            {
                // A null m_mapCurrentRClickPu means no Pu point has been right-clicked yet; the
                // click then does nothing.
                if (m_mapCurrentRClickPu != null)
                {
                    MapReviewer.PuPosPoint posPoint = m_globalParam.mapReviewer.getPuPosPoint(m_mapCurrentRClickPu.id);

                    if (posPoint != null && posPoint.IsIndoorMapPoint)
                    {
                        if (m_globalParam.mapPanel != null && posPoint.ObjData != null)
                        {
                            // The as cast yields null when ObjData holds some other type, and that
                            // null is what DownloadIndoorMapImage receives.
                            IndoorMap indoorMap = posPoint.ObjData as IndoorMap;

                            m_globalParam.mapPanel.DownloadIndoorMapImage(indoorMap);
                        }
                    }
                }
            }
        }
        #endregion
        #region  菜单相关
        /// <summary>
        /// A single map context menu whose Items list is cleared and refilled from the fixed item
        /// objects below by onBVMapRClick, onMapPointRClick and onMapLineRClick. Because the
        /// objects are reused, the Click handler attached once in the constructor stays on every
        /// variant of the menu.
        /// </summary>
        private ContextMenuStrip mMenuMap = new ContextMenuStrip();
        /// <summary>
        /// Adds a custom point at mLastMapRClickPos; shown on a right-click on the empty map.
        /// </summary>
        private ToolStripMenuItem mMenuItemAddMapPoint = new ToolStripMenuItem();
        /// <summary>
        /// Opens the edit dialog for the custom point in mLastMapRClickPointHandle; shown on a
        /// right-click on a custom point.
        /// </summary>
        private ToolStripMenuItem mMenuItemEditMapPoint = new ToolStripMenuItem();
        /// <summary>
        /// Deletes the custom point in mLastMapRClickPointHandle from every map and every point
        /// line that uses it.
        /// </summary>
        private ToolStripMenuItem mMenuItemDelMapPoint = new ToolStripMenuItem();
        private ToolStripMenuItem mMenuItemEnableDragMapPoint = new ToolStripMenuItem(); //  菜单项：开启拖拽能力
        private ToolStripSeparator mMenuSeparator = new ToolStripSeparator();
        private ToolStripSeparator mMenuSeparator2 = new ToolStripSeparator();
        private ToolStripSeparator mMenuSeparator3 = new ToolStripSeparator();
        /// <summary>
        /// Saves the right-click position as the start of a two-point custom line; shown while
        /// mLineIsStartPoint is true.
        /// </summary>
        private ToolStripMenuItem mMenuItemLineStartPoint = new ToolStripMenuItem();
        /// <summary>
        /// Creates the two-point custom line from mMapLineStartPos to the current right-click
        /// position; shown while mLineIsStartPoint is false.
        /// </summary>
        private ToolStripMenuItem mMenuItemLineEndPoint = new ToolStripMenuItem();
        /// <summary>
        /// Deletes the selected line: a custom line through mLastMapRClickLineHandle or a point
        /// line through mLoadFromMarkPonintLineHandle, chosen by mLastSelectMapObjectType.
        /// </summary>
        private ToolStripMenuItem mMenuItemLineDelete = new ToolStripMenuItem();
        private ToolStripMenuItem mMenuItemLinePointDelete = new ToolStripMenuItem();//<! 菜单项：删除位置点
        /// <summary>
        /// Opens the line settings dialog for the selected custom line or point line.
        /// </summary>
        private ToolStripMenuItem mMenuItemLineSetting = new ToolStripMenuItem();
        /// <summary>
        /// Check item toggling whether the selected custom line can be edited on the map; turning
        /// it off reads the edited points back from the map.
        /// </summary>
        private ToolStripMenuItem mMenuItemLineEnableEdit = new ToolStripMenuItem();
        private ToolStripMenuItem mMenuItemLineImportFromGPSFile = new ToolStripMenuItem();//<! 菜单项：从GPS文件创建
        private ToolStripMenuItem mMenuItemLineImportFromOtherXml = new ToolStripMenuItem();//<! 菜单项：导入其他标记文件
        private ToolStripMenuItem mMenuItemLineExportFromOtherXml = new ToolStripMenuItem();//<! 菜单项：导出其他标记文件
        private ToolStripMenuItem mMenuItemMarkManager = new ToolStripMenuItem();//<! 菜单项：管理自定义标记
        private ToolStripMenuItem mMenuItemLineCreateFromMarkPoint = new ToolStripMenuItem();//<! 菜单项：从自定义一系列标记点创建线路 
        private ToolStripMenuItem mMenuItemLineCreateFromMarkPoint_AddPoint = new ToolStripMenuItem();//<! 菜单项：编辑自定义一系列标记点的线路
        private ToolStripMenuItem mMenuItemMarkPointLineDelLastPoint = new ToolStripMenuItem();//<! 菜单项：删除标记线路的最后一个点。
        private ToolStripMenuItem m_MenuItemStartTransmission = new ToolStripMenuItem();
        private ToolStripMenuItem m_MenuItemStartIntercom = new ToolStripMenuItem();
        /// <summary>
        /// Map position of the last right-click on the empty map or on a line. mMarkAddPoint uses
        /// it as the new point's position, the end-point item as the line end, and mMarkEditPoint
        /// as the base position of an edit.
        /// </summary>
        private BVMapAdapter.BVMAP_Point mLastMapRClickPos;
        /// <summary>
        /// Handle of the custom point last right-clicked; the edit, delete and drag items look the
        /// mark up with it.
        /// </summary>
        private IntPtr mLastMapRClickPointHandle = IntPtr.Zero;
        /// <summary>
        /// Start position saved by the start-point item and consumed when the end point is chosen.
        /// </summary>
        private BVMapAdapter.BVMAP_Point mMapLineStartPos;
        /// <summary>
        /// Handle of the custom line last left- or right-clicked, or last created by the end-point
        /// item.
        /// </summary>
        private IntPtr mLastMapRClickLineHandle = IntPtr.Zero;
        /// <summary>
        /// Picks which of the start and end items onBVMapRClick adds: true shows the start item,
        /// choosing a start sets it false, choosing an end sets it true again.
        /// </summary>
        private bool mLineIsStartPoint = true;
        private IntPtr mLoadFromMarkPonintLineHandle = IntPtr.Zero;//记录标记点连线的句柄
        /// <summary>
        /// Mirrors the check state of the connect-marks item, because onBVMapRClick copies it back
        /// into Checked each time the menu is rebuilt. Deleting a point line, or its last point,
        /// sets it false.
        /// </summary>
        private bool mLoadFromMarkPointIsChecked = false;
        /// <summary>
        /// Kind of map object the last click targeted. The edit, delete, drag, settings and point
        /// line items act only when this matches the kind they handle.
        /// </summary>
        private SelraRix.MapObjectType mLastSelectMapObjectType = MapObjectType.MAP_OBJECT_TYPE_NULL;

        #endregion
        /// <summary>
        /// Id of the Pu the map follows, or empty for none. onGpsDialogData centres the map on each
        /// new position of this Pu.
        /// </summary>
        private string m_CurrentFollowPuID = string.Empty;
        /// <summary>
        /// Cache of GPGLimit objects keyed by path id, filled by OnGetRegion and emptied by
        /// clearPuTree, so a region drawn on the map keeps its line handle across menu refills.
        /// </summary>
        GPSLimitManage gpsLimitManage = new GPSLimitManage();
        /// <summary>
        /// Tree node last clicked, double-clicked or under the mouse when the Pu menu opened; the
        /// Pu and channel menu handlers read it.
        /// </summary>
        private TreeNode m_currentNode;
        /// <summary>
        /// One-minute timer created by StartTimer and disposed by releaseTimer.
        /// </summary>
        private System.Threading.Timer m_Timer;
        
        /// <summary>
        /// Signature of procTimer, used to pass it to BeginInvoke on the main form.
        /// </summary>
        private delegate void OnTimerDelegate();
        /// <summary>
        /// Delegate to procTimer, created on the first timer tick and reused afterwards.
        /// </summary>
        private OnTimerDelegate deleTimer;
        /// <summary>
        /// Ids of the Pu checked for dispatch, kept in step with the tree's check boxes. Null until
        /// the map reports a selection or a node is checked.
        /// </summary>
        private List<string> _szmap_selectd_puid = null;


        /// <summary>
        /// Order matters here: InitializeComponent creates the tree and menus that the later lines
        /// configure, and the localised map menu items must exist before the loop that attaches
        /// their shared Click handler.
        /// </summary>
        public MapReview(MonitorGlobalParam global)
        {
            m_globalParam = global;
            // Hands this instance's GetZfyInfo to MapReviewTreeType through its delegate type, so
            // tree nodes can request Zfy information without a reference to this control.
            MapReviewTreeType.RegGetZfyInfoImplementation(new MapReviewTreeType.DelegateBeforeShownDoGetZfyInfo(GetZfyInfo));

            InitializeComponent();

            // Binds the search box to the tree; the false argument is passed as it stands.
            searchTree.SetTree(treeViewGpsPu, false);

            m_treeNodeSort = new MapReviewTreeNodeSort();
            treeViewGpsPu.TreeViewNodeSorter = m_treeNodeSort;

            // Node images come from MapReviewTreeType, not from the designer's imageListDevice.
            ImageList deviceList = MapReviewTreeType.GetImageList();
            treeViewGpsPu.ImageList = deviceList;

            if (m_globalParam != null)
            {
                // Creates the dispatch window on the shared object;
                // mapReviewCtrlsSelection1_OnDispitchOperateClick later starts a conference
                // through it.
                m_globalParam.dispitchWindow = new DispitchWindow(m_globalParam);
            }

            // The class name is the section key for the map menu translations below.
            string strFormName = this.GetType().Name;

            mMenuItemAddMapPoint.Text = MultiLanguage.ConvertString(strFormName, "MenuItemAddMapMark", "添加地图标记点");
            mMenuItemEditMapPoint.Text = MultiLanguage.ConvertString(strFormName, "MenuItemEditMapMark", "编辑地图标记");
            mMenuItemDelMapPoint.Text = MultiLanguage.ConvertString(strFormName, "MenuItemDelMapMark", "删除地图标记");
            mMenuItemEnableDragMapPoint.Text = MultiLanguage.ConvertString(strFormName, "MenuItemEnableDragMapPoint", "拖动使能");
            // With CheckOnClick the item flips its own Checked state before Click fires, so
            // mMenuItemMapClick reads the new value.
            mMenuItemEnableDragMapPoint.CheckOnClick = true;

            mMenuItemLineStartPoint.Text = MultiLanguage.ConvertString(strFormName, "MenuItemLineStartPoint", "设置路线起点");
            mMenuItemLineEndPoint.Text = MultiLanguage.ConvertString(strFormName, "MenuItemLineEndPoint", "设置路线终点");
            mMenuItemLineDelete.Text = MultiLanguage.ConvertString(strFormName, "MenuItemLineDelete", "删除路线");
            mMenuItemLinePointDelete.Text = MultiLanguage.ConvertString(strFormName, "MenuItemLinePointDelete", "删除路线点");
            mMenuItemLineSetting.Text = MultiLanguage.ConvertString(strFormName, "MenuItemLineSetting", "设置路线属性");
            mMenuItemLineEnableEdit.Text = MultiLanguage.ConvertString(strFormName, "MenuItemLineEnableEdit", "路线编辑使能");
            mMenuItemLineEnableEdit.CheckOnClick = true;
            mMenuItemLineImportFromGPSFile.Text = MultiLanguage.ConvertString(strFormName, "MenuItemLineLoadFromFile", "导入GPS轨迹");
            mMenuItemLineImportFromOtherXml.Text = MultiLanguage.ConvertString(strFormName, "MenuItemLineImportFromOtherXml", "导入自定义标记");
            mMenuItemLineExportFromOtherXml.Text = MultiLanguage.ConvertString(strFormName, "MenuItemLineExportFromOtherXml", "导出自定义标记");
            mMenuItemMarkManager.Text = MultiLanguage.ConvertString(strFormName, "MenuItemMarkManager", "管理自定义标记");

            mMenuItemLineCreateFromMarkPoint.Text = MultiLanguage.ConvertString(strFormName, "MenuItemLineLoadFromMarkPoint", "连接标记点");
            // Also CheckOnClick; mMenuItemMapClick keeps mLoadFromMarkPointIsChecked in step with
            // the flipped state.
            mMenuItemLineCreateFromMarkPoint.CheckOnClick = true;
            mMenuItemLineCreateFromMarkPoint_AddPoint.Text = MultiLanguage.ConvertString(strFormName, "MenuItemLineCreateFromMarkPoint_AddPoint", "编辑标记线");
            mMenuItemMarkPointLineDelLastPoint.Text = MultiLanguage.ConvertString(strFormName, "MenuItemMarkPointLineDelLastPoint", "删除最后一点");

            // The full list is added once only so the loop below can attach the handler to every
            // item; the right-click handlers later clear Items and add subsets of the same
            // objects.
            mMenuMap.Items.AddRange(new ToolStripItem[] { mMenuItemAddMapPoint, mMenuItemEditMapPoint, mMenuItemDelMapPoint, mMenuItemEnableDragMapPoint, mMenuSeparator,
                mMenuItemLineStartPoint, mMenuItemLineEndPoint, mMenuItemLineDelete, mMenuItemLineSetting, mMenuItemLineEnableEdit, 
                mMenuItemLineCreateFromMarkPoint, mMenuItemLineCreateFromMarkPoint_AddPoint, mMenuItemMarkPointLineDelLastPoint, mMenuSeparator2, mMenuItemLineImportFromGPSFile, mMenuItemLineImportFromOtherXml, mMenuItemLineExportFromOtherXml, 
                mMenuSeparator3, mMenuItemMarkManager});
            // Separators fail the as cast to ToolStripMenuItem and get no handler.
            for (int n = 0; n < mMenuMap.Items.Count; n++)
            {
                ToolStripMenuItem item = mMenuMap.Items[n] as ToolStripMenuItem;

                if (item != null)
                {
                    item.Click += new EventHandler(mMenuItemMapClick);
                }
            }

            m_mapCurrentRClickPu = null;
            this.m_MenuPUOperate = new ContextMenuStrip();

            // m_MenuItemStartTransmission
            m_MenuItemStartTransmission.Text = MultiLanguage.ConvertString("VideoReviewControl", "strStartTransmission", "开始传输");
            // m_MenuItemStartIntercom
            m_MenuItemStartIntercom.Text = MultiLanguage.ConvertString("VideoReviewControl", "strStartIntercom", "开始对讲");

            // m_MenuPUOperate
            this.m_MenuPUOperate.Items.AddRange(new ToolStripItem[] {this.m_MenuItemStartTransmission,this.m_MenuItemStartIntercom});

            // Both Pu map menu items share MenuPUOperateItemClick, which tells them apart by
            // sender.
            for (int i = 0; i < m_MenuPUOperate.Items.Count; i++)
            {
                ToolStripMenuItem item = m_MenuPUOperate.Items[i] as ToolStripMenuItem;

                if (item != null)
                {
                    item.Click += new EventHandler(this.MenuPUOperateItemClick);
                }

            }
            initMenuIndoorMapOperate();
        }

        /// <summary>
        /// 当一个视频被打开时发生
        /// </summary>
        /// <param name="sessionName"></param>
        /// <param name="puId"></param>
        /// <param name="channelNo"></param>
        public void selectNode(string sessionName, string puId, int channelNo)
        {

            MapReviewTreeType channelNode = this.findChannelTreeNode(puId, channelNo);
            if (channelNode != null)
            {
                this.treeViewGpsPu.SelectedNode = channelNode;
            }
        }

        /// <summary>
        /// 关闭电子地图指定ID设备的闪烁
        /// </summary>
        /// <param name="name"></param>
        internal void StopFlckerOnTimeOver(string name)
        {
            // Alarm flicker timeout path; it clears the flicker and the alert text exactly as the
            // relieve-alarm menu item does.
            doCancelAlarm(name);
        }

        /// <summary>
        /// Handler for both items of m_MenuPUOperate. It needs a default session and an initialised
        /// map, then starts or stops transmission or intercom for m_mapCurrentRClickPu.
        /// </summary>
        private void MenuPUOperateItemClick(object sender, EventArgs e)
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            if (m_globalParam.mapReviewer == null)
            {
                string strMsg = MultiLanguage.ConvertString("SHOW_BOX_MSG", "MAP_NOT_INIT", "地图未初始化");
                CuToInterface.showWinMsgBox(strMsg, MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }
            if (sender == m_MenuItemStartTransmission)
            {
                StartOrStopTransmission();
            }
            else if (sender == this.m_MenuItemStartIntercom)
            {
                this.StartOrStopIntercom(m_mapCurrentRClickPu);
            }
        }

        /// <summary>
        /// Builds the key used to look up, open, update and close media dialogs. It returns null
        /// when any of the three strings is empty or the channel number lies outside 0 to 0x101ff
        /// (0 to 66047); the strings must not be null since their Length is read. Callers set
        /// MediaDirection afterwards.
        /// </summary>
        public DialogParam BuildPuDialogParam(string SessionName, string Name, string DeviceID, int iChannelNo, object Owner = null)
        {
            if (SessionName.Length <= 0 || Name.Length <= 0 || DeviceID.Length <= 0)
            {
                return null;
            }
            // Example: 1 and 66047 pass, -1 and 66048 return null.
            if (iChannelNo < 0 || iChannelNo > 0x101ff)
            {
                return null;
            }

            DialogParam dialogParam = new DialogParam(m_globalParam);
            dialogParam.SessionName = SessionName;
            dialogParam.Name = Name;
            dialogParam.DeviceID = DeviceID;
            dialogParam.ChannelNo = iChannelNo;
            // Marks the dialog as owned by the map review component; Type and Owner are stored as
            // given.
            dialogParam.m_dialogOwner.ComponentType = GlobalParam.ComponentType.COMPONENT_TYPE_MAPREVIEW;
            dialogParam.m_dialogOwner.Type = 3;
            dialogParam.m_dialogOwner.Owner = Owner;

            return dialogParam;
        }

        /// <summary>
        /// Toggles transmission of the first channel of the right-clicked Pu. It needs at least one
        /// non-null channel entry, makes sure a video panel position is chosen, then lets
        /// OpenAV_MultiDialog open the dialog when none exists or close it when one does, using the
        /// media direction stored on the channel node.
        /// </summary>
        private void StartOrStopTransmission()
        {
            if (m_mapCurrentRClickPu == null || m_mapCurrentRClickPu.channel == null || m_mapCurrentRClickPu.channel.deviceInfo == null ||
                m_mapCurrentRClickPu.channel.deviceInfo.Count < 1 || m_mapCurrentRClickPu.channel.deviceInfo[0] == null)
                return;

            CuSession.Channel selectChannel = (CuSession.Channel)m_mapCurrentRClickPu.channel.deviceInfo[0];
            if (selectChannel != null)
            {
                // With neither position checked showVideoPanel would have no position to use, so
                // the right side becomes the default.
                if (!toolStripMenuItemDispVideo_Right.Checked && !toolStripMenuItemDispVideo_Bottom.Checked)
                {
                    toolStripMenuItemDispVideo_Right.Checked = true;
                }
                m_globalParam.mapPanel.showVideoPanel();

                // The channel node supplies the media direction; when the node cannot be found
                // (for instance a Pu inside a folder), nothing is opened.
                MapReviewTreeType channelNode = this.findChannelTreeNode(this.m_mapCurrentRClickPu.id, selectChannel.channelNo);

                if (channelNode != null)
                {
                    this.OpenAV_MultiDialog(selectChannel, channelNode.MediaDir);
                }
            }
        }

        /// <summary>
        /// 开启或者停止对讲
        /// </summary>
        private void StartOrStopIntercom(CuSession.Pu pu)
        {
            if (pu == null || pu.channel == null || pu.channel.deviceInfo == null || pu.channel.deviceInfo.Count < 1
                || pu.channel.deviceInfo[0] == null)
                return;

            DialogParam dialogParam = BuildPuDialogParam(m_globalParam.garnemexSession.DefaultSessionName,
                pu.Name, pu.id, 0);

            if (dialogParam == null)
                return;

            // 12 is the direction every intercom lookup in this control uses; OnRightClickPuNode
            // and onMapPointRClick read the state with the same value.
            dialogParam.MediaDirection = 12;

            if (!m_globalParam.dialogManager.IsOpenDialog(dialogParam))
            {
                m_globalParam.dialogManager.OpenDialog(dialogParam);
            }
            else
            {
                DialogNode dialogNode = m_globalParam.dialogManager.FindDialogNodeWithData(dialogParam);
                if (dialogNode != null)
                {
                    // The flag is set before CloseDialog so the dialog manager sees a user close,
                    // not a dropped connection.
                    dialogNode.ManuallyClose = true;
                }

                m_globalParam.dialogManager.CloseDialog(dialogParam);
            }
        }

        #region 与设备树操作相关
        /// <summary>
        /// 相应菜单操作相关的一些操作
        /// </summary>
        void mUnEnableMenuItem()
        {
        }


        /// <summary>
        /// The tree has a single root, the session node, added by showMapGpsPuTree; this returns it
        /// or null when the tree is empty.
        /// </summary>
        private TreeNode SessionNode
        {
            get
            {
                return treeViewGpsPu.Nodes.Count > 0 ? treeViewGpsPu.Nodes[0] : null;
            }
        }

        /// <summary>
        /// Returns the GPS flags for a Pu id, creating an all-false entry on first use, so it never
        /// returns null. The id match is exact and case-sensitive, while the tree lookups ignore
        /// case.
        /// </summary>
        private PuGpsTrackData mGetPuGpsTrackData(string puId)
        {
            foreach (var it in this.mOpenedPuGspList)
            {
                if (it.PuId.Equals(puId))
                {
                    return it;
                }
            }

            PuGpsTrackData gpsTrack = new PuGpsTrackData();
            gpsTrack.PuId = puId;
            gpsTrack.IsShowGps = false;
            gpsTrack.IsRecordGps = false;
            gpsTrack.IsShowTrack = false;

            this.mOpenedPuGspList.Add(gpsTrack);
            return gpsTrack;
        }
        /// <summary>
        /// Resets everything tied to the current session: the tree, the cached region limits, the
        /// saved per-Pu GPS flags, the dispatch selection and the GPS dialog status registry. A
        /// later showMapGpsPuTree then starts from default flags.
        /// </summary>
        public void clearPuTree()
        {
            this.treeViewGpsPu.Nodes.Clear();
            this.gpsLimitManage.Clear();
            mOpenedPuGspList.Clear();
            dispitchInit();
            MapReviewTreeType.GPSDialogStatusMgr.Clear();
        }


        /// <summary>
        /// Closes all three designer context menus.
        /// </summary>
        void CloseMenu()
        {
            contextMenuStripPu.Close();
            contextMenuStripServer.Close();
            contextMenuStripChannel.Close();
        }
        /// <summary>
        /// Depth-first search of a folder subtree. Folder nodes are only descended into, never
        /// matched; other nodes match when their Name equals the Pu id, ignoring case. The first
        /// match in tree order wins.
        /// </summary>
        private MapReviewTreeType findPuTreeNodeInGroupNode(MapReviewTreeType groupNode, CuSession.Pu pu)
        {
            for (int i = 0; i < groupNode.Nodes.Count; i++)
            {
                MapReviewTreeType node = (MapReviewTreeType)groupNode.Nodes[i];

                if (node.MapReviewNodeType == MapReviewTreeType.NodeType.PuFolder)
                {
                    MapReviewTreeType findedNode = findPuTreeNodeInGroupNode(node, pu);

                    if (findedNode != null)
                    {
                        return findedNode;
                    }
                }
                else if (pu.id.Equals(node.Name, StringComparison.CurrentCultureIgnoreCase))
                {
                    return node;
                }
            }

            return null;
        }
        /// <summary>
        /// Searches the whole tree below the session root, descending into nested folders; returns
        /// null for a null Pu or an empty tree.
        /// </summary>
        private MapReviewTreeType findPuTreeNode(CuSession.Pu puInfo)
        {
            if (puInfo == null || this.SessionNode == null)
            {
                return null;
            }

            for (int i = 0; i < SessionNode.Nodes.Count; i++)
            {
                MapReviewTreeType node = (MapReviewTreeType)SessionNode.Nodes[i];

                if (node.MapReviewNodeType == MapReviewTreeType.NodeType.PuFolder)
                {
                    MapReviewTreeType findedNode = findPuTreeNodeInGroupNode(node, puInfo);

                    if (findedNode != null)
                    {
                        return findedNode;
                    }
                }
                else if (puInfo.id.Equals(node.Name, StringComparison.CurrentCultureIgnoreCase))
                {
                    return node;
                }
            }
            return null;
        }
        /// <summary>
        /// Unlike the Pu overload, this checks only the session root's direct children, so a Pu
        /// placed inside a folder is not found here. findChannelTreeNode, OnGetPuZFYInfo,
        /// onMapPointRClick and onGpsDialogData rely on this overload.
        /// </summary>
        private MapReviewTreeType findPuTreeNode(string szPuId)
        {
            if (szPuId == null || this.SessionNode == null)
            {
                return null;
            }
            for (int i = 0; i < SessionNode.Nodes.Count; i++)
            {
                MapReviewTreeType node = (MapReviewTreeType)SessionNode.Nodes[i];

                if (node.MapReviewNodeType != MapReviewTreeType.NodeType.PuFolder && szPuId.Equals(node.Name, StringComparison.CurrentCultureIgnoreCase))
                {
                    return node;
                }
            }
            return null;
        }
        /// <summary>
        /// Finds the Pu node with the string overload, then the child whose ChannelNo equals
        /// iChannelNumber; null when either step fails.
        /// </summary>
        private MapReviewTreeType findChannelTreeNode(string szPuId, int iChannelNumber)
        {
            MapReviewTreeType puNode = this.findPuTreeNode(szPuId);
            if (puNode == null)
            {
                return null;
            }

            foreach (MapReviewTreeType node in puNode.Nodes)
            {
                if (iChannelNumber == node.ChannelNo)
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>
        /// 更新设备树的通道信息
        /// </summary>
        /// <param name="puNode"></param>
        /// <param name="puInfo"></param>
        private void UpdateTreeViewPuInfo(MapReviewTreeType puNode, CuSession.Pu puInfo)
        {
            for (int i = 0; i < puInfo.channel.DeviceCount && i < puInfo.channel.deviceInfo.Count; i++)
            {
                CuSession.Channel channelInfo = (CuSession.Channel)puInfo.channel.deviceInfo[i];

                if (channelInfo.channelNo >= 0 && channelInfo.channelNo <= 65535)
                {
                    CreateChannelTreeNode(puNode, channelInfo);
                }
            }
        }

        /// <summary>
        /// 创建通道树节点
        /// </summary>
        /// <param name="puNode"></param>
        /// <param name="channelInfo"></param>
        /// <returns></returns>
        private MapReviewTreeType CreateChannelTreeNode(MapReviewTreeType puNode, CuSession.Channel channelInfo)
        {
            MapReviewTreeType channelNode = null;

            if (channelInfo != null)
            {
                foreach (MapReviewTreeType node in puNode.Nodes)
                {
                    if (node.ChannelNo == channelInfo.channelNo)
                    {
                        channelNode = node;
                        channelNode.UpdateChannelInfo(channelInfo);
                        
                        if (m_globalParam != null && m_globalParam.garnemexSession != null && channelInfo.parent != null)
                        {
                            DialogParam dialogParam = this.BuildPuDialogParam(m_globalParam.garnemexSession.DefaultSessionName, channelInfo.parent.Name,
                                channelInfo.parent.id, channelInfo.channelNo);
                            // Leaving the loop here keeps the reused node's MediaDir unchanged,
                            // since no dialog key can be built.
                            if (dialogParam == null)
                            {
                                break;
                            }

                            dialogParam.MediaDirection = 10;
                            DialogNode dialogNode = m_globalParam.dialogManager.FindDialogNodeWithData(dialogParam);

                            // No dialog, or a dialog that has not begun transmitting, means the
                            // user's direction choice no longer applies.
                            if (dialogNode == null || dialogNode.GetBeginTrans() == false)
                            {
                                channelNode.MediaDir = this.getDefaultChannelMediaDirection();
                            }
                        }
                    }
                }
            }

            if (channelNode == null)
            {
                channelNode = new MapReviewTreeType(channelInfo);
                channelNode.ContextMenuStrip = contextMenuStripChannel;
                channelNode.MediaDir = this.getDefaultChannelMediaDirection();
                puNode.Nodes.Add(channelNode);

            }

            return channelNode;
        }

        /// <summary>
        /// Callback given to each Pu node for Zfy results. The text reaches the map point only
        /// while the node is shown on the map.
        /// </summary>
        private void OnPuGetZFYInfo(MapReviewTreeType node)
        {
            if (node == null)
            {
                return;
            }
            if (node.BShowOnMap)
            {
                if (m_globalParam != null && m_globalParam.mapReviewer != null)
                {

                    m_globalParam.mapReviewer.updatePuPointZfyInfo(node.Name, node.GetZFYNodeInfo().strZfyInfo);
                }
            }
        }

        #region 树状图相应的处理
        /// <summary>
        /// Callback given to folder nodes; applies the folder's new show flag to its whole subtree.
        /// Any other node type returns FAIL.
        /// </summary>
        private MapReviewTreeType.MapOperateResult MOnFolderGpsShownFlagChange(MapReviewTreeType node)
        {

            if (node.MapReviewNodeType == MapReviewTreeType.NodeType.PuFolder)
            {
                this.FolderShowCheck(node, node.BShowOnMap);
                return MapReviewTreeType.MapOperateResult.SUCCESS;

            }

            return MapReviewTreeType.MapOperateResult.FAIL;
        }

        /// <summary>
        /// Recursive walk applying bSelectAllPu to a subtree. An empty folder is always reset to
        /// false, since there is nothing to show; Pu nodes are told through OnParentCheckChange;
        /// channel nodes match neither branch and only their (empty) children are visited.
        /// </summary>
        private void FolderShowCheck(MapReviewTreeType node, bool bSelectAllPu)
        {
            if (node.MapReviewNodeType == MapReviewTreeType.NodeType.PuFolder)
            {
                //初始化节点的状态
                if (node.Nodes.Count == 0)
                {
                    node.initStatus(false);
                }
                else
                {
                    node.initStatus(bSelectAllPu);
                }
            }
            if (node.MapReviewNodeType == MapReviewTreeType.NodeType.NODETYPE_DEVICE)
            {
                node.OnParentCheckChange(bSelectAllPu);

            }

            for (int i = 0; i < node.Nodes.Count; i++)
            {
                MapReviewTreeType childNode = (MapReviewTreeType)node.Nodes[i];
                FolderShowCheck(childNode, bSelectAllPu);
            }
        }

        /// <summary>
        /// Callback given to the session root: its show flag is pushed through FolderShowCheck to
        /// every direct child. With no root there is nothing to do, and that counts as SUCCESS.
        /// </summary>
        private MapReviewTreeType.MapOperateResult MOnSessionGpsShownFlagChange(MapReviewTreeType node)
        {

            if (node.MapReviewNodeType == MapReviewTreeType.NodeType.NODETYPE_SESSION)
            {
                if (this.SessionNode == null)
                {
                    return MapReviewTreeType.MapOperateResult.SUCCESS;
                }

                bool bSelectAllPu = node.BShowOnMap;

                for (int i = 0; i < this.SessionNode.Nodes.Count; i++)
                {
                    MapReviewTreeType childNode = (MapReviewTreeType)this.SessionNode.Nodes[i];
                    this.FolderShowCheck(childNode, bSelectAllPu);
                }

                return MapReviewTreeType.MapOperateResult.SUCCESS;
            }

            return MapReviewTreeType.MapOperateResult.FAIL;
        }
        //子节点的check
        private MapReviewTreeType.MapOperateResult MOnGpsShownFlagChange(MapReviewTreeType node)
        {
            if (!b_map_init_success)
            {
                return MapReviewTreeType.MapOperateResult.UN_INIT;
            }
            if (node.MapReviewNodeType == MapReviewTreeType.NodeType.NODETYPE_DEVICE)
            {
                if (node.BShowOnMap)
                {
                    bool bResult = false;

                    // The map panel decides first; the GPS path below can turn a false result into
                    // success.
                    bResult = m_globalParam.mapPanel.OnShouldShowPuOnMap(node.Name, node.GetZFYNodeInfo());


                    // With GPS shown in the map and the node online, the GPS dialog is opened
                    // through mShowPuGps and the change counts as successful whatever the panel
                    // returned.
                    if (m_globalParam.config.IsShowGpsInMap && node.BOnline)
                    {
                        CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, node.Name);

                        mShowPuGps(pu);
                        bResult = true;
                    }

                    // The message appears only when both the panel and the GPS path failed,
                    // followed by FAIL so the node can undo its change.
                    if (bResult == false)
                    {
                        string strMsg = MultiLanguage.ConvertString("MapReview", "ShowGpsOnMapFalid", "在地图上显示GPS设备失败");
                        m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(strMsg), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                    }

                    if (bResult == false)
                    {
                        return MapReviewTreeType.MapOperateResult.FAIL;
                    }

                    return MapReviewTreeType.MapOperateResult.SUCCESS;

                }
                else
                {
                    // Hiding never fails: the panel forgets the point, and
                    // removeGpsPuAndCloseGpsDialog closes the GPS dialog and clears every GPS flag
                    // of the Pu.
                    m_globalParam.mapPanel.OnShouldNotShowPuOnMap(node.Name);

                    CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, node.Name);
                    this.removeGpsPuAndCloseGpsDialog(pu);

                    return MapReviewTreeType.MapOperateResult.SUCCESS;
                }

            }
            return MapReviewTreeType.MapOperateResult.FAIL;
        }
        #endregion

        /// <summary>
        /// Delivers a Zfy reply to the Pu node with that id; replies for Pu not among the session
        /// root's direct children are dropped.
        /// </summary>
        public void OnGetPuZFYInfo(bool bRc, string puId, GARNEMEX_PUCFG_ZFYInfo stZFYInfo)
        {
            MapReviewTreeType node = this.findPuTreeNode(puId);
            if (node == null)
            {
                return;
            }
            node.OnGetZfyInfo(bRc, stZFYInfo);
        }
        #endregion

        /// <summary>
        /// Builds the tree and searches indoor maps only on the first call, guarded by
        /// b_map_init_success; every call forwards OnMapInitSuccess to each direct child of the
        /// session root.
        /// </summary>
        internal void OnMapInitSuccess()
        {
            if (this.b_map_init_success == false)
            {
                this.b_map_init_success = true;
                showMapGpsPuTree();
                if (m_globalParam != null && m_globalParam.mapPanel != null)
                {
                    m_globalParam.mapPanel.SearchIndoorMap();
                }
            }

            if (this.SessionNode != null && this.SessionNode.Nodes.Count > 0)
            {
                foreach (var node in SessionNode.Nodes)
                {
                    ((MapReviewTreeType)node).OnMapInitSuccess();
                }
            }
        }
        /// <summary>
        /// After a login, indoor maps are searched again, but only once the map has been
        /// initialised.
        /// </summary>
        public void onSessionLoginOk()
        {
            if (this.b_map_init_success && m_globalParam != null && m_globalParam.mapPanel != null)
            {
                m_globalParam.mapPanel.SearchIndoorMap();
            }
        }
        /// <summary>
        /// Called when this view is selected; refreshes the reopen state of GPS dialogs kept by
        /// MapReviewTreeType.
        /// </summary>
        internal void BeSelected()
        {
            MapReviewTreeType.DoFreshGPSDialogReOpenStatus();

        }
        /// <summary>
        /// Registered with MapReviewTreeType in the constructor. It sends the Zfy request with the
        /// Pu id as UTF-8 bytes and returns whether the request call succeeded; the information
        /// itself is delivered later through OnGetPuZFYInfo.
        /// </summary>
        private bool GetZfyInfo(string szPuId)
        {
            return BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuGetPuZFYInfo(m_globalParam.garnemexSdkHandle, this.m_globalParam.garnemexSession.DefaultSession.session,
                Encoding.UTF8.GetBytes(szPuId)));

        }
        /// <summary>
        /// Returns an existing direct child of the session root whose Name equals the Pu id
        /// (case-sensitive), or a new node wired to MOnGpsShownFlagChange and OnPuGetZFYInfo. A new
        /// node is not added to the tree here; addPuNode does that.
        /// </summary>
        private MapReviewTreeType CreatePuTreeNode(CuSession.Pu puInfo)
        {
            MapReviewTreeType puNode = null;
            foreach (TreeNode node in this.SessionNode.Nodes)
            {
                if (node.Name == puInfo.id)
                {
                    puNode = node as MapReviewTreeType;
                    break;
                }
            }
            if (puNode == null)
            {
                puNode = new MapReviewTreeType(puInfo, MOnGpsShownFlagChange, OnPuGetZFYInfo);
                // Status changes of the node's GPS dialog are shown through
                // DeleOnOpenGPSDialogStatusChange.
                puNode.OnGpsDailogStatusChange = DeleOnOpenGPSDialogStatusChange;
            }
            return puNode;
        }

        /// <summary>
        /// 更新设备GPS通道打开状态的显示
        /// </summary>
        /// <param name="type"></param>
        private void DeleOnOpenGPSDialogStatusChange(MapReviewTreeType.GPSDialogStatusMgr.GPSDialogStatus type, object tag)
        {
            MapReviewTreeType node = tag as MapReviewTreeType;
            if (node == null)
            {
                return;
            }
            string strFlag = "";
            // Statuses not listed leave the marker empty, which removes it from the map text.
            switch (type)
            {
                case MapReviewTreeType.GPSDialogStatusMgr.GPSDialogStatus.GPS_STATUS_CLOSED:
                    strFlag = "x";
                    break;
                case MapReviewTreeType.GPSDialogStatusMgr.GPSDialogStatus.GPS_STATUS_NEED_REOPEN:
                    strFlag = "√!...";
                    break;
                case MapReviewTreeType.GPSDialogStatusMgr.GPSDialogStatus.GPS_STATUS_OPENING:
                    strFlag = "...";
                    break;
                case MapReviewTreeType.GPSDialogStatusMgr.GPSDialogStatus.GPS_STATUS_OPEN_FAIL:
                    strFlag = "!!!";
                    break;
                case MapReviewTreeType.GPSDialogStatusMgr.GPSDialogStatus.GPS_STATUS_OPEN_SUCCESS:
                    strFlag = "√";
                    break;
                default:
                    break;
            }

            node.gpsDialogStatus = strFlag;
            if (node.BGPSDataHasVaildData())
            {
                CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, node.Name);
                this.onGpsDialogData(pu, node.GpsDataRecord.param, node.GpsDataRecord.data);
            }

            Console.WriteLine("node name {0}, GPS status {1} ", node.Name, type);
        }


        /// <summary>
        /// Adds a node for a Pu not yet in the tree and returns it. It returns null when the Pu is
        /// already present anywhere in the tree or there is no session root, so callers treat null
        /// as nothing added. Flags saved in mOpenedPuGspList are copied into the Pu first, so a
        /// rebuild keeps the user's GPS choices.
        /// </summary>
        private MapReviewTreeType addPuNode(CuSession.Pu puInfo)
        {
            if (this.findPuTreeNode(puInfo) != null)
            {
                return null;
            }

            if (SessionNode == null)
            {
                return null;
            }

            PuGpsTrackData gpsTrack = this.mGetPuGpsTrackData(puInfo.id);

            puInfo.m_bShowGps = gpsTrack.IsShowGps;
            puInfo.m_bShowTrack = gpsTrack.IsShowTrack;
            puInfo.m_bRecordGps = gpsTrack.IsRecordGps;

            MapReviewTreeType puNode = CreatePuTreeNode(puInfo);

            // A reused node may carry another menu; every Pu node gets contextMenuStripPu.
            if (puNode.ContextMenuStrip != contextMenuStripPu)
            {
                puNode.ContextMenuStrip = contextMenuStripPu;
            }

            UpdateTreeViewPuInfo(puNode, puInfo);

            // The Pu goes under its folder when PuGroup knows one and that folder is in the tree;
            // a Pu without folder, or whose folder node is missing, goes under the session root.
            // Either way it is inserted at index 0.
            PuGroup.PuFolder puFolder = this.m_globalParam.puGroup.getPuFolderOnPuId(puInfo.id);

            if (puFolder == null)
            {
                SessionNode.Nodes.Insert(0, puNode);
            }
            else
            {
                MapReviewTreeType parentNode = this.getPuFolderNode(SessionNode, puFolder.id);

                if (parentNode != null)
                {
                    parentNode.Nodes.Insert(0, puNode);
                }
                else
                {
                    this.SessionNode.Nodes.Insert(0, puNode);
                }
            }

            return puNode;
        }

        /// <summary>
        /// Depth-first search for a folder node whose Tag (the folder id) equals szFolderID,
        /// ignoring case. Every child must be a MapReviewTreeType, since the foreach casts each
        /// one.
        /// </summary>
        private MapReviewTreeType getPuFolderNode(TreeNode parentNode, string szFolderID)
        {
            foreach (MapReviewTreeType node in parentNode.Nodes)
            {
                if (node.MapReviewNodeType == MapReviewTreeType.NodeType.PuFolder)
                {
                    if (((string)node.Tag).Equals(szFolderID, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return node;
                    }
                    else
                    {
                        MapReviewTreeType foundChildNode = this.getPuFolderNode(node, szFolderID);

                        if (foundChildNode != null)
                        {
                            return foundChildNode;
                        }
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Applies a Pu change notification: each listed Pu gets a node if it has none, its online
        /// state and channels are refreshed, and online Pu take the session root's show flag. When
        /// no node can be found or added the method returns at once.
        /// </summary>
        public void onNotifyPuChannel(ArrayList puList)
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            MapReviewTreeType sessionNode = this.GetSessionNode();

            foreach (CuSession.Pu pu in puList)
            {
                MapReviewTreeType node = this.findPuTreeNode(pu);
                if (node == null)
                {
                    node = this.addPuNode(pu);
                }
                if (node == null)
                {
                    return;
                }

                this.freshPuOnlineInfo(node, pu);

                //有些设备不在PuGroup中，这些设备需要保持和session节点一致。
                if (sessionNode != null)
                {
                    // Only online Pu follow the session root's show flag; offline ones keep their
                    // current state.
                    if (pu.onlineStatus)
                    {
                        node.ParamsSetShowOnMap(sessionNode.BShowOnMap);
                        pu.m_bShowGps = node.BShowOnMap;
                    }
                }
            }

            // Re-checks dispatch-selected nodes, since new or moved nodes start unchecked.
            this.freshDispitchSelectedPuTreeNodeStatus();
        }
        /// <summary>
        /// An unexpected GPS dialog close lets the node's status manager schedule a reopen.
        /// </summary>
        internal void onGpsDialogClosed(CuSession.Pu parent)
        {

            MapReviewTreeType node = this.findPuTreeNode(parent);
            if (node != null)
            {
                Console.WriteLine("GPS 通道被意外关闭");
                node.DlgStatusMgr.ReOpen();


            }

        }
        /// <summary>
        /// Reports the outcome of opening a GPS dialog to the node's status manager. On failure,
        /// when the node has no valid GPS data yet, GPS info is requested directly from the SDK
        /// using the dialog's channel number minus 65536.
        /// </summary>
        internal void onOpenGpsDialogHasResult(bool result, Dialog gpsDlg, CuSession.Pu parent, int rcCode = 0)
        {

            MapReviewTreeType node = this.findPuTreeNode(parent);
            if (node != null && node.DlgStatusMgr != null)
            {

                node.DlgStatusMgr.OnOpenGPSHasResult(result, rcCode);
                if (!result && !node.BGPSDataHasVaildData())
                {
                    BVSDKAdapter.ManagedLayer_CuGetPuGpsInfo(m_globalParam.garnemexSdkHandle, this.m_globalParam.garnemexSession.DefaultSession.session,
                    Encoding.UTF8.GetBytes(parent.id), gpsDlg.channel.channelNo - 65536);
                }
            }
        }

        /// <summary>
        /// Acts only when the online state changed: node info and channels are refreshed, then the
        /// node moves to the top of its parent. Under a folder it is reinserted at index 0 of that
        /// folder; under a NODETYPE_DEVICE parent it is reinserted at index 0 of the session root;
        /// any other parent leaves it where it is.
        /// </summary>
        private void freshPuOnlineInfo(MapReviewTreeType node, CuSession.Pu pu)
        {
            if (node.BOnline != pu.onlineStatus)
            {
                node.UpdatePuInfo(pu);
                this.UpdateTreeViewPuInfo(node, pu);

                MapReviewTreeType parentNode = (MapReviewTreeType)node.Parent;

                if (parentNode == null)
                {
                    return;
                }

                if (parentNode.MapReviewNodeType == MapReviewTreeType.NodeType.PuFolder)
                {
                    parentNode.Nodes.Remove(node);
                    parentNode.Nodes.Insert(0, node);
                }
                else if (parentNode.MapReviewNodeType == MapReviewTreeType.NodeType.NODETYPE_DEVICE)
                {
                    this.SessionNode.Nodes.Remove(node);
                    this.SessionNode.Nodes.Insert(0, node);
                }
            }
        }

        /// <summary>
        /// Re-checks the nodes whose ids are in the dispatch selection after the tree changed.
        /// isAfterCheck is cleared for the duration so treeViewGpsPu_AfterCheck ignores these
        /// programmatic checks and does not animate markers or edit the list. Only the session
        /// root's direct children are compared, ignoring case; ids with no match are removed from
        /// the selection.
        /// </summary>
        private void freshDispitchSelectedPuTreeNodeStatus()
        {
            if (treeViewGpsPu.Nodes.Count > 0 && _szmap_selectd_puid != null)
            {
                isAfterCheck = false;
                bool selected = false;
                string puid = "";
                for (int i = 0; i < _szmap_selectd_puid.Count; i++)
                {
                    puid = _szmap_selectd_puid[i];
                    foreach (MapReviewTreeType node in treeViewGpsPu.Nodes[0].Nodes)
                    {
                        if (node.Name.Equals(puid, StringComparison.CurrentCultureIgnoreCase))
                        {
                            node.Checked = true;
                            selected = true;
                            break;
                        }
                    }
                    if (!selected)
                    {
                        _szmap_selectd_puid.Remove(puid);
                    }
                }
                isAfterCheck = true;

            }
        }

        /// <summary>
        /// Same as SessionNode but typed as MapReviewTreeType, or null when the tree is empty or
        /// the root has another type.
        /// </summary>
        private MapReviewTreeType GetSessionNode()
        {
            return ((treeViewGpsPu.Nodes.Count > 0) ? treeViewGpsPu.Nodes[0] : null) as MapReviewTreeType;

        }
        /// <summary>
        /// Rebuilds the tree: an empty tree without a session, otherwise the one session root, then
        /// all folders from PuGroup, then a node for each Pu that has channels. Each Pu node takes
        /// the root's show flag, and dispatch checks are restored at the end.
        /// </summary>
        public void showMapGpsPuTree()
        {
            if (this.b_map_init_success == false)
            {
                return;
            }
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                treeViewGpsPu.Nodes.Clear();
                return;
            }

            // The root is created once and reused, so its own show flag survives rebuilds.
            if (treeViewGpsPu.Nodes.Count == 0)
            {
                MapReviewTreeType sessionNode = new MapReviewTreeType(m_globalParam.garnemexSession, this.MOnSessionGpsShownFlagChange);
                this.treeViewGpsPu.Nodes.Add(sessionNode);
            }

            MapReviewTreeType mapReviewSessionNode = this.GetSessionNode();

            // The tree stays hidden while the root's children are cleared and rebuilt and is shown
            // again after the last Pu is added.
            this.treeViewGpsPu.Visible = false;
            this.SessionNode.Nodes.Clear();

            // A folder whose parent has not been added yet is moved to the end of the shared
            // PuFolderList and the index steps back, so the folder now at i is tried next.
            // Example: [B (parent A), A] becomes [A, B] with i back at 0; A goes under the root,
            // then B under A. This reorders PuGroup's list itself.
            for (int i = 0; i < m_globalParam.puGroup.PuFolderList.Count; i++)
            {
                PuGroup.PuFolder puFolder = (PuGroup.PuFolder)m_globalParam.puGroup.PuFolderList[i];

                MapReviewTreeType puFolderNode = new MapReviewTreeType(this.MOnFolderGpsShownFlagChange);
                puFolderNode.Text = puFolder.name;
                puFolderNode.Tag = puFolder.id;

                if (puFolder.parent == null)
                {
                    mapReviewSessionNode.Nodes.Add(puFolderNode);
                    continue;
                }
                else
                {
                    MapReviewTreeType localParentNode = getLocalFolderNode(mapReviewSessionNode, puFolder.parent.id);

                    if (localParentNode == null)
                    {
                        m_globalParam.puGroup.PuFolderList.Remove(puFolder);
                        m_globalParam.puGroup.PuFolderList.Add(puFolder);
                        i--;
                        continue;
                    }
                    else
                    {
                        localParentNode.Nodes.Add(puFolderNode);
                        continue;
                    }
                }
            }

            MapReviewTreeType gpsPuNode = null;

            // Pu without any channel entry get no node.
            foreach (CuSession.Pu pu in m_globalParam.garnemexSession.PuList)
            {
                if (pu.channel.deviceInfo.Count > 0)
                {
                    gpsPuNode = this.addPuNode(pu);

                    if (gpsPuNode != null)
                    {
                        if (mapReviewSessionNode != null)
                        {
                            // New Pu nodes copy the root's flag, and the Pu's m_bShowGps follows
                            // the node.
                            gpsPuNode.ParamsSetShowOnMap(mapReviewSessionNode.BShowOnMap);
                            pu.m_bShowGps = gpsPuNode.BShowOnMap;
                        }
                    }
                }
            }

            this.treeViewGpsPu.Visible = true;

            if (this.SessionNode != null)
            {
                this.SessionNode.Expand();
            }

            this.freshDispitchSelectedPuTreeNodeStatus();
        }

        /// <summary>
        /// In my local cache to find the PuSet node
        /// </summary>
        /// <returns></returns>
        private MapReviewTreeType getLocalFolderNode(MapReviewTreeType parentNode, string folderId)
        {
            for (int i = 0; i < parentNode.Nodes.Count; i++)
            {
                MapReviewTreeType node = (MapReviewTreeType)parentNode.Nodes[i];

                if (node.MapReviewNodeType == MapReviewTreeType.NodeType.PuFolder)
                {
                    if (((string)node.Tag).Equals(folderId, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return node;
                    }

                    MapReviewTreeType childNode = getLocalFolderNode(node, folderId);

                    if (childNode != null)
                    {
                        return childNode;
                    }
                }
            }

            return null;
        }


        private void treeViewGpsPu_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (this.m_globalParam.mapReviewer == null)
            {
                return;
            }
            int nLevel = treeViewGpsPu.SelectedNode.Level;
        }

        /// <summary>
        /// Single handler for every mMenuMap item, chosen by sender. Each branch reads the handles
        /// and object kind stored by the last map click, and the method ends by saving all custom
        /// marks, so every change reaches the files immediately. The end-point branch calls this
        /// method again for the edit and settings items, which saves more than once.
        /// </summary>
        private void mMenuItemMapClick(object sender, EventArgs e)
        {
            if (this.m_globalParam.mapReviewer == null)
            {
                string strMsg = MultiLanguage.ConvertString("SHOW_BOX_MSG", "MAP_NOT_INIT", "地图未初始化");
                CuToInterface.showWinMsgBox(strMsg, MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }
            if (sender == mMenuItemAddMapPoint)
            {
                // The new point goes to the right-click position unless the dialog supplies other
                // coordinates.
                mMarkAddPoint(mLastMapRClickPos);
            }
            else if (sender == mMenuItemEditMapPoint)
            {
                if (mLastSelectMapObjectType == SelraRix.MapObjectType.MAP_OBJECT_TYPE_POINT)
                {
                    CustomMapMarkPoint mark = m_globalParam.localData.mapCustomMarkPoint.GetMark(mLastMapRClickPointHandle);
                    mMarkEditPoint(mark, mLastMapRClickPointHandle);
                }
            }
            else if (sender == mMenuItemDelMapPoint)
            {
                if (mLastSelectMapObjectType == SelraRix.MapObjectType.MAP_OBJECT_TYPE_POINT)
                {
                    CustomMapMarkPoint mark = m_globalParam.localData.mapCustomMarkPoint.GetMark(mLastMapRClickPointHandle);
                    mMarkDelPoint(mark);
                }
            }
            else if (sender == mMenuItemEnableDragMapPoint)
            {
                if (mLastSelectMapObjectType == SelraRix.MapObjectType.MAP_OBJECT_TYPE_POINT)
                {
                    CustomMapMarkPoint mark = m_globalParam.localData.mapCustomMarkPoint.GetMark(mLastMapRClickPointHandle);
                    // Dragging is stored on the mark and passed to the map for the same handle.
                    mark.IsDragAble = mMenuItemEnableDragMapPoint.Checked;
                    m_globalParam.mapReviewer.UpdateCustomMapPoint(m_globalParam.bvMapHandle, mLastMapRClickPointHandle, mark.IsDragAble);
                }
            }
            else if (sender == mMenuItemLineStartPoint)
            {
                // After this the menu offers the end-point item instead of the start-point item.
                mMapLineStartPos = mLastMapRClickPos;
                mLineIsStartPoint = false;
            }
            else if (sender == mMenuItemLineEndPoint)
            {
                // Id built from "CM_", a time stamp in the yyMMddhhmmssfff format and a random
                // number from 0 to 999, so lines created in the same millisecond still differ.
                string lineId = "CM_" + DateTime.Now.ToString("yyMMddhhmmssfff") + new Random().Next(1000).ToString();

                BVMapAdapter.BVMAP_LineOptions options = new BVMapAdapter.BVMAP_LineOptions();
                options.iWeight = 2;
                options.iStyle = 1;
                options.iColor = 1;
                options.fOpacity = 1.0F;
                List<BVMapAdapter.BVMAP_Point> pointList = new List<BVMapAdapter.BVMAP_Point>();
                pointList.Add(mMapLineStartPos);
                pointList.Add(mLastMapRClickPos);

                IntPtr lineHand = IntPtr.Zero;
                // The line gets an empty name and description; the map handle comes back through
                // lineHand.
                m_globalParam.mapReviewer.CreateLine(IntPtr.Zero, ref lineHand, lineId, string.Empty, string.Empty, options, pointList);

                // The new line becomes the selected object, so the two calls below act on it: edit
                // mode is switched on (Checked is set first because that branch reads it) and the
                // settings dialog opens.
                mLineIsStartPoint = true;
                mLastSelectMapObjectType = SelraRix.MapObjectType.MAP_OBJECT_TYPE_LINE;
                mLastMapRClickLineHandle = lineHand;
                mMenuItemLineEnableEdit.Checked = true;
                mMenuItemMapClick(mMenuItemLineEnableEdit, e);

                mMenuItemMapClick(mMenuItemLineSetting, e);
            }
            else if (sender == mMenuItemLineDelete)
            {
                // A custom line is found through mLastMapRClickLineHandle, a point line through
                // mLoadFromMarkPonintLineHandle; which one is used follows the last selected kind.
                if (mLastSelectMapObjectType == SelraRix.MapObjectType.MAP_OBJECT_TYPE_LINE)
                {
                    CustomMapMarkLine mark = m_globalParam.localData.mapCustomMarkLine.GetMark(mLastMapRClickLineHandle);
                    mMarkDelLine(mark);
                }
                else if (mLastSelectMapObjectType == SelraRix.MapObjectType.MAP_OBJECT_TYPE_POINT_LINE)
                {
                    CustomMapMarkPointLine mark = m_globalParam.localData.mapCustomMarkPointLine.GetMark(mLoadFromMarkPonintLineHandle);
                    this.mMarkDelPointLine(mark);
                }
            }
            else if (sender == mMenuItemLinePointDelete)
            {
                //目前并没有实际功能
            }
            else if (sender == mMenuItemLineSetting)
            {
                if (mLastSelectMapObjectType == SelraRix.MapObjectType.MAP_OBJECT_TYPE_LINE)
                {
                    CustomMapMarkLine mark = m_globalParam.localData.mapCustomMarkLine.GetMark(mLastMapRClickLineHandle);
                    mMarkLineSetting(mark, mLastMapRClickLineHandle);
                }
                else if (mLastSelectMapObjectType == SelraRix.MapObjectType.MAP_OBJECT_TYPE_POINT_LINE)
                {
                    CustomMapMarkPointLine mark = m_globalParam.localData.mapCustomMarkPointLine.GetMark(mLoadFromMarkPonintLineHandle);
                    mMarkPointLineSetting(mark, mLoadFromMarkPonintLineHandle);
                }
            }
            else if (sender == mMenuItemLineEnableEdit)
            {
                // Switching edit mode is stored on the line and passed to the map. When edit mode
                // is switched off, the line's points are read back from the map into PointList, so
                // points moved on the map are kept.
                if (mLastSelectMapObjectType == SelraRix.MapObjectType.MAP_OBJECT_TYPE_LINE)
                {
                    CustomMapMarkLine line = m_globalParam.localData.mapCustomMarkLine.GetMark(mLastMapRClickLineHandle);
                    if (line != null)
                    {
                        ((CustomMapMarkLineBase)line).IsEditAble = mMenuItemLineEnableEdit.Checked;
                        m_globalParam.mapReviewer.UpdateCustomMapLine(m_globalParam.bvMapHandle, mLastMapRClickLineHandle, mMenuItemLineEnableEdit.Checked);
                        //不可拖拽时取点
                        if (!((CustomMapMarkLineBase)line).IsEditAble)
                        {
                            BVMapAdapter.BVMAP_LineParam lineParam = new BVMapAdapter.BVMAP_LineParam();
                            // The map returns a pointer to iPoint consecutive BVMAP_Point
                            // structures. Each is copied and the pointer advanced by the structure
                            // size; with a 16-byte structure and 3 points the reads are at offsets
                            // 0, 16 and 32.
                            if (BVMapAdapter.Success(BVMapAdapter.ManagedLayer_BVMapGetLineParam(m_globalParam.bvMapHandle, mLastMapRClickLineHandle, ref lineParam)))
                            {
                                IntPtr ptPoint = lineParam.pPoint;
                                line.PointList.Clear();
                                for (int i = 0; i < (int)lineParam.iPoint; i++)
                                {
                                    BVMapAdapter.BVMAP_Point point = (BVMapAdapter.BVMAP_Point)Marshal.PtrToStructure(
                                        ptPoint, typeof(BVMapAdapter.BVMAP_Point));
                                    line.PointList.Add(point);

                                    ptPoint = ptPoint + Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_Point));
                                }
                            }
                        }
                    }
                }
            }
            else if (sender == mMenuItemLineImportFromGPSFile)
            {
                // The file form is given the shared object; OK or Yes adds and updates the
                // imported line, any other result deletes it.
                FormMapCustomLineFromFile frm = new FormMapCustomLineFromFile();
                frm.mGlobalParam = m_globalParam;
                DialogResult dlgRc = frm.ShowDialog();
                if (dlgRc == DialogResult.OK || dlgRc == DialogResult.Yes)
                {
                    frm.AddLine();
                    frm.UpdateLine();
                }
                else
                {
                    frm.DeleteLine();
                }
            }
            else if (sender == mMenuItemLineCreateFromMarkPoint)
            {
                // CheckOnClick has already flipped Checked, and this flip keeps the mirror field
                // in step. When the item is now checked, the selection kind becomes POINT_LINE so
                // onMapPointLClick starts collecting points; the zero handle makes the next
                // clicked point start a new line.
                mLoadFromMarkPointIsChecked = !mLoadFromMarkPointIsChecked;
                if (mMenuItemLineCreateFromMarkPoint.Checked)
                {
                    mLastSelectMapObjectType = SelraRix.MapObjectType.MAP_OBJECT_TYPE_POINT_LINE;
                }
                mLoadFromMarkPonintLineHandle = IntPtr.Zero;
            }
            else if (sender == mMenuItemLineCreateFromMarkPoint_AddPoint)
            {
                if (mLastSelectMapObjectType == SelraRix.MapObjectType.MAP_OBJECT_TYPE_POINT_LINE)
                {
                    CustomMapMarkPointLine mark = m_globalParam.localData.mapCustomMarkPointLine.GetMark(mLoadFromMarkPonintLineHandle);
                    this.mMarkPointLineUpdate(mark, mLoadFromMarkPonintLineHandle);
                }
            }
            else if (sender == mMenuItemMarkPointLineDelLastPoint)
            {
                // Drops the last point while more than one remains; once one point or none is
                // left, the line is removed from the map and the store and connect mode ends.
                // Example: 3 points leave 2 and the line is redrawn; 2 points leave 1 and the line
                // is deleted.
                if (mLastSelectMapObjectType == SelraRix.MapObjectType.MAP_OBJECT_TYPE_POINT_LINE)
                {
                    CustomMapMarkPointLine mark = m_globalParam.localData.mapCustomMarkPointLine.GetMark(mLoadFromMarkPonintLineHandle);
                    if (mark != null)
                    {
                        if (mark.PointList.Count > 1)
                        {
                            CustomMapMarkPoint delPoint = mark.PointList[mark.PointList.Count - 1];
                            mark.Remove(delPoint);

                            m_globalParam.mapReviewer.UpdateCustomMapLine(IntPtr.Zero, mLoadFromMarkPonintLineHandle, mark);
                        }
                        if (mark.PointList.Count <= 1)
                        {
                            m_globalParam.mapReviewer.DeleteMapLine(IntPtr.Zero, mLoadFromMarkPonintLineHandle);
                            m_globalParam.localData.mapCustomMarkPointLine.DelMark(mark);
                            mLoadFromMarkPointIsChecked = false;
                            mLoadFromMarkPonintLineHandle = IntPtr.Zero;
                        }
                    }
                }
            }
            else if (sender == mMenuItemLineImportFromOtherXml)
            {
                // The chosen file's extension decides the import: .kml is parsed by mInputKml,
                // which saves by itself, so that branch returns before the save at the end.
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Multiselect = false;// 是否可以多选 Multiselect为false
                dlg.Filter = "地图标记文件|*.bml|谷歌地球标记文件|*.kml|所有文件|*.*";
                DialogResult dlgRc = dlg.ShowDialog();
                if (dlgRc == DialogResult.OK || dlgRc == DialogResult.Yes)
                {
                    string openFileName = dlg.FileName;
                    if (openFileName.EndsWith(".kml", StringComparison.CurrentCultureIgnoreCase))
                    {
                        mInputKml(openFileName);
                        return;
                    }
                    else if (openFileName.EndsWith(".bml", StringComparison.CurrentCultureIgnoreCase))
                    {
                        List<string> fileList = new List<string>();
                        // For a .bml file, InputMapMarkData returns the paths it produced; null
                        // means nothing could be read and the import stops.
                        List<string> xmlList = m_globalParam.localData.InputMapMarkData(openFileName);
                        if (xmlList == null)
                        {
                            return;
                        }
                        // Paths ending in .xml are imported as mark files; every other file is
                        // moved into MonitorMapDataLocation, except when a file of that name is
                        // already there.
                        foreach (string xml in xmlList)
                        {
                            if (xml.EndsWith(".xml", StringComparison.CurrentCultureIgnoreCase))
                            {
                                fileList.Add(xml);
                            }
                            else
                            {
                                FileInfo xmlInfo = new FileInfo(xml);
                                string file = string.Format("{0}\\{1}", m_globalParam.localData.MonitorMapDataLocation, xmlInfo.Name);
                                if (!File.Exists(file))
                                {
                                    File.Move(xml, file);
                                }
                            }
                        }

                        // Each .xml file is offered to the point, line and point line loaders in
                        // turn by mImport.
                        foreach (string fileName in fileList)
                        {
                            mImport(fileName);
                        }
                    }
                }
            }
            else if (sender == mMenuItemLineExportFromOtherXml)
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = "地图标记文件|*.bml|所有文件|*.*";
                DialogResult dlgRc = dlg.ShowDialog();

                if (dlgRc == DialogResult.OK || dlgRc == DialogResult.Yes)
                {
                    // The marks are saved first so the export contains the current state.
                    SaveMapMarks();
                    string strText = m_globalParam.localData.ExportMapMarkData(dlg.FileName) ? "导出成功" : "导出失败";
                    SelraRix.Event.EventRecord eventRecord = new SelraRix.Event.EventRecord(strText);
                    m_globalParam.cuToInterface.showMessageBox(eventRecord, CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                }
            }
            else if (sender == mMenuItemMarkManager)
            {
                // The manager form is shared and shown non-modally. Its callback receives a point,
                // a point line or a line (the first non-null one is used) plus an operation, and
                // returns whether that operation succeeded.
                FormMapMarkManager form = FormMapMarkManager.Instance();
                form.OnSelectMark = (point, potLine, line, type) =>
                {
                    if (type == FormMapMarkManager.OnOptType.ShowInMapCenter)
                    {
                        BVMapAdapter.BVMAP_Point bvmapPoint = new BVMapAdapter.BVMAP_Point();
                        // 360 marks "no position", since latitude stays within ±90 and longitude
                        // within ±180. The centre is the middle point: index Count / 2, so 5
                        // points give index 2 and 4 points also give index 2. An empty line keeps
                        // 360 and the callback returns false.
                        bvmapPoint.dLng = 360;
                        bvmapPoint.dLat = 360;
                        if (point != null)
                        {
                            bvmapPoint = point.Pos;
                        }
                        else if (potLine != null)
                        {
                            if (potLine.PointList.Count > 0)
                            {
                                bvmapPoint = potLine.PointList[potLine.PointList.Count / 2].Pos;
                            }
                        }
                        else if (line != null)
                        {
                            if (line.PointList.Count > 0)
                            {
                                bvmapPoint = line.PointList[line.PointList.Count / 2];
                            }
                        }
                        if (!bvmapPoint.dLat.Equals(360) && !bvmapPoint.dLng.Equals(360))
                        {
                            m_globalParam.mapReviewer.CenterMapPoint(bvmapPoint);
                            return true;
                        }
                        return false;
                    }
                    else if (type == FormMapMarkManager.OnOptType.AddMarkPoint)
                    {
                        // The add dialog starts with 360 in both coordinates; mMarkAddPoint uses
                        // whatever the user enters instead when both values are non-zero.
                        BVMapAdapter.BVMAP_Point bvmapPoint = new BVMapAdapter.BVMAP_Point();
                        bvmapPoint.dLat = 360;
                        bvmapPoint.dLng = 360;

                        return mMarkAddPoint(bvmapPoint);
                    }
                    else if (type == FormMapMarkManager.OnOptType.EditMarkPointLinePots)
                    {
                        // The point list editor opens once for every reference of the line on the
                        // monitor map.
                        foreach (MapObjectMatchData data in ((CustomMapMarkLineBase)potLine).RefList)
                        {
                            if (data.Parent == MapObjectParent.MAP_OBJECT_PARENT_MONITOR)
                            {
                                this.mMarkPointLineUpdate(potLine, data.hand);
                            }
                        }
                        return true;
                    }
                    else if (type == FormMapMarkManager.OnOptType.Edit)
                    {
                        // Editing opens the dialog once per monitor map reference of the object;
                        // references on the playback map are skipped.
                        if (point != null)
                        {
                            foreach (MapObjectMatchData data in point.RefList)
                            {
                                if (data.Parent == MapObjectParent.MAP_OBJECT_PARENT_MONITOR)
                                {
                                    this.mMarkEditPoint(point, data.hand);
                                }
                            }
                            return true;
                        }
                        else if (potLine != null)
                        {
                            foreach (MapObjectMatchData data in ((CustomMapMarkLineBase)potLine).RefList)
                            {
                                if (data.Parent == MapObjectParent.MAP_OBJECT_PARENT_MONITOR)
                                {
                                    this.mMarkPointLineSetting(potLine, data.hand);
                                }
                            }
                            return true;
                        }
                        else if (line != null)
                        {
                            foreach (MapObjectMatchData data in ((CustomMapMarkLineBase)line).RefList)
                            {
                                if (data.Parent == MapObjectParent.MAP_OBJECT_PARENT_MONITOR)
                                {
                                    this.mMarkLineSetting(line, data.hand);
                                }
                            }
                            return true;
                        }
                    }
                    else if (type == FormMapMarkManager.OnOptType.Del)
                    {
                        // Deletion removes the object from every map it is referenced on and from
                        // its store.
                        if (point != null)
                        {
                            return this.mMarkDelPoint(point);
                        }
                        else if (potLine != null)
                        {
                            return this.mMarkDelPointLine(potLine);
                        }
                        else if (line != null)
                        {
                            return this.mMarkDelLine(line);
                        }
                    }
                    // An unknown operation, or no object at all, reports failure.
                    return false;

                };
                form.TopMost = true;
                form.Show();
            }
            SaveMapMarks();
        }

        /// <summary>
        /// Writes the custom points, lines and point lines to their files of the user's data folder.
        /// </summary>
        public void SaveMapMarks()
        {
            m_globalParam.localData.mapCustomMarkPoint.SaveMapCustomMark(m_globalParam.localData.MapCustomMarkFileLocation);
            m_globalParam.localData.mapCustomMarkLine.SaveMapCustomMark(m_globalParam.localData.MapCustomMarkLineFileLocation);
            m_globalParam.localData.mapCustomMarkPointLine.SaveMapCustomMark(m_globalParam.localData.MapCustomMarkPointLineFileLocation);
        }

        /// <summary>
        /// 增加一个地图标记点
        /// </summary>
        /// <param name="point"></param>
        private bool mMarkAddPoint(BVMapAdapter.BVMAP_Point point)
        {
            int rc = -1;
            FormMapCustomPoint f = new FormMapCustomPoint();
            f.Text = MultiLanguage.ConvertString(f.GetType().Name, "CustomMarkAddFormText", "添加标记");
            f.Lat = point.dLat;
            f.Lng = point.dLng;
            f.TopMost = true;
            DialogResult dlgRc = f.ShowDialog();
            if (dlgRc == DialogResult.Yes || dlgRc == DialogResult.OK)
            {
                // Both coordinates from the dialog must be non-zero to replace the given position;
                // with Lat 0 and Lng 116 the original point is used.
                if (f.Lat != 0 && f.Lng != 0)
                {
                    BVMapAdapter.BVMAP_Point tmpPoint = new BVMapAdapter.BVMAP_Point();
                    tmpPoint.dLat = f.Lat;
                    tmpPoint.dLng = f.Lng;
                    rc = m_globalParam.mapReviewer.AddCustomMapPoint(IntPtr.Zero, f.MarkID, f.MarkName, tmpPoint, f.MarkIco, "");
                }
                else
                {
                    rc = m_globalParam.mapReviewer.AddCustomMapPoint(IntPtr.Zero, f.MarkID, f.MarkName, point, f.MarkIco, "");
                }
            }
            return BVSDKAdapter.SUCCEEDED(rc);
        }

        /// <summary>
        /// 配置地图标记点
        /// </summary>
        /// <param name="mark"></param>
        /// <param name="markHandle"></param>
        /// <returns></returns>
        private CustomMapMarkPoint mMarkEditPoint(CustomMapMarkPoint mark, IntPtr markHandle)
        {
            if (mark != null)
            {
                FormMapCustomPoint f = new FormMapCustomPoint();
                f.Text = MultiLanguage.ConvertString(f.GetType().Name, "CustomMarkEditFormText", "编辑标记");
                f.Lat = mark.Pos.dLat;
                f.Lng = mark.Pos.dLng;
                f.MarkID = mark.Id;
                f.MarkName = mark.Name;
                f.MarkIco = mark.Icon;
                f.TopMost = true;
                DialogResult dlgRc = f.ShowDialog();
                if (dlgRc == DialogResult.Yes || dlgRc == DialogResult.OK)
                {
                    string name = null;
                    if (!mark.Name.Equals(f.MarkName))
                    {
                        name = f.MarkName;
                    }
                    BVMapAdapter.BVMAP_Point pos = mLastMapRClickPos;
                    if (f.Lat != 0 && f.Lng != 0)
                    {
                        pos.dLat = f.Lat;
                        pos.dLng = f.Lng;
                    }
                    string icon = null;
                    if (!mark.Icon.Equals(f.MarkIco))
                    {
                        icon = f.MarkIco;
                    }
                    if (BVMapAdapter.Success(m_globalParam.mapReviewer.UpdateCustomMapPoint(m_globalParam.bvMapHandle, markHandle, pos, name, icon)))
                    {
                        mark.Icon = f.MarkIco;
                        mark.Name = f.MarkName;
                        mark.Pos.dLat = f.Lat;
                        mark.Pos.dLng = f.Lng;
                    }
                }
            }
            return mark;
        }

        /// <summary>
        /// Removes a custom point everywhere: from the monitor and playback maps through its
        /// references, from every point line it belongs to, and finally from the store. A point
        /// line left with one point or none is deleted completely; otherwise it is redrawn on every
        /// map that shows it. Returns false only for a null mark.
        /// </summary>
        private bool mMarkDelPoint(CustomMapMarkPoint mark)
        {
            if (mark != null)
            {
                foreach (MapObjectMatchData data in mark.RefList)
                {
                    if (data.Parent == MapObjectParent.MAP_OBJECT_PARENT_MONITOR)
                    {
                        m_globalParam.mapReviewer.DeleteMapPoint(m_globalParam.bvMapHandle, data.hand);
                    }
                    else if (data.Parent == MapObjectParent.MAP_OBJECT_PARENT_PLAY_RECORD)
                    {
                        m_globalParam.recordPlay.DeleteMapPoint(data.hand);

                    }
                }

                for (int i = 0; i < mark.AtLineList.Count; i++)
                {
                    string lineId = mark.AtLineList[i];
                    CustomMapMarkPointLine line = m_globalParam.localData.mapCustomMarkPointLine.GetMark(lineId);
                    line.Remove(mark);
                    // Resetting i to -1 makes the next pass read AtLineList[0] again; the loop
                    // ends only when that list is empty, which relies on line.Remove taking the
                    // line id out of the mark's AtLineList.
                    i = -1;//重新从0开始
                    if (line.PointList.Count <= 1)
                    {
                        foreach (MapObjectMatchData data in ((CustomMapMarkLineBase)line).RefList)
                        {
                            // The map handle follows the reference's owner: the monitor map or the
                            // playback map; any other owner keeps IntPtr.Zero.
                            IntPtr mapHand = IntPtr.Zero;
                            if (data.Parent == MapObjectParent.MAP_OBJECT_PARENT_MONITOR)
                            {
                                mapHand = m_globalParam.bvMapHandle;
                            }
                            else if (data.Parent == MapObjectParent.MAP_OBJECT_PARENT_PLAY_RECORD)
                            {
                                mapHand = m_globalParam.recordPlay.m_mapHandle;
                            }
                            m_globalParam.mapReviewer.DeleteMapLine(mapHand, data.hand);
                        }
                        m_globalParam.localData.mapCustomMarkPointLine.DelMark(line);
                        // Deleting a point line ends connect mode in the map menu.
                        mLoadFromMarkPointIsChecked = false;
                    }
                    else
                    {
                        foreach (MapObjectMatchData data in ((CustomMapMarkLineBase)line).RefList)
                        {
                            IntPtr mapHand = IntPtr.Zero;
                            if (data.Parent == MapObjectParent.MAP_OBJECT_PARENT_MONITOR)
                            {
                                mapHand = m_globalParam.bvMapHandle;
                            }
                            else if (data.Parent == MapObjectParent.MAP_OBJECT_PARENT_PLAY_RECORD)
                            {
                                mapHand = m_globalParam.recordPlay.m_mapHandle;
                            }
                            m_globalParam.mapReviewer.UpdateCustomMapLine(mapHand, data.hand, line);
                        }
                    }
                }
                m_globalParam.localData.mapCustomMarkPoint.DelMark(mark);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes a custom line from the monitor and playback maps, then from the store; false
        /// only for a null line.
        /// </summary>
        private bool mMarkDelLine(CustomMapMarkLine mark)
        {
            if (mark != null)
            {
                foreach (MapObjectMatchData data in ((CustomMapMarkLineBase)mark).RefList)
                {
                    if (data.Parent == MapObjectParent.MAP_OBJECT_PARENT_MONITOR)
                    {
                        m_globalParam.mapReviewer.DeleteMapLine(m_globalParam.bvMapHandle, data.hand);
                    }
                    else if (data.Parent == MapObjectParent.MAP_OBJECT_PARENT_PLAY_RECORD)
                    {
                        m_globalParam.recordPlay.DeleteMapLine(data.hand);
                    }
                }
                m_globalParam.localData.mapCustomMarkLine.DelMark(mark);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes a point line from both maps and from the store and resets connect mode, so the
        /// next point clicked in that mode starts a new line.
        /// </summary>
        private bool mMarkDelPointLine(CustomMapMarkPointLine markPointLine)
        {
            if (markPointLine != null)
            {
                foreach (MapObjectMatchData data in ((CustomMapMarkLineBase)markPointLine).RefList)
                {

                    if (data.Parent == MapObjectParent.MAP_OBJECT_PARENT_MONITOR)
                    {
                        this.m_globalParam.mapReviewer.DeleteMapLine(m_globalParam.bvMapHandle, data.hand);
                    }
                    else if (data.Parent == MapObjectParent.MAP_OBJECT_PARENT_PLAY_RECORD)
                    {
                        m_globalParam.recordPlay.DeleteMapLine(data.hand);
                    }

                }
                m_globalParam.localData.mapCustomMarkPointLine.DelMark(markPointLine);

                this.mLoadFromMarkPointIsChecked = false;
                this.mLoadFromMarkPonintLineHandle = System.IntPtr.Zero;

                return true;
            }

            return false;

        }

        /// <summary>
        /// Opens the line dialog with the line, its handle and its stored settings. On OK or Yes,
        /// once the dialog's UpdateLine succeeds, name, description, options and the new point list
        /// are stored. Any other result writes the stored name, description, options and points
        /// back to the map, so it shows the stored line again.
        /// </summary>
        private void mMarkLineSetting(CustomMapMarkLine mark, IntPtr markHandle)
        {
            if (mark != null)
            {
                FormMapCustomLine f = new FormMapCustomLine();
                f.MarkName = ((CustomMapMarkLineBase)mark).Name;
                f.MarkDesc = ((CustomMapMarkLineBase)mark).Desc;
                f.MarkWidth = ((CustomMapMarkLineBase)mark).Option.iWeight;
                f.MarkStyle = ((CustomMapMarkLineBase)mark).Option.iStyle;
                f.MarkColor = ((CustomMapMarkLineBase)mark).Option.iColor;
                f.MarkLine = mark;
                f.mGlobalParam = m_globalParam;
                f.mLineHandle = markHandle;
                f.TopMost = true;
                DialogResult dlgRc = f.ShowDialog();
                if (dlgRc == DialogResult.Yes || dlgRc == DialogResult.OK)
                {
                    if (BVSDKAdapter.SUCCEEDED(f.UpdateLine()))
                    {
                        ((CustomMapMarkLineBase)mark).Name = f.MarkName;
                        ((CustomMapMarkLineBase)mark).Desc = f.MarkDesc;
                        ((CustomMapMarkLineBase)mark).Option.iWeight = f.MarkWidth;
                        ((CustomMapMarkLineBase)mark).Option.iStyle = f.MarkStyle;
                        ((CustomMapMarkLineBase)mark).Option.iColor = f.MarkColor;
                        ((CustomMapMarkLineBase)mark).Option.fOpacity = f.MarkOpacity;
                        mark.PointList = f.NewMarkPointList;
                    }
                }
                else
                {
                    BVMapAdapter.BVMAP_LineOptions option = new BVMapAdapter.BVMAP_LineOptions();
                    option.iWeight = ((CustomMapMarkLineBase)mark).Option.iWeight;
                    option.iStyle = ((CustomMapMarkLineBase)mark).Option.iStyle;
                    option.iColor = ((CustomMapMarkLineBase)mark).Option.iColor;
                    option.fOpacity = ((CustomMapMarkLineBase)mark).Option.fOpacity;
                    m_globalParam.mapReviewer.UpdateCustomMapLine(m_globalParam.bvMapHandle, markHandle, ((CustomMapMarkLineBase)mark).Name, ((CustomMapMarkLineBase)mark).Desc, option);
                    m_globalParam.mapReviewer.UpdateCustomMapLine(m_globalParam.bvMapHandle, markHandle, mark.PointList);
                }
            }
        }

        /// <summary>
        /// Same as mMarkLineSetting for a point line, except that no point list is copied: a point
        /// line's points are its marks, edited through mMarkPointLineUpdate.
        /// </summary>
        private void mMarkPointLineSetting(CustomMapMarkPointLine mark, IntPtr markHandle)
        {
            if (mark != null)
            {
                FormMapCustomLine f = new FormMapCustomLine();
                f.MarkName = ((CustomMapMarkLineBase)mark).Name;
                f.MarkDesc = ((CustomMapMarkLineBase)mark).Desc;
                f.MarkWidth = ((CustomMapMarkLineBase)mark).Option.iWeight;
                f.MarkStyle = ((CustomMapMarkLineBase)mark).Option.iStyle;
                f.MarkColor = ((CustomMapMarkLineBase)mark).Option.iColor;
                f.mGlobalParam = m_globalParam;
                f.mLineHandle = markHandle;
                f.TopMost = true;
                DialogResult dlgRc = f.ShowDialog();
                if (dlgRc == DialogResult.Yes || dlgRc == DialogResult.OK)
                {
                    if (BVSDKAdapter.SUCCEEDED(f.UpdateLine()))
                    {
                        ((CustomMapMarkLineBase)mark).Name = f.MarkName;
                        ((CustomMapMarkLineBase)mark).Desc = f.MarkDesc;
                        ((CustomMapMarkLineBase)mark).Option.iWeight = f.MarkWidth;
                        ((CustomMapMarkLineBase)mark).Option.iStyle = f.MarkStyle;
                        ((CustomMapMarkLineBase)mark).Option.iColor = f.MarkColor;
                        ((CustomMapMarkLineBase)mark).Option.fOpacity = f.MarkOpacity;
                    }
                }
                else
                {
                    BVMapAdapter.BVMAP_LineOptions option = new BVMapAdapter.BVMAP_LineOptions();
                    option.iWeight = ((CustomMapMarkLineBase)mark).Option.iWeight;
                    option.iStyle = ((CustomMapMarkLineBase)mark).Option.iStyle;
                    option.iColor = ((CustomMapMarkLineBase)mark).Option.iColor;
                    option.fOpacity = ((CustomMapMarkLineBase)mark).Option.fOpacity;
                    m_globalParam.mapReviewer.UpdateCustomMapLine(m_globalParam.bvMapHandle, markHandle, ((CustomMapMarkLineBase)mark).Name, ((CustomMapMarkLineBase)mark).Desc, option);
                }
            }
        }

        /// <summary>
        /// Replaces a point line's marks with the list chosen in the dialog. Fewer than two chosen
        /// marks leave the line unchanged; otherwise every old mark is removed from the end, one by
        /// one through Remove, before the new ones are added and the map is updated. Cancelling
        /// redraws the stored line.
        /// </summary>
        private void mMarkPointLineUpdate(CustomMapMarkPointLine mark, IntPtr markHandle)
        {
            if (mark != null)
            {
                FormMapCustomLineFromMarkPoint f = new FormMapCustomLineFromMarkPoint();
                f.GlobalParam = m_globalParam;
                f.Line = mark;
                f.mLineHandle = markHandle;
                f.TopMost = true;
                DialogResult dlgRc = f.ShowDialog();
                if (dlgRc == DialogResult.Yes || dlgRc == DialogResult.OK)
                {
                    List<CustomMapMarkPoint> newMarkPointList = f.NewMarkPointList;
                    if (newMarkPointList.Count >= 2)
                    {
                        while (mark.PointList.Count > 0)
                        {
                            mark.Remove(mark.PointList[mark.PointList.Count - 1]);
                        }
                        foreach (CustomMapMarkPoint point in newMarkPointList)
                        {
                            mark.Add(point);
                        }
                        m_globalParam.mapReviewer.UpdateCustomMapLine(m_globalParam.bvMapHandle, markHandle, mark);
                    }
                }
                else
                {
                    m_globalParam.mapReviewer.UpdateCustomMapLine(m_globalParam.bvMapHandle, markHandle, mark);
                }
            }
        }

        /// <summary>
        /// Two-argument function delegate with variance, used for the child lookup in mInputKml.
        /// </summary>
        private delegate TResult MyFunc<in T1, in T2, out TResult>(T1 arg1, T2 arg2);

        /// <summary>
        /// Imports KML: each Placemark whose direct children contain a LineString with coordinates
        /// becomes a custom line with a new id and default options, optionally styled by
        /// Style/LineStyle and named by its name element. Lookups use direct children only. Any
        /// exception stops the import with a message; lines already added stay in memory, but the
        /// save only runs on success.
        /// </summary>
        private void mInputKml(string filename)
        {
            //带返回值的委托，最后一个参数为返回值，其他参数为传入的对象类型
            MyFunc<string, XmlNodeList, XmlNode> func = (string nodeName, XmlNodeList xmlNodeList) =>
            {
                foreach (XmlNode node in xmlNodeList)
                {
                    if (node.Name == nodeName)
                    {
                        return node;
                    }
                }
                return null;
            };

            try
            {
                XmlDocument xmlDoc = new System.Xml.XmlDocument();
                // With no resolver, references to external resources in the file are not fetched.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(filename);
                foreach (XmlNode placemark in xmlDoc.GetElementsByTagName("Placemark"))
                {
                    CustomMapMarkLine customMapPath = new CustomMapMarkLine();
                    ((CustomMapMarkLineBase)customMapPath).Id = "CM_" + Guid.NewGuid().ToString();
                    ((CustomMapMarkLineBase)customMapPath).Option = new BVMapAdapter.BVMAP_LineOptions();
                    ((CustomMapMarkLineBase)customMapPath).Option.fOpacity = 1;
                    ((CustomMapMarkLineBase)customMapPath).Option.iColor = 1;
                    ((CustomMapMarkLineBase)customMapPath).Option.iStyle = 1;
                    ((CustomMapMarkLineBase)customMapPath).Option.iWeight = 1;

                    XmlNode lineStringNode = null;
                    XmlNode lineString = func("LineString", placemark.ChildNodes);
                    if (lineString != null)
                    {
                        lineStringNode = func("coordinates", lineString.ChildNodes);
                        if (lineStringNode != null)
                        {
                            XmlNode styleNode = func("Style", placemark.ChildNodes);
                            if (styleNode != null)
                            {
                                XmlNode lineStyleNode = func("LineStyle", styleNode.ChildNodes);
                                if (lineStyleNode != null)
                                {
                                    XmlNode color = func("color", lineStyleNode.ChildNodes);
                                    if (color != null)
                                    {
                                        // KML stores colours as aabbggrr. The text is read as an
                                        // HTML colour, FromArgb(B, G, R) swaps red and blue and
                                        // sets alpha to 255, ToWin32 packs the result as
                                        // 0x00BBGGRR, and the OR sets the top byte to 0xff.
                                        Color red = ColorTranslator.FromHtml("#" + color.InnerText);
                                        red = Color.FromArgb(red.B, red.G, red.R);
                                        uint b = 0xff000000;
                                        ((CustomMapMarkLineBase)customMapPath).Option.iColor = ColorTranslator.ToWin32(red) | (int)b;
                                    }
                                    XmlNode width = func("width", lineStyleNode.ChildNodes);
                                    if (width != null)
                                    {
                                        // An unparsable width keeps the weight of 1 set above.
                                        int value = 1;
                                        if (int.TryParse(width.InnerText, out value))
                                        {
                                            ((CustomMapMarkLineBase)customMapPath).Option.iWeight = value;
                                        }
                                    }
                                }
                            }
                            // KML coordinates are "lng,lat[,alt]" tuples separated by spaces. Each
                            // tuple needs at least two parsable numbers; "116.4,39.9,0" adds a
                            // point with lng 116.4 and lat 39.9, while malformed tuples are
                            // skipped.
                            string[] coords = lineStringNode.InnerText.Split(new Char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string coord in coords)
                            {
                                string[] cd = coord.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                double lng, lat;
                                if (cd != null && cd.Length >= 2 && double.TryParse(cd[0], out lng) && double.TryParse(cd[1], out lat))
                                {
                                    customMapPath.PointList.Add(new BVMapAdapter.BVMAP_Point() { dLat = lat, dLng = lng });
                                }
                            }
                            XmlNode name = func("name", placemark.ChildNodes);
                            if (name != null)
                            {
                                ((CustomMapMarkLineBase)customMapPath).Name = name.InnerText;
                            }
                            m_globalParam.localData.mapCustomMarkLine.AddMark(customMapPath);
                        }
                    }
                }
                // All custom marks are redrawn once after the loop, then everything is saved.
                m_globalParam.mapReviewer.UpdateCustomMark(IntPtr.Zero);
                SaveMapMarks();
            }
            catch (Exception ex)
            {
                SelraRix.Event.EventRecord er = new SelraRix.Event.EventRecord(string.Empty);
                er.message = string.Format("导入自定义轨迹文件失败 {0}", ex.Message);
                m_globalParam.cuToInterface.showMessageBox(er, CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
            }
        }

        /// <summary>
        /// Offers the file to the point, line and point line loaders in that order; the first
        /// non-negative result wins and its count is reported. Example: the point loader returns -1
        /// and the line loader 3, giving a message for 3 lines. The map is redrawn only when
        /// something was added.
        /// </summary>
        private void mImport(string fileName)
        {
            SelraRix.Event.EventRecord eventRecord = new SelraRix.Event.EventRecord(string.Empty);
            int rc = 0;
            if ((rc = m_globalParam.localData.mapCustomMarkPoint.LoadMapCustomMark(fileName)) >= 0)
            {
                eventRecord.message = string.Format("成功添加标记点 {0}", rc);
            }
            else if ((rc = m_globalParam.localData.mapCustomMarkLine.LoadMapCustomMark(fileName)) >= 0)
            {
                eventRecord.message = string.Format("成功添加自定义线 {0}", rc);
            }
            else if ((rc = m_globalParam.localData.mapCustomMarkPointLine.LoadMapCustomMark(fileName)) >= 0)
            {
                eventRecord.message = string.Format("成功添加标记连线 {0}", rc);
            }
            else
            {
                eventRecord.message = string.Format("添加失败");
            }

            if (rc > 0)
            {
                m_globalParam.mapReviewer.UpdateCustomMark(IntPtr.Zero);
            }
            m_globalParam.cuToInterface.showMessageBox(eventRecord, CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
        }

        /// <summary>
        /// Builds the menu for a right-click on the empty map: add point, connect marks (with its
        /// remembered check state), either the start or the end item of a two-point line,
        /// delete-last-point only while a point line is being built, then import, export and the
        /// mark manager. The position is stored before the menu is shown so the handlers can read
        /// it.
        /// </summary>
        internal void onBVMapRClick(IntPtr napHandle, BVMapAdapter.BVMAP_Point pointPos)
        {
            mUnEnableMenuItem();

            mMenuMap.Items.Clear();
            mMenuMap.Items.AddRange(new ToolStripItem[] { mMenuItemAddMapPoint, mMenuSeparator, mMenuItemLineCreateFromMarkPoint});
            mMenuItemAddMapPoint.Enabled = true;
            mMenuItemLineCreateFromMarkPoint.Enabled = true;
            mMenuItemLineCreateFromMarkPoint.Checked = mLoadFromMarkPointIsChecked;
            mMenuItemLineImportFromGPSFile.Enabled = true;
            if (mLineIsStartPoint)
            {
                mMenuMap.Items.Add(mMenuItemLineStartPoint);
                mMenuItemLineStartPoint.Enabled = true;
            }
            else
            {
                mMenuMap.Items.Add(mMenuItemLineEndPoint);
                mMenuItemLineEndPoint.Enabled = true;
            }
            if (mLastSelectMapObjectType == SelraRix.MapObjectType.MAP_OBJECT_TYPE_POINT_LINE && mLoadFromMarkPonintLineHandle != IntPtr.Zero)
            {
                mMenuMap.Items.Add(mMenuItemMarkPointLineDelLastPoint);
            }
            mMenuMap.Items.Add(mMenuSeparator2);
            mMenuMap.Items.Add(mMenuItemLineImportFromGPSFile);
            mMenuMap.Items.Add(mMenuItemLineImportFromOtherXml);
            mMenuMap.Items.Add(mMenuItemLineExportFromOtherXml);
            mMenuMap.Items.Add(mMenuSeparator3);
            mMenuMap.Items.Add(mMenuItemMarkManager);
            mLastMapRClickPos = pointPos;
            mMenuMap.Show(Cursor.Position, ToolStripDropDownDirection.BelowLeft);
        }

        /// <summary>
        /// Keeps a dragged custom point's stored position and redraws every point line that
        /// contains it, for every map reference of those lines.
        /// </summary>
        internal void onMapPointDrag(IntPtr pointHandle, BVMapAdapter.BVMAP_Point position)
        {
            CustomMapMarkPoint mark = m_globalParam.localData.mapCustomMarkPoint.GetMark(pointHandle);
            if (mark != null)
            {
                mark.Pos = position;
                for (int i = 0; i < mark.AtLineList.Count; i++)
                {
                    string lineId = mark.AtLineList[i];
                    CustomMapMarkPointLine line = m_globalParam.localData.mapCustomMarkPointLine.GetMark(lineId);
                    foreach (MapObjectMatchData data in ((CustomMapMarkLineBase)line).RefList)
                    {
                        m_globalParam.mapReviewer.UpdateCustomMapLine(IntPtr.Zero, data.hand, line);
                    }
                }
            }
        }

        /// <summary>
        /// Two independent steps for a right-clicked map point: a custom mark gets the edit, delete
        /// and drag menu, then, if the handle belongs to a Pu point, the indoor map menu or the Pu
        /// operation menu appears.
        /// </summary>
        internal void onMapPointRClick(IntPtr pointHandle, BVMapAdapter.BVMAP_Point pointPos)
        {
            CustomMapMarkPoint mark = m_globalParam.localData.mapCustomMarkPoint.GetMark(pointHandle);
            if (mark != null)
            {
                mUnEnableMenuItem();

                mMenuMap.Items.Clear();
                mMenuMap.Items.AddRange(new ToolStripItem[] { mMenuItemEditMapPoint, mMenuItemDelMapPoint, mMenuItemEnableDragMapPoint});
                mMenuItemEditMapPoint.Enabled = true;
                mMenuItemDelMapPoint.Enabled = true;
                mMenuItemEnableDragMapPoint.Enabled = true;
                mMenuItemEnableDragMapPoint.Checked = mark.IsDragAble;

                mLastSelectMapObjectType = SelraRix.MapObjectType.MAP_OBJECT_TYPE_POINT;
                // The stored position of the mark takes the clicked position.
                mark.Pos.dLat = pointPos.dLat;
                mark.Pos.dLng = pointPos.dLng;
                mLastMapRClickPointHandle = pointHandle;
                mMenuMap.Show(Cursor.Position, ToolStripDropDownDirection.BelowLeft);


            }

            //根据右击的标记点找到设备节点并且右键弹出选中的操作菜单
            if (this.m_globalParam.garnemexSession.DefaultSession == null || m_globalParam.mapReviewer == null)
            {
                return;
            }
            // A Pu point is found by map handle; custom marks normally return null here and the
            // method ends.
            MapReviewer.PuPosPoint posPoint = m_globalParam.mapReviewer.getPuPosPoint(pointHandle);
            if (posPoint != null)
            {

                // Indoor map points skip the tree lookup; only the download item is offered.
                if (posPoint.IsIndoorMapPoint)
                {
                    m_mapCurrentRClickPu = posPoint.pu;

                    if (m_MenuIndoorMapOperate != null)
                    {
                        m_MenuIndoorMapOperate.Show(Cursor.Position, ToolStripDropDownDirection.BelowRight);
                    }

                }
                else
                {
                    if (this.treeViewGpsPu.Nodes.Count == 0)
                    {
                        return;
                    }
                    if (posPoint.pu != null)
                    {
                        // The menu appears only when the Pu is one of the session root's direct
                        // children.
                        MapReviewTreeType node = this.findPuTreeNode(posPoint.pu.id);
                        if (node != null)
                        {
                            m_mapCurrentRClickPu = posPoint.pu;


                            DialogParam dialogParam = this.BuildPuDialogParam(m_globalParam.garnemexSession.DefaultSessionName,
                                posPoint.pu.Name, posPoint.pu.id, 0);

                            if (dialogParam != null)
                            {
                                // Menu texts mirror current state: the transmission item reads the
                                // channel 0 dialog with direction 10, the intercom item the one
                                // with direction 12.
                                dialogParam.MediaDirection = 10;

                                DialogNode dialogNode = m_globalParam.dialogManager.FindDialogNodeWithData(dialogParam);

                                if (dialogNode != null && dialogNode.GetBeginTrans() == true)
                                {
                                    m_MenuItemStartTransmission.Text = MultiLanguage.ConvertString("VideoReviewControl", "strStopTransmission", "停止传输");
                                }
                                else
                                {
                                    m_MenuItemStartTransmission.Text = MultiLanguage.ConvertString("VideoReviewControl", "strStartTransmission", "开始传输");
                                }

                                dialogParam.MediaDirection = 12;

                                dialogNode = m_globalParam.dialogManager.FindDialogNodeWithData(dialogParam);

                                if (dialogNode != null && dialogNode.GetBeginTrans() == true)
                                    m_MenuItemStartIntercom.Text = MultiLanguage.ConvertString("VideoReviewControl", "strStopIntercom", "停止对讲");
                                else
                                    m_MenuItemStartIntercom.Text = MultiLanguage.ConvertString("VideoReviewControl", "strStartIntercom", "开始对讲");
                            }

                            m_MenuPUOperate.Show(Cursor.Position, ToolStripDropDownDirection.BelowRight);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the custom line menu (delete, edit mode, settings) or the point line menu (delete,
        /// settings, edit points, delete last point) depending on which store knows the handle, and
        /// stores the handle and kind for the handlers. The position is stored even when neither
        /// store knows the handle.
        /// </summary>
        internal void onMapLineRClick(IntPtr lineHandle, BVMapAdapter.BVMAP_Point postion)
        {
            mUnEnableMenuItem();
            CustomMapMarkLine mark = m_globalParam.localData.mapCustomMarkLine.GetMark(lineHandle);
            if (mark != null)
            {
                mMenuMap.Items.Clear();
                mMenuMap.Items.AddRange(new ToolStripItem[] { mMenuItemLineDelete, mMenuItemLineEnableEdit, mMenuItemLineSetting});
                mMenuItemLineDelete.Enabled = true;
                mMenuItemLineEnableEdit.Enabled = true;
                mMenuItemLineSetting.Enabled = true;
                mMenuItemLineEnableEdit.Checked = ((CustomMapMarkLineBase)mark).IsEditAble;

                mLastSelectMapObjectType = SelraRix.MapObjectType.MAP_OBJECT_TYPE_LINE;
                mLastMapRClickLineHandle = lineHandle;

                mMenuMap.Show(Cursor.Position, ToolStripDropDownDirection.BelowLeft);
            }
            else
            {
                CustomMapMarkPointLine mark2 = m_globalParam.localData.mapCustomMarkPointLine.GetMark(lineHandle);
                if (mark2 != null)
                {
                    mMenuMap.Items.Clear();
                    mMenuMap.Items.AddRange(new ToolStripItem[] { mMenuItemLineDelete, mMenuItemLineSetting, mMenuItemLineCreateFromMarkPoint_AddPoint, mMenuItemMarkPointLineDelLastPoint});
                    mMenuItemLineDelete.Enabled = true;
                    mMenuItemLineSetting.Enabled = true;
                    mLastSelectMapObjectType = SelraRix.MapObjectType.MAP_OBJECT_TYPE_POINT_LINE;
                    mLoadFromMarkPonintLineHandle = lineHandle;
                    mMenuMap.Show(Cursor.Position, ToolStripDropDownDirection.BelowLeft);
                }
            }
            mLastMapRClickPos = postion;
        }

        /// <summary>
        /// A left click only selects the line, so a later menu action or the delete-last-point item
        /// acts on it.
        /// </summary>
        internal void onMapLineLClick(IntPtr lineHandle, BVMapAdapter.BVMAP_Point position)
        {
            CustomMapMarkLine mark = m_globalParam.localData.mapCustomMarkLine.GetMark(lineHandle);
            if (mark != null)
            {
                mLastMapRClickLineHandle = lineHandle;
                mLastSelectMapObjectType = SelraRix.MapObjectType.MAP_OBJECT_TYPE_LINE;
            }
            else
            {
                CustomMapMarkPointLine mark2 = m_globalParam.localData.mapCustomMarkPointLine.GetMark(lineHandle);
                if (mark2 != null)
                {
                    mLoadFromMarkPonintLineHandle = lineHandle;
                    mLastSelectMapObjectType = SelraRix.MapObjectType.MAP_OBJECT_TYPE_POINT_LINE;
                }
            }
        }

        /// <summary>
        /// In connect mode a left-clicked custom point joins the point line: the first point
        /// creates the line and stores its handle through the ref argument, later points are
        /// appended. Otherwise the point's info box is shown, and for a Pu point its tree node is
        /// selected.
        /// </summary>
        public void onMapPointLClick(IntPtr pointHandle, BVMapAdapter.BVMAP_Point position)
        {
            if (mMenuItemLineCreateFromMarkPoint.Checked && mLastSelectMapObjectType == SelraRix.MapObjectType.MAP_OBJECT_TYPE_POINT_LINE)
            {
                //使用标记点创建电子标记线
                CustomMapMarkPoint markPoint = m_globalParam.localData.mapCustomMarkPoint.GetMark(pointHandle);
                if (markPoint != null)
                {
                    if (mLoadFromMarkPonintLineHandle == IntPtr.Zero)
                    {
                        // Same id scheme as the two-point line in mMenuItemMapClick.
                        string lineId = "CM_" + DateTime.Now.ToString("yyMMddhhmmssfff") + new Random().Next(1000).ToString();

                        BVMapAdapter.BVMAP_LineOptions options = new BVMapAdapter.BVMAP_LineOptions();
                        options.iWeight = 2;
                        options.iStyle = 1;
                        options.iColor = 1;
                        options.fOpacity = 1.0F;
                        List<CustomMapMarkPoint> pointList = new List<CustomMapMarkPoint>();
                        pointList.Add(markPoint);
                        m_globalParam.mapReviewer.CreateLine(IntPtr.Zero, ref mLoadFromMarkPonintLineHandle, lineId, string.Empty, string.Empty, options, pointList);
                    }
                    else
                    {
                        m_globalParam.mapReviewer.UpdateCustomMapLine(IntPtr.Zero, mLoadFromMarkPonintLineHandle, markPoint);
                    }
                    // Returning here keeps the point's info box closed while points are being
                    // collected.
                    return;
                }
            }

            m_globalParam.mapReviewer.SetMapMarkPointMsgBox(pointHandle, true);
            if (this.m_globalParam.garnemexSession.DefaultSession == null || m_globalParam.mapReviewer == null)
            {
                return;
            }

            MapReviewer.PuPosPoint posPoint = m_globalParam.mapReviewer.getPuPosPoint(pointHandle);
            if (posPoint == null)
            {
                return;
            }
            // Indoor map points show their box without touching the tree.
            if (posPoint.IsIndoorMapPoint)
            {
                m_globalParam.mapReviewer.selectPuPointShowMsgBox(posPoint.pu);
                return;
            }

            if (this.treeViewGpsPu.Nodes.Count == 0)
            {
                return;
            }

            //根据坐标定位相应的设备
            foreach (TreeNode node in this.treeViewGpsPu.Nodes[0].Nodes)
            {
                if (m_globalParam.mapReviewer != null)
                {
                    if (posPoint.pu.id.Equals(node.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        this.treeViewGpsPu.SelectedNode = node;
                        m_globalParam.mapReviewer.selectPuPointShowMsgBox(posPoint.pu);
                        break;
                    }
                }
            }
        }



        /// <summary>
        /// 显示轨迹
        /// </summary>       
        private void toolStripMenuItemShowTrack_Click(object sender, EventArgs e)
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null || this.m_currentNode == null || m_globalParam.mapReviewer == null)
            {

                return;
            }
            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, m_currentNode.Name);

            if (pu == null)
            {

                return;
            }

            PuGpsTrackData puGpsTrack = this.mGetPuGpsTrackData(pu.id);
            if (toolStripMenuItemShowTrack.Checked == true)
            {

                // Example: 15 lines with 12 tracked Pu: one offline line is deleted, 14 remain,
                // and the new track is allowed.
                int number = this.m_globalParam.mapReviewer.getLineCount();
                while (number >= 15)
                {
                    if (getOnlineAndTrackPUCount() >= 15)
                        break;
                    deleteAOfflineGPS_PU_Line();
                    number = this.m_globalParam.mapReviewer.getLineCount();
                }
                if (this.m_globalParam.mapReviewer.getLineCount() < 15)
                {
                    m_globalParam.garnemexDialog.openGpsDialog(pu);
                    if (this.m_globalParam.mapReviewer != null)
                    {
                        this.m_globalParam.mapReviewer.addShowGpsPu(pu);
                    }
                    pu.m_bShowGps = true;
                    puGpsTrack.IsShowGps = true;

                    // A track needs the Pu shown on the map, so an unshown node is switched on as
                    // if its GPS flag were clicked.
                    MapReviewTreeType puNode = this.m_currentNode as MapReviewTreeType;
                    if (!puNode.BShowOnMap)
                    {
                        puNode.GPSClick();
                    }
                }
                else
                {
                    // At the limit the flags below are not updated.
                    string strMsg = MultiLanguage.ConvertString("SHOW_BOX_MSG", "OUT_MAX_CONTRIL_NUMBER", "超过最大轨迹显示数目");
                    CuToInterface.showWinMsgBox(strMsg, MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }
            }
            else
            {
                this.m_globalParam.mapReviewer.deleteLine(pu);
            }

            pu.m_bShowTrack = toolStripMenuItemShowTrack.Checked;
            puGpsTrack.IsShowTrack = toolStripMenuItemShowTrack.Checked;
        }
        /// <summary>
        /// Asks the map to delete one line of a Pu not in the given name list.
        /// </summary>
        private void deleteAOfflineGPS_PU_Line()
        {
            string[] strOnlinePU = getOnlinePusName();
            this.m_globalParam.mapReviewer.deleteAOfflineGPS_PU_Line(strOnlinePU);
        }
        /// <summary>
        /// Returns the Name of every direct child of the session root, whatever its type or online
        /// state.
        /// </summary>
        private string[] getOnlinePusName()
        {
            string[] strOnlinePU = new string[this.getOnlineGPSPuCount()];
            if (strOnlinePU.Length == 0)
                return strOnlinePU;
            for (int i = 0; i < strOnlinePU.Length; i++)
            {
                strOnlinePU[i] = this.treeViewGpsPu.Nodes[0].Nodes[i].Name;
            }
            return strOnlinePU;
        }
        private int getOnlineGPSPuCount()
        {
            if (this.treeViewGpsPu.Nodes[0] != null)
                return this.treeViewGpsPu.Nodes[0].Nodes.Count;
            else
                return 0;
        }
        /// <summary>
        /// Counts how many of those names the map currently tracks.
        /// </summary>
        private int getOnlineAndTrackPUCount()
        {
            int count = 0;
            foreach (string name in getOnlinePusName())
            {
                if (this.m_globalParam.mapReviewer.isPuBeTracked(name))
                    count++;
            }
            return count;
        }
        /// <summary>
        /// Public way to start a track for a Pu. It does nothing when the track item is already
        /// checked, then checks it and, below the 15-line limit, opens GPS and marks the Pu as
        /// shown. Unlike the menu handler it deletes no offline lines.
        /// </summary>
        public void showTrack(CuSession.Pu pu)
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null || pu == null || this.m_globalParam.mapReviewer == null)
            {
                return;
            }
            PuGpsTrackData puGpsTrack = this.mGetPuGpsTrackData(pu.id);
            if (this.toolStripMenuItemShowTrack.Checked == true)
            {
                return;
            }
            else
            {
                toolStripMenuItemShowTrack.Checked = true;
            }

            if (this.m_globalParam.mapReviewer.getLineCount() < 15)
            {
                m_globalParam.garnemexDialog.openGpsDialog(pu);
                if (this.m_globalParam.mapReviewer != null)
                {

                    this.m_globalParam.mapReviewer.addShowGpsPu(pu);
                }
                pu.m_bShowGps = true;
                puGpsTrack.IsShowGps = true;
            }
            else
            {
                string strMsg = MultiLanguage.ConvertString("SHOW_BOX_MSG", "OUT_MAX_CONTRIL_NUMBER", "超过最大轨迹显示数目");
                CuToInterface.showWinMsgBox(strMsg, MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }

            pu.m_bShowTrack = toolStripMenuItemShowTrack.Checked;
            puGpsTrack.IsShowTrack = toolStripMenuItemShowTrack.Checked;
        }

        /// <summary>
        /// Toggles following: the current followed Pu is released, any other Pu becomes followed
        /// and the map centres on it at once.
        /// </summary>
        private void mMenuItemFollow_Click(object sender, EventArgs e)
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null || this.m_currentNode == null || this.m_globalParam.mapReviewer == null)
            {
                return;
            }
            CuSession.Pu pu = this.m_globalParam.garnemexSession.getPu(this.m_globalParam.garnemexSession.DefaultSessionName, this.m_currentNode.Name);
            if (pu != null)
            {
                if (pu.id.Equals(m_CurrentFollowPuID))
                {//设置不跟随
                    m_CurrentFollowPuID = string.Empty;
                }
                else
                {
                    //开启该设备跟随
                    m_CurrentFollowPuID = pu.id;
                    m_globalParam.mapReviewer.CenterMapPoint(pu.position);
                }
            }
        }

        /// <summary>
        /// With the item checked and the node not shown, the node's own GPS toggle runs; for a node
        /// already shown, the GPS dialog is opened or closed to match the item. Unchecking a node
        /// that is not shown does nothing.
        /// </summary>
        private void toolStripMenuItemShowGps_Click(object sender, EventArgs e)
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null || this.m_currentNode == null || m_globalParam.mapReviewer == null)
            {
                return;
            }
            MapReviewTreeType puNode = this.m_currentNode as MapReviewTreeType;

            if (this.toolStripMenuItemShowGps.Checked && !puNode.BShowOnMap)
            {
                puNode.GPSClick();
            }
            else
            {
                if (puNode.BShowOnMap)
                {
                    CuSession.Pu pu = this.m_globalParam.garnemexSession.getPu(this.m_globalParam.garnemexSession.DefaultSessionName, this.m_currentNode.Name);
                    if (this.toolStripMenuItemShowGps.Checked)
                    {
                        m_globalParam.garnemexDialog.openGpsDialog(pu);
                    }
                    else
                    {
                        m_globalParam.garnemexDialog.closeGpsDialog(pu, -1);
                    }
                }
            }
        }


        /// <summary>
        /// 打开设备的GPS显示
        /// </summary>
        /// <param name="pu"></param>
        private void mShowPuGps(CuSession.Pu pu)
        {
            if (pu == null || !pu.onlineStatus)
            {
                return;
            }

            MapReviewTreeType puNode = findPuTreeNode(pu);

            PuGpsTrackData gpsTrack = this.mGetPuGpsTrackData(pu.id);

            if (puNode != null)
            {
                if (!puNode.GPSDialogBeOpened)
                {
                    m_globalParam.garnemexDialog.openGpsDialog(pu);

                    if (m_globalParam.mapReviewer != null)
                    {
                        m_globalParam.mapReviewer.addShowGpsPu(pu);
                    }

                    pu.m_bShowGps = true;
                    gpsTrack.IsShowGps = true;
                }
            }
        }

        /// <summary>
        /// 删除电子地图中的GPS设备，并关闭该设备的GPS通道
        /// </summary>
        /// <param name="pu"></param>
        private void removeGpsPuAndCloseGpsDialog(CuSession.Pu pu)
        {
            if (pu != null)
            {
                PuGpsTrackData gpsTrack = this.mGetPuGpsTrackData(pu.id);
                if (m_globalParam.mapReviewer != null)
                {
                    m_globalParam.mapReviewer.removeGpsPu(pu);
                }
                m_globalParam.garnemexDialog.closeGpsDialog(pu, -1);
                pu.m_bShowTrack = false;
                pu.m_bRecordGps = false;
                pu.m_bShowGps = false;

                gpsTrack.IsShowGps = false;
                gpsTrack.IsRecordGps = false;
                gpsTrack.IsShowTrack = false;
            }
        }

        /// <summary>
        /// Recording needs an existing LocalRecordPath. Checking opens GPS and shows the node on
        /// the map; unchecking closes the data file and, unless the track item is checked, also
        /// removes the Pu from the GPS map. The record flags follow the item's new state.
        /// </summary>
        private void toolStripMenuItemRecordGps_Click(object sender, EventArgs e)
        {
            if (Directory.Exists(m_globalParam.config.LocalRecordPath))
            {
                if (this.m_globalParam.garnemexSession.DefaultSession == null || this.m_currentNode == null || this.m_globalParam.mapReviewer == null)
                {
                    return;
                }
                CuSession.Pu pu = this.m_globalParam.garnemexSession.getPu(this.m_globalParam.garnemexSession.DefaultSessionName, this.m_currentNode.Name);
                if (pu == null)
                {

                    return;
                }
                PuGpsTrackData puGpsTrack = this.mGetPuGpsTrackData(pu.id);
                if (this.toolStripMenuItemRecordGps.Checked == true)
                {
                    m_globalParam.garnemexDialog.openGpsDialog(pu);
                    if (this.m_globalParam.mapReviewer != null)
                    {
                        this.m_globalParam.mapReviewer.addShowGpsPu(pu);
                    }
                    pu.m_bShowGps = true;
                    puGpsTrack.IsShowGps = true;

                    MapReviewTreeType puNode = this.m_currentNode as MapReviewTreeType;
                    if (!puNode.BShowOnMap)
                    {
                        puNode.GPSClick();
                    }

                }
                else
                {
                    pu.closeGpsDataFile();
                    if (!this.toolStripMenuItemShowTrack.Checked)
                    {
                        if (this.m_globalParam.mapReviewer != null)
                        {
                            this.m_globalParam.mapReviewer.removeGpsPu(pu);
                        }
                        m_globalParam.garnemexDialog.closeGpsDialog(pu, -1);
                        pu.m_bShowGps = false;
                        puGpsTrack.IsShowGps = false;
                    }
                }

                pu.m_bRecordGps = this.toolStripMenuItemRecordGps.Checked;
                puGpsTrack.IsRecordGps = this.toolStripMenuItemRecordGps.Checked;
            }
            else
            {
                string strMsg = MultiLanguage.ConvertString("SHOW_BOX_MSG", "NOT_SET_DEFAULT_SAVEPATH", "未设置默认保存路径");
                CuToInterface.showWinMsgBox(strMsg, MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }
        }

        /// <summary>
        /// Clears the track and show flags of a Pu whose GPS dialog closed; the record flag and the
        /// saved entry are left unchanged.
        /// </summary>
        public void onCloseGpsDlg(CuSession.Pu pu)
        {
            pu.m_bShowTrack = false;
            pu.m_bShowGps = false;
        }
        /// <summary>
        /// Applies the instant GPS setting. When on, a GPS dialog is opened for the Pu of every
        /// media dialog. When off, GPS dialogs of Pu in the instant list are closed and removed;
        /// i-- keeps the next entry from being skipped, so with [A, B] and A removed, B moves to
        /// index 0 and is checked next.
        /// </summary>
        public void applySettingConfig()
        {
            if (this.m_globalParam.mapReviewer == null)
                return;
            if (m_globalParam.config.ShowInstantGps == true)
            {
                foreach (Dialog dialog in m_globalParam.garnemexDialog.DialogList)
                {
                    m_globalParam.garnemexDialog.openGpsDialog(dialog.channel.parent);
                }
            }
            else
            {
                for (int i = 0; i < m_globalParam.garnemexDialog.GpsDialogList.Count; i++)
                {
                    Dialog dialog = (Dialog)(m_globalParam.garnemexDialog.GpsDialogList[i]);
                    if (this.m_globalParam.mapReviewer != null && this.m_globalParam.mapReviewer.findInstantGpsPu(dialog.channel.parent) != null)
                    {
                        BVSDKAdapter.ManagedLayer_CuCloseDialog(m_globalParam.garnemexSdkHandle, dialog.dialog);
                        dialog.openOnce = false;
                        m_globalParam.garnemexDialog.GpsDialogList.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        #region 树状图左击操作相关处理
        /// <summary>
        /// Whether the click position falls on the GPS flag drawn before the node text.
        /// </summary>
        private bool BTargetAreaInGPSArea(int marginLeft, Rectangle stRect)
        {
            return MapReviewTreeType.CheckInGpsFlagRect(marginLeft, stRect);
        }
        private void treeViewGpsPu_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The clicked node becomes the current node (under Mono after its menu opened: the menu's
            // Opening takes the node under the mouse). The context menu handlers read m_currentNode,
            // not the selection.
            m_currentNode = e.Node;
            // Every handler below casts the tree's nodes to MapReviewTreeType.
            MapReviewTreeType node = (MapReviewTreeType)m_currentNode;

            //点击GPS标记区域
            if (this.BTargetAreaInGPSArea(e.X, e.Node.Bounds) && e.Button == MouseButtons.Left)
            {
                //Session点击
                if (node.BSessionNode())
                {

                    node.GPSClick();
                    if (!node.BShowOnMap)
                    {
                        // Switching the session off removes all track lines.
                        m_globalParam.mapReviewer.clearLine();
                    }

                }
                //设备点击
                else if (node.BPuNode())
                {
                    node.GPSClick();
                    //如果是取消显示，其所显示的轨迹也要被消除
                    if (!node.BShowOnMap)
                    {
                        if (toolStripMenuItemShowTrack != null)
                        {
                            if (toolStripMenuItemShowTrack.Checked == true)
                            {
                                toolStripMenuItemShowTrack.Checked = false;
                                // The handler reads Checked, now false, and deletes the track line
                                // of this Pu, which m_currentNode already points to.
                                toolStripMenuItemShowTrack_Click(sender, e);

                            }
                        }
                        MapReviewTreeType puFolderNode = node.Parent as MapReviewTreeType;
                        if (puFolderNode != null)
                        {
                            // One hidden Pu means the folder is no longer fully shown; only the
                            // folder's own status is reset, not its other children.
                            if (puFolderNode.BShowOnMap)
                            {
                                puFolderNode.BShowOnMap = false;
                                puFolderNode.initStatus(false);
                            }
                        }

                    }
                }

                //分组点击
                else if (node.BPuFolderNode())
                {
                    node.SetPuFolderCheck();
                }
            }
            else if (e.Button == MouseButtons.Left && node.BShowOnMap)
            {
                // A left click elsewhere on a shown node centres the map on its Pu and asks for
                // fresh Zfy information.
                CuSession.Pu pu = this.m_globalParam.garnemexSession.getPu(this.m_globalParam.garnemexSession.DefaultSessionName, node.Name);
                if (m_globalParam.mapReviewer != null && pu != null)
                {
                    this.m_globalParam.mapReviewer.centralizePuPoint(pu);
                }
                node.TryGetZfyInfo();
            }
            //模拟点击通道事件
            if (e.Button == MouseButtons.Left && node.BChannelNode())
            {
                // The comparison runs before SelectedNode is set below, so only a click on a
                // channel that was not already selected tells the map panel.
                if (treeViewGpsPu.SelectedNode != m_currentNode)
                {
                    MapReviewTreeType parentNode = node.Parent as MapReviewTreeType;
                    if (parentNode != null)
                    {
                        if (!parentNode.IsExpanded)
                        {
                            parentNode.Expand();
                        }
                        m_globalParam.mapPanel.onChannelSelect(parentNode.Name, node.ChannelNo);
                    }
                }
            }
            treeViewGpsPu.ForeColor = Color.AliceBlue;
            // Selection follows every click, including right clicks, so menu handlers that read
            // SelectedNode see the clicked node.
            treeViewGpsPu.SelectedNode = m_currentNode;

            //右击菜单
            if (e.Button == System.Windows.Forms.MouseButtons.Right && node != null)
            {
                // A right-clicked channel prepares the channel menu; an offline Pu or a channel
                // with neither video nor audio disables it.
                if (node.BChannelNode())
                {
                    CuSession.Pu onlinePu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, node.Parent.Name);
                    if (onlinePu == null)
                    {
                        return;
                    }
                    if (onlinePu.onlineStatus == false)
                    {
                        contextMenuStripChannel.Enabled = false;
                    }


                    CuSession.Channel onlineChannel = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSessionName, onlinePu.id, node.ChannelNo);
                    if (onlineChannel == null || (onlineChannel.video == false && onlineChannel.audio == false))
                    {
                        contextMenuStripChannel.Enabled = false;
                        return;
                    }

                    OnRightClickChannelNode(node, onlineChannel);

                }
                else
                {
                    // Any other right-clicked node is treated as a Pu node; names that match no Pu
                    // leave the menu unprepared.
                    CuSession.Pu onlinePu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, m_currentNode.Name);

                    if (onlinePu == null)
                    {
                        return;
                    }

                    OnRightClickPuNode(onlinePu);

                    foreach (CuSession.Channel channelInfo in onlinePu.channel.deviceInfo)
                    {


                        if (channelInfo.isSoundVideoChannel)
                        {
                            ToolStripMenuItem item = new ToolStripMenuItem(channelInfo.channelName);
                            item.Tag = channelInfo.channelNo;
                            item.Click += new EventHandler(this.toolStripMenuItemChannelVideo_Click);
                        }
                    }

                    // A Pu without GPS channels gets the track and record items disabled and
                    // unchecked. Otherwise their checks come from the Pu's flags, follow is
                    // enabled only while GPS is shown, the speak item is present only for an
                    // online Pu and the show-GPS item is removed from the menu.
                    if (onlinePu.gpsChannelCnt == 0)
                    {
                        toolStripMenuItemShowTrack.Enabled = false;
                        toolStripMenuItemShowTrack.Checked = false;

                        toolStripMenuItemRecordGps.Enabled = false;
                        toolStripMenuItemRecordGps.Checked = false;
                    }
                    else
                    {
                        toolStripMenuItemShowTrack.Enabled = true;
                        toolStripMenuItemShowTrack.Checked = onlinePu.m_bShowTrack;

                        toolStripMenuItemRecordGps.Enabled = true;
                        toolStripMenuItemRecordGps.Checked = onlinePu.m_bRecordGps;


                        mMenuItemFollow.Enabled = onlinePu.m_bShowGps;

                        this.ModifyContextScriptPu(onlinePu.onlineStatus, VideoReview_PUMenu_SpeakCtrl);

                        this.ModifyContextScriptPu(false, this.toolStripMenuItemShowGps);
                    }
                }
            }

        }
        /// <summary>
        /// Adds the item to the Pu menu when bShow is true and it is missing, removes it when bShow
        /// is false and it is present; repeated calls change nothing.
        /// </summary>
        private void ModifyContextScriptPu(bool bShow, ToolStripMenuItem menu)
        {
            bool bExist = this.contextMenuStripPu.Items.Contains(menu);

            if (bShow == true)
            {
                if (bExist == false)
                {
                    this.contextMenuStripPu.Items.Add(menu);
                }
            }
            else
            {
                if (bExist == true)
                {
                    this.contextMenuStripPu.Items.Remove(menu);
                }
            }
        }
        /// <summary>
        /// The item's Tag holds the channel number as a boxed int; the matching channel of the
        /// current Pu is opened in the video panel.
        /// </summary>
        private void toolStripMenuItemChannelVideo_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;

            CuSession.Pu pu = this.m_globalParam.garnemexSession.getPu(this.m_globalParam.garnemexSession.DefaultSessionName, this.m_currentNode.Name);

            if (pu == null)
            {
                return;
            }

            foreach (CuSession.Channel channel in pu.channel.deviceInfo)
            {
                if (channel.channelNo == (int)item.Tag)
                {
                    if (!toolStripMenuItemDispVideo_Right.Checked && !toolStripMenuItemDispVideo_Bottom.Checked)
                    {
                        toolStripMenuItemDispVideo_Right.Checked = true;
                    }
                    m_globalParam.mapPanel.showVideoPanel();
                    m_globalParam.mapPanel.openVideo(channel);
                }
            }
        }

        /// <summary>
        /// Opens a channel's video on behalf of an action, provided its Pu is known to the default
        /// session; right-side display is chosen when no position is set.
        /// </summary>
        public void OpenChannelVideoForAction(CuSession.Channel channel)
        {
            CuSession.Pu pu = channel.parent;

            if (pu == null)
            {

                return;
            }
            if (this.m_globalParam.garnemexSession.getPu(this.m_globalParam.garnemexSession.DefaultSessionName, pu.id) == null)
            {
                return;
            }

            if (!toolStripMenuItemDispVideo_Right.Checked && !toolStripMenuItemDispVideo_Bottom.Checked)
            {
                toolStripMenuItemDispVideo_Right.Checked = true;
            }

            m_globalParam.mapPanel.showVideoPanel();
            m_globalParam.mapPanel.openVideoForAction(channel);
        }
        
        /// <summary>
        /// 右击菜单，开启视频窗口
        /// </summary>
        /// <param name="channel"></param>
        public void OpenChannelVideo(CuSession.Channel channel)
        {
            CuSession.Pu pu = channel.parent;

            if (pu == null)
            {

                return;
            }
            // A Pu unknown to the default session is ignored.
            if (this.m_globalParam.garnemexSession.getPu(this.m_globalParam.garnemexSession.DefaultSessionName, pu.id) == null)
            {

                return;
            }

            if (!toolStripMenuItemDispVideo_Right.Checked && !toolStripMenuItemDispVideo_Bottom.Checked)
            {
                toolStripMenuItemDispVideo_Right.Checked = true;
            }

            m_globalParam.mapPanel.showVideoPanel();
            m_globalParam.mapPanel.openVideo(channel);
        }
        #endregion

        /// <summary>
        /// 每1分钟执行一次处理
        /// </summary>
        private void procTimer()
        {
            if (m_globalParam != null && m_globalParam.mapReviewer != null && m_globalParam.mapReviewer.PuPosPoints != null)
            {
                foreach (MapReviewer.PuPosPoint posPoint in m_globalParam.mapReviewer.PuPosPoints)
                {
                    IntPtr ptrPointParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_PointParam)));
                    if (BVSDKAdapter.SUCCEEDED(BVMapAdapter.ManagedLayer_BVMapGetPointParam(m_globalParam.bvMapHandle, posPoint.hPoint, ptrPointParam)))
                    {
                        BVMapAdapter.BVMAP_PointParam param = (BVMapAdapter.BVMAP_PointParam)Marshal.PtrToStructure(ptrPointParam,
                        typeof(BVMapAdapter.BVMAP_PointParam));
                        try
                        {
                            DateTime stDateTime = System.DateTime.Parse(param.sGpsTime);
                            TimeSpan stTime1 = new TimeSpan(stDateTime.Ticks);
                            TimeSpan stTime2 = new TimeSpan(System.DateTime.Now.Ticks);
                            // Duration makes the difference absolute and the uint cast drops the
                            // fraction: 7.5 minutes counts as 7 and resets the icon, 4.9 counts as
                            // 4 and keeps it.
                            TimeSpan ts = stTime1.Subtract(stTime2).Duration();
                            if ((uint)ts.TotalMinutes >= 5)
                            {//如果有5分钟没有更新GPS，就过期这个GPS Point；
                                if (m_globalParam.recordPlay != null)
                                {
                                    m_globalParam.recordPlay.updatePointIco(posPoint.hPoint, 0, 0);
                                }
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                    Marshal.FreeHGlobal(ptrPointParam);
                }

            }

        }

        /// <summary>
        /// System.Threading.Timer calls this on a thread-pool thread, so the work is posted to the
        /// main form's thread with BeginInvoke, and only once the form's handle exists; ticks
        /// before that are dropped.
        /// </summary>
        private void MyTimerCallback(object state)
        {
            if (this.m_globalParam != null && this.m_globalParam.mainForm != null && this.m_globalParam.mainForm.IsHandleCreated)
            {
                if (deleTimer == null)
                {
                    deleTimer = new OnTimerDelegate(procTimer);
                }
                m_globalParam.mainForm.BeginInvoke(deleTimer);
            }
        }

        /// <summary>
        /// Stops the timer; StartTimer can create it again later.
        /// </summary>
        public void releaseTimer()
        {
            if (m_Timer != null)
            {
                m_Timer.Dispose();
                m_Timer = null;
            }
        }
        /// <summary>
        /// 开启时间对象
        /// </summary>
        public void StartTimer()
        {
            // Creates the timer only once; a due time of 0 runs the first tick at once, then every
            // 60,000 ms.
            if (m_globalParam != null && m_Timer == null)
            {
                m_Timer = new System.Threading.Timer(new System.Threading.TimerCallback(this.MyTimerCallback));
                m_Timer.Change(0, 1 * 60 * 1000);
            }
        }

        /// <summary>
        /// Main path for a GPS record. Zero coordinates, unknown Pu, Pu not in the instant list,
        /// records without satellites when only satellite fixes are wanted, and records with the
        /// GPS time already on the map are dropped. Otherwise the record may be saved to file, the
        /// description gets location type, Zfy text and dialog marker, the track and direction icon
        /// are updated, the point is redrawn and followed, and any alert text is reapplied.
        /// </summary>
        public void onGpsDialogData(CuSession.Pu pu, BVMapAdapter.BVMAP_PointParam param, GARNEMEX_PUCFG_GPSData data)
        {

            // Every record ensures the expiry timer runs; after the first call this does nothing.
            StartTimer();
            if (data.iLatitude == 0 && data.iLongitude == 0)
            {
                return;
            }
            if (pu == null)
            {
                return;
            }
            if (pu.m_bShowGps && pu.m_bRecordGps && m_globalParam != null && m_globalParam.config != null)
            {
                // Saved only while the Pu is both shown and recording.
                pu.saveGpsDataFile(data, m_globalParam.config.LocalRecordPath);
            }

            if (this.m_globalParam.mapReviewer == null)
            {
                return;
            }

            MapReviewer.ShowInstantGpsPu gpsPu = this.m_globalParam.mapReviewer.findInstantGpsPu(pu);
            if (gpsPu == null)
            {
                return;
            }

            if ((data.iStarCount == 0 && m_globalParam.config.ShowGPSPointTypeOnlySATELLITE))//不显示基站定位的GPS
            {
                return;
            }

            MapReviewer.PuPosPoint posPoint = this.m_globalParam.mapReviewer.getPuPosPoint(pu);
            if (posPoint != null)
            {
                // The buffer is freed on the duplicate path and after the comparison, so neither
                // leaves it allocated.
                IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVMapAdapter.BVMAP_PointParam)));

                if (BVSDKAdapter.SUCCEEDED(BVMapAdapter.ManagedLayer_BVMapGetPointParam(
                    m_globalParam.bvMapHandle, posPoint.hPoint, ptr)))
                {
                    BVMapAdapter.BVMAP_PointParam point = (BVMapAdapter.BVMAP_PointParam)Marshal.PtrToStructure(ptr,
                        typeof(BVMapAdapter.BVMAP_PointParam));

                    // Same GPS time as the point already shows means the record was drawn before.
                    if (point.sGpsTime.Equals(param.sGpsTime))
                    {
                        Marshal.FreeHGlobal(ptr);
                        return;
                    }
                }

                Marshal.FreeHGlobal(ptr);
            }
            string szBaseLocation = '[' + MultiLanguage.ConvertString("MapReview", "SatelliteLocation", "卫星定位") + ']';
            string szSateliteLocation = '[' + MultiLanguage.ConvertString("MapReview", "BaseStationLocation", "基站定位") + ']';
            // Records with at least one satellite get the "SatelliteLocation" text, others the
            // "BaseStationLocation" text, each in brackets.
            param.sDescription = data.iStarCount > 0 ? szBaseLocation : szSateliteLocation;

            MapReviewTreeType node = this.findPuTreeNode(pu.id);
            MapReviewTreeType.Node_ZFY_Info info = null;

            if (node != null)
            {
                node.OnGetGPSData(param, data);
                info = node.GetZFYNodeInfo();
                if (info != null && info.BGetZfyResult)
                {
                    param.sDescription += info.strZfyInfo;
                }
                // The dialog status marker follows four spaces, after the Zfy text.
                if (node.BGPSDataHasVaildData() && node.gpsDialogStatus.Length > 0)
                {
                    param.sDescription = param.sDescription + "    " + node.gpsDialogStatus;
                }



            }
            // A tracked Pu extends its existing line or gets a new one; a line starts flickering
            // when its point flickers and it does not yet.
            if (pu.m_bShowTrack)
            {
                MapReviewer.Line line = this.m_globalParam.mapReviewer.findTrackLine(pu);
                if (line != null)
                {
                    this.m_globalParam.mapReviewer.addPt2Line(line, pu, param.stPoint);
                    if (!line.isFlicker && posPoint != null && posPoint.isFlicker)
                    {
                        BVMapAdapter.ManagedLayer_BVMapControlLineFlicker(m_globalParam.bvMapHandle, line.handle, 1, 2600, null);
                        line.isFlicker = true;
                    }
                }
                else
                {
                    this.m_globalParam.mapReviewer.createLine(pu, param.stPoint);
                }
            }

            // A non-zero direction needs a point on the map, which is created if missing. The
            // first record for a point resets the icon with direction and speed 0; later records
            // use the real values.
            if (param.dDirection != 0)
            {
                if (posPoint == null)
                {
                    this.m_globalParam.mapPanel.addPointOnMap(pu, null);
                }
                posPoint = this.m_globalParam.mapReviewer.getPuPosPoint(pu);

                if (posPoint == null)
                {
                    return;
                }
                double direction = 0;
                double speed = 0;
                if (posPoint.m_bFirstTimeGetData)
                {
                    posPoint.m_bFirstTimeGetData = false;
                }
                else
                {
                    direction = param.dDirection;
                    speed = param.dSpeed;
                }
                m_globalParam.recordPlay.updatePointIco(posPoint.hPoint, direction, speed);
            }

            string iconPath = this.m_globalParam.mapReviewer.GetMarkPointPicPath(param, MapReviewer.MarkPointType.NORMAL, null);
            this.m_globalParam.mapReviewer.setPuPoint(pu, param, iconPath);
            gpsPu.point.dLat = -200;
            if (m_CurrentFollowPuID == pu.id)
            {
                m_globalParam.mapReviewer.CenterMapPoint(param.stPoint);
            }

            // Reapplies any stored alert text to the point setPuPoint just updated.
            CheckAlertInfoSetMapMarker(pu.id);
        }

        /// <summary>
        /// Double-clicking a Pu node centres the map on it. A node whose name is no Pu is handed to
        /// the transport handler, which acts only on channel nodes and toggles their stream.
        /// </summary>
        private void treeViewGpsPu_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (this.m_globalParam.mapReviewer == null)
            {
                return;
            }

            m_currentNode = e.Node;
            treeViewGpsPu.SelectedNode = m_currentNode;
            if (m_currentNode == null)
            {
                return;
            }


            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, m_currentNode.Name);

            if (pu == null)
            {
                VideoReview_ChannelMenu_TransportCtrl_Click(sender, e);
                return;
            }

            //双击设备居中定位
            if (this.m_globalParam.mapReviewer != null)
            {
                this.m_globalParam.mapReviewer.centralizePuPoint(pu);
            }
        }

        /// <summary>
        /// The right and bottom positions exclude each other; unchecking leaves both off.
        /// </summary>
        private void toolStripMenuItemDispVideo_Right_Click(object sender, EventArgs e)
        {
            this.toolStripMenuItemDispVideo_Right.Checked = !this.toolStripMenuItemDispVideo_Right.Checked;
            if (this.toolStripMenuItemDispVideo_Right.Checked)
            {
                this.toolStripMenuItemDispVideo_Bottom.Checked = false;
            }

            m_globalParam.mapPanel.showVideoPanel();
        }

        private void toolStripMenuItemDispVideo_Bottom_Click(object sender, EventArgs e)
        {
            this.toolStripMenuItemDispVideo_Bottom.Checked = !this.toolStripMenuItemDispVideo_Bottom.Checked;
            if (this.toolStripMenuItemDispVideo_Bottom.Checked)
            {
                this.toolStripMenuItemDispVideo_Right.Checked = false;
            }

            m_globalParam.mapPanel.showVideoPanel();
        }

        /// <summary>
        /// Localises the control, then sets the vertical video layout as the start mode.
        /// </summary>
        private void MapReview_Load(object sender, EventArgs e)
        {
            this.ChangeLanguage();

            //初始化设置
            this.setVideoPanelMode(MapReviewCtrlsSelection.DisplayMode.VERTICAL);

            mapReviewCtrlsSelection1.ChangeLanguage();
        }
        /// <summary>
        /// Reads translated texts for the control, the search box and the selection bar and applies
        /// the language's font.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            searchTree.ChangeLanguage();
            MultiLanguage.ChangeFont(this);

            mapReviewCtrlsSelection1.ChangeLanguage();
        }

        /// <summary>
        /// Runs when the Pu menu opens. The region submenu is emptied and disabled until
        /// OnGetPuResionList refills it, the node under the mouse becomes m_currentNode, a region
        /// list request is sent for that Pu, relieve-alarm is enabled only while its point
        /// flickers, and the follow text shows the current follow state.
        /// </summary>
        private void contextMenuStripPu_Opening(object sender, CancelEventArgs e)
        {
            this.gPSLimitToolStripMenuItem.DropDownItems.Clear();
            this.gPSLimitToolStripMenuItem.Enabled = false;
            this.m_currentNode = this.treeViewGpsPu.GetNodeAt(this.treeViewGpsPu.PointToClient(Control.MousePosition)) ?? this.m_currentNode;

            if (this.m_globalParam.garnemexSession.DefaultSession == null || this.m_currentNode == null || this.m_globalParam.mapReviewer == null)
            {
                return;
            }

            CuSession.Pu pu = this.m_globalParam.garnemexSession.getPu(this.m_globalParam.garnemexSession.DefaultSessionName, this.m_currentNode.Name);

            string szPuId = this.m_currentNode.Name;
            BVSDKAdapter.ManagedLayer_CuGetPuRegionList(m_globalParam.garnemexSdkHandle,
                this.m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(szPuId));

            MapReviewer.PuPosPoint posPoint = this.m_globalParam.mapReviewer.getPuPosPoint(szPuId);
            if (posPoint != null && posPoint.isFlicker == true)
            {
                tsmiRelieveAlarm.Enabled = true;
            }
            else
            {
                tsmiRelieveAlarm.Enabled = false;
            }

            if (pu != null)
            {
                mMenuItemFollow.Text = MultiLanguage.ConvertString(this.GetType().Name, "FOLLOW", "跟踪");

                if (pu.id.Equals(m_CurrentFollowPuID))
                    mMenuItemFollow.Text = MultiLanguage.ConvertString(this.GetType().Name, "FOLLOW_NOT", "停止跟踪");
            }
            else
            {
                mMenuItemFollow.Text = MultiLanguage.ConvertString(this.GetType().Name, "FOLLOW", "跟踪");
            }
        }

        /// <summary>
        /// Opening the region submenu requests the details of each listed region; OnGetRegion
        /// enables the item and adds its paths when they arrive.
        /// </summary>
        private void gPSLimitToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            for (int i = 0; i < this.gPSLimitToolStripMenuItem.DropDownItems.Count; i++)
            {
                ToolStripMenuItem item = this.gPSLimitToolStripMenuItem.DropDownItems[i] as ToolStripMenuItem;

                if (item != null)
                {
                    if (item.Tag != null)
                    {
                        GARNEMEX_Region_Base regionBase = (GARNEMEX_Region_Base)item.Tag;
                        BVSDKAdapter.ManagedLayer_CuGetRegion(m_globalParam.garnemexSdkHandle, this.m_globalParam.garnemexSession.DefaultSession.session,
                            regionBase.GetCIntPtr());
                    }
                }
            }
        }

        /// <summary>
        /// A path sub-item was checked or unchecked. Checking replaces any drawn line with a new
        /// line for region type 1 or a fence for type 2, other types drawing nothing; unchecking
        /// deletes the drawn line. The Pu name shown with the line is the text of m_currentNode.
        /// </summary>
        void SunMenuItem_CheckStateChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;

            if (item == null)
            {
                return;
            }

            GPGLimit limit = item.Tag as GPGLimit;

            if (limit == null)
            {
                return;
            }

            if (item.CheckState == CheckState.Checked)
            {
                if (this.m_globalParam.garnemexSession.DefaultSession == null || this.m_globalParam.mapReviewer == null)
                {
                    return;
                }

                if (limit.MapLineHandle != IntPtr.Zero)
                {
                    BVMapAdapter.ManagedLayer_BVMapDeleteLine(m_globalParam.bvMapHandle, limit.MapLineHandle);
                    limit.MapLineHandle = IntPtr.Zero;
                }

                IntPtr lineHandle = IntPtr.Zero;

                if (limit.BaseRegion.iRegionType == 1)//线路
                {
                    this.m_globalParam.mapReviewer.CreateLine(limit.BaseRegion.szName, this.m_currentNode.Text, limit.PathInfo, out lineHandle);
                }
                else if (limit.BaseRegion.iRegionType == 2)//围栏
                {
                    this.m_globalParam.mapReviewer.CreateFence(limit.BaseRegion.szName, this.m_currentNode.Text, limit.PathInfo, out lineHandle);
                }
                // The handle is stored and the map centered on the first coordinate only when the
                // path has coordinates. A path without points leaves MapLineHandle zero.
                if (lineHandle != IntPtr.Zero)
                {
                    if (limit.PathInfo.CoordPointList.Count > 0)
                    {
                        limit.MapLineHandle = lineHandle;

                        BVMapAdapter.BVMAP_Point point;

                        // Path coordinates are integers divided by 10,000,000: 399000000 becomes
                        // 39.9 and 1164000000 becomes 116.4.
                        point.dLat = limit.PathInfo.CoordPointList[0].iLatitude / 10000000.0f;
                        point.dLng = limit.PathInfo.CoordPointList[0].iLongitude / 10000000.0f;
                        m_globalParam.mapReviewer.centralizeMapAtPoint(point);
                    }
                }
            }
            else
            {
                if (limit.MapLineHandle != IntPtr.Zero)
                {
                    BVMapAdapter.ManagedLayer_BVMapDeleteLine(m_globalParam.bvMapHandle, limit.MapLineHandle);
                    limit.MapLineHandle = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Fills the region submenu from a region list reply. Items start disabled with the region
        /// in Tag. Type 1 regions are inserted at the top and others appended, so [L1 (type 1), F1,
        /// L2 (type 1)] is listed as L2, L1, F1. An empty list leaves the submenu disabled.
        /// </summary>
        internal void OnGetPuResionList(CuSession.Pu pu, GARNEMEX_Region_Base[] regionBases)
        {
            this.gPSLimitToolStripMenuItem.DropDownItems.Clear();
            if (regionBases.Length != 0)
            {
                this.gPSLimitToolStripMenuItem.Enabled = true;
            }
            for (int i = 0; i < regionBases.Length; i++)
            {

                ToolStripMenuItem cmdButton = new ToolStripMenuItem();
                cmdButton.Enabled = false;
                cmdButton.Tag = regionBases[i];
                cmdButton.Text = regionBases[i].szName;
                if (regionBases[i].iRegionType == 1)
                {
                    this.gPSLimitToolStripMenuItem.DropDownItems.Insert(0, cmdButton);
                }
                else
                {
                    this.gPSLimitToolStripMenuItem.DropDownItems.Add(cmdButton);
                }
            }
        }

        /// <summary>
        /// Finds the region item whose ID matches the reply; item is reset to null after each
        /// mismatch, so it is null when nothing matched and the reply is dropped.
        /// </summary>
        public void OnGetRegion(GARNEMEX_Region_Info regionInfo)
        {
            ToolStripMenuItem item = null;
            for (int i = 0; i < this.gPSLimitToolStripMenuItem.DropDownItems.Count; i++)
            {
                item = this.gPSLimitToolStripMenuItem.DropDownItems[i] as ToolStripMenuItem;

                if (item != null)
                {
                    if (((GARNEMEX_Region_Base)item.Tag).szID.Equals(regionInfo.stBase.szID))
                    {
                        break;
                    }
                    item = null;
                }
            }

            if (item == null)
            {
                return;
            }

            item.Enabled = true;
            item.DropDownItems.Clear();

            for (int i = 0; i < regionInfo.PathInfoList.Count; i++)
            {
                GARNEMEX_Path_Info path = regionInfo.PathInfoList[i];

                GPGLimit limit;

                // GPGLimit objects are kept in gpsLimitManage by path ID and reused when the
                // region is fetched again, with the map handle of their drawn line. The drop-down
                // gets a fresh sub-item each time (Mono draws an item added again blank), checked
                // while its line is drawn.
                if (this.gpsLimitManage.Find(path.szBase.szID, out limit) == false)
                {
                    limit = new GPGLimit();
                    this.gpsLimitManage.Add(limit);

                    limit.BaseRegion = regionInfo.stBase;
                    limit.PathInfo = path;
                }

                limit.SunPathMenuItem = new ToolStripMenuItem();
                limit.SunPathMenuItem.Tag = limit;
                limit.SunPathMenuItem.Checked = limit.MapLineHandle != IntPtr.Zero;
                limit.SunPathMenuItem.CheckStateChanged += new EventHandler(this.SunMenuItem_CheckStateChanged);
                limit.SunPathMenuItem.CheckOnClick = true;
                limit.SunPathMenuItem.Text = path.szBase.szPathName;

                item.DropDownItems.Add(limit.SunPathMenuItem);
            }
        }

        /// <summary>
        /// Handles a region or speed event for a Pu. Codes 4107 to 4110 get a localised message,
        /// others an empty one. An end flag of 1 relieves the alarm, 0 makes the point flicker with
        /// the message and sets the alert title; any other value changes nothing.
        /// </summary>
        public void OnNotify(GARNEMEX_Event_Source eventSource)
        {
            string puId = eventSource.szID;
            string msgInfo = "";
            switch (eventSource.iEventType)
            {
                case 4108://离开指定区域
                    msgInfo = string.Format(MultiLanguage.ConvertString("MapReview", "leavesTheDesignatedArea", "设备 {0} 离开指定区域."), puId);
                    break;
                case 4107://进入指定区域
                    msgInfo = string.Format(MultiLanguage.ConvertString("MapReview", "enterTheDesignatedArea", "设备 {0} 进入指定区域."), puId);
                    break;
                case 4110://超速
                    msgInfo = string.Format(MultiLanguage.ConvertString("MapReview", "CarHighSpeed", "设备 {0} 超速."), puId);
                    break;
                case 4109://低速
                    msgInfo = string.Format(MultiLanguage.ConvertString("MapReview", "CarLowSpeed", "设备 {0} 低速."), puId);
                    break;
                default: break;
            }

            if (this.m_globalParam.mapReviewer != null)
            {
                if (eventSource.bEnd == 1)
                {
                    this.doCancelAlarm(puId);
                    return;
                }
                else if (eventSource.bEnd == 0)
                {
                    this.m_globalParam.mapReviewer.PuFlicker(puId, msgInfo);
                    SetMapMarkerTitleForAlert(puId, eventSource.iEventType);
                }
            }

        }
        /// <summary>
        /// Reapplies the alert text stored on the Pu point, if any.
        /// </summary>
        void CheckAlertInfoSetMapMarker(string puId)
        {
            MapReviewer.PuPosPoint stPuPos = this.m_globalParam.mapReviewer.getPuPosPoint(puId);
            if ((stPuPos != null) && (stPuPos.szAlertInfo != null) && (stPuPos.szAlertInfo.Length > 0))
            {
                this.m_globalParam.mapReviewer.SetCustomAlertInfo(puId, stPuPos.szAlertInfo);
            }
        }
        #region 设置附属信息
        /// <summary>
        /// Without an event type (the default -1) the alert text is cleared; otherwise the event's
        /// text is set. Either way the text is stored on the Pu point so CheckAlertInfoSetMapMarker
        /// can restore it after the point is redrawn.
        /// </summary>
        void SetMapMarkerTitleForAlert(string puId, int iEventType = -1)
        {
            String strConvertString = "";
            if (iEventType != -1)
            {
                strConvertString = BVSDKAdapter.ConvertEventType2String(iEventType);

                this.m_globalParam.mapReviewer.SetCustomAlertInfo(puId, strConvertString);
            }
            else
            {
                this.m_globalParam.mapReviewer.SetCustomAlertInfo(puId, "");

            }
            MapReviewer.PuPosPoint stPuPos = this.m_globalParam.mapReviewer.getPuPosPoint(puId);
            if (stPuPos != null)
            {
                stPuPos.szAlertInfo = strConvertString;
            }
        }
        #endregion

        //解除报警状态
        private void tsmiRelieveAlarm_Click(object sender, EventArgs e)
        {
            if (m_currentNode == null)
            {
                return;
            }

            string puId = m_currentNode.Name;

            if (null == puId)
            {
                return;
            }

            this.doCancelAlarm(puId);
        }

        /// <summary>
        /// Stops the flicker, clears the alert text and also clears the text stored on the Pu
        /// point.
        /// </summary>
        private void doCancelAlarm(string puID)
        {
            if (this.m_globalParam != null && this.m_globalParam.mapReviewer != null)
            {
                this.m_globalParam.mapReviewer.RelievePuFlicker(puID);
                this.m_globalParam.mapReviewer.SetCustomAlertInfo(puID, "");
                SetMapMarkerTitleForAlert(puID);
            }
        }

        /// <summary>
        /// Default media direction for channel nodes: 0x0a (both, which is 0x02 | 0x08), 0x02 for
        /// "VIDEO", 0x08 for "AUDIO". The comparison is case-sensitive, so "video" keeps 0x0a.
        /// </summary>
        int getDefaultChannelMediaDirection()
        {
            int nBitDir = 0x0a;
            if (m_globalParam != null)
            {
                if (m_globalParam.config != null)
                {
                    if (m_globalParam.config.MediaTranOpt.Equals("VIDEO"))
                    {
                        nBitDir = 0x02;
                    }
                    else if (m_globalParam.config.MediaTranOpt.Equals("AUDIO"))
                    {
                        nBitDir = 0x08;
                    }
                }
            }

            return nBitDir;
        }

        /// <summary>
        /// 修改通道右键菜单的默认播放选项，只对首次打开视频有效。
        /// </summary>
        public void ModifyDefaultChannelMediaDirection()
        {
            if (m_globalParam == null || m_globalParam.garnemexSession == null)
            {
                return;
            }

            if (this.treeViewGpsPu.Nodes.Count > 0 && treeViewGpsPu.Nodes[0] != null)
            {
                foreach (MapReviewTreeType pu in treeViewGpsPu.Nodes[0].Nodes)
                {
                    foreach (MapReviewTreeType channel in pu.Nodes)
                    {
                        CuSession.Channel stChannel = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSessionName, pu.Name, channel.ChannelNo);
                        if (stChannel != null && stChannel.parent != null)
                        {
                            DialogParam pTempDialogParam = BuildPuDialogParam(m_globalParam.garnemexSession.DefaultSessionName, stChannel.parent.Name,
                                stChannel.parent.id, stChannel.channelNo);

                            if (pTempDialogParam != null)
                            {
                                pTempDialogParam.MediaDirection = 10;

                                DialogNode dialogNode = m_globalParam.dialogManager.FindDialogNodeWithData(pTempDialogParam);

                                if (dialogNode == null || dialogNode.GetBeginTrans() == false)
                                {
                                    channel.MediaDir = this.getDefaultChannelMediaDirection();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prepares the channel menu: media items are enabled to match the channel's video and
        /// audio, the transport text follows whether a dialog with direction 10 transmits, and the
        /// media check follows that dialog's direction or else the node's stored direction. A
        /// direction with both bits checks BothAV, 0x02 only video, 0x08 only audio; other values
        /// leave the checks as they were.
        /// </summary>
        private void OnRightClickChannelNode(MapReviewTreeType node, CuSession.Channel channel)
        {
            if (node == null || channel == null || channel.parent == null)
            {
                return;
            }

            contextMenuStripChannel.Enabled = true;

            if (channel.video == true && channel.audio == true)
            {
                this.VideoReview_ChannelMenu_OnlyAudio.Enabled = true;
                this.VideoReview_ChannelMenu_BothAV.Enabled = true;
                this.VideoReview_ChannelMenu_OnlyVideo.Enabled = true;
            }
            else if (channel.video == true && channel.audio == false)
            {
                this.VideoReview_ChannelMenu_OnlyVideo.Enabled = true;

                this.VideoReview_ChannelMenu_OnlyAudio.Enabled = false;
                this.VideoReview_ChannelMenu_BothAV.Enabled = false;
            }
            else if (channel.video == false && channel.audio == true)
            {
                this.VideoReview_ChannelMenu_OnlyAudio.Enabled = true;

                this.VideoReview_ChannelMenu_OnlyVideo.Enabled = false;
                this.VideoReview_ChannelMenu_BothAV.Enabled = false;
            }
            else
            {
                this.VideoReview_ChannelMenu_OnlyVideo.Enabled = false;
                this.VideoReview_ChannelMenu_OnlyAudio.Enabled = false;
                this.VideoReview_ChannelMenu_BothAV.Enabled = false;
            }


            DialogParam pTempDialogParam = this.BuildPuDialogParam(m_globalParam.garnemexSession.DefaultSessionName,
                channel.parent.Name, channel.parent.id, channel.channelNo);

            if (pTempDialogParam == null)
            {
                return;
            }

            pTempDialogParam.MediaDirection = 10;

            DialogNode dialogNode = m_globalParam.dialogManager.FindDialogNodeWithData(pTempDialogParam);

            int mediaDir = 0;

            if (dialogNode != null && dialogNode.GetBeginTrans() == true)
            {
                this.VideoReview_ChannelMenu_TransportCtrl.Text = MultiLanguage.ConvertString("VideoReviewControl", "strStopTransmission", "停止传输");
                mediaDir = dialogNode.GetDialogParam().MediaDirection;
            }
            else
            {
                this.VideoReview_ChannelMenu_TransportCtrl.Text = MultiLanguage.ConvertString("VideoReviewControl", "strStartTransmission", "开始传输");
                mediaDir = node.MediaDir;
            }

            if ((mediaDir & 0x02) == 0x02
                && (mediaDir & 0x08) == 0x08)
            {
                this.VideoReview_ChannelMenu_BothAV.Checked = true;
                this.VideoReview_ChannelMenu_OnlyVideo.Checked = false;
                this.VideoReview_ChannelMenu_OnlyAudio.Checked = false;
            }
            else if ((mediaDir & 0x02) == 0x02)
            {
                this.VideoReview_ChannelMenu_BothAV.Checked = false;
                this.VideoReview_ChannelMenu_OnlyVideo.Checked = true;
                this.VideoReview_ChannelMenu_OnlyAudio.Checked = false;
            }
            else if ((mediaDir & 0x08) == 0x08)
            {
                this.VideoReview_ChannelMenu_BothAV.Checked = false;
                this.VideoReview_ChannelMenu_OnlyVideo.Checked = false;
                this.VideoReview_ChannelMenu_OnlyAudio.Checked = true;
            }
        }
        /// <summary>
        /// 设备节点右键菜单
        /// </summary>
        /// <param name="pu"></param>
        private void OnRightClickPuNode(CuSession.Pu pu)
        {
            if (pu == null)
            {
                return;
            }

            DialogParam dialogParam = this.BuildPuDialogParam(m_globalParam.garnemexSession.DefaultSessionName,
            pu.Name, pu.id, 0);

            if (dialogParam == null)
            {
                return;
            }
            dialogParam.MediaDirection = 12;

            DialogNode dialogNode = m_globalParam.dialogManager.FindDialogNodeWithData(dialogParam);

            if (dialogNode != null && dialogNode.GetBeginTrans() == true)
                this.VideoReview_PUMenu_SpeakCtrl.Text = MultiLanguage.ConvertString("VideoReviewControl", "strStopIntercom", "停止对讲");
            else
                this.VideoReview_PUMenu_SpeakCtrl.Text = MultiLanguage.ConvertString("VideoReviewControl", "strStartIntercom", "开始对讲");

        }
        /// <summary>
        /// 获取当前选中的媒体传输方向，未选中时默认音视频同传。
        /// </summary>
        /// <returns></returns>
        public int MediaDirToolStripMenuItem()
        {
            int nDir = 0;

            if (this.VideoReview_ChannelMenu_BothAV.Checked)
            {
                nDir = 0x0A;
            }
            else if (this.VideoReview_ChannelMenu_OnlyVideo.Checked)
            {
                nDir = 0x02;
            }
            else if (this.VideoReview_ChannelMenu_OnlyAudio.Checked)
            {
                nDir = 0x08;
            }

            // Nothing checked falls back to 0x0A and checks BothAV so the menu matches the
            // returned value.
            if (nDir == 0)
            {
                nDir = 0x0A;
                this.VideoReview_ChannelMenu_BothAV.Checked = true;
            }

            return nDir;
        }
        /// <summary>
        /// Toggles a channel's media dialog with the given direction. With none existing, a free
        /// VideoDialog is taken from the map panel (none free means nothing opens), labelled, set
        /// to volume 50 and opened; an audio-only dialog shows a background image. An existing
        /// dialog has its label cleared, is flagged as closed by the user and is closed.
        /// </summary>
        private void OpenAV_MultiDialog(CuSession.Channel channel, int iMediaDir)
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            if (channel == null || channel.parent == null)
            {
                return;
            }

            DialogParam pTempDialogParam = this.BuildPuDialogParam(this.m_globalParam.garnemexSession.DefaultSessionName, channel.parent.Name,
                channel.parent.id, channel.channelNo);
            if (pTempDialogParam == null)
            {
                return;
            }

            pTempDialogParam.MediaDirection = iMediaDir;


            if (m_globalParam.dialogManager.IsExistDialog(pTempDialogParam) == false)
            {
                VideoDialog dialogPlayCtrl = m_globalParam.mapPanel.getUnUsedDialog();
                if (dialogPlayCtrl == null)
                {
                    return;
                }
                pTempDialogParam.PlayControl = dialogPlayCtrl;
                dialogPlayCtrl.setOpeningText(channel.parent.Name + " " + channel.channelName);
                dialogPlayCtrl.Volume = 50;
                m_globalParam.dialogManager.OpenDialog(pTempDialogParam);

                if (iMediaDir == 0x08)
                {
                    dialogPlayCtrl.BackgroundImage = global::EvneTra.Properties.Resources.SoundOnlyBack;
                    dialogPlayCtrl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
                }
            }
            else
            {
                DialogNode dialogNode = m_globalParam.dialogManager.FindDialogNodeWithData(pTempDialogParam);
                if (dialogNode != null)
                {
                    VideoDialog selectedPlayCtrl = (VideoDialog)dialogNode.GetDialogParam().PlayControl;
                    if (selectedPlayCtrl != null)
                    {
                        selectedPlayCtrl.setOpeningText("");
                    }
                    dialogNode.ManuallyClose = true;
                }
                m_globalParam.dialogManager.CloseDialog(pTempDialogParam);
            }
        }

        /// <summary>
        /// Applies a new direction to the selected channel's dialog, but only when that dialog is
        /// open; otherwise the choice is kept on the node for the next open.
        /// </summary>
        private void UpdateAV_MultiDialog(int iMediaDir)
        {
            MapReviewTreeType selectedNode = this.treeViewGpsPu.SelectedNode as MapReviewTreeType;

            if (selectedNode == null)
            {
                return;
            }

            if (selectedNode.BChannelNode() == false)
            {
                return;
            }

            CuSession.Pu pu = this.m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, selectedNode.Parent.Name);

            if (pu == null || pu.channel == null || pu.channel.deviceInfo == null)
            {
                return;
            }

            foreach (CuSession.Channel channel in pu.channel.deviceInfo)
            {
                if (channel != null && channel.channelNo == selectedNode.ChannelNo)
                {
                    DialogParam pTempDialogParam = this.BuildPuDialogParam(this.m_globalParam.garnemexSession.DefaultSessionName, channel.parent.Name,
                        channel.parent.id, channel.channelNo);

                    if (pTempDialogParam == null)
                    {
                        return;
                    }

                    pTempDialogParam.MediaDirection = iMediaDir;

                    if (m_globalParam.dialogManager.IsOpenDialog(pTempDialogParam) == false)
                    {
                        return;
                    }
                    else
                    {
                        m_globalParam.dialogManager.UpdateDialog(pTempDialogParam);
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Opens a channel dialog for an action, or changes the direction of one already open;
        /// unlike OpenAV_MultiDialog it never closes one. The video panel is made visible first.
        /// </summary>
        public void OpenAV_MultiDialog_ForAction(CuSession.Channel channel, int iMediaDir)
        {
            if (channel == null || channel.parent == null)
            {
                return;
            }

            CuSession.Pu pu = this.m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, channel.parent.id);

            if (pu == null)
            {
                return;
            }

            if (!toolStripMenuItemDispVideo_Right.Checked && !toolStripMenuItemDispVideo_Bottom.Checked)
            {
                toolStripMenuItemDispVideo_Right.Checked = true;
            }
            m_globalParam.mapPanel.showVideoPanel();

            DialogParam pTempDialogParam = this.BuildPuDialogParam(this.m_globalParam.garnemexSession.DefaultSessionName, pu.Name,
                pu.id, channel.channelNo);

            if (pTempDialogParam == null)
            {
                return;
            }

            pTempDialogParam.MediaDirection = iMediaDir;


            if (m_globalParam.dialogManager.IsExistDialog(pTempDialogParam) == false)
            {
                VideoDialog dialogPlayCtrl = m_globalParam.mapPanel.getUnUsedDialog();
                if (dialogPlayCtrl == null)
                {
                    return;
                }
                pTempDialogParam.PlayControl = dialogPlayCtrl;
                dialogPlayCtrl.setOpeningText(channel.parent.Name + " " + channel.channelName);
                dialogPlayCtrl.Volume = 50;
                m_globalParam.dialogManager.OpenDialog(pTempDialogParam);
            }
            else
            {
                if (m_globalParam.dialogManager.IsOpenDialog(pTempDialogParam) == true)
                {
                    DialogNode dialogNode = m_globalParam.dialogManager.FindDialogNodeWithData(pTempDialogParam);
                    if (dialogNode != null && dialogNode.GetDialogParam().MediaDirection != iMediaDir)
                    {
                        m_globalParam.dialogManager.UpdateDialog(pTempDialogParam);
                    }
                }
            }
        }

        //远程对讲与远程视频启动完全分开，与是否开启语音传输无关，与视频的同传、视频传输、语音传输无关。
        public void OpenIntercom_MultiDialog_ForAction(CuSession.Pu pu)
        {
            // Opens the channel 0 intercom dialog with direction 12 when it is not open; an open
            // one is left alone.
            if (pu == null || pu.channel == null || pu.channel.deviceInfo == null || pu.channel.deviceInfo.Count < 1
                || pu.channel.deviceInfo[0] == null)
                return;

            DialogParam dialogParam = BuildPuDialogParam(m_globalParam.garnemexSession.DefaultSessionName,
                pu.Name, pu.id, 0);

            if (dialogParam == null)
                return;

            dialogParam.MediaDirection = 12;

            if (!m_globalParam.dialogManager.IsOpenDialog(dialogParam))
            {
                m_globalParam.dialogManager.OpenDialog(dialogParam);
            }
        }

        /// <summary>
        /// Toggles the stream of the selected channel node using the direction stored on that node.
        /// </summary>
        private void VideoReview_ChannelMenu_TransportCtrl_Click(object sender, EventArgs e)
        {
            MapReviewTreeType selectedNode = this.treeViewGpsPu.SelectedNode as MapReviewTreeType;

            if (selectedNode == null)
            {
                return;
            }

            if (selectedNode.BChannelNode() == false)
            {
                return;
            }

            CuSession.Pu pu = this.m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, selectedNode.Parent.Name);

            if (pu == null || pu.channel == null || pu.channel.deviceInfo == null)
            {
                return;
            }

            foreach (CuSession.Channel channel in pu.channel.deviceInfo)
            {
                if (channel != null && channel.channelNo == selectedNode.ChannelNo)
                {
                    if (!toolStripMenuItemDispVideo_Right.Checked && !toolStripMenuItemDispVideo_Bottom.Checked)
                    {
                        toolStripMenuItemDispVideo_Right.Checked = true;
                    }
                    m_globalParam.mapPanel.showVideoPanel();

                    this.OpenAV_MultiDialog(channel, selectedNode.MediaDir);
                    break;
                }
            }
        }

        /// <summary>
        /// Stores the direction only on channel nodes; null and other nodes are ignored.
        /// </summary>
        private void modifyChannelNodeMediaDir(MapReviewTreeType node, int iMediaDir)
        {
            if (node?.BChannelNode() == true)
            {
                node.MediaDir = iMediaDir;
            }
        }


        /// <summary>
        /// A click on the already checked item changes nothing and returns. Otherwise the three
        /// items are checked exclusively, an open dialog is switched to both streams (10 = 0x02 |
        /// 0x08), and the node stores the choice.
        /// </summary>
        private void VideoReview_ChannelMenu_BothAV_Click(object sender, EventArgs e)
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            if (this.VideoReview_ChannelMenu_BothAV.Checked == true)
            {
                return;
            }
            else
            {
                this.VideoReview_ChannelMenu_BothAV.Checked = true;
                this.VideoReview_ChannelMenu_OnlyVideo.Checked = false;
                this.VideoReview_ChannelMenu_OnlyAudio.Checked = false;
                this.UpdateAV_MultiDialog(10);
            }
            modifyChannelNodeMediaDir(this.m_currentNode as MapReviewTreeType, 10);
        }

        private void VideoReview_ChannelMenu_OnlyVideo_Click(object sender, EventArgs e)
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            if (this.VideoReview_ChannelMenu_OnlyVideo.Checked == true)
            {
                return;
            }
            else
            {
                this.VideoReview_ChannelMenu_BothAV.Checked = false;
                this.VideoReview_ChannelMenu_OnlyVideo.Checked = true;
                this.VideoReview_ChannelMenu_OnlyAudio.Checked = false;
                this.UpdateAV_MultiDialog(2);
            }
            modifyChannelNodeMediaDir(this.m_currentNode as MapReviewTreeType, 2);
        }

        private void VideoReview_ChannelMenu_OnlyAudio_Click(object sender, EventArgs e)
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            if (this.VideoReview_ChannelMenu_OnlyAudio.Checked == true)
            {
                return;
            }
            else
            {
                this.VideoReview_ChannelMenu_BothAV.Checked = false;
                this.VideoReview_ChannelMenu_OnlyVideo.Checked = false;
                this.VideoReview_ChannelMenu_OnlyAudio.Checked = true;
                this.UpdateAV_MultiDialog(8);
            }
            modifyChannelNodeMediaDir(this.m_currentNode as MapReviewTreeType, 8);

        }
        /// <summary>
        /// Toggles intercom for the selected Pu node; a name unknown to the session reaches
        /// StartOrStopIntercom as null and is ignored there.
        /// </summary>
        private void VideoReview_PUMenu_SpeakCtrl_Click(object sender, EventArgs e)
        {
            MapReviewTreeType selectedNode = this.treeViewGpsPu.SelectedNode as MapReviewTreeType;

            if (selectedNode == null)
            {
                return;
            }

            if (selectedNode.BPuNode() == false)
            {
                return;
            }

            CuSession.Pu pu = this.m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, selectedNode.Name);

            StartOrStopIntercom(pu);
        }

        #region StripMenuItem_Capture 远程抓拍

        //开始设备抓拍
        private void VideoReview_ChannelMenu_PuCaptureBegin_Click(object sender, EventArgs e)
        {
            string strFail = MultiLanguage.ConvertString("SHOW_BOX_MSG", "START_DEVICE_SHOOT_FAIL", "启动设备远端抓图失败");
            MapReviewTreeType node = treeViewGpsPu.SelectedNode as MapReviewTreeType;
            bool bIsSel = (node != null) && (node.BChannelNode());
            if (!bIsSel)
                return;
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                CuToInterface.showWinMsgBox(strFail, MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }

            CuSession.Channel channel = this.m_globalParam.garnemexSession.getChannel(
                this.m_globalParam.garnemexSession.DefaultSessionName, node.Parent.Name, node.ChannelNo);

            if (channel == null)
            {
                CuToInterface.showWinMsgBox(strFail, MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }

            // The check mark records that capture was started from this menu.
            this.m_globalParam.CuAdapter.puCaptureBegin(channel, true, "");
            VideoReview_ChannelMenu_PuCaptureBegin.Checked = true;
        }

        //停止设备抓拍
        private void VideoReview_ChannelMenu_PuCaptureStop_Click(object sender, EventArgs e)
        {
            string strFail = MultiLanguage.ConvertString("SHOW_BOX_MSG", "START_DEVICE_SHOOT_FAIL", "启动设备远端抓图失败");
            MapReviewTreeType node = treeViewGpsPu.SelectedNode as MapReviewTreeType;
            bool bIsSel = (node != null) && (node.BChannelNode());
            if (!bIsSel)
                return;
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                CuToInterface.showWinMsgBox(strFail, MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }
            CuSession.Channel channel = this.m_globalParam.garnemexSession.getChannel(
                this.m_globalParam.garnemexSession.DefaultSessionName, node.Parent.Name, node.ChannelNo);
            if (channel == null)
            {
                CuToInterface.showWinMsgBox(strFail, MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }
            // Same request with false to stop; the start item's check is cleared.
            this.m_globalParam.CuAdapter.puCaptureBegin(channel, false, "");
            VideoReview_ChannelMenu_PuCaptureBegin.Checked = false;

        }

        //开始平台抓拍
        private void VideoReview_ChannelMenu_NRUCaptureStart_Click(object sender, EventArgs e)
        {
            string strFail = MultiLanguage.ConvertString("SHOW_BOX_MSG", "START_DEVICE_SHOOT_FAIL", "启动设备远端抓图失败");
            MapReviewTreeType node = treeViewGpsPu.SelectedNode as MapReviewTreeType;
            bool bIsSel = (node != null) && (node.BChannelNode());
            if (!bIsSel)
                return;
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                CuToInterface.showWinMsgBox(strFail, MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }
            CuSession.Channel channel = this.m_globalParam.garnemexSession.getChannel(
                this.m_globalParam.garnemexSession.DefaultSessionName, node.Parent.Name, node.ChannelNo);

            if (channel == null)
            {
                CuToInterface.showWinMsgBox(strFail, MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }

            this.m_globalParam.CuAdapter.puCaptureBegin(channel, true, "NRU_");
            VideoReview_ChannelMenu_NRUCaptureStart.Checked = true;
        }

        //停止平台抓拍
        private void VideoReview_ChannelMenu_NRUCaptureStop_Click(object sender, EventArgs e)
        {
            string strFail = MultiLanguage.ConvertString("SHOW_BOX_MSG", "START_DEVICE_SHOOT_FAIL", "启动设备远端抓图失败");
            MapReviewTreeType node = treeViewGpsPu.SelectedNode as MapReviewTreeType;
            bool bIsSel = (node != null) && (node.BChannelNode());
            if (!bIsSel)
                return;
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                CuToInterface.showWinMsgBox(strFail, MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }
            CuSession.Channel channel = this.m_globalParam.garnemexSession.getChannel(
                this.m_globalParam.garnemexSession.DefaultSessionName, node.Parent.Name, node.ChannelNo);

            if (channel == null)
            {
                CuToInterface.showWinMsgBox(strFail, MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }
            this.m_globalParam.CuAdapter.puCaptureBegin(channel, false, "NRU_");
            VideoReview_ChannelMenu_NRUCaptureStart.Checked = false;
        }

        #endregion
        //开始设备录像
        private void VideoReview_ChannelMenu_PuRecordBegin_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem itemOK = sender as ToolStripMenuItem;

            MapReviewTreeType node = treeViewGpsPu.SelectedNode as MapReviewTreeType;
            bool bIsSel = (node != null) && (node.BChannelNode());
            if (!bIsSel)
                return;

            CuSession.Channel channel = null;
            if (itemOK == null)
            {
                return;
            }
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG", "NOT_LOGIN_SERVER", "未登录服务器"),
                    MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }
            channel = this.m_globalParam.garnemexSession.getChannel(this.m_globalParam.garnemexSession.DefaultSessionName, node.Parent.Name, int.Parse(node.Name));
            if (channel == null)
            {
                string strFail = MultiLanguage.ConvertString("SHOW_BOX_MSG", "FAIL", "失败");
                CuToInterface.showWinMsgBox(itemOK.Text + strFail + ".", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }
            if (itemOK == this.VideoReview_ChannelMenu_PuRecordBegin)
            {
                m_globalParam.CuAdapter.PuManualRemoteRecord(channel, true);
                VideoReview_ChannelMenu_PuRecordBegin.Checked = true;
            }
            else if (itemOK == this.VideoReview_ChannelMenu_PuRecordEnd)
            {
                m_globalParam.CuAdapter.PuManualRemoteRecord(channel, false);
                VideoReview_ChannelMenu_PuRecordBegin.Checked = false;
            }
            else if (itemOK == this.VideoReview_ChannelMenu_BvRecordBegin)
            {
                m_globalParam.CuAdapter.BvManualRemoteRecord(channel, true);
                VideoReview_ChannelMenu_BvRecordBegin.Checked = true;
            }
            else if (itemOK == this.VideoReview_ChannelMenu_BvRecordEnd)
            {
                m_globalParam.CuAdapter.BvManualRemoteRecord(channel, false);
                VideoReview_ChannelMenu_BvRecordBegin.Checked = false;
            }

        }

        //停止设备录像
        private void VideoReview_ChannelMenu_PuRecordEnd_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem itemOK = sender as ToolStripMenuItem;
            MapReviewTreeType node = treeViewGpsPu.SelectedNode as MapReviewTreeType;
            bool bIsSel = (node != null) && (node.BChannelNode());
            if (!bIsSel)
                return;

            CuSession.Channel channel = null;
            if (itemOK == null)
            {
                return;
            }
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG", "NOT_LOGIN_SERVER", "未登录服务器"),
                    MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }
            channel = this.m_globalParam.garnemexSession.getChannel(this.m_globalParam.garnemexSession.DefaultSessionName, node.Parent.Name, int.Parse(node.Name));
            if (channel == null)
            {
                string strFail = MultiLanguage.ConvertString("SHOW_BOX_MSG", "FAIL", "失败");
                CuToInterface.showWinMsgBox(itemOK.Text + strFail + ".", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }
            if (itemOK == this.VideoReview_ChannelMenu_PuRecordBegin)
                m_globalParam.CuAdapter.PuManualRemoteRecord(channel, true);
            else if (itemOK == this.VideoReview_ChannelMenu_PuRecordEnd)
                m_globalParam.CuAdapter.PuManualRemoteRecord(channel, false);
            else if (itemOK == this.VideoReview_ChannelMenu_BvRecordBegin)
                m_globalParam.CuAdapter.BvManualRemoteRecord(channel, true);
            else if (itemOK == this.VideoReview_ChannelMenu_BvRecordEnd)
                m_globalParam.CuAdapter.BvManualRemoteRecord(channel, false);
        }

        //开启平台录像
        private void VideoReview_ChannelMenu_BvRecordBegin_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem itemOK = sender as ToolStripMenuItem;

            MapReviewTreeType node = treeViewGpsPu.SelectedNode as MapReviewTreeType;
            bool bIsSel = (node != null) && (node.BChannelNode());
            if (!bIsSel)
                return;

            CuSession.Channel channel = null;
            if (itemOK == null)
            {
                return;
            }
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG", "NOT_LOGIN_SERVER", "未登录服务器"),
                    MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }
            channel = this.m_globalParam.garnemexSession.getChannel(this.m_globalParam.garnemexSession.DefaultSessionName, node.Parent.Name, int.Parse(node.Name));
            if (channel == null)
            {
                string strFail = MultiLanguage.ConvertString("SHOW_BOX_MSG", "FAIL", "失败");
                CuToInterface.showWinMsgBox(itemOK.Text + strFail + ".", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }
            if (itemOK == this.VideoReview_ChannelMenu_PuRecordBegin)
                m_globalParam.CuAdapter.PuManualRemoteRecord(channel, true);
            else if (itemOK == this.VideoReview_ChannelMenu_PuRecordEnd)
                m_globalParam.CuAdapter.PuManualRemoteRecord(channel, false);
            else if (itemOK == this.VideoReview_ChannelMenu_BvRecordBegin)
                m_globalParam.CuAdapter.BvManualRemoteRecord(channel, true);
            else if (itemOK == this.VideoReview_ChannelMenu_BvRecordEnd)
                m_globalParam.CuAdapter.BvManualRemoteRecord(channel, false);
        }

        //停止平台录像
        private void VideoReview_ChannelMenu_BvRecordEnd_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem itemOK = sender as ToolStripMenuItem;

            MapReviewTreeType node = treeViewGpsPu.SelectedNode as MapReviewTreeType;
            bool bIsSel = (node != null) && (node.BChannelNode());
            if (!bIsSel)
                return;

            CuSession.Channel channel = null;
            if (itemOK == null)
            {
                return;
            }
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG", "NOT_LOGIN_SERVER", "未登录服务器"),
                    MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }
            channel = this.m_globalParam.garnemexSession.getChannel(this.m_globalParam.garnemexSession.DefaultSessionName, node.Parent.Name, int.Parse(node.Name));
            if (channel == null)
            {
                string strFail = MultiLanguage.ConvertString("SHOW_BOX_MSG", "FAIL", "失败");
                CuToInterface.showWinMsgBox(itemOK.Text + strFail + ".", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }
            if (itemOK == this.VideoReview_ChannelMenu_PuRecordBegin)
                m_globalParam.CuAdapter.PuManualRemoteRecord(channel, true);
            else if (itemOK == this.VideoReview_ChannelMenu_PuRecordEnd)
                m_globalParam.CuAdapter.PuManualRemoteRecord(channel, false);
            else if (itemOK == this.VideoReview_ChannelMenu_BvRecordBegin)
                m_globalParam.CuAdapter.BvManualRemoteRecord(channel, true);
            else if (itemOK == this.VideoReview_ChannelMenu_BvRecordEnd)
                m_globalParam.CuAdapter.BvManualRemoteRecord(channel, false);

        }

        /// <summary>
        /// 改变窗口显示的位置
        /// </summary>
        /// <param name="mode"></param>
        private void mapReviewCtrlsSelection1_OnDisplayModeChanged(MapReviewCtrlsSelection.DisplayMode mode)
        {
            if (mode == MapReviewCtrlsSelection.DisplayMode.NONE)
            {
                this.toolStripMenuItemDispVideo_Right.Checked = false;
                this.toolStripMenuItemDispVideo_Bottom.Checked = false;
            }
            else if (mode == MapReviewCtrlsSelection.DisplayMode.HORIZONTAL)
            {
                this.toolStripMenuItemDispVideo_Right.Checked = false;
                this.toolStripMenuItemDispVideo_Bottom.Checked = true;
            }
            else if (mode == MapReviewCtrlsSelection.DisplayMode.VERTICAL)
            {
                this.toolStripMenuItemDispVideo_Right.Checked = true;
                this.toolStripMenuItemDispVideo_Bottom.Checked = false;
            }

            this.m_globalParam.mapPanel.showVideoPanel();
        }
        /// <summary>
        /// 设置视频窗口的显示位置
        /// </summary>
        /// <param name="mode"></param>
        public void setVideoPanelMode(MapReviewCtrlsSelection.DisplayMode mode)
        {
            // Changing the mode goes through the selection bar.
            mapReviewCtrlsSelection1.SetMode(mode);
        }

        /// <summary>
        /// Rebuilds the map: the reviewer drops its session state, then deletes and recreates the
        /// map in the map panel's Panel1.
        /// </summary>
        public void refreshMapPlane()
        {
            if (m_globalParam.mapReviewer != null)
            {
                m_globalParam.mapReviewer.onSessionDisconnect();

                m_globalParam.mapReviewer.delMapPanel(this.m_globalParam.mapPanel.MapPanel.Panel1);
                m_globalParam.mapReviewer.createMapPanel(this.m_globalParam.mapPanel.MapPanel.Panel1);
            }
        }

        /// <summary>
        /// Selection bar actions: toggling Pu selection on the map, starting a conference for the
        /// selected Pu when switched on with a non-empty selection, and rebuilding the map.
        /// </summary>
        private void mapReviewCtrlsSelection1_OnDispitchOperateClick(MapReviewCtrlsSelection.DispitchOperateMode mode, MapReviewCtrlsSelection.SwitchStatus switchStatus)
        {

            if (mode == MapReviewCtrlsSelection.DispitchOperateMode.SELECT_PU)
            {
                //选择需调度的设备
                onDoSelectPu();
            }
            else if (mode == MapReviewCtrlsSelection.DispitchOperateMode.CREATE_CONF_AND_SHOW && switchStatus == MapReviewCtrlsSelection.SwitchStatus.ON)
            {
                if (_szmap_selectd_puid != null && _szmap_selectd_puid.Count > 0)
                {
                    m_globalParam.dispitchWindow.CreateConfAndStart(this._szmap_selectd_puid);
                }
            }
            else if (mode == MapReviewCtrlsSelection.DispitchOperateMode.REFRESH_MAP && m_globalParam.mapReviewer != null)
            {
                //刷新地图
                refreshMapPlane();
            }

        }

        /// <summary>
        /// Next value passed to EnableSelectPu; it flips only after a successful call, so a failure
        /// repeats the same request.
        /// </summary>
        private bool isSelect = true;//用于切换选择设备的状态

        /// <summary>
        /// 选择设备
        /// </summary>       
        private void onDoSelectPu()
        {


            // The bar shows the state just applied, then the next click asks for the opposite.
            if (m_globalParam.mapReviewer != null && BVSDKAdapter.SUCCEEDED(m_globalParam.mapReviewer.EnableSelectPu(isSelect)))
            {
                mapReviewCtrlsSelection1.SelectPuStatus = isSelect ? MapReviewCtrlsSelection.SwitchStatus.ON : MapReviewCtrlsSelection.SwitchStatus.OFF;

                isSelect = !isSelect;
            }
        }

        /// <summary>
        /// The map's selection list becomes the dispatch list itself, not a copy; the tree checks
        /// and the dispatch button are updated from it.
        /// </summary>
        public void onMapDoSelectPuOver(List<string> szPuids)
        {
            this._szmap_selectd_puid = szPuids;
            updateNodes(szPuids);
            updataDispitch();

        }
        /// <summary>
        /// Clears the dispatch selection and turns the dispatch button off.
        /// </summary>
        private void dispitchInit()
        {
            if (_szmap_selectd_puid != null)
            {
                _szmap_selectd_puid.Clear();
            }
            this.mapReviewCtrlsSelection1.DispitchStatus = MapReviewCtrlsSelection.SwitchStatus.OFF;
        }
        /// <summary>
        /// 更新调度按钮的显示状态
        /// </summary>
        private void updataDispitch()
        {
            if (this._szmap_selectd_puid.Count > 0)
            {
                mapReviewCtrlsSelection1.DispitchStatus = MapReviewCtrlsSelection.SwitchStatus.ON;
            }
            else
            {
                mapReviewCtrlsSelection1.DispitchStatus = MapReviewCtrlsSelection.SwitchStatus.OFF;
            }
        }
        /// <summary>
        /// Sets each direct child of the session root checked exactly when its Name is in szPuids
        /// (case-sensitive). isAfterCheck is off around each change so treeViewGpsPu_AfterCheck
        /// ignores them.
        /// </summary>
        private void updateNodes(List<string> szPuids)
        {
            if (SessionNode == null)
            {
                return;
            }
            foreach (MapReviewTreeType node in SessionNode.Nodes)
            {
                isAfterCheck = false;
                node.Checked = false;
                foreach (string szPuid in szPuids)
                {
                    if (node.Name == szPuid)
                    {
                        node.Checked = true;
                        break;
                    }
                }
                isAfterCheck = true;
            }
        }

        /// <summary>
        /// Cleared while checks are set in code, so treeViewGpsPu_AfterCheck handles only user
        /// checks.
        /// </summary>
        private bool isAfterCheck = true;//用于屏蔽二次事件
        /// <summary>
        /// A user check on the root is copied to every non-folder direct child, each of which
        /// raises this event again and goes through the per-node branch. A check on any other node
        /// animates its map marker, adds or removes its Name in the dispatch list without
        /// duplicates, and updates the dispatch button.
        /// </summary>
        private void treeViewGpsPu_AfterCheck(object sender, TreeViewEventArgs e)
        {

            if ( isAfterCheck)
            {
                MapReviewTreeType node = e.Node as MapReviewTreeType;
                if (node != null)
                {
                    if (node == treeViewGpsPu.Nodes[0])
                    {
                        foreach (MapReviewTreeType pu in treeViewGpsPu.Nodes[0].Nodes)
                        {
                            if (pu.MapReviewNodeType != MapReviewTreeType.NodeType.PuFolder)
                            {
                                pu.Checked = node.Checked;

                            }

                        }
                        return;
                    }                  
                    if (m_globalParam.mapReviewer != null)
                    {  
                        m_globalParam.mapReviewer.AnimationOperateMarkerPointByPuid(node.Checked, node.Name);
                    }

                    if (_szmap_selectd_puid == null)
                    {
                        _szmap_selectd_puid = new List<string>();
                    }
                    if (node.Checked)
                    {
                        if (!_szmap_selectd_puid.Contains(node.Name))
                        {
                            _szmap_selectd_puid.Add(node.Name);
                        }

                    }
                    else
                    {
                        if (_szmap_selectd_puid.Contains(node.Name))
                        {
                            _szmap_selectd_puid.Remove(node.Name);
                        }

                    }
                    updataDispitch();
                }
            }
        }




        #region 隐藏treeview节点前面的checkbox 方法一
        /// <summary>
        /// Win32 SendMessage overload taking a TVITEM by reference, used only for TVM_SETITEM.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, ref TVITEM lParam);
        /// <summary>
        /// Managed mirror of the Win32 TVITEM structure; the field order must stay as declared for
        /// the message to read it correctly.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 8)]
        private struct TVITEM
        {
            public Int32 mask;
            public IntPtr hItem;
            public Int32 state;
            public Int32 stateMask;
            [MarshalAs(UnmanagedType.LPTStr)]
            public String lpszText;
            public Int32 cchTextMax;
            public Int32 iImage;
            public Int32 iSelectedImage;
            public Int32 cChildren;
            public IntPtr lParam;
        }
        /// <summary>
        /// TVIF_STATE tells the control to read state and stateMask.
        /// </summary>
        private const Int32 TVIF_STATE = 0x8;
        /// <summary>
        /// Bits 12 to 15 of an item's state hold its state image index, which is the check box when
        /// CheckBoxes is on.
        /// </summary>
        private const Int32 TVIS_STATEIMAGEMASK = 0xF000;
        private const Int32 TV_FIRST = 0x1100;
        /// <summary>
        /// 0x1100 + 63 = 0x113F.
        /// </summary>
        private const Int32 TVM_SETITEM = TV_FIRST + 63;
        /// <summary>
        /// Clears the state image of one node, which removes its check box; the other nodes keep
        /// theirs.
        /// </summary>
        private void HideCheckBox(TreeView tvw, TreeNode node)
        {
            TVITEM tvi = new TVITEM();
            tvi.hItem = node.Handle;
            tvi.mask = TVIF_STATE;
            tvi.stateMask = TVIS_STATEIMAGEMASK;
            tvi.state = 0;
            SendMessage(tvw.Handle, TVM_SETITEM, IntPtr.Zero, ref tvi);
        }
        #endregion

        //自定义绘图，节点颜色跟设备状态一致
        /// <summary>
        /// 设备树重绘方法
        /// </summary>
        private void treeViewGpsPu_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // Owner-draws node text. Folder and channel nodes lose their check box on every draw.
            // The text is split on '[', '|' and ']': "Car01[online]" gives "Car01" in black
            // followed by "online" in gray placed at the first part's width minus 5. Text is
            // centred vertically: Y + (Height - textHeight) / 2.
            if (e == null || e.Node == null || string.IsNullOrEmpty(e.Node.Text))
                return;
            MapReviewTreeType node = (MapReviewTreeType)e.Node;
            //分组节点和频道节点去掉复选框
            if (node.MapReviewNodeType == MapReviewTreeType.NodeType.PuFolder || node.MapReviewNodeType == MapReviewTreeType.NodeType.NODETYPE_CHANNEL)
                HideCheckBox(treeViewGpsPu, e.Node);
            // Empty parts are dropped, so "A||B" splits into two parts.
            char[] charSeparators = new char[] { '[', '|', ']' };
            string[] strAttr = e.Node.Text.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);

            //计算节点文字大小
            Font font = treeViewGpsPu.Font;
            SizeF sizef1 = e.Graphics.MeasureString(strAttr[0], font);
            PointF pt = new PointF(e.Node.Bounds.Location.X, e.Node.Bounds.Location.Y + ((e.Node.Bounds.Height - sizef1.Height) / 2));

            //有“|线路状态
            if (strAttr.Length > 1)
            {
                e.Graphics.DrawString(strAttr[0], font, Brushes.Black, pt);
                e.Graphics.DrawString(strAttr[1], font, Brushes.Gray, new PointF(e.Node.Bounds.Left + sizef1.Width - 5, e.Node.Bounds.Top + (e.Node.Bounds.Height - sizef1.Height) / 2));
            }
            else
            {
                //Session节点
                if (e.Node.Parent == null)
                {
                    // The root is drawn only once it has a positive X position.
                    if (e.Node.Bounds.X > 0)
                    {
                        e.Graphics.DrawString(strAttr[0], font, Brushes.Black, pt);
                    }
                }
                // A child is drawn only when indented beyond its parent: Pu nodes in gray, the
                // selected node in white on CornflowerBlue, a channel with an open dialog in bold
                // green, others in black.
                if (e.Node.Parent != null)
                {
                    //判断PU根节点与子节点相同方式渲染
                    if (e.Node.Parent.Bounds.X < e.Node.Bounds.X)
                    {
                        MapReviewTreeType node2 = e.Node as MapReviewTreeType;
                        if (node2.BPuNode())
                        {
                            //PU根节点灰色
                            e.Graphics.DrawString(strAttr[0], font, Brushes.Gray, pt);
                        }
                        else if (node2.IsSelected)
                        {
                            //获取节点底色
                            PointF loc = new PointF(e.Bounds.X, e.Bounds.Y);
                            RectangleF rectangle = new RectangleF(loc, e.Bounds.Size);
                            e.Graphics.FillRectangle(Brushes.CornflowerBlue, rectangle);

                            //节点符号白色
                            e.Graphics.DrawString(strAttr[0], font, Brushes.White, pt);
                        }
                        else if (m_globalParam.dialogManager.FindDialogNodeByInfo(m_globalParam.garnemexSession.DefaultSessionName, node2.Parent.Name, node2.ChannelNo) != null)
                        {
                            //该频道已开启，节点符号绿色
                            e.Graphics.DrawString(strAttr[0], new Font(font, FontStyle.Bold), Brushes.Green, pt);
                        }
                        else
                        {
                            //频道节点黑色
                            e.Graphics.DrawString(strAttr[0], font, Brushes.Black, pt);
                        }
                    }
                }
            }
        }

        //开启或关闭设备录音
        private void tsmiPuSoundRecord_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem itemOK = sender as ToolStripMenuItem;

            CuSession.Channel channel = null;
            if (itemOK == null)
            {
                return;
            }
            // Without a session the user is told they are not logged in, when cuToInterface
            // exists.
            if (this.m_globalParam == null || this.m_globalParam.garnemexSession == null || this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                string strNotLogin = MultiLanguage.ConvertString("SHOW_BOX_MSG", "NOT_LOGIN_SERVER", "未登录服务器");
                if (this.m_globalParam.cuToInterface != null)
                {
                    this.m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(strNotLogin), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                }
                return;
            }

            if (m_currentNode != null && m_currentNode.Parent != null)
            {
                channel = this.m_globalParam.garnemexSession.getChannel(this.m_globalParam.garnemexSession.DefaultSessionName,
                    m_currentNode.Parent.Name, int.Parse(m_currentNode.Name));
            }

            if (channel == null)
            {
                string strFail = MultiLanguage.ConvertString("SHOW_BOX_MSG", "FAIL", "失败");
                if (this.m_globalParam.cuToInterface != null)
                {
                    this.m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(itemOK.Text + strFail + "."), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                }
                return;
            }
            m_globalParam.difVideoAudio = BVSDKAdapter.EDifVideoAudio.EDifVideoAudioInVideo;
            if (itemOK == this.tsmiPuSoundRecordBegin)
            {
                m_globalParam.CuAdapter.PuManualRemoteSoundRecord(channel, true);
                channel.soudRecordStatus = BVSDKAdapter.SOUDRECORDSTATUS.SOUDRECORDSTATUS_REMOTEBEGIN;
                tsmiPuSoundRecordBegin.Checked = true;
            }
            else if (itemOK == this.tsmiPuSoundRecordEnd)
            {
                m_globalParam.CuAdapter.PuManualRemoteSoundRecord(channel, false);
                channel.soudRecordStatus = BVSDKAdapter.SOUDRECORDSTATUS.SOUDRECORDSTATUS_REMOTEEND;
                tsmiPuSoundRecordBegin.Checked = false;
            }
        }

        //开启或关闭平台录音
        private void VideoReview_ChannelMenu_BvSoundRecord_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem itemOK = sender as ToolStripMenuItem;

            CuSession.Channel channel = null;
            if (itemOK == null)
            {
                return;
            }
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("SHOW_BOX_MSG", "NOT_LOGIN_SERVER", "未登录服务器"),
                    MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }

            channel = this.m_globalParam.garnemexSession.getChannel(this.m_globalParam.garnemexSession.DefaultSessionName,
                m_currentNode.Parent.Name, int.Parse(m_currentNode.Name));

            if (channel == null)
            {
                string strFail = MultiLanguage.ConvertString("SHOW_BOX_MSG", "FAIL", "失败");
                CuToInterface.showWinMsgBox(itemOK.Text + strFail + ".", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }
            m_globalParam.difVideoAudio = BVSDKAdapter.EDifVideoAudio.EDifVideoAudio_InAudio;
            if (itemOK == this.VideoReview_ChannelMenu_BvSoundRecordBegin)
            {
                m_globalParam.CuAdapter.BvManualRemoteSoundRecord(channel, true);
                channel.soudRecordStatus = BVSDKAdapter.SOUDRECORDSTATUS.SOUDRECORDSTATUS_LOCALBEGIN;
                VideoReview_ChannelMenu_BvSoundRecordBegin.Checked = true;
            }
            else if (itemOK == this.VideoReview_ChannelMenu_BvSoundRecordEnd)
            {
                m_globalParam.CuAdapter.BvManualRemoteSoundRecord(channel, false);
                channel.soudRecordStatus = BVSDKAdapter.SOUDRECORDSTATUS.SOUDRECORDSTATUS_LOCALEND;
                VideoReview_ChannelMenu_BvSoundRecordBegin.Checked = false;
            }
        }




        /// <summary>
        /// Disposes the container, which holds the designer components such as the context menus
        /// and the image list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// Creates the controls, menus and their event wiring. The tree uses check boxes with
        /// OwnerDrawText, so treeViewGpsPu_DrawNode paints every node's text, and items are 24
        /// pixels high.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeViewGpsPu = new System.Windows.Forms.TreeView();
            this.imageListDevice = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStripPu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemShowTrack = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemShowGps = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRecordGps = new System.Windows.Forms.ToolStripMenuItem();
            this.gPSLimitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRelieveAlarm = new System.Windows.Forms.ToolStripMenuItem();
            this.mMenuItemFollow = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_PUMenu_SpeakCtrl = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripServer = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemDispVideo_Right = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDispVideo_Bottom = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripChannel = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.VideoReview_ChannelMenu_TransportCtrl = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_BothAV = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_OnlyVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_OnlyAudio = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_Capture = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_PuCaptureBegin = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_PuCaptureStop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.VideoReview_ChannelMenu_NRUCaptureStart = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_NRUCaptureStop = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_RemoteRecord = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_PuRecordBegin = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_PuRecordEnd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.VideoReview_ChannelMenu_BvRecordBegin = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_BvRecordEnd = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_SoundRecord = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPuSoundRecordBegin = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPuSoundRecordEnd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.VideoReview_ChannelMenu_BvSoundRecordBegin = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_BvSoundRecordEnd = new System.Windows.Forms.ToolStripMenuItem();
            this.searchTree = new SelraRix.SearchTree();
            this.mapReviewCtrlsSelection1 = new EvneTra.MainLeftPanel.MapReviewCtrlsSelection();
            this.contextMenuStripPu.SuspendLayout();
            this.contextMenuStripServer.SuspendLayout();
            this.contextMenuStripChannel.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeViewGpsPu
            // 
            this.treeViewGpsPu.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewGpsPu.BackColor = System.Drawing.Color.AliceBlue;
            this.treeViewGpsPu.CheckBoxes = true;
            this.treeViewGpsPu.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeViewGpsPu.HideSelection = false;
            this.treeViewGpsPu.ItemHeight = 24;
            this.treeViewGpsPu.Location = new System.Drawing.Point(3, 84);
            this.treeViewGpsPu.Name = "treeViewGpsPu";
            this.treeViewGpsPu.Size = new System.Drawing.Size(306, 468);
            this.treeViewGpsPu.TabIndex = 0;
            this.treeViewGpsPu.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewGpsPu_AfterCheck);
            this.treeViewGpsPu.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeViewGpsPu_DrawNode);
            this.treeViewGpsPu.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewGpsPu_AfterSelect);
            this.treeViewGpsPu.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewGpsPu_NodeMouseClick);
            this.treeViewGpsPu.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewGpsPu_NodeMouseDoubleClick);
            // 
            // imageListDevice
            // 
            this.imageListDevice.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageListDevice.ImageSize = new System.Drawing.Size(48, 24);
            this.imageListDevice.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // contextMenuStripPu
            // 
            this.contextMenuStripPu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemShowTrack,
            this.toolStripMenuItemShowGps,
            this.toolStripMenuItemRecordGps,
            this.gPSLimitToolStripMenuItem,
            this.tsmiRelieveAlarm,
            this.mMenuItemFollow,
            this.VideoReview_PUMenu_SpeakCtrl});
            this.contextMenuStripPu.Name = "contextMenuStrip";
            this.contextMenuStripPu.Size = new System.Drawing.Size(149, 158);
            this.contextMenuStripPu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripPu_Opening);
            // 
            // toolStripMenuItemShowTrack
            // 
            this.toolStripMenuItemShowTrack.CheckOnClick = true;
            this.toolStripMenuItemShowTrack.Name = "toolStripMenuItemShowTrack";
            this.toolStripMenuItemShowTrack.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItemShowTrack.Text = "显示轨迹";
            this.toolStripMenuItemShowTrack.Click += new System.EventHandler(this.toolStripMenuItemShowTrack_Click);
            // 
            // toolStripMenuItemShowGps
            // 
            this.toolStripMenuItemShowGps.CheckOnClick = true;
            this.toolStripMenuItemShowGps.Name = "toolStripMenuItemShowGps";
            this.toolStripMenuItemShowGps.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItemShowGps.Text = "显示实时位置";
            this.toolStripMenuItemShowGps.Click += new System.EventHandler(this.toolStripMenuItemShowGps_Click);
            // 
            // toolStripMenuItemRecordGps
            // 
            this.toolStripMenuItemRecordGps.CheckOnClick = true;
            this.toolStripMenuItemRecordGps.Name = "toolStripMenuItemRecordGps";
            this.toolStripMenuItemRecordGps.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItemRecordGps.Text = "保存GPS信息";
            this.toolStripMenuItemRecordGps.Click += new System.EventHandler(this.toolStripMenuItemRecordGps_Click);
            // 
            // gPSLimitToolStripMenuItem
            // 
            this.gPSLimitToolStripMenuItem.Name = "gPSLimitToolStripMenuItem";
            this.gPSLimitToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.gPSLimitToolStripMenuItem.Text = "车辆行程限制";
            this.gPSLimitToolStripMenuItem.DropDownOpened += new System.EventHandler(this.gPSLimitToolStripMenuItem_DropDownOpened);
            // 
            // tsmiRelieveAlarm
            // 
            this.tsmiRelieveAlarm.Enabled = false;
            this.tsmiRelieveAlarm.Name = "tsmiRelieveAlarm";
            this.tsmiRelieveAlarm.Size = new System.Drawing.Size(148, 22);
            this.tsmiRelieveAlarm.Text = "解除报警";
            this.tsmiRelieveAlarm.Click += new System.EventHandler(this.tsmiRelieveAlarm_Click);
            // 
            // mMenuItemFollow
            // 
            this.mMenuItemFollow.Name = "mMenuItemFollow";
            this.mMenuItemFollow.Size = new System.Drawing.Size(148, 22);
            this.mMenuItemFollow.Text = "追踪";
            this.mMenuItemFollow.Click += new System.EventHandler(this.mMenuItemFollow_Click);
            // 
            // VideoReview_PUMenu_SpeakCtrl
            // 
            this.VideoReview_PUMenu_SpeakCtrl.Name = "VideoReview_PUMenu_SpeakCtrl";
            this.VideoReview_PUMenu_SpeakCtrl.Size = new System.Drawing.Size(148, 22);
            this.VideoReview_PUMenu_SpeakCtrl.Text = "开始对讲";
            this.VideoReview_PUMenu_SpeakCtrl.Click += new System.EventHandler(this.VideoReview_PUMenu_SpeakCtrl_Click);
            // 
            // contextMenuStripServer
            // 
            this.contextMenuStripServer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDispVideo_Right,
            this.toolStripMenuItemDispVideo_Bottom});
            this.contextMenuStripServer.Name = "contextMenuStripServer";
            this.contextMenuStripServer.Size = new System.Drawing.Size(173, 48);
            // 
            // toolStripMenuItemDispVideo_Right
            // 
            this.toolStripMenuItemDispVideo_Right.Name = "toolStripMenuItemDispVideo_Right";
            this.toolStripMenuItemDispVideo_Right.Size = new System.Drawing.Size(172, 22);
            this.toolStripMenuItemDispVideo_Right.Text = "右侧显示视频窗口";
            this.toolStripMenuItemDispVideo_Right.Click += new System.EventHandler(this.toolStripMenuItemDispVideo_Right_Click);
            // 
            // toolStripMenuItemDispVideo_Bottom
            // 
            this.toolStripMenuItemDispVideo_Bottom.Name = "toolStripMenuItemDispVideo_Bottom";
            this.toolStripMenuItemDispVideo_Bottom.Size = new System.Drawing.Size(172, 22);
            this.toolStripMenuItemDispVideo_Bottom.Text = "下方显示视频窗口";
            this.toolStripMenuItemDispVideo_Bottom.Click += new System.EventHandler(this.toolStripMenuItemDispVideo_Bottom_Click);
            // 
            // contextMenuStripChannel
            // 
            this.contextMenuStripChannel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VideoReview_ChannelMenu_TransportCtrl,
            this.VideoReview_ChannelMenu_BothAV,
            this.VideoReview_ChannelMenu_OnlyVideo,
            this.VideoReview_ChannelMenu_OnlyAudio,
            this.VideoReview_ChannelMenu_Capture,
            this.VideoReview_ChannelMenu_RemoteRecord,
            this.VideoReview_ChannelMenu_SoundRecord});
            this.contextMenuStripChannel.Name = "contextMenuStripChannel";
            this.contextMenuStripChannel.Size = new System.Drawing.Size(137, 158);
            // 
            // VideoReview_ChannelMenu_TransportCtrl
            // 
            this.VideoReview_ChannelMenu_TransportCtrl.Name = "VideoReview_ChannelMenu_TransportCtrl";
            this.VideoReview_ChannelMenu_TransportCtrl.Size = new System.Drawing.Size(136, 22);
            this.VideoReview_ChannelMenu_TransportCtrl.Text = "开始传输";
            this.VideoReview_ChannelMenu_TransportCtrl.Click += new System.EventHandler(this.VideoReview_ChannelMenu_TransportCtrl_Click);
            // 
            // VideoReview_ChannelMenu_BothAV
            // 
            this.VideoReview_ChannelMenu_BothAV.Checked = true;
            this.VideoReview_ChannelMenu_BothAV.CheckState = System.Windows.Forms.CheckState.Checked;
            this.VideoReview_ChannelMenu_BothAV.Name = "VideoReview_ChannelMenu_BothAV";
            this.VideoReview_ChannelMenu_BothAV.Size = new System.Drawing.Size(136, 22);
            this.VideoReview_ChannelMenu_BothAV.Text = "音视频同传";
            this.VideoReview_ChannelMenu_BothAV.Click += new System.EventHandler(this.VideoReview_ChannelMenu_BothAV_Click);
            // 
            // VideoReview_ChannelMenu_OnlyVideo
            // 
            this.VideoReview_ChannelMenu_OnlyVideo.Name = "VideoReview_ChannelMenu_OnlyVideo";
            this.VideoReview_ChannelMenu_OnlyVideo.Size = new System.Drawing.Size(136, 22);
            this.VideoReview_ChannelMenu_OnlyVideo.Text = "只传视频";
            this.VideoReview_ChannelMenu_OnlyVideo.Click += new System.EventHandler(this.VideoReview_ChannelMenu_OnlyVideo_Click);
            // 
            // VideoReview_ChannelMenu_OnlyAudio
            // 
            this.VideoReview_ChannelMenu_OnlyAudio.Name = "VideoReview_ChannelMenu_OnlyAudio";
            this.VideoReview_ChannelMenu_OnlyAudio.Size = new System.Drawing.Size(136, 22);
            this.VideoReview_ChannelMenu_OnlyAudio.Text = "只传音频";
            this.VideoReview_ChannelMenu_OnlyAudio.Click += new System.EventHandler(this.VideoReview_ChannelMenu_OnlyAudio_Click);
            // 
            // VideoReview_ChannelMenu_Capture
            // 
            this.VideoReview_ChannelMenu_Capture.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VideoReview_ChannelMenu_PuCaptureBegin,
            this.VideoReview_ChannelMenu_PuCaptureStop,
            this.toolStripSeparator1,
            this.VideoReview_ChannelMenu_NRUCaptureStart,
            this.VideoReview_ChannelMenu_NRUCaptureStop});
            this.VideoReview_ChannelMenu_Capture.Name = "VideoReview_ChannelMenu_Capture";
            this.VideoReview_ChannelMenu_Capture.Size = new System.Drawing.Size(136, 22);
            this.VideoReview_ChannelMenu_Capture.Text = "远程抓拍";
            // 
            // VideoReview_ChannelMenu_PuCaptureBegin
            // 
            this.VideoReview_ChannelMenu_PuCaptureBegin.Name = "VideoReview_ChannelMenu_PuCaptureBegin";
            this.VideoReview_ChannelMenu_PuCaptureBegin.Size = new System.Drawing.Size(172, 22);
            this.VideoReview_ChannelMenu_PuCaptureBegin.Text = "启动设备远程抓拍";
            this.VideoReview_ChannelMenu_PuCaptureBegin.Click += new System.EventHandler(this.VideoReview_ChannelMenu_PuCaptureBegin_Click);
            // 
            // VideoReview_ChannelMenu_PuCaptureStop
            // 
            this.VideoReview_ChannelMenu_PuCaptureStop.Name = "VideoReview_ChannelMenu_PuCaptureStop";
            this.VideoReview_ChannelMenu_PuCaptureStop.Size = new System.Drawing.Size(172, 22);
            this.VideoReview_ChannelMenu_PuCaptureStop.Text = "停止设备远程抓拍";
            this.VideoReview_ChannelMenu_PuCaptureStop.Click += new System.EventHandler(this.VideoReview_ChannelMenu_PuCaptureStop_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(169, 6);
            // 
            // VideoReview_ChannelMenu_NRUCaptureStart
            // 
            this.VideoReview_ChannelMenu_NRUCaptureStart.Name = "VideoReview_ChannelMenu_NRUCaptureStart";
            this.VideoReview_ChannelMenu_NRUCaptureStart.Size = new System.Drawing.Size(172, 22);
            this.VideoReview_ChannelMenu_NRUCaptureStart.Text = "启动平台远程抓拍";
            this.VideoReview_ChannelMenu_NRUCaptureStart.Click += new System.EventHandler(this.VideoReview_ChannelMenu_NRUCaptureStart_Click);
            // 
            // VideoReview_ChannelMenu_NRUCaptureStop
            // 
            this.VideoReview_ChannelMenu_NRUCaptureStop.Name = "VideoReview_ChannelMenu_NRUCaptureStop";
            this.VideoReview_ChannelMenu_NRUCaptureStop.Size = new System.Drawing.Size(172, 22);
            this.VideoReview_ChannelMenu_NRUCaptureStop.Text = "停止平台远程抓拍";
            this.VideoReview_ChannelMenu_NRUCaptureStop.Click += new System.EventHandler(this.VideoReview_ChannelMenu_NRUCaptureStop_Click);
            // 
            // VideoReview_ChannelMenu_RemoteRecord
            // 
            this.VideoReview_ChannelMenu_RemoteRecord.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VideoReview_ChannelMenu_PuRecordBegin,
            this.VideoReview_ChannelMenu_PuRecordEnd,
            this.toolStripSeparator2,
            this.VideoReview_ChannelMenu_BvRecordBegin,
            this.VideoReview_ChannelMenu_BvRecordEnd});
            this.VideoReview_ChannelMenu_RemoteRecord.Name = "VideoReview_ChannelMenu_RemoteRecord";
            this.VideoReview_ChannelMenu_RemoteRecord.Size = new System.Drawing.Size(136, 22);
            this.VideoReview_ChannelMenu_RemoteRecord.Text = "远程录像";
            // 
            // VideoReview_ChannelMenu_PuRecordBegin
            // 
            this.VideoReview_ChannelMenu_PuRecordBegin.Name = "VideoReview_ChannelMenu_PuRecordBegin";
            this.VideoReview_ChannelMenu_PuRecordBegin.Size = new System.Drawing.Size(172, 22);
            this.VideoReview_ChannelMenu_PuRecordBegin.Text = "启动设备远程录像";
            this.VideoReview_ChannelMenu_PuRecordBegin.Click += new System.EventHandler(this.VideoReview_ChannelMenu_PuRecordBegin_Click);
            // 
            // VideoReview_ChannelMenu_PuRecordEnd
            // 
            this.VideoReview_ChannelMenu_PuRecordEnd.Name = "VideoReview_ChannelMenu_PuRecordEnd";
            this.VideoReview_ChannelMenu_PuRecordEnd.Size = new System.Drawing.Size(172, 22);
            this.VideoReview_ChannelMenu_PuRecordEnd.Text = "停止设备远程录像";
            this.VideoReview_ChannelMenu_PuRecordEnd.Click += new System.EventHandler(this.VideoReview_ChannelMenu_PuRecordEnd_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(169, 6);
            // 
            // VideoReview_ChannelMenu_BvRecordBegin
            // 
            this.VideoReview_ChannelMenu_BvRecordBegin.Name = "VideoReview_ChannelMenu_BvRecordBegin";
            this.VideoReview_ChannelMenu_BvRecordBegin.Size = new System.Drawing.Size(172, 22);
            this.VideoReview_ChannelMenu_BvRecordBegin.Text = "启动平台远程录像";
            this.VideoReview_ChannelMenu_BvRecordBegin.Click += new System.EventHandler(this.VideoReview_ChannelMenu_BvRecordBegin_Click);
            // 
            // VideoReview_ChannelMenu_BvRecordEnd
            // 
            this.VideoReview_ChannelMenu_BvRecordEnd.Name = "VideoReview_ChannelMenu_BvRecordEnd";
            this.VideoReview_ChannelMenu_BvRecordEnd.Size = new System.Drawing.Size(172, 22);
            this.VideoReview_ChannelMenu_BvRecordEnd.Text = "停止平台远程录像";
            this.VideoReview_ChannelMenu_BvRecordEnd.Click += new System.EventHandler(this.VideoReview_ChannelMenu_BvRecordEnd_Click);
            // 
            // VideoReview_ChannelMenu_SoundRecord
            // 
            this.VideoReview_ChannelMenu_SoundRecord.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiPuSoundRecordBegin,
            this.tsmiPuSoundRecordEnd,
            this.toolStripSeparator3,
            this.VideoReview_ChannelMenu_BvSoundRecordBegin,
            this.VideoReview_ChannelMenu_BvSoundRecordEnd});
            this.VideoReview_ChannelMenu_SoundRecord.Name = "VideoReview_ChannelMenu_SoundRecord";
            this.VideoReview_ChannelMenu_SoundRecord.Size = new System.Drawing.Size(136, 22);
            this.VideoReview_ChannelMenu_SoundRecord.Text = "远程录音";
            // 
            // tsmiPuSoundRecordBegin
            // 
            this.tsmiPuSoundRecordBegin.Name = "tsmiPuSoundRecordBegin";
            this.tsmiPuSoundRecordBegin.Size = new System.Drawing.Size(172, 22);
            this.tsmiPuSoundRecordBegin.Text = "启动设备远程录音";
            this.tsmiPuSoundRecordBegin.Click += new System.EventHandler(this.tsmiPuSoundRecord_Click);
            // 
            // tsmiPuSoundRecordEnd
            // 
            this.tsmiPuSoundRecordEnd.Name = "tsmiPuSoundRecordEnd";
            this.tsmiPuSoundRecordEnd.Size = new System.Drawing.Size(172, 22);
            this.tsmiPuSoundRecordEnd.Text = "停止设备远程录音";
            this.tsmiPuSoundRecordEnd.Click += new System.EventHandler(this.tsmiPuSoundRecord_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(169, 6);
            // 
            // VideoReview_ChannelMenu_BvSoundRecordBegin
            // 
            this.VideoReview_ChannelMenu_BvSoundRecordBegin.Name = "VideoReview_ChannelMenu_BvSoundRecordBegin";
            this.VideoReview_ChannelMenu_BvSoundRecordBegin.Size = new System.Drawing.Size(172, 22);
            this.VideoReview_ChannelMenu_BvSoundRecordBegin.Text = "启动平台远程录音";
            this.VideoReview_ChannelMenu_BvSoundRecordBegin.Click += new System.EventHandler(this.VideoReview_ChannelMenu_BvSoundRecord_Click);
            // 
            // VideoReview_ChannelMenu_BvSoundRecordEnd
            // 
            this.VideoReview_ChannelMenu_BvSoundRecordEnd.Name = "VideoReview_ChannelMenu_BvSoundRecordEnd";
            this.VideoReview_ChannelMenu_BvSoundRecordEnd.Size = new System.Drawing.Size(172, 22);
            this.VideoReview_ChannelMenu_BvSoundRecordEnd.Text = "停止平台远程录音";
            this.VideoReview_ChannelMenu_BvSoundRecordEnd.Click += new System.EventHandler(this.VideoReview_ChannelMenu_BvSoundRecord_Click);
            // 
            // searchTree
            // 
            this.searchTree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.searchTree.Location = new System.Drawing.Point(0, 0);
            this.searchTree.Name = "searchTree";
            this.searchTree.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.searchTree.Size = new System.Drawing.Size(312, 35);
            this.searchTree.TabIndex = 1;
            // 
            // mapReviewCtrlsSelection1
            // 
            this.mapReviewCtrlsSelection1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mapReviewCtrlsSelection1.DispitchStatus = EvneTra.MainLeftPanel.MapReviewCtrlsSelection.SwitchStatus.ON;
            this.mapReviewCtrlsSelection1.Location = new System.Drawing.Point(3, 31);
            this.mapReviewCtrlsSelection1.Name = "mapReviewCtrlsSelection1";
            this.mapReviewCtrlsSelection1.SelectPuStatus = EvneTra.MainLeftPanel.MapReviewCtrlsSelection.SwitchStatus.ON;
            this.mapReviewCtrlsSelection1.Size = new System.Drawing.Size(306, 47);
            this.mapReviewCtrlsSelection1.TabIndex = 4;
            this.mapReviewCtrlsSelection1.OnDisplayModeChanged += new EvneTra.MainLeftPanel.MapReviewCtrlsSelection.DeleDisplayModeChange(this.mapReviewCtrlsSelection1_OnDisplayModeChanged);
            this.mapReviewCtrlsSelection1.OnDispitchOperateClick += new EvneTra.MainLeftPanel.MapReviewCtrlsSelection.DeleOnDispitchOperateClick(this.mapReviewCtrlsSelection1_OnDispitchOperateClick);
            // 
            // MapReview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeViewGpsPu);
            this.Controls.Add(this.searchTree);
            this.Controls.Add(this.mapReviewCtrlsSelection1);
            this.Name = "MapReview";
            this.Size = new System.Drawing.Size(312, 555);
            this.Load += new System.EventHandler(this.MapReview_Load);
            this.contextMenuStripPu.ResumeLayout(false);
            this.contextMenuStripServer.ResumeLayout(false);
            this.contextMenuStripChannel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Container owning the components created with it in InitializeComponent; Dispose releases
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The Pu tree; its single root is the session node built by showMapGpsPuTree.
        /// </summary>
        private System.Windows.Forms.TreeView treeViewGpsPu;
        private System.Windows.Forms.ImageList imageListDevice;
        private SelraRix.SearchTree searchTree;
        /// <summary>
        /// Menu given to every Pu node by addPuNode; its show-GPS and speak items are added or
        /// removed per Pu by ModifyContextScriptPu.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStripPu;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemShowTrack;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemShowGps;
        /// <summary>
        /// Holds the two display position items whose Checked states the video methods read as the
        /// current layout.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStripServer;
        /// <summary>
        /// The right-side display flag; it and the bottom flag are never both checked by this
        /// control.
        /// </summary>
        public System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDispVideo_Right;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRecordGps;
        public System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDispVideo_Bottom;
        private System.Windows.Forms.ToolStripMenuItem gPSLimitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiRelieveAlarm;
        private System.Windows.Forms.ToolStripMenuItem mMenuItemFollow;
        /// <summary>
        /// Menu given to each channel node by CreateChannelTreeNode; OnRightClickChannelNode
        /// enables it and sets its items before it shows.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStripChannel;
        private System.Windows.Forms.ToolStripMenuItem VideoReview_ChannelMenu_TransportCtrl;
        private System.Windows.Forms.ToolStripMenuItem VideoReview_ChannelMenu_Capture;
        private System.Windows.Forms.ToolStripMenuItem VideoReview_ChannelMenu_PuCaptureBegin;
        private System.Windows.Forms.ToolStripMenuItem VideoReview_ChannelMenu_PuCaptureStop;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem VideoReview_ChannelMenu_NRUCaptureStart;
        private System.Windows.Forms.ToolStripMenuItem VideoReview_ChannelMenu_NRUCaptureStop;
        private System.Windows.Forms.ToolStripMenuItem VideoReview_ChannelMenu_RemoteRecord;
        private System.Windows.Forms.ToolStripMenuItem VideoReview_ChannelMenu_PuRecordBegin;
        private System.Windows.Forms.ToolStripMenuItem VideoReview_ChannelMenu_PuRecordEnd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem VideoReview_ChannelMenu_BvRecordBegin;
        private System.Windows.Forms.ToolStripMenuItem VideoReview_ChannelMenu_BvRecordEnd;
        private System.Windows.Forms.ToolStripMenuItem VideoReview_ChannelMenu_BothAV;
        private System.Windows.Forms.ToolStripMenuItem VideoReview_ChannelMenu_OnlyVideo;
        private System.Windows.Forms.ToolStripMenuItem VideoReview_ChannelMenu_OnlyAudio;
        private System.Windows.Forms.ToolStripMenuItem VideoReview_PUMenu_SpeakCtrl;
        private System.Windows.Forms.ToolStripMenuItem VideoReview_ChannelMenu_SoundRecord;
        private System.Windows.Forms.ToolStripMenuItem tsmiPuSoundRecordBegin;
        private System.Windows.Forms.ToolStripMenuItem tsmiPuSoundRecordEnd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem VideoReview_ChannelMenu_BvSoundRecordBegin;
        private System.Windows.Forms.ToolStripMenuItem VideoReview_ChannelMenu_BvSoundRecordEnd;
        /// <summary>
        /// Selection bar above the tree; its display mode and dispatch events arrive in
        /// mapReviewCtrlsSelection1_OnDisplayModeChanged and
        /// mapReviewCtrlsSelection1_OnDispitchOperateClick.
        /// </summary>
        private EvneTra.MainLeftPanel.MapReviewCtrlsSelection mapReviewCtrlsSelection1;
    }
}
