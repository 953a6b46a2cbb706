using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Collections;
using SelraRix;
using static SelraRix.Event;
using static SelraRix.NetworkCmdSend;
using static SelraRix.CuSession;
using static SelraRix.UserGroupInfo;
using static SelraRix.RemotePuGroup;

namespace ElleVo
{
    /// <summary>
    /// UserControl hosting the device tree plus, docked above it, a search box, a load-progress
    /// control and a PU count display; tree changes are made on the UI thread, and LoadNewPuListV2
    /// marshals its results back through Invoke and BeginInvoke.
    /// </summary>
    public class PUManageLeftSetting : UserControl
    {
        /// <summary>
        /// Shared application state: the session layer (garnemexSession), the command queue
        /// (netCmdSender), the right-hand pages (globalPage), the group list (remotePuGroup) and
        /// config; most methods dereference it without a null check.
        /// </summary>
        public ManagerGlobalParam m_globalParam;
        /// <summary>
        /// Image indexes for PU nodes. Besides choosing the icon, ImageIndex is read back as the
        /// PU's online state by onNotifyPuChannel and FindPosAfterLastOnlinePu, so a PU node must
        /// carry one of these two values; offline is online plus one.
        /// </summary>
        internal const int IMAGE_IDX_PU_DEVICE_ONLINE = 12;
        internal const int IMAGE_IDX_PU_DEVICE_OFFLINE = 13;
        /// <summary>
        /// Image indexes for the session root; createSessionNode sets the online one.
        /// </summary>
        const int IMAGE_IDX_SESSION_DEVICE_ONLINE = 14;
        const int IMAGE_IDX_SESSION_DEVICE_OFFLINE = 15;
        /// <summary>
        /// Total PUs in the default session, including offline PUs hidden from the tree; shown by
        /// puQuantityShowManageLeft together with m_iOnlinePuCount.
        /// </summary>
        int m_iPuCount = 0;
        /// <summary>
        /// Online PU count, recomputed on full loads and moved up or down by one as
        /// onNotifyPuChannel sees status changes.
        /// </summary>
        int m_iOnlinePuCount = 0;
        const bool bOnlinePuOnTop = true;
        /// <summary>
        /// Counts how often AddPuNode was asked to add a PU already present under the root; only
        /// written to its console message and never reset.
        /// </summary>
        int added = 0;

        /// <summary>
        /// Batch delete dialog created by the session node menu; onDeletePu forwards each removed
        /// PU node to it while its flag is 1.
        /// </summary>
        ElleVo.PUControlManager.FormDeleteDevice formDeleteDevice;

        /// <summary>
        /// Comparer installed as the tree's TreeViewNodeSorter, used whenever TreeNodeSort or
        /// ManualSortDeviceList sorts the tree.
        /// </summary>
        PuNodeSortString m_puNodeSortString = null;
        TreeNode m_currentNode = null;//点击右键的节点
        /// <summary>
        /// Saved here and in AfterSelect so RepositionScrollBar can select it again after a sort.
        /// </summary>
        TreeNode m_selectedNode = null;//鼠标选中的节点
        /// <summary>
        /// Captured on vertical scroll and on selection, and put back as TopNode after sorting so
        /// the visible part of the tree does not jump.
        /// </summary>
        TreeNode m_topTreeNode = null;//顶节点
        /// <summary>
        /// Captured by the horizontal scroll handler and restored with SetHScrollPos after every
        /// sort.
        /// </summary>
        int m_iHorizonPos = 0;//滑动条水平偏移量
        /// <summary>
        /// Alert input names per PU, shared by all instances because it is static. nodeName[0]
        /// holds the PU key Name[|](id) and nodeName[k] the name of alert input k-1;
        /// updatePuDeviceStatus reads alert input node text from here and adds an entry filled with
        /// "AlertIn" for a PU it has not seen. Entries are never removed in this class.
        /// </summary>
        public static List<NodeInfo> NodeInfoList = new List<NodeInfo>();
        /// <summary>
        /// Holds the alert input node last passed to showAlertIn; static, so every instance shares
        /// the same reference.
        /// </summary>
        public static TreeNode tmpAlertInNode = new TreeNode();

        /// <summary>
        /// Tree node for one device of a PU. Type and PuDeviceIndex identify the device; for
        /// channels PuDeviceIndex is the channel number reported by the PU, for the other types it
        /// is the position 0..count-1 in the PU's list.
        /// </summary>
        public class TreeNodePuDevice : TreeNode
        {
            /// <summary>
            /// Image indexes into imageListPuDevice. Each offline icon is the online index plus
            /// one, which updatePuDeviceStatus relies on when it adds 0 or 1 to a base index; they
            /// must match the key order set in InitializeComponent.
            /// </summary>
            internal const int IMAGE_IDX_CHANNEL_ONLINE = 0;
            internal const int IMAGE_IDX_CHANNEL_OFFLINE = 1;

            internal const int IMAGE_IDX_VIDEOIN_ONLINE = 2;
            internal const int IMAGE_IDX_VIDEOIN_OFFLINE = 3;

            internal const int IMAGE_IDX_AUDIOIN_ONLINE = 4;
            internal const int IMAGE_IDX_AUDIOIN_OFFLINE = 5;

            internal const int IMAGE_IDX_AUDIOOUT_ONLINE = 6;
            internal const int IMAGE_IDX_AUDIOOUT_OFFLINE = 7;

            internal const int IMAGE_IDX_GPS_ONLINE = 8;
            internal const int IMAGE_IDX_GPS_OFFLINE = 9;
            internal const int IMAGE_IDX_PTZ_ONLINE = 10;
            internal const int IMAGE_IDX_PTZ_OFFLINE = 11;

            internal const int IMAGE_IDX_SERIAL_ONLINE = 16;
            internal const int IMAGE_IDX_SERIAL_OFFLINE = 17;

            internal const int IMAGE_IDX_STORAGE_ONLINE = 18;
            internal const int IMAGE_IDX_STORAGE_OFFLINE = 19;

            internal const int IMAGE_IDX_ETHERNET_ONLINE = 20;
            internal const int IMAGE_IDX_ETHERNET_OFFLINE = 21;

            internal const int IMAGE_IDX_PU_SERVER_ONLINE = 22;
            internal const int IMAGE_IDX_PU_SERVER_OFFLINE = 23;

            internal const int IMAGE_IDX_RADIO_ONLINE = 24;
            internal const int IMAGE_IDX_RADIO_OFFLINE = 25;

            internal const int IMAGE_IDX_WIFI_ONLINE = 26;
            internal const int IMAGE_IDX_WIFI_OFFLINE = 27;

            internal const int IMAGE_IDX_ALERTIN_ONLINE = 29;
            internal const int IMAGE_IDX_ALERTIN_OFFLINE = 30;

            internal const int IMAGE_IDX_ALERTOUT_ONLINE = 31;
            internal const int IMAGE_IDX_ALERTOUT_OFFLINE = 32;

            /// <summary>
            /// Device categories. updatePuDeviceStatus indexes its per-type array with (int)Type,
            /// so the values must stay in the same order as that array; DEVICE_END marks a node
            /// whose type was never set.
            /// </summary>
            public enum PU_DEVICE_TYPE
            {
                CHANNEL = 0,
                VIDEO_IN,
                AUDIO_IN,
                AUDIO_OUT,
                GPS,
                PTZ,
                SERIAL_Port,
                ALERT_IN,
                ALERT_OUT,
                STORAGE,
                DEVICE_END
            }
            /// <summary>
            /// Index of a device node that has not been given a device yet.
            /// </summary>
            internal const int PU_DEVICE_NO_INDEX = -1;
            PU_DEVICE_TYPE m_type;
            int m_index;
            /// <summary>
            /// Extra index set only on serial port nodes created by updatePuDeviceStatus: the
            /// channelNo of the matching serial entry, or 0x00010100 plus the position when the
            /// serial list has no entry at that position.
            /// </summary>
            public int tsp_device_index = -1;

            /// <summary>
            /// New nodes start untyped (DEVICE_END) with no index; callers set Type and
            /// PuDeviceIndex right after construction.
            /// </summary>
            public TreeNodePuDevice()
            {
                m_type = PU_DEVICE_TYPE.DEVICE_END;
                m_index = PU_DEVICE_NO_INDEX;
            }
            public int PuDeviceIndex
            {
                get { return m_index; }
                set { m_index = value; }
            }

            public PU_DEVICE_TYPE Type
            {
                get { return m_type; }
                set { m_type = value; }
            }

            /// <summary>
            /// Orders two device nodes: types come in enum order from CHANNEL to STORAGE, and two
            /// nodes of the same type are ordered by index; a negative result puts this node first.
            /// For example GPS index 0 against CHANNEL 3 returns 1, and AUDIO_IN 2 against AUDIO_IN
            /// 5 returns -3. Each block is reached only when neither node has an earlier type.
            /// </summary>
            public int CompareNodeType(TreeNodePuDevice newNodeDevice) 
            {
                if (Type == PU_DEVICE_TYPE.CHANNEL && newNodeDevice.Type != PU_DEVICE_TYPE.CHANNEL) 
                {
                    return -1;
                }
                else if (Type != PU_DEVICE_TYPE.CHANNEL && newNodeDevice.Type == PU_DEVICE_TYPE.CHANNEL) 
                {
                    return 1;
                }
                else if (Type == PU_DEVICE_TYPE.CHANNEL && newNodeDevice.Type == PU_DEVICE_TYPE.CHANNEL) 
                {
                    // Same type on both sides: the difference of the two indexes decides the
                    // order.
                    return PuDeviceIndex - newNodeDevice.PuDeviceIndex;
                }

                if (Type == PU_DEVICE_TYPE.VIDEO_IN && newNodeDevice.Type != PU_DEVICE_TYPE.VIDEO_IN) 
                {
                    return -1;
                }
                else if (Type != PU_DEVICE_TYPE.VIDEO_IN && newNodeDevice.Type == PU_DEVICE_TYPE.VIDEO_IN)
                {
                    return 1;
                }
                else if (Type == PU_DEVICE_TYPE.VIDEO_IN && newNodeDevice.Type == PU_DEVICE_TYPE.VIDEO_IN) 
                {
                    return PuDeviceIndex - newNodeDevice.PuDeviceIndex;
                }

                if (Type == PU_DEVICE_TYPE.AUDIO_IN && newNodeDevice.Type != PU_DEVICE_TYPE.AUDIO_IN)
                {
                    return -1;
                }
                else if (Type != PU_DEVICE_TYPE.AUDIO_IN && newNodeDevice.Type == PU_DEVICE_TYPE.AUDIO_IN)
                {
                    return 1;
                }
                else if (Type == PU_DEVICE_TYPE.AUDIO_IN && newNodeDevice.Type == PU_DEVICE_TYPE.AUDIO_IN)
                {
                    return PuDeviceIndex - newNodeDevice.PuDeviceIndex;
                }

                if (Type == PU_DEVICE_TYPE.AUDIO_OUT && newNodeDevice.Type != PU_DEVICE_TYPE.AUDIO_OUT)
                {
                    return -1;
                }
                else if (Type != PU_DEVICE_TYPE.AUDIO_OUT && newNodeDevice.Type == PU_DEVICE_TYPE.AUDIO_OUT)
                {
                    return 1;
                }
                else if (Type == PU_DEVICE_TYPE.AUDIO_OUT && newNodeDevice.Type == PU_DEVICE_TYPE.AUDIO_OUT)
                {
                    return PuDeviceIndex - newNodeDevice.PuDeviceIndex;
                }

                if (Type == PU_DEVICE_TYPE.GPS && newNodeDevice.Type != PU_DEVICE_TYPE.GPS)
                {
                    return -1;
                }
                else if (Type != PU_DEVICE_TYPE.GPS && newNodeDevice.Type == PU_DEVICE_TYPE.GPS)
                {
                    return 1;
                }
                else if (Type == PU_DEVICE_TYPE.GPS && newNodeDevice.Type == PU_DEVICE_TYPE.GPS)
                {
                    return PuDeviceIndex - newNodeDevice.PuDeviceIndex;
                }

                if (Type == PU_DEVICE_TYPE.PTZ && newNodeDevice.Type != PU_DEVICE_TYPE.PTZ)
                {
                    return -1;
                }
                else if (Type != PU_DEVICE_TYPE.PTZ && newNodeDevice.Type == PU_DEVICE_TYPE.PTZ)
                {
                    return 1;
                }
                else if (Type == PU_DEVICE_TYPE.PTZ && newNodeDevice.Type == PU_DEVICE_TYPE.PTZ)
                {
                    return PuDeviceIndex - newNodeDevice.PuDeviceIndex;
                }

                if (Type == PU_DEVICE_TYPE.SERIAL_Port && newNodeDevice.Type != PU_DEVICE_TYPE.SERIAL_Port) 
                {
                    return -1;
                }
                else if (Type != PU_DEVICE_TYPE.SERIAL_Port && newNodeDevice.Type == PU_DEVICE_TYPE.SERIAL_Port)
                {
                    return 1;
                }
                else if (Type == PU_DEVICE_TYPE.SERIAL_Port && newNodeDevice.Type == PU_DEVICE_TYPE.SERIAL_Port)
                {
                    return PuDeviceIndex - newNodeDevice.PuDeviceIndex;
                }

                if (Type == PU_DEVICE_TYPE.ALERT_IN && newNodeDevice.Type != PU_DEVICE_TYPE.ALERT_IN)
                {
                    return -1;
                }
                else if (Type != PU_DEVICE_TYPE.ALERT_IN && newNodeDevice.Type == PU_DEVICE_TYPE.ALERT_IN)
                {
                    return 1;
                }
                else if (Type == PU_DEVICE_TYPE.ALERT_IN && newNodeDevice.Type == PU_DEVICE_TYPE.ALERT_IN)
                {
                    return PuDeviceIndex - newNodeDevice.PuDeviceIndex;
                }

                if (Type == PU_DEVICE_TYPE.ALERT_OUT && newNodeDevice.Type != PU_DEVICE_TYPE.ALERT_OUT)
                {
                    return -1;
                }
                else if (Type != PU_DEVICE_TYPE.ALERT_OUT && newNodeDevice.Type == PU_DEVICE_TYPE.ALERT_OUT)
                {
                    return 1;
                }
                else if (Type == PU_DEVICE_TYPE.ALERT_OUT && newNodeDevice.Type == PU_DEVICE_TYPE.ALERT_OUT)
                {
                    return PuDeviceIndex - newNodeDevice.PuDeviceIndex;
                }

                if (Type == PU_DEVICE_TYPE.STORAGE && newNodeDevice.Type != PU_DEVICE_TYPE.STORAGE)
                {
                    return -1;
                }
                else if (Type != PU_DEVICE_TYPE.STORAGE && newNodeDevice.Type == PU_DEVICE_TYPE.STORAGE)
                {
                    return 1;
                }
                else if (Type == PU_DEVICE_TYPE.STORAGE && newNodeDevice.Type == PU_DEVICE_TYPE.STORAGE)
                {
                    return PuDeviceIndex - newNodeDevice.PuDeviceIndex;
                }

                // Reached only when both nodes are DEVICE_END, since a listed type on either side
                // returns above.
                return 0;
            }


        }

        /// <summary>
        /// Kind of node, stored in TreeNode.Tag. Code throughout casts Tag to this enum without
        /// checks, so every node put into the tree needs its Tag set to one of these values.
        /// </summary>
        public enum TREE_NODE_TYPE
        {
            SESSION = 0,
            REMOTE_PU_GROUP,
            PU,
            PU_DEVICE
        }

        public delegate void DeleTreeViewOperate();

        /// <summary>
        /// Produces a device's default display name from its index passed as a string; when a type
        /// has a single device, callers drop the last character of the returned name.
        /// </summary>
        private delegate string GetDefaultName(string index);

        /// <summary>
        /// Alert input naming record kept in NodeInfoList and found by comparing nodeName[0] with a
        /// PU key.
        /// </summary>
        public struct NodeInfo
        {
            public bool Access;
            /// <summary>
            /// Slot 0 is the PU key Name[|](id); slots 1..count hold alert input names.
            /// </summary>
            public string[] nodeName;
            /// <summary>
            /// Three counters, set to zero when the entry is created and not read in this class.
            /// </summary>
            public int[] Cnt;
        }

        /// <summary>
        /// Per-type work record used by updatePuDeviceStatus: whether the type is shown, the window
        /// [iBegin, iEnd) it occupies among a PU node's children, its base icon, the PU's device
        /// list for it and its default name function.
        /// </summary>
        private struct _PuDeviceNodePos
        {
            public TreeNodePuDevice.PU_DEVICE_TYPE type;
            public bool bSupport;  //Pu是否支持该设备类型
            public int iBegin;  //Pu上该设备类型节点开始位置
            public int iEnd;    //Pu上该设备类型节点结束位置 [iBegin, iEnd)
            public int iImageIdx;   //该设备类型图标索引值
            public PuDevice puDeviceInfo; //当前设备类型在Pu上的设备信息（如Pu上有多少个GPS）
            /// <summary>
            /// Null for CHANNEL and VIDEO_IN; channel nodes take their text from
            /// Channel.channelName instead.
            /// </summary>
            public GetDefaultName getDefaultName;

            public _PuDeviceNodePos(TreeNodePuDevice.PU_DEVICE_TYPE _type, bool _bSupport, int _iBegin, int _iEnd
                , int _iImageIdx, PuDevice _puDeviceInfo, GetDefaultName _getDefaultName)
            {
                type = _type;
                bSupport = _bSupport;
                iBegin = _iBegin;
                iEnd = _iEnd;
                iImageIdx = _iImageIdx;
                puDeviceInfo = _puDeviceInfo;
                getDefaultName = _getDefaultName;
            }
        }

        //搜索定时器 
        System.Timers.Timer oneSearchByTimer = null;
        /// <summary>
        /// Repeats the UA search every 2 s, or every 30 s once a large list is partly loaded, until
        /// all UA entries are loaded; created by initialOneSearchByTimer.
        /// </summary>
        System.Timers.Timer searchUAByTimer = null;
        /// <summary>
        /// Set to 1 the first time the device search timer is slowed to 30 s, so the slow-down
        /// happens once per timer; disposeTimer resets it.
        /// </summary>
        int firstReachNub = 0;
        /// <summary>
        /// Same one-time flag for searchUAByTimer, reset by disposeSendGetUATimer.
        /// </summary>
        int firstReachUANub = 0;
        //树排序定时器
        Timer m_treeViewSortTimer = null;

        /// <summary>
        /// 清空整个树
        /// </summary>
        public void ClearAllNode()
        {
            // Removes every node, the session root included, so SessionRoot or createSessionNode
            // must rebuild it; counters and the load control are reset to match.
            treeViewPuInfo.Nodes.Clear();

            puQuantityShowManageLeft.ClearPuQuantityShow();
            m_iOnlinePuCount = 0;
            m_iPuCount = 0;
            loadPuListControl.ClearLoadPuList();
        }

        //获取Pu的设备信息请求（不含通道）
        private void getPuDeviceInfo(Pu pu)
        {
            // Queues a request through netCmdSender; the session's getPuDeviceInfo does the work
            // when the command runs, with the PU as both command data and target.
            NetCommand cmdGetSearchList = new NetCommand();
            cmdGetSearchList.commandData = pu;
            cmdGetSearchList.pu = pu;
            cmdGetSearchList.sendFunction = m_globalParam.garnemexSession.getPuDeviceInfo;
            cmdGetSearchList.commandType = 65536;
            cmdGetSearchList.commandOper = -2;
            m_globalParam.netCmdSender.sendCmdImmediate(cmdGetSearchList);
        }

        //获取AlertIn的设备信息请求
        private void getAlertInInfo(Pu pu)
        {
            // Same request path as getPuDeviceInfo with a different commandType, still using the
            // generic session call.
            NetCommand alertIn = new NetCommand();
            alertIn.commandData = pu;
            alertIn.pu = pu;
            alertIn.sendFunction = m_globalParam.garnemexSession.getPuDeviceInfo;//暂时用通用函数来获取
            alertIn.commandType = 65548;
            alertIn.commandOper = -2;
            m_globalParam.netCmdSender.sendCmdImmediate(alertIn);
        }

        //更新Pu对应树节点下GPS,设备状态(Online/Offline)
        //Pu后台服务器上的新增
        private void updatePuDeviceStatus(TreeNode puNode, Pu puInfo)
        {
            // Rebuilds the device children of one PU node from puInfo. Auto-sorting is switched
            // off first so the positions computed below are kept when nodes are inserted.
            treeViewPuInfo.Sorted = false;
            // 0 for online, 1 for offline; added to each type's base image index to pick the
            // online or offline icon.
            int iOnline = puInfo.onlineStatus ? 0 : 1;
            int iPuDeviceCount = puNode.Nodes.Count;
            // All children are cleared whenever there are any, so the removal and window passes
            // below meet an empty node and every device node is then created by the insert branch.
            if (iPuDeviceCount > 0)
            {
                puNode.Nodes.Clear();
            }

            // One entry per PU_DEVICE_TYPE value in enum order, so pArray[(int)type] finds a
            // node's entry. VIDEO_IN is marked unsupported and gets no nodes; the fifth argument
            // is the type's online icon.
            _PuDeviceNodePos[] pArray = 
            {
                new _PuDeviceNodePos(TreeNodePuDevice.PU_DEVICE_TYPE.CHANNEL, true, 0, 0, 0, puInfo.channel, null),
                new _PuDeviceNodePos(TreeNodePuDevice.PU_DEVICE_TYPE.VIDEO_IN, false, 0, 0, 2, puInfo.videoIn, null),
                new _PuDeviceNodePos(TreeNodePuDevice.PU_DEVICE_TYPE.AUDIO_IN, true, 0, 0, 4, puInfo.audioIn, PuAudioIn.DefaultName),
                new _PuDeviceNodePos(TreeNodePuDevice.PU_DEVICE_TYPE.AUDIO_OUT, true, 0, 0, 6, puInfo.audioOut, PuAudioOut.DefaultName),
                new _PuDeviceNodePos(TreeNodePuDevice.PU_DEVICE_TYPE.GPS, true, 0, 0, 8, puInfo.gpsInfo, PuGPS.DefaultName),
                new _PuDeviceNodePos(TreeNodePuDevice.PU_DEVICE_TYPE.PTZ, true, 0, 0, 10, puInfo.ptzInfo, PuPtz.DefaultName),
                new _PuDeviceNodePos(TreeNodePuDevice.PU_DEVICE_TYPE.SERIAL_Port, true, 0, 0, 16, puInfo.serialInfo, PuSerial.DefaultName),
                new _PuDeviceNodePos(TreeNodePuDevice.PU_DEVICE_TYPE.ALERT_IN, true, 0, 0, 29, puInfo.alertIn, PuAlertIn.DefaultName),
                new _PuDeviceNodePos(TreeNodePuDevice.PU_DEVICE_TYPE.ALERT_OUT, true, 0, 0, 31, puInfo.alertOut, PuAlertOut.DefaultName),
                new _PuDeviceNodePos(TreeNodePuDevice.PU_DEVICE_TYPE.STORAGE, true, 0, 0, 18, puInfo.storage, PuStorage.DefaultName),
            };
            // Ten types, CHANNEL to STORAGE.
            int iPuNodesTypeCount = pArray.Length;

            //先根据Pu上实际设备信息，删除多余的节点
            for (int iIndex = iPuDeviceCount - 1; iIndex >= 0; iIndex--)
            {
                // Walks from the end so RemoveAt does not shift nodes not yet visited; stops once
                // no children are left.
                if (puNode.Nodes.Count == 0)
                {
                    break;
                }

                TreeNodePuDevice treeNodePuDevice = puNode.Nodes[iIndex] as TreeNodePuDevice;
                // Channel and GPS nodes are both matched by their index against the channel
                // numbers in the PU's channel list; a node whose number is no longer listed is
                // removed.
                if (treeNodePuDevice.Type == TreeNodePuDevice.PU_DEVICE_TYPE.CHANNEL || 
                    treeNodePuDevice.Type == TreeNodePuDevice.PU_DEVICE_TYPE.GPS)
                {
                    //查找Pu上是否有该通道
                    int i = 0;
                    for (; i < puInfo.channel.DeviceCount; i++)
                    {
                        Channel channel = puInfo.channel.deviceInfo[i] as Channel;
                        if (treeNodePuDevice.PuDeviceIndex == channel.channelNo)
                        {
                            break;
                        }
                    }
                    // The search ran past the end, so no channel with that number remains.
                    if (i >= puInfo.channel.DeviceCount)
                    {
                        puNode.Nodes.RemoveAt(iIndex);
                    }
                }
                else if (treeNodePuDevice.Type < TreeNodePuDevice.PU_DEVICE_TYPE.DEVICE_END)
                {
                    // Other types are kept only while their index is below the PU's current count
                    // of that device type.
                    if (treeNodePuDevice.PuDeviceIndex >= pArray[(int)treeNodePuDevice.Type].puDeviceInfo.DeviceCount)
                    {
                        puNode.Nodes.RemoveAt(iIndex);
                    }
                }
                else
                {
                    // Untyped nodes are always dropped.
                    puNode.Nodes.RemoveAt(iIndex);
                }
            }

            // Recount after removals before computing windows.
            iPuDeviceCount = puNode.Nodes.Count;
            //根据节点类型按候（升序或降序）计算各Pu设备类型节点的开始点， 结束点
            for (int iIndex = iPuDeviceCount - 1; iIndex >= 0; iIndex--)
            {
                TreeNodePuDevice treeNodePuDevice = puNode.Nodes[iIndex] as TreeNodePuDevice;
                int iTreeNodeType = (int)treeNodePuDevice.Type;


                // Scanning backward, the first node seen of a type is its last one, so iEnd
                // becomes that position plus one and the next type's iBegin starts right after it.
                // Zero means not yet set; a set value is at least 1. Example: children [CH0, CH1,
                // AI0] give CHANNEL iEnd 2, VIDEO_IN iBegin 2, AUDIO_IN iEnd 3 and AUDIO_OUT
                // iBegin 3.
                if (0 == pArray[iTreeNodeType].iEnd)
                {
                    pArray[iTreeNodeType].iEnd = iIndex + 1;
                }

                // STORAGE is the last type and has no next entry to start.
                if (iTreeNodeType < (iPuNodesTypeCount - 1))
                {
                    if (0 == pArray[iTreeNodeType + 1].iBegin)
                    {
                        pArray[iTreeNodeType + 1].iBegin = iIndex + 1;
                    }
                }
            }

            //更新开始点和结束点，确保开始点小于结束点，并且Pu上上一个设备类型的结束点小于后一种的开始点
            for (int iPuDeviceType = 0; iPuDeviceType < iPuNodesTypeCount; iPuDeviceType++)
            {
                // Types with no nodes still have iEnd 0; raising iEnd to iBegin gives them an
                // empty window at the right place.
                if (pArray[iPuDeviceType].iEnd < pArray[iPuDeviceType].iBegin)
                {
                    pArray[iPuDeviceType].iEnd = pArray[iPuDeviceType].iBegin;
                }

                // Pushes each type's start to at least the previous type's end so windows never
                // overlap. Continuing the example, VIDEO_IN becomes [2,2), AUDIO_IN [2,3), and
                // AUDIO_OUT through STORAGE [3,3).
                if (iPuDeviceType < iPuNodesTypeCount - 1)
                {
                    if (pArray[iPuDeviceType + 1].iBegin < pArray[iPuDeviceType].iEnd)
                    {
                        pArray[iPuDeviceType + 1].iBegin = pArray[iPuDeviceType].iEnd;
                    }
                }
            }

            //以降序更新节点
            for (int iTypeIndex = iPuNodesTypeCount - 1; iTypeIndex >= 0; iTypeIndex--)
            {
                // Types are handled from last to first: inserting into a later window only shifts
                // nodes after it, so the windows of earlier types, still to be processed, stay
                // correct. Unsupported types are skipped.
                if (!pArray[iTypeIndex].bSupport)
                {
                    continue;
                }
                // One pass per device the PU reports for this type.
                for (int iPuDeviceIndex = 0; iPuDeviceIndex < pArray[iTypeIndex].puDeviceInfo.DeviceCount; iPuDeviceIndex++)
                {
                    TreeNodePuDevice existNodeDevice = null;
                    int iDevIndex = 0;    //Pu上的设备索引
                    // For channels the node index is channelNo rather than the list position, and
                    // entries that are not sound/video channels get no node here.
                    if (TreeNodePuDevice.PU_DEVICE_TYPE.CHANNEL == pArray[iTypeIndex].type && puInfo.channel.deviceInfo.Count > 0)
                    {
                        //树节点上的节点索引并非实际Pu上设备的索引
                        Channel channel = puInfo.channel.deviceInfo[iPuDeviceIndex] as Channel;
                        iDevIndex = channel.channelNo;
                        if (!channel.isSoundVideoChannel)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // Other types use the position in the PU's list as the index.
                        iDevIndex = iPuDeviceIndex;
                    }

                    //同类型且需要比较的节点
                    int iPuDeviceNode = pArray[iTypeIndex].iBegin;
                    // Children within a type's window are kept in ascending index order, so the
                    // first node with an index at or above iDevIndex is either the matching node
                    // or the place to insert before; leaving the loop at iEnd or at a node of
                    // another type means inserting at that point.
                    for (; iPuDeviceNode < pArray[iTypeIndex].iEnd; iPuDeviceNode++)
                    {
                        //类型不同时,就要退出了，因为前面肯定没有当前类型的设备节点了
                        TreeNodePuDevice treeNodePuDevice = puNode.Nodes[iPuDeviceNode] as TreeNodePuDevice;
                        if (treeNodePuDevice.Type != pArray[iTypeIndex].type)
                        {
                            break;
                        }
                        if (treeNodePuDevice.PuDeviceIndex >= iDevIndex)
                        {
                            existNodeDevice = puNode.Nodes[iPuDeviceNode] as TreeNodePuDevice;
                            break;
                        }
                    }

                    //现有节点里没有，或含大于newNodeIndex的节点，做新加逻辑
                    if (null == existNodeDevice || existNodeDevice.PuDeviceIndex > iDevIndex)
                    {
                        //插入节点
                        TreeNodePuDevice newNodeDevice = new TreeNodePuDevice();

                        // No node with this index exists, so a new node is inserted at
                        // iPuDeviceNode, which keeps the window sorted.
                        newNodeDevice.Type = pArray[iTypeIndex].type;
                        newNodeDevice.PuDeviceIndex = iDevIndex;
                        if (TreeNodePuDevice.PU_DEVICE_TYPE.SERIAL_Port == pArray[iTypeIndex].type)
                        {
                            // When the serial list has no entry at this position a computed index
                            // is used; otherwise the entry's channelNo.
                            if (puInfo.serialInfo.deviceInfo.Count <= 0 || puInfo.serialInfo.deviceInfo.Count <= iPuDeviceIndex)
                            {
                                newNodeDevice.tsp_device_index = 0x00010100 + iPuDeviceIndex;
                            }
                            else
                            {
                                newNodeDevice.tsp_device_index = (puInfo.serialInfo.deviceInfo[iPuDeviceIndex] as Channel).channelNo;
                            }
                        }
                        // Base icon of the type plus 0 or 1 for the PU's online state.
                        newNodeDevice.SelectedImageIndex = newNodeDevice.ImageIndex = pArray[iTypeIndex].iImageIdx + iOnline;
                        newNodeDevice.Tag = TREE_NODE_TYPE.PU_DEVICE;
                        if (null != pArray[iTypeIndex].getDefaultName)
                        {
                            // Alert inputs take their names from NodeInfoList, looked up by the PU
                            // key, instead of the default name function.
                            if (TreeNodePuDevice.PU_DEVICE_TYPE.ALERT_IN == pArray[iTypeIndex].type)
                            {
                                int i = 0;
                                for (; i < NodeInfoList.Count; i++)
                                {
                                    // The key uses the part of the id after the first underscore,
                                    // or the whole id when there is none: for id PU_1234 and name
                                    // Cam the key is Cam[|](1234).
                                    string[] sp = puInfo.id.Split('_');
                                    string id = string.Empty;
                                    if (sp.Length < 2)
                                    {
                                        id = puInfo.id;
                                    }
                                    else {
                                        id = sp[1];
                                    }

                                    if (string.Format("{0}[|]({1})", puInfo.Name, id) == NodeInfoList[i].nodeName[0])
                                    {
                                        // Slot iDevIndex + 1 holds the name of alert input
                                        // iDevIndex.
                                        newNodeDevice.Text = NodeInfoList[i].nodeName[iDevIndex + 1];
                                        break;
                                    }                                
                                }

                                // No entry for this Pu yet: one is added with slot 0 set to the Pu
                                // key, "AlertIn" in every device slot, and three zeroed counters.
                                if (i >= NodeInfoList.Count)
                                {
                                    NodeInfo ninfo = new NodeInfo();
                                    ninfo.nodeName = new string[pArray[iTypeIndex].puDeviceInfo.DeviceCount + 1];
                                    string[] keySp = puInfo.id.Split('_');
                                    ninfo.nodeName[0] = string.Format("{0}[|]({1})", puInfo.Name, keySp.Length < 2 ? puInfo.id : keySp[1]);
                                    ninfo.Cnt = new int[3];
                                    ninfo.Cnt[0] = ninfo.Cnt[1] = ninfo.Cnt[2] = 0;

                                    newNodeDevice.Text = "AlertIn";
                                    for (int k = 1; k <= pArray[iTypeIndex].puDeviceInfo.DeviceCount; k++)
                                    {
                                        ninfo.nodeName[k] = "AlertIn";
                                    }

                                    NodeInfoList.Add(ninfo);
                                }
                            }
                            else
                            {
                                // For a type with exactly one device the last character of the
                                // default name is dropped; with several devices the full default
                                // name is used.
                                string strDefName = pArray[iTypeIndex].getDefaultName(iDevIndex.ToString());

                                //for 1 AVchannel, GPS, AudioIn, AudioOut, PTZ or 1 storage
                                if (1 == pArray[iTypeIndex].puDeviceInfo.DeviceCount)
                                {
                                    newNodeDevice.Text = strDefName.Substring(0, strDefName.Length - 1);
                                }
                                else {
                                    newNodeDevice.Text = strDefName; 
                                }
                            }
                        }
                        else if ((TreeNodePuDevice.PU_DEVICE_TYPE.CHANNEL == pArray[iTypeIndex].type) && (puInfo.channel.deviceInfo.Count > iPuDeviceIndex))
                        {
                            // Channels have no default name function and use the channel's name,
                            // provided the list has an entry at this position.
                            newNodeDevice.Text = ((Channel)(puInfo.channel.deviceInfo[iPuDeviceIndex])).channelName;
                        }

                        // Device nodes share the device context menu, whose only item re-runs
                        // SelectTreeNode.
                        newNodeDevice.ContextMenuStrip = this.contextMenuStripDevice;
                        
                        puNode.Nodes.Insert(iPuDeviceNode, newNodeDevice);

                        // The window grew by one, so the next device of this type searches up to
                        // the new end.
                        pArray[iTypeIndex].iEnd += 1;
                    }
                    else
                    {
                        //Pu上设备的真正的名字
                        string strPuRealDeviceName = null;
                        // A node with this index already exists: its text, icon, type and index
                        // are refreshed in place.
                        if (null != pArray[iTypeIndex].getDefaultName)
                        {
                            strPuRealDeviceName = pArray[iTypeIndex].getDefaultName(iDevIndex.ToString());
                        }
                        else if (TreeNodePuDevice.PU_DEVICE_TYPE.CHANNEL == pArray[iTypeIndex].type)
                        {
                            Channel channelInfo = puInfo.channel.deviceInfo[iPuDeviceIndex] as Channel;
                            strPuRealDeviceName = channelInfo.channelName;
                        }
                        // Alert input text comes from NodeInfoList; when the PU has no entry the
                        // existing text stays.
                        if (TreeNodePuDevice.PU_DEVICE_TYPE.ALERT_IN == pArray[iTypeIndex].type)
                        {
                            for (int i = 0; i < NodeInfoList.Count; i++)
                            {
                                string[] sp = puInfo.id.Split('_');
                                string id = string.Empty;
                                if (sp.Length < 2)
                                {
                                    id = puInfo.id;
                                }
                                else {
                                    id = sp[1];
                                }

                                if (string.Format("{0}[|]({1})", puInfo.Name, id) == NodeInfoList[i].nodeName[0])
                                {
                                    existNodeDevice.Text = NodeInfoList[i].nodeName[iDevIndex + 1];
                                    break;
                                }
                            }
                        }
                        else if (existNodeDevice.Text == null || !existNodeDevice.Text.Equals(strPuRealDeviceName))
                        {
                            // Only assigned when it differs from the current text.
                            existNodeDevice.Text = strPuRealDeviceName;
                           
                        }

                        // Icon changed only when the online state changed.
                        if (existNodeDevice.ImageIndex != (pArray[iTypeIndex].iImageIdx + iOnline))
                        {
                            existNodeDevice.SelectedImageIndex = existNodeDevice.ImageIndex = pArray[iTypeIndex].iImageIdx + iOnline;
                        }
                        existNodeDevice.Type = pArray[iTypeIndex].type;
                        existNodeDevice.PuDeviceIndex = iDevIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Updates a PU's tree node from fresh device information: when that PU is the current node
        /// its information page is refreshed, and its tree text is set to the Name[|](id) form,
        /// with the UA user appended while the PU is online.
        /// </summary>
        public void onGetPuDeviceInfo(Pu puInfo)
        {
            // Nothing to do without a default session or before the session root exists.
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            if (treeViewPuInfo.Nodes.Count == 0)
            {
                return;
            }
            // For an online PU the login user of the matching UA entry is appended to Name in
            // parentheses; this changes the Pu object itself, not only the node text.
            if (puInfo.onlineStatus)
            {
                string strUaName = UADeviceName(puInfo.id, puInfo.Name);
                if (!strUaName.Equals(""))
                {
                    puInfo.Name += strUaName;
                }
            }
            //找到Pu对应的节点
            TreeNode existNode = findPuTreeNode(puInfo);
            if (null != existNode)
            {
                // The information page is refreshed only when the current node is this PU,
                // compared case-insensitively by id.
                if (null != m_currentNode && (TREE_NODE_TYPE)m_currentNode.Tag == TREE_NODE_TYPE.PU && m_currentNode.Name.Equals(puInfo.id, StringComparison.CurrentCultureIgnoreCase))
                {
                    //自动更新设备的信息
                    ShowPuInfo(puInfo);
                }
            }

            //修改AlertIn名称的获取
            string[] sp = puInfo.id.Split('_');
            // Same key rule as elsewhere: text after the first underscore, or the whole id.
            string id = string.Empty;
            if (sp.Length < 2)
            {
                id = puInfo.id;
            }
            else {
                id = sp[1];
            }
            string tmpText = string.Format("{0}[|]({1})", puInfo.Name, id);
            // Text assigned only when it changed.
            if (null != existNode && existNode.Text != tmpText)
            {
                existNode.Text = tmpText;
            }
        }

        /// <summary>
        /// 会话根节点，不存在时先创建
        /// </summary>
        private TreeNode SessionRoot
        {
            // Creates the root on first access; returns null when createSessionNode could not
            // create it because there is no default session. Callers that use .Nodes on the result
            // rely on the root existing.
            get
            {
                if (treeViewPuInfo.Nodes.Count == 0)
                {
                    createSessionNode();
                    if (treeViewPuInfo.Nodes.Count == 0)
                    {
                        return null;
                    }
                }
                return treeViewPuInfo.Nodes[0];
            }
        }

        /// <summary>
        /// Makes the tree's only top-level node the session root named after the default session
        /// alias. When the root is missing or the alias differs, the whole tree is cleared and a
        /// new empty root added, so PU and group nodes must be loaded again afterwards.
        /// </summary>
        public void createSessionNode()
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            // The load control is reinitialised on every call, even when the root is kept.
            loadPuListControl.Initalize(m_globalParam);
            if (treeViewPuInfo.Nodes.Count == 0 || treeViewPuInfo.Nodes[0].Text != m_globalParam.garnemexSession.DefaultSession.Alias)
            {
                TreeNode sessionNode = new TreeNode();
                sessionNode.Text = m_globalParam.garnemexSession.DefaultSession.Alias;
                sessionNode.ContextMenuStrip = contextMenuStripSessionNode;
                sessionNode.Tag = TREE_NODE_TYPE.SESSION;
                // Clearing first keeps exactly one top-level node.
                treeViewPuInfo.Nodes.Clear();
                treeViewPuInfo.Nodes.Add(sessionNode);
                sessionNode.SelectedImageIndex = sessionNode.ImageIndex = IMAGE_IDX_SESSION_DEVICE_ONLINE;
            }
        }

        /// <summary>
        /// Appends one channel node per entry of the PU's channel list without clearing existing
        /// children. Channel numbers 0..0xFFFF get the channel icons, 0x10000..0x100FF the GPS
        /// icons, and any other number keeps the tree's default image index.
        /// </summary>
        private void UpdateTreeViewPuInfo(TreeNode puNode, Pu puInfo)
        {
            for (int i = 0; i < puInfo.channel.DeviceCount; i++)
            {
                TreeNodePuDevice newNodeDevice = new TreeNodePuDevice();
                newNodeDevice.Tag = TREE_NODE_TYPE.PU_DEVICE;
                newNodeDevice.Type = TreeNodePuDevice.PU_DEVICE_TYPE.CHANNEL;
                Channel channel = (Channel)puInfo.channel.deviceInfo[i];
                newNodeDevice.Text = channel.channelName;
                newNodeDevice.PuDeviceIndex = channel.channelNo;
                if (channel.channelNo >= 0 && channel.channelNo <= 0xFFFF)
                {
                    newNodeDevice.SelectedImageIndex = newNodeDevice.ImageIndex = puInfo.onlineStatus ? 0 : 1;
                }
                else if (channel.channelNo >= 0x10000 && channel.channelNo <= 0x100FF)
                {
                    newNodeDevice.SelectedImageIndex = newNodeDevice.ImageIndex = puInfo.onlineStatus ? 8 : 9;
                }
                puNode.Nodes.Add(newNodeDevice);
            }
        }

        //根据UA列表获取设备对应的登录用户名
        private string UADeviceName(string id, string name)
        {
            // Ids shorter than 4 characters have nothing after the prefix to compare.
            if (id.Length < 4)
            {
                return "";
            }
            // Drops the first three characters, so PU_ABC becomes ABC; UA entries are cut the same
            // way.
            string strId = id.Substring(3, id.Length - 3);
            for (int i = 0; i < m_globalParam.garnemexSession.UAList.Count; i++)
            {
                GARNEMEX_Search_UAInfo uaInfo = (GARNEMEX_Search_UAInfo)m_globalParam.garnemexSession.UAList[i];
                // Any UA entry without a device name is given this device's name first, with the
                // text from the last '(' onward cut off, before the comparison below.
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
                    string strUaId = uaInfo.szDevID.Substring(3, uaInfo.szDevID.Length - 3);
                    // A match needs the same id suffix (case-sensitive) and the same device name;
                    // the result is the login user in parentheses, or an empty string when nothing
                    // matches.
                    if (string.Equals(strId, strUaId, StringComparison.CurrentCulture) && uaInfo.szDevName == name)
                    {
                        return "(" + uaInfo.szUserName + ")";
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Rebuilds all PU nodes under the session root from the default session's puList in one
        /// pass and shows the totals. Group nodes are not added again here.
        /// </summary>
        public void CreatePuListTree()
        {
            Session session = m_globalParam.garnemexSession.DefaultSession;
            if (null == session)
            {
                return;
            }
            if (treeViewPuInfo.Nodes.Count == 0)
            {
                createSessionNode();
            }
            // The load control reports everything as loaded: loaded and total counts are both the
            // list size.
            loadPuListControl.SupportSearch();
            loadPuListControl.DisableControl();
            loadPuListControl.SetLoadedDeviceCount(session.puList.Count);
            loadPuListControl.SetAllDeviceCount(session.puList.Count);
            // Old PU and group nodes are removed before the rebuild.
            SessionRoot.Nodes.Clear();
            // BeginUpdate and EndUpdate suspend repainting while many nodes are added.
            treeViewPuInfo.BeginUpdate();
            // m_iPuCount counts every PU, including offline ones that AddPuNode may hide.
            m_iPuCount = session.puList.Count;
            int iOnlineSum = 0;
            for (int i = 0; i < session.puList.Count; i++)
            {
                Pu PuInfo = (Pu)session.puList[i];
                if (PuInfo.onlineStatus)
                {
                    string strUaName = UADeviceName(PuInfo.id, PuInfo.Name);
                    if (!strUaName.Equals(""))
                    {
                        PuInfo.Name += strUaName;
                    }
                }
                if (PuInfo.onlineStatus)
                {
                    iOnlineSum++;
                }
                // AddPuNode places online PUs at the top and offline ones at the end.
                AddPuNode(PuInfo);
            }
            SessionRoot.Expand();
            treeViewPuInfo.EndUpdate();
            m_iOnlinePuCount = iOnlineSum;
            puQuantityShowManageLeft.UpdatePuQuantityShow(m_iPuCount, m_iOnlinePuCount);
        }

        /// <summary>
        /// Creates the node for one PU with all its device children. Offline PUs are skipped while
        /// the load control hides them, and a PU whose id already names a direct child of the root
        /// is not added twice.
        /// </summary>
        private void AddPuNode(Pu puInfo)
        {
            // In hidden-offline mode an offline PU gets no node at all, so onNotifyPuChannel
            // treats it as new when it comes online.
            if (loadPuListControl.IsNoDisplayOfflinePU && !puInfo.onlineStatus)
            {
                return;
            }
            // Find with searchAllChildren false checks only the root's direct children, so a PU
            // already moved into a group is not detected.
            TreeNode[] tmpTreeNodes = treeViewPuInfo.Nodes[0].Nodes.Find(puInfo.id, false);
            if (tmpTreeNodes != null && tmpTreeNodes.Length != 0)
            {
                added++;
                Console.WriteLine("第 {0} 个节点已添加，设备[{1}]", added.ToString(), puInfo.Name);
                return;
            }
            TreeNode node = new TreeNode();
            node.Name = puInfo.id;
            string[] sp = puInfo.id.Split('_');
            string id = string.Empty;
            if (sp.Length < 2)
            {
                id = puInfo.id;
            }
            else
            {
                id = sp[1];
            }
            // Node text Name[|](id) is split by treeViewPuInfo_DrawNode; id is the part after the
            // first underscore.
            node.Text = string.Format("{0}[|]({1})", puInfo.Name, id);
            node.ContextMenuStrip = contextMenuStripPuNode;
            node.Tag = TREE_NODE_TYPE.PU;
            // Black text with the online icon, or grey text with the offline icon; the icon is
            // what later code reads back as the state.
            if (puInfo.onlineStatus)
            {
                node.ForeColor = Color.Black;
                node.ImageIndex = node.SelectedImageIndex = IMAGE_IDX_PU_DEVICE_ONLINE;
            }
            else
            {
                node.ForeColor = Color.Gray;
                node.ImageIndex = node.SelectedImageIndex = IMAGE_IDX_PU_DEVICE_OFFLINE;
            }
            //在线设备放在最前面
            if (!puInfo.onlineStatus)
            {
                // Offline PUs are appended and online ones inserted first, keeping online PUs at
                // the top.
                SessionRoot.Nodes.Add(node);
            }
            else
            {
                SessionRoot.Nodes.Insert(0, node);
            }
            if (node.Nodes.Count > 0)
            {
                node.Nodes.Clear();
            }
            // Children are added in CompareNodeType order: channels, audio in, audio out, GPS,
            // PTZ, serial, alert in, alert out, storage.
            addPuDevice_AVChannelNode(node, puInfo);
            addPuDevice_AudioInNode(node, puInfo);
            addPuDevice_AudioOutNode(node, puInfo);
            addPuDevice_GpsNode(node, puInfo);
            addPuDevice_PtzNode(node, puInfo);
            addPuDevice_SerialPort(node, puInfo);
            addPuDevice_AlertIn(node, puInfo);
            addPuDevice_AlertOut(node, puInfo);
            addPuDevice_Storage(node, puInfo);
        }

        /// <summary>
        /// 一次性添加设备下的所有子节点
        /// </summary>
        /// <param name="puNode"></param>
        /// <param name="puInfo"></param>
        private void addPuDevice_ChildNode(TreeNode puNode, Pu puInfo)
        {
            // Builds all device children of a PU into a list and adds them with one AddRange.
            // LoadNewPuListV2 calls this on a worker thread for nodes that are not yet in the
            // tree.
            List<TreeNode> childNodes = new List<TreeNode>();
            for (int i = 0; i < puInfo.channel.deviceInfo.Count; i++)
            {
                Channel channel = (Channel)puInfo.channel.deviceInfo[i];
                // Only channel numbers 0..0xFFFF become channel nodes here.
                if (channel.channelNo >= 0 && channel.channelNo <= 0xFFFF)
                {
                    TreeNodePuDevice newNodeDevice = new TreeNodePuDevice();
                    newNodeDevice.Type = TreeNodePuDevice.PU_DEVICE_TYPE.CHANNEL;
                    newNodeDevice.Tag = TREE_NODE_TYPE.PU_DEVICE;
                    newNodeDevice.PuDeviceIndex = channel.channelNo;
                    newNodeDevice.Text = channel.channelName;
                    newNodeDevice.SelectedImageIndex = newNodeDevice.ImageIndex = puInfo.onlineStatus ? 0 : 1;
                    childNodes.Add(newNodeDevice);
                }
            }
            // Each call passes one type's device count, its online or offline icon and its default
            // name function.
            addPuDevice_DefaultNameNodes(childNodes, TreeNodePuDevice.PU_DEVICE_TYPE.AUDIO_IN, puInfo.audioIn.DeviceCount, puInfo.onlineStatus ? 4 : 5, PuAudioIn.DefaultName);
            addPuDevice_DefaultNameNodes(childNodes, TreeNodePuDevice.PU_DEVICE_TYPE.AUDIO_OUT, puInfo.audioOut.DeviceCount, puInfo.onlineStatus ? 4 : 5, PuAudioOut.DefaultName);
            addPuDevice_DefaultNameNodes(childNodes, TreeNodePuDevice.PU_DEVICE_TYPE.GPS, puInfo.gpsInfo.DeviceCount, puInfo.onlineStatus ? 8 : 9, PuGPS.DefaultName);
            addPuDevice_DefaultNameNodes(childNodes, TreeNodePuDevice.PU_DEVICE_TYPE.PTZ, puInfo.ptzInfo.DeviceCount, puInfo.onlineStatus ? 10 : 11, PuPtz.DefaultName);
            addPuDevice_DefaultNameNodes(childNodes, TreeNodePuDevice.PU_DEVICE_TYPE.SERIAL_Port, puInfo.serialInfo.DeviceCount, puInfo.onlineStatus ? 16 : 17, PuSerial.DefaultName);
            addPuDevice_DefaultNameNodes(childNodes, TreeNodePuDevice.PU_DEVICE_TYPE.ALERT_IN, puInfo.alertIn.DeviceCount, puInfo.onlineStatus ? 29 : 30, PuAlertIn.DefaultName);
            addPuDevice_DefaultNameNodes(childNodes, TreeNodePuDevice.PU_DEVICE_TYPE.ALERT_OUT, puInfo.alertOut.DeviceCount, puInfo.onlineStatus ? 31 : 32, PuAlertOut.DefaultName);
            addPuDevice_DefaultNameNodes(childNodes, TreeNodePuDevice.PU_DEVICE_TYPE.STORAGE, puInfo.storage.DeviceCount, puInfo.onlineStatus ? 18 : 19, PuStorage.DefaultName);

            puNode.Nodes.AddRange(childNodes.ToArray());
        }

        /// <summary>
        /// Appends iDeviceCount nodes of one type with indexes 0..iDeviceCount-1 and the given
        /// icon.
        /// </summary>
        private void addPuDevice_DefaultNameNodes(List<TreeNode> childNodes, TreeNodePuDevice.PU_DEVICE_TYPE type, int iDeviceCount, int iImageIdx, GetDefaultName getDefaultName)
        {
            for (int i = 0; i < iDeviceCount; i++)
            {
                TreeNodePuDevice newNodeDevice = new TreeNodePuDevice();
                newNodeDevice.Type = type;
                newNodeDevice.Tag = TREE_NODE_TYPE.PU_DEVICE;
                newNodeDevice.PuDeviceIndex = i;
                newNodeDevice.SelectedImageIndex = newNodeDevice.ImageIndex = iImageIdx;

                string strDefName = getDefaultName(i.ToString());
                //for 1 AVchannel, GPS, AudioIn, AudioOut, PTZ or 1 storage
                if (1 == iDeviceCount)
                {
                    // Single device: last character of the default name removed.
                    newNodeDevice.Text = strDefName.Substring(0, strDefName.Length - 1);
                }
                else {
                    newNodeDevice.Text = strDefName;
                }
                childNodes.Add(newNodeDevice);
            }
        }

        //查找最后一个在线设备之后的位置
        private int FindPosAfterLastOnlinePu(TreeNode tnRoot)
        {
            // Returns the insertion index just after the leading run of group nodes and online PUs
            // under tnRoot, or 0 for null or empty. Example: [group, online PU, online PU, offline
            // PU] gives 3. The scan relies on PU nodes showing IMAGE_IDX_PU_DEVICE_OFFLINE exactly
            // when offline.
            if (tnRoot == null)
            {
                return 0;
            }
            int iPos = 0;
            if (tnRoot.Nodes.Count == 0)
            {
                return 0;
            }
            TreeNode node = tnRoot.Nodes[0];
            while (node != null)
            {
                // Group nodes never end the scan, wherever they sit in the run.
                if (TREE_NODE_TYPE.REMOTE_PU_GROUP == (TREE_NODE_TYPE)node.Tag)
                {
                    iPos++;
                    node = node.NextNode;
                }
                else
                {
                    if (IMAGE_IDX_PU_DEVICE_OFFLINE == node.ImageIndex)
                    {
                        break;
                    }
                    iPos++;
                    node = node.NextNode;
                }
            }
            System.Threading.Thread.Sleep(1);
            return iPos;
        }

        //UA上下线时维护UA列表
        private void AddDelUAList(GARNEMEX_Event_Source source)
        {
            // Only the two UA event codes with a non-empty user id are handled: 20480 adds an
            // entry, 20481 removes one.
            if (source.szID.Length <= 0 || (source.iEventType != 20480 && source.iEventType != 20481))
            {
                return;
            }
            // Only sources whose device id starts with UA_ are tracked.
            if (!source.szDevID.StartsWith("UA_"))
            {
                return;
            }
            if (source.iEventType == 20480)
            {
                // Looks up the user; an unknown user gets a new UserInfo and a queued query for
                // its details.
                SelraRix.UserGroupInfo.UserInfo user = m_globalParam.userGroupInfo.getUser(source.szID);
                if (null == user)
                {
                    user = new SelraRix.UserGroupInfo.UserInfo(source.szID);
                    NetCommand cmd = new NetCommand();
                    cmd.commandType = 4099;
                    cmd.commandOper = -2;
                    cmd.commandData = user;
                    cmd.sendFunction = m_globalParam.userGroupInfo.queryUserInfoProc;
                    m_globalParam.netCmdSender.sendCmdImmediate(cmd);
                }
                GARNEMEX_Search_UAInfo uaInfo = new GARNEMEX_Search_UAInfo();
                // Stored with UA_ replaced by PU_ and upper-cased, so UA_abc becomes PU_ABC and
                // lines up with PU ids in UADeviceName.
                uaInfo.szDevID = source.szDevID.Replace("UA_", "PU_").ToUpper();
                uaInfo.szUserName = user.Name;
                // Empty device name; UADeviceName fills it in on its next scan.
                uaInfo.szDevName = "";
                uaInfo.szUserID = source.szID;
                m_globalParam.garnemexSession.UAList.Add(uaInfo);
                return;
            }
            if (source.iEventType == 20481)
            {
                for (int i = 0; i < m_globalParam.garnemexSession.UAList.Count; i++)
                {
                    GARNEMEX_Search_UAInfo uaInfo = (GARNEMEX_Search_UAInfo)m_globalParam.garnemexSession.UAList[i];
                    // Removes the first entry whose szDevID equals the event's device id, ignoring
                    // case.
                    if (source.szDevID.Equals(uaInfo.szDevID, StringComparison.OrdinalIgnoreCase))
                    {
                        m_globalParam.garnemexSession.UAList.RemoveAt(i);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Entry point for UA login and logout events; all work happens in AddDelUAList.
        /// </summary>
        public void onUserLoginOut(GARNEMEX_Event_Source source)
        {
            AddDelUAList(source);
        }

        //设备上下线或信息变化通知
        public void onNotifyPuChannel(ArrayList puList)
        {
            // Applies a batch of PU status or information changes to the tree: new PUs are added,
            // hidden offline PUs removed, PUs whose online state changed are moved and recoloured,
            // device children rebuilt, and the page of a selected node refreshed.
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            // Reused across iterations: the current parent, root or group, of the PU being
            // handled.
            TreeNode parentNode = null;
            foreach (Pu puInfo in puList)
            {
                // Looked up before Name is extended; matching is by id only.
                TreeNode existNode = findPuTreeNode(puInfo);
                if (puInfo.onlineStatus)
                {
                    string strUaName = UADeviceName(puInfo.id, puInfo.Name);
                    if (!strUaName.Equals(""))
                    {
                        puInfo.Name += strUaName;
                    }
                }
                // No node yet: either a new PU or one hidden while offline.
                if (null == existNode)
                {
                    // A new Pu, or one hidden while offline, is added at the session root, moved into
                    // its group when it is listed for one, and counted.
                    AddPuNode(puInfo);
                    moveDevToGroup(puInfo.id);
                    // Total is re-read from the session list rather than incremented.
                    m_iPuCount = m_globalParam.garnemexSession.DefaultSession.puList.Count;
                    if (puInfo.onlineStatus)
                    {
                        m_iOnlinePuCount++;
                    }
                    puQuantityShowManageLeft.UpdatePuQuantityShow(m_iPuCount, m_iOnlinePuCount);
                    continue;
                }

                // A found PU node's parent is the root or a group node.
                parentNode = existNode.Parent;
                // When offline Pus are hidden, an offline one is removed from the tree and counted off
                // line.
                if (loadPuListControl.IsNoDisplayOfflinePU && !puInfo.onlineStatus)
                {
                    // The PU counts as leaving the online set here, so m_iOnlinePuCount is
                    // decremented.
                    parentNode.Nodes.Remove(existNode);
                    m_iOnlinePuCount--;
                    puQuantityShowManageLeft.UpdatePuQuantityShow(m_iPuCount, m_iOnlinePuCount);
                    continue;
                }

                string[] sp = puInfo.id.Split('_');
                string id = string.Empty;
                if (sp.Length < 2)
                {
                    id = puInfo.id;
                }
                else
                {
                    id = sp[1];
                }
                string strNodeText = string.Format("{0}[|]({1})", puInfo.Name, id);
                bool bStatusChanged = false;
                // 12 for online, 13 for offline.
                int iImageIdx = IMAGE_IDX_PU_DEVICE_ONLINE + (puInfo.onlineStatus ? 0 : 1);
                // A different icon means the online state changed; the node is detached first so
                // the position search below does not count it.
                if (existNode.ImageIndex != iImageIdx)
                {
                    existNode.SelectedImageIndex = existNode.ImageIndex = iImageIdx;
                    parentNode.Nodes.Remove(existNode);
                    bStatusChanged = true;
                }
                if (existNode.Text != strNodeText)
                {
                    existNode.Text = strNodeText;
                }
                if (bStatusChanged)
                {
                    // Reinserted into the group it came from, otherwise at the root.
                    TreeNode targetNode = (parentNode != null && parentNode != SessionRoot) ? parentNode : SessionRoot;
                    if (!puInfo.onlineStatus)
                    {
                        //离线设备放在最后一个在线设备之后
                        treeViewPuInfo.Sorted = false;
                        // An offline PU goes right after the leading groups and online PUs; the
                        // position is clamped to the child count before inserting.
                        int iPos = FindPosAfterLastOnlinePu(targetNode);
                        if (iPos > targetNode.Nodes.Count)
                        {
                            iPos = targetNode.Nodes.Count;
                        }
                        targetNode.Nodes.Insert(iPos, existNode);
                        m_iOnlinePuCount--;
                    }
                    else
                    {
                        //在线设备放在设备组及在线设备之后
                        int iPos = 0;
                        // Same position rule for a PU coming online: walk past groups and online
                        // PUs. Example: [group, online PU, offline PU] gives position 2.
                        while (iPos < targetNode.Nodes.Count)
                        {
                            if (targetNode.Nodes[iPos].ImageIndex != IMAGE_IDX_PU_DEVICE_ONLINE &&
                                TREE_NODE_TYPE.REMOTE_PU_GROUP != (TREE_NODE_TYPE)targetNode.Nodes[iPos].Tag)
                            {
                                break;
                            }
                            iPos++;
                        }
                        // Auto-sorting stays off so the chosen position holds.
                        treeViewPuInfo.Sorted = false;
                        targetNode.Nodes.Insert(iPos, existNode);
                        m_iOnlinePuCount++;
                    }
                }
                // Text colour follows the online state: black online, grey offline.
                if (puInfo.onlineStatus && existNode.ForeColor != Color.Black)
                {
                    existNode.ForeColor = Color.Black;
                }
                if (!puInfo.onlineStatus && existNode.ForeColor != Color.Gray)
                {
                    existNode.ForeColor = Color.Gray;
                }
                // Device children are rebuilt for every PU in the batch that still has a node,
                // whether or not its status changed.
                updatePuDeviceStatus(existNode, puInfo);
                puQuantityShowManageLeft.UpdatePuQuantityShow(m_iPuCount, m_iOnlinePuCount);

                //刷新选中节点的显示
                TreeNode selectedNode = null;
                // Checks whether the PU node or one of its direct device children is selected.
                if (existNode.IsSelected)
                {
                    selectedNode = existNode;
                }
                else
                {
                    foreach (TreeNode childNode in existNode.Nodes)
                    {
                        if (childNode.IsSelected)
                        {
                            selectedNode = childNode;
                            break;
                        }
                    }
                }
                if (selectedNode != null)
                {
                    // Selected and online: the page is rebuilt with fresh requests. Selected and
                    // offline: the main panel is cleared and any PTZ browsing closed.
                    if (puInfo.onlineStatus)
                    {
                        SelectTreeNode(selectedNode);
                    }
                    else
                    {
                        m_globalParam.globalPage.panelMainPage.Controls.Clear();
                        m_globalParam.globalPage.puPtzConf.closeBrowse();
                    }
                }
            }
            // While the list is still loading, a deferred sort is scheduled; StartTreeNodeSort
            // ignores the call when one is already pending.
            if (!loadPuListControl.bLoadAll)
            {
                StartTreeNodeSort();
            }
        }

        /// <summary>
        /// Finds the node of a PU among the root's children, descending into group nodes; ids
        /// compare case-insensitively with node.Name. Returns null for a null PU or no match.
        /// </summary>
        private TreeNode findPuTreeNode(Pu puInfo)
        {
            if (null == puInfo)
            {
                return null;
            }
            for (int i = 0; i < SessionRoot.Nodes.Count; i++)
            {
                TreeNode node = SessionRoot.Nodes[i];
                if ((TREE_NODE_TYPE)node.Tag == TREE_NODE_TYPE.REMOTE_PU_GROUP)
                {
                    TreeNode puNode = findPuTreeNodeInGroupNode(node, puInfo);
                    if (puNode != null)
                    {
                        return puNode;
                    }
                }
                else if (puInfo.id.Equals(node.Name, StringComparison.CurrentCultureIgnoreCase))
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Recursive part of findPuTreeNode for one group: children are checked in order, recursing
        /// into nested groups as they are met.
        /// </summary>
        private TreeNode findPuTreeNodeInGroupNode(TreeNode groupNode, Pu pu)
        {
            for (int i = 0; i < groupNode.Nodes.Count; i++)
            {
                TreeNode node = groupNode.Nodes[i];
                if ((TREE_NODE_TYPE)node.Tag == TREE_NODE_TYPE.REMOTE_PU_GROUP)
                {
                    TreeNode puNode = findPuTreeNodeInGroupNode(node, pu);
                    if (puNode != null)
                    {
                        return puNode;
                    }
                }
                else if (pu.id.Equals(node.Name, StringComparison.CurrentCultureIgnoreCase))
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Child controls exist only after InitializeComponent, so all wiring comes after it; the
        /// sort timer is created but not started.
        /// </summary>
        public PUManageLeftSetting(ManagerGlobalParam gl)
        {
            m_globalParam = gl;
            InitializeComponent();
            loadPuListControl.ImageBtnSort = global::ElleVo.Properties.Resources.buttonTreeSort;
            loadPuListControl.ImageBtnSortHover = global::ElleVo.Properties.Resources.buttonTreeSortHover;
            loadPuListControl.ImageBtnSortEnter = global::ElleVo.Properties.Resources.buttonTreeSOrtEnter;
            // The search box works on this tree and the shared state, with server search enabled.
            m_findTreeNode.SetTree(treeViewPuInfo, true);
            m_findTreeNode.SetGlobalParam(m_globalParam);
            m_findTreeNode.SetSearchServer(true);

            m_puNodeSortString = new PuNodeSortString();
            // Every later Sort call orders nodes with this comparer.
            treeViewPuInfo.TreeViewNodeSorter = m_puNodeSortString;
            //reset pu quantity
            m_iPuCount = 0;
            m_iOnlinePuCount = 0;
            //初始化加载设备控件
            loadPuListControl.Initalize(m_globalParam);
            // Toggling the hide-offline option rebuilds the tree; the sort button sorts at once.
            loadPuListControl.DisplayPUListEvent += isNoDisplayOfflinePU;
            loadPuListControl.SortDeviceListEvent += ManualSortDeviceList;
            //关联设备树滚动事件
            this.treeViewPuInfo.Scroll += new ScrollEventHandler(treeViewPuInfo_ScrollEventHandler);
            // Scroll positions are recorded so RepositionScrollBar can restore them after a sort.
            this.treeViewPuInfo.HorizontalScroll += new ScrollEventHandler(treeViewPuInfo_HorizonScrollEventHandler);
            //初始化树排序timer
            InitialTreeViewSortTimer();
        }

        //PU树节点的索引
        private const int IMAGE_IDX_REMOTE_PU_GROUP = 28;
        //分组最大层数
        private const int MAX_GROUP_LEVEL_DEPTH = 5;

        /// <summary>
        /// 右键（或点击）的当前节点，右键菜单作用于它
        /// </summary>
        public TreeNode CurrentNode
        {
            // Set by mouse clicks and by SelectTreeNode; the menu handlers act on it.
            get { return m_currentNode; }
        }

        /// <summary>
        /// PU node for the current selection: the node itself for a PU, its parent for a device
        /// node, otherwise null.
        /// </summary>
        public TreeNode CurrentPuNode
        {
            get
            {
                if (m_currentNode == null)
                {
                    return null;
                }
                else if ((TREE_NODE_TYPE)m_currentNode.Tag == TREE_NODE_TYPE.PU)
                {
                    return m_currentNode;
                }
                else if ((TREE_NODE_TYPE)m_currentNode.Tag == TREE_NODE_TYPE.PU_DEVICE)
                {
                    return m_currentNode.Parent;
                }
                return null;
            }
        }

        /// <summary>
        /// Current node as a device node, or null when it is not a PU_DEVICE node.
        /// </summary>
        public TreeNodePuDevice CurrentDeviceNode
        {
            get
            {
                if (m_currentNode == null)
                {
                    return null;
                }
                else if ((TREE_NODE_TYPE)m_currentNode.Tag == TREE_NODE_TYPE.PU)
                {
                    return null;
                }
                else if ((TREE_NODE_TYPE)m_currentNode.Tag == TREE_NODE_TYPE.PU_DEVICE)
                {
                    return m_currentNode as TreeNodePuDevice;
                }
                return null;
            }
        }

        //树上左键子节点切换
        public void leftSettingSwitchOff()
        {
            // Stops PTZ browsing, then clears both the tree selection and m_currentNode in one
            // statement.
            m_globalParam.globalPage.puPtzConf.closeBrowse();
            treeViewPuInfo.SelectedNode = (TreeNode)(m_currentNode = null);
        }

        /// <summary>
        /// Shows the page for a node and queues the requests that fill it. The session root shows
        /// nothing, a PU shows its start information page, a group its group page, and a device
        /// node the page of its type.
        /// </summary>
        private void SelectTreeNode(TreeNode node)
        {
            //设备上线，node.nodes ==0的节点执行了两次
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            // Cleared before the null check, so a null node leaves an empty panel.
            m_globalParam.globalPage.panelMainPage.Controls.Clear();
            if (null == node)
            {
                return;
            }
            m_globalParam.globalPage.puPtzConf.closeBrowse();
            //切换显示
            m_currentNode = node;
            // m_currentNode is updated even for the session root, which has no page.
            if (TREE_NODE_TYPE.SESSION == (TREE_NODE_TYPE)node.Tag)
            {
                return;
            }

            // The PU is looked up by the node's Name, which holds the PU id.
            if ((TREE_NODE_TYPE)node.Tag == TREE_NODE_TYPE.PU)
            {
                //点击设备节点显示Pu信息页
                Pu puInfo = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, node.Name);
                if (null == puInfo)
                {
                    return;
                }

                m_globalParam.globalPage.puConfigStartInfo.setPu(puInfo);

                // Upgrade controls are restored one way while an upgrade transfer for this PU is
                // running; otherwise they are restored the other way and the open-file button is
                // disabled.
                if (m_globalParam.globalPage.puConfigStartInfo.bUpgradeTransferring(puInfo))
                {
                    m_globalParam.globalPage.puConfigStartInfo.restoreControls(false);
                }
                else 
                {
                    m_globalParam.globalPage.puConfigStartInfo.restoreControls(true);
                    m_globalParam.globalPage.puConfigStartInfo.buttonOpenUpgradeFile.Enabled = false;
                }

                //为了获取PU能力级，先获取设备信息
                getPuDeviceInfo(puInfo);
                return;
            }

            // Group nodes carry the group id in Name.
            if ((TREE_NODE_TYPE)node.Tag == TREE_NODE_TYPE.REMOTE_PU_GROUP)
            {
                RemotePuGroup.Group group = m_globalParam.remotePuGroup.getGroup(node.Name);
                if (group == null)
                {
                    return;
                }
                showRemotePuGroupInfo(group);
                return;
            }

            //点击子节点显示权限信息页
            TreeNodePuDevice selectNode = node as TreeNodePuDevice;
            // Any other node that is not a device node shows nothing.
            if (null == selectNode)
            {

                return;
            }

            // Clears the status strip before the device page is shown.
            m_globalParam.globalPage.mainPage.SetStatusStripInfo("", null);
            switch (selectNode.Type)
            {
                // VIDEO_IN shows nothing; updatePuDeviceStatus creates no such nodes.
                case TreeNodePuDevice.PU_DEVICE_TYPE.VIDEO_IN://1
                    break;
                case TreeNodePuDevice.PU_DEVICE_TYPE.CHANNEL://0
                    // Tabs belonging to other pages are removed from the channel page before the
                    // show calls below. showVideoInInfo must run before showImageExposure, which
                    // proceeds only when the video-in page holds this channel.
                    m_globalParam.globalPage.puConfigChannel.removeTabPage(m_globalParam.globalPage.puConfigVideoIn.tabPageTimeParam);
                    m_globalParam.globalPage.puConfigChannel.removeTabPage(m_globalParam.globalPage.puConfigVideoIn.tabPageOSDInfo);
                    m_globalParam.globalPage.puConfigChannel.removeTabPage(m_globalParam.globalPage.puConfigVideoIn.tabPageSnapshotParam);
                    m_globalParam.globalPage.puConfigChannel.removeTabPage(m_globalParam.globalPage.puConfigStorageSchedule.tabPageStorage_Schedule);
                    m_globalParam.globalPage.puConfigChannel.removeTabPage(m_globalParam.globalPage.puConfigSourceOfInput.tabPage_SourceOfInput);
                    m_globalParam.globalPage.puConfigChannel.removeTabPage(m_globalParam.globalPage.puChannelStatus.tabPageChannelStatus);

                    //屏蔽图像采集参数设置
                    m_globalParam.globalPage.puConfigVideoIn.DisVisibleCMOS();

                    // Six requests for the channel page follow; each looks the channel up again
                    // and skips an offline channel.
                    ShowChannelInfo(selectNode);
                    showVideoInInfo(selectNode);
                    showImageExposure(selectNode);
                    showSnapshotParam(selectNode);
                    showStorageSchedule(selectNode);
                    showChannelStatus(selectNode);
                        
                    break;
                case TreeNodePuDevice.PU_DEVICE_TYPE.AUDIO_IN://2
                    ShowAudioInInfo(selectNode);
                    break;
                case TreeNodePuDevice.PU_DEVICE_TYPE.AUDIO_OUT://3
                    ShowAudioOutInfo(selectNode);
                    break;
                case TreeNodePuDevice.PU_DEVICE_TYPE.SERIAL_Port://6
                    ShowSerialInfo(selectNode);
                    break;
                case TreeNodePuDevice.PU_DEVICE_TYPE.PTZ://5
                    ShowPtzInfo(selectNode);
                    break;
                case TreeNodePuDevice.PU_DEVICE_TYPE.GPS://4
                    showPuGpsInfo(selectNode);
                    break;
                case TreeNodePuDevice.PU_DEVICE_TYPE.ALERT_IN:
                    showAlertIn(selectNode);
                    break;
                case TreeNodePuDevice.PU_DEVICE_TYPE.ALERT_OUT:
                    showAlertOut(selectNode);
                    break;
                case TreeNodePuDevice.PU_DEVICE_TYPE.STORAGE:
                    showStorageInfo(selectNode);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fills the PU page and queues one request per information group. Each helper disables its
        /// page and returns for an offline PU, so an offline PU only gets the parts shown without a
        /// request.
        /// </summary>
        private void ShowPuInfo(Pu puInfo)
        {
            // The start page is added only when missing, clearing the panel first.
            if (!m_globalParam.globalPage.panelMainPage.Controls.Contains(m_globalParam.globalPage.puConfigStartInfo))
            {
                 m_globalParam.globalPage.panelMainPage.Controls.Clear();
                m_globalParam.globalPage.puConfigStartInfo.Dock = DockStyle.Fill;
                m_globalParam.globalPage.panelMainPage.Controls.Add(m_globalParam.globalPage.puConfigStartInfo);
            }

            m_globalParam.globalPage.puConfigStartInfo.setPu(puInfo);

            showPuServerInfo(puInfo);
            m_globalParam.globalPage.puConfigPuServer.getPuDeviceTime(puInfo);

            showEthernetInfo(puInfo);
            showRadioNetInfo(puInfo);
            showWifiInfo(puInfo);
            showPowerInfo(puInfo);
            showOnlineControl(puInfo);
            showLightInfo(puInfo);
            showRecordStatusInfo(puInfo);//获取录像状态
            m_globalParam.globalPage.puConfigStartInfo.showUpdateStatus(puInfo);
            // 联动、车辆、执法仪信息：SDK 只有执法仪的查询调用，其余作为查询命令发给设备；应答到达时加上各自的标签页
            if (puInfo.onlineStatus)
            {
                // The alarm linkage list is queried only for a PU that reports linkage actions;
                // the car information query follows for every online PU.
                if (puInfo.alarmLinkActionCount > 0)
                {
                    NRUManager.Nru_Conf_Schedule_Info.sendCommand(m_globalParam, spPlugInterrelate_Cmd.GARNEMEXCmdMainMthod.GARNEMEX_METHOD_QUERY,
                        BVCUSDK.GARNEMEX_METHOD_ALARMLINKAGE_LIST_GET, puInfo.id, 0, IntPtr.Zero, IntPtr.Zero);
                }
                NRUManager.Nru_Conf_Schedule_Info.sendCommand(m_globalParam, spPlugInterrelate_Cmd.GARNEMEXCmdMainMthod.GARNEMEX_METHOD_QUERY,
                    BVCUSDK.GARNEMEX_METHOD_PU_CARINFO_GET, puInfo.id, 0, IntPtr.Zero, IntPtr.Zero);
                // Law-enforcement device information is fetched with a direct SDK call, not
                // through netCmdSender.
                BVSDKAdapter.ManagedLayer_CuGetPuZFYInfo(m_globalParam.garnemexSdkHandle, puInfo.parent.session, Encoding.UTF8.GetBytes(puInfo.id));
            }
            //link
            m_globalParam.globalPage.puConfigLinkAction.showLinkActionList(puInfo);
            //车辆状态
            m_globalParam.globalPage.puConfigCarInfo.showCarInfo(puInfo);
            //执法仪状态
            m_globalParam.globalPage.puConfigPoliceInfo.showZFYInfo(puInfo);
            //PULinkParam
            m_globalParam.globalPage.puConfigStartInfo.onGetStartInfo(puInfo,m_globalParam.globalPage.puConfigStartInfo.CurrentType);
        }

        /// <summary>
        /// Queues a record status query for the PU after handing the PU to the record status page.
        /// </summary>
        private void showRecordStatusInfo(Pu pu)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            m_globalParam.globalPage.puConfigRecordStatus.setPu(pu);
            /*Send Command*/
            NetCommand cmd = new NetCommand();
            cmd.commandData = pu;
            cmd.pu = pu;
            // Runs later inside netCmdSender; the same pattern, a page set up and a NetCommand
            // with the PU or channel as data and a sendFunction doing the SDK call, is used by
            // every show method below.
            cmd.sendFunction = getRecordStatusInfo;
            cmd.commandType = 28;
            cmd.commandOper = -2;
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }

        /// <summary>
        /// Command callback: calls the SDK with the PU's session and UTF-8 id. Without a default
        /// session it does nothing and returns OK; on an SDK failure it shows a message and returns
        /// ERROR.
        /// </summary>
        private object getRecordStatusInfo(Object obj)
        {
            if (null != m_globalParam.garnemexSession.DefaultSession)
            {
                NetCommand cmd = (NetCommand)obj;
                int iRetSdk = BVSDKAdapter.ManagedLayer_CuGetPuRecordStatus(m_globalParam.garnemexSdkHandle,
                                                cmd.pu.parent.session, Encoding.UTF8.GetBytes(cmd.pu.id));
                if (!BVSDKAdapter.SUCCEEDED(iRetSdk))
                {
                    string strShow = MultiLanguage.ConvertString("PUManageLeftSetting", "recordStatus", "获取设备存储状态失败");
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord(strShow), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                    return (int)NetCommandReturn.CNT_RETURN_ERROR;
                }
            }
            return (int)NetCommandReturn.CNT_RETURN_OK;
        }

        /// <summary>
        /// 远程Pu GROUP节点选择
        /// </summary>
        /// <param name="group"></param>
        private void showRemotePuGroupInfo(RemotePuGroup.Group group)
        {
            // Group page added only when not already shown.
            if (!this.m_globalParam.globalPage.panelMainPage.Controls.Contains(this.m_globalParam.globalPage.userControlRemotePuGroup))
            {
                this.m_globalParam.globalPage.panelMainPage.Controls.Clear();
                this.m_globalParam.globalPage.userControlRemotePuGroup.Dock = DockStyle.Fill;
                this.m_globalParam.globalPage.panelMainPage.Controls.Add(this.m_globalParam.globalPage.userControlRemotePuGroup);
            }
            this.m_globalParam.globalPage.userControlRemotePuGroup.setInfo(group);
            /*Send Command*/
            NetCommand cmd = new NetCommand();
            cmd.commandType = 21;
            cmd.commandOper = -2;
            cmd.commandData = group;
            // Group information is requested with the group as command data.
            cmd.sendFunction = this.getRemotePuGroupInfo;
            this.m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }

        /// <summary>
        /// 请求PU组信息
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private object getRemotePuGroupInfo(Object obj)
        {
            // Unlike most other callbacks, a missing session here returns ERROR.
            if (null == this.m_globalParam.garnemexSession.DefaultSession)
            {
                return (int)NetCommandReturn.CNT_RETURN_ERROR;
            }
            RemotePuGroup.Group group = (RemotePuGroup.Group)((NetCommand)obj).commandData;
            int iRetSdk = BVSDKAdapter.ManagedLayer_RemotePuGroupGetInfo(m_globalParam.garnemexSdkHandle,
                                                            this.m_globalParam.garnemexSession.DefaultSession.session, Encoding.UTF8.GetBytes(group.id));
            if (!BVSDKAdapter.SUCCEEDED(iRetSdk))
            {
                this.m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取设备组信息失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                return (int)NetCommandReturn.CNT_RETURN_ERROR;
            }

            return (int)NetCommandReturn.CNT_RETURN_OK;
        }

        private void ShowChannelInfo(TreeNodePuDevice selectNode)
        {
            // PuDeviceIndex of a channel node is the channel number, and the parent node's Name
            // gives the PU id; unknown or offline channels show nothing.
            Channel selectedChannel = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSessionName, selectNode.Parent.Name, selectNode.PuDeviceIndex);
            if (selectedChannel == null || !selectedChannel.onlineStatus)
            {
                return;
            }
            // SelectTreeNode already cleared the panel, so the page is added without clearing
            // again.
            if (!m_globalParam.globalPage.panelMainPage.Controls.Contains(m_globalParam.globalPage.puConfigChannel))
            {
                m_globalParam.globalPage.puConfigChannel.Dock = DockStyle.Fill;
                m_globalParam.globalPage.panelMainPage.Controls.Add(m_globalParam.globalPage.puConfigChannel);
            }
            m_globalParam.globalPage.puConfigChannel.setPuChannelEncorder(selectedChannel);

            //请求图像采集属性
            m_globalParam.globalPage.puConfigChannel.onGetPuEncorderChannelInfo(selectedChannel);
            // Requests the encoder settings for the channel.
            NetCommand cmd = new NetCommand();
            cmd.commandType = 65544;
            cmd.commandOper = -2;
            cmd.commandData = selectedChannel;
            cmd.pu = selectedChannel.parent;
            cmd.sendFunction = getChannelEncode;
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }

        private object getChannelEncode(Object obj)
        {
            if (null != m_globalParam.garnemexSession.DefaultSession)
            {
                Channel selectedChannel = (Channel)((NetCommand)obj).commandData;
                // channel.parent is the PU and parent.parent its session record.
                int iRetSdk = BVSDKAdapter.ManagedLayer_CuGetPuEncoderChannel(m_globalParam.garnemexSdkHandle,
                                                selectedChannel.parent.parent.session, Encoding.UTF8.GetBytes(selectedChannel.parent.id), selectedChannel.channelNo);
                if (!BVSDKAdapter.SUCCEEDED(iRetSdk))
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取通道信息失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                    return (int)NetCommandReturn.CNT_RETURN_ERROR;
                }
            }
            return (int)NetCommandReturn.CNT_RETURN_OK;
        }

        private void showStorageSchedule(TreeNodePuDevice selectNode)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            // Only online channels get a storage schedule request.
            Channel selectedChannel = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSessionName, selectNode.Parent.Name, selectNode.PuDeviceIndex);
            if (selectedChannel == null || !selectedChannel.onlineStatus)
            {
                return;
            }
            m_globalParam.globalPage.puConfigStorageSchedule.setChannel(selectedChannel);
            //请求存储方式
            m_globalParam.globalPage.puConfigStorageSchedule.showStorageSchedule();
        }

        /// <summary>
        /// Hands the channel to the status tab and lets it query the status.
        /// </summary>
        private void showChannelStatus(TreeNodePuDevice selectNode)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            Channel selectedChannel = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSessionName, selectNode.Parent.Name, selectNode.PuDeviceIndex);
            if (selectedChannel == null || !selectedChannel.onlineStatus)
            {
                return;
            }
            m_globalParam.globalPage.puChannelStatus.setChannel(selectedChannel);
            //请求通道状态
            m_globalParam.globalPage.puChannelStatus.showChannelStatus();
        }

        private void showVideoInInfo(TreeNodePuDevice selectNode)
        {
            Channel selectedChannel = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSessionName, selectNode.Parent.Name, selectNode.PuDeviceIndex);
            if (selectedChannel == null || !selectedChannel.onlineStatus)
            {
                return;
            }
            // Remembers the channel on the video-in page; showImageExposure checks this.
            m_globalParam.globalPage.puConfigVideoIn.setChannel(selectedChannel);

            NetCommand cmd = new NetCommand();
            cmd.commandType = 65545;
            cmd.commandOper = -2;
            cmd.commandData = selectedChannel;
            cmd.pu = selectedChannel.parent;
            cmd.sendFunction = getVideoInInfo;
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }

        private object getVideoInInfo(Object obj)
        {
            if (null != m_globalParam.garnemexSession.DefaultSession)
            {
                Channel selectedChannel = (Channel)((NetCommand)obj).commandData;
                int iRetSdk = BVSDKAdapter.ManagedLayer_CuGetPuVideoIn(m_globalParam.garnemexSdkHandle,
                                                selectedChannel.parent.parent.session, Encoding.UTF8.GetBytes(selectedChannel.parent.id), selectedChannel.channelNo);
                if (!BVSDKAdapter.SUCCEEDED(iRetSdk))
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取视频采集参数失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                    return (int)NetCommandReturn.CNT_RETURN_ERROR;
                }
            }
            return (int)NetCommandReturn.CNT_RETURN_OK;
        }

        /// <summary>
        /// Re-queries video input settings for one channel by PU id and channel number; only AV
        /// channel numbers 0..0xFFFF are accepted.
        /// </summary>
        public void RegetVideoInInfo(string puid, int channelIndex) 
        {
            if (puid == null || puid == String.Empty ||
                channelIndex < 0 || channelIndex > 0xFFFF) {
                return;
            }
            Channel selectedChannel = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSessionName, puid, channelIndex);
            if (selectedChannel == null || !selectedChannel.onlineStatus)
            {
                return;
            }
            m_globalParam.globalPage.puConfigVideoIn.setChannel(selectedChannel);
            NetCommand cmd = new NetCommand();
            cmd.commandType = 65545;
            cmd.commandOper = -2;
            cmd.commandData = selectedChannel;
            cmd.pu = selectedChannel.parent;
            cmd.sendFunction = getVideoInInfo;
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }

        private void showImageExposure(TreeNodePuDevice selectNode)
        {
            Channel selectedChannel = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSessionName, selectNode.Parent.Name, selectNode.PuDeviceIndex);
            if (selectedChannel == null || !selectedChannel.onlineStatus)
            {
                return;
            }
            // Proceeds only when the video-in page holds this exact channel object, set by
            // showVideoInInfo.
            if (selectedChannel != m_globalParam.globalPage.puConfigVideoIn.getChannel())
            {
                return;
            }

            m_globalParam.globalPage.puConfigVideoIn.setChannel(selectedChannel);

            NetCommand cmd = new NetCommand();
            cmd.commandType = 65561;
            cmd.commandOper = -2;
            cmd.commandData = selectedChannel;
            cmd.pu = selectedChannel.parent;
            cmd.sendFunction = getImageExposureInfo;
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }

        private object getImageExposureInfo(Object obj)
        {
            if (null != m_globalParam.garnemexSession.DefaultSession)
            {
                Channel selectedChannel = (Channel)((NetCommand)obj).commandData;
                int iRetSdk = BVSDKAdapter.ManagedLayer_CuGetPuImageExposure(m_globalParam.garnemexSdkHandle,
                                                selectedChannel.parent.parent.session, Encoding.UTF8.GetBytes(selectedChannel.parent.id), selectedChannel.channelNo);
                if (!BVSDKAdapter.SUCCEEDED(iRetSdk))
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取视频曝光参数参数失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                    return (int)NetCommandReturn.CNT_RETURN_ERROR;
                }
            }
            return (int)NetCommandReturn.CNT_RETURN_OK;
        }

        /// <summary>
        /// Pattern shared by the device pages below: look up the PU by the parent node's id,
        /// disable the page, stop for an offline PU, otherwise add the page if missing, pass PU and
        /// device index, and let the page issue its own query. The page stays disabled on the
        /// offline path.
        /// </summary>
        private void ShowAudioInInfo(TreeNodePuDevice selectNode)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, selectNode.Parent.Name);
            if (pu == null)
            {
                return;
            }
            m_globalParam.globalPage.puConfigAudioIn.Enabled = false;
            if (!pu.onlineStatus)
            {
                return;
            }
            if (!m_globalParam.globalPage.panelMainPage.Controls.Contains(m_globalParam.globalPage.puConfigAudioIn))
            {
                m_globalParam.globalPage.puConfigAudioIn.Dock = DockStyle.Fill;
                m_globalParam.globalPage.panelMainPage.Controls.Add(m_globalParam.globalPage.puConfigAudioIn);
            }
            m_globalParam.globalPage.puConfigAudioIn.setPu(pu);
            m_globalParam.globalPage.puConfigAudioIn.DeviceIndex = selectNode.PuDeviceIndex;
            m_globalParam.globalPage.puConfigAudioIn.showAudioIn();
        }

        private void ShowAudioOutInfo(TreeNodePuDevice selectNode)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, selectNode.Parent.Name);
            if (pu == null)
            {
                return;
            }
            m_globalParam.globalPage.puConfigAudioOut.Enabled = false;
            if (!pu.onlineStatus)
            {
                return;
            }
            if (!m_globalParam.globalPage.panelMainPage.Controls.Contains(m_globalParam.globalPage.puConfigAudioOut))
            {
                m_globalParam.globalPage.puConfigAudioOut.Dock = DockStyle.Fill;
                m_globalParam.globalPage.panelMainPage.Controls.Add(m_globalParam.globalPage.puConfigAudioOut);
            }
            m_globalParam.globalPage.puConfigAudioOut.setPu(pu);
            m_globalParam.globalPage.puConfigAudioOut.DeviceIndex = selectNode.PuDeviceIndex;
            m_globalParam.globalPage.puConfigAudioOut.showAudioOut();

        }

        /// <summary>
        /// The serial page also receives the node itself.
        /// </summary>
        private void ShowSerialInfo(TreeNodePuDevice selectNode)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, selectNode.Parent.Name);
            if (pu == null)
            {
                return;
            }
            m_globalParam.globalPage.puConfigSerialPortConf.Enabled = false;
            if (!pu.onlineStatus)
            {
                return;
            }
            if (!m_globalParam.globalPage.panelMainPage.Controls.Contains(m_globalParam.globalPage.puConfigSerialPortConf))
            {
                m_globalParam.globalPage.puConfigSerialPortConf.Dock = DockStyle.Fill;
                m_globalParam.globalPage.panelMainPage.Controls.Add(m_globalParam.globalPage.puConfigSerialPortConf);
            }
            m_globalParam.globalPage.puConfigSerialPortConf.setPu(pu);
            m_globalParam.globalPage.puConfigSerialPortConf.DeviceIndex = selectNode.PuDeviceIndex;
            m_globalParam.globalPage.puConfigSerialPortConf.showSerialPort(selectNode);
        }

        private void ShowPtzInfo(TreeNodePuDevice selectNode)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, selectNode.Parent.Name);
            if (pu == null)
            {
                return;
            }
            m_globalParam.globalPage.puPtzConf.Enabled = false;
            if (!pu.onlineStatus)
            {
                return;
            }
            // Looks up the PTZ object by PU id and index.
            PuPtz ptz = m_globalParam.garnemexSession.getPtz(m_globalParam.garnemexSession.DefaultSessionName, selectNode.Parent.Name, selectNode.PuDeviceIndex);
            if (null == ptz)
            {
                // Missing PTZ objects are created and stored in the PU's PTZ list so later lookups
                // and onPtzModify find them.
                ptz = new PuPtz(pu, selectNode.PuDeviceIndex);
                pu.ptzInfo.deviceInfo.Add(ptz);
            }
            else
            {
                // Known PTZ data is shown at once, before the refresh request below completes.
                m_globalParam.globalPage.puPtzConf.onGetPtzInfo(ptz);
            }

            if (!m_globalParam.globalPage.panelMainPage.Controls.Contains(m_globalParam.globalPage.puPtzConf))
            {
                m_globalParam.globalPage.puPtzConf.Dock = DockStyle.Fill;
                m_globalParam.globalPage.panelMainPage.Controls.Add(m_globalParam.globalPage.puPtzConf);
            }
            m_globalParam.globalPage.puPtzConf.setPtz(ptz);
            NetCommand cmd = new NetCommand();
            cmd.commandType = 65543;
            cmd.commandOper = -2;
            cmd.commandData = ptz;
            cmd.pu = ptz.parent;
            cmd.sendFunction = getPuPtzInfo;
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }

        private object getPuPtzInfo(Object obj)
        {
            if (null != m_globalParam.garnemexSession.DefaultSession)
            {
                PuPtz ptz = (PuPtz)((NetCommand)obj).commandData;
                int iRetSdk = BVSDKAdapter.ManagedLayer_CuGetPuPtzAttr(m_globalParam.garnemexSdkHandle,
                                                ptz.parent.parent.session, Encoding.UTF8.GetBytes(ptz.parent.id), ptz.ptzIndex);
                if (!BVSDKAdapter.SUCCEEDED(iRetSdk))
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取云台信息失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);

                    return (int)NetCommandReturn.CNT_RETURN_ERROR;
                }
            }

            return (int)NetCommandReturn.CNT_RETURN_OK;
        }

        private void showPuGpsInfo(TreeNodePuDevice selectNode)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            // GPS nodes are resolved with getGpsChannel; a missing channel leaves the page
            // untouched.
            Channel selectedChannel = m_globalParam.garnemexSession.getGpsChannel(m_globalParam.garnemexSession.DefaultSessionName, selectNode.Parent.Name, selectNode.PuDeviceIndex);
            if (selectedChannel == null)
            {
                return;
            }
            m_globalParam.globalPage.puConfigGPS.Enabled = false;
            if (!selectedChannel.onlineStatus)
            {
                return;
            }
            // Shows the first cached GPS data entry, if any, before asking for fresh data.
            if (selectedChannel.parent.gpsInfo.deviceInfo.Count > 0)
            {
                m_globalParam.globalPage.puConfigGPS.onGetGpsData(selectedChannel, (GARNEMEX_PUCFG_GPSData)selectedChannel.parent.gpsInfo.deviceInfo[0]);
            }
            if (!m_globalParam.globalPage.panelMainPage.Controls.Contains(m_globalParam.globalPage.puConfigGPS))
            {
                m_globalParam.globalPage.puConfigGPS.Dock = DockStyle.Fill;
                m_globalParam.globalPage.panelMainPage.Controls.Add(m_globalParam.globalPage.puConfigGPS);
            }
            m_globalParam.globalPage.puConfigGPS.setChannel(selectedChannel);
            NetCommand cmd = new NetCommand();
            cmd.commandType = 65551;
            cmd.commandOper = -2;
            cmd.commandData = selectedChannel;
            cmd.pu = selectedChannel.parent;
            cmd.sendFunction = getPuGpsInfo;
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);

            // Region lists are emptied so the page only shows lists from the new query.
            m_globalParam.globalPage.puConfigGPS.clearRegionList();//请求区域查询
            m_globalParam.globalPage.puConfigGPS.clearPuRegionList();
        }

        /// <summary>
        /// Runs five SDK queries in order: GPS information, GPS parameters, platform regions, PU
        /// regions and speed limit. The first failure shows its message and returns ERROR, skipping
        /// the rest.
        /// </summary>
        private object getPuGpsInfo(Object obj)
        {
            if (null != m_globalParam.garnemexSession.DefaultSession)
            {
                Channel selectedChannel = (Channel)((NetCommand)obj).commandData;
                // GPS channel numbers start at 65536 (0x10000), so subtracting gives the GPS
                // index: channel 0x10000 becomes 0.
                int iRetSdk = BVSDKAdapter.ManagedLayer_CuGetPuGpsInfo(m_globalParam.garnemexSdkHandle,
                                                selectedChannel.parent.parent.session, Encoding.UTF8.GetBytes(selectedChannel.parent.id), selectedChannel.channelNo - 65536);
                if (!BVSDKAdapter.SUCCEEDED(iRetSdk))
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取GPS信息失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                    return (int)NetCommandReturn.CNT_RETURN_ERROR;
                }
                iRetSdk = BVSDKAdapter.ManagedLayer_CuGetPuGpsParam(m_globalParam.garnemexSdkHandle,
                                                selectedChannel.parent.parent.session, Encoding.UTF8.GetBytes(selectedChannel.parent.id), selectedChannel.channelNo - 65536);
                if (!BVSDKAdapter.SUCCEEDED(iRetSdk))
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取GPS信息失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                    return (int)NetCommandReturn.CNT_RETURN_ERROR;
                }

                //由于域控制只能获取全部的平台电子围栏信息，所以先获取平台电子围栏信息
                iRetSdk = BVSDKAdapter.ManagedLayer_CuGetRegionList(m_globalParam.garnemexSdkHandle, selectedChannel.parent.parent.session);
                if (!BVSDKAdapter.SUCCEEDED(iRetSdk))
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取平台电子围栏信息失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                    return (int)NetCommandReturn.CNT_RETURN_ERROR;
                }

                iRetSdk = BVSDKAdapter.ManagedLayer_CuGetPuRegionList(m_globalParam.garnemexSdkHandle,
                                                selectedChannel.parent.parent.session, Encoding.UTF8.GetBytes(selectedChannel.parent.id));
                if (!BVSDKAdapter.SUCCEEDED(iRetSdk))
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取设备电子围栏信息失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                    return (int)NetCommandReturn.CNT_RETURN_ERROR;
                }
                //获取设备全局限速信息
                iRetSdk = BVSDKAdapter.ManagedLayer_CuGetPuGpsSpeedLimit(m_globalParam.garnemexSdkHandle,
                                                selectedChannel.parent.parent.session, Encoding.UTF8.GetBytes(selectedChannel.parent.id), selectedChannel.channelNo - 65536);
                if (!BVSDKAdapter.SUCCEEDED(iRetSdk))
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取GPS全局限速信息失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                    return (int)NetCommandReturn.CNT_RETURN_ERROR;
                }

            }

            return (int)NetCommandReturn.CNT_RETURN_OK;
        }

        private void showAlertIn(TreeNodePuDevice selectNode)
        {
            // Remembered before any check, even when the page ends up not shown.
            tmpAlertInNode = selectNode;
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, selectNode.Parent.Name);
            if (pu == null)
            {
                return;
            }
            m_globalParam.globalPage.puConfigAlertIn.Enabled = false;
            if (!pu.onlineStatus)
            {
                return;
            }
            if (!m_globalParam.globalPage.panelMainPage.Controls.Contains(m_globalParam.globalPage.puConfigAlertIn))
            {
                m_globalParam.globalPage.puConfigAlertIn.Dock = DockStyle.Fill;
                m_globalParam.globalPage.panelMainPage.Controls.Add(m_globalParam.globalPage.puConfigAlertIn);
            }
            m_globalParam.globalPage.puConfigAlertIn.setPu(pu);
            m_globalParam.globalPage.puConfigAlertIn.DeviceIndex = selectNode.PuDeviceIndex;
            m_globalParam.globalPage.puConfigAlertIn.showAlertIn();
        }

        private void showAlertOut(TreeNodePuDevice selectNode)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, selectNode.Parent.Name);
            if (pu == null)
            {
                return;
            }
            m_globalParam.globalPage.puConfigAlertOut.Enabled = false;
            if (!pu.onlineStatus)
            {
                return;
            }
            if (!m_globalParam.globalPage.panelMainPage.Controls.Contains(m_globalParam.globalPage.puConfigAlertOut))
            {
                m_globalParam.globalPage.puConfigAlertOut.Dock = DockStyle.Fill;
                m_globalParam.globalPage.panelMainPage.Controls.Add(m_globalParam.globalPage.puConfigAlertOut);
            }
            m_globalParam.globalPage.puConfigAlertOut.setPu(pu);
            m_globalParam.globalPage.puConfigAlertOut.DeviceIndex = selectNode.PuDeviceIndex;
            m_globalParam.globalPage.puConfigAlertOut.showAlertOut();
        }

        private void showStorageInfo(TreeNodePuDevice selectNode)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, selectNode.Parent.Name);
            if (pu == null)
            {
                return;
            }
            m_globalParam.globalPage.puConfigStorage.Enabled = false;
            if (!pu.onlineStatus)
            {
                return;
            }
            if (!m_globalParam.globalPage.panelMainPage.Controls.Contains(m_globalParam.globalPage.puConfigStorage))
            {
                m_globalParam.globalPage.puConfigStorage.Dock = DockStyle.Fill;
                m_globalParam.globalPage.panelMainPage.Controls.Add(m_globalParam.globalPage.puConfigStorage);
            }
            m_globalParam.globalPage.puConfigStorage.setPu(pu);
            m_globalParam.globalPage.puConfigStorage.SelectIndex = selectNode.PuDeviceIndex;
            // The storage page queries media, rules and format; format is asked for index 0.
            m_globalParam.globalPage.puConfigStorage.showStorageMedia();
            m_globalParam.globalPage.puConfigStorage.showStorageRule();
            m_globalParam.globalPage.puConfigStorage.showStorageFormat(0);
        }

        private void showPuServerInfo(Pu pu)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }

            // Server page disabled before the online check, as in the other helpers.
            m_globalParam.globalPage.puConfigPuServer.Enabled = false;
            if (!pu.onlineStatus)
            {
                return;
            }
            if (!m_globalParam.globalPage.panelMainPage.Controls.Contains(m_globalParam.globalPage.puConfigPuServer))
            {
                m_globalParam.globalPage.puConfigPuServer.Dock = DockStyle.Fill;
                m_globalParam.globalPage.panelMainPage.Controls.Add(m_globalParam.globalPage.puConfigPuServer);
            }
            m_globalParam.globalPage.puConfigPuServer.setPu(pu);
            NetCommand cmd = new NetCommand();
            cmd.commandData = pu;
            cmd.pu = pu;
            cmd.sendFunction = getPuServerInfo;
            cmd.commandType = 65539;
            cmd.commandOper = -2;
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }
        private object getPuServerInfo(Object obj)
        {
            if (null != m_globalParam.garnemexSession.DefaultSession)
            {
                NetCommand cmd = (NetCommand)obj;
                int iRetSdk = BVSDKAdapter.ManagedLayer_CuGetPuServerInfo(m_globalParam.garnemexSdkHandle,
                                                cmd.pu.parent.session, Encoding.UTF8.GetBytes(cmd.pu.id));
                if (!BVSDKAdapter.SUCCEEDED(iRetSdk))
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取设备配置信息失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                    return (int)NetCommandReturn.CNT_RETURN_ERROR;
                }
            }

            return (int)NetCommandReturn.CNT_RETURN_OK;
        }

        private void showEthernetInfo(Pu pu)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }

            m_globalParam.globalPage.puConfigEthernet.Enabled = false;
            if (!pu.onlineStatus)
            {
                return;
            }
            if (!m_globalParam.globalPage.panelMainPage.Controls.Contains(m_globalParam.globalPage.puConfigEthernet))
            {
                m_globalParam.globalPage.puConfigEthernet.Dock = DockStyle.Fill;
                m_globalParam.globalPage.panelMainPage.Controls.Add(m_globalParam.globalPage.puConfigEthernet);
            }
            m_globalParam.globalPage.puConfigEthernet.setPu(pu);
            NetCommand cmd = new NetCommand();
            cmd.commandData = pu;
            cmd.pu = pu;
            cmd.sendFunction = getPuEthernet;
            cmd.commandType = 65540;
            cmd.commandOper = -2;
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }
        private object getPuEthernet(Object obj)
        {
            if (null != m_globalParam.garnemexSession.DefaultSession)
            {
                NetCommand cmd = (NetCommand)obj;
                int iRetSdk = BVSDKAdapter.ManagedLayer_CuGetPuEthernet(m_globalParam.garnemexSdkHandle,
                                                cmd.pu.parent.session, Encoding.UTF8.GetBytes(cmd.pu.id));
                if (!BVSDKAdapter.SUCCEEDED(iRetSdk))
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取设备以太网信息失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                    return (int)NetCommandReturn.CNT_RETURN_ERROR;
                }
            }

            return (int)NetCommandReturn.CNT_RETURN_OK;
        }

        private void showRadioNetInfo(Pu pu)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }

            m_globalParam.globalPage.puConfigRadioNet.Enabled = false;
            if (!pu.onlineStatus)
            {
                return;
            }
            if (!m_globalParam.globalPage.panelMainPage.Controls.Contains(m_globalParam.globalPage.puConfigRadioNet))
            {
                m_globalParam.globalPage.puConfigRadioNet.Dock = DockStyle.Fill;
                m_globalParam.globalPage.panelMainPage.Controls.Add(m_globalParam.globalPage.puConfigRadioNet);
            }
            m_globalParam.globalPage.puConfigRadioNet.setPu(pu);
            NetCommand cmd = new NetCommand();
            cmd.commandData = pu;
            cmd.pu = pu;
            cmd.sendFunction = getPuRadioNet;
            cmd.commandType = 65542;
            cmd.commandOper = -2;
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }
        private object getPuRadioNet(Object obj)
        {
            if (null != m_globalParam.garnemexSession.DefaultSession)
            {
                NetCommand cmd = (NetCommand)obj;

                int iRetSdk = BVSDKAdapter.ManagedLayer_CuGetPuRadioNet(m_globalParam.garnemexSdkHandle,
                                                cmd.pu.parent.session, Encoding.UTF8.GetBytes(cmd.pu.id),IntPtr.Zero);
                if (!BVSDKAdapter.SUCCEEDED(iRetSdk))
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取设备无线配置信息失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                    return (int)NetCommandReturn.CNT_RETURN_ERROR;
                }
            }

            return (int)NetCommandReturn.CNT_RETURN_OK;
        }


        private void showWifiInfo(Pu pu)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }

            m_globalParam.globalPage.puConfigWifi.Enabled = false;
            if (!pu.onlineStatus)
            {
                return;
            }
            if (!m_globalParam.globalPage.panelMainPage.Controls.Contains(m_globalParam.globalPage.puConfigWifi))
            {
                m_globalParam.globalPage.puConfigWifi.Dock = DockStyle.Fill;
                m_globalParam.globalPage.panelMainPage.Controls.Add(m_globalParam.globalPage.puConfigWifi);
            }
            m_globalParam.globalPage.puConfigWifi.setPu(pu);
            NetCommand cmd = new NetCommand();
            cmd.commandData = pu;
            cmd.pu = pu;
            cmd.sendFunction = getPuWifi;
            cmd.commandType = 65541;
            cmd.commandOper = -2;
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }
        private object getPuWifi(Object obj)
        {
            if (null != m_globalParam.garnemexSession.DefaultSession)
            {
                NetCommand cmd = (NetCommand)obj;
                int iRetSdk = BVSDKAdapter.ManagedLayer_CuGetPuWifi(m_globalParam.garnemexSdkHandle,
                                                cmd.pu.parent.session, Encoding.UTF8.GetBytes(cmd.pu.id));
                if (!BVSDKAdapter.SUCCEEDED(iRetSdk))
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取设备WIFI配置信息失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                    return (int)NetCommandReturn.CNT_RETURN_ERROR;
                }
            }

            return (int)NetCommandReturn.CNT_RETURN_OK;
        }

        private void showPowerInfo(Pu pu)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }

            // Power information goes through the server page rather than a page of its own;
            // showOnlineControl and showSnapshotParam use the same page.
            m_globalParam.globalPage.puConfigPuServer.Enabled = false;
            if (!pu.onlineStatus)
            {
                return;
            }
            m_globalParam.globalPage.puConfigPuServer.setPu(pu);
            NetCommand cmd = new NetCommand();
            cmd.commandData = pu;
            cmd.pu = pu;
            cmd.sendFunction = getPuPowerInfo;
            cmd.commandType = 65557;
            cmd.commandOper = -2;
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }
        private object getPuPowerInfo(Object obj)
        {
            if (null != m_globalParam.garnemexSession.DefaultSession)
            {
                NetCommand cmd = (NetCommand)obj;
                int iRetSdk = BVSDKAdapter.ManagedLayer_CuGetPuPowerInfo(m_globalParam.garnemexSdkHandle,
                                                cmd.pu.parent.session, Encoding.UTF8.GetBytes(cmd.pu.id));
                if (!BVSDKAdapter.SUCCEEDED(iRetSdk))
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取设备电源信息失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                    return (int)NetCommandReturn.CNT_RETURN_ERROR;
                }
            }

            return (int)NetCommandReturn.CNT_RETURN_OK;
        }

        private void showSnapshotParam(TreeNodePuDevice selectNode)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            Channel selectedChannel = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSessionName, selectNode.Parent.Name, selectNode.PuDeviceIndex);
            if (selectedChannel == null || !selectedChannel.onlineStatus)
            {
                return;
            }
            // Snapshot parameters are tied to the channel on the server page.
            m_globalParam.globalPage.puConfigPuServer.setChannel(selectedChannel);
            NetCommand cmd = new NetCommand();
            cmd.commandData = selectedChannel;
            cmd.pu = selectedChannel.parent;
            cmd.sendFunction = getPuSnapshotParam;
            cmd.commandType = 65556;
            cmd.commandOper = -2;
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }
        private object getPuSnapshotParam(Object obj)
        {
            if (null != m_globalParam.garnemexSession.DefaultSession)
            {
                NetCommand cmd = (NetCommand)obj;
                Channel chl = (Channel)cmd.commandData;
                int iRetSdk = BVSDKAdapter.ManagedLayer_CuGetPuSnapshotParam(m_globalParam.garnemexSdkHandle,
                                                cmd.pu.parent.session, Encoding.UTF8.GetBytes(cmd.pu.id), chl.channelNo);
                if (!BVSDKAdapter.SUCCEEDED(iRetSdk))
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取设备抓拍信息失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                    return (int)NetCommandReturn.CNT_RETURN_ERROR;
                }
            }

            return (int)NetCommandReturn.CNT_RETURN_OK;
        }

        private void showOnlineControl(Pu pu)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }

            m_globalParam.globalPage.puConfigPuServer.Enabled = false;
            if (!pu.onlineStatus)
            {
                return;
            }
            m_globalParam.globalPage.puConfigPuServer.setPu(pu);
            NetCommand cmd = new NetCommand();
            cmd.commandData = pu;
            cmd.pu = pu;
            cmd.sendFunction = getPuOnlineControl;
            cmd.commandType = 65555;
            cmd.commandOper = -2;
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }
        private object getPuOnlineControl(Object obj)
        {
            if (null != m_globalParam.garnemexSession.DefaultSession)
            {
                NetCommand cmd = (NetCommand)obj;
                int iRetSdk = BVSDKAdapter.ManagedLayer_CuGetPuOnlineControl(m_globalParam.garnemexSdkHandle,
                                                cmd.pu.parent.session, Encoding.UTF8.GetBytes(cmd.pu.id));
                if (!BVSDKAdapter.SUCCEEDED(iRetSdk))
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取设备上线控制信息失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                    return (int)NetCommandReturn.CNT_RETURN_ERROR;
                }
            }

            return (int)NetCommandReturn.CNT_RETURN_OK;
        }

        private void showLightInfo(Pu pu)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }

            // Unlike the other helpers there is no online check and the page is not disabled.
            m_globalParam.globalPage.puConfigInfrared.setPu(pu);
            NetCommand cmd = new NetCommand();
            cmd.commandData = pu;
            cmd.pu = pu;
            cmd.sendFunction = getPuLightInfo;
            cmd.commandType = 65563;
            cmd.commandOper = -2;
            m_globalParam.netCmdSender.sendCmdImmediate(cmd);
        }
        private object getPuLightInfo(Object obj)
        {
            if (null != m_globalParam.garnemexSession.DefaultSession)
            {
                NetCommand cmd = (NetCommand)obj;
                int iRetSdk = BVSDKAdapter.ManagedLayer_CuGetPuMiscHardwareInfo(m_globalParam.garnemexSdkHandle,
                                                cmd.pu.parent.session, Encoding.UTF8.GetBytes(cmd.pu.id));
                if (!BVSDKAdapter.SUCCEEDED(iRetSdk))
                {
                    m_globalParam.cuToInterface.showMessageBox(new EventRecord("获取外围硬件信息失败"), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                    return (int)NetCommandReturn.CNT_RETURN_ERROR;
                }
            }

            return (int)NetCommandReturn.CNT_RETURN_OK;
        }

        private void toolStripMenuItemRefreshPuList_Click(object sender, EventArgs e)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            // Triggers a full reload through the main page, then makes sure the session root
            // exists.
            m_globalParam.globalPage.mainPage.refreshDeviceTree();
            createSessionNode();
        }

        private void toolStripMenuItemPuRestart_Click(object sender, EventArgs e)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            // Only acts on a PU node; this command uses commandOper -1 where the query commands
            // use -2.
            if (m_currentNode != null && (TREE_NODE_TYPE)m_currentNode.Tag == TREE_NODE_TYPE.PU)
            {
                Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, m_currentNode.Name);
                if (null == pu)
                {
                    return;
                }
                NetCommand cmd = new NetCommand();
                cmd.commandType = 131072;
                cmd.commandOper = -1;
                cmd.commandData = pu;
                cmd.sendFunction = rebootPu;
                m_globalParam.netCmdSender.sendCmdImmediate(cmd);
            }
        }

        /// <summary>
        /// Reboots the PU and reports the outcome in a message box; on success the message is
        /// recorded as a local device restart event with the login user. The return value is
        /// CNT_RETURN_ERROR on both paths.
        /// </summary>
        public object rebootPu(Object obj)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return (int)NetCommandReturn.CNT_RETURN_ERROR;
            }
            Pu pu = (Pu)((NetCommand)obj).commandData;
            int iRetSdk = BVSDKAdapter.ManagedLayer_CuRebootPu(m_globalParam.garnemexSdkHandle,
                                                    m_globalParam.garnemexSession.DefaultSession.session,
                                                    Encoding.UTF8.GetBytes(pu.id));
            if (!BVSDKAdapter.SUCCEEDED(iRetSdk))
            {
                m_globalParam.cuToInterface.showMessageBox(new EventRecord(MultiLanguage.ConvertString("String", "DEV_REBOOT_FAIL", "重启设备失败：") + " " + pu.Name), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
            }
            else
            {
                EventRecord eventNote = new EventRecord(MultiLanguage.ConvertString("String", "DEV_REBOOT", "重启设备") + " " + pu.Name);
                eventNote.mainType = MainEventType.LocalOperation;
                eventNote.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
                eventNote.source = EventSource.Local;
                eventNote.subType = (int)CU_EVENT_OPT_TYPE.S_DEVICE_RESTART;
                eventNote.usrName = m_globalParam.config.LoginUsrName;
                m_globalParam.cuToInterface.showMessageBox(eventNote, CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
            }
            return (int)NetCommandReturn.CNT_RETURN_ERROR;
        }

        //关机
        public object ShutdownPu(Object obj) 
        {
            // Shutdown counterpart of rebootPu with null checks at each step; it returns
            // CNT_RETURN_ERROR on every path.
            if (m_globalParam == null || 
                m_globalParam.garnemexSession == null ||
                m_globalParam.garnemexSession.DefaultSession == null)
            {
                return (int)NetCommandReturn.CNT_RETURN_ERROR;
            }
            if (obj != null)
            {
                NetCommand cmd = (NetCommand)obj;
                if (cmd != null && cmd.commandData != null) {
                    Pu pu = (Pu)cmd.commandData;
                    if (pu != null) {
                        int iRetSdk = BVSDKAdapter.ManagedLayer_CuShutdownPu(m_globalParam.garnemexSdkHandle,
                                                        m_globalParam.garnemexSession.DefaultSession.session,
                                                        Encoding.UTF8.GetBytes(pu.id));
                        if (!BVSDKAdapter.SUCCEEDED(iRetSdk))
                        {
                            if (m_globalParam.cuToInterface != null) 
                            {
                                m_globalParam.cuToInterface.showMessageBox(new EventRecord(MultiLanguage.ConvertString("String", "DEV_Shutdown_FAIL", "关闭设备失败") + " " + pu.Name), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                            }
                        }
                        else
                        {
                            EventRecord eventNote = new EventRecord(MultiLanguage.ConvertString("String", "DEV_Shutdown", "关闭设备") + " " + pu.Name);
                            eventNote.mainType = MainEventType.LocalOperation;
                            eventNote.sessionName = m_globalParam.garnemexSession.DefaultSessionName;
                            eventNote.source = EventSource.Local;
                            eventNote.subType = (int)CU_EVENT_OPT_TYPE.S_DEVICE_STOP;
                            if (m_globalParam.config != null) {
                                eventNote.usrName = m_globalParam.config.LoginUsrName;
                            }
                            if (m_globalParam.cuToInterface != null) {
                                m_globalParam.cuToInterface.showMessageBox(eventNote, CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                            }
                        }
                    }
                }
            }
            return (int)NetCommandReturn.CNT_RETURN_ERROR;
        }


        private void toolStripMenuItemDelDevice_Click(object sender, EventArgs e)
        {
            // Delete works only on a PU node; the user confirms with the PU id shown in the
            // message.
            if (m_currentNode != null && (TREE_NODE_TYPE)m_currentNode.Tag == TREE_NODE_TYPE.PU)
            {
                if (CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "确认删除设备") + m_currentNode.Name + MultiLanguage.ConvertString2("SHOW_BOX_MSG", "吗?"),
                    MessageBoxIcon.Warning, MessageBoxButtons.OKCancel) != DialogResult.OK)
                {
                    return;
                }
                // Checked again after the modal dialog returns, as tree events can run while it is
                // open.
                if (null == m_currentNode || null == m_globalParam.garnemexSession.DefaultSession)
                {
                    return;
                }
                Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName,
                                            m_currentNode.Name);
                if (null == pu)
                {
                    return;
                }
                NetCommand cmd = new NetCommand();
                cmd.commandType = 131073;
                cmd.commandOper = -1;
                cmd.commandData = pu;
                cmd.sendFunction = deletePu;
                m_globalParam.netCmdSender.sendCmdImmediate(cmd);
            }
        }

        private object deletePu(Object obj)
        {
            // Keeps this value when there is no default session, and it then goes through the same
            // SUCCEEDED check as a real SDK result.
            int iRetSdk = -65536;
            if (null != m_globalParam.garnemexSession.DefaultSession)
            {
                Pu pu = (Pu)((NetCommand)obj).commandData;
                iRetSdk = BVSDKAdapter.ManagedLayer_CuDeletePu(m_globalParam.garnemexSdkHandle,
                                                    m_globalParam.garnemexSession.DefaultSession.session,
                                                    Encoding.UTF8.GetBytes(pu.id));
            }
            if (!BVSDKAdapter.SUCCEEDED(iRetSdk))
            {
                m_globalParam.cuToInterface.showMessageBox(new EventRecord(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "删除设备失败")), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
                return (int)NetCommandReturn.CNT_RETURN_ERROR;
            }
            return (int)NetCommandReturn.CNT_RETURN_OK;
        }

        /// <summary>
        /// Removes a deleted PU's node from the tree. When it was the current node, selection,
        /// context menu, page and m_currentNode are cleared first so nothing refers to the removed
        /// node.
        /// </summary>
        public void onDeletePu(Pu pu)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            TreeNode puTreeNode = findPuTreeNode(pu);
            if (null != puTreeNode)
            {
                if (m_currentNode == puTreeNode)
                {
                    treeViewPuInfo.SelectedNode = null;
                    contextMenuStripPuNode.Close();
                    m_globalParam.globalPage.panelMainPage.Controls.Clear();
                    m_currentNode = null;
                }
                puTreeNode.Parent.Nodes.Remove(puTreeNode);
                // The batch delete form is told about each removed node while its flag is 1.
                if (formDeleteDevice != null && formDeleteDevice.flag == 1)
                {
                    formDeleteDevice.OnDeleteDevice(puTreeNode);
                }            
            }
        }

        private void treeViewPuInf_KeyUp(object sender, KeyEventArgs e)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            if (null == m_currentNode)
            {
                return;
            }
            // The Delete key on a PU node goes through the same confirmation as the menu item.
            if (e.KeyCode == Keys.Delete && (TREE_NODE_TYPE)m_currentNode.Tag == TREE_NODE_TYPE.PU)
            {
                toolStripMenuItemDelDevice_Click(sender, new EventArgs());
            }
        }

        /// <summary>
        /// Refreshes the PTZ page only when the changed PTZ's node is the current node and the PTZ
        /// page is shown.
        /// </summary>
        public void onPtzModify(PuPtz ptz)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            if (null == m_currentNode)
            {
                return;
            }
            TreeNodePuDevice selectNode = findPtzNode(ptz);
            if (m_currentNode == selectNode)
            {
                if (m_globalParam.globalPage.panelMainPage.Controls.Contains(m_globalParam.globalPage.puPtzConf))
                {
                    m_globalParam.globalPage.puPtzConf.onGetPtzInfo(ptz);
                }
            }
        }

        private TreeNodePuDevice findPtzNode(PuPtz ptz)
        {
            TreeNode puNode = findPuTreeNode(ptz.parent);
            if (null == puNode)
            {
                return null;
            }
            // Every child of a PU node is cast to TreeNodePuDevice by the foreach.
            foreach (TreeNodePuDevice nodeDevice in puNode.Nodes)
            {
                if (nodeDevice.PuDeviceIndex == ptz.ptzIndex && nodeDevice.Type == TreeNodePuDevice.PU_DEVICE_TYPE.PTZ)
                {
                    return nodeDevice;
                }
            }
            return null;
        }

        /// <summary>
        /// Records the clicked node, selects it and shows its page for any mouse button; a right
        /// click on a PU node also prepares the PU menu.
        /// </summary>
        private void treeViewPuInfo_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            m_currentNode = e.Node;
            treeViewPuInfo.SelectedNode = m_currentNode;
            m_selectedNode = treeViewPuInfo.SelectedNode;
            if (null == m_currentNode)
            {
                return;
            }
            SelectTreeNode(e.Node);
            //右键菜单
            if (e.Button == MouseButtons.Right && (TREE_NODE_TYPE)m_currentNode.Tag == TREE_NODE_TYPE.PU)
            {
                TreeNode parentGroup = null;
                // A PU's parent is the root or a group; a group parent is left out of the move
                // targets and enables the back-to-root item.
                if ((TREE_NODE_TYPE)m_currentNode.Parent.Tag == TREE_NODE_TYPE.REMOTE_PU_GROUP)
                {
                    parentGroup = m_currentNode.Parent;
                }
                Pu currentPu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, m_currentNode.Name);
                if (null == currentPu)
                {
                    toolStripMenuItemPuRestart.Enabled = false;
                }
                else
                {
                    // Restart is enabled only for an online PU the user may configure; delete only
                    // for device administrators.
                    toolStripMenuItemPuRestart.Enabled = (currentPu.ConfigPermission && currentPu.onlineStatus);
                }
                if (m_globalParam.currentUser != null) {
                    toolStripMenuItemDelDevice.Enabled = m_globalParam.currentUser.deviceAdmin;
                }
                else {
                    toolStripMenuItemDelDevice.Enabled = false;
                }

                // Move targets are rebuilt on every right click.
                toolStripMenuItemMovePu2RemoteGroup.DropDownItems.Clear();
                if (m_globalParam != null && m_globalParam.remotePuGroup != null && m_globalParam.remotePuGroup.GroupList != null)
                {
                    for (int i = 0; i < m_globalParam.remotePuGroup.GroupList.Count; i++)
                    {
                        if (m_globalParam.remotePuGroup.GroupList[i] != null)
                        {
                            RemotePuGroup.Group group = (RemotePuGroup.Group)m_globalParam.remotePuGroup.GroupList[i];
                            addMoveToDeviceGroupTSMI(parentGroup, group);
                        }
                    }
                }

                if (parentGroup != null)
                {
                    //a root item used to delete current node from the remote pu group it belonged to
                    ToolStripMenuItem tsmi = new ToolStripMenuItem(SessionRoot.Text);
                    // The root item's Tag is the root text, which the click handler compares to
                    // tell it apart from group ids.
                    tsmi.Tag = SessionRoot.Text;
                    tsmi.Click += new EventHandler(toolStripMenuItemPuRemotePuGroup_Click);
                    toolStripMenuItemMovePu2RemoteGroup.DropDownItems.Add(tsmi);
                }
                // The move submenu is hidden when there is nowhere to move to.
                if (toolStripMenuItemMovePu2RemoteGroup.DropDownItems.Count == 0)
                {
                    toolStripMenuItemMovePu2RemoteGroup.Visible = false;
                }
                else
                {
                    toolStripMenuItemMovePu2RemoteGroup.Visible = true;
                }

            }
        }
        //为右键菜单子项“设备组”添加子项（所有设备组）
        private void addMoveToDeviceGroupTSMI(TreeNode parentGroupNode, RemotePuGroup.Group group)
        {
            // Adds a menu item for the group and, recursively, for all its sub-groups, flattening
            // the hierarchy into one list; the PU's current group is left out but its sub-groups
            // are still added.
            if (group != null)
            {
                if (parentGroupNode == null || !parentGroupNode.Name.Equals(group.id, StringComparison.CurrentCultureIgnoreCase))
                {
                    ToolStripMenuItem tsmi = new ToolStripMenuItem(group.name);
                    tsmi.Tag = group.id;
                    tsmi.Click += new EventHandler(toolStripMenuItemPuRemotePuGroup_Click);
                    toolStripMenuItemMovePu2RemoteGroup.DropDownItems.Add(tsmi);
                }
                if (group.childGroupList != null)
                {
                    for (int i = 0; i < group.childGroupList.Count; i++)
                    {
                        if (group.childGroupList[i] != null)
                        {
                            RemotePuGroup.Group childGroup = (RemotePuGroup.Group)group.childGroupList[i];
                            addMoveToDeviceGroupTSMI(parentGroupNode, childGroup);
                        }
                    }
                }
            }
        }

        //右键菜单选项点击相应事件
        private void toolStripMenuItemPuRemotePuGroup_Click(object sender, EventArgs e)
        {
            // Acts on the current PU node only. Changes are sent through remotePuGroup.modGroup;
            // this method does not move tree nodes.
            if (null == m_globalParam.garnemexSession.DefaultSession || (TREE_NODE_TYPE)m_currentNode.Tag != TREE_NODE_TYPE.PU)
            {
                return;
            }

            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            // Back-to-root item: removes the PU id from its group's list.
            if (((string)tsmi.Tag).Equals(SessionRoot.Text))//将设备从分组中移除
            {
                if ((TREE_NODE_TYPE)m_currentNode.Parent.Tag != TREE_NODE_TYPE.REMOTE_PU_GROUP)
                {
                    return;
                }
                RemotePuGroup.Group group = m_globalParam.remotePuGroup.getGroup(m_currentNode.Parent.Name);
                if (group == null)
                {
                    return;
                }

                foreach (string s in group.puList)
                {
                    if (s.Equals(m_currentNode.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        group.puList.Remove(s);
                        m_globalParam.remotePuGroup.modGroup(group, group.name, group.description);
                        // Leaving right after Remove avoids continuing a foreach over a list that
                        // was just changed.
                        break;
                    }
                }

                return;
            }
            else//将设备加入到分组中
            {
                string groupId = (string)tsmi.Tag;
                RemotePuGroup.Group group = m_globalParam.remotePuGroup.getGroup(groupId);
                if (group == null)
                {
                    return;
                }
                // Already a member: nothing to do.
                foreach (object o in group.puList)
                {
                    if (((string)o).Equals(m_currentNode.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return;
                    }
                }
                // Adds the PU id and sends the modified group.
                group.puList.Add(m_currentNode.Name);
                m_globalParam.remotePuGroup.modGroup(group, group.name, group.description);
            }
        }

        /// <summary>
        /// Re-runs SelectTreeNode for the current node, requesting all of its page data again.
        /// </summary>
        private void toolStripMenuItemRefreshDevice_Click(object sender, EventArgs e)
        {
            SelectTreeNode(m_currentNode);
        }

        /// <summary>
        /// Re-requests device information for an online PU only.
        /// </summary>
        private void toolStripMenuItemGetPuDevice_Click(object sender, EventArgs e)
        {
            Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, m_currentNode.Name);
            if (null == pu)
            {
                return;
            }
            if (pu.onlineStatus)
            {
                getPuDeviceInfo(pu);
            }
        }

        /// <summary>
        /// Searches the tree for a group node by id, ignoring case; null before the root exists.
        /// </summary>
        public TreeNode getRemotePuGroupNode(string groupId)
        {
            if (treeViewPuInfo.Nodes.Count == 0)
            {
                return null;
            }
            return getRemotePuGroupNode(SessionRoot, groupId);
        }

        private TreeNode getRemotePuGroupNode(TreeNode parentNode, string groupId)
        {
            // Only group nodes are inspected and descended into; PU nodes are skipped.
            foreach (TreeNode childNode in parentNode.Nodes)
            {
                if ((TREE_NODE_TYPE)childNode.Tag == TREE_NODE_TYPE.REMOTE_PU_GROUP)
                {
                    if (childNode.Name.Equals(groupId, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return childNode;
                    }
                    else
                    {
                        TreeNode tn = getRemotePuGroupNode(childNode, groupId);
                        if (tn != null)
                        {
                            return tn;
                        }
                    }
                }
            }

            return null;
        }

        //每次上线父节点都会重新创建
        public void onGetRemotePuGroup()
        {
            // Adds a node for every top-level group and its sub-groups under the root and moves
            // member PUs in. Existing group nodes are not looked for, so the root is expected to
            // be cleared first, as isNoDisplayOfflinePU does.
            if (treeViewPuInfo.Nodes.Count == 0)
            {
                return;
            }
            if (m_globalParam != null && m_globalParam.remotePuGroup != null && m_globalParam.remotePuGroup.GroupList != null)
            {
                for (int i = 0; i < m_globalParam.remotePuGroup.GroupList.Count; i++)
                {
                    if (m_globalParam.remotePuGroup.GroupList[i] != null)
                    {
                        RemotePuGroup.Group group = (RemotePuGroup.Group)m_globalParam.remotePuGroup.GroupList[i];
                        addRemotePuGroupNode(SessionRoot, group);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a group node, adds its sub-group nodes first, then attaches it to parentNode and
        /// moves the group's member PUs into it. Returns the node, or null when either argument is
        /// null.
        /// </summary>
        private TreeNode addRemotePuGroupNode(TreeNode parentNode, RemotePuGroup.Group group)
        {
            TreeNode node = null;
            if (parentNode != null && group != null)
            {
                node = new TreeNode(group.name);
                node.Name = group.id;
                node.Tag = TREE_NODE_TYPE.REMOTE_PU_GROUP;
                node.SelectedImageIndex = node.ImageIndex = IMAGE_IDX_REMOTE_PU_GROUP;
                node.ContextMenuStrip = contextMenuStripRemotePuGroup;

                if (group.childGroupList != null)
                {
                    for (int i = 0; i < group.childGroupList.Count; i++)
                    {
                        if (group.childGroupList[i] != null)
                        {
                            RemotePuGroup.Group childGroup = (RemotePuGroup.Group)group.childGroupList[i];
                            addRemotePuGroupNode(node, childGroup);
                        }
                    }
                }

                // Sub-groups have already gathered their own members by the time this group
                // gathers its own below.
                parentNode.Nodes.Add(node);
                //获取组信息，查询组内PU
                onGetRemotePuGroupInfo(group, node);
            }
            return node;
        }

        /// <summary>
        /// Handles refreshed information for one group: creates the group node if missing, at the
        /// top of its parent group or of the root, syncs its member PUs and refreshes the group
        /// page if it shows this group. If the parent group has no node, nothing is done.
        /// </summary>
        public void onGetRemotePuGroupInfo(RemotePuGroup.Group group)
        {
            TreeNode node = getRemotePuGroupNode(group.id);
            if (node == null)
            {
                node = new TreeNode(group.name);
                node.Name = group.id;
                node.Tag = TREE_NODE_TYPE.REMOTE_PU_GROUP;
                node.SelectedImageIndex = node.ImageIndex = IMAGE_IDX_REMOTE_PU_GROUP;
                RemotePuGroup.Group parentGroup = group.parent;
                if (parentGroup == null)
                {
                    SessionRoot.Nodes.Insert(0, node);
                }
                else
                {
                    TreeNode parentNode = getRemotePuGroupNode(parentGroup.id);
                    if (parentNode == null)
                    {
                        return;
                    }
                    parentNode.Nodes.Insert(0, node);
                }
            }
            onGetRemotePuGroupInfo(group, node);
            showRemotePuGroupInfoInMainPanel(group);
        }

        private void showRemotePuGroupInfoInMainPanel(RemotePuGroup.Group group)
        {
            if (group == null)
            {
                return;
            }
            if (m_globalParam != null && m_globalParam.globalPage != null && m_globalParam.globalPage.panelMainPage != null
                && m_globalParam.globalPage.userControlRemotePuGroup != null && m_globalParam.globalPage.panelMainPage.Controls.Contains(m_globalParam.globalPage.userControlRemotePuGroup)
                && m_currentNode != null && m_currentNode.Tag != null && (TREE_NODE_TYPE)m_currentNode.Tag == TREE_NODE_TYPE.REMOTE_PU_GROUP
                && m_currentNode.Name.Equals(group.id, StringComparison.CurrentCultureIgnoreCase))
            {
                m_globalParam.globalPage.userControlRemotePuGroup.setInfo(group);
            }
        }

        /// <summary>
        /// Makes a group node's children match the group. Sub-group nodes whose group is unknown or
        /// now has another parent are removed; PU nodes not in puList move to the top of the root;
        /// listed PUs without a child here are found anywhere in the tree and moved in. Example:
        /// puList [A, B] with children [A, C] moves C to the root and B into the group.
        /// </summary>
        private void onGetRemotePuGroupInfo(RemotePuGroup.Group group, TreeNode node)
        {
            if (group == null || node == null)
            {
                return;
            }
            // isExisted[j] becomes true when puList[j] already has a node among the children.
            bool[] isExisted = new bool[group.puList.Count];

            for (int i = 0; i < node.Nodes.Count; i++)
            {
                TreeNode childNode = node.Nodes[i];
                if ((TREE_NODE_TYPE)childNode.Tag == TREE_NODE_TYPE.REMOTE_PU_GROUP)
                {
                    RemotePuGroup.Group subGroup = null;
                    if (m_globalParam != null && m_globalParam.remotePuGroup != null)
                    {
                        subGroup = m_globalParam.remotePuGroup.getGroup(childNode.Name);
                    }
                    if (subGroup == null || subGroup.parent == null || !subGroup.parent.id.Equals(node.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Index stepped back after RemoveAt so the next child is not skipped.
                        node.Nodes.RemoveAt(i);
                        i--;
                    }
                    continue;
                }
                bool isPuInDeviceGroup = false;
                for (int j = 0; j < group.puList.Count; j++)
                {
                    if (((string)group.puList[j]).Equals(childNode.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        isPuInDeviceGroup = true;
                        isExisted[j] = true;
                        break;
                    }
                }
                if (!isPuInDeviceGroup)
                {
                    node.Nodes.RemoveAt(i);
                    i--;
                    // Taken out of the group node and inserted at the top of the root.
                    SessionRoot.Nodes.Insert(0, childNode);
                }
            }

            for (int i = 0; i < isExisted.Length; i++)
            {
                if (!isExisted[i])
                {
                    string puid = (string)group.puList[i];
                    SelraRix.CuSession.Pu pu = null;
                    if (m_globalParam != null && m_globalParam.garnemexSession != null && m_globalParam.garnemexSession.DefaultSession != null)
                    {
                        pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSession.session, puid);
                    }
                    if (pu != null)
                    {
                        // Moved from wherever it is, root or another group.
                        TreeNode puNode = findPuTreeNode(pu);
                        if (puNode != null)
                        {
                            puNode.Parent.Nodes.Remove(puNode);
                            node.Nodes.Add(puNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates or updates the node for one group: the name is refreshed, the node is placed
        /// under its parent group, created first if missing, or at the root; member PUs are moved
        /// in and non-members moved back to the root.
        /// </summary>
        public void onAddRemotePuGroup(string groupId)
        {
            if (treeViewPuInfo.Nodes.Count == 0)
            {
                return;
            }
            RemotePuGroup.Group group = m_globalParam.remotePuGroup.getGroup(groupId);
            if (group == null)
            {
                return;
            }
            //在service下的对应父节点下新增字节点
            TreeNode node = getRemotePuGroupNode(group.id);
            // Tells the placement code whether the node already has a parent to detach it from.
            bool isNew = false;
            if (node == null)
            {
                isNew = true;
                node = new TreeNode(group.name);
                node.Name = group.id;
                node.Tag = TREE_NODE_TYPE.REMOTE_PU_GROUP;
                node.ImageIndex = node.SelectedImageIndex = IMAGE_IDX_REMOTE_PU_GROUP;
                node.ContextMenuStrip = contextMenuStripRemotePuGroup;
            }
            else
            {
                // Renamed only when the name differs.
                if (!node.Text.Equals(group.name))
                {
                    node.Text = group.name;
                }
            }

            if (group.parent != null)
            {
                TreeNode parentNode = getRemotePuGroupNode(group.parent.id);

                if (parentNode != null)
                {
                    if (isNew)
                    {
                        parentNode.Nodes.Insert(0, node);
                    }
                    else if (!node.Parent.Equals(parentNode))
                    {
                        node.Parent.Nodes.Remove(node);
                        parentNode.Nodes.Insert(0, node);
                    }
                }
                else
                {
                    // The parent group has no node yet, so it is created recursively first, which
                    // may in turn create its own parents.
                    onAddRemotePuGroup(group.parent.id);
                    parentNode = getRemotePuGroupNode(group.parent.id);
                    if (parentNode == null)
                    {
                        return;
                    }
                    if (!isNew)
                    {
                        node.Parent.Nodes.Remove(node);
                    }
                    parentNode.Nodes.Insert(0, node);
                }
            }
            else
            {
                if (isNew)
                {
                    SessionRoot.Nodes.Insert(0, node);
                }
                else if (!node.Parent.Equals(SessionRoot))
                {
                    // An existing group that is now top-level moves to the top of the root.
                    node.Parent.Nodes.Remove(node);
                    SessionRoot.Nodes.Insert(0, node);
                }
            }

            foreach (string s in group.puList)
            {
                Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSession.session, s);
                if (pu != null)
                {
                    TreeNode puNode = findPuTreeNode(pu);
                    // Moved in unless already under a node with this group's id.
                    if (puNode != null && !puNode.Parent.Name.Equals(node.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        puNode.Parent.Nodes.Remove(puNode);
                        node.Nodes.Add(puNode);
                    }
                }
            }
            // PU children no longer listed go to the end of the root; sub-group children are left
            // alone.
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                TreeNode child = node.Nodes[i];
                if ((TREE_NODE_TYPE)child.Tag != TREE_NODE_TYPE.REMOTE_PU_GROUP)
                {
                    bool isStillInGroup = false;
                    foreach (object o in group.puList)
                    {
                        if (((string)o).Equals(child.Name, StringComparison.CurrentCultureIgnoreCase))
                        {
                            isStillInGroup = true;
                            break;
                        }
                    }
                    if (!isStillInGroup)
                    {
                        node.Nodes.Remove(child);
                        SessionRoot.Nodes.Add(child);
                        // Step back after removing so the next child is not skipped.
                        i--;
                    }
                }

            }
        }

        /// <summary>
        /// A modification is handled exactly like an addition.
        /// </summary>
        public void onModRemotePuGroup(string groupId)
        {
            onAddRemotePuGroup(groupId);
        }

        /// <summary>
        /// Removes a group node after moving all its children, PUs and sub-groups alike, to the end
        /// of the root, then clears the main panel.
        /// </summary>
        public void onDelRemotePuGroup(string groupId)
        {
            if (treeViewPuInfo.Nodes.Count == 0)
            {
                return;
            }
            TreeNode currentNode = getRemotePuGroupNode(groupId);
            if (currentNode == null) return;
            while (currentNode.Nodes.Count > 0)
            {
                TreeNode child = currentNode.Nodes[0];
                currentNode.Nodes.RemoveAt(0);
                // Children are taken from the front one by one until the group is empty.
                SessionRoot.Nodes.Add(child);
            }
            currentNode.Nodes.Clear();
            currentNode.Parent.Nodes.Remove(currentNode);

            m_globalParam.globalPage.panelMainPage.Controls.Clear();
        }

        private void toolStripMenuItemCreateRemotePuGroup_Click(object sender, EventArgs e)
        {
            // Dialog for a new top-level group; an empty string is used for the parent, both in
            // the dialog and as parent id.
            ElleVo.PUControlManager.FormCreateRemotePuGroup form = new ElleVo.PUControlManager.FormCreateRemotePuGroup("", m_globalParam);
            if (form.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            m_globalParam.remotePuGroup.addGroup(form.GroupID, form.GroupName, "", form.GroupDescription, form.PuNameList);
        }

        private void toolStripMenuItemAddRemotePuGroup_Click(object sender, EventArgs e)
        {
            // Node levels count from the root at 0, so a group at level 5 can get no sub-group and
            // groups nest at most five deep.
            if (m_currentNode.Level >= MAX_GROUP_LEVEL_DEPTH)
            {
                CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "设备组深度不能超过") + MAX_GROUP_LEVEL_DEPTH.ToString() + MultiLanguage.ConvertString2("SHOW_BOX_MSG", "层"),
                    MessageBoxIcon.Information, MessageBoxButtons.OK);
                return;
            }
            ElleVo.PUControlManager.FormCreateRemotePuGroup form = new ElleVo.PUControlManager.FormCreateRemotePuGroup(m_currentNode.Text, m_globalParam);
            if (form.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // The current group node's id becomes the new group's parent id.
            m_globalParam.remotePuGroup.addGroup(form.GroupID, form.GroupName, m_currentNode.Name, form.GroupDescription, form.PuNameList);
        }

        private void toolStripMenuItemDelRemotePuGroup_Click(object sender, EventArgs e)
        {
            if ((TREE_NODE_TYPE)m_currentNode.Tag != TREE_NODE_TYPE.REMOTE_PU_GROUP)
            {
                return;
            }
            // Only groups without sub-groups may be deleted; the first sub-group found is named in
            // the error.
            foreach (TreeNode tn in m_currentNode.Nodes)
            {
                if ((TREE_NODE_TYPE)tn.Tag == TREE_NODE_TYPE.REMOTE_PU_GROUP)
                {
                    CuToInterface.showWinMsgBox(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请先删除子组 ") + tn.Name, MessageBoxIcon.Error, MessageBoxButtons.OK);
                    return;
                }
            }
            // The deletion is requested from remotePuGroup; this method does not change the tree.
            m_globalParam.remotePuGroup.delGroup(m_currentNode.Name);
        }


        private void toolStripMenuItemPuGroupUpgrade_Click(object sender, EventArgs e)
        {
            ElleVo.PUControlManager.FormPuUpgrade fPuUpgrade = new ElleVo.PUControlManager.FormPuUpgrade();
            fPuUpgrade.ShowDialog();
        }

        private void toolStripMenuItemPuUpgrade_Click(object sender, EventArgs e)
        {
            ElleVo.PUControlManager.FormPuUpgrade fPuUpgrade = new ElleVo.PUControlManager.FormPuUpgrade();
            fPuUpgrade.ShowDialog();
        }

        private void PUManageLeftSetting_Load(object sender, EventArgs e)
        {
            ChangeLanguage();
        }

        /// <summary>
        /// Applies translated strings and fonts to the control; virtual so derived controls can
        /// extend it.
        /// </summary>
        public virtual void ChangeLanguage() {
            MultiLanguage.ReadConvertString(this);
            MultiLanguage.ChangeFont(this);
        }

        private void ToolStripMenuItemDeleteBatchPu_Click(object sender, EventArgs e)
        {
            // Kept in a field so onDeletePu can report removals to it.
            formDeleteDevice = new ElleVo.PUControlManager.FormDeleteDevice(m_globalParam);
            formDeleteDevice.initDeleteDevice();
            formDeleteDevice.ShowPuList();
            formDeleteDevice.ShowDialog();
        }

        #region 搜索PuList

        //一次搜索
        //一次搜索创建树

        public void CreateSearchPuList(Session session, ArrayList newPuList, Boolean bFirstResult) 
        {
            Session defaultSession = m_globalParam.garnemexSession.DefaultSession;
            // Results for a session other than the default one are ignored.
            if (defaultSession == null || defaultSession != session)
            {
                return;
            }
            // The first batch loads the whole session list with repainting suspended; later
            // batches add only new PUs.
            if (bFirstResult)
            {
                treeViewPuInfo.BeginUpdate();
                FirstLoadPuList(session);
                treeViewPuInfo.EndUpdate();
            }
            else
            {
                LoadNewPuListV2(newPuList);
            }
        }

        /// <summary>
        /// Adds every PU of the session under the root and sets both counters, like
        /// CreatePuListTree but without clearing the root, touching the load control or suspending
        /// repainting itself.
        /// </summary>
        public void FirstLoadPuList(Session session)
        {
            if (treeViewPuInfo.Nodes.Count == 0)
            {
                createSessionNode();
            }

            m_iPuCount = session.puList.Count;
            int iOnlineSum = 0;
            for (int i = 0; i < session.puList.Count; i++)
            {
                Pu PuInfo = (Pu)session.puList[i];
                if (PuInfo.onlineStatus)
                {
                    string strUaName = UADeviceName(PuInfo.id, PuInfo.Name);
                    if (!strUaName.Equals(""))
                    {
                        PuInfo.Name += strUaName;
                    }
                }
                if (PuInfo.onlineStatus)
                {
                    iOnlineSum++;
                }
                AddPuNode(PuInfo);
            }
            SessionRoot.Expand();
            m_iOnlinePuCount = iOnlineSum;
            puQuantityShowManageLeft.UpdatePuQuantityShow(m_iPuCount, m_iOnlinePuCount);
        }
        
        public void LoadNewPuList(ArrayList newPuList)
        {                       
            if (null == newPuList || newPuList.Count <= 0)
            {
                return;
            }
            // Counters grow by this batch rather than being recomputed; each new PU is also moved
            // into its group when one lists it.
            m_iPuCount += newPuList.Count;
            int iOnlineSum = 0;
            for (int iNewpuIndex = 0; iNewpuIndex < newPuList.Count; iNewpuIndex++)
            {
                Pu PuInfo = (Pu)newPuList[iNewpuIndex];
                if (PuInfo.onlineStatus)
                {
                    iOnlineSum++;
                }
                AddPuNode(PuInfo);
                moveDevToGroup(PuInfo.id);
            }
            m_iOnlinePuCount += iOnlineSum;
            puQuantityShowManageLeft.UpdatePuQuantityShow(m_iPuCount, m_iOnlinePuCount);
        }

        /// <summary>
        /// Adds a search batch. A long-running task first asks the UI thread which PUs are not yet
        /// direct children of the root and updates the online count, then builds detached nodes for
        /// them on the worker thread, and finally the UI thread inserts them at the root.
        /// </summary>
        public void LoadNewPuListV2(ArrayList newPuList) 
        {
            if (null == newPuList || newPuList.Count <= 0)
            {
                return;
            }
            // The total grows by the whole batch size.
            m_iPuCount += newPuList.Count;

            System.Func<object, TreeNode> func = (obj) => 
            {
                //缓存以往的在线节点，便于一次将多个节点加入集合里
                ArrayList onlineNewPuList = obj as ArrayList;
                List<Pu> list1 = new List<Pu>();
                List<Pu> list2 = new List<Pu>();
                // Tree access must happen on the UI thread, so the existence check and count
                // update run through Invoke, which blocks the worker until they finish.
                this.Invoke(new Action(() =>
                {
                for (int i = 0; i < onlineNewPuList.Count; i++)
                {
                    Pu pu = onlineNewPuList[i] as Pu;
                    //此处判定也属于瓶颈
                    TreeNode[] tmpTreeNodes = this.treeViewPuInfo.Nodes[0].Nodes.Find(pu.id, false);
                    // Only PUs with no node directly under the root are built; online and offline
                    // ones are collected separately.
                    if (tmpTreeNodes == null || tmpTreeNodes.Length == 0)
                    {
                        if (pu.onlineStatus)
                        {
                            list1.Add(pu);
                        }
                        else
                        {
                            list2.Add(pu);
                        }
                        
                    }                    
                }

                m_iOnlinePuCount += list1.Count;
                puQuantityShowManageLeft.UpdatePuQuantityShow(m_iPuCount, m_iOnlinePuCount);
                }));

                // Builds a node for each PU into nodeArray at the same position, with all device
                // children; these nodes are not yet part of any tree.
                Action<List<Pu>, TreeNode[]> loopFunc = (puList, nodeArray) => 
                {
                    for (int i = 0; i < puList.Count; i++)
                    {
                        Pu pu = puList[i];
                        if (pu == null)
                        {
                            continue;
                        }
                        TreeNode node = new TreeNode();
                        node.Name = pu.id;

                        string[] sp = pu.id.Split('_');
                        string id = string.Empty;
                        if (sp.Length < 2)
                        {
                            id = pu.id;
                        }
                        else
                        {
                            id = sp[1];
                        }
                        node.Text = string.Format("{0}[|]({1})", pu.Name, id);                        
                        node.ContextMenuStrip = this.contextMenuStripPuNode;
                        node.Tag = TREE_NODE_TYPE.PU;

                        if (pu.onlineStatus)
                        {
                            node.ForeColor = Color.Black;
                            node.ImageIndex = node.SelectedImageIndex = IMAGE_IDX_PU_DEVICE_ONLINE;
                        }
                        else
                        {
                            node.ForeColor = Color.Gray;
                            node.ImageIndex = node.SelectedImageIndex = IMAGE_IDX_PU_DEVICE_OFFLINE;
                        }

                        addPuDevice_ChildNode(node, pu);
                        nodeArray[i] = node;
                    }
                
                };

                TreeNode[] nodeArray1 = null;
                TreeNode[] nodeArray2 = null;
                if (list1.Count > 0)
                {
                    nodeArray1 = new TreeNode[list1.Count];
                    loopFunc(list1, nodeArray1);
                }
                if (list2.Count > 0)
                {
                    nodeArray2 = new TreeNode[list2.Count];
                    loopFunc(list2, nodeArray2);
                }

                // A holder node carries the result: online nodes first, then offline.
                TreeNode rootNode = new TreeNode();
                if (nodeArray1 != null)
                {
                    rootNode.Nodes.AddRange(nodeArray1);
                }
                if (nodeArray2 != null)
                {
                    rootNode.Nodes.AddRange(nodeArray2);
                }
                
                return rootNode;
            };

            // LongRunning asks the scheduler for a dedicated thread rather than a pool thread.
            System.Threading.Tasks.Task<TreeNode> loadTask = System.Threading.Tasks.Task.Factory.StartNew<TreeNode>(func, newPuList, System.Threading.Tasks.TaskCreationOptions.LongRunning);
            
            loadTask.ContinueWith((t) =>
            {
                // IsFaulted is checked before Result, since reading Result of a faulted task
                // throws.
                if (loadTask.IsFaulted || t.Result == null)
                {
                    return;
                }
                // BeginInvoke needs the control's handle; without one the results are dropped.
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(new Action<TreeNode>((treeNode) =>
                    {                        
                        for (int i = 0; i < treeNode.Nodes.Count; i++)
                        {
                            if (this.SessionRoot != null)
                            {                                    
                                // ForeColor tells online from offline: online nodes are each
                                // inserted at index 0, so they end up at the top in reverse batch
                                // order, and offline nodes are appended at the end.
                                if (treeNode.Nodes[i].ForeColor == Color.Black)
                                {
                                    SessionRoot.Nodes.Insert(0, treeNode.Nodes[i]);
                                }
                                else if (treeNode.Nodes[i].ForeColor == Color.Gray) 
                                {
                                    SessionRoot.Nodes.Insert(SessionRoot.Nodes.Count, treeNode.Nodes[i]);   //在线节点都加载到最前面
                                }
                            }
                        }
                    }), t.Result);
                }
            });
        }

        /// <summary>
        /// Moves a PU into the group that lists it as pending (IsExitNoshowList) and clears that
        /// pending mark. Nothing happens when the group node, the PU or its node is missing.
        /// </summary>
        private void moveDevToGroup(string puid)
        {
           //服务器上的设备上线，需要查看该设备是否在指定的设备组中
            RemotePuGroup.Group group = null;
            group = m_globalParam.remotePuGroup.IsExitNoshowList(puid);
            if (group != null)
            {
                TreeNode devGroupNode = getRemotePuGroupNode(group.id);
                if (devGroupNode == null)
                {
                    return;
                }
                Pu remotePu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSession.session, puid);
                if (remotePu == null)
                {
                    return;
                }
                TreeNode remotePuNode = findPuTreeNode(remotePu);
                if (remotePuNode == null)
                {
                    return;
                }
                remotePuNode.Parent.Nodes.Remove(remotePuNode);
                devGroupNode.Nodes.Add(remotePuNode);
                m_globalParam.remotePuGroup.RemoveNoshowDev(puid);
            }
                                 
        }

        /// <summary>
        /// 设备支持的音视频流通道
        /// </summary>
        /// <param name="puNode"></param>
        /// <param name="puInfo"></param>
        private void addPuDevice_AVChannelNode(TreeNode puNode, Pu puInfo)
        {
            // Adds a channel node for each channel numbered 0..0xFFFF, keyed by channel number and
            // named by the channel.
            for (int i = 0; i < puInfo.channel.deviceInfo.Count; i++) {
                Channel channel = (Channel)puInfo.channel.deviceInfo[i];
                if (channel.channelNo >= 0 && channel.channelNo <= 0xFFFF) {
                    TreeNodePuDevice newNodeDevice = new TreeNodePuDevice();
                    newNodeDevice.Type = TreeNodePuDevice.PU_DEVICE_TYPE.CHANNEL;
                    newNodeDevice.Tag = TREE_NODE_TYPE.PU_DEVICE;
                    newNodeDevice.PuDeviceIndex = channel.channelNo;
                    newNodeDevice.Text = channel.channelName;
                    //在线：0、离线：1
                    newNodeDevice.SelectedImageIndex = newNodeDevice.ImageIndex = puInfo.onlineStatus ? 0 : 1;
                    puNode.Nodes.Add(newNodeDevice);
                }
            }
        }

        /// <summary>
        /// 设备的音频输入通道
        /// </summary>
        /// <param name="puNode"></param>
        /// <param name="puInfo"></param>
        private void addPuDevice_AudioInNode(TreeNode puNode, Pu puInfo)
        {
            // One node per audio input, indexed 0..count-1; with a single input the last character
            // of the default name is dropped.
            for (int i = 0; i < puInfo.audioIn.DeviceCount; i++)
            {
                TreeNodePuDevice newNodeDevice = new TreeNodePuDevice();
                newNodeDevice.Type = TreeNodePuDevice.PU_DEVICE_TYPE.AUDIO_IN;
                newNodeDevice.Tag = TREE_NODE_TYPE.PU_DEVICE;
                newNodeDevice.PuDeviceIndex = i;
                //在线：4、离线：5
                newNodeDevice.SelectedImageIndex = newNodeDevice.ImageIndex = puInfo.onlineStatus ? 4 : 5;

                string strDefName = PuAudioIn.DefaultName(i.ToString());
                //for 1 AVchannel, GPS, AudioIn, AudioOut, PTZ or 1 storage
                if (1 == puInfo.audioIn.DeviceCount)
                {
                    newNodeDevice.Text = strDefName.Substring(0, strDefName.Length - 1);
                }
                else {
                    newNodeDevice.Text = strDefName;
                }

                puNode.Nodes.Add(newNodeDevice);
            }
        }

        /// <summary>
        /// 设备的音频输出通道
        /// </summary>
        /// <param name="puNode"></param>
        /// <param name="puInfo"></param>
        private void addPuDevice_AudioOutNode(TreeNode puNode, Pu puInfo)
        {
            // One node per audio output with the same index and naming rules as audio inputs.
            for (int i = 0; i < puInfo.audioOut.DeviceCount; i++)
            {
                TreeNodePuDevice newNodeDevice = new TreeNodePuDevice();
                newNodeDevice.Type = TreeNodePuDevice.PU_DEVICE_TYPE.AUDIO_OUT;
                newNodeDevice.Tag = TREE_NODE_TYPE.PU_DEVICE;
                newNodeDevice.PuDeviceIndex = i;
                //在线：4、离线：5
                newNodeDevice.SelectedImageIndex = newNodeDevice.ImageIndex = puInfo.onlineStatus ? 4 : 5;

                string strDefName = PuAudioOut.DefaultName(i.ToString());
                //for 1 AVchannel, GPS, AudioIn, AudioOut, PTZ or 1 storage
                if (1 == puInfo.audioOut.DeviceCount)
                {
                    newNodeDevice.Text = strDefName.Substring(0, strDefName.Length - 1);
                }
                else {
                    newNodeDevice.Text = strDefName;
                }

                puNode.Nodes.Add(newNodeDevice);
            }
        }

        /// <summary>
        /// 设备的GPS信息
        /// </summary>
        /// <param name="puNode"></param>
        /// <param name="puInfo"></param>
        private void addPuDevice_GpsNode(TreeNode puNode, Pu puInfo)
        {
            // One node per GPS unit, indexed by position, with the GPS icons 8 and 9.
            for (int i = 0; i < puInfo.gpsInfo.DeviceCount; i++)
            {
                TreeNodePuDevice newNodeDevice = new TreeNodePuDevice();
                newNodeDevice.Type = TreeNodePuDevice.PU_DEVICE_TYPE.GPS;
                newNodeDevice.Tag = TREE_NODE_TYPE.PU_DEVICE;
                newNodeDevice.PuDeviceIndex = i;
                //在线：8、离线：9
                newNodeDevice.SelectedImageIndex = newNodeDevice.ImageIndex = puInfo.onlineStatus ? 8 : 9;

                string strDefName = PuGPS.DefaultName(i.ToString());
                //for 1 AVchannel, GPS, AudioIn, AudioOut, PTZ or 1 storage
                if (1 == puInfo.gpsInfo.DeviceCount)
                {
                    newNodeDevice.Text = strDefName.Substring(0, strDefName.Length - 1);
                }
                else {
                    newNodeDevice.Text = strDefName;
                }

                puNode.Nodes.Add(newNodeDevice);
            }
        }

        /// <summary>
        /// 设备的Ptz 设备
        /// </summary>
        /// <param name="puNode"></param>
        /// <param name="puInfo"></param>
        private void addPuDevice_PtzNode(TreeNode puNode, Pu puInfo)
        {
            // One node per PTZ unit, indexed by position; ShowPtzInfo and findPtzNode match this
            // index against ptzIndex.
            for (int i = 0; i < puInfo.ptzInfo.DeviceCount; i++)
            {
                TreeNodePuDevice newNodeDevice = new TreeNodePuDevice();
                newNodeDevice.Type = TreeNodePuDevice.PU_DEVICE_TYPE.PTZ;
                newNodeDevice.Tag = TREE_NODE_TYPE.PU_DEVICE;
                newNodeDevice.PuDeviceIndex = i;
                //在线：10、离线：11
                newNodeDevice.SelectedImageIndex = newNodeDevice.ImageIndex = puInfo.onlineStatus ? 10 : 11;

                string strDefName = PuPtz.DefaultName(i.ToString());
                //for 1 AVchannel, GPS, AudioIn, AudioOut, PTZ or 1 storage
                if (1 == puInfo.ptzInfo.DeviceCount)
                {
                    newNodeDevice.Text = strDefName.Substring(0, strDefName.Length - 1);
                }
                else {
                    newNodeDevice.Text = strDefName;
                }

                puNode.Nodes.Add(newNodeDevice);
            }
        }

        /// <summary>
        /// 设备的串口信息
        /// </summary>
        /// <param name="puNode"></param>
        /// <param name="puInfo"></param>
        private void addPuDevice_SerialPort(TreeNode puNode, Pu puInfo)
        {
            // One node per serial port, indexed by position; unlike updatePuDeviceStatus, no
            // tsp_device_index is set here.
            for (int i = 0; i < puInfo.serialInfo.DeviceCount; i++)
            {
                TreeNodePuDevice newNodeDevice = new TreeNodePuDevice();
                newNodeDevice.Type = TreeNodePuDevice.PU_DEVICE_TYPE.SERIAL_Port;
                newNodeDevice.Tag = TREE_NODE_TYPE.PU_DEVICE;
                newNodeDevice.PuDeviceIndex = i;
                //在线：16、离线：17
                newNodeDevice.SelectedImageIndex = newNodeDevice.ImageIndex = puInfo.onlineStatus ? 16 : 17;

                string strDefName = PuSerial.DefaultName(i.ToString());
                //for 1 AVchannel, GPS, AudioIn, AudioOut, PTZ or 1 storage
                if (1 == puInfo.serialInfo.DeviceCount)
                {
                    newNodeDevice.Text = strDefName.Substring(0, strDefName.Length - 1);
                }
                else {
                    newNodeDevice.Text = strDefName;
                }
                puNode.Nodes.Add(newNodeDevice);
            }
        }

        /// <summary>
        /// 设备的告警输入设备信息
        /// </summary>
        /// <param name="puNode"></param>
        /// <param name="puInfo"></param>
        private void addPuDevice_AlertIn(TreeNode puNode, Pu puInfo)
        {
            // One node per alert input using the default name function; updatePuDeviceStatus later
            // replaces these names with ones from NodeInfoList.
            for (int i = 0; i < puInfo.alertIn.DeviceCount; i++)
            {
                TreeNodePuDevice newNodeDevice = new TreeNodePuDevice();
                newNodeDevice.Type = TreeNodePuDevice.PU_DEVICE_TYPE.ALERT_IN;
                newNodeDevice.Tag = TREE_NODE_TYPE.PU_DEVICE;
                newNodeDevice.PuDeviceIndex = i;
                //在线：29、离线：30
                newNodeDevice.SelectedImageIndex = newNodeDevice.ImageIndex = puInfo.onlineStatus ? 29 : 30;

                string strDefName = PuAlertIn.DefaultName(i.ToString());
                //for 1 AVchannel, GPS, AudioIn, AudioOut, PTZ or 1 storage
                if (1 == puInfo.alertIn.DeviceCount)
                {
                    newNodeDevice.Text = strDefName.Substring(0, strDefName.Length - 1);
                }
                else {
                    newNodeDevice.Text = strDefName;
                }
                puNode.Nodes.Add(newNodeDevice);
            }
        }

        /// <summary>
        /// Alertout节点
        /// </summary>
        /// <param name="puNode"></param>
        /// <param name="puInfo"></param>
        private void addPuDevice_AlertOut(TreeNode puNode, Pu puInfo)
        {
            // One node per alert output, indexed by position.
            for (int i = 0; i < puInfo.alertOut.DeviceCount; i++)
            {
                TreeNodePuDevice newNodeDevice = new TreeNodePuDevice();
                newNodeDevice.Type = TreeNodePuDevice.PU_DEVICE_TYPE.ALERT_OUT;
                newNodeDevice.Tag = TREE_NODE_TYPE.PU_DEVICE;
                newNodeDevice.PuDeviceIndex = i;
                //在线：31、离线：32
                newNodeDevice.SelectedImageIndex = newNodeDevice.ImageIndex = puInfo.onlineStatus ? 31 : 32;

                string strDefName = PuAlertOut.DefaultName(i.ToString());
                //for 1 AVchannel, GPS, AudioIn, AudioOut, PTZ or 1 storage
                if (1 == puInfo.alertOut.DeviceCount)
                {
                    newNodeDevice.Text = strDefName.Substring(0, strDefName.Length - 1);
                }
                else {
                    newNodeDevice.Text = strDefName;
                }
                puNode.Nodes.Add(newNodeDevice);
            }
        }

        /// <summary>
        /// 存储设备
        /// </summary>
        /// <param name="puNode"></param>
        /// <param name="puInfo"></param>
        private void addPuDevice_Storage(TreeNode puNode, Pu puInfo)
        {
            // One node per storage unit, indexed by position; showStorageInfo passes the index as
            // the selected storage.
            for (int i = 0; i < puInfo.storage.DeviceCount; i++)
            {
                TreeNodePuDevice newNodeDevice = new TreeNodePuDevice();
                newNodeDevice.Type = TreeNodePuDevice.PU_DEVICE_TYPE.STORAGE;
                newNodeDevice.Tag = TREE_NODE_TYPE.PU_DEVICE;
                newNodeDevice.PuDeviceIndex = i;
                //在线：18、离线：19
                newNodeDevice.SelectedImageIndex = newNodeDevice.ImageIndex = puInfo.onlineStatus ? 18 : 19;

                string strDefName = PuStorage.DefaultName(i.ToString());
                //for 1 AVchannel, GPS, AudioIn, AudioOut, PTZ or 1 storage
                if (1 == puInfo.storage.DeviceCount)
                {
                    newNodeDevice.Text = strDefName.Substring(0, strDefName.Length - 1);
                }
                else {
                    newNodeDevice.Text = strDefName;
                }

                puNode.Nodes.Add(newNodeDevice);
            }
        }

        public void OnBeginSearchPuList()
        {
        }

        public void OnFinishSearchPuList()
        {
        }


        public void OnBeginOneSearchManual()
        {
            // Search begins: the load control and search box are reset, and the refresh item is
            // disabled until the search ends.
            loadPuListControl.BegeinOneSearch();
            m_findTreeNode.OnBeginOneSearcuPuList();//清空树
            if (toolStripMenuItemRefreshPuList.Enabled)
            {
                toolStripMenuItemRefreshPuList.Enabled = false;
            }
        }

        public void OnFinshOneSearchManual()
        {
            loadPuListControl.FinishOneSearch();
            // Loaded and total counts come from the manual search object.
            SetDeviceCountLoaded(m_globalParam.m_SearchPuListManual.LoadedDeviceCount);//API更改
            SetDeviceCountAll(m_globalParam.m_SearchPuListManual.AllDeviceCount);

            m_findTreeNode.OnFinishOneSearchPuList();
            // Refresh is enabled again once the search has finished.
            if (!toolStripMenuItemRefreshPuList.Enabled)
            {
                toolStripMenuItemRefreshPuList.Enabled = true; 
            }
        }

        public void SetDeviceCountLoaded(int iLoadedCount)
        {
            loadPuListControl.SetLoadedDeviceCount(iLoadedCount);
        }

        public void SetDeviceCountAll(int iAllCount)
        {
            loadPuListControl.SetAllDeviceCount(iAllCount);
        }
        
        public void OnSupportSearch()
        {
            // Enables searching; the search box is switched on through its finish handler.
            loadPuListControl.SupportSearch();
            m_findTreeNode.OnFinishOneSearchPuList();//启用搜索功能        
        }

        //unsupport 
        public void OnUnSupportSearch()
        {
            loadPuListControl.NotSupportSearch();
            // Search is not supported, so the device search timer is stopped.
            disposeTimer();
        }

        public void OnSearchTimeout()
        {
            // Ends the search state after a timeout, tells the user and enables refreshing again.
            loadPuListControl.FinishOneSearch();
            string sDelay = MultiLanguage.ConvertString("LoadPuList", "LoadTimeout", "批量检索设备超时");

            m_globalParam.cuToInterface.showMessageBox(new EventRecord(sDelay), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
            if (!toolStripMenuItemRefreshPuList.Enabled)
            {
                toolStripMenuItemRefreshPuList.Enabled = true;
            }
        }

        public void OnFinishKeywordSearch(string keyWord)
        {
            string strShow = String.Empty;
           
            string sKey = MultiLanguage.ConvertString("LoadPuList", "Key", "关键字");
            string sFinish = MultiLanguage.ConvertString("LoadPuList", "KeyWordFinish", "没有检索到或者检索完毕");
            // The message names the keyword when there is one, otherwise only the finished text.
            if (keyWord != null && keyWord.Length > 0)
            {
                strShow = sKey + " \"" + keyWord + "\" " + sFinish;
            }
            else {
                strShow = sFinish;
            }

            m_globalParam.cuToInterface.showMessageBox(new EventRecord(strShow), CuToInterface.SHOW_MSG_TYPE.MSG_BOX);
        }

        #endregion

        #region 搜索定时器

        public void initialOneSearchByTimer()
        {
            // Both search timers run at 2 s with AutoReset. The UA timer starts at once; the
            // device timer waits for startOneSearchByTimer. System.Timers.Timer raises Elapsed on
            // a thread-pool thread, so the tick handlers do not run on the UI thread.
            searchUAByTimer = new System.Timers.Timer(2000);
            searchUAByTimer.Elapsed += new System.Timers.ElapsedEventHandler(searchUAByTime_Tick);
            searchUAByTimer.AutoReset = true;
            searchUAByTimer.Enabled = true;

            oneSearchByTimer = new System.Timers.Timer(2000);
            oneSearchByTimer.Elapsed += new System.Timers.ElapsedEventHandler(oneSearchByTimer_Tick);
            oneSearchByTimer.AutoReset = true;
        }

        /// <summary>
        /// Keeps the UA search going while fewer UA entries are loaded than exist, or while both
        /// counts are zero.
        /// </summary>
        private void searchUAByTime_Tick(object sender, EventArgs e)
        {
            if (m_globalParam == null || m_globalParam.m_SearchPuListManual == null)
            {
                return;
            }
            //最大搜索ord,没有在本次检索内且服务器上没有在线设备
            if (((m_globalParam.m_SearchPuListManual.LoadedUADeviceCount == 0) && (m_globalParam.m_SearchPuListManual.AllUADeviceCount == 0))
                || (m_globalParam.m_SearchPuListManual.LoadedUADeviceCount < m_globalParam.m_SearchPuListManual.AllUADeviceCount))
            {
                // Once a search has run and both counts are still zero with no search pending, the
                // timer is stopped.
                if (m_globalParam.m_SearchPuListManual.LoadedUADeviceCount == 0 && m_globalParam.m_SearchPuListManual.AllUADeviceCount == 0 &&
                    m_globalParam.m_SearchPuListManual.m_iUASearchSequence > 0 && !m_globalParam.m_SearchPuListManual.bSendUASearchCmd)
                {
                    disposeSendGetUATimer();
                    System.Console.WriteLine("服务器上无设备，结束定时器");
                }
                // When 1000 or more are loaded and over 256 remain, the first such tick switches
                // to a 30 s interval and sends nothing; 1200 of 1500 loaded leaves 300, which
                // triggers it. Otherwise a new search is sent when none is pending.
                if (m_globalParam.m_SearchPuListManual.LoadedUADeviceCount >= 1000 && m_globalParam.m_SearchPuListManual.AllUADeviceCount - m_globalParam.m_SearchPuListManual.LoadedUADeviceCount > 256 && firstReachUANub == 0)
                {
                    searchUAByTimer.Interval = 30000;
                    firstReachUANub++;
                    return;
                }
                //第一次，服务器上的设备不一定马上就会上线
                if (!m_globalParam.m_SearchPuListManual.bSendUASearchCmd)
                {
                    m_globalParam.m_SearchPuListManual.SearchUAManual();
                }

            }
            else
            {
                // All UA entries loaded: stop the timer.
                disposeSendGetUATimer();
            }
        }

        /// <summary>
        /// Same rules as the UA tick, applied to the device search with its own counters, sequence
        /// number and pending flag.
        /// </summary>
        private void oneSearchByTimer_Tick(object sender, EventArgs e)
        {
            if (m_globalParam == null || m_globalParam.m_SearchPuListManual == null)
            {
                return;
            }
            //最大搜索ord,没有在本次检索内且服务器上没有在线设备
            if (((m_globalParam.m_SearchPuListManual.LoadedDeviceCount == 0) && (m_globalParam.m_SearchPuListManual.AllDeviceCount == 0))
                || (m_globalParam.m_SearchPuListManual.LoadedDeviceCount < m_globalParam.m_SearchPuListManual.AllDeviceCount))
            {
                if (m_globalParam.m_SearchPuListManual.LoadedDeviceCount == 0 && m_globalParam.m_SearchPuListManual.AllDeviceCount == 0 &&
                    m_globalParam.m_SearchPuListManual.m_iSearchSequence > 0 && !m_globalParam.m_SearchPuListManual.bSendSearchCmd)
                {
                    disposeTimer();
                    System.Console.WriteLine("服务器上无设备，结束定时器");
                }
                if (m_globalParam.m_SearchPuListManual.LoadedDeviceCount >= 1000 && m_globalParam.m_SearchPuListManual.AllDeviceCount - m_globalParam.m_SearchPuListManual.LoadedDeviceCount > 256 && firstReachNub == 0)
                {
                    oneSearchByTimer.Interval = 30000;
                    firstReachNub++;
                    return;
                }
                //第一次，服务器上的设备不一定马上就会上线
                if (!m_globalParam.m_SearchPuListManual.bSendSearchCmd)
                {
                    m_globalParam.m_SearchPuListManual.SearchManual();
                }
                
            }
            else
            {
                disposeTimer();
            }
        }

        /// <summary>
        /// No effect once the timer was disposed; initialOneSearchByTimer must run again first.
        /// </summary>
        public void startOneSearchByTimer()
        {
            if (oneSearchByTimer != null)
            {
                oneSearchByTimer.Start();
            }
        }
        public void startSearchUAByTimer()
        {
            if (searchUAByTimer != null)
            {
                searchUAByTimer.Start();
            }
        }

        /// <summary>
        /// Stops and releases the device search timer and resets its one-time slow-down flag; a
        /// second call only resets the flag.
        /// </summary>
        public void disposeTimer()
        {
            
                if (oneSearchByTimer != null)
                {
                    oneSearchByTimer.Stop();
                    oneSearchByTimer.Dispose();
                    oneSearchByTimer = null;
                }
                firstReachNub = 0;
            
        }

        /// <summary>
        /// Same for the UA search timer and its flag.
        /// </summary>
        public void disposeSendGetUATimer()
        {
            
                if (searchUAByTimer != null)
                {
                    searchUAByTimer.Stop();
                    searchUAByTimer.Dispose();
                    searchUAByTimer = null;
                }
                firstReachUANub = 0;

            
        }

        //树节点
        private void treeViewPuInfo_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // The tree draws text itself (OwnerDrawText), so nodes that return here show no text.
            if (e == null || e.Node == null || string.IsNullOrEmpty(e.Node.Text))
            {
                return;
            }

            char[] chs = "[|]".ToCharArray();
            // Splits on any of '[', '|' and ']' and drops empty parts: Cam[|](1234) gives Cam and
            // (1234). A name containing one of these characters splits into more parts, and only
            // the first two are drawn.
            string[] sp = e.Node.Text.Split(chs, StringSplitOptions.RemoveEmptyEntries);
            Font font = treeViewPuInfo.Font;
            SizeF size = e.Graphics.MeasureString(sp[0], font);
            // The name is vertically centred in the node's bounds.
            PointF pf = new PointF(e.Node.Bounds.Location.X, e.Node.Bounds.Location.Y + (e.Node.Bounds.Height - size.Height) / 2);

            if (sp.Length > 1)
            {
                if (e.Node.Parent != null)
                {
                    // Drawn only when the node sits to the right of its parent.
                    if (e.Node.Bounds.X > e.Node.Parent.Bounds.X)
                    {
                        e.Graphics.DrawString(sp[0], font, Brushes.Black, pf);
                        // The id follows the name in grey, placed at the measured name width less
                        // 5 pixels.
                        e.Graphics.DrawString(sp[1], font, Brushes.Gray, new PointF(e.Node.Bounds.Left + size.Width - 5, e.Node.Bounds.Top + (e.Node.Bounds.Height - size.Height) / 2));
                    }
                }
            }
            else
            {
                // Text without the marker: the root is drawn in black, a PU node in grey, other
                // child nodes in black.
                if(e.Node.Parent == null)
                {
                    if(e.Node.Bounds.X > 0)
                    {
                        e.Graphics.DrawString(sp[0], font, Brushes.Black, pf);
                    }
                }
                if (e.Node.Parent != null)
                {
                    if (e.Node.Parent.Bounds.X < e.Node.Bounds.X)
                    {
                        if ((TREE_NODE_TYPE)e.Node.Tag == TREE_NODE_TYPE.PU)
                        {
                            e.Graphics.DrawString(sp[0], font, Brushes.Gray, pf);
                        }
                        else
                        {
                            e.Graphics.DrawString(sp[0], font, Brushes.Black, pf);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the device children of the current node when it is the PU with exactly this id,
        /// compared case-sensitively.
        /// </summary>
        public void modifyDeviceChildNode(Pu puInfo)
        {
            //对当前的节点的操作
            if (m_currentNode != null && (TREE_NODE_TYPE)m_currentNode.Tag == TREE_NODE_TYPE.PU &&
                m_currentNode.Name.Equals(puInfo.id))
            {
                if (m_currentNode.Nodes.Count > 0)
                {
                    m_currentNode.Nodes.Clear();
                }
                addPuDevice_AVChannelNode(m_currentNode, puInfo);
                addPuDevice_AudioInNode(m_currentNode, puInfo);
                addPuDevice_AudioOutNode(m_currentNode, puInfo);
                addPuDevice_GpsNode(m_currentNode, puInfo);
                addPuDevice_PtzNode(m_currentNode, puInfo);
                addPuDevice_SerialPort(m_currentNode, puInfo);
                addPuDevice_AlertIn(m_currentNode, puInfo);
                addPuDevice_AlertOut(m_currentNode, puInfo);
                addPuDevice_Storage(m_currentNode, puInfo);

            }

        }

        #endregion

        /// <summary>
        /// Rebuilds the root's contents after the hide-offline option changed: all PUs are reloaded
        /// through AddPuNode, which applies the option, and group nodes are added again.
        /// </summary>
        public void isNoDisplayOfflinePU()
        {
            if (null == m_globalParam || null == m_globalParam.garnemexSession || null == m_globalParam.garnemexSession.DefaultSession)
            {
                return;
            }
            treeViewPuInfo.BeginUpdate();
            SessionRoot.Nodes.Clear();
            FirstLoadPuList(m_globalParam.garnemexSession.DefaultSession);
            onGetRemotePuGroup();
            treeViewPuInfo.EndUpdate();
        }

        /// <summary>
        /// 滚动条垂直事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void treeViewPuInfo_ScrollEventHandler(object sender,ScrollEventArgs e)
        {
            // Remembered so RepositionScrollBar can scroll back after a sort.
            m_topTreeNode = treeViewPuInfo.TopNode;
        }

        /// <summary>
        /// 节点选中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeViewPuInfo_AfterSelect(object sender,TreeViewEventArgs e)
        {
            m_selectedNode = e.Node;
            //滚动条顶部
            m_topTreeNode = treeViewPuInfo.TopNode;
        }

        /// <summary>
        /// 滚动条水平事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void treeViewPuInfo_HorizonScrollEventHandler(object sender, ScrollEventArgs e)
        {
            // HScrollPos is provided by the custom TreeViewScroll control.
            m_iHorizonPos = treeViewPuInfo.HScrollPos;
        }

        /// <summary>
        /// 树节点排序
        /// </summary>
        private void TreeNodeSort()
        {
            treeViewPuInfo.BeginUpdate();
            // Sorts all levels with TreeViewNodeSorter (m_puNodeSortString).
            treeViewPuInfo.Sort();
            treeViewPuInfo.EndUpdate();
        }

        /// <summary>
        /// 树节点排序后重设滚动条
        /// </summary>
        public void RepositionScrollBar()
        {
            // Restores selection, top node and horizontal position captured before the sort.
            if (m_selectedNode != null)
            {
                treeViewPuInfo.SelectedNode = m_selectedNode;
            }
            if (m_topTreeNode != null)
            {
                treeViewPuInfo.TopNode = m_topTreeNode;
            }
            treeViewPuInfo.SetHScrollPos(0, m_iHorizonPos, true);
        }

        /// <summary>
        /// 1 刷新设备树定时器
        /// </summary>
        private void InitialTreeViewSortTimer()
        {             
            // Interval in seconds; 10 when no config is available.
            int iSortInterval = 10;

            if (m_globalParam != null && m_globalParam.config != null)
            {
                iSortInterval = m_globalParam.config.SortDeviceListInterval;
            }

            // A Forms timer, so Tick runs on the UI thread and can change the tree; it is created
            // stopped.
            m_treeViewSortTimer = new Timer();
            m_treeViewSortTimer.Interval =  iSortInterval * 1000;
            m_treeViewSortTimer.Tick += new EventHandler(treeViewSortTimer_Tick);
        }
        //删除设备的过程中此函数判断，如果右键菜单可见，则本次更新delTreeView，下次再更新
        private void deleOnTreeViewOperate()
        {
            // Sorts and restores the view only while none of the four context menus is visible.
            if (!contextMenuStripSessionNode.Visible && !contextMenuStripRemotePuGroup.Visible && !contextMenuStripPuNode.Visible && !contextMenuStripDevice.Visible)
            {
                TreeNodeSort();
                RepositionScrollBar();

            }
        }
        /// <summary>
        /// 2
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeViewSortTimer_Tick(object sender, EventArgs e)
        {
            // One-shot: stopped first, so each StartTreeNodeSort leads to at most one sort. While
            // a context menu is open the sort is skipped until StartTreeNodeSort runs again.
            if (m_treeViewSortTimer != null)
            {
                m_treeViewSortTimer.Stop();
            }
            if (!contextMenuStripSessionNode.Visible && !contextMenuStripRemotePuGroup.Visible && !contextMenuStripPuNode.Visible && !contextMenuStripDevice.Visible)
            {
                TreeNodeSort();
                RepositionScrollBar();

            }
        }
        /// <summary>
        /// 3
        /// </summary>
        public void StartTreeNodeSort()
        {
            // Recreated after ClearSortTimer.
            if (m_treeViewSortTimer == null)
            {
                InitialTreeViewSortTimer();
            }  
            // Already pending: further calls before the tick do not restart it, so a burst of
            // updates gives one sort one interval after the first call.
            if (m_treeViewSortTimer.Enabled)
            {
                return;
            }
            m_treeViewSortTimer.Start();
        }

        /// <summary>
        /// Stops and releases the sort timer; StartTreeNodeSort creates a new one when needed.
        /// </summary>
        public void ClearSortTimer()
        {
            if (m_treeViewSortTimer != null)
            {
                m_treeViewSortTimer.Stop();
                m_treeViewSortTimer.Dispose();
                m_treeViewSortTimer = null;
            }
        }


        /// <summary>
        /// Sort requested by the load control's sort button, done at once without the timer.
        /// </summary>
        private void ManualSortDeviceList() 
        {
            treeViewPuInfo.BeginUpdate();
            treeViewPuInfo.Sort();
            treeViewPuInfo.EndUpdate();
            RepositionScrollBar();
        }


        /// <summary>
        /// 设置设备列表加载完成
        /// </summary>
        public void SetLoadAllStatus(bool b) {
            // Marks loading complete and stops the device search timer.
            loadPuListControl.SetLoadAllStatus(b);
            disposeTimer();
        }

        #region 组件设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Search box bound to this tree in the constructor.
        /// </summary>
        public SelraRix.SearchTree m_findTreeNode;
        private ContextMenuStrip contextMenuStripSessionNode;
        private ToolStripMenuItem toolStripMenuItemRefreshPuList;
        /// <summary>
        /// Custom TreeView providing scroll events and horizontal scroll position.
        /// </summary>
        private TreeViewScroll treeViewPuInfo;
        private ContextMenuStrip contextMenuStripPuNode;
        private ToolStripMenuItem toolStripMenuItemPuRestart;
        private ToolStripMenuItem toolStripMenuItemDelDevice;
        private ContextMenuStrip contextMenuStripDevice;
        private ToolStripMenuItem toolStripMenuItemRefreshDevice;
        private ToolStripMenuItem toolStripMenuItemGetPuDevice;
        private ToolStripMenuItem toolStripMenuItemCreateRemotePuGroup;
        private ContextMenuStrip contextMenuStripRemotePuGroup;
        private ToolStripMenuItem toolStripMenuItemAddRemotePuGroup;
        private ToolStripMenuItem toolStripMenuItemDelRemotePuGroup;
        private ToolStripMenuItem toolStripMenuItemMovePu2RemoteGroup;
        private ToolStripMenuItem toolStripMenuItemPuGroupUpgrade;
        private ToolStripMenuItem toolStripMenuItemPuUpgrade;
        private ToolStripMenuItem ToolStripMenuItemDeleteBatchPu;
        private SelraRix.PuQuantityShow puQuantityShowManageLeft;
        private SelraRix.LoadPuList loadPuListControl;
        /// <summary>
        /// Static, yet every instance's InitializeComponent assigns a new list to it, so it holds
        /// the list of the last control created.
        /// </summary>
        public static ImageList imageListPuDevice;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The image key order in imageListPuDevice must match the IMAGE_IDX
        /// constants, and OwnerDrawText makes treeViewPuInfo_DrawNode draw every node's text.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PUManageLeftSetting));
            this.treeViewPuInfo = new TreeViewScroll();
            imageListPuDevice = new ImageList(this.components);
            this.contextMenuStripSessionNode = new ContextMenuStrip(this.components);
            this.toolStripMenuItemRefreshPuList = new ToolStripMenuItem();
            this.toolStripMenuItemCreateRemotePuGroup = new ToolStripMenuItem();
            this.ToolStripMenuItemDeleteBatchPu = new ToolStripMenuItem();
            this.contextMenuStripPuNode = new ContextMenuStrip(this.components);
            this.toolStripMenuItemDelDevice = new ToolStripMenuItem();
            this.toolStripMenuItemGetPuDevice = new ToolStripMenuItem();
            this.toolStripMenuItemMovePu2RemoteGroup = new ToolStripMenuItem();
            this.toolStripMenuItemPuRestart = new ToolStripMenuItem();
            this.toolStripMenuItemPuUpgrade = new ToolStripMenuItem();
            this.contextMenuStripDevice = new ContextMenuStrip(this.components);
            this.toolStripMenuItemRefreshDevice = new ToolStripMenuItem();
            this.contextMenuStripRemotePuGroup = new ContextMenuStrip(this.components);
            this.toolStripMenuItemAddRemotePuGroup = new ToolStripMenuItem();
            this.toolStripMenuItemDelRemotePuGroup = new ToolStripMenuItem();
            this.toolStripMenuItemPuGroupUpgrade = new ToolStripMenuItem();
            this.m_findTreeNode = new SelraRix.SearchTree();
            this.loadPuListControl = new SelraRix.LoadPuList();
            this.puQuantityShowManageLeft = new SelraRix.PuQuantityShow();
            this.contextMenuStripSessionNode.SuspendLayout();
            this.contextMenuStripPuNode.SuspendLayout();
            this.contextMenuStripDevice.SuspendLayout();
            this.contextMenuStripRemotePuGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeViewPuInfo
            // 
            this.treeViewPuInfo.BackColor = SystemColors.ButtonHighlight;
            this.treeViewPuInfo.Dock = DockStyle.Fill;
            this.treeViewPuInfo.DrawMode = TreeViewDrawMode.OwnerDrawText;
            this.treeViewPuInfo.HideSelection = false;
            this.treeViewPuInfo.ImageIndex = 0;
            this.treeViewPuInfo.ImageList = imageListPuDevice;
            this.treeViewPuInfo.ItemHeight = 20;
            this.treeViewPuInfo.LineColor = Color.DimGray;
            this.treeViewPuInfo.Location = new Point(0, 104);
            this.treeViewPuInfo.Name = "treeViewPuInfo";
            this.treeViewPuInfo.SelectedImageIndex = 0;
            this.treeViewPuInfo.ShowLines = false;
            this.treeViewPuInfo.Size = new Size(276, 352);
            this.treeViewPuInfo.TabIndex = 0;
            this.treeViewPuInfo.DrawNode += new DrawTreeNodeEventHandler(this.treeViewPuInfo_DrawNode);
            this.treeViewPuInfo.AfterSelect += new TreeViewEventHandler(this.treeViewPuInfo_AfterSelect);
            this.treeViewPuInfo.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.treeViewPuInfo_NodeMouseClick);
            this.treeViewPuInfo.KeyUp += new KeyEventHandler(this.treeViewPuInf_KeyUp);
            // 
            // imageListPuDevice
            // 
            imageListPuDevice.ImageStream = ((ImageListStreamer)(resources.GetObject("imageListPuDevice.ImageStream")));
            imageListPuDevice.TransparentColor = Color.Transparent;
            imageListPuDevice.Images.SetKeyName(0, "ChannelOnline.png");
            imageListPuDevice.Images.SetKeyName(1, "ChannelOffline.png");
            imageListPuDevice.Images.SetKeyName(2, "VideoInOnline.png");
            imageListPuDevice.Images.SetKeyName(3, "VideoInOffline.png");
            imageListPuDevice.Images.SetKeyName(4, "AudioInOnline.png");
            imageListPuDevice.Images.SetKeyName(5, "AudioInOffline.png");
            imageListPuDevice.Images.SetKeyName(6, "AudioOutOnline.png");
            imageListPuDevice.Images.SetKeyName(7, "AudioOutOffline.png");
            imageListPuDevice.Images.SetKeyName(8, "GpsOnline.png");
            imageListPuDevice.Images.SetKeyName(9, "GpsOffline.png");
            imageListPuDevice.Images.SetKeyName(10, "PtzOnline.png");
            imageListPuDevice.Images.SetKeyName(11, "PtzOffLine.png");
            imageListPuDevice.Images.SetKeyName(12, "DeviceOnline.png");
            imageListPuDevice.Images.SetKeyName(13, "DeviceOffline.png");
            imageListPuDevice.Images.SetKeyName(14, "ServerOnLine.png");
            imageListPuDevice.Images.SetKeyName(15, "ServerOffLine.png");
            imageListPuDevice.Images.SetKeyName(16, "SerialOnline.png");
            imageListPuDevice.Images.SetKeyName(17, "SerialOffline.png");
            imageListPuDevice.Images.SetKeyName(18, "StoreOnline.png");
            imageListPuDevice.Images.SetKeyName(19, "StoreOffline.png");
            imageListPuDevice.Images.SetKeyName(20, "Ethernet.png");
            imageListPuDevice.Images.SetKeyName(21, "EthernetOffline.png");
            imageListPuDevice.Images.SetKeyName(22, "PuServer.png");
            imageListPuDevice.Images.SetKeyName(23, "PuServerOffline.png");
            imageListPuDevice.Images.SetKeyName(24, "Radio.png");
            imageListPuDevice.Images.SetKeyName(25, "RadioOffLine.png");
            imageListPuDevice.Images.SetKeyName(26, "Wifi.png");
            imageListPuDevice.Images.SetKeyName(27, "WifiOffLine.png");
            imageListPuDevice.Images.SetKeyName(28, "PuFolder.png");
            imageListPuDevice.Images.SetKeyName(29, "AlertInOnline.png");
            imageListPuDevice.Images.SetKeyName(30, "AlertInOffline.png");
            imageListPuDevice.Images.SetKeyName(31, "AlertOutOnline.png");
            imageListPuDevice.Images.SetKeyName(32, "AlertOutOffline.png");
            // 
            // contextMenuStripSessionNode
            // 
            this.contextMenuStripSessionNode.Items.AddRange(new ToolStripItem[] {
            this.toolStripMenuItemRefreshPuList,
            this.toolStripMenuItemCreateRemotePuGroup,
            this.ToolStripMenuItemDeleteBatchPu});
            this.contextMenuStripSessionNode.Name = "contextMenuStripPuTreeNode";
            this.contextMenuStripSessionNode.Size = new Size(149, 70);
            // 
            // toolStripMenuItemRefreshPuList
            // 
            this.toolStripMenuItemRefreshPuList.Name = "toolStripMenuItemRefreshPuList";
            this.toolStripMenuItemRefreshPuList.Size = new Size(148, 22);
            this.toolStripMenuItemRefreshPuList.Text = "刷新设备列表";
            this.toolStripMenuItemRefreshPuList.Click += new EventHandler(this.toolStripMenuItemRefreshPuList_Click);
            // 
            // toolStripMenuItemCreateRemotePuGroup
            // 
            this.toolStripMenuItemCreateRemotePuGroup.Name = "toolStripMenuItemCreateRemotePuGroup";
            this.toolStripMenuItemCreateRemotePuGroup.Size = new Size(148, 22);
            this.toolStripMenuItemCreateRemotePuGroup.Text = "新建设备组...";
            this.toolStripMenuItemCreateRemotePuGroup.Click += new EventHandler(this.toolStripMenuItemCreateRemotePuGroup_Click);
            // 
            // ToolStripMenuItemDeleteBatchPu
            // 
            this.ToolStripMenuItemDeleteBatchPu.Name = "ToolStripMenuItemDeleteBatchPu";
            this.ToolStripMenuItemDeleteBatchPu.Size = new Size(148, 22);
            this.ToolStripMenuItemDeleteBatchPu.Text = "批量删除设备";
            this.ToolStripMenuItemDeleteBatchPu.Click += new EventHandler(this.ToolStripMenuItemDeleteBatchPu_Click);
            // 
            // contextMenuStripPuNode
            // 
            this.contextMenuStripPuNode.Items.AddRange(new ToolStripItem[] {
            this.toolStripMenuItemDelDevice,
            this.toolStripMenuItemGetPuDevice,
            this.toolStripMenuItemMovePu2RemoteGroup,
            this.toolStripMenuItemPuRestart,
            this.toolStripMenuItemPuUpgrade});
            this.contextMenuStripPuNode.Name = "contextMenuStripPuNode";
            this.contextMenuStripPuNode.Size = new Size(149, 114);
            // 
            // toolStripMenuItemDelDevice
            // 
            this.toolStripMenuItemDelDevice.Name = "toolStripMenuItemDelDevice";
            this.toolStripMenuItemDelDevice.Size = new Size(148, 22);
            this.toolStripMenuItemDelDevice.Text = "删除设备";
            this.toolStripMenuItemDelDevice.Click += new EventHandler(this.toolStripMenuItemDelDevice_Click);
            // 
            // toolStripMenuItemGetPuDevice
            // 
            this.toolStripMenuItemGetPuDevice.Name = "toolStripMenuItemGetPuDevice";
            this.toolStripMenuItemGetPuDevice.Size = new Size(148, 22);
            this.toolStripMenuItemGetPuDevice.Text = "刷新设备";
            this.toolStripMenuItemGetPuDevice.Click += new EventHandler(this.toolStripMenuItemGetPuDevice_Click);
            // 
            // toolStripMenuItemMovePu2RemoteGroup
            // 
            this.toolStripMenuItemMovePu2RemoteGroup.Name = "toolStripMenuItemMovePu2RemoteGroup";
            this.toolStripMenuItemMovePu2RemoteGroup.Size = new Size(148, 22);
            this.toolStripMenuItemMovePu2RemoteGroup.Text = "移动到设备组";
            // 
            // toolStripMenuItemPuRestart
            // 
            this.toolStripMenuItemPuRestart.Name = "toolStripMenuItemPuRestart";
            this.toolStripMenuItemPuRestart.Size = new Size(148, 22);
            this.toolStripMenuItemPuRestart.Text = "重启设备";
            this.toolStripMenuItemPuRestart.Click += new EventHandler(this.toolStripMenuItemPuRestart_Click);
            // 
            // toolStripMenuItemPuUpgrade
            // 
            this.toolStripMenuItemPuUpgrade.Name = "toolStripMenuItemPuUpgrade";
            this.toolStripMenuItemPuUpgrade.Size = new Size(148, 22);
            this.toolStripMenuItemPuUpgrade.Text = "设备升级...";
            this.toolStripMenuItemPuUpgrade.Visible = false;
            this.toolStripMenuItemPuUpgrade.Click += new EventHandler(this.toolStripMenuItemPuUpgrade_Click);
            // 
            // contextMenuStripDevice
            // 
            this.contextMenuStripDevice.Items.AddRange(new ToolStripItem[] {
            this.toolStripMenuItemRefreshDevice});
            this.contextMenuStripDevice.Name = "contextMenuStripDevice";
            this.contextMenuStripDevice.Size = new Size(101, 26);
            // 
            // toolStripMenuItemRefreshDevice
            // 
            this.toolStripMenuItemRefreshDevice.Name = "toolStripMenuItemRefreshDevice";
            this.toolStripMenuItemRefreshDevice.Size = new Size(100, 22);
            this.toolStripMenuItemRefreshDevice.Text = "刷新";
            this.toolStripMenuItemRefreshDevice.Click += new EventHandler(this.toolStripMenuItemRefreshDevice_Click);
            // 
            // contextMenuStripRemotePuGroup
            // 
            this.contextMenuStripRemotePuGroup.Items.AddRange(new ToolStripItem[] {
            this.toolStripMenuItemAddRemotePuGroup,
            this.toolStripMenuItemDelRemotePuGroup,
            this.toolStripMenuItemPuGroupUpgrade});
            this.contextMenuStripRemotePuGroup.Name = "contextMenuStripRemotePuGroup";
            this.contextMenuStripRemotePuGroup.Size = new Size(146, 70);
            // 
            // toolStripMenuItemAddRemotePuGroup
            // 
            this.toolStripMenuItemAddRemotePuGroup.Name = "toolStripMenuItemAddRemotePuGroup";
            this.toolStripMenuItemAddRemotePuGroup.Size = new Size(145, 22);
            this.toolStripMenuItemAddRemotePuGroup.Text = "新建设备组...";
            this.toolStripMenuItemAddRemotePuGroup.Click += new EventHandler(this.toolStripMenuItemAddRemotePuGroup_Click);
            // 
            // toolStripMenuItemDelRemotePuGroup
            // 
            this.toolStripMenuItemDelRemotePuGroup.Name = "toolStripMenuItemDelRemotePuGroup";
            this.toolStripMenuItemDelRemotePuGroup.Size = new Size(145, 22);
            this.toolStripMenuItemDelRemotePuGroup.Text = "删除设备组";
            this.toolStripMenuItemDelRemotePuGroup.Click += new EventHandler(this.toolStripMenuItemDelRemotePuGroup_Click);
            // 
            // toolStripMenuItemPuGroupUpgrade
            // 
            this.toolStripMenuItemPuGroupUpgrade.Name = "toolStripMenuItemPuGroupUpgrade";
            this.toolStripMenuItemPuGroupUpgrade.Size = new Size(145, 22);
            this.toolStripMenuItemPuGroupUpgrade.Text = "设备组升级...";
            this.toolStripMenuItemPuGroupUpgrade.Visible = false;
            this.toolStripMenuItemPuGroupUpgrade.Click += new EventHandler(this.toolStripMenuItemPuGroupUpgrade_Click);
            // 
            // m_findTreeNode
            // 
            this.m_findTreeNode.Dock = DockStyle.Top;
            this.m_findTreeNode.Location = new Point(0, 77);
            this.m_findTreeNode.Name = "m_findTreeNode";
            this.m_findTreeNode.Size = new Size(276, 27);
            this.m_findTreeNode.TabIndex = 4;
            // 
            // loadPuListControl
            // 
            this.loadPuListControl.Dock = DockStyle.Top;
            this.loadPuListControl.Location = new Point(0, 27);
            this.loadPuListControl.Name = "loadPuListControl";
            this.loadPuListControl.Size = new Size(276, 50);
            this.loadPuListControl.TabIndex = 6;
            // 
            // puQuantityShowManageLeft
            // 
            this.puQuantityShowManageLeft.Dock = DockStyle.Top;
            this.puQuantityShowManageLeft.Location = new Point(0, 0);
            this.puQuantityShowManageLeft.Name = "puQuantityShowManageLeft";
            this.puQuantityShowManageLeft.Size = new Size(276, 27);
            this.puQuantityShowManageLeft.TabIndex = 5;
            // 
            // PUManageLeftSetting
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this.treeViewPuInfo);
            this.Controls.Add(this.m_findTreeNode);
            this.Controls.Add(this.loadPuListControl);
            this.Controls.Add(this.puQuantityShowManageLeft);
            this.Name = "PUManageLeftSetting";
            this.Size = new Size(276, 456);
            this.Load += new EventHandler(this.PUManageLeftSetting_Load);
            this.contextMenuStripSessionNode.ResumeLayout(false);
            this.contextMenuStripPuNode.ResumeLayout(false);
            this.contextMenuStripDevice.ResumeLayout(false);
            this.contextMenuStripRemotePuGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
