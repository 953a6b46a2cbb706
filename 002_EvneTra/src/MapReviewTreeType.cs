/*
 * Builds the nodes of a tree of sessions, devices, channels and a device folder for a map view,
 * and tracks for each node whether its GPS is shown on the map. Each node picks a composite icon
 * from one shared image list based on its type, online state and show flag. Show and hide requests
 * go through SetBShowOnMap. It asks the owner's callback to carry out the change, undoes it on
 * FAIL or UN_INIT, and saves it in MapReviewConfig on SUCCESS. Device nodes own a
 * GPSDialogStatusMgr; failed or lost dialogs wait in one static queue, and a 60-second form timer
 * calls back into the node to retry. Device nodes also fetch per-device info through a static
 * delegate and report it through a per-node callback.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// Orders sibling nodes. Nodes of different types, session nodes and non-node objects compare
    /// equal. Online devices come before offline ones, channels go by ChannelNo, and the other ties
    /// fall back to Text.
    /// </summary>
    public class MapReviewTreeNodeSort : System.Collections.IComparer
    {
        public int Compare(object x, object y)  // 实现比较方法
        {
            if (x is MapReviewTreeType tx && y is MapReviewTreeType ty)
            {
                // Mixed node types are reported as equal, so this comparer never ranks, for
                // example, a channel against a device.
                if (!tx.MapReviewNodeType.Equals(ty.MapReviewNodeType))
                {
                    return 0;
                }
                switch(tx.MapReviewNodeType)
                {
                    case MapReviewTreeType.NodeType.NODETYPE_SESSION:
                        {
                            return 0;
                        }
                    case MapReviewTreeType.NodeType.NODETYPE_DEVICE:
                        {
                            // Online state decides first: an offline x returns 1 and sorts after
                            // y. Equal states break out of the switch to the Text comparison.
                            if(tx.BOnline != ty.BOnline)
                            {
                                if(tx.BOnline == false)
                                {
                                    return 1;
                                }
                                else
                                {
                                    return -1;
                                }
                            }
                        }
                        break;
                    case MapReviewTreeType.NodeType.NODETYPE_CHANNEL:
                        {
                            // Channels never compare equal: equal numbers also give -1, and the
                            // Text fallback is never reached for them. Example: 3 vs 5 gives -1,
                            // and 5 vs 3 gives 1.
                            if (tx.ChannelNo <= ty.ChannelNo)
                            {
                                return -1;
                            }
                            else
                            {
                                return 1;
                            }
                        }
                }
                // Reached by devices with the same online state and by group and folder nodes,
                // which have no case of their own.
                return tx.Text.CompareTo(ty.Text);
            }
            return 0;
        }
    }

    /// <summary>
    /// Tree node that carries map-review state: node type, online flag, GPS show flag, channel
    /// number, device info and the last GPS data. Which parts exist depends on the constructor.
    /// Only the device constructor creates a dialog status manager, and only the session and device
    /// constructors create m_Node_ZFY_Info.
    /// </summary>
    public class MapReviewTreeType : TreeNode
    {
        //重开搞事情的对话框计时器管理器
        GPSDialogStatusMgr m_GPSDialogStatusMgr;

        /// <summary>
        /// Result of the owner's DeleOnGpsShownFlagChange callback. SetBShowOnMap reverts the show
        /// flag on FAIL and UN_INIT and persists it only on SUCCESS.
        /// </summary>
        public enum MapOperateResult
        {
            UN_INIT,
            SUCCESS,
            FAIL,
        }
        /// <summary>
        /// Forces an immediate pass of the shared reopen timer, so queued managers that still want
        /// their dialog are retried now rather than at the next 60-second tick.
        /// </summary>
        public static void DoFreshGPSDialogReOpenStatus()
        {
            Console.WriteLine("电子地图 重新被选中");
            GPSDialogStatusMgr.FreshStatus();
        }
        //上级节点操作通知回调
        public delegate MapOperateResult DeleOnGpsShownFlagChange(MapReviewTreeType node);
        /// <summary>
        /// Owner callback asked to carry out a show or hide. SetPuFolderCheck also calls it but
        /// ignores the result.
        /// </summary>
        private DeleOnGpsShownFlagChange m_onGpsShownFlagChanged;

        public delegate void DeleOnGpsGetZFYInfo(MapReviewTreeType node);
        /// <summary>
        /// Called from OnGetZfyInfo after each result is stored; only the device constructor sets
        /// it.
        /// </summary>
        private DeleOnGpsGetZFYInfo m_onGpsGetZFYInfo;

        //绑定回调函数
        public GPSDialogStatusMgr.DeleOnOpenGPSDialogStatusChange OnGpsDailogStatusChange
        {
            // Does nothing for nodes without a manager, which means every node except a device
            // node. Stores this node as the manager's tag, because the handler receives that tag
            // with each status change.
            set
            {
                if(m_GPSDialogStatusMgr != null)
                {
                    if(m_GPSDialogStatusMgr.OnOpenGPSDialogStatus != value)
                    {
                        m_GPSDialogStatusMgr.tag = this;
                        m_GPSDialogStatusMgr.OnOpenGPSDialogStatus = value;
                    }
                }
            }
        }

        private string m_GpsDialogStatus = "";

        /// <summary>
        /// The setter only logs and stores the text; nothing in this class reads it back.
        /// </summary>
        public string gpsDialogStatus
        {
            get { return m_GpsDialogStatus; }
            set
            {
                Console.WriteLine(string.Format("{0} gps dialog open status: {1}",this.Name, value));
                m_GpsDialogStatus = value;
            }
        }

        public GPSDialogStatusMgr DlgStatusMgr
        {
            get { return m_GPSDialogStatusMgr; }
        }

        /// <summary>
        /// True only in OPEN_SUCCESS. Reading it needs the manager, which only device nodes have.
        /// </summary>
        public bool GPSDialogBeOpened
        {
            get { return m_GPSDialogStatusMgr.m_eGpsDialogStatus == GPSDialogStatusMgr.GPSDialogStatus.GPS_STATUS_OPEN_SUCCESS; }
        }

        /// <summary>
        /// Builds the shared list once. The first call also fills mImageDrawInfo, which
        /// CreateIconImage and CheckInGpsFlagRect depend on, so it must run before either of them.
        /// Each image is 39 by 16: two 16-pixel icons plus a 5-pixel left margin and a 2-pixel gap
        /// (16*2+5+2 = 39).
        /// </summary>
        public static ImageList GetImageList()
        {
            if (m_imageList == null)
            {
                mImageDrawInfo.iImageWidth = 16;
                mImageDrawInfo.iMarginLeft = 5;
                mImageDrawInfo.iMarginBoth = 2;
                mImageDrawInfo.iWidth = (mImageDrawInfo.iImageWidth*2) + mImageDrawInfo.iMarginLeft + mImageDrawInfo.iMarginBoth ;// 添加左图标位置 + 左右边距
                mImageDrawInfo.iHeight = 16;
                m_imageList = new ImageList();
                m_imageList.ImageSize = new System.Drawing.Size(mImageDrawInfo.iWidth, mImageDrawInfo.iHeight);

                {
                    // The order of these Add calls defines indices 0 to 9 in the constants below;
                    // reordering them changes the icon every node shows.
                    m_imageList.Images.Add(CreateIconImage(Properties.Resources.pu_show_gps, Properties.Resources.RecordTreeServer));
                    m_imageList.Images.Add(CreateIconImage(Properties.Resources.pu_show_gps, Properties.Resources.RecordTreePu));
                    m_imageList.Images.Add(CreateIconImage(Properties.Resources.pu_unshow_gps,Properties.Resources.RecordTreePu));
                    m_imageList.Images.Add(CreateIconImage(Properties.Resources.RecordTreeChannel));

                    m_imageList.Images.Add(CreateIconImage(Properties.Resources.pu_unshow_gps, Properties.Resources.RecordTreeServer));
                    m_imageList.Images.Add(CreateIconImage(Properties.Resources.pu_show_gps,Properties.Resources.RecordTreePuOffline));
                    m_imageList.Images.Add(CreateIconImage(Properties.Resources.pu_unshow_gps,Properties.Resources.RecordTreePuOffline));
                    m_imageList.Images.Add(CreateIconImage(Properties.Resources.RecordTreeChannelOffline));
                    m_imageList.Images.Add(CreateIconImage(Properties.Resources.pu_show_gps,Properties.Resources.OpenFile));
                    m_imageList.Images.Add(CreateIconImage(Properties.Resources.pu_unshow_gps,Properties.Resources.OpenFile));
                }
            }
            return m_imageList;
        }
        /// <summary>
        /// Device indices are paired so that adding 1 selects the hidden-GPS variant (1 to 2
        /// online, 5 to 6 offline), which is how initStatus uses them.
        /// </summary>
        public const int SESSION_NODE_IMAGEINDEX   = 0;
        public const int DEVICE_NODE_IMAGEINDEX    = 1;
        public const int DEVICE_NODE_IMAGEINDEX_NO_SHOW_GPS = 2;
        public const int CHANNEL_NODE_IMAGEINDEX   = 3;
        public const int SESSION_NODE_OFFLINE_IMAGEINDEX = 4;
        public const int DEVICE_NODE_OFFLINE_IMAGEINDEX = 5;
        public const int DEVICE_NODE_OFFLINE_IMAGEINDEX_NO_SHOW_GPS = 6;
        public const int CHANNEL_NODE_OFFLINE_IMAGEINDEX = 7;

        /// <summary>
        /// Folder icons: 8 when initStatus is passed true, 9 when passed false.
        /// </summary>
        public const int PU_FOLDER_CHECK_IMAGE_IDX = 8;
        public const int PU_FOLDER_NOCHECK_IMAGE_IDX = 9;

        private static ImageList m_imageList;

        /// <summary>
        /// Layout of one composite icon, filled once by GetImageList and read by CreateIconImage
        /// and CheckInGpsFlagRect.
        /// </summary>
        private struct ImageDrawInfo
        {
            public int iWidth;      // 整张图宽度
            public int iHeight;     // 整张图高度
            public int iMarginLeft; // 左边距
            public int iMarginBoth; // 左右边距
            public int iImageWidth;  // 左图标宽度， 右图标宽度
        }
        private static ImageDrawInfo mImageDrawInfo;
        /// <summary>
        /// Folder node. Its icon starts as index 9, and it gets neither a dialog manager nor
        /// m_Node_ZFY_Info. The CheckShowAll result is discarded here.
        /// </summary>
        public MapReviewTreeType(DeleOnGpsShownFlagChange onGpsShownFlagChanged)
        {
            m_iNodeType = NodeType.PuFolder;
            MapReviewConfig.CheckShowAll();
            initStatus(false);
            m_onGpsShownFlagChanged = onGpsShownFlagChanged;
        }
        /// <summary>
        /// Draws one or two icons onto a blank 39x16 bitmap. With two images, the left one is
        /// scaled into (5,0,16,15) and the right one is drawn unscaled at x = 23 (5+16+2). With one
        /// image, it is scaled into (21,0,16,16), the right-hand slot, and the left slot stays
        /// empty.
        /// </summary>
        public static Image CreateIconImage(Image leftImage, Image rightImage = null)
        {
            Rectangle rectLeft = new Rectangle(mImageDrawInfo.iMarginLeft, 0, 16, 15);
            Rectangle rectRight = new Rectangle(mImageDrawInfo.iMarginLeft + mImageDrawInfo.iImageWidth  , 0, 16, 16);
            //创建图片
            Bitmap img = new Bitmap(mImageDrawInfo.iWidth, mImageDrawInfo.iHeight);
            Graphics g = Graphics.FromImage(img);

            if (rightImage != null)
            {
                g.DrawImage(leftImage, rectLeft);
                g.DrawImage(rightImage,new Point(mImageDrawInfo.iMarginLeft + mImageDrawInfo.iImageWidth + mImageDrawInfo.iMarginBoth, 0));
                return img;
            }
            else
            {
                g.DrawImage(leftImage, rectRight);
                return img;
            }
        }
        //按钮图片信息结束  -*==*----*==*-
        public enum NodeType
        {
            /// <summary>
            /// No constructor here sets NODETYPE_GROUP, and neither initStatus nor the comparer has
            /// a case for it.
            /// </summary>
            NODETYPE_SESSION = 0,
            NODETYPE_DEVICE = 1,
            NODETYPE_CHANNEL = 2,
            NODETYPE_GROUP = 3,
            PuFolder = 4,   //设备父文件夹
        }
        /// <summary>
        /// Session node. initStatus(true) runs while the show flag is still false, giving index 4.
        /// SetBShowOnMap then applies the saved show-all setting, which only sticks if the owner
        /// callback returns SUCCESS, and redraws the icon.
        /// </summary>
        public MapReviewTreeType(CuSession cuSession,DeleOnGpsShownFlagChange onGpsShownFlagChanged)
        {
            m_iNodeType = NodeType.NODETYPE_SESSION;
            m_Node_ZFY_Info = new Node_ZFY_Info();
            m_onGpsShownFlagChanged = onGpsShownFlagChanged;
            //session 需要初始化其他显示地图
            initStatus(true);
            bool bShowGpsShow = MapReviewConfig.CheckShowAll();
            SetBShowOnMap(bShowGpsShow);
            Text = cuSession.DefaultSessionName;
        }

        /// <summary>
        /// Device node. The manager is created first because UpdatePuInfo may call OnTryCloseDialog
        /// on it; nothing sets it earlier, so the null check always passes here. The ZFY text holds
        /// a placeholder until a result arrives.
        /// </summary>
        public MapReviewTreeType(CuSession.Pu pu,DeleOnGpsShownFlagChange onGpsShownFlagChanged,DeleOnGpsGetZFYInfo onGpsGetZFYInfo)
        {
            if(m_GPSDialogStatusMgr == null)
            {
                m_GPSDialogStatusMgr = new GPSDialogStatusMgr( OnReOpenDialog);
            }
            m_iNodeType = NodeType.NODETYPE_DEVICE;
            m_Node_ZFY_Info = new Node_ZFY_Info();
            m_Node_ZFY_Info.strZfyInfo = "Trying to fetch information of law enforcement instrument";
            m_onGpsShownFlagChanged = onGpsShownFlagChanged;
            m_onGpsGetZFYInfo = onGpsGetZFYInfo;
            UpdatePuInfo(pu);
        }

        /// <summary>
        /// Timer retry target. It replays the last value the parent passed to ParamsSetShowOnMap,
        /// with enforcement, so the owner is asked again even if the flag already matches. It does
        /// nothing while the device is offline.
        /// </summary>
        void OnReOpenDialog()
        {
            ParamsSetShowOnMap(m_parentSaysShowOnMap);
        }
        /// <summary>
        /// Refreshes a device node from pu. The first initStatus still uses the old show flag; the
        /// BOnline setter at the end redraws with the new values.
        /// </summary>
        public void UpdatePuInfo(CuSession.Pu pu)
        {          
            initStatus(pu.onlineStatus);


            // An offline device is marked as already having a result, so the BOnline setter below
            // starts no query; an online one is marked pending.
            m_Node_ZFY_Info.BGetZfyHasResult = !pu.onlineStatus;
            Name = pu.id;
            // An id containing '_' gets the Text "{pu.Name}[|]({second part})"; for example,
            // "A_B_C" becomes "{pu.Name}[|](B)". Without '_', the raw id is used. Text is only
            // reassigned when it differs.
            string[] stTemp = pu.id.Split('_');

            if (stTemp.Length < 2)
            {
                //id没有包含连接类型
                Text = pu.id;
            }
            if ((stTemp.Length > 1)&&
                (Text != $"{pu.Name}[|]({stTemp[1]})"))
            {
                Text = $"{pu.Name}[|]({stTemp[1]})";
            }
            // Plain assignment: it bypasses SetBShowOnMap, so no callback, config write or dialog
            // state change happens.
            BShowOnMap = pu.m_bShowGps;
            BOnline = pu.onlineStatus;
            // Going offline clears the manager's wish to open and removes it from the reopen
            // queue.
            if(bOnline == false)
            {
                m_GPSDialogStatusMgr.OnTryCloseDialog();
            }
        }
        //HVS启动之后可能改变显示
        private bool m_parentSaysShowOnMap;
        /// <summary>
        /// Ignored while offline. The device is shown if its id is saved in the config or the
        /// parent asks for it. The parent's value is kept for later timer retries through
        /// OnReOpenDialog.
        /// </summary>
        public void ParamsSetShowOnMap(bool parentSaysShownOnMap)
        {
            if(this.bOnline == true)
            {
                m_parentSaysShowOnMap = parentSaysShownOnMap;
                bool bExistPercentShowInConfig = MapReviewConfig.CheckPuIdExist(Name);
                SetBShowOnMap(bExistPercentShowInConfig || m_parentSaysShowOnMap, true);
            }
        }

        /// <summary>
        /// Writes the field bOnline rather than the BOnline property, skipping the setter. That
        /// setter reads m_Node_ZFY_Info, which channel nodes never create.
        /// </summary>
        public void UpdateChannelInfo(CuSession.Channel channel)
        {
            initStatus(channel.onlineStatus);
            ChannelNo = channel.channelNo;
            Name = channel.channelNo.ToString();
            Text = channel.channelName;
            bOnline = channel.onlineStatus;
        }

        public MapReviewTreeType(CuSession.Channel channel)
        {
            m_iNodeType = NodeType.NODETYPE_CHANNEL;
            UpdateChannelInfo(channel);
            m_iMediaDir =0;
        }
        /// <summary>
        /// Picks the icon from node type and state. Devices use both the argument and the show flag
        /// (1, 2, 5 or 6). Sessions use only the show flag (0 or 4). Channels and folders use only
        /// the argument. Other types keep their current index.
        /// </summary>
        public void initStatus(bool bOnline)
        {
            switch(m_iNodeType)
            {
                case NodeType.NODETYPE_DEVICE:
                    // Example: an offline device with GPS hidden gives 5 + 1 = 6.
                    ImageIndex = SelectedImageIndex = ((bOnline ? DEVICE_NODE_IMAGEINDEX : DEVICE_NODE_OFFLINE_IMAGEINDEX) +(BShowOnMap? 0:1));
                    break;
                case NodeType.NODETYPE_SESSION:
                    ImageIndex = SelectedImageIndex = (BShowOnMap? SESSION_NODE_IMAGEINDEX: SESSION_NODE_OFFLINE_IMAGEINDEX);
                    break;
                case NodeType.NODETYPE_CHANNEL:
                    ImageIndex = SelectedImageIndex = (bOnline? CHANNEL_NODE_IMAGEINDEX: CHANNEL_NODE_OFFLINE_IMAGEINDEX);
                    break;
                case NodeType.PuFolder:
                    ImageIndex = SelectedImageIndex = (bOnline ? PU_FOLDER_CHECK_IMAGE_IDX : PU_FOLDER_NOCHECK_IMAGE_IDX);
                    break;
            }
        }

        private bool bOnline;
        /// <summary>
        /// The setter starts a ZFY query when no result is recorded yet and the GPS is shown, then
        /// redraws the icon. It dereferences m_Node_ZFY_Info, so it suits session and device nodes.
        /// </summary>
        public bool BOnline
        {
            get { return this.bOnline; }
            set
            {
                this.bOnline = value;
                if((false == m_Node_ZFY_Info.BGetZfyHasResult) && (m_bShowOnMap))
                {
                    CheckDoGetZfyInfo();
                }
                initStatus(bOnline);
            }
        }

        // 绑定和处理通道节点
        private int m_iChannelNo;
        /// <summary>
        /// Gives -1 for every node that is not a channel, both when read and when stored.
        /// </summary>
        public int ChannelNo
        {
            get { return (m_iNodeType == NodeType.NODETYPE_CHANNEL) ? m_iChannelNo : (int)-1; }
            set
            {
                if (m_iNodeType == NodeType.NODETYPE_CHANNEL)
                {
                    m_iChannelNo = value;
                }
                else
                {
                    m_iChannelNo = -1;
                }
            }
        }

        // 绑定和处理媒体类型节点
        private int m_iMediaDir;    // 媒体类型  0-回放 1-下载
        /// <summary>
        /// Channel nodes start at 0; nothing in this class reads it.
        /// </summary>
        public int MediaDir
        {
            get { return m_iMediaDir; }
            set { m_iMediaDir = value; }
        }

        public NodeType MapReviewNodeType
        {
            get { return m_iNodeType; }
        }

        NodeType m_iNodeType;

        bool m_bShowOnMap;      // 分组和设备节点检查
        /// <summary>
        /// Plain setter: no callback, config write or icon refresh. SetBShowOnMap is the path that
        /// does those.
        /// </summary>
        public bool BShowOnMap
        {
            get { return this.m_bShowOnMap; }
            set
            {
                m_bShowOnMap = value;
            }
        }

        public bool BPuNode()
        {
            return this.m_iNodeType == NodeType.NODETYPE_DEVICE;
        }

        public bool BSessionNode()
        {
            return this.m_iNodeType == NodeType.NODETYPE_SESSION;
        }
        public bool BChannelNode()
        {
            return this.m_iNodeType == NodeType.NODETYPE_CHANNEL;
        }
        public bool BPuFolderNode()
        {
            return this.m_iNodeType == NodeType.PuFolder;
        }
        /// <summary>
        /// Toggles the flag through SetBShowOnMap and returns the resulting flag. The flag stays as
        /// it was if the gate blocks the change or the callback fails or is missing. A successful
        /// show also starts a ZFY query.
        /// </summary>
        public bool GPSClick()
        {
            //删除点击参数，取反
            SetBShowOnMap(!m_bShowOnMap);
            if (m_bShowOnMap)
            {
                CheckDoGetZfyInfo();
            }

            return m_bShowOnMap;
        }

        /// <summary>
        /// Brings a child into line with a parent's show-all check. Because GPSClick toggles, it is
        /// only called on a mismatch: online children follow bShowAll, and offline children are
        /// only ever turned off.
        /// </summary>
        public void OnParentCheckChange(bool bShowAll)
        {
            //转为GPS版瘫痪状态
            if (bOnline == true)
            {
                if (bShowAll != BShowOnMap)
                {
                    GPSClick();
                }
            }
            else//离线lock
            {
                // Offline nodes always pass SetBShowOnMap's gate, so the dialog state cannot block
                // this hide.
                if (BShowOnMap == true)
                {
                    GPSClick();
                }
            }
            return;
        }
        /// <summary>
        /// Folder toggle. It flips the flag directly, with no gate, no revert and no icon refresh,
        /// and ignores the callback's result.
        /// </summary>
        public void SetPuFolderCheck()
        {
            m_bShowOnMap = !m_bShowOnMap;
            if(m_onGpsShownFlagChanged != null)
            {
                m_onGpsShownFlagChanged.Invoke(this);
            }
        }
        /// <summary>
        /// Central show/hide path. The gate passes for nodes without a manager, for offline nodes,
        /// or when ShouldIDoTheOption says the manager still needs the change. The flag is set
        /// before the owner is called, so the callback sees the new value.
        /// </summary>
        void SetBShowOnMap(bool bShowPuGpsOnMap,bool bEnforce = false)
        {
            if (m_GPSDialogStatusMgr == null || m_GPSDialogStatusMgr.ShouldIDoTheOption(bShowPuGpsOnMap) || this.bOnline == false)
            {
                // bEnforce reruns the callback even when the flag already matches, as the timer
                // retries require.
                if ((m_bShowOnMap != bShowPuGpsOnMap) || (bEnforce))
                {
                    m_bShowOnMap = bShowPuGpsOnMap;
                    MapOperateResult mapOperateResult = MapOperateResult.UN_INIT;
                    if (m_onGpsShownFlagChanged != null)
                    {
                        mapOperateResult = m_onGpsShownFlagChanged.Invoke(this);

                        // Example: a hidden online device is asked to show and the callback
                        // returns FAIL. The flag goes back to false and OnTryOpenDialog sets
                        // OPENING plus the wish to open. OnOpenGPSHasResult(false) then sets
                        // OPEN_FAIL and queues the manager for the 60-second retry.
                        if (mapOperateResult == MapOperateResult.FAIL)
                        {
                            m_bShowOnMap = !bShowPuGpsOnMap; //打开失败，不改表状态，继续下一次尝试
                            if (m_GPSDialogStatusMgr != null)
                            {
                                if (bShowPuGpsOnMap)
                                {
                                    m_GPSDialogStatusMgr.OnTryOpenDialog(this.bOnline);
                                }
                                m_GPSDialogStatusMgr.OnOpenGPSHasResult(false);
                            }
                        }
                        else
                        {
                            // On SUCCESS or UN_INIT the manager records the request. A show moves
                            // it to OPENING (online only); a hide moves it to CLOSED and out of
                            // the queue.
                            if (m_GPSDialogStatusMgr != null)
                            {
                                if (m_bShowOnMap)
                                {
                                    m_GPSDialogStatusMgr.OnTryOpenDialog(this.bOnline);
                                }
                                else
                                {
                                    m_GPSDialogStatusMgr.OnTryCloseDialog();
                                }
                            }
                        }
                    }
                    // Only SUCCESS is saved: device ids are added to or removed from the config
                    // list, and sessions update the show-all setting.
                    if(mapOperateResult == MapOperateResult.SUCCESS)
                    {
                        if (m_bShowOnMap == bShowPuGpsOnMap)
                        {
                            if (m_iNodeType == NodeType.NODETYPE_DEVICE)
                            {
                                if (m_bShowOnMap) MapReviewConfig.AddPuIdForGpsShow(Name);
                                else MapReviewConfig.RemovePuIdForGpsShow(Name);
                            }

                            if (NodeType.NODETYPE_SESSION == m_iNodeType)
                            {
                                MapReviewConfig.ChangeShowAll(m_bShowOnMap);
                            }
                        }
                    }
                    // UN_INIT means there is no callback or it returned UN_INIT, so the flag
                    // reverts. Without a callback, this method never changes the flag.
                    if(mapOperateResult == MapOperateResult.UN_INIT)
                    {
                        m_bShowOnMap = !bShowPuGpsOnMap;
                    }
                }
            }
            // Runs even when the gate or the equality check skipped everything, so the icon
            // follows the final state.
            initStatus(bOnline);
        }
        public delegate bool DelegateBeforeShownDoGetZfyInfo(string szPuId);
        /// <summary>
        /// Shared by all nodes. RegGetZfyInfoImplementation keeps only the first delegate
        /// registered; later ones are ignored.
        /// </summary>
        static DelegateBeforeShownDoGetZfyInfo m_delegateBeforeShownDoGetZfyInfo;

        Node_ZFY_Info m_Node_ZFY_Info ;
        public static void RegGetZfyInfoImplementation(DelegateBeforeShownDoGetZfyInfo delegateBeforeShownDoGetZfyInfo)
        {
            if(m_delegateBeforeShownDoGetZfyInfo == null)
            {
                m_delegateBeforeShownDoGetZfyInfo = delegateBeforeShownDoGetZfyInfo;
            }
        }
        /// <summary>
        /// Records a ZFY query result and returns early for nodes without m_Node_ZFY_Info. On
        /// success, the fields are joined into one string with &lt;br/&gt; breaks and localized
        /// labels; on failure, the text becomes empty. In both cases, the per-node callback is then
        /// invoked.
        /// </summary>
        public void OnGetZfyInfo(bool bRc,GARNEMEX_PUCFG_ZFYInfo stZFYInfo = default(GARNEMEX_PUCFG_ZFYInfo))
        {
            if(m_Node_ZFY_Info == null)
            {
                return;
            }
            m_Node_ZFY_Info.BGetZfyHasResult = true;
            m_Node_ZFY_Info.BGetZfyResult = bRc;
            if (bRc == true)
            {
                m_Node_ZFY_Info.zfyInfo = stZFYInfo;
                m_Node_ZFY_Info.strZfyInfo = $"<br/>{strUserName}{m_Node_ZFY_Info.zfyInfo.szUserName} <br/> {strUnitName}{ m_Node_ZFY_Info.zfyInfo.szUnitName} <br/> {strPostName}{m_Node_ZFY_Info.zfyInfo.szPostName} <br/> {strSerialName}{m_Node_ZFY_Info.zfyInfo.szSerial}";
            }
            else
            {
                m_Node_ZFY_Info.strZfyInfo = "";
            }
            if (m_onGpsGetZFYInfo != null)
            {
                m_onGpsGetZFYInfo.Invoke(this);
            }
        }
        
        public void TryGetZfyInfo()
        {
            CheckDoGetZfyInfo();
        }
        /// <summary>
        /// Starts a query only when the device is online and a delegate is registered. A false
        /// return, a missing delegate or an offline device is recorded at once as a failed result.
        /// A true return leaves BGetZfyHasResult unchanged, so the result must arrive through
        /// OnGetZfyInfo.
        /// </summary>
        void CheckDoGetZfyInfo()
        {
            //需要检查设备在线状态
            if (bOnline)
            {
                if(m_delegateBeforeShownDoGetZfyInfo != null)
                {
                    if(m_delegateBeforeShownDoGetZfyInfo.Invoke(this.Name) == false)
                    {
                        //查询的不是这个
                        OnGetZfyInfo(false);
                        return;
                    }
                }
                else
                {
                    OnGetZfyInfo(false);
                    return;
                }
            }
            else
            {
                OnGetZfyInfo(false);
            }
        }
        /// <summary>
        /// Each label is looked up on first use and cached for the rest of the process, so later
        /// language changes do not reach these strings.
        /// </summary>
        static string _strUserName;
        static string strUserName
        {
            get {
                if(_strUserName == null)
                {
                    _strUserName = MultiLanguage.ConvertString("PuConf_PoliceInfo", "label5.Ct");//姓名
                }
                return _strUserName;
            }
        }
        static string _strUnitName;
        static string strUnitName
        {
            get {
                if (_strUnitName == null)
                {
                    _strUnitName = MultiLanguage.ConvertString("PuConf_PoliceInfo", "label8.Ct");//单位名
                }
                return _strUnitName;
            }
        }
        static string _strPostName;
        static string strPostName
        {
            get
            {
                if (_strPostName == null)
                {
                    _strPostName = MultiLanguage.ConvertString("PuConf_PoliceInfo", "label12.Ct");//职务
                }
                return _strPostName;
            }
        }
        static string _strSerialName;
        static string strSerialName
        {
            get
            {
                if (_strSerialName == null)
                {
                    _strSerialName = MultiLanguage.ConvertString("PuConf_PoliceInfo", "label3.Ct");//警号
                }
                return _strSerialName;
            }
        }
        //执法仪信息拿到结果
        public class Node_ZFY_Info
        {
            /// <summary>
            /// Set once any result, success or failure, is known; the BOnline setter only queries
            /// while this is false.
            /// </summary>
            public bool BGetZfyHasResult;
            public bool BGetZfyResult;
            public string strZfyInfo
            {
                get { return _strZfyInfo; }
                set { _strZfyInfo = value; }
            }
            string _strZfyInfo;
            public GARNEMEX_PUCFG_ZFYInfo zfyInfo { get; set; }
        }
        /// <summary>
        /// Returns the stored object itself, so callers see later updates. It is null for folder
        /// and channel nodes.
        /// </summary>
        public Node_ZFY_Info GetZFYNodeInfo()
        {
            return m_Node_ZFY_Info;
        }

        /// <summary>
        /// Applies the saved per-device setting once the map is ready. There is no enforcement, so
        /// nothing happens if the flag already matches.
        /// </summary>
        internal void OnMapInitSuccess()
        {
            bool bExistPercentShowInConfig = MapReviewConfig.CheckPuIdExist(Name);
            SetBShowOnMap(bExistPercentShowInConfig);
        }

        /// <summary>
        /// Hit test for the GPS flag. The range starts iWidth (39) pixels left of stRect.X and is
        /// 16 wide. Example: stRect.X = 100 gives 61 to 77, so 70 hits, while 61 and 77 miss
        /// because both ends are strict. It needs GetImageList to have run first.
        /// </summary>
        static internal bool CheckInGpsFlagRect(int marginLeft, Rectangle stRect)
        {
            int gpsLeft = stRect.X - mImageDrawInfo.iWidth;
            int gpsRight = gpsLeft + 16;
            
            if (marginLeft > gpsLeft && marginLeft < gpsRight)
            {
                
                return true;
            }
            return false;
        }

        public GPSDataRecord GpsDataRecord {  get { return mGPSDataRecord; } }

        /// <summary>
        /// Latest GPS point for this node. It is created on the first OnGetGPSData and overwritten
        /// by each later call; BGPSDataHasVaildData reports whether one has arrived.
        /// </summary>
        GPSDataRecord mGPSDataRecord;

        public class GPSDataRecord
        {
            public BVMapAdapter.BVMAP_PointParam param;
            public GARNEMEX_PUCFG_GPSData data;
        }

        internal void OnGetGPSData(BVMapAdapter.BVMAP_PointParam param, GARNEMEX_PUCFG_GPSData data)
        {
            if(mGPSDataRecord == null)
            {
                mGPSDataRecord = new GPSDataRecord();
            }
            mGPSDataRecord.data = data;
            mGPSDataRecord.param = param;
        }

        internal bool BGPSDataHasVaildData()
        {
            return mGPSDataRecord != null;
        }

        //gps窗口重新打开计时器管理器  -*==*----*==*-
        public class GPSDialogStatusMgr
        {
            //重开计时器管理器
            static GPSDialogReOpenTimerMgr mGPSDialogReOpenTimerMgr = new GPSDialogReOpenTimerMgr();
            #region 重打开计时器管理器
            /// <summary>
            /// One queue of managers whose dialog failed or needs reopening, plus a Windows Forms
            /// timer that retries them every 60 seconds. It lives in a static field, so the timer
            /// starts when GPSDialogStatusMgr is first used.
            /// </summary>
            public class GPSDialogReOpenTimerMgr
            {
                const int TIMER_INTERVAL = 60000; //轮询重打开时关闭的窗口的间隔为60s
                System.Windows.Forms.Timer timer; //Timer控件

                /// <summary>
                /// Runs from the constructor. The null check stops a second call from adding
                /// another Tick handler.
                /// </summary>
                private void initTimer()
                {
                    if (timer == null)
                    {
                        timer = new System.Windows.Forms.Timer();  // 初始化Timer控件timer
                        timer.Tick += new System.EventHandler(this.Timer_Tick);
                        timer.Interval = TIMER_INTERVAL;
                        timer.Start();   // 启动Timer
                    }
                }

                List<GPSDialogStatusMgr> mlistStatusMgr = new List<GPSDialogStatusMgr>();
                /// <summary>
                /// Scratch list reused by every tick to hold the managers to retry.
                /// </summary>
                List<GPSDialogStatusMgr> mlistStatusMgrTmp = new List<GPSDialogStatusMgr>();
                object loker = new object();

                public GPSDialogReOpenTimerMgr()
                {
                    initTimer();
                }
                /// <summary>
                /// 重新执行
                /// </summary>
                public void doReOpenImmediately()
                {
                    // Runs one tick now with the timer paused; restarting the timer begins a fresh
                    // 60-second wait.
                    StopTimerDoThenStartTimer(() =>
                    {
                        Timer_Tick(timer, null);
                        return 0;
                    });
                }
                /// <summary>
                /// Pauses the timer around handle so no tick interleaves. There is no finally, so
                /// if handle throws, the timer stays stopped.
                /// </summary>
                public void StopTimerDoThenStartTimer(Func<int> handle)
                {
                    timer.Stop();
                    handle();
                    timer.Start();
                }

                /// <summary>
                /// Collects the managers to retry under the lock, then calls them after releasing
                /// it. Retries can push or remove managers, which changes mlistStatusMgr, so they
                /// cannot run inside the foreach over that list.
                /// </summary>
                private void Timer_Tick(object sender, EventArgs e)
                {
                    mlistStatusMgrTmp.Clear();
                    lock (loker)
                    {
                        foreach (GPSDialogStatusMgr statusMgr in mlistStatusMgr)
                        {
                            if (statusMgr.ShouldReOpenDialog())
                            {
                                mlistStatusMgrTmp.Add(statusMgr);
                            }
                        }
                    }

                    foreach (GPSDialogStatusMgr statusMgr in mlistStatusMgrTmp)
                    {
                        statusMgr.OnTimerReOpenDialog();
                    }
                }
                /// <summary>
                /// Adds each manager at most once; one already queued is left alone.
                /// </summary>
                public void PushElement(GPSDialogStatusMgr ele)
                {
                    lock (loker)
                    {
                        if (false == mlistStatusMgr.Contains(ele))
                        {
                            mlistStatusMgr.Add(ele);
                        }
                    }
                }
                public void RemoveElement(GPSDialogStatusMgr ele)
                {
                    lock (loker)
                    {
                        if (mlistStatusMgr.Contains(ele))
                        {
                            mlistStatusMgr.Remove(ele);
                        }
                    }
                }
                public void Clear()
                {
                    lock (loker)
                    {
                        mlistStatusMgr.Clear();
                    }
                }
            }
            #endregion
            /// <summary>
            /// The handler receives the new status and the manager's tag, which the node's
            /// OnGpsDailogStatusChange setter fills with the node itself.
            /// </summary>
            public delegate void DeleOnOpenGPSDialogStatusChange(GPSDialogStatus type, object tag);
            /// <summary>
            /// CLOSED becomes OPENING on an online open attempt. OPENING becomes OPEN_SUCCESS or
            /// OPEN_FAIL through OnOpenGPSHasResult. ReOpen sets NEED_REOPEN, and OnTryCloseDialog
            /// returns to CLOSED.
            /// </summary>
            public enum GPSDialogStatus
            {
                GPS_STATUS_CLOSED = 0,
                GPS_STATUS_OPENING = 1,
                GPS_STATUS_OPEN_FAIL = 2,
                GPS_STATUS_NEED_REOPEN = 3,
                GPS_STATUS_OPEN_SUCCESS = 4,
            }
            GPSDialogStatus _m_eGpsDialogStatus;
            /// <summary>
            /// Fires OnOpenGPSDialogStatus only on an actual change, so setting the same status
            /// twice notifies once.
            /// </summary>
            public GPSDialogStatus m_eGpsDialogStatus
            {
                get { return _m_eGpsDialogStatus; }
                set
                {
                    if (_m_eGpsDialogStatus != value)
                    {
                        _m_eGpsDialogStatus = value;
                        if (OnOpenGPSDialogStatus != null)
                        {
                            OnOpenGPSDialogStatus(_m_eGpsDialogStatus, tag);
                        }
                    }
                }
            }
            public delegate void DeleOnTimerReOpenDialog();
            DeleOnTimerReOpenDialog m_DeleOnTimerReOpenDialog;
            public DeleOnOpenGPSDialogStatusChange OnOpenGPSDialogStatus;

            public object tag;
            /// <summary>
            /// Setting CLOSED here matches the default value, so no event fires, and no handler is
            /// attached yet anyway.
            /// </summary>
            public GPSDialogStatusMgr(DeleOnTimerReOpenDialog OnTimerReOpenDialog)
            {
                m_DeleOnTimerReOpenDialog = OnTimerReOpenDialog;
                this.m_eGpsDialogStatus = GPSDialogStatus.GPS_STATUS_CLOSED;
                m_shouldOpenDialog = false;
            }

            /// <summary>
            /// Rechecked here because the manager may have been closed or opened between the tick's
            /// check and this call.
            /// </summary>
            private void OnTimerReOpenDialog()
            {
                //判断一下，打开的时候再清空
                if (m_DeleOnTimerReOpenDialog != null && ShouldReOpenDialog())
                {
                    m_DeleOnTimerReOpenDialog();
                }
            }
            /// <summary>
            /// True from an open attempt until OnTryCloseDialog. While it is false, results are
            /// ignored and no retry happens.
            /// </summary>
            private bool m_shouldOpenDialog { get; set; }
            /// <summary>
            /// Accepts a result only while an open is wanted and in progress (OPENING), so a late
            /// result after a close, or a second result, is dropped. Success leaves the retry
            /// queue; failure joins it.
            /// </summary>
            public void OnOpenGPSHasResult(bool bResult, int rcCode = 0)
            {

                if (m_shouldOpenDialog == false)
                {
                    return;
                }
                if (this.m_eGpsDialogStatus != GPSDialogStatus.GPS_STATUS_OPENING)
                {
                    return; ;
                }

                if (bResult == true)
                {
                    this.m_eGpsDialogStatus = GPSDialogStatus.GPS_STATUS_OPEN_SUCCESS;
                    //成功打开，从重打开队列移除
                    mGPSDialogReOpenTimerMgr.RemoveElement(this);
                    Console.WriteLine($"打开GPS通道成功，从重打开队列移除");
                }
                else
                {
                    this.m_eGpsDialogStatus = GPSDialogStatus.GPS_STATUS_OPEN_FAIL;
                    //加入重打开队列
                    mGPSDialogReOpenTimerMgr.PushElement(this);
                    Console.WriteLine($"打开GPS通道失败，添加到重打开队列");
                }
            }

            /// <summary>
            /// Queues the manager and retries once immediately with the timer paused. A repeat call
            /// while already in NEED_REOPEN does nothing. The immediate retry only acts if an open
            /// is still wanted.
            /// </summary>
            public void ReOpen()
            {
                if(m_eGpsDialogStatus != GPSDialogStatus.GPS_STATUS_NEED_REOPEN)
                {
                    this.m_eGpsDialogStatus = GPSDialogStatus.GPS_STATUS_NEED_REOPEN;    //加入重打开队列
                    System.Console.WriteLine($"GPS被意外关闭，要重新打开");
                    mGPSDialogReOpenTimerMgr.PushElement(this);
                    mGPSDialogReOpenTimerMgr.StopTimerDoThenStartTimer(() => {
                        OnTimerReOpenDialog();
                        return 0;
                    });
                }
            }
            /// <summary>
            /// Offline devices record only the wish to open and the status stays as it was. A later
            /// OnOpenGPSHasResult is therefore ignored until an online attempt sets OPENING.
            /// </summary>
            public void OnTryOpenDialog(bool bOnline = true)
            {
                if(bOnline == true && this.m_eGpsDialogStatus != GPSDialogStatus.GPS_STATUS_OPENING)
                {
                    this.m_eGpsDialogStatus = GPSDialogStatus.GPS_STATUS_OPENING;
                }
                if(m_shouldOpenDialog == false)
                {
                    m_shouldOpenDialog = true;
                }
            }
            /// <summary>
            /// The status resets only if an open was wanted, but the manager always leaves the
            /// retry queue.
            /// </summary>
            public void OnTryCloseDialog()
            {
                if (m_shouldOpenDialog == true)
                {
                    m_shouldOpenDialog = false;
                    this.m_eGpsDialogStatus = GPSDialogStatus.GPS_STATUS_CLOSED;
                }
                //从重开队列移除
                mGPSDialogReOpenTimerMgr.RemoveElement(this);
            }
            //判断这个GPS窗口需不需要重新打开
            public bool ShouldReOpenDialog()
            {
                // Needs both the wish to open and a failed or lost dialog; OPENING and
                // OPEN_SUCCESS never qualify.
                return ( m_shouldOpenDialog == true) &&
                    ((m_eGpsDialogStatus == GPSDialogStatus.GPS_STATUS_OPEN_FAIL) ||
                    (m_eGpsDialogStatus == GPSDialogStatus.GPS_STATUS_NEED_REOPEN));
            }

            /// <summary>
            /// 主动刷新窗口的打开状态
            /// </summary>
            public static void FreshStatus()
            {
                mGPSDialogReOpenTimerMgr.doReOpenImmediately();
            }



            /// <summary>
            /// Empties the queue for every node; the timer keeps running and simply finds nothing
            /// to retry.
            /// </summary>
            internal static void Clear()
            {
                mGPSDialogReOpenTimerMgr.Clear();
            }

            /// <summary>
            /// Gate for SetBShowOnMap. An open passes unless the status is already OPENING or
            /// OPEN_SUCCESS; a close passes unless it is already CLOSED. Example: OPEN_FAIL passes
            /// both, so a retry or a hide can proceed.
            /// </summary>
            public bool ShouldIDoTheOption(bool bOpen)
            {
                bool bRc = false;
                if (bOpen == true)
                {
                    bRc = ((m_eGpsDialogStatus != GPSDialogStatus.GPS_STATUS_OPEN_SUCCESS) &&
                                (m_eGpsDialogStatus != GPSDialogStatus.GPS_STATUS_OPENING)) ;
                }
                else
                {
                    bRc = (m_eGpsDialogStatus != GPSDialogStatus.GPS_STATUS_CLOSED);
                }
                return bRc;
            }
        }

    }
}
