#!/bin/bash
# Builds libwinmm.so, the stand-in for winmm.dll (the Windows sound device API),
# into this folder. No service. Copy it beside the program for Mono to find it.
set -e
cd "$(dirname "$0")"
if ! command -v gcc >/dev/null || ! command -v make >/dev/null; then
    export DEBIAN_FRONTEND=noninteractive
    apt-get install -y -qq gcc make libc6-dev >/dev/null 2>&1 ||
        { apt-get update -qq && apt-get install -y -qq gcc make libc6-dev >/dev/null; }
fi
make -s
