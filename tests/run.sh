#!/usr/bin/env bash
# Builds the program, its stand-ins and the tests, then runs the tests under Mono inside Xvfb.
# Each test class runs in a process of its own, as the program does: the program's state is
# static and its links leave threads behind. Arguments (xunit filters) run one process instead.
set -euo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build tests/BradaVex.Tests/BradaVex.Tests.csproj -nologo -v q
out=tests/BradaVex.Tests/bin/Debug/net48
# The pty shim lets Mono open the BMS stand-in's pseudo-terminal as a serial port (stubs/ptyshim).
gcc -shared -fPIC -o "$out/ptyshim.so" stubs/ptyshim/ptyshim.c -ldl
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
rm -f "$out"/results-*.xml
if [ $# -gt 0 ]; then runs=("$*"); else runs=($(ls tests/BradaVex.Tests/*Tests.cs | xargs -n1 basename | sed 's/\.cs$//; s/^/-class=BradaVex.Tests./')); fi
status=0
n=0
for run in "${runs[@]}"; do
  n=$((n + 1))
  # A display of its own for each process.
  xvfb-run -a -s "-screen 0 1280x1024x24" env LD_PRELOAD="$PWD/$out/ptyshim.so" timeout 600 mono "$runner" "$out/BradaVex.Tests.dll" ${run/=/ } -parallel none -noshadow -xml "$out/results-$n.xml" || status=1
done
python3 - "$out" "${#runs[@]}" <<'PY'
import sys, os, xml.etree.ElementTree as ET
passed = failed = skipped = 0
for n in range(1, int(sys.argv[2]) + 1):
    path = os.path.join(sys.argv[1], f"results-{n}.xml")
    if not os.path.exists(path):
        failed += 1  # the process died before writing its results
        continue
    a = ET.parse(path).getroot().find('assembly')
    passed += int(a.get('passed')); failed += int(a.get('failed')) + int(a.get('errors', 0)); skipped += int(a.get('skipped'))
print(f"{passed} passed, {failed} failed, {skipped} skipped")
PY
exit $status
