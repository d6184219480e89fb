#!/bin/bash
# Starts the game: builds the master data and the programs, starts the server stand-in on a free
# loopback port, runs Boot against it (http_proxy set for Boot only) with the commands read from
# standard input (tap NAME, wait SECONDS, screen, quit), then stops the server.
# BOOT_BUILD_ARGS adds build arguments (e.g. "--artifacts-path /tmp/art"); BOOT_SERVER_AFTER=SECONDS starts
# the server only that long after the game.
set -e
root=$(cd "$(dirname "$0")/../.." && pwd)
cd "$root"
# the server stand-in keeps the account's tutorial step beside the device's storage (examples/Boot/out)
mkdir -p examples/Boot/out
export GAME_SERVER_STATE="$root/examples/Boot/out/server-tutorial.json"
sh data/make_mst.sh >/dev/null
dotnet build stubs/GameServer $BOOT_BUILD_ARGS -v q -nologo >/dev/null
dotnet build examples/Boot $BOOT_BUILD_ARGS -v q -nologo >/dev/null
server=$(dotnet build stubs/GameServer $BOOT_BUILD_ARGS -getProperty:TargetPath)
boot=$(dotnet build examples/Boot $BOOT_BUILD_ARGS -getProperty:TargetPath)

log=$(mktemp)
start_server() {
	dotnet "$server" "$1" >"$log" 2>&1 &
	pid=$!
	for i in $(seq 100); do
		grep -q "listening" "$log" && break
		kill -0 $pid 2>/dev/null || { cat "$log"; exit 1; }
		sleep 0.2
	done
	port=$(grep -o 'listening on http://127.0.0.1:[0-9]*' "$log" | grep -o '[0-9]*$')
	[ -n "$port" ] || { cat "$log"; exit 1; }
}
trap 'kill $pid 2>/dev/null; rm -f "$log"' EXIT
start_server 0
if [ -n "$BOOT_SERVER_AFTER" ]; then
	# the server stand-in is down at the start and comes up on the same port that many seconds later
	kill $pid; wait $pid 2>/dev/null || true
	echo "[run] server stand-in down; up on 127.0.0.1:$port in $BOOT_SERVER_AFTER s"
	(sleep "$BOOT_SERVER_AFTER"; exec dotnet "$server" "$port" >/dev/null 2>&1) &
	pid=$!
else
	echo "[run] server stand-in on 127.0.0.1:$port"
fi
http_proxy=http://127.0.0.1:$port dotnet "$boot"
