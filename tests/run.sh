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
rm -f "$out"/results-*
if [ $# -gt 0 ]; then runs=("$*"); else runs=($(ls tests/BradaVex.Tests/*Tests.cs | xargs -n1 basename | sed 's/\.cs$//; s/^/-class=BradaVex.Tests./')); fi
n=0
for run in "${runs[@]}"; do
  n=$((n + 1))
  log="$PWD/$out/results-$n.log"
  # A display of its own for each process. The json reporter writes each result as it comes:
  # Mono can crash in libgdiplus while freeing fonts as the test domain unloads and then hang in
  # its crash reporter, so once the tests have finished the process gets 20 s.
  xvfb-run -a -s "-screen 0 1280x1024x24" env LD_PRELOAD="$PWD/$out/ptyshim.so" timeout 600 mono "$runner" "$out/BradaVex.Tests.dll" ${run/=/ } -parallel none -noshadow -json > "$log" 2>&1 &
  pid=$!
  waited=0
  while kill -0 $pid 2>/dev/null; do
    sleep 1
    if grep -q '"message":"testCollectionFinished"' "$log"; then waited=$((waited + 1)); [ $waited -lt 20 ] || pkill -KILL -P "$(pgrep -P $pid -x timeout)" || true; fi
  done
  wait $pid || true
  grep -v '^{"message"' "$log" || true
done
# Passes when every process finished its tests and none failed.
python3 - "$out" "${#runs[@]}" <<'PY'
import sys, os, json
passed = failed = skipped = 0
for n in range(1, int(sys.argv[2]) + 1):
    finished, name = False, ""
    for line in open(os.path.join(sys.argv[1], f"results-{n}.log"), errors="replace"):
        if not line.startswith('{"message"'):
            continue
        m = json.loads(line)
        kind = m["message"]
        name = m.get("testName", name)
        if kind == "testPassed": passed += 1
        elif kind == "testSkipped": skipped += 1
        elif kind == "testFailed":
            failed += 1
            print(f"[FAIL] {name}: {m.get('errorMessages') or ''}\n{''.join(m.get('stackTraces') or [])}")
        elif kind == "testCollectionFinished": finished = True
    if not finished:
        failed += 1
        print(f"[FAIL] run {n} ended before its tests finished")
print(f"{passed} passed, {failed} failed, {skipped} skipped")
sys.exit(1 if failed else 0)
PY
