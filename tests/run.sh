#!/usr/bin/env bash
# Builds the program, its stand-ins and the tests, then runs the tests under Mono inside Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build tests/BradaVex.Tests/BradaVex.Tests.csproj -nologo -v q
out=tests/BradaVex.Tests/bin/Debug/net48
# The pty shim lets Mono open the BMS stand-in's pseudo-terminal as a serial port (stubs/ptyshim).
gcc -shared -fPIC -o "$out/ptyshim.so" stubs/ptyshim/ptyshim.c -ldl
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
status=0
xvfb-run -a -s "-screen 0 1280x1024x24" env LD_PRELOAD="$PWD/$out/ptyshim.so" mono "$runner" "$out/BradaVex.Tests.dll" -parallel none -noshadow -xml "$out/results.xml" "$@" || status=$?
python3 - "$out/results.xml" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find('assembly')
print(f"{int(a.get('passed'))} passed, {int(a.get('failed')) + int(a.get('errors', 0))} failed, {a.get('skipped')} skipped")
PY
exit $status
