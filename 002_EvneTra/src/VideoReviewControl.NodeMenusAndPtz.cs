/*
 * Handles right-click menus, selection, dragging and double clicks on the device tree of the
 * preview view, and drives the PTZ preset and cruise controls. The menu preparers take the
 * session, PU and channel ancestors of m_currentNode, look the PU and channel up in the session
 * manager, and set item visibility, enabled and checked states and labels. Selecting a node walks
 * down single-child chains to a channel and selects its video dialog. The PTZ lists are rebuilt
 * from a channel's PtzInfo. The list handlers write the chosen names back to the channel bound in
 * m_cameraMoveCtrl, so rebuilds reselect them. Many handlers return at once when there is no
 * default session.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.BVSDKAdapter;
using static SelraRix.CuDialog;
using static SelraRix.CuSession;

namespace EvneTra
{
    // controls for the preview mode

    public partial class VideoReviewControl : UserControl
    {
        /// summary
        /// event handles for tabControlPuList
        /// summary

        // mouse up on common node in treeViewPuList
        private bool mouseUpOnPuNode()
        {
            // Prepares the PU context menu for m_currentNode. The folder items depend on the
            // selected tab and on folder membership. The speak items depend on the PU's online
            // state and on whether this PU owns the open speak dialog. Returns false only when the
            // node is not a PU or has no session ancestor; every other path returns true once the
            // menu is set.
            if (m_currentNode.type != TreeNodeInType.Type.Pu)
            {
                return false;
            }

            // The session ancestor is needed because the PU is looked up by session name further
            // down.
            TreeNodeInType parentNode = m_currentNode.SessionNode;
            if (parentNode == null)
            {
                return false;
            }

            // Folder moves exist only on the LocalGroup tab; on any other tab both folder items
            // are hidden.
            if (tabControlPuList.SelectedTab == LocalGroup)
            {
                if (m_currentNode.PuFolderNode == null) // not in any folder
                {
                    // The submenu is rebuilt on every opening, so clearing it first keeps folders
                    // from being listed twice. The folder list is sorted first so the items follow
                    // its order.
                    VideoReview_PUMenu_MovePu2Folder.DropDownItems.Clear();

                    m_globalParam.puGroup.puFolderListSort();
                    int j = 0;
                    for (; j < m_globalParam.puGroup.PuFolderList.Count; j++)
                    {
                        PuGroup.PuFolder puFolder = (PuGroup.PuFolder)m_globalParam.puGroup.PuFolderList[j];
                        if (!VideoReview_PUMenu_MovePu2Folder.Visible)
                            VideoReview_PUMenu_MovePu2Folder.Visible = true;
                        ToolStripMenuItem stripItem = new ToolStripMenuItem(puFolder.name);
                        // The folder id in Tag is what the click handler passes to getPuFolderNode
                        // to find the target folder node.
                        stripItem.Tag = puFolder.id;
                        VideoReview_PUMenu_MovePu2Folder.DropDownItems.Add(stripItem);

                        stripItem.Click += new EventHandler(toolStripMenuItemPuFolderItem_Click);
                    }

                    // With no folders the loop never runs and nothing makes the submenu visible,
                    // so it is hidden here rather than shown empty.
                    if (VideoReview_PUMenu_MovePu2Folder.DropDownItems.Count == 0)
                    {
                        VideoReview_PUMenu_MovePu2Folder.Visible = false;
                    }

                    VideoReview_PUMenu_RemoveFromFolder.Visible = false;
                }
                else
                {
                    // A PU already in a folder can only be taken out, so the move submenu is
                    // hidden and the remove item shown.
                    VideoReview_PUMenu_MovePu2Folder.Visible = false;
                    VideoReview_PUMenu_RemoveFromFolder.Visible = true;
                }
            }
            else
            {
                VideoReview_PUMenu_MovePu2Folder.Visible = false;
                VideoReview_PUMenu_RemoveFromFolder.Visible = false;
            }

            // The PU is looked up by session name and PU id. When it is not found, the enabled
            // state of the speak items stays as the previous opening left it.
            Pu pu = m_globalParam.garnemexSession.getPu(parentNode.Name, m_currentNode.Name);
            if (pu != null)
            {
                // Offline, or without a speak channel, both speak items are disabled and the label
                // is reset. The method then ends before the speak dialog is checked.
                if ((pu.speakChannel == null) || (!pu.onlineStatus))
                {
                    VideoReview_PUMenu_SpeakCtrl.Text = MultiLanguage.ConvertDynamicString("VideoReview_PUMenu_BeginSpeak");
                    VideoReview_PUMenu_SpeakCtrl.Enabled = false;
                    VideoReview_PUMenu_Propaganda.Enabled = false;

                    return true;
                }
                else
                {
                    VideoReview_PUMenu_SpeakCtrl.Enabled = true;
                    VideoReview_PUMenu_Propaganda.Enabled = true;
                }
            }

            // Only one speak dialog is held here; with none open, the item offers to begin
            // speaking.
            Dialog pu_dlg = m_globalParam.garnemexDialog.SpeakDialog;
            if (pu_dlg == null)
            {
                VideoReview_PUMenu_SpeakCtrl.Text = MultiLanguage.ConvertDynamicString("VideoReview_PUMenu_BeginSpeak");
                return (true);
            }

            // the same node, but they may not in the same tree?
            TreeNodeInType speakNode = this.getPu(pu_dlg.channel.parent.parent.Name, pu_dlg.channel.parent.id);
            // The speak dialog's channel parent is its PU, and that PU's parent is the session.
            // The tree node found for them is compared by reference, so End is offered only on the
            // PU that is speaking.
            if (m_currentNode == speakNode)
            {
                VideoReview_PUMenu_SpeakCtrl.Text = MultiLanguage.ConvertDynamicString("VideoReview_PUMenu_EndSpeak");
            }
            else
            {
                VideoReview_PUMenu_SpeakCtrl.Text = MultiLanguage.ConvertDynamicString("VideoReview_PUMenu_BeginSpeak");
            }
            return (true);
        }

        /// <summary>
        /// Moves the right-clicked PU node under the folder chosen in the submenu. The node is
        /// detached from its parent and attached to the folder node whose Tag matches the item's
        /// Tag. The membership is then recorded in puGroup by folder id and PU name.
        /// </summary>
        private void toolStripMenuItemPuFolderItem_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;

            ToolStripMenuItem item = sender as ToolStripMenuItem;

            // A node without a parent is not moved at all.
            if (m_currentNode.Parent == null)
            {
                return;
            }

            m_currentNode.Parent.Nodes.Remove(m_currentNode);

            TreeNodeInType nodeFolder = getPuFolderNode((string)item.Tag);

            if (nodeFolder == null)
            {
                return;
            }

            nodeFolder.Nodes.Add(m_currentNode);
            m_globalParam.puGroup.addPu2PuFolder((string)nodeFolder.Tag, m_currentNode.Name);

            // nobody refers it again?
            m_currentNode = null;
        }

        private TreeNodeInType getPuFolderNode(TreeNodeInType parentNode, string szFolderID)
        {
            // Depth-first search in tree order: each folder child is tested before its own
            // subfolders, and the first match wins. Only folder children are descended into, so a
            // folder nested under a non-folder node is not reached. Ids are compared ignoring case
            // under the current culture, so "AB" matches "ab".
            foreach (TreeNodeInType child in parentNode.Nodes)
            {
                if (child.type == TreeNodeInType.Type.PuFolder)
                {
                    if (((string)child.Tag).Equals(szFolderID, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return child;
                    }

                    TreeNodeInType node = getPuFolderNode(child, szFolderID);   // recursion
                    if (node != null)
                    {
                        return node;
                    }
                }
            }

            return null;
        }

        private TreeNodeInType getPuFolderNode(string FolderID)
        {
            // Searches only under the default session's node; without that node no folder is
            // found.
            TreeNodeInType node = getSession(m_globalParam.garnemexSession.DefaultSessionName);
            if (node == null)
            {
                return null;
            }

            return getPuFolderNode(node, FolderID);
        }

        // mouse up on channel node in treeViewPuList
        private bool mouseUpOnChannelNode()
        {
            // Prepares the channel context menu. Returns false only when the node is not a channel
            // or lacks its session or PU ancestor. All other paths return true, including the ones
            // that leave the whole menu disabled.
            if (m_currentNode.type != TreeNodeInType.Type.Channel)
            {
                return false;
            }

            if ((m_currentNode.SessionNode == null) || (m_currentNode.PuNode == null))
            {
                return false;
            }

            // A channel node's Name holds its channel number as text, so a node named "2" is
            // looked up as channel 2 of its PU.
            int channelNo = int.Parse(m_currentNode.Name);
            string sessionName = m_currentNode.SessionNode.Name;
            string puID = m_currentNode.PuNode.Name;
            Pu pu = m_globalParam.garnemexSession.getPu(sessionName, puID);
            // If the PU is unknown, the menu state is left as the last opening set it.
            if (pu == null)
            {
                return true;
            }

            // An offline PU disables the whole menu strip, not single items.
            if (!pu.onlineStatus)
            {
                contextMenuStripChannel.Enabled = false;
                return true;
            }

            Channel channel = m_globalParam.garnemexSession.getChannel(sessionName, puID, channelNo);
            // A channel with neither video nor audio has nothing to transport, so the whole menu
            // is disabled as well.
            if ((channel == null) || ((!channel.video) && (!channel.audio)))
            {
                contextMenuStripChannel.Enabled = false;
                return true;
            }

            // Each stream item is enabled only when the channel carries what it needs. Both
            // streams enable all three items; a single stream enables only its own item.
            contextMenuStripChannel.Enabled = true;
            if (channel.video && channel.audio)
            {
                VideoReview_ChannelMenu_OnlyAudio.Enabled = true;
                VideoReview_ChannelMenu_BothAV.Enabled = true;
                VideoReview_ChannelMenu_OnlyVideo.Enabled = true;
            }
            else if (channel.video && !channel.audio)
            {
                VideoReview_ChannelMenu_OnlyVideo.Enabled = true;
                VideoReview_ChannelMenu_OnlyAudio.Enabled = false;
                VideoReview_ChannelMenu_BothAV.Enabled = false;
            }
            else if (!channel.video && channel.audio)
            {
                VideoReview_ChannelMenu_OnlyVideo.Enabled = false;
                VideoReview_ChannelMenu_OnlyAudio.Enabled = true;
                VideoReview_ChannelMenu_BothAV.Enabled = false;
            }
            else
            {
                VideoReview_ChannelMenu_OnlyVideo.Enabled = false;
                VideoReview_ChannelMenu_OnlyAudio.Enabled = false;
                VideoReview_ChannelMenu_BothAV.Enabled = false;
            }

            // Snapshot status holds one value, so only the item that value concerns is changed. A
            // PU capture value leaves the NRU capture item as it was, and the reverse holds too;
            // any other value clears both.
            if (channel.snapshotStatus == SNAPSHOTSTATUS.PUCAPTURE_ONGOING)
            {
                VideoReview_ChannelMenu_PuCaptureBegin.Checked = true;
            }
            else if (channel.snapshotStatus == SNAPSHOTSTATUS.PUCAPTURE_NOW)
            {
                VideoReview_ChannelMenu_PuCaptureBegin.Checked = false;
            }
            else if (channel.snapshotStatus == SNAPSHOTSTATUS.NRUCAPTURE_ONGOING)
            {
                VideoReview_ChannelMenu_NRUCaptureStart.Checked = true;
            }
            else if (channel.snapshotStatus == SNAPSHOTSTATUS.NRUCAPTURE_NOW)
            {
                VideoReview_ChannelMenu_NRUCaptureStart.Checked = false;
            }
            else
            {
                VideoReview_ChannelMenu_PuCaptureBegin.Checked = false;
                VideoReview_ChannelMenu_NRUCaptureStart.Checked = false;
            }

            // Manual record status follows the same pattern: a PU value touches only the PU record
            // item, a BV value only the BV record item, and any other value clears both.
            if (channel.manualRecordStaus == MANUALRECORDSTATUS.PUSTART)
            {
                VideoReview_ChannelMenu_PuRecordBegin.Checked = true;
            }
            else if (channel.manualRecordStaus == MANUALRECORDSTATUS.PUEND)
            {
                VideoReview_ChannelMenu_PuRecordBegin.Checked = false;
            }
            else if (channel.manualRecordStaus == MANUALRECORDSTATUS.BVSTART)
            {
                VideoReview_ChannelMenu_BvRecordBegin.Checked = true;
            }
            else if (channel.manualRecordStaus == MANUALRECORDSTATUS.BVEND)
            {
                VideoReview_ChannelMenu_BvRecordBegin.Checked = false;
            }
            else
            {
                VideoReview_ChannelMenu_PuRecordBegin.Checked = false;
                VideoReview_ChannelMenu_BvRecordBegin.Checked = false;
            }

            // The sound record item is checked only for CHANNEL_SOUND_RECORD_ASK_FOR_OPEN and
            // cleared for every other value.
            if (channel.soudRecordStatus == SOUDRECORDSTATUS.CHANNEL_SOUND_RECORD_ASK_FOR_OPEN)
            {
                VideoReview_ChannelMenu_BvSoundRecordBegin.Checked = true;
            }
            else
            {
                VideoReview_ChannelMenu_BvSoundRecordBegin.Checked = false;
            }
            
            // Stop is offered only when a dialog exists for the channel, transport has begun, and
            // IsShouldCloseChannel allows closing; otherwise the item offers Start.
            if (m_globalParam.garnemexDialog.getDialog(sessionName, puID, channelNo) != null)        // channel is in talking now
            {
                if (channel.beginTrans && IsShouldCloseChannel(channel))
                {
                    VideoReview_ChannelMenu_TransportCtrl.Text = MultiLanguage.ConvertDynamicString("VideoReview_ChannelMenu_StopTransport");
                }
                else
                {
                    VideoReview_ChannelMenu_TransportCtrl.Text = MultiLanguage.ConvertDynamicString("VideoReview_ChannelMenu_StartTransport");
                }
            }
            else
            {
                VideoReview_ChannelMenu_TransportCtrl.Text = MultiLanguage.ConvertDynamicString("VideoReview_ChannelMenu_StartTransport");
            }

            // All three checks are cleared, then at most one is set. Both streams win over one,
            // and audio is tested before video.
            VideoReview_ChannelMenu_BothAV.Checked = false;
            VideoReview_ChannelMenu_OnlyAudio.Checked = false;
            VideoReview_ChannelMenu_OnlyVideo.Checked = false;

            if (channel.audioTrans && channel.videoTrans)
            {
                VideoReview_ChannelMenu_BothAV.Checked = true;
            }
            else if (channel.audioTrans)
            {
                VideoReview_ChannelMenu_OnlyAudio.Checked = true;
            }
            else if (channel.videoTrans)
            {
                VideoReview_ChannelMenu_OnlyVideo.Checked = true;
               
            }
            return (true);
        }

        /// <summary>
        /// should close the special channel by menu item or doubleclick.
        /// </summary>
        /// <param name="channel"></param>
        private bool IsShouldCloseChannel(Channel channel)
        {
            // find the dialog
            Dialog cuDlg = m_globalParam.garnemexDialog.getDialog(channel, SelraRix.CuDialog.EDlgOpenType.DEFAULT);
            // Closing is refused only for a map video dialog that has no matching preview dialog
            // on the map panel and is shown on the TV wall. Without a dialog or a play dialog,
            // closing is allowed.
            if ((cuDlg != null) && (cuDlg.playDialog != null))
            {
                VideoDialog videoDlg = (VideoDialog)cuDlg.playDialog;
                // current is map and not on mappanel and on tv wall now, then can't close it.
                if (videoDlg.isMapDialog && m_globalParam.mapPanel.GetPreviewVDByMapVd(videoDlg) == null && videoDlg.BOnTvWall)
                    return false;
            }

            return true;
        }

        // refresh puTree content
        private void stripMenuItemRefresh_Click(object sender, EventArgs e)
        {
            // Asks for a fresh PU list for every session in SessionList. The manual search list is
            // used when the server supports it; otherwise the adapter's PU list command is used.
            // The tree itself is not changed in this method.
            if (m_globalParam.m_SearchPuListManual.bServerSupport)
            {
                for (int i = 0; i < m_globalParam.garnemexSession.SessionList.Count; i++)
                {
                    Session session = (Session)m_globalParam.garnemexSession.SessionList[i];
                    m_globalParam.m_SearchPuListManual.GetSearchPuList(session);
                }
            }
            else
            {
                for (int i = 0; i < m_globalParam.garnemexSession.SessionList.Count; i++)
                {
                    Session session = (Session)m_globalParam.garnemexSession.SessionList[i];
                    m_globalParam.IfAdapter.getPuListCmd(session);
                }
            }
        }

        /// <summary>
        /// event handles for treeViewVideo
        /// </summary>
        
        /// <summary>
        /// check if the specified channel can open.
        /// </summary>
        /// <param name="sessionName"></param>
        /// <param name="puId"></param>
        /// <param name="channelNo"></param>
        /// <returns>true - the channel can open,false - the channel can''t open.</returns>
        public bool checkChannelCanOpen(string sessionName, string puId, int channelNo)
        {
            // A channel with no dialog yet can always be opened. One that already has a dialog can
            // be opened only while that dialog's channel is online.
            Dialog cuDlg = m_globalParam.garnemexDialog.getDialog(sessionName, puId, channelNo);

            if (cuDlg == null)//not open analog
                return true;

            return cuDlg.channel.onlineStatus;
        }

        // treeViewVideo doubleclick
        private void treeViewVideo_DoubleClick(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;

            TreeView treeView = sender as TreeView;
            TreeNodeInType node = (TreeNodeInType)treeView.SelectedNode;
            if (node == null)
                return;
            //for mono
            System.Drawing.Point point = treeView.PointToClient(System.Windows.Forms.Cursor.Position);
            // The cursor is compared with the selected node's row, so a double click elsewhere in
            // the tree, after a node was selected, does not act on that node.
            if (point.Y < node.Bounds.Top || point.Y > node.Bounds.Bottom)
                return;

            // Only channel nodes start transport on double click, and only when
            // checkChannelCanOpen allows it.
            if (node.type == TreeNodeInType.Type.Channel)
            {
                if ((node.SessionNode == null) || (node.PuNode == null))
                {
                    return;
                }

                string sessionName = node.SessionNode.Name;
                string puID = node.PuNode.Name;
                int channelNo = int.Parse(node.Name);

                if (checkChannelCanOpen(sessionName, puID, channelNo))
                {
                    m_globalParam.CuAdapter.setChannelTransportStatus_BeginTrans(sessionName, puID, channelNo); 
                }
            }
        }

        // treeViewVideo item drag
        private void treeViewVideo_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;

            TreeNodeInType node = e.Item as TreeNodeInType;
            // Channel nodes are dragged only when they can be opened, PU nodes always, and other
            // node types start no drag. The node itself is the drag data, with the Link effect.
            if (node.type == TreeNodeInType.Type.Channel)
            {
                if ((node.SessionNode == null) || (node.PuNode == null))
                {
                    return;
                }

                string sessionName = node.SessionNode.Name;
                string puID = node.PuNode.Name;
                int channelNo = int.Parse(node.Name);

                if (checkChannelCanOpen(sessionName, puID, channelNo))
                {
                    DoDragDrop(e.Item, DragDropEffects.Link);
                }
            }
            else if (node.type == TreeNodeInType.Type.Pu)
            {
                DoDragDrop(e.Item, DragDropEffects.Link);
            }
        }

        // treeViewVideo item selected
        private void treeViewVideo_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;

            TreeNodeInType nodeSelected = (TreeNodeInType)e.Node;
            if (nodeSelected == null)
            {
                return;
            }
            // The selection and the first visible node are recorded on every selection, before any
            // of the filters below.
            m_selectedNode = nodeSelected;
            m_topTreeNode = treeViewVideo.TopNode;

            // The walk goes down while each level has exactly one child, so selecting a PU with
            // one channel, or a folder holding one such PU, reaches that channel. Any level with
            // two or more children stops the walk. A selected channel leaf skips the loop.
            if (nodeSelected.Nodes.Count > 1)
            {
                return; 
            }

            while (nodeSelected.Nodes.Count != 0)
            {
                if (nodeSelected.Nodes.Count > 1)
                {
                    return;
                }
                nodeSelected = (TreeNodeInType)nodeSelected.Nodes[0];
            }

            // Only a channel reached this way selects its video dialog and loads its video-in
            // parameters.
            if (nodeSelected.type != TreeNodeInType.Type.Channel)
            {
                return;
            }

            if ((nodeSelected.SessionNode == null) || (nodeSelected.PuNode == null))
            {
                return;
            }
            m_globalParam.CuAdapter.selectVideoDialog(nodeSelected.SessionNode.Name, nodeSelected.PuNode.Name, int.Parse(nodeSelected.Name));
            getVideoInParam(nodeSelected);

            return;
        }

        public void selectNode(string sessionName, string puId, int channelNo)
        {
            // Finds the channel node by the text form of the channel number, the same form the
            // Name parse expects elsewhere. Setting SelectedNode raises AfterSelect, so the
            // single-child walk and dialog selection run again; a null node clears the selection.
            // A hidden node is brought into view by scrolling its parent to the top.
            TreeNodeInType node = getChannel(sessionName, puId, channelNo.ToString());

            treeViewVideo.SelectedNode = node;

            if(node != null && (!node.IsVisible))
                treeViewVideo.TopNode = node.Parent;
        }

        // choose this item will collapse all nodes
        private void toolStripMenuItemCollapseAll_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;

            treeViewVideo.CollapseAll();
        }

        // choose this item will expand all nodes
        private void toolStripMenuItemExpandAll_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;

            treeViewVideo.ExpandAll();
        }

        /// summary
        /// event handles for panelCtrlMenu
        /// summary

        public void enablePTZControl(Dialog cuDlg)
        {
            // Binds the PTZ panel to cuDlg. The camera control takes the dialog first, then the
            // lists are filled from its channel, and then the video-in parameters are read for the
            // selected tree node. Only after that are the lists and their buttons enabled. cuDlg
            // must not be null, since its channel is read.
            m_cameraMoveCtrl.PTZEnable(cuDlg);

            setPTZPresetCruiseList(cuDlg.channel);

            getVideoInParam((TreeNodeInType)treeViewVideo.SelectedNode);

            comboBoxPTZPresetPoint.Enabled = true;
            comboBoxPTZCruiseRoute.Enabled = true;
            PTZ_PresetCruise_GotoPreset.Enabled = true;
            PTZ_PresetCruise_BeganToCruise.Enabled = true;
        }

        public void disablePTZControl()
        {
            // Undoes enablePTZControl and resets the cruise button label to its begin text.
            m_cameraMoveCtrl.PTZDisable();

            disableVideoParamSet();

            comboBoxPTZPresetPoint.Enabled = false;
            comboBoxPTZCruiseRoute.Enabled = false;
            PTZ_PresetCruise_GotoPreset.Enabled = false;
            PTZ_PresetCruise_BeganToCruise.Enabled = false;
            PTZ_PresetCruise_BeganToCruise.Text = MultiLanguage.ConvertDynamicString("PTZ_PresetCruise_BeganToCruise");
        }

        private void comboBoxPTZPresetPoint_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;

            // Opening either list asks for fresh preset data, subject to the throttle in
            // getPTZPresetList.
            getPTZPresetList();
        }

        private void comboBoxPTZCruiseRoute_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;

            getPTZPresetList();
        }

        private void getPTZPresetList()
        {
            // Requests are throttled: a call that comes more than 0 and at most 20 seconds after
            // the last one returns at once. For example, a click 12 seconds after the last request
            // does nothing, while one 25 seconds after sends a new request. A negative span, as
            // when the clock moves back, is not throttled.
            TimeSpan ts = DateTime.Now.Subtract(m_lastGetPTZAttrTime);
            if ((ts.TotalSeconds > 0) && (ts.TotalSeconds <= 20))
            {
                return;
            }

            // The time is stored before the dialog check, so a call with no bound dialog still
            // starts a new 20-second window.
            m_lastGetPTZAttrTime = DateTime.Now;

            if (m_cameraMoveCtrl.CurrentCuDialog != null)
            {
                m_globalParam.garnemexSession.getPTZPreset(m_cameraMoveCtrl.CurrentCuDialog.channel);
            }
        }

        public void setPTZPresetCruiseList(PuPtz puPtz)
        {
            // Both lists are cleared first, so a null puPtz leaves them empty.
            comboBoxPTZCruiseRoute.Items.Clear();
            comboBoxPTZPresetPoint.Items.Clear();

            if (puPtz == null)
            {
                return;
            }

            string name = "";
            // Every preset is listed. The one whose name equals the channel's current preset is
            // remembered, the last one if names repeat, and is selected afterwards; with no match
            // the first preset is selected. Selecting raises SelectedIndexChanged, which writes
            // the name back to the bound dialog's channel.
            for (int i = 0; i < puPtz.presetArray.Count; i++)
            {
                PuPresetPoint puPreset = (PuPresetPoint)puPtz.presetArray[i];
                if ((puPtz.PtzChannel.currentPreset.Length > 0) && (puPtz.PtzChannel.currentPreset.Equals(puPreset.name)))
                {
                    name = puPreset.name;
                }

                comboBoxPTZPresetPoint.Items.Add(puPreset.name);
            }

            if (comboBoxPTZPresetPoint.Items.Count > 0)
            {
                if (name.Length > 0)
                {
                    comboBoxPTZPresetPoint.SelectedItem = name;
                }
                else
                {
                    comboBoxPTZPresetPoint.SelectedIndex = 0;
                }
            }

            // Cruise lines are listed only when both presets and cruise lines exist; otherwise the
            // cruise list stays empty and the button shows its begin text. For example, 3 presets
            // and 0 cruise lines fill only the preset list.
            if ((puPtz.cruiseLineArray.Count == 0) || (puPtz.presetArray.Count == 0))
            {
                PTZ_PresetCruise_BeganToCruise.Text = MultiLanguage.ConvertDynamicString("PTZ_PresetCruise_BeganToCruise");
                return;
            }

            name = "";
            // Cruise selection follows the same rule as presets, matched against the channel's
            // current cruise name.
            for (int i = 0; i < puPtz.cruiseLineArray.Count; i++)
            {
                PuCruiseLine cruiseLine = (PuCruiseLine)puPtz.cruiseLineArray[i];
                if ((puPtz.PtzChannel.currentCruise.Length > 0) && (puPtz.PtzChannel.currentCruise.Equals(cruiseLine.name)))
                {
                    name = cruiseLine.name;
                }

                comboBoxPTZCruiseRoute.Items.Add(cruiseLine.name);
            }

            if (comboBoxPTZCruiseRoute.Items.Count > 0)
            {
                if (name.Length > 0)
                {
                    comboBoxPTZCruiseRoute.SelectedItem = name;
                }
                else 
                {
                    comboBoxPTZCruiseRoute.SelectedIndex = 0;
                }
            }

            // The button offers stop while a route is recorded as running in currentCruise.
            if (puPtz.currentCruise != null)
            {
                PTZ_PresetCruise_BeganToCruise.Text = MultiLanguage.ConvertDynamicString("PTZ_PresetCruise_StopTheCruise");
            }
            else
            {
                PTZ_PresetCruise_BeganToCruise.Text = MultiLanguage.ConvertDynamicString("PTZ_PresetCruise_BeganToCruise");
            }
        }

        public void setPTZPresetCruiseList(Channel channel)
        {
            // Fills the lists the same way as the PuPtz overload, reading from channel.PtzInfo;
            // channel must not be null.
            comboBoxPTZCruiseRoute.Items.Clear();
            comboBoxPTZPresetPoint.Items.Clear();

            PuPtz puPtz = channel.PtzInfo;
            // Without PTZ data yet, preset data is requested from the session and both lists stay
            // empty.
            if (puPtz == null)
            {
                m_globalParam.garnemexSession.getPTZPreset(channel);
                return;
            }

            string name = "";
            // The steps below repeat those of the PuPtz overload step for step, so both give the
            // same lists for the same data.
            for (int i = 0; i < puPtz.presetArray.Count; i++)
            {
                PuPresetPoint puPreset = (PuPresetPoint)puPtz.presetArray[i];
                if ((puPtz.PtzChannel.currentPreset.Length > 0) && (puPtz.PtzChannel.currentPreset.Equals(puPreset.name)))
                {
                    name = puPreset.name;
                }

                comboBoxPTZPresetPoint.Items.Add(puPreset.name);
            }

            if (comboBoxPTZPresetPoint.Items.Count > 0)
            {
                if (name.Length > 0)
                {
                    comboBoxPTZPresetPoint.SelectedItem = name;
                }
                else
                {
                    comboBoxPTZPresetPoint.SelectedIndex = 0;
                }
            }

            if ((puPtz.cruiseLineArray.Count == 0) || (puPtz.presetArray.Count == 0))
            {
                PTZ_PresetCruise_BeganToCruise.Text = MultiLanguage.ConvertDynamicString("PTZ_PresetCruise_BeganToCruise");
                return;
            }

            name = "";
            for (int i = 0; i < puPtz.cruiseLineArray.Count; i++)
            {
                PuCruiseLine cruiseLine = (PuCruiseLine)puPtz.cruiseLineArray[i];
                if ((puPtz.PtzChannel.currentCruise.Length > 0) && (puPtz.PtzChannel.currentCruise.Equals(cruiseLine.name)))
                {
                    name = cruiseLine.name;
                }

                comboBoxPTZCruiseRoute.Items.Add(cruiseLine.name);
            }

            if (comboBoxPTZCruiseRoute.Items.Count > 0)
            {
                if (name.Length > 0)
                {
                    comboBoxPTZCruiseRoute.SelectedItem = name;
                }
                else
                {
                    comboBoxPTZCruiseRoute.SelectedIndex = 0;
                }
            }

            if (puPtz.currentCruise != null)
            {
                PTZ_PresetCruise_BeganToCruise.Text = MultiLanguage.ConvertDynamicString("PTZ_PresetCruise_StopTheCruise");
            }
            else
            {
                PTZ_PresetCruise_BeganToCruise.Text = MultiLanguage.ConvertDynamicString("PTZ_PresetCruise_BeganToCruise");
            }
        }

        // fast locate to the selected preset point
        private void buttonPTZPresetPoint_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;

            if (m_cameraMoveCtrl.CurrentCuDialog == null)
            {
                return;
            }

            if (m_cameraMoveCtrl.CurrentCuDialog.channel.PtzInfo == null)
            {
                return;
            }

            // The selected name is mapped back to the preset's index. With no selection or no
            // match it stays -1 and nothing is sent; if names repeat, the last match's index is
            // used.
            int puPresetNo = -1;
            for (int i = 0; i < m_cameraMoveCtrl.CurrentCuDialog.channel.PtzInfo.presetArray.Count; i++)
            {
                PuPresetPoint puPreset = (PuPresetPoint)m_cameraMoveCtrl.CurrentCuDialog.channel.PtzInfo.presetArray[i];
                if ((comboBoxPTZPresetPoint.SelectedItem != null) && (comboBoxPTZPresetPoint.SelectedItem.ToString().Equals(puPreset.name)))
                {
                    puPresetNo = puPreset.index;
                }
            }

            if (-1 == puPresetNo)
            {
                return;
            }

            // The command carries the preset index in iParam1 and the current PTZ speed twice, as
            // a pointer-sized value in iParam2 and as an int in iParam3. It goes over the default
            // session to the PU that owns the bound channel, at the channel's PTZIdx.
            GARNEMEX_PUCFG_PTZControl ptzCtrl = new GARNEMEX_PUCFG_PTZControl();
            ptzCtrl.iPTZCommand = CNL_OFF_AV;
            ptzCtrl.iParam1 = puPresetNo;
            ptzCtrl.iParam2 = (IntPtr)m_cameraMoveCtrl.PTZSpeed;
            ptzCtrl.iParam3 = m_cameraMoveCtrl.PTZSpeed;
            m_globalParam.CuAdapter.PTZControl(m_globalParam.garnemexSession.DefaultSession.session, 
                m_cameraMoveCtrl.CurrentCuDialog.channel.parent.id, 
                m_cameraMoveCtrl.CurrentCuDialog.channel.PTZIdx, 
                ptzCtrl);

        }

        // begin to move the camera according to the selected cruise
        private void buttonPTZCruiseRoute_Click(object sender, EventArgs e)
        {
            // The button toggles the selected cruise route. Nothing happens without a bound
            // dialog, a default session, at least one listed route and PTZ data.
            if ((m_cameraMoveCtrl.CurrentCuDialog == null) || (m_globalParam.garnemexSession.DefaultSession == null) || (comboBoxPTZCruiseRoute.Items.Count == 0))
            {
                return;
            }

            if (m_cameraMoveCtrl.CurrentCuDialog.channel.PtzInfo == null)
            {
                return;
            }

            // curCruiseNo is the selected route's index and oldCruiseNo the running route's index;
            // each stays -1 when not found.
            int curCruiseNo = -1;
            int oldCruiseNo = -1;
            bool bFindCur = false;
            bool bFindOld = false;

            // With no running route there is no old index to find, so the loop may stop as soon as
            // the selected route is found.
            if (m_cameraMoveCtrl.CurrentCuDialog.channel.PtzInfo.currentCruise == null)
                bFindOld = true;

            for (int i = 0; i < m_cameraMoveCtrl.CurrentCuDialog.channel.PtzInfo.cruiseLineArray.Count; i++)
            {
                PuCruiseLine cruiseLine = (PuCruiseLine)m_cameraMoveCtrl.CurrentCuDialog.channel.PtzInfo.cruiseLineArray[i];
                if ((comboBoxPTZCruiseRoute.SelectedItem != null) && (comboBoxPTZCruiseRoute.SelectedItem.ToString().Equals(cruiseLine.name)))
                {
                    curCruiseNo = cruiseLine.index;
                    bFindCur = true;
                }

                if (m_cameraMoveCtrl.CurrentCuDialog.channel.PtzInfo.currentCruise != null && cruiseLine.name.Equals(m_cameraMoveCtrl.CurrentCuDialog.channel.PtzInfo.currentCruise.name))
                {
                    oldCruiseNo= cruiseLine.index;
                    bFindOld = true;
                }

                if (bFindCur & bFindOld)
                    break;
            }

            // Without a matching selected route nothing is sent.
            if (-1 == curCruiseNo)
            {
                return;
            }

            GARNEMEX_PUCFG_PTZControl ptzCtrl = new GARNEMEX_PUCFG_PTZControl();

            // When switching routes, the running route is first sent command 19 with its own index
            // and cleared, so the code below treats the selected route as not running. For
            // example, with route 2 running and route 5 selected, 19 goes out for 2 and then 18
            // for 5.
            if (curCruiseNo != oldCruiseNo)
            {
                if (m_cameraMoveCtrl.CurrentCuDialog.channel.PtzInfo.currentCruise != null)
                {
                    ptzCtrl.iParam1 = oldCruiseNo;
                    ptzCtrl.iParam2 = IntPtr.Zero;
                    ptzCtrl.iParam3 = 0;
                    ptzCtrl.iPTZCommand = 19;
                    m_globalParam.CuAdapter.PTZControl(m_globalParam.garnemexSession.DefaultSession.session,
                                                       m_cameraMoveCtrl.CurrentCuDialog.channel.parent.id,
                                                       m_cameraMoveCtrl.CurrentCuDialog.channel.PTZIdx,
                                                       ptzCtrl);

                    m_cameraMoveCtrl.CurrentCuDialog.channel.PtzInfo.currentCruise = null;
                }
            }

            // With nothing running, the selected route is recorded as current and the label offers
            // stop. With the same route running, it is cleared and the label offers begin. For
            // example, a first click on route 2 sends 18 with 2, and a second click sends 19 with
            // 2.
            if (m_cameraMoveCtrl.CurrentCuDialog.channel.PtzInfo.currentCruise == null)
            {
                PTZ_PresetCruise_BeganToCruise.Text = MultiLanguage.ConvertDynamicString("PTZ_PresetCruise_StopTheCruise");
                for (int i = 0; i < m_cameraMoveCtrl.CurrentCuDialog.channel.PtzInfo.cruiseLineArray.Count; i++)
                {
                    // SelectedItem is not null here, because curCruiseNo can only have been found
                    // through a selected item.
                    if (((PuCruiseLine)m_cameraMoveCtrl.CurrentCuDialog.channel.PtzInfo.cruiseLineArray[i]).name.Equals(comboBoxPTZCruiseRoute.SelectedItem.ToString()))
                    {
                        m_cameraMoveCtrl.CurrentCuDialog.channel.PtzInfo.currentCruise = (PuCruiseLine)m_cameraMoveCtrl.CurrentCuDialog.channel.PtzInfo.cruiseLineArray[i];
                        break;
                    }
                }
            }
            else
            {
                PTZ_PresetCruise_BeganToCruise.Text = MultiLanguage.ConvertDynamicString("PTZ_PresetCruise_BeganToCruise");
                m_cameraMoveCtrl.CurrentCuDialog.channel.PtzInfo.currentCruise = null;
            }

            // The command follows the state just set: 18 when a route is now recorded, 19 when it
            // was cleared. iParam2 and iParam3 carry zero.
            if (m_cameraMoveCtrl.CurrentCuDialog.channel.PtzInfo.currentCruise != null)
            {
                ptzCtrl.iPTZCommand = 18;
            }
            else
            {
                ptzCtrl.iPTZCommand = 19;
            }

            ptzCtrl.iParam1 = curCruiseNo;
            ptzCtrl.iParam2 = IntPtr.Zero;
            ptzCtrl.iParam3 = 0;
            m_globalParam.CuAdapter.PTZControl(m_globalParam.garnemexSession.DefaultSession.session,
                                               m_cameraMoveCtrl.CurrentCuDialog.channel.parent.id,
                                               m_cameraMoveCtrl.CurrentCuDialog.channel.PTZIdx,
                                               ptzCtrl);
        }

        // preset point changed
        private void comboBoxPTZPresetPoint_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxPTZPresetPoint.SelectedItem == null)
            {
                return;
            }

            // The chosen name is stored on the bound channel as its current preset, which is the
            // name the list rebuild selects again.
            if (m_cameraMoveCtrl.CurrentCuDialog != null)
            {
                if (comboBoxPTZPresetPoint.SelectedItem != null)
                {
                    m_cameraMoveCtrl.CurrentCuDialog.channel.currentPreset = comboBoxPTZPresetPoint.SelectedItem.ToString();
                }
            }
        }

        // cruise line changed
        private void comboBoxPTZCruiseRoute_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chosen route name is stored on the channel as a string. This is separate from
            // PtzInfo.currentCruise, which holds the route object recorded by the cruise button.
            if ((m_cameraMoveCtrl.CurrentCuDialog == null) || (m_cameraMoveCtrl.CurrentCuDialog.channel.PtzInfo == null) || (comboBoxPTZCruiseRoute.SelectedItem == null))
            {
                return;
            }
            m_cameraMoveCtrl.CurrentCuDialog.channel.currentCruise = comboBoxPTZCruiseRoute.SelectedItem.ToString();

            // The button offers stop only when the selected route is the one recorded as running.
            // Picking another route shows begin, because a click would then switch routes.
            if ((m_cameraMoveCtrl.CurrentCuDialog.channel.PtzInfo.currentCruise == null) ||
                (!m_cameraMoveCtrl.CurrentCuDialog.channel.currentCruise.Equals(m_cameraMoveCtrl.CurrentCuDialog.channel.PtzInfo.currentCruise.name)))
            {
                PTZ_PresetCruise_BeganToCruise.Text = MultiLanguage.ConvertDynamicString("PTZ_PresetCruise_BeganToCruise");
            }
            else
            {
                PTZ_PresetCruise_BeganToCruise.Text = MultiLanguage.ConvertDynamicString("PTZ_PresetCruise_StopTheCruise");
            }
        }

        /// summary
        /// event handles for single preview channel control panel when changed to one view
        /// summary

        public void clearPresetCruise(Dialog cuDlg)
        {
            // Clears the PTZ panel only when cuDlg is the dialog it is bound to, compared by the
            // dialog field; closing any other dialog leaves the panel as it is.
            if ((m_cameraMoveCtrl.CurrentCuDialog != null) && (m_cameraMoveCtrl.CurrentCuDialog.dialog == cuDlg.dialog))
            {
                clearPresetCruiseInLogout();
            }
        }

        public void clearPresetCruiseInLogout()
        {
            // Empties both lists and their text, then disables the PTZ and video parameter
            // controls and clears the sort timer.
            if (comboBoxPTZCruiseRoute.Items != null)
            {
                comboBoxPTZCruiseRoute.Items.Clear();
            }
            comboBoxPTZCruiseRoute.Text = "";

            if (comboBoxPTZPresetPoint.Items != null)
            {
                comboBoxPTZPresetPoint.Items.Clear();
            }
            comboBoxPTZPresetPoint.Text = "";

            disablePTZControl();
            disableVideoParamSet();
            ClearSortTimer();
        }

        private void toolStripMenuItemCreatePuFolder_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;

            // Creates a folder in puGroup, adds a node for it as the first child of m_currentNode,
            // and starts in-place label editing on it. The folder id goes into Tag, where
            // getPuFolderNode and the move handler look for it.
            TreeNodeInType node = new TreeNodeInType(TreeNodeInType.Type.PuFolder);

            PuGroup.PuFolder folder = m_globalParam.puGroup.createPuGroup("");
            node.Text = folder.name;
            node.Tag = folder.id;
            node.ContextMenuStrip = contextMenuStripPuFolder;
            node.ImageIndex = node.SelectedImageIndex = PU_FOLDER_IMAGE_IDX;

            m_currentNode.Nodes.Insert(0, node);
            treeViewVideo.SelectedNode = node;
            treeViewVideo.LabelEdit = true;
            node.BeginEdit();

            // The group file is saved at once, before the label edit finishes, so the folder is
            // stored with the name it got at creation.
            m_globalParam.puGroup.saveXmlFile();

            m_currentNode = node;
        }
    }
}
