/*
 * A modal form that hosts a DispatchLayout for one temporary conference at a time.
 * CreateConfAndStart stores the member ids and asks the SDK to create a conference with a random
 * GUID name and a 7200-second timeout. It then blocks in ShowDialog. The created conference
 * arrives later through onCreateConf, which stores it as m_conf, adds the stored members, passes
 * it to the layout and starts it. The handlers for IM, users and conference info compare the
 * event's conference id with m_conf, so events for other conferences are dropped. Closing the
 * form, deletion of this conference and a session disconnect all end in dispitchHide, which clears
 * m_conf, hides the form and resets the layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using SelraRix;
using static EvneTra.Conference;

namespace EvneTra
{
    public partial class DispitchWindow : Form
    {
        private MonitorGlobalParam m_globalParam;
        private Conf m_conf;
        private bool isInit = false;

        /// <summary>
        /// Member ids kept from createConf until onCreateConf adds them to the new conference.
        /// </summary>
        private string[] m_puidlist;
        
        /// <summary>
        /// The last online user list received. It is handed to the add-user step in onCreateConf.
        /// </summary>
        private ArrayList m_OnlineUserList = null;

        public DispitchWindow(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            InitializeComponent();          
        }

        /// <summary>
        /// Layout init runs only while isInit is false.
        /// </summary>
        private void showAndInit(){
            if (!isInit) { 
                dispatchLayout1.init(m_globalParam);
            }
        }

        internal void CreateConfAndStart(List<string> puidlist)
        {
            // A request that arrives while the window is already showing is ignored.
            if (Visible) { 
                return;
            } 
            showAndInit();
            createConf(puidlist);
            ShowDialog();
        }

        private int createConf(List<string> puidlist) {
            // The ids are copied before the session check, so they are stored even when no
            // conference is requested.
            m_puidlist = new string[puidlist.Count];
            puidlist.CopyTo(m_puidlist);

            // Without a connected default session, nothing is sent to the SDK.
            if (m_globalParam.garnemexSession.DefaultSession == null || !m_globalParam.garnemexSession.DefaultSession.status) 
            {
                return -1;				
            }

            // A fresh GUID gives each temporary conference a distinct name.
            string szConfName = System.Guid.NewGuid().ToString();
            GARNEMEX_Conf_BaseInfo baseInfo = new GARNEMEX_Conf_BaseInfo
            {
                szName = szConfName,
                iMode = 0x81,		//临时语音回调（公共查看）
                iTimeOut = 7200
            };

            // The struct is copied into unmanaged memory for the native create call.
            IntPtr info = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_Conf_BaseInfo)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(baseInfo, info, false);

            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfCreate(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session,System.Text.Encoding.UTF8.GetBytes(m_globalParam.garnemexSession.DefaultSession.id), info)))
            {
                // When the create call fails, the unmanaged buffer is released here.
                System.Runtime.InteropServices.Marshal.FreeHGlobal(info);
            }

            return -1;
        }

        private void DispitchWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The form is hidden, so the same instance is used for the next conference (a closed
            // modal window is only hidden; cancelling the close leaves Mono's other windows disabled).
            Visible = false;
            // When a conference is held and deleteConference returns false, the state is cleared
            // here. Otherwise clearing is left to dispitchHide, through onDeleteConf or a
            // disconnect.
            if (m_conf != null && !m_globalParam.conference.deleteConference(m_conf.id,EExitStyle.DELETE)) {
                m_conf = null;
                dispitchHide();
                isInit = false;
            }
        }

        internal void onCreateConf(Conf conf) {
            // Conferences without a positive timeout are ignored.
            if (conf != null && conf.iTimeOut > 0){
                m_conf = conf; 
                if (m_puidlist != null && m_puidlist.Length != 0)
                {
                    // Adds the stored ids, using the cached online list.
                    FormConfAddUser.addConfUserToDispitch(m_globalParam, conf, m_puidlist, m_OnlineUserList);
                }
                
                dispatchLayout1.onCreateConf(conf);
                // Only a conference whose iStatus is 0 is started.
                if (conf.iStatus == 0) {
                    BVSDKAdapter.ManagedLayer_ConfStart(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, System.Text.Encoding.UTF8.GetBytes(conf.id));
                }

            }
        }

        internal void onGetConfInfo(Conf conf) {
            if (conf.iTimeOut > 0){
                // m_conf is set to conf first, so the id check in displayAConference passes and
                // the layout is refreshed.
                m_conf = conf;
                displayAConference(conf);     
            }
        }

        internal void onGetIMMsg(IMMsgData IMdata) {
            // This id match is case-sensitive, unlike the other conference checks here, which
            // ignore case.
            if (m_conf != null && m_conf.id == IMdata.targetId) {
                dispatchLayout1.onGetIMMsg(IMdata);
            }
        }

        public ConferenceDialogReceived GetConferenceDialogReceived()
        {
            if (dispatchLayout1 != null)
            {
                return dispatchLayout1.GetConferenceDialogReceived();
            }
            return null;
        }

        internal void onDeleteConf(string id)
        {
            if (m_conf != null && m_conf.id.Equals(id, StringComparison.CurrentCultureIgnoreCase)) {
                dispitchHide();
            }
        }

        internal void onUserJointed(User user) {
            if (m_conf != null && user.parent.id.Equals(m_conf.id, StringComparison.CurrentCultureIgnoreCase)) {
                dispatchLayout1.onUserJointed(user);
            }
        }

        internal void onDeleteUser(string confId, GARNEMEX_Conf_Participator_Info partInfo) {
            if (m_conf != null && confId.Equals(m_conf.id, StringComparison.CurrentCultureIgnoreCase)) {
                dispatchLayout1.onDeleteUser(partInfo);
            }
        }

        internal void onMonUser(User user, int submethod)
        {
            if (m_conf != null && user.parent.id.Equals(m_conf.id, StringComparison.CurrentCultureIgnoreCase))
            {
                dispatchLayout1.onModUser(user, submethod);
            }
        }

        internal void displayAConference(Conf conf)
        {
            if (m_conf != null && conf.id.Equals(m_conf.id, StringComparison.CurrentCultureIgnoreCase))
            {
                dispatchLayout1.displayAConference(conf);
            }
        }

        internal void onSessionDisconnect()
        {
            dispitchHide();
        }

        private void DispitchWindow_Shown(object sender, EventArgs e)
        {
            // The translation is applied on every show, both to the form's own controls and to the
            // layout.
            changeLanguage();
            dispatchLayout1.ChangeLanguage();
        }

        private void changeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
        }

        /// <summary>
        /// Calling this while already hidden still resets the layout.
        /// </summary>
        private void dispitchHide() {
            if (m_conf != null) {
                m_conf = null;
            }
            if (Visible) {
                this.Hide();
            }
            if (dispatchLayout1 != null) {
                dispatchLayout1.onSessionDisconnect();
            }
        }

        public void onGetOnlineUserList(ArrayList userList)
        {
            if (m_OnlineUserList != null)
            {
                // The old list is emptied before being replaced. A null argument leaves it
                // emptied, and the layout still receives the argument as given.
                m_OnlineUserList.Clear();
            }
            if (userList != null)
            {
                m_OnlineUserList = userList;
            }
            if (dispatchLayout1 != null)
            {
                dispatchLayout1.onGetOnlineUserList(userList);
            }
        }
    }
}
