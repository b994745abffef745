#!/usr/bin/env bash
# Builds the three parts, the stand-ins and the tests, runs every test, and prints one line
# "N passed, N failed" summed over all test runs; exits non-zero on a build error or a failed test.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
results=$(mktemp -d)

dotnet build 001_PririTia/PririTia.csproj -c Release -nologo -v q
dotnet build 002_qualaZo/qualaZo.csproj -c Release -nologo -v q
dotnet build 003_LoginCheck/LoginCheck.csproj -c Release -nologo -v q

status=0
for t in tests/*.Tests; do
  name=$(basename "$t")
  dotnet build "$t/$name.csproj" -c Release -nologo -v q
  if grep -q '<TargetFramework>net48<' "$t/$name.csproj"; then
    runner=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48)/xunit.console.exe
    xvfb-run -a mono "$runner" "$t/bin/Release/net48/$name.dll" -noshadow -xml "$results/$name.xml" || status=1
  else
    dotnet test "$t/$name.csproj" -c Release --no-build -nologo --logger "trx;LogFileName=$results/$name.trx" || status=1
  fi
done

python3 - "$results" <<'PY'
import glob, sys, xml.etree.ElementTree as ET
passed = failed = 0
for f in glob.glob(sys.argv[1] + '/*.xml'):
    for a in ET.parse(f).getroot().iter('assembly'):
        passed += int(a.get('passed', 0)); failed += int(a.get('failed', 0)) + int(a.get('errors', 0) or 0)
for f in glob.glob(sys.argv[1] + '/*.trx'):
    for c in ET.parse(f).getroot().iter():
        if c.tag.endswith('Counters'):
            passed += int(c.get('passed', 0)); failed += int(c.get('failed', 0)) + int(c.get('error', 0))
print(f"{passed} passed, {failed} failed")
sys.exit(1 if failed else 0)
PY
exit $status
