#!/bin/bash
# Stand-in for serial hardware (Geiger counter, GPS receiver): installs what the
# pty device simulator (device.py) and the ioctl shim (libptyioctl.so) need and
# builds the shim. No service: tests start device.py themselves.
set -e
cd "$(dirname "$0")"
need=""
for p in gcc make libc6-dev python3; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    export DEBIAN_FRONTEND=noninteractive
    apt-get update -qq
    apt-get install -y -qq $need >/dev/null
fi
make -s libptyioctl.so
echo "serial stub ready: $(pwd)/libptyioctl.so, $(pwd)/device.py"
