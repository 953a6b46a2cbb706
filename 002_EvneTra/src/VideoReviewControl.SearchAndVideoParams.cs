/*
 * Part of a WinForms control that finds device nodes in the video tree and reads and writes one
 * channel's color settings through the SDK. It also follows device-list search progress,
 * owner-draws tree nodes, starts and stops remote sound recording, and adds folders. Many of the
 * personal-list and propaganda handlers only pass calls on to objects held in m_globalParam. The
 * color sliders work in a cycle that shares m_Node, m_GARNEMEX_PUCFG_VideoIn and m_IPC_list:
 * getVideoInParam issues the read, onGetVideoColorCtl fills and enables the sliders,
 * btn_VideoParamApply_Click sends the edited struct with unmanaged list buffers, and
 * onSetVideoColorCtl frees those buffers and re-enables the button.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using SelraRix;
using static SelraRix.CuDialog;
using EvneTra;
using EvneTra.MainLeftPanel;
using ElleVo;
using BVSDKAdapter = SelraRix.BVSDKAdapter;
using System.Timers;
using static SelraRix.Event;

namespace EvneTra
{
    public partial class VideoReviewControl : UserControl
    {
        /// <summary>
        /// Foreground color that marks an active channel node; treeViewVideo_DrawNode compares a
        /// channel's ForeColor against it and draws a match in bold green.
        /// </summary>
        public static Color ACTIVE_COLOR = Color.FromArgb(25, 159, 245);

        /// <summary>
        /// Returns the tree node of an online device in the default session and expands its
        /// ancestors so it can be seen. It returns null on an empty id, an empty tree, an unknown
        /// or offline device, a missing session node, or no match.
        /// </summary>
        public TreeNodeInType GetAlarmPuNode(string szPuId)
        {
            if (szPuId.Length == 0)
            {
                return null;
            }

            if (treeViewVideo.Nodes.Count == 0)
            {
                return null;
            }

            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, szPuId);

            if (pu == null || !pu.onlineStatus)
            {
                return null;
            }

            TreeNodeInType sessionNode = getSession(m_globalParam.garnemexSession.DefaultSessionName);
            if (sessionNode == null)
            {
                return null;
            }

            // Each direct child of the session node is a remote group, a folder or a device node.
            // Group kinds are searched in depth; any other kind is matched by Name against the
            // device id, ignoring case.
            for (int i = 0; i < sessionNode.Nodes.Count; i++)
            {
                TreeNodeInType groupNode = sessionNode.Nodes[i] as TreeNodeInType;
                if (groupNode.type == TreeNodeInType.Type.RemoteGroup)
                {
                    TreeNodeInType node = findPuTreeNodeInGroupNode(groupNode, pu);
                    if (node != null)
                    {
                        // The loop walks the parent chain from the found node's parent up to the
                        // group node and expands each one. It needs the found node to lie under
                        // groupNode, which holds because findPuTreeNodeInGroupNode only returns
                        // descendants.
                        TreeNodeInType tempNode = node.Parent as TreeNodeInType;
                        tempNode.Expand();
                        while (tempNode != groupNode)
                        {
                            tempNode = tempNode.Parent as TreeNodeInType;
                            tempNode.Expand();
                        }
                        return node;
                    }
                }
                else if (groupNode.type == TreeNodeInType.Type.PuFolder)
                {
                    TreeNodeInType node = findPuTreeNodeInGroupNode(groupNode, pu);
                    if (node != null)
                    {
                        // Only the folder itself is expanded here. Nodes nested below it keep
                        // their current expand state.
                        groupNode.Expand();
                        return node;
                    }
                }
                else
                {
                    if (pu.id.Equals(groupNode.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return groupNode;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Depth-first search that returns the first non-group node whose Name equals the device
        /// id, ignoring case. Remote groups and folders are both searched recursively. Children are
        /// checked in their order in the tree, so an earlier subtree wins when the id appears
        /// twice.
        /// </summary>
        private TreeNodeInType findPuTreeNodeInGroupNode(TreeNodeInType groupNode, CuSession.Pu pu)
        {
            for (int i = 0; i < groupNode.Nodes.Count; i++)
            {
                TreeNodeInType node = groupNode.Nodes[i] as TreeNodeInType;
                if (node.type == TreeNodeInType.Type.RemoteGroup)
                {
                    TreeNodeInType tempNode = findPuTreeNodeInGroupNode(node, pu);
                    if (tempNode != null)
                    {
                        return tempNode;
                    }
                }
                else if (node.type == TreeNodeInType.Type.PuFolder)
                {
                    TreeNodeInType tempNode = findPuTreeNodeInGroupNode(node, pu);
                    if (tempNode != null)
                    {
                        return tempNode;
                    }
                }
                else
                {
                    if (pu.id.Equals(node.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return node;
                    }
                }
            }

            return null;
        }

        public void StartNodeBlink(string szPuID)
        {
            m_treeNodeBlink.StartNodeBlink(szPuID);
        }

        public void StopNodeBlink(string szPuID)
        {
            m_treeNodeBlink.StopNodeBlink(szPuID);
        }

        /// <summary>
        /// The caller's reference is replaced only when this control has a list. Otherwise the
        /// variable passed in keeps its old value.
        /// </summary>
        public void setImageList(ref ImageList imageList)
        {
            if (m_puListImageList != null)
            {
                imageList = m_puListImageList;
            }
        }

        private void stripMenuItemPropagandaCtr(object sender, EventArgs e)
        {
            // The talk dialog is closed before the propaganda control is refreshed with the
            // selected node and shown.
            closeTalkDialog();
            propagandaInstance.fresh(treeViewVideo.SelectedNode);
            propagandaInstance.displayTheControl();
        }

        private void closeTalkDialog()
        {
            m_globalParam.garnemexDialog.closeTalk();
        }

        /// <summary>
        /// Stores the whole video-in struct and the two IPC byte lists for a later apply. The
        /// sliders show the settings of stVCC[0] only. Each value must lie within its TrackBar's
        /// Minimum..Maximum, or setting Value throws. The sliders are enabled last.
        /// </summary>
        public void onGetVideoColorCtl(CuSession.Channel channel, GARNEMEX_PUCFG_VideoIn videoInParam, byte[][] list)
        {
            m_GARNEMEX_PUCFG_VideoIn = videoInParam;
            m_IPC_list = list;
            m_tb_lighteness.Value = m_GARNEMEX_PUCFG_VideoIn.stVCC[0].cBrightness;
            m_tb_contrast.Value = m_GARNEMEX_PUCFG_VideoIn.stVCC[0].cContrast;
            m_tb_hue.Value = m_GARNEMEX_PUCFG_VideoIn.stVCC[0].cHue;
            m_tb_saturation.Value = m_GARNEMEX_PUCFG_VideoIn.stVCC[0].cSaturation;
            changeEnableStatus(true);
        }

        /// <summary>
        /// Requests the color settings of a channel node. Nothing happens for null or non-channel
        /// nodes.
        /// </summary>
        private void getVideoInParam(TreeNodeInType node)
        {
            if (node == null)
            {
                return;
            }

            if (node.type != TreeNodeInType.Type.Channel)
            {
                return;
            }

            // Sliders that are enabled and already showing this node's values are kept, and no new
            // request is sent.
            if (m_tb_contrast.Enabled && node == m_Node)
            {
                return;
            }

            // The sliders are disabled before the channel checks. If a check fails they stay
            // disabled, so no stale values from another channel can be applied.
            disableVideoParamSet();

            // The channel is found by the parent device's Name and the channel number held in the
            // node's Tag. The Tag must be a boxed int, or the cast throws.
            CuSession.Channel channel = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSession.session, node.Parent.Name, ((int)node.Tag));
            if ((channel == null) || !channel.beginTrans || (!channel.video))
            {
                return;
            }

            CuDialog.Dialog dialog = m_globalParam.garnemexDialog.getDialog(channel, CuDialog.EDlgOpenType.DEFAULT);
            if (dialog == null || !dialog.channel.beginTrans || !channel.parent.onlineStatus)
            {
                return;
            }

            // m_Node is set only once every check has passed. The apply click later uses it to
            // pick the device and channel to write to.
            m_Node = node;

            BVSDKAdapter.ManagedLayer_CuGetPuVideoIn(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session,
                                System.Text.Encoding.UTF8.GetBytes(node.Parent.Name), (int)node.Tag);

        }

        /// <summary>
        /// m_tb_contrast.Enabled stands for the state of the whole group. If it already equals
        /// isEnable, no control is touched.
        /// </summary>
        private void changeEnableStatus(bool isEnable)
        {
            if (m_tb_contrast.Enabled == isEnable)
            {
                return;
            }

            m_tb_lighteness.Enabled = isEnable;
            m_tb_hue.Enabled = isEnable;
            m_tb_saturation.Enabled = isEnable;
            m_tb_contrast.Enabled = isEnable;
            btn_VideoParamApply.Enabled = isEnable;

            // When disabling, the in-progress image is also hidden, so an apply indicator never
            // stays shown on disabled controls.
            if (!isEnable)
            {
                pictureBoxApply.Visible = false;
            }
        }

        /// <summary>
        /// All four value labels are rewritten on every call, whichever slider changed. Each is
        /// zero-padded to three digits, so a value of 7 shows as "(007)".
        /// </summary>
        private void m_tb_lighteness_ValueChanged(object sender, EventArgs e)
        {
            m_lab_lighteness_value.Text = String.Format("({0:D3})", m_tb_lighteness.Value);
            m_lab_rgb_value.Text = String.Format("({0:D3})", m_tb_hue.Value);
            m_lab_saturation_value.Text = String.Format("({0:D3})", m_tb_saturation.Value);
            m_lab_contrast_value.Text = String.Format("({0:D3})", m_tb_contrast.Value);
        }

        /// <summary>
        /// Writes the slider values to the device. The button is disabled and the progress image
        /// shown until onSetVideoColorCtl answers.
        /// </summary>
        private void btn_VideoParamApply_Click(object sender, EventArgs e)
        {
            pictureBoxApply.Visible = true;
            btn_VideoParamApply.Enabled = false;

            // Both stVCC entries get the same value, and each int is cast to byte. A slider value
            // of 128 is stored as 128 in stVCC[0] and stVCC[1].
            m_GARNEMEX_PUCFG_VideoIn.stVCC[0].cBrightness = m_GARNEMEX_PUCFG_VideoIn.stVCC[1].cBrightness = (byte)m_tb_lighteness.Value;
            m_GARNEMEX_PUCFG_VideoIn.stVCC[0].cContrast = m_GARNEMEX_PUCFG_VideoIn.stVCC[1].cContrast = (byte)m_tb_contrast.Value;
            m_GARNEMEX_PUCFG_VideoIn.stVCC[0].cHue = m_GARNEMEX_PUCFG_VideoIn.stVCC[1].cHue = (byte)m_tb_hue.Value;
            m_GARNEMEX_PUCFG_VideoIn.stVCC[0].cSaturation = m_GARNEMEX_PUCFG_VideoIn.stVCC[1].cSaturation = (byte)m_tb_saturation.Value;

            IntPtr dataPerPuAddress = IntPtr.Zero;
            IntPtr dataPerDeviceAddress = IntPtr.Zero;

            GARNEMEX_PUCFG_ChannelDevConnectCfg channelDevConnectCfg = m_GARNEMEX_PUCFG_VideoIn.stChannelDevConnectCfg;
            // Every connect option of the IPC type needs its connect and find lists as unmanaged
            // arrays. They are rebuilt from the byte lists saved by onGetVideoColorCtl.
            for (int i = 0; i < channelDevConnectCfg.szChannelConnectTypeOption.Length; i++)
            {
                if (channelDevConnectCfg.szChannelConnectTypeOption[i] == (int)GARNEMEX_PUCFG_ChannelConnectType_def.GARNEMEX_CHANNEL_CONNECT_TYPE_IPC)
                {
                    // The pointers are reset on each IPC option, so a buffer made for an earlier
                    // option is never attached to this one.
                    dataPerPuAddress = IntPtr.Zero;
                    dataPerDeviceAddress = IntPtr.Zero;
                    GARNEMEX_PUCFG_IPChannelConfig iPChannelConfig = channelDevConnectCfg.stParam[i].stIPChannelConfig;
                    if (iPChannelConfig.iIPChannelConnectCount > 0)
                    {
                        // The buffer size is the element struct size times the count. If the
                        // element were 40 bytes and 3 were connected, 120 bytes would be allocated
                        // and copied from m_IPC_list[0]. The byte list must hold at least that
                        // many bytes, or Marshal.Copy throws.
                        dataPerPuAddress = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_PUCFG_IPChannelInfo)) * iPChannelConfig.iIPChannelConnectCount);
                        Marshal.Copy(m_IPC_list[0], 0, dataPerPuAddress, Marshal.SizeOf(typeof(GARNEMEX_PUCFG_IPChannelInfo)) * iPChannelConfig.iIPChannelConnectCount);
                    }

                    if (iPChannelConfig.iIPChannelFindCount > 0)
                    {
                        // The find list is built the same way from m_IPC_list[1], sized by
                        // iIPChannelFindCount.
                        dataPerDeviceAddress = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_PUCFG_IPChannelInfo)) * iPChannelConfig.iIPChannelFindCount);
                        Marshal.Copy(m_IPC_list[1], 0, dataPerDeviceAddress, Marshal.SizeOf(typeof(GARNEMEX_PUCFG_IPChannelInfo)) * iPChannelConfig.iIPChannelFindCount);
                    }

                    // A count of zero leaves the matching pointer field as it was.
                    if (dataPerPuAddress != IntPtr.Zero)
                    {
                        iPChannelConfig.pstIPChannelConnectList = dataPerPuAddress;
                    }

                    if (dataPerDeviceAddress != IntPtr.Zero)
                    {
                        iPChannelConfig.pstIPChannelFindList = dataPerDeviceAddress;
                    }

                    // The change is written back through the field so that it lands in
                    // m_GARNEMEX_PUCFG_VideoIn, which is the value marshalled below. Edits to the
                    // locals alone are not sent.
                    m_GARNEMEX_PUCFG_VideoIn.stChannelDevConnectCfg.stParam[i].stIPChannelConfig = iPChannelConfig;
                }
            }

            // The whole struct, including the new list pointers, is marshalled into one HGlobal
            // block. The write goes to the device and channel recorded in m_Node by
            // getVideoInParam.
            IntPtr dataPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_PUCFG_VideoIn)));
            Marshal.StructureToPtr(m_GARNEMEX_PUCFG_VideoIn, dataPtr, false);

            BVSDKAdapter.ManagedLayer_CuSetPuVideoIn(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session,
                                System.Text.Encoding.UTF8.GetBytes(m_Node.Parent.Name), (int)m_Node.Tag, dataPtr);
        }

        /// <summary>
        /// Disables the slider group and hides the apply indicator through changeEnableStatus.
        /// </summary>
        private void disableVideoParamSet()
        {
            changeEnableStatus(false);
        }

        public void onSetVideoColorCtl(bool result, GARNEMEX_PUCFG_VideoIn pUCFG_VideoIn)
        {
            // Releases the HGlobal lists that btn_VideoParamApply_Click stored in
            // m_GARNEMEX_PUCFG_VideoIn. It must run once per apply, after the SDK has answered.
            GARNEMEX_PUCFG_ChannelDevConnectCfg channelDevConnectCfg = m_GARNEMEX_PUCFG_VideoIn.stChannelDevConnectCfg;

            // The pointers are read from the stored struct, not from pUCFG_VideoIn, because only
            // the stored struct holds the buffers allocated by the apply click.
            for (int i = 0; i < channelDevConnectCfg.szChannelConnectTypeOption.Length; i++)
            {
                if (channelDevConnectCfg.szChannelConnectTypeOption[i] == (int)GARNEMEX_PUCFG_ChannelConnectType_def.GARNEMEX_CHANNEL_CONNECT_TYPE_IPC)
                {
                    GARNEMEX_PUCFG_IPChannelConfig iPChannelConfig = channelDevConnectCfg.stParam[i].stIPChannelConfig;
                    if (iPChannelConfig.pstIPChannelConnectList != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(iPChannelConfig.pstIPChannelConnectList);
                    }

                    if (iPChannelConfig.pstIPChannelFindList != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(iPChannelConfig.pstIPChannelFindList);
                    }
                }
            }

            // The apply button is enabled again whether the write succeeded or failed.
            pictureBoxApply.Visible = false;
            btn_VideoParamApply.Enabled = true;
            if (result == false)
            {
                // On failure the sliders are reset to the values in pUCFG_VideoIn. The IPC byte
                // lists from the last get are kept for the next apply.
                onGetVideoColorCtl(null, pUCFG_VideoIn, m_IPC_list);
            }
        }

        /// <summary>
        /// The Refresh menu item is disabled while a manual search runs. OnFinshOneSearchManual and
        /// OnSearchTimeout enable it again.
        /// </summary>
        public void OnBeginOneSearchManual()
        {
            if(VideoReview_SessionMenu_Refresh.Enabled)
                VideoReview_SessionMenu_Refresh.Enabled = false;

            loadPuListControl.BegeinOneSearch();

            m_findTreeNode.OnBeginOneSearcuPuList();
        }

        /// <summary>
        /// Ends a manual search round and updates the loaded and total device counts from the
        /// manual search state held in m_globalParam.
        /// </summary>
        public void OnFinshOneSearchManual()
        {
            if (!VideoReview_SessionMenu_Refresh.Enabled)
                VideoReview_SessionMenu_Refresh.Enabled = true;

            loadPuListControl.FinishOneSearch();
            SetDeviceCountLoaded(m_globalParam.m_SearchPuListManual.LoadedDeviceCount);
            SetDeviceCountAll(m_globalParam.m_SearchPuListManual.AllDeviceCount);

            m_findTreeNode.OnFinishOneSearchPuList();
        }

        /// <summary>
        /// The conference side is told that the session connected only while its attend list has
        /// not been fetched yet, so this call has no effect after the first fetch.
        /// </summary>
        public void OnFinishSearchPuListOnline()
        {
            if (!m_globalParam.conferenceLeft.HasGetAttendConfList)
            {
                m_globalParam.conferenceLeft.onSessionConnectOk(m_globalParam.garnemexSession.DefaultSession);
            }
        }

        public void SetDeviceCountLoaded(int iLoadedCount)
        {
            loadPuListControl.SetLoadedDeviceCount(iLoadedCount);
        }

        public void SetDeviceCountAll(int iAllCount)
        {
            loadPuListControl.SetAllDeviceCount(iAllCount);
        }

        /// <summary>
        /// Marks search as supported and also closes any search round pending in m_findTreeNode.
        /// </summary>
        public void OnSupportSearch()
        {
            loadPuListControl.SupportSearch();
            m_findTreeNode.OnFinishOneSearchPuList();
        }

        public void OnUnsupportSearch()
        {
            loadPuListControl.NotSupportSearch();
        }

        /// <summary>
        /// Ends the round like OnFinshOneSearchManual but leaves the device counts unchanged, then
        /// reports the timeout in a message box.
        /// </summary>
        public void OnSearchTimeout()
        {
            if (!VideoReview_SessionMenu_Refresh.Enabled)
                VideoReview_SessionMenu_Refresh.Enabled = true;

            loadPuListControl.FinishOneSearch();
            m_findTreeNode.OnFinishOneSearchPuList();

            string forMsg = SelraRix.MultiLanguage.ConvertString("LoadPuList", "LoadTimeout", "批量检索设备超时");
            m_globalParam.cuToInterface.showMessageBox(new EventRecord(forMsg), CuToInterface.SHOW_MSG_TYPE.SHOW);
        }

        public void OnFinishKeywordSearch(string keyWord)
        {
            string forMsg = string.Empty;
            string msg1 = SelraRix.MultiLanguage.ConvertString("LoadPuList", "Key", "关键字");
            string msg2 = SelraRix.MultiLanguage.ConvertString("LoadPuList", "KeyWordFinish", "没有检索到或者检索完毕");

            // A non-empty keyword is put in quotes between the two localized parts. A null or
            // empty keyword shows only the second part.
            if (keyWord != null && keyWord.Length > 0)
                forMsg = msg1 + " \"" + keyWord + "\" " + msg2;
            else
                forMsg = msg2;

            m_globalParam.cuToInterface.showMessageBox(new EventRecord(forMsg), CuToInterface.SHOW_MSG_TYPE.SHOW);
        }

        /// <summary>
        /// Owner-draws treeViewVideo nodes. Nodes with no text are skipped, so nothing is painted
        /// for them.
        /// </summary>
        private void treeViewVideo_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if(e == null || e.Node == null || string.IsNullOrEmpty(e.Node.Text))
                return;

            Font drawFont = treeViewVideo.Font;

            // The state must equal Focused|Selected exactly to get the darker fill. Any other
            // state of the selected node, for example when the tree lacks focus, gets the lighter
            // fill.
            if(e.State == (TreeNodeStates.Focused | TreeNodeStates.Selected))
            {
                Brush tempBrush = new SolidBrush(Color.FromArgb(4, 127, 222));
                e.Graphics.FillRectangle(tempBrush, e.Node.Bounds);
            }
            else if(e.Node == treeViewVideo.SelectedNode)
            {
                Brush tempBrush = new SolidBrush(Color.FromArgb(0, 180, 255));
                e.Graphics.FillRectangle(tempBrush, e.Node.Bounds);
            }

            // The text is split on '[', '|' and ']' with empty parts dropped. "Cam1[online]" gives
            // "Cam1" and "online"; text with none of these characters gives one part.
            char[] charArray = "[|]".ToCharArray();
            string[] text = e.Node.Text.Split(charArray, StringSplitOptions.RemoveEmptyEntries);

            SizeF width = e.Graphics.MeasureString(text[0], drawFont);
            // The point puts the text at the node's left edge, centered vertically in the node's
            // bounds.
            PointF point = new PointF(e.Node.Bounds.Location.X, e.Node.Bounds.Location.Y + (e.Node.Bounds.Height - width.Height) / 2);
            
            if(text.Length > 1)
            {
                if (e.Node.Parent != null)
                {
                    // Two-part text is drawn only for child nodes placed to the right of their
                    // parent, so nodes with empty bounds are skipped. The second part is drawn in
                    // gray, 5 pixels before the end of the first part.
                    if (e.Node.Bounds.X > e.Node.Parent.Bounds.X)
                    {
                        e.Graphics.DrawString(text[0], drawFont, Brushes.Black,
                                                        point);

                        e.Graphics.DrawString(text[1] , drawFont, Brushes.Gray,
                                                        new PointF(e.Node.Bounds.Left + width.Width - 5, e.Node.Bounds.Top + (e.Node.Bounds.Height - width.Height) / 2));
                    }
                }
            }
            else
            {
                if (e.Node.Parent == null)
                {
                    // A root node is drawn only when its X is above zero, which skips roots with
                    // empty bounds.
                    if (e.Node.Bounds.X > 0)
                    {
                        e.Graphics.DrawString(text[0], drawFont, Brushes.Black, point);
                    }
                }

                if (e.Node.Parent != null)
                {
                    if (e.Node.Parent.Bounds.X < e.Node.Bounds.X)
                    {
                        // Only TreeNodeInType nodes are expected here. Device nodes are drawn
                        // gray, active channels bold green, and others black.
                        var tempNode = e.Node as TreeNodeInType;
                        if (tempNode.type == TreeNodeInType.Type.Pu)
                        {
                            e.Graphics.DrawString(text[0], drawFont, Brushes.Gray, point);
                        }
                        else if (tempNode.type == TreeNodeInType.Type.Channel)
                        {
                            if (tempNode.ForeColor == ACTIVE_COLOR)
                            {
                                // The bold font has a different height, so the text is measured
                                // again and the point recalculated to keep it centered.
                                drawFont = new Font("SimSun", 9, FontStyle.Bold);
                                width = e.Graphics.MeasureString(text[0], drawFont);
                                point = new PointF(e.Node.Bounds.Location.X, e.Node.Bounds.Location.Y + (e.Node.Bounds.Height - width.Height) / 2);
                                e.Graphics.DrawString(text[0], drawFont, Brushes.Green, point);
                            }
                            else
                            {
                                e.Graphics.DrawString(text[0], drawFont, Brushes.Black, point);
                            }
                        }
                        else
                        {
                            e.Graphics.DrawString(text[0], drawFont, Brushes.Black, point);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Starts or stops device-side sound recording on the channel of m_currentNode, depending
        /// on which menu item was clicked.
        /// </summary>
        private void tsmiPuSoundRecord_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem == null)
            {
                return;
            }

            CuSession.Channel channel = null;

            if (null == m_globalParam || null == m_globalParam.garnemexSession || null == m_globalParam.garnemexSession.DefaultSession)
            {
                string msg = SelraRix.MultiLanguage.ConvertString("SHOW_BOX_MSG", "NOT_LOGIN_SERVER", "未登录服务器");
                if(m_globalParam.cuToInterface != null)
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord(msg), CuToInterface.SHOW_MSG_TYPE.SHOW);
                return;
            }

            if (m_currentNode != null && m_currentNode.Parent != null)
            {
                // The channel number is parsed from the node's Name. The Name must be a decimal
                // integer, or Int32.Parse throws.
                channel = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSessionName, m_currentNode.Parent.Name, Int32.Parse(m_currentNode.Name));
            }

            if (channel == null)
            {
                string msg = SelraRix.MultiLanguage.ConvertString("SHOW_BOX_MSG", "FAIL", "失败");
                if (m_globalParam.cuToInterface != null)
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord(menuItem.Text + msg + "."), CuToInterface.SHOW_MSG_TYPE.SHOW);
                return;
            }

            // difVideoAudio is set before the adapter call, so the adapter sees the audio and
            // video split for this request.
            m_globalParam.difVideoAudio = BVSDKAdapter.EDifVideoAudio.on_Pu_open_audio_and_on_CU_open_video;
            if (menuItem == tsmiPuSoundRecordBegin)
            {
                m_globalParam.CuAdapter.PuManualRemoteSoundRecord(channel, true);
                // The channel's record status is set to open or closed right after the request.
                // The Begin item's check mark reflects the choice; clicking End clears Begin's
                // check.
                channel.soudRecordStatus = BVSDKAdapter.SOUDRECORDSTATUS.CHANNEl_SOUND_RECORD_OPEN;
                tsmiPuSoundRecordBegin.Checked = true;
            }
            else if (menuItem == tsmiPuSoundRecordEnd)
            {
                m_globalParam.CuAdapter.PuManualRemoteSoundRecord(channel, false);
                channel.soudRecordStatus = BVSDKAdapter.SOUDRECORDSTATUS.CHANNEL_SOUND_RECORD_CLOSE;
                tsmiPuSoundRecordBegin.Checked = false;
            }
        }

        /// <summary>
        /// Requests recording on this side for the channel of m_currentNode, with errors shown in a
        /// Windows message box.
        /// </summary>
        private void VideoReview_ChannelMenu_RemoteSoundRecord_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem == null)
            {
                return;
            }

            CuSession.Channel channel = null;

            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                SelraRix.CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString("SHOW_BOX_MSG", "NOT_LOGIN_SERVER", "未登录服务器")
                                                        , MessageBoxIcon.Error
                                                        , MessageBoxButtons.OK);
                return;
            }

            channel = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSessionName, m_currentNode.Parent.Name, Int32.Parse(m_currentNode.Name));
            if (channel == null)
            {
                string msg = SelraRix.MultiLanguage.ConvertString("SHOW_BOX_MSG", "FAIL", "失败");
                SelraRix.CuToInterface.showWinMsgBox(menuItem.Text + msg + ".", MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }

            m_globalParam.difVideoAudio = BVSDKAdapter.EDifVideoAudio.on_Pu_open_video_and_on_CU_open_audio;
            if (menuItem == VideoReview_ChannelMenu_BvSoundRecordBegin)
            {
                m_globalParam.CuAdapter.BvManualRemoteSoundRecord(channel, true);
                // Here the status becomes an ask-for-open or ask-for-close state, not the final
                // open or closed state used by the device-side handler.
                channel.soudRecordStatus = BVSDKAdapter.SOUDRECORDSTATUS.CHANNEL_SOUND_RECORD_ASK_FOR_OPEN;
                VideoReview_ChannelMenu_BvSoundRecordBegin.Checked = true;
            }
            else if (menuItem == VideoReview_ChannelMenu_BvSoundRecordEnd)
            {
                m_globalParam.CuAdapter.BvManualRemoteSoundRecord(channel, false);
                channel.soudRecordStatus = BVSDKAdapter.SOUDRECORDSTATUS.CHANNEL_SOUND_RECORD_ASK_FOR_CLOSE;
                VideoReview_ChannelMenu_BvSoundRecordBegin.Checked = false;
            }
        }

        /// <summary>
        /// Rebuilds the list on the current tab after the offline-device filter changes. The local
        /// and remote group tabs refresh the session tree; the personal tab reloads its nodes.
        /// </summary>
        public void isNoDisplayOfflinePU()
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }

            if (tabControlPuList.SelectedTab == LocalGroup || tabControlPuList.SelectedTab == RemotePuGroup)
            {
                // BeginUpdate and EndUpdate stop the tree from repainting while refreshSession
                // rebuilds it, then redraw it once.
                treeViewVideo.BeginUpdate();
                refreshSession(m_globalParam.garnemexSession.DefaultSession);
                treeViewVideo.EndUpdate();
            }

            if (tabControlPuList.SelectedTab == PersonnalGroup)
            {
                UpdatePersonalNode();
            }
        }

        /// <summary>
        /// These getters expose the personal-list tree, its context menu and menu items, so the
        /// personal list held in m_globalParam can reach them.
        /// </summary>
        public TreeView GetTreeViewPersonnalList()
        {
            return (treeViewPersonnalList);
        }

        public ContextMenuStrip GetUaContextMenuStrip()
        {
            return (contextMenuStripUserAgent);
        }

        public ToolStripMenuItem GettoolStripMenuItemOpenDialog()
        {
            return (ToolStripMenuItemOpenDialog);
        }
        public ToolStripMenuItem GetToolStripMenuItemTalk()
        {
            return (ToolStripMenuItemTalk);
        }
        public ToolStripMenuItem GetToolStripMenuItemBothAV()
        {
            return (ToolStripMenuItem_BothAV);
        }
        public ToolStripMenuItem GetToolStripMenuItemOnlyVideo()
        {
            return (ToolStripMenuItem_OnlyVideo);
        }
        public ToolStripMenuItem GetToolStripMenuItemOnlyAudio()
        {
            return (ToolStripMenuItem_OnlyAudio);
        }

        /// <summary>
        /// The personal-list tree and menu handlers below pass their events unchanged to
        /// m_globalParam.personnalList.
        /// </summary>
        private void treeViewPersonnalList_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            m_globalParam.personnalList.OnTreeView_DrawNode(sender, e);
        }

        private void treeViewPersonnalList_DoubleClick(object sender, EventArgs e)
        {
            m_globalParam.personnalList.OnTreeView_DoubleClick(sender, e);
        }

        private void treeViewPersonnalList_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            m_globalParam.personnalList.OnTreeView_NodeMouseClick(sender, e);
        }

        private void treeViewPersonnalList_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            m_globalParam.personnalList.OnTreeView_NodeDoubleClick(sender, e);
        }

        private void treeViewPersonnalList_ItemDrag(object sender, ItemDragEventArgs e)
        {
            m_globalParam.personnalList.OnTreeView_ItemDrag(sender, e);
        }

        private void ToolStripMenuItemOpenDialog_Click(object sender, EventArgs e)
        {
            m_globalParam.personnalList.ToolStripMenuItemOpenDialog(sender, e);
        }

        private void ToolStripMenuItemTalk_Click(object sender, EventArgs e)
        {
            m_globalParam.personnalList.ToolStripMenuItemTalk(sender, e);
        }

        private void ToolStripMenuItem_BothAV_Click(object sender, EventArgs e)
        {
            m_globalParam.personnalList.ToolStripMenuItem_BothAV(sender, e);
        }

        private void ToolStripMenuItem_OnlyVideo_Click(object sender, EventArgs e)
        {
            m_globalParam.personnalList.ToolStripMenuItem_OnlyVideo(sender, e);
        }

        private void ToolStripMenuItem_OnlyAudio_Click(object sender, EventArgs e)
        {
            m_globalParam.personnalList.ToolStripMenuItem_OnlyAudio(sender, e);
        }

        public void ChangeUaNodeColor(string SessionName, string nodeName, string deviceId, int channelNo, Color color)
        {
            m_globalParam.personnalList.ChangeUaNodeColor(SessionName, nodeName, deviceId, channelNo, color);
        }

        public void SelectUaNode(string sessionName, string nodeName, string deviceId, int channelNo)
        {
            m_globalParam.personnalList.SelectUaNode(sessionName, nodeName, deviceId, channelNo);
        }

        /// <summary>
        /// Passes the current offline-device filter so the personal list can show or hide offline
        /// devices.
        /// </summary>
        public void UpdatePersonalNode()
        {
            m_globalParam.personnalList.UpdateTreeNode(loadPuListControl.IsNoDisplayOfflinePU);
        }

        /// <summary>
        /// Calls are dropped while m_globalParam or its personal list is null.
        /// </summary>
        public void RetryOpenDlg(DialogNode dialogNode)
        {
            if(m_globalParam != null && m_globalParam.personnalList != null)
                m_globalParam.personnalList.RetryOpenDlg(dialogNode);
        }

        public void OpenDlgByRetryTimer(DialogNode dialogNode)
        {
            if (m_globalParam != null && m_globalParam.personnalList != null)
                m_globalParam.personnalList.OpenDlgByRetryTimer(dialogNode);
        }

        /// <summary>
        /// Creates the propaganda form. The handlers below do nothing while m_formPropagandaUA is
        /// null.
        /// </summary>
        private void formPropagandaUAInitial()
        {
            m_formPropagandaUA = new FormPropagandaUA(m_globalParam);
        }
        
        private void toolStripMenuItemPropaganda_Click(object sender, EventArgs e)
        {
            if(m_formPropagandaUA != null)
            {
                m_formPropagandaUA.displayUserTreeList(treeViewPersonnalList); 
                m_formPropagandaUA.displayTheControl();
            }
        }
        
        /// <summary>
        /// Acts only while the propaganda form is visible.
        /// </summary>
        public void OnOpenPropagandaUADialog()
        {
            if (m_formPropagandaUA != null && m_formPropagandaUA.Visible == true)
            {
                m_formPropagandaUA.OnOpenPropagandaUADialog();
            }
        }
        
        /// <summary>
        /// The user tree is redrawn in the propaganda form only while that form is visible.
        /// </summary>
        public void onUAOnlineStatusChanged()
        {
            if (m_formPropagandaUA != null && m_formPropagandaUA.Visible == true)
            {
                m_formPropagandaUA.displayUserTreeList(treeViewPersonnalList);                
            }
        }
        
        /// <summary>
        /// The online user list is passed on even when the form is hidden, as long as it exists.
        /// </summary>
        public void onGetOnlineUserList(ArrayList userList)
        {
            if (m_formPropagandaUA != null)
            {
                m_formPropagandaUA.OnGetOnlineUserList(userList);
            }
        }
        
        public void logoutClearFormPropagandaUA()
        {
            if (m_formPropagandaUA != null)
            {
                m_formPropagandaUA.onLogout();
            }
        }

        public bool GetIsNoDisplayOfflinePU()
        {
            return (loadPuListControl.IsNoDisplayOfflinePU);
        }

        /// <summary>
        /// Stores the tree's top node on each scroll.
        /// </summary>
        private void treeViewVideo_ScrollEventHandler(object sender, ScrollEventArgs e)
        {
            m_topTreeNode = treeViewVideo.TopNode;
        }

        /// <summary>
        /// Stores the horizontal scroll position on each horizontal scroll.
        /// </summary>
        private void treeViewVideo_HScrollEventHandler(object sender, ScrollEventArgs e)
        {
            m_iHorizonPos = treeViewVideo.HScrollPos;
        }

        /// <summary>
        /// Adds a new folder as the first child of the current group node and opens its name for
        /// editing.
        /// </summary>
        private void VideoReview_PUGroupMenu_AddPuFolder_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;

            var folderNode = new TreeNodeInType(TreeNodeInType.Type.PuFolder);
            // The group's Tag must be a string id, or the cast throws. The folder takes the name
            // and id that createPuGroup returns.
            var puFolder = m_globalParam.puGroup.createPuGroup((string)m_currentNode.Tag);
            folderNode.Text = puFolder.name;
            folderNode.Tag = puFolder.id;
            folderNode.ContextMenuStrip = contextMenuStripPuFolder;
            folderNode.ImageIndex = folderNode.SelectedImageIndex = PU_FOLDER_IMAGE_IDX;
            // Inserting at index 0 puts the new folder above the node's existing children.
            m_currentNode.Nodes.Insert(0, (TreeNode)folderNode);

            treeViewVideo.SelectedNode = folderNode;
            // LabelEdit must be true before BeginEdit, which throws otherwise.
            treeViewVideo.LabelEdit = true;
            folderNode.BeginEdit();

            // The folder is saved to XML right away under its initial name, before the user
            // finishes editing it. m_currentNode then points at the new folder.
            m_globalParam.puGroup.saveXmlFile();
            m_currentNode = folderNode;
        }



        /// <summary>
        /// Disposes the designer's component container when disposing is true, then lets the base
        /// class release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
