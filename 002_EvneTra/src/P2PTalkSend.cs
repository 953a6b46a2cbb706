/*
 * Composes outgoing messages for whichever conversation is selected in the chat main view. Each
 * send path builds a SingleIMMsgData and shows it at once in that conversation through
 * showOwnMessage, which gives it a new local id. It then sends the message, starts its upload, or
 * leaves the upload to the message's audio control. Voice clips come back through UploadVoiceMsg
 * after recording in the voice-message panel, and positions come back through the map window's
 * callback. The voice-call methods only change the status label and the hang-up button.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// The send box of the private chat: text, files, voice clips, a position, and the state of a
    /// voice call with the user (hang-up button while it is set up or held).
    /// </summary>
    public class P2PTalkSend : UserControl
    {
        private MonitorGlobalParam m_globalParam;
        private TextBox textBoxSend;
        private Panel panelTool;
        private Button buttonFile;
        private Button buttonVoiceMsg;
        private Button buttonGps;
        private Button buttonHangUp;
        private Label labelVoiceCall;
        private Button buttonSend;
        private P2PTalkVoiceMsg m_voiceMsg;
        private FormGpsMap m_formGpsMap;
        /// <summary>
        /// Counts up across all conversations; the id ties a shown message to the server's answer
        /// about it.
        /// </summary>
        private int m_localMsgId;

        public P2PTalkSend(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            panelTool = new Panel() { Dock = DockStyle.Top, Height = 28 };
            buttonFile = toolButton("buttonFile", 0);
            buttonFile.Click += new EventHandler(buttonFile_Click);
            buttonVoiceMsg = toolButton("buttonVoiceMsg", 1);
            buttonVoiceMsg.Click += new EventHandler(buttonVoiceMsg_Click);
            buttonGps = toolButton("buttonGps", 2);
            // The map window is made on first use through the FormGpsMap property and reused
            // afterwards.
            buttonGps.Click += delegate { FormGpsMap.Show(); FormGpsMap.Activate(); };
            buttonHangUp = toolButton("buttonHangUp", 3);
            buttonHangUp.Visible = false;
            buttonHangUp.Click += delegate { m_globalParam.p2pTalk.CloseCurrentVoiceCall(); };
            labelVoiceCall = new Label() { AutoSize = true, Location = new Point(290, 7) };
            panelTool.Controls.Add(labelVoiceCall);
            m_voiceMsg = new P2PTalkVoiceMsg(globalParam, this) { Dock = DockStyle.Top, Visible = false };
            textBoxSend = new TextBox() { Name = "textBoxSend", Multiline = true, Dock = DockStyle.Fill };
            buttonSend = new Button() { Name = "buttonSend", Dock = DockStyle.Bottom, Height = 28 };
            buttonSend.Click += new EventHandler(buttonSend_Click);
            this.Controls.Add(textBoxSend);
            this.Controls.Add(m_voiceMsg);
            this.Controls.Add(buttonSend);
            // Docking is laid out in reverse order of adding. The tool panel takes the top edge
            // first, then the send button the bottom, then the voice panel the top below the
            // tools, and the text box fills what is left.
            this.Controls.Add(panelTool);
            buttonFile.Text = MultiLanguage.ConvertString("P2PTalkSend", "buttonFile", "文件");
            buttonVoiceMsg.Text = MultiLanguage.ConvertString("P2PTalkSend", "buttonVoiceMsg", "语音");
            buttonGps.Text = MultiLanguage.ConvertString("P2PTalkSend", "buttonGps", "位置");
            buttonHangUp.Text = MultiLanguage.ConvertString("P2PTalkSend", "buttonHangUp", "挂断");
            buttonSend.Text = MultiLanguage.ConvertString("P2PTalkSend", "buttonSend", "发送");
        }

        private Button toolButton(string name, int index)
        {
            // Buttons are 66 pixels wide on a 70-pixel pitch: index 3, the hang-up button, starts
            // at x 212 and ends at 278, left of the call label at 290.
            Button button = new Button() { Name = name, Location = new Point(2 + index * 70, 2), Size = new Size(66, 24), FlatStyle = FlatStyle.Flat };
            panelTool.Controls.Add(button);
            return button;
        }

        private P2PTalkNode currentNode
        {
            // Read on each use, so a send goes to the conversation selected at that moment; null
            // when none is selected.
            get { return m_globalParam.p2pTalkMain.GetCurrentSelectNode(); }
        }

        #region 发送
        /// <summary>
        /// Shows a message of one's own in the chat of the node.
        /// </summary>
        private P2PTalkMsg showOwnMessage(P2PTalkNode node, SingleIMMsgData single)
        {
            P2PTalkMsg talkMsg = new P2PTalkMsg(node, P2PTalkMsg.MsgDialogType.Self);
            talkMsg.SetSendUserInfo(m_globalParam.currentUser);
            talkMsg.SetReceiveUserInfo(node.TalkUser);
            // Pre-increment makes the first id 1.
            talkMsg.LocalMsgId = ++m_localMsgId;
            // The send time is stamped here, before anything is sent, from the UTC clock.
            single.imMsg.msgSendTime = utcNow();
            talkMsg.CreateSingleMsg(single);
            // The message is shown before sending, so it stays in the chat even when the send call
            // fails.
            node.GetTalkRecvDialog().AddMsg(talkMsg, true);
            return talkMsg;
        }

        private static GARNEMEX_WallTime utcNow()
        {
            // Only whole seconds are kept; milliseconds are dropped.
            DateTime now = DateTime.UtcNow;
            GARNEMEX_WallTime time = new GARNEMEX_WallTime();
            time.iYear = now.Year;
            time.iMonth = now.Month;
            time.iDay = now.Day;
            time.iHour = now.Hour;
            time.iMinute = now.Minute;
            time.iSecond = now.Second;
            return time;
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            P2PTalkNode node = currentNode;
            // A text of only whitespace is not sent; any other text goes out as typed, untrimmed.
            if (node == null || textBoxSend.Text.Trim().Length == 0)
            {
                return;
            }
            SingleIMMsgData single = new SingleIMMsgData();
            single.imMsgType = GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_TEXT;
            single.TextMsg = textBoxSend.Text;
            P2PTalkMsg talkMsg = showOwnMessage(node, single);
            if (m_globalParam.conference.sendIMMessage(node.szTalkUserID, GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_TEXT, textBoxSend.Text, single, talkMsg.LocalMsgId, node.ApplierID))
            {
                // The box is cleared only when sendIMMessage reports success, so a failed text can
                // be sent again.
                textBoxSend.Text = "";
            }
        }

        private void buttonFile_Click(object sender, EventArgs e)
        {
            P2PTalkNode node = currentNode;
            if (node == null)
            {
                return;
            }
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                SingleIMMsgData single = new SingleIMMsgData();
                single.imMsgType = GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_FILE;
                single.stFile.FilePath = dlg.FileName;
                single.stFile.iFileSize = (uint)new FileInfo(dlg.FileName).Length;
                P2PTalkMsg talkMsg = showOwnMessage(node, single);
                // The file control built for the shown message starts the upload.
                ConferenceDialogFile fileDialog = findMsgDialog(node, talkMsg).GetFileDialog();
                if (fileDialog != null)
                {
                    fileDialog.Upload();
                }
            }
        }

        private P2PTalkMsgDialog findMsgDialog(P2PTalkNode node, P2PTalkMsg talkMsg)
        {
            foreach (Control control in node.GetTalkRecvDialog().Controls)
            {
                P2PTalkMsgDialog dialog = control as P2PTalkMsgDialog;
                // Matching is by reference to the message object, among the receive panel's direct
                // child controls.
                if (dialog != null && dialog.TalkMsgNode.GetP2PTalkMsg() == talkMsg)
                {
                    return dialog;
                }
            }
            return null;
        }

        /// <summary>
        /// Shows the recorded clip and uploads it; the message is sent when the upload ends.
        /// </summary>
        public void UploadVoiceMsg(P2PTalkNode node, string fileName, uint iDurationMs)
        {
            SingleIMMsgData single = new SingleIMMsgData();
            single.imMsgType = GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_AUDIO;
            single.stFile.FilePath = fileName;
            single.stFile.iFileSize = (uint)new FileInfo(fileName).Length;
            // The duration stays in milliseconds; the audio control reads it back as the clip
            // length.
            single.stFile.iDuration = (int)iDurationMs;
            P2PTalkMsg talkMsg = showOwnMessage(node, single);
            P2PTalkMsgDialog dialog = findMsgDialog(node, talkMsg);
            if (dialog != null && dialog.GetAudioDialog() != null)
            {
                dialog.GetAudioDialog().UpLoadAudio();
            }
        }

        private void buttonVoiceMsg_Click(object sender, EventArgs e)
        {
            P2PTalkNode node = currentNode;
            // A second click while the recording panel is open is ignored.
            if (node == null || m_voiceMsg.Visible)
            {
                return;
            }
            IsExpandPanelVoiceMsg(true);
            node.VoiceMsgPanelVisile = true;
            m_voiceMsg.StartRecordVoiceMsg(node);
        }

        public bool PanelVoiceMsgIsVisible()
        {
            return m_voiceMsg.Visible;
        }

        public void IsExpandPanelVoiceMsg(bool bExpand)
        {
            m_voiceMsg.Visible = bExpand;
        }

        public FormGpsMap FormGpsMap
        {
            // The map window is built once with sendGps as its callback and kept for later calls.
            get { return m_formGpsMap ?? (m_formGpsMap = new FormGpsMap(m_globalParam, sendGps)); }
        }

        private void sendGps(GARNEMEX_PUCFG_GPSData gpsData)
        {
            P2PTalkNode node = currentNode;
            if (node == null)
            {
                return;
            }
            SingleIMMsgData single = new SingleIMMsgData();
            single.imMsgType = GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_GPS;
            // The position is also kept as text, alongside the raw GPS data passed to
            // sendIMMessage.
            single.TextMsg = SingleIMMsgData.GpsText(gpsData);
            P2PTalkMsg talkMsg = showOwnMessage(node, single);
            m_globalParam.conference.sendIMMessage(node.szTalkUserID, GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_GPS, gpsData, single, talkMsg.LocalMsgId, node.ApplierID);
        }
        #endregion

        #region 语音通话
        private void showVoiceCall(string text, bool bHangUp)
        {
            labelVoiceCall.Text = text;
            buttonHangUp.Visible = bHangUp;
        }

        public void ShowVoiceCallStatus(P2PTalkNode.EVoiceCallStatus status)
        {
            // The fallback text is picked by the status's numeric value, so these four must follow
            // the order of the enum's values; the translation key is the status's name.
            string[] texts = { "", "正在呼叫...", "来电...", "通话中" };
            // The hang-up button shows for every status but Normal.
            showVoiceCall(MultiLanguage.ConvertString("P2PTalkSend", status.ToString(), texts[(int)status]), status != P2PTalkNode.EVoiceCallStatus.Normal);
        }

        public void InviteFailed()
        {
            // Failures and the other side's hang-up show their text with the hang-up button
            // hidden.
            showVoiceCall(MultiLanguage.ConvertString("P2PTalkSend", "InviteFailed", "呼叫失败"), false);
        }

        public void OnOpenDialog()
        {
            // An opened call dialog means the call is running.
            ShowVoiceCallStatus(P2PTalkNode.EVoiceCallStatus.Chating);
        }

        public void OnOpenDialogFailed()
        {
            showVoiceCall(MultiLanguage.ConvertString("P2PTalkSend", "OpenDialogFailed", "通话建立失败"), false);
        }

        public void VoiceCallHangUpByApp()
        {
            showVoiceCall(MultiLanguage.ConvertString("P2PTalkSend", "HangUp", "对方已挂断"), false);
        }
        #endregion
    }
}
