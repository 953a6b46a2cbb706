/*
 * Keeps a WinForms tree of the signed-in session's groups and users in step with login and logout
 * events, and lets the user start, stop and retune video, audio and intercom transfers to devices
 * whose IDs start with "UA_". The tree is rebuilt from the shared group model and from a list of
 * online-user records (m_onlineUserList), and login and logout events then patch single nodes and
 * that list in place. Click, drag and context-menu handlers turn the selected device node into a
 * DialogParam through BuildUaDialogParam and pass it to the shared dialog manager. When a device
 * comes back online and retry is enabled, its waiting dialogs are queued, and a thread-pool timer
 * hands each tick to the main form, which reopens one dialog per tick. Several handlers read
 * Nodes[0] directly, so they need the root node to exist.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using SelraRix;
using static SelraRix.CuSession;
using static SelraRix.UserGroupInfo;


namespace EvneTra
{
    /// <summary>
    /// Direction values combine as bit flags. BOTH_VIDEO_AUDIO is ONLY_VIDEO | ONLY_AUDIO (2 + 8 =
    /// 10), and TALK_AUDIO is ONLY_AUDIO | TALK_SEND_AUDIO (8 + 4 = 12). This is why the direction
    /// checks further down test single bits with &amp; instead of comparing whole values.
    /// </summary>
    enum ChannelMediaDir
    {
        BOTH_VIDEO_AUDIO = 10,
        ONLY_VIDEO = 2,
        ONLY_AUDIO = 8,
        TALK_SEND_AUDIO = 4,
        TALK_AUDIO = 12
    }

    /// <summary>
    /// Holds no group or user data of its own. Groups and users come from
    /// m_globalParam.userGroupInfo, and this class mirrors them into the tree view that the parent
    /// control hands over, alongside the list of online records.
    /// </summary>
    public class PersonnalList
    {
        /// <summary>
        /// A tree node that carries the extra state the list needs. Name holds the session, group
        /// or user ID that every lookup uses, and Text holds the display label. For online users,
        /// DeviceID and Value identify which device instance the node stands for, so a user logged
        /// in on two devices gets two nodes.
        /// </summary>
        public class TreeNodePersonnal : TreeNode
        {
            /// <summary>
            /// User and UserAgent switch back and forth as a device prefixed "UA_" logs in and out.
            /// Session is used only for the root, and SuperGroup marks the group whose ID is Admin.
            /// </summary>
            public enum NodeType
            {
                Session = 0,
                SuperGroup = 1,
                Group = 2,
                User = 3,
                UserAgent = 4
            }
            private NodeType m_type;
            /// <summary>
            /// Set by the login, logout and rebuild code. It is read to tell a reusable offline
            /// node apart from one already bound to a device, and to allow dragging only for online
            /// agents.
            /// </summary>
            private bool m_bOnline;
            /// <summary>
            /// Empty on offline nodes, and set from the online record's szDevID otherwise. The
            /// "UA_" prefix on this value is what marks an agent device throughout the class.
            /// </summary>
            private string m_szDeviceID;
            /// <summary>
            /// Backs IsOpenDialog. It is true while ChangeUaNodeColor has applied a colour other
            /// than DEFAULT_COLOR, and it is used to choose between ACTIVE_COLOR and DEFAULT_COLOR
            /// whenever a node is refreshed.
            /// </summary>
            private bool m_beginTrans;
            /// <summary>
            /// Applier instance ID, taken from iApplierID or, on login, from the event's iValue.
            /// Together with DeviceID it picks out the node or record to drop on logout, and the
            /// node that findOnlineUserNode returns.
            /// </summary>
            private int m_iValue;

            /// <summary>
            /// New nodes start offline, with an empty DeviceID and IsOpenDialog false, so the
            /// colour checks in the add methods always pick DEFAULT_COLOR for a node they have just
            /// created.
            /// </summary>
            public TreeNodePersonnal(NodeType type)
            {
                m_type = type;
                m_bOnline = false;
                m_szDeviceID = string.Empty;
                m_beginTrans = false;
            }

            public NodeType GetNodeType()
            {
                return m_type;
            }

            /// <summary>
            /// Flips a user node to UserAgent when a "UA_" device logs in, and back to User when it
            /// logs out. The caller changes the icon and the context menu separately.
            /// </summary>
            public void SetNodeType(NodeType type)
            {
                m_type = type;
            }

            public bool IsOnline {
				get { return m_bOnline; } 
				set { m_bOnline = value; } 
			}

            public string DeviceID
            {
				get { return m_szDeviceID; } 
				set { m_szDeviceID = value; } 
			}

            public bool IsOpenDialog
            {
                get { return m_beginTrans; }
                set { m_beginTrans = value; }
            }

			public int Value
            {
                get { return m_iValue; }
                set { m_iValue = value; }
            }
        }

        private MonitorGlobalParam m_globalParam;
        private VideoReviewControl m_parent;
        private System.Windows.Forms.TreeView m_treeViewPersonnalList;
        /// <summary>
        /// Online-user records (GARNEMEX_UCFG_User_Online) for the current session.
        /// OnGetOnlineUserList fills it, logins append to it and logouts prune it, and a rebuild
        /// reads it to decide whether each user node is drawn online or offline.
        /// </summary>
        private System.Collections.ArrayList m_onlineUserList;
        /// <summary>
        /// Positions in the tree view's image list. Each is assigned to both ImageIndex and
        /// SelectedImageIndex, so a node's icon does not change when it is selected.
        /// </summary>
        private const int GROUP_IMAGE_IDX = 0;
        private const int USER_ONLINE_IMAGE_IDX = 1;
        private const int USER_OFFLINE_IMAGE_IDX = 2;
        private const int SESSION_ONLINE_IMAGE_IDX = 3;
        private const int SESSION_OFFLINE_IMAGE_IDX = 4;
        private const int USER_AGENT_IMAGE_IDX = 5;

        // 延时打开节点
        private System.Threading.Timer m_openDlgTimer;
        /// <summary>
        /// HandleOnlineUAOpenDlg creates the queue lazily, and ReleaseOpenDlgTimer sets it back to
        /// null and resets the index to 0. A null list therefore means no reopen run is pending,
        /// and the index moves forward by one each timer tick.
        /// </summary>
        private ArrayList m_dlgNodeList;               // 要打开的节点列表
        private int m_currentDlgNodeIndex;             // 当前打开的节点索引

        /// <summary>
        /// The delegate is built once, on the first tick, and then reused, so each BeginInvoke
        /// posts the same procOpenDlg call to the UI thread.
        /// </summary>
        private delegate void OnDelegate();
        private OnDelegate deleOpenDlg;   // 打开窗口代理

        /// <summary>
        /// The tree is sorted by the TreePersonnalListSort comparer, so nodes land in comparer
        /// order as they are added and every later Sort() call reapplies that order. The online
        /// list starts empty rather than null.
        /// </summary>
        public PersonnalList(MonitorGlobalParam globalParam, VideoReviewControl parent)
        {
            m_globalParam = globalParam;
            m_parent = parent;
            m_treeViewPersonnalList = m_parent.GetTreeViewPersonnalList();
            m_treeViewPersonnalList.Sorted = true;
            m_treeViewPersonnalList.TreeViewNodeSorter = new TreePersonnalListSort(); // 指定排序方式
            m_onlineUserList = new ArrayList();
        }

        /// <summary>
        /// Adds the root node for a session that has just logged in. A null session is ignored, and
        /// addSessionNode does not add a second root for a session name that already has one.
        /// </summary>
        public void OnSesssionLoginOk(Session session)
        {             
            if (session == null)
            {
                return;
            }
            addSessionNode(session);
        }

        /// <summary>
        /// Resets everything tied to the connection: the whole tree including the root, the online
        /// records, and any pending reopen run together with its timer.
        /// </summary>
        public void OnSessionDisconnect()
        {
            m_treeViewPersonnalList.Nodes.Clear();
            m_onlineUserList.Clear();
            ReleaseOpenDlgTimer();
        }

        public void LoadSearchUserList(System.Collections.ArrayList userList, bool bFirst)
        {
        }

        /// <summary>
        /// Forwards the request to the adapter for a non-null session. This method itself changes
        /// neither the tree nor the online list.
        /// </summary>
        public void GetOnlineUserList(Session session)
        {
            if (session == null)
            {
                return;
            }
            
            m_globalParam.IfAdapter.GetOnlineUserList(session);
        }

        /// <summary>
        /// 获取在线用户列表完成
        /// </summary>
        /// <param name="onlineUserList">在线用户列表</param>
        public void OnGetOnlineUserList(System.Collections.ArrayList onlineUserList)
        {
            // 判断是否存在在线用户
            if (onlineUserList == null || onlineUserList.Count <= 0)
            {
                // A null or empty result leaves the previous records and the tree exactly as they
                // were.
                return;
            }

            // 判断在线用户列表是否为空
            if (m_onlineUserList == null)
            {
                m_onlineUserList = new ArrayList();
            }

            // 清除之前的在线用户列表
            if (m_onlineUserList.Count > 0)
            {
                // The old list object is emptied before the field is pointed at the caller's list.
                // From then on the caller's ArrayList is itself the shared list, so later Add and
                // RemoveAt calls from login and logout change that same object.
                m_onlineUserList.Clear();
            }

            // 将获取到的在线用户列表赋值给全局的在线用户列表
            m_onlineUserList = onlineUserList;

            // 加载用户列表
            LoadUserList();

            // 在线UA用户发生改变
            if (m_globalParam.videoReview != null)
            {
                // The listener is notified after the rebuild, so it sees a tree that already
                // matches the new records.
                m_globalParam.videoReview.onUAOnlineStatusChanged();
            }
        }

        /// <summary>
        /// Rebuilds everything under the root from the group model. It creates the root from the
        /// default session if the tree is empty, clears the root's children, adds each top-level
        /// group with its subtree, sorts the tree and expands the root. Then, for each online
        /// record that matches a UserAgent node, it expands that node's ancestors so agent devices
        /// are visible without manual expansion.
        /// </summary>
        private void LoadUserList()
        {

            if (m_treeViewPersonnalList.Nodes.Count == 0)
            {
                // Needed after ClearAllNodes or a disconnect, because the next step reads Nodes[0]
                // without checking.
                addSessionNode(m_globalParam.garnemexSession.DefaultSession);
            }

            TreeNodePersonnal sessionNode = (TreeNodePersonnal)m_treeViewPersonnalList.Nodes[0];
            // Clearing first means a rebuild never duplicates groups. Any IsOpenDialog flags and
            // colours on the old user nodes are lost, and the new nodes start from DEFAULT_COLOR.
            sessionNode.Nodes.Clear();

            for (int i = 0; i < m_globalParam.userGroupInfo.m_groupList.Count; i++)
            {
                GroupInfo groupInfo = m_globalParam.userGroupInfo.m_groupList[i] as GroupInfo;
                // Drawing is suspended around each group's subtree, so the recursive adds inside
                // addGroupNode cause one repaint per top-level group.
                m_treeViewPersonnalList.BeginUpdate();
                addGroupNode(sessionNode.Nodes, groupInfo);
                m_treeViewPersonnalList.EndUpdate();
            }
            m_treeViewPersonnalList.Sort();
            sessionNode.Expand();
            
            // 展开在线UA用户父节点
            if (m_onlineUserList != null)
            {
                // Only UserAgent nodes are searched, so records from ordinary devices expand
                // nothing. findNode returns the first depth-first match, so each record expands at
                // most one chain of ancestors.
                foreach (GARNEMEX_UCFG_User_Online user in m_onlineUserList)
                {
                    TreeNodePersonnal node = findNode(m_treeViewPersonnalList.Nodes[0].Nodes, user.sUserId, TreeNodePersonnal.NodeType.UserAgent);
                    if (node != null)
                    {
                        TreeNode pNode = node.Parent;
                        while (pNode != null)
                        {
                            pNode.Expand();
                            pNode = pNode.Parent;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 删除组
        /// </summary>
        /// <param name="groupInfo">组信息</param>
        public void OnDeleteGroup(GroupInfo groupInfo)
        {
            if (groupInfo == null)
            {
                return;
            }

            // The group is removed from whichever list owns it, either its parent's childGroupList
            // or the top-level m_groupList, before the tree is touched, so a later rebuild will
            // not bring it back.
            if (groupInfo.parentInfo != null)
            {
                groupInfo.parentInfo.childGroupList.Remove(groupInfo);
            }
            else
            {
                m_globalParam.userGroupInfo.m_groupList.Remove(groupInfo);
            }

            // 查找组节点
            TreeNodePersonnal groupNode = findNode(m_treeViewPersonnalList.Nodes[0].Nodes, groupInfo.id, TreeNodePersonnal.NodeType.Group);
            // The search matches Group-type nodes only. A node that is found is removed from its
            // parent's collection, or from the root's children if it has no parent.
            if (groupNode != null)
            {
                if (groupNode.Parent != null)
                {
                    groupNode.Parent.Nodes.Remove(groupNode);
                }
                else
                {
                    m_treeViewPersonnalList.Nodes[0].Nodes.Remove(groupNode);
                }
            }
        }

        /// <summary>
        /// 删除用户
        /// </summary>
        /// <param name="userInfo">用户信息</param>
        public void OnDeleteUser(UserInfo usrInfo)
        {
            if (usrInfo == null)
            {
                return;
            }

            // usrInfo.groupInfo must be set. The user leaves its group's list first, so a later
            // rebuild does not add the user again.
            usrInfo.groupInfo.userList.Remove(usrInfo);

            TreeNodePersonnal.NodeType type = TreeNodePersonnal.NodeType.User;

            // 查找用户节点
            TreeNodePersonnal node = findNode(m_treeViewPersonnalList.Nodes[0].Nodes, usrInfo.id, type);
            // findNode returns the first User-type node with this ID in depth-first order,
            // ignoring case. A node currently typed UserAgent does not match, and only that single
            // node is removed.
            if (node != null)
            {
                node.Parent.Nodes.Remove(node);
            }
        }

        /// <summary>
        /// 用户上下线事件
        /// </summary>
        /// <param name="source">触发事件的用户</param>
        public void OnUserLoginOut(GARNEMEX_Event_Source source)
        {
            //判断登入ID是否为空
            if (source.szID.Length <= 0 || (source.iEventType != (int)GARNEMEX_EVENT.GARNEMEX_EVENT_USER_LOGIN && source.iEventType != (int)GARNEMEX_EVENT.GARNEMEX_EVENT_USER_LOGOUT))
            {
                // Events with an empty user ID, and events of any type other than login or logout,
                // are dropped here, so the two branches below cover every remaining case.
                return;
            }

            //用户登入
            if (source.iEventType == (int)GARNEMEX_EVENT.GARNEMEX_EVENT_USER_LOGIN)
            {
                onUserLogin(source);
            }
            else if (source.iEventType == (int)GARNEMEX_EVENT.GARNEMEX_EVENT_USER_LOGOUT)	//用户登出
            {
                // Logout handling starts its lookups at Nodes[0], so nothing is done while the
                // tree has no root.
                if (m_treeViewPersonnalList.Nodes.Count <= 0)
                {
                    return;
                }
                onUserLogout(source);
            }
        }

        /// <summary>
        /// 用户上线
        /// </summary>
        /// <param name="source">触发事件的用户</param>
        private void onUserLogin(GARNEMEX_Event_Source source)
        {
            //查找登入用户的树结点节点
            TreeNodePersonnal groupNode = findGroupNode(source.szID);
            // findGroupNode returns the group node recorded in the model during the last rebuild.
            // For an unknown user ID, or a group that was never loaded, the whole login is
            // skipped, including the online-record list.
            if (groupNode != null)
            {
                // Counts the direct children whose name equals this ID (case-sensitive), which is
                // how many device nodes the user already has in this group.
                int count = 0;
                //统计登入用户groupNode节点下的子节点数
                foreach (TreeNode tn in groupNode.Nodes)
                {
                    if (source.szID.Equals(tn.Name))
                    {
                        count++;
                    }
                }

                // The online record is built from the event: iValue becomes the applier ID and
                // szDevID the device. RemoveOfflineUser later matches these same three fields on
                // logout.
                GARNEMEX_UCFG_User_Online onlineUser = new GARNEMEX_UCFG_User_Online();
                onlineUser.iApplierID = source.iValue;
                onlineUser.iStatus = 1;
                onlineUser.sUserId = source.szID;
                onlineUser.szDevID = source.szDevID;

                // A single existing node is reused only while it is still offline. With zero nodes
                // (for example when offline users are hidden), with several, or with one already
                // online, control falls through and a new node is added. Example: a user online on
                // device A logs in on device B; the count is 1 but that node is online, so a
                // second node appears.
                if (count == 1) //设备上线
                {
                    TreeNodePersonnal userNode = findUserNode(groupNode, source.szID);
                    if (userNode != null && !userNode.IsOnline)
                    {
                        userNode.DeviceID = source.szDevID;
                        userNode.Value = source.iValue;
                        // A device ID starting with "UA_" turns the node into a UserAgent with the
                        // agent icon and context menu. Every ancestor is then expanded so the node
                        // shows.
                        if (source.szDevID.StartsWith("UA_"))   // UA设备上线
                        {
                            userNode.SetNodeType(TreeNodePersonnal.NodeType.UserAgent);
                            userNode.SelectedImageIndex = userNode.ImageIndex = USER_AGENT_IMAGE_IDX;
                            userNode.ContextMenuStrip = m_parent.GetUaContextMenuStrip();

                            // 展开UA用户父节点
                            TreeNode pNode = userNode.Parent;
                            while (pNode != null)
                            {
                                pNode.Expand();
                                pNode = pNode.Parent;
                            }
                        }
                        else    // 普通终端设备上线
                        {
                            userNode.SelectedImageIndex = userNode.ImageIndex = USER_ONLINE_IMAGE_IDX;
                        }
                        // The colour follows IsOpenDialog, which survives on a reused node, so a
                        // node that still has an open dialog is shown as active again.
                        if (userNode.IsOpenDialog)
                        {
                            userNode.ForeColor = VideoReviewControl.ACTIVE_COLOR;
                        }
                        else
                        {
                            userNode.ForeColor = VideoReviewControl.DEFAULT_COLOR;
                        }
                        userNode.IsOnline = true;
                        // The record is added only after the node is marked online. The return at
                        // the end of this branch keeps the add-a-new-node path below from also
                        // running.
                        m_onlineUserList.Add(onlineUser);

                        // 如果是UA用户，更新在线UA列表
                        if (source.szDevID.StartsWith("UA_"))   
                        {
                            // For agent devices the listener is told first, and then this user's
                            // waiting dialogs are queued for reopening through HandleOnlineUAUser.
                            if (m_globalParam.videoReview != null)
                            {
                                m_globalParam.videoReview.onUAOnlineStatusChanged();
                            }

                            // 处理UA用户上线
                            HandleOnlineUAUser(source);
                        }
                        return;
                    }
                }

                //添加在线用户
                ArrayList arrayListUser = new ArrayList();
                // addOnlineUserNode takes a list, so the single record is wrapped in one. That
                // method still skips the record if the user is unknown to the model or its status
                // is not the online status.
                arrayListUser.Add(onlineUser);
                addOnlineUserNode(groupNode.Nodes, arrayListUser);
                m_onlineUserList.Add(onlineUser);

                // 如果是UA用户，更新在线UA列表
                if (source.szDevID.StartsWith("UA_"))
                {
                    if (m_globalParam.videoReview != null)
                    {
                        m_globalParam.videoReview.onUAOnlineStatusChanged();
                    }

                    // 处理UA用户上线
                    HandleOnlineUAUser(source);
                }        
            }
        }

        /// <summary>
        /// 用户下线
        /// </summary>
        /// <param name="source">触发事件的用户</param>
        private void onUserLogout(GARNEMEX_Event_Source source)
        {
            // 如果是UA用户，更新在线UA列表
            if (source.szDevID.StartsWith("UA_"))
            {
                // The listener is told before the tree changes, and it is told even if the user's
                // group node is not found below.
                if (m_globalParam.videoReview != null)
                {
                    m_globalParam.videoReview.onUAOnlineStatusChanged();
                }
            }

            //查找登出用户属于哪个组的节点
            TreeNodePersonnal groupNode = findGroupNode(source.szID);
            if (groupNode != null)
            {
                // Same case-sensitive count of same-named children as on login; the count decides
                // whether the node is kept offline or removed.
                int count = 0;
                foreach (TreeNode tn in groupNode.Nodes)
                {
                    if (source.szID.Equals(tn.Name))
                    {
                        count++;
                    }
                }

                // If the group has no node for this ID, nothing changes, not even the
                // online-record list.
                if (count == 0)
                {
                    return;
                }

                // A single node is kept and switched to offline rather than removed, so the user
                // stays listed. A User-type node is looked for first; only if none exists is a
                // UserAgent node reverted to User, stripped of its menu, and its dialogs handled
                // through HandleOfflineUAUser.
                if (count == 1)
                {
                    // This search covers the whole tree under the root rather than only groupNode,
                    // and it matches the ID ignoring case.
                    TreeNodePersonnal userNode = findNode(m_treeViewPersonnalList.Nodes[0].Nodes, source.szID, TreeNodePersonnal.NodeType.User);
                    if (userNode != null)
                    {
                        userNode.IsOnline = false;
                        userNode.SelectedImageIndex = userNode.ImageIndex = USER_OFFLINE_IMAGE_IDX;
                    }
                    else
                    {
                        userNode = findNode(m_treeViewPersonnalList.Nodes[0].Nodes, source.szID, TreeNodePersonnal.NodeType.UserAgent);
                        if (userNode != null)
                        {
                            userNode.IsOnline = false;
                            userNode.SetNodeType(TreeNodePersonnal.NodeType.User);
                            userNode.SelectedImageIndex = userNode.ImageIndex = USER_OFFLINE_IMAGE_IDX;
                            userNode.ContextMenuStrip = null;

                            // 处理UA下线
                            HandleOfflineUAUser(source);
                        }
                    }
                }
                else
                {
                    // With several nodes, only the one whose ID, device ID and Value all match the
                    // event is removed, and the user's other devices stay online.
                    // HandleOfflineUAUser runs for that node whatever its device prefix, and the
                    // loop stops at the first match.
                    for (int i = 0; i < groupNode.Nodes.Count; i++)
                    {
                        TreeNodePersonnal userNode = groupNode.Nodes[i] as TreeNodePersonnal;
                        if (userNode.Name.Equals(source.szID) && userNode.DeviceID.Equals(source.szDevID) && userNode.Value == source.iValue)
                        {
                            groupNode.Nodes.RemoveAt(i);
                            // 处理UA下线
                            HandleOfflineUAUser(source);
                            break;
                        }
                    }
                }

                //移除在线用户列表
                RemoveOfflineUser(source);
            }
        }

        /// <summary>
        /// 释放打开对话框的定时器
        /// </summary>
        private void ReleaseOpenDlgTimer()
        { 
            // The queue and index are reset before the timer is disposed. A tick already posted to
            // the UI thread then finds a null list and calls this method again, which finds the
            // timer field already null and has nothing left to dispose.
            m_dlgNodeList = null;
            m_currentDlgNodeIndex = 0;

            if (m_openDlgTimer != null)
            {
                m_openDlgTimer.Dispose();
                m_openDlgTimer = null;
            }
        }

        /// <summary>
        /// 处理UA用户下线
        /// </summary>
        /// <param name="source">事件类型</param>
        private void HandleOfflineUAUser(GARNEMEX_Event_Source source)
        {
            // Every agent lookup in this class uses channel 0 and the default session name. A null
            // result, caused by an empty ID, ends the call.
            SelraRix.DialogParam dlgParam = BuildUaDialogParam(m_globalParam.garnemexSession.DefaultSessionName, source.szID, source.szDevID, 0);
            if (dlgParam == null)
            {
                return;
            }

            // 查找所有代表该UA用户的窗口节点
            ArrayList dlgNodeList = m_globalParam.dialogManager.FindDialogNodeWithOfflineUAData(dlgParam);
            // 是否轮询
            if (m_globalParam.config.PuRetry && dlgNodeList != null)
            {
                // Nothing happens unless the PuRetry setting is on. Talk-only dialogs get
                // HandleOfflineUAUser and are skipped after that. Dialogs with a play window also
                // get HandleOfflineUAUser. Any non-talk-only dialog whose MediaDirection has the
                // TALK_SEND_AUDIO bit (4) is then marked ManuallyClose and closed.
                for (int i = 0; i < dlgNodeList.Count; i++)
                {
                    DialogNode dlgNode = (DialogNode)dlgNodeList[i];
                    if (dlgNode == null)
                    {
                        continue;
                    }

                    if (dlgNode.GetDialogParam().IsTalkOnly())
                    {
                        dlgNode.HandleOfflineUAUser();
                        continue;
                    }

                    if (dlgNode.GetDialogParam().PlayControl != null)
                    {
                        dlgNode.HandleOfflineUAUser();
                    }
                    // Example: TALK_AUDIO is 12, and 12 & 4 = 4, so such a dialog is closed;
                    // BOTH_VIDEO_AUDIO is 10, and 10 & 4 = 0, so that dialog is kept.
                    if ((dlgNode.GetDialogParam().MediaDirection & (int)ChannelMediaDir.TALK_SEND_AUDIO) == (int)ChannelMediaDir.TALK_SEND_AUDIO)
                    {
                        if (dlgNode != null)
                        {
                            // The flag is set before CloseDialog is called, so it is already in
                            // place when the manager closes the dialog.
                            dlgNode.ManuallyClose = true;
                        }
                        m_globalParam.dialogManager.CloseDialog(dlgNode);
                    }                   
                }
            }
        }

        /// <summary>
        /// 延时打开处理
        /// </summary>
        private void procOpenDlg()
        {
            // Runs on the UI thread and handles one dialog per timer tick. Example with three
            // queued nodes and the 2500 ms period: the ticks at 0, 2.5 and 5 s handle indexes 0, 1
            // and 2, and the tick at 7.5 s finds index 3 >= Count 3 and releases the timer. Nodes
            // queued in the meantime are picked up, because Count is read on every tick.
            if (m_dlgNodeList != null)
            {
                if (m_currentDlgNodeIndex >= m_dlgNodeList.Count)
                {
                    ReleaseOpenDlgTimer();
                    return;
                }

                DialogNode dlgNode = (DialogNode)m_dlgNodeList[m_currentDlgNodeIndex];
                // Checked again at tick time, because the dialog may have been opened since it was
                // queued. Such a node is skipped, but it still uses up a tick.
                if (dlgNode != null && !m_globalParam.dialogManager.IsOpenDialog(dlgNode))
                {
                    dlgNode.HandleOnlineUAUser();
                }
                m_currentDlgNodeIndex++;
            }
            else
            {
                ReleaseOpenDlgTimer();
            }
        }

        /// <summary>
        /// 打开窗口计时器
        /// </summary>
        /// <param name="state">数据</param>
        private void openDlgTimer(object state)
        {
            // System.Threading.Timer calls this on a thread-pool thread, so it touches no tree or
            // dialog state itself. It posts procOpenDlg to the main form with BeginInvoke, which
            // returns without waiting. While the main form has no window handle, the tick is
            // simply dropped.
            if (m_globalParam != null)
            {
                if (m_globalParam.mainForm != null)
                {
                    if (m_globalParam.mainForm.IsHandleCreated)
                    {
                        if (deleOpenDlg == null)
                        {
                            deleOpenDlg = delegate 
                            {
                                procOpenDlg();
                            };
                        }
                        m_globalParam.mainForm.BeginInvoke(deleOpenDlg);
                    }
                }
            }
        }

        /// <summary>
        /// 打开对话框
        /// </summary>
        public void DelayOpenDlg()
        {
            // 判断是否已经存在定时器，如果存在不启动新的定时器
            if (m_openDlgTimer == null)
            {
                // Only one timer runs at a time. The index is reset only when a new timer is
                // created, so calling this during a run does not restart the queue.
                m_currentDlgNodeIndex = 0;
                // 启动2.5秒定时器
                m_openDlgTimer = new System.Threading.Timer(new TimerCallback(openDlgTimer));
                // Change(0, 2500) fires the first tick at once and then every 2500 ms, until
                // ReleaseOpenDlgTimer disposes the timer.
                m_openDlgTimer.Change(0, 2500);
            }
        }

        /// <summary>
        /// 处理在线UA打开对话框
        /// </summary>
        /// <param name="dlgNode">对话框节点</param>
        private void HandleOnlineUAOpenDlg(DialogNode dlgNode)
        {
            // Appends to the queue, and starts the timer only if none is running. A timer that is
            // already running reaches the new entry, because procOpenDlg compares the index with
            // the current Count.
            if (m_dlgNodeList == null)
            {
                m_dlgNodeList = new ArrayList();
            }
            m_dlgNodeList.Add(dlgNode);

            if (m_openDlgTimer == null)
            {
                DelayOpenDlg();
            }
        }

        /// <summary>
        /// 处理UA用户上线 还原传输
        /// </summary>
        /// <param name="source">事件类型</param>
        private void HandleOnlineUAUser(GARNEMEX_Event_Source source)
        {
            SelraRix.DialogParam dlgParam = BuildUaDialogParam(m_globalParam.garnemexSession.DefaultSessionName, source.szID, source.szDevID, 0);
            if (dlgParam == null)
            {
                return;
            }

            // 查找所有代表该UA用户的窗口节点
            ArrayList dlgNodeList = m_globalParam.dialogManager.FindDialogNodeWithOnlineUAData(dlgParam);
            // 是否轮询
            if (m_globalParam.config.PuRetry && dlgNodeList != null)
            {
                // As on the offline path, nothing happens unless PuRetry is on. Only dialog nodes
                // whose DeviceID is still empty are taken; each gets the new device's ID. Those
                // that are talk-only or have a play window are queued for delayed opening if the
                // manager does not report them open.
                for (int i = 0; i < dlgNodeList.Count; i++)
                {
                    DialogNode dlgNode = (DialogNode)dlgNodeList[i];
                    if (dlgNode != null && dlgNode.GetDialogParam().DeviceID == string.Empty)
                    {
                        dlgNode.GetDialogParam().DeviceID = source.szDevID;
                        if (dlgNode.GetDialogParam().IsTalkOnly())
                        {
                            if (!m_globalParam.dialogManager.IsOpenDialog(dlgNode))
                            {
                                HandleOnlineUAOpenDlg(dlgNode);
                            }
                        }
                        else if (dlgNode.GetDialogParam().PlayControl != null)
                        {
                            // 如果对话框正好选中，将选中的对话框置为空
                            // 防止上层拿传输通道关闭的视频播放器窗口进行处理
                            if (m_globalParam.monitors.SelectedDlg == dlgNode.GetDialogParam().PlayControl)
                            {
                                m_globalParam.monitors.SelectedDlg = null;
                            }

                            if (!m_globalParam.dialogManager.IsOpenDialog(dlgNode))
                            {
                                HandleOnlineUAOpenDlg(dlgNode);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 移除离线用户
        /// </summary>
        /// <param name="source">事件类型</param>
        private void RemoveOfflineUser(GARNEMEX_Event_Source source) 
        {
            // Removes only the first record whose user ID, device ID and applier ID all match the
            // event, which are exactly the fields onUserLogin copied into it, so the user's
            // records for other devices stay.
            if (m_onlineUserList != null)
            {
                for (int i = 0; i < m_onlineUserList.Count; i++)
                {
                    GARNEMEX_UCFG_User_Online user = (GARNEMEX_UCFG_User_Online)m_onlineUserList[i];
                    if (user.sUserId.Equals(source.szID) && user.szDevID.Equals(source.szDevID) && user.iApplierID == source.iValue)
                    {
                        m_onlineUserList.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 更新人员列表
        /// </summary>
        /// <param name="bHideOfflineUa">是否显示离线UA</param>
        public void UpdateTreeNode(bool bHideOfflineUa)
        {
            // Rebuilds the whole list through LoadUserList when a default session exists; without
            // one there is no root to rebuild under.
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            
            LoadUserList();
        }

        /// <summary>
        /// 更新组节点
        /// </summary>
        /// <param name="groupNode">组节点</param>
        private void UpdateGroupNode(TreeNodePersonnal groupNode)
        {
            // Removes offline user nodes from a group subtree, recursing into Group and SuperGroup
            // children. After each removal the index goes back to 0 because the collection has
            // shifted. Example with [A offline, B online, C offline]: A is removed and the scan
            // restarts at B, then C is removed and the scan restarts and ends after B. Subgroups
            // already cleaned are visited again on each restart.
            if (groupNode == null)
            {
                return;
            }

            int i = 0;
            while (i < groupNode.Nodes.Count)
            {
                TreeNodePersonnal node = groupNode.Nodes[i] as TreeNodePersonnal;
                // Children that are not TreeNodePersonnal are stepped over untouched.
                if (node == null)
                {
                    ++i;
                    continue;
                }

                if (IsGroupNode(node))
                {
                    UpdateGroupNode(node);
                }
                else
                {
                    if (!node.IsOnline)
                    {
                        node.Remove();
                        i = 0;
                        continue;
                    }
                }
                ++i;
            }
        }   

        /// <summary>
        /// 是否为组节点
        /// </summary>
        /// <param name="node">节点</param>
        /// <returns></returns>
        private bool IsGroupNode(TreeNodePersonnal node)
        {
            if (node == null)
            {
                return false;
            }

            // SuperGroup counts as a group here, so the Admin group's subtree is also walked by
            // UpdateGroupNode.
            return (node.GetNodeType() == TreeNodePersonnal.NodeType.Group || node.GetNodeType() == TreeNodePersonnal.NodeType.SuperGroup);
        }

        /// <summary>
        /// 更行在线UA用户
        /// </summary>
        private void UpdateOnlineUaNode() 
        {
            // Reapplies online state from the records to nodes that already exist, and adds no
            // nodes. findUserNode looks only at the direct children of the user's group node and
            // takes the first match, so a user with several device nodes gets only that first node
            // updated, and the last matching record wins.
            if (m_onlineUserList == null || m_onlineUserList.Count <= 0)
            {
                return;
            }

            for (int i = 0; i < m_onlineUserList.Count; i++)
            {
                GARNEMEX_UCFG_User_Online user = (GARNEMEX_UCFG_User_Online)m_onlineUserList[i];
                TreeNodePersonnal node = findUserNode(user.sUserId);
                if (node != null && user.iStatus == (int)GARNEMEX_UserStatus.GARNEMEX_USRSTA_ONLINE)
                {
                    if (user.szDevID.StartsWith("UA_"))
                    {
                        node.SetNodeType(TreeNodePersonnal.NodeType.UserAgent);
                        node.DeviceID = user.szDevID;
                        node.SelectedImageIndex = node.ImageIndex = USER_AGENT_IMAGE_IDX;
                        node.ContextMenuStrip = m_parent.GetUaContextMenuStrip();
                        if (node.IsOpenDialog)
                        {
                            node.ForeColor = VideoReviewControl.ACTIVE_COLOR;
                        }
                        else
                        {
                            node.ForeColor = VideoReviewControl.DEFAULT_COLOR;
                        }

                        // 展开UA用户父节点
                        TreeNode pNode = node.Parent;
                        while (pNode != null)
                        {
                            pNode.Expand();
                            pNode = pNode.Parent;
                        }
                    }
                    else
                    {
                        node.SelectedImageIndex = node.ImageIndex = USER_ONLINE_IMAGE_IDX;
                    }
                    node.IsOnline = true;
                }
            }

            // 排序节点
            m_treeViewPersonnalList.Sort();
        }

        /// <summary>
        /// 停止用户列表
        /// </summary>
        public void ClearUserNodes()
        {
			// Keeps the root node and drops all groups and users, so a later LoadUserList can
			// rebuild under the same root.
			if (m_treeViewPersonnalList.Nodes.Count <= 0)
            {
				return;
			}
			
			TreeNodePersonnal sessionNode = (TreeNodePersonnal)m_treeViewPersonnalList.Nodes[0];
            if (sessionNode != null && sessionNode.Nodes.Count > 0)
            {
                sessionNode.Nodes.Clear();
            }
        }

        public void ClearAllNodes()
        {
            // Removes the root as well. LoadUserList recreates it from the default session, but
            // logout events are ignored until a root exists again.
            if (m_treeViewPersonnalList.Nodes.Count <= 0)
            {
                return;
            }
            m_treeViewPersonnalList.Nodes.Clear();
        }
        
        /// <summary>
        /// Owner-draw handler: it paints the selection background and then draws the label itself.
        /// The node text is split on the characters '[', '|' and ']' with empty parts removed, so
        /// "Alice[|](u01)" becomes "Alice" and "(u01)". A one-part label is drawn in black; a
        /// two-part label is drawn as the name followed by a gray ID suffix.
        /// </summary>
        public void OnTreeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // Nodes without text are left unpainted.
            if (e == null || e.Node == null || string.IsNullOrEmpty(e.Node.Text))
            {
                return;
            }
            
            // The state must equal Focused | Selected exactly. Otherwise the node gets a different
            // fill only if it is the tree's SelectedNode, compared by reference.
            if (e.State == (TreeNodeStates.Focused | TreeNodeStates.Selected))   // 焦点，选中
            {		
				Brush brush = new SolidBrush(Color.FromArgb(4,127,222));
				e.Graphics.FillRectangle(brush, e.Node.Bounds);
            }
            else if (e.Node == m_treeViewPersonnalList.SelectedNode)   // 选中
            {
                Brush brush = new SolidBrush(Color.FromArgb(0, 180, 255));
				e.Graphics.FillRectangle(brush, e.Node.Bounds);
            }
            
            char[] splitTokens = "[|]".ToCharArray();
            string[] strArray = e.Node.Text.Split(splitTokens, StringSplitOptions.RemoveEmptyEntries);
            // 计算文字居中坐标
            Font font = m_treeViewPersonnalList.Font;
            SizeF textSize = e.Graphics.MeasureString(strArray[0], font);
            // The text is centred vertically. For example, with node bounds 20 px high and text 14
            // px high, the label starts 3 px below the top, since (20 - 14) / 2 = 3.
            PointF drawPoint = new PointF(e.Node.Bounds.Location.X, e.Node.Bounds.Location.Y + (e.Node.Bounds.Height - textSize.Height) / 2);

            // bug8938
            // 本来这里自定义画图不应该做任何判断，但是treeview的节点会偶尔计算出错（或者是图形接口传入的参数不对），导致节点的bounds为负数，然后出问题。
            // 一层的说明都是oem的，所以只有两种情况下需要处理，第二种情况是oem的。一个特征区别就是，根组节点到下面节点层级比较深，oem的比较浅。
            // 原本逻辑少点了判断，作了修改，2015-3-4

            // 将UA的显示成不同的颜色
            if (strArray.Length > 1)
            {                
                // Nodes coloured ACTIVE_COLOR are drawn in bold SimSun 9 with the name in green.
                // The size is measured again with the bold font, so the centring and the ID's
                // offset match the wider text.
                if (((PersonnalList.TreeNodePersonnal)e.Node).ForeColor == VideoReviewControl.ACTIVE_COLOR)
                {
                    font = new Font("SimSun", 9, FontStyle.Bold);
                    textSize = e.Graphics.MeasureString(strArray[0], font);
                    // 计算文字居中坐标
                    drawPoint = new PointF(e.Node.Bounds.Location.X, e.Node.Bounds.Location.Y + (e.Node.Bounds.Height - textSize.Height) / 2);
                    e.Graphics.DrawString(strArray[0], font, Brushes.Green, drawPoint);
                    // The ID starts at the measured name width minus 5 px, so it sits right after
                    // the name.
                    e.Graphics.DrawString(strArray[1], font, Brushes.Gray, new PointF(e.Node.Bounds.Left + textSize.Width-5, e.Node.Bounds.Top + (e.Node.Bounds.Height - textSize.Height) / 2));
                }
                else
                {
                    // A two-part label that is not active is drawn only when the node's X is
                    // greater than its parent's; otherwise nothing is painted for it.
                    if (e.Node.Bounds.X > e.Node.Parent.Bounds.X)
                    {
                        e.Graphics.DrawString(strArray[0], font, Brushes.Black, drawPoint);
                        e.Graphics.DrawString(strArray[1], font, Brushes.Gray, new PointF(e.Node.Bounds.Left + textSize.Width - 5, e.Node.Bounds.Top + (e.Node.Bounds.Height - textSize.Height) / 2));
                    }
                }
            }
            else
            {
                // oem改动点
                if (e.Node.Parent == null)
                {
                    // A one-part root label is drawn only at X >= 0, and a one-part child label
                    // only when it sits to the right of its parent.
                    if (e.Node.Bounds.X >= 0)
                    {
                        e.Graphics.DrawString(strArray[0], font, Brushes.Black, drawPoint);
                    }
                }

                // oem改动点
                if (e.Node.Parent != null)
                {
                    if (e.Node.Bounds.X > e.Node.Parent.Bounds.X)
                    {
                        e.Graphics.DrawString(strArray[0], font, Brushes.Black, drawPoint);
                    }
                }
            }
        }

        /// <summary>
        /// 添加会话结点
        /// </summary>
        /// <param name="session"> Session </param>
        private void addSessionNode(Session session)
        {
            //查找会话节点
            TreeNodePersonnal selectGroupNode;

            // Roots are keyed by session name, so a second call for the same session returns
            // early. The label shown is the session's alias.
            selectGroupNode = getSessionNode(session.Name);
            if (selectGroupNode != null)
            {
                return;
            }

            //添加会话根节点
            selectGroupNode = new TreeNodePersonnal(TreeNodePersonnal.NodeType.Session);
            selectGroupNode.Text = session.Alias;
            selectGroupNode.Name = session.Name;
            selectGroupNode.SelectedImageIndex = selectGroupNode.ImageIndex = SESSION_ONLINE_IMAGE_IDX;
            m_treeViewPersonnalList.Nodes.Add(selectGroupNode);

            // The tree view is made visible once it has a root to show.
            if (!m_treeViewPersonnalList.Visible)
            {
                m_treeViewPersonnalList.Visible = true;
            }
        }

        /// <summary>
        /// 获取会话节点
        /// </summary>
        /// <param name="szSessionName">会话名称</param>
        /// <returns></returns>
        private TreeNodePersonnal getSessionNode(string szSessionName)
        {
            if (m_treeViewPersonnalList == null)
            {
                return null;
            }

            // Exact, case-sensitive name match among the top-level nodes only.
            for (int i = 0; i < m_treeViewPersonnalList.Nodes.Count; i++)
            {
                if ((m_treeViewPersonnalList.Nodes[i] as TreeNodePersonnal).Name.Equals(szSessionName))
                {
                    return m_treeViewPersonnalList.Nodes[i] as TreeNodePersonnal;
                }
            }
            return null;
        }

        /// <summary>
        /// 添加组节点
        /// </summary>
        /// <param name="parentNodes"> TreeView父节点</param>
        /// <param name="group">GroupInfo组信息</param>
        /// <returns></returns>
        private TreeNodePersonnal addGroupNode(TreeNodeCollection parentNodes, GroupInfo group)
        {
            // Builds one group's node and, recursively, its subgroups and users. A group whose ID
            // is Admin, in any case, becomes a SuperGroup node.
            TreeNodePersonnal groupNode;
            //如果是超级组，特殊处理
            if (group.id.Equals("Admin", StringComparison.CurrentCultureIgnoreCase))
            {
                groupNode = new TreeNodePersonnal(TreeNodePersonnal.NodeType.SuperGroup);
            }
            else
            {
                groupNode = new TreeNodePersonnal(TreeNodePersonnal.NodeType.Group);
            }
            groupNode.Text = group.Name;
            groupNode.Name = group.id;
            groupNode.ImageIndex = groupNode.SelectedImageIndex = GROUP_IMAGE_IDX;

            if (group.childGroupList.Count > 0 || group.userList.Count > 0)
            {
                //添加组节点的所有子节点
                for (int i = 0; i < group.childGroupList.Count; i++)
                {
                    GroupInfo childGroup = group.childGroupList[i] as GroupInfo;
                    // With LinkGroup set, subgroups nest under this group's node. Otherwise they
                    // are added to parentNodes, at the same level this group would occupy.
                    if (group.LinkGroup)
                    {
                        addGroupNode(groupNode.Nodes, childGroup);
                    }
                    else
                    {
                        addGroupNode(parentNodes, childGroup);
                    }
                }

                //添加组子节点的所有用户节点
                for (int i = 0; i < group.userList.Count; i++)
                {
                    UserInfo user = group.userList[i] as UserInfo;
                    // A user with one or more online records gets one node per record through
                    // addOnlineUserNode. A user with none gets an offline node, unless offline
                    // users are hidden.
                    ArrayList onlineUserList = getOnlineUserListByAccount(user.id);
                    if (onlineUserList.Count > 0)
                    {
                        addOnlineUserNode(groupNode.Nodes, onlineUserList);
                    }
                    else
                    {
                        addOfflineUserNode(groupNode.Nodes, user);
                    }
                }
            }

            // The model keeps a reference to this node whether or not it is attached to the tree.
            // findGroupNode and findUserNode rely on that reference when handling logins and
            // logouts.
            group.personListTreeNode = groupNode;

            // Only a LinkGroup group's own node is added to the tree. For other groups the node
            // holds just its users and is not attached.
            if (group.LinkGroup)
            { 
                parentNodes.Add(groupNode);
            }           
            return groupNode;
        }

        /// <summary>
        /// 获取在线用户信息列表
        /// </summary>
        /// <param name="userAccount">用户账户</param>
        /// <returns></returns>
        private ArrayList getOnlineUserListByAccount(string userAccount)
        {
            // Collects every record for the account using a case-sensitive ID match, so a user
            // logged in on two devices yields two records. It returns an empty list, never null.
            ArrayList arrayList = new ArrayList();
            foreach (GARNEMEX_UCFG_User_Online onlineUser in m_onlineUserList)
            {
                if (onlineUser.sUserId.Equals(userAccount))
                {
                    arrayList.Add(onlineUser);
                }
            }
            return arrayList;
        }

        /// <summary>
        /// 添加在线用户节点
        /// </summary>
        /// <param name="parentNodes">TreeView父节点</param>
        /// <param name="onlineUserList">在线用户列表</param>
        private void addOnlineUserNode(TreeNodeCollection parentNodes, ArrayList onlineUserList)
        {
            // Creates one node per record. Records for user IDs unknown to the model, or with a
            // status other than online, are skipped.
            foreach (GARNEMEX_UCFG_User_Online onlineUser in onlineUserList)
            {
                UserInfo user = m_globalParam.userGroupInfo.getUser(onlineUser.sUserId);

                if (user != null)
                {
                    if (onlineUser.iStatus != (int)GARNEMEX_UserStatus.GARNEMEX_USRSTA_ONLINE)
                    {
                        continue;
                    }

                    TreeNodePersonnal userNode = new TreeNodePersonnal(TreeNodePersonnal.NodeType.User);
                    // The label format is Name[|](ID), which OnTreeView_DrawNode and
                    // findOnlineUserInfo split apart again. For example, name Alice and ID u01
                    // give "Alice[|](u01)".
                    userNode.Text = string.Format("{0}[|]({1})", user.Name, onlineUser.sUserId);
                    userNode.Name = onlineUser.sUserId;
                    userNode.SelectedImageIndex = userNode.ImageIndex = USER_ONLINE_IMAGE_IDX;
                    userNode.DeviceID = onlineUser.szDevID;                    
                    userNode.Value = onlineUser.iApplierID; // 申请者实例ID
                    // A device ID with the "UA_" prefix turns the node into a UserAgent with the
                    // agent icon and context menu.
                    if (onlineUser.szDevID.StartsWith("UA_"))
                    {
                        userNode.SetNodeType(TreeNodePersonnal.NodeType.UserAgent);
                        userNode.SelectedImageIndex = userNode.ImageIndex = USER_AGENT_IMAGE_IDX;
                        userNode.ContextMenuStrip = m_parent.GetUaContextMenuStrip();                        
                    }
                    if (userNode.IsOpenDialog)
                    {
                        userNode.ForeColor = VideoReviewControl.ACTIVE_COLOR;
                    }
                    else
                    {
                        userNode.ForeColor = VideoReviewControl.DEFAULT_COLOR;
                    }

                    userNode.IsOnline = true;
                    parentNodes.Add(userNode);
                }
            }
        }

        /// <summary>
        /// 添加离线用户节点
        /// </summary>
        /// <param name="parentNodes">TreeView父节点</param>
        /// <param name="user">用户信息</param>
        private void addOfflineUserNode(TreeNodeCollection parentNodes, UserInfo user)
        {
            //如果不显示离线用户返回
            if (m_parent.GetIsNoDisplayOfflinePU())
            {
                // When the parent control hides offline devices, no node is created, and the user
                // is absent from the tree until a login adds one.
                return;
            }

            // Offline nodes keep an empty DeviceID and a Value of 0, and they use the user's model
            // ID both as Name and as the label suffix.
            TreeNodePersonnal userNode = new TreeNodePersonnal(TreeNodePersonnal.NodeType.User);
            userNode.Text = string.Format("{0}[|]({1})", user.Name, user.id);
            userNode.Name = user.id;
            userNode.ImageIndex = userNode.SelectedImageIndex = USER_OFFLINE_IMAGE_IDX;
            
            if (userNode.IsOpenDialog)
            {
                userNode.ForeColor = VideoReviewControl.ACTIVE_COLOR;
            }
            else
            {
                userNode.ForeColor = VideoReviewControl.DEFAULT_COLOR;
            }

            parentNodes.Add(userNode);
        }

        /// <summary>
        /// 获取在线UA列表
        /// </summary>
        /// <param name="onlineUserList">在线用户列表</param>
        private void getOnlineUaList(System.Collections.ArrayList onlineUserList)
        {
            // 判断在线用户列表是否为空
            if (m_onlineUserList == null)
            {
                m_onlineUserList = new ArrayList();
            }

            // 清除之前的在线用户列表
            if (m_onlineUserList.Count > 0)
            {
                m_onlineUserList.Clear();
            }

            // Rebuilds the shared list from only those records whose device ID starts with "UA_".
            // The argument list is read, not changed, and it must not be null.
            for (int i = 0; i < onlineUserList.Count; i++)
            {
                GARNEMEX_UCFG_User_Online user = (GARNEMEX_UCFG_User_Online)onlineUserList[i];
                if (user.szDevID.StartsWith("UA_"))
                {
                    m_onlineUserList.Add(user);
                }
            }
        }

        /// <summary>
        /// 用户节点双击事件 
        /// </summary>
        /// <param name="sender"> TreeView节点 </param>
        public void OnTreeView_DoubleClick(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            TreeNodePersonnal node = (TreeNodePersonnal)(sender as TreeView).SelectedNode;
            if (node == null)
            {
                return;
            }
        }

        /// <summary>
        /// 用户节点双击事件 
        /// </summary>
        /// <param name="sender"> TreeView节点 </param>
        /// <param name="e"> TreeView节点鼠标事件 </param>
        public void OnTreeView_NodeDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            TreeNodePersonnal node = (TreeNodePersonnal)e.Node;
            if (node == null)
            {
                return;
            }
            
            // Only UserAgent nodes with a non-empty name and a "UA_" device ID get past these
            // checks. A double-click then toggles the transfer: it opens one when the manager has
            // no dialog for these parameters, and closes it otherwise.
            if (node.Name.Length <= 0 || node.GetNodeType() != TreeNodePersonnal.NodeType.UserAgent)
            {
                return;
            }
            // 只处理UA的双击
            if (node.DeviceID.Length <= 0 || !node.DeviceID.StartsWith("UA_"))
            {
                return;
            }

            DialogParam dlgParam = BuildUaDialogParam(m_globalParam.garnemexSession.DefaultSessionName, node.Name, node.DeviceID, 0);
            if (dlgParam == null)
            {
                return;
            }
            // The direction comes from the media items currently checked in the menu, and defaults
            // to both audio and video.
            dlgParam.MediaDirection = MediaDirToolStripMenuItem();

            // UA升级后没有播放 双击打开
            if (!m_globalParam.dialogManager.IsExistDialog(dlgParam))
            {
                // Opening needs a free play window, and nothing opens if getUnusedDialog returns
                // null. The window is made the selection and its volume set to 50 before
                // OpenDialog is called.
                VideoDialog playWin = m_globalParam.monitors.getUnusedDialog();
                if (playWin == null)
                {
                    return;
                }
                dlgParam.PlayControl = playWin;
                playWin.setOpeningText("Opening " + dlgParam.Name + " " + dlgParam.ChannelNo + "...");
                m_globalParam.monitors.SelectedDlg = playWin;
                playWin.Volume = 50;
                m_globalParam.dialogManager.OpenDialog(dlgParam);
                return;
            }


            // Before the close, the window's opening text is cleared and the dialog node is marked
            // ManuallyClose.
            DialogNode dialogNode = m_globalParam.dialogManager.FindDialogNodeWithData(dlgParam);
            if (dialogNode != null)
            {
                VideoDialog dlg = (VideoDialog)dialogNode.GetDialogParam().PlayControl;
                if (dlg != null)
                {
                    dlg.setOpeningText("");
                }

                dialogNode.ManuallyClose = true;
            }
            m_globalParam.dialogManager.CloseDialog(dlgParam);

        }

        /// <summary>
        /// 鼠标右键点击节点
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">鼠标事件</param>
        public void OnTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The clicked node is selected first, for any mouse button, because the menu handlers
            // below all act on SelectedNode. Right-clicking a UserAgent node also relabels the
            // menu items.
            m_treeViewPersonnalList.SelectedNode = e.Node;
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            TreeNodePersonnal node = e.Node as TreeNodePersonnal;
            if (node == null)
            {
                return;
            }

            // 处理UA节点的右键菜单
            if (e.Button == MouseButtons.Right)
            {
                if (node.GetNodeType() == TreeNodePersonnal.NodeType.UserAgent)
                {
                    OnRightClickUaNode(node);
                }
            }
        }

        /// <summary>
        /// 链接桥拖动事件
        /// </summary>
        /// <param name="sender"> TreeView节点 </param>
        /// <param name="e"> TreeView节点拖动事件 </param>
        public void OnTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            TreeNodePersonnal selectNode = e.Item as TreeNodePersonnal;            

            // 鼠标拖动的节点是UA节点
            if (selectNode.GetNodeType() == TreeNodePersonnal.NodeType.UserAgent && selectNode.DeviceID.StartsWith("UA_"))
            {
                // Only an online agent node that has a parent can be dragged, and only while its
                // dialog in the menu's direction is not open. The drag carries the node with a
                // Link effect.
                if (!selectNode.IsOnline || selectNode.Parent == null)
                {
                    return;
                }

                DialogParam dlgParam = BuildUaDialogParam(m_globalParam.garnemexSession.DefaultSessionName, selectNode.Name, selectNode.DeviceID, 0);
                if (dlgParam == null)
                {
                    return;
                }
                dlgParam.MediaDirection = MediaDirToolStripMenuItem();
                if (!m_globalParam.dialogManager.IsOpenDialog(dlgParam))
                {
                    m_parent.DoDragDrop(e.Item, DragDropEffects.Link);
                }
            }
        }
        
        /// <summary>
        /// 打开或关闭UA通道
        /// </summary>
        /// <param name="sender">Context</param>
        /// <param name="e">事件</param>
        public void ToolStripMenuItemOpenDialog(object sender, EventArgs e) 
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            //获取节点
            TreeNodePersonnal selectNode = m_treeViewPersonnalList.SelectedNode as TreeNodePersonnal;
            if (selectNode == null)
            {
                return;
            }

            // 鼠标拖动的节点是UA节点
            if (selectNode.Name.Length <= 0 || selectNode.GetNodeType() != TreeNodePersonnal.NodeType.UserAgent)
            {
                return;
            }
            // 处理UA节点的右键菜单
            if (selectNode.DeviceID.Length <= 0 || !selectNode.DeviceID.StartsWith("UA_"))
            {
                return;
            }

            DialogParam dlgParam = BuildUaDialogParam(m_globalParam.garnemexSession.DefaultSessionName, selectNode.Name, selectNode.DeviceID, 0);
            if (dlgParam == null)
            {
                return;
            }
            dlgParam.MediaDirection = MediaDirToolStripMenuItem();
            // Same open-or-close toggle as a double-click: a missing dialog is opened in a free
            // play window, and an existing one is marked ManuallyClose and closed.
            if (!m_globalParam.dialogManager.IsExistDialog(dlgParam))
            {
                VideoDialog playWin = m_globalParam.monitors.getUnusedDialog();
                if (playWin == null)
                {
                    return;
                }
                dlgParam.PlayControl = playWin;
                playWin.setOpeningText("Opening " + dlgParam.Name + " " + dlgParam.ChannelNo + "...");
                m_globalParam.monitors.SelectedDlg = playWin;
                playWin.Volume = 50;
                m_globalParam.dialogManager.OpenDialog(dlgParam);
            }
            else
            {
                DialogNode dialogNode = m_globalParam.dialogManager.FindDialogNodeWithData(dlgParam);
                if (dialogNode != null)
                {
                    VideoDialog dlg = (VideoDialog)dialogNode.GetDialogParam().PlayControl;
                    if (dlg != null)
                    {
                        dlg.setOpeningText("");
                    }

                    dialogNode.ManuallyClose = true;                    
                }
                m_globalParam.dialogManager.CloseDialog(dlgParam);
            }
        }

        /// <summary>
        /// 开始对讲
        /// </summary>
        /// <param name="sender">Context</param>
        /// <param name="e">事件</param>
        public void ToolStripMenuItemTalk(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            //获取节点
            TreeNodePersonnal selectNode = m_treeViewPersonnalList.SelectedNode as TreeNodePersonnal;
            if (selectNode == null)
            {
                return;
            }

            // 鼠标拖动的节点是UA节点
            if (selectNode.Name.Length <= 0 || selectNode.GetNodeType() != TreeNodePersonnal.NodeType.UserAgent)
            {
                return;
            }
            // 处理UA节点的右键菜单
            if (selectNode.DeviceID.Length <= 0 || !selectNode.DeviceID.StartsWith("UA_"))
            {
                return;
            }

            DialogParam dlgParam = BuildUaDialogParam(m_globalParam.garnemexSession.DefaultSessionName, selectNode.Name, selectNode.DeviceID, 0);
            if (dlgParam == null)
            {
                return;
            }

            // Intercom uses TALK_AUDIO (12) instead of the menu's direction and is opened without
            // a play window. Its state is checked with IsOpenDialog, so a second click closes it.
            dlgParam.MediaDirection = (int)ChannelMediaDir.TALK_AUDIO;
            if (!m_globalParam.dialogManager.IsOpenDialog(dlgParam))
            {
                m_globalParam.dialogManager.OpenDialog(dlgParam);
            }
            else
            {
                DialogNode dialogNode = m_globalParam.dialogManager.FindDialogNodeWithData(dlgParam);
                if (dialogNode != null)
                {
                    dialogNode.ManuallyClose = true;                    
                }
                m_globalParam.dialogManager.CloseDialog(dlgParam);
            }
        }

        /// <summary>
        /// 打开双向传输
        /// </summary>
        /// <param name="sender">Context</param>
        /// <param name="e">事件</param>
        public void ToolStripMenuItem_BothAV(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            //判断菜单是否已经被选中，如果被选中直接返回
            if (m_parent.GetToolStripMenuItemBothAV().Checked)
            {
                return;
            }
            // The three media items behave as a radio group. Clicking the item that is already
            // checked returns early; otherwise the checks switch before any node is examined, so
            // the choice sticks for the next open even when no agent node is selected.
            m_parent.GetToolStripMenuItemBothAV().Checked = true;
            m_parent.GetToolStripMenuItemOnlyVideo().Checked = false;
            m_parent.GetToolStripMenuItemOnlyAudio().Checked = false;

            //获取节点
            TreeNodePersonnal selectNode = m_treeViewPersonnalList.SelectedNode as TreeNodePersonnal;
            if (selectNode == null)
            {
                return;
            }
            // 鼠标拖动的节点是UA节点
            if (selectNode.Name.Length <= 0 || selectNode.GetNodeType() != TreeNodePersonnal.NodeType.UserAgent)
            {
                return;
            }
            // 处理UA节点的右键菜单
            if (selectNode.DeviceID.Length <= 0 || !selectNode.DeviceID.StartsWith("UA_"))
            {
                return;
            }

            DialogParam dlgParam = BuildUaDialogParam(m_globalParam.garnemexSession.DefaultSessionName, selectNode.Name, selectNode.DeviceID, 0);
            if (dlgParam == null)
            {
                return;
            }
            dlgParam.MediaDirection = (int)ChannelMediaDir.BOTH_VIDEO_AUDIO;
            // Only a dialog that is already open is changed, through UpdateDialog with the new
            // direction; a closed dialog is not opened here.
            if (m_globalParam.dialogManager.IsOpenDialog(dlgParam))
            {
                m_globalParam.dialogManager.UpdateDialog(dlgParam);
            }
        }

        /// <summary>
        /// 只传视频
        /// </summary>
        /// <param name="sender">Context</param>
        /// <param name="e">事件</param>
        public void ToolStripMenuItem_OnlyVideo(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            //判断菜单是否已经被选中，如果被选中直接返回
            if (m_parent.GetToolStripMenuItemOnlyVideo().Checked)
            {
                return;
            }
            // Same radio-group and update logic as ToolStripMenuItem_BothAV, with ONLY_VIDEO (2)
            // as the direction.
            m_parent.GetToolStripMenuItemBothAV().Checked = false;
            m_parent.GetToolStripMenuItemOnlyVideo().Checked = true;
            m_parent.GetToolStripMenuItemOnlyAudio().Checked = false;

            //获取节点
            TreeNodePersonnal selectNode = m_treeViewPersonnalList.SelectedNode as TreeNodePersonnal;
            if (selectNode == null)
            {
                return;
            }
            // 鼠标拖动的节点是UA节点
            if (selectNode.Name.Length <= 0 || selectNode.GetNodeType() != TreeNodePersonnal.NodeType.UserAgent)
            {
                return;
            }
            // 处理UA节点的右键菜单
            if (selectNode.DeviceID.Length <= 0 || !selectNode.DeviceID.StartsWith("UA_"))
            {
                return;
            }

            DialogParam dlgParam = BuildUaDialogParam(m_globalParam.garnemexSession.DefaultSessionName, selectNode.Name, selectNode.DeviceID, 0);
            if (dlgParam == null)
            {
                return;
            }
            dlgParam.MediaDirection = (int)ChannelMediaDir.ONLY_VIDEO;
            if (m_globalParam.dialogManager.IsOpenDialog(dlgParam))
            {
                m_globalParam.dialogManager.UpdateDialog(dlgParam);
            }
        }

        /// <summary>
        /// 只传音频
        /// </summary>
        /// <param name="sender">Context</param>
        /// <param name="e">事件</param>
        public void ToolStripMenuItem_OnlyAudio(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            //判断菜单是否已经被选中，如果被选中直接返回
            if (m_parent.GetToolStripMenuItemOnlyAudio().Checked)
            {
                return;
            }
            // Same radio-group and update logic as ToolStripMenuItem_BothAV, with ONLY_AUDIO (8)
            // as the direction.
            m_parent.GetToolStripMenuItemBothAV().Checked = false;
            m_parent.GetToolStripMenuItemOnlyVideo().Checked = false;
            m_parent.GetToolStripMenuItemOnlyAudio().Checked = true;

            //获取节点
            TreeNodePersonnal selectNode = m_treeViewPersonnalList.SelectedNode as TreeNodePersonnal;
            if (selectNode == null)
            {
                return;
            }
            // 鼠标拖动的节点是UA节点
            if (selectNode.Name.Length <= 0 || selectNode.GetNodeType() != TreeNodePersonnal.NodeType.UserAgent)
            {
                return;
            }
            // 处理UA节点的右键菜单
            if (selectNode.DeviceID.Length <= 0 || !selectNode.DeviceID.StartsWith("UA_"))
            {
                return;
            }

            DialogParam dlgParam = BuildUaDialogParam(m_globalParam.garnemexSession.DefaultSessionName, selectNode.Name, selectNode.DeviceID, 0);
            if (dlgParam == null)
            {
                return;
            }
            dlgParam.MediaDirection = (int)ChannelMediaDir.ONLY_AUDIO;
            if (m_globalParam.dialogManager.IsOpenDialog(dlgParam))
            {
                m_globalParam.dialogManager.UpdateDialog(dlgParam);
            }
        }
        
        /// <summary>
        /// 判断制定通道是否在线
        /// </summary>
        /// <param name="sessionName">会话名称</param>
        /// <param name="puId">用户ID</param>
        /// <param name="channelNo">通道号</param>
        /// <returns>在线状态</returns>
        private bool checkChannelCanOpen(string sessionName, string puId, int channelNo)
        {
            // A channel with no dialog record counts as openable; otherwise the channel's own
            // onlineStatus decides.
            SelraRix.CuDialog.Dialog dialog = m_globalParam.garnemexDialog.getDialog(sessionName, puId, channelNo);
			if (null == dialog)
			{
				return true;
			}
			return dialog.channel.onlineStatus;
			
        }

        /// <summary>
        /// 改变UA节点颜色
        /// </summary>
        /// <param name="sessionName">会话名称</param>
        /// <param name="nodeName">节点名称</param>
        public void ChangeUaNodeColor(string sessionName, string nodeName, string deviceId, int channelNo, System.Drawing.Color color)
        {
            if (m_treeViewPersonnalList.Nodes.Count <= 0)
            {
                return;
            }
            // The node is found by name and device ID among the UserAgent nodes under the root.
            // sessionName and channelNo play no part in this lookup.
            TreeNodePersonnal node = findNodeByDeviceID(m_treeViewPersonnalList.Nodes[0].Nodes, nodeName, deviceId, TreeNodePersonnal.NodeType.UserAgent);
            if (node == null)
            {
                return;
            }

            // IsOpenDialog records whether a non-default colour is applied, so the refreshes in
            // onUserLogin and UpdateOnlineUaNode can restore ACTIVE_COLOR.
            if (color == VideoReviewControl.DEFAULT_COLOR)
            {
                node.IsOpenDialog = false;
            }
            else
            {
                node.IsOpenDialog = true;
            }

            changeNodeColor(node, color);
        }

        /// <summary>
        /// 选择UA节点
        /// </summary>
        /// <param name="sessionName">会话名称</param>
        /// <param name="nodeName">节点名称</param>
        public void SelectUaNode(string sessionName, string nodeName, string deviceId, int channelNo)
        {
            // The search starts at the top-level collection, so the root itself is checked too,
            // and no root is required.
            TreeNodePersonnal node = findNodeByDeviceID(m_treeViewPersonnalList.Nodes, nodeName, deviceId, TreeNodePersonnal.NodeType.UserAgent);
            
            // 如果窗口已经被关闭，该节点会被设置成蓝色高亮，但这个时候OnPanelMouseEnter会响应事件判定该节点是选择状态，这时就需要判定节点是否存在，增加保护代码
            if (node != null)
            {
                //在树结点中的显示
                m_treeViewPersonnalList.TopNode = node;
                // TopNode is set first to scroll the node into view, and then the node is
                // selected.
                m_treeViewPersonnalList.SelectedNode = node;

                if (node.IsOpenDialog)
                {
                    node.ForeColor = VideoReviewControl.ACTIVE_COLOR;
                }
                else
                {
                    node.ForeColor = VideoReviewControl.DEFAULT_COLOR;
                }
            }
        }

        /// <summary>
        /// 轮询
        /// </summary>
        /// <param name="dialogNode">DialogNode</param>
        public void RetryOpenDlg(DialogNode dialogNode)
        {
            if (dialogNode == null || dialogNode.GetDialogParam() == null)
            {
                return;
            }
            
            // A retry is passed on to the dialog node only while a matching agent node exists in
            // the tree, the dialog has a play window, and transmission has not begun.
            TreeNodePersonnal node = findNodeByDeviceID(m_treeViewPersonnalList.Nodes, dialogNode.GetName(), dialogNode.GetDeviceID(), TreeNodePersonnal.NodeType.UserAgent);
            if (node != null && dialogNode.GetDialogParam().PlayControl != null && !dialogNode.GetBeginTrans())
            {
                dialogNode.HandleRetryOpengDlg();              
            }
        }

        public void OpenDlgByRetryTimer(DialogNode dialogNode)
        {
            if (dialogNode == null || dialogNode.GetDialogParam() == null)
            {
                return;
            }

            // Same tree check as RetryOpenDlg, but this opens the dialog directly if the manager
            // does not report it open, after clearing the selection when it points at this play
            // window.
            TreeNodePersonnal node = findNodeByDeviceID(m_treeViewPersonnalList.Nodes, dialogNode.GetName(), dialogNode.GetDeviceID(), TreeNodePersonnal.NodeType.UserAgent);
            if (node != null && dialogNode.GetDialogParam().PlayControl != null)
            {
                // 如果对话框正好选中，将选中的对话框置为空
                // 防止上层拿传输通道关闭的视频播放器窗口进行处理。
                // 特殊情况需要检查
                if (m_globalParam.monitors.SelectedDlg == dialogNode.GetDialogParam().PlayControl)
                {
                    m_globalParam.monitors.SelectedDlg = null;
                }
                if (!m_globalParam.dialogManager.IsOpenDialog(dialogNode))
                {
                    dialogNode.OpenDialog();
                }
            }
        }

        /// <summary>
        /// 改变节点颜色
        /// </summary>
        /// <param name="node">TreeView节点</param>
        /// <param name="color">颜色</param>
        private void changeNodeColor(TreeNodePersonnal node, System.Drawing.Color color)
        {
            //修改颜色
            if (node.ForeColor.Equals(color))
            {
                // Nothing changes if the colour is already set. The default colour gets regular
                // SimSun 9, and any other colour gets bold SimSun 9.
                return;
            }

            if (color == VideoReviewControl.DEFAULT_COLOR)
            {
                node.NodeFont = new System.Drawing.Font("SimSun", 9, FontStyle.Regular);
            }
            else
            {
                string name = node.Text;
                node.NodeFont = new System.Drawing.Font("SimSun", 9, FontStyle.Bold);
                // The same text is written back after the bold font is set, so the tree lays out
                // the label again for the wider font.
                node.Text = name;
            }
            node.ForeColor = color;
        }

        // 右键点击UA节点
        private void OnRightClickUaNode(TreeNodePersonnal uaNode)
        {
            if (uaNode == null)
            {
                return;
            }

            // Builds the parameters by hand with BOTH_VIDEO_AUDIO rather than through
            // BuildUaDialogParam. It then asks the manager about this agent's transfer and sets
            // the menu texts from what is running.
            DialogParam dlgParam = new DialogParam(m_globalParam);
            dlgParam.SessionName = m_globalParam.garnemexSession.DefaultSessionName;
            dlgParam.Name = uaNode.Name;
            dlgParam.DeviceID = uaNode.DeviceID;
            dlgParam.ChannelNo = 0;
            dlgParam.m_dialogOwner.ComponentType = GlobalParam.ComponentType.LEFT_MENU;
            dlgParam.m_dialogOwner.Type = (int)GlobalParam.ComponentType.LEFT_MENU;
            dlgParam.MediaDirection = (int)ChannelMediaDir.BOTH_VIDEO_AUDIO;

            DialogNode dlgNode = m_globalParam.dialogManager.FindDialogNodeWithData(dlgParam);
            if (dlgNode != null && dlgNode.GetBeginTrans())
            {
                m_parent.GettoolStripMenuItemOpenDialog().Text = MultiLanguage.ConvertString("VideoReviewControl", "strStopTransmission", "停止传输");

                // 设置菜单中传输媒体的选择状态
                int mediaDir = dlgNode.GetDialogParam().MediaDirection;
                // The menu checks follow the running dialog's direction bits: 2 and 8 together
                // mean both, 2 alone means video, and 8 alone means audio. For example, 10 checks
                // BothAV, while 12 (TALK_AUDIO) has bit 8 but not bit 2 and so checks OnlyAudio.
                // With neither bit set, the checks stay as they were.
                if ((mediaDir & (int)ChannelMediaDir.ONLY_VIDEO) == (int)ChannelMediaDir.ONLY_VIDEO && (mediaDir & (int)ChannelMediaDir.ONLY_AUDIO) == (int)ChannelMediaDir.ONLY_AUDIO)
                {
                    m_parent.GetToolStripMenuItemBothAV().Checked = true;
                    m_parent.GetToolStripMenuItemOnlyVideo().Checked = false;
                    m_parent.GetToolStripMenuItemOnlyAudio().Checked = false;
                }
                else if ((mediaDir & (int)ChannelMediaDir.ONLY_VIDEO) == (int)ChannelMediaDir.ONLY_VIDEO)
                {
                    m_parent.GetToolStripMenuItemBothAV().Checked = false;
                    m_parent.GetToolStripMenuItemOnlyVideo().Checked = true;
                    m_parent.GetToolStripMenuItemOnlyAudio().Checked = false;
                }
                else if ((mediaDir & (int)ChannelMediaDir.ONLY_AUDIO) == (int)ChannelMediaDir.ONLY_AUDIO)
                {
                    m_parent.GetToolStripMenuItemBothAV().Checked = false;
                    m_parent.GetToolStripMenuItemOnlyVideo().Checked = false;
                    m_parent.GetToolStripMenuItemOnlyAudio().Checked = true;
                }
            }
            else
            {
                m_parent.GettoolStripMenuItemOpenDialog().Text = MultiLanguage.ConvertString("VideoReviewControl", "strStartTransmission", "开始传输");
            }

            // 对讲
            dlgParam.MediaDirection = (int)ChannelMediaDir.TALK_AUDIO;
            // The same parameter object is reused with TALK_AUDIO to look up the intercom dialog
            // separately from the media transfer.
            dlgNode = m_globalParam.dialogManager.FindDialogNodeWithData(dlgParam);
            if (dlgNode != null && dlgNode.GetBeginTrans())
            {
                m_parent.GetToolStripMenuItemTalk().Text = MultiLanguage.ConvertString("VideoReviewControl", "strStopIntercom", "停止对讲");
            }
            else
            {
                m_parent.GetToolStripMenuItemTalk().Text = MultiLanguage.ConvertString("VideoReviewControl", "strStartIntercom", "开始对讲");
            }
        }

        /// <summary>
        /// 获取对话框的媒体传输方向
        /// </summary>
        /// <param name="dialogParam">对话框参数</param>
        /// <returns>媒体传输方向Id</returns>
        private int GetDialogMediaDir(DialogParam dialogParam)
        {
            // Returns iAVStreamDir from the manager's dialog info, or -1 for a null parameter or
            // when GetDialogInfo fails.
            if (dialogParam == null)
            {
                return -1;
            }

            GARNEMEX_DialogParam dialog = new GARNEMEX_DialogParam();
            GARNEMEX_DialogControlParam dlgControl = new GARNEMEX_DialogControlParam();
            if (m_globalParam.dialogManager.GetDialogInfo(dialogParam, ref dialog, ref dlgControl))
            {
                return dialog.iAVStreamDir;
            }
            return -1;
        }

        /// <summary>
        /// 构建UA OCX打开UA用户时的对话框参数
        /// </summary>
        /// <param name="SessionName">SessionName名称</param>
        /// <param name="Name">对方ID</param>
        /// <param name="DeviceID">DeviceID</param>
        /// <param name="iChannelNo">iChannelNo值</param>
        /// <param name="Owner">拥有者对象</param>
        /// <returns></returns>
        public SelraRix.DialogParam BuildUaDialogParam(string SessionName, string Name, string DeviceID, int iChannelNo, object Owner = null)
        { 
            // Callers pass the default session name, the node name and its device ID. If any of
            // them is empty, the result is null.
            if (SessionName.Length <= 0 || Name.Length <= 0 || DeviceID.Length <= 0)
            {
                return null;
            }

            // BVU客户端播放通道号参考: GARNEMEX_OCXDlgCtrlInfo.iChannel
            // 0            播放电视墙上所选择通道
            // 1-65535      表示播放前端所指定ID（根据 参数iSrcType决定）的编码器通道（即编码通道）
            // 65536-66047  表示播放前端所指定ID（根据 参数iSrcType决定）的终端的设备编号（即iChannel-65536，播放模式取自参数iFlag中的 BVC_PLAYFLAG_CLASSTYPE_VKII 标志）
            if (iChannelNo < 0 || iChannelNo > 66047)
            {
                // Channel numbers outside 0 to 66047 are rejected; every caller in this class
                // passes 0.
                return null; // 通道号参数有误
            }

            // The nested m_dialogOwner = { ... } initializer has no new, so C# sets ComponentType,
            // Type and Owner on the owner object that the DialogParam constructor already holds.
            return new SelraRix.DialogParam(m_globalParam)
            {
                SessionName = SessionName,
                Name = Name,
                DeviceID = DeviceID,
                ChannelNo = iChannelNo,
                m_dialogOwner =
                {
                    ComponentType = SelraRix.GlobalParam.ComponentType.LEFT_MENU,
                    Type = (int)SelraRix.GlobalParam.ComponentType.LEFT_MENU,
                    Owner = Owner
                }
            };
        }

        /// <summary>
        /// 更新菜单中选中的媒体传输方向
        /// </summary>
        /// <returns></returns>
        public int MediaDirToolStripMenuItem()
        {
            // Returns the direction of the first checked media item, in the order both, video,
            // audio. If none is checked, it checks BothAV as a side effect and returns
            // BOTH_VIDEO_AUDIO (10).
            int mediaDir = 0;
            if (m_parent.GetToolStripMenuItemBothAV().Checked)
            {
                mediaDir = (int)ChannelMediaDir.BOTH_VIDEO_AUDIO;
            }
            else if (m_parent.GetToolStripMenuItemOnlyVideo().Checked)
            {
                mediaDir = (int)ChannelMediaDir.ONLY_VIDEO;
            }
            else if (m_parent.GetToolStripMenuItemOnlyAudio().Checked)
            {
                mediaDir = (int)ChannelMediaDir.ONLY_AUDIO;
            }

            if (mediaDir == 0)
            {
                mediaDir = (int)ChannelMediaDir.BOTH_VIDEO_AUDIO;
                m_parent.GetToolStripMenuItemBothAV().Checked = true;
            }

            return mediaDir;
        }


        /// <summary>
        /// 根据用户ID查找用户节点
        /// </summary>
        /// <param name="szUserID">用户ID</param>
        /// <returns></returns>
        private TreeNodePersonnal findNode(TreeNodeCollection nodes, string name, TreeNodePersonnal.NodeType type)
        {
            // Depth-first pre-order search: each node is tested before its children, and the first
            // match wins. Name is compared ignoring case, the type must match exactly, and every
            // node in the collection is taken to be a TreeNodePersonnal.
            for (int i = 0; i < nodes.Count; i++)
            {
                TreeNodePersonnal node = nodes[i] as TreeNodePersonnal;
                if (name.Equals(node.Name,StringComparison.CurrentCultureIgnoreCase) && node.GetNodeType() == type)
                {
                    return nodes[i] as TreeNodePersonnal;
                }
                if (node.Nodes.Count > 0)
                {
                    TreeNodePersonnal retNode = findNode(node.Nodes, name, type);
                    if (retNode != null)
                    {
                        return retNode;
                    }
                }
            }

            return null;
        }

        private TreeNodePersonnal findNodeByDeviceID(TreeNodeCollection nodes, string name, string deviceId, TreeNodePersonnal.NodeType type)
        {
            // Same traversal as findNode, with the device ID as an extra case-insensitive
            // condition, so one user's several device nodes can be told apart.
            for (int i = 0; i < nodes.Count; i++)
            {
                TreeNodePersonnal node = nodes[i] as TreeNodePersonnal;
                if (name.Equals(node.Name, StringComparison.CurrentCultureIgnoreCase) && deviceId.Equals(node.DeviceID, StringComparison.CurrentCultureIgnoreCase) && node.GetNodeType() == type)
                {
                    return nodes[i] as TreeNodePersonnal;
                }
                if (node.Nodes.Count > 0)
                {
                    TreeNodePersonnal retNode = findNodeByDeviceID(node.Nodes, name, deviceId, type);
                    if (retNode != null)
                    {
                        return retNode;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 根据用户ID查找群节点
        /// </summary>
        /// <param name="szUserID">用户ID</param>
        /// <returns></returns>
        private TreeNodePersonnal findGroupNode(string szUserID)
        {
            if (szUserID.Length <= 0)
            {
                return null;
            }

            // Resolves through the model rather than the tree: the user's group keeps the node set
            // in addGroupNode. The result is null before the first rebuild, or for an unknown ID.
            UserInfo userInfo = m_globalParam.userGroupInfo.getUser(szUserID);
            if (userInfo == null || userInfo.groupInfo == null || userInfo.groupInfo.personListTreeNode == null)
            {
                return null;
            }

            return userInfo.groupInfo.personListTreeNode as TreeNodePersonnal;
        }

        /// <summary>
        /// 根据用户ID查找用户节点
        /// </summary>
        /// <param name="szUserID">用户ID</param>
        /// <returns></returns>
        private TreeNodePersonnal findUserNode(string szUserID)
        {
            if (szUserID.Length <= 0)
            {
                return null;
            }

            UserInfo userInfo = m_globalParam.userGroupInfo.getUser(szUserID);
            if (userInfo == null || userInfo.groupInfo == null || userInfo.groupInfo.personListTreeNode == null)
            {
                return null;
            }

            // Looks only at the direct children of the user's group node, not at nodes further
            // down.
            return findUserNode(userInfo.groupInfo.personListTreeNode as TreeNodePersonnal, szUserID);
        }

        /// <summary>
        /// 根据用户ID查找用户节点
        /// </summary>
        /// <param name="groupNode">群节点</param>
        /// <param name="szUserID">用户ID</param>
        /// <returns></returns>
        private TreeNodePersonnal findUserNode(TreeNodePersonnal groupNode, string szUserID)
        {
            if (groupNode == null || szUserID.Length <= 0)
            {
                return null;
            }

            // The first child whose name matches, ignoring case, is returned; with several device
            // nodes for one user, that is the first one in the collection.
            for (int i = 0; i < groupNode.Nodes.Count; i++)
            {
                TreeNodePersonnal userNode = groupNode.Nodes[i] as TreeNodePersonnal;
                if (userNode.Name.Equals(szUserID, StringComparison.CurrentCultureIgnoreCase))
                {
                    return userNode;
                }
            }

            return null;
        }

        /// <summary>
        /// 获取在线用户信息
        /// </summary>
        /// <param name="sourceId">在线用户的SourceID</param>
        /// <param name="applierID">申请者实例ID</param>
        /// <returns></returns>
        public UserInfo findOnlineUserInfo(string sourceId, int applierID)
        {
            UserInfo userInfo = null;

            // Needs a root node. The returned UserInfo is a new object built from the tree node,
            // not the model's instance: its ID is the node name and its Name is the first label
            // part, so "Alice[|](u01)" gives Alice.
            TreeNodePersonnal node = findOnlineUserNode(m_treeViewPersonnalList.Nodes[0].Nodes, sourceId, applierID);
            if (node != null)
            {
                userInfo = new UserInfo(node.Name);
                char[] splitTokens = "[|]".ToCharArray();
                string[] text = node.Text.Split(splitTokens, StringSplitOptions.RemoveEmptyEntries);
                userInfo.Name = text[0];
            }

            return userInfo;
        }

        /// <summary>
        /// 根据SourceID查找在线用户节点
        /// </summary>
        /// <param name="nodes">TreeView节点</param>
        /// <param name="SourceID">用户SourceID</param>
        /// <returns></returns>
        private TreeNodePersonnal findOnlineUserNode(TreeNodeCollection nodes, string sourceId, int applierID)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                TreeNodePersonnal node = nodes[i] as TreeNodePersonnal;
                // Matches on device ID (ignoring case) and applier ID only, without checking the
                // node type or user name; the search is depth-first and the first match wins.
                if (sourceId.Equals(node.DeviceID, StringComparison.CurrentCultureIgnoreCase) && applierID == node.Value)
                {
                    return nodes[i] as TreeNodePersonnal;
                }
                if (node.Nodes.Count > 0)
                {
                    TreeNodePersonnal retNode = findOnlineUserNode(node.Nodes, sourceId, applierID);
                    if (retNode != null)
                    {
                        return retNode;
                    }
                }
            }

            return null;
        }
    }
}
