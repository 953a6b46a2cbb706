// Stand-in for ManagedLayer.dll's map engine (BVMap*): maps created in a window, with the points and lines put
// on them. Nothing is drawn; each map reports DOMAP_FINISH when created, and points and lines keep what they were
// given (position, picture, name, line points and options) so that reading them back answers it. The mouse is read
// on the window the map is given (an X window under Mono): clicks and drags come back as the engine's events.
#include "ml.h"
#include <X11/Xlib.h>
#include <cmath>

typedef int (*MapEventFn)(void* handle, int handleType, int eventType, void* message);

namespace {
struct Point { void* map; Record info, param; std::string name; bool shown = true, drag = false; };
struct Line { void* map; Record info, param, options; std::string name; bool edit = false; std::shared_ptr<Arena> out; };
struct Engine { MapEventFn onEvent = nullptr; int type = 0; };
std::map<void*, Engine> g_engines;
// a map: its engine, the window it was given, the input-only window over it and the size of the plane in pixels
struct Plane { void* engine; Window parent = 0, win = 0; int w = 1, h = 1; };
std::map<void*, Plane> g_maps;
std::map<void*, Point> g_points;
std::map<void*, Line> g_lines;

const int MAP = BVMAP_EventHandle_Type::BVMAP_EVENTHANDLE_MAP;
const int FINISH = BVMAP_Event_Type::BVMAP_EVENT_DOMAP_FINISH;
const int OK = 0, NOTEXIST = Codes::E_NOTEXIST;

// ---- the mouse, read on the stand-in's thread through its own X connection
Display* g_dpy;
XErrorHandler g_xerr;   // Mono's; errors on the stand-in's connection (a window already gone) are dropped
std::vector<Window> g_gone;   // input windows of deleted maps
int64_t g_polled;   // last time the mouse was read (0: not reading)
struct Press { void* map; int button, x, y; void* point; } g_press;
struct Click { void* map; int x, y; Time t; } g_click;
const int LINE = BVMAP_EventHandle_Type::BVMAP_EVENTHANDLE_LINE, POINT = BVMAP_EventHandle_Type::BVMAP_EVENTHANDLE_POINT;
const int DCLICK = 2;   // as 001's MAPEventType numbers the double click

int xError(Display* d, XErrorEvent* e) { return d == g_dpy ? 0 : g_xerr(d, e); }

// the plane spans the window: longitude -180..180 from left to right, latitude 90..-90 from top to bottom
BVMAP_Point at(const Plane& p, double x, double y) { return {90 - 180 * y / p.h, -180 + 360 * x / p.w}; }
double dist(const Plane& p, const BVMAP_Point& a, const BVMAP_Point& b, int x, int y) {   // pixels to segment a-b
    double ax = (a.dLng + 180) * p.w / 360, ay = (90 - a.dLat) * p.h / 180;
    double dx = (b.dLng + 180) * p.w / 360 - ax, dy = (90 - b.dLat) * p.h / 180 - ay, l = dx * dx + dy * dy;
    double t = l > 0 ? std::max(0.0, std::min(1.0, ((x - ax) * dx + (y - ay) * dy) / l)) : 0;
    return std::hypot(ax + t * dx - x, ay + t * dy - y);
}

// what is under a pixel (a shown point or a line within 6 pixels, else the map) and its handle type
void* hit(void* map, int x, int y, int& type) {
    const Plane& p = g_maps[map];
    for (auto& pt : g_points) {
        BVMAP_Point pos = pt.second.param.as<BVMAP_PointParam>()->stPoint;
        if (pt.second.map == map && pt.second.shown && dist(p, pos, pos, x, y) <= 6) return type = POINT, pt.first;
    }
    for (auto& l : g_lines) {
        auto pts = l.second.param.kids.find("pPoint");
        if (l.second.map != map || pts == l.second.param.kids.end()) continue;
        for (size_t i = 0; i < pts->second.size(); i++)
            if (dist(p, *pts->second[i].as<BVMAP_Point>(), *pts->second[i ? i - 1 : 0].as<BVMAP_Point>(), x, y) <= 6)
                return type = LINE, l.first;
    }
    return type = MAP, map;
}

// an event of the map's engine with one point or drag data, from the stand-in's thread as DOMAP_FINISH
template <class T> void report(void* map, void* h, int type, int event, T data) {
    MapEventFn cb = g_engines[g_maps[map].engine].onEvent;
    if (cb) post([=] {
        T d = data;
        BVMAP_Message msg{1, &d};
        cb(h, type, event, &msg);
    });
}

void released(void* map, const XButtonEvent& b) {
    int type;
    BVMAP_Point pos = at(g_maps[map], b.x, b.y);
    if (abs(b.x - g_press.x) > 3 || abs(b.y - g_press.y) > 3) {   // a drag: it moves a draggable point
        if (b.button != 1 || !g_points.count(g_press.point)) return;
        g_points[g_press.point].param.as<BVMAP_PointParam>()->stPoint = pos;
        report(map, g_press.point, POINT, BVMAP_Event_Type::BVMAP_EVENT_MOVE_MARKER, BVMAP_DragData{pos, 1});
        return;
    }
    void* h = hit(map, b.x, b.y, type);
    if (b.button == 3) report(map, h, type, BVMAP_Event_Type::BVMAP_EVENT_MOUSE_RBUTTON_CLICK, pos);
    if (b.button != 1) return;
    report(map, h, type, BVMAP_Event_Type::BVMAP_EVENT_MOUSE_LBUTTON_CLICK, pos);
    bool twice = g_click.map == map && b.time - g_click.t < 400 && abs(b.x - g_click.x) <= 3 && abs(b.y - g_click.y) <= 3;
    if (twice) report(map, h, type, DCLICK, pos);
    g_click = {map, b.x, b.y, twice ? 0 : b.time};
}

// every 20 ms while there are maps: input windows put over new maps' windows, deleted ones taken away, the mouse read
void poll() {
    std::lock_guard<std::recursive_mutex> lock(g_lock);   // this program's maps only: not the state's lock file
    g_polled = nowMs();
    if (!g_dpy && (g_dpy = XOpenDisplay(nullptr))) g_xerr = XSetErrorHandler(xError);
    if (!g_dpy) return void(g_polled = 0);
    for (Window w : g_gone) XDestroyWindow(g_dpy, w);
    g_gone.clear();
    XWindowAttributes a;
    for (auto& m : g_maps) {
        Plane& p = m.second;
        if (p.win || !p.parent || !XGetWindowAttributes(g_dpy, p.parent, &a)) continue;   // not on the server yet
        XSetWindowAttributes s{};
        s.event_mask = ButtonPressMask | ButtonReleaseMask;
        p.win = XCreateWindow(g_dpy, p.parent, 0, 0, 8192, 8192, 0, 0, InputOnly, CopyFromParent, CWEventMask, &s);
        XSelectInput(g_dpy, p.parent, StructureNotifyMask);
        XMapWindow(g_dpy, p.win);
        p.w = std::max(a.width, 1), p.h = std::max(a.height, 1);
    }
    while (XPending(g_dpy)) {
        XEvent e;
        XNextEvent(g_dpy, &e);
        for (auto& m : g_maps) {
            Plane& p = m.second;
            if (e.type == ConfigureNotify && e.xconfigure.window == p.parent)
                p.w = std::max(e.xconfigure.width, 1), p.h = std::max(e.xconfigure.height, 1);
            if (e.type == DestroyNotify && e.xdestroywindow.window == p.parent) p.parent = p.win = 0;
            if (e.type == ButtonPress && e.xbutton.window == p.win) {
                int type;
                void* h = hit(m.first, e.xbutton.x, e.xbutton.y, type);
                g_press = {m.first, (int)e.xbutton.button, e.xbutton.x, e.xbutton.y,
                           type == POINT && g_points[h].drag ? h : nullptr};
            }
            if (e.type == ButtonRelease && e.xbutton.window == p.win && g_press.map == m.first &&
                (int)e.xbutton.button == g_press.button)
                released(m.first, e.xbutton);
        }
    }
    XFlush(g_dpy);
    if (g_maps.empty()) g_polled = 0;
    else post(poll, 20);
}
}  // namespace

EXPORT int ManagedLayer_BVMapInit(int mapType, const char*, void** hSdk, MapEventFn onEvent) {
    LOCK;
    if (!hSdk) return Codes::E_BADREQUEST;
    void* h = newHandle();
    g_engines[h].onEvent = onEvent;
    g_engines[h].type = mapType;
    *hSdk = h;
    return OK;
}

EXPORT int ManagedLayer_BVMapFinish(void* hSdk) {
    LOCK;
    for (auto it = g_maps.begin(); it != g_maps.end();) {
        if (it->second.engine != hSdk) { ++it; continue; }
        if (it->second.win) g_gone.push_back(it->second.win);
        it = g_maps.erase(it);
    }
    return g_engines.erase(hSdk) ? OK : NOTEXIST;
}

EXPORT int ManagedLayer_BVMapCreate(void* hSdk, void** hMap, void* hWnd, const char*) {
    LOCK;
    auto e = g_engines.find(hSdk);
    if (e == g_engines.end() || !hMap) return NOTEXIST;
    void* m = newHandle();
    g_maps[m] = Plane{hSdk, (Window)hWnd};
    *hMap = m;
    if (nowMs() - g_polled > 200) {   // the stand-in's thread is not reading the mouse : it starts
        g_polled = nowMs();
        post(poll);
    }
    MapEventFn cb = e->second.onEvent;
    if (cb) post([=] {
        BVMAP_Message msg{};   // no data, but a message: the callers read it before the event type
        cb(m, MAP, FINISH, &msg);
    });
    return OK;
}

EXPORT int ManagedLayer_BVMapDelete(void*, void* hMap) {
    LOCK;
    for (auto it = g_points.begin(); it != g_points.end();) it = it->second.map == hMap ? g_points.erase(it) : std::next(it);
    for (auto it = g_lines.begin(); it != g_lines.end();) it = it->second.map == hMap ? g_lines.erase(it) : std::next(it);
    auto it = g_maps.find(hMap);
    if (it == g_maps.end()) return NOTEXIST;
    if (it->second.win) g_gone.push_back(it->second.win);
    g_maps.erase(it);
    return OK;
}

EXPORT int ManagedLayer_BVMapUpdate(void*, void* hMap, BVMAP_Point*, int, int) {
    LOCK;
    return g_maps.count(hMap) ? OK : NOTEXIST;
}

// ---- points
EXPORT int ManagedLayer_BVMapAddPoint(void*, void** hPoint, BVMAP_PointInfo* info, BVMAP_PointParam* param, int drag) {
    LOCK;
    if (!hPoint || !info) return Codes::E_BADREQUEST;
    Point p;
    p.map = info->pMap;
    p.info = fromNative("BVMAP_PointInfo", info);
    p.param = param ? fromNative("BVMAP_PointParam", param) : blank("BVMAP_PointParam");
    p.name = str(info->sName);
    p.drag = drag != 0;
    void* h = newHandle();
    g_points[h] = p;
    *hPoint = h;
    return OK;
}

EXPORT int ManagedLayer_BVMapUpdatePoint(void*, void* hPoint, BVMAP_PointParam* param) {
    LOCK;
    auto it = g_points.find(hPoint);
    if (it == g_points.end() || !param) return NOTEXIST;
    it->second.param = fromNative("BVMAP_PointParam", param);
    return OK;
}

EXPORT int ManagedLayer_BVMapGetPointParam(void*, void* hPoint, BVMAP_PointParam* param) {
    LOCK;
    auto it = g_points.find(hPoint);
    if (it == g_points.end() || !param) return NOTEXIST;
    *param = *it->second.param.as<BVMAP_PointParam>();
    return OK;
}

EXPORT int ManagedLayer_BVMapDelPoint(void*, void* hPoint) { LOCK; return g_points.erase(hPoint) ? OK : NOTEXIST; }

static int pointDo(void* hPoint, const std::function<void(Point&)>& f) {
    LOCK;
    auto it = g_points.find(hPoint);
    if (it == g_points.end()) return NOTEXIST;
    f(it->second);
    return OK;
}
EXPORT int ManagedLayer_BVMapShowPointMsgBox(void*, void* h, int) { return pointDo(h, [](Point&) {}); }
// 1 hides the point, 0 shows it (MapReviewer's share point)
EXPORT int ManagedLayer_BVMapControlPoint(void*, void* h, int hide) { return pointDo(h, [=](Point& p) { p.shown = hide == 0; }); }
EXPORT int ManagedLayer_BVMapControlPoint_Animation(void*, void* h, int) { return pointDo(h, [](Point&) {}); }
EXPORT int ManagedLayer_BVMapControlPoint_Flicker(void*, void* h, int, int, const char*) { return pointDo(h, [](Point&) {}); }
EXPORT int ManagedLayer_BVMapControlPoint_drag(void*, void* h, int drag) { return pointDo(h, [=](Point& p) { p.drag = drag != 0; }); }
EXPORT int ManagedLayer_BVMapControlPoint_name(void*, void* h, const char* name) {
    return pointDo(h, [=](Point& p) {
        p.name = name ? name : "";
        copyStr(p.info.as<BVMAP_PointInfo>()->sName, p.name);
    });
}
EXPORT int ManagedLayer_BVMapControlPoint_picture(void*, void* h, BVMAP_Picture* pic) {
    return pointDo(h, [=](Point& p) {
        if (pic) p.info.as<BVMAP_PointInfo>()->szPicture = *pic;
    });
}

// ---- lines
EXPORT int ManagedLayer_BVMapCreateLine(void*, void** hLine, BVMAP_LineInfo* info, BVMAP_LineParam* param) {
    LOCK;
    if (!hLine || !info) return Codes::E_BADREQUEST;
    Line l;
    l.map = info->pMap;
    l.info = fromNative("BVMAP_LineInfo", info);
    l.param = param ? fromNative("BVMAP_LineParam", param) : blank("BVMAP_LineParam");
    l.options = recordOf("BVMAP_LineOptions", info->szLine);
    l.name = str(info->sName);
    void* h = newHandle();
    g_lines[h] = l;
    *hLine = h;
    return OK;
}

// new points are added to the line's, unless the update asks to clean the old ones
static int lineUpdate(void* hLine, BVMAP_LineParam* param) {
    LOCK;
    auto it = g_lines.find(hLine);
    if (it == g_lines.end() || !param) return NOTEXIST;
    Record add = fromNative("BVMAP_LineParam", param);
    auto& pts = it->second.param.kids["pPoint"];
    if (param->bCleanOldPoints) pts.clear();
    for (Record& p : add.kids["pPoint"]) pts.push_back(p);
    int max = it->second.info.as<BVMAP_LineInfo>()->iMaxPointCount;
    if (max > 0 && (int)pts.size() > max) pts.erase(pts.begin(), pts.end() - max);
    auto* kept = it->second.param.as<BVMAP_LineParam>();
    auto* given = add.as<BVMAP_LineParam>();
    kept->bShowInfo = given->bShowInfo;
    kept->iPolyType = given->iPolyType;
    memcpy(kept->sDescription, given->sDescription, sizeof kept->sDescription);
    kept->iPoint = (int)pts.size();
    if (pts.empty()) it->second.param.kids.erase("pPoint");
    return OK;
}
EXPORT int ManagedLayer_BVMapUpdateLine(void*, void* h, BVMAP_LineParam* p) { return lineUpdate(h, p); }
EXPORT int ManagedLayer_BVMapUpdateLineParam(void*, void* h, BVMAP_LineParam* p) { return lineUpdate(h, p); }

EXPORT int ManagedLayer_BVMapGetLineParam(void*, void* hLine, BVMAP_LineParam* param) {
    LOCK;
    auto it = g_lines.find(hLine);
    if (it == g_lines.end() || !param) return NOTEXIST;
    // the point array handed out stays valid until the next read of this line
    it->second.out = std::make_shared<Arena>();
    *param = *(BVMAP_LineParam*)it->second.out->put(it->second.param);
    return OK;
}

EXPORT int ManagedLayer_BVMapGetLineCtrlParam(void*, void* hLine, BVMAP_LineControlParam* c) {
    LOCK;
    auto it = g_lines.find(hLine);
    if (it == g_lines.end() || !c) return NOTEXIST;
    it->second.out = std::make_shared<Arena>();
    c->pLine = it->second.out->put(it->second.options);
    c->spName = it->second.out->str(it->second.name);
    return OK;
}

EXPORT int ManagedLayer_BVMapUpdateLineCtrlParam(void*, void* hLine, BVMAP_LineControlParam* c) {
    LOCK;
    auto it = g_lines.find(hLine);
    if (it == g_lines.end() || !c) return NOTEXIST;
    if (c->pLine) it->second.options = fromNative("BVMAP_LineOptions", c->pLine);
    if (c->spName) it->second.name = (const char*)c->spName;
    return OK;
}

EXPORT int ManagedLayer_BVMapControlLineEnableEdit(void*, void* hLine, int edit) {
    LOCK;
    auto it = g_lines.find(hLine);
    if (it == g_lines.end()) return NOTEXIST;
    it->second.edit = edit != 0;
    return OK;
}

EXPORT int ManagedLayer_BVMapControlLineFlicker(void*, void* hLine, int, int, const char*) {
    LOCK;
    return g_lines.count(hLine) ? OK : NOTEXIST;
}

EXPORT int ManagedLayer_BVMapDeleteLine(void*, void* hLine) { LOCK; return g_lines.erase(hLine) ? OK : NOTEXIST; }

EXPORT int ManagedLayer_BVMapClearAllLines(void*, void* hMap) {
    LOCK;
    for (auto it = g_lines.begin(); it != g_lines.end();) it = it->second.map == hMap ? g_lines.erase(it) : std::next(it);
    return OK;
}
