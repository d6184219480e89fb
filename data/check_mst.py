#!/usr/bin/env python3
# Checks a master database against the code: for every class deriving from MasterBase<T> in src/,
# the table MasterBase.Load reads ("m" + snake case of the name without "Master") must exist with a
# column for each writable property (snake case, first character dropped, "_i_d" -> "ID"), of the
# type the driver hands back for it (INTEGER -> int, REAL -> float, TEXT -> string), with no NULL
# in number columns. Also the tables ScoutMaster/ScoutDropMaster read by name (m_raid_001_*).
# Usage: check_mst.py [path/to/mst.7th]
import glob, os, re, sqlite3, sys

root = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..")

def snake(s):
    return "".join("_" + c.lower() if c.isupper() else c for c in s)

def masters():
    for f in sorted(glob.glob(os.path.join(root, "src", "**", "*.cs"), recursive=True)):
        t = open(f, encoding="utf-8-sig", errors="replace").read()
        m = re.search(r"class\s+(\w+)\s*:\s*MasterBase<\1>", t)
        if not m:
            continue
        cols = []
        for pm in re.finditer(r"public\s+(?!static|const|class|enum|abstract)(?:new\s+)?([\w<>\[\],\.]+)\s+(\w+)\s*\{", t):
            i, depth = pm.end() - 1, 0
            for j in range(i, len(t)):
                depth += {"{": 1, "}": -1}.get(t[j], 0)
                if depth == 0:
                    break
            if re.search(r"\bset\b", t[i:j + 1]):
                cols.append((snake(pm.group(2))[1:].replace("_i_d", "ID"), pm.group(1)))
        tables = ["m" + snake(m.group(1).replace("Master", ""))]
        tables += re.findall(r'loadTable\("(\w+)"\)', t)
        for table in tables:
            yield table, cols

def main():
    db = sys.argv[1] if len(sys.argv) > 1 else os.path.join(root, "data", "StreamingAssets", "mst.7th")
    con = sqlite3.connect(db)
    errors, n = [], 0
    for table, cols in masters():
        n += 1
        have = {r[1]: r[2].upper() for r in con.execute("PRAGMA table_info(%s)" % table)}
        if not have:
            errors.append("missing table " + table)
            continue
        rows = con.execute("SELECT COUNT(*) FROM " + table).fetchone()[0]
        for col, typ in cols:
            want = {"string": "TEXT", "float": "REAL"}.get(typ, "INTEGER")
            if col not in have:
                errors.append("%s: missing column %s" % (table, col))
            elif have[col] != want:
                errors.append("%s.%s: %s, the property wants %s" % (table, col, have[col], want))
            elif want != "TEXT" and con.execute("SELECT COUNT(*) FROM %s WHERE %s IS NULL OR typeof(%s) != '%s'"
                                                % (table, col, col, want.lower())).fetchone()[0]:
                errors.append("%s.%s: NULL or mistyped value" % (table, col))
        print("%-28s %3d rows" % (table, rows))
    print("\n".join(errors) or "%d tables, every column the code reads is there" % n)
    return 1 if errors else 0

sys.exit(main())
