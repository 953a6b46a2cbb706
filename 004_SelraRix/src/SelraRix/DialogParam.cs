/*
 * Carries the settings of one media dialog: the session, device and channel it shows, the control
 * it plays into, a media-direction bit mask, a call id and a talk-back volume. It also holds a
 * DialogOwner that records which component and owner object opened the dialog. Callers fill it
 * either through SetDialogBasic and SetDialogControl, which check their input before storing, or
 * through the plain properties, which store anything. EquelDialogOwner tests whether the dialog
 * belongs to a given owner, and IsTalkOnly reads two bits of the media direction.
 */
namespace SelraRix
{
    using System.Windows.Forms;

    public class DialogParam
    {
        public class DialogOwner
        {
            public enum BtnFunctonsEnum
            {
                /**
                 * 实时视频预览
                 */
                VIDEO_PREVIEW = 0,
                /**
                 * 录像检索
                 */
                RECORD_CHECK = 1,
                /**
                 * 录像回放
                 */
                RECORD_PLAY = 2,
                /**
                 * 地图回溯
                 */
                MAP_REVIEW = 3,
                /**
                 * 会议控制
                 */
                CONFERENCE_CONTROL = 4,
                /**
                 * 图像比对
                 */
                PIC_COMPARE = 5,
                /**
                 * 录像回放(优酷)
                 */
                RECORD_PLAY_REMOTE = 6,
                /**
                 * 铁轨识别
                 */
                PLUG_RAILING = 7
            }

            internal GlobalParam.ComponentType m_iMainType;

            internal int m_iOwnerType;

            internal object m_userData;

            /// <summary>
            /// A new owner starts as a Monior component with type -1 and no owner object; these are
            /// the values EquelDialogOwner compares against.
            /// </summary>
            public DialogOwner()
            {
                m_iMainType = GlobalParam.ComponentType.Monior;
                m_iOwnerType = -1;
                m_userData = null;
            }

            public GlobalParam.ComponentType ComponentType
            {
                get { return m_iMainType; }
                set
                {
                    m_iMainType = value;
                }
            }

            public int Type
            {
                get { return m_iOwnerType; }
                set { m_iOwnerType = value; }
            }

            public object Owner
            {
                get { return m_userData; }
                set { m_userData = value; }
            }

        }

        internal GlobalParam m_globalParam;
        internal string m_sessionName;
        internal string m_name;
        internal string m_deviceId;
        internal int m_applyId;
        internal int m_channelNo;
        internal int m_iMediaDir;
        internal string m_callID;
        internal Control m_playCtrl;
        internal int m_iVolume;
        public DialogOwner m_dialogOwner;

        /// <summary>
        /// Media direction starts at 0x2, so IsTalkOnly is false until bits 4 and 8 are both set.
        /// The call id starts empty, while the session name, device id and name stay null until
        /// assigned.
        /// </summary>
        public DialogParam(GlobalParam globalParam)
        {
            m_globalParam = globalParam;
            m_iMediaDir = 0x2;
            m_dialogOwner = new DialogOwner();

            m_callID = string.Empty;  
        }

        public string SessionName
        {
            get { return m_sessionName; }
            set { m_sessionName = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string DeviceID
        {
            get { return m_deviceId; }
            set { m_deviceId = value; }
        }

        public int ApplyId
        {
            get { return m_applyId; }
            set
            {
                m_applyId = value;
            }
        }

        public int ChannelNo
        {
            get { return m_channelNo; }
            set { m_channelNo = value; }
        }

        public Control PlayControl
        {
            get { return m_playCtrl; }
            set { m_playCtrl = value; }
        }

        public int MediaDirection
        {
            get { return m_iMediaDir; }
            set { m_iMediaDir = value; }
        }
        /// <summary>
        /// 会话对话框语音对讲回放音量，未设置时为50
        /// </summary>
        public int PlayBackVolume
        {
            // Any stored value of 0 or below reads back as 50, not only the unset 0: setting -5
            // returns 50, while setting 80 returns 80.
            get { return m_iVolume <= 0 ? 50 : m_iVolume; }
            set { m_iVolume = value; }
        }

        public string CallID
        {
            get { return m_callID; }
            set { m_callID = value; }
        }

        /// <summary>
        /// Stores the three values only when every check passes, so a rejected call leaves the
        /// previous values in place. Empty strings are rejected, and a null string throws on the
        /// Length access. The channel must lie in 0 to 66047 inclusive: 66047 is accepted, while
        /// 66048 and -1 return false.
        /// </summary>
        public bool SetDialogBasic(string szSessionName, string szDeviceID, int iChannelNo)
        {
            if (szSessionName.Length <= 0 ||
               szDeviceID.Length <= 0)
            {
                return false;
            }

            if (iChannelNo < 0 ||
                iChannelNo > 66047)
            {
                return false;
            }

            this.SessionName = szSessionName;
            this.DeviceID = szDeviceID;
            this.ChannelNo = iChannelNo;
            return true;
        }


        public bool SetDialogControl(Control playCtrl)
        {
            // The control is assigned before the null test, so passing null clears any stored
            // control and returns false.
            return (m_playCtrl = playCtrl) != null;
        }

        public bool SetDialogParam()
        {
            return true;
        }

        /// <summary>
        /// ComponentType and Type are compared by value, and Owner only by reference; two null
        /// owners count as a match. Two owners holding separately boxed equal ints therefore
        /// differ, because object != compares references.
        /// </summary>
        public bool EquelDialogOwner(DialogOwner dialogOwner)
        {
            if (dialogOwner == null || m_dialogOwner == null)
            {
                return false;
            }

            if (m_dialogOwner.ComponentType != dialogOwner.ComponentType)
            {
                return false;
            }
            if (m_dialogOwner.Type != dialogOwner.Type)
            {
                return false;
            }
            if (m_dialogOwner.Owner != null || dialogOwner.Owner != null)
            {
                if (m_dialogOwner.Owner != dialogOwner.Owner)
                {
                    return false;
                }
            }
            return true;
        }

        public bool IsTalkOnly()
        {
            // Both bits must be set: 0xC gives true, while 0x4 alone or the default 0x2 gives
            // false.
            if (((m_iMediaDir & 4) == 4)
                && ((m_iMediaDir & 8) == 8))
            {
                return true;
            }
            return false;
        }
    }
}
