/*
 * Keeps the device tree (treeViewVideo) in step with session data: session nodes at the top level,
 * PU nodes under them or under folder and remote-group nodes, and channel nodes under each PU. PU
 * lists pushed into onNotifyPuChannel are handled under m_thisLock; each PU either gets a new node
 * or has its text, icon and channels refreshed. When bOnlinePUAtTop is set and a PU changes state,
 * its node may be moved so that online PUs stay ahead of offline ones, using
 * BinarySearchFirstOfflinePu and FindPosAfterLastOnlinePu. A PU node's Tag (bool) and Online (int)
 * hold its last known state, and channel nodes carry their channel number in Tag and Name. The
 * rest sets icons by ImageIndex and handles the talk, transport and audio/video context-menu
 * items.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using BrariDex;
using ElleVo;
using static SelraRix.CuDialog;
using static SelraRix.CuSession;

namespace EvneTra
{
    public partial class VideoReviewControl : UserControl
    {

        /// <summary>
        /// Stops and disposes the sort timer and then clears the field, so a later null check sees
        /// no pending sort. A second call does nothing because of the null guard.
        /// </summary>
        private void ClearSortTimer()
        {
            if (m_treeViewSortTimer != null)
            {
                m_treeViewSortTimer.Stop();
                m_treeViewSortTimer.Dispose();
                m_treeViewSortTimer = null;
            }
        }

        private void ManualSortDeviceList()
        {
            // BeginUpdate and EndUpdate hold back repainting while Sort reorders every level, and
            // the scroll bar is repositioned afterwards because the order has changed.
            this.treeViewVideo.BeginUpdate();
            this.treeViewVideo.Sort();
            this.treeViewVideo.EndUpdate();
            RepositionScrollBar();
        }

        /// <summary>
        /// Moves a node to index 0 under the first top-level node.
        /// </summary>
        public void InsertFirstPos(TreeNode node)
        {
            if (node == null)
            {
                return;
            }
            TreeNode rootNode = this.treeViewVideo.Nodes[0];
            if (rootNode == null)
            {
                return;
            }
            // Sorted is turned off first; otherwise the TreeView would keep re-sorting and the
            // node would not stay at index 0.
            this.treeViewVideo.Sorted = false;
            // Removing before inserting keeps the node from appearing twice under the same parent.
            rootNode.Nodes.Remove(node);
            rootNode.Nodes.Insert(0, node);
        }

        public void refreshPuNode(SelraRix.CuSession.Session session, SelraRix.CuSession.Pu pu)
        {
            if (session == null || pu == null)
            {
                return;
            }
			// For an online PU, UADeviceName returns either "" or "(userName)". That suffix is
			// appended to pu.Name itself, so the caller's Pu object is changed, and the change
			// shows in the node text built below.
			if (pu.onlineStatus)
			{
				string devName = UADeviceName(pu.id, pu.Name);
				if (!devName.Equals(""))
				{
					pu.Name += devName;
				}
			}
            TreeNodeInType sessionNode = getSession(session.Name);
            if (sessionNode == null)
            {
                return;
            }
            // A PU that has no node yet goes through addPuNode, which applies the offline filter
            // and the folder or group placement.
            TreeNodeInType puNode = getPu(session.Name, pu.id);
            if (puNode == null)
            {
                addPuNode(sessionNode, pu);
                return;
            }
            // The number in brackets is the part after the first underscore. For example, id
            // "ab_1024_x" gives "1024". An id with no underscore is used whole.
            string[] id = pu.id.Split('_');
        	string puNum = String.Empty;
            if(id.Length<2){	puNum = pu.id;}
            else{	puNum = id[1];}
            //修改备注名,发生变化时,修改树上该节点的显示值
            string nodeText = string.Format("{0}[|]({1})", pu.Name, puNum);
            // The text is only assigned when it differs, so an unchanged node is not touched.
            if (puNode.Text != nodeText)
            {
                puNode.Text = nodeText;
            }
            // The icon is set first, then refreshPu adds or removes channel nodes and
            // refreshChannelsInPu updates their icons.
            setPuStatus(puNode, pu);
            refreshPu(puNode, pu);
        }

        private void addPuNode(TreeNodeInType sessionNode, SelraRix.CuSession.Pu pu)
        {
            if (pu == null)
            {
                return;
            }
            // When the list hides offline PUs, an offline PU gets no node at all.
            // onNotifyPuChannel adds it later once it reports online.
            if (loadPuListControl.IsNoDisplayOfflinePU && !pu.onlineStatus)
            {
                return;
            }
            TreeNodeInType puNode = new TreeNodeInType(TreeNodeInType.Type.Pu);
            // Name holds the PU id. getPu and getPuFormFolder find the node by comparing Name with
            // the id, ignoring case.
            puNode.Name = pu.id;
            //修改树上该节点的显示值,插入设备编码
			string[] id = pu.id.Split('_');
        	string puNum = String.Empty;
            if(id.Length<2){	puNum = pu.id;}
            else{	puNum = id[1];}
            puNode.Text = string.Format("{0}[|]({1})", pu.Name, puNum);

            puNode.ContextMenuStrip = contextMenuStripPuNode;
            // Tag keeps the online flag as a bool, and onNotifyPuChannel compares it with the new
            // state to detect a change. Online mirrors it as 1 or 0 for the position searches.
            puNode.Tag = pu.onlineStatus;
            puNode.Online = pu.onlineStatus ? 1 : 0;
            // Starts with icon 5, the same index setPuStatus uses for an offline PU with no speak
            // channel. addPu2ParentNode then calls setPuStatus, which corrects it.
            puNode.SelectedImageIndex = puNode.ImageIndex = 5;
            
            //添加备注显示
            puNode.ToolTipText = pu.id;
            
            //设置展开状态
            if (IsStorageExpandNode(pu.id))
            {
                // Restores expansion for ids recorded in m_storageExpandTreeNode, which the
                // BeforeExpand and BeforeCollapse handlers maintain.
                puNode.Expand();
            }
            // On the local-group tab, a PU that belongs to a folder goes under that folder node at
            // index 0. When the PU has no folder, or the folder node is missing, it goes under the
            // session, and the insert index is the folder count so online PUs land after that many
            // leading nodes.
            if (tabControlPuList.SelectedTab == LocalGroup)
            {
                PuGroup.PuFolder folder = m_globalParam.puGroup.getPuFolderOnPuId(pu.id);
                if (folder != null)
                {
                    TreeNodeInType folderNode = getPuFolderNode(folder.id);
                    if (folderNode != null)
                        addPu2ParentNode(folderNode, 0, puNode, pu);
                    else
                        addPu2ParentNode(sessionNode, m_globalParam.puGroup.PuFolderList.Count, puNode, pu);
                }
                else
                    addPu2ParentNode(sessionNode, m_globalParam.puGroup.PuFolderList.Count, puNode, pu);
            }
            else if (tabControlPuList.SelectedTab == RemotePuGroup)
            {
                // On the remote-group tab, a PU in no group goes under the session after
                // GroupList.Count leading nodes. When the group is known but its node is not
                // found, the PU is not added. On any other tab nothing is added.
                SelraRix.RemotePuGroup.Group group = m_globalParam.remotePuGroup.findGroupByPuId(pu.id);
                if (group == null)
                    addPu2ParentNode(sessionNode, m_globalParam.remotePuGroup.GroupList.Count, puNode, pu);
                else
                {
                    TreeNodeInType groupNode = getRemotePuGroupNode(sessionNode, group.id);
                    if (groupNode != null)
                        addPu2ParentNode(groupNode, 0, puNode, pu);
                }
            }
        }

        /// <summary>
        /// Fills the node's icon and channels before it enters the tree. With bOnlinePUAtTop set,
        /// an online PU is inserted at insertPos, for example index 3 when three folders lead the
        /// list. Every other PU is appended at the end, which keeps offline PUs last.
        /// </summary>
        private void addPu2ParentNode(TreeNodeInType parentNode, int insertPos, TreeNodeInType puNode, SelraRix.CuSession.Pu pu)
        {
            if (pu == null || parentNode == null || puNode == null)
            {
                return;
            }			
            setPuStatus(puNode, pu);
            refreshPu(puNode, pu);
			if(pu.onlineStatus && bOnlinePUAtTop){
				parentNode.Nodes.Insert(insertPos, puNode);
			}else{
	            parentNode.Nodes.Add(puNode);
	        }
        }

        /// <summary>
		/// 二分法查找树上第一个不在线的PU
		/// </summary>	  
		private int BinarySearchFirstOfflinePu(TreeNodeInType tnRoot, int iIndexBegin, int iIndexEnd){
			// Assumes that within [iIndexBegin, iIndexEnd] online nodes come before offline ones,
			// and returns the index of the first offline node. Example with indexes 0..4 = on, on,
			// off, off, off: middle 2 is offline so end=2, middle becomes 1; node 1 is online so
			// begin=1, middle stays 1 and the loop stops; of nodes 0, 1 and 2 the first offline
			// one is 2, which is returned.
			int begin = iIndexBegin;
			int end = iIndexEnd;
			int middle = (begin+end)>>1;
			// prevMiddle starts one below middle so the loop body runs at least once.
			int prevMiddle = middle-1;

			// An empty range (no children after removal) gives position 0.
			if(iIndexEnd < 0){	return 0;}
			if(tnRoot != null){
				// 交替二分法查找
				while(prevMiddle != middle)
				{
					// middle未溢出,有效
					if(tnRoot.Nodes.Count > middle && tnRoot.Nodes[middle] != null){
	                    // The range narrows toward the boundary, and the loop ends when middle
	                    // stops changing. At that point begin and end are at most one apart, so
	                    // the boundary lies within middle-1..middle+1.
	                    if((tnRoot.Nodes[middle] as TreeNodeInType).Online == 0){// 不在线,继续向左搜索
							end = middle;
	                    }else{// 在线,向右搜索
							begin = middle;
	                    }
					}
					
					// 用来判断middle是否为偶数的	prevMiddle:上次迭代的middle值
					prevMiddle = middle;
					// 计算中间的Index
					middle = (begin+end)>>1;				
				}// end while
				
				// 查找到本次迭代的范围
				// 当时无法二分法查找前，需要最后查找此3个结点
				if(middle-1 >= iIndexBegin && tnRoot.Nodes.Count > middle-1 && tnRoot.Nodes[middle-1] != null && (tnRoot.Nodes[middle-1] as TreeNodeInType).Online == 0){
					// The three neighbours are checked from left to right, so the lowest offline
					// index wins.
					return middle-1;
				}else if(tnRoot.Nodes.Count > middle && tnRoot.Nodes[middle] != null && (tnRoot.Nodes[middle] as TreeNodeInType).Online == 0){
                        return middle;
				}else if(middle+1 <= iIndexEnd && tnRoot.Nodes.Count > middle+1 && tnRoot.Nodes[middle+1] != null && (tnRoot.Nodes[middle+1] as TreeNodeInType).Online == 0){
						return middle+1;
				}
				
			}// end if tnRoot != null	
			// No offline node was found in the range, so the insert point is just past its end.
			// For example, range 0..2 all online gives 3.
			return iIndexEnd+1;	// 查找到最后
		}
		
		/// <summary>
		/// 根节点下查找最后一个在线的Pu，并返回其下一个结点在树中的位置
		/// </summary>
		private int FindPosAfterLastOnlinePu(TreeNodeInType tnRoot){
			// Returns how many children come before the first offline PU, which is where an
			// offline PU should be reinserted. It returns the child count if none is offline, and
			// 0 for other parent types.
			int posAfterLastOnlinePu = 0;
			TreeNodeInType puNode;
			
			if(TreeNodeInType.Type.PuFolder == tnRoot.type
			   	|| TreeNodeInType.Type.RemoteGroup == tnRoot.type){
				
				// Under a folder or remote group every child is a PU, so the walk counts online
				// PUs until the first offline one.
				puNode = tnRoot.Nodes[0] as TreeNodeInType;
				while(puNode!=null){
					if(puNode.Online == 0){
						return posAfterLastOnlinePu;
					}
					
					posAfterLastOnlinePu++;
					puNode = puNode.NextNode as TreeNodeInType;
				}	
			}else if(TreeNodeInType.Type.Session == tnRoot.type){
				
				posAfterLastOnlinePu = 0;
				// Under a session, folder and group nodes are counted too without being tested.
				// For example, children [folderA, folderB, onlinePu, offlinePu] give 3.
				puNode = tnRoot.Nodes[0] as TreeNodeInType;
				while(puNode!=null){

					if(TreeNodeInType.Type.Pu == puNode.type){
						if(puNode.Online == 0){
							return posAfterLastOnlinePu;
						}
						
						posAfterLastOnlinePu++;
						puNode = puNode.NextNode as TreeNodeInType;
					}else{
						posAfterLastOnlinePu++;
						puNode = puNode.NextNode as TreeNodeInType;
					}
				}
			}
			// Blocks the calling thread for at least a millisecond before returning. Inside
			// onNotifyPuChannel this happens while m_thisLock is held.
			System.Threading.Thread.Sleep(1);
			return posAfterLastOnlinePu;
		}
        
        /// <summary>
        /// Looks up the user of a PU in the UA list. Both ids are compared with their first three
        /// characters dropped, using culture-sensitive comparison; for example, id "abc12345" is
        /// compared as "12345". It returns "(" + szUserName + ")" when the ids match and the
        /// entry's device name equals name exactly, and "" otherwise, including for ids shorter
        /// than four characters.
        /// </summary>
        private string UADeviceName(string id, string name)
        {
            if (id.Length < 4)
            {
                return "";
            }
            string puId = id.Substring(3, id.Length - 3);
            for (int i = 0; i < m_globalParam.garnemexSession.UAList.Count; i++)
            {
                SelraRix.GARNEMEX_Search_UAInfo info = (SelraRix.GARNEMEX_Search_UAInfo)m_globalParam.garnemexSession.UAList[i];
                // Any entry without a device name is given one from name, cut before its last "(".
                // For example, "Cam1(North)" gives "Cam1". This happens for every such entry
                // visited, not only the matching one.
                if (info.szDevName == "")
                {
                    // 没有设备名称则用用户名称
                    if (name.Contains("("))
                    {
                        info.szDevName = name.Substring(0, name.LastIndexOf("("));
                    }
                    else
                    {
                        info.szDevName = name;
                    }
                }
                if (info.szDevID.Length >= 4)
                {
                    string UAId = info.szDevID.Substring(3, info.szDevID.Length - 3);
                    if (String.Equals(puId, UAId, StringComparison.CurrentCulture))
                    {
                        if (info.szDevName == name) return "(" + info.szUserName + ")";
                    }
                }
            }
            return "";
        }
		
        public void onNotifyPuChannel(ArrayList puList)
        {
            // The whole batch runs under m_thisLock, so tree moves and status updates from one
            // notification are not interleaved with another locked section.
            lock (m_thisLock)
            {
                for (int i = 0; i < puList.Count; i++)
                {
                	SelraRix.CuSession.Pu pu = (SelraRix.CuSession.Pu)puList[i];
    				if (pu.onlineStatus)
    				{
    					string devName = UADeviceName(pu.id, pu.Name);
    					if (!devName.Equals(""))
    					{
    						pu.Name += devName;
    					}
    				}
                    // Only the default session is searched, so a PU from another session is
                    // treated as having no node and is added under the default session.
                    TreeNodeInType puNode = getPu(m_globalParam.garnemexSession.DefaultSessionName, pu.id);
                    
                   	if (puNode != null)
                   	{
                        // 停止此PU的下线闪烁效果
                        if (puNode.bFlicker == true)
                        {
                            // A PU that reports in again stops the blinking that m_treeNodeBlink
                            // started for it.
                            m_treeNodeBlink.StopNodeBlink(puNode.Name);
                        }
                        
                        // 设置在线设备置顶,且在线状态改变
                        if (bOnlinePUAtTop && (bool)puNode.Tag != pu.onlineStatus)
                        {
	                            // The parent and both neighbours are captured before any removal.
	                            // The decision below uses them to tell whether the node already
	                            // sits at the online/offline boundary.
	                            TreeNodeInType folderNode = puNode.Parent as TreeNodeInType;
	                            TreeNodeInType prevNode = puNode.PrevNode as TreeNodeInType;
	                            TreeNodeInType nextNode = puNode.NextNode as TreeNodeInType;

	                            // 是否执行删除节点操作
	                            bool bDeleted = true;

	                            // 查看此节点在过滤模式下需要删除(不执行Remove时,BinarySearchFirstOfflinePu才能正常执行)
	                            if (true == loadPuListControl.IsNoDisplayOfflinePU)
	                            {// 过滤离线设备
	                                if (pu.onlineStatus == false)
	                                {// 现在为离线了,则删除这个节点
	                                    // 移除节点
	                                    folderNode.Nodes.Remove(puNode);
	                                    // Under the offline filter, a PU going offline is dropped
	                                    // from the tree. continue skips its text, status and
	                                    // channel refresh as well.
	                                    continue;
	                                }
	                            }// end if == true
	                            // 不需要执行Remove操作
	                            if (false == pu.onlineStatus)
	                            {// 离线,折叠子节点
	                                // A PU going offline has its channel list folded away.
	                                puNode.Collapse();
	                            }
	                            
	                            // 如果没有前节点或前节点为文件夹节点或连接组节点
	                            if (null == prevNode || TreeNodeInType.Type.PuFolder == prevNode.type
	                                    || TreeNodeInType.Type.RemoteGroup == prevNode.type)
	                            {
	                                if (true == pu.onlineStatus)
	                                {// 设备在线,则不删除当前结点
	                                    bDeleted = false;
	                                }
	                            }
	                            else// 前节点的在线状态与现在状态相同,则不删除这个节点
	                                if ((bool)prevNode.Tag == pu.onlineStatus)
	                                {
	                                    bDeleted = false;
	                                }

	                            // 如果没有后节点,且在线状态为真,则需要执行Remove操作
	                            // 这里不用检查后节点是否为文件夹因为文件夹节点不会移动，后节点必不为文件夹(Check OK)
	                            if (null == nextNode)
	                            {
	                                if (false == pu.onlineStatus)
	                                {
	                                    bDeleted = false;
	                                }
	                            }// 不为空,且在线状态与现在设备状态相同,不需要执行Remove操作
	                            else if (null != nextNode.Tag
	                                     && (bool)nextNode.Tag == pu.onlineStatus
	                                     && false == pu.onlineStatus)
	                            {
	                                bDeleted = false;
	                            }

	                            if (true == bDeleted)// 执行Remove操作
	                            {
	                                // Removal comes before the searches below, so they see the
	                                // sibling list without this node.
	                                folderNode.Nodes.Remove(puNode);
	                            }// end 执行Remove操作

                            	string[] id = pu.id.Split('_');
                            	string puNum = String.Empty;
                                if(id.Length<2){	puNum = pu.id;}
                                else{	puNum = id[1];}
	                            // 最后需要修改为现在的节点值
                                // 设置显示名，插入设备编码
	                            string nodeText = string.Format("{0}[|]({1})", pu.Name, puNum);
	                            if (puNode.Text != nodeText)
	                            {
	                                puNode.Text = nodeText;
	                            }	                            
	                            // 将缓存结点设为现在的状态值
	                            puNode.Tag = pu.onlineStatus;
	                            puNode.Online = pu.onlineStatus ? 1 : 0;
	                            
	                            // 只有删除了一个节点后才需要插入
	                            if (true == bDeleted)
	                            {
	                                // A PU going online is inserted at the first offline sibling.
	                                // Under a folder or group the whole child range is searched.
	                                // Under a session the search starts after the leading folder
	                                // nodes (local tab) or group nodes (remote tab).
	                                if (true == pu.onlineStatus)
	                                {
	                                    // 上一级节点为PuFolder或连接组
	                                    if (TreeNodeInType.Type.PuFolder == folderNode.type
	                                            || TreeNodeInType.Type.RemoteGroup == folderNode.type)
	                                    {
	                                        // Sorted is turned off before each manual insert so
	                                        // the TreeView does not reorder the node away from the
	                                        // chosen index.
	                                        this.treeViewVideo.Sorted = false;
	                                        folderNode.Nodes.
	                                            Insert(BinarySearchFirstOfflinePu(folderNode, 0, folderNode.Nodes.Count - 1), puNode);
	                                    }
	                                    else if (tabControlPuList.SelectedTab == LocalGroup)
	                                    {
	                                        this.treeViewVideo.Sorted = false;
	                                        folderNode.Nodes.
	                                            Insert(BinarySearchFirstOfflinePu(folderNode, m_globalParam.puGroup.PuFolderList.Count, folderNode.Nodes.Count - 1), puNode);
	                                    }
	                                    else
	                                    {
	                                        this.treeViewVideo.Sorted = false;
	                                        folderNode.Nodes.
	                                            Insert(BinarySearchFirstOfflinePu(folderNode, m_globalParam.remotePuGroup.GroupList.Count, folderNode.Nodes.Count - 1), puNode);
	                                    }
	                                }
	                                else// 离线时
	                                {
	                                    // A PU going offline is inserted right after the last
	                                    // online PU, at the head of the offline block.
	                                    this.treeViewVideo.Sorted = false;
	                                    folderNode.Nodes.
	                                        Insert(FindPosAfterLastOnlinePu(folderNode), puNode);
	                                }// end 查找位置指针
	                            }// end bDeleted == true
                        }// end 类型改变
                        else
                        {
                            	// When the state is unchanged, or online PUs are not kept on top,
                            	// the node stays where it is and only its text is refreshed.
                            	string[] id = pu.id.Split('_');
                            	string puNum = String.Empty;
                                if(id.Length<2){	puNum = pu.id;}
                                else{	puNum = id[1];}
	                            //修改备注名,发生变化时,修改树上该节点的显示值
	                            string nodeText = string.Format("{0}[|]({1})", pu.Name, puNum);
	                            if (puNode.Text != nodeText)
	                            {
	                                puNode.Text = nodeText;
	                            }	                            
                        }
	                        
						// 设置通道、Pu状态信息
                        setPuStatus(puNode, pu);
                        // The icon and channel refresh applies to every existing node, whether or
                        // not it moved.
                        refreshPu(puNode, pu);
                    }
                    else
                    {
                        // An unknown PU is added under the default session and then passed to
                        // moveDevToGroup with the same session name and id.
                        TreeNodeInType sessionNode = getSession(m_globalParam.garnemexSession.DefaultSessionName);
                        addPuNode(sessionNode, pu);
                        moveDevToGroup(m_globalParam.garnemexSession.DefaultSessionName, sessionNode, pu.id);
                    }
                }// end for
				
                // StartTreeNodeSort runs once per batch, after all PUs are handled.
                StartTreeNodeSort();
                if (propagandaInstance != null && propagandaInstance.Visible)
                {
                    // The propaganda view is told about the change only while it is shown.
                    propagandaInstance.onPuOnlineStatusChanged(m_globalParam.garnemexDialog.SpeakDialog);
                }
            }// end lock
        }

        /// <summary>
        /// Brings the channel nodes under a PU in line with puInfo in two passes, then refreshes
        /// their icons through refreshChannelsInPu.
        /// </summary>
        private void refreshPu(TreeNodeInType puNode, SelraRix.CuSession.Pu puInfo)
        {
            bool bAddChannel = false;
            int cnlCnt = puNode.Nodes.Count;
            int cnlIndex;
            TreeNodeInType channel = null;
            // First pass, from last to first so RemoveAt does not shift the indexes still to be
            // visited: a node whose channel number (Tag) is not in deviceInfo is removed.
            for (cnlIndex = cnlCnt - 1; cnlIndex >= 0; cnlIndex--)
            {
                channel = (TreeNodeInType)puNode.Nodes[cnlIndex];
                int infoIndex = 0;
                for (infoIndex = 0; infoIndex < puInfo.channel.deviceInfo.Count; infoIndex++)
                {
                    SelraRix.CuSession.Channel chInfo = (SelraRix.CuSession.Channel)puInfo.channel.deviceInfo[infoIndex];
                    if ((int)channel.Tag == chInfo.channelNo)
                    {
                        break;
                    }
                }
                if (infoIndex >= puInfo.channel.DeviceCount)// pu下的通道没有在通道信息中
                {
                    puNode.Nodes.RemoveAt(cnlIndex);
                }
            }

            // Second pass: only audio/video channels get a node. An existing node with the same
            // number is reused; otherwise a new one starts with the CNL_OFF_AV icon.
            for (int infoIndex = 0; infoIndex < puInfo.channel.deviceInfo.Count; infoIndex++)
            {
                SelraRix.CuSession.Channel chInfo = (SelraRix.CuSession.Channel)puInfo.channel.deviceInfo[infoIndex];
                if (chInfo.isSoundVideoChannel)// 为音视频通道
                {
                    cnlCnt = puNode.Nodes.Count;
                    bAddChannel = true;
                    for (cnlIndex = cnlCnt - 1; cnlIndex >= 0; cnlIndex--)
                    {
                        channel = (TreeNodeInType)puNode.Nodes[cnlIndex];
                        if ((int)channel.Tag == chInfo.channelNo)
                        {
                            bAddChannel = false;// pu下已经有对应的通道
                            break;
                        }
                    }
                    if (bAddChannel)
                    {
                        channel = new TreeNodeInType(TreeNodeInType.Type.Channel);
                        channel.SelectedImageIndex = channel.ImageIndex = CNL_OFF_AV;
                        if (channel == null)
                        {
                            return;
                        }
                    }

                    // Name, Tag and ChannelNo all hold the channel number. getChannel matches on
                    // Name, and the passes here match on Tag.
                    channel.Name = chInfo.channelNo.ToString();
                    channel.Tag= chInfo.channelNo;
                    channel.ChannelNo = chInfo.channelNo;
                    if (channel.Text == null || !channel.Text.Equals(chInfo.channelName))
                    {
                        channel.Text = chInfo.channelName;
                    }
                    channel.ContextMenuStrip = contextMenuStripChannel;
                    if (bAddChannel)
                    {
                        // A new node is inserted before the first existing node whose number is
                        // equal or higher, which keeps channels in ascending order. For example,
                        // existing [1, 2, 5] with new 3 gives index 2.
                        for (cnlIndex = 0; cnlIndex < cnlCnt; cnlIndex++)
                        {
                            if ((int)((TreeNodeInType)puNode.Nodes[cnlIndex]).Tag >= chInfo.channelNo)
                            {
                                break;
                            }
                        }
                        puNode.Nodes.Insert(cnlIndex, channel);
                    }
                }// end 音视频
            }// end for all channel
            // Status icons are set only in refreshChannelsInPu, after the node set is final.
            refreshChannelsInPu(puNode, puInfo);            
        }

        /// <summary>
        /// Tells whether a PU id was recorded as expanded, ignoring case. The expand and collapse
        /// handlers add and remove entries using ordinary string equality.
        /// </summary>
        private bool IsStorageExpandNode(string puId)
        {
            for (int i = 0; i < m_storageExpandTreeNode.Count; i++)
            {
                if (String.Equals(puId, (string)m_storageExpandTreeNode[i], StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
		
        private void treeViewVideo_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // Collapsing a PU forgets its expanded state, so a rebuilt node is not expanded again.
            if (((TreeNodeInType)e.Node).type == TreeNodeInType.Type.Pu)
            {
                m_storageExpandTreeNode.Remove(e.Node.Name);
            }
        }

        private void treeViewVideo_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Without a default session nothing happens, and the expansion is not recorded either.
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            TreeNodeInType node = e.Node as TreeNodeInType;
            if (node.type == TreeNodeInType.Type.Pu)
            {
                // The id is recorded before the data checks, so the node is remembered as expanded
                // even when no PU data is found.
                if (!m_storageExpandTreeNode.Contains(e.Node.Name))
                {
                    m_storageExpandTreeNode.Add(e.Node.Name);
                }
                if (node.SessionNode == null || node.PuNode == null)
                {
                    return;
                }
                SelraRix.CuSession.Pu puInfo = m_globalParam.garnemexSession.getPu(node.SessionNode.Name, node.PuNode.Name);
                if (puInfo == null)
                {
                    return;
                }
                // Channel names, icons and play colouring are refreshed from current session data
                // just before the node opens.
                refreshChannelsInPu(node, puInfo);                
            }
            else if ((node.type == TreeNodeInType.Type.PuFolder) || (node.type == TreeNodeInType.Type.RemoteGroup))
            {
                // Expanding a folder or group refreshes the icon of each child PU. The first child
                // that lacks session or PU data ends the loop, so later children are left as they
                // were.
                for (int i = 0; i < node.Nodes.Count; i++)
                {
                    TreeNodeInType curNode = node.Nodes[i] as TreeNodeInType;
                    if (curNode.SessionNode == null || curNode.PuNode == null)
                    {
                        return;
                    }
                    SelraRix.CuSession.Pu puInfo = m_globalParam.garnemexSession.getPu(curNode.SessionNode.Name, curNode.PuNode.Name);
                    if (puInfo == null)
                    {
                        return;
                    }
                    setPuStatus(curNode, puInfo);
                }
            }
        }

        /// <summary>
        /// Walks channel nodes from last to first so RemoveAt is safe. A node whose number is still
        /// in pu.channel.deviceInfo gets its name, status icon and, when a default dialog for the
        /// channel has a playDialog, ACTIVE_COLOR. A node whose number is not there is removed.
        /// </summary>
        private void refreshChannelsInPu(TreeNodeInType puNode, SelraRix.CuSession.Pu pu)
        {
            int i = 0;
            for (int cnlIndex = puNode.Nodes.Count - 1; cnlIndex >= 0; cnlIndex--)
            {
                TreeNodeInType channel = (TreeNodeInType)puNode.Nodes[cnlIndex];
                SelraRix.CuSession.Channel chInfo = null;
                for (i = 0; i < pu.channel.deviceInfo.Count; i++)
                {
                    chInfo = (SelraRix.CuSession.Channel)pu.channel.deviceInfo[i];
                    if ((int)channel.Tag == chInfo.channelNo)
                    {
                        break;
                    }
                }
                // i equals the list count only when no entry matched, so chInfo is used only after
                // a match.
                if (i < pu.channel.deviceInfo.Count)
                {
                    if (!channel.Text.Equals(chInfo.channelName))
                    {
                        channel.Text = chInfo.channelName;
                    }
                    setChannelStatus(channel, chInfo.onlineStatus, chInfo.audio, chInfo.video);
                    Dialog cnlDlg = m_globalParam.garnemexDialog.getDialog(chInfo, EDlgOpenType.DEFAULT);
                    if (cnlDlg != null)
                    {
                        if (cnlDlg.playDialog != null)
                        {
                            changeNodeColor(channel, ACTIVE_COLOR);
                        }
                    }
                }
                else
                {
                    puNode.Nodes.RemoveAt(cnlIndex);
                }
            }
        }

        /// <summary>
        /// Depth-first search through nested PuFolder nodes for a PU whose Name equals puId,
        /// ignoring case. Nodes of other types are skipped, and the first match is returned.
        /// </summary>
        private TreeNodeInType getPuFormFolder(TreeNodeInType parentNode, string puId)
        {
            TreeNodeInType nodeTemp = null;
            for (int i = 0; i < parentNode.Nodes.Count; i++)
            {
                TreeNodeInType curNode = (TreeNodeInType)parentNode.Nodes[i];
                if (curNode.type == TreeNodeInType.Type.Pu)
                {
                    if (curNode.Name.Equals(puId, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return curNode;
                    }
                }
                else if (curNode.type == TreeNodeInType.Type.PuFolder)
                {
                    nodeTemp = getPuFormFolder(curNode, puId);
                }
                if (nodeTemp != null)
                {
                    return nodeTemp;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches the session's direct PU children, then into folders recursively and into remote
        /// groups via findPuNodeInRemoteGroupNode. The first match in child order wins, and null is
        /// returned when the session or PU is not found.
        /// </summary>
        private TreeNodeInType getPu(string sessionName, string puId)
        {
            TreeNodeInType session = getSession(sessionName);
            if (session == null)
            {
                return null;
            }
            for (int i = 0; i < session.Nodes.Count; i++)
            {
                TreeNodeInType curNode = (TreeNodeInType)session.Nodes[i];
                if (curNode.type == TreeNodeInType.Type.Pu)
                {
                    if (curNode.Name.Equals(puId, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return (TreeNodeInType)session.Nodes[i];
                    }
                }
                else if (curNode.type == TreeNodeInType.Type.PuFolder)
                {
                    TreeNodeInType nodeTemp = getPuFormFolder(curNode, puId);
                    if (nodeTemp != null)
                    {
                        return nodeTemp;
                    }
                }
                else if (curNode.type == TreeNodeInType.Type.RemoteGroup)
                {
                    TreeNodeInType nodeTemp = findPuNodeInRemoteGroupNode(curNode, puId);
                    if (nodeTemp != null)
                        return nodeTemp;
                }
            }
            return null;
        }

        public void setPuStatus(TreeNodeInType puNode, SelraRix.CuSession.Pu pu)
        {
            if (puNode == null || pu == null)
            {
                return;
            }
            // 设置节点图标
            if (pu.onlineStatus)
            {
                // Icon by state: online without a speak channel 2, online with one 3, offline with
                // one 6, offline without one 5. Each is assigned only when it differs.
                if (pu.speakChannel == null)
                {
                    if (2 != puNode.SelectedImageIndex)
                    {
                        puNode.SelectedImageIndex = puNode.ImageIndex = 2;
                    }
                }
                else
                {
                    if (puNode.SelectedImageIndex != 3)
                    {
                        puNode.SelectedImageIndex = puNode.ImageIndex = 3;
                    }
                }
            }
            else
            {
                if (pu.speakChannel != null)
                {
                    if (puNode.SelectedImageIndex != 6)
                    {
                        puNode.SelectedImageIndex = puNode.ImageIndex = 6;
                    }
                }
                else
                {
                    if (puNode.SelectedImageIndex != 5)
                    {
                        puNode.SelectedImageIndex = puNode.ImageIndex = 5;
                    }
                }
            }

            // 设置对讲按钮状态
            if (pu.beginTalk && pu.onlineStatus)
            {
                if (puNode.SelectedImageIndex != 4)
                {
                    if (pu.speakChannel != null)
                    {
                        Dialog speakDialog = m_globalParam.garnemexDialog.getDialog(pu.speakChannel, EDlgOpenType.TALK);
                        if (speakDialog != null)
                        {
                            puNode.SelectedImageIndex = puNode.ImageIndex = 4;
                        }
                    }
                }
            }
        }

        public TreeNodeInType getSession(string sessionName)
        {
            // Sessions are found among the top-level nodes only, by exact Name.
            for (int i = 0; i < this.treeViewVideo.Nodes.Count; i++)
            {
                if (((TreeNodeInType)this.treeViewVideo.Nodes[i]).Name.Equals(sessionName))
                {
                    return (TreeNodeInType)this.treeViewVideo.Nodes[i];
                }
            }
            return null;
        }

        public void setSessionStatus(string sessionName, bool status)
        {
            TreeNodeInType session = getSession(sessionName);
            if (session == null)
            {
                return;
            }
            // Index 0 for a true status, 1 for false.
            if (status)
            {
                session.SelectedImageIndex = session.ImageIndex = 0;
            }
            else
            {
                session.SelectedImageIndex = session.ImageIndex = 1;
            }
        }

        public void setSessionStatus(TreeNodeInType session, bool status)
        {
            if (session == null)
            {
                return;
            }
            // Same icon choice as the name-based overload, for a node the caller already holds.
            if (status)
            {
                session.SelectedImageIndex = session.ImageIndex = 0;
            }
            else
            {
                session.SelectedImageIndex = session.ImageIndex = 1;
            }
        }
		
        public void clearPuNodesInSession(string sessionName)
        {
            TreeNodeInType session = getSession(sessionName);
            if (session == null)
            {
                return;
            }
            // Each child's own children are cleared first, then the session's children.
            for (int i = 0; i < session.Nodes.Count; i++)
            {
                ((TreeNodeInType)session.Nodes[i]).Nodes.Clear();
            }
            session.Nodes.Clear();
        }

        private TreeNodeInType getChannel(string sessionName, string puId, string channelNo)
        {
            TreeNodeInType pu = getPu(sessionName, puId);
            if (pu == null)
            {
                return null;
            }
            // Channel nodes are direct children of the PU node, with Name set to the channel
            // number string in refreshPu.
            for (int i = 0; i < pu.Nodes.Count; i++)
            {
                if (((TreeNodeInType)pu.Nodes[i]).Name.Equals(channelNo))
                {
                    return (TreeNodeInType)pu.Nodes[i];
                }
            }
            return null;
        }

        private void setChannelStatus(TreeNodeInType channel, bool online, bool audio, bool video)
        {
            // Picks the channel icon from online, audio and video. Online uses CNL_ON_AV, 8, 9 or
            // 7; offline uses CNL_OFF_AV, CNL_OFF_A, CNL_OFF_V or CNL_OFF. The icon is only
            // assigned when it differs.
            if (online)
            {
                if (audio && video)
                {
                    if (channel.ImageIndex != CNL_ON_AV)
                    {
                        channel.ImageIndex = channel.SelectedImageIndex = CNL_ON_AV;
                    }
                }
                else if (audio)
                {
                    if (channel.ImageIndex != 8)
                    {
                        channel.ImageIndex = channel.SelectedImageIndex = 8;
                    }
                }
                else if (video)
                {
                    if (channel.ImageIndex != 9)
                    {
                        channel.ImageIndex = channel.SelectedImageIndex = 9;
                    }
                }
                else
                {
                    if (channel.ImageIndex != 7)
                    {
                        channel.ImageIndex = channel.SelectedImageIndex = 7;
                    }
                }
            }
            else
            {
                if (audio && video)
                {
                    if (channel.ImageIndex != CNL_OFF_AV)
                    {
                        channel.ImageIndex = channel.SelectedImageIndex = CNL_OFF_AV;
                    }
                }
                else if (audio)
                {
                    if (channel.ImageIndex != CNL_OFF_A)
                    {
                        channel.ImageIndex = channel.SelectedImageIndex = CNL_OFF_A;
                    }
                }
                else if (video)
                {
                    if (channel.ImageIndex != CNL_OFF_V)
                    {
                        channel.ImageIndex = channel.SelectedImageIndex = CNL_OFF_V;
                    }
                }
                else
                {
                    if (channel.ImageIndex != CNL_OFF)
                    {
                        channel.ImageIndex = channel.SelectedImageIndex = CNL_OFF;
                    }
                }
            }
        }

        public void setChannelStatus(string sessionName, string puId, int channelNo, bool online, bool audio, bool video)
        {
            // The number is turned into a string because getChannel compares it with node Name.
            TreeNodeInType channel = getChannel(sessionName, puId, channelNo.ToString());
            if (channel == null)
            {
                return;
            }
            setChannelStatus(channel, online, audio, video);
        }
        
        public void refreshSpeakNode(string sessionName, string puId)
        {
            TreeNodeInType pu = getPu(sessionName, puId);
            if (pu == null)
            {
                return;
            }
            if (pu.SelectedImageIndex != 4)
            {
                pu.SelectedImageIndex = pu.ImageIndex = 4;
            }
        }

        /// <summary>
        /// Handles the speak menu on the selected PU. Any exception inside is caught and ignored.
        /// </summary>
        private void stripMenuItemSpeakCtrl_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_globalParam == null || m_globalParam.garnemexSession == null || m_globalParam.garnemexSession.DefaultSession == null)
                {
                    return;
                }
                if (m_currentNode == null || m_currentNode.type != TreeNodeInType.Type.Pu)
                {
                    return;
                }

                // 获取SessionNode,通过它获取传统会话
                if (m_currentNode.SessionNode == null)
                {
                    return;
                }

                // 恢复上次打开对讲时节点的图标
                Dialog speakDialog = null;
                if (m_globalParam.garnemexDialog != null && m_globalParam.garnemexDialog.SpeakDialog != null)
                {
                    speakDialog = m_globalParam.garnemexDialog.SpeakDialog;
                }
                if (speakDialog != null)
                {
                    TreeNodeInType lastPuNode = null;
                    if (speakDialog.channel != null
                        && speakDialog.channel.parent != null
                        && speakDialog.channel.parent.parent != null)
                    {
                        // The previous talking PU is located from its speak dialog, with
                        // channel.parent.parent.Name as the session name and channel.parent.id as
                        // the PU id, and set back to icon 3.
                        lastPuNode = this.getPu(speakDialog.channel.parent.parent.Name, speakDialog.channel.parent.id);
                    }
                    if (lastPuNode != null
                        && lastPuNode.ImageIndex != 3)
                    {
                        lastPuNode.SelectedImageIndex = lastPuNode.ImageIndex = 3;
                    }
                }
                // 设置当前对讲通道
                if (m_globalParam.CuAdapter != null)
                {
                    // The talk request names the session node and the selected PU id.
                    m_globalParam.CuAdapter.talk(m_currentNode.SessionNode.Name,
                                                m_currentNode.Name,
                                                1);
                }

                // 设置对讲节点图标
                if (m_globalParam.garnemexDialog != null)
                {
                    // SpeakDialog is read again after talk instead of reusing the earlier value,
                    // and the PU found from it gets icon 4.
                    speakDialog = m_globalParam.garnemexDialog.SpeakDialog;
                }
                if (speakDialog == null)
                {
                    return;
                }
                TreeNodeInType tempPuNode = null;
                if (speakDialog.channel != null
                    && speakDialog.channel.parent != null
                    && speakDialog.channel.parent.parent != null)
                {
                    tempPuNode = this.getPu(speakDialog.channel.parent.parent.Name, speakDialog.channel.parent.id);
                }
                if (tempPuNode != null
                    && tempPuNode.ImageIndex != 4)
                {
                    tempPuNode.SelectedImageIndex = tempPuNode.ImageIndex = 4;
                }
            }
            catch (Exception)
            {
            }
        }
        public void closeSpeakSetIcon(string sessionName, string puId)
        {
            // Closing talk sets the PU back to icon 3, the online-with-speak-channel icon from
            // setPuStatus.
            TreeNodeInType puNode = this.getPu(sessionName, puId);
            if (puNode != null
                && puNode.ImageIndex != 3)
            {
                puNode.SelectedImageIndex = puNode.ImageIndex = 3;
            }
        }

        /// <summary>
        /// Uses the same PU lookup as the speak menu to put the PU named by speakDlg back to icon
        /// 3.
        /// </summary>
        public void restoreOpenTalkFailed(Dialog speakDlg)
        {
            if (speakDlg != null)
            {
                TreeNodeInType lastPuNode = null;
                if (speakDlg.channel != null
                    && speakDlg.channel.parent != null
                    && speakDlg.channel.parent.parent != null)
                {
                    lastPuNode = this.getPu(speakDlg.channel.parent.parent.Name, speakDlg.channel.parent.id);
                }
                if (lastPuNode != null
                    && lastPuNode.ImageIndex != 3)
                {
                    lastPuNode.SelectedImageIndex = lastPuNode.ImageIndex = 3;
                }
            }
        }

        public void logoutClearTalkNode(Dialog speakDlg)
        {
            this.restoreOpenTalkFailed(speakDlg);
        }
        public void logoutClearPropaganda()
        {
            if (this.propagandaInstance != null)
            {
                this.propagandaInstance.onLogout();
            }
        }

        /// <summary>
        /// Applies the chosen audio/video transfer mode to the selected channel, whose number is
        /// parsed from the node Name. Parse or lookup errors are ignored, after the menu checks
        /// have already been changed by the caller.
        /// </summary>
        private void puStatusControl(bool audio, bool video)
        {
            if (this.m_currentNode.type != TreeNodeInType.Type.Channel)
            {
                return;
            }
            try
            {
                this.m_globalParam.garnemexSession.getChannel(m_currentNode.SessionNode.Name, m_currentNode.PuNode.Name, Int32.Parse(m_currentNode.Name)).UpdateTransMode(audio, video, true);
            }
            catch
            {
            }
        }

        private void stripMenuItemTransportCtrl_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            if (this.m_currentNode.type != TreeNodeInType.Type.Channel)
            {
                return;
            }
            try
            {
                // Asks CuAdapter to begin transport for the selected channel. Any exception is
                // ignored.
                this.m_globalParam.CuAdapter.setChannelTransportStatus_BeginTrans(m_currentNode.SessionNode.Name, m_currentNode.PuNode.Name, Int32.Parse(m_currentNode.Name));
            }
            catch
            {
            }
        }

        private void toolStripMenuItemBothAV_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            // The three audio/video items act as one choice: clicking the checked item does
            // nothing, and otherwise only the clicked item is checked before the mode is applied.
            if (this.VideoReview_ChannelMenu_BothAV.Checked)
            {
                return;
            }
            else
            {
                this.VideoReview_ChannelMenu_BothAV.Checked = true ;
                this.VideoReview_ChannelMenu_OnlyVideo.Checked = false;
                this.VideoReview_ChannelMenu_OnlyAudio.Checked = false;
            }
            puStatusControl(true, true);
        }

        private void toolStripMenuItemOnlyVideo_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            if (this.VideoReview_ChannelMenu_OnlyVideo.Checked)
            {
                return;
            }
            else
            {
                this.VideoReview_ChannelMenu_BothAV.Checked = false;
                this.VideoReview_ChannelMenu_OnlyVideo.Checked = true;
                this.VideoReview_ChannelMenu_OnlyAudio.Checked = false;
            }
            // Video only: audio false, video true.
            puStatusControl(false, true);
            
        }

        private void toolStripMenuItemOnlyAudio_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            if (this.VideoReview_ChannelMenu_OnlyAudio.Checked)
            {
                return;
            }
            else
            {
                this.VideoReview_ChannelMenu_BothAV.Checked = false;
                this.VideoReview_ChannelMenu_OnlyVideo.Checked = false;
                this.VideoReview_ChannelMenu_OnlyAudio.Checked = true;
            }
            // Audio only: audio true, video false.
            puStatusControl(true, false);
           
        }

        /// <summary>
        /// Returns false unless the current node is a session. A session with data enables the
        /// Attribute item only while its status is true. An unknown session still returns true, and
        /// the item is left as it was.
        /// </summary>
        private bool mouseUpOnSession()
        {
            if (this.m_currentNode.type != TreeNodeInType.Type.Session)
            {
                return false;
            }
            SelraRix.CuSession.Session session = this.m_globalParam.garnemexSession.getSession(this.m_currentNode.Name);
            if (session == null)
            {
                return true;
            }
            this.VideoReview_SessionMenu_Attribute.Enabled = session.status;
            return true;
        }
    }
}
