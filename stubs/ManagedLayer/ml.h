// Stand-in for ManagedLayer.dll, the native client SDK, and the CMS server behind it: shared declarations.
// The server's state is a store of records (one SDK struct each, with the arrays its pointers lead to), loaded
// from the data file and written back to the user's copy on every change; every program that uses the stand-in
// shares that copy (read again, under a file lock, when another program wrote it) and has a mailbox beside it, through
// which the others reach its sessions. Answers go through the callbacks the code registered, from the stand-in's own
// thread, after the call returns.
#pragma once
#include <cstdint>
#include <cstring>
#include <functional>
#include <iosfwd>
#include <map>
#include <memory>
#include <mutex>
#include <string>
#include <vector>
#include "garnemex.h"
#include "codes.h"

#define EXPORT extern "C" __attribute__((visibility("default")))

// ---- records: one struct value plus the arrays its pointer fields lead to
struct Record {
    std::string type;                                   // struct name ("" = a C string, bytes with NUL)
    std::vector<uint8_t> bytes;
    std::map<std::string, std::vector<Record>> kids;    // pointer field path -> pointed array
    template <class T> T* as() { return reinterpret_cast<T*>(bytes.data()); }
    template <class T> const T* as() const { return reinterpret_cast<const T*>(bytes.data()); }
};

const StructDesc* structDesc(const std::string& type);
Record blank(const std::string& type);
Record fromNative(const std::string& type, const void* p);
std::vector<Record> fromNativeArray(const std::string& type, const void* p, int count);
template <class T> Record recordOf(const char* type, const T& v) { return fromNative(type, &v); }

// memory handed to the code for one answer; freed after the callback returns
struct Arena {
    std::vector<void*> blocks;
    void* alloc(size_t n);
    char* str(const std::string& s);
    void* put(const Record& r);                              // the struct, with its arrays
    void* putArray(const std::vector<Record>& rs, const std::string& type);
    template <class T> T* make(const char* type = nullptr) {   // type: the struct's name, for another program
        T* p = static_cast<T*>(alloc(sizeof(T)));
        if (type) types[p] = type;
        return p;
    }
    std::map<const void*, std::string> types;                // the struct type of what put, putArray and make gave
    ~Arena();
};
using ArenaP = std::shared_ptr<Arena>;

// field access by name ("stUser.szName", "pResource[1].szID")
bool fieldLocate(const std::string& type, const std::string& path, size_t& off, const FieldDesc*& fd);
std::string getField(const Record& r, const std::string& path);
bool setField(Record& r, const std::string& path, const std::string& value);   // false: no such field
void fixCounts(Record& r);

// text form of a record in the data file
void writeRecord(std::string& out, const Record& r);

// ---- the server state
using Table = std::map<std::string, Record>;
struct Store {
    std::map<std::string, Table> types;
    Table& of(const std::string& type) { return types[type]; }
    Record* find(const std::string& type, const std::string& key);
};
extern std::recursive_mutex g_lock;   // held by every export and every answer built (LOCK)
extern Store g_store;
void storeLoad();
void storeSave();
void readRecords(std::istream& in, Store& into, const std::string& name);
std::string dataDir();                // $XDG_DATA_HOME/ManagedLayer/ (or ~/.local/share/ManagedLayer/)
// LOCK: the stand-in's lock and the lock file of every program's state; the state is read again when another program
// wrote it since
struct StoreLock {
    std::lock_guard<std::recursive_mutex> guard;
    StoreLock();
    ~StoreLock();
};
std::string nextKey(const std::string& type);   // "000001", "000002"... for logs and histories

// ---- the stand-in's thread: answers run there, after the export that queued them has returned
void post(std::function<void()> f, int delayMs = 0);
void workerStop();

// ---- helpers
void copyStr(char* dst, size_t n, const std::string& s);
template <size_t N> void copyStr(char (&dst)[N], const std::string& s) { copyStr(dst, N, s); }
std::string str(const char* p, size_t n);
template <size_t N> std::string str(const char (&p)[N]) { return str(p, N); }
std::string idOf(const uint8_t* id);   // the UTF-8 id the code passes as byte[]
int64_t nowMs();

// ---- the callbacks the code registers (its delegates, as plain function pointers)
typedef void (*ServerOnEventFn)(void* session, int eventCode, GARNEMEX_Event_Common* ev);
typedef void (*CuOnCommandFn)(void* pCommand);
typedef void (*ServerNotifyFn)(void* session, void* msgContent);
typedef void (*CmdResultFn)(void* session, void* pCommand, void* pEvent);
typedef void (*ResponseProtobufFn)(int method, int submethod, int customMethod, void* data, int length);
typedef void (*TransferEventFn)(void* hTransfer, void* pUserData, int iEventCode, int iResult);
typedef void (*AfterRenderFn)(void* dialog, int mediaType, int64_t ts);
struct Callbacks {
    ServerNotifyFn notify = nullptr;
    CmdResultFn control = nullptr, query = nullptr;
    ResponseProtobufFn protobuf = nullptr;
    TransferEventFn transfer = nullptr;
    AfterRenderFn afterRender = nullptr;
};
extern Callbacks g_cb;

// ---- the logged-in clients
struct Session {
    std::string user, clientId, userAgent, addr;
    int port = 0, applier = 0;
    int64_t loginMs = 0;
    ServerOnEventFn onEvent = nullptr;
    CuOnCommandFn onCommand = nullptr;
    bool online = false;
    std::string logKey;   // its GARNEMEX_Search_CULoginLog record
    bool announced = false;
    int pid = 0;          // the program that holds it, when not this one (its handle: pid << 32 | the handle there)
};
extern std::map<void*, Session> g_sessions;
void sessionsSync();                    // the sessions of the other programs, as the state has them
void sessionsReap();                    // the sessions of programs that ended without logging out go off line
// the mailboxes: a message to the program that holds session h (kind notify, command, drop, after), read by the
// stand-in's thread of that program (mailReceived)
void mailOpen();
void mailClose();
bool mailAlive(int pid);   // whether that program's mailbox takes messages
void mailSend(void* h, const char* kind, void* token, void* origin, const Record& head, const std::vector<Record>& data);
void mailReceived(const std::string& text);
std::string mailbox(int pid);
Session* sessionOf(void* s);            // the online session of that handle, or null
void* newHandle();                      // a fresh non-zero handle (sessions, dialogs, transfers, maps)
Record& serverInfo();                   // the server's own record (GARNEMEX_SessionInfo)
std::string serverId();
void announceServers(void* session);   // the VTDU and decoder lists, pushed once per session

// ---- answers through the registered callbacks
struct Answer {
    int sub = 0;                        // GARNEMEX_Command.iSubMethod
    std::string target;                 // szTargetID
    int index = 0;                      // iTargetIndex
    void* userData = nullptr;           // pUserData as the caller gave it
    int result = 0, percent = 100;
    void* data = nullptr;               // stContent: the answer's structs
    int count = 0;
    void* reqData = nullptr;            // stMsgContent: the request's structs
    int reqCount = 0;
};
void answer(bool control, void* session, const Answer& a, ArenaP arena);
void notifySessions(void* only, int sub, const std::string& source, int sourceIndex, const std::string& target,
                    int targetIndex, void* data, int count, ArenaP arena);
void commandTo(void* session, int sub, const std::string& source, const std::string& target, int index, void* data,
               int count, ArenaP arena);
void opLog(void* session, int sub, const std::string& target, int index, int result, const std::string& desc);
int64_t nowSec();
GARNEMEX_WallTime wallTime(int64_t sec, bool utc);
Record gpsOf(const std::string& id, int index);   // a device's stored GPS fix, or its position
void dropSession(void* session, int reason);      // the server ends a session (kick-out, user deleted)
// a command to a client that waits for its answer (CuAfterCuCommand), which goes back to the origin's session as
// the control result answerSub (or sub), or to done
void* forwardCommand(void* origin, void* to, int sub, const std::string& source, const std::string& target,
                     const Record& request, void* userData, int answerSub = 0,
                     std::function<void(int result)> done = nullptr, int timeOut = 0);
void devicesStarted();                                  // devices read on line with no time yet: on line now
void runLinkActions(const GARNEMEX_Event_Source& ev);   // the link actions that this event sets off
void confPresence(void* session, bool online);          // a client in or out: its user's conference seats
std::string userRemote();                               // the user's copy of the devices' and recorders' files
void mkdirsFor(const std::string& file);
std::string remoteFile(const std::string& holder, const std::string& path);   // "" = the holder has no such file
// voice calls between users (CUCHAT requests), kept from the request to their end
void callRequest(void* session, const std::string& otherUser, const GARNEMEX_PUCFG_OpenDialog& d);
void callRefused(const Record& request);
void callAnswered(void* session, const std::string& clientId, void* dialog);
void callClosed(void* dialog);

#define LOCK StoreLock lock_
