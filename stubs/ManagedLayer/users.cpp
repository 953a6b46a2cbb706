// Stand-in for ManagedLayer.dll: the CMS server's users and groups (with their rights over devices), the users
// online, kick-out, invitations between online users and password changes. A change goes to the caller as a
// control result and to the other logged-in clients as a notification.
#include "ml.h"

static const char* USER = "GARNEMEX_UCFG_UserInfo";
static const char* GROUP = "GARNEMEX_UCFG_UserGroupInfo";

static Answer base(int sub, const std::string& target, int index, void* userData) {
    Answer an;
    an.sub = sub;
    an.target = target;
    an.index = index;
    an.userData = userData;
    return an;
}

// ---- lists and infos
EXPORT int ManagedLayer_CuGetGroupList(void*, void* session, int flag) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    auto a = std::make_shared<Arena>();
    std::vector<Record> v;
    for (auto& g : g_store.of(GROUP)) {
        Record r = blank("GARNEMEX_UCFG_UserGroup");
        auto* d = r.as<GARNEMEX_UCFG_UserGroup>();
        auto* s = g.second.as<GARNEMEX_UCFG_UserGroupInfo>();
        copyStr(d->sId, str(s->sId));
        copyStr(d->sName, str(s->sName));
        copyStr(d->sParentId, str(s->sParentId));
        copyStr(d->sAbbreviation, str(s->sAbbreviation));
        v.push_back(r);
    }
    Answer an = base(BVCUSDK::GARNEMEX_METHOD_USER_UCFG_GROUPLIST_GET, serverId(), flag, nullptr);
    an.data = v.empty() ? nullptr : a->putArray(v, "GARNEMEX_UCFG_UserGroup");
    an.count = (int)v.size();
    answer(false, session, an, a);
    return 0;
}

EXPORT int ManagedLayer_CuGetGroupInfo(void*, void* session, GARNEMEX_UCFG_UserGroup* g) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    if (!g) return Codes::E_BADREQUEST;
    auto a = std::make_shared<Arena>();
    Answer an = base(BVCUSDK::GARNEMEX_METHOD_USER_UCFG_GROUPINFO_GET, str(g->sId), 0, g);
    if (Record* r = g_store.find(GROUP, str(g->sId))) {
        an.data = a->put(*r);
        an.count = 1;
    } else {
        an.result = Codes::E_NOTEXIST;
    }
    answer(false, session, an, a);
    return 0;
}

static int userList(void* session, int flag) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    auto a = std::make_shared<Arena>();
    std::vector<Record> v;
    for (auto& u : g_store.of(USER)) {
        Record r = blank("GARNEMEX_UCFG_User");
        auto* d = r.as<GARNEMEX_UCFG_User>();
        auto* s = u.second.as<GARNEMEX_UCFG_UserInfo>();
        copyStr(d->sId, str(s->sId));
        copyStr(d->sName, str(s->sName));
        copyStr(d->sGroupId, str(s->sGroupId));
        v.push_back(r);
    }
    Answer an = base(BVCUSDK::GARNEMEX_METHOD_USER_UCFG_USERLIST_GET, serverId(), flag, nullptr);
    an.data = v.empty() ? nullptr : a->putArray(v, "GARNEMEX_UCFG_User");
    an.count = (int)v.size();
    answer(false, session, an, a);
    return 0;
}
EXPORT int ManagedLayer_CuGetUserList(void*, void* session, int flag) { return userList(session, flag); }
EXPORT int ManagedLayer_CuGetUserListAll(void*, void* session, int flag) { return userList(session, flag); }

static int userInfo(void* session, GARNEMEX_UCFG_User* u, void* userData) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    if (!u) return Codes::E_BADREQUEST;
    auto a = std::make_shared<Arena>();
    Answer an = base(BVCUSDK::GARNEMEX_METHOD_USER_UCFG_USERINFO_GET, str(u->sId), 0, userData);
    if (Record* r = g_store.find(USER, str(u->sId))) {
        an.data = a->put(*r);
        an.count = 1;
    }
    answer(false, session, an, a);
    return 0;
}
EXPORT int ManagedLayer_CuGetUserInfo(void*, void* s, GARNEMEX_UCFG_User* u) { return userInfo(s, u, nullptr); }
EXPORT int ManagedLayer_CuGetUserInfoV2(void*, void* s, GARNEMEX_UCFG_User* u, void* userData) {
    return userInfo(s, u, userData);
}

// ---- online users: the sessions logged in to this server
static Record onlineOf(void* h, const Session& s) {
    Record r = blank("GARNEMEX_UCFG_User_Online");
    auto* o = r.as<GARNEMEX_UCFG_User_Online>();
    copyStr(o->sUserId, s.user);
    copyStr(o->szDevID, s.clientId);
    copyStr(o->szAddr, "127.0.0.1");
    o->iApplierID = s.applier;
    o->iStatus = GARNEMEX_UserStatus::GARNEMEX_USRSTA_ONLINE;
    o->OnlineTime = wallTime(s.loginMs / 1000, false);
    (void)h;
    return r;
}

EXPORT int ManagedLayer_CuGetOnlineUserList(void*, void* session) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    auto a = std::make_shared<Arena>();
    std::vector<Record> v;
    for (auto& s : g_sessions)
        if (s.second.online) v.push_back(onlineOf(s.first, s.second));
    Answer an = base(BVCUSDK::GARNEMEX_METHOD_USER_UCFG_ONLINELIST_GET, serverId(), 0, nullptr);
    an.data = v.empty() ? nullptr : a->putArray(v, "GARNEMEX_UCFG_User_Online");
    an.count = (int)v.size();
    answer(false, session, an, a);
    return 0;
}

// the online state of one user (by device id and applier), with the dialogs it has open
int dialogsOfSession(void* session, GARNEMEX_UCFG_User_OnlineInfo* info);

EXPORT int ManagedLayer_GetUserOnlineInfo(void*, void* session, GARNEMEX_UCFG_User_Online* q, void* userData) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    if (!q) return Codes::E_BADREQUEST;
    auto a = std::make_shared<Arena>();
    Answer an = base(BVCUSDK::GARNEMEX_METHOD_USER_UCFG_ONLINEINFO_GET, str(q->szDevID), q->iApplierID, userData);
    auto* info = a->make<GARNEMEX_UCFG_User_OnlineInfo>();
    info->BaseInfo = *q;
    info->BaseInfo.iStatus = 0;
    for (auto& s : g_sessions)
        if (s.second.online && (s.second.clientId == str(q->szDevID) || s.second.user == str(q->sUserId)) &&
            (!q->iApplierID || q->iApplierID == s.second.applier)) {
            info->BaseInfo = *onlineOf(s.first, s.second).as<GARNEMEX_UCFG_User_Online>();
            dialogsOfSession(s.first, info);
            break;
        }
    an.data = info;
    an.count = 1;
    answer(false, session, an, a);
    return 0;
}

// ---- add / modify / delete users and groups
static void notifyOthers(void* session, int sub, const std::string& id, const Record& r, ArenaP a) {
    void* p = a->put(r);
    for (auto& s : g_sessions)
        if (s.first != session) notifySessions(s.first, sub, serverId(), 0, id, 0, p, 1, a);
}

static int userChange(void* session, void* data, int sub) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    if (!data) return Codes::E_BADREQUEST;
    bool del = sub == BVSDKAdapter::GARNEMEX_METHOD_USER_DEL, add = sub == BVSDKAdapter::GARNEMEX_METHOD_USER_ADD;
    Record r = fromNative(del ? "GARNEMEX_UCFG_User" : USER, data);
    std::string id = del ? str(r.as<GARNEMEX_UCFG_User>()->sId) : str(r.as<GARNEMEX_UCFG_UserInfo>()->sId);
    auto a = std::make_shared<Arena>();
    Answer an = base(sub, id, 0, data);
    Table& t = g_store.of(USER);
    if (id.empty()) an.result = Codes::E_BADREQUEST;
    else if (add && t.count(id)) an.result = Codes::E_ALREADYEXIST;
    else if (!add && !t.count(id)) an.result = Codes::E_NOTEXIST;
    else if (!del && !g_store.find(GROUP, str(r.as<GARNEMEX_UCFG_UserInfo>()->sGroupId))) an.result = Codes::E_NOTEXIST;
    if (an.result == 0) {
        if (del) {
            t.erase(id);
            for (auto& s : g_sessions)
                if (s.second.online && s.second.user == id) dropSession(s.first, Codes::E_DISCONNECTED);
        } else {
            auto* u = r.as<GARNEMEX_UCFG_UserInfo>();
            // a modify without a new password keeps the old one
            if (!add && !u->bSetPasswd) copyStr(u->sPasswd, str(t[id].as<GARNEMEX_UCFG_UserInfo>()->sPasswd));
            if (add) copyStr(u->sAllocateId, sessionOf(session)->user);
            copyStr(u->sServerId, serverId());
            t[id] = r;
        }
        storeSave();
        notifyOthers(session, sub, id, r, a);
    }
    opLog(session, sub, id, 0, an.result, del ? "delete user" : add ? "add user" : "modify user");
    answer(true, session, an, a);
    return 0;
}
EXPORT int ManagedLayer_CuAddUserInfo(void*, void* s, void* d) { return userChange(s, d, BVSDKAdapter::GARNEMEX_METHOD_USER_ADD); }
EXPORT int ManagedLayer_CuModUserInfo(void*, void* s, void* d) { return userChange(s, d, BVSDKAdapter::GARNEMEX_METHOD_USER_MODIFY); }
EXPORT int ManagedLayer_CuDelUserInfo(void*, void* s, void* d) { return userChange(s, d, BVSDKAdapter::GARNEMEX_METHOD_USER_DEL); }

static int groupChange(void* session, void* data, int sub) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    if (!data) return Codes::E_BADREQUEST;
    bool del = sub == BVSDKAdapter::GARNEMEX_METHOD_USER_GROUP_DEL, add = sub == BVSDKAdapter::GARNEMEX_METHOD_USER_GROUP_ADD;
    Record r = fromNative(del ? "GARNEMEX_UCFG_UserGroup" : GROUP, data);
    std::string id = del ? str(r.as<GARNEMEX_UCFG_UserGroup>()->sId) : str(r.as<GARNEMEX_UCFG_UserGroupInfo>()->sId);
    auto a = std::make_shared<Arena>();
    Answer an = base(sub, id, 0, data);
    Table& t = g_store.of(GROUP);
    if (id.empty()) an.result = Codes::E_BADREQUEST;
    else if (add && t.count(id)) an.result = Codes::E_ALREADYEXIST;
    else if (!add && !t.count(id)) an.result = Codes::E_NOTEXIST;
    if (del && an.result == 0) {
        // a group that still holds users or groups stays
        for (auto& u : g_store.of(USER))
            if (str(u.second.as<GARNEMEX_UCFG_UserInfo>()->sGroupId) == id) an.result = Codes::E_FAILED;
        for (auto& g : t)
            if (str(g.second.as<GARNEMEX_UCFG_UserGroupInfo>()->sParentId) == id) an.result = Codes::E_FAILED;
    }
    if (an.result == 0) {
        if (del) t.erase(id);
        else t[id] = r;
        storeSave();
        notifyOthers(session, sub, id, r, a);
    }
    opLog(session, sub, id, 0, an.result, del ? "delete group" : add ? "add group" : "modify group");
    answer(true, session, an, a);
    return 0;
}
EXPORT int ManagedLayer_CuAddGroupInfo(void*, void* s, void* d) { return groupChange(s, d, BVSDKAdapter::GARNEMEX_METHOD_USER_GROUP_ADD); }
EXPORT int ManagedLayer_CuModGroupInfo(void*, void* s, void* d) { return groupChange(s, d, BVSDKAdapter::GARNEMEX_METHOD_USER_GROUP_MODIFY); }
EXPORT int ManagedLayer_CuDelGroupInfo(void*, void* s, void* d) { return groupChange(s, d, BVSDKAdapter::GARNEMEX_METHOD_USER_GROUP_DEL); }

// a password change needs the old password
EXPORT int ManagedLayer_ModfiyUserPassword(void*, void* session, GARNEMEX_UCFG_ModPasswd* p) {
    LOCK;
    if (!sessionOf(session)) return Codes::E_NOTEXIST;
    if (!p) return Codes::E_BADREQUEST;
    auto a = std::make_shared<Arena>();
    Answer an = base(BVSDKAdapter::GARNEMEX_METHOD_USER_CONFIG, str(p->sId), 0, p);
    Record* u = g_store.find(USER, str(p->sId));
    if (!u) an.result = Codes::E_NOTEXIST;
    else if (str(u->as<GARNEMEX_UCFG_UserInfo>()->sPasswd) != str(p->sPassword)) an.result = Codes::E_AUTHORIZE_FAILED;
    else {
        copyStr(u->as<GARNEMEX_UCFG_UserInfo>()->sPasswd, str(p->sNewPassword));
        storeSave();
    }
    opLog(session, an.sub, an.target, 0, an.result, "password");
    answer(true, session, an, a);
    return 0;
}

// ---- kick-out and invitations between online users
EXPORT int ManagedLayer_KickOutUser(void*, void* session, GARNEMEX_UCFG_Kickout* k) {
    LOCK;
    Session* me = sessionOf(session);
    if (!me) return Codes::E_NOTEXIST;
    if (!k) return Codes::E_BADREQUEST;
    std::string target = str(k->szSourceId);
    auto a = std::make_shared<Arena>();
    Answer an = base(139271, target, 0, k);
    an.result = Codes::E_NOTEXIST;
    for (auto& s : g_sessions) {
        if (!s.second.online || s.first == session || (s.second.user != target && s.second.clientId != target)) continue;
        auto* kick = a->make<GARNEMEX_UCFG_Kickout>("GARNEMEX_UCFG_Kickout");
        *kick = *k;
        copyStr(kick->szSourceId, me->user);
        copyStr(kick->sAddr, "127.0.0.1");
        commandTo(s.first, 139271, me->user, target, 0, kick, 1, a);
        dropSession(s.first, Codes::E_DISCONNECTED);
        an.result = 0;
    }
    opLog(session, 139271, target, 0, an.result, "kick out");
    answer(true, session, an, a);
    return 0;
}

// commands the server forwarded to a client, waiting for its answer (CuAfterCuCommand): token -> origin
struct Pending {
    void* origin;
    int sub;   // of the control result to the origin
    std::string target;
    void* userData;
    Record request;
    std::function<void(int result)> done;   // instead of a control result: what the answer changes on the server
};
static std::map<void*, Pending> g_pending;

void* forwardCommand(void* origin, void* to, int sub, const std::string& source, const std::string& target,
                     const Record& request, void* userData, int answerSub, std::function<void(int result)> done,
                     int timeOut) {
    Session* s = sessionOf(to);
    if (!s || (!s->onCommand && !s->pid)) return nullptr;
    void* token = newHandle();
    g_pending[token] = {origin, answerSub ? answerSub : sub, target, userData, request, done};
    auto a = std::make_shared<Arena>();
    auto* cmd = a->make<GARNEMEX_Command>();
    cmd->iSize = sizeof(GARNEMEX_Command);
    cmd->iMethod = GARNEMEXCmdMainMthod::GARNEMEX_METHOD_CONTROL;
    cmd->iSubMethod = sub;
    copyStr(cmd->szSourceID, source);
    cmd->iSourceID = sessionOf(origin) ? sessionOf(origin)->applier : 0;
    copyStr(cmd->szTargetID, target);
    cmd->stMsgContent.pData = a->put(request);
    cmd->stMsgContent.iDataCount = 1;
    cmd->iTimeOut = timeOut;
    cmd->pUserData = token;
    CuOnCommandFn cb = s->onCommand;
    if (s->pid) mailSend(to, "command", token, origin, fromNative("GARNEMEX_Command", cmd), {request});
    else post([=] { cb(cmd); (void)a; });
    return token;
}

// the client's answer to a forwarded command goes back to whom it came from, as its control result
EXPORT int ManagedLayer_CuAfterCuCommand(void*, void*, GARNEMEX_Command* cmd, GARNEMEX_Event_SessionCmd* result) {
    LOCK;
    if (!cmd) return Codes::E_BADREQUEST;
    auto it = g_pending.find(cmd->pUserData);
    if (it == g_pending.end()) return 0;
    Pending p = it->second;
    g_pending.erase(it);
    if ((uintptr_t)p.origin >> 32) {   // forwarded for another program's session: the answer goes back there
        std::vector<Record> content;
        if (result) content = fromNativeArray(p.request.type, result->stContent.pData, result->stContent.iDataCount);
        mailSend(p.origin, "after", p.userData, nullptr,
                 result ? recordOf("GARNEMEX_Event_SessionCmd", *result) : blank("GARNEMEX_Event_SessionCmd"), content);
        return 0;
    }
    if (p.done) {
        p.done(result ? result->iResult : 0);
        return 0;
    }
    if (p.sub == BVSDKAdapter::GARNEMEX_METHOD_RECORD_SET_ALERT_OUT_HANDLE && result && result->iResult < 0)
        callRefused(p.request);
    if (!sessionOf(p.origin)) return 0;
    auto a = std::make_shared<Arena>();
    Answer an = base(p.sub, p.target, 0, p.userData);
    an.reqData = a->put(p.request);
    an.reqCount = 1;
    // the answer's data, or else the request, comes back as the result's content
    an.data = an.reqData;
    an.count = 1;
    if (result) {
        an.result = result->iResult;
        if (result->stContent.pData && result->stContent.iDataCount > 0) {
            an.data = a->putArray(fromNativeArray(p.request.type, result->stContent.pData, result->stContent.iDataCount),
                                  p.request.type);
            an.count = result->stContent.iDataCount;
        }
    }
    answer(true, p.origin, an, a);
    return 0;
}

// an invitation to open a dialog with another online user: forwarded to that user, who answers
EXPORT int ManagedLayer_InviteOnlineUser(void*, void* session, GARNEMEX_PUCFG_OpenDialog* d) {
    LOCK;
    Session* me = sessionOf(session);
    if (!me) return Codes::E_NOTEXIST;
    if (!d) return Codes::E_BADREQUEST;
    std::string target = str(d->szApplyeeUserID);
    for (auto& s : g_sessions)
        if (s.second.online && s.first != session && (s.second.user == target || s.second.clientId == target)) {
            forwardCommand(session, s.first, 131084, me->clientId, target, recordOf("GARNEMEX_PUCFG_OpenDialog", *d), d);
            opLog(session, 131084, target, 0, 0, "invite");
            return 0;
        }
    auto a = std::make_shared<Arena>();
    Answer an = base(131084, target, 0, d);
    an.reqData = d;
    an.reqCount = 1;
    an.result = Codes::E_NOTEXIST;
    answer(true, session, an, a);
    return 0;
}

// comparison of two users (LOG_CMPUSERINFO): how the caller ranks against the other, by group depth
EXPORT int ManagedLayer_GetUserCmpResult(void*, void* session, GARNEMEX_UCFG_User_Comparison* c, void* userData) {
    LOCK;
    Session* me = sessionOf(session);
    if (!me) return Codes::E_NOTEXIST;
    if (!c) return Codes::E_BADREQUEST;
    auto a = std::make_shared<Arena>();
    Answer an = base(BVCUSDK::GARNEMEX_METHOD_LOG_CMPUSERINFO, str(c->szUserIdA), 0, userData);
    Record* ua = g_store.find(USER, str(c->szUserIdA));
    Record* ub = g_store.find(USER, me->user);
    if (!ua || !ub) {
        an.result = Codes::E_NOTEXIST;
    } else {
        auto* res = a->make<GARNEMEX_UCFG_User_CmpResult>();
        // fewer group levels above a user rank it higher
        auto level = [](Record* u) {
            int depth = 0;
            std::string g = str(u->as<GARNEMEX_UCFG_UserInfo>()->sGroupId);
            while (Record* r = g_store.find(GROUP, g)) {
                depth++;
                g = str(r->as<GARNEMEX_UCFG_UserGroupInfo>()->sParentId);
                if (depth > 64) break;
            }
            return depth;
        };
        res->iLevel = level(ub) - level(ua);
        an.data = res;
        an.count = 1;
    }
    answer(false, session, an, a);
    return 0;
}

// a dialog request (e.g. a voice call) to another user (account, and applier id unless 0): forwarded as the
// open-dialog command; the callee's answer comes back to the caller as the control result
// RECORD_SET_ALERT_OUT_HANDLE with the caller's user data
EXPORT int ManagedLayer_CuSendOpenDialogCmd(void*, void* session, const uint8_t* targetUser, int targetIndex,
                                            GARNEMEX_PUCFG_OpenDialog* d, void* userData) {
    LOCK;
    Session* me = sessionOf(session);
    if (!me) return Codes::E_NOTEXIST;
    if (!d) return Codes::E_BADREQUEST;
    std::string target = idOf(targetUser);
    for (auto& s : g_sessions)
        if (s.second.online && s.first != session && (s.second.user == target || s.second.clientId == target) &&
            (!targetIndex || s.second.applier == targetIndex)) {
            callRequest(session, s.second.user, *d);
            forwardCommand(session, s.first, 131084, me->clientId, target, recordOf("GARNEMEX_PUCFG_OpenDialog", *d), userData,
                           BVSDKAdapter::GARNEMEX_METHOD_RECORD_SET_ALERT_OUT_HANDLE);
            opLog(session, 131084, target, targetIndex, 0, "dialog request");
            return 0;
        }
    auto a = std::make_shared<Arena>();
    Answer an = base(BVSDKAdapter::GARNEMEX_METHOD_RECORD_SET_ALERT_OUT_HANDLE, target, targetIndex, userData);
    an.result = Codes::E_NOTEXIST;
    answer(true, session, an, a);
    return 0;
}
