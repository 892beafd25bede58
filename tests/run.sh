#!/bin/bash
# Builds everything and runs the tests: starts the private MariaDB if none answers, and an X
# server (xvfb-run) when there is no display.
set -e
cd "$(dirname "$0")/.."
bash tests/db.sh
dotnet build tests/Tests.csproj -v q -nologo -clp:ErrorsOnly
dotnet build example/LibraryExample -v q -nologo -clp:ErrorsOnly
RUN=()
[ -n "$DISPLAY" ] || RUN=(xvfb-run -a -s "-screen 0 1280x1024x24")
set +e
"${RUN[@]}" dotnet test tests/Tests.csproj --no-build -nologo 2>&1 | tee /tmp/leg_tests.log
status=${PIPESTATUS[0]}
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\),.*/\2 passed, \1 failed/p' /tmp/leg_tests.log
exit $status
