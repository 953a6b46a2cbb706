// Stand-in for ManagedLayer.dll: the devices (PUs) that the CMS server reaches. The device list with channels and
// online state, each device's configuration (one stored struct per device, kind and index: every Get answers what
// is stored, every Set stores what is given), PTZ presets and cruises, reboot, shutdown, delete, upgrade, remote
// record and snapshot, and the remote device groups.
#include "ml.h"
#include <algorithm>
#include <arpa/inet.h>

static const char* PU = "GARNEMEX_PUChannelInfo";

static Record* puRecord(const std::string& id) { return g_store.find(PU, id); }
static std::string key(const std::string& id, int index) { return id + "/" + std::to_string(index); }

// what a device holds of its own, not a setting (its vehicle, body camera, clock): none stored, the device has none
bool lacks(const char* type, const std::string& k) {
    return !g_store.find(type, k) && (!strcmp(type, "GARNEMEX_PUCFG_CarInfo") || !strcmp(type, "GARNEMEX_PUCFG_ZFYInfo") ||
                                      !strcmp(type, "GARNEMEX_WallTime"));
}

// a device's GPS fix: the one stored for that GPS channel, or the device's position
Record gpsOf(const std::string& id, int index) {
    if (Record* r = g_store.find("GARNEMEX_PUCFG_GPSData", key(id, index))) return *r;
    Record g = blank("GARNEMEX_PUCFG_GPSData");
    if (Record* pu = puRecord(id)) {
        auto* d = g.as<GARNEMEX_PUCFG_GPSData>();
        d->iLatitude = pu->as<GARNEMEX_PUChannelInfo>()->iLatitude;
        d->iLongitude = pu->as<GARNEMEX_PUChannelInfo>()->iLongitude;
        d->bAntennaState = 1;
        d->bOrientationState = 1;
        d->stTime = wallTime(nowSec(), false);
    }
    return g;
}

// the unused preset and cruise slots of a PTZ (no name) and a cruise's unused points say so with -1, where the
// client stops reading
static Record markUnusedPtz(Record r) {
    auto* attr = r.as<GARNEMEX_PUCFG_PTZAttr>();
    for (auto& p : attr->szPreset)
        if (str(p.szPreset).empty()) p.iIndex = -1;
    for (auto& c : attr->stCruise)
        if (str(c.szName).empty()) {
            c.iIndex = -1;
            for (auto& pt : c.stPoints) pt.iPreset = -1;
        } else {
            for (auto& pt : c.stPoints)   // a named cruise's unused points (all zero)
                if (!pt.iPreset && !pt.iSpeed && !pt.iDuration) pt.iPreset = -1;
        }
    return r;
}

// a query answered from the state: the struct stored for (device, kind, index), zeros if none is stored, failed for
// what the device lacks (keyIndex: the index it is kept under, when not the one asked)
static int getCfg(void* session, const uint8_t* idBytes, int index, const char* type, int sub, void* userData = nullptr,
                  int keyIndex = -1) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    std::string id = idOf(idBytes);
    auto a = std::make_shared<Arena>();
    Answer an;
    an.sub = sub;
    an.target = id;
    an.index = index;
    an.userData = userData;
    if (!puRecord(id) || lacks(type, key(id, index))) {
        an.result = Codes::E_NOTEXIST;
    } else {
        int k = keyIndex < 0 ? index : keyIndex;
        Record* r = g_store.find(type, key(id, k));
        Record out = r ? *r : !strcmp(type, "GARNEMEX_PUCFG_GPSData") ? gpsOf(id, k) : blank(type);
        an.data = a->put(!strcmp(type, "GARNEMEX_PUCFG_PTZAttr") ? markUnusedPtz(out) : out);
        an.count = 1;
    }
    answer(false, session, an, a);
    return 0;
}

// a set: the given struct is stored for (device, kind, index); the control result carries the caller's pointer back
static int setCfg(void* session, const uint8_t* idBytes, int index, const char* type, int sub, void* data,
                  bool viaQuery = false) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    if (!data) return Codes::E_BADREQUEST;
    std::string id = idOf(idBytes);
    auto a = std::make_shared<Arena>();
    Answer an;
    an.sub = sub;
    an.target = id;
    an.index = index;
    an.userData = data;
    if (!puRecord(id)) {
        an.result = Codes::E_NOTEXIST;
    } else {
        g_store.of(type)[key(id, index)] = fromNative(type, data);
        storeSave();
    }
    opLog(session, sub, id, index, an.result, type);
    answer(!viaQuery, session, an, a);
    return 0;
}

// a device's event (of its input or channel index), kept in the event log
static GARNEMEX_Event_Source* logEvent(Arena& a, const std::string& id, int type, int index) {
    auto* ev = a.make<GARNEMEX_Event_Source>("GARNEMEX_Event_Source");
    ev->iEventType = type;
    copyStr(ev->szID, id);
    copyStr(ev->szDevID, id);
    ev->iSubDevIdx = index;
    ev->stTime = wallTime(nowSec(), false);
    Record saved = blank("GARNEMEX_Event_SourceSaved");
    std::string k = nextKey("GARNEMEX_Event_SourceSaved");
    saved.as<GARNEMEX_Event_SourceSaved>()->iEventIndex = atoi(k.c_str());
    saved.as<GARNEMEX_Event_SourceSaved>()->stEvent = *ev;
    g_store.of("GARNEMEX_Event_SourceSaved")[k] = saved;
    return ev;
}

// a device coming on line, started with it (a restart sets both times), as the server sees it: through its wired
// network, Wi-Fi or radio (the one of them it has settings of), from its wired network's address (else the one the data
// file gives it) and a port of its own
static void cameOnline(Record& r) {
    auto* pu = r.as<GARNEMEX_PUChannelInfo>();
    std::string k = key(str(pu->szPUID), 0);
    Record* eth = g_store.find("GARNEMEX_PUCFG_Ethernet", k);
    pu->iOnlineThrough = eth ? EDEV_ONLINE_THROUGH::EDT_ETHERNET
                       : g_store.find("GARNEMEX_PUCFG_Wifi", k) ? EDEV_ONLINE_THROUGH::EDT_WIFI
                       : g_store.find("GARNEMEX_PUCFG_RadioNetwork", k) ? EDEV_ONLINE_THROUGH::EDT_RADIO : 0;
    if (eth) pu->stIPAddr.s_ip = inet_addr(str(eth->as<GARNEMEX_PUCFG_Ethernet>()->szIP).c_str());
    pu->stIPAddr.iPort = htons(49152 + rand() % 16384);
    pu->stOnlineTime = pu->stBootTime = wallTime(nowSec(), true);
}

// the devices on line in a state that has no time of it (the data file's) came on line as the server started
void devicesStarted() {
    for (auto& d : g_store.of(PU))
        if (auto* pu = d.second.as<GARNEMEX_PUChannelInfo>(); pu->iOnlineStatus && !pu->stOnlineTime.iYear)
            cameOnline(d.second);
}

// device online/offline as the server announces it (event notify, iEventType GARNEMEX_EVENT_DEVICE_ONLINE / _OFFLINE,
// and the device resource notify when it is back), with the link actions it sets off
static void announceOnline(const std::string& id, bool online, int delayMs) {
    post([=] {
        LOCK;
        Record* r = puRecord(id);
        if (!r) return;
        r->as<GARNEMEX_PUChannelInfo>()->iOnlineStatus = online ? 1 : 0;
        if (online) cameOnline(*r);
        auto a = std::make_shared<Arena>();
        // the event log and the device login log
        auto* ev = logEvent(*a, id, online ? GARNEMEX_Event_Type::GARNEMEX_EVENT_DEVICE_ONLINE
                                           : GARNEMEX_Event_Type::GARNEMEX_EVENT_DEVICE_OFFLINE, 0);
        Table& logins = g_store.of("GARNEMEX_Search_PULoginLog");
        if (online) {
            Record l = blank("GARNEMEX_Search_PULoginLog");
            copyStr(l.as<GARNEMEX_Search_PULoginLog>()->szPUID, id);
            l.as<GARNEMEX_Search_PULoginLog>()->iOnlineTime = nowSec();
            logins[nextKey("GARNEMEX_Search_PULoginLog")] = l;
        } else {
            for (auto it = logins.rbegin(); it != logins.rend(); ++it) {
                auto* l = it->second.as<GARNEMEX_Search_PULoginLog>();
                if (str(l->szPUID) != id || l->iOfflineTime) continue;
                l->iOfflineTime = nowSec();
                l->iDuration = (int)(l->iOfflineTime - l->iOnlineTime);
                break;
            }
        }
        storeSave();
        notifySessions(nullptr, 196609, id, 0, "", 0, ev, 1, a);
        // a device back online: the device resource notify with the device (the client takes it online from that;
        // going offline it takes from the event)
        if (online) notifySessions(nullptr, 65537, serverId(), 0, id, 0, a->put(*r), 1, a);
        runLinkActions(*ev);
    }, delayMs);
}

// what a device of the data file asks of its server on request (stubs/ManagedLayer/puevent.py): its alarm input
// raised (the event notify to every client online, and the link actions set for it), or its channel's live video
// pushed to the clients online (the open-dialog command, each client answers)
EXPORT int StandIn_DeviceEvent(const char* id, int openDialog, int index) {
    LOCK;
    if (!id || !puRecord(id)) return Codes::E_NOTEXIST;
    if (openDialog) {
        Record d = blank("GARNEMEX_PUCFG_OpenDialog");
        auto* o = d.as<GARNEMEX_PUCFG_OpenDialog>();
        o->iType = BVSDKAdapter::GARNEMEX_PUCFG_DIALOG_TYPE_LV;
        copyStr(o->szID, id);
        o->iChannelIndex = index;
        o->iAVStreamDir = BVCUEMediaDir::GARNEMEX_MEDIADIR_VIDEO_AUDIO_RECEIVE;
        for (auto& s : g_sessions)
            if (s.second.online) forwardCommand(nullptr, s.first, 131084, id, s.second.user, d, nullptr);
        return 0;
    }
    auto a = std::make_shared<Arena>();
    auto* ev = logEvent(*a, id, GARNEMEX_Event_Type::GARNEMEX_EVENT_DEVICE_ALERTIN, index);
    storeSave();
    notifySessions(nullptr, 196609, id, 0, "", 0, ev, 1, a);
    runLinkActions(*ev);
    return 0;
}

// ---- device list
static void* puArray(Arena& a, const std::vector<const Record*>& list) {
    std::vector<Record> v;
    for (const Record* r : list) v.push_back(*r);
    return v.empty() ? nullptr : a.putArray(v, PU);
}

EXPORT int ManagedLayer_CuGetPuList(void*, void* session, int) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    std::vector<const Record*> all;
    for (auto& r : g_store.of(PU)) all.push_back(&r.second);
    // pages of 32 devices, iPercent telling the progress; the last page says 100
    const size_t page = 32;
    size_t n = all.size();
    for (size_t i = 0; i == 0 || i < n; i += page) {
        std::vector<const Record*> part(all.begin() + std::min(i, n), all.begin() + std::min(i + page, n));
        auto a = std::make_shared<Arena>();
        Answer an;
        an.sub = BVCUSDK::GARNEMEX_METHOD_WITNESS_GETPULIST;
        an.target = serverId();
        an.data = puArray(*a, part);
        an.count = (int)part.size();
        an.percent = n ? (int)(std::min(i + page, n) * 100 / n) : 100;
        answer(false, session, an, a);
    }
    announceServers(session);
    return 0;
}

EXPORT int ManagedLayer_CuGetPuChannelInfo(void*, void* session, const uint8_t* id) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    Record* r = puRecord(idOf(id));
    auto a = std::make_shared<Arena>();
    Answer an;
    an.sub = BVCUSDK::GARNEMEX_METHOD_PU_CHANNEL_GET;
    an.target = idOf(id);
    if (r) {
        an.data = a->put(*r);
        an.count = 1;
    } else {
        an.result = Codes::E_NOTEXIST;
    }
    answer(false, session, an, a);
    return 0;
}

// ---- configuration: gets
EXPORT int ManagedLayer_CuGetPuDeviceInfo(void*, void* s, const uint8_t* id, int) {
    return getCfg(s, id, 0, "GARNEMEX_PUCFG_DeviceInfo", BVCUSDK::GARNEMEX_METHOD_PUCFG_DEVICEINFO_GET);
}
EXPORT int ManagedLayer_CuGetPuServerInfo(void*, void* s, const uint8_t* id) {
    return getCfg(s, id, 0, "GARNEMEX_PUCFG_Servers", BVCUSDK::GARNEMEX_METHOD_PUCFG_SERVERINFO_GET);
}
EXPORT int ManagedLayer_CuGetPuEthernet(void*, void* s, const uint8_t* id) {
    return getCfg(s, id, 0, "GARNEMEX_PUCFG_Ethernet", BVCUSDK::GARNEMEX_METHOD_PUCFG_ETHERNET_GET);
}
EXPORT int ManagedLayer_CuGetPuWifi(void*, void* s, const uint8_t* id) {
    return getCfg(s, id, 0, "GARNEMEX_PUCFG_Wifi", BVCUSDK::GARNEMEX_METHOD_PUCFG_WIFI_GET);
}
EXPORT int ManagedLayer_CuGetPuWifiV2(void*, void* s, const uint8_t* id, void* userData) {
    return getCfg(s, id, 0, "GARNEMEX_PUCFG_Wifi", BVCUSDK::GARNEMEX_METHOD_PUCFG_WIFI_GET, userData);
}
EXPORT int ManagedLayer_CuGetPuPtzAttr(void*, void* s, const uint8_t* id, int ptz) {
    return getCfg(s, id, ptz, "GARNEMEX_PUCFG_PTZAttr", BVCUSDK::GARNEMEX_METHOD_PUCFG_PTZATTR_GET);
}
EXPORT int ManagedLayer_CuGetPuEncoderChannel(void*, void* s, const uint8_t* id, int ch) {
    return getCfg(s, id, ch, "GARNEMEX_PUCFG_EncoderChannel", BVCUSDK::GARNEMEX_METHOD_PUCFG_ENCODERPARAM_GET);
}
EXPORT int ManagedLayer_CuGetPuVideoIn(void*, void* s, const uint8_t* id, int ch) {
    return getCfg(s, id, ch, "GARNEMEX_PUCFG_VideoIn", BVCUSDK::GARNEMEX_METHOD_PUCFG_VIDEOIN_GET);
}
EXPORT int ManagedLayer_CuGetPuAlertIn(void*, void* s, const uint8_t* id, int idx, int userData) {
    return getCfg(s, id, idx, "GARNEMEX_PUCFG_AlertIn", BVCUSDK::GARNEMEX_METHOD_PUCFG_ALERTIN_GET,
                  (void*)(intptr_t)userData);
}
EXPORT int ManagedLayer_CuGetPuAlertOut(void*, void* s, const uint8_t* id, int idx) {
    return getCfg(s, id, idx, "GARNEMEX_PUCFG_AlertOut", BVCUSDK::GARNEMEX_METHOD_PUCFG_ALERTOUT_GET);
}
// GPS config is asked by GPS index (0, 1...) and kept under the GPS channel (65536 + index), as the GPS dialog reads it
const int GPS_CHANNEL = GARNEMEX_Type::GARNEMEX_AVSTREAM_CH_INDEX_POS;
EXPORT int ManagedLayer_CuGetPuGpsParam(void*, void* s, const uint8_t* id, int gps) {
    return getCfg(s, id, gps, "GARNEMEX_PUCFG_GPSParam", BVCUSDK::GARNEMEX_METHOD_PUCFG_GPSPARAM_GET, nullptr,
                  GPS_CHANNEL + gps);
}
EXPORT int ManagedLayer_CuGetPuGpsInfo(void*, void* s, const uint8_t* id, int gps) {
    return getCfg(s, id, gps, "GARNEMEX_PUCFG_GPSData", BVCUSDK::GARNEMEX_METHOD_PU_GPSDATA_REPORT_GET, nullptr,
                  GPS_CHANNEL + gps);
}
EXPORT int ManagedLayer_CuGetPuGpsSpeedLimit(void*, void* s, const uint8_t* id, int gps) {
    return getCfg(s, id, gps, "GARNEMEX_PUCFG_GPSSpeedLimit", BVCUSDK::GARNEMEX_METHOD_PUCFG_GPSSPEEDLIMIT_GET, nullptr,
                  GPS_CHANNEL + gps);
}
EXPORT int ManagedLayer_CuGetPuStorageSchedule(void*, void* s, const uint8_t* id, int ch) {
    return getCfg(s, id, ch, "GARNEMEX_PUCFG_Storage_Schedule",
                  BVCUSDK::GARNEMEX_METHOD_PUCFG_VIDEORECORD_SCHEDULE_GET);
}
EXPORT int ManagedLayer_CuGetPuImageExposure(void*, void* s, const uint8_t* id, int ch) {
    return getCfg(s, id, ch, "GARNEMEX_PUCFG_ImageExposure", BVCUSDK::GARNEMEX_METHOD_PUCFG_IMAGEEXPOSURE_GET);
}
EXPORT int ManagedLayer_CuGetPuPowerInfo(void*, void* s, const uint8_t* id) {
    return getCfg(s, id, 0, "GARNEMEX_PUCFG_Power", BVCUSDK::GARNEMEX_METHOD_PUCFG_POWER_GET);
}
EXPORT int ManagedLayer_CuGetPuSnapshotParam(void*, void* s, const uint8_t* id, int ch) {
    return getCfg(s, id, ch, "GARNEMEX_PUCFG_SnapshotParam", BVCUSDK::GARNEMEX_METHOD_PUCFG_SNAPSHOTPARAM_GET);
}
EXPORT int ManagedLayer_CuGetPuOnlineControl(void*, void* s, const uint8_t* id) {
    return getCfg(s, id, 0, "GARNEMEX_PUCFG_OnlineControl", BVCUSDK::GARNEMEX_METHOD_PUCFG_ONLINE_GET);
}
EXPORT int ManagedLayer_CuGetPuZFYInfo(void*, void* s, const uint8_t* id) {
    return getCfg(s, id, 0, "GARNEMEX_PUCFG_ZFYInfo", BVCUSDK::GARNEMEX_METHOD_PUCFG_ZFYINFO_GET);
}
EXPORT int ManagedLayer_CuGetPuUploadConfig(void*, void* s, const uint8_t* id) {
    return getCfg(s, id, 0, "GARNEMEX_PUCFG_UploadConfig", BVCUSDK::GARNEMEX_METHOD_PU_UPLOAD_CONFIG_GET);
}
EXPORT int ManagedLayer_CuGetPuRecordStatus(void*, void* s, const uint8_t* id) {
    return getCfg(s, id, 0, "GARNEMEX_PUCFG_RecordStatus", BVCUSDK::GARNEMEX_METHOD_PU_RECORD_GET);
}
// a device not upgrading says so with percent -1 (and the end of its last upgrade); a failed upgrade (speed -1) is
// told once, then the device is not upgrading
EXPORT int ManagedLayer_CuGetPuUpdateStatus(void*, void* s, const uint8_t* id) {
    LOCK;
    std::string k = key(idOf(id), 0);
    Table& t = g_store.of("GARNEMEX_PUCFG_UpdateStatus");
    if (puRecord(idOf(id)) && !t.count(k)) {
        t[k] = blank("GARNEMEX_PUCFG_UpdateStatus");
        t[k].as<GARNEMEX_PUCFG_UpdateStatus>()->iDownloadPercent = -1;
    }
    int result = getCfg(s, id, 0, "GARNEMEX_PUCFG_UpdateStatus", BVCUSDK::GARNEMEX_METHOD_PUCFG_UPDATE_SET);
    Record* r = g_store.find("GARNEMEX_PUCFG_UpdateStatus", k);
    if (r && r->as<GARNEMEX_PUCFG_UpdateStatus>()->iSpeed < 0) {
        r->as<GARNEMEX_PUCFG_UpdateStatus>()->iDownloadPercent = -1;
        r->as<GARNEMEX_PUCFG_UpdateStatus>()->iSpeed = 0;
    }
    return result;
}

// lists of one kind per device: every stored index of that kind, in index order
static int getCfgList(void* session, const uint8_t* idBytes, const char* type, int sub, void* userData) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    std::string id = idOf(idBytes);
    auto a = std::make_shared<Arena>();
    Answer an;
    an.sub = sub;
    an.target = id;
    an.userData = userData;
    std::vector<Record> v;
    for (auto& r : g_store.of(type))
        if (r.first.compare(0, id.size() + 1, id + "/") == 0) v.push_back(r.second);
    if (!puRecord(id)) an.result = Codes::E_NOTEXIST;
    an.data = v.empty() ? nullptr : a->putArray(v, type);
    an.count = (int)v.size();
    answer(false, session, an, a);
    return 0;
}
EXPORT int ManagedLayer_CuGetPuRadioNet(void*, void* s, const uint8_t* id, void* userData) {
    return getCfgList(s, id, "GARNEMEX_PUCFG_RadioNetwork", BVCUSDK::GARNEMEX_METHOD_PUCFG_RADIO_GET_STATICPARAM,
                      userData);
}
EXPORT int ManagedLayer_CuGetPuMiscHardwareInfo(void*, void* s, const uint8_t* id) {
    return getCfgList(s, id, "GARNEMEX_PUCFG_MiscHardware", BVCUSDK::GARNEMEX_METHOD_LIGHT_GET, nullptr);
}

// ---- configuration: sets (the control result's sub-method is the resource's)
EXPORT int ManagedLayer_CuSetPuDeviceInfo(void*, void* s, const uint8_t* id, void* data) {
    LOCK;
    int r = setCfg(s, id, 0, "GARNEMEX_PUCFG_DeviceInfo", BVSDKAdapter::GARNEMEX_METHOD_PU_SET_DEV_INFO, data);
    // the name and position in the device list follow the device's own
    if (Record* pu = puRecord(idOf(id)); pu && r == 0) {
        auto* d = (GARNEMEX_PUCFG_DeviceInfo*)data;
        auto* p = pu->as<GARNEMEX_PUChannelInfo>();
        copyStr(p->szPUName, str(d->szName));
        p->iLatitude = d->iLatitude;
        p->iLongitude = d->iLongitude;
        storeSave();
    }
    return r;
}
EXPORT int ManagedLayer_CuSetPuEthernet(void*, void* s, const uint8_t* id, void* data) {
    return setCfg(s, id, 0, "GARNEMEX_PUCFG_Ethernet", BVCUSDK::GARNEMEX_METHOD_PUCFG_ETHERNET_GET, data);
}
EXPORT int ManagedLayer_CuSetPuVideoIn(void*, void* s, const uint8_t* id, int index, void* data) {
    return setCfg(s, id, index, "GARNEMEX_PUCFG_VideoIn", BVSDKAdapter::GARNEMEX_METHOD_RECORD_SET_VIDEO_HANDLE, data);
}
EXPORT int ManagedLayer_CuSetPuAlertOut(void*, void* s, const uint8_t* id, int index, void* data) {
    return setCfg(s, id, index, "GARNEMEX_PUCFG_AlertOut", BVSDKAdapter::GARNEMEX_METHOD_RECORD_ALERT_OUT, data);
}
EXPORT int ManagedLayer_CuSetPuStorageSchedule(void*, void* s, const uint8_t* id, int ch, void* data) {
    return setCfg(s, id, ch, "GARNEMEX_PUCFG_Storage_Schedule",
                  BVCUSDK::GARNEMEX_METHOD_PUCFG_VIDEORECORD_SCHEDULE_GET, data);
}
// the upload config answers through the query callback, as a set without payload
EXPORT int ManagedLayer_CuSetPuUploadConfig(void*, void* s, const uint8_t* id, void* data) {
    return setCfg(s, id, 0, "GARNEMEX_PUCFG_UploadConfig", BVCUSDK::GARNEMEX_METHOD_PU_UPLOAD_CONFIG_SET, data, true);
}

// ---- PTZ: moves change nothing stored; presets and cruises change the device's PTZ attributes
EXPORT int ManagedLayer_CuSetPuPtzControl(void*, void* session, const uint8_t* idBytes, int ptzIdx, void* data) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    if (!data) return Codes::E_BADREQUEST;
    std::string id = idOf(idBytes);
    auto* c = (GARNEMEX_PUCFG_PTZControl*)data;
    auto a = std::make_shared<Arena>();
    Answer an;
    an.sub = BVSDKAdapter::GARNEMEX_METHOD_PU_SET_PTZ_INFO;
    an.target = id;
    an.index = ptzIdx;
    an.userData = data;
    if (!puRecord(id)) {
        an.result = Codes::E_NOTEXIST;
    } else if (c->iPTZCommand >= 15 && c->iPTZCommand <= 21) {
        Record& r = g_store.of("GARNEMEX_PUCFG_PTZAttr")[key(id, ptzIdx)];
        if (r.type.empty()) r = blank("GARNEMEX_PUCFG_PTZAttr");
        auto* attr = r.as<GARNEMEX_PUCFG_PTZAttr>();
        const int presets = sizeof attr->szPreset / sizeof attr->szPreset[0];
        const int cruises = sizeof attr->stCruise / sizeof attr->stCruise[0];
        if (c->iPTZCommand == BVC_PTZ_COMMAND::BVC_PTZ_ADD_PP || c->iPTZCommand == BVC_PTZ_COMMAND::BVC_PTZ_SET_PP) {   // add / rename a preset: iParam1 index, iParam2 name
            int slot = -1;
            for (int i = 0; i < presets && slot < 0; i++)
                if (attr->szPreset[i].iIndex == c->iParam1 && str(attr->szPreset[i].szPreset)[0]) slot = i;
            for (int i = 0; i < presets && slot < 0 && c->iPTZCommand == BVC_PTZ_COMMAND::BVC_PTZ_ADD_PP; i++)
                if (!str(attr->szPreset[i].szPreset)[0]) slot = i;
            if (slot < 0) an.result = Codes::E_NOTEXIST;
            else {
                attr->szPreset[slot].iIndex = c->iParam1;
                copyStr(attr->szPreset[slot].szPreset, c->iParam2 ? std::string((const char*)c->iParam2) : "");
            }
        } else if (c->iPTZCommand == 17) {   // delete a preset
            for (int i = 0; i < presets; i++)
                if (attr->szPreset[i].iIndex == c->iParam1) {
                    attr->szPreset[i].iIndex = -1;
                    memset(attr->szPreset[i].szPreset, 0, sizeof attr->szPreset[i].szPreset);
                }
        } else if (c->iPTZCommand == PTZ_ControlCommand::BVC_PTZC_CRUISE_SET && c->iParam2) {   // add or change a cruise
            auto* cr = (GARNEMEX_PUCFG_Cruise*)c->iParam2;
            int slot = -1;
            for (int i = 0; i < cruises && slot < 0; i++)
                if (attr->stCruise[i].iIndex == cr->iIndex && str(attr->stCruise[i].szName)[0]) slot = i;
            for (int i = 0; i < cruises && slot < 0; i++)
                if (!str(attr->stCruise[i].szName)[0]) slot = i;
            if (slot < 0) an.result = Codes::E_FAILED;
            else attr->stCruise[slot] = *cr;
        } else if (c->iPTZCommand == 18 || c->iPTZCommand == 19) {   // start (iParam1 = cruise index) / stop a cruise
            attr->iActiveCruiseID = c->iPTZCommand == 18 ? c->iParam1 : PuPtz::NO_ACTIVE_CRUISE_ID;
        } else if (c->iPTZCommand == 21) {   // delete a cruise
            for (int i = 0; i < cruises; i++)
                if (attr->stCruise[i].iIndex == c->iParam1) {
                    memset(&attr->stCruise[i], 0, sizeof attr->stCruise[i]);
                    attr->stCruise[i].iIndex = -1;
                }
        }
        storeSave();
    }
    std::string desc = "PTZ " + std::to_string(c->iPTZCommand);
    if (c->iPTZCommand >= 0 && c->iPTZCommand <= 7)   // a move: its speed, and whether it is the release
        desc += " speed " + std::to_string((int)(intptr_t)c->iParam2) + (c->bStop ? " stop" : "");
    opLog(session, an.sub, id, ptzIdx, an.result, desc);
    answer(true, session, an, a);
    return 0;
}

// ---- device control
EXPORT int ManagedLayer_CuRebootPu(void*, void* session, const uint8_t* idBytes) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    std::string id = idOf(idBytes);
    if (!puRecord(id)) return Codes::E_NOTEXIST;
    opLog(session, BVCUSDK::GARNEMEX_METHOD_PU_RESTART_SET, id, 0, 0, "reboot");
    auto a = std::make_shared<Arena>();
    Answer an;
    an.sub = BVCUSDK::GARNEMEX_METHOD_PU_RESTART_SET;
    an.target = id;
    answer(false, session, an, a);
    // off line for longer than the clients gather device changes (4 s), so that their device trees show it
    announceOnline(id, false, 200);
    announceOnline(id, true, 10000);
    return 0;
}

EXPORT int ManagedLayer_CuShutdownPu(void*, void* session, const uint8_t* idBytes) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    std::string id = idOf(idBytes);
    if (!puRecord(id)) return Codes::E_NOTEXIST;
    opLog(session, BVCUSDK::GARNEMEX_METHOD_PU_RESTART_SET, id, 0, 0, "shutdown");
    announceOnline(id, false, 200);
    return 0;
}

// a device stands in one device group at a time: every group but the one given lets go of it, and the clients are told
static void leaveGroups(const std::string& pu, const std::string& except) {
    for (auto& g : g_store.of("GARNEMEX_PUCFG_GroupInfo")) {
        if (g.first == except) continue;
        auto& v = g.second.kids["pPU"];
        size_t n = v.size();
        auto in = [&](Record& x) { return str(x.as<GARNEMEX_PUCFG_GroupPU>()->szPUID) == pu; };
        v.erase(std::remove_if(v.begin(), v.end(), in), v.end());
        if (v.size() == n) continue;
        g.second.as<GARNEMEX_PUCFG_GroupInfo>()->iPUCount = (int)v.size();
        auto a = std::make_shared<Arena>();
        notifySessions(nullptr, BVSDKAdapter::GARNEMEX_METHOD_DEV_MGR_MOD_GROUP, serverId(), 0, g.first, 0,
                       a->put(g.second), 1, a);
    }
}

// deleting a device removes it and all it holds, and takes it out of its group; the deleter gets the control result,
// the others a notification
EXPORT int ManagedLayer_CuDeletePu(void*, void* session, const uint8_t* idBytes) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    std::string id = idOf(idBytes);
    auto a = std::make_shared<Arena>();
    Answer an;
    an.sub = BVSDKAdapter::GARNEMEX_METHOD_PU_CHANGE_INFO;
    an.target = id;
    if (!puRecord(id)) {
        an.result = Codes::E_NOTEXIST;
    } else {
        g_store.of(PU).erase(id);
        for (auto& t : g_store.types)
            for (auto it = t.second.begin(); it != t.second.end();)
                it = it->first.compare(0, id.size() + 1, id + "/") == 0 ? t.second.erase(it) : std::next(it);
        leaveGroups(id, "");
        storeSave();
        for (auto& s : g_sessions)
            if (s.first != session) notifySessions(s.first, 131073, serverId(), 0, id, 0, nullptr, 0, a);
    }
    opLog(session, an.sub, id, 0, an.result, "delete device");
    answer(true, session, an, a);
    return 0;
}

// an upgrade: the device fetches the file and reports its progress in its update status, then reboots
EXPORT int ManagedLayer_CuPuUpgrade(void*, void* session, const uint8_t* idBytes, void* data) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    std::string id = idOf(idBytes);
    if (!puRecord(id) || !data) return Codes::E_NOTEXIST;
    g_store.of("GARNEMEX_PUCFG_Upgrade")[key(id, 0)] = fromNative("GARNEMEX_PUCFG_Upgrade", data);
    // the device fetches the file from the recorder; without it the upgrade fails where it is (speed -1)
    auto* up = (GARNEMEX_PUCFG_Upgrade*)data;
    std::string path = str(up->szFilePath);
    if (!path.empty() && path.back() != '/') path += '/';
    bool found = !remoteFile(str(up->szFTPID), path + str(up->szFileName)).empty();
    Record& st = g_store.of("GARNEMEX_PUCFG_UpdateStatus")[key(id, 0)];
    if (st.type.empty()) st = blank("GARNEMEX_PUCFG_UpdateStatus");
    st.as<GARNEMEX_PUCFG_UpdateStatus>()->iDownloadPercent = 0;
    st.as<GARNEMEX_PUCFG_UpdateStatus>()->iSpeed = found ? 0 : -1;
    storeSave();
    opLog(session, BVSDKAdapter::GARNEMEX_METHOD_DEV_PU_UPGRADE, id, 0, 0, "upgrade");
    auto a = std::make_shared<Arena>();
    Answer an;
    an.sub = BVSDKAdapter::GARNEMEX_METHOD_DEV_PU_UPGRADE;
    an.target = id;
    an.userData = data;
    answer(true, session, an, a);
    if (!found) return 0;
    for (int step = 1; step <= 4; step++) {
        post([=] {
            LOCK;
            Record* r = g_store.find("GARNEMEX_PUCFG_UpdateStatus", key(id, 0));
            if (!r) return;
            auto* u = r->as<GARNEMEX_PUCFG_UpdateStatus>();
            u->iDownloadPercent = step * 25;
            u->iSpeed = 512;
            if (step == 4) u->stUpdateFinishTime = wallTime(nowSec(), false);
            storeSave();
        }, step * 500);
    }
    announceOnline(id, false, 2200);
    announceOnline(id, true, 4000);
    post([=] {   // back on line: no longer upgrading
        LOCK;
        if (Record* r = g_store.find("GARNEMEX_PUCFG_UpdateStatus", key(id, 0))) {
            r->as<GARNEMEX_PUCFG_UpdateStatus>()->iDownloadPercent = -1;
            r->as<GARNEMEX_PUCFG_UpdateStatus>()->iSpeed = 0;
            storeSave();
        }
    }, 4000);
    return 0;
}

// remote recording and snapshot on the device: the request is kept as the device's state and acknowledged
// (a request passed by ref comes without user data: its memory is gone when the call returns)
static int acknowledge(void* session, int sub, const std::string& target, int index, void* userData, const char* what) {
    opLog(session, sub, target, index, 0, what);
    auto a = std::make_shared<Arena>();
    Answer an;
    an.sub = sub;
    an.target = target;
    an.index = index;
    an.userData = userData;
    answer(true, session, an, a);
    return 0;
}

EXPORT int ManagedLayer_PuManualRemoteRecord(void*, void* session, const uint8_t* idBytes, int ch,
                                             GARNEMEX_PUCFG_ManualRecord* rec) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    std::string id = idOf(idBytes);
    if (!puRecord(id) || !rec) return Codes::E_NOTEXIST;
    g_store.of("GARNEMEX_PUCFG_ManualRecord")[key(id, ch)] = fromNative("GARNEMEX_PUCFG_ManualRecord", rec);
    Record& st = g_store.of("GARNEMEX_PUCFG_RecordStatus")[key(id, 0)];
    if (st.type.empty()) st = blank("GARNEMEX_PUCFG_RecordStatus");
    st.as<GARNEMEX_PUCFG_RecordStatus>()->bRecordVideo = rec->bStart ? 1 : 0;
    storeSave();
    return acknowledge(session, BVSDKAdapter::GARNEMEX_METHOD_PU_MANUAL_RECORD, id, ch, nullptr,
                       rec->bStart ? "record start" : "record stop");
}

EXPORT int ManagedLayer_BvManualRemoteRecord(void*, void* session, GARNEMEX_NRUCFG_ManualRecord* rec) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    if (!rec) return Codes::E_BADREQUEST;
    std::string nru = str(rec->szFTPID);
    g_store.of("GARNEMEX_NRUCFG_ManualRecord")[key(nru, rec->iChannelIndex)] =
        fromNative("GARNEMEX_NRUCFG_ManualRecord", rec);
    storeSave();
    return acknowledge(session, BVSDKAdapter::GARNEMEX_METHOD_NRU_MANUAL_RECORD, nru, rec->iChannelIndex, nullptr,
                       rec->bStart ? "NRU record start" : "NRU record stop");
}

EXPORT int ManagedLayer_PuRemoteSnapshot(void*, void* session, const uint8_t* idBytes, int ch, void* snap,
                                          void* userData) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    std::string id = idOf(idBytes);
    if (!puRecord(id) || !snap) return Codes::E_NOTEXIST;
    g_store.of("GARNEMEX_PUCFG_Snapshot")[key(id, ch)] = fromNative("GARNEMEX_PUCFG_Snapshot", snap);
    storeSave();
    return acknowledge(session, BVSDKAdapter::GARNEMEX_METHOD_PU_SNAPSHOT, id, ch, userData, "snapshot");
}

// ---- remote device groups
static const char* GROUP = "GARNEMEX_PUCFG_GroupInfo";

EXPORT int ManagedLayer_RemotePuGroupGetList(void*, void* session) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    auto a = std::make_shared<Arena>();
    std::vector<Record> items;
    for (auto& g : g_store.of(GROUP)) {
        Record it = blank("GARNEMEX_PUCFG_GroupItem");
        auto* i = it.as<GARNEMEX_PUCFG_GroupItem>();
        auto* gi = g.second.as<GARNEMEX_PUCFG_GroupInfo>();
        copyStr(i->szID, str(gi->szID));
        copyStr(i->szName, str(gi->szName));
        copyStr(i->szParentID, str(gi->szParentID));
        items.push_back(it);
    }
    Answer an;
    an.sub = BVCUSDK::GARNEMEX_METHOD_PU_GROUP_LIST_GET;
    an.target = serverId();
    an.data = items.empty() ? nullptr : a->putArray(items, "GARNEMEX_PUCFG_GroupItem");
    an.count = (int)items.size();
    answer(false, session, an, a);
    return 0;
}

EXPORT int ManagedLayer_RemotePuGroupGetInfo(void*, void* session, const uint8_t* idBytes) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    std::string id = idOf(idBytes);
    auto a = std::make_shared<Arena>();
    Answer an;
    an.sub = BVCUSDK::GARNEMEX_METHOD_PU_GROUP_GET;
    an.target = id;
    if (Record* g = g_store.find(GROUP, id)) {
        an.data = a->put(*g);
        an.count = 1;
    } else {
        an.result = Codes::E_NOTEXIST;
    }
    answer(false, session, an, a);
    return 0;
}

// add / modify / delete a group: the control result to the caller, a notification to the other clients
static int groupChange(void* session, void* data, int sub) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    if (!data) return Codes::E_BADREQUEST;
    bool del = sub == BVSDKAdapter::GARNEMEX_METHOD_DEV_MGR_DEL_GROUP;
    Record r = fromNative(del ? "GARNEMEX_PUCFG_GroupItem" : GROUP, data);
    std::string id = del ? str(r.as<GARNEMEX_PUCFG_GroupItem>()->szID) : str(r.as<GARNEMEX_PUCFG_GroupInfo>()->szID);
    auto a = std::make_shared<Arena>();
    Answer an;
    an.sub = sub;
    an.target = id;
    an.userData = data;
    Table& t = g_store.of(GROUP);
    if (sub == BVSDKAdapter::GARNEMEX_METHOD_DEV_MGR_ADD_GROUP && t.count(id)) an.result = Codes::E_ALREADYEXIST;
    else if (sub != BVSDKAdapter::GARNEMEX_METHOD_DEV_MGR_ADD_GROUP && !t.count(id)) an.result = Codes::E_NOTEXIST;
    else if (id.empty()) an.result = Codes::E_BADREQUEST;
    if (an.result == 0) {
        if (del) t.erase(id);
        else t[id] = r;
        for (Record& pu : del ? std::vector<Record>() : r.kids["pPU"])
            leaveGroups(str(pu.as<GARNEMEX_PUCFG_GroupPU>()->szPUID), id);
        storeSave();
        for (auto& s : g_sessions) {
            if (s.first == session) continue;
            notifySessions(s.first, sub, serverId(), 0, id, 0, a->put(r), 1, a);   // the change's own sub-method
        }
    }
    opLog(session, sub, id, 0, an.result, "device group");
    answer(true, session, an, a);
    return 0;
}
EXPORT int ManagedLayer_RemotePuGroupAdd(void*, void* s, void* d) {
    return groupChange(s, d, BVSDKAdapter::GARNEMEX_METHOD_DEV_MGR_ADD_GROUP);
}
EXPORT int ManagedLayer_RemotePuGroupMod(void*, void* s, void* d) {
    return groupChange(s, d, BVSDKAdapter::GARNEMEX_METHOD_DEV_MGR_MOD_GROUP);
}
EXPORT int ManagedLayer_RemotePuGroupDel(void*, void* s, void* d) {
    return groupChange(s, d, BVSDKAdapter::GARNEMEX_METHOD_DEV_MGR_DEL_GROUP);
}

// the configuration kind that a sub-method names (for the generic command of the plug-ins and of the Manager's
// device pages)
const char* cfgTypeOfSub(int sub) {
    static const std::map<int, const char*> kinds = {
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_DEVICEINFO_GET, "GARNEMEX_PUCFG_DeviceInfo"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_SERVERINFO_GET, "GARNEMEX_PUCFG_Servers"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_ETHERNET_GET, "GARNEMEX_PUCFG_Ethernet"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_WIFI_GET, "GARNEMEX_PUCFG_Wifi"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_PTZATTR_GET, "GARNEMEX_PUCFG_PTZAttr"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_ENCODERPARAM_GET, "GARNEMEX_PUCFG_EncoderChannel"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_VIDEOIN_GET, "GARNEMEX_PUCFG_VideoIn"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_AUDIOIN_GET, "GARNEMEX_PUCFG_AudioIn"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_AUDIOOUT_GET, "GARNEMEX_PUCFG_AudioOut"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_ALERTIN_GET, "GARNEMEX_PUCFG_AlertIn"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_ALERTOUT_GET, "GARNEMEX_PUCFG_AlertOut"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_SERIALPORT_GET, "GARNEMEX_PUCFG_SerialPort"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_GPSPARAM_GET, "GARNEMEX_PUCFG_GPSParam"},
        {BVCUSDK::GARNEMEX_METHOD_PU_GPSDATA_REPORT_GET, "GARNEMEX_PUCFG_GPSData"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_GPSSPEEDLIMIT_GET, "GARNEMEX_PUCFG_GPSSpeedLimit"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_VIDEORECORD_GET, "GARNEMEX_PUCFG_Storage_Rule"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_VIDEORECORD_SCHEDULE_GET, "GARNEMEX_PUCFG_Storage_Schedule"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_VIDEORECORD_FORMAT_GET, "GARNEMEX_PUCFG_Storage_Format"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_IMAGEEXPOSURE_GET, "GARNEMEX_PUCFG_ImageExposure"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_POWER_GET, "GARNEMEX_PUCFG_Power"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_SNAPSHOTPARAM_GET, "GARNEMEX_PUCFG_SnapshotParam"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_ONLINE_GET, "GARNEMEX_PUCFG_OnlineControl"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_ZFYINFO_GET, "GARNEMEX_PUCFG_ZFYInfo"},
        {BVCUSDK::GARNEMEX_METHOD_PU_UPLOAD_CONFIG_GET, "GARNEMEX_PUCFG_UploadConfig"},
        {BVCUSDK::GARNEMEX_METHOD_PU_CARINFO_GET, "GARNEMEX_PUCFG_CarInfo"},
        {BVCUSDK::GARNEMEX_METHOD_PU_CARINFO_SET, "GARNEMEX_PUCFG_CarInfo"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_DEVICETIME_GET, "GARNEMEX_WallTime"},
        {BVCUSDK::GARNEMEX_METHOD_PUCFG_STORAGEMEDIA_GET, "GARNEMEX_PUCFG_Storage_Media"},
        {BVCUSDK::GARNEMEX_METHOD_ALARMLINKAGE_LIST_GET, "GARNEMEX_Event_LinkAction_Base"},   // a device's own
    };
    auto it = kinds.find(sub);
    return it == kinds.end() || !structDesc(it->second) ? nullptr : it->second;
}
