/*
 * A user control that stacks a conference toolbar above a chat panel and routes display requests,
 * incoming IM messages, language changes and ringing commands to them. Most methods forward
 * straight to the chat panel. The display methods also refresh the toolbar and remember the
 * conference. SetGlobalParam must run before displayAConference, which reads the left panel's
 * selected node through the global parameters.
 */
using System.Windows.Forms;
using static EvneTra.Conference;
using SelraRix;

namespace EvneTra
{
    public partial class MainConferenceDialog : UserControl
    {
        /// <summary>
        /// Null until SetGlobalParam, and dereferenced by displayAConference.
        /// </summary>
        private MonitorGlobalParam m_globalParam;
        /// <summary>
        /// Holds the conference most recently passed to a display method.
        /// </summary>
        private Conference.Conf m_conf;
        public MainConferenceDialog()
        {
            InitializeComponent();
        }
        public void SetGlobalParam(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            chatDialog.SetGlobalParam(globalParam);
        }
        public void displayAConference(TreeNode node, Conference.Conf conf, bool bNodeClick = false)
        {
            m_conf = conf;
            // The toolbar is refreshed only when the node is the one selected in the left
            // conference tree. Updates for other conferences reach just the chat panel.
            if(m_globalParam.conferenceLeft.GetSelectedConferenceNode() == node)
                conferenceDialogFunctions.displayAConference(node, conf);
            // bNodeClick selects the chat panel's node-click display path instead of its default
            // one.
            if (!bNodeClick)
            {
                chatDialog.displayAConference(node, conf);
            }
            else
            {
                chatDialog.displayAConferenceNodeClick(node, conf);
            }
        }
        public void displayAManageConf(TreeNode node, Conference.Conf conf)
        {
            m_conf = conf;
            // The toolbar's manage view takes no arguments; only the chat panel receives the node
            // and conference.
            conferenceDialogFunctions.displayAManageConf();
            chatDialog.displayAManageConf(node,conf);
        }
        public ConferenceParam getConferenceParam() 
        {
            // Builds a new wrapper around the two child controls on each call, giving callers
            // direct access to both.
            return new ConferenceParam(chatDialog, conferenceDialogFunctions);
        }
        public void displayAConferenceEnforce(TreeNode node, Conf conf)
        {
            // Clears the chat panel first, and unlike displayAConference, refreshes the toolbar
            // without checking which node is selected.
            chatDialog.reset();
            m_conf = conf;
            conferenceDialogFunctions.displayAConference(node, conf);
            chatDialog.displayAConference(node, conf);
        }
        public void onGetIMMsg(SelraRix.IMMsgData IMdata)
        {
            chatDialog.onGetIMMsg(IMdata);
        }
        internal void ChangeLanguage()
        {
            chatDialog.ChangeLanguage();
        }
        public void inviteYourselfAndMonitorIsVisible(bool bVisible)
        {
            chatDialog.inviteYourselfAndMonitorIsVisible(bVisible);
        }

        /// <summary>
        /// Looks up the first message shown in the chat panel for the given conference id.
        /// </summary>
        public ConferenceDialogReceived.ReceivedData getChatPanelFirstMsg(string confId)
        {
           return chatDialog.getChatPanelFirstMsg(confId);
        }

        public void seeMoreMsgControlIsVisible(string confId, bool bVisible)
        {
            chatDialog.seeMoreMsgControlIsVisible(confId, bVisible);
        }

        public void modChatPanelUserName(Conf conf, UserGroupInfo.UserInfo userInfo)
        {
            chatDialog.modChatPanelUserName(conf, userInfo);
        }

        /// <summary>
        /// Passes the message array and local message id through unchanged, so the chat panel alone
        /// decides which entry's time to update.
        /// </summary>
        public void modChatPanelMsgTime(string confId, GARNEMEX_IM_Msg[] msgArr, int localMsgId)
        {
            chatDialog.modChatPanelMsgTime(confId, msgArr, localMsgId);
        }

        public void SpeakBtnIsEnabled(bool bEnabled)
        {
            chatDialog.SpeakBtnIsEnabled(bEnabled);
        }

        public void OnFinish()
        {
            chatDialog.OnFinish();
        }

        public void LeftPanelSelectedConfPage()
        {
            chatDialog.LeftPanelSelectedConfPage();
        }

        /// <summary>
        /// bIsInitiate is forwarded as given; ReplyRinging below answers a specific message by
        /// conference id and message id.
        /// </summary>
        public void SendRingingCmd(bool bIsInitiate)
        {
            chatDialog.SendRingingCmd(bIsInitiate);
        }
        public void ReplyRinging(string confId, long iMsgId)
        {
            chatDialog.ReplyRinging(confId, iMsgId);
        }

        /// <summary>
        /// Returns the chat panel's received-message view for the given conference id.
        /// </summary>
        public ConferenceDialogReceived GetConferenceDialogReceived(string confId)
        {
            return chatDialog.GetConferenceDialogReceived(confId);
        }
    }
}
