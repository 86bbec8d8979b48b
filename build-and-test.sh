#!/bin/bash
# Builds both projects, the device stand-ins (stubs/) and the tests, then runs the tests under
# Mono on a virtual X display.
set -e
cd "$(dirname "$0")"
dotnet build tests/obralio.Tests.csproj -nologo -v q
cd tests/bin/Debug/net48
set +e
xvfb-run -a env MONO_IOMAP=all mono xunit.console.exe obralio.Tests.dll -parallel none -noshadow -appdomains denied | tee /tmp/obralio-tests.log
rc=${PIPESTATUS[0]}
# The runner's summary, as the plain closing line.
grep -o "Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*" /tmp/obralio-tests.log | tail -1 | awk -F'[:,] *' '{ print $2 - $4 - $6 " passed, " $4 + $6 " failed" }'
exit $rc
