namespace EvneTra
{
    partial class VideoReviewControl
    {
        #region 组件设计器生成的代码
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStripSession = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.VideoReview_SessionMenu_Refresh = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_SessionMenu_Attribute = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_SessionMenu_CollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_SessionMenu_ExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_SessionMenu_CreatePuFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripPuNode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.VideoReview_PUMenu_SpeakCtrl = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_PUMenu_Propaganda = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_PUMenu_GetPuChannelInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_PUMenu_MovePu2Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_PUMenu_RemoveFromFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiPuSoundRecordBegin = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPuSoundRecordEnd = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripPuFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.VideoReview_PUGroupMenu_AddPuFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_PUGroupMenu_RenamePuFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_PUGroupMenu_DelPuFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripChannel = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.VideoReview_ChannelMenu_TransportCtrl = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_BothAV = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_OnlyVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_OnlyAudio = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_Capture = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_PuCaptureBegin = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_PuCaptureStop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.VideoReview_ChannelMenu_NRUCaptureStart = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_NRUCaptureStop = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_RemoteRecord = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_PuRecordBegin = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_PuRecordEnd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.VideoReview_ChannelMenu_BvRecordBegin = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_BvRecordEnd = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_SoundRecord = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_BvSoundRecordBegin = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoReview_ChannelMenu_BvSoundRecordEnd = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripUserAgent = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemOpenDialog = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_BothAV = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_OnlyVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_OnlyAudio = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTalk = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPropaganda = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipVideoReviewControl = new System.Windows.Forms.ToolTip(this.components);
            this.imageListGroupUser = new System.Windows.Forms.ImageList(this.components);
            this.splitContainerVideoReview = new System.Windows.Forms.SplitContainer();
            this.tabControlPuList = new System.Windows.Forms.TabControl();
            this.LocalGroup = new System.Windows.Forms.TabPage();
            this.treeViewVideo = new ElleVo.TreeViewScroll();
            this.panel_Search_Sort = new System.Windows.Forms.Panel();
            this.m_findTreeNode = new SelraRix.SearchTree();
            this.panel_loadPuList = new System.Windows.Forms.Panel();
            this.loadPuListControl = new SelraRix.LoadPuList();
            this.RemotePuGroup = new System.Windows.Forms.TabPage();
            this.PersonnalGroup = new System.Windows.Forms.TabPage();
            this.treeViewPersonnalList = new System.Windows.Forms.TreeView();
            this.tabControlVideoReview = new System.Windows.Forms.TabControl();
            this.buttonCollapse = new System.Windows.Forms.Button();
            this.PTZ_PTZControl = new System.Windows.Forms.TabPage();
            this.m_cameraMoveCtrl = new SelraRix.CameraMoveCtrl();
            this.PTZ_PresetCruise = new System.Windows.Forms.TabPage();
            this.comboBoxPTZPresetPoint = new System.Windows.Forms.ComboBox();
            this.PTZ_PresetCruise_GotoPreset = new System.Windows.Forms.Button();
            this.comboBoxPTZCruiseRoute = new System.Windows.Forms.ComboBox();
            this.PTZ_PresetCruise_BeganToCruise = new System.Windows.Forms.Button();
            this.tabPage_AUX = new System.Windows.Forms.TabPage();
            this.label_AUX0 = new System.Windows.Forms.Label();
            this.button_AUX0_Start = new System.Windows.Forms.Button();
            this.button_AUX0_Stop = new System.Windows.Forms.Button();
            this.label_AUX1 = new System.Windows.Forms.Label();
            this.button_AUX1_Start = new System.Windows.Forms.Button();
            this.button_AUX1_Stop = new System.Windows.Forms.Button();
            this.label_AUX2 = new System.Windows.Forms.Label();
            this.button_AUX2_Start = new System.Windows.Forms.Button();
            this.button_AUX2_Stop = new System.Windows.Forms.Button();
            this.label_AUX3 = new System.Windows.Forms.Label();
            this.button_AUX3_Start = new System.Windows.Forms.Button();
            this.button_AUX3_Stop = new System.Windows.Forms.Button();
            this.ViewGroup = new System.Windows.Forms.TabPage();
            this.comboBoxReviewGroup = new System.Windows.Forms.ComboBox();
            this.ViewGroup_Apply = new System.Windows.Forms.Button();
            this.ViewGroup_Create = new System.Windows.Forms.Button();
            this.ViewGroup_Delete = new System.Windows.Forms.Button();
            this.ViewGroup_CreateDesc = new System.Windows.Forms.Label();
            this.checkBoxIsCycle = new System.Windows.Forms.CheckBox();
            this.labelCycleTime = new System.Windows.Forms.Label();
            this.numericUpDownCycleTime = new System.Windows.Forms.NumericUpDown();
            this.labelSecond = new System.Windows.Forms.Label();
            this.labelTotalTime = new System.Windows.Forms.Label();
            this.numericUpDownTotalTime = new System.Windows.Forms.NumericUpDown();
            this.labelSecond2 = new System.Windows.Forms.Label();
            this.labelTotalTimeTip = new System.Windows.Forms.Label();
            this.ViewGroup_CycleVideo = new System.Windows.Forms.Button();
            this.tabPageAlertOutSet = new System.Windows.Forms.TabPage();
            this.labelCurrentPu = new System.Windows.Forms.Label();
            this.labelDisplay = new System.Windows.Forms.Label();
            this.comboBoxAlertOut = new System.Windows.Forms.ComboBox();
            this.alertOutListViewAlert = new EvneTra.AlertOutListView();
            this.labelResult = new System.Windows.Forms.Label();
            this.tabPageVideoParam = new System.Windows.Forms.TabPage();
            this.m_tablayout_collection = new System.Windows.Forms.TableLayoutPanel();
            this.m_lab_lighteness = new System.Windows.Forms.Label();
            this.m_tb_lighteness = new System.Windows.Forms.TrackBar();
            this.m_lab_lighteness_value = new System.Windows.Forms.Label();
            this.m_lab_contrast = new System.Windows.Forms.Label();
            this.m_tb_contrast = new System.Windows.Forms.TrackBar();
            this.m_lab_contrast_value = new System.Windows.Forms.Label();
            this.m_lab_saturation = new System.Windows.Forms.Label();
            this.m_tb_saturation = new System.Windows.Forms.TrackBar();
            this.m_lab_saturation_value = new System.Windows.Forms.Label();
            this.m_lab_rgb = new System.Windows.Forms.Label();
            this.m_tb_hue = new System.Windows.Forms.TrackBar();
            this.m_lab_rgb_value = new System.Windows.Forms.Label();
            this.btn_VideoParamApply = new System.Windows.Forms.Button();
            this.pictureBoxApply = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // contextMenuStripSession
            // 
            this.contextMenuStripSession.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VideoReview_SessionMenu_Refresh,
            this.VideoReview_SessionMenu_Attribute,
            this.VideoReview_SessionMenu_CollapseAll,
            this.VideoReview_SessionMenu_ExpandAll,
            this.VideoReview_SessionMenu_CreatePuFolder});
            this.contextMenuStripSession.Name = "contextMenuStripSession";
            // 
            // VideoReview_SessionMenu_Refresh
            // 
            this.VideoReview_SessionMenu_Refresh.Name = "VideoReview_SessionMenu_Refresh";
            this.VideoReview_SessionMenu_Refresh.Text = "刷新";
            this.VideoReview_SessionMenu_Refresh.Click += new System.EventHandler(this.stripMenuItemRefresh_Click);
            // 
            // VideoReview_SessionMenu_Attribute
            // 
            this.VideoReview_SessionMenu_Attribute.Name = "VideoReview_SessionMenu_Attribute";
            this.VideoReview_SessionMenu_Attribute.Text = "属性";
            // 
            // VideoReview_SessionMenu_CollapseAll
            // 
            this.VideoReview_SessionMenu_CollapseAll.Name = "VideoReview_SessionMenu_CollapseAll";
            this.VideoReview_SessionMenu_CollapseAll.Text = "全部折叠";
            this.VideoReview_SessionMenu_CollapseAll.Click += new System.EventHandler(this.toolStripMenuItemCollapseAll_Click);
            // 
            // VideoReview_SessionMenu_ExpandAll
            // 
            this.VideoReview_SessionMenu_ExpandAll.Name = "VideoReview_SessionMenu_ExpandAll";
            this.VideoReview_SessionMenu_ExpandAll.Text = "全部展开";
            this.VideoReview_SessionMenu_ExpandAll.Click += new System.EventHandler(this.toolStripMenuItemExpandAll_Click);
            // 
            // VideoReview_SessionMenu_CreatePuFolder
            // 
            this.VideoReview_SessionMenu_CreatePuFolder.Name = "VideoReview_SessionMenu_CreatePuFolder";
            this.VideoReview_SessionMenu_CreatePuFolder.Text = "新建文件夹";
            this.VideoReview_SessionMenu_CreatePuFolder.Click += new System.EventHandler(this.toolStripMenuItemCreatePuFolder_Click);
            // 
            // contextMenuStripPuNode
            // 
            this.contextMenuStripPuNode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VideoReview_PUMenu_SpeakCtrl,
            this.VideoReview_PUMenu_Propaganda,
            this.VideoReview_PUMenu_GetPuChannelInfo,
            this.VideoReview_PUMenu_MovePu2Folder,
            this.VideoReview_PUMenu_RemoveFromFolder});
            this.contextMenuStripPuNode.Name = "contextMenuStripPuNode";
            // 
            // VideoReview_PUMenu_SpeakCtrl
            // 
            this.VideoReview_PUMenu_SpeakCtrl.Name = "VideoReview_PUMenu_SpeakCtrl";
            this.VideoReview_PUMenu_SpeakCtrl.Text = "对讲";
            this.VideoReview_PUMenu_SpeakCtrl.Click += new System.EventHandler(this.stripMenuItemSpeakCtrl_Click);
            // 
            // VideoReview_PUMenu_Propaganda
            // 
            this.VideoReview_PUMenu_Propaganda.Name = "VideoReview_PUMenu_Propaganda";
            this.VideoReview_PUMenu_Propaganda.Text = "广播";
            this.VideoReview_PUMenu_Propaganda.Click += new System.EventHandler(this.stripMenuItemPropagandaCtr);
            // 
            // VideoReview_PUMenu_GetPuChannelInfo
            // 
            this.VideoReview_PUMenu_GetPuChannelInfo.Name = "VideoReview_PUMenu_GetPuChannelInfo";
            this.VideoReview_PUMenu_GetPuChannelInfo.Text = "刷新通道";
            this.VideoReview_PUMenu_GetPuChannelInfo.Click += new System.EventHandler(this.toolStripMenuItemGetPuChannelInfo_Click);
            // 
            // VideoReview_PUMenu_MovePu2Folder
            // 
            this.VideoReview_PUMenu_MovePu2Folder.Name = "VideoReview_PUMenu_MovePu2Folder";
            this.VideoReview_PUMenu_MovePu2Folder.Text = "移动到文件夹";
            // 
            // VideoReview_PUMenu_RemoveFromFolder
            // 
            this.VideoReview_PUMenu_RemoveFromFolder.Name = "VideoReview_PUMenu_RemoveFromFolder";
            this.VideoReview_PUMenu_RemoveFromFolder.Text = "从文件夹移除";
            this.VideoReview_PUMenu_RemoveFromFolder.Click += new System.EventHandler(this.toolStripMenuItemRemoveFromFolder_Click);
            // 
            // tsmiPuSoundRecordBegin
            // 
            this.tsmiPuSoundRecordBegin.Name = "tsmiPuSoundRecordBegin";
            this.tsmiPuSoundRecordBegin.Text = "启动设备远程录音";
            this.tsmiPuSoundRecordBegin.Click += new System.EventHandler(this.tsmiPuSoundRecord_Click);
            // 
            // tsmiPuSoundRecordEnd
            // 
            this.tsmiPuSoundRecordEnd.Name = "tsmiPuSoundRecordEnd";
            this.tsmiPuSoundRecordEnd.Text = "停止设备远程录音";
            this.tsmiPuSoundRecordEnd.Click += new System.EventHandler(this.tsmiPuSoundRecord_Click);
            // 
            // contextMenuStripPuFolder
            // 
            this.contextMenuStripPuFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VideoReview_PUGroupMenu_AddPuFolder,
            this.VideoReview_PUGroupMenu_RenamePuFolder,
            this.VideoReview_PUGroupMenu_DelPuFolder});
            this.contextMenuStripPuFolder.Name = "contextMenuStripPuFolder";
            // 
            // VideoReview_PUGroupMenu_AddPuFolder
            // 
            this.VideoReview_PUGroupMenu_AddPuFolder.Name = "VideoReview_PUGroupMenu_AddPuFolder";
            this.VideoReview_PUGroupMenu_AddPuFolder.Text = "新建文件夹";
            this.VideoReview_PUGroupMenu_AddPuFolder.Click += new System.EventHandler(this.VideoReview_PUGroupMenu_AddPuFolder_Click);
            // 
            // VideoReview_PUGroupMenu_RenamePuFolder
            // 
            this.VideoReview_PUGroupMenu_RenamePuFolder.Name = "VideoReview_PUGroupMenu_RenamePuFolder";
            this.VideoReview_PUGroupMenu_RenamePuFolder.Text = "重命名";
            this.VideoReview_PUGroupMenu_RenamePuFolder.Click += new System.EventHandler(this.toolStripMenuItemRenamePuFolder_Click);
            // 
            // VideoReview_PUGroupMenu_DelPuFolder
            // 
            this.VideoReview_PUGroupMenu_DelPuFolder.Name = "VideoReview_PUGroupMenu_DelPuFolder";
            this.VideoReview_PUGroupMenu_DelPuFolder.Text = "删除文件夹";
            this.VideoReview_PUGroupMenu_DelPuFolder.Click += new System.EventHandler(this.toolStripMenuItemDelPuFolder_Click);
            // 
            // contextMenuStripChannel
            // 
            this.contextMenuStripChannel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VideoReview_ChannelMenu_TransportCtrl,
            this.VideoReview_ChannelMenu_BothAV,
            this.VideoReview_ChannelMenu_OnlyVideo,
            this.VideoReview_ChannelMenu_OnlyAudio,
            this.VideoReview_ChannelMenu_Capture,
            this.VideoReview_ChannelMenu_RemoteRecord,
            this.VideoReview_ChannelMenu_SoundRecord});
            this.contextMenuStripChannel.Name = "contextMenuStripChannel";
            // 
            // VideoReview_ChannelMenu_TransportCtrl
            // 
            this.VideoReview_ChannelMenu_TransportCtrl.Name = "VideoReview_ChannelMenu_TransportCtrl";
            this.VideoReview_ChannelMenu_TransportCtrl.Text = "打开/关闭视频";
            this.VideoReview_ChannelMenu_TransportCtrl.Click += new System.EventHandler(this.stripMenuItemTransportCtrl_Click);
            // 
            // VideoReview_ChannelMenu_BothAV
            // 
            this.VideoReview_ChannelMenu_BothAV.Name = "VideoReview_ChannelMenu_BothAV";
            this.VideoReview_ChannelMenu_BothAV.Text = "音视频";
            this.VideoReview_ChannelMenu_BothAV.Click += new System.EventHandler(this.toolStripMenuItemBothAV_Click);
            // 
            // VideoReview_ChannelMenu_OnlyVideo
            // 
            this.VideoReview_ChannelMenu_OnlyVideo.Name = "VideoReview_ChannelMenu_OnlyVideo";
            this.VideoReview_ChannelMenu_OnlyVideo.Text = "仅视频";
            this.VideoReview_ChannelMenu_OnlyVideo.Click += new System.EventHandler(this.toolStripMenuItemOnlyVideo_Click);
            // 
            // VideoReview_ChannelMenu_OnlyAudio
            // 
            this.VideoReview_ChannelMenu_OnlyAudio.Name = "VideoReview_ChannelMenu_OnlyAudio";
            this.VideoReview_ChannelMenu_OnlyAudio.Text = "仅音频";
            this.VideoReview_ChannelMenu_OnlyAudio.Click += new System.EventHandler(this.toolStripMenuItemOnlyAudio_Click);
            // 
            // VideoReview_ChannelMenu_Capture
            // 
            this.VideoReview_ChannelMenu_Capture.Name = "VideoReview_ChannelMenu_Capture";
            this.VideoReview_ChannelMenu_Capture.Text = "抓拍";
            this.VideoReview_ChannelMenu_Capture.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VideoReview_ChannelMenu_PuCaptureBegin,
            this.VideoReview_ChannelMenu_PuCaptureStop,
            this.toolStripSeparator1,
            this.VideoReview_ChannelMenu_NRUCaptureStart,
            this.VideoReview_ChannelMenu_NRUCaptureStop});
            // 
            // VideoReview_ChannelMenu_PuCaptureBegin
            // 
            this.VideoReview_ChannelMenu_PuCaptureBegin.Name = "VideoReview_ChannelMenu_PuCaptureBegin";
            this.VideoReview_ChannelMenu_PuCaptureBegin.Text = "设备抓拍开始";
            this.VideoReview_ChannelMenu_PuCaptureBegin.Click += new System.EventHandler(this.toolStripMenuItemPuCaptureBegin_Click);
            // 
            // VideoReview_ChannelMenu_PuCaptureStop
            // 
            this.VideoReview_ChannelMenu_PuCaptureStop.Name = "VideoReview_ChannelMenu_PuCaptureStop";
            this.VideoReview_ChannelMenu_PuCaptureStop.Text = "设备抓拍停止";
            this.VideoReview_ChannelMenu_PuCaptureStop.Click += new System.EventHandler(this.toolStripMenuItemPuCaptureStop_Click);
            // 
            // VideoReview_ChannelMenu_NRUCaptureStart
            // 
            this.VideoReview_ChannelMenu_NRUCaptureStart.Name = "VideoReview_ChannelMenu_NRUCaptureStart";
            this.VideoReview_ChannelMenu_NRUCaptureStart.Text = "存储服务器抓拍开始";
            this.VideoReview_ChannelMenu_NRUCaptureStart.Click += new System.EventHandler(this.toolStripMenuItemNRUCaptureStart_Click);
            // 
            // VideoReview_ChannelMenu_NRUCaptureStop
            // 
            this.VideoReview_ChannelMenu_NRUCaptureStop.Name = "VideoReview_ChannelMenu_NRUCaptureStop";
            this.VideoReview_ChannelMenu_NRUCaptureStop.Text = "存储服务器抓拍停止";
            this.VideoReview_ChannelMenu_NRUCaptureStop.Click += new System.EventHandler(this.toolStripMenuItemNRUCaptureStop_Click);
            // 
            // VideoReview_ChannelMenu_RemoteRecord
            // 
            this.VideoReview_ChannelMenu_RemoteRecord.Name = "VideoReview_ChannelMenu_RemoteRecord";
            this.VideoReview_ChannelMenu_RemoteRecord.Text = "远程录像";
            this.VideoReview_ChannelMenu_RemoteRecord.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VideoReview_ChannelMenu_PuRecordBegin,
            this.VideoReview_ChannelMenu_PuRecordEnd,
            this.toolStripSeparator2,
            this.VideoReview_ChannelMenu_BvRecordBegin,
            this.VideoReview_ChannelMenu_BvRecordEnd});
            // 
            // VideoReview_ChannelMenu_PuRecordBegin
            // 
            this.VideoReview_ChannelMenu_PuRecordBegin.Name = "VideoReview_ChannelMenu_PuRecordBegin";
            this.VideoReview_ChannelMenu_PuRecordBegin.Text = "设备录像开始";
            this.VideoReview_ChannelMenu_PuRecordBegin.Click += new System.EventHandler(this.VideoReview_ChannelMenu_RemoteRecord_Click);
            // 
            // VideoReview_ChannelMenu_PuRecordEnd
            // 
            this.VideoReview_ChannelMenu_PuRecordEnd.Name = "VideoReview_ChannelMenu_PuRecordEnd";
            this.VideoReview_ChannelMenu_PuRecordEnd.Text = "设备录像停止";
            this.VideoReview_ChannelMenu_PuRecordEnd.Click += new System.EventHandler(this.VideoReview_ChannelMenu_RemoteRecord_Click);
            // 
            // VideoReview_ChannelMenu_BvRecordBegin
            // 
            this.VideoReview_ChannelMenu_BvRecordBegin.Name = "VideoReview_ChannelMenu_BvRecordBegin";
            this.VideoReview_ChannelMenu_BvRecordBegin.Text = "存储服务器录像开始";
            this.VideoReview_ChannelMenu_BvRecordBegin.Click += new System.EventHandler(this.VideoReview_ChannelMenu_RemoteRecord_Click);
            // 
            // VideoReview_ChannelMenu_BvRecordEnd
            // 
            this.VideoReview_ChannelMenu_BvRecordEnd.Name = "VideoReview_ChannelMenu_BvRecordEnd";
            this.VideoReview_ChannelMenu_BvRecordEnd.Text = "存储服务器录像停止";
            this.VideoReview_ChannelMenu_BvRecordEnd.Click += new System.EventHandler(this.VideoReview_ChannelMenu_RemoteRecord_Click);
            // 
            // VideoReview_ChannelMenu_SoundRecord
            // 
            this.VideoReview_ChannelMenu_SoundRecord.Name = "VideoReview_ChannelMenu_SoundRecord";
            this.VideoReview_ChannelMenu_SoundRecord.Text = "远程录音";
            this.VideoReview_ChannelMenu_SoundRecord.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiPuSoundRecordBegin,
            this.tsmiPuSoundRecordEnd,
            this.toolStripSeparator3,
            this.VideoReview_ChannelMenu_BvSoundRecordBegin,
            this.VideoReview_ChannelMenu_BvSoundRecordEnd});
            // 
            // VideoReview_ChannelMenu_BvSoundRecordBegin
            // 
            this.VideoReview_ChannelMenu_BvSoundRecordBegin.Name = "VideoReview_ChannelMenu_BvSoundRecordBegin";
            this.VideoReview_ChannelMenu_BvSoundRecordBegin.Text = "存储服务器录音开始";
            this.VideoReview_ChannelMenu_BvSoundRecordBegin.Click += new System.EventHandler(this.VideoReview_ChannelMenu_RemoteSoundRecord_Click);
            // 
            // VideoReview_ChannelMenu_BvSoundRecordEnd
            // 
            this.VideoReview_ChannelMenu_BvSoundRecordEnd.Name = "VideoReview_ChannelMenu_BvSoundRecordEnd";
            this.VideoReview_ChannelMenu_BvSoundRecordEnd.Text = "存储服务器录音停止";
            this.VideoReview_ChannelMenu_BvSoundRecordEnd.Click += new System.EventHandler(this.VideoReview_ChannelMenu_RemoteSoundRecord_Click);
            // 
            // contextMenuStripUserAgent
            // 
            this.contextMenuStripUserAgent.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemOpenDialog,
            this.ToolStripMenuItemTalk,
            this.toolStripMenuItemPropaganda});
            this.contextMenuStripUserAgent.Name = "contextMenuStripUserAgent";
            // 
            // ToolStripMenuItemOpenDialog
            // 
            this.ToolStripMenuItemOpenDialog.Name = "ToolStripMenuItemOpenDialog";
            this.ToolStripMenuItemOpenDialog.Text = "打开";
            this.ToolStripMenuItemOpenDialog.Click += new System.EventHandler(this.ToolStripMenuItemOpenDialog_Click);
            this.ToolStripMenuItemOpenDialog.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_BothAV,
            this.ToolStripMenuItem_OnlyVideo,
            this.ToolStripMenuItem_OnlyAudio});
            // 
            // ToolStripMenuItem_BothAV
            // 
            this.ToolStripMenuItem_BothAV.Name = "ToolStripMenuItem_BothAV";
            this.ToolStripMenuItem_BothAV.Text = "音视频";
            this.ToolStripMenuItem_BothAV.Click += new System.EventHandler(this.ToolStripMenuItem_BothAV_Click);
            // 
            // ToolStripMenuItem_OnlyVideo
            // 
            this.ToolStripMenuItem_OnlyVideo.Name = "ToolStripMenuItem_OnlyVideo";
            this.ToolStripMenuItem_OnlyVideo.Text = "仅视频";
            this.ToolStripMenuItem_OnlyVideo.Click += new System.EventHandler(this.ToolStripMenuItem_OnlyVideo_Click);
            // 
            // ToolStripMenuItem_OnlyAudio
            // 
            this.ToolStripMenuItem_OnlyAudio.Name = "ToolStripMenuItem_OnlyAudio";
            this.ToolStripMenuItem_OnlyAudio.Text = "仅音频";
            this.ToolStripMenuItem_OnlyAudio.Click += new System.EventHandler(this.ToolStripMenuItem_OnlyAudio_Click);
            // 
            // ToolStripMenuItemTalk
            // 
            this.ToolStripMenuItemTalk.Name = "ToolStripMenuItemTalk";
            this.ToolStripMenuItemTalk.Text = "对讲";
            this.ToolStripMenuItemTalk.Click += new System.EventHandler(this.ToolStripMenuItemTalk_Click);
            // 
            // toolStripMenuItemPropaganda
            // 
            this.toolStripMenuItemPropaganda.Name = "toolStripMenuItemPropaganda";
            this.toolStripMenuItemPropaganda.Text = "广播";
            this.toolStripMenuItemPropaganda.Click += new System.EventHandler(this.toolStripMenuItemPropaganda_Click);
            // 
            // toolTipVideoReviewControl
            // 
            // 
            // imageListGroupUser
            // 
            this.imageListGroupUser.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListGroupUser.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // splitContainerVideoReview
            // 
            this.splitContainerVideoReview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerVideoReview.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerVideoReview.SplitterDistance = 420;
            this.splitContainerVideoReview.Name = "splitContainerVideoReview";
            // 
            // tabControlPuList
            // 
            this.tabControlPuList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPuList.Name = "tabControlPuList";
            this.tabControlPuList.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControlPuList_Selected);
            this.splitContainerVideoReview.Panel1.Controls.Add(this.tabControlPuList);
            // 
            // LocalGroup
            // 
            this.LocalGroup.UseVisualStyleBackColor = true;
            this.LocalGroup.Text = "本地分组";
            this.LocalGroup.Name = "LocalGroup";
            this.tabControlPuList.Controls.Add(this.LocalGroup);
            // 
            // treeViewVideo
            // 
            this.treeViewVideo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewVideo.AllowDrop = true;
            this.treeViewVideo.HideSelection = false;
            this.treeViewVideo.LabelEdit = false;
            this.treeViewVideo.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeViewVideo.Name = "treeViewVideo";
            this.treeViewVideo.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewVideo_AfterLabelEdit);
            this.treeViewVideo.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewVideo_AfterSelect);
            this.treeViewVideo.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewVideo_BeforeCollapse);
            this.treeViewVideo.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewVideo_BeforeExpand);
            this.treeViewVideo.DoubleClick += new System.EventHandler(this.treeViewVideo_DoubleClick);
            this.treeViewVideo.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewVideo_DragOver);
            this.treeViewVideo.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeViewVideo_DrawNode);
            this.treeViewVideo.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewVideo_ItemDrag);
            this.treeViewVideo.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewVideo_NodeMouseClick);
            this.treeViewVideo.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewVideo_NodeMouseDoubleClick);
            this.LocalGroup.Controls.Add(this.treeViewVideo);
            // 
            // panel_Search_Sort
            // 
            this.panel_Search_Sort.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_Search_Sort.Size = new System.Drawing.Size(280, 30);
            this.panel_Search_Sort.Name = "panel_Search_Sort";
            this.splitContainerVideoReview.Panel1.Controls.Add(this.panel_Search_Sort);
            // 
            // m_findTreeNode
            // 
            this.m_findTreeNode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_findTreeNode.Name = "m_findTreeNode";
            this.panel_Search_Sort.Controls.Add(this.m_findTreeNode);
            // 
            // panel_loadPuList
            // 
            this.panel_loadPuList.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel_loadPuList.Size = new System.Drawing.Size(280, 50);
            this.panel_loadPuList.Name = "panel_loadPuList";
            this.splitContainerVideoReview.Panel1.Controls.Add(this.panel_loadPuList);
            // 
            // loadPuListControl
            // 
            this.loadPuListControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.loadPuListControl.Name = "loadPuListControl";
            this.panel_loadPuList.Controls.Add(this.loadPuListControl);
            // 
            // RemotePuGroup
            // 
            this.RemotePuGroup.UseVisualStyleBackColor = true;
            this.RemotePuGroup.Text = "平台分组";
            this.RemotePuGroup.Name = "RemotePuGroup";
            this.tabControlPuList.Controls.Add(this.RemotePuGroup);
            // 
            // PersonnalGroup
            // 
            this.PersonnalGroup.UseVisualStyleBackColor = true;
            this.PersonnalGroup.Text = "人员列表";
            this.PersonnalGroup.Name = "PersonnalGroup";
            this.tabControlPuList.Controls.Add(this.PersonnalGroup);
            // 
            // treeViewPersonnalList
            // 
            this.treeViewPersonnalList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewPersonnalList.HideSelection = false;
            this.treeViewPersonnalList.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeViewPersonnalList.ImageList = this.imageListGroupUser;
            this.treeViewPersonnalList.Name = "treeViewPersonnalList";
            this.treeViewPersonnalList.DoubleClick += new System.EventHandler(this.treeViewPersonnalList_DoubleClick);
            this.treeViewPersonnalList.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeViewPersonnalList_DrawNode);
            this.treeViewPersonnalList.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewPersonnalList_ItemDrag);
            this.treeViewPersonnalList.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewPersonnalList_NodeMouseClick);
            this.treeViewPersonnalList.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewPersonnalList_NodeMouseDoubleClick);
            this.PersonnalGroup.Controls.Add(this.treeViewPersonnalList);
            // 
            // tabControlVideoReview
            // 
            this.tabControlVideoReview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlVideoReview.Name = "tabControlVideoReview";
            this.tabControlVideoReview.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControlVideoReview_Selected);
            this.splitContainerVideoReview.Panel2.Controls.Add(this.tabControlVideoReview);
            // 
            // buttonCollapse
            // 
            this.buttonCollapse.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonCollapse.Size = new System.Drawing.Size(280, 10);
            this.buttonCollapse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCollapse.Name = "buttonCollapse";
            this.buttonCollapse.Click += new System.EventHandler(this.buttonCollapse_Click);
            this.splitContainerVideoReview.Panel2.Controls.Add(this.buttonCollapse);
            // 
            // PTZ_PTZControl
            // 
            this.PTZ_PTZControl.UseVisualStyleBackColor = true;
            this.PTZ_PTZControl.Text = "云台";
            this.PTZ_PTZControl.Name = "PTZ_PTZControl";
            this.tabControlVideoReview.Controls.Add(this.PTZ_PTZControl);
            // 
            // m_cameraMoveCtrl
            // 
            this.m_cameraMoveCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_cameraMoveCtrl.Name = "m_cameraMoveCtrl";
            this.PTZ_PTZControl.Controls.Add(this.m_cameraMoveCtrl);
            // 
            // PTZ_PresetCruise
            // 
            this.PTZ_PresetCruise.UseVisualStyleBackColor = true;
            this.PTZ_PresetCruise.Text = "预置点";
            this.PTZ_PresetCruise.Name = "PTZ_PresetCruise";
            this.tabControlVideoReview.Controls.Add(this.PTZ_PresetCruise);
            // 
            // comboBoxPTZPresetPoint
            // 
            this.comboBoxPTZPresetPoint.Location = new System.Drawing.Point(8, 10);
            this.comboBoxPTZPresetPoint.Size = new System.Drawing.Size(150, 21);
            this.comboBoxPTZPresetPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPTZPresetPoint.Name = "comboBoxPTZPresetPoint";
            this.comboBoxPTZPresetPoint.MouseClick += new System.Windows.Forms.MouseEventHandler(this.comboBoxPTZPresetPoint_MouseClick);
            this.comboBoxPTZPresetPoint.SelectedIndexChanged += new System.EventHandler(this.comboBoxPTZPresetPoint_SelectedIndexChanged);
            this.PTZ_PresetCruise.Controls.Add(this.comboBoxPTZPresetPoint);
            // 
            // PTZ_PresetCruise_GotoPreset
            // 
            this.PTZ_PresetCruise_GotoPreset.Location = new System.Drawing.Point(166, 8);
            this.PTZ_PresetCruise_GotoPreset.Size = new System.Drawing.Size(90, 24);
            this.PTZ_PresetCruise_GotoPreset.Text = "转到预置点";
            this.PTZ_PresetCruise_GotoPreset.Name = "PTZ_PresetCruise_GotoPreset";
            this.PTZ_PresetCruise_GotoPreset.Click += new System.EventHandler(this.buttonPTZPresetPoint_Click);
            this.PTZ_PresetCruise.Controls.Add(this.PTZ_PresetCruise_GotoPreset);
            // 
            // comboBoxPTZCruiseRoute
            // 
            this.comboBoxPTZCruiseRoute.Location = new System.Drawing.Point(8, 44);
            this.comboBoxPTZCruiseRoute.Size = new System.Drawing.Size(150, 21);
            this.comboBoxPTZCruiseRoute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPTZCruiseRoute.Name = "comboBoxPTZCruiseRoute";
            this.comboBoxPTZCruiseRoute.Click += new System.EventHandler(this.comboBoxPTZCruiseRoute_Click);
            this.comboBoxPTZCruiseRoute.SelectedIndexChanged += new System.EventHandler(this.comboBoxPTZCruiseRoute_SelectedIndexChanged);
            this.PTZ_PresetCruise.Controls.Add(this.comboBoxPTZCruiseRoute);
            // 
            // PTZ_PresetCruise_BeganToCruise
            // 
            this.PTZ_PresetCruise_BeganToCruise.Location = new System.Drawing.Point(166, 42);
            this.PTZ_PresetCruise_BeganToCruise.Size = new System.Drawing.Size(90, 24);
            this.PTZ_PresetCruise_BeganToCruise.Text = "开始巡航";
            this.PTZ_PresetCruise_BeganToCruise.Name = "PTZ_PresetCruise_BeganToCruise";
            this.PTZ_PresetCruise_BeganToCruise.Click += new System.EventHandler(this.buttonPTZCruiseRoute_Click);
            this.PTZ_PresetCruise.Controls.Add(this.PTZ_PresetCruise_BeganToCruise);
            // 
            // tabPage_AUX
            // 
            this.tabPage_AUX.UseVisualStyleBackColor = true;
            this.tabPage_AUX.Text = "辅助";
            this.tabPage_AUX.Name = "tabPage_AUX";
            this.tabControlVideoReview.Controls.Add(this.tabPage_AUX);
            // 
            // label_AUX0
            // 
            this.label_AUX0.Location = new System.Drawing.Point(8, 14);
            this.label_AUX0.Size = new System.Drawing.Size(60, 18);
            this.label_AUX0.Text = "AUX0";
            this.label_AUX0.Name = "label_AUX0";
            this.tabPage_AUX.Controls.Add(this.label_AUX0);
            // 
            // button_AUX0_Start
            // 
            this.button_AUX0_Start.Location = new System.Drawing.Point(72, 10);
            this.button_AUX0_Start.Size = new System.Drawing.Size(70, 24);
            this.button_AUX0_Start.Text = "开启";
            this.button_AUX0_Start.Name = "button_AUX0_Start";
            this.button_AUX0_Start.Click += new System.EventHandler(this.button_AUX0_Start_Click);
            this.tabPage_AUX.Controls.Add(this.button_AUX0_Start);
            // 
            // button_AUX0_Stop
            // 
            this.button_AUX0_Stop.Location = new System.Drawing.Point(148, 10);
            this.button_AUX0_Stop.Size = new System.Drawing.Size(70, 24);
            this.button_AUX0_Stop.Text = "关闭";
            this.button_AUX0_Stop.Name = "button_AUX0_Stop";
            this.button_AUX0_Stop.Click += new System.EventHandler(this.button_AUX0_Stop_Click);
            this.tabPage_AUX.Controls.Add(this.button_AUX0_Stop);
            // 
            // label_AUX1
            // 
            this.label_AUX1.Location = new System.Drawing.Point(8, 46);
            this.label_AUX1.Size = new System.Drawing.Size(60, 18);
            this.label_AUX1.Text = "AUX1";
            this.label_AUX1.Name = "label_AUX1";
            this.tabPage_AUX.Controls.Add(this.label_AUX1);
            // 
            // button_AUX1_Start
            // 
            this.button_AUX1_Start.Location = new System.Drawing.Point(72, 42);
            this.button_AUX1_Start.Size = new System.Drawing.Size(70, 24);
            this.button_AUX1_Start.Text = "开启";
            this.button_AUX1_Start.Name = "button_AUX1_Start";
            this.button_AUX1_Start.Click += new System.EventHandler(this.button_AUX1_Start_Click);
            this.tabPage_AUX.Controls.Add(this.button_AUX1_Start);
            // 
            // button_AUX1_Stop
            // 
            this.button_AUX1_Stop.Location = new System.Drawing.Point(148, 42);
            this.button_AUX1_Stop.Size = new System.Drawing.Size(70, 24);
            this.button_AUX1_Stop.Text = "关闭";
            this.button_AUX1_Stop.Name = "button_AUX1_Stop";
            this.button_AUX1_Stop.Click += new System.EventHandler(this.button_AUX1_Stop_Click);
            this.tabPage_AUX.Controls.Add(this.button_AUX1_Stop);
            // 
            // label_AUX2
            // 
            this.label_AUX2.Location = new System.Drawing.Point(8, 78);
            this.label_AUX2.Size = new System.Drawing.Size(60, 18);
            this.label_AUX2.Text = "AUX2";
            this.label_AUX2.Name = "label_AUX2";
            this.tabPage_AUX.Controls.Add(this.label_AUX2);
            // 
            // button_AUX2_Start
            // 
            this.button_AUX2_Start.Location = new System.Drawing.Point(72, 74);
            this.button_AUX2_Start.Size = new System.Drawing.Size(70, 24);
            this.button_AUX2_Start.Text = "开启";
            this.button_AUX2_Start.Name = "button_AUX2_Start";
            this.button_AUX2_Start.Click += new System.EventHandler(this.button_AUX2_Start_Click);
            this.tabPage_AUX.Controls.Add(this.button_AUX2_Start);
            // 
            // button_AUX2_Stop
            // 
            this.button_AUX2_Stop.Location = new System.Drawing.Point(148, 74);
            this.button_AUX2_Stop.Size = new System.Drawing.Size(70, 24);
            this.button_AUX2_Stop.Text = "关闭";
            this.button_AUX2_Stop.Name = "button_AUX2_Stop";
            this.button_AUX2_Stop.Click += new System.EventHandler(this.button_AUX2_Stop_Click);
            this.tabPage_AUX.Controls.Add(this.button_AUX2_Stop);
            // 
            // label_AUX3
            // 
            this.label_AUX3.Location = new System.Drawing.Point(8, 110);
            this.label_AUX3.Size = new System.Drawing.Size(60, 18);
            this.label_AUX3.Text = "AUX3";
            this.label_AUX3.Name = "label_AUX3";
            this.tabPage_AUX.Controls.Add(this.label_AUX3);
            // 
            // button_AUX3_Start
            // 
            this.button_AUX3_Start.Location = new System.Drawing.Point(72, 106);
            this.button_AUX3_Start.Size = new System.Drawing.Size(70, 24);
            this.button_AUX3_Start.Text = "开启";
            this.button_AUX3_Start.Name = "button_AUX3_Start";
            this.button_AUX3_Start.Click += new System.EventHandler(this.button_AUX3_Start_Click);
            this.tabPage_AUX.Controls.Add(this.button_AUX3_Start);
            // 
            // button_AUX3_Stop
            // 
            this.button_AUX3_Stop.Location = new System.Drawing.Point(148, 106);
            this.button_AUX3_Stop.Size = new System.Drawing.Size(70, 24);
            this.button_AUX3_Stop.Text = "关闭";
            this.button_AUX3_Stop.Name = "button_AUX3_Stop";
            this.button_AUX3_Stop.Click += new System.EventHandler(this.button_AUX3_Stop_Click);
            this.tabPage_AUX.Controls.Add(this.button_AUX3_Stop);
            // 
            // ViewGroup
            // 
            this.ViewGroup.UseVisualStyleBackColor = true;
            this.ViewGroup.Text = "窗口分组";
            this.ViewGroup.Name = "ViewGroup";
            this.tabControlVideoReview.Controls.Add(this.ViewGroup);
            // 
            // comboBoxReviewGroup
            // 
            this.comboBoxReviewGroup.Location = new System.Drawing.Point(8, 10);
            this.comboBoxReviewGroup.Size = new System.Drawing.Size(150, 21);
            this.comboBoxReviewGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxReviewGroup.Name = "comboBoxReviewGroup";
            this.ViewGroup.Controls.Add(this.comboBoxReviewGroup);
            // 
            // ViewGroup_Apply
            // 
            this.ViewGroup_Apply.Location = new System.Drawing.Point(166, 8);
            this.ViewGroup_Apply.Size = new System.Drawing.Size(70, 24);
            this.ViewGroup_Apply.Text = "应用";
            this.ViewGroup_Apply.Name = "ViewGroup_Apply";
            this.ViewGroup_Apply.Click += new System.EventHandler(this.buttonReviewGroup_Click);
            this.ViewGroup.Controls.Add(this.ViewGroup_Apply);
            // 
            // ViewGroup_Create
            // 
            this.ViewGroup_Create.Location = new System.Drawing.Point(8, 40);
            this.ViewGroup_Create.Size = new System.Drawing.Size(70, 24);
            this.ViewGroup_Create.Text = "新建";
            this.ViewGroup_Create.Name = "ViewGroup_Create";
            this.ViewGroup_Create.Click += new System.EventHandler(this.buttonCreateReviewGroup_Click);
            this.ViewGroup.Controls.Add(this.ViewGroup_Create);
            // 
            // ViewGroup_Delete
            // 
            this.ViewGroup_Delete.Location = new System.Drawing.Point(86, 40);
            this.ViewGroup_Delete.Size = new System.Drawing.Size(70, 24);
            this.ViewGroup_Delete.Text = "删除";
            this.ViewGroup_Delete.Name = "ViewGroup_Delete";
            this.ViewGroup_Delete.Click += new System.EventHandler(this.buttonDelReviewGroup_Click);
            this.ViewGroup.Controls.Add(this.ViewGroup_Delete);
            // 
            // ViewGroup_CreateDesc
            // 
            this.ViewGroup_CreateDesc.Location = new System.Drawing.Point(8, 70);
            this.ViewGroup_CreateDesc.Size = new System.Drawing.Size(260, 18);
            this.ViewGroup_CreateDesc.Text = "把当前打开的视频保存为分组";
            this.ViewGroup_CreateDesc.Name = "ViewGroup_CreateDesc";
            this.ViewGroup.Controls.Add(this.ViewGroup_CreateDesc);
            // 
            // checkBoxIsCycle
            // 
            this.checkBoxIsCycle.Location = new System.Drawing.Point(8, 94);
            this.checkBoxIsCycle.Size = new System.Drawing.Size(100, 20);
            this.checkBoxIsCycle.Text = "循环";
            this.checkBoxIsCycle.Name = "checkBoxIsCycle";
            this.ViewGroup.Controls.Add(this.checkBoxIsCycle);
            // 
            // labelCycleTime
            // 
            this.labelCycleTime.Location = new System.Drawing.Point(8, 120);
            this.labelCycleTime.Size = new System.Drawing.Size(70, 18);
            this.labelCycleTime.Text = "间隔";
            this.labelCycleTime.Name = "labelCycleTime";
            this.ViewGroup.Controls.Add(this.labelCycleTime);
            // 
            // numericUpDownCycleTime
            // 
            this.numericUpDownCycleTime.Location = new System.Drawing.Point(80, 118);
            this.numericUpDownCycleTime.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownCycleTime.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numericUpDownCycleTime.Maximum = new decimal(new int[] { 3600, 0, 0, 0 });
            this.numericUpDownCycleTime.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.numericUpDownCycleTime.Name = "numericUpDownCycleTime";
            this.ViewGroup.Controls.Add(this.numericUpDownCycleTime);
            // 
            // labelSecond
            // 
            this.labelSecond.Location = new System.Drawing.Point(144, 120);
            this.labelSecond.Size = new System.Drawing.Size(30, 18);
            this.labelSecond.Text = "秒";
            this.labelSecond.Name = "labelSecond";
            this.ViewGroup.Controls.Add(this.labelSecond);
            // 
            // labelTotalTime
            // 
            this.labelTotalTime.Location = new System.Drawing.Point(8, 146);
            this.labelTotalTime.Size = new System.Drawing.Size(70, 18);
            this.labelTotalTime.Text = "总时长";
            this.labelTotalTime.Name = "labelTotalTime";
            this.ViewGroup.Controls.Add(this.labelTotalTime);
            // 
            // numericUpDownTotalTime
            // 
            this.numericUpDownTotalTime.Location = new System.Drawing.Point(80, 144);
            this.numericUpDownTotalTime.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownTotalTime.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
            this.numericUpDownTotalTime.Name = "numericUpDownTotalTime";
            this.ViewGroup.Controls.Add(this.numericUpDownTotalTime);
            // 
            // labelSecond2
            // 
            this.labelSecond2.Location = new System.Drawing.Point(144, 146);
            this.labelSecond2.Size = new System.Drawing.Size(30, 18);
            this.labelSecond2.Text = "秒";
            this.labelSecond2.Name = "labelSecond2";
            this.ViewGroup.Controls.Add(this.labelSecond2);
            // 
            // labelTotalTimeTip
            // 
            this.labelTotalTimeTip.Location = new System.Drawing.Point(8, 170);
            this.labelTotalTimeTip.Size = new System.Drawing.Size(260, 18);
            this.labelTotalTimeTip.Text = "0表示一直循环";
            this.labelTotalTimeTip.Name = "labelTotalTimeTip";
            this.ViewGroup.Controls.Add(this.labelTotalTimeTip);
            // 
            // ViewGroup_CycleVideo
            // 
            this.ViewGroup_CycleVideo.Location = new System.Drawing.Point(180, 116);
            this.ViewGroup_CycleVideo.Size = new System.Drawing.Size(80, 24);
            this.ViewGroup_CycleVideo.Text = "轮巡";
            this.ViewGroup_CycleVideo.Name = "ViewGroup_CycleVideo";
            this.ViewGroup_CycleVideo.Click += new System.EventHandler(this.ViewGroup_CycleVideo_Click);
            this.ViewGroup.Controls.Add(this.ViewGroup_CycleVideo);
            // 
            // tabPageAlertOutSet
            // 
            this.tabPageAlertOutSet.UseVisualStyleBackColor = true;
            this.tabPageAlertOutSet.Text = "报警输出";
            this.tabPageAlertOutSet.Name = "tabPageAlertOutSet";
            this.tabControlVideoReview.Controls.Add(this.tabPageAlertOutSet);
            // 
            // labelCurrentPu
            // 
            this.labelCurrentPu.Location = new System.Drawing.Point(8, 8);
            this.labelCurrentPu.Size = new System.Drawing.Size(260, 18);
            this.labelCurrentPu.Name = "labelCurrentPu";
            this.tabPageAlertOutSet.Controls.Add(this.labelCurrentPu);
            // 
            // labelDisplay
            // 
            this.labelDisplay.Location = new System.Drawing.Point(8, 34);
            this.labelDisplay.Size = new System.Drawing.Size(60, 18);
            this.labelDisplay.Text = "状态";
            this.labelDisplay.Name = "labelDisplay";
            this.tabPageAlertOutSet.Controls.Add(this.labelDisplay);
            // 
            // comboBoxAlertOut
            // 
            this.comboBoxAlertOut.Location = new System.Drawing.Point(72, 32);
            this.comboBoxAlertOut.Size = new System.Drawing.Size(120, 21);
            this.comboBoxAlertOut.Name = "comboBoxAlertOut";
            this.comboBoxAlertOut.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxAlertOut_KeyPress);
            this.comboBoxAlertOut.SelectedIndexChanged += new System.EventHandler(this.comboBoxAlertOut_SelectedIndexChanged);
            this.comboBoxAlertOut.SelectedValueChanged += new System.EventHandler(this.comboBoxAlertOut_SelectedValueChanged);
            this.tabPageAlertOutSet.Controls.Add(this.comboBoxAlertOut);
            // 
            // alertOutListViewAlert
            // 
            this.alertOutListViewAlert.Location = new System.Drawing.Point(8, 60);
            this.alertOutListViewAlert.Size = new System.Drawing.Size(270, 140);
            this.alertOutListViewAlert.View = System.Windows.Forms.View.Details;
            this.alertOutListViewAlert.FullRowSelect = true;
            this.alertOutListViewAlert.Name = "alertOutListViewAlert";
            this.alertOutListViewAlert.Click += new System.EventHandler(this.alertOutListViewAlert_Click);
            this.alertOutListViewAlert.MouseUp += new System.Windows.Forms.MouseEventHandler(this.alertOutListViewAlert_MouseUp);
            this.tabPageAlertOutSet.Controls.Add(this.alertOutListViewAlert);
            // 
            // labelResult
            // 
            this.labelResult.Location = new System.Drawing.Point(8, 206);
            this.labelResult.Size = new System.Drawing.Size(260, 18);
            this.labelResult.Name = "labelResult";
            this.tabPageAlertOutSet.Controls.Add(this.labelResult);
            // 
            // tabPageVideoParam
            // 
            this.tabPageVideoParam.UseVisualStyleBackColor = true;
            this.tabPageVideoParam.Text = "视频参数";
            this.tabPageVideoParam.Name = "tabPageVideoParam";
            this.tabControlVideoReview.Controls.Add(this.tabPageVideoParam);
            // 
            // m_tablayout_collection
            // 
            this.m_tablayout_collection.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_tablayout_collection.Size = new System.Drawing.Size(280, 160);
            this.m_tablayout_collection.ColumnCount = 3;
            this.m_tablayout_collection.RowCount = 4;
            this.m_tablayout_collection.Name = "m_tablayout_collection";
            this.tabPageVideoParam.Controls.Add(this.m_tablayout_collection);
            // 
            // m_lab_lighteness
            // 
            this.m_lab_lighteness.Size = new System.Drawing.Size(60, 30);
            this.m_lab_lighteness.Text = "亮度";
            this.m_lab_lighteness.Name = "m_lab_lighteness";
            // 
            // m_tb_lighteness
            // 
            this.m_tb_lighteness.Size = new System.Drawing.Size(160, 30);
            this.m_tb_lighteness.Maximum = 255;
            this.m_tb_lighteness.TickStyle = System.Windows.Forms.TickStyle.None;
            this.m_tb_lighteness.Name = "m_tb_lighteness";
            this.m_tb_lighteness.ValueChanged += new System.EventHandler(this.m_tb_lighteness_ValueChanged);
            // 
            // m_lab_lighteness_value
            // 
            this.m_lab_lighteness_value.Size = new System.Drawing.Size(40, 30);
            this.m_lab_lighteness_value.Text = "0";
            this.m_lab_lighteness_value.Name = "m_lab_lighteness_value";
            this.m_tablayout_collection.Controls.Add(this.m_lab_lighteness, 0, 0);
            this.m_tablayout_collection.Controls.Add(this.m_tb_lighteness, 1, 0);
            this.m_tablayout_collection.Controls.Add(this.m_lab_lighteness_value, 2, 0);
            // 
            // m_lab_contrast
            // 
            this.m_lab_contrast.Size = new System.Drawing.Size(60, 30);
            this.m_lab_contrast.Text = "对比度";
            this.m_lab_contrast.Name = "m_lab_contrast";
            // 
            // m_tb_contrast
            // 
            this.m_tb_contrast.Size = new System.Drawing.Size(160, 30);
            this.m_tb_contrast.Maximum = 255;
            this.m_tb_contrast.TickStyle = System.Windows.Forms.TickStyle.None;
            this.m_tb_contrast.Name = "m_tb_contrast";
            this.m_tb_contrast.ValueChanged += new System.EventHandler(this.m_tb_lighteness_ValueChanged);
            // 
            // m_lab_contrast_value
            // 
            this.m_lab_contrast_value.Size = new System.Drawing.Size(40, 30);
            this.m_lab_contrast_value.Text = "0";
            this.m_lab_contrast_value.Name = "m_lab_contrast_value";
            this.m_tablayout_collection.Controls.Add(this.m_lab_contrast, 0, 1);
            this.m_tablayout_collection.Controls.Add(this.m_tb_contrast, 1, 1);
            this.m_tablayout_collection.Controls.Add(this.m_lab_contrast_value, 2, 1);
            // 
            // m_lab_saturation
            // 
            this.m_lab_saturation.Size = new System.Drawing.Size(60, 30);
            this.m_lab_saturation.Text = "饱和度";
            this.m_lab_saturation.Name = "m_lab_saturation";
            // 
            // m_tb_saturation
            // 
            this.m_tb_saturation.Size = new System.Drawing.Size(160, 30);
            this.m_tb_saturation.Maximum = 255;
            this.m_tb_saturation.TickStyle = System.Windows.Forms.TickStyle.None;
            this.m_tb_saturation.Name = "m_tb_saturation";
            this.m_tb_saturation.ValueChanged += new System.EventHandler(this.m_tb_lighteness_ValueChanged);
            // 
            // m_lab_saturation_value
            // 
            this.m_lab_saturation_value.Size = new System.Drawing.Size(40, 30);
            this.m_lab_saturation_value.Text = "0";
            this.m_lab_saturation_value.Name = "m_lab_saturation_value";
            this.m_tablayout_collection.Controls.Add(this.m_lab_saturation, 0, 2);
            this.m_tablayout_collection.Controls.Add(this.m_tb_saturation, 1, 2);
            this.m_tablayout_collection.Controls.Add(this.m_lab_saturation_value, 2, 2);
            // 
            // m_lab_rgb
            // 
            this.m_lab_rgb.Size = new System.Drawing.Size(60, 30);
            this.m_lab_rgb.Text = "色调";
            this.m_lab_rgb.Name = "m_lab_rgb";
            // 
            // m_tb_hue
            // 
            this.m_tb_hue.Size = new System.Drawing.Size(160, 30);
            this.m_tb_hue.Maximum = 255;
            this.m_tb_hue.TickStyle = System.Windows.Forms.TickStyle.None;
            this.m_tb_hue.Name = "m_tb_hue";
            this.m_tb_hue.ValueChanged += new System.EventHandler(this.m_tb_lighteness_ValueChanged);
            // 
            // m_lab_rgb_value
            // 
            this.m_lab_rgb_value.Size = new System.Drawing.Size(40, 30);
            this.m_lab_rgb_value.Text = "0";
            this.m_lab_rgb_value.Name = "m_lab_rgb_value";
            this.m_tablayout_collection.Controls.Add(this.m_lab_rgb, 0, 3);
            this.m_tablayout_collection.Controls.Add(this.m_tb_hue, 1, 3);
            this.m_tablayout_collection.Controls.Add(this.m_lab_rgb_value, 2, 3);
            // 
            // btn_VideoParamApply
            // 
            this.btn_VideoParamApply.Location = new System.Drawing.Point(8, 170);
            this.btn_VideoParamApply.Size = new System.Drawing.Size(80, 24);
            this.btn_VideoParamApply.Text = "应用";
            this.btn_VideoParamApply.Name = "btn_VideoParamApply";
            this.btn_VideoParamApply.Click += new System.EventHandler(this.btn_VideoParamApply_Click);
            this.tabPageVideoParam.Controls.Add(this.btn_VideoParamApply);
            // 
            // pictureBoxApply
            // 
            this.pictureBoxApply.Location = new System.Drawing.Point(96, 172);
            this.pictureBoxApply.Size = new System.Drawing.Size(20, 20);
            this.pictureBoxApply.Name = "pictureBoxApply";
            this.tabPageVideoParam.Controls.Add(this.pictureBoxApply);
            // 
            // VideoReviewControl
            // 
            this.Controls.Add(this.splitContainerVideoReview);
            this.Name = "VideoReviewControl";
            this.Size = new System.Drawing.Size(300, 700);
            this.Load += new System.EventHandler(this.VideoReviewControl_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
