// Stand-in for ManagedLayer.dll: the CMS server's state (records by type and key), read from the data file
// (server.ini in this folder, or the user's copy of it when present) and written to the user's copy on every change;
// the programs that use the stand-in share the copy: each change is made under a lock file beside it, on the state as
// the last writer left it (LOCK). The stand-in's own thread, which runs the answers; small helpers.
#include "ml.h"
#include <chrono>
#include <condition_variable>
#include <cstdio>
#include <cstdlib>
#include <fcntl.h>
#include <fstream>
#include <sstream>
#include <sys/file.h>
#include <sys/stat.h>
#include <thread>
#include <unistd.h>

std::recursive_mutex g_lock;
Store g_store;

Record* Store::find(const std::string& type, const std::string& key) {
    auto t = types.find(type);
    if (t == types.end()) return nullptr;
    auto r = t->second.find(key);
    return r == t->second.end() ? nullptr : &r->second;
}

std::string dataDir() {
    const char* x = getenv("XDG_DATA_HOME");
    std::string dir = x && *x ? x : std::string(getenv("HOME") ? getenv("HOME") : "/tmp") + "/.local/share";
    return dir + "/ManagedLayer/";
}

static std::string userCopy() { return dataDir() + "server.ini"; }

static void mkdirs(const std::string& file) {
    for (size_t i = 1; i < file.size(); i++)
        if (file[i] == '/') mkdir(file.substr(0, i).c_str(), 0755);
}

void readRecords(std::istream& in, Store& into, const std::string& path) {
    std::string line;
    Record* cur = nullptr;
    std::vector<Record*> all;
    while (std::getline(in, line)) {
        if (!line.empty() && line.back() == '\r') line.pop_back();
        if (line.empty() || line[0] == '#') continue;
        if (line[0] == '[') {
            size_t sp = line.find(' '), end = line.rfind(']');
            if (sp == std::string::npos || end == std::string::npos || end < sp) continue;
            std::string type = line.substr(1, sp - 1), key = line.substr(sp + 1, end - sp - 1);
            cur = nullptr;
            if (!structDesc(type)) {
                fprintf(stderr, "ManagedLayer stand-in: %s: unknown record type %s\n", path.c_str(), type.c_str());
                continue;
            }
            Table& t = into.of(type);
            t[key] = blank(type);
            cur = &t[key];
            all.push_back(cur);
            continue;
        }
        size_t eq = line.find('=');
        if (cur && eq != std::string::npos && !setField(*cur, line.substr(0, eq), line.substr(eq + 1)))
            fprintf(stderr, "ManagedLayer stand-in: %s: %s has no field %s\n", path.c_str(), cur->type.c_str(),
                    line.substr(0, eq).c_str());
    }
    for (Record* r : all) fixCounts(*r);
}

static bool loadFile(const std::string& path) {
    std::ifstream in(path);
    if (!in) return false;
    g_store.types.clear();
    readRecords(in, g_store, path);
    return true;
}

// the user's copy as this program last read or wrote it (no inode: not there)
static struct stat g_seen;
static bool g_loaded;

static bool changed() {
    struct stat st {};
    if (stat(userCopy().c_str(), &st)) st = {};
    return !g_loaded || st.st_ino != g_seen.st_ino || st.st_size != g_seen.st_size ||
           st.st_mtim.tv_sec != g_seen.st_mtim.tv_sec || st.st_mtim.tv_nsec != g_seen.st_mtim.tv_nsec;
}

void storeLoad() {
    if (!loadFile(userCopy())) loadFile(DATA_FILE);
    devicesStarted();
    if (stat(userCopy().c_str(), &g_seen)) g_seen = {};
    g_loaded = true;
    sessionsSync();
}

void storeSave() {
    std::string out = "# State of the CMS server stand-in (stubs/ManagedLayer), written on every change.\n"
                      "# Sections: [<SDK struct> <key>], then field=value lines (fields left out are zero).\n";
    for (auto& t : g_store.types)
        for (auto& r : t.second) {
            out += "\n[" + t.first + " " + r.first + "]\n";
            writeRecord(out, r.second);
        }
    std::string path = userCopy();
    mkdirs(path);
    std::string tmp = path + ".tmp";
    FILE* f = fopen(tmp.c_str(), "w");
    if (!f) return;
    fwrite(out.data(), 1, out.size(), f);
    fclose(f);
    rename(tmp.c_str(), path.c_str());
    if (stat(path.c_str(), &g_seen)) g_seen = {};
}

// the lock file: taken by the outermost LOCK of a thread, with the state read again when another program changed it
static int g_depth, g_lockFd = -1;
static std::string g_lockFile;

StoreLock::StoreLock() : guard(g_lock) {
    if (g_depth++) return;
    std::string file = dataDir() + "server.lock";
    if (file != g_lockFile) {   // another data folder (XDG_DATA_HOME) than before: its own state
        if (g_lockFd >= 0) close(g_lockFd);
        mkdirs(file);
        g_lockFd = open(file.c_str(), O_RDWR | O_CREAT | O_CLOEXEC, 0644);
        g_lockFile = file;
        g_loaded = false;
    }
    if (g_lockFd >= 0) flock(g_lockFd, LOCK_EX);
    if (changed()) storeLoad();
    sessionsReap();
}

StoreLock::~StoreLock() {
    if (--g_depth == 0 && g_lockFd >= 0) flock(g_lockFd, LOCK_UN);
}

std::string nextKey(const std::string& type) {
    long n = 0;
    for (auto& r : g_store.of(type)) n = std::max(n, atol(r.first.c_str()));
    char b[32];
    snprintf(b, sizeof b, "%06ld", n + 1);
    return b;
}

// ---- the stand-in's thread (detached, its state never destroyed: a program may exit without CuRelease)
namespace {
struct Job { std::chrono::steady_clock::time_point at; long seq; std::function<void()> f; };
struct Worker {
    std::mutex m;
    std::condition_variable c;
    std::vector<Job> queue;
    bool running = false, stopping = false;
    long seq = 0;
    std::thread::id id;
};
Worker& W() {
    static Worker* w = new Worker;
    return *w;
}

void run() {
    Worker& w = W();
    std::unique_lock<std::mutex> l(w.m);
    while (!w.stopping) {
        if (w.queue.empty()) {
            w.c.wait(l);
            continue;
        }
        auto first = w.queue.begin();
        for (auto it = w.queue.begin(); it != w.queue.end(); ++it)
            if (it->at < first->at || (it->at == first->at && it->seq < first->seq)) first = it;
        if (first->at > std::chrono::steady_clock::now()) {
            w.c.wait_until(l, first->at);
            continue;
        }
        std::function<void()> f = std::move(first->f);
        w.queue.erase(first);
        l.unlock();
        { std::lock_guard<std::recursive_mutex> g(g_lock); }   // the export that queued it has returned
        f();
        l.lock();
    }
    w.running = false;
    w.c.notify_all();
}
}  // namespace

void post(std::function<void()> f, int delayMs) {
    Worker& w = W();
    std::lock_guard<std::mutex> l(w.m);
    if (!w.running) {
        static bool once = (atexit(workerStop), true);   // stopped before the state is destroyed at exit
        (void)once;
        w.running = true;
        w.stopping = false;
        std::thread t(run);
        w.id = t.get_id();
        t.detach();
    }
    w.queue.push_back({std::chrono::steady_clock::now() + std::chrono::milliseconds(5 + delayMs), w.seq++, std::move(f)});
    w.c.notify_all();
}

void workerStop() {
    mailClose();   // nothing more comes from the other programs
    Worker& w = W();
    std::unique_lock<std::mutex> l(w.m);
    w.stopping = true;
    w.queue.clear();
    w.c.notify_all();
    if (w.running && w.id != std::this_thread::get_id())
        w.c.wait_for(l, std::chrono::seconds(5), [&] { return !w.running; });
}

// ---- helpers
void copyStr(char* dst, size_t n, const std::string& s) {
    memset(dst, 0, n);
    memcpy(dst, s.data(), s.size() < n ? s.size() : n - 1);
}

std::string str(const char* p, size_t n) {
    size_t l = 0;
    while (l < n && p[l]) l++;
    return std::string(p, l);
}

std::string idOf(const uint8_t* id) { return id ? std::string((const char*)id) : ""; }

int64_t nowMs() {
    return std::chrono::duration_cast<std::chrono::milliseconds>(std::chrono::system_clock::now().time_since_epoch())
        .count();
}
