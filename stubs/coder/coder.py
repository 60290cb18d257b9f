#!/usr/bin/env python3
# Stand-in for the injector coder on the program's coder serial line (Form1.serialPort, src/ZALVOTRA/
# Form1.RefreshTimer, .CoderPhases, .CoderSerialReceive, .LicenseInfoPanel). socat gives it the coder end of a
# pseudo-terminal as its stdin/stdout (stubs/devices.sh); the program finds it through the FTDI stand-in's list
# (ZALVOTRA_FTDI_DEVICES, e.g. "x=;y=;62190=/tmp/zalvotra-coder").
# It answers in the frames Form1.OnSerialDataReceived reads (byte 1 = frame type); the coders' own command bytes
# are not in the repository, so any other request is taken as a question for the coder's identity:
# - a 7-byte frame whose bytes XOR to zero (the trigger frame of Form1.invia_PWM2) is sent back as received;
# - a 10-byte frame (the IIC code request Form1.ProcessIicCode makes in C3iConnection.Buffers.ael, code bytes
#   5..8) gets the licence result, type 50: byte 5 = licence state, byte 6 = check value (XOR of 5..8). The
#   coder's licence counts as expired (byte 5 = 1), unless a test has just sent "VALID" (answered "OK"): that
#   makes only the next licence result "not expired" (byte 5 = 0);
# - anything else gets the identity, type 1: byte 5 = version, bytes 6 and 7 = serial (byte 6 * 127 + byte 7).
# Usage: coder.py [SERIAL] (default 264)
import os
import select
import sys
from functools import reduce

serial = int(sys.argv[1]) if len(sys.argv) > 1 else 264
VERSION = 1
valid_once = False

while True:
    req = os.read(0, 512)
    if not req:
        break
    while select.select([0], [], [], 0.05)[0]:  # the rest of a request that came in pieces
        more = os.read(0, 512)
        if not more:
            break
        req += more
    x = reduce(lambda a, b: a ^ b, req, 0)
    if req == b"VALID":
        valid_once = True
        ans = b"OK"
    elif len(req) == 7 and x == 0:
        ans = req
    elif len(req) == 10:
        expired = 0 if valid_once else 1
        valid_once = False
        ans = bytes([0, 50, 0, 0, 0, expired, reduce(lambda a, b: a ^ b, req[5:9], 0), 0])
    else:
        ans = bytes([0, 1, 0, 0, 0, VERSION, serial // 127, serial % 127])
    os.write(1, ans)
