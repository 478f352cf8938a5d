#!/bin/bash
# Starts the program under the stand-ins (run ./test.sh once first to install and start them),
# with Xvfb where there is no display. WINMM_INPUT_WAV and WINMM_OUTPUT_WAV choose the sound files.
set -e
cd "$(dirname "$0")"
dotnet build src -v q -nologo
export MONO_IOMAP=all LD_PRELOAD="$PWD/stubs/serial/libptyioctl.so"
if [ -z "$DISPLAY" ]; then
    exec xvfb-run -a -s "-screen 0 1280x1024x24" mono src/bin/Debug/net48/RadLog.exe
fi
exec mono src/bin/Debug/net48/RadLog.exe
