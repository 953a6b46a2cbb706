/*
 * Routes callbacks from the base CuToInterface layer into this monitor client. Login, disconnect,
 * query results, dialog, map, conference and server-command events each go to the UI components
 * held in the shared MonitorGlobalParam. Queries go out as NetCommand objects through
 * netCmdSender, and the private ...Failed methods rebuild the same command and reschedule it after
 * a delay. Server commands are answered by marshalling the command and a GARNEMEX_Event_SessionCmd
 * result into unmanaged memory, passing both pointers to ManagedLayer_CuAfterCuCommand and freeing
 * them afterwards. Most handlers dereference m_globalParam directly, so they rely on it staying
 * set until sessionLogoutOk clears it.
 */
using System;
using System.Collections.Generic;

namespace EvneTra
{
    public class InterfaceAdapter : SelraRix.CuToInterface
    {
        /// <summary>
        /// Shared application state through which the handlers reach the forms, panels, session
        /// manager, dialog manager and command sender. It is set once in the constructor, and
        /// sessionLogoutOk may dispose it and set it to null. After that only the handlers that
        /// test it for null return quietly; the rest dereference it directly.
        /// </summary>
        private MonitorGlobalParam m_globalParam;
        /// <summary>
        /// Push-command windows created by cuCommandPuOpenDialog for live-view pushes.
        /// FindFormCommandDialog searches them by PU id plus channel index, and other code untracks
        /// a window through RemoveFormCommandDialog. The constructor replaces this initial list
        /// with another new empty one, so the list starts empty either way.
        /// </summary>
        private System.Collections.ArrayList m_formCmdDialog = new System.Collections.ArrayList();
        /// <summary>
        /// The base constructor receives the same global parameters, image and status label. This
        /// class keeps its own typed reference to globalParam so every override below can reach the
        /// application components without casting.
        /// </summary>
        public InterfaceAdapter(MonitorGlobalParam globalParam, System.Drawing.Image image, System.Windows.Forms.ToolStripStatusLabel label)
            : base(globalParam, image, label)
        {
            this.m_globalParam = globalParam;
            this.m_formCmdDialog = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Single entry point for failed queries. subMethod selects the handler, while device, puId
        /// and userdata carry per-query context such as a user id, a list index or an unmanaged
        /// user-data pointer. Several branches reschedule the same query. A subMethod not listed
        /// here gets nothing beyond the sendDone call at the top.
        /// </summary>
        public override void queryResultFailed(IntPtr session, string puId, int device, int subMethod, int result, object userdata)
        {
            // Runs before any case so that netCmdSender learns the outstanding query ended before
            // a retry is queued. It is passed null rather than a specific command.
            this.m_globalParam.netCmdSender.sendDone(null);
            switch (subMethod)
            {
                case SelraRix.BVSDKAdapter.GARNEMEX_SUBMETHOD_CUGET_PUINFO_LIST:
                    this.getPuListFailed();
                    break;
                case SelraRix.BVSDKAdapter.GARNEMEX_SUBMETHOD_UCFG_USER_GET:
                    {
                        // A failed user query is retried only for users still known to
                        // userGroupInfo. An id that no longer resolves ends the case with no
                        // retry, so deleted users stop generating traffic.
                        SelraRix.UserGroupInfo.UserInfo user = m_globalParam.userGroupInfo.getUser(puId);
                        if (user == null)
                        {
                            break;
                        }
                        this.getUserInfoFailed(user);
                        break;
                    }
                case SelraRix.BVSDKAdapter.GARNEMEX_SUBMETHOD_SEARCH_USER:
                    // Only record searches have a failure handler. A null userdata and every other
                    // search type are ignored. The cast assumes userdata is a SearchUserData when
                    // it is not null.
                    if (userdata != null)
                    {
                        SelraRix.SearchCommon.SearchUserData searchData = (SelraRix.SearchCommon.SearchUserData)userdata;
                        switch (searchData.stSearchInfo.iType)
                        {
                            case (int)SelraRix.BVSDKAdapter.GARNEMEX_SEARCH_TYPE.GARNEMEX_SEARCH_TYPE_RECORD:                                
                                m_globalParam.recordCheck.onSearchFileFailed(puId, searchData);
                                break;
                            default:
                                break;
                        }

                    }
                    break;
                case SelraRix.BVSDKAdapter.GARNEMEX_SUBMETHOD_UCFG_GROUP_GETLIST:
                    // The device argument is passed on as the index of the retried group-list
                    // request, so the retry carries the same index value through cmd.userData.
                    this.getGroupListFailed(device);
                    break;
                case SelraRix.BVSDKAdapter.GARNEMEX_SUBMETHOD_UCFG_USER_GETLIST:
                    // A device value equal to 1 selects the retry that goes through
                    // getUserListAllProc. Any other value retries through getUserListProc. Both
                    // retries wait 5 seconds and need a default session.
                    if (1 != device)
                    {
                        this.getUserListFailed();
                    }
                    else
                    {
                        this.getUserListAllFailed();
                    }
                    break;
                case SelraRix.BVSDKAdapter.GARNEMEX_SUBMETHOD_UCFG_CURRENTTIME_GET:
                    this.getServerCurrentTimeFailed();
                    break;
                case SelraRix.BVSDKAdapter.GARNEMEX_SUBMETHOD_COM_USER_GET_CMPRESULT:
                    // The cast expects userdata to be the unmanaged QueryUserData pointer that
                    // sendGetUserCmpResultCmd passes with the comparison query.
                    // onGetUserCmpResultFailed reads it, frees it, and still answers the
                    // conference command that was waiting on the comparison.
                    onGetUserCmpResultFailed((IntPtr)userdata);
                    break;
                case SelraRix.BVMapAdapter.SUBMETHOD_GARNEMEX_REVIEW_PUCFG_ZFY:
                    {
                        // A failed ZFY configuration query is reported to the map list as a
                        // failure (false) for this puId with a freshly constructed, empty info
                        // structure, so the list receives the same call shape as on success.
                        m_globalParam.mapReviewList.OnGetPuZFYInfo(false, puId, new SelraRix.GARNEMEX_PUCFG_ZFYInfo());                       
                        break;                       			
                    }
            }
        }
        /// <summary>
        /// Reschedules the user query every 5 seconds and counts attempts in
        /// user.getInfoRetryTimes. Counts 0 to 4 each queue a retry and increment, so a user gets
        /// five retries. Example: count 4 fails, a retry is queued and the count becomes 5. If that
        /// retry fails, the count becomes -100 and later failures return at the first check.
        /// </summary>
        private void getUserInfoFailed(SelraRix.UserGroupInfo.UserInfo user)
        {
            // -100 is the give-up marker written in the else branch below. Once it is set, further
            // failures for this user queue nothing and leave the counter untouched.
            if (user.getInfoRetryTimes == -100)
            {
                return;
            }
            SelraRix.NetworkCmdSend.NetCommand cmd = new SelraRix.NetworkCmdSend.NetCommand();
            cmd.commandType = SelraRix.BVSDKAdapter.GARNEMEX_SUBMETHOD_UCFG_USER_GET;
            cmd.commandOper = SelraRix.NetworkCmdSend.NetCommand.CMD_OPER_QUERY;
            cmd.commandData = user;
            // The retry uses queryUserInfoProc, the same send routine onSessionLoginOk attaches to
            // the first current-user query, so the retried request is built exactly like the
            // original.
            cmd.sendFunction = new SelraRix.NetworkCmdSend.NetCommand.SndCommandFunc(m_globalParam.userGroupInfo.queryUserInfoProc);
            const int getInfoRetryIntervalTimeInS = 5;
            // The counter is incremented only after the command is handed to sendCmdAfterSec, so
            // the value read on the next failure is the number of retries already queued.
            if (user.getInfoRetryTimes < 5)
            {
                this.m_globalParam.netCmdSender.sendCmdAfterSec(cmd, getInfoRetryIntervalTimeInS);
                ++user.getInfoRetryTimes;
            }
            else
            {
                user.getInfoRetryTimes = -100;//放弃重试
            }
        }

        /// <summary>
        /// Retries the PU list for the default session after twice the configured server timeout.
        /// For example, a ServerTimeoutSec of 15 gives a 30-second wait. With no default session
        /// nothing is rescheduled, so failures that arrive after logout end here.
        /// </summary>
        private void getPuListFailed()
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            SelraRix.NetworkCmdSend.NetCommand cmd = new SelraRix.NetworkCmdSend.NetCommand();
            // commandData is the session object itself, the same shape getPuListCmd builds. pu
            // stays null because the request covers the whole session, not a single device.
            cmd.commandData = this.m_globalParam.garnemexSession.DefaultSession;
            cmd.pu = null;
            cmd.sendFunction = new SelraRix.NetworkCmdSend.NetCommand.SndCommandFunc(this.m_globalParam.garnemexSession.getPuList);
            cmd.commandType = SelraRix.BVSDKAdapter.GARNEMEX_SUBMETHOD_CUGET_PUINFO_LIST;
            cmd.commandOper = SelraRix.NetworkCmdSend.NetCommand.CMD_OPER_QUERY;
            this.m_globalParam.netCmdSender.sendCmdAfterSec(cmd, (m_globalParam.config.ServerTimeoutSec * 2));
        }

        /// <summary>
        /// Resets the UI when a session is re-initialised. It clears all dialogs, re-runs the login
        /// form's success path, clears the monitors, removes the session's node from the video
        /// tree, repaints the monitor windows and reinitialises the main form. The dialog teardown
        /// comes first, so the monitors are cleared only after their dialogs are gone.
        /// </summary>
        public override void reInit(string sessionName)
        {
            this.m_globalParam.garnemexDialog.onLogoutClearDialog(null);
            this.m_globalParam.loginForm.loginOk();
            this.m_globalParam.monitors.clearMonitors();
            this.m_globalParam.videoReview.removeSessionNode(sessionName);
            this.m_globalParam.monitors.invalidateAllDialog();
            this.m_globalParam.MonitorMainForm.reinit();

        }

        /// <summary>
        /// Sends the PU list request immediately unless netCmdSender reports an identical request
        /// already outstanding. The duplicate check runs on a command built with type, operation
        /// and session. sendFunction is attached only after that check passes. Repeated triggers
        /// such as onCurrentUserModified therefore do not stack requests.
        /// </summary>
        public void getPuListCmd(SelraRix.CuSession.Session session)
        {
            SelraRix.NetworkCmdSend.NetCommand cmd = new SelraRix.NetworkCmdSend.NetCommand();
            cmd.commandData = session;
            cmd.pu = null;
            cmd.commandType = SelraRix.BVSDKAdapter.GARNEMEX_SUBMETHOD_CUGET_PUINFO_LIST;
            cmd.commandOper = SelraRix.NetworkCmdSend.NetCommand.CMD_OPER_QUERY;
            if (this.m_globalParam.netCmdSender.alreadySent(cmd))
            {
                return;
            }
            // Reached only for a new request, so the manual-search component is told that
            // searching is supported once per actual send, not once per call.
            this.m_globalParam.m_SearchPuListManual.OnSupportSearch();
            cmd.sendFunction = this.m_globalParam.garnemexSession.getPuList;
            this.m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }

        public void searchPUList(SelraRix.CuSession.Session session)
        {
            this.m_globalParam.m_cuSearchPUList.GetSearchPUList(session);
        }
        /// <summary>
        /// Manual PU search path. onGetUserInfo and onGetEmptyUserInfo use it after login to start
        /// loading devices for the default session.
        /// </summary>
        public void SearchPuListByManual(SelraRix.CuSession.Session session)
        {
            this.m_globalParam.m_SearchPuListManual.GetSearchPuList(session);
        }
        /// <summary>
        /// Runs after a session logs in. It notifies the login and main forms, starts the
        /// group-list, server-time and current-user queries, informs the video, NRU, record,
        /// personnel, p2p and map components, and applies the configured file-transfer rate. It
        /// then prepares per-user local storage for the chat database and map configuration. The
        /// user-list fetch follows later, when onGetGroupListFinish fires.
        /// </summary>
        public override void onSessionLoginOk(SelraRix.CuSession.Session session)
        {
            this.m_globalParam.loginForm.loginOk();
            this.m_globalParam.MonitorMainForm.loginOk();
            // Starts the chain of user-data loading: group list first, then onGetGroupListFinish
            // posts the user-list search to the UI thread.
            getGroupList(session);
            this.m_globalParam.videoReview.onSessionLoginOk(session);
            this.m_globalParam.videoReview.setSessionStatus(session.Name, true);
            // Preset and cruise state left over from an earlier login is cleared before new device
            // data arrives.
            this.m_globalParam.videoReview.clearPresetCruiseInLogout();
            m_globalParam.nruList.onSessionLoginOk();
            m_globalParam.recordPlayLeftPanel.onSessionLoginOk(session);
            m_globalParam.personnalList.OnSesssionLoginOk(session);
            if (m_globalParam.p2pTalk != null)
            {
                m_globalParam.p2pTalk.OnSessionConnectOK(session);
            }
            // mapReviewList may not exist yet at login, so it is notified only when present.
            // p2pTalk is handled the same way above.
            if (m_globalParam != null && m_globalParam.mapReviewList != null)
            {
                m_globalParam.mapReviewList.onSessionLoginOk();
            }
            getServerCurrentTime(session);
            // Pushes the configured chat transfer rate to the SDK on every login, so a changed
            // setting takes effect with the next session.
            BVFileTransferSetGlobalParam(m_globalParam.config.ChatMaxFileTransferRate);

            SelraRix.NetworkCmdSend.NetCommand cmd = new SelraRix.NetworkCmdSend.NetCommand();
            cmd.commandType = SelraRix.BVSDKAdapter.GARNEMEX_SUBMETHOD_UCFG_USER_GET;
            cmd.commandOper = SelraRix.NetworkCmdSend.NetCommand.CMD_OPER_QUERY;

            // currentUser is rebuilt when it is null or when its id differs from
            // config.LoginUsrName, for example after logging in under another account. The new
            // object has a placeholder group built from an empty string.
            if (m_globalParam.currentUser == null)
            {
                SelraRix.UserGroupInfo.GroupInfo groupInfo = new SelraRix.UserGroupInfo.GroupInfo("");
                m_globalParam.currentUser = new SelraRix.UserGroupInfo.UserInfo(groupInfo, m_globalParam.config.LoginUsrName);
            }
            else if (!m_globalParam.currentUser.id.Equals(m_globalParam.config.LoginUsrName))
            {
                SelraRix.UserGroupInfo.GroupInfo groupInfo = new SelraRix.UserGroupInfo.GroupInfo("");
                m_globalParam.currentUser = new SelraRix.UserGroupInfo.UserInfo(groupInfo, m_globalParam.config.LoginUsrName);
            }

            cmd.commandData = m_globalParam.currentUser;
            cmd.sendFunction = new SelraRix.NetworkCmdSend.NetCommand.SndCommandFunc(m_globalParam.userGroupInfo.queryUserInfoProc);
            // Sent immediately with queryUserInfoProc. A failure comes back through
            // queryResultFailed, where getUserInfoFailed runs its bounded retry loop on this same
            // user object.
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
            if (m_globalParam.garnemexSession.DefaultSession != null && m_globalParam.currentUser != null)
            {
                // The storage path depends on the default session's ip and port and on the user
                // id, so each account on each server gets its own folder.
                string path = m_globalParam.localData.ClientRecordSaveLocation(m_globalParam.garnemexSession.DefaultSession.ip, m_globalParam.garnemexSession.DefaultSession.port, m_globalParam.currentUser.id);//获取对应用户的本地保存路径
                // The folder must exist first because both the message-record database and the map
                // configuration below are created inside it.
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }
                // A false result means the local message-record database could not be prepared.
                // The user sees a message, but login carries on.
                if (!SQLiteDBHelper.GetDBFilePath(path))
                {
                    String sErrorTip = SelraRix.MultiLanguage.ConvertString("ChatRecord", "CreateMsgRecordDBErrorTip", "创建本地消息记录数据库失败");
                    m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(sErrorTip), SelraRix.CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
                }

                // Map configuration follows the same pattern: a failure only produces a message
                // box and does not stop the login.
                if (!MapReviewConfig.InitConfigPath(path))
                {
                    String sErrorTip = SelraRix.MultiLanguage.ConvertString("MapReview", "LocalMapConfigFile", "创建本地地图配置文件");
                    m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(sErrorTip), SelraRix.CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
                }
            }
        }

        // 刷新中间件设置的文件传输速率
        public void BVFileTransferSetGlobalParam(int fileTransferRate)
        {
            // Builds a GARNEMEX_File_GlobalParam with iBandwidthLimit set to the given rate,
            // copies it into a freshly allocated unmanaged block of its marshalled size, and
            // passes that pointer to the SDK with the SDK handle.
            SelraRix.BVSDKAdapter.GARNEMEX_File_GlobalParam stFileTransferControl;
            stFileTransferControl = new SelraRix.BVSDKAdapter.GARNEMEX_File_GlobalParam();
            stFileTransferControl.iBandwidthLimit = fileTransferRate;
            IntPtr stFileTransferControlPointer;
            stFileTransferControlPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.BVSDKAdapter.GARNEMEX_File_GlobalParam)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(stFileTransferControl, stFileTransferControlPointer, false);

            // The block is released here only when the SDK reports failure.
            if (!SelraRix.BVSDKAdapter.SUCCEEDED(SelraRix.BVSDKAdapter.ManagedLayer_BVFileTransferSetGlobalParam(m_globalParam.garnemexSdkHandle, stFileTransferControlPointer)))
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(stFileTransferControlPointer);
            }
        }
        /// <summary>
        /// With no user-info form open, the answer is treated as the reply to a background query.
        /// The UCFG_USER_GET command for this user is marked done in netCmdSender. If a default
        /// session exists and currentUser's id equals the login name, the manual PU search starts.
        /// With the form open, the data is only displayed there and nothing is marked done.
        /// </summary>
        public override void onGetUserInfo(SelraRix.UserGroupInfo.UserInfo userInfo)
        {
            if (this.m_globalParam.formShowUserInfo == null)
            {
                SelraRix.NetworkCmdSend.NetCommand cmd = new SelraRix.NetworkCmdSend.NetCommand();
                cmd.commandType = SelraRix.BVSDKAdapter.GARNEMEX_SUBMETHOD_UCFG_USER_GET;
                cmd.commandOper = SelraRix.NetworkCmdSend.NetCommand.CMD_OPER_QUERY;
                cmd.commandData = userInfo;
                // The command is rebuilt with the same type, operation and data as the query, so
                // sendDone receives a command that identifies the finished request.
                this.m_globalParam.netCmdSender.sendDone(cmd);
                if (m_globalParam.garnemexSession.DefaultSession != null && m_globalParam.currentUser != null && m_globalParam.currentUser.id == m_globalParam.config.LoginUsrName)
                {
                    SearchPuListByManual(m_globalParam.garnemexSession.DefaultSession);
                }
            }
            else
            {
                m_globalParam.formShowUserInfo.showUserInfo(userInfo);
            }
        }

        /// <summary>
        /// An empty user-info answer still starts the manual PU search, unless m_SearchPuListManual
        /// reports a search already running. This keeps a second answer from starting a parallel
        /// search.
        /// </summary>
        public override void onGetEmptyUserInfo()
        {
            if (m_globalParam.m_SearchPuListManual.bStarted)
            {
                return;
            }

            // Uses the default session directly, without a null check.
            SearchPuListByManual(m_globalParam.garnemexSession.DefaultSession);
        }
        public override void onSetVideoIn(bool result, SelraRix.GARNEMEX_PUCFG_VideoIn pUCFG_VideoIn)
        {
            this.m_globalParam.videoReview.onSetVideoColorCtl(result, pUCFG_VideoIn);
        }
        /// <summary>
        /// Copies the IP-channel connect and find lists out of native memory before handing the
        /// configuration on, so the video panel receives managed byte arrays. Index 0 of
        /// videoInClones holds the connect list and index 1 holds the find list.
        /// </summary>
        public override void onGetVideoIn(SelraRix.CuSession.Channel channel, SelraRix.GARNEMEX_PUCFG_VideoIn videoIn)
        {
            byte[] byteArrayIPChannelConnectList, byteArrayIPChannelFindList;
            byte[][] videoInClones = new byte[2][];
            cloneVideoIn(videoIn, out byteArrayIPChannelConnectList, out byteArrayIPChannelFindList);
            videoInClones[0] = byteArrayIPChannelConnectList;
            videoInClones[1] = byteArrayIPChannelFindList;

            this.m_globalParam.videoReview.onGetVideoColorCtl(channel, videoIn, videoInClones);
        }

        #region IP通道相关结构体拷贝
        /// <summary>
        /// Scans the connect-type options for IPCHANNELV2. For each match it sizes each array as
        /// one GARNEMEX_PUCFG_IPChannelInfo per entry and copies the entries from the native list
        /// pointers. Example: a 300-byte struct with 3 connected and 10 found channels gives arrays
        /// of 900 and 3000 bytes. When nothing matches, both outputs stay one-byte arrays; when
        /// several match, the last match wins.
        /// </summary>
        public void cloneVideoIn(SelraRix.GARNEMEX_PUCFG_VideoIn videoIn, out byte[] byteArrayIPChannelConnectList, out byte[] byteArrayIPChannelFindList)
        {
            // One-byte defaults keep both out parameters non-null when no option is IPCHANNELV2,
            // so callers can index them without a null check.
            byteArrayIPChannelConnectList = new byte[1];
            byteArrayIPChannelFindList = new byte[1];
            for (int i =0; i < videoIn.stChannelDevConnectCfg.szChannelConnectTypeOption.Length; i++)
            {
                if (videoIn.stChannelDevConnectCfg.szChannelConnectTypeOption[i] == SelraRix.BVSDKAdapter.GARNEMEX_PUCFG_CHANNEL_CONNECT_TYPE_IPCHANNELV2)
                {
                    // stParam is indexed with the same i as the option array, so each option's
                    // parameters sit at the same position as the option.
                    SelraRix.GARNEMEX_PUCFG_IPChannelConfig stIPChannelConfig = videoIn.stChannelDevConnectCfg.stParam[i].stIPChannelConfig;

                    // A count of zero yields an empty array, and the copy below is then skipped.
                    byteArrayIPChannelConnectList = new byte[System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_PUCFG_IPChannelInfo)) * stIPChannelConfig.iIPChannelConnectCount];
                    byteArrayIPChannelFindList = new byte[System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_PUCFG_IPChannelInfo)) * stIPChannelConfig.iIPChannelFindCount];
                    // The copy runs only for a positive count, so the native list pointer is not
                    // read when the list is empty.
                    if (stIPChannelConfig.iIPChannelConnectCount > 0)
                    {
                        //获取当前IP通道连接参数列表
                        System.Runtime.InteropServices.Marshal.Copy(stIPChannelConfig.pstIPChannelConnectList, byteArrayIPChannelConnectList, 0, System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_PUCFG_IPChannelInfo)) * stIPChannelConfig.iIPChannelConnectCount);
                    }
                    if (stIPChannelConfig.iIPChannelFindCount > 0)
                    {
                        //获取当前IP通道搜索列表
                        System.Runtime.InteropServices.Marshal.Copy(stIPChannelConfig.pstIPChannelFindList, byteArrayIPChannelFindList, 0, System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_PUCFG_IPChannelInfo)) * stIPChannelConfig.iIPChannelFindCount);
                    }

                }
            }
        }
        #endregion
        /// <summary>
        /// Always tells the login form. When bRelogin is set, nothing else happens, so an automatic
        /// relogin attempt keeps the current UI. Otherwise preset and cruise state is cleared, the
        /// main form is reinitialised and a full logout is issued through interfaceToCu.
        /// </summary>
        public override void onSessionLoginFailed(bool bRelogin)
        {
            this.m_globalParam.loginForm.loginFailed();
            if (bRelogin)
            {
                return;
            }
            this.m_globalParam.videoReview.clearPresetCruiseInLogout();
            this.m_globalParam.MonitorMainForm.reinit();
            this.m_globalParam.interfaceToCu.logout();
        }
        /// <summary>
        /// Marks the session offline in the video tree, refreshes it, and tells each panel, map,
        /// conference, NRU, record, download and playback component that the server connection is
        /// gone. The p2p talk, map panel, map reviewer and voice-call invitation are null-checked;
        /// the other components are dereferenced directly. The disconnect sound plays near the end.
        /// </summary>
        public override void onSessionDisconnect(SelraRix.CuSession.Session session)
        {
            this.m_globalParam.videoReview.setSessionStatus(session.Name, false);
            this.m_globalParam.videoReview.refreshSession(session);
            //留给下一个连接或登录用
            this.m_globalParam.personnalList.OnSessionDisconnect();
            if (m_globalParam.p2pTalk != null)
            {
                m_globalParam.p2pTalk.OnSessionDisconnect();
            }
            m_globalParam.monitors.onSessionDisconnect();
            this.m_globalParam.videoReview.clearPresetCruiseInLogout();
            this.m_globalParam.MonitorMainForm.onServerDisconnect();
            // The map PU tree is cleared unconditionally, unlike the null-checked map panel and
            // map reviewer just below.
            this.m_globalParam.mapReviewList.clearPuTree();

            if (m_globalParam != null && m_globalParam.mapPanel != null)
            {
                m_globalParam.mapPanel.onSessionDisconnect();
            }
            if (m_globalParam.mapReviewer != null)
            {
                m_globalParam.mapReviewer.onSessionDisconnect();
            }

            m_globalParam.conferenceLeft.onSessionDisconnect();
            m_globalParam.conference.onServerDisconnect();
            m_globalParam.nruList.onSessionDisconnect();
            m_globalParam.recordCheck.onServerDisconnect();
            this.m_globalParam.MonitorMainForm.SetDlg.pbSettingDialog.clearResource();
            m_globalParam.RecordPlayRemoteLeftPanel.onServerDisconnect();
            m_globalParam.remotePuGroup.onSessionDisconnect();
            // Drops the stored clock offset to the server. A new one is obtained by
            // getServerCurrentTime on the next login.
            m_globalParam.serverCurrentTime.clearDiffSecond();
            this.m_globalParam.MonitorMainForm.PlayServerDisconnectSound();
            m_globalParam.formDownloadManage.onSessionDisconnect();
            if (m_globalParam.formVoiceCallInvitation != null)
            {
                m_globalParam.formVoiceCallInvitation.onSessionDisconnect();
            }

            m_globalParam.recordPlayLeftPanel.onServerDisconnect();
        }
        /// <summary>
        /// Disposes the shared parameters only when mainForm is null or not visible; a visible main
        /// form keeps everything alive. After disposal m_globalParam is null for the rest of this
        /// object's life.
        /// </summary>
        public override void sessionLogoutOk()
        {
            if (this.m_globalParam.mainForm == null || !this.m_globalParam.mainForm.Visible)
            {
                this.m_globalParam.Dispose();
                this.m_globalParam = null;
            }
        }
        /// <summary>
        /// A null puList clears the session's PU nodes and stops. Otherwise the three device trees
        /// are refreshed, then each open dialog is checked against the new list. Dialogs with a
        /// play window get their node coloured active. Dialogs whose channel no longer exists are
        /// closed with a 'no browse permission' message. The map tree, record check and remote
        /// groups are refreshed last.
        /// </summary>
        public override void onGetPuListFinish(SelraRix.CuSession.Session session)
        {
            // Releases the sender for the next queued command before the UI work below starts.
            this.m_globalParam.netCmdSender.sendDone(null);
            if (null == session.puList)
            {
                this.m_globalParam.videoReview.clearPuNodesInSession(session.Name);
                return;
            }
            this.m_globalParam.videoReview.refreshSession(session);
            m_globalParam.recordPlayLeftPanel.refreshSession(session);
            m_globalParam.RecordPlayRemoteLeftPanel.refreshSession(session);
            for (int dialogDex = 0; dialogDex < this.m_globalParam.garnemexDialog.DialogList.Count; ++dialogDex)
            {
                SelraRix.CuDialog.Dialog cuDlg = (SelraRix.CuDialog.Dialog)this.m_globalParam.garnemexDialog.DialogList[dialogDex];
                if (null != cuDlg.playDialog)
                {
                    this.m_globalParam.videoReview.changeNodeColor(cuDlg.channel.parent.parent.Name, cuDlg.channel.parent.id, cuDlg.channel.channelNo, VideoReviewControl.ACTIVE_COLOR);
                }
                // A null from getChannel means the refreshed list no longer contains this channel
                // for the current user, so the dialog cannot stay open.
                if (null == m_globalParam.garnemexSession.getChannel(cuDlg.channel.parent.parent.Name, cuDlg.channel.parent.id, cuDlg.channel.channelNo))
                {
                    m_globalParam.garnemexDialog.closeDialog(cuDlg);
                    SelraRix.Event.EventRecord eventRecord = new SelraRix.Event.EventRecord(
                        SelraRix.MultiLanguage.ConvertString("SHOW_BOX_MSG", "DEV_NO_BROW_AUTH", "设备无浏览权限:") + m_globalParam.garnemexDialog.getDialogString(cuDlg));
                    eventRecord.mainType = SelraRix.Event.MainEventType.LocalOperation;
                    eventRecord.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
                    eventRecord.source = SelraRix.Event.EventSource.Local;
                    eventRecord.subType = (int)SelraRix.Event.OperationEvent.OpenPuDialog;
                    eventRecord.usrName = m_globalParam.config.LoginUsrName;
                    // The event record is written as a local-operation event under the default
                    // session and login user, so it shows up with the other dialog messages.
                    m_globalParam.cuToInterface.showMessageBox(eventRecord, SelraRix.CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
                }
            }
            m_globalParam.mapReviewList.showMapGpsPuTree();
            m_globalParam.recordCheck.onGetPuList(session.puList);
            // The remote PU groups are requested after the device list, so group membership can
            // refer to devices that already exist in the tree.
            m_globalParam.remotePuGroup.getGroupList();
        }

        /// <summary>
        /// Passes a PU or channel change list to the video tree, record check, record-play panel,
        /// map list and conference chat, in that order. The chat dialog only gets a notification
        /// without the list.
        /// </summary>
        public override void onPuChannelNotify(System.Collections.ArrayList notifyPuList)
        {
            m_globalParam.videoReview.onNotifyPuChannel(notifyPuList);
            m_globalParam.recordCheck.onNotifyPu(notifyPuList);
            m_globalParam.recordPlayLeftPanel.onNotifyPu(notifyPuList);
            m_globalParam.mapReviewList.onNotifyPuChannel(notifyPuList);
            m_globalParam.conferenceRight.GetConferenceParam().m_chatDialog.onNotifyPu();
        }
        public override void UpdatePersonalNode()
        {
            m_globalParam.videoReview.UpdatePersonalNode();
        }

        /// <summary>
        /// Redraws the PU node, then sets each channel's online, audio and video state in the tree.
        /// When the PU is offline, any default-type dialog open on one of its channels loses its
        /// preset and cruise state, because the device can no longer be controlled.
        /// </summary>
        public override void refreshPuStatus(SelraRix.CuSession.Pu pu)
        {
            this.m_globalParam.videoReview.refreshPuNode(m_globalParam.garnemexSession.DefaultSession, pu);
            for (int channelDex = 0; channelDex < pu.channel.DeviceCount; ++channelDex)
            {
                SelraRix.CuSession.Channel channel = (SelraRix.CuSession.Channel)pu.channel.deviceInfo[channelDex];
                this.m_globalParam.videoReview.setChannelStatus(pu.parent.Name, pu.id, channel.channelNo, pu.onlineStatus, channel.audio, channel.video);
                if (!pu.onlineStatus)
                {
                    SelraRix.CuDialog.Dialog cuDlg = this.m_globalParam.garnemexDialog.getDialog(channel, SelraRix.CuDialog.EDlgOpenType.DEFAULT);
                    if (null != cuDlg)
                    {
                        this.m_globalParam.videoReview.clearPresetCruise(cuDlg);
                    }
                }
            }
        }
        /// <summary>
        /// After device info arrives, each channel that has an open default dialog with a play
        /// window gets its title updated to 'PU name channel name'.
        /// </summary>
        public override void onGetPuDeviceInfo(SelraRix.CuSession.Pu pu)
        {
            this.m_globalParam.videoReview.refreshPuNode(m_globalParam.garnemexSession.DefaultSession, pu);
            foreach (SelraRix.CuSession.Channel channel in pu.channel.deviceInfo)
            {
                SelraRix.CuDialog.Dialog cuDlg = this.m_globalParam.garnemexDialog.getDialog(channel, SelraRix.CuDialog.EDlgOpenType.DEFAULT);
                if (cuDlg != null && cuDlg.playDialog != null)
                {
                    ((VideoDialog)cuDlg.playDialog).setOpeningText(cuDlg.channel.parent.Name + " " + cuDlg.channel.channelName);
                }
            }
        }

        /// <summary>
        /// Acts only when the video panel has bClickForDeviceInfo set, meaning the request came
        /// from its own node click. Otherwise the device info is ignored here.
        /// </summary>
        public override void ClickDeviceNodeGetPuDeviceInfo(SelraRix.CuSession.Pu pu)
        {
            if (this.m_globalParam.videoReview.bClickForDeviceInfo == 0)
            {
                return;
            }

            this.m_globalParam.videoReview.OnGetDeviceInfoForAlertOut(pu);
        }
        public override void onGetAlertOut(SelraRix.CuSession.Pu pu, int device, SelraRix.GARNEMEX_PUCFG_AlertOut alertOut)
        {
            this.m_globalParam.videoReview.UpdateAlertOutListView(pu, device, alertOut);
        }

        public override void onSetAlertOut(SelraRix.CuSession.Pu pu, int device, SelraRix.GARNEMEX_PUCFG_AlertOut alertOut)
        {
        }

        /// <summary>
        /// Starts playback in the dialog's video window with a 'PU name channel name' title. It
        /// opens the PU's GPS dialog when instant GPS is configured, resizes the window in the
        /// monitor layout and marks the channel node active. A dialog without a play window is
        /// ignored.
        /// </summary>
        public override void onOpenCuDialog(SelraRix.CuDialog.Dialog cuDlg)
        {
            VideoDialog videoDialog = (VideoDialog)cuDlg.playDialog;
            if (videoDialog == null)
            {
                return;
            }
            // The PU id is handed to the window before playBegin, so the window knows its device
            // when playback starts.
            videoDialog.getPuId(cuDlg.channel.parent.id);
            videoDialog.playBegin(cuDlg.channel.parent.Name + " " + cuDlg.channel.channelName);
            if (this.m_globalParam.config.ShowInstantGps)
            {
                m_globalParam.garnemexDialog.openGpsDialog(cuDlg.channel.parent);
            }

            m_globalParam.monitors.resizePlayingDialog(videoDialog);

            this.m_globalParam.videoReview.changeNodeColor(cuDlg.channel.parent.parent.Name, cuDlg.channel.parent.id, cuDlg.channel.channelNo, VideoReviewControl.ACTIVE_COLOR);
        }
        public override void CloseMapDialog(SelraRix.CuSession.Channel channel)
        {
            this.m_globalParam.mapPanel.CloseMapDialog(channel);
        }
        public override void CloseSpeakSetIcon(string sessionName, string puId)
        {
            if (m_globalParam != null && m_globalParam.videoReview != null)
            {
                m_globalParam.videoReview.closeSpeakSetIcon(sessionName, puId);
            }
        }
        /// <summary>
        /// Refreshes the propaganda status in up to two places: the play control of the DialogNode
        /// found for this channel in the default session, and the play window of the default
        /// CuDialog open on the same channel. The ready list of the propaganda window is updated
        /// only while that window is visible.
        /// </summary>
        public override void onUpdatePropagandaDialog(SelraRix.CuDialog.Dialog cuDlg)
        {
            SelraRix.CuDialog.Dialog cuDlg2 = this.m_globalParam.garnemexDialog.getDialog(cuDlg.channel, SelraRix.CuDialog.EDlgOpenType.DEFAULT);
            // The node lookup uses the default session's name together with the dialog's PU id and
            // channel number.
            SelraRix.DialogNode node = m_globalParam.dialogManager.FindDialogNodeByInfo(m_globalParam.garnemexSession.DefaultSession.Name, cuDlg.channel.parent.id, cuDlg.channel.channelNo);
            if (node != null)
            {
                System.Windows.Forms.Control playCtrl = node.GetDialogParam().PlayControl;
                if (playCtrl != null)
                {
                    VideoDialog dialog = playCtrl as VideoDialog;
                    dialog.RefreshPropagandaStatus();
                }
            }

            VideoDialog videoDialog = null;
            if (cuDlg2 != null)
            {
                videoDialog = (VideoDialog)cuDlg2.playDialog;
            }

            if (videoDialog != null)
            {
                videoDialog.RefreshPropagandaStatus();
            }

            if (m_globalParam.videoReview != null && m_globalParam.videoReview.PropagandaInstance != null &&
                m_globalParam.videoReview.PropagandaInstance.Visible)
            {
                m_globalParam.videoReview.PropagandaInstance.updateReadyList();
            }
        }
        public override void onOpenGpsDialog(SelraRix.CuDialog.Dialog gpsDlg)
        {
            // A successful GPS open is reported to the map list with result true and error code 0.
            this.m_globalParam.mapReviewList.onOpenGpsDialogHasResult(true, gpsDlg, gpsDlg.channel.parent, 0);
        }

        public override void onGetGpsData(SelraRix.CuSession.Channel gps, SelraRix.GARNEMEX_PUCFG_GPSData gpsData)
        {
            // GPS data for a channel is converted and shown through onGpsDialogData using the
            // channel's parent PU.
            onGpsDialogData(gps.parent, gpsData);
        }
        public override void onGpsDialogClosed(SelraRix.CuDialog.Dialog gpsDlg)
        {
            if (gpsDlg != null)
            {
                this.m_globalParam.mapReviewList.onGpsDialogClosed(gpsDlg.channel.parent);
            }
        }
        /// <summary>
        /// Logs a local-operation event that names the failed dialog, then reports the failure and
        /// its error code to the map list, so the list can reset its state for that PU.
        /// </summary>
        public override void onOpenGpsDialogFailed(SelraRix.CuDialog.Dialog gpsDlg, int errCode)
        {
            SelraRix.Event.EventRecord eventRecord = new SelraRix.Event.EventRecord(
                SelraRix.MultiLanguage.ConvertString("SHOW_BOX_MSG", "OPEN_GPS_FAIL", "打开设备Gps失败:") + m_globalParam.garnemexDialog.getDialogString(gpsDlg));
            eventRecord.mainType = SelraRix.Event.MainEventType.LocalOperation;
            eventRecord.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
            eventRecord.source = SelraRix.Event.EventSource.Local;
            eventRecord.subType = (int)SelraRix.Event.OperationEvent.OpenPuDialog;
            eventRecord.usrName = m_globalParam.config.LoginUsrName;
            this.m_globalParam.cuToInterface.showMessageBox(eventRecord, SelraRix.CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
            this.m_globalParam.mapReviewList.onOpenGpsDialogHasResult(false, gpsDlg, gpsDlg.channel.parent, errCode);
        }
        /// <summary>
        /// Closes the video window, and the PU's GPS dialog for this channel unless the window is a
        /// map dialog, then clears playDialog and resets the node colour and preset/cruise state.
        /// When there is no video window, GPS is left alone, which is the only difference from
        /// closeCuDialog.
        /// </summary>
        public override void closeBrowseDialog(SelraRix.CuDialog.Dialog cuDlg)
        {
            if (null != cuDlg.playDialog)
            {
                VideoDialog videoDialog = (VideoDialog)cuDlg.playDialog;
                if (!videoDialog.isMapDialog)
                {
                    m_globalParam.garnemexDialog.closeGpsDialog(cuDlg.channel.parent, cuDlg.channel.channelNo);
                }
                videoDialog.close();
                // Clearing playDialog marks the dialog as windowless, which other handlers test
                // before casting it to VideoDialog.
                cuDlg.playDialog = null;
            }
            this.m_globalParam.videoReview.changeNodeColor(cuDlg.channel.parent.parent.Name, cuDlg.channel.parent.id, cuDlg.channel.channelNo, VideoReviewControl.DEFAULT_COLOR);
            this.m_globalParam.videoReview.clearPresetCruise(cuDlg);
        }
        /// <summary>
        /// Same teardown as closeBrowseDialog, except that a dialog with no video window still has
        /// its GPS dialog closed for this channel.
        /// </summary>
        public override void closeCuDialog(SelraRix.CuDialog.Dialog cuDlg)
        {
            if (null != cuDlg.playDialog)
            {
                VideoDialog videoDialog = (VideoDialog)cuDlg.playDialog;
                if (!videoDialog.isMapDialog)
                {
                    m_globalParam.garnemexDialog.closeGpsDialog(cuDlg.channel.parent, cuDlg.channel.channelNo);
                }
                videoDialog.close();
                cuDlg.playDialog = null;
            }
            else
            {
                m_globalParam.garnemexDialog.closeGpsDialog(cuDlg.channel.parent, cuDlg.channel.channelNo);
            }

            this.m_globalParam.videoReview.changeNodeColor(cuDlg.channel.parent.parent.Name, cuDlg.channel.parent.id, cuDlg.channel.channelNo, VideoReviewControl.DEFAULT_COLOR);
            this.m_globalParam.videoReview.clearPresetCruise(cuDlg);
        }
        /// <summary>
        /// After any dialog close, the monitor windows are repainted, and so are the map windows
        /// when the map panel exists.
        /// </summary>
        public override void onCloseCuDialogOk()
        {
            this.m_globalParam.monitors.invalidateAllDialog();
            if (m_globalParam.mapPanel != null)
            {
                m_globalParam.mapPanel.invalidateAllDialog();
            }
        }

        /// <summary>
        /// Handles a DialogNode that finished opening. For dialogs that are not talk-only, the
        /// owner type decides the extra work: browse dialogs resize their window and, for UA ids,
        /// either notify the propaganda UA form or colour the UA node active; p2p dialogs notify
        /// p2pTalk. Any play control then starts playback titled 'name channelNo' and is marked
        /// Used.
        /// </summary>
        public override void OnOpenDialog(SelraRix.DialogNode node)
        {
            if (node == null)
            {
                return;
            }

            SelraRix.DialogParam dialog = node.GetDialogParam();
            if (dialog == null)
            {
                return;
            }
            if (!dialog.IsTalkOnly())
            {
                if ((LeftSettingPanel.ButtonFunctonsEnum)dialog.m_dialogOwner.Type == LeftSettingPanel.ButtonFunctonsEnum.CUBROWSE)
                {
                    node.ResizePlayingDilaog();

                    // Ids that start with sUAIdPreFix belong to UA nodes, which have their own
                    // colouring path separate from PU channels.
                    if (dialog.DeviceID.StartsWith(SelraRix.GlobalConst.sUAIdPreFix))
                    {
                        if (dialog.m_dialogOwner.Owner is FormPropagandaUA)
                        {
                            m_globalParam.videoReview.OnOpenPropagandaUADialog();
                        }
                        else
                        {
                            m_globalParam.videoReview.ChangeUaNodeColor(dialog.SessionName, dialog.Name, dialog.DeviceID, dialog.ChannelNo, VideoReviewControl.ACTIVE_COLOR);
                        }
                    }
                }
                else if ((LeftSettingPanel.ButtonFunctonsEnum)dialog.m_dialogOwner.Type == LeftSettingPanel.ButtonFunctonsEnum.CUPTP2P)
                {
                    if (m_globalParam.p2pTalk != null)
                    {
                        m_globalParam.p2pTalk.OnOpenDialog(dialog.Name, dialog.DeviceID, dialog.ApplyId);
                    }
                }
            }

            // Talk-only dialogs skip the owner handling above but still reach this point. Without
            // a play control there is nothing to start.
            VideoDialog playDlg = (VideoDialog)dialog.PlayControl;
            if (playDlg == null)
            {
                return;
            }

            playDlg.getPuId(dialog.DeviceID);
            playDlg.playBegin(dialog.Name + " " + dialog.ChannelNo.ToString());
            playDlg.Used = true;
        }

        //需在主线程中执行
        public override void OnOpenDialogFailed(SelraRix.DialogNode node, int errorCode)
        {
            if (node == null)
            {
                return;
            }

            SelraRix.DialogParam dialog = node.GetDialogParam();
            if (dialog == null)
            {
                return;
            }

            // Only dialogs with an owner are handled. Browse dialogs clear the name label of their
            // window. P2p dialogs report the failure to p2pTalk with their name and apply id.
            // Other owner types are ignored.
            if (dialog.m_dialogOwner != null)
            {
                if ((LeftSettingPanel.ButtonFunctonsEnum)dialog.m_dialogOwner.Type == LeftSettingPanel.ButtonFunctonsEnum.CUBROWSE)
                {
                    if (dialog.PlayControl != null)
                    {
                        ((VideoDialog)dialog.PlayControl).clearLabelDialogNameText();
                    }
                }
                else if ((LeftSettingPanel.ButtonFunctonsEnum)dialog.m_dialogOwner.Type == LeftSettingPanel.ButtonFunctonsEnum.CUPTP2P)
                {
                    if (m_globalParam.p2pTalk != null)
                    {
                        m_globalParam.p2pTalk.OnOpenDialogFailed(dialog.Name, dialog.ApplyId);
                    }
                }
            }
        }

        /// <summary>
        /// Ignored when no default session exists. Browse dialogs on UA ids reset the UA node to
        /// the default colour, p2p dialogs notify p2pTalk, and any play control is closed last.
        /// m_dialogOwner is dereferenced without a null check, unlike in OnOpenDialogFailed.
        /// </summary>
        public override void OnCloseDialog(SelraRix.DialogNode node)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            SelraRix.DialogParam dialogParam = node.GetDialogParam();
            if (dialogParam == null)
            {
                return;
            }
            if ((LeftSettingPanel.ButtonFunctonsEnum)dialogParam.m_dialogOwner.Type == LeftSettingPanel.ButtonFunctonsEnum.CUBROWSE)
            {
                if (dialogParam.DeviceID.StartsWith(SelraRix.GlobalConst.sUAIdPreFix))
                {
                    m_globalParam.videoReview.ChangeUaNodeColor(dialogParam.SessionName, dialogParam.Name,
                        dialogParam.DeviceID, dialogParam.ChannelNo, VideoReviewControl.DEFAULT_COLOR);
                }
            }
            else if ((LeftSettingPanel.ButtonFunctonsEnum)dialogParam.m_dialogOwner.Type == LeftSettingPanel.ButtonFunctonsEnum.CUPTP2P)
            {
                if (m_globalParam.p2pTalk != null)
                {
                    m_globalParam.p2pTalk.OnCloseDialog(dialogParam.Name, dialogParam.DeviceID, dialogParam.ApplyId);
                }
            }

            if (dialogParam.PlayControl != null)
            {
                ((VideoDialog)dialogParam.PlayControl).close();
            }
        }

        public override void restoreOpenTalkFailed(SelraRix.CuDialog.Dialog talkDialog)
        {
            if (m_globalParam != null && m_globalParam.videoReview != null)
            {
                m_globalParam.videoReview.restoreOpenTalkFailed(talkDialog);
            }
        }
        /// <summary>
        /// Shows the channel's current audio and video transfer flags in its window; dialogs
        /// without a window are skipped.
        /// </summary>
        public override void refreshPlayDialogStatus(SelraRix.CuDialog.Dialog cuDlg)
        {
            if (null != cuDlg.playDialog)
            {
                ((VideoDialog)cuDlg.playDialog).setAVStatus(cuDlg.channel.audioTrans, cuDlg.channel.videoTrans);
            }
        }

        /// <summary>
        /// DialogNode variant: the window takes the status from the node itself.
        /// </summary>
        public override void RefreshPlayDialogStatus(SelraRix.DialogNode node)
        {
            if (node == null)
            {
                return;
            }
            VideoDialog playDlg = (VideoDialog)node.GetDialogParam().PlayControl;
            if (playDlg != null)
            {
                playDlg.setAVStatus(node);
            }
        }

        /// <summary>
        /// Shows or removes the sound-only background on a dialog's window. bLoad true sets the
        /// centred image and false clears it. Nodes with any other media direction are left
        /// untouched.
        /// </summary>
        public override void MapSoundOnlyImage(SelraRix.DialogNode node, bool bLoad)
        {
            if (node == null)
            {
                return;
            }
            //MEDIA_DIRECTION_RECV:GARNEMEX_CHANNEL_MEDIA_DIRECTION_RECV(8)
            if (node.GetDialogParam().MediaDirection == 8)
            {
                VideoDialog playDlg = (VideoDialog)node.GetDialogParam().PlayControl;
                if (playDlg != null)
                {
                    if (bLoad)
                    {
                        playDlg.BackgroundImage = EvneTra.Properties.Resources.SoundOnlyBack;
                        playDlg.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
                    }
                    else
                    {
                        playDlg.BackgroundImage = null;
                    }
                }
            }
        }

        /// <summary>
        /// Marks the CuDialog bound to this window as recording, so a later cuDialogReconnect
        /// restarts it with the recording settings. It then tells the window that storage opened.
        /// The cast throws for a control that is not a VideoDialog.
        /// </summary>
        public override void storageRecordOk(System.Windows.Forms.Control playCtrl)
        {
            VideoDialog dialog = (VideoDialog)playCtrl;
            if (dialog != null)
            {
                SelraRix.CuDialog.Dialog cuDlg = m_globalParam.garnemexDialog.getDialog(dialog);
                if (cuDlg != null)
                {
                    cuDlg.recording = true;
                }
                dialog.storageOpenOk();
            }
        }

        /// <summary>
        /// DialogNode variant: only nodes whose transfer has begun, as reported by GetBeginTrans,
        /// update their window.
        /// </summary>
        public override void storageRecordOk(SelraRix.DialogNode node)
        {
            if (node == null)
            {
                return;
            }

            if (!node.GetBeginTrans())
            {
                return;
            }

            VideoDialog dialog = (VideoDialog)node.GetDialogParam().PlayControl;
            if (dialog == null)
            {
                return;
            }
            dialog.storageOpenOk();
        }

        /// <summary>
        /// Appends one index line per finished recording to File.nfo in the recording's own folder,
        /// then tells the window that storage closed. Any exception while writing is swallowed, so
        /// the window is still notified even when the index cannot be written.
        /// </summary>
        public override void storageRecordClosed(System.Windows.Forms.Control playCtrl, SelraRix.CuSession.Channel channel, string fileName, System.DateTime beginTimestamp, System.DateTime endTimestamp)
        {
            try
            {
                bool title = true;
                // Example: 'D:\rec\ch1.mp4' gives 'D:\rec\File.nfo'. A name without a backslash
                // makes LastIndexOf return -1, Substring throws, and the catch below skips the
                // index line.
                String fileNfo = fileName.Substring(0, fileName.LastIndexOf("\\")) + "\\File.nfo";
                // The writer below appends and creates the file when it does not exist, so a new
                // file must start with the version header line.
                if (!System.IO.File.Exists(fileNfo))
                {
                    title = false;
                }
                using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fileNfo, true, System.Text.Encoding.UTF8))
                {
                    if (title == false)
                    {
                        writer.WriteLine("Version=1.0");
                        title = true;
                    }
                    // Keeps only the part after the last backslash and strips embedded NUL
                    // characters from it.
                    String sFileName = fileName.Substring(fileName.LastIndexOf("\\") + 1).Replace("\0", "");
                    // The fields are joined by gsLogContentSplitter: session name, session alias,
                    // PU id, PU name, channel number, channel name, a fixed operation label, file
                    // name, then start and end as a short date followed by the time of day.
                    writer.WriteLine(channel.parent.parent.Name + SelraRix.GlobalConst.gsLogContentSplitter +
                        channel.parent.parent.m_alias + SelraRix.GlobalConst.gsLogContentSplitter +
                        channel.parent.id + SelraRix.GlobalConst.gsLogContentSplitter +
                        channel.parent.Name + SelraRix.GlobalConst.gsLogContentSplitter +
                        channel.channelNo.ToString() + SelraRix.GlobalConst.gsLogContentSplitter +
                        channel.channelName + SelraRix.GlobalConst.gsLogContentSplitter +
                        "用户操作" + SelraRix.GlobalConst.gsLogContentSplitter + sFileName + SelraRix.GlobalConst.gsLogContentSplitter +
                        beginTimestamp.ToShortDateString() + " " + beginTimestamp.TimeOfDay.ToString() + SelraRix.GlobalConst.gsLogContentSplitter +
                        endTimestamp.ToShortDateString() + " " + endTimestamp.TimeOfDay.ToString());
                    writer.Flush();
                    writer.Close();
                }
            }
            catch
            {
            }
            VideoDialog dialog = (VideoDialog)playCtrl;
            if (dialog != null)
            {
                dialog.storageClosed();
            }
        }

        /// <summary>
        /// DialogNode variant. It writes the same index format from the dialog parameters and the
        /// default session's alias, then notifies the node's play control.
        /// </summary>
        public override void storageRecordClosed(SelraRix.DialogNode node, string szFileName,
            System.DateTime beginTime, System.DateTime endTime)
        {
            try
            {
                bool title = true;
                String fileNfo = szFileName.Substring(0, szFileName.LastIndexOf("\\")) + "\\File.nfo";
                if (!System.IO.File.Exists(fileNfo))
                {
                    title = false;
                }
                using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fileNfo, true, System.Text.Encoding.UTF8))
                {
                    if (title == false)
                    {
                        writer.WriteLine("Version=1.0");
                        title = true;
                    }
                    String sFileName = szFileName.Substring(szFileName.LastIndexOf("\\") + 1).Replace("\0", "");
                    SelraRix.DialogParam dialogParam = node.GetDialogParam();
                    writer.WriteLine(dialogParam.Name + SelraRix.GlobalConst.gsLogContentSplitter +
                        m_globalParam.garnemexSession.DefaultSession.Alias + SelraRix.GlobalConst.gsLogContentSplitter +
                        dialogParam.DeviceID + SelraRix.GlobalConst.gsLogContentSplitter +
                        dialogParam.Name + SelraRix.GlobalConst.gsLogContentSplitter +
                        dialogParam.ChannelNo.ToString() + SelraRix.GlobalConst.gsLogContentSplitter +
                        dialogParam.ChannelNo.ToString() + SelraRix.GlobalConst.gsLogContentSplitter +
                        "用户操作" + SelraRix.GlobalConst.gsLogContentSplitter + sFileName + SelraRix.GlobalConst.gsLogContentSplitter +
                        beginTime.ToShortDateString() + " " + beginTime.TimeOfDay.ToString() + SelraRix.GlobalConst.gsLogContentSplitter +
                        endTime.ToShortDateString() + " " + endTime.TimeOfDay.ToString());
                    writer.Flush();
                    writer.Close();
                }
            }
            catch
            {
            }
            VideoDialog dialog = (VideoDialog)node.GetDialogParam().PlayControl;
            if (dialog != null)
            {
                dialog.storageClosed();
            }
        }

        /// <summary>
        /// Re-opens a dialog after its connection dropped. Recording settings are passed on only
        /// when the dialog was recording; otherwise they are 0, an empty path and 0. A dialog with
        /// a window is recreated on that same window. A windowless propaganda channel reopens
        /// propaganda, and a windowless talk dialog reopens talk. Other windowless dialogs are left
        /// closed.
        /// </summary>
        public override void cuDialogReconnect(SelraRix.CuDialog.Dialog cuDlg)
        {
            // Any missing link in the chain (global state, session manager, default session,
            // dialog) abandons the reconnect silently.
            if ((null == this.m_globalParam || null == this.m_globalParam.garnemexSession) ||
                (null == this.m_globalParam.garnemexSession.DefaultSession || null == cuDlg))
            {
                return;
            }
            int duration = 0;
            String fileDir = "";
            int formatType = 0;
            if (cuDlg.recording)
            {
                duration = m_globalParam.config.MaxSingleRecordFileTime;
                fileDir = m_globalParam.config.LocalRecordPath;
                // FileStorageFormat is converted with Convert.ToInt32, so a value that is not
                // numeric throws here.
                formatType = Convert.ToInt32(m_globalParam.config.FileStorageFormat);
            }

            if (null != cuDlg.playDialog)
            {
                cuDlg.channel.beginTrans = true;
                // If the monitor selection points at this window, it is cleared before the dialog
                // behind the window is recreated.
                if (this.m_globalParam.monitors.SelectedDlg == cuDlg.playDialog)
                {
                    this.m_globalParam.monitors.SelectedDlg = null;
                }

                // Only the speak dialog, when the talk PU is not in use by someone else, is
                // recreated with the flag true and gets its speak node refreshed. All other
                // dialogs take the false path below, and both calls pass 1 as the last argument.
                if (cuDlg == this.m_globalParam.garnemexDialog.SpeakDialog && !this.m_globalParam.garnemexDialog.TalkPuInuseByOther)
                {
                    this.m_globalParam.garnemexDialog.createNewDialog(cuDlg.channel, cuDlg.playDialog, cuDlg.playbackVolume, duration, formatType, fileDir, true, 1);
                    this.m_globalParam.videoReview.refreshSpeakNode(cuDlg.channel.parent.parent.Name, cuDlg.channel.parent.id);
                    return;
                }
                this.m_globalParam.garnemexDialog.createNewDialog(cuDlg.channel, cuDlg.playDialog, cuDlg.playbackVolume, duration, formatType, fileDir, false, 1);
                return;
            }

            if (cuDlg.channel.propaganda)
            {
                // The dialog is switched to the PU's propaganda channel before reopening, so later
                // lookups through cuDlg see that channel.
                cuDlg.channel = cuDlg.channel.parent.propagandaChannel;
                this.m_globalParam.garnemexDialog.openNewPropaganda(cuDlg.channel.parent);
                return;
            }

            // Talk reopening and the speak-node refresh are null-checked separately, so a missing
            // video panel does not prevent the talk from reopening.
            if (cuDlg.openType == SelraRix.CuDialog.EDlgOpenType.TALK)
            {
                if (this.m_globalParam.garnemexDialog != null && cuDlg.channel != null)
                {
                    this.m_globalParam.garnemexDialog.openTalk(cuDlg.channel.parent, 1);
                }
                if (this.m_globalParam.videoReview != null && cuDlg.channel != null && cuDlg.channel.parent != null && cuDlg.channel.parent.parent != null)
                {
                    this.m_globalParam.videoReview.refreshSpeakNode(cuDlg.channel.parent.parent.Name, cuDlg.channel.parent.id);
                }
            }
        }

        /// <summary>
        /// Only browse-owned nodes are retried; nodes with any other owner type, or with missing
        /// parameters or owner, are ignored.
        /// </summary>
        public override void RetryOpenDlg(SelraRix.DialogNode node)
        {
            if (node == null || node.GetDialogParam() == null || node.GetDialogParam().m_dialogOwner == null)
            {
                return;
            }

            LeftSettingPanel.ButtonFunctonsEnum type = (LeftSettingPanel.ButtonFunctonsEnum)node.GetDialogParam().m_dialogOwner.Type;
            if (type == LeftSettingPanel.ButtonFunctonsEnum.CUBROWSE)
            {
                if (m_globalParam != null && m_globalParam.videoReview != null)
                {
                    m_globalParam.videoReview.RetryOpenDlg(node);
                }
            }
        }

        /// <summary>
        /// Timer-driven counterpart of RetryOpenDlg with the same browse-only filter and the same
        /// null checks.
        /// </summary>
        public override void OpenDlgByRetryTimer(SelraRix.DialogNode node)
        {
            if (node == null || node.GetDialogParam() == null || node.GetDialogParam().m_dialogOwner == null)
            {
                return;
            }

            LeftSettingPanel.ButtonFunctonsEnum type = (LeftSettingPanel.ButtonFunctonsEnum)node.GetDialogParam().m_dialogOwner.Type;
            if (type == LeftSettingPanel.ButtonFunctonsEnum.CUBROWSE)
            {
                if (m_globalParam != null && m_globalParam.videoReview != null)
                {
                    m_globalParam.videoReview.OpenDlgByRetryTimer(node);
                }
            }
        }

        public override void onGetPTZInfo(SelraRix.PuPtz ptz)
        {
            this.m_globalParam.videoReview.setPTZPresetCruiseList(ptz);
        }
        public override void updateDialogNoVideo(SelraRix.CuDialog.Dialog cuDlg)
        {
        }

        /// <summary>
        /// A change to the current user's settings reloads the PU list. getPuListCmd drops the
        /// request when one is already pending, so bursts of changes send one request.
        /// </summary>
        public override void onCurrentUserModified()
        {
            getPuListCmd(this.m_globalParam.garnemexSession.DefaultSession);
        }

        /// <summary>
        /// A change to the current group's settings reloads the PU list the same way as a user
        /// change.
        /// </summary>
        public override void onCurrentGroupModified()
        {
            getPuListCmd(this.m_globalParam.garnemexSession.DefaultSession);
        }

        /// <summary>
        /// Removes the PU from the video tree. When the GPS map panel is the current left panel,
        /// the map PU tree is rebuilt as well.
        /// </summary>
        public override void onDeletePu(SelraRix.CuSession.Pu pu)
        {
            m_globalParam.videoReview.onDeletePu(pu);
            if (this.m_globalParam.MonitorMainForm.CurrentLeftPanel == FormMonitorMain.GPSMAP_BUTTON_IDX)
            {
                m_globalParam.mapReviewList.showMapGpsPuTree();
            }
        }

        //组织机构被删除
        public override void onGroupDel(String groupId)
        {
            // Unknown group ids are ignored. A known group is removed from the personnel list and,
            // when it exists, from p2p talk.
            SelraRix.UserGroupInfo.GroupInfo group = m_globalParam.userGroupInfo.getGroup(groupId);
            if (group != null)
            {
                m_globalParam.personnalList.OnDeleteGroup(group);
                if (m_globalParam.p2pTalk != null)
                {
                    m_globalParam.p2pTalk.OnDeleteGroup(group);
                }
            }
        }

        //用户被删除
        public override void onUserDel(String userId)
        {
            // Unknown user ids are ignored. A known user is removed from the personnel list and,
            // when it exists, from p2p talk.
            SelraRix.UserGroupInfo.UserInfo user = m_globalParam.userGroupInfo.getUser(userId);
            if (user != null)
            {
                m_globalParam.personnalList.OnDeleteUser(user);

                if (m_globalParam.p2pTalk != null)
                {
                    m_globalParam.p2pTalk.OnDeleteUser(user);
                }
            }
        }

        // 地图回调
        public override void onBVMapRButtonClick(IntPtr mapHandle, SelraRix.BVMapAdapter.BVMAP_Point pointPos)
        {
            // Map clicks are forwarded only while the GPS map panel is the current left panel. The
            // point, drag and line handlers below use the same gate, so clicks on a map shown
            // elsewhere do not reach the map list.
            if (FormMonitorMain.GPSMAP_BUTTON_IDX == m_globalParam.MonitorMainForm.CurrentLeftPanel)
            {
                m_globalParam.mapReviewList.onBVMapRClick(mapHandle, pointPos);
            }
        }
        public override void onBVMapOnPointRButtonClick(IntPtr pointHandle, SelraRix.BVMapAdapter.BVMAP_Point pointPos)
        {
            if (FormMonitorMain.GPSMAP_BUTTON_IDX == m_globalParam.MonitorMainForm.CurrentLeftPanel)
            {
                m_globalParam.mapReviewList.onMapPointRClick(pointHandle, pointPos);
            }
        }
        public override void onBVMapPointDrag(IntPtr pointHandle, SelraRix.BVMapAdapter.BVMAP_Point position)
        {
            if (FormMonitorMain.GPSMAP_BUTTON_IDX == m_globalParam.MonitorMainForm.CurrentLeftPanel)
            {
                m_globalParam.mapReviewList.onMapPointDrag(pointHandle, position);
            }

        }
        public override void onBVMapOnLineRButtonClick(IntPtr lineHandle, SelraRix.BVMapAdapter.BVMAP_Point postion)
        {
            if (FormMonitorMain.GPSMAP_BUTTON_IDX == m_globalParam.MonitorMainForm.CurrentLeftPanel)
            {
                m_globalParam.mapReviewList.onMapLineRClick(lineHandle, postion);
            }
        }
        public override void onBVMapOnLineLButtonClick(IntPtr lineHandle, SelraRix.BVMapAdapter.BVMAP_Point position)
        {
            if (FormMonitorMain.GPSMAP_BUTTON_IDX == m_globalParam.MonitorMainForm.CurrentLeftPanel)
            {
                m_globalParam.mapReviewList.onMapLineLClick(lineHandle, position);
            }
        }
        /// <summary>
        /// Ignored until mapReviewer exists. A configured startup position is applied first. A
        /// handle registered in MapConferenceHandle belongs to a conference share map and gets its
        /// stored share point, unless that point is 0,0. Any other handle is treated as the main
        /// map, which is announced to the main form and then filled with the custom points, lines
        /// and point-lines from local data.
        /// </summary>
        public override void onBVMapInitFinish(IntPtr mapHandle)
        {
            if (m_globalParam.mapReviewer == null)
            {
                return;
            }

            //设置地图启动的默认位置
            if (m_globalParam.config.StartupLatitude != SelraRix.Configuration.INVALID_POSITION &&
                m_globalParam.config.StartupLongitude != SelraRix.Configuration.INVALID_POSITION)
            {
                // Both coordinates must differ from INVALID_POSITION. The update targets
                // bvMapHandle and recordPlay's map handle, not the handle being initialised.
                SelraRix.BVMapAdapter.BVMAP_Point pos = new SelraRix.BVMapAdapter.BVMAP_Point();
                pos.dLat = m_globalParam.config.StartupLatitude;
                pos.dLng = m_globalParam.config.StartupLongitude;
                SelraRix.BVMapAdapter.BVMapUpdate_Adapter(m_globalParam.bvMapHandle, m_globalParam.recordPlay.m_mapHandle, ref pos);
            }

            if (m_globalParam.mapReviewer.MapConferenceHandle.ContainsKey(mapHandle))
            {
                SelraRix.BVMapAdapter.BVMAP_Point temppoint = (SelraRix.BVMapAdapter.BVMAP_Point)m_globalParam.mapReviewer.MapConferenceHandle[mapHandle];
                // A point of exactly 0,0 is treated as no shared position, and nothing is drawn.
                if (temppoint.dLat == 0 && temppoint.dLng == 0)
                {
                    return;
                }
                SelraRix.BVMapAdapter.BVMAP_PointParam shareInfo = new SelraRix.BVMapAdapter.BVMAP_PointParam();
                // iSize must hold the marshalled size of the struct; onGpsDialogData sets it the
                // same way.
                shareInfo.iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.BVMapAdapter.BVMAP_PointParam));
                shareInfo.stPoint = temppoint;
                m_globalParam.mapReviewer.showSharePointV2(shareInfo, mapHandle);
            }
            else
            {
                // The main form is told about the map before the custom marks are added, so the
                // marks go onto a map it already knows.
                m_globalParam.MonitorMainForm.onMapInitFinish(mapHandle);
                //初始化自定义地图信息
                foreach (SelraRix.CustomMapMarkPoint customPoint in m_globalParam.localData.mapCustomMarkPoint.PointList)
                {
                    m_globalParam.mapReviewer.AddCustomMapPoint(mapHandle, customPoint.Id, customPoint.Name, customPoint.Pos, customPoint.Icon, "");
                }
                foreach (SelraRix.CustomMapMarkLine customLine in m_globalParam.localData.mapCustomMarkLine.LineList)
                {
                    // lineHandle starts at zero and CreateLine fills it through ref. The handle is
                    // not kept after the loop iteration.
                    IntPtr lineHandle = IntPtr.Zero;
                    m_globalParam.mapReviewer.CreateLine(mapHandle, ref lineHandle, customLine.Id, customLine.Name, customLine.Desc, customLine.Option, customLine.PointList);
                }
                foreach (SelraRix.CustomMapMarkPointLine customLine in m_globalParam.localData.mapCustomMarkPointLine.LineList)
                {
                    IntPtr lineHandle = IntPtr.Zero;
                    m_globalParam.mapReviewer.CreateLine(mapHandle, ref lineHandle, customLine.Id, customLine.Name, customLine.Desc, customLine.Option, customLine.PointList);
                }
            }
        }

        /// <summary>
        /// Point left-clicks go to both the map list and record play, without the panel gate the
        /// right-click handlers use.
        /// </summary>
        public override void onBVMapPointLClick(IntPtr pointHandle, SelraRix.BVMapAdapter.BVMAP_Point position)
        {
            m_globalParam.mapReviewList.onMapPointLClick(pointHandle, position);
            m_globalParam.recordPlay.onMapPointLClick(pointHandle);
        }

        /// <summary>
        /// In the conference panel, left clicks go to the GPS map of the conference chat's send
        /// dialog when tab 0 is selected, or to that of the p2p send dialog when the p2p tab is
        /// selected. In other panels they are ignored.
        /// </summary>
        public override void onLButtonClick(IntPtr pointHandle, SelraRix.BVMapAdapter.BVMAP_Point position)
        {
            if (FormMonitorMain.CONF_BUTTON_IDX == m_globalParam.MonitorMainForm.CurrentLeftPanel)
            {
                if (0 == m_globalParam.conferenceLeft.GetTabCtrlSelectedTab)//会议
                {
                    m_globalParam.conferenceRight.GetConferenceParam().m_chatDialog.GetDialogSend().
                        FormGpsMap.onLButtonClick(pointHandle, position);
                }
                else if (m_globalParam.conferenceLeft.GetTabCtrlSelectedTab == ConferenceLeft.TabCtrlSelectedTab.TabPageP2PTalk)//p2p
                {
                    m_globalParam.p2pTalkMain.GetP2PTalkSendDialog().FormGpsMap.onLButtonClick(pointHandle, position);
                }
            }
        }

        /// <summary>
        /// Converts device GPS integers to map units. Latitude and longitude are divided by 1e7,
        /// angle by 1000 and height by 100; speed is passed as is. Example: iLatitude 312345678
        /// gives 31.2345678, iAngle 90000 gives 90.0 and iHeight 1250 gives 12.5. Only when both
        /// coordinates pass ValidLatLngValue is the PU position updated and the point sent on;
        /// otherwise the sample is dropped.
        /// </summary>
        public override void onGpsDialogData(SelraRix.CuSession.Pu pu, SelraRix.GARNEMEX_PUCFG_GPSData data)
        {
            SelraRix.BVMapAdapter.BVMAP_PointParam pointInfo = new SelraRix.BVMapAdapter.BVMAP_PointParam();
            pointInfo.iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.BVMapAdapter.BVMAP_PointParam));
            // Summary display follows the IsShowGeneralInfo setting, stored as 1 or 0 in a short.
            pointInfo.iShowSummaryInfo = (short)(m_globalParam.config.IsShowGeneralInfo ? 1 : 0);
            pointInfo.stPoint.dLat = data.iLatitude / 1e7;
            pointInfo.stPoint.dLng = data.iLongitude / 1e7;
            pointInfo.dDirection = data.iAngle / 1000.0;
            pointInfo.dHeight = data.iHeight / 100.0;
            pointInfo.dSpeed = data.iSpeed;
            pointInfo.sGpsTime = data.stTime.ToTimeString();

            if (SelraRix.BVMapAdapter.ValidLatLngValue(pointInfo.stPoint.dLat) &&
                SelraRix.BVMapAdapter.ValidLatLngValue(pointInfo.stPoint.dLng))
            {
                // The PU keeps the last valid position, so later lookups of pu.position see the
                // newest accepted fix.
                pu.position.dLat = pointInfo.stPoint.dLat;
                pu.position.dLng = pointInfo.stPoint.dLng;
                m_globalParam.mapReviewList.onGpsDialogData(pu, pointInfo, data);
            }
        }


        /// <summary>
        /// Translates the base list into conference objects, hands them to the left panel with the
        /// target index cast to EnumGetConfList, and reloads the managed list only while the
        /// conference panel is showing.
        /// </summary>
        public override void onGetConferenceList(System.Collections.ArrayList confBaseList, int iTargetIndex)
        {
            System.Collections.ArrayList confList = m_globalParam.conference.onGetConfListDoTranslate(confBaseList);
            m_globalParam.conferenceLeft.onGetConfList(confList, (FormSwitchConf.EnumGetConfList)iTargetIndex);

            if (FormMonitorMain.CONF_BUTTON_IDX == m_globalParam.MonitorMainForm.CurrentLeftPanel)
            {
                m_globalParam.conferenceLeft.GetManagedConfiList();
            }
        }

        public override void onGetDelConferenceList(System.Collections.ArrayList confBaseList)
        {
            if (m_globalParam.formMessageManager != null)
            {
                m_globalParam.formMessageManager.onGetDelConfList(confBaseList);
            }
        }

        /// <summary>
        /// Call-mode conferences, detected by the CALL bit in iMode, go to the general-call path.
        /// All others go to both the conference panel and the dispatch window; onConfCreate is
        /// called once for each of the two receivers.
        /// </summary>
        public override void onConferenceCreate(SelraRix.GARNEMEX_Conf_BaseInfo conf, SelraRix.GARNEMEX_Conf_Participator_Info creater)
        {
            if ((conf.iMode & (int)SelraRix.GARNEMEX_Conf_Base_Mode.GARNEMEX_CONF_MODE_CALL/*2*/) > 0)
            {
                m_globalParam.conferenceLeft.onCreateConfForGeneralCall(m_globalParam.conference.onConfCreate(conf, creater));
            }
            else
            {
                m_globalParam.conferenceLeft.onCreateConf(m_globalParam.conference.onConfCreate(conf, creater));
                m_globalParam.dispitchWindow.onCreateConf(m_globalParam.conference.onConfCreate(conf, creater));
            }

        }

        /// <summary>
        /// Returns quietly after logout has cleared m_globalParam. Otherwise the online list
        /// reaches the personnel, conference and video views, and the dispatch window and p2p talk
        /// when they exist.
        /// </summary>
        public override void onGetOnlineUserList(System.Collections.ArrayList userList)
        {
            if (m_globalParam == null)
            {
                return;
            }
            m_globalParam.personnalList.OnGetOnlineUserList(userList);
            m_globalParam.conferenceRight.onGetOnlineUserList(userList);
            m_globalParam.videoReview.onGetOnlineUserList(userList);
            m_globalParam.conferenceLeft.onGetOnlineUserList(userList);
            if (m_globalParam.dispitchWindow != null)
            {
                m_globalParam.dispitchWindow.onGetOnlineUserList(userList);
            }
            if (m_globalParam.p2pTalk != null)
            {
                m_globalParam.p2pTalk.OnGetOnlineUserList(userList);
            }
        }

        /// <summary>
        /// Answers a conference invite that cuCommandConfAddParticipator deferred. The command and
        /// conference come back from the unmanaged QueryUserData block that sendGetUserCmpResultCmd
        /// stored, and the comparison level decides. A negative level accepts when a general-call
        /// window is visible (closing it) or a be-called form exists (leaving its conference). A
        /// non-negative level refuses with PERMISSION_NOT_ENOUGH in those same cases. An accepted
        /// invite then switches to the conference view.
        /// </summary>
        public override void onGetUserCmpResult(SelraRix.GARNEMEX_UCFG_User_CmpResult cmpResult, IntPtr userData)
        {
            SelraRix.QueryCommon.QueryUserData queryUserData;
            queryUserData = (SelraRix.QueryCommon.QueryUserData)System.Runtime.InteropServices.Marshal.PtrToStructure(userData,
                typeof(SelraRix.QueryCommon.QueryUserData));
            // The QueryUserData block is freed right after its fields are copied out. This
            // callback owns it, and the failure path in onGetUserCmpResultFailed frees it the same
            // way.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(userData);
            SelraRix.GARNEMEX_Command command = (SelraRix.GARNEMEX_Command)queryUserData.userData;
            SelraRix.GARNEMEX_Conf_BaseInfo conf = (SelraRix.GARNEMEX_Conf_BaseInfo)queryUserData.userData2;
            IntPtr commandPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Command)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(command, commandPointer, false);
            SelraRix.GARNEMEX_Event_SessionCmd resultToCu = new SelraRix.GARNEMEX_Event_SessionCmd();
            resultToCu.iPercent = 100;
            // The reply content is one default participator record, marshalled into its own
            // unmanaged block.
            SelraRix.GARNEMEX_Conf_Participator_Info myselfInfo = new SelraRix.GARNEMEX_Conf_Participator_Info();
            resultToCu.stContent.iDataCount = 1;
            resultToCu.stContent.pData = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Conf_Participator_Info)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(myselfInfo, resultToCu.stContent.pData, true);
            bool bAccepted = false;
            // When neither a visible general-call window nor a be-called form exists, iResult
            // keeps the struct's default value whichever branch runs.
            if (cmpResult.iLevel < 0)
            {
                if (m_globalParam.generalCallWindow != null && m_globalParam.generalCallWindow.Visible)
                {
                    m_globalParam.generalCallWindow.Close();
                    resultToCu.iResult = SelraRix.BVSDKAdapter.GARNEMEX_RESULT_SUCCEEDED;
                    bAccepted = true;
                }

                if (m_globalParam.conferenceLeft.GetFormBeGeneralCall() != null)
                {
                    Conference.Conf curConf = m_globalParam.conferenceLeft.GetFormBeGeneralCall().CurrentConf;
                    if (curConf != null)
                    {
                        this.m_globalParam.conference.deleteConference(curConf.id, Conference.EExitStyle.EXIT);
                    }
                    // OnDeleteConf is called even when CurrentConf is null; only the
                    // deleteConference call depends on it.
                    m_globalParam.conferenceLeft.GetFormBeGeneralCall().OnDeleteConf(curConf);
                    resultToCu.iResult = SelraRix.BVSDKAdapter.GARNEMEX_RESULT_SUCCEEDED;
                    bAccepted = true;
                }
            }
            else
            {
                if (m_globalParam.generalCallWindow != null && m_globalParam.generalCallWindow.Visible)
                {
                    resultToCu.iResult = SelraRix.BVSDKAdapter.GARNEMEX_SUBRESULT_PERMISSION_NOT_ENOUGH;
                }

                if (m_globalParam.conferenceLeft.GetFormBeGeneralCall() != null)
                {
                    resultToCu.iResult = SelraRix.BVSDKAdapter.GARNEMEX_SUBRESULT_PERMISSION_NOT_ENOUGH;
                }
            }
            IntPtr resultPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Event_SessionCmd)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(resultToCu, resultPointer, true);
            // Posts the answer for the original command to the SDK, using the default session.
            SelraRix.BVSDKAdapter.ManagedLayer_CuAfterCuCommand(this.m_globalParam.garnemexSdkHandle,
                this.m_globalParam.garnemexSession.DefaultSession.session, commandPointer, resultPointer);
            //after deal with request conf join,request conf info
            SelraRix.BVSDKAdapter.ManagedLayer_CuGetConfInfo(this.m_globalParam.garnemexSdkHandle,
                this.m_globalParam.garnemexSession.DefaultSession.session,
                System.Text.Encoding.UTF8.GetBytes(conf.szID),
                1);
            // All three unmanaged buffers are freed only after both SDK calls have returned.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(resultToCu.stContent.pData);

            System.Runtime.InteropServices.Marshal.FreeHGlobal(resultPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(commandPointer);
            // Only an accepted invite switches to the conference view. For a call-mode conference
            // with no be-called form open, the listening conferences are left and the be-called
            // form is shown for conf.szID.
            if (bAccepted)
            {
                this.m_globalParam.conferenceLeft.MoveToConference();

                if ((conf.iMode & (int)SelraRix.GARNEMEX_Conf_Base_Mode.GARNEMEX_CONF_MODE_CALL/*2*/) > 0
                    && this.m_globalParam.conferenceLeft.GetFormBeGeneralCall() == null)
                {

                    System.Collections.ArrayList tabPagesNotListen = this.m_globalParam.conferenceLeft.LeaveListenConf();
                    this.m_globalParam.conferenceLeft.ShowFormBeGeneralCall(tabPagesNotListen, conf.szID, false);
                }
            }
        }
        /// <summary>
        /// Failure counterpart reached from queryResultFailed. It unpacks and frees the same
        /// QueryUserData block, closes any visible general-call window and leaves the be-called
        /// conference, then answers the command with SUCCEEDED whatever the cause. Afterwards it
        /// requests conference info, frees its buffers, moves to the conference view, and shows the
        /// be-called form for call-mode conferences.
        /// </summary>
        public void onGetUserCmpResultFailed(IntPtr userData)
        {
            SelraRix.QueryCommon.QueryUserData queryUserData;
            queryUserData = (SelraRix.QueryCommon.QueryUserData)System.Runtime.InteropServices.Marshal.PtrToStructure(userData,
                typeof(SelraRix.QueryCommon.QueryUserData));
            System.Runtime.InteropServices.Marshal.FreeHGlobal(userData);
            SelraRix.GARNEMEX_Command command = (SelraRix.GARNEMEX_Command)queryUserData.userData;
            SelraRix.GARNEMEX_Conf_BaseInfo conf = (SelraRix.GARNEMEX_Conf_BaseInfo)queryUserData.userData2;
            IntPtr commandPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Command)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(command, commandPointer, false);
            SelraRix.GARNEMEX_Event_SessionCmd resultToCu = new SelraRix.GARNEMEX_Event_SessionCmd();
            resultToCu.iPercent = 100;
            SelraRix.GARNEMEX_Conf_Participator_Info myselfInfo = new SelraRix.GARNEMEX_Conf_Participator_Info();
            resultToCu.stContent.iDataCount = 1;
            resultToCu.stContent.pData = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Conf_Participator_Info)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(myselfInfo, resultToCu.stContent.pData, true);
            if (m_globalParam.generalCallWindow != null && m_globalParam.generalCallWindow.Visible)
            {
                m_globalParam.generalCallWindow.Close();
            }
            if (m_globalParam.conferenceLeft.GetFormBeGeneralCall() != null)
            {
                Conference.Conf curConf = m_globalParam.conferenceLeft.GetFormBeGeneralCall().CurrentConf;
                if (curConf != null)
                {
                    this.m_globalParam.conference.deleteConference(curConf.id, Conference.EExitStyle.EXIT);
                }
                m_globalParam.conferenceLeft.GetFormBeGeneralCall().OnDeleteConf(curConf);

            }
            resultToCu.iResult = SelraRix.BVSDKAdapter.GARNEMEX_RESULT_SUCCEEDED;
            IntPtr resultPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Event_SessionCmd)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(resultToCu, resultPointer, true);
            SelraRix.BVSDKAdapter.ManagedLayer_CuAfterCuCommand(this.m_globalParam.garnemexSdkHandle,
                this.m_globalParam.garnemexSession.DefaultSession.session, commandPointer, resultPointer);
            SelraRix.BVSDKAdapter.ManagedLayer_CuGetConfInfo(this.m_globalParam.garnemexSdkHandle,
                this.m_globalParam.garnemexSession.DefaultSession.session,
                System.Text.Encoding.UTF8.GetBytes(conf.szID),
                1);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(resultToCu.stContent.pData);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(resultPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(commandPointer);
            this.m_globalParam.conferenceLeft.MoveToConference();

            if ((conf.iMode & (int)SelraRix.GARNEMEX_Conf_Base_Mode.GARNEMEX_CONF_MODE_CALL/*2*/) > 0
                && this.m_globalParam.conferenceLeft.GetFormBeGeneralCall() == null)
            {

                System.Collections.ArrayList tabPagesNotListen = this.m_globalParam.conferenceLeft.LeaveListenConf();
                this.m_globalParam.conferenceLeft.ShowFormBeGeneralCall(tabPagesNotListen, conf.szID, false);
            }
        }
        public override void OnSearchUserListNotify(int code, object userData)
        {
            // Only code 2 is handled. It fetches the online-user list for the default session, and
            // does nothing when no session exists.
            if (code == 2 /*Finish_Add_All_Param*/)
            {
                if (null == m_globalParam.garnemexSession.DefaultSession)
                {
                    return;
                }
                m_globalParam.personnalList.GetOnlineUserList(m_globalParam.garnemexSession.DefaultSession);
            }

        }

        public override void onConfDelParticipator(String confId, SelraRix.GARNEMEX_Conf_Participator_Info info)
        {
            // Participant and status changes update the conference model first and refresh the
            // left panel with the conference object it returns. Start, stop and info changes below
            // follow the same pattern.
            Conference.Conf delUserConf = m_globalParam.conference.onDelUser(confId, info);
            m_globalParam.conferenceLeft.refreshCurrentConf(delUserConf);
        }

        public override void onConfJoinParticipator(String confId)
        {
            // After a join, the participant info for the conference is requested again, with the
            // same final argument 1 used by the command handlers.
            Conference.Conf confJoin = m_globalParam.conference.onConfJoint(confId);
            m_globalParam.conferenceLeft.onReturnConf(confJoin);
            //有人加入，请求该会议成员信息
            SelraRix.BVSDKAdapter.ManagedLayer_CuGetConfInfo(this.m_globalParam.garnemexSdkHandle,
                this.m_globalParam.garnemexSession.DefaultSession.session,
                System.Text.Encoding.UTF8.GetBytes(confId),
                1);
        }
        public override void onConfModParticipator(String confId, SelraRix.GARNEMEX_Conf_Participator_Info info)
        {
            // Modified participants only trigger a refresh check on the managed conference list.
            m_globalParam.conferenceLeft.isRefreshManageConfInfo();
        }
        public override void onConferenceStart(String confId)
        {
            Conference.Conf onConferenceStart = m_globalParam.conference.onConferenceStart(confId);
            m_globalParam.conferenceLeft.refreshCurrentConf(onConferenceStart);
        }
        public override void onConferenceStop(String confId)
        {
            Conference.Conf onConferenceStop = m_globalParam.conference.onConferenceStop(confId);
            m_globalParam.conferenceLeft.refreshCurrentConf(onConferenceStop);
        }

        public override void onConfInfoModify(SelraRix.GARNEMEX_Conf_BaseInfo info)
        {
            Conference.Conf confModInfo = m_globalParam.conference.onConferenceModify(info);
            m_globalParam.conferenceLeft.refreshCurrentConf(confModInfo);
        }
        public override void onConfAddParticipatorSuccess()
        {
            m_globalParam.conferenceLeft.isRefreshManageConfInfo();
        }
        public override void onConfAddParticipatorBeAgreeOrRefuse(string confId, SelraRix.GARNEMEX_Conf_Participator_Info info, bool agree)
        {
            if (m_globalParam.generalCallWindow != null)
            {
                m_globalParam.generalCallWindow.onConfAddParticipatorBeAgreeOrRefuse(confId, info, agree);
            }
        }
        public override void onConferenceReturn(String confId)
        {
        }

        public override void onRetrunConfFailed(String confId)
        {
            m_globalParam.conferenceLeft.onReturnConfFailed(confId);
        }

        /// <summary>
        /// While the message manager is open, only target index 4 is passed to it, and every other
        /// index is dropped. Otherwise the conference model is updated. Call-mode conferences go to
        /// the be-called form when it exists. Other conferences go to the left panel, and also to
        /// the dispatch window unless the index is SPEAKER.
        /// </summary>
        public override void onGetConfInfo(SelraRix.SndCmdEventHandler.ConferenceInfo info, int iTargetIndex)
        {
            if (m_globalParam.formMessageManager != null)
            {
                if (iTargetIndex == 4)
                {
                    m_globalParam.formMessageManager.onGetConfInfo(info);
                }
                return;
            }
           
            Conference.Conf conf = m_globalParam.conference.onConferenceGetInfo(info, iTargetIndex);

            if ((conf.iMode & (int)SelraRix.GARNEMEX_Conf_Base_Mode.GARNEMEX_CONF_MODE_CALL/*2*/) > 0)
            {
                if (m_globalParam.conferenceLeft.GetFormBeGeneralCall() != null)
                {
                    m_globalParam.conferenceLeft.OnGetConfInfoForFormBeGeneralCall(conf);
                }
            }
            else
            {
                if (iTargetIndex != (int)Conference.Conf.ConfType.SPEAKER)
                {
                    m_globalParam.conferenceLeft.onGetConfInfo(conf, (Conference.Conf.ConfType)iTargetIndex);
                    m_globalParam.dispitchWindow.onGetConfInfo(conf);
                }
                else
                {
                    m_globalParam.conferenceLeft.onGetConfInfo(conf, (Conference.Conf.ConfType)iTargetIndex);
                }
            }
        }
        public override void onConfParticipatorVolumeChange(String confId, SelraRix.GARNEMEX_Conf_Participator_Info info)
        {
            m_globalParam.conference.onConfParticipatorVolumeChange(confId, info);
        }

        public override void onGetIMMsg(SelraRix.IMMsgData IMdata)
        {
            // IM messages go to the conference panel, with the flag true, and then to the main
            // form.
            m_globalParam.conferenceLeft.onGetIMMsg(IMdata, true);

            m_globalParam.MonitorMainForm.OnGetIMMsg(IMdata);
        }

        /// <summary>
        /// Deleting and leaving a conference clean up the same three views, with the general-call
        /// window updated only when it exists.
        /// </summary>
        public override void onDeleteConf(String id)
        {
            m_globalParam.conferenceLeft.onDeleteConf(id);
            m_globalParam.dispitchWindow.onDeleteConf(id);
            if (m_globalParam.generalCallWindow != null)
            {
                m_globalParam.generalCallWindow.OndeleteConf(id);
            }
        }
        public override void onExitConf(String id)
        {
            m_globalParam.conferenceLeft.onDeleteConf(id);
            m_globalParam.dispitchWindow.onDeleteConf(id);
            if (m_globalParam.generalCallWindow != null)
            {
                m_globalParam.generalCallWindow.OndeleteConf(id);
            }
        }

        /// <summary>
        /// Default-conference answers go to whichever of the user-info and PU-info forms are open;
        /// either, both or neither may receive them.
        /// </summary>
        public override void onConfParticipatorDefaultConf(SelraRix.GARNEMEX_Conf_BaseInfo conf, string szTargetID)
        {
            if (m_globalParam.formShowUserInfo != null)
            {
                m_globalParam.formShowUserInfo.GetConfParticipatorDefaultConf(conf, szTargetID);
            }
            if (m_globalParam.formShowPUInfo != null)
            {
                m_globalParam.formShowPUInfo.GetConfParticipatorDefaultConf(conf, szTargetID);
            }
        }

        /// <summary>
        /// Answers a server request to start or join a conference. With no default session, the SDK
        /// gets zero session and result pointers. Otherwise a call-mode conference, or one being
        /// returned to, is accepted. For any other conference, HandleInvitationJoinConf decides:
        /// REFUSE refuses, PROMPT asks in a modal form, AGREE accepts, and any other value refuses.
        /// Conference ids unknown locally keep the default result.
        /// </summary>
        public override void cuCommandConfStart(SelraRix.GARNEMEX_Command command, SelraRix.GARNEMEX_Conf_BaseInfo conf)
        {
            IntPtr commandPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Command)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(command, commandPointer, false);
            if (null == this.m_globalParam.garnemexSession.DefaultSession)
            {
                SelraRix.BVSDKAdapter.ManagedLayer_CuAfterCuCommand(this.m_globalParam.garnemexSdkHandle, System.IntPtr.Zero,
                    commandPointer, System.IntPtr.Zero);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(commandPointer);
                return;
            }
            SelraRix.GARNEMEX_Event_SessionCmd result = new SelraRix.GARNEMEX_Event_SessionCmd();
            result.iPercent = 100;
            Conference.Conf requestConf = this.m_globalParam.conference.getConf(conf.szID);
            if (requestConf != null)
            {
                if ((conf.iMode & (int)SelraRix.GARNEMEX_Conf_Base_Mode.GARNEMEX_CONF_MODE_CALL/*2*/) > 0)
                {
                    result.iResult = SelraRix.BVSDKAdapter.GARNEMEX_RESULT_SUCCEEDED;
                }
                else
                {
                    if (requestConf.m_bWantReturn)//此处是重新返回 会议流程
                    {
                        result.iResult = SelraRix.BVSDKAdapter.GARNEMEX_RESULT_SUCCEEDED;
                    }
                    else
                    {
                        if (m_globalParam.config.HandleInvitationJoinConf.Equals("REFUSE"))
                        {
                            result.iResult = SelraRix.BVSDKAdapter.GARNEMEX_SUBRESULT_PERMISSION_NOT_ENOUGH;
                        }
                        else if (m_globalParam.config.HandleInvitationJoinConf.Equals("PROMPT"))
                        {
                            // The prompt blocks this handler until the user answers. OK accepts;
                            // any other dialog result refuses.
                            FormHandleConfStartInvite formHandleConfInvite = new FormHandleConfStartInvite(command, conf);
                            if (formHandleConfInvite.ShowDialog(m_globalParam.mainForm) == System.Windows.Forms.DialogResult.OK)
                            {
                                result.iResult = SelraRix.BVSDKAdapter.GARNEMEX_RESULT_SUCCEEDED;
                            }
                            else
                            {
                                result.iResult = SelraRix.BVSDKAdapter.GARNEMEX_SUBRESULT_PERMISSION_NOT_ENOUGH;
                            }
                        }
                        else if (m_globalParam.config.HandleInvitationJoinConf.Equals("AGREE"))
                        {
                            result.iResult = SelraRix.BVSDKAdapter.GARNEMEX_RESULT_SUCCEEDED;
                        }
                        else
                        {
                            result.iResult = SelraRix.BVSDKAdapter.GARNEMEX_SUBRESULT_PERMISSION_NOT_ENOUGH;
                        }
                        //会议开始标志、触发加入会议
                        requestConf.iStatus = conf.iConfStatus;
                        //如果当前会议已创建，刷新该会议开始状态
                        m_globalParam.conferenceLeft.refreshCurrentConf(requestConf);
                    }
                }
            }
            IntPtr resultPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Event_SessionCmd)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(result, resultPointer, true);
            SelraRix.BVSDKAdapter.ManagedLayer_CuAfterCuCommand(this.m_globalParam.garnemexSdkHandle,
                this.m_globalParam.garnemexSession.DefaultSession.session, commandPointer, resultPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(resultPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(commandPointer);
            // A call-mode start with no be-called form open switches to the conference view and
            // shows that form with the final argument true; the invite paths pass false.
            if ((conf.iMode & (int)SelraRix.GARNEMEX_Conf_Base_Mode.GARNEMEX_CONF_MODE_CALL/*2*/) > 0
                && this.m_globalParam.conferenceLeft.GetFormBeGeneralCall() == null)
            {
                this.m_globalParam.conferenceLeft.MoveToConference();
                System.Collections.ArrayList tabPagesNotListen = this.m_globalParam.conferenceLeft.LeaveListenConf();
                this.m_globalParam.conferenceLeft.ShowFormBeGeneralCall(tabPagesNotListen, conf.szID, true);
            }
        }

        /// <summary>
        /// Answers an invitation to join a conference. Non-call conferences are accepted at once.
        /// Call-mode invitations are accepted directly only when a general-call window exists but
        /// is hidden. Otherwise the decision is deferred to a user-comparison query, and the reply
        /// is sent later by onGetUserCmpResult or onGetUserCmpResultFailed.
        /// </summary>
        public override void cuCommandConfAddParticipator(SelraRix.GARNEMEX_Command command, SelraRix.GARNEMEX_Conf_BaseInfo conf)
        {
            IntPtr commandPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Command)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(command, commandPointer, false);
            if (null == this.m_globalParam.garnemexSession.DefaultSession)
            {
                SelraRix.BVSDKAdapter.ManagedLayer_CuAfterCuCommand(this.m_globalParam.garnemexSdkHandle, System.IntPtr.Zero,
                    commandPointer, System.IntPtr.Zero);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(commandPointer);
                return;
            }
            // The timed confirm form is only constructed here, and its UserInput becomes the alias
            // name in the reply record.
            FormTimeOutConfirm timeOutAlert =
                new FormTimeOutConfirm(command.iTimeOut / 1000, conf.szName + "会议邀请", false, false);
            SelraRix.GARNEMEX_Event_SessionCmd resultToCu = new SelraRix.GARNEMEX_Event_SessionCmd();
            resultToCu.iPercent = 100;
            SelraRix.GARNEMEX_Conf_Participator_Info inviterInfo = new SelraRix.GARNEMEX_Conf_Participator_Info();
            inviterInfo.szAliasName = timeOutAlert.UserInput;
            resultToCu.stContent.iDataCount = 1;
            resultToCu.stContent.pData = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Conf_Participator_Info)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(inviterInfo, resultToCu.stContent.pData, true);
            if ((conf.iMode & (int)SelraRix.GARNEMEX_Conf_Base_Mode.GARNEMEX_CONF_MODE_CALL/*2*/) > 0)
            {
                if (m_globalParam.conferenceLeft.GetFormBeGeneralCall() == null)
                {
                    //FormGeneralCall窗口不存在该会议也不存在,如果sdk发送过来的会议的创建者就是自己且该会议目前没有显示的FormGeneralCall窗口，
                    if (m_globalParam.generalCallWindow != null && !m_globalParam.generalCallWindow.Visible)
                    {
                        resultToCu.iResult = SelraRix.BVSDKAdapter.GARNEMEX_RESULT_SUCCEEDED;
                    }
                    else
                    {
                        // No reply is posted on this path. The comparison runs between the current
                        // user's id and the command's source.
                        sendGetUserCmpResultCmd(m_globalParam.currentUser.id, command, conf);
                        return;
                    }
                }
                else
                {
                    // With a be-called form open, the comparison uses the account that created
                    // that form's current conference.
                    string account = m_globalParam.conferenceLeft.GetFormBeGeneralCall().CurrentConf.creater.cuUserName;
                    sendGetUserCmpResultCmd(account, command, conf);
                    return;
                }
                
            }
            else
            {
                resultToCu.iResult = SelraRix.BVSDKAdapter.GARNEMEX_RESULT_SUCCEEDED;
            }

            // On the direct path the view moves to the conference before the reply is posted; on
            // the deferred path onGetUserCmpResult moves it afterwards.
            m_globalParam.conferenceLeft.MoveToConference();
            IntPtr resultPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Event_SessionCmd)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(resultToCu, resultPointer, true);
            SelraRix.BVSDKAdapter.ManagedLayer_CuAfterCuCommand(this.m_globalParam.garnemexSdkHandle,
                this.m_globalParam.garnemexSession.DefaultSession.session, commandPointer, resultPointer);
            //after deal with invite join conf,request conf info
            SelraRix.BVSDKAdapter.ManagedLayer_CuGetConfInfo(this.m_globalParam.garnemexSdkHandle,
                this.m_globalParam.garnemexSession.DefaultSession.session,
                System.Text.Encoding.UTF8.GetBytes(conf.szID),
                1);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(resultToCu.stContent.pData);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(resultPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(commandPointer);
            if ((conf.iMode & (int)SelraRix.GARNEMEX_Conf_Base_Mode.GARNEMEX_CONF_MODE_CALL/*2*/) > 0
                && this.m_globalParam.conferenceLeft.GetFormBeGeneralCall() == null)
            {
                System.Collections.ArrayList tabPagesNotListen = this.m_globalParam.conferenceLeft.LeaveListenConf();
                this.m_globalParam.conferenceLeft.ShowFormBeGeneralCall(tabPagesNotListen, conf.szID, false);
            }
        }

        /// <summary>
        /// Starts the user-comparison query that defers a call-mode invite. account is user A, the
        /// command's source id is B, and the command and conference travel in an unmanaged
        /// QueryUserData block passed as user data. Returns false when there is no default session
        /// or the SDK call fails; a failure also shows a message.
        /// </summary>
        private bool sendGetUserCmpResultCmd(string account, SelraRix.GARNEMEX_Command command, SelraRix.GARNEMEX_Conf_BaseInfo conf)
        {
            if (null == this.m_globalParam.garnemexSession.DefaultSession)
            {
                return false;
            }
            SelraRix.GARNEMEX_UCFG_User_Comparison result = new SelraRix.GARNEMEX_UCFG_User_Comparison();
            result.szUserIdA = account;
            result.iApplierIDB = command.iSourceID;
            IntPtr resultPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf<SelraRix.GARNEMEX_UCFG_User_Comparison>(result));
            // resultPointer holds the comparison request. It is freed here only when the send
            // fails.
            System.Runtime.InteropServices.Marshal.StructureToPtr(result, resultPointer, false);

            SelraRix.QueryCommon.QueryUserData queryUserResult = new SelraRix.QueryCommon.QueryUserData();
            queryUserResult.userData = command;
            queryUserResult.userData2 = conf;
            IntPtr queryUserResultPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf<SelraRix.QueryCommon.QueryUserData>(queryUserResult));
            System.Runtime.InteropServices.Marshal.StructureToPtr(queryUserResult, queryUserResultPointer, false);
            // Mono writes the IUnknown fields without the AddRef that .NET's marshaller does: without it the objects are collected while the query is out
            System.Runtime.InteropServices.Marshal.AddRef(System.Runtime.InteropServices.Marshal.ReadIntPtr(queryUserResultPointer));
            // The second IUnknown field sits one pointer width after the first, hence the
            // IntPtr.Size offset for the second reference.
            System.Runtime.InteropServices.Marshal.AddRef(System.Runtime.InteropServices.Marshal.ReadIntPtr(queryUserResultPointer, System.IntPtr.Size));
            bool Result =  SelraRix.BVSDKAdapter.SUCCEEDED(SelraRix.BVSDKAdapter.ManagedLayer_GetUserCmpResult(this.m_globalParam.garnemexSdkHandle,
                this.m_globalParam.garnemexSession.DefaultSession.session, resultPointer, queryUserResultPointer));
            if (!Result)
            {
                this.m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord("用户间权限查询失败"), SelraRix.CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(resultPointer);
            }
            return Result;
        }
        /// <summary>
        /// Answers a request to speak. The display name is 'user(address)' for ids without the PU
        /// prefix, otherwise the PU's name, or its id when the PU is unknown. The request is
        /// accepted whenever the conference exists; otherwise the default result is sent.
        /// </summary>
        public override void cuCommandConfApplySpeakParticipator(SelraRix.GARNEMEX_Command command, SelraRix.GARNEMEX_Conf_Participator_Info info)
        {
            IntPtr commandPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Command)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(command, commandPointer, false);
            if (null == this.m_globalParam.garnemexSession.DefaultSession)
            {
                SelraRix.BVSDKAdapter.ManagedLayer_CuAfterCuCommand(this.m_globalParam.garnemexSdkHandle, System.IntPtr.Zero,
                    commandPointer, System.IntPtr.Zero);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(commandPointer);
                return;
            }
            SelraRix.GARNEMEX_Event_SessionCmd result = new SelraRix.GARNEMEX_Event_SessionCmd();
            result.iPercent = 100;
            Conference.Conf userDoRequestConf = m_globalParam.conference.getConf(command.szTargetID);
            if (null != userDoRequestConf)
            {
                string memberContacts = "";
                if (!info.szID.StartsWith(SelraRix.GlobalConst.sPUIdPreFix))
                {
                    memberContacts = info.szUserName + "(" + info.szAddr + ")";
                }
                else
                {
                    SelraRix.CuSession.Pu pu = m_globalParam.garnemexSession.getPu(this.m_globalParam.garnemexSession.DefaultSessionName, info.szID);
                    if (pu == null)
                    {
                        memberContacts = info.szID;
                    }
                    else
                    {
                        memberContacts = pu.Name;
                    }
                }
                // The timed confirm form is built with the display name but not shown, and the
                // result is set to SUCCEEDED straight after.
                FormTimeOutConfirm timeOutAlert =
                    new FormTimeOutConfirm(command.iTimeOut / 1000, memberContacts + "申请发言", false, false);
                result.iResult = SelraRix.BVSDKAdapter.GARNEMEX_RESULT_SUCCEEDED;
            }
            IntPtr resultPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Event_SessionCmd)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(result, resultPointer, true);
            SelraRix.BVSDKAdapter.ManagedLayer_CuAfterCuCommand(this.m_globalParam.garnemexSdkHandle,
                this.m_globalParam.garnemexSession.DefaultSession.session, commandPointer, resultPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(resultPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(commandPointer);
        }
        /// <summary>
        /// Answers a roll-call to speak. An unknown conference gets zero session and result
        /// pointers; a known one gets SUCCEEDED.
        /// </summary>
        public override void cuCommandConfInviteSpeakParticipator(SelraRix.GARNEMEX_Command command)
        {
            IntPtr commandPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Command)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(command, commandPointer, false);
            if (null == this.m_globalParam.garnemexSession.DefaultSession)
            {
                SelraRix.BVSDKAdapter.ManagedLayer_CuAfterCuCommand(this.m_globalParam.garnemexSdkHandle, System.IntPtr.Zero,
                    commandPointer, System.IntPtr.Zero);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(commandPointer);
                return;
            }
            SelraRix.GARNEMEX_Event_SessionCmd result = new SelraRix.GARNEMEX_Event_SessionCmd();
            result.iPercent = 100;
            Conference.Conf userDoRequestConf = m_globalParam.conference.getConf(command.szTargetID);
            if (null == userDoRequestConf)
            {
                SelraRix.BVSDKAdapter.ManagedLayer_CuAfterCuCommand(this.m_globalParam.garnemexSdkHandle, System.IntPtr.Zero,
                    commandPointer, System.IntPtr.Zero);
                return;
            }
            FormTimeOutConfirm timeOutAlert =
                new FormTimeOutConfirm(command.iTimeOut / 1000, userDoRequestConf.id + "点名发言", false, false);
            result.iResult = SelraRix.BVSDKAdapter.GARNEMEX_RESULT_SUCCEEDED;
            IntPtr resultPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Event_SessionCmd)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(result, resultPointer, true);
            SelraRix.BVSDKAdapter.ManagedLayer_CuAfterCuCommand(this.m_globalParam.garnemexSdkHandle,
                this.m_globalParam.garnemexSession.DefaultSession.session, commandPointer, resultPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(resultPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(commandPointer);
        }


        //sdk收到设备请求加入会议
        public override void cuCommandConfJoinParticipator(SelraRix.GARNEMEX_Command command, SelraRix.GARNEMEX_Conf_Participator_Info joinUsr)
        {
            IntPtr commandPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Command)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(command, commandPointer, false);
            if (null == this.m_globalParam.garnemexSession.DefaultSession)
            {
                SelraRix.BVSDKAdapter.ManagedLayer_CuAfterCuCommand(this.m_globalParam.garnemexSdkHandle, System.IntPtr.Zero,
                    commandPointer, System.IntPtr.Zero);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(commandPointer);
                return;
            }
            // Join requests from devices are accepted with SUCCEEDED. The confirm form built with
            // the requester's address, name and target conference is only constructed.
            FormTimeOutConfirm timeOutAlert =
                new FormTimeOutConfirm(command.iTimeOut / 1000, joinUsr.szAddr + "(" + joinUsr.szUserName + ")" + "\n请求加入会议" + command.szTargetID, false, false);
            SelraRix.GARNEMEX_Event_SessionCmd result = new SelraRix.GARNEMEX_Event_SessionCmd();
            result.iPercent = 100;
            result.iResult = SelraRix.BVSDKAdapter.GARNEMEX_RESULT_SUCCEEDED;
            IntPtr resultPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Event_SessionCmd)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(result, resultPointer, true);
            SelraRix.BVSDKAdapter.ManagedLayer_CuAfterCuCommand(this.m_globalParam.garnemexSdkHandle,
                this.m_globalParam.garnemexSession.DefaultSession.session, commandPointer, resultPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(resultPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(commandPointer);
        }

        //收到设备发来的推送打开浏览命令
        public override void cuCommandPuOpenDialog(SelraRix.GARNEMEX_Command command, SelraRix.GARNEMEX_PUCFG_OpenDialog stOpenDialog)
        {
            // Handles a device push to open a dialog. For chat dialogs it drives voice calls:
            // direction NONE hangs up or closes the invitation, and AUDIO rings and asks the user
            // unless a call is active or an invitation is already open. For live-view dialogs it
            // updates or closes an existing command window, or chooses between a new window and a
            // direct open in the video panel. The reply is posted at the end unless an early
            // return skips it.
            IntPtr commandPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Command)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(command, commandPointer, false);
            if (null == this.m_globalParam.garnemexSession.DefaultSession)
            {
                SelraRix.BVSDKAdapter.ManagedLayer_CuAfterCuCommand(this.m_globalParam.garnemexSdkHandle, System.IntPtr.Zero,
                    commandPointer, System.IntPtr.Zero);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(commandPointer);
                return;
            }
            SelraRix.GARNEMEX_Event_SessionCmd result = new SelraRix.GARNEMEX_Event_SessionCmd();
            result.iPercent = 100;
            
            if (stOpenDialog.iType == SelraRix.BVSDKAdapter.GARNEMEX_PUCFG_DIALOG_TYPE_CUCHAT)
            {
                if (m_globalParam.p2pTalk != null)
                {
                    P2PTalkNode node = m_globalParam.p2pTalk.FindP2PTalkNode(command.szSourceID, command.iSourceID);//(3.1)
                    if (stOpenDialog.iAVStreamDir == SelraRix.BVUserData.GARNEMEX_CHANNEL_MEDIA_DIRECTION_NONE)//挂断语音呼叫
                    {
                        if (node != null && node.VoiceCallStatus == P2PTalkNode.EVoiceCallStatus.Chating)//(5.3)
                        {
                            m_globalParam.p2pTalk.VoiceCallHangUpByApp(command.szSourceID, command.iSourceID);
                        }
                        else
                        {
                            if (m_globalParam.formVoiceCallInvitation != null)
                            {
                                m_globalParam.formVoiceCallInvitation.CloseForm();
                            }
                        }
                        // The hang-up path returns without posting a reply to the SDK.
                        return;
                    }
                    else if (stOpenDialog.iAVStreamDir == SelraRix.BVUserData.GARNEMEX_CHANNEL_MEDIA_DIRECTION_AUDIO)//发起语音呼叫
                    {
                        if (m_globalParam.p2pTalk.GetCurrentVoiceCallTalkNode() != null)//正忙
                        {
                            result.iResult = SelraRix.BVSDKAdapter.GARNEMEX_SUBRESULT_CONFERENCE_PARTICIPATOR_BUSY;//(5.1.2)
                        }
                        else
                        {
                            if (m_globalParam.formVoiceCallInvitation == null)
                            {
                                // The invitation is stored in formVoiceCallInvitation while it is
                                // shown, so a second AUDIO request meanwhile is answered BUSY and
                                // a disconnect can close it. It is disposed and cleared as soon as
                                // ShowDialog returns.
                                m_globalParam.formVoiceCallInvitation = new FormVoiceCallInvitation(m_globalParam, command, stOpenDialog);//(5.2)
                                m_globalParam.MonitorMainForm.StartPlayPhoneRingSound();//电话铃声
                                System.Windows.Forms.DialogResult dr = m_globalParam.formVoiceCallInvitation.ShowDialog(m_globalParam.mainForm);
                                m_globalParam.formVoiceCallInvitation.Dispose();
                                m_globalParam.formVoiceCallInvitation = null;
                                if (dr == System.Windows.Forms.DialogResult.OK)
                                {
                                    result.iResult = SelraRix.BVSDKAdapter.GARNEMEX_RESULT_SUCCEEDED;//(5.1.3)
                                    m_globalParam.p2pTalk.AgreeVoiceCallInvitation(command, stOpenDialog, node);

                                }
                                else
                                {
                                    result.iResult = SelraRix.BVSDKAdapter.GARNEMEX_SUBRESULT_PERMISSION_NOT_ENOUGH;//(5.1.4.1)(5.1.4.2)
                                }
                            }
                            else
                            {
                                result.iResult = SelraRix.BVSDKAdapter.GARNEMEX_SUBRESULT_CONFERENCE_PARTICIPATOR_BUSY;//(5.1.4.3)
                            }
                        }
                    }
                }
            }
            else if (stOpenDialog.iType == SelraRix.BVSDKAdapter.GARNEMEX_PUCFG_DIALOG_TYPE_LV)
            {
                // Live-view pushes without message content are dropped without a reply.
                if (command.stMsgContent.pData == IntPtr.Zero)
                {
                    return;
                }

                {
                    // Decided before any existing window is closed below, so the check still sees
                    // that window.
                    bool bShowFormCommandDialog = IsShowFormCommandDialog(stOpenDialog);

                    SelraRix.FormCommandDialog tempFormCmdDialog = FindFormCommandDialog(stOpenDialog);
                    if (tempFormCmdDialog != null)
                    {
                        // A direction other than NONE re-targets the existing window and ends
                        // without a reply. NONE closes it and falls through to the decision below.
                        if (stOpenDialog.iAVStreamDir != (int)SelraRix.BVUserData.CHANNEL_MEDIA_DIRECTION.GARNEMEX_CHANNEL_MEDIA_DIRECTION_NONE)
                        {
                            tempFormCmdDialog.Reset(command, stOpenDialog);
                            return;
                        }
                        else
                        {
                            tempFormCmdDialog.Close();
                        }
                    }

                    bool IsShowInterFace = false;
                    // Both ids are compared without their first two characters, so each needs at
                    // least two. For example, 'P_1234' and 'Q_1234' both reduce to '1234' and
                    // count as a PU pushing its own channel.
                    string szDeviceSource = command.szSourceID.Substring(2);
                    string szDeviceCmd = stOpenDialog.szID.Substring(2);

                    //PU请求自身推送时判断
                    if (szDeviceSource.Equals(szDeviceCmd, System.StringComparison.Ordinal))
                    {
                        if (m_globalParam.config.PuOpenDialog)//当前PU设备的界面主动点击无弹窗
                        {
                            IsShowInterFace = false;
                        }
                        else
                        {
                            IsShowInterFace = true;
                        }
                    }
                    else
                    {
                        IsShowInterFace = true;
                    }

                    // Both outcomes answer SUCCEEDED. A new command window is created only when
                    // IsShowFormCommandDialog said so, and it is tracked in m_formCmdDialog. The
                    // self-push case with PuOpenDialog set opens directly in the video panel
                    // instead.
                    if (IsShowInterFace == true)
                    {
                        result.iResult = SelraRix.BVSDKAdapter.GARNEMEX_RESULT_SUCCEEDED;
                        if (bShowFormCommandDialog == true)
                        {
                            SelraRix.FormCommandDialog formTemp = new SelraRix.FormCommandDialog(m_globalParam, command, stOpenDialog);
                            formTemp.Show(m_globalParam.mainForm);
                            if (m_formCmdDialog != null)
                            {
                                m_formCmdDialog.Add(formTemp);
                            }
                        }
                    }
                    else
                    {
                        result.iResult = SelraRix.BVSDKAdapter.GARNEMEX_RESULT_SUCCEEDED;
                        m_globalParam.videoReview.onPuOpenDialog(stOpenDialog);
                    }
                }
            }


            IntPtr resultPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Event_SessionCmd)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(result, resultPointer, true);
            SelraRix.BVSDKAdapter.ManagedLayer_CuAfterCuCommand(this.m_globalParam.garnemexSdkHandle,
                this.m_globalParam.garnemexSession.DefaultSession.session, commandPointer, resultPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(resultPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(commandPointer);
        }
        /// <summary>
        /// Linear search of the tracked command windows for the first one with the same PU id and
        /// channel index; returns null when none matches or when the list is null.
        /// </summary>
        private SelraRix.FormCommandDialog FindFormCommandDialog(SelraRix.GARNEMEX_PUCFG_OpenDialog stOpenDialog)
        {
            if (m_formCmdDialog != null)
            {
                for (int i = 0; i < m_formCmdDialog.Count; i++)
                {
                    SelraRix.FormCommandDialog tempFormCmdDialog = m_formCmdDialog[i] as SelraRix.FormCommandDialog;
                    if (tempFormCmdDialog != null)
                    {
                        if (tempFormCmdDialog.STOpenDialog.szID.Equals(stOpenDialog.szID) == true &&
                            tempFormCmdDialog.STOpenDialog.iChannelIndex == stOpenDialog.iChannelIndex)
                        {
                            return tempFormCmdDialog;
                        }
                    }

                }
            }
            return null;
        }

        /// <summary>
        /// Untracks a command window. ArrayList.Remove does nothing when the window is not in the
        /// list.
        /// </summary>
        public void RemoveFormCommandDialog(SelraRix.FormCommandDialog formCommandDialog)
        {
            if (m_formCmdDialog != null)
            {
                m_formCmdDialog.Remove(formCommandDialog);
            }
        }

        /// <summary>
        /// A command window is wanted only for a channel known in the default session. With no
        /// browse dialog open on it, any direction above NONE qualifies, and NONE qualifies when a
        /// command window already exists. With a browse dialog open, only a NONE push on a dialog
        /// whose source flags include Request qualifies.
        /// </summary>
        private bool IsShowFormCommandDialog(SelraRix.GARNEMEX_PUCFG_OpenDialog stOpenDialog)
        {
            if (m_globalParam != null && m_globalParam.garnemexSession != null)
            {
                SelraRix.CuSession.Channel channel = m_globalParam.garnemexSession.
                    getChannel(m_globalParam.garnemexSession.DefaultSessionName,
                        stOpenDialog.szID, stOpenDialog.iChannelIndex);
                if (channel != null)
                {
                    if (m_globalParam.garnemexDialog != null)
                    {
                        SelraRix.FormCommandDialog dialog = FindFormCommandDialog(stOpenDialog);
                        SelraRix.CuDialog.Dialog cuDlg = m_globalParam.garnemexDialog.getDialog(channel,
                            SelraRix.CuDialog.EDlgOpenType.DEFAULT);
                        //如果还没创建该通道对应的浏览窗口，弹提示窗口             
                        if ((cuDlg == null && ((stOpenDialog.iAVStreamDir > SelraRix.BVUserData.GARNEMEX_CHANNEL_MEDIA_DIRECTION_NONE) ||
                            (stOpenDialog.iAVStreamDir == SelraRix.BVUserData.GARNEMEX_CHANNEL_MEDIA_DIRECTION_NONE && dialog != null)))
                            //如果已创建该通道对应的浏览窗口，推送类型同本地打开的类型，弹提示窗口       
                            || ((cuDlg != null) && ((cuDlg.m_iSourceType & SelraRix.CuDialog.Dialog.DialogSourceType.Request) != 0) &&
                            (stOpenDialog.iAVStreamDir == SelraRix.BVUserData.GARNEMEX_CHANNEL_MEDIA_DIRECTION_NONE)))
                        {
                            return true;
                        }
                    }

                }
            }
            return false;
        }

        public override void onPuOpenDialog(SelraRix.GARNEMEX_PUCFG_OpenDialog stOpenDialog)
        {
            if (m_globalParam != null && m_globalParam.videoReview != null)
            {
                m_globalParam.videoReview.onPuOpenDialog(stOpenDialog);
            }
        }

        /// <summary>
        /// Answers a kick-out command with SUCCEEDED, then shows the reason in a timed confirm
        /// without a cancel button. Deleted-user, kicked and forced-relogin reasons also call
        /// NotAllowRetry; normal, overload and unknown reasons do not. An unrecognised reason shows
        /// an empty text.
        /// </summary>
        public override void cuCommandCuKickOut(SelraRix.GARNEMEX_Command command, SelraRix.GARNEMEX_UCFG_Kickout stKickout)
        {
            IntPtr commandPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Command)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(command, commandPointer, false);
            if (null == this.m_globalParam.garnemexSession.DefaultSession)
            {
                SelraRix.BVSDKAdapter.ManagedLayer_CuAfterCuCommand(this.m_globalParam.garnemexSdkHandle, System.IntPtr.Zero,
                    commandPointer, System.IntPtr.Zero);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(commandPointer);
                return;
            }
            string sReason = string.Empty;
            string sReasonDesc = string.Empty;
            string sDetails = string.Empty;
            string sOfflineReasonDetails = string.Empty;
            switch (stKickout.m_iReason)                      //掉线类型
            {
                case SelraRix.BVSDKAdapter.GARNEMEX_KICKOUT_REASON_NORMAL:
                    {
                        sReason = SelraRix.MultiLanguage.ConvertString("CuKickout", "REASON_NORMAL", "常规操作");
                        sDetails = SelraRix.MultiLanguage.ConvertString("CuKickout", "Details_NORMAL", "下线原因:{0}");
                        sReasonDesc = string.Format(sDetails, sReason);
                    }
                    break;
                case SelraRix.BVSDKAdapter.GARNEMEX_KICKOUT_REASON_OVERLOAD:
                    {
                        sReason = SelraRix.MultiLanguage.ConvertString("CuKickout", "REASON_OVERLOAD", "服务器超载");
                        sDetails = SelraRix.MultiLanguage.ConvertString("CuKickout", "Details_OVERLOAD", "下线原因:{0}");
                        sReasonDesc = string.Format(sDetails, sReason);
                    }
                    break;
                case SelraRix.BVSDKAdapter.GARNEMEX_KICKOUT_REASON_DELETEUSER:
                    {
                        sReason = SelraRix.MultiLanguage.ConvertString("CuKickout", "REASON_DELUSER", "删除用户操作");
                        sDetails = SelraRix.MultiLanguage.ConvertString("CuKickout", "Details_DELUSER", "您的账户已被 {0} 删除");
                        sOfflineReasonDetails = SelraRix.MultiLanguage.ConvertString("CuKickout", "OFFLINE_REASON", "下线原因:{0}");
                        sOfflineReasonDetails = string.Format(sOfflineReasonDetails, sReason);
                        // The deleting account's id fills the details, then a blank line separates
                        // it from the offline reason.
                        sReasonDesc = string.Format(sDetails, stKickout.szSourceId);
                        sReasonDesc = sReasonDesc + "\n\n" + sOfflineReasonDetails;
                        m_globalParam.garnemexSession.NotAllowRetry();
                    }
                    break;
                case SelraRix.BVSDKAdapter.GARNEMEX_KICKOUT_REASON_KICKOUT:
                    {
                        sReason = SelraRix.MultiLanguage.ConvertString("CuKickout", "REASON_KICKOUT", "踢出用户");
                        sDetails = SelraRix.MultiLanguage.ConvertString("CuKickout", "Details_KICKOUT", "您已被 {0}:{1} 强制下线");
                        sOfflineReasonDetails = SelraRix.MultiLanguage.ConvertString("CuKickout", "OFFLINE_REASON", "下线原因:{0}");
                        sOfflineReasonDetails = string.Format(sOfflineReasonDetails, sReason);
                        sReasonDesc = string.Format(sDetails, stKickout.sAddr, stKickout.szSourceId);
                        sReasonDesc = sReasonDesc + "\n\n" + sOfflineReasonDetails;
                        m_globalParam.garnemexSession.NotAllowRetry();
                    }
                    break;
                case SelraRix.BVSDKAdapter.GARNEMEX_KICKOUT_REASON_UNKNOWN:
                    {
                        sReason = SelraRix.MultiLanguage.ConvertString("CuKickout", "REASON_UNWELL", "未知");
                        sDetails = SelraRix.MultiLanguage.ConvertString("CuKickout", "Details_UNWELL", "下线原因:{0}");
                        sReasonDesc = string.Format(sDetails, sReason);
                    }
                    break;
                case SelraRix.BVSDKAdapter.GARNEMEX_KICKOUT_REASON_RELOGIN_FORCE:
                    {
                        sReason = SelraRix.MultiLanguage.ConvertString("CuKickout", "REASON_RELOGIN", "您的账号在另一地点登录，您被迫下线");
                        sDetails = SelraRix.MultiLanguage.ConvertString("CuKickout", "Details_RELOGIN", "该账户已在 {0} 登录");
                        sOfflineReasonDetails = SelraRix.MultiLanguage.ConvertString("CuKickout", "OFFLINE_REASON", "下线原因:{0}");
                        // For forced relogin, the other login address fills the details, and those
                        // filled details become the offline reason shown under the headline.
                        sDetails = string.Format(sDetails, stKickout.sAddr);
                        sOfflineReasonDetails = string.Format(sOfflineReasonDetails, sDetails);
                        sReasonDesc = sReason + "\n\n" + sOfflineReasonDetails;
                        m_globalParam.garnemexSession.NotAllowRetry();
                    }
                    break;
                default:
                    break;
            }
            FormTimeOutConfirm timeOutAlert = new FormTimeOutConfirm(command.iTimeOut / 1000, sReasonDesc, false, false);
            timeOutAlert.showCancelBtn(false);
            SelraRix.GARNEMEX_Event_SessionCmd result = new SelraRix.GARNEMEX_Event_SessionCmd();
            result.iPercent = 100;
            result.iResult = SelraRix.BVSDKAdapter.GARNEMEX_RESULT_SUCCEEDED;
            IntPtr resultPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Event_SessionCmd)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(result, resultPointer, true);
            if (null == this.m_globalParam.garnemexSession.DefaultSession)
            {
                SelraRix.BVSDKAdapter.ManagedLayer_CuAfterCuCommand(this.m_globalParam.garnemexSdkHandle, System.IntPtr.Zero,
                 commandPointer, System.IntPtr.Zero);
            }
            else
            {
                SelraRix.BVSDKAdapter.ManagedLayer_CuAfterCuCommand(this.m_globalParam.garnemexSdkHandle,
                    this.m_globalParam.garnemexSession.DefaultSession.session, commandPointer, resultPointer);
            }
            System.Runtime.InteropServices.Marshal.FreeHGlobal(resultPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(commandPointer);
            // The dialog is shown only after the reply is posted and the buffers freed, so the SDK
            // has its answer before the modal wait.
            timeOutAlert.ShowDialog(m_globalParam.mainForm);
        }

        /// <summary>
        /// Acknowledges an IM command with SUCCEEDED. The message content is not read here, and a
        /// command without content gets no reply.
        /// </summary>
        public override void cuCommandIMMessage(SelraRix.GARNEMEX_Command command, SelraRix.GARNEMEX_IM_Msg iM_Msg)
        {
            IntPtr commandPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Command)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(command, commandPointer, false);
            if (null == this.m_globalParam.garnemexSession.DefaultSession)
            {
                SelraRix.BVSDKAdapter.ManagedLayer_CuAfterCuCommand(this.m_globalParam.garnemexSdkHandle, System.IntPtr.Zero,
                    commandPointer, System.IntPtr.Zero);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(commandPointer);
                return;
            }
            if (command.stMsgContent.pData == IntPtr.Zero)
            {
                return;
            }
            SelraRix.GARNEMEX_Event_SessionCmd result = new SelraRix.GARNEMEX_Event_SessionCmd();
            result.iPercent = 100;
            result.iResult = SelraRix.BVSDKAdapter.GARNEMEX_RESULT_SUCCEEDED;
            IntPtr resultPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Event_SessionCmd)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(result, resultPointer, true);
            SelraRix.BVSDKAdapter.ManagedLayer_CuAfterCuCommand(this.m_globalParam.garnemexSdkHandle,
                this.m_globalParam.garnemexSession.DefaultSession.session, commandPointer, resultPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(resultPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(commandPointer);
        }

        public override void onConferenceNotify(int submethod, String confId, object info)
        {
            m_globalParam.conference.onConfNotify(submethod, confId, info);
        }
        public override void onGetNruList(SelraRix.GARNEMEX_NRUCFG_NRUItem[] nruList)
        {
            // A new NRU list also refreshes the record check's copy of it.
            m_globalParam.nruList.onGetNruList(nruList);
            m_globalParam.recordCheck.refreshNruList();
        }
        public override void onNruOnOffLine(string id, bool online)
        {
            // Online changes for unknown NRU ids are ignored.
            NruList.Nru nru = m_globalParam.nruList.getNru(id);
            if (nru == null)
                return;
            nru.onlineStatus = online;
        }
        public override void onGetRemotePuGroupList()
        {
            if (m_globalParam != null)
            {
                if (m_globalParam.videoReview != null)
                {
                    m_globalParam.videoReview.onGetRemotePuGroupList();
                }
                if (m_globalParam.remotePuGroup != null)
                {
                    m_globalParam.remotePuGroup.GetAllGroupInfo();
                }
            }
        }
        /// <summary>
        /// Unknown group ids are ignored. For a known group, the outstanding info command is marked
        /// done by passing sendDone a command built with the group, type 0x20009 and operation -1,
        /// then the group is refreshed in the video tree.
        /// </summary>
        public override void onGetRemotePuGroupInfo(string id)
        {
            SelraRix.RemotePuGroup.Group group = m_globalParam.remotePuGroup.getGroup(id);
            if (group == null)
            {
                return;
            }
            SelraRix.NetworkCmdSend.NetCommand cmd = new SelraRix.NetworkCmdSend.NetCommand();
            cmd.commandData = group;
            cmd.commandType = 0x20009;
            cmd.commandOper = -1;
            m_globalParam.netCmdSender.sendDone(cmd);
            m_globalParam.videoReview.onGetRemotePuGroupInfo(group);
        }
        public override void onAddRemotePuGroup(string id)
        {
            // Add, modify and delete all rebuild the default session's video tree, through this
            // one method.
            if (m_globalParam != null && m_globalParam.garnemexSession != null &&
                m_globalParam.garnemexSession.DefaultSession != null &&
                m_globalParam.videoReview != null)
            {
                m_globalParam.videoReview.refreshSession(m_globalParam.garnemexSession.DefaultSession);
            }
        }
        public override void onModRemotePuGroup(string id)
        {
            onAddRemotePuGroup(id);
        }
        public override void onDelRemotePuGroup(string id)
        {
            onAddRemotePuGroup(id);
        }

        public override void onGetPuPicture(string id, SelraRix.GARNEMEX_PUCFG_Picture picture)
        {
        }
        /// <summary>
        /// Only the actions are executed, each in turn. The source list is not read.
        /// </summary>
        public override void onLinkActionNotify(SelraRix.GARNEMEX_Event_Source[] sourceList, SelraRix.GARNEMEX_Event_Action[] actionList)
        {
            foreach (SelraRix.GARNEMEX_Event_Action action in actionList)
            {
                m_globalParam.doLinkAction.doAction(action);
            }
        }

        public override void onLinkActionNotifyAction(SelraRix.GARNEMEX_Event_Action action, SelraRix.GARNEMEX_Event_Action_OpenDialog openDialog)
        {
            m_globalParam.doLinkAction.doAction(action, openDialog);
        }

        public override void onGetPuRegionList(SelraRix.CuSession.Pu pu, SelraRix.GARNEMEX_Region_Base[] regionBases)
        {
            m_globalParam.mapReviewList.OnGetPuResionList(pu, regionBases);
        }
        public override void onGetRegion(SelraRix.GARNEMEX_Region_Info regionInfo)
        {
            m_globalParam.mapReviewList.OnGetRegion(regionInfo);
        }
        public override void ExitMonitor()
        {
            m_globalParam.MonitorMainForm.ExitMonitor();
        }

        public override void OnNotify(SelraRix.GARNEMEX_Event_Source eventSource)
        {
            // Base handling runs first, then the map list gets the same event.
            base.OnNotify(eventSource);
            m_globalParam.mapReviewList.OnNotify(eventSource);
        }

        // 设备节点闪烁
        public override void DeviceNodeFlicker(string szPuId, bool isStart)
        {
            if (isStart)
            {
                m_globalParam.videoReview.StartNodeBlink(szPuId);
            }
            else
            {
                m_globalParam.videoReview.StopNodeBlink(szPuId);
            }
        }

        // 播放音频
        public override void PlayAudio(string auidioFile, bool isLoop)
        {
            m_globalParam.MonitorMainForm.PlayAlarmAudio(auidioFile, isLoop);
        }

        // 地图节点闪烁
        public override void MapNodeFlicker(SelraRix.GARNEMEX_Event_Source source)
        {
            m_globalParam.mapReviewList.OnNotify(source);
        }

        // 插入到报警信息列表
        public override void InsertAlarmList(SelraRix.GARNEMEX_Event_Source source)
        {
            m_globalParam.userControlAlarmInfo.ShowAlarmInfo(source);
        }
        // 右下角显示事件消息
        public override void ShowAlarmEventMessage(SelraRix.GARNEMEX_Event_Source source)
        {
            // Builds the text for an alarm popup by event type. An empty id gives 'null type
            // description'. Device events name the PU and id, online and offline can be suppressed
            // by configuration, and other device events get an 'end' suffix when bEnd is 1. User
            // login and logout show name and account and can be suppressed. Video-loss to
            // IO-alert-out events name the PU. The result is shown as a server alarm record that
            // needs handling.
            string szDesc = source.szID;
            string szEventType = SelraRix.BVSDKAdapter.ConvertEventType2String(source.iEventType);
            if (szDesc.Length == 0)
            {
                szDesc = "null " + szEventType + " " + source.szEventDesc;
            }
            else if (source.iEventType >= SelraRix.BVSDKAdapter.GARNEMEX_EVENT_DEVICE_TYPE_BEGIN &&
                source.iEventType < SelraRix.BVSDKAdapter.GARNEMEX_EVENT_USER_TYPE_BEGIN)
            {
                //iEventType为PU在线或PU离线且关闭了提示PU在线或提示PU离线提示
                if (source.iEventType == (int)SelraRix.BVUserData.EMBEDDED_VIDEO_SYSTEM_EVTYPE.EVTYPE_ONLINE && m_globalParam.config.IsHintPuOnline == 0)
                {
                    return;
                }
                if (source.iEventType == (int)SelraRix.BVUserData.EMBEDDED_VIDEO_SYSTEM_EVTYPE.EVTYPE_OFFLINE && m_globalParam.config.IsHintPuOffline == 0)
                {
                    return;
                }

                // Without a default session, a device event keeps the bare id as its description.
                if (null != m_globalParam.garnemexSession.DefaultSession)
                {
                    string PuName = "";
                    SelraRix.CuSession.Pu pu = m_globalParam.garnemexSession.
                        getPu(m_globalParam.garnemexSession.DefaultSession.session, source.szID);
                    if (pu != null)
                    {
                        PuName = pu.Name;
                    }
                    szDesc = PuName + "(" + source.szID + ") " + szEventType + " " + source.szEventDesc;
                    // Online and offline events never get the end suffix, even when bEnd is 1.
                    if (source.iEventType != (int)SelraRix.BVUserData.EMBEDDED_VIDEO_SYSTEM_EVTYPE.EVTYPE_ONLINE &&
                        source.iEventType != (int)SelraRix.BVUserData.EMBEDDED_VIDEO_SYSTEM_EVTYPE.EVTYPE_OFFLINE
                        && source.bEnd == 1)
                    {
                        szDesc = szDesc + " " + SelraRix.MultiLanguage.ConvertString("String", "Event_End", "结束");
                    }
                }
            }
            else if ((int)SelraRix.BVUserData.USER_EVENT_LOGIN == source.iEventType)
            {
                if (m_globalParam.config.IsHintUserLogin == 0)
                {
                    return;
                }
                szDesc = m_globalParam.userGroupInfo.getUserNameAndAccountText(source.szID) + " " + szEventType + " " + source.szEventDesc;
            }
            else if ((int)SelraRix.BVUserData.USER_EVENT_LOGOUT == source.iEventType)
            {
                if (m_globalParam.config.IsHintUserLogout == 0)
                {
                    return;
                }
                szDesc = m_globalParam.userGroupInfo.getUserNameAndAccountText(source.szID) + " " + szEventType + " " + source.szEventDesc;
            }
            else if (source.iEventType >= (int)SelraRix.BVUserData.EMBEDDED_VIDEO_SYSTEM_EVTYPE.EVTYPE_VIDEO_LOSS &&
            source.iEventType <= (int)SelraRix.BVUserData.EMBEDDED_VIDEO_SYSTEM_EVTYPE.EVTYPE_IO_ALERT_OUT &&
            null != m_globalParam.garnemexSession.DefaultSession)
            {
                // Reached only for event types that none of the earlier branches matched, and only
                // while a default session exists.
                string PuName = "";
                SelraRix.CuSession.Pu pu = m_globalParam.garnemexSession.
                    getPu(m_globalParam.garnemexSession.DefaultSession.session, source.szID);
                if (pu != null)
                {
                    PuName = pu.Name;
                }
                szDesc = PuName + "(" + source.szID + ") " + szEventType + " " + source.szEventDesc;
            }
            // The prefix string's default is empty, so without a translation only szDesc is shown.
            SelraRix.Event.EventRecord eventRecord = new SelraRix.Event.EventRecord(
                SelraRix.MultiLanguage.ConvertString("String", "MSG_REV_SYSTEM_EVENT", "") + szDesc);
            eventRecord.eventSource = source;
            eventRecord.needOper = true;
            eventRecord.mainType = SelraRix.Event.MainEventType.Alarm;
            eventRecord.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
            eventRecord.source = SelraRix.Event.EventSource.Server;
            eventRecord.subType = source.iEventType;
            eventRecord.usrName = m_globalParam.config.LoginUsrName;
            m_globalParam.cuToInterface.showMessageBox(eventRecord, SelraRix.CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
        }

        //sdk收到发送Im消息回调
        public override void onSendImMsg(String szID, int iTargetIndex, SelraRix.GARNEMEX_IM_Msg[] msgArr, int localMsgId)
        {
            // Confirms a sent IM. Conference ids (sConfIdPreFix) update the conference chat
            // timestamps and, when the first message is a ring, store its id on the conference.
            // Other ids go to p2p chat when it exists.
            if (null == this.m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            if (szID.StartsWith(SelraRix.GlobalConst.sConfIdPreFix))
            {
                m_globalParam.conferenceRight.modChatPanelMsgTime(szID, msgArr, localMsgId);
                Conference.Conf sendMsg = m_globalParam.conference.getConf(szID);
                // Only msgArr[0] is inspected, so the array must hold at least one message.
                if (null != sendMsg && msgArr[0].msgType == (SelraRix.GARNEMEX_IM_TYPE)SelraRix.BVUserData.GARNEMEX_IM_TYPE.GARNEMEX_IM_RING)
                {
                    sendMsg.RingingMsgId = msgArr[0].iMsgID;
                }
            }
            else if (m_globalParam.p2pTalk != null)
            {
                m_globalParam.p2pTalk.modChatPanelMsgTime(szID, iTargetIndex, msgArr, localMsgId);
            }
        }

        /// <summary>
        /// Delegate shape for the lambda that SearchUserList posts to the UI thread.
        /// </summary>
        private delegate void delSearchUserList();

        /// <summary>
        /// Routes a search response by the active left-panel button. Only the panel currently shown
        /// receives it, and a response arriving for a hidden panel is dropped.
        /// </summary>
        public override void onGetSearchResponse(String szTargetId,
            SelraRix.BVSearchResponse searchResponse, System.IntPtr pUserData)
        {
            if (m_globalParam.MonitorMainForm.leftPanelShiftButton.CurrentButtonIdx == FormMonitorMain.USER_RECORDPLAY_REMOTE_PANEL_IDX) 
            {
                m_globalParam.RecordPlayRemote.OnSearchResponse(searchResponse);
            }
            if (m_globalParam.MonitorMainForm.leftPanelShiftButton.CurrentButtonIdx == FormMonitorMain.CHECK_BUTTON_IDX)
            {
                m_globalParam.recordCheck.onGetSearchResponse(szTargetId, searchResponse, pUserData);
            }
            if (m_globalParam.MonitorMainForm.leftPanelShiftButton.CurrentButtonIdx == FormMonitorMain.RECORDPLAY_BUTTON_IDX)
            {
                m_globalParam.recordPlayLeftPanel.onGetSearchResponse(szTargetId, searchResponse, pUserData);
            }
            if (m_globalParam.MonitorMainForm.leftPanelShiftButton.CurrentButtonIdx == FormMonitorMain.CONF_BUTTON_IDX)
            {
                m_globalParam.conferenceLeft.recordFileToIMMsg(searchResponse);
                if (m_globalParam.formDownloadManage != null)
                {
                    m_globalParam.formDownloadManage.onGetSearchResponse(szTargetId, searchResponse);
                }
            }
        }

        public override void OnGetSearchUAListResult(SelraRix.CuSession.Session session, System.Collections.ArrayList UAList)
        {
            m_globalParam.videoReview.getUAListInfo(session, UAList);
        }

        /// <summary>
        /// Search-based counterpart of onGetPuListFinish. It refreshes the trees with the result
        /// page, re-checks the open dialogs the same way, and loads the remote group list only for
        /// the first result.
        /// </summary>
        public override void OnGetSearchPuListResult(SelraRix.CuSession.Session session, System.Collections.ArrayList puList, bool bFirstResult)
        {
            // A null session list clears its nodes and, on the GPS map panel, rebuilds the map
            // tree before returning.
            if (null == session.puList)
            {
                m_globalParam.videoReview.clearPuNodesInSession(session.Name);
                if (this.m_globalParam.MonitorMainForm.CurrentLeftPanel == FormMonitorMain.GPSMAP_BUTTON_IDX)
                {
                    m_globalParam.mapReviewList.showMapGpsPuTree();
                }
                return;
            }
            this.m_globalParam.videoReview.refreshSessionSearchPUList(session, puList, bFirstResult);
            m_globalParam.recordPlayLeftPanel.refreshSessionSearchPUList(session, puList, bFirstResult);
            m_globalParam.RecordPlayRemoteLeftPanel.refreshSession(session);
            m_globalParam.recordCheck.refreshRemoteEquipmentList();
            for (int dialogDex = 0; dialogDex < this.m_globalParam.garnemexDialog.DialogList.Count; ++dialogDex)
            {
                SelraRix.CuDialog.Dialog cuDlg = (SelraRix.CuDialog.Dialog)this.m_globalParam.garnemexDialog.DialogList[dialogDex];
                if (null != cuDlg.playDialog)
                {
                    this.m_globalParam.videoReview.changeNodeColor(cuDlg.channel.parent.parent.Name, cuDlg.channel.parent.id, cuDlg.channel.channelNo, VideoReviewControl.ACTIVE_COLOR);
                }
                if (null == m_globalParam.garnemexSession.getChannel(cuDlg.channel.parent.parent.Name, cuDlg.channel.parent.id, cuDlg.channel.channelNo))
                {
                    m_globalParam.garnemexDialog.closeDialog(cuDlg);
                    SelraRix.Event.EventRecord eventRecord = new SelraRix.Event.EventRecord(
                        SelraRix.MultiLanguage.ConvertString("SHOW_BOX_MSG", "DEV_NO_BROW_AUTH", "设备无浏览权限:") + m_globalParam.garnemexDialog.getDialogString(cuDlg));
                    eventRecord.mainType = SelraRix.Event.MainEventType.LocalOperation;
                    eventRecord.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
                    eventRecord.source = SelraRix.Event.EventSource.Local;
                    eventRecord.subType = (int)SelraRix.Event.OperationEvent.OpenPuDialog;
                    eventRecord.usrName = m_globalParam.config.LoginUsrName;
                    this.m_globalParam.cuToInterface.showMessageBox(eventRecord, SelraRix.CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
                }
            }
           
            // bFirstResult limits the group-list fetch to one per search rather than one per
            // result page.
            if (bFirstResult)
            {
                m_globalParam.remotePuGroup.getGroupList();
            }
        }

        public override void OnGetZFYInfo(SelraRix.CuSession.Pu pu, SelraRix.GARNEMEX_PUCFG_ZFYInfo zfyInfo)
        {
            if (m_globalParam != null && m_globalParam.mapReviewList != null && pu != null)
            {
                m_globalParam.mapReviewList.OnGetPuZFYInfo(true, pu.id, zfyInfo);
            }
        }

        /// <summary>
        /// Maps the SDK search begin and end codes to the main form; other codes are ignored.
        /// </summary>
        public override void OnSearchPuListNotify(int code, object userData)
        {
            switch (code)
            {
                case SelraRix.BVSDKAdapter.GARNEMEX_SEARCHPU_COMPLETE_BEGIN:
                    this.m_globalParam.mainForm.OnBeginSearchPuList();
                    break;
                case SelraRix.BVSDKAdapter.GARNEMEX_SEARCHPU_COMPLETE_END:
                    this.m_globalParam.mainForm.OnFinishSearchPuList();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Same mapping for the manual search. The keyword-finish code carries the keyword as
        /// userData, cast to string.
        /// </summary>
        public override void OnManualSearchPuListNotify(int code, object userData)
        {
            switch (code)
            {
                case (int)SelraRix.SearchPuListManual.SearchPuListNotifyCode.SEARCH_PULIST_CODE_BEGIN:
                    this.m_globalParam.mainForm.OnBeginSearchPuList();
                    break;
                case (int)SelraRix.SearchPuListManual.SearchPuListNotifyCode.SEARCH_PULIST_CODE_FINISH:
                    this.m_globalParam.mainForm.OnFinishSearchPuList();
                    break;
                case (int)SelraRix.SearchPuListManual.SearchPuListNotifyCode.SEARCH_PULIST_CODE_ONLINE_FINISH:
                    this.m_globalParam.mainForm.OnFinishSearchPuListOnline();
                    break;
                case (int)SelraRix.SearchPuListManual.SearchPuListNotifyCode.SEARCH_PULIST_CODE_ALLFINISH:
                    this.m_globalParam.mainForm.OnFinishSearchPuListAll();
                    break;
                case (int)SelraRix.SearchPuListManual.SearchPuListNotifyCode.SEARCH_PULIST_SUPPORT:
                    this.m_globalParam.mainForm.OnSupportSearch();
                    break;
                case (int)SelraRix.SearchPuListManual.SearchPuListNotifyCode.SEARCH_PULIST_UNSUPPORT:
                    this.m_globalParam.mainForm.OnUnsupportSearch();
                    break;
                case (int)SelraRix.SearchPuListManual.SearchPuListNotifyCode.SEARCH_PULIST_TIMEOUT:
                    this.m_globalParam.mainForm.OnSearchTimeout();
                    break;
                case (int)SelraRix.SearchPuListManual.SearchPuListNotifyCode.SEARCH_PULIST_KEYWORD_FINISH:
                    this.m_globalParam.mainForm.OnFinishKeywordSearch((string)userData);
                    break;
                default:
                    break;
            }
        }
        public override void mapOnSelectedPuOver(List<string> szPuid)
        {
            m_globalParam.mapReviewList.onMapDoSelectPuOver(szPuid);
        }

        // 反馈得到的网络连接设备列表
        public override void onGetPuWifi(SelraRix.CuSession.Pu pu, SelraRix.GARNEMEX_PUCFG_Wifi wifi, System.IntPtr userData)
        {
            // userData is the window handle of the VideoDialog that made the request. A zero
            // handle, or one no longer mapped to a control, is ignored. The failure and
            // radio-network handlers below use the same lookup.
            if (userData == IntPtr.Zero)
            {
                return;
            }
            // Control.FromHandle returns null for a handle with no managed control, for example
            // after the window has closed.
            VideoDialog pDlg = (VideoDialog)System.Windows.Forms.Control.FromHandle(userData);
            if (pDlg == null)
            {
                return;
            }
            pDlg.OnGetWifi(pu, wifi);
        }

        public override void onGetPuWifiFailed(SelraRix.CuSession.Pu pu, System.IntPtr userData)
        {
            if (userData == IntPtr.Zero)
            {
                return;
            }
            VideoDialog pDlg = (VideoDialog)System.Windows.Forms.Control.FromHandle(userData);
            if (pDlg == null)
            {
                return;
            }
            pDlg.OnGetWifiFailed(pu);
        }

        public override void onGetPuRadioNet(SelraRix.CuSession.Pu pu, SelraRix.GARNEMEX_PUCFG_RadioNetwork[] radioNetList, System.IntPtr userData)
        {
            if (userData == IntPtr.Zero)
            {
                return;
            }
            VideoDialog pDlg = (VideoDialog)System.Windows.Forms.Control.FromHandle(userData);
            if (pDlg == null)
            {
                return;
            }
            pDlg.OnGetRadioNetwork(pu, radioNetList);
        }

        public override void onGetPuRaioNetFailed(SelraRix.CuSession.Pu pu, System.IntPtr userData)
        {
            if (userData == IntPtr.Zero)
            {
                return;
            }
            VideoDialog pDlg = (VideoDialog)System.Windows.Forms.Control.FromHandle(userData);
            if (pDlg == null)
            {
                return;
            }
            pDlg.OnGetRadioNetworkFailed(pu);
        }

        public override void OnFileTransferEvent(IntPtr hTransfer, int iEventCode, int iResult, IntPtr pUserData)
        {

        }

        public override void OnGetHistoryMessage(System.Collections.ArrayList lstHistoryMsg,
           IntPtr pUserData, string szTargetId, SelraRix.GARNEMEX_SearchInfo searchInfo)
        {
            // History for a non-empty target goes to the message manager when it is open,
            // otherwise to the conference model. An empty target is ignored.
            if (szTargetId.Length > 0)
            {
                if (m_globalParam.formMessageManager == null)
                {
                    m_globalParam.conference.OnGetHistoryMesasge(lstHistoryMsg, pUserData, searchInfo);
                }
                else
                {
                    m_globalParam.formMessageManager.OnGetHistoryMesasge(lstHistoryMsg, pUserData, searchInfo);
                }
            }

        }
        /// <summary>
        /// Queues a group-list query now. index travels in cmd.userData and defaults to 1;
        /// onGetAllGroupListFinish passes other values.
        /// </summary>
        public void getGroupList(SelraRix.CuSession.Session session, int index=1)
        {
            SelraRix.NetworkCmdSend.NetCommand cmd = new SelraRix.NetworkCmdSend.NetCommand();
            cmd.commandType = SelraRix.BVSDKAdapter.GARNEMEX_SUBMETHOD_UCFG_GROUP_GETLIST;
            cmd.commandOper = SelraRix.NetworkCmdSend.NetCommand.CMD_OPER_QUERY;
            cmd.commandData = session;
            cmd.userData = index;
            cmd.sendFunction = new SelraRix.NetworkCmdSend.NetCommand.SndCommandFunc(m_globalParam.userGroupInfo.getGroupListProc);
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);

        }
        /// <summary>
        /// Retries the group list after 5 seconds with the same index, using the literal command
        /// type 4097 and getGroupListProc. With no default session nothing is queued.
        /// </summary>
        private void getGroupListFailed(int index)
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
                return;
            SelraRix.NetworkCmdSend.NetCommand cmd = new SelraRix.NetworkCmdSend.NetCommand();
            cmd.commandData = m_globalParam.garnemexSession.DefaultSession;
            cmd.commandType = 4097;
            cmd.commandOper = SelraRix.NetworkCmdSend.NetCommand.CMD_OPER_QUERY;
            cmd.userData = index;
            cmd.sendFunction = new SelraRix.NetworkCmdSend.NetCommand.SndCommandFunc(m_globalParam.userGroupInfo.getGroupListProc);
            this.m_globalParam.netCmdSender.sendCmdAfterSec(cmd, 5);
        }
        /// <summary>
        /// Requests the group list again with the index the callback supplies, as long as a default
        /// session exists.
        /// </summary>
        public override void onGetAllGroupListFinish(int index)
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
                return;
            getGroupList(this.m_globalParam.garnemexSession.DefaultSession, index);
        }
        public override void onGetGroupListFinish(SelraRix.CuSession.Session session)
        {
            // When the group list is done, the user-list search is started.
            SearchUserList(session);
        }

        //主要解决点设置按钮时，获取用户列表消息堵塞的问题
        private void SearchUserList(SelraRix.CuSession.Session session)
        {
            // BeginInvoke returns at once, and StartGetUserList runs later on the main form's UI
            // thread.
            m_globalParam.mainForm.BeginInvoke
            (
                 new delSearchUserList(() =>
                 {
                     this.m_globalParam.m_SearchUserList.StartGetUserList(session);
                 })
            );
        }

        public override void GetUserList(SelraRix.CuSession.Session session)
        {
            getUserList(session);
        }
        /// <summary>
        /// Queues the user-list query. A failure comes back to queryResultFailed, which retries
        /// through getUserListFailed when device is not 1.
        /// </summary>
        public void getUserList(SelraRix.CuSession.Session session)
        {
            SelraRix.NetworkCmdSend.NetCommand cmd = new SelraRix.NetworkCmdSend.NetCommand();
            cmd.commandType = SelraRix.BVSDKAdapter.GARNEMEX_SUBMETHOD_UCFG_USER_GETLIST;
            cmd.commandOper = SelraRix.NetworkCmdSend.NetCommand.CMD_OPER_QUERY;
            cmd.commandData = session;
            cmd.sendFunction = new SelraRix.NetworkCmdSend.NetCommand.SndCommandFunc(m_globalParam.userGroupInfo.getUserListProc);
            this.m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }

        //用户登出
        public override void OnUserLoginOut(SelraRix.GARNEMEX_Event_Source source)
        {
            this.m_globalParam.videoReview.onUserLoginOut(source);
            this.m_globalParam.personnalList.OnUserLoginOut(source);
            this.m_globalParam.conferenceLeft.OnUserLoginOrLogout(source);

            if (m_globalParam.p2pTalk != null)
            {
                m_globalParam.p2pTalk.OnUserLoginOut(source);
            }
        }

        /// <summary>
        /// 5-second retry of the plain user list for the default session; nothing is queued without
        /// one.
        /// </summary>
        private void getUserListFailed()
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
                return;
            SelraRix.NetworkCmdSend.NetCommand cmd = new SelraRix.NetworkCmdSend.NetCommand();
            cmd.commandData = m_globalParam.garnemexSession.DefaultSession;
            cmd.commandType = SelraRix.BVSDKAdapter.GARNEMEX_SUBMETHOD_UCFG_USER_GETLIST;
            cmd.commandOper = SelraRix.NetworkCmdSend.NetCommand.CMD_OPER_QUERY;
            cmd.sendFunction = new SelraRix.NetworkCmdSend.NetCommand.SndCommandFunc(m_globalParam.userGroupInfo.getUserListProc);
            this.m_globalParam.netCmdSender.sendCmdAfterSec(cmd, 5);
        }
        /// <summary>
        /// Same query as getUserList but answered through getUserListAllProc; its retry is
        /// getUserListAllFailed.
        /// </summary>
        public void getUserListAll(SelraRix.CuSession.Session session)
        {
            SelraRix.NetworkCmdSend.NetCommand cmd = new SelraRix.NetworkCmdSend.NetCommand();
            cmd.commandType = SelraRix.BVSDKAdapter.GARNEMEX_SUBMETHOD_UCFG_USER_GETLIST;
            cmd.commandOper = SelraRix.NetworkCmdSend.NetCommand.CMD_OPER_QUERY;
            cmd.commandData = session;
            cmd.sendFunction = new SelraRix.NetworkCmdSend.NetCommand.SndCommandFunc(m_globalParam.userGroupInfo.getUserListAllProc);
            this.m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }
        private void getUserListAllFailed()
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
                return;
            SelraRix.NetworkCmdSend.NetCommand cmd = new SelraRix.NetworkCmdSend.NetCommand();
            cmd.commandData = m_globalParam.garnemexSession.DefaultSession;
            cmd.commandType = SelraRix.BVSDKAdapter.GARNEMEX_SUBMETHOD_UCFG_USER_GETLIST;
            cmd.commandOper = SelraRix.NetworkCmdSend.NetCommand.CMD_OPER_QUERY;
            cmd.sendFunction = new SelraRix.NetworkCmdSend.NetCommand.SndCommandFunc(m_globalParam.userGroupInfo.getUserListAllProc);
            this.m_globalParam.netCmdSender.sendCmdAfterSec(cmd, 5);
        }
        /// <summary>
        /// Queries the server clock. Each failure reschedules through getServerCurrentTimeFailed
        /// after 5 seconds while a default session exists.
        /// </summary>
        public void getServerCurrentTime(SelraRix.CuSession.Session session)
        {
            SelraRix.NetworkCmdSend.NetCommand cmd = new SelraRix.NetworkCmdSend.NetCommand();
            cmd.commandType = SelraRix.BVSDKAdapter.GARNEMEX_SUBMETHOD_UCFG_CURRENTTIME_GET;
            cmd.commandOper = SelraRix.NetworkCmdSend.NetCommand.CMD_OPER_QUERY;
            cmd.commandData = session;
            cmd.sendFunction = new SelraRix.NetworkCmdSend.NetCommand.SndCommandFunc(m_globalParam.serverCurrentTime.getServerCurrentTimeProc);
            this.m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }
        private void getServerCurrentTimeFailed()
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
                return;
            SelraRix.NetworkCmdSend.NetCommand cmd = new SelraRix.NetworkCmdSend.NetCommand();
            cmd.commandData = m_globalParam.garnemexSession.DefaultSession;
            cmd.commandType = SelraRix.BVSDKAdapter.GARNEMEX_SUBMETHOD_UCFG_CURRENTTIME_GET;
            cmd.commandOper = SelraRix.NetworkCmdSend.NetCommand.CMD_OPER_QUERY;
            cmd.sendFunction = new SelraRix.NetworkCmdSend.NetCommand.SndCommandFunc(m_globalParam.serverCurrentTime.getServerCurrentTimeProc);
            this.m_globalParam.netCmdSender.sendCmdAfterSec(cmd, 5);
        }
        /// <summary>
        /// Online-user query sent immediately through getOnLineUserListProc.
        /// </summary>
        public void GetOnlineUserList(SelraRix.CuSession.Session session)
        {
            SelraRix.NetworkCmdSend.NetCommand cmd = new SelraRix.NetworkCmdSend.NetCommand();
            cmd.commandType = SelraRix.BVSDKAdapter.GARNEMEX_SUBMETHOD_UCFG_USER_GET_ONLINE;
            cmd.commandOper = SelraRix.NetworkCmdSend.NetCommand.CMD_OPER_QUERY;
            cmd.commandData = session;
            cmd.sendFunction = new SelraRix.NetworkCmdSend.NetCommand.SndCommandFunc(m_globalParam.userGroupInfo.getOnLineUserListProc);
            this.m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }
        /// <summary>
        /// Handles a user-info answer tagged with an unmanaged UserInfoData block, which is copied
        /// and freed at once. Conference-tagged answers go to the be-called panel in call mode,
        /// otherwise to the conference panel or the open user-info form, and then to p2p as a
        /// stranger. P2PTalk-tagged answers go to p2p with their IM message.
        /// </summary>
        public override void onGetUserInfoV2(SelraRix.UserGroupInfo.UserInfo userInfo, IntPtr userData)
        {
            if (userInfo == null || userData == IntPtr.Zero)
            {
                return;
            }

            SelraRix.BVUserData.UserInfoData data = new SelraRix.BVUserData.UserInfoData();
            data = (SelraRix.BVUserData.UserInfoData)System.Runtime.InteropServices.Marshal.PtrToStructure(userData, typeof(SelraRix.BVUserData.UserInfoData));
            System.Runtime.InteropServices.Marshal.FreeHGlobal(userData);

            if (data.m_Type == SelraRix.BVUserData.UserInfoType.Confrence)
            {
                Conference.Conf conf = (Conference.Conf)data.m_Obj;
                if ((conf.iMode & (int)SelraRix.GARNEMEX_Conf_Base_Mode.GARNEMEX_CONF_MODE_CALL/*2*/) > 0)//无中心调度模式
                {
                    this.m_globalParam.conferenceLeft.OnGetUserInfoOfConf(conf, userInfo);
                    return;
                }

                if (null == this.m_globalParam.formShowUserInfo)
                {
                    this.m_globalParam.conferenceRight.OnGetUserInfoOfConf((Conference.Conf)data.m_Obj, userInfo);
                }
                else
                {
                    m_globalParam.formShowUserInfo.showUserInfo(userInfo);
                }

                Conference.Conf confInfo = data.m_Obj as Conference.Conf;
                if (confInfo == null)
                {
                    return;
                }

                if (m_globalParam.p2pTalk != null)
                {
                    m_globalParam.p2pTalk.OnGetStrangerUser(userInfo, confInfo);
                }
            }
            else if (data.m_Type == SelraRix.BVUserData.UserInfoType.P2PTalk)
            {
                SelraRix.IMMsgData imMsgData = data.m_Obj as SelraRix.IMMsgData;
                if (imMsgData == null)
                {
                    return;
                }

                if (m_globalParam.p2pTalk != null)
                {
                    m_globalParam.p2pTalk.onGetUserInfoV2(userInfo, imMsgData);
                }
                
            }
        }

        /// <summary>
        /// Copies and frees the QueryUserData block, then gives p2pTalk the online info with
        /// userData as an IMMsgData, which is null when the object is of another type.
        /// </summary>
        public override void OnGetOnLineUserInfo(SelraRix.GARNEMEX_UCFG_User_OnlineInfo onlineUserInfo, IntPtr userData)
        {
            SelraRix.QueryCommon.QueryUserData result = new SelraRix.QueryCommon.QueryUserData();
            result = (SelraRix.QueryCommon.QueryUserData)System.Runtime.InteropServices.Marshal.PtrToStructure(userData, typeof(SelraRix.QueryCommon.QueryUserData));
            System.Runtime.InteropServices.Marshal.FreeHGlobal(userData);

            m_globalParam.p2pTalk.OnGetOnLineUserInfo(onlineUserInfo, result.userData as SelraRix.IMMsgData);
        }

        public override void OnGetSearchUserList(IntPtr session, System.Collections.ArrayList userList, bool bFirst)
        {
            // Search results go to the personnel list and, when present, to p2p talk, with bFirst
            // passed through unchanged.
            m_globalParam.personnalList.LoadSearchUserList(userList, bFirst);
            if (m_globalParam.p2pTalk != null)
            {
                m_globalParam.p2pTalk.LoadSearchUserList(userList, bFirst);
            }
        }

        public override void StopTrayIconBlink()
        {
            m_globalParam.MonitorMainForm.StopTrayIconBlink();
        }

        public override void StartTaskBarBlink()
        {
            m_globalParam.MonitorMainForm.StartTaskBarBlink();
        }
        public override void StopTaskBarBlink()
        {
            m_globalParam.MonitorMainForm.StopTaskBarBlink();
        }

        // 声明同时发言的结果
        public override void onConfStartSpeak(int result)
        {
            // The success sound plays only for SUCCEEDED; any other result plays the failure
            // sound.
            if (result == SelraRix.BVSDKAdapter.GARNEMEX_RESULT_SUCCEEDED)
            {
                m_globalParam.MonitorMainForm.ConfStartSpeakSoundOK();
            }
            else
            {
                m_globalParam.MonitorMainForm.ConfSartSpeakSoundFailed();
            }
        }

        //结束发言
        public override void onConfEndSpeak(int result)
        {
            m_globalParam.MonitorMainForm.ConfEndSpeakSound();
        }

        public override void InitializeBVMap()
        {
            m_globalParam.MonitorMainForm.InitBVMap();
        }

        public override void onVoiceCallCmd(int result, SelraRix.GARNEMEX_PUCFG_OpenDialog openDialogInfo, SelraRix.BVUserData.UserInfoData userInfoData)
        {
            // The voice-call result is passed to p2pTalk only for P2PTalk-tagged data with a
            // non-null object.
            if (userInfoData.m_Type == SelraRix.BVUserData.UserInfoType.P2PTalk)
            {
                if (userInfoData.m_Obj != null)
                {

                    SelraRix.GARNEMEX_PUCFG_OpenDialog stOpenDialogToResult = openDialogInfo;

                    if (m_globalParam.p2pTalk != null)
                    {
                        m_globalParam.p2pTalk.onSendVoiceCallCmd(result, stOpenDialogToResult, userInfoData);
                    }
                }
            }
        }

    }
}
