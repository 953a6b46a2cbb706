using System;
using System.Collections;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.UserGroupInfo;

namespace ElleVo
{
    /// <summary>
    /// 用户管理：群组与用户树，点击显示群组或用户页
    /// </summary>
    public class UserManageLeftSetting : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private TreeView treeViewUser;

        public UserManageLeftSetting(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            treeViewUser = new TreeView();
            treeViewUser.Name = "treeViewUser";
            treeViewUser.Dock = DockStyle.Fill;
            treeViewUser.HideSelection = false;
            this.Controls.Add(treeViewUser);
            this.Name = "UserManageLeftSetting";
        }

        /// <summary>
        /// 按服务器的群组结构重建用户树
        /// </summary>
        public void showUserTree()
        {
            treeViewUser.BeginUpdate();
            treeViewUser.Nodes.Clear();
            foreach (GroupInfo group in m_globalParam.userGroupInfo.m_groupList)
            {
                addGroupNode(treeViewUser.Nodes, group);
            }
            treeViewUser.ExpandAll();
            treeViewUser.EndUpdate();
        }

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
                TreeNode userNode = groupNode.Nodes.Add(user.id, user.Name + "(" + user.id + ")");
                userNode.Tag = user;
            }
        }

        public void onGetUserInfo(UserInfo userInfo)
        {
        }

        public void onGetGroupInfo(GroupInfo groupInfo)
        {
        }

        public void onControlResult(string id, int result)
        {
        }
    }

    /// <summary>
    /// 在线用户列表
    /// </summary>
    public class ShowOnlineUserList : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private ListView listViewOnline;

        public ShowOnlineUserList(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            listViewOnline = new ListView();
            listViewOnline.Name = "listViewOnline";
            listViewOnline.Dock = DockStyle.Fill;
            listViewOnline.View = View.Details;
            listViewOnline.FullRowSelect = true;
            listViewOnline.Columns.Add(MultiLanguage.ConvertString("ShowOnlineUserList", "UserId", "用户"), 160);
            listViewOnline.Columns.Add(MultiLanguage.ConvertString("ShowOnlineUserList", "Addr", "地址"), 160);
            this.Controls.Add(listViewOnline);
            this.Name = "ShowOnlineUserList";
        }

        public void onGetOnlineUserList(ArrayList userList)
        {
            listViewOnline.Items.Clear();
            foreach (object user in userList)
            {
                if (user is GARNEMEX_UCFG_User_Online)
                {
                    GARNEMEX_UCFG_User_Online online = (GARNEMEX_UCFG_User_Online)user;
                    listViewOnline.Items.Add(new ListViewItem(new string[] { online.sUserId, online.szAddr }));
                }
            }
        }
    }

    /// <summary>
    /// 日志查询：时间与对象过滤，设备日志和用户日志两个标签
    /// </summary>
    public class LogManageLeftSetting : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private LogFilter logFilter;

        public LogManageLeftSetting(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            logFilter = new LogFilter();
            logFilter.Dock = DockStyle.Fill;
            logFilter.SetGlobalParam(globalParam);
            this.Controls.Add(logFilter);
            this.Name = "LogManageLeftSetting";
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
            get { return true; }
        }

        public string searchPuid(string puName)
        {
            return puName;
        }
    }
}
