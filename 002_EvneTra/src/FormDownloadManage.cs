/*
 * Manages a queue of recorded-file downloads shown as a vertical list of rows in a reusable
 * window. Search responses add one row per found file, and if nothing is downloading, the first
 * new row starts a download. Only one transfer runs at a time. The SDK's open, close and progress
 * callbacks update the current row. When a transfer ends, successfully or not, the next row in
 * list order starts, until the end of the list clears the current item. CurrentDownloadFileItem
 * and m_hTransfer are the shared state that every step of this chain reads and replaces.
 */
using SelraRix;
using static SelraRix.CuToInterface;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using static SelraRix.Event;


namespace EvneTra
{
    public class FormDownloadManage : Form
    {
        MonitorGlobalParam m_globalParam = null;
        UCDownloadFileItemList m_ucDownloadFileItemList = null;
        UCDownloadFileItem m_currentDownloadFileItem = null;
        /// <summary>
        /// Handle filled by FileTransferOpen for the most recent download. PauseDownload closes
        /// whatever handle is stored here.
        /// </summary>
        public IntPtr m_hTransfer = IntPtr.Zero;
        /// <summary>
        /// The callback delegates are created once and kept in these fields, so the instances
        /// passed to the transfer layer stay referenced for the form's lifetime.
        /// </summary>
        SelraRix.FileTransferNew.DeleOpenTransferEvent deleOnTransferOpenEvent = null;
        SelraRix.FileTransferNew.DeleTickTransProgress deleOnTransProgress = null;
        private IContainer components = null;

        public FormDownloadManage(MonitorGlobalParam globalParam)
        {
            // Runs before the list is built, so the form already has its designed size when the
            // list copies it.
            InitializeComponent();
            this.BuildUCDownloadFileItemList();
            m_globalParam = globalParam;
            m_currentDownloadFileItem = null;
            m_hTransfer = IntPtr.Zero;
        }

        UCDownloadFileItem CurrentDownloadFileItem
        {
            set { m_currentDownloadFileItem = value; }
            get { return m_currentDownloadFileItem; }
        }

        public MonitorGlobalParam GetGloabalParam()
        {
            return m_globalParam;
        }

        private void BuildUCDownloadFileItemList()
        {
            // The list fills the whole client area, and every row is positioned by hand inside it.
            m_ucDownloadFileItemList = new UCDownloadFileItemList();
            m_ucDownloadFileItemList.Dock = DockStyle.Fill;
            m_ucDownloadFileItemList.Size = new Size(this.Size.Width, this.Size.Height);
            this.Controls.Add(m_ucDownloadFileItemList);
        }

        private void AddUCDownloadFileItem(SelraRix.BVSearchLogAdapt.GARNEMEX_Search_FileInfo searchFileInfo)
        {
            if (m_ucDownloadFileItemList == null)
            {
                return;
            }

            // 检查是否存在同名文件项
            UCDownloadFileItem item = this.FindUCDownloadFileItem(this.GetSingleFileName(searchFileInfo.filePath));
            if (item != null)
            {
                // A matching row that is actively downloading is kept, and the new row is still
                // added, so two rows with the same name can exist.
                if (item.EDownloadStatus != UCDownloadFileItem.DownLoadStatus.Downloading)
                {
                    DeleteUCDownloadFileItem(item);
                }
            }

            int lineHeight = 52;

            UCDownloadFileItem ucDownloadFileItem = new UCDownloadFileItem(m_globalParam, searchFileInfo);
            ucDownloadFileItem.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            int index = m_ucDownloadFileItemList.Controls.Count;
            // Rows are 52 px high and stacked with no gap. With three rows at Y 0, 52 and 104, the
            // fourth is placed at Y 156, one row below the last control rather than at index times
            // height.
            ucDownloadFileItem.Size = new Size(m_ucDownloadFileItemList.Size.Width, lineHeight); 
            if (index > 0)
            { 
                ucDownloadFileItem.Location = new Point(m_ucDownloadFileItemList.Location.X,
                                                        m_ucDownloadFileItemList.Controls[index - 1].Location.Y + lineHeight);
            }
            else
            { 
                ucDownloadFileItem.Location = new Point(m_ucDownloadFileItemList.Location.X,
                                                        index * lineHeight);
            }
            m_ucDownloadFileItemList.Controls.Add(ucDownloadFileItem);
        }

        private UCDownloadFileItem FindUCDownloadFileItem(String fileName)
        {
            UCDownloadFileItem item = null;

            if (m_ucDownloadFileItemList == null)
            {
                return item;
            }

            for (int i = 0;i < m_ucDownloadFileItemList.Controls.Count ; ++i)
            {
                // The cast assumes the list holds only download rows.
                UCDownloadFileItem _item = (UCDownloadFileItem)m_ucDownloadFileItemList.Controls[i];
                // The search is linear and returns the first match, or null when nothing matches
                // or the list is absent.
                if (!fileName.Equals(_item.GetFileName()))
                {
                    continue;
                }
                else
                {
                    item = _item;
                    break;
                }
            }
            return item;
        }

        private void DeleteUCDownloadFileItem(UCDownloadFileItem dldFileItem)
        {
            // The index is taken before removal, so the loop below visits exactly the rows that
            // were after the removed one and moves each up by one row height.
            int dldItemIndex = m_ucDownloadFileItemList.Controls.IndexOf(dldFileItem);

            m_ucDownloadFileItemList.Controls.Remove(dldFileItem);

            for (int i = dldItemIndex; i < m_ucDownloadFileItemList.Controls.Count; ++i)
            {
                UCDownloadFileItem item = (UCDownloadFileItem)m_ucDownloadFileItemList.Controls[i];
                // This 52 must stay equal to lineHeight in AddUCDownloadFileItem, or the rows
                // drift apart.
                item.Location = new Point(item.Location.X, item.Location.Y - 52);
            }

        }

        public UCDownloadFileItem SelectUCDownloadFileItem(UCDownloadFileItem ucDownloadFileItem)
        {
            // Returns null and changes nothing when the row is null or not in this list.
            if(ucDownloadFileItem == null || m_ucDownloadFileItemList == null)
            {
                return null;
            }

            if(m_ucDownloadFileItemList.Controls.Contains(ucDownloadFileItem) == false)
            {
                return null;
            }

            // Clears every other selection first, so at most one row is selected after the call.
            for(int i = 0;i < m_ucDownloadFileItemList.Controls.Count;++i)
            {
                UCDownloadFileItem item = (UCDownloadFileItem)m_ucDownloadFileItemList.Controls[i];
                if (item == null)
                {
                    continue;
                }
                if (item.Selected == true)
                {
                    item.CancelItemSelected();
                }
            }
            ucDownloadFileItem.ItemSelected();
            return ucDownloadFileItem;
        }

        public void onGetSearchResponse(string szTargetId, SelraRix.BVSearchResponse searchResponse)
        {
            // Only record-type searches with at least one file are handled. Any other response,
            // including an empty record search, shows a "no result" message.
            if(searchResponse.searchInfo.iType == (int)SelraRix.BVSDKAdapter.GARNEMEX_SEARCH_TYPE.GARNEMEX_SEARCH_TYPE_RECORD &&
                searchResponse.fileInfo != null && searchResponse.fileInfo.Count > 0)
            {
                for (int i = 0; i < searchResponse.fileInfo.Count; ++i)
                {
                    this.AddUCDownloadFileItem(searchResponse.fileInfo[i]);
                }
                // Index of the first row added by this response. For example, 3 existing rows plus
                // 2 new unique files give a count of 5 and an index of 3. If one existing row was
                // replaced as a duplicate, the count is 4 and the index is 2, which is still the
                // first new row.
                int  preItems = Math.Max(0, m_ucDownloadFileItemList.Controls.Count - searchResponse.fileInfo.Count);

                String saveFile = m_globalParam.config.DownloadFileSavePath;
                // The rows are already added when this check fails, but no download starts and the
                // window is not shown.
                if (saveFile.Length == 0)
                {
                    CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("RecordCheckControl","NO_VIDEO_SAVE_PATH", "请先设置下载录像保存路径"), MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
                    return;
                }

                //查找下载记录成功后，显示，开始下载文件
                this.Show();
                
                // A non-null current item means a download chain is running, and the new rows will
                // be reached by GetNextDownloadItem.
                if(this.CurrentDownloadFileItem == null)
                {
                    #region 去除重复下载导致的下载失败问题
                    // Clamps the start index to the last row so the indexer below stays in range.
                    if (preItems >= m_ucDownloadFileItemList.Controls.Count)
                    {
                        preItems = m_ucDownloadFileItemList.Controls.Count - 1;
                    }
                    #endregion
                    this.CurrentDownloadFileItem = (UCDownloadFileItem)m_ucDownloadFileItemList.Controls[preItems];
                    this.DownloadFile();
                }
            }
            else
            {
                string log = MultiLanguage.ConvertString("SHOW_BOX_MSG", "NO_SEARCH_RESULT_MSG", "无查询结果");
                m_globalParam.cuToInterface.showMessageBox(new EventRecord(log));
            }
        }

        /// <summary>
        /// Compares by reference and returns -1 when the row is absent or the list is null or
        /// empty.
        /// </summary>
        private int GetItemIndex(UCDownloadFileItem dldFileItem)
        {

            int dldItemIndex = -1;
            if (m_ucDownloadFileItemList != null)
            {
                if (m_ucDownloadFileItemList.Controls.Count > 0)
                {

                    for (int i = 0; i < m_ucDownloadFileItemList.Controls.Count; ++i)
                    {
                        if (dldFileItem == m_ucDownloadFileItemList.Controls[i])
                        {
                            dldItemIndex = i;
                            break;
                        }

                    }
                }
            }
            return dldItemIndex;
        }

        public void DownloadFile()
        {
            // Without a default session or a current row, nothing happens, and the chain stops
            // until the next search response starts it again.
            if (m_globalParam.garnemexSession.DefaultSession == null || this.CurrentDownloadFileItem == null)
            {
                return;
            }

            // Clears any earlier manual stop, so a close result for this new transfer is treated
            // as success or failure, not as a user stop.
            this.CurrentDownloadFileItem.IsManualStop = false;

            SelraRix.BVSDKAdapter.GARNEMEX_File_TransferParam transferParam = new SelraRix.BVSDKAdapter.GARNEMEX_File_TransferParam();
            transferParam.hSession = m_globalParam.garnemexSession.DefaultSession.session;
            string remoteFileName = this.CurrentDownloadFileItem.RemoteFileName;
            // Also records the local path on the current row, and creates the target directory if
            // it is missing.
            string localFileName = this.GetLocalStorageFile(remoteFileName);
            if(string.IsNullOrEmpty(localFileName))
            {
                // 若无法获取文件，直接返回，按理无法到达该逻辑
                return;
            }

            transferParam.szRemoteFilePathName = remoteFileName;
            transferParam.szLocalFilePathName = localFileName;
            transferParam.szTargetID = this.CurrentDownloadFileItem.SearchFileInfo.sourceID;
            transferParam.reTransferType = SelraRix.BVSDKAdapter.ReTransferType.RETRANSFER_TYPE_FILE_DOWNLOAD;
            // The row carries its transfer parameters so the callbacks, which receive the row as
            // user data, can release them when the transfer closes.
            this.CurrentDownloadFileItem.userData = transferParam;

            if (deleOnTransferOpenEvent == null)
            {
                deleOnTransferOpenEvent = new SelraRix.FileTransferNew.DeleOpenTransferEvent(OnTransferOpenEvent);
            }
            if (deleOnTransProgress == null)
            {
                deleOnTransProgress = new SelraRix.FileTransferNew.DeleTickTransProgress(OnTickTransProgress);
            }
            // The current row is passed as user data, and each callback gets it back as its
            // userData argument.
            int result = m_globalParam.fileTransNew.FileTransferOpen(ref m_hTransfer, transferParam, deleOnTransferOpenEvent, deleOnTransProgress, this.CurrentDownloadFileItem);
            if (SelraRix.BVSDKAdapter.SUCCEEDED(result) == false)
            {
                // When the open fails at once, no close event follows, so the failure path and the
                // parameter release happen here instead.
                this.CurrentDownloadFileItem.errorDes = result.ToString();
                onDownLoadFileFailed(IntPtr.Zero, IntPtr.Zero, SelraRix.FileTransferNew.FTPVersion.NEW_FTP);
                transferParam.Release();
            }
        }

        //暂停和取消新的接口统一使用FileTransferClose来处理
        public int PauseDownload(IntPtr hTransfer)
        {
            // The handle argument is not used. The handle stored by the last FileTransferOpen is
            // closed instead.
            return m_globalParam.fileTransNew.FileTransferClose(m_hTransfer);
        }

        private String GetLocalStorageFile(String szRemotePath)
        {
            String szName = this.GetSingleFileName(szRemotePath);
            // The result is built by plain concatenation. With save path "D:\rec\", desc1 "grp"
            // and remote "/a/x.mp4", the file is "D:\rec\voiceCallRecord\grp\x.mp4", so the
            // configured path must end with a separator.
            String strSavePath = this.GetLocalVoiceCallRecordPath();
          
            if (Directory.Exists(strSavePath) == false)
            {
                Directory.CreateDirectory(strSavePath);
            }
          
            //construct file name
            String downPath = strSavePath + szName;
            if(this.CurrentDownloadFileItem != null)
            {
                this.CurrentDownloadFileItem.SetLocalFileName(downPath);
            }
                
            return downPath;
        }

        private String GetLocalVoiceCallRecordPath()
        {
            // Reads the configured save path on each call, so a change to the setting applies to
            // the next download.
            String path = m_globalParam.config.DownloadFileSavePath + "voiceCallRecord\\";
            if (this.CurrentDownloadFileItem != null)
            {
                path = path + this.CurrentDownloadFileItem.SearchFileInfo.desc1 + "\\";
            }
          
            return path;
        }


        private String GetSingleFileName(String remoteFileName)
        {
            // An empty path gives null. A path with no '/' is returned whole, because LastIndexOf
            // gives -1 and the substring starts at 0.
            if (remoteFileName.Length <= 0)
            {
                return null;
            }
            return remoteFileName.Substring(remoteFileName.LastIndexOf("/") + 1);
        }

        private String GetSingleFileNameAddMd5AsPrePath(String remoteFileName)
        {
            if (remoteFileName.Length <= 0)
            {
                return null;
            }
            string _remoteFileName;
            // Replace removes every occurrence of "/temp/", not only the leading one.
            if (remoteFileName.StartsWith("/temp/"))
            {
                _remoteFileName = remoteFileName.Replace("/temp/", "");
            }
            else
            {
                _remoteFileName = remoteFileName;
            }
            return _remoteFileName.Substring(0, _remoteFileName.LastIndexOf("/") - 1);
        }

        internal void OnTransferOpenEvent(IntPtr hTransfer, int iEventCode, int iResult, object userData, string strNruId)
        {
            UCDownloadFileItem ucDldFile = (UCDownloadFileItem)userData;
            SelraRix.BVSDKAdapter.GARNEMEX_File_TransferParam transferParam = (SelraRix.BVSDKAdapter.GARNEMEX_File_TransferParam)ucDldFile.userData;
            // Event codes other than open and close results are ignored.
            switch (iEventCode)
            {
                case (int)SelraRix.BVSDKAdapter.TransferEvent.TRANSFER_EVENT_OPEN_RES:
                    if (SelraRix.BVSDKAdapter.SUCCEEDED(iResult) == false)
                    {
                        // A failed open does not release the parameters here and does not change
                        // the row status before the failure handler runs.
                        ucDldFile.errorDes = iResult.ToString();
                        onDownLoadFileFailed(System.IntPtr.Zero, System.IntPtr.Zero, SelraRix.FileTransferNew.FTPVersion.NEW_FTP);
                        return;
                    }

                    ucDldFile.EDownloadStatus = UCDownloadFileItem.DownLoadStatus.Downloading;
                    break;
                case (int)SelraRix.BVSDKAdapter.TransferEvent.TRANSFER_EVENT_CLOSE_RES:
                    // A closed transfer counts as success only when the close result succeeds.
                    if (SelraRix.BVSDKAdapter.SUCCEEDED(iResult) == true)
                    {
                        ucDldFile.EDownloadStatus = UCDownloadFileItem.DownLoadStatus.Downloaded;
                        onDownloadFileFinish(IntPtr.Zero, IntPtr.Zero, ucDldFile, SelraRix.FileTransferNew.FTPVersion.NEW_FTP);
                    }
                    else if (ucDldFile.IsManualStop == true)
                    {
                        // 手动停止则默认此错误不变
                        ucDldFile.IsManualStop = false;
                    }
                    else
                    {
                        ucDldFile.errorDes = iResult.ToString();
                        onDownLoadFileFailed(System.IntPtr.Zero, System.IntPtr.Zero, SelraRix.FileTransferNew.FTPVersion.NEW_FTP);
                    }

                    // Runs for every close result, successful, stopped or failed, so the
                    // parameters are released once per opened transfer.
                    transferParam.Release();
                    break;
            }
        }

        private void OnTickTransProgress(SelraRix.BVSDKAdapter.GARNEMEX_File_TransferInfo transferInfo, Object userData)
        {
            UCDownloadFileItem ucDldFile = (UCDownloadFileItem)userData;
            SelraRix.BVSDKAdapter.GARNEMEX_File_TransferParam transferParam = (SelraRix.BVSDKAdapter.GARNEMEX_File_TransferParam)ucDldFile.userData;
            // The tick where transferred bytes equal total bytes is skipped. Completion is
            // reported by the close event instead.
            if (transferInfo.iTransferBytes == transferInfo.iTotalBytes)
            {
                return;
            }

            // Progress is written to the current row, not to the row in userData. The two are the
            // same while only one transfer runs.
            this.procFtpOnTransferProgress(IntPtr.Zero, transferInfo.iTransferBytes, transferInfo.iTotalBytes, IntPtr.Zero);
        }

        private void procFtpOnTransferProgress(IntPtr hTransfer, uint receivedKb, uint totalKb, IntPtr pUserData)
        {
            if (this.CurrentDownloadFileItem != null)
            {
                // The values are the transfer's byte counts, passed on unchanged.
                this.CurrentDownloadFileItem.SetDownloadProgress(receivedKb, totalKb);
            }
        }

        private void GetNextDownloadItem()
        {
            int currentIndex = this.GetItemIndex(this.CurrentDownloadFileItem);

            // Advances strictly in list order from the current row's index. If the row is no
            // longer in the list, the index is -1 and the chain ends.
            if ((-1 != currentIndex) && (m_ucDownloadFileItemList != null)
                && ((currentIndex + 1) < m_ucDownloadFileItemList.Controls.Count))
            {
                this.CurrentDownloadFileItem = (UCDownloadFileItem)m_ucDownloadFileItemList.Controls[currentIndex + 1];
                this.DownloadFile();
            }
            else
            {
                // A null current item marks the queue as idle, so the next search response can
                // start a new chain.
                this.CurrentDownloadFileItem = null;
            }
        }

        private void onDownloadFileFinish(IntPtr hTransferHandle, IntPtr pUserData, object conferenceFile, SelraRix.FileTransferNew.FTPVersion fv = SelraRix.FileTransferNew.FTPVersion.OLD_FTP)
        {
            Console.WriteLine("下载成功");

            // Works on CurrentDownloadFileItem, not on the file object passed in.
            if (this.CurrentDownloadFileItem != null)
            {
                this.CurrentDownloadFileItem.OnTransferSuccessful();
                this.GetNextDownloadItem();
            }
        }

        private void onDownLoadFileFailed(IntPtr hTransferHandle, IntPtr pUserData, SelraRix.FileTransferNew.FTPVersion fv = SelraRix.FileTransferNew.FTPVersion.OLD_FTP)
        {
            Console.WriteLine("下载失败");
            // Failure does not stop the queue. The row is marked failed and the next row starts.
            if (this.CurrentDownloadFileItem != null)
            {
                this.CurrentDownloadFileItem.OnTransferFaild();

                this.GetNextDownloadItem();
            }
        }

        public void onSessionDisconnect()
        {
            if (m_ucDownloadFileItemList != null)
            {
                // Drops all rows. Their cleared reference and hidden window leave the form ready
                // for a new session's search results.
                m_ucDownloadFileItemList.Controls.Clear();
            }
            this.CurrentDownloadFileItem = null;
            this.Visible = false;
        }

        private void FormDownloadManage_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled and the form is only hidden, so the same instance and its rows
            // survive for later searches.
            e.Cancel = true;
            this.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fixed-size, non-maximizable window. The FormClosing handler registered here is what
        /// turns closing into hiding.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(754, 596);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormDownloadManage";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "下载管理器";
            this.FormClosing += new FormClosingEventHandler(this.FormDownloadManage_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
