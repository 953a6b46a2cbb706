/*
 * Implements the calls the CU interface makes into the monitoring client. Each call becomes an
 * action on the shared MonitorGlobalParam: its session, dialog manager, monitor windows and
 * panels, or native SDK calls through BVSDKAdapter. Talk and broadcast requests close the other
 * audio dialog before opening their own, with a 500 ms pause in between. Channel transport
 * notifications either update a channel's audio/video flags or open and close its browse window,
 * with a separate path for map dialogs shown on a TV wall. Remote snapshots that start
 * successfully are tracked in m_captureBeginList, so that beforeCloseClear, which logout calls
 * first, can send a stop for each one before the session is torn down.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelraRix;


namespace EvneTra
{
    /// <summary>
    /// 监控客户端提供给CU界面的协议接口实现
    /// </summary>
    public class CuAdapter : InterfaceToCu
    {
        /// <summary>
        /// The global parameter object is kept for every later call. The capture list starts empty
        /// rather than null, so puCaptureBegin can add to it straight away.
        /// </summary>
        public CuAdapter(MonitorGlobalParam global)
            : base(global)
        {
            m_globalParam = global;
            m_captureBeginList = new ArrayList();
        }

        /// <summary>
        /// CU退出之前需要做的事情
        /// </summary>
        public void beforeCloseClear()
        {
            // Guards against a missing list; with an empty list the loop below simply sends
            // nothing.
            if (m_captureBeginList == null)
            {
                return;
            }

            // For each channel whose snapshot was started, sends a snapshot request on the default
            // session. The device is addressed by its parent id as UTF-8 bytes plus the channel
            // number. The return code is not checked here.
            foreach (CuSession.Channel c in m_captureBeginList)
            {
                GARNEMEX_PUCFG_Snapshot snap = new GARNEMEX_PUCFG_Snapshot();
                // Only bStart is set, to 0 for stop; szFTPID keeps its default value, unlike the
                // start request built in puCaptureBegin.
                snap.bStart = 0;
                IntPtr pSnap = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_PUCFG_Snapshot)));
                // The struct is copied into unmanaged memory because the native call takes a
                // pointer rather than the managed struct.
                Marshal.StructureToPtr(snap, pSnap, true);
                BVSDKAdapter.ManagedLayer_PuRemoteSnapshot(m_globalParam.garnemexSdkHandle,
                        m_globalParam.garnemexSession.DefaultSession.session,
                        System.Text.Encoding.UTF8.GetBytes(c.parent.id),
                        c.channelNo,
                        pSnap,
                        IntPtr.Zero);
            }
            // Emptying the list afterwards means a second call sends no repeated stop requests.
            m_captureBeginList.Clear();
        }

        /// <summary>
        /// Snapshots are stopped first, while the default session is still available. Then the
        /// session logs out from the configured IP and port. Next the client-side state is cleared:
        /// talk and broadcast nodes, device tree, dialogs, monitors, user data, maps, record
        /// playback, search lists, downloads and voice invitations. The main form is told about the
        /// logout only at the end.
        /// </summary>
        public override void logout()
        {
            // CU退出之前需要做的事情
            beforeCloseClear();

            m_globalParam.garnemexSession.logout(m_globalParam.config.LoginIp, m_globalParam.config.LoginPort);

            // 注销的时候等待 保证会收到其他服务器下线的消息
            System.Threading.Thread.Sleep(500);

            // The current speak dialog is passed in so that its talk node can be removed from the
            // video review tree.
            m_globalParam.videoReview.logoutClearTalkNode(m_globalParam.garnemexDialog.SpeakDialog);
            m_globalParam.videoReview.logoutClearPropaganda();
            // The session node is found by the name BVSDKAdapter.SessionName builds from the login
            // IP and port, the same pair used for logout above.
            m_globalParam.videoReview.removeSessionNode(BVSDKAdapter.SessionName(m_globalParam.config.LoginIp, m_globalParam.config.LoginPort));
            m_globalParam.personnalList.OnSessionDisconnect();
            // p2pTalk, mapReviewer and formVoiceCallInvitation are null-checked before use; the
            // other members are called directly.
            if (m_globalParam.p2pTalk != null)
            {
                m_globalParam.p2pTalk.OnSessionDisconnect();
            }

            m_globalParam.conferenceLeft.onSessionDisconnect();
            m_globalParam.garnemexDialog.onLogoutClearDialog(null);
            m_globalParam.garnemexSession.releaseRetryPuTimer();
            m_globalParam.monitors.invalidateAllDialog();
            m_globalParam.monitors.clearMonitors();
            new UserGroupInfo.GroupInfo("");
            m_globalParam.userGroupInfo.clearResource();
            // currentUser goes back to null here; FormSwitchConf's closing handler tests it before
            // using it.
            m_globalParam.currentUser = null;
            m_globalParam.mapReviewList.clearPuTree();
            m_globalParam.netCmdSender.clearNetCmdListAll();
            // 清理掉移动端地图的设备
            if (m_globalParam.mapReviewer != null)
            {
                m_globalParam.mapReviewer.onSessionDisconnect();
            }
            m_globalParam.mapPanel.onSessionDisconnect();
            m_globalParam.nruList.clearAfterSwitch();
            m_globalParam.recordCheck.onServerDisconnect(); // 回放检索处理会话被剔除\退出事件
            m_globalParam.recordPlayLeftPanel.onServerDisconnect();
            m_globalParam.RecordPlayRemoteLeftPanel.onServerDisconnect();
            // 离线转发.
            m_globalParam.m_SearchPuListManual.OnServerDisconnect();
            m_globalParam.m_SearchUserList.OnServerDisconnect();

            m_globalParam.remotePuGroup.onSessionDisconnect();
            m_globalParam.serverCurrentTime.clearDiffSecond();
            m_globalParam.dialogManager.OnServerDisconnect();
            m_globalParam.videoReview.logoutClearFormPropagandaUA();
            m_globalParam.formDownloadManage.onSessionDisconnect();
            if (null != m_globalParam.formVoiceCallInvitation)
            {
                m_globalParam.formVoiceCallInvitation.onSessionDisconnect();
            }

            m_globalParam.MonitorMainForm.SetDlg.pbSettingDialog.clearResource();
            // Runs last, after every client-side structure above has been cleared.
            m_globalParam.MonitorMainForm.serverLogout();
        }

        /// <summary>
        /// Switches a device to broadcast. The method returns silently if global state is missing
        /// or no device matches the session name and id. An open speak dialog is closed first, then
        /// a broadcast dialog is opened only if the device has none.
        /// </summary>
        public void propaganda(string sessionName, string puId)
        {
            if (m_globalParam == null
                || m_globalParam.garnemexSession == null
                || m_globalParam.garnemexDialog == null)
            {
                return;
            }

            CuSession.Pu pu = null;
            CuDialog.Dialog speakDlg = null;
            CuDialog.Dialog propaganda = null;

            // getPu resolves the device by both session name and device id, so the same id under
            // another server session is a different device.
            pu= m_globalParam.garnemexSession.getPu(sessionName, puId);
            if (pu == null)
            {
                return;
            }

            speakDlg = m_globalParam.garnemexDialog.SpeakDialog;
            propaganda = pu.m_propagandaDialog;

            if (speakDlg != null)
            {
                // 关闭会话窗口
                m_globalParam.garnemexDialog.closeTalk();
                // The pause follows closeTalk and comes before a broadcast opens; it is skipped
                // when no talk dialog was open.
                System.Threading.Thread.Sleep(500);
            }
            // If the device already has a broadcast dialog, no new one opens, although any open
            // talk has still been closed.
            if (propaganda == null)
            {
                // 开启窗口
                m_globalParam.garnemexDialog.propaganda(sessionName, puId);
            }
        }

        /// <summary>
        /// Handles a talk request for a device. dlgSourceType defaults to 1 and is passed unchanged
        /// to openTalk. The call needs a default session and a device that has a speak channel;
        /// otherwise nothing happens.
        /// </summary>
        public void talk(string sessionName, string puId,
            int dlgSourceType = 1)
        {
            if (m_globalParam == null
                || m_globalParam.garnemexSession == null
                || null == m_globalParam.garnemexSession.DefaultSession
                || m_globalParam.garnemexDialog == null)
            {
                return;
            }

            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(sessionName, puId);

            if (null == pu || pu.speakChannel == null)
            {
                return;
            }

            // Any broadcast dialog for the same device id is closed first, with the false argument
            // passed through unchanged, followed by a 500 ms pause.
            if (m_globalParam.garnemexDialog.GetPropagadaDialog(puId) != null)
            {
                // 关闭广播窗口
                m_globalParam.garnemexDialog.closePropaganda(sessionName, puId, false);
                System.Threading.Thread.Sleep(500);
            }

            CuDialog.Dialog speakDlg = m_globalParam.garnemexDialog.SpeakDialog;
            if (speakDlg == null)
            {
                // 直接开启新对话
                m_globalParam.garnemexDialog.openTalk(pu, dlgSourceType);
                return;
            }

            // The current speak dialog can be compared only when its channel, device and session
            // are all known; otherwise nothing more happens and that talk stays open. A different
            // device id (compared case-insensitively) or a different session name replaces the
            // talk: talking to device A and requesting device B closes A and opens B.
            if (speakDlg.channel != null
                && speakDlg.channel.parent != null
                && speakDlg.channel.parent.parent != null)
            {
                // 如果会话不是现在这个设备，需要关闭当前会话，然后重新打开新的会话，不管其他设备是不是现在被人看着
                if (!puId.Equals(speakDlg.channel.parent.id, StringComparison.CurrentCultureIgnoreCase)
                    || !sessionName.Equals(speakDlg.channel.parent.parent.Name))
                {
                    // 关闭当前会话 再开启新的会话
                    m_globalParam.garnemexDialog.closeTalk();
                    m_globalParam.garnemexDialog.openTalk(pu, dlgSourceType);
                    // Returning here means the else branch is reached only for the same device,
                    // where the talk is closed and not reopened, so repeating the request for the
                    // current device ends the talk.
                    return;
                }
                else
                {
                    // 关闭当前会话
                    m_globalParam.garnemexDialog.closeTalk();
                }
            }
        }

        /// <summary>
        /// 修改报存在channelStatus中的音视频传输状态
        /// 若对话已打开则更新对话，更新失败时恢复原状态
        /// </summary>
        /// <param name="puId">设备编号</param>
        /// <param name="channelNao">通道号</param>
        public void setChannelTransportStatus_AVTransStatus(string sessionName, string puId, int channelNao, bool audio, bool video)
        {
            // Returns silently when global state is missing or the channel is not found under the
            // session, device and channel number.
            if (m_globalParam == null
                || m_globalParam.garnemexSession == null)
            {
                return;
            }

            CuSession.Channel c = m_globalParam.garnemexSession.getChannel(sessionName, puId, channelNao);
            if (c == null)
            {
                return;
            }

            // The previous flags are saved so that a failed dialog update can restore them.
            bool oldAudio = c.audioTrans;
            bool oldVideo = c.videoTrans;

            // Only streams the channel has get their transport flag changed. For example, when
            // c.audio is false, passing audio true leaves audioTrans untouched.
            if (c.audio)
            {
                c.audioTrans = audio;
            }
            if (c.video)
            {
                c.videoTrans = video;
            }

            // 视频权限变更了
            if (c.beginTrans && m_globalParam.garnemexDialog != null
                && m_globalParam.garnemexDialog.getDialog(c, CuDialog.EDlgOpenType.DEFAULT) != null)
            {
                // Only a transmitting channel with an open default dialog is updated, using the
                // audio and video values as passed in. If updateDialog returns false, both flags
                // roll back; for example, audioTrans set from true to false goes back to true.
                if (!m_globalParam.garnemexDialog.updateDialog(c, audio, video,
                    CuDialog.EDlgOpenType.DEFAULT, 1))
                {
                    c.audioTrans = oldAudio;
                    c.videoTrans = oldVideo;
                }
            }
        }

        /// <summary>
        /// 通道正在传输时关闭对应的浏览窗口，否则打开浏览窗口
        /// </summary>
        /// <param name="puId">设备编号</param>
        /// <param name="channelNo">通道号</param>
        public void setChannelTransportStatus_BeginTrans(string sessionName, string puId, int channelNo)
        {
            if (m_globalParam == null
                || m_globalParam.garnemexSession == null)
            {
                return;
            }

            CuSession.Channel c = m_globalParam.garnemexSession.getChannel(sessionName, puId, channelNo);
            if (c == null)
            {
                return;
            }
            // bOnTvWall marks that the channel's default dialog is a map dialog on a TV wall and
            // that the map panel has a preview dialog for it.
            Boolean bOnTvWall = false;
            VideoDialog vd = null;
            CuDialog.Dialog dlg = null;
            if (m_globalParam.garnemexDialog != null)
            {
                // Without a dialog manager, dlg stays null and the method takes the plain open or
                // close path below.
                dlg = m_globalParam.garnemexDialog.getDialog(c, CuDialog.EDlgOpenType.DEFAULT);
            }
            if (dlg != null && (null != dlg.playDialog))
            {
                vd = (VideoDialog)dlg.playDialog;
                if (vd != null && vd.isMapDialog)
                {
                    if (vd.BOnTvWall)
                    {
                        bOnTvWall = true;
                        VideoDialog vdPreview = null;
                        if (m_globalParam.mapPanel != null)
                        {
                            // When the map dialog on the wall has no preview dialog on the map
                            // panel, the monitors open the map video on the wall for the channel
                            // and the method ends here, without the open/close logic below.
                            vdPreview = m_globalParam.mapPanel.GetPreviewVDByMapVd(vd);
                        }
                        if (vdPreview == null)
                        {
                            if (m_globalParam.monitors != null)
                            {
                                m_globalParam.monitors.OpenVideoDialogMapOnWall(c);
                            }
                            return;
                        }
                    }
                }
            }
            // beginTrans picks the direction: a transmitting channel has its browse dialog closed,
            // and a channel that is not transmitting gets one opened.
            if (c.beginTrans)
            {
                // On the TV-wall path, the map video dialog is closed directly and the map panel's
                // preview for the channel is cleared before the common close steps.
                if (bOnTvWall)
                {
                    if (vd != null)
                    {
                        vd.close();
                    }

                    //地图对话框要清除对应的预览对话框
                    if (m_globalParam.mapPanel != null)
                    {
                        m_globalParam.mapPanel.ClearPreviewPanel(c);
                    }
                }
                // The monitors are told about the play dialog before closeBrowse is called. dlg
                // may be null here, and closeBrowse is still called with it.
                if (m_globalParam.monitors != null && dlg != null)
                {
                    m_globalParam.monitors.onCloseDialog(dlg.playDialog);
                }
                if (m_globalParam.garnemexDialog != null)
                {
                    m_globalParam.garnemexDialog.closeBrowse(dlg);
                }
            }
            else
            {
                // Offline channels get no browse window.
                if (!c.onlineStatus)
                {
                    return;
                }

                // 如果收到请求传输视频的通知，直接打开浏览视频的窗口
                if (m_globalParam.monitors != null)
                {
                    m_globalParam.monitors.openBrowse(c);
                }
            }
        }

        /// <summary>
        /// Follows the same decision path as setChannelTransportStatus_BeginTrans; the only
        /// difference is that the open branch calls openBrowseRequese instead of openBrowse.
        /// </summary>
        public void setChannelTransportStatus_BeginTrans_Request(string sessionName, string puId, int channelNo)
        {
            if (m_globalParam == null
                || m_globalParam.garnemexSession == null)
            {
                return;
            }

            CuSession.Channel c = m_globalParam.garnemexSession.getChannel(sessionName, puId, channelNo);
            if (c == null)
            {
                return;
            }

            Boolean bOnTvWall = false;
            VideoDialog vd = null;
            CuDialog.Dialog dlg = null;
            if (m_globalParam.garnemexDialog != null)
            {
                dlg = m_globalParam.garnemexDialog.getDialog(c, CuDialog.EDlgOpenType.DEFAULT);
            }
            if (dlg != null && (null != dlg.playDialog))
            {
                vd = (VideoDialog)dlg.playDialog;
                if (vd != null && vd.isMapDialog)
                {
                    if (vd.BOnTvWall)
                    {
                        bOnTvWall = true;
                        VideoDialog vdPreview = null;
                        if (m_globalParam.mapPanel != null)
                        {
                            vdPreview = m_globalParam.mapPanel.GetPreviewVDByMapVd(vd);
                        }
                        if (vdPreview == null)
                        {
                            if (m_globalParam.monitors != null)
                            {
                                m_globalParam.monitors.OpenVideoDialogMapOnWall(c);
                            }
                            return;
                        }
                    }
                }
            }
            if (c.beginTrans)
            {
                if (bOnTvWall)
                {
                    if (vd != null)
                    {
                        vd.close();
                    }

                    //地图对话框要清除对应的预览对话框
                    if (m_globalParam.mapPanel != null)
                    {
                        m_globalParam.mapPanel.ClearPreviewPanel(c);
                    }
                }
                if (m_globalParam.monitors != null && dlg != null)
                {
                    m_globalParam.monitors.onCloseDialog(dlg.playDialog);
                }
                if (m_globalParam.garnemexDialog != null)
                {
                    m_globalParam.garnemexDialog.closeBrowse(dlg);
                }
            }
            else
            {
                // As in the non-request variant, an offline channel gets nothing opened.
                if (!c.onlineStatus)
                {
                    return;
                }

                // 如果收到请求传输视频的通知，直接打开浏览视频的窗口
                if (m_globalParam.monitors != null)
                {
                    m_globalParam.monitors.openBrowseRequese(c);
                }
            }
        }

        /// <summary>
        /// 选中上监视窗口中的视频窗口（CU界面可以选中通道对应的视频窗口）
        /// </summary>
        public void selectVideoDialog(string sessionName, string puId, int channelNo)
        {
            // An unknown channel leaves the monitor selection unchanged.
            CuSession.Channel c = m_globalParam.garnemexSession.getChannel(sessionName, puId, channelNo);
            if (c == null)
            {
                return;
            }

            CuDialog.Dialog dlg = m_globalParam.garnemexDialog.getDialog(c, CuDialog.EDlgOpenType.DEFAULT);
            // A channel with no open default dialog clears the monitor selection through
            // unSelectDlg.
            if (dlg == null)
            {
                m_globalParam.monitors.unSelectDlg();
                return;
            }

            // The selection is assigned only when it differs from the current one, so the
            // SelectedDlg setter is not run for the same dialog.
            if (dlg.playDialog != null && m_globalParam.monitors.SelectedDlg != dlg.playDialog)
            {
                m_globalParam.monitors.SelectedDlg = (VideoDialog)dlg.playDialog;
            }
        }
        /// <summary>
        /// Shared client state passed in at construction; every method reaches the session,
        /// dialogs, monitors and SDK handle through it.
        /// </summary>
        private MonitorGlobalParam m_globalParam = null;

        /// <summary>
        /// Starts or stops a remote snapshot on the channel's device through the default session;
        /// without a default session the call does nothing.
        /// </summary>
        public void puCaptureBegin(CuSession.Channel channel, bool begin, String ftpID)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }

            GARNEMEX_PUCFG_Snapshot snap = new GARNEMEX_PUCFG_Snapshot();
            // bStart is 1 to start and 0 to stop; szFTPID carries the FTP id passed in.
            snap.bStart = begin ? 1 : 0;
            snap.szFTPID = ftpID;
            IntPtr pSnap = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_PUCFG_Snapshot)));
            Marshal.StructureToPtr(snap, pSnap, true);
            // On SDK failure, an error box is built from localized parts, and the tracking list is
            // left unchanged. For example, a failed start on channel 2 reads start + device +
            // "(id)" + channel + "2" + failure text.
            if (!BVSDKAdapter.SUCCEEDED(
                BVSDKAdapter.ManagedLayer_PuRemoteSnapshot(m_globalParam.garnemexSdkHandle,
                        m_globalParam.garnemexSession.DefaultSession.session,
                        System.Text.Encoding.UTF8.GetBytes(channel.parent.id),
                        channel.channelNo,
                        pSnap,
                        IntPtr.Zero)))
            {
                String o = MultiLanguage.ConvertString("SHOW_BOX_MSG", "START", "开始");   // 开始
                String c = MultiLanguage.ConvertString("SHOW_BOX_MSG", "STOP", "停止");   // 停止
                String dev = MultiLanguage.ConvertString("SHOW_BOX_MSG", "DEVICE", "设备");    //设备
                String chl = MultiLanguage.ConvertString("SHOW_BOX_MSG", "CHANNEL", "通道");    //通道
                String fail = MultiLanguage.ConvertString("SHOW_BOX_MSG", "ROMOTE_SNAPSHOT", "远端抓图失败.");    // 远端抓图失败

                String tip = o;
                if (!begin)
                {
                    tip = c;
                }
                CuToInterface.showWinMsgBox(tip + dev + "(" + channel.parent.id + ")" + chl + channel.channelNo + fail,
                    MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }

            // Only successful calls change the list. A start appends the channel even if it is
            // already listed. A stop removes the first entry with the same device id
            // (case-insensitive) and channel number.
            if (begin)
            {
                m_captureBeginList.Add(channel);
            }
            else
            {
                foreach (CuSession.Channel c in m_captureBeginList)
                {
                    if (c.parent.id.Equals(channel.parent.id, StringComparison.CurrentCultureIgnoreCase)
                        && channel.channelNo == c.channelNo)
                    {
                        // The break right after Remove is needed because changing the ArrayList
                        // during foreach makes the next enumeration step throw.
                        m_captureBeginList.Remove(c);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Starts or stops a manual recording on the device and returns the SDK result code. The
        /// length is config ManualRemoteRecordTime converted to int, and the file name is left
        /// empty.
        /// </summary>
        public int PuManualRemoteRecord(CuSession.Channel channel,Boolean isBegin)
        {
            GARNEMEX_PUCFG_ManualRecord stManualRecord = new GARNEMEX_PUCFG_ManualRecord();

            stManualRecord.bStart = isBegin?1:0;
            stManualRecord.iLength = Convert.ToInt32(m_globalParam.config.ManualRemoteRecordTime);
            stManualRecord.FileName = "";
            // File type 9 here; PuManualRemoteSoundRecord fills the same struct with 8.
            stManualRecord.iFileType = 9;

            return BVSDKAdapter.ManagedLayer_PuManualRemoteRecord(m_globalParam.garnemexSdkHandle,
                        m_globalParam.garnemexSession.DefaultSession.session,
                        System.Text.Encoding.UTF8.GetBytes(channel.parent.id),
                        channel.channelNo,
                        ref stManualRecord);
        }

        /// <summary>
        /// Sends the same start/stop through the NRU-side call. Here the device id goes in szFTPID
        /// and the channel in iChannelIndex inside the struct, instead of being passed as separate
        /// arguments.
        /// </summary>
        public int BvManualRemoteRecord(CuSession.Channel channel,Boolean isBegin)
        {
            GARNEMEX_NRUCFG_ManualRecord stManualRecord = new GARNEMEX_NRUCFG_ManualRecord();

            stManualRecord.bStart = isBegin?1:0;
            stManualRecord.szFTPID = channel.parent.id;
            stManualRecord.iChannelIndex = channel.channelNo;
            stManualRecord.iLength = Convert.ToInt32(m_globalParam.config.ManualRemoteRecordTime);
            stManualRecord.iMediaDir = 10; //录像
            
            return BVSDKAdapter.ManagedLayer_BvManualRemoteRecord(m_globalParam.garnemexSdkHandle,
                        m_globalParam.garnemexSession.DefaultSession.session,
                        ref stManualRecord);
        }

        public int PuManualRemoteSoundRecord(CuSession.Channel channel, Boolean isBegin)
        {
            // -1 is returned without calling the SDK when the global state, session, default
            // session or config is missing.
            int nResult = -1;

            if (m_globalParam != null && m_globalParam.garnemexSession != null &&
                m_globalParam.garnemexSession.DefaultSession != null && m_globalParam.config != null)
            {
                GARNEMEX_PUCFG_ManualRecord stManualRecord = new GARNEMEX_PUCFG_ManualRecord();

                stManualRecord.bStart = isBegin ? 1 : 0;
                stManualRecord.iLength = Convert.ToInt32(m_globalParam.config.ManualRemoteRecordTime);
                stManualRecord.FileName = "";
                stManualRecord.iFileType = 8;

                nResult = BVSDKAdapter.ManagedLayer_PuManualRemoteRecord(m_globalParam.garnemexSdkHandle,
                            m_globalParam.garnemexSession.DefaultSession.session,
                            System.Text.Encoding.UTF8.GetBytes(channel.parent.id),
                            channel.channelNo,
                            ref stManualRecord);
            }

            return nResult;
        }

        public int BvManualRemoteSoundRecord(CuSession.Channel channel, Boolean isBegin)
        {
            GARNEMEX_NRUCFG_ManualRecord stManualRecord = new GARNEMEX_NRUCFG_ManualRecord();

            stManualRecord.bStart = isBegin ? 1 : 0;
            stManualRecord.szFTPID = channel.parent.id;
            stManualRecord.iChannelIndex = channel.channelNo;
            stManualRecord.iLength = Convert.ToInt32(m_globalParam.config.ManualRemoteRecordTime);
            // Media direction 8 here, against 10 in BvManualRemoteRecord; the rest of the request
            // matches it.
            stManualRecord.iMediaDir = 8;

            return BVSDKAdapter.ManagedLayer_BvManualRemoteRecord(m_globalParam.garnemexSdkHandle,
                        m_globalParam.garnemexSession.DefaultSession.session,
                        ref stManualRecord);
        }

        /// <summary>
        /// 被抓图的通道
        /// </summary>
        private ArrayList m_captureBeginList;
    }
}
