/*
 * Builds local download folders for device files and reports FTP download progress for one current
 * transfer. Progress relies on the shared download state: the remote name, the local name, the KB
 * present before a resume and the total size in bytes. clearCurrentDownload resets that state, and
 * setTransferPercent reads it and passes a fraction to m_globalParam.recordDataSheet. Each of the
 * three folder builders picks a Video, Gps, Image or File subfolder from the file extension, under
 * the configured DownloadFileSavePath plus a Device level. They differ in how they get the device
 * label and the date folder. Folder-building failures are logged and become an empty string, which
 * getLocalFolderFromFileName checks.
 */
namespace EvneTra.RecordCheck
{
    using System;
    using System.IO;
    using System.Collections;
    using System.Text.RegularExpressions;

    public class PuFtpList
    {   
        public PuFtpList(MonitorGlobalParam global)
        {
            m_globalParam = global;
            m_downloadingFileName = "";
            m_currentLocalFileName = "";
        }

        /// <summary>
        /// Resets only the current-download state; the SearchRecords list is left as it is.
        /// </summary>
        public void clearPuFtp()
        {
            clearCurrentDownload();
        }

        /// <summary>
        /// With m_totalFileSize back at zero, setTransferPercent reports nothing until a size is
        /// set again.
        /// </summary>
        public void clearCurrentDownload()
        {
            m_downloadingFileName = "";
            m_currentLocalFileName = "";
            m_beforeResumeKb = 0;
            m_totalFileSize = 0;
        }

        /// <summary>
        /// Returns the field's own list, not a copy, so changes made by callers show up here.
        /// </summary>
        public ArrayList SearchRecords
        {
            get
            {
                return m_searchRecord;
            }
        }

		/// <summary>
		/// Returns the remote name of the single tracked download, which is empty after
		/// construction or clearCurrentDownload.
		/// </summary>
		public string currentDownloadingFileName(string puId)
		{
			return m_downloadingFileName;
		}

        public void setTransferPercent(nint hTransfer, float receivedKb, RecordCheckWorkingArea.EmumDownloadProgressType eDType = RecordCheckWorkingArea.EmumDownloadProgressType.DOWNLOAD)
        {
            // Progress is a fraction from 0 to 1: received plus already-resumed KB over total size
            // in KB. Example: 300 received, 200 before resume, total 1048576 bytes gives 500 /
            // 1024 = 0.4883. The total size is converted to fractional KB, and nothing is reported
            // while the total size is unknown.
            if (m_totalFileSize <= 0)
            {
                return;
            }
            float progress = ((receivedKb + m_beforeResumeKb) / (m_totalFileSize / 1024f));
            // Rounded to four decimals, then capped at 1 so the data sheet never gets more than a
            // full download.
            progress = (float)Math.Round(progress, 4);
            if (progress > 1 )
            { 
                progress = 1;
            }
            m_globalParam.recordDataSheet.onFtpDownloadProgress(m_currentLocalFileName, m_downloadingFileName, progress, eDType);
        }

        /// <summary>
        /// Builds the folder from puId and today's local date: save path + "Device\" + puId + "_" +
        /// puId + "\&lt;kind&gt;\" + yyyyMMdd. Example: save path "C:\Save\", puId "PU_7" and a
        /// .dav file give "C:\Save\Device\PU_7_PU_7\Video\" followed by today's date. The save path
        /// is joined with no separator, so it must end in a backslash for this layout to hold.
        /// </summary>
        public string GetLocalSaveDir(string puId, string fullName, bool bToTempDir = false)
        {
            try
            {
                // FileInfo is used only to read the extension; a null name throws here, and the
                // catch turns that into an empty string.
                FileInfo localFile = new FileInfo(fullName);
                string localFolder = String.Empty;
                string deviceName = puId;
                string dir = puId;
                string date = DateTime.Now.ToString("yyyyMMdd");

                if(puId == "NRU_")
                {
                    dir = "NRU_";
                }

                // Extension checks ignore case, so .MKV and .mkv both go to Video; any unlisted
                // extension, or none at all, goes to File.
                string fileExtendName = localFile.Extension;
                string subPath = "Device";
                if (fileExtendName.Equals(".mkv", StringComparison.OrdinalIgnoreCase)
                    || fileExtendName.Equals(".dav", StringComparison.OrdinalIgnoreCase))//视频
                {
                    localFolder = String.Format(@"{0}{4}\{1}_{5}\Video\{3}", m_globalParam.config.DownloadFileSavePath, dir, deviceName, date, subPath, puId);
                }
                else if (fileExtendName.Equals(".gps", StringComparison.OrdinalIgnoreCase))//位置
                {
                    localFolder = String.Format(@"{0}{4}\{1}_{5}\Gps\{3}", m_globalParam.config.DownloadFileSavePath, dir, deviceName, date, subPath, puId);
                }
                else if (fileExtendName.Equals(".jpg", StringComparison.OrdinalIgnoreCase)
                      || fileExtendName.Equals(".jpeg", StringComparison.OrdinalIgnoreCase))//图片
                {
                    localFolder = String.Format(@"{0}{4}\{1}_{5}\Image\{3}", m_globalParam.config.DownloadFileSavePath, dir, deviceName, date, subPath, puId);
                }
                else//其它
                {
                    localFolder = String.Format(@"{0}{4}\{1}_{5}\File\{3}", m_globalParam.config.DownloadFileSavePath, dir, deviceName, date, subPath, puId);
                }
                m_bOpen = bToTempDir;
                return localFolder;
            }            
            catch(Exception ex)
            {
                LogUtility.Logger.Error(String.Format("获取目录失败:{0}", ex.Message));
                return String.Empty;                
            }
        }

        /// <summary>
        /// Same layout and today's date as GetLocalSaveDir, but the first label is the device Name
        /// from the session when GetPuByID finds it. When the lookup fails, the label falls back to
        /// puId and an error is logged. The folder is therefore Name_puId.
        /// </summary>
        public string getLocalPath2(string puId, string fullName, bool bToTempDir = false)
        {
            try
            {
                FileInfo localFile = new FileInfo(fullName);
                string localFolder = String.Empty;
                string deviceName = puId;
                string dir = puId;
                string date = DateTime.Now.ToString("yyyyMMdd");

                SelraRix.CuSession.Pu pu = m_globalParam.garnemexSession.DefaultSession.GetPuByID(puId);
                if (null != pu)
                {
                    dir = pu.Name;
                }
                else
                {
                    LogUtility.Logger.Error("m_globalParam.garnemexSession.DefaultSession.GetPuByID fail " + puId);
                }



                string fileExtendName = localFile.Extension;
                string subPath = "Device";
                if (fileExtendName.Equals(".mkv", StringComparison.OrdinalIgnoreCase)
                    || fileExtendName.Equals(".dav", StringComparison.OrdinalIgnoreCase) )//视频
                {
                    localFolder = String.Format(@"{0}{3}\{1}_{2}\Video\{4}", m_globalParam.config.DownloadFileSavePath, dir, puId, subPath, date);
                }
                else if (fileExtendName.Equals(".gps", StringComparison.OrdinalIgnoreCase))//位置
                {
                    localFolder = String.Format(@"{0}{3}\{1}_{2}\Gps\{4}", m_globalParam.config.DownloadFileSavePath, dir, puId, subPath, date);
                }
                else if (fileExtendName.Equals(".jpg", StringComparison.OrdinalIgnoreCase)
                      || fileExtendName.Equals(".jpeg", StringComparison.OrdinalIgnoreCase))//图片
                {
                    localFolder = String.Format(@"{0}{3}\{1}_{2}\Image\{4}", m_globalParam.config.DownloadFileSavePath, dir, puId, subPath, date);
                }
                else//其它
                {
                    localFolder = String.Format(@"{0}{3}\{1}_{2}\File\{4}", m_globalParam.config.DownloadFileSavePath, dir, puId, subPath, date);
                }
                m_bOpen = bToTempDir;
                return localFolder;
            }
            catch (Exception ex)
            {
                LogUtility.Logger.Error(String.Format("获取目录失败:{0}", ex.Message));
                return String.Empty;
            }
        }

        /// <summary>
        /// Takes the device ID and date from the file name, not from puId or the clock, so the
        /// folder follows the recording's own date. The name must contain PU_&lt;id&gt;_&lt;2-digit
        /// channel&gt;_&lt;8-digit date&gt;_&lt;6-digit time&gt; and an extension. If it does not,
        /// the mismatch is logged and an empty string is returned.
        /// </summary>
        public string getLocalPath(string puId, string fullName, bool bToTempDir = false)
        {
            
            try
            {
                FileInfo localFile = new FileInfo(fullName);
                string ppuPattern = "PU_(?<puid>[0-9,a-z,A-Z,_]{1,})_(?<chanel>[0-9]{2})_(?<date>[0-9]{8})_(?<time>[0-9]{6}).{0,}\\.[a-z,A-Z]*";
                Match m = Regex.Match(localFile.Name, ppuPattern, RegexOptions.None);
                if (!m.Success)
                {
                    LogUtility.Logger.Error("文件名不匹配:" + localFile.Name);
                    return string.Empty;
                }
                // Leading zeros are dropped before the prefix is put back. Example:
                // "PU_0012AB_03_12345678_123456.mkv" gives epuid "PU_12AB" and rawDate "12345678",
                // so the folder ends in "Device\<name>_PU_12AB\Video\12345678".
                string epuid = "PU_" + m.Result("${puid}").TrimStart(new char[] { '0' });
                string rawDate = m.Result("${date}");
                
                string name = epuid;
                // A failed lookup is logged but not fatal; the ID then stands in as the name,
                // giving a folder such as "PU_12AB_PU_12AB".
                SelraRix.CuSession.Pu pu = m_globalParam.garnemexSession.DefaultSession.GetPuByID(epuid);
                if (null != pu)
                {
                    name = pu.Name;
                }
                else
                {
                    LogUtility.Logger.Error("m_globalParam.garnemexSession.DefaultSession.GetPuByID fail " + epuid);
                }

                string localFolder = string.Empty;

                string fileExtendName = localFile.Extension;
                string subPath = "Device";
                if (fileExtendName.Equals(".mkv", StringComparison.OrdinalIgnoreCase)
                    || fileExtendName.Equals(".dav", StringComparison.OrdinalIgnoreCase) )//视频
                {
                    localFolder = String.Format(@"{0}{4}\{1}_{2}\Video\{3}", m_globalParam.config.DownloadFileSavePath, name, epuid, rawDate, subPath);
                }
                else if (fileExtendName.Equals(".gps", StringComparison.OrdinalIgnoreCase))//位置
                {
                    localFolder = String.Format(@"{0}{4}\{1}_{2}\Gps\{3}", m_globalParam.config.DownloadFileSavePath, name, epuid, rawDate, subPath);
                }
                else if (fileExtendName.Equals(".jpg", StringComparison.OrdinalIgnoreCase)
                      || fileExtendName.Equals(".jpeg", StringComparison.OrdinalIgnoreCase))//图片
                {
                    localFolder = String.Format(@"{0}{4}\{1}_{2}\Image\{3}", m_globalParam.config.DownloadFileSavePath, name, epuid, rawDate, subPath);
                }
                else//其它
                {
                    localFolder = String.Format(@"{0}{4}\{1}_{2}\File\{3}", m_globalParam.config.DownloadFileSavePath, name, epuid, rawDate, subPath);
                }
                m_bOpen = bToTempDir;
                return localFolder;
            }
            catch (Exception ex)
            {
                LogUtility.Logger.Error(String.Format("获取目录失败:{0}", ex.Message));
                return String.Empty;
            }
        }

        /// <summary>
        /// Joins the folder from getLocalPath with the file name from ParsePathGetFileName. The
        /// puId argument does not affect the folder, because getLocalPath reads the device from the
        /// name. An empty folder means parsing failed, and empty is returned rather than a bare
        /// file name.
        /// </summary>
        public string getLocalFolderFromFileName(string puId, string fullName)
        {
            string fileName = SelraRix.BVSDKAdapter.ParsePathGetFileName(fullName, -1);
            string localFolder = this.getLocalPath(puId, fullName);

            if (0 == localFolder.Length)
            {
                return "";
            }
            return localFolder + "\\" + fileName;
        }


        MonitorGlobalParam m_globalParam;
        private string m_downloadingFileName;
	    private string m_currentLocalFileName;
        /// <summary>
        /// KB already present before a resumed transfer; it is added to the received KB when
        /// progress is computed.
        /// </summary>
        private int m_beforeResumeKb;
        /// <summary>
        /// Total remote size in bytes, divided by 1024 for KB; zero or less means the size is
        /// unknown.
        /// </summary>
        private Int64 m_totalFileSize;
        private ArrayList m_searchRecord = new ArrayList();
        private bool m_bOpen;
    }

}
