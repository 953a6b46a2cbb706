/*
 * Handles the device tree's folder and group actions for VideoReviewControl: renaming and deleting
 * local PU folders, moving PU nodes out of folders, and picking drag targets. It also removes
 * deleted PUs, reacts to node clicks, switches the single treeViewVideo between the local and
 * remote tab pages, manages saved review groups in comboBoxReviewGroup, sends remote capture and
 * manual-record commands, and opens talk or audio/video transport for a channel. Right-clicking a
 * node in treeViewVideo_NodeMouseClick stores it in m_currentNode, and the context-menu handlers
 * then act on that node, so a right-click must come before any menu action. Most handlers return
 * at once when garnemexSession has no DefaultSession. Tree nodes use the PU id or channel number
 * in Name and the folder id in Tag.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;
using BrariDex;
using ElleVo;
using EvneTra.MainLeftPanel;
using EvneTra.Properties;

namespace EvneTra
{
    public partial class VideoReviewControl : UserControl
    {
        #region toolstrip

        /// <summary>
        /// 重命名PU分组
        /// </summary>
        private void toolStripMenuItemRenamePuFolder_Click(object sender, EventArgs e)
        {
            // Renaming needs a logged-in default session; without one the click does nothing.
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            else
            {
                // m_currentNode is the node stored by the last right-click, and only folder nodes
                // can be renamed.
                if (m_currentNode.type != TreeNodeInType.Type.PuFolder)
                {
                    return;
                }

                // TreeNode.BeginEdit needs the TreeView's LabelEdit switched on first.
                // treeViewVideo_AfterLabelEdit switches it off again, so only this menu path lets
                // labels be edited.
                treeViewVideo.LabelEdit = true;
                m_currentNode.BeginEdit();
                // The folder id kept in Tag tells puGroup which folder is being renamed. The
                // matching endEditName call happens in treeViewVideo_AfterLabelEdit.
                this.m_globalParam.puGroup.beginEditName((string)m_currentNode.Tag);
            }
        }

        /// <summary>
        /// Completes the rename begun by toolStripMenuItemRenamePuFolder_Click and asks puGroup to
        /// accept the new name.
        /// </summary>
        private void treeViewVideo_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            else
            {
                // LabelEdit is turned off before the node-type check, so editing stays disabled
                // whichever node was edited.
                treeViewVideo.LabelEdit = false;
                if (m_currentNode.type != TreeNodeInType.Type.PuFolder)
                {
                    return;
                }
                string strParam = "";
                // WinForms passes a null Label when the user cancels the edit. The node's current
                // text is then sent instead, so endEditName always receives a name.
                if (e.Label == null)
                {
                    strParam = m_currentNode.Text;
                }
                else
                {
                    strParam = e.Label;
                }

                // If puGroup rejects the name, CancelEdit makes the tree keep its old label, so
                // the tree and the stored folder name stay the same.
                e.CancelEdit = !this.m_globalParam.puGroup.endEditName(strParam, (string)m_currentNode.Tag);
            }
        }

        /// <summary>
        /// Only drags that carry a TreeNodeInType under the "EvneTra.TreeNodeInType" format and are
        /// PU nodes are handled. Any other drag leaves e.Effect unchanged.
        /// </summary>
        private void treeViewVideo_DragOver(object sender, DragEventArgs e)
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            else
            {
                if (e.Data.GetDataPresent("EvneTra.TreeNodeInType", false) && ((TreeNodeInType)e.Data.GetData("EvneTra.TreeNodeInType")).type == TreeNodeInType.Type.Pu)
                {
                    // DragEventArgs gives screen coordinates, and GetNodeAt needs client
                    // coordinates, so the point is converted first.
                    System.Drawing.Point clientPoint = treeViewVideo.PointToClient(new System.Drawing.Point(e.X, e.Y));
                    TreeNodeInType treeNode = (TreeNodeInType)treeViewVideo.GetNodeAt(clientPoint);
                    if (treeNode == null)
                    {
                        return;
                    }

                    // A PU can only be linked onto a folder node. Hovering over a folder also
                    // selects it, so the target is highlighted while dragging.
                    if (treeNode.type == TreeNodeInType.Type.PuFolder)
                    {
                        e.Effect = DragDropEffects.Link;
                        treeViewVideo.SelectedNode = (TreeNode)treeNode;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
            }
        }

        /// <summary>
        /// 移出分组,显示PU节点到session下
        /// </summary>        
        private void toolStripMenuItemRemoveFromFolder_Click(object sender, EventArgs e)
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            else
            {
                // The PU node goes back directly under its session root. Without a session node
                // nothing is moved.
                TreeNodeInType session = m_currentNode.SessionNode;
                if (session == null)
                {
                    return;
                }
                // The node is taken out of its folder in the tree, and puGroup then drops the PU
                // id (the node's Name) from its folder record.
                m_currentNode.Parent.Nodes.Remove(m_currentNode);
                this.m_globalParam.puGroup.removeFromFolder(m_currentNode.Name);
                SelraRix.CuSession.Pu pu = this.m_globalParam.garnemexSession.getPu(this.m_globalParam.garnemexSession.DefaultSessionName, m_currentNode.Name);
                // With bOnlinePUAtTop set, an online PU is inserted at index PuFolderList.Count,
                // which is just after the folder nodes, assuming they come first. For example,
                // with 3 folders it lands at index 3. Offline or unknown PUs are appended at the
                // end.
                if (pu != null && pu.onlineStatus && this.bOnlinePUAtTop)
                {
                    session.Nodes.Insert(this.m_globalParam.puGroup.PuFolderList.Count, m_currentNode);
                }
                else
                {
                    session.Nodes.Add(m_currentNode);
                }

                // Clearing the selection means a new right-click is needed before the next menu
                // action.
                m_currentNode = null;
            }
        }

        /// <summary>
        /// 删除分组
        /// </summary>        
        private void toolStripMenuItemDelPuFolder_Click(object sender, EventArgs e)
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            else
            {
                ///< 判断是否存在子组，存在则不能删除
                bool bParent = this.HasChildGroup();
                // A folder that holds sub-folders is refused with a message. Only folders whose
                // direct children are PU nodes, or empty folders, are deleted.
                if (bParent)
                {
                    CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请先删除子组 "), MessageBoxIcon.Error, MessageBoxButtons.OK);
                    return;
                }
                else
                {
                    ///< 先把子点更新到图表上   
                    this.m_globalParam.puGroup.deletePuGroup((string)m_currentNode.Tag);
                    // The loop counts down because each child is removed from m_currentNode.Nodes,
                    // which keeps index i-1 valid. For children A, B and C, the loop takes C, then
                    // B, then A. Appended offline PUs therefore end up as C, B, A. Online PUs
                    // inserted at the same index keep the order A, B, C.
                    for (int i = m_currentNode.Nodes.Count; i > 0; i--)
                    {
                        TreeNodeInType node = (TreeNodeInType)m_currentNode.Nodes[i - 1];
                        SelraRix.CuSession.Pu pu = this.m_globalParam.garnemexSession.getPu(this.m_globalParam.garnemexSession.DefaultSessionName, node.Name);

                        m_currentNode.Nodes.Remove(node);
                        // Uses the same placement rule as removing a single PU from a folder:
                        // online PUs go just after the folders when bOnlinePUAtTop is set.
                        if (pu != null && pu.onlineStatus && this.bOnlinePUAtTop)
                        {
                            m_currentNode.Parent.Nodes.Insert(this.m_globalParam.puGroup.PuFolderList.Count, node);
                        }
                        else
                        {
                            m_currentNode.Parent.Nodes.Add(node);
                        }
                        // Status and tree display are refreshed only for PUs the session still
                        // knows.
                        if (pu != null)
                        {
                            this.setPuStatus(node, pu);
                            this.refreshPu(node, pu);
                        }
                    }
                    ///< 最后删除当前节点
                    m_currentNode.Parent.Nodes.Remove(m_currentNode);
                    // The folder node is removed only after all its PU children have been moved up
                    // to its parent.
                    m_currentNode = null;
                }
            }
        }

        /// <summary>
        /// Looks only at the direct children of m_currentNode. A folder counts as having a child
        /// group if any direct child is a PuFolder node.
        /// </summary>
        private bool HasChildGroup()
        {
            for (int i = 0; i < m_currentNode.Nodes.Count; i++)
            {
                TreeNodeInType node = (TreeNodeInType)m_currentNode.Nodes[i];
                if (node.type == TreeNodeInType.Type.PuFolder)
                {
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// 根据PU名称删除节点
        /// </summary>
        /// <param name="pu"></param>
        public void onDeletePu(SelraRix.CuSession.Pu pu)
        {
            // Closes any open context menu before the PU's node is removed from the tree.
            this.CloseMenu();

            ///< 只有当前选中节点才拥有图像参数设置控件
            // The image-parameter controls belong only to the selected node. They are disabled
            // only when the deleted PU is that node and the controls are still active.
            if (m_Node != null && m_Node.Name == pu.Name)
            {
                ///< 为空则表示当前没有视频，关闭图像参数调节
                if (m_tb_contrast.Enabled)
                {
                    // The enabled state of m_tb_contrast is used to tell whether the
                    // image-parameter controls are currently active.
                    this.disableVideoParamSet();
                }
            }

            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            else
            {
                // The tree node is found by pu.id, while the check above compares pu.Name with
                // m_Node.Name.
                TreeNodeInType puTn = this.getPu(this.m_globalParam.garnemexSession.DefaultSessionName, pu.id);
                if (puTn != null)
                {
                    // A blinking node is stopped in m_treeNodeBlink before it leaves the tree.
                    if (puTn.bFlicker)
                    {
                        m_treeNodeBlink.StopNodeBlink(puTn.Name);
                    }

                    puTn.Parent.Nodes.Remove(puTn);

                    // Clears m_currentNode so the menu handlers do not act on the removed node.
                    if (m_currentNode == puTn)
                    {
                        m_currentNode = null;
                    }

                    // For each channel in the PU's deviceInfo, an open browse dialog of the
                    // DEFAULT open type is closed.
                    foreach (SelraRix.CuSession.Channel channelParam in pu.channel.deviceInfo)
                    {
                        SelraRix.CuDialog.Dialog earthDlg = this.m_globalParam.garnemexDialog.getDialog(channelParam, SelraRix.CuDialog.EDlgOpenType.DEFAULT);
                        if (earthDlg != null)
                        {
                            this.m_globalParam.garnemexDialog.closeBrowse(earthDlg);
                        }
                    }
                }
            }
        }
        #endregion
  
        #region 基本操作
        /// <summary>
        /// 双击或单击落事件
        /// </summary>
        private void treeViewVideo_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // node is null when the clicked node is not a TreeNodeInType. getVideoInParam runs for
            // every click, before any session check.
            TreeNodeInType node = e.Node as TreeNodeInType;
            this.getVideoInParam(node);

            // A right-click does not change the TreeView selection by default, so it is set here
            // to the clicked node.
            if (e.Button == MouseButtons.Right)
            {
                ///< sender是TreeView的引用
                (sender as TreeView).SelectedNode = e.Node;
            }

            // Any click on a blinking PU stops its blink. A PU id the default session does not
            // know ends the handler here, so neither the device query nor the context menu runs
            // for it.
            if (node != null && TreeNodeInType.Type.Pu == node.type)
            {                
                if (this.m_globalParam.garnemexSession.DefaultSession == null)
                {
                    return;
                }
                else
                {
                    SelraRix.CuSession.Pu cell = this.m_globalParam.garnemexSession.DefaultSession.GetPuByID(node.Name);
                    if (cell == null)
                    {
                        return;
                    }
                    if (node.bFlicker)
                    {
                        m_treeNodeBlink.StopNodeBlink(node.Name); //关闭节点闪烁
                    }
                }
            }

            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            else
            {
                // A left-click on an online PU makes it CurrentPu and queries its device info. A
                // left-click on any other node type returns here.
                if (System.Windows.Forms.MouseButtons.Left == e.Button)
                {
                    this.comboBoxAlertOut.Visible = false;
                    TreeNodeInType n = e.Node as TreeNodeInType;
                    if (n == null || n.type != TreeNodeInType.Type.Pu) //选中的节点非Pu
                    {
                        return;
                    }

                    //查询Pu设备信息
                    this.CleanAlertListView(); //先清空联动输出列表
                    // The alert-output list and arrAlertOutInfo are emptied before the new query,
                    // so results from the previous PU are not mixed in.
                    arrAlertOutInfo.Clear();

                    string querying = SelraRix.MultiLanguage.ConvertString("VideoReviewControl", "QUERYING", "正在查询...");
                    string fast = SelraRix.MultiLanguage.ConvertString("VideoReviewControl", "TOO_FAST", "点击太快");
                    this.labelResult.Text = querying;

                    SelraRix.CuSession.Pu pu = this.m_globalParam.garnemexSession.getPu(this.m_globalParam.garnemexSession.DefaultSessionName, n.Name);
                    // For an offline or unknown PU the handler stops, and labelResult keeps the
                    // "querying" text set above.
                    if (pu == null || !pu.onlineStatus)
                    {
                        return;
                    }
                    else
                    {
                        this.CurrentPu = pu;
                        this.labelCurrentPu.Text = pu.Name;
                       
                        // Queries are throttled using the stopwatch, which is restarted only when
                        // a query is sent. Elapsed 0 means it has never started, so it is started
                        // and the query runs. Above 1500 ms it restarts and queries. Between 0 and
                        // 1500 ms the "too fast" text is shown instead. For example, clicks at 0,
                        // 800 and 2000 ms give query, too fast, query. At exactly 1500 ms no
                        // branch runs.
                        this.time_t = stopwatch.ElapsedMilliseconds;
                        if (time_t == 0)
                        {
                            stopwatch.Start(); //  开始监视代码运行时间                            
                            this.getPuDeviceInfo(pu);
                        }
                        if (time_t > 1500)
                        {
                            stopwatch.Restart(); //   重新开始计时
                            this.getPuDeviceInfo(pu);
                        }
                        if (time_t > 0 && time_t < 1500)
                        {                           
                            this.labelResult.Text = fast;
                        }
                    }
                }
                // A right-click stores the node for the context-menu handlers. The channel,
                // session and PU handlers are tried in that order, and the first one that returns
                // true ends the chain.
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    m_currentNode = e.Node as TreeNodeInType;
                    if (m_currentNode != null)
                    {
                        if (this.mouseUpOnChannelNode())
                        {
                            return;
                        }
                        if (this.mouseUpOnSession())
                        {
                            return;
                        }
                        this.mouseUpOnPuNode();
                    }
                }
            }
        }

        private void treeViewVideo_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }
        #endregion

        #region 基本函数操作
        private void buttonCollapse_Click(object sender, EventArgs e)
        {
            // Toggles the left panel. The button image is chosen from the new collapsed state.
            splitContainerVideoReview.Panel1Collapsed = !splitContainerVideoReview.Panel1Collapsed;
            if (splitContainerVideoReview.Panel1Collapsed)
            {
                buttonCollapse.Image = Properties.Resources.Arrow_Expand_down_8;
            }
            else
            {
                buttonCollapse.Image = Properties.Resources.Arrow_Collapse_up_8;
            }
        }
        #endregion

        #region 其它操作

        /// <summary>
        /// m_currentNode.Name is used as the PU id. Channel info is requested only when the default
        /// session knows that PU.
        /// </summary>
        private void toolStripMenuItemGetPuChannelInfo_Click(object sender, EventArgs e)
        {
            if (m_currentNode != null)
            {
                SelraRix.CuSession.Pu pu = this.m_globalParam.garnemexSession.getPu(this.m_globalParam.garnemexSession.DefaultSessionName, m_currentNode.Name);
                if (pu != null)
                {
                    this.m_globalParam.garnemexSession.getPuChannelInfo(pu);
                }
            }
        }

        private void buttonCreateReviewGroup_Click(object sender, EventArgs e)
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            else
            {
                // get stays true only when DialogList is empty. A review group can only be created
                // while at least one dialog is open.
                bool get = true;
                if (this.m_globalParam.garnemexDialog.DialogList.Count > 0)
                {
                    get = false;
                }

                if (get)
                {
                    CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString("SHOW_BOX_MSG", "NO_PLAY_VIDEO", "当前无正在播放的视频"), MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                    return;
                }
                else
                {
                    // The form receives the existing group names. The suggested name adds one to
                    // comboBoxReviewGroup_NameLastMax, so a result of 3 suggests "视频分组4".
                    FormCreateReviewGroup form = new FormCreateReviewGroup(this.comboBoxReviewGroup.Items);
                    int nameIndex = this.comboBoxReviewGroup_NameLastMax();
                    nameIndex = nameIndex + 1;
                    form.ReviewGroupName = "视频分组" + nameIndex.ToString();
                    if (DialogResult.OK != form.ShowDialog())
                    {
                        ///< 存储失败，直接返回
                        return;
                    }
                    else
                    {
                        // The new group stores the main form's current VideoArrangePattern as its
                        // divideType. It is saved through reviewGroup and then added to the combo
                        // box and shown there.
                        ReviewGroup.Group group = new ReviewGroup.Group(form.ReviewGroupName);
                        group.divideType = this.m_globalParam.MonitorMainForm.VideoArrangePattern;
                        this.m_globalParam.reviewGroup.saveReviewGroup(group);
                        this.comboBoxReviewGroup.Items.Add(form.ReviewGroupName);
                        this.comboBoxReviewGroup.SelectedText = form.ReviewGroupName;
                        this.comboBoxReviewGroup.Text = form.ReviewGroupName;
                    }
                }
            }
        }

        private void buttonDelReviewGroup_Click(object sender, EventArgs e)
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            else
            {
                // Nothing is deleted unless the combo box has items and one of them is selected.
                if (comboBoxReviewGroup.Items.Count == 0 || comboBoxReviewGroup.SelectedIndex == -1)
                {
                    return;
                }

                // The group is deleted by the combo box text, and its entry is removed by the
                // selected index. Afterwards the first remaining group is selected, or the text is
                // cleared when none are left.
                this.m_globalParam.reviewGroup.delReviewGroup(comboBoxReviewGroup.Text);
                comboBoxReviewGroup.Items.RemoveAt(comboBoxReviewGroup.SelectedIndex);
                if (comboBoxReviewGroup.Items.Count > 0)
                {
                    comboBoxReviewGroup.SelectedIndex = 0;
                }
                else
                {
                    comboBoxReviewGroup.Text = "";
                }
            }
        }

        private void tabControlVideoReview_Selected(object sender, TabControlEventArgs e) //切换窗口分组标签
        {
            if (e.TabPage == ViewGroup)
            {
                // bFirstSelected makes the review groups load only on the first visit to the
                // ViewGroup tab. Later visits keep the list as it was last edited.
                if (this.bFirstSelected)
                {
                    this.bFirstSelected = false;
                    this.loadReviewGroupName();
                }
            }
        }

        /// <summary>
        /// Reloads all review groups through loadXml and rebuilds the combo box from GroupList,
        /// selecting the first name or no item when the list is empty.
        /// </summary>
        private void loadReviewGroupName()
        {
            //加载所有窗口分组
            this.m_globalParam.reviewGroup.loadXml();

            //根据"视频分组名称"节点数目形成combox列表
            comboBoxReviewGroup.Items.Clear();

            foreach (ReviewGroup.Group g in this.m_globalParam.reviewGroup.GroupList)
            {
                comboBoxReviewGroup.Items.Add(g.name);
            }
            if (comboBoxReviewGroup.Items.Count != 0)
            {
                comboBoxReviewGroup.SelectedIndex = 0;
            }
            else
            {
                comboBoxReviewGroup.SelectedIndex = -1;
            }
        }

        //打开窗口分组
        private void buttonReviewGroup_Click(object sender, EventArgs e)
        {
            // Opens the group whose name is in the combo box text. An empty text does nothing.
            if (this.comboBoxReviewGroup.Text.Length > 0)
            {
                this.m_globalParam.reviewGroup.openReviewGroup(this.comboBoxReviewGroup.Text);
            }
        }

        /// <summary>
        /// When the local folder tab is shown, remote group updates are ignored. Otherwise the
        /// whole default session tree is rebuilt.
        /// </summary>
        public void onGetRemotePuGroupList()
        {
            if (this.tabControlPuList.SelectedTab == this.LocalGroup)
            {
                return;
            }

            if (this.m_globalParam.garnemexSession.DefaultSession != null)
            {
                this.refreshSession(this.m_globalParam.garnemexSession.DefaultSession);
            }
        }

        /// <summary>
        /// Like onGetRemotePuGroupList, this rebuilds the whole default session tree rather than a
        /// single group node.
        /// </summary>
        public void onGetRemotePuGroupInfo(SelraRix.RemotePuGroup.Group group)
        {
            if (this.tabControlPuList.SelectedTab == this.LocalGroup)
            {
                return;
            }

            if (this.m_globalParam.garnemexSession.DefaultSession != null)
            {
                this.refreshSession(this.m_globalParam.garnemexSession.DefaultSession);
            }
        }

        /// <summary>
        ///  设备列表标签分组                                                      
        /// </summary>        
        private void tabControlPuList_Selected(object sender, TabControlEventArgs e)
        {
            // The same treeViewVideo control is moved between the LocalGroup and RemotePuGroup
            // pages. Both of those tabs point the search helper at it and rebuild the session
            // tree. The personnel tab only switches the search to treeViewPersonnalList.
            if (e.TabPage == LocalGroup)
            {
                this.m_findTreeNode.SetSearchServer(true);
                this.m_findTreeNode.SetTree(treeViewVideo, true);

                // The local view expects "create PU folder" as the last session menu item. If it
                // is missing, the menu is rebuilt with the five items in fixed order, which
                // restores the item the remote branch removed.
                if (this.contextMenuStripSession.Items.Count > 0)
                {
                    ToolStripMenuItem toolLast = (ToolStripMenuItem)this.contextMenuStripSession.Items[this.contextMenuStripSession.Items.Count - 1];
                    if (toolLast != this.VideoReview_SessionMenu_CreatePuFolder)
                    {
                        this.contextMenuStripSession.Items.Clear();
                        this.contextMenuStripSession.Items.AddRange(new ToolStripItem[] { this.VideoReview_SessionMenu_Refresh, this.VideoReview_SessionMenu_Attribute, this.VideoReview_SessionMenu_CollapseAll, this.VideoReview_SessionMenu_ExpandAll, this.VideoReview_SessionMenu_CreatePuFolder });
                    }
                }

                if (this.treeViewVideo.Nodes != null && this.treeViewVideo.Nodes.Count > 0)
                {
                    // The root node, taken as the session node, gets the session context menu.
                    this.treeViewVideo.Nodes[0].ContextMenuStrip = this.contextMenuStripSession;
                }

                // A WinForms control has one parent, so adding the tree here moves it from the
                // remote page.
                this.LocalGroup.Controls.Add(this.treeViewVideo);
                this.treeViewVideo.Dock = DockStyle.Fill;

                if (this.m_globalParam.garnemexSession.DefaultSession != null)
                {
                    this.refreshSession(this.m_globalParam.garnemexSession.DefaultSession);
                }
            }
            else if (e.TabPage == RemotePuGroup)
            {
                this.m_findTreeNode.SetSearchServer(true);
                this.m_findTreeNode.SetTree(treeViewVideo, true);

                // Clearing LocalGroup detaches the tree from the local page before it is added to
                // the remote page.
                this.LocalGroup.Controls.Clear();

                if (this.contextMenuStripSession.Items.Count > 0)
                {
                    ToolStripMenuItem toolLast = (ToolStripMenuItem)this.contextMenuStripSession.Items[this.contextMenuStripSession.Items.Count - 1];
                    // The "create PU folder" item is removed, so folder creation is not offered in
                    // the remote group view.
                    if (toolLast == this.VideoReview_SessionMenu_CreatePuFolder)
                    {
                        this.contextMenuStripSession.Items.Remove(toolLast);
                    }
                }

                this.RemotePuGroup.Controls.Add(this.treeViewVideo);
                this.treeViewVideo.Dock = DockStyle.Fill;

                if (this.m_globalParam.garnemexSession.DefaultSession != null)
                {
                    this.refreshSession(this.m_globalParam.garnemexSession.DefaultSession);
                }
            }
            else if (e.TabPage == PersonnalGroup)
            {
                // SetSearchServer is false only for the personnel list. treeViewVideo is left on
                // whichever page currently holds it.
                this.m_findTreeNode.SetSearchServer(false);
                this.m_findTreeNode.SetTree(treeViewPersonnalList, true);
            }
        }

        /// <summary>
        /// Depth-first search through PuFolder nodes only, matching the folder id stored in Tag
        /// without regard to case under the current culture. It returns the first match, or null
        /// when no folder below parentNode has that id.
        /// </summary>
        private TreeNodeInType getLocalFolderNode(TreeNodeInType parentNode, string folderId)
        {
            for (int i = 0; i < parentNode.Nodes.Count; i++)
            {
                TreeNodeInType childNode = (TreeNodeInType)parentNode.Nodes[i];
                if (childNode.type == TreeNodeInType.Type.PuFolder)
                {
                    if (((string)childNode.Tag).Equals(folderId, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return childNode;
                    }

                    TreeNodeInType node = this.getLocalFolderNode(childNode, folderId);
                    if (node != null)
                    {
                        return node;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same depth-first search as getLocalFolderNode, but over RemoteGroup nodes and matching
        /// the node Name against groupId.
        /// </summary>
        private TreeNodeInType getRemotePuGroupNode(TreeNodeInType parentNode, string groupId)
        {
            for (int i = 0; i < parentNode.Nodes.Count; i++)
            {
                TreeNodeInType childNode = (TreeNodeInType)parentNode.Nodes[i];
                if (childNode.type == TreeNodeInType.Type.RemoteGroup)
                {
                    if (childNode.Name.Equals(groupId, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return childNode;
                    }

                    TreeNodeInType node = this.getRemotePuGroupNode(childNode, groupId);
                    if (node != null)
                    {
                        return node;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Finds a PU node by Name, descending into RemoteGroup children. Nodes of any other type
        /// are neither matched nor searched.
        /// </summary>
        private TreeNodeInType findPuNodeInRemoteGroupNode(TreeNodeInType groupNode, string puId)
        {
            for (int i = 0; i < groupNode.Nodes.Count; i++)
            {
                TreeNodeInType childNode = (TreeNodeInType)groupNode.Nodes[i];
                if (childNode.type == TreeNodeInType.Type.Pu)
                {
                    if (childNode.Name.Equals(puId, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return childNode;
                    }
                }
                else if (childNode.type == TreeNodeInType.Type.RemoteGroup)
                {
                    TreeNodeInType node = this.findPuNodeInRemoteGroupNode(childNode, puId);
                    if (node != null)
                    {
                        return node;
                    }
                }
            }

            return null;
        }
        #endregion

        #region 远程抓图
        private void toolStripMenuItemPuCaptureBegin_Click(object sender, EventArgs e)
        {
            // The failure message is prepared up front so both the no-session and the
            // unknown-channel paths show it.
            string str = MultiLanguage.ConvertString("SHOW_BOX_MSG", "START_DEVICE_SHOOT_FAIL", "启动设备远端抓图失败");
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                CuToInterface.showWinMsgBox(str, MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            // m_currentNode is taken to be a channel node: its parent's Name is the PU id and its
            // own Name is parsed as the channel number.
            SelraRix.CuSession.Channel channelpara = this.m_globalParam.garnemexSession.getChannel(this.m_globalParam.garnemexSession.DefaultSessionName, this.m_currentNode.Parent.Name, int.Parse(this.m_currentNode.Name));
            if (null == channelpara)
            {
                CuToInterface.showWinMsgBox(str, MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }

            // Device-side capture sets difVideoAudio to no audio and no video before calling the
            // adapter. The platform variants below set no audio with video.
            this.m_globalParam.difVideoAudio = SelraRix.BVSDKAdapter.EDifVideoAudio.eNoAudioNoVideo;
            this.m_globalParam.CuAdapter.puCaptureBegin(channelpara, true, "");
            // snapshotStatus is set on the channel right after the start request, without waiting
            // for a result.
            channelpara.snapshotStatus = BVSDKAdapter.SNAPSHOTSTATUS.PUCAPTURE_ONGOING;
        }

        private void toolStripMenuItemPuCaptureStop_Click(object sender, EventArgs e)
        {
            string str = MultiLanguage.ConvertString("SHOW_BOX_MSG", "END_DEVICE_SHOOT_FAIL", "停止设备远端抓图失败");
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                CuToInterface.showWinMsgBox(str, MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            SelraRix.CuSession.Channel channelpara = this.m_globalParam.garnemexSession.getChannel(this.m_globalParam.garnemexSession.DefaultSessionName, this.m_currentNode.Parent.Name, int.Parse(this.m_currentNode.Name));
            if (null == channelpara)
            {
                CuToInterface.showWinMsgBox(str, MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }

            this.m_globalParam.difVideoAudio = SelraRix.BVSDKAdapter.EDifVideoAudio.eNoAudioNoVideo;
            // Stopping uses the same puCaptureBegin call with the flag false, and records
            // PUCAPTURE_NOW on the channel.
            this.m_globalParam.CuAdapter.puCaptureBegin(channelpara, false, "");
            channelpara.snapshotStatus = BVSDKAdapter.SNAPSHOTSTATUS.PUCAPTURE_NOW;
        }

        private void toolStripMenuItemNRUCaptureStart_Click(object sender, EventArgs e)
        {
            string str = MultiLanguage.ConvertString("SHOW_BOX_MSG", "START_NRU_SHOOT_FAIL", "启动平台远端抓图失败");
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                CuToInterface.showWinMsgBox(str, MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            SelraRix.CuSession.Channel channelpara = this.m_globalParam.garnemexSession.getChannel(this.m_globalParam.garnemexSession.DefaultSessionName, this.m_currentNode.Parent.Name, int.Parse(this.m_currentNode.Name));
            if (null == channelpara)
            {
                CuToInterface.showWinMsgBox(str, MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }

            this.m_globalParam.difVideoAudio = SelraRix.BVSDKAdapter.EDifVideoAudio.eNoAudioHaveVideo;
            // The "NRU_" prefix separates platform capture from device capture, which passes an
            // empty prefix.
            this.m_globalParam.CuAdapter.puCaptureBegin(channelpara, true, "NRU_");
            channelpara.snapshotStatus = BVSDKAdapter.SNAPSHOTSTATUS.NRUCAPTURE_ONGOING;
        }

        private void toolStripMenuItemNRUCaptureStop_Click(object sender, EventArgs e)
        {
            string str = MultiLanguage.ConvertString("SHOW_BOX_MSG", "END_DEVICE_SHOOT_FAIL", "停止设备远端抓图失败");
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                CuToInterface.showWinMsgBox(str, MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            SelraRix.CuSession.Channel channelpara = this.m_globalParam.garnemexSession.getChannel(this.m_globalParam.garnemexSession.DefaultSessionName, this.m_currentNode.Parent.Name, int.Parse(this.m_currentNode.Name));
            if (null == channelpara)
            {
                CuToInterface.showWinMsgBox(str, MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            this.m_globalParam.difVideoAudio = SelraRix.BVSDKAdapter.EDifVideoAudio.eNoAudioHaveVideo;
            this.m_globalParam.CuAdapter.puCaptureBegin(channelpara, false, "NRU_");
            channelpara.snapshotStatus = BVSDKAdapter.SNAPSHOTSTATUS.NRUCAPTURE_NOW;
        }
        #endregion

        /// <summary>
        /// One handler serves four menu items, told apart by comparing the sender with each item
        /// reference.
        /// </summary>
        private void VideoReview_ChannelMenu_RemoteRecord_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            SelraRix.CuSession.Channel channelpara = null;
            if (item == null)
            {
                return;
            }

            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString("SHOW_BOX_MSG", "NOT_LOGIN_SERVER", "未登录服务器"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return;
            }
            else
            {
                channelpara = this.m_globalParam.garnemexSession.getChannel(this.m_globalParam.garnemexSession.DefaultSessionName, this.m_currentNode.Parent.Name, int.Parse(this.m_currentNode.Name));
                if (null == channelpara)
                {
                    string str = SelraRix.MultiLanguage.ConvertString("SHOW_BOX_MSG", "FAIL", "失败");
                    // The failure message starts with the clicked item's text, so it names the
                    // action that failed.
                    CuToInterface.showWinMsgBox(item.Text + str + ".", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    return;
                }

                // Pu items call PuManualRemoteRecord and Bv items call BvManualRemoteRecord, where
                // true starts and false ends recording. The matching state is then stored in
                // manualRecordStaus. A sender matching none of the four items does nothing after
                // the channel lookup.
                if (item == VideoReview_ChannelMenu_PuRecordBegin)
                {
                    this.m_globalParam.CuAdapter.PuManualRemoteRecord(channelpara, true);
                    channelpara.manualRecordStaus = BVSDKAdapter.MANUALRECORDSTATUS.PUSTART;
                }
                else if (item == VideoReview_ChannelMenu_PuRecordEnd)
                {
                    this.m_globalParam.CuAdapter.PuManualRemoteRecord(channelpara, false);
                    channelpara.manualRecordStaus = BVSDKAdapter.MANUALRECORDSTATUS.PUEND;
                }
                else if (item == VideoReview_ChannelMenu_BvRecordBegin)
                {
                    this.m_globalParam.CuAdapter.BvManualRemoteRecord(channelpara, true);
                    channelpara.manualRecordStaus = BVSDKAdapter.MANUALRECORDSTATUS.BVSTART;
                }
                else if (item == VideoReview_ChannelMenu_BvRecordEnd)
                {
                    this.m_globalParam.CuAdapter.BvManualRemoteRecord(channelpara, false);
                    channelpara.manualRecordStaus = BVSDKAdapter.MANUALRECORDSTATUS.BVEND;
                }
            }
        }

        #region 视频通道相关                  
        /// <summary>
        /// Every global object is checked for null before use, and the catch below ignores any
        /// exception, so a failure just ends the method.
        /// </summary>
        private void openDialog_OnlyTalk(string sessionName, string puId)
        {
            try
            {
                if (this.m_globalParam == null || this.m_globalParam.garnemexSession == null || this.m_globalParam.garnemexSession.DefaultSession == null)
                {
                    return;
                }
                else
                {
                    TreeNodeInType puNode = this.getPu(sessionName, puId);
                    if (puNode == null || puNode.SessionNode == null)
                    {
                        return;
                    }
                    else
                    {
                        // Before talk is called, the PU node of the existing speak dialog, if any,
                        // gets image index 3.
                        SelraRix.CuDialog.Dialog _dlg = null;
                        if (this.m_globalParam.garnemexDialog != null)
                        {
                            _dlg = this.m_globalParam.garnemexDialog.SpeakDialog;
                        }
                        if (_dlg != null)
                        {
                            TreeNodeInType tn = null;
                            if (_dlg.channel != null && _dlg.channel.parent != null && _dlg.channel.parent.parent != null)
                            {
                                // The channel's parent is used as the PU (by id) and the
                                // grandparent as the session (by Name), matching getPu's
                                // session-then-PU arguments.
                                tn = this.getPu(_dlg.channel.parent.parent.Name, _dlg.channel.parent.id);
                            }
                            if (tn != null && tn.ImageIndex != 3)  //设置当前通道节点的状态
                            {
                                tn.SelectedImageIndex = tn.ImageIndex = 3;
                            }
                        }

                        if (this.m_globalParam.CuAdapter != null)
                        {
                            // Talk is started for the PU node's session and PU, using mode value
                            // 4.
                            this.m_globalParam.CuAdapter.talk(puNode.SessionNode.Name, puNode.Name, 4);
                        }

                        if (this.m_globalParam.garnemexDialog != null)
                        {
                            // SpeakDialog is read again after talk, so the icon update below uses
                            // the dialog that is current then.
                            _dlg = this.m_globalParam.garnemexDialog.SpeakDialog;
                        }
                        if (_dlg == null)
                        {
                            return;
                        }
                        else
                        {
                            TreeNodeInType tn = null;
                            if (_dlg.channel != null && _dlg.channel.parent != null && _dlg.channel.parent.parent != null)
                            {
                                tn = this.getPu(_dlg.channel.parent.parent.Name, _dlg.channel.parent.id);
                            }
                            if (tn != null && tn.ImageIndex != 4)  //设置当前通道节点的状态
                            {
                                // The PU node of the current speak dialog gets image index 4.
                                tn.SelectedImageIndex = tn.ImageIndex = 4;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Checks only the audio-and-video menu item, then sets both transport flags on the channel
        /// before deciding whether to start a stream.
        /// </summary>
        private void openDialog_BothAV(string sessionName, string puId, int channelNo)
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            else
            {
                this.VideoReview_ChannelMenu_BothAV.Checked = true;
                this.VideoReview_ChannelMenu_OnlyVideo.Checked = false;
                this.VideoReview_ChannelMenu_OnlyAudio.Checked = false;

                // Both booleans are true here. openDialog_OnlyVideo passes false, true.
                this.m_globalParam.CuAdapter.setChannelTransportStatus_AVTransStatus(sessionName, puId, channelNo, true, true);

                SelraRix.CuDialog.Dialog dlg = this.m_globalParam.garnemexDialog.getDialog(sessionName, puId, channelNo);
                // With no play dialog for this channel, a new transmission is requested. Otherwise
                // the running dialog is reused.
                if (dlg == null || dlg.playDialog == null) //若没有正在浏览视频
                {
                    this.m_globalParam.CuAdapter.setChannelTransportStatus_BeginTrans_Request(sessionName, puId, channelNo);
                }
                else
                {
                    SelraRix.CuSession.Channel cell = this.m_globalParam.garnemexSession.getChannel(sessionName, puId, channelNo);
                    // recordTrans asks for recording once a stream is open. It starts recording
                    // only if the dialog is not already recording, and is then reset so recording
                    // starts only once.
                    if (cell.recordTrans == true && dlg.recording == false) //是否需要开启录像
                    {                       
                        ((VideoDialog)dlg.playDialog).clickRecordCtrl(true); //开启录像
                        cell.recordTrans = false;
                    }
                }
            }
        }       
        /// <summary>
        /// Same flow as openDialog_BothAV, except the only-video menu item is checked and the first
        /// transport flag is false.
        /// </summary>
        private void openDialog_OnlyVideo(string sessionName, string puId, int channelNo)
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            else
            {
                this.VideoReview_ChannelMenu_BothAV.Checked = false;
                this.VideoReview_ChannelMenu_OnlyVideo.Checked = true;
                this.VideoReview_ChannelMenu_OnlyAudio.Checked = false;

                this.m_globalParam.CuAdapter.setChannelTransportStatus_AVTransStatus(sessionName, puId, channelNo, false, true);

                SelraRix.CuDialog.Dialog dlg = this.m_globalParam.garnemexDialog.getDialog(sessionName, puId, channelNo);
                if (dlg == null || dlg.playDialog == null)
                {
                    this.m_globalParam.CuAdapter.setChannelTransportStatus_BeginTrans_Request(sessionName, puId, channelNo);
                }
                else
                {
                    SelraRix.CuSession.Channel cell = this.m_globalParam.garnemexSession.getChannel(sessionName, puId, channelNo);
                    // When a play dialog already exists, the channel is looked up and its pending
                    // recordTrans request starts recording, as in openDialog_BothAV.
                    if (cell.recordTrans == true && dlg.recording == false) //是否需要开启录像
                    {                        
                        ((VideoDialog)dlg.playDialog).clickRecordCtrl(true); //开启录像
                        cell.recordTrans = false;
                    }
                }
            }
        }
        #endregion
    }
}
