namespace ElleVo.AlarmEventManager
{
    partial class FormCreateAction
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCreateAction));
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.treeViewTarget = new System.Windows.Forms.TreeView();
            this.imageListAlarmAction = new System.Windows.Forms.ImageList(this.components);
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDownTimes = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numericUpDownInterval = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.numericUpDownDelay = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.panelContainer = new System.Windows.Forms.Panel();
            this.textBoxSearch = new System.Windows.Forms.TextBox();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDelay)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBoxType
            // 
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Items.AddRange(new object[] {
            "录像",
            "报警输出",
            "抓拍",
            "移动云台",
            "播放报警声音",
            "发送手机短信",
            "发送电子邮件",
            "发送文字消息",
            "平台录像",
            "打开会话",
            "打开GPS",
            "打开对讲"});
            this.comboBoxType.Location = new System.Drawing.Point(107, 6);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(190, 20);
            this.comboBoxType.TabIndex = 0;
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "动作类型: ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // treeViewTarget
            // 
            this.treeViewTarget.BackColor = System.Drawing.Color.AliceBlue;
            this.treeViewTarget.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeViewTarget.HideSelection = false;
            this.treeViewTarget.ImageIndex = 0;
            this.treeViewTarget.ImageList = this.imageListAlarmAction;
            this.treeViewTarget.Location = new System.Drawing.Point(12, 257);
            this.treeViewTarget.Name = "treeViewTarget";
            this.treeViewTarget.SelectedImageIndex = 0;
            this.treeViewTarget.Size = new System.Drawing.Size(482, 368);
            this.treeViewTarget.TabIndex = 2;
            this.treeViewTarget.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeViewTarget_DrawNode);
            // 
            // imageListAlarmAction
            // 
            this.imageListAlarmAction.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListAlarmAction.ImageStream")));
            this.imageListAlarmAction.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListAlarmAction.Images.SetKeyName(0, "ChannelOnline.png");
            this.imageListAlarmAction.Images.SetKeyName(1, "ChannelOffline.png");
            this.imageListAlarmAction.Images.SetKeyName(2, "VideoInOnline.png");
            this.imageListAlarmAction.Images.SetKeyName(3, "VideoInOffline.png");
            this.imageListAlarmAction.Images.SetKeyName(4, "AudioInOnline.png");
            this.imageListAlarmAction.Images.SetKeyName(5, "AudioInOffline.png");
            this.imageListAlarmAction.Images.SetKeyName(6, "AudioOutOnline.png");
            this.imageListAlarmAction.Images.SetKeyName(7, "AudioOutOffline.png");
            this.imageListAlarmAction.Images.SetKeyName(8, "GpsOnline.png");
            this.imageListAlarmAction.Images.SetKeyName(9, "GpsOffline.png");
            this.imageListAlarmAction.Images.SetKeyName(10, "PtzOnline.png");
            this.imageListAlarmAction.Images.SetKeyName(11, "PtzOffLine.png");
            this.imageListAlarmAction.Images.SetKeyName(12, "DeviceOnline.png");
            this.imageListAlarmAction.Images.SetKeyName(13, "DeviceOffline.png");
            this.imageListAlarmAction.Images.SetKeyName(14, "ServerOnLine.png");
            this.imageListAlarmAction.Images.SetKeyName(15, "ServerOffLine.png");
            this.imageListAlarmAction.Images.SetKeyName(16, "SerialOnline.png");
            this.imageListAlarmAction.Images.SetKeyName(17, "SerialOffline.png");
            this.imageListAlarmAction.Images.SetKeyName(18, "StoreOnline.png");
            this.imageListAlarmAction.Images.SetKeyName(19, "StoreOffline.png");
            this.imageListAlarmAction.Images.SetKeyName(20, "Ethernet.png");
            this.imageListAlarmAction.Images.SetKeyName(21, "EthernetOffline.png");
            this.imageListAlarmAction.Images.SetKeyName(22, "PuServer.png");
            this.imageListAlarmAction.Images.SetKeyName(23, "PuServerOffline.png");
            this.imageListAlarmAction.Images.SetKeyName(24, "Radio.png");
            this.imageListAlarmAction.Images.SetKeyName(25, "RadioOffLine.png");
            this.imageListAlarmAction.Images.SetKeyName(26, "Wifi.png");
            this.imageListAlarmAction.Images.SetKeyName(27, "WifiOffLine.png");
            this.imageListAlarmAction.Images.SetKeyName(28, "PuFolder.png");
            this.imageListAlarmAction.Images.SetKeyName(29, "AlertInOnline.png");
            this.imageListAlarmAction.Images.SetKeyName(30, "AlertInOffline.png");
            this.imageListAlarmAction.Images.SetKeyName(31, "AlertOutOnline.png");
            this.imageListAlarmAction.Images.SetKeyName(32, "AlertOutOffline.png");
            this.imageListAlarmAction.Images.SetKeyName(33, "GroupEnable_16.png");
            this.imageListAlarmAction.Images.SetKeyName(34, "UserEnable_16.png");
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(419, 634);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(322, 634);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "确定";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 21);
            this.label2.TabIndex = 5;
            this.label2.Text = "动作执行次数: ";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numericUpDownTimes
            // 
            this.numericUpDownTimes.Location = new System.Drawing.Point(107, 34);
            this.numericUpDownTimes.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownTimes.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownTimes.Name = "numericUpDownTimes";
            this.numericUpDownTimes.Size = new System.Drawing.Size(94, 21);
            this.numericUpDownTimes.TabIndex = 6;
            this.numericUpDownTimes.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(215, 34);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 21);
            this.label3.TabIndex = 7;
            this.label3.Text = "执行间隔: ";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numericUpDownInterval
            // 
            this.numericUpDownInterval.Location = new System.Drawing.Point(286, 34);
            this.numericUpDownInterval.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.numericUpDownInterval.Name = "numericUpDownInterval";
            this.numericUpDownInterval.Size = new System.Drawing.Size(107, 21);
            this.numericUpDownInterval.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(399, 37);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 9;
            this.label4.Text = "毫秒";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(215, 57);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 21);
            this.label5.TabIndex = 12;
            this.label5.Text = "毫秒";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // numericUpDownDelay
            // 
            this.numericUpDownDelay.Location = new System.Drawing.Point(107, 57);
            this.numericUpDownDelay.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.numericUpDownDelay.Name = "numericUpDownDelay";
            this.numericUpDownDelay.Size = new System.Drawing.Size(94, 21);
            this.numericUpDownDelay.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(12, 57);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(89, 21);
            this.label6.TabIndex = 10;
            this.label6.Text = "首次动作延时: ";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelContainer
            // 
            this.panelContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelContainer.Location = new System.Drawing.Point(14, 114);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new System.Drawing.Size(480, 137);
            this.panelContainer.TabIndex = 13;
            // 
            // textBoxSearch
            // 
            this.textBoxSearch.Location = new System.Drawing.Point(107, 86);
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.Size = new System.Drawing.Size(173, 21);
            this.textBoxSearch.TabIndex = 14;
            // 
            // buttonSearch
            // 
            this.buttonSearch.Location = new System.Drawing.Point(286, 85);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(66, 22);
            this.buttonSearch.TabIndex = 15;
            this.buttonSearch.Text = "查找";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // FormCreateAction
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(506, 663);
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.textBoxSearch);
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.numericUpDownDelay);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.numericUpDownInterval);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.numericUpDownTimes);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.treeViewTarget);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormCreateAction";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "创建事件动作";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCreateAction_FormClosing);
            this.Load += new System.EventHandler(this.FormCreateAction_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDelay)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TreeView treeViewTarget;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericUpDownTimes;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numericUpDownInterval;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numericUpDownDelay;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panelContainer;
        private System.Windows.Forms.TextBox textBoxSearch;
        private System.Windows.Forms.Button buttonSearch;
        public System.Windows.Forms.ImageList imageListAlarmAction;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
