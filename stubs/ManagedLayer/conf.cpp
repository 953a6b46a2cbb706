// Stand-in for ManagedLayer.dll: the CMS server's conferences (dispatch calls) and instant messages. Conferences
// are GARNEMEX_Conf_Info records with their creator and participators; each request changes them, is answered to
// the caller as its control result and announced to the participators online (conference notifications, and the
// commands that ask a client to join). IM messages go to the online clients they are for and into the history; voice
// calls between users leave a call record message and a recording.
#include "ml.h"
#include <cstdio>

namespace {
const char* CONF = "GARNEMEX_Conf_Info";
const char* PART = "GARNEMEX_Conf_Participator_Info";
// a participator's iStatus, as the Monitor reads it: 0 offline (or not there yet), 1 online but out of the seat,
// 2 in the seat
const int ST_INVITED = 0, ST_JOINED = 2, ST_LEFT = 1;

std::vector<Record>& parts(Record& c) {
    return c.kids["pParticipators"];
}
void setCount(Record& c) { c.as<GARNEMEX_Conf_Info>()->iParticipatorCount = (int)parts(c).size(); }

// a participator by account, or else by client id (clients of one kind share their id)
Record* participant(Record& c, const std::string& id) {
    for (Record& p : parts(c))
        if (str(p.as<GARNEMEX_Conf_Participator_Info>()->szUserName) == id) return &p;
    for (Record& p : parts(c))
        if (str(p.as<GARNEMEX_Conf_Participator_Info>()->szID) == id) return &p;
    return nullptr;
}

// a participator's id (iPID): one more than the largest the server has given
int nextPid() {
    int n = 0;
    for (auto& c : g_store.of(CONF))
        for (Record& p : parts(c.second)) n = std::max(n, p.as<GARNEMEX_Conf_Participator_Info>()->iPID);
    return n + 1;
}

// a device taken into a conference answers by itself: an online one is in it while the conference runs
bool deviceOnline(const std::string& id) {
    Record* d = g_store.find("GARNEMEX_PUChannelInfo", id);
    return d && d->as<GARNEMEX_PUChannelInfo>()->iOnlineStatus;
}

Record me(void* session) {
    Session* s = sessionOf(session);
    Record r = blank(PART);
    auto* p = r.as<GARNEMEX_Conf_Participator_Info>();
    p->iPID = nextPid();
    copyStr(p->szID, s->clientId);
    copyStr(p->szUserName, s->user);
    if (Record* u = g_store.find("GARNEMEX_UCFG_UserInfo", s->user))
        copyStr(p->szAliasName, str(u->as<GARNEMEX_UCFG_UserInfo>()->sName));
    copyStr(p->szAddr, "127.0.0.1");
    p->iApplierID = s->applier;
    p->iAllowedMediaDir = BVCUEMediaDir::GARNEMEX_MEDIADIR_AUDIOSEND | BVCUEMediaDir::GARNEMEX_MEDIADIR_AUDIORECV;
    p->iVolume = 50;
    return r;
}

// the online sessions of a participator (by client id or user name)
std::vector<void*> sessionsOf(const std::string& id) {
    std::vector<void*> v;
    for (auto& s : g_sessions)
        if (s.second.online && (s.second.clientId == id || s.second.user == id)) v.push_back(s.first);
    return v;
}

// a conference notification to every participator online (and the creator)
void notifyConf(Record& c, int sub, const Record* about, void* except = nullptr) {
    auto a = std::make_shared<Arena>();
    void* data = about ? a->put(*about) : nullptr;
    std::string id = str(c.as<GARNEMEX_Conf_Info>()->baseInfo.szID);
    std::vector<std::string> ids;
    for (Record& p : parts(c)) ids.push_back(str(p.as<GARNEMEX_Conf_Participator_Info>()->szUserName));
    auto cr = c.kids.find("pCreator");
    if (cr != c.kids.end() && !cr->second.empty()) ids.push_back(str(cr->second[0].as<GARNEMEX_Conf_Participator_Info>()->szUserName));
    std::map<void*, bool> sent;
    for (auto& u : ids)
        for (void* h : sessionsOf(u))
            if (h != except && !sent[h]) {
                sent[h] = true;
                notifySessions(h, sub, serverId(), 0, id, 0, data, data ? 1 : 0, a);
            }
}

int reply(void* session, int sub, const std::string& target, void* userData, int result, void* data = nullptr,
          int count = 0, ArenaP a = nullptr) {
    if (!a) a = std::make_shared<Arena>();
    Answer an;
    an.sub = sub;
    an.target = target;
    an.userData = userData;
    an.result = result;
    an.data = data;
    an.count = count;
    opLog(session, sub, target, 0, result, "conference");
    answer(true, session, an, a);
    return 0;
}

Record* confOf(const uint8_t* id) { return g_store.find(CONF, idOf(id)); }

// a conference deleted stays in the server's list of deleted conferences (with its history)
const std::string DELETED = "deleted/";

// a participator is out: the others and the participator's own clients are told (140805)
void removedFrom(Record& c, const Record& gone) {
    notifyConf(c, BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_DEL, &gone);
    auto a = std::make_shared<Arena>();
    void* data = a->put(gone);
    std::string id = str(c.as<GARNEMEX_Conf_Info>()->baseInfo.szID);
    for (void* h : sessionsOf(str(gone.as<GARNEMEX_Conf_Participator_Info>()->szUserName)))
        notifySessions(h, BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_DEL, serverId(), 0, id, 0, data, 1, a);
}

// asks a participator's client to join (command 140802 start / 140804 added); its answer makes it join
void askToJoin(void* session, void* to, int sub, const std::string& confId, const std::string& user) {
    Record* c = g_store.find(CONF, confId);
    if (!c) return;
    Record base = recordOf("GARNEMEX_Conf_BaseInfo", c->as<GARNEMEX_Conf_Info>()->baseInfo);
    // the invitation waits for the answer (ms) while the conference lasts (its time-out, s), or else as long as the
    // server waits for its commands' answers
    int timeOut = base.as<GARNEMEX_Conf_BaseInfo>()->iTimeOut * 1000;
    if (!timeOut) timeOut = serverInfo().as<GARNEMEX_SessionInfo>()->ServerParam.iTimeOut;
    forwardCommand(session, to, sub, sessionOf(session)->user, confId, base, nullptr, 0, [=](int result) {
        Record* conf = g_store.find(CONF, confId);
        Record* p = conf ? participant(*conf, user) : nullptr;
        if (result < 0 || !p) return;
        p->as<GARNEMEX_Conf_Participator_Info>()->iStatus = ST_JOINED;
        storeSave();
        notifyConf(*conf, BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_JOIN, p);
    }, timeOut);
}

#define CONF_CALL(session)                          \
    LOCK;                                           \
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
}  // namespace

// a user's client logs in or out: the user's participator records take the client's id and applier and are online,
// or go offline; the other participators are told (140813 / 140814)
void confPresence(void* session, bool online) {
    Session& s = g_sessions[session];
    for (auto& c : g_store.of(CONF)) {
        if (c.first.rfind(DELETED, 0) == 0) continue;
        for (Record& p : parts(c.second)) {
            auto* pi = p.as<GARNEMEX_Conf_Participator_Info>();
            if (str(pi->szUserName) != s.user) continue;
            if (online) {
                copyStr(pi->szID, s.clientId);
                pi->iApplierID = s.applier;
            }
            pi->iStatus = online ? ST_LEFT : ST_INVITED;
            notifyConf(c.second, online ? 140813 : 140814, &p, session);
        }
    }
    storeSave();
}

// ---- lists and infos
EXPORT int ManagedLayer_CuGetConfList(void*, void* session, int tag) {
    CONF_CALL(session);
    std::string user = sessionOf(session)->user;
    auto a = std::make_shared<Arena>();
    std::vector<Record> v;
    for (auto& c : g_store.of(CONF)) {
        // tag 4: the deleted conferences (answered as CONF_DELETE_GET)
        if ((c.first.rfind(DELETED, 0) == 0) != (tag == 4)) continue;
        if (tag == 4) {
            Record b = blank("GARNEMEX_Conf_BaseInfo");
            *b.as<GARNEMEX_Conf_BaseInfo>() = c.second.as<GARNEMEX_Conf_Info>()->baseInfo;
            v.push_back(b);
            continue;
        }
        Record* p = participant(c.second, user);
        auto cr = c.second.kids.find("pCreator");
        bool mine = cr != c.second.kids.end() && !cr->second.empty() &&
                    str(cr->second[0].as<GARNEMEX_Conf_Participator_Info>()->szUserName) == user;
        // 0 all, 1 the user's (a participator), 2 others, 3 manageable (created, or with power)
        bool take = tag == 0 || (tag == 1 && p) || (tag == 2 && !p) ||
                    (tag == 3 && (mine || (p && p->as<GARNEMEX_Conf_Participator_Info>()->iPower)));
        if (!take) continue;
        Record b = blank("GARNEMEX_Conf_BaseInfo");
        *b.as<GARNEMEX_Conf_BaseInfo>() = c.second.as<GARNEMEX_Conf_Info>()->baseInfo;
        v.push_back(b);
    }
    Answer an;
    an.sub = tag == 4 ? BVCUSDK::GARNEMEX_METHOD_CONF_DELETE_GET : BVCUSDK::GARNEMEX_METHOD_CONF_CFG_LIST_GET;
    an.target = serverId();
    an.index = tag;
    an.data = v.empty() ? nullptr : a->putArray(v, "GARNEMEX_Conf_BaseInfo");
    an.count = (int)v.size();
    answer(false, session, an, a);
    return 0;
}

EXPORT int ManagedLayer_CuGetConfInfo(void*, void* session, const uint8_t* id, int flag) {
    CONF_CALL(session);
    auto a = std::make_shared<Arena>();
    Answer an;
    an.sub = BVCUSDK::GARNEMEX_METHOD_CONF_GETCONFINFO;
    an.target = idOf(id);
    an.index = flag;
    Record* c = confOf(id);
    if (!c) c = g_store.find(CONF, DELETED + idOf(id));
    if (c) {
        an.data = a->put(*c);
        an.count = 1;
    } else {
        an.result = Codes::E_NOTEXIST;
    }
    answer(false, session, an, a);
    return 0;
}

// ---- the conference itself
EXPORT int ManagedLayer_ConfCreate(void*, void* session, const uint8_t*, GARNEMEX_Conf_BaseInfo* info) {
    CONF_CALL(session);
    if (!info) return Codes::E_BADREQUEST;
    // the server gives the conference its id, in the caller's struct too
    long n = 0;
    for (auto& r : g_store.of(CONF)) {
        std::string k = r.first.substr(r.first.rfind('/') == std::string::npos ? 0 : r.first.rfind('/') + 1);
        if (k.rfind("CONF_", 0) == 0) n = std::max(n, atol(k.c_str() + 5));
    }
    char id[32];
    snprintf(id, sizeof id, "CONF_%06ld", n + 1);
    copyStr(info->szID, id);
    Record c = blank(CONF);
    c.as<GARNEMEX_Conf_Info>()->baseInfo = *info;
    Record creator = me(session);
    creator.as<GARNEMEX_Conf_Participator_Info>()->iPower = 1;
    c.kids["pCreator"] = {creator};
    Record first = creator;
    first.as<GARNEMEX_Conf_Participator_Info>()->iStatus = ST_JOINED;
    parts(c).push_back(first);
    setCount(c);
    g_store.of(CONF)[id] = c;
    storeSave();
    opLog(session, BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_CREATE, id, 0, 0, "create conference");
    // the result carries the conference, and the creator behind stContent.pNext
    CmdResultFn cb = g_cb.control;
    if (!cb) return 0;
    auto a = std::make_shared<Arena>();
    auto* next = a->make<GARNEMEX_CmdMsgContent>();
    next->pData = a->put(creator);
    next->iDataCount = 1;
    auto* cmd = a->make<GARNEMEX_Command>();
    cmd->iSize = sizeof(GARNEMEX_Command);
    cmd->iMethod = GARNEMEXCmdMainMthod::GARNEMEX_METHOD_CONTROL;
    cmd->iSubMethod = BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_CREATE;
    copyStr(cmd->szSourceID, serverId());
    copyStr(cmd->szTargetID, id);
    cmd->pUserData = info;
    auto* e = a->make<GARNEMEX_Event_SessionCmd>();
    e->iPercent = 100;
    e->stContent.pData = a->put(recordOf("GARNEMEX_Conf_BaseInfo", *info));
    e->stContent.iDataCount = 1;
    e->stContent.pNext = next;
    post([=] { cb(session, cmd, e); (void)a; });
    return 0;
}

EXPORT int ManagedLayer_ConfMod(void*, void* session, const uint8_t* id, GARNEMEX_Conf_BaseInfo* info) {
    CONF_CALL(session);
    Record* c = confOf(id);
    if (!info) return Codes::E_BADREQUEST;
    if (c) {
        auto& b = c->as<GARNEMEX_Conf_Info>()->baseInfo;
        int status = b.iConfStatus;
        b = *info;
        copyStr(b.szID, idOf(id));
        b.iConfStatus = status;
        storeSave();
        Record base = recordOf("GARNEMEX_Conf_BaseInfo", b);
        notifyConf(*c, 70145, &base, session);
    }
    return reply(session, BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_MOD_INFO, idOf(id), info, c ? 0 : Codes::E_NOTEXIST);
}

// start: the conference runs, with its starter in it; its participators are told and asked to join
EXPORT int ManagedLayer_ConfStart(void*, void* session, const uint8_t* id) {
    CONF_CALL(session);
    Record* c = confOf(id);
    if (c) {
        auto& b = c->as<GARNEMEX_Conf_Info>()->baseInfo;
        b.iConfStatus = 1;
        storeSave();
        Record base = recordOf("GARNEMEX_Conf_BaseInfo", b);
        notifyConf(*c, 70145, &base);
        for (Record& p : parts(*c)) {
            auto* pi = p.as<GARNEMEX_Conf_Participator_Info>();
            if (pi->iStatus == ST_JOINED) continue;
            bool starter = str(pi->szUserName) == sessionOf(session)->user;
            if (starter || deviceOnline(str(pi->szID))) {
                pi->iStatus = ST_JOINED;
                notifyConf(*c, BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_JOIN, &p, starter ? session : nullptr);
                continue;
            }
            for (void* h : sessionsOf(str(pi->szUserName)))
                if (h != session)
                    askToJoin(session, h, BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_START, idOf(id), str(pi->szUserName));
        }
    }
    return reply(session, BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_START, idOf(id), nullptr, c ? 0 : Codes::E_NOTEXIST);
}

EXPORT int ManagedLayer_ConfStop(void*, void* session, const uint8_t* id) {
    CONF_CALL(session);
    Record* c = confOf(id);
    if (c) {
        c->as<GARNEMEX_Conf_Info>()->baseInfo.iConfStatus = 0;
        for (Record& p : parts(*c))
            if (p.as<GARNEMEX_Conf_Participator_Info>()->iStatus == ST_JOINED)
                p.as<GARNEMEX_Conf_Participator_Info>()->iStatus = ST_LEFT;
        storeSave();
        notifyConf(*c, BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_STOP, nullptr, session);
    }
    return reply(session, BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_STOP, idOf(id), nullptr, c ? 0 : Codes::E_NOTEXIST);
}

EXPORT int ManagedLayer_ConfDelete(void*, void* session, const uint8_t* id) {
    CONF_CALL(session);
    Record* c = confOf(id);
    if (c) {
        notifyConf(*c, 140801, nullptr, session);
        g_store.of(CONF)[DELETED + idOf(id)] = *c;
        g_store.of(CONF).erase(idOf(id));
        storeSave();
    }
    return reply(session, BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_DEL_PCTOPC, idOf(id), nullptr, c ? 0 : Codes::E_NOTEXIST);
}

// exit: the caller is no longer a participator
EXPORT int ManagedLayer_ConfExit(void*, void* session, const uint8_t* id) {
    CONF_CALL(session);
    Record* c = confOf(id);
    int result = Codes::E_NOTEXIST;
    if (c) {
        auto& v = parts(*c);
        std::string user = sessionOf(session)->user;
        for (auto it = v.begin(); it != v.end(); ++it)
            if (str(it->as<GARNEMEX_Conf_Participator_Info>()->szUserName) == user) {
                Record gone = *it;
                v.erase(it);
                setCount(*c);
                storeSave();
                removedFrom(*c, gone);
                result = 0;
                break;
            }
    }
    return reply(session, BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_EXIT_PCTOPC, idOf(id), nullptr, result);
}

// join (with the conference password when it has one)
EXPORT int ManagedLayer_ConfJoint(void*, void* session, const uint8_t* id, GARNEMEX_Conf_Participator_Join* j) {
    CONF_CALL(session);
    Record* c = confOf(id);
    int result = c ? 0 : Codes::E_NOTEXIST;
    if (c && str(c->as<GARNEMEX_Conf_Info>()->baseInfo.szPassword) != (j ? str(j->szPassword) : ""))
        result = Codes::E_AUTHORIZE_FAILED;
    if (result == 0) {
        Record* p = participant(*c, sessionOf(session)->user);
        if (!p) {
            parts(*c).push_back(me(session));
            setCount(*c);
            p = &parts(*c).back();
        }
        p->as<GARNEMEX_Conf_Participator_Info>()->iStatus = ST_JOINED;
        storeSave();
        notifyConf(*c, BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_JOIN, p, session);
    }
    return reply(session, BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_JOIN, idOf(id), j, result);
}

// leave: the caller stays a participator but is out of the running conference
EXPORT int ManagedLayer_ConfParticipatorLeave(void*, void* session, const uint8_t* id) {
    CONF_CALL(session);
    Record* c = confOf(id);
    if (!c) return Codes::E_NOTEXIST;
    if (Record* p = participant(*c, sessionOf(session)->user)) {
        p->as<GARNEMEX_Conf_Participator_Info>()->iStatus = ST_LEFT;
        storeSave();
        notifyConf(*c, 140810, p, session);
    }
    return 0;
}

// return to a conference left before
EXPORT int ManagedLayer_ConfParticipatorReturn(void*, void* session, const uint8_t* id, void* userData) {
    CONF_CALL(session);
    Record* c = confOf(id);
    Record* p = c ? participant(*c, sessionOf(session)->user) : nullptr;
    if (p) {
        p->as<GARNEMEX_Conf_Participator_Info>()->iStatus = ST_JOINED;
        storeSave();
        notifyConf(*c, BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_JOIN, p, session);
        // the caller's client learns that it is back by its own entry (140804)
        auto a = std::make_shared<Arena>();
        notifySessions(session, 140804, serverId(), 0, idOf(id), 0, a->put(*p), 1, a);
    }
    return reply(session, BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_REQ_RET_CONF, idOf(id), userData,
                 p ? 0 : Codes::E_NOTEXIST);
}

// ---- participators
EXPORT int ManagedLayer_ConfAddParticipator(void*, void* session, const uint8_t* id, GARNEMEX_Conf_Participator_Info* list,
                                            int count) {
    CONF_CALL(session);
    Record* c = confOf(id);
    if (!list || count <= 0) return Codes::E_BADREQUEST;
    if (c) {
        for (int i = 0; i < count; i++) {
            std::string who = str(list[i].szID);
            bool known = !sessionsOf(who).empty() || g_store.find("GARNEMEX_UCFG_UserInfo", str(list[i].szUserName)) ||
                         g_store.find("GARNEMEX_UCFG_UserInfo", who) || g_store.find("GARNEMEX_PUChannelInfo", who);
            list[i].iListCount = count;
            list[i].bSuccess = known ? 0 : Codes::E_NOTEXIST;
            std::string name = str(list[i].szUserName);
            if (!known || participant(*c, name.empty() ? who : name)) continue;
            list[i].iPID = nextPid();
            Record p = recordOf(PART, list[i]);
            p.as<GARNEMEX_Conf_Participator_Info>()->iStatus = sessionsOf(name.empty() ? who : name).empty() ? ST_INVITED : ST_LEFT;
            parts(*c).push_back(p);
            notifyConf(*c, 140804, &p);
            if (c->as<GARNEMEX_Conf_Info>()->baseInfo.iConfStatus && deviceOnline(who)) {
                parts(*c).back().as<GARNEMEX_Conf_Participator_Info>()->iStatus = ST_JOINED;
                notifyConf(*c, BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_JOIN, &parts(*c).back());
            }
            // an online participator is asked to join when the conference runs
            if (c->as<GARNEMEX_Conf_Info>()->baseInfo.iConfStatus)
                for (void* h : sessionsOf(name.empty() ? who : name))
                    askToJoin(session, h, 140804, idOf(id), name.empty() ? who : name);
        }
        setCount(*c);
        storeSave();
    }
    return reply(session, BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_ADD, idOf(id), list, c ? 0 : Codes::E_NOTEXIST);
}

EXPORT int ManagedLayer_ConfDelParticipator(void*, void* session, const uint8_t* id, GARNEMEX_Conf_Participator_Info* list,
                                            int count) {
    CONF_CALL(session);
    Record* c = confOf(id);
    if (!list || count <= 0) return Codes::E_BADREQUEST;
    int result = c ? 0 : Codes::E_NOTEXIST;
    if (c) {
        auto& v = parts(*c);
        for (int i = 0; i < count; i++)
            for (auto it = v.begin(); it != v.end(); ++it)
                if (str(it->as<GARNEMEX_Conf_Participator_Info>()->szID) == str(list[i].szID) &&
                    it->as<GARNEMEX_Conf_Participator_Info>()->iPID == list[i].iPID) {
                    Record gone = *it;
                    v.erase(it);
                    setCount(*c);
                    removedFrom(*c, gone);
                    break;
                }
        setCount(*c);
        storeSave();
    }
    return reply(session, BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_DEL, idOf(id), list, result);
}

// a participator's settings (alias, media directions, power; or only the volume, or only the alias: a member's own
// change) as given, the rest of it kept
static int modParticipator(void* session, const uint8_t* id, GARNEMEX_Conf_Participator_Info* list, int count, int sub,
                           int notifySub, bool volumeOnly = false, bool aliasOnly = false) {
    CONF_CALL(session);
    Record* c = confOf(id);
    if (!list || count <= 0) return Codes::E_BADREQUEST;
    int result = c ? 0 : Codes::E_NOTEXIST;
    for (int i = 0; c && i < count; i++) {
        std::string name = str(list[i].szUserName);
        Record* p = participant(*c, name.empty() ? str(list[i].szID) : name);
        if (!p) {
            result = Codes::E_NOTEXIST;
            continue;
        }
        auto* pi = p->as<GARNEMEX_Conf_Participator_Info>();
        if (volumeOnly) {
            pi->iVolume = list[i].iVolume;
        } else {
            memcpy(pi->szAliasName, list[i].szAliasName, sizeof pi->szAliasName);
            if (!aliasOnly) {
                pi->iAllowedMediaDir = list[i].iAllowedMediaDir;
                pi->iPower = list[i].iPower;
            }
        }
        notifyConf(*c, notifySub, p);
    }
    if (c) storeSave();
    return reply(session, sub, idOf(id), list, result);
}
EXPORT int ManagedLayer_ConfModParticipator(void*, void* s, const uint8_t* id, GARNEMEX_Conf_Participator_Info* p, int n) {
    return modParticipator(s, id, p, n, BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_MOD,
                           BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_MOD);
}
EXPORT int ManagedLayer_ConfParticipatorModify(void*, void* s, const uint8_t* id, GARNEMEX_Conf_Participator_Info* p) {
    return modParticipator(s, id, p, 1, BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_MOD,
                           BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_MOD, false, true);
}
EXPORT int ManagedLayer_ConfParticipatorVolumeChange(void*, void* s, const uint8_t* id, GARNEMEX_Conf_Participator_Info* p) {
    return modParticipator(s, id, p, 1, BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_MOD_VOLUME,
                           BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_MOD, true);
}

// apply to speak (1) or stop speaking (0): the speaker's media directions get or lose audio sending
EXPORT int ManagedLayer_ConfParticipatorApplySpeak(void*, void* session, const uint8_t* id,
                                                  GARNEMEX_Conf_Participator_Info* info, int apply) {
    CONF_CALL(session);
    Record* c = confOf(id);
    Record* p = c ? participant(*c, info ? str(info->szID) : sessionOf(session)->clientId) : nullptr;
    if (c && !p) p = participant(*c, sessionOf(session)->user);
    int result = !c || !p ? Codes::E_NOTEXIST : !c->as<GARNEMEX_Conf_Info>()->baseInfo.iConfStatus ? Codes::E_FAILED : 0;
    if (result == 0) {
        auto* pi = p->as<GARNEMEX_Conf_Participator_Info>();
        pi->iAllowedMediaDir = apply ? (pi->iAllowedMediaDir | BVCUEMediaDir::GARNEMEX_MEDIADIR_AUDIOSEND)
                                      : (pi->iAllowedMediaDir & ~BVCUEMediaDir::GARNEMEX_MEDIADIR_AUDIOSEND);
        storeSave();
        notifyConf(*c, apply ? 140811 : 140812, p);
    }
    return reply(session, apply ? BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_START_SPEECH
                                : BVSDKAdapter::GARNEMEX_METHOD_CONFERENCE_STOP_SPEECH,
                 idOf(id), info, result);
}

// invite a participator to speak (1) or end the invitation (0): the participator is asked by a command
EXPORT int ManagedLayer_ConfParticipatorInviteSpeak(void*, void* session, const uint8_t* id,
                                                   GARNEMEX_Conf_Participator_Info* info, int invite) {
    CONF_CALL(session);
    Record* c = confOf(id);
    Record* p = c && info ? participant(*c, str(info->szID)) : nullptr;
    if (!p) return Codes::E_NOTEXIST;
    auto a = std::make_shared<Arena>();
    void* data = a->put(*p);
    for (void* h : sessionsOf(str(p->as<GARNEMEX_Conf_Participator_Info>()->szUserName)))
        commandTo(h, invite ? 140807 : 140808, sessionOf(session)->user, idOf(id), 0, data, 1, a);
    notifyConf(*c, invite ? 140807 : 140808, p, session);
    return 0;
}

// invite users to join (140817 in the code) or shift them out of a conference
EXPORT int ManagedLayer_InviteJionOrShiftOutConf(void* h, void* session, const uint8_t* id,
                                                GARNEMEX_Conf_Participator_Info* info, int method) {
    if (method == 140817) return ManagedLayer_ConfAddParticipator(h, session, id, info, 1);
    return ManagedLayer_ConfDelParticipator(h, session, id, info, 1);
}

// a participator's default conference: kept per target and answered as the POE query
EXPORT int ManagedLayer_SetConfParticipatorDefaultConf(void*, void* session, const uint8_t* target,
                                                      GARNEMEX_Conf_BaseInfo* conf, int set) {
    CONF_CALL(session);
    std::string key = "default/" + idOf(target);
    if (set && conf) g_store.of("GARNEMEX_Conf_BaseInfo")[key] = recordOf("GARNEMEX_Conf_BaseInfo", *conf);
    else g_store.of("GARNEMEX_Conf_BaseInfo").erase(key);
    storeSave();
    opLog(session, BVCUSDK::GARNEMEX_METHOD_CONF_POE_QUERYDEFAULTCONFPARTICIPATOR, idOf(target), 0, 0, "default conference");
    return 0;
}

EXPORT int ManagedLayer_CuGetConfParticipatorDefaultConf(void*, void* session, const uint8_t* target) {
    CONF_CALL(session);
    auto a = std::make_shared<Arena>();
    Answer an;
    an.sub = BVCUSDK::GARNEMEX_METHOD_CONF_POE_QUERYDEFAULTCONFPARTICIPATOR;
    an.target = idOf(target);
    if (Record* r = g_store.find("GARNEMEX_Conf_BaseInfo", "default/" + idOf(target))) {
        an.data = a->put(*r);
        an.count = 1;
    }
    answer(false, session, an, a);
    return 0;
}

// ---- instant messages: to a user, a client or a conference's participators; kept in the history
static int sendIM(void* session, const char* target, int index, GARNEMEX_IM_Msg* msgs, int count, void* userData) {
    CONF_CALL(session);
    if (!target || !msgs || count <= 0) return Codes::E_BADREQUEST;
    Session* me_ = sessionOf(session);
    std::string to = target;
    auto a = std::make_shared<Arena>();
    std::vector<Record> list;
    for (int i = 0; i < count; i++) {
        Record m = recordOf("GARNEMEX_IM_Msg", msgs[i]);
        auto* im = m.as<GARNEMEX_IM_Msg>();
        if (!im->msgSendTime.iYear) im->msgSendTime = wallTime(nowSec(), false);
        list.push_back(m);
    }
    std::vector<void*> dest;
    Record* conf = g_store.find(CONF, to);
    if (conf) {
        for (Record& p : parts(*conf))
            for (void* h : sessionsOf(str(p.as<GARNEMEX_Conf_Participator_Info>()->szUserName)))
                if (h != session) dest.push_back(h);
    } else {
        dest = sessionsOf(to);
    }
    for (int i = 0; i < count; i++) {
        // the server's message id: the number of its history record
        std::string k = nextKey("GARNEMEX_Search_IMMsg");
        list[i].as<GARNEMEX_IM_Msg>()->iMsgID = atoi(k.c_str());
        Record h = blank("GARNEMEX_Search_IMMsg");
        setField(h, "szSendUserID", me_->user);
        setField(h, "szSendDevID", me_->clientId);
        if (conf) setField(h, "szConfID", to);
        else setField(h, "szRecvUserID", to);
        h.as<GARNEMEX_Search_IMMsg>()->iHasBeenRecv = dest.empty() ? 0 : 1;
        h.as<GARNEMEX_Search_IMMsg>()->iCombMsgOrder = i;
        h.as<GARNEMEX_Search_IMMsg>()->stMsg = *list[i].as<GARNEMEX_IM_Msg>();
        g_store.of("GARNEMEX_Search_IMMsg")[k] = h;
    }
    storeSave();
    void* arr = a->putArray(list, "GARNEMEX_IM_Msg");
    for (void* h : dest)
        notifySessions(h, BVSDKAdapter::GARNEMEX_METHOD_IM_SEND_MSG, me_->clientId, me_->applier, to, index, arr, count, a);
    // the sender's result carries the messages (stContent) and its own message id (pUserData)
    Answer an;
    an.sub = BVSDKAdapter::GARNEMEX_METHOD_IM_SEND_MSG;
    an.target = to;
    an.index = index;
    an.userData = userData;
    an.data = arr;
    an.count = count;
    answer(true, session, an, a);
    return 0;
}
EXPORT int ManagedLayer_SendIMMessage(void*, void* session, const char* target, int index, GARNEMEX_IM_Msg* msg,
                                      void* userData) {
    return sendIM(session, target, index, msg, 1, userData);
}
EXPORT int ManagedLayer_SendIMMessage_Combination(void*, void* session, const char* target, int index,
                                                  GARNEMEX_IM_Msg* msgs, int count, void* userData) {
    return sendIM(session, target, index, msgs, count, userData);
}

// ---- voice calls between users (CUCHAT requests): each is kept from the request until it ends (a hang-up, a refusal,
// the dialog between the two closing); then both parties get a call record message (kept in the IM history) and an
// answered call leaves its recording on the recorder (silence, 16000 bytes a second)
namespace {
struct Call {
    std::string caller, callee, callId;
    int64_t answeredMs = 0;
    void* dialog = nullptr;
};
std::vector<Call> g_calls;

std::vector<Call>::iterator callOf(const std::string& a, const std::string& b) {
    for (auto it = g_calls.begin(); it != g_calls.end(); ++it)
        if ((it->caller == a && it->callee == b) || (it->caller == b && it->callee == a)) return it;
    return g_calls.end();
}

Session* clientOf(const std::string& user) {
    for (auto& s : g_sessions)
        if (s.second.online && s.second.user == user) return &s.second;
    return nullptr;
}

// state when not answered: 2 the caller hung up, 4 the callee refused
void endCall(std::vector<Call>::iterator it, int state) {
    Call c = *it;
    g_calls.erase(it);
    int64_t now = nowSec();
    int secs = c.answeredMs ? (int)std::max<int64_t>(1, (nowMs() - c.answeredMs) / 1000) : 0;
    std::string k = nextKey("GARNEMEX_Search_IMMsg");
    Record m = blank("GARNEMEX_IM_Msg");
    auto* im = m.as<GARNEMEX_IM_Msg>();
    im->msgType = GARNEMEX_IM_TYPE::GARNEMEX_IM_TYPE_CALL_AUDIO;
    im->iMsgID = atoi(k.c_str());
    im->msgSendTime = wallTime(now, false);
    auto* call = (GARNEMEX_IM_AV_Call*)im->stMsg;
    copyStr(call->szApplyerUserID, c.caller);
    copyStr(call->szCallID, c.callId);
    call->iState = c.answeredMs ? 0 : state;
    call->iDuration = secs;
    Record h = blank("GARNEMEX_Search_IMMsg");
    setField(h, "szSendUserID", c.caller);
    setField(h, "szRecvUserID", c.callee);
    h.as<GARNEMEX_Search_IMMsg>()->iHasBeenRecv = 1;
    h.as<GARNEMEX_Search_IMMsg>()->stMsg = *im;
    g_store.of("GARNEMEX_Search_IMMsg")[k] = h;
    // each party hears of it from the other party's client
    auto a = std::make_shared<Arena>();
    void* data = a->put(m);
    for (int i = 0; i < 2; i++) {
        std::string to = i ? c.callee : c.caller;
        Session* from = clientOf(i ? c.caller : c.callee);
        for (void* s : sessionsOf(to))
            notifySessions(s, BVSDKAdapter::GARNEMEX_METHOD_IM_SEND_MSG, from ? from->clientId : "", from ? from->applier : 0,
                           to, 0, data, 1, a);
    }
    if (secs) {
        Record r = blank("GARNEMEX_Search_FileInfo");
        auto* fi = r.as<GARNEMEX_Search_FileInfo>();
        fi->iRecordType = 1;
        fi->iFileType = GARNEMEX_STORAGE_FILE_TYPE::GARNEMEX_STORAGE_FILE_TYPE_RECORD;
        fi->iFileSize = 16000u * secs;
        fi->iTimeBegin = fi->iTimeRecord = c.answeredMs / 1000;
        fi->iTimeEnd = now;
        copyStr(fi->szFilePath, "/voiceCall/" + c.callId + ".aac");
        copyStr(fi->szDesc1, c.callId);
        copyStr(fi->szDesc2, c.caller);
        copyStr(fi->szSourceID, "NRU_0001");
        int n = 0;
        for (auto& x : g_store.of("GARNEMEX_Search_FileInfo"))
            if (x.first.rfind("NRU_0001/", 0) == 0) n++;
        g_store.of("GARNEMEX_Search_FileInfo")["NRU_0001/" + std::to_string(n + 1)] = r;
        std::string file = userRemote() + "NRU_0001" + str(fi->szFilePath);
        mkdirsFor(file);
        if (FILE* f = fopen(file.c_str(), "wb")) {
            std::vector<char> zeros(fi->iFileSize);
            fwrite(zeros.data(), 1, zeros.size(), f);
            fclose(f);
        }
    }
    storeSave();
}
}  // namespace

// a call request (audio) starts a call between the two users, a hang-up (no direction) ends theirs
void callRequest(void* session, const std::string& otherUser, const GARNEMEX_PUCFG_OpenDialog& d) {
    if (d.iType != BVSDKAdapter::GARNEMEX_PUCFG_DIALOG_TYPE_CUCHAT) return;
    std::string me = sessionOf(session)->user;
    auto it = callOf(me, otherUser);
    if (d.iAVStreamDir && it == g_calls.end()) g_calls.push_back({me, otherUser, str(d.szCallID)});
    else if (!d.iAVStreamDir && it != g_calls.end()) endCall(it, it->caller == me ? 2 : 4);
}

// the callee answered the request with a failure
void callRefused(const Record& request) {
    auto* d = request.as<GARNEMEX_PUCFG_OpenDialog>();
    auto it = callOf(str(d->szApplyerUserID), str(d->szApplyeeUserID));
    if (it != g_calls.end() && !it->answeredMs) endCall(it, 4);
}

// a dialog opens between the two parties' clients: the call is answered
void callAnswered(void* session, const std::string& clientId, void* dialog) {
    std::string me = sessionOf(session)->user;
    for (Call& c : g_calls) {
        std::string other = c.caller == me ? c.callee : c.callee == me ? c.caller : "";
        if (c.answeredMs || other.empty()) continue;
        for (auto& s : g_sessions)
            if (s.second.online && s.second.user == other && s.second.clientId == clientId) {
                c.answeredMs = nowMs();
                c.dialog = dialog;
                return;
            }
    }
}

void callClosed(void* dialog) {
    for (auto it = g_calls.begin(); it != g_calls.end(); ++it)
        if (it->dialog == dialog) return endCall(it, 0);
}
