#!/usr/bin/env bash
# Builds the tests, then runs each test class in a process of its own: the game keeps static state
# (one started game a process), so classes that start it must not meet in one process.
set -e
cd "$(dirname "$0")/.."
art=${ARTIFACTS:+--artifacts-path $ARTIFACTS}
dotnet build tests/Game.Tests $art -nologo -v q
names=$(dotnet test tests/Game.Tests $art --no-build --list-tests | sed -n 's/^    \([A-Za-z_]*\)\.\([A-Za-z_0-9]*\)$/\1.\2/p')
passed=0; failed=0
for class in $(printf '%s\n' $names | cut -d. -f1 | sort -u); do
    filter=$(printf '%s\n' $names | grep "^$class\." | sed 's/^/FullyQualifiedName=/' | paste -sd'|')
    if out=$(dotnet test tests/Game.Tests $art --no-build --filter "$filter" 2>&1); then :; fi
    line=$(printf '%s\n' "$out" | grep -E '^(Passed|Failed)!' | tail -1)
    echo "$class: $line"
    p=$(printf '%s\n' "$line" | sed -n 's/.*Passed: *\([0-9]*\).*/\1/p'); f=$(printf '%s\n' "$line" | sed -n 's/.*Failed: *\([0-9]*\).*/\1/p')
    if [ -z "$line" ] || [ "${f:-1}" != 0 ]; then printf '%s\n' "$out" | grep -vE '^\s+at System\.' | tail -40; fi
    passed=$((passed + ${p:-0})); failed=$((failed + ${f:-1}))
done
echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
