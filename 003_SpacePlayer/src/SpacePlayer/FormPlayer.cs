/*
 * A Windows Forms media player window built on FormEx that drives one MediaPlayer rendering into
 * mPanelPlay. Files arrive from the open dialog, drag and drop, the record list, the Next and
 * Previous buttons or StartOpenFileName, and all of them go through mPlayRecordFile: images go to
 * a separate FormImage and everything else goes to the player. Library events are posted to the UI
 * thread and handled in mLibraryEvent, which sizes the window, starts playback, moves the time
 * labels and progress bar, and stops at the end. Buttons, menu items and keys are dispatched by
 * sender. A watcher on config.ini relabels the UI when its language key changes.
 */
using SmartMediaPlayer;
using SpaceSkinUI;
using SpaceSkinUI.InterfaceUI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace SpacePlayer
{
    class FormPlayer : FormEx
    {
        /// <summary>
        /// Holds the player and the two delegates that are handed to BeginInvoke, so that library
        /// events and resize updates run on the UI thread. It also holds a fallback seconds counter
        /// and the play bar hover flag.
        /// </summary>
        public class Param
        {
            public SmartMediaPlayer.MediaPlayer Player { get; set; }

            /// <summary>
            /// Set to mLibraryEvent in the constructor. mPro_Library_Event passes it to
            /// BeginInvoke.
            /// </summary>
            public Action<PlayEvent> mLibaray { get; set; }

            /// <summary>
            /// Set to mProPlayPanelSizeChanged. The resize debounce thread posts it once the panel
            /// stops changing size.
            /// </summary>
            public Action mPlayPanelSizeChanged { get; set; }

            /// <summary>
            /// Counts PLAY events since the last open, EOF or stop. It is shown as elapsed seconds
            /// only when the player has no PlayData.
            /// </summary>
            public Int64 Sec { get; set; }

            /// <summary>
            /// Set only by the play bar's MouseEnter and MouseLeave handlers, and only while a file
            /// is open.
            /// </summary>
            public bool IsMouseEnterPlayBar { get; set; }
        }

        protected Param mParam;

        /// <summary>
        /// Countdown shared by the UI thread and the resize thread. Zero means no debounce thread
        /// is running, and each resize sets it back to 3.
        /// </summary>
        private int mTickCountToChanged;

        /// <summary>
        /// Path or http URL opened in OnLoad through mPlayRecordFile. A null value opens nothing.
        /// </summary>
        public string StartOpenFileName { get; set; }

        /// <summary>
        /// Initialize must run first so the panel and bar events are wired. After that, config is
        /// loaded and the player is bound to the panel's window handle before any file can be
        /// opened.
        /// </summary>
        public FormPlayer()
        {
            mParam = new Param();
            mParam.Player = new MediaPlayer();

            this.Initialize();
            // m_config is used later for the crypt key, the last played file, the snapshot folder
            // and the snapshot-to-clipboard flag.
            m_config = m_ucRecord.LoadConfig();

            // Reading mPanelPlay.Handle creates the panel's window if it does not exist yet. The
            // player draws its video into that window.
            mParam.Player.SetHandle(mPanelPlay.Handle);
            mParam.Player.IsHaveVolume = true;
            mParam.Player.LibraryEvent += mPro_Library_Event;

            mSkinBarPlay.SkinBarValue = 0;
            mSkinBarVolume.SkinBarValue = mParam.Player.Volume;

            // An icon file under DATA\EXEIcon in the application folder takes precedence over the
            // embedded resource.
            if(System.IO.File.Exists(this.AppLocation + "\\DATA\\EXEIcon\\Player.ico"))
            {
                this.Icon = new System.Drawing.Icon(this.AppLocation + "\\DATA\\EXEIcon\\Player.ico");
            }
            else
            {
                this.Icon = Properties.Resources.Player;

            }
            // The delegates are stored once, so every BeginInvoke call reuses the same instances.
            mParam.mLibaray = mLibraryEvent;
            mParam.mPlayPanelSizeChanged = mProPlayPanelSizeChanged;
            // On the volume bar, both notify and value events set the volume. On the play bar,
            // move events preview a time, value events seek, and notify events are ignored.
            mSkinBarVolume.SkinBarNotifyEvent += mPro_SkinBarNotifyEventHandle;
            mSkinBarPlay.SkinBarMoveNotifyEvent += mPro_SkinBarMoveValueEventHandle;
            mSkinBarPlay.SkinBarNotifyEvent += mPro_SkinBarNotifyEventHandle;
            mSkinBarPlay.SkinBarValueEvent += mPro_SkinBarValueEventHandle;
            mSkinBarVolume.SkinBarValueEvent += mPro_SkinBarValueEventHandle;
            m_ucRecord.RecordItemClick += m_ucRecord_RecordItemClick;

            // Starts watching the language setting and applies it once. If the setting differs
            // from SimpChinese.lang, the tooltips are relabelled straight away.
            WatchFileChangeLanguageChange();

            // Centers the form in the primary working area. For example, a 1920-wide area and a
            // 630-wide form give x = 645.
            this.Location = new System.Drawing.Point((Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2, (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2);
        }

        /// <summary>
        /// BeginInit and EndInit group the property settings. Only LastWrite changes to config.ini
        /// in that folder raise Watcher_Changed. The final direct call, with null arguments,
        /// applies the current setting once; Watcher_Changed never reads its arguments, so nulls
        /// are fine.
        /// </summary>
        private void WatchFileChangeLanguageChange()
        {
            string sProfileDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\SmartEye";
            // The watcher needs the folder; it is made if the CU has not made it yet.
            Directory.CreateDirectory(sProfileDirectory);
            FileSystemWatcher watcher = new FileSystemWatcher();
            watcher.BeginInit();
            watcher.Filter = "config.ini";
            watcher.NotifyFilter = NotifyFilters.LastWrite;
            watcher.Changed += new FileSystemEventHandler(Watcher_Changed);
            watcher.EnableRaisingEvents = true;
            watcher.Path = sProfileDirectory;
            watcher.EndInit();
            Watcher_Changed(null, null);
        }

        /// <summary>
        /// The language file last applied. It starts as SimpChinese.lang and is also the fallback
        /// when the ini key is absent. Comparing against it means a write that leaves the language
        /// the same does nothing.
        /// </summary>
        private string defaultLanguage = "SimpChinese.lang";
        /// <summary>
        /// FileSystemWatcher raises this on a thread-pool thread, so the relabelling is posted with
        /// BeginInvoke. For example, if the key changes to English.lang, ChangeLanguage is queued
        /// and defaultLanguage becomes English.lang. A second save with the same value queues
        /// nothing.
        /// </summary>
        private void Watcher_Changed(object sender, FileSystemEventArgs e)
        {
            string sProfileDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\SmartEye";            
            string iniFileName = sProfileDirectory + "\\" + "config.ini";
            string sLanguage = SelraRix.IniFileAdapter.GetIniKeyValue("cu_config", "language", defaultLanguage, 32, iniFileName);
            if (defaultLanguage != sLanguage)
            {
                this.BeginInvoke(new DelegateChangeLanguage(ChangeLanguage), sLanguage);
                defaultLanguage = sLanguage;
            }            
            
        }
        public delegate void DelegateChangeLanguage(string str);
        /// <summary>
        /// A null or empty name falls back to the installed UI culture: zh-CN picks
        /// SimpChinese.lang and any other culture picks English.lang. The file is read from the
        /// Language folder under AppLocation.
        /// </summary>
        private void ChangeLanguage(string languageFileName)
        {
            if (null == languageFileName || languageFileName.Length == 0)
            {
                if (System.Globalization.CultureInfo.InstalledUICulture.Name == "zh-CN")
                {
                    languageFileName = "SimpChinese.lang";
                }
                else
                {
                    languageFileName = "English.lang";
                }
            }
            SelraRix.MultiLanguage mul = new SelraRix.MultiLanguage(AppLocation + "\\Language\\"+languageFileName);
            // Every lookup below uses the form name FormPlayer and a key. The third argument is
            // the text used as the fallback.
            string formName = @"FormPlayer";
            mToolTip.SetToolTip(mSkinPicSetting, SelraRix.MultiLanguage.ConvertString(formName, "Key_Form_Setting", "设置"));
            mToolTip.SetToolTip(mSkinPicClose, SelraRix.MultiLanguage.ConvertString(formName, "Key_Form_Close", "关闭"));
            mToolTip.SetToolTip(mSkinPicMax, SelraRix.MultiLanguage.ConvertString(formName, "Key_Form_Max", "最大化"));
            mToolTip.SetToolTip(mSkinPicMin, SelraRix.MultiLanguage.ConvertString(formName, "Key_Form_Min", "最小化"));
            mToolTip.SetToolTip(mSkinPicPlayClose, SelraRix.MultiLanguage.ConvertString(formName, "Key_Media_Close", "停止"));
            mToolTip.SetToolTip(mSkinPicPlayPre, SelraRix.MultiLanguage.ConvertString(formName, "Key_Media_Pre_File", "上一个文件"));
            // This always sets the Play tooltip. mUpdateButtonPlayStatus replaces it with Pause
            // while the player is running.
            mToolTip.SetToolTip(mSkinPicPlayPause, SelraRix.MultiLanguage.ConvertString(formName, "Key_Media_Play", "播放"));
            mToolTip.SetToolTip(mSkinPicPlayNext, SelraRix.MultiLanguage.ConvertString(formName, "Key_Media_Next_File", "下一个文件"));
            mToolTip.SetToolTip(mSkinPicPlayVSlow, SelraRix.MultiLanguage.ConvertString(formName, "Key_Media_Slow", "减速播放"));
            mToolTip.SetToolTip(mSkinPicPlayVFast, SelraRix.MultiLanguage.ConvertString(formName, "Key_Media_Fast", "加速播放"));
            mToolTip.SetToolTip(mSkinPicPlayVolume, SelraRix.MultiLanguage.ConvertString(formName, "Key_Media_Volume", "音量"));
            mToolTip.SetToolTip(mSkinPicPlayOpenFile, SelraRix.MultiLanguage.ConvertString(formName, "Key_Media_Open_File", "打开文件"));
            mToolTip.SetToolTip(mSkinRecord, SelraRix.MultiLanguage.ConvertString(formName, "Key_Media_Play_List", "播放列表"));
            mMenuItemOpen.Text = SelraRix.MultiLanguage.ConvertString(formName, "Key_Menu_Open", "打开");
            mMenuItemFullScreen.Text = SelraRix.MultiLanguage.ConvertString(formName, "Key_Menu_FullScreen", "全屏");
            mMenuItemTop.Text = SelraRix.MultiLanguage.ConvertString(formName, "Key_Menu_Top", "置顶");
            mMenuItemSnapshot.Text = SelraRix.MultiLanguage.ConvertString(formName, "Key_Menu_Snapshot", "截图");
            mMenuItemConvertFormat.Text = SelraRix.MultiLanguage.ConvertString(formName, "Key_Menu_ConvertFormat", "格式转换");
            mMenuItemSnapshotPath.Text = SelraRix.MultiLanguage.ConvertString(formName, "Key_Menu_Snapshot_Path", "打开截图保存路径");
            mMenuItemSetting.Text = SelraRix.MultiLanguage.ConvertString(formName, "Key_Menu_Setting", "设置");
            mMenuItemInfo.Text = SelraRix.MultiLanguage.ConvertString(formName, "Key_Menu_Info", "文件信息");
            // The record list relabels its own controls after the form's own labels are done.
            m_ucRecord.ChangeLanguage();
        }

        #region 私有方法

        /// <summary>
        /// Base folder for the icon file and the Language folder.
        /// </summary>
        public string AppLocation
        {
            get
            {
                return SelraRix.GlobalLocalData.AppLocation;
            }
        }
        /// <summary>
        /// A click on a record list item plays that file through the same path as every other open.
        /// </summary>
        void m_ucRecord_RecordItemClick(string fileFullName)
        {
            mPlayRecordFile(fileFullName);
        }

        /// <summary>
        /// Null does nothing. An existing local file is first tried as an image, and if it is not
        /// one it goes to Player.Open. An http address bypasses the existence check. Any other path
        /// that does not exist is ignored. A zero result from Open is treated as success: the
        /// record list gains the entry and remembers it as the last file. Playback itself starts
        /// later, when the OPEN event arrives.
        /// </summary>
        private void mPlayRecordFile(string filename)
        {
            if (filename != null)
            {
                //文件存在
                if (System.IO.File.Exists(filename))
                {
                    //是否是图片
                    if (IsImage(filename))
                    {
                        // Closes the library and hides the player window before the image form
                        // takes over. image.MainForm keeps a reference back to this form.
                        LibraryAdapter.Close();
                        this.Hide();
                        FormImage image = new FormImage();
                        image.MainForm = this;
                        // The image form is sized to 0.618 of the working area. For example, a
                        // 1920x1040 area gives 1186x642, and centering it gives x = (1920-1186)/2
                        // = 367 and y = (1040-642)/2 = 199.
                        image.Width = (int)(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width * 0.618);
                        image.Height = (int)(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height * 0.618);
                        // 窗体在屏幕上居中
                        int x = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - image.Width) / 2;
                        int y = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - image.Height) / 2;
                        // Keeps the top-left corner on screen if the form ends up wider or taller
                        // than the working area.
                        if (x < 0)
                        {
                            x = 0;
                        }
                        if (y < 0)
                        {
                            y = 0;
                        }
                        image.Location = new Point(x, y);
                        image.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                        image.ShowImage(filename);
                        image.Show();
                        return;
                    }
                    else
                    {
                        int result = mParam.Player.Open(filename);
                        if (result == 0)
                        {
                            // The title uses the file name part of LastOpenFile, not the full
                            // path.
                            FileInfo fileinfo = new FileInfo(mParam.Player.LastOpenFile);
                            mTitle = fileinfo.Name;
                            m_ucRecord.AddFile(filename);
                            m_ucRecord.SetLastFileName(filename);
                        }
                    }
                }
                // URL entries keep the current title, because FileInfo is only built for non-http
                // names.
                if (filename.StartsWith("http"))
                {
                    int result = mParam.Player.Open(filename);
                    if (result == 0)
                    {
                        if (!filename.StartsWith("http"))
                        {
                            FileInfo fileinfo = new FileInfo(mParam.Player.LastOpenFile);
                            mTitle = fileinfo.Name;
                        }
                        m_ucRecord.AddFile(filename);
                        m_ucRecord.SetLastFileName(filename);
                    }
                }
            }
        }

        /// <summary>
        /// Tries a full decode with Image.FromFile. Any failure (not an image, an unreadable or
        /// locked file) gives false. The using block disposes the image so the file is released.
        /// Every local file passes through this decoder before it reaches the player.
        /// </summary>
        public static bool IsImage(string filename)
        {
            try
            {
                using (System.Drawing.Image img = System.Drawing.Image.FromFile(filename))
                {
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the first two bytes and joins their decimal texts. For example, bytes 1 and 23
        /// give "123". The result is compared with a fixed list. A file shorter than two bytes, or
        /// one that cannot be opened, throws and returns false.
        /// </summary>
        public static bool IsImage2(string filename)
        {
            try
            {
                System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.BinaryReader r = new System.IO.BinaryReader(fs);
                string bx = " ";
                byte buffer;
                buffer = r.ReadByte();
                bx = buffer.ToString();
                buffer = r.ReadByte();
                bx += buffer.ToString();
                r.Close();
                fs.Close();
                if (bx == "255216" || bx == "7173" || bx == "13780" || bx == "6677") //255216是jpg;7173是gif;13780是png;6677是bmp
                {
                    return true;//如果是图片的类型返回true；
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;//返回错误，暂认为不是图片类型
            }
        }
        #endregion

        #region 事件响应
        /// <summary>
        /// The player is initialised only after the base load. The crypt key is passed to the
        /// library only when it is non-empty, and this must happen before the start file is opened.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            mParam.Player.Init();
            if (m_config.CryptKey != null && m_config.CryptKey.Length > 0)
            {
                LibraryAdapter.set_crtpt_key(m_config.CryptKey);
            }

            mPlayRecordFile(this.StartOpenFileName);
        }

        /// <summary>
        /// Saves the record list configuration and shuts the player down after the base Closing
        /// handling.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            m_ucRecord.SaveConfig(null);
            mParam.Player.DeInit();
        }

        /// <summary>
        /// Only the volume bar reacts here. Notify events from the play bar are ignored.
        /// </summary>
        private void mPro_SkinBarNotifyEventHandle(SkinBar sender, double percent)
        {
            if (mSkinBarPlay == sender)
            {

            }
            else if (mSkinBarVolume == sender)
            {
                mParam.Player.SetVolume(percent);
                mUpdateVolumeStatus(percent);
            }
        }

        /// <summary>
        /// A seek is sent only while a file is open. The bar fraction goes to Jump unchanged.
        /// </summary>
        private void mPro_SkinBarValueEventHandle(SkinBar sender, double percent)
        {
            Console.WriteLine("OnEvent: " + percent);
            if (mSkinBarPlay == sender)
            {
                if (mParam.Player.OpenData != null)
                {
                    mParam.Player.Jump(percent);
                }
            }
            else if (mSkinBarVolume == sender)
            {
                mParam.Player.SetVolume(percent);
                mUpdateVolumeStatus(percent);
            }
        }

        /// <summary>
        /// Previews the time under the cursor in mLabInfoB while dragging, without seeking. For
        /// example, 0.25 of a 600 s file gives 150 s, shown as "02:30". Minutes do not wrap at an
        /// hour, so 3700 s shows "61:40".
        /// </summary>
        private void mPro_SkinBarMoveValueEventHandle(SkinBar sender, double percent)
        {
            if (mSkinBarPlay == sender && mParam.Player.OpenData != null)
            {
                long allSec = (long)(percent * mParam.Player.OpenData.Duration);
                mLabInfoB.Text = string.Format("{0:D2}:{1:D2}", allSec / 60, allSec % 60);
            }
        }

        /// <summary>
        /// Runs after the base handling. Menu items, the Space key and the PLAY event's end check
        /// also call this with their own sender, so each branch must work without a real click.
        /// </summary>
        protected override void mOnButtonClick(object sender, EventArgs e)
        {
            base.mOnButtonClick(sender, e);
            if (mSkinPicPlayOpenFile == sender)
            {
                string fileName = mSelectMediaFile();
                mPlayRecordFile(fileName);
            }
            else if (mSkinPicPlayPause == sender)
            {
                // When the player is stopped at EOF, the file is reopened: LastOpenFile first,
                // then the last file saved in config, then the open dialog. Play is called at once
                // in every not-playing case. For a fresh open, the OPEN event later calls Play
                // again after sizing the window.
                if (!mParam.Player.IsPlay)
                {
                    if (mParam.Player.IsEOF)
                    {
                        if (mParam.Player.LastOpenFile != null)
                        {
                            mPlayRecordFile(mParam.Player.LastOpenFile);
                        }
                        else
                        {
                            if (m_config.LastRecordFileName != null)
                            {
                                mPlayRecordFile(m_config.LastRecordFileName);

                            }
                            else
                            {
                                string fileName = mSelectMediaFile();
                                mPlayRecordFile(fileName);
                            }
                        }
                    }
                    mParam.Player.Play();
                }
                else
                {
                    mParam.Player.Pause();
                }

                mUpdateButtonPlayStatus();
            }
            else if (mSkinPicPlayClose == sender)
            {
                // Resets the same state as the EOF event: title, second counter, bar and both
                // labels back to 00:00.
                mParam.Player.Close();
                mTitle = string.Empty;
                mParam.Sec = 0;
                mSkinBarPlay.SkinBarValue = 0;
                mLabInfoA.Text = string.Format("{0:D2}:{1:D2}", 0, 0);
                mLabInfoB.Text = string.Format("{0:D2}:{1:D2}", 0, 0);
                mUpdateButtonPlayStatus();
            }
            else if (mSkinPicPlayVolume == sender)
            {
                // Toggles mute. Passing -1 makes mUpdateVolumeStatus show the muted icon and call
                // setMuted(true). Unmuting passes the stored volume instead.
                mParam.Player.IsHaveVolume = !mParam.Player.IsHaveVolume;
                if (mParam.Player.IsHaveVolume)
                {
                    mUpdateVolumeStatus(mParam.Player.Volume);
                }
                else
                {
                    mUpdateVolumeStatus(-1);
                }
            }
            else if (mSkinPicPlayVSlow == sender)
            {
                // Steps of 0.2 are rounded to two decimals so repeated steps stay exact. For
                // example, 0.8 - 0.2 would otherwise give 0.6000000000000001. There is no lower
                // bound here, and the label shows whatever Speed the player accepted.
                double newPlaySpeed = mParam.Player.Speed - 0.2;
                newPlaySpeed = Math.Round(newPlaySpeed, 2);
                mParam.Player.SetSpeed(newPlaySpeed);
                mLabPlaySpeed.Text = string.Format("x {0:0.0}", mParam.Player.Speed);
            }
            else if (mSkinPicPlayVFast == sender)
            {
                double newPlaySpeed = mParam.Player.Speed + 0.2;
                newPlaySpeed = Math.Round(newPlaySpeed, 2);
                mParam.Player.SetSpeed(newPlaySpeed);
                mLabPlaySpeed.Text = string.Format("x {0:0.0}", mParam.Player.Speed);
            }
            else if (mSkinRecord == sender)
            {
                // Flips the playlist panel and remembers the new collapsed state. The layout is
                // then recomputed with whether the title panel is hidden.
                mIsollapseRecordList = !m_splitPlay.Panel2Collapsed;
                m_splitPlay.Panel2Collapsed = mIsollapseRecordList;
                mUpdateSizeLocation(!mPanelTitle.Visible);
            }
            else if (mSkinPicPlayNext == sender)
            {
                // The record list picks the neighbour entry. A null result makes mPlayRecordFile
                // do nothing.
                string fileName = m_ucRecord.GetNextFile();
                mPlayRecordFile(fileName);
            }
            else if (mSkinPicPlayPre == sender)
            {
                string fileName = m_ucRecord.GetPreFile();
                mPlayRecordFile(fileName);
            }
        }

        /// <summary>
        /// Library events are posted to the UI thread before any control is touched. The xml
        /// pointer is not passed on.
        /// </summary>
        private void mPro_Library_Event(PlayEvent e, IntPtr xml)
        {
            this.BeginInvoke(mParam.mLibaray, e);
        }

        /// <summary>
        /// Reacts to the four library events: OPEN sizes the window and starts playback, EOF
        /// resets, PLAY advances the clock, and Snapshot copies the image. Other event values are
        /// ignored.
        /// </summary>
        private void mLibraryEvent(PlayEvent e)
        {
            if (e == PlayEvent.PLAY_EVENT_OPEN)
            {
                // The speed buttons stay disabled unless the opened file reports a video stream.
                mSkinPicPlayVSlow.Enabled = mSkinPicPlayVFast.Enabled = false;
                if (mParam.Player.OpenData != null)
                {
                    // Duration is in seconds and shown as mm:ss. For example, 754 gives "12:34".
                    mLabInfoB.Text = string.Format("{0:D2}:{1:D2}", mParam.Player.OpenData.Duration / 60, mParam.Player.OpenData.Duration % 60);
                    // Zero means the open succeeded, matching the zero result that Player.Open
                    // returns.
                    if (mParam.Player.OpenData.IsSuccess == 0)
                    {
                        if (mParam.Player.OpenData.IsVideoStream)
                        {
                            mSkinPicPlayVSlow.Enabled = mSkinPicPlayVFast.Enabled = true;
                            int width = Screen.PrimaryScreen.WorkingArea.Width;
                            int height = Screen.PrimaryScreen.WorkingArea.Height;

                            // The window is sized to the video plus the playlist panel's width and
                            // the form's chrome height, capped at the working area and centered.
                            // For example, a 1280x720 video, a 250-wide playlist and 120 px of
                            // chrome in a 1920x1040 area give 1530x840 at (195,100).
                            int newWidth = mParam.Player.OpenData.VideoWidth + m_splitPlay.Panel2.Width;
                            int newHeight = mParam.Player.OpenData.VideoHeight + (this.Height - mPanelPlay.Height);

                            if (newWidth > width)
                            {
                                newWidth = width;
                            }
                            if (newHeight > height)
                            {
                                newHeight = height;
                            }

                            int locationX = (width - newWidth) / 2;
                            int locationY = (height - newHeight) / 2;

                            this.Size = new Size(newWidth, newHeight);
                            this.DesktopLocation = new Point(locationX, locationY);
                        }
                        // Each successful open resets the speed to normal before playback starts.
                        mParam.Player.SetSpeed(1.0);
                        mLabPlaySpeed.Text = string.Format("x {0:0.0}", mParam.Player.Speed);
                        mParam.Player.Play();
                        mUpdateButtonPlayStatus();
                    }
                }
                // Reset on every OPEN event, whether the open succeeded or not.
                mParam.Sec = 0;
            }
            else if (e == PlayEvent.PLAY_EVENT_EOF)
            {
                // End of file closes the player and clears the same state as the stop button.
                mParam.Player.Close();
                mTitle = string.Empty;
                mParam.Sec = 0;
                mSkinBarPlay.SkinBarValue = 0;
                mLabInfoA.Text = string.Format("{0:D2}:{1:D2}", 0, 0);
                mLabInfoB.Text = string.Format("{0:D2}:{1:D2}", 0, 0);
                mUpdateButtonPlayStatus();
            }
            else if (e == PlayEvent.PLAY_EVENT_PLAY)
            {
                // PTS is divided by 1,000,000 to get seconds in the same unit as Duration. Sec is
                // the fallback only when PlayData is null. For example, a PTS of 125,000,000 gives
                // 125 s, shown as "02:05", and a bar value of 125/600 ≈ 0.21 for a 600 s file.
                mParam.Sec++;
                long allSec = mParam.Sec;
                EventPlay playEvent = mParam.Player.PlayData;
                if (playEvent != null)
                {
                    allSec = playEvent.PTS / 1000000;
                }
                mLabInfoA.Text = string.Format("{0:D2}:{1:D2}", allSec / 60, allSec % 60);
                if (mParam.Player.OpenData != null && mParam.Player.OpenData.Duration > 0)
                {
                    mSkinBarPlay.SkinBarValue = 1.0 * allSec / mParam.Player.OpenData.Duration;
                    // Reaching the duration runs the stop button branch, so playback ends even
                    // without an EOF event.
                    if (allSec >= mParam.Player.OpenData.Duration)
                    {
                        this.mOnButtonClick(mSkinPicPlayClose, null);
                    }
                }
            }
            else if (e == PlayEvent.PLAY_EVENT_Snapshot)
            {
                // The snapshot is copied to the clipboard only when config asks for it and the
                // file exists. Load or clipboard errors are swallowed so playback continues.
                if (m_config.IsSaveSnapshot2Mem && mParam.Player.SnapshotFileName != null && System.IO.File.Exists(mParam.Player.SnapshotFileName))
                {
                    try
                    {
                        Clipboard.SetImage(System.Drawing.Image.FromFile(mParam.Player.SnapshotFileName));
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// While playing, the button shows Pause and the bottom bar is shown. When stopped at EOF,
        /// the window is restored to 630x460 and the bar is hidden. A pause before EOF changes only
        /// the button.
        /// </summary>
        private void mUpdateButtonPlayStatus()
        {
            if (mParam.Player.IsPlay)
            {
                mToolTip.SetToolTip(mSkinPicPlayPause, SelraRix.MultiLanguage.ConvertString(@"FormPlayer", "Key_Media_Pause", "暂停"));
                mSkinPicPlayPause.Image = SpaceSkinUI.SkinUIResources.PlayCtrl.Pause.Normal;

                mPanelPlayBottomBar.Show();
            }
            else
            {
                mToolTip.SetToolTip(mSkinPicPlayPause, SelraRix.MultiLanguage.ConvertString(@"FormPlayer", "Key_Media_Play", "播放"));
                mSkinPicPlayPause.Image = SpaceSkinUI.SkinUIResources.PlayCtrl.Play.Normal;
                if (mParam.Player.IsEOF)
                {
                    this.WindowState = FormWindowState.Normal;
                    this.Size = new Size(630, 460);
                    mPanelPlayBottomBar.Hide();
                }
            }
        }

        /// <summary>
        /// Hides the bar again if anything shows it while the player is at EOF. Exceptions here are
        /// ignored.
        /// </summary>
        private void mPanelPlayBottomBar_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                if (mParam.Player.IsEOF && mPanelPlayBottomBar.Visible)
                {
                    mPanelPlayBottomBar.Hide();
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Maps the volume to an icon: below 0 muted, 0 to 0.05 zero, above 0.05 to 0.33 one, above
        /// 0.33 to 0.66 two, above 0.66 to 1 three. Values above 1 change nothing. setMuted is
        /// called only when the icon actually changes. For example, dragging between 0.4 and 0.6
        /// keeps the "two" icon and makes no setMuted call.
        /// </summary>
        private void mUpdateVolumeStatus(double percent)
        {
            bool isModify = false;
            if (percent < 0)
            {
                if (mSkinPicPlayVolume.Image != SkinUIResources.PlayCtrl.Volume.NoNormal)
                {
                    isModify = true;
                    mToolTip.SetToolTip(mSkinPicPlayVolume, SelraRix.MultiLanguage.ConvertString(@"FormPlayer", "Key_Media_No_Volume", "静音"));
                    mSkinPicPlayVolume.Image = SkinUIResources.PlayCtrl.Volume.NoNormal;
                }
            }
            else if (percent >= 0 && percent <= 0.05)
            {
                if (mSkinPicPlayVolume.Image != SkinUIResources.PlayCtrl.Volume.ZeroNormal)
                {
                    isModify = true;
                    mToolTip.SetToolTip(mSkinPicPlayVolume, SelraRix.MultiLanguage.ConvertString(@"FormPlayer", "Key_Media_Volume", "音量"));
                    mSkinPicPlayVolume.Image = SkinUIResources.PlayCtrl.Volume.ZeroNormal;
                }
            }
            else if (percent > 0.05 && percent <= 0.33)
            {
                if (mSkinPicPlayVolume.Image != SkinUIResources.PlayCtrl.Volume.OneNormal)
                {
                    isModify = true;
                    mToolTip.SetToolTip(mSkinPicPlayVolume, SelraRix.MultiLanguage.ConvertString(@"FormPlayer", "Key_Media_Volume", "音量"));
                    mSkinPicPlayVolume.Image = SkinUIResources.PlayCtrl.Volume.OneNormal;
                }
            }
            else if (percent > 0.33 && percent <= 0.66)
            {
                if (mSkinPicPlayVolume.Image != SkinUIResources.PlayCtrl.Volume.TwoNormal)
                {
                    isModify = true;
                    mToolTip.SetToolTip(mSkinPicPlayVolume, SelraRix.MultiLanguage.ConvertString(@"FormPlayer", "Key_Media_Volume", "音量"));
                    mSkinPicPlayVolume.Image = SkinUIResources.PlayCtrl.Volume.TwoNormal;
                }
            }
            else if (percent > 0.66 && percent <= 1.0)
            {
                if (mSkinPicPlayVolume.Image != SkinUIResources.PlayCtrl.Volume.ThreeNormal)
                {
                    isModify = true;
                    mToolTip.SetToolTip(mSkinPicPlayVolume, SelraRix.MultiLanguage.ConvertString(@"FormPlayer", "Key_Media_Volume", "音量"));
                    mSkinPicPlayVolume.Image = SkinUIResources.PlayCtrl.Volume.ThreeNormal;
                }
            }
            if (isModify)
            {
                mParam.Player.setMuted(percent < 0);
            }
        }

        /// <summary>
        /// Single-file dialog with video, image and all-files filters. OK or Yes returns the path.
        /// Any other result returns null, which mPlayRecordFile ignores.
        /// </summary>
        public static string mSelectMediaFile()
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Multiselect = false;
                openFileDialog.Filter = @"Video File(*.mkv;*.dav;*.mp4;*.aac)|*.mkv;*.dav;*.mp4;*.aac|Image File(*.jpg;*.jpeg;*.png;*.bmp) |*.jpg;*.jpeg;*.png;*.bmp|All File(*.*) |*.*";
                DialogResult result = openFileDialog.ShowDialog();
                if (result == DialogResult.Yes || result == DialogResult.OK)
                {
                    return openFileDialog.FileName;
                }
                else
                {
                    openFileDialog.Dispose();
                }
            }
            return null;
        }
        #endregion


        /// <summary>
        /// While a file is open, the hover highlights the time label that the move handler uses for
        /// previews.
        /// </summary>
        private void mSkinBarPlay_MouseEnter(object sender, EventArgs e)
        {
            if (mParam.Player.OpenData != null)
            {
                mParam.IsMouseEnterPlayBar = true;
                mLabInfoB.ForeColor = Color.Yellow;
            }
        }

        /// <summary>
        /// Restores the label colour and puts back the total duration, replacing any preview time
        /// left by dragging.
        /// </summary>
        private void mSkinBarPlay_MouseLeave(object sender, EventArgs e)
        {
            if (mParam.Player.OpenData != null)
            {
                mParam.IsMouseEnterPlayBar = false;
                mLabInfoB.ForeColor = SystemColors.ControlText;
                mLabInfoB.Text = string.Format("{0:D2}:{1:D2}", mParam.Player.OpenData.Duration / 60, mParam.Player.OpenData.Duration % 60);
            }
        }

        /// <summary>
        /// Wires resize, drag and drop, mouse and button events. It sets default tooltips that
        /// ChangeLanguage may later replace. The speed buttons and bottom bar stay off until a file
        /// opens. KeyPreview lets OnKeyUp see keys while a child control has focus.
        /// </summary>
        private void Initialize()
        {
            mPanelPlay.AllowDrop = true;
            mPanelPlay.SizeChanged += new EventHandler(mPanelPlay_SizeChanged);
            mPanelPlay.DragDrop += new DragEventHandler(mPanelPlay_DragDrop);
            mPanelPlay.DragEnter += new DragEventHandler(mPanelPlay_DragEnter);
            mSkinBarPlay.MouseEnter += new EventHandler(mSkinBarPlay_MouseEnter);
            mSkinBarPlay.MouseLeave += new EventHandler(mSkinBarPlay_MouseLeave);

            mToolTip.SetToolTip(mSkinPicClose, "关闭");
            mToolTip.SetToolTip(mSkinPicMax, "最大化");
            mToolTip.SetToolTip(mSkinPicMin, "最小化");

            mToolTip.SetToolTip(mSkinPicPlayClose, "停止");
            mSkinPicPlayClose.Click += mOnButtonClick;
            mToolTip.SetToolTip(mSkinPicPlayPre, "上一个文件");
            mSkinPicPlayPre.Click += mOnButtonClick;
            mToolTip.SetToolTip(mSkinPicPlayPause, "播放");
            mSkinPicPlayPause.Click += mOnButtonClick;
            mToolTip.SetToolTip(mSkinPicPlayNext, "下一个文件");
            mSkinPicPlayNext.Click += mOnButtonClick;
            mToolTip.SetToolTip(mSkinRecord, "播放列表");
            mSkinRecord.Click += mOnButtonClick;

            mSkinPicPlayVolume.Click += mOnButtonClick;
            mSkinPicPlayOpenFile.Click += mOnButtonClick;

            mSkinPicPlayVSlow.Enabled = false;
            mSkinPicPlayVSlow.Click += mOnButtonClick;
            mSkinPicPlayVFast.Enabled = false;
            mSkinPicPlayVFast.Click += mOnButtonClick;

            mPanelPlayBottomBar.Visible = false;
            mPanelPlayBottomBar.VisibleChanged += new EventHandler(mPanelPlayBottomBar_VisibleChanged);

            this.KeyPreview = true;
        }

        /// <summary>
        /// Dispatches context menu items by sender. Open and Setting reuse the button handler.
        /// </summary>
        protected override void mMenuItem_Click(object sender, EventArgs e)
        {
            if (mMenuItemOpen == sender)
            {
                mOnButtonClick(mSkinPicPlayOpenFile, e);
            }
            else if (mMenuItemFullScreen == sender)
            {
                if (this.WindowState == FormWindowState.Maximized)
                {
                    this.WindowState = FormWindowState.Normal;
                }
                else
                {
                    // Using the full screen bounds instead of the working area lets the maximised
                    // window cover the whole primary screen.
                    this.MaximizedBounds = Screen.PrimaryScreen.Bounds;
                    this.WindowState = FormWindowState.Maximized;
                }
            }
            else if (mMenuItemTop == sender)
            {
                // Follows the item's Checked state. Nothing here changes that state.
                this.TopMost = this.mMenuItemTop.Checked;
            }
            else if (mMenuItemSnapshot == sender)
            {
                DateTime now = DateTime.Now;
                // The file name comes from the local time to the second, so two snapshots in the
                // same second share a name. The Snapshot event then handles the clipboard copy.
                mParam.Player.Snapshot(Path.Combine(m_config.SnapshotPath, now.ToString(@"yyyyMMdd_HHmmss") + ".jpg"), 100);
            }
            else if (mMenuItemConvertFormat == sender)
            {
                FrmConvertFormat frmConvertFormat = new FrmConvertFormat();
                frmConvertFormat.ShowDialog();
            }
            else if (mMenuItemSnapshotPath == sender)
            {
                // Opens only when config exists and the folder is there.
                if (m_config != null && System.IO.Directory.Exists(m_config.SnapshotPath))
                {
                    // Explorer shows the folder on Windows, xdg-open elsewhere; a system without it
                    // leaves the player running.
                    try
                    {
                        System.Diagnostics.Process.Start(Environment.OSVersion.Platform == PlatformID.Win32NT ? "Explorer.exe" : "xdg-open", "\"" + m_config.SnapshotPath + "\"");
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            else if (mMenuItemSetting == sender)
            {
                // mSkinPicSetting is not handled in this form's own button branches, so the
                // setting action comes from the base handler.
                mOnButtonClick(mSkinPicSetting, null);
            }
            else if (mMenuItemInfo == sender)
            {
                // File info is shown only after a successful open. The output pixel size is passed
                // only when the player has reported one. The using block disposes the dialog after
                // it closes.
                if (mParam.Player.OpenData != null && mParam.Player.OpenData.IsSuccess == 0)
                {
                    using (FormInfo info = new FormInfo())
                    {
                        info.MediaData = mParam.Player;
                        if (mParam.Player.PixChange != null)
                        {
                            info.VideoOutPixSize = new Size(mParam.Player.PixChange.Width, mParam.Player.PixChange.Height);
                        }
                        info.ShowDialog();
                    }
                }
            }

        }

        /// <summary>
        /// Debounces resizes. The first resize sets the counter to 3 and starts a thread: 3→2
        /// sleeps 200 ms, 2→1 exits. Any resize during a sleep puts it back to 3, which adds
        /// another sleep. UpdateDisplay is posted once after the resizing settles, and the counter
        /// then returns to 0.
        /// </summary>
        private void mPanelPlay_SizeChanged(object sender, EventArgs e)
        {
            if (mTickCountToChanged == 0)
            {
                mTickCountToChanged = 3;
                new System.Threading.Thread(
                    () =>
                    {
                        while (--mTickCountToChanged > 1)
                        {
                            System.Threading.Thread.Sleep(200);
                        }
                        this.BeginInvoke(mParam.mPlayPanelSizeChanged);
                        mTickCountToChanged = 0;
                    }).Start();
            }
            else
            {
                mTickCountToChanged = 3;
            }
        }

        private void mProPlayPanelSizeChanged()
        {
            mParam.Player.UpdateDisplay();
        }

        /// <summary>
        /// Accepts exactly one dropped file with one of the listed extensions. The match is
        /// case-sensitive, so ".MP4" is refused. Without Move, the effect stays none and the drop
        /// is not allowed.
        /// </summary>
        private void mPanelPlay_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] fileName = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (null != fileName && fileName.Length == 1)
                {
                    string filename = fileName[0];
                    if (filename.EndsWith(@".mkv") || filename.EndsWith(@".dav") || filename.EndsWith(@".mp4") || filename.EndsWith(@".jpg") || filename.EndsWith(@".aac"))
                    {
                        e.Effect = DragDropEffects.Move;
                    }
                }
            }
        }

        /// <summary>
        /// Only the first dropped path is opened.
        /// </summary>
        private void mPanelPlay_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] fileName = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (null != fileName && fileName.Length > 0)
                {
                    string filename = fileName[0];
                    this.mPlayRecordFile(filename);
                }
            }
        }

        /// <summary>
        /// Space goes through the play/pause button branch, including the reopen-at-EOF logic. N
        /// calls the player's Step.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.KeyCode == Keys.Space)
            {
                mOnButtonClick(mSkinPicPlayPause, e);
            }
            else if (e.KeyCode == Keys.N)
            {
                mParam.Player.Step();
            }
            else if (e.KeyCode == Keys.Left)
            {
                if (mParam.Player.PlayData != null)
                {
                    long pts = mParam.Player.PlayData.PTS;
                    if (pts > 5 * 1000000)
                    {
                        pts -= 5 * 1000000;
                    }
                }
            }
            else if (e.KeyCode == Keys.Right)
            {
                if (mParam.Player.PlayData != null)
                {
                    long pts = mParam.Player.PlayData.PTS;
                }
            }
        }
    }
}
