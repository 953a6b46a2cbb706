/*
 * The left pane of the dispatch view. It shows the conference's participants through dialogInfo
 * and a silence countdown above them. Once onCreateConf stores m_conf and starts a one-second
 * timer, each tick lowers iTime by one while no user is speaking and resets it to 7200 seconds
 * whenever someone is. onSessionDisconnect stops the timer, shows the full value again and clears
 * dialogInfo. The timer is built in the constructor, but each tick reads m_conf, so it must not
 * run before onCreateConf.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using SelraRix;
using BrariDex;
using static EvneTra.Conference;
using System.Data.SQLite;

namespace EvneTra
{
    public partial class DispatchLeft : UserControl
    {
        public DispatchLeft()
        {
            InitializeComponent();
            initTimer();
        }

        #region timer

        private void initTimer() {
            // This is a Windows Forms timer, so ticks run on the UI thread and can set the label
            // directly.
            timer = new Timer();
            timer.Interval = 1000;//1000ms
            timer.Tick += new EventHandler(timer_Tick);
        }
        private void iTimerReset() {
            iTime = 2 * 60 * 60;
        }
        private void timer_Tick(object sender, EventArgs e) {
            doTimeLastCheck();
        }
        /// <summary>
        /// Formats as hh:mm:ss, with zero-padded fields. For example, 3725 gives 01:02:05 and 65
        /// gives 00:01:05.
        /// </summary>
        private string sec_to_hms(int duration) {
            TimeSpan ts = new TimeSpan(0, 0, Convert.ToInt32(duration));

            string time = "";
            if (ts.Hours > 0) {
                time = String.Format("{0:00}", ts.Hours) + ":" + String.Format("{0:00}", ts.Minutes) + ":" + String.Format("{0:00}", ts.Seconds);
            }
            if (ts.Hours == 0 && ts.Minutes > 0) {
                time = "00:" + String.Format("{0:00}", ts.Minutes) + ":" + String.Format("{0:00}", ts.Seconds);
            }
            // Under one minute only the seconds vary, so 9 gives 00:00:09.
            if (ts.Hours == 0 && ts.Minutes == 0) {
                time = "00:00:" + String.Format("{0:00}", ts.Seconds);
            }
            return time;
        }
        #endregion 

        internal void onUserJointed(User user) {
            dialogInfo.onUserJoint(user);
        }

        internal void onCreateConf(Conference.Conf conf)
        {
            m_conf = conf;
            dialogInfo.displayAConference(null, conf, true, false, false);

            // Starting the timer does not reset iTime. That happens only on a disconnect or while
            // someone speaks.
            timer.Start();                   
        }

        internal void onDeleteUser(GARNEMEX_Conf_Participator_Info partInfo) {
            dialogInfo.onDeleteUser(m_conf, partInfo);
        }

        internal void onModUser(User user)
        {
            dialogInfo.onModUser(user);
        }

        internal void onSessionDisconnect() {
            timer.Stop();

            iTimerReset();
            labellasttime.Text = sec_to_hms(iTime);
            dialogInfo.onSessionDisconnect();
        }

        internal void ChangeLanguage() {
            dialogInfo.ChangeLanguage();
        }

        /// <summary>
        /// For example, at 7200 with nobody speaking, one tick shows 01:59:59. Any speaking user
        /// puts it back at 02:00:00.
        /// </summary>
        private void doTimeLastCheck() {
            if (!isHasUserSpeak()) {
                iTime--;
            } else {
                iTimerReset();
            }

            labellasttime.Text = sec_to_hms(iTime);
        }

        private bool isHasUserSpeak() {
            bool isHasSpeak = false;
            // Stops at the first user whose status is SPEAKING.
            foreach (User ui in m_conf.userList) {
                if (ui.UserStatus == User.Status.SPEAKING) {
                    isHasSpeak = true;
                    break;
                }
            }
            return isHasSpeak;
        }

        public void onGetOnlineUserList(ArrayList userList)
        {
            if (dialogInfo != null)
            {
                dialogInfo.onGetOnlineUserList(userList);
            }
        }

        public string FindConfSpeakPeople()
        {
            return dialogInfo.FindConfSpeakPeople();
        }

    }

}
