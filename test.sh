#!/bin/bash
# Builds every part and runs the tests under Mono; prints "N passed, N failed".
set -o pipefail
cd "$(dirname "$0")"
dotnet build TELLAVEL.slnx -c Release -nologo -v q || exit 1
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
# The design-time editors show Windows Forms dialogs: without a display, run under Xvfb (Debian's xvfb).
x=$([ -z "$DISPLAY" ] && command -v xvfb-run >/dev/null && echo "xvfb-run -a")
$x mono "$runner" tests/TELLAVEL.Tests/bin/Release/net48/TELLAVEL.Tests.dll -noshadow -noappdomain | tee /tmp/xunit.out
rc=$?
line=$(grep -E "Total: [0-9]+" /tmp/xunit.out | tail -1)
total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/'); failed=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
errors=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
echo "$((total - failed)) passed, $((failed + errors)) failed"
exit $rc
