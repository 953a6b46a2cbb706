/*
 * Shows recorded files from three sources in tree views: local disk folders, front-end devices and
 * platform storage. It turns the clicked node, time range and file-type boxes into file searches
 * and downloads. Local records come from scanning File.nfo index files into m_localRecordTree and
 * are pushed to the shared recordDataSheet when a node is selected. Device and platform trees are
 * built from the session PU lists and later patched by onGetPuList and onNotifyPu. Search
 * responses come back through onGetSearchResponse, which filters them by tab and device and pages
 * PU-group queries. Downloads are tracked per remote path in listSearchDownloadTag, whose entries
 * the open, close and progress callbacks update.
 */
using LogUtility;
using spLoginControlLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace EvneTra
{
    public partial class RecordCheckControl : UserControl
    {
        /// <summary>
        /// Shared application state given to the constructor. Sessions, the SDK handle, the record
        /// data sheet, the NRU list, the FTP helpers and the configuration are all reached through
        /// it.
        /// </summary>
        MonitorGlobalParam m_globalParam;

        /// <summary>
        /// Comparers installed as TreeViewNodeSorter in the constructor. The Sort() calls in the
        /// refresh methods order the local, device and platform trees with them.
        /// </summary>
        RecordCheckTreeNodeSort.LocalTreeNodeSort m_localTreeNodeSort;
        RecordCheckTreeNodeSort.DeviceRecordTreeNodeSort m_deviceRecordSort;
        RecordCheckTreeNodeSort.RemoteRecordTreeNodeSort m_remoteRecordSort;

        /// <summary>
        /// Indexes into imageListEquipmentIcon, in its key order: 0 PU, 1 channel, 2 server, 3 PU
        /// offline, 4 channel offline. Channel icons are computed as the PU icon plus one: an
        /// online PU (0) gives channel icon 1, and an offline PU (3) gives 4. Reordering the image
        /// list breaks that pairing.
        /// </summary>
        public const int PU_IMAGE_INDEX = 0;
        public const int CHANNEL_IMAGE_INDEX = 1;
        const int SERVER_IMAGE_INDEX = 2;
        const int PU_OFFLINE_IMAGE_INDEX = 3;
        const int CHANNEL_OFFLINE_IMAGE_INDEX = 4;

        /// <summary>
        /// ArrayList of LocalPuRecord, each holding LocalChannelRecord entries that hold
        /// LocalFileRecord entries. addRecord fills it, refreshLocalEquipmentList rebuilds it, and
        /// treeViewLocalRecord is drawn from it.
        /// </summary>
        private ArrayList m_localRecordTree;
        /// <summary>
        /// TreeNode.Level values in treeViewLocalRecord: roots are PUs and their children are
        /// channels. Local nodes carry no RemoteNodeType tag, so the local AfterSelect handler
        /// tells them apart by level.
        /// </summary>
        const int PU_LEVEL = 0;
        const int CHANNEL_LEVEL = 1;

        /// <summary>
        /// The last node clicked in the platform and device trees, set by their NodeMouseClick
        /// handlers. CurrentPuId, CurrentChannelInex and currentDownloadingFileName cast their Tag,
        /// so they expect a click on the matching tab first. The search menu items return early
        /// while these are null.
        /// </summary>
        private TreeNode m_currentRemoteNode;
        private TreeNode m_currentDeviceNode;

        /// <summary>
        /// Download tags whose FileTransferOpen call succeeded. The open and close callbacks find a
        /// tag here by transfer handle, and fileIsDownloading and StopNewDownload find one by
        /// remote path. A successful close removes the entry.
        /// </summary>
        private System.Collections.Generic.List<SearchDownloadTag> listSearchDownloadTag;
        /// <summary>
        /// Delegates created once in DownloadFileThroughNewFtp and reused for every transfer.
        /// Because they live in fields, this control keeps a reference to the same instances it
        /// passes to FileTransferOpen.
        /// </summary>
        private SelraRix.FileTransferNew.DeleOpenTransferEvent deleOnTransferOpenEvent;
        private SelraRix.FileTransferNew.DeleTickTransProgress deleTickTransProgress;
        /// <summary>
        /// Per-file download state. It is passed as userData to FileTransferOpen and comes back as
        /// the object in OnTickTransProgress, so progress is written straight into it.
        /// </summary>
        private class SearchDownloadTag
        {
            /// <summary>
            /// In this code onOpenTransfer sets DOWNLOADING and onCloseTransfer sets DOWNLOADED.
            /// fileIsDownloading counts only DOWNLOADING as a running download.
            /// </summary>
            public enum DownLoadStatus
            {
                TRY_DOWNLPAD = 0,
                TRY_DOWNLPAD_FAILD = 1,
                DOWNLOADING = 2,
                DOWNLOADED = 3,
                TRANS_CLOSE_WITH_NOT_OVER = 4
            }
            public IntPtr hTransfer;         //操作句柄
            public string szRemotePath;      //要下载的文件在远端的路径 SzFile
            public string szLocalPath;       //要下载的文件在本地的路径 SzPath
            public DownLoadStatus downloadStatus;       //下载状态
            public float iPercentage;        //下载的进度百分比 fPercentage
            public string szPuid;
            /// <summary>
            /// Holds the target finally sent to FileTransferOpen. On the platform tab this can be
            /// the selected row's sourceID instead of the caller's target.
            /// </summary>
            public string szTargetId;
            public string szFileName;
            /// <summary>
            /// Set by StopNewDownload so that onCloseTransfer treats the failed close as a user
            /// stop and shows no failure box. onCloseTransfer clears it again, and each new
            /// download resets it.
            /// </summary>
            public bool bIsManualStop;
            public float fTotalSize;
            /// <summary>
            /// A target id beginning with "NRU_" marks a platform record. Any other id, such as one
            /// beginning "PU_" or "UA_", counts as a device record.
            /// </summary>
            public RecordCheckWorkingArea.RecordType m_type
            {
                get
                {
                    if (szTargetId.StartsWith("NRU_"))
                        return RecordCheckWorkingArea.RecordType.Remote;
                    return RecordCheckWorkingArea.RecordType.Device;
                }
            }
        }
        /// <summary>
        /// The two heights of groupBoxAdvancedQuery: 0 hides its contents and 152 matches its
        /// designer height.
        /// </summary>
        const int innormalHeight = 0;
        const int normalHeight = 152;
        /// <summary>
        /// Starts the control with the advanced query box collapsed, because the setter maps true
        /// to innormalHeight.
        /// </summary>
        public void initialSize()
        {
            isAdvancedQueryDisplay = true;
        }
        /// <summary>
        /// Write-only switch for the advanced query box. True sets height 0 and the expand-down
        /// arrow, and false sets height 152 and the collapse-up arrow. The value is kept in
        /// _bIsAdvancedQueryDisplay because there is no getter for buttonCollapse_Click to read.
        /// resizeTabControl then moves everything below.
        /// </summary>
        bool isAdvancedQueryDisplay
        {
            set
            {
                groupBoxAdvancedQuery.Height = value ? innormalHeight : normalHeight;
                _bIsAdvancedQueryDisplay = value;
                if (value)
                {
                    buttonCollapse.Image = Properties.Resources.Arrow_Expand_down_8;
                }
                else
                {
                    buttonCollapse.Image = Properties.Resources.Arrow_Collapse_up_8;
                }
                resizeTabControl();
            }
        }
        /// <summary>
        /// Stacks buttonCollapse under both group boxes, then puts the tab control 6 pixels under
        /// the button and stretches it to 10 pixels above the bottom. With groupBox1 at 118, the
        /// box collapsed (0), a 13-pixel button and a 492-pixel control, the tab control's Top is
        /// 118+0+13+6 = 137 and its Height is 492-137-10 = 345. With the box open (152), Top is 289
        /// and Height is 193.
        /// </summary>
        private void resizeTabControl()
        {
            buttonCollapse.Top = groupBox1.Height + groupBoxAdvancedQuery.Height;

            tabControl.Top = groupBox1.Height + groupBoxAdvancedQuery.Height + buttonCollapse.Height + 6;
            tabControl.Height = this.Height - tabControl.Top - 10;//加一个间隔距离10
        }

        /// <summary>
        /// Flips the stored state. Going through the setter also swaps the arrow image and re-lays
        /// out the tab control.
        /// </summary>
        private void buttonCollapse_Click(object sender, EventArgs e)
        {
            isAdvancedQueryDisplay = !_bIsAdvancedQueryDisplay;
        }
        /// <summary>
        /// Starts true, matching what initialSize writes, so the first click writes false and opens
        /// the box.
        /// </summary>
        bool _bIsAdvancedQueryDisplay = true;
        
        /// <summary>
        /// m_globalParam and the local record list are set before InitializeComponent, and the tree
        /// sorters are installed only after it, because the controls do not exist until then.
        /// </summary>
        public RecordCheckControl(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            m_localRecordTree = new ArrayList();

            InitializeComponent();

            // The search box first targets the local tree because the local tab is the selected
            // page at start. tabControl_Selected retargets it on every tab change.
            searchTree_RecordCheck.SetTree(treeViewLocalRecord, false);
            searchTree_RecordCheck.SetGlobalParam(m_globalParam);
            searchTree_RecordCheck.SetSearchServer(true);
            // Moves the begin picker one day back. This raises ValueChanged, so checkBeginTime
            // runs and, with the period box unchecked, sets the end picker to now. The default
            // range is therefore the last 24 hours.
            dateTimePickerBegin.Value = dateTimePickerBegin.Value.AddDays(-1);
            m_localTreeNodeSort = new RecordCheckTreeNodeSort.LocalTreeNodeSort();
            this.treeViewLocalRecord.TreeViewNodeSorter = m_localTreeNodeSort;

            m_deviceRecordSort = new RecordCheckTreeNodeSort.DeviceRecordTreeNodeSort();
            this.treeView_DeviceRecord.TreeViewNodeSorter = m_deviceRecordSort;

            m_remoteRecordSort = new RecordCheckTreeNodeSort.RemoteRecordTreeNodeSort();
            this.treeView_RemoteRecord.TreeViewNodeSorter = m_remoteRecordSort;
            // Creates the download tag list and registers searchRecords as the record cache
            // callback, before any search or download can start.
            SearchDownInit();

            initialSize();

            // Writes the backing field directly, so the CurrentSearchFilterType setter and its
            // panelIsEnable call on the data sheet are skipped during construction.
            m_CurrentSearchFilterType = SearchFilterType.SearchFilterType_Other;

            cbxPUGroup.SetInputType();

            treeViewUARecord.TreeViewNodeSorter = new TreePersonnalListSort();
            treeViewUserRecord.TreeViewNodeSorter = new TreePersonnalListSort();

            m_UAList = new ArrayList();
        }

        /// <summary>
        /// onGetSearchResponse enables the filter button when results arrive and disables it again
        /// when a response has no files.
        /// </summary>
        public void enable_buttonFilter(bool bEnable)
        {
            this.buttonSearchRecord.Enabled = bEnable;
        }

        /// <summary>
        /// Enabling period mode turns on the end picker. If its date is earlier than the begin date
        /// and its calendar is not open, the end picker is pulled up to the begin value. Turning
        /// period mode off only disables the picker; EndDate then returns now.
        /// </summary>
        private void checkBoxDatePeriodEnable_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxDatePeriodEnable.Checked)
            {
                dateTimePickerEnd.Enabled = true;
                if (dateTimePickerEnd.Value.Date < dateTimePickerBegin.Value.Date && m_bDateTimePickerEnd_CloseUp)
                {
                    dateTimePickerEnd.Value = dateTimePickerBegin.Value;
                }
            }
            else
            {
                dateTimePickerEnd.Enabled = false;
            }
        }

        /// <summary>
        /// Rescans local record folders and rebuilds the local tree, then clears the NRU list state
        /// so that platform data is fetched afresh.
        /// </summary>
        public void refreshEquipmentList()
        {
            refreshLocalEquipmentList();
            m_globalParam.nruList.clearAfterSwitch();
        }

        /// <summary>
        /// Returns "(user name)" for a PU that matches a UA entry, or "" otherwise. The part of the
        /// id after its first three characters must equal the UA id's part after three characters,
        /// and the device names must be equal. Example: id "PU_1234" with name "Car" and a UA entry
        /// with szDevID "UA_1234", szDevName "Car" and user "U1" gives "(U1)".
        /// </summary>
        private string UADeviceName(string id, string name)
        {
            // Ids of fewer than four characters have no code after the three-character prefix, so
            // they can never match.
            if (id.Length < 4)
            {
                return "";
            }
            string cameraCode = id.Substring(3, id.Length - 3);
            for (int i = 0; i < m_globalParam.garnemexSession.UAList.Count; ++i)
            {
                SelraRix.GARNEMEX_Search_UAInfo uaInfo = (SelraRix.GARNEMEX_Search_UAInfo)(m_globalParam.garnemexSession.UAList[i]);
                // A UA entry with no device name is given this PU's name, cut before its last "(",
                // before it is compared, so an earlier "(user)" suffix does not take part.
                if (uaInfo.szDevName == "")
                {
                    if (name.Contains("("))
                    {
                        uaInfo.szDevName = name.Substring(0, name.LastIndexOf("("));
                    }
                    else
                    {
                        uaInfo.szDevName = name;
                    }
                }
                if (uaInfo.szDevID.Length >= 4)
                {
                    string tempCode = uaInfo.szDevID.Substring(3, uaInfo.szDevID.Length - 3);
                    // Code and device name must both match. The code is compared under the current
                    // culture.
                    if (String.Equals(cameraCode, tempCode, StringComparison.CurrentCulture) && uaInfo.szDevName == name)
                    {
                        return "(" + uaInfo.szUserName + ")";
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// 刷新前端存储设备列表
        /// </summary>
        private void refreshDeviceEquipmentList()
        {
            // Without a session list the method returns at once and leaves the existing device
            // tree as it is.
            if (this.m_globalParam.garnemexSession.SessionList == null)
                return;

            treeView_DeviceRecord.Nodes.Clear();
            for (int index = 0; index < m_globalParam.garnemexSession.SessionList.Count; index++)
            {
                SelraRix.CuSession.Session sess = (SelraRix.CuSession.Session)m_globalParam.garnemexSession.SessionList[index];
                TreeNode node = createSessionNode(sess);
                if (sess.puList != null)
                {
                    for (int i = 0; i < sess.puList.Count; i++)
                    {
                        SelraRix.CuSession.Pu pu = (SelraRix.CuSession.Pu)sess.puList[i];
                        // Online PUs get the "(user)" suffix appended to pu.Name itself, and
                        // createDeviceRecord_PuNode then shows that name. Offline PUs are skipped
                        // entirely on the device tab.
                        if (pu.onlineStatus)
                        {
                            string uaSuffix = UADeviceName(pu.id, pu.Name);
                            if (!uaSuffix.Equals(""))
                            {
                                pu.Name += uaSuffix;
                            }
                        }
                        if (!pu.onlineStatus)
                            continue;

                        node.Nodes.Add(createDeviceRecord_PuNode(pu));
                    }

                    // A session node is added whenever its puList exists, even if none of its PUs
                    // are online and the node ends up with no children.
                    this.treeView_DeviceRecord.Nodes.Add(node);
                }
            }
            this.treeView_DeviceRecord.Sort();
        }

        bool m_bDateTimePicker_CloseUp = true;
        bool m_bDateTimePickerEnd_CloseUp = true;
        /// <summary>
        /// 刷新平台存储设备列表
        /// </summary>
        public void refreshRemoteEquipmentList()
        {
            // Rebuilds the platform tree from the session list. Unlike the device tab, it keeps
            // offline PUs, so recordings of devices that are offline now can still be searched.
            if (this.m_globalParam.garnemexSession.SessionList == null)
                return;

            treeView_RemoteRecord.Nodes.Clear();
            for (int index = 0; index < this.m_globalParam.garnemexSession.SessionList.Count; ++index)
            {
                SelraRix.CuSession.Session sess = (SelraRix.CuSession.Session)m_globalParam.garnemexSession.SessionList[index];
                TreeNode node = createSessionNode(sess);
                if (sess.puList != null)
                {
                    // Online PUs are inserted in list order at the front and offline ones are
                    // appended. For [A offline, B online, C online, D offline] the children become
                    // B, C, A, D before Sort applies m_remoteRecordSort.
                    int posInsertPu = 0;
                    for (int i = 0; i < sess.puList.Count; i++)
                    {
                        SelraRix.CuSession.Pu pu = (SelraRix.CuSession.Pu)sess.puList[i];
                        if (pu.onlineStatus)
                        {
                            string uaSuffix = UADeviceName(pu.id, pu.Name);
                            if (!uaSuffix.Equals(""))
                            {
                                pu.Name += uaSuffix;
                            }
                        }

                        if (pu.onlineStatus)
                            node.Nodes.Insert(posInsertPu++, createRemoteRecord_PuNode(pu));
                        else
                            node.Nodes.Add(createRemoteRecord_PuNode(pu));
                    }
                    this.treeView_RemoteRecord.Nodes.Add(node);
                }
            }
            // Sorting is done once after all sessions are added, and then only the first root is
            // expanded.
            this.treeView_RemoteRecord.Sort();
            if (treeView_RemoteRecord.Nodes.Count > 0)
            {
                treeView_RemoteRecord.Nodes[0].Expand();
            }
        }

        /// <summary>
        /// Builds a root node for a session. Name holds the session name, which
        /// getDeviceRecord_SessionNode and getRemoteRecord_SessionNode later match on. Text holds
        /// the alias and Tag holds RemoteNodeType.Session.
        /// </summary>
        private TreeNode createSessionNode(SelraRix.CuSession.Session ss)
        {
            TreeNode sessNode = new TreeNode();
            sessNode.Name = ss.Name;
            sessNode.Text = ss.Alias;
            sessNode.Tag = RemoteNodeType.Session;
            // A new TreeNode starts with ImageIndex -1, so this branch runs and gives the server
            // icon (2).
            if (sessNode.ImageIndex != SERVER_IMAGE_INDEX)
            {
                sessNode.SelectedImageIndex = sessNode.ImageIndex = SERVER_IMAGE_INDEX;
            }
            return sessNode;
        }

        /// <summary>
        /// Builds a device-tab PU node with one child per channel. The PU name and code go into the
        /// "[|]" text that the DrawNode handlers split. The RemoteNodeType tags and the VTDU
        /// context menu lead a right-click to toolStripMenuItemPuSeaarch_Click.
        /// </summary>
        private TreeNode createDeviceRecord_PuNode(SelraRix.CuSession.Pu pu)
        {
            TreeNodeInType puNode = new TreeNodeInType(TreeNodeInType.Type.Pu);
            puNode.Name = pu.id;
            // The code shown is the second underscore-separated part of the id. "PU_1234_A" shows
            // "1234", and an id without "_", such as "ABC", shows whole.
            string[] puIdArray = pu.id.Split('_');
            string puCode = string.Empty;
            if (puIdArray.Length < 2)
            {
                puCode = pu.id;
            }
            else
            {
                puCode = puIdArray[1];
            }
            // Example: name "Car" and code "1234" give "Car[|](1234)". The draw handlers print
            // "Car" in black and "(1234)" in gray after it.
            puNode.Text = string.Format("{0}[|]({1})", pu.Name, puCode);
            puNode.Online = pu.onlineStatus ? 1 : 0;
            if (pu.onlineStatus)
                puNode.SelectedImageIndex = puNode.ImageIndex = PU_IMAGE_INDEX;
            else
                puNode.SelectedImageIndex = puNode.ImageIndex = PU_OFFLINE_IMAGE_INDEX;

            foreach (SelraRix.CuSession.Channel ch in pu.channel.deviceInfo)
            {
                // Channels numbered 65536 or higher are not listed.
                if (ch.channelNo >= 65536)
                    continue;

                TreeNodeInType channelNode = new TreeNodeInType(TreeNodeInType.Type.Channel);
                channelNode.Tag = RemoteNodeType.Channel;
                // The channel number is also stored as the node Name; CurrentChannelInex parses it
                // back from there.
                channelNode.ChannelNo = ch.channelNo;
                channelNode.Name = ch.channelNo.ToString();
                channelNode.Text = ch.channelName;
                // Channel icon = PU icon + 1: online 0 → 1, offline 3 → 4.
                channelNode.ImageIndex = channelNode.SelectedImageIndex = (puNode.SelectedImageIndex + 1);
                channelNode.ContextMenuStrip = contextMenuStripVTDU;

                puNode.Nodes.Add(channelNode);
            }
            puNode.ContextMenuStrip = contextMenuStripVTDU;
            // The Tag is set last. CurrentPuId and CurrentChannelInex cast it to RemoteNodeType,
            // so every node they can see needs one.
            puNode.Tag = RemoteNodeType.Pu;
            return puNode;
        }

        /// <summary>
        /// Same construction as createDeviceRecord_PuNode for the platform tree. The difference is
        /// contextMenuStripNru, whose item runs toolStripMenuItemSearchNru_Click and searches the
        /// NRU instead of the device.
        /// </summary>
        private TreeNode createRemoteRecord_PuNode(SelraRix.CuSession.Pu pu)
        {
            TreeNodeInType puNode = new TreeNodeInType(TreeNodeInType.Type.Pu);
            puNode.Name = pu.id;
            string[] puIdArray = pu.id.Split('_');
            string puCode = string.Empty;
            if (puIdArray.Length < 2)
            {
                puCode = pu.id;
            }
            else
            {
                puCode = puIdArray[1];
            }

            puNode.Text = string.Format("{0}[|]({1})", pu.Name, puCode);
            puNode.Online = pu.onlineStatus ? 1 : 0;

            if (pu.onlineStatus)
                puNode.SelectedImageIndex = puNode.ImageIndex = PU_IMAGE_INDEX;
            else
                puNode.SelectedImageIndex = puNode.ImageIndex = PU_OFFLINE_IMAGE_INDEX;

            foreach (SelraRix.CuSession.Channel ch in pu.channel.deviceInfo)
            {
                if (ch.channelNo >= 65536)    //pc端屏蔽多码流
                    continue;

                TreeNodeInType channelNode = new TreeNodeInType(TreeNodeInType.Type.Channel);
                channelNode.Tag = RemoteNodeType.Channel;
                channelNode.ChannelNo = ch.channelNo;
                channelNode.Name = ch.channelNo.ToString();
                channelNode.Text = ch.channelName;
                channelNode.ImageIndex = channelNode.SelectedImageIndex = (puNode.SelectedImageIndex + 1);
                channelNode.ContextMenuStrip = contextMenuStripNru;

                puNode.Nodes.Add(channelNode);
            }
            puNode.ContextMenuStrip = contextMenuStripNru;
            puNode.Tag = RemoteNodeType.Pu;
            return puNode;
        }

        /// <summary>
        /// Runs when the begin value changes and again when its calendar closes. In single-day mode
        /// it first moves the end picker to now, then rejects a begin date later than the end date.
        /// </summary>
        private void checkBeginTime()
        {
            if (!checkBoxDatePeriodEnable.Checked)
                dateTimePickerEnd.Value = DateTime.Now;
            
            // Only calendar dates are compared here, so begin at 10:00 and end at 08:00 on the
            // same day pass. checkEndTime compares full times instead.
            if (dateTimePickerBegin.Value.Date > dateTimePickerEnd.Value.Date)
            {
                string errorMsg = SelraRix.MultiLanguage.ConvertString("SHOW_BOX_MSG", "ENDTIME_BEFOUR_STARTTIME", "开始时间不能在结束时间之后");
                // While the calendar is open the flag is false, so no box or correction happens
                // mid-selection. dateTimePicker_CloseUp sets the flag and runs this check again.
                if (m_bDateTimePicker_CloseUp)
                {
                    SelraRix.CuToInterface.showWinMsgBox(errorMsg, MessageBoxIcon.Error, MessageBoxButtons.OK);
                    // Setting Value raises ValueChanged again, but the dates are now equal, so the
                    // second call does nothing.
                    dateTimePickerBegin.Value = dateTimePickerEnd.Value;
                }
            }
        }

        /// <summary>
        /// Compares full date-times. An end time earlier than begin, even on the same day, shows
        /// the error and copies the begin value into the end picker, unless the end calendar is
        /// open.
        /// </summary>
        void checkEndTime()
        {
            if (dateTimePickerEnd.Value < dateTimePickerBegin.Value)
            {
                string errorMsg = SelraRix.MultiLanguage.ConvertString("SHOW_BOX_MSG", "ENDTIME_BEFOUR_STARTTIME", "开始时间不能在结束时间之后");
                if (m_bDateTimePickerEnd_CloseUp)
                {
                    SelraRix.CuToInterface.showWinMsgBox(errorMsg, MessageBoxIcon.Error, MessageBoxButtons.OK);
                    dateTimePickerEnd.Value = dateTimePickerBegin.Value;
                }
            }
        }

        private void dateTimePickerEnd_ValueChanged(object sender, EventArgs e)
        {
            checkEndTime();
        }

        private void dateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            checkBeginTime();
        }

        /// <summary>
        /// Each change of the top-level tab clears the result sheet and page number and resets the
        /// NRU list. The search box is then pointed at the tree of the page shown and that tree is
        /// refreshed. For the nested device and platform tabs, the inner page's current selection
        /// decides which tree is used.
        /// </summary>
        private void tabControl_Selected(object sender, TabControlEventArgs e)
        {
            m_globalParam.recordDataSheet.clearDataSheet();
            m_globalParam.recordDataSheet.resetPageNumber();
            m_globalParam.nruList.clearAfterSwitch();

            if (tabControl.SelectedTab == tabPageLocalRecord)
            {
                searchTree_RecordCheck.SetTree(treeViewLocalRecord, false);
                refreshLocalEquipmentList();
            }
            else if (tabControl.SelectedTab == tabPage_DeviceRecord)
            {
                if (tabControlDeviceRecord.SelectedTab == tabPagePU)
                {
                    searchTree_RecordCheck.SetTree(treeView_DeviceRecord, false);
                    refreshDeviceEquipmentList();
                    toolStripMenuItemPlatformSearchAll.Visible = false;
                }
                else if (tabControlDeviceRecord.SelectedTab == tabPageUA)
                {
                    searchTree_RecordCheck.SetTree(treeViewUARecord, true);
                    ShowOnlineUAList();
                }
            }
            else if (tabControl.SelectedTab == tabPage_RemoteRecord)
            {
                if (tabControlRemoteRecord.SelectedTab == tabPageRemotePU)
                {
                    searchTree_RecordCheck.SetTree(treeView_RemoteRecord, false);
                    // The NRU list is requested before the platform tree is rebuilt from the
                    // session PU lists.
                    m_globalParam.nruList.getNruList();
                    refreshRemoteEquipmentList();
                }
                else if (tabControlRemoteRecord.SelectedTab == tabPageRemoteUser)
                {
                    searchTree_RecordCheck.SetTree(treeViewUserRecord, true);
                    ShowUserList();
                }
            }
        }

        /// <summary>
        /// Clears the local record model and rescans both configured folders, then redraws the
        /// tree. When the two paths are equal the folder is scanned once; addRecord's path check
        /// would also drop repeats.
        /// </summary>
        private void refreshLocalEquipmentList()
        {
            if (m_localRecordTree.Count != 0)
            {
                m_localRecordTree.Clear();
            }

            string path = m_globalParam.config.LocalRecordPath;
            string path2 = m_globalParam.config.DefaultCaptureRoot;
            scanFileFolder(path);
            if (!path.Equals(path2))
            {
                scanFileFolder(path2);
            }
            refreshLocalRecordTree();
        }
        /// <summary>
        /// 刷新本地存储设备列表
        /// </summary>
        private void refreshLocalRecordTree()
        {
            // The tree is rebuilt from m_localRecordTree in full. PU nodes get no Tag, and channel
            // nodes get their channel number as an int Tag.
            this.treeViewLocalRecord.Nodes.Clear();//清空所有节点
            for (int index = 0; index < m_localRecordTree.Count; ++index)
            {
                LocalPuRecord localPuRecord = (LocalPuRecord)m_localRecordTree[index];
                //设备名称+ID
                TreeNode puNode = new TreeNode();
                puNode.Name = localPuRecord.puId;
                string[] puIdArray = localPuRecord.puId.Split('_');
                string puCode = string.Empty;
                if (puIdArray.Length < 2)
                {
                    puCode = localPuRecord.puId;
                }
                else
                {
                    puCode = puIdArray[1];
                }
                // Uses the same "name[|](code)" text as the remote trees. The two select handlers
                // rebuild this string to find the matching LocalPuRecord again.
                puNode.Text = string.Format("{0}[|]({1})", localPuRecord.puName, puCode);
                if (puNode.ImageIndex != PU_IMAGE_INDEX)
                {
                    puNode.SelectedImageIndex = puNode.ImageIndex = PU_IMAGE_INDEX;
                }

                this.treeViewLocalRecord.Nodes.Add(puNode);
                for (int index2 = 0; index2 < localPuRecord.channel.Count; ++index2)
                {
                    LocalChannelRecord localChannel = (LocalChannelRecord)localPuRecord.channel[index2];
                    TreeNode channelNode = new TreeNode();
                    channelNode.Name = localChannel.channelNo.ToString();
                    channelNode.Text = localChannel.channelName;
                    channelNode.Tag = localChannel.channelNo;
                    if (channelNode.ImageIndex != CHANNEL_IMAGE_INDEX)
                    {
                        channelNode.SelectedImageIndex = channelNode.ImageIndex = CHANNEL_IMAGE_INDEX;
                    }
                    puNode.Nodes.Add(channelNode);
                }
            }
            treeViewLocalRecord.Sort();
        }

        /// <summary>
        /// Reads File.nfo in each direct subfolder of path and passes every line to addRecord. An
        /// empty path returns at once.
        /// </summary>
        private void scanFileFolder(string path)
        {
            if (path.Length <= 0)
            {
                return;
            }
            // Any exception, such as a missing folder, no access or a line addRecord cannot parse,
            // ends the scan of this path silently. Records added before it stay.
            try
            {
                DirectoryInfo theFolder = new DirectoryInfo(path);
                DirectoryInfo[] subFiles = theFolder.GetDirectories();

                foreach (DirectoryInfo subDir in subFiles)
                {
                    if (File.Exists(subDir.FullName + "\\File.nfo"))
                    {
                        using (StreamReader srFile = new StreamReader(subDir.FullName + "\\File.nfo"))
                        {
                            string lineStr = "";
                            while ((lineStr = srFile.ReadLine()) != null)
                            {
                                // Lines holding "Version=" are header lines and are not records.
                                if (lineStr.Contains("Version="))
                                {
                                    continue;
                                }
                                addRecord(subDir, lineStr);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Parses one index line, split by gsLogContentSplitter, into a LocalFileRecord and files
        /// it under its PU and channel. Fields used: [2] PU id, [3] PU name, [4] channel number,
        /// [5] channel name, [6] reason, [7] file name, [8] begin, [9] end or "##".
        /// </summary>
        private void addRecord(DirectoryInfo fileDir, string fileInfo)
        {
            string[] strSplit = new string[] { SelraRix.GlobalConst.gsLogContentSplitter };
            string[] resultStrArray = fileInfo.Split(strSplit, StringSplitOptions.None);
            // Lines with fewer than ten fields are dropped, because index 9 is read below.
            if (resultStrArray.Length < 10)
            {
                return;
            }

            string puName = resultStrArray[3];
            int channelNo = -1;
            try
            {
                // A channel number that does not parse stays -1, and the record is still filed
                // under channel -1.
                channelNo = int.Parse(resultStrArray[4]);
            }
            catch
            {

            }

            string puId = resultStrArray[2];
            string channelName = resultStrArray[5];
            string reason = resultStrArray[6];
            string fileName = resultStrArray[7];
            fileName = fileName.Replace("\0", "");//文件名称如果带"\0"，Nfo文件中对应的内容就会被替换为""

            LocalFileRecord localFileRecord;
            localFileRecord = new LocalFileRecord();
            localFileRecord.reason = reason;
            localFileRecord.filePath = fileDir.FullName + "\\" + fileName;
            // Files listed in the index but no longer in the folder are skipped.
            if (File.Exists(localFileRecord.filePath) != true)
            {
                return;
            }
            FileInfo fi = new FileInfo(localFileRecord.filePath);
            // Size is kept in megabytes: 5,242,880 bytes gives 5.0.
            localFileRecord.FileSize = (float)fi.Length / 1024f / 1024f;
            // Extensions are compared exactly and case-sensitively. An extension that matches none
            // leaves fileType at its default, VIDEO (0).
            if (fi.Extension.Equals(".mkv") || fi.Extension.Equals(".dav"))
            {
                localFileRecord.fileType = FileType.VIDEO;
            }
            else if (fi.Extension.Equals(".jpg"))
            {
                localFileRecord.fileType = FileType.FIGURE;
            }
            else if (fi.Extension.Equals(".gps"))
            {
                localFileRecord.fileType = FileType.GPS;
            }
            else if (fi.Extension.Equals(".AAC"))
            {
                localFileRecord.fileType = FileType.AUDIO;
            }
            else if (fi.Extension.Equals(".txt"))
            {
                localFileRecord.fileType = FileType.LOG;
            }

            localFileRecord.beginTime = DateTime.Parse(resultStrArray[8]);
            // "##" marks a record with no end time, which keeps endTime at default(DateTime).
            if (!resultStrArray[9].Equals("##"))
            {
                localFileRecord.endTime = DateTime.Parse(resultStrArray[9]);
            }

            // A PU must match on both id and name, and a channel on both name and number. A match
            // with a different name therefore starts a new PU or channel entry.
            foreach (LocalPuRecord puRecord in m_localRecordTree)
            {
                if (puRecord.puId.Equals(puId) && puRecord.puName.Equals(puName))
                {
                    foreach (LocalChannelRecord channelRecord in puRecord.channel)
                    {
                        if (channelRecord.channelName.Equals(channelName) && channelRecord.channelNo == channelNo)
                        {
                            foreach (LocalFileRecord fileReocrd in channelRecord.record)
                            {
                                // A file path already filed under this channel is not added twice.
                                if (fileReocrd.filePath.Equals(localFileRecord.filePath))
                                {
                                    return;
                                }
                            }
                            channelRecord.record.Add(localFileRecord);
                            return;
                        }
                    }

                    //Add New Channel
                    LocalChannelRecord localChannel;
                    localChannel = new LocalChannelRecord();
                    localChannel.channelName = channelName;
                    localChannel.channelNo = channelNo;
                    localChannel.record = new ArrayList();
                    localChannel.record.Add(localFileRecord);
                    puRecord.channel.Add(localChannel);
                    return;
                }
            }

            LocalPuRecord localPuRecord;
            localPuRecord = new LocalPuRecord();
            localPuRecord.puId = puId;
            localPuRecord.puName = puName;
            localPuRecord.channel = new ArrayList();

            LocalChannelRecord localChannelRecord;
            localChannelRecord = new LocalChannelRecord();
            localChannelRecord.channelName = channelName;
            localChannelRecord.channelNo = channelNo;
            localChannelRecord.record = new ArrayList();
            localChannelRecord.record.Add(localFileRecord);
            localPuRecord.channel.Add(localChannelRecord);

            m_localRecordTree.Add(localPuRecord);
        }

        /// <summary>
        /// Removes the record whose filePath equals fileName, then drops its channel if that
        /// empties it and its PU if that has no channels left. Only m_localRecordTree changes; the
        /// tree view is redrawn by refreshLocalRecordTree.
        /// </summary>
        public void removeRecord(string fileName)
        {
            bool bHasFind = false;
            foreach (LocalPuRecord puRecord in m_localRecordTree)
            {
                foreach (LocalChannelRecord channelRecord in puRecord.channel)
                {
                    foreach (LocalFileRecord fileReocrd in channelRecord.record)
                    {
                        if (fileReocrd.filePath.Equals(fileName))
                        {
                            bHasFind = true;
                            // The break follows the Remove at once, because the foreach over that
                            // list cannot go on after the list has changed.
                            channelRecord.record.Remove(fileReocrd);
                            break;
                        }
                    }
                    // Removing the channel and breaking keeps the channel loop from enumerating a
                    // list it just changed.
                    if (channelRecord.record.Count == 0)
                    {
                        puRecord.channel.Remove(channelRecord);
                        break;
                    }
                    if (bHasFind)
                    {
                        break;
                    }
                }
                // Also returns after removing the PU, since m_localRecordTree can no longer be
                // enumerated.
                if (puRecord.channel.Count == 0)
                {
                    m_localRecordTree.Remove(puRecord);
                    return;
                }
                if (bHasFind)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Clears the sheet, then loads every channel of a selected PU or just the selected
        /// channel. Nodes at any other level leave the sheet empty.
        /// </summary>
        private void treeViewLocalRecord_AfterSelect(object sender, TreeViewEventArgs e)
        {
            m_globalParam.recordDataSheet.clearDataSheet();
            m_globalParam.recordDataSheet.resetPageNumber();

            if (e.Node.Level == PU_LEVEL)
            {
                refreshRecordDataSheetAfterLocalSelectPu(e.Node);
            }
            if (e.Node.Level == CHANNEL_LEVEL)
            {
                refreshRecordDataSheetAfterLocalSelectChannel(e.Node);
            }
        }

        /// <summary>
        /// Finds the PU by rebuilding its display text and comparing that and the id with the
        /// parent node. Within the PU, the channel is matched by name alone, so two channels with
        /// the same name resolve to the first.
        /// </summary>
        private void refreshRecordDataSheetAfterLocalSelectChannel(TreeNode selectedNode)
        {
            foreach (LocalPuRecord puRecord in m_localRecordTree)
            {
                string[] puIdArray = puRecord.puId.Split('_');
                string puCode = string.Empty;
                if (puIdArray.Length < 2)
                {
                    puCode = puRecord.puId;
                }
                else
                {
                    puCode = puIdArray[1];
                }
                if ((string.Format("{0}[|]({1})", puRecord.puName, puCode)).Equals(selectedNode.Parent.Text) && puRecord.puId.Equals(selectedNode.Parent.Name))
                {
                    foreach (LocalChannelRecord channelRecord in puRecord.channel)
                    {
                        if (channelRecord.channelName.Equals(selectedNode.Text))
                        {
                            m_globalParam.recordDataSheet.refreshLocalDataSheet(this, channelRecord.record, false);
                            return;
                        }
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Sends each channel's records of the matched PU to the data sheet. The flag is false for
        /// the first channel and true for each later one.
        /// </summary>
        private void refreshRecordDataSheetAfterLocalSelectPu(TreeNode puNode)
        {
            bool bIsTheFirstChannel = false;
            foreach (LocalPuRecord puRecord in m_localRecordTree)
            {
                string[] puIdArray = puRecord.puId.Split('_');
                string puCode = string.Empty;
                if (puIdArray.Length < 2)
                {
                    puCode = puRecord.puId;
                }
                else
                {
                    puCode = puIdArray[1];
                }
                if ((string.Format("{0}[|]({1})", puRecord.puName, puCode)).Equals(puNode.Text) && puRecord.puId.Equals(puNode.Name))
                {
                    foreach (LocalChannelRecord channelRecord in puRecord.channel)
                    {
                        m_globalParam.recordDataSheet.refreshLocalDataSheet(this, channelRecord.record, bIsTheFirstChannel);
                        bIsTheFirstChannel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Filters the rows already in the data sheet. Without period mode only the begin day is
        /// used; with it, the begin and end values are both passed.
        /// </summary>
        private void buttonSearchRecord_Click(object sender, EventArgs e)
        {

            if (!checkBoxDatePeriodEnable.Checked)
            {
                m_globalParam.recordDataSheet.filterOneDayRecord(dateTimePickerBegin.Value);
            }
            else
            {
                m_globalParam.recordDataSheet.filterDayPeriodRecord(dateTimePickerBegin.Value, dateTimePickerEnd.Value);
            }
        }

        /// <summary>
        /// Marks the begin calendar as open, so that checkBeginTime stays silent until CloseUp.
        /// </summary>
        private void dateTimePicker_DropDown(object sender, EventArgs e)
        {
            m_bDateTimePicker_CloseUp = false;
        }

        /// <summary>
        /// Clears the open mark before checking, so that the final choice is validated and
        /// corrected once.
        /// </summary>
        private void dateTimePicker_CloseUp(object sender, EventArgs e)
        {
            m_bDateTimePicker_CloseUp = true;
            checkBeginTime();
        }

        private void dateTimePickerEnd_DropDown(object sender, EventArgs e)
        {
            m_bDateTimePickerEnd_CloseUp = false;
        }

        private void dateTimePickerEnd_CloseUp(object sender, EventArgs e)
        {
            m_bDateTimePickerEnd_CloseUp = true;
            checkEndTime();
        }

        public void refreshNruList()
        {
        }

        /// <summary>
        /// Leaves advanced-query mode before the null check, so even a click with no node selected
        /// resets it. A node must have been clicked in the platform tree.
        /// </summary>
        private void toolStripMenuItemSearchNru_Click(object sender, EventArgs e)
        {         
            IsAdvancedQuery = false;
            CurrentSearchFilterType = SearchFilterType.SearchFilterType_Other;
            if (m_currentRemoteNode == null)
                return;
            m_globalParam.recordDataSheet.clearDataSheet();
            m_globalParam.recordDataSheet.resetPageNumber();
            SearchFileBySeach();
        }

        /// <summary>
        /// Requests the first page of 128 matches, with a total count, for the clicked PU or
        /// channel and the chosen time range and types. The platform tab searches the NRU and the
        /// device tab searches the PU itself. On the local tab nothing is sent and -1 is returned.
        /// </summary>
        private int SearchFileBySeach()
        {
            int res = -1;
            SelraRix.GARNEMEX_SearchInfo searchInfo = default(SelraRix.GARNEMEX_SearchInfo);
            searchInfo.iPostition = 0;		// 起始位置，第一次为0
            searchInfo.iCount = 128;		// 要获取的记录条数, 由UI调整决定默认128条
            searchInfo.iType = 1;	// 查询类型 0:CUWSearchInfo_Normal 普通查询; 1: 查询并输出总条数 CUWSearchInfo_ReportTotal 
            SelraRix.BVSearchLogAdapt.GARNEMEX_Search_FileFilter fileFilter = default(SelraRix.BVSearchLogAdapt.GARNEMEX_Search_FileFilter);
            fileFilter.puID = CurrentPuId;
            fileFilter.iChannelIndex = CurrentChannelInex;		// 查询通道号 "-1"表示全部
            fileFilter.iTimeBegin = SelraRix.SearchFile.getSec(BeginDate);
            fileFilter.iTimeEnd = SelraRix.SearchFile.getSec(EndDate);
            fileFilter.iFileType = FilterFileType;
            // The filter's puID is compared again in onGetSearchResponse, so responses for a PU
            // that is no longer selected are not shown.
            if (this.tabControl.SelectedTab == this.tabPage_RemoteRecord)
            {
                res = SelraRix.SearchFile.SearchOnNru(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, searchInfo, fileFilter, null);
            }
            else if (this.tabControl.SelectedTab == this.tabPage_DeviceRecord)
            {
                res = SelraRix.SearchFile.SearchOnPu(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, CurrentPuId, searchInfo, fileFilter, null);
            }
            return res;
        }

        /// <summary>
        /// Bit mask of the checked type boxes: video 1, picture 2, GPS 4, audio 8, log 16. Video
        /// with GPS gives 5.
        /// </summary>
        public int FilterFileType
        {
            get
            {
                int fileType = 0;
                if (checkBoxFilterVideo.Checked)
                    fileType = fileType | 1;

                if (checkBoxFilterPic.Checked)
                    fileType = fileType | 2;

                if (checkBoxFilterGps.Checked)
                    fileType = fileType | 4;

                if (checkBoxFilterAudio.Checked)
                    fileType = fileType | 8;

                if (checkBoxFilterLog.Checked)
                    fileType = fileType | 16;

                // All five checked would be 31, but it is sent as 0, so "everything" goes out as
                // no type filter.
                if ((checkBoxFilterPic.Checked && checkBoxFilterVideo.Checked && checkBoxFilterGps.Checked && checkBoxFilterAudio.Checked && checkBoxFilterLog.Checked))
                    fileType = 0;

                return fileType;
            }
        }

        /// <summary>
        /// A right-click does not select a TreeView node on its own. Selecting it here makes the
        /// context menu act on the node under the pointer, and storing it feeds CurrentPuId.
        /// </summary>
        private void treeView_DeviceRecord_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            m_currentDeviceNode = e.Node;
            treeView_DeviceRecord.SelectedNode = e.Node;
        }

        public DateTime BeginDate
        {
            get
            {
                return dateTimePickerBegin.Value;
            }
        }

        /// <summary>
        /// Outside period mode the end is the time of reading, so every request built from it runs
        /// up to that moment.
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                if (checkBoxDatePeriodEnable.Checked)
                {
                    return dateTimePickerEnd.Value;
                }
                else
                {
                    return DateTime.Now;
                }
            }
        }

        /// <summary>
        /// On the device or platform tab, a clicked channel node gives its number parsed from Name
        /// ("2" → 2). A PU or session node gives -1, which the filter takes as all channels. The
        /// matching current-node field must be set before this is read.
        /// </summary>
        public int CurrentChannelInex
        {
            get
            {
                if (this.tabControl.SelectedTab == this.tabPage_DeviceRecord)
                {
                    if ((RemoteNodeType)m_currentDeviceNode.Tag == RemoteNodeType.Channel)
                        return int.Parse(m_currentDeviceNode.Name);
                }
                else if (this.tabControl.SelectedTab == this.tabPage_RemoteRecord)
                {
                    if ((RemoteNodeType)m_currentRemoteNode.Tag == RemoteNodeType.Channel)
                        return int.Parse(m_currentRemoteNode.Name);
                }
                return (-1);
            }
        }

        /// <summary>
        /// Returns "" in advanced mode, so advanced searches name no PU. Otherwise it follows the
        /// selected inner page: a PU node gives its Name, a channel gives its parent's Name, and a
        /// user-list node gives its DeviceID. Session nodes, no selection and the local tab give
        /// "".
        /// </summary>
        public string CurrentPuId
        {
            get
            {
                if (IsAdvancedQuery)
                    return "";

                if (this.tabControl.SelectedTab == this.tabPage_DeviceRecord)
                {
                    if (this.tabControlDeviceRecord.SelectedTab == this.tabPagePU)
                    {
                        if ((RemoteNodeType)m_currentDeviceNode.Tag == RemoteNodeType.Pu)
                            return m_currentDeviceNode.Name;
                        else if ((RemoteNodeType)m_currentDeviceNode.Tag == RemoteNodeType.Channel)
                            return m_currentDeviceNode.Parent.Name;
                    }
                    else if (this.tabControlDeviceRecord.SelectedTab == this.tabPageUA)
                    {
                        if (treeViewUARecord.SelectedNode != null)
                        {
                            return ((PersonnalList.TreeNodePersonnal)treeViewUARecord.SelectedNode).DeviceID;
                        }
                    }
                }
                else if (this.tabControl.SelectedTab == this.tabPage_RemoteRecord)
                {
                    if (this.tabControlRemoteRecord.SelectedTab == this.tabPageRemotePU)
                    {
                        if ((RemoteNodeType)m_currentRemoteNode.Tag == RemoteNodeType.Pu)
                            return m_currentRemoteNode.Name;
                        else if ((RemoteNodeType)m_currentRemoteNode.Tag == RemoteNodeType.Channel)
                            return m_currentRemoteNode.Parent.Name;
                    }
                    else if (this.tabControlRemoteRecord.SelectedTab == this.tabPageRemoteUser)
                    {
                        if (treeViewUserRecord.SelectedNode != null)
                        {
                            return ((PersonnalList.TreeNodePersonnal)treeViewUserRecord.SelectedNode).DeviceID;
                        }
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Climbs from the clicked node to the node that owns the transfer list: a device PU or
        /// channel resolves to the PU, and a platform PU or channel resolves to the node one or two
        /// levels up.
        /// </summary>
        public string currentDownloadingFileName()
        {
            if (this.tabControl.SelectedTab == this.tabPage_DeviceRecord)
            {
                if ((RemoteNodeType)m_currentDeviceNode.Tag == RemoteNodeType.Pu)
                    return m_globalParam.puFtpList.currentDownloadingFileName(m_currentDeviceNode.Name);
                else if ((RemoteNodeType)m_currentDeviceNode.Tag == RemoteNodeType.Channel)
                    return m_globalParam.puFtpList.currentDownloadingFileName(m_currentDeviceNode.Parent.Name);
            }
            else if (this.tabControl.SelectedTab == this.tabPage_RemoteRecord)
            {
                if ((RemoteNodeType)m_currentRemoteNode.Tag == RemoteNodeType.Nru)
                    return m_globalParam.nruList.currentDownloadingFile(m_currentRemoteNode.Name);
                else if ((RemoteNodeType)m_currentRemoteNode.Tag == RemoteNodeType.Pu)
                    return m_globalParam.nruList.currentDownloadingFile(m_currentRemoteNode.Parent.Name);
                else if ((RemoteNodeType)m_currentRemoteNode.Tag == RemoteNodeType.Channel)
                    return m_globalParam.nruList.currentDownloadingFile(m_currentRemoteNode.Parent.Parent.Name);
            }
            return "";
        }

        /// <summary>
        /// True only for a tracked download whose open callback reported success. Unknown paths and
        /// finished or failed ones give false.
        /// </summary>
        public bool fileIsDownloading(string fileName)
        {
            SearchDownloadTag sdTag = GetSDTagByRemotePath(fileName);
            if (sdTag != null)
            {
                if (sdTag.downloadStatus == SearchDownloadTag.DownLoadStatus.DOWNLOADING)
                {
                    return true;
                }
            }
            return false;
        }

        #region enum RemoteNodeType

        /// <summary>
        /// Node kinds kept in the Tag of platform and device tree nodes.
        /// </summary>
        private enum RemoteNodeType
        {
            Nru = 0,
            Session,
            Pu,
            Channel,
        }

        #endregion

        /// <summary>
        /// Clears the sheet and asks for the NRU list again. It does not rebuild any tree itself.
        /// </summary>
        private void toolStripMenuItemRefreshRemoteList_Click(object sender, EventArgs e)
        {
            m_globalParam.recordDataSheet.clearDataSheet();
            m_globalParam.recordDataSheet.resetPageNumber();
            m_globalParam.nruList.clearAfterSwitch();
            m_globalParam.nruList.getNruList();
        }

        /// <summary>
        /// Device-tree counterpart of toolStripMenuItemSearchNru_Click. It also resets advanced
        /// mode first and needs a clicked device node.
        /// </summary>
        private void toolStripMenuItemPuSeaarch_Click(object sender, EventArgs e)
        {
            IsAdvancedQuery = false;
            CurrentSearchFilterType = SearchFilterType.SearchFilterType_Other;
            if (m_currentDeviceNode == null)
            {
                return;
            }
            m_globalParam.recordDataSheet.clearDataSheet();
            m_globalParam.recordDataSheet.resetPageNumber();
            SearchFileBySeach();
        }

        /// <summary>
        /// Empties every server-fed tree and the result sheet and clears the group box text. The
        /// local tree, which comes from disk, stays.
        /// </summary>
        public void onServerDisconnect()
        {
            this.treeView_DeviceRecord.Nodes.Clear();
            this.treeView_RemoteRecord.Nodes.Clear();
            treeViewUARecord.Nodes.Clear();
            treeViewUserRecord.Nodes.Clear();
            m_globalParam.recordDataSheet.onServerDisconnect();
            cbxPUGroup.TbxText.Text = "";
        }

        /// <summary>
        /// Takes the session from the first PU's parent, so every PU in the list is expected to
        /// belong to one session. It returns the existing device-tree root with that name, the last
        /// one if several match, or creates and adds one. An empty list gives null.
        /// </summary>
        private TreeNode getDeviceRecord_SessionNode(ArrayList puList)
        {
            if (puList.Count == 0)
                return null;

            SelraRix.CuSession.Session sess = ((SelraRix.CuSession.Pu)puList[0]).parent;
            TreeNode sessNode = null;
            foreach (TreeNode node in this.treeView_DeviceRecord.Nodes)
            {
                if ((RemoteNodeType)node.Tag == RemoteNodeType.Session && node.Name.Equals(sess.Name))
                    sessNode = node;
            }
            if (sessNode == null)
            {
                sessNode = createSessionNode(sess);
                this.treeView_DeviceRecord.Nodes.Add(sessNode);
            }
            return sessNode;
        }

        private TreeNode getRemoteRecord_SessionNode(ArrayList puList)
        {
            if (puList.Count == 0)
                return null;

            SelraRix.CuSession.Session sess = ((SelraRix.CuSession.Pu)puList[0]).parent;
            TreeNode sessNode = null;
            foreach (TreeNode node in this.treeView_RemoteRecord.Nodes)
            {
                if ((RemoteNodeType)node.Tag == RemoteNodeType.Session && node.Name.Equals(sess.Name))
                    sessNode = node;
            }
            if (sessNode == null)
            {
                sessNode = createSessionNode(sess);
                this.treeView_RemoteRecord.Nodes.Add(sessNode);
            }
            return sessNode;
        }

        /// <summary>
        /// Replaces a session's PU children in both trees. The device tree gets only online PUs.
        /// The platform tree gets online PUs first in list order and then offline ones, with no
        /// Sort afterwards.
        /// </summary>
        public void onGetPuList(ArrayList puList)
        {
            if (puList.Count == 0)
                return;

            TreeNode sessNode = getDeviceRecord_SessionNode(puList);
            sessNode.Nodes.Clear();
            foreach (SelraRix.CuSession.Pu pu in puList)
            {
                if (pu.onlineStatus)
                    sessNode.Nodes.Add(createDeviceRecord_PuNode(pu));
            }

            sessNode = getRemoteRecord_SessionNode(puList);
            sessNode.Nodes.Clear();
            int posInsertPu = 0;
            foreach (SelraRix.CuSession.Pu pu in puList)
            {
                if (pu.onlineStatus)
                    sessNode.Nodes.Insert(posInsertPu++, createRemoteRecord_PuNode(pu));
                else
                    sessNode.Nodes.Add(createRemoteRecord_PuNode(pu));
            }
        }

        public void onGetSearchPuList(SelraRix.CuSession.Session session,ArrayList puList)
        {

        }

        /// <summary>
        /// Treats each listed PU as a toggle. In the device tree an absent PU is added and a
        /// present one removed. In the platform tree an absent PU is added, at the top if online,
        /// and a present one is removed and, if online, added again at the end. Ids are compared
        /// ignoring case. An empty list leaves both loops idle.
        /// </summary>
        public void onNotifyPu(ArrayList puList)
        {
            TreeNode sessNode = getDeviceRecord_SessionNode(puList);
            foreach (SelraRix.CuSession.Pu pu in puList)
            {
                TreeNode puNode = null;
                foreach (TreeNode node in sessNode.Nodes)
                {
                    if (node.Name.Equals(pu.id, StringComparison.CurrentCultureIgnoreCase))
                    {
                        puNode = node;
                        break;
                    }
                }
                if (puNode == null)
                    sessNode.Nodes.Add(createDeviceRecord_PuNode(pu));
                else
                    sessNode.Nodes.Remove(puNode);
            }

            sessNode = getRemoteRecord_SessionNode(puList);
            foreach (SelraRix.CuSession.Pu pu in puList)
            {
                TreeNode puNode = null;
                foreach (TreeNode node in sessNode.Nodes)
                {
                    if (node.Name.Equals(pu.id, StringComparison.CurrentCultureIgnoreCase))
                    {
                        puNode = node;
                        break;
                    }
                }
                if (puNode == null)
                {
                    if (pu.onlineStatus)
                    {
                        // Turning Sorted off before the insert keeps the newly online PU at index
                        // 0 instead of letting the sorter move it.
                        treeView_RemoteRecord.Sorted = false;
                        sessNode.Nodes.Insert(0, createRemoteRecord_PuNode(pu));
                    }
                    else
                        sessNode.Nodes.Add(createRemoteRecord_PuNode(pu));
                }
                else
                {
                    sessNode.Nodes.Remove(puNode);
                    if (pu.onlineStatus)
                        sessNode.Nodes.Add(createRemoteRecord_PuNode(pu));
                }
            }
        }

        private void treeViewLocalRecord_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            treeViewLocalRecord.SelectedNode = e.Node;
        }

        /// <summary>
        /// Shared by all five type boxes. Clearing the last checked box re-checks video, so at
        /// least one type always stays selected, and then the sheet's page count is refreshed.
        /// </summary>
        private void checkBoxFilterVideo_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxFilterVideo.Checked && !checkBoxFilterPic.Checked && !checkBoxFilterGps.Checked && !checkBoxFilterAudio.Checked && !checkBoxFilterLog.Checked)
                checkBoxFilterVideo.Checked = true;

            m_globalParam.recordDataSheet.setCountPageView();
        }

        /// <summary>
        /// Applies the translated texts and then fonts. The user menu text is copied from the NRU
        /// search item after translation, so this copy must follow ReadConvertString.
        /// </summary>
        public void ChangeLanguage()
        {
            SelraRix.MultiLanguage.ReadConvertString(this);

            searchTree_RecordCheck.ChangeLanguage();

            toolStripMenuItemUser.Text = toolStripMenuItemSearchNru.Text;
            toolTip.SetToolTip(checkBoxDatePeriodEnable, SelraRix.MultiLanguage.ConvertString("RecordCheckControl", "checkBoxDatePeriodEnableTip"));
            
            SelraRix.MultiLanguage.ChangeFont(this);
        }

        private void RecordCheckControl_Load(object sender, EventArgs e)
        {
            ChangeLanguage();
        }
        
        private void treeView_RemoteRecord_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            m_currentRemoteNode = e.Node;
            treeView_RemoteRecord.SelectedNode = e.Node;
        }

        /// <summary>
        /// Maps the top-level tab to a record source. Anything other than the device or platform
        /// tab counts as Local.
        /// </summary>
        public RecordCheckWorkingArea.RecordType selectdTab()
        {
            if (tabControl.SelectedTab == tabPage_DeviceRecord)
            {
                return RecordCheckWorkingArea.RecordType.Device;
            }
            else if (tabControl.SelectedTab == tabPage_RemoteRecord)
            {
                return RecordCheckWorkingArea.RecordType.Remote;
            }
            return RecordCheckWorkingArea.RecordType.Local;
        }

        /// <summary>
        /// The getCheck methods report the type boxes one by one, for callers that filter by single
        /// type rather than by FilterFileType's mask.
        /// </summary>
        public bool getCheckGPS()
        {
            if (checkBoxFilterGps.Checked)
            {
                return true;
            }
            return false;
        }

        public bool getCheckVideo()
        {
            if (checkBoxFilterVideo.Checked)
            {
                return true;
            }
            return false;
        }

        public bool getCheckFigure()
        {
            if (checkBoxFilterPic.Checked)
            {
                return true;
            }
            return false;
        }

        public bool getCheckAudio()
        {
            if (checkBoxFilterAudio.Checked)
            {
                return true;
            }
            return false;
        }

        public bool getCheckLog()
        {
            if (checkBoxFilterLog.Checked)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 初始化显示模块
        /// </summary>
        private void InitSearchDisplay()
        {
            // Stores searchRecords in a static delegate of RecordCache. Each new control replaces
            // the previous one, so the cache calls the instance constructed last.
            RecordCheckWorkingArea.RecordCache.m_searchRecords = new RecordCheckWorkingArea.RecordCache.DeleSearchRecords(searchRecords);
        }

        /// <summary>
        /// 按查询条件开始查询
        /// </summary>
        /// <param name="szTargetId"></param>
        /// <param name="searchInfo"></param>
        /// <param name="fileFilter"></param>
        private void searchRecords(string szTargetId, SelraRix.GARNEMEX_SearchInfo searchInfo, SelraRix.BVSearchLogAdapt.GARNEMEX_Search_FileFilter fileFilter)
        {
            // Always searches on the PU named by szTargetId, whatever tab is selected. The success
            // check's result is not used.
            SelraRix.BVSDKAdapter.SUCCEEDED(SelraRix.SearchFile.SearchOnPu(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, szTargetId, searchInfo, fileFilter, null));
        }

        /// <summary>
        /// 搜索文件回调
        /// </summary>
        /// <param name="szTargetId"></param>
        /// <param name="searchResponse"></param>
        /// <param name="pUserData"></param>
        internal void onGetSearchResponse(string szTargetId, SelraRix.BVSearchResponse searchResponse, IntPtr pUserData)
        {
            // The filter sent with the request is recovered from the user data index carried by
            // the response.
            SelraRix.BVSearchLogAdapt.GARNEMEX_Search_FileFilter fileFilter = (SelraRix.BVSearchLogAdapt.GARNEMEX_Search_FileFilter)(((SelraRix.SearchCommon.SearchUserData)(SelraRix.SearchFile.GetUserDataByIndex((int)pUserData, true))).oData);
            // Responses are accepted only for the tab that could have asked for them: an NRU
            // target exactly "NRU_" on the platform tab, or a "PU_" or "UA_" target on the device
            // tab. Advanced queries are accepted on any tab.
            if ((szTargetId.Equals("NRU_") && this.tabControl.SelectedTab == this.tabPage_RemoteRecord)
                || (szTargetId.StartsWith("PU_") && this.tabControl.SelectedTab == this.tabPage_DeviceRecord) ||
                (szTargetId.StartsWith("UA_") && this.tabControl.SelectedTab == this.tabPage_DeviceRecord) || IsAdvancedQuery)
            {
                if (IsAdvancedQuery == false)
                {
                    // Ordinary searches are shown only if the response's PU is still the selected
                    // one, or the search named no PU. This drops late responses after the user has
                    // clicked elsewhere.
                    if (CurrentPuId == fileFilter.puID || fileFilter.puID == "")
                        m_globalParam.recordDataSheet.showSearchRecordFiles(this, szTargetId, searchResponse.searchInfo, fileFilter, searchResponse.fileInfo, RecordCheckWorkingArea.RecordType.Remote);
                }
                else if (this.CurrentSearchFilterType == SearchFilterType.SearchFilterType_FileName)
                {
                    m_globalParam.recordDataSheet.showSearchRecordFiles(this, szTargetId, searchResponse.searchInfo, fileFilter, searchResponse.fileInfo, RecordCheckWorkingArea.RecordType.Remote);
                }
                else if (this.CurrentSearchFilterType == SearchFilterType.SearchFilterType_PUGroup)
                {
                    m_globalParam.recordDataSheet.showSearchRecordFilesByPUGroup(this, searchResponse.fileInfo, RecordCheckWorkingArea.RecordType.Remote);
                    // PU-group results are appended, and the next page or next PU is requested at
                    // once, so one button click walks the whole group.
                    autoSearchByPUGroup(searchResponse.searchInfo);
                }

                // The filter button is enabled first and disabled again if this response has no
                // files. During a PU-group walk, each empty page or PU shows its own no-result
                // message.
                enable_buttonFilter(true);
                //如果没有查询到结果，警告用户
                if (searchResponse.fileInfo.Count == 0)
                {
                    enable_buttonFilter(false);
                    string msg = SelraRix.MultiLanguage.ConvertString("SHOW_BOX_MSG", "NO_SEARCH_RESULT_MSG", "无查询结果");
                    m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(msg), SelraRix.CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                }
            }
        }

        internal void onSearchFileFailed(string szTargetId, SelraRix.SearchCommon.SearchUserData searchUserData)
        {
            // The filter comes from the user data kept with the failed request; it identifies
            // which PU was searched.
            SelraRix.BVSearchLogAdapt.GARNEMEX_Search_FileFilter fileFilter = (SelraRix.BVSearchLogAdapt.GARNEMEX_Search_FileFilter)(searchUserData.oData);
            // The failure message is shown only when the failed search belongs to the currently
            // selected device, or when the search named no device.
            if (CurrentPuId == fileFilter.puID || fileFilter.puID == "")
            {
                string msg = SelraRix.MultiLanguage.ConvertString("", "", "查询文件失败");
                m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(msg), SelraRix.CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
            }
        }
        /// <summary>
        /// 初始化查询、下载部分
        /// </summary>
        private void SearchDownInit()
        {
            // Must run before any download or search, because the download methods and callbacks
            // use this list without a null check.
            listSearchDownloadTag = new System.Collections.Generic.List<SearchDownloadTag>();
            InitSearchDisplay();
        }
        //修改下载，查找本地路径统一调用接口
        public string getLocalStoragePath(string puid, string szTargetId, string szFileName)
        {
            return getLocalRemoteStoragePath(puid, szTargetId, szFileName);
        }

        /// <summary>
        /// Builds the local file path for a download: the device folder when target and PU match,
        /// the platform folder when the target begins with "NRU_", followed by the file name parsed
        /// from the remote path. Any other pair gives null.
        /// </summary>
        private string getLocalRemoteStoragePath(string puid, string szTargetId, string szFileName)
        {
            string szLocalPath = null;
            string szCmdFileName = SelraRix.BVSDKAdapter.ParsePathGetFileName(szFileName, -1);
            //修改智能分析设备,对智能设备的支持
            puid = puid.Replace("UA_", "PU_");
            // Every "UA_" in either id becomes "PU_", so "UA_7" downloading from itself ("UA_7")
            // compares as "PU_7" = "PU_7" and uses the device branch.
            szTargetId = szTargetId.Replace("UA_", "PU_");

            if (szTargetId.Equals(puid))
            {
                szLocalPath = m_globalParam.puFtpList.getLocalPath2(puid, szFileName, false);
                szLocalPath = szLocalPath + "\\" + szCmdFileName;
            }
            else if (szTargetId.StartsWith("NRU_"))
            {
                szLocalPath = m_globalParam.puFtpList.GetLocalSaveDir(szTargetId, szFileName, false);
                szLocalPath = szLocalPath + "\\" + szCmdFileName;
            }
            return szLocalPath;
        }

        /// <summary>
        /// Returns true when the folder exists or was created. Access denied and other failures
        /// show a message with the path and return false, and only the general failure is also
        /// logged.
        /// </summary>
        public bool createDirectory(string path)
        {
            if (!Directory.Exists(path))//如果不存在就创建file文件夹
            {
                try
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (UnauthorizedAccessException)
                {
                    string msg = SelraRix.MultiLanguage.ConvertString("SHOW_BOX_MSG", "WARING_UN_AUTHORIZED_ACCESS", "没有权限创建文件夹");
                    m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(msg + path), SelraRix.CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                    return false;
                }
                catch (Exception ex)
                {
                    string msg = SelraRix.MultiLanguage.ConvertString("SHOW_BOX_MSG", "WARING_CREATE_FOLDER_FAIL", "创建文件夹失败");
                    m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(msg + path), SelraRix.CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                    Logger.Exception(string.Format("创建文件夹失败:{0}, {1}", path, ex.Message));
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 通过新要件下载文件
        /// </summary>
        /// <param name="puid"></param>
        /// <param name="szTargetId"></param>
        /// <param name="remotePath"></param>
        /// <param name="fTotalSize"></param>
        /// <param name="bIsShowResult"></param>
        /// <returns></returns>
        internal int DownloadFileThroughNewFtp(string puid, string szTargetId, string remotePath, float fTotalSize, bool bIsShowResult)
        {
            // Opens a download of remotePath and returns the SDK result, or -1 before opening when
            // no save folder is set, no local path can be made or the folder cannot be created.
            if (m_globalParam.config.DownloadFileSavePath.Length == 0)
            {
                SelraRix.CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString("RecordCheckControl", "NO_VIDEO_SAVE_PATH", "请先设置下载录像保存路径"), MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
                return -1;
            }
            // A path already tracked, such as an earlier failed download, reuses its tag;
            // otherwise a fresh tag is made and listed only after a successful open.
            SearchDownloadTag tag = getSearchDownloagTag(remotePath);
            tag.bIsManualStop = false;
            SelraRix.BVSDKAdapter.GARNEMEX_File_TransferParam param = default(SelraRix.BVSDKAdapter.GARNEMEX_File_TransferParam);

            param.hSession = this.m_globalParam.garnemexSession.DefaultSession.session;
            param.szRemoteFilePathName = remotePath;
            string localPath = getLocalRemoteStoragePath(puid, szTargetId, remotePath);

            string localDirPath = localPath;
            if (localDirPath == null || localDirPath.Length == 0)
            {
                return -1;
            }
            // Keeps the text before the last backslash as the folder to create.
            // getLocalRemoteStoragePath always joins its two parts with one.
            localDirPath = localDirPath.Substring(0, localDirPath.LastIndexOf("\\"));
            if (!createDirectory(localDirPath))
            {
                return -1;
            }
            param.szLocalFilePathName = localPath;

            if (this.tabControl.SelectedTab == this.tabPage_RemoteRecord)
            {
                // On the platform tab the selected data-grid row decides the target: a non-empty
                // sourceID replaces szTargetId. So at least one row must be selected when this tab
                // is active.
                LocalFileRecord selectedRow = (LocalFileRecord)(this.m_globalParam.recordDataSheet.dataGridViewRecord.SelectedRows[0].Tag);
                string sourceIDBak = selectedRow.sourceID;
                if (sourceIDBak != "")
                {
                    szTargetId = sourceIDBak;
                }
            }
            param.szTargetID = szTargetId;
            param.reTransferType = SelraRix.BVSDKAdapter.ReTransferType.E_RECREATE;
            if (deleOnTransferOpenEvent == null)
            {
                deleOnTransferOpenEvent = OnTransferOpenEvent;
            }
            if (deleTickTransProgress == null)
            {
                deleTickTransProgress = OnTickTransProgress;
            }
            // The tag is passed as userData and comes back in OnTickTransProgress, while the
            // handle written into tag.hTransfer is what the open and close callbacks look up.
            int res = m_globalParam.fileTransNew.FileTransferOpen(ref tag.hTransfer, param, deleOnTransferOpenEvent, deleTickTransProgress, tag);
            // Only a successful open records the paths and adds the tag, so GetSDTagByHandle and
            // fileIsDownloading can find it afterwards.
            if (SelraRix.BVSDKAdapter.SUCCEEDED(res))
            {
                tag.szRemotePath = remotePath;
                tag.szLocalPath = localPath;
                tag.szPuid = puid;
                tag.szTargetId = szTargetId;
                tag.szFileName = remotePath;
                tag.fTotalSize = fTotalSize;
                this.listSearchDownloadTag.Add(tag);
            }
            // On failure the optional message includes the result code, and the transfer
            // parameters are released.
            if (!SelraRix.BVSDKAdapter.SUCCEEDED(res))
            {
                if (bIsShowResult)
                {
                    string msg = SelraRix.MultiLanguage.ConvertString("SHOW_BOX_MSG", "RE_QUERY_FILE_LIST", "下载失败，请重新查询文件列表") + res.ToString();
                    SelraRix.CuToInterface.showWinMsgBox(msg, MessageBoxIcon.Hand, MessageBoxButtons.OK);
                }
                param.Release();
            }

            return res;
        }

        /// <summary>
        /// Finds the tracked tag for a remote file or makes a new one without listing it;
        /// DownloadFileThroughNewFtp lists it after a successful open.
        /// </summary>
        private SearchDownloadTag getSearchDownloagTag(string remoteFile)
        {
            SearchDownloadTag tag = GetSDTagByRemotePath(remoteFile);
            if (tag == null)
            {
                tag = new SearchDownloadTag();
            }
            return tag;
        }

        /// <summary>
        /// Unknown paths are ignored. The manual-stop flag is set before closing so that the
        /// resulting failed close is not reported as an error.
        /// </summary>
        public void StopNewDownload(string remoteFile)
        {
            SearchDownloadTag tag = GetSDTagByRemotePath(remoteFile);
            if (tag != null)
            {
                tag.bIsManualStop = true;
                m_globalParam.fileTransNew.FileTransferClose(tag.hTransfer);
            }
        }

        /// <summary>
        /// Event code 1 goes to the open handler and 3 to the close handler; other codes are
        /// ignored.
        /// </summary>
        internal void OnTransferOpenEvent(IntPtr hTransfer, int iEventCode, int iResult, object userData, string strNruId)
        {
            switch (iEventCode)
            {
                case 1:
                    onOpenTransfer(hTransfer, iResult, userData);
                    break;
                case 3:
                    onCloseTransfer(hTransfer, iResult, userData);
                    break;
            }
        }

        /// <summary>
        /// Linear search returning the first tag with this remote path, or null.
        /// </summary>
        private SearchDownloadTag GetSDTagByRemotePath(string remoteFile)
        {
            SearchDownloadTag tag = null;
            foreach (SearchDownloadTag SDTag in listSearchDownloadTag)
            {
                if (SDTag.szRemotePath == remoteFile)
                {
                    tag = SDTag;
                    break;
                }
            }
            return tag;
        }

        /// <summary>
        /// Linear search by transfer handle, used by the open and close callbacks.
        /// </summary>
        private SearchDownloadTag GetSDTagByHandle(IntPtr hTransfer)
        {
            SearchDownloadTag tag = null;
            foreach (SearchDownloadTag SDTag in listSearchDownloadTag)
            {
                if (SDTag.hTransfer == hTransfer)
                {
                    tag = SDTag;
                    break;
                }
            }
            return tag;
        }

        //关闭下载的回调
        private void onCloseTransfer(IntPtr hTransfer, int iResult, object pUserData)
        {
            // Closes for handles not in the list are ignored.
            SearchDownloadTag tag = GetSDTagByHandle(hTransfer);

            if (tag != null)
            {
                //下载完成
                if (SelraRix.BVSDKAdapter.SUCCEEDED(iResult))
                {
                    tag.downloadStatus = SearchDownloadTag.DownLoadStatus.DOWNLOADED;

                    // After a successful close the tag leaves the list, and the sheet is told the
                    // file is done with progress 1.
                    listSearchDownloadTag.Remove(tag);
                    m_globalParam.recordDataSheet.onFtpDownloadProgress(tag.szLocalPath, tag.szRemotePath, 1, RecordCheckWorkingArea.EmumDownloadProgressType.DOWNLOAD_CLOSED);
                }
                //下载失败
                else
                {
                    // A failed close keeps the tag listed but marks it DOWNLOADED. It warns only
                    // when the user did not stop it, and it clears the manual flag for the next
                    // attempt.
                    if (!tag.bIsManualStop)
                    {
                        tag.downloadStatus = SearchDownloadTag.DownLoadStatus.DOWNLOADED;
                        SelraRix.CuToInterface.showWinMsgBox(tag.szFileName + SelraRix.MultiLanguage.ConvertString("SHOW_BOX_MSG", "DOWNLOAD_FILE_FAIL", "下载文件失败") + iResult.ToString(), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                    }
                    else
                    {
                        tag.bIsManualStop = false;
                        tag.downloadStatus = SearchDownloadTag.DownLoadStatus.DOWNLOADED;
                    }
                }
            }
        }

        //打开下载的回调
        private void onOpenTransfer(IntPtr hTransfer, int iResult, object pUserData)
        {
            // A failed open only shows a message and leaves the status unchanged. A successful one
            // sets DOWNLOADING, the state fileIsDownloading checks.
            SearchDownloadTag tag = GetSDTagByHandle(hTransfer);

            if (tag != null)
            {
                //结果判断失败
                if (!SelraRix.BVSDKAdapter.SUCCEEDED(iResult))
                {
                    SelraRix.CuToInterface.showWinMsgBox(tag.szFileName + SelraRix.MultiLanguage.ConvertString("SHOW_BOX_MSG", "DOWNLOAD_FILE_FAIL", "下载文件失败") + iResult.ToString(), MessageBoxIcon.Hand, MessageBoxButtons.OK);
                }
                else
                {
                    tag.downloadStatus = SearchDownloadTag.DownLoadStatus.DOWNLOADING;
                }
            }
        }

        /// <summary>
        /// userData is the tag handed to FileTransferOpen, so the percentage is stored without a
        /// lookup before being forwarded to the data sheet.
        /// </summary>
        public void OnTickTransProgress(SelraRix.BVSDKAdapter.GARNEMEX_File_TransferInfo transferInfo, object userData)
        {
            SearchDownloadTag tag = ((SearchDownloadTag)userData);
            tag.iPercentage = transferInfo.Percentage;            

            // 回调给界面并更新列表状态
            m_globalParam.recordDataSheet.onFtpDownloadProgress(tag.szLocalPath, tag.szRemotePath, transferInfo.Percentage, RecordCheckWorkingArea.EmumDownloadProgressType.DOWNLOAD);
        }

        /// <summary>
        /// 查询平台存储的全部文件
        /// </summary>
        private int SearchPlatformAllFileBySearch()
        {
            // Searches the NRU for all PUs (puID "") and all channels (-1), using the current time
            // range and types and the usual 128-row first page.
            SelraRix.GARNEMEX_SearchInfo searchInfo = default(SelraRix.GARNEMEX_SearchInfo);
            searchInfo.iPostition = 0;		// 起始位置，第一次为0
            searchInfo.iCount = 128;		// 要获取的记录条数
            searchInfo.iType = 1;

            SelraRix.BVSearchLogAdapt.GARNEMEX_Search_FileFilter fileFilter = default(SelraRix.BVSearchLogAdapt.GARNEMEX_Search_FileFilter);
            fileFilter.puID = "";
            fileFilter.iChannelIndex = -1;
            fileFilter.iTimeBegin = SelraRix.SearchFile.getSec(BeginDate);
            fileFilter.iTimeEnd = SelraRix.SearchFile.getSec(EndDate);
            fileFilter.iFileType = FilterFileType;

            return SelraRix.SearchFile.SearchOnNru(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, searchInfo, fileFilter, null);
        }

        /// <summary>
        /// Needs a clicked platform node like the other menu searches, although the filter it sends
        /// does not use that node.
        /// </summary>
        private void toolStripMenuItemPlatformSearchAll_Click(object sender, EventArgs e)
        {
            IsAdvancedQuery = false;
            CurrentSearchFilterType = SearchFilterType.SearchFilterType_Other;
            if (m_currentRemoteNode == null)
                return;
            m_globalParam.recordDataSheet.clearDataSheet();
            m_globalParam.recordDataSheet.resetPageNumber();
            SearchPlatformAllFileBySearch();
        }

        /// <summary>
        /// File kinds assigned by addRecord from the file extension.
        /// </summary>
        public enum FileType
        {
            VIDEO = 0,
            FIGURE=1,
            GPS=2,
            AUDIO =3,
            LOG =4,
        }

        // FilterFileType 的各文件类型位
        public const int BColumnFilter_fileType_video = 1;
        public const int BColumnFilter_fileType_image = 2;
        public const int BColumnFilter_fileType_GPS = 4;
        public const int BColumnFilter_fileType_VOICE = 8;
        public const int BColumnFilter_fileType_log = 16;

        /// <summary>
        /// One listed file. Local scans fill reason, times, type, size and path. As a struct it is
        /// stored boxed in the ArrayLists and read back by casting.
        /// </summary>
        public struct LocalFileRecord
        {
            public string reason;
            public DateTime beginTime;
            public DateTime endTime;
            public FileType fileType;
            public float FileSize;  // 单位M
            public string filePath;
            public string des1; // 远程回放源通道
            public string des2; // 远程回放源PU Id
            public string sourceID;//远程回放使用
            //用作下载，是远程回放还是设备回放下载
            public RecordCheckWorkingArea.RecordType recordType;
        }

        /// <summary>
        /// One PU in m_localRecordTree; channel holds LocalChannelRecord values.
        /// </summary>
        private struct LocalPuRecord
        {
            public string puId;
            public string puName;
            public ArrayList channel;
        }

        /// <summary>
        /// One channel of a local PU; record holds LocalFileRecord values.
        /// </summary>
        private struct LocalChannelRecord
        {
            public string channelName;
            public int channelNo;
            public ArrayList record;
        }

        #region 高级查询

        /// <summary>
        /// 高级查询方式
        /// </summary>
        public enum SearchFilterType
        {
            SearchFilterType_FileName = 0,  //文件名
            SearchFilterType_PUGroup,       //设备分组
            SearchFilterType_PUType,        //设备类型
            SearchFilterType_Other          //其他查询方式
        }

        /// <summary>
        /// Set by buttonAdvancedQuery_Click and cleared by every context-menu search. While true,
        /// CurrentPuId returns "" and onGetSearchResponse accepts responses on any tab.
        /// </summary>
        public bool IsAdvancedQuery { get; set; }

        /// <summary>
        /// Switches to the platform tab first. If that changes the tab, its Selected handler clears
        /// the sheet and refreshes the trees. Advanced mode and the clearing are then applied.
        /// </summary>
        private void buttonAdvancedQuery_Click(object sender, EventArgs e)
        {
            tabControl.SelectTab(tabPage_RemoteRecord);
            IsAdvancedQuery = true;
            m_globalParam.recordDataSheet.clearDataSheet();
            m_globalParam.recordDataSheet.resetPageNumber();

            // Exactly one of the file-name and group boxes must be checked. The type box, or any
            // combination, starts no search, although advanced mode stays on.
            if (checkBoxFileName.Checked && (checkBoxPUGroup.Checked == false) && (checkBoxPUType.Checked == false))
            {
                CurrentSearchFilterType = SearchFilterType.SearchFilterType_FileName;
                searchPlatformUseFileNameBySearch();
            }
            else if (checkBoxPUGroup.Checked && (checkBoxFileName.Checked == false) && (checkBoxPUType.Checked == false))
            {
                CurrentSearchFilterType = SearchFilterType.SearchFilterType_PUGroup;
                
                m_globalParam.recordDataSheet.clearRecords();
                searchPlatformUsePUGroupBySearch();
            }
        }

        /// <summary>
        /// Searches every PU and channel on the NRU for the typed file name within the current time
        /// range and types. Without a default session it returns -1.
        /// </summary>
        private int searchPlatformUseFileNameBySearch()
        {
            if (this.m_globalParam.garnemexSession.DefaultSession == null)
                return -1;

            SelraRix.GARNEMEX_SearchInfo searchInfo = default(SelraRix.GARNEMEX_SearchInfo);
            searchInfo.iPostition = 0;		// 起始位置，第一次为0
            searchInfo.iCount = 128;		// 要获取的记录条数, 由UI调整决定默认128条
            searchInfo.iType = 1;	// 查询类型 0:CUWSearchInfo_Normal 普通查询; 1: 查询并输出总条数 CUWSearchInfo_ReportTotal 

            SelraRix.BVSearchLogAdapt.GARNEMEX_Search_FileFilter fileFilter = default(SelraRix.BVSearchLogAdapt.GARNEMEX_Search_FileFilter);
            fileFilter.iChannelIndex = -1;
            fileFilter.puID = "";
            fileFilter.fileName = this.textBoxFileName.Text;
            fileFilter.iTimeBegin = SelraRix.SearchFile.getSec(BeginDate);
            fileFilter.iTimeEnd = SelraRix.SearchFile.getSec(EndDate);
            fileFilter.iFileType = FilterFileType;
            
            return SelraRix.SearchFile.SearchOnNru(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, searchInfo, fileFilter, null);
        }
        
        /// <summary>
        /// Rebuilds the group picker from scratch, clearing both items and text, and walks every
        /// top-level group with its subgroups.
        /// </summary>
        public void addPUGroupToCBX()
        {
            if (cbxPUGroup.Items != null)
            {
                cbxPUGroup.Items.Clear();
            }
            if (cbxPUGroup.TbxText != null)
            {
                cbxPUGroup.TbxText.Text = string.Empty;
            }
            if (m_globalParam != null && m_globalParam.remotePuGroup != null && m_globalParam.remotePuGroup.GroupList != null)
            {
                for (int index = 0; index < m_globalParam.remotePuGroup.GroupList.Count; ++index)
                {
                    if (m_globalParam.remotePuGroup.GroupList[index] != null)
                    {
                        SelraRix.RemotePuGroup.Group group = (SelraRix.RemotePuGroup.Group)m_globalParam.remotePuGroup.GroupList[index];
                        addCbxPUGroupItem(group);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the group and then, recursively, all its subgroups as flat entries. A group with no
        /// name is not listed, but its subgroups still are.
        /// </summary>
        private void addCbxPUGroupItem(SelraRix.RemotePuGroup.Group group)
        {
            if (group != null)
            {
                if (group.name != null && group.name.Length != 0)
                {
                    if (cbxPUGroup.Items != null)
                    {
                        // Items.Find with false searches only the top level by Name. Since every
                        // entry is added there, a group id already present is not added twice.
                        TreeNode[] nodeList = cbxPUGroup.Items.Find(group.id, false);
                        if (nodeList != null && nodeList.Length == 0)
                        {
                            TreeNode node = new TreeNode();
                            node.Name = group.id;
                            node.Text = group.name;
                            cbxPUGroup.Items.Add(node);
                        }
                    }
                }
                if (group.childGroupList != null)
                {
                    for (int index = 0; index < group.childGroupList.Count; ++index)
                    {
                        if (group.childGroupList[index] != null)
                        {
                            SelraRix.RemotePuGroup.Group childGroup = (SelraRix.RemotePuGroup.Group)group.childGroupList[index];
                            addCbxPUGroupItem(childGroup);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The setter also asks the data sheet to update its panel for the new query kind.
        /// </summary>
        public SearchFilterType CurrentSearchFilterType
        {
            get
            {
                return m_CurrentSearchFilterType;
            }
            set
            {
                m_CurrentSearchFilterType = value;
                m_globalParam.recordDataSheet.panelIsEnable();
            }
        }
        private SearchFilterType m_CurrentSearchFilterType;

        /// <summary>
        /// Looks up groups by the picker's text and collects their PUs, then starts with the first
        /// PU at position 0. No group found shows nothing; groups without PUs show the no-result
        /// message.
        /// </summary>
        private void searchPlatformUsePUGroupBySearch()
        {            
            List<SelraRix.RemotePuGroup.Group> groupList = m_globalParam.remotePuGroup.findGroupByGroupName(cbxPUGroup.TbxText.Text);

            if (groupList != null && groupList.Count > 0)
            {
                getGroupPUList(groupList);
                if (m_GroupPUList != null && m_GroupPUList.Count > 0)
                {
                    m_CurrentPUIndex = 0;
                    puGroupSearchByEveryPU(0);
                }
                else
                {
                    string msg = SelraRix.MultiLanguage.ConvertString("SHOW_BOX_MSG", "NO_SEARCH_RESULT_MSG", "无查询结果");
                    m_globalParam.cuToInterface.showMessageBox(new SelraRix.Event.EventRecord(msg), SelraRix.CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                }
            }
        }

        /// <summary>
        /// PU ids of the chosen groups, in group order and with repeats kept, and the index of the
        /// PU being searched. autoSearchByPUGroup advances the index.
        /// </summary>
        private List<string> m_GroupPUList = new List<string>();
        private int m_CurrentPUIndex;
        private void getGroupPUList(List<SelraRix.RemotePuGroup.Group> groupList)
        {
            m_GroupPUList.Clear();
            foreach (SelraRix.RemotePuGroup.Group group in groupList)
            {
                foreach (string puid in group.puList)
                {
                    m_GroupPUList.Add(puid);
                }
            }
        }
        /// <summary>
        /// Searches the NRU for the PU at m_CurrentPUIndex from the given position. No type is set
        /// in the filter, so it stays 0, which FilterFileType also uses for all types.
        /// </summary>
        private int puGroupSearchByEveryPU(int position = 0)
        {
            SelraRix.GARNEMEX_SearchInfo searchInfo = default(SelraRix.GARNEMEX_SearchInfo);
            searchInfo.iPostition = position;		// 起始位置，第一次为0
            searchInfo.iCount = 128;		// 要获取的记录条数, 由UI调整决定默认128条
            searchInfo.iType = 1;	// 查询类型 0:CUWSearchInfo_Normal 普通查询; 1: 查询并输出总条数 CUWSearchInfo_ReportTotal 

            SelraRix.BVSearchLogAdapt.GARNEMEX_Search_FileFilter fileFilter = default(SelraRix.BVSearchLogAdapt.GARNEMEX_Search_FileFilter);
            fileFilter.puID = m_GroupPUList[m_CurrentPUIndex];
            fileFilter.iChannelIndex = -1;
            fileFilter.iTimeBegin = SelraRix.SearchFile.getSec(BeginDate);
            fileFilter.iTimeEnd = SelraRix.SearchFile.getSec(EndDate);

            return SelraRix.SearchFile.SearchOnNru(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, searchInfo, fileFilter, null);
        }

        /// <summary>
        /// Pages through one PU, then moves to the next. With a page of 128 and a total of 300,
        /// positions 0, 128 and 256 are requested; 384 is not below 300, so the index moves on and
        /// the next PU starts at 0. After the last PU nothing more is sent.
        /// </summary>
        private void autoSearchByPUGroup(SelraRix.GARNEMEX_SearchInfo searchInfo)
        {
            int serachPosition = searchInfo.iPostition + searchInfo.iCount;
            if (serachPosition < searchInfo.iTotalCount)
            {
                puGroupSearchByEveryPU(serachPosition);
            }
            else
            {
                if (m_CurrentPUIndex < m_GroupPUList.Count - 1)
                {
                    ++m_CurrentPUIndex;
                    puGroupSearchByEveryPU(0);
                }
            }
        }

        #endregion

        #region 用户存储
        /// <summary>
        /// Indexes into imageListGroupUser in its key order: group, user online, user offline,
        /// session online, session offline, user agent.
        /// </summary>
        const int GROUP_IMAGE_IDX = 0;
        const int USER_ONLINE_IMAGE_IDX = 1;
        const int USER_OFFLINE_IMAGE_IDX = 2;
        const int SESSION_ONLINE_IMAGE_IDX = 3;
        const int SESSION_OFFLINE_IMAGE_IDX = 4;
        const int USER_AGENT_IMAGE_IDX = 5;

        /// <summary>
        /// User-agent nodes created by the last ShowOnlineUAList, kept so that their ancestors can
        /// be expanded once the whole tree is built.
        /// </summary>
        ArrayList m_UAList = null;
        /// <summary>
        /// Copies the personnel tree's first root into the UA page, with groups and user-agent
        /// leaves only. A missing source tree or a first root that is not a session leaves the page
        /// unchanged or empty.
        /// </summary>
        private void ShowOnlineUAList()
        {
            TreeView allUATreeView = m_globalParam.videoReview.GetTreeViewPersonnalList();
            if (allUATreeView == null)
            {
                return;
            }
            treeViewUARecord.Nodes.Clear();
            m_UAList = new ArrayList();

            if (allUATreeView.Nodes.Count > 0 && allUATreeView.Nodes[0] != null)
            {
                PersonnalList.TreeNodePersonnal sess = (PersonnalList.TreeNodePersonnal)allUATreeView.Nodes[0];
                if (sess.GetNodeType() != PersonnalList.TreeNodePersonnal.NodeType.Session)
                {
                    return;
                }
                PersonnalList.TreeNodePersonnal sNew = new PersonnalList.TreeNodePersonnal(PersonnalList.TreeNodePersonnal.NodeType.Session);
                sNew.Name = sess.Name;
                sNew.Text = sess.Text;
                sNew.ImageIndex = sess.ImageIndex;
                sNew.SelectedImageIndex = sess.ImageIndex;
                treeViewUARecord.Nodes.Add(sNew);
                for (int i = 0; i < sess.Nodes.Count; i++)
                {
                    PersonnalList.TreeNodePersonnal group = (PersonnalList.TreeNodePersonnal)sess.Nodes[i];
                    addGroupNodeToUAPage(sNew.Nodes, group);
                }
                sNew.Expand();

                // Runs after the whole copy is attached, when every Parent chain reaches the
                // session root, so each UA node ends up visible.
                foreach (PersonnalList.TreeNodePersonnal node in m_UAList)
                {
                    if (node != null)
                    {
                        TreeNode tempNode = node.Parent;
                        while ((TreeNode)tempNode != null)
                        {
                            tempNode.Expand();
                            tempNode = tempNode.Parent;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies a group and its subgroups, keeping only user-agent leaves, which are recorded in
        /// m_UAList. The group is attached to its parent after its children are built, and empty
        /// groups are kept.
        /// </summary>
        private PersonnalList.TreeNodePersonnal addGroupNodeToUAPage(TreeNodeCollection parentNodes, PersonnalList.TreeNodePersonnal gNode)
        {
            if (gNode == null)
            {
                return null;
            }
            PersonnalList.TreeNodePersonnal g;
            // A group named "Admin", in any case, becomes a SuperGroup node.
            if (gNode.Name.Equals((string)("Admin"), StringComparison.CurrentCultureIgnoreCase))
            {
                g = new PersonnalList.TreeNodePersonnal(PersonnalList.TreeNodePersonnal.NodeType.SuperGroup);
            }
            else
            {
                g = new PersonnalList.TreeNodePersonnal(PersonnalList.TreeNodePersonnal.NodeType.Group);
            }
            g.Text = gNode.Text;
            g.Name = gNode.Name;
            g.ImageIndex = GROUP_IMAGE_IDX;
            g.SelectedImageIndex = GROUP_IMAGE_IDX;
            for (int i = 0; i < gNode.Nodes.Count; i++)
            {
                PersonnalList.TreeNodePersonnal subNode = (PersonnalList.TreeNodePersonnal)gNode.Nodes[i];
                if (subNode.GetNodeType() == PersonnalList.TreeNodePersonnal.NodeType.Group)
                {
                    addGroupNodeToUAPage(g.Nodes, subNode);
                }
                else if (subNode.GetNodeType() == PersonnalList.TreeNodePersonnal.NodeType.UserAgent)
                {
                    PersonnalList.TreeNodePersonnal UANode = addUserNode(g.Nodes, subNode, PersonnalList.TreeNodePersonnal.NodeType.UserAgent);
                    m_UAList.Add(UANode);
                }
            }
            parentNodes.Add(g);
            return g;
        }

        /// <summary>
        /// Same copy as ShowOnlineUAList for the user page, with no expansion of deeper levels and
        /// no UA list.
        /// </summary>
        private void ShowUserList()
        {
            TreeView allUATreeView = m_globalParam.videoReview.GetTreeViewPersonnalList();
            if (allUATreeView == null)
            {
                return;
            }
            treeViewUserRecord.Nodes.Clear();

            if (allUATreeView.Nodes.Count > 0 && allUATreeView.Nodes[0] != null)
            {
                PersonnalList.TreeNodePersonnal sess = (PersonnalList.TreeNodePersonnal)allUATreeView.Nodes[0];
                if (sess.GetNodeType() != PersonnalList.TreeNodePersonnal.NodeType.Session)
                {
                    return;
                }
                PersonnalList.TreeNodePersonnal sNew = new PersonnalList.TreeNodePersonnal(PersonnalList.TreeNodePersonnal.NodeType.Session);
                sNew.Name = sess.Name;
                sNew.Text = sess.Text;
                sNew.ImageIndex = sess.ImageIndex;
                sNew.SelectedImageIndex = sess.ImageIndex;
                treeViewUserRecord.Nodes.Add(sNew);
                for (int i = 0; i < sess.Nodes.Count; i++)
                {
                    PersonnalList.TreeNodePersonnal group = (PersonnalList.TreeNodePersonnal)sess.Nodes[i];
                    addGroupNodeToUserPage(sNew.Nodes, group);
                }
                sNew.Expand();
            }
        }

        /// <summary>
        /// Copies a group for the user page. Both user and user-agent leaves become User nodes, and
        /// a name already present in the group is skipped, so one person appears once per group.
        /// </summary>
        private PersonnalList.TreeNodePersonnal addGroupNodeToUserPage(TreeNodeCollection parentNodes, PersonnalList.TreeNodePersonnal gNode)
        {
            if (gNode == null)
            {
                return null;
            }
            PersonnalList.TreeNodePersonnal g;
            if (gNode.Name.Equals((string)("Admin"), StringComparison.CurrentCultureIgnoreCase))
            {
                g = new PersonnalList.TreeNodePersonnal(PersonnalList.TreeNodePersonnal.NodeType.SuperGroup);
            }
            else
            {
                g = new PersonnalList.TreeNodePersonnal(PersonnalList.TreeNodePersonnal.NodeType.Group);
            }
            g.Text = gNode.Text;
            g.Name = gNode.Name;
            g.ImageIndex = GROUP_IMAGE_IDX;
            g.SelectedImageIndex = GROUP_IMAGE_IDX;
            for (int i = 0; i < gNode.Nodes.Count; i++)
            {
                PersonnalList.TreeNodePersonnal subNode = (PersonnalList.TreeNodePersonnal)gNode.Nodes[i];
                if (subNode.GetNodeType() == PersonnalList.TreeNodePersonnal.NodeType.Group)
                {
                    addGroupNodeToUserPage(g.Nodes, subNode);
                }
                else if (subNode.GetNodeType() == PersonnalList.TreeNodePersonnal.NodeType.User || subNode.GetNodeType() == PersonnalList.TreeNodePersonnal.NodeType.UserAgent)
                {
                    if (!JudgeUserNodeIsExist(g, subNode, PersonnalList.TreeNodePersonnal.NodeType.User))
                    {
                        addUserNode(g.Nodes, subNode, PersonnalList.TreeNodePersonnal.NodeType.User);
                    }
                }
            }
            parentNodes.Add(g);
            return g;
        }
        /// <summary>
        /// True if the group already holds a node of the given kind with the same Name, compared
        /// exactly.
        /// </summary>
        private bool JudgeUserNodeIsExist(PersonnalList.TreeNodePersonnal groupNode, PersonnalList.TreeNodePersonnal userNode, PersonnalList.TreeNodePersonnal.NodeType nodeType)
        {
            bool bIsExist = false;
            foreach (PersonnalList.TreeNodePersonnal tempNode in groupNode.Nodes)
            {
                if (tempNode.GetNodeType() == nodeType)
                {
                    if (tempNode.Name.Equals(userNode.Name))
                    {
                        bIsExist = true;
                        break;
                    }
                }
            }
            return bIsExist;
        }

        /// <summary>
        /// Copies one person node as the given kind. A User gets the online or offline icon from
        /// IsOnline. A UserAgent keeps the source icon and DeviceID, which CurrentPuId and
        /// SearchFileByUser read.
        /// </summary>
        private PersonnalList.TreeNodePersonnal addUserNode(TreeNodeCollection parentNodes, PersonnalList.TreeNodePersonnal node, PersonnalList.TreeNodePersonnal.NodeType nodeType)
        {
            if (node == null)
            {
                return null;
            }
            PersonnalList.TreeNodePersonnal n = new PersonnalList.TreeNodePersonnal(nodeType);
            n.Text = node.Text;
            n.Name = node.Name;
            if (nodeType == PersonnalList.TreeNodePersonnal.NodeType.User)
            {
                if (node.IsOnline == true)
                {
                    n.ImageIndex = USER_ONLINE_IMAGE_IDX;
                    n.SelectedImageIndex = USER_ONLINE_IMAGE_IDX;
                }
                else
                {
                    n.ImageIndex = USER_OFFLINE_IMAGE_IDX;
                    n.SelectedImageIndex = USER_OFFLINE_IMAGE_IDX;
                }
            }
            else if (nodeType == PersonnalList.TreeNodePersonnal.NodeType.UserAgent)
            {
                n.DeviceID = node.DeviceID;
                n.ImageIndex = node.ImageIndex;
                n.SelectedImageIndex = node.ImageIndex;
            }
            // The user menu's only item runs toolStripMenuItemUser_Click on the node under the
            // pointer.
            n.ContextMenuStrip = contextMenuStripUser;
            n.IsOnline = node.IsOnline;
            parentNodes.Add(n);
            return n;
        }

        #endregion

        /// <summary>
        /// Handles switching between the PU and UA pages inside the device tab, with the same
        /// clearing and tree refresh as tabControl_Selected.
        /// </summary>
        private void tabControlDeviceRecord_Selected(object sender, TabControlEventArgs e)
        {
            m_globalParam.recordDataSheet.clearDataSheet();
            m_globalParam.recordDataSheet.resetPageNumber();
            m_globalParam.nruList.clearAfterSwitch();

            if (tabControlDeviceRecord.SelectedTab == tabPagePU)
            {
                searchTree_RecordCheck.SetTree(treeView_DeviceRecord, false);
                refreshDeviceEquipmentList();
                toolStripMenuItemPlatformSearchAll.Visible = false;
            }
            else if (tabControlDeviceRecord.SelectedTab == tabPageUA)
            {
                searchTree_RecordCheck.SetTree(treeViewUARecord, true);
                ShowOnlineUAList();
            }
        }

        /// <summary>
        /// Handles switching between the PU and user pages inside the platform tab. The NRU list is
        /// requested before the PU tree is rebuilt.
        /// </summary>
        private void tabControlRemoteRecord_Selected(object sender, TabControlEventArgs e)
        {
            m_globalParam.recordDataSheet.clearDataSheet();
            m_globalParam.recordDataSheet.resetPageNumber();
            m_globalParam.nruList.clearAfterSwitch();

            if (tabControlRemoteRecord.SelectedTab == tabPageRemotePU)
            {
                searchTree_RecordCheck.SetTree(treeView_RemoteRecord, false);
                m_globalParam.nruList.getNruList();
                refreshRemoteEquipmentList();
            }
            else if (tabControlRemoteRecord.SelectedTab == tabPageRemoteUser)
            {
                searchTree_RecordCheck.SetTree(treeViewUserRecord, true);
                ShowUserList();
            }
        }

        /// <summary>
        /// Owner-draws node text. "name[|](code)" splits on any '[', '|' or ']' into name and code,
        /// and only the first two pieces are drawn. A node with two pieces is drawn only when it
        /// sits to the right of its parent. A single-piece root is drawn when its X is at least 0,
        /// and a single-piece child when it is right of its parent.
        /// </summary>
        private void treeViewUARecord_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (e == null || e.Node == null || String.IsNullOrEmpty(e.Node.Text))
            {
                return;
            }
            char[] splitChar = "[|]".ToCharArray();
            string[] nodeStr = e.Node.Text.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);
            Font font = treeViewUARecord.Font;
            SizeF sf = e.Graphics.MeasureString(nodeStr[0], font);
            // Centers the text in the row: with a 24-pixel row and 14-pixel text it starts 5
            // pixels down.
            PointF ptText = new PointF(e.Node.Bounds.Location.X, e.Node.Bounds.Location.Y + (e.Node.Bounds.Height - sf.Height) / 2f);
            if (nodeStr.Length > 1)
            {
                if (e.Node.Bounds.X > e.Node.Parent.Bounds.X)
                {
                    e.Graphics.DrawString(nodeStr[0], font, Brushes.Black, ptText);
                    // The gray code starts 5 pixels before the end of the measured name. A name 30
                    // pixels wide at Left 40 puts the code at 65.
                    e.Graphics.DrawString(nodeStr[1], font, Brushes.Gray, new PointF(e.Node.Bounds.Left + (sf.Width) - 5, e.Node.Bounds.Top + (e.Node.Bounds.Height - sf.Height) / 2));
                    return;
                }
            }
            else if (e.Node.Parent == null)
            {
                if (e.Node.Bounds.X >= 0)
                {
                    e.Graphics.DrawString(nodeStr[0], font, Brushes.Black, ptText);
                }
            }
            if (e.Node.Parent != null)
            {
                if (e.Node.Bounds.X > e.Node.Parent.Bounds.X)
                {
                    e.Graphics.DrawString(nodeStr[0], font, Brushes.Black, ptText);
                }
            }
        }

        /// <summary>
        /// Same drawing rules as treeViewUARecord_DrawNode, applied to the user page.
        /// </summary>
        private void treeViewUserRecord_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (e == null || e.Node == null || String.IsNullOrEmpty(e.Node.Text))
            {
                return;
            }
            char[] splitChar = "[|]".ToCharArray();
            string[] nodeStr = e.Node.Text.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);
            Font font = treeViewUserRecord.Font;
            SizeF sf = e.Graphics.MeasureString(nodeStr[0], font);
            PointF ptText = new PointF(e.Node.Bounds.Location.X, e.Node.Bounds.Location.Y + (e.Node.Bounds.Height - sf.Height) / 2f);
            if (nodeStr.Length > 1)
            {
                if (e.Node.Bounds.X > e.Node.Parent.Bounds.X)
                {
                    e.Graphics.DrawString(nodeStr[0], font, Brushes.Black, ptText);
                    e.Graphics.DrawString(nodeStr[1], font, Brushes.Gray, new PointF(e.Node.Bounds.Left + (sf.Width) - 5, e.Node.Bounds.Top + (e.Node.Bounds.Height - sf.Height) / 2));
                    return;
                }
            }
            else if (e.Node.Parent == null)
            {
                if (e.Node.Bounds.X >= 0)
                {
                    e.Graphics.DrawString(nodeStr[0], font, Brushes.Black, ptText);
                }
            }
            if (e.Node.Parent != null)
            {
                if (e.Node.Bounds.X > e.Node.Parent.Bounds.X)
                {
                    e.Graphics.DrawString(nodeStr[0], font, Brushes.Black, ptText);
                }
            }
        }

        /// <summary>
        /// Two-piece texts, such as the PU "name[|](code)", are always drawn in black and gray. A
        /// single-piece root is drawn only when its X is above 0. A single-piece child right of its
        /// parent is drawn gray if it is a PU and black otherwise, such as a channel.
        /// </summary>
        private void treeView_DeviceRecord_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (e == null || e.Node == null || String.IsNullOrEmpty(e.Node.Text))
            {
                return;
            }
            char[] splitChar = "[|]".ToCharArray();
            string[] nodeStr = e.Node.Text.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);
            Font font = treeView_DeviceRecord.Font;
            SizeF sf = e.Graphics.MeasureString(nodeStr[0], font);
            PointF ptText = new PointF(e.Node.Bounds.Location.X, e.Node.Bounds.Location.Y + (e.Node.Bounds.Height - sf.Height) / 2f);
            if (nodeStr.Length > 1)
            {
                e.Graphics.DrawString(nodeStr[0], font, Brushes.Black, ptText);
                e.Graphics.DrawString(nodeStr[1], font, Brushes.Gray, new PointF(e.Node.Bounds.Left + (sf.Width) - 5, e.Node.Bounds.Top + (e.Node.Bounds.Height - sf.Height) / 2));
                return;
            }
            else if (e.Node.Parent == null)
            {
                if (e.Node.Bounds.X > 0)
                {
                    e.Graphics.DrawString(nodeStr[0], font, Brushes.Black, ptText);
                }
            }
            if (e.Node.Parent != null)
            {
                if (e.Node.Bounds.X > e.Node.Parent.Bounds.X)
                {
                    // Children here are created as TreeNodeInType, and the cast relies on that.
                    if (((TreeNodeInType)e.Node).type == TreeNodeInType.Type.Pu)
                    {
                        e.Graphics.DrawString(nodeStr[0], font, Brushes.Gray, ptText);//PU节点文本置灰
                    }
                    else
                    {
                        e.Graphics.DrawString(nodeStr[0], font, Brushes.Black, ptText);
                    }
                }
            }
        }

        /// <summary>
        /// Same drawing rules as treeView_DeviceRecord_DrawNode, applied to the platform tree.
        /// </summary>
        private void treeView_RemoteRecord_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (e == null || e.Node == null || String.IsNullOrEmpty(e.Node.Text))
            {
                return;
            }
            char[] splitChar = "[|]".ToCharArray();
            string[] nodeStr = e.Node.Text.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);
            Font font = treeView_RemoteRecord.Font;
            SizeF sf = e.Graphics.MeasureString(nodeStr[0], font);
            PointF ptText = new PointF(e.Node.Bounds.Location.X, e.Node.Bounds.Location.Y + (e.Node.Bounds.Height - sf.Height) / 2f);
            if (nodeStr.Length > 1)
            {
                e.Graphics.DrawString(nodeStr[0], font, Brushes.Black, ptText);
                e.Graphics.DrawString(nodeStr[1], font, Brushes.Gray, new PointF(e.Node.Bounds.Left + (sf.Width) - 5, e.Node.Bounds.Top + (e.Node.Bounds.Height - sf.Height) / 2));
                return;
            }
            else if (e.Node.Parent == null)
            {
                if (e.Node.Bounds.X > 0)
                {
                    e.Graphics.DrawString(nodeStr[0], font, Brushes.Black, ptText);
                }
            }
            if (e.Node.Parent != null)
            {
                if (e.Node.Bounds.X > e.Node.Parent.Bounds.X)
                {
                    if (((TreeNodeInType)e.Node).type == TreeNodeInType.Type.Pu)
                    {
                        e.Graphics.DrawString(nodeStr[0], font, Brushes.Gray, ptText);//PU节点文本置灰
                    }
                    else
                    {
                        e.Graphics.DrawString(nodeStr[0], font, Brushes.Black, ptText);
                    }
                }
            }
        }

        /// <summary>
        /// Local PU roots always have two pieces and are drawn black and gray. A single-piece root
        /// is drawn gray when its X is above 0, and channels are drawn black when right of their
        /// parent.
        /// </summary>
        private void treeViewLocalRecord_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (e == null || e.Node == null || String.IsNullOrEmpty(e.Node.Text))
            {
                return;
            }
            char[] splitChar = "[|]".ToCharArray();
            string[] nodeStr = e.Node.Text.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);
            Font font = treeViewLocalRecord.Font;
            SizeF sf = e.Graphics.MeasureString(nodeStr[0], font);
            PointF ptText = new PointF(e.Node.Bounds.Location.X, e.Node.Bounds.Location.Y + (e.Node.Bounds.Height - sf.Height) / 2f);
            if (nodeStr.Length > 1)
            {
                e.Graphics.DrawString(nodeStr[0], font, Brushes.Black, ptText);
                e.Graphics.DrawString(nodeStr[1], font, Brushes.Gray, new PointF(e.Node.Bounds.Left + (sf.Width) - 5, e.Node.Bounds.Top + (e.Node.Bounds.Height - sf.Height) / 2));
                return;
            }
            else if (e.Node.Parent == null)
            {
                if (e.Node.Bounds.X > 0)
                {
                    e.Graphics.DrawString(nodeStr[0], font, Brushes.Gray, ptText);
                }
            }
            if (e.Node.Parent != null)
            {
                if (e.Node.Parent.Bounds.X < e.Node.Bounds.X)
                {
                    e.Graphics.DrawString(nodeStr[0], font, Brushes.Black, ptText);
                }
            }
        }

        /// <summary>
        /// Unlike the other menu searches there is no null check. SearchFileByUser reads the
        /// selected node directly, so a node must be selected.
        /// </summary>
        private void toolStripMenuItemUser_Click(object sender, EventArgs e)
        {
            IsAdvancedQuery = false;
            CurrentSearchFilterType = SearchFilterType.SearchFilterType_Other;
            m_globalParam.recordDataSheet.clearDataSheet();
            m_globalParam.recordDataSheet.resetPageNumber();
            SearchFileByUser();
        }

        /// <summary>
        /// On the device UA page it searches the selected agent's DeviceID on the PU itself. On the
        /// platform user page it searches the NRU by the selected user's Name, with no PU. Any
        /// other page returns -1 without sending.
        /// </summary>
        private int SearchFileByUser()
        {
            int res = -1;
            SelraRix.GARNEMEX_SearchInfo searchInfo = default(SelraRix.GARNEMEX_SearchInfo);
            searchInfo.iPostition = 0;		// 起始位置，第一次为0
            searchInfo.iCount = 128;		// 要获取的记录条数, 由UI调整决定默认128条
            searchInfo.iType = 1;	// 查询类型 0:CUWSearchInfo_Normal 普通查询; 1: 查询并输出总条数 CUWSearchInfo_ReportTotal 
            SelraRix.BVSearchLogAdapt.GARNEMEX_Search_FileFilter fileFilter = default(SelraRix.BVSearchLogAdapt.GARNEMEX_Search_FileFilter);
            fileFilter.iChannelIndex = -1;
            fileFilter.iTimeBegin = SelraRix.SearchFile.getSec(BeginDate);
            fileFilter.iTimeEnd = SelraRix.SearchFile.getSec(EndDate);
            fileFilter.iFileType = FilterFileType;
            if (this.tabControl.SelectedTab == this.tabPage_DeviceRecord)
            {
                if (this.tabControlDeviceRecord.SelectedTab == this.tabPageUA)
                {
                    PersonnalList.TreeNodePersonnal uaNode = (PersonnalList.TreeNodePersonnal)treeViewUARecord.SelectedNode;
                    fileFilter.puID = uaNode.DeviceID;
                    res = SelraRix.SearchFile.SearchOnPu(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, fileFilter.puID, searchInfo, fileFilter, null);
                }
            }
            else if (this.tabControl.SelectedTab == this.tabPage_RemoteRecord)
            {
                if (this.tabControlRemoteRecord.SelectedTab == this.tabPageRemoteUser)
                {
                    fileFilter.puID = "";
                    fileFilter.userID = treeViewUserRecord.SelectedNode.Name;
                    res = SelraRix.SearchFile.SearchOnNru(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, searchInfo, fileFilter, null);
                }
            }
            return res;
        }

        /// <summary>
        /// Makes a right-click select the clicked node, which CurrentPuId and SearchFileByUser then
        /// read as SelectedNode.
        /// </summary>
        private void treeViewUARecord_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            this.treeViewUARecord.SelectedNode = e.Node;
        }

        private void treeViewUserRecord_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            this.treeViewUserRecord.SelectedNode = e.Node;
        }

        private void contextMenuStripRemote_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        
    }
}
