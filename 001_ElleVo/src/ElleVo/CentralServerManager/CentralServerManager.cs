/*
 * Shows the server of the current session in a single-row list, as part of the central-server
 * function. The list is rebuilt each time the panel's visibility or parent changes: it is emptied
 * and then gets the session alias only if the panel is visible and a session exists.
 */
using System;
using System.Windows.Forms;
using SelraRix;

namespace ElleVo.CentralServerManager
{
    /// <summary>
    /// 中心服务器：当前登录的服务器
    /// </summary>
    public class CentralServerManagerLeftSetting : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private ListBox listBoxServer;

        public CentralServerManagerLeftSetting(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            listBoxServer = new ListBox();
            listBoxServer.Name = "listBoxServer";
            listBoxServer.Dock = DockStyle.Fill;
            this.Controls.Add(listBoxServer);
            this.Name = "CentralServerManagerLeftSetting";
            this.VisibleChanged += new EventHandler(CentralServerManagerLeftSetting_VisibleChanged);
            // 主窗口切换到本栏时把面板放进左侧，可见性不一定变化
            this.ParentChanged += new EventHandler(CentralServerManagerLeftSetting_VisibleChanged);
        }

        private void CentralServerManagerLeftSetting_VisibleChanged(object sender, EventArgs e)
        {
            // Clearing first makes sure the list never has more than one row, and it stays empty
            // once the panel is hidden or the session is gone.
            listBoxServer.Items.Clear();
            if (this.Visible && m_globalParam.garnemexSession.DefaultSession != null)
            {
                listBoxServer.Items.Add(m_globalParam.garnemexSession.DefaultSession.Alias);
            }
        }
    }

    /// <summary>
    /// 中心服务器信息页
    /// </summary>
    public class CentralServer_Info : UserControl
    {
        private ManagerGlobalParam m_globalParam;

        public CentralServer_Info(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            this.Name = "CentralServer_Info";
        }
    }
}
