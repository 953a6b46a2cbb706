// Stand-in for ManagedLayer.dll: SDK init and release, the callbacks the code registers, login and logout against
// the users of the server's state, session info, server time, the platform config file, and the plumbing that
// answers queries and controls, pushes notifications and commands, and writes the login and operation logs. The
// sessions online are kept in the state for every program; what is meant for another program's session goes to its
// mailbox.
#include "ml.h"
#include <algorithm>
#include <cerrno>
#include <csignal>
#include <cstdio>
#include <ctime>
#include <fstream>
#include <sstream>
#include <unistd.h>

Callbacks g_cb;
std::map<void*, Session> g_sessions;
static int g_sdk;   // what the SDK handle points at

void* newHandle() {
    static uintptr_t n = 0x1000;
    return (void*)(n += 0x10);
}

Session* sessionOf(void* s) {
    auto it = g_sessions.find(s);
    return it == g_sessions.end() || !it->second.online ? nullptr : &it->second;
}

Record& serverInfo() {
    Table& t = g_store.of("GARNEMEX_SessionInfo");
    if (t.empty()) t["server"] = blank("GARNEMEX_SessionInfo");
    return t.begin()->second;
}

std::string serverId() { return str(serverInfo().as<GARNEMEX_SessionInfo>()->szServerID); }

int64_t nowSec() { return nowMs() / 1000; }

GARNEMEX_WallTime wallTime(int64_t sec, bool utc) {
    time_t t = (time_t)sec;
    struct tm tm;
    if (utc) gmtime_r(&t, &tm);
    else localtime_r(&t, &tm);
    GARNEMEX_WallTime w{};
    w.iYear = tm.tm_year + 1900;
    w.iMonth = tm.tm_mon + 1;
    w.iDay = tm.tm_mday;
    w.iHour = tm.tm_hour;
    w.iMinute = tm.tm_min;
    w.iSecond = tm.tm_sec;
    return w;
}

// ---- answers
void answer(bool control, void* session, const Answer& a, ArenaP arena) {
    CmdResultFn cb = control ? g_cb.control : g_cb.query;
    if (!cb) return;
    auto* cmd = arena->make<GARNEMEX_Command>();
    cmd->iSize = sizeof(GARNEMEX_Command);
    cmd->iMethod = control ? GARNEMEXCmdMainMthod::GARNEMEX_METHOD_CONTROL
                           : GARNEMEXCmdMainMthod::GARNEMEX_METHOD_QUERY;
    cmd->iSubMethod = a.sub;
    copyStr(cmd->szSourceID, serverId());
    copyStr(cmd->szTargetID, a.target);
    cmd->iTargetIndex = a.index;
    cmd->stMsgContent.pData = a.reqData;
    cmd->stMsgContent.iDataCount = a.reqCount;
    cmd->pUserData = a.userData;
    auto* ev = arena->make<GARNEMEX_Event_SessionCmd>();
    ev->iResult = a.result;
    ev->iPercent = a.percent;
    ev->stContent.pData = a.data;
    ev->stContent.iDataCount = a.count;
    // the answer's memory stays valid a while after the callback: the code reads parts of it again on its window
    // thread (BeginInvoke)
    post([=] {
        cb(session, cmd, ev);
        post([arena] {}, 5000);
    });
}

// the records behind what the arena gave (for another program)
static std::vector<Record> recordsOf(ArenaP arena, void* data, int count) {
    return data ? fromNativeArray(arena->types[data], data, count) : std::vector<Record>();
}

void notifySessions(void* only, int sub, const std::string& source, int sourceIndex, const std::string& target,
                    int targetIndex, void* data, int count, ArenaP arena) {
    auto* m = arena->make<GARNEMEX_NotifyMsgContent>();
    m->iSubMethod = sub;
    copyStr(m->szSourceID, source);
    m->iSourceIndex = sourceIndex;
    copyStr(m->szTargetID, target);
    m->iTargetIndex = targetIndex;
    m->stMsgContent.pData = data;
    m->stMsgContent.iDataCount = count;
    ServerNotifyFn cb = g_cb.notify;
    for (auto& s : g_sessions) {
        if (!s.second.online || (only && s.first != only)) continue;
        void* h = s.first;
        if (s.second.pid) mailSend(h, "notify", nullptr, nullptr, fromNative("GARNEMEX_NotifyMsgContent", m),
                                   recordsOf(arena, data, count));
        else if (cb) post([=] { cb(h, m); (void)arena; });
    }
}

void commandTo(void* session, int sub, const std::string& source, const std::string& target, int index, void* data,
               int count, ArenaP arena) {
    Session* s = sessionOf(session);
    if (!s || (!s->onCommand && !s->pid)) return;
    auto* cmd = arena->make<GARNEMEX_Command>();
    cmd->iSize = sizeof(GARNEMEX_Command);
    cmd->iMethod = GARNEMEXCmdMainMthod::GARNEMEX_METHOD_CONTROL;
    cmd->iSubMethod = sub;
    copyStr(cmd->szSourceID, source);
    copyStr(cmd->szTargetID, target);
    cmd->iTargetIndex = index;
    cmd->stMsgContent.pData = data;
    cmd->stMsgContent.iDataCount = count;
    cmd->iTimeOut = serverInfo().as<GARNEMEX_SessionInfo>()->ServerParam.iTimeOut;
    CuOnCommandFn cb = s->onCommand;
    if (s->pid)
        mailSend(session, "command", nullptr, nullptr, fromNative("GARNEMEX_Command", cmd), recordsOf(arena, data, count));
    else post([=] { cb(cmd); (void)arena; });
}

// every Set/Add/Del/control the server carried out (or refused) goes into its operation log
void opLog(void* session, int sub, const std::string& target, int index, int result, const std::string& desc) {
    Session* s = sessionOf(session);
    Record r = blank("GARNEMEX_Search_OperateLog");
    auto* l = r.as<GARNEMEX_Search_OperateLog>();
    copyStr(l->szSourceID, s ? s->user : "");
    copyStr(l->szUserName, s ? s->user : "");
    copyStr(l->szTargetID, target);
    l->iMethod = GARNEMEXCmdMainMthod::GARNEMEX_METHOD_CONTROL;
    l->iSubMethod = sub;
    l->iApplierId = s ? s->applier : 0;
    l->iTargetIndex = index;
    l->iOperateTime = nowSec();
    l->u = result;
    copyStr(l->szDescription, desc);
    g_store.of("GARNEMEX_Search_OperateLog")[nextKey("GARNEMEX_Search_OperateLog")] = r;
    storeSave();
}

// ---- init, release, registration
EXPORT int ManagedLayer_CuInit(void** hSdk) {
    LOCK;
    storeLoad();
    mailOpen();
    if (hSdk) *hSdk = &g_sdk;
    return 0;
}

static void endSession(void* h, int64_t when);

EXPORT int ManagedLayer_CuRelease(void* hSdk) {
    {
        LOCK;
        for (auto& s : g_sessions)
            if (s.second.online && !s.second.pid) endSession(s.first, nowSec());
        g_sessions.clear();
    }
    workerStop();
    return 0;
}

EXPORT int ManagedLayer_CuSetServerOntify(void*, ServerNotifyFn f) { LOCK; g_cb.notify = f; return 0; }
EXPORT int ManagedLayer_CuSetPuControlResultProcFunc(void*, CmdResultFn f) { LOCK; g_cb.control = f; return 0; }
EXPORT int ManagedLayer_CuSetPuQueryResultProcFunc(void*, CmdResultFn f) { LOCK; g_cb.query = f; return 0; }
EXPORT int ManagedLayer_CuSetOnResponseCallBack(void*, ResponseProtobufFn f) { LOCK; g_cb.protobuf = f; return 0; }

// The platform config file (INI): the keys of section szSection, at most iKvpCount of them.
EXPORT int ManagedLayer_Get_SEConfData(void*, const char* configPath, SEConfData* d) {
    LOCK;
    if (!configPath || !d) return Codes::E_BADREQUEST;
    std::string path = configPath;
    for (char& c : path)
        if (c == '\\') c = '/';
    std::ifstream in(path);
    if (!in) return Codes::E_NOTFOUND;
    std::string line, section, want = str(d->szSection);
    int n = 0, max = d->iKvpCount;
    auto* kvp = (SEConKvp*)d->KvpList;
    while (std::getline(in, line) && kvp) {
        if (!line.empty() && line.back() == '\r') line.pop_back();
        if (line.empty() || line[0] == ';' || line[0] == '#') continue;
        if (line[0] == '[') {
            section = line.substr(1, line.find(']') - 1);
            continue;
        }
        size_t eq = line.find('=');
        if (section != want || eq == std::string::npos || n >= max) continue;
        copyStr(kvp[n].szKey, line.substr(0, eq));
        copyStr(kvp[n].szValue, line.substr(eq + 1));
        n++;
    }
    d->iKvpCount = n;
    return 0;
}

// ---- login and logout

// what the server tells a client without being asked, once the client has its session (first device list): its
// forwarding servers (VTDU) and the video decoders it manages (no request of the SDK asks for these lists)
void announceServers(void* session) {
    Session* s = sessionOf(session);
    if (!s || s->announced) return;
    s->announced = true;
    struct List { int sub; const char* from; const char* type; };
    for (List l : {List{BVCUSDK::GARNEMEX_METHOD_CSUCFG_VTDULIST_GET, "GARNEMEX_VTDUCFG_VTDUInfo", "GARNEMEX_VTDUCFG_VTDUItem"},
                   List{BVCUSDK::GARNEMEX_METHOD_VTDU_DECLIST_GET, "GARNEMEX_DECCFG_BaseInfo", "GARNEMEX_DECCFG_BaseInfo"}}) {
        std::vector<Record> v;
        for (auto& r : g_store.of(l.from)) {
            Record item = blank(l.type);
            // the list items repeat the leading fields of what is stored (id, name, ...) and its online state
            for (const FieldDesc* f = structDesc(l.type)->fields; f->name; f++) {
                std::string val = getField(r.second, f->name);
                if (!val.empty()) setField(item, f->name, val);
            }
            v.push_back(item);
        }
        auto a = std::make_shared<Arena>();
        Answer an;
        an.sub = l.sub;
        an.target = serverId();
        an.data = v.empty() ? nullptr : a->putArray(v, l.type);
        an.count = (int)v.size();
        answer(false, session, an, a);
    }
}
static int checkLogin(const GARNEMEX_ServerParam* p) {
    const GARNEMEX_SessionInfo* info = serverInfo().as<GARNEMEX_SessionInfo>();
    std::string addr = str(p->szServerAddr), own = str(info->ServerParam.szServerAddr);
    if (addr != "127.0.0.1" && addr != "localhost" && (own.empty() || addr != own)) return Codes::E_CONNECTFAILED;
    if (info->ServerParam.iServerPort && p->iServerPort != info->ServerParam.iServerPort) return Codes::E_CONNECTFAILED;
    Record* u = g_store.find("GARNEMEX_UCFG_UserInfo", str(p->szUserName));
    if (!u || str(u->as<GARNEMEX_UCFG_UserInfo>()->sPasswd) != str(p->szPassword)) return Codes::E_AUTHORIZE_FAILED;
    return 0;
}

// a session as its login parameters give it (the client id "CU_02" is applier 2, the others 1)
static void loginOf(Session& s, const GARNEMEX_ServerParam* p) {
    s.user = str(p->szUserName);
    s.clientId = str(p->szClientID);
    s.userAgent = str(p->szUserAgent);
    s.addr = str(p->szServerAddr);
    s.port = p->iServerPort;
    s.applier = s.clientId == "CU_02" ? 2 : 1;
}

// the sessions online, of every program: the login parameters under "<pid>/<handle>/<login log key>"
static const char* ONLINE = "GARNEMEX_ServerParam";

static std::string onlineKey(void* h) {
    Session& s = g_sessions[h];
    return std::to_string(s.pid ? s.pid : getpid()) + "/" + std::to_string((uintptr_t)h & 0xffffffff) + "/" + s.logKey;
}

// sessions of programs whose mailbox is gone (a state left by programs of an earlier run), ended by sessionsReap
static std::vector<void*> g_gone;

void sessionsSync() {
    for (auto it = g_sessions.begin(); it != g_sessions.end();) it = it->second.pid ? g_sessions.erase(it) : std::next(it);
    for (auto& r : g_store.of(ONLINE)) {
        int pid = 0;
        unsigned long long h = 0;
        char log[32] = "";
        if (sscanf(r.first.c_str(), "%d/%llu/%31s", &pid, &h, log) < 2 || pid == getpid()) continue;
        void* key = (void*)((uintptr_t)pid << 32 | h);
        Session& s = g_sessions[key];
        loginOf(s, r.second.as<GARNEMEX_ServerParam>());
        s.logKey = log;
        if (Record* l = g_store.find("GARNEMEX_Search_CULoginLog", log)) {
            s.loginMs = l->as<GARNEMEX_Search_CULoginLog>()->iOnlineTime * 1000;
            s.applier = l->as<GARNEMEX_Search_CULoginLog>()->iApplierId;   // as its login asked, whatever id it got
        }
        s.pid = pid;
        s.online = true;
        if (!mailAlive(pid)) g_gone.push_back(key);
    }
}

static void endSession(void* h, int64_t when);

void sessionsReap() {
    std::vector<void*> dead;
    dead.swap(g_gone);
    for (auto& s : g_sessions)
        if (s.second.pid && kill(s.second.pid, 0) && errno == ESRCH) dead.push_back(s.first);
    for (void* h : dead) {
        if (!sessionOf(h)) continue;
        unlink(mailbox(g_sessions[h].pid).c_str());
        endSession(h, nowSec());
        g_sessions.erase(h);
    }
}

// a user's login or logout: the event notify to the other clients online (account, client id, applier)
static void announceUser(void* h, bool login) {
    Session& s = g_sessions[h];
    auto a = std::make_shared<Arena>();
    auto* ev = a->make<GARNEMEX_Event_Source>("GARNEMEX_Event_Source");
    ev->iEventType = login ? GARNEMEX_EVENT::GARNEMEX_EVENT_USER_LOGIN : GARNEMEX_EVENT::GARNEMEX_EVENT_USER_LOGOUT;
    copyStr(ev->szID, s.user);
    copyStr(ev->szDevID, s.clientId);
    ev->iValue = s.applier;
    ev->stTime = wallTime(nowSec(), false);
    for (auto& o : g_sessions)
        if (o.first != h && o.second.online) notifySessions(o.first, 196609, s.clientId, s.applier, "", 0, ev, 1, a);
}

EXPORT int ManagedLayer_CuLogin(void*, void** session, GARNEMEX_ServerParam* p, ServerOnEventFn onEvent,
                                CuOnCommandFn onCommand) {
    LOCK;
    if (!session || !p) return Codes::E_BADREQUEST;
    void* h = newHandle();
    Session& s = g_sessions[h];
    loginOf(s, p);
    s.onEvent = onEvent;
    s.onCommand = onCommand;
    s.loginMs = nowMs();
    *session = h;
    int err = checkLogin(p);
    if (err == 0) {
        // each client online has its own id: the one asked for, or else the next free one, given back to the caller
        for (int n = 1; std::any_of(g_sessions.begin(), g_sessions.end(), [&](const std::pair<void* const, Session>& o) {
                 return o.first != h && o.second.online && o.second.clientId == s.clientId;
             }); n++) {
            char id[16];
            snprintf(id, sizeof id, "CU_%02d", n);
            s.clientId = id;
        }
        copyStr(p->szClientID, s.clientId);
        s.online = true;
        Record r = blank("GARNEMEX_Search_CULoginLog");
        auto* l = r.as<GARNEMEX_Search_CULoginLog>();
        copyStr(l->szCUID, s.clientId);
        copyStr(l->szUserName, s.user);
        copyStr(l->szIP, "127.0.0.1");
        l->iPort = s.port;
        l->iApplierId = s.applier;
        l->iOnlineTime = s.loginMs / 1000;
        s.logKey = nextKey("GARNEMEX_Search_CULoginLog");
        g_store.of("GARNEMEX_Search_CULoginLog")[s.logKey] = r;
        Record online = recordOf(ONLINE, *p);
        memset(online.as<GARNEMEX_ServerParam>()->szPassword, 0, sizeof p->szPassword);
        g_store.of(ONLINE)[onlineKey(h)] = online;
        storeSave();
        confPresence(h, true);
        announceUser(h, true);
    }
    // a wrong address answers after the connect attempt times out (shortened), a wrong user or password at once
    int delay = err == Codes::E_CONNECTFAILED ? std::min(p->iTimeOut > 0 ? p->iTimeOut : 1000, 1000) : 0;
    post([=] {
        GARNEMEX_Event_Common ev{};
        ev.errorCode = err;
        if (onEvent) onEvent(h, 1, &ev);
    }, delay);
    if (err != 0) {
        // the failed session ends with its answer
        post([=] { LOCK; g_sessions.erase(h); }, delay);
    }
    return 0;
}

// the logout time and duration go into the login log
static void endSession(void* h, int64_t when) {
    Session& s = g_sessions[h];
    s.online = false;
    g_store.of(ONLINE).erase(onlineKey(h));
    confPresence(h, false);
    announceUser(h, false);
    if (Record* r = g_store.find("GARNEMEX_Search_CULoginLog", s.logKey)) {
        auto* l = r->as<GARNEMEX_Search_CULoginLog>();
        l->iOfflineTime = when;
        l->iDuration = (int)(when - l->iOnlineTime);
        int total = 0;
        for (auto& x : g_store.of("GARNEMEX_Search_CULoginLog"))
            if (str(x.second.as<GARNEMEX_Search_CULoginLog>()->szUserName) == s.user)
                total += x.second.as<GARNEMEX_Search_CULoginLog>()->iDuration;
        l->iTotalDuration = total;
        storeSave();
    }
}

// the client sees its session lost
static void lost(void* h, ServerOnEventFn cb, int reason) {
    post([=] {
        GARNEMEX_Event_Common ev{};
        ev.errorCode = reason;
        if (cb) cb(h, 2, &ev);
    });
}

// ends a session from the server side (kicked out, user deleted): the client sees a lost connection
void dropSession(void* h, int reason) {
    Session* s = sessionOf(h);
    if (!s) return;
    ServerOnEventFn cb = s->onEvent;
    bool other = s->pid;
    endSession(h, nowSec());
    if (!other) return lost(h, cb, reason);
    Record ev = blank("GARNEMEX_Event_Common");
    ev.as<GARNEMEX_Event_Common>()->errorCode = reason;
    mailSend(h, "drop", nullptr, nullptr, ev, {});
}

EXPORT int ManagedLayer_CuLogout(void*, void* session) {
    LOCK;
    auto it = g_sessions.find(session);
    if (it == g_sessions.end()) return Codes::E_NOTEXIST;
    ServerOnEventFn cb = it->second.onEvent;
    if (it->second.online) endSession(session, nowSec());
    g_sessions.erase(it);
    post([=] {
        GARNEMEX_Event_Common ev{};
        if (cb) cb(session, 2, &ev);
    });
    return 0;
}

EXPORT int ManagedLayer_CuGetSessionInfo(void*, void* session, GARNEMEX_SessionInfo* info) {
    LOCK;
    Session* s = sessionOf(session);
    if (!s || !info) return Codes::E_NOTEXIST;
    *info = *serverInfo().as<GARNEMEX_SessionInfo>();
    info->ServerParam.iSize = sizeof(GARNEMEX_ServerParam);
    copyStr(info->ServerParam.szClientID, s->clientId);
    copyStr(info->ServerParam.szUserAgent, s->userAgent);
    copyStr(info->ServerParam.szServerAddr, s->addr);
    info->ServerParam.iServerPort = s->port;
    copyStr(info->ServerParam.szUserName, s->user);
    memset(info->ServerParam.szPassword, 0, sizeof info->ServerParam.szPassword);
    info->iApplierID = s->applier;
    info->iLoginTime = s->loginMs;
    info->iOnlineTime = nowMs() - s->loginMs;
    return 0;
}

// server time: the requester's time comes back with the server's (UTC)
EXPORT int ManagedLayer_GetServerCurrentTime(void*, void* session, GARNEMEX_CMSCFG_WallTime* req) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    auto a = std::make_shared<Arena>();
    auto* t = a->make<GARNEMEX_CMSCFG_WallTime>();
    if (req) t->stRequsterTime = req->stRequsterTime;
    t->stCMSTime = wallTime(nowSec(), true);
    Answer an;
    an.sub = BVCUSDK::GARNEMEX_METHOD_BASE_GETCURTIME;
    an.target = serverId();
    an.userData = req;
    an.data = t;
    an.count = 1;
    answer(false, session, an, a);
    return 0;
}

// ---- messages from the other programs (mailSend) for a session of this one: handed on as if they came from here
EXPORT int ManagedLayer_CuAfterCuCommand(void*, void*, GARNEMEX_Command* cmd, GARNEMEX_Event_SessionCmd* result);

void mailReceived(const std::string& text) {
    std::istringstream in(text);
    std::string kind;
    int from = 0;
    unsigned long long h = 0, token = 0, origin = 0;
    in >> kind >> from >> h >> token >> origin;
    Store m;
    readRecords(in, m, "mailbox");
    Record head;
    std::vector<Record> data;
    for (auto& t : m.types)
        for (auto& r : t.second) {
            if (r.first == "head") head = r.second;
            else data.push_back(r.second);
        }
    auto a = std::make_shared<Arena>();
    void* p = data.empty() ? nullptr : a->putArray(data, data[0].type);
    int n = (int)data.size();
    void* to = (void*)(uintptr_t)h;
    // the origin of a command as this program knows it: a session of the sender, or one of this program
    uintptr_t o = origin >> 32 ? origin : origin ? (uintptr_t)from << 32 | origin : 0;
    if (o >> 32 == (uintptr_t)getpid()) o &= 0xffffffff;
    if (kind == "notify") {
        auto* c = head.as<GARNEMEX_NotifyMsgContent>();
        notifySessions(to, c->iSubMethod, str(c->szSourceID), c->iSourceIndex, str(c->szTargetID), c->iTargetIndex, p,
                       n, a);
    } else if (kind == "command" && token && n) {
        auto* c = head.as<GARNEMEX_Command>();
        forwardCommand((void*)o, to, c->iSubMethod, str(c->szSourceID), str(c->szTargetID), data[0], (void*)token, 0,
                       nullptr, c->iTimeOut);
    } else if (kind == "command") {
        auto* c = head.as<GARNEMEX_Command>();
        commandTo(to, c->iSubMethod, str(c->szSourceID), str(c->szTargetID), c->iTargetIndex, p, n, a);
    } else if (kind == "drop") {
        // the other program ended the session on the server; its client here learns it
        if (Session* s = sessionOf(to)) {
            s->online = false;
            lost(to, s->onEvent, head.as<GARNEMEX_Event_Common>()->errorCode);
        }
    } else if (kind == "after") {
        auto* cmd = a->make<GARNEMEX_Command>();
        cmd->pUserData = (void*)token;
        auto* ev = (GARNEMEX_Event_SessionCmd*)a->put(head);
        ev->stContent.pData = p;
        ev->stContent.iDataCount = n;
        ManagedLayer_CuAfterCuCommand(nullptr, nullptr, cmd, ev);
    }
}
