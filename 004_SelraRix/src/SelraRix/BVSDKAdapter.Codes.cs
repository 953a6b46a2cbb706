/*
 * Gathers the numeric codes this partial BVSDKAdapter and its companion types use to read results,
 * commands, events and file types exchanged with the native layer. The codes are spread as
 * constants and enums across the SelraRix, spPlugInterrelate_Cmd and GARNEMEX namespaces.
 * GARNEMEXMediaDir.Convert is the only method; everything else is a compile-time value, so editing
 * one changes every comparison built on it. Many enums take their members from BVCUSDK, BVSDK or
 * GARNEMEX_Event_Type rather than repeating literals, so the aliases move with their source. Many
 * names share one number, so two codes comparing equal does not mean they came from the same list.
 */
using System;

// Method, sub-method, event and result codes of the native client SDK (ManagedLayer.dll) that the
// code compares but never defines. Every number here is shared with the native stand-in
// (stubs/ManagedLayer), which mirrors this file; values written as literals elsewhere in the code
// (SessionEventHandler, SndCmdEventHandler.ControlResult/.LinkActionAndPtz, ConvertAssist, AlarmEventMode, MapReview) are kept.
// Sub-method layout: high 16 bits = resource (0x0001 device config, 0x0002 device manager,
// 0x00022 users/conference/IM, 0x0003 events), low bits = item.
namespace SelraRix
{
    public static partial class BVSDKAdapter
    {
        // results
        public const int GARNEMEX_RESULT_SUCCESS = 0;
        /// <summary>
        /// Alias of GARNEMEX_RESULT_SUCCESS; both are 0, so a result compared against either name
        /// is accepted the same way.
        /// </summary>
        public const int GARNEMEX_RESULT_SUCCEEDED = 0;
        /// <summary>
        /// The unchecked cast is required because 0xFFFF0010 is a uint literal above int.MaxValue;
        /// reinterpreted as int it is -65520, a negative value like every 0xFFFFxxxx code in this
        /// file.
        /// </summary>
        public const int GARNEMEX_RESULT_E_REQUEST_DATA_SENT = unchecked((int)0xFFFF0010);
        /// <summary>
        /// Sub-results use their own 0xFFFF1xxx series: 0xFFFF1001 is -61439 and 0xFFFF1002 is
        /// -61438 as int, and GARNEMEX_Result.BVC_CFG_OPEN_DIALOG_FOUNDER_BUSY continues it at
        /// 0xFFFF1003, apart from the 0xFFFF00xx result codes.
        /// </summary>
        public const int GARNEMEX_SUBRESULT_PERMISSION_NOT_ENOUGH = unchecked((int)0xFFFF1001);
        public const int GARNEMEX_SUBRESULT_CONFERENCE_PARTICIPATOR_BUSY = unchecked((int)0xFFFF1002);

        // control results (GARNEMEX_Command.iSubMethod of a Set/Add/Del/Control request)
        public const int GARNEMEX_METHOD_PU_SET_DEV_INFO = 0x00010000;
        /// <summary>
        /// Read with the layout above, 0x00010001 has resource 1 (value &gt;&gt; 16) and item 1
        /// (value &amp; 0xFFFF). The same number is BVCUSDK.GARNEMEX_METHOD_PU_CHANNEL_GET, just as
        /// PU_SET_DEV_INFO equals PUCFG_DEVICEINFO_GET, so a sub-method value alone does not tell a
        /// control request from a query.
        /// </summary>
        public const int GARNEMEX_METHOD_PU_SET_CHANNEL_INFO = 0x00010001;
        public const int GARNEMEX_METHOD_PU_SET_PTZ_ATTR = 0x00010007;
        public const int GARNEMEX_METHOD_PU_SET_ENC_PARAM = 0x00010008;
        public const int GARNEMEX_METHOD_RECORD_SET_VIDEO_HANDLE = 0x00010009;
        public const int GARNEMEX_METHOD_RECORD_SET_AUDIO_HANDLE = 0x0001000A;
        public const int GARNEMEX_METHOD_RECORD_SET_ALERT_OUT_HANDLE = 0x0001000D;
        public const int GARNEMEX_METHOD_PU_SET_GPS_CONFIG = 0x0001000F;
        public const int GARNEMEX_METHOD_PU_SET_GPS_INFO = 0x00010010;
        /// <summary>
        /// 0x00010015 is also BVCUSDK.GARNEMEX_METHOD_PUCFG_VIDEORECORD_FORMAT_GET, another number
        /// shared by a control and a query name.
        /// </summary>
        public const int GARNEMEX_METHOD_STORAGE_FORMAT = 0x00010015;
        /// <summary>
        /// Items 0x50 to 0x55 of resource 1 have no query counterpart in BVCUSDK, whose
        /// device-config gets stop at item 0x1F and whose sets run from 0x40 to 0x48.
        /// </summary>
        public const int GARNEMEX_METHOD_PU_SET_PTZ_INFO = 0x00010050;
        public const int GARNEMEX_METHOD_RECORD_ALERT_OUT = 0x00010051;
        public const int GARNEMEX_METHOD_PU_CHANGE_INFO = 0x00010052;
        public const int GARNEMEX_METHOD_DEV_PU_UPGRADE = 0x00010053;
        public const int GARNEMEX_METHOD_PU_MANUAL_RECORD = 0x00010054;   // ManagedLayer_PuManualRemoteRecord
        public const int GARNEMEX_METHOD_PU_SNAPSHOT = 0x00010055;        // ManagedLayer_PuRemoteSnapshot
        /// <summary>
        /// Group edits occupy 0x00020009 to 0x0002000B, right after
        /// BVCUSDK.GARNEMEX_METHOD_PU_GROUP_GET at 0x00020008; GARNEMEX_METHOD_CODE repeats the
        /// first two values as enum members.
        /// </summary>
        public const int GARNEMEX_METHOD_DEV_MGR_ADD_GROUP = 0x00020009;
        public const int GARNEMEX_METHOD_DEV_MGR_MOD_GROUP = 0x0002000A;
        public const int GARNEMEX_METHOD_DEV_MGR_DEL_GROUP = 0x0002000B;
        public const int GARNEMEX_METHOD_USER_GROUP_ADD = 0x00022000;
        public const int GARNEMEX_METHOD_USER_GROUP_MODIFY = 0x00022001;
        public const int GARNEMEX_METHOD_USER_GROUP_DEL = 0x00022002;
        public const int GARNEMEX_METHOD_USER_ADD = 0x00022003;
        public const int GARNEMEX_METHOD_USER_MODIFY = 0x00022004;
        public const int GARNEMEX_METHOD_USER_DEL = 0x00022005;
        public const int GARNEMEX_METHOD_USER_CONFIG = 0x00022006;
        public const int GARNEMEX_METHOD_CONFERENCE_CREATE = 0x00022600;   // 140800: OnControlResult hands on the creator
        /// <summary>
        /// Conference control codes stay within 0x00022600 to 0x00022614 and IM_SEND_MSG is
        /// 0x00022620, while the conference queries in BVCUSDK start at 0x00022621, so control and
        /// query numbers here do not overlap.
        /// </summary>
        public const int GARNEMEX_METHOD_CONFERENCE_ADD = 0x00022601;
        public const int GARNEMEX_METHOD_CONFERENCE_START = 0x00022602;
        public const int GARNEMEX_METHOD_CONFERENCE_STOP = 0x00022603;
        public const int GARNEMEX_METHOD_CONFERENCE_DEL = 0x00022605;
        public const int GARNEMEX_METHOD_CONFERENCE_MOD = 0x00022606;
        public const int GARNEMEX_METHOD_CONFERENCE_START_SPEECH = 0x00022607;
        public const int GARNEMEX_METHOD_CONFERENCE_STOP_SPEECH = 0x00022608;
        public const int GARNEMEX_METHOD_CONFERENCE_JOIN = 0x00022609;
        public const int GARNEMEX_METHOD_CONFERENCE_REQ_RET_CONF = 0x0002260C;
        public const int GARNEMEX_METHOD_CONFERENCE_MOD_INFO = 0x0002260D;
        public const int GARNEMEX_METHOD_CONFERENCE_MOD_VOLUME = 0x0002260E;
        public const int GARNEMEX_METHOD_CONFERENCE_QUERY_AUTO_STOP = 0x00022610;
        public const int GARNEMEX_METHOD_CONFERENCE_SET_AUTO_STOP = 0x00022611;
        public const int GARNEMEX_METHOD_CONFERENCE_CANCEL_AUTO_STOP = 0x00022612;
        public const int GARNEMEX_METHOD_CONFERENCE_DEL_PCTOPC = 0x00022613;
        public const int GARNEMEX_METHOD_CONFERENCE_EXIT_PCTOPC = 0x00022614;
        public const int GARNEMEX_METHOD_IM_SEND_MSG = 0x00022620;
        /// <summary>
        /// 0x00023102 follows the two BVCUSDK BWLIST queries at 0x00023100 and 0x00023101.
        /// </summary>
        public const int GARNEMEX_METHOD_CMS_BWLIST_SET = 0x00023102;
        /// <summary>
        /// Storage and NRU controls use 0x00024000 to 0x00024003, and decoder controls use
        /// 0x00025000 to 0x00025003. The matching BVCUSDK queries start 0x10 higher in each block
        /// (0x00024010, 0x00025010).
        /// </summary>
        public const int GARNEMEX_METHOD_STORAGE_ADD_SCHEDULE = 0x00024000;
        public const int GARNEMEX_METHOD_STORAGE_DEL_SCHEDULE = 0x00024001;
        public const int GARNEMEX_METHOD_NRU_CTRL_SET_NRU_INFO = 0x00024002;
        public const int GARNEMEX_METHOD_NRU_MANUAL_RECORD = 0x00024003;  // ManagedLayer_BvManualRemoteRecord
        public const int GARNEMEX_METHOD_DECODER_CTRL_SET_DEV_INFO = 0x00025000;
        public const int GARNEMEX_METHOD_DECODER_CTRL_SET_OPTIONS = 0x00025001;
        public const int GARNEMEX_METHOD_DECODER_CTRL_DECODE = 0x00025002;
        public const int GARNEMEX_METHOD_DECODER_CTRL_DISPLAY = 0x00025003;
        /// <summary>
        /// Event-action controls sit in resource 3 at items 2 to 4; BVCUSDK continues that block
        /// with the ALARMLINKAGE list and get queries at 0x00030005 and 0x00030006.
        /// </summary>
        public const int GARNEMEX_METHOD_PU_EVENT_ADD_ACTION = 0x00030002;
        public const int GARNEMEX_METHOD_PU_EVENT_SET_ACTION = 0x00030003;
        public const int GARNEMEX_METHOD_PU_EVENT_DEL_ACTION = 0x00030004;

        // query sub-methods as CuToInterface.queryResultFailed receives them
        public const int GARNEMEX_SUBMETHOD_CUGET_PUINFO_LIST = 16;
        /// <summary>
        /// These failure sub-methods carry the same numbers as BVCUSDK queries: 16 and 18 are
        /// WITNESS_GETPULIST and BASE_GETCURTIME, and 0x1000 to 0x1006 are the user-config queries.
        /// 0x1800 is also BVCUSDK.GARNEMEX_METHOD_SEARCH_FILE, so either set can be matched against
        /// a failed query. With no high half, they decode to resource 0.
        /// </summary>
        public const int GARNEMEX_SUBMETHOD_UCFG_CURRENTTIME_GET = 18;
        public const int GARNEMEX_SUBMETHOD_UCFG_GROUP_GETLIST = 0x1000;
        public const int GARNEMEX_SUBMETHOD_UCFG_USER_GETLIST = 0x1002;
        public const int GARNEMEX_SUBMETHOD_UCFG_USER_GET = 0x1003;
        public const int GARNEMEX_SUBMETHOD_UCFG_USER_GET_ONLINE = 0x1004;
        public const int GARNEMEX_SUBMETHOD_COM_USER_GET_CMPRESULT = 0x1006;
        public const int GARNEMEX_SUBMETHOD_SEARCH_USER = 0x1800;

        // events (GARNEMEX_Event_Source.iEventType ranges), kick-out reasons, dialog types
        public const int GARNEMEX_EVENT_DEVICE_TYPE_BEGIN = 0x1000;
        /// <summary>
        /// Device events begin at 0x1000 (GARNEMEX_EVENT_DEVICE_VIDEOLOS) and user events at 0x5000
        /// (GARNEMEX_EVENT_NET_CULOGIN). GARNEMEX_EVENT_DEVICE_DISKERROR (1) and
        /// GARNEMEX_EVENT_FACE_DETECT (3) lie below the device start.
        /// </summary>
        public const int GARNEMEX_EVENT_USER_TYPE_BEGIN = 0x5000;
        /// <summary>
        /// Reasons run 0 to 5, so a zero-initialized reason field reads as
        /// GARNEMEX_KICKOUT_REASON_UNKNOWN.
        /// </summary>
        public const int GARNEMEX_KICKOUT_REASON_UNKNOWN = 0;
        public const int GARNEMEX_KICKOUT_REASON_NORMAL = 1;
        public const int GARNEMEX_KICKOUT_REASON_OVERLOAD = 2;
        public const int GARNEMEX_KICKOUT_REASON_DELETEUSER = 3;
        public const int GARNEMEX_KICKOUT_REASON_KICKOUT = 4;
        public const int GARNEMEX_KICKOUT_REASON_RELOGIN_FORCE = 5;
        public const int GARNEMEX_PUCFG_DIALOG_TYPE_LV = 0;
        public const int GARNEMEX_PUCFG_DIALOG_TYPE_CUCHAT = 1;
        /// <summary>
        /// Connect type 3 is kept as an int here, while types 1 and 2 live in EMChannelConnectType,
        /// so comparing a field against both needs a cast on one side.
        /// </summary>
        public const int GARNEMEX_PUCFG_CHANNEL_CONNECT_TYPE_IPCHANNELV2 = 3;
        public const int GARNEMEX_SEARCHPU_COMPLETE_BEGIN = 0;
        public const int GARNEMEX_SEARCHPU_COMPLETE_END = 1;

        // GARNEMEX_SearchInfo.iType
        public enum GARNEMEX_SEARCH_TYPE
        {
            /// <summary>
            /// Search types 1 to 5 share the GARNEMEX_SearchInfo.iType field with DeviceType's 6
            /// and 8, so the two lists must stay disjoint.
            /// </summary>
            GARNEMEX_SEARCH_TYPE_RECORD = 1,
            CULOGIN = 2,
            PULOGIN = 3,
            OPERATE = 4,
            DIALOG = 5,
        }

        public enum EMChannelConnectType
        {
            GARNEMEX_IPNETCHANNEL = 1,
            GARNEMEX_MULTICAST_IPNETCHANNEL = 2,
        }

        // event codes of the file-transfer callback (DeleOnTransferOpenEvent); 002 compares the literals 1 and 3
        public enum TransferEvent
        {
            TRANSFER_EVENT_OPEN_RES = 1,
            TRANSFER_EVENT_CLOSE_RES = 3,
        }

        /// <summary>
        /// Code, TransferEvent and FileTransProc.transfer_status all map the same two numbers, 1
        /// and 3; none of them names 2, so a callback carrying 2 matches no member of any of them.
        /// </summary>
        public enum Code
        {
            GARNEMEX_FILE_EVENT_TRANSFER_INIT_COMPELTE = 1,
            GARNEMEX_FILE_EVENT_TRANSFER_COMPLETE = 3,
        }
    }

    // GARNEMEX_Command.iSubMethod of query results (SndCmdEventHandler.QueryResult OnQueryResult)
    public static class BVCUSDK
    {
        /// <summary>
        /// The small decimal and 0x1xxx values have no resource half. The 0x0001xxxx values are
        /// device-config gets at items 0x00 to 0x1F and sets at items 0x40 to 0x48.
        /// </summary>
        public const int GARNEMEX_METHOD_WITNESS_GETPULIST = 16;
        public const int GARNEMEX_METHOD_BASE_GETCURTIME = 18;
        public const int GARNEMEX_METHOD_USER_UCFG_GROUPLIST_GET = 0x1000;
        public const int GARNEMEX_METHOD_USER_UCFG_GROUPINFO_GET = 0x1001;
        public const int GARNEMEX_METHOD_USER_UCFG_USERLIST_GET = 0x1002;
        public const int GARNEMEX_METHOD_USER_UCFG_USERINFO_GET = 0x1003;
        public const int GARNEMEX_METHOD_USER_UCFG_ONLINELIST_GET = 0x1004;
        public const int GARNEMEX_METHOD_USER_UCFG_ONLINEINFO_GET = 0x1005;
        public const int GARNEMEX_METHOD_LOG_CMPUSERINFO = 0x1006;
        public const int GARNEMEX_METHOD_SEARCH_FILE = 0x1800;
        /// <summary>
        /// Device-config gets run without gaps from item 0x00 to 0x1F of resource 1.
        /// CmdSendOrderType reuses 17 of them as named members.
        /// </summary>
        public const int GARNEMEX_METHOD_PUCFG_DEVICEINFO_GET = 0x00010000;
        public const int GARNEMEX_METHOD_PU_CHANNEL_GET = 0x00010001;
        public const int GARNEMEX_METHOD_PUCFG_DEVICETIME_GET = 0x00010002;
        public const int GARNEMEX_METHOD_PUCFG_SERVERINFO_GET = 0x00010003;
        public const int GARNEMEX_METHOD_PUCFG_ETHERNET_GET = 0x00010004;
        public const int GARNEMEX_METHOD_PUCFG_WIFI_GET = 0x00010005;
        public const int GARNEMEX_METHOD_PUCFG_RADIO_GET_STATICPARAM = 0x00010006;
        public const int GARNEMEX_METHOD_PUCFG_PTZATTR_GET = 0x00010007;
        public const int GARNEMEX_METHOD_PUCFG_ENCODERPARAM_GET = 0x00010008;
        public const int GARNEMEX_METHOD_PUCFG_VIDEOIN_GET = 0x00010009;
        public const int GARNEMEX_METHOD_PUCFG_AUDIOIN_GET = 0x0001000A;
        public const int GARNEMEX_METHOD_PUCFG_AUDIOOUT_GET = 0x0001000B;
        public const int GARNEMEX_METHOD_PUCFG_ALERTIN_GET = 0x0001000C;
        public const int GARNEMEX_METHOD_PUCFG_ALERTOUT_GET = 0x0001000D;
        public const int GARNEMEX_METHOD_PUCFG_SERIALPORT_GET = 0x0001000E;
        public const int GARNEMEX_METHOD_PUCFG_GPSPARAM_GET = 0x0001000F;
        public const int GARNEMEX_METHOD_PU_GPSDATA_REPORT_GET = 0x00010010;
        public const int GARNEMEX_METHOD_PUCFG_GPSSPEEDLIMIT_GET = 0x00010011;
        public const int GARNEMEX_METHOD_PUCFG_STORAGEMEDIA_GET = 0x00010012;
        public const int GARNEMEX_METHOD_PUCFG_VIDEORECORD_GET = 0x00010013;
        public const int GARNEMEX_METHOD_PUCFG_VIDEORECORD_SCHEDULE_GET = 0x00010014;
        public const int GARNEMEX_METHOD_PUCFG_VIDEORECORD_FORMAT_GET = 0x00010015;
        public const int GARNEMEX_METHOD_PUCFG_IMAGEEXPOSURE_GET = 0x00010016;
        public const int GARNEMEX_METHOD_PUCFG_POWER_GET = 0x00010017;
        public const int GARNEMEX_METHOD_PUCFG_SNAPSHOTPARAM_GET = 0x00010018;
        public const int GARNEMEX_METHOD_PUCFG_ONLINE_GET = 0x00010019;
        public const int GARNEMEX_METHOD_PUCFG_ZFYINFO_GET = 0x0001001A;
        public const int GARNEMEX_METHOD_LIGHT_GET = 0x0001001B;
        public const int GARNEMEX_METHOD_PU_UPLOAD_CONFIG_GET = 0x0001001C;
        public const int GARNEMEX_METHOD_PU_RECORD_GET = 0x0001001D;
        public const int GARNEMEX_METHOD_PU_CARINFO_GET = 0x0001001E;
        public const int GARNEMEX_METHOD_PU_CHANNEL_STATUS_GET = 0x0001001F;
        /// <summary>
        /// No constant in this file uses items 0x20 to 0x3F of resource 1, so within BVCUSDK a low
        /// half of 0x40 or more marks a set or action.
        /// </summary>
        public const int GARNEMEX_METHOD_PUCFG_VIDEORECORD_SET = 0x00010040;
        public const int GARNEMEX_METHOD_PUCFG_VIDEORECORD_FORMAT = 0x00010041;
        public const int GARNEMEX_METHOD_PU_RESTART_SET = 0x00010042;
        public const int GARNEMEX_METHOD_PUPLUG_PARAM_SET = 0x00010043;
        public const int GARNEMEX_METHOD_PUPLUG_ACTION = 0x00010044;
        public const int GARNEMEX_METHOD_PU_FONTINFO_SET = 0x00010045;
        public const int GARNEMEX_METHOD_PU_UPLOAD_CONFIG_SET = 0x00010046;
        public const int GARNEMEX_METHOD_PU_CARINFO_SET = 0x00010047;
        public const int GARNEMEX_METHOD_PUCFG_UPDATE_SET = 0x00010048;
        public const int GARNEMEX_METHOD_PU_GROUP_LIST_GET = 0x00020007;
        public const int GARNEMEX_METHOD_PU_GROUP_GET = 0x00020008;
        /// <summary>
        /// Conference queries run from 0x00022621 to 0x00022624, directly after
        /// BVSDKAdapter.GARNEMEX_METHOD_IM_SEND_MSG at 0x00022620.
        /// </summary>
        public const int GARNEMEX_METHOD_CONF_CFG_LIST_GET = 0x00022621;
        public const int GARNEMEX_METHOD_CONF_DELETE_GET = 0x00022622;
        public const int GARNEMEX_METHOD_CONF_GETCONFINFO = 0x00022623;
        public const int GARNEMEX_METHOD_CONF_POE_QUERYDEFAULTCONFPARTICIPATOR = 0x00022624;
        /// <summary>
        /// The ALARMLINKAGE region and route queries sit in resource 2 (0x000229xx), apart from
        /// ALARMLINKAGE_LIST_GET and ALARMLINKAGE_GET in resource 3.
        /// </summary>
        public const int GARNEMEX_METHOD_ALARMLINKAGE_REGION_LIST_GET = 0x00022903;
        public const int GARNEMEX_METHOD_ALARMLINKAGE_REGION_GET = 0x00022904;
        public const int GARNEMEX_METHOD_ALARMLINKAGE_ROUTEPATH_LIST_GET = 0x00022905;
        public const int GARNEMEX_METHOD_ALARMLINKAGE_ROUTEPATH_GET = 0x00022906;
        public const int GARNEMEX_METHOD_ALARMLINKAGE_ROUTE_LIST_GET = 0x00022907;
        public const int GARNEMEX_METHOD_BWLIST_CONFIGLOCALINFO_GET = 0x00023100;
        public const int GARNEMEX_METHOD_BWLIST_GETFILE = 0x00023101;
        public const int GARNEMEX_METHOD_CSUCFG_NRULIST_GET = 0x00024010;
        public const int GARNEMEX_METHOD_CSUCFG_NRUINFO_GET = 0x00024011;
        public const int GARNEMEX_METHOD_CSUCFG_NRU_SERVERLIST_GET = 0x00024012;
        public const int GARNEMEX_METHOD_CSUCFG_NRU_SERVERINFO_GET = 0x00024013;
        public const int GARNEMEX_METHOD_CSUCFG_VTDULIST_GET = 0x00024100;
        public const int GARNEMEX_METHOD_CSUCFG_VTDUINFO_GET = 0x00024101;
        public const int GARNEMEX_METHOD_VTDU_DECLIST_GET = 0x00025010;
        public const int GARNEMEX_METHOD_VTDU_DECINFO_GET = 0x00025011;
        public const int GARNEMEX_METHOD_VTDU_DECOPTION_GET = 0x00025012;
        public const int GARNEMEX_METHOD_VTDU_DECCH_GET = 0x00025013;
        public const int GARNEMEX_METHOD_VTDU_DECCH_TVCH_GET = 0x00025014;
        public const int GARNEMEX_METHOD_ALARMLINKAGE_LIST_GET = 0x00030005;
        public const int GARNEMEX_METHOD_ALARMLINKAGE_GET = 0x00030006;
    }

    // result codes of query replies (GARNEMEX_Event_SessionCmd.iResult) and local SDK constants
    public static class BVSDK
    {
        /// <summary>
        /// 0xFFFF0005 is -65531 and 0xFFFF0006 is -65530 as int.
        /// ResultValue.GARNEMEX_RESULT_E_TIMEOUT and E_UNSUPPORTED are defined from these, and
        /// GARNEMEX_Result.GARNEMEX_RESULT_FAILED_TIMEOUT repeats 0xFFFF0005, so all three timeout
        /// names compare equal.
        /// </summary>
        public const int EC_TIMEOUT = unchecked((int)0xFFFF0005);
        public const int EC_UNSUPPORT = unchecked((int)0xFFFF0006);

        // user (UA) events of GARNEMEX_Event_Source.iEventType
        public static class BVC_EVENTTYPE
        {
            /// <summary>
            /// These resolve through GARNEMEX_Event_Type to 0x5000 and 0x5001. Those are the same
            /// numbers as GARNEMEX_EVENT.GARNEMEX_EVENT_USER_ON/OFF and
            /// EventType.ETYPE_DEFENSE/DISARM.
            /// </summary>
            public const int BVC_EVENTTYPE_USER_EXIT = (int)GARNEMEX_Event_Type.GARNEMEX_EVENT_NET_CULOGIN;
            public const int BVC_EVENTTYPE_USER_OUT = (int)GARNEMEX_Event_Type.GARNEMEX_EVENT_NET_CULOGOUT;
        }

        public static class CuNRU
        {
            /// <summary>
            /// Seven entries, one per weekday, index 0 to 6.
            /// </summary>
            public const int DAYS_OF_WEEK = 7;
        }
    }

    // result codes (P2P calls)
    public enum GARNEMEX_Result
    {
        GARNEMEX_RESULT_S_OK = 0,
        GARNEMEX_RESULT_FAILED_TIMEOUT = unchecked((int)0xFFFF0005),
        /// <summary>
        /// Continues the sub-result series of GARNEMEX_SUBRESULT_CONFERENCE_PARTICIPATOR_BUSY at
        /// 0xFFFF1003 (-61437 as int).
        /// </summary>
        BVC_CFG_OPEN_DIALOG_FOUNDER_BUSY = unchecked((int)0xFFFF1003),
    }

    // sub-methods that SessionEventHandler compares by name (values fixed by its comments)
    public enum GARNEMEX_METHOD_CODE
    {
        GARNEMEX_METHOD_PUCFG_AddGroup = 0x00020009,
        GARNEMEX_METHOD_PUCFG_ModGroup = 0x0002000A,
    }

    // GARNEMEX_Event_Source.iEventType; device events from 0x1000, user events from 0x5000
    public enum GARNEMEX_Event_Type
    {
        GARNEMEX_EVENT_DEVICE_DISKERROR = 1,
        GARNEMEX_EVENT_FACE_DETECT = 3,
        GARNEMEX_EVENT_DEVICE_VIDEOLOS = 0x1000,
        GARNEMEX_EVENT_DEVICE_MD = 0x1001,
        GARNEMEX_EVENT_DEVICE_SHELTERALARM = 0x1002,
        GARNEMEX_EVENT_DEVICE_ALERTIN = 0x1003,
        GARNEMEX_EVENT_DEVICE_ALERTTIMED = 0x1004,
        GARNEMEX_EVENT_DEVICE_LOWTEMP = 0x1007,
        GARNEMEX_EVENT_DEVICE_HIGHTEMP = 0x1008,
        GARNEMEX_EVENT_DEVICE_LOWPRESSURE = 0x1009,
        GARNEMEX_EVENT_DEVICE_HIGHPRESSURE = 0x100A,
        /// <summary>
        /// Written in decimal, 4107 to 4110 are 0x100B to 0x100E. They fill the gap between
        /// HIGHPRESSURE (0x100A) and STILL (0x100F), so device events cover every value from 0x1000
        /// to 0x1012.
        /// </summary>
        GARNEMEX_EVENT_DEVICE_IN_AREA = 4107,
        GARNEMEX_EVENT_DEVICE_OUT_AREA = 4108,
        GARNEMEX_EVENT_DEVICE_LOWSPEED = 4109,
        GARNEMEX_EVENT_DEVICE_OVERSPEED = 4110,
        GARNEMEX_EVENT_DEVICE_STILL = 0x100F,
        GARNEMEX_EVENT_DEVICE_INVERTED = 0x1010,
        GARNEMEX_EVENT_DEVICE_REMBATTERY = 0x1011,
        GARNEMEX_EVENT_DEVICE_DISASSEMBLE = 0x1012,
        /// <summary>
        /// Listed out of order but numbered 0x1005 and 0x1006;
        /// GARNEMEX_EVENT_TYPE.BVCULSEVT_DEV_PU_ONLINE aliases 0x1005.
        /// </summary>
        GARNEMEX_EVENT_DEVICE_ONLINE = 0x1005,
        GARNEMEX_EVENT_DEVICE_OFFLINE = 0x1006,
        /// <summary>
        /// The NRU events at 0x3000 and 0x3001 fall between the device range (from 0x1000) and the
        /// user range (from 0x5000).
        /// </summary>
        GARNEMEX_EVENT_NET_NRUONLINE = 0x3000,
        GARNEMEX_EVENT_NET_NRUOFFLINE = 0x3001,
        GARNEMEX_EVENT_NET_CULOGIN = 0x5000,
        GARNEMEX_EVENT_NET_CULOGOUT = 0x5001,
    }

    // the same events under the names SessionEventHandler uses
    public enum EventType
    {
        /// <summary>
        /// 0x4000 and 0x4001 lie below GARNEMEX_EVENT_USER_TYPE_BEGIN, so they are outside the
        /// user-event range.
        /// </summary>
        AVTYPE_LOG = 0x4000,
        BVTYPE_TransparentData = 0x4001,
        // the user login/logout events: onEventNotify hands them to onUserLoginOut ("用户退出"), whose receivers
        // compare GARNEMEX_EVENT_USER_LOGIN/LOGOUT
        ETYPE_DEFENSE = GARNEMEX_Event_Type.GARNEMEX_EVENT_NET_CULOGIN,
        ETYPE_DISARM = GARNEMEX_Event_Type.GARNEMEX_EVENT_NET_CULOGOUT,
        // 128 << 6: an NRU on/off line (Event.cs), which onEventNotify hands to onNruOnOffLine
        ETYPE_PUONLINE = 128 << 6,
        /// <summary>
        /// 128 &lt;&lt; 6 is 8192 (0x2000), so these three are 0x2000 to 0x2002.
        /// GARNEMEX_EVENT_TYPE.BVCULSEVT_DEV_SERVER_AUDIOTALK_ONLINE continues at 0x2003, outside
        /// the 0x1000 device range.
        /// </summary>
        ETYPE_PUOUT = (128 << 6) + 1,
        ETYPE_PUReset = (128 << 6) + 2,
        /// <summary>
        /// 384 &lt;&lt; 6 is 24576 (0x6000), so the decoder pair is 0x6000 and 0x6001, both above
        /// GARNEMEX_EVENT_USER_TYPE_BEGIN (0x5000).
        /// </summary>
        ETYPE_DECODER_PUONLINE = 384 << 6,
        ETYPE_DECODER_PUOUT = (384 << 6) + 1,
    }

    public enum GARNEMEX_EVENT_TYPE
    {
        BVCULSEVT_DEV_PU_ONLINE = GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_ONLINE,
        BVCULSEVT_DEV_SERVER_AUDIOTALK_ONLINE = (128 << 6) + 3,
    }

    public enum GARNEMEX_EVENT
    {
        /// <summary>
        /// USER_ON and USER_LOGIN share 0x5000, and USER_OFF and USER_LOGOUT share 0x5001.
        /// Comparisons by value treat each pair as one event, while Enum.ToString on such a value
        /// may return either name.
        /// </summary>
        GARNEMEX_EVENT_USER_ON = GARNEMEX_Event_Type.GARNEMEX_EVENT_NET_CULOGIN,
        GARNEMEX_EVENT_USER_OFF = GARNEMEX_Event_Type.GARNEMEX_EVENT_NET_CULOGOUT,
        GARNEMEX_EVENT_USER_LOGIN = GARNEMEX_Event_Type.GARNEMEX_EVENT_NET_CULOGIN,
        GARNEMEX_EVENT_USER_LOGOUT = GARNEMEX_Event_Type.GARNEMEX_EVENT_NET_CULOGOUT,
    }

    // GARNEMEX_Event_Action.iAction (values fixed by FormCreateAlarmEvent)
    public enum GARNEMEX_Event_ActionType
    {
        /// <summary>
        /// Action numbers reuse the event-range pattern: 1 for a message, 0x1000 to 0x1005 for
        /// device actions, then 0x3000, 0x4000 and 0x5000. GARNEMEX_Type copies five of them as int
        /// constants.
        /// </summary>
        GARNEMEX_EVENTACTION_PU_SHOWMSG = 1,
        GARNEMEX_EVENTACTION_PU_RECORD = 0x1000,
        GARNEMEX_EVENTACTION_PU_ALERTOUT = 0x1001,
        GARNEMEX_EVENTACTION_PU_SNAPSHOT = 0x1002,
        GARNEMEX_EVENTACTION_PU_PTZ = 0x1003,
        GARNEMEX_EVENTACTION_PU_AUDOUT = 0x1004,
        GARNEMEX_EVENTACTION_PU_SMS = 0x1005,
        GARNEMEX_EVENTACTION_PU_EMAIL = 0x3000,
        GARNEMEX_EVENTACTION_PU_EVENTRECORD = 0x4000,
        GARNEMEX_EVENTACTION_CU_OPENCHN = 0x5000,
    }

    // GARNEMEX_Event_SessionCmd progress events
    public static class GARNEMEX_Event
    {
        /// <summary>
        /// A session-command event carrying 1 reports progress rather than a final reply.
        /// </summary>
        public const int GARNEMEX_EVENT_RESULT_PROGRESS = 1;
    }

    // media direction bits (GARNEMEX_PUOneChannelInfo.iMediaDir, dialog media dir)
    [Flags]
    public enum BVCUEMediaDir
    {
        /// <summary>
        /// Each direction is its own bit (1, 2, 4, 8, 16, 32), so any combination of send and
        /// receive for video, audio and data fits in six bits.
        /// </summary>
        GARNEMEX_MEDIADIR_VIDEOSEND = 1,
        GARNEMEX_MEDIADIR_VIDEORECV = 2,
        GARNEMEX_MEDIADIR_AUDIOSEND = 4,
        GARNEMEX_MEDIADIR_AUDIORECV = 8,
        GARNEMEX_MEDIADIR_DATASEND = 16,
        GARNEMEX_MEDIADIR_DATARECV = 32,
        /// <summary>
        /// VIDEO_AUDIO_SEND is 1 | 4 = 5 and VIDEO_AUDIO_RECEIVE is 2 | 8 = 10. A direction of 15
        /// contains both, and HasFlag on either combination needs both of its bits set.
        /// </summary>
        GARNEMEX_MEDIADIR_VIDEO_AUDIO_SEND = GARNEMEX_MEDIADIR_VIDEOSEND | GARNEMEX_MEDIADIR_AUDIOSEND,
        GARNEMEX_MEDIADIR_VIDEO_AUDIO_RECEIVE = GARNEMEX_MEDIADIR_VIDEORECV | GARNEMEX_MEDIADIR_AUDIORECV,
    }

    // GARNEMEX_Search_FileInfo.iFileType of a found file
    public enum GARNEMEX_Search_FileType
    {
        /// <summary>
        /// The values are distinct powers of two, but the enum has no [Flags] attribute, so a mask
        /// such as 3 (VIDEO | JPG) has no named member and ToString prints the number.
        /// </summary>
        GARNEMEX_SEARCH_FILE_VIDEO = 1,
        GARNEMEX_SEARCH_FILE_JPG = 2,
        GARNEMEX_SEARCH_FILE_GPS = 4,
        GARNEMEX_SEARCH_FILE_AUDIO = 8,
        GARNEMEX_SEARCH_FILE_TXT = 16,
    }

    // GARNEMEX_Search_FileInfo.iFileType of recorder (NRU) files
    public enum StorageFileType
    {
        /// <summary>
        /// FILE_TYPE_RECORD equals GARNEMEX_Search_FileType.GARNEMEX_SEARCH_FILE_VIDEO at 1. The
        /// archive values 32 and 64 continue the power-of-two series above that enum's 16.
        /// </summary>
        FILE_TYPE_RECORD = 1,
        FILE_TYPE_RECORD_ARCHIEVE_INCOMPLETE = 32,
        FILE_TYPE_RECORD_ARCHIEVE_COMPLETE = 64,
    }

    // local recording file format (as Configuration.EFileType)
    public enum GARNEMEX_FILE_STORAGE_TYPE
    {
        /// <summary>
        /// MKV is 0, so a zero-initialized format field means MKV.
        /// </summary>
        GARNEMEX_FILE_STORAGE_TYPE_MKV = 0,
        GARNEMEX_FILE_STORAGE_TYPE_MP4 = 1,
    }

    // GARNEMEX_Event_Action_OpenDialog.iAVStreamDir bits
    [Flags]
    public enum GARNEMEX_AV_STREAM_DIR
    {
        /// <summary>
        /// Each bit repeats its BVCUEMediaDir counterpart (2, 4, 8, 32), so a value casts between
        /// the two types bit for bit. Video send (1) and data send (16) have no name here.
        /// </summary>
        GARNEMEX_AVSTREAM_DIR_VIDEO_RECV = BVCUEMediaDir.GARNEMEX_MEDIADIR_VIDEORECV,
        GARNEMEX_AVSTREAM_DIR_AUDIO_SEND = BVCUEMediaDir.GARNEMEX_MEDIADIR_AUDIOSEND,
        GARNEMEX_AVSTREAM_DIR_AUDIO_RECV = BVCUEMediaDir.GARNEMEX_MEDIADIR_AUDIORECV,
        GARNEMEX_AVSTREAM_DIR_DATA_RECV = BVCUEMediaDir.GARNEMEX_MEDIADIR_DATARECV,
    }

    // link action types (GARNEMEX_Event_Action.iAction) and the GPS channel index
    public static class GARNEMEX_Type
    {
        /// <summary>
        /// The (int) casts make these plain int constants usable as switch labels on an int field.
        /// Their values are 0x1000, 0x1001, 0x1002, 0x4000 and 0x5000.
        /// </summary>
        public const int GARNEMEX_EVENT_ACTION_CU2PU_RECORD = (int)GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_RECORD;
        public const int GARNEMEX_EVENT_ACTION_CU2PU_ALERTOUT = (int)GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_ALERTOUT;
        public const int GARNEMEX_EVENT_ACTION_CU2PU_SNAPSHOT = (int)GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_SNAPSHOT;
        public const int GARNEMEX_EVENT_ACTION_CU2NRU_EVETNREC = (int)GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_EVENTRECORD;
        public const int GARNEMEX_EVENT_ACTION_CU2CU_OPENDIALOG = (int)GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_CU_OPENCHN;
        /// <summary>
        /// 0x00010000 is 65536, one above BVC_PUCFG_DIALOG_REMOTE_CHANNEL_NO_MAX.
        /// </summary>
        public const int GARNEMEX_AVSTREAM_CH_INDEX_POS = 0x00010000;
    }

    // remote channel numbers of a P2P dialog
    public enum GARNEMEX_CONSTVAL
    {
        /// <summary>
        /// Remote channel numbers span 0 to 65535 inclusive, the full range of an unsigned 16-bit
        /// value.
        /// </summary>
        BVC_PUCFG_DIALOG_REMOTE_CHANNEL_NO_MIN = 0,
        BVC_PUCFG_DIALOG_REMOTE_CHANNEL_NO_MAX = 0xFFFF,
    }

    // dialog owner types
    public enum GARNEMEX_PUCFG
    {
        GARNEMEX_PUCFG_DLG_OWNER_P2P_TALK = 1,
    }

    // channel index ranges of a device
    public enum GARNEMEX_EChannelType
    {
        /// <summary>
        /// The text channel range is inclusive at both ends and holds 256 indices, 0x00010200 to
        /// 0x000102FF.
        /// </summary>
        PU_CHN_TEXT = 0x00010200,
        PU_CHN_TEXT_END = 0x000102FF,
    }

    // NetCommand.commandType / commandOper of the device config queries (the query sub-methods)
    public enum CmdSendOrderType
    {
        /// <summary>
        /// Every member equals a BVCUSDK query sub-method, so casting a received sub-method to this
        /// enum gives a named member for these 17 values. Any other int still casts without error,
        /// but Enum.IsDefined reports false.
        /// </summary>
        GET_PU_DEVICE_TIME = BVCUSDK.GARNEMEX_METHOD_PUCFG_DEVICETIME_GET,
        GET_PU_SERVER_INFO = BVCUSDK.GARNEMEX_METHOD_PUCFG_SERVERINFO_GET,
        GET_WIRELESS_ETHERNET_PARAM = BVCUSDK.GARNEMEX_METHOD_PUCFG_ETHERNET_GET,
        GET_WIRELESS_WIFI_PARAM = BVCUSDK.GARNEMEX_METHOD_PUCFG_WIFI_GET,
        GET_PU_RADIO_NET = BVCUSDK.GARNEMEX_METHOD_PUCFG_RADIO_GET_STATICPARAM,
        GET_VIDEOIN = BVCUSDK.GARNEMEX_METHOD_PUCFG_VIDEOIN_GET,
        GET_PUCONFIG_AUDIOIN = BVCUSDK.GARNEMEX_METHOD_PUCFG_AUDIOIN_GET,
        GET_PUCONFIG_AUDIOOUT = BVCUSDK.GARNEMEX_METHOD_PUCFG_AUDIOOUT_GET,
        GET_PUCONFIG_ALERTIN = BVCUSDK.GARNEMEX_METHOD_PUCFG_ALERTIN_GET,
        GET_PUCONFIG_ALERTOUT = BVCUSDK.GARNEMEX_METHOD_PUCFG_ALERTOUT_GET,
        GET_PUCONFIG_SERIALPORT = BVCUSDK.GARNEMEX_METHOD_PUCFG_SERIALPORT_GET,
        GET_PU_STORAGE_MEDIA = BVCUSDK.GARNEMEX_METHOD_PUCFG_STORAGEMEDIA_GET,
        GET_PU_STORAGE_RULE = BVCUSDK.GARNEMEX_METHOD_PUCFG_VIDEORECORD_GET,
        GET_VIDEO_STORAGE_TIME_PLAN = BVCUSDK.GARNEMEX_METHOD_PUCFG_VIDEORECORD_SCHEDULE_GET,
        GET_PU_STORAGE_FORMAT = BVCUSDK.GARNEMEX_METHOD_PUCFG_VIDEORECORD_FORMAT_GET,
        GET_IMAGEEXPOSURE = BVCUSDK.GARNEMEX_METHOD_PUCFG_IMAGEEXPOSURE_GET,
        GET_PUCONFIG_ZFYINFO = BVCUSDK.GARNEMEX_METHOD_PUCFG_ZFYINFO_GET,
    }

    public enum CmdSendOperType
    {
        /// <summary>
        /// Zero means success, matching ResultValue.OK and bvErrorCode.BV_OK.
        /// </summary>
        NETCOMMAND_RESULT_OK = 0,
    }

    public enum CmdType
    {
        /// <summary>
        /// 16, the same value as BVCUSDK.GARNEMEX_METHOD_WITNESS_GETPULIST and
        /// GARNEMEXCmdSubMethod.GARNEMEX_SUBMETHOD_PU_LIST.
        /// </summary>
        BVC_PUCFG_QUERY_PULIST = BVCUSDK.GARNEMEX_METHOD_WITNESS_GETPULIST,
    }

    public enum OperateType
    {
        BVC_CTRL_OPER_DEFAULT = 0,
    }

    // GARNEMEX_SearchInfo.iType of device and user list searches
    public enum DeviceType
    {
        /// <summary>
        /// 6 and 8 sit above GARNEMEX_SEARCH_TYPE's 1 to 5 in the same iType field; 7 has no name.
        /// </summary>
        DEVICE_PU = 6,
        DEVICE_USER = 8,
    }

    public enum bvErrorCode
    {
        BV_OK = 0,
    }

    public enum GARNEMEX_UpdateType
    {
        UPDATE_AVTRANS_FLAG = 1,
    }

    // event codes of the file-transfer callback
    public static class FileTransProc
    {
        public enum transfer_status
        {
            /// <summary>
            /// Same numbers as TransferEvent and Code: 1 for the first stage and 3 for the finished
            /// stage.
            /// </summary>
            TRANSFER_STATUS_RECVRQCOMMAND = 1,
            TRANSFER_STATUS_FINISHED = 3,
        }
    }
}

namespace spPlugInterrelate_Cmd
{
    // SDK result codes: 0 and above succeed
    public enum ResultValue
    {
        /// <summary>
        /// OK and GARNEMEX_RESULT_S_OK are both 0, and the success codes 0 to 4 are non-negative.
        /// Every E_ code has 0xFFFF in its high half, so it is negative as int (E_FAILED -65536
        /// through E_NOTFOUND -65527), and a sign test separates the two groups.
        /// </summary>
        OK = 0,
        GARNEMEX_RESULT_S_OK = 0,
        GARNEMEX_RESULT_S_IGNORE = 1,
        GARNEMEX_RESULT_S_PENDING = 2,
        GARNEMEX_RESULT_S_CONTINUE = 3,
        GARNEMEX_RESULT_I_OPENED = 4,
        GARNEMEX_RESULT_E_FAILED = unchecked((int)0xFFFF0000),
        GARNEMEX_RESULT_E_BADREQUEST = unchecked((int)0xFFFF0001),
        GARNEMEX_RESULT_E_CONNECTFAILED = unchecked((int)0xFFFF0002),
        GARNEMEX_RESULT_E_AUTHORIZE_FAILED = unchecked((int)0xFFFF0003),
        GARNEMEX_RESULT_E_DISCONNECTED = unchecked((int)0xFFFF0004),
        /// <summary>
        /// Taken from BVSDK, so E_TIMEOUT is 0xFFFF0005 and E_UNSUPPORTED is 0xFFFF0006, filling
        /// the gap between E_DISCONNECTED and E_NOTEXIST.
        /// </summary>
        GARNEMEX_RESULT_E_TIMEOUT = SelraRix.BVSDK.EC_TIMEOUT,
        GARNEMEX_RESULT_E_UNSUPPORTED = SelraRix.BVSDK.EC_UNSUPPORT,
        GARNEMEX_RESULT_E_NOTEXIST = unchecked((int)0xFFFF0007),
        GARNEMEX_RESULT_E_ALREADYEXIST = unchecked((int)0xFFFF0008),
        GARNEMEX_RESULT_E_NOTFOUND = unchecked((int)0xFFFF0009),
    }

    // media direction of a channel or dialog (BVCUEMediaDir bits)
    public struct GARNEMEXMediaDir
    {
        public SelraRix.BVCUEMediaDir Dir;

        /// <summary>
        /// Reinterprets the raw int as flag bits without checking them, and no input throws.
        /// Convert(5) gives VIDEOSEND | AUDIOSEND, equal to GARNEMEX_MEDIADIR_VIDEO_AUDIO_SEND;
        /// Convert(64) gives a value with no named bit, and Convert(0) gives an empty direction.
        /// </summary>
        public static GARNEMEXMediaDir Convert(int mediaDir)
        {
            return new GARNEMEXMediaDir { Dir = (SelraRix.BVCUEMediaDir)mediaDir };
        }
    }

    // eventCode of GARNEMEX_Dialog_OnDialogEvent (ManagedLayer.Layer_GARNEMEX_EVENT_DIALOG_Type)
    public enum DialogEventType
    {
        /// <summary>
        /// OPENED/GARNEMEX_DialogEvent_OPEN share 1 and CLOSED/GARNEMEX_DialogEvent_CLOSE share 3,
        /// so either name matches the same eventCode. Only MEDIA_DIR_UPDATED has 2.
        /// </summary>
        DIALOG_EVENT_TYPE_OPENED = 1,
        DIALOG_EVENT_TYPE_MEDIA_DIR_UPDATED = 2,
        DIALOG_EVENT_TYPE_CLOSED = 3,
        GARNEMEX_DialogEvent_OPEN = 1,
        GARNEMEX_DialogEvent_CLOSE = 3,
    }

    // eventCode of GARNEMEX_Dialog_OnStorageEvent
    public enum DialogStoreEventType
    {
        /// <summary>
        /// Storage events 4 to 6 start after the dialog events' 1 to 3, so a given eventCode number
        /// belongs to only one of the two enums.
        /// </summary>
        DIALOG_STORE_EVENT_TYPE_REQUIRE_NAME = 4,
        DIALOG_STORE_EVENT_TYPE_OPENED = 5,
        DIALOG_STORE_EVENT_TYPE_CLOSED = 6,
    }

    // GARNEMEX_Command.iMethod
    public enum GARNEMEXCmdMainMthod
    {
        /// <summary>
        /// Query (1) and control (2) are the main methods whose sub-method lists overlap
        /// numerically, as with 0x00010000. UNKNOWN is 0, the default of an unset iMethod.
        /// </summary>
        GARNEMEX_METHOD_UNKNOWN = 0,
        GARNEMEX_METHOD_QUERY = 1,
        GARNEMEX_METHOD_CONTROL = 2,
        GARNEMEX_METHOD_SUBSCRIBE = 3,
        GARNEMEX_METHOD_RESERVED = 4,
    }

    // GARNEMEX_Command.iSubMethod on the plug-in path
    public enum GARNEMEXCmdSubMethod
    {
        /// <summary>
        /// Each non-zero member copies a BVCUSDK query constant; UNKNOWN is 0, the default of an
        /// unset sub-method.
        /// </summary>
        GARNEMEX_SUBMETHOD_UNKNOWN = 0,
        GARNEMEX_SUBMETHOD_PU_LIST = SelraRix.BVCUSDK.GARNEMEX_METHOD_WITNESS_GETPULIST,
        GARNEMEX_SUBMETHOD_USER_GROUPLIST = SelraRix.BVCUSDK.GARNEMEX_METHOD_USER_UCFG_GROUPLIST_GET,
        GARNEMEX_SUBMETHOD_USER_USERLIST = SelraRix.BVCUSDK.GARNEMEX_METHOD_USER_UCFG_USERLIST_GET,
        GARNEMEX_SUBMETHOD_SEARCH_LIST = SelraRix.BVCUSDK.GARNEMEX_METHOD_SEARCH_FILE,
        GARNEMEX_SUBMETHOD_PU_DEVICEINFO = SelraRix.BVCUSDK.GARNEMEX_METHOD_PUCFG_DEVICEINFO_GET,
        GARNEMEX_SUBMETHOD_PU_ALERTIN = SelraRix.BVCUSDK.GARNEMEX_METHOD_PUCFG_ALERTIN_GET,
        GARNEMEX_SUBMETHOD_NRU_LIST = SelraRix.BVCUSDK.GARNEMEX_METHOD_CSUCFG_NRULIST_GET,
    }
}

namespace GARNEMEX
{
    // method codes of the protobuf path (ManagedLayer_CuSendRequest / OnResponseProtobuf)
    public enum GARNEMEX_METHOD_NS
    {
        /// <summary>
        /// Read with the sub-method layout, 0x00080000 has high half 8 and low half 0, a resource
        /// number no other code here uses.
        /// </summary>
        GARNEMEX_METHOD_CUSTOM = 0x00080000,
    }

    // custom methods carry a ManagedLayer.LayerCustomMethodType
    public enum GARNEMEX_METHOD_CUSTOM_NS
    {
        /// <summary>
        /// Values come from ManagedLayer.LayerCustomMethodType, so they follow the native layer's
        /// numbering and have no literal in this file.
        /// </summary>
        GARNEMEX_METHOD_CUSTOM_FILE_NOTIFY = ManagedLayer.LayerCustomMethodType.LCMT_BVFileTransferEvent,
        GARNEMEX_METHOD_CUSTOM_DIALOG_OPEN = ManagedLayer.LayerCustomMethodType.LCMT_GARNEMEX_Dialog_OnEvent,
    }

    public enum GARNEMEX_METHOD_SEARCH_NS
    {
        METHOD_ID_SEARCH = 1,
    }

    public enum GARNEMEX_METHOD_SUBID_SEARCH_NS
    {
        /// <summary>
        /// 0x1800, the same number as BVCUSDK.GARNEMEX_METHOD_SEARCH_FILE and
        /// BVSDKAdapter.GARNEMEX_SUBMETHOD_SEARCH_USER.
        /// </summary>
        GARNEMEX_METHOD_SUBID_SEARCH_FILE = 0x1800,
    }
}
