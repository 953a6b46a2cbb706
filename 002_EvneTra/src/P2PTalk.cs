/*
 * Maintains a point-to-point talk tree: a session root node, group nodes built from the shared
 * user-group info, and user nodes shown as online, offline or user agent (a device id beginning
 * with "UA_"). Server events such as connect, disconnect, user on/off and conference participant
 * changes update three things together: the tree, the online-user list and the login instances
 * kept by P2PTalkUserManager. Incoming instant messages and history-search results go to
 * per-account P2PTalkNode conversations from P2PTalkManage, which are shown through the main panel
 * stored in the global parameters. Voice calls are opened and closed through the dialog manager
 * with parameters from BuildUaDialogParam, and each conversation's call status is reset on
 * failure, hang-up or close. Most lookups read the session node at Nodes[0] directly, so it must
 * be added before groups, users or strangers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using SelraRix;
using static SelraRix.UserGroupInfo;
using static SelraRix.BVUserData;
using GARNEMEX_IM_TYPE = SelraRix.GARNEMEX_IM_TYPE;
using static SelraRix.CuSession;

using static EvneTra.Conference;
using static SelraRix.SearchCommon;

namespace EvneTra
{
    /// <summary>
    /// Owns no UI layout of its own; it drives the given TreeView and forwards conversation work to
    /// P2PTalkManage, P2PTalkUserManager and the main panel held in the global parameters.
    /// </summary>
    public class P2PTalk
    {
        /// <summary>
        /// Shared state reached through here includes the default session, userGroupInfo,
        /// currentUser, the p2pTalkMain panel, the left and right conference panels and the dialog
        /// manager.
        /// </summary>
        private MonitorGlobalParam m_globalParam;
        /// <summary>
        /// Supplied by the caller; the first root node is treated as the session node by
        /// LoadUserList, findNode callers and the stranger-group lookups.
        /// </summary>
        private System.Windows.Forms.TreeView m_TreeViewP2PTalk;
        /// <summary>
        /// Filled in the constructor with four resource images, added in a fixed order.
        /// </summary>
        private System.Windows.Forms.ImageList m_imageList;

        /// <summary>
        /// Holds one P2PTalkNode conversation per user account; FindP2PTalk returns it and
        /// CreateP2PTalk makes a new one.
        /// </summary>
        private P2PTalkManage p2pTalkManger;

        //在线用户列表
        private ArrayList m_onlineUserList;

        /// <summary>
        /// Tracks each P2PTalkUser and its login instances (device id plus applier id); logout
        /// handling counts these instances to decide whether a user goes offline.
        /// </summary>
        private P2PTalkUserManager m_p2pTalkUserManager;
        
        /// <summary>
        /// Image indices written to ImageIndex and SelectedImageIndex on tree nodes; group, online
        /// user, offline user and user agent states each use a fixed value.
        /// </summary>
        private const int GROUP_IMAGE_IDX = 0;
        private const int USER_ONLINE_IMAGE_IDX = 1;
        private const int USER_OFFLINE_IMAGE_IDX = 2;
        private const int SESSION_ONLINE_IMAGE_IDX = 3;
        private const int SESSION_OFFLINE_IMAGE_IDX = 4;
        private const int USER_AGENT_IMAGE_IDX = 5;

        // 将要显示的历史消息数量
        public const int PANEL_DISPALY_HISTORY_MSG_MAX_COUNT = 100;

        //默认搜索时间为多少天以前
        private const int SEARCH_DAY_COUNT = 7;
        /// <summary>
        /// Constructs the helpers in order. The main panel is created with a reference to this
        /// object and stored in the global parameters, so it exists before any event handler here
        /// calls p2pTalkMain.
        /// </summary>
        public P2PTalk(MonitorGlobalParam globalParam, System.Windows.Forms.TreeView treeViewP2PTalk)
        {
            this.m_globalParam = globalParam;
            this.m_TreeViewP2PTalk = treeViewP2PTalk;
            m_imageList = new ImageList();
            m_imageList.Images.Add(EvneTra.Properties.Resources.ServerOnLine);
            m_imageList.Images.Add(EvneTra.Properties.Resources.ServerOffLine);
            m_imageList.Images.Add(EvneTra.Properties.Resources.GroupEnable_24);
            m_imageList.Images.Add(EvneTra.Properties.Resources.UserEnable_24);

            // Sort() in LoadUserList orders nodes with this comparer.
            m_TreeViewP2PTalk.TreeViewNodeSorter = new P2PTalkNodeSort();
            p2pTalkManger = new P2PTalkManage(globalParam);
            // Replaces any earlier main panel in the shared parameters; later calls such as
            // SetCurrentTalkNode and onGetIMMsg go to this instance.
            globalParam.p2pTalkMain = new P2PTalkMainPanel(globalParam, this);
            m_onlineUserList = new ArrayList();
            m_p2pTalkUserManager = new P2PTalkUserManager(globalParam);
        }

        /// <summary>
        /// A null session is ignored; AddSessionNode also skips a session whose name already has a
        /// root node, so repeated connects do not duplicate it.
        /// </summary>
        public void OnSessionConnectOK(Session session)
        {
            if (session == null)
            {
                return;
            }

            AddSessionNode(session);
        }

        /// <summary>
        /// Clears the tree first, so the next LoadUserList finds zero root nodes and re-adds the
        /// default session node. The online list is emptied before the managers and the main panel
        /// reset their own state.
        /// </summary>
        public void OnSessionDisconnect()
        {
            m_TreeViewP2PTalk.Nodes.Clear();
            m_onlineUserList.Clear();
            p2pTalkManger.OnSessionDisconnect();
            //监视主界面左边面板重新连接
            m_globalParam.p2pTalkMain.onSessionDisconnect();
            m_p2pTalkUserManager.OnSessionDisconnect();
        }

        public void LoadSearchUserList(ArrayList userList, bool bFirst)
        {

        }

        /// <summary>
        /// 获得在线用户列表
        /// </summary>
        /// <param name="onlineUserList"></param>
        public void OnGetOnlineUserList(ArrayList onlineUserList)
        {
            // An empty or null list returns at once and leaves the previous online list and tree
            // unchanged.
            if (onlineUserList == null || onlineUserList.Count <= 0)
            {
                return;
            }

            if (m_onlineUserList == null)
            {
                m_onlineUserList = new ArrayList();
            }
            if (m_onlineUserList.Count > 0)
            {
                m_onlineUserList.Clear();
            }
            // The field now refers to the caller's ArrayList itself. Later login and logout events
            // add and remove entries in that same list.
            m_onlineUserList = onlineUserList;
            LoadUserList();
        }

        /// <summary>
        /// Rebuilds everything under the session node from userGroupInfo and the current online
        /// list, then expands the ancestors of every user-agent node.
        /// </summary>
        private void LoadUserList()
        {
            // After a disconnect the tree is empty, so the default session node is added here to
            // make Nodes[0] available below.
            if (m_TreeViewP2PTalk.Nodes.Count == 0)
            {
                AddSessionNode(m_globalParam.garnemexSession.DefaultSession);
            }

            P2PTalkTreeNode sessionNode = (P2PTalkTreeNode)m_TreeViewP2PTalk.Nodes[0];
            // Removes the old groups so that a repeated load does not stack a second copy of every
            // group under the session.
            sessionNode.Nodes.Clear();

            // Only top-level groups are walked here; AddGroupNode recurses into child groups and
            // adds the users.
            for (int i = 0; i < m_globalParam.userGroupInfo.m_groupList.Count; i++)
            {
                GroupInfo group = (GroupInfo)m_globalParam.userGroupInfo.m_groupList[i];

                m_TreeViewP2PTalk.BeginUpdate();
                P2PTalkTreeNode groupNode = AddGroupNode(sessionNode.Nodes, group);
                m_TreeViewP2PTalk.EndUpdate();
            }
            
            // Sorting uses the P2PTalkNodeSort comparer set in the constructor.
            m_TreeViewP2PTalk.Sort();
            sessionNode.Expand();

            //展开终端用户下面的UA节点
            if (m_onlineUserList != null)
            {
                // Each online record whose user node ended up typed UserAgent has every ancestor
                // expanded, so agent logins are visible without manual expansion.
                foreach (GARNEMEX_UCFG_User_Online userOnline in m_onlineUserList)
                {
                    P2PTalkTreeNode uaNode = findNode(m_TreeViewP2PTalk.Nodes[0].Nodes, userOnline.sUserId, P2PTalkTreeNode.P2PTalkNodeType.UserAgent);
                    if (uaNode != null)
                    {
                        TreeNode treeNode = uaNode.Parent;
                        while (treeNode != null)
                        {
                            treeNode.Expand();
                            treeNode = treeNode.Parent;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns early unless the id is non-empty and the event is a user-on or user-off event;
        /// no other event type reaches the branches below.
        /// </summary>
        public void OnUserLoginOut(GARNEMEX_Event_Source source)
        {
            if (source.szID.Length <= 0 || (source.iEventType != (int)GARNEMEX_EVENT.GARNEMEX_EVENT_USER_ON && source.iEventType != (int)GARNEMEX_EVENT.GARNEMEX_EVENT_USER_OFF))
            {
                return;
            }

            if (source.iEventType == (int)GARNEMEX_EVENT.GARNEMEX_EVENT_USER_ON)
            {
                onUserLogin(source);
            }
            else if(source.iEventType == (int)GARNEMEX_EVENT.GARNEMEX_EVENT_USER_OFF)
            {
                // Logout handling searches beneath Nodes[0], so it returns when there is no
                // session node yet.
                if (m_TreeViewP2PTalk.Nodes.Count <= 0)
                {
                    return;
                }
                onUserLogout(source);

                /* 当用户终止了一个ua发起的终端对终端语音对讲时退出登录，待操作的p2pTalkNode需要提前获取，因为
                 * onUserLogout(source)函数执行后可能会删除对应的P2PTalkUserLoginInstance，从而导致后面取出的p2pTalkNode不正确
                 */
                P2PTalkNode p2pTalkNode = p2pTalkManger.FindP2PTalk(source.szID);
                m_p2pTalkUserManager.onUserLogout(source.szID, source.szDevID, source.iValue, p2pTalkNode);
            }
        }

        /// <summary>
        /// Acts only when the user's group already has a tree node (see findGroupNode). It builds
        /// an online record from the event, updates or creates the user node, reports the login to
        /// the user manager and appends the record to the online list.
        /// </summary>
        private void onUserLogin(GARNEMEX_Event_Source source)
        {
            //从左边树视图查找群组节点
            P2PTalkTreeNode groupTreeNode = findGroupNode(source.szID);
            if (groupTreeNode != null)
            {
                //在线用户
                GARNEMEX_UCFG_User_Online onlineUser = default(GARNEMEX_UCFG_User_Online);
                onlineUser.iApplierID = source.iValue;
                // Status 1 is the only value for which addOnlineUserNode creates a node, so a node
                // can be built from this record.
                onlineUser.iStatus = 1;
                onlineUser.sUserId = source.szID;
                onlineUser.szDevID = source.szDevID;

                P2PTalkTreeNode userTreeNode = findUserNode(groupTreeNode, source.szID);

                if (userTreeNode != null)
                {
                    // A node that was offline takes the event's device id and applier id. A "UA_"
                    // device turns it into a UserAgent node with the agent image and expands its
                    // ancestors; any other device gives it the online image.
                    if (userTreeNode.IsOnline == false)
                    {
                        userTreeNode.DeviceID = source.szDevID;
                        userTreeNode.Value = source.iValue;

                        if (source.szDevID.StartsWith("UA_"))
                        {
                            userTreeNode.NodeType = P2PTalkTreeNode.P2PTalkNodeType.UserAgent;
                            userTreeNode.SelectedImageIndex = userTreeNode.ImageIndex = USER_AGENT_IMAGE_IDX;

                            TreeNode idTreeNode = userTreeNode.Parent;
                            while (idTreeNode != null)
                            {
                                idTreeNode.Expand();
                                idTreeNode = idTreeNode.Parent;
                            }
                        }
                        else
                        {
                            userTreeNode.SelectedImageIndex = userTreeNode.ImageIndex = USER_ONLINE_IMAGE_IDX;
                        }
                        userTreeNode.IsOnline = true;
                    }
                    else if (source.szDevID.StartsWith("UA_") && userTreeNode.NodeType != P2PTalkTreeNode.P2PTalkNodeType.UserAgent)
                    {
                        userTreeNode.NodeType = P2PTalkTreeNode.P2PTalkNodeType.UserAgent;
                        userTreeNode.SelectedImageIndex = userTreeNode.ImageIndex = USER_AGENT_IMAGE_IDX;

                        TreeNode idTreeNode = userTreeNode.Parent;
                        while (idTreeNode != null)
                        {
                            idTreeNode.Expand();
                            idTreeNode = idTreeNode.Parent;
                        }
                    }
                }
                else
                {
                    // No node exists for this user in the group yet, so one is built from the
                    // online record, with its type and image chosen by the device prefix.
                    userTreeNode = addOnlineUserNode(groupTreeNode.Nodes, onlineUser);
                    if (source.szDevID.StartsWith("UA_"))
                    {
                        TreeNode idTreeNode = userTreeNode.Parent;
                        while (idTreeNode != null)
                        {
                            idTreeNode.Expand();
                            idTreeNode = idTreeNode.Parent;
                        }
                    }
                }

                // The existing conversation, or null, is passed on so that the user manager can
                // relate the new login to it.
                P2PTalkNode p2pTalkNode = p2pTalkManger.FindP2PTalk(source.szID);
                m_p2pTalkUserManager.onUserLogin(onlineUser.sUserId, "", onlineUser.szDevID, onlineUser.iApplierID, userTreeNode, p2pTalkNode);

                // Appended without a duplicate check; RemoveOfflineUser removes one matching
                // record for each logout.
                m_onlineUserList.Add(onlineUser);
            }
        }

        /// <summary>
        /// The outcome depends on how many login instances the user manager holds for the account
        /// when this runs: none, exactly one, or several.
        /// </summary>
        private void onUserLogout(GARNEMEX_Event_Source source)
        {
            P2PTalkTreeNode groupTreeNode = findGroupNode(source.szID);
            if (groupTreeNode != null)
            {
                P2PTalkUser p2pTalkUser = m_p2pTalkUserManager.FindP2PTalkUser(source.szID);
                if (p2pTalkUser != null)
                {
                    int instanceCount = p2pTalkUser.UserLoginInstanceList.Count;
                    // With no instances recorded, only the online-list record is dropped and the
                    // tree is left unchanged.
                    if (instanceCount == 0)
                    {
                        RemoveOfflineUser(source);
                        return;
                    }
                    else if (1 == instanceCount)
                    {
                        //从终端用户节点(user)
                        P2PTalkTreeNode userTreeNode = findNode(m_TreeViewP2PTalk.Nodes[0].Nodes, source.szID, P2PTalkTreeNode.P2PTalkNodeType.User);
                        if (userTreeNode != null)
                        {
                            userTreeNode.IsOnline = false;
                            userTreeNode.Value = 0;
                            userTreeNode.DeviceID = string.Empty;
                            userTreeNode.SelectedImageIndex = userTreeNode.ImageIndex = USER_OFFLINE_IMAGE_IDX;
                        }
                        else
                        {
                            //从UA节点找
                            userTreeNode = findNode(m_TreeViewP2PTalk.Nodes[0].Nodes, source.szID, P2PTalkTreeNode.P2PTalkNodeType.UserAgent);
                            if (userTreeNode != null)
                            {
                                userTreeNode.IsOnline = false;
                                userTreeNode.Value = 0;
                                userTreeNode.DeviceID = string.Empty;
                                userTreeNode.NodeType = P2PTalkTreeNode.P2PTalkNodeType.User;
                                userTreeNode.SelectedImageIndex = userTreeNode.ImageIndex = USER_OFFLINE_IMAGE_IDX;
                                userTreeNode.ContextMenuStrip = null;
                            }
                        }
                    }
                    else
                    {
                        // With several instances the user stays online. Only an agent logout can
                        // change the node, which stays UserAgent if another agent login remains
                        // and otherwise becomes an online User.
                        P2PTalkTreeNode userTreeNode = findUserNode(groupTreeNode, source.szID);
                        if (userTreeNode != null)
                        {
                            if (source.szDevID.StartsWith("UA_"))
                            {
                                // Another agent counts only if its device id differs, its applier
                                // id differs and its device starts with "UA_". Example: instances
                                // (UA_a,7), (UA_b,9), (PC,3); logging out UA_a/7 finds UA_b/9, so
                                // the node stays UserAgent. With only (UA_a,7) and (PC,3) nothing
                                // matches and the node becomes an online User.
                                bool bExistOtherUA = false;
                                foreach (P2PTalkUserLoginInstance loginInstance in p2pTalkUser.UserLoginInstanceList)
                                {
                                    if (!loginInstance.DeviceID.Equals(source.szDevID)
                                        && loginInstance.ApplierID != source.iValue
                                        && loginInstance.DeviceID.StartsWith("UA_"))
                                    {
                                        bExistOtherUA = true;
                                    }
                                }

                                if (bExistOtherUA)
                                {
                                    userTreeNode.NodeType = P2PTalkTreeNode.P2PTalkNodeType.UserAgent;
                                    userTreeNode.SelectedImageIndex = userTreeNode.ImageIndex = USER_AGENT_IMAGE_IDX;
                                }
                                else
                                {
                                    userTreeNode.NodeType = P2PTalkTreeNode.P2PTalkNodeType.User;
                                    userTreeNode.SelectedImageIndex = userTreeNode.ImageIndex = USER_ONLINE_IMAGE_IDX;
                                }
                            }
                        }
                    }
                }
                // Reached for the one-instance and several-instance cases alike; the event's
                // record is removed from the online list.
                RemoveOfflineUser(source);
            }
        }

        /// <summary>
        /// A record matches only when account, device id and applier id all equal the event's
        /// values; only the first match is removed.
        /// </summary>
        private void RemoveOfflineUser(GARNEMEX_Event_Source source)
        {
            //清除离线用户
            if (m_onlineUserList != null)
            {
                for (int i = 0; i < m_onlineUserList.Count; i++)
                {
                    GARNEMEX_UCFG_User_Online onlineUser = (GARNEMEX_UCFG_User_Online)m_onlineUserList[i];
                    if (onlineUser.sUserId.Equals(source.szID)
                        && onlineUser.szDevID.Equals(source.szDevID)
                        && onlineUser.iApplierID == source.iValue)
                    {
                        m_onlineUserList.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a root node for the session unless one with the same Name exists. The session alias
        /// is the display text and the session name is the key used by GetSessionNode.
        /// </summary>
        private void AddSessionNode(Session session)
        {
            if (session == null)
            {
                return;
            }

            P2PTalkTreeNode sessionTmp = GetSessionNode(session.Name);
            if (sessionTmp != null)
            {
                return;
            }

            P2PTalkTreeNode sessionNode = new P2PTalkTreeNode(P2PTalkTreeNode.P2PTalkNodeType.Session);
            sessionNode.Text = session.Alias;
            sessionNode.Name = session.Name;
            // The literal 3 has the same value as SESSION_ONLINE_IMAGE_IDX.
            sessionNode.SelectedImageIndex = sessionNode.ImageIndex = 3;
            // The session node's right-click menu comes from the left conference panel.
            sessionNode.ContextMenuStrip = m_globalParam.conferenceLeft.GetContextMenuStripP2PTalkSession();
            m_TreeViewP2PTalk.Nodes.Add(sessionNode);
            // The tree is made visible once it has a root node.
            if (!m_TreeViewP2PTalk.Visible)
            {
                m_TreeViewP2PTalk.Visible = true;
            }
        }

        /// <summary>
        /// Linear scan of the root nodes comparing Name exactly and case-sensitively; each root is
        /// cast to P2PTalkTreeNode.
        /// </summary>
        private P2PTalkTreeNode GetSessionNode(string szSessionName)
        {
            if (m_TreeViewP2PTalk == null)
            {
                return null;
            }

            int i = 0;
            while (i < m_TreeViewP2PTalk.Nodes.Count)
            {
                P2PTalkTreeNode session = (P2PTalkTreeNode)m_TreeViewP2PTalk.Nodes[i];
                if (session.Name.Equals(szSessionName))
                {
                    return (P2PTalkTreeNode)m_TreeViewP2PTalk.Nodes[i];
                }
                i++;
            }
            return null;
        }

        /// <summary>
        /// Builds a group node, its child groups and its users recursively. With LinkGroup set,
        /// child groups nest under this node and the node is added to parentNodes. Without it,
        /// child groups are added to parentNodes and this node is not attached, although its users
        /// are still placed under it and the node is still stored in group.p2pTalkNode.
        /// </summary>
        private P2PTalkTreeNode AddGroupNode(TreeNodeCollection parentNodes, GroupInfo group)
        {
            P2PTalkTreeNode groupNode = new P2PTalkTreeNode(P2PTalkTreeNode.P2PTalkNodeType.Group);
            groupNode.Text = group.Name;
            groupNode.Name = group.id;
            groupNode.ImageIndex = groupNode.SelectedImageIndex = GROUP_IMAGE_IDX;

            // A group with no child groups and no users gets an empty node and no work here.
            if (group.childGroupList.Count > 0 || group.userList.Count > 0)
            {
                for (int i = 0; i < group.childGroupList.Count; i++)
                {
                    GroupInfo childGroup = (GroupInfo)group.childGroupList[i];
                    if (group.LinkGroup)
                    {
                        AddGroupNode(groupNode.Nodes, childGroup);
                    }
                    else
                    {
                        AddGroupNode(parentNodes, childGroup);
                    }
                }

                for (int i = 0; i < group.userList.Count; i++)
                {
                    UserInfo user = (UserInfo)group.userList[i];
                    // A user may have several online records, for example one per device, so all
                    // records for the account are collected.
                    ArrayList onlineUserList = getOnlineUserListByAccount(user.id);
                    //终端用户在线
                    if (onlineUserList.Count > 0)
                    {
                        // The node shows the device id and applier id of the first record. Every
                        // record is still registered as a login instance in the loop below.
                        P2PTalkTreeNode userTreeNode = addOnlineUserNode(groupNode.Nodes, (GARNEMEX_UCFG_User_Online)onlineUserList[0]);

                        //添加p2pTalkUser
                        P2PTalkUser p2pTalkUser = m_p2pTalkUserManager.FindP2PTalkUser(user.id);
                        if (p2pTalkUser == null)
                        {
                            p2pTalkUser = m_p2pTalkUserManager.AddP2PTalkUser(user);
                        }

                        // If any record's device starts with "UA_", the node is switched to
                        // UserAgent below, even when the first record was not an agent.
                        bool bExistUserAgent = false;
                        if (p2pTalkUser != null)
                        {
                            p2pTalkUser.SetTalkTreeNode(userTreeNode);
                            foreach (GARNEMEX_UCFG_User_Online userOnline in onlineUserList)
                            {
                                if (userOnline.szDevID.StartsWith("UA_"))
                                {
                                    bExistUserAgent = true;
                                }
                                // Each online record becomes one login instance, which later
                                // decides how logout changes the node.
                                m_p2pTalkUserManager.AddLoginInstance(p2pTalkUser, userOnline.szDevID, userOnline.iApplierID);
                            }
                        }

                        if (bExistUserAgent && userTreeNode.NodeType != P2PTalkTreeNode.P2PTalkNodeType.UserAgent)
                        {
                            userTreeNode.NodeType = P2PTalkTreeNode.P2PTalkNodeType.UserAgent;
                            userTreeNode.SelectedImageIndex = userTreeNode.ImageIndex = USER_AGENT_IMAGE_IDX;
                        }
                    }
                    else
                    {
                        // An offline user still gets a P2PTalkUser bound to its node, so later
                        // messages and calls can find the node.
                        P2PTalkTreeNode userTreeNode = addOfflineUserNode(groupNode.Nodes, user);

                        P2PTalkUser p2pTalkUser = m_p2pTalkUserManager.FindP2PTalkUser(user.id);
                        if (p2pTalkUser == null)
                        {
                            p2pTalkUser = m_p2pTalkUserManager.AddP2PTalkUser(user);
                        }

                        if (p2pTalkUser != null)
                        {
                            p2pTalkUser.SetTalkTreeNode(userTreeNode);
                        }
                    }
                }
            }
            // Storing the node on the group is what lets findGroupNode and findUserNode reach it
            // without walking the tree.
            group.p2pTalkNode = groupNode;

            if (group.LinkGroup)
            {
                parentNodes.Add(groupNode);
            }
            return groupNode;
        }

        /// <summary>
        /// Creates a plain User node keyed by account, with image index 3, and appends it to
        /// parentNodes.
        /// </summary>
        private void AddUserNode(TreeNodeCollection parentNodes, UserInfo user)
        {
            P2PTalkTreeNode userNode = new P2PTalkTreeNode(P2PTalkTreeNode.P2PTalkNodeType.User);
            userNode.Text = user.Name;
            userNode.Name = user.id;
            userNode.ImageIndex = userNode.SelectedImageIndex = 3;
            parentNodes.Add(userNode);
        }

        /// <summary>
        /// Returns a new list of every online record whose account equals userAccount exactly
        /// (case-sensitive); the list is empty when none match.
        /// </summary>
        private ArrayList getOnlineUserListByAccount(string userAccount)
        {
            ArrayList onlineUserList = new ArrayList();
            foreach (GARNEMEX_UCFG_User_Online onlineUser in m_onlineUserList)
            {
                if (onlineUser.sUserId.Equals(userAccount))
                {
                    onlineUserList.Add(onlineUser);
                }
            }
            return onlineUserList;
        }

        /// <summary>
        /// 添加在线用户节点
        /// </summary>
        /// <param name="parentNodes"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        private P2PTalkTreeNode addOnlineUserNode(TreeNodeCollection parentNodes, GARNEMEX_UCFG_User_Online user)
        {
            // Returns null when the account is not in userGroupInfo or the record's status is not
            // 1; otherwise adds the node to parentNodes and returns it.
            UserInfo userInfo = m_globalParam.userGroupInfo.getUser(user.sUserId);
            if (userInfo == null)
            {
                return null;
            }

            if (user.iStatus == 1)
            {
                //在线
                P2PTalkTreeNode userNode = new P2PTalkTreeNode(P2PTalkTreeNode.P2PTalkNodeType.User);
                // The text format "name[|](account)" is what OnTreeView_DrawNode splits. Example:
                // "Ann[|](ann01)" splits into "Ann", drawn in black, and "(ann01)", drawn in gray.
                userNode.Text = string.Format("{0}[|]({1})", userInfo.Name, user.sUserId);
                userNode.Name = user.sUserId;
                userNode.SelectedImageIndex = userNode.ImageIndex = USER_ONLINE_IMAGE_IDX;
                userNode.DeviceID = user.szDevID;
                // Value holds the applier id of the login; findNodeByConfUserInfo and
                // P2PTalkSetMainPanel read it back.
                userNode.Value = user.iApplierID;

                if (user.szDevID.StartsWith("UA_"))
                {
                    userNode.NodeType = P2PTalkTreeNode.P2PTalkNodeType.UserAgent;
                    userNode.SelectedImageIndex = userNode.ImageIndex = USER_AGENT_IMAGE_IDX;
                }
                userNode.IsOnline = true;
                parentNodes.Add(userNode);
                return userNode;
            }
            return null;
        }

        /// <summary>
        /// Uses the same text format as online nodes with the offline image. Value and DeviceID are
        /// not set, and IsOnline is left as it is.
        /// </summary>
        private P2PTalkTreeNode addOfflineUserNode(TreeNodeCollection parentNodes, UserInfo user)
        {
            P2PTalkTreeNode userNode = new P2PTalkTreeNode(P2PTalkTreeNode.P2PTalkNodeType.User);
            userNode.Text = string.Format("{0}[|]({1})", user.Name, user.id);
            userNode.Name = user.id;
            userNode.ImageIndex = userNode.SelectedImageIndex = USER_OFFLINE_IMAGE_IDX;
            parentNodes.Add(userNode);
            return userNode;
        }

        /// <summary>
        /// Removes the group from its parent's child list, or from the top-level list when it has
        /// no parent, then removes its tree node. The node is found by id and Group type anywhere
        /// under the session node, so that node must exist.
        /// </summary>
        public void OnDeleteGroup(GroupInfo groupInfo)
        {
            if (groupInfo == null)
            {
                return;
            }

            if (groupInfo.parentInfo != null)
            {
                groupInfo.parentInfo.childGroupList.Remove(groupInfo);
            }
            else
            {
                m_globalParam.userGroupInfo.m_groupList.Remove(groupInfo);
            }
            P2PTalkTreeNode groupNode = findNode(m_TreeViewP2PTalk.Nodes[0].Nodes, groupInfo.id, P2PTalkTreeNode.P2PTalkNodeType.Group);
            if (groupNode != null)
            {
                if (groupNode.Parent != null)
                {
                    groupNode.Parent.Nodes.Remove(groupNode);
                }
                else
                {
                    m_TreeViewP2PTalk.Nodes[0].Nodes.Remove(groupNode);
                }
            }
        }

        /// <summary>
        /// Removes the user from its group's user list and then removes the first node under the
        /// session whose name matches and whose type is User.
        /// </summary>
        public void OnDeleteUser(UserInfo usrInfo)
        {
            if (usrInfo == null)
            {
                return;
            }
            usrInfo.groupInfo.userList.Remove(usrInfo);
            P2PTalkTreeNode.P2PTalkNodeType nodetype = P2PTalkTreeNode.P2PTalkNodeType.User;

            P2PTalkTreeNode userTreeNode = findNode(m_TreeViewP2PTalk.Nodes[0].Nodes, usrInfo.id, nodetype);
            if (userTreeNode != null)
            {
                userTreeNode.Parent.Nodes.Remove(userTreeNode);
            }
        }

        /// <summary>
        /// Depth-first, pre-order search. A node matches when its Name equals the given name
        /// ignoring case (current culture) and its NodeType equals the given type; the first match
        /// is returned, otherwise null. Every node is cast to P2PTalkTreeNode.
        /// </summary>
        private P2PTalkTreeNode findNode(TreeNodeCollection nodes, string name, P2PTalkTreeNode.P2PTalkNodeType type)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                P2PTalkTreeNode p2PTalkTreeNode = (P2PTalkTreeNode)nodes[i];
                if (name.Equals(p2PTalkTreeNode.Name, StringComparison.CurrentCultureIgnoreCase) && p2PTalkTreeNode.NodeType == type)
                {
                    return (P2PTalkTreeNode)nodes[i];
                }
                if (p2PTalkTreeNode.Nodes.Count > 0)
                {
                    P2PTalkTreeNode p2PTalkTreeNode2 = findNode(p2PTalkTreeNode.Nodes, name, type);
                    if (p2PTalkTreeNode2 != null)
                    {
                        return p2PTalkTreeNode2;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The group node is found through the user's group info rather than by walking the tree.
        /// The result is null for an empty id, an unknown user, a user without a group, or a group
        /// whose node was never built.
        /// </summary>
        private P2PTalkTreeNode findGroupNode(string szUserID)
        {            
            if (szUserID.Length <= 0)
            {
                return null;
            }
            UserInfo user = m_globalParam.userGroupInfo.getUser(szUserID);
            if (user == null || user.groupInfo == null || user.groupInfo.p2pTalkNode == null)
            {
                return null;
            }
            return (P2PTalkTreeNode)(user.groupInfo.p2pTalkNode);
        }

        /// <summary>
        /// Resolves the user's group node as findGroupNode does, then searches only that node's
        /// direct children.
        /// </summary>
        public P2PTalkTreeNode findUserNode(string szUserID)
        {
            if (szUserID.Length <= 0)
            {
                return null;
            }
            UserInfo user = m_globalParam.userGroupInfo.getUser(szUserID);
            if (user == null || user.groupInfo == null || user.groupInfo.p2pTalkNode == null)
            {
                return null;
            }
            return findUserNode((P2PTalkTreeNode)(user.groupInfo.p2pTalkNode), szUserID);     
        }

        /// <summary>
        /// Compares only direct children of the group node, by name ignoring case and with no type
        /// check, so User and UserAgent nodes both match. Users under nested group nodes are not
        /// reached from here.
        /// </summary>
        private P2PTalkTreeNode findUserNode(P2PTalkTreeNode groupNode, string szUserID)
        {
            if (groupNode == null || szUserID.Length <= 0)
            {
                return null;
            }

            for (int i = 0; i < groupNode.Nodes.Count; i++)
            {
                P2PTalkTreeNode userTreeNode = (P2PTalkTreeNode)groupNode.Nodes[i];
                if (userTreeNode.Name.Equals(szUserID, StringComparison.CurrentCultureIgnoreCase))
                {
                    return userTreeNode;
                }
            }
            return null;
        }

        /// <summary>
        /// 通过用户账户和申请标识查找用户节点
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="userAccount"></param>
        /// <param name="applyId"></param>
        /// <returns></returns>
        private P2PTalkTreeNode findNodeByConfUserInfo(TreeNodeCollection nodes, string userAccount, int applyId)
        {
            // Same depth-first walk as findNode, but a node matches on account name, ignoring
            // case, together with Value equal to the applier id, instead of node type.
            for (int i = 0; i < nodes.Count; i++)
            {
                P2PTalkTreeNode p2PTalkTreeNode = (P2PTalkTreeNode)nodes[i];
                if (userAccount.Equals(p2PTalkTreeNode.Name, StringComparison.CurrentCultureIgnoreCase) && p2PTalkTreeNode.Value == applyId)
                {
                    return (P2PTalkTreeNode)nodes[i];
                }
                if (p2PTalkTreeNode.Nodes.Count > 0)
                {
                    P2PTalkTreeNode p2PTalkTreeNode2 = findNodeByConfUserInfo(p2PTalkTreeNode.Nodes, userAccount, applyId);
                    if (p2PTalkTreeNode2 != null)
                    {
                        return p2PTalkTreeNode2;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 保持节点的华丽外观
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnTreeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // Handler for owner-drawn nodes; nodes without text are skipped.
            if (e == null || e.Node == null || string.IsNullOrEmpty(e.Node.Text))
            {
                return;
            }

            // Any of the characters '[', '|' and ']' splits the text, and empty pieces are
            // dropped, so a user node's text yields exactly two parts.
            char[] tmpch = "[|]".ToCharArray();
            String[] tmpstr = e.Node.Text.Split(tmpch, StringSplitOptions.RemoveEmptyEntries);

            Font nodeTreeFont = m_TreeViewP2PTalk.Font;
            // Text is centred vertically: y = top + (bounds height - text height) / 2. Example: a
            // 20 px row with 14 px text starts 3 px below the top.
            SizeF totalSizeF = e.Graphics.MeasureString(tmpstr[0], nodeTreeFont);
            PointF rectDrawPoint = new PointF(e.Node.Bounds.Location.X, e.Node.Bounds.Location.Y + (e.Node.Bounds.Height - totalSizeF.Height) / 2);
            // Two parts are drawn only when the node is indented past its parent: the name in
            // black, then the account in gray starting 5 px before the end of the name's measured
            // width.
            if (tmpstr.Length > 1)
            {
                if (e.Node.Bounds.X > e.Node.Parent.Bounds.X)
                {
                    e.Graphics.DrawString(tmpstr[0], nodeTreeFont, Brushes.Black, rectDrawPoint);
                    e.Graphics.DrawString(tmpstr[1], nodeTreeFont, Brushes.Gray, new PointF(e.Node.Bounds.Left + totalSizeF.Width - 5, e.Node.Bounds.Top + (e.Node.Bounds.Height - totalSizeF.Height) / 2));
                }
            }
            else
            {
                // A single-part root node is drawn only when its X is above 0; a single-part child
                // only when it is indented further than its parent.
                if (e.Node.Parent == null)
                {
                    if (e.Node.Bounds.X > 0)
                    {
                        e.Graphics.DrawString(tmpstr[0], nodeTreeFont, Brushes.Black, rectDrawPoint);
                    }
                }
                if (e.Node.Parent != null)
                {
                    if (e.Node.Bounds.X > e.Node.Parent.Bounds.X)
                    {
                        e.Graphics.DrawString(tmpstr[0], nodeTreeFont, Brushes.Black, rectDrawPoint);
                    }
                }
            }
        }

        /// <summary>
        /// 做陌生人的处理
        /// 1、如果树节点上没有陌生人分组，则需要添加一个陌生人的分组
        /// 2、在陌生人的分组下新增一个陌生人节点
        /// </summary>
        /// <param name="userInfo"> 陌生人的用户信息 </param>
        /// <param name="conf"></param>
        public void OnGetStrangerUser(UserInfo userInfo, Conf conf)
        {
            // A null user or conference means nothing is added.
            if (userInfo == null)
            {
                return;
            }

            if (conf == null)
            {
                return;
            }

            // 1、查找陌生人树节点（若之前没有应该是没有找到）
            P2PTalkTreeNode strangerGroupTreeNode = FindStrangerGroupNode();
            // The stranger group is created under the session node only when a session node
            // exists; otherwise the stranger is dropped.
            if (strangerGroupTreeNode == null)
            {
                if (m_TreeViewP2PTalk.Nodes.Count <= 0)
                {
                    return;
                }
                strangerGroupTreeNode = AddStrangerGroup(m_TreeViewP2PTalk.Nodes[0].Nodes);
                if (strangerGroupTreeNode == null)
                {
                    return;
                }
            }

            // 2、查找当前组下陌生人的树节点（若之前用户已经发过来了，则可以找到；否则应该是没有找到，此时还不能放到陌生人树下）
            P2PTalkTreeNode strangerTreeNode = FindStrangerUserNode(userInfo.id);
            // A stranger already listed under the group is not added a second time, and its text
            // is not refreshed.
            if (strangerTreeNode != null)
            {
                // 如果已经存在该用户，则先不处理
                return;
            }

            // 3、若没有则新增树节点
            strangerTreeNode = new P2PTalkTreeNode(P2PTalkTreeNode.P2PTalkNodeType.StrangeUser);
            strangerTreeNode.Name = userInfo.id;
            strangerTreeNode.Text = userInfo.name + " 所属集群: " + conf.name;
            // The literal 3 has the same value as SESSION_ONLINE_IMAGE_IDX.
            strangerTreeNode.SelectedImageIndex = strangerTreeNode.ImageIndex = 3;
            strangerGroupTreeNode.Nodes.Add(strangerTreeNode);
        }
        
        /// <summary>
        /// --4 添加陌生人树节点
        /// 新增陌生人分组的情况
        /// </summary>
        /// <param name="parentNodes"></param>
        /// <returns></returns>
        private P2PTalkTreeNode AddStrangerGroup(TreeNodeCollection parentNodes)
        {
            // Returns the existing stranger group when one is found, so at most one is created
            // under the session node.
            if (parentNodes == null)
            {
                return null;
            }

            //若已经存在，则使用当前的
            P2PTalkTreeNode strangerNode = FindStrangerGroupNode();
            if (strangerNode != null)
            {
                return strangerNode;
            }

            // 若第一次收到陌生人，则新增一个陌生人的树节点
            strangerNode = new P2PTalkTreeNode(P2PTalkTreeNode.P2PTalkNodeType.StrangerGroup);
            // FindStrangerGroupNode matches this exact Name, ignoring case, together with the
            // StrangerGroup type.
            strangerNode.Name = "StrangerGroup";
            strangerNode.Text = "陌生人";
            strangerNode.ImageIndex = strangerNode.SelectedImageIndex = GROUP_IMAGE_IDX;
            parentNodes.Add(strangerNode);
            return strangerNode;
        }

        /// <summary>
        /// --1 查找陌生人的父节点，以便添加陌生人分组节点
        /// 1、查找结果只要找到了对象，即使该对象没有树节点，也不再继续做查找
        /// 2、若没找到则返回null
        /// </summary>
        /// <returns></returns>
        private P2PTalkTreeNode FindStrangerGroupNode()
        {
            // 判断树控件上的根节点是否有效
            if (this.m_TreeViewP2PTalk == null || this.m_TreeViewP2PTalk.Nodes.Count <= 0)
            {
                // No tree or no root node means no stranger group can exist.
                return null;
            }

            // 判断树上的节点是否是单链路上的最顶层节点
            if (!(this.m_TreeViewP2PTalk.Nodes[0] is P2PTalkTreeNode))
            {
                // The first root must be a P2PTalkTreeNode before it can be cast below.
                return null;
            }

            // 顶层的第一个树的子节点，也就是会话分组节点
            P2PTalkTreeNode curSessionNode = (P2PTalkTreeNode)this.m_TreeViewP2PTalk.Nodes[0];    // 非该会话下的，不做查找

            // 检查当前会话的子节点
            if (curSessionNode == null || curSessionNode.Nodes.Count <= 0)
            {
                // Only direct children of the session node are checked; a stranger group nested
                // deeper is not found.
                return null;
            }

            // 在当前会话节点的所有子节点中查找陌生人节点
            P2PTalkTreeNode foundStrangerNode = null;
            for (int i = 0; i < curSessionNode.Nodes.Count; i++)
            {
                // 检查当前会话下的所有子节点
                if (!(curSessionNode.Nodes[i] is P2PTalkTreeNode))
                {
                    continue;
                }

                P2PTalkTreeNode nodeTemp = (P2PTalkTreeNode)curSessionNode.Nodes[i];

                // 判断当前子节点是不是陌生人节点
                if (nodeTemp.NodeType != P2PTalkTreeNode.P2PTalkNodeType.StrangerGroup)
                {
                    continue;
                }

                // 且节点的名字是约定好的字符串
                if (!nodeTemp.Name.Equals("StrangerGroup", StringComparison.CurrentCultureIgnoreCase))
                {
                    continue;
                }

                // The first child matching both type and name is returned.
                foundStrangerNode = nodeTemp;
                break;
            }

            return foundStrangerNode;
        }

        /// <summary>
        /// --3 根据userId查找陌生人的树节点
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        private P2PTalkTreeNode FindStrangerUserNode(string userId)
        {
            // Looks only among the direct children of the stranger group and compares names
            // ignoring case; the result is null for an empty id or a missing group.
            if (userId.Length <= 0)
            {
                return null;
            }

            P2PTalkTreeNode groupNode = FindStrangerGroupNode();
            if (groupNode == null)
            {
                return null;
            }

            P2PTalkTreeNode strangerTreeNode = null;
            for (int i = 0; i < groupNode.Nodes.Count; i++)
            {
                P2PTalkTreeNode tmpTreeNode = groupNode.Nodes[i] as P2PTalkTreeNode;

                if (tmpTreeNode == null)
                {
                    continue;
                }

                if (tmpTreeNode.Name.Equals(userId, StringComparison.CurrentCultureIgnoreCase))
                {
                    strangerTreeNode = tmpTreeNode;
                    break;
                }
            }
            return strangerTreeNode;
        }
        #region 用户点击对讲列表节点
        /// <summary>
        /// 单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void P2PTalk_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }

        /// <summary>
        /// 进入对话框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void P2PTalk_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // 列表用户是会议室会话和陌生人分组的情况下，直接返回
            P2PTalkTreeNode l_tmpNode = e.Node as P2PTalkTreeNode;
            // Session, group and stranger-group nodes do not open a conversation; user, user-agent
            // and stranger nodes go on to P2PTalkSetMainPanel.
            if (l_tmpNode.NodeType == P2PTalkTreeNode.P2PTalkNodeType.Session
                || l_tmpNode.NodeType == P2PTalkTreeNode.P2PTalkNodeType.Group
                || l_tmpNode.NodeType == P2PTalkTreeNode.P2PTalkNodeType.StrangerGroup)
            {
                return;
            }

            // 切换面板
            if (P2PTalkSetMainPanel(l_tmpNode))
            {
                // The right panel switches to the talk view only when the conversation became
                // current.
                m_globalParam.conferenceRight.ChangeToP2PTalk();
            }
        }

        #endregion
        /// <summary>
        /// Makes the conversation for a tree node's user current. The user must be in the full user
        /// list. A conversation is created on first use from the node's Value and DeviceID, bound
        /// to the node, and triggers a fresh history search. The result is what the main panel's
        /// SetCurrentTalkNode returns.
        /// </summary>
        private bool P2PTalkSetMainPanel(P2PTalkTreeNode treeNode)
        {
            if (treeNode == null)
            {
                return false;
            }
            string strUserID = treeNode.Name;
            // An empty node name cannot identify a user, so false is returned.
            if (strUserID == string.Empty || strUserID.Length <= 0)
            {
                return false;
            }
            UserInfo user = m_globalParam.userGroupInfo.findUserFromAllUserList(strUserID);
            if (user == null)
            {
                return false;
            }

            P2PTalkNode p2pTalkNode = p2pTalkManger.FindP2PTalk(strUserID);
            if (p2pTalkNode == null)
            {
                // For an offline node Value and DeviceID were never set, so the conversation
                // starts with their defaults.
                p2pTalkNode = p2pTalkManger.CreateP2PTalk(user, treeNode.Value, treeNode.DeviceID);
                if (p2pTalkNode == null)
                {
                    return false;
                }
                p2pTalkNode.SetTalkTreeNode(treeNode);

                //搜索历史消息
                P2PTalkUser talkUser = m_p2pTalkUserManager.FindP2PTalkUser(treeNode.Name);
                if (talkUser != null)
                {
                    // The history caches are cleared first, so searchHistoryMsg asks for the full
                    // 100 messages, since it requests 100 minus the cached count.
                    talkUser.ClearHistoryMsg();
                    talkUser.ClearHistoryCombMsgs();
                    searchHistoryMsg(talkUser);
                }
            }
            return m_globalParam.p2pTalkMain.SetCurrentTalkNode(p2pTalkNode);
        }

        public P2PTalkManage GetP2PTalkManager()
        {
            return p2pTalkManger;
        }

        public TreeView GetP2PTalkTreeView()
        {
            return m_TreeViewP2PTalk;
        }

        /// <summary>
        /// The sender is resolved from its device id and login index through the user manager. A
        /// known sender is rendered at once. Otherwise user info is requested, and the IMMsgData is
        /// carried along so that OnGetOnLineUserInfo or onGetUserInfoV2 can render the message once
        /// the info arrives.
        /// </summary>
        public void onGetIMMsg(IMMsgData IMdata)
        {
            //从所有节点查找用户
            UserInfo userInfo = null;            
            userInfo = m_p2pTalkUserManager.GetUserInfo(IMdata.sourceId, IMdata.iSourceIndex);

            if (userInfo != null)
            {
                RenderIMMsg(IMdata, userInfo);
            }
            else
            {
                //获取发送用户信息包括单用户的和集群用户的
                if (IMdata.Msg_TimeType == IMMsgData.IM_MSG_TIME_TYPE.INSTANT)//获取单用户信息
                {
                    // Online user info is requested only while a default session exists.
                    if (m_globalParam.garnemexSession.DefaultSession != null)//公网中
                    {
                        m_globalParam.userGroupInfo.CmdGetOnLineUserInfo(IMdata);
                    }
                }
                else if (IMdata.Msg_TimeType == IMMsgData.IM_MSG_TIME_TYPE.OFFLINE)//获取离线单用户信息
                {
                    // Offline messages look up the target account; the request carries the
                    // IMMsgData in m_Obj with the V2 user-info type.
                    UserInfo srcTargetUserInfo = m_globalParam.userGroupInfo.findUserFromAllUserList(IMdata.targetId);
                    if (userInfo == null)
                    {
                        UserInfoData userData = default(UserInfoData);
                        userData.m_Type = UserInfoType.UIT_GET_USERINFO_V2;
                        userData.m_Obj = IMdata;
                        m_globalParam.userGroupInfo.CmdGetNotLinkUserInfo(IMdata.targetId, userData);
                    }
                }
            }            

        }

        /// <summary>
        /// Tags the message with the sender's account, finds or creates the conversation, hands the
        /// message to the main panel, then binds the sender's P2PTalkUser, node and login instance.
        /// </summary>
        private void RenderIMMsg(IMMsgData IMdata, UserInfo userInfo)
        {

            //如果消息类型为语音呼叫则需要把同一个用户的UA和终端的处理在同一个对话中
            if (IMdata.MsgList.Count > 0 && IMdata.MsgList[0] != null)
            {
                IMdata.IMMsgUserAccount = userInfo.id;

                // For an audio/video message whose applyer is the logged-in user and whose target
                // index equals the default session's apply id, the tagged account is replaced by
                // the applyer's own id.
                if (IMdata.MsgList[0].imMsgType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_AV && m_globalParam.garnemexSession.DefaultSession != null 
                    && m_globalParam.currentUser != null && m_globalParam.currentUser.id.Equals(IMdata.MsgList[0].stAVCall.szApplyerUserID) 
                    && m_globalParam.garnemexSession.DefaultSession.applyId == IMdata.iTargetIndex)
                {
                   //设置用户为自己登录账户，可以避免显示UA自动对话框
                    IMdata.IMMsgUserAccount = IMdata.MsgList[0].stAVCall.szApplyerUserID;
                }
            }

            //获得消息列表
            P2PTalkNode p2pTalkNode = p2pTalkManger.FindP2PTalk(userInfo.id);
            // A newly created conversation is the only case that needs its history loaded.
            bool bNeedSearchHistoryMsg = false;
            if (p2pTalkNode == null)
            {
                // A new conversation takes the sender's login index and device id as its target.
                p2pTalkNode = p2pTalkManger.CreateP2PTalk(userInfo, IMdata.iSourceIndex, IMdata.sourceId);
                bNeedSearchHistoryMsg = true;
            }
            m_globalParam.p2pTalkMain.onGetIMMsg(p2pTalkNode, IMdata, true);

            //添加到p2pTalkUser
            P2PTalkUser p2pTalkUser = m_p2pTalkUserManager.FindP2PTalkUser(userInfo.id);
            if (p2pTalkUser == null)
            {
                p2pTalkUser = m_p2pTalkUserManager.AddP2PTalkUser(userInfo);
            }

            // The sender may have no tree node, for example a stranger; the node is then null and
            // is bound as null.
            P2PTalkTreeNode userTreeNode = findUserNode(userInfo.id);
            if (p2pTalkUser != null)
            {
                p2pTalkUser.SetTalkTreeNode(userTreeNode);
                // The sender's device and index are recorded as a login instance, so later lookups
                // by device and index resolve to this user.
                m_p2pTalkUserManager.AddLoginInstance(p2pTalkUser, IMdata.sourceId, IMdata.iSourceIndex);                
            }

            // History is searched only when the sender has a tree node and the conversation was
            // just created; the cache is cleared first so the full count is requested.
            if (userTreeNode != null & bNeedSearchHistoryMsg)
            {
                if (p2pTalkUser != null)
                {
                    p2pTalkUser.ClearHistoryMsg();
                    p2pTalkUser.ClearHistoryCombMsgs();
                }
                searchHistoryMsg(p2pTalkUser);
            }
        }

        /// <summary>
        /// 响应获取终端用户详细信息成功的回调
        /// </summary>
        /// <param name="onlineUserInfo"></param>
        /// <param name="IMdata"></param>
        public void OnGetOnLineUserInfo(GARNEMEX_UCFG_User_OnlineInfo onlineUserInfo, IMMsgData IMdata)
        {
            // Builds a minimal UserInfo holding only the id and name from the online info; it is
            // used just for rendering and is not added to userGroupInfo.
            UserInfo userInfo = new UserInfo(onlineUserInfo.BaseInfo.sUserId);
            userInfo.Name = onlineUserInfo.BaseInfo.szUserName;
            RenderIMMsg(IMdata, userInfo);
        }

        /// <summary>
        /// 响应获取用户详细信息成功的回调
        /// </summary>
        /// <param name="userInfo"></param>
        /// <param name="IMdata"></param>
        public void onGetUserInfoV2(UserInfo userInfo,IMMsgData IMdata)
        {
            RenderIMMsg(IMdata, userInfo);
        }

        /// <summary>
        /// 修改聊天面板的消息时间
        /// </summary>
        /// <param name="szTargetId">发送消息用户帐号</param>
        /// <param name="iTargetIndex">发送用户的当前登录实例标识</param>
        /// <param name="msgArr"></param>
        /// <param name="localMsgId">消息记录中的UserData</param>
        public void modChatPanelMsgTime(string szTargetId, int iTargetIndex, GARNEMEX_IM_Msg[] msgArr, int localMsgId)
        {
            // Does nothing unless the account has a conversation with a receive dialog; the dialog
            // updates the time of the message identified by localMsgId.
            P2PTalkNode p2pTalkNode = p2pTalkManger.FindP2PTalk(szTargetId);
            if (p2pTalkNode != null)
            {
                P2PTalkRecv p2pTalkRecv = p2pTalkNode.GetTalkRecvDialog();
                if (p2pTalkRecv != null)
                {
                    p2pTalkRecv.modChatPanelMsgTime(msgArr, localMsgId);
                }
            }
        }

        //==============================================
        /// <summary>
        /// 搜索历史消息，接收离线消息成功，刷新数据库成功后执行
        /// 每次搜索时间为7天，如果历史消息个数大于100条，则快速搜索100条即可，不需要判断是否是同一天。
        /// 如果历史消息个数小于100，则查找离刷新数据库之前的最近的一条守候在内卖弄同一天的记录
        /// 如果当前没有对话框则弹出对话框并显示离线消息
        /// </summary>
        /// <param name="user"></param>
        public void searchHistoryMsg(P2PTalkUser user)
        {
            // Requests up to 100 minus the cached count of messages sent by this user to the
            // current user; for example, 30 cached messages request 70. Nothing is requested when
            // 100 or more are cached or the search object is missing.
            if (user != null)
            {
                //显示100条消息
                if (user.HistoryMsgList.Count < PANEL_DISPALY_HISTORY_MSG_MAX_COUNT && m_globalParam.m_SearchConfMsg != null)
                {
                    GARNEMEX_Search_Request triggerSearch = new GARNEMEX_Search_Request();
                    triggerSearch.stSearchInfo.iPostition = 0;
                    triggerSearch.stSearchInfo.iCount = PANEL_DISPALY_HISTORY_MSG_MAX_COUNT - user.HistoryMsgList.Count;
                    triggerSearch.stSearchInfo.iType = 9;
                    GARNEMEX_Search_IMMsgFilter filter = new GARNEMEX_Search_IMMsgFilter();
                    filter.szSendUserID = user.TalkUserInfo.id;
                    filter.szRecvUserID = m_globalParam.currentUser.id;

                    // The last cached message is the anchor. The window ends one second before its
                    // send time and starts seven days and one second earlier, so the anchor itself
                    // is not returned again; an anchor at 10:00:00 gives an end of 09:59:59.
                    if (user.HistoryMsgList.Count > 0)
                    {
                        GARNEMEX_History_IMMsg lstLastMsgMsg = (GARNEMEX_History_IMMsg)user.HistoryMsgList[user.HistoryMsgList.Count - 1];
                        GARNEMEX_WallTime wallTime = lstLastMsgMsg.stMsg.msgSendTime;
                        DateTime dateTime = new DateTime(wallTime.iYear, wallTime.iMonth, wallTime.iDay, wallTime.iHour, wallTime.iMinute, wallTime.iSecond);

                        //不分组全部显示
                        filter.iStartTime = m_globalParam.m_SearchConfMsg.getSec(dateTime.AddDays(-SEARCH_DAY_COUNT).AddSeconds(-1), true);
                        filter.iEndTime = m_globalParam.m_SearchConfMsg.getSec(dateTime.AddSeconds(-1), true);
                    }
                    else
                    {
                        //搜索离刷新数据库之前的最近的一条消息。时间大于最小值时，是搜索用户在线之前的消息
                        P2PTalkMsg chatPanelFirstMsg = null;//当前对话框第一条消息，MsgBoxList生命周期>chatPanelFirstMsg
                        // With an empty cache, the first message in the open dialog is the anchor
                        // instead, using the same seven-day window.
                        P2PTalkNode node = p2pTalkManger.FindP2PTalk(user.TalkUserInfo.id);
                        if (node != null && node.GetTalkRecvDialog() != null)
                        {
                            chatPanelFirstMsg = node.GetTalkRecvDialog().getChatPanelFirstMsg();

                        }
                        if (chatPanelFirstMsg != null)//当前对话框有消息
                        {
                            GARNEMEX_WallTime wallTime = chatPanelFirstMsg.m_TalkMsgList[0].m_singleIMMsgData.imMsg.msgSendTime;
                            DateTime dateTime = new DateTime(wallTime.iYear, wallTime.iMonth, wallTime.iDay, wallTime.iHour, wallTime.iMinute, wallTime.iSecond);

                            filter.iStartTime = m_globalParam.m_SearchConfMsg.getSec(dateTime.AddDays(-SEARCH_DAY_COUNT).AddSeconds(-1), true);
                            filter.iEndTime = m_globalParam.m_SearchConfMsg.getSec(dateTime.AddSeconds(-1), true);
                        }
                        else//当前对话框没有消息
                        {
                            // With no anchor at all, only a start time of seven days before now is
                            // set; no end time is set.
                            DateTime dateTime1 = System.DateTime.Now;
                            dateTime1 = dateTime1.AddDays(-SEARCH_DAY_COUNT);//显示前7天的消息
                            filter.iStartTime = m_globalParam.m_SearchConfMsg.getSec(dateTime1, false);
                        }
                    }
                    filter.iHasBeenRecv = -1;
                    filter.iOption = 17;

                    // The flag is set only when the search was submitted; AgreeVoiceCallInvitation
                    // reads it to avoid searching again.
                    if (m_globalParam.m_SearchConfMsg.SearchInterfaceToMsgManager(triggerSearch, filter, null))//搜索已经发过消息的
                    {
                        user.IsSendHistoryMsgSearch = true;
                    }
                }
            }
        }

        public void searchHistoryMsg(string userAccount)
        {
            
        }

        /// <summary>
        /// 打开对话框后显示历史消息
        /// </summary>
        /// <param name="lstHistoryMsg">时间排序</param>
        /// <param name="pUserData"></param>
        /// <param name="searchInfo"></param>
        public void OnGetHistoryMesasge(ArrayList lstHistoryMsg, IntPtr pUserData, GARNEMEX_SearchInfo searchInfo)
        {
            // Empty or null results are ignored.
            if (lstHistoryMsg == null || lstHistoryMsg.Count <= 0)
            {
                return;
            }

            // A zero user-data pointer marks results of a search started when a dialog opened; a
            // non-zero value is an index into stored search data, used by "see more messages".
            if (pUserData == IntPtr.Zero)
            {
                //打开对话框时搜索到的历史消息
                ArrayList historyMsgList = new ArrayList();

                // The list is walked from the end, and each message is inserted at index 0, so a
                // batch keeps the list's original order. Messages with a conference id are
                // skipped.
                for (int i = lstHistoryMsg.Count - 1; i >= 0; i--)
                {
                    GARNEMEX_History_IMMsg historyMsg = (GARNEMEX_History_IMMsg)lstHistoryMsg[i];
                    //没有经过WE
                    if (string.IsNullOrEmpty(historyMsg.szConfID))
                    {
                        P2PTalkNode p2pTalkNode = null;
                        P2PTalkTreeNode userTreeNode = findUserNode(historyMsg.szSendUserID);
                        if (userTreeNode != null)
                        {
                            P2PTalkUser p2pTalkUser = m_p2pTalkUserManager.FindP2PTalkUser(historyMsg.szSendUserID);
                            // A sender with a node but no P2PTalkUser, or a message already
                            // cached, is skipped. A sender without a tree node is not checked and
                            // still goes to display with no conversation.
                            if (p2pTalkUser == null || p2pTalkUser.historyMsgIsExist(historyMsg))
                            {
                                continue;
                            }
                            p2pTalkUser.AddHistoryMsg(historyMsg, true);
                            p2pTalkNode = p2pTalkManger.FindP2PTalk(historyMsg.szSendUserID);
                            if (p2pTalkNode == null)
                            {
                                // A conversation created here has login index 0 and an empty
                                // device id, and starts a further history search for the user.
                                p2pTalkNode = p2pTalkManger.CreateP2PTalk(p2pTalkUser.TalkUserInfo, 0, "");
                                searchHistoryMsg(p2pTalkUser);
                            }
                            if (p2pTalkNode != null && p2pTalkNode.GetTalkRecvDialog() != null)
                            {                                
                                p2pTalkNode.GetTalkRecvDialog().seeMoreMsgControlIsVisible(true);
                            }
                        }
                        historyMsgList.Insert(0, historyMsg);

                        // A batch is displayed when the message's iCombMsgOrder is 0 or 1, or when
                        // it is the earliest message. Example: orders 1,2,3 at positions 0,1,2 are
                        // visited as 3,2,1; the first two are held and the third releases all
                        // three as one display call.
                        if (historyMsg.iCombMsgOrder == 0 || historyMsg.iCombMsgOrder == 1 || i - 1 < 0)
                        {
                            displayHistoryMsg(historyMsgList, true, p2pTalkNode);
                            historyMsgList.Clear();
                        }
                    }
                }
            }
            else
            {
                if (lstHistoryMsg.Count > 0)
                {
                    //点击”查看更多消息“
                    SelraRix.SearchCommon.SearchUserData searchUserData = (SearchUserData)m_globalParam.m_SearchConfMsg.GetUserDataByIndex((int)pUserData, true);
                    // The filter stored with the original search gives the sender whose history is
                    // being extended.
                    GARNEMEX_Search_IMMsgFilter filter = (GARNEMEX_Search_IMMsgFilter)searchUserData.oData;
                    //会话中相应终端已经发过消息用户的消息
                    P2PTalkTreeNode userTreeNode = findUserNode(filter.szSendUserID);
                    if (userTreeNode != null)
                    {
                        P2PTalkUser p2pTalkUser = m_p2pTalkUserManager.FindP2PTalkUser(filter.szSendUserID);
                        if (p2pTalkUser != null)
                        {
                            //之前是否已经搜索历史消息
                            bool bIsSendHistoryMsgSearch = false;
                            // Records whether the cache was empty before these results were
                            // merged; only an empty cache leads to the reverse-order display
                            // below.
                            if (p2pTalkUser.HistoryMsgList.Count == 0)
                            {
                                bIsSendHistoryMsgSearch = false;
                            }
                            else
                            {
                                bIsSendHistoryMsgSearch = true;
                            }

                            //更新历史消息，搜索历史消息一定比离线消息时间要早
                            //可能出现相同时间的消息，但是他们是IMid不同
                            ArrayList combMsgList = new ArrayList();
                            // Walks the results in order. New messages are cached and collected
                            // into a combined group, which is closed when iCombMsgOrder is 0 or -1
                            // or at the last result. Example: orders 1,2,-1,0 form the groups
                            // [1,2,-1] and [0]. Duplicates are skipped and do not close a group.
                            for (int i = 0; i < lstHistoryMsg.Count; i++)
                            {
                                GARNEMEX_History_IMMsg historyMsg = (GARNEMEX_History_IMMsg)lstHistoryMsg[i];

                                if (!p2pTalkUser.historyMsgIsExist(historyMsg))
                                {
                                    p2pTalkUser.AddHistoryMsg(historyMsg, false);
                                    combMsgList.Add(historyMsg);
                                    if (historyMsg.iCombMsgOrder == 0 || historyMsg.iCombMsgOrder == -1 || i + 1 == lstHistoryMsg.Count)
                                    {
                                        p2pTalkUser.AddHistoryCombMsg(combMsgList);
                                        combMsgList.Clear();
                                    }
                                }
                            }

                            //载入历史消息到对话框
                            P2PTalkNode p2pTalkNode = p2pTalkManger.FindP2PTalk(filter.szSendUserID);
                            P2PTalkMsg chatPanelFirstMsg = null;
                            if (p2pTalkNode != null && p2pTalkNode.GetTalkRecvDialog() != null)
                            {
                                p2pTalkNode.GetTalkRecvDialog().seeMoreMsgControlIsVisible(true);
                                chatPanelFirstMsg = p2pTalkNode.GetTalkRecvDialog().getChatPanelFirstMsg();
                            }

                            // Only when nothing had been cached and the dialog shows no messages
                            // are the combined groups replayed, newest group first; a missing
                            // conversation makes onGetOfflineIMMsg do nothing.
                            if (!bIsSendHistoryMsgSearch && chatPanelFirstMsg == null)
                            {
                                ArrayList sortOfflineMsgList = p2pTalkUser.getHistoryCombMsgs();
                                //倒序排列显示历史消息
                                for (int j = sortOfflineMsgList.Count - 1; j >= 0; j--)
                                {
                                    IMMsgData msg = (IMMsgData)sortOfflineMsgList[j];
                                    onGetOfflineIMMsg(p2pTalkNode, msg, true);
                                }
                            }
                        }
                    } 
                }
            }
        }

        /// <summary>
        /// 聊天面板上显示历史消息
        /// </summary>
        /// <param name="historyMsgList"></param>
        /// <param name="bOfflineMsg">true添加到聊天页面顶部。即逆序，false则顺序添加到聊天页面的底部。</param>
        /// <param name="p2pTalkNode"></param>
        private void displayHistoryMsg(ArrayList historyMsgList, bool bOfflineMsg, P2PTalkNode p2pTalkNode)
        {
            // Packs the batch into one IMMsgData. The sender ids are overwritten on every
            // iteration, so the last message's values are kept.
            IMMsgData imMsgData = new IMMsgData();

            GARNEMEX_IM_Msg[] msgArr = new GARNEMEX_IM_Msg[historyMsgList.Count];
            for (int i = 0; i < historyMsgList.Count; i++)
            {

                GARNEMEX_History_IMMsg historyMsg = (GARNEMEX_History_IMMsg)historyMsgList[i];
                msgArr[i] = new GARNEMEX_IM_Msg();
                msgArr[i] = historyMsg.stMsg;
                imMsgData.targetId = historyMsg.szSendUserID;
                imMsgData.sourceId = historyMsg.szSendDevID;
                imMsgData.userAccount = historyMsg.szSendUserID;
            }            

            // true marks the batch OFFLINE, added to the top of the chat; false marks it HISTORY,
            // added in order at the bottom.
            if (bOfflineMsg)
            {
                imMsgData.Msg_TimeType = IMMsgData.IM_MSG_TIME_TYPE.OFFLINE;
            }
            else
            {
                imMsgData.Msg_TimeType = IMMsgData.IM_MSG_TIME_TYPE.HISTORY;
            }

            imMsgData.Add_IMMsgDataList(msgArr);

            // Without a conversation the batch goes through onGetIMMsg, which resolves the sender
            // and may create one.
            if (p2pTalkNode != null)
            {
                onGetOfflineIMMsg(p2pTalkNode, imMsgData, bOfflineMsg);
            }
            else
            {
                onGetIMMsg(imMsgData);
            }
            System.Threading.Thread.Sleep(1);
        }

        /// <summary>
        /// Does nothing when no conversation is given; the flag is passed on to the main panel
        /// unchanged.
        /// </summary>
        public void onGetOfflineIMMsg(P2PTalkNode p2pTalkNode, IMMsgData IMdata, bool bHasNotBeenRecv = true)
        {
            //获得消息列表
            if (p2pTalkNode != null)
            {
                // P2PTalkRecv显示会议中获得的P2P消息
                m_globalParam.p2pTalkMain.onGetIMMsg(p2pTalkNode, IMdata, bHasNotBeenRecv);
            }
        }

        //会议室中弹出点对点对讲交互界面
        //=====================================
        public void Conf_P2PTalk(User confUser)
        {
            // Opens a talk with a conference participant. A tree node for the participant goes
            // through P2PTalkSetMainPanel and is selected; otherwise a conversation is found or
            // created directly. In both cases the participant is then registered as a P2PTalkUser.
            if (confUser == null)
            {
                return;
            }

            //从树节点中查找该用户树节点和节点对象,如果存在，则将树形控件定位到该节点，如果不存在，向p2ptalkNode结构中添加一个对象
            P2PTalkTreeNode treeNode = findUserNode(confUser.cuUserName);
            
            if (treeNode != null)
            {
                if (P2PTalkSetMainPanel(treeNode))
                {
                    m_globalParam.conferenceRight.ChangeToP2PTalk();
                    m_TreeViewP2PTalk.SelectedNode = treeNode;
                    SelectTabPageP2PTalk();
                }
            }
            else
            {
                // Without a tree node the participant must still be in the full user list;
                // otherwise the method returns before anything is registered.
                P2PTalkNode p2pTalkNode = p2pTalkManger.FindP2PTalk(confUser.cuUserName);
                if (p2pTalkNode == null)
                {
                    UserInfo userInfo = m_globalParam.userGroupInfo.findUserFromAllUserList(confUser.cuUserName);
                    if (userInfo == null)
                    {
                        return;
                    }
                    p2pTalkNode = p2pTalkManger.CreateP2PTalk(userInfo, confUser.applyID, confUser.id);
                    if (p2pTalkNode == null)
                    {
                        return;
                    }
                }
                if (m_globalParam.p2pTalkMain.SetCurrentTalkNode(p2pTalkNode))
                {
                    m_globalParam.conferenceRight.ChangeToP2PTalk();
                    SelectTabPageP2PTalk();
                }
            }

            //添加到p2pTalkUser
            P2PTalkUser p2pTalkUser = m_p2pTalkUserManager.FindP2PTalkUser(confUser.cuUserName);
            if (p2pTalkUser == null)
            {
                UserInfo userInfo = m_globalParam.userGroupInfo.findUserFromAllUserList(confUser.cuUserName);
                p2pTalkUser = m_p2pTalkUserManager.AddP2PTalkUser(userInfo);                
            }

            if (p2pTalkUser != null)
            {
                // treeNode is null when the participant had no tree node, and the user is bound to
                // null.
                p2pTalkUser.SetTalkTreeNode(treeNode);

                // An offline participant gets no login instance, so it does not count toward later
                // logout decisions.
                if (confUser.StatusCode != GARNEMEX_CONF_PARTICIPATOR_STATUS_OFFLINE)
                {
                    m_p2pTalkUserManager.AddLoginInstance(p2pTalkUser, confUser.id, confUser.applyID);
                }
            }
        }

        private void SelectTabPageP2PTalk()
        {
            // The left panel switches tabs only when the talk tab is not already selected.
            if (m_globalParam.conferenceLeft != null && m_globalParam.conferenceLeft.GetTabCtrlSelectedTab != ConferenceLeft.TabCtrlSelectedTab.TabPageP2PTalk)
            {
                m_globalParam.conferenceLeft.SelectTabPageP2PTalk();
            }
        }
        /// <summary>
        /// Turns a participant change into account, device and applier values. A positive status
        /// reports a login to the user manager with no tree node; any other status reports a
        /// logout. The tree is not touched.
        /// </summary>
        public void OnConfUserLoginOut(GARNEMEX_Conf_Participator_Info partInfo)
        {
            GARNEMEX_Event_Source source;
            source.szID = partInfo.szUserName;
            source.szDevID = partInfo.szID;
            source.iValue = partInfo.iApplierID;
            P2PTalkNode p2pTalkNode = p2pTalkManger.FindP2PTalk(source.szID);
            if (partInfo.iStatus > 0)
            {
                m_p2pTalkUserManager.onUserLogin(source.szID, partInfo.szUserName, source.szDevID, source.iValue, null, p2pTalkNode);
            }
            else
            {
                m_p2pTalkUserManager.onUserLogout(source.szID, source.szDevID, source.iValue, p2pTalkNode);
            }
        }

        public void onSendVoiceCallCmd(int result, GARNEMEX_PUCFG_OpenDialog OpenDialogInfo, UserInfoData userData)
        {
            // A reply is ignored unless the called user's conversation exists and its command
            // identifier matches the one in userData.
            P2PTalkNode p2pTalkNode = p2pTalkManger.FindP2PTalk(OpenDialogInfo.szApplyeeUserID);
            if (p2pTalkNode == null || p2pTalkNode.CmdIdentifier != userData.CmdIdentifier) // 若对讲节点不一样则不作响应
            {
                return;
            }

            string strMessageBoxTitle = "";
            // Success opens the voice dialog to the callee's device and returns; every other
            // result ends the invitation below.
            if (result == (int)GARNEMEX_Result.GARNEMEX_RESULT_S_OK)
            {
                VoiceCallDialog(p2pTalkNode, OpenDialogInfo.szID, OpenDialogInfo.iApplierID, OpenDialogInfo.szCallID);
                return;
            }

            if (result == (int)GARNEMEX_Result.BVC_CFG_OPEN_DIALOG_FOUNDER_BUSY)   // 对方正忙
            {
                strMessageBoxTitle = SelraRix.MultiLanguage.ConvertString("P2PTalk", "FounderBusy", "对方正忙");
            }
            else if (result == (int)GARNEMEX_Result.GARNEMEX_RESULT_FAILED_TIMEOUT)//当对方挂断时候的主叫也会强制转为超时
            {
                strMessageBoxTitle = SelraRix.MultiLanguage.ConvertString("P2PTalk", "VoiceCallTimeout", "语音通话邀请超时，已取消");
            }
            else
            {
                strMessageBoxTitle = SelraRix.MultiLanguage.ConvertString("P2PTalk", "hangUp", "挂断");
            }

            // The conversation goes back to a normal state with no initiator before the UI is
            // updated.
            p2pTalkNode.VoiceCallStatus = P2PTalkNode.EVoiceCallStatus.Normal;
            p2pTalkNode.VoiceCallInitiator = false;

            // The call button and the send dialog are changed only when this conversation is the
            // one shown.
            if (p2pTalkNode == m_globalParam.p2pTalkMain.GetCurrentSelectNode())
            {
                p2pTalkNode.GetTalkTitleDialog().voiceCallBtnEnabled(true);
                m_globalParam.p2pTalkMain.GetP2PTalkSendDialog().InviteFailed();
            }
            // The message box shows the localized text for the result: busy, timed out, or hang-up
            // for any other code.
            m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(strMessageBoxTitle), CuToInterface.SHOW_MSG_TYPE.SHOW);
            return;
        }

        public DialogParam BuildUaDialogParam(string SessionName, string Name, string DeviceID, int applyId, int iChannelNo, string callId, object Owner = null)
        {
            // Returns null when the session name, user name or device id is empty, or when the
            // channel number is outside the allowed remote channel range.
            if (SessionName.Length <= 0 || Name.Length <= 0 || DeviceID.Length <= 0)
            {
                return null;
            }
            if (iChannelNo < (int)GARNEMEX_CONSTVAL.BVC_PUCFG_DIALOG_REMOTE_CHANNEL_NO_MIN || iChannelNo > (int)GARNEMEX_CONSTVAL.BVC_PUCFG_DIALOG_REMOTE_CHANNEL_NO_MAX)
            {
                return null;
            }
            // The owner is tagged as a conference point-to-point talk component, so the dialog
            // manager can tell who owns the dialog.
            DialogParam dialogParam = new DialogParam(m_globalParam)
                {
                    SessionName = SessionName,
                    Name = Name,
                    DeviceID = DeviceID,
                    ApplyId = applyId,
                    ChannelNo = iChannelNo,
                    CallID = callId,
                    m_dialogOwner =
                        {
                            ComponentType = GlobalParam.ComponentType.CMPT_CONFERENCE_P2P,
                            Type = (int)GARNEMEX_PUCFG.GARNEMEX_PUCFG_DLG_OWNER_P2P_TALK,
                            Owner = Owner
                        }
                };
            return dialogParam;
        }

        /// <summary>
        /// Toggles the dialog: it opens one when none is open for these parameters, and otherwise
        /// marks the existing one as closed by hand and closes it. Calling twice therefore opens
        /// and then closes. Channel 0 is passed; if 0 falls outside the allowed range,
        /// BuildUaDialogParam returns null and nothing happens.
        /// </summary>
        public void VoiceCallDialog(P2PTalkNode p2pTalkNode, string deviceId, int applyId, string callId = "")
        {
            DialogParam dialogParam = BuildUaDialogParam(m_globalParam.garnemexSession.DefaultSessionName, p2pTalkNode.TalkUser.id, deviceId, applyId, 0, callId);
            if (dialogParam == null)
            {
                return;
            }

            dialogParam.MediaDirection = 8;

            // The dialog manager looks up the open dialog by the built parameters, so the session,
            // user, device and apply id must match those used to open it.
            if (!m_globalParam.dialogManager.IsOpenDialog(dialogParam))
            {
                m_globalParam.dialogManager.OpenDialog(dialogParam);
            }
            else
            {
                DialogNode dialogNode = m_globalParam.dialogManager.FindDialogNodeWithData(dialogParam);
                if (dialogNode != null)
                {
                    //手动关闭dialog
                    dialogNode.ManuallyClose = true;
                }
                m_globalParam.dialogManager.CloseDialog(dialogParam);
            }
        }

        public void OnOpenDialog(string userAccount, string deviceId, int applyId)
        {
            // The login instance must exist; otherwise the conversation's call status is not
            // changed.
            P2PTalkUserLoginInstance p2pTalkUserLoginInstance = m_p2pTalkUserManager.FindUserLoginInstance(userAccount, deviceId, applyId);
            if (p2pTalkUserLoginInstance == null)
            {
                return;
            }

            // Marking the instance lets CloseCurrentVoiceCall find which device to close later.
            p2pTalkUserLoginInstance.VoiceCall = true;


            P2PTalkNode p2pTalkNode = p2pTalkManger.FindP2PTalk(userAccount);
            if (p2pTalkNode == null)
            {
                return;
            }

            // The status becomes Chating, and the call panel is updated only when this
            // conversation is being shown.
            p2pTalkNode.VoiceCallStatus = P2PTalkNode.EVoiceCallStatus.Chating;
            if (p2pTalkNode == m_globalParam.p2pTalkMain.GetCurrentSelectNode())
            {
                m_globalParam.p2pTalkMain.ChangeVoiceCallPanelDisplay(P2PTalkNode.EVoiceCallStatus.Chating);
            }
        }

        /// <summary>
        /// Resets the conversation to normal with no initiator, re-enables the call button if it is
        /// shown, and calls SendVoiceCallCmd with false and 0.
        /// </summary>
        public void OnOpenDialogFailed(string userAccount, int applyId)
        {
            P2PTalkNode p2pTalkNode = p2pTalkManger.FindP2PTalk(userAccount);
            if (p2pTalkNode == null)
            {
                return;
            }

            p2pTalkNode.VoiceCallStatus = P2PTalkNode.EVoiceCallStatus.Normal;
            p2pTalkNode.VoiceCallInitiator = false;

            if (p2pTalkNode == m_globalParam.p2pTalkMain.GetCurrentSelectNode())
            {
                p2pTalkNode.GetTalkTitleDialog().voiceCallBtnEnabled(true);
                m_globalParam.p2pTalkMain.GetP2PTalkSendDialog().OnOpenDialogFailed();
            }

            m_globalParam.p2pTalkMain.SendVoiceCallCmd(p2pTalkNode, false, 0);
        }

        public void OnCloseDialog(string userAccount, string deviceId, int applyId)
        {
            // Mirrors OnOpenDialog: the instance loses its call flag and the conversation returns
            // to normal; the call UI is hidden only when the conversation is shown.
            P2PTalkUserLoginInstance p2pTalkUserLoginInstance = m_p2pTalkUserManager.FindUserLoginInstance(userAccount, deviceId, applyId);
            if (p2pTalkUserLoginInstance == null)
            {
                return;
            }
            p2pTalkUserLoginInstance.VoiceCall = false;

            P2PTalkNode p2pTalkNode = p2pTalkManger.FindP2PTalk(userAccount);
            if (p2pTalkNode == null)
            {
                return;
            }

            p2pTalkNode.VoiceCallStatus = P2PTalkNode.EVoiceCallStatus.Normal;
            p2pTalkNode.VoiceCallInitiator = false;

            if (p2pTalkNode == m_globalParam.p2pTalkMain.GetCurrentSelectNode())
            {
                m_globalParam.p2pTalkMain.HiddenVoiceCallInterface();
            }
        }

        /// <summary>
        /// Returns true only when the device and index resolve to a user who has a conversation.
        /// VoiceCallDialog then closes the dialog for that device if one is open, and the call
        /// state is reset.
        /// </summary>
        public bool VoiceCallHangUpByApp(string sourceId, int applyId)
        {
            bool bResult = false;

            UserInfo userInfo = m_p2pTalkUserManager.GetUserInfo(sourceId, applyId);
            if (userInfo == null)
            {
                return bResult;
            }

            P2PTalkNode p2pTalkNode = p2pTalkManger.FindP2PTalk(userInfo.id);
            if (p2pTalkNode != null)
            {
                VoiceCallDialog(p2pTalkNode, sourceId, applyId);

                P2PTalkUserLoginInstance loginInstance = m_p2pTalkUserManager.FindUserLoginInstance(userInfo.id, sourceId, applyId);
                if (loginInstance != null)
                {
                    loginInstance.VoiceCall = false;
                }

                p2pTalkNode.VoiceCallStatus = P2PTalkNode.EVoiceCallStatus.Normal;
                p2pTalkNode.VoiceCallInitiator = false;

                if (p2pTalkNode == m_globalParam.p2pTalkMain.GetCurrentSelectNode())
                {
                    p2pTalkNode.GetTalkTitleDialog().voiceCallBtnEnabled(true);
                    m_globalParam.p2pTalkMain.GetP2PTalkSendDialog().VoiceCallHangUpByApp();
                }
                bResult = true;
            }
            return bResult;
        }

        /// <summary>
        /// Returns null when the device and index do not resolve to a user, or when the user has no
        /// conversation.
        /// </summary>
        public P2PTalkNode FindP2PTalkNode(string sourceId, int applyId)
        {
            P2PTalkNode p2pTalkNode = null;
            UserInfo userInfo = m_p2pTalkUserManager.GetUserInfo(sourceId, applyId);
            if (userInfo != null)
            {
                p2pTalkNode = p2pTalkManger.FindP2PTalk(userInfo.id);
            }
            return p2pTalkNode;
        }

        /// <summary>
        /// 关闭当前正在呼叫中的对话框，包括发起者和接收者
        /// </summary>
        public void CloseCurrentVoiceCall()
        {
            // Ends the conversation's current call. An invitation is only cancelled. A call in
            // progress also closes the dialog of the device whose instance is marked VoiceCall; if
            // several are marked, the last one in the list wins. Either way the status and
            // initiator flag end up reset.
            P2PTalkNode curVoiceCallNode = p2pTalkManger.GetCurrentVoiceCallTalkNode();
            if (curVoiceCallNode != null)
            {
                if (curVoiceCallNode.VoiceCallStatus == P2PTalkNode.EVoiceCallStatus.Inviting)
                {
                    m_globalParam.p2pTalkMain.SendVoiceCallCmd(curVoiceCallNode, false, 0);
                }
                else if (curVoiceCallNode.VoiceCallStatus == P2PTalkNode.EVoiceCallStatus.Chating)
                {
                    m_globalParam.p2pTalkMain.SendVoiceCallCmd(curVoiceCallNode, false, 0);

                    //发送关闭终端对终端交互的语音对讲对话框
                    P2PTalkUser p2pTalkUser = FindP2PTalkUser(curVoiceCallNode.TalkUser.id);
                    //需要关闭的对话框终端用户
                    P2PTalkUserLoginInstance closeVoiceCallInstance = null;
                    if (p2pTalkUser != null)
                    {
                        foreach (P2PTalkUserLoginInstance loginInstance in p2pTalkUser.UserLoginInstanceList)
                        {
                            if (loginInstance.VoiceCall)
                            {
                                closeVoiceCallInstance = loginInstance;
                            }
                        }
                    }

                    if (closeVoiceCallInstance != null)
                    {
                        VoiceCallDialog(curVoiceCallNode, closeVoiceCallInstance.DeviceID, closeVoiceCallInstance.ApplierID);
                        closeVoiceCallInstance.VoiceCall = false;
                    }
                    else
                    {
                        // With no marked instance the device id is empty, so BuildUaDialogParam
                        // returns null and no dialog is toggled.
                        VoiceCallDialog(curVoiceCallNode, "", 0);
                    }
                    m_globalParam.p2pTalkMain.ChangeVoiceCallPanelDisplay(P2PTalkNode.EVoiceCallStatus.Inviting);
                }
                P2PTalkNode currentSelectNode = m_globalParam.p2pTalkMain.GetCurrentSelectNode();
                if (currentSelectNode != null && curVoiceCallNode == currentSelectNode)
                {
                    currentSelectNode.GetTalkTitleDialog().voiceCallBtnEnabled(true);
                }
                if (curVoiceCallNode.VoiceCallStatus != P2PTalkNode.EVoiceCallStatus.Normal)
                {
                    curVoiceCallNode.VoiceCallStatus = P2PTalkNode.EVoiceCallStatus.Normal;
                }
                if (curVoiceCallNode.VoiceCallInitiator)
                {
                    curVoiceCallNode.VoiceCallInitiator = false;
                }
            }
        }

        /// <summary>
        /// Accepts an incoming call. Any current call is closed first, then the caller's
        /// conversation is made current, the caller's device is registered as an in-call login
        /// instance, history is loaded if not yet searched, the main window is brought forward and
        /// the voice dialog is opened to the caller.
        /// </summary>
        public void AgreeVoiceCallInvitation(GARNEMEX_Command command, GARNEMEX_PUCFG_OpenDialog stOpenDialog, P2PTalkNode p2pTalkNode)
        {
            CloseCurrentVoiceCall();

            P2PTalkTreeNode p2pTalkTreeNode = this.findUserNode(stOpenDialog.szApplyerUserID);
            UserInfo userInfo = m_globalParam.userGroupInfo.findUserFromAllUserList(stOpenDialog.szApplyerUserID);
            if (p2pTalkTreeNode != null)
            {
                if (P2PTalkSetMainPanel(p2pTalkTreeNode))
                {
                    m_globalParam.conferenceRight.ChangeToP2PTalk();
                    m_TreeViewP2PTalk.SelectedNode = p2pTalkTreeNode;
                    SelectTabPageP2PTalk();
                }
            }
            else
            {
                if (p2pTalkNode == null)
                {
                    if (userInfo == null)
                    {
                        // An applyer not in the full user list gets a minimal UserInfo holding
                        // only the id, so a conversation can still be created.
                        userInfo = new UserInfo(stOpenDialog.szApplyerUserID);
                    }
                    p2pTalkNode = p2pTalkManger.CreateP2PTalk(userInfo, command.iSourceID, command.szSourceID);
                    if (p2pTalkNode == null)
                    {
                        return;
                    }
                }
                
                if (m_globalParam.p2pTalkMain.SetCurrentTalkNode(p2pTalkNode))
                {
                    m_globalParam.conferenceRight.ChangeToP2PTalk();
                    SelectTabPageP2PTalk();
                }
            }

            // When the tree-node path ran, the conversation passed in may still be null; the one
            // made by P2PTalkSetMainPanel is looked up here.
            if (p2pTalkNode == null)
            {
                p2pTalkNode = p2pTalkManger.FindP2PTalk(stOpenDialog.szApplyerUserID);
            }

            P2PTalkUser p2pTalkUser = m_p2pTalkUserManager.FindP2PTalkUser(stOpenDialog.szApplyerUserID);
            if (p2pTalkUser == null)
            {
                p2pTalkUser = m_p2pTalkUserManager.AddP2PTalkUser(userInfo);
            }

            if (p2pTalkUser != null)
            {
                p2pTalkUser.SetTalkTreeNode(p2pTalkTreeNode);
                // The instance is marked as in a call, which CloseCurrentVoiceCall later uses to
                // find the device to close.
                P2PTalkUserLoginInstance userLoginInstance = m_p2pTalkUserManager.AddLoginInstance(p2pTalkUser, command.szSourceID, command.iSourceID);
                if (userLoginInstance != null)
                {
                    userLoginInstance.VoiceCall = true;
                }

                // The history search is skipped when one was already submitted for this user.
                if (!p2pTalkUser.IsSendHistoryMsgSearch)
                {
                    p2pTalkUser.ClearHistoryMsg();
                    p2pTalkUser.ClearHistoryCombMsgs();
                    searchHistoryMsg(p2pTalkUser);
                }
            }

            m_globalParam.p2pTalkMain.LeftPanelSelectedP2PTalkPage();

            m_globalParam.MonitorMainForm.SwitchToConferenct();
            m_globalParam.MonitorMainForm.ActivateTheForm();

            // The call panel, button state and dialog change only when a conversation was found or
            // created.
            if (p2pTalkNode != null)
            {
                m_globalParam.p2pTalkMain.ShowVoiceCallPanel(true, P2PTalkNode.EVoiceCallStatus.Chating);
                p2pTalkNode.GetTalkTitleDialog().voiceCallBtnEnabled(false);
                VoiceCallDialog(p2pTalkNode, command.szSourceID, command.iSourceID, stOpenDialog.szCallID);
            }
        }

        /// <summary>
        /// Plain delegations to the conversation and user managers.
        /// </summary>
        public P2PTalkNode GetCurrentVoiceCallTalkNode()
        {
            return p2pTalkManger.GetCurrentVoiceCallTalkNode();
        }

        public P2PTalkUser FindP2PTalkUser(string userAccount)
        {
            return m_p2pTalkUserManager.FindP2PTalkUser(userAccount);
        }

        public bool IsExistUserLoginInstance(string userAccount)
        {
            return m_p2pTalkUserManager.IsExistUserLoginInstance(userAccount);
        }

        public bool IsExistUALoginInstance(string userAccount)
        {
            return m_p2pTalkUserManager.IsExistUALoginInstance(userAccount);
        }

        /// <summary>
        /// 自动选择标题栏列表中的节点
        /// </summary>
        /// <param name="p2pTalkNode"></param>
        public void AutoSelectedTreeNode(P2PTalkNode p2pTalkNode)
        {
            // Selects the tree node of the conversation's user. Only nodes typed User are matched,
            // so a node shown as UserAgent is not selected.
            if ((p2pTalkNode == null) || (m_TreeViewP2PTalk.Nodes.Count <= 0))
            {
                return;
            }

            P2PTalkTreeNode sessionNode = (P2PTalkTreeNode)m_TreeViewP2PTalk.Nodes[0];
            if (sessionNode.Nodes.Count <= 0)
            {
                return;
            }

            P2PTalkTreeNode userLoginInstanceTreeNode = findNode(sessionNode.Nodes, p2pTalkNode.szTalkUserID, P2PTalkTreeNode.P2PTalkNodeType.User);
            if (userLoginInstanceTreeNode != null)
            {
                m_TreeViewP2PTalk.SelectedNode = userLoginInstanceTreeNode;
            }
        }

    }
}
