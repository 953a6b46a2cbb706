/*
 * Shows a tree for the current session: a session root, the decoder devices under it, and under
 * each device its decoder channels and then its display channels. The public on* methods take
 * device data from outside. They build or fill nodes, and pass settings on to the start-info pages
 * in globalPage. A node click clears the main panel and records the device node as
 * m_CurrentDecoderNode. For an online node it then sends a BVSDKAdapter request.
 * onGetDecoderDeviceInfo only acts when its device matches that recorded node, and it goes on to
 * request the device options. DecoderNodeSort sets the display order for the tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CDecoderManage;

namespace ElleVo.DecoderManager
{
    /// <summary>
    /// 解码器左侧配置选项状态栏
    /// </summary>
    public partial class DecoderManagerLeftSetting : UserControl
    {
        #region 解码器设备、解码器通道、显示通道节点类
        /// <summary>
        /// 客户端会话树结构节点
        /// </summary>
        public class TreeNodeDecoder : TreeNode
        {
            /// <summary>
            /// The node type is stored as an int cast from this enum, so every comparison in this
            /// file casts the enum member back to int.
            /// </summary>
            public enum DecoderTreeNodeType
            {
                /// <summary>
                /// 会话根节点
                /// </summary>
                TREENODE_SESSION,

                //设备一级节点
                TREENODE_DECODER_DEVICE,

                //解码通道二级节点
                TREENODE_DECODER_CHANNEL,

                //显示通道二级节点
                TREENODE_DISPLAY_CHANNEL,
            }

            /// <summary>
            /// The default 0 is the int value of TREENODE_SESSION; the constructor overwrites it
            /// with the type it is given.
            /// </summary>
            private int m_iNodeType = 0;
            /// <summary>
            /// The code here sets 1 for online and 0 for offline; DecoderNodeSort puts the higher
            /// value first.
            /// </summary>
            private int m_iOnlineStatus;
            private string m_id;
            /// <summary>
            /// Stays -1 for session and device nodes; only channel nodes get an index of 0 or more.
            /// </summary>
            private int m_iChannelIndex = 0;

            public int NodeType { get { return m_iNodeType; } set { m_iNodeType = value; } }
            //节点是否在线
            public int OnlineStatus { get { return m_iOnlineStatus; } set { m_iOnlineStatus = value; } }
            //设备或者会话ID
            public string nodeID { get { return m_id; } set { m_id = value; } }

            public int ChannelIndex { get { return m_iChannelIndex; } set { m_iChannelIndex = value; } }

            /// <summary>
            /// The image starts at index 0, the session-online image; callers then pick the real
            /// image for the node type.
            /// </summary>
            public TreeNodeDecoder(int iType)
            {
                NodeType = iType;
                SelectedImageIndex = ImageIndex = 0;
                ChannelIndex = -1;
            }

        }
        #endregion

        #region 变量定义
        //全局参数
        private ManagerGlobalParam m_globalParam;

        //当前节点
        private TreeNodeDecoder m_CurrentDecoderNode = null;

        //会话在线
        private const int IMAGE_INDEX_SESSION_ONLINE = 0;
        //会话离线
        private const int IMAGE_INDEX_SESSION_OFFLINE = 1;
        /// <summary>
        /// These indices must match the order of images in imageListDecoderDevice; each offline
        /// image sits right after its online one.
        /// </summary>
        private const int IMAGE_INDEX_DECODER_DEVICE_ONLINE = 2;
        private const int IMAGE_INDEX_DECODER_DEVICE_OFFLINE = 3;
        private const int IMAGE_INDEX_DECODER_CHANNEL_ONLINE = 4;
        private const int IMAGE_INDEX_DECODER_CHANNEL_OFFLINE = 5;
        private const int IMAGE_INDEX_DISPLAY_CHANNEL_ONLINE = 6;
        private const int IMAGE_INDEX_DISPLAY_CHANNEL_OFFLINE = 7;
        #endregion

        #region 构造、析构函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public DecoderManagerLeftSetting(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;

            // This must run before the next two statements, because it creates treeViewDecoder and
            // m_searchTree.
            InitializeComponent();

            //节点查找功能
            m_searchTree.SetTree(treeViewDecoder, false);

            //自定义设备名称排序
            treeViewDecoder.TreeViewNodeSorter = new DecoderNodeSort();
        }
        #endregion

        #region 更新树结构列表
        /// <summary>
        /// Rebuilds the root only when the tree is empty or the root text differs from the session
        /// alias. If the alias is unchanged, the call does nothing and the device nodes stay.
        /// </summary>
        public void createSessionNode()
        {
            // With no default session the tree is left as it is.
            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                if (treeViewDecoder.Nodes.Count == 0
                    || treeViewDecoder.Nodes[0].Text != m_globalParam.garnemexSession.DefaultSession.Alias)
                {
                    TreeNodeDecoder treeClientSession = new TreeNodeDecoder((int)TreeNodeDecoder.DecoderTreeNodeType.TREENODE_SESSION);
                    treeClientSession.Text = m_globalParam.garnemexSession.DefaultSession.Alias;
                    treeClientSession.SelectedImageIndex = treeClientSession.ImageIndex = 0;
                    // Clearing here also drops every device and channel node under the old root.
                    treeViewDecoder.Nodes.Clear();
                    treeViewDecoder.Nodes.Add(treeClientSession);
                }
            }
        }

        /// <summary>
        /// Treats the first top-level node as the session root; the cast relies on every node added
        /// here being a TreeNodeDecoder.
        /// </summary>
        private TreeNodeDecoder getSessionNode()
        {
            if (treeViewDecoder.Nodes.Count == 0)
                return null;

            return (TreeNodeDecoder)treeViewDecoder.Nodes[0];
        }

        /// <summary>
        /// Searches the devices under the session root by ID, ignoring letter case. The root must
        /// exist, because Nodes[0] is read directly.
        /// </summary>
        private TreeNodeDecoder getDecoderNode(CDecoderDevice decoderDevice)
        {
            foreach (TreeNodeDecoder node in treeViewDecoder.Nodes[0].Nodes)
            {
                if (node.nodeID.Equals(decoderDevice.deviceId, StringComparison.CurrentCultureIgnoreCase))
                {
                    return node;
                }
            }
            return null;
        }

        //将接收的解码器设备添加到树列表节点中
        public void onGetDecoderDeviceList()
        {
            TreeNodeDecoder treeSessionNode = getSessionNode();
            if (treeSessionNode == null)
                return;
            // Every device node is rebuilt from DecoderDeviceList. A node held in
            // m_CurrentDecoderNode is no longer in the tree, so later info for it is ignored until
            // the user clicks again.
            treeSessionNode.Nodes.Clear();

            foreach (CDecoderDevice decoderDevice in m_globalParam.decoderManage.DecoderDeviceList)
            {
                TreeNodeDecoder decoderNode = new TreeNodeDecoder((int)TreeNodeDecoder.DecoderTreeNodeType.TREENODE_DECODER_DEVICE);
                decoderNode.Name = decoderDevice.deviceId;
                // A device with an empty name is shown by its ID.
                if (decoderDevice.decoderName.Length > 0)
                {
                    decoderNode.Text = decoderDevice.decoderName;
                }
                else
                {
                    decoderNode.Text = decoderDevice.deviceId;
                }
                decoderNode.nodeID = decoderDevice.deviceId;
                decoderNode.ContextMenuStrip = null;
                decoderNode.OnlineStatus = decoderDevice.onlineStatus == true ? 1 : 0;
                decoderNode.SelectedImageIndex = decoderNode.ImageIndex = decoderNode.OnlineStatus == 1
                    ? IMAGE_INDEX_DECODER_DEVICE_ONLINE : IMAGE_INDEX_DECODER_DEVICE_OFFLINE;
                treeSessionNode.Nodes.Add(decoderNode);

                // Channel nodes take the device's online state. For example, an offline device
                // with two decoder channels gives both the image at index 5.
                for (int i = 0; i < decoderDevice.decChanCount; ++i)
                {
                    TreeNodeDecoder decoderChannel = new TreeNodeDecoder((int)TreeNodeDecoder.DecoderTreeNodeType.TREENODE_DECODER_CHANNEL);
                    decoderChannel.ChannelIndex = i;
                    // The label is the translated prefix plus the zero-based index, so the first
                    // channel ends in "0".
                    decoderChannel.Text = MultiLanguage.ConvertString("DecoderManagerLeftSetting", "DECODER_CHANNEL", "解码通道") + i.ToString();
                    decoderChannel.ContextMenuStrip = null;
                    decoderChannel.OnlineStatus = decoderNode.OnlineStatus;
                    decoderChannel.SelectedImageIndex = decoderChannel.ImageIndex = decoderNode.OnlineStatus == 1
                        ? IMAGE_INDEX_DECODER_CHANNEL_ONLINE : IMAGE_INDEX_DECODER_CHANNEL_OFFLINE;
                    decoderNode.Nodes.Add(decoderChannel);
                }
                for (int j = 0; j < decoderDevice.dispChanCount; ++j)
                {
                    TreeNodeDecoder displayChannel = new TreeNodeDecoder((int)TreeNodeDecoder.DecoderTreeNodeType.TREENODE_DISPLAY_CHANNEL);
                    displayChannel.Text = MultiLanguage.ConvertString("DecoderManagerLeftSetting", "DISPLAY_CHANNEL", "显示通道") + j.ToString();
                    displayChannel.ChannelIndex = j;
                    displayChannel.ContextMenuStrip = null;
                    displayChannel.OnlineStatus = decoderNode.OnlineStatus;
                    displayChannel.SelectedImageIndex = displayChannel.ImageIndex = decoderNode.OnlineStatus == 1 
                        ? IMAGE_INDEX_DISPLAY_CHANNEL_ONLINE : IMAGE_INDEX_DISPLAY_CHANNEL_OFFLINE;
                    decoderNode.Nodes.Add(displayChannel);
                }
            }
            // The root is expanded only when at least one device was added.
            if (treeSessionNode.Nodes.Count > 0)
            {
                treeSessionNode.Expand();
            }
            // Sorting here means the insertion order above does not decide the order on screen.
            treeViewDecoder.Sort();
        }

        //当获取到某一台解码器设备的详细信息后，就调用本函数更新树列表
        public void onGetDecoderDeviceInfo(CDecoderDevice decoderDevice)
        {
            if (decoderDevice == null)
                return;
            TreeNodeDecoder decoderNode = getDecoderNode(decoderDevice);
            // Info for any device other than the one last clicked is dropped; this is a reference
            // comparison with the node found in the tree.
            if (decoderNode == null || decoderNode != m_CurrentDecoderNode)
            {
                return;
            }

            //初始化设备信息
            if (m_CurrentDecoderNode == null
                || m_CurrentDecoderNode.nodeID != decoderDevice.deviceId)
            {
                return;
            }
            // Channels are added only when the device node has none.
            // onDecoderDeviceOnlineStatusChange leaves a node in that state after clearing its
            // children.
            if (m_CurrentDecoderNode.Nodes.Count == 0)
            {
                for (int i = 0; i < decoderDevice.decChanCount; ++i)
                {
                    TreeNodeDecoder decoderChannel = new TreeNodeDecoder((int)TreeNodeDecoder.DecoderTreeNodeType.TREENODE_DECODER_CHANNEL);
                    decoderChannel.ChannelIndex = i;
                    decoderChannel.Text = MultiLanguage.ConvertString("DecoderManagerLeftSetting", "DECODER_CHANNEL", "解码通道") + i.ToString();
                    decoderChannel.ContextMenuStrip = null;
                    decoderChannel.OnlineStatus = m_CurrentDecoderNode.OnlineStatus;
                    decoderChannel.SelectedImageIndex = decoderChannel.ImageIndex = m_CurrentDecoderNode.OnlineStatus == 1
                        ? IMAGE_INDEX_DECODER_CHANNEL_ONLINE : IMAGE_INDEX_DECODER_CHANNEL_OFFLINE;
                    m_CurrentDecoderNode.Nodes.Add(decoderChannel);
                }
                for (int j = 0; j < decoderDevice.dispChanCount; ++j)
                {
                    TreeNodeDecoder displayChannel = new TreeNodeDecoder((int)TreeNodeDecoder.DecoderTreeNodeType.TREENODE_DISPLAY_CHANNEL);
                    displayChannel.Text = MultiLanguage.ConvertString("DecoderManagerLeftSetting", "DISPLAY_CHANNEL", "显示通道") + j.ToString();
                    displayChannel.ChannelIndex = j;
                    displayChannel.ContextMenuStrip = null;
                    displayChannel.OnlineStatus = m_CurrentDecoderNode.OnlineStatus;
                    displayChannel.SelectedImageIndex = displayChannel.ImageIndex = m_CurrentDecoderNode.OnlineStatus == 1
                        ? IMAGE_INDEX_DISPLAY_CHANNEL_ONLINE : IMAGE_INDEX_DISPLAY_CHANNEL_OFFLINE;
                    m_CurrentDecoderNode.Nodes.Add(displayChannel);
                }
            }

            //更新设备的启动参数
            m_globalParam.globalPage.decoderDeviceStartInfo.GetDecoderDevice(decoderDevice);

            //获取设备的支持参数
            getDecoderDeviceOptions(decoderDevice);
        }

        //当获取到解码器设备的设置选项参数之后，就调用该函数更新缓存的解码设备信息
        public void onGetDecoderOptions(CDecoderDevice decoderDevice)
        {
            // Only forwards the options to the device start-info page; the tree is not changed.
            if (decoderDevice == null)
                return;

            //更新设备的启动参数
            m_globalParam.globalPage.decoderDeviceStartInfo.GetDecoderOptions(decoderDevice);
        }

        //当获取到解码通道的开始参数以后就调用本函数来更新解码通道启动参数信息
        public void onGetDecoderChannelParam(CDecoderDevice decoderDevice, int decChanIndex)
        {
            // A negative index or a missing device returns without any update.
            if (decoderDevice == null || decChanIndex < 0)
                return;

            // If the device has no parameter for that index, nothing is forwarded.
            CDecoderChannelParam decoderChannelparam = decoderDevice.getDecoderChannelParam(decChanIndex);
            if (decoderChannelparam == null)
                return;

            //更新解码通道的开始参数
            m_globalParam.globalPage.decoderChannelStartInfo.GetDecoderChannelInfo(decoderDevice.deviceId, decoderChannelparam);
        }

        //当获取到显示通道的开始参数以后就调用本函数来更新显示通道启动参数信息
        public void onGetDisplayChannelParam(CDecoderDevice decoderDevice, int disChanIndex)
        {
            if (decoderDevice == null || disChanIndex < 0)
                return;

            // Same as the decoder channel case: a missing parameter for the index means no update.
            CDisplayChannelParam disChanParam = decoderDevice.getDisplayChannelParam(disChanIndex);
            if (disChanParam == null)
                return;

            //更新显示通道的开始参数
            m_globalParam.globalPage.displayChannelStartInfo.GetDisplayChannelInfo(decoderDevice.deviceId, disChanParam);
        }
        #endregion

        #region 鼠标事件
        //解码器设备列表中节点被鼠标单击时候触发的事件
        private void treeViewDecoder_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Every node this control adds is a TreeNodeDecoder, so the cast holds for them.
            TreeNodeDecoder node = (TreeNodeDecoder)e.Node;

            // The right-hand panel is cleared before any type check, so even a click on the
            // session root empties it.
            m_globalParam.globalPage.panelMainPage.Controls.Clear();
            //根节点不处理
            if (node == null)
                return;

            if ((int)TreeNodeDecoder.DecoderTreeNodeType.TREENODE_SESSION == node.NodeType)
            {
                return;
            }
            else if ((int)TreeNodeDecoder.DecoderTreeNodeType.TREENODE_DECODER_DEVICE == node.NodeType)
            {
                // The current node is recorded before the online check, so an offline device still
                // becomes the one that device info is matched against.
                m_CurrentDecoderNode = node;

                // Offline devices send no request.
                if (node.OnlineStatus == 0)
                    return;

                // The device is looked up by the node ID in decoderManage; an unknown ID does
                // nothing.
                CDecoderDevice device = m_globalParam.decoderManage.getDecoderDevice(node.nodeID);
                if (device == null)
                    return;
                getDecoderDeviceInfo(device);
            }
            else if ((int)TreeNodeDecoder.DecoderTreeNodeType.TREENODE_DECODER_CHANNEL == node.NodeType)
            {
                if (node.Parent == null)
                    return;

                // A channel click makes its parent device the current node, so device info for
                // that device is still accepted.
                m_CurrentDecoderNode = (TreeNodeDecoder)node.Parent;

                if (node.OnlineStatus == 0)
                    return;

                TreeNodeDecoder decoderNode = (TreeNodeDecoder)node.Parent;
                CDecoderDevice decoderDevice = m_globalParam.decoderManage.getDecoderDevice(decoderNode.nodeID);
                if (decoderDevice == null)
                    return;

                // Only the device ID and the channel index are passed on; the request itself goes
                // through getDecoderChannelInfo.
                getDecoderChannelInfo(decoderDevice.deviceId, node.ChannelIndex);
            }
            else if ((int)TreeNodeDecoder.DecoderTreeNodeType.TREENODE_DISPLAY_CHANNEL == node.NodeType)
            {
                if (node.Parent == null)
                    return;

                m_CurrentDecoderNode = (TreeNodeDecoder)node.Parent;

                if (node.OnlineStatus == 0)
                    return;

                TreeNodeDecoder decoderNode = (TreeNodeDecoder)node.Parent;
                CDecoderDevice decoderDevice = m_globalParam.decoderManage.getDecoderDevice(decoderNode.nodeID);
                if (decoderDevice == null)
                    return;

                getDisplayChannelInfo(decoderDevice.deviceId, node.ChannelIndex);
            }
        }
        #endregion

        #region 获取解码器设备信息

        //获取某一台解码器设备信息
        private void getDecoderDeviceInfo(CDecoderDevice decoderDevice)
        {
            // Sends the device-info request with the SDK handle, the default session and the UTF-8
            // bytes of the device ID. A failed result shows a translated error box.
            if (decoderDevice == null)
                return;

            // This reads DefaultSession.session directly, so a default session must exist when a
            // device is clicked.
            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_DecoderGetDeviceInfo(m_globalParam.garnemexSdkHandle,
                                             m_globalParam.garnemexSession.DefaultSession.session,
                                             Encoding.UTF8.GetBytes(decoderDevice.deviceId),  //设备ID
                                             0)))
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("DecoderManagerLeftSetting", "GET_DEIVCE_INFO_FAILED", "获取解码器设备详细信息失败"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
        }

        //获取解码器设备的设置选项参数
        private void getDecoderDeviceOptions(CDecoderDevice decoderDevice)
        {
            // Called from onGetDecoderDeviceInfo after the start info is updated; it follows the
            // same request and error pattern with a different SDK call.
            if (decoderDevice == null)
                return;
            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_DecoderGetOptions(m_globalParam.garnemexSdkHandle,
                                             m_globalParam.garnemexSession.DefaultSession.session,
                                             Encoding.UTF8.GetBytes(decoderDevice.deviceId),  //设备ID
                                             0)))
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("DecoderManagerLeftSetting", "GET_DEVICE_OPTIONS_FAILED", "获取解码器设置选项参数息失败"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
        }

        //获取解码通道参数
        private void getDecoderChannelInfo(string decoderID, int decoderChaIndex)
        {
            // An empty ID or a negative index sends nothing.
            if (decoderID.Length == 0 || decoderChaIndex < 0)
                return;

            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_GetDecoderChannelParam(m_globalParam.garnemexSdkHandle,
                                  m_globalParam.garnemexSession.DefaultSession.session,
                                  Encoding.UTF8.GetBytes(decoderID),  //设备ID
                                  decoderChaIndex,
                                  0)))
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("DecoderManagerLeftSetting", "GET_DEC_CHANNELPARAM_FAILED", "获取解码器通道参数失败"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
        }

        //获取显示通道参数
        private void getDisplayChannelInfo(string decoderID, int displayChanIndex)
        {
            // The same guard as for decoder channels, applied to the display channel index.
            if (decoderID.Length == 0 || displayChanIndex < 0)
                return;

            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_GetDisplayChannelParam(m_globalParam.garnemexSdkHandle,
                                    m_globalParam.garnemexSession.DefaultSession.session,
                                    Encoding.UTF8.GetBytes(decoderID),
                                    displayChanIndex,
                                    0)))
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("DecoderManagerLeftSetting", "GET_DIS_CHANNELPARAM_FAILED", "获取显示通道参数失败"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
        }

        //某一台解码器设备的在线状态发生变化
        public void onDecoderDeviceOnlineStatusChange(CDecoderDevice decoderDevice)
        {
            // Updates the matching device node, or creates one if the device is new.
            if (decoderDevice == null)
                return;

            TreeNodeDecoder decoderNode = getDecoderNode(decoderDevice);
            // Records whether the node is new, because only a new node is added to the tree below.
            bool bAdd = false;
            if (decoderNode == null)
            {
                decoderNode = new TreeNodeDecoder((int)TreeNodeDecoder.DecoderTreeNodeType.TREENODE_DECODER_DEVICE);
                bAdd = true;
            }
            decoderNode.nodeID = decoderDevice.deviceId;
            decoderNode.Name = decoderDevice.deviceId;
            decoderNode.Text = decoderDevice.decoderName.Length > 0 ? decoderDevice.decoderName : decoderDevice.deviceId;
            decoderNode.OnlineStatus = decoderDevice.onlineStatus == true ? 1 : 0;
            decoderNode.SelectedImageIndex = decoderNode.ImageIndex = decoderDevice.onlineStatus == true ? IMAGE_INDEX_DECODER_DEVICE_ONLINE : IMAGE_INDEX_DECODER_DEVICE_OFFLINE;
            // Channel children are removed whatever the new state. They come back through
            // onGetDecoderDeviceInfo once this is the current node and has no children.
            decoderNode.Nodes.Clear();

            if (bAdd)
            {
                // New devices go under the session root, which must already exist.
                treeViewDecoder.Nodes[0].Nodes.Add(decoderNode);
            }

            //更新右面配置对话框
            if (m_CurrentDecoderNode == decoderNode)
            {
                // If the changed device is the one being shown, the right-hand panel is emptied so
                // stale settings are not left on screen.
                m_globalParam.globalPage.panelMainPage.Controls.Clear();
            }
        }

        //添加新的服务器时，先清空整个树组件中的节点，然后重新加载
        public void ClearAllNode()
        {
            // Removes the session root too, so createSessionNode will rebuild it on its next call.
            treeViewDecoder.Nodes.Clear();
        }
        #endregion

        #region 加载语言
        /// <summary>
        /// Applies translated text and font when the control is first loaded.
        /// </summary>
        private void DecoderManagerLeftSetting_Load(object sender, EventArgs e)
        {
            ChangeLanguage();
        }

        /// <summary>
        /// Virtual, so a derived control can replace how text and font are applied.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
        }
        #endregion
    }

    /// <summary>
    /// 设备树节点比较类
    /// </summary>
    public class DecoderNodeSort : IComparer
    {
        /// <summary>
        /// Orders devices by online state, then by text. Channels of one device are ordered decoder
        /// before display, then by index.
        /// </summary>
        public int Compare(object x, object y)
        {
            DecoderManagerLeftSetting.TreeNodeDecoder tx = x as DecoderManagerLeftSetting.TreeNodeDecoder;
            DecoderManagerLeftSetting.TreeNodeDecoder ty = y as DecoderManagerLeftSetting.TreeNodeDecoder;
            // A node that is not a TreeNodeDecoder compares equal to anything.
            if (tx == null || ty == null) return 0;

            if ((int)DecoderManagerLeftSetting.TreeNodeDecoder.DecoderTreeNodeType.TREENODE_DECODER_DEVICE == tx.NodeType
                && (int)DecoderManagerLeftSetting.TreeNodeDecoder.DecoderTreeNodeType.TREENODE_DECODER_DEVICE == ty.NodeType)
            {
                // A higher OnlineStatus sorts first. For example, an online device (1) compared
                // with an offline one (0) returns -1.
                if (tx.OnlineStatus > ty.OnlineStatus)
                {
                    return -1;
                }
                if (tx.OnlineStatus < ty.OnlineStatus)
                {
                    return 1;
                }
                // Devices with the same state are ordered by their shown text, using culture-aware
                // string comparison.
                return tx.Text.CompareTo(ty.Text);
            }
            else if ((int)DecoderManagerLeftSetting.TreeNodeDecoder.DecoderTreeNodeType.TREENODE_DECODER_CHANNEL == tx.NodeType
                && (int)DecoderManagerLeftSetting.TreeNodeDecoder.DecoderTreeNodeType.TREENODE_DISPLAY_CHANNEL == ty.NodeType)
            {
                //解码通道、显示通道
                return -1;
            }
            else if ((int)DecoderManagerLeftSetting.TreeNodeDecoder.DecoderTreeNodeType.TREENODE_DISPLAY_CHANNEL == tx.NodeType
                && (int)DecoderManagerLeftSetting.TreeNodeDecoder.DecoderTreeNodeType.TREENODE_DECODER_CHANNEL == ty.NodeType)
            {
                return 1;
            }
            else if ((int)DecoderManagerLeftSetting.TreeNodeDecoder.DecoderTreeNodeType.TREENODE_DECODER_CHANNEL == tx.NodeType
                && (int)DecoderManagerLeftSetting.TreeNodeDecoder.DecoderTreeNodeType.TREENODE_DECODER_CHANNEL == ty.NodeType)
            {
                // Index order is numeric, so channel 2 comes before channel 10, which plain text
                // order would reverse.
                if (tx.ChannelIndex < ty.ChannelIndex)
                {
                    return -1;
                }
                if (tx.ChannelIndex > ty.ChannelIndex)
                {
                    return 1;
                }
                return tx.Text.CompareTo(ty.Text);
            }
            else if ((int)DecoderManagerLeftSetting.TreeNodeDecoder.DecoderTreeNodeType.TREENODE_DISPLAY_CHANNEL == tx.NodeType
                && (int)DecoderManagerLeftSetting.TreeNodeDecoder.DecoderTreeNodeType.TREENODE_DISPLAY_CHANNEL == ty.NodeType)
            {
                if (tx.ChannelIndex < ty.ChannelIndex)
                {
                    return -1;
                }
                if (tx.ChannelIndex > ty.ChannelIndex)
                {
                    return 1;
                }
                return tx.Text.CompareTo(ty.Text);
            }

            // Any other pair of types, such as the session root with anything, counts as equal.
            return 0;
        }
    }
}
