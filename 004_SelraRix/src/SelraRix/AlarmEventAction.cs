/*
 * Keeps a client-side cache of event linkage rules, each keyed by its base name, and turns the
 * cached raw SDK structures into display rows. A list request goes out through the shared command
 * sender with getAlarmActionList as its send callback; that callback issues the SDK list call on
 * the default session and clears the cache. onGetAlarmActionList merges base records into the
 * cache, onEventLinkAction stores a full rule with its sources and actions, and onDelAlarmAction
 * drops an entry by name. The getters look an entry up by name and translate its sources and
 * actions into EventSource and AlarmAction rows with localized type text, resolved device names
 * and multi-line detail strings; the ForBatch variants also fill channelInfo.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using static SelraRix.NetworkCmdSend;
namespace SelraRix
{
    /// <summary>
    /// Holds the cache as an ArrayList of EventAction entries searched linearly by name. The send
    /// callback built in sndGetAlarmActionListCmd is bound to the instance reached through
    /// m_globalParam.alarmEventAction, and the ShowMsg branch of getEventActionList also calls back
    /// through that same reference. So the instance used for display should be that one, or the
    /// cache it fills will not be the one being read.
    /// </summary>
    public class AlarmEventAction
    {
        /// <summary>
        /// One cached rule. Its key is linkAction.stBase.szName. The three lists are stored exactly
        /// as handed to onEventLinkAction. An entry created only by onGetAlarmActionList has all
        /// three lists null, and the getters then return null rather than an empty list.
        /// </summary>
        private class EventAction
        {
            /// <summary>
            /// Full rule structure. For entries that have only been listed, only stBase is filled
            /// and the other fields keep their default values.
            /// </summary>
            public GARNEMEX_Event_LinkAction linkAction;
            /// <summary>
            /// Expected to contain GARNEMEX_Event_Source values. Both source getters cast each
            /// element to that type, so any other element type throws InvalidCastException there.
            /// </summary>
            public ArrayList sources;
            /// <summary>
            /// Parallel to actionObjs: element i is the GARNEMEX_Event_Action header (count, delay,
            /// interval and action code) for the type-specific structure at actionObjs[i].
            /// </summary>
            public ArrayList actions;
            /// <summary>
            /// Type-specific action structures, paired with actions by index. The concrete type of
            /// each element must match the action code of the same index, because the action
            /// getters cast it according to that code.
            /// </summary>
            public ArrayList actionObjs;
        }

        /// <summary>
        /// Display row built for one event source of a rule. It keeps both the raw structure and
        /// the text fields derived from it.
        /// </summary>
        public class EventSource
        {
            /// <summary>
            /// The raw source structure the row was built from, so that a caller can still reach
            /// fields that were not turned into text.
            /// </summary>
            public GARNEMEX_Event_Source source;
            /// <summary>
            /// Holds the text returned by MultiLanguage for the event type. It is never null for
            /// rows that reach the result list, since every handled case sets it.
            /// </summary>
            public string type;         // 事件类型 --> 报警事件
            /// <summary>
            /// Set to the resolved PU or NRU name when the lookup finds one, otherwise to the raw
            /// szID.
            /// </summary>
            public string target;       // 来源对象 --> 设备通道
            /// <summary>
            /// Built as year-month-day hour:minute:second from the raw integer fields with no zero
            /// padding, so single-digit parts appear as one digit.
            /// </summary>
            public string time;         // 报警时间
            /// <summary>
            /// Filled only by getEventSourceListForBatch, with the sub-device index as text or an
            /// empty string; it stays null in rows from getEventSourceList.
            /// </summary>
            public string channelInfo;  // 通道信息
        }

        /// <summary>
        /// Display row built for one linked action. Its header fields are copied from
        /// GARNEMEX_Event_Action and its text fields from the type-specific structure.
        /// </summary>
        public class AlarmAction
        {
            /// <summary>
            /// Fixed Chinese literal chosen per action code in the getters. Unlike
            /// EventSource.type, it is not passed through MultiLanguage.
            /// </summary>
            public string type;         // 动作类型 --> 发送邮件
            /// <summary>
            /// Usually the PU name or raw ID joined with a localized device or channel label. The
            /// email case holds the default session name instead.
            /// </summary>
            public string target;       // 执行设备 --> 邮箱目标
            /// <summary>
            /// Raw iAction code, kept so a caller can tell the action kind without parsing the type
            /// text.
            /// </summary>
            public int actionType;
            public int iCount;          // 触发次数
            public int iDelay;          // 延时时间(s)
            public int iInterval;       // 间隔时间(s)
            /// <summary>
            /// The type-specific structure taken from actionObjs at the same index, stored as-is.
            /// </summary>
            public object action;
            /// <summary>
            /// Detail text whose lines are joined with "\n". It stays null for cases that never set
            /// it, such as audio output and ShowMsg targets whose ID starts with CU_.
            /// </summary>
            public string others;       // 其他
            /// <summary>
            /// Filled only by getEventActionListForBatch for some action kinds. It is empty for the
            /// other kinds there, and null in rows from getEventActionList.
            /// </summary>
            public string channelInfo;  // 通道信息
        }

        /// <summary>
        /// Shared application state. It supplies the SDK handle, the session manager with its
        /// default session, the NRU manager, the command sender and the shared AlarmEventAction
        /// instance.
        /// </summary>
        private GlobalParam m_globalParam;

        /// <summary>
        /// Cache of EventAction entries in insertion order. Both upsert paths search by name before
        /// adding, so as long as entries enter only through them, each name appears at most once.
        /// </summary>
        private ArrayList   m_alarmEventActionList;

        /// <summary>
        /// The cache starts empty and stays empty until one of the merge methods runs.
        /// </summary>
        public AlarmEventAction(GlobalParam global)
        {
            m_globalParam           = global;
            m_alarmEventActionList  = new ArrayList();
        }

        /// <summary>
        /// Upserts a full rule under linkAction.stBase.szName. An existing entry, including one
        /// that so far held only base data, has its rule and all three lists replaced. A new name
        /// is appended at the end. The lists are stored by reference, so later changes a caller
        /// makes to them show up in the cache and in the getters' results.
        /// </summary>
        public void onEventLinkAction(GARNEMEX_Event_LinkAction linkAction, ArrayList sources, ArrayList actions, ArrayList actionObjs)
        {
            // The lookup must run before the add, so that a second call with the same name updates
            // the entry instead of adding a duplicate.
            EventAction existAction = getEventAction(linkAction.stBase.szName);
            if (existAction == null)
            {
                existAction = new EventAction();
                m_alarmEventActionList.Add(existAction);
            }

            // The assignments come after the create-or-find branch, so a new entry and an existing
            // entry are filled the same way.
            existAction.linkAction = linkAction;
            existAction.sources = sources;
            existAction.actions = actions;
            existAction.actionObjs = actionObjs;
        }

        /// <summary>
        /// Send callback for the list command. obj must be a NetCommand whose commandData is a
        /// CuSession.Session; otherwise the casts throw InvalidCastException. When a default
        /// session exists, it asks the SDK for the link action list on that session and then
        /// empties the cache. With no default session nothing is sent and the cache is left as it
        /// was. It returns the same value in both cases.
        /// </summary>
        public object getAlarmActionList(object obj)
        {
            NetCommand command = (NetCommand)obj;
            CuSession.Session session = (CuSession.Session)command.commandData;

            if (m_globalParam.garnemexSession.DefaultSession != null)
            {
                // The request uses the SDK handle and the session object from the default session,
                // not the session carried in the command.
                BVSDKAdapter.ManagedLayer_EventGetLinkActionList(m_globalParam.garnemexSdkHandle, m_globalParam.garnemexSession.DefaultSession.session);
                // Clearing drops every cached rule, including its sources and actions. Rules come
                // back only through later calls to onGetAlarmActionList or onEventLinkAction, so
                // until then getActionNameList returns an empty list and every lookup by name
                // fails.
                m_alarmEventActionList.Clear();
            }
            return 10002;
        }

        /// <summary>
        /// Queues the list request. It builds a NetCommand that carries the default session as
        /// commandData and getAlarmActionList as its sendFunction, and passes it to
        /// sendCmdImmediate. Without a default session it returns before building anything, so no
        /// command is sent.
        /// </summary>
        public void sndGetAlarmActionListCmd()
        {
            if (m_globalParam.garnemexSession.DefaultSession == null) return;

            NetCommand netCommandGetAlarmActionList = new NetCommand();
            // This is the object getAlarmActionList casts back to CuSession.Session, so it must be
            // a session and not a Pu or another type.
            netCommandGetAlarmActionList.commandData = m_globalParam.garnemexSession.DefaultSession;
            netCommandGetAlarmActionList.pu = null;
            // Bound to the instance in m_globalParam rather than to this. The cache that gets
            // cleared is therefore the shared one.
            netCommandGetAlarmActionList.sendFunction = new NetCommand.SndCommandFunc(m_globalParam.alarmEventAction.getAlarmActionList);
            netCommandGetAlarmActionList.commandType = NetCommand.CommandType.PC_EVENT_GETLINKACTIONLIST;
            netCommandGetAlarmActionList.commandOper = -2;
            m_globalParam.netCmdSender.sendCmdImmediate(netCommandGetAlarmActionList);
        }

        /// <summary>
        /// Linear search that returns the first entry whose stored name equals name under
        /// string.Equals, an ordinal, case-sensitive comparison; it returns null when nothing
        /// matches. Each cached entry must have a non-null szName, because Equals is called on it;
        /// a null name would throw NullReferenceException during any lookup. The cost grows with
        /// the cache size, and every getter goes through this method.
        /// </summary>
        private EventAction getEventAction(string name)
        {
            foreach (EventAction existAction in m_alarmEventActionList)
            {
                if (existAction.linkAction.stBase.szName.Equals(name))
                {
                    return existAction;
                }
            }
            return null;
        }

        /// <summary>
        /// Merges base records from a list reply. For a known name only stBase is replaced, and the
        /// entry keeps its sources, actions and actionObjs. An unknown name gets a new entry whose
        /// linkAction holds nothing but that base. Names missing from the array are not removed
        /// here; removal happens through getAlarmActionList clearing the cache or through
        /// onDelAlarmAction. An empty array changes nothing, and a null array throws at Length.
        /// </summary>
        public void onGetAlarmActionList(GARNEMEX_Event_LinkAction_Base[] actionBases)
        {
            for (int i = 0; i < actionBases.Length; i++)
            {
                // A name repeated within one array is added on its first occurrence and then found
                // on its second, so the later record's base wins.
                EventAction existAction = getEventAction(actionBases[i].szName);
                if (existAction == null)
                {
                    EventAction newAction = new EventAction();
                    // The new rule's other fields stay at their defaults until onEventLinkAction
                    // supplies the full rule.
                    newAction.linkAction = new GARNEMEX_Event_LinkAction();
                    newAction.linkAction.stBase = actionBases[i];
                    m_alarmEventActionList.Add(newAction);
                }
                else
                {
                    existAction.linkAction.stBase = actionBases[i];
                }
            }
        }

        /// <summary>
        /// Removes the entry with this name, if there is one; an unknown name is ignored. Because
        /// names are unique in the cache, one removal is enough.
        /// </summary>
        public void onDelAlarmAction(string name)
        {
            EventAction existAction = getEventAction(name);
            if (existAction != null)
            {
                m_alarmEventActionList.Remove(existAction);
            }
        }

        /// <summary>
        /// Returns the cached base for name. When the name is unknown, success is false and a
        /// default-constructed base is returned. Callers must check success, because that default
        /// value can look like a real record.
        /// </summary>
        public GARNEMEX_Event_LinkAction_Base getLinkActionBase(string name, out bool success)
        {
            EventAction existAction = getEventAction(name);
            if (existAction == null)
            {
                success = false;
                return new GARNEMEX_Event_LinkAction_Base();
            }
            else
            {
                success = true;
                return existAction.linkAction.stBase;
            }
        }

        /// <summary>
        /// Same contract as getLinkActionBase, for the full rule. success is true even for an entry
        /// that has only been listed, in which case only stBase in the returned value carries data.
        /// </summary>
        public GARNEMEX_Event_LinkAction getLinkAction(string name, out bool success)
        {
            EventAction existAction = getEventAction(name);
            if (existAction == null)
            {
                success = false;
                return new GARNEMEX_Event_LinkAction();
            }
            else
            {
                success = true;
                return existAction.linkAction;
            }
        }

        /// <summary>
        /// Builds display rows from a rule's sources. It returns null when the name is unknown or
        /// the rule has no source list, for example when it has only been listed. Otherwise it
        /// returns a new list, empty when there are no sources. Sources whose event type has no
        /// case below are skipped, so the result can be shorter than the stored list, and the
        /// surviving rows keep their original order.
        /// </summary>
        public ArrayList getEventSourceList(string name)
        {
            EventAction existAction = getEventAction(name);
            if (existAction == null || existAction.sources == null)
                return null;

            // A fresh list on each call, so callers may change it without touching the cache.
            ArrayList sources = new ArrayList();
            // Each element is expected to be a GARNEMEX_Event_Source; any other type throws
            // InvalidCastException on the cast below.
            foreach (object sourceTemp in existAction.sources)
            {
                GARNEMEX_Event_Source source = (GARNEMEX_Event_Source)sourceTemp;
                EventSource eventSource = new EventSource();
                // The fields are concatenated as integers with separators, for example hour 9 and
                // minute 5 become "9:5".
                eventSource.time = source.stTime.iYear + "-" + source.stTime.iMonth + "-" + source.stTime.iDay + " " + source.stTime.iHour + ":" + source.stTime.iMinute + ":" + source.stTime.iSecond;
                eventSource.source = source;
                // The raw int is cast to the enum without a range check; values with no case fall
                // through to default and are skipped.
                switch ((GARNEMEX_Event_Type)source.iEventType)
                {
                    // Disk errors are the only device case with a second lookup. The ID is tried
                    // as a PU in the default session, then as an NRU through nruManager, and only
                    // if both fail is the raw szID shown.
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_DISKERROR:           // 磁盘错误
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "磁盘错误");
                        CuSession.Pu puDiskError = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if(puDiskError == null)
                        {
                            NruManage.Nru nru = m_globalParam.nruManager.getNru(source.szID);
                            if (nru == null) eventSource.target = source.szID;
                            else eventSource.target = nru.Name;
                        }
                        else eventSource.target = puDiskError.Name;
                        break;
                    // This case and the device cases after it share one pattern: set the type
                    // text, look szID up as a PU in the default session, and show that PU's Name,
                    // or the raw szID when it is not found.
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_VIDEOLOS:            // 视频丢失
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "视频丢失");
                        // Each case declares its own local, because a switch shares one scope
                        // across all its sections and the names would otherwise collide.
                        CuSession.Pu puVideoLos = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puVideoLos == null) eventSource.target = source.szID;
                        else eventSource.target = puVideoLos.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_MD:                  // 运动检测
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "运动检测");
                        CuSession.Pu puMD = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puMD == null) eventSource.target = source.szID;
                        else eventSource.target = puMD.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_SHELTERALARM:        // 视频遮挡
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "视频遮挡");
                        CuSession.Pu puShelterAlarm = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puShelterAlarm == null) eventSource.target = source.szID;
                        else eventSource.target = puShelterAlarm.Name;
                        break;
                    // The alarm input index is not shown here. getEventSourceListForBatch exposes
                    // it through channelInfo.
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_ALERTIN:             // 报警输入
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "报警输入");
                        CuSession.Pu puAlert = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puAlert == null) eventSource.target = source.szID;
                        else eventSource.target = puAlert.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_ALERTTIMED:          // 周期报警
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "周期报警");
                        CuSession.Pu puAlertTimed = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puAlertTimed == null) eventSource.target = source.szID;
                        else eventSource.target = puAlertTimed.Name;
                        break;
                    // The online and offline events resolve names the same way, even though the
                    // device they name may no longer be in the session.
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_ONLINE:              // 设备上线
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "设备上线");
                        CuSession.Pu puOnline = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puOnline == null) eventSource.target = source.szID;
                        else eventSource.target = puOnline.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_OFFLINE:             // 设备下线
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "设备下线");
                        CuSession.Pu puOffline = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puOffline == null) eventSource.target = source.szID;
                        else eventSource.target = puOffline.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_LOWTEMP:             // 低温报警
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "低温报警");
                        CuSession.Pu puLowtemp = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puLowtemp == null) eventSource.target = source.szID;
                        else eventSource.target = puLowtemp.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_HIGHTEMP:            // 高温报警
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "高温报警");
                        CuSession.Pu puHightemp = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puHightemp == null) eventSource.target = source.szID;
                        else eventSource.target = puHightemp.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_LOWSPEED:            // 低速报警
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "低速报警");
                        CuSession.Pu puLowSpeed = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puLowSpeed == null) eventSource.target = source.szID;
                        else eventSource.target = puLowSpeed.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_OVERSPEED:           // 超速报警
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "超速报警");
                        CuSession.Pu puOverSpeed = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puOverSpeed == null) eventSource.target = source.szID;
                        else eventSource.target = puOverSpeed.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_IN_AREA:             // 进入区域
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "进入区域");
                        CuSession.Pu puInArea = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puInArea == null) eventSource.target = source.szID;
                        else eventSource.target = puInArea.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_OUT_AREA:            // 离开区域
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "离开区域");
                        CuSession.Pu puOutArea = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puOutArea == null) eventSource.target = source.szID;
                        else eventSource.target = puOutArea.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_LOWPRESSURE:         // 低压报警
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "低压报警");
                        CuSession.Pu puLowPressure = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puLowPressure == null) eventSource.target = source.szID;
                        else eventSource.target = puLowPressure.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_HIGHPRESSURE:        // 高压报警
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "高压报警");
                        CuSession.Pu puHighPressure = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puHighPressure == null) eventSource.target = source.szID;
                        else eventSource.target = puHighPressure.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_STILL:               // 设备静止不动报警
                        // This case and the next three use the three-argument ConvertString with
                        // the FormCreateSource section and an explicit key, instead of
                        // ConvertString2 with the EventSourceType section.
                        eventSource.type = MultiLanguage.ConvertString("FormCreateSource", "str_DEVICE_STILL", "设备静止不动报警");
                        CuSession.Pu puStill = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puStill == null) eventSource.target = source.szID;
                        else eventSource.target = puStill.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_INVERTED:            // 设备被倒立放置报警
                        eventSource.type = MultiLanguage.ConvertString("FormCreateSource", "str_DEVICE_INVERTED", "设备被倒立放置报警");
                        CuSession.Pu puInverted = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puInverted == null) eventSource.target = source.szID;
                        else eventSource.target = puInverted.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_REMBATTERY:          // 设备电池被拆报警
                        eventSource.type = MultiLanguage.ConvertString("FormCreateSource", "str_REMBATTERY", "设备电池被拆");
                        CuSession.Pu puRemBattery = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puRemBattery == null) eventSource.target = source.szID;
                        else eventSource.target = puRemBattery.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_DISASSEMBLE:         // 设备被拆卸报警
                        eventSource.type = MultiLanguage.ConvertString("FormCreateSource", "str_DISASSEMBLE", "设备被拆卸");
                        CuSession.Pu puDisassemble = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puDisassemble == null) eventSource.target = source.szID;
                        else eventSource.target = puDisassemble.Name;
                        break;
                    // Face detection events resolve szID as a PU like the device cases.
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_FACE_DETECT:             // 人脸识别
                        eventSource.type = MultiLanguage.ConvertString("FormCreateSource", "strFace", "人脸识别");
                        CuSession.Pu puFaceDetect = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puFaceDetect == null) eventSource.target = source.szID;
                        else eventSource.target = puFaceDetect.Name;
                        break;
                    // Storage server events resolve szID only through nruManager and never try a
                    // PU lookup.
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_NET_NRUONLINE:              // 存储服务器上线
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "存储服务器上线");
                        NruManage.Nru nruOnline = m_globalParam.nruManager.getNru(source.szID);
                        if (nruOnline == null) eventSource.target = source.szID;
                        else eventSource.target = nruOnline.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_NET_NRUOFFLINE:             // 存储服务器下线
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "存储服务器下线");
                        NruManage.Nru nruOffline = m_globalParam.nruManager.getNru(source.szID);
                        if (nruOffline == null) eventSource.target = source.szID;
                        else eventSource.target = nruOffline.Name;
                        break;
                    // Login and logout events show szID directly, with no name lookup.
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_NET_CULOGIN:                // 用户登录
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "用户登录");
                        eventSource.target = source.szID;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_NET_CULOGOUT:               // 用户登出
                        // The logout case passes 用户注销 as its text, which differs from the 用户登出 in
                        // the case comment.
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "用户注销");
                        eventSource.target = source.szID;
                        break;
                    // continue skips the Add below, so unknown event types produce no row rather
                    // than a half-filled one.
                    default:
                        continue;
                }
                // Reached only through a break, which means type and target have both been set.
                sources.Add(eventSource);
            }
            return sources;
        }

        /// <summary>
        /// Same filtering, ordering and null rules as getEventSourceList, but every row also gets
        /// channelInfo. channelInfo is the sub-device index as text for the video loss, motion,
        /// shelter, alarm input, temperature, speed, area, pressure and device-still events, and an
        /// empty string for every other handled type.
        /// </summary>
        public ArrayList getEventSourceListForBatch(string name)
        {
            EventAction existAction = getEventAction(name);
            if (existAction == null || existAction.sources == null)
                return null;

            ArrayList sources = new ArrayList();
            foreach (object sourceTemp in existAction.sources)
            {
                GARNEMEX_Event_Source source = (GARNEMEX_Event_Source)sourceTemp;
                EventSource eventSource = new EventSource();
                eventSource.time = source.stTime.iYear + "-" + source.stTime.iMonth + "-" + source.stTime.iDay + " " + source.stTime.iHour + ":" + source.stTime.iMinute + ":" + source.stTime.iSecond;
                eventSource.source = source;
                // Starts as an empty string, so rows for events without a channel hold "" rather
                // than null.
                eventSource.channelInfo = string.Empty;
                switch ((GARNEMEX_Event_Type)source.iEventType)
                {
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_DISKERROR:           // 磁盘错误
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "磁盘错误");
                        CuSession.Pu puDiskError = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puDiskError == null)
                        {
                            NruManage.Nru nru = m_globalParam.nruManager.getNru(source.szID);
                            if (nru == null) eventSource.target = source.szID;
                            else eventSource.target = nru.Name;
                        }
                        else eventSource.target = puDiskError.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_VIDEOLOS:            // 视频丢失
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "视频丢失");
                        CuSession.Pu puVideoLos = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puVideoLos == null) eventSource.target = source.szID;
                        else eventSource.target = puVideoLos.Name;
                        // The raw index is turned to text with no name lookup; a sub-device index
                        // of 2 becomes "2".
                        eventSource.channelInfo = source.iSubDevIdx.ToString();
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_MD:                  // 运动检测
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "运动检测");
                        CuSession.Pu puMD = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puMD == null) eventSource.target = source.szID;
                        else eventSource.target = puMD.Name;
                        eventSource.channelInfo = source.iSubDevIdx.ToString();
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_SHELTERALARM:        // 视频遮挡
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "视频遮挡");
                        CuSession.Pu puShelterAlarm = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puShelterAlarm == null) eventSource.target = source.szID;
                        else eventSource.target = puShelterAlarm.Name;
                        eventSource.channelInfo = source.iSubDevIdx.ToString();
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_ALERTIN:             // 报警输入
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "报警输入");
                        CuSession.Pu puAlert = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puAlert == null) eventSource.target = source.szID;
                        else eventSource.target = puAlert.Name;
                        eventSource.channelInfo = source.iSubDevIdx.ToString();
                        break;
                    // The periodic alarm case shows no channel, although alarm input does.
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_ALERTTIMED:          // 周期报警
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "周期报警");
                        CuSession.Pu puAlertTimed = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puAlertTimed == null) eventSource.target = source.szID;
                        else eventSource.target = puAlertTimed.Name;
                        break;
                    // The device online and offline cases leave channelInfo empty.
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_ONLINE:              // 设备上线
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "设备上线");
                        CuSession.Pu puOnline = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puOnline == null) eventSource.target = source.szID;
                        else eventSource.target = puOnline.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_OFFLINE:             // 设备下线
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "设备下线");
                        CuSession.Pu puOffline = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puOffline == null) eventSource.target = source.szID;
                        else eventSource.target = puOffline.Name;
                        break;
                    // From here through the pressure cases, each row gets the sub-device index in
                    // channelInfo as well as the resolved name.
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_LOWTEMP:             // 低温报警
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "低温报警");
                        CuSession.Pu puLowtemp = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puLowtemp == null) eventSource.target = source.szID;
                        else eventSource.target = puLowtemp.Name;
                        eventSource.channelInfo = source.iSubDevIdx.ToString();
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_HIGHTEMP:            // 高温报警
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "高温报警");
                        CuSession.Pu puHightemp = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puHightemp == null) eventSource.target = source.szID;
                        else eventSource.target = puHightemp.Name;
                        eventSource.channelInfo = source.iSubDevIdx.ToString();
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_LOWSPEED:            // 低速报警
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "低速报警");
                        CuSession.Pu puLowSpeed = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puLowSpeed == null) eventSource.target = source.szID;
                        else eventSource.target = puLowSpeed.Name;
                        eventSource.channelInfo = source.iSubDevIdx.ToString();
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_OVERSPEED:           // 超速报警
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "超速报警");
                        CuSession.Pu puOverSpeed = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puOverSpeed == null) eventSource.target = source.szID;
                        else eventSource.target = puOverSpeed.Name;
                        eventSource.channelInfo = source.iSubDevIdx.ToString();
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_IN_AREA:             // 进入区域
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "进入区域");
                        CuSession.Pu puInArea = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puInArea == null) eventSource.target = source.szID;
                        else eventSource.target = puInArea.Name;
                        eventSource.channelInfo = source.iSubDevIdx.ToString();
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_OUT_AREA:            // 离开区域
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "离开区域");
                        CuSession.Pu puOutArea = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puOutArea == null) eventSource.target = source.szID;
                        else eventSource.target = puOutArea.Name;
                        eventSource.channelInfo = source.iSubDevIdx.ToString();
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_LOWPRESSURE:         // 低压报警
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "低压报警");
                        CuSession.Pu puLowPressure = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puLowPressure == null) eventSource.target = source.szID;
                        else eventSource.target = puLowPressure.Name;
                        eventSource.channelInfo = source.iSubDevIdx.ToString();
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_HIGHPRESSURE:        // 高压报警
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "高压报警");
                        CuSession.Pu puHighPressure = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puHighPressure == null) eventSource.target = source.szID;
                        else eventSource.target = puHighPressure.Name;
                        eventSource.channelInfo = source.iSubDevIdx.ToString();
                        break;
                    // The device-still case is the only one of the FormCreateSource-keyed cases
                    // that fills channelInfo.
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_STILL:               // 设备静止不动报警
                        eventSource.type = MultiLanguage.ConvertString("FormCreateSource", "str_DEVICE_STILL", "设备静止不动报警");
                        CuSession.Pu puStill = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puStill == null) eventSource.target = source.szID;
                        else eventSource.target = puStill.Name;
                        eventSource.channelInfo = source.iSubDevIdx.ToString();
                        break;
                    // The inverted, battery-removed, disassembled and face-detect cases leave
                    // channelInfo empty.
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_INVERTED:            // 设备被倒立放置报警
                        eventSource.type = MultiLanguage.ConvertString("FormCreateSource", "str_DEVICE_INVERTED", "设备被倒立放置报警");
                        CuSession.Pu puInverted = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puInverted == null) eventSource.target = source.szID;
                        else eventSource.target = puInverted.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_REMBATTERY:          // 设备电池被拆报警
                        eventSource.type = MultiLanguage.ConvertString("FormCreateSource", "str_REMBATTERY", "设备电池被拆");
                        CuSession.Pu puRemBattery = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puRemBattery == null) eventSource.target = source.szID;
                        else eventSource.target = puRemBattery.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_DEVICE_DISASSEMBLE:         // 设备被拆卸报警
                        eventSource.type = MultiLanguage.ConvertString("FormCreateSource", "str_DISASSEMBLE", "设备被拆卸");
                        CuSession.Pu puDisassemble = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puDisassemble == null) eventSource.target = source.szID;
                        else eventSource.target = puDisassemble.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_FACE_DETECT:             // 人脸识别
                        eventSource.type = MultiLanguage.ConvertString("FormCreateSource", "strFace", "人脸识别");
                        CuSession.Pu puFaceDetect = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, source.szID);
                        if (puFaceDetect == null) eventSource.target = source.szID;
                        else eventSource.target = puFaceDetect.Name;
                        break;
                    // The NRU and user cases below behave as in getEventSourceList and leave
                    // channelInfo empty.
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_NET_NRUONLINE:              // 存储服务器上线
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "存储服务器上线");
                        NruManage.Nru nruOnline = m_globalParam.nruManager.getNru(source.szID);
                        if (nruOnline == null) eventSource.target = source.szID;
                        else eventSource.target = nruOnline.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_NET_NRUOFFLINE:             // 存储服务器下线
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "存储服务器下线");
                        NruManage.Nru nruOffline = m_globalParam.nruManager.getNru(source.szID);
                        if (nruOffline == null) eventSource.target = source.szID;
                        else eventSource.target = nruOffline.Name;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_NET_CULOGIN:                // 用户登录
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "用户登录");
                        eventSource.target = source.szID;
                        break;
                    case GARNEMEX_Event_Type.GARNEMEX_EVENT_NET_CULOGOUT:               // 用户登出
                        eventSource.type = MultiLanguage.ConvertString2("EventSourceType", "用户注销");
                        eventSource.target = source.szID;
                        break;
                    default:
                        continue;
                }
                sources.Add(eventSource);
            }
            return sources;
        }

        /// <summary>
        /// Maps a sound alert type to its label text from MultiLanguage. Any value outside the four
        /// named ones gets the same label as NONE, so an unknown value cannot be told apart from
        /// NONE on screen.
        /// </summary>
        public string GetSoundAlertTypeText(Action_ShowMsg_SoundAlertType type)
        {
            string value = string.Empty;
            switch(type)
            {
                case Action_ShowMsg_SoundAlertType.NONE:
                    value = MultiLanguage.ConvertString("UserControlActionShowMsg", "strNOPrompt", "不提示");
                    break;
                case Action_ShowMsg_SoundAlertType.SOUND:
                    value = MultiLanguage.ConvertString("UserControlActionShowMsg", "strPromptSound", "提示声音");
                    break;
                case Action_ShowMsg_SoundAlertType.SHOCK:
                    value = MultiLanguage.ConvertString("UserControlActionShowMsg", "strPromptShock", "提示震动");
                    break;
                case Action_ShowMsg_SoundAlertType.SOUND_AND_SHOCK:
                    value = MultiLanguage.ConvertString("UserControlActionShowMsg", "strPromptSoundAndShock", "提示声音和震动");
                    break;
                default:
                    value = MultiLanguage.ConvertString("UserControlActionShowMsg", "strNOPrompt", "不提示");
                    break;
            }
            return value;
        }

        /// <summary>
        /// Reverse of GetSoundAlertTypeText. It compares text with the same four lookups in order,
        /// using exact ordinal equality. Text that matches none of them yields NONE, and null text
        /// throws NullReferenceException. As an example, the label produced for SHOCK returns
        /// SHOCK, as long as the four labels are distinct; if two labels were equal, the earlier
        /// comparison would win.
        /// </summary>
        public Action_ShowMsg_SoundAlertType GetSoundAlertTypeByText(string text)
        {
            Action_ShowMsg_SoundAlertType value = Action_ShowMsg_SoundAlertType.NONE;
            if (text.Equals(MultiLanguage.ConvertString("UserControlActionShowMsg", "strNOPrompt", "不提示")))
            {
                value = Action_ShowMsg_SoundAlertType.NONE;
            }
            else if (text.Equals(MultiLanguage.ConvertString("UserControlActionShowMsg", "strPromptSound", "提示声音")))
            {
                value = Action_ShowMsg_SoundAlertType.SOUND;
            }
            else if(text.Equals(MultiLanguage.ConvertString("UserControlActionShowMsg", "strPromptShock", "提示震动")))
            {
                value = Action_ShowMsg_SoundAlertType.SHOCK;
            }
            else if(text.Equals(MultiLanguage.ConvertString("UserControlActionShowMsg", "strPromptSoundAndShock", "提示声音和震动")))
            {
                value = Action_ShowMsg_SoundAlertType.SOUND_AND_SHOCK;
            }
            return value;
        }

        /// <summary>
        /// Builds display rows by pairing actions[i] with actionObjs[i]. It returns null when the
        /// name is unknown, the rule has no action list, or the two lists differ in length. Each
        /// handled case casts the object to the structure that matches the action code, so a
        /// mismatched object throws InvalidCastException. Unknown codes are skipped, so the result
        /// can be shorter than the stored lists.
        /// </summary>
        public ArrayList getEventActionList(string name)
        {
            EventAction existAction = getEventAction(name);
            if (existAction == null || existAction.actions == null)
                return null;

            ArrayList actions = new ArrayList();

            // A length mismatch means the pairing by index cannot be trusted, so no rows are
            // returned at all, not even for the pairs that line up.
            if (existAction.actions.Count != existAction.actionObjs.Count)
            {
                return null;
            }

            for (int i = 0; i < existAction.actions.Count; i++)
            {
                GARNEMEX_Event_Action eventAction = (GARNEMEX_Event_Action)existAction.actions[i];
                object actionObj = existAction.actionObjs[i];
                // The header fields are copied before the switch, so every row that survives
                // carries count, delay, interval and the raw code whatever the action kind.
                AlarmAction alarmAction = new AlarmAction();
                alarmAction.iCount = eventAction.iCount;
                alarmAction.iDelay = eventAction.iDelay;
                alarmAction.iInterval = eventAction.iInterval;
                alarmAction.action = actionObj;
                alarmAction.actionType = eventAction.iAction;

                // Reset on each iteration, so a case that sets neither variable cannot pick up a
                // previous action's device.
                string pu = string.Empty;
                string chnIdx = string.Empty;
                switch ((GARNEMEX_Event_ActionType)eventAction.iAction)
                {
                    // Device recording resolves the channel by PU ID and channel index. When
                    // found, it shows the parent PU's Name and the channel name; otherwise it
                    // shows the raw ID and the index number. The target is built as name, a space,
                    // the localized channel label, then the channel text.
                    case GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_RECORD:
                        alarmAction.type = "录像";
                        GARNEMEX_Event_Action_PURecord recordAction = (GARNEMEX_Event_Action_PURecord)actionObj;
                        CuSession.Channel channelRecord = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSessionName, recordAction.szID, recordAction.iIndex);
                        if (channelRecord == null)
                        {
                            pu = recordAction.szID;
                            chnIdx = recordAction.iIndex.ToString();
                        }
                        else
                        {
                            pu = channelRecord.parent.Name;
                            chnIdx = channelRecord.channelName;
                        }
                        alarmAction.target = pu + " " + MultiLanguage.ConvertString2("SHOW_BOX_MSG", "通道") + chnIdx;
                        // Two detail lines: the pre-alarm and post-alarm recording lengths,
                        // printed as raw integers.
                        alarmAction.others = MultiLanguage.ConvertString("UserControlActionPuRecord", "PreAlarmRecordTime", "报警预录时间长度:") + recordAction.iPreRecord.ToString() + "\n"
                                           + MultiLanguage.ConvertString("UserControlActionPuRecord", "ContinuedAlarmRecordTime", "报警后延录时间长度:") + recordAction.iPostRecord.ToString();
                        break;
                    // Alarm output resolves only the PU. The output index is appended as a number
                    // after the localized device label, and any nonzero bAction is shown as 打开
                    // while zero is shown as 关闭.
                    case GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_ALERTOUT:
                        alarmAction.type = "报警输出";
                        GARNEMEX_Event_Action_AlertOut alertAction = (GARNEMEX_Event_Action_AlertOut)actionObj;
                        CuSession.Pu puAlert = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, alertAction.szID);
                        if (puAlert == null) pu = alertAction.szID;
                        else pu = puAlert.Name;
                        alarmAction.target = pu + " " + MultiLanguage.ConvertString2("SHOW_BOX_MSG", "报警设备") + alertAction.iIndex.ToString();
                        alarmAction.others = MultiLanguage.ConvertString("UserControlActionAlertOut", "AlarmOutDevice", "报警输出设备:") + (alertAction.bAction != 0 ? "打开" : "关闭");
                        break;
                    // Snapshot rows show duration and four flags, with zero as NO and any other
                    // value as YES. The flag line prints YES for any nonzero bEmail, while the
                    // address block below is added only when bEmail equals 1.
                    case GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_SNAPSHOT:
                        alarmAction.type = "抓拍";
                        GARNEMEX_Event_Action_Snapshot snapShotAction = (GARNEMEX_Event_Action_Snapshot)actionObj;
                        CuSession.Pu puSnapShot = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, snapShotAction.szID);
                        if (puSnapShot == null) pu = snapShotAction.szID;
                        else pu = puSnapShot.Name;
                        alarmAction.target = pu + " " + MultiLanguage.ConvertString2("SHOW_BOX_MSG", "视频设备") + snapShotAction.iIndex.ToString();
                        alarmAction.others = MultiLanguage.ConvertString("UserControlActionSnapshot", "KeepTime", "持续时间:") + snapShotAction.iDuration.ToString() + "  "
                                           + MultiLanguage.ConvertString("UserControlActionSnapshot", "StorageSnapshotLocal", "本地存储抓拍图片") + ":" + (snapShotAction.bLocal == 0 ? "NO" : "YES") + "\n"
                                           + MultiLanguage.ConvertString("UserControlActionSnapshot", "UploadSnapShot", "上传抓拍图片") + ":" + (snapShotAction.bUpload == 0 ? "NO" : "YES") + "  "
                                           + MultiLanguage.ConvertString("UserControlActionSnapshot", "SendEmail", "发送Email") + ":" + (snapShotAction.bEmail == 0 ? "NO" : "YES") + "\n"
                                           + MultiLanguage.ConvertString("UserControlActionSnapshot", "SnapshotAsEnclosure", "图片作为附件") + ":" + (snapShotAction.bAttach == 0 ? "NO" : "YES");
                        if (snapShotAction.bEmail == 1)
                        {
                            // Appends receiver, CC, BCC and title from the embedded email
                            // structure, one per line, after the flag lines.
                            alarmAction.others = alarmAction.others + "\n"
                                               + MultiLanguage.ConvertString("UserControlActionSnapshot", "SendTo", "发送到:") + snapShotAction.stEmail.szReceiverAddr.ToString() + "\n"
                                               + MultiLanguage.ConvertString("UserControlActionSnapshot", "SendToAlso", "抄送到:") + snapShotAction.stEmail.sCcAddr.ToString() + "\n"
                                               + MultiLanguage.ConvertString("UserControlActionSnapshot", "SendToHidly", "暗送到:") + snapShotAction.stEmail.sBccAddr.ToString() + "\n"
                                               + MultiLanguage.ConvertString("UserControlActionSnapshot", "MailContext", "邮件正文:") + snapShotAction.stEmail.szTitle.ToString();
                        }
                        break;
                    // PTZ resolves the PU and shows "PTZ" followed by the index as the target.
                    // iCommand picks a label from a fixed set of codes, and any code outside that
                    // set shows the literal 错误.
                    case GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_PTZ:
                        alarmAction.type = "移动云台";
                        GARNEMEX_Event_Action_PTZ ptzAction = (GARNEMEX_Event_Action_PTZ)actionObj;
                        CuSession.Pu puPtz = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, ptzAction.szID);
                        if (puPtz == null) pu = ptzAction.szID;
                        else pu = puPtz.Name;
                        alarmAction.target = pu + " PTZ" + ptzAction.iIndex.ToString();
                        string command = "";
                        // For example, iCommand 14 selects the 转到预置点 label, and iParam is then
                        // printed after the 预置点信息 label on the same line.
                        switch (ptzAction.iCommand)
                        {
                            case 8:
                                command = MultiLanguage.ConvertString("UserControlActionPtz", "放大", "放大");
                                break;
                            case 9:
                                command = MultiLanguage.ConvertString("UserControlActionPtz", "缩小", "缩小");
                                break;
                            case 11:
                                command = MultiLanguage.ConvertString("UserControlActionPtz", "焦距调远", "焦距调远");
                                break;
                            case 10:
                                command = MultiLanguage.ConvertString("UserControlActionPtz", "焦距调近", "焦距调近");
                                break;
                            case 14:
                                command = MultiLanguage.ConvertString("UserControlActionPtz", "转到预置点", "转到预置点");
                                break;
                            case 18:
                                command = MultiLanguage.ConvertString("UserControlActionPtz", "启动巡航", "启动巡航");
                                break;
                            case 19:
                                command = MultiLanguage.ConvertString("UserControlActionPtz", "停止巡航", "停止巡航");
                                break;
                            default:
                                command = "错误";
                                break;
                        }
                        // iParam is always appended, whatever the command, separated from the
                        // command label by two spaces.
                        alarmAction.others = MultiLanguage.ConvertString("UserControlActionPtz", "PtzOperate", "云台操作:") + command + "  "
                                           + MultiLanguage.ConvertString("UserControlActionPtz", "PersetPositionInfo", "预置点信息:") + ptzAction.iParam.ToString();
                        break;
                    // Audio output sets only the target, with the output index after the localized
                    // label; others stays null.
                    case GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_AUDOUT:
                        alarmAction.type = "播放报警声音";
                        GARNEMEX_Event_Action_AudioOut audioOut = (GARNEMEX_Event_Action_AudioOut)actionObj;
                        CuSession.Pu puAudioOut = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, audioOut.szID);
                        if (puAudioOut == null) pu = audioOut.szID;
                        else pu = puAudioOut.Name;
                        alarmAction.target = pu + " " + MultiLanguage.ConvertString2("SHOW_BOX_MSG", "音频输出设备") + audioOut.iIndex.ToString();
                        break;
                    // SMS rows show just the resolved PU name as target, and the card number as
                    // the detail.
                    case GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_SMS:
                        alarmAction.type = "发送手机短信";
                        GARNEMEX_Event_Action_SMS smsAction = (GARNEMEX_Event_Action_SMS)actionObj;
                        CuSession.Pu puSMS = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, smsAction.szID);
                        if (puSMS == null) pu = smsAction.szID;
                        else pu = puSMS.Name;
                        alarmAction.target = pu;
                        alarmAction.others = MultiLanguage.ConvertString("UserControlActionSms", "CardID", "卡号:") + smsAction.szCardNum.ToString();
                        break;
                    // The email action names no device here: the target is the default session's
                    // name and the detail is the address block and title.
                    case GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_EMAIL:
                        GARNEMEX_Event_Action_Email emailAction = (GARNEMEX_Event_Action_Email)actionObj;
                        alarmAction.type = "发送电子邮件";
                        alarmAction.target = m_globalParam.garnemexSession.DefaultSessionName;
                        alarmAction.others = MultiLanguage.ConvertString("UserControlActionSnapshot", "SendTo", "发送到:") + emailAction.szReceiverAddr.ToString() + "\n"
                                           + MultiLanguage.ConvertString("UserControlActionSnapshot", "SendToAlso", "抄送到:") + emailAction.sCcAddr.ToString() + "\n"
                                           + MultiLanguage.ConvertString("UserControlActionSnapshot", "SendToHidly", "暗送到:") + emailAction.sBccAddr.ToString() + "\n"
                                           + MultiLanguage.ConvertString("UserControlActionSnapshot", "MailContext", "邮件正文:") + emailAction.szTitle.ToString();
                        break;
                    // A szID that begins with CU_, compared case-insensitively under the current
                    // culture, is shown raw and gets no detail text. Any other ID is resolved as a
                    // PU, and the detail shows the message text and the sound alert label. szID
                    // must not be null, because StartsWith is called on it.
                    case GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_SHOWMSG:
                        alarmAction.type = "发送文字消息";
                        GARNEMEX_Event_Action_ShowMsg msgAction = (GARNEMEX_Event_Action_ShowMsg)actionObj;
                        if (msgAction.szID.StartsWith("CU_", StringComparison.CurrentCultureIgnoreCase))
                        {
                            alarmAction.target = msgAction.szID;
                        }
                        else
                        {
                            CuSession.Pu puMsg = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, msgAction.szID);
                            if (puMsg == null) pu = msgAction.szID;
                            else pu = puMsg.Name;
                            alarmAction.target = pu;
                            // The prompt type goes through GetSoundAlertTypeText on the shared
                            // instance, so an unrecognized bSoundAlert shows the NONE label.
                            alarmAction.others = MultiLanguage.ConvertString("UserControlActionShowMsg", "label1.Ct", "文字内容:") + msgAction.szText + "\n"
                                               + MultiLanguage.ConvertString("UserControlActionShowMsg", "strPromptType", "提示类型") + ":" + m_globalParam.alarmEventAction.GetSoundAlertTypeText((Action_ShowMsg_SoundAlertType)msgAction.bSoundAlert);
                        }
                        break;
                    // Platform recording resolves the channel by szPUID rather than szID, with the
                    // same fallback as device recording. The detail shows the NRU ID and the file
                    // length.
                    case GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_EVENTRECORD:
                        alarmAction.type = "平台录像";
                        GARNEMEX_Event_Action_EventRecord eventRecordAction = (GARNEMEX_Event_Action_EventRecord)actionObj;
                        CuSession.Channel channelEventRecord = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSessionName, eventRecordAction.szPUID, eventRecordAction.iIndex);
                        if (channelEventRecord == null)
                        {
                            pu = eventRecordAction.szPUID;
                            chnIdx = eventRecordAction.iIndex.ToString();
                        }
                        else
                        {
                            pu = channelEventRecord.parent.Name;
                            chnIdx = channelEventRecord.channelName;
                        }
                        alarmAction.target = pu + " " + MultiLanguage.ConvertString2("SHOW_BOX_MSG", "通道") + chnIdx;
                        alarmAction.others = MultiLanguage.ConvertString("UserControlActionEventRec", "FileServer", "文件服务器:") + eventRecordAction.szNRUID.ToString() + "\n"
                                           + MultiLanguage.ConvertString("UserControlActionEventRec", "RecordTime", "录像时间长度:") + eventRecordAction.iFileLen.ToString();
                        break;
                    // Opening a channel checks the TALKUP bit of iAVStreamDir twice. When the bit
                    // is set, the type becomes 打开对讲 and the detail holds only the user ID. When it
                    // is clear, the detail also shows whether session data is recorded, with any
                    // nonzero bRecord shown as YES.
                    case GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_CU_OPENCHN:
                        alarmAction.type = "打开会话";
                        GARNEMEX_Event_Action_OpenDialog openDialogAction = (GARNEMEX_Event_Action_OpenDialog)actionObj;
                        if ((openDialogAction.iAVStreamDir & ((int)BVCUDEF.eBVAVStreamDir.BV_AVSTREAMDIR_TALKUP)) != 0)
                        {
                            alarmAction.type = "打开对讲";
                        }
                        // The channel lookup uses iChannelIndex, and falls back to the raw ID and
                        // index exactly as the recording cases do.
                        CuSession.Channel channelOpenDialog = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSessionName, openDialogAction.szID, openDialogAction.iChannelIndex);
                        if (channelOpenDialog == null)
                        {
                            pu = openDialogAction.szID;
                            chnIdx = openDialogAction.iChannelIndex.ToString();
                        }
                        else
                        {
                            pu = channelOpenDialog.parent.Name;
                            chnIdx = channelOpenDialog.channelName;
                        }
                        alarmAction.target = pu + " " + MultiLanguage.ConvertString2("SHOW_BOX_MSG", "通道") + chnIdx;
                        if ((openDialogAction.iAVStreamDir & ((int)BVCUDEF.eBVAVStreamDir.BV_AVSTREAMDIR_TALKUP)) != 0)
                        {
                            alarmAction.others = MultiLanguage.ConvertString("UserControlActionOpenDialog", "UserID:", "用户ID:") + openDialogAction.szUserID.ToString();
                        }
                        else
                        {
                            alarmAction.others = MultiLanguage.ConvertString("UserControlActionOpenDialog", "UserID", "用户ID:") + openDialogAction.szUserID.ToString() + "\n"
                                               + MultiLanguage.ConvertString("UserControlActionOpenDialog", "IsSaveDialogDate", "是否保存会话数据") + ":" + (openDialogAction.bRecord != 0 ? "YES" : "NO");
                        }
                        break;
                    // Unknown action codes add nothing and leave the remaining pairs to be
                    // processed.
                    default:
                        continue;
                }
                actions.Add(alarmAction);
            }
            return actions;
        }

        /// <summary>
        /// Same pairing, null rules and per-type text as getEventActionList, with two differences.
        /// channelInfo holds the raw index for recording, alarm output, snapshot, platform
        /// recording and open-channel actions, and is empty for every other kind. The ShowMsg
        /// detail prints YES or NO for bSoundAlert under different MultiLanguage keys, instead of
        /// the prompt type label.
        /// </summary>
        public ArrayList getEventActionListForBatch(string name)
        {
            EventAction existAction = getEventAction(name);
            if (existAction == null || existAction.actions == null)
                return null;

            ArrayList actions = new ArrayList();

            // A mismatch returns null here as well, so batch callers must handle null for three
            // separate reasons.
            if (existAction.actions.Count != existAction.actionObjs.Count)
            {
                return null;
            }

            for (int i = 0; i < existAction.actions.Count; i++)
            {
                GARNEMEX_Event_Action eventAction = (GARNEMEX_Event_Action)existAction.actions[i];
                object actionObj = existAction.actionObjs[i];
                AlarmAction alarmAction = new AlarmAction();
                alarmAction.iCount = eventAction.iCount;
                alarmAction.iDelay = eventAction.iDelay;
                alarmAction.iInterval = eventAction.iInterval;
                alarmAction.action = actionObj;
                alarmAction.actionType = eventAction.iAction;
                // Starts empty so that kinds without a channel carry "" rather than null.
                alarmAction.channelInfo = string.Empty;

                string pu = string.Empty;
                string chnIdx = string.Empty;

                switch ((GARNEMEX_Event_ActionType)eventAction.iAction)
                {
                    case GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_RECORD:
                        alarmAction.type = "录像";
                        GARNEMEX_Event_Action_PURecord recordAction = (GARNEMEX_Event_Action_PURecord)actionObj;
                        CuSession.Channel channelRecord = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSessionName, recordAction.szID, recordAction.iIndex);
                        if (channelRecord == null)
                        {
                            pu = recordAction.szID;
                            chnIdx = recordAction.iIndex.ToString();
                        }
                        else
                        {
                            pu = channelRecord.parent.Name;
                            chnIdx = channelRecord.channelName;
                        }
                        // Uses the raw index even when the channel was resolved. With iIndex 3,
                        // channelInfo is "3" while the target may show the channel's name.
                        alarmAction.channelInfo = recordAction.iIndex.ToString();
                        alarmAction.target = pu + " " + MultiLanguage.ConvertString2("SHOW_BOX_MSG", "通道") + chnIdx;
                        alarmAction.others = MultiLanguage.ConvertString("UserControlActionPuRecord", "PreAlarmRecordTime", "报警预录时间长度:") + recordAction.iPreRecord.ToString() + "\n"
                                           + MultiLanguage.ConvertString("UserControlActionPuRecord", "ContinuedAlarmRecordTime", "报警后延录时间长度:") + recordAction.iPostRecord.ToString();
                        break;
                    case GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_ALERTOUT:
                        alarmAction.type = "报警输出";
                        GARNEMEX_Event_Action_AlertOut alertAction = (GARNEMEX_Event_Action_AlertOut)actionObj;
                        CuSession.Pu puAlert = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, alertAction.szID);
                        if (puAlert == null) pu = alertAction.szID;
                        else pu = puAlert.Name;
                        // For alarm output the index appears twice: alone in channelInfo and after
                        // the device label in the target.
                        alarmAction.channelInfo = alertAction.iIndex.ToString();
                        alarmAction.target = pu + " " + MultiLanguage.ConvertString2("SHOW_BOX_MSG", "报警设备") + alertAction.iIndex.ToString();
                        alarmAction.others = MultiLanguage.ConvertString("UserControlActionAlertOut", "AlarmOutDevice", "报警输出设备:") + (alertAction.bAction != 0 ? "打开" : "关闭");
                        break;
                    case GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_SNAPSHOT:
                        alarmAction.type = "抓拍";
                        GARNEMEX_Event_Action_Snapshot snapShotAction = (GARNEMEX_Event_Action_Snapshot)actionObj;
                        CuSession.Pu puSnapShot = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, snapShotAction.szID);
                        if (puSnapShot == null) pu = snapShotAction.szID;
                        else pu = puSnapShot.Name;
                        // The snapshot index goes into channelInfo. The rest of the case matches
                        // getEventActionList, including the rule that the email block is added
                        // only when bEmail equals 1.
                        alarmAction.channelInfo = snapShotAction.iIndex.ToString();
                        alarmAction.target = pu + " " + MultiLanguage.ConvertString2("SHOW_BOX_MSG", "视频设备") + snapShotAction.iIndex.ToString();
                        alarmAction.others = MultiLanguage.ConvertString("UserControlActionSnapshot", "KeepTime", "持续时间:") + snapShotAction.iDuration.ToString() + "  "
                                           + MultiLanguage.ConvertString("UserControlActionSnapshot", "StorageSnapshotLocal", "本地存储抓拍图片") + ":" + (snapShotAction.bLocal == 0 ? "NO" : "YES") + "\n"
                                           + MultiLanguage.ConvertString("UserControlActionSnapshot", "UploadSnapShot", "上传抓拍图片") + ":" + (snapShotAction.bUpload == 0 ? "NO" : "YES") + "  "
                                           + MultiLanguage.ConvertString("UserControlActionSnapshot", "SendEmail", "发送Email") + ":" + (snapShotAction.bEmail == 0 ? "NO" : "YES") + "\n"
                                           + MultiLanguage.ConvertString("UserControlActionSnapshot", "SnapshotAsEnclosure", "图片作为附件") + ":" + (snapShotAction.bAttach == 0 ? "NO" : "YES");
                        if (snapShotAction.bEmail == 1)
                        {
                            alarmAction.others = alarmAction.others + "\n"
                                               + MultiLanguage.ConvertString("UserControlActionSnapshot", "SendTo", "发送到:") + snapShotAction.stEmail.szReceiverAddr.ToString() + "\n"
                                               + MultiLanguage.ConvertString("UserControlActionSnapshot", "SendToAlso", "抄送到:") + snapShotAction.stEmail.sCcAddr.ToString() + "\n"
                                               + MultiLanguage.ConvertString("UserControlActionSnapshot", "SendToHidly", "暗送到:") + snapShotAction.stEmail.sBccAddr.ToString() + "\n" 
                                               + MultiLanguage.ConvertString("UserControlActionSnapshot", "MailContext", "邮件正文:") + snapShotAction.stEmail.szTitle.ToString();
                        }
                        break;
                    // PTZ, audio output, SMS and email leave channelInfo empty here.
                    case GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_PTZ:
                        alarmAction.type = "移动云台";
                        GARNEMEX_Event_Action_PTZ ptzAction = (GARNEMEX_Event_Action_PTZ)actionObj;
                        CuSession.Pu puPtz = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, ptzAction.szID);
                        if (puPtz == null) pu = ptzAction.szID;
                        else pu = puPtz.Name;
                        alarmAction.target = pu + " PTZ" + ptzAction.iIndex.ToString();
                        string command = "";
                        switch (ptzAction.iCommand)
                        {
                            case 8:
                                command = MultiLanguage.ConvertString("UserControlActionPtz", "放大", "放大");
                                break;
                            case 9:
                                command = MultiLanguage.ConvertString("UserControlActionPtz", "缩小", "缩小");
                                break;
                            case 11:
                                command = MultiLanguage.ConvertString("UserControlActionPtz", "焦距调远", "焦距调远");
                                break;
                            case 10:
                                command = MultiLanguage.ConvertString("UserControlActionPtz", "焦距调近", "焦距调近");
                                break;
                            case 14:
                                command = MultiLanguage.ConvertString("UserControlActionPtz", "转到预置点", "转到预置点");
                                break;
                            case 18:
                                command = MultiLanguage.ConvertString("UserControlActionPtz", "启动巡航", "启动巡航");
                                break;
                            case 19:
                                command = MultiLanguage.ConvertString("UserControlActionPtz", "停止巡航", "停止巡航");
                                break;
                            default:
                                command = "错误";
                                break;
                        }
                        alarmAction.others = MultiLanguage.ConvertString("UserControlActionPtz", "PtzOperate", "云台操作:") + command + "  "
                                           + MultiLanguage.ConvertString("UserControlActionPtz", "PersetPositionInfo", "预置点信息:") + ptzAction.iParam.ToString();
                        break;
                    case GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_AUDOUT:
                        alarmAction.type = "播放报警声音";
                        GARNEMEX_Event_Action_AudioOut audioOut = (GARNEMEX_Event_Action_AudioOut)actionObj;
                        CuSession.Pu puAudioOut = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, audioOut.szID);
                        if (puAudioOut == null) pu = audioOut.szID;
                        else pu = puAudioOut.Name;
                        alarmAction.target = pu + " " + MultiLanguage.ConvertString2("SHOW_BOX_MSG", "音频输出设备") + audioOut.iIndex.ToString();
                        break;
                    case GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_SMS:
                        alarmAction.type = "发送手机短信";
                        GARNEMEX_Event_Action_SMS smsAction = (GARNEMEX_Event_Action_SMS)actionObj;
                        CuSession.Pu puSMS = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, smsAction.szID);
                        if (puSMS == null) pu = smsAction.szID;
                        else pu = puSMS.Name;
                        alarmAction.target = pu;
                        alarmAction.others = MultiLanguage.ConvertString("UserControlActionSms", "CardID", "卡号:") + smsAction.szCardNum.ToString();
                        break;
                    case GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_EMAIL:
                        GARNEMEX_Event_Action_Email emailAction = (GARNEMEX_Event_Action_Email)actionObj;
                        alarmAction.type = "发送电子邮件";
                        alarmAction.target = m_globalParam.garnemexSession.DefaultSessionName;
                        alarmAction.others = MultiLanguage.ConvertString("UserControlActionSnapshot", "SendTo", "发送到:") + emailAction.szReceiverAddr.ToString() + "\n"
                                           + MultiLanguage.ConvertString("UserControlActionSnapshot", "SendToAlso", "抄送到:") + emailAction.sCcAddr.ToString() + "\n"
                                           + MultiLanguage.ConvertString("UserControlActionSnapshot", "SendToHidly", "暗送到:") + emailAction.sBccAddr.ToString() + "\n" 
                                           + MultiLanguage.ConvertString("UserControlActionSnapshot", "MailContext", "邮件正文:") + emailAction.szTitle;
                        break;
                    // The CU_ prefix rule is the same as in getEventActionList: those targets are
                    // shown raw and get no detail text.
                    case GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_SHOWMSG:
                        alarmAction.type = "发送文字消息";
                        GARNEMEX_Event_Action_ShowMsg msgAction = (GARNEMEX_Event_Action_ShowMsg)actionObj;
                        if (msgAction.szID.StartsWith("CU_", StringComparison.CurrentCultureIgnoreCase))
                        {
                            alarmAction.target = msgAction.szID;
                        }
                        else
                        {
                            CuSession.Pu puMsg = m_globalParam.garnemexSession.getPu(m_globalParam.garnemexSession.DefaultSessionName, msgAction.szID);
                            if (puMsg == null) pu = msgAction.szID;
                            else pu = puMsg.Name;
                            alarmAction.target = pu;
                            // Any nonzero bSoundAlert prints YES, so SOUND, SHOCK and
                            // SOUND_AND_SHOCK cannot be told apart in this text.
                            alarmAction.others = MultiLanguage.ConvertString("UserControlActionShowMsg", "Context", "文字内容:") + msgAction.szText + "\n"
                                               + MultiLanguage.ConvertString("UserControlActionShowMsg", "AlarmVoice", "提示声音") + ":" + (msgAction.bSoundAlert != 0 ? "YES" : "NO");
                        }
                        break;
                    case GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_PU_EVENTRECORD:
                        alarmAction.type = "平台录像";
                        GARNEMEX_Event_Action_EventRecord eventRecordAction = (GARNEMEX_Event_Action_EventRecord)actionObj;
                        CuSession.Channel channelEventRecord = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSessionName, eventRecordAction.szPUID, eventRecordAction.iIndex);
                        if (channelEventRecord == null)
                        {
                            pu = eventRecordAction.szPUID;
                            chnIdx = eventRecordAction.iIndex.ToString();
                        }
                        else
                        {
                            pu = channelEventRecord.parent.Name;
                            chnIdx = channelEventRecord.channelName;
                        }
                        // Platform recording stores its raw channel index, again independent of
                        // whether the channel lookup succeeded.
                        alarmAction.channelInfo = eventRecordAction.iIndex.ToString();
                        alarmAction.target = pu + " " + MultiLanguage.ConvertString2("SHOW_BOX_MSG", "通道") + chnIdx;
                        alarmAction.others = MultiLanguage.ConvertString("UserControlActionEventRec", "FileServer", "文件服务器:") + eventRecordAction.szNRUID.ToString() + "\n"
                                           + MultiLanguage.ConvertString("UserControlActionEventRec", "RecordTime", "录像时间长度:") + eventRecordAction.iFileLen.ToString();
                        break;
                    case GARNEMEX_Event_ActionType.GARNEMEX_EVENTACTION_CU_OPENCHN:
                        alarmAction.type = "打开会话";
                        GARNEMEX_Event_Action_OpenDialog openDialogAction = (GARNEMEX_Event_Action_OpenDialog)actionObj;
                        if ((openDialogAction.iAVStreamDir & ((int)BVCUDEF.eBVAVStreamDir.BV_AVSTREAMDIR_TALKUP)) != 0)
                        {
                            alarmAction.type = "打开对讲";
                        }
                        CuSession.Channel channelOpenDialog = m_globalParam.garnemexSession.getChannel(m_globalParam.garnemexSession.DefaultSessionName, openDialogAction.szID, openDialogAction.iChannelIndex);
                        if (channelOpenDialog == null)
                        {
                            pu = openDialogAction.szID;
                            chnIdx = openDialogAction.iChannelIndex.ToString();
                        }
                        else
                        {
                            pu = channelOpenDialog.parent.Name;
                            chnIdx = channelOpenDialog.channelName;
                        }
                        // The open-channel case stores iChannelIndex in channelInfo in both the
                        // talk and the non-talk branch.
                        alarmAction.channelInfo = openDialogAction.iChannelIndex.ToString();
                        alarmAction.target = pu + " " + MultiLanguage.ConvertString2("SHOW_BOX_MSG", "通道") + chnIdx;
                        if ((openDialogAction.iAVStreamDir & ((int)BVCUDEF.eBVAVStreamDir.BV_AVSTREAMDIR_TALKUP)) != 0)
                        {
                            alarmAction.others = MultiLanguage.ConvertString("UserControlActionOpenDialog", "UserID:", "用户ID:") + openDialogAction.szUserID.ToString();
                        }
                        else
                        {
                            alarmAction.others = MultiLanguage.ConvertString("UserControlActionOpenDialog", "UserID", "用户ID:") + openDialogAction.szUserID.ToString() + "\n"
                                               + MultiLanguage.ConvertString("UserControlActionOpenDialog", "IsSaveDialogDate", "是否保存会话数据") + ":" + (openDialogAction.bRecord != 0 ? "YES" : "NO");
                        }
                        break;
                    default:
                        continue;
                }
                actions.Add(alarmAction);
            }
            return actions;
        }

        /// <summary>
        /// Returns a new list of the cached names in cache order, with no duplicates as long as
        /// entries enter only through the upsert methods. It is empty when the cache is empty,
        /// including right after getAlarmActionList clears it.
        /// </summary>
        public ArrayList getActionNameList()//获取联动动作编号列表
        {
            ArrayList nameList = new ArrayList();
            foreach (EventAction existAction in m_alarmEventActionList)
            {
                nameList.Add(existAction.linkAction.stBase.szName);
            }
            return nameList;
        }
    }
}
