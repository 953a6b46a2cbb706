using System;
using System.Collections;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CuSession;
using static SelraRix.NetworkCmdSend;

namespace ElleVo.NRUManager
{
    /// <summary>
    /// 存储服务器（NRU）树：服务器及其存储计划。点服务器显示信息页，点计划显示计划页
    /// </summary>
    public class NRUManageLeftSetting : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private TreeView treeViewNru;

        public NRUManageLeftSetting(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            treeViewNru = new TreeView();
            treeViewNru.Name = "treeViewNru";
            treeViewNru.Dock = DockStyle.Fill;
            treeViewNru.HideSelection = false;
            treeViewNru.AfterSelect += new TreeViewEventHandler(treeViewNru_AfterSelect);
            this.Controls.Add(treeViewNru);
            this.Name = "NRUManageLeftSetting";
        }

        public void onSessionLoginOk(Session session)
        {
            treeViewNru.Nodes.Clear();
            NetCommand cmd = new NetCommand();
            cmd.commandData = session;
            cmd.commandOper = NetCommand.CMD_OPER_QUERY;
            cmd.sendFunction = new NetCommand.SndCommandFunc(m_globalParam.nruManager.getNruList);
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }

        private TreeNode findNruNode(string id)
        {
            TreeNode[] nodes = treeViewNru.Nodes.Find(id, false);
            return nodes.Length > 0 ? nodes[0] : null;
        }

        public void onGetNruList(GARNEMEX_NRUCFG_NRUItem[] nruList)
        {
            foreach (GARNEMEX_NRUCFG_NRUItem item in nruList)
            {
                NruManage.Nru nru = m_globalParam.nruManager.getNru(item.szID);
                TreeNode node = findNruNode(item.szID);
                if (node == null)
                {
                    node = treeViewNru.Nodes.Add(item.szID, item.szName);
                }
                node.Text = item.szName;
                node.Tag = nru;
                node.ForeColor = item.iOnlineStatus == 1 ? System.Drawing.Color.Black : System.Drawing.Color.Gray;
                NetCommand cmd = new NetCommand();
                cmd.commandData = nru;
                cmd.commandOper = NetCommand.CMD_OPER_QUERY;
                cmd.sendFunction = new NetCommand.SndCommandFunc(m_globalParam.nruManager.getScheduleList);
                m_globalParam.netCmdSender.sendCmdImmediate(cmd);
            }
        }

        public void onNruOnOffLine(string id, bool online)
        {
            TreeNode node = findNruNode(id);
            if (node != null)
            {
                node.ForeColor = online ? System.Drawing.Color.Black : System.Drawing.Color.Gray;
            }
        }

        public void onGetNruInfo(NruManage.Nru nru)
        {
        }

        /// <summary>
        /// 服务器下列出计划
        /// </summary>
        public void onGetScheduleList(NruManage.Nru nru)
        {
            if (nru == null)
            {
                return;
            }
            TreeNode node = findNruNode(nru.id);
            if (node == null)
            {
                return;
            }
            node.Nodes.Clear();
            foreach (NruManage.Schedule schedule in nru.schedule)
            {
                TreeNode scheduleNode = node.Nodes.Add(schedule.name, schedule.name);
                scheduleNode.Tag = schedule;
            }
            node.Expand();
        }

        public void onGetSchedule(string id, NruManage.Schedule schedule)
        {
        }

        private void treeViewNru_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }
    }

    /// <summary>
    /// NRU 信息页
    /// </summary>
    public class NRU_Conf_Nru_Info : UserControl
    {
        private ManagerGlobalParam m_globalParam;

        public NRU_Conf_Nru_Info(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            this.Name = "NRU_Conf_Nru_Info";
        }
    }

    /// <summary>
    /// NRU 存储计划页
    /// </summary>
    public class Nru_Conf_Schedule_Info : UserControl
    {
        private ManagerGlobalParam m_globalParam;

        public Nru_Conf_Schedule_Info(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            this.Name = "Nru_Conf_Schedule_Info";
        }
    }
}
