/*
 * Converts numeric SDK codes into display text: result codes, command (sub-method) codes, alarm
 * event types, local voice-clip recorder results and record types. Each method switches on the
 * code and asks MultiLanguage for a localized string by section and key, passing a Chinese default
 * text along with the key. Codes that no case names fall to a generic word followed by the raw
 * number, so an unknown code still produces readable text that carries its value. The methods are
 * static, keep no state and do not depend on one another's call order; only ConvertEvent2String
 * forwards to another method here.
 */
using System;
using spPlugInterrelate_Cmd;

namespace SelraRix
{
    // texts for SDK codes, in the language of MultiLanguage (section "BVSDKAdapter")
    public static partial class BVSDKAdapter
    {
        /// <summary>
        /// Every key in this class except the event texts is looked up in the "BVSDKAdapter"
        /// section, so a new key for these methods belongs there; the default text goes to
        /// MultiLanguage with the key and section.
        /// </summary>
        private static string Text(string key, string defaultText)
        {
            return MultiLanguage.ConvertString("BVSDKAdapter", key, defaultText);
        }

        // text of an SDK result, e.g. appended to "open channel failed"
        public static string ConvertResultToString(int errorCode, EScenes scene)
        {
            // Only the listed result codes get their own text; the scene argument changes the
            // wording of just one case, NOTEXIST, and is ignored by all the others.
            switch (errorCode)
            {
                case (int)ResultValue.GARNEMEX_RESULT_S_OK: return Text("RESULT_OK", "成功");
                case (int)ResultValue.GARNEMEX_RESULT_E_BADREQUEST: return Text("RESULT_BADREQUEST", "请求参数错误");
                case (int)ResultValue.GARNEMEX_RESULT_E_CONNECTFAILED: return Text("RESULT_CONNECTFAILED", "连接服务器失败");
                case (int)ResultValue.GARNEMEX_RESULT_E_AUTHORIZE_FAILED: return Text("RESULT_AUTHORIZE_FAILED", "用户名或密码错误");
                case (int)ResultValue.GARNEMEX_RESULT_E_DISCONNECTED: return Text("RESULT_DISCONNECTED", "与服务器的连接已断开");
                case (int)ResultValue.GARNEMEX_RESULT_E_TIMEOUT: return Text("RESULT_TIMEOUT", "超时");
                case (int)ResultValue.GARNEMEX_RESULT_E_UNSUPPORTED: return Text("RESULT_UNSUPPORTED", "不支持该操作");
                case (int)ResultValue.GARNEMEX_RESULT_E_NOTEXIST:
                    // The same not-exist code reads as "device or channel not online" when the
                    // failure came from opening a channel (scene ON_OPEN_CHANNEL), and as the
                    // generic "object does not exist" for any other scene.
                    return scene == EScenes.ON_OPEN_CHANNEL ? Text("RESULT_CHANNEL_NOTEXIST", "设备或通道不在线") : Text("RESULT_NOTEXIST", "对象不存在");
                case (int)ResultValue.GARNEMEX_RESULT_E_ALREADYEXIST: return Text("RESULT_ALREADYEXIST", "对象已存在");
                case (int)ResultValue.GARNEMEX_RESULT_E_NOTFOUND: return Text("RESULT_NOTFOUND", "文件不存在");
                // These three cases use int constants directly instead of casting an enum member,
                // and the one after them comes from GARNEMEX_Result rather than ResultValue; all
                // case values must differ or the switch will not compile.
                case GARNEMEX_RESULT_E_REQUEST_DATA_SENT: return Text("RESULT_REQUEST_DATA_SENT", "请求已发送");
                case GARNEMEX_SUBRESULT_PERMISSION_NOT_ENOUGH: return Text("RESULT_PERMISSION_NOT_ENOUGH", "权限不足");
                case GARNEMEX_SUBRESULT_CONFERENCE_PARTICIPATOR_BUSY: return Text("RESULT_PARTICIPATOR_BUSY", "对方忙");
                case (int)GARNEMEX_Result.BVC_CFG_OPEN_DIALOG_FOUNDER_BUSY: return Text("RESULT_FOUNDER_BUSY", "对方正忙");
                default:
                    // An unnamed code is labelled success or failure as SUCCEEDED judges it, then
                    // shown as eight hex digits. X8 prints a negative int in two's complement, so
                    // 255 gives "(0x000000FF)" and -1 gives "(0xFFFFFFFF)".
                    return (SUCCEEDED(errorCode) ? Text("RESULT_OK", "成功") : Text("RESULT_FAILED", "失败"))
                        + "(0x" + errorCode.ToString("X8") + ")";
            }
        }

        // name of the command a (sub)method code belongs to; dva tells the manual record/snapshot kinds apart
        public static string ConvertSubMethodToString(int subMethod, EDifVideoAudio dva)
        {
            // Most cases are named method constants, some qualified with BVCUSDK; three code pairs
            // depend on dva to pick between two texts for the same command.
            switch (subMethod)
            {
                case GARNEMEX_METHOD_PU_SET_DEV_INFO: return Text("SET_DEV_INFO", "设置设备信息");
                case GARNEMEX_METHOD_PU_SET_CHANNEL_INFO: return Text("SET_CHANNEL_INFO", "设置通道信息");
                case GARNEMEX_METHOD_PU_CHANGE_INFO: return Text("CHANGE_INFO", "修改设备信息");
                case GARNEMEX_METHOD_PU_SET_PTZ_INFO: return Text("PTZ_CONTROL", "云台控制");
                case GARNEMEX_METHOD_PU_SET_PTZ_ATTR: return Text("SET_PTZ_ATTR", "设置云台属性");
                case GARNEMEX_METHOD_PU_SET_ENC_PARAM: return Text("SET_ENC_PARAM", "设置编码参数");
                case GARNEMEX_METHOD_PU_SET_GPS_CONFIG: return Text("SET_GPS_CONFIG", "设置GPS参数");
                case GARNEMEX_METHOD_RECORD_SET_VIDEO_HANDLE: return Text("SET_VIDEOIN", "设置视频输入");
                case GARNEMEX_METHOD_RECORD_SET_AUDIO_HANDLE: return Text("SET_AUDIOIN", "设置音频输入");
                case GARNEMEX_METHOD_RECORD_SET_ALERT_OUT_HANDLE: return Text("SET_ALERTOUT", "设置报警输出");
                case GARNEMEX_METHOD_RECORD_ALERT_OUT: return Text("ALERTOUT_CONTROL", "报警输出控制");
                case GARNEMEX_METHOD_STORAGE_FORMAT: return Text("STORAGE_FORMAT", "格式化存储器");
                case GARNEMEX_METHOD_DEV_PU_UPGRADE: return Text("PU_UPGRADE", "设备升级");
                case GARNEMEX_METHOD_PU_MANUAL_RECORD:
                    // For a device manual record the text says sound recording only when dva is
                    // on_Pu_open_audio_and_on_CU_open_video; the platform record case below tests
                    // a different value, on_Pu_open_video_and_on_CU_open_audio, so the two are not
                    // symmetric.
                    return dva == EDifVideoAudio.on_Pu_open_audio_and_on_CU_open_video ? Text("PU_SOUND_RECORD", "设备录音") : Text("PU_RECORD", "设备录像");
                case GARNEMEX_METHOD_NRU_MANUAL_RECORD:
                    return dva == EDifVideoAudio.on_Pu_open_video_and_on_CU_open_audio ? Text("NRU_SOUND_RECORD", "平台录音") : Text("NRU_RECORD", "平台录像");
                case GARNEMEX_METHOD_PU_SNAPSHOT:
                    // Both snapshot kinds share the single PU snapshot code; eNoAudioHaveVideo
                    // selects the platform snapshot text and every other dva value selects the
                    // device snapshot text.
                    return dva == EDifVideoAudio.eNoAudioHaveVideo ? Text("NRU_SNAPSHOT", "平台抓拍") : Text("PU_SNAPSHOT", "设备抓拍");
                case GARNEMEX_METHOD_DEV_MGR_ADD_GROUP: return Text("ADD_PU_GROUP", "添加设备组");
                case GARNEMEX_METHOD_DEV_MGR_MOD_GROUP: return Text("MOD_PU_GROUP", "修改设备组");
                case GARNEMEX_METHOD_DEV_MGR_DEL_GROUP: return Text("DEL_PU_GROUP", "删除设备组");
                case GARNEMEX_METHOD_USER_GROUP_ADD: return Text("ADD_USER_GROUP", "添加用户组");
                case GARNEMEX_METHOD_USER_GROUP_MODIFY: return Text("MOD_USER_GROUP", "修改用户组");
                case GARNEMEX_METHOD_USER_GROUP_DEL: return Text("DEL_USER_GROUP", "删除用户组");
                case GARNEMEX_METHOD_USER_ADD: return Text("ADD_USER", "添加用户");
                case GARNEMEX_METHOD_USER_MODIFY: return Text("MOD_USER", "修改用户");
                case GARNEMEX_METHOD_USER_DEL: return Text("DEL_USER", "删除用户");
                case GARNEMEX_METHOD_USER_CONFIG: return Text("MOD_PASSWORD", "修改密码");
                // This case and the three region cases further down are written as literal
                // numbers; like every case label they must not equal any named constant in this
                // switch, or the code will not compile.
                case 0x00022007: return Text("KICKOUT_USER", "踢出用户");
                case GARNEMEX_METHOD_CONFERENCE_CREATE: return Text("CONF_CREATE", "创建会议");
                case GARNEMEX_METHOD_CONFERENCE_ADD: return Text("CONF_ADD", "邀请参会");
                case GARNEMEX_METHOD_CONFERENCE_DEL: return Text("CONF_DEL", "删除参会者");
                case GARNEMEX_METHOD_CONFERENCE_MOD: return Text("CONF_MOD", "修改参会者");
                case GARNEMEX_METHOD_CONFERENCE_JOIN: return Text("CONF_JOIN", "加入会议");
                case GARNEMEX_METHOD_CONFERENCE_START: return Text("CONF_START", "开始会议");
                case GARNEMEX_METHOD_CONFERENCE_STOP: return Text("CONF_STOP", "结束会议");
                case GARNEMEX_METHOD_CONFERENCE_MOD_INFO: return Text("CONF_MOD_INFO", "修改会议");
                case GARNEMEX_METHOD_CONFERENCE_MOD_VOLUME: return Text("CONF_MOD_VOLUME", "修改音量");
                case GARNEMEX_METHOD_CONFERENCE_START_SPEECH: return Text("CONF_START_SPEECH", "开始发言");
                case GARNEMEX_METHOD_CONFERENCE_STOP_SPEECH: return Text("CONF_STOP_SPEECH", "结束发言");
                case GARNEMEX_METHOD_IM_SEND_MSG: return Text("IM_SEND_MSG", "发送消息");
                case GARNEMEX_METHOD_STORAGE_ADD_SCHEDULE: return Text("ADD_SCHEDULE", "添加存储计划");
                case GARNEMEX_METHOD_STORAGE_DEL_SCHEDULE: return Text("DEL_SCHEDULE", "删除存储计划");
                case GARNEMEX_METHOD_NRU_CTRL_SET_NRU_INFO: return Text("SET_NRU_INFO", "设置NRU信息");
                case GARNEMEX_METHOD_PU_EVENT_ADD_ACTION: return Text("ADD_LINKACTION", "添加报警联动");
                case GARNEMEX_METHOD_PU_EVENT_SET_ACTION: return Text("SET_LINKACTION", "修改报警联动");
                case GARNEMEX_METHOD_PU_EVENT_DEL_ACTION: return Text("DEL_LINKACTION", "删除报警联动");
                case 0x00022900: return Text("ADD_REGION", "添加区域");
                case 0x00022901: return Text("MOD_REGION", "修改区域");
                case 0x00022902: return Text("DEL_REGION", "删除区域");
                case GARNEMEX_METHOD_DECODER_CTRL_SET_DEV_INFO: return Text("SET_DECODER_INFO", "设置解码器信息");
                case GARNEMEX_METHOD_DECODER_CTRL_SET_OPTIONS: return Text("SET_DECODER_OPTIONS", "设置解码器参数");
                case GARNEMEX_METHOD_DECODER_CTRL_DECODE: return Text("SET_DECODER_CHANNEL", "设置解码通道");
                case GARNEMEX_METHOD_DECODER_CTRL_DISPLAY: return Text("SET_DISPLAY_CHANNEL", "设置显示通道");
                case GARNEMEX_METHOD_CMS_BWLIST_SET: return Text("SET_BWLIST", "设置黑白名单");
                case BVCUSDK.GARNEMEX_METHOD_WITNESS_GETPULIST: return Text("GET_PU_LIST", "获取设备列表");
                case BVCUSDK.GARNEMEX_METHOD_BASE_GETCURTIME: return Text("GET_SERVER_TIME", "获取服务器时间");
                case BVCUSDK.GARNEMEX_METHOD_USER_UCFG_GROUPLIST_GET: return Text("GET_GROUP_LIST", "获取用户组列表");
                case BVCUSDK.GARNEMEX_METHOD_USER_UCFG_GROUPINFO_GET: return Text("GET_GROUP_INFO", "获取用户组信息");
                case BVCUSDK.GARNEMEX_METHOD_USER_UCFG_USERLIST_GET: return Text("GET_USER_LIST", "获取用户列表");
                case BVCUSDK.GARNEMEX_METHOD_USER_UCFG_USERINFO_GET: return Text("GET_USER_INFO", "获取用户信息");
                case BVCUSDK.GARNEMEX_METHOD_SEARCH_FILE: return Text("SEARCH", "搜索");
                case BVCUSDK.GARNEMEX_METHOD_PUCFG_SERVERINFO_GET: return Text("GET_SERVER_INFO", "获取设备服务器信息");
                case BVCUSDK.GARNEMEX_METHOD_PUCFG_ETHERNET_GET: return Text("GET_ETHERNET", "获取设备以太网");
                case BVCUSDK.GARNEMEX_METHOD_PUCFG_WIFI_GET: return Text("GET_WIFI", "获取设备wifi");
                case BVCUSDK.GARNEMEX_METHOD_PUCFG_RADIO_GET_STATICPARAM: return Text("GET_RADIO", "获取设备无线网络");
                default:
                    // An unknown command shows the generic "command" word followed by the code in
                    // eight hex digits, e.g. 0x1234 gives "(0x00001234)" after the word.
                    return Text("UNKNOWN_COMMAND", "命令") + "(0x" + subMethod.ToString("X8") + ")";
            }
        }

        // text of an alarm event type (GARNEMEX_Event_Source.iEventType)
        public static string ConvertEventType2String(int iEventType)
        {
            // Casting any int to the enum succeeds even for values the enum does not define; such
            // values simply reach the default case. Unlike the other methods, the named event
            // texts are read from the "FormCreateSource" section with that section's own keys, so
            // renaming them must happen there.
            switch ((GARNEMEX_Event_Type)iEventType)
            {
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_DISKERROR: return MultiLanguage.ConvertString("FormCreateSource", "strErrorDisk", "磁盘错误");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_FACE_DETECT: return MultiLanguage.ConvertString("FormCreateSource", "strFace", "人脸识别报警");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_VIDEOLOS: return MultiLanguage.ConvertString("FormCreateSource", "strVideoLose", "视频丢失");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_MD: return MultiLanguage.ConvertString("FormCreateSource", "strMovementCheck", "运动检测");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_SHELTERALARM: return MultiLanguage.ConvertString("FormCreateSource", "strVideoShelter", "视频遮挡");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_ALERTIN: return MultiLanguage.ConvertString("FormCreateSource", "str_ALERT_IN", "报警输入");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_ALERTTIMED: return MultiLanguage.ConvertString("FormCreateSource", "strAlermCycle", "周期报警");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_ONLINE: return MultiLanguage.ConvertString("FormCreateSource", "strDeviceOnLine", "设备上线");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_OFFLINE: return MultiLanguage.ConvertString("FormCreateSource", "strDeviceOffLine", "设备下线");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_LOWTEMP: return MultiLanguage.ConvertString("FormCreateSource", "str_ALERT_LOW_TEMPERATURE", "低温报警");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_HIGHTEMP: return MultiLanguage.ConvertString("FormCreateSource", "str_ALERT_HIGH_TEMPERATURE", "高温报警");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_LOWSPEED: return MultiLanguage.ConvertString("FormCreateSource", "str_ALERT_LOW_VELOCITY", "低速报警");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_OVERSPEED: return MultiLanguage.ConvertString("FormCreateSource", "str_ALERT_HIGH_VELOCITY", "超速报警");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_IN_AREA: return MultiLanguage.ConvertString("FormCreateSource", "str_ALERT_IN_AREA", "进入区域");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_OUT_AREA: return MultiLanguage.ConvertString("FormCreateSource", "str_ALERT_OUT_AREA", "离开区域");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_LOWPRESSURE: return MultiLanguage.ConvertString("FormCreateSource", "str_ALERT_LOW_VOLTAGE", "低压报警");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_HIGHPRESSURE: return MultiLanguage.ConvertString("FormCreateSource", "str_ALERT_HIGH_VOLTAGE", "高压报警");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_STILL: return MultiLanguage.ConvertString("FormCreateSource", "str_DEVICE_STILL", "设备静止不动报警");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_INVERTED: return MultiLanguage.ConvertString("FormCreateSource", "str_DEVICE_INVERTED", "设备被倒立放置报警");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_REMBATTERY: return MultiLanguage.ConvertString("FormCreateSource", "str_REMBATTERY", "设备电池被拆");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_DISASSEMBLE: return MultiLanguage.ConvertString("FormCreateSource", "str_DISASSEMBLE", "设备被拆卸");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_NET_NRUONLINE: return MultiLanguage.ConvertString("FormCreateSource", "strServerOnLine", "存储服务器上线");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_NET_NRUOFFLINE: return MultiLanguage.ConvertString("FormCreateSource", "strServerOffLine", "存储服务器下线");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_NET_CULOGIN: return MultiLanguage.ConvertString("FormCreateSource", "strLogin", "用户登录");
                case GARNEMEX_Event_Type.GARNEMEX_EVENT_NET_CULOGOUT: return MultiLanguage.ConvertString("FormCreateSource", "strLogout", "用户注销");
                // Unknown events fall back to a key in this class's own section with the number in
                // decimal, e.g. 9999 gives "(9999)" after the generic "event" word.
                default: return Text("UNKNOWN_EVENT", "事件") + "(" + iEventType + ")";
            }
        }

        // sub type text of an alarm event record (its sub type is the event type)
        public static string ConvertEvent2String(int subType)
        {
            // An alarm event record's sub type uses the event type numbering, so it is resolved by
            // the same table rather than a separate one.
            return ConvertEventType2String(subType);
        }

        // text of a local voice clip recorder result (0 = started/stopped)
        public static string ConvertRecordingVoiceClipResultToString(int result)
        {
            // Zero reuses the shared RESULT_OK text; any nonzero result, negative ones included,
            // gives the recorder-unavailable text with the number in decimal, e.g. 5 gives "(5)".
            return result == 0 ? Text("RESULT_OK", "成功") : Text("VOICE_RECORD_FAILED", "录音设备不可用") + "(" + result + ")";
        }

        // why a recorded file was made (GARNEMEX_Search_FileInfo.iRecordType)
        public static string GetRecordReason(int iRecordType)
        {
            // Values 0, 1 and 2 map to manual, timed and alarm recording; every other value,
            // including negatives, is reported as "other" with no number shown, so distinct
            // unknown types read the same.
            switch (iRecordType)
            {
                case 0: return Text("RECORD_MANUAL", "手动录像");
                case 1: return Text("RECORD_TIMING", "定时录像");
                case 2: return Text("RECORD_ALARM", "报警录像");
                default: return Text("RECORD_OTHER", "其他");
            }
        }
    }
}
