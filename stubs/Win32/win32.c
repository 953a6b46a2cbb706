/* Stand-in for the Windows libraries the code imports (user32.dll, winmm.dll, Shell32.dll), which Mono on Linux
 * does not have; each program's .config maps them here (Mono dllmap). Each call does the plain thing that fits a
 * desktop without Win32 windows: no other Win32 window is ever found, a window is left as it is (no show,
 * foreground, animation, flashing or tree-item message has any effect), MCI opens and closes sound files but
 * plays nothing, and the shell gives no file icon. */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

#define EXPORT __attribute__((visibility("default")))

/* ---- user32 */
EXPORT void* FindWindow(const uint16_t* cls, const uint16_t* title) { (void)cls; (void)title; return NULL; }
EXPORT void* FindWindowW(const uint16_t* cls, const uint16_t* title) { return FindWindow(cls, title); }
EXPORT int IsWindow(void* hWnd) { (void)hWnd; return 0; }
EXPORT int IsIconic(void* hWnd) { (void)hWnd; return 0; }
EXPORT int ShowWindow(void* hWnd, int cmd) { (void)hWnd; (void)cmd; return 0; }
EXPORT int SetForegroundWindow(void* hWnd) { (void)hWnd; return 0; }
EXPORT int AnimateWindow(void* hWnd, int time, int flags) { (void)hWnd; (void)time; (void)flags; return 0; }
EXPORT int FlashWindowEx(void* info) { (void)info; return 0; }
EXPORT void* SendMessage(void* hWnd, int msg, void* wParam, void* lParam) {
    (void)hWnd; (void)msg; (void)wParam; (void)lParam;
    return NULL;
}
EXPORT void* SendMessageA(void* hWnd, int msg, void* wParam, void* lParam) { return SendMessage(hWnd, msg, wParam, lParam); }

/* ---- winmm: MCI command strings ("open <file> alias <name>", "play|pause|stop|close <name>", "close all").
 * Devices are opened on existing files and tracked by alias; nothing is played. */
#define MCIERR_INVALID_DEVICE_NAME 263
#define MCIERR_UNRECOGNIZED_COMMAND 261
#define MCIERR_FILE_NOT_FOUND 275
#define MAX_DEVICES 16
static char g_alias[MAX_DEVICES][256];

static const char* word(const char* s, char* out, size_t n) {
    size_t i = 0;
    while (*s == ' ') s++;
    char quote = (*s == '"') ? *s++ : 0;
    while (*s && (quote ? *s != quote : *s != ' ')) {
        if (i + 1 < n) out[i++] = *s;
        s++;
    }
    if (quote && *s) s++;
    out[i] = 0;
    return s;
}

static int slot(const char* alias) {
    for (int i = 0; i < MAX_DEVICES; i++)
        if (g_alias[i][0] && !strcasecmp(g_alias[i], alias)) return i;
    return -1;
}

EXPORT int mciSendString(const char* command, char* ret, int retLen, int hwndCallback) {
    char verb[32], arg[256], key[32], alias[256];
    (void)hwndCallback;
    if (ret && retLen > 0) ret[0] = 0;
    if (!command) return MCIERR_UNRECOGNIZED_COMMAND;
    const char* p = word(word(command, verb, sizeof verb), arg, sizeof arg);
    if (!strcasecmp(verb, "open")) {
        struct stat st;
        char path[256];
        snprintf(path, sizeof path, "%s", arg);
        for (char* c = path; *c; c++)
            if (*c == '\\') *c = '/';
        if (stat(path, &st) != 0) return MCIERR_FILE_NOT_FOUND;
        snprintf(alias, sizeof alias, "%s", arg);
        while (*p) {   /* "type mpegvideo", "alias media" */
            p = word(word(p, key, sizeof key), arg, sizeof arg);
            if (!strcasecmp(key, "alias")) snprintf(alias, sizeof alias, "%s", arg);
        }
        int i = slot(alias);
        for (int j = 0; i < 0 && j < MAX_DEVICES; j++)
            if (!g_alias[j][0]) i = j;
        if (i < 0) return MCIERR_INVALID_DEVICE_NAME;
        snprintf(g_alias[i], sizeof g_alias[i], "%s", alias);
        return 0;
    }
    if (!strcasecmp(verb, "close") && !strcasecmp(arg, "all")) {
        memset(g_alias, 0, sizeof g_alias);
        return 0;
    }
    int i = slot(arg);
    if (!strcasecmp(verb, "play") || !strcasecmp(verb, "pause") || !strcasecmp(verb, "stop") ||
        !strcasecmp(verb, "resume") || !strcasecmp(verb, "seek"))
        return i < 0 ? MCIERR_INVALID_DEVICE_NAME : 0;
    if (!strcasecmp(verb, "close")) {
        if (i < 0) return MCIERR_INVALID_DEVICE_NAME;
        g_alias[i][0] = 0;
        return 0;
    }
    if (!strcasecmp(verb, "status")) {   /* "status <name> mode": never playing */
        if (i < 0) return MCIERR_INVALID_DEVICE_NAME;
        if (ret && retLen > 0) snprintf(ret, (size_t)retLen, "stopped");
        return 0;
    }
    return MCIERR_UNRECOGNIZED_COMMAND;
}
EXPORT int mciSendStringA(const char* c, char* r, int n, int h) { return mciSendString(c, r, n, h); }

/* ---- Shell32: no file icon (the info comes back empty and the call reports failure) */
EXPORT int SHGetFileInfo(const char* path, unsigned attrs, void* info, unsigned size, unsigned flags) {
    (void)path; (void)attrs; (void)flags;
    if (info && size) memset(info, 0, size);
    return 0;
}
EXPORT int SHGetFileInfoA(const char* p, unsigned a, void* i, unsigned s, unsigned f) { return SHGetFileInfo(p, a, i, s, f); }
