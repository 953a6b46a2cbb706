/*
 * Gives readable names to numeric codes used when sending commands and setting up linkage. Most
 * members take their value from constants on NetworkCmdSend.NetCommand, Event.OperationEvent or
 * GARNEMEX_Event_ActionType, so each stays equal to its source; the rest are literal numbers.
 * Several enums repeat the same values under other names.
 */
using SelraRix;

namespace ElleVo
{
    /// <summary>
    /// NetCommand.sendFunction 的返回值（与 FormDeleteDevice 返回的 10001/10002 相同）
    /// </summary>
    public enum NetCommandReturn
    {
        /// <summary>
        /// CNT_RETURN_OK equals DefResError.ABS_ERR_SUCCEED. CNT_RETURN_ERROR equals ABS_ERR_FAILED
        /// and GARNEMEXResult.BV_CU_ERR_UNKNOWN. A raw return code compares the same way against
        /// any of them.
        /// </summary>
        CNT_RETURN_OK = NetworkCmdSend.NetCommand.DELETE_CMD_AFTER_SEND,
        CNT_RETURN_ERROR = NetworkCmdSend.NetCommand.DELETE_CMD_IMMEDIATE,
    }

    /// <summary>
    /// 用户、群组命令的 commandType（与修改用户的 139268 同一编号段）
    /// </summary>
    public enum XMessageID
    {
        /// <summary>
        /// Literal numbers, not drawn from any shown constant; they must match what the receiving
        /// side expects for these commands.
        /// </summary>
        MSG_CU_UCFG_GROUP_MOD = 139265,
        MSG_CU_UCFG_USER_ADD = 139267,
    }

    /// <summary>
    /// 本地操作事件的子类型
    /// </summary>
    public enum CU_EVENT_OPT_TYPE
    {
        /// <summary>
        /// Both values come from Event.OperationEvent, so they follow any change made there.
        /// </summary>
        S_DEVICE_RESTART = Event.OperationEvent.RebootPu,
        S_DEVICE_STOP = Event.OperationEvent.Shutdown,
    }

    /// <summary>
    /// 删除设备未执行时的结果
    /// </summary>
    public enum GARNEMEXResult
    {
        BV_CU_ERR_UNKNOWN = NetworkCmdSend.NetCommand.DELETE_CMD_IMMEDIATE,
    }

    /// <summary>
    /// 设备配置命令类型
    /// </summary>
    public class PuConfigs
    {
        public enum CONFIG_FUNCTIONS
        {
            FUNC_PTZ_KEY = 65543,
        }
    }
}

namespace ElleVo.AlarmEventManager
{
    /// <summary>
    /// 联动动作类型（GARNEMEX_Event_ActionType 的编号）
    /// </summary>
    public enum BVSDK_ALARMACTION
    {
        /// <summary>
        /// E_AlarmEventActionBit below uses the same five constants, so a value converts between
        /// the two enums by a cast.
        /// </summary>
        GARNEMEX_ALARMACTION_PU = GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_RECORD,
        GARNEMEX_ALARMACTION_ALARM = GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_ALERTOUT,
        GARNEMEX_ALARMACTION_SNAP = GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_SNAPSHOT,
        GARNEMEX_ALARMACTION_REC = GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_EVENTRECORD,
        GARNEMEX_ALARMACTION_DIALOG = GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_CU_OPENCHN,
    }

    /// <summary>
    /// 批量联动的动作类型（与 BVSDK_ALARMACTION 相同）
    /// </summary>
    public enum E_AlarmEventActionBit
    {
        E_ACTIONBIT_RECORD_PU = GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_RECORD,
        E_ACTIONBIT_OUTPUT_ALERT = GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_ALERTOUT,
        E_ACTIONBIT_SNAPSHOT = GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_SNAPSHOT,
        E_ACTIONBIT_EVENT_RECORD = GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_EVENTRECORD,
        E_ACTIONBIT_OPENDIALOG = GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_CU_OPENCHN,
    }

    /// <summary>
    /// 批量联动规则的类型（stBase.iType）：逐个设备为 2，全部设备为 3
    /// </summary>
    public enum E_AlarmEventTypeBit
    {
        AEB_Event_UpSource = 2,
        AEB_Event_Global = 3,
    }

    /// <summary>
    /// 联动“立即开始”“永不结束”时发送的固定起止时间：1970-01-01 00:00:00 至 9999-01-01 00:00:00
    /// </summary>
    public enum LINKAGE_TIME_DEFALT
    {
        /// <summary>
        /// Several members share a value (1 for month and day, 0 for hour, minute and second).
        /// ToString or Enum.GetName on such a value may return any of those names, so read the
        /// fields by name and cast them to int.
        /// </summary>
        LINKAGE_STARTTIME_YEAR = 1970,
        LINKAGE_STARTTIME_MONTH = 1,
        LINKAGE_STARTTIME_DAY = 1,
        LINKAGE_STARTTIME_HOUR = 0,
        LINKAGE_STARTTIME_MINUTE = 0,
        LINKAGE_STARTTIME_SECOND = 0,
        LINKAGE_ENDTIME_YEAR = 9999,
        LINKAGE_ENDTIME_MONTH = 1,
        LINKAGE_ENDTIME_DAY = 1,
        LINKAGE_ENDTIME_HOUR = 0,
        LINKAGE_ENDTIME_MINUTE = 0,
        LINKAGE_ENDTIME_SECOND = 0,
    }
}

namespace SelraRix
{
    /// <summary>
    /// 设置云台预置点命令的操作类型
    /// </summary>
    public enum DefCmdOper
    {
        /// <summary>
        /// A literal -1, not taken from any other constant.
        /// </summary>
        CMD_SET = -1,
    }

    /// <summary>
    /// 预置点设置命令的返回值（NetCommand.sendFunction）
    /// </summary>
    public enum DefResError
    {
        ABS_ERR_SUCCEED = NetworkCmdSend.NetCommand.DELETE_CMD_AFTER_SEND,
        ABS_ERR_FAILED = NetworkCmdSend.NetCommand.DELETE_CMD_IMMEDIATE,
    }

    /// <summary>
    /// 云台停止时是否回到原点
    /// </summary>
    public enum bvc_ptz_control_stop_mode
    {
        BVC_PTZ_MODE_STOP_GO_ORIGN = 0,
        BVC_PTZ_MODE_STOP_NOT_GO_ORIGN = 1,
    }
}
