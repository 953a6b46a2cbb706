namespace ElleVo
{
    partial class ShowLogQurryResult
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageLoginLog = new System.Windows.Forms.TabPage();
            this.dataGridViewLoginLog = new System.Windows.Forms.DataGridView();
            this.num = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pu_CuId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.userName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iPAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.strPort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.applieRID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.onLineTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.offLineTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.duration = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.totalDuration = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageOperationLog = new System.Windows.Forms.TabPage();
            this.dataGridViewOperationLog = new System.Windows.Forms.DataGridView();
            this.oSN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mainMethod = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.subMethod = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sourceID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oApplierID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oTargetID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oTargetIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.operateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.operateResult = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmdDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageChannelLog = new System.Windows.Forms.TabPage();
            this.dataGridViewChannel = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.channelIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mediaDir = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cSourceID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cApplierID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.openTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.closeTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cDuration = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cuPuDuration = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStripExportLog = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tSMIExportLogToExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonPageUp = new System.Windows.Forms.Button();
            this.buttonPageDown = new System.Windows.Forms.Button();
            this.buttonAhead = new System.Windows.Forms.Button();
            this.buttonPagefear = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelTotalPage = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.numericUpDown_CurrentPage = new System.Windows.Forms.NumericUpDown();
            this.button_Jump = new System.Windows.Forms.Button();
            this.label20perP_ = new System.Windows.Forms.Label();
            this.label50perP_ = new System.Windows.Forms.Label();
            this.label100perP_ = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPageLoginLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLoginLog)).BeginInit();
            this.tabPageOperationLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOperationLog)).BeginInit();
            this.tabPageChannelLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewChannel)).BeginInit();
            this.contextMenuStripExportLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CurrentPage)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPageLoginLog);
            this.tabControl1.Controls.Add(this.tabPageOperationLog);
            this.tabControl1.Controls.Add(this.tabPageChannelLog);
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(987, 487);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPageLoginLog
            // 
            this.tabPageLoginLog.Controls.Add(this.dataGridViewLoginLog);
            this.tabPageLoginLog.Location = new System.Drawing.Point(4, 22);
            this.tabPageLoginLog.Name = "tabPageLoginLog";
            this.tabPageLoginLog.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageLoginLog.Size = new System.Drawing.Size(979, 461);
            this.tabPageLoginLog.TabIndex = 0;
            this.tabPageLoginLog.Text = "Login Log";
            this.tabPageLoginLog.UseVisualStyleBackColor = true;
            // 
            // dataGridViewLoginLog
            // 
            this.dataGridViewLoginLog.AllowUserToAddRows = false;
            this.dataGridViewLoginLog.AllowUserToDeleteRows = false;
            this.dataGridViewLoginLog.AllowUserToResizeRows = false;
            this.dataGridViewLoginLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewLoginLog.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewLoginLog.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewLoginLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLoginLog.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewLoginLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewLoginLog.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.num,
            this.pu_CuId,
            this.userName,
            this.iPAddress,
            this.strPort,
            this.applieRID,
            this.onLineTime,
            this.offLineTime,
            this.duration,
            this.totalDuration});
            this.dataGridViewLoginLog.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewLoginLog.Name = "dataGridViewLoginLog";
            this.dataGridViewLoginLog.ReadOnly = true;
            this.dataGridViewLoginLog.RowHeadersVisible = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(3);
            this.dataGridViewLoginLog.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewLoginLog.RowTemplate.Height = 23;
            this.dataGridViewLoginLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewLoginLog.Size = new System.Drawing.Size(979, 461);
            this.dataGridViewLoginLog.TabIndex = 3;
            this.dataGridViewLoginLog.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseUp);
            // 
            // num
            // 
            this.num.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            this.num.HeaderText = "序号";
            this.num.MinimumWidth = 60;
            this.num.Name = "num";
            this.num.ReadOnly = true;
            this.num.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.num.Width = 60;
            // 
            // pu_CuId
            // 
            this.pu_CuId.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.pu_CuId.HeaderText = "设备ID";
            this.pu_CuId.Name = "pu_CuId";
            this.pu_CuId.ReadOnly = true;
            this.pu_CuId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.pu_CuId.Width = 53;
            // 
            // userName
            // 
            this.userName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.userName.HeaderText = "登录用户名";
            this.userName.Name = "userName";
            this.userName.ReadOnly = true;
            this.userName.Width = 96;
            // 
            // iPAddress
            // 
            this.iPAddress.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.iPAddress.HeaderText = "登录IP地址";
            this.iPAddress.Name = "iPAddress";
            this.iPAddress.ReadOnly = true;
            this.iPAddress.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.iPAddress.Width = 77;
            // 
            // strPort
            // 
            this.strPort.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.strPort.HeaderText = "端口号";
            this.strPort.Name = "strPort";
            this.strPort.ReadOnly = true;
            this.strPort.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.strPort.Width = 53;
            // 
            // applieRID
            // 
            this.applieRID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.applieRID.HeaderText = "登陆分配的标识";
            this.applieRID.Name = "applieRID";
            this.applieRID.ReadOnly = true;
            this.applieRID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.applieRID.Width = 101;
            // 
            // onLineTime
            // 
            this.onLineTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.onLineTime.HeaderText = "上线时间";
            this.onLineTime.Name = "onLineTime";
            this.onLineTime.ReadOnly = true;
            this.onLineTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // offLineTime
            // 
            this.offLineTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.offLineTime.HeaderText = "下线时间";
            this.offLineTime.Name = "offLineTime";
            this.offLineTime.ReadOnly = true;
            this.offLineTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // duration
            // 
            this.duration.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.duration.HeaderText = "本次上线时长";
            this.duration.Name = "duration";
            this.duration.ReadOnly = true;
            this.duration.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // totalDuration
            // 
            this.totalDuration.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.Format = "N2";
            dataGridViewCellStyle3.NullValue = null;
            this.totalDuration.DefaultCellStyle = dataGridViewCellStyle3;
            this.totalDuration.HeaderText = "总上线时长";
            this.totalDuration.Name = "totalDuration";
            this.totalDuration.ReadOnly = true;
            this.totalDuration.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tabPageOperationLog
            // 
            this.tabPageOperationLog.Controls.Add(this.dataGridViewOperationLog);
            this.tabPageOperationLog.Location = new System.Drawing.Point(4, 22);
            this.tabPageOperationLog.Name = "tabPageOperationLog";
            this.tabPageOperationLog.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageOperationLog.Size = new System.Drawing.Size(979, 461);
            this.tabPageOperationLog.TabIndex = 1;
            this.tabPageOperationLog.Text = "Operation Log";
            this.tabPageOperationLog.UseVisualStyleBackColor = true;
            // 
            // dataGridViewOperationLog
            // 
            this.dataGridViewOperationLog.AllowUserToAddRows = false;
            this.dataGridViewOperationLog.AllowUserToDeleteRows = false;
            this.dataGridViewOperationLog.AllowUserToResizeRows = false;
            this.dataGridViewOperationLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewOperationLog.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewOperationLog.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewOperationLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewOperationLog.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewOperationLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewOperationLog.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.oSN,
            this.mainMethod,
            this.subMethod,
            this.sourceID,
            this.oUserName,
            this.oApplierID,
            this.oTargetID,
            this.oTargetIndex,
            this.operateTime,
            this.operateResult,
            this.cmdDescription});
            this.dataGridViewOperationLog.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewOperationLog.Name = "dataGridViewOperationLog";
            this.dataGridViewOperationLog.ReadOnly = true;
            this.dataGridViewOperationLog.RowHeadersVisible = false;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.Padding = new System.Windows.Forms.Padding(3);
            this.dataGridViewOperationLog.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewOperationLog.RowTemplate.Height = 23;
            this.dataGridViewOperationLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewOperationLog.Size = new System.Drawing.Size(976, 454);
            this.dataGridViewOperationLog.TabIndex = 4;
            this.dataGridViewOperationLog.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseUp);
            // 
            // oSN
            // 
            this.oSN.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.oSN.HeaderText = "序号";
            this.oSN.MinimumWidth = 60;
            this.oSN.Name = "oSN";
            this.oSN.ReadOnly = true;
            this.oSN.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.oSN.Width = 60;
            // 
            // mainMethod
            // 
            this.mainMethod.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.mainMethod.HeaderText = "主命令";
            this.mainMethod.Name = "mainMethod";
            this.mainMethod.ReadOnly = true;
            this.mainMethod.Width = 72;
            // 
            // subMethod
            // 
            this.subMethod.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.subMethod.HeaderText = "子命令";
            this.subMethod.Name = "subMethod";
            this.subMethod.ReadOnly = true;
            this.subMethod.Width = 72;
            // 
            // sourceID
            // 
            this.sourceID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.sourceID.HeaderText = "命令源ID";
            this.sourceID.Name = "sourceID";
            this.sourceID.ReadOnly = true;
            this.sourceID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.sourceID.Width = 65;
            // 
            // oUserName
            // 
            this.oUserName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.oUserName.HeaderText = "用户名";
            this.oUserName.Name = "oUserName";
            this.oUserName.ReadOnly = true;
            this.oUserName.Width = 72;
            // 
            // oApplierID
            // 
            this.oApplierID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.oApplierID.HeaderText = "命令源登录标识";
            this.oApplierID.Name = "oApplierID";
            this.oApplierID.ReadOnly = true;
            this.oApplierID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.oApplierID.Width = 101;
            // 
            // oTargetID
            // 
            this.oTargetID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.oTargetID.HeaderText = "命令目标设备";
            this.oTargetID.Name = "oTargetID";
            this.oTargetID.ReadOnly = true;
            this.oTargetID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.oTargetID.Width = 89;
            // 
            // oTargetIndex
            // 
            this.oTargetIndex.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.oTargetIndex.HeaderText = "目标子设备号";
            this.oTargetIndex.Name = "oTargetIndex";
            this.oTargetIndex.ReadOnly = true;
            this.oTargetIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.oTargetIndex.Width = 89;
            // 
            // operateTime
            // 
            this.operateTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.operateTime.HeaderText = "操作发生时间";
            this.operateTime.Name = "operateTime";
            this.operateTime.ReadOnly = true;
            this.operateTime.Width = 108;
            // 
            // operateResult
            // 
            this.operateResult.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.operateResult.HeaderText = "命令执行结果";
            this.operateResult.Name = "operateResult";
            this.operateResult.ReadOnly = true;
            this.operateResult.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cmdDescription
            // 
            this.cmdDescription.HeaderText = "       操作描述       ";
            this.cmdDescription.Name = "cmdDescription";
            this.cmdDescription.ReadOnly = true;
            // 
            // tabPageChannelLog
            // 
            this.tabPageChannelLog.Controls.Add(this.dataGridViewChannel);
            this.tabPageChannelLog.Location = new System.Drawing.Point(4, 22);
            this.tabPageChannelLog.Name = "tabPageChannelLog";
            this.tabPageChannelLog.Size = new System.Drawing.Size(979, 461);
            this.tabPageChannelLog.TabIndex = 2;
            this.tabPageChannelLog.Text = "Channel Log";
            this.tabPageChannelLog.UseVisualStyleBackColor = true;
            // 
            // dataGridViewChannel
            // 
            this.dataGridViewChannel.AllowUserToAddRows = false;
            this.dataGridViewChannel.AllowUserToDeleteRows = false;
            this.dataGridViewChannel.AllowUserToResizeRows = false;
            this.dataGridViewChannel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewChannel.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewChannel.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewChannel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewChannel.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.dataGridViewChannel.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewChannel.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn11,
            this.dataGridViewTextBoxColumn12,
            this.channelIndex,
            this.mediaDir,
            this.cSourceID,
            this.cUserName,
            this.cApplierID,
            this.openTime,
            this.closeTime,
            this.cDuration,
            this.cuPuDuration});
            this.dataGridViewChannel.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewChannel.Name = "dataGridViewChannel";
            this.dataGridViewChannel.ReadOnly = true;
            this.dataGridViewChannel.RowHeadersVisible = false;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.Padding = new System.Windows.Forms.Padding(3);
            this.dataGridViewChannel.RowsDefaultCellStyle = dataGridViewCellStyle7;
            this.dataGridViewChannel.RowTemplate.Height = 23;
            this.dataGridViewChannel.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewChannel.Size = new System.Drawing.Size(976, 461);
            this.dataGridViewChannel.TabIndex = 5;
            this.dataGridViewChannel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseUp);
            // 
            // dataGridViewTextBoxColumn11
            // 
            this.dataGridViewTextBoxColumn11.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn11.HeaderText = "序号";
            this.dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
            this.dataGridViewTextBoxColumn11.ReadOnly = true;
            this.dataGridViewTextBoxColumn11.Width = 60;
            // 
            // dataGridViewTextBoxColumn12
            // 
            this.dataGridViewTextBoxColumn12.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn12.HeaderText = "设备ID";
            this.dataGridViewTextBoxColumn12.Name = "dataGridViewTextBoxColumn12";
            this.dataGridViewTextBoxColumn12.ReadOnly = true;
            this.dataGridViewTextBoxColumn12.Width = 72;
            // 
            // channelIndex
            // 
            this.channelIndex.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.channelIndex.HeaderText = "通道号";
            this.channelIndex.Name = "channelIndex";
            this.channelIndex.ReadOnly = true;
            this.channelIndex.Width = 72;
            // 
            // mediaDir
            // 
            this.mediaDir.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.mediaDir.HeaderText = "打开的媒体方向";
            this.mediaDir.Name = "mediaDir";
            this.mediaDir.ReadOnly = true;
            this.mediaDir.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.mediaDir.Width = 101;
            // 
            // cSourceID
            // 
            this.cSourceID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.cSourceID.HeaderText = "命令源ID";
            this.cSourceID.Name = "cSourceID";
            this.cSourceID.ReadOnly = true;
            this.cSourceID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.cSourceID.Width = 65;
            // 
            // cUserName
            // 
            this.cUserName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.cUserName.HeaderText = "命令源登录用户名";
            this.cUserName.Name = "cUserName";
            this.cUserName.ReadOnly = true;
            this.cUserName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.cUserName.Width = 113;
            // 
            // cApplierID
            // 
            this.cApplierID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.cApplierID.HeaderText = "命令源登录标识";
            this.cApplierID.Name = "cApplierID";
            this.cApplierID.ReadOnly = true;
            this.cApplierID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.cApplierID.Width = 101;
            // 
            // openTime
            // 
            this.openTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.openTime.HeaderText = "打开通道时间";
            this.openTime.Name = "openTime";
            this.openTime.ReadOnly = true;
            this.openTime.Width = 108;
            // 
            // closeTime
            // 
            this.closeTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.closeTime.HeaderText = "关闭通道时间";
            this.closeTime.Name = "closeTime";
            this.closeTime.ReadOnly = true;
            this.closeTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.closeTime.Width = 89;
            // 
            // cDuration
            // 
            this.cDuration.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.cDuration.HeaderText = "本次打开通道时长";
            this.cDuration.Name = "cDuration";
            this.cDuration.ReadOnly = true;
            this.cDuration.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.cDuration.Width = 113;
            // 
            // cuPuDuration
            // 
            this.cuPuDuration.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle8.Format = "N2";
            dataGridViewCellStyle8.NullValue = null;
            this.cuPuDuration.DefaultCellStyle = dataGridViewCellStyle8;
            this.cuPuDuration.HeaderText = "打开该设备本通道的总时长";
            this.cuPuDuration.Name = "cuPuDuration";
            this.cuPuDuration.ReadOnly = true;
            this.cuPuDuration.Width = 180;
            // 
            // contextMenuStripExportLog
            // 
            this.contextMenuStripExportLog.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tSMIExportLogToExcel});
            this.contextMenuStripExportLog.Name = "contextMenuStripExportLog";
            this.contextMenuStripExportLog.Size = new System.Drawing.Size(142, 26);
            // 
            // tSMIExportLogToExcel
            // 
            this.tSMIExportLogToExcel.Name = "tSMIExportLogToExcel";
            this.tSMIExportLogToExcel.Size = new System.Drawing.Size(141, 22);
            this.tSMIExportLogToExcel.Text = "导出为Excel";
            this.tSMIExportLogToExcel.Click += new System.EventHandler(this.tSMIExportLogToExcel_Click);
            // 
            // buttonPageUp
            // 
            this.buttonPageUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonPageUp.BackColor = System.Drawing.SystemColors.Control;
            this.buttonPageUp.Location = new System.Drawing.Point(127, 492);
            this.buttonPageUp.Name = "buttonPageUp";
            this.buttonPageUp.Size = new System.Drawing.Size(35, 23);
            this.buttonPageUp.TabIndex = 1;
            this.buttonPageUp.Text = ">|";
            this.buttonPageUp.UseVisualStyleBackColor = false;
            this.buttonPageUp.Click += new System.EventHandler(this.buttonPage_Click);
            // 
            // buttonPageDown
            // 
            this.buttonPageDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonPageDown.BackColor = System.Drawing.SystemColors.Control;
            this.buttonPageDown.Location = new System.Drawing.Point(69, 493);
            this.buttonPageDown.Name = "buttonPageDown";
            this.buttonPageDown.Size = new System.Drawing.Size(35, 23);
            this.buttonPageDown.TabIndex = 2;
            this.buttonPageDown.Text = "|<";
            this.buttonPageDown.UseVisualStyleBackColor = false;
            this.buttonPageDown.Click += new System.EventHandler(this.buttonPage_Click);
            // 
            // buttonAhead
            // 
            this.buttonAhead.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAhead.BackColor = System.Drawing.SystemColors.Control;
            this.buttonAhead.Location = new System.Drawing.Point(31, 493);
            this.buttonAhead.Name = "buttonAhead";
            this.buttonAhead.Size = new System.Drawing.Size(35, 23);
            this.buttonAhead.TabIndex = 4;
            this.buttonAhead.Text = "<<";
            this.buttonAhead.UseVisualStyleBackColor = false;
            this.buttonAhead.Click += new System.EventHandler(this.buttonPage_Click);
            // 
            // buttonPagefear
            // 
            this.buttonPagefear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonPagefear.BackColor = System.Drawing.SystemColors.Control;
            this.buttonPagefear.Location = new System.Drawing.Point(168, 492);
            this.buttonPagefear.Name = "buttonPagefear";
            this.buttonPagefear.Size = new System.Drawing.Size(35, 23);
            this.buttonPagefear.TabIndex = 5;
            this.buttonPagefear.Text = ">>";
            this.buttonPagefear.UseVisualStyleBackColor = false;
            this.buttonPagefear.Click += new System.EventHandler(this.buttonPage_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(684, 498);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(179, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "Items/Page";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(227, 497);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 12);
            this.label3.TabIndex = 10;
            this.label3.Text = "Total";
            // 
            // labelTotalPage
            // 
            this.labelTotalPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelTotalPage.AutoSize = true;
            this.labelTotalPage.Location = new System.Drawing.Point(268, 498);
            this.labelTotalPage.Name = "labelTotalPage";
            this.labelTotalPage.Size = new System.Drawing.Size(17, 12);
            this.labelTotalPage.TabIndex = 11;
            this.labelTotalPage.Text = "20";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(291, 498);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 12;
            this.label4.Text = "Current:";
            // 
            // numericUpDown_CurrentPage
            // 
            this.numericUpDown_CurrentPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.numericUpDown_CurrentPage.Location = new System.Drawing.Point(350, 493);
            this.numericUpDown_CurrentPage.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.numericUpDown_CurrentPage.Name = "numericUpDown_CurrentPage";
            this.numericUpDown_CurrentPage.Size = new System.Drawing.Size(41, 21);
            this.numericUpDown_CurrentPage.TabIndex = 33;
            this.numericUpDown_CurrentPage.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // button_Jump
            // 
            this.button_Jump.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_Jump.Location = new System.Drawing.Point(397, 492);
            this.button_Jump.Name = "button_Jump";
            this.button_Jump.Size = new System.Drawing.Size(42, 23);
            this.button_Jump.TabIndex = 32;
            this.button_Jump.Text = "跳转";
            this.button_Jump.UseVisualStyleBackColor = true;
            this.button_Jump.Click += new System.EventHandler(this.button_Jump_Click);
            // 
            // label20perP_
            // 
            this.label20perP_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label20perP_.AutoSize = true;
            this.label20perP_.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label20perP_.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label20perP_.Location = new System.Drawing.Point(874, 496);
            this.label20perP_.Name = "label20perP_";
            this.label20perP_.Size = new System.Drawing.Size(19, 14);
            this.label20perP_.TabIndex = 34;
            this.label20perP_.Text = "20";
            this.label20perP_.Click += new System.EventHandler(this.labelItemsPerP_Click);
            // 
            // label50perP_
            // 
            this.label50perP_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label50perP_.AutoSize = true;
            this.label50perP_.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label50perP_.Location = new System.Drawing.Point(905, 496);
            this.label50perP_.Name = "label50perP_";
            this.label50perP_.Size = new System.Drawing.Size(19, 14);
            this.label50perP_.TabIndex = 5;
            this.label50perP_.Text = "50";
            this.label50perP_.Click += new System.EventHandler(this.labelItemsPerP_Click);
            // 
            // label100perP_
            // 
            this.label100perP_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label100perP_.AutoSize = true;
            this.label100perP_.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label100perP_.Location = new System.Drawing.Point(938, 495);
            this.label100perP_.Name = "label100perP_";
            this.label100perP_.Size = new System.Drawing.Size(25, 14);
            this.label100perP_.TabIndex = 35;
            this.label100perP_.Text = "100";
            this.label100perP_.Click += new System.EventHandler(this.labelItemsPerP_Click);
            // 
            // ShowLogQurryResult
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label100perP_);
            this.Controls.Add(this.label50perP_);
            this.Controls.Add(this.label20perP_);
            this.Controls.Add(this.numericUpDown_CurrentPage);
            this.Controls.Add(this.button_Jump);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labelTotalPage);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonPagefear);
            this.Controls.Add(this.buttonAhead);
            this.Controls.Add(this.buttonPageDown);
            this.Controls.Add(this.buttonPageUp);
            this.Controls.Add(this.tabControl1);
            this.Name = "ShowLogQurryResult";
            this.Size = new System.Drawing.Size(993, 516);
            this.tabControl1.ResumeLayout(false);
            this.tabPageLoginLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLoginLog)).EndInit();
            this.tabPageOperationLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOperationLog)).EndInit();
            this.tabPageChannelLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewChannel)).EndInit();
            this.contextMenuStripExportLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CurrentPage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageLoginLog;
        private System.Windows.Forms.TabPage tabPageOperationLog;
        private System.Windows.Forms.TabPage tabPageChannelLog;
        private System.Windows.Forms.Button buttonPageUp;
        private System.Windows.Forms.Button buttonPageDown;
        private System.Windows.Forms.Button buttonAhead;
        private System.Windows.Forms.Button buttonPagefear;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelTotalPage;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numericUpDown_CurrentPage;
        private System.Windows.Forms.Button button_Jump;
        private System.Windows.Forms.DataGridView dataGridViewLoginLog;
        private System.Windows.Forms.DataGridView dataGridViewOperationLog;
        private System.Windows.Forms.DataGridView dataGridViewChannel;
        private System.Windows.Forms.Label label20perP_;
        private System.Windows.Forms.Label label50perP_;
        private System.Windows.Forms.Label label100perP_;
        private System.Windows.Forms.DataGridViewTextBoxColumn num;
        private System.Windows.Forms.DataGridViewTextBoxColumn pu_CuId;
        private System.Windows.Forms.DataGridViewTextBoxColumn userName;
        private System.Windows.Forms.DataGridViewTextBoxColumn iPAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn strPort;
        private System.Windows.Forms.DataGridViewTextBoxColumn applieRID;
        private System.Windows.Forms.DataGridViewTextBoxColumn onLineTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn offLineTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn duration;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalDuration;
        private System.Windows.Forms.DataGridViewTextBoxColumn oSN;
        private System.Windows.Forms.DataGridViewTextBoxColumn mainMethod;
        private System.Windows.Forms.DataGridViewTextBoxColumn subMethod;
        private System.Windows.Forms.DataGridViewTextBoxColumn sourceID;
        private System.Windows.Forms.DataGridViewTextBoxColumn oUserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn oApplierID;
        private System.Windows.Forms.DataGridViewTextBoxColumn oTargetID;
        private System.Windows.Forms.DataGridViewTextBoxColumn oTargetIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn operateTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn operateResult;
        private System.Windows.Forms.DataGridViewTextBoxColumn cmdDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;
        private System.Windows.Forms.DataGridViewTextBoxColumn channelIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn mediaDir;
        private System.Windows.Forms.DataGridViewTextBoxColumn cSourceID;
        private System.Windows.Forms.DataGridViewTextBoxColumn cUserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn cApplierID;
        private System.Windows.Forms.DataGridViewTextBoxColumn openTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn closeTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn cDuration;
        private System.Windows.Forms.DataGridViewTextBoxColumn cuPuDuration;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripExportLog;
        private System.Windows.Forms.ToolStripMenuItem tSMIExportLogToExcel;
    }
}
