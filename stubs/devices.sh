#!/bin/bash
# Starts or stops the stand-ins of the devices the program talks to, for a run of the program or
# of the tests: the bench's main board (board/board.py, UDP on 127.0.0.2:$BOARD_PORT), the pulser
# board (pulser/pulser.py behind a pseudo-terminal made by socat; the program's end is $PULSER_PTY),
# the injector coder (coder/coder.py, the same way on $CODER_PTY) and the CIV coding server
# (civ/civ.py, TCP on 127.0.0.1:$CIV_PORT).
# Run the program and the tests with LD_PRELOAD=/tmp/zalvotra-ptyline.so (pulser/ptyline.c) so that
# Mono opens the pseudo-terminal as a serial port. Usage: stubs/devices.sh start|stop
set -e
cd "$(dirname "$0")"
BOARD_PORT=${BOARD_PORT:-5020}
PULSER_PTY=${PULSER_PTY:-/tmp/zalvotra-pulser}
CODER_PTY=${CODER_PTY:-/tmp/zalvotra-coder}
CIV_PORT=${CIV_PORT:-5030}
PIDS=/tmp/zalvotra-devices.pids
case "$1" in
start)
    command -v socat >/dev/null || { echo "socat is missing (apt-get install socat)" >&2; exit 1; }
    gcc -shared -fPIC -o /tmp/zalvotra-ptyline.so pulser/ptyline.c -ldl
    python3 board/board.py "$BOARD_PORT" > /tmp/zalvotra-board.log 2>&1 &
    echo $! > $PIDS
    socat PTY,raw,echo=0,link="$PULSER_PTY" EXEC:"python3 $PWD/pulser/pulser.py" 2> /tmp/zalvotra-pulser.log &
    echo $! >> $PIDS
    socat PTY,raw,echo=0,link="$CODER_PTY" EXEC:"python3 $PWD/coder/coder.py" 2> /tmp/zalvotra-coder.log &
    echo $! >> $PIDS
    python3 civ/civ.py "$CIV_PORT" > /tmp/zalvotra-civ.log 2>&1 &
    echo $! >> $PIDS
    for i in $(seq 50); do [ -e "$PULSER_PTY" ] && [ -e "$CODER_PTY" ] && break; sleep 0.1; done
    echo "board: UDP 127.0.0.2:$BOARD_PORT  pulser: $PULSER_PTY  coder: $CODER_PTY  civ: TCP 127.0.0.1:$CIV_PORT  (LD_PRELOAD=/tmp/zalvotra-ptyline.so)"
    ;;
stop)
    [ -f $PIDS ] && kill $(cat $PIDS) 2>/dev/null || true
    rm -f $PIDS
    ;;
*)
    echo "usage: $0 start|stop" >&2; exit 2
    ;;
esac
