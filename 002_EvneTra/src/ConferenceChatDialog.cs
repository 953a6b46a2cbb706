/*
 * A conference chat view made of three parts: an info pane (dialogInfo), a send pane
 * (m_dialogSend) and panelReceived, which shows one received-message control at a time. One
 * ConferenceDialogReceived is kept per conference id. It is created the first time that conference
 * is displayed, and that same step asks for the conference's message history. Showing another
 * conference swaps which stored control sits in panelReceived. Later events such as messages, user
 * changes, deletion and disconnect are routed by conference id to the matching control, and
 * history or offline messages are also written to the local record DB. SetGlobalParam has to run
 * before any display or message method, because those methods dereference m_globalParam.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using SelraRix;
using static SelraRix.UserGroupInfo;
using static EvneTra.Conference;

namespace EvneTra
{
    public class ConferenceChatDialog : UserControl
    {
        /// <summary>
        /// Maps a conference id to its chat control. An entry is added on first display, removed in
        /// onConfDeleted, and the whole map is emptied in onSessionDisconnect. Lookups below check
        /// ContainsKey first, so an unknown id is a silent no-op.
        /// </summary>
        private Dictionary<string, ConferenceDialogReceived> dialogReceicedDictionary;        // <会议ID，窗口> 对
        /// <summary>
        /// Set only through SetGlobalParam. Some handlers below read GlobalParam.GetInstance()
        /// directly instead, so they still work before this field is set.
        /// </summary>
        private MonitorGlobalParam m_globalParam;
        private TreeNode m_CurrentConferenceNode;  // 当前的节点
        private Conf m_conf;       // 会议  

        public ConferenceDialogInfo dialogInfo;
        private ConferenceDialogSend m_dialogSend;
        /// <summary>
        /// The control currently placed in panelReceived. Only reAddReceived assigns it, and the
        /// display methods compare it with the dictionary entry to decide whether the panel has to
        /// be swapped.
        /// </summary>
        private ConferenceDialogReceived m_currentDialogReceived;

        private System.ComponentModel.IContainer components;
        private Panel panelReceived;

        public ConferenceChatDialog()
        {
            InitializeComponent();
            // The dictionary is created after InitializeComponent, so no handler wired there may
            // touch it during construction.
            dialogReceicedDictionary = new Dictionary<string, ConferenceDialogReceived>();
        }
        public void SetGlobalParam(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
        }
        //显示单个会议
        public void displayAConference(TreeNode node, Conf conf)
        {
            m_CurrentConferenceNode = node;
            m_conf = conf;
            // On the first display of a conference id, a chat control is created and stored even
            // if the conference is not the selected one.
            if (!dialogReceicedDictionary.ContainsKey(m_conf.id))
            {
                ConferenceDialogReceived receivedControl = new ConferenceDialogReceived((MonitorGlobalParam)GlobalParam.GetInstance());
                if (receivedControl == null)
                {
                    return;
                }
                dialogReceicedDictionary.Add(m_conf.id, receivedControl);
                // a conference in the background gets its view without taking over the panel
                if (node == m_globalParam.conferenceLeft.GetSelectedConferenceNode())
                {
                    reAddReceived(receivedControl);
                }
                // a chat view first made asks the server for the conference's history
                m_globalParam.m_SearchConfMsg.SearchHistoryMsg_ConfId(m_conf.id);
            }
            else
            {
                // The control already exists. It is moved into the panel only if it is not already
                // shown and its node is the one selected in the left tree; otherwise the panel
                // keeps showing the current conference.
                if (dialogReceicedDictionary[m_conf.id] != m_currentDialogReceived
                    && node == m_globalParam.conferenceLeft.GetSelectedConferenceNode())
                {
                    reAddReceived(dialogReceicedDictionary[m_conf.id]);
                }
            }
            // The info pane is refreshed for every call. The send pane and received control are
            // touched only for the selected node, and in that case m_currentDialogReceived is
            // guaranteed to be this conference's control, either just swapped in or already
            // matching.
            dialogInfo.displayAConference(node, conf, false, false, false);
            if (node == m_globalParam.conferenceLeft.GetSelectedConferenceNode())
            {
                m_dialogSend.diaplayAConference(conf);
                String speakPeopleName = dialogInfo.FindConfSpeakPeople();
                m_dialogSend.SetSpeakPeopleName(speakPeopleName);
                m_currentDialogReceived.diaplayAConference(conf);
            }
            // The talk area is made visible even when the node is not the selected one.
            talkPanelEnabled(true);
        }
        //显示单个会议(用户节点点击时处理）
        public void displayAConferenceNodeClick(TreeNode node, Conf conf)
        {
            // Same flow as displayAConference, but with no check on the left tree's selection: the
            // clicked node is treated as selected, so the panel is always switched to this
            // conference and the send pane always updated.
            m_CurrentConferenceNode = node;
            m_conf = conf;
            if (!dialogReceicedDictionary.ContainsKey(m_conf.id))
            {
                ConferenceDialogReceived receivedControl = new ConferenceDialogReceived((MonitorGlobalParam)GlobalParam.GetInstance());
                if (receivedControl == null)
                {
                    return;
                }
                dialogReceicedDictionary.Add(m_conf.id, receivedControl);
                reAddReceived(receivedControl);
                m_globalParam.m_SearchConfMsg.SearchHistoryMsg_ConfId(m_conf.id);
            }
            else
            {
           
                // When the control is already present it is shown as is. Only a different
                // conference's control causes a swap.
                if (dialogReceicedDictionary[m_conf.id] != m_currentDialogReceived)
                {
                   
                    reAddReceived(dialogReceicedDictionary[m_conf.id]);
                    
                }
            }

            dialogInfo.displayAConference(node, conf, false, false, false);
            m_dialogSend.diaplayAConference(conf);
            String speakPeopleName = dialogInfo.FindConfSpeakPeople();
            m_dialogSend.SetSpeakPeopleName(speakPeopleName);
            m_currentDialogReceived.diaplayAConference(conf);
            talkPanelEnabled(true);
        }
        public void displayAManageConf(TreeNode node, Conf conf)
        {
            // Management view: only the info pane is filled. No chat control is created, no
            // history is requested, and the talk area is hidden.
            m_CurrentConferenceNode = node;
            m_conf = conf;
            dialogInfo.displayAConference(node, conf, false, false, false);
            talkPanelEnabled(false);
        }
        public void talkPanelEnabled(bool endbled)
        {
            // Only the received panel and send pane are toggled; the info pane stays visible in
            // both states.
            panelReceived.Visible = endbled;
            m_dialogSend.Visible = endbled;
        }
        //增加收到消息输入框
        private void reAddReceived(ConferenceDialogReceived receivedControl)
        {
            // Clear only detaches the previous control. It is not disposed and stays in the
            // dictionary, so switching back shows its earlier messages without a new history
            // request.
            panelReceived.Controls.Clear();
            m_currentDialogReceived = receivedControl;
            // The size is copied before the anchors are set, so the control fills the panel from
            // the start and then resizes with it.
            m_currentDialogReceived.Width = panelReceived.Width;
            m_currentDialogReceived.Height = panelReceived.Height;
            m_currentDialogReceived.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            // The send pane is pointed at the shown control so that what the user sends appears in
            // the visible conference's view.
            m_dialogSend.receivedControl = m_currentDialogReceived;

            // Moving the mouse over the chat stops the tray icon from blinking, the same as the
            // three handlers wired in InitializeComponent.
            m_currentDialogReceived.MouseMove += (MouseEventHandler)((object sender, MouseEventArgs e) =>
            {
                ((MonitorGlobalParam)GlobalParam.GetInstance()).cuToInterface.StopTrayIconBlink();
            });

            panelReceived.Controls.Add(m_currentDialogReceived);
        }
        //用户加入会议，改变图标
        public void onUserJoint(User user)
        {
            dialogInfo.onUserJoint(user);
        }
        //会议删除
        public void onConfDeleted(Conf conf)
        {
            // The order is: notify the info pane, this conference's chat control and the send
            // pane; then empty the panel if this conference is on screen; then dispose the control
            // and drop its entry. Remove on an absent id simply returns false.
            if (dialogInfo != null)
            {
                dialogInfo.onConfDeleted();
            }
            if (dialogReceicedDictionary.ContainsKey(conf.id) 
                && dialogReceicedDictionary[conf.id] != null )
            {
                dialogReceicedDictionary[conf.id].onConfDeleted();
            }
            if (m_dialogSend != null)
            {
                m_dialogSend.onConfDeleted();
            }
            if (dialogReceicedDictionary.ContainsKey(conf.id) 
                && dialogReceicedDictionary[conf.id] != null
                && dialogReceicedDictionary[conf.id] == m_currentDialogReceived)
            {
                // The panel is emptied before Dispose so the conference's disposed control is not
                // left on screen.
                panelReceived.Controls.Clear();
            }
            if (dialogReceicedDictionary.ContainsKey(conf.id)
                && dialogReceicedDictionary[conf.id] != null)
            {
                dialogReceicedDictionary[conf.id].Dispose();
            }
            dialogReceicedDictionary.Remove(conf.id);
        }
        public void reset()
        {
            dialogInfo.reset();
        }
        public void onMonUser(User user, int submethod)
        {
            // A changed user updates the member list, then the send pane with the submethod, then
            // the sender names in the chat of the user's parent conference, if there is one.
            dialogInfo.onModUser(user);
            m_dialogSend.onUserStatusChange(user, submethod);
            if (user.parent != null)
            {
                onNeedToRefreshName(user.parent);
            }
        }
        public void onNeedToRefreshName(Conf conf)
        {
            // The method returns when no chat control exists yet for that conference, so there is
            // nothing to rename.
            if (dialogReceicedDictionary.Count <= 0 || !dialogReceicedDictionary.ContainsKey(conf.id))
            {
                return;
            }
            ConferenceDialogReceived received = dialogReceicedDictionary[conf.id];
            if (received != null)
            {
                received.FreshItemsName(conf);
            }
        }
        public void onGetOnlineUserList(ArrayList userList)
        {
            if(dialogInfo != null)
            {
                dialogInfo.onGetOnlineUserList(userList);
            }
        }
        public ConferenceDialogSend GetDialogSend()
        {
            return m_dialogSend;
        }
        public void onGetIMMsg(IMMsgData IMdata)
        {
            // IMdata.targetId is used as the conference id. Messages for conferences with no chat
            // control yet are dropped here.
            if (dialogReceicedDictionary.Count == 0 || !dialogReceicedDictionary.ContainsKey(IMdata.targetId))
            {
                return;
            }
            ConferenceDialogReceived received = dialogReceicedDictionary[IMdata.targetId];
            if (received != null)
            {
                // Every message is shown. Only messages whose time type is HISTORY or OFFLINE go
                // on to be stored in the DB.
                received.onGetIMMsg(IMdata, true);
                if (IMdata.Msg_TimeType == IMMsgData.IM_MSG_TIME_TYPE.HISTORY ||
                        IMdata.Msg_TimeType == IMMsgData.IM_MSG_TIME_TYPE.OFFLINE)
                {
                    // The sender name stays empty when sourceId starts with "PU_". Otherwise it is
                    // the conference user's cuUserName, or userAccount when getConfUser finds no
                    // match.
                    string szsendUserId = string.Empty;

                    //增加组合消息判断
                    Conference.User confUser = m_globalParam.conference.getConfUser(IMdata.targetId, IMdata.sourceId, IMdata.iSourceIndex, IMdata.userAccount);
                    //发送方为用户时发送用户名，为设备或会议时不发送用户名
                    if (!IMdata.sourceId.StartsWith("PU_"))
                    {
                        if (confUser != null)
                        {
                            szsendUserId = confUser.cuUserName;
                        }
                        else
                        {
                            szsendUserId = IMdata.userAccount;
                        }
                    }

                    // A single-part message is stored with the default order 0.
                    if (IMdata.MsgList.Count == 1)
                    {
                        AddMsgToDB(IMdata.MsgList[0].imMsg, IMdata.sourceId, IMdata.targetId, szsendUserId);
                    }
                    if (IMdata.MsgList.Count > 1)
                    {
                        for (int i = 0; i < IMdata.MsgList.Count; i++)
                        {
                            int iCombMsgOrder;
                            // In a multi-part message, parts are numbered from 1 and the last is
                            // marked -1. For example, three parts get 1, 2 and -1.
                            if (i == IMdata.MsgList.Count - 1)
                            {
                                iCombMsgOrder = -1;
                            }
                            else
                            {
                                iCombMsgOrder = i + 1;
                            }
                            AddMsgToDB(IMdata.MsgList[i].imMsg, IMdata.sourceId, IMdata.targetId, szsendUserId, iCombMsgOrder);
                        }
                    }

                }
            }
        }
        private void AddMsgToDB(GARNEMEX_IM_Msg Msg, string szsendDevId, string confId, string szsendUserId, int iCombMsgOrder = 0)
        {
            // The session id and current user id fall back to empty strings when no default
            // session or current user exists, and the record is still written.
            string garnemex_sessionId = string.Empty;
            string garnemex_currentUserId = string.Empty;
            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                garnemex_sessionId = m_globalParam.garnemexSession.DefaultSession.cuId;
            }
            if (m_globalParam.currentUser != null)
            {
                garnemex_currentUserId = m_globalParam.currentUser.id;
            }
            OpeRecordDB.AddMsg(Msg, szsendDevId, szsendUserId, confId, garnemex_sessionId, garnemex_currentUserId, iCombMsgOrder);
        }
        public void onDeleteUser(Conf currentConf, GARNEMEX_Conf_Participator_Info info)
        {
            dialogInfo.onDeleteUser(currentConf, info);
        }

        internal void onSessionDisconnect()
        {
            // With no chat controls the method returns at once, so in that case the info pane and
            // send pane get no disconnect notice.
            if (dialogReceicedDictionary.Count == 0)
            {
                return;
            }
            foreach (KeyValuePair<string,ConferenceDialogReceived> kvp in dialogReceicedDictionary )
            {
                kvp.Value.onSessionDisconnect();
            }
            dialogInfo.onSessionDisconnect();
            // Entries are dropped after each control has been notified. After a reconnect,
            // displaying a conference creates a fresh control and requests its history again.
            dialogReceicedDictionary.Clear();
            panelReceived.Controls.Clear();
            m_dialogSend.onSessionDisconnect();
        }
        internal void ChangeLanguage()
        {
            m_dialogSend.ChangeLanguage();
            dialogInfo.ChangeLanguage();
        }

        public void inviteYourselfAndMonitorIsVisible(bool bVisible)
        {
            dialogInfo.inviteYourselfAndMonitorIsVisible(bVisible);
        }

        public ConferenceDialogReceived.ReceivedData getChatPanelFirstMsg(string confId)
        {
            // Returns null when the conference has no chat control or its entry is null.
            ConferenceDialogReceived.ReceivedData data = null;
            if (dialogReceicedDictionary.Count == 0 || !dialogReceicedDictionary.ContainsKey(confId))
            {
                return data;
            }
            ConferenceDialogReceived received = dialogReceicedDictionary[confId];
            if (received != null)
            {
                data = received.getChatPanelFirstMsg();
            }

            return data;
        }

        public void seeMoreMsgControlIsVisible(string confId, bool bVisible)
        {
            if (dialogReceicedDictionary.Count == 0 || !dialogReceicedDictionary.ContainsKey(confId))
            {
                return;
            }
            ConferenceDialogReceived received = dialogReceicedDictionary[confId];
            if (received != null)
            {
                received.seeMoreMsgControlIsVisible(bVisible);
            }
        }

        public void modChatPanelUserName(Conf conf, UserInfo userInfo)
        {
            if (conf == null || dialogReceicedDictionary.Count == 0 || !dialogReceicedDictionary.ContainsKey(conf.id))
            {
                return;
            }
            ConferenceDialogReceived received = dialogReceicedDictionary[conf.id];
            if (received != null)
            {
                received.modChatPanelUserName(userInfo);
            }
        }

        public void modChatPanelMsgTime(string confId, GARNEMEX_IM_Msg[] msgArr, int localMsgId)
        {
            if (dialogReceicedDictionary.Count == 0 || !dialogReceicedDictionary.ContainsKey(confId))
            {
                return;
            }
            ConferenceDialogReceived received = dialogReceicedDictionary[confId];
            if (received != null)
            {
                received.modChatPanelMsgTime(msgArr, localMsgId);
            }
        }

        /// <summary>
        /// Wired to panelReceived in InitializeComponent; together with the two handlers below, it
        /// covers mouse movement over all three parts.
        /// </summary>
        private void panelReceived_MouseMove(object sender, MouseEventArgs e)
        {
            ((MonitorGlobalParam)GlobalParam.GetInstance()).cuToInterface.StopTrayIconBlink();
        }

        private void m_dialogSend_MouseMove(object sender, MouseEventArgs e)
        {
            ((MonitorGlobalParam)GlobalParam.GetInstance()).cuToInterface.StopTrayIconBlink();
        }

        private void dialogInfo_MouseMove(object sender, MouseEventArgs e)
        {
            ((MonitorGlobalParam)GlobalParam.GetInstance()).cuToInterface.StopTrayIconBlink();
        }

        /**
         * @Object：SpeakBtnIsEnabled
         * @Description: 设置发言按钮可用或不可用
         * @param bEnabled 按钮是否可用
         * */
        public void SpeakBtnIsEnabled(bool bEnabled)
        {
            m_dialogSend.SpeakBtnIsEnabled(bEnabled);
        }

        public void OnFinish()
        {
            // Unlike onSessionDisconnect, this only notifies each chat control. The dictionary,
            // the panel and the other two panes are left as they are.
            if (dialogReceicedDictionary.Count == 0)
            {
                return;
            }
            foreach (KeyValuePair<string, ConferenceDialogReceived> kvp in dialogReceicedDictionary)
            {
                kvp.Value.onSessionDisconnect();
            }
        }

        public void LeftPanelSelectedConfPage()
        {
            m_dialogSend.LeftPanelSelectedConfPage();
        }

        //发送振铃命令或单次振铃命令(加判断是会议，发送振铃命令，不是会议发送单次振铃)
        public void SendRingingCmd(bool bIsInitiate)
        {
            m_dialogSend.SendRingingCmd(bIsInitiate);
        }

        //收到振铃回复消息，发送单次振铃
        public void ReplyRinging(string confId, long iMsgId)
        {
            m_dialogSend.ReplyRinging(confId, iMsgId);
        }

        public ConferenceDialogReceived GetConferenceDialogReceived(string confId)
        {
            // Returns null when no control has been created for the id. A non-null result is the
            // same instance kept in the dictionary.
            if (dialogReceicedDictionary.Count == 0 || !dialogReceicedDictionary.ContainsKey(confId))
            {
                return null;
            }

            return dialogReceicedDictionary[confId];
        }

        //通知普通用户弹出邀请窗口
        public void onNotifyPu()
        {
            // The add-user form may not exist; in that case there is nothing to notify.
            if (dialogInfo.formAddUser == null)
            {
                return;
            }

            dialogInfo.formAddUser.onNotifyPu();
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose, not from the
            // finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panelReceived = new System.Windows.Forms.Panel();
            this.dialogInfo = new EvneTra.ConferenceDialogInfo();
            this.m_dialogSend = new EvneTra.ConferenceDialogSend();
            this.SuspendLayout();
            // 
            // panelReceived
            // 
            this.panelReceived.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Bottom)));
            this.panelReceived.Location = new System.Drawing.Point(0, 0);
            this.panelReceived.Margin = new System.Windows.Forms.Padding(0);
            this.panelReceived.Name = "panelReceived";
            this.panelReceived.Size = new System.Drawing.Size(347, 164);
            this.panelReceived.TabIndex = 3;
            this.panelReceived.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelReceived_MouseMove);
            // 
            // dialogInfo
            // 
            this.dialogInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Top)));
            this.dialogInfo.BackColor = System.Drawing.Color.Transparent;
            this.dialogInfo.Location = new System.Drawing.Point(353, 0);
            this.dialogInfo.Name = "dialogInfo";
            this.dialogInfo.Size = new System.Drawing.Size(280, 397);
            this.dialogInfo.TabIndex = 2;
            this.dialogInfo.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dialogInfo_MouseMove);
            // 
            // m_dialogSend
            // 
            this.m_dialogSend.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dialogSend.LocalMsgId = 0;
            this.m_dialogSend.Location = new System.Drawing.Point(3, 167);
            this.m_dialogSend.Name = "m_dialogSend";
            this.m_dialogSend.Size = new System.Drawing.Size(344, 230);
            this.m_dialogSend.TabIndex = 0;
            this.m_dialogSend.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_dialogSend_MouseMove);
            // 
            // ConferenceChatDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panelReceived);
            this.Controls.Add(this.dialogInfo);
            this.Controls.Add(this.m_dialogSend);
            this.Name = "ConferenceChatDialog";
            this.Size = new System.Drawing.Size(636, 400);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
