/*
 * Holds three left-side panels of a management UI that share one ManagerGlobalParam for the
 * session, the pages and the command sender. UserManageLeftSetting draws the group and user tree
 * from userGroupInfo and swaps the matching page into panelMainPage. It also sends query, add and
 * delete commands through netCmdSender, and handles replies in onGetUserInfo, onGetGroupInfo and
 * onControlResult, the last of which reloads the group list. ShowOnlineUserList requests the
 * online users, fills its list from the reply and sends kick-out commands. LogManageLeftSetting
 * turns the chosen tab, combo entry and LogFilter into a search request, copies it into unmanaged
 * memory and calls the log search; the result page asks for further batches through sendRequire.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.UserGroupInfo;
using static SelraRix.NetworkCmdSend;

namespace ElleVo
{
    /// <summary>
    /// 用户管理：群组与用户树。点用户显示用户页，点群组显示群组页；右键新建用户、删除用户、新建群组、删除群组，
    /// 上方的按钮显示在线用户
    /// </summary>
    public class UserManageLeftSetting : UserControl
    {
        /// <summary>
        /// Every piece of shared state used below comes from here: user and group data, page
        /// instances, session lookup and the command sender.
        /// </summary>
        private ManagerGlobalParam m_globalParam;
        private TreeView treeViewUser;
        private Button buttonOnlineUser;
        private ContextMenuStrip contextMenuStripUser;
        private ToolStripMenuItem toolStripMenuItemAddUser;
        private ToolStripMenuItem toolStripMenuItemDelUser;
        private ToolStripMenuItem toolStripMenuItemAddGroup;
        private ToolStripMenuItem toolStripMenuItemDelGroup;

        public UserManageLeftSetting(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            treeViewUser = new TreeView();
            treeViewUser.Name = "treeViewUser";
            treeViewUser.Dock = DockStyle.Fill;
            // With HideSelection off, the selected node stays highlighted while focus is on the
            // main page or the context menu.
            treeViewUser.HideSelection = false;
            treeViewUser.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeViewUser_NodeMouseClick);
            buttonOnlineUser = new Button();
            buttonOnlineUser.Name = "buttonOnlineUser";
            buttonOnlineUser.Text = "在线用户";
            buttonOnlineUser.Dock = DockStyle.Top;
            buttonOnlineUser.Click += new EventHandler(buttonOnlineUser_Click);
            contextMenuStripUser = new ContextMenuStrip();
            toolStripMenuItemAddUser = new ToolStripMenuItem("新建用户...", null, toolStripMenuItemAddUser_Click);
            toolStripMenuItemAddUser.Name = "toolStripMenuItemAddUser";
            toolStripMenuItemDelUser = new ToolStripMenuItem("删除用户", null, toolStripMenuItemDelUser_Click);
            toolStripMenuItemDelUser.Name = "toolStripMenuItemDelUser";
            toolStripMenuItemAddGroup = new ToolStripMenuItem("新建群组...", null, toolStripMenuItemAddGroup_Click);
            toolStripMenuItemAddGroup.Name = "toolStripMenuItemAddGroup";
            toolStripMenuItemDelGroup = new ToolStripMenuItem("删除群组", null, toolStripMenuItemDelGroup_Click);
            toolStripMenuItemDelGroup.Name = "toolStripMenuItemDelGroup";
            // Whether each of the four entries is enabled is decided on every opening in
            // contextMenuStripUser_Opening, not here.
            contextMenuStripUser.Items.AddRange(new ToolStripItem[] { toolStripMenuItemAddUser, toolStripMenuItemDelUser, toolStripMenuItemAddGroup, toolStripMenuItemDelGroup });
            treeViewUser.ContextMenuStrip = contextMenuStripUser;
            contextMenuStripUser.Opening += new System.ComponentModel.CancelEventHandler(contextMenuStripUser_Opening);
            this.Controls.Add(treeViewUser);
            // Added after the filled tree so that WinForms docks it first along the top edge; with
            // the two Add calls reversed, the tree would cover the button.
            this.Controls.Add(buttonOnlineUser);
            this.Name = "UserManageLeftSetting";
            MultiLanguage.ReadConvertString(this);
        }

        /// <summary>
        /// 按服务器的群组结构重建用户树，保留选中的节点
        /// </summary>
        public void showUserTree()
        {
            // Nodes are keyed by group or user id (see addGroupNode), so the selection is
            // remembered by key and searched for again after the rebuild; if no node carries that
            // key any more, the old selection is not restored.
            string selected = treeViewUser.SelectedNode == null ? null : treeViewUser.SelectedNode.Name;
            // BeginUpdate and EndUpdate suppress repainting while the whole tree is cleared and
            // rebuilt.
            treeViewUser.BeginUpdate();
            treeViewUser.Nodes.Clear();
            foreach (GroupInfo group in m_globalParam.userGroupInfo.m_groupList)
            {
                addGroupNode(treeViewUser.Nodes, group);
            }
            treeViewUser.ExpandAll();
            treeViewUser.EndUpdate();
            if (selected != null)
            {
                // Find searches every level. Groups and users share one key space, so if a group
                // and a user have the same id, the first match in tree order is selected.
                TreeNode[] nodes = treeViewUser.Nodes.Find(selected, true);
                if (nodes.Length > 0)
                {
                    treeViewUser.SelectedNode = nodes[0];
                }
            }
        }

        /// <summary>
        /// Recursive: each group node holds first its child groups, then its users, to any depth.
        /// Tag keeps the GroupInfo or UserInfo object, and the handlers below tell node kinds apart
        /// by that type.
        /// </summary>
        private void addGroupNode(TreeNodeCollection nodes, GroupInfo group)
        {
            TreeNode groupNode = nodes.Add(group.id, group.Name);
            groupNode.Tag = group;
            foreach (GroupInfo child in group.childGroupList)
            {
                addGroupNode(groupNode.Nodes, child);
            }
            foreach (UserInfo user in group.userList)
            {
                // User nodes read "name(id)", e.g. name "Guard" with id "u01" shows "Guard(u01)",
                // while the key stays the bare id.
                TreeNode userNode = groupNode.Nodes.Add(user.id, user.Name + "(" + user.id + ")");
                userNode.Tag = user;
            }
        }

        /// <summary>
        /// 群组节点或用户节点：显示它的页，并向服务器要详细信息
        /// </summary>
        public void selectNode(TreeNode node)
        {
            // The selection is set first because onGetUserInfo and onGetGroupInfo show a reply
            // only while its node is still selected.
            treeViewUser.SelectedNode = node;
            NetCommand cmd = new NetCommand();
            cmd.commandOper = NetCommand.CMD_OPER_QUERY;
            cmd.commandData = node.Tag;
            // A user node gets the user-get command type and the user page. A group node shows the
            // group page at once with the tree's cached GroupInfo, then asks for details. A node
            // with any other tag sends nothing.
            if (node.Tag is UserInfo)
            {
                cmd.commandType = BVSDKAdapter.GARNEMEX_SUBMETHOD_UCFG_USER_GET;
                cmd.sendFunction = new NetCommand.SndCommandFunc(m_globalParam.userGroupInfo.queryUserInfoProc);
                showPage(m_globalParam.globalPage.userInfo);
            }
            else if (node.Tag is GroupInfo)
            {
                cmd.sendFunction = new NetCommand.SndCommandFunc(m_globalParam.userGroupInfo.queryGroupInfoProc);
                showPage(m_globalParam.globalPage.groupInfo);
                m_globalParam.globalPage.groupInfo.showGroupInfo((GroupInfo)node.Tag);
            }
            else
            {
                return;
            }
            // Nothing is returned here; onGetUserInfo and onGetGroupInfo display replies for the
            // node that is selected when they run.
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }

        /// <summary>
        /// The panel's content is replaced only when this page is not already on it, so selecting
        /// another node of the same kind keeps the page in place. Controls.Clear removes the old
        /// page without disposing it, which lets the same page instances be shown again.
        /// </summary>
        private void showPage(Control page)
        {
            if (!m_globalParam.globalPage.panelMainPage.Controls.Contains(page))
            {
                m_globalParam.globalPage.panelMainPage.Controls.Clear();
                page.Dock = DockStyle.Fill;
                m_globalParam.globalPage.panelMainPage.Controls.Add(page);
            }
        }

        private void treeViewUser_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A left click selects and loads the node. Any other button only moves the selection,
            // so the context menu acts on the clicked node without loading its page.
            if (e.Button == MouseButtons.Left)
            {
                selectNode(e.Node);
            }
            else
            {
                treeViewUser.SelectedNode = e.Node;
            }
        }

        public void onGetUserInfo(UserInfo userInfo)
        {
            TreeNode node = treeViewUser.SelectedNode;
            // Drops replies for a user who is no longer selected, e.g. when another node was
            // clicked before the answer came back.
            if (node != null && node.Tag is UserInfo && ((UserInfo)node.Tag).id == userInfo.id)
            {
                m_globalParam.globalPage.userInfo.showUserInfo(userInfo);
            }
        }

        public void onGetGroupInfo(GroupInfo groupInfo)
        {
            TreeNode node = treeViewUser.SelectedNode;
            // Same filter as onGetUserInfo, comparing group ids instead.
            if (node != null && node.Tag is GroupInfo && ((GroupInfo)node.Tag).id == groupInfo.id)
            {
                m_globalParam.globalPage.groupInfo.showGroupInfo(groupInfo);
            }
        }

        /// <summary>
        /// 增删改用户、群组的结果：重新获取群组和用户
        /// </summary>
        public void onControlResult(string id, int result)
        {
            // A failure only adds a message naming the id; the group list is reloaded either way,
            // so the tree follows the server's state.
            if (!BVSDKAdapter.SUCCEEDED(result))
            {
                m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "操作失败: ") + id), CuToInterface.SHOW_MSG_TYPE.SHOW);
            }
            // Without a default session there is nothing to reload from, and the tree is left as
            // it is.
            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                m_globalParam.interfaceAdapter.getGroupList(m_globalParam.garnemexSession.DefaultSession);
            }
        }

        private void contextMenuStripUser_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Mono opens the menu before NodeMouseClick: the node under the mouse is selected here
            TreeNode node = treeViewUser.GetNodeAt(treeViewUser.PointToClient(Cursor.Position)) ?? treeViewUser.SelectedNode;
            treeViewUser.SelectedNode = node;
            // Add user, add group and delete group need a group node, and delete user needs a user
            // node; on empty space with no selection all four are disabled.
            toolStripMenuItemAddUser.Enabled = node != null && node.Tag is GroupInfo;
            toolStripMenuItemAddGroup.Enabled = node != null && node.Tag is GroupInfo;
            toolStripMenuItemDelGroup.Enabled = node != null && node.Tag is GroupInfo;
            toolStripMenuItemDelUser.Enabled = node != null && node.Tag is UserInfo;
        }

        private void toolStripMenuItemAddUser_Click(object sender, EventArgs e)
        {
            // Reads the selection that the Opening handler set, so the command acts on the node
            // under the mouse when the menu opened.
            GroupInfo group = treeViewUser.SelectedNode == null ? null : treeViewUser.SelectedNode.Tag as GroupInfo;
            if (group == null)
            {
                return;
            }
            // The add-user dialog receives the target group and is disposed when closed; its
            // dialog result is not checked here.
            using (UserControlMnager.FormAddUser form = new UserControlMnager.FormAddUser(m_globalParam, group))
            {
                form.ShowDialog();
            }
        }

        private void toolStripMenuItemDelUser_Click(object sender, EventArgs e)
        {
            UserInfo user = treeViewUser.SelectedNode == null ? null : treeViewUser.SelectedNode.Tag as UserInfo;
            // Nothing is sent unless a user node is selected and OK is confirmed in the warning
            // box, which shows the user id.
            if (user == null || CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "确认删除用户") + user.id + "?",
                MessageBoxIcon.Warning, MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                return;
            }
            NetCommand cmd = new NetCommand();
            cmd.commandOper = -1;
            cmd.commandData = user;
            // The UserInfo object itself travels as commandData to delUserInfoProc.
            cmd.sendFunction = new NetCommand.SndCommandFunc(m_globalParam.userGroupInfo.delUserInfoProc);
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }

        private void toolStripMenuItemAddGroup_Click(object sender, EventArgs e)
        {
            // With no group selected, parent is null and the new group is sent with an empty
            // sParentId.
            GroupInfo parent = treeViewUser.SelectedNode == null ? null : treeViewUser.SelectedNode.Tag as GroupInfo;
            using (UserControlMnager.FormAddGroup form = new UserControlMnager.FormAddGroup())
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // The struct is filled from the dialog and copied to unmanaged memory. The pointer
                // travels in userData, while commandData carries only the new group id.
                GARNEMEX_UCFG_UserGroupInfo group = default(GARNEMEX_UCFG_UserGroupInfo);
                group.sId = form.GroupId;
                group.sName = form.GroupName;
                group.sDescription = form.GroupDescription;
                group.sParentId = parent == null ? "" : parent.id;
                // The unmanaged block goes with the command in userData; this method does not free
                // it.
                IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(group));
                Marshal.StructureToPtr(group, ptr, false);
                NetCommand cmd = new NetCommand();
                cmd.commandOper = -1;
                cmd.commandData = group.sId;
                cmd.userData = ptr;
                cmd.sendFunction = new NetCommand.SndCommandFunc(m_globalParam.userGroupInfo.addGroupInfoProc);
                m_globalParam.netCmdSender.sendCmdImmediate(cmd);
            }
        }

        private void toolStripMenuItemDelGroup_Click(object sender, EventArgs e)
        {
            GroupInfo group = treeViewUser.SelectedNode == null ? null : treeViewUser.SelectedNode.Tag as GroupInfo;
            // Same confirmation pattern as deleting a user, but the prompt shows the group name
            // instead of its id.
            if (group == null || CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "确认删除群组") + group.Name + "?",
                MessageBoxIcon.Warning, MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                return;
            }
            NetCommand cmd = new NetCommand();
            cmd.commandOper = -1;
            cmd.commandData = group;
            cmd.sendFunction = new NetCommand.SndCommandFunc(m_globalParam.userGroupInfo.delGroupInfoProc);
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }

        /// <summary>
        /// 显示在线用户页并获取在线用户列表
        /// </summary>
        private void buttonOnlineUser_Click(object sender, EventArgs e)
        {
            // The page is shown first and the list requested after. Without a default session
            // getOnlineUserList sends nothing, and the page keeps its previous rows.
            showPage(m_globalParam.globalPage.OnlineUserInfo);
            m_globalParam.globalPage.OnlineUserInfo.getOnlineUserList();
        }
    }

    /// <summary>
    /// 在线用户列表，选中后可踢出
    /// </summary>
    public class ShowOnlineUserList : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private ListView listViewOnline;
        private Button buttonKickOut;

        /// <summary>
        /// Three columns: user id, address and the session's applier id; the kick button docks
        /// below the list.
        /// </summary>
        public ShowOnlineUserList(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            listViewOnline = new ListView();
            listViewOnline.Name = "listViewOnline";
            listViewOnline.Dock = DockStyle.Fill;
            listViewOnline.View = View.Details;
            listViewOnline.FullRowSelect = true;
            listViewOnline.Columns.Add(MultiLanguage.ConvertString("ShowOnlineUserList", "UserId", "用户"), 160);
            listViewOnline.Columns.Add(MultiLanguage.ConvertString("ShowOnlineUserList", "Addr", "地址"), 200);
            listViewOnline.Columns.Add(MultiLanguage.ConvertString("ShowOnlineUserList", "ApplierId", "会话"), 80);
            buttonKickOut = new Button();
            buttonKickOut.Name = "buttonKickOut";
            buttonKickOut.Text = "踢出";
            buttonKickOut.Dock = DockStyle.Bottom;
            buttonKickOut.Click += new EventHandler(buttonKickOut_Click);
            this.Controls.Add(listViewOnline);
            // Added after the filled list so the button is docked first along the bottom edge.
            this.Controls.Add(buttonKickOut);
            this.Name = "ShowOnlineUserList";
            MultiLanguage.ReadConvertString(this);
        }

        /// <summary>
        /// Only sends the query; rows appear when onGetOnlineUserList is called with the reply.
        /// </summary>
        public void getOnlineUserList()
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            NetCommand cmd = new NetCommand();
            cmd.commandOper = NetCommand.CMD_OPER_QUERY;
            cmd.commandData = m_globalParam.garnemexSession.DefaultSession;
            cmd.sendFunction = new NetCommand.SndCommandFunc(m_globalParam.userGroupInfo.getOnLineUserListProc);
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }

        /// <summary>
        /// 在线用户（UserGroupInfo.OnlineUserInfo）
        /// </summary>
        public void onGetOnlineUserList(ArrayList userList)
        {
            // The list is rebuilt from scratch on each reply. userList must not be null, and
            // entries that are not OnlineUserInfo are skipped.
            listViewOnline.Items.Clear();
            foreach (object user in userList)
            {
                OnlineUserInfo online = user as OnlineUserInfo;
                if (online != null)
                {
                    ListViewItem item = new ListViewItem(new string[] { online.userId, online.addr, online.applierId.ToString() });
                    // Tag keeps the object so the kick button can read its user id and address.
                    item.Tag = online;
                    listViewOnline.Items.Add(item);
                }
            }
        }

        private void buttonKickOut_Click(object sender, EventArgs e)
        {
            // With several rows selected, only the first selected row is kicked.
            if (listViewOnline.SelectedItems.Count == 0)
            {
                return;
            }
            OnlineUserInfo online = (OnlineUserInfo)listViewOnline.SelectedItems[0].Tag;
            // The reason field holds the kick-out constant, and the user id plus address identify
            // the session. Like the add-group command, the struct is copied to unmanaged memory
            // and its pointer goes in userData.
            GARNEMEX_UCFG_Kickout kickout = new GARNEMEX_UCFG_Kickout();
            kickout.m_iReason = BVSDKAdapter.GARNEMEX_KICKOUT_REASON_KICKOUT;
            kickout.szSourceId = online.userId;
            kickout.sAddr = online.addr;
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(kickout));
            Marshal.StructureToPtr(kickout, ptr, false);
            NetCommand cmd = new NetCommand();
            cmd.commandOper = -1;
            cmd.commandData = online;
            cmd.userData = ptr;
            cmd.sendFunction = new NetCommand.SndCommandFunc(m_globalParam.userGroupInfo.kickOutOnlineUserProc);
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
            // A fresh list is requested right after the kick command is sent.
            getOnlineUserList();
        }
    }

    /// <summary>
    /// 日志查询：设备日志（设备登录、会话）和用户日志（用户登录、操作）两个标签，时间与对象过滤，查询结果在
    /// ShowLogQurryResult 中分页显示
    /// </summary>
    public class LogManageLeftSetting : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        /// <summary>
        /// LogFilter supplies the time range and target for every request, and backs StartTime and
        /// EndTime.
        /// </summary>
        private LogFilter logFilter;
        private TabControl tabControlLog;
        private TabPage tabPageDevice;
        private TabPage tabPageUser;
        private ComboBox comboBoxDeviceLog;
        private ComboBox comboBoxUserLog;
        private Button buttonQuery;
        private Button buttonMonthReport;
        /// <summary>
        /// Set just before the export dialog opens and cleared after it is disposed, so MonthExport
        /// is non-null only while that dialog is showing.
        /// </summary>
        private FormPuLoginLogMonthExportStatus m_monthExport;

        public LogManageLeftSetting(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            logFilter = new LogFilter();
            logFilter.Dock = DockStyle.Fill;
            logFilter.SetGlobalParam(globalParam);
            tabControlLog = new TabControl();
            tabControlLog.Name = "tabControlLog";
            tabControlLog.Dock = DockStyle.Top;
            // The fixed height of 60 leaves room for the tab headers and one combo box.
            tabControlLog.Height = 60;
            tabPageDevice = new TabPage("设备日志");
            tabPageDevice.Name = "tabPageDevice";
            tabPageUser = new TabPage("用户日志");
            tabPageUser.Name = "tabPageUser";
            // Index 0 of each combo maps to the login log in SearchType, and index 1 to the
            // session or operate log, so the order of items here must match that property.
            comboBoxDeviceLog = newCombo("comboBoxDeviceLog", new string[] { "设备登录日志", "会话日志" });
            comboBoxUserLog = newCombo("comboBoxUserLog", new string[] { "用户登录日志", "操作日志" });
            tabPageDevice.Controls.Add(comboBoxDeviceLog);
            tabPageUser.Controls.Add(comboBoxUserLog);
            tabControlLog.TabPages.Add(tabPageDevice);
            tabControlLog.TabPages.Add(tabPageUser);
            buttonQuery = new Button();
            buttonQuery.Name = "buttonQuery";
            buttonQuery.Text = "查询";
            buttonQuery.Dock = DockStyle.Bottom;
            buttonQuery.Click += new EventHandler(buttonQuery_Click);
            buttonMonthReport = new Button();
            buttonMonthReport.Name = "buttonMonthReport";
            buttonMonthReport.Text = "设备在线时长月度报表";
            buttonMonthReport.Dock = DockStyle.Bottom;
            buttonMonthReport.Click += new EventHandler(buttonMonthReport_Click);
            this.Controls.Add(logFilter);
            // Docking follows the reverse order of the Add calls, so logFilter, added first, fills
            // what the tabs and buttons leave.
            this.Controls.Add(tabControlLog);
            this.Controls.Add(buttonQuery);
            // Added last, so it is docked first at the very bottom, with the query button above
            // it.
            this.Controls.Add(buttonMonthReport);
            this.Name = "LogManageLeftSetting";
            MultiLanguage.ReadConvertString(this);
        }

        private static ComboBox newCombo(string name, string[] items)
        {
            ComboBox combo = new ComboBox();
            combo.Name = name;
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.Dock = DockStyle.Top;
            foreach (string item in items)
            {
                // Each item is translated with its Chinese text used as both key and fallback.
                combo.Items.Add(MultiLanguage.ConvertString("LogManageLeftSetting", item, item));
            }
            // Starting on the first entry means SearchType never sees index -1.
            combo.SelectedIndex = 0;
            return combo;
        }

        public DateTime StartTime
        {
            get { return logFilter.StartTime; }
        }

        public DateTime EndTime
        {
            get { return logFilter.EndTime; }
        }

        public bool IsDeviceTabPage
        {
            // Any tab other than the device tab counts as user logs.
            get { return tabControlLog.SelectedTab == tabPageDevice; }
        }

        /// <summary>
        /// 日志中的设备号对应的设备名称，找不到时为空
        /// </summary>
        public string searchPuid(string puId)
        {
            // Unlike ShowResource's puText, an unknown device yields "" rather than the id.
            CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, puId);
            return pu == null ? "" : pu.Name;
        }

        /// <summary>
        /// 当前标签和下拉框选中的日志类型
        /// </summary>
        public BVSDKAdapter.GARNEMEX_SEARCH_TYPE SearchType
        {
            get
            {
                if (IsDeviceTabPage)
                {
                    // E.g. the device tab with the session log (index 1) gives DIALOG, and the
                    // user tab with index 0 gives CULOGIN.
                    return comboBoxDeviceLog.SelectedIndex == 0 ? BVSDKAdapter.GARNEMEX_SEARCH_TYPE.PULOGIN : BVSDKAdapter.GARNEMEX_SEARCH_TYPE.DIALOG;
                }
                return comboBoxUserLog.SelectedIndex == 0 ? BVSDKAdapter.GARNEMEX_SEARCH_TYPE.CULOGIN : BVSDKAdapter.GARNEMEX_SEARCH_TYPE.OPERATE;
            }
        }

        private void buttonQuery_Click(object sender, EventArgs e)
        {
            query(SearchType);
        }

        /// <summary>
        /// 月度报表导出窗口打开时，设备登录日志的应答交给它
        /// </summary>
        public FormPuLoginLogMonthExportStatus MonthExport
        {
            get { return m_monthExport; }
        }

        /// <summary>
        /// 开始时间所在月份每台设备每天的在线时长导出到 .xls
        /// </summary>
        private void buttonMonthReport_Click(object sender, EventArgs e)
        {
            SaveFileDialog fileSaveDialog = new SaveFileDialog();
            // The suggested name is the button text followed by the start time formatted as
            // yyyy_MM, so the report covers that month.
            fileSaveDialog.FileName = buttonMonthReport.Text + StartTime.ToString("yyyy_MM");
            fileSaveDialog.Filter = "Excel 工作薄（*.xls）|*.xls";
            fileSaveDialog.RestoreDirectory = true;
            if (fileSaveDialog.ShowDialog() == DialogResult.OK)
            {
                exportMonthReport(fileSaveDialog.FileName);
            }
        }

        internal void exportMonthReport(string fileName)
        {
            m_monthExport = new FormPuLoginLogMonthExportStatus(m_globalParam, fileName);
            m_monthExport.ShowDialog();
            m_monthExport.Dispose();
            m_monthExport = null;
        }

        /// <summary>
        /// 清空该类日志的表格，显示结果页，请求第一批
        /// </summary>
        public void query(BVSDKAdapter.GARNEMEX_SEARCH_TYPE type)
        {
            ShowLogQurryResult result = m_globalParam.globalPage.logQurryResult;
            // Points the result page at this sendRequire, so its later page requests go through
            // the same filter and session.
            result.sendRequire = new ShowLogQurryResult.DeleSendRequire(sendRequire);
            // Only the table for the requested type is cleared; a type outside these four clears
            // none.
            switch (type)
            {
                case BVSDKAdapter.GARNEMEX_SEARCH_TYPE.PULOGIN: result.clearTable(ShowLogQurryResult.iType.PULOGINLOG); break;
                case BVSDKAdapter.GARNEMEX_SEARCH_TYPE.CULOGIN: result.clearTable(ShowLogQurryResult.iType.CULOGINLOG); break;
                case BVSDKAdapter.GARNEMEX_SEARCH_TYPE.OPERATE: result.clearTable(ShowLogQurryResult.iType.OPERATELOG); break;
                case BVSDKAdapter.GARNEMEX_SEARCH_TYPE.DIALOG: result.clearTable(ShowLogQurryResult.iType.DIALOGLOG); break;
            }
            ShowLogQurryResult.showLogQurryDisplay();
            // Resets to page 0 and asks for the first iCountPerResult entries, starting at
            // position 0.
            result.setICurrentPage(0);
            sendRequire(type, 0, result.iCountPerResult);
        }

        /// <summary>
        /// 一个字符数组都已分配（全零）的结构：未分配的数组在封送时不是空串
        /// </summary>
        internal static T blankStruct<T>() where T : struct
        {
            // Boxed into object so FieldInfo.SetValue changes this one copy; calling it on a plain
            // T variable would change a temporary box, and the change would be lost.
            object value = new T();
            foreach (System.Reflection.FieldInfo field in typeof(T).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
            {
                MarshalAsAttribute marshal = (MarshalAsAttribute)Attribute.GetCustomAttribute(field, typeof(MarshalAsAttribute));
                // Only byte[] fields with a positive SizeConst get an array, e.g. a field declared
                // with SizeConst 32 gets new byte[32]; all other fields keep their defaults.
                if (field.FieldType == typeof(byte[]) && marshal != null && marshal.SizeConst > 0)
                {
                    field.SetValue(value, new byte[marshal.SizeConst]);
                }
            }
            return (T)value;
        }

        /// <summary>
        /// 按时间范围（和选中的设备）请求一批日志，从第 position 条起 count 条
        /// </summary>
        public void sendRequire(BVSDKAdapter.GARNEMEX_SEARCH_TYPE type, int position, int count)
        {
            // Without a default session the method returns without sending anything or showing a
            // message.
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            // The filter is read on every call, so later batches use the controls' values at that
            // moment, not the values of the first query.
            LogFilter.FilterInfo filter = logFilter.getFilterInfo();
            object condition;
            switch (type)
            {
                case BVSDKAdapter.GARNEMEX_SEARCH_TYPE.PULOGIN:
                    // Each search type fills its own condition struct. PULOGIN and OPERATE also
                    // carry the filter target, while CULOGIN and DIALOG carry only the time range.
                    BVSearchLogAdapt.GARNEMEX_Search_PULoginLog puLogin = blankStruct<BVSearchLogAdapt.GARNEMEX_Search_PULoginLog>();
                    puLogin.puID = filter.target;
                    puLogin.iOnlineTime = filter.timeSlice.startTime;
                    puLogin.iOfflineTime = filter.timeSlice.endTime;
                    condition = puLogin;
                    break;
                case BVSDKAdapter.GARNEMEX_SEARCH_TYPE.CULOGIN:
                    BVSearchLogAdapt.GARNEMEX_Search_CULoginLog cuLogin = blankStruct<BVSearchLogAdapt.GARNEMEX_Search_CULoginLog>();
                    cuLogin.iOnlineTime = filter.timeSlice.startTime;
                    cuLogin.iOfflineTime = filter.timeSlice.endTime;
                    condition = cuLogin;
                    break;
                case BVSDKAdapter.GARNEMEX_SEARCH_TYPE.OPERATE:
                    BVSearchLogAdapt.GARNEMEX_Search_OperateLog operate = blankStruct<BVSearchLogAdapt.GARNEMEX_Search_OperateLog>();
                    operate.targetID = filter.target;
                    operate.iOperateTime = filter.timeSlice.startTime;
                    // the filter's end time goes where a found operation holds its result
                    operate.iResult = filter.timeSlice.endTime;
                    condition = operate;
                    break;
                // default covers DIALOG and any other value.
                default:
                    BVSearchLogAdapt.GARNEMEX_Search_DialogLog dialog = blankStruct<BVSearchLogAdapt.GARNEMEX_Search_DialogLog>();
                    dialog.iOpenTime = filter.timeSlice.startTime;
                    dialog.iCloseTime = filter.timeSlice.endTime;
                    condition = dialog;
                    break;
            }
            GARNEMEX_Search_Request req = new GARNEMEX_Search_Request();
            // The condition struct's bytes are copied into this pData buffer, so its size must not
            // exceed the buffer, or Marshal.Copy throws.
            req.pData = GARNEMEX_Search_Request.CreateDataArray();
            req.stSearchInfo = new GARNEMEX_SearchInfo();
            req.stSearchInfo.iType = (int)type;
            req.stSearchInfo.iPostition = position;
            req.stSearchInfo.iCount = count;
            // The size comes from the runtime type of the boxed condition, because its static type
            // is object.
            int size = Marshal.SizeOf(condition.GetType());
            IntPtr ptr = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(condition, ptr, false);
            Marshal.Copy(ptr, req.pData, 0, size);
            // The temporary block is freed right after copying; only the bytes in pData are used
            // afterwards.
            Marshal.FreeHGlobal(ptr);
            IntPtr requestPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Search_Request)));
            Marshal.StructureToPtr(req, requestPtr, false);
            // The search is called with the SDK handle and the default session's handle, and the
            // request block is freed as soon as the call returns.
            int ret = BVSearchLogAdapt.ManagedLayer_SearchLog(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, requestPtr);
            Marshal.FreeHGlobal(requestPtr);
            // Only a failed call is reported; an empty result produces no message here.
            if (!BVSDKAdapter.SUCCEEDED(ret))
            {
                m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "查询日志失败")), CuToInterface.SHOW_MSG_TYPE.SHOW);
            }
        }
    }
}
