using System.Collections;
using System.Windows.Forms;
using static SelraRix.UserGroupInfo;

namespace EvneTra
{
    /// <summary>
    /// The conference page's right side: the chat of the conference chosen on the left
    /// (MainConferenceDialog), or the private chat (P2PTalkMainPanel) when a user is chosen.
    /// </summary>
    public class ConferenceRight : UserControl
    {
        private MonitorGlobalParam m_globalParam;
        private MainConferenceDialog m_mainConferenceDialog;
        private ConferenceDialogAudio m_confDialogAudio;
        private APIPlayer.Library_AAC_Event m_aacEvent;

        public ConferenceRight(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            m_mainConferenceDialog = new MainConferenceDialog();
            // at the dialog's own size first, so that docking does not squeeze its anchored parts to nothing
            this.Size = m_mainConferenceDialog.Size;
            m_mainConferenceDialog.Dock = DockStyle.Fill;
            m_mainConferenceDialog.SetGlobalParam(globalParam);
            this.Controls.Add(m_mainConferenceDialog);
            // the voice clip player's events go to the clip that plays (kept referenced: the player calls it)
            m_aacEvent = new APIPlayer.Library_AAC_Event(onAACEvent);
            APIPlayer.init_aac(m_aacEvent);
        }

        private void onAACEvent(APIPlayer.AACEvent e, System.IntPtr str)
        {
            ConferenceDialogAudio confDialogAudio = m_confDialogAudio;
            if (confDialogAudio != null)
            {
                confDialogAudio.playStausChange(e);
            }
        }

        public MainConferenceDialog MainDialog
        {
            get { return m_mainConferenceDialog; }
        }

        /// <summary>
        /// Shows the conference chat (false) or the private chat (true).
        /// </summary>
        private void showP2PTalk(bool bP2PTalk)
        {
            if (m_globalParam.p2pTalkMain != null && m_globalParam.p2pTalkMain.Parent != this)
            {
                m_globalParam.p2pTalkMain.Dock = DockStyle.Fill;
                this.Controls.Add(m_globalParam.p2pTalkMain);
            }
            if (m_globalParam.p2pTalkMain != null)
            {
                m_globalParam.p2pTalkMain.Visible = bP2PTalk;
            }
            m_mainConferenceDialog.Visible = !bP2PTalk;
        }

        /// <summary>
        /// The page's left tree, shown first, selects its conference while this side is still
        /// hidden and its member list not loaded; once this side is shown, the conference is
        /// shown again.
        /// </summary>
        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
            TreeNode node = m_globalParam.conferenceLeft.GetSelectedConferenceNode();
            ConferenceLeft.ConferenceInfo info = ConferenceLeft.ConferenceInfo.getConferenct(node);
            if (this.Visible && m_mainConferenceDialog.Visible && info != null
                && m_globalParam.conferenceLeft.GetTabCtrlSelectedTab == ConferenceLeft.TabCtrlSelectedTab.TabPageMyConf)
            {
                m_mainConferenceDialog.displayAConference(node, info.conf);
            }
        }

        public void ChangeToP2PTalk()
        {
            showP2PTalk(true);
        }

        public void ChangeToConference()
        {
            showP2PTalk(false);
        }

        public ConferenceParam GetConferenceParam()
        {
            return m_mainConferenceDialog.getConferenceParam();
        }

        private ConferenceChatDialog chatDialog
        {
            get { return GetConferenceParam().m_chatDialog; }
        }

        public ListViewItem findItem(string id, string name, int pid)
        {
            return chatDialog.dialogInfo.findItem(id, name, pid);
        }

        public ListViewItem findItemByUserAccount(string userAccount)
        {
            return chatDialog.dialogInfo.findItemByUserAccount(userAccount);
        }

        public void freshDialogName(Conference.Conf conf)
        {
            chatDialog.onNeedToRefreshName(conf);
        }

        public void OnGetUserInfoOfConf(Conference.Conf conf, UserInfo userInfo)
        {
            chatDialog.modChatPanelUserName(conf, userInfo);
        }

        public void modChatPanelMsgTime(string confId, SelraRix.GARNEMEX_IM_Msg[] msgArr, int localMsgId)
        {
            m_mainConferenceDialog.modChatPanelMsgTime(confId, msgArr, localMsgId);
        }

        public void onGetOnlineUserList(ArrayList userList)
        {
            chatDialog.onGetOnlineUserList(userList);
        }

        public void onMonUser(Conference.User user, int submethod)
        {
            chatDialog.onMonUser(user, submethod);
        }

        public void SendRingingCmd(bool bIsInitiate)
        {
            m_mainConferenceDialog.SendRingingCmd(bIsInitiate);
        }

        public void ReplyRinging(string confId, long iMsgId)
        {
            m_mainConferenceDialog.ReplyRinging(confId, iMsgId);
        }

        /// <summary>
        /// The voice clip that starts to play; the one playing before stops.
        /// </summary>
        public void setConfDialogAudio(ConferenceDialogAudio confDialogAudio)
        {
            if (m_confDialogAudio != null && m_confDialogAudio != confDialogAudio)
            {
                m_confDialogAudio.stop();
            }
            m_confDialogAudio = confDialogAudio;
        }
    }
}
