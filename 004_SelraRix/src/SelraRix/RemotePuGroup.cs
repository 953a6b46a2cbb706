/*
 * Keeps a local tree of device groups that mirrors the groups held by the remote session, and
 * sends list, info, add, modify and delete requests through the SDK. The outgoing requests do not
 * create or remove local groups themselves. Groups are built, moved and removed by the on*
 * handlers that receive list, info and delete results. Top-level groups sit in m_groupList, and
 * each Group holds its children and its PU ids, so every lookup walks these trees depth first. PU
 * ids not known to the default session are parked in m_NoShowGroupDev together with their group.
 * Both collections are emptied on disconnect or Dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;
using SelraRix;
using System.Windows.Forms;

namespace SelraRix
{
    public class RemotePuGroup
    {
        /// <summary>
        /// Supplies the SDK handle, the default session and the command sender; every SDK call here
        /// is skipped when this or its session is null.
        /// </summary>
        private GlobalParam m_globalParam;		// 全局参数

        //设备分组列表
        private ArrayList m_groupList;

        //未显示的设备组中列出的设备
        //标记该设备不添加到组中是因为它不是本级域或者下级域中的设备
        private Dictionary<string, Group> m_NoShowGroupDev;

        /// <summary>
        /// 设备分组类
        /// </summary>
        public class Group
        {
            /// <summary>
            /// The child and PU lists start empty and the parent starts null, so a new Group is
            /// top-level until a caller attaches it.
            /// </summary>
            public Group( string id )
            {
                this.childGroupList = new ArrayList();
                this.puList         = new ArrayList();

                this.id = id;
            }

            public string id;				//id
            public string name;				//名字
            public Group parent;					//父分组，为空时代表为本级域目录
            public string description;		//描述
            public ArrayList childGroupList;	//子分组列表
            /// <summary>
            /// PU id strings; the id lookups here compare them case-insensitively.
            /// </summary>
            public ArrayList puList;				//在本分组中的pu列表
        }

        //初始化
        public RemotePuGroup(GlobalParam global)
        {
            this.m_globalParam = global;
            m_groupList        = new ArrayList();
            m_NoShowGroupDev   = new Dictionary<string, Group>();
        }

        //获取顶层设备分组列表
        public void getGroupList()
        {
            // Without a default session no request can go out, so the existing tree is left
            // untouched.
            if (m_globalParam == null || m_globalParam.garnemexSession == null
             || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            // Both collections are cleared before the request, so stale groups are gone even
            // before a reply; onGetGroupList clears them again when the items arrive.
            m_groupList.Clear();
            m_NoShowGroupDev.Clear();

            BVSDKAdapter.ManagedLayer_RemotePuGroupGetList(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session);
        }

        //设备分组列表的响应
        public void onGetGroupList(GARNEMEX_PUCFG_GroupItem[] list)
        {
            // The reply replaces the whole tree, so earlier groups and parked no-show PUs are
            // dropped.
            m_groupList.Clear();
            m_NoShowGroupDev.Clear();

            // childList and childIndex run in parallel: a group whose parent has not appeared yet
            // is parked in childList, and childIndex keeps its position in list so its parent id
            // can be read again later.
            ArrayList childList = new ArrayList();
            ArrayList childIndex = new ArrayList();
            for (int i = 0; i < list.Length; ++i)
            {
                // Both lookups search only groups already attached under m_groupList. getGroup
                // cannot see parked groups, so an item whose parent is parked is parked as well.
                Group group       = getGroup(list[i].szID);
                Group parentGroup = getGroup(list[i].szParentID);
                if (null == group)
                {
                    group = new Group(list[i].szID);
                    //添加到设备分组中
                    if (null == parentGroup)
                    {
                        //加入到同级中
                        if (list[i].szParentID.Length == 0)
                        {
                            // An empty parent id marks a top-level group.
                            m_groupList.Add(group);
                        }
                        else
                        {
                            //添加到子分组列表中，等到找到父分组后再移到该父分组下
                            childList.Add(group);
                            childIndex.Add(i);
                        }
                    }
                    else
                    {
                        parentGroup.childGroupList.Add(group);
                        group.parent = parentGroup;
                    }
                }
                else if (group.parent != parentGroup)
                {
                    // Reached when an id repeats with a different parent: the group is detached
                    // from its old parent's children and then attached under the new parent if one
                    // was found.
                    if (group.parent != null)
                    {
                        group.parent.childGroupList.Remove(group);
                    }

                    if (parentGroup != null)
                    {
                        parentGroup.childGroupList.Add(group);
                    }
                    group.parent = parentGroup;
                }

                // The name is set for every item, so a repeated id takes the name from its last
                // occurrence.
                group.name = list[i].szName;
            }

            bool foundFlag = false;
            // Runs passes until every parked group is attached or a pass attaches nothing; groups
            // whose parent never appears stay out of the tree. Example: the items C (parent B), B
            // (parent A), A (root) park C and B and add A; the backward pass attaches B under A,
            // then C under the now-visible B, all in one pass.
            do 
            {
                foundFlag = false;
                // Iterating backwards keeps RemoveAt from shifting entries that have not been
                // visited yet.
                for (int i = childIndex.Count - 1; i >= 0; --i)
                {
                    int index = (int)childIndex[i];
                    Group childGroup  = (Group)childList[i];
                    Group parentGroup = getGroup(list[index].szParentID);
                    if (null != parentGroup)
                    {
                        childGroup.parent = parentGroup;
                        parentGroup.childGroupList.Add(childGroup);
                        childList.RemoveAt(i);
                        childIndex.RemoveAt(i);
                        foundFlag = true;
                    }
                }
            } while (childIndex.Count > 0 && foundFlag);
        }

        public ArrayList GroupList {
            get{
                // Returns the live list, not a copy, so callers see later changes.
                return m_groupList;
            }
        }

        //通过id获取组对象
        public Group getGroup( string id )
        {
            // Searches each top-level tree depth first and returns the first match; each tree
            // starts with a fresh recursion budget.
            if (m_groupList != null)
            {
                for (int i = 0; i < m_groupList.Count; ++i)
                {

                    if (m_groupList[i] != null)
                    {
                        int iRecursiveTimes = 0;
                        Group groupInfo = GetGroupFromGroup((Group)m_groupList[i], id, ref iRecursiveTimes);
                        if (groupInfo != null)
                        {
                            return groupInfo;
                        }   
                    }
                }
            }
            return null;
        }

        //通过id获取组对象
        public Group GetGroupFromGroup(Group group, string groupId, ref int iRecursiveTimes)
        {
            //防止递归时间过长，会抛出堆栈溢出异常
            if(iRecursiveTimes > 10000)
                return null;
            // The counter is shared by reference across the whole search, so it counts visited
            // groups, not depth: after about 10001 visits in one top-level tree, the rest of that
            // tree is treated as not holding the id.
            iRecursiveTimes++;

            // A null group yields null. Otherwise ids are compared after ToLower, so "Ab" finds
            // "aB", and a null id on either side throws.
            if (group != null)
            {
                //找到该分组则返回
                if (group.id.ToLower().Equals(groupId.ToLower()))
                {
                    return group;
                }

                if (group.childGroupList != null)
                {
                    // Children are searched in order and the first hit is returned, so with
                    // duplicate ids the earliest group in preorder wins.
                    for (int i = 0; i < group.childGroupList.Count; ++i)
                    {
                        if (group.childGroupList[i] != null)
                        {
                            Group childGroup = GetGroupFromGroup((Group)group.childGroupList[i], groupId, ref iRecursiveTimes);
                            if (childGroup != null)
                            {
                                return childGroup;
                            }
                        }
                    }
                }
            }

            return null;
        }

        //获取所有分组的信息
        public void GetAllGroupInfo()
        {
            // Issues one info request for every group in every tree, parents before their
            // children.
            if (m_groupList != null)
            {
                for (int i = 0; i < m_groupList.Count; ++i)
                {
                    if (m_groupList[i] != null)
                    {
                        Group group = (Group)m_groupList[i];
                        getGroupInfo(group);
                    }
                }
            }
        }

        //获取分组信息
        private void getGroupInfo(Group group)
        {
            // A group's request is handed to the command sender before its children are visited,
            // so the requests go out in preorder.
            sendGetGroupInfoCmd(group);

            //递归获取子分组的信息
            if (group != null)
            {
                if (group.childGroupList != null)
                {
                    for (int i = 0; i < group.childGroupList.Count; ++i)
                    {
                        if (group.childGroupList[i] != null)
                        {
                            Group childGroup = (Group)group.childGroupList[i];
                            getGroupInfo(childGroup);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取分组信息命令
        /// </summary>
        /// <param name="group">待获取信息的分组</param>
        private void sendGetGroupInfoCmd(Group group)
        {
            NetworkCmdSend.NetCommand command = new NetworkCmdSend.NetCommand();
            // The group travels as commandData, and the SDK call itself lives in getGroupInfoFunc,
            // which the command carries as its sendFunction. Nothing is sent when no sender is
            // set.
            command.commandData = group;
            command.sendFunction = new NetworkCmdSend.NetCommand.SndCommandFunc(getGroupInfoFunc);
            command.commandType = 21;
            command.commandOper = -1;

            if (m_globalParam != null && m_globalParam.netCmdSender != null)
            {
                m_globalParam.netCmdSender.sendCmd(command);
            }
        }

        /// <summary>
        /// 实现获取分组信息指令
        /// 
        /// 根据分组ID获取分组信息
        /// </summary>
        /// <param name="obj">网络命令</param>
        /// <returns>发送结果</returns>
        public object getGroupInfoFunc(Object obj)
        {
            // Returns 10001 only when the SDK reports success. A null command, a null group, a
            // missing session or an SDK failure all return 10002. The group id is passed to the
            // SDK as UTF-8 bytes.
            if (obj != null)
            {
                NetworkCmdSend.NetCommand command = (NetworkCmdSend.NetCommand)obj;
                if (command.commandData != null)
                {
                    Group groupInfo = (Group)command.commandData;

                    if (m_globalParam != null && m_globalParam.garnemexSession != null
                     && m_globalParam.garnemexSession.DefaultSession != null)
                    {
                        if (BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_RemotePuGroupGetInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, System.Text.Encoding.UTF8.GetBytes(groupInfo.id))))
                        {
                            return 10001;
                        }
                    }
                }
            }

            return 10002;
        }

        //分组信息的通知
        public void onGetGroupInfo(GARNEMEX_PUCFG_GroupInfo info,
                                    GARNEMEX_PUCFG_GroupPU[] puList)
        {
            // Both lookups use the current tree. An unknown group is created under its parent, or
            // at top level when the parent is not found.
            Group infoGroup = getGroup(info.szID);
            Group parentGroup = getGroup(info.szParentID);
            if (null == infoGroup)
            {
                infoGroup = new Group(info.szID);
                if (null == parentGroup)
                {
                    m_groupList.Add(infoGroup);
                }
                else
                {
                    parentGroup.childGroupList.Add(infoGroup);
                }
            }
            else if (infoGroup.parent != parentGroup)
            {
                // Reached when the group exists under another parent: it leaves its old place (the
                // parent's children or the top-level list) and joins the new one.
                if (infoGroup.parent != null)
                {
                    infoGroup.parent.childGroupList.Remove(infoGroup);
                }
                else
                {
                    m_groupList.Remove(infoGroup);
                }
                if (parentGroup != null)
                {
                    parentGroup.childGroupList.Add(infoGroup);
                }
                else
                {
                    m_groupList.Add(infoGroup);
                }
            }

            // The parent is set after placement, so the comparison above still saw the old parent.
            infoGroup.parent = parentGroup;
            infoGroup.name         = info.szName;
            infoGroup.description  = info.szDescription;

            // The PU list is rebuilt from scratch from this message.
            infoGroup.puList.Clear();
            foreach (GARNEMEX_PUCFG_GroupPU pu in puList)
            {
                // Each id is checked against the default session. An unknown id seen for the first
                // time is recorded with this group in m_NoShowGroupDev and left out. An unknown id
                // already recorded there falls through and is added, so a second report of the
                // same id lands in puList.
                CuSession.Pu existPu = null;
                if (m_globalParam != null && m_globalParam.garnemexSession != null)
                {
                    existPu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, pu.szPUID);
                }

                //过滤组中不存在的设备列表
                if (null == existPu && !m_NoShowGroupDev.ContainsKey(pu.szPUID))
                {
                    m_NoShowGroupDev.Add(pu.szPUID, infoGroup);
                    continue;

                }
                //添加到设备分组中
                infoGroup.puList.Add(pu.szPUID);
            }
        }

        //确定是否添加到NoshowList中列出的设备
        public Group IsExitNoshowList( string puid )
        {
            // Returns the group recorded when the PU was first reported unknown, or null if there
            // is none.
            if (this.m_NoShowGroupDev.ContainsKey(puid))
            {
                return this.m_NoShowGroupDev[puid];
            }
            return null;
        }

        //已经发现puid，可以去除集合中的该项
        public void RemoveNoshowDev(string puid)
        {
            // Removing an id that is not present does nothing.
            this.m_NoShowGroupDev.Remove(puid);
        }

        public void AddPuToGroupPuList( string groupId, string puId )
        {
            // No duplicate check is made, so the id is appended even when it is already listed; an
            // unknown group id is ignored.
            Group group = getGroup(groupId);
            if (group != null && group.puList != null)
            {
                group.puList.Add(puId);
            }
        }

        //增加设备分组，消息异步返回
        public void addGroup(string id, string name, string parent, string descript, ArrayList puList)
        {
            if (m_globalParam == null || m_globalParam.garnemexSession == null
             || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            // A duplicate id is rejected with an error box before any memory is allocated. This
            // method does not add the group to the local tree.
            if (getGroup(id) != null)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "设备分组已存在"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            
            GARNEMEX_PUCFG_GroupInfo groupInfo = new GARNEMEX_PUCFG_GroupInfo();
            groupInfo.szID              = id;
            groupInfo.szName            = name;
            groupInfo.szParentID        = parent;
            groupInfo.szDescription     = descript;
            groupInfo.iPUCount          = puList.Count;
            // An unmanaged array of GroupPU structs, one per PU id, laid end to end: with 3 ids
            // and a struct size of S bytes the block is 3·S, and each struct is written S bytes
            // after the one before. puList must hold strings.
            groupInfo.pPU = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_PUCFG_GroupPU)) * groupInfo.iPUCount);

            IntPtr p = groupInfo.pPU;
            foreach (string pu in puList)
            {
                GARNEMEX_PUCFG_GroupPU puInfo = new GARNEMEX_PUCFG_GroupPU();
                puInfo.szPUID = pu;
                Marshal.StructureToPtr(puInfo, p, false);
                p += Marshal.SizeOf(typeof(GARNEMEX_PUCFG_GroupPU));
            }
            // The GroupInfo struct, which holds the pointer to that array, is copied into a second
            // unmanaged block, and that block's address is what the SDK receives.
            IntPtr pZoneInfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_PUCFG_GroupInfo)));
            Marshal.StructureToPtr(groupInfo, pZoneInfo, false);


            // Both blocks are released only on this failure path, after the error box.
            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_RemotePuGroupAdd(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, pZoneInfo)))
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "创建设备分组失败"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                Marshal.FreeHGlobal(groupInfo.pPU);
                Marshal.FreeHGlobal(pZoneInfo);
            }           
        }

        //修改设备分组，消息异步返回
        public void modGroup(Group group, string name, string descript)
        {
            if (m_globalParam == null || m_globalParam.garnemexSession == null
             || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            // Builds the same two-block layout as addGroup from the group's current fields; the
            // parent id stays unset for a top-level group.
            GARNEMEX_PUCFG_GroupInfo groupInfo = new GARNEMEX_PUCFG_GroupInfo();
            groupInfo.szID = group.id;
            groupInfo.szName = name;
            if (group.parent != null)
            {
                groupInfo.szParentID = group.parent.id;
            }
            groupInfo.szDescription = descript;
            groupInfo.iPUCount = group.puList.Count;
            groupInfo.pPU = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_PUCFG_GroupPU)) * groupInfo.iPUCount);

            IntPtr p = groupInfo.pPU;
            foreach (string puId in group.puList)
            {
                // Each stored id is resolved through the default session and the session's own
                // pu.id is written, so ids unknown to the session get no struct.
                CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puId);
                if (pu != null)
                {
                    GARNEMEX_PUCFG_GroupPU puInfo = new GARNEMEX_PUCFG_GroupPU();
                    puInfo.szPUID = pu.id;
                    Marshal.StructureToPtr(puInfo, p, false);
                    p += Marshal.SizeOf(typeof(GARNEMEX_PUCFG_GroupPU));
                }
            }
            IntPtr pZoneInfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_PUCFG_GroupInfo)));
            Marshal.StructureToPtr(groupInfo, pZoneInfo, false);

            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_RemotePuGroupMod(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, pZoneInfo)))
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "修改设备分组失败"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                Marshal.FreeHGlobal(groupInfo.pPU);
                Marshal.FreeHGlobal(pZoneInfo);
            }
        }

        //删除设备分组，消息异步返回
        public void delGroup(string id)
        {
            if (m_globalParam == null || m_globalParam.garnemexSession == null
             || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            // An unknown id shows an error box and sends nothing.
            Group group = getGroup(id);
            if (null == group)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "设备分组不存在"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            delGroup(group);
        }
        private void delGroup(Group group)
        {            
            if (m_globalParam == null || m_globalParam.garnemexSession == null
             || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            //删除该分组
            GARNEMEX_PUCFG_GroupItem groupInfo = new GARNEMEX_PUCFG_GroupItem();
            // Only the id is filled in; the struct is marshalled into an unmanaged block for the
            // SDK delete call. The local tree is changed in onDelGroup, not here.
            groupInfo.szID = group.id;
            IntPtr pZoneInfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_PUCFG_GroupItem)));
            Marshal.StructureToPtr(groupInfo, pZoneInfo, true);
            
            BVSDKAdapter.ManagedLayer_RemotePuGroupDel(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, pZoneInfo);
        }

        //设备分组增加的推送
        public void onAddGroup(string id)
        {
            // The add result is handled like a modification, so it does nothing unless the group
            // is already in the local tree.
            onModGroup(id);
        }

        //转移分组中的设备
        private void moveDeviceInGroup(string puId, Group group, ref ArrayList modGroupList)
        {
            // Walks the whole subtree and removes the first matching id (ignoring case) from each
            // group that holds it, recording each changed group once in modGroupList.
            if (group != null && modGroupList != null)
            {
                if (group.puList != null)
                {
                    for (int i = 0; i < group.puList.Count; ++i)
                    {
                        string pu = (string)group.puList[i];
                        if (pu.Equals(puId, StringComparison.CurrentCultureIgnoreCase))
                        {
                            group.puList.Remove(pu);
                            if (!modGroupList.Contains(group))
                            {
                                modGroupList.Add(group);
                            }

                            break;
                        }
                    }
                }

                if (group.childGroupList != null)
                {
                    for (int i = 0; i < group.childGroupList.Count; ++i)
                    {
                        moveDeviceInGroup(puId, (Group)group.childGroupList[i], ref modGroupList);
                    }
                }
            }
        }

        //设备分组修改的信息推送，也用于添加的响应
        public void onModGroup(string id)
        {
            // Groups unknown locally are ignored.
            Group infoGroup = getGroup(id);
            if (null == infoGroup)
            {
                return;
            }

            //解决当设备跨组时，原组还留有该设备问题。修改某组的信息时，会返回所有该组的在线设备信息
            //因此当设备跨组时，需要将该设备在原组中移除，否则设备会被添加到以前的组中
            //遍历该组设备是否存在于其他组中，如果存在则去除掉
            ArrayList modGroupList = new ArrayList();
            // For each PU of the modified group and each top-level tree, climbs from infoGroup
            // towards the root. If the climb reaches null without meeting that top-level group,
            // the tree does not contain infoGroup and the PU is stripped from the tree. Example:
            // with top-level trees A and B and infoGroup under A, the climb meets A, so A is left
            // alone, including other groups under A. B never appears on the path, so the PU is
            // removed from every group under B.
            for(int i = 0; i < infoGroup.puList.Count; ++i)
            {
                string puId = (string)infoGroup.puList[i];
                for (int j = 0; j < m_groupList.Count; ++j)
                {
                    Group group = (Group)m_groupList[j];
                    Group parent = infoGroup;
                    while(group != parent)
                    {
                        parent = parent.parent;
                        if (null == parent)
                        {
                            moveDeviceInGroup(puId, group, ref modGroupList);
                            break;
                        }
                    }
                }
            }

            // When nothing was removed, nothing is sent.
            if (0 == modGroupList.Count)
            {
                return;
            }

            //更新组信息
            foreach (Group group in modGroupList)
            {
                // Each affected group is sent back to the server with its unchanged name and
                // description and its reduced PU list.
                modGroup(group, group.name, group.description);
            }
        }

        //设备分组删除的推送
        public void onDelGroup(string id)
        {
            // Removing a group detaches its whole subtree. No-show entries that point at it stay
            // in m_NoShowGroupDev.
            Group group = getGroup(id);
            if (group != null)
            {
                if (group.parent != null)
                {
                    if (group.parent.childGroupList != null)
                    {
                        group.parent.childGroupList.Remove(group);
                    }
                }
                else
                {
                    m_groupList.Remove(group);
                }
            }
        }

        //设备分组信息通知
        public void onNotifyGroupInfo(GARNEMEX_PUCFG_GroupInfo info, GARNEMEX_PUCFG_GroupPU[] puList)
        {
            // Notifications reuse the info path, so they create, move and refill groups the same
            // way.
            onGetGroupInfo(info, puList);
        }

        //session关闭时清理
        public void onSessionDisconnect()
        {
            m_groupList.Clear();
            m_NoShowGroupDev.Clear();
        }

        //通过pu获取分组信息
        public Group findGroupByPuId(string puId)
        {
            // Returns the first group, in preorder across the top-level trees, whose PU list holds
            // the id ignoring case; a PU listed in two groups is reported for the earlier one.
            if (m_groupList != null)
            {
                for (int i = 0; i < m_groupList.Count; ++i)
                {

                    if (m_groupList[i] != null)
                    {
                        int iRecursiveTimes = 0;
                        Group groupInfo = GetGroupFromGroupByPuId((Group)m_groupList[i], puId, ref iRecursiveTimes);
                        if (groupInfo != null)
                        {
                            return groupInfo;
                        }
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// 在分组及其子组中寻找设备所属组
        /// </summary>
        /// <param name="group">待查找的分组</param>
        /// <param name="puId">设备ID</param>
        /// <param name="iRecursiveTimes">递归次数</param>
        /// <returns>设备所属组，未找到则返回null</returns>
        public Group GetGroupFromGroupByPuId(Group group, string puId, ref int iRecursiveTimes)
        {
            //防止递归时间过长，会抛出堆栈溢出异常
            if (iRecursiveTimes > 10000)
                return null;
            // Shares the same budget rule as GetGroupFromGroup: after about 10001 visited groups
            // the search gives up and returns null.
            iRecursiveTimes++;

            if (group != null)
            {
                // A group's own PUs are checked before any child, so a PU listed in both a parent
                // and its child resolves to the parent.
                if (group.puList != null)
                {
                    for (int i = 0; i < group.puList.Count; ++i)
                    {
                        if (((string)group.puList[i]).Equals(puId, StringComparison.CurrentCultureIgnoreCase))
                        {
                            return group;
                        }
                    }
                }

                //判断子组中是否有
                if (group.childGroupList != null)
                {
                    for (int i = 0; i < group.childGroupList.Count; ++i)
                    {
                        if (group.childGroupList[i] != null)
                        {
                            Group childGroup = GetGroupFromGroupByPuId((Group)group.childGroupList[i], puId, ref iRecursiveTimes);
                            if (childGroup != null)
                            {
                                return childGroup;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 根据分组名字查找对应的组
        /// </summary>
        /// <param name="groupName">组名字</param>
        /// <returns>找到的组队列</returns>
        public List<Group> findGroupByGroupName(string groupName)
        {
            // Collects every group whose name matches exactly, with case, in preorder, and returns
            // an empty list when none matches. A group with a null name throws.
            List<Group> groupList = new List<Group>();
            if (m_groupList != null)
            {
                for (int i = 0; i < m_groupList.Count; ++i)
                {
                    if (m_groupList[i] != null)
                    {
                        Group groupInfo = (Group)m_groupList[i];
                        if (groupInfo.name.Equals(groupName))
                        {
                            groupList.Add(groupInfo);
                        }
                        getGroupByGroupName(groupInfo, groupName, ref groupList);
                    }
                }
            }

            return groupList;
        }

        //遍历组包含的子组
        private void getGroupByGroupName(Group group, string groupName, ref List<Group> groupList)
        {
            if (group != null && groupList != null && group.childGroupList != null)
            {
                for (int i = 0; i < group.childGroupList.Count; ++i)
                {
                    if (group.childGroupList[i] != null)
                    {
                        Group childGroup = (Group)group.childGroupList[i];
                        if (childGroup.name.Equals(groupName))
                        {
                            groupList.Add(childGroup);
                        }
                        // Recurses into every child whether or not it matched, so nested groups
                        // with the same name are all returned.
                        getGroupByGroupName(childGroup, groupName, ref groupList);
                    }
                }
            }
        }

        /// <summary>
        /// 判断组及其子组是否为空
        /// </summary>
        /// <param name="group">待判断组</param>
        /// <returns>空则返回true，否则false</returns>
        public bool IsEmptyGroup(Group group)
        {
            // A group is non-empty as soon as one PU id in it or in any descendant resolves to a
            // device in the default session. Ids unknown to the session do not count, so a group
            // holding only such ids is empty. A null group also counts as empty.
            if (null != group)
            {
                if (null != group.puList)
                {
                    for (int i = 0; i < group.puList.Count; ++i)
                    {
                        if (null != group.puList[i])
                        {
                            string puId = (string)group.puList[i];
                            CuSession.Pu pu = null;
                            if (m_globalParam != null && m_globalParam.garnemexSession != null)
                            {
                                pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puId);
                            }
                            if (pu != null)
                            {
                                return false;
                            }
                        }
                    }
                }

                if (null != group.childGroupList)
                {
                    for (int i = 0; i < group.childGroupList.Count; ++i)
                    {
                        if (null != group.childGroupList[i])
                        {
                            Group childGroup = (Group)group.childGroupList[i];
                            bool flag = IsEmptyGroup(childGroup);
                            if (!flag)
                            {
                                return flag;
                            }
                        }
                    }
                }
            }
            return true;
        }


        //找到组的最顶层的父组
        public Group GetTopLevelGroup(Group group)
        {
            // Follows parent links recursively up to the root: for C under B under A it returns A.
            // Only a null input returns null.
            if (null != group)
            {
                if (null == group.parent)
                {
                    return group;
                }
                Group topLevelGroup = GetTopLevelGroup(group.parent);
                if (null != topLevelGroup)
                {
                    return topLevelGroup;
                }
            }
            return null;
        }

        public void Dispose()
        {
            // Clears both collections as on disconnect and releases nothing else.
            this.onSessionDisconnect();
        }
    }
}
