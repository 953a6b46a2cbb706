// Stand-in for ManagedLayer.dll: the CMS server's state (records by type and key), read from the data file
// (server.ini in this folder, or the user's copy of it when present) and written to the user's copy on every change;
// the stand-in's own thread, which runs the answers; small helpers.
#include "ml.h"
#include <chrono>
#include <condition_variable>
#include <cstdio>
#include <cstdlib>
#include <fstream>
#include <sstream>
#include <sys/stat.h>
#include <thread>

std::recursive_mutex g_lock;
Store g_store;

Record* Store::find(const std::string& type, const std::string& key) {
    auto t = types.find(type);
    if (t == types.end()) return nullptr;
    auto r = t->second.find(key);
    return r == t->second.end() ? nullptr : &r->second;
}

static std::string userCopy() {
    const char* x = getenv("XDG_DATA_HOME");
    std::string dir = x && *x ? x : std::string(getenv("HOME") ? getenv("HOME") : "/tmp") + "/.local/share";
    return dir + "/ManagedLayer/server.ini";
}

static void mkdirs(const std::string& file) {
    for (size_t i = 1; i < file.size(); i++)
        if (file[i] == '/') mkdir(file.substr(0, i).c_str(), 0755);
}

static bool loadFile(const std::string& path) {
    std::ifstream in(path);
    if (!in) return false;
    g_store.types.clear();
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
            Table& t = g_store.of(type);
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
    return true;
}

void storeLoad() {
    if (!loadFile(userCopy())) loadFile(DATA_FILE);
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
}

std::string nextKey(const std::string& type) {
    long n = 0;
    for (auto& r : g_store.of(type)) n = std::max(n, atol(r.first.c_str()));
    char b[32];
    snprintf(b, sizeof b, "%06ld", n + 1);
    return b;
}

// ---- the stand-in's thread
namespace {
struct Job { std::chrono::steady_clock::time_point at; long seq; std::function<void()> f; };
std::mutex qm;
std::condition_variable qc;
std::vector<Job> queue;
std::thread worker;
bool stopping = false;
long seqNo = 0;

void run() {
    std::unique_lock<std::mutex> l(qm);
    while (!stopping) {
        if (queue.empty()) {
            qc.wait(l);
            continue;
        }
        auto first = queue.begin();
        for (auto it = queue.begin(); it != queue.end(); ++it)
            if (it->at < first->at || (it->at == first->at && it->seq < first->seq)) first = it;
        if (first->at > std::chrono::steady_clock::now()) {
            qc.wait_until(l, first->at);
            continue;
        }
        std::function<void()> f = std::move(first->f);
        queue.erase(first);
        l.unlock();
        { std::lock_guard<std::recursive_mutex> g(g_lock); }   // the export that queued it has returned
        f();
        l.lock();
    }
}
}  // namespace

void post(std::function<void()> f, int delayMs) {
    std::lock_guard<std::mutex> l(qm);
    if (!worker.joinable()) {
        stopping = false;
        worker = std::thread(run);
    }
    queue.push_back({std::chrono::steady_clock::now() + std::chrono::milliseconds(5 + delayMs), seqNo++, std::move(f)});
    qc.notify_one();
}

void workerStop() {
    {
        std::lock_guard<std::mutex> l(qm);
        stopping = true;
        queue.clear();
        qc.notify_one();
    }
    if (worker.joinable() && worker.get_id() != std::this_thread::get_id()) worker.join();
    else if (worker.joinable()) worker.detach();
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
