/*
 * Connects the settings control to the auto-update service, switches which settings pages are
 * shown, edits per-event alarm options, sets device decryption keys through the SDK, and
 * re-applies translated texts. initialUpgrade registers this control with the update service. The
 * check and download buttons start work in that service, and the public afterQueryReply,
 * downloadStatusChanged and downloadCompleted methods move the same buttons between their query,
 * download and setup states. Alarm options live in AlarmEventModeList as one bit mask per event,
 * next to m_AlarmEventAudioList with one wav path per event. Both lists are indexed by
 * comboBoxAlarmEventType.SelectedIndex, so their order must follow the combo items built in
 * ChangeLanguage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using AutoUpdateService;
using SelraRix;
using ElleVo;
using System.Runtime.InteropServices;
namespace EvneTra
{
	public partial class SettingDialog : UserControl, IUpdateClient
	{
        #region 接口
        #region 当前升级的方式

        /// <summary>
        /// 服务器域名接口;可写可读。
        /// </summary>
        public string ServerDomainName
        {
            get;
            set;
        }
        /// <summary>
        /// 当前升级的方式;可写可读。
        /// </summary>
        public UpgradeType CurrentUpgradeType
        {
            get;
            set;
        }

        /// <summary>
        /// 是否在下载升级包之后立即升级
        /// </summary>
        public bool IsNotifyAfterDownloadComplete
        {
            get;
            set;
        }
        #endregion
        /// <summary>
        /// 初始化下载的参数
        /// </summary>
        public void initialUpdateParam()
        {
            // MANUAL is the starting value; CurrentUpgradeType only changes when a caller assigns
            // it.
            this.CurrentUpgradeType = UpgradeType.MANUAL;    //默认是手动升级
        }
        /// <summary>
        /// 处理查询回复的信息
        /// </summary>
        /// <param name="updateReplyInfo"></param>
        public void afterQueryReply(Software updateReplyInfo)
        {
            // Ends the query state that button_Check_Update_Click set up: the reply text is shown
            // and the download button is labelled for downloading.
            richTextBoxInfo.Text = updateReplyInfo.description;
            buttonDownloadSetup.Text = this.strDownload;//"下载";
            // The download button is usable only when the reply reports a newer version, so a
            // query with no update leaves only the check button active.
            if (updateReplyInfo.hasNewVersion)
            {
                buttonDownloadSetup.Enabled = true;
            }
            else
            {
                buttonDownloadSetup.Enabled = false;
            }
            // Hides the spinner and re-enables the check button, both of which
            // button_Check_Update_Click changed before calling CheckUpdate.
            pictureBoxUpdate.Visible = false;
            buttonCheckUpdate.Enabled = true;
        }
        /// <summary>
        /// 下载升级包完成。
        /// </summary>
        public void downloadCompleted()
        {
            pictureBoxDownload.Visible = false;
            buttonCheckUpdate.Enabled = true;
            // The one button now reads as setup, so the next buttonDownloadSetup_Click call to
            // DownloadOrSetup happens while it shows the install label.
            buttonDownloadSetup.Text = this.strSetup;//"安装";
            buttonDownloadSetup.Enabled = true;
            // The "notify me" option is only editable while progress is reported;
            // downloadStatusChanged turns it on and completion turns it off again.
            checkBoxNoteMe.Enabled = false;
        }
        public void downloadStatusChanged(int percentage, bool visiable)
        {
            checkBoxNoteMe.Enabled = true;
            // The checks stop repeated progress calls from reassigning values that are already
            // set; both buttons stay off for the whole download.
            if (buttonDownloadSetup.Enabled || buttonCheckUpdate.Enabled)
            {
                buttonDownloadSetup.Enabled = buttonCheckUpdate.Enabled = false;
            }
            if (buttonDownloadSetup.Text != this.strDownloading)
            {
                buttonDownloadSetup.Text = this.strDownloading;// "下载中...";                    
            }
            // visiable is only applied while the spinner is hidden, so once a call has shown it, a
            // later call with false does not hide it again.
            if (!pictureBoxDownload.Visible)
            {
                pictureBoxDownload.Visible = visiable;
            }

            // The same percentage updates both the label and the bar, e.g. 42 shows "42%" with the
            // bar at 42.
            setDownloadPatchValue(percentage);
        }
        /// <summary>
        /// 设置下载patch的百分比和进度条
        /// </summary>
        /// <param name="percentage"></param>
        private void setDownloadPatchValue(int percentage)
        {
            // ProgressBar.Value throws ArgumentOutOfRangeException for a value outside its
            // Minimum..Maximum, so callers must keep percentage inside that range.
            labelDownloadPercentage.Text = string.Format("{0}%", percentage);
            progressBarDownload.Value = percentage;//进度条设置			
        }
        /// <summary>
        /// 初始化及时升级
        /// </summary>
        private void initialUpgrade()
        {
            // Starts disabled; it only becomes editable once download progress arrives in
            // downloadStatusChanged.
            this.checkBoxNoteMe.Enabled = false;
            // Registers this control as the client that receives update callbacks;
            // onParentBeClosed later removes it with unRegiest.
            this.updateService = AutoUpdateService.AutoUpdateService.getInstace(this.m_globalParam, this);

            //设置pictureBox的图片资源
            pictureBoxDownload.Image = EvneTra.Properties.Resources.loading;
            pictureBoxUpdate.Image = EvneTra.Properties.Resources.loading;

            //初始化界面
            autoUpdate_TransString();
        }
        private void autoUpdate_TransString()
        {
            // These three strings are the labels the download button switches between, and
            // strDownloading is also what downloadStatusChanged compares against.
            this.strDownload = SelraRix.MultiLanguage.ConvertString("SettingDialog", "download", "download");
            this.strDownloading = SelraRix.MultiLanguage.ConvertString("SettingDialog", "downloading", "downloading");
            this.strSetup = SelraRix.MultiLanguage.ConvertString("SettingDialog", "setup", "setup");
        }

        /// <summary>
        /// 查看是否有新版本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Check_Update_Click(object sender, EventArgs e)
        {
            //设置域名
            this.ServerDomainName = textBoxDomainName.Text.Trim();
            // The old description is cleared so the box stays empty until afterQueryReply fills it
            // with the new reply.
            richTextBoxInfo.Text = "";
            // The trimmed domain is saved into the config and written to the config file before
            // the check starts.
            this.m_globalParam.config.domainName = this.ServerDomainName;
            m_globalParam.config.writeConfigFile();
            // Both buttons stay off until afterQueryReply turns them back on, so only one query
            // runs from this dialog at a time.
            buttonCheckUpdate.Enabled = false;
            buttonDownloadSetup.Enabled = false;
            buttonDownloadSetup.Text = this.strDownload;// "下载";
            pictureBoxUpdate.Visible = true;
            pictureBoxDownload.Visible = false;
            // Resets any progress left over from an earlier download to 0%.
            setDownloadPatchValue(0);
            updateService.CheckUpdate();
        }
        /// <summary>
        /// 下载并且安装
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDownloadSetup_Click(object sender, EventArgs e)
        {
            // The same button either downloads or installs; its current text, strDownload or
            // strSetup, shows which step comes next.
            this.updateService.DownloadOrSetup();
        }

        /// <summary>
        /// 清除升级文件缓存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClearUpgradeFIleCache_Click(object sender, EventArgs e)
        {
            // The message starts as the success text and is replaced only when ClearUpgradeCache
            // returns false.
            bool iRet = updateService.ClearUpgradeCache();
            string strTemp = SelraRix.MultiLanguage.ConvertString("SHOW_BOX_MSG", "CLEAR_UPGRADE_SUCCESS", "清除升级缓存成功");
            if (!iRet)
            {
                strTemp = SelraRix.MultiLanguage.ConvertString("SHOW_BOX_MSG", "CLEAR_UPGRADE_FAIL", "清除升级缓存失败");
            }
            else
            {
                // On success the dialog is reset to the start of a download: download label and 0%
                // progress.
                this.buttonDownloadSetup.Text = this.strDownload;
                setDownloadPatchValue(0);
            }
            // The message box is shown in both cases, carrying whichever text was chosen above.
            m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(strTemp), SelraRix.CuToInterface.SHOW_MSG_TYPE.SHOW);
        }

        /// <summary>
        /// 标志下载完成之后立即升级
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxNoteMe_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps IsNotifyAfterDownloadComplete in step with the checkbox on every change.
            this.IsNotifyAfterDownloadComplete = checkBoxNoteMe.Checked;
        }
        /// <summary>
        /// 父界面被关闭
        /// </summary>
        public void onParentBeClosed()
        {
            // Removes this control from the update service so it receives no further callbacks
            // after its parent closes.
            this.updateService.unRegiest(this);
        }
        #endregion

        private void initialView()
        {
            // Keeps the designer size of tabControl1 in tabControlSize before any page switch
            // resizes it.
            tabControlSize = tabControl1.Size;
            pictureBoxTC1 = new SettingPictureBox();
            pictureBoxTC2 = new SettingPictureBox();
            // The strips are added to Controls first because SetPictureBox adds its label to
            // this.Parent.Controls, which needs Parent to be set.
            Controls.Add(pictureBoxTC1);
            Controls.Add(pictureBoxTC2);

            // Each strip takes its height, width and position from its own tab control, so
            // tabControl1 and tabControl2 each get a strip over their headers.
            pictureBoxTC1.SetPictureBox(tabControl1);
            pictureBoxTC2.SetPictureBox(tabControl2);
        }

        /// <summary>
        /// Maps each setting type to one page, or to two pages stacked in tabControl1 and
        /// tabControl2; a type not listed here changes nothing.
        /// </summary>
        public void selectTabpage_Click(SettingDialogLeft.SettingType settingType)
        {
            if (SettingDialogLeft.SettingType.STORAGE == settingType)
            {
                afterClickButton(this.tabPageRecordStorage, this.tabPageSnapshot);
                return;
            }
            else if (SettingDialogLeft.SettingType.EMAP == settingType)
            {
                afterClickButton(this.tabEleMap, null);
                return;
            }
            else if (SettingDialogLeft.SettingType.CONNECTION == settingType)
            {
                afterClickButton(this.tabPageServer, this.tabPagePu);
                return;
            }
            else if (SettingDialogLeft.SettingType.ALARM == settingType)
            {
                afterClickButton(this.tabPageAlarmEvent, null);
                return;
            }
            else if (SettingDialogLeft.SettingType.TALK == settingType)
            {
                afterClickButton(this.tabPageAutorun, this.tabPageTalk);
                return;
            }
            else if (SettingDialogLeft.SettingType.GROUPPTT == settingType)
            {
                afterClickButton(this.tabPageGroupPTT, null);
                return;
            }
            else if (SettingDialogLeft.SettingType.ONLINEUPDATE == settingType)
            {
                afterClickButton(this.tabPageUpdateAutomately, null);
                return;
            }
            else if (SettingDialogLeft.SettingType.LOCKPWD == settingType)
            {
                // The lock page is shown alone like the single-page case of afterClickButton, but
                // with its own steps in a different order.
                pictureBoxTC1.setText(this.tabPageLockPsw);
                pictureBoxTC2.hideControl();
                this.tabControl2.Visible = false;
                this.tabPageLockPsw.rSize(this.Parent.Size, 0);
                this.tabControl1.SelectedTab = this.tabPageLockPsw;
                return;
            }
            else if (SettingDialogLeft.SettingType.KEY == settingType)
            {
                afterClickButton(this.tabpageKey, null);
                return;
            }
        }

        /// <summary>
        /// Stacks tabPage_1's control above tabPage_2's control so that together they fill
        /// this.Parent, or shows tabPage_1 alone and hides the second control.
        /// </summary>
        private void afterClickButton(TabpageOfSetting tabPage_1, TabpageOfSetting tabPage_2 = null)
        {
            pictureBoxTC1.setText(tabPage_1);
            tabControl1.SelectedTab = tabPage_1;
            // First sizes tabControl1 to the whole parent; with a second page it is resized again
            // below.
            tabPage_1.rSize(this.Parent.Size, 0);
            if (tabPage_2 != null)
            {
                // Free height is split in proportion to the two dynaHeights after both header
                // rows; e.g. parent 600, dynaHeights 300 and 200, ItemSize height 25 gives a = 30,
                // b = 20.
                int height = this.Parent.Height - tabPage_1.dynaHeight;
                int fixHeight = 2; //一个TabControl只调用每行的字体的高度，此处为固定高度，调整设置界面显示格式。
                int a = (height - fixHeight * tabControl1.ItemSize.Height - tabPage_2.dynaHeight) * tabPage_1.dynaHeight / (tabPage_1.dynaHeight + tabPage_2.dynaHeight);
                int b = (height - fixHeight * tabControl1.ItemSize.Height - tabPage_2.dynaHeight) * tabPage_2.dynaHeight / (tabPage_1.dynaHeight + tabPage_2.dynaHeight);
                // Continuing the example, tabControl1 becomes 300 + 30 + 25 = 355 high, and
                // tabControl2 is placed at y = 355 with height 200 + 20 + 25 = 245, so the two
                // fill 600.
                tabPage_1.rSize(new Size(), a + tabControl1.ItemSize.Height);
                // buttonLocation is the bottom edge of tabControl1, which is why tabPage_1 must be
                // resized before this call.
                tabPage_2.rSetSize(tabPage_1.buttonLocation, b + tabControl1.ItemSize.Height);

                // The second strip and control are shown before the title is set, so the label is
                // visible when its text changes.
                pictureBoxTC2.showControl();
                if (this.tabControl2.Visible == false)
                {
                    this.tabControl2.Visible = true;
                }
                pictureBoxTC2.setText(tabPage_2);
                this.tabControl2.SelectedTab = tabPage_2;
            }
            else
            {
                // With no second page, both the strip and tabControl2 are hidden, leaving only the
                // first page.
                pictureBoxTC2.hideControl();
                this.tabControl2.Visible = false;
            }
        }

        private void InitNotifySoundSet()
        {
            // Binds the notify sound settings to panelHintSound; LoadNotifySoundSet and
            // ChangeLanguage both use m_NotifySoundSet, so this must run before them.
            m_NotifySoundSet = new NotifySoundSet(m_globalParam, this.panelHintSound);
        }

        private void LoadNotifySoundSet()
        {
            m_NotifySoundSet.LoadNotifySoundSet();
        }

        private void rbBD_Offline_CheckedChanged(object sender, EventArgs e)
        {
            // The one path box is shared by the offline map sources and the static map; each
            // handler shows it for its own option and fills in that option's saved value.
            m_tbx_map_file_path.Visible = rbBD_Offline.Checked;
            m_tbx_map_file_path.ReadOnly = !rbBD_Offline.Checked;

            if (rbBD_Offline.Checked == true)
            {
                m_tbx_map_file_path.Text = m_globalParam.config.EleMapBDOfflineUrl;
                if (m_tbx_map_file_path.Text == "")
                {
                    m_tbx_map_file_path.Text = "http://";
                }
            }
        }

        private void rbOSM_Offline_CheckedChanged(object sender, EventArgs e)
        {
            // Same pattern as the first offline source, but filled from EleMapOSMOfflineUrl.
            this.m_tbx_map_file_path.Visible = this.rbOSM_Offline.Checked;
            this.m_tbx_map_file_path.ReadOnly = !this.rbOSM_Offline.Checked;

            if (true == this.rbOSM_Offline.Checked)
            {
                this.m_tbx_map_file_path.Text = this.m_globalParam.config.EleMapOSMOfflineUrl;
                if ("" == this.m_tbx_map_file_path.Text)
                {
                    this.m_tbx_map_file_path.Text = "http://";
                }
            }
        }

        private void checkBoxAlwaysBlink_CheckedChanged(object sender, EventArgs e)
        {
            // -1 stands for blinking without end; NumericUpDown throws ArgumentOutOfRangeException
            // if -1 is below its Minimum, so that Minimum must allow it.
            if (this.checkBoxAlwaysBlink.Checked)
            {
                numericUpDownNodeBlinkTime.Enabled = false;
                numericUpDownNodeBlinkTime.Value = -1;
            }
            else
            {
                numericUpDownNodeBlinkTime.Enabled = true;
                // Unchecking restores 10 only when the box still holds -1, so a real time the user
                // entered is kept.
                if (numericUpDownNodeBlinkTime.Value == -1)
                {
                    numericUpDownNodeBlinkTime.Value = 10;
                }
            }
        }

        private void numericUpDownNodeBlinkTime_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the two controls in step in the other direction: typing -1 checks the box. The
            // checkbox handler setting -1 comes back here, but Checked is already true, so it
            // stops.
            if (numericUpDownNodeBlinkTime.Value == -1)
            {
                checkBoxAlwaysBlink.Checked = true;
            }
        }

        private void buttonLockPwd_Click(object sender, EventArgs e)
        {
            // Each link is checked for null, so the click does nothing when the main form or its
            // setting dialog is not yet there.
            if (null != this.m_globalParam && null != this.m_globalParam.MonitorMainForm && null != this.m_globalParam.MonitorMainForm.SetDlg)
            {
                this.m_globalParam.MonitorMainForm.SetDlg.CfgLockScreenPswd();
            }
        }

        private void radioButtonSatellite_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void rbGoogleMap_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void textBoxAudioFilePath_TextChanged(object sender, EventArgs e)
        {
            // No selected event means no list entry to write to.
            if (comboBoxAlarmEventType.SelectedIndex < 0)
            {
                return;
            }

            int nAlarmEventIndex = comboBoxAlarmEventType.SelectedIndex;
            // Any change of the text is stored for the selected event, including changes made by
            // the other handlers, so clearing the box clears that event's path.
            if (null != m_AlarmEventAudioList && nAlarmEventIndex < m_AlarmEventAudioList.Count)
            {
                m_AlarmEventAudioList[nAlarmEventIndex] = textBoxAudioFilePath.Text;
            }
        }

        private void checkBoxRemoteRecordAlways_CheckedChanged(object sender, EventArgs e)
        {
            // Recording without end leaves no duration to set, so the time box is disabled while
            // the box is checked.
            if (checkBoxRemoteRecordAlways.Checked)
            {
                nudManualRemoteRecordTime.Enabled = false;
            }
            else
            {
                this.nudManualRemoteRecordTime.Enabled = true;
            }
        }

        private bool SetEncrypt(string puId,string strKey,string algoName)
        {
            // The key record is built in unmanaged memory for the SDK call; iSize carries the
            // structure size and iKeyLen the key's length in characters.
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_EncryptKey)));
            Marshal.StructureToPtr(new GARNEMEX_EncryptKey
            {
                iSize = Marshal.SizeOf(typeof(GARNEMEX_EncryptKey)),
                szAlgoName = algoName,
                szDevID = puId,
                szKey = strKey,
                iKeyLen = strKey.Length
            }, ptr, false);
            // Returns true only when BVSDKAdapter.SUCCEEDED accepts the result of
            // ManagedLayer_SetEncrypt.
            if (BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_SetEncrypt(m_globalParam.garnemexSdkHandle, ptr)))
            {
                Marshal.FreeHGlobal(ptr);
                return true;
            }
            return false;
            
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            string key = this.textBoxKeyValue.Text;
            string algoName = this.comboBoxEncDecType.Text;
            // An exact, case-sensitive "default" sets the fallback key; any other text means the
            // key goes to each PU id in m_TreeViewSelListName.
            if (string.Compare(this.textBoxPuID.Text,"default") == 0)
            {
                // The key is kept in m_deFaultKey before the SDK call, so it is kept even if the
                // call fails.
                m_deFaultKey = key;
                if (SetEncrypt("default", key, algoName))
                {
                    this.labelShowRes.Text = szAddModSucc + "default";
                    this.m_SetKeyResTimer.Enabled = true;
                    MainSm4 sm4 = new MainSm4();
                    // The key is passed through MainSm4.Encrypt_ECB before being stored; only that
                    // result reaches the data table and file.
                    string tmpKey = sm4.Encrypt_ECB("SM4_KEY_PLACEHOLDER",false, key);
                    CSVHelper.BindDataTable(ref m_globalParam.LocalKeyDataTable, "default", tmpKey, algoName);
                    string path = m_globalParam.localData.UserLocation + "\\DecodeKey.dat";
                    // The whole table is written to DecodeKey.dat under the user's location,
                    // replacing the earlier file.
                    CSVHelper.SaveCSV(m_globalParam.LocalKeyDataTable, path);
                }
                else
                {
                    this.labelShowRes.Text = szAddModFaild;
                    this.m_SetKeyResTimer.Enabled = true;
                }

            }
            else
            {
                for (int i = 0; i < this.m_TreeViewSelListName.Count; i++)
                {
                    // puId is declared inside the loop body, so each task's lambda captures its
                    // own id rather than the last one.
                    string puId = (string)this.m_TreeViewSelListName[i];
                    Task.Factory.StartNew(
                        () =>
                        {
                            // Each device is set on a background task; a failure goes back to the
                            // UI thread through BeginInvoke, and only while the control still has
                            // a window handle.
                            if (!SetEncrypt(puId, key, algoName) && this.IsHandleCreated)
                            {
                                this.BeginInvoke(new Action(() =>
                                {
                                    this.labelShowRes.Text = szAddModFaild;
                                    this.m_SetKeyResTimer.Enabled = true;
                                }));
                            }
                        });

                        
                }
                // The success text with the count of selected ids is set right after the tasks
                // start; a task that fails later replaces it with the failure text.
                this.labelShowRes.Text = szAddModSucc + this.m_TreeViewSelListName.Count.ToString(); 
                this.m_SetKeyResTimer.Enabled = true;
                // A row is stored for every selected id whatever its task's outcome, and the file
                // is rewritten after each row.
                for (int i = 0; i < this.m_TreeViewSelListName.Count; i++)
                {
                    string puId = (string)this.m_TreeViewSelListName[i];
                    MainSm4 sm4 = new MainSm4();
                    string tmpKey = sm4.Encrypt_ECB("SM4_KEY_PLACEHOLDER",false, key);
                    CSVHelper.BindDataTable(ref m_globalParam.LocalKeyDataTable, puId, tmpKey, algoName);
                    string path = m_globalParam.localData.UserLocation + "\\DecodeKey.dat";
                    CSVHelper.SaveCSV(m_globalParam.LocalKeyDataTable, path);
                }
            }

        }

        private bool DelEncrypt(string puId,string algoName)
        {
            // Same record as SetEncrypt but with a zero key pointer and zero length, so no key is
            // sent for this device and algorithm.
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_EncryptKey)));
            Marshal.StructureToPtr(new GARNEMEX_EncryptKey
            {
                iSize = Marshal.SizeOf(typeof(GARNEMEX_EncryptKey)),
                szAlgoName = algoName,
                szDevID = puId,
                pKey = IntPtr.Zero,
                iKeyLen = 0
            }, ptr, false);
            if (BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_SetEncrypt(m_globalParam.garnemexSdkHandle, ptr)))
            {
                Marshal.FreeHGlobal(ptr);
                return true;
            }
            return false;
        }

        private bool NoEncrypt(string puId, string szkey, string algoName)
        {
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_EncryptKey)));
            // Unlike DelEncrypt, the key string is sent, but with iKeyLen 0.
            Marshal.StructureToPtr(new GARNEMEX_EncryptKey
            {
                iSize = Marshal.SizeOf(typeof(GARNEMEX_EncryptKey)),
                szAlgoName = algoName,
                szDevID = puId,
                szKey = szkey,
                iKeyLen = 0
            }, ptr, false);
            if (BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_SetEncrypt(m_globalParam.garnemexSdkHandle, ptr)))
            {
                Marshal.FreeHGlobal(ptr);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置默认语言
        /// </summary>
        public virtual void ChangeLanguage()
        {
            #region
            // Translates the control's texts first; the steps below rebuild lists whose items come
            // from translated strings.
            MultiLanguage.ReadConvertString(this);

            // 报警事件源。
            this.comboBoxAlarmEventType.Items.Clear();
            // The item order must match AlarmEventModeList and m_AlarmEventAudioList, since all
            // three are read with the same SelectedIndex.
            this.comboBoxAlarmEventType.Items.AddRange(new object[]
            {
				   MultiLanguage.ConvertString("FormCreateSource", "strErrorDisk", "磁盘错误"),
            MultiLanguage.ConvertString("FormCreateSource", "strFace", "人脸识别报警"),
            MultiLanguage.ConvertDynamicString("EVENT_FALLDOWN"),
            MultiLanguage.ConvertDynamicString("EVENT_SOS"),
            MultiLanguage.ConvertString("FormCreateSource", "strVideoLose", "视频丢失"),
            MultiLanguage.ConvertString("FormCreateSource", "strMovementCheck", "运动检测"),
            MultiLanguage.ConvertString("FormCreateSource", "strVideoShelter", "视频遮挡"),
            MultiLanguage.ConvertString("FormCreateSource", "str_ALERT_IN", "报警输入"),
            MultiLanguage.ConvertString("FormCreateSource", "strAlermCycle", "周期报警"),
            MultiLanguage.ConvertString("FormCreateSource", "strDeviceOnLine", "设备上线"),
            MultiLanguage.ConvertString("FormCreateSource", "strDeviceOffLine", "设备下线"),
            MultiLanguage.ConvertString("FormCreateSource", "str_ALERT_LOW_TEMPERATURE", "低温报警"),
            MultiLanguage.ConvertString("FormCreateSource", "str_ALERT_HIGH_TEMPERATURE", "高温报警"),
            MultiLanguage.ConvertString("FormCreateSource", "str_ALERT_LOW_VELOCITY", "低速报警"),
            MultiLanguage.ConvertString("FormCreateSource", "str_ALERT_HIGH_VELOCITY", "超速报警"),
            MultiLanguage.ConvertString("FormCreateSource", "str_ALERT_IN_AREA", "进入区域"),
            MultiLanguage.ConvertString("FormCreateSource", "str_ALERT_OUT_AREA", "离开区域"),
            MultiLanguage.ConvertString("FormCreateSource", "str_ALERT_LOW_VOLTAGE", "低压报警"),
            MultiLanguage.ConvertString("FormCreateSource", "str_ALERT_HIGH_VOLTAGE", "高压报警"),
            MultiLanguage.ConvertString("FormCreateSource", "str_DEVICE_STILL", "设备静止不动报警"),
            MultiLanguage.ConvertString("FormCreateSource", "str_DEVICE_INVERTED", "设备被倒立放置报警"),
            MultiLanguage.ConvertString("FormCreateSource", "str_REMBATTERY", "设备电池被拆"),
            MultiLanguage.ConvertString("FormCreateSource", "str_DISASSEMBLE", "设备被拆卸"),
            MultiLanguage.ConvertString("FormCreateSource", "str_LowPower", "设备电池电量低"),
            MultiLanguage.ConvertString("FormCreateSource", "str_IntoRoute", "进入线路报警"),
            MultiLanguage.ConvertString("FormCreateSource", "str_OutRoute", "偏移线路报警"),
            MultiLanguage.ConvertDynamicString("EVENT_TAKEOFFHAT"),
            MultiLanguage.ConvertDynamicString("EVENT_COLLIDEHAT"),
				MultiLanguage.ConvertString("FormCreateSource", "strServerOnLine", "存储服务器上线"),
            MultiLanguage.ConvertString("FormCreateSource", "strServerOffLine", "存储服务器下线"),
					MultiLanguage.ConvertString("FormCreateSource", "strLogin", "用户登录"),
               MultiLanguage.ConvertString("FormCreateSource", "strLogout", "用户注销"),
				});
            // Clearing set SelectedIndex to -1, which the change handler ignores; setting 0
            // refreshes the checkboxes from AlarmEventModeList[0], so that list needs at least one
            // entry.
            this.comboBoxAlarmEventType.SelectedIndex = 0;
            #region change languge
            // Page titles were just translated, so the strips reload them from the pages they last
            // showed.
            pictureBoxTC1.readText();
            pictureBoxTC2.readText();
            this.initialButtonsSelectionTexts();
            this.initScreenNumSelectionTexts();
            // The selected icon index is saved before Clear and put back after, which works
            // because the new list has the same entries in the same order.
            int deviceImgIndex = this.m_cbx_mapIcon.SelectedIndex;
            this.m_cbx_mapIcon.Items.Clear();
            this.m_cbx_mapIcon.Items.AddRange(
                new object[] {
                    MultiLanguage.ConvertString("SettingDialog", "normal", "常规"),
                    MultiLanguage.ConvertString("SettingDialog", "car", "交通工具"),
                    MultiLanguage.ConvertString("SettingDialog", "man", "人物"),
					MultiLanguage.ConvertString("SettingDialog", "custom", "自定义"),
                }
            );
            this.m_cbx_mapIcon.SelectedIndex = deviceImgIndex;

            #endregion
            // Fonts are changed after all texts are set, so the new items get them too.
            MultiLanguage.ChangeFont(this);

            // tooltip
            toolTip1.SetToolTip(this.labelNodeBlinkTime, this.labelNodeBlinkTime.Text);
            toolTip1.SetToolTip(this.label18, this.label18.Text);
            toolTip1.SetToolTip(this.label24, this.label24.Text);
            toolTip1.SetToolTip(this.label25, this.label25.Text);
            toolTip1.SetToolTip(this.label31, this.label31.Text);
            toolTip1.SetToolTip(this.labelSortDeviceListInterval, this.labelSortDeviceListInterval.Text);
            toolTip1.SetToolTip(this.labelVideoformat, this.labelVideoformat.Text);

            toolTip1.SetToolTip(this.m_lab_mapIcon, this.m_lab_mapIcon.Text);
            toolTip1.SetToolTip(this.label9, this.label9.Text);
            toolTip1.SetToolTip(this.labelAutoRotate, this.labelAutoRotate.Text);
            toolTip1.SetToolTip(this.labelDataDialog, this.labelDataDialog.Text);
            toolTip1.SetToolTip(this.labelVideoformat, this.labelVideoformat.Text);

            toolTip1.SetToolTip(this.checkBoxAutoSaveRecord, this.checkBoxAutoSaveRecord.Text);
            toolTip1.SetToolTip(this.checkBoxIsScreenFilled, this.checkBoxIsScreenFilled.Text);
            toolTip1.SetToolTip(this.labManualRemoteRecordDefaultTime, this.labManualRemoteRecordDefaultTime.Text);

            toolTip1.SetToolTip(this.m_checkBoxShowPUGeneralInfo, this.m_checkBoxShowPUGeneralInfo.Text);
            toolTip1.SetToolTip(this.checkBoxButtonSatellite, this.checkBoxButtonSatellite.Text);
            toolTip1.SetToolTip(this.checkBoxHintServerDisConnect, this.checkBoxHintServerDisConnect.Text);
            toolTip1.SetToolTip(this.checkBoxHintUser, this.checkBoxHintUser.Text);
            toolTip1.SetToolTip(this.checkBoxHintPu, this.checkBoxHintPu.Text);
            toolTip1.SetToolTip(this.checkBoxPlayAudio, this.checkBoxPlayAudio.Text);

            toolTip1.SetToolTip(this.label11, this.label11.Text);
            toolTip1.SetToolTip(this.label21, this.label21.Text);
            #endregion
            /* 设置提示音   */
            m_NotifySoundSet.ChangeLanguage();

            #region 秘钥解密方式
            // SM4 is the only algorithm offered, and it becomes the selection.
            this.comboBoxEncDecType.Items.Clear();
            this.comboBoxEncDecType.Items.Add("SM4");
            this.comboBoxEncDecType.SelectedIndex = 0;
            #endregion
        }

         private void initScreenNumSelectionTexts()
        {
            // Null entries are skipped, so config.InitScreenNum indexes only the texts actually
            // added and must be below their count or SelectedIndex throws.
            this.m_screenNums = this.m_globalParam.MonitorMainForm.GetScreenNum();
            this.comboBoxInitSCreenNum.Items.Clear();
            for (int nIndex = 0; nIndex < this.m_screenNums.Length; nIndex++)
            {
                string strButtonText = this.m_screenNums[nIndex];
                if (null != strButtonText)
                {
                    this.comboBoxInitSCreenNum.Items.Add(strButtonText);
                }
            }            
            this.comboBoxInitSCreenNum.SelectedIndex = m_globalParam.config.InitScreenNum;
        }
        private void initialButtonsSelectionTexts()
        {
            // Same pattern as the screen numbers: config.ButtonsFocus indexes only the non-null
            // texts that were added.
            this.m_buttonsTexts = this.m_globalParam.MonitorMainForm.GetButtonsText();
            this.comboBoxFocusButtonsSelection.Items.Clear();
            for (int nIndex = 0; nIndex < this.m_buttonsTexts.Length; nIndex++)
            {
                string strButtonText = this.m_buttonsTexts[nIndex];
                if (null != strButtonText)
                {
                    this.comboBoxFocusButtonsSelection.Items.Add(strButtonText);
                }
            }
            this.comboBoxFocusButtonsSelection.SelectedIndex = this.m_globalParam.config.ButtonsFocus;
        }
        /// <summary>
        /// 报警事件源改变。
        /// </summary>
        private void comboBoxAlarmEventType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs with -1 after the items are cleared; there is no list entry to show then.
            if (this.comboBoxAlarmEventType.SelectedIndex < 0)
            {
                return;
            }

            // All five boxes are cleared first so that only the bits set in this event's mask end
            // up checked.
            this.checkBoxDeviceFlicker.Checked = false;
            this.checkBoxPlayAudio.Checked = false;
            this.checkBoxMapFlicker.Checked = false;
            this.checkBoxInsertAlarmList.Checked = false;
            this.checkBoxShowMessage.Checked = false;

            // Each bit turns on one box; e.g. a mask of AlarmSourceFail | AlarmMapFlicker checks
            // device and map flicker and leaves the other three cleared.
            int nMode = (int)this.AlarmEventModeList[this.comboBoxAlarmEventType.SelectedIndex];
            if (((int)AlarmEventSource.AlarmSourceFail | (int)AlarmEventAudio.AlarmSourceAudio | (int)AlarmEventSource.AlarmMapFlicker | (int)AlarmEventSource.AlarmInsertEvent | (int)AlarmEventSource.AlarmShowMessage) == nMode)
            {
                this.checkBoxDeviceFlicker.Checked = true;
                this.checkBoxPlayAudio.Checked = true;
                this.checkBoxMapFlicker.Checked = true;
                this.checkBoxInsertAlarmList.Checked = true;
                this.checkBoxShowMessage.Checked = true;
            }

            if ((int)AlarmEventSource.AlarmSourceFail == (nMode & (int)AlarmEventSource.AlarmSourceFail))
            {
                this.checkBoxDeviceFlicker.Checked = true;
            }

            if ((int)AlarmEventAudio.AlarmSourceAudio == (nMode & (int)AlarmEventAudio.AlarmSourceAudio))
            {
                this.checkBoxPlayAudio.Checked = true;
            }

            if ((int)AlarmEventSource.AlarmMapFlicker == (nMode & (int)AlarmEventSource.AlarmMapFlicker))
            {
                this.checkBoxMapFlicker.Checked = true;
            }

            if ((int)AlarmEventSource.AlarmInsertEvent == (nMode & (int)AlarmEventSource.AlarmInsertEvent))
            {
                this.checkBoxInsertAlarmList.Checked = true;
            }

            if ((int)AlarmEventSource.AlarmShowMessage == (nMode & (int)AlarmEventSource.AlarmShowMessage))
            {
                this.checkBoxShowMessage.Checked = true;
            }

            // The saved wav path is shown only when sound is on for this event; otherwise the box
            // is emptied, and that empty text is stored by textBoxAudioFilePath_TextChanged.
            if (this.checkBoxPlayAudio.Checked && m_AlarmEventAudioList != null && this.comboBoxAlarmEventType.SelectedIndex < m_AlarmEventAudioList.Count)
            {
                this.textBoxAudioFilePath.Text = (string)m_AlarmEventAudioList[this.comboBoxAlarmEventType.SelectedIndex];
            }
            else
            {
                this.textBoxAudioFilePath.Text = string.Empty;
            }
        }

        private void checkBoxDeviceFlicker_Click(object sender, EventArgs e)
        {
            // These handlers use Click rather than CheckedChanged, so setting Checked in the combo
            // handler does not write back into the list.
            if (this.comboBoxAlarmEventType.SelectedIndex < 0) return;

            int nIndex = this.comboBoxAlarmEventType.SelectedIndex;
            if (this.checkBoxDeviceFlicker.Checked)
            {
                // OR sets the flag and AND with the complement clears it, changing only this
                // event's entry and leaving its other bits as they were.
                this.AlarmEventModeList[nIndex] = (int)this.AlarmEventModeList[nIndex] | (int)AlarmEventSource.AlarmSourceFail;
            }
            else
            {
                this.AlarmEventModeList[nIndex] = (int)this.AlarmEventModeList[nIndex] & (~(int)AlarmEventSource.AlarmSourceFail);
            }
        }

        private void checkBoxPlayAudio_Click(object sender, EventArgs e)
        {
            if (this.comboBoxAlarmEventType.SelectedIndex < 0) return;

            int nIndex = this.comboBoxAlarmEventType.SelectedIndex;
            if (this.checkBoxPlayAudio.Checked)
            {
                // Turning sound on also shows the path saved for this event.
                this.AlarmEventModeList[nIndex] = (int)this.AlarmEventModeList[nIndex] | (int)AlarmEventAudio.AlarmSourceAudio;
                if (m_AlarmEventAudioList != null && nIndex < m_AlarmEventAudioList.Count)
                {
                    this.textBoxAudioFilePath.Text = (string)m_AlarmEventAudioList[nIndex];
                }
            }
            else
            {
                this.AlarmEventModeList[nIndex] = (int)this.AlarmEventModeList[nIndex] & (~(int)AlarmEventAudio.AlarmSourceAudio);
                // Clearing the text also stores an empty path for this event through
                // textBoxAudioFilePath_TextChanged.
                this.textBoxAudioFilePath.Text = "";
            }
        }

        private void checkBoxMapFlicker_Click(object sender, EventArgs e)
        {
            if (this.comboBoxAlarmEventType.SelectedIndex < 0) return;

            int nIndex = this.comboBoxAlarmEventType.SelectedIndex;
            if (this.checkBoxMapFlicker.Checked)
            {
                this.AlarmEventModeList[nIndex] = (int)this.AlarmEventModeList[nIndex] | (int)AlarmEventSource.AlarmMapFlicker;
            }
            else
            {
                this.AlarmEventModeList[nIndex] = (int)this.AlarmEventModeList[nIndex] & (~(int)AlarmEventSource.AlarmMapFlicker);
            }
        }

        private void checkBoxInsertAlarmList_Click(object sender, EventArgs e)
        {
            if (this.comboBoxAlarmEventType.SelectedIndex < 0) return;

            int nIndex = this.comboBoxAlarmEventType.SelectedIndex;
            if (this.checkBoxInsertAlarmList.Checked)
            {
                this.AlarmEventModeList[nIndex] = (int)this.AlarmEventModeList[nIndex] | (int)AlarmEventSource.AlarmInsertEvent;
            }
            else
            {
                this.AlarmEventModeList[nIndex] = (int)this.AlarmEventModeList[nIndex] & (~(int)AlarmEventSource.AlarmInsertEvent);
            }
        }

        private void checkBoxShowMessage_Click(object sender, EventArgs e)
        {
            if (this.comboBoxAlarmEventType.SelectedIndex < 0) return;

            int nIndex = this.comboBoxAlarmEventType.SelectedIndex;
            if (this.checkBoxShowMessage.Checked)
            {
                this.AlarmEventModeList[nIndex] = (int)this.AlarmEventModeList[nIndex] | (int)AlarmEventSource.AlarmShowMessage;
            }
            else
            {
                this.AlarmEventModeList[nIndex] = (int)this.AlarmEventModeList[nIndex] & (~(int)AlarmEventSource.AlarmShowMessage);
            }
        }

        private void buttonAudioFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog formSelectFile = new OpenFileDialog();
            string sTemp = SelraRix.MultiLanguage.ConvertString("SettingDialog", "AUDIO_MUSIC", "报警音乐");
            // Only .wav files are offered; the chosen path reaches the selected event through
            // textBoxAudioFilePath_TextChanged.
            formSelectFile.Filter = sTemp + "(*.wav)|*.wav";
            if (formSelectFile.ShowDialog() == DialogResult.OK)
            {
                this.textBoxAudioFilePath.Text = formSelectFile.FileName;
            }
        }

        private void buttonSetAllEventSource_Click(object sender, EventArgs e)
        {
            // Builds one mask from the five boxes as they are now; e.g. only device flicker and
            // message checked gives AlarmSourceFail | AlarmShowMessage.
            int value = 0;
            if (checkBoxDeviceFlicker.Checked)
            {
                value |= (int)AlarmEventSource.AlarmSourceFail;
            }
            if (checkBoxPlayAudio.Checked)
            {
                value |= (int)AlarmEventAudio.AlarmSourceAudio;
            }
            if (checkBoxMapFlicker.Checked)
            {
                value |= (int)AlarmEventSource.AlarmMapFlicker;
            }
            if (checkBoxInsertAlarmList.Checked)
            {
                value |= (int)AlarmEventSource.AlarmInsertEvent;
            }
            if (checkBoxShowMessage.Checked)
            {
                value |= (int)AlarmEventSource.AlarmShowMessage;
            }
            int MaxCount = AlarmEventModeList.Count;
            // The same mask replaces every event's entry, dropping any per-event differences.
            for (int i = 0; i < MaxCount; i++)
                AlarmEventModeList[i] = value;
            if(null != m_AlarmEventAudioList)
            {
                // Every event also gets the path in the box, even when sound is off and that path
                // is empty.
                for(int nIndex=0; nIndex<m_AlarmEventAudioList.Count; nIndex++)
                    m_AlarmEventAudioList[nIndex] = this.textBoxAudioFilePath.Text;
            }
        }

        private void rbStaticMap_CheckedChanged(object sender, EventArgs e)
        {
            // The static map also shows the browse button, which the two offline URL options leave
            // as it is.
            m_tbx_map_file_path.Visible = rbStaticMap.Checked;
            m_map_file_path.Visible = rbStaticMap.Checked;
            if (rbStaticMap.Checked == true)
            {
                m_tbx_map_file_path.Text = m_globalParam.config.EleMapFilePath;
            }
        }

        private void m_map_file_path_Click(object sender, EventArgs e)
        {
            //选择地图文件路径
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Multiselect = false;
            // The filter offers .swf map files first, with all files as a second choice.
            fileDialog.Filter = "地图文件(*.swf)|*.swf|所有文件(*.*)|*.*";
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                m_tbx_map_file_path.Text = fileDialog.FileName;
            }
        }
    }
}
