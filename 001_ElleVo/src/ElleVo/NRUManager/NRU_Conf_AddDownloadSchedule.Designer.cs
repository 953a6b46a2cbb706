namespace ElleVo.NRUManager
{
    partial class NRU_Conf_AddDownloadSchedule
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NRU_Conf_AddDownloadSchedule));
            this.labelDownloadName = new System.Windows.Forms.Label();
            this.textBox_DownloadName = new System.Windows.Forms.TextBox();
            this.checkBox_DownloadRecord = new System.Windows.Forms.CheckBox();
            this.checkBox_DownloadPicture = new System.Windows.Forms.CheckBox();
            this.label_BeginTime = new System.Windows.Forms.Label();
            this.dateTimePicker_DownloadBeginTime = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_DownloadEndTime = new System.Windows.Forms.DateTimePicker();
            this.label_EndTime = new System.Windows.Forms.Label();
            this.textBoxSearchPu = new System.Windows.Forms.TextBox();
            this.buttonSearchPu = new System.Windows.Forms.Button();
            this.buttonRefreshPuList = new System.Windows.Forms.Button();
            this.checkBox_DownloadAll = new System.Windows.Forms.CheckBox();
            this.checkBox_NerverEnd = new System.Windows.Forms.CheckBox();
            this.imageListPu = new System.Windows.Forms.ImageList(this.components);
            this.labelDownloadNameFileType = new System.Windows.Forms.Label();
            this.labelDownloadNetType = new System.Windows.Forms.Label();
            this.checkBoxDTWifi = new System.Windows.Forms.CheckBox();
            this.checkBoxDTEthernet = new System.Windows.Forms.CheckBox();
            this.checkBoxDTRadio = new System.Windows.Forms.CheckBox();
            this.checkBox_DownloadAudio = new System.Windows.Forms.CheckBox();
            this.labelCancelSelectAll = new System.Windows.Forms.Label();
            this.labelSelectAll = new System.Windows.Forms.Label();
            this.treeViewPuList = new ElleVo.CustomControls.TriStateTreeView();
            this.puConf_TimeSlice_NRU_Download = new ElleVo.PUControlManager.PuConf_TimeSlice();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // labelDownloadName
            // 
            this.labelDownloadName.Location = new System.Drawing.Point(22, 24);
            this.labelDownloadName.Name = "labelDownloadName";
            this.labelDownloadName.Size = new System.Drawing.Size(116, 18);
            this.labelDownloadName.TabIndex = 0;
            this.labelDownloadName.Text = "下载计划名称:";
            // 
            // textBox_DownloadName
            // 
            this.textBox_DownloadName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.textBox_DownloadName.Location = new System.Drawing.Point(144, 21);
            this.textBox_DownloadName.Name = "textBox_DownloadName";
            this.textBox_DownloadName.Size = new System.Drawing.Size(184, 21);
            this.textBox_DownloadName.TabIndex = 1;
            // 
            // checkBox_DownloadRecord
            // 
            this.checkBox_DownloadRecord.AutoSize = true;
            this.checkBox_DownloadRecord.Location = new System.Drawing.Point(144, 52);
            this.checkBox_DownloadRecord.Name = "checkBox_DownloadRecord";
            this.checkBox_DownloadRecord.Size = new System.Drawing.Size(96, 16);
            this.checkBox_DownloadRecord.TabIndex = 2;
            this.checkBox_DownloadRecord.Text = "下载录像文件";
            this.checkBox_DownloadRecord.UseVisualStyleBackColor = true;
            this.checkBox_DownloadRecord.CheckedChanged += new System.EventHandler(this.checkBox_DownloadRecord_CheckedChanged);
            // 
            // checkBox_DownloadPicture
            // 
            this.checkBox_DownloadPicture.AutoSize = true;
            this.checkBox_DownloadPicture.Location = new System.Drawing.Point(277, 52);
            this.checkBox_DownloadPicture.Name = "checkBox_DownloadPicture";
            this.checkBox_DownloadPicture.Size = new System.Drawing.Size(96, 16);
            this.checkBox_DownloadPicture.TabIndex = 3;
            this.checkBox_DownloadPicture.Text = "下载图片文件";
            this.checkBox_DownloadPicture.UseVisualStyleBackColor = true;
            this.checkBox_DownloadPicture.CheckedChanged += new System.EventHandler(this.checkBox_DownloadPicture_CheckedChanged);
            // 
            // label_BeginTime
            // 
            this.label_BeginTime.Location = new System.Drawing.Point(22, 102);
            this.label_BeginTime.Name = "label_BeginTime";
            this.label_BeginTime.Size = new System.Drawing.Size(116, 18);
            this.label_BeginTime.TabIndex = 4;
            this.label_BeginTime.Text = "计划开始时间:";
            // 
            // dateTimePicker_DownloadBeginTime
            // 
            this.dateTimePicker_DownloadBeginTime.Checked = false;
            this.dateTimePicker_DownloadBeginTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dateTimePicker_DownloadBeginTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_DownloadBeginTime.Location = new System.Drawing.Point(144, 102);
            this.dateTimePicker_DownloadBeginTime.MaxDate = new System.DateTime(2049, 12, 31, 0, 0, 0, 0);
            this.dateTimePicker_DownloadBeginTime.MinDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
            this.dateTimePicker_DownloadBeginTime.Name = "dateTimePicker_DownloadBeginTime";
            this.dateTimePicker_DownloadBeginTime.ShowCheckBox = true;
            this.dateTimePicker_DownloadBeginTime.Size = new System.Drawing.Size(184, 21);
            this.dateTimePicker_DownloadBeginTime.TabIndex = 31;
            this.dateTimePicker_DownloadBeginTime.ValueChanged += new System.EventHandler(this.dateTimePicker_DownloadBeginTime_ValueChanged);
            // 
            // dateTimePicker_DownloadEndTime
            // 
            this.dateTimePicker_DownloadEndTime.Checked = false;
            this.dateTimePicker_DownloadEndTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dateTimePicker_DownloadEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_DownloadEndTime.Location = new System.Drawing.Point(560, 101);
            this.dateTimePicker_DownloadEndTime.MaxDate = new System.DateTime(2049, 12, 31, 0, 0, 0, 0);
            this.dateTimePicker_DownloadEndTime.MinDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
            this.dateTimePicker_DownloadEndTime.Name = "dateTimePicker_DownloadEndTime";
            this.dateTimePicker_DownloadEndTime.ShowCheckBox = true;
            this.dateTimePicker_DownloadEndTime.Size = new System.Drawing.Size(184, 21);
            this.dateTimePicker_DownloadEndTime.TabIndex = 33;
            this.dateTimePicker_DownloadEndTime.ValueChanged += new System.EventHandler(this.dateTimePicker_DownloadEndTime_ValueChanged);
            // 
            // label_EndTime
            // 
            this.label_EndTime.AutoSize = true;
            this.label_EndTime.Location = new System.Drawing.Point(471, 107);
            this.label_EndTime.Name = "label_EndTime";
            this.label_EndTime.Size = new System.Drawing.Size(83, 12);
            this.label_EndTime.TabIndex = 32;
            this.label_EndTime.Text = "计划结束时间:";
            // 
            // textBoxSearchPu
            // 
            this.textBoxSearchPu.Location = new System.Drawing.Point(24, 428);
            this.textBoxSearchPu.Name = "textBoxSearchPu";
            this.textBoxSearchPu.Size = new System.Drawing.Size(160, 21);
            this.textBoxSearchPu.TabIndex = 45;
            // 
            // buttonSearchPu
            // 
            this.buttonSearchPu.Location = new System.Drawing.Point(190, 426);
            this.buttonSearchPu.Name = "buttonSearchPu";
            this.buttonSearchPu.Size = new System.Drawing.Size(77, 23);
            this.buttonSearchPu.TabIndex = 44;
            this.buttonSearchPu.Text = "查找";
            this.buttonSearchPu.UseVisualStyleBackColor = true;
            this.buttonSearchPu.Click += new System.EventHandler(this.buttonSearchPu_Click);
            // 
            // buttonRefreshPuList
            // 
            this.buttonRefreshPuList.Location = new System.Drawing.Point(438, 427);
            this.buttonRefreshPuList.Name = "buttonRefreshPuList";
            this.buttonRefreshPuList.Size = new System.Drawing.Size(75, 23);
            this.buttonRefreshPuList.TabIndex = 43;
            this.buttonRefreshPuList.Text = "刷新";
            this.buttonRefreshPuList.UseVisualStyleBackColor = true;
            this.buttonRefreshPuList.Visible = false;
            this.buttonRefreshPuList.Click += new System.EventHandler(this.buttonRefreshPuList_Click);
            // 
            // checkBox_DownloadAll
            // 
            this.checkBox_DownloadAll.AutoSize = true;
            this.checkBox_DownloadAll.Location = new System.Drawing.Point(334, 107);
            this.checkBox_DownloadAll.Name = "checkBox_DownloadAll";
            this.checkBox_DownloadAll.Size = new System.Drawing.Size(120, 16);
            this.checkBox_DownloadAll.TabIndex = 2;
            this.checkBox_DownloadAll.Text = "下载所有历史文件";
            this.checkBox_DownloadAll.UseVisualStyleBackColor = true;
            this.checkBox_DownloadAll.CheckedChanged += new System.EventHandler(this.checkBox_DownloadAll_CheckedChanged);
            // 
            // checkBox_NerverEnd
            // 
            this.checkBox_NerverEnd.AutoSize = true;
            this.checkBox_NerverEnd.Location = new System.Drawing.Point(750, 103);
            this.checkBox_NerverEnd.Name = "checkBox_NerverEnd";
            this.checkBox_NerverEnd.Size = new System.Drawing.Size(72, 16);
            this.checkBox_NerverEnd.TabIndex = 2;
            this.checkBox_NerverEnd.Text = "永不结束";
            this.checkBox_NerverEnd.UseVisualStyleBackColor = true;
            this.checkBox_NerverEnd.CheckedChanged += new System.EventHandler(this.checkBox_NerverEnd_CheckedChanged);
            // 
            // imageListPu
            // 
            this.imageListPu.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListPu.ImageStream")));
            this.imageListPu.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListPu.Images.SetKeyName(0, "RecordTreePu.png");
            this.imageListPu.Images.SetKeyName(1, "DeviceOffline.png");
            this.imageListPu.Images.SetKeyName(2, "RecordTreeChannel.png");
            this.imageListPu.Images.SetKeyName(3, "ChannelOffline.png");
            this.imageListPu.Images.SetKeyName(4, "selected.bmp");
            this.imageListPu.Images.SetKeyName(5, "subselected.bmp");
            this.imageListPu.Images.SetKeyName(6, "unselected.bmp");
            // 
            // labelDownloadNameFileType
            // 
            this.labelDownloadNameFileType.Location = new System.Drawing.Point(22, 52);
            this.labelDownloadNameFileType.Name = "labelDownloadNameFileType";
            this.labelDownloadNameFileType.Size = new System.Drawing.Size(116, 16);
            this.labelDownloadNameFileType.TabIndex = 47;
            this.labelDownloadNameFileType.Text = "下载文件类型:";
            // 
            // labelDownloadNetType
            // 
            this.labelDownloadNetType.Location = new System.Drawing.Point(22, 80);
            this.labelDownloadNetType.Name = "labelDownloadNetType";
            this.labelDownloadNetType.Size = new System.Drawing.Size(116, 16);
            this.labelDownloadNetType.TabIndex = 48;
            this.labelDownloadNetType.Text = "下载网络环境:";
            // 
            // checkBoxDTWifi
            // 
            this.checkBoxDTWifi.AutoSize = true;
            this.checkBoxDTWifi.Location = new System.Drawing.Point(231, 80);
            this.checkBoxDTWifi.Name = "checkBoxDTWifi";
            this.checkBoxDTWifi.Size = new System.Drawing.Size(48, 16);
            this.checkBoxDTWifi.TabIndex = 50;
            this.checkBoxDTWifi.Text = "WiFi";
            this.checkBoxDTWifi.UseVisualStyleBackColor = true;
            this.checkBoxDTWifi.CheckedChanged += new System.EventHandler(this.checkBoxDTEthernet_CheckedChanged);
            // 
            // checkBoxDTEthernet
            // 
            this.checkBoxDTEthernet.AutoSize = true;
            this.checkBoxDTEthernet.Location = new System.Drawing.Point(144, 80);
            this.checkBoxDTEthernet.Name = "checkBoxDTEthernet";
            this.checkBoxDTEthernet.Size = new System.Drawing.Size(60, 16);
            this.checkBoxDTEthernet.TabIndex = 49;
            this.checkBoxDTEthernet.Text = "以太网";
            this.checkBoxDTEthernet.UseVisualStyleBackColor = true;
            this.checkBoxDTEthernet.CheckedChanged += new System.EventHandler(this.checkBoxDTEthernet_CheckedChanged);
            // 
            // checkBoxDTRadio
            // 
            this.checkBoxDTRadio.AutoSize = true;
            this.checkBoxDTRadio.Location = new System.Drawing.Point(306, 80);
            this.checkBoxDTRadio.Name = "checkBoxDTRadio";
            this.checkBoxDTRadio.Size = new System.Drawing.Size(48, 16);
            this.checkBoxDTRadio.TabIndex = 51;
            this.checkBoxDTRadio.Text = "无线";
            this.checkBoxDTRadio.UseVisualStyleBackColor = true;
            this.checkBoxDTRadio.CheckedChanged += new System.EventHandler(this.checkBoxDTEthernet_CheckedChanged);
            // 
            // checkBox_DownloadAudio
            // 
            this.checkBox_DownloadAudio.AutoSize = true;
            this.checkBox_DownloadAudio.Location = new System.Drawing.Point(402, 52);
            this.checkBox_DownloadAudio.Name = "checkBox_DownloadAudio";
            this.checkBox_DownloadAudio.Size = new System.Drawing.Size(96, 16);
            this.checkBox_DownloadAudio.TabIndex = 3;
            this.checkBox_DownloadAudio.Text = "下载音频文件";
            this.checkBox_DownloadAudio.UseVisualStyleBackColor = true;
            this.checkBox_DownloadAudio.CheckedChanged += new System.EventHandler(this.checkBox_DownloadAudio_CheckedChanged);
            // 
            // labelCancelSelectAll
            // 
            this.labelCancelSelectAll.AutoSize = true;
            this.labelCancelSelectAll.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelCancelSelectAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelCancelSelectAll.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelCancelSelectAll.Location = new System.Drawing.Point(391, 431);
            this.labelCancelSelectAll.Name = "labelCancelSelectAll";
            this.labelCancelSelectAll.Size = new System.Drawing.Size(43, 14);
            this.labelCancelSelectAll.TabIndex = 53;
            this.labelCancelSelectAll.Text = "全不选";
            this.labelCancelSelectAll.Click += new System.EventHandler(this.labelCancelSelectAll_Click);
            // 
            // labelSelectAll
            // 
            this.labelSelectAll.AutoSize = true;
            this.labelSelectAll.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelSelectAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelSelectAll.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelSelectAll.Location = new System.Drawing.Point(291, 432);
            this.labelSelectAll.Name = "labelSelectAll";
            this.labelSelectAll.Size = new System.Drawing.Size(31, 14);
            this.labelSelectAll.TabIndex = 52;
            this.labelSelectAll.Text = "全选";
            this.labelSelectAll.Click += new System.EventHandler(this.labelSelectAll_Click);
            // 
            // treeViewPuList
            // 
            this.treeViewPuList.CheckBoxes = true;
            this.treeViewPuList.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeViewPuList.HideSelection = false;
            this.treeViewPuList.ImageIndex = 0;
            this.treeViewPuList.ImageList = this.imageListPu;
            this.treeViewPuList.Location = new System.Drawing.Point(24, 455);
            this.treeViewPuList.MinimumSize = new System.Drawing.Size(200, 200);
            this.treeViewPuList.Name = "treeViewPuList";
            this.treeViewPuList.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.treeViewPuList.SelectedImageIndex = 0;
            this.treeViewPuList.Size = new System.Drawing.Size(377, 342);
            this.treeViewPuList.TabIndex = 46;
            this.treeViewPuList.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeViewPuList_DrawNode);
            // 
            // puConf_TimeSlice_NRU_Download
            // 
            this.puConf_TimeSlice_NRU_Download.Location = new System.Drawing.Point(24, 129);
            this.puConf_TimeSlice_NRU_Download.Name = "puConf_TimeSlice_NRU_Download";
            this.puConf_TimeSlice_NRU_Download.Size = new System.Drawing.Size(770, 288);
            this.puConf_TimeSlice_NRU_Download.TabIndex = 40;
            // 
            // NRU_Conf_AddDownloadSchedule
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(800, 600);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.puConf_TimeSlice_NRU_Download);
            this.Controls.Add(this.labelCancelSelectAll);
            this.Controls.Add(this.labelSelectAll);
            this.Controls.Add(this.checkBoxDTRadio);
            this.Controls.Add(this.checkBoxDTWifi);
            this.Controls.Add(this.checkBoxDTEthernet);
            this.Controls.Add(this.labelDownloadNetType);
            this.Controls.Add(this.labelDownloadNameFileType);
            this.Controls.Add(this.treeViewPuList);
            this.Controls.Add(this.textBoxSearchPu);
            this.Controls.Add(this.buttonSearchPu);
            this.Controls.Add(this.buttonRefreshPuList);
            this.Controls.Add(this.dateTimePicker_DownloadEndTime);
            this.Controls.Add(this.label_EndTime);
            this.Controls.Add(this.dateTimePicker_DownloadBeginTime);
            this.Controls.Add(this.label_BeginTime);
            this.Controls.Add(this.checkBox_DownloadAudio);
            this.Controls.Add(this.checkBox_DownloadPicture);
            this.Controls.Add(this.checkBox_NerverEnd);
            this.Controls.Add(this.checkBox_DownloadAll);
            this.Controls.Add(this.checkBox_DownloadRecord);
            this.Controls.Add(this.textBox_DownloadName);
            this.Controls.Add(this.labelDownloadName);
            this.Name = "NRU_Conf_AddDownloadSchedule";
            this.Size = new System.Drawing.Size(861, 820);
            this.Load += new System.EventHandler(this.NRU_Conf_AddDownloadSchedule_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelDownloadName;
        private System.Windows.Forms.TextBox textBox_DownloadName;
        private System.Windows.Forms.CheckBox checkBox_DownloadRecord;
        private System.Windows.Forms.CheckBox checkBox_DownloadPicture;
        private System.Windows.Forms.Label label_BeginTime;
        private System.Windows.Forms.DateTimePicker dateTimePicker_DownloadBeginTime;
        private System.Windows.Forms.DateTimePicker dateTimePicker_DownloadEndTime;
        private System.Windows.Forms.Label label_EndTime;
        private System.Windows.Forms.TextBox textBoxSearchPu;
        private System.Windows.Forms.Button buttonSearchPu;
        private System.Windows.Forms.Button buttonRefreshPuList;
        private ElleVo.CustomControls.TriStateTreeView treeViewPuList;
        private System.Windows.Forms.CheckBox checkBox_DownloadAll;
        private System.Windows.Forms.CheckBox checkBox_NerverEnd;
        private System.Windows.Forms.ImageList imageListPu;
        private System.Windows.Forms.Label labelDownloadNameFileType;
        private System.Windows.Forms.Label labelDownloadNetType;
        private System.Windows.Forms.CheckBox checkBoxDTWifi;
        private System.Windows.Forms.CheckBox checkBoxDTEthernet;
        private System.Windows.Forms.CheckBox checkBoxDTRadio;
        private System.Windows.Forms.CheckBox checkBox_DownloadAudio;
        private System.Windows.Forms.Label labelCancelSelectAll;
        private System.Windows.Forms.Label labelSelectAll;
        private ElleVo.PUControlManager.PuConf_TimeSlice puConf_TimeSlice_NRU_Download;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
