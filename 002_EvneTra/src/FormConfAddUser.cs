/*
 * Lets the operator pick users, devices and members of other conferences, and adds them to one
 * conference through the SDK; in SelectUser mode it only hands back the ticked users. The
 * constructor fills the device tab and the cluster tab at once. The user tab is built only when
 * onGetOnlineUserList delivers the online list, which is kept in m_OnlineUserList for later
 * lookups. A search box swaps the tab control for a flat result tree whose nodes point back at the
 * originals, so ticks made there reach the real trees. addConfUser gathers ticks from all three
 * tabs through getAllSelectedNode and sends them as one packed array of participant records to
 * ManagedLayer_ConfAddParticipator, while display texts use a name[|](id) form that the owner-draw
 * handlers split into a black and a gray part.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SelraRix;
using static EvneTra.Conference;
using static SelraRix.CuSession;
using System.Runtime.InteropServices;

namespace EvneTra
{
    /// <summary>
    /// Dialog form whose mode, EFuncType, decides two things: whether entries already tied to the
    /// conference are filtered out, and whether the device and cluster tabs stay visible.
    /// </summary>
    public class FormConfAddUser : Form
    {
        //添加用户窗体的功能
        public enum EFunctionType //窗体的功能
        {
            SelectUser = 0, //用户选择功能
            AddUser = 1,   //添加用户功能
        }

        /// <summary>
        /// Shared application state used throughout: the SDK handle, the default session with its
        /// device and UA lists, the user groups, the current login and conferenceRight, which the
        /// trees consult to hide existing members.
        /// </summary>
        private MonitorGlobalParam m_globalParam;
        /// <summary>
        /// Target conference. When it is null, addConfUser returns at once and LoadGroupChatList
        /// adds no conferences, because it needs this ID to exclude the conference itself.
        /// </summary>
        private Conf m_currentConf;
        private FormConfAddUser.EFunctionType m_eFuncType;	//窗体的功能

        // 用户树中的icon资源
        private const int GROUP_IMAGE_IDX = 0;
        /// <summary>
        /// Indices into imageListGroupUser, following its designer order: 0 is the group icon, 1
        /// the online user and 2 the offline user.
        /// </summary>
        private const int USR_ONLINE_IMAGE_IDX = 1;
        private const int USR_OFFLINE_IMAGE_IDX = 2;

        // 保存所有在线用户信息，用于搜索刷新列表
        private System.Collections.ArrayList m_OnlineUserList;

        // 设备树中的icon资源
        private const int CONF_PU_ONLINE_IMAGE_IDX = 0;
        /// <summary>
        /// Indices into imageListGroupChat, which treeViewPUList and treeViewGroupChatList share: 0
        /// is the online device and 1 the offline device.
        /// </summary>
        private const int CONF_PU_OFFLINE_IMAGE_IDX = 1;

        // 集群对话树中的icon资源
        private const int CONF_IMAGE_IDX = 14;
        /// <summary>
        /// Index 14 is the designer's conference icon. Indices 15 and 16 exist only after
        /// initialImageListGroupChat appends the two user icons behind the 15 designer images, so
        /// that call must come before any cluster user node is built.
        /// </summary>
        private const int CONF_USR_ONLINE_IMAGE_IDX = 15;
        private const int CONF_USR_OFFLINE_IMAGE_IDX = 16;

        #region 界面控件

        /// <summary>
        /// treeView and checkBoxDisplayOfflineUser are created invisible with zero size.
        /// treeViewSearchDisplay occupies the same place and size as tabControlPUOrUserTree, and
        /// switchPage and the search-box handlers show one or the other.
        /// </summary>
        private IContainer components;
        private Button buttonCancel;
        private Button buttonOK;
        private TreeView treeView;
        private ImageList imageList;
        private CheckBox checkBoxDisplayOfflineUser;
        private TextBox textBoxQueryContent;
        private Label labelCloseQuery;
        private TreeView treeViewSearchDisplay;
        private TabControl tabControlPUOrUserTree;
        private TabPage tabPageUserTree;
        private TreeView treeViewUserList;
        private TabPage tabPagePUTree;
        private TreeView treeViewPUList;
        public ImageList imageListGroupUser;
        private TabPage tabPageGroupChatTree;
        private TreeView treeViewGroupChatList;
        private ImageList imageListGroupChat;
        #endregion

        #region 构造函数
        /// <summary>
        /// Tree node that records its kind and an online flag. Every node in the user, device,
        /// cluster and search trees is of this type, while the hidden treeView holds plain TreeNode
        /// objects.
        /// </summary>
        public class TreeNodeUsrType : TreeNode
        {
            /// <summary>
            /// Kind of node on which the walks and check cascades branch: only UserGroup nodes are
            /// descended into, only User nodes count as selected users, and only UserGroup and Conf
            /// nodes pass ticks down.
            /// </summary>
            public enum UserNodeType
            {
                Server = 0x00,
                SuperGroup = 0x01,
                UserGroup = 0x02,
                User = 0x03,
                Pu = 0x04,
                Conf = 5,
            }
            private UserNodeType m_type;
            /// <summary>
            /// Set true only for online users built in SelectUser mode; every other node keeps the
            /// false set by the constructor.
            /// </summary>
            private bool m_bIsOnline;	//添加用户列表时，添加用户节点判断用

            public UserNodeType Type
            {
                get
                {
                    return m_type;
                }
            }

            public bool IsOnline
            {
                get
                {
                    return m_bIsOnline;
                }
                set
                {
                    m_bIsOnline = value;
                }
            }

            public TreeNodeUsrType(UserNodeType type)
            {
                m_type = type;
                m_bIsOnline = false;
            }
        }

        /// <summary>
        /// Order matters here. InitializeComponent creates the controls that the two loaders fill,
        /// and LoadGroupChatList also appends the icons that indices 15 and 16 rely on. EFuncType
        /// is assigned last, since nothing built in the constructor depends on the mode. The user
        /// tab stays empty until onGetOnlineUserList is called.
        /// </summary>
        public FormConfAddUser(MonitorGlobalParam global, Conf conf, FormConfAddUser.EFunctionType funcType = FormConfAddUser.EFunctionType.AddUser)
        {
            m_globalParam = global;
            m_currentConf = conf;
            InitializeComponent();
            showPuList_tabPagePUTree();	//展示设备列表
            LoadGroupChatList(); // 加载集群列表
            treeViewPUList.TreeViewNodeSorter = new TreeViewPUListSort();  //设备列表排序
            treeViewUserList.TreeViewNodeSorter = new TreeUserListSort();  //用户列表排序
            EFuncType = funcType;
        }
        #endregion

        #region 界面显示功能函数
        //展示设备列表
        private void showPuList()
        {
            //删除之前的设备节点
            treeView.Nodes.Clear();
            // Refills the hidden flat treeView with online devices only, skipping any device that
            // conferenceRight already holds; offline devices never appear here.
            foreach (Pu p in m_globalParam.garnemexSession.PuList)
            {
                if (p.onlineStatus == true)
                {
                    if (m_globalParam.conferenceRight.findItem(p.id, "", 0) == null)
                    {
                        TreeNode node = new TreeNode();
                        node.Name = p.id;
                        node.Text = p.Name;
                        treeView.Nodes.Add(node);
                    }
                }
            }
        }

        // 展示用户列表
        public void onGetOnlineUserList(System.Collections.ArrayList list)
        {
            // The old list is emptied before being replaced. If an old list exists and the
            // argument is null, the emptied old list is kept, so loadUserList then shows every
            // user as offline.
            if (m_OnlineUserList != null)
            {
                m_OnlineUserList.Clear();
            }
            if (list != null)
            {
                m_OnlineUserList = list;
            }
            // In AddUser mode each online entry also goes into the hidden treeView, keyed by
            // device ID and carrying the entry itself in Tag.
            if (EFuncType == EFunctionType.AddUser)
            {
                if (list != null)
                {
                    foreach (GARNEMEX_UCFG_User_Online p in list)
                    {
                        User user = null;
                        if (m_currentConf != null && m_currentConf.userList != null)
                        {
                            // An entry matches a conference member only when applier ID, account
                            // name (ignoring case) and device ID all agree.
                            foreach (User item in m_currentConf.userList)
                            {
                                if (item.applyID == p.iApplierID && p.sUserId.Equals(item.cuUserName, StringComparison.CurrentCultureIgnoreCase) && item.id.Equals(p.szDevID, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    user = item;
                                    break;
                                }
                            }
                        }

                        // The entry is skipped as the local client only when all four parts match:
                        // a current user exists, and account, device ID against the default
                        // session's cuId, and applier ID are all equal. Any difference keeps the
                        // entry, for example the same account logged in from another client.
                        if ((m_globalParam.currentUser == null) || (!p.sUserId.Equals(m_globalParam.currentUser.id, StringComparison.CurrentCultureIgnoreCase)) || (!m_globalParam.garnemexSession.DefaultSession.cuId.Equals(p.szDevID, StringComparison.CurrentCultureIgnoreCase)) || (p.iApplierID != m_globalParam.garnemexSession.DefaultSession.applyId)) //跳过本cu账号
                        {
                            // The entry is offered unless it is a conference member that
                            // conferenceRight already lists; a matched member that is missing from
                            // conferenceRight is still added.
                            if (user == null || m_globalParam.conferenceRight.findItem(user.id, user.cuUserName, user.PID) == null)
                            {
                                TreeNode node = new TreeNode();
                                node.Name = p.szDevID;
                                node.Text = Conference.User.GetCuTextFromIpUsrName(p.sUserId, p.szAddr);
                                node.Tag = p;
                                treeView.Nodes.Add(node);
                            }
                        }
                    }
                }
            }
            // The user tab is rebuilt on every call, whatever the mode.
            loadUserList();
        }

        /// <summary>
        /// Read while trees and titles are built, by onGetOnlineUserList, addOnlineUserNode,
        /// addOfflineUserNode, SetInterfaceDisplay and ChangeLanguage. Changing it later has no
        /// effect on the user tree until loadUserList runs again.
        /// </summary>
        public FormConfAddUser.EFunctionType EFuncType
        {
            get
            {
                return m_eFuncType;
            }
            set
            {
                m_eFuncType = value;
            }
        }

        /// <summary>
        /// 设置界面的显示
        /// </summary>
        public void SetInterfaceDisplay()
        {
            // SelectUser retitles the form and removes the device and cluster tabs. The Contains
            // checks make repeated calls harmless, and AddUser leaves the designer layout as it
            // is.
            switch (this.EFuncType)
            {
                case FormConfAddUser.EFunctionType.SelectUser:
                    {
                        this.Text = MultiLanguage.ConvertString("FormConfAddUser", "strSelectUser", "选择人员");
                        if (this.tabControlPUOrUserTree.TabPages.Contains(this.tabPagePUTree))
                        {
                            this.tabControlPUOrUserTree.TabPages.Remove(this.tabPagePUTree); // 选择用户的页面不显示设备列表
                        }
                        if (this.tabControlPUOrUserTree.TabPages.Contains(this.tabPageGroupChatTree))
                        {
                            this.tabControlPUOrUserTree.TabPages.Remove(this.tabPageGroupChatTree); //过滤掉集群对话列表
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary> 获取所有选中的用户列表
        /// </summary>
        /// <returns>所有选中在线用户列表</returns>
        public System.Collections.ArrayList GetAllSelectedUser()
        {
            // Returns the Tag records of ticked User nodes found under the top-level nodes of the
            // user tab; a top-level node is never returned itself. A ticked offline user comes
            // back as a record holding only the account, device ID "CU_" and an empty address.
            System.Collections.ArrayList selectedUserList = new System.Collections.ArrayList();
            for (int i = 0; i < this.treeViewUserList.Nodes.Count; i++)
            {
                TreeNodeUsrType node = this.treeViewUserList.Nodes[i] as TreeNodeUsrType;
                getSelectedUserList(selectedUserList, node);
            }
            return selectedUserList;
        }
        /// <summary>
        /// Looks at one level of groupNode and recurses only into children of type UserGroup that
        /// have nodes. A SuperGroup below the top level, and the users under it, are therefore not
        /// visited.
        /// </summary>
        private void getSelectedUserList(System.Collections.ArrayList selectedUserList, FormConfAddUser.TreeNodeUsrType groupNode)
        {
            if (groupNode.Nodes.Count > 0)
            {
                for (int i = 0; i < groupNode.Nodes.Count; i++)
                {
                    TreeNodeUsrType childNode = groupNode.Nodes[i] as TreeNodeUsrType;
                    if (childNode.Type == TreeNodeUsrType.UserNodeType.UserGroup)
                    {
                        if (childNode.Nodes.Count > 0)
                        {
                            getSelectedUserList(selectedUserList, childNode);
                        }
                    }
                    else if (childNode.Type == TreeNodeUsrType.UserNodeType.User && childNode.Checked)
                    {
                        GARNEMEX_UCFG_User_Online onlineUser = ((GARNEMEX_UCFG_User_Online)childNode.Tag);
                        selectedUserList.Add(onlineUser);
                    }
                }
            }
        }

        /// <summary>
        /// Searches for an online entry whose device ID has, as its second '_' segment, the given
        /// id with every "PU_" removed, comparing case-insensitively. For example, "PU_7A" matches
        /// "CU_7a" and also "UA_7A_x". On a match the found entry is handed back and true is
        /// returned. With no match, or with an empty list, only szDevID is set to id and false is
        /// returned. Entries without a '_' are skipped.
        /// </summary>
        public static bool getOnlineDevByID(string id, System.Collections.ArrayList onlineUserList, ref GARNEMEX_UCFG_User_Online onlineUser)
        {
            if (onlineUserList.Count == 0)
            {
                onlineUser.szDevID = id;
                return false;
            }
            foreach (GARNEMEX_UCFG_User_Online item in onlineUserList)
            {
                string[] arrID = item.szDevID.Split('_');
                if (arrID.Length >= 2)
                {
                    if (id.Replace("PU_", string.Empty).Equals(arrID[1], StringComparison.OrdinalIgnoreCase))
                    {
                        onlineUser = item;
                        return true;
                    }
                }
            }
            onlineUser.szDevID = id;
            return false;
        }

        /// <summary>
        /// Static counterpart of addConfUser for callers that hold device IDs instead of tree
        /// nodes. It builds one participant record per ID and sends them all in a single
        /// ManagedLayer_ConfAddParticipator call. It returns 0 when no ID qualifies or the call
        /// succeeds, and -1 when the SDK reports failure.
        /// </summary>
        public static int addConfUserToDispitch(MonitorGlobalParam globalParam, Conf conf, string[] szPuid, System.Collections.ArrayList onlineUserList)
        {
            System.Collections.ArrayList memberList = new System.Collections.ArrayList();
            foreach (string puid in szPuid)
            {
                GARNEMEX_Conf_Participator_Info memberInfo = new GARNEMEX_Conf_Participator_Info();
                memberInfo.szID = puid;
                memberInfo.iStatus = -1;
                memberInfo.iVolume = 128;
                // Modes other than DiscussionGroup and Chairman leave iAllowedMediaDir unassigned.
                if (conf.mode == Conference.Conf.Mode.DiscussionGroup)
                {
                    memberInfo.iAllowedMediaDir = 12; //讨论组，优先级都可以发送
                }
                else if (conf.mode == Conference.Conf.Mode.Chairman)
                {
                    memberInfo.iAllowedMediaDir = 8;//其他用户，只能发语音，无发言权限
                }
                GARNEMEX_UCFG_User_Online cuInfo = new GARNEMEX_UCFG_User_Online();
                // When the ID maps to a CU_ or UA_ online entry, the record is changed to address
                // that client. For example, puid "PU_7A" with entry "CU_7A" becomes szID "CU_7A"
                // with that entry's account and applier ID; a null address on the entry keeps the
                // record's own address.
                if (getOnlineDevByID(puid, onlineUserList, ref cuInfo))
                {
                    if (cuInfo.szDevID.StartsWith("CU_") || cuInfo.szDevID.StartsWith("UA_"))
                    {
                        memberInfo.szID = cuInfo.szDevID;
                        if (cuInfo.szAddr != null)
                        {
                            memberInfo.szAddr = cuInfo.szAddr;
                        }
                        memberInfo.szUserName = cuInfo.sUserId;
                        memberInfo.iApplierID = cuInfo.iApplierID;
                    }
                }
                //如果是设备，判断设备是否存在，设备可能是新添加的(存在性判断由于设备添加有延时)
                if (cuInfo.szDevID.StartsWith("PU_"))
                {
                    // cuInfo.szDevID is either the matched entry's ID or, without a match, puid
                    // itself. An unmatched "PU_" ID is therefore kept only if the default session
                    // already knows the device, while every ID without the PU_ prefix is kept
                    // without a check.
                    if (globalParam.garnemexSession.getPu(globalParam.garnemexSession.DefaultSessionName, puid) != null)
                    {
                        memberList.Add(memberInfo);
                    }
                }
                else
                {
                    memberList.Add(memberInfo);
                }
            }
            if (memberList.Count == 0)
            {
                return 0;
            }
            // The records are marshalled back to back into one unmanaged block of SizeOf times
            // count bytes; with three records the iterator advances three strides. The SDK call
            // receives the start of the block plus memberList.Count.
            IntPtr unmanagedPointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Info)) * memberList.Count);
            IntPtr iter = unmanagedPointer;
            foreach (GARNEMEX_Conf_Participator_Info memberInfo in memberList)
            {
                // fDeleteOld is false because the block was just allocated and holds no earlier
                // structure whose contents would need releasing.
                Marshal.StructureToPtr(memberInfo, iter, false);
                iter += Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Info));
            }
            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfAddParticipator(globalParam.garnemexSdkHandle, globalParam.garnemexSession.DefaultSession.session, System.Text.Encoding.UTF8.GetBytes(conf.id), unmanagedPointer, memberList.Count)))
            {
                Marshal.FreeHGlobal(unmanagedPointer);
                return -1;
            }
            return 0;
        }
        //添加会议用户的操作
        public void addConfUser()
        {
            // Needs both a default session and a conference; otherwise it returns without calling
            // the SDK. Unlike the static version it reports no result to its caller.
            if (m_globalParam.garnemexSession.DefaultSession == null || m_currentConf == null)
            {
                return;
            }

            System.Collections.ArrayList memberList = new System.Collections.ArrayList();

            // The node's Name decides the record. CU_ and UA_ nodes take ID, address, account and
            // applier ID from the Tag record. PU_ nodes use the name as the ID. Any other name is
            // dropped. An offline user node named "CU_" therefore yields szID "CU_" together with
            // its account.
            foreach (TreeNode item in getAllSelectedNode())
            {
                if (item.Checked == true)
                {
                    GARNEMEX_Conf_Participator_Info memberInfo = new GARNEMEX_Conf_Participator_Info();
                    if (item.Name.StartsWith("CU_") || item.Name.StartsWith("UA_"))
                    {
                        GARNEMEX_UCFG_User_Online onlUsr = (GARNEMEX_UCFG_User_Online)item.Tag;
                        memberInfo.szID = onlUsr.szDevID;
                        memberInfo.szAddr = onlUsr.szAddr;
                        memberInfo.szUserName = onlUsr.sUserId;
                        memberInfo.iApplierID = onlUsr.iApplierID;
                    }
                    else if (item.Name.StartsWith("PU_"))
                    {
                        memberInfo.szID = item.Name;

                    }
                    else
                    {
                        continue;
                    }
                    memberInfo.iStatus = -1;
                    if (m_currentConf.mode == Conference.Conf.Mode.DiscussionGroup)
                    {
                        memberInfo.iAllowedMediaDir = 12; //讨论组，优先级都可以发送
                    }
                    else if (m_currentConf.mode == Conference.Conf.Mode.Chairman)
                    {
                        memberInfo.iAllowedMediaDir = 8;//其他用户，只能发语音，无发言权限
                    }
                    memberInfo.iVolume = 128;
                    //如果是设备，判断设备是否存在，设备可能是新添加的(存在性判断由于设备添加有延时)
                    if (item.Name.StartsWith("PU_"))
                    {
                        // As in the static version, a device is sent only if the default session
                        // can find it by this name.
                        if (m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, item.Name) != null)
                        {
                            memberList.Add(memberInfo);
                        }
                    }
                    else
                    {
                        memberList.Add(memberInfo);
                    }
                }
            }

            if (memberList.Count == 0)
            {
                return;
            }

            IntPtr unmanagedPointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Info)) * memberList.Count);
            IntPtr iter = unmanagedPointer;
            foreach (GARNEMEX_Conf_Participator_Info memberInfo in memberList)
            {
                Marshal.StructureToPtr(memberInfo, iter, false);
                iter += Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Info));
            }

            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfAddParticipator(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, System.Text.Encoding.UTF8.GetBytes(m_currentConf.id), unmanagedPointer, memberList.Count)))
            {
                Marshal.FreeHGlobal(unmanagedPointer);
            }
        }
        #endregion

        #region 窗口控件响应
        /// <summary>
        /// buttonOK carries DialogResult.OK, so the form closes after this handler unless the
        /// handler resets DialogResult. With 1024 or more ticked nodes across all tabs, it shows
        /// the limit and sets None, which keeps the dialog open. The handler adds nobody itself.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (getAllSelectedNode().Count >= 1024)
            {
               string lg1 = MultiLanguage.ConvertString("SHOW_BOX_MSG", "ONE_TIME_ADD", "一次最多只能添加");
               string lg2 = MultiLanguage.ConvertString("SHOW_BOX_MSG", "USER_NUMBERS", "个用户");
                CuToInterface.showWinMsgBox(lg1 + 1024 + lg2, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxButtons.OK);
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                return;
            }
        }

        /// <summary>
        /// Texts are translated on Load, which comes after the constructor has already filled the
        /// trees.
        /// </summary>
        private void FormConfAddUser_Load(object sender, EventArgs e)
        {
            ChangeLanguage();
        }

        /// <summary>
        /// The SelectUser title is set here and also in SetInterfaceDisplay with the same text, so
        /// the two calls can run in either order.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            this.tabPageUserTree.Text = MultiLanguage.ConvertString("FormConfAddUser", "tabPageUserTreeText", "用户列表");
            this.tabPagePUTree.Text = MultiLanguage.ConvertString("FormConfAddUser", "tabPagePUTreeText", "设备列表");
            this.tabPageGroupChatTree.Text = MultiLanguage.ConvertString("FormConfAddUser", "tabPageGroupChatTreeText", "集群列表");
            switch (this.EFuncType)
            {
                case FormConfAddUser.EFunctionType.SelectUser:
                    {
                        this.Text = MultiLanguage.ConvertString("FormConfAddUser", "strSelectUser", "选择人员");
                        break;
                    }
                default:
                    break;
            }
            MultiLanguage.ChangeFont(this);
        }

        /// <summary>
        /// The checkbox is created invisible and zero-sized, so this handler runs only when code
        /// changes Checked. Both branches rebuild the device part of the hidden treeView. Checked
        /// adds every configured user as an offline-style node. Unchecked asks the SDK for the
        /// online list, returning quietly when there is no session or the call fails.
        /// </summary>
        private void checkBoxDisplayOfflineUser_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxDisplayOfflineUser.Checked == true)
            {
                //展示设备树
                showPuList();
                getAllUser();
            }
            else
            {
                //展示设备树
                showPuList();
                if (m_globalParam.garnemexSession.DefaultSession == null)
                {
                    return;
                }
                if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuGetOnlineUserList(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session)))
                {
                    return;
                }
            }
        }

        private void getAllUser()
        {
            for (int i = 0; i < m_globalParam.userGroupInfo.m_groupList.Count; i++)
            {
                UserGroupInfo.GroupInfo group = (UserGroupInfo.GroupInfo)(m_globalParam.userGroupInfo.m_groupList[i]);
                addUserToTreeView(group);
            }
        }
        /// <summary>
        /// Works depth-first: child groups go in before the group's own users. Every user node gets
        /// the name "CU_", so Name cannot tell these nodes apart; the account is held in the Tag
        /// record.
        /// </summary>
        private void addUserToTreeView(UserGroupInfo.GroupInfo group)
        {
            for (int i = 0; i < group.childGroupList.Count; i++)
            {
                UserGroupInfo.GroupInfo childGroup = (UserGroupInfo.GroupInfo)group.childGroupList[i];
                addUserToTreeView(childGroup);
            }

            for (int i = 0; i < group.userList.Count; i++)
            {
                UserGroupInfo.UserInfo user = (UserGroupInfo.UserInfo)(group.userList[i]);
                GARNEMEX_UCFG_User_Online onlUsr;
                onlUsr = new GARNEMEX_UCFG_User_Online();
                onlUsr.sUserId = user.id;
                onlUsr.szDevID = "CU_";
                onlUsr.szAddr = "";
                TreeNode node = new TreeNode();
                node.Name = onlUsr.szDevID;
                node.Text = Conference.User.GetCuTextFromIpUsrName(onlUsr.sUserId, onlUsr.szAddr);
                node.Tag = onlUsr;//存储在线用户对象
                treeView.Nodes.Add(node);
            }
        }

        /// <summary>
        /// Brings the tab view back and hides the search results. The two controls share one
        /// position and size, so only one of them is meant to be visible at a time.
        /// </summary>
        private void switchPage()
        {
            //编辑框不显示了，用户树需要显示终端树
            if (this.tabControlPUOrUserTree.Visible == false)
            {
                this.tabControlPUOrUserTree.Visible = true;
            }
            //搜索结果框隐藏
            if (this.treeViewSearchDisplay.Visible == true)
            {
                this.treeViewSearchDisplay.Visible = false;
            }
        }

        /// <summary>
        /// A click on the box shows the search tree at once, even before any text is typed; the
        /// tree stays empty until TextChanged fills it.
        /// </summary>
        private void textBoxQueryContent_Click(object sender, EventArgs e)
        {
            //要进行搜索了，用户树需要隐藏掉
            if (this.tabControlPUOrUserTree.Visible == true)
            {
                this.tabControlPUOrUserTree.Visible = false;
            }
            //搜索结果框显示
            if (this.treeViewSearchDisplay.Visible == false)
            {
                this.treeViewSearchDisplay.Visible = true;
            }
        }

        /// <summary>
        /// Leaving the box while it holds text keeps the results on screen, so ticks can still be
        /// made there.
        /// </summary>
        private void textBoxQueryContent_Leave(object sender, EventArgs e)
        {
            //如果编辑框里没有字符，切换回终端树
            if (this.textBoxQueryContent.Text == "")
            {
                switchPage();
            }
        }

        /// <summary>
        /// Clearing Text fires TextChanged, whose empty-text branch already empties the results.
        /// The explicit Clear and switchPage then restore the tab view regardless of where focus
        /// ends up.
        /// </summary>
        private void labelCloseQuery_Click(object sender, EventArgs e)
        {
            this.labelCloseQuery.Focus();
            this.textBoxQueryContent.Text = "";
            this.treeViewSearchDisplay.Nodes.Clear();
            switchPage();
        }

        private void labelCloseQuery_MouseEnter(object sender, EventArgs e)
        {
            this.labelCloseQuery.Image = EvneTra.Properties.Resources.close_enter;
        }

        private void labelCloseQuery_MouseLeave(object sender, EventArgs e)
        {
            this.labelCloseQuery.Image = EvneTra.Properties.Resources.close_normal1;
        }

        // 判断是否为UA设备
        private bool isUADevice(string id)
        {
            // A device counts as UA if its ID has the UA_ prefix, or if it equals,
            // case-sensitively, an szDevID in the session's UAList.
            if (id.StartsWith("UA_"))
            {
                return true;    // UA设备
            }

            for (int i = 0; i < m_globalParam.garnemexSession.UAList.Count; i++)
            {
                if (((GARNEMEX_Search_UAInfo)m_globalParam.garnemexSession.UAList[i]).szDevID == id)
                {
                    return true;    // UA设备 
                }
            }
            return false;
        }

        // 获取所有设备列表
        private void showPuList_tabPagePUTree()
        {
            // Builds the device tab from scratch, leaving out UA devices and devices that
            // conferenceRight already holds; both online and offline devices appear. The text is
            // name[|](id part): id "PU_7A" gives "Cam[|](7A)", and an id without '_' is shown
            // whole. Tag holds 1 for online and 0 for offline.
            treeViewPUList.Nodes.Clear();
            foreach (Pu item in m_globalParam.garnemexSession.PuList)
            {
                //过滤掉UA设备
                if (isUADevice(item.id) == true)
                {
                    continue;
                }
                if (m_globalParam.conferenceRight.findItem(item.id, "", 0) == null)
                {
                    TreeNodeUsrType node = new TreeNodeUsrType(TreeNodeUsrType.UserNodeType.Pu);
                    node.Name = item.id;
                    string[] tempstr = item.id.Split('_');
                    string tempID = string.Empty;
                    if (tempstr.Length < 2)
                    {
                        tempID = item.id;
                    }
                    else
                    {
                        tempID = tempstr[1];
                    }
                    node.Text = string.Format("{0}[|]({1})", item.Name, tempID);

                    if (item.onlineStatus == true)
                    {
                        node.ImageIndex = node.SelectedImageIndex = CONF_PU_ONLINE_IMAGE_IDX;
                        node.Tag = 1;
                    }
                    else
                    {
                        node.ImageIndex = node.SelectedImageIndex = CONF_PU_OFFLINE_IMAGE_IDX;
                        node.Tag = 0;
                    }
                    this.treeViewPUList.Nodes.Add(node);
                }
            }
        }

        //更新Pu
        private void refreshPuList_tabPagePUTree()
        {
            // Updates the tab in place instead of clearing it, so ticks survive a device going up
            // or down. Find searches only top-level nodes, by key, which is the device ID. A
            // device in conferenceRight is not added when it is missing, but an existing node for
            // it is still updated. Nodes for devices that have left PuList stay in the tree.
            foreach (Pu item in m_globalParam.garnemexSession.PuList)
            {
                //过滤掉UA设备
                if (isUADevice(item.id) == true)
                {
                    continue;
                }
                TreeNode[] findNodes = treeViewPUList.Nodes.Find(item.id, false);
                if (findNodes.Length == 0 && m_globalParam.conferenceRight.findItem(item.id, "", 0) != null)
                {
                    continue;
                }
                if (findNodes.Length == 0)
                {
                    TreeNodeUsrType node = new TreeNodeUsrType(TreeNodeUsrType.UserNodeType.Pu);
                    node.Name = item.id;
                    string[] tempstr = item.id.Split('_');
                    string tempID = string.Empty;
                    if (tempstr.Length < 2)
                    {
                        tempID = item.id;
                    }
                    else
                    {
                        tempID = tempstr[1];
                    }
                    node.Text = string.Format("{0}[|]({1})", item.Name, tempID);
                    if (item.onlineStatus == true)
                    {
                        node.ImageIndex = node.SelectedImageIndex = CONF_PU_ONLINE_IMAGE_IDX;
                        node.Tag = 1;
                    }
                    else
                    {
                        node.ImageIndex = node.SelectedImageIndex = CONF_PU_OFFLINE_IMAGE_IDX;
                        node.Tag = 0;
                    }
                    treeViewPUList.Nodes.Add(node);
                }
                else
                {
                    findNodes[0].Tag = item.onlineStatus == true ? 1 : 0;
                    findNodes[0].ImageIndex = findNodes[0].SelectedImageIndex = item.onlineStatus == true ? CONF_PU_ONLINE_IMAGE_IDX : CONF_PU_OFFLINE_IMAGE_IDX;
                }
            }
        }

        /// <summary>
        /// 响应设备上下线通知
        /// </summary>
        public void onNotifyPu()
        {
            //更新设备列表
            refreshPuList_tabPagePUTree();
        }

        // 加载用户列表
        public void loadUserList()
        {
            // Rebuilds the user tab from the group hierarchy, adding each top-level group inside
            // its own BeginUpdate/EndUpdate pair. It reads m_OnlineUserList through
            // getOnlineUserListById, so onGetOnlineUserList must have stored a list first.
            this.treeViewUserList.Nodes.Clear();

            UserGroupInfo.GroupInfo group;
            for (int i = 0; i < this.m_globalParam.userGroupInfo.m_groupList.Count; i++)
            {
                group = (UserGroupInfo.GroupInfo)this.m_globalParam.userGroupInfo.m_groupList[i];
                this.treeViewUserList.BeginUpdate();
                this.addGroupNode(this.treeViewUserList.Nodes, group);
                this.treeViewUserList.EndUpdate();
            }
        }

        // 添加组节点
        private TreeNodeUsrType addGroupNode(TreeNodeCollection parentNodes, UserGroupInfo.GroupInfo group)
        {
            // A group whose id is "Admin", compared ignoring case, becomes a SuperGroup node. The
            // selection walks and the check cascade do not descend into such a node below the top
            // level.
            TreeNodeUsrType newNode;
            // Admin组设置为超级组
            if (group.id.Equals("Admin", StringComparison.CurrentCultureIgnoreCase))
            {
                newNode = new TreeNodeUsrType(TreeNodeUsrType.UserNodeType.SuperGroup);
            }
            else
            {
                newNode = new TreeNodeUsrType(TreeNodeUsrType.UserNodeType.UserGroup);
            }
            newNode.Text = group.Name;
            newNode.Name = group.id;
            newNode.ImageIndex = newNode.SelectedImageIndex = GROUP_IMAGE_IDX;
            // LinkGroup decides where child groups go: true nests them under this node, false adds
            // them to parentNodes as siblings of this group. A group with LinkGroup false is never
            // attached to the tree; its node and users are kept only in group.userTreeNode.
            if (group.childGroupList.Count > 0 || group.userList.Count > 0)
            {
                // 添加子组
                for (int i = 0; i < group.childGroupList.Count; i++)
                {
                    UserGroupInfo.GroupInfo childGroup = (UserGroupInfo.GroupInfo)group.childGroupList[i];
                    if (group.LinkGroup == true)
                    {
                        addGroupNode(newNode.Nodes, childGroup);
                    }
                    else
                    {
                        addGroupNode(parentNodes, childGroup);
                    }
                }

                // 添加用户
                for (int i = 0; i < group.userList.Count; i++)
                {
                    UserGroupInfo.UserInfo user = (UserGroupInfo.UserInfo)(group.userList[i]);
                    // A user with several online entries, for example logged in from two clients,
                    // gets one node per entry; a user with no entry gets a single offline node.
                    System.Collections.ArrayList onlineUserList = getOnlineUserListById(user.id);
                    // 用户在线
                    if (onlineUserList.Count > 0)
                    {
                        addOnlineUserNode(newNode.Nodes, onlineUserList);
                    }
                    else
                    {
                        // 用户不在线
                        addOfflineUserNode(newNode.Nodes, user);
                    }
                }
            }
            // The node is stored on the group object whether or not it was attached to the tree.
            group.userTreeNode = newNode;
            if (group.LinkGroup == true)
            {
                parentNodes.Add(newNode);
            }
            return newNode;
        }

        // 通过iD获取在线用户列表
        private System.Collections.ArrayList getOnlineUserListById(string userId)
        {
            // Uses an exact, case-sensitive match on sUserId, unlike the ignore-case comparisons
            // elsewhere in this form.
            System.Collections.ArrayList onlineUserList = new System.Collections.ArrayList();
            foreach (GARNEMEX_UCFG_User_Online item in this.m_OnlineUserList)
            {
                if (item.sUserId.Equals(userId))
                {
                    onlineUserList.Add(item);
                }
            }
            return onlineUserList;
        }

        // 添加所有在线用户
        private void addOnlineUserNode(TreeNodeCollection parentNodes, System.Collections.ArrayList onlineUserList)
        {
            foreach (GARNEMEX_UCFG_User_Online onlUsr in onlineUserList)
            {
                // AddUser mode applies the same member lookup and local-client skip as
                // onGetOnlineUserList.
                if (this.EFuncType == FormConfAddUser.EFunctionType.AddUser)
                {
                    User user = null;
                    if (m_currentConf != null && m_currentConf.userList != null)
                    {
                        foreach (User item in m_currentConf.userList)
                        {
                            if (item.applyID == onlUsr.iApplierID && onlUsr.sUserId.Equals(item.cuUserName, StringComparison.CurrentCultureIgnoreCase) && item.id.Equals(onlUsr.szDevID, StringComparison.CurrentCultureIgnoreCase))
                            {
                                user = item;
                                break;
                            }
                        }
                    }

                    if ((m_globalParam.currentUser == null) || (!onlUsr.sUserId.Equals(m_globalParam.currentUser.id, StringComparison.CurrentCultureIgnoreCase)) || (!m_globalParam.garnemexSession.DefaultSession.cuId.Equals(onlUsr.szDevID, StringComparison.CurrentCultureIgnoreCase)) || (onlUsr.iApplierID != m_globalParam.garnemexSession.DefaultSession.applyId)) //跳过本cu账号
                    {
                        if ((user == null) || (m_globalParam.conferenceRight.findItem(user.id, user.cuUserName, user.PID) == null))
                        {
                            TreeNodeUsrType node = new TreeNodeUsrType(TreeNodeUsrType.UserNodeType.User);
                            node.Name = onlUsr.szDevID;
                            string userName = "";
                            UserGroupInfo.UserInfo item = this.m_globalParam.userGroupInfo.getUser(onlUsr.sUserId);
                            if (item != null)
                            {
                                userName = item.Name;
                            }
                            // The display name comes from userGroupInfo; an unknown account gives
                            // an empty name part.
                            node.Text = User.GetCuTextFromIpUsrName_New(userName, onlUsr.sUserId, onlUsr.szAddr, true);
                            node.ImageIndex = node.SelectedImageIndex = USR_ONLINE_IMAGE_IDX;
                            node.Tag = onlUsr; //保存用户信息
                            // Online nodes are inserted at the front of the group's children,
                            // while addOfflineUserNode appends offline ones at the end.
                            parentNodes.Insert(0, node);
                        }
                    }
                }
                else if (this.EFuncType == FormConfAddUser.EFunctionType.SelectUser)
                {
                    // SelectUser mode applies only the local-client skip, so members already in
                    // the conference are offered as well. This is the only place where IsOnline is
                    // set.
                    if ((m_globalParam.currentUser == null) || (!onlUsr.sUserId.Equals(m_globalParam.currentUser.id, StringComparison.CurrentCultureIgnoreCase)) || (!m_globalParam.garnemexSession.DefaultSession.cuId.Equals(onlUsr.szDevID, StringComparison.CurrentCultureIgnoreCase)) || (onlUsr.iApplierID != m_globalParam.garnemexSession.DefaultSession.applyId)) //跳过本cu账号
                    {
                        TreeNodeUsrType node = new TreeNodeUsrType(TreeNodeUsrType.UserNodeType.User);
                        node.Name = onlUsr.szDevID;
                        string userName = "";
                        UserGroupInfo.UserInfo item = this.m_globalParam.userGroupInfo.getUser(onlUsr.sUserId);
                        if (item != null)
                        {
                            userName = item.Name;
                        }
                        node.Text = User.GetCuTextFromIpUsrName_New(userName, onlUsr.sUserId, onlUsr.szAddr, true);
                        node.ImageIndex = node.SelectedImageIndex = USR_ONLINE_IMAGE_IDX;
                        node.Tag = onlUsr; //保存用户信息
                        node.IsOnline = true;
                        parentNodes.Insert(0, node);
                    }
                }
            }
        }

        // 添加离线用户
        private void addOfflineUserNode(TreeNodeCollection parentNodes, UserGroupInfo.UserInfo user)
        {
            // AddUser mode hides an offline account that conferenceRight lists by account, while
            // SelectUser shows every one. Both build a record with only the account, device ID
            // "CU_" and an empty address.
            if (this.EFuncType == FormConfAddUser.EFunctionType.AddUser)
            {
                if (user == null || m_globalParam.conferenceRight.findItemByUserAccount(user.id) == null)
                {
                    GARNEMEX_UCFG_User_Online onlUsr = new GARNEMEX_UCFG_User_Online();
                    onlUsr.sUserId = user.id;
                    onlUsr.szDevID = "CU_";
                    onlUsr.szAddr = "";

                    TreeNodeUsrType node = new TreeNodeUsrType(TreeNodeUsrType.UserNodeType.User);
                    node.Text = User.GetCuTextFromIpUsrName_New(user.Name, user.id, "", false);
                    node.Name = onlUsr.szDevID;
                    node.ImageIndex = node.SelectedImageIndex = USR_OFFLINE_IMAGE_IDX;
                    node.Tag = onlUsr; //保存用户信息
                    parentNodes.Add(node);
                }
            }
            else if (this.EFuncType == FormConfAddUser.EFunctionType.SelectUser)
            {
                GARNEMEX_UCFG_User_Online onlUsr = new GARNEMEX_UCFG_User_Online();
                onlUsr.sUserId = user.id;
                onlUsr.szDevID = "CU_";
                onlUsr.szAddr = "";

                TreeNodeUsrType node = new TreeNodeUsrType(TreeNodeUsrType.UserNodeType.User);
                node.Text = User.GetCuTextFromIpUsrName_New(user.Name, user.id, "", false);
                node.Name = onlUsr.szDevID;
                node.ImageIndex = node.SelectedImageIndex = USR_OFFLINE_IMAGE_IDX;
                node.Tag = onlUsr; //保存用户信息
                parentNodes.Add(node);
            }
        }

        //获取所有选中的节点
        private System.Collections.ArrayList getAllSelectedNode()
        {
            // Collects ticked nodes from all three tabs, whichever one is visible: top-level
            // device nodes, User nodes under user groups, and members under each cluster
            // conference. Only cluster members are checked against the current conference here,
            // because the other two trees already left such entries out through conferenceRight
            // when they were built.
            System.Collections.ArrayList selectedNodes = new System.Collections.ArrayList();

            //获取设备选中用户
            foreach (TreeNode node in treeViewPUList.Nodes)
            {
                if (node.Checked == true)
                {
                    selectedNodes.Add(node);
                }
            }

            //获取普通用户
            for (int i = 0; i < this.treeViewUserList.Nodes.Count; i++)
            {
                TreeNodeUsrType node = this.treeViewUserList.Nodes[i] as TreeNodeUsrType;
                getSelectedUserNode(selectedNodes, node);
            }

            //获取集群对话人员
            foreach (var item in treeViewGroupChatList.Nodes)
            {
                // Conference nodes are never returned themselves, only their direct members.
                foreach (TreeNodeUsrType confNode in ((TreeNodeUsrType)item).Nodes)
                {
                    // 不给会议中已存在的人员增加
                    if ((confNode.Checked == true) && (!UserIsExistInCurrentConf(confNode)))
                    {
                        selectedNodes.Add(confNode);
                    }
                }
            }

            return selectedNodes;
        }

        //获取所有选中的节点
        private void getSelectedUserNode(System.Collections.ArrayList selectedNodes, TreeNodeUsrType groupNode)
        {
            // Same walk as getSelectedUserList, but it returns the tree nodes instead of their Tag
            // records.
            if (groupNode.Nodes.Count > 0)
            {
                for (int i = 0; i < groupNode.Nodes.Count; i++)
                {
                    TreeNodeUsrType node = groupNode.Nodes[i] as TreeNodeUsrType;
                    if (node.Type == TreeNodeUsrType.UserNodeType.UserGroup)
                    {
                        if (node.Nodes.Count > 0)
                        {
                            getSelectedUserNode(selectedNodes, node);
                        }
                    }
                    else if (node.Type == TreeNodeUsrType.UserNodeType.User && node.Checked)
                    {
                        selectedNodes.Add(node);
                    }
                }
            }
        }

        //判断用户是否已经存在于会议的用户列表中
        private bool UserIsExistInCurrentConf(TreeNodeUsrType userNode)
        {
            // Device members match by Name against the member id. User members match only by
            // account name, case-sensitively, so the same account on another client also counts as
            // present. Other node types never match.
            if (m_currentConf != null && m_currentConf.userList != null)
            {
                foreach (User item in m_currentConf.userList)
                {
                    if (userNode.Type == TreeNodeUsrType.UserNodeType.Pu)
                    {
                        if (userNode.Name.Equals(item.id))
                        {
                            return true;
                        }
                    }
                    else if (userNode.Type == TreeNodeUsrType.UserNodeType.User)
                    {
                        GARNEMEX_UCFG_User_Online onlUsr = (GARNEMEX_UCFG_User_Online)userNode.Tag;
                        if (onlUsr.sUserId != null && onlUsr.sUserId.Equals(item.cuUserName))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        //在搜索结果框显示节点
        private void showSearchNodes(System.Collections.ArrayList searchNodes)
        {
            // Result nodes are shallow copies: type, text, icon and tick are copied, Name is not,
            // and Tag points to the original node. Ticks later changed in the real trees show up
            // here only after the next TextChanged.
            this.treeViewSearchDisplay.Nodes.Clear();
            foreach (var item in searchNodes)
            {
                TreeNodeUsrType node = new TreeNodeUsrType((item as TreeNodeUsrType).Type);
                node.Text = (item as TreeNodeUsrType).Text;
                node.ImageIndex = node.SelectedImageIndex = (item as TreeNodeUsrType).ImageIndex;
                node.Checked = (item as TreeNode).Checked;
                node.Tag = (item as TreeNodeUsrType);
                this.treeViewSearchDisplay.Nodes.Add(node);
            }

        }

        //获取搜索框中的PU列表
        private System.Collections.ArrayList getSearchNodesFromPUList()
        {
            System.Collections.ArrayList selectedNodes = new System.Collections.ArrayList();

            //从设备列表获取搜索到的节点
            foreach (TreeNode item in treeViewPUList.Nodes)
            {
                // Case-insensitive substring match on the full text, which includes the ID part,
                // so "7a" finds "Cam[|](7A)". Only top-level device nodes are searched.
                if (item.Text.IndexOf(this.textBoxQueryContent.Text, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    selectedNodes.Add(item);
                }
            }

            return selectedNodes;
        }

        //获取搜索框中的用户列表
        private System.Collections.ArrayList getSearchNodesFromUserList()
        {
            System.Collections.ArrayList selectedNodes = new System.Collections.ArrayList();

            //从普通用户列表获取搜索到的节点
            for (int i = 0; i < this.treeViewUserList.Nodes.Count; i++)
            {
                TreeNodeUsrType node = this.treeViewUserList.Nodes[i] as TreeNodeUsrType;
                getSearchUserNode(selectedNodes, node);
            }

            return selectedNodes;
        }

        //在普通用户列表中搜索
        private void getSearchUserNode(System.Collections.ArrayList selectedNodes, TreeNodeUsrType groupNode)
        {
            // Only User nodes reached through chains of UserGroup nodes are tested; group names
            // themselves are never matched.
            if (groupNode.Nodes.Count > 0)
            {
                for (int i = 0; i < groupNode.Nodes.Count; i++)
                {
                    TreeNodeUsrType node = groupNode.Nodes[i] as TreeNodeUsrType;
                    if (node.Type == TreeNodeUsrType.UserNodeType.UserGroup)
                    {
                        if (node.Nodes.Count > 0)
                        {
                            getSearchUserNode(selectedNodes, node);
                        }
                    }
                    else if (node.Type == TreeNodeUsrType.UserNodeType.User)
                    {
                        if (node.Text.IndexOf(this.textBoxQueryContent.Text, StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            selectedNodes.Add(node);
                        }
                    }
                }
            }

        }

        //获取搜索框中的集群对话列表
        private System.Collections.ArrayList getSearchNodesFromGroupChatList()
        {
            System.Collections.ArrayList selectedNodes = new System.Collections.ArrayList();

            //从集群对话列表获取搜索到的节点
            foreach (var item in treeViewGroupChatList.Nodes)
            {
                // Members of every cluster conference are searched, but not the conference names.
                foreach (TreeNodeUsrType confNode in ((TreeNodeUsrType)item).Nodes)
                {
                    if (confNode.Text.IndexOf(this.textBoxQueryContent.Text, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        selectedNodes.Add(confNode);
                    }
                }

            }

            return selectedNodes;
        }

        private void textBoxQueryContent_TextChanged(object sender, EventArgs e)
        {
            // The result tree's ImageList is switched to the source tab's list so that the copied
            // ImageIndex values show the same icons; the device and cluster tabs both use
            // imageListGroupChat.
            if (this.textBoxQueryContent.Text == "")
            {
                this.treeViewSearchDisplay.Nodes.Clear();
                return;
            }

            //设备列表的搜索功能
            if (this.tabControlPUOrUserTree.SelectedTab == this.tabPagePUTree)
            {
                this.treeViewSearchDisplay.ImageList = this.imageListGroupChat;
                this.showSearchNodes(getSearchNodesFromPUList());
            }
            else if (this.tabControlPUOrUserTree.SelectedTab == this.tabPageUserTree)
            {
                this.treeViewSearchDisplay.ImageList = this.imageListGroupUser;
                this.showSearchNodes(getSearchNodesFromUserList());
            }
            else if (this.tabControlPUOrUserTree.SelectedTab == this.tabPageGroupChatTree)
            {
                treeViewSearchDisplay.ImageList = imageListGroupChat;
                showSearchNodes(getSearchNodesFromGroupChatList());
            }
        }

        private void treeViewSearchDisplay_MouseClick(object sender, MouseEventArgs e)
        {
            // Any click on a node, on its checkbox or on its text, copies the node's current tick
            // to the original node. Setting that Checked raises the original tree's AfterCheck.
            TreeNode clickNode = this.treeViewSearchDisplay.GetNodeAt(new Point(e.X, e.Y));
            if (clickNode != null)
            {
                (clickNode.Tag as TreeNodeUsrType).Checked = clickNode.Checked;
            }
        }

        /// <summary>
        /// Split treats '[', '|' and ']' as separate separators and drops empty parts, so
        /// "Cam[|](7A)" gives "Cam" and "(7A)". The first part is drawn in black, vertically
        /// centred; the second is drawn in gray right after it, at the measured width minus 5 px. A
        /// text that yields a single part draws nothing.
        /// </summary>
        private void treeViewPUList_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (e == null || e.Node == null || string.IsNullOrEmpty(e.Node.Text))
            {
                return;
            }

            char[] splitChar = "[|]".ToCharArray();
            string[] splitString = e.Node.Text.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);

            Font font = this.treeViewPUList.Font;
            SizeF itemSize = e.Graphics.MeasureString(splitString[0], font);
            PointF pointUser = new PointF(e.Node.Bounds.Location.X, e.Node.Bounds.Location.Y + (e.Node.Bounds.Height - itemSize.Height) / 2);
            //绘制用户信息节点
            if (splitString.Length > 1)
            {
                e.Graphics.DrawString(splitString[0], font, Brushes.Black, pointUser);
                e.Graphics.DrawString(splitString[1], font, Brushes.Gray, new PointF(e.Node.Bounds.Left + itemSize.Width - 5, e.Node.Bounds.Top + (e.Node.Bounds.Height - itemSize.Height) / 2));
            }
        }

        /// <summary>
        /// Two-part texts, which are users, are drawn only when the node sits to the right of its
        /// parent. Single-part texts are drawn at top level when X is at least 0, and when nested
        /// only if the node sits to the right of its parent.
        /// </summary>
        private void treeViewUserList_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (e == null || e.Node == null || string.IsNullOrEmpty(e.Node.Text))
            {
                return;
            }

            char[] splitChar = "[|]".ToCharArray();
            string[] splitString = e.Node.Text.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);

            Font font = this.treeViewUserList.Font;
            SizeF itemSize = e.Graphics.MeasureString(splitString[0], font);
            PointF pointUser = new PointF(e.Node.Bounds.Location.X, e.Node.Bounds.Location.Y + (e.Node.Bounds.Height - itemSize.Height) / 2);

            if (splitString.Length > 1)
            {
                if (e.Node.Bounds.X > e.Node.Parent.Bounds.X)
                {
                    e.Graphics.DrawString(splitString[0], font, Brushes.Black, pointUser);
                    e.Graphics.DrawString(splitString[1], font, Brushes.Gray, new PointF(e.Node.Bounds.Left + itemSize.Width - 5, e.Node.Bounds.Top + (e.Node.Bounds.Height - itemSize.Height) / 2));
                }
            }
            else
            {
                if (e.Node.Parent == null)
                {
                    if (e.Node.Bounds.X >= 0)
                    {
                        e.Graphics.DrawString(splitString[0], font, Brushes.Black, pointUser);
                    }
                }

                if (e.Node.Parent != null)
                {
                    if (e.Node.Bounds.X > e.Node.Parent.Bounds.X)
                    {
                        e.Graphics.DrawString(splitString[0], font, Brushes.Black, pointUser);
                    }
                }
            }
        }

        /// <summary>
        /// Uses treeViewPUList's font for every kind of result. As in the device tree, texts that
        /// yield a single part are not drawn.
        /// </summary>
        private void treeViewSearchDisplay_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (e == null || e.Node == null || string.IsNullOrEmpty(e.Node.Text))
            {
                return;
            }

            char[] splitChar = "[|]".ToCharArray();
            string[] splitString = e.Node.Text.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);

            Font font = this.treeViewPUList.Font;
            SizeF itemSize = e.Graphics.MeasureString(splitString[0], font);
            PointF pointUser = new PointF(e.Node.Bounds.Location.X, e.Node.Bounds.Location.Y + (e.Node.Bounds.Height - itemSize.Height) / 2);
            //绘制用户信息节点
            if (splitString.Length > 1)
            {
                e.Graphics.DrawString(splitString[0], font, Brushes.Black, pointUser);
                e.Graphics.DrawString(splitString[1], font, Brushes.Gray, new PointF(e.Node.Bounds.Left + itemSize.Width - 5, e.Node.Bounds.Top + (e.Node.Bounds.Height - itemSize.Height) / 2));
            }
        }

        /// <summary>
        /// Setting a child's Checked raises AfterCheck for that child, so a tick on a UserGroup
        /// spreads down through nested UserGroups. SuperGroup and User nodes do not cascade;
        /// ticking the Admin node leaves its children as they were.
        /// </summary>
        private void treeViewUserList_AfterCheck(object sender, TreeViewEventArgs e)
        {
            TreeNodeUsrType eventNode = e.Node as TreeNodeUsrType;
            if (eventNode.Type == TreeNodeUsrType.UserNodeType.UserGroup)
            {
                for (int i = 0; i < eventNode.Nodes.Count; i++)
                {
                    eventNode.Nodes[i].Checked = eventNode.Checked;
                }
            }
        }
        #endregion

        #region 集群对话
        //初始化imageListGroupChat
        void initialImageListGroupChat()
        {
            // imageListGroupChat's 15 designer images occupy indices 0 to 14, so these two user
            // icons land at 15 and 16, matching CONF_USR_ONLINE_IMAGE_IDX and
            // CONF_USR_OFFLINE_IMAGE_IDX.
            this.imageListGroupChat.Images.Add(this.imageListGroupUser.Images[1]);  //CU_ONLINE
            this.imageListGroupChat.Images.Add(this.imageListGroupUser.Images[2]);  //CU_OFFLINE
            // The conference icon goes into imageListGroupUser, behind its five designer images,
            // at index 5.
            this.imageListGroupUser.Images.Add(EvneTra.Properties.Resources.Conference_16);  //CONF
        }

        /// <summary>
        /// 加载集群列表
        /// </summary>
        private void LoadGroupChatList()
        {
            // Runs each time the list is loaded. A repeat call appends the icons again at later
            // positions, which leaves indices 15 and 16 unchanged.
            initialImageListGroupChat();

            treeViewGroupChatList.Nodes.Clear();

            // Conferences are read from the first root node of the conference tree that
            // conferenceLeft holds. Each child's Tag carries a ConferenceInfo whose info is a
            // Conf. With no current conference, no conference is added.
            TreeView treeViewTemp = m_globalParam.conferenceLeft.GetTreeView_Conference;
            if (treeViewTemp != null && treeViewTemp.Nodes.Count > 0 && treeViewTemp.Nodes[0] != null)
            {
                foreach (TreeNode item in treeViewTemp.Nodes[0].Nodes)
                {
                    var confInfo = (item.Tag as ConferenceLeft.ConferenceInfo).info as Conf;
                    if ((confInfo != null) && (m_currentConf != null) && (!confInfo.id.Equals(m_currentConf.id))) // 排除当前会议
                    {
                        AddGroupChatNode(confInfo);
                    }
                }
            }
        }

        /// <summary>
        /// 添加集群对话
        /// </summary>
        /// <param name="conf">会议信息</param>
        private void AddGroupChatNode(Conf conf)
        {
            TreeNodeUsrType confNode = new TreeNodeUsrType(TreeNodeUsrType.UserNodeType.Conf);
            confNode.Text = conf.name;
            confNode.Name = conf.id;
            confNode.ImageIndex = confNode.SelectedImageIndex = CONF_IMAGE_IDX;
            // Members of types other than Pu and Client are skipped. Device nodes get no Tag, so
            // addConfUser uses their Name and keeps PU_ ones only if the session knows the device.
            foreach (User confUser in conf.userList)
            {
                if (confUser.type == User.Type.Pu)    //添加设备
                {
                    TreeNodeUsrType tempNode = new TreeNodeUsrType(TreeNodeUsrType.UserNodeType.Pu);
                    tempNode.Name = confUser.id;
                    string[] tempstr = confUser.id.Split('_'); //显示设备ID
                    string tempID = string.Empty;
                    if (tempstr.Length < 2)
                    {
                        tempID = confUser.id;
                    }
                    else
                    {
                        tempID = tempstr[1];
                    }
                    // When the default session does not know the device, the raw member id is used
                    // as the name.
                    Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, confUser.id);
                    if (pu == null)
                    {
                        tempNode.Text = string.Format("{0}[|]({1})", confUser.id, tempID);
                    }
                    else
                    {
                        tempNode.Text = string.Format("{0}[|]({1})", pu.Name, tempID);
                    }

                    // Any status other than OFFLINE counts as online. Online members are inserted
                    // first and offline ones appended.
                    if (confUser.StatusCode != (int)User.Status.OFFLINE)
                    {
                        tempNode.ImageIndex = tempNode.SelectedImageIndex = CONF_PU_ONLINE_IMAGE_IDX;
                        confNode.Nodes.Insert(0, tempNode);
                    }
                    else
                    {
                        tempNode.ImageIndex = tempNode.SelectedImageIndex = CONF_PU_OFFLINE_IMAGE_IDX;
                        confNode.Nodes.Add(tempNode);
                    }
                }
                else if (confUser.type == User.Type.Client) // 添加用户
                {
                    GARNEMEX_UCFG_User_Online cuInfo = new GARNEMEX_UCFG_User_Online();
                    cuInfo.sUserId = confUser.cuUserName;
                    cuInfo.szDevID = confUser.id;
                    cuInfo.szAddr = confUser.cuIp;
                    cuInfo.iApplierID = confUser.applyID;

                    TreeNodeUsrType tempNode = new TreeNodeUsrType(TreeNodeUsrType.UserNodeType.User);
                    tempNode.Text = getCuItemText(confUser);
                    tempNode.Name = confUser.id;
                    // The stored GARNEMEX_UCFG_User_Online is rebuilt from the member's fields.
                    // addConfUser reads it for CU_ and UA_ names.
                    tempNode.Tag = cuInfo;//存储在线用户对象

                    if (confUser.StatusCode != (int)User.Status.OFFLINE)
                    {
                        tempNode.ImageIndex = tempNode.SelectedImageIndex = CONF_USR_ONLINE_IMAGE_IDX;
                        confNode.Nodes.Insert(0, tempNode);
                    }
                    else
                    {
                        tempNode.ImageIndex = tempNode.SelectedImageIndex = CONF_USR_OFFLINE_IMAGE_IDX;
                        confNode.Nodes.Add(tempNode);
                    }
                }
            }

            treeViewGroupChatList.Nodes.Add(confNode);
        }

        /// <summary> 获取以 名称[|](账号)&lt;ip&gt; 的格式组成的显示文本，离线用户不带ip
        /// </summary>
        /// <param name="user">会议用户信息</param>
        /// <returns>用户节点的显示文本</returns>
        private string getCuItemText(User user)
        {
            // The name comes from the linked user list, or else from FindNotLinkUser when a
            // current conference exists, or else stays empty. An online member with account "op1"
            // gives "Name[|](op1)<ip>", an offline one "Name[|](op1)". With an empty name the text
            // starts with "[|]", the split drops that empty part, and the draw code sees a single
            // part.
            string name = "";
            UserGroupInfo.UserInfo userInfo = m_globalParam.userGroupInfo.getUser(user.cuUserName);
            if (userInfo != null)
            {
                name = userInfo.Name;
            }
            else if (m_currentConf != null)
            {
                //查找会议关连用户的非连接用户
                UserGroupInfo.UserInfo userInfo_NotLink = m_globalParam.userGroupInfo.FindNotLinkUser(user.cuUserName);
                if (userInfo_NotLink != null)
                {
                    name = userInfo_NotLink.Name;
                }
            }
            if (user.StatusCode != (int)User.Status.OFFLINE)
            {
                return name + "[|](" + user.cuUserName + ")<" + user.cuIp + ">";
            }
            return name + "[|](" + user.cuUserName + ")";
        }

        /// <summary>
        /// Follows the same drawing rules as the user tab. Conference nodes are top-level,
        /// single-part texts; member texts are usually two-part and are drawn only when indented
        /// past their conference.
        /// </summary>
        private void treeViewGroupChatList_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (e == null || e.Node == null || string.IsNullOrEmpty(e.Node.Text))
            {
                return;
            }

            char[] splitChar = "[|]".ToCharArray();
            string[] splitString = e.Node.Text.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);

            Font font = this.treeViewGroupChatList.Font;
            SizeF itemSize = e.Graphics.MeasureString(splitString[0], font);
            PointF pointUser = new PointF(e.Node.Bounds.Location.X, e.Node.Bounds.Location.Y + (e.Node.Bounds.Height - itemSize.Height) / 2);

            if (splitString.Length > 1)
            {
                if (e.Node.Bounds.X > e.Node.Parent.Bounds.X)
                {
                    e.Graphics.DrawString(splitString[0], font, Brushes.Black, pointUser);
                    e.Graphics.DrawString(splitString[1], font, Brushes.Gray, new PointF(e.Node.Bounds.Left + itemSize.Width - 5, e.Node.Bounds.Top + (e.Node.Bounds.Height - itemSize.Height) / 2));
                }
            }
            else
            {
                //显示会议
                if (e.Node.Parent == null)
                {
                    if (e.Node.Bounds.X >= 0)
                    {
                        e.Graphics.DrawString(splitString[0], font, Brushes.Black, pointUser);
                    }
                }

                if (e.Node.Parent != null)
                {
                    if (e.Node.Bounds.X > e.Node.Parent.Bounds.X)
                    {
                        e.Graphics.DrawString(splitString[0], font, Brushes.Black, pointUser);
                    }
                }
            }
        }

        /// <summary>
        /// A tick on a conference node passes to its direct members, which have no children of
        /// their own, so the cascade stops after one level.
        /// </summary>
        private void treeViewGroupChatList_AfterCheck(object sender, TreeViewEventArgs e)
        {
            TreeNodeUsrType eventNode = e.Node as TreeNodeUsrType;
            if (eventNode.Type == TreeNodeUsrType.UserNodeType.Conf)
            {
                for (int i = 0; i < eventNode.Nodes.Count; i++)
                {
                    eventNode.Nodes[i].Checked = eventNode.Checked;
                }
            }
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// components owns the three ImageLists; the base call disposes the form's child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        /// <summary>
        /// Designer layout: the search tree and the tab control share position (9,56) and size
        /// 452×367, and the tabs sit along the bottom. OK and Cancel are AcceptButton and
        /// CancelButton, with DialogResult OK and Cancel. The user, device and cluster trees show
        /// checkboxes and draw their own text (OwnerDrawText), and the form stays on top and
        /// centres on its parent.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConfAddUser));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.treeView = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.checkBoxDisplayOfflineUser = new System.Windows.Forms.CheckBox();
            this.textBoxQueryContent = new System.Windows.Forms.TextBox();
            this.labelCloseQuery = new System.Windows.Forms.Label();
            this.treeViewSearchDisplay = new System.Windows.Forms.TreeView();
            this.tabControlPUOrUserTree = new System.Windows.Forms.TabControl();
            this.tabPageUserTree = new System.Windows.Forms.TabPage();
            this.treeViewUserList = new System.Windows.Forms.TreeView();
            this.imageListGroupUser = new System.Windows.Forms.ImageList(this.components);
            this.tabPagePUTree = new System.Windows.Forms.TabPage();
            this.treeViewPUList = new System.Windows.Forms.TreeView();
            this.imageListGroupChat = new System.Windows.Forms.ImageList(this.components);
            this.tabPageGroupChatTree = new System.Windows.Forms.TabPage();
            this.treeViewGroupChatList = new System.Windows.Forms.TreeView();
            this.tabControlPUOrUserTree.SuspendLayout();
            this.tabPageUserTree.SuspendLayout();
            this.tabPagePUTree.SuspendLayout();
            this.tabPageGroupChatTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(391, 439);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(310, 439);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // treeView
            // 
            this.treeView.CheckBoxes = true;
            this.treeView.ImageIndex = 0;
            this.treeView.ImageList = this.imageList;
            this.treeView.Location = new System.Drawing.Point(12, 12);
            this.treeView.Name = "treeView";
            this.treeView.SelectedImageIndex = 0;
            this.treeView.Size = new System.Drawing.Size(65535, 0);
            this.treeView.TabIndex = 2;
            this.treeView.Visible = false;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "DeviceOnline.png");
            this.imageList.Images.SetKeyName(1, "ConfListener.png");
            // 
            // checkBoxDisplayOfflineUser
            // 
            this.checkBoxDisplayOfflineUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxDisplayOfflineUser.Location = new System.Drawing.Point(2, 440);
            this.checkBoxDisplayOfflineUser.Name = "checkBoxDisplayOfflineUser";
            this.checkBoxDisplayOfflineUser.Size = new System.Drawing.Size(0, 0);
            this.checkBoxDisplayOfflineUser.TabIndex = 3;
            this.checkBoxDisplayOfflineUser.Text = "显示不在线用户";
            this.checkBoxDisplayOfflineUser.UseVisualStyleBackColor = true;
            this.checkBoxDisplayOfflineUser.Visible = false;
            this.checkBoxDisplayOfflineUser.CheckedChanged += new System.EventHandler(this.checkBoxDisplayOfflineUser_CheckedChanged);
            // 
            // textBoxQueryContent
            // 
            this.textBoxQueryContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxQueryContent.Location = new System.Drawing.Point(9, 12);
            this.textBoxQueryContent.Name = "textBoxQueryContent";
            this.textBoxQueryContent.Size = new System.Drawing.Size(421, 21);
            this.textBoxQueryContent.TabIndex = 4;
            this.textBoxQueryContent.Click += new System.EventHandler(this.textBoxQueryContent_Click);
            this.textBoxQueryContent.TextChanged += new System.EventHandler(this.textBoxQueryContent_TextChanged);
            this.textBoxQueryContent.Leave += new System.EventHandler(this.textBoxQueryContent_Leave);
            // 
            // labelCloseQuery
            // 
            this.labelCloseQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCloseQuery.BackColor = System.Drawing.Color.White;
            this.labelCloseQuery.Image = global::EvneTra.Properties.Resources.close_normal1;
            this.labelCloseQuery.Location = new System.Drawing.Point(430, 12);
            this.labelCloseQuery.Name = "labelCloseQuery";
            this.labelCloseQuery.Size = new System.Drawing.Size(21, 21);
            this.labelCloseQuery.TabIndex = 5;
            this.labelCloseQuery.Click += new System.EventHandler(this.labelCloseQuery_Click);
            this.labelCloseQuery.MouseEnter += new System.EventHandler(this.labelCloseQuery_MouseEnter);
            this.labelCloseQuery.MouseLeave += new System.EventHandler(this.labelCloseQuery_MouseLeave);
            // 
            // treeViewSearchDisplay
            // 
            this.treeViewSearchDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewSearchDisplay.CheckBoxes = true;
            this.treeViewSearchDisplay.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeViewSearchDisplay.ItemHeight = 20;
            this.treeViewSearchDisplay.Location = new System.Drawing.Point(9, 56);
            this.treeViewSearchDisplay.Name = "treeViewSearchDisplay";
            this.treeViewSearchDisplay.Size = new System.Drawing.Size(452, 367);
            this.treeViewSearchDisplay.TabIndex = 6;
            this.treeViewSearchDisplay.Visible = false;
            this.treeViewSearchDisplay.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeViewSearchDisplay_DrawNode);
            this.treeViewSearchDisplay.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeViewSearchDisplay_MouseClick);
            // 
            // tabControlPUOrUserTree
            // 
            this.tabControlPUOrUserTree.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControlPUOrUserTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlPUOrUserTree.Controls.Add(this.tabPageUserTree);
            this.tabControlPUOrUserTree.Controls.Add(this.tabPagePUTree);
            this.tabControlPUOrUserTree.Controls.Add(this.tabPageGroupChatTree);
            this.tabControlPUOrUserTree.Location = new System.Drawing.Point(9, 56);
            this.tabControlPUOrUserTree.Name = "tabControlPUOrUserTree";
            this.tabControlPUOrUserTree.SelectedIndex = 0;
            this.tabControlPUOrUserTree.Size = new System.Drawing.Size(452, 367);
            this.tabControlPUOrUserTree.TabIndex = 7;
            // 
            // tabPageUserTree
            // 
            this.tabPageUserTree.Controls.Add(this.treeViewUserList);
            this.tabPageUserTree.Location = new System.Drawing.Point(4, 4);
            this.tabPageUserTree.Name = "tabPageUserTree";
            this.tabPageUserTree.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageUserTree.Size = new System.Drawing.Size(444, 341);
            this.tabPageUserTree.TabIndex = 0;
            this.tabPageUserTree.Text = "用户列表";
            this.tabPageUserTree.UseVisualStyleBackColor = true;
            // 
            // treeViewUserList
            // 
            this.treeViewUserList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewUserList.CheckBoxes = true;
            this.treeViewUserList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewUserList.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeViewUserList.ImageIndex = 0;
            this.treeViewUserList.ImageList = this.imageListGroupUser;
            this.treeViewUserList.ItemHeight = 20;
            this.treeViewUserList.Location = new System.Drawing.Point(3, 3);
            this.treeViewUserList.Name = "treeViewUserList";
            this.treeViewUserList.SelectedImageIndex = 0;
            this.treeViewUserList.Size = new System.Drawing.Size(438, 335);
            this.treeViewUserList.TabIndex = 0;
            this.treeViewUserList.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewUserList_AfterCheck);
            this.treeViewUserList.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeViewUserList_DrawNode);
            // 
            // imageListGroupUser
            // 
            this.imageListGroupUser.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListGroupUser.ImageStream")));
            this.imageListGroupUser.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListGroupUser.Images.SetKeyName(0, "GroupEnable_24.png");
            this.imageListGroupUser.Images.SetKeyName(1, "user_online.png");
            this.imageListGroupUser.Images.SetKeyName(2, "user_offline.png");
            this.imageListGroupUser.Images.SetKeyName(3, "ServerOnLine.png");
            this.imageListGroupUser.Images.SetKeyName(4, "ServerOffLine.png");
            // 
            // tabPagePUTree
            // 
            this.tabPagePUTree.Controls.Add(this.treeViewPUList);
            this.tabPagePUTree.Location = new System.Drawing.Point(4, 4);
            this.tabPagePUTree.Name = "tabPagePUTree";
            this.tabPagePUTree.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePUTree.Size = new System.Drawing.Size(444, 341);
            this.tabPagePUTree.TabIndex = 1;
            this.tabPagePUTree.Text = "设备列表";
            this.tabPagePUTree.UseVisualStyleBackColor = true;
            // 
            // treeViewPUList
            // 
            this.treeViewPUList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewPUList.CheckBoxes = true;
            this.treeViewPUList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewPUList.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeViewPUList.ImageIndex = 0;
            this.treeViewPUList.ImageList = this.imageListGroupChat;
            this.treeViewPUList.ItemHeight = 20;
            this.treeViewPUList.Location = new System.Drawing.Point(3, 3);
            this.treeViewPUList.Name = "treeViewPUList";
            this.treeViewPUList.SelectedImageIndex = 0;
            this.treeViewPUList.Size = new System.Drawing.Size(438, 335);
            this.treeViewPUList.TabIndex = 0;
            this.treeViewPUList.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeViewPUList_DrawNode);
            // 
            // imageListGroupChat
            // 
            this.imageListGroupChat.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListGroupChat.ImageStream")));
            this.imageListGroupChat.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListGroupChat.Images.SetKeyName(0, "DeviceOnline.png");
            this.imageListGroupChat.Images.SetKeyName(1, "DeviceOffline.png");
            this.imageListGroupChat.Images.SetKeyName(2, "AudioInOffline.png");
            this.imageListGroupChat.Images.SetKeyName(3, "AudioInOnline.png");
            this.imageListGroupChat.Images.SetKeyName(4, "AudioOutOffline.png");
            this.imageListGroupChat.Images.SetKeyName(5, "AudioOutOnline.png");
            this.imageListGroupChat.Images.SetKeyName(6, "ConfAdmin.png");
            this.imageListGroupChat.Images.SetKeyName(7, "ConfCreater.png");
            this.imageListGroupChat.Images.SetKeyName(8, "ConfListener.png");
            this.imageListGroupChat.Images.SetKeyName(9, "ConfSpeaker.png");
            this.imageListGroupChat.Images.SetKeyName(10, "ConfStop.png");
            this.imageListGroupChat.Images.SetKeyName(11, "ConfAdminOffline.png");
            this.imageListGroupChat.Images.SetKeyName(12, "ConfCreaterOffline.png");
            this.imageListGroupChat.Images.SetKeyName(13, "ConfListenerOffline.png");
            this.imageListGroupChat.Images.SetKeyName(14, "Conference_16.png");
            // 
            // tabPageGroupChatTree
            // 
            this.tabPageGroupChatTree.Controls.Add(this.treeViewGroupChatList);
            this.tabPageGroupChatTree.Location = new System.Drawing.Point(4, 4);
            this.tabPageGroupChatTree.Name = "tabPageGroupChatTree";
            this.tabPageGroupChatTree.Size = new System.Drawing.Size(444, 341);
            this.tabPageGroupChatTree.TabIndex = 2;
            this.tabPageGroupChatTree.Text = "集群列表";
            this.tabPageGroupChatTree.UseVisualStyleBackColor = true;
            // 
            // treeViewGroupChatList
            // 
            this.treeViewGroupChatList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewGroupChatList.CheckBoxes = true;
            this.treeViewGroupChatList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewGroupChatList.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeViewGroupChatList.ImageIndex = 0;
            this.treeViewGroupChatList.ImageList = this.imageListGroupChat;
            this.treeViewGroupChatList.ItemHeight = 20;
            this.treeViewGroupChatList.Location = new System.Drawing.Point(0, 0);
            this.treeViewGroupChatList.Name = "treeViewGroupChatList";
            this.treeViewGroupChatList.SelectedImageIndex = 0;
            this.treeViewGroupChatList.Size = new System.Drawing.Size(444, 341);
            this.treeViewGroupChatList.TabIndex = 0;
            this.treeViewGroupChatList.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewGroupChatList_AfterCheck);
            this.treeViewGroupChatList.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeViewGroupChatList_DrawNode);
            // 
            // FormConfAddUser
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(471, 473);
            this.Controls.Add(this.tabControlPUOrUserTree);
            this.Controls.Add(this.treeViewSearchDisplay);
            this.Controls.Add(this.labelCloseQuery);
            this.Controls.Add(this.textBoxQueryContent);
            this.Controls.Add(this.checkBoxDisplayOfflineUser);
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.MinimumSize = new System.Drawing.Size(313, 481);
            this.Name = "FormConfAddUser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "添加用户";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormConfAddUser_Load);
            this.tabControlPUOrUserTree.ResumeLayout(false);
            this.tabPageUserTree.ResumeLayout(false);
            this.tabPagePUTree.ResumeLayout(false);
            this.tabPageGroupChatTree.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
