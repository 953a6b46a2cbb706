/*
 * A user control that sends conference events from the hosting window to its parts. These are the
 * left pane (dispatchLeft1), the send dialog (m_dialogSend), and a received-messages dialog that
 * init creates at run time. Until init runs, dialogReceived is null, so IM messages, conference
 * display and disconnects skip it. The left pane and the send dialog are still updated.
 */
using System.Collections;
using System.Windows.Forms;
using SelraRix;
using BrariDex;
using static EvneTra.Conference;
using System.Data.SQLite;
using System.Net.NetworkInformation;

namespace EvneTra
{
    public partial class DispatchLayout : UserControl
    {		
        private MonitorGlobalParam m_globalParam;
        private ConferenceDialogReceived dialogReceived;
        public DispatchLayout()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each call builds a new received dialog. Clearing the panel first removes any earlier
        /// one, so they don't stack.
        /// </summary>
        internal void init(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;

            panelReceived.Controls.Clear();
            dialogReceived = new ConferenceDialogReceived(m_globalParam);
            // The dialog is sized to the panel and anchored on all four sides, so it fills the
            // panel and resizes with it.
            dialogReceived.Height = panelReceived.Height;
            dialogReceived.Width = panelReceived.Width;
            panelReceived.Controls.Add(dialogReceived);
            dialogReceived.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Right;

            // Links the send dialog to the received dialog just created.
            m_dialogSend.receivedControl = dialogReceived;
		}

        /// <summary>
        /// The second argument is always true from this path.
        /// </summary>
        internal void onGetIMMsg(IMMsgData IMdata)
        {           
            if (dialogReceived != null) {
                dialogReceived.onGetIMMsg(IMdata, true);
            }
        }

        public ConferenceDialogReceived GetConferenceDialogReceived()
        {
            return dialogReceived;
        }

        /// <summary>
        /// The send and left parts are updated first. The received dialog only gets the conference
        /// if init has run.
        /// </summary>
        internal void onCreateConf(Conference.Conf conf)
        {
            displayAConference(conf);

            if (dialogReceived != null) {
                dialogReceived.diaplayAConference(conf);
            }
        }

        internal void onUserJointed(User user) {
            dispatchLeft1.onUserJointed(user);
        }

        internal void onDeleteUser(GARNEMEX_Conf_Participator_Info partInfo) {
            dispatchLeft1.onDeleteUser(partInfo);
        }

        /// <summary>
        /// Only the send dialog gets submethod. The left pane gets the user alone.
        /// </summary>
        internal void onModUser(User user, int submethod)
        {
            dispatchLeft1.onModUser(user);
            m_dialogSend.onUserStatusChange(user, submethod);
        }

        internal void displayAConference(Conference.Conf conf)
        {
            dispatchLeft1.onCreateConf(conf);
            m_dialogSend.diaplayAConference(conf);
            // The speaker name is read from the left pane only after it has been given conf, so it
            // comes from the new conference's participants.
            string SpeakPeopleName = dispatchLeft1.FindConfSpeakPeople();
            m_dialogSend.SetSpeakPeopleName(SpeakPeopleName);
        }

        /// <summary>
        /// Resets all three parts. The received dialog is told its conference is gone.
        /// </summary>
        internal void onSessionDisconnect() {
            dispatchLeft1.onSessionDisconnect();
            if (dialogReceived != null) {
                dialogReceived.onConfDeleted();
            }
            if (m_dialogSend != null) {
                m_dialogSend.onSessionDisconnect();
            }
        }

        internal void ChangeLanguage()
        {
            dispatchLeft1.ChangeLanguage();
            m_dialogSend.ChangeLanguage();
        }

        /// <summary>
        /// Resets only the left pane, leaving both dialogs as they are.
        /// </summary>
        internal void dispitchClear() {
            dispatchLeft1.onSessionDisconnect();
        }

        public void onGetOnlineUserList(ArrayList userList)
        {
            if (dispatchLeft1 != null)
            {
                dispatchLeft1.onGetOnlineUserList(userList);
            }
        }

    }

}
