#!/usr/bin/env python3
# Stand-in for the bench's main board on its UDP link (src/Connections, Ethernet_Communication).
# Listens on 127.0.0.2:PORT and answers each framed command with an answer frame of the same layout
# (Connections.Protocol.CAMPI: total length in byte 1, text from byte 6, closing byte that makes the
# XOR of the frame zero): the same header and number, the command's text. The two reads the program
# parses (Form1.ProcessBoardMessage: READ_VERSIONE "*I", READ_MATRICOLA "*00140810") also carry their
# field: the command and the field each closed by the separator SplitTokens splits on, (char)cvd(0),
# i.e. '\0' with the hidden-value stand-ins. The answer goes to 127.0.0.1:PORT, where the program
# listens. Usage: board.py PORT (stubs/devices.sh starts it).
import socket, sys

LUNGH_LO, INFO = 1, 6
READS = {b'*I': b'1.00', b'*00140810': b'0001'}  # firmware version, board serial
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
    text = frame[INFO:-1]
    if text in READS:
        text += b'\0' + READS[text] + b'\0'
    answer = bytearray(frame[:INFO]) + text
    answer[LUNGH_LO] = len(answer) + 1
    answer.append(xor(answer))
    s.sendto(bytes(answer), ('127.0.0.1', port))
