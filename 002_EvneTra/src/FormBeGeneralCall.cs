/*
 * Shows an incoming general call in a top-most window and ends it again. ShowGeneralCall stores
 * the list of listened conferences and the calling conference, then fills the layout.
 * OnGetConfInfo, OnStartOrEndSpeak and OnDeleteConf are called from outside and act only when they
 * concern that stored conference. Ending always runs through endCall, either after the conference
 * is deleted or after the user closes or leaves, which first deletes the conference with EXIT.
 * endCall rejoins the listened conferences that are still started, clears both fields and hides
 * the form, so the same instance can be shown for the next call.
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
    /// A general call reaches this client: the calling conference's members, the speak button and
    /// leaving. The conferences the user listened to were left for the call and are returned to
    /// when it ends.
    /// </summary>
    public class FormBeGeneralCall : Form
    {
        private MonitorGlobalParam m_globalParam;
        /// <summary>
        /// Conferences left for this call; kept until endCall returns to them, and null while no
        /// call is shown.
        /// </summary>
        private ArrayList m_listenConfList;
        /// <summary>
        /// The calling conference; while it is null, every incoming notification is ignored.
        /// </summary>
        private Conference.Conf m_currentConf;
        private UserControlGeneralCallLayout m_layout;
        private Button buttonApplySpeak;
        private Button buttonLeave;

        public FormBeGeneralCall(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            m_layout = new UserControlGeneralCallLayout() { Dock = DockStyle.Fill };
            m_layout.GetGlobalParam(globalParam);
            Panel panelButtons = new Panel() { Dock = DockStyle.Bottom, Height = 36 };
            buttonApplySpeak = new Button() { Name = "buttonApplySpeak", Dock = DockStyle.Left, Width = 120 };
            buttonApplySpeak.Click += new EventHandler(buttonApplySpeak_Click);
            buttonLeave = new Button() { Name = "buttonLeave", Dock = DockStyle.Right, Width = 120 };
            // Closing the form goes through FormBeGeneralCall_FormClosing, so leaving ends the
            // call there.
            buttonLeave.Click += delegate { this.Close(); };
            panelButtons.Controls.Add(buttonApplySpeak);
            panelButtons.Controls.Add(buttonLeave);
            this.Controls.Add(m_layout);
            this.Controls.Add(panelButtons);
            this.ClientSize = new Size(480, 400);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Text = MultiLanguage.ConvertString("FormBeGeneralCall", "Title", "全呼");
            buttonApplySpeak.Text = MultiLanguage.ConvertString("FormBeGeneralCall", "ApplySpeak", "申请发言");
            buttonLeave.Text = MultiLanguage.ConvertString("FormBeGeneralCall", "Leave", "离开");
            this.FormClosing += new FormClosingEventHandler(FormBeGeneralCall_FormClosing);
        }

        public Conference.Conf CurrentConf
        {
            get { return m_currentConf; }
        }

        public void ShowGeneralCall(ArrayList listenConfList, Conference.Conf conf)
        {
            m_listenConfList = listenConfList;
            m_currentConf = conf;
            // The layout is reset before the conference is drawn; with a null conference the form
            // still opens, but without members.
            m_layout.displayTheControl();
            if (conf != null)
            {
                m_layout.displayAConference(conf);
            }
            this.Show();
            this.Activate();
        }

        public void OnGetConfInfo(Conference.Conf conf)
        {
            // Matches by id rather than by reference; the stored object is then replaced by the
            // incoming one.
            if (m_currentConf != null && conf != null && m_currentConf.id == conf.id)
            {
                m_currentConf = conf;
                m_layout.displayAConference(conf);
            }
        }

        public void OnStartOrEndSpeak(Conference.User user, int submethod)
        {
            // Here the match is by reference: the user's parent must be the very object held in
            // m_currentConf.
            if (m_currentConf != null && user != null && user.parent == m_currentConf)
            {
                m_layout.OnStartOrEndSpeak(user, submethod);
            }
        }

        /// <summary>
        /// The call ended: the window closes and the conferences listened to before are returned to.
        /// </summary>
        public void OnDeleteConf(Conference.Conf conf)
        {
            // The conference is already deleted, so endCall runs without the deleteConference call
            // that a user close makes.
            if (m_currentConf != null && conf != null && m_currentConf.id == conf.id)
            {
                endCall();
            }
        }

        private void endCall()
        {
            if (m_listenConfList != null)
            {
                foreach (Conference.Conf conf in m_listenConfList)
                {
                    // Only conferences still in the Started state are rejoined; ones that stopped
                    // during the call are skipped.
                    if (conf.status == Conference.Conf.Status.Started)
                    {
                        m_globalParam.conference.returnConference(conf);
                    }
                }
            }
            m_listenConfList = null;
            m_currentConf = null;
            m_layout.FormHide();
            // Hiding rather than closing keeps the form and its layout for the next call.
            this.Hide();
        }

        private void buttonApplySpeak_Click(object sender, EventArgs e)
        {
            // Nothing is sent without an active call or without a default session.
            if (m_currentConf == null || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            Conference.User me = m_globalParam.conference.getLoginUser(m_currentConf);
            if (me == null)
            {
                return;
            }
            // The login user's ids and name are copied into the SDK structure, which is then
            // marshalled into unmanaged memory for the native call.
            GARNEMEX_Conf_Participator_Info info = new GARNEMEX_Conf_Participator_Info();
            info.iApplierID = me.applyID;
            info.iPID = me.PID;
            info.szID = me.id;
            info.szUserName = me.cuUserName;
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Info)));
            Marshal.StructureToPtr(info, ptr, false);
            // The conference id is passed as UTF-8 bytes. The last argument is 0 when the user may
            // already speak and 1 otherwise.
            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfParticipatorApplySpeak(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session,
                Encoding.UTF8.GetBytes(m_currentConf.id), ptr, me.AllowSpeak ? 0 : 1)))
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        private void FormBeGeneralCall_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes for any other reason, such as system shutdown, are let through and close the
            // form.
            if (e.CloseReason != CloseReason.UserClosing)
            {
                return;
            }
            // A user close is turned into leaving the call: the form is kept, and endCall only
            // hides it.
            e.Cancel = true;
            if (m_currentConf != null)
            {
                m_globalParam.conference.deleteConference(m_currentConf.id, Conference.EExitStyle.EXIT);
            }
            endCall();
        }
    }
}
