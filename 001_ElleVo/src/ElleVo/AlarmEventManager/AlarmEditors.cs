/*
 * Windows Forms pages for editing alarm linkage rules, built in code rather than by a designer.
 * The basic-info page holds name, enable flag, validity period, event interval, AND/OR condition
 * and weekly time slices. The source and action lists keep an ArrayList in step with a ListView.
 * The batch pages add a device picker and pair a source list with an action list. Each page takes
 * an existing rule through setModifyInfo and returns the user's input through properties and
 * getters, so a caller loads the pages, lets the user edit, then reads them back. Device and NRU
 * lists come from the shared ManagerGlobalParam session, so SetGlobalParam must come before
 * ShowPuTreeList or adding batch actions, and GetTimeSlice must come before reading the weekly
 * times.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;
using ElleVo.CustomControls;
using static SelraRix.AlarmEventAction;
using static SelraRix.CuSession;

namespace ElleVo.AlarmEventManager
{
    /// <summary>
    /// 联动动作树节点的类型（节点 Tag 中的整数）
    /// </summary>
    public class TreeViewAction
    {
        /// <summary>
        /// common is pinned to 0, so alerOut is 1 and email is 2, because members without an
        /// initializer count up from the one before.
        /// </summary>
        public enum TreeViewItemType
        {
            common = 0,
            alerOut,
            email
        }
    }

    /// <summary>
    /// 告警联动向导第一步：名称、启用、有效期、每周有效时间、事件间隔与组合条件
    /// </summary>
    public class UserControlBasicInfo : UserControl
    {
        private TextBox textBoxName;
        private CheckBox checkBoxEnable;
        private CheckBox checkBoxInAction;
        private CheckBox checkBoxStartTime;
        private CheckBox checkBoxEndTime;
        private DateTimePicker dateTimePickerBegin;
        private DateTimePicker dateTimePickerEnd;
        private NumericUpDown numericUpDownInterval;
        private ComboBox comboBoxAlarmCondition;
        private PUControlManager.PuConf_TimeSlice puConf_TimeSlice;

        /// <summary>
        /// GetTimeSlice 把界面上的每周时间段写到这里
        /// </summary>
        public Max_Time_Slice_Count[] m_AlarmEventWeekTimes;

        public UserControlBasicInfo()
        {
            InitializeComponent();
            m_AlarmEventWeekTimes = newWeek();
        }

        /// <summary>
        /// Builds seven day entries and gives each a fresh six-element GARNEMEX_DayTimeSlice array,
        /// which is the shape passed to puConf_TimeSlice.getTimeSlice.
        /// </summary>
        private static Max_Time_Slice_Count[] newWeek()
        {
            Max_Time_Slice_Count[] week = new Max_Time_Slice_Count[7];
            for (int i = 0; i < 7; i++)
            {
                week[i].maxTimeSlice = new GARNEMEX_DayTimeSlice[6];
            }
            return week;
        }

        /// <summary>
        /// Places every control at a fixed pixel position. The name is capped at 63 characters, the
        /// end picker starts one year ahead, the interval runs 0 to 86400, and the condition combo
        /// starts on index 1 ("OR"). The two time checkboxes get Checked = true before their
        /// handler is attached, so no event fires for that. checkBoxTime_CheckedChanged is
        /// therefore called by hand at the end to disable both pickers to match. Only after that is
        /// the time-slice grid filled and the control localized.
        /// </summary>
        private void InitializeComponent()
        {
            Label labelName = new Label();
            Label labelInterval = new Label();
            Label labelCondition = new Label();
            this.textBoxName = new TextBox();
            this.checkBoxEnable = new CheckBox();
            this.checkBoxInAction = new CheckBox();
            this.checkBoxStartTime = new CheckBox();
            this.checkBoxEndTime = new CheckBox();
            this.dateTimePickerBegin = new DateTimePicker();
            this.dateTimePickerEnd = new DateTimePicker();
            this.numericUpDownInterval = new NumericUpDown();
            this.comboBoxAlarmCondition = new ComboBox();
            this.puConf_TimeSlice = new PUControlManager.PuConf_TimeSlice();
            labelName.Name = "labelName";
            labelName.Text = "联动名称:";
            labelName.Location = new Point(8, 11);
            labelName.Size = new Size(80, 20);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Location = new Point(92, 8);
            this.textBoxName.Size = new Size(200, 21);
            this.textBoxName.MaxLength = 63;
            this.checkBoxEnable.Name = "checkBoxEnable";
            this.checkBoxEnable.Text = "启用";
            this.checkBoxEnable.Checked = true;
            this.checkBoxEnable.Location = new Point(310, 8);
            this.checkBoxEnable.AutoSize = true;
            this.checkBoxInAction.Name = "checkBoxInAction";
            this.checkBoxInAction.Text = "立即执行";
            this.checkBoxInAction.Location = new Point(400, 8);
            this.checkBoxInAction.AutoSize = true;
            this.checkBoxStartTime.Name = "checkBoxStartTime";
            this.checkBoxStartTime.Text = "立即开始";
            this.checkBoxStartTime.Checked = true;
            this.checkBoxStartTime.Location = new Point(8, 38);
            this.checkBoxStartTime.AutoSize = true;
            this.checkBoxStartTime.CheckedChanged += new EventHandler(checkBoxTime_CheckedChanged);
            this.dateTimePickerBegin.Name = "dateTimePickerBegin";
            this.dateTimePickerBegin.Format = DateTimePickerFormat.Custom;
            this.dateTimePickerBegin.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dateTimePickerBegin.Location = new Point(100, 36);
            this.dateTimePickerBegin.Size = new Size(160, 21);
            this.checkBoxEndTime.Name = "checkBoxEndTime";
            this.checkBoxEndTime.Text = "永不结束";
            this.checkBoxEndTime.Checked = true;
            this.checkBoxEndTime.Location = new Point(280, 38);
            this.checkBoxEndTime.AutoSize = true;
            this.checkBoxEndTime.CheckedChanged += new EventHandler(checkBoxTime_CheckedChanged);
            this.dateTimePickerEnd.Name = "dateTimePickerEnd";
            this.dateTimePickerEnd.Format = DateTimePickerFormat.Custom;
            this.dateTimePickerEnd.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dateTimePickerEnd.Location = new Point(372, 36);
            this.dateTimePickerEnd.Size = new Size(160, 21);
            this.dateTimePickerEnd.Value = DateTime.Now.AddYears(1);
            labelInterval.Name = "labelInterval";
            labelInterval.Text = "事件间隔(秒):";
            labelInterval.Location = new Point(8, 67);
            labelInterval.Size = new Size(90, 20);
            this.numericUpDownInterval.Name = "numericUpDownInterval";
            this.numericUpDownInterval.Location = new Point(100, 64);
            this.numericUpDownInterval.Size = new Size(80, 21);
            this.numericUpDownInterval.Maximum = 86400;
            labelCondition.Name = "labelCondition";
            labelCondition.Text = "组合条件:";
            labelCondition.Location = new Point(200, 67);
            labelCondition.Size = new Size(70, 20);
            this.comboBoxAlarmCondition.Name = "comboBoxAlarmCondition";
            this.comboBoxAlarmCondition.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxAlarmCondition.Items.AddRange(new object[] {
                MultiLanguage.ConvertString("UserControlBasicInfo", "AND", "与"),
                MultiLanguage.ConvertString("UserControlBasicInfo", "OR", "或") });
            this.comboBoxAlarmCondition.SelectedIndex = 1;
            this.comboBoxAlarmCondition.Location = new Point(272, 64);
            this.comboBoxAlarmCondition.Size = new Size(80, 21);
            this.puConf_TimeSlice.Name = "puConf_TimeSlice";
            this.puConf_TimeSlice.Location = new Point(0, 94);
            this.puConf_TimeSlice.Size = new Size(788, 293);
            this.Controls.AddRange(new Control[] { labelName, this.textBoxName, this.checkBoxEnable, this.checkBoxInAction,
                this.checkBoxStartTime, this.dateTimePickerBegin, this.checkBoxEndTime, this.dateTimePickerEnd,
                labelInterval, this.numericUpDownInterval, labelCondition, this.comboBoxAlarmCondition, this.puConf_TimeSlice });
            this.AutoScroll = true;
            this.Name = "UserControlBasicInfo";
            this.Size = new Size(790, 390);
            checkBoxTime_CheckedChanged(null, null);
            this.puConf_TimeSlice.TimeSlice_Fill();
            MultiLanguage.ReadConvertString(this);
        }

        /// <summary>
        /// Shared by both time checkboxes. A picker can be edited only while its "start now" or
        /// "never end" box is cleared, because a ticked box means the picker value is ignored.
        /// </summary>
        private void checkBoxTime_CheckedChanged(object sender, EventArgs e)
        {
            dateTimePickerBegin.Enabled = !checkBoxStartTime.Checked;
            dateTimePickerEnd.Enabled = !checkBoxEndTime.Checked;
        }

        public string AlarmName
        {
            // The name is trimmed, so a name of only spaces counts as empty in checkValid.
            get { return textBoxName.Text.Trim(); }
        }

        public bool AlarmEnabled
        {
            get { return checkBoxEnable.Checked; }
        }

        public bool AlarmInAction
        {
            get { return checkBoxInAction.Checked; }
        }

        public DateTime BeginTime
        {
            // Returns the picker value even when "start now" is ticked, so callers must check
            // IscheckBoxStartTimeUser before using it.
            get { return dateTimePickerBegin.Value; }
        }

        public DateTime EndTime
        {
            // Returns the picker value even when "never end" is ticked, so callers must check
            // IscheckBoxEndTimeUser first.
            get { return dateTimePickerEnd.Value; }
        }

        public int EventInterval
        {
            // The control has no decimal places and its range is 0..86400, so the cast to int
            // cannot overflow.
            get { return (int)numericUpDownInterval.Value; }
        }

        /// <summary>
        /// 勾选“立即开始”时不用所选的开始时间
        /// </summary>
        public bool IscheckBoxStartTimeUser()
        {
            return checkBoxStartTime.Checked;
        }

        public bool IscheckBoxEndTimeUser()
        {
            // True when "never end" is ticked, meaning EndTime should be ignored.
            return checkBoxEndTime.Checked;
        }

        /// <summary>
        /// 0 为“与”，1 为“或”
        /// </summary>
        public int JugecomboBoxAlarmContitionItem()
        {
            // The combo is a DropDownList with two items and starts on index 1, so the result is 0
            // or 1 unless the selection is cleared elsewhere.
            return comboBoxAlarmCondition.SelectedIndex;
        }

        public void GetTimeSlice()
        {
            // Each call starts from an empty week, so slices removed in the grid do not survive
            // from an earlier call.
            m_AlarmEventWeekTimes = newWeek();
            puConf_TimeSlice.getTimeSlice(m_AlarmEventWeekTimes);
        }

        /// <summary>
        /// 名称不能为空；限定了起止时间时结束须晚于开始
        /// </summary>
        public bool checkValid()
        {
            // Shows a message box and puts focus on the name box, so the user lands on the field
            // to fix.
            if (AlarmName.Length == 0)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请输入联动名称"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                textBoxName.Focus();
                return false;
            }
            // The order is checked only when both limits are user-chosen, because a ticked box
            // makes its picker irrelevant. Equal times also fail: a begin of 2020-01-01 10:00:00
            // and an end of the same instant gives End <= Begin, so the check returns false.
            if (!checkBoxStartTime.Checked && !checkBoxEndTime.Checked && dateTimePickerEnd.Value <= dateTimePickerBegin.Value)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "结束时间必须晚于开始时间"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 显示一条已有的联动规则；名称不能再改
        /// </summary>
        public void setModifyInfo(GARNEMEX_Event_LinkAction linkAction)
        {
            // The name becomes read-only, so only the rest of the rule can be edited when
            // modifying.
            textBoxName.Text = linkAction.stBase.szName;
            textBoxName.ReadOnly = true;
            checkBoxEnable.Checked = linkAction.stBase.bEnable != 0;
            // An iType of 1 is shown as "execute immediately"; any other value leaves the box
            // clear.
            checkBoxInAction.Checked = linkAction.stBase.iType == 1;
            // A begin year at or below the default start year means no start limit. In that case
            // the begin picker keeps whatever value it already had.
            checkBoxStartTime.Checked = linkAction.stBase.stBegin.iYear <= (int)LINKAGE_TIME_DEFALT.LINKAGE_STARTTIME_YEAR;
            if (!checkBoxStartTime.Checked)
            {
                dateTimePickerBegin.Value = wallTime(linkAction.stBase.stBegin);
            }
            // Likewise, an end year at or above the default end year means the rule never ends,
            // and the end picker is left untouched.
            checkBoxEndTime.Checked = linkAction.stBase.stEnd.iYear >= (int)LINKAGE_TIME_DEFALT.LINKAGE_ENDTIME_YEAR;
            if (!checkBoxEndTime.Checked)
            {
                dateTimePickerEnd.Value = wallTime(linkAction.stBase.stEnd);
            }
            // The sign bit of iSourceInterval carries the condition: negative selects "OR" (index
            // 1), and zero or positive selects "AND" (index 0).
            comboBoxAlarmCondition.SelectedIndex = linkAction.iSourceInterval < 0 ? 1 : 0;
            // Masking with int.MaxValue clears the sign bit to leave the interval, which is then
            // capped at 86400. For example, int.MinValue | 30 (-2147483618) masks to 30 with OR
            // selected, and 100000 masks to 100000 and is capped to 86400.
            numericUpDownInterval.Value = Math.Min(numericUpDownInterval.Maximum, linkAction.iSourceInterval & int.MaxValue);
            // A null week leaves the time-slice grid showing its current content.
            if (linkAction.stWeek != null)
            {
                puConf_TimeSlice.showTimeSlice(linkAction.stWeek);
            }
        }

        /// <summary>
        /// Converts a device wall-clock struct to DateTime. Impossible field values, such as month
        /// 0 or April 31, make the DateTime constructor throw ArgumentOutOfRangeException; the
        /// result then falls back to the current time so the rule can still load.
        /// </summary>
        private static DateTime wallTime(GARNEMEX_WallTime time)
        {
            try
            {
                return new DateTime(time.iYear, time.iMonth, time.iDay, time.iHour, time.iMinute, time.iSecond);
            }
            catch (ArgumentOutOfRangeException)
            {
                return DateTime.Now;
            }
        }
    }

    /// <summary>
    /// 事件源列表：每一项为设备、事件类型和子设备号
    /// </summary>
    public class UserControlAlarmSource : UserControl
    {
        /// <summary>
        /// Stays null when the protected constructor is used, which turns off the device column's
        /// data source.
        /// </summary>
        protected ManagerGlobalParam m_globalParam;
        protected ComboBox comboBoxDevice;
        protected ComboBox comboBoxEventType;
        protected NumericUpDown numericUpDownIndex;
        protected Button buttonAdd;
        protected Button buttonDel;
        protected ListView listViewSource;
        /// <summary>
        /// Kept in step with listViewSource: every row's Tag holds the source that was added here,
        /// and deletion removes the entry from both.
        /// </summary>
        private ArrayList m_eventSourceList = new ArrayList();

        /// <summary>
        /// Full mode: the device combo is shown and filled from the session each time the control
        /// becomes visible or is reparented.
        /// </summary>
        public UserControlAlarmSource(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            InitializeComponent(true);
        }

        /// <summary>
        /// Batch mode for subclasses: the device combo is hidden and there is no global parameter,
        /// so sources carry only type and index.
        /// </summary>
        protected UserControlAlarmSource()
        {
            InitializeComponent(false);
        }

        /// <summary>
        /// Wraps a Pu so the combo shows "name(id)" while the selected item still gives back the
        /// device.
        /// </summary>
        private class PuItem
        {
            public Pu pu;
            public PuItem(Pu pu) { this.pu = pu; }
            public override string ToString() { return pu.Name + "(" + pu.id + ")"; }
        }

        /// <summary>
        /// Wraps an event type so the combo shows its display string and the selection gives back
        /// the enum value.
        /// </summary>
        private class TypeItem
        {
            public GARNEMEX_Event_Type type;
            public TypeItem(GARNEMEX_Event_Type type) { this.type = type; }
            public override string ToString() { return BVSDKAdapter.ConvertEventType2String((int)type); }
        }

        /// <summary>事件源带设备（批量规则的设备另行选择）</summary>
        private bool m_bDevice;

        /// <summary>
        /// The device combo is visible only in full mode. The event-type combo lists every enum
        /// value and the sub-device index runs 0..65535. The Fill-docked list is added before the
        /// Top-docked panel, so the panel takes the top strip and the list fills the rest.
        /// VisibleChanged and ParentChanged share one handler so the device list refreshes in both
        /// cases.
        /// </summary>
        private void InitializeComponent(bool bDevice)
        {
            m_bDevice = bDevice;
            FlowLayoutPanel panelInput = new FlowLayoutPanel();
            panelInput.Dock = DockStyle.Top;
            panelInput.Height = 32;
            this.comboBoxDevice = new ComboBox();
            this.comboBoxDevice.Name = "comboBoxDevice";
            this.comboBoxDevice.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDevice.Width = 220;
            this.comboBoxDevice.Visible = bDevice;
            this.comboBoxEventType = new ComboBox();
            this.comboBoxEventType.Name = "comboBoxEventType";
            this.comboBoxEventType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxEventType.Width = 200;
            foreach (GARNEMEX_Event_Type type in Enum.GetValues(typeof(GARNEMEX_Event_Type)))
            {
                this.comboBoxEventType.Items.Add(new TypeItem(type));
            }
            if (this.comboBoxEventType.Items.Count > 0)
            {
                this.comboBoxEventType.SelectedIndex = 0;
            }
            this.numericUpDownIndex = new NumericUpDown();
            this.numericUpDownIndex.Name = "numericUpDownIndex";
            this.numericUpDownIndex.Width = 60;
            this.numericUpDownIndex.Maximum = 65535;
            this.buttonAdd = new Button();
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Text = "添加";
            this.buttonAdd.Click += new EventHandler(buttonAdd_Click);
            this.buttonDel = new Button();
            this.buttonDel.Name = "buttonDel";
            this.buttonDel.Text = "删除";
            this.buttonDel.Click += new EventHandler(buttonDel_Click);
            panelInput.Controls.AddRange(new Control[] { this.comboBoxDevice, this.comboBoxEventType, this.numericUpDownIndex, this.buttonAdd, this.buttonDel });
            this.listViewSource = new ListView();
            this.listViewSource.Name = "listViewSource";
            this.listViewSource.Dock = DockStyle.Fill;
            this.listViewSource.View = View.Details;
            this.listViewSource.FullRowSelect = true;
            this.listViewSource.Columns.Add(MultiLanguage.ConvertString("UserControlAlarmSource", "Device", "设备"), 220);
            this.listViewSource.Columns.Add(MultiLanguage.ConvertString("UserControlAlarmSource", "EventType", "事件类型"), 200);
            this.listViewSource.Columns.Add(MultiLanguage.ConvertString("UserControlAlarmSource", "Index", "序号"), 60);
            this.Controls.Add(this.listViewSource);
            this.Controls.Add(panelInput);
            this.Name = "UserControlAlarmSource";
            this.VisibleChanged += new EventHandler(UserControlAlarmSource_VisibleChanged);
            this.ParentChanged += new EventHandler(UserControlAlarmSource_VisibleChanged);
            MultiLanguage.ReadConvertString(this);
        }

        /// <summary>
        /// Returns early without a parent, in batch mode, or without a session. Otherwise it
        /// rebuilds the device list from the session and resets the selection to the first device,
        /// so an earlier choice is not kept.
        /// </summary>
        private void UserControlAlarmSource_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Parent == null || !m_bDevice || m_globalParam == null || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            comboBoxDevice.Items.Clear();
            foreach (Pu pu in m_globalParam.garnemexSession.DefaultSession.puList)
            {
                comboBoxDevice.Items.Add(new PuItem(pu));
            }
            if (comboBoxDevice.Items.Count > 0)
            {
                comboBoxDevice.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 事件源（GARNEMEX_Event_Source）
        /// </summary>
        public ArrayList EventSourceList
        {
            get { return m_eventSourceList; }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Nothing is added unless an event type is selected and, in full mode, a device as
            // well.
            if (comboBoxEventType.SelectedItem == null || (m_bDevice && comboBoxDevice.SelectedItem == null))
            {
                return;
            }
            GARNEMEX_Event_Source source = new GARNEMEX_Event_Source();
            source.iEventType = (int)((TypeItem)comboBoxEventType.SelectedItem).type;
            source.iSubDevIdx = (int)numericUpDownIndex.Value;
            // In batch mode szID and szDevID stay unset, because devices are chosen on the
            // select-device page; in full mode both get the device id.
            if (m_bDevice)
            {
                source.szID = ((PuItem)comboBoxDevice.SelectedItem).pu.id;
                source.szDevID = source.szID;
            }
            addSource(source);
        }

        /// <summary>
        /// Has no duplicate check, so the same type and index can be listed twice. The first column
        /// shows szID, which batch entries leave unset.
        /// </summary>
        protected void addSource(GARNEMEX_Event_Source source)
        {
            m_eventSourceList.Add(source);
            ListViewItem item = new ListViewItem(new string[] { source.szID, BVSDKAdapter.ConvertEventType2String(source.iEventType), source.iSubDevIdx.ToString() });
            item.Tag = source;
            listViewSource.Items.Add(item);
        }

        private void buttonDel_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewSource.SelectedItems)
            {
                m_eventSourceList.Remove(item.Tag);
                listViewSource.Items.Remove(item);
            }
        }

        /// <summary>
        /// 显示已有规则的事件源（AlarmEventAction.EventSource）
        /// </summary>
        public void setModifyInfo(ArrayList sourceList)
        {
            // Both collections are cleared first so repeated loads do not stack. Every element
            // must be an EventSource, or the foreach cast throws; null entries are skipped.
            m_eventSourceList.Clear();
            listViewSource.Items.Clear();
            foreach (EventSource eventSource in sourceList)
            {
                if (eventSource != null)
                {
                    addSource(eventSource.source);
                }
            }
        }
    }

    /// <summary>
    /// 批量联动的事件源：只选事件类型和子设备号，设备在选择设备页中选
    /// </summary>
    public class UCAlarmSourceForBatch : UserControlAlarmSource
    {
        /// <summary>
        /// Calls the protected base constructor implicitly, which gives batch mode: no device combo
        /// and no global parameter.
        /// </summary>
        public UCAlarmSourceForBatch()
        {
        }
    }

    /// <summary>
    /// 批量联动的动作列表，动作用 FormCreateActionForBatch 创建
    /// </summary>
    public class UCActionForBatch : UserControl
    {
        /// <summary>
        /// Null until SetGlobalParam; it is handed to the create-action dialog, which needs it to
        /// build actions.
        /// </summary>
        private ManagerGlobalParam m_globalParam;
        private ListView listViewAction;
        /// <summary>
        /// Kept in step with listViewAction through each row's Tag, in the same way as the
        /// event-source list.
        /// </summary>
        private ArrayList m_actionList = new ArrayList();

        public UCActionForBatch()
        {
            FlowLayoutPanel panelButtons = new FlowLayoutPanel();
            panelButtons.Dock = DockStyle.Top;
            panelButtons.Height = 32;
            Button buttonAdd = new Button();
            buttonAdd.Name = "buttonAdd";
            buttonAdd.Text = "添加";
            buttonAdd.Click += new EventHandler(buttonAdd_Click);
            Button buttonDel = new Button();
            buttonDel.Name = "buttonDel";
            buttonDel.Text = "删除";
            buttonDel.Click += new EventHandler(buttonDel_Click);
            panelButtons.Controls.Add(buttonAdd);
            panelButtons.Controls.Add(buttonDel);
            listViewAction = new ListView();
            listViewAction.Name = "listViewAction";
            listViewAction.Dock = DockStyle.Fill;
            listViewAction.View = View.Details;
            listViewAction.FullRowSelect = true;
            listViewAction.Columns.Add(MultiLanguage.ConvertString("UCActionForBatch", "Type", "动作类型"), 160);
            listViewAction.Columns.Add(MultiLanguage.ConvertString("UCActionForBatch", "Target", "目标"), 200);
            listViewAction.Columns.Add(MultiLanguage.ConvertString("UCActionForBatch", "Times", "次数"), 60);
            this.Controls.Add(listViewAction);
            this.Controls.Add(panelButtons);
            this.Name = "UCActionForBatch";
            MultiLanguage.ReadConvertString(this);
        }

        public void SetGlobalParam(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
        }

        /// <summary>
        /// 动作（AlarmEventAction.AlarmAction）
        /// </summary>
        public ArrayList ActionList
        {
            get { return m_actionList; }
        }

        /// <summary>
        /// The columns show type, target and count; the remaining details go into the row's tooltip
        /// text.
        /// </summary>
        private void addAction(AlarmAction action)
        {
            m_actionList.Add(action);
            ListViewItem item = new ListViewItem(new string[] { action.type, action.target, action.iCount.ToString() });
            item.Tag = action;
            item.ToolTipText = action.others;
            listViewAction.Items.Add(item);
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // The dialog is disposed when it closes. An action is added only when the user
            // confirms with OK and the dialog actually produced an action.
            using (FormCreateActionForBatch form = new FormCreateActionForBatch())
            {
                form.Inital(m_globalParam);
                if (form.ShowDialog() == DialogResult.OK && form.Action != null)
                {
                    addAction(form.Action);
                }
            }
        }

        private void buttonDel_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewAction.SelectedItems)
            {
                m_actionList.Remove(item.Tag);
                listViewAction.Items.Remove(item);
            }
        }

        /// <summary>
        /// Rebuilds both the list and the rows from the given list, whose elements must all be
        /// AlarmAction. The action objects themselves are stored, but the caller's ArrayList is not
        /// modified.
        /// </summary>
        public void setModifyInfo(ArrayList actionList)
        {
            m_actionList.Clear();
            listViewAction.Items.Clear();
            foreach (AlarmAction action in actionList)
            {
                addAction(action);
            }
        }
    }

    /// <summary>
    /// 批量联动的第二页：上半部分事件源，下半部分动作
    /// </summary>
    public class UCEventSourceAndAction : UserControl
    {
        private UCAlarmSourceForBatch m_alarmSource;
        private UCActionForBatch m_action;

        /// <summary>
        /// The horizontal split puts event sources in the top panel and actions in the bottom
        /// panel.
        /// </summary>
        public UCEventSourceAndAction()
        {
            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            split.Orientation = Orientation.Horizontal;
            m_alarmSource = new UCAlarmSourceForBatch();
            m_alarmSource.Dock = DockStyle.Fill;
            m_action = new UCActionForBatch();
            m_action.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(m_alarmSource);
            split.Panel2.Controls.Add(m_action);
            this.Controls.Add(split);
            this.Name = "UCEventSourceAndAction";
        }

        public UCAlarmSourceForBatch MyUCAlarmSourceForBatch
        {
            get { return m_alarmSource; }
        }

        public UCActionForBatch MyUCActionForBatch
        {
            get { return m_action; }
        }

        public void SetGlobalParam(ManagerGlobalParam globalParam)
        {
            // Only the action list receives the parameter, because the batch source list never
            // reads a device list.
            m_action.SetGlobalParam(globalParam);
        }
    }

    /// <summary>
    /// 批量联动的第一页：勾选设备，或“全部设备”
    /// </summary>
    public class UserControlSelectPu : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private CheckBox checkBoxAllPu;
        /// <summary>
        /// Holds one top-level node per device, with the device id as the node Name so Find and
        /// GetSelectedPuNodes can map nodes back to devices.
        /// </summary>
        private TriStateTreeView treeViewPu;

        public UserControlSelectPu()
        {
            checkBoxAllPu = new CheckBox();
            checkBoxAllPu.Name = "checkBoxAllPu";
            checkBoxAllPu.Text = "全部设备";
            checkBoxAllPu.Dock = DockStyle.Top;
            checkBoxAllPu.CheckedChanged += new EventHandler(checkBoxAllPu_CheckedChanged);
            treeViewPu = new TriStateTreeView();
            treeViewPu.Name = "treeViewPu";
            treeViewPu.Dock = DockStyle.Fill;
            this.Controls.Add(treeViewPu);
            this.Controls.Add(checkBoxAllPu);
            this.Name = "UserControlSelectPu";
            MultiLanguage.ReadConvertString(this);
        }

        public void SetGlobalParam(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
        }

        public void ShowPuTreeList()
        {
            // Nodes are cleared first so repeated calls do not duplicate devices. The tree stays
            // empty when there is no parameter or session.
            treeViewPu.Nodes.Clear();
            if (m_globalParam == null || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            foreach (Pu pu in m_globalParam.garnemexSession.DefaultSession.puList)
            {
                TriStateTreeNode node = new TriStateTreeNode(pu.Name + "(" + pu.id + ")");
                node.Name = pu.id;
                node.IsContainer = true;
                treeViewPu.Nodes.Add(node);
            }
        }

        /// <summary>
        /// Ticking "all devices" checks every node and locks the tree. Unticking unchecks every
        /// node and unlocks it, so individual choices made before ticking are lost.
        /// </summary>
        private void checkBoxAllPu_CheckedChanged(object sender, EventArgs e)
        {
            foreach (TreeNode node in treeViewPu.Nodes)
            {
                treeViewPu.SetNodeState((TriStateTreeNode)node, checkBoxAllPu.Checked, false);
            }
            treeViewPu.Enabled = !checkBoxAllPu.Checked;
        }

        public void IsSelectAllPu(bool bAll)
        {
            // Setting Checked runs checkBoxAllPu_CheckedChanged only when the value actually
            // changes.
            checkBoxAllPu.Checked = bAll;
        }

        public bool IsSelectedAllPuNodes()
        {
            return checkBoxAllPu.Checked;
        }

        public void SelectOneNode(string puId)
        {
            // Searches only top-level nodes by Name; an unknown id is ignored.
            TreeNode[] nodes = treeViewPu.Nodes.Find(puId, false);
            if (nodes.Length > 0)
            {
                treeViewPu.SetNodeState((TriStateTreeNode)nodes[0], true, false);
            }
        }

        /// <summary>
        /// 勾选的设备节点（TriStateTreeNode，Name 为设备号）
        /// </summary>
        public ArrayList GetSelectedPuNodes()
        {
            // Only fully Checked top-level nodes are returned; nodes in any other state are left
            // out. Callers read each node's Name to get the device id.
            ArrayList nodes = new ArrayList();
            foreach (TriStateTreeNode node in treeViewPu.Nodes)
            {
                if (node.CheckState == CheckState.Checked)
                {
                    nodes.Add(node);
                }
            }
            return nodes;
        }

        public void onSessionDisconnect()
        {
            // Only the tree is cleared; the "all devices" box keeps its state.
            treeViewPu.Nodes.Clear();
        }
    }

    /// <summary>
    /// 抓拍动作：持续时间、本地保存、上传 NRU、发送 Email
    /// </summary>
    public class UserControlActionSnapshot : UserControl
    {
        private ManagerGlobalParam m_globalParam;
        private NumericUpDown numericUpDownDuring;
        private CheckBox checkBoxLocalSave;
        private CheckBox checkBoxUpload;
        private ComboBox comboBoxNru;
        private CheckBox checkBoxSendEmail;
        private CheckBox checkBoxEmailAttach;
        private TextBox textBoxEmailAddr;
        private TextBox textBoxCopy2Addr;
        private TextBox textBoxSilentCopy2Addr;
        private TextBox textBoxEmailText;

        /// <summary>
        /// The NRU list is read right away, so globalParam and its nruManager must be set before
        /// this control is built; later NRU changes are not reflected. Each addRow call adds a
        /// label and a control to the two-column table. Translation happens in the helpers instead
        /// of through ReadConvertString.
        /// </summary>
        public UserControlActionSnapshot(ManagerGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Fill;
            table.ColumnCount = 2;
            numericUpDownDuring = new NumericUpDown();
            numericUpDownDuring.Name = "numericUpDownDuring";
            numericUpDownDuring.Maximum = 3600;
            checkBoxLocalSave = newCheckBox("checkBoxLocalSave", "本地存储抓拍图片");
            checkBoxUpload = newCheckBox("checkBoxUpload", "上传抓拍图片");
            comboBoxNru = new ComboBox();
            comboBoxNru.Name = "comboBoxNru";
            comboBoxNru.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (NruManage.Nru nru in m_globalParam.nruManager.NruList)
            {
                comboBoxNru.Items.Add(nru);
            }
            comboBoxNru.DisplayMember = "Name";
            checkBoxSendEmail = newCheckBox("checkBoxSendEmail", "发送Email");
            checkBoxEmailAttach = newCheckBox("checkBoxEmailAttach", "图片作为附件");
            textBoxEmailAddr = newTextBox("textBoxEmailAddr");
            textBoxCopy2Addr = newTextBox("textBoxCopy2Addr");
            textBoxSilentCopy2Addr = newTextBox("textBoxSilentCopy2Addr");
            textBoxEmailText = newTextBox("textBoxEmailText");
            addRow(table, "KeepTime", "持续时间:", numericUpDownDuring);
            addRow(table, "", "", checkBoxLocalSave);
            addRow(table, "", "", checkBoxUpload);
            addRow(table, "Nru", "NRU:", comboBoxNru);
            addRow(table, "", "", checkBoxSendEmail);
            addRow(table, "", "", checkBoxEmailAttach);
            addRow(table, "label3.Ct", "发送到:", textBoxEmailAddr);
            addRow(table, "label4.Ct", "抄送到:", textBoxCopy2Addr);
            addRow(table, "label5.Ct", "暗送到:", textBoxSilentCopy2Addr);
            addRow(table, "label6.Ct", "邮件正文:", textBoxEmailText);
            this.Controls.Add(table);
            this.Size = new Size(360, 300);
            this.Name = "UserControlActionSnapshot";
        }

        /// <summary>
        /// The translation key is the control name plus ".Ct", with the given text as the fallback.
        /// </summary>
        private static CheckBox newCheckBox(string name, string text)
        {
            CheckBox checkBox = new CheckBox();
            checkBox.Name = name;
            checkBox.AutoSize = true;
            checkBox.Text = MultiLanguage.ConvertString("UserControlActionSnapshot", name + ".Ct", text);
            return checkBox;
        }

        private static TextBox newTextBox(string name)
        {
            TextBox textBox = new TextBox();
            textBox.Name = name;
            textBox.Width = 220;
            return textBox;
        }

        /// <summary>
        /// An empty key gives a blank label, which keeps the label/control pairing so each control
        /// still lands in the second column.
        /// </summary>
        private static void addRow(TableLayoutPanel table, string key, string text, Control control)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Text = key.Length > 0 ? MultiLanguage.ConvertString("UserControlActionSnapshot", key, text) : "";
            table.Controls.Add(label);
            table.Controls.Add(control);
        }

        public int DuringTime
        {
            get { return (int)numericUpDownDuring.Value; }
            // The value is clamped to 0..3600 before assignment, because NumericUpDown throws when
            // given a value out of range. For example, 5000 becomes 3600 and -1 becomes 0.
            set { numericUpDownDuring.Value = Math.Min(numericUpDownDuring.Maximum, Math.Max(0, value)); }
        }

        public bool LocalSave
        {
            get { return checkBoxLocalSave.Checked; }
            set { checkBoxLocalSave.Checked = value; }
        }

        public bool Upload2Nru
        {
            get { return checkBoxUpload.Checked; }
            set { checkBoxUpload.Checked = value; }
        }

        /// <summary>
        /// 上传目标 NRU；没有选择时为一个空的 NRU
        /// </summary>
        public NruManage.Nru UploadNru
        {
            // Never returns null: with no selection the caller gets a new Nru built with an empty
            // name.
            get
            {
                NruManage.Nru nru = comboBoxNru.SelectedItem as NruManage.Nru;
                return nru == null ? new NruManage.Nru("") : nru;
            }
        }

        public bool SendEmail
        {
            get { return checkBoxSendEmail.Checked; }
            set { checkBoxSendEmail.Checked = value; }
        }

        public bool SendAttach
        {
            get { return checkBoxEmailAttach.Checked; }
            set { checkBoxEmailAttach.Checked = value; }
        }

        public string EmailAddr
        {
            get { return textBoxEmailAddr.Text; }
            set { textBoxEmailAddr.Text = value; }
        }

        public string Copy2Addr
        {
            get { return textBoxCopy2Addr.Text; }
            set { textBoxCopy2Addr.Text = value; }
        }

        public string SilentCopy2Addr
        {
            get { return textBoxSilentCopy2Addr.Text; }
            set { textBoxSilentCopy2Addr.Text = value; }
        }

        public string EmailText
        {
            get { return textBoxEmailText.Text; }
            set { textBoxEmailText.Text = value; }
        }
    }

    /// <summary>
    /// 短信动作：手机号
    /// </summary>
    public class UserControlActionSms : UserControl
    {
        private TextBox textBoxPhoneNumber;

        public UserControlActionSms()
        {
            Label label = new Label();
            label.Name = "labelPhoneNumber";
            label.Text = MultiLanguage.ConvertString("UserControlActionSms", "CardID", "卡号:");
            label.Location = new Point(8, 11);
            label.AutoSize = true;
            textBoxPhoneNumber = new TextBox();
            textBoxPhoneNumber.Name = "textBoxPhoneNumber";
            textBoxPhoneNumber.Location = new Point(80, 8);
            textBoxPhoneNumber.Size = new Size(200, 21);
            // The phone number is limited to 31 characters.
            textBoxPhoneNumber.MaxLength = 31;
            this.Controls.Add(label);
            this.Controls.Add(textBoxPhoneNumber);
            this.Size = new Size(300, 40);
            this.Name = "UserControlActionSms";
        }

        public string PhoneNumber
        {
            get { return textBoxPhoneNumber.Text; }
            set { textBoxPhoneNumber.Text = value; }
        }
    }

    /// <summary>
    /// 显示消息动作：文字内容和提示方式
    /// </summary>
    public class UserControlActionShowMsg : UserControl
    {
        private TextBox textBoxMsg;
        private ComboBox comboBoxSound;

        public UserControlActionShowMsg()
        {
            Label labelMsg = new Label();
            labelMsg.Name = "label1";
            labelMsg.Text = MultiLanguage.ConvertString("UserControlActionShowMsg", "label1.Ct", "文字内容:");
            labelMsg.Location = new Point(8, 11);
            labelMsg.AutoSize = true;
            textBoxMsg = new TextBox();
            textBoxMsg.Name = "textBoxMsg";
            textBoxMsg.Location = new Point(80, 8);
            textBoxMsg.Size = new Size(220, 21);
            Label labelSound = new Label();
            labelSound.Name = "labelSound";
            labelSound.Text = MultiLanguage.ConvertString("UserControlActionShowMsg", "strPromptType", "提示类型");
            labelSound.Location = new Point(8, 40);
            labelSound.AutoSize = true;
            comboBoxSound = new ComboBox();
            comboBoxSound.Name = "comboBoxSound";
            comboBoxSound.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxSound.Location = new Point(80, 37);
            comboBoxSound.Size = new Size(160, 21);
            // The combo holds one boxed item per sound-alert enum value, and the first one is
            // selected by default.
            foreach (Action_ShowMsg_SoundAlertType type in Enum.GetValues(typeof(Action_ShowMsg_SoundAlertType)))
            {
                comboBoxSound.Items.Add(type);
            }
            comboBoxSound.SelectedIndex = 0;
            this.Controls.AddRange(new Control[] { labelMsg, textBoxMsg, labelSound, comboBoxSound });
            this.Size = new Size(320, 70);
            this.Name = "UserControlActionShowMsg";
        }

        public string MsgText
        {
            get { return textBoxMsg.Text; }
            set { textBoxMsg.Text = value; }
        }

        public Action_ShowMsg_SoundAlertType Sound
        {
            // Items are boxed enum values, so the getter unboxes the selection and the setter
            // matches the item by value.
            get { return (Action_ShowMsg_SoundAlertType)comboBoxSound.SelectedItem; }
            set { comboBoxSound.SelectedItem = value; }
        }
    }
}
