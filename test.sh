#!/usr/bin/env bash
# 编译并在 Mono 下运行全部测试；最后一行为 "Tests: N passed, N failed"
set -uo pipefail
cd "$(dirname "$0")"
bash build.sh || exit 1
runner="$(dotnet nuget locals global-packages -l | sed "s/^global-packages: //")xunit.runner.console/2.9.3/tools/net472"
cp -n "$runner"/* build/
export MONO_IOMAP=all PATH="$PWD/build/stubs:$PATH"
timeout 1800 mono build/xunit.console.exe build/eScale.Tests.dll -noappdomain -parallel none -xml build/TestResult.xml | tee build/TestOutput.txt
code=${PIPESTATUS[0]}
summary=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' build/TestOutput.txt | tail -1)
read -r total errors failed skipped <<< "$(echo "$summary" | tr -dc '0-9 ' | tr -s ' ')"
echo "Tests: $(( ${total:-0} - ${errors:-0} - ${failed:-0} - ${skipped:-0} )) passed, $(( ${failed:-0} + ${errors:-0} )) failed"
[ "$code" = 0 ] && [ -n "$summary" ]
