/*
 * Keeps the client's server sessions and, under each, the tree of devices (Pu) and channels,
 * updating them from SDK callbacks and several System.Threading timers. login builds a Session and
 * calls the native layer with SessionEventHandler callbacks. onLoginOk, onLoginFailed and
 * onServerDisconnect then set the session status and, through loginRetry and a relogin timer,
 * repeat the login. Device data arrives through onGetPuList, onGetPuChannelInfo and the search
 * handlers; these rebuild each Pu's channels and hand open playback dialogs to the new Channel
 * objects. onNotifyChannelInfo applies online, offline and channel changes and queues devices for
 * a batched UI notify. Timer callbacks run on pool threads and are passed to mainForm with
 * BeginInvoke, except the PTZ timer, which works on its list directly.
 */
using System;
using System.Xml;
using System.Collections;
using System.Threading;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace SelraRix
{
    /// <summary>
    /// Holds the list of Session objects, each with its Pu list, plus the state of the relogin,
    /// device-retry, notify and PTZ timers. Nearly every public handler first maps the native
    /// session handle to a Session with getSession and returns quietly when none matches.
    /// </summary>
    public class CuSession : System.IDisposable
    {
        /// <summary>
        /// Session objects, searched linearly by handle or by name. login clears the list before
        /// adding a newly created session, so that path leaves at most one entry.
        /// </summary>
        private ArrayList m_alSession;
        private readonly GlobalParam m_globalParam;

        /// <summary>
        /// Created once in the constructor; its server_OnEvent and cu_OnCommand members are the
        /// callbacks handed to the native login call.
        /// </summary>
        private SessionEventHandler m_sessionEventHandler = null;

        public SessionEventHandler SessionEvent
        {
            get { return m_sessionEventHandler; }
        }

        /// <summary>
        /// Non-null only while relogin attempts are scheduled, which is exactly what SessionOnRetry
        /// reports. m_loginRetryCount counts attempts made by procRelogin and is cleared on a
        /// successful login or when retries run out.
        /// </summary>
        private System.Threading.Timer m_loginRetryTimer =null;
        private int m_loginRetryCount = 0;
        private OnDelegate deleRelogin;
        /// <summary>
        /// Set when a failed login or a disconnect should lead to a relogin, and passed to
        /// cuToInterface.onSessionLoginFailed. logout, onLoginOk and clearResource clear it.
        /// </summary>
        private bool m_serverOnRetry = false;

        /// <summary>
        /// Gate read by onServerDisconnect. NotAllowRetry turns off both the disconnect message and
        /// the relogin; onLoginOk turns it back on.
        /// </summary>
        private bool m_bAllowRetry = true;

        #region 重试设备
        /// <summary>
        /// Periodic timer for device-dialog retry. onGetPuList, the search handler or
        /// HandleOfflinePu start it with an immediate first tick, and procPuRetry stops it.
        /// m_puRetryCounter counts its ticks.
        /// </summary>
        private System.Threading.Timer m_puRetryTimer =null;
        private int m_puRetryCounter = 0;
        private OnDelegate delePuRetry;

        /// <summary>
        /// A pending PTZ attribute request: the channel asked about, its PTZ index and the number
        /// of seconds it has waited. getPTZTimerProc advances the wait and drops the entry after
        /// 60.
        /// </summary>
        struct GetPTZ
        {
            public Channel channel;
            public int PTZidx;
            public int time;
        }

        #endregion

        #region 获取PTZ参数周期检查定时器
        
        /// <summary>
        /// Created together with m_getPTZTimer on the first getPTZPreset call. The timer disposes
        /// itself once it finds this list empty at a tick.
        /// </summary>
        private ArrayList m_getPTZList = null;
        private System.Threading.Timer m_getPTZTimer = null;
        #endregion
      
        #region 通知定时器
        /// <summary>
        /// Ticks every second from construction on. m_notifyTimerTickCount decides whether a tick
        /// does anything; the STOP_NOTIFY_TIMER value means idle.
        /// </summary>
        private System.Threading.Timer m_notifyTimer =null;
        private int m_notifyTimerTickCount = 0;
        /// <summary>
        /// Marks an idle notify batch. Any value from 0 upward counts the ticks since the batch
        /// began.
        /// </summary>
        private const int STOP_NOTIFY_TIMER = -1;
        private delegate void MainFormDelegate(IntPtr session);
        private delegate void OnDelegate();
        private OnDelegate onNotifyTick;
        /// <summary>
        /// Devices changed by notifications since the last flush. procNotifyTick hands a copy to
        /// the UI and empties this list.
        /// </summary>
        private ArrayList m_notifyPu;
        #endregion

        /// <summary>
        /// Starts the notify timer at once (due 0, period 1000 ms) but sets the tick count to the
        /// stop value. Ticks therefore return at once until onNotifyChannelInfo opens a batch.
        /// </summary>
        public CuSession(GlobalParam globalParam)
        {
            m_globalParam = globalParam;
            m_alSession = new ArrayList();
            m_sessionEventHandler = new SessionEventHandler(globalParam);
          
            m_notifyTimer = new System.Threading.Timer(new TimerCallback(notifyTick));
            m_notifyTimer.Change(0, 1000);

            m_notifyPu = new ArrayList();
            m_notifyTimerTickCount = STOP_NOTIFY_TIMER;
            m_loginRetryCount = 0;

            m_serverOnRetry = false;
            m_bAllowRetry = true;
        }

        /// <summary>
        /// Logs out each listed session and swallows errors, so one failing session does not stop
        /// the rest. The sessions stay in the list. Afterwards a logout record naming the
        /// configured server is written.
        /// </summary>
        public void Dispose()
        {
            #region 退出时所有登录的会话退出
            for (int i = 0; i < m_alSession.Count; i++) 
            {
                Session session = (Session)m_alSession[i];
                try
                {
                    logout(session);
                }
                catch
                {
                }
            }
            #endregion
            writeLogoutRecord();
        }


        #region 登录管理域名

        /// <summary>
        /// 分别配置各个服务器的IP，端口等，传入参数
        /// </summary>
        public void login(string serverIp, int serverPort, string usrName, string usrPsw, string ukeyid, string ukeycode)
        {
            // Sessions are keyed by the name BVSDKAdapter.SessionName builds from ip and port. An
            // unknown server replaces the whole list with one fresh Session whose handle starts as
            // IntPtr.Zero. A known server reuses its Session, Pu list included.
            Session session = getSession(BVSDKAdapter.SessionName(serverIp, serverPort));
            if (session == null)
            {
                session = new Session();
                session.session = IntPtr.Zero;
                session.port = serverPort;
                session.ip = serverIp;
                session.userName = usrName;

                m_alSession.Clear();
                m_alSession.Add(session);
            }

            try
            {
                // The parameter struct is filled on every call; iSize carries its marshalled size
                // for the native side.
                GARNEMEX_ServerParam serverParam = new GARNEMEX_ServerParam();
                serverParam.iSize = Marshal.SizeOf(typeof(GARNEMEX_ServerParam));
                // Manager and Monitor builds send different client id and user agent strings. The
                // chosen id is stored in session.cuId after the call.
                if (m_globalParam.componentType == GlobalParam.ComponentType.Manager)
                {
                    serverParam.szClientID = "CU_02";
                    serverParam.szUserAgent = "CU_Manager";
                }
                else
                {
                    serverParam.szClientID = "CU_01";
                    serverParam.szUserAgent = "CU_Monitor";
                }
                serverParam.szServerAddr = serverIp;
                serverParam.iServerPort = serverPort;
                serverParam.iCmdProtoType = 0;
                serverParam.szUserName = usrName;
                serverParam.szPassword = usrPsw;
                // The timeout is configured in seconds and passed in milliseconds, so 10 becomes
                // 10000.
                serverParam.iTimeOut = m_globalParam.config.ServerTimeoutSec * 1000;
                // Null ukey values become empty strings before the struct is marshalled.
                serverParam.szUkeyID = ukeyid == null ? "" : ukeyid;
                serverParam.szUkeyCode = ukeycode == null ? "" : ukeycode;

                // session.session is passed by ref, so the native login writes its handle into the
                // Session; later callbacks find the Session by that handle through
                // getSession(IntPtr). The value FAILED returns is discarded, so only an exception
                // from this call reaches the catch.
                BVSDKAdapter.FAILED(BVSDKAdapter.ManagedLayer_CuLogin(m_globalParam.garnemexSdkHandle, ref session.session, ref serverParam,
                                                                      m_sessionEventHandler.server_OnEvent, m_sessionEventHandler.cu_OnCommand));

                // Reached only when the login call did not throw.
                session.cuId = serverParam.szClientID;
            }
            catch (Exception)
            {
                // Any exception shows a localized failure message naming the server and tells the
                // UI the login failed, passing the current retry flag. The Session stays in the
                // list.
                string msg = MultiLanguage.ConvertDynamicString("CuSession_LoginFail") + ":";
                m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(msg + BVSDKAdapter.SessionName(serverIp, serverPort)), CuToInterface.SHOW_MSG_TYPE.SHOW);
                m_globalParam.cuToInterface.onSessionLoginFailed(m_serverOnRetry);
            }
        }


        /// <summary>
        /// 重登录
        /// </summary>
        /// 
        private void procRelogin()
        {
            // Runs on the UI thread, queued by reloginTimer. Missing ukey values are normalized in
            // GlobalParam itself. It then logs in again with the configured server, user and
            // memorized password.
            if (m_globalParam.strUkeyID == null)
            {
                m_globalParam.strUkeyID = "";
            }

            if (m_globalParam.strUkeyCode == null)
            {
                m_globalParam.strUkeyCode = "";
            }
            login(m_globalParam.config.LoginIp, m_globalParam.config.LoginPort,
                m_globalParam.config.LoginUsrName, m_globalParam.config.m_memorizedPassword, m_globalParam.strUkeyID, m_globalParam.strUkeyCode);

            // The count rises after each attempt, and the timer stops on the attempt that pushes
            // it past ServerRetryTimes. With 3, attempts 1 to 4 run and the fourth releases the
            // timer. A success in between goes through onLoginOk, which zeroes the count and
            // releases the timer itself.
            m_loginRetryCount++;
            Console.WriteLine("procRelogin执行第{0}次", m_loginRetryCount);
            if (m_loginRetryCount > m_globalParam.config.ServerRetryTimes)
            {
                Console.WriteLine("注销timer");
                releaseReloginTimer();
            }
        }



        /// <summary>
        /// Pool-thread callback. It does nothing until mainForm exists with a window handle;
        /// otherwise it queues procRelogin on the UI thread with BeginInvoke. The delegate is
        /// created once and cached.
        /// </summary>
        private void reloginTimer(Object state)
        {
            if ((m_globalParam.mainForm != null) && (m_globalParam.mainForm.IsHandleCreated))
            {
                if (deleRelogin == null)
                {
                    deleRelogin = new OnDelegate(this.procRelogin);
                }
                m_globalParam.mainForm.BeginInvoke(deleRelogin);
            }
        }

        /// <summary>
        /// True exactly while a relogin timer exists, from loginRetry until release by success,
        /// exhaustion or clearResource.
        /// </summary>
        public bool SessionOnRetry
        {
            get
            {
                return (m_loginRetryTimer != null);
            }
        }

        /// <summary>
        /// Turns off relogin and the disconnect message for the next disconnect. onLoginOk calls
        /// AllowRetry, so the setting lasts only until the next successful login.
        /// </summary>
        public void NotAllowRetry()
        { 
            m_bAllowRetry = false;
        }

        public void AllowRetry()
        {
            m_bAllowRetry = true;
        }

        public bool IsAllowRetry()
        {
            return m_bAllowRetry;
        }

        /// <summary>
        /// Repeat calls do nothing once the field is null. Nulling the field also makes
        /// SessionOnRetry report false.
        /// </summary>
        public void releaseReloginTimer()
        {
          if (m_loginRetryTimer != null)
            {
                m_loginRetryTimer.Dispose();
                m_loginRetryTimer = null;
            }
        }

        /// <summary>
        /// Replaces any existing relogin timer, so only one schedule runs. Due time and period both
        /// come from ServerRetryInterval in seconds, so the first attempt waits a full interval: 5
        /// gives attempts at 5000 ms, 10000 ms and so on.
        /// </summary>
        public void loginRetry()
        {
            releaseReloginTimer();
            m_loginRetryTimer = new System.Threading.Timer(this.reloginTimer);
            m_loginRetryTimer.Change(m_globalParam.config.ServerRetryInterval * 1000, m_globalParam.config.ServerRetryInterval * 1000);
        }


        /// <summary>
        /// 退出登录
        /// </summary>
        public void logout(string serverIp, int serverPort)
        {
            // Unknown servers are ignored. A known session is logged out and then removed from the
            // list, so it no longer resolves by name or by handle.
            Session session = getSession(BVSDKAdapter.SessionName(serverIp, serverPort));
            if (session != null)
            {
                logout(session);
                m_alSession.Remove(session);
            }
        }

        /// <summary>
        /// Marks the session down and clears the retry flag first, so handlers running during
        /// logout see it offline. The session's dialogs are cleared before the native logout, and
        /// mainForm.OnLoginOut runs only when the SDK reports success.
        /// </summary>
        private void logout(Session session)
        {
            session.status = false;
            m_serverOnRetry = false;

            m_globalParam.garnemexDialog.onLogoutClearDialog(session);

            if (BVSDKAdapter.SUCCEEDED(
                BVSDKAdapter.ManagedLayer_CuLogout(m_globalParam.garnemexSdkHandle, session.session)))
            {
                m_globalParam.mainForm.OnLoginOut(session.session);
            }
        }
        #endregion

        #region 查询接口
        /// <summary>
        /// Returns the live list, not a copy; callers that change it change the set of sessions.
        /// </summary>
        public ArrayList SessionList
        {
            get { return m_alSession; }
        }

        /// <summary>
        /// Both list properties resolve the default session from the configured login ip and port
        /// and return null when that session is not in the list.
        /// </summary>
        public ArrayList PuList
        {
            get
            {
                Session session = getSession(DefaultSessionName);
                if (session != null)
                {
                    return session.puList;
                }
                return null;
            }
        }

        public ArrayList UAList
        {
            get
            {
                Session session = getSession(DefaultSessionName);
                if (session != null)
                {
                    return session.uaList;
                }
                return null;
            }
        }
        #endregion

        #region Socket数据包处理域名

        /// <summary>
        /// Takes a NetworkCmdSend.NetCommand whose commandData is the Session; any other payload
        /// fails the casts. iRes keeps its preset value unless a default session exists, in which
        /// case the native pu-list request is sent for the passed session.
        /// </summary>
        public Object getPuList(Object obj)
        {
            Session session = (Session)((NetworkCmdSend.NetCommand)obj).commandData;
            int iRes = unchecked((int)0xffff0000);
            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                iRes = BVSDKAdapter.ManagedLayer_CuGetPuList(m_globalParam.garnemexSdkHandle, session.session, 0);
            }

            // On success the cached device list is emptied, and onGetPuList later adds devices to
            // it. On failure a message is shown and 10002 is returned instead of 0.
            if (BVSDKAdapter.SUCCEEDED(iRes))
            {
                session.puList.Clear();
            }
            else
            {
                string msg = MultiLanguage.ConvertDynamicString("CuSession_GetPuListFail");
                m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(msg), CuToInterface.SHOW_MSG_TYPE.SHOW);
                return 10002;
            }
            return 0;
        }


        /// <summary>
        /// Returns 10002 only when the native device-info request fails; a missing default session
        /// and a success both return 10001. The device id goes to the SDK as UTF-8 bytes, and the
        /// handle comes from the Pu's parent session.
        /// </summary>
        public Object getPuDeviceInfo(Object obj)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return 10001;
            }

            Pu pu = (Pu)((NetworkCmdSend.NetCommand)obj).commandData;
            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuGetPuDeviceInfo(m_globalParam.garnemexSdkHandle, pu.parent.session,
                System.Text.Encoding.UTF8.GetBytes(pu.id), 0)))
            {
                return 10002;
            }
            return 10001;
        }

        /// <summary>
        /// Login info is saved before the session lookup, so it is saved even when the handle
        /// matches no Session. The Session is found through garnemexSession, not through this
        /// object's own getSession.
        /// </summary>
        public void onLoginOk(IntPtr session)
        {
            m_globalParam.loginForm.saveLoginInfo();

#region 设置登陆状态
            Session currentSession = m_globalParam.garnemexSession.getSession(session);
            if (currentSession == null)
            {
                return;
            }
            // Success ends any relogin cycle: the timer is released, the attempt count is zeroed
            // and retry permission is restored.
            releaseReloginTimer();
            currentSession.status = true;

            m_loginRetryCount = 0;
            m_serverOnRetry = false;
            AllowRetry();

            // If fetching session info fails, alias, id and applier id keep their old values and
            // sessionInfo stays default. The version check below therefore falls back to an empty
            // string.
            GARNEMEX_SessionInfo sessionInfo = new GARNEMEX_SessionInfo(); ;
            if (BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuGetSessionInfo(m_globalParam.garnemexSdkHandle, session, ref sessionInfo)))
            {
                currentSession.Alias = sessionInfo.szServerName;
                currentSession.id = sessionInfo.szServerID;
                currentSession.applyId = sessionInfo.iApplierID;
            }

            // Results held for manual device search and config-message search are cleared at every
            // login.
            m_globalParam.m_SearchPuListManual.ClearResource();
            m_globalParam.m_SearchConfMsg.ClearData();
#endregion

            // The UI learns of the login before the event record is written and before mainForm is
            // notified last.
            m_globalParam.cuToInterface.onSessionLoginOk(currentSession);

            {
                // The login event is only written (WRITE), not shown. It is tagged as a system
                // Login event from the server, with the configured user name.
                SelraRix.Event.EventRecord evt = new SelraRix.Event.EventRecord(MultiLanguage.ConvertDynamicString("CuSession_LoginServerSuccess") + ":" + currentSession.Alias);
                evt.mainType = Event.MainEventType.System;
                evt.sessionName = currentSession.Name;
                evt.source = SelraRix.Event.EventSource.Server;
                evt.subType = (int)Event.SystemEvent.Login;
                evt.usrName = m_globalParam.config.LoginUsrName;
                m_globalParam.cuToInterface.showMessageBox(evt, CuToInterface.SHOW_MSG_TYPE.WRITE);
            }

            // bIsServerC is true when the version string contains, anywhere, three single digits
            // joined by dots, whitespace, the letter c in either case, whitespace, then a 4-2-2
            // digit group joined by hyphens.
            m_globalParam.bIsServerC = Regex.IsMatch(sessionInfo.szServerVersion ?? "", @"[0-9]\.[0-9]\.[0-9]\s[c]\s[0-9]{4}\-[0-9]{2}\-[0-9]{2}",
                        RegexOptions.IgnoreCase);

            m_globalParam.mainForm.OnLoginOK(session);       
        }


        /// <summary>
        /// Unknown handles are ignored. A pending connect handle in GlobalParam is cleared, and the
        /// shown message gives the session name with the SDK error converted to text.
        /// </summary>
        public void onLoginFailed(IntPtr session, int errorCode)
        {
            Session currentSession = getSession(session);
            if (currentSession == null)
            {
                return;
            }

            if (m_globalParam.pConnectHandle != IntPtr.Zero)
            {
                m_globalParam.pConnectHandle = IntPtr.Zero;
            }

            string msg = " " + MultiLanguage.ConvertDynamicString("CuSession_LoginFail") + ":";
            m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(currentSession.Name + msg + BVSDKAdapter.ConvertResultToString(errorCode, BVSDKAdapter.EScenes.COMMON)), CuToInterface.SHOW_MSG_TYPE.SHOW);

            currentSession.status = false;

            string strAgain = MultiLanguage.ConvertString("FormMonitorMain", "SERVER_AGAIN_CONNECT", "服务器断线重连...");

            // bServerRetry can only turn the retry flag on here; a true value left by an earlier
            // disconnect or failure stays true.
            if (m_globalParam.bServerRetry == true)
            {
                m_serverOnRetry = true;
            }           

            m_globalParam.cuToInterface.onSessionLoginFailed(m_serverOnRetry);
            // A relogin needs both ServerRetry in config and the retry flag. ServerRetryTimes 0
            // means no limit. Otherwise a retry is scheduled while the count is at most the limit:
            // with limit 3, count 3 retries and count 4 gives up.
            if (m_globalParam.config.ServerRetry && m_serverOnRetry==true)
            {
                if ((m_globalParam.config.ServerRetryTimes == 0) || (m_globalParam.config.ServerRetryTimes >= m_loginRetryCount))
                {
                    loginRetry();
                }
                else
                {
                    // Giving up shows a timeout message with the session alias, asks the UI to
                    // reinitialize for this session name and zeroes the count, so a later cycle
                    // starts from scratch.
                    string msgErr = MultiLanguage.ConvertDynamicString("CuSession_ConnServerOvertime") + ".";
                    m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(msgErr + currentSession.Alias), CuToInterface.SHOW_MSG_TYPE.SHOW);

                    m_globalParam.cuToInterface.reInit(currentSession.Name);
                    m_loginRetryCount = 0;
                }
            }
        }

        /// <summary>
        /// Tells the interface and the main form, then writes the logout record from the configured
        /// server address.
        /// </summary>
        public void onLogoutOk(IntPtr session)
        {
            m_globalParam.cuToInterface.sessionLogoutOk();
            m_globalParam.mainForm.OnLoginOut(session);

            writeLogoutRecord();
        }


        /// <summary>
        /// Builds the record from the configured login ip and port rather than from a Session, so
        /// Dispose can call it whatever the list holds. It returns early when GlobalParam or its
        /// interface object is missing.
        /// </summary>
        private void writeLogoutRecord()
        {
            if (m_globalParam == null || m_globalParam.cuToInterface == null)
            {
                return;
            }
            SelraRix.Event.EventRecord evt = new SelraRix.Event.EventRecord(MultiLanguage.ConvertDynamicString("CuSession_LoginOutServer") + ":" + BVSDKAdapter.SessionName(m_globalParam.config.LoginIp, m_globalParam.config.LoginPort));
            evt.mainType = Event.MainEventType.System;
            evt.sessionName = BVSDKAdapter.SessionName(m_globalParam.config.LoginIp, m_globalParam.config.LoginPort);
            evt.source = SelraRix.Event.EventSource.Server;
            evt.subType = (int)Event.SystemEvent.Logout;
            evt.usrName = m_globalParam.config.LoginUsrName;
            m_globalParam.cuToInterface.showMessageBox(evt, CuToInterface.SHOW_MSG_TYPE.WRITE);
        }

        public bool ServerOnRetry
        {
          get { return m_serverOnRetry; }
        }

        /// <summary>
        /// Skipped entirely while mainForm has no window handle. Otherwise the UI is told the
        /// session logged out before any retry decision is made.
        /// </summary>
        public void onServerDisconnect(IntPtr session, int errorCode)
        {
            if (m_globalParam.mainForm.IsHandleCreated == false)
            {
                return;
            }
            Session currentSession = getSession(session);
            if (currentSession == null)
            {
                return;
            }

            m_globalParam.cuToInterface.sessionLogoutOk();
            string strServer = MultiLanguage.ConvertDynamicString("CuSession_Server");
            string strGetOut = MultiLanguage.ConvertDynamicString("CuSession_OffLine") + ":";

            // With retry disallowed the disconnect is handled silently: no event is shown or
            // written.
            if (IsAllowRetry())
            {
                SelraRix.Event.EventRecord evt = new SelraRix.Event.EventRecord(strServer + currentSession.Name + strGetOut + BVSDKAdapter.ConvertResultToString(errorCode, BVSDKAdapter.EScenes.COMMON));
                evt.mainType = Event.MainEventType.System;
                evt.sessionName = currentSession.Name;
                evt.source = SelraRix.Event.EventSource.Server;
                evt.subType = (int)Event.SystemEvent.ServerDisconnect;
                evt.usrName = m_globalParam.config.LoginUsrName;
                m_globalParam.cuToInterface.showMessageBox(evt, CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
            }

            m_globalParam.mainForm.OnServerDisconnect(session);

            // Pu.onlineStatus reads parent.status, so clearing it here makes every device of the
            // session read offline at once.
            currentSession.status = false;
            m_globalParam.cuToInterface.onSessionDisconnect(currentSession);

            //判断重连标志是否为真
            if (m_globalParam.garnemexSession.IsAllowRetry() == false)
            {
                m_serverOnRetry = false;
            }
            // A relogin needs permission, ServerRetry and a count not above ServerRetryTimes. This
            // test has no unlimited case for 0, so a limit of 0 allows a retry only while the
            // count is 0.
            if (((m_globalParam.garnemexSession.IsAllowRetry() == true) && m_globalParam.config.ServerRetry) && (m_globalParam.config.ServerRetryTimes >= m_loginRetryCount))
            {
                //重连标志
                m_serverOnRetry = true;
                // Each dialog is flagged onRetry and its native handle set to zero, since handles
                // from the lost session no longer apply. The changed element is written back into
                // DialogList.
                loginRetry();
                //对话框的值一定要重置
                for (int i = 0; i < m_globalParam.garnemexDialog.DialogList.Count; ++i)
                {
                    CuDialog.Dialog dialog = (CuDialog.Dialog)m_globalParam.garnemexDialog.DialogList[i];
                    dialog.onRetry = true;
                    dialog.dialog = IntPtr.Zero;
                    m_globalParam.garnemexDialog.DialogList[i] = dialog;
                }
            }
            else
            {
                // Without a retry the UI is reinitialized and the Session removed, so later
                // callbacks carrying its handle are ignored.
                m_globalParam.cuToInterface.reInit(currentSession.Name);
                m_alSession.Remove(currentSession);
            }

            // Runs in both branches, after the session has been either kept for retry or removed.
            m_globalParam.garnemexDialog.onServerDisconnect(currentSession);
        }

        /// <summary>
        /// Drops all sessions and resets every timer and counter. The notify timer itself keeps
        /// ticking; setting its count to the stop value is what idles it. The PTZ list is emptied,
        /// and getPTZPreset builds a new one when it next creates the timer.
        /// </summary>
        public void clearResource()
        {
            m_alSession.Clear();
            if (m_getPTZList != null)
            {
                m_getPTZList.Clear();
            }
            if (m_getPTZTimer != null)
            {
                m_getPTZTimer.Dispose();
                m_getPTZTimer = null;
            }
            m_loginRetryCount = 0;

            if (m_loginRetryTimer != null)
            {
                m_loginRetryTimer.Dispose();
                m_loginRetryTimer = null;
            }

            m_notifyTimerTickCount = STOP_NOTIFY_TIMER;

            m_puRetryCounter = 0;
            if (m_puRetryTimer != null)
            {
                m_puRetryTimer.Dispose();
                m_puRetryTimer = null;
            }
            m_serverOnRetry = false;
        }

        /// <summary>
        /// Runs on the UI thread on each retry tick. It stops when device retry is off, no dialogs
        /// exist, no dialog still needs retry, or a positive PuRetryTimes is exceeded. With 3, four
        /// ticks raise the counter to 4 and the fifth tick stops; PuRetryTimes 0 sets no limit.
        /// </summary>
        private void procPuRetry()
        {
            if ((m_globalParam.config.PuRetry == false) ||
                (m_globalParam.garnemexDialog.DialogCount == 0) ||
                ((m_globalParam.config.PuRetryTimes > 0) && (m_puRetryCounter > m_globalParam.config.PuRetryTimes)) ||
                (m_globalParam.garnemexDialog.NeedRetryDialog == false))
            {
                // Stopping releases the timer, lets the dialog manager handle the timeout, then
                // reports pu-list completion for every session in the list.
                releaseRetryPuTimer();
                m_globalParam.garnemexDialog.onRetryDialogTimeout();

                for (int i = 0; i < m_alSession.Count; ++i)
                {
                    Session session = (Session)m_alSession[i];
                    m_globalParam.cuToInterface.onGetPuListFinish(session);
                }
            }
            else
            {
                m_puRetryCounter++;
            }
        }

        /// <summary>
        /// Same marshalling as reloginTimer: nothing runs without a created main form handle, and
        /// procPuRetry is queued on the UI thread through a cached delegate.
        /// </summary>
        private void retryPuTimer(Object state)
        {
            if ((m_globalParam.mainForm != null) && (m_globalParam.mainForm.IsHandleCreated))
            {
                if (delePuRetry == null)
                {
                    delePuRetry = new OnDelegate(this.procPuRetry);
                }
                m_globalParam.mainForm.BeginInvoke(delePuRetry);
            }
        }

        /// <summary>
        /// Repeat calls do nothing once the field is null. The next start in onGetPuList or
        /// HandleOfflinePu resets the counter.
        /// </summary>
        public void releaseRetryPuTimer()
        {
            if (m_puRetryTimer != null)
            {
                m_puRetryTimer.Dispose();
                m_puRetryTimer = null;
            }
        }

        #region  权限设置
        /// <summary>
        /// With no device or no current user nothing changes, and both permission flags keep the
        /// constructor's false. Admin group members and device admins get group permission at once,
        /// and the resource lists are not read.
        /// </summary>
        private void setCfgPermission(Pu pu)
        {
            if (pu == null || m_globalParam.currentUser == null)
            {
                return;
            }

            if (m_globalParam.currentUser != null)
            {
                if (m_globalParam.currentUser.groupInfo.id.Equals("Admin") ||
                    m_globalParam.currentUser.deviceAdmin)
                {
                    pu.groupConfigPermission = true;
                    return;
                }
            }

            // The first user resource whose puId matches the device id, ignoring case, sets the
            // user flag. Null entries are skipped and later matches are not read.
            for (int i = 0; i < m_globalParam.currentUser.resourceList.Count; ++i)
            {
                UserGroupInfo.ResourceInfo res = (UserGroupInfo.ResourceInfo)m_globalParam.currentUser.resourceList[i];
                if (res == null)
                {
                    continue;
                }
                if (res.puId.Equals(pu.id, StringComparison.CurrentCultureIgnoreCase))
                {
                    pu.userConfigPermission = res.config;
                    break;
                }
            }

            // Same search in the group's resource list, setting the group flag. ConfigPermission
            // ORs the two flags.
            for (int i = 0; i < m_globalParam.currentUser.groupInfo.resourceList.Count; ++i)
            {
                UserGroupInfo.ResourceInfo res = (UserGroupInfo.ResourceInfo)m_globalParam.currentUser.groupInfo.resourceList[i];
                if (res == null)
                {
                    continue;
                }
                if (res.puId.Equals(pu.id, StringComparison.CurrentCultureIgnoreCase))
                {
                    pu.groupConfigPermission = res.config;
                    break;
                }
            }
        }

        #endregion

        /// <summary>
        /// Handles one chunk of a session's device list. Only a percent of 100 or more runs the
        /// completion steps at the end. Known devices keep their Pu object and only have their
        /// state and channels rebuilt.
        /// </summary>
        public void onGetPuList(IntPtr session, SessionEventHandler.PuInfo[] puInfo, int percent)
        {
            Session currentSession = getSession(session);
            if (currentSession == null) 
            {
                return;
            }

            for (int i = 0; i < puInfo.Length; i++)
            {
                Pu pu = getPu(currentSession, puInfo[i].puChannelInfo.szPUID);
                if (pu == null)
                {
                    // A new Pu is added to the list before its fields are filled. Coordinates
                    // arrive as integers scaled by 1e7, so 1163912345 gives 116.3912345. A value
                    // that ValidLatLngValue rejects leaves the constructor's -200.
                    pu = new Pu(currentSession, puInfo[i].puChannelInfo);

                    currentSession.puList.Add(pu);
                    pu.id = puInfo[i].puChannelInfo.szPUID;
                    pu.Name = puInfo[i].puChannelInfo.szPUName.Replace("\n", "");

                    double lat = (puInfo[i].puChannelInfo.iLatitude) / (1e7);
                    if (BVMapAdapter.ValidLatLngValue(lat))
                    {
                        pu.position.dLat = lat;
                    }
                    double lng = (puInfo[i].puChannelInfo.iLongitude) / (1e7);
                    if (BVMapAdapter.ValidLatLngValue(lng))
                    {
                        pu.position.dLng = lng;
                    }

                    // The constructor's channel container is replaced by an empty one; DeviceCount
                    // is set again below from iChannelCount.
                    pu.channel = new PuDevice();

                    //设置权限
                    setCfgPermission(pu);
                }

                //更新服务器时间>
                pu.BootTime = puInfo[i].puChannelInfo.stBootTime;
                pu.OnlineTime = puInfo[i].puChannelInfo.stOnlineTime;

                pu.onlineStatus = (puInfo[i].puChannelInfo.iOnlineStatus == 1);

                // Both channel lists are emptied and rebuilt from this report, so every Channel
                // object is new after each report.
                pu.channel.deviceInfo.Clear();
                pu.serialInfo.deviceInfo.Clear();

                //将结构体中的通道数值赋给PU类的通道总数变量
                pu.channel.DeviceCount = puInfo[i].puChannelInfo.iChannelCount;

                setPuOnlineThrough(pu, puInfo[i].puChannelInfo);

                { 
                    for (int j = 0; j < puInfo[i].channels.Length; j++)
                    {
                        // Channel indexes inside the PU_CHN_TEXT range go to serialInfo and get no
                        // PTZ index and no dialog handoff; all other channels go to the main
                        // channel list.
                        if (puInfo[i].channels[j].iChannelIndex >= (int)GARNEMEX_EChannelType.PU_CHN_TEXT && puInfo[i].channels[j].iChannelIndex <= (int)GARNEMEX_EChannelType.PU_CHN_TEXT_END)
                        {
                            Channel channel = new Channel(pu);
                            pu.serialInfo.deviceInfo.Add(channel);
                            channel.channelName = puInfo[i].channels[j].szName;
                            setChannel(channel, puInfo[i].channels[j].iMediaDir, puInfo[i].channels[j].iChannelIndex);
                        }
                        else
                        {
                            Channel channel = new Channel(pu);
                            pu.channel.deviceInfo.Add(channel);           

                            channel.channelName = puInfo[i].channels[j].szName;
                            setChannel(channel, puInfo[i].channels[j].iMediaDir, puInfo[i].channels[j].iChannelIndex);
                            channel.PTZIdx = puInfo[i].channels[j].iPTZIndex;
                            //查找该通道是否正在播放，如果正在播放就设置相应的状态值
                            CuDialog.Dialog dlg = m_globalParam.garnemexDialog.getDialog(channel, CuDialog.EDlgOpenType.DEFAULT);
                            // setChannel runs before the dialog's flags are copied because the
                            // audioTrans and videoTrans setters force false when the channel lacks
                            // that capability. The open dialog is then pointed at the new Channel
                            // so it stops using the discarded one.
                            if (dlg != null)
                            {
                                channel.beginTrans = dlg.channel.beginTrans;
                                channel.audioTrans = dlg.channel.audioTrans;
                                channel.videoTrans = dlg.channel.videoTrans;
                                dlg.channel = channel;
                            }
                        }
                    }
                }
            }
            //是否正在进行对讲，并对通道对讲状态的操作
            if (m_globalParam.garnemexDialog.SpeakDialog != null)
            {
                // If a talk dialog exists, the Pu found by its channel's session name and device
                // id is marked as talking; nothing happens when no such Pu is listed.
                Pu pu = getPu(m_globalParam.garnemexDialog.SpeakDialog.channel.parent.parent.Name, m_globalParam.garnemexDialog.SpeakDialog.channel.parent.id);
                if (pu != null)
                {
                    pu.beginTalk = true;                  
                }
            }
            //如果还有重试对话框
            if ((m_globalParam.config.PuRetry) &&
                (m_globalParam.garnemexDialog.NeedRetryDialog == true))
            {
                // Pending retry dialogs are retried against the fresh list. The retry timer starts
                // with an immediate first tick if it is not running; a running timer keeps its
                // counter.
                m_globalParam.garnemexDialog.retryOnGetPuList();
                if (m_puRetryTimer == null)
                {
                    m_puRetryTimer = new System.Threading.Timer(this.retryPuTimer);
                    m_puRetryTimer.Change(0, m_globalParam.config.PuRetryInterval * 1000);
                    m_puRetryCounter = 0;
                }
            }
            if (percent >= 100)
            {
                // On completion the UI is told the list is done and the network sender gets a done
                // notice for the pu-list query. GPS dialogs whose handle is still zero are opened
                // for their devices, then all dialogs are validated.
                m_globalParam.cuToInterface.onGetPuListFinish(currentSession);
                NetworkCmdSend.NetCommand netCmd = new NetworkCmdSend.NetCommand();
                netCmd.commandData = currentSession;
                netCmd.pu = null;
                netCmd.commandType = BVSDKAdapter.GARNEMEX_SUBMETHOD_CUGET_PUINFO_LIST;
                netCmd.commandOper = NetworkCmdSend.NetCommand.CMD_OPER_QUERY;
                m_globalParam.netCmdSender.sendDone(netCmd);
                //GPS对话框开启
                for (int i = 0; i < m_globalParam.garnemexDialog.GpsDialogList.Count; i++)
                {
                    CuDialog.Dialog dialog = (CuDialog.Dialog)m_globalParam.garnemexDialog.GpsDialogList[i];
                    if (dialog.dialog == System.IntPtr.Zero)
                    {
                        m_globalParam.garnemexDialog.openGpsDialog(dialog.channel.parent);
                    }
                }
                m_globalParam.garnemexDialog.checkDialogValid();
            }
        }

        /// <summary>
        /// 设备上线-通过
        /// </summary>
        /// <param name="pu"></param>
        /// <param name="puChannelInfo"></param>
        private void setPuOnlineThrough(Pu pu, GARNEMEX_PUChannelInfo puChannelInfo)
        {
            // Offline devices always read UNKNOWN. Online devices map the reported iOnlineThrough
            // value to ETHERNET, WIFI or RADIO, and any other value to UNKNOWN.
            if (pu == null)
            {
                return;
            }

            pu.onlineThrough = "UNKNOWN";

            if (pu.onlineStatus)
            {
                switch ((EDEV_ONLINE_THROUGH)puChannelInfo.iOnlineThrough)
                {
                    case EDEV_ONLINE_THROUGH.EDT_ETHERNET:
                        pu.onlineThrough = "ETHERNET";
                        break;
                    case EDEV_ONLINE_THROUGH.EDT_WIFI:
                        pu.onlineThrough = "WIFI";
                        break;
                    case EDEV_ONLINE_THROUGH.EDT_RADIO:
                        pu.onlineThrough = "RADIO";
                        break;
                    default:
                        pu.onlineThrough = "UNKNOWN";
                        break;
                }
            }
        }

        /// <summary>
        /// Reverse of setPuOnlineThrough, writing into the struct passed by ref. The switch is
        /// case-sensitive, and any string other than the three names, UNKNOWN included, maps to
        /// EDT_UNKONWN.
        /// </summary>
        private void setPuChannelInfoThrough(Pu pu, ref GARNEMEX_PUChannelInfo puChannelInfo)
        {
            if (pu == null)
            {
                return;
            }
            switch (pu.onlineThrough)
            {
                case "ETHERNET":
                    puChannelInfo.iOnlineThrough = (int)EDEV_ONLINE_THROUGH.EDT_ETHERNET;
                    break;
                case "WIFI":
                    puChannelInfo.iOnlineThrough = (int)EDEV_ONLINE_THROUGH.EDT_WIFI;
                    break;
                case "RADIO":
                    puChannelInfo.iOnlineThrough = (int)EDEV_ONLINE_THROUGH.EDT_RADIO;
                    break;
                default:
                    puChannelInfo.iOnlineThrough = (int)EDEV_ONLINE_THROUGH.EDT_UNKONWN;
                    break;
            }
        }

        /// <summary>
        /// Both overloads send the request on the default session only and do nothing when it is
        /// missing. The id goes as UTF-8 bytes, and the native result code is not checked.
        /// </summary>
        public void getPuChannelInfo(string puId)
        {
            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                BVSDKAdapter.ManagedLayer_CuGetPuChannelInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session,
                    System.Text.Encoding.UTF8.GetBytes(puId));
            }
        }

        public void getPuChannelInfo(Pu pu)
        {
            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                BVSDKAdapter.ManagedLayer_CuGetPuChannelInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session,
                    System.Text.Encoding.UTF8.GetBytes(pu.id));
            }
        }

        /// <summary>
        /// Single-device form of the onGetPuList update, always against the default session instead
        /// of a handle. Unlike the list handler, it refreshes the name on every report and ends
        /// with refreshPuStatus for the device.
        /// </summary>
        public void onGetPuChannelInfo(SessionEventHandler.PuInfo puInfo)
        {
            Pu pu = getPu(DefaultSession, puInfo.puChannelInfo.szPUID);
            if (pu == null)
            {
                pu = new Pu(DefaultSession, puInfo.puChannelInfo);

                DefaultSession.puList.Add(pu);
                pu.id = puInfo.puChannelInfo.szPUID;
                pu.Name = puInfo.puChannelInfo.szPUName.Replace("\n", "");

                double lat = (puInfo.puChannelInfo.iLatitude) / (1e7);
                if (BVMapAdapter.ValidLatLngValue(lat))
                {
                    pu.position.dLat = lat;
                }
                double lng = (puInfo.puChannelInfo.iLongitude) / (1e7);
                if (BVMapAdapter.ValidLatLngValue(lng))
                {
                    pu.position.dLng = lng;
                }

                pu.channel = new PuDevice();
                //设置权限
                setCfgPermission(pu);
            }
            pu.onlineStatus = (puInfo.puChannelInfo.iOnlineStatus == 1);
            pu.Name = puInfo.puChannelInfo.szPUName.Replace("\n", "");
            //更新服务器时间>
            pu.BootTime = puInfo.puChannelInfo.stBootTime;
            pu.OnlineTime = puInfo.puChannelInfo.stOnlineTime;

            pu.onlineStatus = (puInfo.puChannelInfo.iOnlineStatus == 1); 
            pu.channel.deviceInfo.Clear();
            pu.serialInfo.deviceInfo.Clear();

            //将结构体中的通道数值赋给PU类的通道
            pu.channel.DeviceCount = puInfo.puChannelInfo.iChannelCount;
            setPuOnlineThrough(pu, puInfo.puChannelInfo);
            {
                for (int j = 0; j < puInfo.channels.Length; j++)
                {
                    if (puInfo.channels[j].iChannelIndex >= (int)GARNEMEX_EChannelType.PU_CHN_TEXT && puInfo.channels[j].iChannelIndex <= (int)GARNEMEX_EChannelType.PU_CHN_TEXT_END)
                    {
                        Channel channel = new Channel(pu);
                        pu.serialInfo.deviceInfo.Add(channel);
                        channel.channelName = puInfo.channels[j].szName;
                        setChannel(channel, puInfo.channels[j].iMediaDir, puInfo.channels[j].iChannelIndex);
                    }
                    else
                    {
                        Channel channel = new Channel(pu);
                        pu.channel.deviceInfo.Add(channel);
                        channel.channelName = puInfo.channels[j].szName;
                        setChannel(channel, puInfo.channels[j].iMediaDir, puInfo.channels[j].iChannelIndex);
                        channel.PTZIdx = puInfo.channels[j].iPTZIndex;
                        //查找该通道是否正在播放，如果正在播放就设置相应的状态值
                        CuDialog.Dialog dlg = m_globalParam.garnemexDialog.getDialog(channel, CuDialog.EDlgOpenType.DEFAULT);
                        if (dlg != null)
                        {
                            channel.beginTrans = dlg.channel.beginTrans;
                            channel.audioTrans = dlg.channel.audioTrans;
                            channel.videoTrans = dlg.channel.videoTrans;
                            dlg.channel = channel;
                        }
                    }
                }
            }  
            // Refreshes only this device in the UI, after both channel lists and dialog handoffs
            // are in place.
            m_globalParam.cuToInterface.refreshPuStatus(pu);
        }

        /// <summary>
        /// Counts UI-thread ticks of an open batch and flushes on the fourth. onNotifyChannelInfo
        /// sets the count to 0, ticks raise it to 1, 2, 3 and 4, and at 4 the batch closes. The
        /// flush therefore comes about four seconds after the first notification, however many
        /// arrive meanwhile.
        /// </summary>
        private void procNotifyTick()
        {
            if (STOP_NOTIFY_TIMER == m_notifyTimerTickCount)
            {
                return;
            }

            m_notifyTimerTickCount++;

            if (m_notifyTimerTickCount > 3)
            {
                m_notifyTimerTickCount = STOP_NOTIFY_TIMER;
                for (int i = 0; i < m_alSession.Count; ++i)
                {
                    Session session = (Session)m_alSession[i];

                    // The pending list is copied and then cleared before the UI call, so devices
                    // queued during the callback go into the next batch.
                    ArrayList puList = (ArrayList)m_notifyPu.Clone();
                    m_notifyPu.Clear();
                    m_globalParam.cuToInterface.onPuChannelNotify(puList);
                    m_globalParam.garnemexDialog.checkDialogValid();
                }
            }
        }

        /// <summary>
        /// Same marshalling as the other timers: the tick body runs on the UI thread, and nothing
        /// happens before the main form's handle exists.
        /// </summary>
        private void notifyTick(Object state)
        {
            if ((m_globalParam.mainForm != null) && (m_globalParam.mainForm.IsHandleCreated))
            {
                if (onNotifyTick == null)
                {
                    onNotifyTick = new OnDelegate(this.procNotifyTick);
                }
                m_globalParam.mainForm.BeginInvoke(onNotifyTick);
            }
        }

        /// <summary>
        /// Applies pushed device state for a session. Every entry reported online is logged first,
        /// even a known device that was already online.
        /// </summary>
        public void onNotifyChannelInfo(IntPtr session, SessionEventHandler.PuInfo[] puInfo)
        {
            Session currentSession = getSession(session);
            if (currentSession == null)
            {
                return;
            }

            for (int i = 0; i < puInfo.Length; i++)
            {
                Pu pu = getPu(session, puInfo[i].puChannelInfo.szPUID);

                if (IsPuStatusOnline(puInfo[i]))
                {
                    ShowChannelNotify(puInfo[i], pu);
                }

                // Unknown devices are created only when reported online. AddNewOnlinePu returns
                // null otherwise, and AddToNotifyPuList ignores null.
                if (pu == null)
                {
                    //新增设备
                    pu = AddNewOnlinePu(currentSession, puInfo[i]);
                    if (pu != null)
                    {
                        m_globalParam.cuToInterface.onNotifyNewPu(pu);
                    }
                    AddToNotifyPuList(pu);
                }
                else if (pu.onlyChannelChange && IsOnlyChannelStatusChange(pu, puInfo[i]))
                {
                    //处理通道状态变化
                    HandleChannelStatusChange(pu, puInfo[i]);
                }
                else 
                {
                    //处理设备状态变化
                    pu.onlyChannelChange = true;
                    // Full status path, taken when either side reads offline or when
                    // onNotifyPuLoginOutInfo cleared onlyChannelChange. Setting the flag true here
                    // lets the next report for a device that stays online take the channel-only
                    // path.
                    pu.Name = puInfo[i].puChannelInfo.szPUName.Replace("\n", "");
                    pu.onlineStatus = IsPuStatusOnline(puInfo[i]);
                    
                    // GPS dialogs get the device before its online or offline handling runs.
                    m_globalParam.garnemexDialog.onChannelConnectForGpsDialog(pu);//GPS对话框开启

                    // HandleOnlinePu and HandleOfflinePu each check the status again and do
                    // nothing on a mismatch, so exactly one of them acts.
                    if (pu.onlineStatus)
                    {
                        HandleOnlinePu(pu, puInfo[i]);
                    }
                    else
                    {
                        HandleOfflinePu(pu);
                    }

                    setPuOnlineThrough(pu, puInfo[i].puChannelInfo);
                    AddToNotifyPuList(pu);
                }
            }
            // Only an idle batch restarts at 0. A running count is left alone, so a steady stream
            // of notifications still flushes every few seconds.
            m_notifyTimerTickCount = STOP_NOTIFY_TIMER == m_notifyTimerTickCount ? 0 : m_notifyTimerTickCount;
        }

        /// <summary>
        /// Builds a PuInfo from the cached Pu so a login or logout event can go through
        /// onNotifyChannelInfo. Device-online and server audio-talk-online events give status 1 and
        /// take the event time as online time; any other event gives 0 and keeps the cached time.
        /// </summary>
        private void puConvertPuInfo(Pu pu, ref SessionEventHandler.PuInfo puInfo, GARNEMEX_Event_Source source)
        {
            puInfo.SetInfo(pu);

            // The Pu's own Name is cut at the first '(' before use, so Gate(2) becomes Gate; the
            // change stays on the Pu.
            if (pu.Name.Contains("("))
            {
                string[] items = pu.Name.Split('(');
                pu.Name = items[0];
            }

            puInfo.puChannelInfo.szPUName = pu.Name;
            // The id comes from the event, not from the Pu, so the lookup in onNotifyChannelInfo
            // uses the event's id form.
            puInfo.puChannelInfo.szPUID = source.szDevID;

            if ((source.iEventType == (int)GARNEMEX_EVENT_TYPE.BVCULSEVT_DEV_PU_ONLINE) || (source.iEventType == (int)GARNEMEX_EVENT_TYPE.BVCULSEVT_DEV_SERVER_AUDIOTALK_ONLINE))
            {
                puInfo.puChannelInfo.iOnlineStatus = 1;
                puInfo.puChannelInfo.stOnlineTime = source.stTime;
            }
            else
            {
                puInfo.puChannelInfo.iOnlineStatus = 0;
                puInfo.puChannelInfo.stOnlineTime = pu.OnlineTime;
            }

            puInfo.puChannelInfo.stBootTime = pu.BootTime;

            // The array is sized by DeviceCount: the channel list count when the list is
            // non-empty, else the stored count. Only slots for listed channels are filled; the
            // rest keep default values.
            puInfo.channels = new GARNEMEX_PUOneChannelInfo[pu.channel.DeviceCount];
            for (int i = 0; i < pu.channel.deviceInfo.Count; i++)
            {
                GARNEMEX_PUOneChannelInfo oneInfo = new GARNEMEX_PUOneChannelInfo();
           
                Channel channel = (Channel)pu.channel.deviceInfo[i];

                oneInfo.szName = channel.channelName;
                oneInfo.iMediaDir = BVSDKAdapter.GetAVDirectionInt(channel.avDirection);
                oneInfo.iChannelIndex = channel.channelNo;
                oneInfo.iPTZIndex = (Byte)channel.PTZIdx;

                puInfo.channels[i] = oneInfo;
            }

            // Coordinates go back to the scaled integer form. The -200 unset marker becomes
            // -2000000000, still inside the Int32 range, and Convert.ToInt32 rounds rather than
            // truncates.
            puInfo.puChannelInfo.iLatitude = Convert.ToInt32(pu.position.dLat * 1e7);
            puInfo.puChannelInfo.iLongitude = Convert.ToInt32(pu.position.dLng * 1e7);

            setPuChannelInfoThrough(pu, ref puInfo.puChannelInfo);
        }

        /// <summary>
        /// For a known device, its cached state is converted and fed through onNotifyChannelInfo
        /// with onlyChannelChange cleared, forcing the full status path. The flag is cleared again
        /// afterward, since that path sets it true, so the next notification for this device also
        /// takes the full path.
        /// </summary>
        public void onNotifyPuLoginOutInfo(IntPtr session, GARNEMEX_Event_Source source)
        {
            Session currentSession = getSession(session);
            if (currentSession == null)
            {
                return;
            }
            Pu pu = getPu(session, source.szDevID);
            if (pu != null)
            {
                SessionEventHandler.PuInfo[] puInfo = new SessionEventHandler.PuInfo[1];
                for (int i = 0; i < puInfo.Length; i++)
                {
                    puInfo[i] = new SessionEventHandler.PuInfo();
                }
                puConvertPuInfo(pu, ref puInfo[0], source);

                pu.onlyChannelChange = false;
                onNotifyChannelInfo(session, puInfo);
                pu.onlyChannelChange = false;
            }
            else
            {
                // For an unknown device, channel info is requested only on a device-online event
                // or for an id starting with UA_ in any case; other events for unknown ids are
                // dropped.
                if ((source.iEventType == (int)GARNEMEX_EVENT_TYPE.BVCULSEVT_DEV_PU_ONLINE) || (source.szDevID.StartsWith("UA_", StringComparison.OrdinalIgnoreCase)))
                {
                    getPuChannelInfo(source.szDevID);
                }
            }
        }

        /// <summary>
        /// 根据媒体方向设置通道能力
        /// </summary>
        private void setChannel(Channel channel, int iMediaDir, int channelNo)
        {
            // Video and audio capability come from the receive bits, and both talk and broadcast
            // from audio send. Transfer flags are kept except where a capability is missing, which
            // forces them false.
            BVSDKAdapter.AVDirection avDirection = BVSDKAdapter.GetAVDirection(iMediaDir);
            channel.video = avDirection.videoRecv;
            channel.audio = avDirection.audioRecv;
            channel.propaganda = avDirection.audioSnd;
            if (!channel.audio)
            {
                channel.audioTrans = false;
            }
            channel.speak = avDirection.audioSnd;
            if (!channel.video)
            {
                channel.videoTrans = false;
            }
            channel.channelNo = channelNo;
            channel.avDirection = avDirection;
        }

        /// <summary>
        /// 根据媒体方向设置通道能力，并按能力设置传输状态
        /// </summary>
        private void setChannelDir(Channel channel, int iMediaDir, int channelNo)
        {
            // Same capabilities as setChannel, but the transfer flags are set to match them, so
            // every capable stream is switched on. HandleChannelStatusChange uses this form.
            BVSDKAdapter.AVDirection avDirection = BVSDKAdapter.GetAVDirection(iMediaDir);
            channel.video = avDirection.videoRecv;
            channel.audio = avDirection.audioRecv;
            channel.propaganda = avDirection.audioSnd;
            channel.audioTrans = channel.audio;
            channel.speak = avDirection.audioSnd;
            channel.videoTrans = channel.video;
            channel.channelNo = channelNo;
            channel.avDirection = avDirection;
        }

        /// <summary>
        /// Writes a device-online record. The known Pu name is preferred over the reported name,
        /// and the id comes from the report either way. The record carries the default session
        /// name, not that of the reporting session.
        /// </summary>
        private void ShowChannelNotify(SessionEventHandler.PuInfo puInfo, Pu pu)
        {
            if (puInfo == null)
            {
                return;
            }

            string msg = MultiLanguage.ConvertDynamicString("CuSession_DevOnLine") + ":";
            SelraRix.Event.EventRecord evt;
            if (pu != null)
            {
                evt = new SelraRix.Event.EventRecord(msg + pu.Name + "(" + puInfo.puChannelInfo.szPUID + ")");
            }
            else
            {
                evt = new SelraRix.Event.EventRecord(msg + puInfo.puChannelInfo.szPUName + "(" + puInfo.puChannelInfo.szPUID + ")");
            }
            evt.mainType = Event.MainEventType.System;
            evt.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
            evt.source = SelraRix.Event.EventSource.Server;
            evt.subType = 0;
            evt.usrName = m_globalParam.config.LoginUsrName;
            m_globalParam.cuToInterface.showMessageBox(evt, CuToInterface.SHOW_MSG_TYPE.WRITE);
        }

        /// <summary>
        /// Returns null for null arguments or for a device not reported online. All reported
        /// channels go into the main channel list, text channels included, with DeviceCount
        /// following the list as it grows. Coordinates are scaled by 1e7 and stored without a
        /// validity check.
        /// </summary>
        private Pu AddNewOnlinePu(Session session, SessionEventHandler.PuInfo puInfo)
        {
            if (session == null || puInfo == null)
            {
                return null;
            }

            if (puInfo.puChannelInfo.iOnlineStatus != 1)
            {
                return null;
            }

            Pu pu = new Pu(session, puInfo.puChannelInfo);
            pu.Name = puInfo.puChannelInfo.szPUName;
            pu.id = puInfo.puChannelInfo.szPUID;
            pu.onlineStatus = (puInfo.puChannelInfo.iOnlineStatus == 1);
            pu.BootTime = puInfo.puChannelInfo.stBootTime;
            pu.OnlineTime = puInfo.puChannelInfo.stOnlineTime;
            pu.channel = new PuDevice();

            for (int i = 0; i < puInfo.channels.Length; i++)
            {
                Channel channel = new Channel(pu);
                pu.channel.deviceInfo.Add(channel);
                pu.channel.DeviceCount = pu.channel.deviceInfo.Count;
                channel.channelName = puInfo.channels[i].szName;
                setChannel(channel, puInfo.channels[i].iMediaDir, puInfo.channels[i].iChannelIndex);
                channel.PTZIdx = puInfo.channels[i].iPTZIndex;
            }

            pu.position.dLat = (puInfo.puChannelInfo.iLatitude) / (1e7);
            pu.position.dLng = (puInfo.puChannelInfo.iLongitude) / (1e7);

            setPuOnlineThrough(pu, puInfo.puChannelInfo);
            setCfgPermission(pu);

            // The device joins the session list only after channels, position, connection type and
            // permissions are set.
            session.puList.Add(pu);
            return pu;
        }

        /// <summary>
        /// A null report counts as offline; only an iOnlineStatus of exactly 1 counts as online.
        /// </summary>
        private bool IsPuStatusOnline(SessionEventHandler.PuInfo puInfo)
        {
            if (puInfo == null)
            {
                return false;
            }
            return (puInfo.puChannelInfo.iOnlineStatus == 1);
        }

        /// <summary>
        /// Requires a Pu already set online by the caller. Boot time, online time and position are
        /// refreshed before the channels.
        /// </summary>
        private void HandleOnlinePu(Pu pu, SessionEventHandler.PuInfo puInfo)
        {
            if (pu == null || puInfo == null || !pu.onlineStatus)
            {
                return;
            }

            pu.BootTime = puInfo.puChannelInfo.stBootTime;
            pu.OnlineTime = puInfo.puChannelInfo.stOnlineTime;
            pu.position.dLat = (puInfo.puChannelInfo.iLatitude) / (1e7);
            pu.position.dLng = (puInfo.puChannelInfo.iLongitude) / (1e7);

            HandleOnlineChannel(pu, puInfo);
        }

        /// <summary>
        /// An empty or missing channel array leaves the old channels in place; otherwise the list
        /// is rebuilt from scratch.
        /// </summary>
        private void HandleOnlineChannel(Pu pu, SessionEventHandler.PuInfo puInfo)
        {
            if (puInfo.channels == null || puInfo.channels.Length == 0)
            {
                return;
            }

            pu.channel.deviceInfo.Clear();
            pu.channel.DeviceCount = puInfo.channels.Length;

            bool needRefresh = false;
            for (int i = 0; i < puInfo.channels.Length; i++)
            {
                Channel channel = new Channel(pu);
                pu.channel.deviceInfo.Add(channel);
                pu.channel.DeviceCount = pu.channel.deviceInfo.Count;
                channel.channelName = puInfo.channels[i].szName;
                setChannel(channel, puInfo.channels[i].iMediaDir, puInfo.channels[i].iChannelIndex);
                channel.PTZIdx = puInfo.channels[i].iPTZIndex;

                CuDialog.Dialog dlg = m_globalParam.garnemexDialog.getDialog(channel, CuDialog.EDlgOpenType.DEFAULT);
                BVSDKAdapter.AVDirection dir = channel.avDirection;
                bool hasMedia = dir.audioRecv || dir.audioSnd || dir.videoRecv || dir.videoSnd || dir.dataRecv || dir.dataSnd;
                // A dialog takes over the new Channel when the channel has any media direction at
                // all, or whenever device retry is off.
                if ((hasMedia || !m_globalParam.config.PuRetry) && dlg != null)
                {
                    channel.beginTrans = dlg.channel.beginTrans;
                    channel.audioTrans = dlg.channel.audioTrans;
                    channel.videoTrans = dlg.channel.videoTrans;
                    dlg.channel = channel;

                    // A dialog that has not opened yet is connected now, and a reconnect event
                    // (subType 4) is shown and written. Only such reconnects trigger the refresh
                    // after the loop.
                    if (!dlg.openOnce)
                    {
                        //重新打开对话框
                        m_globalParam.garnemexDialog.onChannelConnect(dlg);

                        SelraRix.Event.EventRecord evt = new SelraRix.Event.EventRecord(MultiLanguage.ConvertDynamicString("CuSession_DevAfreshOnLine") + ":" + m_globalParam.garnemexDialog.getDialogString(dlg));
                        evt.mainType = Event.MainEventType.LocalOperation;
                        evt.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
                        evt.source = SelraRix.Event.EventSource.Local;
                        evt.subType = 4;
                        evt.usrName = m_globalParam.config.LoginUsrName;
                        m_globalParam.cuToInterface.showMessageBox(evt, CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);

                        needRefresh = true;
                    }
                }
            }

            if (needRefresh)
            {
                m_globalParam.cuToInterface.refreshPuStatus(pu);
            }
        }

        /// <summary>
        /// Acts only on a Pu already marked offline. The offline record is written once. For each
        /// channel with an open dialog, the record is also shown, the dialog disconnected and the
        /// device refreshed.
        /// </summary>
        private void HandleOfflinePu(Pu pu)
        {
            if (pu == null || pu.onlineStatus)
            {
                return;
            }

            string msg = MultiLanguage.ConvertDynamicString("CuSession_DevOffLine") + ":";
            SelraRix.Event.EventRecord evt = new SelraRix.Event.EventRecord(msg + pu.Name + "(" + pu.id + ")");
            evt.mainType = Event.MainEventType.System;
            evt.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
            evt.source = SelraRix.Event.EventSource.Server;
            evt.subType = 1;
            evt.usrName = m_globalParam.config.LoginUsrName;
            m_globalParam.cuToInterface.showMessageBox(evt, CuToInterface.SHOW_MSG_TYPE.WRITE);

            foreach (Channel channel in pu.channel.deviceInfo)
            {
                CuDialog.Dialog dlg = m_globalParam.garnemexDialog.getDialog(channel, CuDialog.EDlgOpenType.DEFAULT);
                if (dlg == null)
                {
                    continue;
                }

                m_globalParam.cuToInterface.showMessageBox(evt, CuToInterface.SHOW_MSG_TYPE.SHOW);
                m_globalParam.garnemexDialog.onChannelDisconnect(dlg);
                m_globalParam.cuToInterface.refreshPuStatus(pu);

                // With device retry on, the retry timer starts if idle, with an immediate first
                // tick. Each affected dialog is flagged onRetry with a zero handle; a dialog
                // already flagged is left untouched.
                if (m_globalParam.config.PuRetry)
                {
                    if (m_puRetryTimer == null)
                    {
                        m_puRetryTimer = new System.Threading.Timer(this.retryPuTimer);
                        m_puRetryTimer.Change(0, m_globalParam.config.PuRetryInterval * 1000);
                        m_puRetryCounter = 0;
                    }
                    if (!dlg.onRetry)
                    {
                        dlg.onRetry = true;
                        dlg.dialog = IntPtr.Zero;
                    }
                }
            }
        }

        /// <summary>
        /// True when the cached Pu and the report both read online. The cached side also reads
        /// false while the parent session is down.
        /// </summary>
        private bool IsOnlyChannelStatusChange(Pu pu, SessionEventHandler.PuInfo puInfo)
        {
            return pu.onlineStatus && (puInfo.puChannelInfo.iOnlineStatus == 1);
        }

        /// <summary>
        /// Walks the existing channels, not the report: report entry i updates channel i, and extra
        /// entries on either side go unused. needRefresh starts true, so the device is refreshed
        /// whenever the guard passes.
        /// </summary>
        private void HandleChannelStatusChange(Pu pu, SessionEventHandler.PuInfo puInfo)
        {
            if (pu == null || pu.channel == null || !pu.onlineStatus)
            {
                return;
            }

            bool needRefresh = true;
            for (int i = 0; i < pu.channel.deviceInfo.Count; i++)
            {
                Channel channel = (Channel)pu.channel.deviceInfo[i];
                CuDialog.Dialog dlg = m_globalParam.garnemexDialog.getDialog(channel, CuDialog.EDlgOpenType.DEFAULT);

                if (i < puInfo.channels.Length)
                {
                    setChannelDir(channel, puInfo.channels[i].iMediaDir, puInfo.channels[i].iChannelIndex);
                }

                BVSDKAdapter.AVDirection dir = channel.avDirection;
                // Same handoff rule as in HandleOnlineChannel: the channel needs some media
                // direction, or device retry must be off, and a dialog must exist.
                bool hasMedia = dir.audioRecv || dir.audioSnd || dir.videoRecv || dir.videoSnd || dir.dataRecv || dir.dataSnd;
                if (!(hasMedia || !m_globalParam.config.PuRetry) || dlg == null)
                {
                    continue;
                }

                channel.beginTrans = dlg.channel.beginTrans;
                channel.audioTrans = dlg.channel.audioTrans;
                channel.videoTrans = dlg.channel.videoTrans;
                dlg.channel = channel;

                // Only channel numbers 0 to 65535 go on to the dialog handling; other channels
                // stop after the handoff.
                if (!channel.isSoundVideoChannel)
                {
                    continue;
                }

                // For an already opened dialog, losing both audio and video receive disconnects
                // it. An audio+video dialog is narrowed to what remains or refreshed with both. A
                // video-only dialog closes when the channel becomes audio-only, and an audio-only
                // dialog closes when it becomes video-only.
                if (dlg.openOnce)
                {
                    //根据新的媒体方向更新或关闭对话框
                    if (!dir.videoRecv && !dir.audioRecv)
                    {
                        m_globalParam.garnemexDialog.onChannelDisconnect(dlg);
                    }

                    if (dlg.m_dialogDir.videoRecv && dlg.m_dialogDir.audioRecv)
                    {
                        if (!dir.videoRecv || !dir.audioRecv)
                        {
                            m_globalParam.garnemexDialog.updateDialog(channel, dir.audioRecv, dir.videoRecv, CuDialog.EDlgOpenType.DEFAULT, (int)GARNEMEX_UpdateType.UPDATE_AVTRANS_FLAG);
                        }
                        else
                        {
                            m_globalParam.garnemexDialog.updateDialog(channel, true, true, CuDialog.EDlgOpenType.DEFAULT, (int)GARNEMEX_UpdateType.UPDATE_AVTRANS_FLAG);
                        }
                    }
                    else if (dlg.m_dialogDir.videoRecv && !dlg.m_dialogDir.audioRecv)
                    {
                        if (!dir.videoRecv && dir.audioRecv)
                        {
                            m_globalParam.garnemexDialog.onChannelDisconnect(dlg);
                        }
                    }
                    else if (!dlg.m_dialogDir.videoRecv && dlg.m_dialogDir.audioRecv && dir.videoRecv && !dir.audioRecv)
                    {
                        m_globalParam.garnemexDialog.onChannelDisconnect(dlg);
                    }
                }
                else
                {
                    // A dialog not opened yet is connected, and a media-direction update event
                    // (subType 2) is shown and written.
                    m_globalParam.garnemexDialog.onChannelConnect(dlg);

                    SelraRix.Event.EventRecord evt = new SelraRix.Event.EventRecord(MultiLanguage.ConvertDynamicString("CuSession_DevUpdateMedir") + ":" + m_globalParam.garnemexDialog.getDialogString(dlg));
                    evt.mainType = Event.MainEventType.LocalOperation;
                    evt.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
                    evt.source = SelraRix.Event.EventSource.Local;
                    evt.subType = 2;
                    evt.usrName = m_globalParam.config.LoginUsrName;
                    m_globalParam.cuToInterface.showMessageBox(evt, CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);

                    needRefresh = true;
                }
            }

            if (needRefresh)
            {
                m_globalParam.cuToInterface.refreshPuStatus(pu);
            }
        }

        /// <summary>
        /// Null is ignored, so a device AddNewOnlinePu refused never reaches the batch.
        /// </summary>
        private void AddToNotifyPuList(Pu pu)
        {
            if (pu != null)
            {
                m_notifyPu.Add(pu);
            }
        }
        #endregion

        #region Session/Pu/Channel结构域名

        /// <summary>
        /// Client-side record of one server login: native handle, address, user, and the device and
        /// search-target lists. status is true only from onLoginOk until logout, disconnect or
        /// failure, and every Pu under it reads offline while it is false.
        /// </summary>
        public class Session
        {
            public string id;
            public string cuId;
            public int applyId;
            public IntPtr session;
            public string ip;
            public int port;
            public string userName;
            public ArrayList puList;
            public ArrayList uaList;
            public bool status;

            public string m_alias;
            /// <summary>
            /// With no alias this is just Name; with one it is the alias followed by Name in
            /// parentheses.
            /// </summary>
            public string Alias
            {
                get
                {
                    if (m_alias == null || m_alias.Length == 0)
                    {
                        return Name;
                    }
                    else
                    {
                        return m_alias + "(" + Name + ")";
                    }
                }
                set
                {
                    m_alias = value;
                }
            }

            /// <summary>
            /// Computed on each read from ip and port; getSession(string) compares against it
            /// exactly.
            /// </summary>
            public string Name
            {
                get
                {
                    return BVSDKAdapter.SessionName(ip, port);
                }
            }

            public bool bShowForm = true;

            public Session()
            {
                puList = new ArrayList();
                uaList = new ArrayList();
                m_alias = "";
            }

            /// <summary>
            /// Returns the first device whose id matches ignoring case under ordinal rules, or
            /// null.
            /// </summary>
            public Pu GetPuByID(string puID)
            {
                foreach (Pu pu in puList)
                {
                    if (pu.id.Equals(puID, StringComparison.OrdinalIgnoreCase))
                    {
                        return pu;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Container for a list of sub-items plus a declared count. DeviceCount reports the stored
        /// value only while the list is empty: a stored 4 with an empty list reads 4, and once two
        /// items are added it reads 2.
        /// </summary>
        public class PuDevice
        {
            public ArrayList deviceInfo;
            private int m_deviceCount;

            public int DeviceCount
            {
                set { m_deviceCount = value; }
                get
                {
                    if (deviceInfo.Count == 0)
                    {
                        return m_deviceCount;
                    }
                    else
                    {
                        return deviceInfo.Count;
                    }
                }
            }

            public PuDevice()
            {
                m_deviceCount = 0;
                deviceInfo = new ArrayList();
            }
        }

        /// <summary>
        /// One device under a Session. Its channels live in channel.deviceInfo, and the other
        /// PuDevice fields hold configuration sections with their declared counts.
        /// </summary>
        public class Pu
        {
            /// <summary>
            /// 设备Id，一旦Pu设备对象创建，Id始终不变
            /// </summary>
            public string id;

            /// <summary>
            /// 设备名称，可以从服务器更新
            /// </summary>
            private string m_name;

            /// <summary>
            /// Starts true, so the first report that finds the device online on both sides takes
            /// the channel-only path in onNotifyChannelInfo.
            /// </summary>
            private bool m_onlyChannelChange = true;
            /// <summary>
            /// 设备运行时间
            /// </summary>
            public GARNEMEX_WallTime OnlineTime;
            public GARNEMEX_WallTime BootTime;

            public CuDialog.Dialog m_propagandaDialog;


            public delegate void DeleFrushPropaganda();
            /// <summary>
            /// Shared by all Pu objects. The beginPropaganda setter calls it on every assignment,
            /// whether or not the value changed.
            /// </summary>
            public static DeleFrushPropaganda frushPropaganda = null;

            #region 各种Pu的状态，包括左侧Pu树状态、对话框状态、PropagandaList状态和PTZ查询状态

            private bool m_onlineStatus;

            /// <summary>
            /// 对话框状态，true正在对讲
            /// </summary>
            public bool beginTalk;

            /// <summary>
            /// PropagandaList状态，true正在软喇叭
            /// </summary>
            public bool m_beginPropaganda;

            public bool talkTrans;

            public const int MAX_GET_DEVICE_INFO_RETRY_TIMES = 5;
            /// <summary>
            /// Reset to 0 whenever onlineStatus is set to true.
            /// </summary>
            public int m_getDeviceInfoRetry;
            #endregion
            public PuDevice channel;  
            /// <summary>
            /// 组配置权限，不随账户变更而修改，true表示有权限
            /// </summary>
            public bool groupConfigPermission;
            /// <summary>
            /// 用户配置权限，随账户具体变更而修改，true表示有权限
            /// </summary>
            public bool userConfigPermission;

            public string manufacturerName;
            public string productName;
            public string softwareVersion;
            public string hardwareVersion;
            /// <summary>
            /// Pu设备的在线状态，表示设备是通过哪种方式上线的
            /// </summary>
            public string onlineThrough;
            /// <summary>
            /// 蓝牙Mac地址
            /// </summary>
            public string bluetoothAddr;
            /// <summary>
            /// 监控设备类型
            /// </summary>
            public int puType;

            public int[] language;
            public int languageIndex;

            /// <summary>
            /// gps轨迹
            /// </summary>
            public bool m_bShowTrack;
            public bool m_bShowGps;

            public bool m_bRecordGps;
            public System.Xml.XmlDocument m_gpsXml;
            public GARNEMEX_WallTime m_lastWallTime;

            public string gpsDataFilePath = "";//Gps数据文件保存路径

            public PuDevice serverInfo;
            public PuDevice powerInfo;
            public PuDevice onlineControl;
            public PuDevice etherNet;
            public PuDevice radioNet;
            public PuDevice wifiNet;
            /// <summary>
            /// audio input
            /// </summary>
            public PuDevice audioIn;
            /// <summary>
            /// audio output
            /// </summary>
            public PuDevice audioOut;
            /// <summary>
            /// video input
            /// </summary>
            public PuDevice videoIn;
            /// <summary>
            /// gps information
            /// </summary>
            public PuDevice gpsInfo;
            /// <summary>
            /// gps Parameter
            /// </summary>
            public PuDevice gpsParam;
            /// <summary>
            /// ptz information
            /// </summary>
            public PuDevice ptzInfo;
            /// <summary>
            /// serial port information
            /// </summary>
            public PuDevice serialInfo;
            /// <summary>
            /// alert input
            /// </summary>
            public PuDevice alertIn;
            /// <summary>
            /// alert output
            /// </summary>
            public PuDevice alertOut;
            /// <summary>
            /// storage information
            /// </summary>
            public PuDevice storage;
            /// <summary>
            /// action information
            /// </summary>
            public PuDevice linkAction;
            /// <summary>
            /// car information
            /// </summary>
            public PuDevice carInfo;
            /// <summary>
            /// 执法仪信息
            /// </summary>
            public PuDevice zfyInfo;
            /// <summary>
            /// misc。硬件信息
            /// </summary>
            public PuDevice MiscHardware;
            /// <summary>
            /// 录像状态
            /// </summary>
            public PuDevice recordStatus;

            public bool supportSMS;

            public int presentCount;
            public int cruiseCount;
            public int alarmLinkActionCount;

            /// <summary>
            /// 保存设备最近上报的坐标
            /// </summary>
            public BVMapAdapter.BVMAP_Point position;
            public int positionChangeCnt;

            /// <summary>
            /// onlineStatus and Channel.onlineStatus read through this reference, so a Pu without a
            /// parent cannot report status.
            /// </summary>
            public Session parent;

            private int m_iAVCount;
            public int iAVCount
            {
                get
                {
                    return m_iAVCount;
                }
                set
                {
                    m_iAVCount = value;
                }
            }

            public GARNEMEX_ENCFG_Candidate m_stIPAddr;

            /// <summary>
            /// 设备名称，未设置时返回设备Id
            /// </summary>
            public string Name
            {
                get
                {
                    if (m_name == null || m_name.Length == 0)
                    {
                        return id;
                    }
                    return m_name;
                }
                set
                {
                    m_name = value;
                }
            }

            public bool onlyChannelChange
            {
                get { return m_onlyChannelChange; }
                set { m_onlyChannelChange = value; }
            }

            public bool beginPropaganda
            {
                get { return m_beginPropaganda; }
                set
                {
                    m_beginPropaganda = value;
                    if (frushPropaganda != null)
                    {
                        frushPropaganda();
                    }
                }
            }

            /// <summary>
            /// 设备在线状态，会话断开时为false
            /// </summary>
            public bool onlineStatus
            {
                // Returns false while the parent session is down, whatever was last stored.
                // Setting true also resets the device-info retry count.
                get
                {
                    if (!parent.status)
                    {
                        return false;
                    }
                    return m_onlineStatus;
                }
                set
                {
                    m_onlineStatus = value;
                    if (value)
                    {
                        m_getDeviceInfoRetry = 0;
                    }
                }
            }

            /// <summary>
            /// 最后一个具有软喇叭能力的通道
            /// </summary>
            public Channel propagandaChannel
            {
                // Scans from the end, so the last channel with broadcast capability wins; null
                // when there is none or no channel list.
                get
                {
                    if (channel == null || channel.deviceInfo.Count == 0)
                    {
                        return null;
                    }
                    for (int i = channel.deviceInfo.Count - 1; i >= 0; i--)
                    {
                        if (((Channel)channel.deviceInfo[i]).propaganda)
                        {
                            return (Channel)channel.deviceInfo[i];
                        }
                    }
                    return null;
                }
            }

            /// <summary>
            /// 第一个具有对讲能力的通道
            /// </summary>
            public Channel speakChannel
            {
                // Scans from the start, so the first channel with talk capability wins.
                get
                {
                    if (channel == null || channel.deviceInfo.Count == 0)
                    {
                        return null;
                    }
                    for (int i = 0; i < channel.deviceInfo.Count; i++)
                    {
                        if (((Channel)channel.deviceInfo[i]).speak)
                        {
                            return (Channel)channel.deviceInfo[i];
                        }
                    }
                    return null;
                }
            }

            /// <summary>
            /// Counts channels numbered in the GPS range; channel must not be null.
            /// </summary>
            public int gpsChannelCnt
            {
                get
                {
                    int count = 0;
                    foreach (object item in channel.deviceInfo)
                    {
                        if (((Channel)item).isGpsChannel)
                        {
                            count++;
                        }
                    }
                    return count;
                }
            }

            /// <summary>
            /// First channel whose channelNo matches, or null.
            /// </summary>
            public Channel getChannel(int iChannelIndex)
            {
                if (channel == null || channel.deviceInfo.Count == 0)
                {
                    return null;
                }
                for (int i = 0; i < channel.deviceInfo.Count; i++)
                {
                    if (((Channel)channel.deviceInfo[i]).channelNo == iChannelIndex)
                    {
                        return (Channel)channel.deviceInfo[i];
                    }
                }
                return null;
            }

            public bool ConfigPermission
            {
                get { return groupConfigPermission || userConfigPermission; }
            }

            /// <summary>
            /// Leaves every field at its default: no sub-containers, no parent and no id.
            /// </summary>
            public Pu()
            { 
            }

            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="session"></param>
            /// <param name="puChannelInfo"></param>
            public Pu(Session session, GARNEMEX_PUChannelInfo puChannelInfo)
            {
                // Each section takes its count from the report. The PTZ section instead gets one
                // PuPtz per reported PTZ, with indexes 0 to iPTZCount-1, and the remaining
                // sections get a fixed count of 1.
                parent = session;

                radioNet = new PuDevice();
                wifiNet = new PuDevice();

                audioIn = new PuDevice();
                audioOut = new PuDevice();
                videoIn = new PuDevice();
                gpsInfo = new PuDevice();
                ptzInfo = new PuDevice();
                serialInfo = new PuDevice();
                alertIn = new PuDevice();
                alertOut = new PuDevice();
                storage = new PuDevice();
                serverInfo = new PuDevice();
                etherNet = new PuDevice();
                gpsParam = new PuDevice();
                powerInfo = new PuDevice();
                onlineControl = new PuDevice();
                carInfo = new PuDevice();
                zfyInfo = new PuDevice();
                linkAction = new PuDevice();
                MiscHardware = new PuDevice();
                recordStatus = new PuDevice();

                if (channel == null)
                {
                    channel = new PuDevice();
                }

                channel.DeviceCount = puChannelInfo.iChannelCount;
                videoIn.DeviceCount = puChannelInfo.iVideoInCount;
                audioIn.DeviceCount = puChannelInfo.iAudioInCount;
                audioOut.DeviceCount = puChannelInfo.iAudioOutCount;
                ptzInfo.deviceInfo.Clear();
                for (int i = 0; i < puChannelInfo.iPTZCount; ++i)
                {
                    PuPtz ptz = new PuPtz(this,i);
                    ptzInfo.deviceInfo.Add(ptz);
                }

                serialInfo.DeviceCount = puChannelInfo.iSerialPortCount;
                alertIn.DeviceCount = puChannelInfo.iAlertInCount;
                alertOut.DeviceCount = puChannelInfo.iAlertOutCount;
                storage.DeviceCount = puChannelInfo.iStorageCount;
                gpsInfo.DeviceCount = puChannelInfo.iGPSCount;

                linkAction.DeviceCount = 1;

                carInfo.DeviceCount = 1;
                powerInfo.DeviceCount = 1;
                onlineControl.DeviceCount = 1;
                etherNet.DeviceCount = 1;
                serverInfo.DeviceCount = 1;

                radioNet.DeviceCount = 1;
                wifiNet.DeviceCount = 1;

                MiscHardware.DeviceCount = 1;
                recordStatus.DeviceCount = 1;

                m_getDeviceInfoRetry = 0;

                userConfigPermission = false;
                groupConfigPermission = false;

                hardwareVersion = softwareVersion = productName = manufacturerName = onlineThrough = bluetoothAddr = "";
                m_iAVCount = puChannelInfo.iAVCount;
                m_stIPAddr = puChannelInfo.stIPAddr;

                // Both coordinates start at -200 and are replaced only by scaled values that
                // ValidLatLngValue accepts.
                position = new BVMapAdapter.BVMAP_Point();
                position.dLat = position.dLng = -200;
                positionChangeCnt = 0;
                double lng = (puChannelInfo.iLongitude) / (1e7);
                if (BVMapAdapter.ValidLatLngValue(lng))
                {
                    position.dLng = lng;
                }
                double lat = (puChannelInfo.iLatitude) / (1e7);
                if (BVMapAdapter.ValidLatLngValue(lat))
                {
                    position.dLat = lat;
                }
            }

            #region GpsDataDispose

            /// <summary>
            /// Appends one GPSData element under the document root with the raw integer readings.
            /// The time attribute is zero-padded, so hour 9, minute 5, second 0 gives 09:05:00.
            /// m_gpsXml must already exist; saveGpsDataFile creates it before calling here.
            /// </summary>
            public void addGpsItem(GARNEMEX_PUCFG_GPSData gpsData)
            {
                XmlElement element = m_gpsXml.DocumentElement;
                XmlElement gpsDataItem = m_gpsXml.CreateElement("GPSData");
                element.AppendChild(gpsDataItem);

                XmlAttribute attr = m_gpsXml.CreateAttribute("angle");
                attr.Value = gpsData.iAngle.ToString();
                gpsDataItem.Attributes.Append(attr);

                attr = m_gpsXml.CreateAttribute("antennaState");
                attr.Value = gpsData.bAntennaState.ToString();
                gpsDataItem.Attributes.Append(attr);

                attr = m_gpsXml.CreateAttribute("height");
                attr.Value = gpsData.iHeight.ToString();
                gpsDataItem.Attributes.Append(attr);

                attr = m_gpsXml.CreateAttribute("lat");
                attr.Value = gpsData.iLatitude.ToString();
                gpsDataItem.Attributes.Append(attr);

                attr = m_gpsXml.CreateAttribute("lng");
                attr.Value = gpsData.iLongitude.ToString();
                gpsDataItem.Attributes.Append(attr);

                attr = m_gpsXml.CreateAttribute("orientationState");
                attr.Value = gpsData.bOrientationState.ToString();
                gpsDataItem.Attributes.Append(attr);

                attr = m_gpsXml.CreateAttribute("speed");
                attr.Value = gpsData.iSpeed.ToString();
                gpsDataItem.Attributes.Append(attr);

                attr = m_gpsXml.CreateAttribute("starCount");
                attr.Value = gpsData.iStarCount.ToString();
                gpsDataItem.Attributes.Append(attr);

                attr = m_gpsXml.CreateAttribute("time");
                attr.Value = gpsData.stTime.iYear.ToString("D4") + "-" + gpsData.stTime.iMonth.ToString("D2") + "-" + gpsData.stTime.iDay.ToString("D2") + " " +
                            gpsData.stTime.iHour.ToString("D2") + ":" + gpsData.stTime.iMinute.ToString("D2") + ":" + gpsData.stTime.iSecond.ToString("D2");
                gpsDataItem.Attributes.Append(attr);
            }

            /// <summary>
            /// A point with the same second as the previous one is dropped. On first use the XML
            /// document is created with a declaration and a Pu root carrying id and name, even when
            /// recording is off.
            /// </summary>
            public void saveGpsDataFile(GARNEMEX_PUCFG_GPSData gpsData, string xmlPath)
            {
                if (gpsData.stTime.iYear == m_lastWallTime.iYear &&
                    gpsData.stTime.iMonth == m_lastWallTime.iMonth &&
                    gpsData.stTime.iDay == m_lastWallTime.iDay &&
                    gpsData.stTime.iHour == m_lastWallTime.iHour &&
                    gpsData.stTime.iMinute == m_lastWallTime.iMinute &&
                    gpsData.stTime.iSecond == m_lastWallTime.iSecond)
                {
                    return;
                }
                m_lastWallTime = gpsData.stTime;

                if (m_gpsXml == null)
                {
                    m_gpsXml = new XmlDocument();
                    //增加XML申明
                    m_gpsXml.AppendChild(m_gpsXml.CreateXmlDeclaration("1.0", "UTF-8", "no"));
                    XmlElement element = m_gpsXml.CreateElement("Pu");

                    XmlAttribute attr0 = m_gpsXml.CreateAttribute("id");
                    attr0.Value = id;
                    element.Attributes.Append(attr0);

                    XmlAttribute attr1 = m_gpsXml.CreateAttribute("name");
                    attr1.Value = Name;
                    element.Attributes.Append(attr1);

                    m_gpsXml.AppendChild(element);
                }

                // Points are appended only when recording and display are both on. A file path is
                // built when none exists yet or its directory has gone: folder xmlPath\yyyy-MM-dd,
                // file named with the device id, _00_, then yyyyMMdd_HHmmss of the point and .gps.
                // The whole document is written again on each save.
                if (m_bRecordGps && m_bShowGps)
                {
                    if (gpsDataFilePath == "" || !System.IO.Directory.Exists(gpsDataFilePath.Substring(0,gpsDataFilePath.LastIndexOf('\\'))))
                    {
                        System.IO.Directory.CreateDirectory(xmlPath + "\\" + gpsData.stTime.iYear.ToString("D4") + "-" +
                                gpsData.stTime.iMonth.ToString("D2") + "-" + gpsData.stTime.iDay.ToString("D2"));
                        gpsDataFilePath = xmlPath + "\\" + gpsData.stTime.iYear.ToString("D4") + "-" +
                            gpsData.stTime.iMonth.ToString("D2") + "-" + gpsData.stTime.iDay.ToString("D2") + "\\" + id + "_00_" +
                            gpsData.stTime.iYear.ToString("D4") + gpsData.stTime.iMonth.ToString("D2") + gpsData.stTime.iDay.ToString("D2") + "_" +
                            gpsData.stTime.iHour.ToString("D2") + gpsData.stTime.iMinute.ToString("D2") + gpsData.stTime.iSecond.ToString("D2") + ".gps";
                    }

                    addGpsItem(gpsData);
                    if (System.IO.Directory.Exists(gpsDataFilePath.Substring(0, gpsDataFilePath.LastIndexOf('\\'))))
                    {
                        m_gpsXml.Save(gpsDataFilePath);
                    }
                }
            }

            /// <summary>
            /// The next saveGpsDataFile call starts a new document and builds a new file path.
            /// </summary>
            public void closeGpsDataFile()
            {
                m_gpsXml = null;
                gpsDataFilePath = "";
                m_lastWallTime = new GARNEMEX_WallTime();
            }
            #endregion
        }

        /// <summary>
        /// Adds nothing to PuDevice; used as the type of Channel.encoderStream.
        /// </summary>
        public class ChannelDevice : PuDevice
        {
            public ChannelDevice()
            {
            }
        }

        /// <summary>
        /// One media, GPS or text channel of a Pu, identified within it by channelNo.
        /// </summary>
        public class Channel
        {
            public int channelNo;
            private string m_channelName;
            private bool m_isDefaultName;
            /// <summary>
            /// 对讲，有音频输出能力就为真
            /// </summary>
            public bool speak;
            /// <summary>
            /// 软喇叭
            /// </summary>
            public bool propaganda;
            /// <summary>
            /// 服务器和监控点之间有音频输入能力就为真
            /// </summary>
            public bool audio;
            /// <summary>
            /// 服务器和监控点之间有视频输入能力就为真
            /// </summary>
            public bool video;
            /// <summary>
            /// 除通道置真打开多屏幕外，只有已经得到录像文件完整路径才置真
            /// </summary>
            public bool recordTrans;
            /// <summary>
            /// 服务器和监控点之间的多媒体传输方向
            /// </summary>
            public BVSDKAdapter.AVDirection avDirection;

            /// <summary>
            /// Backing fields for the transfer flags. Only InitDefaultTransMode writes them
            /// directly, bypassing the capability check in the setters.
            /// </summary>
            private bool m_videoTrans;
            private bool m_audioTrans;
            public bool beginTrans;
            private int m_PTZIdx;

            /// <summary>
            /// 当前预置位，保存的直接是预置位名
            /// </summary>
            public string currentPreset;
            /// <summary>
            /// 当前巡航，保存的直接是巡航名
            /// </summary>
            public string currentCruise;
            public string description;

            public int videoInIndex;
            public int audioInIndex;
            public int audioOutIndex;
            /// <summary>
            /// HasPTZ is false exactly when PTZIdx equals this value.
            /// </summary>
            public const int INVALID_INDEX = 255;

            /// <summary>
            /// 通道的音视频输入参数
            /// </summary>
            public ChannelDevice encoderStream;
            /// <summary>
            /// 在同一个配置函数执行过程中，是否有更改某个参数，就是contentChanged是否为ture。
            /// </summary>
            public bool contentChanged;
            /// <summary>
            /// 视频输入
            /// </summary>
            public PuDevice videoIn;
            /// <summary>
            /// 快照参数
            /// </summary>
            public PuDevice snapshotParam;
            /// <summary>
            /// 录像计划
            /// </summary>
            public PuDevice storageSchedule;

            public Pu parent;
            public PuDevice channelStatus;

            /// <summary>
            /// Channel numbers 65536 to 65791, 256 values, count as GPS; getGpsChannel maps GPS
            /// index g to 65536+g.
            /// </summary>
            public bool isGpsChannel
            {
                get
                {
                    if (channelNo >= 65536 && channelNo <= 65791)
                    {
                        return true;
                    }
                    return false;
                }
            }

            /// <summary>
            /// Channel numbers 0 to 65535; only these reach the dialog narrowing in
            /// HandleChannelStatusChange.
            /// </summary>
            public bool isSoundVideoChannel
            {
                get
                {
                    if (channelNo >= 0 && channelNo <= 65535)
                    {
                        return true;
                    }
                    return false;
                }
            }

            public string channelRealName
            {
                get
                {
                    return m_channelName;
                }
            }

            /// <summary>
            /// Until a non-empty name is set, this reads channel plus channelNo+1, so channelNo 0
            /// reads channel1. An empty string is stored but keeps the default flag; after a real
            /// name, the flag stays off and a later empty string reads as empty. A null value
            /// throws in the setter.
            /// </summary>
            public string channelName
            {
                get
                {
                    if (m_isDefaultName)
                    {
                        return ("channel" + (channelNo + 1).ToString());
                    }
                    else
                    {
                        return m_channelName;
                    }
                }
                set
                {
                    m_channelName = value;
                    if (value.Length != 0)
                    {
                        m_isDefaultName = false;
                    }
                }
            }

            public bool IsDefaultName
            {
                get { return m_isDefaultName; }
            }

            public bool onlineStatus
            {
                get
                {
                    return parent.onlineStatus;
                }
            }

            public BVSDKAdapter.SNAPSHOTSTATUS snapshotStatus
            {
                get;

                set;
            }
    
            public BVSDKAdapter.MANUALRECORDSTATUS manualRecordStaus
            {
                get;

                set;
            }

            public BVSDKAdapter.SOUDRECORDSTATUS soudRecordStatus
            {
                get;
                set;
            }

            /// <summary>
            /// Forced false while the channel has no video capability, so video must be set before
            /// this flag; audioTrans below works the same way with audio.
            /// </summary>
            public bool videoTrans
            {
                get { return m_videoTrans; }
                set
                {
                    if (false == video)
                    {
                        m_videoTrans = false;
                    }
                    else
                    {
                        m_videoTrans = value;
                    }
                }
            }

            public bool audioTrans
            {
                get { return m_audioTrans; }
                set
                {
                    if (false == audio)
                    {
                        m_audioTrans = false;
                    }
                    else
                    {
                        m_audioTrans = value;
                    }
                }
            }

            public int PTZIdx
            {
                get { return m_PTZIdx; }
                set { m_PTZIdx = value; }
            }

            public bool HasPTZ
            {
                get { return !((int)Channel.INVALID_INDEX == this.PTZIdx); }
            }

            /// <summary>
            /// 获取对应的Pu的ptzInfo
            /// </summary>
            public PuPtz PtzInfo
            {
                // First PuPtz of the parent whose ptzIndex equals PTZIdx, or null.
                get
                {
                    for (int i = 0; i < parent.ptzInfo.deviceInfo.Count; ++i)
                    {
                        PuPtz itemPtzInfo = (PuPtz)parent.ptzInfo.deviceInfo[i];
                        if (this.PTZIdx == itemPtzInfo.ptzIndex)
                        {
                            return (PuPtz)parent.ptzInfo.deviceInfo[i];
                        }
                    }
                    return null;
                }
            }

            /// <summary>
            /// Each sub-container gets a count of 1, and the transfer defaults come from the config
            /// option MediaTranOpt.
            /// </summary>
            public Channel(Pu pu)
            {
                parent = pu;

                m_isDefaultName = true;
                currentPreset = "";
                currentCruise = "";
                contentChanged = false;

                videoIn = new PuDevice();
                videoIn.DeviceCount = 1;

                snapshotParam = new PuDevice();
                snapshotParam.DeviceCount = 1;

                storageSchedule = new PuDevice();
                storageSchedule.DeviceCount = 1;
                channelStatus = new PuDevice();
                channelStatus.DeviceCount = 1;

                InitDefaultTransMode();
            }

            /// <summary>
            /// 更改传输模式。
            /// </summary>
            /// <param name="isTransAudio"></param>
            /// <param name="isTransVidoe"></param>
            /// <param name="isChangeWhileBeginTrans">开始传输时是否更改传输模式 false-不更改</param>
            public bool UpdateTransMode(bool isTransAudio, bool isTransVidoe, bool isChangeWhileBeginTrans)
            {
                // Returns true only when the dialog update succeeds. It returns false for a
                // running transfer that may not change, for no requested change, for no open
                // dialog (new flags kept) and for a failed dialog update (old flags restored). The
                // flags go through the capability setters, so asking for video on a channel
                // without video stores false.
                if (beginTrans && !isChangeWhileBeginTrans)
                {
                    return false;
                }

                bool oldAudioTrans = audioTrans;
                bool oldVideoTrans = videoTrans;

                if (oldAudioTrans == isTransAudio && oldVideoTrans == isTransVidoe)
                {
                    return false;
                }

                audioTrans = isTransAudio;
                videoTrans = isTransVidoe;

                CuDialog.Dialog dlg = GlobalParam.GetInstance().garnemexDialog.getDialog(this, CuDialog.EDlgOpenType.DEFAULT);
                if (dlg == null)
                {
                    return false;//还未开始传输
                }

                // The dialog's background image is cleared before it is switched to the new mode.
                dlg.playDialog.BackgroundImage = null;
                if (GlobalParam.GetInstance().garnemexDialog.updateDialog(this, isTransAudio, isTransVidoe, CuDialog.EDlgOpenType.DEFAULT, (int)GARNEMEX_UpdateType.UPDATE_AVTRANS_FLAG))
                {
                    audioTrans = isTransAudio;
                    videoTrans = isTransVidoe;
                    return true;
                }
                else
                {
                    audioTrans = oldAudioTrans;
                    videoTrans = oldVideoTrans;
                    return false;
                }
            }

            //更新时调用
            public void UpdateTransMode()
            {
                // Maps MediaTranOpt to a request: MEDIA asks for both streams, VIDEO for video
                // only, AUDIO for audio only, and any other value changes nothing. The config
                // decides whether a running transfer may change.
                string opt = GlobalParam.GetInstance().config.MediaTranOpt;
                bool isChangeWhileBeginTrans = GlobalParam.GetInstance().config.IsChangeBeginTransMode;
                if( opt.Equals("MEDIA"))
                {
                    this.UpdateTransMode(true, true, isChangeWhileBeginTrans);
                }
                if (opt.Equals("VIDEO"))
                {
                    this.UpdateTransMode(false, true, isChangeWhileBeginTrans);
                }
                if (opt.Equals("AUDIO"))
                {
                    this.UpdateTransMode(true, false, isChangeWhileBeginTrans);
                }
            }

            //刷新时调用
            public void RefurbishTransMode()
            {
                // Same mapping as UpdateTransMode, but it never changes a transfer that is already
                // running.
                string opt = GlobalParam.GetInstance().config.MediaTranOpt;
                if ( opt.Equals("MEDIA"))
                {
                    this.UpdateTransMode(true, true, false);
                }
                if (opt.Equals("VIDEO"))
                {
                    this.UpdateTransMode(false, true, false);
                }
                if (opt.Equals("AUDIO"))
                {
                    this.UpdateTransMode(true, false, false);
                }
            }

            /// <summary>
            /// Writes the fields directly because audio and video are still false at construction,
            /// and the setters would clear the flags. setChannel later clears whichever stream the
            /// channel cannot carry.
            /// </summary>
            private void InitDefaultTransMode()
            {
                string opt = GlobalParam.GetInstance().config.MediaTranOpt;
                this.m_audioTrans = opt.Equals("AUDIO");
                this.m_videoTrans = opt.Equals("VIDEO");

                if (opt.Equals("MEDIA"))
                {
                    this.m_audioTrans = true;
                    this.m_videoTrans = true;
                }  
            }

            public enum ChangeTransModeOPT
            {
                Update,
                Refurbish,
            };

            #region 通道信息排序
            /// <summary>
            /// Orders by channelNo ascending by subtraction; if either side is null or not a
            /// Channel, the two compare as equal.
            /// </summary>
            public class ChannelCompare : IComparer
            {
                public int Compare(object x, object y)
                {
                    Channel X = x as Channel;
                    Channel Y = y as Channel;
                    if (X == null || Y == null)
                    {
                        return 0;
                    }
                    return X.channelNo - Y.channelNo;
                }
            }

            #endregion
        }

        #endregion

        #region  获取PTZ参数

        /// <summary>
        /// The first call creates the pending list and a one-second timer. Later calls, when a
        /// request for the same device, channel number and session is pending, reply at once with
        /// the channel's cached PtzInfo and send nothing. A request is recorded only when the
        /// native call succeeds.
        /// </summary>
        public void getPTZPreset(Channel channel)
        {
            if (m_getPTZTimer == null)
            {
                m_getPTZList = new ArrayList();
                m_getPTZTimer = new System.Threading.Timer(this.getPTZTimerProc);
                m_getPTZTimer.Change(0, 1000);
            }
            else
            {
                if (existInGetPTZTimerList(channel))
                {
                    m_globalParam.cuToInterface.onGetPTZInfo(channel.PtzInfo);
                    return;
                }
            }

            if (BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuGetPuPtzAttr(m_globalParam.garnemexSdkHandle, channel.parent.parent.session,
                System.Text.Encoding.UTF8.GetBytes(channel.parent.id), channel.PTZIdx)))
            {
                GetPTZ getPTz = new GetPTZ();
                getPTz.channel = channel;
                getPTz.PTZidx = channel.PTZIdx;
                getPTz.time = 0;
                m_getPTZList.Add(getPTz);
            }
        }

        /// <summary>
        /// Matches the device id ignoring case, the channel number, and the session name exactly.
        /// </summary>
        private bool existInGetPTZTimerList(Channel channel)
        {
            
            for (int i = 0; i < m_getPTZList.Count; ++i)
            {
                GetPTZ getPtz = (GetPTZ)m_getPTZList[i];
                if (getPtz.channel.parent.id.Equals(channel.parent.id, StringComparison.CurrentCultureIgnoreCase) &&
                    getPtz.channel.channelNo == channel.channelNo && 
                    getPtz.channel.parent.parent.Name.Equals(channel.parent.parent.Name))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs on a pool thread, not through mainForm. The timer is disposed at the start of a
        /// tick that finds the list empty. Entries age by one per tick and are removed on the tick
        /// after reaching 60, about 61 s after the request; the list is walked backward.
        /// </summary>
        private void getPTZTimerProc(Object state)
        {
            if (m_getPTZList.Count == 0 && m_getPTZTimer != null)
            {
                m_getPTZTimer.Dispose();
                m_getPTZTimer = null;
            }

            for (int i = m_getPTZList.Count - 1; i >= 0; i--)
            {
                GetPTZ getPtz = (GetPTZ)m_getPTZList[i];
                if (getPtz.time < 60)
                {
                    getPtz.time++;
                    // GetPTZ is a struct, so the incremented copy must be stored back into the
                    // list.
                    m_getPTZList[i] = getPtz;
                }
                else
                {
                    m_getPTZList.Remove(getPtz);
                }
            }
        }

        #endregion
      
        #region session/pu/channel search
        
        /// <summary>
        /// Built from the configured login ip and port, the same key getSession(string) and
        /// Session.Name use.
        /// </summary>
        public string DefaultSessionName
        {
            get
            {
                return BVSDKAdapter.SessionName(m_globalParam.config.LoginIp, m_globalParam.config.LoginPort);
            }
        }

        /// <summary>
        /// Null whenever the configured server is not in the session list, for example before login
        /// or after a disconnect without retry.
        /// </summary>
        public Session DefaultSession
        {
            get
            {
                return getSession(DefaultSessionName);
            }
        }

        /// <summary>
        /// First Session whose handle equals the argument. A Session whose login has not stored a
        /// handle yet holds IntPtr.Zero.
        /// </summary>
        public Session getSession(IntPtr session)
        {
            for (int i = 0; i < m_alSession.Count; ++i)
            {
                Session item = (Session)m_alSession[i];
                if (item.session == session)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Exact, case-sensitive comparison with Session.Name.
        /// </summary>
        public Session getSession(string name)
        {
            for (int i = 0; i < m_alSession.Count; ++i)
            {
                Session item = (Session)m_alSession[i];
                if (item.Name.Equals(name))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// DeviceCount equals the list count whenever the list is non-empty, so this covers the
        /// whole list; with an empty list the bound check stops at once.
        /// </summary>
        public Channel getChannel(string sessionName, string puId, int channelNo)
        {
            Pu pu = getPu(sessionName, puId);
            if (pu == null)
            {
                return null;
            }

            for (int i = 0; i < pu.channel.DeviceCount; i++)
            {
                if (pu.channel.deviceInfo.Count <= i)
                {
                    break;
                }

                if (((Channel)pu.channel.deviceInfo[i]).channelNo == channelNo)
                {
                    return (Channel)pu.channel.deviceInfo[i];
                }
            }

            return null;
        }

        /// <summary>
        /// First channel with the given number on the device found by session handle, or null.
        /// </summary>
        public Channel getChannel(IntPtr session, string puId, int channelNo)
        {
            Pu pu = getPu(session, puId);
            if (pu == null)
            {
                return null;
            }

            for (int i = 0; i < pu.channel.deviceInfo.Count; i++)
            {
                Channel item = (Channel)pu.channel.deviceInfo[i];
                if (item.channelNo == channelNo)
                {
                    return (Channel)item;
                }
            }
            return null;
        }

        public Pu getPu(string sessionName, string puId)
        {
            Session session = getSession(sessionName);
            if (session == null)
            {
                return null;
            }

            return getPu(session, puId);
        }

        //puId该函数被OnGetSearchPUList,getPu调用,
        private Pu getPu(Session session, string puId)
        {
            // An id starting with UA or ua is also tried with every such prefix text replaced by
            // PU, so UA_12 matches a Pu with id PU_12. Both comparisons ignore case. Other ids are
            // matched as given.
            string strId = "";
            if (puId.StartsWith("UA"))
            {
                strId = puId.Replace("UA", "PU");
            }
            else if (puId.StartsWith("ua"))
            {
                strId = puId.Replace("ua", "PU");
            }
            
            for (int i = 0; i < session.puList.Count; i++)
            {
                Pu item = (Pu)session.puList[i];
                if (item.id.Equals(puId, StringComparison.CurrentCultureIgnoreCase) || item.id.Equals(strId, StringComparison.CurrentCultureIgnoreCase))
                {
                    return (Pu)session.puList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Resolves the handle first, so an unknown session gives null instead of a search.
        /// </summary>
        public Pu getPu(IntPtr session, string puId)
        {
           
            Session currentSession = getSession(session);
            if (currentSession == null)
            {
                return null;
            }

            return getPu(currentSession, puId);
        }

        /// <summary>
        /// First PTZ entry of the device whose ptzIndex equals the argument, or null.
        /// </summary>
        public PuPtz getPtz(string sessionName, string puId, int ptzIdx)
        {
            Pu pu = getPu(sessionName, puId);
            if (pu == null)
            {
                return null;
            }

            for (int i = 0; i < pu.ptzInfo.deviceInfo.Count; i++)
            {
                PuPtz ptz = (PuPtz)pu.ptzInfo.deviceInfo[i];
                if (ptzIdx == ptz.ptzIndex)
                {
                    return (PuPtz)ptz;
                }
            }

            return null;
        }

        /// <summary>
        /// A GPS index is offset by 65536 to form the channel number, so index 0 finds channel
        /// 65536.
        /// </summary>
        public Channel getGpsChannel(string sessionName, string puId, int gpsIdx)
        {
            Pu pu = getPu(sessionName, puId);
            if (pu == null)
            {
                return null;
            }

            for (int i = 0; i < pu.channel.deviceInfo.Count; i++)
            {
                Channel channel = (Channel)pu.channel.deviceInfo[i];
                if (gpsIdx + 65536 == channel.channelNo)
                {
                    return (Channel)channel;
                }
            }

            return null;
        }

        #endregion

        #region 目标设备搜索

        /// <summary>
        /// Appends every entry, without checking for repeats, to the session's uaList and to a list
        /// for this call only. The loaded count given to the search UI is the running total. An
        /// empty array or an unknown handle changes nothing.
        /// </summary>
        public void OnGetSearchUAList(IntPtr session, GARNEMEX_Search_UAInfo[] searchUAInfoList)
        {
            // 检查数据
            if (searchUAInfoList.Length == 0)
            {
                return;
            }

            // 获取目标会话
            Session currentSession = getSession(session);
            if (currentSession == null)
            {
                return;
            }

            // 已搜到的目标设备数量
            ArrayList alNewUAInfoList = new ArrayList();

            // 将搜索到的目标设备信息添加进会话
            for (int i = 0; i < searchUAInfoList.Length; ++i)
            {
                currentSession.uaList.Add(searchUAInfoList[i]);
                alNewUAInfoList.Add(searchUAInfoList[i]);
            }

            // 设置界面加载状态
            m_globalParam.m_SearchPuListManual.LoadedUADeviceCount = currentSession.uaList.Count;

            // 回调界面显示
            m_globalParam.cuToInterface.OnGetSearchUAListResult(currentSession, alNewUAInfoList);
        }

        public void OnGetSearchPUList(IntPtr session, BVSearchResponse searchResponse)
        {
            if (searchResponse == null)
            {
                return;
            }
            Session currentSession = getSession(session);
            if (currentSession == null)
            {
                return;
            }

            foreach (var puInfo in searchResponse.pulist)
            {

            }
        }

        /// <summary>
        /// Same per-device update as onGetPuList. In addition, new Pu objects are collected in a
        /// list passed to the UI along with bFirstResult, and each device with an open broadcast
        /// dialog is marked as broadcasting and linked to it.
        /// </summary>
        public void OnGetSearchPUList(IntPtr session, SessionEventHandler.PuInfo[] searchPuInfoList, bool bFirstResult)
        {
            //检查数据
            if (searchPuInfoList.Length < 0)
            {
                return;
            }

            Session currentSession = getSession(session);
            if (currentSession == null)
            {
                return;
            }

            ArrayList alNewPuInfoList = new ArrayList();

            // 将搜索出来的PU设备保存到Session中
            for (int i = 0; i < searchPuInfoList.Length; ++i)
            {
                // Known devices are updated in place and not added to the list for the UI, which
                // therefore holds only devices new to this session.
                Pu pu = getPu(currentSession, searchPuInfoList[i].puChannelInfo.szPUID);
                if (pu == null)
                {
                    pu = new Pu(currentSession, searchPuInfoList[i].puChannelInfo);

                    currentSession.puList.Add(pu);
                    alNewPuInfoList.Add(pu);

                    pu.id = searchPuInfoList[i].puChannelInfo.szPUID;
                    pu.Name = searchPuInfoList[i].puChannelInfo.szPUName.Replace("\n", "");

                    double lat = (searchPuInfoList[i].puChannelInfo.iLatitude) / (1e7);
                    if (BVMapAdapter.ValidLatLngValue(lat))
                    {
                        pu.position.dLat = lat;
                    }
                    double lng = (searchPuInfoList[i].puChannelInfo.iLongitude) / (1e7);
                    if (BVMapAdapter.ValidLatLngValue(lng))
                    {
                        pu.position.dLng = lng;
                    }

                    pu.channel = new PuDevice();

                    //设置权限
                    setCfgPermission(pu);
                }

                //更新服务器时间>
                pu.BootTime = searchPuInfoList[i].puChannelInfo.stBootTime;
                pu.OnlineTime = searchPuInfoList[i].puChannelInfo.stOnlineTime;

                pu.onlineStatus = (searchPuInfoList[i].puChannelInfo.iOnlineStatus == 1);

                pu.channel.deviceInfo.Clear();
                pu.serialInfo.deviceInfo.Clear();

                //将结构体中的通道数值赋给PU类的通道
                pu.channel.DeviceCount = searchPuInfoList[i].puChannelInfo.iChannelCount;

                setPuOnlineThrough(pu, searchPuInfoList[i].puChannelInfo);

                {
                    for (int j = 0; j < searchPuInfoList[i].channels.Length; j++)
                    {
                        if (searchPuInfoList[i].channels[j].iChannelIndex >= (int)GARNEMEX_EChannelType.PU_CHN_TEXT && searchPuInfoList[i].channels[j].iChannelIndex <= (int)GARNEMEX_EChannelType.PU_CHN_TEXT_END)
                        {
                            Channel channel = new Channel(pu);
                            
                            pu.serialInfo.deviceInfo.Add(channel);

                            channel.channelName = searchPuInfoList[i].channels[j].szName;
                            setChannel(channel, searchPuInfoList[i].channels[j].iMediaDir, searchPuInfoList[i].channels[j].iChannelIndex);
                        }
                        else
                        {
                            Channel channel = new Channel(pu);
                            
                            pu.channel.deviceInfo.Add(channel);

                            channel.channelName = searchPuInfoList[i].channels[j].szName;
                            setChannel(channel, searchPuInfoList[i].channels[j].iMediaDir, searchPuInfoList[i].channels[j].iChannelIndex);
                            channel.PTZIdx = searchPuInfoList[i].channels[j].iPTZIndex;
                            //查找该通道是否正在播放，如果正在播放就设置相应的状态值
                            CuDialog.Dialog dlg = m_globalParam.garnemexDialog.getDialog(channel, CuDialog.EDlgOpenType.DEFAULT);
                            if (dlg != null)
                            {
                                channel.beginTrans = dlg.channel.beginTrans;
                                channel.audioTrans = dlg.channel.audioTrans;
                                channel.videoTrans = dlg.channel.videoTrans;
                                dlg.channel = channel;
                            }
                        }
                    }
                }

                // 是否正在进行软喇叭，并对通道软喇叭状态的操作
                CuDialog.Dialog propalist = m_globalParam.garnemexDialog.GetPropagadaDialog(pu.id);
                if (propalist != null)
                {
                    pu.beginPropaganda = true;
                    pu.m_propagandaDialog = propalist;
                }
            }
            //是否正在进行对讲，并对通道对讲状态的操作
            if (m_globalParam.garnemexDialog.SpeakDialog != null)
            {
                Pu pu = getPu(m_globalParam.garnemexDialog.SpeakDialog.channel.parent.parent.Name, m_globalParam.garnemexDialog.SpeakDialog.channel.parent.id);
                if (pu != null)
                {
                    pu.beginTalk = true;
                }
            }

            //如果还有重试对话框
            if ((m_globalParam.config.PuRetry) &&
                (m_globalParam.garnemexDialog.NeedRetryDialog == true))
            {
                // As in onGetPuList, pending retry dialogs are retried, and an idle retry timer
                // starts with an immediate tick and a zero counter.
                m_globalParam.garnemexDialog.retryOnGetPuList();
                if (m_puRetryTimer == null)
                {
                    m_puRetryTimer = new System.Threading.Timer(this.retryPuTimer);
                    m_puRetryTimer.Change(0, m_globalParam.config.PuRetryInterval * 1000);
                    m_puRetryCounter = 0;
                }
            }

            // 设置界面加载状态
            m_globalParam.m_SearchPuListManual.LoadedDeviceCount = currentSession.puList.Count;

            // 回调界面显示
            m_globalParam.cuToInterface.OnGetSearchPuListResult(currentSession, alNewPuInfoList, bFirstResult);
        }
        #endregion
    }
}
