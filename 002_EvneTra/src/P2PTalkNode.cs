/*
 * Holds the state of one two-person conversation: the remote user and id, the device and applier
 * ids used for calling back, the unread count, and the voice call status, initiator flag and
 * command identifier that other code checks around calls. The constructor creates the title and
 * receive views. Initialize creates the talking-node dialog on first use, sets the title to the
 * user's name and links the receive view back to this node, so TalkUser must be set before
 * Initialize runs.
 */
using static SelraRix.UserGroupInfo;

namespace EvneTra
{
    public class P2PTalkNode
    {

        private string m_szUserID = string.Empty;  // 用户ID
        private MonitorGlobalParam m_globalParam;  // 全局变量
        private P2PTalkManage m_P2PTalkManager;    // 两人对讲类
        private P2PTalkTitle m_P2PTalkTitle;
        private P2PTalkRecv m_P2PTalkRecv;
        private TalkingNodeDialog m_TalkNodeDialog;  // 其他类界面
        private UserInfo m_User;                    // 对讲用户信息
        private P2PTalkTreeNode m_TalkTreeNode;     // 对应PTree会话节点
        /// <summary>
        /// IMVoiceCallCtrl starts a new call only when this is Normal, and the constructor starts
        /// every node in Normal.
        /// </summary>
        public enum EVoiceCallStatus            // 语音通话状态
        {
            Normal,		    // 正常状态
            Inviting,		// 主动邀请
            BeInviting,		// 被邀请
            Chating,		// 语音通话中
        };

        private EVoiceCallStatus m_voiceCallStatus;	// 语音通话状态
        public  EVoiceCallStatus VoiceCallStatus
        {
            get { return m_voiceCallStatus; }
            set { m_voiceCallStatus = value; }
        }

        private bool m_voiceMsgPanelVisible;	// 语音消息是否占用聊天框
        public bool VoiceMsgPanelVisile
        {
            get { return m_voiceMsgPanelVisible; }
            set { m_voiceMsgPanelVisible = value; }
        }

        private bool m_bVoiceCallInitiator; // 语音通话发起者

        public bool VoiceCallInitiator
        {
            get { return m_bVoiceCallInitiator; }
            set { m_bVoiceCallInitiator = value; }
        }

        private int m_iCmdIdentifier; // 命令关联标识，客户端发起,发起者此值与任意客户端品台返回的值一致，比如主动发送消息时，
        public int CmdIdentifier
        {
            get { return m_iCmdIdentifier; }
            set { m_iCmdIdentifier = value; }
        }

        private string m_szDeviceID;  // 设备ID;单聊时无用,ApplierID有值;
        private int m_iApplierID;     // 在线设备对应申请者id;


        public string szTalkUserID     // 两人对讲对应的远程用户ID
        {
            get { return m_szUserID;}
            set { m_szUserID = value; }
        }

        public UserInfo TalkUser       // 对讲用户信息
        {
            get { return m_User; }
            // Setting the user also overwrites szTalkUserID with its id, keeping the two in step.
            // Setting szTalkUserID alone leaves TalkUser unchanged.
            set { m_szUserID = value.id; m_User = value;}
        }

        public string DeviceID         // 离线远程设备ID，主要用于回拨
        {
            get { return m_szDeviceID; }
            set { m_szDeviceID = value; }
        }

        public int ApplierID          // 申请者ID,主要用于回拨
        {
            get { return m_iApplierID; }
            set { m_iApplierID = value; }
        }

        /// <summary>
        /// 消息记录数
        /// </summary>
        private int m_iNoReadMsgCount;
        /// <summary>
        /// Starts at 0 in the constructor; nothing here changes it apart from this setter.
        /// </summary>
        public int NoReadMsgCount
        {
            get { return m_iNoReadMsgCount; }
            set { m_iNoReadMsgCount = value; }
        }

        public P2PTalkNode(MonitorGlobalParam globalParam , P2PTalkManage p2pTalkManager)
        {
            m_globalParam = globalParam;
            m_P2PTalkManager = p2pTalkManager;

            // 创建相应界面
            m_P2PTalkTitle = new P2PTalkTitle(globalParam);           
            m_P2PTalkRecv = new P2PTalkRecv(globalParam);
            m_szUserID = string.Empty;
            m_iApplierID = 0;
            m_szDeviceID = string.Empty;

            m_voiceCallStatus = EVoiceCallStatus.Normal;
            m_voiceMsgPanelVisible = false;
            m_bVoiceCallInitiator = false;

            m_iCmdIdentifier = 0;
            m_iNoReadMsgCount = 0;
        }

        public MonitorGlobalParam GetGlobalParam()
        {
            return m_globalParam;
        }

        public void Initialize()
        {
            // The constructor already makes both views, so these checks only rebuild one that has
            // become null. Calling Initialize again reuses the existing views and dialog.
            if (null == m_P2PTalkTitle)
            {
                m_P2PTalkTitle = new P2PTalkTitle(m_globalParam);
            }

            if (null == m_P2PTalkRecv)
            {
                m_P2PTalkRecv = new P2PTalkRecv(m_globalParam);
            }


            if (m_TalkNodeDialog == null)
            {
                m_TalkNodeDialog = new TalkingNodeDialog(this);
            }

            // 根据实际需求作初始化		
            m_P2PTalkTitle.SetP2PTalkTitle(m_User.Name);
            // The title was set just above from m_User.Name, which needs TalkUser to be set
            // already. The receive view then gets this node as its owner.
            m_P2PTalkRecv.OwnP2PTalkNode = this;

        }


        public  P2PTalkTitle GetTalkTitleDialog()
        {
            return m_P2PTalkTitle;
        }

        public P2PTalkRecv GetTalkRecvDialog()
        {
            return m_P2PTalkRecv;
        }

        public TalkingNodeDialog GetTalkNodeDialog()
        {
            return m_TalkNodeDialog;
        }

        public void SetTalkTreeNode(P2PTalkTreeNode treeNode)
        {
            m_TalkTreeNode = treeNode;
        }

        public P2PTalkTreeNode GetTalkTreeNode()
        {
            return m_TalkTreeNode;
        }
    }
}
