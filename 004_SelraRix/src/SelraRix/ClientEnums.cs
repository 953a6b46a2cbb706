namespace SelraRix
{
    /// <summary>Prompt of a show-message alarm action.</summary>
    public enum Action_ShowMsg_SoundAlertType
    {
        NONE = 0,
        SOUND = 1,
        SHOCK = 2,
        SOUND_AND_SHOCK = 3,
    }

    public static class BVCUDEF
    {
        /// <summary>Stream directions of an open-dialog action (iAVStreamDir bits, as the media-dir bits).</summary>
        [System.Flags]
        public enum eBVAVStreamDir
        {
            BV_AVSTREAMDIR_TALKUP = 4,
        }
    }

    /// <summary>Link through which a device is online (iOnlineThrough).</summary>
    public enum EDEV_ONLINE_THROUGH
    {
        EDT_UNKONWN = 0,
        EDT_ETHERNET = 1,
        EDT_WIFI = 2,
        EDT_RADIO = 3,
    }

    /// <summary>Results of the command send functions of UserGroupInfo.</summary>
    public enum ErrorCode_Define
    {
        SUCCESS = 0,
        COMMAND_EXECUTE_FAIL = 1,
    }

    /// <summary>
    /// Index of an alarm event in Configuration.AlarmModeList and its sound list (the order of
    /// Configuration.AlarmEventModeConfig).
    /// </summary>
    public enum EventSourceIndex
    {
        INDEX_DISKERROR = 0,
        INDEX_FACE = 1,
        INDEX_FALLDOWN = 2,
        INDEX_SOS = 3,
        INDEX_VIDEOLOST = 4,
        INDEX_VIDEOMD = 5,
        INDEX_VIDEOOCCLUSION = 6,
        INDEX_ALERTIN = 7,
        INDEX_PUONLINE = 9,
        INDEX_PUOFFLINE = 10,
        INDEX_LOWTEMPERATURE = 11,
        INDEX_HIGHTEMPERATURE = 12,
        INDEX_SLOWSPEED = 13,
        INDEX_OVERSPEED = 14,
        INDEX_INTOREGION = 15,
        INDEX_OUTREGION = 16,
        INDEX_LOWVOLTAGE = 17,
        INDEX_HIGHVOLTAGE = 18,
        INDEX_DEVICESTILL = 19,
        INDEX_DEVICEINVERTED = 20,
        INDEX_REMBATTERY = 21,
        INDEX_DISASSEMBLE = 22,
        INDEX_TAKEOFFHAT = 26,
        INDEX_COLLIDHAT = 27,
    }

    /// <summary>
    /// How an alarm event is shown (bits of an AlarmModeList value). The whole value
    /// PARAME_DEVLINKSERVER_OFFLINE means every way at once.
    /// </summary>
    public enum EventSourceParam
    {
        PARAMS_DEVICE_FLICKER = 1,
        PARAMS_AUDIO = 2,
        PARAMS_MAP = 4,
        PARAMS_ALARM_LIST = 8,
        PARAMS_EVENT_MESSAGE = 16,
        PARAME_DEVLINKSERVER_OFFLINE = 32,
    }

    /// <summary>Kind of police officer of a map mark.</summary>
    public enum GARNEMEX_POLICETYPE
    {
        GARNEMEX_POLICETYPE_UNKNOWN = 0,
    }

    /// <summary>Search kinds (GARNEMEX_SearchInfo.iType) of the conference searches.</summary>
    public enum GARNEMEXQueryType
    {
        GARNEMEX_QUERY_TYPE_IM_HISTORY_MESSAGE = 9,
    }

    /// <summary>Sub types of local-operation event records (Event.OperationEvent numbering).</summary>
    public enum LocalOperationEventSubType
    {
        OpenChannel = Event.OperationEvent.OpenPuDialog,
        AVTransferStatusChanged = Event.OperationEvent.ModifyPuDialog,
        SessionOperation = Event.OperationEvent.ClosePuDialog,
    }

    /// <summary>Sub types of remote-operation event records (Event.OperationEvent numbering).</summary>
    public enum RemoteOperationEventSubType
    {
        AccessAuthorityChanged = Event.OperationEvent.UserChange,
    }

    /// <summary>Sub types of system event records (Event.SystemEvent numbering).</summary>
    public enum SystemEventSubType
    {
        LocalStorageError = Event.SystemEvent.StorageError,
    }

    /// <summary>Which panel a map object belongs to.</summary>
    public enum MapObjectParent
    {
        MAP_OBJECT_PARENT_MONITOR = 0,
        MAP_OBJECT_PARENT_PLAY_RECORD = 1,
    }

    /// <summary>Kind of the map object last selected.</summary>
    public enum MapObjectType
    {
        MAP_OBJECT_TYPE_NULL,
        MAP_OBJECT_TYPE_POINT,
        MAP_OBJECT_TYPE_LINE,
        MAP_OBJECT_TYPE_POINT_LINE,
    }
}
