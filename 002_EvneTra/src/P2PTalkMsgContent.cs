/*
 * Builds the controls for one chat message. DisplayTalkMsgContent walks the message's parts and
 * adds them top to bottom: a picture box with a progress label, a file transfer control, an audio
 * clip control, a voice-call control or a wrapped text label. It then sizes itself to them and
 * passes its height to the parent dialog set by SetParentDialog. Whether file and audio parts
 * upload or download depends on whose message it is. Later calls update the picture and the
 * progress label, and return the last file or audio control built.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// The body of one private-chat message: its text, picture, file or voice clip, stacked; its
    /// height is handed to the message dialog it sits in.
    /// </summary>
    public class P2PTalkMsgContent : UserControl
    {
        private P2PTalkMsgDialog m_parentDialog;
        private FlowLayoutPanel panelParts;
        private PictureBox pictureBoxImage;
        private Label labelStatus;
        private ConferenceDialogFile m_fileDialog;
        private ConferenceDialogAudio m_audioDialog;
        private int m_iMaxWidth = 200;

        public P2PTalkMsgContent()
        {
            // The panel sits 4 pixels in from the top-left corner; the 8 added to its width and
            // height at the end of DisplayTalkMsgContent leave the same margin on the other sides.
            panelParts = new FlowLayoutPanel() { FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false, Location = new Point(4, 4) };
            // One progress label is shared by all picture parts and stays hidden until
            // IPercentProcess reports a value other than 100.
            labelStatus = new Label() { AutoSize = true, Visible = false };
            this.Controls.Add(panelParts);
        }

        public void SetParentDialog(P2PTalkMsgDialog parentDialog)
        {
            m_parentDialog = parentDialog;
        }

        public void SetMaxWidth(int iMaxWidth)
        {
            // Widths below 40 are raised to 40, so SetMaxWidth(30) gives a 40-pixel content and a
            // 32-pixel panel limit; a maximum height of 0 leaves the height unbounded.
            m_iMaxWidth = Math.Max(iMaxWidth, 40);
            panelParts.MaximumSize = new Size(m_iMaxWidth - 8, 0);
        }

        public void DisplayTalkMsgContent(P2PTalkMsg talkMsg)
        {
            // Rebuilding starts from an empty panel, so calling this twice does not duplicate
            // parts.
            panelParts.Controls.Clear();
            if (talkMsg.m_TalkMsgList == null)
            {
                return;
            }
            // Own messages get upload controls; every other dialog type gets download ones.
            ConferenceFileUpDownLoad.LoadType loadType = talkMsg.MsgDialogBelongTo == P2PTalkMsg.MsgDialogType.Self
                ? ConferenceFileUpDownLoad.LoadType.UPLOAD : ConferenceFileUpDownLoad.LoadType.DOWNLOAD;
            foreach (P2PTalkMsg.P2PTalkSingleMsg single in talkMsg.m_TalkMsgList)
            {
                switch (single.IMDataType)
                {
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_PICTURE:
                        pictureBoxImage = new PictureBox() { SizeMode = PictureBoxSizeMode.Zoom, Size = new Size(64, 64), Image = Properties.Resources.ContDisplayPicture };
                        panelParts.Controls.Add(pictureBoxImage);
                        panelParts.Controls.Add(labelStatus);
                        break;
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_FILE:
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_ACCESSORY:
                        m_fileDialog = new ConferenceDialogFile(loadType, ConferenceFileUpDownLoad.ChatType.P2P);
                        if (talkMsg.TalkNode != null)
                        {
                            m_fileDialog.UserAccount = talkMsg.TalkNode.szTalkUserID;
                            m_fileDialog.ApplyId = talkMsg.TalkNode.ApplierID;
                        }
                        m_fileDialog.IMMsgData = single.m_singleIMMsgData;
                        m_fileDialog.LocalMsgId = talkMsg.LocalMsgId;
                        panelParts.Controls.Add(m_fileDialog);
                        break;
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_AUDIO:
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_AUDIO_OUTSIDE:
                        m_audioDialog = new ConferenceDialogAudio(false, ConferenceFileUpDownLoad.ChatType.P2P);
                        m_audioDialog.SetGlobalParam(GlobalParam.GetInstance());
                        m_audioDialog.IMMsgData = single.m_singleIMMsgData;
                        m_audioDialog.LocalMsgId = talkMsg.LocalMsgId;
                        if (talkMsg.TalkNode != null)
                        {
                            m_audioDialog.UserAccount = talkMsg.TalkNode.szTalkUserID;
                        }
                        m_audioDialog.AudioType = loadType == ConferenceFileUpDownLoad.LoadType.UPLOAD ? ConferenceDialogAudio.Audio_Type.Send : ConferenceDialogAudio.Audio_Type.Receive;
                        // The clip length comes from the part's file duration, which
                        // UploadVoiceMsg fills in milliseconds.
                        m_audioDialog.setRecordTimeLen((uint)single.m_singleIMMsgData.stFile.iDuration);
                        panelParts.Controls.Add(m_audioDialog);
                        break;
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_CALL_AUDIO:
                        IMVoiceCallCtrl voiceCallCtrl = new IMVoiceCallCtrl();
                        // The cast holds because Program registers a MonitorGlobalParam as the
                        // global instance.
                        voiceCallCtrl.SetGlobalParam((MonitorGlobalParam)GlobalParam.GetInstance());
                        voiceCallCtrl.SetP2PTalkNode(talkMsg.TalkNode);
                        voiceCallCtrl.SetVoiceCallStatusText(single.m_singleIMMsgData);
                        voiceCallCtrl.SetCtrlOperateState();
                        panelParts.Controls.Add(voiceCallCtrl);
                        break;
                    default:
                        Label text = new Label() { AutoSize = true, MaximumSize = new Size(m_iMaxWidth - 8, 0) };
                        // The part's own Text wins, then the IM data's text; a part with neither
                        // shows an empty label.
                        text.Text = single.Text ?? (single.m_singleIMMsgData != null ? single.m_singleIMMsgData.TextMsg : "");
                        panelParts.Controls.Add(text);
                        break;
                }
            }
            // The layout runs first so the auto-sized panel's Width and Height are current when
            // they are read below.
            panelParts.PerformLayout();
            // Example: a 150x60 panel with the default 200 limit gives a 158x68 control; a
            // 230-wide panel is capped at 200.
            this.Size = new Size(Math.Min(m_iMaxWidth, panelParts.Width + 8), panelParts.Height + 8);
            if (m_parentDialog != null)
            {
                m_parentDialog.ContentHeight = this.Height;
            }
        }

        public int IPercentProcess
        {
            set
            {
                // 100 hides the label; any other value shows it, negative values as the
                // transfer-failed text and others as, for example, "37%".
                labelStatus.Visible = value != 100;
                labelStatus.Text = value < 0 ? MultiLanguage.ConvertString("P2PTalkMsgContent", "TransferFailed", "传输失败") : value + "%";
            }
        }

        public string strErrDes
        {
            // The reason is appended after a space to the current text, so it adds to whatever
            // IPercentProcess last wrote.
            set { labelStatus.Text += " " + value; }
        }

        public void resetImage(string path)
        {
            if (pictureBoxImage == null)
            {
                return;
            }
            try
            {
                // Backslashes become the platform's separator; the picture is copied into a new
                // Bitmap so the loaded image can be disposed here and the file is not held open.
                using (Image image = Image.FromFile(path.Replace('\\', System.IO.Path.DirectorySeparatorChar)))
                {
                    pictureBoxImage.Image = new Bitmap(image);
                }
            }
            catch (Exception)
            {
                // Any failure to load, such as a missing file, restores the default picture.
                pictureBoxImage.Image = Properties.Resources.ContDisplayPicture;
            }
        }

        public ConferenceDialogFile GetFileDialog()
        {
            return m_fileDialog;
        }

        public ConferenceDialogAudio GetAudioDialog()
        {
            return m_audioDialog;
        }
    }
}
