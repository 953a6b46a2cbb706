/*
 * Downloads remote recording files through the SDK's FTP transfer and files them under a local
 * folder tree. DownloadFileThroughNewFtp fills the transfer parameters and derives the local path
 * from the remote name through GetLocalSaveDir. It then opens a transfer with two cached callbacks
 * and a user-data struct. On an immediate failure it releases the parameters and may show a
 * message. OnTransferOpenEvent later receives that struct, reports failure or completion to the
 * left panel and releases the parameters. getLocalSaveDir parses the file name for the unit id and
 * the eight-digit field, picks a category subfolder, and creates it.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using SelraRix;
using static SelraRix.BVSDKAdapter;
using static SelraRix.CuSession;
using static SelraRix.FileTransferNew;
using System.IO;
using System.Text.RegularExpressions;
using static SelraRix.Event;

namespace EvneTra
{
    public class RecordPlayNru
    {
        public enum RecordPlayResult
        {
            OK = 0,
            NO_INTERFACE = 1,
            FAILD = 2,
        }
        private MonitorGlobalParam m_globalParam;
        /// <summary>
        /// Caching the delegates reuses one instance per callback across downloads. Holding them in
        /// fields also keeps them reachable by the garbage collector between calls.
        /// </summary>
        private DeleOpenTransferEvent deleOnTransferOpenEvent;
        private DeleTickTransProgress deleTickTransProgress;
        public RecordPlayNru(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
        }
        public string GetLocalSaveDir(string szFileName)
        {
            // Joins the sorted folder with the file name; when no folder could be built the result
            // is empty.
            string dir = getLocalSaveDir("NRU_", szFileName);
            if (string.IsNullOrEmpty(dir))
                return string.Empty;
            return dir + "\\" + ParsePathGetFileName(szFileName, -1);
        }
		/// <summary>
		/// nruid is used verbatim as the first folder level under the download root.
		/// </summary>
		private string getLocalSaveDir(string nruid, string szFileName)
        {
            FileInfo fi = new FileInfo(szFileName);            
            // The name must contain "PU_", an id of three or more digits, letters, underscores or
            // literal commas, then a two-digit channel, an eight-digit field, a six-digit field, a
            // dot and letters. The id is greedy, so backtracking finds the last split that still
            // fits.
            string pattern = "PU_(?<puid>[0-9,a-z,A-Z,_]{3,})_(?<chanel>[0-9]{2})_(?<date>[0-9]{8})_(?<time>[0-9]{6}).{0,}\\.[a-z,A-Z]*";//匹配文件名格式
            
            Match m = Regex.Match(fi.Name, pattern);
            if (!m.Success)
            {
                LogUtility.Logger.Error("文件名不匹配:" + fi.Name);
                return string.Empty;
            }
            // Leading zeros are trimmed from the id, so "0012AB" becomes "PU_12AB", and that form
            // is used for the unit lookup.
            string puid = "PU_" + m.Result("${puid}").TrimStart('0');
            string date = m.Result("${date}");
            string puName = puid;
            // When the unit is not found, the folder name falls back to the id and an error is
            // logged.
            Pu pu = m_globalParam.garnemexSession.DefaultSession.GetPuByID(puid);
            if (pu != null)
                puName = pu.Name;
            else
                LogUtility.Logger.Error("m_globalParam.garnemexSession.DefaultSession.GetPuByID fail " + puid);
            string dir = string.Empty;
            string extension = fi.Extension;
            string nrud =nruid;
            // Extension checks come before the directory checks, so a .jpg inside a Face directory
            // still goes to Image.
            if (extension.Equals(".mkv", StringComparison.OrdinalIgnoreCase) || extension.Equals(".dav", StringComparison.OrdinalIgnoreCase))
            {
                // DownloadFileSavePath is concatenated directly with the prefix, with no separator
                // inserted, giving root + prefix + name_id\Video\field.
                dir = string.Format(@"{0}{1}\{2}_{3}\Video\{4}", m_globalParam.config.DownloadFileSavePath, nrud, puName, puid, date);
            }
            else if (extension.Equals(".gps", StringComparison.OrdinalIgnoreCase))
            {
                dir = string.Format(@"{0}{1}\{2}_{3}\Gps\{4}", m_globalParam.config.DownloadFileSavePath, nrud, puName, puid, date);
            }
            else if (extension.Equals(".jpg", StringComparison.OrdinalIgnoreCase) || extension.Equals(".jpeg", StringComparison.OrdinalIgnoreCase))
            {
                dir = string.Format(@"{0}{1}\{2}_{3}\Image\{4}", m_globalParam.config.DownloadFileSavePath, nrud, puName, puid, date);
            }
            else if (fi.DirectoryName.Contains("Upload"))
            {
                dir = string.Format(@"{0}{1}\{2}_{3}\Upload\{4}", m_globalParam.config.DownloadFileSavePath, nrud, puName, puid, date);
            }
            //添加保存人脸文件夹
            else if (fi.DirectoryName.Contains("Face"))
            {
                dir = string.Format(@"{0}{1}\{2}_{3}\Face\{4}", m_globalParam.config.DownloadFileSavePath, nrud, puName, puid, date);
            }
            //添加保存快照文件夹
            else if (fi.DirectoryName.Contains("Snapshot"))//将快照放到Snapshot文件夹下
            {
                dir = string.Format(@"{0}{1}\{2}_{3}\Snapshot\{4}", m_globalParam.config.DownloadFileSavePath, nrud, puName, puid, date);
            }
            else //将其他文件放到File文件夹下
            {
                 dir = string.Format(@"{0}{1}\{2}_{3}\File\{4}", m_globalParam.config.DownloadFileSavePath, nrud, puName, puid, date);
            }
            // If creation fails, the user sees the reason and the folder path, and an empty string
            // is returned, which GetLocalSaveDir passes on as empty.
            if (!Directory.Exists(dir))
            {
                try
                {
                    Directory.CreateDirectory(dir);
                }
                catch (UnauthorizedAccessException ex)
                {
                    String reason = MultiLanguage.ConvertString("SHOW_BOX_MSG", "WARING_UN_AUTHORIZED_ACCESS", "没有权限创建文件夹");
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord(reason + dir), CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
                    return String.Empty;
                }
                catch (Exception ex)
                {
                    String reason = MultiLanguage.ConvertString("SHOW_BOX_MSG", "WARING_CREATE_FOLDER_FAIL", "创建文件夹失败");
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord(reason + dir), CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
                    LogUtility.Logger.Exception(string.Format("创建文件夹失败:{0}, {1}", dir, ex.Message));
                    return String.Empty;
                }
            }
            return dir;
        }
        /// <summary>
        /// It is passed to the transfer as object, so it is boxed, and the callback unboxes a copy
        /// of the values present at the call.
        /// </summary>
        private struct RecordPlayNruUserData
        {
            
            public string szPuid;
            public string szLocalPath;
            public string szRemotePath;
            public IntPtr hTransfer;
            public object userData;
        }
        /// <summary>
        /// Returns the SDK code from FileTransferOpen, where success is judged by SUCCEEDED.
        /// </summary>
        internal int DownloadFileThroughNewFtp(string targetId,string puid, string remotePath,bool bIsShowResult)
        {
            GARNEMEX_File_TransferParam transParam = new GARNEMEX_File_TransferParam();
            transParam.hSession = m_globalParam.garnemexSession.DefaultSession.session;
            transParam.szRemoteFilePathName = remotePath;
            string localPath = GetLocalSaveDir(remotePath);
            transParam.szLocalFilePathName = localPath;
            // An empty target id falls back to "NRU_", the same prefix used for the local folder.
            if(targetId == "")
            {
                transParam.szTargetID = "NRU_";
            }
            else
            {
                transParam.szTargetID = targetId;
            }
            transParam.reTransferType = ReTransferType.RETRANSFER_TYPE_FTP;
            if (null == deleOnTransferOpenEvent)
            {
                deleOnTransferOpenEvent = new DeleOpenTransferEvent(this.OnTransferOpenEvent);
            }
            if (null == deleTickTransProgress)
            {
                deleTickTransProgress = new DeleTickTransProgress(this.OnTickTransProgress);
            }
            FileTransferNew fileTrans = m_globalParam.fileTransNew;
            IntPtr hTransfer = IntPtr.Zero;
            RecordPlayNruUserData userData = new RecordPlayNruUserData();
            userData.szPuid = puid;
            userData.szLocalPath = localPath;
            userData.szRemotePath = remotePath;
            userData.userData = transParam;
            // The same two callbacks and this boxed user data come back in OnTransferOpenEvent and
            // OnTickTransProgress.
            int ret = fileTrans.FileTransferOpen(ref userData.hTransfer, transParam, deleOnTransferOpenEvent, deleTickTransProgress, userData);
            if (!SelraRix.BVSDKAdapter.SUCCEEDED(ret))
            {
                // On an unsuccessful open, the parameters are released here. The message is shown
                // only when bIsShowResult is set and the interface object exists.
                transParam.Release();
                if(bIsShowResult && null != m_globalParam && null != m_globalParam.cuToInterface)
                {
                    string reason = MultiLanguage.ConvertString("SHOW_BOX_MSG", "RE_QUERY_FILE_LIST", "下载失败，请重新查询文件列表");
                    reason = string.Format("{0}; iReturnCode: {1}, remotePath:{2},localPath:{3},szTargetID:{4}"
                         , reason, ret.ToString(), transParam.szRemoteFilePathName, transParam.szLocalFilePathName, transParam.szTargetID);
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord(reason), CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
                }
                return ret;
            }
            return ret;
        }
        /// <summary>
        /// 文件传输调用打开接口回调事件
        /// </summary>
        /// <param name="hTransfer"></param>
        /// <param name="iEventCode"></param>
        /// <param name="iResult"></param>
        /// <param name="userData"></param>
        /// <param name="strNruId"></param>
        internal void OnTransferOpenEvent(/*[in]*/ IntPtr hTransfer, /*[in]*/ int iEventCode, /*[in]*/ int iResult, /*[in]*/ object userData, String strNruId)
        {
            // The unboxing cast throws InvalidCastException if userData is not a
            // RecordPlayNruUserData.
            RecordPlayNruUserData recordPlayNruUserData = (RecordPlayNruUserData)userData;
            GARNEMEX_File_TransferParam transParam = (GARNEMEX_File_TransferParam)recordPlayNruUserData.userData;
            switch (iEventCode)
            {
                // At init completion only a nonzero result is acted on, while a successful init
                // waits for the completion event.
                case (int)SelraRix.BVSDKAdapter.Code.GARNEMEX_FILE_EVENT_TRANSFER_INIT_COMPELTE:
                    {
                        if (iResult != 0)
                        {//下载失败处理
                            m_globalParam.recordPlayLeftPanel.onDownloadAGpsFileComplete(iResult == 0, recordPlayNruUserData.szLocalPath, recordPlayNruUserData.szRemotePath, recordPlayNruUserData.szPuid, iEventCode, iResult);
                            transParam.Release();
                        }
                    }
                    break;
                // Both branches report to the left panel with a success flag taken from iResult,
                // then release the parameters, so each finished transfer is released once here.
                case (int)SelraRix.BVSDKAdapter.Code.GARNEMEX_FILE_EVENT_TRANSFER_COMPLETE://表示下载完成
                    {
                        if (iResult == 0)
                        {
                            m_globalParam.recordPlayLeftPanel.onDownloadAGpsFileComplete(iResult == 0, recordPlayNruUserData.szLocalPath, recordPlayNruUserData.szRemotePath, recordPlayNruUserData.szPuid, iEventCode, iResult);
                            transParam.Release();
                        }
                        else
                        {//下载失败处理
                            m_globalParam.recordPlayLeftPanel.onDownloadAGpsFileComplete(iResult == 0, recordPlayNruUserData.szLocalPath, recordPlayNruUserData.szRemotePath, recordPlayNruUserData.szPuid, iEventCode, iResult);
                            transParam.Release();
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// 文件传输回调事件
        /// </summary>
        /// <param name="transferInfo"></param>
        /// <param name="userData"></param>
        public void OnTickTransProgress(/*[in]*/ GARNEMEX_File_TransferInfo transferInfo, /*[in]*/ object userData)
        {
        }
    }
}
