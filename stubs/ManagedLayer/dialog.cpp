// Stand-in for ManagedLayer.dll: dialogs with the devices' channels (live video, audio talk, broadcast, GPS,
// serial/TSP, remote playback). They open and close with their events, carry the media directions the channel
// has, render nothing, record locally into files named through the storage events, take blank snapshots, report
// the stored GPS position, loop serial data back, and play remote recordings on a clock with pause, speed, step
// and jump. Closed dialogs go into the server's dialog log.
#include "ml.h"
#include <cstdio>
#include <sys/stat.h>

typedef void (*DialogEventFn)(void* dialog, int eventCode, int errorCode, int mediaDir);
typedef void (*StorageEventFn)(void* dialog, int eventCode, int errorCode, char* fileName, int64_t timeStamp);
typedef void (*RenderEventFn)(void* dialog, int mediaType, int64_t pts);
typedef void (*DialogEventV2Fn)(void* dialog, int eventCode, int errorCode, int mediaDir, void* userData);
typedef void (*StorageEventV2Fn)(void* dialog, int eventCode, int errorCode, char* fileName, int64_t timeStamp,
                                 void* userData);
typedef void (*ChannelEventFn)(void* dialog, int eventCode, void* pParam);
typedef void (*GpsDataFn)(void* dialog, void* data);
typedef void (*TspDataFn)(void* dialog, void* data, int len);
void stopRecording(void* h);

namespace {
const int VS = BVCUEMediaDir::GARNEMEX_MEDIADIR_VIDEOSEND, VR = BVCUEMediaDir::GARNEMEX_MEDIADIR_VIDEORECV,
          AS = BVCUEMediaDir::GARNEMEX_MEDIADIR_AUDIOSEND, AR = BVCUEMediaDir::GARNEMEX_MEDIADIR_AUDIORECV,
          DS = BVCUEMediaDir::GARNEMEX_MEDIADIR_DATASEND, DR = BVCUEMediaDir::GARNEMEX_MEDIADIR_DATARECV;
const int OPENED = DialogEventType::DIALOG_EVENT_TYPE_OPENED;
const int CLOSED = DialogEventType::DIALOG_EVENT_TYPE_CLOSED;
const int UPDATED = DialogEventType::DIALOG_EVENT_TYPE_MEDIA_DIR_UPDATED;
const int REQUIRE_NAME = DialogStoreEventType::DIALOG_STORE_EVENT_TYPE_REQUIRE_NAME;
const int ST_OPENED = DialogStoreEventType::DIALOG_STORE_EVENT_TYPE_OPENED;
const int ST_CLOSED = DialogStoreEventType::DIALOG_STORE_EVENT_TYPE_CLOSED;

struct Dialog {
    void* session = nullptr;
    std::string pu, file;             // device; remote file of a playback
    int channel = 0, dir = 0;
    int64_t openedMs = 0;
    DialogEventFn onEvent = nullptr;
    StorageEventFn onStorage = nullptr;
    RenderEventFn onRender = nullptr;
    DialogEventV2Fn onEventV2 = nullptr;
    StorageEventV2Fn onStorageV2 = nullptr;
    ChannelEventFn onChannelEvent = nullptr;   // GPS / TSP
    GpsDataFn onGps = nullptr;
    TspDataFn onTsp = nullptr;
    Record param, control;            // GARNEMEX_DialogParam / GARNEMEX_DialogControlParam as last given
    std::string recordDir, recordFile;
    int recordSec = 0;
    int64_t recordStartMs = 0;
    int volume = 0, speakVolume = 0, rotate = 0, zoom = 0;
    // playback clock (ms into the file, which begins at beginSec, Unix time)
    int64_t posMs = 0, lengthMs = 0, clockMs = 0, beginSec = 0;
    int speed = 100;                  // percent of normal speed
    bool paused = false;
    std::shared_ptr<Arena> info;      // what GetDialogInfo handed out
};
std::map<void*, Dialog> g_dialogs;

// the channel of a device and the media directions it offers a client (as in the device list)
bool channelDir(const std::string& pu, int channel, int& dir) {
    Record* r = g_store.find("GARNEMEX_PUChannelInfo", pu);
    if (!r) return false;
    auto it = r->kids.find("pChannel");
    if (it == r->kids.end()) return false;
    for (Record& c : it->second)
        if (c.as<GARNEMEX_PUOneChannelInfo>()->iChannelIndex == channel) {
            dir = c.as<GARNEMEX_PUOneChannelInfo>()->iMediaDir;
            return true;
        }
    return false;
}

int deviceCheck(void* session, const std::string& pu, int channel, int want, int& dir) {
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    Record* r = g_store.find("GARNEMEX_PUChannelInfo", pu);
    if (!r) {   // another client while it is online: a PC client talks (audio), a phone ("UA_") sends video too
        for (auto& s : g_sessions)
            if (s.second.online && s.second.clientId == pu) {
                dir = want & (pu.rfind("UA_", 0) == 0 ? VR | AS | AR : AS | AR);
                return dir ? 0 : Codes::E_UNSUPPORTED;
            }
        for (auto& l : g_store.of("GARNEMEX_Search_CULoginLog"))   // a client that has been logged in
            if (str(l.second.as<GARNEMEX_Search_CULoginLog>()->szCUID) == pu) return Codes::E_CONNECTFAILED;
        return Codes::E_NOTEXIST;
    }
    if (!r->as<GARNEMEX_PUChannelInfo>()->iOnlineStatus) return Codes::E_CONNECTFAILED;
    int can = 0;
    if (!channelDir(pu, channel, can)) return Codes::E_NOTEXIST;
    dir = want & can;
    return dir ? 0 : Codes::E_UNSUPPORTED;
}

void fireEvent(void* h, int code, int err, int dir) {
    auto it = g_dialogs.find(h);
    if (it == g_dialogs.end()) return;
    Dialog& d = it->second;
    if (d.onChannelEvent) {
        auto ev = std::make_shared<GARNEMEX_Event_Common>();
        ev->errorCode = err;
        ChannelEventFn cb = d.onChannelEvent;
        post([=] { cb(h, code, ev.get()); });
    }
    if (d.onEvent) {
        DialogEventFn cb = d.onEvent;
        post([=] { cb(h, code, err, dir); });
    }
    if (d.onEventV2) {
        DialogEventV2Fn cb = d.onEventV2;
        post([=] { cb(h, code, err, dir, nullptr); });
    }
}

// storage events carry a 256-byte name buffer; REQUIRE_NAME lets the code rewrite it
void fireStorage(void* h, int code, const std::string& name, int64_t us, std::function<void(const std::string&)> then) {
    Dialog& d = g_dialogs[h];
    StorageEventFn cb = d.onStorage;
    StorageEventV2Fn cb2 = d.onStorageV2;
    post([=] {
        char buf[256];
        copyStr(buf, name);
        if (cb) cb(h, code, 0, buf, us);
        if (cb2) cb2(h, code, 0, buf, us, nullptr);
        if (then) {
            LOCK;
            then(str(buf));
        }
    });
}

void mkdirs(const std::string& dir) {
    for (size_t i = 1; i <= dir.size(); i++)
        if (i == dir.size() || dir[i] == '/') mkdir(dir.substr(0, i).c_str(), 0755);
}

std::string localPath(std::string p) {
    for (char& c : p)
        if (c == '\\') c = '/';
    return p;
}

// a local recording: the code names the file, the stand-in creates it (nothing is rendered into it)
void startRecording(void* h) {
    Dialog& d = g_dialogs[h];
    if (d.recordDir.empty() || !d.recordFile.empty()) return;
    char name[128];
    time_t now = time(nullptr);
    struct tm tm;
    localtime_r(&now, &tm);
    snprintf(name, sizeof name, "%s_%d_%04d%02d%02d%02d%02d%02d.mkv", d.pu.c_str(), d.channel, tm.tm_year + 1900,
             tm.tm_mon + 1, tm.tm_mday, tm.tm_hour, tm.tm_min, tm.tm_sec);
    std::string proposed = d.recordDir + "/" + name;
    d.recordFile = proposed;
    d.recordStartMs = nowMs();
    int64_t us = d.recordStartMs * 1000;
    fireStorage(h, REQUIRE_NAME, proposed, us, [h, us](const std::string& chosen) {
        auto it = g_dialogs.find(h);
        if (it == g_dialogs.end()) return;
        it->second.recordFile = chosen;
        std::string path = localPath(chosen);
        mkdirs(path.substr(0, path.rfind('/')));
        if (FILE* f = fopen(path.c_str(), "wb")) fclose(f);
        fireStorage(h, ST_OPENED, chosen, us, nullptr);
        int sec = it->second.recordSec;
        if (sec > 0) {
            // a new file when the single-file length is reached
            post([h, chosen] {
                LOCK;
                auto it2 = g_dialogs.find(h);
                if (it2 == g_dialogs.end() || it2->second.recordFile != chosen) return;
                stopRecording(h);
                startRecording(h);
            }, sec * 1000);
        }
    });
}
}  // namespace

void stopRecording(void* h) {
    auto it = g_dialogs.find(h);
    if (it == g_dialogs.end() || it->second.recordFile.empty()) return;
    fireStorage(h, ST_CLOSED, it->second.recordFile, nowMs() * 1000, nullptr);
    it->second.recordFile.clear();
}

namespace {
void gpsTick(void* h) {
    auto it = g_dialogs.find(h);
    if (it == g_dialogs.end() || !it->second.onGps) return;
    auto a = std::make_shared<Arena>();
    Record g = gpsOf(it->second.pu, it->second.channel);
    g.as<GARNEMEX_PUCFG_GPSData>()->stTime = wallTime(nowSec(), false);
    void* p = a->put(g);
    GpsDataFn cb = it->second.onGps;
    post([=] { cb(h, p); (void)a; });
    post([h] { LOCK; gpsTick(h); }, 2000);
}

void playTick(void* h) {
    auto it = g_dialogs.find(h);
    if (it == g_dialogs.end() || !it->second.onRender) return;
    Dialog& d = it->second;
    int64_t now = nowMs();
    if (!d.paused) {
        int64_t step = now - d.clockMs;
        d.posMs += step * d.speed / 100;
    }
    d.clockMs = now;
    if (d.lengthMs && d.posMs >= d.lengthMs) {
        d.posMs = d.lengthMs;
        RenderEventFn cb = d.onRender;
        int64_t pts = d.beginSec * 1000000 + d.posMs * 1000;
        post([=] { cb(h, 1, pts); });
        fireEvent(h, CLOSED, 0, 0);   // the end of the file ends the playback
        return;
    }
    RenderEventFn cb = d.onRender;
    int64_t pts = d.beginSec * 1000000 + d.posMs * 1000;   // the frame's time, in microseconds since 1970
    post([=] { cb(h, 1, pts); });
    post([h] { LOCK; playTick(h); }, 500);
}

void logDialog(void* h) {
    Dialog& d = g_dialogs[h];
    Session* s = sessionOf(d.session);
    Record r = blank("GARNEMEX_Search_DialogLog");
    auto* l = r.as<GARNEMEX_Search_DialogLog>();
    copyStr(l->szPUID, d.pu);
    copyStr(l->szSourceID, s ? s->clientId : "");
    copyStr(l->szUserName, s ? s->user : "");
    l->iApplierId = s ? s->applier : 0;
    l->iChannelIndex = d.channel;
    l->iMediaDir = d.dir;
    l->iOpenTime = d.openedMs / 1000;
    l->iCloseTime = nowSec();
    l->iDuration = (int)(l->iCloseTime - l->iOpenTime);
    l->iCUPUDuration = l->iDuration;
    g_store.of("GARNEMEX_Search_DialogLog")[nextKey("GARNEMEX_Search_DialogLog")] = r;
    storeSave();
}

// opens a dialog: the handle at once, OPENED (or the failure) from the stand-in's thread
void* openDialog(void* session, const std::string& pu, int channel, int want, Dialog proto, int& err) {
    int dir = 0;
    err = deviceCheck(session, pu, channel, want, dir);
    void* h = newHandle();
    proto.session = session;
    proto.pu = pu;
    proto.channel = channel;
    proto.dir = err ? 0 : dir;
    proto.openedMs = nowMs();
    proto.clockMs = proto.openedMs;
    g_dialogs[h] = proto;
    fireEvent(h, OPENED, err, proto.dir);
    if (err) {
        post([h] { LOCK; g_dialogs.erase(h); });
        return h;
    }
    if (!g_store.find("GARNEMEX_PUChannelInfo", pu)) callAnswered(session, pu, h);
    return h;
}

int closeDialog(void* h) {
    auto it = g_dialogs.find(h);
    if (it == g_dialogs.end()) return Codes::E_NOTEXIST;
    stopRecording(h);
    fireEvent(h, CLOSED, 0, 0);
    logDialog(h);
    callClosed(h);
    post([h] { LOCK; g_dialogs.erase(h); });
    g_dialogs[h].onGps = nullptr;
    g_dialogs[h].onRender = nullptr;
    return 0;
}

Dialog* dialogOf(void* h) {
    auto it = g_dialogs.find(h);
    return it == g_dialogs.end() ? nullptr : &it->second;
}

std::string recordDirOf(const uint8_t* path) { return localPath(idOf(path)); }

int netTimeout(GARNEMEX_DialogControlParam_Network* n) { return n ? n->iTimeOut : 0; }
}  // namespace

// the dialogs a session has open, for the online-user info
int dialogsOfSession(void* session, GARNEMEX_UCFG_User_OnlineInfo* info) {
    const int maxPu = sizeof info->ArrayPU / sizeof info->ArrayPU[0];
    const int maxDlg = sizeof info->ArrayPU[0].ArrayDialog / sizeof info->ArrayPU[0].ArrayDialog[0];
    info->PUCount = 0;
    for (auto& d : g_dialogs) {
        if (d.second.session != session || d.second.pu.empty()) continue;
        int i = 0;
        while (i < info->PUCount && str(info->ArrayPU[i].DialogID) != d.second.pu) i++;
        if (i == info->PUCount) {
            if (i == maxPu) continue;
            memset(&info->ArrayPU[i], 0, sizeof info->ArrayPU[i]);
            copyStr(info->ArrayPU[i].DialogID, d.second.pu);
            info->PUCount++;
        }
        auto& p = info->ArrayPU[i];
        if (p.dialogCount == maxDlg) continue;
        p.ArrayDialog[p.dialogCount].iChannelIndex = d.second.channel;
        p.ArrayDialog[p.dialogCount].iAVStreamDir = d.second.dir;
        p.dialogCount++;
    }
    return info->PUCount;
}

// ---- opening
EXPORT int ManagedLayer_CuBrowsePu(void*, void** dialog, void* session, const uint8_t* id, int channel, void*,
                                   GARNEMEX_Rect*, int volume, int recordSec, int, const uint8_t* recordPath, int,
                                   int, GARNEMEX_DialogControlParam_Network* net, DialogEventFn onEvent,
                                   StorageEventFn onStorage) {
    LOCK;
    if (!dialog) return Codes::E_BADREQUEST;
    Dialog d;
    d.onEvent = onEvent;
    d.onStorage = onStorage;
    d.volume = volume;
    d.recordSec = recordSec;
    d.recordDir = recordDirOf(recordPath);
    (void)netTimeout(net);
    int err;
    *dialog = openDialog(session, idOf(id), channel, VR | AR, d, err);
    return 0;
}

EXPORT int ManagedLayer_CuBrowseAndTalkPu(void*, void** dialog, void* session, const uint8_t* id, int channel, void*,
                                          GARNEMEX_Rect*, int volume, int speakVolume, int recordSec,
                                          const uint8_t* recordPath, int, int, GARNEMEX_DialogControlParam_Network*,
                                          DialogEventFn onEvent, StorageEventFn onStorage) {
    LOCK;
    if (!dialog) return Codes::E_BADREQUEST;
    Dialog d;
    d.onEvent = onEvent;
    d.onStorage = onStorage;
    d.volume = volume;
    d.speakVolume = speakVolume;
    d.recordSec = recordSec;
    d.recordDir = recordDirOf(recordPath);
    int err;
    *dialog = openDialog(session, idOf(id), channel, VR | AR | AS, d, err);
    return 0;
}

EXPORT int ManagedLayer_CuNewTalk(void*, void** dialog, void* session, const uint8_t* id, int channel, int volume,
                                  int speakVolume, int, GARNEMEX_DialogControlParam_Network*, DialogEventFn onEvent,
                                  StorageEventFn onStorage) {
    LOCK;
    if (!dialog) return Codes::E_BADREQUEST;
    Dialog d;
    d.onEvent = onEvent;
    d.onStorage = onStorage;
    d.volume = volume;
    d.speakVolume = speakVolume;
    int err;
    *dialog = openDialog(session, idOf(id), channel, AS | AR, d, err);
    return 0;
}

EXPORT int ManagedLayer_CuNewPropaganda(void*, void** dialog, void* session, const uint8_t* id, int channel,
                                        int volume, int speakVolume, int, GARNEMEX_DialogControlParam_Network*,
                                        DialogEventFn onEvent, StorageEventFn onStorage) {
    LOCK;
    if (!dialog) return Codes::E_BADREQUEST;
    Dialog d;
    d.onEvent = onEvent;
    d.onStorage = onStorage;
    d.volume = volume;
    d.speakVolume = speakVolume;
    int err;
    *dialog = openDialog(session, idOf(id), channel, AS, d, err);
    return 0;
}

// GPS: OPENED, then the stored position every two seconds
EXPORT int ManagedLayer_CuOpenGpsDialog(void*, void** dialog, void* session, const uint8_t* id, int channel, int,
                                        GARNEMEX_DialogControlParam_Network*, ChannelEventFn onEvent, GpsDataFn onData) {
    LOCK;
    if (!dialog) return Codes::E_BADREQUEST;
    Dialog d;
    d.onChannelEvent = onEvent;
    d.onGps = onData;
    int err;
    void* h = openDialog(session, idOf(id), channel, DR, d, err);
    *dialog = h;
    if (!err) post([h] { LOCK; gpsTick(h); }, 100);
    return 0;
}

// serial (transparent data): what is written comes back, as from a looped-back port
static int openTsp(void** dialog, void* session, const uint8_t* id, int channel, ChannelEventFn onEvent, TspDataFn onData,
                   int want) {
    LOCK;
    if (!dialog) return Codes::E_BADREQUEST;
    Dialog d;
    d.onChannelEvent = onEvent;
    d.onTsp = onData;
    int err;
    *dialog = openDialog(session, idOf(id), channel, want, d, err);
    return 0;
}
EXPORT int ManagedLayer_CuOpenTspDialog(void*, void** dialog, void* session, const uint8_t* id, int channel, int,
                                        GARNEMEX_DialogControlParam_Network*, ChannelEventFn onEvent, TspDataFn onData) {
    return openTsp(dialog, session, id, channel, onEvent, onData, DS | DR);
}
EXPORT int ManagedLayer_CuOpenTspDialogV2(void*, void** dialog, void* session, const uint8_t* id, int channel, int,
                                          GARNEMEX_DialogControlParam_Network*, ChannelEventFn onEvent, TspDataFn onData,
                                          int readEnable, int writeEnable) {
    return openTsp(dialog, session, id, channel, onEvent, onData, (readEnable ? DR : 0) | (writeEnable ? DS : 0));
}

EXPORT int ManagedLayer_CuWriteTsp(void*, void* dialog, const uint8_t* data, unsigned len) {
    LOCK;
    Dialog* d = dialogOf(dialog);
    if (!d) return Codes::E_NOTEXIST;
    if (!(d->dir & DS)) return Codes::E_UNSUPPORTED;
    if (d->onTsp && (d->dir & DR) && data && len) {
        auto bytes = std::make_shared<std::vector<uint8_t>>(data, data + len);
        TspDataFn cb = d->onTsp;
        post([=] { cb(dialog, bytes->data(), (int)bytes->size()); });
    }
    return 0;
}

// a dialog described by GARNEMEX_DialogParam (target device/channel, media directions) and its control params
EXPORT int ManagedLayer_OpenDialog(void*, void** dialog, GARNEMEX_DialogParam* p, GARNEMEX_DialogControlParam* c,
                                   DialogEventV2Fn onEvent, StorageEventV2Fn onStorage) {
    LOCK;
    if (!dialog || !p) return Codes::E_BADREQUEST;
    Dialog d;
    d.onEventV2 = onEvent;
    d.onStorageV2 = onStorage;
    d.param = fromNative("GARNEMEX_DialogParam", p);
    d.control = c ? fromNative("GARNEMEX_DialogControlParam", c) : blank("GARNEMEX_DialogControlParam");
    std::string pu;
    int channel = 0;
    if (p->pTarget && p->iTargetCount > 0) {
        auto* t = (GARNEMEX_DialogTarget*)p->pTarget;
        pu = str(t->szID);
        channel = t->iIndexMajor;
    }
    if (c) {
        d.volume = c->stRender.iPlackbackVolume;
        d.speakVolume = c->stRender.iCaptureVolume;
        d.recordDir = localPath(str(c->stStorage.szFilePath));
        d.recordSec = c->stStorage.iFileLenInSeconds;
    }
    int err;
    *dialog = openDialog(p->hSession, pu, channel, p->iAVStreamDir, d, err);
    return 0;
}

// a new media direction for an open dialog
EXPORT int ManagedLayer_UpdateDialog(void*, void* dialog, GARNEMEX_DialogParam* p) {
    LOCK;
    Dialog* d = dialogOf(dialog);
    if (!d || !p) return Codes::E_NOTEXIST;
    int dir = 0, err = deviceCheck(d->session, d->pu, d->channel, p->iAVStreamDir, dir);
    if (err) return err;
    d->param = fromNative("GARNEMEX_DialogParam", p);
    d->dir = dir;
    fireEvent(dialog, UPDATED, 0, dir);
    return 0;
}

EXPORT int ManagedLayer_GetDialogInfo(void*, void* dialog, GARNEMEX_DialogParam* p, GARNEMEX_DialogControlParam* c) {
    LOCK;
    Dialog* d = dialogOf(dialog);
    if (!d) return Codes::E_NOTEXIST;
    if (d->param.type.empty()) {
        // dialogs opened by the Cu* calls: their parameters as the server knows them
        d->param = blank("GARNEMEX_DialogParam");
        Record t = blank("GARNEMEX_DialogTarget");
        copyStr(t.as<GARNEMEX_DialogTarget>()->szID, d->pu);
        t.as<GARNEMEX_DialogTarget>()->iIndexMajor = d->channel;
        t.as<GARNEMEX_DialogTarget>()->iIndexMinor = -1;
        d->param.kids["pTarget"] = {t};
        d->param.as<GARNEMEX_DialogParam>()->iTargetCount = 1;
        d->control = blank("GARNEMEX_DialogControlParam");
    }
    d->param.as<GARNEMEX_DialogParam>()->iSize = sizeof(GARNEMEX_DialogParam);
    d->param.as<GARNEMEX_DialogParam>()->hSession = d->session;
    d->param.as<GARNEMEX_DialogParam>()->iAVStreamDir = d->dir;
    auto* ctl = d->control.as<GARNEMEX_DialogControlParam>();
    ctl->iSize = sizeof(GARNEMEX_DialogControlParam);
    ctl->stRender.iPlackbackVolume = d->volume;
    ctl->stRender.iCaptureVolume = d->speakVolume;
    ctl->stRender.stDisplayParam.iAngle = d->rotate;
    copyStr(ctl->stStorage.szFilePath, d->recordFile.empty() ? "" : d->recordDir);
    ctl->stStorage.iFileLenInSeconds = d->recordSec;
    // the target array stays with the dialog, so the pointer handed out stays valid while it is open
    d->info = std::make_shared<Arena>();
    if (p) memcpy(p, d->info->put(d->param), sizeof *p);
    if (c) *c = *ctl;
    return 0;
}

// ---- closing
EXPORT int ManagedLayer_CuCloseDialog(void*, void* dialog) { LOCK; return closeDialog(dialog); }
EXPORT int ManagedLayer_CloseDialog(void*, void* dialog) { LOCK; return closeDialog(dialog); }

// stops audio and/or video reception; a change of direction is answered 1 (pending) and reported as an update
EXPORT int ManagedLayer_CuAVStop(void*, void* dialog, int audio, int video, int, int, void*) {
    LOCK;
    Dialog* d = dialogOf(dialog);
    if (!d) return Codes::E_NOTEXIST;
    int can = 0;
    channelDir(d->pu, d->channel, can);
    int dir = (d->dir & ~(VR | AR)) | (can & ((audio ? 0 : AR) | (video ? 0 : VR)));
    if (dir == d->dir) return 0;
    d->dir = dir;
    fireEvent(dialog, UPDATED, 0, dir);
    return 1;
}

// ---- controls on an open dialog
EXPORT int ManagedLayer_CuPlayVolume(void*, void* dialog, int v) { LOCK; Dialog* d = dialogOf(dialog); if (!d) return Codes::E_NOTEXIST; d->volume = v; return 0; }
EXPORT int ManagedLayer_CuSpeakVolume(void*, void* dialog, int v) { LOCK; Dialog* d = dialogOf(dialog); if (!d) return Codes::E_NOTEXIST; d->speakVolume = v; return 0; }
EXPORT int ManagedLayer_CuRotateDialog(void*, void* dialog, int a) { LOCK; Dialog* d = dialogOf(dialog); if (!d) return Codes::E_NOTEXIST; d->rotate = a; return 0; }
EXPORT int ManagedLayer_CuSizeDialog(void*, void* dialog, int z) { LOCK; Dialog* d = dialogOf(dialog); if (!d) return Codes::E_NOTEXIST; d->zoom = z; return 0; }
EXPORT int ManagedLayer_CuChangeWindow(void*, void* dialog, void*, GARNEMEX_Rect*) { LOCK; return dialogOf(dialog) ? 0 : Codes::E_NOTEXIST; }
EXPORT int ManagedLayer_CuResizeDialogWindowV2(void*, void* dialog, GARNEMEX_Display_Rect*) { LOCK; return dialogOf(dialog) ? 0 : Codes::E_NOTEXIST; }

EXPORT int ManagedLayer_CuApplyControlParam(void*, void* dialog, int recordSec, int speakVolume,
                                            GARNEMEX_DialogControlParam_Network*) {
    LOCK;
    Dialog* d = dialogOf(dialog);
    if (!d) return Codes::E_NOTEXIST;
    d->recordSec = recordSec;
    d->speakVolume = speakVolume;
    return 0;
}

// a path starts local recording into that folder, an empty one stops it
EXPORT int ManagedLayer_CuSetRecordStorageParam(void*, void* dialog, const uint8_t* path, int sec) {
    LOCK;
    Dialog* d = dialogOf(dialog);
    if (!d) return Codes::E_NOTEXIST;
    d->recordDir = recordDirOf(path);
    d->recordSec = sec;
    if (d->recordDir.empty()) stopRecording(dialog);
    else startRecording(dialog);
    return 0;
}

// a snapshot is a blank picture (nothing is rendered)
EXPORT int ManagedLayer_CuSnapshot(void*, void* dialog, const uint8_t* file, int) {
    static const unsigned char blank_jpg[] = {
      0xff, 0xd8, 0xff, 0xe0, 0x00, 0x10, 0x4a, 0x46, 0x49, 0x46, 0x00, 0x01,
      0x01, 0x00, 0x00, 0x01, 0x00, 0x01, 0x00, 0x00, 0xff, 0xdb, 0x00, 0x43,
      0x00, 0x10, 0x0b, 0x0c, 0x0e, 0x0c, 0x0a, 0x10, 0x0e, 0x0d, 0x0e, 0x12,
      0x11, 0x10, 0x13, 0x18, 0x28, 0x1a, 0x18, 0x16, 0x16, 0x18, 0x31, 0x23,
      0x25, 0x1d, 0x28, 0x3a, 0x33, 0x3d, 0x3c, 0x39, 0x33, 0x38, 0x37, 0x40,
      0x48, 0x5c, 0x4e, 0x40, 0x44, 0x57, 0x45, 0x37, 0x38, 0x50, 0x6d, 0x51,
      0x57, 0x5f, 0x62, 0x67, 0x68, 0x67, 0x3e, 0x4d, 0x71, 0x79, 0x70, 0x64,
      0x78, 0x5c, 0x65, 0x67, 0x63, 0xff, 0xc0, 0x00, 0x0b, 0x08, 0x00, 0x08,
      0x00, 0x08, 0x01, 0x01, 0x11, 0x00, 0xff, 0xc4, 0x00, 0x14, 0x00, 0x01,
      0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
      0x00, 0x00, 0x00, 0x07, 0xff, 0xc4, 0x00, 0x14, 0x10, 0x01, 0x00, 0x00,
      0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
      0x00, 0x00, 0xff, 0xda, 0x00, 0x08, 0x01, 0x01, 0x00, 0x00, 0x3f, 0x00,
      0x3f, 0x7f, 0xff, 0xd9
    };
    LOCK;
    Dialog* d = dialogOf(dialog);
    if (!d) return Codes::E_NOTEXIST;
    if (!(d->dir & VR)) return Codes::E_UNSUPPORTED;
    std::string path = localPath(idOf(file));
    if (path.find('/') != std::string::npos) mkdirs(path.substr(0, path.rfind('/')));
    FILE* f = fopen(path.c_str(), "wb");
    if (!f) return Codes::E_NOTFOUND;
    fwrite(blank_jpg, 1, sizeof blank_jpg, f);
    fclose(f);
    return 0;
}

// nothing is received, so nothing is lost and nothing is counted
EXPORT int ManagedLayer_CuGetDialogStatisticData(void*, void* dialog, int* videoLost, int* audioLost, int* fps,
                                                 int* recvFps, int* kbps) {
    LOCK;
    if (!dialogOf(dialog)) return Codes::E_NOTEXIST;
    for (int* p : {videoLost, audioLost, fps, recvFps, kbps})
        if (p) *p = 0;
    return 0;
}

EXPORT int ManagedLayer_SetAfterRender(void*, AfterRenderFn f) { LOCK; g_cb.afterRender = f; return 0; }

// ---- remote playback of a file the device (or recorder) holds
EXPORT int ManagedLayer_PlayRemoteRecord(void*, void** dialog, void* session, const uint8_t* id, const uint8_t* file,
                                         void*, int offsetSec, int, int, int, DialogEventFn onEvent,
                                         RenderEventFn onRender) {
    LOCK;
    if (!dialog) return Codes::E_BADREQUEST;
    std::string src = idOf(id), path = idOf(file);
    void* h = newHandle();
    *dialog = h;
    Dialog d;
    d.session = session;
    d.pu = src;
    d.file = path;
    d.onEvent = onEvent;
    d.onRender = onRender;
    d.dir = VR | AR;
    d.openedMs = d.clockMs = nowMs();
    d.posMs = (int64_t)offsetSec * 1000;
    int err = sessionOf(session) ? Codes::E_NOTFOUND : Codes::E_NOTEXIST;
    for (auto& r : g_store.of("GARNEMEX_Search_FileInfo")) {
        auto* fi = r.second.as<GARNEMEX_Search_FileInfo>();
        if (str(fi->szFilePath) == path && (src.empty() || str(fi->szSourceID) == src || r.first.rfind(src + "/", 0) == 0)) {
            d.lengthMs = (fi->iTimeEnd - fi->iTimeBegin) * 1000;
            d.beginSec = fi->iTimeBegin;
            err = err == Codes::E_NOTEXIST ? err : 0;
            break;
        }
    }
    g_dialogs[h] = d;
    fireEvent(h, OPENED, err, err ? 0 : d.dir);
    if (err) post([h] { LOCK; g_dialogs.erase(h); });
    else post([h] { LOCK; playTick(h); }, 100);
    return 0;
}

EXPORT int ManagedLayer_CuDialogPause(void*, void* dialog) { LOCK; Dialog* d = dialogOf(dialog); if (!d) return Codes::E_NOTEXIST; d->paused = true; return 0; }
EXPORT int ManagedLayer_CuDialogResume(void*, void* dialog) { LOCK; Dialog* d = dialogOf(dialog); if (!d) return Codes::E_NOTEXIST; d->paused = false; d->clockMs = nowMs(); return 0; }
EXPORT int ManagedLayer_CuDialogChangeSpeed(void*, void* dialog, int speed) { LOCK; Dialog* d = dialogOf(dialog); if (!d) return Codes::E_NOTEXIST; d->speed = speed; return 0; }
// one step: a frame (40 ms) further while paused
EXPORT int ManagedLayer_CuDialogStep(void*, void* dialog) { LOCK; Dialog* d = dialogOf(dialog); if (!d) return Codes::E_NOTEXIST; d->paused = true; d->posMs += 40; return 0; }
// jump to a position, in milliseconds from the start of the file
EXPORT int ManagedLayer_CuDialogJump(void*, void* dialog, int ms) {
    LOCK;
    Dialog* d = dialogOf(dialog);
    if (!d) return Codes::E_NOTEXIST;
    if (ms < 0 || (d->lengthMs && ms > d->lengthMs)) return Codes::E_BADREQUEST;
    d->posMs = ms;
    return 0;
}
