/*
 * Collects constants and small types that re-express event, media-direction and IM values from
 * other enums for the user-data layer, plus UserInfoData, which pairs a kind tag with an untyped
 * payload and a command identifier.
 */
using System.Runtime.InteropServices;

namespace SelraRix
{
    public class BVUserData
    {
        public BVUserData()
        {
        }
        public enum UserInfoType
        {
            Confrence = 0,
            P2PTalk = 1,
            /// <summary>User info asked for an offline message (UserGroupInfo.CmdGetNotLinkUserInfo).</summary>
            UIT_GET_USERINFO_V2 = 2,
        }

        /// <summary>Stream direction of a pushed open-dialog request (iAVStreamDir): none hangs up a voice call.</summary>
        public const int GARNEMEX_CHANNEL_MEDIA_DIRECTION_NONE = 0;
        /// <summary>
        /// The audio direction is the OR of the audio-send and audio-receive bits, so it covers
        /// two-way audio.
        /// </summary>
        public const int GARNEMEX_CHANNEL_MEDIA_DIRECTION_AUDIO = (int)(BVCUEMediaDir.GARNEMEX_MEDIADIR_AUDIOSEND | BVCUEMediaDir.GARNEMEX_MEDIADIR_AUDIORECV);

        public enum CHANNEL_MEDIA_DIRECTION
        {
            /// <summary>
            /// The enum member copies the constant, so the same zero value is available both as an
            /// enum and as an int.
            /// </summary>
            GARNEMEX_CHANNEL_MEDIA_DIRECTION_NONE = BVUserData.GARNEMEX_CHANNEL_MEDIA_DIRECTION_NONE,
        }

        /// <summary>Device events as the event notification carries them (GARNEMEX_Event_Source.iEventType).</summary>
        public enum EMBEDDED_VIDEO_SYSTEM_EVTYPE
        {
            EVTYPE_ONLINE = GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_ONLINE,
            EVTYPE_OFFLINE = GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_OFFLINE,
            EVTYPE_VIDEO_LOSS = GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_VIDEOLOS,
            EVTYPE_IO_ALERT_OUT = GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_DISASSEMBLE,
        }

        /// <summary>
        /// Login and logout are stored as plain ints cast from GARNEMEX_Event_Type so they compare
        /// directly with raw event codes.
        /// </summary>
        public const int USER_EVENT_LOGIN = (int)GARNEMEX_Event_Type.GARNEMEX_EVENT_NET_CULOGIN;
        public const int USER_EVENT_LOGOUT = (int)GARNEMEX_Event_Type.GARNEMEX_EVENT_NET_CULOGOUT;

        public enum GARNEMEX_IM_TYPE
        {
            GARNEMEX_IM_RING = SelraRix.GARNEMEX_IM_TYPE.GARNEMEX_IM_RING,
        }
        [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
        public struct UserInfoData
        {
            public UserInfoType m_Type;
            /// <summary>
            /// m_Obj is untyped; a reader has to cast it to the type that matches m_Type before
            /// use.
            /// </summary>
            public object m_Obj;
            private int m_iCmdIdentifier;
            public int CmdIdentifier
            {
                get
                {
                    return m_iCmdIdentifier;
                }
                set
                {
                    m_iCmdIdentifier = value;
                }
            }
        }
    }
}
