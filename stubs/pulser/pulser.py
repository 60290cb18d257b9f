#!/usr/bin/env python3
# Stand-in for the pulser board on its serial line (src/ZALVOTRA/BusConnection.cs, PulserInterfacing.cs).
# socat gives it the board end of a pseudo-terminal as its stdin/stdout (stubs/devices.sh). It keeps
# the board's settings as one byte per position, reads the 0xAA frames (length in two 7-bit bytes,
# XOR of bytes 0..6 zero, XOR of bytes 7..end zero, message type in byte 8, first and last position
# in bytes 9..12, data from byte 13), stores the data of a settings frame, and answers every frame
# the way BusConnection parses a reply: source and target swapped, type + 128, the same positions,
# the data now held at them.
import os

mem = bytearray(512)
buf = bytearray()


def xor(data):
    x = 0
    for b in data:
        x ^= b
    return x


def answer(req):
    first, last = req[9] * 128 + req[10], req[11] * 128 + req[12]
    data = mem[first:last + 1]
    n = 13 + len(data)
    a = bytearray([0xAA, n // 128, n & 127, req[4], req[3], req[5], 0, 0, req[8] | 128]) + req[9:13] + data
    a[6] = xor(a[:6])
    a[7] = xor(a[8:])
    os.write(1, bytes(a))


while True:
    chunk = os.read(0, 512)
    if not chunk:
        break
    buf += chunk
    while True:
        start = buf.find(0xAA)
        if start < 0:
            buf.clear()
            break
        del buf[:start]
        if len(buf) < 7:
            break
        n = buf[1] * 128 + buf[2]
        if xor(buf[:7]) != 0 or n < 13 or n > 512:
            del buf[0]
            continue
        if len(buf) < n:
            break
        frame, buf = buf[:n], buf[n:]
        if xor(frame[7:]) != 0:
            continue
        if frame[8] == 1:
            first = frame[9] * 128 + frame[10]
            mem[first:first + n - 13] = frame[13:]
        answer(frame)
