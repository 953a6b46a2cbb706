using System;
using System.Collections;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CuSession;

namespace ElleVo.AlarmEventManager
{
    /// <summary>
    /// 告警联动规则列表
    /// </summary>
    public class AlarmManageLeftSetting : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        public bool m_bGetUserOnline = false;
        private TreeView treeViewAlarm;

        public AlarmManageLeftSetting(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            treeViewAlarm = new TreeView();
            treeViewAlarm.Name = "treeViewAlarm";
            treeViewAlarm.Dock = DockStyle.Fill;
            treeViewAlarm.HideSelection = false;
            this.Controls.Add(treeViewAlarm);
            this.Name = "AlarmManageLeftSetting";
        }

        public void onSessionLoginOk(Session session)
        {
            treeViewAlarm.Nodes.Clear();
            m_globalParam.alarmEventAction.sndGetAlarmActionListCmd();
        }

        public void onSessionDisconnect()
        {
            treeViewAlarm.Nodes.Clear();
            m_globalParam.globalPage.batchAlarmLinkageInfo.onSessionDisconnect();
        }

        /// <summary>
        /// 联动规则名称列表
        /// </summary>
        public void onGetAlarmEventActionList()
        {
            treeViewAlarm.BeginUpdate();
            treeViewAlarm.Nodes.Clear();
            foreach (string name in m_globalParam.alarmEventAction.getActionNameList())
            {
                treeViewAlarm.Nodes.Add(name, name);
            }
            treeViewAlarm.EndUpdate();
        }

        public void onGetAlarmEventAction(string name)
        {
        }

        /// <summary>
        /// 编辑联动动作时请求的在线用户列表
        /// </summary>
        public void onGetOnlineUserList(ArrayList userList)
        {
        }
    }

    /// <summary>
    /// 告警联动规则信息页
    /// </summary>
    public class ShowAlarmEventActionInfo : UserControl
    {
        private ManagerGlobalParam m_globalParam;

        public ShowAlarmEventActionInfo(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            this.Name = "ShowAlarmEventActionInfo";
        }
    }
}
