#!/usr/bin/env bash
# Builds the native stand-in and every project; "bash build.sh test" also runs all the tests.
set -euo pipefail
cd "$(dirname "$0")"
mkdir -p stubs/ARAFPSCAN/bin
gcc -shared -fPIC -O2 -o stubs/ARAFPSCAN/bin/libARAFPSCAN.so stubs/ARAFPSCAN/ARAFPSCAN.c -lm
dotnet build TrustFinger.slnx
if [ "${1:-}" = test ]; then
    export LD_LIBRARY_PATH="$PWD/stubs/ARAFPSCAN/bin"
    dotnet test tests/TrustFinger.Tests --no-build
    xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
        tests/Demo.Tests/bin/Debug/net48/Demo.Tests.dll -noshadow
fi
