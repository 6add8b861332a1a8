#!/usr/bin/env bash
# Builds the tests, then runs each test in a process of its own: the game keeps static state (one
# started game a process), so a test always meets the game as it starts, not as another test left it.
set -e
cd "$(dirname "$0")/.."
art=${ARTIFACTS:+--artifacts-path $ARTIFACTS}
dotnet build tests/Game.Tests $art -nologo -v q
names=$(dotnet test tests/Game.Tests $art --no-build --list-tests | sed -n 's/^    \([A-Za-z_]*\.[A-Za-z_0-9]*\)$/\1/p')
passed=0; failed=0
for name in $names; do
    if out=$(dotnet test tests/Game.Tests $art --no-build --filter "FullyQualifiedName=$name" 2>&1); then :; fi
    if printf '%s\n' "$out" | grep -qE '^Passed!.*Failed: +0, Passed: +1,'; then
        passed=$((passed + 1)); echo "passed $name"
    else
        failed=$((failed + 1)); echo "FAILED $name"; printf '%s\n' "$out" | grep -vE '^\s+at System\.' | tail -30
    fi
done
echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
