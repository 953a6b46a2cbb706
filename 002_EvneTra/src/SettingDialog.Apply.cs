/*
 * Validates the settings dialog's controls, copies them into fresh configuration objects, saves
 * them, writes the config file and then tells the running parts of the program to reload. The
 * Apply button and the OK path both go through applyConfig, which returns false only on the
 * validation failures at its start; after that everything is saved in one pass. The tab-switching
 * handler applies a smaller set of checks when the user leaves a page: the lock-password check,
 * the delay range and DigitTextBox validity. The folder pickers and check-box handlers keep the
 * path fields in a usable state before they are applied. Shared state is m_globalParam.config,
 * which some settings write directly while the rest go through configToDisk and saveSystemConfig.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AutoUpdateService;
using Microsoft.Win32;
using SelraRix;
using static SelraRix.Event;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Threading;
using BrariDex;
using EvneTra.Resources;

namespace EvneTra
{
    public partial class SettingDialog : UserControl, IUpdateClient
    {

        /// <summary>
        /// On a successful apply, shows the localized "saved" text with the ok icon in labApplyInfo
        /// and starts a 1500 ms timer; nothing is shown when applyConfig returns false, because its
        /// own message box has already reported the problem.
        /// </summary>
        public void buttonApply_Click(object sender, EventArgs e)
        {
            if (applyConfig())
            {
                string str = MultiLanguage.ConvertString("SettingDialog", "SaveSucceed", "配置已保存");
                labApplyInfo.Text = "     " + str;
                labApplyInfo.Image = System.Drawing.Image.FromHbitmap(Properties.Resources.ok.ToBitmap().GetHbitmap());
                labApplyInfo.ForeColor = Color.Green;
                labApplyInfo.ForeColor = Color.Black;

                // The timer is created and its Tick handler attached only once, so repeated clicks
                // reuse it instead of stacking handlers; each click resets the interval and
                // enables it again.
                if (applySettingTimer == null)
                {
                    applySettingTimer = new System.Windows.Forms.Timer();
                    applySettingTimer.Tick += new EventHandler(applySettingTimer_Tick);
                }
                applySettingTimer.Interval = 1500;
                applySettingTimer.Enabled = true;
            }
        }

        /// <summary>
        /// 保存成功：False， 失败：True
        /// </summary>
        /// <returns></returns>
        public bool buttonOK_Click()
        {
            if (applyConfig())
            {
                return false;   //设置保存成功，消息框关闭
            }
            else
            {
                return true;    //取消保存，继续设置。
            }
        }

        /// <summary>
        /// Runs the validations first, and each failing check returns false before any
        /// configuration is written. Otherwise it fills configToDisk, the alarm mode and alarm
        /// audio objects, saves them, writes the file, notifies the other components, posts a local
        /// event and returns true.
        /// </summary>
        private bool applyConfig()
        {
            //持久化用户选项
            Configuration.SystemConfig configToDisk = new Configuration.SystemConfig();

            // A minimum delay above the maximum, e.g. min 500 and max 200, rejects the apply. The
            // talk page is brought forward, the min box gets focus, and both boxes are reset from
            // the saved config so the user starts again from valid values.
            if (digitTextBoxDialogMinDelay.TextValue > digitTextBoxDialogMaxDelay.TextValue)
            {
                tabControl1.SelectedTab = tabPageTalk;
                digitTextBoxDialogMinDelay.Focus();
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "延时最小值不能大于最大值"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                digitTextBoxDialogMinDelay.Text = m_globalParam.config.DialogMinDelay.ToString();
                digitTextBoxDialogMaxDelay.Text = m_globalParam.config.DialogMaxDelay.ToString();
                return false;
            }

            // Latitude must lie in [-90, 90] and longitude in [-180, 180]; e.g. latitude 95 fails.
            // Both boxes are cleared on failure, and nothing has been saved yet.
            if (tNumEditBoxLatitude.Value > 90 || tNumEditBoxLatitude.Value < -90
                || tNumEditBoxLongitude.Value > 180 || tNumEditBoxLongitude.Value < -180)
            {
                tabControl1.SelectedTab = tabEleMap;
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "经纬度不合法"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                tNumEditBoxLongitude.Text = tNumEditBoxLatitude.Text = "";
                return false;
            }

            if (textBoxNewPsw.Text.Length > 0 || textBoxNewPsw.Text.Length == 0)
            {
                string password;
                // getLockScreenPsw shows its own message on a failure, so this branch just aborts
                // the apply with false.
                if (getLockScreenPsw(out password))
                {
                    configToDisk.lockScreenPsw = password;   //锁屏密码
                }
                else
                    return false;
            }
            else
            {
                configToDisk.lockScreenPsw = m_globalParam.config.LockScreenPsw;   //锁屏密码            
            }

            configToDisk.autoBeginRecord = this.checkBoxAutoSaveRecord.Checked.ToString();
            // If neither format radio is checked, fileFormat keeps its constructed value.
            if (radioButtonMP4.Checked)
                configToDisk.fileFormat = Convert.ToInt32(GARNEMEX_FILE_STORAGE_TYPE.GARNEMEX_FILE_STORAGE_TYPE_MP4).ToString();
            else if (radioButtonMKV.Checked)
                configToDisk.fileFormat = Convert.ToInt32(GARNEMEX_FILE_STORAGE_TYPE.GARNEMEX_FILE_STORAGE_TYPE_MKV).ToString();

            configToDisk.capturePath = this.textBoxSnapshotPath.Text;
            configToDisk.figQuality = this.digitTextBoxSnapshotQuality.Text;
            configToDisk.localRecordPath = this.textBoxRecordSavePath.Text;
            configToDisk.downFileSavePath = this.textBoxDownloadFileSavePath.Text;
            configToDisk.saveCaptureToDefaultPath = this.checkBoxSnapshot2DefaultPath.Checked.ToString();
            configToDisk.serverTimeOutSec = this.digitTextBoxServerTimerOutSec.Text;
            // The box holds minutes and the stored value is seconds, e.g. 30 gives "1800".
            // int.Parse throws on text that is not an integer, and the exception leaves
            // applyConfig before saveSystemConfig is reached.
            configToDisk.singleRecordTime = ((int.Parse(digitTextBoxSingleFileMinute.Text) * 60)).ToString();
            configToDisk.speakVolume = this.digitTextBoxTalkVolume.Text;
            configToDisk.saveLastAsDefaultCapturePath = this.checkBoxSaveLastCapturePath.Checked.ToString();
            configToDisk.dialogMaxDelay = this.digitTextBoxDialogMaxDelay.Text;
            configToDisk.dialogMinDelay = this.digitTextBoxDialogMinDelay.Text;
            configToDisk.dialogSmoothVsDelay = trackBarSmoothDelayBalance.Value.ToString();
            configToDisk.serverRetryTimes = this.digitTextBoxServerRetryTimes.Text;
            configToDisk.serverRetryInterval = this.digitTextBoxServerRetryInterval.Text;
            configToDisk.puRetryTimes = this.digitTextBoxPuRetryTimes.Text;
            configToDisk.puRetryInterval = this.digitTextBoxPuRetryInterval.Text;
            configToDisk.puRetry = this.checkBoxPuRetry.Checked.ToString();
            configToDisk.puOpendialog = this.checkBoxAlloweOpenDialog.Checked.ToString();
            configToDisk.serverRetry = this.checkBoxServerRetry.Checked.ToString();
            configToDisk.dialogStatisticInfoShow = this.checkBoxShowDialogStatInfo.Checked.ToString();
            configToDisk.showInstantGps = this.checkBoxShowInstantGps.Checked.ToString();

            configToDisk.msgShowTime = this.numUpDownPromptShowTime.Value.ToString();
            configToDisk.msgShowMode = GetApplyDisplayMode().ToString();
            configToDisk.msgAlwaysHint = this.checkBoxAlwayshint.Checked.ToString();
            // One check box drives both the offline and the online hint, stored as "1" or "0"; the
            // user check box below does the same for login and logout.
            string szhintPu = this.checkBoxHintPu.Checked ? "1" : "0";
            configToDisk.szHintPuOffline = szhintPu;
            configToDisk.szHintPuOnline = szhintPu;
            string szhintUser = this.checkBoxHintUser.Checked ? "1" : "0";
            configToDisk.szHintUserLogout = szhintUser;
            configToDisk.szHintUserLogin = szhintUser;
            configToDisk.szHintServerDisConnect = this.checkBoxHintServerDisConnect.Checked ? "1" : "0";

            configToDisk.szNodeBlinkTime = numericUpDownNodeBlinkTime.Value.ToString();
            configToDisk.szServerDisInterval = numericUpDownServerDisInterval.Value.ToString();

            // Sound file names come from m_NotifySoundSet, one per notify type, rather than from
            // controls on this page.
            configToDisk.szServerDisconnectSound = m_NotifySoundSet.GetNotifySoundFile(NotifySoundSet.NotifySoundType.ServerDisconnect);
            configToDisk.szNewIMMessage = m_NotifySoundSet.GetNotifySoundFile(NotifySoundSet.NotifySoundType.NewIMMessage);
            configToDisk.szConfStartSpeakOK = m_NotifySoundSet.GetNotifySoundFile(NotifySoundSet.NotifySoundType.ConfStartSpeakOK);
            configToDisk.szConfStartSpeakFailed = m_NotifySoundSet.GetNotifySoundFile(NotifySoundSet.NotifySoundType.ConfStartSpeakFailed);
            configToDisk.szConfEndSpeak = m_NotifySoundSet.GetNotifySoundFile(NotifySoundSet.NotifySoundType.ConfEndSpeak);

            // Maps the three transfer radios to "MEDIA", "VIDEO" or "AUDIO"; if none is checked
            // the stored value is "ERROR".
            if (rbTranVA.Checked)   //BVU_CHANNEL_TRANS_MODE_MEDIA
            {
                configToDisk.mediaTransferOpt = "MEDIA";
            }
            else if (rbTranVideo.Checked)   //仅视频
            {
                configToDisk.mediaTransferOpt = "VIDEO";
            }
            else if (rbTranAudio.Checked)   //仅音频 
            {
                configToDisk.mediaTransferOpt = "AUDIO";
            }
            else
                configToDisk.mediaTransferOpt = "ERROR";

            // Written straight into the live config instead of configToDisk, so it takes effect
            // even though it is not part of the saved SystemConfig; ModChannelTransMode at the end
            // of this method runs after it.
            m_globalParam.config.IsChangeBeginTransMode = cbxIsUpdateBeginTransMode.Checked;

            if (radioButtonDataDialog_TCP.Checked)
                configToDisk.dataDialogType = "TCP";
            else
                configToDisk.dataDialogType = "UDP";

            // Defaults to "0" when none of the 90, 180 or 270 radios is checked, so the
            // zero-degree radio needs no branch of its own.
            string angle = "0";
            if (radioRotate90.Checked)
            {
                angle = "90";
            }
            else if (radioRotate180.Checked)
            {
                angle = "180";
            }
            else if (radioRotate270.Checked)
            {
                angle = "270";
            }

            configToDisk.defaultRotateAngle = angle;
            configToDisk.isScreenFilled = this.checkBoxIsScreenFilled.Checked.ToString();

            // If no map radio is checked, mapType keeps its constructed value.
            if (rbBaiduMap.Checked == true)
            {
                configToDisk.mapType = "BaiduMap";
            }
            else if (rbGoogleMap.Checked == true)
            {
                configToDisk.mapType = "GoogleMap";
            }
            else if (rbStaticMap.Checked == true)
            {
                configToDisk.mapType = "StaticMap";
            }
            else if (rbAMap.Checked == true)
            {
                configToDisk.mapType = "GaoDeMap";
            }
            else if (rbBD_Offline.Checked == true)
            {
                configToDisk.mapType = "BD_Offline";
            }
            else if (rbOSM_Offline.Checked == true)
            {
                configToDisk.mapType = "OSM_Offline";
            }
            configToDisk.mapIsShowGeneralInfo = this.m_checkBoxShowPUGeneralInfo.Checked.ToString();
            configToDisk.mapIsShowGpsInMap = this.m_checkBoxShowGPSInMap.Checked.ToString();
            // One text box serves three map paths. Only the field for the selected map type
            // (static file, BD offline or OSM offline) takes its text, and the other two keep the
            // values already in the live config. For example, with StaticMap selected the BD and
            // OSM addresses are carried over unchanged.
            if (rbStaticMap.Checked == true)
            {
                configToDisk.mapFilePath = m_tbx_map_file_path.Text;
            }
            else
            {
                configToDisk.mapFilePath = m_globalParam.config.EleMapFilePath;
            }
            //bd offline path
            if (rbBD_Offline.Checked == true)
            {
                configToDisk.mapBDOfflineUrl = m_tbx_map_file_path.Text;
            }
            else
            {
                configToDisk.mapBDOfflineUrl = m_globalParam.config.EleMapBDOfflineUrl;
            }
            //OSM offline
            if (rbOSM_Offline.Checked == true)
            {
                configToDisk.mapOSMOfflineUrl = m_tbx_map_file_path.Text;
            }
            else
            {
                configToDisk.mapOSMOfflineUrl = m_globalParam.config.EleMapOSMOfflineUrl;
            }



            // autoRun is assigned only if the registry edit succeeds; on failure SetAutorun
            // reverts the check box and reports it, but the apply continues.
            SetAutorun(checkBoxAutorun.Checked, ref configToDisk.autoRun);        //注册表

            // The startup position is written only when both boxes have text, so clearing either
            // box leaves both fields at their constructed values.
            if (tNumEditBoxLatitude.Text.Length > 0 && tNumEditBoxLongitude.Text.Length > 0)
            {
                configToDisk.startupLatitude = tNumEditBoxLatitude.Text;
                configToDisk.startupLongitude = tNumEditBoxLongitude.Text;
            }

            bool bLanguageChanged = false;
            // The selected display name is mapped to a file name with ".lang" appended, e.g. a
            // mapping to "English" gives "English.lang". Comparing it with the current file
            // decides whether ChangeLanguage runs after saving.
            configToDisk.language = LanguagePackageManager.Instance.GetLanguageFileName(cbLanguage.SelectedItem.ToString()) + ".lang";
            if (configToDisk.language.Equals(m_globalParam.config.LanguageFileName) == false)
            {
                bLanguageChanged = true;
            }

            // The global language type is switched immediately. A file name not in this list
            // leaves ELanguageType unchanged.
            if (configToDisk.language.Equals("English.lang") == true)
            {
                MultiLanguage.ELanguageType = MultiLanguage.LanguageType.English;
            }
            else if (configToDisk.language.Equals("Italian.lang") == true)
            {
                MultiLanguage.ELanguageType = MultiLanguage.LanguageType.Italian;
            }
            else if (configToDisk.language.Equals("O'zbek.lang") == true)
            {
                MultiLanguage.ELanguageType = MultiLanguage.LanguageType.Ozbek;
            }
            else if (configToDisk.language.Equals("Polish.lang") == true)
            {
                MultiLanguage.ELanguageType = MultiLanguage.LanguageType.Polish;
            }
            else if (configToDisk.language.Equals("Russian.lang") == true)
            {
                MultiLanguage.ELanguageType = MultiLanguage.LanguageType.Russian;
            }
            else if (configToDisk.language.Equals("SimpChinese.lang") == true)
            {
                MultiLanguage.ELanguageType = MultiLanguage.LanguageType.SimpChinese;
            }
            else if (configToDisk.language.Equals("TradiChinese.lang") == true)
            {
                MultiLanguage.ELanguageType = MultiLanguage.LanguageType.TradiChinese;
            }

            // -1 is stored to mean record without a time limit; otherwise the minutes are stored
            // as seconds, e.g. 5 minutes gives 300.
            if (checkBoxRemoteRecordAlways.Checked == true)
            {
                configToDisk.manualRemoteRecordTime = (-1.0m).ToString();    //始终录制.
            }
            else
            {
                configToDisk.manualRemoteRecordTime = (this.nudManualRemoteRecordTime.Value * 60.0m).ToString();
            }

            // The icon is looked up by the combo box's SelectedIndex, so an item must be selected;
            // an index of -1 would not address an entry in items.
            configToDisk.mapIcon = items[m_cbx_mapIcon.SelectedIndex];
            configToDisk.sendVoiceClip = checkBoxSendVoiceClip.Checked.ToString();
            configToDisk.voiceClipMaxTime = nudVoiceClipTime.Value.ToString();

            // The adapter is told about a new transfer rate only when it differs from the saved
            // one, which avoids a call when nothing changed.
            if (nUDMaxFileTransferRate.Value != m_globalParam.config.ChatMaxFileTransferRate)
            {
                m_globalParam.IfAdapter.BVFileTransferSetGlobalParam((int)nUDMaxFileTransferRate.Value);
            }
            configToDisk.chatMaxFileTransferRate = nUDMaxFileTransferRate.Value.ToString();
            configToDisk.chatMaxFileSize =
                numericUpDownMaxFileSize.Value.ToString();

            configToDisk.restoreMultipleGroupListenStatus = checkBoxRestoreMultipleGroupListenStatus.Checked.ToString();

            //应用接受转发语音呼叫的消息的条件配置
            if (radioButtonRefuse.Checked)
            {
                configToDisk.handleInvitationJoinConf = "REFUSE";
            }
            if (radioButtonPrompt.Checked)
            {
                configToDisk.handleInvitationJoinConf = "PROMPT";
            }
            if (radioButtonAgree.Checked)
            {
                configToDisk.handleInvitationJoinConf = "AGREE";
            }
            //UI投影位置参考点显示配置保存
            string szRecordPlayPointType = ""; //位置基准点
            if (checkBoxButtonSatellite.Checked == true)    //按钮显示卫星
            {
                szRecordPlayPointType += Configuration.GetRecordPlayPointTypeStr(
                Configuration.RECORD_PLAY_POINT_TYPE.BVU_RECORD_POINT_TYPE_SATELLITE);   //卫星
                szRecordPlayPointType += "|";
            }
            if (checkBoxBaseStation.Checked == true)    //按钮显示基站
            {
                szRecordPlayPointType += Configuration.GetRecordPlayPointTypeStr(
                Configuration.RECORD_PLAY_POINT_TYPE.BVU_RECORD_POINT_TYPE_BASESTATION);   //基站
            }
            configToDisk.record_point_display_type = szRecordPlayPointType;

            configToDisk.sortDeviceListInterval = this.dtbSortDeviceListInterval.Text;

            // Like IsChangeBeginTransMode, these two go directly to the live config and are not
            // part of configToDisk.
            m_globalParam.config.ButtonsFocus = comboBoxFocusButtonsSelection.SelectedIndex;
            m_globalParam.config.InitScreenNum = comboBoxInitSCreenNum.SelectedIndex;

            // The system section is stored first; the file itself is written only after the alarm
            // sections are stored too, so all three land in the same writeConfigFile call.
            m_globalParam.config.saveSystemConfig(configToDisk);

            Configuration.AlarmEventModeConfig configAEMode = new Configuration.AlarmEventModeConfig();
            Configuration.AlarmEventAudioConfig configAEAudio = new Configuration.AlarmEventAudioConfig();

            //修正：报警音频文件全局文件名编辑框修改应用设置失效问题
            if (textBoxAudioFilePath.Text.Length > 0)
            {
                configAEMode.amAudioFilePath = textBoxAudioFilePath.Text;
            }

            int nListSize = this.AlarmEventModeList.Count;
            try
            {
                // The list is read by position, so its order must match exactly: index 0 is disk
                // error and index 31 is user logout, 32 entries in all. If an index past the end
                // throws, the empty catch swallows it. Fields assigned before that point are kept
                // and the rest stay as constructed.
                int nTmp = -1;
                configAEMode.amDiskError = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amFace = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amFallDown = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amSOS = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amVideoLost = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amVideoMd = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amVideoOcclusion = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amAlertIn = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amPeriod = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amPuOnline = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amPuOffline = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amLowTemperature = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amHighTemperature = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amSlowSpeed = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amOverSpeed = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amInToRegion = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amOutRegion = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amLowVoltage = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amHighVoltage = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amDeviceStill = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amDeviceInverted = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amRemBattery = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amDisassemble = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amLowPower = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amIntoRoute = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amOutRoute = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amTakeOffHat = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amCollideHat = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amNruOnline = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amNruOffline = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amUserLogin = AlarmEventModeList[++nTmp].ToString();
                configAEMode.amUserLogout = AlarmEventModeList[++nTmp].ToString();
            }
            catch (System.Exception e)
            {
            }

            try
            {
                // Same positional layout as the mode list, 32 entries from disk error to user
                // logout. A cast or index failure is swallowed the same way and leaves the
                // remaining audio fields as constructed.
                int nTmp = -1;
                configAEAudio.audio_DiskError = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_Face = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_FallDown = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_SOS = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_VideoLost = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_VideoMd = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_VideoOcclusion = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_AlertIn = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_Period = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_PuOnline = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_PuOffline = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_LowTemperature = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_HighTemperature = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_SlowSpeed = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_OverSpeed = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_InToRegion = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_OutRegion = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_LowVoltage = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_HighVoltage = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_DeviceStill = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_DeviceInverted = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_RemBattery = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_Disassemble = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_LowPower = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_IntoRoute = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_OutRoute = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_TakeOffHat = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_CollideHat = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_NruOnline = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_NruOffline = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_UserLogin = (string)this.m_AlarmEventAudioList[++nTmp];
                configAEAudio.audio_UserLogout = (string)this.m_AlarmEventAudioList[++nTmp];
            }
            catch (System.Exception e)
            {
            }

            // Written straight into the live config, and only when it differs from the current
            // value.
            if (checkBoxAutoUpdate.Checked != m_globalParam.config.isUpdateAuto)
            {
                m_globalParam.config.isUpdateAuto = checkBoxAutoUpdate.Checked;
            }

            // The domain name is trimmed of surrounding spaces before it is stored in the live
            // config.
            m_globalParam.config.domainName = textBoxDomainName.Text.Trim();
            m_globalParam.config.saveAlarmEventModeConfig(configAEMode);
            m_globalParam.config.saveAlarmEventAudioConfig(configAEAudio);
            // Persists everything stored above, including the directly written fields, in one
            // write.
            m_globalParam.config.writeConfigFile();


            // When the session is currently retrying and server retry has just been turned off,
            // only the main form reapplies its settings. In every other case the dialog, monitors
            // and map review list each reapply theirs.
            if (m_globalParam.garnemexSession.SessionOnRetry && !m_globalParam.config.ServerRetry)
            {
                m_globalParam.MonitorMainForm.applySettingConfig();
            }
            else
            {
                m_globalParam.garnemexDialog.applyClientConfig();
                m_globalParam.monitors.applySettingConfig();
                m_globalParam.mapReviewList.applySettingConfig();
            }

            // The language switch runs after the file is written, so the new language file name is
            // already saved when the UI strings are reloaded.
            if (bLanguageChanged)
            {
                m_globalParam.ChangeLanguage();
                settingDialogSwitch.ChangeLanguage();
                autoUpdate_TransString();
            }

            //用户配置已更改 提示            
            EventRecord evPU = new EventRecord(MultiLanguage.ConvertString("SHOW_BOX_MSG", "NATIVE_CONFIG_CHANGE", "本地配置更改"));
            evPU.mainType = MainEventType.System;
            evPU.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
            evPU.source = EventSource.Local;
            evPU.subType = 0;
            evPU.usrName = m_globalParam.config.LoginUsrName;
            m_globalParam.cuToInterface.showMessageBox(evPU, CuToInterface.SHOW_MSG_TYPE.SHOW);


            // Tells the video review to update its channel transfer mode, using the
            // IsChangeBeginTransMode flag set earlier in this method.
            m_globalParam.videoReview.ModChannelTransMode(CuSession.Channel.ChangeTransModeOPT.Update);

            if ((m_globalParam != null) && (m_globalParam.mapReviewList != null))
            {
                m_globalParam.mapReviewList.ModifyDefaultChannelMediaDirection();
            }

            // Reaching here means all validations passed; failures inside SetAutorun or the alarm
            // list reads do not change this result.
            return true;
        }

        /// <summary>
        /// Accepts an empty password or one of at least 6 characters, and only when both boxes
        /// match. For example "abc" is rejected as too short, "" in both boxes yields "", and
        /// "abcdef" against "abcdeg" shows the mismatch message. A rejected entry returns false
        /// with password set to "".
        /// </summary>
        private bool getLockScreenPsw(out string password)
        {
            if (textBoxNewPsw.TextLength < 6 && textBoxNewPsw.TextLength != 0)
            {
                CuToInterface.showWinMsgBox(ResourceUIStrings.SystemSettingControl_NewPswNotLessThan + 6.ToString(), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                password = "";
                return false;
            }
            else if (textBoxNewPsw.Text.Equals(textBoxNewPsw2.Text))
            {
                password = textBoxNewPsw.Text;
                return true;
            }

            CuToInterface.showWinMsgBox(ResourceUIStrings.SystemSettingControl_NewPswDiff, MessageBoxIcon.Hand, MessageBoxButtons.OK);
            password = "";
            return false;
        }

        /// <summary>
        /// Turning automatic recording on requires an existing record path. If the path is empty or
        /// missing, the box is unchecked again, which raises this handler once more with Checked
        /// false, and that call does nothing.
        /// </summary>
        private void checkBoxAutoSaveRecord_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxAutoSaveRecord.Checked == true)
            {
                if (textBoxRecordSavePath.Text.Length == 0)
                {
                    CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "保存文件位置不能为空"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    checkBoxAutoSaveRecord.Checked = false;
                    return;
                }

                // Directory.Exists is false for a missing directory and also when the path cannot
                // be checked, so either case unchecks the box.
                if (Directory.Exists(textBoxRecordSavePath.Text) == false)
                {
                    CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "录像保存路径不存在"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    checkBoxAutoSaveRecord.Checked = false;
                }
            }
        }

        /// <summary>
        /// Lets the user pick the snapshot folder and stores it with a trailing backslash.
        /// </summary>
        private void buttonSnapshotPath_Click(object sender, EventArgs e)
        {
            // Do a openFolder
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // Show the FolderBrowserDialog.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // 53 bytes are reserved for the generated file name and the whole path must
                    // fit in 255 UTF-8 bytes. A 202-byte folder gives 255 and is accepted, while a
                    // 210-byte folder gives 263 and is rejected. Non-ASCII characters count as
                    // more than one byte each.
                    if (Encoding.UTF8.GetBytes(dialog.SelectedPath).Length + 53 > 255)
                    {
                        CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "目录名超长"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                        return;
                    }

                    //SnapshotAndRecord[YYYYMMDD_HHMMSS_XXX]+文件类型,文件名必须满足长度小于260,目录的长度必须小于256
                    if (dialog.SelectedPath.EndsWith("\\"))
                        textBoxSnapshotPath.Text = dialog.SelectedPath;
                    else
                        textBoxSnapshotPath.Text = dialog.SelectedPath + "\\";
                }
            }
        }


        /// <summary>
        /// Mirrors checkBoxAutoSaveRecord_CheckedChanged for the snapshot path: the box can stay
        /// checked only when the path is non-empty and exists.
        /// </summary>
        private void checkBoxSnapshot2DefaultPath_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxSnapshot2DefaultPath.Checked == true)
            {
                if (textBoxSnapshotPath.Text.Length == 0)
                {
                    CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "保存文件位置不能为空"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    checkBoxSnapshot2DefaultPath.Checked = false;
                    return;
                }

                if (Directory.Exists(textBoxSnapshotPath.Text) == false)
                {
                    CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "路径不存在"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    checkBoxSnapshot2DefaultPath.Checked = false;
                }
            }
        }

        /// <summary>
        /// Handles a tab change before it happens. Leaving the lock-password page demands the old
        /// password, and entering the key page refreshes the device list. A bad delay range or an
        /// invalid DigitTextBox on the page being left cancels the switch.
        /// </summary>
        private void tabControl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            TabControl tC = sender as TabControl;

            if (tC.SelectedTab == tabPageLockPsw)   //修改锁屏密码时，需要验证旧密码;如果点击取消，则还原到原项目
            {
                // The prompt repeats until the user cancels or types the saved lock-screen
                // password; a wrong password shows an error and asks again.
                using (FormPswInput dlg = new FormPswInput(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请输入原锁屏密码")))
                {
                    bool bOriginalPsw = false;
                    tabPageLockPsw.Show();
                    while (true)
                    {
                        DialogResult result = dlg.ShowDialog();
                        if (result == DialogResult.Cancel)
                            break;
                        if (result == DialogResult.OK)
                        {
                            if (dlg.Password.Equals(m_globalParam.config.LockScreenPsw))
                            {
                                // After verification the new-password boxes are emptied, so the
                                // user types the new password twice from scratch.
                                textBoxNewPsw.Text = "";
                                textBoxNewPsw2.Text = "";
                                bOriginalPsw = true;
                                break;
                            }
                            else
                            {
                                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "密码错误"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                            }
                        }
                    }
                    // Without verification, both boxes are filled with the current password, so a
                    // later apply passes the match check and writes the same password back. The
                    // left-hand navigation is also told to step back.
                    if (!bOriginalPsw)   //如果密码未通过验证，则还原
                    {
                        textBoxNewPsw.Text = m_globalParam.config.LockScreenPsw;
                        textBoxNewPsw2.Text = m_globalParam.config.LockScreenPsw;

                        this.settingDialogLeft.doBackAction();
                    }
                }
            }

            // Both this refresh and the password prompt above run before the checks below, so they
            // happen even when the switch is then cancelled.
            if (tC.SelectedTab == tabpageKey)
            {
                UpdatePuList(m_globalParam.garnemexSession.DefaultSession, false, null);
            }

            // Same rule as in applyConfig: min above max cancels the switch and resets both boxes
            // from the saved config.
            if (digitTextBoxDialogMinDelay.TextValue > digitTextBoxDialogMaxDelay.TextValue)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "延时最小值不能大于最大值"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                digitTextBoxDialogMinDelay.Text = m_globalParam.config.DialogMinDelay.ToString();
                digitTextBoxDialogMaxDelay.Text = m_globalParam.config.DialogMaxDelay.ToString();
                e.Cancel = true;
                return;
            }

            //检验上一个控件值的合法性决定选项卡切换是否成功
            if (m_currentTabpage != null)
            {
                // Only direct children of the page being left are checked, so a DigitTextBox
                // nested inside another container on that page is not checked here.
                foreach (Control ctrl in m_currentTabpage.Controls)
                {
                    if (ctrl is DigitTextBox)
                    {
                        if (!(ctrl as DigitTextBox).ValueValid)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                }
            }
            // The page is recorded only after every check passed, so a cancelled switch leaves the
            // previous page as the one validated next time.
            m_currentTabpage = tC.SelectedTab;
        }

        /// <summary>
        /// Same length rule and trailing-backslash handling as the snapshot picker, applied to the
        /// download save path.
        /// </summary>
        private void buttonDownloadFileSavePath_Click(object sender, EventArgs e)
        {
            // Do a openFolder
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // Show the FolderBrowserDialog.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    if (Encoding.UTF8.GetBytes(dialog.SelectedPath).Length + 53 > 255)
                    {
                        CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "目录名超长"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                        return;
                    }

                    if (dialog.SelectedPath.EndsWith("\\"))
                        textBoxDownloadFileSavePath.Text = dialog.SelectedPath;
                    else
                        textBoxDownloadFileSavePath.Text = dialog.SelectedPath + "\\";
                }
            }
        }

        /// <summary>
        /// Writes or removes the "EvneTra" value under the current user's Run key.
        /// autoRunCfg changes only when the registry edit succeeds.
        /// </summary>
        private void SetAutorun(bool bSet, ref string autoRunCfg)
        {
            // Kept so a failed registry edit can put the check box back to the saved state rather
            // than the state the user just chose.
            bool originalValue = m_globalParam.config.AutoRun;
            try
            {
                // CreateSubKey opens the Run key, or creates it if it does not exist, with write
                // access.
                RegistryKey reg = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");

                if (bSet == true)
                {
                    string strCurrPath = Application.ExecutablePath;
                    // The stored value is the full path of the running executable, so Windows
                    // starts this same file at login.
                    reg.SetValue("EvneTra", strCurrPath);
                }
                else
                {
                    // DeleteValue with a single argument throws when the value is absent, so it is
                    // called only if GetValue finds one.
                    if (reg.GetValue("EvneTra") != null)
                        reg.DeleteValue("EvneTra");
                }

                autoRunCfg = checkBoxAutorun.Checked.ToString();
            }
            catch
            {
                // Any exception from the registry calls lands here; autoRunCfg was not assigned,
                // so the caller's field keeps its previous content.
                checkBoxAutorun.Checked = originalValue;
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "注册表修改被拦截"), MessageBoxIcon.Hand, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Returns the text before the first '.', e.g. "English.lang" gives "English" and "a.b.c"
        /// gives "a". A name with no dot comes back whole, and a null name throws.
        /// </summary>
        public static string GetFileNameHead(string fileName)
        {
            string[] ret = fileName.Split(new char[] { '.' });
            return ret[0];
        }

        /// <summary>
        /// Caches the localized status strings first so ChangeLanguage and the update setup that
        /// follow can use them; initialUpgrade runs last, once the page text is in place.
        /// </summary>
        private void SettingDialog_Load(object sender, System.EventArgs e)
        {
            errorText = MultiLanguage.ConvertString("SettingDialog", "errorText", "字符数不得小于16");
            szMultiSelect = MultiLanguage.ConvertString("SettingDialog", "MultiSelect", "多选:");
            szAddModSucc = MultiLanguage.ConvertString("SettingDialog", "AddModSucc", "添加/删除成功:");
            szAddModFaild = MultiLanguage.ConvertString("SettingDialog", "AddModFaild", "添加/删除失败:");
            szDelSucc = MultiLanguage.ConvertString("SettingDialog", "DelSucc", "删除成功:");
            szDelFaild = MultiLanguage.ConvertString("SettingDialog", "DelFaild", "删除失败:");

            this.ChangeLanguage();

            initialUpgrade();
        }
    }
}
