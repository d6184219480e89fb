#!/bin/bash
# Starts the game: builds the master data and the programs, starts the server stand-in on a free
# loopback port, runs Boot against it (http_proxy set for Boot only) with the commands read from
# standard input (tap NAME, wait SECONDS, screen, quit), then stops the server.
# BOOT_BUILD_ARGS adds build arguments (e.g. "--artifacts-path /tmp/art").
set -e
root=$(cd "$(dirname "$0")/../.." && pwd)
cd "$root"
sh data/make_mst.sh >/dev/null
dotnet build stubs/GameServer $BOOT_BUILD_ARGS -v q -nologo >/dev/null
dotnet build examples/Boot $BOOT_BUILD_ARGS -v q -nologo >/dev/null
server=$(dotnet build stubs/GameServer $BOOT_BUILD_ARGS -getProperty:TargetPath)
boot=$(dotnet build examples/Boot $BOOT_BUILD_ARGS -getProperty:TargetPath)

log=$(mktemp)
dotnet "$server" 0 >"$log" 2>&1 &
pid=$!
trap 'kill $pid 2>/dev/null; rm -f "$log"' EXIT
for i in $(seq 100); do
	grep -q "listening" "$log" && break
	kill -0 $pid 2>/dev/null || { cat "$log"; exit 1; }
	sleep 0.2
done
port=$(grep -o 'listening on http://127.0.0.1:[0-9]*' "$log" | grep -o '[0-9]*$')
[ -n "$port" ] || { cat "$log"; exit 1; }
echo "[run] server stand-in on 127.0.0.1:$port"
http_proxy=http://127.0.0.1:$port dotnet "$boot"
