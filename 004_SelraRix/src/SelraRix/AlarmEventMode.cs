/*
 * Turns an incoming device event into user-facing alerts. StartAlertToUser maps the raw event type
 * to a slot index, reads that slot's alarm-mode flag word and audio path from the configuration
 * (falling back to a bundled tone file), and passes them to AlertEvent. AlertEvent tests the flags
 * and queues the matching handlers onto the main form's UI thread with BeginInvoke, so device
 * flicker, audio, map flicker, alarm-list insertion and the status message run asynchronously
 * there. Each handler only forwards to cuToInterface on the shared GlobalParam, which also
 * supplies the configuration and the form.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace SelraRix
{
    public class AlarmEventMode
    {
        /// <summary>
        /// Shared state: config gives alarm modes, audio paths and NodeBlinkTime, mainForm is the
        /// thread BeginInvoke targets, and cuToInterface carries out every UI action.
        /// </summary>
        GlobalParam m_globalParam = null;
        /// <summary>
        /// These delegates are built once in the constructor and reused by every BeginInvoke in
        /// AlertEvent; each matches the private delegate type declared beside its handler.
        /// </summary>
        OnDeviceFlicker delegateOnDeviceFlicker = null;
        OnPlayAudio delegateOnPlayAudio = null;
        OnMapFlicker delegateOnMapFlicker = null;
        OnInsertAlarmList delegateOnInserAlarmList = null;
        OnShowMessage delegateOnShowMessage = null;

        public AlarmEventMode(GlobalParam global)
        {
            m_globalParam = global;

            delegateOnDeviceFlicker = new OnDeviceFlicker(procDeviceFlicker);
            delegateOnPlayAudio = new OnPlayAudio(procPlayAudio);
            delegateOnMapFlicker = new OnMapFlicker(procMapFlicker);
            delegateOnInserAlarmList = new OnInsertAlarmList(procInsertAlarmList);
            delegateOnShowMessage = new OnShowMessage(procShowAlarmEventMessage);
        }

        /// <summary>
        /// 启动告警
        /// </summary>
        /// <param name="source"></param>
        public void StartAlertToUser(GARNEMEX_Event_Source source)
        {
            // Event types with no slot come back as -1 and produce no alert.
            int iEventIndex = GetEventSourceTypeIndex(source.iEventType);
            if (iEventIndex < 0) return;
            // Emptiness is tested before GetAlarmModeList is called, while the slot bound below is
            // tested after it.
            if (m_globalParam.config.AlarmModeList.Count <= 0) return;

            m_globalParam.config.GetAlarmModeList();
            string audioFile = m_globalParam.config.getAlarmEventAudioPathValue(iEventIndex);
            // A slot past the end of the list is dropped; for example slot 31 with only 20
            // configured modes returns here.
            if (iEventIndex >= m_globalParam.config.AlarmModeList.Count) return;
            // The stored mode is read as a bit-flag word that AlertEvent decodes.
            int iEventSourceParam = (int)m_globalParam.config.AlarmModeList[iEventIndex];

            // A default tone is chosen only when the configuration gives no path for this slot.
            if (string.IsNullOrEmpty(audioFile))
            {
                string audioName = string.Empty;
                // The slot index is cast to EventSourceIndex, so the cases rely on that enum
                // lining up with the slots GetEventSourceTypeIndex hands out.
                switch ((EventSourceIndex)iEventIndex)
                {
                    case EventSourceIndex.INDEX_DISKERROR:
                        audioName = "alarmTone1.wav";
                        break;
                    case EventSourceIndex.INDEX_SOS:
                    case EventSourceIndex.INDEX_FACE:
                    case EventSourceIndex.INDEX_FALLDOWN:
                        audioName = "alarmTone2.wav";
                        break;
                    case EventSourceIndex.INDEX_VIDEOLOST:
                    case EventSourceIndex.INDEX_VIDEOMD:
                    case EventSourceIndex.INDEX_VIDEOOCCLUSION:
                        audioName = "alarmTone3.wav";
                        break;
                    case EventSourceIndex.INDEX_ALERTIN:
                    case EventSourceIndex.INDEX_LOWTEMPERATURE:
                    case EventSourceIndex.INDEX_HIGHTEMPERATURE:
                    case EventSourceIndex.INDEX_LOWVOLTAGE:
                    case EventSourceIndex.INDEX_HIGHVOLTAGE:
                        audioName = "alarmTone4.wav";
                        break;
                    case EventSourceIndex.INDEX_PUONLINE:
                    case EventSourceIndex.INDEX_PUOFFLINE:
                        audioName = "alarmTone5.wav";
                        break;
                    case EventSourceIndex.INDEX_SLOWSPEED:
                    case EventSourceIndex.INDEX_OVERSPEED:
                    case EventSourceIndex.INDEX_INTOREGION:
                    case EventSourceIndex.INDEX_OUTREGION:
                    case EventSourceIndex.INDEX_TAKEOFFHAT:
                    case EventSourceIndex.INDEX_COLLIDHAT:
                        audioName = "alarmTone6.wav";
                        break;
                    case EventSourceIndex.INDEX_DEVICESTILL:
                        audioName = "alarmTone7.wav";
                        break;
                    case EventSourceIndex.INDEX_DEVICEINVERTED:
                        audioName = "alarmTone8.wav";
                        break;
                    case EventSourceIndex.INDEX_REMBATTERY:
                        audioName = "alarmTone9.wav";
                        break;                        
                    case EventSourceIndex.INDEX_DISASSEMBLE:
                        audioName = "alarmTone10.wav";
                        break;
                    // Slots not listed above fall back to the same tone as disk errors.
                    default:
                        audioName = "alarmTone1.wav";
                        break;
                }
                // Joined with a backslash, so a location of Tones yields Tones\alarmTone5.wav for
                // the online and offline slots.
                audioFile = GlobalParam.GetInstance().localData.AlarmToneLocation + "\\" + audioName;
            }

            AlertEvent(iEventSourceParam, source, audioFile);
        }

        /// <summary>
        /// Packs raw event codes into dense slots 0 to 31: codes 1, 3, 4, 5 become 0 to 3; 4096 to
        /// 4119 become 4 to 27 (for example 4100 gives 8); 8192 and 8193 become 28 and 29; 20480
        /// and 20481 become 30 and 31. Any other code, such as 2 or 16384, returns -1.
        /// </summary>
        private int GetEventSourceTypeIndex(int iSourceType)
        {
            int index = -1;
            switch(iSourceType)
            {
                case 1:
                    index = 0;
                    break;
                case 3:
                    index = 1;
                    break;
                case 4:
                    index = 2;
                    break;
                case 5:
                    index = 3;
                    break;
                case 4096:
                    index = 4;
                    break;
                case 4097:
                    index = 5;
                    break;
                case 4098:
                    index = 6;
                    break;
                case 4099:
                    index = 7;
                    break;
                case 4100:
                    index = 8;
                    break;
                case 4101:
                    index = 9;
                    break;
                case 4102:
                    index = 10;
                    break;
                case 4103:
                    index = 11;
                    break;
                case 4104:
                    index = 12;
                    break;
                case 4105:
                    index = 13;
                    break;
                case 4106:
                    index = 14;
                    break;
                case 4107:
                    index = 15;
                    break;
                case 4108:
                    index = 16;
                    break;
                case 4109:
                    index = 17;
                    break;
                case 4110:
                    index = 18;
                    break;
                case 4111:
                    index = 19;
                    break;
                case 4112:
                    index = 20;
                    break;
                case 4113:
                    index = 21;
                    break;
                case 4114:
                    index = 22;
                    break;
                case 4115:
                    index = 23;
                    break;
                case 4116:
                    index = 24;
                    break;
                case 4117:
                    index = 25;
                    break;
                case 4118:
                    index = 26;
                    break;
                case 4119:
                    index = 27;
                    break;
                case 8192:
                    index = 28;
                    break;
                case 8193:
                    index = 29;
                    break;
                case 20480:
                    index = 30;
                    break;
                case 20481:
                    index = 31;
                    break;
                default:
                    break;
            }
            return index;
        }

        /// <summary>
        /// 启动告警
        /// </summary>
        /// <param name="iEventSourceParam">事件告警方式参数</param>
        /// <param name="source">事件源</param>
        /// <param name="audioFile">播放的广播文件路径</param>
        private void AlertEvent(int iEventSourceParam, GARNEMEX_Event_Source source, string audioFile)
        {
            // A negative flag word means no alert at all.
            if (iEventSourceParam < 0) return;

            // Computed once and passed to the audio handler as its loop flag, so audio loops under
            // the same conditions that allow device flicker.
            bool isFlicker = isDeviceFlicker(iEventSourceParam, source);

            // This mode is compared by equality, not as a bit; it queues all five handlers
            // whatever other bits would say, then returns before the per-flag checks.
            if ((int)EventSourceParam.PARAME_DEVLINKSERVER_OFFLINE == iEventSourceParam)
            {//对与前置Server通信故障需要灯光闪烁和语音提示合并处理
                if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
                {
                    m_globalParam.mainForm.BeginInvoke(delegateOnDeviceFlicker, source);
                    m_globalParam.mainForm.BeginInvoke(delegateOnPlayAudio, audioFile,isFlicker);
                    m_globalParam.mainForm.BeginInvoke(delegateOnMapFlicker, source);
                    m_globalParam.mainForm.BeginInvoke(delegateOnInserAlarmList, source);
                    m_globalParam.mainForm.BeginInvoke(delegateOnShowMessage, source);
                }
                return;
            }

            // Each flag is tested as (flag & param) == flag, so several can be set together; a
            // word holding both the flicker and audio bits queues both handlers.
            if ((int)EventSourceParam.PARAMS_DEVICE_FLICKER == ((int)EventSourceParam.PARAMS_DEVICE_FLICKER & iEventSourceParam))
            {
                // With no form or no window handle yet, the action is skipped, not deferred.
                if (m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
                {
                    m_globalParam.mainForm.BeginInvoke(delegateOnDeviceFlicker, source);
                }
            }
            if ((int)EventSourceParam.PARAMS_AUDIO == ((int)EventSourceParam.PARAMS_AUDIO & iEventSourceParam))
            {
                if ( m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
                {
                    m_globalParam.mainForm.BeginInvoke(delegateOnPlayAudio, audioFile,isFlicker);
                }
            }

            if ((int)EventSourceParam.PARAMS_MAP == ((int)EventSourceParam.PARAMS_MAP & iEventSourceParam))
            {
                if ( m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
                {
                    m_globalParam.mainForm.BeginInvoke(delegateOnMapFlicker, source);
                }
            }
            if ((int)EventSourceParam.PARAMS_ALARM_LIST == ((int)EventSourceParam.PARAMS_ALARM_LIST & iEventSourceParam))
            {
                if ( m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
                {
                    m_globalParam.mainForm.BeginInvoke(delegateOnInserAlarmList, source);
                }
            }
            if ((int)EventSourceParam.PARAMS_EVENT_MESSAGE == ((int)EventSourceParam.PARAMS_EVENT_MESSAGE & iEventSourceParam))
            {
                if ( m_globalParam.mainForm != null && m_globalParam.mainForm.IsHandleCreated)
                {
                    m_globalParam.mainForm.BeginInvoke(delegateOnShowMessage, source);
                }
            }
        }

        /// <summary>
        /// 设备是否灯光闪烁
        /// </summary>
        /// <param name="iEventSourceParam">事件源索引</param>
        /// <param name="source">事件源信息</param>
        /// <returns>true: 设备灯光闪烁,false:设备灯光不闪烁</returns>
        private bool isDeviceFlicker(int iEventSourceParam, GARNEMEX_Event_Source source)
        {
            // Returns true only when all hold: the event type may flicker, the event has not
            // ended, NodeBlinkTime is -1, and the device-flicker bit is set.
            bool ret = true;
            if ( eventNotFlicker(source.iEventType) //事件不需要灯光闪烁
                || Convert.ToBoolean(source.bEnd) //事件结束
                || m_globalParam.config.NodeBlinkTime != -1
                || (int)EventSourceParam.PARAMS_DEVICE_FLICKER
                != ((int)EventSourceParam.PARAMS_DEVICE_FLICKER & iEventSourceParam))//灯光闪烁统计未开启
            {
                return ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 事件是否不需要灯光闪烁
        /// </summary>
        /// <param name="iEventType"></param>
        /// <returns></returns>
        private bool eventNotFlicker(int iEventType)
        {
            // Types 4101 and 4102 (slots 9 and 10), 8192, 8193, 20480 and 20481 (slots 28 to 31)
            // are excluded, as are 16384, 12288 and 12289, which GetEventSourceTypeIndex gives no
            // slot.
            return 4101 == iEventType
                    || 4102 == iEventType
                    || 8192 == iEventType
                    || 8193 == iEventType
                    || 20480 == iEventType
                    || 20481 == iEventType
                    || 16384 == iEventType
                    || 12288 == iEventType
                    || 12289 == iEventType;
        }
        
        /// <summary>
        /// Each delegate type must match the arguments passed to BeginInvoke for it, or the call
        /// fails when it is dispatched.
        /// </summary>
        delegate void OnDeviceFlicker(GARNEMEX_Event_Source source);
        /// <summary>
        /// 设备图标灯光闪烁或停止闪烁
        /// </summary>
        /// <param name="source">事件源信息</param>
        private void procDeviceFlicker(GARNEMEX_Event_Source source)
        {
            // Checked again here because the offline path and the flag path queue this handler
            // without testing the event type.
            if (eventNotFlicker(source.iEventType)) return;
            string devID = source.szDevID;
            // Falls back to szID when szDevID is empty; if both are empty nothing flickers.
            if (0 == devID.Length)
            {
                devID = source.szID;
            }
            if (devID.Length > 0)
            {
                // A nonzero bEnd passes false, which stops the flicker that the starting event
                // began.
                m_globalParam.cuToInterface.DeviceNodeFlicker(devID,!Convert.ToBoolean(source.bEnd));
            }
        }

        delegate void OnPlayAudio(string audioFile,bool isLoop);
        /// <summary>
        /// 告警语音提示
        /// </summary>
        /// <param name="audioFile">播放的广播文件路径</param>
        /// <param name="isLoop">是否循环播放</param>
        private void procPlayAudio(string audioFile,bool isLoop)
        {
            // Runs on the UI thread; isLoop comes from isDeviceFlicker, so ended or non-flickering
            // events play without looping.
            m_globalParam.cuToInterface.PlayAudio(audioFile, isLoop);
        }

        delegate void OnMapFlicker(GARNEMEX_Event_Source source);
        /// <summary>
        /// 地图图标告警闪烁提示
        /// </summary>
        /// <param name="source">事件源</param>
        private void procMapFlicker(GARNEMEX_Event_Source source)
        {
            // Forwards the whole event so the interface can locate the map node itself.
            m_globalParam.cuToInterface.MapNodeFlicker(source);
        }

        delegate void OnInsertAlarmList(GARNEMEX_Event_Source source);
        /// <summary>
        /// 将事件插入告警列表
        /// </summary>
        /// <param name="source">事件源</param>
        private void procInsertAlarmList(GARNEMEX_Event_Source source)
        {
            // Queued only when the alarm-list bit is set or the mode is the server-offline one.
            m_globalParam.cuToInterface.InsertAlarmList(source);
        }

        delegate void OnShowMessage(GARNEMEX_Event_Source source);
        /// <summary>
        /// 工作状态栏显示设备最新事件信息
        /// </summary>
        /// <param name="source">事件源</param>
        private void procShowAlarmEventMessage(GARNEMEX_Event_Source source)
        {
            // Forwards the event for the status bar; like the other handlers it runs later on the
            // UI thread, after AlertEvent has returned.
            m_globalParam.cuToInterface.ShowAlarmEventMessage(source);
        }
    }
}
