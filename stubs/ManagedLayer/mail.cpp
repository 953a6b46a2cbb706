// Stand-in for ManagedLayer.dll: the server's way to the sessions of the other programs on this machine that use the
// stand-in. Each program has a mailbox, a Unix datagram socket in the data folder (mail/<pid>); a message is one
// line (kind, sender, the session's handle there, a command's token and origin) and the records it carries, in the
// text form of the state file. The stand-in's thread of the receiving program hands it on (mailReceived); while no
// message comes, that thread looks every 2 s for sessions of programs that have ended. An empty message only asks
// whether the mailbox is there (mailAlive).
#include "ml.h"
#include <atomic>
#include <cerrno>
#include <cstdio>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/un.h>
#include <thread>
#include <unistd.h>

std::string mailbox(int pid) { return dataDir() + "mail/" + std::to_string(pid); }

static sockaddr_un addressOf(int pid) {
    sockaddr_un a{};
    a.sun_family = AF_UNIX;
    copyStr(a.sun_path, mailbox(pid));
    return a;
}

static std::atomic<int> g_mailbox{-1};   // while the SDK is in use (CuInit to CuRelease)

void mailOpen() {
    if (g_mailbox >= 0) return;
    std::string path = mailbox(getpid());
    for (size_t i = 1; i < path.size(); i++)
        if (path[i] == '/') mkdir(path.substr(0, i).c_str(), 0755);
    unlink(path.c_str());
    int fd = socket(AF_UNIX, SOCK_DGRAM | SOCK_CLOEXEC, 0);
    sockaddr_un a = addressOf(getpid());
    if (fd < 0 || bind(fd, (sockaddr*)&a, sizeof a)) {
        fprintf(stderr, "ManagedLayer stand-in: no mailbox %s\n", path.c_str());
        return;
    }
    timeval t{2, 0};
    setsockopt(fd, SOL_SOCKET, SO_RCVTIMEO, &t, sizeof t);
    g_mailbox = fd;
    std::thread([fd] {
        static char buf[1 << 20];
        while (g_mailbox == fd) {
            ssize_t n = recv(fd, buf, sizeof buf, 0);
            std::string text(buf, n > 0 ? n : 0);
            if (g_mailbox == fd && n) post([text] {
                LOCK;
                if (!text.empty()) mailReceived(text);
            });
        }
        close(fd);
    }).detach();
}

void mailClose() {
    unlink(mailbox(getpid()).c_str());
    g_mailbox = -1;
}

bool mailAlive(int pid) {
    static int fd = socket(AF_UNIX, SOCK_DGRAM | SOCK_CLOEXEC, 0);
    sockaddr_un a = addressOf(pid);
    return sendto(fd, "", 0, MSG_DONTWAIT, (sockaddr*)&a, sizeof a) == 0 || (errno != ECONNREFUSED && errno != ENOENT);
}

void mailSend(void* h, const char* kind, void* token, void* origin, const Record& head, const std::vector<Record>& data) {
    static int fd = socket(AF_UNIX, SOCK_DGRAM | SOCK_CLOEXEC, 0);
    int pid = (int)((uintptr_t)h >> 32);
    std::string out = std::string(kind) + " " + std::to_string(getpid()) + " " +
                      std::to_string((uintptr_t)h & 0xffffffff) + " " + std::to_string((uintptr_t)token) + " " +
                      std::to_string((uintptr_t)origin) + "\n[" + head.type + " head]\n";
    writeRecord(out, head);
    for (size_t i = 0; i < data.size(); i++) {
        char key[24];
        snprintf(key, sizeof key, "%06zu", i);
        out += "[" + data[i].type + " " + key + "]\n";
        writeRecord(out, data[i]);
    }
    sockaddr_un a = addressOf(pid);
    // a program that has ended takes nothing: its sessions go off line (sessionsReap)
    sendto(fd, out.data(), out.size(), MSG_DONTWAIT, (sockaddr*)&a, sizeof a);
}
