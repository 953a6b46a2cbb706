// Stand-in for ManagedLayer.dll: the server's searches. Logs (the logins, operations and dialogs it has seen),
// events, files a device or recorder holds, devices, client users, users and IM history: the stored records of
// that kind filtered as the request asks, one page (iPostition, iCount) at a time, answered as SEARCH_FILE with a
// GARNEMEX_Search_Response.
#include "ml.h"
#include <algorithm>

namespace {
bool contains(const std::string& hay, const std::string& needle) {
    if (needle.empty()) return true;
    std::string a = hay, b = needle;
    for (char& c : a) c = (char)tolower((unsigned char)c);
    for (char& c : b) c = (char)tolower((unsigned char)c);
    return a.find(b) != std::string::npos;
}

bool isTime(const char* n) { return strstr(n, "Time") != nullptr; }

// a log filter is a struct of the record's own type: its strings must be found in the record, its non-zero
// numbers equal, and its time fields (a begin/end pair or one start) must overlap the record's times
bool matchesExample(const Record& rec, const Record& filter) {
    const StructDesc* d = structDesc(rec.type);
    std::vector<std::pair<int64_t, int64_t>> fTimes, rTimes;
    for (const FieldDesc* f = d->fields; f->name; f++) {
        std::string n = f->name;
        std::string fv = getField(filter, n), rv = getField(rec, n);
        if (f->kind == FK_STR) {
            if (!contains(rv, fv)) return false;
        } else if (f->kind == FK_I64 && isTime(f->name)) {
            fTimes.push_back({atoll(fv.c_str()), 0});
            rTimes.push_back({atoll(rv.c_str()), 0});
        } else if ((f->kind == FK_I32 || f->kind == FK_U32) && f->count == 1 && n.find("Duration") == std::string::npos &&
                   n.find("Reserve") == std::string::npos && fv != "0" && fv != rv) {
            return false;
        }
    }
    if (fTimes.empty()) return true;
    int64_t fb = fTimes[0].first, fe = fTimes.size() > 1 ? fTimes[1].first : 0;
    int64_t rb = rTimes[0].first, re = rTimes.size() > 1 ? rTimes[1].first : rb;
    if (re == 0) re = nowSec();   // still going
    if (fb && re < fb) return false;
    if (fe && rb > fe) return false;
    return true;
}

// one page of the matches
struct Page {
    std::vector<Record> items;
    int total = 0;
};
// (newestFirst: the records from the last key down)
template <class Pred> Page page(const std::string& type, const GARNEMEX_SearchInfo& info, Pred pred,
                                bool newestFirst = false) {
    Page p;
    int pos = std::max(0, info.iPostition), count = info.iCount > 0 ? info.iCount : 1 << 30;
    auto take = [&](const std::pair<const std::string, Record>& r) {
        if (!pred(r.first, r.second)) return;
        if (p.total >= pos && (int)p.items.size() < count) p.items.push_back(r.second);
        p.total++;
    };
    Table& t = g_store.of(type);
    if (newestFirst) std::for_each(t.rbegin(), t.rend(), take);
    else std::for_each(t.begin(), t.end(), take);
    return p;
}

void respond(void* session, const GARNEMEX_SearchInfo& info, const Page& p, const std::string& type,
             const std::string& target, void* userData, int keepMs = 0) {
    auto a = std::make_shared<Arena>();
    auto* resp = a->make<GARNEMEX_Search_Response>();
    resp->stSearchInfo = info;
    resp->stSearchInfo.iCount = (int)p.items.size();
    resp->stSearchInfo.iTotalCount = p.total;
    resp->iCount = (int)p.items.size();
    resp->pData = p.items.empty() ? nullptr : a->putArray(p.items, type);
    Answer an;
    an.sub = BVCUSDK::GARNEMEX_METHOD_SEARCH_FILE;
    an.target = target;
    an.userData = userData;
    an.data = resp;
    an.count = 1;
    answer(false, session, an, a);
    // the event search reply is read later on the UI thread: its memory stays a while
    if (keepMs) post([a] {}, keepMs);
}

Record filterOf(const GARNEMEX_Search_Request* req, const char* type) { return fromNative(type, req->pData); }
}  // namespace

// ---- logs and events
EXPORT int ManagedLayer_SearchLog(void*, void* session, GARNEMEX_Search_Request* req) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    if (!req) return Codes::E_BADREQUEST;
    const GARNEMEX_SearchInfo& info = req->stSearchInfo;
    const char* type = nullptr;
    switch (info.iType) {
    case 2: type = "GARNEMEX_Search_CULoginLog"; break;
    case 3: type = "GARNEMEX_Search_PULoginLog"; break;
    case 4: type = "GARNEMEX_Search_OperateLog"; break;
    case 5: type = "GARNEMEX_Search_DialogLog"; break;
    case 7: {
        auto* f = (const GARNEMEX_Search_EventFilter*)req->pData;
        std::string id = str(f->szID);
        Page p = page("GARNEMEX_Event_SourceSaved", info, [&](const std::string&, const Record& r) {
            auto* e = r.as<GARNEMEX_Event_SourceSaved>();
            struct tm tm{};
            tm.tm_year = e->stEvent.stTime.iYear - 1900;
            tm.tm_mon = e->stEvent.stTime.iMonth - 1;
            tm.tm_mday = e->stEvent.stTime.iDay;
            tm.tm_hour = e->stEvent.stTime.iHour;
            tm.tm_min = e->stEvent.stTime.iMinute;
            tm.tm_sec = e->stEvent.stTime.iSecond;
            tm.tm_isdst = -1;
            int64_t t = mktime(&tm);
            // (iSubDevIdx and bProcessed -1: all, as the event manager asks)
            return (!f->iEventType || f->iEventType == e->stEvent.iEventType) &&
                   (f->iSubDevIdx <= 0 || f->iSubDevIdx == e->stEvent.iSubDevIdx) &&
                   (f->bProcessed <= 0 || e->bProcessed) && (!f->iTimeBegin || t >= f->iTimeBegin) &&
                   (!f->iTimeEnd || t <= f->iTimeEnd) &&
                   (id.empty() || id == str(e->stEvent.szID) || id == str(e->stEvent.szDevID));
        });
        respond(session, info, p, "GARNEMEX_Event_SourceSaved", serverId(), nullptr, 30000);
        return 0;
    }
    default: return Codes::E_UNSUPPORTED;
    }
    Record filter = filterOf(req, type);
    // an operation log query carries its end time where a found operation holds its result
    int64_t end = info.iType == 4 ? ((const GARNEMEX_Search_OperateLog*)req->pData)->u : 0;
    Page p = page(type, info, [&](const std::string&, const Record& r) {
        return matchesExample(r, filter) && (!end || r.as<GARNEMEX_Search_OperateLog>()->iOperateTime <= end);
    });
    respond(session, info, p, type, serverId(), nullptr);
    return 0;
}

// an alarm handled by a client: the saved event is marked processed, with who did it
EXPORT int ManagedLayer_BVEventProcess(void*, void* session, GARNEMEX_Event_SourceSaved* ev) {
    LOCK;
    Session* s = sessionOf(session);
    if (!s) return Codes::E_NOTEXIST;
    if (!ev) return Codes::E_BADREQUEST;
    for (auto& r : g_store.of("GARNEMEX_Event_SourceSaved")) {
        auto* e = r.second.as<GARNEMEX_Event_SourceSaved>();
        if (e->iEventIndex != ev->iEventIndex) continue;
        e->bProcessed = 1;
        copyStr(e->szProcesserID, s->user);
        copyStr(e->szProcesserDesc, str(ev->szProcesserDesc));
        storeSave();
        return 0;
    }
    return Codes::E_NOTEXIST;
}

// ---- files a device (or a recorder, "NRU_...") holds: GARNEMEX_Search_FileInfo records keyed "<device>/<n>"
EXPORT int ManagedLayer_Search_File(void*, void* session, const char* target, GARNEMEX_Search_Request* req,
                                    void* userData) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    if (!req) return Codes::E_BADREQUEST;
    std::string dev = target ? target : "";
    auto* f = (const GARNEMEX_Search_FileFilter*)req->pData;
    std::string pu = str(f->szPUID), name = str(f->szFileName), user = str(f->szUserID);
    bool isNru = dev.rfind("NRU", 0) == 0;
    Page p = page("GARNEMEX_Search_FileInfo", req->stSearchInfo, [&](const std::string& key, const Record& r) {
        auto* fi = r.as<GARNEMEX_Search_FileInfo>();
        std::string holder = key.substr(0, key.find('/'));
        if (!dev.empty() && holder != dev && !(isNru && holder.rfind("NRU", 0) == 0 && dev == "NRU_")) return false;
        if (!pu.empty() && str(fi->szSourceID) != pu && holder != pu && str(fi->szDesc2) != pu) return false;
        if (!user.empty() && str(fi->szSourceID) != user) return false;
        if (!contains(str(fi->szFilePath), name)) return false;
        if (!str(f->szDesc1).empty() && str(fi->szDesc1) != str(f->szDesc1)) return false;
        if (f->iFileType && !(f->iFileType & fi->iFileType)) return false;
        if (f->iRecordType && f->iRecordType != fi->iRecordType) return false;
        if (f->iFileSizeMin && fi->iFileSize < f->iFileSizeMin) return false;
        if (f->iFileSizeMax && fi->iFileSize > f->iFileSizeMax) return false;
        if (f->iTimeBegin && fi->iTimeEnd < f->iTimeBegin) return false;
        if (f->iTimeEnd && fi->iTimeBegin > f->iTimeEnd) return false;
        return true;
    });
    respond(session, req->stSearchInfo, p, "GARNEMEX_Search_FileInfo", dev, userData);
    return 0;
}

// ---- devices (type 6) and client users (type 10)
EXPORT int ManagedLayer_Search_PUListV2(void*, void* session, GARNEMEX_Search_Request* req, void* userData) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    if (!req) return Codes::E_BADREQUEST;
    if (req->stSearchInfo.iType == 10) {
        auto* f = (const GARNEMEX_Search_UAListFilter*)req->pData;
        Page p;
        int pos = std::max(0, req->stSearchInfo.iPostition), count = req->stSearchInfo.iCount > 0 ? req->stSearchInfo.iCount : 1 << 30;
        for (auto& s : g_sessions) {
            if (!s.second.online) continue;
            Record* u = g_store.find("GARNEMEX_UCFG_UserInfo", s.second.user);
            std::string uname = u ? str(u->as<GARNEMEX_UCFG_UserInfo>()->sName) : s.second.user;
            if (!contains(s.second.clientId + " " + s.second.userAgent, str(f->szDevIDOrName)) ||
                !contains(s.second.user + " " + uname, str(f->szUserIDOrName)))
                continue;
            Record r = blank("GARNEMEX_Search_UAInfo");
            auto* ua = r.as<GARNEMEX_Search_UAInfo>();
            copyStr(ua->szDevID, s.second.clientId);
            copyStr(ua->szDevName, s.second.userAgent);
            copyStr(ua->szUserID, s.second.user);
            copyStr(ua->szUserName, uname);
            if (p.total >= pos && (int)p.items.size() < count) p.items.push_back(r);
            p.total++;
        }
        respond(session, req->stSearchInfo, p, "GARNEMEX_Search_UAInfo", serverId(), userData);
        return 0;
    }
    auto* f = (const GARNEMEX_Search_PUListFilter*)req->pData;
    std::string key = str(f->szIDOrName), group = str(f->szGroupID);
    Record* g = group.empty() ? nullptr : g_store.find("GARNEMEX_PUCFG_GroupInfo", group);
    Page p = page("GARNEMEX_PUChannelInfo", req->stSearchInfo, [&](const std::string& id, const Record& r) {
        auto* pu = r.as<GARNEMEX_PUChannelInfo>();
        if (!contains(id, key) && !contains(str(pu->szPUName), key)) return false;
        // iOnlineStatus: 0 = all, 1 = online, 2 = offline
        if (f->iOnlineStatus == CuSearchPUList::SEARCH_DEVICE_ONLINE && !pu->iOnlineStatus) return false;
        if (f->iOnlineStatus == CuSearchPUList::SEARCH_DEVICE_OFFLINE && pu->iOnlineStatus) return false;
        if (!group.empty()) {
            if (!g) return false;
            bool in = false;
            auto it = g->kids.find("pPU");
            if (it != g->kids.end())
                for (const Record& m : it->second) in = in || str(m.as<GARNEMEX_PUCFG_GroupPU>()->szPUID) == id;
            if (!in) return false;
        }
        return true;
    });
    respond(session, req->stSearchInfo, p, "GARNEMEX_PUChannelInfo", serverId(), userData);
    return 0;
}

// the plug-in form of the device search: the same filter given as arguments
EXPORT int ManagedLayer_CuSearchPuList(void* h, void* session, int userData, int online, const uint8_t* idOrName,
                                       const uint8_t* groupId, int pageNo, int pageSize) {
    LOCK;
    GARNEMEX_Search_Request req{};
    req.stSearchInfo.iType = CuSearchPUList::SEARCH_TYPE_PULIST;
    req.stSearchInfo.iPostition = pageNo * pageSize;
    req.stSearchInfo.iCount = pageSize;
    auto* f = (GARNEMEX_Search_PUListFilter*)req.pData;
    f->iOnlineStatus = online;
    copyStr(f->szIDOrName, idOf(idOrName));
    copyStr(f->szGroupID, idOf(groupId));
    return ManagedLayer_Search_PUListV2(h, session, &req, (void*)(intptr_t)userData);
}

// ---- users of a group (type 8)
EXPORT int ManagedLayer_Search_UserList(void*, void* session, GARNEMEX_Search_Request* req, void* userData) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    if (!req) return Codes::E_BADREQUEST;
    std::string group = str(((const GARNEMEX_Search_UserFilter*)req->pData)->szGroupId);
    Page p = page("GARNEMEX_UCFG_UserInfo", req->stSearchInfo, [&](const std::string&, const Record& r) {
        return group.empty() || str(r.as<GARNEMEX_UCFG_UserInfo>()->sGroupId) == group;
    });
    for (Record& r : p.items) {
        Record u = blank("GARNEMEX_UCFG_User");
        auto* s = r.as<GARNEMEX_UCFG_UserInfo>();
        copyStr(u.as<GARNEMEX_UCFG_User>()->sId, str(s->sId));
        copyStr(u.as<GARNEMEX_UCFG_User>()->sName, str(s->sName));
        copyStr(u.as<GARNEMEX_UCFG_User>()->sGroupId, str(s->sGroupId));
        r = u;
    }
    respond(session, req->stSearchInfo, p, "GARNEMEX_UCFG_User", serverId(), userData);
    return 0;
}

// ---- IM history (type 9): the messages the server carried
EXPORT int ManagedLayer_ConfSearchHistoryMsg(void*, void* session, GARNEMEX_Search_Request* req, void* userData) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    if (!req) return Codes::E_BADREQUEST;
    auto* f = (const GARNEMEX_Search_IMMsgFilter*)req->pData;
    auto field = [](const Record& r, const char* n) { return getField(r, n); };
    Page p = page("GARNEMEX_Search_IMMsg", req->stSearchInfo, [&](const std::string&, const Record& r) {
        auto* m = r.as<GARNEMEX_Search_IMMsg>();
        const GARNEMEX_WallTime& w = m->stMsg.msgSendTime;
        struct tm tm{};
        tm.tm_year = w.iYear - 1900;
        tm.tm_mon = w.iMonth - 1;
        tm.tm_mday = w.iDay;
        tm.tm_hour = w.iHour;
        tm.tm_min = w.iMinute;
        tm.tm_sec = w.iSecond;
        tm.tm_isdst = -1;
        int64_t t = mktime(&tm);
        std::string conf = str(f->szConfID);
        // a conversation between two users matches in either direction
        std::string su = str(f->szSendUserID), ru = str(f->szRecvUserID);
        bool users = (su.empty() || field(r, "szSendUserID") == su || field(r, "szRecvUserID") == su) &&
                     (ru.empty() || field(r, "szRecvUserID") == ru || field(r, "szSendUserID") == ru);
        return users && (conf.empty() || field(r, "szConfID") == conf) && (!f->iStartTime || t >= f->iStartTime) &&
               (!f->iEndTime || t <= f->iEndTime) && (!f->iMsgType || f->iMsgType == m->stMsg.msgType) &&
               contains(str((const char*)m->stMsg.stMsg, sizeof m->stMsg.stMsg), str(f->stMsgContent));
    }, true);   // newest first, as the chat pages back through it
    respond(session, req->stSearchInfo, p, "GARNEMEX_Search_IMMsg", str(f->szConfID).empty() ? serverId() : str(f->szConfID), userData);
    return 0;
}
