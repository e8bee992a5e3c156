#!/usr/bin/env bash
# Builds everything and runs the tests with Mono under Xvfb, in the Swedish culture of the program's users.
set -uo pipefail
cd "$(dirname "$0")"
dotnet build CalvaFen.slnx -nologo -v q || exit 1
bash tests/start-sftp-server.sh || exit 1
out=$(mktemp)
LANG=sv_SE.UTF-8 MONO_IOMAP=all xvfb-run -a mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/Debug/net48/CalvaFen.Tests.dll "$@" 2>&1 | tee "$out"
rc=${PIPESTATUS[0]}
# The plain closing line: N passed, N failed.
sed -nE 's/.*Total: ([0-9]+), Errors: ([0-9]+), Failed: ([0-9]+), Skipped: ([0-9]+).*/echo "Tests: $((\1-\3-\4)) passed, \3 failed, \4 skipped"/p' "$out" | bash
rm -f "$out"
exit $rc
