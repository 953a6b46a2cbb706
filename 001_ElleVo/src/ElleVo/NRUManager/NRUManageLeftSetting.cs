/*
 * Lets the user browse storage servers and their schedules and edit them. NRUManageLeftSetting
 * keeps a two-level tree: servers at the root keyed by ID, with their schedules below keyed by
 * name. Queries go out as NetCommand objects through netCmdSender, and its public on... methods
 * take the results (server list, schedule list, one schedule, online state) to update the tree and
 * pass data on to the right-hand pages. Selecting a node swaps the page in
 * globalPage.panelMainPage: NRU_Conf_Nru_Info lists server details and disks, and
 * Nru_Conf_Schedule_Info hosts a record-schedule or download-schedule editor. Adding and deleting
 * schedules go through Nru_Conf_Schedule_Info's static helpers straight to ManagedLayer_SendCmd,
 * and the unmanaged data buffer travels along as pUserData.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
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
        /// <summary>
        /// Shared context: supplies the pages in globalPage, nruManager for queries, netCmdSender
        /// for queuing, and the session and SDK handle.
        /// </summary>
        private ManagerGlobalParam m_globalParam;
        private TreeView treeViewNru;
        private ToolStrip toolStripNru;
        private ToolStripButton toolStripButtonAddSchedule;
        private ToolStripButton toolStripButtonAddDownload;
        private ToolStripButton toolStripButtonDelSchedule;

        public NRUManageLeftSetting(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            treeViewNru = new TreeView();
            treeViewNru.Name = "treeViewNru";
            treeViewNru.Dock = DockStyle.Fill;
            // Keeps the selected node highlighted after focus moves to the right-hand page; the
            // toolbar buttons act on that selection through SelectedNru.
            treeViewNru.HideSelection = false;
            treeViewNru.AfterSelect += new TreeViewEventHandler(treeViewNru_AfterSelect);
            toolStripNru = new ToolStrip();
            toolStripNru.Name = "toolStripNru";
            toolStripNru.GripStyle = ToolStripGripStyle.Hidden;
            toolStripButtonAddSchedule = newButton("toolStripButtonAddSchedule", "新建录像计划", toolStripButtonAddSchedule_Click);
            toolStripButtonAddDownload = newButton("toolStripButtonAddDownload", "新建下载计划", toolStripButtonAddDownload_Click);
            toolStripButtonDelSchedule = newButton("toolStripButtonDelSchedule", "删除计划", toolStripButtonDelSchedule_Click);
            toolStripNru.Items.AddRange(new ToolStripItem[] { toolStripButtonAddSchedule, toolStripButtonAddDownload, toolStripButtonDelSchedule });
            this.Controls.Add(treeViewNru);
            // The toolbar is added after the tree, so it is docked first along the top and the
            // Fill tree takes the rest.
            this.Controls.Add(toolStripNru);
            this.Name = "NRUManageLeftSetting";
            MultiLanguage.ReadConvertString(this);
        }

        /// <summary>
        /// The text is looked up in the "NRUManageLeftSetting" section with the button's name as
        /// key and the given Chinese text as third argument, so renaming a button also changes its
        /// translation key.
        /// </summary>
        private static ToolStripButton newButton(string name, string text, EventHandler click)
        {
            ToolStripButton button = new ToolStripButton();
            button.Name = name;
            button.Text = MultiLanguage.ConvertString("NRUManageLeftSetting", name, text);
            button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// 选中的存储服务器（选中计划时为其所属服务器）
        /// </summary>
        public NruManage.Nru SelectedNru
        {
            get
            {
                // The tree has only two levels, so one step up from a schedule node reaches its
                // server. The result is null when nothing is selected or when the tag is not a
                // NruManage.Nru.
                TreeNode node = treeViewNru.SelectedNode;
                if (node != null && node.Parent != null)
                {
                    node = node.Parent;
                }
                return node == null ? null : node.Tag as NruManage.Nru;
            }
        }

        private void showPage(Control page)
        {
            // The panel is cleared and refilled only when the page is not already in it, so
            // selecting another node of the same kind keeps the page in place. Controls.Clear
            // removes the other page without disposing it, because the pages in globalPage are
            // reused.
            if (!m_globalParam.globalPage.panelMainPage.Controls.Contains(page))
            {
                m_globalParam.globalPage.panelMainPage.Controls.Clear();
                page.Dock = DockStyle.Fill;
                m_globalParam.globalPage.panelMainPage.Controls.Add(page);
            }
        }

        private void toolStripButtonAddSchedule_Click(object sender, EventArgs e)
        {
            // Needs a server or one of its schedules to be selected; otherwise nothing happens.
            if (SelectedNru == null)
            {
                return;
            }
            showPage(m_globalParam.globalPage.nruScheduleInfo);
            // false selects the record-schedule editor; the download button passes true.
            m_globalParam.globalPage.nruScheduleInfo.showNew(SelectedNru, false);
        }

        private void toolStripButtonAddDownload_Click(object sender, EventArgs e)
        {
            if (SelectedNru == null)
            {
                return;
            }
            showPage(m_globalParam.globalPage.nruScheduleInfo);
            m_globalParam.globalPage.nruScheduleInfo.showNew(SelectedNru, true);
        }

        private void toolStripButtonDelSchedule_Click(object sender, EventArgs e)
        {
            TreeNode node = treeViewNru.SelectedNode;
            // Works only on a schedule node; a server node or no selection is ignored.
            if (node == null || !(node.Tag is NruManage.Schedule))
            {
                return;
            }
            NruManage.Schedule schedule = (NruManage.Schedule)node.Tag;
            if (CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "确认删除计划") + schedule.name + "?",
                MessageBoxIcon.Warning, MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                return;
            }
            // The tree node is not removed here; deleteSchedule only sends the request.
            Nru_Conf_Schedule_Info.deleteSchedule(m_globalParam, schedule.parent.id, schedule.name);
        }

        public void onSessionLoginOk(Session session)
        {
            // The tree is emptied on every login, so nodes from an earlier session do not remain.
            treeViewNru.Nodes.Clear();
            NetCommand cmd = new NetCommand();
            cmd.commandData = session;
            cmd.commandOper = NetCommand.CMD_OPER_QUERY;
            // The query runs through nruManager.getNruList with the session as commandData;
            // onGetNruList is the method here that takes such a list.
            cmd.sendFunction = new NetCommand.SndCommandFunc(m_globalParam.nruManager.getNruList);
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }

        private TreeNode findNruNode(string id)
        {
            // Searches root nodes only (false), so a schedule whose name equals a server ID is
            // never returned.
            TreeNode[] nodes = treeViewNru.Nodes.Find(id, false);
            return nodes.Length > 0 ? nodes[0] : null;
        }

        public void onGetNruList(GARNEMEX_NRUCFG_NRUItem[] nruList)
        {
            // Nodes are reused by ID, so receiving the list again refreshes text, tag and colour
            // without duplicating servers; servers missing from a later list keep their nodes.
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
                // iOnlineStatus 1 shows the server in black; any other value shows it grey.
                node.ForeColor = item.iOnlineStatus == 1 ? System.Drawing.Color.Black : System.Drawing.Color.Gray;
                NetCommand cmd = new NetCommand();
                cmd.commandData = nru;
                cmd.commandOper = NetCommand.CMD_OPER_QUERY;
                // Each server in the list gets its own schedule-list query, with the NruManage.Nru
                // object as commandData.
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
            if (nru == null)
            {
                return;
            }
            // The tree is updated only if the server's node exists, but the info page is refreshed
            // either way, even when it is not the page on display.
            TreeNode node = findNruNode(nru.id);
            if (node != null)
            {
                node.Text = nru.Name;
                node.Tag = nru;
            }
            m_globalParam.globalPage.nruInfo.onGetNruInfo(nru);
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
            // Children are rebuilt from nru.schedule and keyed by name, which is what ContainsKey
            // in onGetSchedule relies on.
            node.Nodes.Clear();
            foreach (NruManage.Schedule schedule in nru.schedule)
            {
                TreeNode scheduleNode = node.Nodes.Add(schedule.name, schedule.name);
                scheduleNode.Tag = schedule;
            }
            node.Expand();
        }

        /// <summary>
        /// 一个计划的全部内容到达（查询或添加后）：加入树，正在显示它时刷新计划页
        /// </summary>
        public void onGetSchedule(string id, NruManage.Schedule schedule)
        {
            if (schedule == null)
            {
                return;
            }
            TreeNode node = findNruNode(id);
            // A name already under the server is not added a second time. The schedule page
            // receives the data in every case and decides itself whether it applies.
            if (node != null && !node.Nodes.ContainsKey(schedule.name))
            {
                node.Nodes.Add(schedule.name, schedule.name).Tag = schedule;
            }
            m_globalParam.globalPage.nruScheduleInfo.onGetSchedule(id, schedule);
        }

        private void treeViewNru_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Tag is NruManage.Nru)
            {
                showPage(m_globalParam.globalPage.nruInfo);
                m_globalParam.globalPage.nruInfo.onGetNruInfo((NruManage.Nru)e.Node.Tag);
            }
            else if (e.Node.Tag is NruManage.Schedule)
            {
                NruManage.Schedule schedule = (NruManage.Schedule)e.Node.Tag;
                showPage(m_globalParam.globalPage.nruScheduleInfo);
                // The cached schedule is shown at once; the full content asked for below replaces
                // it when it arrives through onGetSchedule.
                m_globalParam.globalPage.nruScheduleInfo.showSchedule(schedule.parent, schedule);
                NetCommand cmd = new NetCommand();
                cmd.commandData = schedule;
                // The schedule goes in as commandData and its server as userData, so
                // getOneSchedule has both.
                cmd.userData = schedule.parent;
                cmd.commandOper = NetCommand.CMD_OPER_QUERY;
                cmd.sendFunction = new NetCommand.SndCommandFunc(m_globalParam.nruManager.getOneSchedule);
                m_globalParam.netCmdSender.sendCmdImmediate(cmd);
            }
        }
    }

    /// <summary>
    /// NRU 信息页：服务器列表和信息中已知的内容（只读；SDK 没有查询单个 NRU 信息的调用）
    /// </summary>
    public class NRU_Conf_Nru_Info : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private ListView listViewInfo;
        private ListView listViewDisk;

        /// <summary>
        /// The disk list (Fill) is added before the info list (Top), so the info list keeps its 260
        /// pixels and the disk list fills the space below.
        /// </summary>
        public NRU_Conf_Nru_Info(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            listViewInfo = new ListView();
            listViewInfo.Name = "listViewInfo";
            listViewInfo.View = View.Details;
            listViewInfo.Dock = DockStyle.Top;
            listViewInfo.Height = 260;
            listViewInfo.Columns.Add(MultiLanguage.ConvertString("NRU_Conf_Nru_Info", "Item", "项目"), 160);
            listViewInfo.Columns.Add(MultiLanguage.ConvertString("NRU_Conf_Nru_Info", "Value", "值"), 320);
            listViewDisk = new ListView();
            listViewDisk.Name = "listViewDisk";
            listViewDisk.View = View.Details;
            listViewDisk.Dock = DockStyle.Fill;
            listViewDisk.Columns.Add(MultiLanguage.ConvertString("NRU_Conf_Nru_Info", "Disk", "存储介质"), 160);
            listViewDisk.Columns.Add(MultiLanguage.ConvertString("NRU_Conf_Nru_Info", "Total", "总空间(MB)"), 120);
            listViewDisk.Columns.Add(MultiLanguage.ConvertString("NRU_Conf_Nru_Info", "Remain", "剩余空间(MB)"), 120);
            listViewDisk.Columns.Add(MultiLanguage.ConvertString("NRU_Conf_Nru_Info", "InUse", "使用中"), 80);
            this.Controls.Add(listViewDisk);
            this.Controls.Add(listViewInfo);
            this.Name = "NRU_Conf_Nru_Info";
        }

        private void addRow(string key, string text, object value)
        {
            ListViewItem item = new ListViewItem(MultiLanguage.ConvertString("NRU_Conf_Nru_Info", key, text));
            // The row is named by its untranslated key, so it can be found by key whatever the
            // display language.
            item.Name = key;
            item.SubItems.Add(value == null ? "" : value.ToString());
            listViewInfo.Items.Add(item);
        }

        public void onGetNruInfo(NruManage.Nru nru)
        {
            // Both lists are cleared first, so a null server leaves an empty page instead of stale
            // rows.
            listViewInfo.Items.Clear();
            listViewDisk.Items.Clear();
            if (nru == null)
            {
                return;
            }
            addRow("ID", "编号", nru.id);
            addRow("Name", "名称", nru.Name);
            addRow("Online", "在线", nru.onlineStatus ? MultiLanguage.ConvertString("NRU_Conf_Nru_Info", "Yes", "是") : MultiLanguage.ConvertString("NRU_Conf_Nru_Info", "No", "否"));
            addRow("Manufactor", "厂商", nru.manufactor);
            addRow("SoftVer", "软件版本", nru.softVer);
            addRow("FirmVer", "固件版本", nru.firmVer);
            addRow("RecordSaveDays", "录像保存天数", nru.recordSaveDays);
            addRow("RecordTimeLength", "录像文件时长", nru.recordTimeLength);
            // A null schedule collection is shown as 0.
            addRow("Schedules", "存储计划数", nru.schedule == null ? 0 : nru.schedule.Count);
            if (nru.diskList != null)
            {
                foreach (NruManage.StorageMedia disk in nru.diskList)
                {
                    ListViewItem item = new ListViewItem(disk.name);
                    item.SubItems.Add(disk.totalSpace.ToString());
                    item.SubItems.Add(disk.remainSpace.ToString());
                    // A disk in use gets a check mark; otherwise the cell is empty.
                    item.SubItems.Add(disk.inUse ? "√" : "");
                    listViewDisk.Items.Add(item);
                }
            }
        }
    }

    /// <summary>
    /// NRU 存储计划页：录像计划（NRU_Schedule_Conf）或下载计划（NRU_Conf_AddDownloadSchedule，名称以 DOWN_ 开头），
    /// 应用时以命令 STORAGE_ADD_SCHEDULE 发给服务器（同名即替换），删除以 STORAGE_DEL_SCHEDULE
    /// </summary>
    public class Nru_Conf_Schedule_Info : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private NRU_Schedule_Conf nruScheduleConf;
        private NRU_Conf_AddDownloadSchedule nruDownloadConf;
        private Panel panelButtons;
        private Button buttonApply;
        /// <summary>
        /// Server of the schedule being edited; applySchedule sends nothing while it is null.
        /// </summary>
        private NruManage.Nru m_nru;
        /// <summary>
        /// Name of the schedule on display; null while a new one is being entered. onGetSchedule
        /// compares incoming names against it.
        /// </summary>
        private string m_scheduleName;
        private bool m_bDownload;
        /// <summary>
        /// True until the first successful apply; only new schedules are checked with checkValid.
        /// </summary>
        private bool m_bNew;

        public Nru_Conf_Schedule_Info(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            // Neither editor is added to Controls here; showEditor adds the one needed.
            nruScheduleConf = new NRU_Schedule_Conf(globalParam);
            nruScheduleConf.Dock = DockStyle.Fill;
            nruDownloadConf = new NRU_Conf_AddDownloadSchedule(globalParam);
            nruDownloadConf.Dock = DockStyle.Fill;
            panelButtons = new Panel();
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Height = 36;
            buttonApply = new Button();
            buttonApply.Name = "buttonApply";
            buttonApply.Text = MultiLanguage.ConvertString("Nru_Conf_Schedule_Info", "buttonApply", "应用");
            buttonApply.Location = new Point(8, 6);
            buttonApply.Click += new EventHandler(buttonApply_Click);
            panelButtons.Controls.Add(buttonApply);
            // The button panel is added before any editor, so it keeps its place at the bottom.
            this.Controls.Add(panelButtons);
            this.Name = "Nru_Conf_Schedule_Info";
        }

        public static bool isDownloadSchedule(string name)
        {
            // Case-sensitive prefix test: "DOWN_1" is a download schedule, while "down_1" and null
            // are not.
            return name != null && name.StartsWith("DOWN_");
        }

        private void showEditor(bool download)
        {
            m_bDownload = download;
            Control editor = download ? (Control)nruDownloadConf : nruScheduleConf;
            Control other = download ? (Control)nruScheduleConf : nruDownloadConf;
            // At most one editor is in Controls at a time.
            if (this.Controls.Contains(other))
            {
                this.Controls.Remove(other);
            }
            if (!this.Controls.Contains(editor))
            {
                this.Controls.Add(editor);
                // Bringing the editor to the front makes it dock last, so it fills the space above
                // the bottom button panel.
                editor.BringToFront();
            }
        }

        /// <summary>
        /// 新建计划：空表单，名称可编辑
        /// </summary>
        public void showNew(NruManage.Nru nru, bool download)
        {
            m_nru = nru;
            m_scheduleName = null;
            m_bNew = true;
            if (download)
            {
                // 下载计划表单只能把名称设为只读：新建时用一个新表单
                this.Controls.Remove(nruDownloadConf);
                // The old form is taken out of Controls before it is disposed; showEditor then
                // adds the fresh one.
                nruDownloadConf.Dispose();
                nruDownloadConf = new NRU_Conf_AddDownloadSchedule(m_globalParam);
                nruDownloadConf.Dock = DockStyle.Fill;
            }
            else
            {
                // 录像计划表单的 setSchedule(null) 不清空上一个计划的内容：新建时也用一个新表单
                this.Controls.Remove(nruScheduleConf);
                nruScheduleConf.Dispose();
                nruScheduleConf = new NRU_Schedule_Conf(m_globalParam);
                nruScheduleConf.Dock = DockStyle.Fill;
            }
            showEditor(download);
            if (download)
            {
                nruDownloadConf.setSchedule(null);
            }
            else
            {
                // A new record schedule gets an editable name; fill turns the name off for
                // existing schedules.
                nruScheduleConf.ScheduleNameEnable = true;
                nruScheduleConf.setSchedule(null);
            }
        }

        /// <summary>
        /// 显示已有计划（内容可能稍后由 onGetSchedule 补全）
        /// </summary>
        public void showSchedule(NruManage.Nru nru, NruManage.Schedule schedule)
        {
            m_nru = nru;
            m_scheduleName = schedule.name;
            m_bNew = false;
            // The editor is chosen by name alone, e.g. "DOWN_A" opens the download form and "A"
            // opens the record form.
            showEditor(isDownloadSchedule(schedule.name));
            fill(schedule);
        }

        private void fill(NruManage.Schedule schedule)
        {
            // The name is locked in both editors, so applying an existing schedule sends the same
            // name again and replaces it.
            if (m_bDownload)
            {
                nruDownloadConf.setSchedule(schedule);
                nruDownloadConf.setTextNameReadOnly();
            }
            else
            {
                nruScheduleConf.setSchedule(schedule);
                nruScheduleConf.ScheduleNameEnable = false;
            }
        }

        public void onGetSchedule(string id, NruManage.Schedule schedule)
        {
            // Only the schedule on display is refilled: same server ID, not new, same name.
            // Replies for other schedules are ignored here.
            if (m_nru != null && m_nru.id == id && !m_bNew && schedule.name == m_scheduleName)
            {
                fill(schedule);
            }
        }

        /// <summary>
        /// 名称是否合法（新建时还不能与已有计划重名），再把计划发给服务器
        /// </summary>
        public bool applySchedule()
        {
            // Both a target server and a default session are needed, since sendCommand reads
            // DefaultSession.session.
            if (m_nru == null || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return false;
            }
            // checkValid (name rules and no clash with the server's schedules) runs only for new
            // schedules; edits skip it.
            if (m_bNew && !(m_bDownload ? nruDownloadConf.checkValid(m_nru) : nruScheduleConf.checkValid(m_nru)))
            {
                return false;
            }
            GARNEMEX_NRUCFG_Storage_Schedule schedule = (GARNEMEX_NRUCFG_Storage_Schedule)(m_bDownload ? nruDownloadConf.getScheduleStruct() : nruScheduleConf.getScheduleStruct());
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_Storage_Schedule)));
            // fDeleteOld is false because the buffer has just been allocated and holds nothing to
            // release.
            Marshal.StructureToPtr(schedule, data, false);
            int ret = sendControl(m_globalParam, BVSDKAdapter.GARNEMEX_METHOD_STORAGE_ADD_SCHEDULE, m_nru.id, data);
            if (!BVSDKAdapter.SUCCEEDED(ret))
            {
                (m_bDownload ? (Action<GARNEMEX_NRUCFG_Storage_Schedule>)nruDownloadConf.freeMem : nruScheduleConf.freeMem)(schedule);
                Marshal.FreeHGlobal(data);
                m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "发送失败")), CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
                return false;
            }
            // Keeping the sent name and clearing m_bNew makes later applies count as edits, and
            // lets onGetSchedule refill this page for that name.
            m_scheduleName = schedule.szName;
            m_bNew = false;
            return true;
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            // The bool result is not used; the message box already reports a failed send.
            applySchedule();
        }

        public static void deleteSchedule(ManagerGlobalParam globalParam, string nruId, string name)
        {
            GARNEMEX_NRUCFG_Storage_Schedule_ListItem item = new GARNEMEX_NRUCFG_Storage_Schedule_ListItem();
            // Only the name is set; the server is chosen by nruId as the command's target.
            item.szName = name;
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_NRUCFG_Storage_Schedule_ListItem)));
            Marshal.StructureToPtr(item, data, false);
            if (!BVSDKAdapter.SUCCEEDED(sendControl(globalParam, BVSDKAdapter.GARNEMEX_METHOD_STORAGE_DEL_SCHEDULE, nruId, data)))
            {
                // The buffer is freed only when the send fails; otherwise it goes along with the
                // command as pUserData.
                Marshal.FreeHGlobal(data);
            }
        }

        /// <summary>
        /// 一条控制命令：数据同时作为 pUserData，应答处理从中读回所发内容并释放
        /// </summary>
        internal static int sendControl(ManagerGlobalParam globalParam, int subMethod, string targetId, IntPtr data)
        {
            // Uses target index 0.
            return sendControl(globalParam, subMethod, targetId, 0, data);
        }

        internal static int sendControl(ManagerGlobalParam globalParam, int subMethod, string targetId, int targetIndex, IntPtr data)
        {
            // The same pointer is passed as content and as user data, so the reply side receives
            // the exact buffer that was sent.
            return sendCommand(globalParam, spPlugInterrelate_Cmd.GARNEMEXCmdMainMthod.GARNEMEX_METHOD_CONTROL, subMethod, targetId, targetIndex, data, data);
        }

        /// <summary>
        /// 一条命令经 ManagedLayer_SendCmd 发出：data 为内容，userData 随应答返回
        /// </summary>
        internal static int sendCommand(ManagerGlobalParam globalParam, spPlugInterrelate_Cmd.GARNEMEXCmdMainMthod method, int subMethod, string targetId,
            int targetIndex, IntPtr data, IntPtr userData)
        {
            GARNEMEX_Command command = new GARNEMEX_Command();
            // iSize carries the marshalled size of the command struct.
            command.iSize = Marshal.SizeOf(typeof(GARNEMEX_Command));
            command.iMethod = (int)method;
            command.iSubMethod = subMethod;
            command.szSourceID = "";
            command.szTargetID = targetId;
            command.iTargetIndex = targetIndex;
            command.iTimeOut = 0;
            // Each command here carries exactly one data block.
            command.stMsgContent.iDataCount = 1;
            command.stMsgContent.pData = data;
            command.pUserData = userData;
            // iReserved is given a two-element array before the struct is marshalled.
            command.iReserved = new int[2];
            IntPtr ptr = Marshal.AllocHGlobal(command.iSize);
            Marshal.StructureToPtr(command, ptr, false);
            int ret = BVSDKAdapter.ManagedLayer_SendCmd(globalParam.garnemexSdkHandle, globalParam.garnemexSession.DefaultSession.session, ptr);
            // Only the command block is freed once ManagedLayer_SendCmd returns; the data and
            // userData buffers are left alone.
            Marshal.FreeHGlobal(ptr);
            return ret;
        }
    }
}
