#!/bin/sh
# Builds the screen and its tests, then runs the tests with xunit's console runner under Mono.
set -e
cd "$(dirname "$0")"
dotnet build tests/UID02111A.Tests.csproj
mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/UID02111A.Tests.dll
