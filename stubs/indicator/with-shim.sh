#!/bin/bash
# Runs a command with ptyshim.so preloaded (built from ptyshim.c when missing), so that
# Mono's SerialPort can open the indicator stand-in's pseudo-terminal.
# Example: stubs/indicator/with-shim.sh xvfb-run -a dotnet test ElleTra.sln
here=$(cd "$(dirname "$0")" && pwd)
[ -f "$here/ptyshim.so" ] || gcc -shared -fPIC -o "$here/ptyshim.so" "$here/ptyshim.c" -ldl || exit 1
LD_PRELOAD="$here/ptyshim.so${LD_PRELOAD:+:$LD_PRELOAD}" exec "$@"
