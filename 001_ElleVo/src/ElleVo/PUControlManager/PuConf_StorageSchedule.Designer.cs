namespace ElleVo.PUControlManager
{
    partial class PuConf_StorageSchedule
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.tabPageStorage_Schedule = new System.Windows.Forms.TabPage();
            this.checkBoxEnd = new System.Windows.Forms.CheckBox();
            this.checkBoxBegin = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.puConf_TimeSlice_storageschedule = new PuConf_TimeSlice();
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePicker_ValidEnd = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_ValidBegin = new System.Windows.Forms.DateTimePicker();
            this.checkBoxRecordAudio = new System.Windows.Forms.CheckBox();
            this.radioButtonSnapshotSchedule = new System.Windows.Forms.RadioButton();
            this.radioButtonRecordSchedule = new System.Windows.Forms.RadioButton();
            this.tabControlStorage_Schedule = new System.Windows.Forms.TabControl();
            this.tabPageStorage_Schedule.SuspendLayout();
            this.tabControlStorage_Schedule.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPageStorage_Schedule
            // 
            this.tabPageStorage_Schedule.AutoScroll = true;
            this.tabPageStorage_Schedule.Controls.Add(this.checkBoxEnd);
            this.tabPageStorage_Schedule.Controls.Add(this.checkBoxBegin);
            this.tabPageStorage_Schedule.Controls.Add(this.label3);
            this.tabPageStorage_Schedule.Controls.Add(this.label2);
            this.tabPageStorage_Schedule.Controls.Add(this.puConf_TimeSlice_storageschedule);
            this.tabPageStorage_Schedule.Controls.Add(this.label1);
            this.tabPageStorage_Schedule.Controls.Add(this.dateTimePicker_ValidEnd);
            this.tabPageStorage_Schedule.Controls.Add(this.dateTimePicker_ValidBegin);
            this.tabPageStorage_Schedule.Controls.Add(this.checkBoxRecordAudio);
            this.tabPageStorage_Schedule.Controls.Add(this.radioButtonSnapshotSchedule);
            this.tabPageStorage_Schedule.Controls.Add(this.radioButtonRecordSchedule);
            this.tabPageStorage_Schedule.Location = new System.Drawing.Point(4, 22);
            this.tabPageStorage_Schedule.Name = "tabPageStorage_Schedule";
            this.tabPageStorage_Schedule.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageStorage_Schedule.Size = new System.Drawing.Size(875, 457);
            this.tabPageStorage_Schedule.TabIndex = 0;
            this.tabPageStorage_Schedule.Text = "存储计划";
            this.tabPageStorage_Schedule.UseVisualStyleBackColor = true;
            // 
            // checkBoxEnd
            // 
            this.checkBoxEnd.AutoSize = true;
            this.checkBoxEnd.Location = new System.Drawing.Point(397, 423);
            this.checkBoxEnd.Name = "checkBoxEnd";
            this.checkBoxEnd.Size = new System.Drawing.Size(72, 16);
            this.checkBoxEnd.TabIndex = 34;
            this.checkBoxEnd.Text = "永不结束";
            this.checkBoxEnd.UseVisualStyleBackColor = true;
            this.checkBoxEnd.CheckedChanged += new System.EventHandler(this.checkBoxEnd_CheckedChanged);
            // 
            // checkBoxBegin
            // 
            this.checkBoxBegin.AutoSize = true;
            this.checkBoxBegin.Location = new System.Drawing.Point(397, 389);
            this.checkBoxBegin.Name = "checkBoxBegin";
            this.checkBoxBegin.Size = new System.Drawing.Size(72, 16);
            this.checkBoxBegin.TabIndex = 33;
            this.checkBoxBegin.Text = "立即执行";
            this.checkBoxBegin.UseVisualStyleBackColor = true;
            this.checkBoxBegin.CheckedChanged += new System.EventHandler(this.checkBoxBegin_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(138, 424);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 32;
            this.label3.Text = "结束时间：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(138, 390);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 31;
            this.label2.Text = "开始时间：";
            // 
            // puConf_TimeSlice_storageschedule
            // 
            this.puConf_TimeSlice_storageschedule.Location = new System.Drawing.Point(40, 58);
            this.puConf_TimeSlice_storageschedule.Name = "puConf_TimeSlice_storageschedule";
            this.puConf_TimeSlice_storageschedule.Size = new System.Drawing.Size(788, 295);
            this.puConf_TimeSlice_storageschedule.TabIndex = 30;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(55, 384);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 29;
            this.label1.Text = "计划有效期：";
            // 
            // dateTimePicker_ValidEnd
            // 
            this.dateTimePicker_ValidEnd.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dateTimePicker_ValidEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_ValidEnd.Location = new System.Drawing.Point(209, 419);
            this.dateTimePicker_ValidEnd.Name = "dateTimePicker_ValidEnd";
            this.dateTimePicker_ValidEnd.ShowCheckBox = true;
            this.dateTimePicker_ValidEnd.Size = new System.Drawing.Size(169, 21);
            this.dateTimePicker_ValidEnd.TabIndex = 28;
            this.dateTimePicker_ValidEnd.ValueChanged += new System.EventHandler(this.dateTimePicker_ValidEnd_ValueChanged);
            // 
            // dateTimePicker_ValidBegin
            // 
            this.dateTimePicker_ValidBegin.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dateTimePicker_ValidBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_ValidBegin.Location = new System.Drawing.Point(209, 384);
            this.dateTimePicker_ValidBegin.Name = "dateTimePicker_ValidBegin";
            this.dateTimePicker_ValidBegin.ShowCheckBox = true;
            this.dateTimePicker_ValidBegin.Size = new System.Drawing.Size(169, 21);
            this.dateTimePicker_ValidBegin.TabIndex = 28;
            this.dateTimePicker_ValidBegin.ValueChanged += new System.EventHandler(this.dateTimePicker_ValidBegin_ValueChanged);
            // 
            // checkBoxRecordAudio
            // 
            this.checkBoxRecordAudio.AutoSize = true;
            this.checkBoxRecordAudio.Location = new System.Drawing.Point(57, 359);
            this.checkBoxRecordAudio.Name = "checkBoxRecordAudio";
            this.checkBoxRecordAudio.Size = new System.Drawing.Size(96, 16);
            this.checkBoxRecordAudio.TabIndex = 27;
            this.checkBoxRecordAudio.Text = "是否存储音频";
            this.checkBoxRecordAudio.UseVisualStyleBackColor = true;
            // 
            // radioButtonSnapshotSchedule
            // 
            this.radioButtonSnapshotSchedule.AutoSize = true;
            this.radioButtonSnapshotSchedule.Checked = true;
            this.radioButtonSnapshotSchedule.Location = new System.Drawing.Point(57, 37);
            this.radioButtonSnapshotSchedule.Name = "radioButtonSnapshotSchedule";
            this.radioButtonSnapshotSchedule.Size = new System.Drawing.Size(71, 16);
            this.radioButtonSnapshotSchedule.TabIndex = 25;
            this.radioButtonSnapshotSchedule.TabStop = true;
            this.radioButtonSnapshotSchedule.Text = "抓拍计划";
            this.radioButtonSnapshotSchedule.UseVisualStyleBackColor = true;
            this.radioButtonSnapshotSchedule.CheckedChanged += new System.EventHandler(this.radioButtonSnapshotSchedule_CheckedChanged);
            // 
            // radioButtonRecordSchedule
            // 
            this.radioButtonRecordSchedule.AutoSize = true;
            this.radioButtonRecordSchedule.Location = new System.Drawing.Point(153, 37);
            this.radioButtonRecordSchedule.Name = "radioButtonRecordSchedule";
            this.radioButtonRecordSchedule.Size = new System.Drawing.Size(71, 16);
            this.radioButtonRecordSchedule.TabIndex = 25;
            this.radioButtonRecordSchedule.Text = "录像计划";
            this.radioButtonRecordSchedule.UseVisualStyleBackColor = true;
            this.radioButtonRecordSchedule.CheckedChanged += new System.EventHandler(this.radioButtonRecordSchedule_CheckedChanged);
            // 
            // tabControlStorage_Schedule
            // 
            this.tabControlStorage_Schedule.Controls.Add(this.tabPageStorage_Schedule);
            this.tabControlStorage_Schedule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlStorage_Schedule.Location = new System.Drawing.Point(0, 0);
            this.tabControlStorage_Schedule.Name = "tabControlStorage_Schedule";
            this.tabControlStorage_Schedule.SelectedIndex = 0;
            this.tabControlStorage_Schedule.Size = new System.Drawing.Size(883, 483);
            this.tabControlStorage_Schedule.TabIndex = 0;
            // 
            // PuConf_StorageSchedule
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlStorage_Schedule);
            this.Name = "PuConf_StorageSchedule";
            this.Size = new System.Drawing.Size(883, 483);
            this.tabPageStorage_Schedule.ResumeLayout(false);
            this.tabPageStorage_Schedule.PerformLayout();
            this.tabControlStorage_Schedule.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.TabPage tabPageStorage_Schedule;
        private System.Windows.Forms.TabControl tabControlStorage_Schedule;
        private System.Windows.Forms.RadioButton radioButtonSnapshotSchedule;
        private System.Windows.Forms.RadioButton radioButtonRecordSchedule;
        private System.Windows.Forms.CheckBox checkBoxRecordAudio;
        private System.Windows.Forms.DateTimePicker dateTimePicker_ValidBegin;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dateTimePicker_ValidEnd;
        private PuConf_TimeSlice puConf_TimeSlice_storageschedule;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox checkBoxBegin;
        private System.Windows.Forms.CheckBox checkBoxEnd;
    }
}
