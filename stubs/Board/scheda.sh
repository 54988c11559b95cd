#!/usr/bin/env bash
# Joins the simulated board (stand-in) to the pseudo-terminal PORT with socat, and keeps the port's
# other side open so that the program may close and open it again. Runs until stopped.
# Usage: stubs/Board/scheda.sh PORT [--float]
cd "$(dirname "$0")"
socat pty,link="$1",raw,echo=0 EXEC:"mono bin/Debug/net48/Board.exe $2" &
SOCAT=$!
trap 'kill $SOCAT 2>/dev/null' EXIT TERM INT
while [ ! -e "$1" ]; do sleep 0.1; done
exec 3<>"$1"
wait $SOCAT
