#!/usr/bin/env bash
# Starts the stand-in server when none is listening, then the game. Keys: a word a line (see README.md).
# GAMESERVER_ARGS passes options to the stand-in server, e.g. GAMESERVER_ARGS="--version 0.3" ./play.sh
set -u
cd "$(dirname "$0")"
grep -q "test.game.example" /etc/hosts || echo "127.0.0.1 test.game.example www.stats.example" >> /etc/hosts
flock /tmp/game-build.lock dotnet build Game.sln -c Release -nologo -v q > /tmp/game-build.log 2>&1 || { cat /tmp/game-build.log; exit 1; }
server=
if ! ss -ltn | grep -q ":12508 "; then
  dotnet stubs/GameServer/bin/Release/net10.0/GameServer.dll ${GAMESERVER_ARGS:-} > >(sed -u 's/^/[server] /') 2>&1 &
  server=$!
  for _ in $(seq 50); do ss -ltn | grep -q ":12508 " && break; sleep 0.2; done
fi
dotnet host/bin/Release/net10.0/Host.dll
status=$?
if [ -n "$server" ]; then kill -TERM "$server" 2>/dev/null; wait "$server" 2>/dev/null; fi
exit $status
