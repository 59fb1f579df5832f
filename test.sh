#!/usr/bin/env bash
# Builds everything and runs every test, each in a process of its own (the game keeps static state).
set -u
cd "$(dirname "$0")"
grep -q "test.game.example" /etc/hosts || echo "127.0.0.1 test.game.example www.stats.example" >> /etc/hosts
dotnet build Game.sln -c Release -nologo -v q || exit 1
project=tests/Game.Tests/Game.Tests.csproj
names=$(dotnet test "$project" -c Release --no-build --list-tests | sed -n '/The following Tests are available/,$p' | tail -n +2 | sed 's/^ *//')
pass=0; fail=0
for name in $names; do
  if out=$(dotnet test "$project" -c Release --no-build --filter "FullyQualifiedName=$name" 2>&1); then
    pass=$((pass + 1)); echo "passed $name"
  else
    fail=$((fail + 1)); echo "FAILED $name"; echo "$out" | tail -n 60
  fi
done
echo "$pass passed, $fail failed"
[ "$fail" -eq 0 ] && [ "$pass" -gt 0 ]
