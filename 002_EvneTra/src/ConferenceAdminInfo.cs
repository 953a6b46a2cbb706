/*
 * Shows the selected conference and acts on it. displayConf fills the labels and sets the
 * start/stop button text from the conference status. The buttons send start, stop and modify
 * requests to the SDK over the default session, or leave through conference.deleteConference. The
 * owner decides the user's rights and passes them to IsControlEnabledByPermission, and
 * changeLanguage redraws the current conference in the new language.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// The conference's settings above the member list: name, state, speak and join mode, with
    /// the buttons that start or stop the conference, change its settings and leave it. Changing
    /// and starting need administrator or moderator rights on the "my conferences" tab.
    /// </summary>
    public class ConferenceAdminInfo : UserControl, ConferenceDialogInfo.ConferenceInfoDiaplay
    {
        private ConferenceDialogInfo m_conferenceDialogInfo;
        /// <summary>
        /// This is null while no conference is shown, and each button handler then returns without
        /// acting.
        /// </summary>
        private Conference.Conf m_currentConf;
        private Label labelName;
        private Label labelStatus;
        private Label labelMode;
        private Button buttonStartStop;
        private Button buttonModify;
        private Button buttonLeave;

        public ConferenceAdminInfo(ConferenceDialogInfo conferenceDialogInfo)
        {
            m_conferenceDialogInfo = conferenceDialogInfo;
            labelName = new Label() { AutoSize = true, Location = new Point(6, 6), Font = new Font(this.Font, FontStyle.Bold) };
            labelStatus = new Label() { AutoSize = true, Location = new Point(6, 26) };
            labelMode = new Label() { AutoSize = true, Location = new Point(6, 44) };
            buttonStartStop = new Button() { Name = "buttonStartStop", Location = new Point(6, 64), Size = new Size(80, 24) };
            buttonStartStop.Click += new EventHandler(buttonStartStop_Click);
            buttonModify = new Button() { Name = "buttonModify", Location = new Point(90, 64), Size = new Size(80, 24) };
            buttonModify.Click += new EventHandler(buttonModify_Click);
            buttonLeave = new Button() { Name = "buttonLeave", Location = new Point(174, 64), Size = new Size(80, 24) };
            buttonLeave.Click += new EventHandler(buttonLeave_Click);
            this.Controls.AddRange(new Control[] { labelName, labelStatus, labelMode, buttonStartStop, buttonModify, buttonLeave });
            this.Height = 94;
            changeLanguage();
        }

        /// <summary>
        /// The shared GlobalParam instance is cast on every access, so handlers use whatever
        /// instance is current when they run.
        /// </summary>
        private MonitorGlobalParam globalParam
        {
            get { return (MonitorGlobalParam)GlobalParam.GetInstance(); }
        }

        public void initialSize()
        {
            this.Height = 94;
        }

        public int getHeight()
        {
            return Height;
        }

        /// <summary>
        /// A null conference leaves the previous display as it was; reset is what clears it. The
        /// mode line is "speak mode / join mode". For example, Chairman with Password shows "主席模式 /
        /// 密码" in the default language. An unknown join mode leaves nothing after the slash.
        /// </summary>
        public void displayConf(Conference.Conf currentConf)
        {
            if (currentConf == null)
            {
                return;
            }
            m_currentConf = currentConf;
            labelName.Text = currentConf.name;
            bool bStarted = currentConf.status == Conference.Conf.Status.Started;
            labelStatus.Text = bStarted ? MultiLanguage.ConvertString("ConferenceAdminInfo", "Started", "会议已开始") : MultiLanguage.ConvertString("ConferenceAdminInfo", "Stopped", "会议未开始");
            labelMode.Text = (currentConf.mode == Conference.Conf.Mode.Chairman ? MultiLanguage.ConvertString("ConferenceAdminInfo", "Chairman", "主席模式")
                : MultiLanguage.ConvertString("ConferenceAdminInfo", "Discussion", "讨论组")) + " / "
                + (currentConf.attendMode == Conference.Conf.AttendMode.Invite ? MultiLanguage.ConvertString("FormCreateConference", "Invite", "邀请")
                : currentConf.attendMode == Conference.Conf.AttendMode.Password ? MultiLanguage.ConvertString("FormCreateConference", "Password", "密码")
                : currentConf.attendMode == Conference.Conf.AttendMode.Free ? MultiLanguage.ConvertString("FormCreateConference", "Free", "自由") : "");
            buttonStartStop.Text = bStarted ? MultiLanguage.ConvertString("ConferenceAdminInfo", "EndConference", "结束会议") : MultiLanguage.ConvertString("ConferenceAdminInfo", "StartConference", "开始会议");
            this.Enabled = true;
        }

        public void onConfDeleted()
        {
            reset();
        }

        /// <summary>
        /// Only the data and labels are cleared. The buttons keep their text and enabled state, but
        /// do nothing because m_currentConf is null.
        /// </summary>
        public void reset()
        {
            m_currentConf = null;
            labelName.Text = "";
            labelStatus.Text = "";
            labelMode.Text = "";
        }

        /// <summary>
        /// Only starting/stopping and modifying are gated. Leaving stays enabled for every member.
        /// </summary>
        public void IsControlEnabledByPermission(bool hasPermission)
        {
            buttonStartStop.Enabled = hasPermission;
            buttonModify.Enabled = hasPermission;
        }

        /// <summary>
        /// A general call is started and ended by its own window.
        /// </summary>
        public void GeneralCallHiddenInterface()
        {
            buttonStartStop.Visible = false;
        }

        /// <summary>
        /// The constructor calls this before any conference is set, so the start/stop text stays
        /// empty until the first displayConf.
        /// </summary>
        public void changeLanguage()
        {
            buttonModify.Text = MultiLanguage.ConvertString("ConferenceAdminInfo", "Modify", "修改会议");
            buttonLeave.Text = MultiLanguage.ConvertString("ConferenceAdminInfo", "Leave", "离开会议");
            if (m_currentConf != null)
            {
                displayConf(m_currentConf);
            }
        }

        /// <summary>
        /// Start or stop is chosen from the cached status. The button text changes only when
        /// displayConf is called again with the new state. Conference IDs go to the SDK as UTF-8
        /// bytes.
        /// </summary>
        private void buttonStartStop_Click(object sender, EventArgs e)
        {
            if (m_currentConf == null || globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            if (m_currentConf.status == Conference.Conf.Status.Started)
            {
                BVSDKAdapter.ManagedLayer_ConfStop(globalParam.garnemexSdkHandle, globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id));
            }
            else
            {
                BVSDKAdapter.ManagedLayer_ConfStart(globalParam.garnemexSdkHandle, globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id));
            }
        }

        private void buttonModify_Click(object sender, EventArgs e)
        {
            if (m_currentConf == null || globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            // The dialog opens filled with the current conference's settings. Anything but OK
            // sends nothing.
            FormCreateConference form = new FormCreateConference(m_currentConf);
            if (form.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            GARNEMEX_Conf_BaseInfo baseInfo = new GARNEMEX_Conf_BaseInfo();
            baseInfo.szID = m_currentConf.id;
            baseInfo.szName = form.ConferenceName;
            baseInfo.iMode = form.BVSDKConferenceMode;
            baseInfo.szPassword = form.Password;
            // The settings structure is copied into unmanaged memory, because ManagedLayer_ConfMod
            // receives it as a pointer.
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_BaseInfo)));
            Marshal.StructureToPtr(baseInfo, ptr, false);
            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfMod(globalParam.garnemexSdkHandle, globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id), ptr)))
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        private void buttonLeave_Click(object sender, EventArgs e)
        {
            if (m_currentConf != null)
            {
                // Leaving uses the EXIT style of conference.deleteConference, the same call the
                // chat bar's leave button makes.
                globalParam.conference.deleteConference(m_currentConf.id, Conference.EExitStyle.EXIT);
            }
        }
    }
}
