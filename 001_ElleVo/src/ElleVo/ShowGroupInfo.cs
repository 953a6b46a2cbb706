/*
 * Shows one user group in editable boxes and sends the group's changes, bulk user imports and
 * device-resource imports to the server as network commands. showGroupInfo must run first: it sets
 * m_groupInfo, which the apply, export and device-import handlers read, and it resets the
 * device-auth tab pages and the two cached tree-node lists. When the manage or browse device tree
 * changes, getManagerTreeChangeDate and getBrowseTreeChangeDate store that tree's top-level nodes
 * and enable the apply button. On apply, the group's resource array is built from those cached
 * nodes, or from the group's stored resource list if neither cache has entries. Each send copies
 * structures into unmanaged memory and hands the pointer to the command sender as userData.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.NetworkCmdSend;
using static SelraRix.UserGroupInfo;
using ElleVo.CustomControls;

namespace ElleVo {
    public partial class ShowGroupInfo : System.Windows.Forms.UserControl {
        /// <summary>
        /// Group currently shown; set only by showGroupInfo and dereferenced by the apply, export
        /// and device-import paths.
        /// </summary>
        private GroupInfo m_groupInfo;
        private ManagerGlobalParam m_globalParam;
        /// <summary>
        /// Top-level nodes of the manage device tree as last reported, holding node references
        /// rather than copies; emptied by each showGroupInfo call.
        /// </summary>
        private ArrayList m_configDeviceTree;
        /// <summary>
        /// Top-level nodes of the browse device tree, filled and cleared the same way as the manage
        /// list; AddResourceToList reads their child channel nodes.
        /// </summary>
        private ArrayList m_browseDeviceTree;
        /// <summary>
        /// Background color that marks a channel node; AddResourceToList leaves out nodes with this
        /// color unless its group flag is set, and then takes only them.
        /// </summary>
        private Color GROUP_RESOURCE_COLOR = Color.Chocolate;
        /// <summary>
        /// Parent captured when the group is shown; its id becomes sParentId on apply, and stays
        /// unset when it is null.
        /// </summary>
        private GroupInfo currentParrentGroup;
        /// <summary>
        /// Whether the "group missing" warning is still shown during a user import; reset to true
        /// at each import and cleared when the user answers Cancel.
        /// </summary>
        private bool bShowWinMsgBox = true;
        /// <summary>
        /// While true, text edits do not enable apply; the first key press in an editable box
        /// clears it.
        /// </summary>
        public bool bAutoShow = false;
        /// <summary>
        /// Stores the shared parameters and builds the controls before the tooltip is attached to
        /// the import button.
        /// </summary>
        public ShowGroupInfo(ManagerGlobalParam global) {
            m_globalParam = global;
            InitializeComponent();
            m_configDeviceTree = new ArrayList();
            m_browseDeviceTree = new ArrayList();
            string strToolTip1 = MultiLanguage.ConvertString("ShowGroupInfo", "szToolTip1", "1.表头格式为PuID,ManageAuth,BrowseAuth逗号为英文");
            string strToolTip2 = MultiLanguage.ConvertString("ShowGroupInfo", "szToolTip2", "2.ManageAuth和BrowseAuth不填默认为true");
            string strToolTip3 = MultiLanguage.ConvertString("ShowGroupInfo", "szToolTip3", "3.文件后缀名为.csv");
            // The tooltip shows the first two localized lines joined by a newline.
            this.toolTipImport.SetToolTip(this.buttonImportDevSrc, strToolTip1 + "\n" + strToolTip2);
        }
        /// <summary>
        /// 显示用户组信息
        /// </summary>
        /// <param name="gi"></param>
        public void showGroupInfo(GroupInfo gi) {
            // Removing and then re-adding the device-auth pages gives every group shown here a
            // fresh set of pages of the GROUPINFO kind.
            m_globalParam.globalPage.deviceAuth.clearTabPages_DeviceAuth(this.tabControlBaseInfo);

            m_globalParam.globalPage.deviceAuth.addTabPages_DeviceAuth(this.tabControlBaseInfo, UserControlManagerType.GROUPINFO);
            // With both caches empty, apply sends the group's stored resources until a device tree
            // reports a change.
            m_configDeviceTree.Clear();
            m_browseDeviceTree.Clear();

            m_groupInfo = gi;
            textBoxGroupId.Text = gi.id;
            textBoxGroupName.Text = gi.name;
            textBoxDescription.Text = gi.description;
            // The read-only parent box shows the parent's id, or is empty for a top-level group.
            textBoxParentGroup.Text = gi.parentInfo != null ? gi.parentInfo.id : string.Empty;
            currentParrentGroup = gi.parentInfo != null ? gi.parentInfo : null;
            textBoxAbbreviation.Text = gi.Abbreviation;
            // Filling the boxes raises TextChanged, which enables apply unless bAutoShow is set;
            // turning it off here means loading a group alone never leaves apply enabled.
            buttonConfig.Enabled = false;
        }
        private void buttonResourceInfo_Click(object sender, System.EventArgs e) {
            // Opens a modal list of the group's resources and its PUs without permission.
            ShowResource pDlg = new ShowResource(m_groupInfo.resourceList, m_globalParam, m_groupInfo.noPermissionPu);
            pDlg.StartPosition = FormStartPosition.CenterParent;
            pDlg.ShowDialog();
        }
        private void ShowGroupInfo_Load(object sender, EventArgs e) {
            ChangeLanguage();
        }

        public virtual void ChangeLanguage() {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
        }

        private void tabControlBaseInfo_SelectedIndexChanged(object sender, EventArgs e) {
            // Group resources are loaded into the device-auth page every time that page becomes
            // the selected tab, and on no other tab change.
            if (this.tabControlBaseInfo.SelectedTab == this.m_globalParam.globalPage.deviceAuth.tabPageDeviceAuth) {
                 this.m_globalParam.globalPage.deviceAuth.addGroupBaseResource(m_groupInfo);
            }
        }

        /// <summary>
        /// 将PU、Channel资源写入点集合
        /// </summary>
        /// <param name="TriNode"></param>
        /// <param name="deviceList"></param>
        private void AddResourceToList(TriStateTreeNode TriNode, ref ArrayList deviceList, bool group = false) {
            // A null node or list, or a fully unchecked PU node, adds nothing.
            if (TriNode == null || deviceList == null) {
                return;
            }

            if (TriNode.CheckState == CheckState.Unchecked) {
                return;
            }

            bool bFind = false;
            for (int i = 0; i < deviceList.Count; i++) {
                // The entry is a struct value, so the copy changed here must be written back to
                // deviceList[i] or the list keeps the old one.
                GARNEMEX_UCFG_Resource tempInfo = (GARNEMEX_UCFG_Resource)deviceList[i];
                if (tempInfo.sPuID.Equals(TriNode.Name)) {
                    //重新创建PU资源
                    tempInfo.szPermissions.channel = new byte[64];
                    for (int j = 0; j < TriNode.Nodes.Count; j++) {
                        TriStateTreeNode ch = TriNode.Nodes[j] as TriStateTreeNode;
                        if (!group) {
                            if (ch != null && ch.Checked && ch.BackColor != GROUP_RESOURCE_COLOR) {
                                // int.Parse throws a FormatException if a channel node's name is
                                // not a number.
                                int iChNo = int.Parse(ch.Name);
                                // This path writes channel numbers 0 to 62; other numbers are
                                // ignored.
                                if (iChNo >= 0 && iChNo < 63)
                                {
                                    tempInfo.szPermissions.channel[iChNo] = (byte)1;
                                }
                            }
                        } else {
                            if (ch != null && ch.Checked && ch.BackColor == GROUP_RESOURCE_COLOR) {
                                int iChNo = int.Parse(ch.Name);
                                if (iChNo >= 0 && iChNo < 63)
                                {
                                    tempInfo.szPermissions.channel[iChNo] = (byte)1;
                                }
                            }
                        }
                    }

                    deviceList[i] = tempInfo;
                    bFind = true;
                    break;
                }
            }

            // A new entry gets config 0 and marks checked channels without the group color,
            // whatever the group flag says; channels 0 to 63 are written here. It is added only if
            // at least one channel was marked, so a checked PU with no such channel adds nothing.
            if (!bFind) {
                GARNEMEX_UCFG_Resource tempInfo = new GARNEMEX_UCFG_Resource();
                bool addFlag = false;
                tempInfo.sPuID = TriNode.Name;
                tempInfo.szPermissions = new AAA_PUPermissions();
                tempInfo.szPermissions.config = (byte)0;
                // iSize carries the marshalled byte size of the permissions struct.
                tempInfo.szPermissions.iSize = Marshal.SizeOf(typeof(AAA_PUPermissions));
                tempInfo.szPermissions.channel = new byte[64];
                for (int j = 0; j < TriNode.Nodes.Count; j++) {
                    TriStateTreeNode ch = TriNode.Nodes[j] as TriStateTreeNode;
                    if (ch != null && ch.Checked && ch.BackColor != GROUP_RESOURCE_COLOR) {
                        int iChNo = int.Parse(TriNode.Nodes[j].Name);
                        if (iChNo >= 0 && iChNo < 64)
                        {
                            tempInfo.szPermissions.channel[iChNo] = (byte)1;
                            addFlag = true;
                        }
                    }
                }

                if (addFlag) {
                    deviceList.Add(tempInfo);
                }
            }
        }

        /// <summary>
        /// 取得用户资源
        /// </summary>
        /// <returns>用户资源的大小(字节)</returns>
        private int GetUserResource2(ref IntPtr resPt) {
            // With no group or no stored resources it returns 0 and leaves resPt as it was.
            if (m_groupInfo == null || m_groupInfo.resourceList.Count == 0) {
                return 0;
            }

            // One unmanaged block holds all entries in a row; the return value is the number of
            // entries, not bytes.
            resPt = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_UCFG_Resource)) * m_groupInfo.resourceList.Count);

            IntPtr tempPt = resPt;
            foreach (ResourceInfo ri in m_groupInfo.resourceList) {
                GARNEMEX_UCFG_Resource tempNo = default(GARNEMEX_UCFG_Resource);

                tempNo.sPuID = ri.puId;
                // Manage right comes from ri.config; each channel byte copies its browse flag, for
                // channel numbers 0 to 62 only.
                tempNo.szPermissions.config = ri.config ? (byte)1 : (byte)0;
                tempNo.szPermissions.iSize = Marshal.SizeOf(typeof(AAA_PUPermissions));
                tempNo.szPermissions.channel = new byte[64];
                for (int i = 0; i < ri.channel.Count; i++) {
                    ChannelPermission tempCP = (ChannelPermission)ri.channel[i];
                    if (tempCP.channelNo >= 0 && tempCP.channelNo < 63) {
                        tempNo.szPermissions.channel[tempCP.channelNo] = tempCP.browse ? (byte)1 : (byte)0;
                    }
                }

                // fDeleteOld is false because the block was just allocated and holds no earlier
                // structure to free.
                Marshal.StructureToPtr(tempNo, tempPt, false);

                // Adding an int to an IntPtr moves it by that many bytes, so each entry starts one
                // struct size after the last.
                tempPt += Marshal.SizeOf(typeof(GARNEMEX_UCFG_Resource));
            }

            return m_groupInfo.resourceList.Count;
        }
        /// <summary>
        /// 取得组资源
        /// </summary>
        /// <returns>用户资源的大小(字节)</returns>
        private int GetGroupResource(ref IntPtr resPt) {
            // Manage entries are gathered first so that the browse pass merges into them: a PU in
            // both trees keeps config 1 and gains its channel marks.
            ArrayList deviceList = new ArrayList();

            for (int i = 0; i < m_configDeviceTree.Count; i++) {
                TreeNode tempNo = (TreeNode)(TreeNode)m_configDeviceTree[i];
                // A manage node counts only when Checked is true, while the browse pass below
                // accepts any state other than Unchecked, such as Indeterminate.
                if ((m_configDeviceTree[i] as TriStateTreeNode).Checked) {
                    GARNEMEX_UCFG_Resource tempRs = default(GARNEMEX_UCFG_Resource);
                    tempRs.sPuID = tempNo.Name;
                    tempRs.szPermissions = new AAA_PUPermissions();
                    // Manage entries get config 1 and no channel array of their own.
                    tempRs.szPermissions.config = 1;
                    tempRs.szPermissions.iSize = Marshal.SizeOf(typeof(AAA_PUPermissions));

                    deviceList.Add(tempRs);
                }
            }

            for (int i = 0; i < m_browseDeviceTree.Count; i++) {
                TriStateTreeNode tempNo = (TriStateTreeNode)m_browseDeviceTree[i];
                if (tempNo.CheckState == CheckState.Unchecked) {
                    continue;
                }

                // Updates the matching manage entry's channels or appends a browse-only entry with
                // config 0.
                AddResourceToList(tempNo, ref deviceList);
            }



            // One unmanaged block holds all entries back to back. For example, 3 entries take 3 ×
            // SizeOf(GARNEMEX_UCFG_Resource) bytes, and each write advances by one struct size.
            resPt = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_UCFG_Resource)) * deviceList.Count);

            // Writes the entries back to back, in the same way as GetUserResource2; the return
            // value is the entry count.
            IntPtr tempPt = resPt;
            foreach (object o in deviceList) {
                Marshal.StructureToPtr((GARNEMEX_UCFG_Resource)o, tempPt, false);
                tempPt += Marshal.SizeOf(typeof(GARNEMEX_UCFG_Resource));
            }

            return deviceList.Count;
        }

        private void buttonConfig_Click(object sender, EventArgs e) {
            // Fields come from the text boxes, so any unsent edits go out together.
            NetCommand command = new NetCommand();
            command.commandOper = -1;

            GARNEMEX_UCFG_UserGroupInfo userGroupInfo = default(GARNEMEX_UCFG_UserGroupInfo);
            userGroupInfo.sId = textBoxGroupId.Text;
            userGroupInfo.sName = textBoxGroupName.Text;
            userGroupInfo.sAbbreviation = textBoxAbbreviation.Text;
            if (currentParrentGroup != null) {
                userGroupInfo.sParentId = currentParrentGroup.id;
            }

            command.commandType = (int)XMessageID.MSG_CU_UCFG_GROUP_MOD;
            // The group is looked up again in the shared registry by id; if it is missing, nothing
            // is sent and apply stays enabled.
            GroupInfo dstInfo = this.m_globalParam.userGroupInfo.getGroup(this.m_groupInfo.id);
            if (dstInfo == null) {
                return;
            }
            command.commandData = dstInfo;
            command.sendFunction = m_globalParam.userGroupInfo.modGroupInfoProc;

            userGroupInfo.sDescription = textBoxDescription.Text;
            // Example: after showGroupInfo with no tree changes, both lists are empty and the
            // stored resources are sent unchanged; once either tree reports a change, the cached
            // nodes decide the whole resource list.
            if (m_configDeviceTree.Count == 0 && m_browseDeviceTree.Count == 0) {
                userGroupInfo.iResource = (uint)GetUserResource2(ref userGroupInfo.pResource);
            } else {
                userGroupInfo.iResource = (uint)GetGroupResource(ref userGroupInfo.pResource);
            }

            // The group struct goes into its own unmanaged block; its pResource points to the
            // resource block built above, so both are reached through userData.
            IntPtr temp = Marshal.AllocHGlobal(Marshal.SizeOf(userGroupInfo));
            Marshal.StructureToPtr(userGroupInfo, temp, false);

            command.commandOper = -1;
            command.userData = temp;
            m_globalParam.netCmdSender.sendCmdImmediate(command);

            // Disabled only after the command has been handed to the sender.
            this.buttonConfig.Enabled = false;
        }

        /// <summary>
        /// Copies references to the top-level nodes only; children are read later through each
        /// node's Nodes. A node that is not a TriStateTreeNode makes the foreach cast throw.
        /// </summary>
        private void backupTreeViewNode(TreeNodeCollection source, ArrayList dest) {
            foreach (TriStateTreeNode atsTreeNode in source) {
                dest.Add(atsTreeNode);
            }
        }

        /// <summary>
        /// Replaces the manage snapshot with the tree's current top-level nodes and allows apply.
        /// </summary>
        internal void getManagerTreeChangeDate(TreeNodeCollection source) {
            this.m_configDeviceTree.Clear();
            this.buttonConfig.Enabled = true;

            backupTreeViewNode(source, this.m_configDeviceTree);
        }

        /// <summary>
        /// Same as the manage version, for the browse tree.
        /// </summary>
        internal void getBrowseTreeChangeDate(TreeNodeCollection source) {
            this.m_browseDeviceTree.Clear();
            this.buttonConfig.Enabled = true;
            backupTreeViewNode(source, this.m_browseDeviceTree);
        }

        private void textBoxGroupInfo_TextChanged(object sender, System.EventArgs e) {
            if (!bAutoShow) {
                this.buttonConfig.Enabled = true;
            }
        }

        private void textBoxGroupInfo_KeyPress(object sender, KeyPressEventArgs e) {
            bAutoShow = false;
        }

        /// <summary>
        /// 使用csv文件导入账号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonImportUser_Click(object sender, EventArgs e) {
            // Warnings are turned back on so that a Cancel in an earlier import does not hide them
            // now.
            bShowWinMsgBox = true;
            DataTable dt = CSVHelper.OpenCSV();
            if (dt == null) {
                return;
            }
            // All three columns must be present; a missing one stops the import before the
            // password prompt.
            if (!(dt.Columns.Contains("userId") && dt.Columns.Contains("userName") && dt.Columns.Contains("userGroup"))){
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("ShowGroupInfo", "ImportCSVFailedByHead", "用户批量导入失败!"),MessageBoxIcon.Warning, MessageBoxButtons.OK);
                return;
            }
            FormSetPassword p = new FormSetPassword();
            if (p.ShowDialog() == DialogResult.Cancel) {
                p.Dispose();
                return;
            }
            // The one password entered here is given to every imported user.
            string strPwd = p.Password;
            importUsers(dt, strPwd);
            p.Dispose();
        }

        /// <summary>
        /// Adds every row of an imported user table, each with the given password.
        /// </summary>
        internal void importUsers(DataTable dt, string strPwd) {
            // Rows run in order and each one sends its own add command; a skipped row does not
            // stop the rows after it.
            for (int j = 0; j < dt.Rows.Count; j++) {
                DataRow dr = dt.Rows[j];
                this.AddUserWithTable(dr, strPwd);
            }
        }

        private void AddUserWithTable(DataRow dataRow,string password) {
            // 获取DataTable的数据，添加账户用
            string userId = dataRow["userId"].ToString();
            string userName = dataRow["userName"].ToString();
            string userGroup = dataRow["userGroup"].ToString();
            // Rows with an empty id, name or group are skipped and noted only on the console.
            if (userId == string.Empty || userName == string.Empty || userGroup == string.Empty) {
                Console.WriteLine("账号，用户名，用户组为空");
                return;
            }
            NetCommand command = new NetCommand();
            command.commandOper = -1;

            GARNEMEX_UCFG_UserInfo user = default(GARNEMEX_UCFG_UserInfo);
            user.sId = userId;
            bool bFind = false;
            // userGroup is a slash-joined path such as "Root/Sub", the form GetGroupFullName
            // writes on export; both a result and bFind are needed.
            GroupInfo gInfo = m_globalParam.userGroupInfo.getGroupWithPath(userGroup, ref bFind);
            if (gInfo != null && bFind) {
                this.AddUserPermissions(ref user, gInfo.id);
            }
            else {
                if (bShowWinMsgBox) {
                    string strWarnInfo = MultiLanguage.ConvertString("ShowGroupInfo", "ImportCSVFailedByNoGroup", "组不存在!");
                    DialogResult dr = CuToInterface.showWinMsgBox(userGroup + strWarnInfo, MessageBoxIcon.Warning, MessageBoxButtons.OKCancel);
                    // Cancel silences this warning for the rest of the current import; later rows
                    // with a missing group are still skipped.
                    if (dr == DialogResult.Cancel) {
                        this.bShowWinMsgBox = false;
                    }
                }
                return;
            }
            user.sName = userName;
            user.sPhone = "";
            user.sEmail = "";
            user.sPosition = "";
            user.sDescription = "";
            user.sPasswd = password;
            // The allocating id is the logged-in user name.
            user.sAllocateId = this.m_globalParam.config.LoginUsrName;
            user.sGroupId = gInfo.id;
            // Set to 1 so the server takes sPasswd as the new user's password.
            user.bSetPasswd = 1;

            command.commandType = (int)XMessageID.MSG_CU_UCFG_USER_ADD;
            command.commandData = userId;
            command.sendFunction = m_globalParam.userGroupInfo.addUserInfoProc;

            // Imported users get no device resources of their own.
            user.iResource = 0;
            user.pResource = IntPtr.Zero;

            IntPtr temp = Marshal.AllocHGlobal(Marshal.SizeOf(user));
            Marshal.StructureToPtr(user, temp, false);
            command.userData = temp;
            m_globalParam.netCmdSender.sendCmdImmediate(command);
        }

        private void AddUserPermissions(ref GARNEMEX_UCFG_UserInfo usrInfo, string id)    //判断管理员权限
        {
            // Only the exact, case-sensitive group id "Admin" gets every admin right; any other
            // group gets device admin only. ptz is 64 in both cases.
            if (id.Equals("Admin")) {
                usrInfo.szSysadmin.devadmin = (byte)1;
                usrInfo.szSysadmin.devassign = (byte)1;
                usrInfo.szSysadmin.useradmin = (byte)1;
                usrInfo.szSysadmin.groupadmin = (byte)1;
                usrInfo.szSysadmin.ptz = (byte)64;
                usrInfo.szSysadmin.NRU = 1;
                usrInfo.szSysadmin.VTDU = 1;
                usrInfo.szSysadmin.alarmLinkage = 1;
                usrInfo.szSysadmin.electricFence = 1;
            }
            else {
                usrInfo.szSysadmin.devadmin = (byte)1;
                usrInfo.szSysadmin.devassign = (byte)0;
                usrInfo.szSysadmin.useradmin = (byte)0;
                usrInfo.szSysadmin.groupadmin = (byte)0;
                usrInfo.szSysadmin.ptz = (byte)64;
                usrInfo.szSysadmin.NRU = 0;
                usrInfo.szSysadmin.VTDU = 0;
                usrInfo.szSysadmin.alarmLinkage = 0;
                usrInfo.szSysadmin.electricFence = 0;
            }
        }

        /// <summary>
        /// 导出用户数据到csv文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonExportUser_Click(object sender, EventArgs e) {
            // Rows cover this group and all groups below it.
            string groupId = this.m_groupInfo.id;
            DataTable dt = new DataTable();
            // 获取用户数据
            this.AddDataToTable(dt, this.m_groupInfo);
            if (dt.Rows.Count == 0) {
                Console.WriteLine("当前组没有没有用户");
                return;
            }
            // An empty path ends the export without writing a file.
            string filePath = CSVHelper.getOpenFilePath();
            if (filePath == "") {
                return;
            }
            string filename = exportUsers(dt, filePath);
            // The message shows the full path of the written file.
            CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("ShowGroupInfo", "ImportCSVSucc", "用户批量导入成功") + ":" + filename, MessageBoxIcon.Warning, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Writes the user table to UserInfo_yyyyMMddHHmmss.csv in the folder and returns the file's path
        /// (Path.Combine joins the folder and name with the platform's separator).
        /// </summary>
        internal string exportUsers(DataTable dt, string filePath) {
            // The timestamp resolves to seconds, so the name is the same for exports made within
            // the same second.
            string timeSign = DateTime.Now.ToString("yyyyMMddHHmmss");
            string filename = System.IO.Path.Combine(filePath, "UserInfo_" + timeSign + ".csv"); //csv路径
            CSVHelper.SaveCSV(dt, filename);
            return filename;
        }

        /// <summary>
        /// The users of the group and its child groups as the export writes them (userId, userName, userGroup path).
        /// </summary>
        internal DataTable usersTable() {
            // Builds the same rows as the export without writing a file.
            DataTable dt = new DataTable();
            this.AddDataToTable(dt, this.m_groupInfo);
            return dt;
        }

        /// <summary>
        /// Depth-first: a group's own users come before those of each child, in childGroupList
        /// order. Example: A holding u1 with child B holding u2 gives u1 with "A", then u2 with
        /// "A/B".
        /// </summary>
        private void AddDataToTable(DataTable dt,GroupInfo groupInfo) {
            this.SingleGroupToData(dt, groupInfo);
            foreach (GroupInfo childInfo in groupInfo.childGroupList) {
                    this.AddDataToTable(dt, childInfo);
            }
        }

        private void SingleGroupToData(DataTable dt, GroupInfo groupInfo) {
            // One row per user, with the group path worked out again for each user.
            foreach (UserInfo childInfo in groupInfo.userList) {
                // 获取组下所有用户
                string[] columns = new string[3] { "userId", "userName", "userGroup" };
                string gName = this.GetGroupFullName(groupInfo);
                string[] value = new string[3] { childInfo.id, childInfo.Name, gName };
                CSVHelper.BindDataTable(dt, columns, value);
            }
        }
        /// <summary>
        /// Climbs parents to the root and joins names with "/": Root, then East, then Team gives
        /// "Root/East/Team". Names are used, not ids.
        /// </summary>
        private string GetGroupFullName(GroupInfo groupInfo) {
            string userGroup = groupInfo.Name;
            if (groupInfo.parentInfo != null) {
                return this.GetGroupFullName(groupInfo.parentInfo) + "/" + userGroup;
            }
            else {
                return userGroup;
            }
        }

        /// <summary>
        /// 从csv文件导入设备资源到当前组，表头为PuID、ManageAuth、BrowseAuth
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonImportDevSrc_Click(object sender, EventArgs e) {
            // Without a shown group nothing is opened; the table is passed on as is, so a null
            // result reaches the error message in importDeviceResources.
            if(this.m_groupInfo == null) {
                return;
            }
            DataTable dt = CSVHelper.OpenCSV();
            importDeviceResources(dt);
        }

        /// <summary>
        /// Merges the device rights of an imported table (PuID,ManageAuth,BrowseAuth) into the group's and sends them.
        /// </summary>
        internal void importDeviceResources(DataTable dt) {
            // A null or empty table and a wrong header each show an error and send nothing.
            if (dt == null || dt.Rows.Count == 0) {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("ShowGroupInfo", "ImportError", "导入失败"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            if (!(dt.Columns.Contains("PuID") && dt.Columns.Contains("ManageAuth") && dt.Columns.Contains("BrowseAuth"))) {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("ShowGroupInfo", "HeadError", "文件表头不正确,例:PuID,ManageAuth,BrowseAuth"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            NetCommand command = new NetCommand();
            command.commandOper = -1;
            command.commandType = (int)XMessageID.MSG_CU_UCFG_GROUP_MOD;
            // Unlike apply, the group object itself is the command data, with no registry lookup.
            command.commandData = this.m_groupInfo;
            command.sendFunction = m_globalParam.userGroupInfo.modGroupInfoProc;
            GARNEMEX_UCFG_UserGroupInfo userGroupInfo = default(GARNEMEX_UCFG_UserGroupInfo);
            // Fields come from the stored group, not the text boxes, so unsent edits in the boxes
            // are not part of this command.
            userGroupInfo.sId = this.m_groupInfo.id;
            userGroupInfo.sName = this.m_groupInfo.Name;
            userGroupInfo.sAbbreviation = this.m_groupInfo.Abbreviation;
            if (this.m_groupInfo.parentInfo != null) {
                userGroupInfo.sParentId = this.m_groupInfo.parentInfo.id;
            }    
            userGroupInfo.sDescription = this.m_groupInfo.description;
            // -1 comes back only when no group is set.
            int num = GetGroupResourceV2(ref userGroupInfo.pResource, dt);
            if (num == -1) {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("ShowGroupInfo", "ImportError", "导入失败"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }
            userGroupInfo.iResource = (uint)num;
            IntPtr intPtr = Marshal.AllocHGlobal(Marshal.SizeOf(userGroupInfo));
            Marshal.StructureToPtr(userGroupInfo, intPtr, fDeleteOld: false);
            command.userData = intPtr;
            m_globalParam.netCmdSender.sendCmdImmediate(command);
            // Shown as soon as the command is handed to the sender, before any reply.
            CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("ShowGroupInfo", "ImportDevSrc", "导入设备资源成功"), MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
        }

        /// <summary>
        /// 取得组资源（上面是原始的获取逻辑，这个是按需导入的逻辑）
        /// </summary>
        /// <returns>用户资源的大小(字节)</returns>
        private int GetGroupResourceV2(ref IntPtr resPt, DataTable dt) {
            // The result is the group's stored resources with each CSV row merged in; the return
            // value is the entry count, or -1 without a group.
            ArrayList deviceList = new ArrayList();
            if (m_groupInfo == null) {
                return -1;
            }

            // 填写本来已经存在的资源
            foreach (ResourceInfo ri in m_groupInfo.resourceList) {
                GARNEMEX_UCFG_Resource tempNo = default(GARNEMEX_UCFG_Resource);
                tempNo.szPermissions = default(AAA_PUPermissions);
                tempNo.sPuID = ri.puId;
                tempNo.szPermissions.config = ri.config ? (byte)1 : (byte)0;
                tempNo.szPermissions.iSize = Marshal.SizeOf(typeof(AAA_PUPermissions));
                tempNo.szPermissions.channel = new byte[64];
                for (int i = 0; i < ri.channel.Count; i++) {
                    ChannelPermission tempCP = (ChannelPermission)ri.channel[i];
                    int index = tempCP.channelNo;
                    // Stored channel browse flags are copied for channel numbers 0 to 62.
                    if (index >= 0 && index < 63) {
                        tempNo.szPermissions.channel[index] = tempCP.browse ? (byte)1 : (byte)0;
                    }
                }
                deviceList.Add(tempNo);
            }

            // 从csv文档中，填写新的资源
            IntPtr tempPt;
            foreach (DataRow row in dt.Rows) {
                string puId = row["PuID"].ToString();
                if (string.IsNullOrEmpty(puId)) {
                    continue;
                }
                // The prefix check ignores case: "123" becomes "PU_123", "pu_123" stays as
                // written.
                if (!puId.StartsWith("PU_", StringComparison.CurrentCultureIgnoreCase)) {
                    puId = "PU_"+ puId;
                }
                string manageAuth = row["ManageAuth"].ToString();
                string browseAuth = row["BrowseAuth"].ToString();
                // Rows naming a PU unknown to the default session are skipped, because its channel
                // list comes from the session.
                SelraRix.CuSession.Pu originalPu = this.m_globalParam.garnemexSession.getPu(this.m_globalParam.garnemexSession.DefaultSessionName, puId);
                if (originalPu == null) {
                    continue;
                }
                GARNEMEX_UCFG_Resource tempNo = default(GARNEMEX_UCFG_Resource);
                tempNo.szPermissions = default(AAA_PUPermissions);
                bool existInOriginal = false;
                // A matching entry is taken out of the list so the row's entry replaces it; a PU
                // listed twice in the file is replaced again, so its last row wins.
                GARNEMEX_UCFG_Resource ueOriginal = this.InGroupResList(puId,ref deviceList,ref existInOriginal);
                if (existInOriginal) {
                    tempNo.sPuID = ueOriginal.sPuID;
                    // Any value other than "false", ignoring case, empty included, gives 1, which
                    // matches the tooltip's default of true.
                    tempNo.szPermissions.config = manageAuth.Equals("false",StringComparison.CurrentCultureIgnoreCase) ? (byte)0 : (byte)1;
                    tempNo.szPermissions.iSize = Marshal.SizeOf(typeof(AAA_PUPermissions));
                    tempNo.szPermissions.channel = new byte[64];
                    // Every session channel numbered 0 to 62 gets the row's browse value; the PU's
                    // stored channel flags are not kept.
                    foreach (object chData in originalPu.channel.deviceInfo) {
                        int index = ((SelraRix.CuSession.Channel)chData).channelNo;
                        if (index >= 0 && index < 63) {
                            tempNo.szPermissions.channel[index] = browseAuth.Equals("false", StringComparison.CurrentCultureIgnoreCase) ? (byte)0 : (byte)1;
                        }
                    }
                } else {
                    // A PU new to the group takes its id from the session; a replaced one keeps
                    // the stored entry's id.
                    tempNo.sPuID = originalPu.id; //选中UE的Id
                    tempNo.szPermissions.iSize = Marshal.SizeOf(typeof(AAA_PUPermissions));
                    tempNo.szPermissions.config = manageAuth.Equals("false", StringComparison.CurrentCultureIgnoreCase)  ? (byte)0 : (byte)1;
                    tempNo.szPermissions.channel = new byte[64];
                    foreach (object chData in originalPu.channel.deviceInfo) {
                        int index = ((SelraRix.CuSession.Channel)chData).channelNo;
                        if (index >= 0 && index < 63) {
                            tempNo.szPermissions.channel[index] = browseAuth.Equals("false", StringComparison.CurrentCultureIgnoreCase) ? (byte)0 : (byte)1;
                        }
                    }
                }
                // New and replaced entries are appended after the stored ones that remain.
                deviceList.Add(tempNo);
            }
            // Laid out back to back in one unmanaged block, in the same way as GetGroupResource.
            resPt = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_UCFG_Resource)) * deviceList.Count);
            tempPt = resPt;
            foreach (object o in deviceList) {
                Marshal.StructureToPtr((GARNEMEX_UCFG_Resource)o, tempPt, false);
                tempPt += Marshal.SizeOf(typeof(GARNEMEX_UCFG_Resource));
            }
            return deviceList.Count;
        }

        /// <summary>
        /// Finds the first entry whose id matches, ignoring case, removes it and sets bInGroup. On
        /// a miss the returned value is the last entry looked at, or an empty struct, so callers
        /// must check the flag.
        /// </summary>
        public GARNEMEX_UCFG_Resource InGroupResList(string puId, ref ArrayList deviceList,ref bool bInGroup) {
            GARNEMEX_UCFG_Resource ueRes = new GARNEMEX_UCFG_Resource();
            for (int i = 0; i < deviceList.Count; i++) {
                ueRes = (GARNEMEX_UCFG_Resource)deviceList[i];
                if (ueRes.sPuID.Equals(puId,StringComparison.CurrentCultureIgnoreCase)) {
                    deviceList.RemoveAt(i);
                    bInGroup = true;
                    return ueRes;
                }
            }
            bInGroup = false;
            return ueRes;
        }
    }
}
