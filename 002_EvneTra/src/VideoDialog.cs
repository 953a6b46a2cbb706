/*
 * Manages one video pane's display state around an SDK dialog that garnemexDialog.getDialog finds
 * by pane. Used marks the pane as taken: setOpeningText and playBegin set it, close clears it
 * together with record state, texts and signal polling, and IsPlaying also needs a bound dialog.
 * The record and close buttons act on that bound dialog, while the record flag and button text
 * change only through storageOpenOk and storageClosed. Signal callbacks pass through to a
 * ShowSignalLevel made in Init and copy its readings into a label. The wall region pairs the pane
 * with a free counterpart and an exit callback.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CuSession;

namespace EvneTra
{
    /// <summary>
    /// One pane of a video grid. The SDK renders into its window handle; the pane shows the device
    /// and channel name, the audio/video and record state, and a bottom bar with record and close.
    /// A pane handed to a TV wall keeps the pane it stood in for (its "free" counterpart) and a
    /// callback to run when it leaves the wall.
    /// </summary>
    public partial class VideoDialog : UserControl
    {
        /// <summary>
        /// Receives the pane leaving the wall; ExitTvWall ignores the pane it returns.
        /// </summary>
        public delegate VideoDialog DeleAfterExitOnWall(VideoDialog dlg);

        /// <summary>
        /// The floating information window of the pane under the mouse; hidden until it is shown.
        /// </summary>
        public static VideoDialogInfoForm videoDialogInfoFrom = new VideoDialogInfoForm();

        private MonitorGlobalParam m_globalParam;
        private string m_puId = "";
        private bool m_selected;
        private bool m_bRecording;
        private ShowSignalLevel m_showSignalLevel;
        private VideoDialog m_freeOnwallDlg;
        private DeleAfterExitOnWall m_afterExitOnWall;

        public bool Used;
        public bool isMapDialog;
        public bool BOnTvWall;
        public int Volume = 50;

        public VideoDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must run before any signal callback, since those use m_showSignalLevel without checking
        /// it.
        /// </summary>
        public void Init(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            m_showSignalLevel = new ShowSignalLevel(globalParam, this);
        }

        /// <summary>
        /// The rectangle the SDK renders into, in the pane's own coordinates.
        /// </summary>
        public Rectangle Rect
        {
            get { return this.ClientRectangle; }
        }

        public bool IsPlaying
        {
            // True only when the pane is taken, Init has run, and the dialog registry holds a
            // dialog for this pane; a pane marked Used while still opening is not yet playing.
            get { return Used && m_globalParam != null && m_globalParam.garnemexDialog.getDialog(this) != null; }
        }

        public bool Selected
        {
            get { return m_selected; }
            // Repaints so OnPaint adds or removes the selection border.
            set
            {
                m_selected = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Stores the device id and, once Init has made the poller, passes it on for signal
        /// queries.
        /// </summary>
        public void getPuId(string puId)
        {
            m_puId = puId;
            if (m_showSignalLevel != null)
            {
                m_showSignalLevel.PuID = puId;
            }
        }

        /// <summary>
        /// Empty text frees the pane: Used becomes false and the status line is cleared.
        /// </summary>
        public void setOpeningText(string text)
        {
            labelDialogName.Text = text;
            // a pane already playing only gets its new title (the device's name read again)
            labelStatus.Text = text.Length > 0 && !IsPlaying ? MultiLanguage.ConvertString("VideoDialog", "Opening", "正在打开...") : "";
            Used = text.Length > 0;
        }

        /// <summary>
        /// Marks the pane taken, clears the opening text and starts signal polling.
        /// </summary>
        public void playBegin(string title)
        {
            labelDialogName.Text = title;
            labelStatus.Text = "";
            Used = true;
            if (m_showSignalLevel != null)
            {
                m_showSignalLevel.Start();
            }
        }

        public void clearLabelDialogNameText()
        {
            labelDialogName.Text = "";
            labelStatus.Text = "";
        }

        /// <summary>
        /// The pane is free again: texts, record state and signal polling are cleared.
        /// </summary>
        public void close()
        {
            Used = false;
            m_bRecording = false;
            m_puId = "";
            clearLabelDialogNameText();
            buttonRecord.Text = MultiLanguage.ConvertString("VideoDialog", "Record", "录像");
            labelSignal.Text = "";
            labelAV.Text = "";
            // Drops any picture left as background, then stops polling and repaints the cleared
            // pane.
            this.BackgroundImage = null;
            if (m_showSignalLevel != null)
            {
                m_showSignalLevel.Stop();
            }
            this.Invalidate();
        }

        public void setAVStatus(bool audio, bool video)
        {
            // Audio and video give "AV", video only "V", neither an empty label.
            labelAV.Text = (audio ? "A" : "") + (video ? "V" : "");
        }

        public void setAVStatus(DialogNode node)
        {
            // MediaDirection is a bit mask; only the audio-receive and video-receive bits are
            // tested, so send bits never show here.
            int mediaDir = node.GetDialogParam().MediaDirection;
            setAVStatus((mediaDir & (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_AUDIORECV) != 0, (mediaDir & (int)BVCUEMediaDir.GARNEMEX_MEDIADIR_VIDEORECV) != 0);
        }

        public void storageOpenOk()
        {
            m_bRecording = true;
            buttonRecord.Text = MultiLanguage.ConvertString("VideoDialog", "StopRecord", "停止录像");
        }

        public void storageClosed()
        {
            m_bRecording = false;
            buttonRecord.Text = MultiLanguage.ConvertString("VideoDialog", "Record", "录像");
        }

        /// <summary>
        /// Starts (true) or stops local recording of the channel playing in this pane.
        /// </summary>
        public void clickRecordCtrl(bool bStart)
        {
            // Nothing happens before Init or when no dialog is bound to this pane.
            if (m_globalParam == null)
            {
                return;
            }
            CuDialog.Dialog dlg = m_globalParam.garnemexDialog.getDialog(this);
            if (dlg == null)
            {
                return;
            }
            if (bStart)
            {
                // 设置录像保存
                BVSDKAdapter.FAILED(BVSDKAdapter.ManagedLayer_CuSetRecordStorageParam(m_globalParam.garnemexSdkHandle, dlg.dialog,
                    System.Text.Encoding.UTF8.GetBytes(m_globalParam.config.LocalRecordPath), m_globalParam.config.MaxSingleRecordFileTime));
                // Starting passes the configured path and maximum single-file time; the button and
                // m_bRecording change later through storageOpenOk, not here.
                dlg.recording = true;
            }
            else
            {
                // 停止录像保存
                BVSDKAdapter.ManagedLayer_CuSetRecordStorageParam(m_globalParam.garnemexSdkHandle, dlg.dialog, System.Text.Encoding.UTF8.GetBytes(""), 0);
                // Stopping sent an empty path and zero time, and the button is reset at once
                // without waiting for a callback.
                dlg.recording = false;
                storageClosed();
            }
        }

        public void RefreshPropagandaStatus()
        {
            this.Invalidate();
        }

        public void panelBottomContainerVisible()
        {
            // The bottom bar is shown only for a pane in use and hidden otherwise.
            panelBottomContainer.Visible = Used;
        }

        public bool IsCanMaxsize()
        {
            return Used;
        }

        #region 上墙
        public void setFreeOnwallDlgCorrespond(VideoDialog freeDlg, DeleAfterExitOnWall afterExitOnWall)
        {
            m_freeOnwallDlg = freeDlg;
            m_afterExitOnWall = afterExitOnWall;
        }

        /// <summary>
        /// A pane on the wall is not closed together with the pane it stands for.
        /// </summary>
        public bool CheckShouldClose(VideoDialog dlg)
        {
            // False only when this pane is on the wall and dlg is the pane it stands for, e.g.
            // wall pane W paired with free pane F: W.CheckShouldClose(F) is false,
            // W.CheckShouldClose(G) is true.
            return !(BOnTvWall && m_freeOnwallDlg == dlg);
        }

        public bool CheckShouldSetFree(VideoDialog dlg)
        {
            // Unlike CheckShouldClose, this ignores whether the pane is still on the wall.
            return m_freeOnwallDlg == dlg;
        }

        public void ExitTvWall()
        {
            if (!BOnTvWall)
            {
                return;
            }
            // The flag is cleared before the callback runs, so a callback that calls ExitTvWall
            // again returns at once.
            BOnTvWall = false;
            if (m_afterExitOnWall != null)
            {
                m_afterExitOnWall(this);
            }
        }

        public void ClearAfterOffWall()
        {
            // Drops the pairing without running the exit callback.
            BOnTvWall = false;
            m_freeOnwallDlg = null;
            m_afterExitOnWall = null;
        }
        #endregion

        #region 信号强度
        public void OnGetWifi(Pu pu, GARNEMEX_PUCFG_Wifi wifi)
        {
            m_showSignalLevel.OnGetWifi(pu, wifi);
            // The label shows the level the poller computed from this reply.
            labelSignal.Text = "WiFi " + m_showSignalLevel.WifiSignalLevel;
        }

        public void OnGetWifiFailed(Pu pu)
        {
            m_showSignalLevel.OnGetWifiFailed(pu);
        }

        public void OnGetRadioNetwork(Pu pu, GARNEMEX_PUCFG_RadioNetwork[] radioNetList)
        {
            m_showSignalLevel.OnGetRadioNetwork(pu, radioNetList);
            // Only the first network entry is shown; a null or empty list leaves the label as it
            // was.
            if (radioNetList != null && radioNetList.Length > 0)
            {
                labelSignal.Text = ShowSignalLevel.GetRadioNetworkTypeShow(m_showSignalLevel.GetRadioNetworkType(0)) + " " + m_showSignalLevel.GetRadioNetworkSignal(0);
            }
        }

        public void OnGetRadioNetworkFailed(Pu pu)
        {
            m_showSignalLevel.OnGetRadioNetworkFailed(pu);
        }
        #endregion

        private void buttonRecord_Click(object sender, EventArgs e)
        {
            // Toggles from the pane's record flag, which only the storage callbacks and stop path
            // update.
            clickRecordCtrl(!m_bRecording);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            if (m_globalParam == null)
            {
                return;
            }
            // With a dialog bound, the transport status call gets the channel's device name,
            // device id and channel number, and the pane stays open here; without one, the pane is
            // closed through the dialog manager and reset.
            CuDialog.Dialog dlg = m_globalParam.garnemexDialog.getDialog(this);
            if (dlg != null)
            {
                m_globalParam.CuAdapter.setChannelTransportStatus_BeginTrans(dlg.channel.parent.parent.Name, dlg.channel.parent.id, dlg.channel.channelNo);
            }
            else
            {
                m_globalParam.dialogManager.CloseDialog(this);
                close();
            }
        }

        private void VideoDialog_MouseDown(object sender, MouseEventArgs e)
        {
            // Makes this pane the grid's selected pane; skipped before Init or when no monitors
            // object exists.
            if (m_globalParam != null && m_globalParam.monitors != null)
            {
                m_globalParam.monitors.SelectedDlg = this;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_selected)
            {
                // A 2-pixel pen drawn from (1,1) with width-2 and height-2 keeps the line inside
                // the client area; a 240x160 pane gets a 238x158 rectangle.
                using (Pen pen = new Pen(Color.FromArgb(25, 159, 245), 2))
                {
                    e.Graphics.DrawRectangle(pen, 1, 1, this.Width - 2, this.Height - 2);
                }
            }
        }
    }
}
