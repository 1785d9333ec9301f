#!/bin/bash
# Starts the indicator stand-in: simulator.py answering on a pseudo-terminal that socat links
# as PORT (a name starting with COM) in the current folder. Stops with Ctrl+C.
# Usage: stubs/indicator/start.sh PORT --id ID [--fw FW] [--silent] [--bad-crc] [--exception FC=CODE]
# Example (Mimic with diagram): stubs/indicator/start.sh COM9 --id 0xE2431114 --fw 131332
here=$(cd "$(dirname "$0")" && pwd)
port=$1; shift
echo "Indicator stand-in on port $port in $PWD; start ElleTra from this folder through $here/with-shim.sh (LD_PRELOAD=$here/ptyshim.so)"
exec socat pty,raw,echo=0,link="$port" EXEC:"python3 $here/simulator.py $*"
