/*
 * Records a voice message for a peer-to-peer talk and hands it on for upload, while a one-second
 * timer fills a progress bar across the panel. StartRecordVoiceMsg picks the target node, builds a
 * timestamped file path, and starts both the shared recorder and the timer. The send button or the
 * sixtieth tick calls EndRecordVoiceMsg, which stops the recorder and, if stopping succeeded,
 * passes the file and its duration to the parent sender. Cancel and session disconnect go through
 * ClearResource, which stops without uploading. Both end paths collapse the parent's voice-message
 * panel and reset the file name, node, progress width, label colour and tick count, readying the
 * control for the next recording.
 */
namespace EvneTra
{
    using SelraRix;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class P2PTalkVoiceMsg : UserControl
    {
        private IContainer components;
        private MonitorGlobalParam m_globalParam;
        private P2PTalkNode m_p2pTalkNode = null;
        private P2PTalkSend m_p2pTalkSend = null;
        /// <summary>
        /// Set once the recorder has started; UploadVoiceMsg measures the clip length from it.
        /// </summary>
        private DateTime m_recordVoiceMsgStartTime;
        /// <summary>
        /// Empty when no recording is active; EndRecordVoiceMsg and UploadVoiceMsg check it before
        /// stopping or uploading.
        /// </summary>
        private string m_voiceMsgFileName;
        private Timer m_voiceMsgTimer;
        /// <summary>
        /// Seconds elapsed since the timer started, reset to zero by both end paths.
        /// </summary>
        private int m_iTickCount;
        private System.Windows.Forms.Panel panelProgressbar;
        private System.Windows.Forms.Button buttonSend;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelRecording;
        private System.Windows.Forms.Label labelProgressbar;

        /// <summary>
        /// The parent is kept for collapsing its panel and for uploading; progress starts at zero
        /// width, and the timer is created here but not started.
        /// </summary>
        public P2PTalkVoiceMsg(MonitorGlobalParam globalParam, P2PTalkSend parent)
        {
            this.InitializeComponent();
            this.m_globalParam = globalParam;
            this.m_p2pTalkSend = parent;
            this.m_p2pTalkNode = null;
            this.m_voiceMsgFileName = string.Empty;
            this.m_recordVoiceMsgStartTime = new DateTime();
            this.labelProgressbar.Width = 0;
            this.InitialVoiceMsgTimer();
            this.m_iTickCount = 0;
        }

        /// <summary>
        /// Holds the target only between a successful start and the end of the recording; the end
        /// and upload guards require it to be non-null.
        /// </summary>
        public P2PTalkNode InstanceP2PTalkNode
        {
            get
            {
                return this.m_p2pTalkNode;
            }
            set
            {
                this.m_p2pTalkNode = value;
            }
        }

        private void InitialVoiceMsgTimer()
        {
            this.m_voiceMsgTimer = new Timer();
            // One tick per second, so ticks 1 to 59 fill the bar and tick 60 ends the recording,
            // capping a message at about a minute.
            this.m_voiceMsgTimer.Interval = 1000;
            this.m_voiceMsgTimer.Tick += new EventHandler(this.VoiceMsgTimer_Tick);
        }

        private void VoiceMsgTimer_Tick(object sender, EventArgs e)
        {
            this.m_iTickCount++;
            if (this.m_iTickCount <= 59)
            {
                // The width grows in 59 equal steps; with the designer width of 583 pixels, tick
                // 30 gives (int)(583 × 30 / 59) = 296 and tick 59 gives the full 583.
                this.labelProgressbar.Width = (int)(this.panelProgressbar.Width * (((double)this.m_iTickCount) / 59.0));
                // Once the bar reaches the right edge of the recording label, the label takes the
                // bar's colour so it doesn't stand out as a patch of panel colour.
                if (this.labelProgressbar.Width >= (this.labelRecording.Left + this.labelRecording.Width))
                {
                    this.labelRecording.BackColor = this.labelProgressbar.BackColor;
                }
            }
            else
            {
                // Tick 60 stops and uploads automatically, the same as pressing send.
                this.EndRecordVoiceMsg();
            }
        }

        public void StartRecordVoiceMsg(P2PTalkNode targetTalkNode)
        {
            if (targetTalkNode != null)
            {
                this.InstanceP2PTalkNode = targetTalkNode;
                string str = "";
                string str2 = "";
                // The storage directory depends on the server address, the current user and the
                // target user; a null result leaves recording unstarted.
                str = this.m_globalParam.localData.ChatP2PTalkVoiceMsgLocation(this.m_globalParam.garnemexSession.DefaultSession.ip, this.m_globalParam.garnemexSession.DefaultSession.port, this.m_globalParam.currentUser.name, this.m_globalParam.currentUser.id, targetTalkNode.TalkUser.id);
                if (str != null)
                {
                    if (!System.IO.Directory.Exists(str))
                    {
                        System.IO.Directory.CreateDirectory(str);
                    }
                    DateTime now = new DateTime();
                    now = DateTime.Now;
                    // Each field is zero-padded to give yyyyMMdd_HHmmss, so the file becomes
                    // <target id>_00_yyyyMMdd_HHmmss.aac under that directory.
                    string str3 = now.Year.ToString() + now.Month.ToString().PadLeft(2, '0') + now.Day.ToString().PadLeft(2, '0') + "_" + now.Hour.ToString().PadLeft(2, '0') + now.Minute.ToString().PadLeft(2, '0') + now.Second.ToString().PadLeft(2, '0');
                    str2 = str + targetTalkNode.TalkUser.id + "_00_" + str3 + ".aac";
                    this.m_voiceMsgFileName = str2;
                    int num = this.m_globalParam.recordManage.RecordStart(str2, RecordManage.RecordType.P2P);
                    // Zero means the recorder started; any other value is an error code shown to
                    // the user.
                    if (num != 0)
                    {
                        string str4 = SelraRix.BVSDKAdapter.ConvertRecordingVoiceClipResultToString(num);
                        string text = SelraRix.MultiLanguage.ConvertString("P2PTalkVoiceMsg", "StartRecordVoiceMsgFailed", "开始录制语音消息失败");
                        str4 = string.Format("{0},{1},[ErrorCode: {2}]", text, str4, num);
                        this.m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(str4), CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
                        // Clearing the name and node makes the guard in EndRecordVoiceMsg skip
                        // stopping and uploading for this failed attempt.
                        this.m_voiceMsgFileName = string.Empty;
                        this.InstanceP2PTalkNode = null;
                    }
                    else
                    {
                        this.InstanceP2PTalkNode.VoiceMsgPanelVisile = true;
                        this.m_recordVoiceMsgStartTime = new DateTime();
                        this.m_recordVoiceMsgStartTime = DateTime.Now;
                        this.m_voiceMsgTimer.Start();
                    }
                }
            }
        }

        public void EndRecordVoiceMsg()
        {
            // Stopping and uploading happen only when a recording was started; the cleanup below
            // runs either way.
            if ((((this.m_voiceMsgFileName != null) && (this.m_voiceMsgFileName != "")) && (this.m_voiceMsgFileName != string.Empty)) && (this.InstanceP2PTalkNode != null))
            {
                this.m_voiceMsgTimer.Stop();
                int num = this.RecordVoiceMsgStop();
                // Only a negative stop result counts as failure; zero or positive lets the upload
                // go ahead.
                if (num < 0)
                {
                    string str = SelraRix.BVSDKAdapter.ConvertRecordingVoiceClipResultToString(num);
                    string text = SelraRix.MultiLanguage.ConvertString("P2PTalkVoiceMsg", "StopRecordVoiceMsgFailed", "停止录制语音消息失败");
                    str = string.Format("{0},{1},[ErrorCode: {2}]", text, str, num);
                    this.m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(str), CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
                }
                else
                {
                    // Must run before the name and node are cleared below, because it reads both.
                    this.UploadVoiceMsg();
                }
            }
            if (this.m_p2pTalkSend.PanelVoiceMsgIsVisible())
            {
                this.m_p2pTalkSend.IsExpandPanelVoiceMsg(false);
            }
            this.m_voiceMsgFileName = "";
            if (this.InstanceP2PTalkNode != null)
            {
                this.InstanceP2PTalkNode.VoiceMsgPanelVisile = false;
            }
            this.InstanceP2PTalkNode = null;
            this.labelProgressbar.Width = 0;
            // 213, 220, 226 is the panel background, undoing the colour change made in the tick
            // handler.
            this.labelRecording.BackColor = Color.FromArgb(0xd5, 220, 0xe2);
            this.m_iTickCount = 0;
        }

        private int RecordVoiceMsgStop()
        {
            return this.m_globalParam.recordManage.RecordStop();
        }

        private void UploadVoiceMsg()
        {
            if ((((this.m_voiceMsgFileName != null) && (this.m_voiceMsgFileName != "")) && (this.m_voiceMsgFileName != string.Empty)) && (this.InstanceP2PTalkNode != null))
            {
                TimeSpan span = new TimeSpan(this.m_recordVoiceMsgStartTime.Ticks);
                TimeSpan span2 = new TimeSpan(DateTime.Now.Ticks);
                // The absolute difference of the start and current ticks keeps the length
                // positive; a start at 12.000 s and a stop at 17.250 s give 5250 ms.
                TimeSpan span3 = span.Subtract(span2).Duration();
                // Under one second the clip is rejected with a message and nothing is uploaded.
                if (span3.TotalSeconds < 1.0)
                {
                    string text = SelraRix.MultiLanguage.ConvertString("ConferenceDialogSend", "strTimeTooShort", "无效的语音片段，录音时长必须大于一秒钟");
                    this.m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(text), CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
                }
                else if (this.m_p2pTalkSend != null)
                {
                    // The duration goes to the parent in whole milliseconds.
                    this.m_p2pTalkSend.UploadVoiceMsg(this.InstanceP2PTalkNode, this.m_voiceMsgFileName, (uint)span3.TotalMilliseconds);
                }
            }
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            this.EndRecordVoiceMsg();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.ClearResource();
        }

        /// <summary>
        /// This is the cancel path: it stops the timer and recorder, ignores the stop result and
        /// never uploads, then resets the same state as the end of EndRecordVoiceMsg.
        /// </summary>
        private void ClearResource()
        {
            this.m_voiceMsgTimer.Stop();
            this.RecordVoiceMsgStop();
            if (this.m_p2pTalkSend.PanelVoiceMsgIsVisible())
            {
                this.m_p2pTalkSend.IsExpandPanelVoiceMsg(false);
            }
            this.m_voiceMsgFileName = "";
            if (this.InstanceP2PTalkNode != null)
            {
                this.InstanceP2PTalkNode.VoiceMsgPanelVisile = false;
            }
            this.InstanceP2PTalkNode = null;
            this.labelProgressbar.Width = 0;
            this.labelRecording.BackColor = Color.FromArgb(0xd5, 220, 0xe2);
            this.m_iTickCount = 0;
        }

        /// <summary>
        /// A disconnect discards any recording in progress the same way as cancel.
        /// </summary>
        public void onSessionDisconnect()
        {
            this.ClearResource();
        }

        private void P2PTalkVoiceMsg_Load(object sender, EventArgs e)
        {
            this.changeLanguage();
        }

        /// <summary>
        /// Reloads translated texts and fonts for this control and its children; it also runs on
        /// Load.
        /// </summary>
        public void changeLanguage()
        {
            SelraRix.MultiLanguage.ReadConvertString(this);
            SelraRix.MultiLanguage.ChangeFont(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Send and cancel sit at the right of a panel that spans the whole control, and the
        /// progress label, added last, is drawn behind the recording text, starting at x = 2.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelProgressbar = new System.Windows.Forms.Panel();
            this.buttonSend = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelRecording = new System.Windows.Forms.Label();
            this.labelProgressbar = new System.Windows.Forms.Label();
            this.panelProgressbar.SuspendLayout();
            this.SuspendLayout();

            this.panelProgressbar.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.panelProgressbar.BackColor = System.Drawing.Color.FromArgb(213, 220, 226);
            this.panelProgressbar.Controls.Add(this.buttonSend);
            this.panelProgressbar.Controls.Add(this.buttonCancel);
            this.panelProgressbar.Controls.Add(this.labelRecording);
            this.panelProgressbar.Controls.Add(this.labelProgressbar);
            this.panelProgressbar.Location = new System.Drawing.Point(0, 0);
            this.panelProgressbar.Name = "panelProgressbar";
            this.panelProgressbar.Size = new System.Drawing.Size(0x247, 0x20);
            this.panelProgressbar.TabIndex = 6;

            this.buttonSend.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.buttonSend.BackColor = System.Drawing.Color.FromArgb(0xef, 0xef, 0xef);
            this.buttonSend.FlatStyle = FlatStyle.Flat;
            this.buttonSend.Location = new System.Drawing.Point(0x1ca, 3);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(0x37, 0x1a);
            this.buttonSend.TabIndex = 2;
            this.buttonSend.Text = "发送";
            this.buttonSend.UseVisualStyleBackColor = false;
            this.buttonSend.Click += new EventHandler(this.buttonSend_Click);

            this.buttonCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.buttonCancel.BackColor = System.Drawing.Color.FromArgb(0xef, 0xef, 0xef);
            this.buttonCancel.FlatStyle = FlatStyle.Flat;
            this.buttonCancel.Location = new System.Drawing.Point(0x209, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(0x37, 0x1a);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);

            this.labelRecording.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.labelRecording.AutoSize = true;
            this.labelRecording.BackColor = System.Drawing.Color.FromArgb(213, 220, 226);
            this.labelRecording.Location = new System.Drawing.Point(50, 10);
            this.labelRecording.Name = "labelRecording";
            this.labelRecording.Size = new System.Drawing.Size(0x47, 12);
            this.labelRecording.TabIndex = 1;
            this.labelRecording.Text = "正在录音...";

            this.labelProgressbar.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
            this.labelProgressbar.BackColor = Color.FromArgb(190, 232, 248);
            this.labelProgressbar.Location = new System.Drawing.Point(2, 2);
            this.labelProgressbar.Name = "labelProgressbar";
            this.labelProgressbar.Size = new System.Drawing.Size(42, 28);
            this.labelProgressbar.TabIndex = 0;

            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.panelProgressbar);
            this.Name = "P2PTalkVoiceMsg";
            this.Size = new System.Drawing.Size(0x247, 0x20);
            this.Load += new EventHandler(this.P2PTalkVoiceMsg_Load);
            this.panelProgressbar.ResumeLayout(false);
            this.panelProgressbar.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
