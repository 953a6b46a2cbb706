/*
 * Each row shows one searched file with its name, a percentage bar and its status, and reports a
 * click anywhere except the pause button to the download manager's SelectUCDownloadFileItem. Its
 * state is set from outside through EDownloadStatus, SetDownloadProgress, OnTransferSuccessful and
 * OnTransferFaild. Every status change runs showStatus, which rewrites the status text and enables
 * Pause only while Downloading. Pause sets IsManualStop, asks the manager to pause its current
 * transfer handle, and puts the row back to Waiting. UCDownloadFileItemList is only a white,
 * auto-scrolling container.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// One file of the download manager: name, progress and state, with a button that pauses the
    /// running download.
    /// </summary>
    public class UCDownloadFileItem : UserControl
    {
        /// <summary>
        /// The order of these values matches the default texts in showStatus, which are indexed by
        /// the status value.
        /// </summary>
        public enum DownLoadStatus
        {
            Waiting,
            Downloading,
            Downloaded,
            Failed,
        }

        private MonitorGlobalParam m_globalParam;
        private BVSearchLogAdapt.GARNEMEX_Search_FileInfo m_searchFileInfo;
        private DownLoadStatus m_status = DownLoadStatus.Waiting;
        private string m_localFileName = "";
        private Label labelFileName;
        private Label labelStatus;
        private ProgressBar progressBarDownload;
        private Button buttonPause;

        public object userData;
        public string errorDes = "";
        public bool IsManualStop;
        public bool Selected;

        public UCDownloadFileItem(MonitorGlobalParam globalParam, BVSearchLogAdapt.GARNEMEX_Search_FileInfo searchFileInfo)
        {
            m_globalParam = globalParam;
            m_searchFileInfo = searchFileInfo;
            labelFileName = new Label();
            labelFileName.Location = new Point(8, 6);
            labelFileName.Size = new Size(420, 18);
            labelFileName.Text = GetFileName();
            progressBarDownload = new ProgressBar();
            progressBarDownload.Location = new Point(8, 28);
            progressBarDownload.Size = new Size(420, 16);
            labelStatus = new Label();
            labelStatus.Location = new Point(436, 28);
            labelStatus.Size = new Size(180, 18);
            buttonPause = new Button();
            buttonPause.Location = new Point(620, 14);
            buttonPause.Size = new Size(80, 24);
            buttonPause.Click += new EventHandler(buttonPause_Click);
            this.Controls.AddRange(new Control[] { labelFileName, progressBarDownload, labelStatus, buttonPause });
            // Child controls receive their own clicks, so each one except Pause forwards the click
            // to select the row.
            foreach (Control control in this.Controls)
            {
                if (control != buttonPause)
                {
                    control.Click += delegate { m_globalParam.formDownloadManage.SelectUCDownloadFileItem(this); };
                }
            }
            this.Click += delegate { m_globalParam.formDownloadManage.SelectUCDownloadFileItem(this); };
            // The row starts as Waiting, so Pause starts disabled.
            showStatus();
        }

        public BVSearchLogAdapt.GARNEMEX_Search_FileInfo SearchFileInfo
        {
            get { return m_searchFileInfo; }
        }

        public string RemoteFileName
        {
            get { return m_searchFileInfo.filePath; }
        }

        public string GetFileName()
        {
            string path = m_searchFileInfo.filePath;
            // With no "/", LastIndexOf returns -1 and the whole path is kept; backslashes are not
            // treated as separators.
            return path.Substring(path.LastIndexOf("/") + 1);
        }

        public DownLoadStatus EDownloadStatus
        {
            get { return m_status; }
            set
            {
                // The label is refreshed on every assignment, even when the value does not change.
                m_status = value;
                showStatus();
            }
        }

        public void SetLocalFileName(string localFileName)
        {
            m_localFileName = localFileName;
        }

        public void SetDownloadProgress(uint received, uint total)
        {
            // The multiplication uses long so large uint sizes do not overflow; e.g. 512 of 2048
            // bytes gives 51200 / 2048 = 25. The value is capped at 100, and a total of 0 gives 0.
            progressBarDownload.Value = total == 0 ? 0 : (int)Math.Min(100, received * 100L / total);
        }

        public void OnTransferSuccessful()
        {
            progressBarDownload.Value = 100;
            EDownloadStatus = DownLoadStatus.Downloaded;
        }

        public void OnTransferFaild()
        {
            EDownloadStatus = DownLoadStatus.Failed;
        }

        public void ItemSelected()
        {
            Selected = true;
            this.BackColor = Color.FromArgb(204, 232, 255);
        }

        public void CancelItemSelected()
        {
            Selected = false;
            this.BackColor = Color.White;
        }

        private void showStatus()
        {
            string[] texts = { "等待下载", "正在下载", "下载完成", "下载失败" };
            labelStatus.Text = MultiLanguage.ConvertString("FormDownloadManage", m_status.ToString(), texts[(int)m_status]);
            // errorDes is read only when the status changes, so it must be set before the status
            // becomes Failed to appear here.
            if (m_status == DownLoadStatus.Failed && errorDes.Length > 0)
            {
                labelStatus.Text += " (" + errorDes + ")";
            }
            buttonPause.Text = MultiLanguage.ConvertString("FormDownloadManage", "Pause", "暂停");
            buttonPause.Enabled = m_status == DownLoadStatus.Downloading;
        }

        private void buttonPause_Click(object sender, EventArgs e)
        {
            FormDownloadManage form = m_globalParam.formDownloadManage;
            IsManualStop = true;
            // The manager pauses the handle it holds in m_hTransfer.
            form.PauseDownload(form.m_hTransfer);
            // Waiting disables Pause until the status becomes Downloading again.
            EDownloadStatus = DownLoadStatus.Waiting;
        }
    }

    /// <summary>
    /// The scrolling list of the download manager's files.
    /// </summary>
    public class UCDownloadFileItemList : UserControl
    {
        public UCDownloadFileItemList()
        {
            this.AutoScroll = true;
            this.BackColor = Color.White;
        }
    }
}
