/*
 * Shows the session's devices in a tree with their channels as child nodes, and registers itself
 * as the LeftPanel of RecordPlayRemote when built. A double-click on a channel node first lets
 * RecordPlayRemote refuse through CheckQueryRecord, then gives it the device and channel with
 * QueryRecord, then sends a record-file search for that channel and the chosen day.
 * onServerDisconnect clears the tree and passes the disconnect on to RecordPlayRemote.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using SelraRix;
using static SelraRix.CuSession;

namespace EvneTra
{
    /// <summary>
    /// Left panel of the remote playback page: the devices and channels of the session and the day
    /// to search. Double-clicking a channel searches the recorder's files of that day for the
    /// selected player; the answer reaches UCRecordPlayRemote.OnSearchResponse.
    /// </summary>
    public class UCRecordPlayRemoteLeftPanel : UserControl
    {
        private MonitorGlobalParam m_globalParam;
        private TreeView treeViewDevice;
        private DateTimePicker dateTimePickerDay;

        public UCRecordPlayRemoteLeftPanel(MonitorGlobalParam globalParam)
        {
            m_globalParam = globalParam;
            treeViewDevice = new TreeView();
            treeViewDevice.Name = "treeViewDevice";
            treeViewDevice.Dock = DockStyle.Fill;
            treeViewDevice.HideSelection = false;
            treeViewDevice.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(treeViewDevice_NodeMouseDoubleClick);
            dateTimePickerDay = new DateTimePicker();
            dateTimePickerDay.Name = "dateTimePickerDay";
            dateTimePickerDay.Dock = DockStyle.Top;
            dateTimePickerDay.Format = DateTimePickerFormat.Short;
            this.Controls.Add(treeViewDevice);
            this.Controls.Add(dateTimePickerDay);
            // RecordPlayRemote must already exist when this panel is built, or this line throws.
            m_globalParam.RecordPlayRemote.LeftPanel = this;
        }

        /// <summary>
        /// Rebuilds the tree from the session's devices: one node per device, one per channel.
        /// </summary>
        public void refreshSession(Session session)
        {
            treeViewDevice.BeginUpdate();
            treeViewDevice.Nodes.Clear();
            if (session != null && session.puList != null)
            {
                foreach (Pu pu in session.puList)
                {
                    // A device node is added even when the device has no channel info, and then it
                    // has no children.
                    TreeNode puNode = treeViewDevice.Nodes.Add(pu.id, pu.Name);
                    if (pu.channel == null || pu.channel.deviceInfo == null)
                    {
                        continue;
                    }
                    foreach (Channel channel in pu.channel.deviceInfo)
                    {
                        // A channel node uses its number as key, e.g. "3" for channel 3, and only
                        // channel nodes get a Tag, so a double-click on a device node does
                        // nothing.
                        TreeNode channelNode = puNode.Nodes.Add(channel.channelNo.ToString(), channel.channelName);
                        channelNode.Tag = channel;
                    }
                }
            }
            treeViewDevice.EndUpdate();
        }

        public void onServerDisconnect()
        {
            treeViewDevice.Nodes.Clear();
            m_globalParam.RecordPlayRemote.onServerDisconnect();
        }

        private void treeViewDevice_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            Channel channel = e.Node.Tag as Channel;
            // All checks run before anything is changed, so a refused query leaves
            // RecordPlayRemote as it was.
            if (channel == null || m_globalParam.garnemexSession.DefaultSession == null || !m_globalParam.RecordPlayRemote.CheckQueryRecord())
            {
                return;
            }
            m_globalParam.RecordPlayRemote.QueryRecord(channel.parent.id, channel.channelNo);

            GARNEMEX_SearchInfo searchInfo = default(GARNEMEX_SearchInfo);
            searchInfo.iPostition = 0;
            searchInfo.iCount = 128;
            searchInfo.iType = 1;
            BVSearchLogAdapt.GARNEMEX_Search_FileFilter fileFilter = default(BVSearchLogAdapt.GARNEMEX_Search_FileFilter);
            fileFilter.puID = channel.parent.id;
            // Unlike the GPS search, the filter names the one channel that was double-clicked.
            fileFilter.iChannelIndex = channel.channelNo;
            fileFilter.iTimeBegin = SearchFile.getSec(dateTimePickerDay.Value.Date);
            // The range covers the whole chosen day, from 00:00:00 to 23:59:59.
            fileFilter.iTimeEnd = SearchFile.getSec(dateTimePickerDay.Value.Date.AddDays(1).AddSeconds(-1));
            fileFilter.iFileType = (int)BVSearchLogAdapt.GARNEMEX_STORAGE_FILE_TYPE.GARNEMEX_STORAGE_FILE_TYPE_RECORD;
            // The last argument is null here, where the GPS search passes the device id.
            SearchFile.SearchOnNru(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session, searchInfo, fileFilter, null);
        }
    }
}
