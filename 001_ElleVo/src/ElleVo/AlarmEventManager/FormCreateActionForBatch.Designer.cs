namespace ElleVo.AlarmEventManager
{
    partial class FormCreateActionForBatch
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelType = new System.Windows.Forms.Label();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.panelContainer = new System.Windows.Forms.Panel();
            this.labelMillisecond2 = new System.Windows.Forms.Label();
            this.numericUpDownDelay = new System.Windows.Forms.NumericUpDown();
            this.labelDelay = new System.Windows.Forms.Label();
            this.labelMillisecond1 = new System.Windows.Forms.Label();
            this.numericUpDownInterval = new System.Windows.Forms.NumericUpDown();
            this.labelInterval = new System.Windows.Forms.Label();
            this.numericUpDownTimes = new System.Windows.Forms.NumericUpDown();
            this.labelTime = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.labelChannelNumber = new System.Windows.Forms.Label();
            this.digitTextBoxChannelNumber = new SelraRix.DigitTextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimes)).BeginInit();
            this.SuspendLayout();
            // 
            // labelType
            // 
            this.labelType.Location = new System.Drawing.Point(4, 11);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(104, 20);
            this.labelType.TabIndex = 26;
            this.labelType.Text = "动作类型: ";
            this.labelType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.comboBoxType.Location = new System.Drawing.Point(114, 11);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(190, 20);
            this.comboBoxType.TabIndex = 25;
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // panelContainer
            // 
            this.panelContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelContainer.Location = new System.Drawing.Point(6, 119);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new System.Drawing.Size(468, 122);
            this.panelContainer.TabIndex = 35;
            // 
            // labelMillisecond2
            // 
            this.labelMillisecond2.Location = new System.Drawing.Point(222, 64);
            this.labelMillisecond2.Name = "labelMillisecond2";
            this.labelMillisecond2.Size = new System.Drawing.Size(29, 21);
            this.labelMillisecond2.TabIndex = 34;
            this.labelMillisecond2.Text = "毫秒";
            this.labelMillisecond2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDownDelay
            // 
            this.numericUpDownDelay.Location = new System.Drawing.Point(114, 64);
            this.numericUpDownDelay.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.numericUpDownDelay.Name = "numericUpDownDelay";
            this.numericUpDownDelay.Size = new System.Drawing.Size(94, 21);
            this.numericUpDownDelay.TabIndex = 33;
            // 
            // labelDelay
            // 
            this.labelDelay.Location = new System.Drawing.Point(4, 64);
            this.labelDelay.Name = "labelDelay";
            this.labelDelay.Size = new System.Drawing.Size(104, 21);
            this.labelDelay.TabIndex = 32;
            this.labelDelay.Text = "首次动作延时: ";
            this.labelDelay.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelMillisecond1
            // 
            this.labelMillisecond1.Location = new System.Drawing.Point(406, 42);
            this.labelMillisecond1.Name = "labelMillisecond1";
            this.labelMillisecond1.Size = new System.Drawing.Size(29, 12);
            this.labelMillisecond1.TabIndex = 31;
            this.labelMillisecond1.Text = "毫秒";
            this.labelMillisecond1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDownInterval
            // 
            this.numericUpDownInterval.Location = new System.Drawing.Point(293, 37);
            this.numericUpDownInterval.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.numericUpDownInterval.Name = "numericUpDownInterval";
            this.numericUpDownInterval.Size = new System.Drawing.Size(107, 21);
            this.numericUpDownInterval.TabIndex = 30;
            // 
            // labelInterval
            // 
            this.labelInterval.Location = new System.Drawing.Point(222, 37);
            this.labelInterval.Name = "labelInterval";
            this.labelInterval.Size = new System.Drawing.Size(65, 21);
            this.labelInterval.TabIndex = 29;
            this.labelInterval.Text = "执行间隔: ";
            this.labelInterval.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numericUpDownTimes
            // 
            this.numericUpDownTimes.Location = new System.Drawing.Point(114, 37);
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
            this.numericUpDownTimes.TabIndex = 28;
            this.numericUpDownTimes.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // labelTime
            // 
            this.labelTime.Location = new System.Drawing.Point(4, 37);
            this.labelTime.Name = "labelTime";
            this.labelTime.Size = new System.Drawing.Size(104, 21);
            this.labelTime.TabIndex = 27;
            this.labelTime.Text = "动作执行次数: ";
            this.labelTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(414, 258);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 37;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(317, 258);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 36;
            this.buttonOk.Text = "确定";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // labelChannelNumber
            // 
            this.labelChannelNumber.Location = new System.Drawing.Point(4, 92);
            this.labelChannelNumber.Name = "labelChannelNumber";
            this.labelChannelNumber.Size = new System.Drawing.Size(104, 21);
            this.labelChannelNumber.TabIndex = 38;
            this.labelChannelNumber.Text = "通道号：";
            this.labelChannelNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // digitTextBoxChannelNumber
            // 
            this.digitTextBoxChannelNumber.BackColor = System.Drawing.SystemColors.Window;
            this.digitTextBoxChannelNumber.DefaultTextValue = 0;
            this.digitTextBoxChannelNumber.Location = new System.Drawing.Point(114, 92);
            this.digitTextBoxChannelNumber.MaxLength = 5;
            this.digitTextBoxChannelNumber.MaxTextValue = 36000;
            this.digitTextBoxChannelNumber.MinTextValue = 0;
            this.digitTextBoxChannelNumber.Name = "digitTextBoxChannelNumber";
            this.digitTextBoxChannelNumber.Size = new System.Drawing.Size(190, 21);
            this.digitTextBoxChannelNumber.TabIndex = 39;
            this.digitTextBoxChannelNumber.Text = "0";
            // 
            // FormCreateActionForBatch
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(506, 288);
            this.Controls.Add(this.labelChannelNumber);
            this.Controls.Add(this.digitTextBoxChannelNumber);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.labelMillisecond2);
            this.Controls.Add(this.numericUpDownDelay);
            this.Controls.Add(this.labelDelay);
            this.Controls.Add(this.labelMillisecond1);
            this.Controls.Add(this.numericUpDownInterval);
            this.Controls.Add(this.labelInterval);
            this.Controls.Add(this.numericUpDownTimes);
            this.Controls.Add(this.labelTime);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormCreateActionForBatch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "创建事件动作";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormCreateActionForBatch_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimes)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.Panel panelContainer;
        private System.Windows.Forms.Label labelMillisecond2;
        private System.Windows.Forms.NumericUpDown numericUpDownDelay;
        private System.Windows.Forms.Label labelDelay;
        private System.Windows.Forms.Label labelMillisecond1;
        private System.Windows.Forms.NumericUpDown numericUpDownInterval;
        private System.Windows.Forms.Label labelInterval;
        private System.Windows.Forms.NumericUpDown numericUpDownTimes;
        private System.Windows.Forms.Label labelTime;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Label labelChannelNumber;
        private SelraRix.DigitTextBox digitTextBoxChannelNumber;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
