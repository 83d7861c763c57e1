#!/usr/bin/env python3
# Stand-in for the PIC controller board (a device, not rebuilt here). It speaks the program's
# serial framing on stdin/stdout, so socat can hang it on a pseudo-terminal:
#   socat pty,raw,echo=0,link=/tmp/picboard EXEC:"python3 stubs/picboard.py"
# It holds a small table of panels, programs and steps, and keeps real state per socket: a
# started step counts down its seconds and goes idle at the end; pause and resume hold and
# continue the countdown; stop ends it.
import os, struct, sys, time

SOP, EOP, ESC, IDLE = 0xfc, 0xfd, 0xfe, 0xff
RED, BLUE, CUSTOM = 0x02, 0x04, 0x40
IDLE_S, RUNNING, PAUSED = 0, 2, 3
ATTACHED, EMPTY = 2, 0
ERR_NONE, ERR_UNSUPPORTED, ERR_PARAM, ERR_NOT_ATTACHED, ERR_STATE = 0, 1, 2, 3, 6

# socket -> (panel type, name, [(program name, cycles, [(flags, minutes, power, hz), ...])])
PANELS = {
    0: (1, "LW Panel", [("Rejuvenate", 2, [(RED, 1, 100, 10), (BLUE, 1, 80, 0)]),
                         ("Custom", 1, [(RED | CUSTOM, 2, 90, 100)])]),
    1: (2, "TLi Panel", [("Infusion", 1, [(BLUE, 1, 100, 0), (0, 1, 0, 0), (RED, 1, 70, 50)])]),
}
SIGNATURE, MAJOR, MINOR, SERIAL = "PICSTANDIN", 1, 2, 4242

class Socket:
    def __init__(self):
        self.state, self.remaining, self.started = IDLE_S, 0, 0.0
    def left(self):
        if self.state == RUNNING:
            left = self.remaining - (time.monotonic() - self.started)
            if left <= 0:
                self.state, self.remaining = IDLE_S, 0
                return 0
            return left
        return self.remaining if self.state == PAUSED else 0

sockets = [Socket() for _ in range(3)]

def name20(s):
    return s.encode("ascii")[:20].ljust(20, b"\0")

def answer(cmd, p):
    if cmd == 1:
        return ERR_NONE, name20(SIGNATURE) + bytes([MAJOR, MINOR]) + struct.pack("<I", SERIAL)
    if cmd == 24:
        return ERR_NONE, b"".join(struct.pack("<H", 350 + 100 * i if sockets[i].state == RUNNING else 5)
                                  for i in range(3))
    if not p or p[0] > 2:
        return ERR_PARAM, b""
    s, sock = p[0], sockets[p[0]]
    panel = PANELS.get(s)
    if cmd == 10:
        sock.left()
        return ERR_NONE, bytes([ATTACHED if panel else EMPTY, sock.state]) + struct.pack("<H", int(sock.left() + 0.999))
    if panel is None:
        return ERR_NOT_ATTACHED, b""
    try:
        if cmd == 11:
            return ERR_NONE, bytes([s, panel[0]]) + name20(panel[1]) + bytes([len(panel[2])])
        if cmd == 12:
            name, cycles, steps = panel[2][p[1]]
            return ERR_NONE, bytes([s, p[1]]) + name20(name) + bytes([len(steps), cycles])
        if cmd == 13:
            flags, minutes, power, hz = panel[2][p[1]][2][p[2]]
            return ERR_NONE, bytes([s, p[1], p[2], flags, minutes, power]) + struct.pack("<H", hz)
    except IndexError:
        return ERR_PARAM, b""
    if cmd == 14:
        sock.state, sock.remaining, sock.started = RUNNING, struct.unpack("<H", bytes(p[6:8]))[0], time.monotonic()
        return ERR_NONE, b""
    if cmd == 15:
        sock.state, sock.remaining = IDLE_S, 0
        return ERR_NONE, b""
    if cmd == 17:
        if sock.state != RUNNING:
            return ERR_STATE, b""
        sock.remaining, sock.state = sock.left(), PAUSED
        return ERR_NONE, b""
    if cmd == 18:
        if sock.state != PAUSED:
            return ERR_STATE, b""
        sock.state, sock.started = RUNNING, time.monotonic()
        return ERR_NONE, b""
    return ERR_UNSUPPORTED, b""

def frame(body):
    out = bytearray([SOP])
    for b in body:
        out += bytes([ESC, b ^ 0x20]) if b >= SOP else bytes([b])
    return bytes(out + bytes([EOP]))

def main():
    rd, wr = sys.stdin.fileno(), sys.stdout.fileno()
    body, started, escaped = bytearray(), False, False
    while True:
        data = os.read(rd, 256)
        if not data:
            return
        for b in data:
            if b == SOP:
                body, started, escaped = bytearray(), True, False
            elif not started or b == IDLE:
                continue
            elif b == EOP:
                started = False
                if len(body) >= 2 and body[0] == 0:
                    err, payload = answer(body[1], list(body[2:]))
                    os.write(wr, frame(bytes([1, body[1], err]) + payload))
            elif b == ESC:
                escaped = True
            else:
                body.append(b ^ 0x20 if escaped else b)
                escaped = False

if __name__ == "__main__":
    main()
