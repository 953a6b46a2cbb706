/*
 * The left side of the conference page: it builds three tabs of tree views and turns the model's
 * and SDK's callbacks (conference lists, conference info, creation, deletion, member changes,
 * messages, rings) into nodes and into calls on the right side, the conference window, the
 * general-call windows and the private-chat tree. Each node of the user's conferences is a
 * TreeNodeConference whose Tag is a ConferenceInfo, found by conference id in findConfNode.
 * Selecting a node, by the user or by code, runs displaySelected, which shows the conference on
 * the right and clears its unread count. The list requests go out in onSessionConnectOk and on tab
 * changes; their answers come back through onGetConfList and onGetConfInfo.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CuSession;
using static SelraRix.UserGroupInfo;

namespace EvneTra
{
    /// <summary>
    /// Left side of the conference page: the user's conferences (with unread counts), the
    /// conferences the user may manage, and the private-chat tree. A conference chosen here is
    /// shown by the right side (ConferenceRight); messages of every conference are kept in its
    /// chat view, the others' counted as unread on its node.
    /// </summary>
    public class ConferenceLeft : UserControl
    {
        /// <summary>
        /// The values follow the order of the tab pages added in InitializeComponent, so a
        /// SelectedIndex can be cast to them.
        /// </summary>
        public enum TabCtrlSelectedTab
        {
            TabPageMyConf = 0,
            TabPageManageConf = 1,
            TabPageP2PTalk = 2,
        }

        /// <summary>
        /// What a conference node holds: the conference and its unread message count.
        /// </summary>
        public class ConferenceInfo
        {
            public Conference.Conf conf;
            /// <summary>
            /// Set to the same conference as conf, both when made and when addConfNode refreshes a
            /// node.
            /// </summary>
            public object info;
            /// <summary>
            /// Unread messages, raised in onGetIMMsg and reset to zero in displaySelected.
            /// </summary>
            public int iMessageCount;

            public ConferenceInfo(Conference.Conf conf)
            {
                this.conf = conf;
                this.info = conf;
            }

            public static ConferenceInfo getConferenct(TreeNode node)
            {
                // Null for a null node or a node whose Tag is not a ConferenceInfo.
                return node == null ? null : node.Tag as ConferenceInfo;
            }
        }

        private MonitorGlobalParam m_globalParam;
        private TabControl tabControlConf;
        private TabPage tabPageMyConf;
        private TabPage tabPageManageConf;
        private TabPage tabPageP2PTalk;
        private TreeView treeViewConference;
        private TreeView treeViewManageConf;
        private TreeView treeViewP2PTalk;
        private Panel panelConfButtons;
        private Button buttonCreateConf;
        private Button buttonJoinConf;
        private Button buttonGeneralCall;
        private ContextMenuStrip contextMenuStripP2PTalkSession;
        private ToolStripMenuItem toolStripMenuItemRefreshUsers;
        private ConfNodeManager m_confNodeManager;
        private FormBeGeneralCall m_formBeGeneralCall;
        private FormRinging m_formRinging;
        /// <summary>
        /// The last online list received; the general call button hands it on.
        /// </summary>
        private ArrayList m_onlineUserList = new ArrayList();

        public ConferenceLeft(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            InitializeComponent();
            // Made after InitializeComponent, since it needs the conference tree.
            m_confNodeManager = new ConfNodeManager(globalParam, treeViewConference);
            treeViewManageConf.TreeViewNodeSorter = new ManageConfTreeViewNodeSorter();
            // The private-chat handler is created here and stored in the shared parameters, and
            // the tree's click and draw events go to it.
            m_globalParam.p2pTalk = new P2PTalk(globalParam, treeViewP2PTalk);
            treeViewP2PTalk.NodeMouseClick += new TreeNodeMouseClickEventHandler(m_globalParam.p2pTalk.P2PTalk_NodeMouseClick);
            treeViewP2PTalk.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(m_globalParam.p2pTalk.P2PTalk_NodeMouseDoubleClick);
            treeViewP2PTalk.DrawNode += new DrawTreeNodeEventHandler(m_globalParam.p2pTalk.OnTreeView_DrawNode);
            ChangeLanguage();
        }

        private void InitializeComponent()
        {
            tabControlConf = new TabControl() { Dock = DockStyle.Fill };
            tabPageMyConf = new TabPage() { Name = "tabPageMyConf", UseVisualStyleBackColor = true };
            tabPageManageConf = new TabPage() { Name = "tabPageManageConf", UseVisualStyleBackColor = true };
            tabPageP2PTalk = new TabPage() { Name = "tabPageP2PTalk", UseVisualStyleBackColor = true };
            treeViewConference = new TreeView() { Name = "treeViewConference", Dock = DockStyle.Fill, HideSelection = false, ShowLines = false, ItemHeight = 26 };
            treeViewConference.AfterSelect += new TreeViewEventHandler(treeViewConference_AfterSelect);
            treeViewManageConf = new TreeView() { Name = "treeViewManageConf", Dock = DockStyle.Fill, HideSelection = false };
            treeViewManageConf.AfterSelect += new TreeViewEventHandler(treeViewManageConf_AfterSelect);
            treeViewP2PTalk = new TreeView() { Name = "treeViewP2PTalk", Dock = DockStyle.Fill, HideSelection = false, DrawMode = TreeViewDrawMode.OwnerDrawText };
            panelConfButtons = new Panel() { Dock = DockStyle.Bottom, Height = 30 };
            buttonCreateConf = new Button() { Name = "buttonCreateConf", Location = new Point(2, 3), Size = new Size(80, 24) };
            buttonCreateConf.Click += new EventHandler(buttonCreateConf_Click);
            buttonJoinConf = new Button() { Name = "buttonJoinConf", Location = new Point(86, 3), Size = new Size(80, 24) };
            buttonJoinConf.Click += new EventHandler(buttonJoinConf_Click);
            buttonGeneralCall = new Button() { Name = "buttonGeneralCall", Location = new Point(170, 3), Size = new Size(80, 24) };
            buttonGeneralCall.Click += new EventHandler(buttonGeneralCall_Click);
            panelConfButtons.Controls.AddRange(new Control[] { buttonCreateConf, buttonJoinConf, buttonGeneralCall });
            tabPageMyConf.Controls.Add(treeViewConference);
            tabPageMyConf.Controls.Add(panelConfButtons);
            tabPageManageConf.Controls.Add(treeViewManageConf);
            tabPageP2PTalk.Controls.Add(treeViewP2PTalk);
            tabControlConf.TabPages.AddRange(new TabPage[] { tabPageMyConf, tabPageManageConf, tabPageP2PTalk });
            tabControlConf.Selected += new TabControlEventHandler(tabControlConf_Selected);
            contextMenuStripP2PTalkSession = new ContextMenuStrip();
            toolStripMenuItemRefreshUsers = new ToolStripMenuItem() { Name = "toolStripMenuItemRefreshUsers" };
            toolStripMenuItemRefreshUsers.Click += delegate { m_globalParam.IfAdapter.GetOnlineUserList(m_globalParam.garnemexSession.DefaultSession); };
            contextMenuStripP2PTalkSession.Items.Add(toolStripMenuItemRefreshUsers);
            this.Controls.Add(tabControlConf);
        }

        public void ChangeLanguage()
        {
            tabPageMyConf.Text = MultiLanguage.ConvertString("ConferenceLeft", "tabPageMyConf", "我的会议");
            tabPageManageConf.Text = MultiLanguage.ConvertString("ConferenceLeft", "tabPageManageConf", "会议管理");
            tabPageP2PTalk.Text = MultiLanguage.ConvertString("ConferenceLeft", "tabPageP2PTalk", "单聊");
            buttonCreateConf.Text = MultiLanguage.ConvertString("ConferenceLeft", "buttonCreateConf", "创建会议");
            buttonJoinConf.Text = MultiLanguage.ConvertString("ConferenceLeft", "buttonJoinConf", "加入会议");
            buttonGeneralCall.Text = MultiLanguage.ConvertString("ConferenceLeft", "buttonGeneralCall", "全呼");
            toolStripMenuItemRefreshUsers.Text = MultiLanguage.ConvertString("ConferenceLeft", "RefreshUsers", "刷新用户");
        }

        #region 选择
        public TabCtrlSelectedTab GetTabCtrlSelectedTab
        {
            // Cast from the tab index; with no tab selected the index is -1, which matches no
            // named value.
            get { return (TabCtrlSelectedTab)tabControlConf.SelectedIndex; }
        }

        public TreeView GetTreeView_Conference
        {
            get { return treeViewConference; }
        }

        public ContextMenuStrip GetContextMenuStripP2PTalkSession()
        {
            return contextMenuStripP2PTalkSession;
        }

        public bool HasGetAttendConfList { get; private set; }

        public TreeNode GetSelectedConferenceNode()
        {
            // On the private-chat tab this still returns the selected node of the user's
            // conferences.
            return GetTabCtrlSelectedTab == TabCtrlSelectedTab.TabPageManageConf ? treeViewManageConf.SelectedNode : treeViewConference.SelectedNode;
        }

        public Conference.Conf CurrentConf
        {
            get
            {
                ConferenceInfo info = ConferenceInfo.getConferenct(GetSelectedConferenceNode());
                return info == null ? null : info.conf;
            }
        }

        public bool isDisplayConf(TreeNode node)
        {
            // A null node never counts as displayed.
            return node != null && node == GetSelectedConferenceNode();
        }

        public TreeNode GetUnReadConferenceNode()
        {
            // Only the top-level nodes are looked at, and the first with unread messages in tree
            // order is returned.
            foreach (TreeNode node in treeViewConference.Nodes)
            {
                ConferenceInfo info = ConferenceInfo.getConferenct(node);
                if (info != null && info.iMessageCount > 0)
                {
                    return node;
                }
            }
            return null;
        }

        public void SelectedConferenctNode(TreeNode treeNode)
        {
            if (treeNode != null)
            {
                // Setting the selection raises AfterSelect, which shows the conference through
                // displaySelected when the node was not selected already.
                treeViewConference.SelectedNode = treeNode;
            }
        }

        public void SelectConferenctTabPage()
        {
            tabControlConf.SelectedTab = tabPageMyConf;
            m_globalParam.conferenceRight.ChangeToConference();
        }

        public void SelectP2PTalkTabPage()
        {
            SelectTabPageP2PTalk();
        }

        public void SelectTabPageP2PTalk()
        {
            tabControlConf.SelectedTab = tabPageP2PTalk;
            m_globalParam.conferenceRight.ChangeToP2PTalk();
        }

        /// <summary>
        /// Brings the conference page of the main window forward.
        /// </summary>
        public void MoveToConference()
        {
            m_globalParam.MonitorMainForm.SwitchToConferenct();
        }

        /// <summary>
        /// The manage tab asks the server for its list again each time it is chosen; the
        /// conferences tab shows its selected node again.
        /// </summary>
        private void tabControlConf_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == tabPageP2PTalk)
            {
                m_globalParam.conferenceRight.ChangeToP2PTalk();
                return;
            }
            m_globalParam.conferenceRight.ChangeToConference();
            if (e.TabPage == tabPageManageConf)
            {
                GetManagedConfiList();
            }
            else
            {
                displaySelected(treeViewConference.SelectedNode, true);
            }
        }

        private void treeViewConference_AfterSelect(object sender, TreeViewEventArgs e)
        {
            displaySelected(e.Node, true);
        }

        private void treeViewManageConf_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ConferenceInfo info = ConferenceInfo.getConferenct(e.Node);
            if (info != null)
            {
                m_globalParam.conferenceRight.ChangeToConference();
                m_globalParam.conferenceRight.MainDialog.displayAManageConf(e.Node, info.conf);
            }
        }

        /// <summary>
        /// Shows the conference of the node on the right and marks its messages read.
        /// </summary>
        private void displaySelected(TreeNode node, bool bNodeClick)
        {
            // Nodes without conference info, and a null node, are ignored.
            ConferenceInfo info = ConferenceInfo.getConferenct(node);
            if (info == null)
            {
                return;
            }
            m_globalParam.conferenceRight.ChangeToConference();
            m_globalParam.conferenceRight.MainDialog.displayAConference(node, info.conf, bNodeClick);
            // The node is redrawn and the tray blink stopped only when it had unread messages.
            if (info.iMessageCount > 0)
            {
                info.iMessageCount = 0;
                ((TreeNodeConference)node).DrawConferenceNode();
                m_globalParam.cuToInterface.StopTrayIconBlink();
            }
        }
        #endregion

        #region 会议列表
        private TreeNodeConference findConfNode(string confId)
        {
            // Only top-level nodes are searched, by exact id.
            foreach (TreeNode node in treeViewConference.Nodes)
            {
                ConferenceInfo info = ConferenceInfo.getConferenct(node);
                if (info != null && info.conf.id == confId)
                {
                    return (TreeNodeConference)node;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds the conference's node (or refreshes it) and opens its chat view, so its messages
        /// are kept even while another conference is shown.
        /// </summary>
        private TreeNodeConference addConfNode(Conference.Conf conf)
        {
            // An existing node keeps its ConferenceInfo, so its unread count survives a refresh;
            // only the conference is replaced.
            TreeNodeConference node = findConfNode(conf.id);
            if (node == null)
            {
                node = new TreeNodeConference(conf.name, m_confNodeManager);
                node.Tag = new ConferenceInfo(conf);
                treeViewConference.Nodes.Add(node);
            }
            else
            {
                ((ConferenceInfo)node.Tag).conf = conf;
                ((ConferenceInfo)node.Tag).info = conf;
            }
            node.Text = conf.name;
            // The image list is prepared before the index is set; a node's image index is its
            // position plus two, so the first node (Index 0) gets image 2.
            m_confNodeManager.GetConfNodeImageList();
            node.ImageIndex = node.SelectedImageIndex = node.Index + 2;
            node.DrawConferenceNode();
            // The chat view of each node's conference is opened here even while another one is
            // shown.
            m_globalParam.conferenceRight.MainDialog.displayAConference(node, conf);
            return node;
        }

        private void requestConfInfo(string confId)
        {
            // Without a default session no info is requested.
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            BVSDKAdapter.ManagedLayer_CuGetConfInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(confId), (int)Conference.Conf.ConfType.ATTEND_CONF);
        }

        public void onSessionConnectOk(Session session)
        {
            if (session == null)
            {
                return;
            }
            // The flag is set when the list is asked for, before its answer arrives.
            HasGetAttendConfList = true;
            BVSDKAdapter.ManagedLayer_CuGetConfList(m_globalParam.garnemexSdkHandle, session.session, (int)FormSwitchConf.EnumGetConfList.ATTEND_CONF);
            m_globalParam.IfAdapter.GetOnlineUserList(session);
        }

        public void GetManagedConfiList()
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            BVSDKAdapter.ManagedLayer_CuGetConfList(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, (int)FormSwitchConf.EnumGetConfList.MANAGEABLE_CONF);
        }

        /// <summary>
        /// True when the manage tab is shown; its list is then asked for again.
        /// </summary>
        public bool isRefreshManageConfInfo()
        {
            if (GetTabCtrlSelectedTab != TabCtrlSelectedTab.TabPageManageConf)
            {
                return false;
            }
            GetManagedConfiList();
            return true;
        }

        public void onGetConfList(ArrayList confList, FormSwitchConf.EnumGetConfList eType)
        {
            // The manage list is rebuilt in full on each answer, keyed by conference id.
            if (eType == FormSwitchConf.EnumGetConfList.MANAGEABLE_CONF)
            {
                treeViewManageConf.BeginUpdate();
                treeViewManageConf.Nodes.Clear();
                foreach (Conference.Conf conf in confList)
                {
                    TreeNode node = treeViewManageConf.Nodes.Add(conf.id, conf.name);
                    node.Tag = new ConferenceInfo(conf);
                }
                treeViewManageConf.EndUpdate();
                return;
            }
            if (eType != FormSwitchConf.EnumGetConfList.ATTEND_CONF)
            {
                // the other lists go to the join/delete dialog; their conferences become known to
                // the model by their info (Conference.onConferenceGetInfo, with the list's type)
                foreach (Conference.Conf conf in confList)
                {
                    if (m_globalParam.conference.getConf(conf.id) == null)
                    {
                        BVSDKAdapter.ManagedLayer_CuGetConfInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(conf.id), (int)eType);
                    }
                }
                m_globalParam.formConference.onGetConfList(confList);
                return;
            }
            // A conference whose iTimeOut is above zero gets no node and no info request.
            foreach (Conference.Conf conf in confList)
            {
                if (conf.iTimeOut > 0)
                {
                    continue;
                }
                // the user's conferences join the model (the list's translation leaves new ones out
                // of it); their info then fills them in (Conference.onConferenceGetInfo)
                if (m_globalParam.conference.getConf(conf.id) == null)
                {
                    conf.character = Conference.Conf.Character.Participator;
                    m_globalParam.conference.ConfList.Add(conf);
                }
                // Each listed conference gets its node and then an info request.
                addConfNode(conf);
                requestConfInfo(conf.id);
            }
            // When nothing is selected yet, selecting the first node shows it through AfterSelect.
            if (treeViewConference.SelectedNode == null && treeViewConference.Nodes.Count > 0)
            {
                treeViewConference.SelectedNode = treeViewConference.Nodes[0];
            }
        }

        public void onGetConfInfo(Conference.Conf conf, Conference.Conf.ConfType confType)
        {
            if (conf == null)
            {
                return;
            }
            // A conference the user belongs to that has not timed out gets a node (added or
            // refreshed); otherwise only an existing node and the other windows are refreshed.
            if (conf.character != Conference.Conf.Character.UnAttend && conf.iTimeOut <= 0)
            {
                addConfNode(conf);
            }
            else
            {
                refreshCurrentConf(conf);
            }
        }

        public void onCreateConf(Conference.Conf conf)
        {
            if (conf == null)
            {
                return;
            }
            // The conference window hears of every created conference, even one that timed out and
            // gets no node.
            m_globalParam.formConference.onCreateConf(conf);
            if (conf.iTimeOut > 0)
            {
                return;
            }
            // A new conference becomes the selected node, so it is shown at once.
            treeViewConference.SelectedNode = addConfNode(conf);
            requestConfInfo(conf.id);
        }

        public void onCreateConfForGeneralCall(Conference.Conf conf)
        {
            m_globalParam.generalCallWindow.onCreateConf(conf);
        }

        public void refreshCurrentConf(Conference.Conf conf)
        {
            if (conf == null)
            {
                return;
            }
            // The node is optional; the general call window and the conference window are
            // refreshed either way.
            TreeNodeConference node = findConfNode(conf.id);
            if (node != null)
            {
                node.Text = conf.name;
                node.DrawConferenceNode();
                m_globalParam.conferenceRight.MainDialog.displayAConference(node, conf);
            }
            m_globalParam.generalCallWindow.displayAConference(conf);
            m_globalParam.formConference.refreshCurrentConf(conf);
        }

        public void onReturnConf(Conference.Conf conf)
        {
            m_globalParam.formConference.onReturnConf(conf);
            refreshCurrentConf(conf);
        }

        public void onReturnConfFailed(string confId)
        {
            m_globalParam.formConference.onReturnConfFailed();
        }

        public void onConfDeleted(Conference.Conf conf)
        {
            if (conf == null)
            {
                return;
            }
            m_globalParam.conferenceRight.GetConferenceParam().m_chatDialog.onConfDeleted(conf);
            m_globalParam.formConference.onConfDeleted(conf);
            removeConfNode(conf.id);
        }

        public void onDeleteConf(string id)
        {
            // a conference left or deleted here is already out of the model; its node still holds it
            TreeNodeConference confNode = findConfNode(id);
            // The model's conference is preferred; the node's is taken when the model no longer
            // holds it.
            Conference.Conf conf = m_globalParam.conference.getConf(id) ?? (confNode == null ? null : ((ConferenceInfo)confNode.Tag).conf);
            if (conf != null)
            {
                onConfDeleted(conf);
            }
            else
            {
                removeConfNode(id);
            }
            // The general call window hears of the id even when no conference is known for it.
            m_globalParam.generalCallWindow.OndeleteConf(id);
            if (m_formBeGeneralCall != null && conf != null)
            {
                m_formBeGeneralCall.OnDeleteConf(conf);
            }
        }

        private void removeConfNode(string confId)
        {
            TreeNodeConference node = findConfNode(confId);
            if (node != null)
            {
                treeViewConference.Nodes.Remove(node);
                // After a removal the later nodes move up, so their image indexes are set again:
                // removing node 0 makes the old node 1 Index 0 with image 2.
                foreach (TreeNodeConference other in treeViewConference.Nodes)
                {
                    other.ImageIndex = other.SelectedImageIndex = other.Index + 2;
                    other.DrawConferenceNode();
                }
            }
        }

        public void onUserJoint(Conference.User user)
        {
            // The chat dialog and the general call window are told even when user is null; only
            // the refresh needs its conference.
            m_globalParam.conferenceRight.GetConferenceParam().m_chatDialog.onUserJoint(user);
            m_globalParam.generalCallWindow.onUserJointed(user);
            if (user != null && user.parent != null)
            {
                refreshCurrentConf(user.parent);
            }
        }

        public void onDeleteUser(string confId, GARNEMEX_Conf_Participator_Info info)
        {
            // The chat dialog is told only when the conference is known; the general call window
            // is told in any case.
            Conference.Conf conf = m_globalParam.conference.getConf(confId);
            if (conf != null)
            {
                m_globalParam.conferenceRight.GetConferenceParam().m_chatDialog.onDeleteUser(conf, info);
            }
            m_globalParam.generalCallWindow.onDeleteUser(confId, info);
        }

        public void OnConfUserLoginOut(Conference.Conf conf, GARNEMEX_Conf_Participator_Info info, int submethod, int iOldParticipatorStatus)
        {
            m_globalParam.generalCallWindow.OnConfUserLoginOut(conf, info, submethod, iOldParticipatorStatus);
            refreshCurrentConf(conf);
        }

        public void OnStartOrEndSpeak(Conference.User user, int submethod)
        {
            m_globalParam.generalCallWindow.OnStartOrEndSpeak(user, submethod);
            if (m_formBeGeneralCall != null)
            {
                m_formBeGeneralCall.OnStartOrEndSpeak(user, submethod);
            }
            if (user != null && user.parent != null)
            {
                refreshCurrentConf(user.parent);
            }
        }

        public void OnUserLoginOrLogout(GARNEMEX_Event_Source source)
        {
            m_globalParam.generalCallWindow.OnUserLoginOrLogout(source);
        }

        public void OnGetUserInfoOfConf(Conference.Conf conf, UserInfo userInfo)
        {
            m_globalParam.conferenceRight.OnGetUserInfoOfConf(conf, userInfo);
        }

        /// <summary>
        /// The conference right side and the P2P tree get the list from InterfaceAdapter itself; a second
        /// hand-over would clear the shared list (each receiver clears the list it held before).
        /// </summary>
        public void onGetOnlineUserList(ArrayList userList)
        {
            // The list is kept for the general call button.
            m_onlineUserList = userList;
            m_globalParam.formConference.onGetOnlineUserList(userList);
            m_globalParam.generalCallWindow.onGetOnlineUserList(userList);
        }

        public void onSessionDisconnect()
        {
            // Clearing the trees also drops every unread count; the flag lets the next connect ask
            // for the list again.
            HasGetAttendConfList = false;
            treeViewConference.Nodes.Clear();
            treeViewManageConf.Nodes.Clear();
            m_onlineUserList = new ArrayList();
            m_globalParam.formConference.onServerDisconnect();
            m_globalParam.generalCallWindow.onSessionDisconnect();
            if (m_formBeGeneralCall != null)
            {
                m_formBeGeneralCall.Hide();
            }
        }
        #endregion

        #region 消息
        /// <summary>
        /// A conference message goes to the conference's chat; a message of a conference not shown
        /// counts as unread on its node. Other messages are private ones.
        /// </summary>
        public void onGetIMMsg(IMMsgData IMdata, bool bOfflineMsg)
        {
            if (IMdata == null || IMdata.targetId == null)
            {
                return;
            }
            Conference.Conf conf = m_globalParam.conference.getConf(IMdata.targetId);
            // An id that is no known conference and lacks the conference prefix is a private
            // message; a prefixed id of an unknown conference still goes to the conference chat.
            if (conf == null && !IMdata.targetId.StartsWith(GlobalConst.sConfIdPreFix))
            {
                m_globalParam.p2pTalk.onGetIMMsg(IMdata);
                return;
            }
            // rings (a notify, and the control messages that answer or end them) are no chat messages
            if (conf != null && IMdata.MsgList != null && IMdata.MsgList.Count > 0
                && (IMdata.MsgList[0].imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_NOTIFY || IMdata.MsgList[0].imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_CTRL))
            {
                // Only instant rings start or end a ring; others are dropped without reaching the
                // chat.
                if (IMdata.Msg_TimeType == IMMsgData.IM_MSG_TIME_TYPE.INSTANT)
                {
                    onRinging(conf, IMdata);
                }
                return;
            }
            TreeNodeConference node = findConfNode(IMdata.targetId);
            // A message of a known conference without a node creates the node first.
            if (node == null && conf != null)
            {
                node = addConfNode(conf);
            }
            m_globalParam.conferenceRight.GetConferenceParam().m_chatDialog.onGetIMMsg(IMdata);
            // Shown means this control is visible, on the conferences tab, with this node
            // selected; a message for a selected node while the private tab is open still counts
            // as unread.
            bool bShown = this.Visible && GetTabCtrlSelectedTab == TabCtrlSelectedTab.TabPageMyConf && node != null && node == treeViewConference.SelectedNode;
            // Only instant messages raise the count; others reach the chat but add no unread mark.
            if (node != null && !bShown && IMdata.Msg_TimeType == IMMsgData.IM_MSG_TIME_TYPE.INSTANT)
            {
                ConferenceInfo info = (ConferenceInfo)node.Tag;
                info.iMessageCount++;
                node.DrawConferenceNode();
            }
        }

        /// <summary>
        /// Another member's ring (a notify message) is shown in the ring window, with the phone ring, until the
        /// user answers it or the ringer ends it (control message 2); its id is kept on the conference.
        /// </summary>
        private void onRinging(Conference.Conf conf, IMMsgData IMdata)
        {
            SingleIMMsgData single = IMdata.MsgList[0];
            // A ring is a notify with the content SendRingingCmd sends; the window is made again
            // when it was closed and disposed.
            if (single.imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_NOTIFY && single.m_stIMNotify.iContent == unchecked((int)0x80000000))
            {
                if (m_formRinging == null || m_formRinging.IsDisposed)
                {
                    m_formRinging = new FormRinging(m_globalParam);
                }
                // The conference keeps only the latest ring's id, which an end message later uses
                // to remove the instance.
                conf.RingingMsgId = single.imMsg.iMsgID;
                m_formRinging.AddRingingInstance(conf, single.imMsg.iMsgID, IMdata.sourceId, IMdata.iSourceIndex);
                m_formRinging.Show();
                m_globalParam.MonitorMainForm.StartPlayPhoneRingSound();
            }
            else if (single.imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_CTRL && single.m_stIMCtrl.iOperate == 2 && m_formRinging != null && !m_formRinging.IsDisposed)
            {
                m_formRinging.DeleteRingingInstance(conf.id, conf.RingingMsgId);
            }
        }

        public ConferenceDialogReceived.ReceivedData getChatPanelFirstMsg(string confId)
        {
            return m_globalParam.conferenceRight.GetConferenceParam().m_chatDialog.getChatPanelFirstMsg(confId);
        }

        public void seeMoreMsgControlIsVisible(string confId, bool isVisible)
        {
            m_globalParam.conferenceRight.GetConferenceParam().m_chatDialog.seeMoreMsgControlIsVisible(confId, isVisible);
        }

        /// <summary>
        /// Recorded voice calls found by a record search are shown in the private chat of the user
        /// they were held with.
        /// </summary>
        public void recordFileToIMMsg(BVSearchResponse searchResponse)
        {
            if (searchResponse.fileInfo == null || m_globalParam.currentUser == null)
            {
                return;
            }
            // Each file found becomes one message between the current user and the file's source,
            // with desc1 as the user account.
            foreach (BVSearchLogAdapt.GARNEMEX_Search_FileInfo fileInfo in searchResponse.fileInfo)
            {
                IMMsgData imMsgData = new IMMsgData(m_globalParam.currentUser.id, fileInfo.sourceID, fileInfo);
                imMsgData.userAccount = fileInfo.desc1;
                m_globalParam.p2pTalk.onGetIMMsg(imMsgData);
            }
        }
        #endregion

        #region 全呼
        public FormBeGeneralCall GetFormBeGeneralCall()
        {
            // Null unless the window exists and holds a conference.
            return (m_formBeGeneralCall != null && m_formBeGeneralCall.CurrentConf != null) ? m_formBeGeneralCall : null;
        }

        /// <summary>
        /// Leaves the started conferences the user sits in, for a general call; they are returned
        /// to when the call ends.
        /// </summary>
        public ArrayList LeaveListenConf()
        {
            ArrayList listenConfList = new ArrayList();
            foreach (TreeNode node in treeViewConference.Nodes)
            {
                ConferenceInfo info = ConferenceInfo.getConferenct(node);
                // Only started conferences are looked at.
                if (info == null || info.conf.status != Conference.Conf.Status.Started)
                {
                    continue;
                }
                Conference.User me = m_globalParam.conference.getLoginUser(info.conf);
                // The user leaves only where the own status code is at least the in-seat online
                // value; those conferences are returned for later return.
                if (me != null && me.StatusCode >= Conference.GARNEMEX_CONF_PARTICIPATOR_STATUS_ONLINE_INSEAT)
                {
                    m_globalParam.conference.leaveConference(info.conf);
                    listenConfList.Add(info.conf);
                }
            }
            return listenConfList;
        }

        public void ShowFormBeGeneralCall(ArrayList listenConfList, string confId, bool bInvite)
        {
            if (m_formBeGeneralCall == null)
            {
                m_formBeGeneralCall = new FormBeGeneralCall(m_globalParam);
            }
            // The conference can be null when it is not known yet; its info is asked for after the
            // window is shown.
            Conference.Conf conf = m_globalParam.conference.getConf(confId);
            m_formBeGeneralCall.ShowGeneralCall(listenConfList, conf);
            requestConfInfo(confId);
        }

        public void OnGetConfInfoForFormBeGeneralCall(Conference.Conf conf)
        {
            if (m_formBeGeneralCall != null)
            {
                m_formBeGeneralCall.OnGetConfInfo(conf);
            }
        }

        private void buttonGeneralCall_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            // The seated conferences are left first, and both that list and the last online list
            // go to the general call window.
            m_globalParam.generalCallWindow.CreateConfAndStart(LeaveListenConf(), m_onlineUserList);
        }
        #endregion

        #region 创建及加入
        private void buttonCreateConf_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            FormCreateConference form = new FormCreateConference();
            if (form.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // The dialog's name, mode and password go into the SDK's base info, which is then
            // copied into unmanaged memory.
            GARNEMEX_Conf_BaseInfo baseInfo = new GARNEMEX_Conf_BaseInfo();
            baseInfo.szName = form.ConferenceName;
            baseInfo.iMode = form.BVSDKConferenceMode;
            baseInfo.szPassword = form.Password;
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_Conf_BaseInfo)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(baseInfo, ptr, false);
            // The session's id is passed together with the new conference's info.
            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfCreate(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session,
                Encoding.UTF8.GetBytes(m_globalParam.garnemexSession.DefaultSession.id), ptr)))
            {
                // The buffer is freed here only when the create call does not succeed.
                System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// Joining, switching and returning to conferences are done in the conference window.
        /// </summary>
        private void buttonJoinConf_Click(object sender, EventArgs e)
        {
            m_globalParam.formConference.Show();
            m_globalParam.formConference.Activate();
        }
        #endregion
    }
}
