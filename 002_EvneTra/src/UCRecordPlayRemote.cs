/*
 * Plays remote recorded video in four players driven by a time scale with four cursors. A search
 * response becomes coloured spans on one cursor, and that cursor and a player are bound to each
 * other through player.TagNonius and nonius.Tag. Each span carries a TagSelectFile, and the same
 * object becomes player.TagPlayFile once it is opened, so a reference comparison later decides
 * between reopening and seeking. Moving a cursor, pressing Open and the render callback all update
 * TagSelectFile.SelectTime, which sets the start offset of the next open. The SDK callbacks locate
 * the player by its dialog handle and post all UI work through BeginInvoke. The open and close
 * labels are only set once OnLoad has run.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using SelraRix;
using spPlugInterrelate_Cmd;

namespace EvneTra
{
    using System.Collections.Generic;
    using System.Drawing;
    using static SelraRix.CuDialogEventHandler;
    using static SelraRix.Event;
    using TimeScale;

    public partial class UCRecordPlayRemote : UserControl
    {

        /// <summary>
        /// Holds one search-result file. The same instance is the Tag of its ColouredTimeSpan and,
        /// while it plays, the player's TagPlayFile, so identity matters more than equal field
        /// values.
        /// </summary>
        private class TagSelectFile
        {
            /// <summary>
            /// Remote path from the search. It is passed to the player to open, matched against new
            /// results in OnSearchResponse, and used to name snapshots.
            /// </summary>
            public string FileName { get; set; }
            public DateTime FileStartTime { get; set; }
            public DateTime FileEndTime { get; set; }
            /// <summary>
            /// Where playback should start or resume. It begins equal to FileStartTime, and an open
            /// uses SelectTime minus FileStartTime in whole seconds as the offset.
            /// </summary>
            public DateTime SelectTime { get; set; }
            /// <summary>
            /// Null when time-zone detection failed. The render callback then falls back to local
            /// time.
            /// </summary>
            public TimeZoneInfo ZoneInfo { get; set; }

            /// <summary>
            /// When this is empty, the source id is taken from the cursor ID up to its last '_'.
            /// </summary>
            public string NRU_ID { get; set; }

            public StorageFileType FileType { get; set; }
        }

        /// <summary>
        /// 播放器委托事件
        /// </summary>
        private GARNEMEX_Dialog_OnDialogEvent mOnDlgEvent;
        /// <summary>
        /// Both callbacks are kept in fields and the same instances are passed to every
        /// PlayRemoteRecort call, so they stay reachable for as long as the control exists.
        /// </summary>
        private GARNEMEX_Dialog_OnRenderEvent mOnRenderEvent;


        public UCRecordPlayRemoteLeftPanel LeftPanel { get; set; }

        /// <summary>
        /// Localized Open and Close texts for mBtnOpen. They are assigned in ChangeLanguage from
        /// OnLoad and stay null until then.
        /// </summary>
        private string strOpen;
        private string strClose;

        public UCRecordPlayRemote()
        {
            // 设计器支持所需的
            InitializeComponent();

            // Four cursors for four players, so each player can be bound to its own cursor.
            this.mTimeScale.SetNoniusCount(4);
            this.mPlayerPanel.SetPlayerCount(4);

            mOnDlgEvent = new GARNEMEX_Dialog_OnDialogEvent(Dialog_OnDialogEvent);
            mOnRenderEvent = new GARNEMEX_Dialog_OnRenderEvent(GARNEMEX_Dialog_OnRenderEvent);
            // Cursor moves on the time scale are what open, reopen or seek the remote file.
            mTimeScale.NoniusTimeChanged += MTimeScale_NoniusTimeChanged;
            this.mPlayerPanel.PlayerChecked += MPlayerPanel_PlayerChecked;
        }

        /// <summary>
        /// Brings the speed label, the current cursor and the Open/Close label into line with the
        /// player that was just selected.
        /// </summary>
        private void MPlayerPanel_PlayerChecked(object sender, EventArgs e)
        {
            UCVideoPlayer player = sender as UCVideoPlayer;
            if (player == null)
            {
                return;
            }
            // Speed is held in hundredths, so 200 shows as "x 2.00" and 50 as "x 0.50".
            mLabSpeed.Text = string.Format("x {0:0.00}", player.Speed / 100.0);
            int noniusIndex = -1;
            CursorNonius nonius = player.TagNonius as CursorNonius;
            if (nonius != null)
            {
                noniusIndex = nonius.Index;
            }
            // A player with no bound cursor passes -1, which leaves no cursor current.
            mTimeScale.SetCurrentNonius(noniusIndex);
            if (noniusIndex != -1)
            {
                // The time scale scrolls to the cursor's time only when the event carries
                // arguments. Callers that raise it with null just select the cursor.
                if (e != null)
                {
                    mTimeScale.SetOffsetTime(nonius.CurrentTime);
                    mTimeScale.SetOffsetPix(200);
                }
            }
            if (player.IsOpend)
            {
                this.mBtnOpen.Text = strClose;
            }
            else
            {
                this.mBtnOpen.Text = strOpen;
            }
        }

        /// <summary>
        /// The SDK reports open and close results through this callback. Handles that belong to no
        /// player are ignored.
        /// </summary>
        private void Dialog_OnDialogEvent(IntPtr dialog, int eventCode, int errorCode, int mediaDir)
        {
            UCVideoPlayer player = this.mPlayerPanel.GetPlayer(dialog);

            
            if (player != null)
            {
                DialogEventType eventType = (DialogEventType)eventCode;
                ResultValue errCode = (ResultValue)errorCode;
                GARNEMEXMediaDir media = GARNEMEXMediaDir.Convert(mediaDir);

                if (eventType == DialogEventType.GARNEMEX_DialogEvent_CLOSE)
                {
                    Console.Write("");
                }

                // UI updates are posted with BeginInvoke. If the control has no window handle yet,
                // the event is dropped.
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(new Action<UCVideoPlayer>((p) =>
                    {
                        string info = string.Empty;
                        if (eventType == DialogEventType.GARNEMEX_DialogEvent_OPEN)
                        {
                            info = MultiLanguage.ConvertString2("SHOW_BOX_MSG", "打开");
                            // GARNEMEX_RESULT_I_OPENED is treated as success here, the same as
                            // S_OK.
                            if (errCode == ResultValue.GARNEMEX_RESULT_S_OK || errCode == ResultValue.GARNEMEX_RESULT_I_OPENED)
                            {
                                this.mBtnOpen.Text = strClose;
                            }
                        }
                        else if (eventType == DialogEventType.GARNEMEX_DialogEvent_CLOSE)
                        {
                            info = MultiLanguage.ConvertString2("SHOW_BOX_MSG", "关闭");
                            if (errCode == ResultValue.GARNEMEX_RESULT_S_OK || errCode == ResultValue.GARNEMEX_RESULT_I_OPENED)
                            {
                                this.mBtnOpen.Text = strOpen;
                            }
                        }
                        if (errCode == ResultValue.GARNEMEX_RESULT_S_OK || errCode == ResultValue.GARNEMEX_RESULT_I_OPENED)
                        {
                            ShowInfo(string.Format("{0}{1}", info, MultiLanguage.ConvertString2("SHOW_BOX_MSG", "视频成功")));
                        }
                        else
                        {
                            ShowInfo(string.Format("{0}{1}, {2}", info, MultiLanguage.ConvertString2("SHOW_BOX_MSG", "视频失败"), errCode));
                        }
                        if (eventType == DialogEventType.GARNEMEX_DialogEvent_OPEN)
                        {
                            // Only a plain S_OK open re-applies settings, so the player's stored
                            // speed and its recording flag carry over to the newly opened file. A
                            // speed of 100, meaning x1.00, needs no call.
                            if (errCode == ResultValue.GARNEMEX_RESULT_S_OK)
                            {
                                if (player.Speed != 100)
                                {
                                    MonitorGlobalParam mGParam = GlobalParam.GetInstance() as MonitorGlobalParam;
                                    if (mGParam != null)
                                    {
                                        IntPtr hVideoSdk = mGParam.garnemexSdkHandle;
                                        player.ChangeSpeed(hVideoSdk, player.Speed);
                                    }
                                }
                                if (player.IsSaveRecord)
                                {
                                    int result = player.SaveRecord(true);
                                    if (result != 0)
                                    {
                                        string err = MultiLanguage.ConvertString("SHOW_BOX_MSG", "SAVE_FILE_FAIL", "保存文件失败：");
                                        ShowWarn(err);
                                    }
                                }
                            }
                        }
                        if (eventType == DialogEventType.GARNEMEX_DialogEvent_CLOSE)
                        {
                            // Refresh and clearing BackgroundImage remove the last frame from the
                            // closed player.
                            player.Refresh();
                            player.BackgroundImage = null;
                            // A close reported as I_OPENED clears the play-file link and moves the
                            // cursor on to the next span. Because TagPlayFile then no longer
                            // matches, MTimeScale_NoniusTimeChanged reopens instead of jumping.
                            // String.Empty is not a TagSelectFile, so every 'as TagSelectFile'
                            // read sees null.
                            if (errCode == ResultValue.GARNEMEX_RESULT_I_OPENED)
                            {
                                player.TagPlayFile = string.Empty;
                                this.mTimeScale.MoveToNextTs(player.TagNonius as CursorNonius);
                            }
                        }
                    }), new object[] { player });
                }
            }
        }

        /// <summary>
        /// Runs for each rendered frame and moves the cursor to the playing position. Frames closer
        /// than the threshold to the last stored PTS are skipped, so the UI is posted at most about
        /// once per second of media time.
        /// </summary>
        private void GARNEMEX_Dialog_OnRenderEvent(IntPtr hDialog,  int mediaType, long pts)
        {
            UCVideoPlayer player = this.mPlayerPanel.GetPlayer(hDialog);
            if (player != null)
            {
                if (player.TagNonius != null)
                {
                    // With pts in microseconds, dPts is in milliseconds. For example, with PTS
                    // 5,000,000, a pts of 5,400,000 gives 400 and is skipped, while 6,000,000
                    // gives 1000 and updates. Abs lets a backward jump of one second or more also
                    // update.
                    Int64 dPts = Math.Abs(pts - player.PTS) / 1000;
                    if (dPts >= 1000)
                    {
                        // PTS is stored before the UI work runs, so the next frames are measured
                        // from this one.
                        player.PTS = pts;


                        if (this.IsHandleCreated)
                        {
                            this.BeginInvoke(new Action(() =>
                            {
                                TagSelectFile tagFile = player.TagPlayFile as TagSelectFile;
                                if (tagFile != null)
                                {
                                    // pts / 1000 turns microseconds into milliseconds. The result
                                    // has Unspecified kind, so ToLocalTime treats it as UTC. The
                                    // cursor gets local time, and SelectTime is converted to the
                                    // file's zone like FileStartTime.
                                    DateTime dt = new DateTime(1970, 1, 1).AddMilliseconds((double)(pts / 1000));
                                    CursorNonius nonius = player.TagNonius as CursorNonius;
                                    mTimeScale.SetNoniusCurrentTime(nonius.Index, dt.ToLocalTime());
                                    tagFile.SelectTime = tagFile.ZoneInfo != null ? TimeZoneInfo.ConvertTimeFromUtc(dt, tagFile.ZoneInfo) : dt.ToLocalTime();
                                }
                            }));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles a cursor dropped on the time scale. A drop outside every span is ignored.
        /// </summary>
        private void MTimeScale_NoniusTimeChanged(CursorNonius nonius)
        {
            if (nonius.CurrentTs == null)
            {
                return;
            }
            UCVideoPlayer player = nonius.Tag as UCVideoPlayer;
            TagSelectFile file = nonius.CurrentTs.Tag as TagSelectFile;
            if (file != null)
            {
                // SelectTime is saved even when the player is closed, so a later Open starts at
                // the chosen point.
                file.SelectTime = nonius.CurrentTime;
                if (player != null)
                {
                    if (player.IsOpend)
                    {
                        MonitorGlobalParam mGParam = GlobalParam.GetInstance() as MonitorGlobalParam;
                        if (mGParam == null)
                        {
                            return;
                        }
                        IntPtr hVideoSdk = mGParam.garnemexSdkHandle;
                        IntPtr hSDKSession = mGParam.garnemexSession.DefaultSession.session;
                        // Example: FileStartTime 10:00:00 and a cursor at 10:02:30.5 give offset
                        // 150 for opening and offsetMillisecond 150500 for jumping.
                        TimeSpan ts = nonius.CurrentTime - file.FileStartTime;
                        int offset = (int)ts.TotalSeconds;
                        int offsetMillisecond = (int)ts.TotalMilliseconds;

                        // A reference comparison decides the path. A different span's file closes
                        // the player and opens the new file at offset, while the same file only
                        // jumps within the open stream.
                        if (player.TagPlayFile != file)
                        {
                            player.Close(hVideoSdk);
                            // Example: with an empty NRU_ID and a cursor ID of "A_B_1", the source
                            // id becomes "A_B".
                            string sourceId = (file.NRU_ID == "" && nonius.ID != "") ? nonius.ID.Substring(0, nonius.ID.LastIndexOf("_")) : file.NRU_ID;
                            int ret = player.PlayRemoteRecort(hVideoSdk, hSDKSession, sourceId, file.FileName,
                                file.FileType, offset, this.mOnDlgEvent, this.mOnRenderEvent);
                            if (ret == 0)
                            {
                                player.TagPlayFile = file;
                            }
                            else
                            {
                                ShowWarn(string.Format("{0}{1}", MultiLanguage.ConvertString2("SHOW_BOX_MSG", "打开录像失败, 错误码:"), ret));
                            }
                            
                        }
                        else
                        {
                            // While a recording is being saved, jumping is refused and
                            // EnableSetNoniusPos is called on the time scale instead.
                            if (player.IsSaveRecord)
                            {
                                this.mTimeScale.EnableSetNoniusPos();
                                ShowWarn(string.Format("录像中, 无法跳转"));
                            }
                            else
                            {
                                player.Jump(hVideoSdk, offsetMillisecond);
                            }
                        }
                        Console.WriteLine(string.Format("选择文件: {0}  {1}", file.FileName, nonius.CurrentTime));
                    }
                }
            }
            // Whatever happened above, the player bound to the cursor is selected and its cursor
            // made current.
            if (player != null)
            {
                player.Checked();
                this.mTimeScale.SetCurrentNonius(nonius.Index);
            }
        }

        /// <summary>
        /// 处理按钮点击事件
        /// </summary>
        private void mOnButtonClick(object sender, EventArgs e)
        {
            string stationid = "";
            MonitorGlobalParam mGParam = GlobalParam.GetInstance() as MonitorGlobalParam;
            if (mGParam == null)
            {
                return;
            }
            if (mGParam.garnemexSession.DefaultSession == null)
            {
                return;
            }

            IntPtr hVideoSdk = mGParam.garnemexSdkHandle;
            IntPtr hSDKSession = mGParam.garnemexSession.DefaultSession.session;

            UCVideoPlayer player = this.mPlayerPanel.GetCurrentPlayer();
            if (player == null)
            {
                string info = MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请选择窗口");
                ShowWarn(info);
                return;
            }
            if (sender == this.mBtnOpen)
            {
                // Open acts as a toggle. An open player is closed, and the label changes later in
                // Dialog_OnDialogEvent.
                if (player.IsOpend)
                {
                    player.Close(hVideoSdk);
                }
                else
                {
                    TagSelectFile file = null;
                    CursorNonius nonius = player.TagNonius as CursorNonius;
                    if (nonius != null)
                    {
                        // The station id is the cursor ID before its last '_'. It is used only
                        // when the file has no NRU_ID.
                        if (nonius.ID != "")
                        {
                            stationid = nonius.ID.Substring(0, nonius.ID.LastIndexOf("_"));
                        }
                    }
                    // The checks run in a fixed order: bound cursor, span under the cursor, then a
                    // TagSelectFile on that span. Each failure warns and opens nothing.
                    if (nonius == null)
                    {
                        ShowWarn(MultiLanguage.ConvertString2("SHOW_BOX_MSG","播放窗口没有对应检索文件"));
                        return;
                    }
                    if (nonius.CurrentTs == null || nonius.CurrentTs.Tag == null)
                    {
                        ShowWarn(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "没有选择播放的文件"));
                        return;
                    }
                    Console.WriteLine("播放器{0}, 时间条{1}", player.Name, nonius.Index);
                    file = nonius.CurrentTs.Tag as TagSelectFile;
                    if (file == null)
                    {
                        ShowWarn(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "内部逻辑异常, 没有对应文件"));
                        return;
                    }
                    // The offset truncates to whole seconds, so a SelectTime 90.8 s into the file
                    // opens at 90.
                    TimeSpan ts = file.SelectTime - file.FileStartTime;
                    int offset = (int)ts.TotalSeconds;
                    int ret = -1;
                    if (file.NRU_ID == "")
                    {
                        ret = player.PlayRemoteRecort(hVideoSdk, hSDKSession, stationid, file.FileName, file.FileType, offset, mOnDlgEvent, mOnRenderEvent);
                    }
                    else
                    {
                        ret = player.PlayRemoteRecort(hVideoSdk, hSDKSession, file.NRU_ID, file.FileName, file.FileType, offset, mOnDlgEvent, mOnRenderEvent);
                    }
                    // TagPlayFile is set only once the open is accepted, and the close and capture
                    // paths read it later.
                    if (ret == 0)
                    {
                        player.TagPlayFile = file;
                    }
                    else
                    {
                        ShowWarn(string.Format("{0} {1}", MultiLanguage.ConvertString2("SHOW_BOX_MSG", "打开录像失败, 错误码:"), ret));
                        return;
                    }
                }
            }
            else
            if (sender == this.mBtnPlay)
            {
                player.Resume(hVideoSdk);
            }
            else
            if (sender == this.mBtnPause)
            {
                player.Pause(hVideoSdk);
            }
            else
            if (sender == this.mBtnStep)
            {
                player.Step(hVideoSdk);
            }
            else
            if (sender == this.mBtnReset)
            {
                // Reset closes the player, removes the spans from its cursor and clears the
                // player, but keeps the binding from the player to its cursor.
                player.Close(hVideoSdk);
                CursorNonius nonius = player.TagNonius as CursorNonius;
                if (nonius != null)
                {
                    mTimeScale.Clear(nonius.Index);
                }
                player.Clear();
            }
            else
            if (sender == this.mBtnSpeedAdd)
            {
                // Speed doubles or halves in hundredths: 100 becomes 200 (x2.00) or 50 (x0.50).
                // Halving uses integer division, so 1 gives 0. The label reads player.Speed after
                // a call that returned 0.
                int result = player.ChangeSpeed(hVideoSdk, player.Speed * 2);
                if (result == 0)
                {
                    mLabSpeed.Text = string.Format("x {0:0.00}", player.Speed / 100.0);
                }
            }
            else
            if (sender == this.mBtnSpeedSub)
            {
                int result = player.ChangeSpeed(hVideoSdk, player.Speed / 2);
                if (result == 0)
                {
                    mLabSpeed.Text = string.Format("x {0:0.00}", player.Speed / 100.0);
                }
            }
            else
            if (sender == this.mBtnCapture)
            {
                // A snapshot needs an open player whose TagPlayFile is a TagSelectFile. Otherwise
                // the click does nothing.
                TagSelectFile file = player.TagPlayFile as TagSelectFile;
                if (player.IsOpend)
                {
                    if (file != null)
                    {
                        FileInfo finfo = new FileInfo(file.FileName);
                        string strCaptureRoot = string.Empty;
                        // Snapshots go under a per-day folder named from the file's start date,
                        // for example root\20240105. With SaveCapture2DefaultPath set, a missing
                        // default root stops the capture with a message.
                        if (mGParam.config.SaveCapture2DefaultPath)
                        {
                            if (string.IsNullOrEmpty(mGParam.config.DefaultCaptureRoot))
                            {
                                ShowInfo("请先设置截图默认保存位置");
                                return;
                            }
                            strCaptureRoot = string.Format("{0}\\{1}\\", mGParam.config.DefaultCaptureRoot, file.FileStartTime.ToString("yyyyMMdd"));
                            if (!Directory.Exists(strCaptureRoot))
                            {
                                Directory.CreateDirectory(strCaptureRoot);
                            }
                        }
                        // Without a default root, the user picks a folder, and cancelling aborts
                        // the capture. The picked folder can also become the new default.
                        if (strCaptureRoot.Length == 0)
                        {
                            FolderBrowserDialog fbd = new FolderBrowserDialog();
                            if (fbd.ShowDialog() == DialogResult.OK)
                            {
                                if (mGParam.config.SaveLastPathAsDefaultCapturePath)
                                {
                                    mGParam.config.DefaultCaptureRoot = fbd.SelectedPath;
                                }
                                strCaptureRoot = string.Format("{0}\\{1}\\", fbd.SelectedPath, file.FileStartTime.ToString("yyyyMMdd"));
                                if (!Directory.Exists(strCaptureRoot))
                                {
                                    Directory.CreateDirectory(strCaptureRoot);
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                        // PTS is divided by 1,000,000 with integer division, so the position is
                        // truncated to whole seconds before being measured from FileStartTime.
                        TimeSpan ts = new DateTime(1970, 1, 1).AddSeconds(player.PTS /1000000)  - file.FileStartTime;
                        // Replace removes every occurrence of the extension text. A file
                        // "cam_01.mp4" at 150 seconds gives "cam_01_150000.jpg".
                        string sFileName = finfo.Name.Replace(finfo.Extension, string.Empty);
                        string filePath = string.Format("{0}\\{1}_{2}.jpg", strCaptureRoot, sFileName, ts.TotalMilliseconds);
                        int quality =mGParam.config.CaptureQuality;
                        int ret = player.CapturePicture(hVideoSdk, filePath, quality);
                        if (ret == 0)
                        {
                            ShowInfo(string.Format("{0} {1}", MultiLanguage.ConvertString2("SHOW_BOX_MSG", "截图成功, 文件路径:"), filePath));
                        }
                        else
                        {
                            ShowWarn(string.Format("{0} {1}", MultiLanguage.ConvertString2("SHOW_BOX_MSG", "截图失败, 错误码:"), ret));
                            LogUtility.Logger.Error(string.Format("截图失败, 错误码: {0}, 文件路径: {1}", ret, filePath));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 播放器Resize时重置大小
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            MonitorGlobalParam mGParam = GlobalParam.GetInstance() as MonitorGlobalParam;
            if (mGParam != null)
            {
                UCVideoPlayer player = this.mPlayerPanel.GetCurrentPlayer();
                if (player != null)
                {
                    player.ModifySize(mGParam.garnemexSdkHandle);
                }
            }
        }

        /// <summary>
        /// 检索前的前置条件判断
        /// </summary>
        /// <returns></returns>
        public bool CheckQueryRecord()
        {
            UCVideoPlayer player = this.mPlayerPanel.GetCurrentPlayer();
            if (player != null)
            {
                return true;
            }
            if (this.mPlayerPanel.PlayerList.Count > 0)
            {
                this.mPlayerPanel.PlayerList[0].Checked();
                return true;
            }
            ShowWarn(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "选择播放窗口"));
            return false;
        }

        /// <summary>
        /// 断开服务器
        /// </summary>
        internal void onServerDisconnect()
        {
            this.mTimeScale.Clear(-1);
        }

        /// <summary>
        /// 清空当前窗口时间条上的检索结果
        /// </summary>
        /// <param name="puid"></param>
        /// <param name="chanelId"></param>
        internal void QueryRecord(string puid, int chanelId)
        {
            UCVideoPlayer player = this.mPlayerPanel.GetCurrentPlayer();
            if (player != null)
            {
                CursorNonius nonius = player.TagNonius as CursorNonius;
                if (nonius != null)
                {
                    mTimeScale.SetNoniusIndexTime(nonius.Index, new List<ColouredTimeSpan>(), null, null);
                }
            }
        }

        /// <summary>
        /// Only responses with iType 1 are handled. Their files become spans on the cursor of the
        /// current player, or of the first player that is not open.
        /// </summary>
        public void OnSearchResponse(BVSearchResponse searchResponse)
        {
            if (searchResponse.searchInfo.iType == 1)
            {
                ShowInfo(string.Format("{0} {1}", MultiLanguage.ConvertString2("SHOW_BOX_MSG", "检索结果:"), searchResponse.searchInfo.iCount));
                if (searchResponse.fileInfo != null)
                {
                    TimeZoneInfo zoneInfo = null;
                    // The time zone detected from the first file is applied to every file in the
                    // response.
                    if (searchResponse.fileInfo.Count > 0)
                    {
                        BVSearchLogAdapt.GARNEMEX_Search_FileInfo first = searchResponse.fileInfo[0];
                        zoneInfo = DateHelper.GetTimeZoneInfo(first.filePath, first.iTimeBegin);
                        if (zoneInfo != null)
                        {
                            Console.WriteLine("时区信息 TimeZoneInfo: " + zoneInfo);
                        }
                        else
                        {
                            ShowWarn(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "时区检测失败"));
                        }
                    }

                    List<ColouredTimeSpan> ls = new List<ColouredTimeSpan>();
                    foreach (BVSearchLogAdapt.GARNEMEX_Search_FileInfo file in searchResponse.fileInfo)
                    {
                        DateTime startTime = DateHelper.ConvertIntDateTime(file.iTimeBegin, zoneInfo);
                        DateTime endTime = DateHelper.ConvertIntDateTime(file.iTimeEnd, zoneInfo);

                        TagSelectFile tagFile = new TagSelectFile()
                        {
                            FileName = file.filePath,
                            FileStartTime = startTime,
                            FileEndTime = endTime,
                            ZoneInfo = zoneInfo,
                            NRU_ID = file.sourceID,
                            FileType = (StorageFileType)file.iFileType
                        };
                        // A new span starts from its own beginning, so opening it plays from the
                        // file start.
                        tagFile.SelectTime = startTime;
                        ls.Add(new ColouredTimeSpan(startTime, endTime, file.iRecordType) { Tag = tagFile });
                    }
                    string recordName = string.Empty;
                    if (ls.Count > 0)
                    {
                        TagSelectFile tagFile = ls[0].Tag as TagSelectFile;
                        // The first file name must split into exactly four parts on '_'.
                        // "a_b_c_d_e.mp4" gives "a","b","c","d_e.mp4" and the name "a_b_c". With
                        // fewer underscores the whole response is abandoned before anything is
                        // shown.
                        string[] splFileName = new FileInfo(tagFile.FileName).Name.Split(new char[] { '_' }, 4);
                        if (splFileName == null || splFileName.Length != 4)
                        {
                            ShowWarn(string.Format("{0}{1}", MultiLanguage.ConvertString2("SHOW_BOX_MSG", "文件名解析出错"), tagFile.FileName));
                            return;
                        }
                        recordName = string.Format("{0}_{1}_{2}", splFileName[0], splFileName[1], splFileName[2]);
                    }
                    CursorNonius nonius = null;
                    UCVideoPlayer player = null;
                    player = this.mPlayerPanel.GetCurrentPlayer();
                    if (player == null)
                    {
                        player = this.mPlayerPanel.GetNoOpenedPlayer();
                        if (player == null)
                        {
                            ShowWarn(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "选择播放窗口"));
                            return;
                        }
                    }
                    nonius = player.TagNonius as CursorNonius;
                    // An unbound player takes a free cursor, and the link is set in both
                    // directions so callbacks can reach either side. With no free cursor, the
                    // results are not shown.
                    if (nonius == null)
                    {
                        nonius = this.mTimeScale.GetEmptyNonius();
                        if (nonius == null)
                        {
                            ShowWarn(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "没有空闲的时间条"));
                            return;
                        }
                        nonius.Tag = player;
                        player.TagNonius = nonius;
                        Console.WriteLine("时间条{0}绑定播放器{1}", nonius.Index, player.Name);
                    }
                    this.mTimeScale.SetNoniusIndexTime(nonius.Index, ls, recordName, recordName);
                    if (ls.Count > 0)
                    {
                        // The view scrolls to the first span and places it 200 pixels from the
                        // edge.
                        mTimeScale.SetOffsetTime(ls[0].StartTime);
                    }
                    mTimeScale.SetCurrentNonius(nonius.Index);
                    mTimeScale.SetOffsetPix(200);

                    // If the player's current file is not among the new results by FileName, the
                    // player is closed so it does not keep playing a file with no span.
                    TagSelectFile tagPlayer = player.TagPlayFile as TagSelectFile;
                    if (tagPlayer != null)
                    {
                        bool bFind = false;
                        foreach (ColouredTimeSpan item in ls)
                        {
                            TagSelectFile tf = item.Tag as TagSelectFile;
                            if (tf!= null && tagPlayer.FileName.Equals(tf.FileName))
                            {
                                bFind = true;
                                break;
                            }
                        }
                        if (bFind == false)
                        {
                            MonitorGlobalParam mGParam = GlobalParam.GetInstance() as MonitorGlobalParam;
                            if (mGParam == null)
                            {
                                return;
                            }
                            IntPtr hVideoSdk = mGParam.garnemexSdkHandle;
                            player.Close(hVideoSdk);
                        }
                    }
                }
            }
        }

        private void mSplitRemotePlay_Panel2_SizeChanged(object sender, EventArgs e)
        {
            if (this.mSplitRemotePlay.Width > 0)
            {
                // Centres the control panel across the split container. A width of 981 with a
                // panel of 81 gives x = 450.
                int x = (this.mSplitRemotePlay.Width - mPanelCtrl.Width) / 2;
                this.mPanelCtrl.Location = new System.Drawing.Point(x, this.mPanelCtrl.Location.Y);
            }
        }

        /// <summary>
        /// Info messages use the same message box as warnings.
        /// </summary>
        public void ShowInfo(string info)
        {
            ShowWarn(info);
        }
        /// <summary>
        /// Messages are dropped without a trace while there is no default session.
        /// </summary>
        public void ShowWarn(string info)
        {
            GlobalParam gpGlobalParam  = GlobalParam.GetInstance();
            if (gpGlobalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            EventRecord evtWarn = new EventRecord(info);
            gpGlobalParam.cuToInterface.showMessageBox(evtWarn, CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ChangeLanguage();
        }

        private void ChangeLanguage()
        {
            // 载入界面语言
            MultiLanguage.ReadConvertString(this);
            // These texts replace the designer labels and are what the Open button toggles
            // between.
            strOpen = MultiLanguage.ConvertString("UCRecordPlayRemote","Open", "打开");
            strClose = MultiLanguage.ConvertString("UCRecordPlayRemote", "Close", "关闭");

            // The tooltip is set after ReadConvertString so it shows the translated Reset text.
            toolTip1.SetToolTip(mBtnReset, mBtnReset.Text);

            MultiLanguage.ChangeFont(this);
        }

    }
}
