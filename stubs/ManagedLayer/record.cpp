// Stand-in for ManagedLayer.dll: records (an SDK struct with the arrays its pointers lead to), copied from and to
// the code's memory, and their text form in the data file ("path=value" lines, zero fields left out).
#define GARNEMEX_TABLES
#include "ml.h"
#include <arpa/inet.h>
#include <cstdio>
#include <cstdlib>
#include <unordered_map>

// Pointer fields that lead to arrays: struct, field, element struct, field of the same struct holding the count
// ("" = one element when the pointer is set).
struct Link { const char* type; const char* field; const char* elem; const char* count; };
#include "links.h"

const StructDesc* structDesc(const std::string& type) {
    static std::unordered_map<std::string, const StructDesc*> all;
    if (all.empty())
        for (const StructDesc* s = ALL_STRUCTS; s->name; s++) all[s->name] = s;
    auto it = all.find(type);
    return it == all.end() ? nullptr : it->second;
}

static int64_t readInt(const uint8_t* p, FieldKind k);

// base: the owning struct's bytes, for the links whose element type follows a kind field
static const Link* linkOf(const std::string& type, const char* field, const uint8_t* base = nullptr) {
    size_t off; const FieldDesc* fd;
    for (const Variant* v = VARIANTS; base && v->kind; v++)
        if (type == v->link.type && !strcmp(field, v->link.field) && fieldLocate(type, v->kind, off, fd) &&
            readInt(base + off, fd->kind) == v->value)
            return &v->link;
    for (const Link& l : LINKS)
        if (l.type && type == l.type && !strcmp(field, l.field)) return &l;
    return nullptr;
}

Record blank(const std::string& type) {
    Record r;
    r.type = type;
    const StructDesc* d = structDesc(type);
    r.bytes.assign(d ? d->size : 0, 0);
    return r;
}

static int64_t readInt(const uint8_t* p, FieldKind k) {
    switch (k) {
    case FK_I8: return *(const int8_t*)p;
    case FK_U8: return *(const uint8_t*)p;
    case FK_I16: { int16_t v; memcpy(&v, p, 2); return v; }
    case FK_U16: { uint16_t v; memcpy(&v, p, 2); return v; }
    case FK_I32: { int32_t v; memcpy(&v, p, 4); return v; }
    case FK_U32: { uint32_t v; memcpy(&v, p, 4); return v; }
    case FK_I64: case FK_U64: { int64_t v; memcpy(&v, p, 8); return v; }
    default: return 0;
    }
}

static void writeInt(uint8_t* p, FieldKind k, int64_t v) {
    switch (k) {
    case FK_I8: case FK_U8: *p = (uint8_t)v; break;
    case FK_I16: case FK_U16: { int16_t x = (int16_t)v; memcpy(p, &x, 2); break; }
    case FK_I32: case FK_U32: { int32_t x = (int32_t)v; memcpy(p, &x, 4); break; }
    case FK_I64: case FK_U64: memcpy(p, &v, 8); break;
    default: break;
    }
}

static size_t elemSize(const FieldDesc* f) { return f->size / (f->count > 0 ? f->count : 1); }

// count of a link's array, read from the struct at `base` of type `type`
static int linkCount(const std::string& type, const uint8_t* base, const Link* l, const void* ptr) {
    if (!l->count[0]) return ptr ? 1 : 0;
    size_t off; const FieldDesc* fd;
    if (!fieldLocate(type, l->count, off, fd)) return 0;
    int64_t n = readInt(base + off, fd->kind);
    return n < 0 ? 0 : (int)n;
}

// walks the pointer fields of a struct value (recursing into nested structs)
static void walkPtrs(const std::string& type, const FieldDesc* fds, size_t base, const std::string& prefix,
                     const std::function<void(const std::string& owner, size_t ownerOff, const FieldDesc*, size_t off,
                                              const std::string& path)>& fn, const std::string& ownerType,
                     size_t ownerOff) {
    for (const FieldDesc* f = fds; f && f->name; f++) {
        for (int i = 0; i < f->count; i++) {
            std::string path = prefix + f->name + (f->count > 1 ? "[" + std::to_string(i) + "]" : "");
            size_t off = base + f->offset + i * elemSize(f);
            if (f->kind == FK_STRUCT)
                walkPtrs(f->subname, f->sub, off, path + ".", fn, f->subname, off);
            else if (f->kind == FK_PTR || f->kind == FK_CSTR)
                fn(ownerType, ownerOff, f, off, path);
        }
    }
}

Record fromNative(const std::string& type, const void* p) {
    Record r = blank(type);
    const StructDesc* d = structDesc(type);
    if (!d || !p) return r;
    memcpy(r.bytes.data(), p, d->size);
    const uint8_t* src = (const uint8_t*)p;
    walkPtrs(type, d->fields, 0, "", [&](const std::string& owner, size_t ownerOff, const FieldDesc* f, size_t off,
                                         const std::string& path) {
        void* ptr;
        memcpy(&ptr, src + off, sizeof ptr);
        memset(r.bytes.data() + off, 0, sizeof ptr);
        if (!ptr) return;
        if (f->kind == FK_CSTR) {
            Record s;
            const char* c = (const char*)ptr;
            s.bytes.assign(c, c + strlen(c) + 1);
            r.kids[path].push_back(s);
            return;
        }
        const Link* l = linkOf(owner, f->name, src + ownerOff);
        if (!l) return;
        if (!strcmp(l->elem, "char")) {   // a C string behind an IntPtr
            Record s;
            const char* c = (const char*)ptr;
            s.bytes.assign(c, c + strlen(c) + 1);
            r.kids[path] = {s};
            return;
        }
        r.kids[path] = fromNativeArray(l->elem, ptr, linkCount(owner, src + ownerOff, l, ptr));
    }, type, 0);
    return r;
}

std::vector<Record> fromNativeArray(const std::string& type, const void* p, int count) {
    std::vector<Record> v;
    const StructDesc* d = structDesc(type);
    if (!d || !p) return v;
    for (int i = 0; i < count; i++) v.push_back(fromNative(type, (const uint8_t*)p + i * d->size));
    return v;
}

void* Arena::alloc(size_t n) {
    void* p = calloc(1, n ? n : 1);
    blocks.push_back(p);
    return p;
}

char* Arena::str(const std::string& s) {
    char* p = (char*)alloc(std::max<size_t>(s.size() + 1, 64));   // the code may read a fixed 32 bytes
    memcpy(p, s.data(), s.size());
    return p;
}

static void fill(Arena& a, const Record& r, uint8_t* dst) {
    memcpy(dst, r.bytes.data(), r.bytes.size());
    for (auto& k : r.kids) {
        size_t off; const FieldDesc* fd;
        if (!fieldLocate(r.type, k.first, off, fd)) continue;
        void* p = nullptr;
        if (fd->kind == FK_CSTR || (!k.second.empty() && k.second[0].type.empty())) {
            if (!k.second.empty()) p = a.str(std::string((const char*)k.second[0].bytes.data()));
        } else if (!k.second.empty()) {
            p = a.putArray(k.second, k.second[0].type);
        }
        memcpy(dst + off, &p, sizeof p);
    }
}

void* Arena::put(const Record& r) {
    uint8_t* p = (uint8_t*)alloc(r.bytes.size());
    fill(*this, r, p);
    types[p] = r.type;
    return p;
}

void* Arena::putArray(const std::vector<Record>& rs, const std::string& type) {
    const StructDesc* d = structDesc(type);
    size_t sz = d ? d->size : 0;
    uint8_t* p = (uint8_t*)alloc(sz * rs.size());
    for (size_t i = 0; i < rs.size(); i++) fill(*this, rs[i], p + i * sz);
    types[p] = type;
    return p;
}

Arena::~Arena() {
    for (void* p : blocks) free(p);
}

// ---- paths
static bool splitHead(const std::string& path, std::string& name, int& idx, std::string& rest) {
    size_t dot = path.find('.');
    std::string head = path.substr(0, dot);
    rest = dot == std::string::npos ? "" : path.substr(dot + 1);
    idx = 0;
    size_t br = head.find('[');
    if (br != std::string::npos) {
        idx = atoi(head.c_str() + br + 1);
        head = head.substr(0, br);
    }
    name = head;
    return !name.empty();
}

bool fieldLocate(const std::string& type, const std::string& path, size_t& off, const FieldDesc*& fd) {
    const StructDesc* d = structDesc(type);
    if (!d) return false;
    const FieldDesc* fds = d->fields;
    off = 0;
    std::string p = path;
    while (true) {
        std::string name, rest;
        int idx;
        if (!splitHead(p, name, idx, rest)) return false;
        const FieldDesc* f = fds;
        while (f->name && name != f->name) f++;
        if (!f->name || idx < 0 || idx >= f->count) return false;
        off += f->offset + idx * elemSize(f);
        if (rest.empty()) {
            fd = f;
            return true;
        }
        if (f->kind != FK_STRUCT) return false;
        fds = f->sub;
        p = rest;
    }
}

static std::string escape(const uint8_t* p, size_t n) {
    size_t end = n;
    while (end > 0 && p[end - 1] == 0) end--;
    std::string s;
    for (size_t i = 0; i < end; i++) {
        uint8_t c = p[i];
        if (c == '\\') s += "\\\\";
        else if (c < 0x20 || c == 0x7f) {
            char b[8];
            snprintf(b, sizeof b, "\\x%02x", c);
            s += b;
        } else s += (char)c;
    }
    return s;
}

static std::string unescape(const std::string& v) {
    std::string s;
    for (size_t i = 0; i < v.size(); i++) {
        if (v[i] == '\\' && i + 1 < v.size()) {
            if (v[i + 1] == 'x' && i + 3 < v.size()) {
                s += (char)strtol(v.substr(i + 2, 2).c_str(), nullptr, 16);
                i += 3;
            } else {
                s += v[i + 1];
                i++;
            }
        } else s += v[i];
    }
    return s;
}

static std::string valueText(const uint8_t* p, const FieldDesc* f) {
    char b[64];
    switch (f->kind) {
    case FK_STR: return escape(p, f->size);
    case FK_F32: { float v; memcpy(&v, p, 4); snprintf(b, sizeof b, "%.9g", v); return b; }
    case FK_F64: { double v; memcpy(&v, p, 8); snprintf(b, sizeof b, "%.17g", v); return b; }
    case FK_U64: { uint64_t v; memcpy(&v, p, 8); return std::to_string(v); }
    default: return std::to_string(readInt(p, f->kind));
    }
}

std::string getField(const Record& r, const std::string& path) {
    size_t off; const FieldDesc* fd;
    if (!fieldLocate(r.type, path, off, fd)) return "";
    if (fd->kind == FK_STR) return str((const char*)r.bytes.data() + off, fd->size);
    if (fd->kind == FK_CSTR || fd->kind == FK_PTR) {   // a C string (char* or an IntPtr linked to "char")
        auto it = r.kids.find(path);
        return it == r.kids.end() || it->second.empty() || !it->second[0].type.empty()
                   ? ""
                   : std::string((const char*)it->second[0].bytes.data());
    }
    return valueText(r.bytes.data() + off, fd);
}

bool setField(Record& r, const std::string& path, const std::string& value) {
    // a path into a pointed array: "pResource[2].szID"
    size_t off; const FieldDesc* fd;
    for (size_t cut = path.find('['); cut != std::string::npos; cut = path.find('[', cut + 1)) {
        std::string head = path.substr(0, cut);
        if (fieldLocate(r.type, head, off, fd) && fd->kind == FK_PTR) {
            size_t close = path.find(']', cut);
            int i = atoi(path.c_str() + cut + 1);
            std::string sub = close + 2 <= path.size() ? path.substr(close + 2) : "";
            std::string owner = r.type, fname = head;
            size_t ownerOff = 0;
            size_t dot = head.rfind('.');
            if (dot != std::string::npos) {
                size_t o2; const FieldDesc* f2;
                // the struct that owns the pointer field
                std::string ownerPath = head.substr(0, dot);
                if (fieldLocate(r.type, ownerPath, o2, f2) && f2->kind == FK_STRUCT) {
                    owner = f2->subname;
                    ownerOff = o2;
                }
                fname = head.substr(dot + 1);
            }
            const Link* l = linkOf(owner, fname.c_str(), r.bytes.data() + ownerOff);
            if (!l || i < 0 || i > 100000) return false;
            auto& v = r.kids[head];
            while ((int)v.size() <= i) v.push_back(blank(l->elem));
            return sub.empty() || setField(v[i], sub, value);
        }
    }
    if (!fieldLocate(r.type, path, off, fd)) return false;
    if (fd->kind == FK_PTR) {   // a C string behind an IntPtr: "szSendUserID=admin"
        std::string owner = r.type, fname = path;
        size_t dot = path.rfind('.');
        if (dot != std::string::npos) {
            size_t o2; const FieldDesc* f2;
            if (fieldLocate(r.type, path.substr(0, dot), o2, f2) && f2->kind == FK_STRUCT) owner = f2->subname;
            fname = path.substr(dot + 1);
        }
        const Link* l = linkOf(owner, fname.c_str());
        if (!l || strcmp(l->elem, "char")) return false;
        Record s;
        std::string v = unescape(value);
        s.bytes.assign(v.begin(), v.end());
        s.bytes.push_back(0);
        r.kids[path] = {s};
        return true;
    }
    uint8_t* p = r.bytes.data() + off;
    switch (fd->kind) {
    case FK_STR: {
        std::string s = unescape(value);
        memset(p, 0, fd->size);
        memcpy(p, s.data(), s.size() < fd->size ? s.size() : fd->size - 1);
        break;
    }
    case FK_CSTR: {
        Record s;
        s.bytes.assign(value.begin(), value.end());
        s.bytes.push_back(0);
        r.kids[path] = {s};
        break;
    }
    case FK_F32: { float v = strtof(value.c_str(), nullptr); memcpy(p, &v, 4); break; }
    case FK_F64: { double v = strtod(value.c_str(), nullptr); memcpy(p, &v, 8); break; }
    case FK_PTR: case FK_STRUCT: case FK_END: return false;
    // (an IPv4 address, "10.64.12.7": its bytes in network order, the SDK's form of an address in an integer)
    default: writeInt(p, fd->kind, value.find('.') != std::string::npos ? inet_addr(value.c_str())
                                                                       : strtoll(value.c_str(), nullptr, 0)); break;
    }
    return true;
}

// after reading a record: every pointed array has the length its count field says (and the reverse)
void fixCounts(Record& r) {
    const StructDesc* d = structDesc(r.type);
    if (!d) return;
    walkPtrs(r.type, d->fields, 0, "", [&](const std::string& owner, size_t ownerOff, const FieldDesc* f, size_t off,
                                           const std::string& path) {
        if (f->kind != FK_PTR) return;
        const Link* l = linkOf(owner, f->name, r.bytes.data() + ownerOff);
        if (!l || !strcmp(l->elem, "char")) return;
        auto& v = r.kids[path];
        if (l->count[0]) {
            size_t coff; const FieldDesc* cfd;
            std::string prefix = path.substr(0, path.size() - strlen(f->name));
            if (fieldLocate(r.type, prefix + l->count, coff, cfd)) {
                int64_t n = readInt(r.bytes.data() + coff, cfd->kind);
                if ((int64_t)v.size() > n) writeInt(r.bytes.data() + coff, cfd->kind, v.size());
                else while ((int64_t)v.size() < n) v.push_back(blank(l->elem));
            }
        }
        for (Record& k : v) fixCounts(k);
        if (v.empty()) r.kids.erase(path);
    }, r.type, 0);
}

static void writeFields(std::string& out, const std::string& prefix, const FieldDesc* fds, const uint8_t* base) {
    for (const FieldDesc* f = fds; f && f->name; f++) {
        for (int i = 0; i < (f->kind == FK_STR ? 1 : f->count); i++) {
            std::string path = prefix + f->name + (f->count > 1 && f->kind != FK_STR ? "[" + std::to_string(i) + "]" : "");
            const uint8_t* p = base + f->offset + (f->kind == FK_STR ? 0 : i * elemSize(f));
            if (f->kind == FK_STRUCT) {
                writeFields(out, path + ".", f->sub, p);
                continue;
            }
            if (f->kind == FK_PTR || f->kind == FK_CSTR) continue;
            size_t n = f->kind == FK_STR ? f->size : elemSize(f);
            bool zero = true;
            for (size_t j = 0; j < n && zero; j++) zero = p[j] == 0;
            if (!zero) out += path + "=" + valueText(p, f) + "\n";
        }
    }
}

static void writeBody(std::string& out, const std::string& prefix, const Record& r) {
    const StructDesc* d = structDesc(r.type);
    if (!d) return;
    writeFields(out, prefix, d->fields, r.bytes.data());
    for (auto& k : r.kids) {
        size_t off; const FieldDesc* fd;
        if (!fieldLocate(r.type, k.first, off, fd)) continue;
        if (fd->kind == FK_CSTR || (!k.second.empty() && k.second[0].type.empty())) {
            if (!k.second.empty())
                out += prefix + k.first + "=" + escape(k.second[0].bytes.data(), k.second[0].bytes.size()) + "\n";
            continue;
        }
        for (size_t i = 0; i < k.second.size(); i++)
            writeBody(out, prefix + k.first + "[" + std::to_string(i) + "].", k.second[i]);
    }
}

void writeRecord(std::string& out, const Record& r) { writeBody(out, "", r); }
