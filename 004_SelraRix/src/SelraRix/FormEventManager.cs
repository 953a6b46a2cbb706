/*
 * Shows event records for one day at a time: a tree of date nodes on the left chooses the day, and
 * a read-only grid on the right lists that day's rows, filtered by a main-type and a sub-type
 * combo box. Choosing a date reads the day's local log file into m_eventList. For today, the
 * in-memory records from eventLog.AllEvent are added as well. The rows that pass the filters are
 * copied into m_beLoadedEventList, and ShowEventData appends them to the grid one page at a time
 * as the user scrolls to the bottom. Server events are requested with searchServerEvent and drawn
 * from eventLog.CmsEventList by getServerEventList and onTransferFileSuccess. Rows that still need
 * handling carry a context menu whose items call eventOper on the row saved in m_currentRowIndex
 * by the last mouse-up.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SelraRix
{
	/// <summary>
	/// All state belongs to one open window. eventLog keeps a reference to it in m_formEventManager
	/// until FormClosed clears that reference.
	/// </summary>
	public class FormEventManager : Form
	{
		/// <summary>
		/// These indexes are grid column positions. They also index the fields of a split log line,
		/// once "no" has been put in front of the line so that field 0 lines up with this column.
		/// </summary>
		private const int DGV_COLUMN_INDEX_NOT_POLICE = 0;
		private const int DGV_COLUMN_INDEX_Time = 1;
		private const int DGV_COLUMN_INDEX_User = 2;
		private const int DGV_COLUMN_INDEX_Server = 3;
		private const int DGV_COLUMN_INDEX_Client_Type = 4;
		private const int DGV_COLUMN_INDEX_Event_Type = 5;
		private const int DGV_COLUMN_INDEX_Event_Subtype = 6;
		private const int DGV_COLUMN_INDEX_Event_Source = 7;
		private const int DGV_COLUMN_INDEX_Event_Description = 8;
		private const int DGV_COLUMN_INDEX_Note = 9;

		/// <summary>
		/// The records supply only DATA_GRID_VIEW_COLUMN_COUNT - 1 = 9 values, for columns 0..8.
		/// Column 9 (Note) stays empty unless a row comes from the server or eventOper writes a
		/// comment into it.
		/// </summary>
		private const int DATA_GRID_VIEW_COLUMN_COUNT = 10;

		private GlobalParam m_globalParam;

		/// <summary>
		/// Counts how many times Application_Idle is subscribed to Application.Idle.
		/// Application_Idle and FormClosed remove the handler that many times and bring the count
		/// back to zero.
		/// </summary>
		private int iIdles;

		/// <summary>
		/// A text snapshot of the grid, with rowCnt rows by 9 columns, filled by Application_Idle
		/// after loadLocalEventFile. g_iItemCounts holds its row count.
		/// </summary>
		private string[,] g_strContext;
		private int g_iItemCounts;

		/// <summary>
		/// Item lists for comboBoxEventTypeSub, swapped in by ChangeComboBoxEventTypeSub. Index 0
		/// of each is the CHECK_ALL text, and JugeTypeSubStr treats that text as "match
		/// everything".
		/// </summary>
		private String[] strTypeSubAlarm;
		private String[] strTypeSubLocalOpration;
		private String[] strTypeSubRemoteOpration;
		private String[] strTypeSubSystemLog;

		/// <summary>
		/// 设置服务器事件的相关参数
		/// </summary>
		private int m_currentRowIndex;		//当前选定的dataGridView的行索引
		private ArrayList m_logFileFromCmsFtp;		//说明：这是所有从cms下载下来的log文件名，目录包含路径
		/// <summary>
		/// Start and end of the selected day in seconds since 1970 UTC. getPeriodFromString writes
		/// them and searchServerEvent copies them into the server filter.
		/// </summary>
		private long iTimeBegin;
		private long iTimeEnd;
		private String[] strRowText = new String[] { "", "", "", "", "", "", "", "", "" };

		/// <summary>
		/// The next index in m_beLoadedEventList to hand to the grid. InitBatchLoadData sets it
		/// back to 0, and GetWillShowEventList moves it forward by one page.
		/// </summary>
		int m_iWillLoadEventListStartIndex;
		/// <summary>
		/// Every row built for the selected day, before filtering. AddEvent inserts at index 0, so
		/// the record read or received last sits first.
		/// </summary>
		ArrayList m_eventList;
		/// <summary>
		/// The rows of m_eventList that pass the current combo filters, in the same order. This is
		/// the source that ShowEventData pages through.
		/// </summary>
		ArrayList m_beLoadedEventList;

		private FormEventExportStatus m_logExportStatus;
		/// <summary>
		/// Page size for ShowEventData. FirstLoadListData sets it back to 100, so the first page
		/// shows rows 0..99 of m_beLoadedEventList.
		/// </summary>
		private int EACH_TIME_GET_EVENT_NUMBER = 100;

		private System.ComponentModel.IContainer components;
		private DataGridView dataGridView;
		private TreeView treeView;
		private MenuStrip menuStrip;
		private ToolStripMenuItem toolStripMenuItemTools;
		private ToolStripMenuItem toolStripMenuItemSetting;
		private ContextMenuStrip contextMenuStripDataGrid;
		private ToolStripMenuItem toolStripMenuItemComment;
		private ToolStripMenuItem toolStripMenuItemOper;
		private ContextMenuStrip contextMenuStripDate;
		private ToolStripMenuItem toolStripMenuItemSearch;
		private Label label1;
		private ComboBox comboBoxEventTypeMain;
		private ComboBox comboBoxEventTypeSub;
		private DataGridViewTextBoxColumn ColumnNeedOper;
		private DataGridViewTextBoxColumn ColumnTime;
		private DataGridViewTextBoxColumn ColumnUser;
		private DataGridViewTextBoxColumn ColumnServer;
		private DataGridViewTextBoxColumn ColumnCompType;
		private DataGridViewTextBoxColumn ColumnEventTypeMain;
		private DataGridViewTextBoxColumn ColumnEventTypeSub;
		private DataGridViewTextBoxColumn ColumnSource;
		private DataGridViewTextBoxColumn ColumnEvent;
		private DataGridViewTextBoxColumn ColumnComment;
		private Button buttonExport;

		/// <summary>
		/// Runs on the first idle pass after it is subscribed. It removes itself so it runs only
		/// once, loads the selected day with loadLocalEventFile, which inserts straight into the
		/// grid, and then copies every row's first 9 cell texts into g_strContext.
		/// </summary>
		private void Application_Idle(object sender, EventArgs e)
		{
			if (iIdles > 0)
			{
				// 初始化一次首页数据就解绑事件, 修改为ui加载之后再调用, 首次显示窗口卡顿问题解决
				while (iIdles > 0)
				{
					// The handler is removed once for each time it was added. Otherwise it would
					// stay subscribed and reload the file on every later idle pass.
					Application.Idle -= Application_Idle;
					iIdles--;
				}

				loadLocalEventFile();

				if (this.dataGridView.RowCount > 0)
				{
					// 获取所有行数
					int rowCnt = dataGridView.RowCount;
					// 设置文字内容数组大小
					g_iItemCounts = rowCnt;
					// The array is one column narrower than the grid, because loadLocalEventFile
					// fills only columns 0..8. The Note column is left out.
					g_strContext = new String[rowCnt, DATA_GRID_VIEW_COLUMN_COUNT - 1];

					for (int i = 0; i < rowCnt; i++)
					{
						// 指定文档项目
						for (int j = 0; j < DATA_GRID_VIEW_COLUMN_COUNT - 1; j++)
						{
							g_strContext[i, j] = dataGridView.Rows[i].Cells[j].Value.ToString();
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds the combo box item lists, fills both combo boxes, builds one tree node per day in
		/// the search window, loads the in-memory records as the first page, and finally selects
		/// today's node.
		/// </summary>
		public FormEventManager(GlobalParam global)
		{
			m_globalParam = global;
			m_globalParam.eventLog.deleteOverDateFile();

			InitializeComponent();

			// Order matters. Index 0 is "check all", and indexes 1..4 map to Event.MainEventType
			// (index - 1) in showFilterEvent and to cases 1..4 in ChangeComboBoxEventTypeSub. The
			// item text is also compared with Event.MAIN_EVENT_TYPE_STR text in JugeMainTypeStr.
			String[] strTypeMain = {MultiLanguage.ConvertString("String", "CHECK_ALL", "查看全部"),//查看全部
				MultiLanguage.ConvertString("String", "LOCAL_OPERATE", "本地操作"),//本地操作
				MultiLanguage.ConvertString("String", "REMOTE_OPERATE", "远端操作"),//远端操作
				MultiLanguage.ConvertString("String", "ALARM", "报警"),//报警
				MultiLanguage.ConvertString("String", "SYSTEM_LOG", "系统日志"),//系统日志
			};

			// The CHECK_ALL item followed by the local-operation, remote-operation and system-log
			// sub-types in that order: 1 + 5 + 7 + 6 = 19 items. Alarm sub-types are not in it. It
			// is shown only until the main combo box changes.
			String[] strTypeSubAll = {
				MultiLanguage.ConvertString("String", "CHECK_ALL", "查看全部"),//查看全部
				MultiLanguage.ConvertString("String", "SET_MOD", "设置修改"),// 设置修改
				MultiLanguage.ConvertString("String", "OPEN_DIALOG", "打开对话"),//打开对话
				MultiLanguage.ConvertString("String", "MOD_DIALOG_STATE", "更改对话状态"),// 更改对话状态
				MultiLanguage.ConvertString("String", "CLOSE_DIALOG", "关闭对话"),// 关闭对话
				MultiLanguage.ConvertString("String", "DEV_REP_CONN", "设备断线重连"),// 设备断线重连
				MultiLanguage.ConvertString("String", "USER_MOD", "修改用户"),// 修改用户
				MultiLanguage.ConvertString("String", "GROUP_MOD", "修改组"),// 修改组
				MultiLanguage.ConvertString("String", "DEV_CONFIG", "配置设备"),// 配置设备
				MultiLanguage.ConvertString("String", "DEV_DEL", "删除设备"),// 删除设备
				MultiLanguage.ConvertString("String", "DEV_REBOOT", "重启设备"),// 重启设备
				MultiLanguage.ConvertString("String", "YUNTAI_CONFIG", "云台设置"),// 云台设置
				MultiLanguage.ConvertString("String", "ENCODE_CHANNEL_CONFIG", "编码通道设置"),// 编码通道设置
				MultiLanguage.ConvertString("String", "DEV_ONLINE", "设备上线"),// 设备上线
				MultiLanguage.ConvertString("String", "DEV_OFFLINE", "设备下线"),// 设备下线
				MultiLanguage.ConvertString("String", "USER_LOGIN", "用户登录"),// 用户登录
				MultiLanguage.ConvertString("String", "USER_LOGIN_OUT", "用户注销"),// 用户注销
				MultiLanguage.ConvertString("String", "DIS_CONN_SERVER", "服务器断线"),// 服务器断线
				MultiLanguage.ConvertString("String", "RECORD_ERROR", "录像出错"),// 录像出错
			};

			// Listed when the main combo box is at index 3. These texts must equal what
			// BVSDKAdapter.ConvertEvent2String returns for alarm rows, or JugeTypeSubStr will
			// reject those rows.
			strTypeSubAlarm = new String[] {
				MultiLanguage.ConvertString("String", "CHECK_ALL", "查看全部"),//查看全部
				MultiLanguage.ConvertString("String", "EVENT_DISKERROR", "磁盘错误"),// 磁盘错误
				MultiLanguage.ConvertString("String", "EVENT_VIDEOLOST", "视频丢失"),// 视频丢失
				MultiLanguage.ConvertString("String", "EVENT_VIDEOMD", "运动检测"),// 运动检测
				MultiLanguage.ConvertString("String", "EVENT_VIDEOOCCLUSION", "视频遮挡"),// 视频遮挡
				MultiLanguage.ConvertString("String", "EVENT_ALERTIN", "报警输入"),// 报警输入
				MultiLanguage.ConvertString("String", "EVENT_PERIOD", "周期报警"),// 周期报警
				MultiLanguage.ConvertString("String", "EVENT_PUONLINE", "设备上线"),// 设备上线
				MultiLanguage.ConvertString("String", "EVENT_PUOFFLINE", "设备下线"),// 设备下线
				MultiLanguage.ConvertString("String", "ALERM_LOW_TEMPERATURE", "低温报警"),// 低温报警
				MultiLanguage.ConvertString("String", "ALERM_HIGH_TEMPERATURE", "高温报警"),// 高温报警
				MultiLanguage.ConvertString("String", "ALERM_LOW_VELOCITY", "低速报警"),// 低速报警
				MultiLanguage.ConvertString("String", "ALERM_HIGH_VELOCITY", "超速报警"),// 超速报警
				MultiLanguage.ConvertString("String", "AREA_IN", "进入区域"),// 进入区域
				MultiLanguage.ConvertString("String", "AREA_OUT", "出区域报警"),// 出区域报警
				MultiLanguage.ConvertString("String", "EVENT_OUTROUTE", "偏移线路报警"),//偏移线路报警
				MultiLanguage.ConvertString("String", "EVENT_TAKEOFFHAT", "脱帽报警"),// 脱帽报警
				MultiLanguage.ConvertString("String", "EVENT_COLLIDEHAT", "帽子撞击报警"),// 帽子撞击报警
				MultiLanguage.ConvertString("String", "ALERM_LOW_PRESSURE", "低压报警"),// 低压报警
				MultiLanguage.ConvertString("String", "ALERM_HIGH_PRESSURE", "高压报警"),// 高压报警
				MultiLanguage.ConvertString("String", "ALERM_ACTIONLESS", "设备静止不动报警"),// 设备静止不动报警
				MultiLanguage.ConvertString("String", "ALERM_UPEND", "设备被倒立放置报警"),// 设备被倒立放置报警
				MultiLanguage.ConvertString("String", "EVENT_NRUONLINE", "存储服务器上线"),// 存储服务器上线
				MultiLanguage.ConvertString("String", "EVENT_NRUOFFLINE", "存储服务器下线"),// 存储服务器下线
				MultiLanguage.ConvertString("String", "EVENT_VTDUONLINE", "VTDU上线"),// VTDU上线
				MultiLanguage.ConvertString("String", "EVENT_VTDUOFFLINE", "VTDU下线"),// VTDU下线
				MultiLanguage.ConvertString("String", "EVENT_CMSONLINE", "服务器上线"),// 服务器上线
				MultiLanguage.ConvertString("String", "EVENT_CMSOFFLINE", "服务器下线"),// 服务器下线
				MultiLanguage.ConvertString("String", "EVENT_USERLOGIN", "用户登录"),// 用户登录
				MultiLanguage.ConvertString("String", "EVENT_USERLOGOUT", "用户退出"),// 用户退出
				MultiLanguage.ConvertString("String", "EVENT_CUSTOM", "用户自定义事件"),// 用户自定义事件
			};

			strTypeSubLocalOpration = new String[] {
				MultiLanguage.ConvertString("String", "CHECK_ALL", "查看全部"),//查看全部
				MultiLanguage.ConvertString("String", "SET_MOD", "设置修改"),// 设置修改
				MultiLanguage.ConvertString("String", "OPEN_DIALOG", "打开对话"),//打开对话
				MultiLanguage.ConvertString("String", "MOD_DIALOG_STATE", "更改对话状态"),// 更改对话状态
				MultiLanguage.ConvertString("String", "CLOSE_DIALOG", "关闭对话"),// 关闭对话
				MultiLanguage.ConvertString("String", "DEV_REP_CONN", "设备断线重连"),// 设备断线重连
			};

			strTypeSubRemoteOpration = new String[] {
				MultiLanguage.ConvertString("String", "CHECK_ALL", "查看全部"),//查看全部
				MultiLanguage.ConvertString("String", "USER_MOD", "修改用户"),// 修改用户
				MultiLanguage.ConvertString("String", "GROUP_MOD", "修改组"),// 修改组
				MultiLanguage.ConvertString("String", "DEV_CONFIG", "配置设备"),// 配置设备
				MultiLanguage.ConvertString("String", "DEV_DEL", "删除设备"),// 删除设备
				MultiLanguage.ConvertString("String", "DEV_REBOOT", "重启设备"),// 重启设备
				MultiLanguage.ConvertString("String", "YUNTAI_CONFIG", "云台设置"),// 云台设置
				MultiLanguage.ConvertString("String", "ENCODE_CHANNEL_CONFIG", "编码通道设置"),// 编码通道设置
			};

			strTypeSubSystemLog = new String[] {
				MultiLanguage.ConvertString("String", "CHECK_ALL", "查看全部"),//查看全部
				MultiLanguage.ConvertString("String", "DEV_ONLINE", "设备上线"),// 设备上线
				MultiLanguage.ConvertString("String", "DEV_OFFLINE", "设备下线"),// 设备下线
				MultiLanguage.ConvertString("String", "USER_LOGIN", "用户登录"),// 用户登录
				MultiLanguage.ConvertString("String", "USER_LOGIN_OUT", "用户注销"),// 用户注销
				MultiLanguage.ConvertString("String", "DIS_CONN_SERVER", "服务器断线"),// 服务器断线
				MultiLanguage.ConvertString("String", "RECORD_ERROR", "录像出错"),// 录像出错
			};
			// Each call adds its own DrawItem handler, so each combo box goes through it once
			// here.
			SetComboBoxLineHeight(this.comboBoxEventTypeMain, 20);
			// Setting SelectedIndex to 0 below raises comboBoxEventTypeMain_SelectedIndexChanged.
			// The sub combo box is still empty then, so case 0 only hides it. m_eventList and
			// m_beLoadedEventList are still null, so the reload steps do nothing except disable
			// buttonExport.
			comboBoxEventTypeMain.Items.Clear();
			for (int i = 0; i < strTypeMain.Length; i++)
			{
				comboBoxEventTypeMain.Items.Add(strTypeMain[i]);
			}
			if (comboBoxEventTypeMain.Items.Count > 0)
			{
				comboBoxEventTypeMain.SelectedIndex = 0;
			}

			// Filling the sub list after the main selection means the sub combo box already holds
			// the CHECK_ALL item when JugeTypeSubStr first reads SelectedItem.
			SetComboBoxLineHeight(this.comboBoxEventTypeSub, 20);
			comboBoxEventTypeSub.Items.Clear();
			for (int i = 0; i < strTypeSubAll.Length; i++)
			{
				comboBoxEventTypeSub.Items.Add(strTypeSubAll[i]);
			}
			if (comboBoxEventTypeSub.Items.Count > 0)
			{
				comboBoxEventTypeSub.SelectedIndex = 0;
			}

			iIdles = 0;

			TreeNode node = null;

			// Uses the larger of the two day counts. With 7 and 30 the loop below runs i = 0..30
			// and adds 31 nodes, from 30 days ago up to today, oldest first.
			int m_searchMaxDayCount = (m_globalParam.config.EventCmsLogDayCount > m_globalParam.config.EventFileSaveDayCnt) ? m_globalParam.config.EventCmsLogDayCount : m_globalParam.config.EventFileSaveDayCnt;

			DateTime begin = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);

			for (int i = 0; i <= m_searchMaxDayCount; i++)
			{
				String curDay = Event.getDateString(begin.AddDays(i - m_searchMaxDayCount));

				node = treeView.Nodes.Add(curDay);
			}

			// The i = m_searchMaxDayCount pass adds today's text. The fallback covers the case
			// where the two date reads disagree, for example when the clock passes midnight
			// between them.
			bool isFind = false;
			String todayString = Event.getDateString(DateTime.Now);

			foreach (TreeNode n in treeView.Nodes)
			{
				if (n.Text.Equals(todayString))
				{
					isFind = true;
					node = n;
					break;
				}
			}

			if (!isFind)
			{
				TreeNode newNode = new TreeNode(todayString);

				node = newNode;
				treeView.Nodes.Add(newNode);
			}

			// Loads the in-memory records while no node is selected. loadInstantRecord_BatchLoad
			// then adds all of them without checking the date.
			FirstLoadListData();

			if (node != null)
				treeView.SelectedNode = node;
		}

		/// <summary>
		/// Returns true when the main combo box is at "check all". Otherwise the record's main type
		/// must equal SelectedIndex - 1 (index 3 gives enum value 2), and the sub combo box must
		/// show CHECK_ALL or exactly subTypeString.
		/// </summary>
		private bool showFilterEvent(Event.EventRecord record, String subTypeString)
		{
			Event.MainEventType mainType = (Event.MainEventType)(comboBoxEventTypeMain.SelectedIndex - 1);

			if (comboBoxEventTypeMain.SelectedIndex == 0)	//查看全部
			{
				return true;
			}
			//show all childern type event
			if ((record.mainType == mainType && comboBoxEventTypeSub.Text == MultiLanguage.ConvertString("String", "CHECK_ALL", "查看全部"))
				//查看全部
				//show current chiddern type event
				|| (record.mainType == mainType && subTypeString == comboBoxEventTypeSub.Text))	//only show current selected events
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Called with one new record. It makes sure a tree node exists for the record's date. When
		/// today's node is selected, it builds the row, stores it in m_eventList and, if the
		/// filters pass, puts it at the top of the grid and selects it. If a node was added, it
		/// sorts the tree and prunes nodes that are too old.
		/// </summary>
		public void onInstantEventArrayChanged(Event.EventRecord record)				//update datagrid after receiving event
		{
			if (treeView.SelectedNode != null)
			{
				bool needAddTreeNode = false;
				foreach (TreeNode treeNode in treeView.Nodes)
				{
					if (treeNode.Text.Equals(Event.getDateString(record.time)))
					{
						// The flag becomes true when a node for the record's date already exists.
						// Only a false flag adds a node here and triggers the sort and prune
						// below.
						needAddTreeNode = true;
					}
				}
				if (!needAddTreeNode)
				{
					TreeNode newTreeNode = new TreeNode();
					newTreeNode.Text = Event.getDateString(record.time);
					treeView.Nodes.Add(newTreeNode);
				}

				DateTime now_day = DateTime.Parse(treeView.SelectedNode.Text);

				try
				{
					// Matching year and DayOfYear means the selected node is today, so records are
					// shown live only on today's page.
					if (now_day.Year == DateTime.Now.Year)
					{
						if (now_day.DayOfYear == DateTime.Now.DayOfYear)
						{
							String needOperString = record.needOper ? "yes" : "no";  //是否需要处警
							String subTypeString = "";

							// Sub-type text for non-alarm records comes from the
							// Event.SUB_EVENT_STR table, indexed [mainType][subType]. Alarm
							// sub-types are converted by BVSDKAdapter.ConvertEvent2String.
							if (record.mainType != Event.MainEventType.Alarm)
								subTypeString = Event.SUB_EVENT_STR[(int)record.mainType][(int)record.subType];
							else
								subTypeString = BVSDKAdapter.ConvertEvent2String(record.subType);				//子类型

							// Nine values for columns 0..8. The time keeps only the text before
							// '.', so a TimeOfDay of 14:05:09.1234567 shows as 14:05:09.
							String[] arr = new String[] {
								needOperString,
								record.time.Date.ToShortDateString() + " " + record.time.TimeOfDay.ToString().Split('.')[0],//时间
								getUserCombinationText(record.usrName),//创建者
								record.sessionName,// 主控
								m_globalParam.componentType.ToString(),//客户端类型
								Event.MAIN_EVENT_TYPE_STR[(int)record.mainType],//事件类型
								subTypeString,//子类型
								Event.EVENT_SOURCE[(int)record.source],//事件来源
								record.message};

							DataGridViewRow row = new DataGridViewRow();
							// The record is kept in Tag so that eventOper can read its eventSource
							// and write back its comment.
							row.Tag = record;
							if (record.needOper)
							{
								// Only rows that need handling get the handling menu. eventOper
								// removes it again once the handling succeeds.
								row.ContextMenuStrip = contextMenuStripDataGrid;
							}
							row.CreateCells(dataGridView, arr);

							// The row goes into m_eventList before the filter test, so a later
							// filter change can still bring it in through GetBeLoadedEventList.
							AddEvent(row);

							// A filtered-out record returns from the whole method, which also
							// skips the tree sort and prune below.
							if (!showFilterEvent(record, subTypeString))
								return;

							dataGridView.Rows.Insert(0, row);

							dataGridView.ClearSelection();
							dataGridView.Rows[0].Selected = true;
							dataGridView.CurrentCell = dataGridView.SelectedRows[0].Cells[0];
						}
					}
				}
				catch
				{
					return;
				}

				if (!needAddTreeNode)
				{
					treeView.Sort();
					for (int i = 0; i < treeView.Nodes.Count; i++)
					{
						try
						{
							DateTime nodeDay = DateTime.Parse(treeView.Nodes[i].Text);
							// Age in days, counted with 365-day years. If today is day 10 and a
							// node is day 359 of the year before, (1 * 365) + 10 - 359 = 16. With
							// EventFileSaveDayCnt at 7, that node is removed.
							if (Math.Abs((DateTime.Now.Year - nodeDay.Year) * 365 + DateTime.Now.DayOfYear - nodeDay.DayOfYear) > m_globalParam.config.EventFileSaveDayCnt)
							{
								treeView.Nodes.RemoveAt(i);
								// RemoveAt shifts the later nodes down by one, so i steps back to
								// check the node that moved into this slot.
								i--;
							}
						}
						catch
						{
						}
					}
				}
			}
		}

		/// <summary>
		/// The non-paged loader used by Application_Idle. It puts every matching line of the day's
		/// file straight at the top of the grid and, for today, adds the in-memory records above
		/// them.
		/// </summary>
		private void loadLocalEventFile()
		{
			TreeNode node = treeView.SelectedNode;
			if (node == null || node.TreeView == null)
				return;

			dataGridView.Rows.Clear();
			m_globalParam.eventLog.flushEvent();

			// The file path is the log folder, then the node text, then ".log", so every tree
			// node's text must be the file's date name.
			String eventLogFilePath = m_globalParam.eventLog.getEventLogFolderPath() + node.Text + ".log";

			try
			{
				using (StreamReader read = new StreamReader(eventLogFilePath))
				{
					String strTemp = "";
					int iLoadLocalEventCount = 0;
					while ((strTemp = read.ReadLine()) != null)
					{
						// Blank lines and lines containing "Version=" are skipped, so they never
						// become rows.
						if (strTemp.Length != 0 && !strTemp.Contains("Version="))
						{
							// Putting "no" in front makes it field 0 (need-handling) and moves the
							// file's fields to indexes 1 and up, so they line up with the grid
							// columns. RemoveEmptyEntries drops empty fields, and any character of
							// the splitter string splits the line.
							strTemp = "no" + GlobalConst.gsLogContentSplitter + strTemp;
							String[] temStrings = strTemp.Split(GlobalConst.gsLogContentSplitter.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

							// Lines with at least 9 fields have their numeric codes turned into
							// display text. Main type and source are replaced only when they fall
							// inside their string tables. mainType is then reused for the source
							// code.
							if (temStrings.Length >= DATA_GRID_VIEW_COLUMN_COUNT - 1)
							{
								int mainType = -1;
								int subType = -1;
								if (Int32.TryParse(temStrings[DGV_COLUMN_INDEX_Event_Type], out mainType) && mainType >= 0 && mainType < Event.MAIN_EVENT_TYPE_STR.Length)
								{
									temStrings[DGV_COLUMN_INDEX_Event_Type] = Event.MAIN_EVENT_TYPE_STR[mainType];
								}
								// The sub-type code is looked up with the main type parsed just
								// above. Alarm codes go through BVSDKAdapter, and other codes go
								// through Event.SUB_EVENT_STR[mainType][subType].
								if (Int32.TryParse(temStrings[DGV_COLUMN_INDEX_Event_Subtype], out subType) && mainType != -1)
								{
									if (mainType != (int)Event.MainEventType.Alarm)
									{
										temStrings[DGV_COLUMN_INDEX_Event_Subtype] = Event.SUB_EVENT_STR[mainType][subType];
									}
									else
									{
										temStrings[DGV_COLUMN_INDEX_Event_Subtype] = BVSDKAdapter.ConvertEvent2String(subType);
									}
								}
								if (Int32.TryParse(temStrings[DGV_COLUMN_INDEX_Event_Source], out mainType) && mainType >= 0 && mainType < Event.EVENT_SOURCE.Length)
								{
									temStrings[DGV_COLUMN_INDEX_Event_Source] = Event.EVENT_SOURCE[mainType];
								}
							}

							// Filtering compares the already-converted type texts with the combo
							// box texts. Lines with fewer than 9 fields are rejected there.
							if (JugeStrTypeForGruidView(temStrings))
							{
								// Only fields 0..8 are used. The user field goes through
								// getUserCombinationText, and any field after index 8 is dropped.
								String[] temp = new String[] {
								temStrings[DGV_COLUMN_INDEX_NOT_POLICE],
								temStrings[DGV_COLUMN_INDEX_Time],
								getUserCombinationText(temStrings[DGV_COLUMN_INDEX_User]),  //确保用户姓名和账户显示基本同步  20150924
								temStrings[DGV_COLUMN_INDEX_Server],
								temStrings[DGV_COLUMN_INDEX_Client_Type],
								temStrings[DGV_COLUMN_INDEX_Event_Type],
								temStrings[DGV_COLUMN_INDEX_Event_Subtype],
								temStrings[DGV_COLUMN_INDEX_Event_Source],
								temStrings[DGV_COLUMN_INDEX_Event_Description] };
								dataGridView.Rows.Insert(0, temp);
							}
						}

						// Every 100 lines, queued UI messages are processed so a large file does
						// not freeze the window. That can run other handlers, such as AfterSelect,
						// in the middle of the read.
						iLoadLocalEventCount++;
						if (iLoadLocalEventCount >= 100)	// 防止某些情况下，一个文件非常大，加载卡界面
						{
							Application.DoEvents();
							iLoadLocalEventCount = 0;

							// 发生这种情况：鼠标左键按住文件列表拖动，此时在拖动页面，用户期待新的时间也发生变化，就判断是否选中项不同
							if (node.Text.Equals(treeView.SelectedNode.Text) == false)
							{
								return;
							}
						}
					}
				}
			}
			catch
			{
			}

			// Only today's page gets the in-memory records. If the node text does not parse as a
			// date, the exception is swallowed and they are skipped.
			try
			{
				DateTime now_day = DateTime.Parse(node.Text);
				if (now_day.Year == DateTime.Now.Year)
				{
					if (now_day.DayOfYear == DateTime.Now.DayOfYear)
					{
						loadInstantRecord();
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns false for null input or fewer than 9 fields. Otherwise both the main-type and
		/// the sub-type text must pass the current combo box selections.
		/// </summary>
		private bool JugeStrTypeForGruidView(String[] str)
		{
			if (str == null)
			{
				return false;
			}
			else if (str.Length >= DATA_GRID_VIEW_COLUMN_COUNT - 1)
			{
				if (JugeMainTypeStr(str[DGV_COLUMN_INDEX_Event_Type]) == false)
				{
					return false;
				}
				else if (JugeTypeSubStr(str[DGV_COLUMN_INDEX_Event_Subtype]) == false)
				{
					return false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// True when the main combo box shows CHECK_ALL, or when its text equals str exactly. A
		/// null str fails even under "check all". SelectedItem must not be null.
		/// </summary>
		private bool JugeMainTypeStr(String str)
		{
			if (str == null)
			{
				return false;
			}
			else
			{
				String strTemp = comboBoxEventTypeMain.SelectedItem.ToString();
				if (MultiLanguage.ConvertString("String", "CHECK_ALL", "查看全部") == strTemp)
				{
					return true;
				}
				else if (strTemp != str)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Same rule against the sub combo box. When main is at "check all", case 0 of
		/// ChangeComboBoxEventTypeSub has left the hidden sub box on its CHECK_ALL item, so every
		/// non-null sub text passes.
		/// </summary>
		private bool JugeTypeSubStr(String str)
		{
			if (str == null)
			{
				return false;
			}
			else
			{
				String strTemp = comboBoxEventTypeSub.SelectedItem.ToString();
				if (MultiLanguage.ConvertString("String", "CHECK_ALL", "查看全部") == strTemp)
				{
					return true;
				}
				else if (strTemp != str)
				{
					return false;
				}
			}
			return true;
		}

		private void FormEventManager_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				this.Close();
		}

		/// <summary>
		/// Character 27 is Escape. It is caught here too, so Escape closes the form while the grid
		/// has focus.
		/// </summary>
		private void dataGridView_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == Convert.ToChar(27))
				this.Close();
		}

		/// <summary>
		/// Inserts every eventLog.AllEvent record at the top of the grid, building each row the
		/// same way as onInstantEventArrayChanged. It then moves the current cell to the last row.
		/// On an empty grid the index is -1, and the exception is caught.
		/// </summary>
		private void loadInstantRecord()
		{
			ArrayList alsRecord = m_globalParam.eventLog.AllEvent;
			foreach (Event.EventRecord record in alsRecord)
			{
				String needOperString = record.needOper ? "yes" : "no";  //是否需要处警
				String subTypeString = "";
				if (record.mainType != Event.MainEventType.Alarm)
					subTypeString = Event.SUB_EVENT_STR[(int)record.mainType][(int)record.subType];
				else
					subTypeString = BVSDKAdapter.ConvertEvent2String(record.subType);						//子类型

				String[] arr = new String[] {
					needOperString,
					record.time.Date.ToShortDateString() + " " + record.time.TimeOfDay.ToString().Split('.')[0],//时间
					getUserCombinationText(record.usrName),//创建者
					record.sessionName,// 主控
					m_globalParam.componentType.ToString(),//客户端类型
					Event.MAIN_EVENT_TYPE_STR[(int)record.mainType],//事件类型
					subTypeString,//子类型
					Event.EVENT_SOURCE[(int)record.source],//事件来源
					record.message//事件描述
				};
				DataGridViewRow row = new DataGridViewRow();
				row.Tag = record;
				if (record.needOper)
				{
					row.ContextMenuStrip = contextMenuStripDataGrid;
				}
				row.CreateCells(dataGridView, arr);
				dataGridView.Rows.Insert(0, row);		//添加到dagagridview开头
			}

			try
			{
				dataGridView.CurrentCell = dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[0];
			}
			catch
			{
			}
		}

		private void toolStripMenuItemSetting_Click(object sender, EventArgs e)
		{
			FormEventSetting formEventSetting = new FormEventSetting(m_globalParam, this);
			DialogResult diaRes = formEventSetting.ShowDialog();
			if (diaRes == DialogResult.OK)
			{
				onSettingChange(formEventSetting);
			}
		}

		/// <summary>
		/// The new values are saved into config and written to the config file before eventLog is
		/// told, so eventLog.onSettingChange sees the updated config.
		/// </summary>
		public void onSettingChange(FormEventSetting setting)
		{
			m_globalParam.config.saveEventConfig(setting.EventFileSaveDayCnt, setting.EventMsgBoxAppearSecond, setting.EventCmsLogDayCount);
			m_globalParam.config.writeConfigFile();
			m_globalParam.eventLog.onSettingChange();
		}

		/// <summary>
		/// Detaches the form from eventLog, removes any idle handler still subscribed, and deletes
		/// every downloaded file that onTransferFileSuccess recorded.
		/// </summary>
		private void FormEventManager_FormClosed(object sender, FormClosedEventArgs e)
		{
			m_globalParam.eventLog.clearCmsFtp();
			m_globalParam.eventLog.m_formEventManager = null;

			while (iIdles > 0)
			{
				Application.Idle -= Application_Idle;
				iIdles--;
			}

			if (m_logFileFromCmsFtp != null)
			{
				foreach (String filename in m_logFileFromCmsFtp)
				{
					File.Delete(filename);
				}
			}
		}

		/// <summary>
		/// Every date selection reloads the grid through the paged loader.
		/// </summary>
		private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (e.Node != null)
				loadLocalEventFile_BatchLoad();
		}

		/// <summary>
		/// A comment is sent only after the dialog returns OK and a default session exists.
		/// eventOper then handles the row saved in m_currentRowIndex.
		/// </summary>
		private void toolStripMenuItemComment_Click(object sender, EventArgs e)
		{
			FormAlarmOper formAlarmOper = new FormAlarmOper(m_globalParam.currentUser.name);
			if (formAlarmOper.ShowDialog() != DialogResult.OK)
				return;
			if (m_globalParam.garnemexSession.DefaultSession == null || m_globalParam.currentUser == null)
				return;

			eventOper(formAlarmOper.Comment);
		}

		/// <summary>
		/// Builds a GARNEMEX_Event_SourceSaved from the row's Tag. An EventRecord contributes its
		/// eventSource with index -1, and a CmsEvent has type, sub-device, time, device id and id
		/// copied field by field. The struct is marked processed with the current user and msg,
		/// marshalled to unmanaged memory and passed to ManagedLayer_BVEventProcess.
		/// </summary>
		private void eventOper(String msg)
		{
			/*对事件进行处理*/
			GARNEMEX_Event_SourceSaved garnemex_Event_SourceSaved = new GARNEMEX_Event_SourceSaved();
			if (dataGridView.Rows[m_currentRowIndex].Tag is Event.EventRecord)
			{
				Event.EventRecord record = (Event.EventRecord)(dataGridView.Rows[m_currentRowIndex].Tag);
				garnemex_Event_SourceSaved.stEvent = record.eventSource;
				garnemex_Event_SourceSaved.iEventIndex = -1;
			}
			else if (dataGridView.Rows[m_currentRowIndex].Tag is Event.CmsEvent)
			{
				Event.CmsEvent closeCms = (Event.CmsEvent)(dataGridView.Rows[m_currentRowIndex].Tag);
				garnemex_Event_SourceSaved.stEvent.iEventType = closeCms.eventType;
				garnemex_Event_SourceSaved.stEvent.iSubDevIdx = closeCms.subDeviceIdx;
				// The time parts are narrowed to the struct's field types: the year to Int16, and
				// month through second to byte.
				garnemex_Event_SourceSaved.stEvent.stTime.iYear = (Int16)closeCms.time.Year;
				garnemex_Event_SourceSaved.stEvent.stTime.iMonth = (byte)closeCms.time.Month;
				garnemex_Event_SourceSaved.stEvent.stTime.iDay = (byte)closeCms.time.Day;
				garnemex_Event_SourceSaved.stEvent.stTime.iHour = (byte)closeCms.time.Hour;
				garnemex_Event_SourceSaved.stEvent.stTime.iMinute = (byte)closeCms.time.Minute;
				garnemex_Event_SourceSaved.stEvent.stTime.iSecond = (byte)closeCms.time.Second;
				garnemex_Event_SourceSaved.stEvent.szID = closeCms.deviceId;
				garnemex_Event_SourceSaved.iEventIndex = closeCms.id;
			}
			garnemex_Event_SourceSaved.bProcessed = 1;
			garnemex_Event_SourceSaved.szProcesserID = m_globalParam.currentUser.id;
			garnemex_Event_SourceSaved.szProcesserDesc = msg;
			IntPtr pEvent = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Event_SourceSaved)));
			Marshal.StructureToPtr(garnemex_Event_SourceSaved, pEvent, true);

			int iRet = BVSDKAdapter.ManagedLayer_BVEventProcess(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, pEvent);
			// The row changes only on success: column 0 is set to "否", the note is set to msg, the
			// Tag object is updated, and the menu is removed so the row cannot be handled twice.
			if (BVSDKAdapter.SUCCEEDED(iRet))
			{
				dataGridView.Rows[m_currentRowIndex].Cells[DGV_COLUMN_INDEX_NOT_POLICE].Value = "否";//处理后，不需要再处理
				dataGridView.Rows[m_currentRowIndex].Cells[DGV_COLUMN_INDEX_Note].Value = msg;          //添加备注  
				if (dataGridView.Rows[m_currentRowIndex].Tag is Event.EventRecord)
				{
					Event.EventRecord record = (Event.EventRecord)(dataGridView.Rows[m_currentRowIndex].Tag);
					record.comment = msg;
				}
				else if (dataGridView.Rows[m_currentRowIndex].Tag is Event.CmsEvent)
				{
					Event.CmsEvent closeCms = (Event.CmsEvent)(dataGridView.Rows[m_currentRowIndex].Tag);
					closeCms.processerDesc = msg;
					closeCms.processed = true;
				}
				dataGridView.Rows[m_currentRowIndex].ContextMenuStrip = null;
			}
		}

		/// <summary>
		/// Saves the clicked row for eventOper. Header clicks give -1, and those skip both the
		/// selection and the menu.
		/// </summary>
		private void dataGridView_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
		{
			m_currentRowIndex = e.RowIndex;
			if (m_currentRowIndex >= 0)
				dataGridView.Rows[e.RowIndex].Selected = true;
			// The row's handling menu is opened here too: Mono's DataGridView opens no row ContextMenuStrip itself.
			if (m_currentRowIndex >= 0 && e.Button == MouseButtons.Right && dataGridView.Rows[e.RowIndex].ContextMenuStrip != null)
				dataGridView.Rows[e.RowIndex].ContextMenuStrip.Show(Cursor.Position);
		}

		private void toolStripMenuItemOper_Click(object sender, EventArgs e)
		{
			// Default handling sends an empty comment through the same path.
			eventOper("");
		}

		private void treeView_MouseUp(object sender, MouseEventArgs e)
		{
			if (m_globalParam.garnemexSession.DefaultSession == null)
				return;
		}

		/// <summary>
		/// Reloads translated strings and the font for this form's controls. Load calls it once.
		/// </summary>
		public virtual void ChangeLanguage()
		{
			MultiLanguage.ReadConvertString(this);
			MultiLanguage.ChangeFont(this);
		}

		/// <summary>
		/// A WinForms TreeView does not move the selection on right-click. Selecting here makes the
		/// date context menu's search act on the node that was clicked.
		/// </summary>
		private void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			treeView.SelectedNode = e.Node;
		}

		/// <summary>
		/// Clears the grid and asks for the first page, starting at position 0. getServerEventList
		/// then requests the later pages.
		/// </summary>
		private void toolStripMenuItemSearch_Click(object sender, EventArgs e)
		{
			//判断Session是否存在
			if (m_globalParam.garnemexSession.DefaultSession == null)
			{
				return;
			}
			dataGridView.Rows.Clear();
			searchServerEvent(0);
		}

		/// <summary>
		/// Parses the selected node's text, so a node must be selected.
		/// </summary>
		public DateTime SearchCmsDate
		{
			get { return Event.getDateFromString(treeView.SelectedNode.Text); }
		}

		public void onLoginCmsFtpFailed(IntPtr ftpSession)
		{
		}

		public void onLoginCmsFtpSuccess(IntPtr ftpSession)
		{
		}

		/// <summary>
		/// Records each downloaded path once, with a linear duplicate check, so FormClosed can
		/// delete it. It then adds a row at the top for each entry of eventLog.CmsEventList and
		/// shows a message when that list is empty.
		/// </summary>
		public void onTransferFileSuccess(String path)
		{
			if (m_logFileFromCmsFtp == null)
			{
				m_logFileFromCmsFtp = new ArrayList();
			}
			bool replicaPath = false;
			foreach (String realPath in m_logFileFromCmsFtp)
			{
				if (realPath.Equals(path))
				{
					replicaPath = true;
					break;
				}
			}
			if (replicaPath == false)
			{
				m_logFileFromCmsFtp.Add(path);
			}

			/*当没有从远端获取到记录时，提示“没有远程记录”*/
			if (m_globalParam.eventLog.CmsEventList.Count == 0)
			{
				String tempStr = MultiLanguage.ConvertDynamicString("FormEventManager_RemoteRecordNull");
				m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(tempStr), CuToInterface.SHOW_MSG_TYPE.SHOW);
			}

			foreach (Event.CmsEvent cms in m_globalParam.eventLog.CmsEventList) //获取内存中log记录
			{
				DataGridViewRow row = new DataGridViewRow();
				row.Tag = cms;
				String str = "";
				if (cms.processerId.Length > 0)
				{
					str = "处警人：" + cms.processerId;
				}
				// This path writes "是"/"否" in column 0, while displayServerEvent writes "yes"/"no"
				// for the same field.
				String needOperString = !cms.processed ? "是" : "否";

				// Ten values, so the Note column gets the handler text "处警人：" plus processerId
				// whenever processerId is not empty.
				string[] arr = new string[] {
					needOperString,
					cms.time.ToShortDateString()+" "+cms.time.TimeOfDay.ToString(),
					getUserCombinationText(m_globalParam.currentUser.id),//确保用户姓名和账户显示基本同步  20150924
					m_globalParam.garnemexSession.DefaultSessionName,
					"CMS",
					Event.cmsEventCode2Str(cms.eventType),
					"",
					cms.deviceId,
					cms.processerDesc,
					str};//remark
				if (cms.processed == false)
				{
					row.ContextMenuStrip = contextMenuStripDataGrid;
				}
				row.CreateCells(dataGridView, arr);
				dataGridView.Rows.Insert(0, row);
			}
		}

		private void FormEventManager_Load(object sender, EventArgs e)
		{
			ChangeLanguage();
		}

		/// <summary>
		/// Switches the combo box to fixed-height owner drawing. The handler paints the background,
		/// the focus box and the item text 3 pixels below the item's top. Index -1, meaning no
		/// item, draws nothing.
		/// </summary>
		public static void SetComboBoxLineHeight(ComboBox combBox, int itemHeight)
		{
			//设置样式 DrawFixed 需要配合 DrawItem 一起使用
			combBox.DropDownStyle = ComboBoxStyle.DropDownList;
			combBox.ItemHeight = itemHeight;
			combBox.DrawMode = DrawMode.OwnerDrawFixed;
			combBox.DrawItem += (sender, e) =>
			{
				if (e.Index < 0)
					return;
				e.DrawBackground();
				e.DrawFocusRectangle();
				e.Graphics.DrawString(combBox.Items[e.Index].ToString(), e.Font, new SolidBrush(e.ForeColor), e.Bounds.X, e.Bounds.Y + 3);
			};
		}

		/// <summary>
		/// Values outside 0..4 are ignored. Case 0 moves the sub box back to its CHECK_ALL item and
		/// hides it. Cases 1..4 show it, refill it from the matching list and select index 0, which
		/// raises comboBoxEventTypeSub_SelectedIndexChanged.
		/// </summary>
		private void ChangeComboBoxEventTypeSub(int iIndex)
		{
			if (iIndex < 0 || iIndex > 4)
			{
				return;
			}
			String strCheckAll = MultiLanguage.ConvertString("String", "CHECK_ALL", "查看全部");			//查看全部
			String strLocalOperation = MultiLanguage.ConvertString("String", "LOCAL_OPERATE", "本地操作");//本地
			String strRemoteOperation = MultiLanguage.ConvertString("String", "REMOTE_OPERATE", "远端操作");//远端
			String strAlarm = MultiLanguage.ConvertString("String", "ALARM", "报警");//报警
			String strSystemLog = MultiLanguage.ConvertString("String", "SYSTEM_LOG", "系统日志");//系统日志
			switch (iIndex)
			{
				case 0:
					if (comboBoxEventTypeSub.Items.Count > 0)
					{
						comboBoxEventTypeSub.SelectedIndex = 0;
					}
					comboBoxEventTypeSub.Visible = false;
					break;
				case 1:
					if (comboBoxEventTypeSub.Visible == false)
					{
						comboBoxEventTypeSub.Visible = true;
					}
					comboBoxEventTypeSub.Items.Clear();
					for (int i = 0; i < strTypeSubLocalOpration.Length; i++)
					{
						comboBoxEventTypeSub.Items.Add(strTypeSubLocalOpration[i]);
					}
					if (comboBoxEventTypeSub.Items.Count > 0)
					{
						comboBoxEventTypeSub.SelectedIndex = 0;
					}
					break;
				case 2:
					if (comboBoxEventTypeSub.Visible == false)
					{
						comboBoxEventTypeSub.Visible = true;
					}
					comboBoxEventTypeSub.Items.Clear();
					for (int i = 0; i < strTypeSubRemoteOpration.Length; i++)
					{
						comboBoxEventTypeSub.Items.Add(strTypeSubRemoteOpration[i]);
					}
					if (comboBoxEventTypeSub.Items.Count > 0)
					{
						comboBoxEventTypeSub.SelectedIndex = 0;
					}
					break;
				case 3:
					if (comboBoxEventTypeSub.Visible == false)
					{
						comboBoxEventTypeSub.Visible = true;
					}
					comboBoxEventTypeSub.Items.Clear();
					for (int i = 0; i < strTypeSubAlarm.Length; i++)
					{
						comboBoxEventTypeSub.Items.Add(strTypeSubAlarm[i]);
					}
					if (comboBoxEventTypeSub.Items.Count > 0)
					{
						comboBoxEventTypeSub.SelectedIndex = 0;
					}
					break;
				case 4:
					if (comboBoxEventTypeSub.Visible == false)
					{
						comboBoxEventTypeSub.Visible = true;
					}
					comboBoxEventTypeSub.Items.Clear();
					for (int i = 0; i < strTypeSubSystemLog.Length; i++)
					{
						comboBoxEventTypeSub.Items.Add(strTypeSubSystemLog[i]);
					}
					if (comboBoxEventTypeSub.Items.Count > 0)
					{
						comboBoxEventTypeSub.SelectedIndex = 0;
					}
					break;
				default:
					break;
			}
		}

		/*获取从1970-01-01 00:00:00(UTC)到指定时间经过的秒数*/
		public long getSecond(DateTime time)
		{
			DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			time = TimeZone.CurrentTimeZone.ToUniversalTime(time);
			return (long)((time - startTime).TotalMilliseconds) / 1000;
		}
		/*获取选定日期0:00:00到23：59：59 两个时间经过的秒数*/
		public void getPeriodFromString(String dateString)
		{
			//把输入的字符串转化成DateTime
			int year = 0;
			int month = 0;
			int day = 0;

			string[] para = dateString.Split('-');
			year = int.Parse(para[0]);
			month = int.Parse(para[1]);
			day = int.Parse(para[2]);

			//把当天的0:00:00转成1970开始的秒数
			DateTime startTime = new DateTime(year, month, day, 0, 0, 0);
			iTimeBegin = getSecond(startTime);

			//把当天的23：59：59转成1970开始的秒数
			DateTime endTime = new DateTime(year, month, day, 23, 59, 59);
			iTimeEnd = getSecond(endTime);
		}

		/// <summary>
		/// Sends one page request to the server, covering the selected day's time range with iType
		/// 7, starting at postition and asking for count records (128 by default). This call gives
		/// back no records. Pages arrive through getServerEventList, which calls back here for the
		/// next page.
		/// </summary>
		public void searchServerEvent(int postition, int count = 128)
		{
			//判断Session是否存在
			if (m_globalParam.garnemexSession.DefaultSession == null)
			{
				return;
			}

			//设置事件查询条件
			BVSearchLogAdapt.GARNEMEX_Search_EventFilter eventFilter = new BVSearchLogAdapt.GARNEMEX_Search_EventFilter();
			// The sub-device and processed fields are set to -1 and id is left empty, so the
			// filter limits the search only by time range.
			eventFilter.iSubDevIdx = -1;
			eventFilter.bProcessed = -1;
			eventFilter.id = "";
			//获取treeview节点信息
			String dateString = treeView.SelectedNode.Text;
			getPeriodFromString(dateString);
			eventFilter.iTimeBegin = iTimeBegin;
			eventFilter.iTimeEnd = iTimeEnd;
			//准备wParam、lParam等参数
			GARNEMEX_Search_Request search_Service_Request = new GARNEMEX_Search_Request();

			search_Service_Request.pData = GARNEMEX_Search_Request.CreateDataArray();
			search_Service_Request.stSearchInfo = new GARNEMEX_SearchInfo();
			search_Service_Request.stSearchInfo.iType = 7;//事件
			search_Service_Request.stSearchInfo.iPostition = postition;
			search_Service_Request.stSearchInfo.iCount = count;

			IntPtr garnemex_Search_EventFilter_Ptr = IntPtr.Zero;
			IntPtr garnemex_Search_Service_Request_Ptr = IntPtr.Zero;

			// The filter is marshalled into unmanaged memory and then copied byte by byte into the
			// request's pData array, because the request carries the filter as raw bytes.
			garnemex_Search_EventFilter_Ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BVSearchLogAdapt.GARNEMEX_Search_EventFilter)));

			Marshal.StructureToPtr(eventFilter, garnemex_Search_EventFilter_Ptr, false);
			// pData must be at least SizeOf(GARNEMEX_Search_EventFilter) bytes long.
			Marshal.Copy(garnemex_Search_EventFilter_Ptr, search_Service_Request.pData, 0, Marshal.SizeOf(typeof(BVSearchLogAdapt.GARNEMEX_Search_EventFilter)));
			if (garnemex_Search_EventFilter_Ptr == IntPtr.Zero)
				return;
			// The request struct is marshalled separately. Both unmanaged blocks are freed only
			// after ManagedLayer_SearchLog returns.
			garnemex_Search_Service_Request_Ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_Search_Request)));

			Marshal.StructureToPtr(search_Service_Request, garnemex_Search_Service_Request_Ptr, false);

			//调用SRP接口查询
			BVSearchLogAdapt.ManagedLayer_SearchLog(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, garnemex_Search_Service_Request_Ptr);

			//释放资源
			Marshal.FreeHGlobal(garnemex_Search_Service_Request_Ptr);
			Marshal.FreeHGlobal(garnemex_Search_EventFilter_Ptr);
		}

		/// <summary>
		/// Handles one page of results. The date of the first record is formatted with 2-digit
		/// month and day (month 3, day 7 give "03" and "07") and compared with the selected node,
		/// so a page for a date the user has left is ignored. An empty page shows the "no remote
		/// record" message.
		/// </summary>
		public void getServerEventList(GARNEMEX_Search_Response response, GARNEMEX_Event_SourceSaved[] sourceSavedList)
		{
			if (sourceSavedList.Length > 0)
			{
				String dateString = String.Format("{0:D}-{1,2:D2}-{2,2:D2}", sourceSavedList[0].stEvent.stTime.iYear,
					sourceSavedList[0].stEvent.stTime.iMonth, sourceSavedList[0].stEvent.stTime.iDay);

				//判断treeView的内容是否和日期相同，解决日志不显示的情况
				//如果相同，进行显示
				if (treeView.SelectedNode.Text.Equals(dateString))
				{
					//更新dataGridView
					displayServerEvent();

					// 判断当前页面是否读取完毕
					if (response.stSearchInfo.iPostition + response.iCount < response.stSearchInfo.iTotalCount)
					{
						// 继续获取数据
						searchServerEvent(response.stSearchInfo.iPostition + response.stSearchInfo.iCount);
					}
				}
			}
			else
			{
				String tempStr = MultiLanguage.ConvertDynamicString("FormEventManager_RemoteRecordNull");
				m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(tempStr), CuToInterface.SHOW_MSG_TYPE.SHOW);
			}
		}

		/// <summary>
		/// Puts one row per eventLog.CmsEventList entry at the top of the grid. Each row has a Tag
		/// of the CmsEvent and, while it is not processed, the handling menu. The user column shows
		/// the current user, not an account from the event.
		/// </summary>
		public void displayServerEvent()
		{
			if (m_globalParam.eventLog.CmsEventList.Count == 0)
			{
				String tempStr = MultiLanguage.ConvertDynamicString("FormEventManager_RemoteRecordNull");
				m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(tempStr), CuToInterface.SHOW_MSG_TYPE.SHOW);
			}
			foreach (Event.CmsEvent cms in m_globalParam.eventLog.CmsEventList)
			{
				DataGridViewRow row = new DataGridViewRow();
				row.Tag = cms;
				String str = "";
				if (cms.processerId.Length > 0)
				{
					str = "处警人：" + cms.processerId;
				}
				String needOperString = !cms.processed ? "yes" : "no";      //是否需要处警
				string[] arr = new string[] {
					needOperString,											//是否处警
					cms.time.ToShortDateString()+" "+cms.time.TimeOfDay.ToString(),//时间
					getUserCombinationText(m_globalParam.currentUser.id),//创建者 //确保用户姓名和账户显示基本同步  20150924
					m_globalParam.garnemexSession.DefaultSessionName,			//主控
					"CMS",													//客户端类型
					Event.cmsEventCode2Str(cms.eventType),					//事件类型
					"",														//子类型
					cms.deviceId,											//事件来源
					cms.processerDesc,										//事件描述
					str};													//备注
				if (cms.processed == false)
				{
					row.ContextMenuStrip = contextMenuStripDataGrid;
				}
				row.CreateCells(dataGridView, arr);
				dataGridView.Rows.Insert(0, row);
			}
		}

		private string getUserCombinationText(String userAccount)
		{
			return m_globalParam.userGroupInfo.getUserNameAndAccountText(userAccount);
		}

		/// <summary>
		/// The number of rows that fit in the grid, plus 2. A height of 408 and a row height of 23
		/// give 408 / 23 = 17, then 19.
		/// </summary>
		private void SetEachTimeGetEventNumber()
		{
			EACH_TIME_GET_EVENT_NUMBER = dataGridView.Height / dataGridView.RowTemplate.Height + 2;
		}

		/// <summary>
		/// Must run whenever m_beLoadedEventList is rebuilt, or paging would start partway through
		/// the new list.
		/// </summary>
		private void InitBatchLoadData()
		{
			m_iWillLoadEventListStartIndex = 0;
		}

		private void ClearEventList()
		{
			if (m_eventList != null)
			{
				m_eventList.Clear();
			}
		}

		private void ClearBeLoadedEventList()
		{
			if (m_beLoadedEventList != null)
			{
				m_beLoadedEventList.Clear();
			}
		}

		/// <summary>
		/// Does nothing until FirstLoadListData has created the list. Inserting at 0 keeps the
		/// newest row first.
		/// </summary>
		private void AddEvent(DataGridViewRow row)
		{
			if (m_eventList != null)
			{
				m_eventList.Insert(0, row);
			}
		}

		/// <summary>
		/// Appends to m_beLoadedEventList the rows of m_eventList whose type and sub-type texts
		/// pass both combo boxes. Callers clear the target list first. A row needs more than 7
		/// cells and non-null values in both type cells.
		/// </summary>
		private void GetBeLoadedEventList()
		{
			if (m_eventList != null)
			{
				for (int i = 0; i < m_eventList.Count; i++)
				{
					DataGridViewRow row = m_eventList[i] as DataGridViewRow;
					if (row.Cells.Count > DGV_COLUMN_INDEX_Event_Subtype)
					{
						bool mainJugeResult = false;
						bool subJugeResult = false;
						if (row.Cells[DGV_COLUMN_INDEX_Event_Type].Value != null && row.Cells[DGV_COLUMN_INDEX_Event_Subtype].Value != null)
						{
							String mainType = row.Cells[DGV_COLUMN_INDEX_Event_Type].Value as String;
							mainJugeResult = JugeMainTypeStr(mainType);
							String subType = row.Cells[DGV_COLUMN_INDEX_Event_Subtype].Value as String;
							subJugeResult = JugeTypeSubStr(subType);
						}

						if (mainJugeResult == true && subJugeResult == true)
						{
							m_beLoadedEventList.Add(row);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the next slice and moves the cursor forward. With 250 rows and a page of 100,
		/// the calls return 0..99, then 100..199, then the 50 rows from 200. Once the cursor
		/// reaches 250, they return an empty list.
		/// </summary>
		private ArrayList GetWillShowEventList()
		{
			ArrayList rStu = new ArrayList();
			if (m_iWillLoadEventListStartIndex < m_beLoadedEventList.Count)
			{
				// have more events
				if (m_iWillLoadEventListStartIndex + EACH_TIME_GET_EVENT_NUMBER <= m_beLoadedEventList.Count)
				{
					rStu = m_beLoadedEventList.GetRange(m_iWillLoadEventListStartIndex, EACH_TIME_GET_EVENT_NUMBER);

					m_iWillLoadEventListStartIndex = m_iWillLoadEventListStartIndex + EACH_TIME_GET_EVENT_NUMBER;
				}
				else
				{
					rStu = m_beLoadedEventList.GetRange(m_iWillLoadEventListStartIndex, m_beLoadedEventList.Count - m_iWillLoadEventListStartIndex);

					m_iWillLoadEventListStartIndex = m_beLoadedEventList.Count;
				}
			}
			return rStu;
		}

		/// <summary>
		/// buttonExport is enabled only while unshown rows remain. When none remain, the button is
		/// disabled and nothing is added.
		/// </summary>
		private void ShowEventData()
		{
			if (m_beLoadedEventList != null && m_iWillLoadEventListStartIndex < m_beLoadedEventList.Count)
			{
				buttonExport.Enabled = true;
			}
			else
			{
				buttonExport.Enabled = false;
				return;
			}

			ArrayList willShowEventList = GetWillShowEventList();

			foreach (DataGridViewRow row in willShowEventList)
			{
				// The stored rows act as templates, and each page gets new rows with copied
				// values, Tag and menu. A DataGridViewRow already in a grid cannot be added again,
				// and the same rows are shown again after each filter change.
				DataGridViewRow valueCopyRow = new DataGridViewRow();

				valueCopyRow.ContextMenuStrip = row.ContextMenuStrip;
				valueCopyRow.Tag = row.Tag;

				String[] ValueArray = new String[row.Cells.Count];
				for (int index = 0; index < row.Cells.Count; index++)
				{
					if (row.Cells[index].Value != null)
					{
						ValueArray[index] = row.Cells[index].Value as String;
					}
				}

				valueCopyRow.CreateCells(dataGridView, ValueArray);
				dataGridView.Rows.Add(valueCopyRow);
			}
		}

		/// <summary>
		/// Adds each in-memory record to m_eventList, building the row as loadInstantRecord does.
		/// Records are added only when no node is selected or the selected node is today. For any
		/// other day, the first record ends the method.
		/// </summary>
		private void loadInstantRecord_BatchLoad()
		{
			ArrayList alsRecord = m_globalParam.eventLog.AllEvent;

			foreach (Event.EventRecord record in alsRecord)
			{
				String needOperString = record.needOper ? "yes" : "no";  //是否需要处警
				String subTypeString = "";
				if (record.mainType != Event.MainEventType.Alarm)
					subTypeString = Event.SUB_EVENT_STR[(int)record.mainType][(int)record.subType];
				else
					subTypeString = BVSDKAdapter.ConvertEvent2String(record.subType);						//子类型

				String[] arr = new String[] {
					needOperString,
					record.time.Date.ToShortDateString() + " " + record.time.TimeOfDay.ToString().Split('.')[0],//时间
					getUserCombinationText(record.usrName),//创建者
					record.sessionName,// 主控
					m_globalParam.componentType.ToString(),//客户端类型
					Event.MAIN_EVENT_TYPE_STR[(int)record.mainType],//事件类型
					subTypeString,//子类型
					Event.EVENT_SOURCE[(int)record.source],//事件来源
					record.message//事件描述
				};

				DataGridViewRow row = new DataGridViewRow();
				row.Tag = record;
				if (record.needOper)
				{
					row.ContextMenuStrip = contextMenuStripDataGrid;
				}
				row.CreateCells(dataGridView, arr);

				// wether is need to load m_instanceRec
				if (treeView.SelectedNode != null)
				{
					DateTime now_day = DateTime.Parse(treeView.SelectedNode.Text);
					if (now_day.Year == DateTime.Now.Year)
					{
						if (now_day.DayOfYear == DateTime.Now.DayOfYear)
						{
							AddEvent(row);
						}
						else
							return;
					}
					else
						return;
				}
				else
				{
					AddEvent(row);
				}
			}
		}

		/// <summary>
		/// First page at startup. It creates both lists, resets the cursor and page size, loads the
		/// in-memory records, shows the first page and puts the current cell on the last grid row.
		/// </summary>
		private void FirstLoadListData()
		{
			if (m_eventList == null)
			{
				m_eventList = new ArrayList();
			}
			if (m_beLoadedEventList == null)
			{
				m_beLoadedEventList = new ArrayList();
			}

			InitBatchLoadData();

			EACH_TIME_GET_EVENT_NUMBER = 100;

			loadInstantRecord_BatchLoad();

			// A shallow copy, so both lists hold the same row objects. No filtering is done,
			// because the main combo box is still at "check all" at this point.
			m_beLoadedEventList = m_eventList.Clone() as ArrayList;

			ShowEventData();

			int rowCount = dataGridView.Rows.Count;
			if (rowCount > 0)
			{
				if (dataGridView.Rows[rowCount - 1] != null && dataGridView.Rows[rowCount - 1].Cells.Count > 0)
				{
					dataGridView.CurrentCell = dataGridView.Rows[rowCount - 1].Cells[0];
				}
			}
		}

		/// <summary>
		/// The paged loader behind date selection. It clears the grid and both lists, turns each
		/// kept line of the day's file into a row in m_eventList, adds today's in-memory records,
		/// then filters and shows the first page.
		/// </summary>
		private void loadLocalEventFile_BatchLoad()
		{
			TreeNode node = treeView.SelectedNode;
			if (node == null || node.TreeView == null)
				return;

			dataGridView.Rows.Clear();

			ClearEventList();
			ClearBeLoadedEventList();
			InitBatchLoadData();

			if (m_globalParam != null && m_globalParam.eventLog != null)
			{
				m_globalParam.eventLog.flushEvent();

				String eventLogFilePath = m_globalParam.eventLog.getEventLogFolderPath() + node.Text + ".log";

				try
				{
					using (StreamReader read = new StreamReader(eventLogFilePath))
					{
						String strTemp = "";
						while ((strTemp = read.ReadLine()) != null)
						{
							if (strTemp.Length != 0 && !strTemp.Contains("Version="))
							{
								// Same "no" prefix and code-to-text conversion as
								// loadLocalEventFile. These rows have no Tag and no handling menu,
								// so eventOper never has them as a target.
								strTemp = "no" + GlobalConst.gsLogContentSplitter + strTemp;
								String[] temStrings = strTemp.Split(GlobalConst.gsLogContentSplitter.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

								if (temStrings.Length >= DATA_GRID_VIEW_COLUMN_COUNT - 1)
								{
									int mainType = -1;
									int subType = -1;
									if (Int32.TryParse(temStrings[DGV_COLUMN_INDEX_Event_Type], out mainType) && mainType >= 0 && mainType < Event.MAIN_EVENT_TYPE_STR.Length)
									{
										temStrings[DGV_COLUMN_INDEX_Event_Type] = Event.MAIN_EVENT_TYPE_STR[mainType];
									}
									if (Int32.TryParse(temStrings[DGV_COLUMN_INDEX_Event_Subtype], out subType) && mainType != -1)
									{
										if (mainType != (int)Event.MainEventType.Alarm)
										{
											temStrings[DGV_COLUMN_INDEX_Event_Subtype] = Event.SUB_EVENT_STR[mainType][subType];
										}
										else
										{
											temStrings[DGV_COLUMN_INDEX_Event_Subtype] = BVSDKAdapter.ConvertEvent2String(subType);
										}
									}
									if (Int32.TryParse(temStrings[DGV_COLUMN_INDEX_Event_Source], out mainType) && mainType >= 0 && mainType < Event.EVENT_SOURCE.Length)
									{
										temStrings[DGV_COLUMN_INDEX_Event_Source] = Event.EVENT_SOURCE[mainType];
									}
								}

								temStrings[DGV_COLUMN_INDEX_User] = getUserCombinationText(temStrings[DGV_COLUMN_INDEX_User]);

								DataGridViewRow row = new DataGridViewRow();

								row.CreateCells(dataGridView, temStrings);
								// A row is kept only while the file's node is still the selected
								// one.
								if (node.Text.Equals(treeView.SelectedNode.Text))		//判断选中项是否与遍历文件的当前项相同，相同时才添加进eventList
								{
									AddEvent(row);
								}
							}

							// Once the selected node differs from the one whose file is being
							// read, this load stops, and the grid is left to the newer load.
							if (node.Text.Equals(treeView.SelectedNode.Text) == false)
							{
								return;
							}
						}
					}
				}
				catch
				{
				}
			}

			// Today's in-memory records follow the file rows, inserted at index 0, so they come
			// first in m_eventList.
			if (String.IsNullOrEmpty(node.Text) == false)
			{
				DateTime now_day = DateTime.Parse(node.Text);
				if (now_day.Year == DateTime.Now.Year)
				{
					if (now_day.DayOfYear == DateTime.Now.DayOfYear)
					{
						loadInstantRecord_BatchLoad();
					}
				}
			}


			GetBeLoadedEventList();

			ShowEventData();
		}


		/// <summary>
		/// Clears the grid, swaps in the sub-type list for the new main type, rebuilds the filtered
		/// list from m_eventList and shows its first page. Selecting index 0 in
		/// ChangeComboBoxEventTypeSub can run the sub handler's reload first.
		/// </summary>
		private void comboBoxEventTypeMain_SelectedIndexChanged(object sender, EventArgs e)
		{
			dataGridView.Rows.Clear();
			ChangeComboBoxEventTypeSub(comboBoxEventTypeMain.SelectedIndex);

			ClearBeLoadedEventList();
			InitBatchLoadData();
			GetBeLoadedEventList();
			ShowEventData();
		}

		/// <summary>
		/// Same rebuild as the main handler, with the sub-type list left as it is.
		/// </summary>
		private void comboBoxEventTypeSub_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			dataGridView.Rows.Clear();


			ClearBeLoadedEventList();
			InitBatchLoadData();
			GetBeLoadedEventList();
			ShowEventData();
		}

		/// <summary>
		/// Loads the next page when the last row comes fully into view. With 100 rows and 17 fully
		/// displayed, a first displayed row of 83 gives 83 + 17 = 100.
		/// </summary>
		private void dataGridView_Scroll(object sender, ScrollEventArgs e)
		{
			if (e.ScrollOrientation == ScrollOrientation.VerticalScroll)
			{
				if ((e.NewValue + dataGridView.DisplayedRowCount(false) == dataGridView.Rows.Count))
				{
					ShowEventData();
				}
			}
		}

		/// <summary>
		/// Suggests a file name stamped with the current time and an .xls filter. The new
		/// FileStream is passed to FormEventExportStatus along with the grid, and this method does
		/// not close the stream. Any exception while creating the file or running the dialog shows
		/// a warning.
		/// </summary>
		private void buttonExport_Click(object sender, EventArgs e)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.FileName = "Event Manager " + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss");
			saveFileDialog.Filter = "Excel 工作薄（*.xls）|*.xls";
			saveFileDialog.FilterIndex = 1;
			saveFileDialog.RestoreDirectory = true;

			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					FileStream WriteStream = new FileStream(saveFileDialog.FileName, FileMode.Create);
					m_logExportStatus = new FormEventExportStatus(dataGridView, WriteStream);
					m_logExportStatus.ShowDialog();
					m_logExportStatus = null;
				}
				catch
				{
					CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("ShowLogQurryResult", "CreateExcelFileFailed", "创建Excel文件失败！"), MessageBoxIcon.Warning, MessageBoxButtons.OK);
				}
			}
		}

		/// <summary>
		/// Disposes the designer container, and with it the two context menus created on it.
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
		/// Lays out the form. The column order in Columns.AddRange must match the DGV_COLUMN_INDEX
		/// constants. The grid is read-only with single full-row selection, the date tree carries
		/// contextMenuStripDate for the server search, and buttonExport starts disabled until
		/// ShowEventData finds rows to show.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.dataGridView = new System.Windows.Forms.DataGridView();
			this.ColumnNeedOper = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnServer = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnCompType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnEventTypeMain = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnEventTypeSub = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnEvent = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.treeView = new System.Windows.Forms.TreeView();
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.toolStripMenuItemTools = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemSetting = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStripDataGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItemComment = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemOper = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStripDate = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItemSearch = new System.Windows.Forms.ToolStripMenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxEventTypeMain = new System.Windows.Forms.ComboBox();
			this.comboBoxEventTypeSub = new System.Windows.Forms.ComboBox();
			this.buttonExport = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
			this.menuStrip.SuspendLayout();
			this.contextMenuStripDataGrid.SuspendLayout();
			this.contextMenuStripDate.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGridView
			// 
			this.dataGridView.AllowUserToAddRows = false;
			this.dataGridView.AllowUserToDeleteRows = false;
			this.dataGridView.AllowUserToResizeRows = false;
			this.dataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
			this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.ColumnNeedOper,
			this.ColumnTime,
			this.ColumnUser,
			this.ColumnServer,
			this.ColumnCompType,
			this.ColumnEventTypeMain,
			this.ColumnEventTypeSub,
			this.ColumnSource,
			this.ColumnEvent,
			this.ColumnComment});
			this.dataGridView.Location = new System.Drawing.Point(197, 54);
			this.dataGridView.MultiSelect = false;
			this.dataGridView.Name = "dataGridView";
			this.dataGridView.ReadOnly = true;
			this.dataGridView.RowHeadersVisible = false;
			this.dataGridView.RowTemplate.Height = 23;
			this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView.ShowEditingIcon = false;
			this.dataGridView.Size = new System.Drawing.Size(668, 408);
			this.dataGridView.TabIndex = 0;
			this.dataGridView.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_CellMouseUp);
			this.dataGridView.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dataGridView_Scroll);
			this.dataGridView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dataGridView_KeyPress);
			// 
			// ColumnNeedOper
			// 
			this.ColumnNeedOper.HeaderText = "尚未处警";
			this.ColumnNeedOper.Name = "ColumnNeedOper";
			this.ColumnNeedOper.ReadOnly = true;
			this.ColumnNeedOper.Width = 78;
			// 
			// ColumnTime
			// 
			this.ColumnTime.HeaderText = "时间";
			this.ColumnTime.Name = "ColumnTime";
			this.ColumnTime.ReadOnly = true;
			this.ColumnTime.Width = 170;
			// 
			// ColumnUser
			// 
			this.ColumnUser.HeaderText = "用户";
			this.ColumnUser.Name = "ColumnUser";
			this.ColumnUser.ReadOnly = true;
			this.ColumnUser.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// ColumnServer
			// 
			this.ColumnServer.HeaderText = "服务器";
			this.ColumnServer.Name = "ColumnServer";
			this.ColumnServer.ReadOnly = true;
			this.ColumnServer.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColumnServer.Width = 120;
			// 
			// ColumnCompType
			// 
			this.ColumnCompType.HeaderText = "客户端类型";
			this.ColumnCompType.Name = "ColumnCompType";
			this.ColumnCompType.ReadOnly = true;
			this.ColumnCompType.Width = 90;
			// 
			// ColumnEventTypeMain
			// 
			this.ColumnEventTypeMain.HeaderText = "事件类型";
			this.ColumnEventTypeMain.Name = "ColumnEventTypeMain";
			this.ColumnEventTypeMain.ReadOnly = true;
			this.ColumnEventTypeMain.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColumnEventTypeMain.Width = 90;
			// 
			// ColumnEventTypeSub
			// 
			this.ColumnEventTypeSub.HeaderText = "事件子类型";
			this.ColumnEventTypeSub.Name = "ColumnEventTypeSub";
			this.ColumnEventTypeSub.ReadOnly = true;
			this.ColumnEventTypeSub.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColumnEventTypeSub.Width = 90;
			// 
			// ColumnSource
			// 
			this.ColumnSource.HeaderText = "事件来源";
			this.ColumnSource.Name = "ColumnSource";
			this.ColumnSource.ReadOnly = true;
			this.ColumnSource.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColumnSource.Width = 60;
			// 
			// ColumnEvent
			// 
			this.ColumnEvent.HeaderText = "事件描述";
			this.ColumnEvent.Name = "ColumnEvent";
			this.ColumnEvent.ReadOnly = true;
			this.ColumnEvent.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColumnEvent.Width = 120;
			// 
			// ColumnComment
			// 
			this.ColumnComment.HeaderText = "备注";
			this.ColumnComment.Name = "ColumnComment";
			this.ColumnComment.ReadOnly = true;
			this.ColumnComment.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColumnComment.Width = 35;
			// 
			// treeView
			// 
			this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)));
			this.treeView.ForeColor = System.Drawing.SystemColors.WindowText;
			this.treeView.HideSelection = false;
			this.treeView.ItemHeight = 20;
			this.treeView.ContextMenuStrip = this.contextMenuStripDate;
			this.treeView.Location = new System.Drawing.Point(12, 54);
			this.treeView.Name = "treeView";
			this.treeView.Size = new System.Drawing.Size(143, 408);
			this.treeView.TabIndex = 1;
			this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
			this.treeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseClick);
			this.treeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseUp);
			// 
			// menuStrip
			// 
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItemTools});
			this.menuStrip.Location = new System.Drawing.Point(0, 0);
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.Size = new System.Drawing.Size(877, 25);
			this.menuStrip.TabIndex = 2;
			this.menuStrip.Text = "menuStrip1";
			// 
			// toolStripMenuItemTools
			// 
			this.toolStripMenuItemTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItemSetting});
			this.toolStripMenuItemTools.Name = "toolStripMenuItemTools";
			this.toolStripMenuItemTools.Size = new System.Drawing.Size(44, 21);
			this.toolStripMenuItemTools.Text = "工具";
			// 
			// toolStripMenuItemSetting
			// 
			this.toolStripMenuItemSetting.Name = "toolStripMenuItemSetting";
			this.toolStripMenuItemSetting.Size = new System.Drawing.Size(109, 22);
			this.toolStripMenuItemSetting.Text = "设置...";
			this.toolStripMenuItemSetting.Click += new System.EventHandler(this.toolStripMenuItemSetting_Click);
			// 
			// contextMenuStripDataGrid
			// 
			this.contextMenuStripDataGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItemComment,
			this.toolStripMenuItemOper});
			this.contextMenuStripDataGrid.Name = "contextMenuStripDataGrid";
			this.contextMenuStripDataGrid.Size = new System.Drawing.Size(125, 48);
			// 
			// toolStripMenuItemComment
			// 
			this.toolStripMenuItemComment.Name = "toolStripMenuItemComment";
			this.toolStripMenuItemComment.Size = new System.Drawing.Size(124, 22);
			this.toolStripMenuItemComment.Text = "处警...";
			this.toolStripMenuItemComment.Click += new System.EventHandler(this.toolStripMenuItemComment_Click);
			// 
			// toolStripMenuItemOper
			// 
			this.toolStripMenuItemOper.Name = "toolStripMenuItemOper";
			this.toolStripMenuItemOper.Size = new System.Drawing.Size(124, 22);
			this.toolStripMenuItemOper.Text = "默认处警";
			this.toolStripMenuItemOper.Click += new System.EventHandler(this.toolStripMenuItemOper_Click);
			// 
			// contextMenuStripDate
			// 
			this.contextMenuStripDate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItemSearch});
			this.contextMenuStripDate.Name = "contextMenuStripDate";
			this.contextMenuStripDate.Size = new System.Drawing.Size(161, 26);
			// 
			// toolStripMenuItemSearch
			// 
			this.toolStripMenuItemSearch.Name = "toolStripMenuItemSearch";
			this.toolStripMenuItemSearch.Size = new System.Drawing.Size(160, 22);
			this.toolStripMenuItemSearch.Text = "查询服务器事件";
			this.toolStripMenuItemSearch.Click += new System.EventHandler(this.toolStripMenuItemSearch_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(137, 31);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(65, 12);
			this.label1.TabIndex = 3;
			this.label1.Text = "过滤条件：";
			// 
			// comboBoxEventTypeMain
			// 
			this.comboBoxEventTypeMain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxEventTypeMain.FormattingEnabled = true;
			this.comboBoxEventTypeMain.Location = new System.Drawing.Point(380, 28);
			this.comboBoxEventTypeMain.Name = "comboBoxEventTypeMain";
			this.comboBoxEventTypeMain.Size = new System.Drawing.Size(159, 20);
			this.comboBoxEventTypeMain.TabIndex = 4;
			this.comboBoxEventTypeMain.SelectedIndexChanged += new System.EventHandler(this.comboBoxEventTypeMain_SelectedIndexChanged);
			// 
			// comboBoxEventTypeSub
			// 
			this.comboBoxEventTypeSub.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxEventTypeSub.FormattingEnabled = true;
			this.comboBoxEventTypeSub.Location = new System.Drawing.Point(557, 28);
			this.comboBoxEventTypeSub.Name = "comboBoxEventTypeSub";
			this.comboBoxEventTypeSub.Size = new System.Drawing.Size(217, 20);
			this.comboBoxEventTypeSub.TabIndex = 5;
			this.comboBoxEventTypeSub.SelectedIndexChanged += new System.EventHandler(this.comboBoxEventTypeSub_SelectedIndexChanged);
			// 
			// buttonExport
			// 
			this.buttonExport.Enabled = false;
			this.buttonExport.Location = new System.Drawing.Point(790, 28);
			this.buttonExport.Name = "buttonExport";
			this.buttonExport.Size = new System.Drawing.Size(75, 23);
			this.buttonExport.TabIndex = 6;
			this.buttonExport.Text = "导出";
			this.buttonExport.UseVisualStyleBackColor = true;
			this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
			// 
			// FormEventManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(877, 474);
			this.Controls.Add(this.buttonExport);
			this.Controls.Add(this.comboBoxEventTypeSub);
			this.Controls.Add(this.comboBoxEventTypeMain);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.treeView);
			this.Controls.Add(this.dataGridView);
			this.Controls.Add(this.menuStrip);
			this.Name = "FormEventManager";
			this.Text = "事件管理";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormEventManager_FormClosed);
			this.Load += new System.EventHandler(this.FormEventManager_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormEventManager_KeyUp);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.contextMenuStripDataGrid.ResumeLayout(false);
			this.contextMenuStripDate.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
