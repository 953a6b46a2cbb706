/*
 * One chat message, built in steps. SetGlobalParam, SetGpsLocationData and ScaleControlSize must
 * come before displayContent, which reads their values as it creates a control for each message
 * part. Own pictures and files not yet on the file server start uploading during that pass.
 * layoutItem aligns the name and the content, sets the item's height and moves the items below
 * through the ReLocation chain. FreshName, modChatPanelUserName, resetImage and IPercentProcess
 * update an item that is already built.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.UserGroupInfo;

namespace EvneTra
{
    /// <summary>
    /// One message of the conference chat: the sender's name over the message parts (text,
    /// faces, a picture, a file or a voice clip). Mine are right-aligned, the others' left-aligned.
    /// It is a link of the chat panel's chain of items (ConferenceDialogControlLocation).
    /// </summary>
    public class ConferenceDialogReceivedItem : UserControl, ConferenceDialogControlLocation
    {
        public enum MessageBelong
        {
            MINE,
            OTHERS,
        }

        /// <summary>
        /// The gap in pixels at the edges, between the name and the content, and at the bottom.
        /// </summary>
        private const int MARGIN = 4;

        /// <summary>
        /// m_itemChild is the next item below this one in the chat panel. ReLocation moves it and,
        /// through it, every later item.
        /// </summary>
        private Control m_itemChild;
        private Conference.Conf m_conf;
        private MonitorGlobalParam m_globalParam;
        private GARNEMEX_IM_TYPE m_dataType;
        private ConferenceDialogReceived.ReceivedData m_receivedData;
        private ConferenceDialogReceived.ReceivedDataItem m_gpsData;
        private Label labelName;
        private FlowLayoutPanel panelContent;
        private PictureBox pictureBoxImage;
        private Label labelProgress;
        private ConferenceDialogAudio m_audioDialog;
        /// <summary>
        /// The factor for picture and face sizes. It is applied only when those controls are sized,
        /// in displayContent and resetImage.
        /// </summary>
        private float m_scale = 1F;

        public ConferenceFileUpDownLoad.ConferenceFile FileData;
        private ConferenceFileUpDownLoad m_pictureUpload;

        public ConferenceDialogReceivedItem(int width, Conference.Conf conf)
        {
            m_conf = conf;
            labelName = new Label();
            labelName.AutoSize = true;
            labelName.ForeColor = Color.FromArgb(25, 159, 245);
            labelName.Location = new Point(MARGIN, MARGIN);
            panelContent = new FlowLayoutPanel();
            panelContent.AutoSize = true;
            // A MaximumSize height of 0 means no limit, so content wraps at the item's width minus
            // both margins. The clamp keeps that width from going negative.
            panelContent.MaximumSize = new Size(Math.Max(width - 2 * MARGIN, 0), 0);
            panelContent.Location = new Point(MARGIN, 24);
            labelProgress = new Label();
            labelProgress.AutoSize = true;
            labelProgress.Visible = false;
            this.Controls.Add(labelName);
            this.Controls.Add(panelContent);
            this.Width = width;
            this.Height = width > 0 ? 30 : 0;
            this.BackColor = Color.Transparent;
        }

        public ConferenceDialogReceived.ReceivedData ListData
        {
            get { return m_receivedData; }
        }

        public void SetGlobalParam(MonitorGlobalParam globalParam, GARNEMEX_IM_TYPE dataType)
        {
            m_globalParam = globalParam;
            m_dataType = dataType;
        }

        /// <summary>
        /// Keeps the GPS position a message carries, shown with the message.
        /// </summary>
        public void SetGpsLocationData(ConferenceDialogReceived.ReceivedDataItem receivedDataItem)
        {
            // Items that are not GPS are ignored, so any item may be passed in.
            if (receivedDataItem != null && receivedDataItem.m_EDataType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_GPS)
            {
                m_gpsData = receivedDataItem;
            }
        }

        /// <summary>
        /// Builds the item's controls from the message.
        /// </summary>
        public void displayContent(ConferenceDialogReceived.ReceivedData receivedData, ConferenceDialogReceived parent)
        {
            m_receivedData = receivedData;
            labelName.Text = senderName();
            foreach (ConferenceDialogReceived.ReceivedDataItem item in receivedData.listData)
            {
                switch (item.m_EDataType)
                {
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_PICTURE:
                        // A picture without an image gets a 64×64 placeholder. The progress label
                        // is placed right after the picture, so upload progress appears beside it.
                        pictureBoxImage = new PictureBox();
                        pictureBoxImage.SizeMode = PictureBoxSizeMode.Zoom;
                        pictureBoxImage.Image = item.image ?? Properties.Resources.ContDisplayPicture;
                        pictureBoxImage.Size = scaled(item.image != null ? item.imageSize : new Size(64, 64));
                        panelContent.Controls.Add(pictureBoxImage);
                        panelContent.Controls.Add(labelProgress);
                        if (receivedData.BelongTo == MessageBelong.MINE && item.singleIMMsgData.stFile.ID == null)
                        {
                            // A picture of one's own that is not on the file server yet is sent now.
                            m_pictureUpload = new ConferenceFileUpDownLoad(ConferenceFileUpDownLoad.LoadType.UPLOAD);
                            m_pictureUpload.uploadPicture(m_conf, this, item.singleIMMsgData.stFile.FilePath);
                        }
                        break;
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_ACCESSORY:
                        // A file counts as one's own only while its ID is null, meaning not yet on
                        // the server. It is then uploaded; every other file, including one's own
                        // files already on the server, is offered for download.
                        bool bMine = receivedData.BelongTo == MessageBelong.MINE && item.singleIMMsgData.stFile.ID == null;
                        ConferenceDialogFile fileDialog = new ConferenceDialogFile(bMine ? ConferenceFileUpDownLoad.LoadType.UPLOAD : ConferenceFileUpDownLoad.LoadType.DOWNLOAD);
                        fileDialog.m_Conf = m_conf;
                        fileDialog.IMMsgData = item.singleIMMsgData;
                        fileDialog.LocalMsgId = receivedData.LocalMsgId;
                        panelContent.Controls.Add(fileDialog);
                        if (bMine)
                        {
                            // A file of one's own that is not on the file server yet is sent now.
                            fileDialog.Upload();
                        }
                        break;
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_AUDIO:
                    case GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_AUDIO_OUTSIDE:
                        m_audioDialog = new ConferenceDialogAudio(false);
                        m_audioDialog.SetGlobalParam(m_globalParam);
                        m_audioDialog.m_Conf = m_conf;
                        m_audioDialog.IMMsgData = item.singleIMMsgData;
                        // Ownership decides whether the voice clip is shown as sent or received.
                        // Its duration comes from the file record.
                        m_audioDialog.AudioType = receivedData.BelongTo == MessageBelong.MINE ? ConferenceDialogAudio.Audio_Type.Send : ConferenceDialogAudio.Audio_Type.Receive;
                        m_audioDialog.setRecordTimeLen((uint)item.singleIMMsgData.stFile.iDuration);
                        panelContent.Controls.Add(m_audioDialog);
                        break;
                    default:
                        // An item with an image is a face, shown at 24×24 before scaling.
                        // Otherwise the text item's str is preferred, then the message text. The
                        // text label shares the panel's width limit so long text wraps.
                        if (item.image != null)
                        {
                            PictureBox face = new PictureBox();
                            face.SizeMode = PictureBoxSizeMode.Zoom;
                            face.Image = item.image;
                            face.Size = scaled(new Size(24, 24));
                            panelContent.Controls.Add(face);
                        }
                        else
                        {
                            Label text = new Label();
                            text.AutoSize = true;
                            text.MaximumSize = panelContent.MaximumSize;
                            text.Text = item.str ?? (item.singleIMMsgData != null ? item.singleIMMsgData.TextMsg : "");
                            panelContent.Controls.Add(text);
                        }
                        break;
                }
            }
            // The kept GPS position is shown after all other parts.
            if (m_gpsData != null)
            {
                Label gps = new Label();
                gps.AutoSize = true;
                gps.Text = "GPS: " + m_gpsData.singleIMMsgData.TextMsg;
                panelContent.Controls.Add(gps);
            }
            layoutItem();
        }

        /// <summary>
        /// Name order: the name set by modChatPanelUserName, then the sender ID when the message
        /// has no user, then the user's alias, member name, cuUserName, and finally the user ID.
        /// </summary>
        private string senderName()
        {
            if (!string.IsNullOrEmpty(m_receivedData.SendMsgUserName))
            {
                return m_receivedData.SendMsgUserName;
            }
            Conference.User user = m_receivedData.user;
            if (user == null)
            {
                return m_receivedData.m_SendUserID ?? "";
            }
            if (!string.IsNullOrEmpty(user.aliasName))
            {
                return user.aliasName;
            }
            return !string.IsNullOrEmpty(user.memberName) ? user.memberName : (user.cuUserName ?? user.id);
        }

        private Size scaled(Size size)
        {
            return new Size((int)(size.Width * m_scale), (int)(size.Height * m_scale));
        }

        private void layoutItem()
        {
            // The panel lays out first so its Width and Bottom include the new controls before the
            // item is aligned and sized.
            panelContent.PerformLayout();
            if (m_receivedData != null && m_receivedData.BelongTo == MessageBelong.MINE)
            {
                labelName.Left = this.Width - labelName.Width - MARGIN;
                // For own messages, on an item 300 wide, a content panel 100 wide starts at 196.
                // Content wider than the item is clamped to the left margin.
                panelContent.Left = Math.Max(MARGIN, this.Width - panelContent.Width - MARGIN);
            }
            else
            {
                labelName.Left = MARGIN;
                panelContent.Left = MARGIN;
            }
            // The item ends MARGIN below the content. ReLocation then moves the items below to
            // follow the new height.
            this.Height = panelContent.Bottom + MARGIN;
            ReLocation();
        }

        public void FreshName(Conference.Conf conf)
        {
            if (m_receivedData == null || m_receivedData.user == null || conf == null || conf.userList == null)
            {
                return;
            }
            foreach (Conference.User user in conf.userList)
            {
                // A member matches only if both id and PID are equal. Its user object replaces the
                // message's copy, so later names come from the conference's list.
                if (user.id == m_receivedData.user.id && user.PID == m_receivedData.user.PID)
                {
                    m_receivedData.user = user;
                    labelName.Text = senderName();
                    layoutItem();
                    return;
                }
            }
        }

        public void modChatPanelUserName(UserInfo userInfo)
        {
            // The match is on the sender ID. SendMsgUserName is checked first in senderName, so
            // this name takes precedence over the user's alias.
            if (m_receivedData != null && userInfo.id == m_receivedData.m_SendUserID)
            {
                m_receivedData.SendMsgUserName = userInfo.Name;
                labelName.Text = senderName();
                layoutItem();
            }
        }

        public void ScaleControlSize(float scale)
        {
            // Only stores the factor. Controls that already exist keep their sizes.
            m_scale = scale;
        }

        public int IPercentProcess
        {
            set
            {
                // The progress label shows at 0–99 and hides at 100. A negative value marks a
                // failure: the label shows the failure text, for example "传输失败" instead of "42%".
                labelProgress.Visible = value >= 0 && value < 100;
                labelProgress.Text = value < 0 ? MultiLanguage.ConvertString("ConferenceDialogReceived", "TransferFailed", "传输失败") : value + "%";
                if (value < 0)
                {
                    labelProgress.Visible = true;
                }
            }
        }

        public void resetImage(string path)
        {
            // Nothing happens until displayContent has created a picture control.
            if (pictureBoxImage == null || m_receivedData == null)
            {
                return;
            }
            foreach (ConferenceDialogReceived.ReceivedDataItem item in m_receivedData.listData)
            {
                if (item.m_EDataType == GARNEMEX_IM_TYPE.GARNEMEX_IM_TYPE_PICTURE)
                {
                    // Every picture part is reloaded from the same path, and the single picture
                    // control takes the image and size of the last one.
                    item.resetPicture(path);
                    pictureBoxImage.Image = item.image;
                    pictureBoxImage.Size = scaled(item.imageSize);
                }
            }
            layoutItem();
        }

        public void onTransferFaild(ConferenceFileUpDownLoad.LoadType loadType, string strErrDes)
        {
            IPercentProcess = -1;
            // The error description is appended after the failure text set by IPercentProcess.
            labelProgress.Text += " " + strErrDes;
        }

        /// <summary>
        /// The item leaves the panel: a voice clip that plays is stopped.
        /// </summary>
        public void Finish()
        {
            if (m_audioDialog != null)
            {
                m_audioDialog.stop();
            }
        }

        #region ConferenceDialogControlLocation
        public void RegisterForAChile(Control cc)
        {
            m_itemChild = cc;
        }

        public void ReLocation()
        {
            if (m_itemChild == null)
            {
                return;
            }
            // The next item keeps its X and starts right at this item's bottom. The call then
            // recurses down the chain, so one height change moves every item below.
            m_itemChild.Location = new Point(m_itemChild.Location.X, this.Location.Y + this.Height);
            ConferenceDialogControlLocation child = m_itemChild as ConferenceDialogControlLocation;
            if (child != null)
            {
                child.ReLocation();
            }
        }

        public Control getItemChild()
        {
            return m_itemChild;
        }
        #endregion
    }
}
