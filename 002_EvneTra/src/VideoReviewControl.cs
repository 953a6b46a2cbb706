/*
 * Builds and maintains a device tree inside a WinForms user control: one session root node, folder
 * or remote-group nodes under it (depending on the selected list tab), and device nodes placed
 * under those. Logging in adds the root node. refreshSession rebuilds all of its children from the
 * folder lists in m_globalParam and the session's device list. Search results arrive in batches:
 * the first batch triggers a full rebuild, and later batches add devices and move them into their
 * remote groups. A System.Timers.Timer fires on a worker thread, stops itself and hands sorting
 * and scroll restoring back to the UI thread with BeginInvoke, but not while a context menu is
 * open. The icon index constants must match the order in which initImageList adds images.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CuSession;
using System.Threading;
using EvneTra.MainLeftPanel;

namespace EvneTra
{
    /// <summary>
    /// 视频回看控制模块
    /// </summary>
    public partial class VideoReviewControl : UserControl
    {
        //服务器图标索引
        private const int SERVER_ONLINE = 0;
        /// <summary>
        /// Each icon constant is a position in m_puListImageList, so its value must equal the order
        /// in which initImageList adds that image; inserting an image there shifts every later
        /// index.
        /// </summary>
        private const int SERVER_OFFLINE = 1;
        //终端图标索引
        private const int PU_ON_NO_SPEAK = 2;
        private const int PU_ON_SPEAK = 3;
        private const int PU_ON_SPEAKING = 4;
        private const int PU_OFF_NO_SPEAK = 5;
        private const int PU_OFF_SPEAK = 6;
        //通道图标索引
        private const int CNL_ON = 7;
        private const int CNL_ON_A = 8;
        private const int CNL_ON_V = 9;
        private const int CNL_ON_AV = 10;
        private const int CNL_OFF = 11;
        private const int CNL_OFF_A = 12;
        private const int CNL_OFF_V = 13;
        private const int CNL_OFF_AV = 14;
        //任务列表图标索引
        private const int PU_FOLDER_IMAGE_IDX = 15;
        private const int PU_FLICK_LIGHT = 16;
        private const int PU_FLICK_DARK = 17;
        
        /// <summary>
        /// Shared state holder (sessions, folder lists, remote groups, config), set once at the
        /// very start of the constructor; many methods below still null-check it before use.
        /// </summary>
        private MonitorGlobalParam m_globalParam;

        //树形结点使用
        public System.Windows.Forms.TreeView m_TreeView;
        private TreeNodeBlink m_treeNodeBlink;
        private EvneTra.MainLeftPanel.Propaganda propagandaInstance;
        //ImageList对象使用于TreeView对象的节点图标
        private ImageList m_puListImageList;
        /// <summary>
        /// Its Elapsed event runs on a thread-pool thread, not the UI thread, which is why the tick
        /// handler goes through BeginInvoke instead of touching the tree directly.
        /// </summary>
        private System.Timers.Timer m_treeViewSortTimer;
        private ArrayList m_storageExpandTreeNode;
        private TreeNode m_selectedNode;
        private TreeNode m_topTreeNode;
        /// <summary>
        /// Horizontal scroll offset that RepositionScrollBar pushes back into the tree after a
        /// sort; it starts at 0, the leftmost position.
        /// </summary>
        private int m_iHorizonPos = 0;
        private TreeSortByString m_TreeeSortByString;

        //视频轮巡的计时器
        private System.Windows.Forms.Timer timerCycle;
        //报警输出状态闪烁计时器
        private System.Windows.Forms.Timer timerAlertOutInfo;

        private System.Windows.Forms.Timer timerTotalTime;

        private TreeNodeInType m_currentNode;
        private DateTime m_lastGetPTZAttrTime;
        private long time_t;


        /// <summary>
        /// 定义左键单击TreeNodeInType的左边擅长标记及第二次左键点击在本地窗格播放设备
        /// </summary>
        public int iIndex;
        public int bClickForDeviceInfo;
        public SelraRix.CuSession.Pu AlertPu;

        /// <summary>
        /// 定义选中Pu
        /// </summary>
        public SelraRix.CuSession.Pu CurrentPu = null;

        private int iInterVal;

        private int iTimingTime;

        private delegate void UpdateButtonNumeric(string str, bool bStart);
        private UpdateButtonNumeric delegateUpdateButtonNumeric;

        #region 报警输出用临时变量
        ListViewItem lvItem = null;
        private ImageList imglst_genre;
        private System.ComponentModel.IContainer components;
        private ArrayList arrAlertOutInfo = new ArrayList();

        //报警输出对话框显示图标索引
        private const int ALERTOUT_OPEN = 0;
        private const int ALERTOUT_BREAK = 1;
        private const int ALERTOUT_TWINKLE = 2;
        #endregion


        //通知是否第一次点击（是则填充列表框）
        private bool bFirstClickListCombox;

        //终端情况下，点击右键判断报警输出状态，且通过此变量显示报警输出状态
        private string strOn;
        private string strOff;
        private string strFlicker;

        private byte[][] m_IPC_list;

        private SelraRix.GARNEMEX_PUCFG_VideoIn m_GARNEMEX_PUCFG_VideoIn;
        
        //contextMenuSession
        private ContextMenuStrip contextMenuStripSession;
        private ToolStripMenuItem VideoReview_SessionMenu_Refresh;
        private ToolStripMenuItem VideoReview_SessionMenu_Attribute;
        //contextMenuPuNode
        private ContextMenuStrip contextMenuStripPuNode;
        //contextMenuStripFFolder
        private ContextMenuStrip contextMenuStripPuFolder;

        //toolTip
        private ToolTip toolTipVideoReviewControl;

        private SplitContainer splitContainerVideoReview;


        //contextMenuChannel
        private ContextMenuStrip contextMenuStripChannel;
        private ToolStripMenuItem VideoReview_ChannelMenu_TransportCtrl;
        private ToolStripMenuItem VideoReview_PUMenu_SpeakCtrl;
        private ToolStripMenuItem VideoReview_ChannelMenu_OnlyVideo;
        private ToolStripMenuItem VideoReview_ChannelMenu_OnlyAudio;
        private ToolStripMenuItem VideoReview_ChannelMenu_BothAV;

        //contextMenu
        #region 终端节点鼠标右键菜单
        private ToolStripMenuItem VideoReview_SessionMenu_CollapseAll;
        private ToolStripMenuItem VideoReview_SessionMenu_ExpandAll;
        #endregion

        //PTZ控制页面
        private TabControl tabControlVideoReview;
        private TabPage PTZ_PTZControl;
        private System.Windows.Forms.Button PTZ_PresetCruise_GotoPreset;
        private System.Windows.Forms.Button PTZ_PresetCruise_BeganToCruise;
        private ComboBox comboBoxPTZCruiseRoute;
        //组中删除Pu菜单项
        private ToolStripMenuItem VideoReview_SessionMenu_CreatePuFolder;

        #region 预置点控制页面
        //contextMenuPTZPreCruise
        //预置巡航页面添加结点
        private TabPage PTZ_PresetCruise;
        private ComboBox comboBoxPTZPresetPoint;
        private SelraRix.CameraMoveCtrl m_cameraMoveCtrl;
        #endregion
        //TreeView控件伸缩按钮
        private System.Windows.Forms.Button buttonCollapse;

        #region ContextMenu菜单项
        //PU鼠标右键菜单
        private ToolStripMenuItem VideoReview_PUMenu_MovePu2Folder;
        private ToolStripMenuItem VideoReview_PUMenu_RemoveFromFolder;
        //任务列表文件夹鼠标右键菜单
        private ToolStripMenuItem VideoReview_PUGroupMenu_RenamePuFolder;
        private ToolStripMenuItem VideoReview_PUGroupMenu_DelPuFolder;
        //本地监控点的鼠标右键菜单
        private ToolStripMenuItem VideoReview_PUMenu_GetPuChannelInfo;
        //任务列表“视频浏览任务配置”的4个菜单
        private TabPage ViewGroup;
        private ComboBox comboBoxReviewGroup;
        private System.Windows.Forms.Button ViewGroup_Apply;
        private System.Windows.Forms.Button ViewGroup_Create;
        private System.Windows.Forms.Button ViewGroup_Delete;
        private System.Windows.Forms.Label ViewGroup_CreateDesc;
        #endregion
        //任务列表TAB页面
        private TabControl tabControlPuList;
        private TabPage LocalGroup;
        private TabPage RemotePuGroup;
        //视频的鼠标右键菜单
        private ToolStripMenuItem VideoReview_ChannelMenu_Capture;
        private ToolStripMenuItem VideoReview_ChannelMenu_PuCaptureBegin;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem VideoReview_ChannelMenu_NRUCaptureStart;
        private ToolStripMenuItem VideoReview_ChannelMenu_PuCaptureStop;
        private ToolStripMenuItem VideoReview_ChannelMenu_NRUCaptureStop;
        private TabPage tabPage_AUX;
        private Button button_AUX3_Stop;
        private Button button_AUX2_Stop;
        private Button button_AUX1_Stop;
        private Button button_AUX0_Stop;
        private Button button_AUX3_Start;
        private Button button_AUX2_Start;
        private Button button_AUX1_Start;
        private Button button_AUX0_Start;
        private Label label_AUX3;
        private Label label_AUX2;
        private Label label_AUX1;
        private Label label_AUX0;
        private ToolStripMenuItem VideoReview_ChannelMenu_RemoteRecord;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem VideoReview_ChannelMenu_BvRecordBegin;
        private ToolStripMenuItem VideoReview_ChannelMenu_PuRecordBegin;
        private ToolStripMenuItem VideoReview_ChannelMenu_PuRecordEnd;
        private ToolStripMenuItem VideoReview_ChannelMenu_BvRecordEnd;
        private Button ViewGroup_CycleVideo;
        private NumericUpDown numericUpDownCycleTime;
        private Label labelCycleTime;
        private Label labelSecond;
        private TabPage tabPageAlertOutSet;
        private AlertOutListView alertOutListViewAlert;
        private ComboBox comboBoxAlertOut;
        private Label labelDisplay;
        private Label labelCurrentPu;
        private Label labelResult;
        private ToolStripMenuItem VideoReview_PUMenu_Propaganda;
        private TabPage tabPageVideoParam;
        private TableLayoutPanel m_tablayout_collection;
        private Label m_lab_lighteness;
        private TrackBar m_tb_saturation;
        private TrackBar m_tb_contrast;
        private TrackBar m_tb_hue;
        private TrackBar m_tb_lighteness;
        private Label m_lab_rgb;
        private Label m_lab_contrast;
        private Label m_lab_saturation;
        private Label m_lab_lighteness_value;
        private Label m_lab_rgb_value;
        private Label m_lab_contrast_value;
        private Label m_lab_saturation_value;
        private System.Windows.Forms.Button btn_VideoParamApply;
        private PictureBox pictureBoxApply;
        private Panel panel_loadPuList;
        private Panel panel_Search_Sort;
        private LoadPuList loadPuListControl;
        public SearchTree m_findTreeNode;
        private NumericUpDown numericUpDownTotalTime;
        private Label labelTotalTime;
        private CheckBox checkBoxIsCycle;
        private Label labelSecond2;
        private Label labelTotalTimeTip;
        private ToolStripMenuItem VideoReview_ChannelMenu_SoundRecord;
        private ToolStripMenuItem VideoReview_ChannelMenu_BvSoundRecordBegin;
        private ToolStripMenuItem VideoReview_ChannelMenu_BvSoundRecordEnd;
        private TabPage PersonnalGroup;
        private TreeView treeViewPersonnalList;
        public System.Windows.Forms.ImageList imageListGroupUser;
        private ContextMenuStrip contextMenuStripUserAgent;
        private ToolStripMenuItem ToolStripMenuItemOpenDialog;
        private ToolStripMenuItem ToolStripMenuItemTalk;
        private ToolStripMenuItem ToolStripMenuItem_BothAV;
        private ToolStripMenuItem ToolStripMenuItem_OnlyVideo;
        private ToolStripMenuItem ToolStripMenuItem_OnlyAudio;
        private ToolStripMenuItem toolStripMenuItemPropaganda;

        /// <summary>
        /// Replaced as a whole by getUAListInfo rather than merged, so it always holds the last
        /// list passed in.
        /// </summary>
        private ArrayList m_UAList = new ArrayList();

        private TreeNodeInType m_Node = null;
        private FormPropagandaUA m_formPropagandaUA;
        private ElleVo.TreeViewScroll treeViewVideo;

        private ToolStripMenuItem VideoReview_PUGroupMenu_AddPuFolder;
        private ToolStripMenuItem tsmiPuSoundRecordBegin;
        private ToolStripMenuItem tsmiPuSoundRecordEnd;
        private ToolStripSeparator toolStripSeparator3;
        /// <summary>
        /// changeNodeColor treats this color as the normal state, drawn in a regular font; any
        /// other color is drawn bold.
        /// </summary>
        public static System.Drawing.Color DEFAULT_COLOR = System.Drawing.Color.Black;

        public bool bOnlinePUAtTop = true;
        private object m_thisLock = new object();
        private System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
        private bool bFirstSelected = true;
        private string curAllChannelDefaultTransMode = "MEDIA";
        private List<TreeNode> treeNodeList = new List<TreeNode>();
        private bool isPlay = true;

        /// <summary>
        /// Called before nodes are cleared or removed, so no menu stays open over a node that is
        /// about to leave the tree.
        /// </summary>
        public void CloseMenu()
        {
            this.contextMenuStripChannel.Close();
            this.contextMenuStripPuNode.Close();
            this.contextMenuStripPuFolder.Close();
            this.contextMenuStripSession.Close();
        }

        /// <summary>
        /// Finds the channel node by session name, device id and channel number (as a string, e.g.
        /// 2 becomes "2"); if no such node exists, the call does nothing.
        /// </summary>
        public void changeNodeColor(string SessionName, string puId, int channelNo, System.Drawing.Color color)
        {
            TreeNodeInType channel = getChannel(SessionName, puId, channelNo.ToString());
            if(channel == null)
                return;
            changeNodeColor(channel, color);
        }

        private void changeNodeColor(TreeNodeInType channel, System.Drawing.Color color)
        {
            // Returns early when the color is unchanged, so no new Font object is created on
            // repeated calls with the same color.
            if (channel.ForeColor.Equals(color))
                return;

            // Color equality also compares how the color was built, so a black made with
            // Color.FromArgb(0,0,0) is not equal to Color.Black and would still get the bold font.
            if(color == DEFAULT_COLOR)
                channel.NodeFont = new Font("SimSun", 9, FontStyle.Regular);
            else
            {
                // Setting the same text again after the bold font is applied makes the tree
                // re-measure the node, so the wider bold text is not clipped to the old width.
                string text = channel.Text;
                channel.NodeFont = new Font("SimSun", 9, FontStyle.Bold);
                channel.Text = text;
            }
            channel.ForeColor = color;
        }
        
        /// <summary>
        /// True for NT-family Windows with a major version of 6 or higher; used only to pick the
        /// icon width in initImageList.
        /// </summary>
        private static bool IsWindowsVistaOrNewer
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6; }
        }

        /// <summary>
        /// Order matters here: InitializeComponent creates the controls that every later line uses,
        /// and the image list must exist before propagandaInitial hands it on.
        /// </summary>
        public VideoReviewControl(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            InitializeComponent();
            this.loadPuListControl.ImageBtnSort = global::EvneTra.Properties.Resources.buttonTreeSort;
            this.loadPuListControl.ImageBtnSortHover = global::EvneTra.Properties.Resources.buttonTreeSortHover;
            this.loadPuListControl.ImageBtnSortEnter = global::EvneTra.Properties.Resources.buttonTreeSOrtEnter;
            this.m_cameraMoveCtrl.SetGlobalParam(globalParam);
            //初始化ImageList对象
            initImageList();
            if(splitContainerVideoReview.Panel1Collapsed)
                this.buttonCollapse.Image = global::EvneTra.Properties.Resources.Arrow_Expand_down_8;
            else
                this.buttonCollapse.Image = global::EvneTra.Properties.Resources.Arrow_Collapse_up_8;
            m_findTreeNode.SetGlobalParam(m_globalParam);
            m_findTreeNode.SetSearchServer(true);
            m_findTreeNode.SetTree(this.treeViewVideo, true);
            // The cycle interval control starts at 10; the timers are created here but not
            // started.
            numericUpDownCycleTime.Value = 10;
            timerCycle = new System.Windows.Forms.Timer();
            timerCycle.Tick += new EventHandler(TimerEventProcessor);
            timerTotalTime = new System.Windows.Forms.Timer();
            timerTotalTime.Tick += new EventHandler(timer_TotalTime);

            timerAlertOutInfo = new System.Windows.Forms.Timer();
            timerAlertOutInfo.Tick += new EventHandler(AlertOutInfoTimerEventProcessor);
            AlertOutInitializeControl();
            // Must follow initImageList, because Propaganda receives m_puListImageList, which is
            // still null before that call.
            propagandaInitial();
            m_TreeView = this.treeViewVideo;
            //创建排序比较类对象
            this.treeViewVideo.TreeViewNodeSorter = new TreeSortByString();

            timerTotalTime = new System.Windows.Forms.Timer();
            timerTotalTime.Tick += new EventHandler(timer_TotalTime);
            //初始化loadPuList
            loadPuListControl.Initalize(globalParam);
            // Events raised by the load panel are routed to this control: showing or hiding
            // offline devices, and a manual sort request.
            loadPuListControl.DisplayPUListEvent += new SelraRix.LoadPuList.DelDisplayPUList(isNoDisplayOfflinePU);
            loadPuListControl.SortDeviceListEvent += new SelraRix.LoadPuList.DeleSortDeviceList(ManualSortDeviceList);

            m_treeNodeBlink = new TreeNodeBlink(m_globalParam, this);
            // The personnel list is stored on the shared global object but built with this
            // control, so other parts reach it through m_globalParam.
            m_globalParam.personnalList = new PersonnalList(m_globalParam, this);
            formPropagandaUAInitial();
            this.treeViewVideo.Scroll += new ScrollEventHandler(treeViewVideo_ScrollEventHandler);
            this.treeViewVideo.HorizontalScroll += new ScrollEventHandler(treeViewVideo_HScrollEventHandler);

            // The sort timer is enabled from the moment the control is built, so periodic sorting
            // starts without any explicit call.
            InitialTreeViewSortTimer();
            m_storageExpandTreeNode = new ArrayList();
        }

        public EvneTra.MainLeftPanel.Propaganda PropagandaInstance
        {
            get
            {
                return propagandaInstance;
            }
        }
        private void propagandaInitial()
        {
            // The Propaganda object gets the same ImageList instance as the tree, so both show the
            // same icons at the same indexes.
            propagandaInstance = new EvneTra.MainLeftPanel.Propaganda(m_globalParam, m_puListImageList);
        }

        //初始化m_puListimage对象
        private void initImageList()
        {
            m_puListImageList = new ImageList();
            // Icons are 36x24 before Vista and 48x24 on Vista or later; every image added below is
            // scaled to this size.
            if(!IsWindowsVistaOrNewer)
                m_puListImageList.ImageSize = new Size(36, 24);
            else
                m_puListImageList.ImageSize = new Size(48, 24);
            // Add order is the index contract: ServerOnLine is 0 (SERVER_ONLINE), and so on up to
            // FlickerDark at 17 (PU_FLICK_DARK).
            m_puListImageList.Images.Add(global::EvneTra.Properties.Resources.ServerOnLine);
            m_puListImageList.Images.Add(global::EvneTra.Properties.Resources.ServerOffLine);

            m_puListImageList.Images.Add(global::EvneTra.Properties.Resources.PuOnLineNoSpeak);
            m_puListImageList.Images.Add(global::EvneTra.Properties.Resources.PuOnLineSpeak);
            m_puListImageList.Images.Add(global::EvneTra.Properties.Resources.PuOnLineSpeaking);
            m_puListImageList.Images.Add(global::EvneTra.Properties.Resources.PuOffLineNoSpeak);
            m_puListImageList.Images.Add(global::EvneTra.Properties.Resources.PuOffLineSpeak);

            m_puListImageList.Images.Add(global::EvneTra.Properties.Resources.ChannelOnLine);
            m_puListImageList.Images.Add(global::EvneTra.Properties.Resources.ChannelOnLineA);
            m_puListImageList.Images.Add(global::EvneTra.Properties.Resources.ChannelOnLineV);
            m_puListImageList.Images.Add(global::EvneTra.Properties.Resources.ChannelOnLineAV);

            m_puListImageList.Images.Add(global::EvneTra.Properties.Resources.ChannelOffLine);
            m_puListImageList.Images.Add(global::EvneTra.Properties.Resources.ChannelOffLineA);
            m_puListImageList.Images.Add(global::EvneTra.Properties.Resources.ChannelOffLineV);
            m_puListImageList.Images.Add(global::EvneTra.Properties.Resources.ChannelOffLineAV);
            m_puListImageList.Images.Add(global::EvneTra.Properties.Resources.PuFolder);//15
            m_puListImageList.Images.Add(global::EvneTra.Properties.Resources.FlickerLight);//16
            m_puListImageList.Images.Add(global::EvneTra.Properties.Resources.FlickerDark);//17

            // The list is attached only after all 18 images are in, so node ImageIndex values 0 to
            // 17 are valid once the tree uses it.
            this.treeViewVideo.ImageList = m_puListImageList;
        }
        #region setting treeview node

        /// <summary>
        /// Keeps at most one session root: a session whose name is already present is ignored, and
        /// any other existing roots are cleared first. For example, logging into B while A is shown
        /// leaves only B.
        /// </summary>
        private void addSessionNode(Session session)
        {
            if (getSession(session.Name) != null)
            {
                return;
            }

            if (this.treeViewVideo.Nodes.Count > 0)
            {
                this.treeViewVideo.Nodes.Clear();
            }

            TreeNodeInType sessionNode = new TreeNodeInType(TreeNodeInType.Type.Session);
            sessionNode.Text = session.Alias;
            sessionNode.Name = session.Name;
            this.treeViewVideo.Nodes.Add(sessionNode);
            sessionNode.ContextMenuStrip = contextMenuStripSession;
            sessionNode.ImageIndex = sessionNode.SelectedImageIndex = SERVER_ONLINE;
        }

        /// <summary>
        /// After adding the root node, the load panel is reinitialized, and review group names are
        /// reloaded only if that tab is currently visible.
        /// </summary>
        public void onSessionLoginOk(Session session)
        {
            this.addSessionNode(session);
            this.loadPuListControl.Initalize(m_globalParam);
            if (this.tabControlVideoReview.SelectedTab == ViewGroup)
                loadReviewGroupName();
        }

        /// <summary>
        /// Unknown session names are ignored. Otherwise the node and its children leave the tree,
        /// PTZ and video parameter controls are disabled, and the sort timer is cleared, since no
        /// devices remain to sort.
        /// </summary>
        public void removeSessionNode(string sessionName)
        {
            TreeNodeInType sessionNode = getSession(sessionName);
            if (sessionNode == null)
            {
                return;
            }

            CloseMenu();
            sessionNode.Nodes.Clear();
            this.treeViewVideo.Nodes.Remove(sessionNode);
            this.m_cameraMoveCtrl.PTZDisable();
            disableVideoParamSet();
            ClearSortTimer();
        }

        /// <summary>
        /// Rebuilds the session root's children from scratch: the folder structure for the selected
        /// tab first, then one node per device. Nothing happens for a null session, a null device
        /// list, or a session without a root node.
        /// </summary>
        public void refreshSession(Session session)
        {
            if (session == null || session.puList == null)
            {
                return;
            }

            TreeNodeInType sessionNode = getSession(session.Name);
            if (sessionNode == null)
                return;

            this.loadPuListControl.SupportSearch();
            
            // When the server does not support searching, the load panel controls are disabled,
            // but the counts below are still shown.
            if (!m_globalParam.m_SearchPuListManual.bServerSupport)
                this.loadPuListControl.DisableControl();
            this.loadPuListControl.SetLoadedDeviceCount(session.puList.Count);
            this.loadPuListControl.SetAllDeviceCount(m_globalParam.m_SearchPuListManual.AllDeviceCount);
            
            CloseMenu();
            // The tree is hidden while its nodes are rebuilt and shown again at the end, so it
            // does not redraw after each added node.
            this.treeViewVideo.Visible = false;
            sessionNode.Nodes.Clear();

            if (this.tabControlPuList.SelectedTab == LocalGroup)
            {
                // A folder whose parent node does not exist yet is moved to the end of the shared
                // PuFolderList, and i is decremented so the next folder is tried at the same
                // index. For example, [C(parent B), B(parent A), A] is processed as A, then B
                // under A, then C under B, leaving the list reordered as [A, B, C].
                for (int i = 0; i < this.m_globalParam.puGroup.PuFolderList.Count; i++)
                {
                    TreeNodeInType folderNode = new TreeNodeInType(TreeNodeInType.Type.PuFolder);
                    folderNode.Text = ((PuGroup.PuFolder)this.m_globalParam.puGroup.PuFolderList[i]).name;
                    folderNode.Tag = ((PuGroup.PuFolder)this.m_globalParam.puGroup.PuFolderList[i]).id;
                    folderNode.ContextMenuStrip = contextMenuStripPuFolder;
                    folderNode.ImageIndex = folderNode.SelectedImageIndex = PU_FOLDER_IMAGE_IDX;
                    PuGroup.PuFolder puFolder = (PuGroup.PuFolder)this.m_globalParam.puGroup.PuFolderList[i];
                    if (puFolder.parent == null)
                    {
                        sessionNode.Nodes.Add(folderNode);
                    }
                    else//父节点为空时顶级目录，不为空时进行比较以寻找父节点
                    {
                        TreeNodeInType parentNode = getLocalFolderNode(sessionNode, puFolder.parent.id);
                        if (parentNode == null)
                        {
                            //收藏夹的父节点不为空，把收藏夹放于最底层，先保证其他结点创建完成后再创建收藏夹结点
                            this.m_globalParam.puGroup.PuFolderList.Remove(puFolder);
                            this.m_globalParam.puGroup.PuFolderList.Add(puFolder);
                            i--;
                            continue;
                        }
                        parentNode.Nodes.Add(folderNode);
                    }
                }
            }
            else if (this.tabControlPuList.SelectedTab == RemotePuGroup && m_globalParam != null && m_globalParam.remotePuGroup != null && m_globalParam.remotePuGroup.GroupList != null)
            {
                for (int i = 0; i < m_globalParam.remotePuGroup.GroupList.Count; ++i)
                {
                    if (m_globalParam.remotePuGroup.GroupList[i] != null)
                    {
                        SelraRix.RemotePuGroup.Group group = (SelraRix.RemotePuGroup.Group)m_globalParam.remotePuGroup.GroupList[i];
                        addRemotePuGroupNode(sessionNode, group);
                    }
                }
            }

            Console.WriteLine("测试session中的设备列表数为{0}", session.puList.Count);

            // For online devices, the text from UADeviceName is appended to the Pu object's own
            // Name, so the change shows in that object, not just in the node text.
            for (int i = 0; i < session.puList.Count; ++i)
            {
                Pu pu = (Pu)session.puList[i];
                if (pu.onlineStatus == true)
                {
                    string DevName = UADeviceName(pu.id, pu.Name);
                    if (!DevName.Equals(""))
                    {
                        pu.Name += DevName;
                    }
                }
                addPuNode(sessionNode, pu);
            }


            this.treeViewVideo.Visible = true;
            
            sessionNode.Expand();
        }
        
        /// <summary>
        /// Builds a group node and, recursively, nodes for its non-null child groups, attached to
        /// this new node. The node itself is attached to parentNode only if the group is not empty,
        /// a default session node exists, and no node for this group id is already under that
        /// session. It returns the node even when it was not attached, and null when parentNode or
        /// group is null.
        /// </summary>
        private TreeNodeInType addRemotePuGroupNode(TreeNode parentNode, SelraRix.RemotePuGroup.Group group)
        {
            TreeNodeInType node = null;
            if (parentNode != null && group != null)
            {
                node = new TreeNodeInType(TreeNodeInType.Type.RemoteGroup);
                node.Text = group.name;
                node.Name = group.id;
                node.ImageIndex = node.SelectedImageIndex = PU_FOLDER_IMAGE_IDX;
                if (group.childGroupList != null)
                {
                    for (int i = 0; i < group.childGroupList.Count; ++i)
                    {
                        if (group.childGroupList[i] != null)
                        {
                            SelraRix.RemotePuGroup.Group childGroup = (SelraRix.RemotePuGroup.Group)group.childGroupList[i];
                            addRemotePuGroupNode(node, childGroup);
                        }
                    }
                }

                TreeNodeInType defaultSessionNode = null;
                if (m_globalParam != null && m_globalParam.garnemexSession != null && m_globalParam.garnemexSession.DefaultSession != null)
                {
                    defaultSessionNode = getSession(m_globalParam.garnemexSession.DefaultSession.Name);
                }

                if (m_globalParam != null && m_globalParam.remotePuGroup != null && !m_globalParam.remotePuGroup.IsEmptyGroup(group)
                    && defaultSessionNode != null && getRemotePuGroupNode(defaultSessionNode, group.id) == null)
                {
                    parentNode.Nodes.Add(node);
                }
            }
            return node;
        }
        
        /// <summary>
        /// The first batch of search results rebuilds the whole session through refreshSession;
        /// later batches only append their devices. Both paths run between BeginUpdate and
        /// EndUpdate, so the tree is repainted once per batch.
        /// </summary>
        public void refreshSessionSearchPUList(Session session, ArrayList newPuList, bool bFirstResult)
        {
            if (session == null || session.puList == null)
            {
                return;
            }

            if (newPuList == null || newPuList.Count < 0)
            {
                return;
            }

            // The tree is made visible before either path runs, since refreshSession leaves it
            // visible anyway and addSearchPUList does not touch visibility.
            if (!this.treeViewVideo.Visible)
            {
                this.treeViewVideo.Visible = true;
            }

            if (bFirstResult)
            {
                this.treeViewVideo.BeginUpdate();
                this.refreshSession(session);
                this.treeViewVideo.EndUpdate();
                return;
            }

            this.treeViewVideo.BeginUpdate();
            this.addSearchPUList(session, newPuList);
            this.treeViewVideo.EndUpdate();
        }

        public void getUAListInfo(Session session, ArrayList UAList)
        {
            m_UAList = UAList;
        }
        
        //添加搜索到的设备列表到设备树
        public void addSearchPUList(Session session, ArrayList newPuList)
        {
            if (session == null || newPuList == null)
            {
                return;
            }

            TreeNodeInType sessionNode = getSession(session.Name);
            if (sessionNode == null)
            {
                return;
            }

            for (int i = 0; i < newPuList.Count; i++)
            {
                Pu pu = (Pu)newPuList[i];
                addPuNode(sessionNode, pu);
                moveDevToGroup(session.Name, sessionNode, pu.id);
            }
        }
        /// <summary>
        /// 如果该设备在没有显示的是设备列表中，那么在显示的设备列表中添加该设备
        /// </summary>
        /// <param name="puid"></param>
        private void moveDevToGroup(string sessionName, TreeNodeInType sessionNode, string puid)
        {
            Pu pu = null;
            if (m_globalParam != null
                && m_globalParam.garnemexSession != null
                && m_globalParam.garnemexSession.DefaultSession != null)
            {
                pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSession.session, puid);
            }

            if (pu == null)
            {
                return;
            }
            
            SelraRix.RemotePuGroup.Group groupInfo;
            bool addGrpTreeNode = false;

            if (m_globalParam != null && m_globalParam.remotePuGroup != null)
            {
                if ((groupInfo = m_globalParam.remotePuGroup.IsExitNoshowList(puid)) != null)
                {
                    if (tabControlPuList.SelectedTab == RemotePuGroup)
                    {
                        TreeNode parentNode = getRemotePuGroupNode(sessionNode, groupInfo.id);
                        // The group node is missing from the tree, so the group is fetched again,
                        // and the device is registered before the top-level group's subtree is
                        // built. This lets the group count as non-empty when addRemotePuGroupNode
                        // checks it.
                        if (parentNode == null)
                        {
                            groupInfo = m_globalParam.remotePuGroup.getGroup(groupInfo.id);
                            if (groupInfo != null)
                            {
                                m_globalParam.remotePuGroup.AddPuToGroupPuList(groupInfo.id, puid);
                                m_globalParam.remotePuGroup.RemoveNoshowDev(puid);
                                addGrpTreeNode = true;
                                SelraRix.RemotePuGroup.Group topGrp = m_globalParam.remotePuGroup.GetTopLevelGroup(groupInfo);
                                if (topGrp != null)
                                {
                                    addRemotePuGroupNode(sessionNode, topGrp);
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                        TreeNodeInType parentPuNode = getPu(sessionName, puid);
                        if (parentPuNode == null)
                        {
                            return;
                        }
                        // Looked up again because addRemotePuGroupNode may have just created the
                        // group node.
                        parentNode = getRemotePuGroupNode(sessionNode, groupInfo.id);
                        if (parentNode != null)
                        {
                            // A TreeNode can belong to only one collection, so it is detached from
                            // its current parent before being added under the group node.
                            parentPuNode.Parent.Nodes.Remove(parentPuNode);
                            parentNode.Nodes.Add(parentPuNode);
                        }
                    }
                    // Covers both the non-remote tab and the case where the group node already
                    // existed, so registration is not repeated after the branch above did it.
                    if (!addGrpTreeNode)
                    {
                        m_globalParam.remotePuGroup.AddPuToGroupPuList(groupInfo.id, puid);
                        m_globalParam.remotePuGroup.RemoveNoshowDev(puid);
                    }
                }
            }
        }

        /// <summary>
        /// 设备树节点的排序
        /// </summary>
        public void TreeNodeSort()
        {
            if (m_TreeeSortByString != null)
            {
                this.treeViewVideo.TreeViewNodeSorter = new TreeSortByString();
            }

            this.treeViewVideo.BeginUpdate();
            this.treeViewVideo.Sort();//升序
            this.treeViewVideo.EndUpdate();
        }

        /// <summary>
        /// 定位滚动条
        /// </summary>
        public void RepositionScrollBar()
        {
            if (m_selectedNode != null)
            {
                this.treeViewVideo.SelectedNode = m_selectedNode;
            }
            if (m_topTreeNode != null)
            {
                this.treeViewVideo.TopNode = m_topTreeNode;
            }

            treeViewVideo.SetHScrollPos(0, m_iHorizonPos, true);
        }

        /// <summary>
        /// The interval comes from config in seconds, or 10 without config, and is converted to
        /// milliseconds: a setting of 30 gives 30000. The Timer constructor throws for an interval
        /// of 0 or less.
        /// </summary>
        private void InitialTreeViewSortTimer()
        {
            //默认10s排序一次
            int timer = 10;
            if (m_globalParam != null && m_globalParam.config != null)
            {
                timer = m_globalParam.config.SortDeviceListInterval;
            }
            m_treeViewSortTimer = new System.Timers.Timer(timer * 1000);
            m_treeViewSortTimer.Elapsed += new System.Timers.ElapsedEventHandler(treeViewSortTimer_Tick);
            m_treeViewSortTimer.AutoReset = true;
            m_treeViewSortTimer.Enabled = true;
        }

        private delegate void DeleTreeViewOperate();

        /// <summary>
        /// Runs on the UI thread through BeginInvoke: the tree is sorted first, then the view is
        /// restored, because sorting moves nodes and scroll positions.
        /// </summary>
        private void deleOnTreeViewOperate()
        {
            this.TreeNodeSort();
            this.RepositionScrollBar();
        }
        
        private void treeViewSortTimer_Tick(object sender, EventArgs e)
        {
            if (m_treeViewSortTimer != null)
            {
                // The timer is stopped first, so ticks cannot pile up while a sort is pending;
                // StartTreeNodeSort starts it again.
                m_treeViewSortTimer.Stop();
            }
            // Sorting is skipped while any of the four context menus is open, so nodes do not move
            // under an open menu. It is also skipped before the window handle exists, because
            // BeginInvoke needs one.
            if (!contextMenuStripSession.Visible && !contextMenuStripPuFolder.Visible && !contextMenuStripPuNode.Visible && !contextMenuStripChannel.Visible && this.IsHandleCreated)
            {
                this.BeginInvoke(new DeleTreeViewOperate(deleOnTreeViewOperate));
            }
        }

        /// <summary>
        /// With no timer, it builds one, which also enables it. If the timer is already running, it
        /// returns. Otherwise it restarts the stopped timer for another interval.
        /// </summary>
        public void StartTreeNodeSort()
        {
            if (m_treeViewSortTimer == null)
            {
                InitialTreeViewSortTimer();
            }
            else
            {
                if (m_treeViewSortTimer.Enabled)
                {
                    return;
                }
            }
            m_treeViewSortTimer.Start();
        }
        #endregion
    }
}
