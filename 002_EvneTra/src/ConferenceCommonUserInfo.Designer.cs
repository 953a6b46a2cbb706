namespace EvneTra
{
    partial class ConferenceCommonUserInfo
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
            this.groupBoxConferenceConfig = new System.Windows.Forms.GroupBox();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.buttonListCommonInfo = new System.Windows.Forms.Button();
            this.tNumEditBoxConfName = new System.Windows.Forms.TextBox();
            this.labelConferenceName = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButtonAttendConfFree = new System.Windows.Forms.RadioButton();
            this.radioButtonAttendConfPsw = new System.Windows.Forms.RadioButton();
            this.radioButtonAttendConfInvite = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonHostConference = new System.Windows.Forms.RadioButton();
            this.radioButtonDiscussion = new System.Windows.Forms.RadioButton();
            this.labelConferenceStatus = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxConferenceOp = new System.Windows.Forms.GroupBox();
            this.groupBoxConferenceConfig.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxConferenceOp.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxConferenceConfig
            // 
            this.groupBoxConferenceConfig.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBoxConferenceConfig.Controls.Add(this.buttonRefresh);
            this.groupBoxConferenceConfig.Controls.Add(this.buttonListCommonInfo);
            this.groupBoxConferenceConfig.Controls.Add(this.tNumEditBoxConfName);
            this.groupBoxConferenceConfig.Controls.Add(this.labelConferenceName);
            this.groupBoxConferenceConfig.Controls.Add(this.groupBox2);
            this.groupBoxConferenceConfig.Controls.Add(this.groupBox1);
            this.groupBoxConferenceConfig.Location = new System.Drawing.Point(7, 3);
            this.groupBoxConferenceConfig.Name = "groupBoxConferenceConfig";
            this.groupBoxConferenceConfig.Size = new System.Drawing.Size(312, 193);
            this.groupBoxConferenceConfig.TabIndex = 5;
            this.groupBoxConferenceConfig.TabStop = false;
            this.groupBoxConferenceConfig.Text = "信息";
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonRefresh.Location = new System.Drawing.Point(259, 16);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(44, 23);
            this.buttonRefresh.TabIndex = 17;
            this.buttonRefresh.Text = "刷新";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // buttonListCommonInfo
            // 
            this.buttonListCommonInfo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonListCommonInfo.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.buttonListCommonInfo.Location = new System.Drawing.Point(232, 16);
            this.buttonListCommonInfo.Name = "buttonListCommonInfo";
            this.buttonListCommonInfo.Size = new System.Drawing.Size(22, 23);
            this.buttonListCommonInfo.TabIndex = 15;
            this.buttonListCommonInfo.Text = "▾";
            this.buttonListCommonInfo.UseVisualStyleBackColor = true;
            this.buttonListCommonInfo.Click += new System.EventHandler(this.buttonListCommonInfo_Click);
            // 
            // tNumEditBoxConfName
            // 
            this.tNumEditBoxConfName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tNumEditBoxConfName.Location = new System.Drawing.Point(85, 18);
            this.tNumEditBoxConfName.Name = "tNumEditBoxConfName";
            this.tNumEditBoxConfName.ReadOnly = true;
            this.tNumEditBoxConfName.Size = new System.Drawing.Size(141, 21);
            this.tNumEditBoxConfName.TabIndex = 14;
            // 
            // labelConferenceName
            // 
            this.labelConferenceName.AutoSize = true;
            this.labelConferenceName.Location = new System.Drawing.Point(9, 21);
            this.labelConferenceName.Name = "labelConferenceName";
            this.labelConferenceName.Size = new System.Drawing.Size(65, 12);
            this.labelConferenceName.TabIndex = 13;
            this.labelConferenceName.Text = "会议名称：";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox2.Controls.Add(this.radioButtonAttendConfFree);
            this.groupBox2.Controls.Add(this.radioButtonAttendConfPsw);
            this.groupBox2.Controls.Add(this.radioButtonAttendConfInvite);
            this.groupBox2.Location = new System.Drawing.Point(12, 110);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(288, 69);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "用户加入方式";
            // 
            // radioButtonAttendConfFree
            // 
            this.radioButtonAttendConfFree.AutoSize = true;
            this.radioButtonAttendConfFree.Enabled = false;
            this.radioButtonAttendConfFree.Location = new System.Drawing.Point(141, 20);
            this.radioButtonAttendConfFree.Name = "radioButtonAttendConfFree";
            this.radioButtonAttendConfFree.Size = new System.Drawing.Size(83, 16);
            this.radioButtonAttendConfFree.TabIndex = 2;
            this.radioButtonAttendConfFree.Text = "无密码加入";
            this.radioButtonAttendConfFree.UseVisualStyleBackColor = true;
            // 
            // radioButtonAttendConfPsw
            // 
            this.radioButtonAttendConfPsw.AutoSize = true;
            this.radioButtonAttendConfPsw.Enabled = false;
            this.radioButtonAttendConfPsw.Location = new System.Drawing.Point(6, 47);
            this.radioButtonAttendConfPsw.Name = "radioButtonAttendConfPsw";
            this.radioButtonAttendConfPsw.Size = new System.Drawing.Size(95, 16);
            this.radioButtonAttendConfPsw.TabIndex = 1;
            this.radioButtonAttendConfPsw.TabStop = true;
            this.radioButtonAttendConfPsw.Text = "输入密码加入";
            this.radioButtonAttendConfPsw.UseVisualStyleBackColor = true;
            // 
            // radioButtonAttendConfInvite
            // 
            this.radioButtonAttendConfInvite.AutoSize = true;
            this.radioButtonAttendConfInvite.Checked = true;
            this.radioButtonAttendConfInvite.Enabled = false;
            this.radioButtonAttendConfInvite.Location = new System.Drawing.Point(6, 20);
            this.radioButtonAttendConfInvite.Name = "radioButtonAttendConfInvite";
            this.radioButtonAttendConfInvite.Size = new System.Drawing.Size(71, 16);
            this.radioButtonAttendConfInvite.TabIndex = 0;
            this.radioButtonAttendConfInvite.TabStop = true;
            this.radioButtonAttendConfInvite.Text = "邀请加入";
            this.radioButtonAttendConfInvite.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.radioButtonHostConference);
            this.groupBox1.Controls.Add(this.radioButtonDiscussion);
            this.groupBox1.Location = new System.Drawing.Point(11, 57);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(289, 43);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "会议类型";
            // 
            // radioButtonHostConference
            // 
            this.radioButtonHostConference.AutoSize = true;
            this.radioButtonHostConference.Enabled = false;
            this.radioButtonHostConference.Location = new System.Drawing.Point(142, 20);
            this.radioButtonHostConference.Name = "radioButtonHostConference";
            this.radioButtonHostConference.Size = new System.Drawing.Size(83, 16);
            this.radioButtonHostConference.TabIndex = 1;
            this.radioButtonHostConference.TabStop = true;
            this.radioButtonHostConference.Text = "主持人会议";
            this.radioButtonHostConference.UseVisualStyleBackColor = true;
            // 
            // radioButtonDiscussion
            // 
            this.radioButtonDiscussion.AutoSize = true;
            this.radioButtonDiscussion.Checked = true;
            this.radioButtonDiscussion.Enabled = false;
            this.radioButtonDiscussion.Location = new System.Drawing.Point(6, 20);
            this.radioButtonDiscussion.Name = "radioButtonDiscussion";
            this.radioButtonDiscussion.Size = new System.Drawing.Size(83, 16);
            this.radioButtonDiscussion.TabIndex = 0;
            this.radioButtonDiscussion.TabStop = true;
            this.radioButtonDiscussion.Text = "讨论组会议";
            this.radioButtonDiscussion.UseVisualStyleBackColor = true;
            // 
            // labelConferenceStatus
            // 
            this.labelConferenceStatus.AutoSize = true;
            this.labelConferenceStatus.Location = new System.Drawing.Point(77, 22);
            this.labelConferenceStatus.Name = "labelConferenceStatus";
            this.labelConferenceStatus.Size = new System.Drawing.Size(0, 12);
            this.labelConferenceStatus.TabIndex = 16;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 15;
            this.label1.Text = "会议状态：";
            // 
            // groupBoxConferenceOp
            // 
            this.groupBoxConferenceOp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBoxConferenceOp.Controls.Add(this.labelConferenceStatus);
            this.groupBoxConferenceOp.Controls.Add(this.label1);
            this.groupBoxConferenceOp.Location = new System.Drawing.Point(7, 206);
            this.groupBoxConferenceOp.Name = "groupBoxConferenceOp";
            this.groupBoxConferenceOp.Size = new System.Drawing.Size(312, 48);
            this.groupBoxConferenceOp.TabIndex = 6;
            this.groupBoxConferenceOp.TabStop = false;
            this.groupBoxConferenceOp.Text = "操作";
            // 
            // ConferenceCommonUserInfo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.groupBoxConferenceConfig);
            this.Controls.Add(this.groupBoxConferenceOp);
            this.Name = "ConferenceCommonUserInfo";
            this.Size = new System.Drawing.Size(326, 257);
            this.Load += new System.EventHandler(this.ConferenceCommonUserInfo_Load);
            this.groupBoxConferenceConfig.ResumeLayout(false);
            this.groupBoxConferenceConfig.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxConferenceOp.ResumeLayout(false);
            this.groupBoxConferenceOp.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBoxConferenceConfig;
        private System.Windows.Forms.TextBox tNumEditBoxConfName;
        private System.Windows.Forms.Label labelConferenceName;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton radioButtonAttendConfFree;
        private System.Windows.Forms.RadioButton radioButtonAttendConfPsw;
        private System.Windows.Forms.RadioButton radioButtonAttendConfInvite;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonHostConference;
        private System.Windows.Forms.RadioButton radioButtonDiscussion;
        private System.Windows.Forms.GroupBox groupBoxConferenceOp;
        private System.Windows.Forms.Label labelConferenceStatus;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonListCommonInfo;
        private System.Windows.Forms.Button buttonRefresh;
    }
}
