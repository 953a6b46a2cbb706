/*
 * Dialog for choosing an alarm action type, a target in a device tree and the settings for that
 * type, and turning them into a SelraRix AlarmAction. Choosing a type in comboBoxType clears and
 * rebuilds treeViewTarget from the session's PU list, and puts the matching settings control into
 * panelContainer. Every tree node keeps its kind in Tag and a PU id, user id or device index in
 * Name, and each later step reads these back. When OK closes the form,
 * FormCreateAction_FormClosing checks the selection and text lengths, cancels the close on
 * failure, and stores buildAction's result for the Action property. In edit mode, infoType and the
 * list given to the constructor preselect and lock the type, and ChangeLanguage copies the stored
 * values back into the controls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SelraRix;

namespace ElleVo.AlarmEventManager
{
    public partial class FormCreateAction : Form
    {
        /// <summary>
        /// Shared session and SDK state. The PU list, default session name, SDK handle, current
        /// user and the sound-alert text helpers used below all come from here.
        /// </summary>
        private ManagerGlobalParam m_globalParam;

        /// <summary>
        /// One settings control per action type. Each is created once in the constructor and then
        /// moved in and out of panelContainer, so values typed into one stay in place when the user
        /// switches to another type and back.
        /// </summary>
        private UserControlActionPuRecord m_actionPuRecord;
        private UserControlActionAlertOut m_actionAlertOut;
        private UserControlActionSnapshot m_actionSnapshot;
        private UserControlActionPtz      m_actionPtz;
        private UserControlActionSms      m_actionSms;
        private UserControlActionEmail    m_actionEmail;
        private UserControlActionShowMsg  m_actionShowMsg;
        private UserControlActionEventRec m_actionEventRec;
        /// <summary>
        /// Shared by the open-dialog, open-GPS and open-talking types.
        /// comboBoxType_SelectedIndexChanged shows or hides its save-data and direction fields for
        /// each of the three.
        /// </summary>
        private UserControlActionOpenDialog m_actionOpenDialog;

        private AlarmActionSort m_alarmActionSort;
        /// <summary>
        /// Index of the action type being edited, or -1 for a new action. Values 0 to 11 preselect
        /// the type and lock comboBoxType. In ChangeLanguage, any non-negative value also reloads
        /// the fields from actionList.
        /// </summary>
        private int infoType;

        /// <summary>
        /// Stored fields of the edited action as a list read by position in ChangeLanguage.
        /// Positions 2 to 4 are count, interval and delay, and positions from 5 on depend on the
        /// type. It stays null for a new action and is only read when infoType is non-negative.
        /// </summary>
        private ArrayList actionList;

        /// <summary>
        /// Node found by the latest search. SearchOnUserInput reloads it from the current selection
        /// at the start of every search, so its value only matters within one search.
        /// </summary>
        private TreeNode m_tnCurrent;

        /// <summary>
        /// Node kinds stored in TreeNode.Tag as boxed ints and read back with (int) casts. PU and
        /// CU nodes sit at the top level, and device kinds sit directly under a PU node;
        /// puDeviceNodeTypeSelected relies on this layout. Passing TREE_NODE_TYPE_PU to
        /// getPuDeviceTree means PU nodes with no children.
        /// </summary>
        public const int TREE_NODE_TYPE_PU        = 0;
        public const int TREE_NODE_TYPE_CHANNEL   = 1;
        public const int TREE_NODE_TYPE_PTZ       = 2;
        public const int TREE_NODE_TYPE_ALERTOUT  = 3;
        public const int TREE_NODE_TYPE_VIDEO_IN  = 4;
        public const int TREE_NODE_TYPE_AUDIO_OUT = 5;
        public const int TREE_NODE_TYPE_CU        = 6;
        public const int TREE_NODE_TYPE_GPS       = 7;

        /// <summary>
        /// Positions in imageListAlarmAction and must follow its order. Slot 28 has another image
        /// with no constant here, which is why the alert-in values start at 29.
        /// </summary>
        internal const int IMAGE_IDX_CHANNEL_ONLINE       = 0;
        internal const int IMAGE_IDX_CHANNEL_OFFLINE      = 1;
        internal const int IMAGE_IDX_VIDEOIN_ONLINE       = 2;
        internal const int IMAGE_IDX_VIDEOIN_OFFLINE      = 3;
        internal const int IMAGE_IDX_AUDIOIN_ONLINE       = 4;
        internal const int IMAGE_IDX_AUDIOIN_OFFLINE      = 5;
        internal const int IMAGE_IDX_AUDIOOUT_ONLINE      = 6;
        internal const int IMAGE_IDX_AUDIOOUT_OFFLINE     = 7;
        internal const int IMAGE_IDX_GPS_ONLINE           = 8;
        internal const int IMAGE_IDX_GPS_OFFLINE          = 9;
        internal const int IMAGE_IDX_PTZ_ONLINE           = 10;
        internal const int IMAGE_IDX_PTZ_OFFLINE          = 11;
        internal const int IMAGE_IDX_PU_DEVICE_ONLINE     = 12;
        internal const int IMAGE_IDX_PU_DEVICE_OFFLINE    = 13;
        internal const int IMAGE_IDX_SESSION_DEVICE_ONLINE = 14;
        internal const int IMAGE_IDX_SESSION_DEVICE_OFFLINE = 15;
        internal const int IMAGE_IDX_SERIAL_ONLINE        = 16;
        internal const int IMAGE_IDX_SERIAL_OFFLINE       = 17;
        internal const int IMAGE_IDX_STORAGE_ONLINE       = 18;
        internal const int IMAGE_IDX_STORAGE_OFFLINE      = 19;
        internal const int IMAGE_IDX_ETHERNET_ONLINE      = 20;
        internal const int IMAGE_IDX_ETHERNET_OFFLINE     = 21;
        internal const int IMAGE_IDX_PU_SERVER_ONLINE     = 22;
        internal const int IMAGE_IDX_PU_SERVER_OFFLINE    = 23;
        internal const int IMAGE_IDX_RADIO_ONLINE         = 24;
        internal const int IMAGE_IDX_RADIO_OFFLINE        = 25;
        internal const int IMAGE_IDX_WIFI_ONLINE          = 26;
        internal const int IMAGE_IDX_WIFI_OFFLINE         = 27;
        internal const int IMAGE_IDX_ALERTIN_ONLINE       = 29;
        internal const int IMAGE_IDX_ALERTIN_OFFLINE      = 30;
        internal const int IMAGE_IDX_ALERTOUT_ONLINE      = 31;
        internal const int IMAGE_IDX_ALERTOUT_OFFLINE     = 32;
        internal const int IMAGE_IDX_GROUP_ENABLE         = 33;
        internal const int IMAGE_IDX_USER_ENABLE          = 34;

        /// <summary>
        /// Positions of the action types in comboBoxType. The order must match the item lists in
        /// ChangeLanguage and the designer. infoType uses the same numbering.
        /// </summary>
        private const int COMBO_IDX_PU_RECORD    = 0;
        private const int COMBO_IDX_ALERT_OUT    = 1;
        private const int COMBO_IDX_SNAPSHOT     = 2;
        private const int COMBO_IDX_PTZ          = 3;
        private const int COMBO_IDX_AUDIO_OUT    = 4;
        private const int COMBO_IDX_SMS          = 5;
        private const int COMBO_IDX_EMAIL        = 6;
        private const int COMBO_IDX_SHOW_MSG     = 7;
        private const int COMBO_IDX_EVENT_RECORD = 8;
        private const int COMBO_IDX_OPENDIALOG   = 9;
        private const int COMBO_IDX_OPENDIALOGGPS   = 10;
        private const int COMBO_IDX_OPENTALKING   = 11;

        /// <summary>
        /// Localized PTZ command names filled by ChangeLanguage in edit mode, so that a stored
        /// command name can be turned back into its position in this list.
        /// </summary>
        private ArrayList PtzCmdList = new ArrayList();

        /// <summary>
        /// Limits on UTF-8 byte counts, checked in FormCreateAction_FormClosing. The check rejects
        /// a count equal to the limit, so email text may use at most 254 bytes and message text at
        /// most 126.
        /// </summary>
        private const int MAX_EMAIL_TEXT_LENGTH = 255;
        private const int MAX_MSG_TEXT_LENGTH   = 127;

        /// <summary>
        /// The settings controls are built before InitializeComponent and before the SelectedIndex
        /// assignments below. Setting SelectedIndex fires comboBoxType_SelectedIndexChanged, which
        /// reads m_globalParam and puts these controls into panelContainer.
        /// </summary>
        public FormCreateAction(ManagerGlobalParam global, int infoType = -1, ArrayList list = null)
        {
            m_globalParam = global;
            
            m_actionPuRecord  = new UserControlActionPuRecord();
            m_actionAlertOut  = new UserControlActionAlertOut();
            m_actionSnapshot  = new UserControlActionSnapshot( m_globalParam);
            m_actionPtz       = new UserControlActionPtz(m_globalParam, this);
            m_actionSms       = new UserControlActionSms();
            m_actionEmail     = new UserControlActionEmail();
            m_actionShowMsg   = new UserControlActionShowMsg();
            m_actionEventRec  = new UserControlActionEventRec(m_globalParam);
            m_actionOpenDialog = new UserControlActionOpenDialog(m_globalParam);
            
            // init page content
            InitializeComponent();
            m_alarmActionSort = new AlarmActionSort();
            // The entries are copied into a new ArrayList, so later changes to the caller's list
            // do not reach this form. A null list leaves actionList null.
            if (null != list)
            {
                actionList = new ArrayList(list);
            }
            this.infoType = infoType;
            // For a known type, the combo box is disabled so an edited action keeps its type. The
            // default branch is taken for -1 or any value above 11; it leaves the box enabled and
            // selects the first type.
            switch (infoType)
            {                          
                case COMBO_IDX_PU_RECORD:
                    comboBoxType.Enabled = false;                
                    comboBoxType.SelectedIndex = 0;
                    break;

                case COMBO_IDX_ALERT_OUT:
                    comboBoxType.Enabled = false;
                    comboBoxType.SelectedIndex = 1;
                    break;

                case COMBO_IDX_SNAPSHOT:
                    comboBoxType.Enabled = false;
                    comboBoxType.SelectedIndex = 2;
                    break;

                case COMBO_IDX_PTZ:
                    comboBoxType.Enabled = false;
                    comboBoxType.SelectedIndex = 3;
                    break;

                case COMBO_IDX_AUDIO_OUT:
                    comboBoxType.Enabled = false;
                    comboBoxType.SelectedIndex = 4;
                    break;

                case COMBO_IDX_SMS:
                    comboBoxType.Enabled = false;
                    comboBoxType.SelectedIndex = 5;
                    break;

                case COMBO_IDX_EMAIL:
                    comboBoxType.Enabled = false;
                    comboBoxType.SelectedIndex = 6;
                    break;

                case COMBO_IDX_SHOW_MSG:
                    comboBoxType.Enabled = false;
                    comboBoxType.SelectedIndex = 7;
                    break;

                case COMBO_IDX_OPENDIALOG:
                    comboBoxType.Enabled = false;
                    comboBoxType.SelectedIndex = 9;
                    break;

                case COMBO_IDX_EVENT_RECORD:
                    comboBoxType.Enabled = false;
                    comboBoxType.SelectedIndex = 8;
                    break;


                case COMBO_IDX_OPENDIALOGGPS:
                    comboBoxType.Enabled = false;
                    comboBoxType.SelectedIndex = 10;
                    break;

                case COMBO_IDX_OPENTALKING:
                    comboBoxType.Enabled = false;
                    comboBoxType.SelectedIndex = 11;
                    break;
                default:
                    comboBoxType.SelectedIndex = 0;
                    break;
            }
        }

        /// <summary>
        /// Adds one top-level node for each PU in the session, and lets the matching helper add
        /// device nodes under it. For TREE_NODE_TYPE_PU or an unlisted kind, the PU nodes get no
        /// children. Each PU node keeps the full id in Name, and CurrentPu and buildAction read
        /// that back as the device id.
        /// </summary>
        private void getPuDeviceTree(int deviceType)
        {
            foreach (SelraRix.CuSession.Pu pu in m_globalParam.garnemexSession.PuList)
            {
                TreeNode puNode = new TreeNode();
                // Only the part after the first underscore is shown. For example, an id such as
                // "x_42_y" shows "42", and an id with no underscore is shown whole.
                string[] puidArray = pu.id.Split('_');
                string idString = string.Empty;
                if (2 > puidArray.Length)
                {
                    idString = pu.id;
                }
                else
                {
                    idString = puidArray[1];
                }

                // The "[|]" marker splits the label for treeViewTarget_DrawNode. The marker also
                // ends up in buildAction's target text, and the search matches against it.
                puNode.Text = string.Format("{0}[|]({1})", pu.Name, idString);
                puNode.Name = pu.id;
                puNode.Tag  = TREE_NODE_TYPE_PU;
                switch (deviceType)
                {
                    case TREE_NODE_TYPE_CHANNEL:
                        getChannelTree(pu, puNode);
                        break;
                    case TREE_NODE_TYPE_PTZ:
                        getPtzTree(pu, puNode);
                        break;
                    case TREE_NODE_TYPE_ALERTOUT:
                        getAlertOutDeviceTree(pu, puNode);
                        break;
                    case TREE_NODE_TYPE_VIDEO_IN:
                        getVideoInTree(pu, puNode);
                        break;
                    case TREE_NODE_TYPE_AUDIO_OUT:
                        getAudioOutTree(pu, puNode);
                        break;
                    case TREE_NODE_TYPE_GPS:
                        getGpsTree(pu, puNode);
                        break;
                    default:
                        break;
                }

                // Online PUs are inserted at the top and offline ones are appended, so online
                // devices come first. Inserting at 0 also reverses their order: online A and then
                // B show as B, A.
                if (pu.onlineStatus == true)
                {
                    puNode.SelectedImageIndex = puNode.ImageIndex = IMAGE_IDX_PU_DEVICE_ONLINE;
                    treeViewTarget.Nodes.Insert(0, puNode);
           
                }
                else
                {
                    puNode.SelectedImageIndex = puNode.ImageIndex = IMAGE_IDX_PU_DEVICE_OFFLINE;
                    treeViewTarget.Nodes.Add(puNode);
                }
            }
        }

        /// <summary>
        /// Only asks the SDK for the online user list and reports a failure. The user nodes are
        /// added by onGetOnlineCuUsrList when that list is passed to this form.
        /// </summary>
        private void getCuTree()
        {
            if(!BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuGetOnlineUserList(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session)))
            {
                CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "获取在线用户列表失败"), MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Adds one node per audio output, index 0 to DeviceCount-1. The label ends in "(0)", "(1)"
        /// and so on, unless there is exactly one output. Name holds the index as text, which
        /// buildAction and CurrentDeviceIdx parse back. The icon follows the PU's online state, not
        /// a per-device state.
        /// </summary>
        private void getAudioOutTree(SelraRix.CuSession.Pu pu, TreeNode puNode)
        {
            for (int i = 0; i < pu.audioOut.DeviceCount; i++)
            {

                int puAudioOutCount = i;//得到的device count不是真正的设备个数
                TreeNode audioOutNode = new TreeNode( SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "音频输出设备") + "(" + puAudioOutCount.ToString() + ")");
                if (pu.audioOut.DeviceCount == 1)
                {
                    audioOutNode.Text = SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "音频输出设备");
                }
                audioOutNode.Name = i.ToString();
                audioOutNode.Tag = TREE_NODE_TYPE_AUDIO_OUT;
                if (pu.onlineStatus == true)
                {
                    audioOutNode.SelectedImageIndex = audioOutNode.ImageIndex = IMAGE_IDX_AUDIOIN_ONLINE;

                }
                else
                {
                    audioOutNode.SelectedImageIndex = audioOutNode.ImageIndex = IMAGE_IDX_AUDIOIN_OFFLINE;

                }
                puNode.Nodes.Add(audioOutNode);
            }
        }

        /// <summary>
        /// Same shape as getAudioOutTree, for video inputs. These nodes are the targets of the
        /// snapshot type.
        /// </summary>
        private void getVideoInTree(SelraRix.CuSession.Pu pu, TreeNode puNode)
        {
            for (int i = 0; i < pu.videoIn.DeviceCount; i++)
            {
                int puVideoinCount = i;//得到的device count不是真正的设备个数
                TreeNode videoInNode = new TreeNode(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "视频输入设备") + "(" + puVideoinCount.ToString() + ")");
                if (pu.videoIn.DeviceCount == 1)
                {
                    videoInNode.Text = SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "视频输入设备");
                }
                videoInNode.Name = i.ToString();
                videoInNode.Tag = TREE_NODE_TYPE_VIDEO_IN;
                if (pu.onlineStatus == true)
                {
                    videoInNode.SelectedImageIndex = videoInNode.ImageIndex = IMAGE_IDX_VIDEOIN_ONLINE;

                }
                else
                {
                    videoInNode.SelectedImageIndex = videoInNode.ImageIndex = IMAGE_IDX_VIDEOIN_OFFLINE;
                }
                puNode.Nodes.Add(videoInNode);
            }
        }

        /// <summary>
        /// Lists only channels flagged as sound/video, so a PU with none gets no children. Name
        /// holds channelNo rather than the loop position: a channel numbered 3 gives iIndex 3 even
        /// when it is listed first.
        /// </summary>
        private void getChannelTree(SelraRix.CuSession.Pu pu, TreeNode puNode)
        {             
            foreach (SelraRix.CuSession.Channel ch in pu.channel.deviceInfo)
            {
                if (ch.isSoundVideoChannel == true)
                {
                    TreeNode channelNode = new TreeNode(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "通道") + "(" + ch.channelName + ")");
                    channelNode.Name = ch.channelNo.ToString();
                    channelNode.Tag = TREE_NODE_TYPE_CHANNEL;

                    if (pu.onlineStatus == true)
                    {
                        channelNode.SelectedImageIndex = channelNode.ImageIndex = IMAGE_IDX_CHANNEL_ONLINE;

                    }
                    else
                    {
                        channelNode.SelectedImageIndex = channelNode.ImageIndex = IMAGE_IDX_CHANNEL_OFFLINE;
                    }
                    puNode.Nodes.Add(channelNode);
                }
            }          
        }

        /// <summary>
        /// Same filtering as getChannelTree, for GPS channels, labelled with the bare channel name.
        /// The open-GPS action reads channelNo back from Name.
        /// </summary>
        private void getGpsTree(SelraRix.CuSession.Pu pu, TreeNode puNode)
        {            
            foreach (SelraRix.CuSession.Channel ch in pu.channel.deviceInfo)
            {

                if (ch.isGpsChannel == true)
                {
                    TreeNode channelNode = new TreeNode(ch.channelName);
                    channelNode.Name = ch.channelNo.ToString();
                    channelNode.Tag = TREE_NODE_TYPE_GPS;

                    if (pu.onlineStatus == true)
                    {
                        channelNode.SelectedImageIndex = channelNode.ImageIndex = IMAGE_IDX_GPS_ONLINE;

                    }
                    else
                    {
                        channelNode.SelectedImageIndex = channelNode.ImageIndex = IMAGE_IDX_GPS_OFFLINE;
                    }
                    puNode.Nodes.Add(channelNode);
                }
            }
        }

        /// <summary>
        /// Labels are "PTZ(0)", "PTZ(1)" and so on, or plain "PTZ" when the PU reports a single
        /// unit. The index in Name is the value m_actionPtz receives back through onGetPtzInfo.
        /// </summary>
        private void getPtzTree(SelraRix.CuSession.Pu pu, TreeNode puNode)
        {            
            for (int i = 0; i < pu.ptzInfo.DeviceCount; i++)
            {
                TreeNode ptzNode = new TreeNode("PTZ(" + i.ToString() + ")");
                if (pu.ptzInfo.DeviceCount == 1)
                {
                    ptzNode.Text = "PTZ";
                }
                ptzNode.Name = i.ToString();
                ptzNode.Tag = TREE_NODE_TYPE_PTZ;
                if (pu.onlineStatus == true)
                {
                    ptzNode.SelectedImageIndex = ptzNode.ImageIndex = IMAGE_IDX_PTZ_ONLINE;

                }
                else
                {
                    ptzNode.SelectedImageIndex = ptzNode.ImageIndex = IMAGE_IDX_PTZ_OFFLINE;
                }
                puNode.Nodes.Add(ptzNode);
            }
        }

        /// <summary>
        /// Same shape as getAudioOutTree, for alarm outputs. buildAction takes iIndex from Name and
        /// the PU id through CurrentPu.
        /// </summary>
        private void getAlertOutDeviceTree(SelraRix.CuSession.Pu pu, TreeNode puNode)
        {           
            for (int i = 0; i <pu.alertOut.DeviceCount; i++)
            {
                int puAlertOutCount = i; //得到的device count不是真正的设备个数
                TreeNode alertOutNode = new TreeNode(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "报警输出设备") + "(" + puAlertOutCount.ToString() + ")");
                if (pu.alertOut.DeviceCount == 1)
                {
                    alertOutNode.Text = SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "报警输出设备");
                }
                alertOutNode.Name = i.ToString();
                alertOutNode.Tag = TREE_NODE_TYPE_ALERTOUT;
                if (pu.onlineStatus == true)
                {
                    alertOutNode.SelectedImageIndex = alertOutNode.ImageIndex = IMAGE_IDX_ALERTOUT_ONLINE;

                }
                else
                {
                    alertOutNode.SelectedImageIndex = alertOutNode.ImageIndex = IMAGE_IDX_ALERTOUT_OFFLINE;

                }
                puNode.Nodes.Add(alertOutNode);
            }
        }
        /// <summary>
        /// Every type change throws away the tree and the panel and rebuilds both, so a selection
        /// made for the previous type is lost. The email type builds no tree at all, which is why
        /// buildAction accepts an empty selection only for email.
        /// </summary>
        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            panelContainer.Controls.Clear();
            treeViewTarget.Nodes.Clear();
            switch (comboBoxType.SelectedIndex)
            {
                case COMBO_IDX_PU_RECORD:
                    getPuDeviceTree(TREE_NODE_TYPE_CHANNEL);
                    resizeAndShowContainerPanel(m_actionPuRecord);
                    break;

                case COMBO_IDX_ALERT_OUT:
                    getPuDeviceTree(TREE_NODE_TYPE_ALERTOUT);
                    resizeAndShowContainerPanel(m_actionAlertOut);
                    break;

                case COMBO_IDX_SNAPSHOT:
                    getPuDeviceTree(TREE_NODE_TYPE_VIDEO_IN);
                    resizeAndShowContainerPanel(m_actionSnapshot);
                    break;

                case COMBO_IDX_PTZ:
                    getPuDeviceTree(TREE_NODE_TYPE_PTZ);
                    resizeAndShowContainerPanel(m_actionPtz);
                    break;

                case COMBO_IDX_AUDIO_OUT:
                    getPuDeviceTree(TREE_NODE_TYPE_AUDIO_OUT);
                    // Audio output has no settings control, so passing null shrinks the panel to
                    // zero height and gives the space to the tree.
                    resizeAndShowContainerPanel(null);
                    break;

                case COMBO_IDX_SMS:
                    getPuDeviceTree(TREE_NODE_TYPE_PU);
                    resizeAndShowContainerPanel(m_actionSms);
                    break;

                case COMBO_IDX_EMAIL:
                    resizeAndShowContainerPanel(m_actionEmail);
                    break;

                case COMBO_IDX_SHOW_MSG:
                    getPuDeviceTree(TREE_NODE_TYPE_PU);
                    // The message type also offers online users. Their nodes arrive later through
                    // onGetOnlineCuUsrList and are inserted above the PU nodes.
                    getCuTree();
                    resizeAndShowContainerPanel(m_actionShowMsg);
                    break;

                case COMBO_IDX_EVENT_RECORD:
                    getPuDeviceTree(TREE_NODE_TYPE_CHANNEL);
                    resizeAndShowContainerPanel(m_actionEventRec);
                    break;

                case COMBO_IDX_OPENDIALOG:
                    getPuDeviceTree(TREE_NODE_TYPE_CHANNEL);
                    // The three open-dialog types share one control, and these calls choose which
                    // of its fields apply: both fields for channel sessions, save-data only for
                    // GPS, and neither for talking.
                    m_actionOpenDialog.IsVisibleSaveData(true);
                    m_actionOpenDialog.IsVisibleChannelDirection(true);
                    resizeAndShowContainerPanel(m_actionOpenDialog);
                    break;

                case COMBO_IDX_OPENDIALOGGPS:
                    getPuDeviceTree(TREE_NODE_TYPE_GPS);
                    m_actionOpenDialog.IsVisibleSaveData(true);
                    m_actionOpenDialog.IsVisibleChannelDirection(false);
                    resizeAndShowContainerPanel(m_actionOpenDialog);
                    break;

                case COMBO_IDX_OPENTALKING:
                    getPuDeviceTree(TREE_NODE_TYPE_PU);
                    m_actionOpenDialog.IsVisibleSaveData(false);
                    m_actionOpenDialog.IsVisibleChannelDirection(false);
                    resizeAndShowContainerPanel(m_actionOpenDialog);
                    break;
                // Any other index, including -1 when nothing is selected, gives an empty tree and
                // a zero-height panel.
                default:
                    resizeAndShowContainerPanel(null);
                    break;
            }
        }

        /// <summary>
        /// Finds the PU behind the selection: a PU node itself, or the parent of a node that sits
        /// directly under a PU. A CU node or no selection gives null. The lookup uses the node's
        /// Name, which is the full PU id, in the default session.
        /// </summary>
        public SelraRix.CuSession.Pu CurrentPu
        {
            get
            {
                if (treeViewTarget.SelectedNode == null)
                {
                    return null;
                }
                TreeNode parentNode = null;
                // Every node built in this class carries an int Tag, so this unboxing cast holds
                // for them.
                int nodeTag = (int)treeViewTarget.SelectedNode.Tag;

                if (TREE_NODE_TYPE_PU != nodeTag)
                {
                    if (null != treeViewTarget.SelectedNode.Parent)
                    {
                        int parentNodeTag = (int)treeViewTarget.SelectedNode.Parent.Tag;
                        if (TREE_NODE_TYPE_PU == parentNodeTag)
                        {
                            parentNode = treeViewTarget.SelectedNode.Parent;
                        }
                    } 
                }
                else
                {
                    parentNode = treeViewTarget.SelectedNode;
                }
                if (null == parentNode)
                {
                    return null;
                }
                return m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, parentNode.Name);
            }
        }

        /// <summary>
        /// Device index of a node directly under a PU, read from its Name; for example, the
        /// "PTZ(1)" node gives 1. A top-level node, no selection, or a name that does not parse
        /// gives -1.
        /// </summary>
        public int CurrentDeviceIdx
        {
            get
            {
                if ((treeViewTarget.SelectedNode == null) || (treeViewTarget.SelectedNode.Parent == null) || (int)treeViewTarget.SelectedNode.Parent.Tag != TREE_NODE_TYPE_PU)
                {
                    return -1; //invalid value
                }
                else
                {
                    try
                    {
                        // Device node names are positions or channel numbers, so the parse
                        // succeeds for them. A failure returns -1 instead of throwing.
                        return int.Parse(treeViewTarget.SelectedNode.Name);
                    }
                    catch (Exception)
                    {
                        return -1;
                    }
                }
            }
        }

        /// <summary>
        /// Sizes panelContainer to the control's height and lays the tree out below it. With the
        /// designer layout, the panel at Y 114 and a control 137 high put the tree at 114+137+5 =
        /// 256. With buttonOk at Y 634, the tree height becomes 634-256-5 = 373.
        /// </summary>
        private void resizeAndShowContainerPanel(Control control)
        {
            if (control == null)
            {
                panelContainer.Height = 0;
            }
            else
            {
                panelContainer.Height = control.Height;
            }

            treeViewTarget.Location = new Point(panelContainer.Location.X, panelContainer.Location.Y + panelContainer.Height + 5);
            treeViewTarget.Height = buttonOk.Location.Y - treeViewTarget.Location.Y - 5;

            // Added after the layout. The only caller clears panelContainer first, so at most one
            // settings control is shown at a time.
            panelContainer.Controls.Add(control);
        }


        /// <summary>
        /// True when the selected node has the requested kind in the place that kind belongs: top
        /// level for PU and CU, directly under a PU node for device kinds. A PU node tested against
        /// TREE_NODE_TYPE_CHANNEL gives false, and so does a channel node tested against
        /// TREE_NODE_TYPE_PU.
        /// </summary>
        private bool puDeviceNodeTypeSelected(int type)
        {
            if (treeViewTarget.SelectedNode == null)
            {
                return false;
            }
            if (null == treeViewTarget.SelectedNode.Parent)
            {
                if (TREE_NODE_TYPE_CU == type || TREE_NODE_TYPE_PU == type)
                {
                    if ((int)treeViewTarget.SelectedNode.Tag == type)
                    {
                        return true;
                    }
                }
                return false;
            }
            if ((int)treeViewTarget.SelectedNode.Tag != type || (int)treeViewTarget.SelectedNode.Parent.Tag != TREE_NODE_TYPE_PU)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Null whenever buildAction rejects the selection or the entered data, so callers must
        /// check the result before using it.
        /// </summary>
        public SelraRix.AlarmEventAction.AlarmAction Action
        {
            get
            {
                // Under Mono the tree loses its selection once the closed dialog's handle is gone, so the action
                // built when OK closed the dialog is kept and returned afterwards.
                return m_closedAction != null ? m_closedAction : buildAction();
            }
        }

        /// <summary>
        /// Set at the end of FormCreateAction_FormClosing for an OK close. Once set, Action returns
        /// it instead of building a new action.
        /// </summary>
        private SelraRix.AlarmEventAction.AlarmAction m_closedAction;

        /// <summary>
        /// Builds the action from the current type, the selection and the settings control. It
        /// first sets the target text and the count, delay and interval shared by every type. Each
        /// case then checks the node kind and stores a type-specific struct in action.action and a
        /// readable summary in action.others. A failed check returns null; the event-record and
        /// open-dialog cases show a message box first.
        /// </summary>
        private SelraRix.AlarmEventAction.AlarmAction buildAction()
        {
            {
                SelraRix.AlarmEventAction.AlarmAction action = new SelraRix.AlarmEventAction.AlarmAction();

                if (treeViewTarget.SelectedNode != null)
                {
                    // A device node gets its PU's label in front. For example, a PTZ under
                    // "Cam1[|](42)" gives "Cam1[|](42) PTZ". Top-level nodes use only their own
                    // label.
                    if (treeViewTarget.SelectedNode.Parent != null && (int)treeViewTarget.SelectedNode.Parent.Tag == TREE_NODE_TYPE_PU)
                    {
                        action.target = treeViewTarget.SelectedNode.Parent.Text + " " + treeViewTarget.SelectedNode.Text;
                    }
                    else
                    {
                        action.target = treeViewTarget.SelectedNode.Text;
                    }
                }
                else
                {
                    // Only the email type builds no tree, so it falls back to the default session
                    // name as its target. Every other type needs a selection.
                    if (comboBoxType.SelectedIndex == COMBO_IDX_EMAIL)
                    {
                        action.target = m_globalParam.garnemexSession.DefaultSessionName;
                    }
                    else
                    {
                        return null;
                    }
                }

                // NumericUpDown values are decimals. The designer ranges (1 to 1000 for count, 0
                // to 60000 for delay and interval) fit in an int.
                action.iCount = (int)numericUpDownTimes.Value;
                action.iDelay = (int)numericUpDownDelay.Value;
                action.iInterval = (int)numericUpDownInterval.Value;
                int actionIdx = comboBoxType.SelectedIndex;
                switch (actionIdx)
                {
                    case COMBO_IDX_PU_RECORD:
                        // The target must be a channel node. szID comes from the parent PU's Name
                        // and iIndex from the channel number in the node's Name.
                        if (false == puDeviceNodeTypeSelected(TREE_NODE_TYPE_CHANNEL))
                        {
                            return null;
                        }
                        action.actionType   = 0x1000;
                        action.type         = SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "录像");
                        GARNEMEX_Event_Action_PURecord puRecord  = new GARNEMEX_Event_Action_PURecord();
                        puRecord.szID        = treeViewTarget.SelectedNode.Parent.Name;
                        puRecord.iIndex      = int.Parse(treeViewTarget.SelectedNode.Name);                      
                        puRecord.iPostRecord =  m_actionPuRecord.AfterAlarmRecordSecond;
                        puRecord.iPreRecord  =  m_actionPuRecord.PreAlarmRecordSecond;
                        action.action        = puRecord;
                        action.others        = MultiLanguage.ConvertString("UserControlActionPuRecord", "PreAlarmRecordTime", "报警预录时间长度:") + puRecord.iPreRecord.ToString() + "\n"
                            + MultiLanguage.ConvertString("UserControlActionPuRecord", "label2.Ct", "报警后延录时间长度:") + puRecord.iPostRecord.ToString();
                        
                        break;

                    case COMBO_IDX_ALERT_OUT:
                        if (false == puDeviceNodeTypeSelected(TREE_NODE_TYPE_ALERTOUT))
                        {
                            return null;
                        }
                        action.actionType = 0x1001;
                        action.type = SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "报警输出");
                        GARNEMEX_Event_Action_AlertOut alertOut = new GARNEMEX_Event_Action_AlertOut();
                        alertOut.bAction    = m_actionAlertOut.DeviceOpen ? 0: 1;
                        alertOut.iIndex    = int.Parse(treeViewTarget.SelectedNode.Name);
                        // The PU id is taken through CurrentPu, which returns the parent of the
                        // selected alert-out node. An empty id rejects the action.
                        if (CurrentPu.id.Length <= 0)
                        {
                            return null;
                        }
                        alertOut.szID  = CurrentPu.id;
                        action.action       = alertOut;
                        action.others       = MultiLanguage.ConvertString("UserControlActionAlertOut", "AlarmOutDevice",  "报警输出设备:" )+ (m_actionAlertOut.DeviceOpen ? "打开" : "关闭");
                        
                        break;
                    case COMBO_IDX_SNAPSHOT:
                        if (false == puDeviceNodeTypeSelected(TREE_NODE_TYPE_VIDEO_IN))
                        {
                            return null;
                        }
                        action.actionType = 0x1002;
                        action.type = SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "抓拍");
                        GARNEMEX_Event_Action_Snapshot snapshot = new GARNEMEX_Event_Action_Snapshot();
                        snapshot.bAttach    = m_actionSnapshot.SendAttach ? 1: 0;
                        snapshot.szID      = treeViewTarget.SelectedNode.Parent.Name;
                        snapshot.iIndex    = int.Parse(treeViewTarget.SelectedNode.Name);
                        snapshot.iDuration  = m_actionSnapshot.DuringTime;
                        snapshot.bLocal     = m_actionSnapshot.LocalSave ? 1 : 0;
                        snapshot.bUpload    = m_actionSnapshot.Upload2Nru ? 1 : 0;
                        snapshot.bEmail     = m_actionSnapshot.SendEmail ? 1 : 0;
                        snapshot.szNRUID    = m_actionSnapshot.UploadNru.id;
                        snapshot.bAttach    = m_actionSnapshot.SendAttach ? 1 : 0;

                        // The mail fields are filled only when email sending is on; otherwise they
                        // are left unset.
                        if (m_actionSnapshot.SendEmail)
                        {
                            snapshot.stEmail.szReceiverAddr =  m_actionSnapshot.EmailAddr;
                            snapshot.stEmail.sCcAddr        =  m_actionSnapshot.Copy2Addr;
                            snapshot.stEmail.sBccAddr       =  m_actionSnapshot.SilentCopy2Addr;
                            snapshot.stEmail.szTitle        =  m_actionSnapshot.EmailText;
                        }
                                                
                        action.action = snapshot;

                        action.others = MultiLanguage.ConvertString("UserControlActionSnapshot", "KeepTime", "持续时间:") + snapshot.iDuration.ToString() 
                            + "  " + MultiLanguage.ConvertString("UserControlActionSnapshot", "checkBoxLocalSave.Ct", "本地存储抓拍图片") 
                            + ":" + (m_actionSnapshot.LocalSave ? "是" : "否") + "\n" 
                            + MultiLanguage.ConvertString("UserControlActionSnapshot", "checkBoxUpload.Ct", "上传抓拍图片") + ":" 
                            + (m_actionSnapshot.Upload2Nru ? "是" : "否") + "  " + MultiLanguage.ConvertString("UserControlActionSnapshot", "checkBoxSendEmail.Ct", "发送Email") + ":" + (m_actionSnapshot.SendEmail ? "是" : "否")
                            + "\n" + MultiLanguage.ConvertString("UserControlActionSnapshot", "checkBoxEmailAttach.Ct", "图片作为附件") + ":" + (m_actionSnapshot.SendAttach ? "是" : "否");
                        // The same condition controls the summary, so others gains four mail lines
                        // only when email is on.
                        if (m_actionSnapshot.SendEmail)
                        {
                            action.others += "\n" + MultiLanguage.ConvertString("UserControlActionSnapshot", "label3.Ct", "发送到:") + m_actionSnapshot.EmailAddr
                            + "\n" + MultiLanguage.ConvertString("UserControlActionSnapshot", "label4.Ct:", "抄送到:") + m_actionSnapshot.Copy2Addr
                            + "\n" + MultiLanguage.ConvertString("UserControlActionSnapshot", "label5.Ct", "暗送到:") + m_actionSnapshot.SilentCopy2Addr
                            + "\n" + MultiLanguage.ConvertString("UserControlActionSnapshot", "label6.Ct", "邮件正文:") + m_actionSnapshot.EmailText;
                        }
                        break;

                    case COMBO_IDX_PTZ:
                        if (false == puDeviceNodeTypeSelected(TREE_NODE_TYPE_PTZ))
                        {
                            return null;
                        }
                        action.actionType = 0x1003;
                        action.type = SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "移动云台");
                        GARNEMEX_Event_Action_PTZ ptz = new GARNEMEX_Event_Action_PTZ();
                        ptz.szID    = treeViewTarget.SelectedNode.Parent.Name;
                        ptz.iIndex    = int.Parse(treeViewTarget.SelectedNode.Name);
                        ptz.iCommand = m_actionPtz.PTZCommand;
                        ptz.iParam  = m_actionPtz.PresetNumber;
                        action.action = ptz;
                         string partName = "";
                         // iCommand is the command code from m_actionPtz. This switch only picks a
                         // display name for others, and any code not listed gets a fixed fallback
                         // label.
                         switch (ptz.iCommand)
                         {
                             //zoom in
                             case 8:
                                 partName = MultiLanguage.ConvertString("UserControlActionPtz", "放大", "放大");
                                 break;
                             //zoom out
                             case 9:
                                 partName = MultiLanguage.ConvertString("UserControlActionPtz", "缩小", "缩小");
                                 break;
                                 //foucs far
                             case 11:
                                 partName = MultiLanguage.ConvertString("UserControlActionPtz", "焦距调远", "焦距调远");
                                 break;
                                 //focus near
                             case 10:
                                 partName = MultiLanguage.ConvertString("UserControlActionPtz", "焦距调近", "焦距调近");
                                 break;
                             case 14:
                                 partName = MultiLanguage.ConvertString("UserControlActionPtz", "转到预置点", "转到预置点");
                                 break;
                             case 18:// cruise start
                                 partName = MultiLanguage.ConvertString("UserControlActionPtz", "启动巡航", "启动巡航");
                                 break;
                             case 19:// cruise stop
                                 partName = MultiLanguage.ConvertString("UserControlActionPtz", "停止巡航", "停止巡航");
                                 break;
                             default:
                                 partName = "错误";
                                 break;
                         }
                        action.others = MultiLanguage.ConvertString("UserControlActionPtz", "PtzOperate", "云台操作:") + partName + "  " + MultiLanguage.ConvertString("UserControlActionPtz", "PrePositionInfo", "预置点信息:") + ptz.iParam.ToString();
                        break;
                    case COMBO_IDX_AUDIO_OUT:
                        if (false == puDeviceNodeTypeSelected(TREE_NODE_TYPE_AUDIO_OUT))
                        {
                            return null;
                        }
                        // Playing the alert sound carries only the PU id and the output index, and
                        // sets no others text.
                        action.actionType = 0x1004;
                        action.type = SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "播放报警声音");
                        // parameter
                        GARNEMEX_Event_Action_AudioOut audioOut = new GARNEMEX_Event_Action_AudioOut();                        

                        audioOut.szID     = treeViewTarget.SelectedNode.Parent.Name;
                        audioOut.iIndex   = int.Parse(treeViewTarget.SelectedNode.Name);
                        action.action = audioOut;
                        break;


                    // SMS targets a top-level PU node, so szID is the node's own Name rather than
                    // its parent's.
                    case COMBO_IDX_SMS:
                        if (false == puDeviceNodeTypeSelected(TREE_NODE_TYPE_PU))
                        {
                            return null;
                        }
                        action.actionType = 0x1005;
                        action.type = SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "发送手机短信");
                        GARNEMEX_Event_Action_SMS sms = new GARNEMEX_Event_Action_SMS();
                        sms.szID     = treeViewTarget.SelectedNode.Name;
                        sms.szCardNum = m_actionSms.PhoneNumber;
                        action.action = sms;
                        action.others = MultiLanguage.ConvertString("UserControlActionSms", "CardID", "卡号:") + sms.szCardNum.ToString();
                        break;

                    // Email checks no selection. Its target was already set from the default
                    // session name above.
                    case COMBO_IDX_EMAIL:
                        action.actionType = 0x3000;
                        action.type = SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "发送电子邮件");
                        // parameter
                        GARNEMEX_Event_Action_Email email = new GARNEMEX_Event_Action_Email();
                        email.szReceiverAddr = m_actionEmail.EmailAddr;
                        email.sCcAddr   = m_actionEmail.Copy2Addr;
                        email.sBccAddr   = m_actionEmail.SlientCopy2Addr;
                        email.szTitle       = m_actionEmail.EmailText;

                        action.action = email;
                        action.others = MultiLanguage.ConvertString("UserControlActionSnapshot", "SendTo", "发送到:") + m_actionEmail.EmailAddr.ToString()
                            + "\n" + MultiLanguage.ConvertString("UserControlActionSnapshot", "SendToAlso", "抄送到:") + m_actionEmail.Copy2Addr.ToString()
                            + "\n" + MultiLanguage.ConvertString("UserControlActionSnapshot", "SendToHidly", "暗送到:") + m_actionEmail.SlientCopy2Addr.ToString()
                            + "\n" + MultiLanguage.ConvertString("UserControlActionSnapshot", "MailContext", "邮件正文:") + m_actionEmail.EmailText.ToString();

                        break;

                    // A text message may go to a user node or a PU node. Both are top-level, and
                    // szID is the node's Name: a user id for CU nodes, a PU id for PU nodes.
                    case COMBO_IDX_SHOW_MSG:
                        if (false == puDeviceNodeTypeSelected(TREE_NODE_TYPE_CU))
                        {
                            if (false == puDeviceNodeTypeSelected(TREE_NODE_TYPE_PU))
                            {                                
                                return null;
                            }
                        }
                        action.actionType = 0x0001;
                        action.type = SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "发送文字消息");
                        // parameter
                        GARNEMEX_Event_Action_ShowMsg showMsg = new GARNEMEX_Event_Action_ShowMsg();
                        // Sound is cast to int for bSoundAlert. The same value is turned into
                        // display text for others through alarmEventAction.
                        showMsg.bSoundAlert = (int)m_actionShowMsg.Sound;
                        showMsg.szID      = treeViewTarget.SelectedNode.Name;
                        showMsg.szText    = m_actionShowMsg.MsgText;

                        action.action = showMsg;
                        action.others = MultiLanguage.ConvertString("UserControlActionShowMsg", "label1.Ct", "文字内容:") +  m_actionShowMsg.MsgText.ToString()
                            + "\n" + MultiLanguage.ConvertString("UserControlActionShowMsg", "strPromptType", "提示类型") + ":" + m_globalParam.alarmEventAction.GetSoundAlertTypeText(m_actionShowMsg.Sound);
                        break;

                    case COMBO_IDX_EVENT_RECORD:
                        if (false == puDeviceNodeTypeSelected(TREE_NODE_TYPE_CHANNEL))
                        {
                            return null;
                        }
                        // Without a chosen file server the action cannot be built, so the user is
                        // told and null is returned.
                        if (null == m_actionEventRec.Nru)
                        {
                            CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("UserControlActionEventRec", "strNoFileServer", "没有可用的文件服务器"), MessageBoxIcon.Information, MessageBoxButtons.OK);
                            return null;
                        }
                        action.actionType = 0x4000;
                        action.type = MultiLanguage.ConvertString2("SHOW_BOX_MSG", "平台录像");
                        GARNEMEX_Event_Action_EventRecord eventRecord = new GARNEMEX_Event_Action_EventRecord();
                        eventRecord.szPUID = treeViewTarget.SelectedNode.Parent.Name;
                        eventRecord.iIndex = int.Parse(treeViewTarget.SelectedNode.Name);
                        eventRecord.szNRUID  = m_actionEventRec.Nru.id;
                        eventRecord.iFileLen = m_actionEventRec.RecordLength;
                        action.action = eventRecord;
                        action.others = MultiLanguage.ConvertString("UserControlActionEventRec", "FileServer", "文件服务器:") +
                                        m_actionEventRec.Nru.id.ToString() +"\n"+
                                        MultiLanguage.ConvertString("UserControlActionEventRec", "RecordTime", "录像时间长度:") +
                                        m_actionEventRec.RecordLength;
                        break;

                    case COMBO_IDX_OPENDIALOG:
                        if (false == puDeviceNodeTypeSelected(TREE_NODE_TYPE_CHANNEL))
                        {
                            return null;
                        }
                        action.actionType = 0x5000;
                        action.type = MultiLanguage.ConvertString2("SHOW_BOX_MSG", "打开会话");

                        GARNEMEX_Event_Action_OpenDialog dialog = new GARNEMEX_Event_Action_OpenDialog();
                        // A user id is required for all three open-dialog variants. A null or
                        // empty id shows a message and returns null.
                        if ((null == m_actionOpenDialog.szUserID) || ("" == m_actionOpenDialog.szUserID))
                        {
                            CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("FormCreateAction", "strUserIdNotNull", "用户ID不能为空"), MessageBoxIcon.Information, MessageBoxButtons.OK);
                            return null;
                        }
                        dialog.szUserID = m_actionOpenDialog.szUserID;
                        dialog.szID = treeViewTarget.SelectedNode.Parent.Name;
                        dialog.iChannelIndex = int.Parse(treeViewTarget.SelectedNode.Name);
                        dialog.bRecord = m_actionOpenDialog.bSaveData ? 1 : 0;
                        dialog.iStreamIndex = -1;
                        // The channel is looked up by PU id and channel number to learn which
                        // directions it offers. An unknown channel rejects the action.
                        SelraRix.CuSession.Channel openChannel = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSessionName, dialog.szID, dialog.iChannelIndex);
                        if (null == openChannel)
                        {
                            return null;
                        }
                        // The direction value starts at 0 and gains audio-receive and
                        // video-receive when the channel offers them. It is then ANDed with the
                        // directions chosen in m_actionOpenDialog, so only directions that are
                        // both offered and chosen remain.
                        dialog.iAVStreamDir = 0;
                        if(openChannel.avDirection.audioRecv)                        
                        {
                            dialog.iAVStreamDir += (int)GARNEMEX_AV_STREAM_DIR.GARNEMEX_AVSTREAM_DIR_AUDIO_RECV;
                        }
                        if (openChannel.avDirection.videoRecv)
                        {
                            dialog.iAVStreamDir += (int)GARNEMEX_AV_STREAM_DIR.GARNEMEX_AVSTREAM_DIR_VIDEO_RECV;
                        }
                        dialog.iAVStreamDir = dialog.iAVStreamDir & m_actionOpenDialog.AVStreamDir;
                        action.action = dialog;

                        action.others = MultiLanguage.ConvertString("UserControlActionOpenDialog", "UserID", "用户ID:") +
                                        m_actionOpenDialog.szUserID.ToString() + "\n" +
                                        MultiLanguage.ConvertString("UserControlActionOpenDialog", "IsSaveDialogDate", "是否保存会话数据") + ":" +
                                        (m_actionOpenDialog.bSaveData ? "是" : "否");
                        break;

                    // The GPS variant asks only for data receive. Unlike the channel variant, its
                    // value is not masked with the control's AVStreamDir.
                    case COMBO_IDX_OPENDIALOGGPS:
                        if (false == puDeviceNodeTypeSelected(TREE_NODE_TYPE_GPS))
                        {
                            return null;
                        }
                        action.actionType = 0x5000;
                        action.type = MultiLanguage.ConvertString2("SHOW_BOX_MSG", "打开GPS");

                        GARNEMEX_Event_Action_OpenDialog dialogGPS = new GARNEMEX_Event_Action_OpenDialog();
                        if ((null == m_actionOpenDialog.szUserID) || ("" == m_actionOpenDialog.szUserID))
                        {
                            CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("FormCreateAction", "strUserIdNotNull", "用户ID不能为空"), MessageBoxIcon.Information, MessageBoxButtons.OK);
                            return null;
                        }
                        dialogGPS.szUserID = m_actionOpenDialog.szUserID;
                        dialogGPS.szID = treeViewTarget.SelectedNode.Parent.Name;
                        dialogGPS.iChannelIndex = int.Parse(treeViewTarget.SelectedNode.Name);
                        dialogGPS.bRecord = m_actionOpenDialog.bSaveData ? 1 : 0;
                        dialogGPS.iStreamIndex = -1;
                        SelraRix.CuSession.Channel openGpsChannel = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSessionName, dialogGPS.szID, dialogGPS.iChannelIndex);
                        if (null == openGpsChannel)
                        {
                            return null;
                        }
                        dialogGPS.iAVStreamDir = 0;
                        if (openGpsChannel.avDirection.dataRecv)
                        {
                            dialogGPS.iAVStreamDir += (int)GARNEMEX_AV_STREAM_DIR.GARNEMEX_AVSTREAM_DIR_DATA_RECV;
                        }
                        action.action = dialogGPS;

                        action.others = MultiLanguage.ConvertString("UserControlActionOpenDialog", "UserID:", "用户ID:") +
                                        m_actionOpenDialog.szUserID + "\n" +
                                        MultiLanguage.ConvertString("UserControlActionOpenDialog", "IsSaveDialogDate", "是否保存会话数据") + ":" +
                                        (m_actionOpenDialog.bSaveData ? "是" : "否");
                        break;

                    // Talking targets a whole PU. szID is the PU node's Name, and the channel
                    // comes from the PU's speakChannel rather than from the tree. A PU that is not
                    // found, or has no speak channel, rejects the action.
                    case COMBO_IDX_OPENTALKING:
                        if (false == puDeviceNodeTypeSelected(TREE_NODE_TYPE_PU))
                        {
                            return null;
                        }
                        action.actionType = 0x5000;
                        action.type = MultiLanguage.ConvertString2("SHOW_BOX_MSG", "打开对讲");

                        GARNEMEX_Event_Action_OpenDialog dialogTalking = new GARNEMEX_Event_Action_OpenDialog();
                        if ((null == m_actionOpenDialog.szUserID) || ("" == m_actionOpenDialog.szUserID))
                        {
                            CuToInterface.showWinMsgBox(MultiLanguage.ConvertString("FormCreateAction", "strUserIdNotNull", "用户ID不能为空"), MessageBoxIcon.Information, MessageBoxButtons.OK);
                            return null;
                        }
                        dialogTalking.szUserID = m_actionOpenDialog.szUserID;
                        dialogTalking.szID = treeViewTarget.SelectedNode.Name;
                        dialogTalking.bRecord = 0;
                        dialogTalking.iStreamIndex = -1;

                        SelraRix.CuSession.Channel talkChannel = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSessionName, dialogTalking.szID, dialogTalking.iChannelIndex);

                        SelraRix.CuSession.Pu pu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, dialogTalking.szID);
                        if (null == pu)
                        {
                            return null;
                        }
                        if (null == pu.speakChannel)
                        {
                            return null;
                        }

                        // Directions come from the speak channel: audio receive and audio send are
                        // each added when the channel offers them.
                        dialogTalking.iAVStreamDir = 0;
                        if (pu.speakChannel.avDirection.audioRecv)
                        {
                            dialogTalking.iAVStreamDir += (int)GARNEMEX_AV_STREAM_DIR.GARNEMEX_AVSTREAM_DIR_AUDIO_RECV;
                        }
                        if (pu.speakChannel.avDirection.audioSnd)
                        {
                            dialogTalking.iAVStreamDir += (int)GARNEMEX_AV_STREAM_DIR.GARNEMEX_AVSTREAM_DIR_AUDIO_SEND;
                        }
                        // The channel index comes from the speak channel's number, not from any
                        // tree node.
                        dialogTalking.iChannelIndex = pu.speakChannel.channelNo;
                        action.action = dialogTalking;
                        action.others = MultiLanguage.ConvertString("UserControlActionOpenDialog", "UserID", "用户ID:") +
                                        m_actionOpenDialog.szUserID.ToString(); 
                        break;

                    default:
                        return null;
                }
                return action;
            }
        }
        /// <summary>
        /// Runs the checks only for a close with DialogResult.OK, which buttonOk sets; any other
        /// result skips them. Each failing check explains the problem and sets e.Cancel so the
        /// dialog stays open. At the end, buildAction's result is stored so Action can still return
        /// it after the dialog has closed.
        /// </summary>
        private void FormCreateAction_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
            {
                return;
            }

            switch (comboBoxType.SelectedIndex)
            {
                case COMBO_IDX_PU_RECORD:
                case COMBO_IDX_EVENT_RECORD:                
                    if (false == puDeviceNodeTypeSelected(TREE_NODE_TYPE_CHANNEL))
                    {
                        CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请选择一个通道"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                        e.Cancel = true;
                        return;
                    }
                    break;
                case COMBO_IDX_ALERT_OUT:
                    if (false == puDeviceNodeTypeSelected(TREE_NODE_TYPE_ALERTOUT))
                    {
                        CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请选择一个报警设备"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                        e.Cancel = true;
                        return;
                    }
                    break;
                case COMBO_IDX_SNAPSHOT:
                    if (false == puDeviceNodeTypeSelected(TREE_NODE_TYPE_VIDEO_IN))
                    {
                        CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请选择一个视频设备"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                        e.Cancel = true;
                        return;
                    }
                    // Length is counted in UTF-8 bytes, not characters. 85 three-byte characters
                    // make 255 bytes and are rejected; 84 make 252 and pass; plain ASCII allows
                    // 254 characters. The text is checked whether or not email sending is on.
                    if (System.Text.Encoding.UTF8.GetByteCount(m_actionSnapshot.EmailText) >= MAX_EMAIL_TEXT_LENGTH)
                    {
                        CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "邮件正文超长"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                        e.Cancel = true;
                    }
                    break;
                case COMBO_IDX_PTZ:
                    if (false == puDeviceNodeTypeSelected(TREE_NODE_TYPE_PTZ))
                    {
                        CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请选择一个云台设备"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                        e.Cancel = true;
                        return;
                    }
                    break; 
                case COMBO_IDX_AUDIO_OUT:
                    if (false == puDeviceNodeTypeSelected(TREE_NODE_TYPE_AUDIO_OUT))
                    {
                        CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请选择一个声音播放设备"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                        e.Cancel = true;
                        return;
                    }
                    break; 
                case COMBO_IDX_SMS:
                    if (false == puDeviceNodeTypeSelected(TREE_NODE_TYPE_PU))
                    {
                        CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请选择一个设备"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                        e.Cancel = true;
                        return;
                    }
                    // SMS also needs the PU to be found in the default session and to report SMS
                    // support.
                    SelraRix.CuSession.Pu smsPu = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, treeViewTarget.SelectedNode.Name);
                    if (null == smsPu)
                    {
                        CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "无法获取当前选择的设备信息"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                        e.Cancel = true;
                        return;
                    }
                    if (false == smsPu.supportSMS)
                    {
                        CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "当前选择的设备不支持发送手机短信"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                        e.Cancel = true;
                        return;
                    }
                    break; 
                case COMBO_IDX_EMAIL:
                    if (System.Text.Encoding.UTF8.GetByteCount(m_actionEmail.EmailText) >= MAX_EMAIL_TEXT_LENGTH)
                    {
                        CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "邮件正文超长"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                        e.Cancel = true;
                    }
                    break;
                
                case COMBO_IDX_SHOW_MSG:
                    // Either a PU node or a user node is accepted.
                    if (false==puDeviceNodeTypeSelected(TREE_NODE_TYPE_PU) && false==puDeviceNodeTypeSelected(TREE_NODE_TYPE_CU))
                    {

                        CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "请选择一个设备或用户"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                        e.Cancel = true;
                        return;
                    }
                    // Messages use the smaller limit: 42 three-byte characters (126 bytes) pass,
                    // and 43 (129 bytes) are rejected.
                    if (System.Text.Encoding.UTF8.GetByteCount(m_actionShowMsg.MsgText) >= MAX_MSG_TEXT_LENGTH)
                    {
                        CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG", "消息正文超长"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                        e.Cancel = true;
                    }
                    break;
               
                case COMBO_IDX_OPENDIALOG:
                    if (false == puDeviceNodeTypeSelected(TREE_NODE_TYPE_CHANNEL))
                    {
                       CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG","请选择一个通道"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                       e.Cancel = true;
                       return;
                    }
                    break;

                case COMBO_IDX_OPENDIALOGGPS:
                    if (false == puDeviceNodeTypeSelected(TREE_NODE_TYPE_GPS))
                    {
                        CuToInterface.showWinMsgBox(SelraRix.MultiLanguage.ConvertString2("SHOW_BOX_MSG","请选择一个通道"), MessageBoxIcon.Error, MessageBoxButtons.OK);
                        e.Cancel = true;
                        return;
                    }
                    break;

                // Open-talking and any other index have no check here. JugeOpenTalking exposes the
                // talking selection check separately.
                default:
                    break;
            }
            // Also stored when a length check above set e.Cancel without returning. The next OK
            // overwrites it.
            m_closedAction = buildAction();
        }
        /// <summary>
        /// Passes PTZ details to m_actionPtz only when they belong to the selected node. The PTZ
        /// index must match the node's Name and the owning PU id must match the parent's Name, both
        /// compared ignoring case. Details for any other device are dropped.
        /// </summary>
        public void onGetPtzInfo(PuPtz puPtz)
        {
            if (false == puDeviceNodeTypeSelected(TREE_NODE_TYPE_PTZ))
            {
                return;
            }
            if (false == treeViewTarget.SelectedNode.Name.Equals(puPtz.ptzIndex.ToString(),StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }
            if (false == treeViewTarget.SelectedNode.Parent.Name.Equals(puPtz.parent.id, StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }
            m_actionPtz.onGetPuPtz(puPtz);
        }

        /// <summary>
        /// Adds user nodes only while the show-message type is selected; with any other type the
        /// list is ignored. foreach casts each element to GARNEMEX_UCFG_User_Online.
        /// </summary>
        public void onGetOnlineCuUsrList(ArrayList userList)
        {
            if (comboBoxType.SelectedIndex != COMBO_IDX_SHOW_MSG)
            {
                return;
            }
            foreach (GARNEMEX_UCFG_User_Online user in userList)
            {
                // Skips this client's own login: same user id, same device id as the session's
                // cuId, and same applier id. A login by the same user from somewhere else is still
                // listed.
                if ((user.sUserId.Equals(m_globalParam.currentUser.id, StringComparison.CurrentCultureIgnoreCase)
                    && m_globalParam.garnemexSession.DefaultSession.cuId.Equals(user.szDevID, StringComparison.CurrentCultureIgnoreCase)
                    && user.iApplierID == m_globalParam.garnemexSession.DefaultSession.applyId))
                {
                    continue;
                }

                // User labels have no "[|]" marker, so treeViewTarget_DrawNode draws them as one
                // piece. Name keeps the user id, which buildAction uses as szID.
                TreeNode cuNode = new TreeNode(user.sUserId + "(" + user.szAddr + ")");
                cuNode.Tag = TREE_NODE_TYPE_CU;
                cuNode.Name = user.sUserId;
                cuNode.SelectedImageIndex = cuNode.ImageIndex =  IMAGE_IDX_USER_ENABLE;
                treeViewTarget.Nodes.Insert(0, cuNode);//进入显示供选择
            }
        }

        /// <summary>
        /// ChangeLanguage refills comboBoxType and restores edited values, so the restored values
        /// appear only once the form loads.
        /// </summary>
        private void FormCreateAction_Load(object sender, EventArgs e)
        {
            ChangeLanguage();
        }
        /// <summary>
        /// Reloads the localized texts and the type list, then selects the type again. The refilled
        /// list has no selection, so setting SelectedIndex runs comboBoxType_SelectedIndexChanged
        /// and rebuilds the tree and panel. In edit mode it then copies actionList into the shared
        /// numeric fields and into the type's settings control.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            MultiLanguage.ReadConvertString(this);
            comboBoxType.Items.Clear();
            comboBoxType.Items.AddRange(new object[] {
                MultiLanguage.ConvertString("FormCreateAction", "strRecord","录像"),
                MultiLanguage.ConvertString("FormCreateAction", "strAlermOut","报警输出"),
                MultiLanguage.ConvertString("FormCreateAction", "strSnapped","抓拍"),
                MultiLanguage.ConvertString("FormCreateAction", "strPTZ","移动云台"),
                MultiLanguage.ConvertString("FormCreateAction", "strPlayAlerm","播放报警声音"),
                MultiLanguage.ConvertString("FormCreateAction", "strSendSMS","发送手机短信"),
                MultiLanguage.ConvertString("FormCreateAction", "strSendEmail","发送电子邮件"),
                MultiLanguage.ConvertString("FormCreateAction", "strSendTxt","发送文字消息"),
                MultiLanguage.ConvertString("FormCreateAction", "strPTZRecord","平台录像"),
                MultiLanguage.ConvertString("FormCreateAction", "strOpenDialog","打开会话"),
                MultiLanguage.ConvertString("FormCreateAction", "strOpenDialogGPS", "打开GPS"),
                MultiLanguage.ConvertString("FormCreateAction", "strOpenTalking", "打开对讲")});
            if (infoType >= 0)
            {
                
                comboBoxType.SelectedIndex = infoType;
                // Positions 2, 3 and 4 hold count, interval and delay as text. A value outside a
                // NumericUpDown's range makes the Value assignment throw.
                numericUpDownTimes.Value = int.Parse(actionList[2].ToString());
                numericUpDownInterval.Value = int.Parse(actionList[3].ToString());
                numericUpDownDelay.Value = int.Parse(actionList[4].ToString());
                // Audio output has no case here, so only count, interval and delay are restored
                // for it.
                switch (infoType)
                {
                    case COMBO_IDX_PU_RECORD:
                        m_actionPuRecord.PreAlarmRecordSecond = short.Parse(actionList[5].ToString());
                        m_actionPuRecord.AfterAlarmRecordSecond = short.Parse(actionList[6].ToString());
                        break;

                    case COMBO_IDX_ALERT_OUT:
                        // Only the exact text "1" restores the output as open; any other text
                        // restores it as closed.
                        if (actionList[5].ToString() == "1")
                        {
                            m_actionAlertOut.DeviceOpen = true;
                            m_actionAlertOut.DeviceClose = false;
                        }
                        else
                        {
                            m_actionAlertOut.DeviceOpen = false;
                            m_actionAlertOut.DeviceClose = true;
                        }
                        break;

                    case COMBO_IDX_SNAPSHOT:
                        m_actionSnapshot.DuringTime = int.Parse(actionList[5].ToString());
                        // Each flag is true only when the stored text equals the literal
                        // buildAction writes into others for a true flag. Any other text reads as
                        // false.
                        m_actionSnapshot.LocalSave = actionList[6].ToString() == "是" ? true : false;
                        m_actionSnapshot.Upload2Nru = actionList[7].ToString() == "是" ? true : false;
                        m_actionSnapshot.SendEmail = actionList[8].ToString() == "是" ? true : false;
                        m_actionSnapshot.SendAttach = actionList[9].ToString() == "是" ? true : false;
                        // Positions 10 to 13 are read only when the email flag is set, so the list
                        // may be shorter otherwise.
                        if (m_actionSnapshot.SendEmail)
                        {
                            m_actionSnapshot.EmailAddr = actionList[10].ToString();
                            m_actionSnapshot.Copy2Addr = actionList[11].ToString();
                            m_actionSnapshot.SilentCopy2Addr = actionList[12].ToString();
                            m_actionSnapshot.EmailText = actionList[13].ToString();
                        }
                        break;

                    case COMBO_IDX_PTZ:
                        // The seven names are added in display order, and the position of the
                        // matching name becomes PTZCommand; a stored name equal to the third entry
                        // gives 2. A name matching none leaves PTZCommand unchanged. Each run of
                        // this case adds seven more names to PtzCmdList.
                        PtzCmdList.Add(MultiLanguage.ConvertString("UserControlActionPtz", "放大", "放大"));
                        PtzCmdList.Add(MultiLanguage.ConvertString("UserControlActionPtz", "缩小", "缩小"));
                        PtzCmdList.Add(MultiLanguage.ConvertString("UserControlActionPtz", "焦距调远", "焦距调远"));
                        PtzCmdList.Add(MultiLanguage.ConvertString("UserControlActionPtz", "焦距调近", "焦距调近"));
                        PtzCmdList.Add(MultiLanguage.ConvertString("UserControlActionPtz", "转到预置点", "转到预置点"));
                        PtzCmdList.Add(MultiLanguage.ConvertString("UserControlActionPtz", "启动巡航", "启动巡航"));
                        PtzCmdList.Add(MultiLanguage.ConvertString("UserControlActionPtz", "停止巡航", "停止巡航"));
                        for (int i = 0; i < PtzCmdList.Count; i++)
                        {
                            if (actionList[5].ToString() == PtzCmdList[i].ToString())
                            {
                                m_actionPtz.PTZCommand = i;
                            }
                        }
                        break;

                    case COMBO_IDX_SMS:
                        m_actionSms.PhoneNumber = actionList[5].ToString();
                        break;

                    case COMBO_IDX_EMAIL:
                        m_actionEmail.EmailAddr = actionList[5].ToString();
                        m_actionEmail.Copy2Addr = actionList[6].ToString();
                        m_actionEmail.SlientCopy2Addr = actionList[7].ToString();
                        m_actionEmail.EmailText = actionList[8].ToString();
                        break;

                    case COMBO_IDX_SHOW_MSG:
                        m_actionShowMsg.MsgText = actionList[5].ToString();
                        // The stored prompt text is turned back into a sound type by the
                        // counterpart of GetSoundAlertTypeText, which produced it in buildAction.
                        m_actionShowMsg.Sound = m_globalParam.alarmEventAction.GetSoundAlertTypeByText(actionList[6].ToString());
                        break;

                    case COMBO_IDX_OPENDIALOG:
                        m_actionOpenDialog.szUserID = actionList[5].ToString();
                        m_actionOpenDialog.bSaveData = actionList[6].ToString() == "是" ? true : false;
                        break;

                    case COMBO_IDX_EVENT_RECORD:
                        // The file server is restored from its text and the record length from
                        // position 6.
                        m_actionEventRec.ComBoText = actionList[5].ToString();
                        m_actionEventRec.RecordLength = int.Parse(actionList[6].ToString());
                        break;

                    case COMBO_IDX_OPENDIALOGGPS:
                        m_actionOpenDialog.szUserID = actionList[5].ToString();
                        m_actionOpenDialog.bSaveData = actionList[6].ToString() == "是" ? true : false;
                        break;

                    case COMBO_IDX_OPENTALKING:
                        m_actionOpenDialog.szUserID = actionList[5].ToString();
                        break;
                }
            }
            else
            {
                // A new action starts on the first type, which also builds the channel tree.
                comboBoxType.SelectedIndex = 0;
            }

            // Each label gets its own text as a tooltip, so the full localized text can be seen on
            // hover.
            toolTip1.SetToolTip(label2, label2.Text);
            toolTip1.SetToolTip(label3, label3.Text);
            toolTip1.SetToolTip(label6, label6.Text);
            //unify font
            MultiLanguage.ChangeFont(this);
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            SearchOnUserInput();
        }

        /// <summary>
        /// Finds the next node whose label contains the search text, starting after the current
        /// selection. If the first pass finds nothing and there was a selection, the second pass
        /// starts with no node. SearchNode then begins at the first top-level node, so the search
        /// wraps once. With no selection, the first pass already covers the whole tree.
        /// </summary>
        private void SearchOnUserInput()
        {
            if ((null == treeViewTarget) || (null == textBoxSearch.Text) || (textBoxSearch.TextLength <= 0))
            {
                return;
            }
            if (treeViewTarget.Nodes.Count <= 0)
            {
                return;
            }


            m_tnCurrent = treeViewTarget.SelectedNode;
            TreeNode tnFirst = m_tnCurrent;
            int nIndex = 0;

            while (nIndex < 2)//从当前位置搜一遍，如果还没有，从头再搜一次
            {
                // No root is passed, so SearchNode walks the whole tree from m_tnCurrent.
                m_tnCurrent = SearchNode(this.textBoxSearch.Text, null, m_tnCurrent);
                nIndex++;


                // A miss with no starting selection ends the loop. A miss after starting from a
                // selection goes round once more for the wrap-around pass.
                if (m_tnCurrent == null)
                {
                    if (tnFirst == null)
                    {
                        break;
                    }
                }
                else
                {
                    try
                    {
                        // A found node is selected and, if it is off screen, scrolled to the top
                        // of the view. Any exception while doing so is ignored, and the loop still
                        // ends.
                        if (m_tnCurrent.TreeView != null)
                        {
                            treeViewTarget.SelectedNode = m_tnCurrent;
                            if (!m_tnCurrent.IsVisible)
                            {
                                if (m_tnCurrent.TreeView != null)
                                {
                                    m_tnCurrent.TreeView.TopNode = m_tnCurrent;
                                }
                            }
                        }
                    }
                    catch (System.Exception)
                    {

                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Searches in tree order after tnBegin: first tnBegin's own subtree below it, then the
        /// subtrees of its following siblings. It then climbs to each ancestor and searches that
        /// ancestor's following siblings. tnBegin itself is not tested, so repeated searches move
        /// forward; the fallback start at the first top-level node is the exception and is tested.
        /// In A(a1, a2), B(b1), starting at a1 checks a2, then B and b1.
        /// </summary>
        private TreeNode SearchNode(string sSearchKey, TreeNode tnRoot, TreeNode tnBegin)
        {
            // A missing or detached start node falls back to tnRoot and then to the first
            // top-level node. The only caller passes null for tnRoot.
            if (tnBegin == null || tnBegin.TreeView == null)
            {
                tnBegin = tnRoot;

                if (tnBegin == null || tnBegin.TreeView == null)
                {
                    tnBegin = treeViewTarget.Nodes[0];
                    if (tnBegin.Text.IndexOf(sSearchKey, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        return tnBegin;
                    }
                }
            }
            // A given root with no children has nothing to search.
            if ((tnRoot != null) && (tnRoot.Nodes.Count <= 0))
            {
                return null;
            }

            TreeNode tn = null;
            try
            {
                if (tnBegin.Nodes.Count > 0)//如果当前节点有子节点就先搜索子结点
                {
                    for (int i = 0; i < tnBegin.Nodes.Count; i++)
                    {
                        tn = SearchOneTree(sSearchKey, tnBegin.Nodes[i]);

                        if (tn != null)
                        {
                            return tn;
                        }
                    }
                }

                while (tnBegin.NextNode != null)
                {//当前节点的兄弟结点搜索
                    tn = SearchOneTree(sSearchKey, tnBegin.NextNode);
                    if (tn != null)
                    {
                        return tn;
                    }

                    tnBegin = tnBegin.NextNode;
                }



                // Climbing stops at tnRoot when one is given; with null it goes up to the top
                // level.
                while (tnBegin.Parent != null)
                {//搜索完一个树之后，到父节点的兄弟结点去
                    tnBegin = tnBegin.Parent;
                    if (tnBegin == tnRoot)
                    {
                        break;
                    }

                    while (tnBegin.NextNode != null)
                    {
                        tn = SearchOneTree(sSearchKey, tnBegin.NextNode);
                        if (tn != null)
                        {
                            return tn;
                        }
                        tnBegin = tnBegin.NextNode;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception during the walk is reported as no match.
                return null;
            }
            return null;

        }

        /// <summary>
        /// Depth-first, parent before children. Returns the first node in tnRoot's subtree whose
        /// label contains the key. Labels include the "[|]" marker and the shown id, so searching
        /// "42" finds a PU labelled "Cam1[|](42)".
        /// </summary>
        private TreeNode SearchOneTree(string sSearchKey, TreeNode tnRoot)
        {
            TreeNode tn = null;
            try
            {
                if (tnRoot == null)
                {
                    return null;
                }

                // OrdinalIgnoreCase compares characters without culture rules, unlike the
                // CurrentCultureIgnoreCase comparisons used for ids elsewhere in this class.
                if (tnRoot.Text.IndexOf(sSearchKey, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return tnRoot;
                }

                if (tnRoot.Nodes.Count > 0)
                {
                    for (int i = 0; i < tnRoot.Nodes.Count; i++)
                    {
                        tn = SearchOneTree(sSearchKey, tnRoot.Nodes[i]);

                        if (tn != null)
                        {
                            return tn;
                        }
                    }
                }
            }
            catch (Exception)
            {
                tn = null;
            }
            return tn;
        }

        /// <summary>
        /// Returns -1 when the open-talking type is chosen but no PU node is selected, and 0
        /// otherwise, including for every other type. Only the Tag is checked, since PU nodes are
        /// always top-level.
        /// </summary>
        public int JugeOpenTalking()
        {
            if ((COMBO_IDX_OPENTALKING == comboBoxType.SelectedIndex) &&
                ((null == treeViewTarget.SelectedNode) || (TREE_NODE_TYPE_PU != (int)treeViewTarget.SelectedNode.Tag)))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// The designer sets the tree to draw its own text, so this handler paints every label.
        /// Text is split on any of '[', '|' and ']', and empty pieces are dropped. "Cam1[|](42)"
        /// gives "Cam1" in black, followed by "(42)" in gray at the first piece's measured width
        /// minus 5. Text is centered vertically: bounds 16 high and text 12 high give an offset of
        /// 2.
        /// </summary>
        private void treeViewTarget_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (e == null || e.Node == null || string.IsNullOrEmpty(e.Node.Text))
            {
                return;
            }

            char[] splitFlag="[|]".ToCharArray();
            string[] showString = e.Node.Text.Split(splitFlag, StringSplitOptions.RemoveEmptyEntries);
            Font font = treeViewTarget.Font;
            SizeF size = e.Graphics.MeasureString(showString[0], font);
            PointF point = new PointF(e.Node.Bounds.Location.X, e.Node.Bounds.Location.Y + (e.Node.Bounds.Height - size.Height) / 2);
            // For single-piece labels, a top-level node is drawn only when its bounds start right
            // of 0: gray for PU nodes, black for others. A child node is drawn only when it is
            // indented further than its parent. In all other cases nothing is painted.
            if (2 > showString.Length)
            {
                if (null == e.Node.Parent)
                {
                    if (e.Node.Bounds.X > 0)
                    {
                        if ((int)e.Node.Tag == TREE_NODE_TYPE_PU)
                        {
                            e.Graphics.DrawString(showString[0], font, Brushes.Gray, point);
                        }
                        else
                        {
                            e.Graphics.DrawString(showString[0], font, Brushes.Black, point);
                        }
                    }
                }
                if (null != e.Node.Parent)
                {
                    if (e.Node.Parent.Bounds.X < e.Bounds.X)
                    {
                        e.Graphics.DrawString(showString[0], font, Brushes.Black, point);
                    }
                }
            }
            else
            {
                e.Graphics.DrawString(showString[0], font, Brushes.Black, point);
                e.Graphics.DrawString(showString[1], font, Brushes.Gray, new PointF(e.Bounds.Left + size.Width - 5, e.Bounds.Top + (e.Node.Bounds.Height - size.Height) / 2));

            }
        }
    }
}
