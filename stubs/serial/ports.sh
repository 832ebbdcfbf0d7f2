#!/bin/bash
# Stands in for serial hardware: builds the modem-line shim and starts two
# socat pseudo-terminal pairs, unless they are already up.
#   SECS line:      /dev/ttyUSB10 (the program's end) - /dev/ttyUSB11 (the tool's end)
#   generator line: /dev/ttyUSB20 (the program's end) - /dev/ttyUSB21 (the generator's end)
set -e
here="$(cd "$(dirname "$0")" && pwd)"
[ "$here/modemshim.so" -nt "$here/modemshim.c" ] || gcc -shared -fPIC -O2 -o "$here/modemshim.so" "$here/modemshim.c" -ldl
for pair in "10 11" "20 21"; do
    set -- $pair
    if [ ! -e "/dev/ttyUSB$1" ] || [ ! -e "/dev/ttyUSB$2" ]; then
        rm -f "/dev/ttyUSB$1" "/dev/ttyUSB$2"
        socat "pty,raw,echo=0,link=/dev/ttyUSB$1" "pty,raw,echo=0,link=/dev/ttyUSB$2" </dev/null >/dev/null 2>&1 &
        for _ in $(seq 50); do [ -e "/dev/ttyUSB$1" ] && [ -e "/dev/ttyUSB$2" ] && break; sleep 0.1; done
    fi
done
echo "LD_PRELOAD=$here/modemshim.so"
