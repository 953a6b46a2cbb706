/*
 * Shows one conference as a member list and drives the speak request for its creator.
 * displayAConference rebuilds the list from conf.userList, while the per-user callbacks update
 * single rows through addUser, keyed by id and PID, so repeated events for one user update a row
 * instead of adding a new one. The current conference and the speaking flag are the shared state:
 * the click handler reads both to build its request, and only OnStartOrEndSpeak changes the flag,
 * so the button text follows the reply rather than the click. GetGlobalParam has to run before the
 * button is clicked.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// The general call's view: its members with their state, and the button that starts or ends
    /// speaking (with the creator's identity, as the caller).
    /// </summary>
    public class UserControlGeneralCallLayout : UserControl
    {
        private MonitorGlobalParam m_globalParam;
        private Conference.Conf m_currentConf;
        private ListView listViewMembers;
        private Button buttonSpeak;
        private Label labelTitle;
        private bool m_bSpeaking;

        public UserControlGeneralCallLayout()
        {
            labelTitle = new Label() { Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleLeft, Font = new Font(this.Font, FontStyle.Bold) };
            listViewMembers = new ListView() { Name = "listViewMembers", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            listViewMembers.Columns.Add("", 240);
            listViewMembers.Columns.Add("", 120);
            buttonSpeak = new Button() { Name = "buttonSpeak", Dock = DockStyle.Bottom, Height = 36, Enabled = false };
            buttonSpeak.Click += new EventHandler(buttonSpeak_Click);
            // The Fill control is added first because WinForms docks the last-added control first,
            // so the title and button claim their edges and the list fills what is left.
            this.Controls.Add(listViewMembers);
            this.Controls.Add(buttonSpeak);
            this.Controls.Add(labelTitle);
        }

        /// <summary>
        /// Stores the shared parameters; buttonSpeak_Click reads them without a null check, so this
        /// must be called before any click.
        /// </summary>
        public void GetGlobalParam(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
        }

        public void displayTheControl()
        {
            listViewMembers.Columns[0].Text = MultiLanguage.ConvertString("UserControlGeneralCallLayout", "User", "用户");
            listViewMembers.Columns[1].Text = MultiLanguage.ConvertString("UserControlGeneralCallLayout", "Status", "状态");
            showSpeakButton();
        }

        private void showSpeakButton()
        {
            buttonSpeak.Text = m_bSpeaking ? MultiLanguage.ConvertString("FormGeneralCall", "strEndSpeak", "结束发言")
                : MultiLanguage.ConvertString("FormGeneralCall", "strStartSpeak", "开始发言");
        }

        public void onCreateConf(Conference.Conf conf)
        {
            m_currentConf = conf;
            displayAConference(conf);
        }

        /// <summary>
        /// Clears and rebuilds every row, with BeginUpdate/EndUpdate holding off repaints until the
        /// whole list is in; the button is enabled only while the conference status is Started.
        /// </summary>
        public void displayAConference(Conference.Conf conf)
        {
            m_currentConf = conf;
            labelTitle.Text = conf.name;
            buttonSpeak.Enabled = conf.status == Conference.Conf.Status.Started;
            listViewMembers.BeginUpdate();
            listViewMembers.Items.Clear();
            foreach (Conference.User user in conf.userList)
            {
                addUser(user);
            }
            listViewMembers.EndUpdate();
        }

        /// <summary>
        /// Adds or updates the row keyed "id_PID", e.g. id "u1" with PID 3 gives "u1_3";
        /// onDeleteUser builds the same key from the participator info, so both must keep this
        /// format. The name falls back to the id when the user name is empty, and a new row gets
        /// its status column once.
        /// </summary>
        private void addUser(Conference.User user)
        {
            string key = user.id + "_" + user.PID;
            ListViewItem item = listViewMembers.Items.ContainsKey(key) ? listViewMembers.Items[key] : listViewMembers.Items.Add(key, "", -1);
            item.Text = string.IsNullOrEmpty(user.cuUserName) ? user.id : user.cuUserName;
            if (item.SubItems.Count < 2)
            {
                item.SubItems.Add("");
            }
            item.SubItems[1].Text = user.UserStatus.ToString();
        }

        /// <summary>
        /// The list argument is not read; the whole current conference is redrawn instead, and
        /// nothing happens before a conference is shown.
        /// </summary>
        public void onGetOnlineUserList(ArrayList list)
        {
            if (m_currentConf != null)
            {
                displayAConference(m_currentConf);
            }
        }

        public void onUserJointed(Conference.User user)
        {
            addUser(user);
        }

        public void onModUser(Conference.User user, int submethod)
        {
            addUser(user);
        }

        public void onDeleteUser(GARNEMEX_Conf_Participator_Info partInfo)
        {
            listViewMembers.Items.RemoveByKey(partInfo.szID + "_" + partInfo.iPID);
        }

        public void OnConfUserLoginOut(GARNEMEX_Conf_Participator_Info partInfo, int submethod, int iOldParticipatorStatus)
        {
            if (m_currentConf != null)
            {
                displayAConference(m_currentConf);
            }
        }

        /// <summary>
        /// The row is always refreshed, but the flag and button text change only when the user is
        /// the conference creator, taking AllowSpeak as the new speaking state.
        /// </summary>
        public void OnStartOrEndSpeak(Conference.User user, int submethod)
        {
            addUser(user);
            if (m_currentConf != null && m_currentConf.creater == user)
            {
                m_bSpeaking = user.AllowSpeak;
                showSpeakButton();
            }
        }

        public void onConfAddParticipatorBeAgreeOrRefuse(GARNEMEX_Conf_Participator_Info info, bool agree)
        {
            if (!agree)
            {
                onDeleteUser(info);
            }
        }

        /// <summary>
        /// Clears the conference and speaking flag but leaves the rows; onSessionDisconnect clears
        /// rows and title but keeps the conference.
        /// </summary>
        public void FormHide()
        {
            m_currentConf = null;
            m_bSpeaking = false;
            buttonSpeak.Enabled = false;
        }

        public void onSessionDisconnect()
        {
            listViewMembers.Items.Clear();
            labelTitle.Text = "";
        }

        /// <summary>
        /// Sends 1 while not speaking and 0 while speaking, with the conference id as UTF-8 bytes
        /// and the creator's identity marshalled into unmanaged memory; m_bSpeaking is not changed
        /// here and waits for OnStartOrEndSpeak.
        /// </summary>
        private void buttonSpeak_Click(object sender, EventArgs e)
        {
            if (m_currentConf == null || m_currentConf.creater == null || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            GARNEMEX_Conf_Participator_Info info = new GARNEMEX_Conf_Participator_Info();
            info.iApplierID = m_currentConf.creater.applyID;
            info.iPID = m_currentConf.creater.PID;
            info.szID = m_currentConf.creater.id;
            info.szUserName = m_currentConf.creater.cuUserName;
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Info)));
            Marshal.StructureToPtr(info, ptr, false);
            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfParticipatorApplySpeak(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session,
                Encoding.UTF8.GetBytes(m_currentConf.id), ptr, m_bSpeaking ? 0 : 1)))
            {
                // The unmanaged buffer is released here only when the SDK call reports failure.
                Marshal.FreeHGlobal(ptr);
            }
        }
    }
}
