using System;
using System.Collections;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.UserGroupInfo;

namespace ElleVo
{
    /// <summary>
    /// 设备权限标签页：列出用户或群组的设备权限（设备、管理权限、可浏览的通道）
    /// </summary>
    public class DeviceAuth : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        public TabPage tabPageDeviceAuth;
        private ListView listViewAuth;

        public DeviceAuth(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            tabPageDeviceAuth = new TabPage(MultiLanguage.ConvertString("DeviceAuth", "tabPageDeviceAuth", "设备权限"));
            tabPageDeviceAuth.Name = "tabPageDeviceAuth";
            listViewAuth = new ListView();
            listViewAuth.Name = "listViewAuth";
            listViewAuth.Dock = DockStyle.Fill;
            listViewAuth.View = View.Details;
            listViewAuth.FullRowSelect = true;
            listViewAuth.Columns.Add(MultiLanguage.ConvertString("DeviceAuth", "PuID", "设备"), 200);
            listViewAuth.Columns.Add(MultiLanguage.ConvertString("DeviceAuth", "ManageAuth", "管理权限"), 80);
            listViewAuth.Columns.Add(MultiLanguage.ConvertString("DeviceAuth", "BrowseAuth", "浏览通道"), 200);
            tabPageDeviceAuth.Controls.Add(listViewAuth);
        }

        internal void addTabPages_DeviceAuth(TabControl tabControl, UserControlManagerType type)
        {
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
            listViewAuth.Items.Clear();
            addResources(userInfo.resourceList);
            if (userInfo.groupInfo != null)
            {
                addResources(userInfo.groupInfo.resourceList);
            }
        }

        public void addGroupBaseResource(GroupInfo groupInfo)
        {
            listViewAuth.Items.Clear();
            addResources(groupInfo.resourceList);
        }

        private void addResources(ArrayList resourceList)
        {
            if (resourceList == null)
            {
                return;
            }
            foreach (ResourceInfo resource in resourceList)
            {
                string channels = "";
                foreach (ChannelPermission channel in resource.channel)
                {
                    if (channel.browse)
                    {
                        channels += (channels.Length > 0 ? "," : "") + channel.channelNo;
                    }
                }
                ListViewItem item = new ListViewItem(new string[] { resource.puId, resource.config ? "√" : "", channels });
                listViewAuth.Items.Add(item);
            }
        }
    }
}
