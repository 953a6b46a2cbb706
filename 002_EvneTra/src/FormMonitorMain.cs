/*
 * Builds and runs the Monitor's main window. The constructor creates the shared objects, adapters
 * and page panels and stores them in MonitorGlobalParam, where the rest of the program reaches
 * them. It then places each page's left and right panel into the split container, hidden. The left
 * button strip drives showLeftPanel, which shows one pair by index and starts the map on first
 * use. The other public methods are entry points for session state, video layout, device search
 * progress, conference messages, sounds and the tray, and closing the window only hides it unless
 * ExitMonitor ran first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// The Monitor's main window: the left button strip switches one left panel and one right panel
    /// (video preview, record search, record play, e-map, conference, remote playback, settings).
    /// It creates the panels and adapters that nothing else creates and hands them on through
    /// MonitorGlobalParam.
    /// </summary>
    public partial class FormMonitorMain : FormMain
    {
        /// <summary>
        /// The pages of the left button strip, in button order.
        /// </summary>
        public enum LeftPanelKind
        {
            /// <summary>
            /// These values double as indexes: the *_IDX constants, m_leftPanels and m_rightPanels
            /// all rely on this order.
            /// </summary>
            VideoPreview,
            RecordCheck,
            RecordPlay,
            MapReview,
            Conference,
            RecordPlayRemote,
            Setting,
        }

        public const int VIDEO_BUTTON_IDX = (int)LeftPanelKind.VideoPreview;
        public const int CHECK_BUTTON_IDX = (int)LeftPanelKind.RecordCheck;
        public const int RECORDPLAY_BUTTON_IDX = (int)LeftPanelKind.RecordPlay;
        public const int GPSMAP_BUTTON_IDX = (int)LeftPanelKind.MapReview;
        public const int CONF_BUTTON_IDX = (int)LeftPanelKind.Conference;
        public const int USER_RECORDPLAY_REMOTE_PANEL_IDX = (int)LeftPanelKind.RecordPlayRemote;
        public const int SETTING_BUTTON_IDX = (int)LeftPanelKind.Setting;

        /// <summary>
        /// Video arrangement: the number of panes for each entry of the arrangement combo box.
        /// </summary>
        public static readonly int[] SCREEN_NUMS = { 1, 4, 6, 8, 9, 16 };

        private MonitorGlobalParam m_globalParam;
        /// <summary>
        /// Paired with m_rightPanels by index: entry i of both arrays belongs to button i.
        /// </summary>
        private Control[] m_leftPanels;
        private Control[] m_rightPanels;
        private NotifySound m_notifySound;
        private DialogBlink m_dialogBlink;
        private RepeatPlaySound m_alarmSound;
        private SoundPlayer m_alarmPlayer;
        private FormPerviousAnimtion m_previousAnimtion;
        /// <summary>
        /// Set by ExitMonitor so that FormClosing lets the close go ahead instead of hiding the
        /// window to the tray.
        /// </summary>
        private bool m_bExit;
        /// <summary>
        /// Makes InitBVMap build the map only once.
        /// </summary>
        private bool m_bMapInit;

        public FormMonitorMain(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            // Runs first, because the adapter below is handed toolStripStatusLabelMsg and later
            // steps add to controls that exist only after this call.
            InitializeComponent();

            m_globalParam.mainForm = this;
            m_globalParam.MonitorMainForm = this;

            // SDK callbacks go from the core through these two adapters to the panels.
            m_globalParam.CuAdapter = new CuAdapter(m_globalParam);
            m_globalParam.interfaceToCu = m_globalParam.CuAdapter;
            m_globalParam.IfAdapter = new InterfaceAdapter(m_globalParam, Properties.Resources.monitor, toolStripStatusLabelMsg);
            m_globalParam.cuToInterface = m_globalParam.IfAdapter;

            m_globalParam.puGroup = new PuGroup(m_globalParam);
            m_globalParam.reviewGroup = new ReviewGroup(m_globalParam);
            m_globalParam.doLinkAction = new DoLinkAction(m_globalParam);
            m_globalParam.recordManage = new RecordManage();
            m_globalParam.nruList = new NruList(m_globalParam);
            m_globalParam.puFtpList = new RecordCheck.PuFtpList(m_globalParam);
            m_globalParam.conference = new Conference(m_globalParam);
            m_globalParam.monitors = new Monitors(m_globalParam);
            // initComboVideoArrange later selects an index, which calls
            // monitors.changeDisplayPattern on this panel, so the link is made first.
            videoPanel.SetMonitors(m_globalParam.monitors);

            // The panels of each button: left side and right side.
            m_globalParam.videoReview = new VideoReviewControl(m_globalParam);
            m_globalParam.recordCheck = new RecordCheckControl(m_globalParam);
            m_globalParam.recordDataSheet = new RecordCheckWorkingArea(m_globalParam);
            m_globalParam.recordPlay = new RecordPlay(m_globalParam);
            m_globalParam.recordPlayLeftPanel = new RecordPlayLeftPanel(m_globalParam);
            m_globalParam.mapPanel = new MapReviewPanel(m_globalParam);
            m_globalParam.mapReviewList = new MapReview(m_globalParam);
            m_globalParam.conferenceLeft = new ConferenceLeft(m_globalParam);
            m_globalParam.conferenceRight = new ConferenceRight(m_globalParam);
            m_globalParam.RecordPlayRemote = new UCRecordPlayRemote();
            m_globalParam.RecordPlayRemoteLeftPanel = new UCRecordPlayRemoteLeftPanel(m_globalParam);
            // The device decode keys that the settings page saved (DecodeKey.dat), read back before the page is built.
            string keyFile = m_globalParam.localData.UserLocation + "\\DecodeKey.dat";
            if (System.IO.File.Exists(keyFile))
            {
                m_globalParam.LocalKeyDataTable = ElleVo.CSVHelper.ReadCSV(keyFile);
            }
            // Both settings panels are kept as properties because they are not stored in
            // MonitorGlobalParam, and ChangeLanguage and the panel arrays need them.
            settingDialogLeft = new SettingDialogLeft(m_globalParam);
            SetDlg = new SettingDialogSwitch(m_globalParam, settingDialogLeft);

            m_globalParam.formConference = new FormConference(m_globalParam);
            m_globalParam.formDownloadManage = new FormDownloadManage(m_globalParam);
            m_globalParam.generalCallWindow = new GeneralCallWindow(m_globalParam);

            // The order must match LeftPanelKind; the video page's right side is the designer's
            // panelVideoPreview.
            m_leftPanels = new Control[] { m_globalParam.videoReview, m_globalParam.recordCheck, m_globalParam.recordPlayLeftPanel,
                m_globalParam.mapReviewList, m_globalParam.conferenceLeft, m_globalParam.RecordPlayRemoteLeftPanel, settingDialogLeft };
            m_rightPanels = new Control[] { panelVideoPreview, m_globalParam.recordDataSheet, m_globalParam.recordPlay,
                m_globalParam.mapPanel, m_globalParam.conferenceRight, m_globalParam.RecordPlayRemote, SetDlg };
            // The loop indexes m_rightPanels with the left array's length, so both arrays need the
            // same count, seven here.
            for (int i = 0; i < m_leftPanels.Length; i++)
            {
                m_leftPanels[i].Dock = DockStyle.Fill;
                // All start hidden; showLeftPanel makes one pair visible.
                m_leftPanels[i].Visible = false;
                splitContainerMain.Panel1.Controls.Add(m_leftPanels[i]);
                m_rightPanels[i].Dock = DockStyle.Fill;
                m_rightPanels[i].Visible = false;
                splitContainerMain.Panel2.Controls.Add(m_rightPanels[i]);
            }
            // The core's alarm list (events set to "加入报警列表" on the settings page) under the video grid.
            m_globalParam.userControlAlarmInfo.Dock = DockStyle.Bottom;
            m_globalParam.userControlAlarmInfo.Height = 120;
            // Added last, it is docked first and takes the very bottom edge, with the layout tool
            // bar above it and the video grid filling the rest.
            panelVideoPreview.Controls.Add(m_globalParam.userControlAlarmInfo);

            m_notifySound = new NotifySound(m_globalParam);
            m_alarmPlayer = new SoundPlayer(m_globalParam);
            // The looping alarm plays through the same player that PlayAlarmAudio uses for
            // one-shot alarms.
            m_alarmSound = new RepeatPlaySound(m_globalParam, m_alarmPlayer);
            m_dialogBlink = new DialogBlink(m_globalParam, this);
            TrayIconDBClick.GetTrayIconDBClick(this);

            // Selecting the stored pattern raises SelectedIndexChanged and so applies it to the
            // video grid.
            initComboVideoArrange();
            // The handler is attached before the stored page is selected.
            leftPanelShiftButton.OnButtonChanged += new LeftPanelShiftButton.DeleButtonChanged(showLeftPanel);
            leftPanelShiftButton.SelectButton(m_globalParam.config.ButtonsFocus);
            // All translated texts are set last, once every panel they touch exists.
            ChangeLanguage();
        }

        public SettingDialogLeft settingDialogLeft { get; private set; }

        /// <summary>
        /// The settings page: its right panel holds the SettingDialog.
        /// </summary>
        public SettingDialogSwitch SetDlg { get; private set; }

        public int CurrentLeftPanel
        {
            get { return leftPanelShiftButton.CurrentButtonIdx; }
        }

        public Control VideoPreviewPanel
        {
            get { return videoPanel; }
        }

        public int VideoArrangePattern
        {
            // An index into SCREEN_NUMS, not a pane count: index 2 means 6 panes.
            get { return comboBoxVideoArrange.SelectedIndex; }
        }

        public MonitorGlobalParam GetGlobalParam()
        {
            return m_globalParam;
        }

        public NotifyIcon GetMonitorTrayIcon()
        {
            return notifyIconMonitor;
        }

        private void showLeftPanel(int idx)
        {
            // An idx outside 0 to 6 hides every pair.
            for (int i = 0; i < m_leftPanels.Length; i++)
            {
                m_leftPanels[i].Visible = (i == idx);
                m_rightPanels[i].Visible = (i == idx);
            }
            // The map is built only when a page that shows it first opens; InitBVMap returns early
            // on later calls.
            if (idx == GPSMAP_BUTTON_IDX || idx == RECORDPLAY_BUTTON_IDX)
            {
                InitBVMap();
            }
            // the record search's local list shows the recordings made since it was last shown
            if (idx == CHECK_BUTTON_IDX)
            {
                m_globalParam.recordCheck.refreshEquipmentList();
            }
        }

        #region 视频布局
        private void initComboVideoArrange()
        {
            comboBoxVideoArrange.Items.Clear();
            comboBoxVideoArrange.Items.AddRange(GetScreenNum());
            // Falls back to index 1 (4 panes) when the saved value is out of range, for example -1
            // or 6.
            int idx = m_globalParam.config.InitScreenNum;
            comboBoxVideoArrange.SelectedIndex = (idx >= 0 && idx < SCREEN_NUMS.Length) ? idx : 1;
        }

        public string[] GetScreenNum()
        {
            // One entry per SCREEN_NUMS value, the number followed by the translated word, so the
            // combo index and the SCREEN_NUMS index match.
            string[] texts = new string[SCREEN_NUMS.Length];
            for (int i = 0; i < SCREEN_NUMS.Length; i++)
            {
                texts[i] = SCREEN_NUMS[i] + MultiLanguage.ConvertString("MainForm", "Screens", "画面");
            }
            return texts;
        }

        public string[] GetButtonsText()
        {
            return leftPanelShiftButton.GetButtonsText();
        }

        /// <summary>
        /// Shows a pattern chosen elsewhere (a view group) in the combo box without re-applying it.
        /// </summary>
        public void setComboVideoArrangeOnPatternChange(int divideType)
        {
            // Detached so that setting the index does not call changeDisplayPattern again;
            // divideType must be within the item count.
            comboBoxVideoArrange.SelectedIndexChanged -= comboBoxVideoArrange_SelectedIndexChanged;
            comboBoxVideoArrange.SelectedIndex = divideType;
            comboBoxVideoArrange.SelectedIndexChanged += comboBoxVideoArrange_SelectedIndexChanged;
        }

        private void comboBoxVideoArrange_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores the cleared state (-1) and any change made before monitors exists.
            if (comboBoxVideoArrange.SelectedIndex < 0 || m_globalParam.monitors == null)
            {
                return;
            }
            m_globalParam.monitors.changeDisplayPattern(comboBoxVideoArrange.SelectedIndex, videoPanel);
        }
        #endregion

        #region 会话
        public void loginOk()
        {
            // The title gains the login user and server address in the form user@ip.
            this.Text = MultiLanguage.ConvertString("MainForm", "Title", "监控客户端") + " - " + m_globalParam.config.LoginUsrName + "@" + m_globalParam.config.LoginIp;
            toolStripStatusLabelMsg.Text = "";
            m_notifySound.ServerConnectOk();
            // The device groups are read again from their XML file after each login.
            m_globalParam.puGroup.readXmlFile();
        }

        public void reinit()
        {
            this.Text = MultiLanguage.ConvertString("MainForm", "Title", "监控客户端");
            // Goes back to the page stored in the configuration.
            leftPanelShiftButton.SelectButton(m_globalParam.config.ButtonsFocus);
        }

        public void onServerDisconnect()
        {
            toolStripStatusLabelMsg.Text = MultiLanguage.ConvertString("SHOW_BOX_MSG", "SERVER_DISCONNECT", "服务器断开");
        }

        public void serverLogout()
        {
            this.Text = MultiLanguage.ConvertString("MainForm", "Title", "监控客户端");
            // Closes every open video on logout.
            m_globalParam.monitors.closeAll();
        }

        public void ExitMonitor()
        {
            // Must be set before Application.Exit so that FormClosing lets the window close rather
            // than hiding it.
            m_bExit = true;
            notifyIconMonitor.Visible = false;
            // Map marks are saved before the application exits.
            m_globalParam.mapReviewList.SaveMapMarks();
            Application.Exit();
        }

        public void applySettingConfig()
        {
            m_globalParam.garnemexDialog.applyClientConfig();
            m_globalParam.monitors.applySettingConfig();
            m_globalParam.mapReviewList.applySettingConfig();
        }

        public override void ChangeLanguage()
        {
            this.Text = MultiLanguage.ConvertString("MainForm", "Title", "监控客户端");
            notifyIconMonitor.Text = this.Text;
            toolStripMenuItemShow.Text = MultiLanguage.ConvertString("MainForm", "Show", "显示主界面");
            toolStripMenuItemEventManager.Text = MultiLanguage.ConvertString("MainForm", "EventManager", "事件管理");
            toolStripMenuItemExit.Text = MultiLanguage.ConvertString("MainForm", "Exit", "退出");
            labelVideoArrange.Text = MultiLanguage.ConvertString("MainForm", "VideoArrange", "画面分割");
            leftPanelShiftButton.ChangeLanguage();
            // Rebuilding the items clears the selection, so the old index is kept and restored
            // without applying the layout again.
            int idx = comboBoxVideoArrange.SelectedIndex;
            comboBoxVideoArrange.Items.Clear();
            comboBoxVideoArrange.Items.AddRange(GetScreenNum());
            setComboVideoArrangeOnPatternChange(idx);
            m_globalParam.videoReview.ChangeLanguage();
            SetDlg.ChangeLanguage();
        }
        #endregion

        #region 设备搜索进度
        public override void OnBeginSearchPuList()
        {
            m_globalParam.videoReview.OnBeginOneSearchManual();
        }

        public override void OnFinishSearchPuList()
        {
            m_globalParam.videoReview.OnFinshOneSearchManual();
        }

        public override void OnFinishSearchPuListOnline()
        {
            m_globalParam.videoReview.OnFinishSearchPuListOnline();
        }

        public override void OnFinishSearchPuListAll()
        {
            // The finish of the whole list is handled the same way as one finished search.
            m_globalParam.videoReview.OnFinshOneSearchManual();
        }

        public override void OnSupportSearch()
        {
            m_globalParam.videoReview.OnSupportSearch();
        }

        public override void OnUnsupportSearch()
        {
            m_globalParam.videoReview.OnUnsupportSearch();
        }

        public override void OnSearchTimeout()
        {
            m_globalParam.videoReview.OnSearchTimeout();
        }

        public override void OnFinishKeywordSearch(string keyword)
        {
            m_globalParam.videoReview.OnFinishKeywordSearch(keyword);
        }
        #endregion

        #region 电子地图
        public void InitBVMap()
        {
            // The flag is set before the work, so every later call returns here whatever happened
            // during setup.
            if (m_bMapInit)
            {
                return;
            }
            m_bMapInit = true;
            // Reuses a reviewer that already exists instead of creating a second one.
            if (m_globalParam.mapReviewer == null)
            {
                m_globalParam.mapReviewer = new MapReviewer(m_globalParam);
            }
            // Subscribed before the map panel is created so that the success event reaches the
            // mark list.
            m_globalParam.mapReviewer.MapInitSuc += m_globalParam.mapReviewList.OnMapInitSuccess;
            m_globalParam.mapReviewer.createMapPanel(m_globalParam.mapPanel.MapPanel.Panel1);
            // The record play page gets its map in the same step, so opening either page prepares
            // both.
            m_globalParam.recordPlay.InitMap();
        }

        public void onMapInitFinish(IntPtr mapHandle)
        {
            // Once the map reports it is ready, it is shown at the default position.
            m_globalParam.mapReviewer.showMapAtDefaultPos();
        }
        #endregion

        #region 会议及消息
        public void OnGetIMMsg(IMMsgData IMdata)
        {
            m_notifySound.NewIMMsgArrived();
            // The sound always plays, but the icon and taskbar blink only when the window lacks
            // focus or is minimized.
            if (!this.ContainsFocus || this.WindowState == FormWindowState.Minimized)
            {
                // Ids that start with the conference prefix mark group messages; any other target,
                // or none, counts as a one-to-one talk.
                m_dialogBlink.StartIconBlink(IMdata.targetId != null && IMdata.targetId.StartsWith(GlobalConst.sConfIdPreFix) ? IconBlink.IconBlinkType.GroupMsg : IconBlink.IconBlinkType.P2pTalkMsg);
                m_dialogBlink.StartTaskBarBlink();
            }
        }

        public void SwitchToConferenct()
        {
            leftPanelShiftButton.SelectButton(CONF_BUTTON_IDX);
        }

        public void ActivateTheForm()
        {
            // The window may be hidden to the tray, so it is made visible before it is restored
            // and activated.
            this.Visible = true;
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Normal;
            }
            this.Activate();
        }
        #endregion

        #region 提示音
        public void PlayServerDisconnectSound()
        {
            m_notifySound.ServerDisconnect();
        }

        public void PlayAlarmAudio(string file, bool isLoop)
        {
            if (isLoop)
            {
                // Looping alarms go through m_alarmSound until StopAlarmAudioLoop; one-shot alarms
                // play directly on the player.
                m_alarmSound.Start(file, 1);
            }
            else
            {
                m_alarmPlayer.Play(file);
            }
        }

        public void StopAlarmAudioLoop()
        {
            m_alarmSound.Stop();
        }

        public void StartPlayPhoneRingSound()
        {
            m_notifySound.StartPlayPhoneRingSound();
        }

        public void EndPlayRingingSound()
        {
            // Stops both the ringing sound and the phone ring sound.
            m_notifySound.EndPlayRingingSound();
            m_notifySound.EndPlayPhoneRingSound();
        }

        public void ConfStartSpeakSoundOK()
        {
            m_notifySound.ConfStartSpeakOK();
        }

        public void ConfSartSpeakSoundFailed()
        {
            m_notifySound.ConfStartSpeakFailed();
        }

        public void ConfEndSpeakSound()
        {
            m_notifySound.ConfEndSpeak();
        }
        #endregion

        #region 托盘及任务栏
        public bool TrayIconBlinkStatus()
        {
            return m_dialogBlink.IconBlinkStatus();
        }

        public void StopTrayIconBlink()
        {
            m_dialogBlink.StopIconBlink();
        }

        public void StartTaskBarBlink()
        {
            m_dialogBlink.StartTaskBarBlink();
        }

        public void StopTaskBarBlink()
        {
            m_dialogBlink.StopTaskBarBlink();
        }

        public void setPreviousAnimtion(FormPerviousAnimtion previousAnimtion)
        {
            m_previousAnimtion = previousAnimtion;
        }

        private void notifyIconMonitor_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TrayIconDBClick.GetTrayIconDBClick(this).OnAction();
        }

        private void toolStripMenuItemShow_Click(object sender, EventArgs e)
        {
            ActivateTheForm();
        }

        /// <summary>
        /// The core's event manager (browse, search the server's events, export, settings, handling); it clears
        /// eventLog.m_formEventManager again when it closes.
        /// </summary>
        private void toolStripMenuItemEventManager_Click(object sender, EventArgs e)
        {
            // One manager window is reused while it is open; once it has closed and cleared the
            // field, a new one is built.
            if (m_globalParam.eventLog.m_formEventManager == null)
            {
                m_globalParam.eventLog.m_formEventManager = new FormEventManager(m_globalParam);
            }
            m_globalParam.eventLog.m_formEventManager.Show();
            m_globalParam.eventLog.m_formEventManager.Activate();
        }

        private void toolStripMenuItemExit_Click(object sender, EventArgs e)
        {
            ExitMonitor();
        }

        private void FormMonitorMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the window by the user only hides it to the tray; the tray menu exits.
            if (!m_bExit && e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling the close and hiding the window keeps the application and the tray
                // icon running.
                e.Cancel = true;
                this.Visible = false;
                return;
            }
            // Any other close, such as one after ExitMonitor or a Windows shutdown, goes ahead and
            // removes the tray icon so it does not linger.
            notifyIconMonitor.Visible = false;
        }
        #endregion
    }
}
