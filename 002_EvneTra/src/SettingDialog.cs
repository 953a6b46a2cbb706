/*
 * Loads the program's stored configuration into a settings user control built from tab pages,
 * check boxes, radio buttons and numeric boxes. The constructor creates the controls and working
 * lists, then reads the "default" entry of the local key table, decodes it from Base64 and
 * decrypts it with SM4 in ECB mode before showing it in the key box. onLoadAction must run
 * afterwards: it keeps the status label and navigation panel, calls loadSystemSettingConfig to
 * copy the config values of the shared MonitorGlobalParam into their controls, drops the update
 * tab when auto-update is unsupported, and then calls initialView. Stored values that match no
 * choice fall back to a fixed default, and the apply timer later clears the status label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static SelraRix.Configuration;
using System.Collections;
using SelraRix;
using ElleVo;
using System.Threading;
using System.Text;
using AutoUpdateService;
using Microsoft.Win32;
namespace EvneTra
{
    public partial class SettingDialog : UserControl, IUpdateClient
    {
        #region 变量
        /// <summary>
        /// Shared program state; its config member is read by loadSystemSettingConfig. The
        /// constructor sets it, and onLoadAction replaces it with the instance it is given.
        /// </summary>
        private MonitorGlobalParam m_globalParam;        
        /// <summary>
        /// Copy of the configured alarm modes, cleared and refilled from config.AlarmModeList on
        /// each load so that repeated loads do not pile up duplicates.
        /// </summary>
        private ArrayList AlarmEventModeList = null;
        /// <summary>
        /// Copy of the alarm event audio entries, also cleared before each refill; entries are cast
        /// to string when copied in.
        /// </summary>
        private System.Collections.ArrayList m_AlarmEventAudioList;
        private SettingDialogLeft settingDialogLeft;
        private SettingDialogSwitch settingDialogSwitch;
        private System.Windows.Forms.Timer applySettingTimer;
        /// <summary>
        /// Status label handed in by onLoadAction; it is null until that call, so
        /// applySettingTimer_Tick relies on onLoadAction having run first.
        /// </summary>
        private Label labApplyInfo;
        private TabPage m_currentTabpage;
        private System.ComponentModel.IContainer components;
        private Button buttonRecordSavePath;
        private Label label1;
        private TextBox textBoxRecordSavePath;
        private TextBox textBoxNewPsw2;
        private Label label4;
        private TextBox textBoxNewPsw;
        private Label label3;
        private DigitTextBox digitTextBoxSingleFileMinute;
        private Label label5;
        private CheckBox checkBoxAutoSaveRecord;
        private CheckBox checkBoxSnapshot2DefaultPath;
        private Button buttonSnapshotPath;
        private Label label6;
        private TextBox textBoxSnapshotPath;
        private DigitTextBox digitTextBoxSnapshotQuality;
        private Label label7;
        private DigitTextBox digitTextBoxTalkVolume;
        private Label label8;
        private DigitTextBox digitTextBoxServerTimerOutSec;
        private Label label9;
        private Label label10;
        private TabpageOfSetting tabPageRecordStorage;
        private TabpageOfSetting tabPageSnapshot;
        private TabpageOfSetting tabPageTalk;
        private TabpageOfSetting tabPageServer;
        private TabpageOfSetting tabPageLockPsw;
        private SettingPictureBox pictureBoxTC1;
        private SettingPictureBox pictureBoxTC2;
        private string[] m_buttonsTexts;
        private CheckBox checkBoxSaveLastCapturePath;
        private TrackBar trackBarSmoothDelayBalance;
        private Label label16;
        private Label label15;
        private Label label13;
        private DigitTextBox digitTextBoxDialogMinDelay;
        private Label label14;
        private Label label12;
        private DigitTextBox digitTextBoxDialogMaxDelay;
        private Label label11;
        private Label label17;
        private Label label21;
        private Label label20;
        private DigitTextBox digitTextBoxServerRetryInterval;
        private Label label19;
        private DigitTextBox digitTextBoxServerRetryTimes;
        private Label label18;
        private TabpageOfSetting tabPagePu;
        private Label label23;
        private DigitTextBox digitTextBoxPuRetryInterval;
        private Label label24;
        private DigitTextBox digitTextBoxPuRetryTimes;
        private Label label25;
        private CheckBox checkBoxServerRetry;
        private CheckBox checkBoxPuRetry;
        private CheckBox checkBoxShowDialogStatInfo;
        private Label label2;
        private TabpageOfSetting tabEleMap;
        private CheckBox checkBoxShowInstantGps;
        private TextBox textBoxDownloadFileSavePath;
        private Button buttonDownloadFileSavePath;
        private Label label26;
        private SelraRix.TNumEditBox tNumEditBoxLongitude;
        private Label label28;
        private Label label27;
        private TNumEditBox tNumEditBoxLatitude;
        private Label label29;
        private TabpageOfSetting tabPageAutorun;
        private CheckBox checkBoxAutorun;
        private ComboBox cbLanguage;
        private Label label30;
        public ImageList imgListICO;
        private GroupBox gbChannelDefaultDir;
        private RadioButton rbTranAudio;
        private RadioButton rbTranVideo;
        private RadioButton rbTranVA;
        private CheckBox cbxIsUpdateBeginTransMode;
        private GroupBox gbEleMap;
        private RadioButton rbBaiduMap;
        private RadioButton rbGoogleMap;
        private RadioButton rbStaticMap;
        private System.Drawing.Size tabControlSize;
        private Label labManualRemoteRecordUnit;
        private Label labManualRemoteRecordDefaultTime;
        private NumericUpDown nudManualRemoteRecordTime;
        private TabpageOfSetting tabPageAlarmEvent;
        private Label labelAlarmEventType;
        private ComboBox comboBoxAlarmEventType;
        private CheckBox checkBoxDeviceFlicker;
        private CheckBox checkBoxPlayAudio;
        private CheckBox checkBoxMapFlicker;
        private CheckBox checkBoxInsertAlarmList;
        private CheckBox checkBoxShowMessage;
        private TextBox textBoxAudioFilePath;
        private Button buttonAudioFile;
        private Button buttonSetAllEventSource;
        private TextBox m_tbx_map_file_path;
        private Button m_map_file_path;
        private Label m_lab_mapIcon;
        private ComboBox m_cbx_mapIcon;
        private CheckBox m_checkBoxShowPUGeneralInfo;
        private CheckBox m_checkBoxShowGPSInMap;
        private TabpageOfSetting tabPageUpdateAutomately;
        private Label labelDownloadPercentage;
        private Label label33;
        private ProgressBar progressBarDownload;
        private Button buttonDownloadSetup;
        private Button buttonCheckUpdate;
        private Label label34;
        private CheckBox checkBoxAutoUpdate;
        private Label label35;
        private TextBox textBoxDomainName;
        private RichTextBox richTextBoxInfo;
        private PictureBox pictureBoxUpdate;
        private AutoUpdateService.AutoUpdateService updateService;
        private string strDownload;
        private string strDownloading;
        private string strSetup;
        private TabControl tabControl1;
        private TabControl tabControl2;
        private GroupBox gbPopMsgSetting;
        private Label labPromptShowTime;
        private Label labTimeUnit;
        private NumericUpDown numUpDownPromptShowTime;
        private RadioButton rbPromptBalloon;
        private RadioButton rbPromptMsgForm;
        private RadioButton rbPromptStatusbarPrompt;
        private RadioButton rbPromptNone;
        private PictureBox pictureBoxDownload;
        private CheckBox checkBoxNoteMe;
        private NotifySoundSet m_NotifySoundSet;

        private RadioButton rbAMap;
        private ArrayList TabpageList;
        private ComboBox comboBoxFocusButtonsSelection;
        private Label labelButtonSelection;
        private Label labelDataDialog;
        private RadioButton radioButtonDataDialog_UDP;
        private RadioButton radioButtonDataDialog_TCP;
        private GroupBox groupBox1;
        private RadioButton radioRotate90;
        private RadioButton radioRotate270;
        private RadioButton radioRotate0;
        private RadioButton radioRotate180;
        private Label labelAutoRotate;
        private CheckBox checkBoxAlloweOpenDialog;
        private RadioButton rbBD_Offline;
        private Label labelNodeBlinkTime;
        private NumericUpDown numericUpDownNodeBlinkTime;
        private Label labelBlinkTime;
        private CheckBox checkBoxHintPu;
        private CheckBox checkBoxHintUser;
        private Panel panelHintSound;
        private Label labelHint;
        private Label labelServerDisInterval;
        private NumericUpDown numericUpDownServerDisInterval;
        private Label labTimeUnit2;
        private CheckBox checkBoxSendVoiceClip;
        private TabpageOfSetting tabPageGroupPTT;
        private Label lableVoiceClipTime;
        private NumericUpDown nudVoiceClipTime;
        private Label labelVoiceClipMaxTime;
        private Label labelChatMaxFileSize;
        private Label labelFileTransferRate;
        private NumericUpDown numericUpDownMaxFileSize;
        private Label labelMaxFileSize;
        private NumericUpDown nUDMaxFileTransferRate;
        private Label labelMaxFileTransferRate;
        private CheckBox checkBoxRestoreMultipleGroupListenStatus;
        private GroupBox groupBoxHandleInvitationJoinConf;
        private RadioButton radioButtonAgree;
        private RadioButton radioButtonPrompt;
        private RadioButton radioButtonRefuse;
        private CheckBox checkBoxAlwaysBlink;
        private Label labelCfgLockScreenPswd;
        private Button buttonLockPwd;
        private Label labelRecordPointDisplayType;
        private CheckBox checkBoxBaseStation;
        private CheckBox checkBoxButtonSatellite;
        private CheckBox checkBoxHintServerDisConnect;
        private RadioButton rbOSM_Offline;
        private ToolTip toolTipPrompt;
        private string[] m_screenNums;
        private ComboBox comboBoxInitSCreenNum;
        private Label label31;
        private Button buttonClearCache;
        private CheckBox checkBoxRemoteRecordAlways;
        private Label labelSecondForSort;
        private DigitTextBox dtbSortDeviceListInterval;
        private Label labelSortDeviceListInterval;
        private RadioButton radioButtonMP4;
        private RadioButton radioButtonMKV;
        private Label labelVideoformat;
        private ToolTip toolTip1;
        private TabpageOfSetting tabpageKey;
        private TextBox textBoxKeyValue;
        private Label labelKeyValue;
        private Label labelEncDecType;
        private ComboBox comboBoxEncDecType;
        private string errorText = "";
        private string szMultiSelect = "";
        private string szAddModSucc = "";
        private string szAddModFaild = "";
        private string szDelSucc = "";
        private string szDelFaild = "";
        private string m_deFaultKey = "";
        private TextBox textBoxPuID;
        private Label labelPuID;
        private Button buttonDel;
        private Button buttonAdd;
        private ArrayList m_TreeViewSelListName;
        private TreeView mTreePuListPlay;
        private TextBox mTxtPuFilter;
        private ErrorProvider errorProvider1;
        private Label labelShowRes;
        private Panel panel1;
        private ToolTip toolTipEncrypt;
        private CheckBox checkBoxAlwayshint;
        private string mLastPuFilter;
        private System.Windows.Forms.Timer m_SetKeyResTimer;
        private CheckBox checkBoxIsScreenFilled;
        /// <summary>
        /// Map icon keys in combo box order. The combo shows translated text, but selection is
        /// matched against these untranslated keys by index, so this order and the combo order must
        /// stay the same.
        /// </summary>
        private string[] items = new string[] { "normal", "car", "man", "custom" };
        /// <summary>
        /// Initialized here at declaration, so the list exists before any constructor code runs.
        /// </summary>
        private List<string> m_buttonsTextList = new List<string>();
        #endregion


        /// <summary>
        /// Builds the control for one MonitorGlobalParam. InitializeComponent must come before the
        /// lists and text boxes are touched, because it creates the controls that the following
        /// lines write to. The key lookup asks the local key table for the "key" column of the
        /// "default" row; only when that result is non-empty is it Base64-decoded as UTF-8 and then
        /// decrypted with SM4 in ECB mode, so with no stored entry m_deFaultKey keeps its initial
        /// empty string and the key box is shown blank.
        /// </summary>
        public SettingDialog(MonitorGlobalParam globalParam, SettingDialogSwitch parent)
        {
            this.m_globalParam = globalParam;
            this.InitializeComponent();
            this.AlarmEventModeList = new System.Collections.ArrayList();
            this.m_AlarmEventAudioList = new System.Collections.ArrayList();
            this.TabpageList = new System.Collections.ArrayList();
            this.settingDialogSwitch = parent;
            InitNotifySoundSet();
            this.m_TreeViewSelListName = new System.Collections.ArrayList();
            // The key box and the PU ID box start on the "default" entry, matching the row that is
            // looked up next.
            this.textBoxPuID.Text = "default";
            string strValue = CSVHelper.FindDataTable(this.m_globalParam.LocalKeyDataTable,"default","key");
            // An empty lookup result skips both decoding and decryption, so nothing is handed to
            // the decoder or the cipher.
            if(strValue != "") {
                strValue = CSVHelper.DecodeBase64("utf-8",strValue);
                MainSm4 main = new MainSm4();
                this.m_deFaultKey = main.Decrypt_ECB("SM4_KEY_PLACEHOLDER",false,strValue);
            }
            this.textBoxKeyValue.Text = this.m_deFaultKey;
            // Started last, after the key box has been filled.
            this.InitKeyTimer();
        }

        /// <summary>
        /// Second stage of setup, run after construction. It stores the info label and left panel
        /// first, so that later handlers have them, then fills every control from config. The
        /// update tab is removed only after the config load, and initialView runs last, once all
        /// values are in place.
        /// </summary>
        public void onLoadAction(MonitorGlobalParam globalParam, Label infoLabel, SettingDialogLeft settingDialogLeft)
        {
            this.labApplyInfo = infoLabel;
            this.settingDialogLeft = settingDialogLeft;
            m_globalParam = globalParam;            
            loadSystemSettingConfig();

            // When the update service reports no auto-update support, its whole tab page is taken
            // out of tabControl1 rather than left disabled.
            if(!AutoUpdateService.AutoUpdateService.IsSupportAutoUpdate()) {
                tabControl1.TabPages.Remove(tabPageUpdateAutomately);
            }

            initialView();
        }

        #region 设置部分，点击左侧导航栏的"系统设置"后产生
        /// <summary>
        /// Copies each config value into its control, one setting at a time. Stored values that fit
        /// no choice fall back to a fixed default: MKV for the file format, UDP for data dialog,
        /// Baidu for the map, Refuse for invitations, the message form for prompts and "normal" for
        /// the map icon. NumericUpDown.Value throws when given a value outside its Minimum and
        /// Maximum, which is why some values below are range-checked before they are assigned.
        /// </summary>
        private void loadSystemSettingConfig()
        {
            this.textBoxRecordSavePath.Text = m_globalParam.config.LocalRecordPath;
            this.textBoxDownloadFileSavePath.Text = m_globalParam.config.DownloadFileSavePath;
            this.richTextBoxInfo.Text = AutoUpdateService.AutoUpdateService.GetLocalVersionDes();

            // The stored value is divided by 60 before display in the single-file box; a stored
            // 1800 shows as 30.
            this.digitTextBoxSingleFileMinute.Text = (m_globalParam.config.MaxSingleRecordFileTime / 60).ToString();
            this.checkBoxAutoSaveRecord.Checked = m_globalParam.config.AutoBeginRecord;
            // The format is stored as the enum's integer written out as a string, so the
            // comparison is made against that text; any other text selects MKV.
            if (m_globalParam.config.FileStorageFormat == ((int)SelraRix.Configuration.EFileType.FILE_TYPE_MKV).ToString()) {
                this.radioButtonMKV.Checked = true;
            } else if (m_globalParam.config.FileStorageFormat == ((int)SelraRix.Configuration.EFileType.FILE_TYPE_MP4).ToString()) {
                this.radioButtonMP4.Checked = true;
            } else
                this.radioButtonMKV.Checked = true;
            this.textBoxSnapshotPath.Text = m_globalParam.config.DefaultCaptureRoot;
            this.checkBoxSnapshot2DefaultPath.Checked = m_globalParam.config.SaveCapture2DefaultPath;
            this.digitTextBoxSnapshotQuality.Text = m_globalParam.config.CaptureQuality.ToString();
            this.digitTextBoxTalkVolume.Text = m_globalParam.config.SpeakVolume.ToString();
            this.digitTextBoxServerTimerOutSec.Text = m_globalParam.config.ServerTimeoutSec.ToString();
            this.checkBoxSaveLastCapturePath.Checked = m_globalParam.config.SaveLastPathAsDefaultCapturePath;
            this.digitTextBoxDialogMaxDelay.Text = m_globalParam.config.DialogMaxDelay.ToString();
            this.digitTextBoxDialogMinDelay.Text = m_globalParam.config.DialogMinDelay.ToString();
            this.digitTextBoxServerRetryTimes.Text = m_globalParam.config.ServerRetryTimes.ToString();
            this.digitTextBoxServerRetryInterval.Text = m_globalParam.config.ServerRetryInterval.ToString();
            this.digitTextBoxPuRetryTimes.Text = m_globalParam.config.PuRetryTimes.ToString();
            this.digitTextBoxPuRetryInterval.Text = m_globalParam.config.PuRetryInterval.ToString();
            this.checkBoxPuRetry.Checked = m_globalParam.config.PuRetry;
            this.checkBoxAlloweOpenDialog.Checked = m_globalParam.config.PuOpenDialog;
            this.checkBoxServerRetry.Checked = m_globalParam.config.ServerRetry;
            this.checkBoxShowDialogStatInfo.Checked = m_globalParam.config.DialogStatisticInfoShow;
            this.checkBoxShowInstantGps.Checked = m_globalParam.config.ShowInstantGps;
            this.checkBoxAutorun.Checked = m_globalParam.config.AutoRun;
            this.checkBoxAutoUpdate.Checked = m_globalParam.config.isUpdateAuto;
            // When the stored domain equals the built-in update domain, the box is left empty, so
            // only a custom domain is shown.
            this.textBoxDomainName.Text = m_globalParam.config.domainName == SelraRix.BVSDKAdapter.UPDATE_DOMAIN ? "" : m_globalParam.config.domainName;
            this.dtbSortDeviceListInterval.Text = m_globalParam.config.SortDeviceListInterval.ToString();
            // new Decimal(10, 0, 0, true, 1) is -1.0 (10 with one decimal place and a negative
            // sign). That value marks "always record": the minute box is set to 5 and disabled,
            // and the always check box is ticked.
            if (m_globalParam.config.ManualRemoteRecordTime == new Decimal(10, 0, 0, true, 1)) {
                this.nudManualRemoteRecordTime.Value = new Decimal(5);
                this.nudManualRemoteRecordTime.Enabled = false;
                this.checkBoxRemoteRecordAlways.Checked = true;
            } else {
                // new Decimal(600, 0, 0, false, 1) is 60.0, so the stored time is divided by 60
                // for display; a stored 600 shows as 10. A result outside the box's range is
                // replaced with 5, because assigning it directly would throw.
                Decimal tmp = m_globalParam.config.ManualRemoteRecordTime / new Decimal(600, 0, 0, false, 1);
                if (tmp > this.nudManualRemoteRecordTime.Maximum || tmp < this.nudManualRemoteRecordTime.Minimum) {
                    tmp = new Decimal(5);
                }
                this.nudManualRemoteRecordTime.Value = tmp;
            }
            //数据调度方式配置
            this.radioButtonDataDialog_TCP.Checked = false;
            // Both buttons are cleared first; only the exact text "TCP" selects TCP, and every
            // other value selects UDP.
            this.radioButtonDataDialog_UDP.Checked = false;
            if (this.m_globalParam.config.DataDialogType.Equals("TCP")) {
                this.radioButtonDataDialog_TCP.Checked = true;
            } else {
                this.radioButtonDataDialog_UDP.Checked = true;
            }
            //视频旋转
            switch (m_globalParam.config.eDefaultRotateAngel) {
                // The switch has no default branch, so an angle matching none of these cases
                // leaves the rotation buttons as InitializeComponent set them.
                case EDefaultRotateAngel.DEFAULTRORATE_NONE: radioRotate0.Checked = true; break;
                case EDefaultRotateAngel.DEFAULTRORATE_90: radioRotate90.Checked = true; break;
                case EDefaultRotateAngel.DEFAULTRORATE_180: radioRotate180.Checked = true; break;
                case EDefaultRotateAngel.DEFAULTRORATE_270: radioRotate270.Checked = true; break;
            }

            checkBoxIsScreenFilled.Checked = m_globalParam.config.eIsScreenFilled;
            //接收方式
            this.rbTranVA.Checked = m_globalParam.config.MediaTranOpt.Equals("MEDIA");
            this.rbTranAudio.Checked = m_globalParam.config.MediaTranOpt.Equals("AUDIO");
            this.rbTranVideo.Checked = m_globalParam.config.MediaTranOpt.Equals("VIDEO");
            //电子地图
            int mapTypeOfFile = m_globalParam.config.EleMapTypeOfFile;
            // The stored map type is compared with each known type in turn; any other number falls
            // through to the final else and selects the Baidu map.
            if (mapTypeOfFile == BVMapAdapter.BVMAP_Map_Type.BVMAP_MAP_TYPE_BAIDU)
                this.rbBaiduMap.Checked = true;
            else if (mapTypeOfFile == BVMapAdapter.BVMAP_Map_Type.BVMAP_MAP_TYPE_GOOGLE)
                this.rbGoogleMap.Checked = true;
            else if (mapTypeOfFile == BVMapAdapter.BVMAP_Map_Type.BVMAP_MAP_TYPE_FLASH)
                this.rbStaticMap.Checked = true;
            else if (mapTypeOfFile == BVMapAdapter.BVMAP_Map_Type.BVMAP_MAP_TYPE_GAODE)
                this.rbAMap.Checked = true;
            else if (mapTypeOfFile == BVMapAdapter.BVMAP_Map_Type.BVMAP_MAP_TYPE_BAIDU_OFFLINE)
                this.rbBD_Offline.Checked = true;
            else if (mapTypeOfFile == BVMapAdapter.BVMAP_Map_Type.BVMAP_MAP_TYPE_OSM_OFFLINE)
                this.rbOSM_Offline.Checked = true;
            else
                this.rbBaiduMap.Checked = true;
            this.m_checkBoxShowGPSInMap.Checked = m_globalParam.config.IsShowGpsInMap;
            this.m_checkBoxShowPUGeneralInfo.Checked = m_globalParam.config.IsShowGeneralInfo;
            //启动时方式
            this.cbxIsUpdateBeginTransMode.Checked = false;
            // The startup position is shown only when both longitude and latitude differ from
            // INVALID_POSITION; if either one is invalid, both boxes keep their earlier text.
            if ((m_globalParam.config.StartupLongitude != SelraRix.Configuration.INVALID_POSITION)
                && (m_globalParam.config.StartupLatitude != SelraRix.Configuration.INVALID_POSITION)) {
                this.tNumEditBoxLatitude.Text = m_globalParam.config.StartupLatitude.ToString();
                this.tNumEditBoxLongitude.Text = m_globalParam.config.StartupLongitude.ToString();
            }
            try {
                // TrackBar.Value throws when the stored value lies outside the bar's range; the
                // empty catch swallows that, leaving the bar at its previous position.
                this.trackBarSmoothDelayBalance.Value = m_globalParam.config.DialogSmoothVsDelay;
            } catch { }
            string psw = m_globalParam.config.LockScreenPsw;
            // The same stored password goes into both fields, so the new and confirm boxes match
            // after a load.
            this.textBoxNewPsw.Text = psw;
            this.textBoxNewPsw2.Text = psw;

            // The language list is rebuilt from the installed language packages on each load; when
            // none are found, a single default entry is added so the box is never empty.
            this.cbLanguage.Items.Clear();
            foreach (LanguagePackageManager.LanguagePackage lp in LanguagePackageManager.Instance.LanguagePackageList) {
                this.cbLanguage.Items.Add(lp.Language);
            }
            //can't find any language pack files
            if (this.cbLanguage.Items.Count == 0) {
                this.cbLanguage.Items.Add("简体中文");//default language
            }
            this.cbLanguage.SelectedItem = LanguagePackageManager.Instance.GetLanguageName(this.m_globalParam.config.LanguageFileName);



            // Fills the prompt-time box and the prompt style buttons from config; see
            // setMsgDispayInfo.
            setMsgDispayInfo();
            this.checkBoxAlwayshint.Checked = m_globalParam.config.MsgAlwaysHint;
            //上下线提示 家工改成一个按钮提示  
            bool bHintPuOnline = m_globalParam.config.IsHintPuOnline != 0 ? true : false;
            bool bHintPuOffline = m_globalParam.config.IsHintPuOffline != 0 ? true : false;
            bool bHintUserLogin = m_globalParam.config.IsHintUserLogin != 0 ? true : false;
            bool bHintUserLogout = m_globalParam.config.IsHintUserLogout != 0 ? true : false;
            bool bHintServerDisConnect = m_globalParam.config.IsHintServerDisConnect != 0 ? true : false;

            // One check box stands for two stored flags: it is ticked only when both online and
            // offline hints are on, so a config with only one of them on shows it unticked.
            checkBoxHintPu.Checked = bHintPuOnline & bHintPuOffline;
            checkBoxHintUser.Checked = bHintUserLogin & bHintUserLogout;
            checkBoxHintServerDisConnect.Checked = bHintServerDisConnect;

            // A stored -1 means "always blink" and ticks the check box below; any other value
            // unticks it.
            numericUpDownNodeBlinkTime.Value = (decimal)m_globalParam.config.NodeBlinkTime;

            if (decimal.MinusOne == numericUpDownNodeBlinkTime.Value) {
                checkBoxAlwaysBlink.Checked = true;
            } else {
                checkBoxAlwaysBlink.Checked = false;
            }


            numericUpDownServerDisInterval.Value = (decimal)m_globalParam.config.ServerDisInterval;

            // Sound settings are loaded by their own component, which the constructor prepared
            // through InitNotifySoundSet.
            m_NotifySoundSet.LoadNotifySoundSet();

            this.AlarmEventModeList.Clear();
            // Called before AlarmModeList is read, so the loop below runs over the list this call
            // prepares.
            m_globalParam.config.GetAlarmModeList();
            foreach (int value in m_globalParam.config.AlarmModeList) {
                this.AlarmEventModeList.Add(value);
            }

            this.m_AlarmEventAudioList.Clear();
            System.Collections.ArrayList alarmAudioList = m_globalParam.config.GetAlarmEventAudioList();
            // A null audio list is tolerated and simply leaves the local list empty.
            if (alarmAudioList != null) {
                for (int i = 0; i < alarmAudioList.Count; i++) {
                    string audio = (string)alarmAudioList[i];
                    this.m_AlarmEventAudioList.Add(audio);
                }
            }

            // Items.Clear also resets SelectedIndex to -1, so if a stored icon matches none of the
            // keys, no icon ends up selected; only a null or empty value selects the first entry.
            this.m_cbx_mapIcon.Items.Clear();
            foreach (string item in items) {
                // Each key is translated for display, with the key itself passed as the fallback
                // text.
                string itemString = MultiLanguage.ConvertString("SettingDialog", item, item);
                m_cbx_mapIcon.Items.Add(itemString);
            }
            string str = m_globalParam.config.mapIcon;
            if (str == null || str.Length == 0) {
                m_cbx_mapIcon.SelectedIndex = 0;
            } else {
                for (int kk = 0; kk < items.Length; kk++) {
                    if (items[kk] == str) {
                        m_cbx_mapIcon.SelectedIndex = kk;
                    }
                }
            }
            // Voice clip, transfer rate and file size are assigned straight to their boxes without
            // the range check used for the remote record time.
            this.checkBoxSendVoiceClip.Checked = m_globalParam.config.SendVoiceClip;
            this.nudVoiceClipTime.Value = m_globalParam.config.VoiceClipMaxTime;
            this.nUDMaxFileTransferRate.Value = m_globalParam.config.ChatMaxFileTransferRate;
            this.numericUpDownMaxFileSize.Value = m_globalParam.config.ChatMaxFileSize;
            this.checkBoxRestoreMultipleGroupListenStatus.Checked = m_globalParam.config.RestoreMultipleGroupListenStatus;
            // Only the exact texts "REFUSE", "PROMPT" and "AGREE" are recognized; anything else
            // selects Refuse.
            if (this.m_globalParam.config.HandleInvitationJoinConf.Equals("REFUSE")) {
                this.radioButtonRefuse.Checked = true;
            } else if (this.m_globalParam.config.HandleInvitationJoinConf.Equals("PROMPT")) {
                this.radioButtonPrompt.Checked = true;
            } else if (this.m_globalParam.config.HandleInvitationJoinConf.Equals("AGREE")) {
                this.radioButtonAgree.Checked = true;
            } else {
                this.radioButtonRefuse.Checked = true;
            }
            // The two point-type boxes are only ever ticked here, never cleared, so a box stays
            // ticked from an earlier load if its type has since been dropped from the list.
            foreach (Configuration.RECORD_PLAY_POINT_TYPE type in this.m_globalParam.config.RecordPlayPointType) {
                if (type == Configuration.RECORD_PLAY_POINT_TYPE.BVU_RECORD_POINT_TYPE_SATELLITE) {
                    this.checkBoxButtonSatellite.Checked = true;
                } else if (type == Configuration.RECORD_PLAY_POINT_TYPE.BVU_RECORD_POINT_TYPE_BASESTATION) {
                    this.checkBoxBaseStation.Checked = true;
                }
            }
        }

        #endregion

        /// <summary>
        /// Lets the user pick the record folder with a folder browser that is disposed when the
        /// using block ends. Cancelling leaves the text box unchanged.
        /// </summary>
        private void buttonRecordSavePath_Click(object sender, System.EventArgs e)
        {
            using (FolderBrowserDialog folderBrowserCaptureRoot = new FolderBrowserDialog())
            {
                if (folderBrowserCaptureRoot.ShowDialog() == DialogResult.OK)
                {
                    // The path length is measured in UTF-8 bytes, not characters, and 55 is added
                    // before comparing with 255. A 200-byte path gives 255 and is accepted, a
                    // 201-byte path gives 256 and is refused; a non-ASCII character takes two or
                    // more bytes, so such paths reach the limit with fewer characters.
                    if (System.Text.Encoding.UTF8.GetBytes(folderBrowserCaptureRoot.SelectedPath).Length + 55 > 255)
                    {
                        // On a path that is too long the error box is shown and the text box keeps
                        // its earlier value.
                        CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "目录名超长"),
                                                    MessageBoxIcon.Error, MessageBoxButtons.OK);
                        return;
                    }
                    else
                    {
                        this.textBoxRecordSavePath.Text = folderBrowserCaptureRoot.SelectedPath;
                    }
                }
            }
        }

        /// <summary>
        /// Turns the prompt-style buttons back into a MsgShowMode, the reverse of setMsgDispayInfo.
        /// The buttons are tested in a fixed order, and if none is checked the message form mode is
        /// returned, the same default that setMsgDispayInfo uses.
        /// </summary>
        public SelraRix.Configuration.MsgShowMode GetApplyDisplayMode()
        {
            if (this.rbPromptBalloon.Checked)
                return MsgShowMode.MSG_SHOW_BY_BALLOON;
            else if (this.rbPromptMsgForm.Checked)
                return MsgShowMode.MSG_SHOW_BY_MESSAGEFORM;
            else if (this.rbPromptNone.Checked)
                return MsgShowMode.MSG_SHOW_BY_NONE;
            else if (this.rbPromptStatusbarPrompt.Checked)
                return MsgShowMode.MSG_SHOW_BY_STATUSBAR;
            else
                return MsgShowMode.MSG_SHOW_BY_MESSAGEFORM;
        }

        //显示设置消息类型
        protected void setMsgDispayInfo()
        {
            // The display time is assigned straight to the NumericUpDown, so it must already lie
            // within that box's range.
            this.numUpDownPromptShowTime.Value = m_globalParam.config.MsgShowTimeSecond;
            // Each known mode checks its matching button; an unknown mode checks the message form
            // button, the same fallback GetApplyDisplayMode returns.
            switch (m_globalParam.config.MsgDisplayMode) {
                case MsgShowMode.MSG_SHOW_BY_BALLOON:                
                    this.rbPromptBalloon.Checked = true;
                    break;

                case MsgShowMode.MSG_SHOW_BY_MESSAGEFORM:
                    this.rbPromptMsgForm.Checked = true;
                    break;

                case MsgShowMode.MSG_SHOW_BY_NONE:
                    this.rbPromptNone.Checked = true;
                    break;

                case MsgShowMode.MSG_SHOW_BY_STATUSBAR:                
                    this.rbPromptStatusbarPrompt.Checked = true;
                    break;

                default:
                    this.rbPromptMsgForm.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Clears the apply status message. Disabling the timer first makes each start fire only
        /// once; both the image key and the text are emptied so no icon stays behind. It uses
        /// labApplyInfo, which is set only by onLoadAction.
        /// </summary>
        public void applySettingTimer_Tick(object sender, EventArgs e)
        {
            this.applySettingTimer.Enabled = false;
            this.labApplyInfo.ImageKey = "";
            this.labApplyInfo.Text = "";
        }
    }
}
