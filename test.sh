#!/bin/bash
# Installs what the build and the tests need (Debian packages and the stand-ins in stubs/),
# builds the program and runs the tests under Xvfb, with HOME at a fresh folder. Run as root.
set -e
cd "$(dirname "$0")"
need=()
for p in mono-devel ca-certificates-mono xvfb xauth; do
    dpkg -s "$p" >/dev/null 2>&1 || need+=("$p")
done
if [ -z "$SKIP_SETUP" ] && [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi
[ -n "$SKIP_SETUP" ] || for s in stubs/*/setup.sh; do bash "$s"; done
dotnet build tests/RadLog.Tests -v q -nologo
export HOME_BEFORE="$HOME" DOTNET_CLI_HOME="$HOME" NUGET_PACKAGES="${NUGET_PACKAGES:-$HOME/.nuget/packages}"
export HOME="$(mktemp -d)" MONO_IOMAP=all LD_PRELOAD="$PWD/stubs/serial/libptyioctl.so"
log="$(mktemp)"
set -o pipefail
xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test --no-build tests/RadLog.Tests "$@" 2>&1 | tee "$log"
# The plain closing line: N passed, N failed.
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\).*/\2 passed, \1 failed/p' "$log" | tail -1
