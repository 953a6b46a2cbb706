/*
 * Receives native callbacks about user groups, users and online users, and hands their data to the
 * UI. Each public entry point first copies the unmanaged records into managed structs or classes
 * on the calling thread. It then posts a lazily created, cached delegate to mainForm through
 * BeginInvoke. There the matching proc method forwards the data to userGroupInfo or cuToInterface
 * on m_globalParam. Posting needs mainForm to exist with a created handle, otherwise the data is
 * dropped. Most proc methods also drop the data when there is no default session. onAddGroup and
 * onAddUser skip the post and call their proc method directly.
 */
using System;
using System.Runtime.InteropServices;

namespace SelraRix {
    public class UsrGroupEventHandler {
        /// <summary>
        /// Managed copy of one native group record, built by getGroupListFromPtr with its resources
        /// already copied out of native memory.
        /// </summary>
        public class GroupInfo {
            public string id;
            public string name;
            public string parentId;
            public string abbreviation;
            public string description;
            public GARNEMEX_UCFG_Resource[] resources;
        }

        /// <summary>
        /// Managed copy of one native user record, built by getUserInfoListFromPtr; createrId is
        /// filled from sAllocateId.
        /// </summary>
        public class UserInfo {
            public string id;
            public string password;
            public AAA_UserPermissions szSysadmin;
            public string serverId;
            public string groupId;
            public string createrId;
            public string name;
            public string phone;
            public string email;
            public string position;
            public string description;
            public int maxDialogCount;
            public long iExpire;
            public GARNEMEX_UCFG_Resource[] resources;
        }

        /// <summary>
        /// Shared context through which every handler reaches the session, the main form, the
        /// command sender and the receivers of the data.
        /// </summary>
        private GlobalParam m_globalParam;
        public UsrGroupEventHandler(GlobalParam globalParam) {
            this.m_globalParam = globalParam;
        }


        private delegate void OnGroupList(GARNEMEX_UCFG_UserGroup[] groups, int index);
        /// <summary>
        /// Created on first use and reused for every later post, as are the other cached delegates
        /// in this class.
        /// </summary>
        private OnGroupList deleGroupList;
        /// <summary>
        /// Runs on the UI thread; the session is checked again here because it may have gone away
        /// between the post and this call.
        /// </summary>
        private void procGroupList(GARNEMEX_UCFG_UserGroup[] groups, int index) {
            if (m_globalParam.garnemexSession.DefaultSession == null) {
                return;
            }

            // The list query is marked done through netCmdSender before
            // userGroupInfo receives the groups.
            NetworkCmdSend.NetCommand netResCmd = new NetworkCmdSend.NetCommand();
            netResCmd.commandData = m_globalParam.garnemexSession.DefaultSession;
            netResCmd.pu = null;
            netResCmd.commandType = BVSDKAdapter.GARNEMEX_SUBMETHOD_UCFG_GROUP_GETLIST;
            netResCmd.commandOper = NetworkCmdSend.NetCommand.CMD_OPER_QUERY;
            m_globalParam.netCmdSender.sendDone(netResCmd);

            m_globalParam.userGroupInfo.onGetGroupList(m_globalParam.garnemexSession.DefaultSession.session, groups, index);
        }

        /// <summary>
        /// Reads arrayCnt consecutive structs by stepping the pointer by the struct's marshalled
        /// size, e.g. three groups are read at base, base + s and base + 2s; a count of zero still
        /// posts an empty array, and index is passed through unchanged.
        /// </summary>
        public void Cmd_OnGetGroupList(IntPtr session, IntPtr groupsPt, int arrayCnt, int index) {
            GARNEMEX_UCFG_UserGroup[] groups = new GARNEMEX_UCFG_UserGroup[arrayCnt];
            IntPtr sub = groupsPt;
            for (int i = 0; i < arrayCnt; ++i) {
                groups[i] = (GARNEMEX_UCFG_UserGroup)Marshal.PtrToStructure(sub, typeof(GARNEMEX_UCFG_UserGroup));
                sub += Marshal.SizeOf(typeof(GARNEMEX_UCFG_UserGroup));
            }
            // BeginInvoke returns at once, so the native thread is not held up by UI work.
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated) {
                if (deleGroupList == null) {
                    deleGroupList = new OnGroupList(this.procGroupList);
                }
                m_globalParam.mainForm.BeginInvoke(this.deleGroupList, groups, index);
            }
        }


        /// <summary>
        /// Shared by the query path and the notify path, each with its own cached instance.
        /// </summary>
        private delegate void OnGroupInfo(GroupInfo[] groupList);
        private OnGroupInfo deleGroupInfo;
        /// <summary>
        /// Forwards the default session's handle, not the session value that came with the
        /// callback.
        /// </summary>
        private void procGroupInfo(GroupInfo[] groupList) {
            if (m_globalParam.garnemexSession.DefaultSession == null) {
                return;
            }

            m_globalParam.userGroupInfo.onGetGroupInfo(m_globalParam.garnemexSession.DefaultSession.session, groupList);
        }

        /// <summary>
        /// The argument expression is evaluated before posting, so the native array is converted on
        /// the callback thread and only managed objects cross to the UI thread.
        /// </summary>
        public void Cmd_OnGetGroupInfo(IntPtr session, IntPtr groupInfos, int arrayCnt) {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated) {
                if (deleGroupInfo == null) {
                    deleGroupInfo = new OnGroupInfo(this.procGroupInfo);
                }
                // The array is wrapped in an object[] because a GroupInfo[] passed alone to the
                // params parameter would be spread into separate arguments.
                m_globalParam.mainForm.BeginInvoke(this.deleGroupInfo, new object[] { this.getGroupListFromPtr(groupInfos, arrayCnt) });
            }
        }


        private OnGroupInfo deleGroupInfoNotify;
        private void procGroupInfoNotify(GroupInfo[] groupList) {
            if (m_globalParam.garnemexSession.DefaultSession == null) {
                return;
            }

            // The notify path passes no session handle to the receiver.
            m_globalParam.userGroupInfo.onNotifyGroupInfo(groupList);
        }

        public void notify_GroupInfo(IntPtr session, IntPtr groupInfos, int arrayCnt, IntPtr userData) {
            // This handler takes ownership of userData and frees it with FreeHGlobal before
            // anything else, so the block must come from AllocHGlobal, and it is freed even when
            // nothing gets posted.
            Marshal.FreeHGlobal(userData);
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated) {
                if (deleGroupInfoNotify == null) {
                    deleGroupInfoNotify = new OnGroupInfo(this.procGroupInfoNotify);
                }
                m_globalParam.mainForm.BeginInvoke(this.deleGroupInfoNotify, new object[] { this.getGroupListFromPtr(groupInfos, arrayCnt) });
            }
        }




        /// <summary>
        /// Makes a two-level copy: each group record holds iResource resource structs at pResource,
        /// copied into their own array; for example, two groups with 3 and 0 resources give
        /// resource arrays of length 3 and 0.
        /// </summary>
        private GroupInfo[] getGroupListFromPtr(IntPtr groupInfos, int arrayCnt) {
            GARNEMEX_UCFG_UserGroupInfo[] infoArray = new GARNEMEX_UCFG_UserGroupInfo[arrayCnt];
            GroupInfo[] groupArray = new GroupInfo[arrayCnt];
            IntPtr sub = groupInfos;
            for (int i = 0; i < arrayCnt; ++i) {
                infoArray[i] = (GARNEMEX_UCFG_UserGroupInfo)Marshal.PtrToStructure(sub, typeof(GARNEMEX_UCFG_UserGroupInfo));
                groupArray[i] = new GroupInfo();
                groupArray[i].id = infoArray[i].sId;
                groupArray[i].name = infoArray[i].sName;
                groupArray[i].parentId = infoArray[i].sParentId;
                groupArray[i].abbreviation = infoArray[i].sAbbreviation;
                groupArray[i].description = infoArray[i].sDescription;

                groupArray[i].resources = new GARNEMEX_UCFG_Resource[infoArray[i].iResource];
                IntPtr pRes = infoArray[i].pResource;
                for (int j = 0; j < infoArray[i].iResource; ++j) {
                    groupArray[i].resources[j] = (GARNEMEX_UCFG_Resource)Marshal.PtrToStructure(pRes, typeof(GARNEMEX_UCFG_Resource));
                    pRes += Marshal.SizeOf(typeof(GARNEMEX_UCFG_Resource));
                }
                sub += Marshal.SizeOf(typeof(GARNEMEX_UCFG_UserGroupInfo));
            }

            return groupArray;
        }

        /// <summary>
        /// Reads exactly one record at the pointer and calls procGroupInfo directly, so it runs on
        /// whichever thread calls it and is still dropped when there is no default session.
        /// </summary>
        public void onAddGroup(IntPtr group) {
            GroupInfo[] groupArray = this.getGroupListFromPtr(group, 1);
            this.procGroupInfo(groupArray);
        }


        private delegate void OnUserList(GARNEMEX_UCFG_User[] userCfgs);
        private OnUserList deleUserList;
        private void procUserList(GARNEMEX_UCFG_User[] userCfgs) {
            if (m_globalParam.garnemexSession.DefaultSession == null) {
                return;
            }

            m_globalParam.userGroupInfo.onGetUserList(m_globalParam.garnemexSession.DefaultSession.session, userCfgs);
        }

        /// <summary>
        /// Same copy-then-post pattern as the group list, with no index value.
        /// </summary>
        public void Cmd_OnGetUserList(IntPtr session, IntPtr userCfgArray, int arrayCnt) {
            GARNEMEX_UCFG_User[] userCfgs = new GARNEMEX_UCFG_User[arrayCnt];
            IntPtr sub = userCfgArray;
            for (int i = 0; i < arrayCnt; ++i) {
                userCfgs[i] = (GARNEMEX_UCFG_User)Marshal.PtrToStructure(sub, typeof(GARNEMEX_UCFG_User));
                sub += Marshal.SizeOf(typeof(GARNEMEX_UCFG_User));
            }
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated) {
                if (deleUserList == null) {
                    deleUserList = new OnUserList(this.procUserList);
                }
                m_globalParam.mainForm.BeginInvoke(this.deleUserList, userCfgs);
            }
        }


        /// <summary>
        /// A separate delegate type with the same signature, so the full list goes to
        /// onGetUserListAll rather than onGetUserList.
        /// </summary>
        private delegate void OnUserListAll(GARNEMEX_UCFG_User[] userCfgs);
        private OnUserListAll deleUserListAll;
        private void procUserListAll(GARNEMEX_UCFG_User[] userCfgs) {
            if (m_globalParam.garnemexSession.DefaultSession == null) {
                return;
            }

            m_globalParam.userGroupInfo.onGetUserListAll(m_globalParam.garnemexSession.DefaultSession.session, userCfgs);
        }

        public void Cmd_OnGetUserListAll(IntPtr session, IntPtr userCfgArray, int arrayCnt) {
            GARNEMEX_UCFG_User[] userCfgs = new GARNEMEX_UCFG_User[arrayCnt];
            IntPtr sub = userCfgArray;
            for (int i = 0; i < arrayCnt; ++i) {
                userCfgs[i] = (GARNEMEX_UCFG_User)Marshal.PtrToStructure(sub, typeof(GARNEMEX_UCFG_User));
                sub += Marshal.SizeOf(typeof(GARNEMEX_UCFG_User));
            }
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated) {
                if (deleUserListAll == null) {
                    deleUserListAll = new OnUserListAll(this.procUserListAll);
                }
                m_globalParam.mainForm.BeginInvoke(this.deleUserListAll, userCfgs);
            }
        }

        private delegate void OnSearchUserList(GARNEMEX_UCFG_User[] userCfgs, bool bFirst);
        private OnSearchUserList deleOnSearchUserList;
        private void procOnSearchUserList(GARNEMEX_UCFG_User[] userList, bool bFirst) {
            if (m_globalParam.garnemexSession.DefaultSession == null) {
                return;
            }

            m_globalParam.userGroupInfo.onGetSearchUserList(m_globalParam.garnemexSession.DefaultSession.session, userList, bFirst);
        }

        /// <summary>
        /// A count of zero or less returns before anything is posted, so an empty search result
        /// never reaches onGetSearchUserList; bFirst is forwarded unchanged.
        /// </summary>
        public void Cmd_OnSearchUserList(IntPtr session, GARNEMEX_Search_Response response, bool bFirst) {
            if (response.iCount <= 0) {
                return;
            }
            
            IntPtr sub = response.pData;
            GARNEMEX_UCFG_User[] userCfgs = new GARNEMEX_UCFG_User[response.iCount];
            for (int i = 0; i < response.iCount; ++i) {
                userCfgs[i] = (GARNEMEX_UCFG_User)Marshal.PtrToStructure(sub, typeof(GARNEMEX_UCFG_User));
                sub += Marshal.SizeOf(typeof(GARNEMEX_UCFG_User));
            }

            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated) {
                if (deleOnSearchUserList == null) {
                    deleOnSearchUserList = new OnSearchUserList(this.procOnSearchUserList);
                }
                m_globalParam.mainForm.BeginInvoke(this.deleOnSearchUserList, userCfgs, bFirst);
            }
        }

        private delegate void OnUserInfo(UserInfo[] infos);
        private OnUserInfo deleUserInfo;
        private void procUserInfo(UserInfo[] infos) {
            if (m_globalParam.garnemexSession.DefaultSession == null) {
                return;
            }

            m_globalParam.userGroupInfo.onGetUserInfo(m_globalParam.garnemexSession.DefaultSession.session, infos);
        }

        /// <summary>
        /// As with group info, the conversion happens on the callback thread while the arguments
        /// are built.
        /// </summary>
        public void Cmd_OnGetUserInfo(IntPtr session, IntPtr userInfos, int arrayCnt) {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated) {
                if (deleUserInfo == null) {
                    deleUserInfo = new OnUserInfo(this.procUserInfo);
                }
                m_globalParam.mainForm.BeginInvoke(this.deleUserInfo, new object[] { this.getUserInfoListFromPtr(userInfos, arrayCnt) });
            }
        }


        private delegate void OnUserInfoV2(UserInfo[] infos, IntPtr userData);
        private OnUserInfoV2 deleUserInfoV2;
        /// <summary>
        /// Calls onGetUserInfo and then onGetNotLinkUserInfo with the same array; userData is
        /// passed on, not freed here.
        /// </summary>
        private void procUserInfoV2(UserInfo[] infos, IntPtr userData) {
            if (m_globalParam.garnemexSession.DefaultSession == null) {
                return;
            }

            m_globalParam.userGroupInfo.onGetUserInfo(m_globalParam.garnemexSession.DefaultSession.session, infos);
            m_globalParam.userGroupInfo.onGetNotLinkUserInfo(m_globalParam.garnemexSession.DefaultSession.session, infos, userData);
        }

        public void Cmd_OnGetUserInfoV2(IntPtr session, IntPtr userInfos, int arrayCnt, IntPtr userData) {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated) {
                if (deleUserInfoV2 == null) {
                    deleUserInfoV2 = new OnUserInfoV2(this.procUserInfoV2);
                }
                // With two arguments given, the array is passed as a single item and needs no
                // object[] wrapper.
                m_globalParam.mainForm.BeginInvoke(this.deleUserInfoV2, this.getUserInfoListFromPtr(userInfos, arrayCnt), userData);
            }
        }


        private delegate void OnlineUserList(GARNEMEX_UCFG_User_Online[] OnlineUserList);
        private OnlineUserList deleOnlineUserList;
        private void procOnlineUserList(GARNEMEX_UCFG_User_Online[] OnlineuserCfgs) {
            if (m_globalParam.garnemexSession.DefaultSession == null) {
                return;
            }

            m_globalParam.userGroupInfo.OnGetOnlineUserList(m_globalParam.garnemexSession.DefaultSession.session, OnlineuserCfgs);
        }

        public void Cmd_OnGetOnLineUserList(IntPtr session, IntPtr OnlineUsersArray, int arrayCnt) {
            GARNEMEX_UCFG_User_Online[] userCfgs = new GARNEMEX_UCFG_User_Online[arrayCnt];
            IntPtr sub = OnlineUsersArray;
            for (int i = 0; i < arrayCnt; ++i) {
                userCfgs[i] = (GARNEMEX_UCFG_User_Online)Marshal.PtrToStructure(sub, typeof(GARNEMEX_UCFG_User_Online));
                sub += Marshal.SizeOf(typeof(GARNEMEX_UCFG_User_Online));
            }
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated) {
                if (deleOnlineUserList == null) {
                    deleOnlineUserList = new OnlineUserList(this.procOnlineUserList);
                }
                m_globalParam.mainForm.BeginInvoke(this.deleOnlineUserList, userCfgs);
            }
        }

        private delegate void OnlineUserInfo(GARNEMEX_UCFG_User_OnlineInfo onlineUserInfo, IntPtr userData);
        private OnlineUserInfo dealOnlineUserInfo;
        private void procOnlineUserInfo(GARNEMEX_UCFG_User_OnlineInfo onlineUserInfo, IntPtr userData)
        {

            if (m_globalParam.garnemexSession.DefaultSession == null) {
                return;
            }

            m_globalParam.userGroupInfo.OnGetOnlineUserInfo(m_globalParam.garnemexSession.DefaultSession.session, onlineUserInfo, userData);
        }

        /// <summary>
        /// Reads a single record from the start of the block, and userData is forwarded to
        /// OnGetOnlineUserInfo as it came.
        /// </summary>
        public void Cmd_OnGetOnLineUserInfo(IntPtr session, IntPtr OnlineUsersInfoArray, int arrayCnt, IntPtr userData)
        {
            GARNEMEX_UCFG_User_OnlineInfo userInfo = new GARNEMEX_UCFG_User_OnlineInfo();

            userInfo = (GARNEMEX_UCFG_User_OnlineInfo )Marshal.PtrToStructure(OnlineUsersInfoArray, typeof(GARNEMEX_UCFG_User_OnlineInfo));
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
            {
                if (dealOnlineUserInfo == null)
                {
                    dealOnlineUserInfo = new OnlineUserInfo(this.procOnlineUserInfo);
                }
                m_globalParam.mainForm.BeginInvoke(this.dealOnlineUserInfo, userInfo, userData);
            }

        }

        private delegate void OnEmpty();
        private OnEmpty deleOnEmptyUserInfo;
        /// <summary>
        /// Unlike the other proc methods, this does not check the default session and goes to
        /// cuToInterface.
        /// </summary>
        private void procEmptyUserInfo() {
            m_globalParam.cuToInterface.onGetEmptyUserInfo();
        }

        /// <summary>
        /// Carries no data, only the signal that a user info result was empty.
        /// </summary>
        public void Cmd_OnGetEmptyUserInfo(IntPtr session) {
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated) {
                if (deleOnEmptyUserInfo == null) {
                    deleOnEmptyUserInfo = new OnEmpty(this.procEmptyUserInfo);
                }
                m_globalParam.mainForm.BeginInvoke(this.deleOnEmptyUserInfo);
            }
        }


        private OnUserInfo deleUserInfoNotify;
        private void procUserInfoNotify(UserInfo[] infos) {
            if (m_globalParam.garnemexSession.DefaultSession == null) {
                return;
            }

            m_globalParam.userGroupInfo.onNotifyUserInfo(infos);
        }

        /// <summary>
        /// Frees userData first, as notify_GroupInfo does. It posts only when the callback's
        /// session is the default session and that session's status flag is true; otherwise the
        /// data is ignored.
        /// </summary>
        public void notify_UserInfo(IntPtr session, IntPtr userInfos, int arrayCnt, IntPtr userData) {
            Marshal.FreeHGlobal(userData);
            if (m_globalParam.garnemexSession.DefaultSession != null && session == m_globalParam.garnemexSession.DefaultSession.session &&
                m_globalParam.garnemexSession.DefaultSession.status) {
                if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated) {
                    if (deleUserInfoNotify == null) {
                        deleUserInfoNotify = new OnUserInfo(this.procUserInfoNotify);
                    }
                    m_globalParam.mainForm.BeginInvoke(this.deleUserInfoNotify, new object[] { this.getUserInfoListFromPtr(userInfos, arrayCnt) });
                }
            }
        }

        /// <summary>
        /// Copies each native user record field by field into a UserInfo, including a nested copy
        /// of its iResource resources from pResource, then advances by the record's marshalled
        /// size.
        /// </summary>
        private UserInfo[] getUserInfoListFromPtr(IntPtr userInfos, int arrayCnt) {
            UserInfo[] userList = new UserInfo[arrayCnt];
            IntPtr sub = userInfos;
            for (int i = 0; i < arrayCnt; ++i) {
                GARNEMEX_UCFG_UserInfo info = (GARNEMEX_UCFG_UserInfo)Marshal.PtrToStructure(sub, typeof(GARNEMEX_UCFG_UserInfo));
                userList[i] = new UserInfo();
                userList[i].id = info.sId;
                userList[i].password = info.sPasswd;
                userList[i].szSysadmin = info.szSysadmin;
                userList[i].serverId = info.sServerId;
                userList[i].groupId = info.sGroupId;
                userList[i].createrId = info.sAllocateId;
                userList[i].name = info.sName;
                userList[i].phone = info.sPhone;
                userList[i].email = info.sEmail;
                userList[i].position = info.sPosition;
                userList[i].description = info.sDescription;
                userList[i].maxDialogCount = info.iMaxDialogCount;
                userList[i].iExpire = info.iExpire;

                userList[i].resources = new GARNEMEX_UCFG_Resource[info.iResource];
                IntPtr pRes = info.pResource;
                for (int j = 0; j < info.iResource; ++j) {
                    userList[i].resources[j] = (GARNEMEX_UCFG_Resource)Marshal.PtrToStructure(pRes, typeof(GARNEMEX_UCFG_Resource));
                    pRes += Marshal.SizeOf(typeof(GARNEMEX_UCFG_Resource));
                }
                sub += Marshal.SizeOf(typeof(GARNEMEX_UCFG_UserInfo));
            }

            return userList;
        }

        /// <summary>
        /// Converts one record and calls procUserInfo directly, with no post to the UI thread.
        /// </summary>
        public void onAddUser(IntPtr user) {
            UserInfo[] userList = this.getUserInfoListFromPtr(user, 1);
            this.procUserInfo(userList);
        }



        private delegate void OnStringDelegate(string str);
        private OnStringDelegate deleUserDel;
        private void procUserDel(string usrId) {
            if (m_globalParam.garnemexSession.DefaultSession == null) {
                return;
            }

            m_globalParam.cuToInterface.onUserDel(usrId);
        }

        /// <summary>
        /// Reads the first record at the pointer and forwards only its sId, as a string, to
        /// cuToInterface.onUserDel.
        /// </summary>
        public void notify_DelUser(IntPtr session, IntPtr userCfgArray, int arrayCnt) {
            GARNEMEX_UCFG_User userInfo = new GARNEMEX_UCFG_User();
            userInfo = (GARNEMEX_UCFG_User)Marshal.PtrToStructure(userCfgArray, typeof(GARNEMEX_UCFG_User));
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated) {
                if (deleUserDel == null) {
                    deleUserDel = new OnStringDelegate(this.procUserDel);
                }
                m_globalParam.mainForm.BeginInvoke(this.deleUserDel, userInfo.sId);
            }
        }


        /// <summary>
        /// Shares the string delegate type with the user-delete path but has its own cached
        /// instance.
        /// </summary>
        private OnStringDelegate deleGroupDel;
        private void procGroupDel(string groupId) {
            if (m_globalParam.garnemexSession.DefaultSession == null) {
                return;
            }

            m_globalParam.cuToInterface.onGroupDel(groupId);
        }

        /// <summary>
        /// Reads the first group record and forwards only its sId to cuToInterface.onGroupDel.
        /// </summary>
        public void notify_DelGroup(IntPtr session, IntPtr groupsPt, int arrayCnt) {
            GARNEMEX_UCFG_UserGroup group = new GARNEMEX_UCFG_UserGroup();
            group = (GARNEMEX_UCFG_UserGroup)Marshal.PtrToStructure(groupsPt, typeof(GARNEMEX_UCFG_UserGroup));
            if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated) {
                if (deleGroupDel == null) {
                    deleGroupDel = new OnStringDelegate(this.procGroupDel);
                }
                m_globalParam.mainForm.BeginInvoke(this.deleGroupDel, group.sId);
            }
        }
    }
}
