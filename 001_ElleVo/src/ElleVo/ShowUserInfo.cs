/*
 * Shows one user account for editing and sends the changed settings back as a modify-user command.
 * showUserInfo fills the controls from a UserInfo and the shared ManagerGlobalParam. The change
 * handlers enable the Apply button, and buttonConfig_Click packs the controls into a
 * GARNEMEX_UCFG_UserInfo struct, writes it to unmanaged memory and hands it to the network command
 * sender. Device permissions come either from the user's stored resource list or, once the device
 * authorization tabs report edits, from snapshots of their tree nodes. showUserInfo must run
 * before Apply, the resource dialog or the tab switch handler, since all of them read m_userInfo.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.NetworkCmdSend;
using static SelraRix.Event;
using static SelraRix.UserGroupInfo;
using ElleVo.CustomControls;
using static SelraRix.MultiLanguage;
using ElleVo.Properties;

namespace ElleVo
{
    public class ShowUserInfo : UserControl
    {
        /// <summary>
        /// When true, text edits made by code do not enable Apply; a key press in one of the user
        /// text boxes sets it back to false. showUserInfo does not set it, so it keeps Apply
        /// disabled only if it is already true when showUserInfo is called.
        /// </summary>
        public bool bAutoShow;

        /// <summary>
        /// Tree nodes with this back color are treated as resources inherited from the user's
        /// group. The resource builders skip them, so only the user's own devices and channels are
        /// sent.
        /// </summary>
        private Color GROUP_RESOURCE_COLOR = Color.Chocolate;

        private UserInfo m_userInfo;

        private ManagerGlobalParam m_globalParam;

        /// <summary>
        /// References to the top-level nodes of the device management tree, captured by
        /// getManagerTreeChangeDate. When this list and m_browseDeviceTree are both empty, Apply
        /// sends the stored resource list instead of reading trees.
        /// </summary>
        private ArrayList m_configDeviceTree;

        /// <summary>
        /// References to the top-level browse-permission nodes captured by getBrowseTreeChangeDate;
        /// each is a device node whose child nodes are channels named by their number.
        /// </summary>
        private ArrayList m_browseDeviceTree;

        private GroupInfo m_CurrentUserGroup;

        /// <summary>
        /// The group node last checked in the group drop-down, remembered so that checking another
        /// node can uncheck it and keep a single selection.
        /// </summary>
        private TreeNode m_preCheckedNode;

        /// <summary>
        /// Group name shown when the dialog was filled; the group text box goes back to it when the
        /// user unchecks a node.
        /// </summary>
        private string m_initGroupText = "";

        /// <summary>
        /// Maximum number of concurrent videos, where 0 stands for unlimited. The getter returns 0
        /// whenever the unlimited box is checked, whatever the spinner holds. The setter leaves the
        /// spinner unchanged for 0 or negative values; positive values must lie within the
        /// spinner's Minimum of 1 and its Maximum, which the designer leaves at the default, or
        /// NumericUpDown throws.
        /// </summary>
        private int m_maxDialogCount
        {
            get
            {
                if (!checkBoxUnlimitedDialog.Checked)
                {
                    return (int)numericUpMaxDialog.Value;
                }
                return 0;
            }
            set
            {
                if (value > 0)
                {
                    checkBoxUnlimitedDialog.Checked = false;
                    numericUpMaxDialog.Value = value;
                }
                else
                {
                    checkBoxUnlimitedDialog.Checked = true;
                }
            }
        }

        /// <summary>
        /// Expiry as Unix seconds, with 0 meaning no expiry (picker unchecked). The getter rounds
        /// the chosen moment up to the last second of that local calendar day. With a +8 h offset
        /// (28800 s) and 10:00 local on day D, the local seconds are D*86400+36000, the ceiling
        /// gives D+1 days, the local result is (D+1)*86400-1 (23:59:59 on D), and subtracting 28800
        /// turns it back into UTC Unix seconds.
        /// </summary>
        private long m_expire
        {
            get
            {
                if (dateTimePickerExpire.Checked)
                {
                    long value = ((DateTimeOffset)dateTimePickerExpire.Value).ToUnixTimeSeconds();
                    // BaseUtcOffset is the zone's standard offset; the same figure is added here
                    // and subtracted on return so that the day boundary falls at local midnight.
                    int num = (int)TimeZoneInfo.Local.BaseUtcOffset.TotalSeconds;
                    value += num;
                    // Ceiling division: an exact local midnight stays on that day count, so its
                    // result is 23:59:59 of the previous day, while any later second moves up to
                    // the next midnight.
                    long num2 = value / 86400 + ((value % 86400 == 0L) ? 0 : 1);
                    return -num + num2 * 86400 - 1;
                }
                return 0L;
            }
            set
            {
                if (value > 0)
                {
                    dateTimePickerExpire.Checked = true;
                    // FromUnixTimeSeconds(...).DateTime gives UTC wall time; adding the standard
                    // offset turns it into the local wall time that the picker shows.
                    dateTimePickerExpire.Value = DateTimeOffset.FromUnixTimeSeconds(value).DateTime.AddSeconds(TimeZoneInfo.Local.BaseUtcOffset.TotalSeconds);
                }
                else
                {
                    dateTimePickerExpire.Checked = false;
                }
            }
        }

        private IContainer components = null;

        private Label label8;

        private Panel panel3;

        public TabControl tabControlUserInfo;

        private TabPage tabPageUserInfo;

        private CheckBox checkBoxelEctricFencePermission;

        private CheckBox checkBoxAlarmLinkagePermission;

        private CheckBox checkBoxVTDUPermission;

        private CheckBox checkBoxNRUPermission;

        private TextBox textBoxPrePreGroup;

        private Label labelPrePreGroup;

        private TextBox textBoxUserPosition;

        private Label labelUserPosition;

        private TextBox textBoxEmail;

        private Label label2;

        private CheckBox checkBoxDeviceAllocate;

        private CheckBox checkBoxDeviceManage;

        private CheckBox checkBoxUserManage;

        private CheckBox checkBoxGroupManage;

        private Label label5;

        private Button buttonResourceInfo;

        private TextBox textBoxDescription;

        private TextBox textBoxAllocator;

        private TextBox textBoxGroup;

        private TextBox textBoxUserName;

        private TextBox textBoxPhone;

        private TextBox textBoxUserId;

        private Label label10;

        private Label label9;

        private Label labelPreGroup;

        private Label label7;

        private Label label4;

        private Label label3;

        private Label label1;

        private Label label6;

        private PictureBox pictureBox1;

        private Label label70;

        private Button buttonConfig;

        private Label labelUpDown;

        private TextBox textBoxUserGroup;

        private TextBox textBoxConfirmPassword;

        private CheckBox checkBoxModPasswd;

        private TextBox textBoxPassword;

        private Label labelConfirmPassword;

        private Label labelPassword;

        private NumericUpDown numericUpDownPtzLevel;

        private TreeView treeViewUserGroupList;

        private CheckBox checkBoxUnlimitedDialog;

        private NumericUpDown numericUpMaxDialog;

        private Label labelMaxDialog;

        private CheckBox checkBoxDownload;

        private DateTimePicker dateTimePickerExpire;

        private Label label11;

        /// <summary>
        /// The global parameter object is the source of the logged-in user name, the group list,
        /// the session, the device authorization page and the command sender used by the other
        /// methods.
        /// </summary>
        public ShowUserInfo(ManagerGlobalParam global)
        {
            m_globalParam = global;
            InitializeComponent();
            m_configDeviceTree = new ArrayList();
            m_browseDeviceTree = new ArrayList();
        }

        /// <summary>
        /// Adds a node for group and recurses into its children. Only groups with LinkGroup set get
        /// their node added to parentNodes, and their children nest under that node. For a group
        /// without LinkGroup the node is built but never attached, and its children are added to
        /// parentNodes instead, so they move up one level. In both cases group.userTreeNode points
        /// to the new node and each node's Tag holds its GroupInfo.
        /// </summary>
        private TreeNode addGroupNode(TreeNodeCollection parentNodes, GroupInfo group)
        {
            TreeNode treeNode = new TreeNode();
            treeNode.Text = group.Name;
            treeNode.Name = group.id;
            treeNode.Tag = group;
            if (group.childGroupList.Count > 0)
            {
                for (int i = 0; i < group.childGroupList.Count; i++)
                {
                    GroupInfo group2 = (GroupInfo)group.childGroupList[i];
                    if (group.LinkGroup)
                    {
                        addGroupNode(treeNode.Nodes, group2);
                    }
                    else
                    {
                        addGroupNode(parentNodes, group2);
                    }
                }
            }
            group.userTreeNode = treeNode;
            if (group.LinkGroup)
            {
                parentNodes.Add(treeNode);
            }
            return treeNode;
        }

        /// <summary>
        /// Fills the group drop-down from the logged-in user. Members of the group with id "Admin"
        /// see every top-level group in the global list, and any other user sees only their own
        /// group and what lies below it.
        /// </summary>
        private void getUserGroupListByUser(UserInfo user)
        {
            if (user.groupInfo.id.Equals("Admin"))
            {
                treeViewUserGroupList.Nodes.Clear();
                for (int i = 0; i < m_globalParam.userGroupInfo.m_groupList.Count; i++)
                {
                    GroupInfo group = (GroupInfo)m_globalParam.userGroupInfo.m_groupList[i];
                    addGroupNode(treeViewUserGroupList.Nodes, group);
                }
            }
            else
            {
                treeViewUserGroupList.Nodes.Clear();
                GroupInfo group2 = user.groupInfo;
                addGroupNode(treeViewUserGroupList.Nodes, group2);
            }
        }

        /// <summary>
        /// Loads a user into the form. It first removes the device authorization tabs and clears
        /// both tree snapshots, so a later Apply uses the stored resource list until the tabs
        /// report new edits.
        /// </summary>
        public void showUserInfo(UserInfo ui)
        {
            // Apply starts disabled, but the assignments below raise change events. The text boxes
            // enable it again unless bAutoShow is true, and the download box and expiry picker
            // handlers enable it in any case.
            m_globalParam.globalPage.deviceAuth.clearTabPages_DeviceAuth(tabControlUserInfo);
            m_configDeviceTree.Clear();
            m_browseDeviceTree.Clear();
            buttonConfig.Enabled = false;
            m_userInfo = ui;
            textBoxUserId.Text = ui.id;
            // Group-manage and device-allocate are set before user-manage. If user-manage then
            // turns from checked to unchecked, its CheckedChanged handler clears both again.
            checkBoxGroupManage.Checked = ui.groupAdmin;
            checkBoxUserManage.Checked = ui.userAdmin;
            checkBoxDeviceManage.Checked = ui.deviceAdmin;
            checkBoxDeviceAllocate.Checked = ui.deviceAssign;
            checkBoxNRUPermission.Checked = ui.NRU;
            checkBoxVTDUPermission.Checked = ui.VTDU;
            checkBoxAlarmLinkagePermission.Checked = ui.alarmLinkage;
            checkBoxelEctricFencePermission.Checked = ui.electricFence;
            checkBoxDownload.Checked = ui.downloadDataControl;
            checkBoxModPasswd.Checked = false;
            checkBoxDownload.Checked = ui.downloadDataControl;
            textBoxPassword.Text = "";
            textBoxConfirmPassword.Text = "";
            m_maxDialogCount = ui.maxDialogCount;
            m_expire = ui.iExpire;
            // Users outside the Admin group who open their own account get read-only permission
            // controls and no device authorization tabs. Everyone else gets the tabs, and
            // EnabelAuthCheck(true) also enables group-manage and device-allocate whatever
            // user-manage shows.
            if (ui.id.Equals(m_globalParam.config.LoginUsrName) && !ui.groupInfo.id.Equals("Admin"))
            {
                EnabelAuthCheck(bEnabel: false);
            }
            else
            {
                m_globalParam.globalPage.deviceAuth.addTabPages_DeviceAuth(tabControlUserInfo, UserControlManagerType.USERINFO);
                EnabelAuthCheck(bEnabel: true);
            }

            textBoxUserName.Text = ui.name;
            textBoxPhone.Text = ui.phone;
            textBoxEmail.Text = ui.email;
            textBoxUserPosition.Text = ui.position;
            if (ui.groupInfo != null)
            {
                string name = "";
                GetPreGroupName(ui.groupInfo, ref name);
                textBoxUserGroup.Text = ui.groupInfo.Name;
                m_initGroupText = ui.groupInfo.Name;
                // The selected group starts as the user's own group; Apply sends
                // CurrentUserGroup.id as the group, and only a click in the drop-down changes it.
                CurrentUserGroup = ui.groupInfo;
            }
            else
            {
                textBoxUserGroup.Text = "";
            }
            // The drop-down is built for the logged-in user, not for the user being shown, so its
            // scope depends on the operator's group.
            UserInfo user = m_globalParam.userGroupInfo.getUser(m_globalParam.config.LoginUsrName);
            getUserGroupListByUser(user);
            textBoxAllocator.Text = ui.createrId;
            numericUpDownPtzLevel.Value = ui.ptzLevel;
            textBoxDescription.Text = ui.description;
        }

        /// <summary>
        /// Builds the full path of a group by prepending names while walking up parentInfo. For
        /// Leaf under Child under Root, starting from an empty string, it produces "Root / Child /
        /// Leaf". A null group leaves name unchanged.
        /// </summary>
        private void GetPreGroupName(GroupInfo parentGroup, ref string name)
        {
            if (parentGroup != null)
            {
                name = name.Insert(0, parentGroup.Name);
                if (parentGroup.parentInfo != null)
                {
                    name = name.Insert(0, " / ");
                    GetPreGroupName(parentGroup.parentInfo, ref name);
                }
            }
        }

        /// <summary>
        /// Opens a modal list of the user's own resources together with those of the user's group,
        /// each with its no-permission devices.
        /// </summary>
        private void buttonResourceInfo_Click(object sender, EventArgs e)
        {
            ShowResource showResource = new ShowResource(m_userInfo.resourceList, m_globalParam, m_userInfo.noPermissionPu);
            showResource.addGroupResource(m_userInfo.groupInfo.resourceList, m_userInfo.groupInfo.noPermissionPu);
            showResource.StartPosition = FormStartPosition.CenterParent;
            showResource.ShowDialog();
        }

        /// <summary>
        /// Translation and font changes run once the control loads, after InitializeComponent has
        /// set the designer texts.
        /// </summary>
        private void ShowUserInfo_Load(object sender, EventArgs e)
        {
            ChangeLanguage();
        }

        /// <summary>
        /// Virtual so that derived controls can add their own texts; it applies translated strings
        /// and the language font to this control and its children.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
        }

        /// <summary>
        /// The group resources are loaded into the device authorization page each time its tab is
        /// selected, for the user currently held in m_userInfo.
        /// </summary>
        private void tabControlUserInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControlUserInfo.SelectedTab == m_globalParam.globalPage.deviceAuth.tabPageDeviceAuth)
            {
                m_globalParam.globalPage.deviceAuth.addGroupResource(m_userInfo);
            }
        }

        /// <summary>
        /// Shared TextChanged handler for the user text boxes: edits enable Apply unless bAutoShow
        /// is set.
        /// </summary>
        private void textBoxUserInfo_TextChanged(object sender, EventArgs e)
        {
            if (!bAutoShow)
            {
                buttonConfig.Enabled = true;
            }
        }

        /// <summary>
        /// Any typed key marks later text changes as user edits.
        /// </summary>
        private void textBoxUserInfo_KeyPress(object sender, KeyPressEventArgs e)
        {
            bAutoShow = false;
        }

        /// <summary>
        /// Copies the editable controls back into the held UserInfo. The password, group, PTZ level
        /// and description are not copied here; Apply reads them straight from the controls.
        /// </summary>
        private void setUserInfo()
        {
            m_userInfo.id = textBoxUserId.Text;
            m_userInfo.groupAdmin = checkBoxGroupManage.Checked;
            m_userInfo.userAdmin = checkBoxUserManage.Checked;
            m_userInfo.deviceAdmin = checkBoxDeviceManage.Checked;
            m_userInfo.deviceAssign = checkBoxDeviceAllocate.Checked;
            m_userInfo.NRU = checkBoxNRUPermission.Checked;
            m_userInfo.VTDU = checkBoxVTDUPermission.Checked;
            m_userInfo.alarmLinkage = checkBoxAlarmLinkagePermission.Checked;
            m_userInfo.electricFence = checkBoxelEctricFencePermission.Checked;
            m_userInfo.downloadDataControl = checkBoxDownload.Checked;
            m_userInfo.name = textBoxUserName.Text;
            m_userInfo.phone = textBoxPhone.Text;
            m_userInfo.email = textBoxEmail.Text;
            m_userInfo.position = textBoxUserPosition.Text;
            m_userInfo.maxDialogCount = m_maxDialogCount;
            m_userInfo.iExpire = m_expire;
        }

        /// <summary>
        /// Returns the password only when both boxes match and an empty string otherwise;
        /// buttonConfig_Click checks for a mismatch first, so the empty case does not reach the
        /// command there.
        /// </summary>
        public string Password
        {
            get
            {
                if (textBoxPassword.Text.Equals(textBoxConfirmPassword.Text))
                {
                    return textBoxPassword.Text;
                }
                return "";
            }
        }

        /// <summary>
        /// Adds or merges one device node into deviceList. The node's Name is the device id and
        /// each child's Name is a channel number; int.Parse throws on a child name that is not a
        /// number. Unchecked devices are ignored. With group false, only checked children that are
        /// not group-colored count; with group true, only group-colored ones count.
        /// </summary>
        private void AddResourceToList(TriStateTreeNode TriNode, ref ArrayList deviceList, bool group = false)
        {
            if (TriNode == null || deviceList == null)
            {
                return;
            }
            if (TriNode.CheckState == CheckState.Unchecked)
            {
                return;
            }
            bool flag = false;
            for (int i = 0; i < deviceList.Count; i++)
            {
                // The list holds boxed copies of a struct, so changes made to value reach the list
                // only through the assignment back to deviceList[i].
                GARNEMEX_UCFG_Resource value = (GARNEMEX_UCFG_Resource)deviceList[i];
                if (value.sPuID.Equals(TriNode.Name))
                {
                    // An existing entry, which keeps config from the management pass, gets a new
                    // channel array built only from this node's checked children, so any channel
                    // bytes it held before are dropped.
                    value.szPermissions.channel = new byte[64];
                    for (int j = 0; j < TriNode.Nodes.Count; j++)
                    {
                        TriStateTreeNode triStateTreeNode = TriNode.Nodes[j] as TriStateTreeNode;
                        if (triStateTreeNode == null)
                        {
                            continue;
                        }
                        if (!group)
                        {
                            if (triStateTreeNode != null && triStateTreeNode.Checked && triStateTreeNode.BackColor != GROUP_RESOURCE_COLOR)
                            {
                                int num = int.Parse(triStateTreeNode.Name);
                                if (num >= 0 && num < 63)
                                {
                                    value.szPermissions.channel[num] = 1;
                                }
                            }
                        }
                        else if (triStateTreeNode != null && triStateTreeNode.Checked && triStateTreeNode.BackColor == GROUP_RESOURCE_COLOR)
                        {
                            int num2 = int.Parse(triStateTreeNode.Name);
                            if (num2 >= 0 && num2 < 63)
                            {
                                value.szPermissions.channel[num2] = 1;
                            }
                        }
                    }
                    deviceList[i] = value;
                    flag = true;
                    break;
                }
            }
            if (flag)
            {
                return;
            }
            // A device not yet in the list is added with config 0 as a browse-only entry, and only
            // when at least one channel was marked. A partly checked device with no qualifying
            // channel adds nothing.
            GARNEMEX_UCFG_Resource value2 = default(GARNEMEX_UCFG_Resource);
            bool flag2 = false;
            value2.sPuID = TriNode.Name;
            value2.szPermissions = default(AAA_PUPermissions);
            value2.szPermissions.config = 0;
            value2.szPermissions.iSize = Marshal.SizeOf(typeof(AAA_PUPermissions));
            value2.szPermissions.channel = new byte[64];
            for (int k = 0; k < TriNode.Nodes.Count; k++)
            {
                if (TriNode.Nodes[k] is TriStateTreeNode triStateTreeNode2 && triStateTreeNode2.Checked && triStateTreeNode2.BackColor != GROUP_RESOURCE_COLOR)
                {
                    int num3 = int.Parse(TriNode.Nodes[k].Name);
                    if (num3 >= 0 && num3 < 64)
                    {
                        value2.szPermissions.channel[num3] = 1;
                        flag2 = true;
                    }
                }
            }
            if (flag2)
            {
                deviceList.Add(value2);
            }
        }

        /// <summary>
        /// Writes the user's stored resource list into unmanaged memory without looking at any
        /// tree. Each channel byte is 1 for browse and 0 otherwise, and channel numbers outside the
        /// guarded range are skipped. With no user or an empty list it returns 0 and leaves resPt
        /// unchanged.
        /// </summary>
        private int GetUserResource2(ref IntPtr resPt)
        {
            if (m_userInfo == null)
            {
                return 0;
            }
            if (m_userInfo.resourceList.Count == 0)
            {
                return 0;
            }
            // A contiguous unmanaged array, one GARNEMEX_UCFG_Resource per resource. The returned
            // count must match what is written, and the block is freed only with
            // Marshal.FreeHGlobal.
            resPt = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_UCFG_Resource)) * m_userInfo.resourceList.Count);
            IntPtr intPtr = resPt;
            foreach (ResourceInfo resource in m_userInfo.resourceList)
            {
                GARNEMEX_UCFG_Resource structure = default(GARNEMEX_UCFG_Resource);
                structure.sPuID = resource.puId;
                structure.szPermissions.config = (byte)(resource.config ? 1 : 0);
                structure.szPermissions.iSize = Marshal.SizeOf(typeof(AAA_PUPermissions));
                structure.szPermissions.channel = new byte[64];
                for (int i = 0; i < resource.channel.Count; i++)
                {
                    ChannelPermission channelPermission = (ChannelPermission)resource.channel[i];
                    if (channelPermission.channelNo >= 0 && channelPermission.channelNo < 63)
                    {
                        structure.szPermissions.channel[channelPermission.channelNo] = (byte)(channelPermission.browse ? 1 : 0);
                    }
                }
                Marshal.StructureToPtr(structure, intPtr, fDeleteOld: false);
                intPtr += Marshal.SizeOf(typeof(GARNEMEX_UCFG_Resource));
            }
            return m_userInfo.resourceList.Count;
        }

        /// <summary>
        /// Builds the resource array from the tree snapshots in two passes. First, each checked
        /// management node that is not group-colored becomes an entry with config 1 and no
        /// channels. Then each browse node that is not unchecked goes through AddResourceToList,
        /// which merges channels into a matching entry or adds a browse-only one. For example,
        /// device A checked in both trees with channels 0 and 2 gives one entry: config 1,
        /// channel[0] and channel[2] set to 1.
        /// </summary>
        private int GetUserResource(ref IntPtr resPt)
        {
            ArrayList arrayList = new ArrayList();
            for (int i = 0; i < m_configDeviceTree.Count; i++)
            {
                TreeNode treeNode = (TreeNode)m_configDeviceTree[i];
                if (((TreeNode)m_configDeviceTree[i]) is TriStateTreeNode triStateTreeNode && triStateTreeNode.Checked && treeNode.BackColor != GROUP_RESOURCE_COLOR)
                {
                    GARNEMEX_UCFG_Resource value = default(GARNEMEX_UCFG_Resource);
                    value.sPuID = treeNode.Name;
                    value.szPermissions = default(AAA_PUPermissions);
                    value.szPermissions.config = 1;
                    value.szPermissions.channel = new byte[64];
                    value.szPermissions.iSize = Marshal.SizeOf(typeof(AAA_PUPermissions));
                    arrayList.Add(value);
                }
            }
            for (int j = 0; j < m_browseDeviceTree.Count; j++)
            {
                TriStateTreeNode TriNode = (TriStateTreeNode)m_browseDeviceTree[j];
                if (TriNode.CheckState != 0)
                {
                    AddResourceToList(TriNode, ref arrayList);
                }
            }
            // The block holds exactly the count that is returned, so the native side reads
            // iResource structs from pResource.
            resPt = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_UCFG_Resource)) * arrayList.Count);
            IntPtr intPtr = resPt;
            foreach (GARNEMEX_UCFG_Resource item in arrayList)
            {
                Marshal.StructureToPtr(item, intPtr, fDeleteOld: false);
                intPtr += Marshal.SizeOf(typeof(GARNEMEX_UCFG_Resource));
            }
            return arrayList.Count;
        }

        /// <summary>
        /// Sends the edited user to the server. Nothing happens without an active default session
        /// or when the user id is not in the global user list. setUserInfo runs first, so the held
        /// UserInfo already carries the edits when the command is queued.
        /// </summary>
        private void buttonConfig_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null || m_globalParam.garnemexSession.DefaultSession.status == false)
            {
                return;
            }
            setUserInfo();
            UserInfo user = m_globalParam.userGroupInfo.getUser(m_userInfo.id);
            if (user == null)
            {
                return;
            }
            // When the edited account is the logged-in one, a message about not changing one's own
            // resources is shown through the interface helper.
            if (user.id.Equals(m_globalParam.config.LoginUsrName))
            {
                CuToInterface commandManager = m_globalParam.cuToInterface;
                string name = MultiLanguage.ConvertString("ShowUserInfo", "ModResource", "不可修改自己的资源");
                commandManager.showMessageBox(new EventRecord(name));
            }
            // A password mismatch only shows a message box and sends nothing, so Apply stays
            // enabled for another try.
            if (checkBoxModPasswd.Checked && !textBoxPassword.Text.Equals(textBoxConfirmPassword.Text))
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "两次输入密码不一致"));
            }
            else
            {
                NetCommand netCommand = new NetCommand();
                netCommand.commandOper = -1;
                GARNEMEX_UCFG_UserInfo value = default(GARNEMEX_UCFG_UserInfo);
                value.sId = m_userInfo.id;
                // Each permission flag is sent as a byte, 1 for checked and 0 otherwise. The PTZ
                // level fits in a byte because the spinner's Maximum is 63.
                value.szSysadmin.devadmin = (checkBoxDeviceManage.Checked ? ((byte)1) : ((byte)0));
                value.szSysadmin.devassign = (checkBoxDeviceAllocate.Checked ? ((byte)1) : ((byte)0));
                value.szSysadmin.useradmin = (checkBoxUserManage.Checked ? ((byte)1) : ((byte)0));
                value.szSysadmin.groupadmin = (checkBoxGroupManage.Checked ? ((byte)1) : ((byte)0));
                value.szSysadmin.ptz = (byte)numericUpDownPtzLevel.Value;
                value.szSysadmin.NRU = (checkBoxNRUPermission.Checked ? ((byte)1) : ((byte)0));
                value.szSysadmin.VTDU = (checkBoxVTDUPermission.Checked ? ((byte)1) : ((byte)0));
                value.szSysadmin.alarmLinkage = (checkBoxAlarmLinkagePermission.Checked ? ((byte)1) : ((byte)0));
                value.szSysadmin.electricFence = (checkBoxelEctricFencePermission.Checked ? ((byte)1) : ((byte)0));
                value.szSysadmin.downloadDataControl = (checkBoxDownload.Checked ? ((byte)1) : ((byte)0));
                value.sName = textBoxUserName.Text;
                value.sPhone = textBoxPhone.Text;
                value.sEmail = textBoxEmail.Text;
                value.sPosition = textBoxUserPosition.Text;
                value.sDescription = textBoxDescription.Text;
                value.iMaxDialogCount = m_maxDialogCount;
                value.iExpire = m_expire;
                // bSetPasswd stays 0 unless the change-password box is checked, so the password
                // text is sent only on request.
                if (checkBoxModPasswd.Checked)
                {
                    value.bSetPasswd = 1;
                    value.sPasswd = Password;
                }
                value.sGroupId = CurrentUserGroup.id;
                // The allocator id is copied only when the held user has a non-empty creator id;
                // otherwise the field keeps its default.
                if (m_userInfo.createrId != null && m_userInfo.createrId != "")
                {
                    value.sAllocateId = m_userInfo.createrId;
                }
                netCommand.commandType = 139268;
                // The command data is the user from the global list, not the held m_userInfo
                // object, and modifyUserInfoProc is the function the sender calls to send it.
                netCommand.commandData = user;
                netCommand.sendFunction = m_globalParam.userGroupInfo.modifyUserInfoProc;
                buttonConfig.Enabled = true;
                // Users in the Admin group are sent with no resource list. Other users send the
                // stored list when no tree has been edited since showUserInfo, and otherwise the
                // list rebuilt from the tree snapshots.
                if (user.groupInfo.id.Equals("Admin"))
                {
                    value.iResource = 0u;
                    value.pResource = IntPtr.Zero;
                }
                else if (m_configDeviceTree.Count == 0 && m_browseDeviceTree.Count == 0)
                {
                    value.iResource = (uint)GetUserResource2(ref value.pResource);
                }
                else
                {
                    value.iResource = (uint)GetUserResource(ref value.pResource);
                }
                // The whole struct, including the pointer to the resource array, is marshaled into
                // its own unmanaged block, whose address travels as the command's userData.
                IntPtr intPtr = Marshal.AllocHGlobal(Marshal.SizeOf(value));
                Marshal.StructureToPtr(value, intPtr, fDeleteOld: false);
                netCommand.userData = intPtr;
                m_globalParam.netCmdSender.sendCmdImmediate(netCommand);
                buttonConfig.Enabled = false;
            }
        }

        /// <summary>
        /// The password boxes are editable only while change-password is checked.
        /// </summary>
        private void checkBoxModPasswd_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxModPasswd.Checked)
            {
                textBoxPassword.ReadOnly = false;
                textBoxConfirmPassword.ReadOnly = false;
            }
            else
            {
                textBoxPassword.ReadOnly = true;
                textBoxConfirmPassword.ReadOnly = true;
            }
        }

        /// <summary>
        /// Replaces the management-tree snapshot with the nodes of source and enables Apply. A
        /// non-empty snapshot makes Apply rebuild resources from the trees.
        /// </summary>
        internal void getManagerTreeChangeDate(TreeNodeCollection source)
        {
            m_configDeviceTree.Clear();
            buttonConfig.Enabled = true;
            backupTreeViewNode(source, m_configDeviceTree);
        }

        /// <summary>
        /// Same as getManagerTreeChangeDate, but for the browse-permission tree.
        /// </summary>
        internal void getBrowseTreeChangeDate(TreeNodeCollection source)
        {
            m_browseDeviceTree.Clear();
            buttonConfig.Enabled = true;
            backupTreeViewNode(source, m_browseDeviceTree);
        }

        /// <summary>
        /// Stores references to the nodes, not copies, so later check changes in the source tree
        /// show up at Apply. The foreach cast throws InvalidCastException if any top-level node is
        /// not a TriStateTreeNode.
        /// </summary>
        private void backupTreeViewNode(TreeNodeCollection source, ArrayList dest)
        {
            foreach (TriStateTreeNode item in source)
            {
                dest.Add(item);
            }
        }

        /// <summary>
        /// Opens or closes the group drop-down, which is a hidden tree view placed under the group
        /// text box, and swaps the arrow image to match.
        /// </summary>
        private void userGroupListIsVisible()
        {
            if (treeViewUserGroupList.Visible)
            {
                treeViewUserGroupList.Visible = false;
                labelUpDown.Image = Resources.login_inputbtn_normal;
            }
            else
            {
                treeViewUserGroupList.Visible = true;
                labelUpDown.Image = Resources.login_inputbtn_down;
            }
        }

        private void labelUpDown_MouseDown(object sender, MouseEventArgs e)
        {
            userGroupListIsVisible();
        }

        /// <summary>
        /// Hover images change only while the list is closed, so the pressed image stays while it
        /// is open.
        /// </summary>
        private void labelUpDown_MouseEnter(object sender, EventArgs e)
        {
            if (!treeViewUserGroupList.Visible)
            {
                labelUpDown.Image = Resources.login_inputbtn_highlight;
            }
        }

        private void labelUpDown_MouseLeave(object sender, EventArgs e)
        {
            if (!treeViewUserGroupList.Visible)
            {
                labelUpDown.Image = Resources.login_inputbtn_normal;
            }
        }

        public GroupInfo CurrentUserGroup
        {
            get
            {
                return m_CurrentUserGroup;
            }
            set
            {
                m_CurrentUserGroup = value;
            }
        }

        /// <summary>
        /// Makes the check boxes of the group tree behave as a single choice. Checking a node
        /// unchecks the node checked before and makes it the current group. Unchecking a node only
        /// restores the original group name in the text box, and CurrentUserGroup keeps its last
        /// value. Clicks on empty space do nothing.
        /// </summary>
        private void treeViewUserGroupList_MouseClick(object sender, MouseEventArgs e)
        {
            TreeNode nodeAt = treeViewUserGroupList.GetNodeAt(new Point(e.X, e.Y));
            if (nodeAt == null)
            {
                return;
            }
            if (!buttonConfig.Enabled)
            {
                buttonConfig.Enabled = true;
            }
            if (nodeAt.Checked)
            {
                if (m_preCheckedNode != null && m_preCheckedNode != nodeAt)
                {
                    m_preCheckedNode.Checked = false;
                }
                m_preCheckedNode = nodeAt;
                CurrentUserGroup = (GroupInfo)nodeAt.Tag;
                textBoxUserGroup.Text = nodeAt.Text;
            }
            else
            {
                textBoxUserGroup.Text = m_initGroupText;
            }
        }

        /// <summary>
        /// Turns all permission controls and the change-password box on or off together; it is used
        /// to stop non-admin users from editing their own rights.
        /// </summary>
        private void EnabelAuthCheck(bool bEnabel)
        {
            checkBoxUserManage.Enabled = bEnabel;
            checkBoxGroupManage.Enabled = bEnabel;
            checkBoxDeviceAllocate.Enabled = bEnabel;
            checkBoxDeviceManage.Enabled = bEnabel;
            checkBoxNRUPermission.Enabled = bEnabel;
            checkBoxVTDUPermission.Enabled = bEnabel;
            checkBoxAlarmLinkagePermission.Enabled = bEnabel;
            checkBoxelEctricFencePermission.Enabled = bEnabel;
            checkBoxDownload.Enabled = bEnabel;
            numericUpDownPtzLevel.Enabled = bEnabel;
            checkBoxModPasswd.Enabled = bEnabel;
        }

        /// <summary>
        /// Group-manage and device-allocate depend on user-manage. Turning user-manage off clears
        /// and disables both, and turning it on enables them without checking them.
        /// </summary>
        private void checkBoxUserManage_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxUserManage.Checked)
            {
                checkBoxGroupManage.Enabled = true;
                checkBoxDeviceAllocate.Enabled = true;
                return;
            }
            checkBoxGroupManage.Checked = false;
            checkBoxDeviceAllocate.Checked = false;
            checkBoxGroupManage.Enabled = false;
            checkBoxDeviceAllocate.Enabled = false;
        }

        /// <summary>
        /// Shared MouseClick handler for the permission boxes; a click enables Apply even if the
        /// value ends up unchanged.
        /// </summary>
        private void checkBoxAuthState_MouseClick(object sender, MouseEventArgs e)
        {
            if (!buttonConfig.Enabled)
            {
                buttonConfig.Enabled = true;
            }
        }

        private void numericUpDownPtzLevel_MouseClick(object sender, MouseEventArgs e)
        {
            if (!buttonConfig.Enabled)
            {
                buttonConfig.Enabled = true;
            }
        }

        private void checkBoxUnlimitedDialog_CheckedChanged(object sender, EventArgs e)
        {
            numericUpMaxDialog.Enabled = !checkBoxUnlimitedDialog.Checked;
        }

        /// <summary>
        /// Click runs after the CheckBox has toggled, so an unchecked state here means a limit is
        /// now in force, and focus moves to the spinner so a value can be typed.
        /// </summary>
        private void checkBoxUnlimitedDialog_Click(object sender, EventArgs e)
        {
            if (!buttonConfig.Enabled)
            {
                buttonConfig.Enabled = true;
            }
            if (sender is CheckBox && !((CheckBox)sender).Checked)
            {
                numericUpMaxDialog.Focus();
            }
        }

        private void numericUpMaxDialog_Click(object sender, EventArgs e)
        {
            if (!buttonConfig.Enabled)
            {
                buttonConfig.Enabled = true;
            }
        }

        /// <summary>
        /// Unlike the text boxes, this handler ignores bAutoShow, so setting the box from code also
        /// enables Apply.
        /// </summary>
        private void checkBoxDownload_CheckedChanged(object sender, EventArgs e)
        {
            if (!buttonConfig.Enabled)
            {
                buttonConfig.Enabled = true;
            }
        }

        /// <summary>
        /// Fires for code assignments as well as user edits, so the m_expire setter in showUserInfo
        /// can enable Apply.
        /// </summary>
        private void dateTimePickerExpire_ValueChanged(object sender, EventArgs e)
        {
            if (!buttonConfig.Enabled)
            {
                buttonConfig.Enabled = true;
            }
        }

        /// <summary>
        /// Disposes the designer component container along with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Apply starts disabled, the password boxes start read-only with a
        /// 31-character limit, the video spinner starts at 10 with a minimum of 1, and the PTZ
        /// spinner tops out at 63. The group tree view starts hidden over the area below the group
        /// text box so that it opens like a drop-down. textBoxGroup, textBoxPrePreGroup and their
        /// labels are hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.label8 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.buttonConfig = new System.Windows.Forms.Button();
            this.tabControlUserInfo = new System.Windows.Forms.TabControl();
            this.tabPageUserInfo = new System.Windows.Forms.TabPage();
            this.treeViewUserGroupList = new System.Windows.Forms.TreeView();
            this.dateTimePickerExpire = new System.Windows.Forms.DateTimePicker();
            this.label11 = new System.Windows.Forms.Label();
            this.checkBoxDownload = new System.Windows.Forms.CheckBox();
            this.checkBoxUnlimitedDialog = new System.Windows.Forms.CheckBox();
            this.numericUpMaxDialog = new System.Windows.Forms.NumericUpDown();
            this.labelMaxDialog = new System.Windows.Forms.Label();
            this.numericUpDownPtzLevel = new System.Windows.Forms.NumericUpDown();
            this.textBoxConfirmPassword = new System.Windows.Forms.TextBox();
            this.checkBoxModPasswd = new System.Windows.Forms.CheckBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelConfirmPassword = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelUpDown = new System.Windows.Forms.Label();
            this.textBoxUserGroup = new System.Windows.Forms.TextBox();
            this.checkBoxelEctricFencePermission = new System.Windows.Forms.CheckBox();
            this.checkBoxAlarmLinkagePermission = new System.Windows.Forms.CheckBox();
            this.checkBoxVTDUPermission = new System.Windows.Forms.CheckBox();
            this.checkBoxNRUPermission = new System.Windows.Forms.CheckBox();
            this.textBoxPrePreGroup = new System.Windows.Forms.TextBox();
            this.labelPrePreGroup = new System.Windows.Forms.Label();
            this.textBoxUserPosition = new System.Windows.Forms.TextBox();
            this.labelUserPosition = new System.Windows.Forms.Label();
            this.textBoxEmail = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxDeviceAllocate = new System.Windows.Forms.CheckBox();
            this.checkBoxDeviceManage = new System.Windows.Forms.CheckBox();
            this.checkBoxUserManage = new System.Windows.Forms.CheckBox();
            this.checkBoxGroupManage = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.buttonResourceInfo = new System.Windows.Forms.Button();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.textBoxAllocator = new System.Windows.Forms.TextBox();
            this.textBoxGroup = new System.Windows.Forms.TextBox();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.textBoxPhone = new System.Windows.Forms.TextBox();
            this.textBoxUserId = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.labelPreGroup = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label70 = new System.Windows.Forms.Label();
            this.panel3.SuspendLayout();
            this.tabControlUserInfo.SuspendLayout();
            this.tabPageUserInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpMaxDialog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPtzLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            //
            // label8
            //
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label8.Location = new System.Drawing.Point(3, 5);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(93, 20);
            this.label8.TabIndex = 0;
            this.label8.Text = "配置中心";
            //
            // panel3
            //
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                                                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.buttonConfig);
            this.panel3.Controls.Add(this.label8);
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1208, 33);
            this.panel3.TabIndex = 48;
            //
            // buttonConfig
            //
            this.buttonConfig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                                                              | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonConfig.Enabled = false;
            this.buttonConfig.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonConfig.Location = new System.Drawing.Point(1125, 2);
            this.buttonConfig.Name = "buttonConfig";
            this.buttonConfig.Size = new System.Drawing.Size(75, 27);
            this.buttonConfig.TabIndex = 3;
            this.buttonConfig.Text = "应用";
            this.buttonConfig.UseVisualStyleBackColor = true;
            this.buttonConfig.Click += new System.EventHandler(this.buttonConfig_Click);
            //
            // tabControlUserInfo
            //
            this.tabControlUserInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                                                                        | System.Windows.Forms.AnchorStyles.Left)
                                                                                       | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlUserInfo.Controls.Add(this.tabPageUserInfo);
            this.tabControlUserInfo.Location = new System.Drawing.Point(3, 39);
            this.tabControlUserInfo.Name = "tabControlUserInfo";
            this.tabControlUserInfo.SelectedIndex = 0;
            this.tabControlUserInfo.Size = new System.Drawing.Size(1202, 804);
            this.tabControlUserInfo.TabIndex = 147;
            this.tabControlUserInfo.SelectedIndexChanged += new System.EventHandler(this.tabControlUserInfo_SelectedIndexChanged);
            //
            // tabPageUserInfo
            //
            this.tabPageUserInfo.AutoScroll = true;
            this.tabPageUserInfo.Controls.Add(this.treeViewUserGroupList);
            this.tabPageUserInfo.Controls.Add(this.dateTimePickerExpire);
            this.tabPageUserInfo.Controls.Add(this.label11);
            this.tabPageUserInfo.Controls.Add(this.checkBoxDownload);
            this.tabPageUserInfo.Controls.Add(this.checkBoxUnlimitedDialog);
            this.tabPageUserInfo.Controls.Add(this.numericUpMaxDialog);
            this.tabPageUserInfo.Controls.Add(this.labelMaxDialog);
            this.tabPageUserInfo.Controls.Add(this.numericUpDownPtzLevel);
            this.tabPageUserInfo.Controls.Add(this.textBoxConfirmPassword);
            this.tabPageUserInfo.Controls.Add(this.checkBoxModPasswd);
            this.tabPageUserInfo.Controls.Add(this.textBoxPassword);
            this.tabPageUserInfo.Controls.Add(this.labelConfirmPassword);
            this.tabPageUserInfo.Controls.Add(this.labelPassword);
            this.tabPageUserInfo.Controls.Add(this.labelUpDown);
            this.tabPageUserInfo.Controls.Add(this.textBoxUserGroup);
            this.tabPageUserInfo.Controls.Add(this.checkBoxelEctricFencePermission);
            this.tabPageUserInfo.Controls.Add(this.checkBoxAlarmLinkagePermission);
            this.tabPageUserInfo.Controls.Add(this.checkBoxVTDUPermission);
            this.tabPageUserInfo.Controls.Add(this.checkBoxNRUPermission);
            this.tabPageUserInfo.Controls.Add(this.textBoxPrePreGroup);
            this.tabPageUserInfo.Controls.Add(this.labelPrePreGroup);
            this.tabPageUserInfo.Controls.Add(this.textBoxUserPosition);
            this.tabPageUserInfo.Controls.Add(this.labelUserPosition);
            this.tabPageUserInfo.Controls.Add(this.textBoxEmail);
            this.tabPageUserInfo.Controls.Add(this.label2);
            this.tabPageUserInfo.Controls.Add(this.checkBoxDeviceAllocate);
            this.tabPageUserInfo.Controls.Add(this.checkBoxDeviceManage);
            this.tabPageUserInfo.Controls.Add(this.checkBoxUserManage);
            this.tabPageUserInfo.Controls.Add(this.checkBoxGroupManage);
            this.tabPageUserInfo.Controls.Add(this.label5);
            this.tabPageUserInfo.Controls.Add(this.buttonResourceInfo);
            this.tabPageUserInfo.Controls.Add(this.textBoxDescription);
            this.tabPageUserInfo.Controls.Add(this.textBoxAllocator);
            this.tabPageUserInfo.Controls.Add(this.textBoxGroup);
            this.tabPageUserInfo.Controls.Add(this.textBoxUserName);
            this.tabPageUserInfo.Controls.Add(this.textBoxPhone);
            this.tabPageUserInfo.Controls.Add(this.textBoxUserId);
            this.tabPageUserInfo.Controls.Add(this.label10);
            this.tabPageUserInfo.Controls.Add(this.label9);
            this.tabPageUserInfo.Controls.Add(this.labelPreGroup);
            this.tabPageUserInfo.Controls.Add(this.label7);
            this.tabPageUserInfo.Controls.Add(this.label4);
            this.tabPageUserInfo.Controls.Add(this.label3);
            this.tabPageUserInfo.Controls.Add(this.label1);
            this.tabPageUserInfo.Controls.Add(this.label6);
            this.tabPageUserInfo.Controls.Add(this.pictureBox1);
            this.tabPageUserInfo.Controls.Add(this.label70);
            this.tabPageUserInfo.Location = new System.Drawing.Point(4, 22);
            this.tabPageUserInfo.Name = "tabPageUserInfo";
            this.tabPageUserInfo.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageUserInfo.Size = new System.Drawing.Size(1194, 778);
            this.tabPageUserInfo.TabIndex = 0;
            this.tabPageUserInfo.Text = "用户信息";
            this.tabPageUserInfo.UseVisualStyleBackColor = true;
            //
            // dateTimePickerExpire
            //
            this.dateTimePickerExpire.Location = new System.Drawing.Point(220, 577);
            this.dateTimePickerExpire.Name = "dateTimePickerExpire";
            this.dateTimePickerExpire.ShowCheckBox = true;
            this.dateTimePickerExpire.Size = new System.Drawing.Size(132, 21);
            this.dateTimePickerExpire.TabIndex = 195;
            this.dateTimePickerExpire.ValueChanged += new System.EventHandler(this.dateTimePickerExpire_ValueChanged);
            //
            // label11
            //
            this.label11.Location = new System.Drawing.Point(83, 579);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(124, 19);
            this.label11.TabIndex = 194;
            this.label11.Text = "有效期：";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // checkBoxDownload
            //
            this.checkBoxDownload.AutoSize = true;
            this.checkBoxDownload.Location = new System.Drawing.Point(391, 169);
            this.checkBoxDownload.Name = "checkBoxDownload";
            this.checkBoxDownload.Size = new System.Drawing.Size(96, 16);
            this.checkBoxDownload.TabIndex = 193;
            this.checkBoxDownload.Text = "文件下载权限";
            this.checkBoxDownload.UseVisualStyleBackColor = true;
            this.checkBoxDownload.CheckedChanged += new System.EventHandler(this.checkBoxDownload_CheckedChanged);
            //
            // checkBoxUnlimitedDialog
            //
            this.checkBoxUnlimitedDialog.Location = new System.Drawing.Point(345, 546);
            this.checkBoxUnlimitedDialog.Name = "checkBoxUnlimitedDialog";
            this.checkBoxUnlimitedDialog.Size = new System.Drawing.Size(78, 18);
            this.checkBoxUnlimitedDialog.TabIndex = 192;
            this.checkBoxUnlimitedDialog.Text = "取消限制";
            this.checkBoxUnlimitedDialog.UseVisualStyleBackColor = true;
            this.checkBoxUnlimitedDialog.CheckedChanged += new System.EventHandler(this.checkBoxUnlimitedDialog_CheckedChanged);
            this.checkBoxUnlimitedDialog.Click += new System.EventHandler(this.checkBoxUnlimitedDialog_Click);
            //
            // numericUpMaxDialog
            //
            this.numericUpMaxDialog.Location = new System.Drawing.Point(220, 546);
            this.numericUpMaxDialog.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpMaxDialog.Name = "numericUpMaxDialog";
            this.numericUpMaxDialog.Size = new System.Drawing.Size(119, 21);
            this.numericUpMaxDialog.TabIndex = 191;
            this.numericUpMaxDialog.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpMaxDialog.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpMaxDialog.Click += new System.EventHandler(this.numericUpMaxDialog_Click);
            //
            // labelMaxDialog
            //
            this.labelMaxDialog.Location = new System.Drawing.Point(66, 548);
            this.labelMaxDialog.Name = "labelMaxDialog";
            this.labelMaxDialog.Size = new System.Drawing.Size(141, 48);
            this.labelMaxDialog.TabIndex = 190;
            this.labelMaxDialog.Text = "最大并发视频数：";
            this.labelMaxDialog.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // numericUpDownPtzLevel
            //
            this.numericUpDownPtzLevel.Location = new System.Drawing.Point(220, 417);
            this.numericUpDownPtzLevel.Maximum = new decimal(new int[] {
            63,
            0,
            0,
            0});
            this.numericUpDownPtzLevel.Name = "numericUpDownPtzLevel";
            this.numericUpDownPtzLevel.Size = new System.Drawing.Size(415, 21);
            this.numericUpDownPtzLevel.TabIndex = 188;
            this.numericUpDownPtzLevel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.numericUpDownPtzLevel_MouseClick);
            //
            // textBoxConfirmPassword
            //
            this.textBoxConfirmPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.textBoxConfirmPassword.Location = new System.Drawing.Point(313, 225);
            this.textBoxConfirmPassword.MaxLength = 31;
            this.textBoxConfirmPassword.Name = "textBoxConfirmPassword";
            this.textBoxConfirmPassword.PasswordChar = '*';
            this.textBoxConfirmPassword.ReadOnly = true;
            this.textBoxConfirmPassword.ShortcutsEnabled = false;
            this.textBoxConfirmPassword.Size = new System.Drawing.Size(322, 21);
            this.textBoxConfirmPassword.TabIndex = 187;
            //
            // checkBoxModPasswd
            //
            this.checkBoxModPasswd.AutoSize = true;
            this.checkBoxModPasswd.Location = new System.Drawing.Point(220, 169);
            this.checkBoxModPasswd.Name = "checkBoxModPasswd";
            this.checkBoxModPasswd.Size = new System.Drawing.Size(72, 16);
            this.checkBoxModPasswd.TabIndex = 184;
            this.checkBoxModPasswd.Text = "修改密码";
            this.checkBoxModPasswd.UseVisualStyleBackColor = true;
            this.checkBoxModPasswd.CheckedChanged += new System.EventHandler(this.checkBoxModPasswd_CheckedChanged);
            this.checkBoxModPasswd.MouseClick += new System.Windows.Forms.MouseEventHandler(this.checkBoxAuthState_MouseClick);
            //
            // textBoxPassword
            //
            this.textBoxPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.textBoxPassword.Location = new System.Drawing.Point(313, 195);
            this.textBoxPassword.MaxLength = 31;
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.ReadOnly = true;
            this.textBoxPassword.ShortcutsEnabled = false;
            this.textBoxPassword.Size = new System.Drawing.Size(322, 21);
            this.textBoxPassword.TabIndex = 186;
            //
            // labelConfirmPassword
            //
            this.labelConfirmPassword.AutoSize = true;
            this.labelConfirmPassword.Location = new System.Drawing.Point(218, 228);
            this.labelConfirmPassword.Name = "labelConfirmPassword";
            this.labelConfirmPassword.Size = new System.Drawing.Size(89, 12);
            this.labelConfirmPassword.TabIndex = 185;
            this.labelConfirmPassword.Text = "再次输入密码：";
            //
            // labelPassword
            //
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(218, 198);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(41, 12);
            this.labelPassword.TabIndex = 183;
            this.labelPassword.Text = "密码：";
            //
            // labelUpDown
            //
            this.labelUpDown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelUpDown.Image = global::ElleVo.Properties.Resources.login_inputbtn_normal;
            this.labelUpDown.Location = new System.Drawing.Point(614, 362);
            this.labelUpDown.Name = "labelUpDown";
            this.labelUpDown.Size = new System.Drawing.Size(21, 21);
            this.labelUpDown.TabIndex = 182;
            this.labelUpDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelUpDown_MouseDown);
            this.labelUpDown.MouseEnter += new System.EventHandler(this.labelUpDown_MouseEnter);
            this.labelUpDown.MouseLeave += new System.EventHandler(this.labelUpDown_MouseLeave);
            //
            // textBoxUserGroup
            //
            this.textBoxUserGroup.Location = new System.Drawing.Point(220, 362);
            this.textBoxUserGroup.Name = "textBoxUserGroup";
            this.textBoxUserGroup.ReadOnly = true;
            this.textBoxUserGroup.Size = new System.Drawing.Size(394, 21);
            this.textBoxUserGroup.TabIndex = 181;
            //
            // checkBoxelEctricFencePermission
            //
            this.checkBoxelEctricFencePermission.AutoSize = true;
            this.checkBoxelEctricFencePermission.Location = new System.Drawing.Point(780, 147);
            this.checkBoxelEctricFencePermission.Name = "checkBoxelEctricFencePermission";
            this.checkBoxelEctricFencePermission.Size = new System.Drawing.Size(120, 16);
            this.checkBoxelEctricFencePermission.TabIndex = 177;
            this.checkBoxelEctricFencePermission.Text = "电子围栏管理权限";
            this.checkBoxelEctricFencePermission.UseVisualStyleBackColor = true;
            this.checkBoxelEctricFencePermission.MouseClick += new System.Windows.Forms.MouseEventHandler(this.checkBoxAuthState_MouseClick);
            //
            // checkBoxAlarmLinkagePermission
            //
            this.checkBoxAlarmLinkagePermission.AutoSize = true;
            this.checkBoxAlarmLinkagePermission.Location = new System.Drawing.Point(564, 147);
            this.checkBoxAlarmLinkagePermission.Name = "checkBoxAlarmLinkagePermission";
            this.checkBoxAlarmLinkagePermission.Size = new System.Drawing.Size(120, 16);
            this.checkBoxAlarmLinkagePermission.TabIndex = 178;
            this.checkBoxAlarmLinkagePermission.Text = "报警联动管理权限";
            this.checkBoxAlarmLinkagePermission.UseVisualStyleBackColor = true;
            this.checkBoxAlarmLinkagePermission.MouseClick += new System.Windows.Forms.MouseEventHandler(this.checkBoxAuthState_MouseClick);
            //
            // checkBoxVTDUPermission
            //
            this.checkBoxVTDUPermission.AutoSize = true;
            this.checkBoxVTDUPermission.Location = new System.Drawing.Point(391, 147);
            this.checkBoxVTDUPermission.Name = "checkBoxVTDUPermission";
            this.checkBoxVTDUPermission.Size = new System.Drawing.Size(96, 16);
            this.checkBoxVTDUPermission.TabIndex = 179;
            this.checkBoxVTDUPermission.Text = "VTDU管理权限";
            this.checkBoxVTDUPermission.UseVisualStyleBackColor = true;
            this.checkBoxVTDUPermission.MouseClick += new System.Windows.Forms.MouseEventHandler(this.checkBoxAuthState_MouseClick);
            //
            // checkBoxNRUPermission
            //
            this.checkBoxNRUPermission.AutoSize = true;
            this.checkBoxNRUPermission.Location = new System.Drawing.Point(220, 147);
            this.checkBoxNRUPermission.Name = "checkBoxNRUPermission";
            this.checkBoxNRUPermission.Size = new System.Drawing.Size(90, 16);
            this.checkBoxNRUPermission.TabIndex = 180;
            this.checkBoxNRUPermission.Text = "NRU管理权限";
            this.checkBoxNRUPermission.UseVisualStyleBackColor = true;
            this.checkBoxNRUPermission.MouseClick += new System.Windows.Forms.MouseEventHandler(this.checkBoxAuthState_MouseClick);
            //
            // textBoxPrePreGroup
            //
            this.textBoxPrePreGroup.Enabled = false;
            this.textBoxPrePreGroup.Location = new System.Drawing.Point(220, 477);
            this.textBoxPrePreGroup.Name = "textBoxPrePreGroup";
            this.textBoxPrePreGroup.Size = new System.Drawing.Size(0, 21);
            this.textBoxPrePreGroup.TabIndex = 176;
            this.textBoxPrePreGroup.Visible = false;
            //
            // labelPrePreGroup
            //
            this.labelPrePreGroup.Location = new System.Drawing.Point(44, 482);
            this.labelPrePreGroup.Name = "labelPrePreGroup";
            this.labelPrePreGroup.Size = new System.Drawing.Size(88, 0);
            this.labelPrePreGroup.TabIndex = 175;
            this.labelPrePreGroup.Text = "上上级部门：";
            this.labelPrePreGroup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelPrePreGroup.Visible = false;
            //
            // textBoxUserPosition
            //
            this.textBoxUserPosition.Location = new System.Drawing.Point(220, 335);
            this.textBoxUserPosition.Name = "textBoxUserPosition";
            this.textBoxUserPosition.Size = new System.Drawing.Size(415, 21);
            this.textBoxUserPosition.TabIndex = 174;
            this.textBoxUserPosition.TextChanged += new System.EventHandler(this.textBoxUserInfo_TextChanged);
            this.textBoxUserPosition.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxUserInfo_KeyPress);
            //
            // labelUserPosition
            //
            this.labelUserPosition.Location = new System.Drawing.Point(54, 341);
            this.labelUserPosition.Name = "labelUserPosition";
            this.labelUserPosition.Size = new System.Drawing.Size(151, 12);
            this.labelUserPosition.TabIndex = 173;
            this.labelUserPosition.Text = "职称：";
            this.labelUserPosition.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // textBoxEmail
            //
            this.textBoxEmail.Location = new System.Drawing.Point(220, 308);
            this.textBoxEmail.Name = "textBoxEmail";
            this.textBoxEmail.Size = new System.Drawing.Size(415, 21);
            this.textBoxEmail.TabIndex = 172;
            this.textBoxEmail.TextChanged += new System.EventHandler(this.textBoxUserInfo_TextChanged);
            this.textBoxEmail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxUserInfo_KeyPress);
            //
            // label2
            //
            this.label2.Location = new System.Drawing.Point(54, 311);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(153, 12);
            this.label2.TabIndex = 171;
            this.label2.Text = "电子邮件：";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // checkBoxDeviceAllocate
            //
            this.checkBoxDeviceAllocate.AutoSize = true;
            this.checkBoxDeviceAllocate.Enabled = false;
            this.checkBoxDeviceAllocate.Location = new System.Drawing.Point(564, 122);
            this.checkBoxDeviceAllocate.Name = "checkBoxDeviceAllocate";
            this.checkBoxDeviceAllocate.Size = new System.Drawing.Size(96, 16);
            this.checkBoxDeviceAllocate.TabIndex = 170;
            this.checkBoxDeviceAllocate.Text = "设备分配权限";
            this.checkBoxDeviceAllocate.UseVisualStyleBackColor = true;
            this.checkBoxDeviceAllocate.MouseClick += new System.Windows.Forms.MouseEventHandler(this.checkBoxAuthState_MouseClick);
            //
            // checkBoxDeviceManage
            //
            this.checkBoxDeviceManage.AutoSize = true;
            this.checkBoxDeviceManage.Location = new System.Drawing.Point(780, 122);
            this.checkBoxDeviceManage.Name = "checkBoxDeviceManage";
            this.checkBoxDeviceManage.Size = new System.Drawing.Size(96, 16);
            this.checkBoxDeviceManage.TabIndex = 169;
            this.checkBoxDeviceManage.Text = "设备管理权限";
            this.checkBoxDeviceManage.UseVisualStyleBackColor = true;
            this.checkBoxDeviceManage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.checkBoxAuthState_MouseClick);
            //
            // checkBoxUserManage
            //
            this.checkBoxUserManage.AutoSize = true;
            this.checkBoxUserManage.Location = new System.Drawing.Point(220, 122);
            this.checkBoxUserManage.Name = "checkBoxUserManage";
            this.checkBoxUserManage.Size = new System.Drawing.Size(96, 16);
            this.checkBoxUserManage.TabIndex = 168;
            this.checkBoxUserManage.Text = "用户管理权限";
            this.checkBoxUserManage.UseVisualStyleBackColor = true;
            this.checkBoxUserManage.CheckedChanged += new System.EventHandler(this.checkBoxUserManage_CheckedChanged);
            this.checkBoxUserManage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.checkBoxAuthState_MouseClick);
            //
            // checkBoxGroupManage
            //
            this.checkBoxGroupManage.AutoSize = true;
            this.checkBoxGroupManage.Enabled = false;
            this.checkBoxGroupManage.Location = new System.Drawing.Point(391, 122);
            this.checkBoxGroupManage.Name = "checkBoxGroupManage";
            this.checkBoxGroupManage.Size = new System.Drawing.Size(84, 16);
            this.checkBoxGroupManage.TabIndex = 167;
            this.checkBoxGroupManage.Text = "组管理权限";
            this.checkBoxGroupManage.UseVisualStyleBackColor = true;
            this.checkBoxGroupManage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.checkBoxAuthState_MouseClick);
            //
            // label5
            //
            this.label5.Location = new System.Drawing.Point(28, 419);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(177, 12);
            this.label5.TabIndex = 165;
            this.label5.Text = "云台控制等级：";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // buttonResourceInfo
            //
            this.buttonResourceInfo.Location = new System.Drawing.Point(539, 511);
            this.buttonResourceInfo.Name = "buttonResourceInfo";
            this.buttonResourceInfo.Size = new System.Drawing.Size(96, 23);
            this.buttonResourceInfo.TabIndex = 164;
            this.buttonResourceInfo.Text = "可用设备列表";
            this.buttonResourceInfo.UseVisualStyleBackColor = true;
            this.buttonResourceInfo.Click += new System.EventHandler(this.buttonResourceInfo_Click);
            //
            // textBoxDescription
            //
            this.textBoxDescription.Location = new System.Drawing.Point(220, 443);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(415, 62);
            this.textBoxDescription.TabIndex = 163;
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxUserInfo_TextChanged);
            this.textBoxDescription.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxUserInfo_KeyPress);
            //
            // textBoxAllocator
            //
            this.textBoxAllocator.Location = new System.Drawing.Point(220, 389);
            this.textBoxAllocator.Name = "textBoxAllocator";
            this.textBoxAllocator.ReadOnly = true;
            this.textBoxAllocator.Size = new System.Drawing.Size(415, 21);
            this.textBoxAllocator.TabIndex = 162;
            //
            // textBoxGroup
            //
            this.textBoxGroup.Enabled = false;
            this.textBoxGroup.Location = new System.Drawing.Point(220, 611);
            this.textBoxGroup.Name = "textBoxGroup";
            this.textBoxGroup.Size = new System.Drawing.Size(415, 21);
            this.textBoxGroup.TabIndex = 160;
            this.textBoxGroup.Visible = false;
            this.textBoxGroup.TextChanged += new System.EventHandler(this.textBoxUserInfo_TextChanged);
            this.textBoxGroup.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxUserInfo_KeyPress);
            //
            // textBoxUserName
            //
            this.textBoxUserName.Location = new System.Drawing.Point(220, 254);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(415, 21);
            this.textBoxUserName.TabIndex = 159;
            this.textBoxUserName.TextChanged += new System.EventHandler(this.textBoxUserInfo_TextChanged);
            this.textBoxUserName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxUserInfo_KeyPress);
            //
            // textBoxPhone
            //
            this.textBoxPhone.Location = new System.Drawing.Point(220, 281);
            this.textBoxPhone.Name = "textBoxPhone";
            this.textBoxPhone.Size = new System.Drawing.Size(415, 21);
            this.textBoxPhone.TabIndex = 158;
            this.textBoxPhone.TextChanged += new System.EventHandler(this.textBoxUserInfo_TextChanged);
            this.textBoxPhone.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxUserInfo_KeyPress);
            //
            // textBoxUserId
            //
            this.textBoxUserId.Location = new System.Drawing.Point(220, 89);
            this.textBoxUserId.Name = "textBoxUserId";
            this.textBoxUserId.ReadOnly = true;
            this.textBoxUserId.Size = new System.Drawing.Size(415, 21);
            this.textBoxUserId.TabIndex = 157;
            this.textBoxUserId.TextChanged += new System.EventHandler(this.textBoxUserInfo_TextChanged);
            this.textBoxUserId.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxUserInfo_KeyPress);
            //
            // label10
            //
            this.label10.Location = new System.Drawing.Point(54, 284);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(153, 12);
            this.label10.TabIndex = 156;
            this.label10.Text = "联系电话：";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // label9
            //
            this.label9.Location = new System.Drawing.Point(54, 470);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(153, 12);
            this.label9.TabIndex = 155;
            this.label9.Text = "用户描述：";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // labelPreGroup
            //
            this.labelPreGroup.Location = new System.Drawing.Point(54, 368);
            this.labelPreGroup.Name = "labelPreGroup";
            this.labelPreGroup.Size = new System.Drawing.Size(151, 12);
            this.labelPreGroup.TabIndex = 153;
            this.labelPreGroup.Text = "部门：";
            this.labelPreGroup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // label7
            //
            this.label7.Location = new System.Drawing.Point(54, 257);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(153, 12);
            this.label7.TabIndex = 154;
            this.label7.Text = "用户姓名：";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // label4
            //
            this.label4.Location = new System.Drawing.Point(54, 614);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(151, 12);
            this.label4.TabIndex = 152;
            this.label4.Text = "所属组：";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label4.Visible = false;
            //
            // label3
            //
            this.label3.Location = new System.Drawing.Point(54, 392);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(151, 12);
            this.label3.TabIndex = 151;
            this.label3.Text = "分配者：";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(149, 91);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 150;
            this.label1.Text = "帐号：";
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(41, 90);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 14);
            this.label6.TabIndex = 149;
            this.label6.Text = "基本信息";
            //
            // pictureBox1
            //
            this.pictureBox1.Image = global::ElleVo.Properties.Resources.UserEnable_24;
            this.pictureBox1.Location = new System.Drawing.Point(30, 13);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 148;
            this.pictureBox1.TabStop = false;
            //
            // label70
            //
            this.label70.AutoSize = true;
            this.label70.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.label70.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label70.Location = new System.Drawing.Point(60, 20);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(89, 19);
            this.label70.TabIndex = 147;
            this.label70.Text = "用户信息";
            //
            // treeViewUserGroupList
            //
            this.treeViewUserGroupList.CheckBoxes = true;
            this.treeViewUserGroupList.Location = new System.Drawing.Point(220, 383);
            this.treeViewUserGroupList.Name = "treeViewUserGroupList";
            this.treeViewUserGroupList.Size = new System.Drawing.Size(394, 254);
            this.treeViewUserGroupList.TabIndex = 189;
            this.treeViewUserGroupList.Visible = false;
            this.treeViewUserGroupList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeViewUserGroupList_MouseClick);
            //
            // ShowUserInfo
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.Controls.Add(this.tabControlUserInfo);
            this.Controls.Add(this.panel3);
            this.Name = "ShowUserInfo";
            this.Size = new System.Drawing.Size(1208, 846);
            this.Load += new System.EventHandler(this.ShowUserInfo_Load);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tabControlUserInfo.ResumeLayout(false);
            this.tabPageUserInfo.ResumeLayout(false);
            this.tabPageUserInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpMaxDialog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPtzLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
