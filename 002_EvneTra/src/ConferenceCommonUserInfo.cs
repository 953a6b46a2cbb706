/*
 * Shows one conference's name, start status, mode and join mode, with the mode and join radio
 * buttons left disabled so they only display values. displayConf fills the controls from a
 * Conference.Conf and keeps that conference for the close and refresh actions. The status texts it
 * uses come from strings that changeLanguage loads when the control's Load event fires. The arrow
 * button collapses or expands the settings box, moves the operations box up against it and asks
 * the owning dialog to resize. reset disables the control, and the next displayConf call enables
 * it again.
 */
using System;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using SelraRix;

namespace EvneTra
{
    public partial class ConferenceCommonUserInfo : UserControl, ConferenceDialogInfo.ConferenceInfoDiaplay
    {
        /// <summary>
        /// Starts the control collapsed, so the settings box shows only the name row.
        /// </summary>
        public void initialSize()
        {
            isListInfoConfig = true;
        }
        private MonitorGlobalParam m_globalParam = null;

        private Conference.Conf m_currentConf = null;
        private Conference.User m_currentConfUser = null;
        private ConferenceDialogInfo m_conferenceDialogInfo = null;
        /// <summary>
        /// Collapsed and expanded heights of groupBoxConferenceConfig; 193 equals its designer
        /// height.
        /// </summary>
        private const int innormalHeight = 42;
        private const int normalHeight = 193;
        private bool _bIsListInfoConfig;
        private string strBeforeStarted;
        private string strAfterStarted;

        public ConferenceCommonUserInfo(ConferenceDialogInfo conferenceDialogInfo)
        {
            InitializeComponent();
            m_globalParam = GlobalParam.GetInstance() as MonitorGlobalParam;
            if (m_conferenceDialogInfo != conferenceDialogInfo)
            {
                m_conferenceDialogInfo = conferenceDialogInfo;
            }
        }

        //显示会议信息
        public void displayConf(Conference.Conf currentConf)
        {
            // A null conference leaves everything shown so far unchanged.
            if (null == currentConf)
            {
                return;
            }
            m_currentConf = currentConf;
            // A status other than Started or Stopped leaves the previous status text in place.
            if (m_currentConf.status == Conference.Conf.Status.Started)
            {
                labelConferenceStatus.Text = strAfterStarted;
            }
            else if (Conference.Conf.Status.Stopped == m_currentConf.status)
            {
                labelConferenceStatus.Text = strBeforeStarted;
            }

            //显示会议名称
            this.tNumEditBoxConfName.Text = m_currentConf.name;

            // A mode not listed here leaves the radio buttons as they were.
            switch (m_currentConf.mode)
            {
                case Conference.Conf.Mode.DiscussionGroup:
                    this.radioButtonDiscussion.Checked = true;
                    break;
                case Conference.Conf.Mode.Chairman:
                    this.radioButtonHostConference.Checked = true;
                    break;
            }

            switch (m_currentConf.attendMode)
            {
                case Conference.Conf.AttendMode.Invite:
                    this.radioButtonAttendConfInvite.Checked = true;
                    break;
                case Conference.Conf.AttendMode.Password:
                    this.radioButtonAttendConfPsw.Checked = true;
                    break;
                case Conference.Conf.AttendMode.Free:
                    this.radioButtonAttendConfFree.Checked = true;
                    break;
            }

            // Looks up the current user's entry in this conference using the default session's
            // cuId and applyId and the logged-in user's id.
            m_currentConfUser = m_globalParam.conference.getUser(m_currentConf, m_globalParam.garnemexSession.DefaultSession.cuId, m_globalParam.currentUser.id, m_globalParam.garnemexSession.DefaultSession.applyId);
            if (!Enabled)
            {
                Enabled = true;
            }
        }

        //点击离开按钮
        private void buttonGoOutConf_Click(object sender, EventArgs e)
        {
            closeConfForm();
        }

        //点击菜单中退出按钮
        public void closeConfForm()
        {
            // Uses the conference from the last displayConf call, so it must come after one.
            m_globalParam.conference.deleteConference(m_currentConf.id, Conference.EExitStyle.EXIT);
        }

        //处理会议删除事件回调
        public void onConfDeleted()
        {
            this.tNumEditBoxConfName.Text = "";
        }
        public int getHeight()
        {
            return Height;
        }

        /// <summary>
        /// True collapses the box and false expands it. Example: the box sits at Y 3, so collapsed
        /// (42) puts the operations box at Y 45 and expanded (193) puts it at Y 196. The arrow
        /// shows ▾ when the box can be expanded and ▴ when it can be collapsed.
        /// </summary>
        private bool isListInfoConfig
        {
            set
            {
                groupBoxConferenceConfig.Height = value ? innormalHeight : normalHeight;
                groupBoxConferenceOp.Location = new Point(groupBoxConferenceOp.Location.X, groupBoxConferenceConfig.Location.Y + groupBoxConferenceConfig.Height);
                _bIsListInfoConfig = value;
                buttonListCommonInfo.Text = value ? "▾" : "▴";
                if (m_conferenceDialogInfo != null)
                {
                    m_conferenceDialogInfo.reSizeinfoControl();
                }
            }
        }
        private void buttonListCommonInfo_Click(object sender, EventArgs e)
        {
            isListInfoConfig = !_bIsListInfoConfig;
        }

        internal void reset()
        {
            tNumEditBoxConfName.Text = "";
            Enabled = false;
        }

        /// <summary>
        /// Does nothing until there is a default session and a displayed conference; otherwise it
        /// requests that conference's info, passing its id as UTF-8 bytes.
        /// </summary>
        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            if(null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            if (m_currentConf == null)
            {
                return;
            }
            BVSDKAdapter.ManagedLayer_CuGetConfInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id), 1);
        }

        private void ConferenceCommonUserInfo_Load(object sender, EventArgs e)
        {
            changeLanguage();
        }

        /// <summary>
        /// The Chinese defaults are used when the language table has no entry.
        /// </summary>
        internal void changeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            strBeforeStarted = MultiLanguage.ConvertString("ConferenceCommonUserInfo", "strBeforeStarted", "尚未开始");
            strAfterStarted = MultiLanguage.ConvertString("ConferenceCommonUserInfo", "strAfterStarted", "已经开始");
            MultiLanguage.ChangeFont(this);
        }
    }
}
