#!/usr/bin/env bash
# Builds the four parts, the stand-ins, the example and the tests, runs the example, starts the SQL Server
# stand-in, then runs every test under Mono (WinForms under Xvfb).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/Tests.csproj -nologo -v q
dotnet build examples/PackKim/PackKim.csproj -nologo -v q
dotnet build stubs/TdsServer/TdsServer.csproj -nologo -v q
(cd examples/PackKim && MONO_IOMAP=all mono bin/Debug/net48/PackKim.exe sample 77)
# The SQL Server stand-in that the database tests query, on 127.0.0.1,14330.
mono stubs/TdsServer/bin/Debug/net48/TdsServer.exe 14330 stubs/TdsServer/tables.txt &
tds=$!
trap 'kill $tds' EXIT
for _ in $(seq 100); do (echo > /dev/tcp/127.0.0.1/14330) 2>/dev/null && break; sleep 0.1; done
cd tests/bin/Debug/net48
MONO_IOMAP=all xvfb-run -a mono xunit.console.exe Tests.dll -appdomains denied
