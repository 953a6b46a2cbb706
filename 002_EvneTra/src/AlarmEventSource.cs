using SelraRix;

namespace EvneTra
{
    /// <summary>
    /// Bits of an alarm event's mode (config.AlarmModeList) as the alarm-event settings page names
    /// them; they are the bits AlarmEventMode acts on (EventSourceParam).
    /// </summary>
    public enum AlarmEventSource
    {
        AlarmSourceFail = EventSourceParam.PARAMS_DEVICE_FLICKER,
        AlarmMapFlicker = EventSourceParam.PARAMS_MAP,
        AlarmInsertEvent = EventSourceParam.PARAMS_ALARM_LIST,
        AlarmShowMessage = EventSourceParam.PARAMS_EVENT_MESSAGE,
    }

    /// <summary>
    /// The sound bit of an alarm event's mode.
    /// </summary>
    public enum AlarmEventAudio
    {
        AlarmSourceAudio = EventSourceParam.PARAMS_AUDIO,
    }
}
