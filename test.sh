#!/usr/bin/env bash
# Builds the four parts, the stand-ins and the tests, then runs every test under Mono (WinForms under Xvfb).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/Tests.csproj -nologo -v q
dotnet build examples/PackKim/PackKim.csproj -nologo -v q
(cd examples/PackKim && MONO_IOMAP=all mono bin/Debug/net48/PackKim.exe sample 77)
cd tests/bin/Debug/net48
MONO_IOMAP=all xvfb-run -a mono xunit.console.exe Tests.dll -appdomains denied
