/*
 * Keeps a client-side cache of the server's user groups, users and online users, and turns queued
 * UI commands into native SDK requests. Each …Proc method unpacks a NetworkCmdSend.NetCommand,
 * often copies a request struct into HGlobal memory, and calls the SDK adapter on a session. When
 * that call fails, it shows a localized message box and returns COMMAND_EXECUTE_FAIL. Results come
 * back through the on… callbacks. These build or patch a tree of GroupInfo nodes whose roots sit
 * in m_groupList, attach UserInfo objects to their group's userList, refresh PU permission flags
 * for the logged-in user, and then notify cuToInterface or mainForm. getGroup and getUser walk
 * that tree from the roots, so the user-list callbacks skip users whose group has not been
 * received yet, while users outside the tree live in m_NotLinkUserList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using static SelraRix.CuSession;
using static SelraRix.Event;
using static SelraRix.BVUserData;

namespace SelraRix
{
    /// <summary>
    /// The notify handlers near the end merge through m_globalParam.userGroupInfo rather than
    /// through this, so GlobalParam is expected to hold the same instance whose tree the UI reads;
    /// otherwise notifications would update a different cache.
    /// </summary>
    public class UserGroupInfo
    {
        public const int MAX_RETRY_USER_GROUP_INFO_RETRY_TIMES = 5;
        //权限定义
        public class ChannelPermission
        {
            /// <summary>
            /// True when the channel's permission flag equals 1; AddPermissionChannel only creates
            /// entries for such channels, so every entry it adds carries true.
            /// </summary>
            public bool browse;
            /// <summary>
            /// Zero-based position in the SDK permission array; for example flags {0,1,1} produce
            /// two entries with channelNo 1 and 2.
            /// </summary>
            public int channelNo;
        }
        /// <summary>
        /// Travels in NetCommand.userData to modifyUserPasswordProc, which copies newPsw and oldPsw
        /// into the SDK password struct before replacing userData with the marshaled pointer.
        /// </summary>
        public struct ChangePsw
        {
            public string newPsw;
            public string oldPsw;
        }
        /// <summary>
        /// One PU entry in a user's or group's resource list: the PU id, whether it may be
        /// configured, and the channels it may browse.
        /// </summary>
        public class ResourceInfo
        {
            public string puId;
            public bool config;
            /// <summary>
            /// Holds ChannelPermission objects appended by AddPermissionChannel; callers rebuild it
            /// by creating a fresh ResourceInfo rather than clearing it.
            /// </summary>
            public ArrayList channel;

            /// <summary>
            /// Not created by the constructor, so it stays null until code allocates it; readers
            /// must check for null.
            /// </summary>
            public ArrayList noPermissionChannel;
            /// <summary>
            /// Only channel is allocated here; puId is null and config false until
            /// GetNewResourceInfo fills them in.
            /// </summary>
            public ResourceInfo()
            {
                channel = new ArrayList();
            }
        }
        public class UserInfo
        {
            /// <summary>
            /// Owning group; the id-only constructor leaves it null, which is how users in
            /// m_NotLinkUserList are built.
            /// </summary>
            public GroupInfo groupInfo;
            public string id;
            public string password;
            public string name;
            public bool groupAdmin;            //组管理标志，用于可以进行用户和域操作的权限控制
            public bool userAdmin;             //用户管理标志，用于可以进行用户操作的权限控制
            public bool deviceAdmin;           //资源分配标志，用于可以进行设备和域操作的权限控制
            public bool deviceAssign;          //设备调度标志，用预可以进行已分配设备的操作权限控制
            public int ptzLevel;               //云台级别
            public bool NRU;                   //录像服务器
            public bool VTDU;                  //转发服务器
            public bool alarmLinkage;          //报警联动权限
            public bool electricFence;         //电子围栏权限
            public bool downloadDataControl;	//下载回传数据权限
            public string serverId;
            public string createrId;
            public string phone;
            public string email;
            public string position;
            public string description;
            public int maxDialogCount;
            public Int64 iExpire;          //用户有效期
            /// <summary>
            /// Allocated only by the group constructor, so users made with the id-only constructor
            /// have a null resourceList and must not be passed to the resource builders.
            /// </summary>
            public ArrayList resourceList;
            /// <summary>
            /// GetUserInfoFromStruct clears and then nulls this before resources are rebuilt, so it
            /// is null right after every merge from onGetUserInfo.
            /// </summary>
            public ArrayList noPermissionPu;
            public int getInfoRetryTimes;

            /// <summary>
            /// Registers the new object in groupInfo.userList unless a user with the same id is
            /// already there; groupInfo must be non-null because its list is read at once. On a
            /// duplicate the constructor returns early, so the caller gets an object that is not in
            /// the list while getUser keeps finding the older one.
            /// </summary>
            public UserInfo(GroupInfo groupInfo, string id)
            {
                resourceList = new ArrayList();
                this.groupInfo = groupInfo;
                this.id = id;

                for (int i = 0; i < groupInfo.userList.Count; ++i)
                {
                    UserInfo checkUserInfo = (UserInfo)groupInfo.userList[i];
                    // Ordinal, case-sensitive comparison, whereas GetUserInfoFromGroup lowercases
                    // both sides, so ids differing only by case pass this check but are treated as
                    // one user by getUser.
                    if (id.Equals(checkUserInfo.id))
                    {
                        return;
                    }
                }
                groupInfo.userList.Add(this);
                getInfoRetryTimes = 0;
            }

            /// <summary>
            /// Detached user: no group, no resourceList and no self-registration;
            /// onGetNotLinkUserInfo uses it for users cached in m_NotLinkUserList.
            /// </summary>
            public UserInfo(string id)
            {
                this.id = id;
                groupInfo = null;
                getInfoRetryTimes = 0;
            }

            /// <summary>
            /// Falls back to the id when name is null or empty; for example id "u01" with name ""
            /// displays as "u01".
            /// </summary>
            public string Name
            {
                get
                {
                    if ((name == null) || (name.Length == 0))
                    {
                        return id;
                    }

                    return name;
                }
                set
                {
                    name = value;
                }
            }
        }

        public class GroupInfo
        {
            /// <summary>
            /// Null for roots held in m_groupList; the list callbacks keep it in step with the
            /// parent's childGroupList when a group moves.
            /// </summary>
            public GroupInfo parentInfo;
            public string id;
            public string name;
            private string m_Abbreviation;         //组缩写
            public string description;         //注释字段
            public ArrayList resourceList;
            /// <summary>
            /// UserInfo objects whose constructor registered them here, or ones re-added after
            /// isModUserGroup moved a user away.
            /// </summary>
            public ArrayList userList;
            public ArrayList childGroupList;
            /// <summary>
            /// Not created by the constructor; onGetGroupInfo clears and nulls it before rebuilding
            /// the group's resources.
            /// </summary>
            public ArrayList noPermissionPu;
            public int getInfoRetryTimes;

            public object userTreeNode;        //指向用户树上对应的节点。用户树节点定义为TreeNode
            public object logUserNode;         //指向登录用户树上对应的节点。登录用户树节点定义为TreeNode
            public object personListTreeNode;  //指向用户列表上对应的节点
            public object p2pTalkNode;         //指向用户列表上对应的节点

            private bool m_LinkGroup = false;   //是否连通：内存优化时，内访中不再保存所有用户而无法进行组查询时，使用该列表

            /// <summary>
            /// name and description start as empty strings, so Name returns the id until a callback
            /// sets a name; noPermissionPu and parentInfo stay null.
            /// </summary>
            public GroupInfo(string id)
            {
                this.id = id;
                resourceList = new ArrayList();
                childGroupList = new ArrayList();
                userList = new ArrayList();
                this.name = "";
                this.description = "";
                getInfoRetryTimes = 0;
                userTreeNode = null;
                logUserNode = null;
                m_LinkGroup = false;
                this.m_Abbreviation = "";
            }

            /// <summary>
            /// Same fallback as UserInfo.Name; getGroupByName compares against this value, so an
            /// unnamed group can be found by its id.
            /// </summary>
            public string Name
            {
                get
                {
                    if ((name == null) || (name.Length == 0))
                    {
                        return id;
                    }

                    return name;
                }
                set
                {
                    name = value;
                }
            }

            public string Abbreviation
            {
                get
                {
                    return m_Abbreviation;
                }
                set
                {
                    m_Abbreviation = value;
                }
            }

            /// <summary>
            /// 组是否连通属性
            /// </summary>
            public bool LinkGroup
            {
                get
                {
                    return m_LinkGroup;
                }
                set
                {
                    m_LinkGroup = value;
                }
            }
        }

        /// <summary>
        /// 在线用户结果集
        /// </summary>
        public class OnlineUserInfo
        {
            /// <summary>
            /// Set by the constructor and again from sUserId when filled from an SDK record; both
            /// hold the same value.
            /// </summary>
            public string userId;
            public string deviceId;
            public string addr;
            public int status;
            /// <summary>
            /// Copied from iApplierID; CmdGetOnLineUserInfo fills the same SDK field from a
            /// message's iSourceIndex when it builds a query.
            /// </summary>
            public int applierId;
            public ArrayList ireserved;
            /// <summary>
            /// Taken from the SDK OnlineTime field; the constructor leaves it at the struct
            /// default.
            /// </summary>
            public GARNEMEX_WallTime wallTime;
            /// <summary>
            /// Fills text fields with empty strings and numbers with zero so a record can be shown
            /// before the SDK values are copied in.
            /// </summary>
            public OnlineUserInfo(string userId)
            {
                this.userId = userId;
                deviceId = "";
                addr = "";
                status = 0;
                applierId = 0;
                ireserved = new ArrayList();
                for (int i = 0; i < ireserved.Count; i++)
                {
                    ireserved[i] = 0;
                }
            }
        }
        /// <summary>
        /// 在线用户详细结果集
        /// </summary>
        public class OnlineUserAllInfo
        {
            /// <summary>
            /// Summary of the user; OnGetOnlineUserInfo fills it field by field from BaseInfo.
            /// </summary>
            private OnlineUserInfo baseUserInfo;
            /// <summary>
            /// One InfoPU per device the user currently draws video from, in the order the SDK
            /// lists them.
            /// </summary>
            private List<InfoPU> currentPrevPU;
            /// <summary>
            /// Both parts exist from construction, so ToString and the filling loop need no null
            /// checks unless a setter replaces them with null.
            /// </summary>
            public OnlineUserAllInfo(string userID)
            {
                baseUserInfo = new OnlineUserInfo(userID);
                currentPrevPU = new List<InfoPU>();
            }
            public OnlineUserInfo BaseUserInfo
            {
                get { return baseUserInfo; }
                set { baseUserInfo = value; }
            }
            public List<InfoPU> CurrentPrevPU
            {
                get { return currentPrevPU; }
                set { currentPrevPU = value; }
            }
            /// <summary>
            /// Builds multi-line text: "user:&lt;id&gt;" then each PU's own text. For example user
            /// "a" with one PU "p1" holding one dialog gives "user:a\nPU ID:p1\nNO:0, StreamNO:1,
            /// AVStreamDir:0\n".
            /// </summary>
            public override string ToString()
            {
                string applyUsers = "user:" + baseUserInfo.userId + "\n";
                foreach (InfoPU item in CurrentPrevPU)
                {
                    applyUsers += item.ToString();
                }
                return applyUsers;
            }

        }
        /// <summary>
        /// 申请U媒体PU转发视频的结果集
        /// </summary>
        public class InfoPU
        {
            /// <summary>
            /// DialogList exists from construction so OnGetOnlineUserInfo can append dialogs
            /// straight away.
            /// </summary>
            public InfoPU()
            {
                DialogList = new List<InfoDialog>();
            }
            /// <summary>
            /// Filled from the SDK DialogID field of each PU entry in OnGetOnlineUserInfo.
            /// </summary>
            public string ID { get; set; }
            public List<InfoDialog> DialogList { get; set; }
            public override string ToString()
            {
                string res = string.Format("PU ID:{0}\n", ID);
                foreach (InfoDialog item in DialogList)
                {
                    res += item.ToString();
                }
                return res;
            }
        }
        /// <summary>
        /// 申请U媒体PU视频转发的通道数组
        /// </summary>
        public class InfoDialog
        {
            /// <summary>
            /// Channel index (iChannelIndex); StreamNO comes from iStreamIndex.
            /// </summary>
            public int NO { get; set; }
            public int StreamNO { get; set; }
            public int AVStreamDir { get; set; }
            public int AVStreamWay { get; set; }
            public override string ToString()
            {
                // AVStreamWay is not part of this text.
                return string.Format("NO:{0}, StreamNO:{1}, AVStreamDir:{2}\n", NO, StreamNO, AVStreamDir);
            }
        }

        /// <summary>
        /// Roots of the group tree: groups with an empty parent id from onGetGroupList, or groups
        /// whose parent was not found in onGetGroupInfo. Every getGroup and getUser call starts
        /// here.
        /// </summary>
        public ArrayList m_groupList;
        /// <summary>
        /// Rebuilt in place by OnGetOnlineUserList on each reply; getOnLineUserList hands out this
        /// same object.
        /// </summary>
        public ArrayList m_OnlineUserList;
        /// <summary>
        /// Latest detail result stored by OnGetOnlineUserInfo; getOnLineUserInfo returns it once
        /// and resets it to null.
        /// </summary>
        public OnlineUserAllInfo m_OnlineUserInfo;
        private GlobalParam m_globalParam;
        /// <summary>
        /// Created with the same GlobalParam; the add/modify success callbacks hand their raw
        /// pointers to it.
        /// </summary>
        private UsrGroupEventHandler m_usrGroupEventHandler;

        /// <summary>
        /// 无连通服务器权限的用户列表：该表仅保存获取到的陌生人用户信息。增加内访优化后，新增
        /// </summary>
        public ArrayList m_userListAll;
        /// <summary>
        /// 无连通组的信息列表:暂不保存，一个用户存一份信息
        /// </summary>
        public ArrayList m_NotLinkUserList;

        /// <summary>
        /// Read-only so the handler created in the constructor stays the one this class forwards
        /// to.
        /// </summary>
        public UsrGroupEventHandler UserGroupEventHandler
        {
            get { return m_usrGroupEventHandler; }
        }

        /// <summary>
        /// All lists start empty, so lookups return null until the group and user callbacks have
        /// run.
        /// </summary>
        public UserGroupInfo(GlobalParam mgp)
        {
            m_globalParam = mgp;
            m_groupList = new ArrayList();
            m_OnlineUserList = new ArrayList();
            m_usrGroupEventHandler = new UsrGroupEventHandler(m_globalParam);
            m_userListAll = new ArrayList();
            m_NotLinkUserList = new ArrayList();
        }

        /// <summary>
        /// Runs a queued command: commandData is the Session and userData the boxed int flag. The
        /// groups arrive later in onGetGroupList; this method only reports whether the request was
        /// sent.
        /// </summary>
        public object getGroupListProc(object obj)
        {
            NetworkCmdSend.NetCommand cmd = (NetworkCmdSend.NetCommand)obj;
            Session session = (Session)cmd.commandData;
            int flag = (int)cmd.userData;  // flag表示分页获取参数：0表示获取相同层级的组列表数据，1表示获取所有组结构数据

            // The request is sent only when a default session exists, although the command's own
            // session is used for it; with no default session nothing is sent and SUCCESS is
            // returned.
            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuGetGroupList(m_globalParam.garnemexSdkHandle, session.session, flag)))
                {
                    String strMsg = MultiLanguage.ConvertDynamicString("UserGroupInfo_GetGroupListFail");
                    m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(strMsg), CuToInterface.SHOW_MSG_TYPE.SHOW);
                    // Failure is reported to the user here, so the caller only needs the returned
                    // code.
                    return (int)ErrorCode_Define.COMMAND_EXECUTE_FAIL;
                }
            }

            return (int)ErrorCode_Define.SUCCESS;
        }

        /// <summary>
        /// Empties the group tree, the online list and the not-linked users; m_userListAll and
        /// m_OnlineUserInfo keep their contents.
        /// </summary>
        public void clearResource()
        {
            m_groupList.Clear();
            m_OnlineUserList.Clear();
            m_NotLinkUserList.Clear();
        }

        /// <summary>
        /// Searches each root's subtree in turn and returns the first group whose id matches
        /// case-insensitively; returns null when nothing matches, including when the tree is empty.
        /// </summary>
        public GroupInfo getGroup(string groupId)
        {
            for (int iGroup = 0; iGroup < m_groupList.Count; iGroup++)
            {
                // A fresh counter per root means the 10000-visit limit in GetGroupInfoFromGroup
                // applies to each root's subtree separately.
                int iRecursiveTimes = 0;
                GroupInfo groupInfo = GetGroupInfoFromGroup((GroupInfo)m_groupList[iGroup], groupId, ref iRecursiveTimes);
                if (groupInfo != null)
                {
                    return groupInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// 根据组名称返回组
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public GroupInfo getGroupByName(string groupName)
        {
            // Null or empty names return at once, so the Name-to-id fallback cannot be reached
            // with an empty name.
            if (String.IsNullOrEmpty(groupName))
            {
                return null;
            }

            // Roots are tried in list order, and the first subtree that yields a match wins.
            foreach (GroupInfo group in m_groupList)
            {
                GroupInfo findGroupInfo = getGroupByGroup(group, groupName);
                if (findGroupInfo != null)
                {
                    return findGroupInfo;
                }
            }

            return null;
        }
        /// <summary>
        /// Pre-order depth-first: the group itself is compared before its children, and the
        /// comparison on Name is ordinal and case-sensitive.
        /// </summary>
        private GroupInfo getGroupByGroup(GroupInfo groupInfo, string groupName)
        {
            GroupInfo retGroupInfo = null;
            if (string.Equals(groupInfo.Name, groupName))
            {
                return groupInfo;
            }

            foreach (GroupInfo childGroup in groupInfo.childGroupList)
            {
                retGroupInfo = getGroupByGroup(childGroup, groupName);
                if (retGroupInfo != null)
                {
                    return retGroupInfo;
                }
            }

            return retGroupInfo;
        }

        /// <summary>
        /// 根据【配置目录路径】获取配置目录组信息
        /// 按树的层级结构逐层查找，与路径顺序不一致时不再继续向下查找
        /// </summary>
        /// <param name="groupPath"></param>
        public GroupInfo getGroupWithPath(string groupPath, ref bool bGroupExit)
        {
            // groupPath must be non-null; a blank path returns null and leaves bGroupExit as the
            // caller set it.
            if (groupPath.Trim() == string.Empty)
            {
                return null;
            }

            // 遍历组名判断
            string[] gropNames = groupPath.Trim().Split('/');
            // Counts how many path segments matched; StepCheckGroup leaves it unchanged for a root
            // whose name differs, so the next root starts from zero.
            int recursiveTimes = 0;

            if (gropNames.Length > 0)
            {
                for (int igroup = 0; igroup < m_groupList.Count; igroup++)
                {
                    GroupInfo group = (GroupInfo)m_groupList[igroup];
                    // The first root matching the first segment ends the search even if later
                    // segments fail. The result is then the deepest group matched so far, and
                    // bGroupExit is not set. Example: path "A/B/X" over tree A→B with no X returns
                    // B with recursiveTimes 2, which differs from 3.
                    GroupInfo groupInfo = StepCheckGroup(group, gropNames, ref recursiveTimes);
                    if (groupInfo != null)
                    {
                        //目录组全路径查找成功，recursiveTimes等于gropNames.Length值，表示整个路径都找到
                        if (recursiveTimes == (gropNames.Length))
                        {
                            // Only raised on a full match, e.g. "A/B" over A→B gives
                            // recursiveTimes 2 equal to the two segments.
                            bGroupExit = true;
                        }
                        return groupInfo;
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// 优化方法：遍历配置目录树时，若发现找到的目录组与path的顺序不一致的话，不需要再继续向下查找了
        /// </summary>
        /// <param name="groupInfo">当前组节点</param>
        /// <param name="str">配置目录全路径</param>
        /// <param name="step">判断第几层的服务器</param>
        /// <returns></returns>
        private GroupInfo StepCheckGroup(GroupInfo groupInfo, string[] str, ref int step)
        {
            // Once every segment has been consumed, no deeper group can match, which is what stops
            // the descent below the last matched level.
            if (str.Length <= step) { return null; }
            GroupInfo checkGroupInfo = groupInfo;
            // Segment comparison ignores case, unlike the ordinal comparison in getGroupByName.
            if (string.Equals(groupInfo.Name, str[step], StringComparison.OrdinalIgnoreCase))
            {
                // step now counts the segments matched up to and including this group.
                step += 1;

                // Saved so a failed child branch can restore step before the next sibling is
                // tried; without it a sibling would be compared with a later segment.
                int childStep = step;
                if ((groupInfo.childGroupList != null) && (groupInfo.childGroupList.Count != 0))
                {
                    foreach (GroupInfo group in groupInfo.childGroupList)
                    {
                        GroupInfo groupInfoTemp = StepCheckGroup(group, str, ref step);
                        if (groupInfoTemp != null)
                        {
                            checkGroupInfo = groupInfoTemp;
                            return groupInfoTemp;
                        }
                        else
                        {
                            // Resets any advance made inside the failed subtree.
                            step = childStep;
                        }
                    }
                }
                // Reached when no child matches the next segment, making this group the deepest
                // match; step then equals the number of matched segments.
                return checkGroupInfo;
            }
            return null;
        }

        /// <summary>
        /// Walks each root's subtree; within a group its own users are checked before its child
        /// groups, so a duplicate id is resolved in favour of the shallower entry.
        /// </summary>
        public UserInfo getUser(string userId)
        {
            for (int iGroup = 0; iGroup < m_groupList.Count; iGroup++)
            {
                UserInfo userInfo = GetUserInfoFromGroup((GroupInfo)m_groupList[iGroup], userId);
                if (userInfo != null)
                {
                    return userInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the live list rather than a copy, so a later OnGetOnlineUserList reply changes
        /// what holders of this reference see.
        /// </summary>
        public System.Collections.ArrayList getOnLineUserList()
        {
            if (m_OnlineUserList != null)
                return m_OnlineUserList;
            else
                return null;
        }
        /// <summary>
        /// Take-once read: a second call before the next OnGetOnlineUserInfo returns null.
        /// </summary>
        public OnlineUserAllInfo getOnLineUserInfo()
        {
            OnlineUserAllInfo info = m_OnlineUserInfo;
            m_OnlineUserInfo = null;
            return info;
        }


        /// <summary>
        /// The counter is shared by reference over the whole walk, so it counts visited groups, not
        /// depth. After more than 10000 visits every remaining call returns null, even when the
        /// target lies further on. groupId must be non-null, and both ids are lowercased with the
        /// current culture before comparing.
        /// </summary>
        public GroupInfo GetGroupInfoFromGroup(GroupInfo group, string groupId, ref int iRecursiveTimes)
        {
            //防止递归死循环
            if (iRecursiveTimes > 10000)
            {
                return null;
            }
            // Incremented before the match test, so the root itself counts as one visit.
            iRecursiveTimes++;
            // Case-insensitive, so "G1" and "g1" name the same group.
            if (group.id.ToLower().Equals(groupId.ToLower()))
            {
                return group;
            }
            for (int iChildGroup = 0; iChildGroup < group.childGroupList.Count; iChildGroup++)
            {
                GroupInfo groupInfo = GetGroupInfoFromGroup((GroupInfo)group.childGroupList[iChildGroup], groupId, ref iRecursiveTimes);
                if (groupInfo != null)
                {
                    return groupInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null for a null group or a null or empty id, so callers can pass ids straight
        /// from SDK records.
        /// </summary>
        public UserInfo GetUserInfoFromGroup(GroupInfo group, string userId)
        {
            if ((group == null) || (userId == null) || (userId == ""))
            {
                return null;
            }
            // Users of this group are matched before any child group is searched.
            for (int i = 0; i < group.userList.Count; ++i)
            {
                if (((UserInfo)group.userList[i]).id.ToLower().Equals(userId.ToLower()))
                {
                    return (UserInfo)group.userList[i];
                }
            }

            // This recursion keeps no visit counter; its depth is that of the tree.
            for (int childIndex = 0; childIndex < group.childGroupList.Count; childIndex++)
            {
                GroupInfo groupInfo = (GroupInfo)group.childGroupList[childIndex];
                UserInfo userInfo = GetUserInfoFromGroup(groupInfo, userId);
                if (userInfo != null)
                {
                    return userInfo;
                }
            }

            return null;
        }

        //回调函数
        public void onGetGroupList(IntPtr session, GARNEMEX_UCFG_UserGroup[] groups, int index)
        {
            // Replies for a session handle the session manager does not know are dropped without
            // notifying the UI.
            Session managedSession = m_globalParam.garnemexSession.getSession(session);
            if (managedSession == null)
            {
                return;
            }

            //value = 0表示具体的组信息，1表示快速返回的组索引信息(sId,sParentId)，2表示结束标志
            if (index == 0)
            {
                // 表示链接的组
                for (int iGroup = 0; iGroup < groups.Length; ++iGroup)
                {
                    // For index 0 this marks groups the login can reach: ids already in the tree
                    // get LinkGroup true, and unknown ids are ignored. It therefore has an effect
                    // only after an index 1 reply has built the tree.
                    GroupInfo groupInfo = getGroup(groups[iGroup].sId);
                    //group是否已经存在于组结构中
                    if (groupInfo != null)
                    {
                        groupInfo.LinkGroup = true;
                    }
                }
                // Sent even when none of the reported ids were found.
                this.m_globalParam.cuToInterface.onGetGroupListFinish(managedSession);
            }
            else if (1 == index)
            {
                // Index 1 rebuilds the tree from scratch: emptying the roots first means getGroup
                // below only finds groups added by this same reply.
                m_groupList.Clear();//初始化数据
                // Parallel lists for groups whose parent id is set but not yet present:
                // childGroupList[k] is the group and nGroupIndex[k] its position in groups, used
                // later to reread sParentId.
                ArrayList childGroupList = new ArrayList();
                ArrayList nGroupIndex = new ArrayList();

                // 快速获取组信息
                for (int iGroup = 0; iGroup < groups.Length; ++iGroup)
                {
                    // A repeated id within one reply finds the group created earlier, so it may be
                    // moved to another parent and renamed; the last entry wins.
                    GroupInfo group = getGroup(groups[iGroup].sId);
                    GroupInfo parentGroup = getGroup(groups[iGroup].sParentId);
                    //group是否已经存在于组结构中
                    if (group == null)
                    {
                        // The parent is looked up before the group is created, so a group listing
                        // itself as parent does not find itself.
                        group = new GroupInfo(groups[iGroup].sId);
                        if (parentGroup == null)
                        {
                            // An empty parent id makes a root; a non-empty one whose parent has
                            // not appeared yet is set aside for the passes below.
                            if (groups[iGroup].sParentId.Length == 0)
                            {
                                m_groupList.Add(group);
                            }
                            else
                            {
                                childGroupList.Add(group);
                                nGroupIndex.Add(iGroup);
                            }
                        }
                        else
                        {
                            // The back-link is set together with the child entry so later moves
                            // can remove the group from this parent.
                            parentGroup.childGroupList.Add(group);
                            group.parentInfo = parentGroup;
                        }
                    }
                    else if (group.parentInfo != parentGroup)
                    {
                        // Detach from the old parent first so the group is never listed under two
                        // parents.
                        if (group.parentInfo != null)
                        {
                            group.parentInfo.childGroupList.Remove(group);
                        }
                        if (parentGroup != null)
                        {
                            parentGroup.childGroupList.Add(group);
                        }
                        group.parentInfo = parentGroup;
                    }
                    // Names are set for every entry, including ones still pending, so Name-based
                    // lookups work once they are attached.
                    group.name = groups[iGroup].sName;
                    group.Abbreviation = groups[iGroup].sAbbreviation;
                }

                // 把父节点及子节点按顺序重新排列
                bool bFind = false;
                // Repeats passes until nothing is pending or a pass attaches nothing; walking
                // backwards lets RemoveAt run without skipping entries. Example: C(parent B),
                // B(parent A), A(root) in that order make A a root and leave C and B pending. The
                // first pass attaches B under A and then C under B. Groups whose parent never
                // appears are left out of the tree.
                do
                {
                    bFind = false;
                    for (int i = nGroupIndex.Count - 1; i >= 0; i--)
                    {
                        int iGroup = (int)nGroupIndex[i];
                        GroupInfo group = (GroupInfo)childGroupList[i];
                        // Looked up again each pass because a parent may have been attached
                        // earlier in the same pass.
                        GroupInfo parentGroup = getGroup(groups[iGroup].sParentId);
                        if (parentGroup != null)
                        {
                            group.parentInfo = parentGroup;
                            parentGroup.childGroupList.Add(group);
                            childGroupList.RemoveAt(i);
                            nGroupIndex.RemoveAt(i);
                            bFind = true;
                        }
                    }
                } while (nGroupIndex.Count > 0 && bFind);
                // Completion is signalled with 0 regardless of how many groups stayed unattached.
                this.m_globalParam.cuToInterface.onGetAllGroupListFinish(0);
            }
        }

        /// <summary>
        /// Same pattern as getGroupListProc with a fixed argument of 0; users arrive later in
        /// onGetUserList.
        /// </summary>
        public object getUserListProc(object obj)
        {
            NetworkCmdSend.NetCommand cmd = (NetworkCmdSend.NetCommand)obj;
            Session session = (Session)cmd.commandData;

            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuGetUserList(m_globalParam.garnemexSdkHandle, session.session, 0)))
                {
                    String strMsg = MultiLanguage.ConvertDynamicString("UserGroupInfo_GetUserListFail");
                    m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(strMsg), CuToInterface.SHOW_MSG_TYPE.SHOW);
                    return (int)ErrorCode_Define.COMMAND_EXECUTE_FAIL;
                }
            }

            return (int)ErrorCode_Define.SUCCESS;
        }

        /// <summary>
        /// Asks for the online user list; the reply comes through OnGetOnlineUserList, which
        /// replaces m_OnlineUserList.
        /// </summary>
        public object getOnLineUserListProc(object obj)
        {
            NetworkCmdSend.NetCommand cmd = (NetworkCmdSend.NetCommand)obj;
            Session session = (Session)cmd.commandData;

            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuGetOnlineUserList(m_globalParam.garnemexSdkHandle, session.session)))
                {
                    String strMsg = MultiLanguage.ConvertDynamicString("UserGroupInfo_GetOnLineUserListFail");
                    m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(strMsg), CuToInterface.SHOW_MSG_TYPE.SHOW);
                    return (int)ErrorCode_Define.COMMAND_EXECUTE_FAIL;
                }
            }

            return (int)ErrorCode_Define.SUCCESS;
        }
        /// <summary>
        /// userData is an unmanaged request pointer prepared by the caller and passed straight to
        /// the SDK; this method neither builds nor frees it.
        /// </summary>
        public object GetOnLineUserInfoProc(object objCMD)
        {
            NetworkCmdSend.NetCommand CMD = (NetworkCmdSend.NetCommand)objCMD;
            Session session = (Session)CMD.commandData;
            IntPtr userData = (IntPtr)CMD.userData;
            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                // Passes IntPtr.Zero as the last argument, whereas CmdGetOnLineUserInfo passes a
                // user-data block there; OnGetOnlineUserInfo branches on whether its userData is
                // zero.
                if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_GetUserOnlineInfo(m_globalParam.garnemexSdkHandle, session.session, userData, IntPtr.Zero)))
                {
                    m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord("获得在线用户信息失败"), CuToInterface.SHOW_MSG_TYPE.SHOW);
                    return (int)ErrorCode_Define.COMMAND_EXECUTE_FAIL;
                }
            }
            return (int)ErrorCode_Define.SUCCESS;
        }

        /// <summary>
        /// Merges a user list into the tree; a user's group must already be cached or the record is
        /// skipped.
        /// </summary>
        public void onGetUserList(IntPtr session, GARNEMEX_UCFG_User[] userCfgs)
        {
            bool userExist = false;
            Session managedSession = m_globalParam.garnemexSession.getSession(session);

            for (int i = 0; i < userCfgs.Length; i++)
            {
                UserInfo entry = getUser(userCfgs[i].sId);
                GroupInfo userGroup = getGroup(userCfgs[i].sGroupId);
                // Skipped records leave no trace, so users of an unknown group stay absent until
                // the group list is loaded and the users are fetched again.
                if (userGroup == null)
                {
                    continue;
                }
                // New users register themselves in userGroup.userList through the constructor.
                if (entry == null)
                {
                    entry = new UserInfo(userGroup, userCfgs[i].sId);
                }

                if (entry.id.Equals(m_globalParam.config.LoginUsrName))
                    userExist = true;

                // modify userName
                entry.name = userCfgs[i].sName;

                // For an existing user only the back-link changes; the object stays in the
                // userList it was first added to.
                entry.groupInfo = userGroup;
            }
            this.m_globalParam.cuToInterface.onGetUserListFinish(managedSession);
        }

        /// <summary>
        /// Same merge as onGetUserList, but also collects the merged users in reply order for the
        /// UI; skipped records are missing from the collected list.
        /// </summary>
        public void onGetSearchUserList(IntPtr session, GARNEMEX_UCFG_User[] userList, bool bFirst)
        {
            ArrayList infoList = new ArrayList();
            infoList.Clear();

            Session managedSession = m_globalParam.garnemexSession.getSession(session);

            for (int i = 0; i < userList.Length; i++)
            {
                // A user already in the tree is reused, so the UI receives the same objects that
                // getUser returns.
                UserInfo entry = getUser(userList[i].sId);
                GroupInfo userGroup = getGroup(userList[i].sGroupId);
                if (userGroup == null)
                {
                    continue;
                }
                if (entry == null)
                {
                    entry = new UserInfo(userGroup, userList[i].sId);
                }

                // modify userName
                entry.name = userList[i].sName;
                entry.groupInfo = userGroup;

                // Added only after a group was found, so every collected entry has a non-null
                // groupInfo.
                infoList.Add(entry);
            }

            // Forwards the raw session handle, not the managed Session, together with bFirst.
            m_globalParam.cuToInterface.OnGetSearchUserList(session, infoList, bFirst);
        }


        /// <summary>
        /// A null array leaves the previous list untouched, while an empty array clears it.
        /// </summary>
        public void OnGetOnlineUserList(IntPtr session, GARNEMEX_UCFG_User_Online[] OnlineUserCfgs)
        {
            if (OnlineUserCfgs == null)
            {
                return;
            }
            // Cleared in place so references from getOnLineUserList see the new contents.
            m_OnlineUserList.Clear();
            for (int i = 0; i < OnlineUserCfgs.Length; i++)
            {
                OnlineUserInfo info = new OnlineUserInfo(OnlineUserCfgs[i].sUserId);
                info.userId = OnlineUserCfgs[i].sUserId;
                info.deviceId = OnlineUserCfgs[i].szDevID;
                info.addr = OnlineUserCfgs[i].szAddr;
                info.status = OnlineUserCfgs[i].iStatus;
                info.applierId = OnlineUserCfgs[i].iApplierID;
                info.wallTime = OnlineUserCfgs[i].OnlineTime;
                m_OnlineUserList.Add(info);
            }
            // mainForm receives the same list object, not a copy.
            this.m_globalParam.mainForm.OnGetOnLineUserList(m_OnlineUserList);
        }
        /// <summary>
        /// With zero userData a full record is built, cached for getOnLineUserInfo and pushed to
        /// mainForm; with non-zero userData the raw struct and userData go to cuToInterface and
        /// nothing is cached.
        /// </summary>
        public void OnGetOnlineUserInfo(IntPtr session, GARNEMEX_UCFG_User_OnlineInfo onlineUserInfo, IntPtr userData)
        {
            if (userData == IntPtr.Zero)
            {
                // The base record is filled field by field from BaseInfo, mirroring
                // OnGetOnlineUserList.
                OnlineUserAllInfo info = new OnlineUserAllInfo(onlineUserInfo.BaseInfo.sUserId);
                info.BaseUserInfo.userId = onlineUserInfo.BaseInfo.sUserId;
                info.BaseUserInfo.deviceId = onlineUserInfo.BaseInfo.szDevID;
                info.BaseUserInfo.addr = onlineUserInfo.BaseInfo.szAddr;
                info.BaseUserInfo.status = onlineUserInfo.BaseInfo.iStatus;
                info.BaseUserInfo.applierId = onlineUserInfo.BaseInfo.iApplierID;
                info.BaseUserInfo.wallTime = onlineUserInfo.BaseInfo.OnlineTime;
                //PU 数组
                for (int i = 0; i < onlineUserInfo.PUCount; i++)
                {
                    InfoPU infoPU = new InfoPU();
                    infoPU.ID = onlineUserInfo.ArrayPU[i].DialogID;
                    //通道数组
                    for (int j = 0; j < onlineUserInfo.ArrayPU[i].dialogCount; j++)
                    {
                        InfoDialog infoDialog = new InfoDialog();
                        infoDialog.AVStreamDir = onlineUserInfo.ArrayPU[i].ArrayDialog[j].iAVStreamDir;
                        infoDialog.AVStreamWay = onlineUserInfo.ArrayPU[i].ArrayDialog[j].iAVStreamWay;
                        // NO takes the channel index and StreamNO the stream index; these are what
                        // InfoDialog.ToString prints.
                        infoDialog.NO = onlineUserInfo.ArrayPU[i].ArrayDialog[j].iChannelIndex;
                        infoDialog.StreamNO = onlineUserInfo.ArrayPU[i].ArrayDialog[j].iStreamIndex;
                        infoPU.DialogList.Add(infoDialog);
                    }
                    info.CurrentPrevPU.Add(infoPU);
                }
                // Stored before mainForm is notified, so a call to getOnLineUserInfo from inside
                // that notification already finds it.
                m_OnlineUserInfo = info;
                this.m_globalParam.mainForm.OnGetOnLineUserInfo(info);
            }
            // The two branches test opposite conditions, so exactly one runs.
            if (userData != IntPtr.Zero)
            {
                this.m_globalParam.cuToInterface.OnGetOnLineUserInfo(onlineUserInfo, userData);
            }
        }

        //查询组信息
        public object queryGroupInfoProc(object obj)
        {
            // Stays Zero when there is no default session, and then nothing is sent.
            IntPtr pUserInfo = IntPtr.Zero;
            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                // Only the group id is filled in the request; the reply reaches onGetGroupInfo.
                NetworkCmdSend.NetCommand cmd = (NetworkCmdSend.NetCommand)obj;
                GroupInfo group = (GroupInfo)cmd.commandData;
                GARNEMEX_UCFG_UserGroup groupCfg = new GARNEMEX_UCFG_UserGroup();
                groupCfg.sId = group.id;

                // The buffer is freed here only on the failure path; on success this method leaves
                // it alone.
                pUserInfo = Marshal.AllocHGlobal(Marshal.SizeOf(groupCfg));
                // fDeleteOld is false because the block is fresh and holds no earlier struct whose
                // members would need releasing.
                Marshal.StructureToPtr(groupCfg, pUserInfo, false);

                if (!BVSDKAdapter.SUCCEEDED
                     (BVSDKAdapter.ManagedLayer_CuGetGroupInfo
                     (m_globalParam.garnemexSdkHandle,
                         m_globalParam.garnemexSession.DefaultSession.session,
                             pUserInfo)))
                {
                    string strMsg = MultiLanguage.ConvertDynamicString("UserGroupInfo_GetGroupInfoFail");
                    m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(strMsg), CuToInterface.SHOW_MSG_TYPE.SHOW);
                    // Freed after the message box, once the SDK has rejected the request.
                    Marshal.FreeHGlobal(pUserInfo);
                    return (int)ErrorCode_Define.COMMAND_EXECUTE_FAIL;
                }
            }
            return (int)ErrorCode_Define.SUCCESS;
        }

        /// <summary>
        /// Merges detailed group records: unknown ids are created (as roots when the parent is not
        /// found), groups whose parent changed are moved, and then name, description, abbreviation,
        /// LinkGroup and resources are overwritten.
        /// </summary>
        public void onGetGroupInfo(IntPtr session, UsrGroupEventHandler.GroupInfo[] groups)
        {
            for (int iGroup = 0; iGroup < groups.Length; ++iGroup)
            {
                // Both lookups use the tree as it stands before this record is applied.
                GroupInfo group = getGroup(groups[iGroup].id);
                GroupInfo parentGroup = getGroup(groups[iGroup].parentId);
                //group是否已经存在于组结构中
                if (group == null)
                {
                    // A new group's parentInfo is set further down from a fresh lookup.
                    group = new GroupInfo(groups[iGroup].id);
                    if (parentGroup == null)
                    {
                        m_groupList.Add(group);
                    }
                    else
                    {
                        parentGroup.childGroupList.Add(group);
                    }
                }
                else
                {
                    // Moves the group so it appears only under its current parent; a now-unknown
                    // parent turns it into a detached group that is no longer listed under any
                    // parent.
                    if (group.parentInfo != parentGroup)
                    {
                        if (group.parentInfo != null)
                        {
                            group.parentInfo.childGroupList.Remove(group);
                        }
                        if (parentGroup != null)
                        {
                            parentGroup.childGroupList.Add(group);
                            group.parentInfo = parentGroup;
                        }
                        group.parentInfo = parentGroup;
                    }
                }

                // modify information
                group.parentInfo = getGroup(groups[iGroup].parentId);
                group.name = groups[iGroup].name;
                // Groups that arrive here are marked reachable, whatever an earlier index 0 reply
                // said.
                group.LinkGroup = true;
                group.Abbreviation = groups[iGroup].abbreviation;
                group.description = groups[iGroup].description;

                // resource
                group.resourceList.Clear();
                if (group.noPermissionPu != null)
                {
                    group.noPermissionPu.Clear();
                    group.noPermissionPu = null;
                }
                // Entries with an empty PU id are skipped while the list is built.
                GetResourceListFromResourceStruct(ref group.noPermissionPu, group.resourceList, groups[iGroup].resources);

                //if the change applies to me
                UserInfo myUser = getUser(m_globalParam.config.LoginUsrName);
                // When the login user belongs to this group, each of the group's PUs known to the
                // session gets groupConfigPermission from the resource's config flag. The login
                // user's groupInfo must be set for the id comparison.
                if (myUser != null)
                {
                    if (myUser.groupInfo.id.Equals(group.id))
                    {
                        for (int i = 0; i < group.resourceList.Count; i++)
                        {
                            ResourceInfo resourceInfo = (ResourceInfo)group.resourceList[i];

                            // PUs not known to this session are skipped, so their permission is
                            // not recorded anywhere.
                            Pu pu = m_globalParam.garnemexSession.getPu(session, resourceInfo.puId);

                            if (pu != null)
                            {
                                pu.groupConfigPermission = resourceInfo.config;
                                //everything go to Admin group
                                if (group.id.Equals("Admin"))
                                {
                                    // A group with id "Admin" grants configuration on every listed
                                    // PU, overriding the per-resource flag.
                                    pu.groupConfigPermission = true;
                                }
                            }
                        }
                    }
                }

                // The UI is told per group, after the tree and permissions have been updated.
                m_globalParam.cuToInterface.onGetGroupInfo(group);
            }
        }

        /// <summary>
        /// Returns null for an empty PU id so callers skip it; config is true only for a flag of
        /// exactly 1, and any other value gives false.
        /// </summary>
        private ResourceInfo GetNewResourceInfo(GARNEMEX_UCFG_Resource resource)
        {
            if (resource.sPuID == String.Empty)
            {
                return null;
            }

            return new ResourceInfo
            {
                puId = resource.sPuID,
                config = resource.szPermissions.config == 1 ? true : false
            };
        }
        private void NoPermissionChannel(ref ArrayList channels, GARNEMEX_UCFG_Resource resource)
        {
            if (resource.sPuID == String.Empty)
            {
                return;
            }
            if (resource.szPermissions.channel == null || channels == null)
            {
                return;
            }
            //对每个channel增加权限
            for (int i = 0; i < resource.szPermissions.channel.Length; ++i)
            {
                if (resource.szPermissions.channel[i] == 1)
                {
                    ChannelPermission newChannel = new ChannelPermission();
                    newChannel.channelNo = i;
                    channels.Add(newChannel);
                }
            }
        }
        /// <summary>
        /// Adds a ChannelPermission for each flag equal to 1, using the array index as channelNo;
        /// for example flags {1,0,1} add channels 0 and 2, both browsable. The channel array must
        /// be non-null.
        /// </summary>
        private void AddPermissionChannel(ref ArrayList channels, GARNEMEX_UCFG_Resource resource)
        {
            for (int i = 0; i < resource.szPermissions.channel.Length; ++i)
            {
                if (resource.szPermissions.channel[i] == 1)
                {
                    ChannelPermission newChannel = new ChannelPermission();
                    newChannel.channelNo = i;
                    newChannel.browse = resource.szPermissions.channel[i] == 1 ? true : false;
                    channels.Add(newChannel);
                }
            }
        }
        /// <summary>
        /// Appends to resourceList without clearing it, so callers clear the list first to avoid
        /// duplicates; each entry keeps the order of resourceStruct.
        /// </summary>
        private void GetResourceListFromResourceStruct(ref ArrayList noPermissionPu, ArrayList resourceList, GARNEMEX_UCFG_Resource[] resourceStruct)
        {

            for (int i = 0; i < resourceStruct.Length; i++)
            {
                ResourceInfo info = GetNewResourceInfo(resourceStruct[i]);
                if (info == null)
                {
                    continue;
                }
                resourceList.Add(info);
                // Channels are added after the entry is in the list; both refer to the same
                // object, so the list sees them.
                AddPermissionChannel(ref info.channel, resourceStruct[i]);
            }
        }

        private void getResourceListFromResourceStruct(ref ArrayList noPermissionPu, ArrayList resourceList, GARNEMEX_UCFG_Resource[] resourceStruct)
        {

            for (int i = 0; i < resourceStruct.Length; i++)
            {
                ResourceInfo newResource = new ResourceInfo();
                newResource.puId = resourceStruct[i].sPuID;
                Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, resourceStruct[i].sPuID);
                newResource.config = resourceStruct[i].szPermissions.config == 1 ? true : false;

                if ((null == pu) && (!newResource.config))//连接没有记录的Pu资源节点
                {
                    if (noPermissionPu == null)
                    {
                        noPermissionPu = new ArrayList();
                    }
                    noPermissionPu.Add(newResource);
                    for (int j = 0; j < resourceStruct[i].szPermissions.channel.Length; ++j)
                    {
                        if (resourceStruct[i].szPermissions.channel[j] == 1)
                        {
                            ChannelPermission newChannel = new ChannelPermission();
                            newChannel.channelNo = j;
                            newResource.channel.Add(newChannel);
                        }
                    }
                }
                else//连接有记录的Pu资源节点
                {
                    resourceList.Add(newResource);
                    if (null != pu)
                    {
                        for (int j = 0; j < resourceStruct[i].szPermissions.channel.Length; ++j)
                        {
                            if (resourceStruct[i].szPermissions.channel[j] == 1)
                            {
                                bool isHaveNoPermisson = false;
                                for (int iChannel = 0; iChannel < pu.channel.deviceInfo.Count; ++iChannel)
                                {
                                    Channel channel = (Channel)pu.channel.deviceInfo[iChannel];
                                    if (channel.channelNo == j)
                                    {
                                        isHaveNoPermisson = true;
                                        //如果有通道信息
                                        ChannelPermission newChannel = new ChannelPermission();
                                        newChannel.channelNo = channel.channelNo;
                                        newChannel.browse = resourceStruct[i].szPermissions.channel[channel.channelNo] == 1 ? true : false;
                                        newResource.channel.Add(newChannel);
                                        break;
                                    }
                                }
                                if (!isHaveNoPermisson)
                                {
                                    if (newResource.noPermissionChannel == null)
                                    {
                                        newResource.noPermissionChannel = new ArrayList();
                                    }
                                    newResource.noPermissionChannel.Add(j);
                                }

                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// userData is an HGlobal group struct built by the caller that holds its own pResource
        /// block. On failure both blocks are freed here; on success this method does not free them
        /// and returns the raw SDK result instead of SUCCESS.
        /// </summary>
        public object addGroupInfoProc(object obj)
        {
            NetworkCmdSend.NetCommand t = (NetworkCmdSend.NetCommand)obj;
            // res keeps this initial value when there is no default session, so the SDK call is
            // skipped and SUCCEEDED judges this value alone.
            int res = -65536;

            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                res = BVSDKAdapter.ManagedLayer_CuAddGroupInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, (IntPtr)t.userData);
            }

            if (!BVSDKAdapter.SUCCEEDED(res))
            {
                String strMsg = MultiLanguage.ConvertDynamicString("UserGroupInfo_AddUserGroupFail");
                m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(strMsg), CuToInterface.SHOW_MSG_TYPE.SHOW);

                IntPtr pUserInfo = (IntPtr)t.userData;
                // The struct is read back only to reach pResource, which must be freed before the
                // outer block that stores the pointer.
                GARNEMEX_UCFG_UserGroupInfo UserInfo = (GARNEMEX_UCFG_UserGroupInfo)Marshal.PtrToStructure(pUserInfo, typeof(GARNEMEX_UCFG_UserGroupInfo));
                Marshal.FreeHGlobal(UserInfo.pResource);
                Marshal.FreeHGlobal(pUserInfo);
                return (int)ErrorCode_Define.COMMAND_EXECUTE_FAIL;
            }
            else
            {
                return res;
            }
        }

        /// <summary>
        /// Same ownership rules as addGroupInfoProc, but a successful call returns SUCCESS rather
        /// than the SDK result.
        /// </summary>
        public object modGroupInfoProc(object obj)
        {
            NetworkCmdSend.NetCommand t = (NetworkCmdSend.NetCommand)obj;
            int res = -65536;

            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                res = BVSDKAdapter.ManagedLayer_CuModGroupInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, (IntPtr)t.userData);
            }

            if (!BVSDKAdapter.SUCCEEDED(res))
            {
                String strMsg = MultiLanguage.ConvertDynamicString("UserGroupInfo_ModUserGroupInfoFail");
                m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(strMsg), CuToInterface.SHOW_MSG_TYPE.SHOW);

                IntPtr pUserInfo = (IntPtr)t.userData;
                GARNEMEX_UCFG_UserGroupInfo UserInfo = (GARNEMEX_UCFG_UserGroupInfo)Marshal.PtrToStructure(pUserInfo, typeof(GARNEMEX_UCFG_UserGroupInfo));
                Marshal.FreeHGlobal(UserInfo.pResource);
                Marshal.FreeHGlobal(pUserInfo);
                return (int)ErrorCode_Define.COMMAND_EXECUTE_FAIL;
            }
            else
            {
                // Callers of this method cannot see the SDK's own success code.
                return (int)ErrorCode_Define.SUCCESS;
            }
        }

        /// <summary>
        /// Builds a delete request from the GroupInfo in commandData; the outcome reaches the
        /// caller only through the returned code.
        /// </summary>
        public object delGroupInfoProc(object obj)
        {
            int res = -65536;
            IntPtr pUserInfo = IntPtr.Zero;

            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                // The command object is cast only inside this branch, so with no default session
                // obj is not read at all.
                NetworkCmdSend.NetCommand commandSend = (NetworkCmdSend.NetCommand)obj;
                GroupInfo group = (GroupInfo)commandSend.commandData;
                GARNEMEX_UCFG_UserGroup groupCfg = new GARNEMEX_UCFG_UserGroup();
                groupCfg.sId = group.id;

                pUserInfo = Marshal.AllocHGlobal(Marshal.SizeOf(groupCfg));
                Marshal.StructureToPtr(groupCfg, pUserInfo, false);
                // The pointer is stored back in userData, so anything holding the command can
                // reach the request block after this returns.
                commandSend.userData = pUserInfo;
                res = BVSDKAdapter.ManagedLayer_CuDelGroupInfo
                             (m_globalParam.garnemexSdkHandle,
                                 m_globalParam.garnemexSession.DefaultSession.session,
                                     pUserInfo);
            }

            if (!BVSDKAdapter.SUCCEEDED(res))
            {
                String strMsg = MultiLanguage.ConvertDynamicString("UserGroupInfo_DelUserGroupInfoFail");
                m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(strMsg), CuToInterface.SHOW_MSG_TYPE.SHOW);
                // With no default session pUserInfo is still Zero, and FreeHGlobal does nothing
                // for Zero.
                Marshal.FreeHGlobal(pUserInfo);
                return (int)ErrorCode_Define.COMMAND_EXECUTE_FAIL;
            }
            else
            {
                // Returns the SDK result itself on success.
                return res;
            }
        }

        /// <summary>
        /// Creates the user (registering it in groupInfo) when none is cached, then overwrites
        /// every profile field and clears the resources so the caller can refill them. Returns
        /// null, before changing anything, for a null group or an empty id.
        /// </summary>
        private UserInfo GetUserInfoFromStruct(UserInfo userInfo, GroupInfo groupInfo, UsrGroupEventHandler.UserInfo user_info)
        {
            // The check compares with String.Empty, so id must be non-null for it to work.
            if ((groupInfo == null) || (user_info.id == String.Empty))
            {
                return null;
            }
            // An existing user keeps its current groupInfo; group changes are handled earlier by
            // isModUserGroup.
            if (userInfo == null)
            {
                userInfo = new UserInfo(groupInfo, user_info.id);
            }
            userInfo.name = user_info.name;
            userInfo.password = user_info.password;
            // Each admin flag becomes true only for a value of exactly 1; for example groupadmin 2
            // gives false.
            userInfo.groupAdmin = user_info.szSysadmin.groupadmin == 1;
            userInfo.userAdmin = user_info.szSysadmin.useradmin == 1;
            userInfo.deviceAdmin = user_info.szSysadmin.devadmin == 1;
            userInfo.deviceAssign = user_info.szSysadmin.devassign == 1;
            // ptzLevel is copied as a number, not reduced to a flag.
            userInfo.ptzLevel = user_info.szSysadmin.ptz;
            userInfo.NRU = user_info.szSysadmin.NRU == 1;
            userInfo.VTDU = user_info.szSysadmin.VTDU == 1;
            userInfo.alarmLinkage = user_info.szSysadmin.alarmLinkage == 1;
            userInfo.electricFence = user_info.szSysadmin.electricFence == 1;
            userInfo.downloadDataControl = user_info.szSysadmin.downloadDataControl == 1;
            userInfo.serverId = user_info.serverId;
            userInfo.createrId = user_info.createrId;
            userInfo.phone = user_info.phone;
            userInfo.email = user_info.email;
            userInfo.position = user_info.position;
            userInfo.description = user_info.description;
            userInfo.maxDialogCount = user_info.maxDialogCount;
            userInfo.iExpire = user_info.iExpire;
            // reset resource:clear原有权限
            if (userInfo.resourceList != null)
            {
                // clear now
                userInfo.resourceList.Clear();
            }
            // Nulled after clearing, matching the reset done on groups in onGetGroupInfo.
            if (userInfo.noPermissionPu != null)
            {
                // clear now
                userInfo.noPermissionPu.Clear();
                userInfo.noPermissionPu = null;
            }
            return userInfo;
        }

        /// <summary>
        /// Merges detailed user records into the tree and the current-user state, then notifies the
        /// UI per user.
        /// </summary>
        public void onGetUserInfo(IntPtr session, UsrGroupEventHandler.UserInfo[] usrInfos)
        {
            for (int i = 0; i < usrInfos.Length; ++i)
            {
                // Runs first: if the group changed, the user is removed from its old group, so the
                // getUser call below misses and a fresh UserInfo is created in the new group.
                isModUserGroup(usrInfos[i]);
                // get modified or more detailed information of user
                GroupInfo groupInfo = getGroup(usrInfos[i].groupId);
                // Records for an unknown group are skipped unless they describe the login user,
                // who then gets a GroupInfo that is not attached to the tree, so getUser will not
                // find that user later.
                if ((groupInfo != null) || (usrInfos[i].id.Equals(m_globalParam.config.LoginUsrName)))
                {
                    // add new if entry group is empty
                    if (groupInfo == null)
                    {
                        // This group is not added to m_groupList or to any parent.
                        groupInfo = new GroupInfo(usrInfos[i].groupId);
                    }
                    // May be null for a new user or for one just detached by isModUserGroup;
                    // GetUserInfoFromStruct then creates it.
                    UserInfo userInfo = getUser(usrInfos[i].id);
                    // The result is used on the next line without a check, so records must carry a
                    // non-empty id.
                    userInfo = GetUserInfoFromStruct(userInfo, groupInfo, usrInfos[i]);
                    // get resource
                    GetResourceListFromResourceStruct(ref userInfo.noPermissionPu, userInfo.resourceList, usrInfos[i].resources);

                    // For the login user, each listed PU known to the session takes
                    // userConfigPermission from its config flag.
                    if (userInfo.id.Equals(m_globalParam.config.LoginUsrName))
                    {
                        // to get permission form group
                        for (int iRes = 0; iRes < userInfo.resourceList.Count; ++iRes)
                        {
                            ResourceInfo resourceInfo = (ResourceInfo)userInfo.resourceList[iRes];
                            Pu pu = m_globalParam.garnemexSession.getPu(session, resourceInfo.puId);

                            if (pu != null)
                            {
                                pu.userConfigPermission = resourceInfo.config;
                                // A user in the group with id "Admin" is granted configuration on
                                // every listed PU, overriding the flag.
                                if (userInfo.groupInfo.id.Equals("Admin"))
                                {
                                    pu.userConfigPermission = true;
                                }
                            }
                        }
                    }

                    if (userInfo.id.Equals(m_globalParam.config.LoginUsrName))
                    {
                        // currentUser is replaced by the merged object, so the notify handlers
                        // below compare against fresh data.
                        m_globalParam.currentUser = userInfo;
                    }
                    // Sent for every merged record, not only for the login user.
                    m_globalParam.cuToInterface.onGetUserInfo(userInfo);
                }
            }
        }

        /// <summary>
        /// Compares the cached group id with the reported one (ordinal); when they differ, the
        /// first user with the same id is removed from the cached group's userList.
        /// </summary>
        private void isModUserGroup(UsrGroupEventHandler.UserInfo userInfo)
        {
            UserInfo cacheUserInfo = getUser(userInfo.id);
            // The cached user's groupInfo must be non-null here; tree users found by getUser have
            // it set.
            if (cacheUserInfo != null && cacheUserInfo.groupInfo.id != userInfo.groupId)
            {
                GroupInfo cacheGroup = getGroup(cacheUserInfo.groupInfo.id);
                if (cacheGroup != null)
                {
                    foreach (UserInfo user in cacheGroup.userList)
                    {
                        if (user.id.Equals(userInfo.id))
                        {
                            // Breaking right after Remove keeps the foreach from touching the
                            // changed ArrayList, whose enumerator would otherwise throw.
                            cacheGroup.userList.Remove(user);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as queryGroupInfoProc, with the user id in the request; the result reaches
        /// onGetUserInfo.
        /// </summary>
        public object queryUserInfoProc(object obj)
        {
            IntPtr pUserInfo = IntPtr.Zero;
            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                NetworkCmdSend.NetCommand commandSend = (NetworkCmdSend.NetCommand)obj;
                // commandData must hold a UserInfo; only its id is sent.
                UserInfo user = (UserInfo)commandSend.commandData;
                GARNEMEX_UCFG_User userCfg = new GARNEMEX_UCFG_User();
                userCfg.sId = user.id;

                pUserInfo = Marshal.AllocHGlobal(Marshal.SizeOf(userCfg));
                Marshal.StructureToPtr(userCfg, pUserInfo, false);

                if (!BVSDKAdapter.SUCCEEDED
                     (BVSDKAdapter.ManagedLayer_CuGetUserInfo
                     (m_globalParam.garnemexSdkHandle,
                         m_globalParam.garnemexSession.DefaultSession.session,
                             pUserInfo)))
                {
                    String strMsg = MultiLanguage.ConvertDynamicString("UserGroupInfo_GetUserInfoFail");
                    m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(strMsg), CuToInterface.SHOW_MSG_TYPE.SHOW);
                    Marshal.FreeHGlobal(pUserInfo);
                    return (int)ErrorCode_Define.COMMAND_EXECUTE_FAIL;
                }
            }
            return (int)ErrorCode_Define.SUCCESS;
        }

        /// <summary>
        /// userData is an HGlobal user struct with a nested pResource block, built by the caller;
        /// ownership follows addGroupInfoProc.
        /// </summary>
        public object addUserInfoProc(object obj)
        {
            NetworkCmdSend.NetCommand commandSend = (NetworkCmdSend.NetCommand)obj;
            int res = -65536;

            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                res = BVSDKAdapter.ManagedLayer_CuAddUserInfo
                         (m_globalParam.garnemexSdkHandle,
                             m_globalParam.garnemexSession.DefaultSession.session, (IntPtr)commandSend.userData);
            }

            if (!BVSDKAdapter.SUCCEEDED(res))
            {
                String strMsg = MultiLanguage.ConvertDynamicString("UserGroupInfo_AddUserInfoFail");
                m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(strMsg), CuToInterface.SHOW_MSG_TYPE.SHOW);

                // Read back to reach pResource, which is freed before the outer block.
                IntPtr pUserInfo = (IntPtr)commandSend.userData;
                GARNEMEX_UCFG_UserInfo UserInfo = (GARNEMEX_UCFG_UserInfo)Marshal.PtrToStructure(pUserInfo, typeof(GARNEMEX_UCFG_UserInfo));
                Marshal.FreeHGlobal(UserInfo.pResource);
                Marshal.FreeHGlobal(pUserInfo);
                return (int)ErrorCode_Define.COMMAND_EXECUTE_FAIL;
            }
            else
            {
                return res;
            }
        }
        /// <summary>
        /// Hands the raw pointer to the event handler's onAddUser; this class does not read the
        /// struct itself.
        /// </summary>
        public void onAddOrModUserInfoSuccess(IntPtr session, IntPtr userInfos)
        {
            m_usrGroupEventHandler.onAddUser(userInfos);
        }

        /// <summary>
        /// Same hand-off for groups through onAddGroup.
        /// </summary>
        public void onAddOrModeGroupInfoSuccess(IntPtr session, IntPtr groupInfos)
        {
            m_usrGroupEventHandler.onAddGroup(groupInfos);
        }

        /// <summary>
        /// Same ownership rules as addUserInfoProc, but success returns SUCCESS rather than the SDK
        /// result.
        /// </summary>
        public object modifyUserInfoProc(object obj)
        {
            NetworkCmdSend.NetCommand commandSend = (NetworkCmdSend.NetCommand)obj;
            int res = -65536;

            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                res = BVSDKAdapter.ManagedLayer_CuModUserInfo
                         (m_globalParam.garnemexSdkHandle,
                             m_globalParam.garnemexSession.DefaultSession.session,
                                 (IntPtr)commandSend.userData);
            }

            if (!BVSDKAdapter.SUCCEEDED(res))
            {
                String strMsg = MultiLanguage.ConvertDynamicString("UserGroupInfo_ModUserInfoFail");
                m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(strMsg), CuToInterface.SHOW_MSG_TYPE.SHOW);

                IntPtr pUserInfo = (IntPtr)commandSend.userData;
                GARNEMEX_UCFG_UserInfo UserInfo = (GARNEMEX_UCFG_UserInfo)Marshal.PtrToStructure(pUserInfo, typeof(GARNEMEX_UCFG_UserInfo));
                Marshal.FreeHGlobal(UserInfo.pResource);
                Marshal.FreeHGlobal(pUserInfo);
                return (int)ErrorCode_Define.COMMAND_EXECUTE_FAIL;
            }
            else
            {
                return (int)ErrorCode_Define.SUCCESS;
            }
        }

        /// <summary>
        /// Builds a delete request from the UserInfo in commandData, in the same way as
        /// delGroupInfoProc.
        /// </summary>
        public object delUserInfoProc(object obj)
        {
            int res = -65536;
            IntPtr pUserInfo = IntPtr.Zero;

            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                NetworkCmdSend.NetCommand commandSend = (NetworkCmdSend.NetCommand)obj;
                UserInfo user = (UserInfo)commandSend.commandData;
                GARNEMEX_UCFG_User userCfg = new GARNEMEX_UCFG_User();
                userCfg.sId = user.id;

                pUserInfo = Marshal.AllocHGlobal(Marshal.SizeOf(userCfg));
                Marshal.StructureToPtr(userCfg, pUserInfo, false);

                // Stored back in userData so the command carries the marshaled request after this
                // returns.
                commandSend.userData = pUserInfo;
                res = BVSDKAdapter.ManagedLayer_CuDelUserInfo
                             (m_globalParam.garnemexSdkHandle,
                                 m_globalParam.garnemexSession.DefaultSession.session, pUserInfo);
            }

            if (!BVSDKAdapter.SUCCEEDED(res))
            {
                String strMsg = MultiLanguage.ConvertDynamicString("UserGroupInfo_DelUserInfoFail");
                m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(strMsg), CuToInterface.SHOW_MSG_TYPE.SHOW);
                // FreeHGlobal on the Zero pointer left by a missing default session does nothing.
                Marshal.FreeHGlobal(pUserInfo);
                return (int)ErrorCode_Define.COMMAND_EXECUTE_FAIL;
            }
            else
            {
                return res;
            }
        }

        /// <summary>
        /// On entry commandData is the UserInfo and userData the ChangePsw; both passwords and the
        /// user id go into one SDK struct.
        /// </summary>
        public object modifyUserPasswordProc(object obj)
        {
            int res = -65536;
            IntPtr pUserInfo = IntPtr.Zero;

            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                NetworkCmdSend.NetCommand commandSend = (NetworkCmdSend.NetCommand)obj;
                UserInfo user = (UserInfo)commandSend.commandData;
                // Unboxing requires userData to hold a ChangePsw value, not a pointer.
                ChangePsw psw = (ChangePsw)commandSend.userData;
                GARNEMEX_UCFG_ModPasswd userCfg = new GARNEMEX_UCFG_ModPasswd();
                userCfg.sId = user.id;
                userCfg.sNewPassword = psw.newPsw;
                userCfg.sPassword = psw.oldPsw;

                pUserInfo = Marshal.AllocHGlobal(Marshal.SizeOf(userCfg));
                Marshal.StructureToPtr(userCfg, pUserInfo, false);

                // userData is overwritten with the HGlobal pointer, so the ChangePsw value can no
                // longer be read through the command afterwards.
                commandSend.userData = pUserInfo;
                res = BVSDKAdapter.ManagedLayer_ModfiyUserPassword
                             (m_globalParam.garnemexSdkHandle,
                                 m_globalParam.garnemexSession.DefaultSession.session, pUserInfo);
            }

            if (!BVSDKAdapter.SUCCEEDED(res))
            {
                String strMsg = MultiLanguage.ConvertDynamicString("UserGroupInfo_AddUserGroupFail");
                m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(strMsg), CuToInterface.SHOW_MSG_TYPE.SHOW);
                Marshal.FreeHGlobal(pUserInfo);
                return (int)ErrorCode_Define.COMMAND_EXECUTE_FAIL;
            }
            else
            {
                return (int)ErrorCode_Define.SUCCESS;
            }
        }

        /// <summary>
        /// Removes a deleted PU from resource lists across the whole tree, starting from each root.
        /// </summary>
        public void onPuDeleted(Pu pu)
        {
            foreach (GroupInfo group in m_groupList)
            {
                deletePuFromGroupResource(pu, group);
            }
        }

        /// <summary>
        /// For this group and each of its users, at most one entry whose PU id matches (current
        /// culture, ignoring case) is removed, then the walk continues into the child groups.
        /// </summary>
        private void deletePuFromGroupResource(Pu pu, GroupInfo group)
        {
            // The group's own resource list is handled before its users'.
            foreach (ResourceInfo resourceInfo in group.resourceList)
            {
                if (resourceInfo.puId.Equals(pu.id, StringComparison.CurrentCultureIgnoreCase))
                {
                    group.resourceList.Remove(resourceInfo);
                    // Breaking right after Remove keeps the foreach valid on the changed ArrayList
                    // and limits removal to the first match.
                    break;
                }
            }

            // Only users listed in this group's userList are visited; detached users are not.
            foreach (UserInfo user in group.userList)
            {
                foreach (ResourceInfo resourceInfo in user.resourceList)
                {
                    if (resourceInfo.puId.Equals(pu.id, StringComparison.CurrentCultureIgnoreCase))
                    {
                        user.resourceList.Remove(resourceInfo);
                        break;
                    }
                }
            }

            // Recursion covers every descendant group reachable from the roots.
            foreach (GroupInfo childGroup in group.childGroupList)
            {
                deletePuFromGroupResource(pu, childGroup);
            }
        }

        /// <summary>
        /// 当前用户信息变更通知：从管理端修改用户信息后，后台调用该接口通知PC客户端，修改与之登录账号相同用户的信息
        /// </summary>      
        public void onNotifyUserInfo(UsrGroupEventHandler.UserInfo[] usrInfos)
        {
            // Raises onCurrentUserModified at most once when any record matches the current user's
            // id, before the records are merged; currentUser must be set.
            foreach (UsrGroupEventHandler.UserInfo usr in usrInfos)
            {
                if (usr.id.Equals(m_globalParam.currentUser.id))
                {
                    m_globalParam.cuToInterface.onCurrentUserModified();
                    break;
                }
            }
            // The merge goes through m_globalParam.userGroupInfo, so it updates whichever instance
            // GlobalParam holds, on the default session.
            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                m_globalParam.userGroupInfo.onGetUserInfo(m_globalParam.garnemexSession.DefaultSession.session, usrInfos);
            }
        }

        public void onNotifyGroupInfo(UsrGroupEventHandler.GroupInfo[] groups)
        {
            // Same order as onNotifyUserInfo: notify first, then merge.
            foreach (UsrGroupEventHandler.GroupInfo group in groups)
            {
                // The null check lets a current user without a group pass without raising the
                // notification.
                if (m_globalParam.currentUser.groupInfo != null && group.id.Equals(m_globalParam.currentUser.groupInfo.id))
                {
                    m_globalParam.cuToInterface.onCurrentGroupModified();
                    break;
                }
            }
            // Without a default session the UI is notified but the cache stays as it was.
            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                m_globalParam.userGroupInfo.onGetGroupInfo(m_globalParam.garnemexSession.DefaultSession.session, groups);
            }
        }

        /// <summary>
        /// userData is an HGlobal kick-out request built by the caller; on failure it is freed
        /// here, on success this method leaves it alone.
        /// </summary>
        public object kickOutOnlineUserProc(object obj)
        {
            NetworkCmdSend.NetCommand commandSend = (NetworkCmdSend.NetCommand)obj;
            int res = -65536;

            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                res = BVSDKAdapter.ManagedLayer_KickOutUser
                    (m_globalParam.garnemexSdkHandle,
                    m_globalParam.garnemexSession.DefaultSession.session,
                    (IntPtr)commandSend.userData);
            }

            if (!BVSDKAdapter.SUCCEEDED(res))
            {
                String strMsg = MultiLanguage.ConvertDynamicString("UserGroupInfo_PushOnLineUserFail");
                m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(strMsg), CuToInterface.SHOW_MSG_TYPE.SHOW);

                IntPtr pUserData = (IntPtr)commandSend.userData;
                GARNEMEX_UCFG_Kickout UserInfo = (GARNEMEX_UCFG_Kickout)Marshal.PtrToStructure(pUserData, typeof(GARNEMEX_UCFG_Kickout));
                // The request holds no nested buffer that this method frees, so freeing the outer
                // block is the whole cleanup.
                Marshal.FreeHGlobal(pUserData);
                return (int)ErrorCode_Define.COMMAND_EXECUTE_FAIL;
            }
            else
            {
                return (int)ErrorCode_Define.SUCCESS;
            }
        }

        /// <summary>
        /// Same pattern as kickOutOnlineUserProc for an invitation request; the failure text is a
        /// fixed string rather than a localized key.
        /// </summary>
        public object InvitationOpenDialogProc(object obj)
        {
            NetworkCmdSend.NetCommand commandSend = (NetworkCmdSend.NetCommand)obj;
            int res = -65536;

            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                res = BVSDKAdapter.ManagedLayer_InviteOnlineUser
                    (m_globalParam.garnemexSdkHandle,
                    m_globalParam.garnemexSession.DefaultSession.session,
                    (IntPtr)commandSend.userData);
            }

            if (!BVSDKAdapter.SUCCEEDED(res))
            {
                m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord("邀请在线用户会话失败"), CuToInterface.SHOW_MSG_TYPE.SHOW);
                IntPtr pUserData = (IntPtr)commandSend.userData;
                GARNEMEX_PUCFG_OpenDialog UserInfo = (GARNEMEX_PUCFG_OpenDialog)Marshal.PtrToStructure(pUserData, typeof(GARNEMEX_PUCFG_OpenDialog));
                // Freed only on failure; on success the block is left as it is.
                Marshal.FreeHGlobal(pUserData);
                return (int)ErrorCode_Define.COMMAND_EXECUTE_FAIL;
            }
            else
            {
                return (int)ErrorCode_Define.SUCCESS;
            }
        }
        #region get userlist by name
        /// <summary>
        /// 获取用户列表，需要登录用户有【个人列表权限】
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public object getUserListAllProc(object obj)
        {
            // Like getUserListProc, but passes 1 to the all-users request.
            NetworkCmdSend.NetCommand cmd = (NetworkCmdSend.NetCommand)obj;
            Session session = (Session)cmd.commandData;

            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                // Failure uses the same localized message as getUserListProc.
                if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuGetUserListAll(m_globalParam.garnemexSdkHandle, session.session, 1)))
                {
                    String strMsg = MultiLanguage.ConvertDynamicString("UserGroupInfo_GetUserListFail");
                    m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(strMsg), CuToInterface.SHOW_MSG_TYPE.SHOW);
                    return (int)ErrorCode_Define.COMMAND_EXECUTE_FAIL;
                }
            }
            return (int)ErrorCode_Define.SUCCESS;
        }

        public void onGetUserListAll(IntPtr session, GARNEMEX_UCFG_User[] userCfgs)
        {
        }

        /// <summary>
        /// Formats "Name(account)". For example account "u01" named "Guard" gives "Guard(u01)",
        /// while an unknown or unnamed "u02" gives "u02(u02)".
        /// </summary>
        public string getUserNameAndAccountText(string userAccount)
        {
            string userNameAndAccountText = "";
            UserInfo user = getUser(userAccount);
            if (user != null)
            {
                userNameAndAccountText = user.Name;
            }
            else
            {
                userNameAndAccountText = userAccount;
            }
            // The account is appended even when it equals the displayed name.
            return userNameAndAccountText + "(" + userAccount + ")";
        }

        #endregion get userlist by name
        /// <summary>
        /// 查找NotLinkUser列表中是否存储了此人信息
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public UserInfo FindNotLinkUser(string userId)
        {
            // userId must be non-null; an empty id returns null without searching.
            if (userId.Length <= 0)
            {
                return null;
            }
            // The list may be replaced by AddNotLinkUser if null, so both null and empty are
            // treated as having no users.
            if (m_NotLinkUserList == null || m_NotLinkUserList.Count <= 0)
            {
                return null;
            }
            for (int i = 0; i < m_NotLinkUserList.Count; i++)
            {
                UserInfo info = (UserInfo)m_NotLinkUserList[i];
                // Matches ignoring case with the current culture, while getUser lowercases both
                // ids instead.
                if (info.id.Equals(userId, StringComparison.CurrentCultureIgnoreCase))
                {
                    return info;
                }
            }
            return null;
        }
        /// <summary>
        /// 添加一个未连通的用户：仅用于查询用户信息时，使用
        /// </summary>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        public bool AddNotLinkUser(UserInfo userInfo)
        {
            // Appends without checking for an existing id; onGetNotLinkUserInfo calls
            // FindNotLinkUser first to keep one entry per id.
            if (userInfo == null) return false;
            // Recreates the list if it was set to null elsewhere, so adding still succeeds.
            if (m_NotLinkUserList == null)
            {
                m_NotLinkUserList = new ArrayList();
            }
            m_NotLinkUserList.Add(userInfo);
            return true;
        }
        /// <summary>
        /// CU_GetUserInfoV2:查询服务端没有连通的联动用户信息
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public bool CmdGetNotLinkUserInfo(string userId, UserInfoData userData)
        {
            // Marshals the user id and the caller's UserInfoData into two HGlobal blocks and sends
            // them on the default session, which must exist because it is not checked. An empty id
            // returns false without sending.
            if (userId.Length <= 0)
            {
                return false;
            }
            // Only the id is set on the request struct.
            GARNEMEX_UCFG_User tempUserCfg = new GARNEMEX_UCFG_User();
            tempUserCfg.sId = userId;
            IntPtr pUserInfo = IntPtr.Zero;
            pUserInfo = Marshal.AllocHGlobal(Marshal.SizeOf(tempUserCfg));
            Marshal.StructureToPtr(tempUserCfg, pUserInfo, false);
            IntPtr pUserData = IntPtr.Zero;
            // Sized from the type rather than the value because UserInfoData is passed as a
            // parameter.
            pUserData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UserInfoData)));
            Marshal.StructureToPtr(userData, pUserData, false);
            // The return value reports only whether the request was accepted.
            bool bRet = BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuGetUserInfoV2
                     (m_globalParam.garnemexSdkHandle,
                         m_globalParam.garnemexSession.DefaultSession.session, pUserInfo, pUserData));
            if (!bRet)
            {
                String strMsg = MultiLanguage.ConvertDynamicString("UserGroupInfo_GetUserInfoFail");
                m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(strMsg), CuToInterface.SHOW_MSG_TYPE.SHOW);
                System.Console.WriteLine(strMsg);
                // On failure the id block is freed here; pUserData is not freed in this method.
                Marshal.FreeHGlobal(pUserInfo);
            }
            return bRet;
        }

        /// <summary>
        /// Updates or creates cached detached users from the reply and forwards each one together
        /// with the caller's userData.
        /// </summary>
        public void onGetNotLinkUserInfo(IntPtr session, UsrGroupEventHandler.UserInfo[] usrInfos, IntPtr userData)
        {
            // Null and empty arrays both return without notifying anyone.
            if (usrInfos == null || usrInfos.Length == 0)
            {
                return;
            }
            for (int i = 0; i < usrInfos.Length; i++)
            {
                bool bFind = true;
                // An existing entry is updated in place, so references held elsewhere see the new
                // values.
                UserInfo info = FindNotLinkUser(usrInfos[i].id);
                if (info == null)
                {
                    info = new UserInfo(usrInfos[i].id);
                    bFind = false;
                }
                // Only profile and contact fields are copied; admin flags, resources and group are
                // left as they were.
                info.name = usrInfos[i].name;
                info.password = usrInfos[i].password;
                info.serverId = usrInfos[i].serverId;
                info.createrId = usrInfos[i].createrId;
                info.phone = usrInfos[i].phone;
                info.email = usrInfos[i].email;
                info.position = usrInfos[i].position;
                info.description = usrInfos[i].description;
                // New entries are added only after their fields are filled.
                if (!bFind)
                {
                    AddNotLinkUser(info);
                }
                // Sent for both new and updated users.
                this.m_globalParam.cuToInterface.onGetUserInfoV2(info, userData);
            }
        }

        /// <summary>
        /// Tree first, then the not-linked cache; a user present in both is returned from the tree.
        /// </summary>
        public UserInfo findUserFromAllUserList(string userId)
        {
            UserInfo userInfo = null;
            userInfo = getUser(userId);
            if (userInfo != null)
            {
                return userInfo;
            }
            // Null when neither source knows the id; an empty id also returns null from both
            // lookups.
            userInfo = FindNotLinkUser(userId);
            return userInfo;
        }

        /// <summary>
        /// 向服务端查询不相关的用户的在线状态
        /// </summary>
        /// <param name="IMdata"></param>
        /// <returns></returns>
        public bool CmdGetOnLineUserInfo(IMMsgData IMdata)
        {
            // Builds an online-user query keyed by the message's source id and source index;
            // unlike GetOnLineUserInfoProc, which passes IntPtr.Zero, this passes a user-data
            // block wrapping the message.
            GARNEMEX_UCFG_User_Online pCUOnline = new GARNEMEX_UCFG_User_Online();
            // The source index goes into the applier id field.
            pCUOnline.iApplierID = IMdata.iSourceIndex;
            pCUOnline.szDevID = IMdata.sourceId;
            IntPtr pUserInfo = IntPtr.Zero;
            pUserInfo = Marshal.AllocHGlobal(Marshal.SizeOf(pCUOnline));
            Marshal.StructureToPtr(pCUOnline, pUserInfo, false);
            // The IMMsgData travels inside this wrapper so it can be handed back with the result.
            SelraRix.QueryCommon.QueryUserData tempUserData = new SelraRix.QueryCommon.QueryUserData();
            tempUserData.userData = IMdata;
            IntPtr pUserData = IntPtr.Zero;
            pUserData = Marshal.AllocHGlobal(Marshal.SizeOf(tempUserData));
            Marshal.StructureToPtr(tempUserData, pUserData, false);
            // the message's COM wrapper is held while the query is out (Mono writes it without AddRef)
            Marshal.AddRef(Marshal.ReadIntPtr(pUserData));
            // Sent on the default session, which must exist because it is not checked here.
            bool bRet = BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_GetUserOnlineInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, pUserInfo, pUserData));
            if (!bRet)
            {
                m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord("获得在线用户信息失败"), CuToInterface.SHOW_MSG_TYPE.SHOW);
                // On failure only the query block is freed here; the user-data block is left as it
                // is.
                Marshal.FreeHGlobal(pUserInfo);
            }
            return bRet;
        }
    }
}
