namespace ElleVo.AlarmEventManager
{
    partial class UserControlActionOpenDialog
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
            this.comboBox_UserName = new System.Windows.Forms.ComboBox();
            this.label_UserName = new System.Windows.Forms.Label();
            this.checkBox_SaveData = new System.Windows.Forms.CheckBox();
            this.gbxChannelDir = new System.Windows.Forms.GroupBox();
            this.rdbTranAudio = new System.Windows.Forms.RadioButton();
            this.rdbTranVideo = new System.Windows.Forms.RadioButton();
            this.rdbTranVA = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.gbxChannelDir.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBox_UserName
            // 
            this.comboBox_UserName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_UserName.FormattingEnabled = true;
            this.comboBox_UserName.Location = new System.Drawing.Point(84, 8);
            this.comboBox_UserName.Name = "comboBox_UserName";
            this.comboBox_UserName.Size = new System.Drawing.Size(121, 20);
            this.comboBox_UserName.TabIndex = 0;
            // 
            // label_UserName
            // 
            this.label_UserName.Location = new System.Drawing.Point(16, 11);
            this.label_UserName.Name = "label_UserName";
            this.label_UserName.Size = new System.Drawing.Size(53, 12);
            this.label_UserName.TabIndex = 1;
            this.label_UserName.Text = "用户ID：";
            // 
            // checkBox_SaveData
            // 
            this.checkBox_SaveData.AutoSize = true;
            this.checkBox_SaveData.Location = new System.Drawing.Point(250, 13);
            this.checkBox_SaveData.Name = "checkBox_SaveData";
            this.checkBox_SaveData.Size = new System.Drawing.Size(120, 16);
            this.checkBox_SaveData.TabIndex = 2;
            this.checkBox_SaveData.Text = "是否保存会话数据";
            this.checkBox_SaveData.UseVisualStyleBackColor = true;
            // 
            // gbxChannelDir
            // 
            this.gbxChannelDir.Controls.Add(this.rdbTranAudio);
            this.gbxChannelDir.Controls.Add(this.rdbTranVideo);
            this.gbxChannelDir.Controls.Add(this.rdbTranVA);
            this.gbxChannelDir.Location = new System.Drawing.Point(18, 35);
            this.gbxChannelDir.Name = "gbxChannelDir";
            this.gbxChannelDir.Size = new System.Drawing.Size(396, 42);
            this.gbxChannelDir.TabIndex = 16;
            this.gbxChannelDir.TabStop = false;
            this.gbxChannelDir.Text = "通道方向";
            // 
            // rdbTranAudio
            // 
            this.rdbTranAudio.AutoSize = true;
            this.rdbTranAudio.Location = new System.Drawing.Point(310, 19);
            this.rdbTranAudio.Name = "rdbTranAudio";
            this.rdbTranAudio.Size = new System.Drawing.Size(71, 16);
            this.rdbTranAudio.TabIndex = 2;
            this.rdbTranAudio.Text = "只传音频";
            this.rdbTranAudio.UseVisualStyleBackColor = true;
            // 
            // rdbTranVideo
            // 
            this.rdbTranVideo.AutoSize = true;
            this.rdbTranVideo.Location = new System.Drawing.Point(167, 19);
            this.rdbTranVideo.Name = "rdbTranVideo";
            this.rdbTranVideo.Size = new System.Drawing.Size(71, 16);
            this.rdbTranVideo.TabIndex = 1;
            this.rdbTranVideo.Text = "只传视频";
            this.rdbTranVideo.UseVisualStyleBackColor = true;
            // 
            // rdbTranVA
            // 
            this.rdbTranVA.AutoSize = true;
            this.rdbTranVA.Checked = true;
            this.rdbTranVA.Location = new System.Drawing.Point(12, 19);
            this.rdbTranVA.Name = "rdbTranVA";
            this.rdbTranVA.Size = new System.Drawing.Size(83, 16);
            this.rdbTranVA.TabIndex = 0;
            this.rdbTranVA.TabStop = true;
            this.rdbTranVA.Text = "音视频同传";
            this.rdbTranVA.UseVisualStyleBackColor = true;
            // 
            // UserControlActionOpenDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.gbxChannelDir);
            this.Controls.Add(this.checkBox_SaveData);
            this.Controls.Add(this.label_UserName);
            this.Controls.Add(this.comboBox_UserName);
            this.Name = "UserControlActionOpenDialog";
            this.Size = new System.Drawing.Size(414, 81);
            this.Load += new System.EventHandler(this.UserControlActionOpenDialog_Load);
            this.gbxChannelDir.ResumeLayout(false);
            this.gbxChannelDir.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox comboBox_UserName;
        private System.Windows.Forms.Label label_UserName;
        private System.Windows.Forms.CheckBox checkBox_SaveData;
        private System.Windows.Forms.GroupBox gbxChannelDir;
        private System.Windows.Forms.RadioButton rdbTranAudio;
        private System.Windows.Forms.RadioButton rdbTranVideo;
        private System.Windows.Forms.RadioButton rdbTranVA;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
