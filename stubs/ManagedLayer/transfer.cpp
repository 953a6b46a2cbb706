// Stand-in for ManagedLayer.dll: file transfers between the local path and the remote side, a folder per device
// or recorder (the user's copy under ~/.local/share/ManagedLayer/remote/<id>/, read also from remote/ in this
// folder). The bytes are copied in steps at the bandwidth limit (default 2 MB/s) so that progress can be polled;
// the transfer callback reports the request accepted, then finished. An upload becomes a file the device holds.
#include "ml.h"
#include <cstdio>
#include <sys/stat.h>

std::string userRemote() {
    const char* x = getenv("XDG_DATA_HOME");
    std::string dir = x && *x ? x : std::string(getenv("HOME") ? getenv("HOME") : "/tmp") + "/.local/share";
    return dir + "/ManagedLayer/remote/";
}

void mkdirsFor(const std::string& file) {
    for (size_t i = 1; i < file.size(); i++)
        if (file[i] == '/') mkdir(file.substr(0, i).c_str(), 0755);
}

namespace {
struct Transfer {
    Record param;                 // GARNEMEX_File_TransferParam as given (its handles apart)
    void* session = nullptr;
    void* userData = nullptr;
    std::string from, to;
    int64_t total = 0, done = 0;
    FILE* in = nullptr;
    FILE* out = nullptr;
    bool finished = false;
    int result = 0;
    std::shared_ptr<Arena> strings;
    void* shown = nullptr;
};
std::map<void*, Transfer> g_transfers;
int g_limitKBs = 0;

std::string sourceRemote() {
    std::string d = DATA_FILE;
    return d.substr(0, d.rfind('/') + 1) + "remote/";
}

std::string slashes(std::string p) {
    for (char& c : p)
        if (c == '\\') c = '/';
    while (!p.empty() && p[0] == '/') p.erase(0, 1);
    return p;
}

bool exists(const std::string& p) {
    struct stat st;
    return stat(p.c_str(), &st) == 0 && S_ISREG(st.st_mode);
}


void fire(void* h, int code, int result) {
    auto it = g_transfers.find(h);
    if (it == g_transfers.end() || !g_cb.transfer) return;
    void* userData = it->second.userData;
    TransferEventFn cb = g_cb.transfer;
    post([=] { cb(h, userData, code, result); });
}

// an uploaded file is one more file that the device holds
void recordUpload(const Transfer& t) {
    auto* p = t.param.as<GARNEMEX_File_TransferParam>();
    std::string target = str(p->szTargetID), remote = getField(t.param, "pRemoteFilePathName");
    Record r = blank("GARNEMEX_Search_FileInfo");
    auto* fi = r.as<GARNEMEX_Search_FileInfo>();
    fi->iFileSize = (uint32_t)t.total;
    fi->iTimeBegin = fi->iTimeEnd = fi->iTimeRecord = nowSec();
    copyStr(fi->szFilePath, remote);
    copyStr(fi->szSourceID, target);
    std::string ext = remote.substr(remote.rfind('.') == std::string::npos ? remote.size() : remote.rfind('.'));
    fi->iFileType = ext == ".jpg" || ext == ".jpeg" || ext == ".png" ? GARNEMEX_STORAGE_FILE_TYPE::GARNEMEX_STORAGE_FILE_TYPE_CAPTURE
                    : ext == ".gps"                                  ? GARNEMEX_STORAGE_FILE_TYPE::GARNEMEX_STORAGE_FILE_TYPE_GPS
                    : ext == ".bin"                                  ? GARNEMEX_STORAGE_FILE_TYPE::GARNEMEX_STORAGE_FILE_TYPE_FIRMWARE
                                                                     : GARNEMEX_STORAGE_FILE_TYPE::GARNEMEX_STORAGE_FILE_TYPE_RECORD;
    int n = 0;
    for (auto& x : g_store.of("GARNEMEX_Search_FileInfo"))
        if (x.first.rfind(target + "/", 0) == 0) n++;
    g_store.of("GARNEMEX_Search_FileInfo")[target + "/" + std::to_string(n + 1)] = r;
    storeSave();
}

void step(void* h) {
    auto it = g_transfers.find(h);
    if (it == g_transfers.end() || it->second.finished) return;
    Transfer& t = it->second;
    int64_t chunk = (g_limitKBs > 0 ? g_limitKBs * 1024LL : 2LL << 20) / 10;   // every 100 ms
    std::vector<char> buf(chunk);
    size_t n = fread(buf.data(), 1, buf.size(), t.in);
    if (n > 0 && fwrite(buf.data(), 1, n, t.out) != n) t.result = Codes::E_FAILED;
    t.done += n;
    if (n == 0 || t.done >= t.total || t.result) {
        fclose(t.in);
        fclose(t.out);
        t.in = t.out = nullptr;
        t.finished = true;
        if (!t.result && t.param.as<GARNEMEX_File_TransferParam>()->bUpload) recordUpload(t);
        fire(h, transfer_status::TRANSFER_STATUS_FINISHED, t.result);
        return;
    }
    post([h] { LOCK; step(h); }, 100);
}
}  // namespace

// a file a device or recorder holds: the user's copy, or else the one in this folder ("" = it holds none)
std::string remoteFile(const std::string& holder, const std::string& path) {
    std::string mine = userRemote() + holder + "/" + slashes(path), src = sourceRemote() + holder + "/" + slashes(path);
    return exists(mine) ? mine : exists(src) ? src : "";
}

EXPORT int ManagedLayer_BVFileTransferSetProcFunc(void*, TransferEventFn f) { LOCK; g_cb.transfer = f; return 0; }

EXPORT int ManagedLayer_BVFileTransferSetGlobalParam(void*, GARNEMEX_File_GlobalParam* p) {
    LOCK;
    if (!p) return Codes::E_BADREQUEST;
    g_limitKBs = p->iBandwidthLimit;
    return 0;
}

EXPORT int ManagedLayer_BVFileTransferOpen(void*, void** hTransfer, GARNEMEX_File_TransferParam* p) {
    LOCK;
    if (!hTransfer || !p) return Codes::E_BADREQUEST;
    if (!sessionOf(p->hSession)) return Codes::E_NOTEXIST;
    Transfer t;
    t.param = fromNative("GARNEMEX_File_TransferParam", p);
    t.session = p->hSession;
    t.userData = p->pUserData;
    std::string target = str(p->szTargetID);
    std::string remote = slashes(getField(t.param, "pRemoteFilePathName"));
    std::string local = getField(t.param, "pLocalFilePathName");
    for (char& c : local)
        if (c == '\\') c = '/';
    if (remote.empty() || local.empty()) return Codes::E_BADREQUEST;
    std::string mine = userRemote() + target + "/" + remote;
    if (p->bUpload) {
        t.from = local;
        t.to = mine;
    } else {
        t.from = exists(mine) ? mine : sourceRemote() + target + "/" + remote;
        t.to = local;
    }
    void* h = newHandle();
    *hTransfer = h;
    int err = 0;
    if (!exists(t.from)) err = Codes::E_NOTFOUND;
    else {
        // a resumed download keeps what is there (reTransferType: 0 = resume if unchanged)
        mkdirsFor(t.to);
        t.in = fopen(t.from.c_str(), "rb");
        t.out = t.in ? fopen(t.to.c_str(), "wb") : nullptr;
        if (!t.in || !t.out) {
            if (t.in) fclose(t.in);
            err = Codes::E_FAILED;
        } else {
            fseek(t.in, 0, SEEK_END);
            t.total = ftell(t.in);
            fseek(t.in, 0, SEEK_SET);
        }
    }
    t.result = err;
    t.finished = err != 0;
    g_transfers[h] = t;
    // the request is taken; a transfer that cannot run ends at once with its error (one failure, at the end)
    fire(h, transfer_status::TRANSFER_STATUS_RECVRQCOMMAND, 0);
    if (err) fire(h, transfer_status::TRANSFER_STATUS_FINISHED, err);
    else post([h] { LOCK; step(h); }, 100);
    return 0;
}

EXPORT int ManagedLayer_BVFileTransferGetInfo(void*, void* hTransfer, GARNEMEX_File_TransferInfo* info) {
    LOCK;
    auto it = g_transfers.find(hTransfer);
    if (it == g_transfers.end() || !info) return Codes::E_NOTEXIST;
    // the path strings handed out with the parameters live as long as the transfer
    if (!it->second.strings) it->second.strings = std::make_shared<Arena>();
    static_assert(sizeof info->stParam == sizeof(GARNEMEX_File_TransferParam), "layout");
    if (!it->second.shown) {
        auto* shown = (GARNEMEX_File_TransferParam*)it->second.strings->put(it->second.param);
        shown->hSession = it->second.session;
        shown->pUserData = it->second.userData;
        it->second.shown = shown;
    }
    memcpy(&info->stParam, it->second.shown, sizeof info->stParam);
    info->iTotalBytes = it->second.total;
    info->iTransferBytes = it->second.done;
    return 0;
}

// closing stops a transfer that is still running; a partial download is removed
EXPORT int ManagedLayer_BVFileTransferClose(void*, void* hTransfer) {
    LOCK;
    auto it = g_transfers.find(hTransfer);
    if (it == g_transfers.end()) return Codes::E_NOTEXIST;
    Transfer& t = it->second;
    if (!t.finished) {
        if (t.in) fclose(t.in);
        if (t.out) fclose(t.out);
        remove(t.to.c_str());
    }
    g_transfers.erase(it);
    return 0;
}
