/*
 * A chat file item with two modes. In UPLOAD mode the owner sets IMMsgData and the target (m_Conf,
 * or UserAccount with ApplyId) and calls Upload. In DOWNLOAD mode a click on the name starts the
 * transfer. ConferenceFileUpDownLoad reports back through OnTransferProgress, OnTransferSuccessful
 * and onTransferFaild. After a success, a click opens the folder that holds the file.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// A file in a chat: name and size, transfer progress and state. A sent file is uploaded when
    /// Upload is called; a received one is downloaded on a click and opened by a click once it is
    /// here.
    /// </summary>
    public class ConferenceDialogFile : UserControl
    {
        private ConferenceFileUpDownLoad m_fileUpDownload;
        private ConferenceFileUpDownLoad.LoadType m_loadType;
        private SingleIMMsgData m_imMsgData;
        /// <summary>
        /// Set only by OnTransferSuccessful. From then on a click opens the folder instead of
        /// starting a transfer.
        /// </summary>
        private bool m_bFinished;
        private Label labelFileName;
        private Label labelStatus;
        private ProgressBar progressBarTransfer;

        /// <summary>
        /// While this is non-null a click starts no new download. onTransferFaild clears it, so the
        /// next click retries.
        /// </summary>
        public ConferenceFileUpDownLoad.ConferenceFile FileData;
        public Conference.Conf m_Conf;
        public string UserAccount;
        public int ApplyId;
        /// <summary>
        /// Selects the target: GROUP sends to m_Conf, and any other type sends to UserAccount and
        /// ApplyId.
        /// </summary>
        public ConferenceFileUpDownLoad.ChatType EChatType;

        public ConferenceDialogFile(ConferenceFileUpDownLoad.LoadType loadType, ConferenceFileUpDownLoad.ChatType chatType = ConferenceFileUpDownLoad.ChatType.GROUP)
        {
            m_loadType = loadType;
            EChatType = chatType;
            m_fileUpDownload = new ConferenceFileUpDownLoad(loadType, ConferenceFileUpDownLoad.FileType.FILE, chatType);
            labelFileName = new Label();
            labelFileName.Location = new Point(4, 4);
            labelFileName.Size = new Size(212, 32);
            labelFileName.Cursor = Cursors.Hand;
            labelFileName.Click += new EventHandler(labelFileName_Click);
            progressBarTransfer = new ProgressBar();
            progressBarTransfer.Location = new Point(4, 40);
            progressBarTransfer.Size = new Size(212, 10);
            labelStatus = new Label();
            labelStatus.Location = new Point(4, 54);
            labelStatus.Size = new Size(212, 18);
            this.Controls.AddRange(new Control[] { labelFileName, progressBarTransfer, labelStatus });
            this.BackColor = Color.White;
            this.Size = new Size(220, 76);
        }

        /// <summary>
        /// The message of the file; the first read gives an empty one.
        /// </summary>
        public SingleIMMsgData IMMsgData
        {
            get
            {
                // Reading before a message is set creates an empty message instead of returning
                // null.
                if (m_imMsgData == null)
                {
                    m_imMsgData = new SingleIMMsgData();
                }
                return m_imMsgData;
            }
            set
            {
                m_imMsgData = value;
                string path = value.stFile.FilePath ?? "";
                // The shown name is the part after the last '/' or '\'. With neither, both indexes
                // are -1 and the whole path is kept. Size is whole kilobytes, rounded down:
                // "C:\a\b.txt" at 5000 bytes shows "b.txt (4KB)".
                labelFileName.Text = path.Substring(Math.Max(path.LastIndexOf('/'), path.LastIndexOf('\\')) + 1) + " (" + (value.stFile.iFileSize / 1024) + "KB)";
                labelStatus.Text = m_loadType == ConferenceFileUpDownLoad.LoadType.DOWNLOAD ? MultiLanguage.ConvertString("ConferenceDialogFile", "ClickDownload", "点击下载") : "";
            }
        }

        public int LocalMsgId { get; set; }

        /// <summary>
        /// Sends the file of IMMsgData to the conference or the private chat.
        /// </summary>
        public void Upload()
        {
            if (EChatType == ConferenceFileUpDownLoad.ChatType.GROUP)
            {
                // m_Conf, or UserAccount and ApplyId, must be set before this call, because they
                // are passed straight to the transfer.
                m_fileUpDownload.UploadFile(m_Conf, this, IMMsgData.stFile.FilePath);
            }
            else
            {
                m_fileUpDownload.UploadFile(UserAccount, ApplyId, this, IMMsgData.stFile.FilePath);
            }
        }

        private void labelFileName_Click(object sender, EventArgs e)
        {
            if (m_bFinished)
            {
                // A downloaded file is looked up where the transfer stored it, and a sent file at
                // its original path. If the file is gone, nothing happens.
                string path = m_loadType == ConferenceFileUpDownLoad.LoadType.DOWNLOAD ? m_fileUpDownload.GetLocalFilePath() : IMMsgData.stFile.FilePath;
                if (File.Exists(path))
                {
                    RecordCheckWorkingArea.OpenFolder(Path.GetDirectoryName(path));
                }
                return;
            }
            // Sent files, and downloads already under way, ignore a click.
            if (m_loadType != ConferenceFileUpDownLoad.LoadType.DOWNLOAD || FileData != null)
            {
                return;
            }
            if (EChatType == ConferenceFileUpDownLoad.ChatType.GROUP)
            {
                m_fileUpDownload.DownloadFile(m_Conf, this, IMMsgData.stFile);
            }
            else
            {
                m_fileUpDownload.DownloadFile(UserAccount, ApplyId, this, IMMsgData.stFile);
            }
        }

        public void OnTransferProgress(uint received, uint total)
        {
            // received × 100 is computed as a long, because a uint would overflow beyond about 43
            // MB. For example, 3 of 4 gives 75. A total of zero gives 0, and the result is capped
            // at 100 because a ProgressBar rejects values above its Maximum.
            progressBarTransfer.Value = total == 0 ? 0 : (int)Math.Min(100, received * 100L / total);
            labelStatus.Text = progressBarTransfer.Value + "%";
        }

        public void OnTransferSuccessful()
        {
            m_bFinished = true;
            progressBarTransfer.Value = 100;
            labelStatus.Text = m_loadType == ConferenceFileUpDownLoad.LoadType.DOWNLOAD ? MultiLanguage.ConvertString("ConferenceDialogFile", "Downloaded", "已下载，点击打开所在文件夹")
                : MultiLanguage.ConvertString("ConferenceDialogFile", "Sent", "已发送");
        }

        public void onTransferFaild(ConferenceFileUpDownLoad.LoadType loadType, string strErrDes)
        {
            // The direction comes from the argument rather than m_loadType. m_bFinished is left
            // unchanged.
            FileData = null;
            labelStatus.Text = (loadType == ConferenceFileUpDownLoad.LoadType.DOWNLOAD ? MultiLanguage.ConvertString("ConferenceDialogFile", "DownloadFailed", "下载失败")
                : MultiLanguage.ConvertString("ConferenceDialogFile", "UploadFailed", "发送失败")) + " " + strErrDes;
        }
    }
}
