#!/usr/bin/env bash
# Starts the Grbl stand-in (grbl.py) on a pseudo-terminal linked as /dev/ttyUSB<n> (argument,
# default /dev/ttyUSB9), after building ptyshim.so, which stands in for the USB adapter's modem
# lines so that Mono can open the pty. Prints the LD_PRELOAD to start the program with.
# `start.sh --shim` only builds the shim and prints its path.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
if [ ! "$here/ptyshim.so" -nt "$here/ptyshim.c" ]; then
    gcc -shared -fPIC -O2 -o "$here/ptyshim.so.$$" "$here/ptyshim.c" -ldl
    mv -f "$here/ptyshim.so.$$" "$here/ptyshim.so"
fi
if [ "${1:-}" = "--shim" ]; then echo "$here/ptyshim.so"; exit 0; fi
echo "LD_PRELOAD=$here/ptyshim.so"
exec python3 "$here/grbl.py" "${1:-/dev/ttyUSB9}"
