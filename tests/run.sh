#!/usr/bin/env bash
# Buduje program, zastępstwa i testy, uruchamia testy xunit pod mono (w xvfb-run, gdy brak
# ekranu) i wypisuje "N passed, N failed". Kod wyjścia różny od zera, gdy test nie przejdzie.
set -u
cd "$(dirname "$0")/.."
dotnet build eDeklaracjeKlasyka.sln -nologo -v q || exit 1
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
result=$(mktemp --suffix=.xml)
x=""; [ -z "${DISPLAY:-}" ] && x="xvfb-run -a"
MONO_IOMAP=all $x mono "$runner" tests/eDeklaracjeKlasyka.Tests/bin/Debug/net48/eDeklaracjeKlasyka.Tests.dll -noshadow -xml "$result"
rc=$?
passed=$(grep -o 'passed="[0-9]*"' "$result" | head -1 | tr -dc 0-9)
failed=$(grep -o 'failed="[0-9]*"' "$result" | head -1 | tr -dc 0-9)
errors=$(grep -o 'errors="[0-9]*"' "$result" | head -1 | tr -dc 0-9)
echo "${passed:-0} passed, $(( ${failed:-0} + ${errors:-0} )) failed"
rm -f "$result"
[ -n "$passed" ] || exit 1
exit $rc
