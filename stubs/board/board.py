#!/usr/bin/env python3
# Stand-in for the bench's main board on its UDP link (src/Connections, Ethernet_Communication).
# Listens on 127.0.0.2:PORT and answers each framed command with an answer frame of the same layout
# (Connections.Protocol.CAMPI: total length in byte 1, text from byte 6, closing byte that makes the
# XOR of the frame zero): the same header and number, the command's text. The answer goes to
# 127.0.0.1:PORT, where the program listens. Usage: board.py PORT (stubs/devices.sh starts it).
import socket, sys

LUNGH_LO, INFO = 1, 6
port = int(sys.argv[1])
s = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
s.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
s.bind(('127.0.0.2', port))


def xor(data):
    x = 0
    for b in data:
        x ^= b
    return x


while True:
    frame, _ = s.recvfrom(512)
    print(frame.hex(), flush=True)
    if len(frame) <= INFO or frame[LUNGH_LO] != len(frame) or xor(frame) != 0:
        continue
    answer = bytearray(frame[:INFO]) + frame[INFO:-1]
    answer[LUNGH_LO] = len(answer) + 1
    answer.append(xor(answer))
    s.sendto(bytes(answer), ('127.0.0.1', port))
