/*
 * Shows one conference in a user control: a child info panel on top and an owner-drawn participant
 * list below, plus a toolbar and right-click menus that send participant and conference commands
 * through the SelraRix SDK adapter. displayAConference sets m_currentConf, and displayConf
 * rebuilds the rows from its userList; onUserJoint, onModUser and onDeleteUser patch single rows
 * as events arrive, and reset or onConfDeleted empty the list. Each row keeps its state in
 * sub-item tags (online, listen and speak flags, PID), which listViewConfUser_DrawSubItem turns
 * into icons and findItem uses to match events to rows. The mouse handlers resolve the clicked row
 * into m_currentUser, and the participant menu handlers read it. Load must run before displayConf
 * can draw, because Load installs the child panel and loads the localized string that marks the
 * logged-in user's row.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SelraRix;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using EvneTra;

namespace EvneTra
{
    public partial class ConferenceDialogInfo : UserControl
    {
        /// <summary>
        /// Conference currently shown; null until displayAConference picks one and again after
        /// reset. Its userList is the source both for rebuilding the rows and for resolving a
        /// clicked row back to a Conference.User.
        /// </summary>
        private Conference.Conf m_currentConf = null;

        /// <summary>
        /// ListView with double buffering turned on, so the owner-drawn icon cells repaint without
        /// flicker. The designer creates listViewConfUser as this type.
        /// </summary>
        public  class DoubleBufferListView : System.Windows.Forms.ListView
        {
            public DoubleBufferListView()
            {
                SetStyle(ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer
                    | ControlStyles.AllPaintingInWmPaint, true);
                UpdateStyles();
            }
        }

        /// <summary>
        /// Contract for the control placed in panel1. displayConf fills it from a conference,
        /// onConfDeleted clears it, and getHeight tells reSizeinfoControl how tall panel1 must be.
        /// InitialConfAdminInfoPanel assigns ConferenceAdminInfo to it.
        /// </summary>
        public interface ConferenceInfoDiaplay
        {
            void displayConf(Conference.Conf currentConf);
            void onConfDeleted();
            int getHeight();
        }

        /// <summary>
        /// On first use, casts the shared SelraRix.GlobalParam instance to MonitorGlobalParam and
        /// caches it in _m_globalParam, so later reads return the same object.
        /// </summary>
        private MonitorGlobalParam m_globalParam
        {
            get
            {
                if (_m_globalParam == null)
                {
                    _m_globalParam = (MonitorGlobalParam)SelraRix.GlobalParam.GetInstance();
                }
                return _m_globalParam;
            }
        }
        private MonitorGlobalParam _m_globalParam;
        private Conference.User m_currentConfUser; //当前主界面显示会议的，主界面用户

        private ConferenceAdminInfo adminInfo = null;
        private ConferenceCommonUserInfo commonInfo = null;
        /// <summary>
        /// Participant chosen by the last mouse-up or double-click on the list. It is reset to null
        /// at the start of each of those events, and the participant menu handlers read it.
        /// </summary>
        private Conference.User m_currentUser = null;
        /// <summary>
        /// Target of displayConf and reSizeinfoControl. It stays null until
        /// ConferenceDialogInfo_Load installs adminInfo, and while it is null infoControlSelection
        /// returns false.
        /// </summary>
        private ConferenceInfoDiaplay userControlInfoDisplay = null;
        private const int IMAGE_INDEX_ADMIN = 0;
        private const int IMAGE_INDEX_CREATER = 1;
        private const int IMAGE_INDEX_LISTENER = 2;
        private const int IMAGE_INDEX_SPEAKER = 3;
        /// <summary>
        /// Row whose speak icon was last lit in a Chairman conference. onModUser clears that row's
        /// speak tag when another user starts speaking, and displayConf forgets it because it
        /// rebuilds every row.
        /// </summary>
        private ListViewItem lastUserSpeakingItem = null;
        /// <summary>
        /// Add-user dialog while it is open; onGetOnlineUserList forwards server replies to it only
        /// during that time.
        /// </summary>
        private FormConfAddUser m_addUser = null;
        /// <summary>
        /// Localized label for the logged-in user's row. findItem, listViewConfUser_DrawSubItem and
        /// the mouse handlers also compare sub-item 3 against it to recognise that row, so rows
        /// built before ChangeLanguage changes it keep the old text.
        /// </summary>
        private string strCurrentUser;
        private string strApplyToSpeak;
        private string strAllowToSpeak;
        private string strOverSpeak;
        private string strMakeSomebodyToSpeak;
        private string strUserName;
        private string strUserAlias;
        private string strRaiseConference;
        private string strStartConference;
        private string strEndConference;
        private string strInviteJionConf;
        private string strShiftOutConf;

        /// <summary>
        /// Lockout timer for the start/end button. The isSendAlready setter starts it, and its tick
        /// clears the lock after 1500 ms.
        /// </summary>
        private Timer sendStartConferenceClock;
        private bool _isSendAlready; //是否可再次发送会命令
        private bool m_hasSendInitiateRingingCmd = false;   //已经发送过发起振铃命令了

        /// <summary>
        /// Lockout timer for the ringing button. The SendRingingAlready setter starts it, and its
        /// tick clears the lock after 1500 ms.
        /// </summary>
        private Timer m_sendRingingClock;
        private bool m_SendRingingAlready; //是否可再次发送振铃命令
        #region windows form generate
        private Label labelMembers;
        private DoubleBufferListView listViewConfUser;
        private System.Windows.Forms.ColumnHeader columnListen;
        private System.Windows.Forms.ColumnHeader columnSpeak;
        private System.Windows.Forms.ColumnHeader columnOnline;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnAlias;
        private System.Windows.Forms.ImageList imageList;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem toolStripMenuItemDelUser;
        private ToolStripMenuItem toolStripMenuItemModUsrPower;
        private ToolStripMenuItem toolStripMenuItemAllowListen;
        private ToolStripMenuItem toolStripMenuItemInviteSpeak;
        private ToolStripMenuItem toolStripMenuItemVolumeChange;
        private ContextMenuStrip contextMenuStripAttendChairConf;
        private ToolStripMenuItem toolStripMenuItemApplySpeak;
        private ToolStripMenuItem toolStripMenuItemModAlias;
        private Panel panel1;
        private ContextMenuStrip contextMenuStripAddNewPart;
        private ToolStripMenuItem ToolStripMenuItemInvite;
        private ToolStripMenuItem toolStripMenuItemAllowSpeak;
        private Button buttonInvite;
        private Button buttonStartEndLaunchConference;
        private ToolStrip toolStripToolMenu;
        private ToolStripButton toolStripButtonStartEndLaunchConference;
        private ToolStripButton toolStripButtonInvite;
        private ToolStripButton toolStripButtonInviteYourself;
        private ToolStripButton toolStripButtonMonitor;
        private ToolStripMenuItem toolStripMenuItemShowUserInfo;
        private ToolStripMenuItem toolStripMenuItemShowUserInfo2;
        private System.Windows.Forms.ColumnHeader columnDepartment;
        private DataGridView dataGridViewConfUser;
        private DataGridViewImageColumn ColOnline;
        private DataGridViewImageColumn ColListen;
        private DataGridViewImageColumn ColSpeak;
        private DataGridViewTextBoxColumn ColName;
        private DataGridViewTextBoxColumn ColAlias;
        private DataGridViewTextBoxColumn ColDepartment;
        private ContextMenuStrip contextMenuStripColHeaderDisplay;
        private ToolStripMenuItem toolStripMenuItemColName;
        private ToolStripMenuItem toolStripMenuItemColAlias;
        private ToolStripMenuItem toolStripMenuItemColDepartment;
        private ToolStripMenuItem toolStripMenuItemShowPUInfo;
        private ToolStripMenuItem toolStripMenuItemDefaultConf2;
        private ToolStripMenuItem toolStripMenuItemDefaultConf;
        private ToolStripMenuItem TSMIInviteJoinOrShiftOutConf;
        private ToolStripMenuItem toolStripMenuItemSendP2PMsg;
        private ToolStripButton toolStripButtonRinging;
        private ToolTip toolTip1;
        #endregion

        /// <summary>
        /// The controls must exist before the child info controls are built with this control as
        /// owner and before the timers are created. Both lockout flags start cleared, so the first
        /// clicks are accepted.
        /// </summary>
        public ConferenceDialogInfo()
        {
            InitializeComponent();
            adminInfo = new ConferenceAdminInfo(this);
            commonInfo = new ConferenceCommonUserInfo(this);
            initialSendStartConference();
            m_SendRingingAlready = false;
            m_hasSendInitiateRingingCmd = false;
            initialSendRingingClock();
        }

        /// <summary>
        /// Switches the shown conference. With isEnforce, a null conf or one whose id matches the
        /// current one (ignoring case) is ignored, so repeated forced calls don't rebuild the list.
        /// Dispatch and general-call views skip the check that asks conferenceLeft whether the tree
        /// node may be displayed.
        /// </summary>
        public void displayAConference(TreeNode node, Conference.Conf conf, bool isDispatch, bool isGeneralCall, bool isEnforce = false)
        {
            if (isEnforce)
            {
                if (conf == null || (m_currentConf != null && conf.id.Equals(m_currentConf.id, StringComparison.CurrentCultureIgnoreCase)))
                {
                    return;
                }
            }
            if (!isDispatch && !isGeneralCall && !m_globalParam.conferenceLeft.isDisplayConf(node))
            {
                return;
            }
            m_currentConf = conf;
            displayConf();
        }

        private void displayConf()
        {
            // The rows are about to be rebuilt, so the remembered speaker row would no longer be
            // in the list.
            lastUserSpeakingItem = null;
            // Nothing is drawn without a session, a conference and a logged-in user; in that case
            // the existing rows stay as they are.
            if (m_globalParam.garnemexSession.DefaultSession == null || m_currentConf == null || m_globalParam.currentUser == null)
            {
                return;
            }
            // Picks the start/end button's icon and tooltip. A discussion group shows End while
            // Started and Start otherwise. A Chairman conference with bAutoStart shows Raise
            // whatever its status, which matches startEndLaunchConference sending ConfStart for
            // it.
            switch (m_currentConf.mode)
            {
                case Conference.Conf.Mode.DiscussionGroup:
                    toolStripButtonStartEndLaunchConference.ToolTipText = m_currentConf.status == Conference.Conf.Status.Started ? strEndConference : strStartConference;
                    toolStripButtonStartEndLaunchConference.Image = m_currentConf.status == Conference.Conf.Status.Started ? global::EvneTra.Properties.Resources.endConference : global::EvneTra.Properties.Resources.startConference;
                    break;
                case Conference.Conf.Mode.Chairman:
                    if (m_currentConf.bAutoStart)
                    {
                        toolStripButtonStartEndLaunchConference.ToolTipText = strRaiseConference;
                        toolStripButtonStartEndLaunchConference.Image = global::EvneTra.Properties.Resources.raiseConference;
                    }
                    else
                    {
                        toolStripButtonStartEndLaunchConference.ToolTipText = m_currentConf.status == Conference.Conf.Status.Started ? strEndConference : strStartConference;
                        toolStripButtonStartEndLaunchConference.Image = m_currentConf.status == Conference.Conf.Status.Started ? global::EvneTra.Properties.Resources.endConference : global::EvneTra.Properties.Resources.startConference;
                    }
                    break;
            }
            // infoControlSelection fills the info panel and sets permissions. If the logged-in
            // user isn't a participant on the My-Conf tab, or no info panel is installed yet,
            // reset clears m_currentConf and the list.
            if (!infoControlSelection())
            {
                reset();
                return;
            }
            listViewConfUser.Items.Clear();
            // Each row is laid out by sub-item index: 0 online flag, 1 listen flag, 2 speak flag
            // (all bool tags read by the draw handler), 3 name text with the PID as tag, 4 alias,
            // 5 department. Status code 0 counts as offline. Code 2 or 3 lights the listen icon
            // when listening is allowed, and only 3 lights the speak icon when speaking is
            // allowed.
            foreach (Conference.User user in m_currentConf.userList)
            {
                ListViewItem item = new ListViewItem();
                item.Name = user.id;
                item.SubItems[0].Tag = user.StatusCode != 0;
                item.SubItems.Add(new ListViewItem.ListViewSubItem());
                item.SubItems[1].Tag = (user.StatusCode == 2 || user.StatusCode == 3) && user.AllowListen;
                item.SubItems.Add(new ListViewItem.ListViewSubItem());
                item.SubItems[2].Tag = user.StatusCode == 3 && user.AllowSpeak;
                SelraRix.CuSession.Pu pu = null;
                // The session's device record is looked up only for participants with no client
                // account name. When a record is found, its name takes priority for the row text.
                if (user.cuUserName == null || user.cuUserName.Length == 0)
                {
                    pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, user.id);
                }
                item.SubItems.Add(new ListViewItem.ListViewSubItem());
                item.SubItems[3].Tag = user.PID;
                if (pu != null)
                {
                    item.SubItems[3].Text = pu.Name;
                }
                else if (user.type == Conference.User.Type.Pu)
                {
                    // A device with no member name is shown by its raw id while getPuChannelInfo
                    // asks the session for its channel info.
                    if (user.memberName.Length == 0)
                    {
                        item.SubItems[3].Text = user.id;
                        m_globalParam.garnemexSession.getPuChannelInfo(user.id);
                    }
                    else
                    {
                        item.SubItems[3].Text = user.memberName;
                    }
                }
                else if (user.type == Conference.User.Type.Client)
                {
                    // The logged-in user's own row matches when the id equals the session's cuId,
                    // the account equals the current user (both ignoring case) and the PID equals
                    // the conference PID. The row is pinned at index 0 under the strCurrentUser
                    // text, and continue skips the online placement below.
                    if (user.id.Equals(m_globalParam.garnemexSession.DefaultSession.cuId, StringComparison.CurrentCultureIgnoreCase)
                        && user.cuUserName.Equals(m_globalParam.currentUser.id, StringComparison.CurrentCultureIgnoreCase)
                        && user.PID == m_currentConf.PID)
                    {
                        item.SubItems[3].Text = strCurrentUser;
                        listViewConfUser.Items.Insert(0, item);
                        item.SubItems.Add(new ListViewItem.ListViewSubItem());
                        item.SubItems[4].Text = user.aliasName;
                        item.SubItems.Add(new ListViewItem.ListViewSubItem());
                        item.SubItems[5].Text = GetDepartment(user.cuUserName);
                        continue;
                    }
                    // Other client rows show name(account), with <applyID> appended while the user
                    // is online; see getCuItemText.
                    item.SubItems[3].Text = getCuItemText(user, m_currentConf);
                }
                item.SubItems.Add(new ListViewItem.ListViewSubItem());
                item.SubItems[4].Text = user.aliasName;
                item.SubItems.Add(new ListViewItem.ListViewSubItem());
                if (user.type == Conference.User.Type.Client)
                {
                    item.SubItems[5].Text = GetDepartment(user.cuUserName);
                }
                // Online rows go to the top, just below the pinned current-user row, and offline
                // rows are appended. Each online row is inserted at the same slot, so online users
                // end up in reverse list order: with no current-user row and users A offline, B
                // online and C online, the rows read C, B, A.
                if (user.StatusCode != 0)
                {
                    if (listViewConfUser.Items.Count > 0 && listViewConfUser.Items[0] != null && listViewConfUser.Items[0].SubItems[3].Text == strCurrentUser)
                    {
                        listViewConfUser.Items.Insert(1, item);
                    }
                    else
                    {
                        listViewConfUser.Items.Insert(0, item);
                    }
                }
                else
                {
                    listViewConfUser.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Finds the row for a participant event. The row's Name must equal id (ignoring case).
        /// Device rows, whose names start with PU_, match on id alone. A client row matches when it
        /// is the current-user row and usrName is the logged-in account, or when the account parsed
        /// from its name text equals usrName; in both cases the PID tag must equal Pid. Returns
        /// null when nothing matches.
        /// </summary>
        public ListViewItem findItem(string id, string usrName, int Pid)
        {
            foreach (ListViewItem item in listViewConfUser.Items)
            {
                if (!item.Name.Equals(id, StringComparison.CurrentCultureIgnoreCase))
                {
                    continue;
                }
                if (item.Name.StartsWith("PU_"))
                {
                    return item;
                }
                if (item.SubItems[3].Text.Equals(strCurrentUser) && m_globalParam.currentUser != null
                    && usrName.Equals(m_globalParam.currentUser.id, StringComparison.CurrentCultureIgnoreCase)
                    && (int)item.SubItems[3].Tag == Pid)
                {
                    return item;
                }
                if (Conference.User.GetCuUsrAccountFromText(item.SubItems[3].Text).Equals(usrName, StringComparison.CurrentCultureIgnoreCase)
                    && (int)item.SubItems[3].Tag == Pid)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first non-device row whose name text gives userAccount (ignoring case)
        /// through GetCuUsrAccountFromText, or null.
        /// </summary>
        public ListViewItem findItemByUserAccount(string userAccount)
        {
            foreach (ListViewItem item in listViewConfUser.Items)
            {
                if (!item.Name.StartsWith("PU_") && Conference.User.GetCuUsrAccountFromText(item.SubItems[3].Text).Equals(userAccount, StringComparison.CurrentCultureIgnoreCase))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Owner-draws the icon columns 0 to 2 and leaves every other column to default drawing.
        /// Each image is placed at the cell's left edge with its own width and stretched to the row
        /// height.
        /// </summary>
        private void listViewConfUser_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            Image image = null;
            Rectangle rect = new Rectangle();
            switch (e.ColumnIndex)
            {
                case 0:
                    bool online = (bool)e.SubItem.Tag;
                    // Device rows use the device online and offline images, indexes 0 and 1 in
                    // imageList.
                    if (e.Item.Name.StartsWith("PU_"))
                    {
                        image = online ? imageList.Images[0] : imageList.Images[1];
                    }
                    else
                    {
                        Conference.User confUser = null;
                        string account = "";
                        // For client rows, the account comes from the logged-in user on the
                        // current-user row and is parsed from the row text otherwise. The
                        // participant matching id, account and PID then decides the role icon.
                        if (e.Item.SubItems[3].Text.Equals(strCurrentUser) && m_globalParam.currentUser != null)
                        {
                            account = m_globalParam.currentUser.id;
                        }
                        else
                        {
                            account = Conference.User.GetCuUsrAccountFromText(e.Item.SubItems[3].Text);
                        }
                        foreach (Conference.User user in m_currentConf.userList)
                        {
                            if (user.id.Equals(e.Item.Name, StringComparison.CurrentCultureIgnoreCase)
                                && account.Equals(user.cuUserName, StringComparison.CurrentCultureIgnoreCase)
                                && (int)e.Item.SubItems[3].Tag == user.PID)
                            {
                                confUser = user;
                                break;
                            }
                        }
                        // With no matching participant, nothing is drawn in this cell, not even
                        // the default contents.
                        if (confUser == null)
                        {
                            return;
                        }
                        // Role icon precedence is admin, then moderator, then plain participant.
                        // Each role has an online image (6, 7, 8) and an offline one (11, 12, 13).
                        if (confUser.IsAdmin)
                        {
                            image = online ? imageList.Images[6] : imageList.Images[11];
                        }
                        else if (confUser.IsModetator)
                        {
                            image = online ? imageList.Images[7] : imageList.Images[12];
                        }
                        else
                        {
                            image = online ? imageList.Images[8] : imageList.Images[13];
                        }
                    }
                    break;
                case 1:
                    // The listen column uses AudioOutOnline (5) when the tag is true and
                    // AudioOutOffline (4) otherwise. The speak column below uses AudioInOnline (3)
                    // and AudioInOffline (2).
                    image = (bool)e.SubItem.Tag ? imageList.Images[5] : imageList.Images[4];
                    break;
                case 2:
                    image = (bool)e.SubItem.Tag ? imageList.Images[3] : imageList.Images[2];
                    break;
                default:
                    e.DrawDefault = true;
                    return;
            }
            rect.X = e.Bounds.X;
            rect.Y = e.Bounds.Y;
            rect.Width = image.Width;
            rect.Height = e.Bounds.Height;
            e.Graphics.DrawImage(image, rect);
        }

        /// <summary>
        /// OwnerDraw is on for the list, so the header must be handled here; DrawDefault hands its
        /// drawing back to the system.
        /// </summary>
        private void listViewConfUser_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// Resolves the selected row to m_currentUser on any mouse button, and shows a context menu
        /// only for a right click. Client rows match by account (the logged-in user's on the
        /// current-user row, otherwise parsed from the text) plus PID; device rows match by id
        /// alone.
        /// </summary>
        private void listviewConfUser_MouseUp(object sender, MouseEventArgs e)
        {
            ListViewItem selectedItem = null;
            m_currentUser = null;
            if (listViewConfUser.SelectedItems.Count == 0)
            {
                return;
            }
            selectedItem = listViewConfUser.SelectedItems[0];
            if (selectedItem == null || m_currentConf == null)
            {
                return;
            }
            foreach (Conference.User user in m_currentConf.userList)
            {
                if (!user.id.Equals(selectedItem.Name, StringComparison.CurrentCultureIgnoreCase))
                {
                    continue;
                }
                if (user.type == Conference.User.Type.Client)
                {
                    if (selectedItem.SubItems[3].Text.Equals(strCurrentUser))
                    {
                        if (user.cuUserName.Equals(m_globalParam.currentUser.id, StringComparison.CurrentCultureIgnoreCase) && user.PID == (int)selectedItem.SubItems[3].Tag)
                        {
                            m_currentUser = user;
                        }
                    }
                    else if (Conference.User.GetCuUsrAccountFromText(selectedItem.SubItems[3].Text).Equals(user.cuUserName, StringComparison.CurrentCultureIgnoreCase) && user.PID == (int)selectedItem.SubItems[3].Tag)
                    {
                        m_currentUser = user;
                    }
                }
                else if (user.type == Conference.User.Type.Pu)
                {
                    m_currentUser = user;
                }

                Conference.User myself = null;
                // Outside the Manage tab, the logged-in user's own participant record (myself)
                // must exist, and its rights decide the menu. On the Manage tab myself stays null,
                // which showUserContextMenu treats as full management rights.
                if (m_globalParam.conferenceLeft.GetTabCtrlSelectedTab != ConferenceLeft.TabCtrlSelectedTab.TabPageManageConf)
                {
                    myself = m_globalParam.conference.getUser(m_currentConf, m_globalParam.garnemexSession.DefaultSession.cuId, m_globalParam.currentUser.id, m_globalParam.garnemexSession.DefaultSession.applyId);
                    if (m_currentUser == null || myself == null)
                    {
                        continue;
                    }
                }
                else if (m_currentUser == null)
                {
                    continue;
                }
                if (e.Button == MouseButtons.Right)
                {
                    showUserContextMenu(user, myself, selectedItem, e.Location);
                }
                // Stops at the first participant that resolved, whether or not a menu was shown.
                return;
            }
        }

        /// <summary>
        /// Chooses between two menus: contextMenuStrip for any row other than the current-user row,
        /// and contextMenuStripAttendChairConf for the user's own row. Item checks and states are
        /// set from user before each showing.
        /// </summary>
        private void showUserContextMenu(Conference.User user, Conference.User myself, ListViewItem item, Point location)
        {
            toolStripMenuItemAllowListen.Checked = user.AllowListen;
            toolStripMenuItemAllowSpeak.Checked = user.AllowSpeak;
            // Invite-speak is shown checked only while the participant is allowed to speak and is
            // currently speaking.
            toolStripMenuItemInviteSpeak.Checked = user.AllowSpeak && m_currentUser.UserStatus == Conference.User.Status.SPEAKING;
            // myself is null only on the Manage tab (see listviewConfUser_MouseUp), so removing
            // and editing participants is enabled there.
            bool canManage = myself == null || myself.IsAdmin;
            toolStripMenuItemModUsrPower.Enabled = canManage;
            toolStripMenuItemDelUser.Enabled = canManage;
            toolStripMenuItemInviteSpeak.Enabled = m_currentUser.UserStatus != Conference.User.Status.OFFLINE;
            // In Chairman mode this runs after the offline check above, so the item ends up
            // enabled whatever the participant's status. Discussion groups hide it.
            if (m_currentConf.mode == Conference.Conf.Mode.DiscussionGroup)
            {
                toolStripMenuItemInviteSpeak.Enabled = false;
                toolStripMenuItemInviteSpeak.Visible = false;
            }
            else if (m_currentConf.mode == Conference.Conf.Mode.Chairman)
            {
                toolStripMenuItemInviteSpeak.Enabled = true;
                toolStripMenuItemInviteSpeak.Text = strMakeSomebodyToSpeak;
            }
            if (!item.SubItems[3].Text.Equals(strCurrentUser))
            {
                // User info and point-to-point messaging are offered for clients, and device info
                // for devices.
                bool isClient = m_currentUser.type == Conference.User.Type.Client;
                toolStripMenuItemShowUserInfo2.Visible = isClient;
                toolStripMenuItemShowPUInfo.Visible = !isClient;
                toolStripMenuItemSendP2PMsg.Visible = isClient;
                toolStripMenuItemDefaultConf2.Checked = user.DefaultConf;
                // In a started conference the invite/shift-out item follows the participant's
                // state: shift out while in seat or speaking, invite otherwise, and disabled while
                // offline. In a stopped conference it is disabled. Any other conference status
                // leaves the item as the previous showing set it.
                if (user.parent.status == Conference.Conf.Status.Started)
                {
                    if (user.UserStatus == Conference.User.Status.OFFLINE)
                    {
                        TSMIInviteJoinOrShiftOutConf.Enabled = false;
                        TSMIInviteJoinOrShiftOutConf.Text = strInviteJionConf;
                    }
                    else
                    {
                        TSMIInviteJoinOrShiftOutConf.Enabled = true;
                        if (user.UserStatus == Conference.User.Status.INSEAT || user.UserStatus == Conference.User.Status.SPEAKING)
                        {
                            TSMIInviteJoinOrShiftOutConf.Text = strShiftOutConf;
                        }
                        else
                        {
                            TSMIInviteJoinOrShiftOutConf.Text = strInviteJionConf;
                        }
                    }
                }
                else if (user.parent.status == Conference.Conf.Status.Stopped)
                {
                    TSMIInviteJoinOrShiftOutConf.Enabled = false;
                    TSMIInviteJoinOrShiftOutConf.Text = strInviteJionConf;
                }
                contextMenuStrip.Show(listViewConfUser.PointToScreen(location));
                return;
            }
            // On the user's own row, Chairman mode enables the apply item. For a plain participant
            // in a started conference it is labelled end-speak while speaking and apply otherwise.
            // Discussion groups disable it, and any other mode shows no menu.
            if (m_currentConf.mode == Conference.Conf.Mode.Chairman)
            {
                toolStripMenuItemApplySpeak.Enabled = true;
                if (myself != null && m_currentConf.status == Conference.Conf.Status.Started && !myself.IsAdmin && !myself.IsModetator)
                {
                    toolStripMenuItemApplySpeak.Text = myself.UserStatus == Conference.User.Status.SPEAKING ? strOverSpeak : strApplyToSpeak;
                }
            }
            else if (m_currentConf.mode == Conference.Conf.Mode.DiscussionGroup)
            {
                toolStripMenuItemApplySpeak.Enabled = false;
            }
            else
            {
                return;
            }
            toolStripMenuItemDefaultConf.Checked = user.DefaultConf;
            contextMenuStripAttendChairConf.Show(listViewConfUser.PointToScreen(location));
        }

        /// <summary>
        /// Pins the three icon columns at 18 px and keeps the department column (index 5) at width
        /// 0, so dragging can't widen or reveal them. If assigning Width raises this event again,
        /// the inequality checks end the repeat.
        /// </summary>
        private void listViewConfUser_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (e.ColumnIndex < 3 && listViewConfUser.Columns[e.ColumnIndex].Width != 18)
            {
                listViewConfUser.Columns[e.ColumnIndex].Width = 18;
            }
            if (e.ColumnIndex == 5 && listViewConfUser.Columns[5].Width != 0)
            {
                listViewConfUser.Columns[5].Width = 0;
            }
        }

        /// <summary>
        /// Installs adminInfo as the only child of panel1 at panel width and makes it the display
        /// target. It is sized before resizeListview lays out the controls below panel1.
        /// </summary>
        private void InitialConfAdminInfoPanel()
        {
            adminInfo.Location = new Point(0, 0);
            adminInfo.Width = panel1.Width;
            panel1.Controls.Clear();
            panel1.Controls.Add(adminInfo);
            userControlInfoDisplay = adminInfo;
            adminInfo.initialSize();
            resizeListview();
            adminInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        }

        /// <summary>
        /// Sets operate permissions and fills the info panel. On the My-Conf tab the logged-in
        /// user's participant record decides: admin or moderator enables the admin panel controls
        /// and the start, ringing and invite buttons, and not being a participant returns false.
        /// The Manage tab enables everything, and other tabs leave permissions as they were. Also
        /// returns false while no info panel is installed.
        /// </summary>
        private bool infoControlSelection()
        {
            if (m_globalParam.conferenceLeft.GetTabCtrlSelectedTab == ConferenceLeft.TabCtrlSelectedTab.TabPageMyConf)
            {
                m_currentConfUser = m_globalParam.conference.getUser(m_currentConf, m_globalParam.garnemexSession.DefaultSession.cuId, m_globalParam.currentUser.id, m_globalParam.garnemexSession.DefaultSession.applyId);
                if (m_currentConfUser == null)
                {
                    return false;
                }
                bool hasPermission = m_currentConfUser.IsAdmin || m_currentConfUser.IsModetator;
                adminInfo.IsControlEnabledByPermission(hasPermission);
                EnableOperateBtn(hasPermission);
            }
            else if (m_globalParam.conferenceLeft.GetTabCtrlSelectedTab == ConferenceLeft.TabCtrlSelectedTab.TabPageManageConf)
            {
                adminInfo.IsControlEnabledByPermission(true);
                EnableOperateBtn(true);
            }
            if (userControlInfoDisplay == null)
            {
                return false;
            }
            userControlInfoDisplay.displayConf(m_currentConf);
            return true;
        }

        /// <summary>
        /// Enables or disables the start/end, ringing and invite toolbar buttons together.
        /// </summary>
        private void EnableOperateBtn(bool bEnabled)
        {
            toolStripButtonStartEndLaunchConference.Enabled = bEnabled;
            toolStripButtonRinging.Enabled = bEnabled;
            toolStripButtonInvite.Enabled = bEnabled;
        }

        /// <summary>
        /// Stacks the controls under panel1. With a panel1 height of 278: label top 296, hidden
        /// invite button top 286, toolbar top 280, and list top 278 + 18 + 23 = 319 with the 18 px
        /// label. The list then reaches to 10 px above the parent's bottom. It reads Parent.Height,
        /// so the control must already have a parent.
        /// </summary>
        private void resizeListview()
        {
            labelMembers.Top = panel1.Height + 18;
            buttonInvite.Top = panel1.Height + 8;
            buttonStartEndLaunchConference.Top = buttonInvite.Top;
            toolStripToolMenu.Top = buttonInvite.Top - 6;
            listViewConfUser.Top = panel1.Height + labelMembers.Height + 23;
            listViewConfUser.Height = this.Parent.Height - listViewConfUser.Top - 10;
            dataGridViewConfUser.Top = panel1.Height + labelMembers.Height + 23;
            dataGridViewConfUser.Height = this.Parent.Height - dataGridViewConfUser.Top - 10;
        }

        /// <summary>
        /// Runs when the child panel's content height changes: panel1 takes the child's height, and
        /// the list is laid out again below it.
        /// </summary>
        public void reSizeinfoControl()
        {
            panel1.Height = userControlInfoDisplay.getHeight();
            resizeListview();
        }

        /// <summary>
        /// Updates one row in place from a participant change in the shown conference; events for
        /// other conferences or unknown rows are dropped. Only the three flag tags and the alias
        /// change, and the name text stays as it was built.
        /// </summary>
        public void onModUser(Conference.User user)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null || m_currentConf == null || user == null
                || !m_currentConf.id.Equals(user.parent.id, StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }
            ListViewItem item = findItem(user.id, user.cuUserName, user.PID);
            if (item == null)
            {
                return;
            }
            bool isSpeaking = user.StatusCode == 3;
            // In Chairman mode a new speaker clears the previous speaker row's speak tag, so only
            // one speak icon shows. If the same user speaks again, the tag is cleared and then set
            // again below.
            if (m_currentConf.mode == Conference.Conf.Mode.Chairman && isSpeaking)
            {
                if (lastUserSpeakingItem != null)
                {
                    lastUserSpeakingItem.SubItems[2].Tag = false;
                }
                lastUserSpeakingItem = item;
            }
            item.SubItems[0].Tag = user.StatusCode != 0;
            item.SubItems[1].Tag = (user.StatusCode == 2 || user.StatusCode == 3) && user.AllowListen;
            item.SubItems[2].Tag = isSpeaking && user.AllowSpeak;
            item.SubItems[4].Text = user.aliasName;
            // Tags are not displayed text, so the owner-drawn cells are repainted explicitly.
            listViewConfUser.Refresh();
        }

        /// <summary>
        /// Adds a row for a participant who joined the shown conference, using the same sub-item
        /// layout as displayConf. It then drops any existing row for the same participant before
        /// placing the new one.
        /// </summary>
        public void onUserJoint(Conference.User user)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null || m_currentConf == null || user == null
                || !m_currentConf.id.Equals(user.parent.id, StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }
            ListViewItem item = new ListViewItem();
            item.Name = user.id;
            item.SubItems[0].Tag = user.StatusCode != 0;
            ListViewItem.ListViewSubItem listenSubItem = new ListViewItem.ListViewSubItem();
            listenSubItem.Tag = (user.StatusCode == 2 || user.StatusCode == 3) && user.AllowListen;
            ListViewItem.ListViewSubItem speakSubItem = new ListViewItem.ListViewSubItem();
            speakSubItem.Tag = user.StatusCode == 3 && user.AllowSpeak;
            ListViewItem.ListViewSubItem nameSubItem = new ListViewItem.ListViewSubItem();
            ListViewItem.ListViewSubItem departmentSubItem = new ListViewItem.ListViewSubItem();
            if (user.type == Conference.User.Type.Pu)
            {
                // An unknown device is shown by its id and triggers a device list refresh through
                // IfAdapter.
                SelraRix.CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, user.id);
                if (pu != null)
                {
                    nameSubItem.Text = pu.Name;
                }
                else
                {
                    nameSubItem.Text = user.id;
                    m_globalParam.IfAdapter.getPuListCmd(m_globalParam.garnemexSession.DefaultSession);
                }
            }
            else if (user.type == Conference.User.Type.Client)
            {
                // The client name text is built without the conference, so getCuItemText skips the
                // not-linked-user lookup here.
                nameSubItem.Text = getCuItemText(user, null);
                departmentSubItem.Text = GetDepartment(user.cuUserName);
            }
            nameSubItem.Tag = user.PID;
            ListViewItem.ListViewSubItem aliasSubItem = new ListViewItem.ListViewSubItem();
            aliasSubItem.Text = user.aliasName;
            item.SubItems.AddRange(new ListViewItem.ListViewSubItem[] { listenSubItem, speakSubItem, nameSubItem, aliasSubItem, departmentSubItem });
            // Device rows are replaced by id alone (first match). Client rows are replaced only
            // when id, PID and the whole name text match. The text carries <applyID> only while
            // the user is online, so N(acc) and N(acc)<7> count as different rows.
            if (user.type == Conference.User.Type.Pu)
            {
                foreach (ListViewItem existing in listViewConfUser.Items)
                {
                    if (existing.Name.Equals(user.id, StringComparison.CurrentCultureIgnoreCase))
                    {
                        listViewConfUser.Items.Remove(existing);
                        break;
                    }
                }
            }
            else if (user.type == Conference.User.Type.Client)
            {
                foreach (ListViewItem existing in listViewConfUser.Items)
                {
                    if (existing.Name.Equals(user.id, StringComparison.CurrentCultureIgnoreCase)
                        && (int)existing.SubItems[3].Tag == user.PID
                        && existing.SubItems[3].Text.Equals(getCuItemText(user, null), StringComparison.CurrentCultureIgnoreCase))
                    {
                        listViewConfUser.Items.Remove(existing);
                    }
                }
            }
            // Same placement as displayConf: online rows go under the pinned current-user row, and
            // offline rows go at the end.
            if (user.StatusCode != 0)
            {
                if (listViewConfUser.Items.Count > 0 && listViewConfUser.Items[0] != null && listViewConfUser.Items[0].SubItems[3].Text == strCurrentUser)
                {
                    listViewConfUser.Items.Insert(1, item);
                }
                else
                {
                    listViewConfUser.Items.Insert(0, item);
                }
            }
            else
            {
                listViewConfUser.Items.Add(item);
            }
        }

        /// <summary>
        /// Forwards the online-user reply requested by showAddUserDialog to the add-user dialog
        /// while it is open; otherwise the list is dropped.
        /// </summary>
        public void onGetOnlineUserList(ArrayList userList)
        {
            if (m_addUser == null || m_addUser.IsDisposed)
            {
                return;
            }
            m_addUser.onGetOnlineUserList(userList);
        }

        /// <summary>
        /// Removes the row matching the deleted participant's id, account and PID, using findItem's
        /// rules.
        /// </summary>
        public void onDeleteUser(Conference.Conf currentConf, SelraRix.GARNEMEX_Conf_Participator_Info info)
        {
            ListViewItem item = findItem(info.szID, info.szUserName, info.iPID);
            if (item != null)
            {
                listViewConfUser.Items.Remove(item);
            }
        }

        public void onConfDeleted()
        {
            if (userControlInfoDisplay != null)
            {
                userControlInfoDisplay.onConfDeleted();
            }
            listViewConfUser.Items.Clear();
        }

        /// <summary>
        /// Toggles the check first and then sends the new state. In a discussion group it edits
        /// media-direction bit 4 through modifyUserInfo, the same bit
        /// toolStripMenuItemAllowSpeak_Click uses: mediaDir 8 checked gives 12, and 12 unchecked
        /// flips back to 8. In Chairman mode it sends an invite-speak command with the
        /// participant's full record and 1 or 0.
        /// </summary>
        private void toolStripMenuItemInviteSpeak_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null || m_currentUser == null)
            {
                return;
            }
            toolStripMenuItemInviteSpeak.Checked = !toolStripMenuItemInviteSpeak.Checked;
            if (m_currentConf.mode == Conference.Conf.Mode.DiscussionGroup)
            {
                int mediaDir = m_currentUser.mediaDir;
                if (toolStripMenuItemInviteSpeak.Checked)
                {
                    mediaDir |= 4;
                }
                else
                {
                    mediaDir ^= 4;
                }
                modifyUserInfo(mediaDir, m_currentUser.aliasName, m_currentUser.iPower);
            }
            else if (m_currentConf.mode == Conference.Conf.Mode.Chairman)
            {
                IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Conf_Participator_Info)));
                SelraRix.GARNEMEX_Conf_Participator_Info info = new SelraRix.GARNEMEX_Conf_Participator_Info();
                info.szID = m_currentUser.id;
                info.iAllowedMediaDir = m_currentUser.mediaDir;
                info.iStatus = m_currentUser.StatusCode;
                info.szUserName = m_currentUser.cuUserName;
                info.szAddr = m_currentUser.cuIp;
                info.iPID = m_currentUser.PID;
                info.iApplierID = m_currentUser.applyID;
                int invite = toolStripMenuItemInviteSpeak.Checked ? 1 : 0;
                // StructureToPtr copies the filled managed struct into the freshly allocated
                // unmanaged block; the flag is false because the new block holds no earlier
                // structure to free. The conference id is passed as UTF-8 bytes.
                Marshal.StructureToPtr(info, ptr, false);
                if (!SelraRix.BVSDKAdapter.SUCCEEDED(SelraRix.BVSDKAdapter.ManagedLayer_ConfParticipatorInviteSpeak(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id), ptr, invite)))
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }
        }

        /// <summary>
        /// Toggles listening for the selected participant through media-direction bit 8: mediaDir 4
        /// checked gives 12, and 12 unchecked flips back to 4. The alias and power are resent
        /// unchanged.
        /// </summary>
        private void toolStripMenuItemAllowListen_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null || m_currentUser == null)
            {
                return;
            }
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
        /// Same toggle as listening, on bit 4: mediaDir 8 checked gives 12, and 12 unchecked flips
        /// back to 8.
        /// </summary>
        private void toolStripMenuItemAllowSpeak_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null || m_currentUser == null)
            {
                return;
            }
            toolStripMenuItemAllowSpeak.Checked = !toolStripMenuItemAllowSpeak.Checked;
            int mediaDir = m_currentUser.mediaDir;
            if (toolStripMenuItemAllowSpeak.Checked)
            {
                mediaDir |= 4;
            }
            else
            {
                mediaDir ^= 4;
            }
            modifyUserInfo(mediaDir, m_currentUser.aliasName, m_currentUser.iPower);
        }

        /// <summary>
        /// Opens FormConfUserMod with false (the alias-only handler passes true). On OK, the
        /// dialog's alias and power are sent with the participant's current media direction.
        /// </summary>
        private void toolStripMenuItemModUsrPower_Click(object sender, EventArgs e)
        {
            if (m_currentUser == null)
            {
                return;
            }
            FormConfUserMod form = new FormConfUserMod(m_currentUser, false);
            if (form.ShowDialog() == DialogResult.OK)
            {
                modifyUserInfo(m_currentUser.mediaDir, form.AliasName, form.PowerCode);
            }
        }

        /// <summary>
        /// Removes the selected participant. Devices are identified by id and PID only; clients
        /// also send their account, address and applier id.
        /// </summary>
        private void toolStripMenuItemDelUser_Click(object sender, EventArgs e)
        {
            if (m_currentUser == null || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            SelraRix.GARNEMEX_Conf_Participator_Info info = new SelraRix.GARNEMEX_Conf_Participator_Info();
            info.szID = m_currentUser.id;
            info.iPID = m_currentUser.PID;
            if (m_currentUser.type == Conference.User.Type.Client)
            {
                info.szUserName = m_currentUser.cuUserName;
                info.szAddr = m_currentUser.cuIp;
                info.iApplierID = m_currentUser.applyID;
            }
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Conf_Participator_Info)));
            Marshal.StructureToPtr(info, ptr, false);
            if (!SelraRix.BVSDKAdapter.SUCCEEDED(SelraRix.BVSDKAdapter.ManagedLayer_ConfDelParticipator(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id), ptr, 1)))
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// Sends apply-speak for the selected row, with 0 when that participant is already allowed
        /// to speak and 1 otherwise. Only identity fields are filled.
        /// </summary>
        private void toolStripMenuItemApplySpeak_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null || m_currentConf == null || m_currentUser == null)
            {
                return;
            }
            int apply = m_currentUser.AllowSpeak ? 0 : 1;
            SelraRix.GARNEMEX_Conf_Participator_Info info = new SelraRix.GARNEMEX_Conf_Participator_Info();
            info.iApplierID = m_currentUser.applyID;
            info.iPID = m_currentUser.PID;
            info.szID = m_currentUser.id;
            info.szUserName = m_currentUser.cuUserName;
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Conf_Participator_Info)));
            Marshal.StructureToPtr(info, ptr, false);
            if (!SelraRix.BVSDKAdapter.SUCCEEDED(SelraRix.BVSDKAdapter.ManagedLayer_ConfParticipatorApplySpeak(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id), ptr, apply)))
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// Alias-only edit: the dialog is opened with true. On OK, only identity fields and the new
        /// alias are sent, through ConfParticipatorModify rather than the ConfModParticipator call
        /// that modifyUserInfo uses.
        /// </summary>
        private void toolStripMenuItemModAlias_Click(object sender, EventArgs e)
        {
            FormConfUserMod form = new FormConfUserMod(m_currentUser, true);
            if (form.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            SelraRix.GARNEMEX_Conf_Participator_Info info = new SelraRix.GARNEMEX_Conf_Participator_Info();
            info.iApplierID = m_currentUser.applyID;
            info.iPID = m_currentUser.PID;
            info.szID = m_currentUser.id;
            info.szUserName = m_currentUser.cuUserName;
            info.szAliasName = form.AliasName;
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Conf_Participator_Info)));
            Marshal.StructureToPtr(info, ptr, false);
            if (!SelraRix.BVSDKAdapter.SUCCEEDED(SelraRix.BVSDKAdapter.ManagedLayer_ConfParticipatorModify(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id), ptr)))
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// Seeds the volume dialog with the participant's current volume; on OK, sends the identity
        /// fields plus the chosen volume.
        /// </summary>
        private void toolStripMenuItemVolumeChange_Click(object sender, EventArgs e)
        {
            if (m_currentConf == null || m_globalParam.garnemexSession.DefaultSession == null || m_currentUser == null)
            {
                return;
            }
            FormConfVolumeChange form = new FormConfVolumeChange(m_currentUser.volume);
            if (form.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            SelraRix.GARNEMEX_Conf_Participator_Info info = new SelraRix.GARNEMEX_Conf_Participator_Info();
            info.szID = m_currentUser.id;
            info.szUserName = m_currentUser.cuUserName;
            info.iPID = m_currentUser.PID;
            info.iApplierID = m_currentUser.applyID;
            info.iVolume = form.Volume;
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Conf_Participator_Info)));
            Marshal.StructureToPtr(info, ptr, false);
            if (!SelraRix.BVSDKAdapter.SUCCEEDED(SelraRix.BVSDKAdapter.ManagedLayer_ConfParticipatorVolumeChange(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id), ptr)))
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// Shared sender for media-direction, alias and power changes. It sends the selected
        /// participant's identity with the given values through ConfModParticipator. Callers check
        /// the session and m_currentUser first, and m_currentConf must also be set.
        /// </summary>
        private void modifyUserInfo(int mediaDir, string aliasName, int power)
        {
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Conf_Participator_Info)));
            SelraRix.GARNEMEX_Conf_Participator_Info info = new SelraRix.GARNEMEX_Conf_Participator_Info();
            info.szID = m_currentUser.id;
            info.iAllowedMediaDir = mediaDir;
            info.szUserName = m_currentUser.cuUserName;
            info.iPID = m_currentUser.PID;
            info.iApplierID = m_currentUser.applyID;
            info.iPower = power;
            info.szAliasName = aliasName;
            Marshal.StructureToPtr(info, ptr, false);
            if (!SelraRix.BVSDKAdapter.SUCCEEDED(SelraRix.BVSDKAdapter.ManagedLayer_ConfModParticipator(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id), ptr, 1)))
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// The open add-user dialog, or null when none is open.
        /// </summary>
        public FormConfAddUser formAddUser
        {
            get { return m_addUser; }
        }

        /// <summary>
        /// Modal invite flow. A leftover dialog is disposed first. The online-user list is
        /// requested before the dialog exists, and onGetOnlineUserList forwards replies only while
        /// m_addUser is set; a failed request opens no dialog. On OK the dialog adds the chosen
        /// users; afterwards it is disposed and the field is cleared.
        /// </summary>
        private void showAddUserDialog()
        {
            if (m_addUser != null)
            {
                m_addUser.Dispose();
                m_addUser = null;
            }
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            if (!SelraRix.BVSDKAdapter.SUCCEEDED(SelraRix.BVSDKAdapter.ManagedLayer_CuGetOnlineUserList(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session)))
            {
                return;
            }
            m_addUser = new FormConfAddUser(m_globalParam, m_currentConf, FormConfAddUser.EFunctionType.AddUser);
            if (m_addUser.ShowDialog() == DialogResult.OK)
            {
                m_addUser.addConfUser();
            }
            m_addUser.Dispose();
            m_addUser = null;
        }

        private void ToolStripMenuItemInvite_Click(object sender, EventArgs e)
        {
            showAddUserDialog();
        }

        /// <summary>
        /// On disconnect the view is emptied, and any open user or device info window is told that
        /// the session logged out.
        /// </summary>
        public void onSessionDisconnect()
        {
            reset();
            if (m_globalParam.formShowUserInfo != null)
            {
                m_globalParam.formShowUserInfo.onLogout();
            }
            if (m_globalParam.formShowPUInfo != null)
            {
                m_globalParam.formShowPUInfo.onLogout();
            }
        }

        /// <summary>
        /// Drops the shown conference and empties the list and both child info controls.
        /// displayConf calls it when infoControlSelection fails.
        /// </summary>
        public void reset()
        {
            m_currentConf = null;
            listViewConfUser.Items.Clear();
            adminInfo.reset();
            commonInfo.reset();
        }

        /// <summary>
        /// Installs the info panel, then loads the strings. The department column is hidden from
        /// the start, matching listViewConfUser_ColumnWidthChanged.
        /// </summary>
        private void ConferenceDialogInfo_Load(object sender, EventArgs e)
        {
            InitialConfAdminInfoPanel();
            ChangeLanguage();
            if (listViewConfUser.Columns.Count >= 5)
            {
                listViewConfUser.Columns[5].Width = 0;
            }
        }

        /// <summary>
        /// Reloads the localized strings; each ConvertString call takes a section, a key and a
        /// built-in text. ReadConvertString runs first and ChangeFont runs after most text is set.
        /// labelMembers gets its text after ChangeFont and then reuses it as its tooltip.
        /// strCurrentUser marks the current-user row, so a change here only reaches existing rows
        /// when displayConf rebuilds them.
        /// </summary>
        public void ChangeLanguage()
        {
            SelraRix.MultiLanguage.ReadConvertString(this);
            strCurrentUser = SelraRix.MultiLanguage.ConvertString("ConferenceDialogInfo", "CurrentUser", "当前用户");
            strApplyToSpeak = SelraRix.MultiLanguage.ConvertString("ConferenceDialogInfo", "ApplyToSpeak", "申请发言");
            strAllowToSpeak = SelraRix.MultiLanguage.ConvertString("ConferenceDialogInfo", "AllowToSpeak", "允许发言");
            strOverSpeak = SelraRix.MultiLanguage.ConvertString("ConferenceDialogInfo", "OverSpeak", "结束发言");
            strMakeSomebodyToSpeak = SelraRix.MultiLanguage.ConvertString("ConferenceDialogInfo", "MakeSomebodyToSpeak", "点名发言");
            strUserName = SelraRix.MultiLanguage.ConvertString("ConferenceDialogInfo", "strUserName", "用户名");
            strUserAlias = SelraRix.MultiLanguage.ConvertString("ConferenceDialogInfo", "strUserAlias", "用户别名");
            strRaiseConference = SelraRix.MultiLanguage.ConvertString("ConferenceAdminInfo", "RaiseConference", "发起会议");
            strStartConference = SelraRix.MultiLanguage.ConvertString("ConferenceAdminInfo", "StartConference", "开始会议");
            strEndConference = SelraRix.MultiLanguage.ConvertString("ConferenceAdminInfo", "EndConference", "结束会议");
            buttonInvite.Text = SelraRix.MultiLanguage.ConvertString("dialogInfo", "ToolStripMenuItemInvite.TSMI", "邀请成员");
            toolStripButtonInvite.ToolTipText = SelraRix.MultiLanguage.ConvertString("dialogInfo", "ToolStripMenuItemInvite.TSMI", "邀请成员");
            columnName.Text = strUserName;
            columnAlias.Text = strUserAlias;
            columnDepartment.Text = SelraRix.MultiLanguage.ConvertString("ConferenceDialogInfo", "strDepartment", "部门");
            strInviteJionConf = SelraRix.MultiLanguage.ConvertString("dialogInfo", "strInviteJionConf", "邀请加入会议");
            strShiftOutConf = SelraRix.MultiLanguage.ConvertString("dialogInfo", "strShiftOutConf", "移出会议");
            toolStripButtonRinging.ToolTipText = SelraRix.MultiLanguage.ConvertString("dialogInfo", "strStartRinging", "发起振铃提醒");
            if (commonInfo != null)
            {
                commonInfo.changeLanguage();
            }
            if (adminInfo != null)
            {
                adminInfo.changeLanguage();
            }
            SelraRix.MultiLanguage.ChangeFont(this);
            labelMembers.Text = SelraRix.MultiLanguage.ConvertString("ConferenceDialogInfo", "labelMembers", "用户列表");
            toolStripMenuItemModAlias.Text = strUserAlias;
            toolStripMenuItemDefaultConf.Text = SelraRix.MultiLanguage.ConvertString("ConferenceDialogInfo", "defaultConf", "默认会议");
            toolStripMenuItemShowUserInfo.Text = SelraRix.MultiLanguage.ConvertString("ConferenceDialogInfo", "showUserInfo", "查看用户信息");
            toolTip1.SetToolTip(labelMembers, labelMembers.Text);
        }

        private void buttonInvite_Click(object sender, EventArgs e)
        {
            showAddUserDialog();
        }

        /// <summary>
        /// Start/end lockout timer: a 1500 ms interval, firing once because its tick handler stops
        /// it.
        /// </summary>
        private void initialSendStartConference()
        {
            sendStartConferenceClock = new Timer();
            sendStartConferenceClock.Interval = 1500;
            sendStartConferenceClock.Tick += new EventHandler(sendStartConferenceClock_Tick);
        }

        /// <summary>
        /// Ends the lockout by clearing the flag and re-enabling both start/end buttons.
        /// </summary>
        private void sendStartConferenceClock_Tick(object sender, EventArgs e)
        {
            sendStartConferenceClock.Stop();
            isSendAlready = false;
            buttonStartEndLaunchConference.Enabled = true;
            toolStripButtonStartEndLaunchConference.Enabled = true;
        }

        /// <summary>
        /// Setting it to true disables both start/end buttons and starts the 1.5 s timer; setting
        /// it to false only re-enables them. Both click handlers refuse to send while it is true,
        /// so at most one start/stop command goes out per 1.5 s.
        /// </summary>
        private bool isSendAlready
        {
            get { return _isSendAlready; }
            set
            {
                _isSendAlready = value;
                buttonStartEndLaunchConference.Enabled = !value;
                toolStripButtonStartEndLaunchConference.Enabled = !value;
                if (value)
                {
                    sendStartConferenceClock.Start();
                }
            }
        }

        /// <summary>
        /// Toggles by status: Started sends ConfStop, Stopped sends ConfStart, and any other status
        /// sends nothing. Needs m_currentConf set.
        /// </summary>
        private void startConference()
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            if (m_currentConf.status == Conference.Conf.Status.Started)
            {
                SelraRix.BVSDKAdapter.ManagedLayer_ConfStop(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id));
            }
            else if (m_currentConf.status == Conference.Conf.Status.Stopped)
            {
                SelraRix.BVSDKAdapter.ManagedLayer_ConfStart(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id));
            }
        }

        /// <summary>
        /// Discussion groups toggle start and stop. Chairman conferences with bAutoStart always
        /// send ConfStart and otherwise toggle. In both modes the lockout begins after sending;
        /// other modes send nothing and set no lockout.
        /// </summary>
        private void startEndLaunchConference()
        {
            if (m_currentConf.mode == Conference.Conf.Mode.DiscussionGroup)
            {
                startConference();
                isSendAlready = true;
            }
            else if (m_currentConf.mode == Conference.Conf.Mode.Chairman)
            {
                if (m_currentConf.bAutoStart)
                {
                    SelraRix.BVSDKAdapter.ManagedLayer_ConfStart(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id));
                }
                else
                {
                    startConference();
                }
                isSendAlready = true;
            }
        }

        /// <summary>
        /// The hidden start/end button shares the toolbar button's logic and lockout.
        /// </summary>
        private void buttonStartEndLaunchConference_Click(object sender, EventArgs e)
        {
            if (isSendAlready || m_currentConf == null)
            {
                return;
            }
            startEndLaunchConference();
        }

        /// <summary>
        /// Builds a client row's name text: the directory name, or, when a conf is given, the
        /// not-linked user's name; then the account in parentheses; then the applier id in angle
        /// brackets while the user is online. For name N, account acc and applyID 7, online gives
        /// N(acc)&lt;7&gt; and offline gives N(acc); an unknown user gives (acc). findItem relies
        /// on GetCuUsrAccountFromText reading the account back from this text.
        /// </summary>
        private string getCuItemText(Conference.User user, Conference.Conf conf = null)
        {
            string name = "";
            SelraRix.UserGroupInfo.UserInfo userInfo = m_globalParam.userGroupInfo.getUser(user.cuUserName);
            if (userInfo != null)
            {
                name = userInfo.Name;
            }
            else if (conf != null)
            {
                SelraRix.UserGroupInfo.UserInfo notLinkUser = m_globalParam.userGroupInfo.FindNotLinkUser(user.cuUserName);
                if (notLinkUser != null)
                {
                    name = notLinkUser.Name;
                }
            }
            if (user.StatusCode != 0)
            {
                return name + "(" + user.cuUserName + ")<" + user.applyID.ToString() + ">";
            }
            return name + "(" + user.cuUserName + ")";
        }

        private void toolStripButtonStartEndLaunchConference_Click(object sender, EventArgs e)
        {
            if (isSendAlready || m_currentConf == null)
            {
                return;
            }
            startEndLaunchConference();
        }

        private void toolStripButtonInvite_Click(object sender, EventArgs e)
        {
            showAddUserDialog();
        }

        /// <summary>
        /// Adds the logged-in user to the conference, with the session's ip and port joined as
        /// host:port. The allowed media direction uses the same bits as the listen (8) and speak
        /// (4) toggles: 12 = 8 | 4 in a discussion group, 8 alone in Chairman mode, and 0 in any
        /// other mode.
        /// </summary>
        private void toolStripButtonInviteYourself_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null || m_currentConf == null)
            {
                return;
            }
            SelraRix.GARNEMEX_Conf_Participator_Info info = new SelraRix.GARNEMEX_Conf_Participator_Info();
            info.szID = m_globalParam.garnemexSession.DefaultSession.cuId;
            info.szAddr = m_globalParam.garnemexSession.DefaultSession.ip + ":" + m_globalParam.garnemexSession.DefaultSession.port.ToString();
            info.szUserName = m_globalParam.currentUser.id;
            info.iApplierID = m_globalParam.garnemexSession.DefaultSession.applyId;
            info.iStatus = -1;
            info.iPower = 3;
            if (m_currentConf.mode == Conference.Conf.Mode.DiscussionGroup)
            {
                info.iAllowedMediaDir = 12;
            }
            else if (m_currentConf.mode == Conference.Conf.Mode.Chairman)
            {
                info.iAllowedMediaDir = 8;
            }
            info.iVolume = 128;
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Conf_Participator_Info)));
            Marshal.StructureToPtr(info, ptr, false);
            if (!SelraRix.BVSDKAdapter.SUCCEEDED(SelraRix.BVSDKAdapter.ManagedLayer_ConfAddParticipator(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentConf.id), ptr, 1)))
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// Shows or hides only toolStripButtonInviteYourself.
        /// </summary>
        public void inviteYourselfAndMonitorIsVisible(bool bVisible)
        {
            toolStripButtonInviteYourself.Visible = bVisible;
        }

        /// <summary>
        /// Opens one user-info window at a time through the shared formShowUserInfo slot, which is
        /// cleared after the modal window closes. A cached directory record is shown at once;
        /// otherwise a bare record holding just the account is created. In both cases a query
        /// command goes out immediately through netCmdSender, and the user's default conference is
        /// requested before the window opens.
        /// </summary>
        private void searchUserInfo()
        {
            if (m_globalParam.formShowUserInfo != null)
            {
                return;
            }
            m_globalParam.formShowUserInfo = new FormShowUserInfo(m_currentUser.cuUserName);
            SelraRix.UserGroupInfo.UserInfo userInfo = m_globalParam.userGroupInfo.getUser(m_currentUser.cuUserName);
            if (userInfo != null)
            {
                m_globalParam.formShowUserInfo.showUserInfo(userInfo);
            }
            else
            {
                userInfo = new SelraRix.UserGroupInfo.UserInfo(m_currentUser.cuUserName);
            }
            SelraRix.NetworkCmdSend.NetCommand command = new SelraRix.NetworkCmdSend.NetCommand();
            command.commandType = 4099;
            command.commandOper = -2;
            command.commandData = userInfo;
            command.sendFunction = new SelraRix.NetworkCmdSend.NetCommand.SndCommandFunc(m_globalParam.userGroupInfo.queryUserInfoProc);
            m_globalParam.netCmdSender.sendCmdImmediate(command);
            GetConfParticipatorDefaultConf(m_currentUser.cuUserName);
            m_globalParam.formShowUserInfo.ShowDialog();
            m_globalParam.formShowUserInfo = null;
        }

        private void toolStripMenuItemShowUserInfo_Click(object sender, EventArgs e)
        {
            searchUserInfo();
        }

        private void toolStripMenuItemShowUserInfo2_Click(object sender, EventArgs e)
        {
            searchUserInfo();
        }

        /// <summary>
        /// A double-click opens user info for client rows and device info for device rows. Matching
        /// follows listviewConfUser_MouseUp: a client needs account and PID to match and stops the
        /// search, while a device matches on id alone and the search goes on.
        /// </summary>
        private void listViewConfUser_DoubleClick(object sender, EventArgs e)
        {
            ListViewItem selectedItem = null;
            m_currentUser = null;
            if (listViewConfUser.SelectedItems.Count == 0)
            {
                return;
            }
            selectedItem = listViewConfUser.SelectedItems[0];
            if (selectedItem == null || m_currentConf == null)
            {
                return;
            }
            foreach (Conference.User user in m_currentConf.userList)
            {
                if (!user.id.Equals(selectedItem.Name, StringComparison.CurrentCultureIgnoreCase))
                {
                    continue;
                }
                if (user.type == Conference.User.Type.Client)
                {
                    bool matched;
                    if (selectedItem.SubItems[3].Text.Equals(strCurrentUser))
                    {
                        matched = user.cuUserName.Equals(m_globalParam.currentUser.id, StringComparison.CurrentCultureIgnoreCase);
                    }
                    else
                    {
                        matched = Conference.User.GetCuUsrAccountFromText(selectedItem.SubItems[3].Text).Equals(user.cuUserName, StringComparison.CurrentCultureIgnoreCase);
                    }
                    if (matched && user.PID == (int)selectedItem.SubItems[3].Tag)
                    {
                        m_currentUser = user;
                        break;
                    }
                }
                else if (user.type == Conference.User.Type.Pu)
                {
                    m_currentUser = user;
                }
            }
            if (m_currentUser == null)
            {
                return;
            }
            if (m_currentUser.type == Conference.User.Type.Client)
            {
                searchUserInfo();
            }
            else if (m_currentUser.type == Conference.User.Type.Pu)
            {
                searchPUInfo();
            }
        }

        /// <summary>
        /// Prepends the group path to name, walking parents up to the root; each level uses its
        /// abbreviation when set and its name otherwise. For Leaf (abbreviated L) under Mid under
        /// Root, '' becomes L, then ' / L', Mid / L, ' / Mid / L', and finally Root / Mid / L.
        /// </summary>
        private void GetPreGroupName(SelraRix.UserGroupInfo.GroupInfo parentGroup, ref string name)
        {
            if (parentGroup == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(parentGroup.Abbreviation))
            {
                name = name.Insert(0, parentGroup.Name);
            }
            else
            {
                name = name.Insert(0, parentGroup.Abbreviation);
            }
            if (parentGroup.parentInfo != null)
            {
                name = name.Insert(0, " / ");
                GetPreGroupName(parentGroup.parentInfo, ref name);
            }
        }

        /// <summary>
        /// Returns the department path for an account, or an empty string when the user or its
        /// group is unknown. displayConf and onUserJoint call it only for clients.
        /// </summary>
        private string GetDepartment(string userAccount)
        {
            string department = "";
            SelraRix.UserGroupInfo.UserInfo userInfo = m_globalParam.userGroupInfo.getUser(userAccount);
            if (userInfo != null && userInfo.groupInfo != null)
            {
                GetPreGroupName(userInfo.groupInfo, ref department);
            }
            return department;
        }

        /// <summary>
        /// Returns the name text of the first row whose speak tag is set, which is strCurrentUser
        /// for the user's own row. Returns empty when no conference is shown, in a discussion
        /// group, or when nobody is speaking.
        /// </summary>
        public string FindConfSpeakPeople()
        {
            string speaker = "";
            if (m_currentConf != null && m_currentConf.mode != Conference.Conf.Mode.DiscussionGroup)
            {
                foreach (ListViewItem item in listViewConfUser.Items)
                {
                    if ((bool)item.SubItems[2].Tag)
                    {
                        speaker = item.SubItems[3].Text;
                        break;
                    }
                }
            }
            return speaker;
        }

        /// <summary>
        /// Sends the default-conference change, then flips the check locally without waiting for a
        /// reply.
        /// </summary>
        private void toolStripMenuItemDefaultConf_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null || m_currentUser == null)
            {
                return;
            }
            SetConfParticipatorDefaultConf();
            toolStripMenuItemDefaultConf.Checked = !toolStripMenuItemDefaultConf.Checked;
        }

        /// <summary>
        /// Same as toolStripMenuItemDefaultConf_Click, for the menu used on other participants'
        /// rows.
        /// </summary>
        private void toolStripMenuItemDefaultConf2_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null || m_currentUser == null)
            {
                return;
            }
            SetConfParticipatorDefaultConf();
            toolStripMenuItemDefaultConf2.Checked = !toolStripMenuItemDefaultConf2.Checked;
        }

        /// <summary>
        /// Toggles the selected participant's default conference according to its current
        /// DefaultConf flag. When the flag is not set, it sends this conference's id and name with
        /// 1; when it is set, it sends a null pointer and 0. Clients are addressed by account and
        /// devices by id.
        /// </summary>
        private void SetConfParticipatorDefaultConf()
        {
            IntPtr ptr = IntPtr.Zero;
            int set = 0;
            if (!m_currentUser.DefaultConf)
            {
                ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Conf_BaseInfo)));
                SelraRix.GARNEMEX_Conf_BaseInfo baseInfo = new SelraRix.GARNEMEX_Conf_BaseInfo();
                baseInfo.szID = m_currentConf.id;
                baseInfo.szName = m_currentConf.name;
                Marshal.StructureToPtr(baseInfo, ptr, false);
                set = 1;
            }
            string targetId = "";
            if (m_currentUser.type == Conference.User.Type.Client)
            {
                targetId = m_currentUser.cuUserName;
            }
            else
            {
                targetId = m_currentUser.id;
            }
            if (!SelraRix.BVSDKAdapter.SUCCEEDED(SelraRix.BVSDKAdapter.ManagedLayer_SetConfParticipatorDefaultConf(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(targetId), ptr, set)))
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// Requests a participant's default conference by account or device id; a failed request
        /// shows a localized error message. The reply is not handled in this method.
        /// </summary>
        private void GetConfParticipatorDefaultConf(string szTargetID)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            if (!SelraRix.BVSDKAdapter.SUCCEEDED(SelraRix.BVSDKAdapter.ManagedLayer_CuGetConfParticipatorDefaultConf(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(szTargetID))))
            {
                string message = SelraRix.MultiLanguage.ConvertDynamicString("获取成员默认会议失败");
                m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(message), (SelraRix.CuToInterface.SHOW_MSG_TYPE)1);
            }
        }

        /// <summary>
        /// Device counterpart of searchUserInfo: one window at a time, shown with the session's
        /// device name when it is known and otherwise with the id in both fields.
        /// </summary>
        private void searchPUInfo()
        {
            if (m_globalParam.formShowPUInfo != null || m_currentUser == null)
            {
                return;
            }
            m_globalParam.formShowPUInfo = new FormShowPUInfo(m_currentUser.id);
            SelraRix.CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, m_currentUser.id);
            if (pu != null)
            {
                m_globalParam.formShowPUInfo.ShowPUInfo(pu.id, pu.Name);
            }
            else
            {
                m_globalParam.formShowPUInfo.ShowPUInfo(m_currentUser.id, m_currentUser.id);
            }
            GetConfParticipatorDefaultConf(m_currentUser.id);
            m_globalParam.formShowPUInfo.ShowDialog();
            m_globalParam.formShowPUInfo = null;
        }

        private void toolStripMenuItemShowPUInfo_Click(object sender, EventArgs e)
        {
            searchPUInfo();
        }

        /// <summary>
        /// Sends invite or shift-out for the selected participant in its own conference
        /// (parent.id). The method code follows the same status rule as the menu label in
        /// showUserContextMenu: one value while in seat or speaking, the other otherwise. Devices
        /// send an empty user name.
        /// </summary>
        private void TSMIInviteJoinOrShiftOutConf_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SelraRix.GARNEMEX_Conf_Participator_Invite)));
            int method = 0;
            SelraRix.GARNEMEX_Conf_Participator_Invite invite = new SelraRix.GARNEMEX_Conf_Participator_Invite();
            invite.szID = m_currentUser.id;
            if (m_currentUser.type == Conference.User.Type.Client)
            {
                invite.szUserName = m_currentUser.cuUserName;
            }
            else if (m_currentUser.type == Conference.User.Type.Pu)
            {
                invite.szUserName = "";
            }
            invite.iPID = m_currentUser.PID;
            Marshal.StructureToPtr(invite, ptr, false);
            if (m_currentUser.UserStatus == Conference.User.Status.INSEAT || m_currentUser.UserStatus == Conference.User.Status.SPEAKING)
            {
                method = 140818;
            }
            else
            {
                method = 140817;
            }
            if (!SelraRix.BVSDKAdapter.SUCCEEDED(SelraRix.BVSDKAdapter.ManagedLayer_InviteJionOrShiftOutConf(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(m_currentUser.parent.id), ptr, method)))
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// Hands the selected participant to the point-to-point talk window when one exists.
        /// </summary>
        private void toolStripMenuItemSendP2PMsg_Click(object sender, EventArgs e)
        {
            if (m_globalParam.p2pTalk != null)
            {
                m_globalParam.p2pTalk.Conf_P2PTalk(m_currentUser);
            }
        }

        /// <summary>
        /// Alternates between starting and ending ringing through conferenceRight and swaps the
        /// icon and tooltip to match; m_hasSendInitiateRingingCmd records which command was last
        /// sent. Each click starts a 1.5 s lockout through SendRingingAlready.
        /// </summary>
        private void toolStripButtonRinging_Click(object sender, EventArgs e)
        {
            if (SendRingingAlready || m_currentConf == null)
            {
                return;
            }
            if (!m_hasSendInitiateRingingCmd)
            {
                m_globalParam.conferenceRight.SendRingingCmd(true);
                toolStripButtonRinging.ToolTipText = SelraRix.MultiLanguage.ConvertString("ConferenceDialogInfo", "strEndRinging", "结束振铃提醒");
                toolStripButtonRinging.Image = global::EvneTra.Properties.Resources.endRinging;
                SendRingingAlready = true;
                m_hasSendInitiateRingingCmd = true;
            }
            else
            {
                m_globalParam.conferenceRight.SendRingingCmd(false);
                toolStripButtonRinging.ToolTipText = SelraRix.MultiLanguage.ConvertString("dialogInfo", "strStartRinging", "发起振铃提醒");
                toolStripButtonRinging.Image = global::EvneTra.Properties.Resources.Ringing;
                SendRingingAlready = true;
                m_hasSendInitiateRingingCmd = false;
            }
        }

        /// <summary>
        /// Ringing lockout timer: a 1500 ms interval, firing once because its tick handler stops
        /// it.
        /// </summary>
        private void initialSendRingingClock()
        {
            m_sendRingingClock = new Timer();
            m_sendRingingClock.Interval = 1500;
            m_sendRingingClock.Tick += new EventHandler(sendRingingClock_Tick);
        }

        private void sendRingingClock_Tick(object sender, EventArgs e)
        {
            m_sendRingingClock.Stop();
            SendRingingAlready = false;
            toolStripButtonRinging.Enabled = true;
        }

        /// <summary>
        /// Same lockout pattern as isSendAlready, for the ringing button only.
        /// </summary>
        private bool SendRingingAlready
        {
            get { return m_SendRingingAlready; }
            set
            {
                m_SendRingingAlready = value;
                toolStripButtonRinging.Enabled = !value;
                if (value)
                {
                    m_sendRingingClock.Start();
                }
            }
        }

        /// <summary>
        /// General-call view: hides the start/end and ringing buttons and lets adminInfo hide its
        /// own parts.
        /// </summary>
        public void GeneralCallHiddenInterface()
        {
            toolStripButtonStartEndLaunchConference.Visible = false;
            toolStripButtonRinging.Visible = false;
            adminInfo.GeneralCallHiddenInterface();
        }
    }
}
