/*
 * Fills a tree with the session's devices and, for the selected device and the chosen day, sends a
 * GPS file search whose answers onGetSearchResponse adds to the file list. A double-click on a
 * file hands it to RecordPlayNru for download, and onDownloadAGpsFileComplete then opens the local
 * copy for playback or reports the failure. Each device node is keyed by the device id and carries
 * its Pu in Tag, which is how onNotifyPu finds nodes and how search and download pick the device.
 * m_playingPu is filled by checkPuGpsExist and emptied only by StopGPSPlay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CuSession;

namespace EvneTra
{
    /// <summary>
    /// Left panel of the record-play page: the session's devices and a day. "Search" asks the
    /// recorders for the GPS files of the selected device and day; double-clicking a file downloads
    /// it (RecordPlayNru) and plays its track (RecordPlay.OpenPlayBackFile). "Open" plays a local
    /// file. The panel keeps which devices have a track playing, so a track is not opened twice.
    /// </summary>
    public class RecordPlayLeftPanel : UserControl
    {
        private MonitorGlobalParam m_globalParam;
        private RecordPlayNru m_recordPlayNru;
        /// <summary>
        /// Device id to device name for each device whose track is in playback; onServerDisconnect
        /// does not clear it.
        /// </summary>
        private Dictionary<string, string> m_playingPu = new Dictionary<string, string>();
        private TreeView treeViewPu;
        private DateTimePicker dateTimePickerDay;
        private Button buttonSearch;
        private Button buttonOpenFile;
        private ListBox listBoxGpsFile;
        private Panel panelTool;
        private OpenFileDialog openFileDialog;

        public RecordPlayLeftPanel(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            m_recordPlayNru = new RecordPlayNru(globalParam);
            treeViewPu = new TreeView();
            treeViewPu.Name = "treeViewPu";
            treeViewPu.Dock = DockStyle.Fill;
            treeViewPu.HideSelection = false;
            listBoxGpsFile = new ListBox();
            listBoxGpsFile.Name = "listBoxGpsFile";
            listBoxGpsFile.Dock = DockStyle.Bottom;
            listBoxGpsFile.Height = 160;
            listBoxGpsFile.DoubleClick += new EventHandler(listBoxGpsFile_DoubleClick);
            dateTimePickerDay = new DateTimePicker();
            dateTimePickerDay.Name = "dateTimePickerDay";
            dateTimePickerDay.Format = DateTimePickerFormat.Short;
            dateTimePickerDay.Dock = DockStyle.Top;
            buttonSearch = new Button();
            buttonSearch.Name = "buttonSearch";
            buttonSearch.Dock = DockStyle.Left;
            buttonSearch.Width = 90;
            buttonSearch.Click += new EventHandler(buttonSearch_Click);
            buttonOpenFile = new Button();
            buttonOpenFile.Name = "buttonOpenFile";
            buttonOpenFile.Dock = DockStyle.Right;
            buttonOpenFile.Width = 90;
            buttonOpenFile.Click += new EventHandler(buttonOpenFile_Click);
            panelTool = new Panel();
            panelTool.Dock = DockStyle.Top;
            panelTool.Height = 28;
            // Search docks to the left and Open to the right of the 28-pixel tool strip.
            panelTool.Controls.Add(buttonSearch);
            panelTool.Controls.Add(buttonOpenFile);
            openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "GPS|*.gps";
            // The Fill tree is added first so that it is laid out last, in the space left by the
            // date picker (top), the tool strip below it and the file list (bottom).
            this.Controls.Add(treeViewPu);
            this.Controls.Add(listBoxGpsFile);
            this.Controls.Add(panelTool);
            this.Controls.Add(dateTimePickerDay);
            ChangeLanguage();
        }

        public void ChangeLanguage()
        {
            buttonSearch.Text = MultiLanguage.ConvertString("RecordPlayLeftPanel", "Search", "检索GPS");
            buttonOpenFile.Text = MultiLanguage.ConvertString("RecordPlayLeftPanel", "Open", "打开文件");
        }

        #region 设备列表
        public void onSessionLoginOk(Session session)
        {
            refreshSession(session);
        }

        public void refreshSession(Session session)
        {
            treeViewPu.BeginUpdate();
            // The tree is rebuilt from scratch each time; nodes use pu.id as key so Nodes.Find in
            // onNotifyPu can locate them.
            treeViewPu.Nodes.Clear();
            if (session != null && session.puList != null)
            {
                foreach (Pu pu in session.puList)
                {
                    TreeNode node = treeViewPu.Nodes.Add(pu.id, pu.Name);
                    node.Tag = pu;
                }
            }
            treeViewPu.EndUpdate();
        }

        public void refreshSessionSearchPUList(Session session, ArrayList puList, bool bFirstResult)
        {
            // The puList and bFirstResult arguments are not used; the tree is rebuilt from the
            // session's full device list.
            refreshSession(session);
        }

        public void onNotifyPu(ArrayList notifyPuList)
        {
            foreach (Pu pu in notifyPuList)
            {
                // Only root nodes are searched, which is where refreshSession puts devices; a
                // notified device that is not in the tree is not added.
                TreeNode[] nodes = treeViewPu.Nodes.Find(pu.id, false);
                if (nodes.Length > 0)
                {
                    nodes[0].Text = pu.Name;
                    nodes[0].Tag = pu;
                }
            }
        }

        public void onServerDisconnect()
        {
            treeViewPu.Nodes.Clear();
            listBoxGpsFile.Items.Clear();
        }
        #endregion

        #region GPS文件
        private void buttonSearch_Click(object sender, EventArgs e)
        {
            // Nothing happens when no node is selected, its Tag is not a Pu, or there is no
            // default session.
            Pu pu = treeViewPu.SelectedNode == null ? null : treeViewPu.SelectedNode.Tag as Pu;
            if (pu == null || m_globalParam.garnemexSession.DefaultSession == null)
            {
                return;
            }
            // The list is cleared before the request; nothing is added here, because
            // onGetSearchResponse adds the files as answers arrive.
            listBoxGpsFile.Items.Clear();
            GARNEMEX_SearchInfo searchInfo = default(GARNEMEX_SearchInfo);
            searchInfo.iPostition = 0;
            // At most 128 results, starting at position 0.
            searchInfo.iCount = 128;
            searchInfo.iType = 1;
            BVSearchLogAdapt.GARNEMEX_Search_FileFilter fileFilter = default(BVSearchLogAdapt.GARNEMEX_Search_FileFilter);
            fileFilter.puID = pu.id;
            fileFilter.iChannelIndex = -1;
            // The range covers the whole chosen day, from 00:00:00 to 23:59:59, with the time of
            // day in the picker dropped by .Date.
            fileFilter.iTimeBegin = SearchFile.getSec(dateTimePickerDay.Value.Date);
            fileFilter.iTimeEnd = SearchFile.getSec(dateTimePickerDay.Value.Date.AddDays(1).AddSeconds(-1));
            fileFilter.iFileType = (int)BVSearchLogAdapt.GARNEMEX_STORAGE_FILE_TYPE.GARNEMEX_STORAGE_FILE_TYPE_GPS;
            SearchFile.SearchOnNru(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, searchInfo, fileFilter, pu.id);
        }

        public void onGetSearchResponse(string szTargetId, BVSearchResponse searchResponse, IntPtr pUserData)
        {
            // With no file info the answer adds nothing and the list stays as it is.
            if (searchResponse.fileInfo == null)
            {
                return;
            }
            foreach (BVSearchLogAdapt.GARNEMEX_Search_FileInfo fileInfo in searchResponse.fileInfo)
            {
                // The extension check ignores case, so ".GPS" files are kept; files of any other
                // type in the answer are dropped.
                if (fileInfo.filePath.EndsWith(".gps", StringComparison.OrdinalIgnoreCase))
                {
                    // The file is fetched from the recorder that holds it (its source id), as the record search does.
                    listBoxGpsFile.Items.Add(new GpsFileItem(fileInfo.sourceID != "" ? fileInfo.sourceID : szTargetId, fileInfo.filePath));
                }
            }
        }

        private void listBoxGpsFile_DoubleClick(object sender, EventArgs e)
        {
            GpsFileItem item = listBoxGpsFile.SelectedItem as GpsFileItem;
            // The device id comes from the tree selection at double-click time, not from the
            // search, and is "" when nothing is selected.
            Pu pu = treeViewPu.SelectedNode == null ? null : treeViewPu.SelectedNode.Tag as Pu;
            if (item == null)
            {
                return;
            }
            m_recordPlayNru.DownloadFileThroughNewFtp(item.targetId, pu == null ? "" : pu.id, item.remotePath, true);
        }

        public void onDownloadAGpsFileComplete(bool bSuccess, string szLocalPath, string szRemotePath, string szPuid, int iEventCode, int iResult)
        {
            // On failure the remote path is shown with the message and nothing is played.
            if (!bSuccess)
            {
                m_globalParam.cuToInterface.showMessageBox(new Event.EventRecord(MultiLanguage.ConvertString("SHOW_BOX_MSG", "DOWNLOAD_FAIL", "下载失败") + " " + szRemotePath), CuToInterface.SHOW_MSG_TYPE.SHOW_WRITE);
                return;
            }
            m_globalParam.recordPlay.OpenPlayBackFile(szLocalPath);
        }

        private void buttonOpenFile_Click(object sender, EventArgs e)
        {
            // A local file is played directly, with no search or download.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                m_globalParam.recordPlay.OpenPlayBackFile(openFileDialog.FileName);
            }
        }

        /// <summary>
        /// True when a track of the file's device already plays (its name in refpuName); otherwise
        /// the device is recorded as playing and false is returned.
        /// </summary>
        public bool checkPuGpsExist(XmlGPS xmlGPS, ref string refpuName)
        {
            // The device id is the key. For example, the first file of device A stores A's name
            // and returns false; a second file of A, before StopGPSPlay(A), returns true with that
            // stored name.
            string puId = xmlGPS.PuID;
            if (m_playingPu.ContainsKey(puId))
            {
                refpuName = m_playingPu[puId];
                return true;
            }
            m_playingPu[puId] = xmlGPS.m_puName;
            return false;
        }

        public void StopGPSPlay(string szPuid)
        {
            // A null id is ignored, and an id that is not playing leaves the dictionary unchanged.
            if (szPuid != null)
            {
                m_playingPu.Remove(szPuid);
            }
        }

        /// <summary>
        /// One entry of the file list: the id of the recorder to download from and the file's path
        /// on it.
        /// </summary>
        private class GpsFileItem
        {
            public string targetId;
            public string remotePath;

            public GpsFileItem(string targetId, string remotePath)
            {
                this.targetId = targetId;
                this.remotePath = remotePath;
            }

            public override string ToString()
            {
                // Backslashes are turned into slashes so a path with either separator shows only
                // its last segment, e.g. "dir\track.gps" shows as "track.gps".
                return System.IO.Path.GetFileName(remotePath.Replace('\\', '/'));
            }
        }
        #endregion
    }
}
