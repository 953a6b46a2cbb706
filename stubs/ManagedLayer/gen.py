#!/usr/bin/env python3
# Stand-in for ManagedLayer.dll (the native client SDK): writes the C++ header garnemex.h from the C# interop
# declarations of 004_SelraRix (BVSDKAdapter*.cs, BVMapAdapter.cs, BVSearchLogAdapt.cs ...), so that the stand-in
# uses the same struct layouts (StructLayout Sequential, Pack, MarshalAs) and the same codes as the C# side.
# Output: every sequential struct (as a packed C++ struct plus a field table for the text data file), every
# integer constant and enum member (values computed here), grouped in a C++ namespace per declaring type.
import re
import sys

KEYWORDS = {'public', 'private', 'internal', 'protected', 'static', 'readonly', 'const', 'unsafe', 'partial',
            'new', 'sealed', 'abstract', 'override', 'virtual', 'extern', 'volatile', 'fixed', 'implicit',
            'explicit', 'async'}
PRIM = {'int': ('int32_t', 'I32'), 'Int32': ('int32_t', 'I32'), 'uint': ('uint32_t', 'U32'),
        'UInt32': ('uint32_t', 'U32'), 'short': ('int16_t', 'I16'), 'Int16': ('int16_t', 'I16'),
        'ushort': ('uint16_t', 'U16'), 'UInt16': ('uint16_t', 'U16'), 'byte': ('uint8_t', 'U8'),
        'Byte': ('uint8_t', 'U8'), 'sbyte': ('int8_t', 'I8'), 'long': ('int64_t', 'I64'), 'Int64': ('int64_t', 'I64'),
        'ulong': ('uint64_t', 'U64'), 'UInt64': ('uint64_t', 'U64'), 'float': ('float', 'F32'),
        'Single': ('float', 'F32'), 'double': ('double', 'F64'), 'Double': ('double', 'F64'),
        'char': ('char', 'I8'), 'IntPtr': ('void*', 'PTR'), 'UIntPtr': ('void*', 'PTR'), 'nint': ('void*', 'PTR')}
ENUM_BASE = {'int': 'I32', 'uint': 'U32', 'short': 'I16', 'ushort': 'U16', 'byte': 'U8', 'sbyte': 'I8',
             'long': 'I64', 'ulong': 'U64'}
CPP_RESERVED = {'new', 'delete', 'class', 'default', 'register', 'union', 'template', 'this', 'operator', 'auto',
                'signed', 'unsigned', 'typename', 'friend', 'inline', 'mutable', 'export', 'and', 'or', 'not',
                'xor', 'asm', 'NULL', 'errno', 'stdin', 'stdout', 'stderr'}

TOK = re.compile(r'''\s+|//[^\n]*|/\*.*?\*/|@?"(?:[^"\\]|\\.|"")*"|'(?:[^'\\]|\\.)*'|0[xX][0-9a-fA-F]+[uUlL]*|\d+\.?\d*[fFdDmMuUlL]*|[A-Za-z_@][A-Za-z0-9_]*|<<|>>|=>|==|!=|<=|>=|&&|\|\||\?\?|[^\s]''', re.S)


def tokens(text):
    out = []
    for m in TOK.finditer(text):
        t = m.group(0)
        if t[0].isspace() or t.startswith('//') or t.startswith('/*'):
            continue
        out.append(t)
    return out


class Parser:
    def __init__(self):
        self.structs = []   # dict(name, scope, pack, fields=[(attrs, typetoks, name, fixedsize)])
        self.consts = []    # (scope, owner, name, exprtoks)
        self.enums = []     # (scope, name, base, [(member, exprtoks or None)])

    def skip_group(self, t, i, open_, close):
        depth = 0
        while i < len(t):
            if t[i] == open_:
                depth += 1
            elif t[i] == close:
                depth -= 1
                if depth == 0:
                    return i + 1
            i += 1
        return i

    def block(self, t, i, scope, struct):
        """Parses members until the closing brace; returns the index after it."""
        while i < len(t):
            if t[i] == '}':
                return i + 1
            if t[i] == ';':
                i += 1
                continue
            attrs = []
            while t[i] == '[':
                j = self.skip_group(t, i, '[', ']')
                attrs.append(t[i + 1:j - 1])
                i = j
            if t[i] == '}':
                continue
            mods = set()
            while t[i] in KEYWORDS and t[i + 1] not in ('(', ';', '='):
                mods.add(t[i])
                i += 1
            w = t[i]
            if w == 'namespace':
                j = i + 1
                name = []
                while t[j] != '{':
                    name.append(t[j])
                    j += 1
                i = self.block(t, j + 1, scope + [''.join(name).split('.')[-1]], None)
                continue
            if w == 'using':
                while t[i] != ';':
                    i += 1
                continue
            if w in ('class', 'struct', 'interface'):
                name = t[i + 1]
                j = i + 2
                while t[j] != '{':
                    j += 1
                st = None
                if w == 'struct' and 'static' not in mods:
                    pack, seq = 8, False
                    for a in attrs:
                        s = ' '.join(a)
                        if 'StructLayout' in s:
                            seq = 'Sequential' in s
                            m = re.search(r'Pack\s*=\s*(\d+)', s)
                            if m:
                                pack = int(m.group(1))
                    if seq or not any('StructLayout' in ' '.join(a) for a in attrs):
                        st = dict(name=name, scope=scope, pack=pack, fields=[], explicit=False)
                        self.structs.append(st)
                i = self.block(t, j + 1, scope + [name], st)
                continue
            if w == 'enum':
                name = t[i + 1]
                j = i + 2
                base = 'int'
                if t[j] == ':':
                    base = t[j + 1]
                    j += 2
                k = self.skip_group(t, j, '{', '}')
                body = t[j + 1:k - 1]
                members, cur, d = [], [], 0
                for x in body + [',']:
                    if x in ('[', '('):
                        d += 1
                    elif x in (']', ')'):
                        d -= 1
                    if x == ',' and d == 0 and cur:
                        while cur and cur[0] == '[':
                            cur = cur[self.skip_group(cur, 0, '[', ']'):]
                        if cur:
                            members.append((cur[0], cur[2:] if len(cur) > 1 and cur[1] == '=' else None))
                        cur = []
                    elif x != ',' or d:
                        cur.append(x)
                self.enums.append((scope, name, base, members))
                i = k
                continue
            if w == 'delegate' or w == 'event':
                while t[i] != ';':
                    i += 1
                continue
            # a member: field, constant, property, method, operator, indexer, constructor
            j = i
            depth = 0
            while True:
                x = t[j]
                if x in ('<', '[') and depth >= 0:
                    if x == '<':
                        depth += 1
                    else:
                        j = self.skip_group(t, j, '[', ']')
                        continue
                elif x == '>' and depth > 0:
                    depth -= 1
                elif x == '>>' and depth > 0:
                    depth = max(0, depth - 2)
                elif depth == 0 and x in (';', '{', '=', '(', '=>'):
                    break
                j += 1
            head = t[i:j]
            x = t[j]
            if x == '(':
                k = self.skip_group(t, j, '(', ')')
                while t[k] not in ('{', ';', '=>'):
                    k += 1
                if t[k] == '{':
                    i = self.skip_group(t, k, '{', '}')
                else:
                    while t[k] != ';':
                        k += 1
                    i = k + 1
                continue
            if x == '{':
                k = self.skip_group(t, j, '{', '}')
                if t[k] == '=':
                    while t[k] != ';':
                        k += 1
                    k += 1
                i = k
                continue
            if x == '=>':
                while t[j] != ';':
                    j += 1
                i = j + 1
                continue
            # field(s) or constant(s): head = type name, then '=' init or ';' or ',' more
            k = j
            decls = []
            name = head[-1]
            typ = head[:-1]
            fixed = None
            if 'fixed' in mods:
                pass
            init = None
            if x == '=':
                k = j + 1
                d = 0
                init = []
                while not (d == 0 and t[k] in (';', ',')):
                    if t[k] in '({[':
                        d += 1
                    elif t[k] in ')}]':
                        d -= 1
                    init.append(t[k])
                    k += 1
            decls.append((name, init))
            while t[k] == ',':
                k += 1
                n2 = t[k]
                k += 1
                init2 = None
                if t[k] == '=':
                    k += 1
                    d = 0
                    init2 = []
                    while not (d == 0 and t[k] in (';', ',')):
                        if t[k] in '({[':
                            d += 1
                        elif t[k] in ')}]':
                            d -= 1
                        init2.append(t[k])
                        k += 1
                decls.append((n2, init2))
            i = k + 1
            if 'const' in mods or ('static' in mods and 'readonly' in mods and ''.join(typ) in PRIM):
                for n, ini in decls:
                    if ini is not None:
                        self.consts.append((scope, n, ini, typ))
                continue
            if struct is not None and 'static' not in mods:
                for n, ini in decls:
                    struct['fields'].append((attrs, typ, n, 'fixed' in mods))
        return i


def main():
    out = sys.argv[1]
    p = Parser()
    links = []   # (struct, field, element struct, count field) from comments "// TYPE[countField]" / "// TYPE*"
    for f in sys.argv[2:]:
        text = open(f, encoding='utf-8-sig', errors='replace').read()
        cur = None
        for line in text.splitlines():
            m = re.match(r'\s*(?:public|internal)?\s*(?:unsafe\s+)?struct\s+(\w+)', line)
            if m:
                cur = m.group(1)
            m = re.match(r'\s*public\s+IntPtr\s+(\w+)\s*;\s*//\s*([A-Za-z_]\w*)\s*(?:\[(\w*)\]|(\*))', line)
            if m and cur:
                if m.group(4) or m.group(3):
                    links.append((cur, m.group(1), m.group(2), m.group(3) or ''))
        text = re.sub(r'^\s*#\s*(region|endregion|if|endif|else|elif|pragma|define|undef)\b[^\n]*', '', text, flags=re.M)
        t = tokens(text) + ['}', ';', ';']
        try:
            p.block(t, 0, [], None)
        except IndexError:
            if re.search(r'StructLayout|const int|enum ', text):
                sys.stderr.write('gen.py: could not parse %s\n' % f)

    # ---- constants and enum members: evaluate to integers
    values = {}      # qualified 'Owner.NAME' -> int ; also plain NAME -> int (first)
    pending = []
    int32 = set()   # constants of an int type: C#'s unchecked((int)0xFFFF0000) is negative
    for scope, n, ini, typ in p.consts:
        if ''.join(typ) in ('int', 'Int32'):
            int32.add((scope[-1] if scope else '') + '.' + n)
        if ''.join(typ) in ('string', 'String', 'float', 'double', 'bool', 'decimal', 'char', 'object') or '[' in ''.join(typ):
            continue
        pending.append((scope[-1] if scope else '', n, ini))
    int_enums = {name for scope, name, base, members in p.enums if base == 'int'}
    for scope, name, base, members in p.enums:
        prev = None
        for m, ex in members:
            if ex is None:
                ex = ['0'] if prev is None else ['(', name, '.', prev, ')', '+', '1']
            pending.append((name, m, ex, ))
            prev = m

    def ev(toks, owner):
        s = []
        for x in toks:
            if re.match(r'^0[xX][0-9a-fA-F]+[uUlL]*$', x):
                s.append(str(int(x.rstrip('uUlL'), 16)))
            elif re.match(r'^\d+[uUlL]*$', x):
                s.append(x.rstrip('uUlL'))
            elif x in ('int', 'uint', 'long', 'ulong', 'short', 'ushort', 'byte', 'unchecked', 'checked'):
                s.append('')
            elif x in ('(', ')', '+', '-', '*', '/', '<<', '>>', '|', '&', '~', '^', '.'):
                s.append(x if x != '/' else '//')
            elif re.match(r'^[A-Za-z_]\w*$', x):
                s.append('N_' + x)
            else:
                raise ValueError(x)
        expr = ' '.join(s)
        # qualified names: N_A . N_B -> value of A.B
        expr = re.sub(r'N_(\w+)(\s*\.\s*N_(\w+))+', lambda m: 'Q("' + re.sub(r'\bN_', '', m.group(0)).replace(' ', '') + '")', expr)
        expr = re.sub(r'\(\s*\)', '', expr)
        expr = re.sub(r'\bN_(\w+)', lambda m: 'Q("%s.%s")' % (owner, m.group(1)), expr)

        def Q(q):
            parts = q.split('.')
            for k in ('.'.join(parts[-2:]), q, owner + '.' + parts[-1]):
                if k in values:
                    return values[k]
            if len(parts) == 2 and parts[1] in plain and parts[0] == owner:
                return plain[parts[1]]
            raise KeyError(q)
        return int(eval(expr, {'Q': Q}))

    plain = {}
    for _ in range(10):
        rest = []
        for owner, n, ex in pending:
            try:
                v = ev(ex, owner)
            except Exception:
                rest.append((owner, n, ex))
                continue
            if owner + '.' + n in int32 or owner in int_enums:
                v = (v + 2 ** 31) % 2 ** 32 - 2 ** 31
            values[owner + '.' + n] = v
            plain.setdefault(n, v)
        if not rest or len(rest) == len(pending):
            pending = rest
            break
        pending = rest

    # ---- structs
    byname = {}
    for s in p.structs:
        byname.setdefault(s['name'], []).append(s)
    enums = {name: base for scope, name, base, m in p.enums}

    def cname(s):
        if len(byname[s['name']]) == 1:
            return s['name']
        return '_'.join(s['scope'][-1:] + [s['name']])

    def attr_info(attrs):
        info = {}
        for a in attrs:
            s = ' '.join(a)
            if 'MarshalAs' not in s:
                continue
            m = re.search(r'UnmanagedType\s*\.\s*(\w+)', s)
            info['ut'] = m.group(1) if m else ''
            m = re.search(r'SizeConst\s*=\s*([^,)]+(?:\s*[-+*]\s*[^,)]+)*)', s)
            if m:
                expr = m.group(1).strip().split()
                info['size'] = ev(expr, '')
        return info

    def resolve(typname, scope):
        base = typname.split('.')[-1]
        if base in byname:
            cands = byname[base]
            best = max(cands, key=lambda s: len([1 for a, b in zip(s['scope'] + [s['name']], scope) if a == b]))
            return best
        return None

    lines_struct = {}
    deps = {}
    tables = {}
    bad = set()
    unknown = set()
    for s in p.structs:
        cn = cname(s)
        body = []
        tab = []
        dep = set()
        for attrs, typ, n, fixed in s['fields']:
            info = attr_info(attrs)
            ts = ''.join(typ)
            if ts.startswith('System.'):
                ts = ts[7:]
            fname = n + '_' if n in CPP_RESERVED else n
            arr = ts.endswith('[]')
            if arr:
                ts = ts[:-2]
            count = info.get('size', 1) if arr else 1
            if fixed:
                pass
            if info.get('ut') in ('IUnknown', 'Interface', 'IDispatch', 'FunctionPtr', 'SysInt'):
                body.append('void* %s;' % fname)
                tab.append((n, fname, 'PTR', 1, None))
                continue
            if ts in ('string', 'String'):
                if info.get('ut') == 'ByValTStr':
                    body.append('char %s[%d];' % (fname, info['size']))
                    tab.append((n, fname, 'STR', info['size'], None))
                else:
                    body.append('char* %s;' % fname)
                    tab.append((n, fname, 'CSTR', 1, None))
                continue
            if ts in ('bool', 'Boolean'):
                if info.get('ut') in ('I1', 'U1'):
                    body.append('uint8_t %s%s;' % (fname, '[%d]' % count if arr else ''))
                    tab.append((n, fname, 'U8', count, None))
                else:
                    body.append('int32_t %s%s;' % (fname, '[%d]' % count if arr else ''))
                    tab.append((n, fname, 'I32', count, None))
                continue
            if ts in PRIM:
                ct, kind = PRIM[ts]
                # a byte buffer holds text when its name says so (szID, sName, stMsg); else it is a byte array
                if arr and ts in ('byte', 'Byte') and info.get('ut') == 'ByValArray' and n.startswith('s'):
                    body.append('char %s[%d];' % (fname, count))
                    tab.append((n, fname, 'STR', count, None))
                    continue
                if arr and info.get('ut') != 'ByValArray':
                    body.append('void* %s;' % fname)
                    tab.append((n, fname, 'PTR', 1, None))
                    continue
                body.append('%s %s%s;' % (ct, fname, '[%d]' % count if arr else ''))
                tab.append((n, fname, kind, count, None))
                continue
            short = ts.split('.')[-1]
            if short in enums:
                kind = ENUM_BASE.get(enums[short], 'I32')
                ct = {v[1]: v[0] for v in PRIM.values()}[kind]
                body.append('%s %s%s;' % (ct, fname, '[%d]' % count if arr else ''))
                tab.append((n, fname, kind, count, None))
                continue
            sub = resolve(ts, s['scope'] + [s['name']])
            if sub is not None and not (arr and info.get('ut') != 'ByValArray'):
                body.append('%s %s%s;' % (cname(sub), fname, '[%d]' % count if arr else ''))
                tab.append((n, fname, 'STRUCT', count, cname(sub)))
                dep.add(cname(sub))
                continue
            if ts.endswith('*') or re.match(r'^(On|Dele|GARNEMEX_On)', short):
                body.append('void* %s;' % fname)
                tab.append((n, fname, 'PTR', 1, None))
                continue
            # a reference type or a type not declared as a struct: no native layout
            bad.add(cn)
            if re.match(r'^(GARNEMEX|BVMAP|Layer)', cn):
                unknown.add('%s.%s: %s' % (cn, n, ''.join(typ)))
        lines_struct[cn] = (s['pack'], body)
        deps[cn] = dep
        tables[cn] = tab
    # drop structs that hold managed objects, and structs that depend on them
    changed = True
    while changed:
        changed = False
        for cn in list(lines_struct):
            if cn in bad or deps[cn] & bad:
                if cn not in bad:
                    bad.add(cn)
                lines_struct.pop(cn)
                changed = True
    order, done = [], set()

    def visit(cn, stack=()):
        if cn in done or cn not in lines_struct or cn in stack:
            return
        for d in sorted(deps[cn]):
            visit(d, stack + (cn,))
        done.add(cn)
        order.append(cn)
    for cn in sorted(lines_struct):
        visit(cn)

    o = []
    o.append('// Generated by stubs/ManagedLayer/gen.py from the C# interop declarations of 004_SelraRix: do not edit.')
    o.append('#pragma once')
    o.append('#include <cstdint>')
    o.append('#include <cstddef>')
    o.append('#include "fields.h"')
    o.append('')
    owners = {}
    for k, v in values.items():
        owner, n = k.rsplit('.', 1)
        owners.setdefault(owner or 'Global', []).append((n, v))
    structnames = set(byname)
    for owner in sorted(owners):
        if owner in structnames:
            continue
        o.append('namespace %s {' % owner)
        seen = set()
        for n, v in owners[owner]:
            if n in seen:
                continue
            seen.add(n)
            o.append('  constexpr long long %s = %dLL;' % (n + '_' if n in CPP_RESERVED else n, v))
        o.append('}')
    o.append('')
    for cn in order:
        pack, body = lines_struct[cn]
        o.append('#pragma pack(push, %d)' % pack)
        o.append('struct %s {' % cn)
        for b in body:
            o.append('  ' + b)
        o.append('};')
        o.append('#pragma pack(pop)')
    o.append('')
    for cn in order:
        o.append('extern const FieldDesc FD_%s[];' % cn)
    o.append('')
    o.append('#ifdef GARNEMEX_TABLES')
    for cn in order:
        o.append('const FieldDesc FD_%s[] = {' % cn)
        for n, fname, kind, count, sub in tables[cn]:
            o.append('  {"%s", offsetof(%s, %s), FK_%s, %d, sizeof(((%s*)0)->%s), %s, %s},' % (
                n, cn, fname, kind, count, cn, fname, ('FD_' + sub) if sub else 'nullptr',
                ('"%s"' % sub) if sub else 'nullptr'))
        o.append('  {nullptr, 0, FK_END, 0, 0, nullptr, nullptr}};')
    o.append('const StructDesc ALL_STRUCTS[] = {')
    for cn in order:
        o.append('  {"%s", sizeof(%s), FD_%s},' % (cn, cn, cn))
    o.append('  {nullptr, 0, nullptr}};')
    o.append('#define GEN_LINKS \\')
    for st, fld, el, cnt in links:
        if st in lines_struct and el in lines_struct and cnt is not None and not cnt.isdigit():
            o.append('  {"%s", "%s", "%s", "%s"}, \\' % (st, fld, el, cnt))
    o.append('')
    o.append('#endif')
    open(out, 'w').write('\n'.join(o) + '\n')
    for u in sorted(unknown):
        sys.stderr.write('gen.py: struct left out, field of unknown type %s\n' % u)
    if pending:
        sys.stderr.write('gen.py: %d constants without a value: %s\n' % (len(pending), ', '.join(
            '%s.%s' % (a, b) for a, b, c in pending[:8])))


if __name__ == '__main__':
    main()
