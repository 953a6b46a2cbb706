/*
 * Swaps the selected P2PTalkNode's own views (title, message list and call bar) into three panels.
 * One P2PTalkSend box stays docked at the bottom and is enabled only while a conversation is
 * selected. Incoming messages go into their node's message view whether or not it is on screen,
 * and the other conversations keep an unread count and tooltip. A voice-call request is packed
 * into an open-dialog command and sent through the SDK. The node's call state is set to Inviting
 * before sending and reset if sending fails, and onSessionDisconnect empties all panels and
 * disables the send box.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.BVUserData;

namespace EvneTra
{
    /// <summary>
    /// The right side of the private chat: the title and messages of the chosen conversation, the
    /// voice-call bar while a call is set up or held, and the send box shared by all
    /// conversations. It also sends the voice-call requests to the other user.
    /// </summary>
    public class P2PTalkMainPanel : UserControl
    {
        private MonitorGlobalParam m_globalParam;
        private P2PTalk m_p2pTalk;
        /// <summary>
        /// Null until a conversation is chosen and again after disconnect; it decides which node's
        /// arrivals count as unread.
        /// </summary>
        private P2PTalkNode m_currentNode;
        private P2PTalkSend m_p2pTalkSend;
        private Panel panelTitle;
        private Panel panelVoiceCall;
        private Panel panelRecv;

        public P2PTalkMainPanel(MonitorGlobalParam globalParam, P2PTalk p2pTalk)
        {
            m_globalParam = globalParam;
            m_p2pTalk = p2pTalk;
            // Disabled until SetCurrentTalkNode enables it.
            m_p2pTalkSend = new P2PTalkSend(globalParam) { Dock = DockStyle.Bottom, Height = 140, Enabled = false };
            panelRecv = new Panel() { Dock = DockStyle.Fill };
            panelVoiceCall = new Panel() { Dock = DockStyle.Top, Height = 28, Visible = false };
            panelTitle = new Panel() { Dock = DockStyle.Top, Height = 32 };
            // Docking follows add order in reverse, so the Fill panel is added first to take the
            // space left over, and the title, added last, sits above the call bar.
            this.Controls.Add(panelRecv);
            this.Controls.Add(m_p2pTalkSend);
            this.Controls.Add(panelVoiceCall);
            this.Controls.Add(panelTitle);
        }

        public P2PTalkNode GetCurrentSelectNode()
        {
            return m_currentNode;
        }

        public P2PTalkSend GetP2PTalkSendDialog()
        {
            return m_p2pTalkSend;
        }

        /// <summary>
        /// Shows the conversation of the node: its title, its messages and its call state.
        /// </summary>
        public bool SetCurrentTalkNode(P2PTalkNode p2pTalkNode)
        {
            if (p2pTalkNode == null)
            {
                return false;
            }
            m_currentNode = p2pTalkNode;
            showControl(panelTitle, p2pTalkNode.GetTalkTitleDialog());
            showControl(panelRecv, p2pTalkNode.GetTalkRecvDialog());
            m_p2pTalkSend.Enabled = true;
            m_p2pTalkSend.IsExpandPanelVoiceMsg(p2pTalkNode.VoiceMsgPanelVisile);
            // Opening a conversation clears its unread count and tooltip.
            p2pTalkNode.NoReadMsgCount = 0;
            if (p2pTalkNode.GetTalkTreeNode() != null)
            {
                p2pTalkNode.GetTalkTreeNode().ToolTipText = string.Empty;
            }
            p2pTalkNode.GetTalkTitleDialog().SetCurrentTalkNode();
            // The call bar is shown for any call status other than Normal.
            ShowVoiceCallPanel(p2pTalkNode.VoiceCallStatus != P2PTalkNode.EVoiceCallStatus.Normal, p2pTalkNode.VoiceCallStatus);
            p2pTalkNode.GetTalkRecvDialog().UpdateScrollBarLocation();
            return true;
        }

        private static void showControl(Panel panel, Control control)
        {
            // A null view, or a panel that already holds exactly this view, is left alone.
            // Otherwise Clear removes the previous node's view without disposing it, so it can be
            // shown again later.
            if (control == null || (panel.Controls.Count == 1 && panel.Controls[0] == control))
            {
                return;
            }
            panel.Controls.Clear();
            control.Dock = DockStyle.Fill;
            panel.Controls.Add(control);
        }

        /// <summary>
        /// A message of the conversation: shown in its chat (offline messages at the top, the others
        /// at the bottom; an older history page at the top when bAddToTail is false), and counted
        /// as unread while the conversation is not on screen.
        /// </summary>
        public void onGetIMMsg(P2PTalkNode p2pTalkNode, IMMsgData IMdata, bool bHasNotBeenRecv, bool bAddToTail = true)
        {
            if (p2pTalkNode == null || IMdata == null || IMdata.MsgList == null || IMdata.MsgList.Count == 0)
            {
                return;
            }
            // A message is our own when its account equals the current user's id; with no current
            // user it counts as the other side's.
            bool bSelf = m_globalParam.currentUser != null && m_globalParam.currentUser.id.Equals(IMdata.IMMsgUserAccount);
            P2PTalkMsg talkMsg = new P2PTalkMsg(p2pTalkNode, bSelf ? P2PTalkMsg.MsgDialogType.Self : P2PTalkMsg.MsgDialogType.Other);
            talkMsg.SetSendUserInfo(bSelf ? m_globalParam.currentUser : p2pTalkNode.TalkUser);
            talkMsg.SetReceiveUserInfo(bSelf ? p2pTalkNode.TalkUser : m_globalParam.currentUser);
            talkMsg.MsgTimeType = IMdata.Msg_TimeType;
            foreach (SingleIMMsgData single in IMdata.MsgList)
            {
                talkMsg.CreateSingleMsg(single);
            }
            bool bInstant = IMdata.Msg_TimeType == IMMsgData.IM_MSG_TIME_TYPE.INSTANT;
            // Offline messages always go to the top, as does a history page when bAddToTail is
            // false.
            p2pTalkNode.GetTalkRecvDialog().AddMsg(talkMsg, bAddToTail && IMdata.Msg_TimeType != IMMsgData.IM_MSG_TIME_TYPE.OFFLINE);

            bool bShown = this.Visible && p2pTalkNode == m_currentNode;
            // Only new, instant messages from the other user that are not on screen raise the
            // unread count.
            if (bHasNotBeenRecv && bInstant && !bShown && !bSelf)
            {
                p2pTalkNode.NoReadMsgCount++;
                if (p2pTalkNode.GetTalkTreeNode() != null)
                {
                    p2pTalkNode.GetTalkTreeNode().ToolTipText = MultiLanguage.ConvertString("P2PTalkMainPanel", "NoReadMsgCount", "未读消息") + ": " + p2pTalkNode.NoReadMsgCount;
                }
            }
        }

        #region 语音通话
        /// <summary>
        /// Shared by all panels, so call ids built from the user id and a second-resolution time
        /// still differ within one second.
        /// </summary>
        private static int s_callSeq;

        /// <summary>
        /// Asks the user of the node for a voice call (bStart) or tells the call is over. The
        /// answer to a request comes back with iCmdIdentifier; only the answer to the request the
        /// node still waits for is handled (P2PTalk.onSendVoiceCallCmd).
        /// </summary>
        public void SendVoiceCallCmd(P2PTalkNode p2pTalkNode, bool bStart, int iCmdIdentifier)
        {
            if (p2pTalkNode == null || p2pTalkNode.TalkUser == null || m_globalParam.garnemexSession.DefaultSession == null || m_globalParam.currentUser == null)
            {
                return;
            }
            string deviceId = p2pTalkNode.DeviceID;
            int applierId = p2pTalkNode.ApplierID;
            P2PTalkUser talkUser = m_p2pTalk.FindP2PTalkUser(p2pTalkNode.TalkUser.id);
            if (talkUser != null)
            {
                // The first login fills an empty device id, and any login that has a call
                // overrides it; with several, the last one with a call wins.
                foreach (P2PTalkUserLoginInstance instance in talkUser.UserLoginInstanceList)
                {
                    // a call in progress is ended on the login it runs on
                    if (instance.VoiceCall || string.IsNullOrEmpty(deviceId))
                    {
                        deviceId = instance.DeviceID;
                        applierId = instance.ApplierID;
                    }
                }
            }

            GARNEMEX_PUCFG_OpenDialog openDialog = new GARNEMEX_PUCFG_OpenDialog();
            openDialog.iType = BVSDKAdapter.GARNEMEX_PUCFG_DIALOG_TYPE_CUCHAT;
            openDialog.szID = deviceId;
            openDialog.iChannelIndex = 0;
            // Audio direction asks for a call, and no direction ends it.
            openDialog.iAVStreamDir = bStart ? GARNEMEX_CHANNEL_MEDIA_DIRECTION_AUDIO : GARNEMEX_CHANNEL_MEDIA_DIRECTION_NONE;
            openDialog.iApplierID = applierId;
            openDialog.szApplyerUserID = m_globalParam.currentUser.id;
            openDialog.szApplyeeUserID = p2pTalkNode.TalkUser.id;
            openDialog.szCallID = m_globalParam.currentUser.id + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + (++s_callSeq);

            // The node waits for the answer tagged with iCmdIdentifier and shows Inviting before
            // the command is sent.
            if (bStart)
            {
                p2pTalkNode.CmdIdentifier = iCmdIdentifier;
                p2pTalkNode.VoiceCallStatus = P2PTalkNode.EVoiceCallStatus.Inviting;
                p2pTalkNode.VoiceCallInitiator = true;
                if (p2pTalkNode == m_currentNode)
                {
                    ShowVoiceCallPanel(true, P2PTalkNode.EVoiceCallStatus.Inviting);
                }
            }

            UserInfoData userData = new UserInfoData();
            userData.m_Type = UserInfoType.P2PTalk;
            userData.m_Obj = openDialog;
            userData.CmdIdentifier = iCmdIdentifier;
            // The user data is copied to unmanaged memory so the SDK can hand it back with the
            // answer; this method frees it only when a start request fails.
            IntPtr pUserData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UserInfoData)));
            Marshal.StructureToPtr(userData, pUserData, false);
            int iRet = BVSDKAdapter.ManagedLayer_CuSendOpenDialogCmd(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session,
                Encoding.UTF8.GetBytes(p2pTalkNode.TalkUser.id), applierId, ref openDialog, pUserData);
            // A failed end request changes nothing. A failed start returns the node to Normal and,
            // if it is on screen, re-enables the call button and hides the bar.
            if (!BVSDKAdapter.SUCCEEDED(iRet) && bStart)
            {
                Marshal.FreeHGlobal(pUserData);
                p2pTalkNode.VoiceCallStatus = P2PTalkNode.EVoiceCallStatus.Normal;
                p2pTalkNode.VoiceCallInitiator = false;
                if (p2pTalkNode == m_currentNode)
                {
                    p2pTalkNode.GetTalkTitleDialog().voiceCallBtnEnabled(true);
                    m_p2pTalkSend.InviteFailed();
                    HiddenVoiceCallInterface();
                }
            }
        }

        /// <summary>
        /// Shows (or hides) the call bar of the conversation on screen with the call's state.
        /// </summary>
        public void ShowVoiceCallPanel(bool bShow, P2PTalkNode.EVoiceCallStatus status)
        {
            panelVoiceCall.Visible = bShow;
            // While the bar is hidden the send box always shows Normal.
            m_p2pTalkSend.ShowVoiceCallStatus(bShow ? status : P2PTalkNode.EVoiceCallStatus.Normal);
            if (!bShow || m_currentNode == null || m_currentNode.GetTalkNodeDialog() == null)
            {
                return;
            }
            showControl(panelVoiceCall, m_currentNode.GetTalkNodeDialog());
            m_currentNode.GetTalkNodeDialog().ShowStatus(status);
        }

        public void ChangeVoiceCallPanelDisplay(P2PTalkNode.EVoiceCallStatus status)
        {
            // Keeps the bar's current visibility and changes only the status it shows.
            ShowVoiceCallPanel(panelVoiceCall.Visible, status);
        }

        public void HiddenVoiceCallInterface()
        {
            ShowVoiceCallPanel(false, P2PTalkNode.EVoiceCallStatus.Normal);
            if (m_currentNode != null)
            {
                // Refreshes the title so it matches the call having ended.
                m_currentNode.GetTalkTitleDialog().SetCurrentTalkNode();
            }
        }
        #endregion

        public void LeftPanelSelectedP2PTalkPage()
        {
            // Relies on conferenceLeft already being set in the global context.
            m_globalParam.conferenceLeft.SelectTabPageP2PTalk();
        }

        public void onSessionDisconnect()
        {
            // Forgets the conversation and empties all three panels, so nothing from the old
            // session stays on screen.
            m_currentNode = null;
            panelTitle.Controls.Clear();
            panelRecv.Controls.Clear();
            panelVoiceCall.Controls.Clear();
            panelVoiceCall.Visible = false;
            m_p2pTalkSend.ShowVoiceCallStatus(P2PTalkNode.EVoiceCallStatus.Normal);
            m_p2pTalkSend.Enabled = false;
        }
    }
}
