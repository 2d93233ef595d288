#!/usr/bin/env bash
# Builds every part, the examples and the stand-ins, then runs every test assembly under Mono.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
make -s -C stubs/native
dotnet build DriverSuite.sln -c Release -nologo -v q -clp:ErrorsOnly
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
rm -rf out/test-results && mkdir -p out/test-results
status=0
# One process per test assembly, so each loads its own part and the native stand-ins beside it.
for tests in tests/*/bin/Release/net48/*.Tests.dll; do
  mono "$runner" "$tests" -noshadow -noappdomain -xml "out/test-results/$(basename "$tests" .dll).xml" || status=$?
done
# The plain closing line: every assembly's counts added up.
cat out/test-results/*.xml | tr '>' '\n' | grep '<assembly ' \
  | sed -E 's/.* passed="([0-9]+)".* failed="([0-9]+)".*/\1 \2/' \
  | awk '{ p += $1; f += $2 } END { printf "%d passed, %d failed\n", p, f }'
exit $status
