#!/usr/bin/env bash
# Builds the solution and runs the tests on Mono, installing what this machine lacks first.
set -euo pipefail
cd "$(dirname "$0")/.."
if ! command -v mono >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete libmono-system-web-mvc3.0-cil
fi
bash scripts/start-activemq.sh
bash scripts/start-mariadb.sh
export MONO_IOMAP=all
out=$(mktemp)
set +e
dotnet test Backend.slnx 2>&1 | tee "$out"
rc=${PIPESTATUS[0]}
set -e
# The plain closing line: N passed, N failed.
awk '/Failed: +[0-9]+, Passed: +[0-9]+/ { gsub(",", ""); for (i = 1; i <= NF; i++) { if ($i == "Failed:") f += $(i+1); if ($i == "Passed:") p += $(i+1) } }
     END { printf "%d passed, %d failed\n", p, f }' "$out"
exit "$rc"
