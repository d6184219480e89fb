#!/bin/sh
# Builds the master database data/StreamingAssets/mst.7th (plain SQLite) from data/master.sql.
# Uses python3's sqlite3 module, so nothing needs installing. Usage: data/make_mst.sh [output file]
set -e
here=$(cd "$(dirname "$0")" && pwd)
out=${1:-$here/StreamingAssets/mst.7th}
rm -f "$out"
python3 - "$here/master.sql" "$out" <<'PY'
import sqlite3, sys
con = sqlite3.connect(sys.argv[2])
con.executescript(open(sys.argv[1], encoding="utf-8").read())
con.close()
PY
echo "wrote $out"
