/*
 * Lists alarm linkage rules by name in a tree and lets the user create (singly or in batch),
 * refresh and delete them. Clicking a rule swaps the shared batchAlarmLinkageInfo page into
 * globalPage.panelMainPage, shows it at once and then queries the server for that rule's full
 * data. Server replies come back through the public on* methods, which update the tree and, for
 * the rule being shown, redraw the page. While the single-create wizard is open, it is held in
 * m_formCreate, and online-user and PTZ replies are passed on to it.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CuSession;

namespace ElleVo.AlarmEventManager
{
    /// <summary>
    /// 告警联动规则列表：新建（向导）、批量新建、刷新、删除；点击规则显示其信息页（可修改后应用）
    /// </summary>
    public class AlarmManageLeftSetting : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        /// <summary>
        /// Online-user replies are forwarded to the wizard only while this flag is true; this class
        /// only reads it.
        /// </summary>
        public bool m_bGetUserOnline = false;
        private TreeView treeViewAlarm;
        private ToolStrip toolStripAlarm;
        private ToolStripButton toolStripButtonNew;
        private ToolStripButton toolStripButtonNewBatch;
        private ToolStripButton toolStripButtonRefresh;
        private ToolStripButton toolStripButtonDel;
        /// <summary>打开着的新建向导：在线用户和云台信息转给它</summary>
        private FormCreateAlarmEvent m_formCreate;

        /// <summary>
        /// The tree is added before the tool strip. That way the strip (default Dock Top) takes its
        /// band first, and the Fill tree gets the rest.
        /// </summary>
        public AlarmManageLeftSetting(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            treeViewAlarm = new TreeView();
            treeViewAlarm.Name = "treeViewAlarm";
            treeViewAlarm.Dock = DockStyle.Fill;
            treeViewAlarm.HideSelection = false;
            treeViewAlarm.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeViewAlarm_NodeMouseClick);
            toolStripAlarm = new ToolStrip();
            toolStripAlarm.Name = "toolStripAlarm";
            toolStripAlarm.GripStyle = ToolStripGripStyle.Hidden;
            toolStripButtonNew = newButton("toolStripButtonNew", "新建联动", toolStripButtonNew_Click);
            toolStripButtonNewBatch = newButton("toolStripButtonNewBatch", "批量新建", toolStripButtonNewBatch_Click);
            toolStripButtonRefresh = newButton("toolStripButtonRefresh", "刷新", toolStripButtonRefresh_Click);
            toolStripButtonDel = newButton("toolStripButtonDel", "删除联动", toolStripButtonDel_Click);
            toolStripAlarm.Items.AddRange(new ToolStripItem[] { toolStripButtonNew, toolStripButtonNewBatch, toolStripButtonRefresh, toolStripButtonDel });
            this.Controls.Add(treeViewAlarm);
            this.Controls.Add(toolStripAlarm);
            this.Name = "AlarmManageLeftSetting";
            // Runs after all child controls exist, so the language pass can reach every one of
            // them.
            MultiLanguage.ReadConvertString(this);
        }

        /// <summary>
        /// Uses the button's name as the translation key and the Chinese text as the fallback. So
        /// "toolStripButtonDel" shows "删除联动" when no translation exists.
        /// </summary>
        private static ToolStripButton newButton(string name, string text, EventHandler click)
        {
            ToolStripButton button = new ToolStripButton();
            button.Name = name;
            button.Text = MultiLanguage.ConvertString("AlarmManageLeftSetting", name, text);
            button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Drops any names left from an earlier session before asking for the list. The tree is
        /// filled again when onGetAlarmEventActionList runs.
        /// </summary>
        public void onSessionLoginOk(Session session)
        {
            treeViewAlarm.Nodes.Clear();
            m_globalParam.alarmEventAction.sndGetAlarmActionListCmd();
        }

        public void onSessionDisconnect()
        {
            // The tree and the shared info page are both cleared, so no rule from the lost session
            // stays visible.
            treeViewAlarm.Nodes.Clear();
            m_globalParam.globalPage.batchAlarmLinkageInfo.onSessionDisconnect();
        }

        /// <summary>
        /// 联动规则名称列表
        /// </summary>
        public void onGetAlarmEventActionList()
        {
            // The selection is remembered by node name because Clear destroys the node objects. A
            // rule named "A" that is selected before the rebuild is selected again if "A" is still
            // in the new list.
            string selected = treeViewAlarm.SelectedNode == null ? null : treeViewAlarm.SelectedNode.Name;
            // BeginUpdate/EndUpdate stop the tree from repainting once for each added node.
            treeViewAlarm.BeginUpdate();
            treeViewAlarm.Nodes.Clear();
            foreach (string name in m_globalParam.alarmEventAction.getActionNameList())
            {
                TreeNode node = treeViewAlarm.Nodes.Add(name, name);
                if (name == selected)
                {
                    treeViewAlarm.SelectedNode = node;
                }
            }
            treeViewAlarm.EndUpdate();
        }

        /// <summary>
        /// 新建的规则已由服务器接受：加入列表并显示
        /// </summary>
        public void onAddAlarmEventActionOk(string name)
        {
            // The name is also the node key, so a rule that already arrived with a list refresh is
            // not added twice.
            if (!treeViewAlarm.Nodes.ContainsKey(name))
            {
                treeViewAlarm.Nodes.Add(name, name);
            }
            selectRule(name);
        }

        /// <summary>
        /// 一条规则（修改后）的完整信息到达：正在显示它时刷新信息页
        /// </summary>
        public void onGetAlarmEventAction(string name)
        {
            // A reply for a rule missing from the tree still adds its node, but the page is
            // redrawn only if that rule is selected and the info page is the one on show.
            if (!treeViewAlarm.Nodes.ContainsKey(name))
            {
                treeViewAlarm.Nodes.Add(name, name);
            }
            if (treeViewAlarm.SelectedNode != null && treeViewAlarm.SelectedNode.Name == name
                && m_globalParam.globalPage.panelMainPage.Controls.Contains(m_globalParam.globalPage.batchAlarmLinkageInfo))
            {
                m_globalParam.globalPage.batchAlarmLinkageInfo.ShowBatchAlarmEventActionInfo(name, false);
            }
        }

        /// <summary>
        /// 编辑联动动作时请求的在线用户列表，转给打开着的向导
        /// </summary>
        public void onGetOnlineUserList(ArrayList userList)
        {
            // Both conditions must hold: the flag is set and a wizard is open. Replies that arrive
            // after the wizard closes are dropped.
            if (m_bGetUserOnline && m_formCreate != null)
            {
                m_formCreate.onGetOnlineCuUsrList(userList);
            }
        }

        /// <summary>
        /// 云台动作读取预置位时的云台信息，转给打开着的向导
        /// </summary>
        public void onGetPtzInfo(PuPtz puPtz)
        {
            if (m_formCreate != null)
            {
                m_formCreate.onGetPuPtz(puPtz);
            }
        }

        /// <summary>
        /// 选中并显示一条规则
        /// </summary>
        public void selectRule(string name)
        {
            // Searches only top-level nodes, which is where every rule node is placed. An unknown
            // name leaves the selection and page unchanged.
            TreeNode[] nodes = treeViewAlarm.Nodes.Find(name, false);
            if (nodes.Length == 0)
            {
                return;
            }
            treeViewAlarm.SelectedNode = nodes[0];
            ElleVo.AlarmEventManager.UCShowBatchAlarmLinkageInfo page = m_globalParam.globalPage.batchAlarmLinkageInfo;
            // The main panel is cleared and the page docked only when the page is not already
            // there, so clicking through rules does not rebuild the panel.
            if (!m_globalParam.globalPage.panelMainPage.Controls.Contains(page))
            {
                m_globalParam.globalPage.panelMainPage.Controls.Clear();
                page.Dock = DockStyle.Fill;
                m_globalParam.globalPage.panelMainPage.Controls.Add(page);
            }
            // Shows what is already cached at once. The server query that follows brings the full
            // rule, and its reply redraws the page through onGetAlarmEventAction.
            page.ShowBatchAlarmEventActionInfo(name, false);
            getAlarmEventAction(name);
        }

        /// <summary>
        /// 列表只带规则的基本信息：向服务器查询这一条规则的事件源和动作（SDK 没有单独的调用，作为查询命令
        /// ALARMLINKAGE_GET 发给中心），应答经 onGetAlarmEventAction 刷新信息页
        /// </summary>
        private void getAlarmEventAction(string name)
        {
            // With no session there is nothing to send to, so the page keeps showing only the
            // cached data.
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            GARNEMEX_Event_LinkAction_Base linkBase = new GARNEMEX_Event_LinkAction_Base();
            linkBase.szName = name;
            // The struct is copied into an unmanaged buffer sized by Marshal.SizeOf so that it can
            // be passed as a pointer. The buffer is freed as soon as sendCommand returns.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_LinkAction_Base)));
            Marshal.StructureToPtr(linkBase, data, false);
            NRUManager.Nru_Conf_Schedule_Info.sendCommand(m_globalParam, spPlugInterrelate_Cmd.GARNEMEXCmdMainMthod.GARNEMEX_METHOD_QUERY,
                BVCUSDK.GARNEMEX_METHOD_ALARMLINKAGE_GET, m_globalParam.garnemexSession.DefaultSession.id, 0, data, IntPtr.Zero);
            Marshal.FreeHGlobal(data);
        }

        private void treeViewAlarm_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            selectRule(e.Node.Name);
        }

        private void toolStripButtonNew_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            // m_formCreate points at the wizard only for the span of the modal ShowDialog. The
            // finally block clears it even if the dialog throws, so later callbacks never reach a
            // disposed form.
            using (FormCreateAlarmEvent form = new FormCreateAlarmEvent(m_globalParam))
            {
                m_formCreate = form;
                try
                {
                    form.ShowDialog();
                }
                finally
                {
                    m_formCreate = null;
                }
            }
        }

        private void toolStripButtonNewBatch_Click(object sender, EventArgs e)
        {
            if (m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            // Inital must be called before ShowDialog so the batch form has the shared parameters.
            using (FormCreateBatchAlarmLinkage form = new FormCreateBatchAlarmLinkage())
            {
                form.Inital(m_globalParam);
                form.ShowDialog();
            }
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            // Only sends the request; the tree is rebuilt when the reply reaches
            // onGetAlarmEventActionList.
            m_globalParam.alarmEventAction.sndGetAlarmActionListCmd();
        }

        /// <summary>
        /// 删除选中的规则：SDK 没有删除联动的调用，作为控制命令 PU_EVENT_DEL_ACTION 发给服务器，
        /// 应答处理从 pUserData 读回规则名称（从缓存和列表中去掉）并释放
        /// </summary>
        private void toolStripButtonDel_Click(object sender, EventArgs e)
        {
            TreeNode node = treeViewAlarm.SelectedNode;
            if (node == null || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            // The rule name is added to the localized prompt, and anything but OK cancels before
            // any memory is allocated.
            if (CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "确认删除报警联动") + node.Name + "?",
                MessageBoxIcon.Warning, MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                return;
            }
            GARNEMEX_Event_LinkAction_Base linkBase = new GARNEMEX_Event_LinkAction_Base();
            linkBase.szName = node.Name;
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_LinkAction_Base)));
            Marshal.StructureToPtr(linkBase, data, false);
            // The buffer is freed here only when sending fails. On success, it stays allocated for
            // the reply path.
            if (!BVSDKAdapter.SUCCEEDED(NRUManager.Nru_Conf_Schedule_Info.sendControl(m_globalParam, BVSDKAdapter.GARNEMEX_METHOD_PU_EVENT_DEL_ACTION, "", data)))
            {
                Marshal.FreeHGlobal(data);
                m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "删除报警联动失败")), CuToInterface.SHOW_MSG_TYPE.SHOW);
            }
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
