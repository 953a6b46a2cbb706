/*
 * A modal form that holds one multi-party conference for the current user and relays that
 * conference's events to an embedded layout control. CreateConfAndStart stores the
 * monitored-conference list and the online-user list, sends a create request, then shows the form
 * modally. onCreateConf receives the created conference, stores it in m_currentConf, invites the
 * eligible online users, passes the conference to the layout and starts it. The other public
 * handlers drop any event whose conference id differs from m_currentConf and forward the rest to
 * the layout. Closing, a session disconnect or a remote deletion all end in FormHide, which clears
 * the shared state.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    public class GeneralCallWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared application state; the SDK handle, default session, current user and conference
        /// manager are all read through it.
        /// </summary>
        private MonitorGlobalParam m_globalParam;
        /// <summary>
        /// Null until onCreateConf accepts a conference, and null again after FormHide. Every event
        /// handler compares ids against it, so no events are forwarded while it is null.
        /// </summary>
        private Conference.Conf m_currentConf;
        private UserControlGeneralCallLayout m_ucGeneralCallLayout;

        /// <summary>
        /// Set by CreateConfAndStart and read only when the form closes, when the started
        /// conferences in it are returned.
        /// </summary>
        private System.Collections.ArrayList m_listenConfList;
        /// <summary>
        /// Kept between CreateConfAndStart and onCreateConf, because invitations need the
        /// conference id, which exists only once the conference object arrives.
        /// </summary>
        private System.Collections.ArrayList m_onlineUserlist;

        //构造函数
        public GeneralCallWindow(MonitorGlobalParam globalParam)
        {
            // InitializeComponent creates m_ucGeneralCallLayout, so it has to run before the
            // layout receives the global parameters.
            this.InitializeComponent();
            m_globalParam = globalParam;
            m_ucGeneralCallLayout.GetGlobalParam(m_globalParam);
        }

        /// <summary>
        /// The lists are stored before the create request is sent, so that onCreateConf finds them.
        /// The caller then blocks in displayTheControl until the form is closed.
        /// </summary>
        public void CreateConfAndStart(ArrayList listenConfList, ArrayList onlineUserlist)
        {
            m_listenConfList = listenConfList;
            m_onlineUserlist = onlineUserlist;

            this.createConference();
            displayTheControl();
        }


        //使用共同组建窗体
        public void displayTheControl()
        {
            m_ucGeneralCallLayout.displayTheControl();
            // ShowDialog returns only once the form is closed or hidden.
            this.ShowDialog(); //modal 窗口
            this.WindowState = FormWindowState.Normal;
            this.Focus();
        }

        /// <summary>
        /// Returns false when there is no default session, when its status is false, or when the
        /// SDK rejects the request. A true result means only that the request was accepted; the
        /// created conference is not returned here.
        /// </summary>
        public bool createConference()
        {
            if (m_globalParam.garnemexSession.DefaultSession == null || !m_globalParam.garnemexSession.DefaultSession.status)
                return false;

            // Native buffer sized for one GARNEMEX_Conf_BaseInfo, which the SDK call reads the
            // conference settings from.
            IntPtr pBaseInfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_BaseInfo)));
            // The name is the user name, an underscore and a local timestamp. Because the format
            // uses hh, the hour is on a 12-hour clock, so 2 a.m. and 2 p.m. both give 02.
            GARNEMEX_Conf_BaseInfo pConferenceInfo = new GARNEMEX_Conf_BaseInfo
            {
                szName = m_globalParam.currentUser.Name + "_" + DateTime.Now.ToString("yyyyMMdd_hhmmss"),
                iMode = 2,//图传方式讨论多方会议
                szPassword = "",
                iTimeOut = 7200
            };

            // fDeleteOld is false because the block was just allocated and holds no earlier
            // structure to release.
            Marshal.StructureToPtr(pConferenceInfo, pBaseInfo, false);

            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfCreate(m_globalParam.garnemexSdkHandle,
                                            m_globalParam.garnemexSession.DefaultSession.session,
                                            System.Text.UTF8Encoding.UTF8.GetBytes(m_globalParam.garnemexSession.DefaultSession.id),
                                            pBaseInfo)))
            {
                Marshal.FreeHGlobal(pBaseInfo);
                return false;
            }
            return true;
        }

        // 可控权限会议：主持人为会议开始成功的会员
        public void onCreateConf(Conference.Conf conf)
        {
            // A conference that is null or has no positive iTimeOut is ignored, and m_currentConf
            // keeps its old value.
            if (conf != null && conf.iTimeOut > 0)
            {
                m_currentConf = conf;
                // m_currentConf must be assigned first, since ConfAddParticipator returns at once
                // while it is null and sends its id to the SDK.
                this.ConfAddParticipator(m_onlineUserlist);
                m_ucGeneralCallLayout.onCreateConf(m_currentConf);
                this.ConferenceStart();
            }
        }

        // on Login success,get the online User list
        public void onGetOnlineUserList(ArrayList list)
        {
            m_ucGeneralCallLayout.onGetOnlineUserList(list);
        }

        /// <summary>
        /// Linear, case-sensitive scan of the current conference's users by cuUserName. It is false
        /// when no conference is held.
        /// </summary>
        private bool ConfParticipatorIsExist(string userAccount)
        {
            if (m_currentConf == null)
            {
                return false;
            }
            foreach (Conference.User conf_user in m_currentConf.userList)
            {
                if (conf_user.cuUserName.Equals(userAccount))
                {
                    return true;
                }
            }
            return false;
        }

        private void ConfAddParticipator(ArrayList onlineUserlist)
        {
            //增加参与者
            if (m_globalParam.garnemexSession.DefaultSession == null || m_currentConf == null)
                return;
            ArrayList list = new ArrayList();

            // Each element is cast to GARNEMEX_UCFG_User_Online, so the list may hold only that
            // type. A user is invited only if the device ID starts with "CU_" or "UA_" and the
            // user is not already in the conference.
            foreach (GARNEMEX_UCFG_User_Online user in onlineUserlist)
            {
                if (user.szDevID.StartsWith("CU_") || user.szDevID.StartsWith("UA_")) {
                    if (!ConfParticipatorIsExist(user.sUserId)) {
                        GARNEMEX_Conf_Participator_Info pPartInfo = new GARNEMEX_Conf_Participator_Info();

                        pPartInfo.szID = user.szDevID;
                        pPartInfo.szAddr = user.szAddr;
                        pPartInfo.szUserName = user.sUserId;
                        pPartInfo.iApplierID = user.iApplierID;
                        pPartInfo.iStatus = -1;
                        pPartInfo.iAllowedMediaDir = 8;
                        pPartInfo.iVolume = 128;
                        list.Add(pPartInfo);
                    }
                }
            }

            // When nothing is left to invite, for example when every online user is already a
            // participant, a message box is shown and no SDK call is made.
            if (list.Count == 0) {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("", "", "没有可邀请的用户"), MessageBoxIcon.Information, MessageBoxButtons.OK);
                return;
            }

            // The participants go into one contiguous native array, stride
            // SizeOf(GARNEMEX_Conf_Participator_Info). With 3 entries of S bytes the block is 3*S
            // bytes and entry i starts at base + i*S, and list.Count must match that count.
            IntPtr pParticipatorInfos = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Info)) * list.Count);
            IntPtr pTemp = pParticipatorInfos;

            foreach (GARNEMEX_Conf_Participator_Info pPartInfo in list)
            {
                Marshal.StructureToPtr(pPartInfo, pTemp, false);
                pTemp += Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Info));
            }

            // The count passed is list.Count, the same number of structures written into the block
            // above.
            if(!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfAddParticipator(m_globalParam.garnemexSdkHandle,
                                            m_globalParam.garnemexSession.DefaultSession.session,
                                            System.Text.UTF8Encoding.UTF8.GetBytes(m_currentConf.id),
                                            pParticipatorInfos,
                                            list.Count)))
            {
                Marshal.FreeHGlobal(pParticipatorInfos);
            }
        }

        private void ConferenceStart()
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;

            // The start request is sent only while the conference's iStatus is 0, and its result
            // is not checked.
            if (m_currentConf != null && m_currentConf.iStatus == 0)
            {
                BVSDKAdapter.ManagedLayer_ConfStart(m_globalParam.garnemexSdkHandle,
                    m_globalParam.garnemexSession.DefaultSession.session,
                    System.Text.UTF8Encoding.UTF8.GetBytes(m_currentConf.id));
            }
        }


        // 会议开始或者其他监看事件通知，用于根据事件类型刷新会议显示状态
        public void displayAConference(Conference.Conf conf)
        {
            if (m_currentConf != null && conf != null)
            {
                // Matching here ignores case, while OnConfUserLoginOut, OnStartOrEndSpeak and
                // onConfAddParticipatorBeAgreeOrRefuse compare ids exactly.
                if (m_currentConf.id.Equals(conf.id, StringComparison.CurrentCultureIgnoreCase))
                {
                    m_ucGeneralCallLayout.displayAConference(conf);
                }
            }
        }


        // 接收到用户登录或退出的 CU 通知
        public void OnUserLoginOrLogout(GARNEMEX_Event_Source source)   
        {
            // Events pass three filters in turn: both IDs non-empty, event type 20480, and a
            // device ID prefixed "CU_" or "UA_". Anything else returns without effect.
            if (source.szID.Length <= 0 || source.szDevID.Length <= 0)
                return;

            if (source.iEventType != 20480)
                return;

            if (!source.szDevID.StartsWith("CU_") && !source.szDevID.StartsWith("UA_"))
                return;

            //增加新登录的用户
            if (m_currentConf != null)
            {
                // Login events are acted on only while a conference is held, and only for users
                // not already in it.
                if (!this.ConfParticipatorIsExist(source.szID))
                {
                    ArrayList list = new ArrayList();

                    // The event is repackaged as an online-user record so that the same invitation
                    // path can be reused. iValue becomes the applier ID and the address is left
                    // empty.
                    GARNEMEX_UCFG_User_Online info = new GARNEMEX_UCFG_User_Online();
                    info.sUserId = source.szID;
                    info.szDevID = source.szDevID;
                    info.iApplierID = source.iValue;
                    info.szAddr = "";
                    list.Add(info);
                    this.ConfAddParticipator(list);
                }
            }
        }

        public void OnConfUserLoginOut(Conference.Conf conf,GARNEMEX_Conf_Participator_Info partInfo, int submethod, int iOldParticipatorStatus)
        {
            if (m_currentConf != null && conf != null)
            {
                if (m_currentConf.id.Equals(conf.id))
                {
                    m_ucGeneralCallLayout.OnConfUserLoginOut(partInfo, submethod, iOldParticipatorStatus);
                }
            }
        }

        /// <summary>
        /// Returns false only when a conference is held and the manager fails to delete it; with no
        /// conference it returns true. m_currentConf is left as it is, and FormHide clears it.
        /// </summary>
        public bool deleteConference()
        {
            if (m_currentConf != null)
            {
                bool ret = m_globalParam.conference.deleteConference(m_currentConf.id, Conference.EExitStyle.DELETE);
                if (!ret)
                {
                    return false;
                }
            }
            return true;
        }

        public void OndeleteConf(string confId)
        {
            // A null or empty id is ignored. A matching id runs the same cleanup as closing,
            // without deleting the conference or returning monitored ones.
            if (m_currentConf != null && confId != null && confId != "")
            {
                if (m_currentConf.id.Equals(confId, StringComparison.CurrentCultureIgnoreCase))
                {
                    this.FormHide();
                }
            }
        }

        /// <summary>
        /// Resets the layout, drops the conference and both lists, and hides the form. Events are
        /// then ignored until onCreateConf sets a new conference.
        /// </summary>
        private void FormHide()
        {
            m_ucGeneralCallLayout.FormHide();
            m_ucGeneralCallLayout.onSessionDisconnect();
            m_currentConf = null;
            this.Visible = false;
            m_listenConfList = null;
            m_onlineUserlist = null;
        }

        public void OnStartOrEndSpeak(Conference.User user, int submethod)
        {
            // Unlike the other forwarding handlers, this one also requires a default session.
            if (m_globalParam.garnemexSession.DefaultSession == null)
                return;
            if (m_currentConf != null && user != null)
            {
                if (user.parent != null)
                {
                    // The speaker's conference is found through user.parent, so a user with no
                    // parent is ignored.
                    if (m_currentConf.id.Equals(user.parent.id))
                    {
                        m_ucGeneralCallLayout.OnStartOrEndSpeak(user, submethod);
                    }
                }
            }
        }

        public void onConfAddParticipatorBeAgreeOrRefuse(String confId, GARNEMEX_Conf_Participator_Info info, bool agree)
        {
            if (m_currentConf != null && confId != null && confId != "")
            {
                if (m_currentConf.id.Equals(confId))
                {
                    m_ucGeneralCallLayout.onConfAddParticipatorBeAgreeOrRefuse(info, agree);
                }
            }
        }

        /// <summary>
        /// Runs only the local cleanup; it does not call deleteConference or ReturnListenConf.
        /// </summary>
        public void onSessionDisconnect()
        {
            FormHide();
        }

        private void GeneralCallWindow_Load(object sender, EventArgs e)
        {
            ChangeLanguage();
        }

        /// <summary>
        /// Public so the text and font can be applied again after a language change. Load calls it
        /// for the first display.
        /// </summary>
        public void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
        }

        private void GeneralCallWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            //窗口关闭事件 释放会议，窗口隐藏，释放会议，通知服务器以主持人身份删
            // The window is shown modally only, and a closed modal window is only hidden and can be
            // shown again (a close cancelled here, with the window hidden, leaves the other windows
            // disabled under Mono). Keep this order: the conference is deleted and the monitored
            // conferences are returned while m_currentConf and m_listenConfList are still set, and
            // FormHide then clears both.
            this.deleteConference();
            ReturnListenConf();
            this.FormHide();
        }

        private void ReturnListenConf()
        {
            if (m_listenConfList != null)
            {
                // Each element is cast to Conference.Conf, and conferences not in the Started
                // state are skipped.
                foreach (Conference.Conf conf in m_listenConfList)
                {
                    //会议已开启才需要返回
                    if (conf.status == Conference.Conf.Status.Started)
                    {
                        m_globalParam.conference.returnConference(conf);
                    }
                }
            }
        }

        public void onUserJointed(Conference.User user)
        {
            if (m_currentConf != null && user != null)
            {
                if (user.parent != null)
                {
                    if (user.parent.id.Equals(m_currentConf.id, StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Users are matched to the conference through user.parent, without regard
                        // to case.
                        m_ucGeneralCallLayout.onUserJointed(user);
                    }
                }
            }
        }

        public void onDeleteUser(string confId, GARNEMEX_Conf_Participator_Info partInfo)
        {
            if (m_currentConf != null && confId != null && confId != "")
            {
                // Only the participator info is forwarded; the conference id serves just to
                // filter.
                if (confId.Equals(m_currentConf.id, StringComparison.CurrentCultureIgnoreCase))
                {
                    m_ucGeneralCallLayout.onDeleteUser(partInfo);
                }
            }
        }

        public void onMonUser(Conference.User user, int submethod)
        {
            if (m_currentConf != null && user != null)
            {
                if (user.parent != null)
                {
                    if (user.parent.id.Equals(m_currentConf.id, StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Forwarded to the layout's onModUser for the same conference-id match
                        // used by onUserJointed.
                        m_ucGeneralCallLayout.onModUser(user, submethod);
                    }
                }
            }
        }

        #region 代码工厂管理的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Releases designer components only when called from Dispose, not from a finalizer;
            // the base form then releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ucGeneralCallLayout = new EvneTra.UserControlGeneralCallLayout();
            this.SuspendLayout();
            // 
            // m_ucGeneralCallLayout
            // 
            this.m_ucGeneralCallLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ucGeneralCallLayout.Location = new System.Drawing.Point(0, 0);
            this.m_ucGeneralCallLayout.Name = "m_ucGeneralCallLayout";
            this.m_ucGeneralCallLayout.Size = new System.Drawing.Size(716, 531);
            this.m_ucGeneralCallLayout.TabIndex = 0;
            // 
            // GeneralCallWindow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(718, 533);
            this.Controls.Add(this.m_ucGeneralCallLayout);

            this.Name = "GeneralCallWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "全呼";
            this.TopMost = true;

            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GeneralCallWindow_FormClosing);
            this.Load += new System.EventHandler(this.GeneralCallWindow_Load);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
