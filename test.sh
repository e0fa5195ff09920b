#!/usr/bin/env bash
# Builds the whole solution and runs the xunit tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tuan.sln -nologo -v q -clp:ErrorsOnly
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
export MONO_IOMAP=all
mono "$runner" tests/bin/Debug/net48/Tests.dll -parallel none "$@"
