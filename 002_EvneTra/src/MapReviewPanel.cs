/*
 * Hosts the map review area: an outdoor map split whose second pane holds video windows, and an
 * indoor floor plan that can replace the outdoor map. Opening a channel takes a free VideoDialog
 * from m_DialogList and moves the channel's existing stream into it with
 * ManagedLayer_CuChangeWindow. It records a Dialog_Map in m_openedDialogList holding the channel,
 * that map window and the window the stream came from. Closing moves the stream back to that
 * preview window, or closes it through monitors. Wall windows are tied to map windows through
 * setFreeOnwallDlgCorrespond and afterExitOnWall. The indoor map downloads an image over HTTP,
 * draws it in the graph control and subscribes over a WebSocket for device location reports, which
 * are handled on the UI thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.BVMapAdapter;
using static SelraRix.CuDialog;
using static SelraRix.CuSession;
using static SelraRix.Event;
using static SelraRix.HTTPOperation;
using SelraRix.IndoorPositioning;
using WebSocketSharp;
using WebSocketSharp.Net;

namespace EvneTra
{
    //电子地图控件，哪里使用地图该控件就放在哪里！！！电力无地图的话，请直接加视频播放窗口。
    public partial class MapReviewPanel : UserControl
    {
        /// <summary>
        /// Shared application state. Every map, session, dialog-manager and monitor call in this
        /// control goes through it, so it is set first in the constructor.
        /// </summary>
        MonitorGlobalParam m_globalParam;
        
        /// <summary>
        /// Pattern indices passed to monitors.changeDisplayPattern: the first when the video pane
        /// sits beside the map (vertical split), the second when it sits below (horizontal split).
        /// Their meaning belongs to that method.
        /// </summary>
        private const int m_iComboIndexVertical = 18;
        private const int m_iComboIndexHorizontal = 19;
        BVMAP_Point m_allPuCenterPos;
        Channel m_openedChannel;
        /// <summary>
        /// Cached on first use so each BeginInvoke call reuses one delegate instance instead of
        /// allocating a new one.
        /// </summary>
        private onSearchIndoorMap deleOnSearchIndoorMap;
        private OnDownloadIndoorMapImage deleOnDownloadIndoorMapImage;
        private Timer testMapTimer;
        private int iMoveCount;
        /// <summary>
        /// The current location-report socket. subscribeDeviceLocation closes any previous one
        /// before replacing it, and unsubscribeDeviceLocation closes it without clearing the field.
        /// </summary>
        private WebSocketSharp.WebSocket m_websocket;
        /// <summary>
        /// 基于地图打开的视频对话框和地图对话框集合
        /// </summary>
        public List<VideoDialog> m_DialogList = new List<VideoDialog>();
        /// <summary>
        /// Holds Dialog_Map entries. There is at most one per channel, because both open paths
        /// check getDialogMap(channel) before adding. It is an untyped ArrayList, so every foreach
        /// casts its items to Dialog_Map.
        /// </summary>
        private ArrayList m_openedDialogList = new ArrayList();

        /// <summary>
        /// Stores the shared parameters before InitializeComponent runs. Both coordinates of the
        /// outdoor centre start at -200, the value the code here treats as an unknown position.
        /// </summary>
        public MapReviewPanel(MonitorGlobalParam global)
        {
            m_globalParam = global;
            m_allPuCenterPos.dLng = m_allPuCenterPos.dLat = -200;
            InitializeComponent();
        }

        /// <summary>
        /// Exposes the outdoor split. Its Panel2 is the pane that holds the map's video windows, as
        /// dialogOnTvwall and the resize handler show.
        /// </summary>
        public SplitContainer MapPanel
        {
            get { return splitContainer_Map; }
        }

        /// <summary>
        /// Draws pu on the outdoor map at its stored position and returns that position. Without a
        /// map reviewer it returns -200/-200 so callers can tell nothing was drawn. The summary
        /// flag is 1 or 0 from the IsShowGeneralInfo setting. The description stays empty unless
        /// zfyInfo is given, in which case it is that node's strZfyInfo text.
        /// </summary>
        public BVMAP_Point addPointOnMap(Pu pu, MapReviewTreeType.Node_ZFY_Info zfyInfo = null)
        {
            BVMAP_Point newPos = new BVMAP_Point();
            if (null != m_globalParam.mapReviewer)
            {
                BVMAP_PointParam param = new BVMAP_PointParam();
                // The parameter structure carries its own marshalled size, computed from the
                // struct type.
                param.iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(BVMAP_PointParam));
                param.iShowSummaryInfo = (short)(m_globalParam.config.IsShowGeneralInfo ? 1 : 0);
                param.stPoint = pu.position;
                param.sDescription = "";
                param.sGpsTime = pu.OnlineTime.ToTimeString();
                if (null != zfyInfo)
                {
                    param.sDescription = zfyInfo.strZfyInfo;
                }
                if (null != m_globalParam.mapReviewer)
                {
                        m_globalParam.mapReviewer.setPuPoint(pu, param, m_globalParam.mapReviewer.GetMarkPointPicPath(param, SelraRix.MapReviewer.MarkPointType.NORMAL, null));
                }

                return pu.position;
            }
            else
            {
                newPos.dLng = newPos.dLat = -200;
                return newPos;
            }
        }
        //显示视频窗口可停靠
        public void showVideoPanel()
        {
            // Restores a minimised main window so the video pane about to open can be seen.
            if (this.m_globalParam.mainForm.WindowState == FormWindowState.Minimized)
                this.m_globalParam.mainForm.WindowState = FormWindowState.Normal;
            // The docking menu of the map list decides the layout. Right splits map and video side
            // by side, Bottom splits them top and bottom, and neither closes all map videos and
            // hides the pane. Only the container whose map is currently in view is changed.
            if (m_globalParam.mapReviewList.toolStripMenuItemDispVideo_Right.Checked)
            {
                if (IsShowOutdoorMap)
                {
                    splitContainer_Map.Orientation = Orientation.Vertical;
                    try
                    {
                        // The map keeps three quarters of the width, with integer division before
                        // the multiply. For example, width 665 gives 665 / 4 = 166 and 166 * 3 =
                        // 498 pixels for the map; the video pane gets the rest. If
                        // SplitterDistance rejects the value, for instance on a very small
                        // control, the catch leaves the pane collapsed.
                        splitContainer_Map.SplitterDistance = splitContainer_Map.Size.Width / 4 * 3;
                        splitContainer_Map.Panel2Collapsed = false;
                    }
                    catch (Exception)
                    {
                        splitContainer_Map.Panel2Collapsed = true;
                    }
                }

                if (IsShowIndoorMap)
                {
                    splitContainer_Switch.Orientation = Orientation.Vertical;
                    try
                    {
                        // Same three-quarter split, applied to the container that switches to the
                        // indoor floor plan.
                        splitContainer_Switch.SplitterDistance = splitContainer_Switch.Size.Width / 4 * 3;
                        splitContainer_Switch.Panel2Collapsed = false;
                    }
                    catch (Exception)
                    {
                        splitContainer_Switch.Panel2Collapsed = true;
                    }
                }
            }
            else if (m_globalParam.mapReviewList.toolStripMenuItemDispVideo_Bottom.Checked)
            {
                if (IsShowOutdoorMap)
                {
                    splitContainer_Map.Orientation = Orientation.Horizontal;
                    try
                    {
                        // Bottom docking splits by height instead. For example, height 511 gives
                        // 511 / 4 = 127 and 127 * 3 = 381 pixels for the map.
                        splitContainer_Map.SplitterDistance = splitContainer_Map.Size.Height / 4 * 3;
                        splitContainer_Map.Panel2Collapsed = false;
                    }
                    catch (Exception)
                    {
                        splitContainer_Map.Panel2Collapsed = true;
                    }
                }

                if (IsShowIndoorMap)
                {
                    splitContainer_Switch.Orientation = Orientation.Horizontal;
                    try
                    {
                        splitContainer_Switch.SplitterDistance = splitContainer_Switch.Size.Height / 4 * 3;
                        splitContainer_Switch.Panel2Collapsed = false;
                    }
                    catch (Exception)
                    {
                        splitContainer_Switch.Panel2Collapsed = true;
                    }
                }
            }
            else
            {
                // With no docking choice checked, every map video is closed and the entry list is
                // emptied, so later opens start with no recorded channels.
                closeVideoAll();
                this.m_openedDialogList.Clear();

                // Hides the video pane of whichever container is in view. When the outdoor map is
                // not shown, the switch container's pane is the one collapsed.
                if (IsShowOutdoorMap)
                {
                    splitContainer_Map.Panel2Collapsed = true;
                }
                else
                {
                    splitContainer_Switch.Panel2Collapsed = true;
                }
            }
        }

        /// <summary>
        /// Toggles full-screen for a playing map video by collapsing or restoring the map pane.
        /// When the pane is already collapsed, it is always restored even if the window cannot
        /// maximise. The method returns true only when a toggle happened.
        /// </summary>
        public bool OnVideoNeedFullScreenReturnIsPreview(VideoDialog videoDialog)
        {
            if (videoDialog.IsPlaying)
            {
                if (videoDialog.IsCanMaxsize() || splitContainer_Map.Panel1Collapsed)
                {
                    splitContainer_Map.Panel1Collapsed = !splitContainer_Map.Panel1Collapsed;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Leaves full-screen by showing the map pane again. It does nothing when the pane is
        /// already shown.
        /// </summary>
        public void OnEscapeKeyUpToNOFullScreen()
        {
            if (splitContainer_Map.Panel1Collapsed)
            {
                splitContainer_Map.Panel1Collapsed = false;
            }
        }

        /// <summary>
        /// Hides the map pane so the video pane fills the control. It does nothing when the pane is
        /// already hidden.
        /// </summary>
        public void OnTVWallPrimaryScreen()
        {
            if (!splitContainer_Map.Panel1Collapsed)
            {
                splitContainer_Map.Panel1Collapsed = true;
            }
        }

        /// <summary>
        /// Closes every map window that is not on the wall. If the channel still has a dialog entry
        /// and a preview window, the stream is moved back to the preview, resized there and
        /// playback restarted. If there is no preview, monitors closes the map window. Entries are
        /// not removed here; showVideoPanel clears the list after calling this.
        /// </summary>
        public void closeVideoAll()
        {
            foreach (Dialog_Map dialogMap in m_openedDialogList)
            {
                if (dialogMap.mapDlg != null && dialogMap.mapDlg.BOnTvWall == false) 
                {
                    Dialog dialog = m_globalParam.garnemexDialog.getDialog(dialogMap.openedChannel, EDlgOpenType.DEFAULT);
                    if(null != dialog)
                    {
                        VideoDialog videoDialog = (VideoDialog)dialog.playDialog;
                        if (videoDialog != null)
                        {
                            // The playing window may refuse the close. A false result returns from
                            // the whole method, so entries after this one are left as they are.
                            if (false == videoDialog.CheckShouldClose(dialogMap.mapDlg))
                            {
                                return;
                            }
                        }
                        if (dialogMap.previewDlg != null)
                        {
                            VideoDialog dlg = (VideoDialog)dialogMap.previewDlg;
                            // The native window switch takes the target rectangle in its own
                            // struct, copied field by field from the preview window.
                            GARNEMEX_Rect rect = new GARNEMEX_Rect();
                            rect.bottom = dlg.Rect.Bottom;
                            rect.left = dlg.Rect.Left;
                            rect.top = dlg.Rect.Top;
                            rect.right = dlg.Rect.Right;
                            BVSDKAdapter.ManagedLayer_CuChangeWindow(m_globalParam.garnemexSdkHandle, dialog.dialog, dialogMap.previewDlg.Handle, ref rect);
                            dialog.playDialog = dialogMap.previewDlg;
                            dialogMap.previewDlg = null;
                            m_globalParam.monitors.resizePlayingDialog((VideoDialog)dialog.playDialog);
                            dlg.playBegin(dialog.channel.parent.Name + " " + dialog.channel.channelName);

                            dlg.Used = true;
                        }
                        else
                        {
                            m_globalParam.monitors.close(dialogMap.mapDlg);
                        }
                    }
                    // The map window is closed in every branch, including when the dialog manager
                    // has no entry for the channel.
                    dialogMap.mapDlg.close();
                }
            }
        }

        /// <summary>
        /// Closes one map window and removes its entry. The method ignores null and any window that
        /// is not the mapDlg of an entry. With a recorded preview and a live dialog entry, the
        /// stream moves back and is resized, but playBegin is not called as it is in closeVideoAll.
        /// Without a preview, monitors closes the map window.
        /// </summary>
        public void closeVideo(VideoDialog dlg)
        {
            if (null == dlg)
                return;
            Dialog_Map dialogMap = this.getDialogMap((VideoDialog)dlg);
            if (null == dialogMap)
                return;

            if (dialogMap.previewDlg != null)
            {
                Dialog dialog = m_globalParam.garnemexDialog.getDialog(dialogMap.openedChannel, EDlgOpenType.DEFAULT);
                if (null != dialog)
                {
                    GARNEMEX_Rect rect = new GARNEMEX_Rect();
                    rect.bottom = ((VideoDialog)dialogMap.previewDlg).Rect.Bottom;
                    rect.left = ((VideoDialog)dialogMap.previewDlg).Rect.Left;
                    rect.top = ((VideoDialog)dialogMap.previewDlg).Rect.Top;
                    rect.right = ((VideoDialog)dialogMap.previewDlg).Rect.Right;
                    BVSDKAdapter.ManagedLayer_CuChangeWindow(m_globalParam.garnemexSdkHandle, dialog.dialog, dialogMap.previewDlg.Handle, ref rect);
                    dialog.playDialog = dialogMap.previewDlg;
                    dialogMap.previewDlg = null;
                    m_globalParam.monitors.resizePlayingDialog((VideoDialog)dialog.playDialog);
                }
            }
            else
            {
                m_globalParam.monitors.close(dialogMap.mapDlg);
            }
            dialogMap.mapDlg.close();
            m_openedDialogList.Remove(dialogMap);
        }

        /// <summary>
        /// Swaps a map window going onto the wall for a new placeholder of the same location and
        /// size. The placeholder takes the same index in m_DialogList and the same place in Panel2,
        /// so the layout keeps its slot. The method returns the placeholder, or null when dialog is
        /// not in m_DialogList.
        /// </summary>
        public VideoDialog dialogOnTvwall(VideoDialog dialog) 
        {
            for (int i = 0; i < m_DialogList.Count; ++i) 
            {
                VideoDialog d = m_DialogList[i];
                // The entry is looked up by the original window before the swap, while it is still
                // the entry's mapDlg.
                Dialog_Map dialogMap = getDialogMap(d);
                if (d == dialog) 
                {
                    VideoDialog newDialog = new VideoDialog();
                    newDialog.Init(m_globalParam);
                    this.splitContainer_Map.Panel2.Controls.Add(newDialog);
                    newDialog.isMapDialog = true;
                    newDialog.BackColor = System.Drawing.Color.Aqua;
                    newDialog.Location = dialog.Location;
                    newDialog.Height = dialog.Height;
                    newDialog.Width = dialog.Width;
                    m_DialogList.RemoveAt(i);
                    m_DialogList.Insert(i,newDialog);
                    splitContainer_Map.Panel2.Controls.Remove(dialog);

                    // If the entry has a preview window, the map window is linked to it with
                    // monitors' afterExitOnWall callback.
                    if (dialogMap != null && dialogMap.previewDlg != null)
                    {
                        dialogMap.mapDlg.setFreeOnwallDlgCorrespond((VideoDialog)dialogMap.previewDlg, m_globalParam.monitors.afterExitOnWall);
                    }
                    return newDialog;
                }
            }
            return null;
        }

        /// <summary>
        /// Reverses dialogOnTvwall. The placeholder leaves Panel2 and the returning window is added
        /// back in every case. If the placeholder is found in m_DialogList, the returning window
        /// takes its index and a black background. Otherwise the window is cleared with
        /// ClearAfterOffWall.
        /// </summary>
        public void exitDialogOnTvwall(VideoDialog onwallDialog, VideoDialog bkDialog)
        {
            splitContainer_Map.Panel2.Controls.Remove(bkDialog);
            splitContainer_Map.Panel2.Controls.Add(onwallDialog);
            for (int i = 0; i < m_DialogList.Count; ++i)
            {
                if (m_DialogList[i] == bkDialog)
                {
                    onwallDialog.BackColor = System.Drawing.Color.Black;
                    m_DialogList.RemoveAt(i);
                    m_DialogList.Insert(i, onwallDialog);
                    return; //避免替换后又被处理
                }
            }
            //没有在已打开的地图窗口里面找到
            onwallDialog.ClearAfterOffWall();
        }

        /// <summary>
        /// Records dlg as the channel's preview window and links the map window to it with the
        /// given callback. It has no effect when the channel has no entry.
        /// </summary>
        internal void OpenVideoWithAMapOnWall(Channel channel, VideoDialog dlg,VideoDialog.DeleAfterExitOnWall afterExitOnWall)
        {
            Dialog_Map dialogMap = this.getDialogMap(channel);
            if (null != dialogMap)
            {
                dialogMap.previewDlg = dlg;                
                dialogMap.mapDlg.setFreeOnwallDlgCorrespond(dlg, afterExitOnWall);
            }
        }

        /// <summary>
        /// Matches either the map window or the preview window, so ClearPreviewPanel can be given
        /// either one.
        /// </summary>
        private Dialog_Map getDialogMapByPreviewDialog(VideoDialog dlg)
        {
            foreach (Dialog_Map dialogMap in m_openedDialogList)
            {
                if (dialogMap.mapDlg == dlg || dialogMap.previewDlg == dlg)
                {
                    return dialogMap;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches only map windows. A preview window passed here yields null.
        /// </summary>
        private Dialog_Map getDialogMap(VideoDialog dlg)
        {
            foreach (Dialog_Map dialogMap in m_openedDialogList)
            {
                if (dialogMap.mapDlg == dlg)
                {
                    return dialogMap;
                }
            }
            return null;
        }

        private Dialog_Map getDialogMap(Channel channel)
        {
            foreach (Dialog_Map dialogMap in m_openedDialogList)
            {
                if (dialogMap.openedChannel == channel)
                {
                    return dialogMap;
                }
            }
            return null;
        }

        /// <summary>
        /// Public counterpart of the private channel lookup, with the same first-match search over
        /// the entry list.
        /// </summary>
        public Dialog_Map GetDialogMap(Channel channel)
        {
            foreach (Dialog_Map dialogMap in m_openedDialogList)
            {
                if (dialogMap.openedChannel == channel)
                {
                    return dialogMap;
                }
            }
            return null;
        }

        public void setOpenedChannel(Channel channel)
        {
            this.m_openedChannel = channel;
        }

        /// <summary>
        /// Returns the first window in m_DialogList whose Used flag is false. When every window is
        /// in use, it shows a localised message and returns null, and callers then skip the open.
        /// </summary>
        public VideoDialog getUnUsedDialog()
        {
            foreach (VideoDialog dialog in this.m_DialogList)
            {
                if (dialog.Used == false)
                {
                    return dialog;
                }
            }
            string showMsg = MultiLanguage.ConvertDynamicString("NoWindowCanShow");
            this.m_globalParam.cuToInterface.showMessageBox(new EventRecord(showMsg), CuToInterface.SHOW_MSG_TYPE.SHOW);
            return null;
        }

        /// <summary>
        /// Returns the preview window recorded for a map window, or null when dlg is not a map
        /// window or has no preview.
        /// </summary>
        public VideoDialog GetPreviewVDByMapVd(VideoDialog dlg)
        {
            Dialog_Map dialog_Map = getDialogMap(dlg);
            if (dialog_Map != null && dialog_Map.previewDlg != null)
            {
                return (VideoDialog)dialog_Map.previewDlg;
            }
            return null;

        }

        /// <summary>
        /// Runs when a wall window leaves the wall. The stream goes back into the map window only
        /// while the map review panel is the current left panel and the channel still has its map
        /// entry. Otherwise it stays in dlg, which is then returned.
        /// </summary>
        private VideoDialog afterExitOnWall(VideoDialog dlg)
        {
            // The default result is dlg itself, which is kept whenever the stream is not moved
            // into a map window.
            VideoDialog returnPlayDlg = dlg;
            Dialog dialog = m_globalParam.garnemexDialog.getDialog(dlg);
            // The channel is looked up only when the dialog manager knows dlg, so a window it does
            // not manage skips straight to the final clear.
            Dialog_Map dialogMap = (dialog != null) ? getDialogMap(dialog.channel) : null;
            if (dialogMap != null)
            {
                // Only the move of the stream depends on the current panel. playBegin and
                // ClearAfterOffWall on the map window run whenever an entry exists.
                if (m_globalParam.MonitorMainForm.CurrentLeftPanel == (int)FormMonitorMain.LeftPanelKind.MapReview)
                {
                    GARNEMEX_Rect rect = new GARNEMEX_Rect();
                    rect.bottom = dialogMap.mapDlg.Rect.Bottom;
                    rect.left = dialogMap.mapDlg.Rect.Left;
                    rect.top = dialogMap.mapDlg.Rect.Top;
                    rect.right = dialogMap.mapDlg.Rect.Right;
                    BVSDKAdapter.ManagedLayer_CuChangeWindow(m_globalParam.garnemexSdkHandle,
                                                             dialog.dialog,
                                                             dialogMap.mapDlg.Handle,
                                                                ref rect);
                    dialog.playDialog = dialogMap.mapDlg;
                    dialogMap.mapDlg.Used = true;
                    m_globalParam.monitors.resizePlayingDialog(dialogMap.mapDlg);
                    returnPlayDlg = dialogMap.mapDlg;
                }
                dialogMap.mapDlg.playBegin(dialogMap.openedChannel.parent.Name + " " + dialogMap.openedChannel.channelName);
                dialogMap.mapDlg.ClearAfterOffWall();
            }
            // dlg is cleared on every path, after any map window has been handled.
            dlg.ClearAfterOffWall();
            return returnPlayDlg;
        }


        /// <summary>
        /// Reattaches every recorded channel to its map window, the counterpart of closeVideoAll.
        /// If the channel's window is on the wall, it is linked back through afterExitOnWall when
        /// it allows, and kept as preview unless it is itself a map window. If the stream plays
        /// elsewhere, it is moved into the map window. With no dialog entry, monitors opens a new
        /// stream there.
        /// </summary>
        public void openVideoAll()
        {
            foreach (Dialog_Map dialogMap in m_openedDialogList)
            {
                Dialog dialog = m_globalParam.garnemexDialog.getDialog(dialogMap.openedChannel, EDlgOpenType.DEFAULT);
                if (dialog != null)
                {
                    VideoDialog videoDialog = (VideoDialog)dialog.playDialog;
                    if ((videoDialog != null) && videoDialog.BOnTvWall)
                    {
                        if(videoDialog.CheckShouldSetFree(dialogMap.mapDlg))
                        {
                            //只负责处理free 使其离开大屏
                            videoDialog.setFreeOnwallDlgCorrespond(dialogMap.mapDlg,afterExitOnWall);
                        }
                        if(!videoDialog.isMapDialog)
                        {
                            dialogMap.previewDlg = videoDialog;
                        }
                    }
                    else
                    {
                        GARNEMEX_Rect rect = new GARNEMEX_Rect();
                        rect.bottom = dialogMap.mapDlg.Rect.Bottom;
                        rect.left = dialogMap.mapDlg.Rect.Left;
                        rect.top = dialogMap.mapDlg.Rect.Top;
                        rect.right = dialogMap.mapDlg.Rect.Right;

                        BVSDKAdapter.ManagedLayer_CuChangeWindow(m_globalParam.garnemexSdkHandle, dialog.dialog, dialogMap.mapDlg.Handle, ref rect);

                        // The previous window is kept as preview only when it differs. A stream
                        // already playing in the map window would otherwise be recorded as its own
                        // preview.
                        if (dialog.playDialog != dialogMap.mapDlg)
                        {
                            dialogMap.previewDlg = dialog.playDialog;
                        }
                        dialog.playDialog = dialogMap.mapDlg;
                        dialogMap.mapDlg.Used = true;
                        m_globalParam.monitors.resizePlayingDialog(dialogMap.mapDlg);
                        dialogMap.mapDlg.playBegin(dialogMap.openedChannel.parent.Name + " " + dialogMap.openedChannel.channelName); 
                    }
                }
                else
                {
                    m_globalParam.monitors.openBrowse(dialogMap.openedChannel, dialogMap.mapDlg, 1);
                }
            }
        }

        /// <summary>
        /// Removes the device's point when the ID is known and a map exists. It returns true on
        /// every path.
        /// </summary>
        internal bool OnShouldNotShowPuOnMap(string name)
        {
            Pu pu = m_globalParam.garnemexSession.DefaultSession.GetPuByID(name);
            if (null != pu && null != m_globalParam.mapReviewer)
            {
                m_globalParam.mapReviewer.deletePuPoint(pu);
            }
            return true;
        }

        /// <summary>
        /// Returns whether the device should count as shown. Unknown IDs give false. Online
        /// devices, and devices with both coordinates known, are drawn through addPointOnMap. For
        /// example, an offline device at (116.3, 39.9) is drawn and gives true, while an offline
        /// device at (-200, -200) is not drawn and gives false.
        /// </summary>
        internal bool OnShouldShowPuOnMap(string name, MapReviewTreeType.Node_ZFY_Info zfyInfo)
        {
            Pu pu =  m_globalParam.garnemexSession.DefaultSession.GetPuByID(name);
            if (null != pu)
            {
                BVMAP_Point posOnMap = pu.position;
                if (pu.onlineStatus || (pu.position.dLat != -200 && pu.position.dLng != -200)) //设备已经在线或者上次已经已知位置
                {
                    posOnMap = addPointOnMap(pu, zfyInfo);                    
                }

                if (!pu.onlineStatus && posOnMap.dLat == -200 && -200 == posOnMap.dLng)
                {
                    return false;
                }
                return true;                
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Opens a channel in a free map window, following the same steps as the opening half of
        /// openVideo. Unlike openVideo, a channel that is already open is left alone instead of
        /// being closed.
        /// </summary>
        public void openVideoForAction(Channel channel)
        {
            if (null == channel)
            {
                return;
            }
            Dialog_Map dialogMap = getDialogMap(channel);
            //预览
            if (null != dialogMap)
            {
                //已经打开
                return;
            }
            VideoDialog dlg = getUnUsedDialog();
            if (null == dlg)
            {
                return;
            }
            dialogMap = new Dialog_Map();
            Dialog dialog = m_globalParam.garnemexDialog.getDialog(channel, EDlgOpenType.DEFAULT);
            if (null != dialog)
            {
                VideoDialog videoDialog = (VideoDialog)dialog.playDialog;
                if ((videoDialog != null) && videoDialog.BOnTvWall && videoDialog.CheckShouldSetFree(dialogMap.mapDlg))
                {
                    //只负责处理free 使其离开大屏
                    if (null == dialogMap.mapDlg)
                    {
                        dialogMap.mapDlg = dlg;
                    }
                    videoDialog.setFreeOnwallDlgCorrespond(dialogMap.mapDlg, afterExitOnWall);
                    if(!videoDialog.isMapDialog)
                    {
                        dialogMap.previewDlg = videoDialog;
                    }
                }
                else
                {
                    GARNEMEX_Rect rect = new GARNEMEX_Rect();
                    rect.bottom = dlg.Rect.Bottom;
                    rect.left = dlg.Rect.Left;
                    rect.top = dlg.Rect.Top;
                    rect.right = dlg.Rect.Right;

                    BVSDKAdapter.ManagedLayer_CuChangeWindow(m_globalParam.garnemexSdkHandle, dialog.dialog, dlg.Handle, ref rect);

                    if (dialog.playDialog != dialogMap.mapDlg)
                    {
                        dialogMap.previewDlg = dialog.playDialog;
                    }
                    dialog.playDialog = dlg;
                    dlg.Used = true;
                    m_globalParam.monitors.resizePlayingDialog(dlg);

                    dlg.playBegin(dialog.channel.parent.Name + " " + dialog.channel.channelName); 
                }                
            }
            else
            {
                m_globalParam.monitors.openBrowse(channel, dlg, 1);
            }

            // The entry is filled and added on every path past the free-window check, whether the
            // stream was moved, linked from the wall or newly opened by monitors.
            dialogMap.openedChannel = channel;
            dialogMap.mapDlg = dlg;
            this.m_openedDialogList.Add(dialogMap);

        }

        /// <summary>
        /// Toggles a channel: an open channel is closed, otherwise it is opened in the first free
        /// map window. Before closeVideo runs, a map window on the wall is closed, or a preview
        /// window on the wall is taken off it.
        /// </summary>
        public void openVideo(Channel channel)
        {
            if (null == channel)
                return;
            Dialog_Map dialogMap = this.getDialogMap(channel);
            //预览
            if (null != dialogMap)
            {
                if (dialogMap.mapDlg.BOnTvWall)
                {
                    dialogMap.mapDlg.close();
                }
                else
                {
                    VideoDialog videoDialogPri = (VideoDialog)dialogMap.previewDlg;
                    if ((videoDialogPri != null) && videoDialogPri.BOnTvWall)
                    {
                        videoDialogPri.ExitTvWall();
                    }
                }
                this.closeVideo(dialogMap.mapDlg);
            }
            else
            {
                VideoDialog dlg = getUnUsedDialog();
                if (null == dlg)
                    return;
                dialogMap = new Dialog_Map();
                // A dialog entry means the stream already plays somewhere, so it is moved rather
                // than opened a second time.
                Dialog dialog = m_globalParam.garnemexDialog.getDialog(channel, EDlgOpenType.DEFAULT);
                if (null != dialog)
                {
                    VideoDialog videoDialog = (VideoDialog)dialog.playDialog;
                    // A wall window that allows it is linked to the new map window. When it leaves
                    // the wall, afterExitOnWall can then place the stream there.
                    if ((videoDialog != null) && videoDialog.BOnTvWall && videoDialog.CheckShouldSetFree(dialogMap.mapDlg))
                    {
                        //只负责处理free 使其离开大屏
                        if (null == dialogMap.mapDlg)
                        {
                            dialogMap.mapDlg = dlg;
                        }
                        videoDialog.setFreeOnwallDlgCorrespond(dialogMap.mapDlg, afterExitOnWall);
                        if (!videoDialog.isMapDialog)
                        {
                            dialogMap.previewDlg = videoDialog;
                        }
                    }
                    else
                    {
                        GARNEMEX_Rect rect = new GARNEMEX_Rect();
                        rect.bottom = dlg.Rect.Bottom;
                        rect.left = dlg.Rect.Left;
                        rect.top = dlg.Rect.Top;
                        rect.right = dlg.Rect.Right;

                        // Redirects the native output to the map window's handle. playDialog is
                        // updated to match, so later lookups by window find this dialog.
                        BVSDKAdapter.ManagedLayer_CuChangeWindow(m_globalParam.garnemexSdkHandle, dialog.dialog, dlg.Handle, ref rect);

                        if (dialog.playDialog != dialogMap.mapDlg)
                        {
                            dialogMap.previewDlg = dialog.playDialog;
                        }
                        dialog.playDialog = dlg;
                        dlg.Used = true;
                        m_globalParam.monitors.resizePlayingDialog(dlg);

                        // Playback is labelled with the device name, a space, then the channel
                        // name.
                        dlg.playBegin(dialog.channel.parent.Name + " " + dialog.channel.channelName);
                    }      
                }
                else
                {
                    // With no dialog entry, monitors opens the channel directly into the map
                    // window.
                    m_globalParam.monitors.openBrowse(channel, dlg, 1);
                }

                dialogMap.openedChannel = channel;
                dialogMap.mapDlg = dlg;
                this.m_openedDialogList.Add(dialogMap);
            }
        }

        /// <summary>
        /// The closing half of openVideo on its own: the same wall handling and closeVideo for an
        /// open channel, and nothing when the channel is not open.
        /// </summary>
        public void CloseMapDialog(Channel channel)
        {
            if (null == channel)
                return;
            Dialog_Map dialogMap = this.getDialogMap(channel);
            //预览
            if (null != dialogMap)
            {
                if (dialogMap.mapDlg.BOnTvWall)
                {
                    dialogMap.mapDlg.close();
                }
                else
                {
                    VideoDialog videoDialogPri = (VideoDialog)dialogMap.previewDlg;
                    if ((videoDialogPri != null) && videoDialogPri.BOnTvWall)
                    {
                        videoDialogPri.ExitTvWall();
                    }
                }
                this.closeVideo(dialogMap.mapDlg);
            }
        }
        

        /// <summary>
        /// Repaints every map window and drops its background image.
        /// </summary>
        public void invalidateAllDialog()
        {
            foreach (VideoDialog dialog in m_DialogList)
            {
                dialog.Invalidate();
                dialog.BackgroundImage = null;
            }
        }

        /// <summary>
        /// Closes only windows marked Used, then hides the shared video info form.
        /// </summary>
        public void clearMonitors()
        {
            foreach (VideoDialog dialog in m_DialogList)
            {
                if (dialog.Used == true)
                {
                    dialog.close();
                }
            }

            VideoDialog.videoDialogInfoFrom.hiden();
        }

        /// <summary>
        /// Teardown on session loss. The socket is closed before the indoor panel is hidden and
        /// cleared. A report still queued then sees a non-open socket in onReport and is ignored
        /// instead of drawing on cleared resources.
        /// </summary>
        public void onSessionDisconnect()
        {
            invalidateAllDialog();
            clearMonitors();
            unsubscribeDeviceLocation();
            DisplayIndoorMapPanel(false);
            graphControlIndoorMap.ClearResource(); //断开连接时，清空室内地图资源
        }

        /// <summary>
        /// Reapplies monitor sizing to every recorded map window.
        /// </summary>
        public void showVideoPlay()
        {
            foreach (Dialog_Map dialogMap in m_openedDialogList)
            {
                if (dialogMap.mapDlg != null)
                {
                    m_globalParam.monitors.resizePlayingDialog(dialogMap.mapDlg);
                }
            }
        }
        private void MapReviewPanel_Load(object sender, EventArgs e)
        {
            ChangeLanguage();
        }

        /// <summary>
        /// Virtual so derived controls can add their own language handling. It applies translated
        /// strings first, then fonts.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
        }

        /// <summary>
        /// While the video pane is visible, each resize re-lays the map windows through monitors,
        /// using the pattern index for the current split orientation.
        /// </summary>
        private void splitContainer_Map_Panel2_Resize(object sender, EventArgs e)
        {
            if (! splitContainer_Map.Panel2Collapsed) //当修改布局时，如果大窗口要显示地图播放窗口，那么动态修改布局
            {
                if (null != m_globalParam.monitors)
                {
                    if (IsShowOutdoorMap)
                    {
                        if (splitContainer_Map.Orientation == Orientation.Vertical)
                        {
                            m_globalParam.monitors.changeDisplayPattern(m_iComboIndexVertical, splitContainer_Map.Panel2);
                        }
                        else
                        {
                            m_globalParam.monitors.changeDisplayPattern(m_iComboIndexHorizontal, splitContainer_Map.Panel2);
                        }
                    }
                    if (IsShowIndoorMap)
                    {
                        if (splitContainer_Switch.Orientation == Orientation.Vertical)
                        {
                            m_globalParam.monitors.changeDisplayPattern(m_iComboIndexVertical, splitContainer_Map.Panel2);
                        }
                        else
                        {
                            m_globalParam.monitors.changeDisplayPattern(m_iComboIndexHorizontal, splitContainer_Map.Panel2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Forgets the preview link, matched by either window. A later close then has monitors
        /// close the map window instead of moving the stream back, and the entry itself stays.
        /// </summary>
        internal void ClearPreviewPanel(VideoDialog videoDialog)
        {
            Dialog_Map dialogMap = this.getDialogMapByPreviewDialog(videoDialog);
            if (dialogMap != null) 
            {
                dialogMap.previewDlg = null;
            }
        }

        /// <summary>
        /// Same as the window overload, but finds the entry by channel.
        /// </summary>
        internal void ClearPreviewPanel(Channel channel)
        {
            Dialog_Map dialogMap = this.getDialogMap(channel);
            if (dialogMap != null)
            {
                dialogMap.previewDlg = null;
            }
        }

        /// <summary>
        /// The outdoor map counts as shown only when its pane is open and the indoor pane is
        /// collapsed. IsShowIndoorMap is the opposite pair. Both are false in other states, for
        /// example a full-screen video with the indoor pane collapsed.
        /// </summary>
        private bool IsShowOutdoorMap
        {
            get
            {
                return !splitContainer_Map.Panel1Collapsed && splitContainer_Switch.Panel1Collapsed;
            }
        }

        private bool IsShowIndoorMap
        {
            get
            {
                return splitContainer_Map.Panel1Collapsed && !splitContainer_Switch.Panel1Collapsed;
            }
        }

        private SearchIndoorMapData sendSearchIndoorMapRequest(int page, int pageSize)
        {
            return null;
        }

        /// <summary>
        /// Draws an indoor-map marker for pu with the given description and the indoorMap icon file
        /// under MapIcoLocation, passing the map with the flag true. The point is drawn only when
        /// localData exists, but pu.position is returned whenever a map reviewer exists; otherwise
        /// -200/-200.
        /// </summary>
        public BVMAP_Point addIndoorMapPointOnMap(Pu pu,string description, IndoorMap indoorMap)
        {
            BVMAP_Point newPos = new BVMAP_Point();
            if (null != m_globalParam && null != m_globalParam.mapReviewer)
            {
                BVMAP_PointParam param = new BVMAP_PointParam();
                param.iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(BVMAP_PointParam));
                param.iShowSummaryInfo = (short)(m_globalParam.config.IsShowGeneralInfo ? 1 : 0);
                param.stPoint = pu.position; 
                param.sDescription = description;

                if (null != m_globalParam.localData)
                {
                    m_globalParam.mapReviewer.setPuPoint(pu, param, m_globalParam.localData.MapIcoLocation + @"\indoorMap.png",indoorMap, true);
                }                
                return pu.position;
            }
            else
            {
                newPos.dLng = newPos.dLat = -200;
                return newPos;
            }
        }

        private void deleSearchIndoorMap()
        {
            sendSearchIndoorMapRequest(0, 128);
        }

        /// <summary>
        /// Queues the search onto the UI thread. Nothing is queued before the window handle exists.
        /// </summary>
        public void SearchIndoorMap()
        {
            if (IsHandleCreated)
            {
                if (deleOnSearchIndoorMap == null)
                {
                    deleOnSearchIndoorMap = new onSearchIndoorMap(deleSearchIndoorMap);
                }
                BeginInvoke(deleOnSearchIndoorMap);
            }
        }

        /// <summary>
        /// Fetches the floor plan image by its image_id from the default session's server, then
        /// draws it. A null response shows a cannot-connect message, and a body that does not
        /// decode shows a download-failed message. Nothing happens when the session, the map or its
        /// image record is null.
        /// </summary>
        private void sendDownloadImageRequest(IndoorMap indoorMap)
        {
            if (null != m_globalParam && null != m_globalParam.garnemexSession && null != m_globalParam.garnemexSession.DefaultSession && null != indoorMap && null != indoorMap.image)
            {
                string searchIndoor = "http://" + m_globalParam.garnemexSession.DefaultSession.ip + ":9850/goeverywhere/v1/file/" + indoorMap.image.image_id;
                HttpWebResponse response = HTTPOperation.CreateGetHttpResponse(searchIndoor, "image/jpeg");
                if (null != response)
                {
                    Stream stream = response.GetResponseStream();
                    Image image = null;
                    // The graph control draws the image later, so it gets a copy that does not
                    // need the response stream. A body that is no image leaves it null.
                    try
                    {
                        using (Image streamImage = Image.FromStream(stream))
                        {
                            image = new Bitmap(streamImage);
                        }
                    }
                    catch (ArgumentException)
                    {
                    }
                    // The bitmap copy no longer reads from the stream, so the stream is closed
                    // before the image is drawn.
                    stream.Close();
                    if (null == image)
                    {
                        if (null != m_globalParam && null != m_globalParam.cuToInterface)
                        {
                            string msg = MultiLanguage.ConvertString("MapReviewPanel", "strDownloadImageFailed", "下载室内地图图片失败");
                            m_globalParam.cuToInterface.showMessageBox(new EventRecord(msg), CuToInterface.SHOW_MSG_TYPE.SHOW);
                        }
                    }
                    else
                    {
                        displayIndoorMap(indoorMap, image);
                    }
                }
                else
                {
                    if (null != m_globalParam && null != m_globalParam.cuToInterface)
                    {
                        string msg = MultiLanguage.ConvertString("MapReviewPanel", "strCannotConnectToRemoteServer", "室内地图：无法连接到远程服务器");
                        m_globalParam.cuToInterface.showMessageBox(new EventRecord(msg), CuToInterface.SHOW_MSG_TYPE.SHOW);
                    }
                }
            }
        }

        private void deleDownloadIndoorMapImage(IndoorMap indoorMap)
        {
            sendDownloadImageRequest(indoorMap);
        }

        /// <summary>
        /// Queues the download onto the UI thread with the map as its argument, so the HTTP request
        /// and decode run there. The call is ignored before the window handle exists.
        /// </summary>
        public void DownloadIndoorMapImage(IndoorMap indoorMap)
        {
            if (IsHandleCreated)
            {
                if (deleOnDownloadIndoorMapImage == null)
                {
                    deleOnDownloadIndoorMapImage = new OnDownloadIndoorMapImage(deleDownloadIndoorMapImage);
                }
                BeginInvoke(deleOnDownloadIndoorMapImage, new object[] { indoorMap });
            }
        }

        /// <summary>
        /// Switches between the outdoor and indoor views. The container about to be shown first
        /// takes the other container's orientation and a three-quarter splitter; for example,
        /// vertical at width 665 gives 498. The final two assignments leave exactly one of the two
        /// map panes open.
        /// </summary>
        public void DisplayIndoorMapPanel(bool bDisplay)
        {
            if (bDisplay)
            {
                if (splitContainer_Switch.Orientation != splitContainer_Map.Orientation)
                {
                    splitContainer_Switch.Orientation = splitContainer_Map.Orientation;
                }
                if (splitContainer_Switch.Orientation == Orientation.Vertical)
                {
                    splitContainer_Switch.SplitterDistance = splitContainer_Switch.Width / 4 * 3;
                }
                else if (splitContainer_Switch.Orientation == Orientation.Horizontal)
                {
                    splitContainer_Switch.SplitterDistance = splitContainer_Switch.Height / 4 * 3;
                }
            }
            else
            {
                if (splitContainer_Map.Orientation != splitContainer_Switch.Orientation)
                {
                    splitContainer_Map.Orientation = splitContainer_Switch.Orientation;
                }
                if (splitContainer_Map.Orientation == Orientation.Vertical)
                {
                    splitContainer_Map.SplitterDistance = splitContainer_Map.Width / 4 * 3;
                }
                else if (splitContainer_Map.Orientation == Orientation.Horizontal)
                {
                    splitContainer_Map.SplitterDistance = splitContainer_Map.Height / 4 * 3;
                }
            }
            splitContainer_Switch.Panel1Collapsed = !bDisplay;
            splitContainer_Map.Panel1Collapsed = bDisplay;
        }

        /// <summary>
        /// Centres the image on the control, shifted right by offset_x and up by offset_y. For
        /// example, on a 221×511 control with offset (20, 30) and a 400×300 image: X = 110 + 20 −
        /// 200 = −70 and Y = 255 − 30 − 150 = 75. It then subscribes to location reports for this
        /// map.
        /// </summary>
        private void displayIndoorMap(IndoorMap indoorMap, Image mapImage) 
        {
            if (null != indoorMap && null != indoorMap.image && null != mapImage)
            {
                DisplayIndoorMapPanel(true);

                PointF zeroPoint = new PointF(graphControlIndoorMap.Width / 2, graphControlIndoorMap.Height / 2);
                PointF drawPoint = new PointF();                
                drawPoint.X = zeroPoint.X + indoorMap.offset_x - mapImage.Width / 2;
                drawPoint.Y = zeroPoint.Y + (-indoorMap.offset_y) - mapImage.Height / 2;
                graphControlIndoorMap.AddMapShape(indoorMap, drawPoint, mapImage);
                subscribeDeviceLocation(indoorMap);
            }
        }

        private void initTestMapTimer() 
        {
            iMoveCount = 0;
            testMapTimer = new Timer();
            testMapTimer.Interval = 2000;
            testMapTimer.Tick += new EventHandler(testMapTimer_Tick);
        }

        private void testMapTimer_Tick(object sender, EventArgs e)
        {
            if (iMoveCount < 8)
            {
                string shapeFile = m_globalParam.localData.MapIcoLocation + @"\deviceShape.png";
                if (File.Exists(shapeFile))
                {
                    Image image = Image.FromFile(shapeFile);
                    DeviceMapLocation deviceMapLocation = new DeviceMapLocation();
                    deviceMapLocation.dev_id = "PU_2B74EDC8";
                    deviceMapLocation.x = 1120 + iMoveCount * 1000;
                    deviceMapLocation.y = -1360 + iMoveCount * 1000;
                    IndoorMap indoorMap = testMapTimer.Tag as IndoorMap;
                    graphControlIndoorMap.AddDeviceShape(deviceMapLocation.dev_id, indoorMap, deviceMapLocation, image);
                }
            }
            else
            {
                testMapTimer.Stop();
                iMoveCount = 0;
            }
            iMoveCount++;
        }

        private void startTestMapTimer(IndoorMap indoorMap)
        {
            testMapTimer.Tag = indoorMap;
            testMapTimer.Start();
        }

        /// <summary>
        /// Opens a socket to the default session's server, replacing any earlier one. Once
        /// connected, it sends a JSON subscribe message listing only this map's sub_location_id.
        /// The handlers capture indoorMap, so reports are drawn on the map that was subscribed.
        /// </summary>
        private void subscribeDeviceLocation(IndoorMap indoorMap)
        {
            string url = "ws://" + m_globalParam.garnemexSession.DefaultSession.ip + ":9850/goeverywhere/v1/ws/subscribe";
            unsubscribeDeviceLocation();
            m_websocket = new WebSocketSharp.WebSocket(url);
            m_websocket.OnOpen += (object sender, EventArgs e) => //当和服务器连接上时，发送订阅消息
                {
                    SubscribeMessage subscribeMessage = new SubscribeMessage();
                    subscribeMessage.method = "subscribe";
                    subscribeMessage.payload = new PayloadData();
                    subscribeMessage.payload.sub_loc_id_list = new string[] {indoorMap.sub_location_id};
                    string subscribeMessageStr = XmlUtil.JsonSerialize<SubscribeMessage>(subscribeMessage);
                    m_websocket.Send(subscribeMessageStr);                    
                };
            // Runs on the UI thread. It parses a JSON location report and labels the shape with
            // the device's session name when the session knows the ID, otherwise with the raw
            // dev_id. A missing shape file shows a message, once for each report.
            EventHandler<WebSocketSharp.MessageEventArgs> onReport = (object sender, WebSocketSharp.MessageEventArgs e) => 
                {
                    if (null != e.Data && ((WebSocketSharp.WebSocket)sender).ReadyState == WebSocketSharp.WebSocketState.Open)
                    {
                        ReportDeviceMapLocationData data = (ReportDeviceMapLocationData)XmlUtil.JsonDeserialize<ReportDeviceMapLocationData>(e.Data);
                        if (null != data && null != data.payload && null != m_globalParam && null != m_globalParam.garnemexSession && null != m_globalParam.localData)
                        {
                            string shapeFile = m_globalParam.localData.MapIcoLocation + @"\deviceShape.png";
                            if (File.Exists(shapeFile))
                            {
                                string devName = data.payload.dev_id;
                                Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, data.payload.dev_id);
                                if (null != pu)
                                {
                                    devName = pu.Name;
                                }
                                Image image = Image.FromFile(shapeFile);
                                graphControlIndoorMap.AddDeviceShape(devName, indoorMap, data.payload, image);
                            }
                            else
                            {
                                string msg = MultiLanguage.ConvertString("MapReviewPanel", "strDeviceImageFileNotExist", "室内地图设备图片文件不存在，文件路径：") + " " +
                                             shapeFile;
                                if (null != m_globalParam.cuToInterface)
                                {
                                    m_globalParam.cuToInterface.showMessageBox(new EventRecord(msg), CuToInterface.SHOW_MSG_TYPE.SHOW);
                                }
                            }
                        }
                    }
                };
            // Reports arrive on the socket's thread and change the floor plan's control, so they are
            // handled on the UI thread; one still queued when its socket was closed is dropped.
            m_websocket.OnMessage += (object sender, WebSocketSharp.MessageEventArgs e) =>
                {
                    if (IsHandleCreated)
                    {
                        BeginInvoke(onReport, new object[] { sender, e });
                    }
                };
            // Socket errors appear as a message box carrying the library's message text. Closing
            // the socket does nothing further.
            m_websocket.OnError += (object sender, WebSocketSharp.ErrorEventArgs e) =>
                {
                    if (null != m_globalParam && null != m_globalParam.cuToInterface)
                    {
                        string msg =  "IndoorMap WebSocket.OnError: " + e.Message;
                        m_globalParam.cuToInterface.showMessageBox(new EventRecord(msg), CuToInterface.SHOW_MSG_TYPE.SHOW);
                    }
                };
            m_websocket.OnClose += (object sender, WebSocketSharp.CloseEventArgs e) =>
                {
                };
            m_websocket.Connect();
        }

        /// <summary>
        /// Closes the socket but keeps the reference, which the next subscribe replaces.
        /// </summary>
        private void unsubscribeDeviceLocation()
        {
            if (null != m_websocket)
            {
                m_websocket.Close();
            }
        }

        /// <summary>
        /// Context-menu return to the outdoor map. It takes the same steps as the indoor part of
        /// onSessionDisconnect, closing the socket first.
        /// </summary>
        private void TSMIBackToOutdoorMap_Click(object sender, EventArgs e)
        {
            unsubscribeDeviceLocation();
            DisplayIndoorMapPanel(false);
            graphControlIndoorMap.ClearResource();
        }

        /// <summary>
        /// Selects the playing window of puId and channelNo in the default session. Every map
        /// window is deselected first so only that one stays selected. When no dialog node or play
        /// control exists, the selection is left unchanged.
        /// </summary>
        internal void onChannelSelect(string puId,int channelNo)
        {
            DialogNode dialogNode = m_globalParam.dialogManager.FindDialogNodeByInfo(m_globalParam.garnemexSession.DefaultSession.Name, puId ,channelNo);
            //如果存在视频则选中
            if (null != dialogNode)
            {
                DialogParam dialogParam = dialogNode.GetDialogParam();
                if (null != dialogParam && null != dialogParam.PlayControl)
                {
                    for (int i = 0; i < this.m_DialogList.Count; ++i)
                    {
                        this.m_DialogList[i].Selected = false;
                    }
                    (dialogParam.PlayControl as VideoDialog).Selected = true;
                }
            }
        }

        /// <summary>
        /// One opened channel. mapDlg is the window on the map. previewDlg is the window the stream
        /// played in before it was moved, which closing moves it back to; it is typed Control to
        /// match dialog.playDialog.
        /// </summary>
        public class Dialog_Map
        {
            public VideoDialog mapDlg;
            public Control previewDlg;
            public Channel openedChannel;

        }

        /// <summary>
        /// Delegate types used with BeginInvoke to run the image download and the map search on the
        /// UI thread.
        /// </summary>
        private delegate void OnDownloadIndoorMapImage(IndoorMap indoorMap);
        private delegate void onSearchIndoorMap();
    }    
}
