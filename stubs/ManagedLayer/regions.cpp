// Stand-in for ManagedLayer.dll: what the CMS server keeps beside devices and users. Map regions (fences and
// lines), route paths and route plans, alarm link actions, recorders (NRU) with their storage schedules, video
// decoders, and the generic command path of the plug-ins.
#include "ml.h"
#include <set>

namespace {
const char* REGION = "GARNEMEX_Region_Info";
const char* PATH = "GARNEMEX_Route_Path";
const char* PLAN = "GARNEMEX_Route_Plan";
const char* LINK = "GARNEMEX_Event_LinkAction";
const char* NRU = "GARNEMEX_NRUCFG_NRUInfo";
const char* SCHED = "GARNEMEX_NRUCFG_Storage_Schedule";

int query(void* session, int sub, const std::string& target, int index, std::vector<Record> v, const char* type,
          void* userData = nullptr, bool one = false) {
    auto a = std::make_shared<Arena>();
    Answer an;
    an.sub = sub;
    an.target = target;
    an.index = index;
    an.userData = userData;
    if (one && v.empty()) an.result = Codes::E_NOTEXIST;
    an.data = v.empty() ? nullptr : a->putArray(v, type);
    an.count = (int)v.size();
    answer(false, session, an, a);
    return 0;
}

int control(void* session, int sub, const std::string& target, void* userData, int result, const char* what) {
    auto a = std::make_shared<Arena>();
    Answer an;
    an.sub = sub;
    an.target = target;
    an.userData = userData;
    an.result = result;
    opLog(session, sub, target, 0, result, what);
    answer(true, session, an, a);
    return 0;
}

std::vector<Record> all(const char* type) {
    std::vector<Record> v;
    for (auto& r : g_store.of(type)) v.push_back(r.second);
    return v;
}

// the id at the head of a region/route struct (szID is the first field of each)
std::string headId(const void* p) { return p ? str((const char*)p, 32) : ""; }

#define CALL(session)  \
    LOCK;              \
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
}  // namespace

// ---- map regions of the center (target = the server) or of a device
EXPORT int ManagedLayer_CuGetRegionList(void*, void* session) {
    CALL(session);
    std::vector<Record> v;
    for (auto& r : g_store.of(REGION)) {
        if (r.first.find('/') != std::string::npos) continue;   // a device's own
        Record b = blank("GARNEMEX_Region_Base");
        *b.as<GARNEMEX_Region_Base>() = r.second.as<GARNEMEX_Region_Info>()->stBase;
        v.push_back(b);
    }
    return query(session, BVCUSDK::GARNEMEX_METHOD_ALARMLINKAGE_REGION_LIST_GET, serverId(), 0, v, "GARNEMEX_Region_Base");
}

// a device's own regions, kept as "<device>/<region>"
EXPORT int ManagedLayer_CuGetPuRegionList(void*, void* session, const uint8_t* id) {
    CALL(session);
    std::string pu = idOf(id);
    std::vector<Record> v;
    for (auto& r : g_store.of(REGION))
        if (r.first.rfind(pu + "/", 0) == 0) {
            Record b = blank("GARNEMEX_Region_Base");
            *b.as<GARNEMEX_Region_Base>() = r.second.as<GARNEMEX_Region_Info>()->stBase;
            v.push_back(b);
        }
    return query(session, BVCUSDK::GARNEMEX_METHOD_ALARMLINKAGE_REGION_LIST_GET, pu, 0, v, "GARNEMEX_Region_Base");
}

// a center region or a device's ("<device>/<region>"), by the region id
EXPORT int ManagedLayer_CuGetRegion(void*, void* session, void* base) {
    CALL(session);
    std::vector<Record> v;
    std::string id = headId(base);
    for (auto& r : g_store.of(REGION))
        if (!id.empty() && (r.first == id || (r.first.size() > id.size() &&
                            r.first.compare(r.first.size() - id.size() - 1, std::string::npos, "/" + id) == 0))) {
            v.push_back(r.second);
            break;
        }
    return query(session, BVCUSDK::GARNEMEX_METHOD_ALARMLINKAGE_REGION_GET, serverId(), 0, v, REGION, base, true);
}

static int regionChange(void* session, void* data, int sub, bool del) {
    CALL(session);
    if (!data) return Codes::E_BADREQUEST;
    std::string id = headId(data);
    Table& t = g_store.of(REGION);
    int result = id.empty() ? Codes::E_BADREQUEST : 0;
    if (!result && sub == 141568 && t.count(id)) result = Codes::E_ALREADYEXIST;
    if (!result && sub != 141568 && !t.count(id)) result = Codes::E_NOTEXIST;
    if (!result) {
        if (del) t.erase(id);
        else {
            Record r = fromNative(REGION, data);
            r.as<GARNEMEX_Region_Info>()->stBase.iVersion++;
            t[id] = r;
        }
        storeSave();
    }
    return control(session, sub, serverId(), data, result, "region");
}
EXPORT int ManagedLayer_CuAddRegion(void*, void* s, void* d) { return regionChange(s, d, 141568, false); }
EXPORT int ManagedLayer_CuSetRegion(void*, void* s, void* d) { return regionChange(s, d, 141569, false); }
EXPORT int ManagedLayer_CuDelRegion(void*, void* s, void* d) { return regionChange(s, d, 141570, true); }

// ---- route paths and plans (no control result: the callers read the lists again)
EXPORT int ManagedLayer_CuGetRoutePathList(void*, void* session) {
    CALL(session);
    return query(session, BVCUSDK::GARNEMEX_METHOD_ALARMLINKAGE_ROUTEPATH_LIST_GET, serverId(), 0, all(PATH), PATH);
}

EXPORT int ManagedLayer_CuGetRoutePathInfo(void*, void* session, void* base) {
    CALL(session);
    std::vector<Record> v;
    if (Record* r = g_store.find(PATH, headId(base))) v.push_back(*r);
    return query(session, BVCUSDK::GARNEMEX_METHOD_ALARMLINKAGE_ROUTEPATH_GET, serverId(), 0, v, PATH, base, true);
}

static int keep(void* session, const char* type, void* data, bool add, bool del) {
    CALL(session);
    if (!data) return Codes::E_BADREQUEST;
    std::string id = headId(data);
    Table& t = g_store.of(type);
    if (id.empty()) return Codes::E_BADREQUEST;
    if (add && t.count(id)) return Codes::E_ALREADYEXIST;
    if (!add && !t.count(id)) return Codes::E_NOTEXIST;
    if (del) t.erase(id);
    else t[id] = fromNative(type, data);
    storeSave();
    opLog(session, BVCUSDK::GARNEMEX_METHOD_ALARMLINKAGE_ROUTEPATH_GET, id, 0, 0, type);
    return 0;
}
EXPORT int ManagedLayer_CuAddRoutePathInfo(void*, void* s, void* d) { return keep(s, PATH, d, true, false); }
EXPORT int ManagedLayer_CuModRoutePathInfo(void*, void* s, void* d) { return keep(s, PATH, d, false, false); }
EXPORT int ManagedLayer_CuDelRoutePathInfo(void*, void* s, void* d) { return keep(s, PATH, d, false, true); }
EXPORT int ManagedLayer_CuAddRoutePlanInfo(void*, void* s, void* d) { return keep(s, PLAN, d, true, false); }
EXPORT int ManagedLayer_CuModRoutePlanInfo(void*, void* s, void* d) { return keep(s, PLAN, d, false, false); }
EXPORT int ManagedLayer_CuDelRoutePlanInfo(void*, void* s, void* d) { return keep(s, PLAN, d, false, true); }

// the plans, filtered by the device and path the request names (empty = all)
EXPORT int ManagedLayer_CuGetRoutePlanInfo(void*, void* session, GARNEMEX_Route_Plan* f) {
    CALL(session);
    std::vector<Record> v;
    for (auto& r : g_store.of(PLAN)) {
        auto* p = r.second.as<GARNEMEX_Route_Plan>();
        if (f && str(f->szTargetID)[0] && str(f->szTargetID) != str(p->szTargetID)) continue;
        if (f && str(f->szRoutePathID)[0] && str(f->szRoutePathID) != str(p->szRoutePathID)) continue;
        v.push_back(r.second);
    }
    return query(session, BVCUSDK::GARNEMEX_METHOD_ALARMLINKAGE_ROUTE_LIST_GET, serverId(), 0, v, PLAN, f);
}

// ---- alarm link actions of the center, keyed by name
EXPORT int ManagedLayer_EventGetLinkActionList(void*, void* session) {
    CALL(session);
    std::vector<Record> v;
    for (auto& r : g_store.of(LINK)) {
        Record b = blank("GARNEMEX_Event_LinkAction_Base");
        *b.as<GARNEMEX_Event_LinkAction_Base>() = r.second.as<GARNEMEX_Event_LinkAction>()->stBase;
        v.push_back(b);
    }
    return query(session, BVCUSDK::GARNEMEX_METHOD_ALARMLINKAGE_LIST_GET, serverId(), 0, v,
                 "GARNEMEX_Event_LinkAction_Base");
}

static int linkChange(void* session, GARNEMEX_Event_LinkAction* la, int sub) {
    CALL(session);
    if (!la) return Codes::E_BADREQUEST;
    std::string name = str(la->stBase.szName);
    Table& t = g_store.of(LINK);
    bool add = sub == BVSDKAdapter::GARNEMEX_METHOD_PU_EVENT_ADD_ACTION;
    int result = name.empty() ? Codes::E_BADREQUEST : add && t.count(name) ? Codes::E_ALREADYEXIST
                                                       : !add && !t.count(name) ? Codes::E_NOTEXIST : 0;
    if (!result) {
        t[name] = fromNative(LINK, la);
        storeSave();
    }
    return control(session, sub, serverId(), la, result, "link action");
}
EXPORT int ManagedLayer_EventAddLinkAction(void*, void* s, GARNEMEX_Event_LinkAction* la) {
    return linkChange(s, la, BVSDKAdapter::GARNEMEX_METHOD_PU_EVENT_ADD_ACTION);
}
EXPORT int ManagedLayer_EventModLinkAction(void*, void* s, GARNEMEX_Event_LinkAction* la) {
    return linkChange(s, la, BVSDKAdapter::GARNEMEX_METHOD_PU_EVENT_SET_ACTION);
}

// the enabled link actions with this event among their sources (type and device) run: the event and their actions
// go to the sessions of the users their open-channel actions name (to every session when they name none)
void runLinkActions(const GARNEMEX_Event_Source& ev) {
    for (auto& r : g_store.of(LINK)) {
        Record la = r.second;
        bool hit = false;
        for (Record& s : la.kids["pSource"])
            hit = hit || (s.as<GARNEMEX_Event_Source>()->iEventType == ev.iEventType &&
                          str(s.as<GARNEMEX_Event_Source>()->szID) == str(ev.szID));
        if (!hit || !la.as<GARNEMEX_Event_LinkAction>()->stBase.bEnable || la.kids["pAction"].empty()) continue;
        std::set<std::string> users;
        for (Record& act : la.kids["pAction"])
            if (act.as<GARNEMEX_Event_Action>()->iAction == GARNEMEX_Event_ActionType::GARNEMEX_EVENTACTION_CU_OPENCHN &&
                !act.kids["pAction"].empty())
                users.insert(str(act.kids["pAction"][0].as<GARNEMEX_Event_Action_OpenDialog>()->szUserID));
        users.erase("");
        Record n = blank("GARNEMEX_Event_LinkAction_Notify");
        n.kids["pSource"] = {recordOf("GARNEMEX_Event_Source", ev)};
        n.kids["pAction"] = la.kids["pAction"];
        fixCounts(n);
        auto a = std::make_shared<Arena>();
        void* data = a->put(n);
        for (auto& s : g_sessions)
            if (s.second.online && (users.empty() || users.count(s.second.user)))
                notifySessions(s.first, 196608, serverId(), 0, "", 0, data, 1, a);
    }
}

// a link action deleted by the generic command (the binding has no call for it), by the name of the base it carries
static int linkDelete(void* session, GARNEMEX_Command* cmd) {
    auto* b = (GARNEMEX_Event_LinkAction_Base*)cmd->stMsgContent.pData;
    if (!b) return Codes::E_BADREQUEST;
    int result = g_store.of(LINK).erase(str(b->szName)) ? 0 : Codes::E_NOTEXIST;
    if (!result) storeSave();
    return control(session, cmd->iSubMethod, str(cmd->szTargetID), cmd->pUserData, result, "link action");
}

// ---- recorders (NRU) and their storage schedules ("<nru>/<schedule name>")
EXPORT int ManagedLayer_NruGetList(void*, void* session, int flag) {
    CALL(session);
    std::vector<Record> v;
    for (auto& r : g_store.of(NRU)) {
        Record i = blank("GARNEMEX_NRUCFG_NRUItem");
        auto* n = r.second.as<GARNEMEX_NRUCFG_NRUInfo>();
        copyStr(i.as<GARNEMEX_NRUCFG_NRUItem>()->szID, str(n->szID));
        copyStr(i.as<GARNEMEX_NRUCFG_NRUItem>()->szName, str(n->szName));
        i.as<GARNEMEX_NRUCFG_NRUItem>()->iOnlineStatus = n->iOnlineStatus;
        v.push_back(i);
    }
    return query(session, BVCUSDK::GARNEMEX_METHOD_CSUCFG_NRULIST_GET, serverId(), flag, v, "GARNEMEX_NRUCFG_NRUItem");
}

EXPORT int ManagedLayer_NruGetScheduleList(void*, void* session, const uint8_t* id) {
    CALL(session);
    std::string nru = idOf(id);
    std::vector<Record> v;
    for (auto& r : g_store.of(SCHED))
        if (r.first.rfind(nru + "/", 0) == 0) {
            Record i = blank("GARNEMEX_NRUCFG_Storage_Schedule_ListItem");
            auto* s = r.second.as<GARNEMEX_NRUCFG_Storage_Schedule>();
            auto* li = i.as<GARNEMEX_NRUCFG_Storage_Schedule_ListItem>();
            copyStr(li->szName, str(s->szName));
            li->stBegin = s->stBegin;
            li->stEnd = s->stEnd;
            v.push_back(i);
        }
    int r = query(session, BVCUSDK::GARNEMEX_METHOD_CSUCFG_NRU_SERVERLIST_GET, nru, 0, v,
                  "GARNEMEX_NRUCFG_Storage_Schedule_ListItem");
    return g_store.find(NRU, nru) ? r : Codes::E_NOTEXIST;
}

EXPORT int ManagedLayer_NruGetOneSchedule(void*, void* session, const uint8_t* id,
                                          GARNEMEX_NRUCFG_Storage_Schedule_ListItem* item) {
    CALL(session);
    if (!item) return Codes::E_BADREQUEST;
    std::string nru = idOf(id);
    std::vector<Record> v;
    if (Record* r = g_store.find(SCHED, nru + "/" + str(item->szName))) v.push_back(*r);
    return query(session, BVCUSDK::GARNEMEX_METHOD_CSUCFG_NRU_SERVERINFO_GET, nru, 0, v, SCHED, nullptr, true);
}

// ---- video decoders: their settings stored per decoder and channel, like the devices' configuration
static int decoderGet(void* session, const uint8_t* id, int index, const char* type, int sub, void* userData) {
    CALL(session);
    std::string dec = idOf(id);
    std::vector<Record> v;
    if (Record* r = g_store.find(type, dec + "/" + std::to_string(index))) v.push_back(*r);
    return query(session, sub, dec, index, v, type, userData, true);
}
EXPORT int ManagedLayer_DecoderGetDeviceInfo(void*, void* s, const uint8_t* id, int) {
    return decoderGet(s, id, 0, "GARNEMEX_DECCFG_DeviceInfo", BVCUSDK::GARNEMEX_METHOD_VTDU_DECINFO_GET, nullptr);
}
EXPORT int ManagedLayer_DecoderGetOptions(void*, void* s, const uint8_t* id, int) {
    return decoderGet(s, id, 0, "GARNEMEX_DECCFG_Options", BVCUSDK::GARNEMEX_METHOD_VTDU_DECOPTION_GET, nullptr);
}
EXPORT int ManagedLayer_GetDecoderChannelParam(void*, void* s, const uint8_t* id, int ch, int userData) {
    return decoderGet(s, id, ch, "GARNEMEX_DECCFG_DecoderParam", BVCUSDK::GARNEMEX_METHOD_VTDU_DECCH_GET,
                      (void*)(intptr_t)userData);
}
EXPORT int ManagedLayer_GetDisplayChannelParam(void*, void* s, const uint8_t* id, int ch, int userData) {
    return decoderGet(s, id, ch, "GARNEMEX_DECCFG_DisplayParam", BVCUSDK::GARNEMEX_METHOD_VTDU_DECCH_TVCH_GET,
                      (void*)(intptr_t)userData);
}

// the recorder controls that come as generic commands: a storage schedule added (replacing one of its name) or
// deleted, the recorder's info set
static int nruControl(void* session, GARNEMEX_Command* cmd) {
    void* d = cmd->stMsgContent.pData;
    if (!d) return Codes::E_BADREQUEST;
    std::string nru = str(cmd->szTargetID);
    int result = g_store.find(NRU, nru) ? 0 : Codes::E_NOTEXIST;
    if (!result && cmd->iSubMethod == BVSDKAdapter::GARNEMEX_METHOD_STORAGE_ADD_SCHEDULE)
        g_store.of(SCHED)[nru + "/" + str(((GARNEMEX_NRUCFG_Storage_Schedule*)d)->szName)] = fromNative(SCHED, d);
    else if (!result && cmd->iSubMethod == BVSDKAdapter::GARNEMEX_METHOD_STORAGE_DEL_SCHEDULE)
        result = g_store.of(SCHED).erase(nru + "/" + str(((GARNEMEX_NRUCFG_Storage_Schedule_ListItem*)d)->szName))
                     ? 0 : Codes::E_NOTEXIST;
    else if (!result)
        g_store.of(NRU)[nru] = fromNative(NRU, d);
    if (!result) storeSave();
    return control(session, cmd->iSubMethod, nru, cmd->pUserData, result, "recorder");
}

// ---- the plug-ins' generic command: a query answers the struct stored for (target, index) of the kind the
// sub-method names (fails for what a device lacks); a control stores the struct it carries
const char* cfgTypeOfSub(int sub);
bool lacks(const char* type, const std::string& key);

EXPORT int ManagedLayer_SendCmd(void*, void* session, GARNEMEX_Command* cmd) {
    CALL(session);
    if (!cmd) return Codes::E_BADREQUEST;
    if (cmd->iMethod == GARNEMEXCmdMainMthod::GARNEMEX_METHOD_CONTROL &&
        (cmd->iSubMethod == BVSDKAdapter::GARNEMEX_METHOD_STORAGE_ADD_SCHEDULE ||
         cmd->iSubMethod == BVSDKAdapter::GARNEMEX_METHOD_STORAGE_DEL_SCHEDULE ||
         cmd->iSubMethod == BVSDKAdapter::GARNEMEX_METHOD_NRU_CTRL_SET_NRU_INFO))
        return nruControl(session, cmd);
    if (cmd->iMethod == GARNEMEXCmdMainMthod::GARNEMEX_METHOD_CONTROL &&
        cmd->iSubMethod == BVSDKAdapter::GARNEMEX_METHOD_PU_EVENT_DEL_ACTION)
        return linkDelete(session, cmd);
    if (cmd->iMethod == GARNEMEXCmdMainMthod::GARNEMEX_METHOD_QUERY &&
        cmd->iSubMethod == BVCUSDK::GARNEMEX_METHOD_ALARMLINKAGE_GET) {   // one link action, by the base's name
        auto* b = (GARNEMEX_Event_LinkAction_Base*)cmd->stMsgContent.pData;
        std::vector<Record> v;
        if (Record* r = b ? g_store.find(LINK, str(b->szName)) : nullptr) v.push_back(*r);
        return query(session, cmd->iSubMethod, serverId(), 0, v, LINK, cmd->pUserData, true);
    }
    const char* type = cfgTypeOfSub(cmd->iSubMethod);
    if (!type) return Codes::E_UNSUPPORTED;
    std::string key = str(cmd->szTargetID) + "/" + std::to_string(cmd->iTargetIndex);
    bool control = cmd->iMethod == GARNEMEXCmdMainMthod::GARNEMEX_METHOD_CONTROL;
    auto a = std::make_shared<Arena>();
    Answer an;
    an.sub = cmd->iSubMethod;
    an.target = str(cmd->szTargetID);
    an.index = cmd->iTargetIndex;
    an.userData = cmd->pUserData;
    if (control) {
        if (!cmd->stMsgContent.pData) return Codes::E_BADREQUEST;
        g_store.of(type)[key] = fromNative(type, cmd->stMsgContent.pData);
        storeSave();
        opLog(session, an.sub, an.target, an.index, 0, type);
    } else if (lacks(type, key)) {
        an.result = Codes::E_NOTEXIST;
    } else {
        Record* r = g_store.find(type, key);
        an.data = a->put(r ? *r : blank(type));
        an.count = 1;
    }
    answer(control, session, an, a);
    return 0;
}

// the protobuf request path serves the plug-ins (*.bsp), none of which this server knows
EXPORT int ManagedLayer_CuSendRequest(void*, int, int, int, const uint8_t*, int, void*, int* outLen) {
    if (outLen) *outLen = 0;
    return Codes::E_UNSUPPORTED;
}

// the media encryption key a client sets for its dialogs: kept for this client
EXPORT int ManagedLayer_SetEncrypt(void*, GARNEMEX_EncryptKey* key) {
    LOCK;
    static Record current;
    if (!key) return Codes::E_BADREQUEST;
    current = fromNative("GARNEMEX_EncryptKey", key);
    return 0;
}

// the overlay time stamp of rendered frames: nothing is rendered, so it is only kept
typedef void (*GetTimestampFn)(void* dialog, int64_t ts);
EXPORT int ManagedLayer_DispSetDisplayFontFunc(GetTimestampFn f) {
    LOCK;
    static GetTimestampFn current;
    current = f;
    (void)current;
    return 0;
}
