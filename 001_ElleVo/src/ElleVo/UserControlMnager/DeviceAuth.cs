/*
 * Shows the device permissions of one user or group as two check trees: manage rights per device
 * on the left, browse rights per channel on the right. The owning page first calls
 * addTabPages_DeviceAuth, which records whether changes go to the user page or the group page. It
 * then fills the trees with addGroupResource or addGroupBaseResource. Filling runs with m_bFilling
 * set so its own checks are not reported; after that, every check sends both trees to the chosen
 * page.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ElleVo.CustomControls;
using SelraRix;
using static SelraRix.UserGroupInfo;

namespace ElleVo
{
    /// <summary>
    /// 设备权限标签页：左边勾选可管理的设备，右边勾选可浏览的通道；用户页上来自所在群组的权限以群组颜色显示。
    /// 勾选变化交给所在页面（ShowUserInfo / ShowGroupInfo 的 getManagerTreeChangeDate、getBrowseTreeChangeDate），应用时由页面发送
    /// </summary>
    public class DeviceAuth : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        public TabPage tabPageDeviceAuth;
        private TriStateTreeView treeViewManage;
        private TriStateTreeView treeViewBrowse;
        private UserControlManagerType m_type;
        /// <summary>
        /// True while showResources fills the trees, so tree_AfterCheck ignores the checks made
        /// during filling.
        /// </summary>
        private bool m_bFilling;
        /// <summary>
        /// Back colour for nodes whose right comes only from the user's group.
        /// </summary>
        private static readonly Color GROUP_RESOURCE_COLOR = Color.Chocolate;

        public DeviceAuth(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            tabPageDeviceAuth = new TabPage(MultiLanguage.ConvertString("DeviceAuth", "tabPageDeviceAuth", "设备权限"));
            tabPageDeviceAuth.Name = "tabPageDeviceAuth";
            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Fill;
            table.ColumnCount = 2;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            treeViewManage = addTree(table, "treeViewManage", MultiLanguage.ConvertString("DeviceAuth", "ManageAuth", "管理权限"));
            treeViewBrowse = addTree(table, "treeViewBrowse", MultiLanguage.ConvertString("DeviceAuth", "BrowseAuth", "浏览权限"));
            tabPageDeviceAuth.Controls.Add(table);
        }

        private TriStateTreeView addTree(TableLayoutPanel table, string name, string title)
        {
            GroupBox box = new GroupBox();
            box.Dock = DockStyle.Fill;
            box.Text = title;
            TriStateTreeView tree = new TriStateTreeView();
            tree.Name = name;
            tree.Dock = DockStyle.Fill;
            tree.AfterCheck += new TreeViewEventHandler(tree_AfterCheck);
            box.Controls.Add(tree);
            table.Controls.Add(box);
            return tree;
        }

        /// <summary>
        /// The type is stored on every call, even when the tab is already present; the tab itself
        /// is added only once.
        /// </summary>
        internal void addTabPages_DeviceAuth(TabControl tabControl, UserControlManagerType type)
        {
            m_type = type;
            if (!tabControl.TabPages.Contains(tabPageDeviceAuth))
            {
                tabControl.TabPages.Add(tabPageDeviceAuth);
            }
        }

        public void clearTabPages_DeviceAuth(TabControl tabControl)
        {
            tabControl.TabPages.Remove(tabPageDeviceAuth);
        }

        /// <summary>
        /// 用户自己的权限，加上所在群组的权限
        /// </summary>
        public void addGroupResource(UserInfo userInfo)
        {
            // A user without a group shows only their own rights.
            showResources(userInfo.resourceList, userInfo.groupInfo == null ? null : userInfo.groupInfo.resourceList);
        }

        public void addGroupBaseResource(GroupInfo groupInfo)
        {
            showResources(groupInfo.resourceList, null);
        }

        /// <summary>
        /// 每台设备一个节点（浏览树下挂其通道，节点名为通道号），按权限勾选
        /// </summary>
        private void showResources(ArrayList resourceList, ArrayList groupResourceList)
        {
            // Both trees are rebuilt from the session's device list. With no default session they
            // stay empty.
            m_bFilling = true;
            treeViewManage.Nodes.Clear();
            treeViewBrowse.Nodes.Clear();
            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                foreach (CuSession.Pu pu in m_globalParam.garnemexSession.DefaultSession.puList)
                {
                    TriStateTreeNode manage = new TriStateTreeNode(pu.Name + "(" + pu.id + ")");
                    manage.Name = pu.id;
                    TriStateTreeNode browse = new TriStateTreeNode(manage.Text);
                    browse.Name = pu.id;
                    browse.IsContainer = true;
                    foreach (CuSession.Channel channel in pu.channel.deviceInfo)
                    {
                        TriStateTreeNode node = new TriStateTreeNode(channel.channelName);
                        // Channel nodes are named by channel number, so showResource can find them
                        // from the number in a permission.
                        node.Name = channel.channelNo.ToString();
                        browse.Nodes.Add(node);
                    }
                    treeViewManage.Nodes.Add(manage);
                    treeViewBrowse.Nodes.Add(browse);
                    // Group rights are applied first in the group colour, then the user's own
                    // rights in the tree's normal colour. A device or channel held both ways ends
                    // up in the normal colour; one held only through the group stays coloured.
                    showResource(groupResourceList, manage, browse, GROUP_RESOURCE_COLOR);
                    showResource(resourceList, manage, browse, treeViewManage.BackColor);
                }
            }
            m_bFilling = false;
        }

        private void showResource(ArrayList resourceList, TriStateTreeNode manage, TriStateTreeNode browse, Color color)
        {
            if (resourceList == null)
            {
                return;
            }
            // Only entries whose puId equals this device's id, the node name, apply. config sets
            // the manage check, and browse checks the matching channel node.
            foreach (ResourceInfo resource in resourceList)
            {
                if (resource.puId != manage.Name)
                {
                    continue;
                }
                if (resource.config)
                {
                    manage.BackColor = color;
                    treeViewManage.SetNodeState(manage, true, false);
                }
                foreach (ChannelPermission channel in resource.channel)
                {
                    TreeNode[] nodes = browse.Nodes.Find(channel.channelNo.ToString(), false);
                    // A browse permission for a channel number the device does not list is
                    // skipped.
                    if (channel.browse && nodes.Length > 0)
                    {
                        nodes[0].BackColor = color;
                        treeViewBrowse.SetNodeState((TriStateTreeNode)nodes[0], true, false);
                    }
                }
            }
        }

        /// <summary>
        /// 一处勾选变化，两棵树都交给页面：页面应用时由两棵树重新组成权限
        /// </summary>
        private void tree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (m_bFilling)
            {
                return;
            }
            // Each check sends the full node collections of both trees, not only the changed node.
            // When the type is neither user nor group, nothing is sent.
            if (m_type == UserControlManagerType.USERINFO)
            {
                m_globalParam.globalPage.userInfo.getManagerTreeChangeDate(treeViewManage.Nodes);
                m_globalParam.globalPage.userInfo.getBrowseTreeChangeDate(treeViewBrowse.Nodes);
            }
            else if (m_type == UserControlManagerType.GROUPINFO)
            {
                m_globalParam.globalPage.groupInfo.getManagerTreeChangeDate(treeViewManage.Nodes);
                m_globalParam.globalPage.groupInfo.getBrowseTreeChangeDate(treeViewBrowse.Nodes);
            }
        }
    }
}
