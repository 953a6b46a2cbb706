/*
 * Runs the multi-party conference window: it shows the participants of one current conference in
 * an owner-drawn list and turns button and menu actions into BVSDKAdapter requests on the default
 * garnemex session. Requests go out as structs marshalled into unmanaged buffers. Results come
 * back later through the public on... methods, which other code calls to change m_currentConf and
 * rebuild or patch the list. The handlers share m_currentConf, the row-selected m_currentUser and,
 * during a watch, m_conf2Restore. Leaving, deletion and server disconnect all reset the view
 * through onConfDeleted. Each list row keeps its state in sub-item Tags, which findItem, the mouse
 * handler and the drawing code read back.
 */
using SelraRix;
using static SelraRix.CuSession;
using static EvneTra.Conference;
using System;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing;
using System.ComponentModel;

namespace EvneTra
{
    /// <summary>
    /// 会议
    /// </summary>
    public class FormConference : Form
    {
        /// <summary>
        /// 全局参数
        /// </summary>
        private MonitorGlobalParam m_globalParam = null;
        /// <summary>
        /// 会议切换
        /// </summary>
        private FormSwitchConf m_switchConf = null;
        /// <summary>
        /// 添加会议用户
        /// </summary>
        private FormConfAddUser m_addUser = null;
        /// <summary>
        /// 当前会议
        /// </summary>
        private Conf m_currentConf = null;
        /// <summary>
        /// 当前用户
        /// </summary>
        private User m_currentUser = null;
        /// <summary>
        /// 会议回河实况模式，实况结束后需要恢复到会议模式
        /// </summary>
        private Conf m_conf2Restore = null; 
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="global"></param>
        public FormConference(MonitorGlobalParam global)
        {
            // The shared parameters object supplies the SDK handle, the default session, the
            // conference store and the logged-in user to the handlers below.
            m_globalParam = global;

            // InitializeComponent wires every event handler. buttonAddUser and buttonConfBeginStop
            // start disabled and stay so until a conference becomes current.
            InitializeComponent();
            
            // Both dialog references start null, so onGetConfList and onGetOnlineUserList drop
            // replies until a dialog is open.
            m_switchConf = null;
            m_addUser = null;
        }

        private void FormConference_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close is cancelled, so the form object stays alive for later callbacks;
            // closeConfForm only hides it.
            e.Cancel = true;
            // Confirmation is asked only while the conference store still lists at least one
            // conference. With an empty list the window hides at once. Pressing Cancel in the box
            // leaves the window visible and nothing changes.
            if (m_globalParam.conference.ConfList.Count != 0)
            {
                string strMsg = MultiLanguage.ConvertString("SHOW_BOX_MSG", "SURE_EXIT_MEETING", "确定退出所有会议?");
                if (DialogResult.OK != CuToInterface.showWinMsgBox(strMsg, MessageBoxIcon.Exclamation, MessageBoxButtons.OKCancel))
                {
                    return;
                }
            }
            closeConfForm();
        }

        /// <summary>
        /// Hides the window and leaves the current conference only if this client joined it as a
        /// participator, then resets the view.
        /// </summary>
        public void closeConfForm()
        {
            Hide();
            // For any other character no leave request is sent, but the view is still cleared
            // below.
            if (m_currentConf != null && m_currentConf.character == Conf.Character.Participator)
            {
                leaveCurrentConf();
            }
            // After leaveCurrentConf, m_currentConf is already null, and onConfDeleted treats a
            // null current conference as a match, so the interface is reset on either path.
            onConfDeleted(m_currentConf);
        }

        /// <summary>
        /// 添加会议用户
        /// </summary>
        private void buttonAddUser_Click(object sender, EventArgs e)
        {
            // A dialog left from an earlier click is disposed first, so at most one add-user
            // dialog exists at a time.
            if (m_addUser != null)
            {
                m_addUser.Dispose();
                m_addUser = null;
            }
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            // The online user list is requested before the dialog opens. Its reply reaches the
            // dialog through onGetOnlineUserList, which forwards it only while m_addUser is set.
            // If the request fails, nothing is opened.
            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuGetOnlineUserList(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session)))
            {
                return;
            }
            // ShowDialog blocks here, so m_addUser stays set for as long as the dialog is open.
            m_addUser = new FormConfAddUser(m_globalParam, m_currentConf, FormConfAddUser.EFunctionType.AddUser);
            if (DialogResult.OK == m_addUser.ShowDialog())
            {
                // Only OK applies the chosen users. In both cases the dialog is then disposed and
                // the field cleared, so later list replies are dropped.
                m_addUser.addConfUser();
            }
            m_addUser.Dispose();
            m_addUser = null;
        }

        /// <summary>
        /// 获取在线用户列表回复
        /// m_AddUser 必须要打开，才会调相应的接口，所以这边不采用智能添加
        /// </summary>
        /// <param name="userList"></param>
        public void onGetOnlineUserList(ArrayList userList)
        {
            // A reply that arrives with no open dialog is discarded; it is not kept for a later
            // dialog.
            if (m_addUser == null)
            {
                return;
            }
            m_addUser.onGetOnlineUserList(userList);
        }

        /// <summary>
        /// 会议列表回复：交给打开的加入/删除会议对话框
        /// </summary>
        public void onGetConfList(ArrayList confList)
        {
            // Replies that arrive while neither the join dialog nor the manage dialog is held in
            // m_switchConf are discarded.
            if (m_switchConf == null)
            {
                return;
            }
            m_switchConf.onGetConfList(confList);
        }

        /// <summary>
        /// 创建新会议，成功后回调此函数
        /// </summary>
        /// <param name="conf"></param>
        public void onCreateConf(Conf conf)
        {
            // Whatever conference was current is left first (a leave request goes out only if it
            // was started), and the view is reset before the new conference is installed.
            leaveCurrentConf();
            buttonAddUser.Enabled = true;
            buttonRefreshConfInfo.Enabled = true;
            buttonConfBeginStop.Enabled = true;
            
            // m_currentConf must be set before refreshCurrentConf runs, because that method
            // ignores any conference whose id differs from the current one.
            m_currentConf = conf;
            refreshCurrentConf(conf);
        }

        /// <summary>
        /// 创建会议
        /// </summary>
        private void toolStripMenuItemCreateNewConf_Click(object sender, EventArgs e)
        {
            // Joining checks only that the session exists, but creating also needs the session's
            // status to be true.
            if (null == m_globalParam.garnemexSession.DefaultSession || m_globalParam.garnemexSession.DefaultSession.status == false)
            {
                return;
            }
            FormCreateConference formCreateConference = new FormCreateConference();
            if(DialogResult.OK == formCreateConference.ShowDialog())
            {
                // The unmanaged buffer is sized from the marshalled struct layout. StructureToPtr
                // copies the name, mode and password into it, with fDeleteOld false because the
                // memory is fresh.
                IntPtr bv_conf_baseinfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_BaseInfo)));
                GARNEMEX_Conf_BaseInfo baseInfo = new GARNEMEX_Conf_BaseInfo();
                baseInfo.szName = formCreateConference.ConferenceName;
                baseInfo.iMode = formCreateConference.BVSDKConferenceMode;
                baseInfo.szPassword = formCreateConference.Password;
                Marshal.StructureToPtr(baseInfo, bv_conf_baseinfo, false);

                // The creator's id is passed as UTF-8 bytes. This handler changes no window state
                // itself; onCreateConf does that when it is called.
                if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfCreate(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session,
                                         Encoding.UTF8.GetBytes(m_globalParam.garnemexSession.DefaultSession.id),
                                         bv_conf_baseinfo)))
                {
                    // The buffer is released here only when the call reports failure; on success
                    // this method does not free it.
                    Marshal.FreeHGlobal(bv_conf_baseinfo);
                }
            }
        }

        /// <summary>
        /// Read-only view of the conference the window shows, null when none is shown.
        /// </summary>
        public Conf CurrentConf
        {
            get { return m_currentConf; }
        }
        /// <summary>
        /// 加入会议
        /// </summary>
        private void toolStripMenuItemAttendConf_Click(object sender, EventArgs e)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            if (m_switchConf != null)
            {
                m_switchConf.Dispose();
                m_switchConf = null;
            }
            // The dialog runs in UnAttendConfList mode and also receives the current conference.
            // Its selected id is resolved back to a Conf through the conference store.
            string title = MultiLanguage.ConvertString("FormSwitchConf", "strAttendGroup", "加入群组");
            m_switchConf = new FormSwitchConf(m_globalParam, title, FormSwitchConf.Mode.UnAttendConfList, m_currentConf);
            if (DialogResult.OK == m_switchConf.ShowDialog())
            {
                // If the store no longer knows the id, the join ends without a message.
                Conf selectedConf = m_globalParam.conference.getConf(m_switchConf.SelectedConfId);
                if (null == selectedConf)
                {
                    return;
                }

                // A password prompt appears only for the Password attend mode. Cancelling the
                // prompt cancels the whole join.
                string confPassword = "";
                if(selectedConf.attendMode == Conf.AttendMode.Password)
                {
                    FormPswInput pswInputWindow = new FormPswInput("加入会议请输入密码");

                    if (pswInputWindow.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    confPassword = pswInputWindow.Password;
                }
                // The join struct carries only the password, and the conference is chosen by
                // selectedConf.id. The buffer is freed here only when the call fails.
                IntPtr bv_attendee_info = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Join)));
                GARNEMEX_Conf_Participator_Join confParInfo = new GARNEMEX_Conf_Participator_Join();
                confParInfo.szPassword = confPassword;
                Marshal.StructureToPtr(confParInfo, bv_attendee_info, false);

                if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfJoint(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session,
                                            Encoding.UTF8.GetBytes(selectedConf.id), bv_attendee_info)))
                {
                    Marshal.FreeHGlobal(bv_attendee_info);
                }
            }
            // The reference is dropped without Dispose. The early returns above skip this line,
            // which leaves m_switchConf set until the next join or manage click disposes it.
            m_switchConf = null;
        }

        /// <summary>
        /// Without a default session it returns and clears nothing. Otherwise it always ends by
        /// resetting the view through onConfDeleted.
        /// </summary>
        private void leaveCurrentConf()
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            // A leave request is sent only for a started conference. A stopped conference is
            // dropped locally only.
            if (m_currentConf != null && m_currentConf.status == Conf.Status.Started)
            {
                BVSDKAdapter.ManagedLayer_ConfParticipatorLeave(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id));
            }
            onConfDeleted(m_currentConf);
        }

        /// <summary>
        /// 切换会议
        /// </summary>
        /// <param name="conf"></param>
        public void switchCurrentConf(Conf conf)
        {
            // Switching to the conference already shown does nothing, so the list is neither
            // rebuilt nor requested again.
            if (null == m_globalParam.garnemexSession.DefaultSession || m_currentConf == conf)
            {
                return;
            }
            // leaveCurrentConf nulls m_currentConf, so the new conference has to be assigned after
            // it, not before.
            leaveCurrentConf();
            m_currentConf = conf;
            // Fresh conference info is requested at once, with flag 1, before the view is rebuilt
            // from what the Conf object holds now.
            BVSDKAdapter.ManagedLayer_CuGetConfInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(conf.id), 1);
            // A started conference is handed to the conference store's returnConference. Any other
            // status is shown at once through onReturnConf.
            if (conf.status == Conf.Status.Started)
            {
                m_globalParam.conference.returnConference(conf);
            }else
            {
                onReturnConf(conf);
            }
        }

        /// <summary>
        /// Makes conf current, enables the three action buttons and rebuilds the list. A null conf
        /// is ignored and the previous state is left untouched.
        /// </summary>
        public void onReturnConf(Conf conf)
        {
            if (conf != null)
            {
                m_currentConf = conf;
                buttonAddUser.Enabled = true;
                buttonConfBeginStop.Enabled = true;
                buttonRefreshConfInfo.Enabled = true;
                refreshCurrentConf(conf);

                // Only when iMode is -2 is the info requested again and a hidden window shown. For
                // any other value the window's visibility is left as it is.
                if (conf.iMode == -2)
                {
                    BVSDKAdapter.ManagedLayer_CuGetConfInfo(m_globalParam.garnemexSdkHandle,
                                m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(conf.id), 1);

                    if (!Visible)
                    {
                        Show();
                    }
                }
            }
        }

        /// <summary>
        /// Unlike restoreInterface, this clears only the current conference and the buttons. The
        /// user list, the status labels and the button text keep their last contents.
        /// </summary>
        public void onReturnConfFailed()
        {
            m_currentConf = null;
            buttonAddUser.Enabled = false;
            buttonConfBeginStop.Enabled = false;
            buttonRefreshConfInfo.Enabled = false;
        }

        /// <summary>
        /// 会议管理
        /// </summary>
        private void toolStripMenuItemManageConf_Click(object sender, EventArgs e)
        {
            if (m_switchConf != null)
            {
                m_switchConf.Dispose();
                m_switchConf = null;
            }
            string title = MultiLanguage.ConvertString("FormSwitchConf", "strManageCurrentGroup", "管理当前群组");
            // The dialog runs in DeleteConfList mode and receives the current conference. The
            // result of ShowDialog is not checked here, so any change is made by the dialog
            // itself.
            m_switchConf = new FormSwitchConf(m_globalParam, title, FormSwitchConf.Mode.DeleteConfList, m_currentConf);
            m_switchConf.ShowDialog();
            // The reference is cleared right after the modal dialog closes, so conference list
            // replies no longer reach it.
            m_switchConf = null;
        }

        /// <summary>
        /// 会议删除回调函数
        /// </summary>
        /// <param name="conf"></param>
        public void onConfDeleted(Conf conf)
        {
            // Three cases reset the view: nothing is current, the caller passes null, or the two
            // ids match ignoring case under the current culture (for example "Ab" and "aB").
            // Deleting a different conference leaves the view alone.
            if (null == m_currentConf || null == conf || conf.id.Equals(m_currentConf.id, StringComparison.CurrentCultureIgnoreCase))
            {
                m_currentConf = null;
                restoreInterface();
            }
        }

        /// <summary>
        /// 恢复界面
        /// </summary>
        private void restoreInterface()
        {
            // Returns the window to its no-conference look. m_currentConf and m_currentUser are
            // not touched here; callers set them.
            buttonAddUser.Enabled = false;
            buttonConfBeginStop.Enabled = false;
            buttonRefreshConfInfo.Enabled = false;
            listViewConfUser.Items.Clear();
            toolStripStatusLabelCurrentConfName.Text = "";
            toolStripStatusLabelConfType.Text = "";
            // The start label is put back because refreshCurrentConf switches it to the stop label
            // while a conference is started.
            buttonConfBeginStop.Text = "开始会议";
        }

        public void onServerDisconnect()
        {
            // Passing the current conference always satisfies onConfDeleted, so a disconnect
            // always clears the view.
            onConfDeleted(m_currentConf);
        }

        private void buttonConfBeginStop_Click(object sender, EventArgs e)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            // Acts on the cached status: started sends stop, stopped sends start, and any other
            // status sends nothing. The label is not changed here; refreshCurrentConf updates it.
            if (m_currentConf.status == Conf.Status.Started)
            {
                BVSDKAdapter.ManagedLayer_ConfStop(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id));
            }else if (m_currentConf.status == Conf.Status.Stopped)
            {
                BVSDKAdapter.ManagedLayer_ConfStart(m_globalParam.garnemexSdkHandle,
                    m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id));
            }
        }

        /// <summary>
        /// 删除用户
        /// </summary>
        private void toolStripMenuItemDelUser_Click(object sender, EventArgs e)
        {
            // m_currentUser comes from the last mouse-up on the list. A click that selects no row
            // nulls it, and then this handler does nothing.
            if (null == m_currentUser || null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }

            GARNEMEX_Conf_Participator_Info conf_participator_info = new GARNEMEX_Conf_Participator_Info();
            conf_participator_info.szID = m_currentUser.id;
            conf_participator_info.iPID = m_currentUser.PID;
            // A PU participant is identified by id and PID alone. A client also needs its user
            // name, address and applier id.
            if (m_currentUser.type == User.Type.Client)
            {
                conf_participator_info.szUserName = m_currentUser.cuUserName;
                conf_participator_info.szAddr = m_currentUser.cuIp;
                conf_participator_info.iApplierID = m_currentUser.applyID;
            }

            IntPtr bv_conf_participator_info = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Info)));
            Marshal.StructureToPtr(conf_participator_info, bv_conf_participator_info, false);

            // Removal is requested for this one participant of m_currentConf. This handler leaves
            // the list as it is, since rows are removed in onDeleteUser. The buffer is freed here
            // only if the call fails.
            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfDelParticipator(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session,
                                                 Encoding.UTF8.GetBytes(m_currentConf.id), bv_conf_participator_info, 1)))
            {
                Marshal.FreeHGlobal(bv_conf_participator_info);
            }
        }

        public void onDeleteUser(string confId, GARNEMEX_Conf_Participator_Info info)
        {
            // Deletions in any conference other than the current one, or with no session, are
            // ignored.
            if(m_currentConf == null || !confId.Equals(m_currentConf.id, StringComparison.CurrentCultureIgnoreCase) || null == m_globalParam.garnemexSession.DefaultSession )
            {
                return;
            }

            // The row is looked up by id, user name and PID, the same key used when rows are
            // built.
            ListViewItem item = findItem(info.szID, info.szUserName, info.iPID);
            if (item != null)
            {
                listViewConfUser.Items.Remove(item);
            }
            //删除掉自己
            if(info.szID.Equals(m_globalParam.garnemexSession.DefaultSession.cuId, StringComparison.CurrentCultureIgnoreCase))
            {
                // If the removed participant is this client's own login (same cu id, the user name
                // equal to the login id in a case-sensitive comparison, and the PID equal to the
                // conference's PID), the whole view is reset.
                if(info.szUserName.Equals(m_globalParam.currentUser.id) && info.iPID == m_currentConf.PID)
                {
                    onConfDeleted(m_currentConf);
                }
            }
        }

        /// <summary>
        /// Returns the first row whose Name equals id ignoring case and that also passes one of the
        /// checks below, or null if none does. It reads SubItems[3].Tag as a boxed int PID, which
        /// both refreshCurrentConf and onUserJoint store.
        /// </summary>
        public ListViewItem findItem(string id, string usrName, int Pid)
        {
            foreach (ListViewItem item in listViewConfUser.Items)
            {
                if (item.Name.Equals(id, StringComparison.CurrentCultureIgnoreCase))
                {
                    //是PU而且是点击在线用户
                    if (item.Name.StartsWith("PU_"))
                    {
                        // Rows whose Name starts with PU_ match on the id alone; user name and PID
                        // are not compared for them.
                        return item;
                    }
                    //判断是不是当前用户
                    if (item.SubItems[3].Text.Equals("当前用户") && null != m_globalParam.currentUser)
                    {
                        if (usrName.Equals(m_globalParam.currentUser.id, StringComparison.CurrentCultureIgnoreCase) && (int)item.SubItems[3].Tag == Pid)
                        {
                            return item;
                        }
                    }
                    // Other client rows recover the user name from the displayed text through
                    // User.GetCuUsrNameFromText and compare it along with the PID. A row whose id
                    // matches but whose name or PID does not is skipped, and the search continues.
                    if (User.GetCuUsrNameFromText(item.SubItems[3].Text).Equals(usrName, StringComparison.CurrentCultureIgnoreCase) && (int)item.SubItems[3].Tag == Pid)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        private void listviewConfUser_MouseUp(object sender, MouseEventArgs e)
        {
            ListViewItem item = null;
            // Every mouse-up clears m_currentUser first, so the menu handlers act only on a row
            // resolved by this latest click.
            m_currentUser = null;
            if (0 == listViewConfUser.SelectedItems.Count)
            {
                return;
            }
            // MultiSelect is false in the designer, so the first selected item is the only one.
            item = listViewConfUser.SelectedItems[0];

            // The row is mapped back to a User of the current conference. The id must match.
            // Clients must also match the user name and PID, taken either from the self label or
            // from the row text.
            if (null != item && null != m_currentConf)
            {
                //对PU 存储多个PID用户的情况，目前m_currentUser list只存储PU有一个用户
                foreach (User user in m_currentConf.userList)
                {
                    //是在线Pu列表，需要用id匹配user
                    if (user.id.Equals(item.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        //如果是客户端，还要针对到具体用户
                        if (user.type == User.Type.Client)
                        {
                            //如果点击的是当前用户
                            if (item.SubItems[3].Text.Equals("当前用户"))
                            {
                                //判断是不是当前用户
                                if (user.cuUserName.Equals(m_globalParam.currentUser.id, StringComparison.CurrentCultureIgnoreCase)
                                    && user.PID == (int)item.SubItems[3].Tag)
                                {
                                    m_currentUser = user;
                                }
                            }
                            else if(User.GetCuUsrNameFromText(item.SubItems[3].Text).Equals(user.cuUserName, StringComparison.CurrentCultureIgnoreCase)
                                    && user.PID == (int)item.SubItems[3].Tag)
                            {
                                m_currentUser = user;
                            }
                        }
                        else if (user.type == User.Type.Pu)
                        {
                            m_currentUser = user;
                        }


                        // The local client's own record in this conference, found by session cu
                        // id, login id and apply id, decides which menu items are enabled.
                        User currentClientUser = m_globalParam.conference.getUser(m_currentConf, m_globalParam.garnemexSession.DefaultSession.cuId, m_globalParam.currentUser.id, m_globalParam.garnemexSession.DefaultSession.applyId);

                        // Nothing more happens unless both the clicked user and the local record
                        // are found. In that case the return below ends the loop for either mouse
                        // button, and only the right button opens a menu.
                        if (null != m_currentUser && null != currentClientUser)
                        {
                            if (MouseButtons.Right == e.Button)
                            {
                                // The check marks mirror the clicked user's current listen and
                                // speak permissions.
                                toolStripMenuItemAllowListen.Checked = user.AllowListen;
                                toolStripMenuItemAllowSpeak.Checked = user.AllowSpeak;

                                //管理员才能修改用户
                                if (currentClientUser.IsAdmin)
                                {
                                    toolStripMenuItemModUsrPower.Enabled = true;
                                    toolStripMenuItemDelUser.Enabled = true;
                                }
                                else
                                {
                                    toolStripMenuItemModUsrPower.Enabled = false;
                                    toolStripMenuItemDelUser.Enabled = false;
                                }
                                
                                //在线才能发言和听讲，离线全部不能设置
                                if ((currentClientUser.UserStatus != User.Status.OFFLINE) &&
                                    (currentClientUser.IsAdmin || currentClientUser.IsModetator))
                                {
                                    toolStripMenuItemAllowSpeak.Enabled = true;
                                    toolStripMenuItemAllowListen.Enabled = true;
                                }
                                else
                                {
                                    toolStripMenuItemAllowSpeak.Enabled = false;
                                    toolStripMenuItemAllowListen.Enabled = false;
                                }

                                //讨论模式菜单项的文本不同
                                if (m_currentConf.mode == Conf.Mode.DiscussionGroup)
                                {
                                    // Only the label differs by mode. The click handler tests the
                                    // mode again to choose between a media direction change and a
                                    // speak invitation.
                                    toolStripMenuItemAllowSpeak.Text = "允许发言";
                                }
                                else if (m_currentConf.mode == Conf.Mode.Chairman)
                                {
                                    toolStripMenuItemAllowSpeak.Text = "点名发言";
                                }
                                // Rows of other participants get the management menu. The self row
                                // gets the smaller menu with the apply-speak and alias items.
                                if (!item.SubItems[3].Text.Equals("当前用户"))
                                {
                                    contextMenuStrip.Show(listViewConfUser.PointToScreen(e.Location));
                                }
                                else
                                {
                                    // On the self row, only chairman and discussion modes open a
                                    // menu; any other mode returns without one.
                                    if (m_currentConf.mode == Conf.Mode.Chairman)
                                    {
                                        toolStripMenuItemApplySpeak.Enabled = true;
                                        if (m_currentConf.status == Conf.Status.Started)
                                        {
                                            //主席和主持人默认是发言状态(主席是申请不了的)
                                            if (!currentClientUser.IsAdmin && !currentClientUser.IsModetator)
                                            {
                                                // The apply-speak label is switched only for a plain
                                                // participant in a started chairman conference. For
                                                // an admin or a moderator the item keeps the label
                                                // it last had.
                                                if (currentClientUser.UserStatus == User.Status.SPEAKING)
                                                {
                                                    toolStripMenuItemApplySpeak.Text = "结束发言";
                                                }
                                                else
                                                {
                                                    toolStripMenuItemApplySpeak.Text = "申请发言";
                                                }
                                            }
                                        }
                                    }
                                    else if (m_currentConf.mode == Conf.Mode.DiscussionGroup)
                                    {
                                        // In discussion mode apply-speak is disabled, but the
                                        // alias item in the same menu can still be used.
                                        toolStripMenuItemApplySpeak.Enabled = false;
                                    }
                                    else
                                        return;
                                    contextMenuStripAttendChairConf.Show(listViewConfUser.PointToScreen(e.Location));
                                }
                            }
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 修改用户信息
        /// </summary>
        private void modifyUserInfo(int mediaDir, string aliasName, int power)
        {
            // Builds the full participant record from m_currentUser plus the new media direction,
            // alias and power. Callers change one field by passing the others through unchanged.
            // Callers check the session and m_currentUser; m_currentConf is used as it is.
            GARNEMEX_Conf_Participator_Info confParInfo = new GARNEMEX_Conf_Participator_Info();
            confParInfo.szID = m_currentUser.id;
            confParInfo.iAllowedMediaDir = mediaDir;
            confParInfo.szUserName = m_currentUser.cuUserName;
            confParInfo.iPID = m_currentUser.PID;
            confParInfo.iApplierID = m_currentUser.applyID;
            confParInfo.iPower = power;
            confParInfo.szAliasName = aliasName;

            IntPtr bv_conf_participator_info = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Info)));
            Marshal.StructureToPtr(confParInfo, bv_conf_participator_info, false);

            // The request targets m_currentConf by id. The list changes only when onModUser is
            // called later. The buffer is freed here only when the call fails.
            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfModParticipator(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session,
                                                  Encoding.UTF8.GetBytes(m_currentConf.id), bv_conf_participator_info, 1)))
            {
                Marshal.FreeHGlobal(bv_conf_participator_info);
            }
        }
	  /// <summary>
	  /// 设置发言
	  /// </summary>
        private void toolStripMenuItemAllowSpeak_Click(object sender, EventArgs e)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession || null == m_currentUser)
            {
                return;
            }
            // The check mark is flipped before the request, so the value sent is the new state the
            // user chose.
            toolStripMenuItemAllowSpeak.Checked = !toolStripMenuItemAllowSpeak.Checked;

            if (m_currentConf.mode == Conf.Mode.DiscussionGroup)
            {
                // Discussion mode changes bit 4 of the cached media direction. For example, 8 with
                // the item now checked gives 8 | 4 = 12, and 12 with it unchecked gives 12 ^ 4 =
                // 8.
                int mediaDir = m_currentUser.mediaDir;
                if (toolStripMenuItemAllowSpeak.Checked)
                {
                    mediaDir |= 4;
                }
                else
                {
                    mediaDir ^= 4;
                }
                // Alias and power are passed back unchanged, so only the media direction differs.
                modifyUserInfo(mediaDir, m_currentUser.aliasName, m_currentUser.iPower);
            }
            else if (m_currentConf.mode == Conf.Mode.Chairman)
            {
                // Chairman mode sends a speak invitation instead. It carries the user's current
                // media direction and status code, with iReply 1 when the item is now checked and
                // 0 when it is not.
                IntPtr bv_conf_participator_info = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Info)));
                GARNEMEX_Conf_Participator_Info confParInfo = new GARNEMEX_Conf_Participator_Info();
                confParInfo.szID = m_currentUser.id;
                confParInfo.iAllowedMediaDir = m_currentUser.mediaDir;
                confParInfo.iStatus = m_currentUser.StatusCode;
                confParInfo.szUserName = m_currentUser.cuUserName;
                confParInfo.szAddr = m_currentUser.cuIp;
                confParInfo.iPID = m_currentUser.PID;
                confParInfo.iApplierID = m_currentUser.applyID;
                int iReply = 1;
                if (!toolStripMenuItemAllowSpeak.Checked)
                {
                    iReply = 0;
                }

                Marshal.StructureToPtr(confParInfo, bv_conf_participator_info, false);

                if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfParticipatorInviteSpeak(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session,
                                                              Encoding.UTF8.GetBytes(m_currentConf.id), bv_conf_participator_info, iReply)))
                {
                    Marshal.FreeHGlobal(bv_conf_participator_info);
                }
            }
        }

        /// <summary>
        /// 设置听讲
        /// </summary>
        private void toolStripMenuItemAllowListen_Click(object sender, EventArgs e)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession || null == m_currentUser)
            {
                return;
            }
            // Listen goes through modifyUserInfo in every mode and works on bit 8. For example, 4
            // checked gives 4 | 8 = 12, and 12 unchecked gives 12 ^ 8 = 4.
            toolStripMenuItemAllowListen.Checked = !toolStripMenuItemAllowListen.Checked;
            int mediaDir = m_currentUser.mediaDir;
            if (toolStripMenuItemAllowListen.Checked)
            {
                mediaDir |= 8;
            }
            else
            {
                mediaDir ^= 8;
            }
            modifyUserInfo(mediaDir, m_currentUser.aliasName, m_currentUser.iPower);

        }

        /// <summary>
        /// 用户修改
        /// </summary>
        /// <param name="user"></param>
        public void onModUser(User user)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession || null == m_currentConf || null == user)
            {
                return;
            }
            //用户改变的会议不是当前会议
            if (!m_currentConf.id.Equals(user.parent.id, StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }

            // A user without a row is not added here; rows are created by onUserJoint and
            // refreshCurrentConf.
            ListViewItem item = findItem(user.id, user.cuUserName, user.PID);
            if (null == item)
            {
                return;
            }
          
            // These bool Tags drive the owner-drawn icons. An offline user shows all three as off
            // whatever its permissions are. The name column text is left as it was.
            item.SubItems[0].Tag = user.UserStatus != User.Status.OFFLINE;
            item.SubItems[1].Tag = user.UserStatus != User.Status.OFFLINE && user.AllowListen;
            item.SubItems[2].Tag = user.UserStatus != User.Status.OFFLINE && user.AllowSpeak;
            item.SubItems[4].Text = user.aliasName;
            // Changing a Tag does not repaint the row, so the list is invalidated to redraw the
            // icons.
            listViewConfUser.Invalidate();
            
        }



        /// <summary>
        /// Builds one row for a joined user, with the same five-column layout refreshCurrentConf
        /// uses. Any older row for the same participant is removed, and the new row is appended.
        /// </summary>
        public void onUserJoint(User user)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession || null == m_currentConf || null == user)
            {
                return;
            }

            if (!m_currentConf.id.Equals(user.parent.id, StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }
            ListViewItem item = new ListViewItem();
            // findItem and the duplicate checks match rows by user id through item.Name (on .NET the
            // same as SubItems[0].Name; not so under Mono, so it is set as item.Name).
            item.Name = user.id;
            // Column 0 is the row's own first sub-item. The others are created below and added in
            // order, so the name ends at index 3 and the alias at index 4.
            item.SubItems[0].Tag = user.UserStatus != User.Status.OFFLINE;
            ListViewItem.ListViewSubItem Listen = new ListViewItem.ListViewSubItem();
            Listen.Tag = user.UserStatus != User.Status.OFFLINE && user.AllowListen;

            ListViewItem.ListViewSubItem Speak = new ListViewItem.ListViewSubItem();
            Speak.Tag = (user.UserStatus != User.Status.OFFLINE && user.AllowSpeak);
            ListViewItem.ListViewSubItem Name = new ListViewItem.ListViewSubItem();
            if (user.type == User.Type.Pu)
            {
                // A PU row shows the device name from the session's PU list. If the PU is not
                // known yet, the id is shown and a PU list request is sent.
                Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, user.id);
                if (null != pu)
                {
                    Name.Text = pu.Name;
                }
                else
                {
                    Name.Text = user.id;
                    m_globalParam.IfAdapter.getPuListCmd(m_globalParam.garnemexSession.DefaultSession);
                }
            }
            else if (user.type == User.Type.Client)
            {
                Name.Text = user.CuItemText;
                // The self row is recognised by session cu id, login id and conference PID
                // together. It shows the fixed label that findItem and the mouse handler test for.
                if (user.id.Equals(m_globalParam.garnemexSession.DefaultSession.cuId, StringComparison.CurrentCultureIgnoreCase) &&
                    user.cuUserName.Equals(m_globalParam.currentUser.id, StringComparison.CurrentCultureIgnoreCase) &&
                    user.PID == m_currentConf.PID)
                {
                    Name.Text = "当前用户";
                }
            }
            // The PID stored in the name column's Tag is what findItem and the drawing code
            // compare, so it has to stay an int.
            Name.Tag = user.PID;
            ListViewItem.ListViewSubItem alias = new ListViewItem.ListViewSubItem();
            alias.Text = user.aliasName;
            item.SubItems.AddRange(new ListViewItem.ListViewSubItem[] { Listen, Speak, Name, alias });
            //去重
            if (user.type == User.Type.Pu)
            {
                // For a PU, only the first row with the same id is removed, and the loop stops
                // after that removal.
                foreach (ListViewItem i in listViewConfUser.Items)
                {
                    if (i.Name.Equals(user.id, StringComparison.CurrentCultureIgnoreCase))
                    {
                        listViewConfUser.Items.Remove(i);
                        break;
                    }
                }
            }
            else if (user.type == User.Type.Client)
            {
                // For a client, a row counts as the same only if id, PID and displayed name all
                // match. Two logins that share one client id therefore keep separate rows.
                foreach (ListViewItem i in listViewConfUser.Items)
                {

                    if (i.Name.Equals(user.id, StringComparison.CurrentCultureIgnoreCase) &&
                        (int)i.SubItems[3].Tag == user.PID && i.SubItems[3].Text.Equals(Name.Text, StringComparison.CurrentCultureIgnoreCase))
                    {
                        listViewConfUser.Items.Remove(i);
                    }
                }
            }
            // The new row always goes to the end, even the self row, which refreshCurrentConf puts
            // first instead.
            listViewConfUser.Items.Add(item);
        }

        private void listViewConfUser_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            // Headers keep the system look; only the cells are owner-drawn.
            e.DrawDefault = true;
        }

        private void listViewConfUser_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            Image image = null;
            Rectangle rect = new Rectangle();

            // Columns 0 to 2 are painted as icons chosen from the sub-item's bool Tag. Every other
            // column falls back to default drawing.
            switch (e.ColumnIndex)
            {
                case 0:     //状态
                    {
                        // This cast needs a bool Tag, so every row must be built with bool Tags in
                        // columns 0 to 2.
                        bool online = (bool)e.SubItem.Tag;
                        //终端
                        if (e.Item.Name.StartsWith("PU_"))
                        {
                            if (online)
                            {
                                image = imageList.Images[0];
                            }
                            else
                            {
                                image = imageList.Images[1];
                            }
                        }
                        else
                        {
                            //客户端在线
                            if(online)
                            {
                                //讨论组模式下，默认在线就显示大蝎子
                                if (m_currentConf.mode == Conf.Mode.DiscussionGroup)
                                {
                                    image = imageList.Images[8];
                                }
                                else if (m_currentConf.mode == Conf.Mode.Chairman)
                                {
                                    // In chairman mode the row is matched to its User by id, name
                                    // and PID. The match picks the admin image (ConfAdmin, 6), the
                                    // moderator image (ConfSpeaker, 9) or the plain image
                                    // (ConfListener, 8).
                                    User user = null;
                                    string cuName = "";
                                    if (e.Item.SubItems[3].Text.Equals("当前用户"))
                                    {
                                        cuName = m_globalParam.currentUser.id;
                                    }
                                    else
                                    {
                                        cuName = User.GetCuUsrNameFromText(e.Item.SubItems[3].Text);
                                    }

                                    foreach (User item in m_currentConf.userList)
                                    {
                                        if (item.id.Equals(e.Item.Name, StringComparison.CurrentCultureIgnoreCase) &&
                                            cuName.Equals(item.cuUserName, StringComparison.CurrentCultureIgnoreCase) &&
                                            (int)e.Item.SubItems[3].Tag == item.PID)
                                        {
                                            user = item;
                                            break;
                                        }
                                    }

                                    // If no user matches, or an online client is in any other
                                    // mode, the method returns before drawing and that cell stays
                                    // blank.
                                    if (null == user)
                                    {
                                        return;
                                    }
                                    if (user.IsAdmin)
                                    {
                                        image = imageList.Images[6];
                                    }
                                    else if (user.IsModetator)
                                    {
                                        //主持人在线显示发言大蝎子
                                        image = imageList.Images[9];
                                    }
                                    else
                                    {
                                        image = imageList.Images[8];
                                    }
                                }
                                else
                                {
                                    return;
                                }
                            }//客户端
                            else
                            {
                                // Offline clients show the ConfStop image, index 10, in every
                                // mode.
                                image = imageList.Images[10];
                            }
                        }
                    }
                    break;
                case 1:     //听讲
                {
                    // Listen column: AudioOutOnline (5) when listening is allowed, otherwise
                    // AudioOutOffline (4).
                    bool allowListen = (bool)e.SubItem.Tag;
                        if(allowListen)
                        {
                            image = imageList.Images[5];
                        }
                        else
                        {
                            image = imageList.Images[4];
                        }

                }
                    break;
                case 2:     //发言
                    {
                        // Speak column: AudioInOnline (3) when speaking is allowed, otherwise
                        // AudioInOffline (2).
                        bool allowSpeak = (bool)e.SubItem.Tag;
                        if(allowSpeak)
                        {
                            image = imageList.Images[3];
                        }
                        else
                        {
                            image = imageList.Images[2];
                        }

                    }
                    break;
                default:
                    e.DrawDefault = true;
                    return;
            }
            // The image is drawn at its own width from the cell's left edge and stretched to the
            // cell's height; the rest of the cell is not painted.
            rect.X = e.Bounds.X;
            rect.Y = e.Bounds.Y ;
            rect.Width = image.Width;
            rect.Height = e.Bounds.Height;
            e.Graphics.DrawImage(image, rect);
        }

        public void refreshCurrentConf(Conf conf)
        {
            // Rebuilds the status bar and the whole list, but only when conf has the current
            // conference's id; any other conference is ignored.
            if (null == m_globalParam.garnemexSession.DefaultSession || null == m_currentConf || null == conf || !conf.id.Equals(m_currentConf.id, StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }
            // The button label follows m_currentConf's status, which after the id check is the
            // same conference as conf.
            if (m_currentConf.status == Conf.Status.Started)
            {
                buttonConfBeginStop.Text = "结束会议";
            }
            else
            {
                buttonConfBeginStop.Text = "开始会议";
            }
            toolStripStatusLabelCurrentConfName.Text = "当前会议:" + conf.name;
            if (conf.mode == Conf.Mode.Chairman)
            {
                toolStripStatusLabelConfType.Text = "会议类型: 主持人";
            }
            else if (conf.mode == Conf.Mode.DiscussionGroup)
            {
                toolStripStatusLabelConfType.Text = "会议类型: 讨论组";
            }
            else
            {
                toolStripStatusLabelConfType.Text = "";
            }
            // The list is cleared and recreated from the Conf's user list, which replaces the
            // selection and any rows onUserJoint added.
            listViewConfUser.Items.Clear();
            foreach (User user in m_currentConf.userList)
            {
                ListViewItem item = new ListViewItem();
                //用户名
                item.Name = user.id;
                item.SubItems[0].Tag = user.UserStatus != User.Status.OFFLINE;
                item.SubItems.Add(new ListViewItem.ListViewSubItem());
                item.SubItems[1].Tag = user.UserStatus != User.Status.OFFLINE && user.AllowListen;
                item.SubItems.Add(new ListViewItem.ListViewSubItem());
                //发言
                item.SubItems[2].Tag = user.UserStatus != User.Status.OFFLINE && user.AllowSpeak;
                // A name found in the session's PU list is used before the user type is even
                // checked.
                Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, user.id);
                item.SubItems.Add(new ListViewItem.ListViewSubItem());
                item.SubItems[3].Tag = user.PID;

                if (null != pu)
                {
                    item.SubItems[3].Text = pu.Name;
                }
                else if (user.type == User.Type.Pu)
                {
                    item.SubItems[3].Text = user.id;
                }
                else if (user.type == User.Type.Client)
                {
                    //是当前用户
                    if (user.id.Equals(m_globalParam.garnemexSession.DefaultSession.cuId, StringComparison.CurrentCultureIgnoreCase) &&
                        user.cuUserName.Equals(m_globalParam.currentUser.id, StringComparison.CurrentCultureIgnoreCase) && 
                        user.PID == m_currentConf.PID)
                    {
                        item.SubItems[3].Text = "当前用户";
                        //插入到第一行
                        listViewConfUser.Items.Insert(0, item);
                        item.SubItems.Add(new ListViewItem.ListViewSubItem());
                        item.SubItems[4].Text = user.aliasName;
                        continue;
                    }
                    item.SubItems[3].Text = user.CuItemText;
                }

                item.SubItems.Add(new ListViewItem.ListViewSubItem());
                item.SubItems[4].Text = user.aliasName;

                listViewConfUser.Items.Add(item);
            }
        }

        /// <summary>
        /// 刷新会议信息
        /// </summary>
        private void buttonRefreshConfInfo_Click(object sender, EventArgs e)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession || null == m_currentConf)
            {
                return;
            }
            // Only sends the info request with flag 1; nothing on screen changes in this handler.
            BVSDKAdapter.ManagedLayer_CuGetConfInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id), 1);
        }

        /// <summary>
        /// 更改会议类型
        /// </summary>
        private void toolStripMenuItemConfModeSwitch_Click(object sender, EventArgs e)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession || null == m_currentConf || null == m_globalParam.currentUser)
            {
                return;
            }
            // Admin rights are read from the local client's record in the current conference.
            // Without that record the handler returns silently.
            User currentUser = m_globalParam.conference.getUser(m_currentConf, m_globalParam.garnemexSession.DefaultSession.cuId, m_globalParam.currentUser.id, m_globalParam.garnemexSession.DefaultSession.applyId);
            if (null == currentUser)
            {
                return;
            }
            //检测当前用户是否拥有管理员权限
            if (!currentUser.IsAdmin)
            {
                // A non-admin gets a message box and no dialog.
                string message = MultiLanguage.ConvertString("SHOW_BOX_MSG", "ONLY_ADMIN_UPDATE_MEETING_TYPE", "仅管理员有权限修改会议类型");
                CuToInterface.showWinMsgBox(message, MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                return;
            }

            // The dialog starts from the current conference's values. The request carries the
            // current id plus the edited name, mode and password.
            FormCreateConference formCreateConference = new FormCreateConference(m_currentConf);
            if (DialogResult.OK == formCreateConference.ShowDialog())
            {
                IntPtr bv_conf_baseinfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_BaseInfo)));
                GARNEMEX_Conf_BaseInfo baseInfo = new GARNEMEX_Conf_BaseInfo();
                baseInfo.szID = m_currentConf.id;
                baseInfo.szName = formCreateConference.ConferenceName;
                baseInfo.iMode = formCreateConference.BVSDKConferenceMode;
                baseInfo.szPassword = formCreateConference.Password;
                
                Marshal.StructureToPtr(baseInfo, bv_conf_baseinfo, false);

                if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfMod(m_globalParam.garnemexSdkHandle,
                                     m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id), bv_conf_baseinfo)))
                {
                    Marshal.FreeHGlobal(bv_conf_baseinfo);
                }
            }
            // Info is requested again even when the dialog was cancelled.
            BVSDKAdapter.ManagedLayer_CuGetConfInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id), 1);
        }
        private void toolStripMenuItemVolumeChange_Click(object sender, EventArgs e)
        {
            if (null == m_currentConf || null == m_globalParam.garnemexSession.DefaultSession || null == m_currentUser)
            {
                return;
            }
            // The volume dialog starts from the selected user's cached volume. Only the
            // identifying fields and the new volume are sent.
            FormConfVolumeChange formConfVolumeChange = new FormConfVolumeChange(m_currentUser.volume);
            if (DialogResult.OK == formConfVolumeChange.ShowDialog())
            {
                GARNEMEX_Conf_Participator_Info confParInfo = new GARNEMEX_Conf_Participator_Info();
                confParInfo.szID = m_currentUser.id;
                confParInfo.szUserName = m_currentUser.cuUserName;
                confParInfo.iPID = m_currentUser.PID;
                confParInfo.iApplierID = m_currentUser.applyID;
                confParInfo.iVolume = formConfVolumeChange.Volume;

                IntPtr bv_conf_participator_info = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Info)));
                Marshal.StructureToPtr(confParInfo, bv_conf_participator_info, false);
                if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfParticipatorVolumeChange(m_globalParam.garnemexSdkHandle,
                                                               m_globalParam.garnemexSession.DefaultSession.session,
                                                               Encoding.UTF8.GetBytes(m_currentConf.id),
                                                               bv_conf_participator_info)))
                {
                    Marshal.FreeHGlobal(bv_conf_participator_info);
                }
            }
        }

        /// <summary>
        /// Saves the shown conference in m_conf2Restore and shows conf in a cleared view with the
        /// three buttons enabled; restoreWatchConf switches back. The list stays empty until
        /// refreshCurrentConf is called for conf.
        /// </summary>
        public void watchConfStatusWithoutReturn(Conf conf)
        {
            // Calling this twice in a row puts the first watched conference into m_conf2Restore,
            // and the conference shown before it is no longer kept.
            m_conf2Restore = m_currentConf;
            m_currentConf = conf;
            restoreInterface();
            buttonConfBeginStop.Enabled = true;
            buttonRefreshConfInfo.Enabled = true;
            buttonAddUser.Enabled = true;
        }

        public void restoreWatchConf()
        {
            // Nothing happens unless a watch is active, meaning both a shown conference and a
            // saved conference exist.
            if (null == m_currentConf || null == m_conf2Restore)
            {
                return;
            }

            m_currentConf = m_conf2Restore;
            m_conf2Restore = null;

            // onReturnConf rebuilds the view from the saved conference's cached user list before
            // fresh info is requested below.
            onReturnConf(m_currentConf);

            BVSDKAdapter.ManagedLayer_CuGetConfInfo(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session,Encoding.UTF8.GetBytes(m_currentConf.id), 1);
        }

        /// <summary>
        /// 设置当前会议
        /// </summary>
        /// <param name="conf"></param>
        public void restoreConf(Conf conf)
        {
            // Sets the current conference without touching the interface, and drops any saved
            // watch target.
            m_currentConf = conf;
            m_conf2Restore = null;
        }
        private void toolStripMenuItemApplySpeak_Click(object sender, EventArgs e)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession || null == m_currentConf || null == m_currentUser)
            {
                return;
            }

            // iReply is 1 to apply for speaking and 0 when the user may already speak, so one menu
            // item both applies and ends.
            int iReply = 1;
            if (m_currentUser.AllowSpeak)
            {
                iReply = 0;
            }
            GARNEMEX_Conf_Participator_Info conf_participator = new GARNEMEX_Conf_Participator_Info();
            conf_participator.iApplierID = m_currentUser.applyID;
            conf_participator.iPID = m_currentUser.PID;
            conf_participator.szID = m_currentUser.id;
            conf_participator.szUserName = m_currentUser.cuUserName;
            
            IntPtr bv_conf_participator_info = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Info)));
            Marshal.StructureToPtr(conf_participator, bv_conf_participator_info, false);

            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfParticipatorApplySpeak(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session,
                                                         Encoding.UTF8.GetBytes(m_currentConf.id), bv_conf_participator_info, iReply)))
            {
                Marshal.FreeHGlobal(bv_conf_participator_info);
            }
        }

        private void toolStripMenuItemModUsrPower_Click(object sender, EventArgs e)
        {
            if(null == m_currentUser)
            {
                return;
            }
            // The second constructor argument is false here and true in the alias handler. The
            // media direction is kept, and the dialog's alias and power code are sent through
            // modifyUserInfo.
            FormConfUserMod formConfUserMod = new FormConfUserMod (m_currentUser, false);
            if(DialogResult.OK == formConfUserMod.ShowDialog())
            {
                modifyUserInfo(m_currentUser.mediaDir, formConfUserMod.AliasName, formConfUserMod.PowerCode);
            }
        }

        private void toolStripMenuItemModAlias_Click(object sender, EventArgs e)
        {
            // Only the alias changes. It goes through ConfParticipatorModify with the identifying
            // fields, not through modifyUserInfo, and the buffer is freed here only on failure.
            FormConfUserMod formConfUserMod = new FormConfUserMod(m_currentUser, true);
            if (DialogResult.OK != formConfUserMod.ShowDialog())
            {
                return;
            }

            GARNEMEX_Conf_Participator_Info conf_participator = new GARNEMEX_Conf_Participator_Info();
            conf_participator.iApplierID = m_currentUser.applyID;
            conf_participator.iPID = m_currentUser.PID;
            conf_participator.szID = m_currentUser.id;
            conf_participator.szUserName = m_currentUser.cuUserName;
            conf_participator.szAliasName = formConfUserMod.AliasName;

            IntPtr bv_conf_participator_info = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Conf_Participator_Info)));
            Marshal.StructureToPtr(conf_participator, bv_conf_participator_info, false);

            if (!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_ConfParticipatorModify(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session,
                                                     Encoding.UTF8.GetBytes(m_currentConf.id), bv_conf_participator_info)))
            {
                Marshal.FreeHGlobal(bv_conf_participator_info);
            }
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonAddUser;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelConfType;
        /// <summary>
        /// The order of SetKeyName calls in InitializeComponent fixes the indexes
        /// listViewConfUser_DrawSubItem uses.
        /// </summary>
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelCurrentConfName;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAttendConf;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCreateNewConf;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemManageConf;
        private System.Windows.Forms.Button buttonConfBeginStop;
        /// <summary>
        /// Menu opened on rows of other participants.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDelUser;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAllowSpeak;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAllowListen;
        /// <summary>
        /// OwnerDraw is set, so cells are painted by listViewConfUser_DrawSubItem and headers by
        /// listViewConfUser_DrawColumnHeader.
        /// </summary>
        private System.Windows.Forms.ListView listViewConfUser;
        private System.Windows.Forms.ColumnHeader columnListen;
        private System.Windows.Forms.ColumnHeader columnSpeak;
        private System.Windows.Forms.ColumnHeader columnOnline;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.Button buttonRefreshConfInfo;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemConfModeSwitch;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemVolumeChange;
        /// <summary>
        /// Menu opened on the local client's own row.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStripAttendChairConf;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemApplySpeak;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemModUsrPower;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemModAlias;
        private System.Windows.Forms.ColumnHeader columnAlias;
        private void FormConference_Load(object sender, EventArgs e)
        {
            // Texts and fonts are switched through MultiLanguage on first load.
            ChangeLanguage();
        }

        public virtual void ChangeLanguage()
        {
            // MultiLanguage reads the translated strings for this form, then the font is changed.
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
        }
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Components created in this container, such as imageList and both context menus, are
            // disposed together with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConference));
            this.buttonAddUser = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelConfType = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelCurrentConfName = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItemAttendConf = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCreateNewConf = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemManageConf = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemConfModeSwitch = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonConfBeginStop = new System.Windows.Forms.Button();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemDelUser = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemModUsrPower = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAllowListen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAllowSpeak = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemVolumeChange = new System.Windows.Forms.ToolStripMenuItem();
            this.listViewConfUser = new System.Windows.Forms.ListView();
            this.columnListen = new System.Windows.Forms.ColumnHeader();
            this.columnSpeak = new System.Windows.Forms.ColumnHeader();
            this.columnOnline = new System.Windows.Forms.ColumnHeader();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnAlias = new System.Windows.Forms.ColumnHeader();
            this.buttonRefreshConfInfo = new System.Windows.Forms.Button();
            this.contextMenuStripAttendChairConf = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemApplySpeak = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemModAlias = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.contextMenuStripAttendChairConf.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonAddUser
            // 
            this.buttonAddUser.Enabled = false;
            this.buttonAddUser.Location = new System.Drawing.Point(12, 12);
            this.buttonAddUser.Name = "buttonAddUser";
            this.buttonAddUser.Size = new System.Drawing.Size(82, 23);
            this.buttonAddUser.TabIndex = 0;
            this.buttonAddUser.Text = "添加用户...";
            this.buttonAddUser.UseVisualStyleBackColor = true;
            this.buttonAddUser.Click += new System.EventHandler(this.buttonAddUser_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "用户列表：";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "DeviceOnline.png");
            this.imageList.Images.SetKeyName(1, "DeviceOffline.png");
            this.imageList.Images.SetKeyName(2, "AudioInOffline.png");
            this.imageList.Images.SetKeyName(3, "AudioInOnline.png");
            this.imageList.Images.SetKeyName(4, "AudioOutOffline.png");
            this.imageList.Images.SetKeyName(5, "AudioOutOnline.png");
            this.imageList.Images.SetKeyName(6, "ConfAdmin.png");
            this.imageList.Images.SetKeyName(7, "ConfCreater.png");
            this.imageList.Images.SetKeyName(8, "ConfListener.png");
            this.imageList.Images.SetKeyName(9, "ConfSpeaker.png");
            this.imageList.Images.SetKeyName(10, "ConfStop.png");
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelConfType,
            this.toolStripStatusLabelCurrentConfName,
            this.toolStripDropDownButton1});
            this.statusStrip.Location = new System.Drawing.Point(0, 439);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(316, 23);
            this.statusStrip.TabIndex = 3;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabelConfType
            // 
            this.toolStripStatusLabelConfType.Name = "toolStripStatusLabelConfType";
            this.toolStripStatusLabelConfType.Size = new System.Drawing.Size(0, 18);
            // 
            // toolStripStatusLabelCurrentConfName
            // 
            this.toolStripStatusLabelCurrentConfName.Name = "toolStripStatusLabelCurrentConfName";
            this.toolStripStatusLabelCurrentConfName.Size = new System.Drawing.Size(232, 18);
            this.toolStripStatusLabelCurrentConfName.Spring = true;
            this.toolStripStatusLabelCurrentConfName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAttendConf,
            this.toolStripMenuItemCreateNewConf,
            this.toolStripMenuItemManageConf,
            this.toolStripMenuItemConfModeSwitch});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(69, 21);
            this.toolStripDropDownButton1.Text = "会议管理";
            // 
            // toolStripMenuItemAttendConf
            // 
            this.toolStripMenuItemAttendConf.Name = "toolStripMenuItemAttendConf";
            this.toolStripMenuItemAttendConf.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItemAttendConf.Text = "加入会议";
            this.toolStripMenuItemAttendConf.Click += new System.EventHandler(this.toolStripMenuItemAttendConf_Click);
            // 
            // toolStripMenuItemCreateNewConf
            // 
            this.toolStripMenuItemCreateNewConf.Name = "toolStripMenuItemCreateNewConf";
            this.toolStripMenuItemCreateNewConf.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItemCreateNewConf.Text = "创建会议";
            this.toolStripMenuItemCreateNewConf.Click += new System.EventHandler(this.toolStripMenuItemCreateNewConf_Click);
            // 
            // toolStripMenuItemManageConf
            // 
            this.toolStripMenuItemManageConf.Name = "toolStripMenuItemManageConf";
            this.toolStripMenuItemManageConf.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItemManageConf.Text = "管理当前会议";
            this.toolStripMenuItemManageConf.Click += new System.EventHandler(this.toolStripMenuItemManageConf_Click);
            // 
            // toolStripMenuItemConfModeSwitch
            // 
            this.toolStripMenuItemConfModeSwitch.Name = "toolStripMenuItemConfModeSwitch";
            this.toolStripMenuItemConfModeSwitch.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItemConfModeSwitch.Text = "更改会议类型";
            this.toolStripMenuItemConfModeSwitch.Click += new System.EventHandler(this.toolStripMenuItemConfModeSwitch_Click);
            // 
            // buttonConfBeginStop
            // 
            this.buttonConfBeginStop.Enabled = false;
            this.buttonConfBeginStop.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonConfBeginStop.Location = new System.Drawing.Point(100, 12);
            this.buttonConfBeginStop.Name = "buttonConfBeginStop";
            this.buttonConfBeginStop.Size = new System.Drawing.Size(75, 23);
            this.buttonConfBeginStop.TabIndex = 5;
            this.buttonConfBeginStop.Text = "开始会议";
            this.buttonConfBeginStop.UseVisualStyleBackColor = true;
            this.buttonConfBeginStop.Click += new System.EventHandler(this.buttonConfBeginStop_Click);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDelUser,
            this.toolStripMenuItemModUsrPower,
            this.toolStripMenuItemAllowListen,
            this.toolStripMenuItemAllowSpeak,
            this.toolStripMenuItemVolumeChange});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(134, 114);
            // 
            // toolStripMenuItemDelUser
            // 
            this.toolStripMenuItemDelUser.Name = "toolStripMenuItemDelUser";
            this.toolStripMenuItemDelUser.Size = new System.Drawing.Size(133, 22);
            this.toolStripMenuItemDelUser.Text = "删除用户";
            this.toolStripMenuItemDelUser.Click += new System.EventHandler(this.toolStripMenuItemDelUser_Click);
            // 
            // toolStripMenuItemModUsrPower
            // 
            this.toolStripMenuItemModUsrPower.Name = "toolStripMenuItemModUsrPower";
            this.toolStripMenuItemModUsrPower.Size = new System.Drawing.Size(133, 22);
            this.toolStripMenuItemModUsrPower.Text = "修改用户...";
            this.toolStripMenuItemModUsrPower.Click += new System.EventHandler(this.toolStripMenuItemModUsrPower_Click);
            // 
            // toolStripMenuItemAllowListen
            // 
            this.toolStripMenuItemAllowListen.Checked = true;
            this.toolStripMenuItemAllowListen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemAllowListen.Name = "toolStripMenuItemAllowListen";
            this.toolStripMenuItemAllowListen.Size = new System.Drawing.Size(133, 22);
            this.toolStripMenuItemAllowListen.Text = "允许听讲";
            this.toolStripMenuItemAllowListen.Click += new System.EventHandler(this.toolStripMenuItemAllowListen_Click);
            // 
            // toolStripMenuItemAllowSpeak
            // 
            this.toolStripMenuItemAllowSpeak.Checked = true;
            this.toolStripMenuItemAllowSpeak.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemAllowSpeak.Name = "toolStripMenuItemAllowSpeak";
            this.toolStripMenuItemAllowSpeak.Size = new System.Drawing.Size(133, 22);
            this.toolStripMenuItemAllowSpeak.Text = "允许发言";
            this.toolStripMenuItemAllowSpeak.Click += new System.EventHandler(this.toolStripMenuItemAllowSpeak_Click);
            // 
            // toolStripMenuItemVolumeChange
            // 
            this.toolStripMenuItemVolumeChange.Name = "toolStripMenuItemVolumeChange";
            this.toolStripMenuItemVolumeChange.Size = new System.Drawing.Size(133, 22);
            this.toolStripMenuItemVolumeChange.Text = "调整音量...";
            this.toolStripMenuItemVolumeChange.Click += new System.EventHandler(this.toolStripMenuItemVolumeChange_Click);
            // 
            // listViewConfUser
            // 
            this.listViewConfUser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewConfUser.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnListen,
            this.columnSpeak,
            this.columnOnline,
            this.columnName,
            this.columnAlias});
            this.listViewConfUser.FullRowSelect = true;
            this.listViewConfUser.GridLines = true;
            this.listViewConfUser.Location = new System.Drawing.Point(12, 53);
            this.listViewConfUser.MultiSelect = false;
            this.listViewConfUser.Name = "listViewConfUser";
            this.listViewConfUser.OwnerDraw = true;
            this.listViewConfUser.Size = new System.Drawing.Size(292, 383);
            this.listViewConfUser.TabIndex = 6;
            this.listViewConfUser.UseCompatibleStateImageBehavior = false;
            this.listViewConfUser.View = System.Windows.Forms.View.Details;
            this.listViewConfUser.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listViewConfUser_DrawColumnHeader);
            this.listViewConfUser.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listViewConfUser_DrawSubItem);
            this.listViewConfUser.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listviewConfUser_MouseUp);
            // 
            // columnListen
            // 
            this.columnListen.Text = "";
            this.columnListen.Width = 18;
            // 
            // columnSpeak
            // 
            this.columnSpeak.Text = "";
            this.columnSpeak.Width = 18;
            // 
            // columnOnline
            // 
            this.columnOnline.Text = "";
            this.columnOnline.Width = 18;
            // 
            // columnName
            // 
            this.columnName.Text = "用户名";
            this.columnName.Width = 62;
            // 
            // columnAlias
            // 
            this.columnAlias.Text = "用户别名";
            this.columnAlias.Width = 89;
            // 
            // buttonRefreshConfInfo
            // 
            this.buttonRefreshConfInfo.Location = new System.Drawing.Point(181, 12);
            this.buttonRefreshConfInfo.Name = "buttonRefreshConfInfo";
            this.buttonRefreshConfInfo.Size = new System.Drawing.Size(75, 23);
            this.buttonRefreshConfInfo.TabIndex = 7;
            this.buttonRefreshConfInfo.Text = "刷新";
            this.buttonRefreshConfInfo.UseVisualStyleBackColor = true;
            this.buttonRefreshConfInfo.Click += new System.EventHandler(this.buttonRefreshConfInfo_Click);
            // 
            // contextMenuStripAttendChairConf
            // 
            this.contextMenuStripAttendChairConf.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemApplySpeak,
            this.toolStripMenuItemModAlias});
            this.contextMenuStripAttendChairConf.Name = "contextMenuStripAttendChairConf";
            this.contextMenuStripAttendChairConf.Size = new System.Drawing.Size(158, 48);
            // 
            // toolStripMenuItemApplySpeak
            // 
            this.toolStripMenuItemApplySpeak.Name = "toolStripMenuItemApplySpeak";
            this.toolStripMenuItemApplySpeak.Size = new System.Drawing.Size(157, 22);
            this.toolStripMenuItemApplySpeak.Text = "申请发言";
            this.toolStripMenuItemApplySpeak.Click += new System.EventHandler(this.toolStripMenuItemApplySpeak_Click);
            // 
            // toolStripMenuItemModAlias
            // 
            this.toolStripMenuItemModAlias.Name = "toolStripMenuItemModAlias";
            this.toolStripMenuItemModAlias.Size = new System.Drawing.Size(157, 22);
            this.toolStripMenuItemModAlias.Text = "修改用户别名...";
            this.toolStripMenuItemModAlias.Click += new System.EventHandler(this.toolStripMenuItemModAlias_Click);
            // 
            // FormConference
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(316, 462);
            this.Controls.Add(this.buttonRefreshConfInfo);
            this.Controls.Add(this.listViewConfUser);
            this.Controls.Add(this.buttonConfBeginStop);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonAddUser);
            this.MinimumSize = new System.Drawing.Size(332, 300);
            this.Name = "FormConference";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "多人会议";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormConference_FormClosing);
            this.Load += new System.EventHandler(this.FormConference_Load);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            this.contextMenuStripAttendChairConf.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
