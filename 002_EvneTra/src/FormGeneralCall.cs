/*
 * Runs a general-call conference as a reusable modal dialog with one push-to-talk button.
 * CreateConfAndStart sends a create request through BVSDKAdapter and shows the dialog, and the on*
 * methods then move things forward. onCreateConf stores the conference and requests the online
 * user list. onGetOnlineUserList invites the online CU_ and UA_ devices and starts the conference.
 * onConferenceStart enables the button. Clicks toggle speaking and are throttled by a 1.5 second
 * timer. Closing the window deletes the conference, returns the started listened conferences and
 * hides the form with its state reset.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using SelraRix;
using EvneTra.Properties;
using static EvneTra.Conference;


namespace EvneTra
{
    public class FormGeneralCall : Form
    {
        private String strStartSpeak = "";
        private String strEndSpeak = "";
        private MonitorGlobalParam m_globalParam;
        private Conf m_currentConf;
        /// <summary>
        /// Set by CreateConfAndStart; on closing, each conference here whose status is Started goes
        /// to returnConference, and FormHide then drops the reference.
        /// </summary>
        private ArrayList m_listenConfList;                  //加入会议集合(正在监听会议列表)
        /// <summary>
        /// Makes onGetOnlineUserList act on one reply only: GetOnlineUserList clears it after a
        /// successful request, the first reply sets it, and FormHide clears it again.
        /// </summary>
        private bool m_HasSendGetOnlineUserListCmd;
        private Timer sendStartSpeakClock;                  //发言按钮单机发送计时器
        private bool _isSendAlready;                        //是否已经发送过了
        private int m_StartOrSpeak;  
        //1:开始发言 0:结束发言

        private System.ComponentModel.IContainer components;
        private ListView listViewGeneralCall;
        private ColumnHeader columnHeaderStatus;
        private ColumnHeader columnHeaderName;
        private ColumnHeader columnHeaderAccount;
        private Button buttonEnd;
        private Button buttonStart;
        private Button btn_StartOrEndGeneralCall;
        private ToolTip toolTipGeneralCall;

        /// <summary>
        /// The throttle timer is created once here; the instance is reused across calls because
        /// closing only hides the form.
        /// </summary>
        public FormGeneralCall(MonitorGlobalParam globalParam)
        {
            InitializeComponent();
            m_globalParam = globalParam;
            initialSendStartSpeak();
            m_HasSendGetOnlineUserListCmd = false;
        }

        private void Initial()
        {
            btn_StartOrEndGeneralCall.Image = EvneTra.Properties.Resources.GeneralCall_StartSpeak;
        }
  
        //添加imagelist 辉添图片
        private void inialListViewImageList()
        {
            this.listViewGeneralCall.SmallImageList = new ImageList();  //增加图片
            this.listViewGeneralCall.SmallImageList.Images.Add(EvneTra.Properties.Resources.PropagandaOk);//(0);
            this.listViewGeneralCall.SmallImageList.Images.Add(EvneTra.Properties.Resources.PropagandaError);//(1);
        }


        //创建会议并显示界面
        public void CreateConfAndStart(ArrayList listenConfList)
        {
            m_listenConfList = listenConfList;
            createConference();
            displayTheControl();
        }
        
        public void displayTheControl()
        {
            // Resets the button to the start-speaking state and keeps it disabled until
            // onConferenceStart sees the matching conference.
            m_StartOrSpeak = 1;
            btn_StartOrEndGeneralCall.Enabled = false;
            btn_StartOrEndGeneralCall.Image = EvneTra.Properties.Resources.GeneralCall_StartSpeak;
            // ShowDialog blocks until the modal display ends, so the tooltip, window state and
            // focus lines below run only after that.
            ShowDialog();
            this.toolTipGeneralCall.SetToolTip(this.btn_StartOrEndGeneralCall, this.strStartSpeak); 
            WindowState = FormWindowState.Normal;
            this.Focus();
        }
        /// <summary>
        /// 创建一个全呼会议
        /// </summary>
        /// <returns></returns>
        public bool createConference()
        {
            // Returns false without allocating anything when there is no default session or its
            // status flag is false.
            if (m_globalParam.garnemexSession.DefaultSession == null || !m_globalParam.garnemexSession.DefaultSession.status)
            {
                return false;
            }

            IntPtr pStruct = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_BaseInfo)));
            GARNEMEX_Conf_BaseInfo conf = new GARNEMEX_Conf_BaseInfo();
            // The name is the current user's name in parentheses followed by the local time as
            // yyyy_MM_dd_hh_mm_ss_ffff, where hh is the 12-hour clock and ffff gives
            // ten-thousandths of a second.
            conf.szName = "("+ m_globalParam.currentUser.Name + ")" + DateTime.Now.ToString("yyyy_MM_dd_hh_mm_ss_ffff");
            conf.iMode = (int)Conference.Conf.CONF_MODE.GENERAL_CALL;
            conf.szPassword = "";
            conf.iTimeOut = 2 * 60 * 60;

            Marshal.StructureToPtr(conf, pStruct, false);

            // A true result only means ManagedLayer_ConfCreate succeeded; m_currentConf stays
            // unset until onCreateConf receives a conference.
            if (!(BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfCreate(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_globalParam.garnemexSession.DefaultSession.id), pStruct))))
            {
                Marshal.FreeHGlobal(pStruct);
                return false;
            }

            return true;
        }       

        public void onCreateConf(Conf conf)
        {
            // A null conference, or one whose iTimeOut is zero or negative, is ignored and leaves
            // m_currentConf unchanged.
            if (conf != null && conf.iTimeOut > 0)
            {
                m_currentConf = conf;   
                GetOnlineUserList();
            }
        }

        public void GetOnlineUserList()
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            if (!(BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuGetOnlineUserList(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session))))
            {
                return;
            }
            // The flag is cleared only after the request succeeds, so that the next
            // onGetOnlineUserList reply is acted on.
            m_HasSendGetOnlineUserListCmd = false;
        }

        public void onGetOnlineUserList(ArrayList onlineUserlist)
        {
            // Only the first reply after the flag is cleared adds participants and calls
            // ConferenceStart. ConferenceStart runs even when there was nobody to add. Later
            // replies are dropped until the flag is cleared again.
            if (!m_HasSendGetOnlineUserListCmd)
            {
                m_HasSendGetOnlineUserListCmd = true;
                ConfAddParticipator(onlineUserlist);
                ConferenceStart();
            }
        }

        private bool ConfParticipatorIsExist(string userAccount)
        {
            if (m_currentConf == null)
            {
                return false;
            }
            
            // The match is an exact, case-sensitive comparison of cuUserName with the given
            // account, which is either the online sUserId or the event's szID.
            foreach (User oUser in m_currentConf.userList)
            {
                if ((oUser as User).cuUserName.Equals(userAccount))
                {
                    return true;
                }
            }
            return false;
        }

        private void ConfAddParticipator(ArrayList onlineUserlist)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null || m_currentConf == null)
            {
                return;
            }

            ArrayList confList = new ArrayList();

            foreach(GARNEMEX_UCFG_User_Online online in onlineUserlist)
            {
                // Only devices whose ID starts with CU_ or UA_ are invited. Users already listed
                // in m_currentConf.userList are skipped.
                if (online.szDevID.StartsWith("CU_") || online.szDevID.StartsWith("UA_"))
                {
                    if (!ConfParticipatorIsExist(online.sUserId))
                    {
                        GARNEMEX_Conf_Participator_Info info = new GARNEMEX_Conf_Participator_Info();
                        info.szID = online.szDevID;
                        info.szAddr = online.szAddr;
                        info.szUserName = online.sUserId;
                        info.iApplierID = online.iApplierID;
                        info.iStatus = -1;
                        info.iAllowedMediaDir = 8;
                        info.iVolume = 128;
                        confList.Add(info);
                    }
                }
            }

            // With nobody to add, a message box informs the user and no SDK call is made.
            if(confList.Count == 0)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("FormGeneralCall", "No_Online_User", "当前没有可邀请的在线用户"), MessageBoxIcon.Information, MessageBoxButtons.OK);
                return;
            }

            //添加与会者
            IntPtr pStruct = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Info)) * confList.Count);
            // The participants are packed into one contiguous block holding Count structs. With 3
            // entries of size S, the block is 3S bytes and tmp writes them at offsets 0, S and 2S.
            // The SDK receives the block together with confList.Count.
            IntPtr tmp = pStruct;
            foreach (Object o in confList)
            {
                Marshal.StructureToPtr((GARNEMEX_Conf_Participator_Info)o, tmp, false);
                tmp += Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Info));
            }

            if (!(BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfAddParticipator(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id), pStruct, confList.Count))))
            {
                Marshal.FreeHGlobal(pStruct);             
            }
        }

        private void ConferenceStart()
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            // The start request is sent only while the conference's iStatus is 0, and its result
            // is not checked.
            if (m_currentConf != null && m_currentConf.iStatus == 0)
            {
                BVSDKAdapter.ManagedLayer_ConfStart(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id));              
            }
        }

        public void onConferenceStart(Conf conf)
        {
            if (m_currentConf != null && m_currentConf.id.Equals(conf.id,StringComparison.CurrentCultureIgnoreCase))
            {
                btn_StartOrEndGeneralCall.Enabled = true;
            }
        }

        //成员登陆/退出事件
        public void OnUserLoginOrLogout(GARNEMEX_Event_Source source)
        {            
            // Events with an empty szID or szDevID, or with an event type other than 20480, are
            // ignored.
            if (source.szID.Length <= 0 || source.szDevID.Length <= 0 || source.iEventType != 20480)
            {
                return;
            }

            if (!(source.szDevID.StartsWith("CU_") || source.szDevID.StartsWith("UA_")))
            {
                return;
            }

            if (m_currentConf != null)
            {
                if (!ConfParticipatorIsExist(source.szID)) //不存在则新增
                {
                    // Wraps the event in a one-element online list so that ConfAddParticipator can
                    // reuse its prefix filter and struct packing. The applier ID comes from the
                    // event's iValue and the address is left empty.
                    ArrayList onlineUserlist = new ArrayList();
                    GARNEMEX_UCFG_User_Online online = new GARNEMEX_UCFG_User_Online();
                    online.sUserId = source.szID;
                    online.szDevID = source.szDevID;
                    online.iApplierID = source.iValue;
                    online.szAddr = "";
                    onlineUserlist.Add(online);
                    ConfAddParticipator(onlineUserlist);
                }
            }
        }
    

        //监听退出事件
        public void OnConfUserLoginOut(Conf conf, GARNEMEX_Conf_Participator_Info partInfo)
        {
            if (m_currentConf != null && conf != null)
            {
                // Acts only for the current conference, matched by a case-sensitive ID comparison,
                // and only when the participant's iStatus is positive. It then sends code 140817
                // with that participant's ID, user name and PID.
                if (m_currentConf.id.Equals(conf.id) && partInfo.iStatus > 0)
                {
                    if (m_globalParam.garnemexSession.DefaultSession != null)
                    {
                        IntPtr pStruct = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Invite)));
                        GARNEMEX_Conf_Participator_Invite invite = new GARNEMEX_Conf_Participator_Invite();
                        invite.szID = partInfo.szID;
                        invite.szUserName = partInfo.szUserName;
                        invite.iPID = partInfo.iPID;

                        Marshal.StructureToPtr(invite, pStruct, false);

                        if (!(BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_InviteJionOrShiftOutConf(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(conf.id), pStruct, 140817))))
                        {
                            Marshal.FreeHGlobal(pStruct);
                        }
                    }
                }
            }
        }
        //删除会议
        public bool deleteConference()
        {
            // Returns true when there is no current conference or when Conference.deleteConference
            // reports success, and false only when an attempted delete fails.
            if (m_currentConf != null && !m_globalParam.conference.deleteConference(m_currentConf.id, EExitStyle.DELETE))
            {
                return false;
            }
            return true;
        }

        public void OndeleteConf(Conf conf)
        {
            if (m_currentConf != null && m_currentConf.id.Equals(conf.id,StringComparison.CurrentCultureIgnoreCase))
            {
                FormHide();
            }
        }

        private void FormHide()
        {
            // Clears all per-call state so the same hidden form can run another general call.
            m_currentConf = null;
            this.Visible = false;
            m_StartOrSpeak = 1;
            m_HasSendGetOnlineUserListCmd = false;
            m_listenConfList = null;
        }

        private void initialSendStartSpeak()
        {
            // One-shot throttle: each speak request disables the button and starts this 1500 ms
            // timer, and the first Tick stops the timer and re-enables the button.
            sendStartSpeakClock = new Timer();
            sendStartSpeakClock.Interval = 1500;
            sendStartSpeakClock.Tick += new EventHandler(sendStartSpeakClock_Tick);
        }

        private void sendStartSpeakClock_Tick(object sender, EventArgs e)
        {
            sendStartSpeakClock.Stop();
            isSendAlready = false;
            btn_StartOrEndGeneralCall.Enabled = true;
        }
        /// <summary>
        /// 是否已经发送开始发言消息
        /// </summary>
        private bool isSendAlready
        {
            get { return _isSendAlready; }
            // Setting true disables the button and starts the timer. Setting false re-enables the
            // button but leaves the timer alone, so Tick stops the timer itself.
            set
            {
                _isSendAlready = value;
                btn_StartOrEndGeneralCall.Enabled = !value;
                if (value)
                {
                    sendStartSpeakClock.Start();
                }
            }
        }

        //开始讲话/结束讲话
        private void startOrEndSpeak()
        {
            if (m_globalParam.garnemexSession.DefaultSession == null || m_currentConf == null)
            {
                return;
            }

            GARNEMEX_Conf_Participator_Info info = new GARNEMEX_Conf_Participator_Info();
            // The speak request is sent on behalf of the conference creator, using its applyID,
            // PID, id and cuUserName.
            info.iApplierID = m_currentConf.creater.applyID;
            info.iPID = m_currentConf.creater.PID;
            info.szID = m_currentConf.creater.id;
            info.szUserName = m_currentConf.creater.cuUserName;
            IntPtr pStruct = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Info)));
            Marshal.StructureToPtr(info, pStruct, false);

            if (!(BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfParticipatorApplySpeak(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id), pStruct, m_StartOrSpeak))))
            {
                Marshal.FreeHGlobal(pStruct);        
            }
            // The throttle is armed whether or not the SDK call succeeded, so the button is
            // disabled for 1.5 s after every click that reaches this point.
            isSendAlready = true;

        }       

        private void btn_StartOrEndGeneralCall_Click(object sender, EventArgs e)
        {
            startOrEndSpeak();
        }

        public void OnStartOrEndSpeak(User user, int submethod)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            // Only the user that getUser resolves from the session's cuId, the current user's id
            // and the session's applyId can change the button.
            if (m_globalParam.conference.getUser(m_currentConf, m_globalParam.garnemexSession.DefaultSession.cuId, m_globalParam.currentUser.id, m_globalParam.garnemexSession.DefaultSession.applyId) == user)
            {
                // 140811 shows the end-speaking image and tooltip and makes the next click send 0.
                // 140812 or 140808 restore the start-speaking state and the value 1. Any other
                // code changes nothing.
                if (submethod == 140811)
                {
                    btn_StartOrEndGeneralCall.Image = EvneTra.Properties.Resources.GeneralCall_EndSpeak;
                    this.toolTipGeneralCall.SetToolTip(this.btn_StartOrEndGeneralCall, this.strEndSpeak);
                    m_StartOrSpeak = 0;
                }
                else if (submethod == 140812 ||
                    submethod == 140808)
                {
                    btn_StartOrEndGeneralCall.Image = EvneTra.Properties.Resources.GeneralCall_StartSpeak;
                    this.toolTipGeneralCall.SetToolTip(this.btn_StartOrEndGeneralCall, this.strStartSpeak);
                    m_StartOrSpeak = 1;
                }
            }
        }
        public void onSessionDisconnect()
        {
            FormHide();
        }

        private void FormGeneralCall_Load(object sender, EventArgs e)
        {
            this.ChangeLanguage();
        }

        public void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            // Loads the tooltip texts for both states, with built-in defaults. Both fields stay
            // empty strings until this runs on Load.
            this.strStartSpeak = MultiLanguage.ConvertString("FormGeneralCall", "strStartSpeak", "开始发言");
            this.strEndSpeak = MultiLanguage.ConvertString("FormGeneralCall", "strEndSpeak", "结束发言");
            MultiLanguage.ChangeFont(this);
        }

        private void FormGeneralCall_FormClosing(object sender, FormClosingEventArgs e)
        {
            //关闭窗口时并不真正退出，而是隐藏起来
            e.Cancel = true;
            // The order matters here. deleteConference needs m_currentConf, and ReturnListenConf
            // needs m_listenConfList, and FormHide sets both to null.
            deleteConference();
            ReturnListenConf();
            FormHide();
        }

        private void ReturnListenConf()
        {
            if (m_listenConfList != null) //把所有加入会议都还原
            {
                foreach (Conf conf in m_listenConfList)
                {
                    if (conf.status == Conf.Status.Started)
                    {
                        m_globalParam.conference.returnConference(conf);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the list view and the plain start and end buttons are created hidden at
        /// zero size, so only the 128×135 speak button shows.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listViewGeneralCall = new ListView();
            this.columnHeaderStatus = new ColumnHeader();
            this.columnHeaderName = new ColumnHeader();
            this.columnHeaderAccount = new ColumnHeader();
            this.buttonEnd = new Button();
            this.buttonStart = new Button();
            this.btn_StartOrEndGeneralCall = new Button();
            this.toolTipGeneralCall = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // listViewGeneralCall
            // 
            this.listViewGeneralCall.BackColor = Color.AliceBlue;
            this.listViewGeneralCall.Columns.AddRange(new ColumnHeader[] {
            this.columnHeaderStatus,
            this.columnHeaderName,
            this.columnHeaderAccount});
            this.listViewGeneralCall.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.listViewGeneralCall.FullRowSelect = true;
            this.listViewGeneralCall.Location = new Point(12, 81);
            this.listViewGeneralCall.Name = "listViewGeneralCall";
            this.listViewGeneralCall.Size = new Size(0, 0);
            this.listViewGeneralCall.TabIndex = 7;
            this.listViewGeneralCall.UseCompatibleStateImageBehavior = false;
            this.listViewGeneralCall.View = View.Details;
            this.listViewGeneralCall.Visible = false;
            // 
            // columnHeaderStatus
            // 
            this.columnHeaderStatus.Text = "状态";
            this.columnHeaderStatus.TextAlign = HorizontalAlignment.Center;
            this.columnHeaderStatus.Width = 80;
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "姓名";
            this.columnHeaderName.TextAlign = HorizontalAlignment.Center;
            this.columnHeaderName.Width = 160;
            // 
            // columnHeaderAccount
            // 
            this.columnHeaderAccount.Text = "账号";
            this.columnHeaderAccount.TextAlign = HorizontalAlignment.Center;
            this.columnHeaderAccount.Width = 150;
            // 
            // buttonEnd
            // 
            this.buttonEnd.Location = new Point(265, 33);
            this.buttonEnd.Name = "buttonEnd";
            this.buttonEnd.Size = new Size(0, 0);
            this.buttonEnd.TabIndex = 8;
            this.buttonEnd.Text = "结束";
            this.buttonEnd.UseVisualStyleBackColor = true;
            this.buttonEnd.Visible = false;
            // 
            // buttonStart
            // 
            this.buttonStart.Location = new Point(69, 33);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new Size(0, 0);
            this.buttonStart.TabIndex = 8;
            this.buttonStart.Text = "开始";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Visible = false;
            // 
            // btn_StartOrEndGeneralCall
            // 
            this.btn_StartOrEndGeneralCall.Location = new Point(145, 118);
            this.btn_StartOrEndGeneralCall.Name = "btn_StartOrEndGeneralCall";
            this.btn_StartOrEndGeneralCall.Size = new Size(128, 135);
            this.btn_StartOrEndGeneralCall.TabIndex = 11;
            this.toolTipGeneralCall.SetToolTip(this.btn_StartOrEndGeneralCall, "开始发言");
            this.btn_StartOrEndGeneralCall.UseVisualStyleBackColor = true;
            this.btn_StartOrEndGeneralCall.Click += new EventHandler(this.btn_StartOrEndGeneralCall_Click);
            // 
            // FormGeneralCall
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(422, 373);
            this.Controls.Add(this.btn_StartOrEndGeneralCall);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.buttonEnd);
            this.Controls.Add(this.listViewGeneralCall);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FormGeneralCall";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "全呼";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.FormGeneralCall_FormClosing);
            this.Load += new EventHandler(this.FormGeneralCall_Load);
            this.ResumeLayout(false);
        }
         
    }
}
