// Stand-in for ManagedLayer.dll's map engine (BVMap*): maps created in a window, with the points and lines put
// on them. Nothing is drawn; each map reports DOMAP_FINISH when created, and points and lines keep what they were
// given (position, picture, name, line points and options) so that reading them back answers it.
#include "ml.h"

typedef int (*MapEventFn)(void* handle, int handleType, int eventType, void* message);

namespace {
struct Point { void* map; Record info, param; std::string name; bool shown = true, drag = false; };
struct Line { void* map; Record info, param, options; std::string name; bool edit = false; std::shared_ptr<Arena> out; };
struct Engine { MapEventFn onEvent = nullptr; int type = 0; };
std::map<void*, Engine> g_engines;
std::map<void*, void*> g_maps;   // map -> engine
std::map<void*, Point> g_points;
std::map<void*, Line> g_lines;

const int MAP = BVMAP_EventHandle_Type::BVMAP_EVENTHANDLE_MAP;
const int FINISH = BVMAP_Event_Type::BVMAP_EVENT_DOMAP_FINISH;
const int OK = 0, NOTEXIST = Codes::E_NOTEXIST;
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
    for (auto it = g_maps.begin(); it != g_maps.end();) it = it->second == hSdk ? g_maps.erase(it) : std::next(it);
    return g_engines.erase(hSdk) ? OK : NOTEXIST;
}

EXPORT int ManagedLayer_BVMapCreate(void* hSdk, void** hMap, void*, const char*) {
    LOCK;
    auto e = g_engines.find(hSdk);
    if (e == g_engines.end() || !hMap) return NOTEXIST;
    void* m = newHandle();
    g_maps[m] = hSdk;
    *hMap = m;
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
    return g_maps.erase(hMap) ? OK : NOTEXIST;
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
