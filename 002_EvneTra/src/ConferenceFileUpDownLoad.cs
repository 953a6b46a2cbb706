/*
 * Queues picture, file and audio transfers requested by chat dialog controls and runs them one at
 * a time through `m_globalParam.fileTransNew`. Each public entry point attaches a `ConferenceFile`
 * record to the dialog's `FileData`, appends it to `uploadArray` and calls `loadFile`. `loadFile`
 * starts the first idle record, but only when no listed record is marked as in progress. Transfer
 * callbacks receive the record back as user data and route to finish, failure or progress
 * handlers, which find the dialog again through its window handle. The finish and failure handlers
 * remove the record from the list and call `loadFile` to start the next one. `m_globalParam` is
 * static and shared by every instance, while `currentFileData`, `m_remoteFileName` and
 * `m_localFileName` describe only the most recently started transfer.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using static EvneTra.Conference;
using SelraRix;
using static SelraRix.Event;
using FTPVersion = SelraRix.FileTransferNew.FTPVersion;
using DeleOpenTransferEvent = SelraRix.FileTransferNew.DeleOpenTransferEvent;
using DeleTickTransProgress = SelraRix.FileTransferNew.DeleTickTransProgress;


namespace EvneTra
{
    /// <summary>
    /// An instance is bound to one direction, one `FileType` and one `ChatType` at construction.
    /// Every retry, storage-path choice and completion message is chosen from these three values,
    /// not from the record being transferred.
    /// </summary>
    public class ConferenceFileUpDownLoad
    {
        /// <summary>
        /// Decides whether `loadFile` calls `UploadFileNewFtp` or `DownloadFileNewFtp`, and which
        /// finish handler runs when a transfer succeeds.
        /// </summary>
        public enum LoadType
        {
            DOWNLOAD = 0x0,
            UPLOAD = 0x1
        }


        /// <summary>
        /// The callbacks read `m_ELoadType` when they fire. Changing it while a transfer is running
        /// therefore changes which finish handler that transfer reaches.
        /// </summary>
        public LoadType ELoadType
        {
            get
            {
                return m_ELoadType;
            }
            set
            {
                if (m_ELoadType != value)
                {
                    m_ELoadType = value;
                }
            }
        }

        /// <summary>
        /// `GROUP` addresses messages by `DesConf.id`, and picture items use
        /// `ConferenceDialogReceivedItem`. `P2P` addresses by `UserAccount`, and picture items use
        /// `P2PTalkMsgDialog`.
        /// </summary>
        public enum ChatType
        {
            GROUP = 0x0,
            P2P = 0x1
        }

        /// <summary>
        /// Selects the storage folder, the message type sent after an upload and the dialog class
        /// that handles casts. `CONF_AUDIO` is treated like `AUDIO` for uploads and failures.
        /// Download storage and download completion test only for `AUDIO`, so a `CONF_AUDIO`
        /// download falls through to the picture folder and to no completion branch.
        /// </summary>
        public enum FileType
        {
            FILE = 0x0,
            PICTURE = 0x1,
            AUDIO = 0x2,
            CONF_AUDIO = 0x3
        }

        private LoadType m_ELoadType;

        public ChatType EChatType
        {
            get
            {
                return m_eChatType;
            }
            set
            {
                m_eChatType = value; ;
            }
        }

        private ChatType m_eChatType;

        /// <summary>
        /// Fetched from `MonitorGlobalParam.GetInstance` by the first constructor that finds it
        /// null, then shared by every later instance. It supplies the session, current user,
        /// storage folders, configuration and transfer API.
        /// </summary>
        private static MonitorGlobalParam m_globalParam;

        /// <summary>
        /// Local path of the record being uploaded, copied from `FilePath` in `UploadFileNewFtp`.
        /// </summary>
        private string m_fileName;

        /// <summary>
        /// Target path of the most recent download. It is also overwritten by
        /// `SetFileLocationPath`, read by `onDownloadFileFinish` and returned by
        /// `GetLocalFilePath`.
        /// </summary>
        private string m_localFileName = "";

        /// <summary>
        /// Full target path chosen by the caller for `FILE` downloads. When it is non-empty,
        /// `GetLocalStorageFile` uses it instead of building a path.
        /// </summary>
        private string m_fileLocation = "";

        /// <summary>
        /// Remote path of the most recently started upload. `onUpLoadFileFinish` puts it into the
        /// sent message, which matches the finishing record because only one transfer runs at a
        /// time.
        /// </summary>
        private string m_remoteFileName;

        /// <summary>
        /// Pending and running records for both directions. A record stays listed until a finish or
        /// failure handler removes it, and the same record can be listed twice if it is queued
        /// again before removal.
        /// </summary>
        private ArrayList uploadArray;

        /// <summary>
        /// Per-transfer record: the target (`Conf`, or `UserAccount` with `ApplyId`), the owning
        /// dialog's handle, the local path or IM file descriptor, and the state filled in while the
        /// transfer runs.
        /// </summary>
        public class ConferenceFile
        {
            public Conference.Conf DesConf;

            /// <summary>
            /// Window handle of the owning dialog. Handlers resolve it with `Control.FromHandle`,
            /// which yields null once that control no longer exists.
            /// </summary>
            public IntPtr ptUserData;

            public string FilePath;

            public GARNEMEX_IM_File m_imFile;

            /// <summary>
            /// `retryTransfer` reads this to pick the download or upload entry point.
            /// </summary>
            public bool isDownload;

            /// <summary>
            /// Set to `retryTransfer` by every entry point that creates a record.
            /// </summary>
            public DeleRetry retry;
            /// <summary>
            /// Holds the `GARNEMEX_File_TransferParam` for the transfer, so the callbacks can
            /// `Release` it when the transfer ends.
            /// </summary>
            public object userData;
            /// <summary>
            /// Filled by `FileTransferOpen` through its `ref` argument.
            /// </summary>
            public IntPtr hTransfer;
            public string errorDes;
            /// <summary>
            /// Set true only after `FileTransferOpen` succeeds. It is cleared by a failed code 1
            /// event or any code 3 event, and while it is true `getConferenceFile` starts nothing.
            /// </summary>
            public bool isUploadingOrDownloading = false;

            /// <summary>
            /// 唯一Id号
            /// </summary>
            private string m_NruId;

            /// <summary>
            /// 单聊的UserAccount
            /// </summary>
            public string UserAccount
            {
                get
                {
                    return m_UserAccount;
                }

                set
                {
                    m_UserAccount = value;
                }
            }

            public int ApplyId
            {
                get
                {
                    return m_iApplyId;
                }

                set
                {
                    m_iApplyId = value;
                }
            }

            private string m_UserAccount;

            private int m_iApplyId = 0;

            /// <summary>
            /// Every constructor seeds `NruId` with the `strNruId` prefix. `OnTransferOpenEvent`
            /// replaces it with the reported id on a successful code 1 event.
            /// </summary>
            public ConferenceFile(Conference.Conf desConf, IntPtr userdata, string path)
            {
                this.DesConf = desConf;
                this.ptUserData = userdata;
                this.FilePath = path;
                this.isDownload = false;
                isUploadingOrDownloading = false;
                this.m_NruId = strNruId;
            }

            /// <summary>
            /// Download record built from the received file descriptor; `isDownload` is true so a
            /// retry downloads again.
            /// </summary>
            public ConferenceFile(Conference.Conf desConf, IntPtr userdata, GARNEMEX_IM_File mFile)
            {
                this.DesConf = desConf;
                this.ptUserData = userdata;
                this.m_imFile = mFile;
                isDownload = true;
                isUploadingOrDownloading = false;
                m_NruId = strNruId;
            }

            /// <summary>
            /// Upload record that also keeps the IM descriptor. `onUpLoadFileFinish` copies the
            /// size and duration from it for audio messages.
            /// </summary>
            public ConferenceFile(Conference.Conf desConf, IntPtr userdata, string path, GARNEMEX_IM_File imFile)
            {
                this.DesConf = desConf;
                this.ptUserData = userdata;
                this.FilePath = path;
                this.m_imFile = imFile;
                this.isDownload = false;
                isUploadingOrDownloading = false;
                m_NruId = strNruId;
            }

            /// <summary>
            /// P2P upload record; `UserAccount` replaces `DesConf` as the message target.
            /// </summary>
            public ConferenceFile(string userAccount, int applyId, IntPtr userdata, string path)
            {
                this.m_UserAccount = userAccount;
                this.m_iApplyId = applyId;
                this.ptUserData = userdata;
                this.FilePath = path;
                this.isDownload = false;
                isUploadingOrDownloading = false;
                m_NruId = strNruId;
            }

            /// <summary>
            /// P2P download record with a target account and `ApplyId`.
            /// </summary>
            public ConferenceFile(string userAccount, int applyId, IntPtr userdata, GARNEMEX_IM_File mFile)
            {
                m_UserAccount = userAccount;
                this.m_iApplyId = applyId;
                this.ptUserData = userdata;
                this.m_imFile = mFile;
                isDownload = true;
                isUploadingOrDownloading = false;
                m_NruId = strNruId;
            }

            /// <summary>
            /// P2P audio upload record. No `ApplyId` is given, so it keeps its default of 0.
            /// </summary>
            public ConferenceFile(string userAccount, IntPtr userdata, string path, GARNEMEX_IM_File imFile)
            {
                this.m_UserAccount = userAccount;
                this.ptUserData = userdata;
                this.FilePath = path;
                this.m_imFile = imFile;
                this.isDownload = false;
                isUploadingOrDownloading = false;
                m_NruId = strNruId;
            }

            public string NruId
            {
                get
                {
                    return m_NruId;
                }
                set
                {
                    // Null or empty ids are ignored, so the prefix set by the constructor stays
                    // when the transfer reports no id.
                    if (!String.IsNullOrEmpty(value))
                    {
                        m_NruId = value;
                    }
                }
            }
        }

        /// <summary>
        /// `loadFile` starts work only while this is false. The finish and failure handlers set it
        /// back to false before restarting the queue.
        /// </summary>
        private bool isDoingUploadPicture = false;
        private FileType m_fileType = FileType.PICTURE;
        /// <summary>
        /// Used as the initial `NruId` of each record, as the target ID of every upload, and for
        /// downloads whose descriptor has an empty `ID`.
        /// </summary>
        private const string strNruId = "NRU_";

        /// <summary>
        /// Created on first use and then reused, so every `FileTransferOpen` call from this
        /// instance receives the same delegate objects.
        /// </summary>
        DeleOpenTransferEvent deleOnTransferOpenEvent;

        DeleTickTransProgress deleOnTransProgress; 

        //文件结构体
        private GARNEMEX_IM_File m_imFile;

        public delegate void DeleRetry(ConferenceFile data);
        /// <summary>
        /// Record most recently returned by `getConferenceFile`. The `OLD_FTP` completion paths use
        /// it because they are not handed a record.
        /// </summary>
        private ConferenceFile currentFileData;

        /// <summary>
        /// `InitFileUpDownload` fixes the file type and clears `m_localFileName`.
        /// </summary>
        public ConferenceFileUpDownLoad(LoadType eLoadType, FileType fileType = FileType.PICTURE, ChatType chatType = ChatType.GROUP)
        {
            uploadArray = new ArrayList();
            this.m_ELoadType = eLoadType;
            InitFileUpDownload(fileType);
            isDoingUploadPicture = false;
            if (m_globalParam == null)
            {
                m_globalParam = (MonitorGlobalParam)MonitorGlobalParam.GetInstance();
            }
            this.m_eChatType = chatType;
        }

        /// <summary>
        /// Group picture upload. An existing `FileData` on the dialog is reused, so a retry keeps
        /// the same record and error text. If another transfer is running, `loadFile` does nothing
        /// now and the record waits until a finish or failure handler calls `loadFile`. A null
        /// dialog queues nothing.
        /// </summary>
        public void uploadPicture(Conference.Conf desConf, ConferenceDialogReceivedItem userData, string path)
        {
            if (userData == null)
            {
                return;
            }
            ConferenceFile mFile = userData.FileData;
            if (mFile == null)
            {
                mFile = new ConferenceFile(desConf, userData.Handle, path);
                mFile.retry = new DeleRetry(retryTransfer);
                userData.FileData = mFile;
            }
            // Adding a record that is already listed creates a second entry. Each `Remove` in the
            // handlers takes out only the first occurrence.
            uploadArray.Add(mFile);
            loadFile();
        }

        /// <summary>
        /// Group picture download; it follows the same reuse and queueing rules as `uploadPicture`.
        /// </summary>
        public void downloadPicture(Conference.Conf desConf, ConferenceDialogReceivedItem userData, GARNEMEX_IM_File m_imFile)
        {
            if (userData == null)
            {
                return;
            }
            ConferenceFile mFile = userData.FileData;
            if (null == mFile)
            {
                mFile = new ConferenceFile(desConf, userData.Handle, m_imFile);
                mFile.retry = new DeleRetry(retryTransfer);
                userData.FileData = mFile;
            }
            uploadArray.Add(mFile);
            loadFile();
        }

        /// <summary>
        /// Recovers the dialog from `ptUserData`, then calls the entry point that matches
        /// `isDownload`, this instance's file type and its chat type. If the dialog control is
        /// gone, the cast yields null and the entry point returns without queuing. On the download
        /// side no branch handles `CONF_AUDIO`, so such a retry does nothing. P2P audio calls carry
        /// no `ApplyId`.
        /// </summary>
        public void retryTransfer(ConferenceFile conferenceFileData)
        {
            if (conferenceFileData == null)
            {
                return;
            }

            if (conferenceFileData.isDownload)
            {
                if (m_fileType == FileType.PICTURE)
                {
                    if (EChatType == ChatType.GROUP)
                    {
                        downloadPicture(conferenceFileData.DesConf, (ConferenceDialogReceivedItem)Control.FromHandle(conferenceFileData.ptUserData), conferenceFileData.m_imFile);
                    }
                    else if (EChatType == ChatType.P2P)
                    {
                        downloadPicture(conferenceFileData.UserAccount,
                                        conferenceFileData.ApplyId,
                                        (P2PTalkMsgDialog)Control.FromHandle(conferenceFileData.ptUserData),
                                        conferenceFileData.m_imFile);
                    }
                }
                else if (FileType.FILE == m_fileType)
                {
                    if (EChatType == ChatType.GROUP)
                    {
                        DownloadFile(conferenceFileData.DesConf, (ConferenceDialogFile)Control.FromHandle(conferenceFileData.ptUserData), conferenceFileData.m_imFile);
                    }
                    else if (EChatType == ChatType.P2P)
                    {
                        DownloadFile(conferenceFileData.UserAccount, conferenceFileData.ApplyId, (ConferenceDialogFile)Control.FromHandle(conferenceFileData.ptUserData), conferenceFileData.m_imFile);
                    }
                }
                else if (FileType.AUDIO == m_fileType)
                {
                    if (EChatType == ChatType.GROUP)
                    {
                        DownloadAudio(conferenceFileData.DesConf, (ConferenceDialogAudio)Control.FromHandle(conferenceFileData.ptUserData), conferenceFileData.m_imFile);
                    }
                    else if (EChatType == ChatType.P2P)
                    {
                        DownloadAudio(conferenceFileData.UserAccount, (ConferenceDialogAudio)Control.FromHandle(conferenceFileData.ptUserData), conferenceFileData.m_imFile);
                    }
                }
            }
            else//retry to upload
            {
                if (m_fileType == FileType.PICTURE)
                {
                    if (EChatType == ChatType.GROUP)
                    {
                        uploadPicture(conferenceFileData.DesConf, (ConferenceDialogReceivedItem)Control.FromHandle(conferenceFileData.ptUserData), conferenceFileData.FilePath);
                    }
                    else if (EChatType == ChatType.P2P)
                    {
                        uploadPicture(conferenceFileData.UserAccount, conferenceFileData.ApplyId, (P2PTalkMsgDialog)Control.FromHandle(conferenceFileData.ptUserData), conferenceFileData.FilePath);
                    }
                }
                else if (FileType.FILE == m_fileType)
                {
                    if (EChatType == ChatType.GROUP)
                    {
                        UploadFile(conferenceFileData.DesConf, (ConferenceDialogFile)Control.FromHandle(conferenceFileData.ptUserData), conferenceFileData.FilePath);
                    }
                    else if (EChatType == ChatType.P2P)
                    {
                        UploadFile(conferenceFileData.UserAccount, conferenceFileData.ApplyId, (ConferenceDialogFile)Control.FromHandle(conferenceFileData.ptUserData), conferenceFileData.FilePath);
                    }
                }
                else if (m_fileType == FileType.CONF_AUDIO || m_fileType == FileType.AUDIO)
                {
                    if (EChatType == ChatType.GROUP)
                    {
                        UploadAudio(conferenceFileData.DesConf, (ConferenceDialogAudio)Control.FromHandle(conferenceFileData.ptUserData), conferenceFileData.FilePath);
                    }
                    else if (EChatType == ChatType.P2P)
                    {
                        UploadAudio(conferenceFileData.UserAccount, (ConferenceDialogAudio)Control.FromHandle(conferenceFileData.ptUserData), conferenceFileData.FilePath);
                    }
                }
            }
        }

        /// <summary>
        /// Single gate for starting work. It is called after each enqueue and after each
        /// completion, and it does nothing while `isDoingUploadPicture` is set or the list is
        /// empty.
        /// </summary>
        private void loadFile()
        {
            if (!isDoingUploadPicture)
            {
                if (uploadArray.Count > 0)
                {
                    if (m_ELoadType == LoadType.UPLOAD)
                    {
                        UploadFileNewFtp();
                    }
                    else if (m_ELoadType == LoadType.DOWNLOAD)
                    {
                        DownloadFileNewFtp();
                    }
                }
            }
        }

        /// <summary>
        /// Uploads the first idle record to a dated folder under "/temp/". For example, month 3 and
        /// day 5 give "03" and "05", producing a folder like "/temp/&lt;year&gt;-03-05/". The file
        /// name there is the local name combined with the file's MD5 hash by
        /// `BVSDKAdapter.FileAddMd5`.
        /// </summary>
        private void UploadFileNewFtp()
        {
            if (uploadArray.Count == 0)
            {
                return;
            }
            // `getConferenceFile` returns null while any listed record is in progress, so a second
            // upload cannot start alongside the first.
            currentFileData = getConferenceFile();
            if (currentFileData == null)
            {
                return;
            }
            m_fileName = currentFileData.FilePath;
            // An empty path returns without a failure report. The record stays listed and idle.
            if (m_fileName.Length <= 0)
            {
                return;
            }

            DateTime now = new DateTime();
            now = DateTime.Now;
            string szMonth = now.Month.ToString().PadLeft(2, '0');
            string szDay = now.Day.ToString().PadLeft(2, '0');
            String szPre = now.Year.ToString() + "-" + szMonth + "-" + szDay + "/";

            String remoteFileName = "/temp/" + szPre;
            String singleFileName = BVSDKAdapter.ParsePathGetFileName(m_fileName);
            string md5;
            // The whole file is read to compute its hash. Any exception, such as a locked or
            // missing file, fails the record with the text "file is busy" before anything is
            // opened.
            try
            {
                md5 = MD5Encrypt.GetMD5HashFromFile(currentFileData.FilePath);
            }
            catch (Exception)
            {
                currentFileData.errorDes = "file is busy";
                onUpDownLoadFileFailed(IntPtr.Zero, currentFileData.ptUserData, FTPVersion.NEW_FTP);
                return;
            }
            
            singleFileName = BVSDKAdapter.FileAddMd5(singleFileName, md5);

            remoteFileName += singleFileName;

            BVSDKAdapter.GARNEMEX_File_TransferParam param = new BVSDKAdapter.GARNEMEX_File_TransferParam();
            param.bIsUpload = true;
            param.szLocalFilePathName = m_fileName;
            param.szRemoteFilePathName = remoteFileName;
            param.szTargetID = strNruId;
            param.reTransferType = BVSDKAdapter.ReTransferType.eReTransferModeIfModify;
            param.hSession = m_globalParam.garnemexSession.DefaultSession.session;

            m_remoteFileName = remoteFileName;

            // The parameter object is parked on the record so the completion event can release it.
            currentFileData.userData = param;
            if (deleOnTransferOpenEvent == null)
            {
                deleOnTransferOpenEvent = new DeleOpenTransferEvent(OnTransferOpenEvent);
            }

            if (deleOnTransProgress == null)
            {
                deleOnTransProgress = new DeleTickTransProgress(OnTickTransProgress);
            }
            // The record is passed as user data, and both callbacks cast it back. On a failed open
            // no event will release the parameters, so this branch releases them itself after
            // reporting the error code as text.
            int ret = m_globalParam.fileTransNew.FileTransferOpen(ref currentFileData.hTransfer, param, deleOnTransferOpenEvent, deleOnTransProgress, currentFileData);
            if (!BVSDKAdapter.SUCCEEDED(ret))
            {
                currentFileData.errorDes = ret.ToString();
                onUpDownLoadFileFailed(IntPtr.Zero, currentFileData.ptUserData, FTPVersion.NEW_FTP);
                param.Release();
                return;
            }
            // The record is marked busy only after a successful open, so a failed open leaves the
            // queue free to start the next record.
            currentFileData.isUploadingOrDownloading = true;
        }

        /// <summary>
        /// Returns the first idle record in list order, or null if the list is empty or any record
        /// is busy. For example, [idle A, idle B] gives A, while [idle A, busy B] gives null
        /// because the busy entry stops the scan.
        /// </summary>
        private ConferenceFile getConferenceFile()
        {
            ConferenceFile file = null;
            foreach (ConferenceFile f in uploadArray)
            {
                if (!f.isUploadingOrDownloading)
                {
                    if (file == null)
                    {
                        file = f;
                    }
                }
                else
                {
                    return null;
                }
            }
            return file;
        }
        /// <summary>
        /// Download counterpart of `UploadFileNewFtp`. It relies on `getConferenceFile` returning
        /// null for an empty list, and it also stops when no default session exists.
        /// </summary>
        private void DownloadFileNewFtp()
        {
            currentFileData = getConferenceFile();
            if (m_globalParam.garnemexSession.DefaultSession == null || currentFileData == null)
            {
                return;
            }
            m_imFile = currentFileData.m_imFile;
            string szRemoteFilePath = m_imFile.FilePath;
            
            BVSDKAdapter.GARNEMEX_File_TransferParam param = new BVSDKAdapter.GARNEMEX_File_TransferParam();
            param.hSession = m_globalParam.garnemexSession.DefaultSession.session;
            // Maps the remote path to a file under the local storage folder for this file type,
            // creating folders as needed.
            string szLocalFilePath = GetLocalStorageFile(currentFileData.m_imFile.FilePath);

            // An empty local path means the directory could not be created or the target fell
            // outside the storage folder. The item is reported as failed.
            if (String.IsNullOrEmpty(szLocalFilePath))
            {
                currentFileData.errorDes = "invalid local path";
                onUpDownLoadFileFailed(IntPtr.Zero, currentFileData.ptUserData, FTPVersion.NEW_FTP);
                return;
            }
            Console.WriteLine("========================");
            Console.WriteLine("[remoteFileName:{0}]   [szLocalFilePath:{1}]", szRemoteFilePath, szLocalFilePath);
            param.szRemoteFilePathName = m_imFile.FilePath;
            param.szLocalFilePathName = szLocalFilePath;
            m_localFileName = szLocalFilePath;
            // Descriptors without an ID fall back to the `strNruId` prefix as the target ID.
            if (currentFileData.m_imFile.ID == "")
            {
                param.szTargetID = strNruId;
            }
            else
            {
                param.szTargetID = currentFileData.m_imFile.ID;
            }
            param.reTransferType = BVSDKAdapter.ReTransferType.eReTransferModeIfModify;
            currentFileData.userData = param;
            if (deleOnTransferOpenEvent == null)
            {
                deleOnTransferOpenEvent = new DeleOpenTransferEvent(OnTransferOpenEvent);
            }
            if (deleOnTransProgress == null)
            {
                deleOnTransProgress = new DeleTickTransProgress(OnTickTransProgress);
            }
            // Same open, failure and busy-marking sequence as in the upload path.
            int ret = m_globalParam.fileTransNew.FileTransferOpen(ref currentFileData.hTransfer, param, deleOnTransferOpenEvent, deleOnTransProgress, currentFileData);
            if (!BVSDKAdapter.SUCCEEDED(ret))
            {
                currentFileData.errorDes = ret.ToString();
                onUpDownLoadFileFailed(IntPtr.Zero, currentFileData.ptUserData, FTPVersion.NEW_FTP);
                param.Release();
                return;
            }
            currentFileData.isUploadingOrDownloading = true;
        }

        /// <summary>
        /// Handles event codes 1 and 3 and ignores every other code. The record comes from the user
        /// data given at open time, and its stored parameters come from the record.
        /// </summary>
        internal void OnTransferOpenEvent(IntPtr hTransfer, int iEventCode, int iResult, object userData, string szNruId)
        {
            ConferenceFile file = (ConferenceFile)userData;
            BVSDKAdapter.GARNEMEX_File_TransferParam param = (BVSDKAdapter.GARNEMEX_File_TransferParam)file.userData;
            switch (iEventCode)
            {
                case 1:
                    // A failed code 1 clears the busy flag and fails the record. A successful one
                    // stores the id reported by the transfer, which `onUpLoadFileFinish` later
                    // sends as the file's `ID`.
                    if (!BVSDKAdapter.SUCCEEDED(iResult))
                    {
                        file.errorDes = iResult.ToString();
                        file.isUploadingOrDownloading = false;
                        onUpDownLoadFileFailed(IntPtr.Zero, file.ptUserData, FTPVersion.NEW_FTP);
                    }
                    else
                    {
                        file.NruId = szNruId;
                    }
                    break;

                case 3:
                    {
                        // The flag is cleared before any handler runs. The handlers call
                        // `loadFile`, and `getConferenceFile` starts nothing while any listed
                        // record is still flagged.
                        file.isUploadingOrDownloading = false;
                        if (BVSDKAdapter.SUCCEEDED(iResult))
                        {
                            if (m_ELoadType == LoadType.UPLOAD)
                            {
                                onUpLoadFileFinish(IntPtr.Zero, file.ptUserData, file, FTPVersion.NEW_FTP);
                            }
                            else if (m_ELoadType == LoadType.DOWNLOAD)
                            {
                                onDownloadFileFinish(IntPtr.Zero, file.ptUserData, file, FTPVersion.NEW_FTP);
                            }
                        }
                        else
                        {
                            file.errorDes = iResult.ToString();
                            onUpDownLoadFileFailed(IntPtr.Zero, file.ptUserData, FTPVersion.NEW_FTP);
                        }
                        // Released after the handlers on both the success and failure branches.
                        param.Release();
                        break;
                    }
            }
        }

        /// <summary>
        /// Forwards byte counts to `procFtpOnTransferProgress`. For uploads, a tick where the
        /// transferred count equals the total is skipped, leaving the 100% mark to
        /// `onUpLoadFileFinish` once the message is sent.
        /// </summary>
        private void OnTickTransProgress(BVSDKAdapter.GARNEMEX_File_TransferInfo transferInfo, object userData)
        {
            ConferenceFile file = (ConferenceFile)userData;
            BVSDKAdapter.GARNEMEX_File_TransferParam param = (BVSDKAdapter.GARNEMEX_File_TransferParam)file.userData;
            if (m_ELoadType == LoadType.UPLOAD)
            {
                if (transferInfo.iTransferBytes == transferInfo.iTotalBytes)
                {
                    return;
                }
            }
            procFtpOnTransferProgress(IntPtr.Zero, transferInfo.iTransferBytes, transferInfo.iTotalBytes, file.ptUserData);
        }

        /// <summary>
        /// Chooses a base folder per file type: the picture folder by default (which also covers
        /// `CONF_AUDIO`), the chat file folder for `FILE`, and the audio folder for `AUDIO`. It
        /// then returns base + subfolder from `GetSingleFileNameAddMd5AsPrePath` + "\" + file name,
        /// with "/" turned into "\". An empty return makes `DownloadFileNewFtp` fail the record.
        /// </summary>
        private string GetLocalStorageFile(String szRemotePath)
        {
            String szFile = GetSingleFileName(szRemotePath);
            String pre = GetSingleFileNameAddMd5AsPrePath(szRemotePath);
            string localFile = m_globalParam.localData.ChatPictureLocation(m_globalParam.garnemexSession.DefaultSession.ip, m_globalParam.currentUser.name, m_globalParam.currentUser.id);
            if (m_fileType == FileType.FILE)
            {
                if (string.IsNullOrEmpty(m_fileLocation))
                {
                    // 默认文件存储路径
                    localFile = m_globalParam.localData.ChatFileLocation(m_globalParam.garnemexSession.DefaultSession.ip, m_globalParam.currentUser.name, m_globalParam.currentUser.id);
                }else
                {
                    // A path set through `SetFileLocationPath` is used as given. Only its parent
                    // folder is created, and the containment check further down applies only to
                    // generated paths.
                    string filepath = "";
                    try
                    {
                        // The parent folder is cut at the last backslash. A path with no backslash
                        // makes `LastIndexOf` return -1, `Substring` throws, and the catch shows a
                        // message and returns "".
                        filepath = m_fileLocation.Substring(0, m_fileLocation.LastIndexOf("\\"));
                        if (!Directory.Exists(filepath))
                            Directory.CreateDirectory(filepath);
      
                        return m_fileLocation;
                    }
                    catch (Exception)
                    {
                        string strCreateDirectoryFailed = MultiLanguage.ConvertString("ConferenceDialogFile", "CreateDirectoryFailed", "创建目录失败");
                        CuToInterface.showWinMsgBox(strCreateDirectoryFailed, MessageBoxIcon.Error, MessageBoxButtons.OK);
                        return "";
                    }
                }
            }
            else if (m_fileType == FileType.AUDIO)
            {
                localFile = m_globalParam.localData.ChatAudioLocation(m_globalParam.garnemexSession.DefaultSession.ip, m_globalParam.currentUser.name, m_globalParam.currentUser.id);
            }

            // The folder is captured before the subfolder is appended, so the check below measures
            // against the storage root itself.
            string baseFolder = localFile;
            localFile = localFile + pre + "\\";
            localFile = localFile.Replace("/", "\\");
            string targetFile = localFile + szFile;
            // A remote name with segments such as ".." can resolve above the base folder. Such
            // targets return "", and the folder is never created.
            if (!IsInsideFolder(baseFolder, targetFile))
            {
                return "";
            }
            if (!Directory.Exists(localFile))
                Directory.CreateDirectory(localFile);
            localFile = targetFile;

            return localFile;
        }

        /// <summary>
        /// Compares normalized full paths without regard to case. For example, base "C:\data" with
        /// path "C:\data\x\..\..\y" resolves to "C:\y", which does not start with "C:\data\", so
        /// the result is false. Any exception from normalization, such as invalid characters, also
        /// yields false.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            try
            {
                // An empty base folder is treated as the current directory. The trailing separator
                // keeps a sibling like "C:\data2" from matching the root "C:\data".
                string root = Path.GetFullPath((string.IsNullOrEmpty(baseFolder) ? "." : baseFolder).Replace('\\', Path.DirectorySeparatorChar));
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    root += Path.DirectorySeparatorChar;
                }
                string full = Path.GetFullPath(path);
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the text after the last "/", for example "/temp/a/b.png" gives "b.png". A string
        /// without "/" is returned whole, and an empty string gives null.
        /// </summary>
        private string GetSingleFileName(string remoteFileName)
        {
            if (remoteFileName.Length <= 0)
            {
                return null;
            }

            return remoteFileName.Substring(remoteFileName.LastIndexOf("/") + 1);
        }

        /// <summary>
        /// Removes every "/temp/" occurrence when the path starts with it, then returns the
        /// characters from the start up to one position before the last "/". An empty string gives
        /// null.
        /// </summary>
        private string GetSingleFileNameAddMd5AsPrePath(string remoteFileName)
        {
            if (remoteFileName.Length <= 0)
            {
                return null;
            }
            string filename;
            if (remoteFileName.StartsWith("/temp/"))
            {
                filename = remoteFileName.Replace("/temp/", "");
            }
            else
            {
                filename = remoteFileName;
            }
            return filename.Substring(0, filename.LastIndexOf("/") - 1);
        }


        /// <summary>
        /// The `OLD_FTP` callers pass no record, so `currentFileData` is used. The `NEW_FTP`
        /// callers pass the finished record. The message descriptor combines the record's `NruId`,
        /// the remote path saved at start, and the local file size cast to `UInt32`.
        /// </summary>
        private void onUpLoadFileFinish(IntPtr hTransferHandle, IntPtr pUserData, object conferenceFile, FTPVersion fv = FTPVersion.OLD_FTP)
        {
            Console.WriteLine("上传成功");
            ConferenceFile file;
            if (fv == FTPVersion.OLD_FTP)
            {
                file = currentFileData;
            }
            else
            {
                file = (ConferenceFile)conferenceFile;
            }
            GARNEMEX_IM_File imR = new GARNEMEX_IM_File();
            imR.ID = file.NruId;
            imR.FilePath = m_remoteFileName;
            // The size is read from disk at completion, so `FileInfo.Length` throws if the local
            // file has been removed since the upload began.
            FileInfo fileInfo = new FileInfo(file.FilePath);
            imR.iFileSize = (UInt32)fileInfo.Length;
            SingleIMMsgData tmpMsgData = new SingleIMMsgData();
            tmpMsgData.stFile = imR;
            IMMsgData msgData = new IMMsgData();

            // Pictures are sent with the first entry of the dialog's list data and its local
            // message id. The dialog shows 100% only when `sendIMMessage` returns true.
            if (m_fileType == FileType.PICTURE)
            {
                tmpMsgData.imMsgType = GARNEMEX_IM_TYPE.eIM_PICTURE;
                msgData.MsgList.Add(tmpMsgData);
                if (EChatType == ChatType.GROUP)
                {
                    ConferenceDialogReceivedItem conferenceDialogReceivedItem = (ConferenceDialogReceivedItem)(Control.FromHandle(pUserData));
                    if (conferenceDialogReceivedItem != null && conferenceDialogReceivedItem.ListData != null)
                    {
                        if (m_globalParam.conference.sendIMMessage(file.DesConf.id, GARNEMEX_IM_TYPE.eIM_PICTURE, imR,
                               conferenceDialogReceivedItem.ListData.listData[0].singleIMMsgData, conferenceDialogReceivedItem.ListData.LocalMsgId, 0))
                        {
                            conferenceDialogReceivedItem.IPercentProcess = 100;
                        }
                    }
                }
                else if (EChatType == ChatType.P2P)
                {
                    // P2P pictures are sent to `UserAccount` using the first message of the
                    // dialog's talk message.
                    P2PTalkMsgDialog dialog = (P2PTalkMsgDialog)(Control.FromHandle(pUserData));
                    if (dialog != null)
                    {
                        if (dialog.TalkMsgNode.GetP2PTalkMsg() != null)
                        {
                            int iLocalMsgId = dialog.TalkMsgNode.GetP2PTalkMsg().LocalMsgId;
                            P2PTalkMsg p2pMsg = dialog.TalkMsgNode.GetP2PTalkMsg();
                            if (m_globalParam.conference.sendIMMessage(file.UserAccount, GARNEMEX_IM_TYPE.eIM_PICTURE,
                                    imR, p2pMsg.m_TalkMsgList[0].m_singleIMMsgData, iLocalMsgId, 0))
                            {
                                dialog.IPercentProcess = 100;
                            }
                        }
                    }
                }
            }
            else if (m_fileType == FileType.FILE)
            {
                ConferenceDialogFile conferenceDialogFile = (ConferenceDialogFile)(Control.FromHandle(pUserData));
                tmpMsgData.imMsgType = GARNEMEX_IM_TYPE.eIM_FILE;
                if (conferenceDialogFile != null)
                {
                    // For file messages, the dialog's own message data is updated with the
                    // uploaded file's details and then sent as a list; the sender keeps its local path.
                    conferenceDialogFile.IMMsgData.stFile = tmpMsgData.stFile;
                    msgData.MsgList.Add(conferenceDialogFile.IMMsgData);
                    conferenceDialogFile.OnTransferSuccessful();

                    if (EChatType == ChatType.GROUP)
                    {
                        m_globalParam.conference.SendIMMessageList(file.DesConf.id, msgData,
                            conferenceDialogFile.LocalMsgId, 0);
                    }
                    else if (EChatType == ChatType.P2P)
                    {
                        m_globalParam.conference.SendIMMessageList(file.UserAccount, msgData,
                            conferenceDialogFile.LocalMsgId, 0);
                    }
                    conferenceDialogFile.IMMsgData.stFile.FilePath = file.FilePath;
                }
            }
            else if (m_fileType == FileType.CONF_AUDIO || m_fileType == FileType.AUDIO)
            {
                // Audio uses the size and duration from the record's own descriptor instead of the
                // on-disk size. Group sends keep the dialog's message type while P2P sends use
                // `eIM_AUDIO`, and a false return shows a localized message box.
                tmpMsgData.imMsgType = GARNEMEX_IM_TYPE.eIM_CONF_AUDIO;
                msgData.MsgList.Add(tmpMsgData);

                ConferenceDialogAudio conferenceDialogAudio = (ConferenceDialogAudio)(Control.FromHandle(pUserData));
                if (conferenceDialogAudio != null)
                {
                    conferenceDialogAudio.OnTransferSuccessful();
                    imR.iFileSize = file.m_imFile.iFileSize;
                    imR.iDuration = file.m_imFile.iDuration;

                    if (EChatType == ChatType.GROUP)
                    {
                        GARNEMEX_IM_TYPE type = conferenceDialogAudio.IMMsgData.imMsgType;
                        if (!m_globalParam.conference.sendIMMessage(file.DesConf.id, type, imR,
                            conferenceDialogAudio.IMMsgData, conferenceDialogAudio.LocalMsgId, 0))
                        {
                            string strSendVoiceClipMessageFailed =
                                MultiLanguage.ConvertString("ConferenceDialogSend", "SendVoiceClipMessageFailed", "发送语音片段消息失败");
                            m_globalParam.cuToInterface.showMessageBox(new EventRecord(strSendVoiceClipMessageFailed),
                                CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                        }
                    }
                    else if (EChatType == ChatType.P2P)
                    {
                        if (!m_globalParam.conference.sendIMMessage(file.UserAccount, GARNEMEX_IM_TYPE.eIM_AUDIO, imR,
                            conferenceDialogAudio.IMMsgData, conferenceDialogAudio.LocalMsgId, 0))
                        {
                            string strSendVoiceClipMessageFailed =
                                MultiLanguage.ConvertString("ConferenceDialogSend", "SendVoiceClipMessageFailed", "发送语音片段消息失败");
                            m_globalParam.cuToInterface.showMessageBox(new EventRecord(strSendVoiceClipMessageFailed),
                                CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                        }
                    }
                }
            }

            // Runs for every file type, even when the dialog is gone. It frees the queue and
            // starts the next record.
            uploadArray.Remove(file);
            isDoingUploadPicture = false;
            if (uploadArray.Count > 0)
            {
                loadFile();
            }
        }

        /// <summary>
        /// Reads the path of the most recent download, which is the one finishing because only one
        /// transfer runs at a time. Pictures are reloaded into the dialog, while file and audio
        /// dialogs are told the transfer succeeded. A `CONF_AUDIO` download updates no dialog.
        /// </summary>
        private void onDownloadFileFinish(IntPtr hTransferHandle, IntPtr pUserData, object conferenceFile, FTPVersion fv = FTPVersion.OLD_FTP)
        {
            Console.WriteLine("下载成功");
            string finishedFileName = m_localFileName;
            if (m_fileType == FileType.PICTURE)
            {
                if (EChatType == ChatType.GROUP)
                {
                    ConferenceDialogReceivedItem item = (ConferenceDialogReceivedItem)(Control.FromHandle(pUserData));
                    if (item != null)
                    {
                        item.resetImage(m_localFileName);
                        if (m_ELoadType == LoadType.DOWNLOAD)
                        {
                            item.IPercentProcess = 100;
                        }
                    }
                }
                else if (EChatType == ChatType.P2P)
                {
                    P2PTalkMsgDialog item = (P2PTalkMsgDialog)(Control.FromHandle(pUserData));
                    if (item != null)
                    {
                        item.resetImage(m_localFileName);
                        if (m_ELoadType == LoadType.DOWNLOAD)
                        {
                            item.IPercentProcess = 100;
                        }
                    }
                }
            }
            else if (m_fileType == FileType.FILE)
            {
                ConferenceDialogFile item = (ConferenceDialogFile)(Control.FromHandle(pUserData));
                if (item != null)
                {
                    item.OnTransferSuccessful();
                }
            }
            else if (m_fileType == FileType.AUDIO)
            {
                ConferenceDialogAudio item = (ConferenceDialogAudio)(Control.FromHandle(pUserData));
                if (item != null)
                {
                    item.OnTransferSuccessful();
                }
            }
            // The `NEW_FTP` callers pass the record; the `OLD_FTP` callers rely on
            // `currentFileData`.
            if (fv == FTPVersion.OLD_FTP)
            {
                uploadArray.Remove(currentFileData);
            }
            else
            {
                uploadArray.Remove((ConferenceFile)conferenceFile);
            }
            
            // The next transfer is started before the size checks below, so those checks only warn
            // and undo nothing already shown.
            isDoingUploadPicture = false;
            if (uploadArray.Count > 0)
            {
                loadFile();
            }

            if (m_fileType == FileType.PICTURE)
            {
                FileInfo fileInfo = new FileInfo(finishedFileName);
                // The limit is 10485760 bytes, which is 10 × 1024 × 1024.
                if (fileInfo.Length > 10485760)
                {
                    CuToInterface.showWinMsgBox("接收到的图片文件过大", MessageBoxIcon.Error, MessageBoxButtons.OK);
                    return;
                }
            }
            else if (m_fileType == FileType.FILE)
            {
                FileInfo fileInfo = new FileInfo(finishedFileName);
                // The configured limit is scaled from megabytes to bytes; for example, a value of
                // 50 gives 52428800.
                if (fileInfo.Length > (m_globalParam.config.ChatMaxFileSize * 1024 * 1024))
                {
                    string strReceivedFileTooLarge = SelraRix.MultiLanguage.ConvertString("ConferenceDialogSend", "strReceivedFileTooLarge",
                    "接收到的文件过大");
                    CuToInterface.showWinMsgBox(strReceivedFileTooLarge, MessageBoxIcon.Information, MessageBoxButtons.OK);
                    return;
                }
            }
        }

        /// <summary>
        /// Removes only the first record with the given handle. It returns at once because
        /// continuing a `foreach` over an `ArrayList` after removing from it throws.
        /// </summary>
        private void RemoveQueuedItem(IntPtr pUserData)
        {
            foreach (ConferenceFile f in uploadArray)
            {
                if (f.ptUserData == pUserData)
                {
                    f.isUploadingOrDownloading = false;
                    uploadArray.Remove(f);
                    return;
                }
            }
        }

        /// <summary>
        /// Failure is tied to the dialog's FileData, not to the transfer handle. If the dialog
        /// control no longer exists, the item queued for its handle is removed.
        /// </summary>
        private void onUpDownLoadFileFailed(IntPtr hTransferHandle, IntPtr pUserData, FTPVersion fv = FTPVersion.OLD_FTP)
        {
            // A single shared handler covers both directions, including records that never opened
            // (called from `UploadFileNewFtp` or `DownloadFileNewFtp`) and transfers that failed
            // later.
            if (m_ELoadType == LoadType.UPLOAD)
            {
                Console.WriteLine("上传失败");
            }
            else
            {
                Console.WriteLine("下载失败");
            }

            if (Control.FromHandle(pUserData) == null)
            {
                RemoveQueuedItem(pUserData);
            }

            // Each branch removes the dialog's `FileData`, which is the record the entry point
            // queued. It then hands the stored error text to the dialog for display.
            if (m_fileType == FileType.PICTURE)
            {
                if (EChatType == ChatType.GROUP)
                {
                    ConferenceDialogReceivedItem item = (ConferenceDialogReceivedItem)(Control.FromHandle(pUserData));
                    if (item != null)
                    {
                        uploadArray.Remove(item.FileData);
                        item.onTransferFaild(m_ELoadType, item.FileData.errorDes);
                    }
                }
                else if (EChatType == ChatType.P2P)
                {
                    P2PTalkMsgDialog item = (P2PTalkMsgDialog)(Control.FromHandle(pUserData));
                    if (item != null)
                    {
                        uploadArray.Remove(item.FileData);
                        item.onTransferFaild(m_ELoadType, item.FileData.errorDes);
                    }
                }
            }
            else if (m_fileType == FileType.FILE)
            {
                ConferenceDialogFile item = (ConferenceDialogFile)(Control.FromHandle(pUserData));
                if (item != null)
                {
                    uploadArray.Remove(item.FileData);
                    item.onTransferFaild(m_ELoadType, item.FileData.errorDes);
                }
            }
            else if (m_fileType == FileType.AUDIO || m_fileType == FileType.CONF_AUDIO)
            {
                ConferenceDialogAudio item = (ConferenceDialogAudio)(Control.FromHandle(pUserData));
                if (item != null)
                {
                    uploadArray.Remove(item.FileData);
                    item.onTransferFaild(m_ELoadType, item.FileData.errorDes);
                }
            }

            // The queue resumes even after a failure, so one bad record does not block the records
            // behind it.
            isDoingUploadPicture = false;
            if (uploadArray.Count > 0)
            {
                loadFile();
            }
        }

        /// <summary>
        /// The parameters carry the byte counts passed by `OnTickTransProgress`. Pictures get an
        /// integer percentage, for example 512 of 2048 gives 512*100/2048 = 25. A zero total is
        /// skipped to avoid dividing by zero. File dialogs receive the raw counts, and audio
        /// dialogs receive no progress.
        /// </summary>
        private void procFtpOnTransferProgress(IntPtr hTransfer, uint receivedKb, uint totalKb, IntPtr pUserData)
        {
            if (m_fileType == FileType.PICTURE)
            {
                if (EChatType == ChatType.GROUP)
                {
                    ConferenceDialogReceivedItem item = (ConferenceDialogReceivedItem)(Control.FromHandle(pUserData));
                    if (item != null && totalKb != 0)
                    {
                        item.IPercentProcess = (int)(receivedKb * 100 / totalKb);
                        item.Invalidate();
                    }
                }
                else if (EChatType == ChatType.P2P)
                {
                    P2PTalkMsgDialog item = (P2PTalkMsgDialog)(Control.FromHandle(pUserData));
                    if (item != null && totalKb != 0)
                    {
                        item.IPercentProcess = (int)(receivedKb * 100 / totalKb);
                        item.Invalidate();
                    }
                }
            }
            else if (m_fileType == FileType.FILE)
            {
                ConferenceDialogFile item = (ConferenceDialogFile)(Control.FromHandle(pUserData));
                if (item != null)
                {
                    item.OnTransferProgress(receivedKb, totalKb);
                }
            }
        }

        /// <summary>
        /// Calls the handlers with the default `OLD_FTP` version and no record, so they work from
        /// `currentFileData`.
        /// </summary>
        private void procFtpOnTransferClose(IntPtr hTransfer, int iResult, IntPtr pUserData)
        {
            if (iResult != 0)
            {
                // This code shows a message without calling the failure handler. The record stays
                // listed and its busy flag is left unchanged.
                if (-65525 == iResult)//there's a file is transmitting now
                {
                    string szShow = " " + MultiLanguage.ConvertString2("SHOW_BOX_MSG", "失败");
                    szShow = szShow + "\n" + MultiLanguage.ConvertString2("SHOW_BOX_MSG", "当前有别的文件在上传，请稍后重试！");
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord(szShow), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                }
                else
                {
                    onUpDownLoadFileFailed(hTransfer, pUserData);
                }
            }
            else
            {
                if (m_ELoadType == LoadType.UPLOAD)
                {
                    onUpLoadFileFinish(hTransfer, pUserData, null);
                }
                else if (m_ELoadType == LoadType.DOWNLOAD)
                {
                    onDownloadFileFinish(hTransfer, pUserData, null);
                }
            }
        }

        /// <summary>
        /// `m_fileType` is set only here, which is called from the constructor, so an instance
        /// keeps its file type for life.
        /// </summary>
        private void InitFileUpDownload(FileType type)
        {
            m_fileType = type;
            m_localFileName = String.Empty;
        }

        /// <summary>
        /// Must be called before the download is started to take effect. `GetLocalStorageFile` then
        /// returns this path for `FILE` downloads, and `GetLocalFilePath` returns it until the next
        /// download overwrites `m_localFileName`.
        /// </summary>
        public void SetFileLocationPath(string fileLocation)
        {
            m_localFileName = fileLocation;
            m_fileLocation = fileLocation;
        }

        /// <summary>
        /// Group file upload. It reuses the dialog's record when one exists, queues it, and tries
        /// to start the queue.
        /// </summary>
        public void UploadFile(Conference.Conf desConf, ConferenceDialogFile userData, string path)
        {
            if (userData == null)
            {
                return;
            }
            ConferenceFile file = userData.FileData;
            if (file == null)
            {
                file = new ConferenceFile(desConf, userData.Handle, path);
                file.retry = new DeleRetry(retryTransfer);
                userData.FileData = file;
            }
            uploadArray.Add(file);
            loadFile();
        }

        /// <summary>
        /// Group file download; it follows the same reuse and queueing rules as the upload.
        /// </summary>
        public void DownloadFile(Conference.Conf desConf, ConferenceDialogFile userData, GARNEMEX_IM_File imFile)
        {
            if (userData == null)
            {
                return;
            }
            ConferenceFile file = userData.FileData;
            if (file == null)
            {
                file = new ConferenceFile(desConf, userData.Handle, imFile);
                file.retry = new DeleRetry(retryTransfer);
                userData.FileData = file;
            }
            uploadArray.Add(file);
            loadFile();
        }

        /// <summary>
        /// Returns the target of the latest started download, or the path set by
        /// `SetFileLocationPath` if that was set later.
        /// </summary>
        public string GetLocalFilePath()
        {
            return m_localFileName;
        }

        /// <summary>
        /// Group audio download; it builds a download record from the received descriptor.
        /// </summary>
        public void DownloadAudio(Conference.Conf desConf, ConferenceDialogAudio userData, GARNEMEX_IM_File imFile)
        {

            if (userData == null)
            {
                return;
            }
            ConferenceFile file = userData.FileData;
            if (file == null)
            {
                file = new ConferenceFile(desConf, userData.Handle, imFile);
                file.retry = new DeleRetry(retryTransfer);
                userData.FileData = file;
            }
            uploadArray.Add(file);
            loadFile();
        }

        /// <summary>
        /// 发送音频片段
        /// </summary>
        /// <param name="desConf"></param>
        /// <param name="path"></param>
        public void uploadVoiceClip(Conference.Conf desConf, string path, GARNEMEX_IM_File imFile)
        {
        }

        /// <summary>
        /// The new record keeps the dialog's own file descriptor, so the message sent after upload
        /// carries that descriptor's size and duration.
        /// </summary>
        public void UploadAudio(Conference.Conf desConf, ConferenceDialogAudio userData, string path)
        {
            if (userData == null)
            {
                return;
            }
            ConferenceFile file = userData.FileData;
            if (file == null)
            {
                file = new ConferenceFile(desConf, userData.Handle, path, userData.IMMsgData.stFile);
                file.retry = new DeleRetry(retryTransfer);
                userData.FileData = file;
            }
            uploadArray.Add(file);
            loadFile();
        }

        /// <summary>
        /// P2P picture upload; the record is addressed by account and `ApplyId` instead of a
        /// conference.
        /// </summary>
        public void uploadPicture(string userAccount, int applyId, P2PTalkMsgDialog userData, string path)
        {
            if (userData == null)
            {
                return;
            }
            ConferenceFile file = userData.FileData;
            if (file == null)
            {
                file = new ConferenceFile(userAccount, applyId, userData.Handle, path);
                file.retry = new DeleRetry(retryTransfer);
                userData.FileData = file;
            }
            uploadArray.Add(file);
            loadFile();
        }

        /// <summary>
        /// P2P picture download using the same reuse and queueing rules.
        /// </summary>
        public void downloadPicture(string userAccount, int applyId, P2PTalkMsgDialog userData, GARNEMEX_IM_File m_imFile)
        {
            if (userData == null)
            {
                return;
            }
            ConferenceFile file = userData.FileData;
            if (file == null)
            {
                file = new ConferenceFile(userAccount, applyId, userData.Handle, m_imFile);
                file.retry = new DeleRetry(retryTransfer);
                userData.FileData = file;
            }
            uploadArray.Add(file);
            loadFile();
        }

        /// <summary>
        /// P2P file upload; on completion the message list is sent to `UserAccount`.
        /// </summary>
        public void UploadFile(string userAccount, int applyId, ConferenceDialogFile userData, string path)
        {
            if (userData == null)
            {
                return;
            }
            ConferenceFile file = userData.FileData;
            if (file == null)
            {
                file = new ConferenceFile(userAccount, applyId, userData.Handle, path);
                file.retry = new DeleRetry(retryTransfer);
                userData.FileData = file;
            }
            uploadArray.Add(file);
            loadFile();
        }
        /// <summary>
        /// P2P file download using the account-based download record.
        /// </summary>
        public void DownloadFile(string userAccount, int applyId, ConferenceDialogFile userData, GARNEMEX_IM_File imFile)
        {
            if (userData == null)
            {
                return;
            }
            ConferenceFile file = userData.FileData;
            if (file == null)
            {
                file = new ConferenceFile(userAccount, applyId, userData.Handle, imFile);
                file.retry = new DeleRetry(retryTransfer);
                userData.FileData = file;
            }
            uploadArray.Add(file);
            loadFile();
        }
        /// <summary>
        /// P2P audio upload. It keeps the dialog's descriptor for size and duration, and has no
        /// `ApplyId`.
        /// </summary>
        public void UploadAudio(string userAccount, ConferenceDialogAudio userData, string path)
        {
            if (userData == null)
            {
                return;
            }
            ConferenceFile file = userData.FileData;
            if (file == null)
            {
                file = new ConferenceFile(userAccount, userData.Handle, path, userData.IMMsgData.stFile);
                file.retry = new DeleRetry(retryTransfer);
                userData.FileData = file;
            }
            uploadArray.Add(file);
            loadFile();
        }
        /// <summary>
        /// P2P audio download. `ApplyId` is passed as 0 because this entry point receives none.
        /// </summary>
        public void DownloadAudio(string userAccount, ConferenceDialogAudio userData, GARNEMEX_IM_File imFile)
        {
            if (userData == null)
            {
                return;
            }
            ConferenceFile file = userData.FileData;
            if (file == null)
            {
                file = new ConferenceFile(userAccount, 0, userData.Handle, imFile);
                file.retry = new DeleRetry(retryTransfer);
                userData.FileData = file;
            }
            uploadArray.Add(file);
            loadFile();
        }
    }
}
