#!/usr/bin/env bash
# Starts the program with the simulated board (stand-in) joined on the pseudo-terminal /tmp/motorboard,
# in a window (under xvfb-run where there is no display).
# Usage: stubs/avvia.sh [--float] [program arguments, e.g. /soloserver]
set -e
cd "$(dirname "$0")/.."
gcc -shared -fPIC -o stubs/Board/libptyioctl.so stubs/Board/ptyioctl.c -ldl
dotnet build MotorController.slnx -v q -nologo
SCHEDA=""
if [ "$1" = "--float" ]; then SCHEDA="--float"; shift; fi
stubs/Board/scheda.sh /tmp/motorboard $SCHEDA &
SCHEDA=$!
trap 'kill $SCHEDA 2>/dev/null' EXIT
export LD_PRELOAD=$PWD/stubs/Board/libptyioctl.so MONO_IOMAP=all
if [ -n "$DISPLAY" ]; then
    mono src/bin/Debug/net48/MotorController.exe "$@"
else
    xvfb-run -a mono src/bin/Debug/net48/MotorController.exe "$@"
fi
