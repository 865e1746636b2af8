#!/usr/bin/env python3
"""Stands in for a Grbl 1.1 controller on a USB serial port, for running SOLBENEX without a machine.

A pseudo-terminal is linked as /dev/ttyUSB<n> (argument, default /dev/ttyUSB9) and answered as Grbl 1.1
answers: `ok` per line, `error:N` for a line it cannot take, `<State|MPos:..|FS:..|WCO:..>` for `?`,
the `$$` listing ($N=value settable), `$X`, `$H`, `$G`, `$J=` jogs, the real-time bytes `!` `~` 0x85
0x18, and a machine position kept from G90/G91, G0-G3, G4, G92, G10 L2/L20 and G38.2 (stops at the
target as if touched). A move takes its length at its feed ($110 for rapids); meanwhile the state is
Run (Jog for jogs). A reset while moving raises ALARM:3, which `$X` clears. Not a device: no planner,
no acceleration, no limits. Replies end in "\r\n". The link is removed on exit.
"""
import os, re, signal, sys, time, tty

SETTINGS = {0: 10, 1: 25, 2: 0, 3: 0, 4: 0, 5: 0, 6: 0, 10: 1, 11: 0.010, 12: 0.002, 13: 0, 20: 0, 21: 0,
            22: 0, 23: 0, 24: 25.0, 25: 500.0, 26: 250, 27: 1.0, 30: 1000, 31: 0, 32: 0, 100: 250.0,
            101: 250.0, 102: 250.0, 110: 500.0, 111: 500.0, 112: 500.0, 120: 10.0, 121: 10.0, 122: 10.0,
            130: 200.0, 131: 200.0, 132: 200.0}
BANNER = "\r\nGrbl 1.1h ['$' for help]\r\n"
G_OK = {0, 1, 2, 3, 4, 10, 17, 18, 19, 20, 21, 38.2, 40, 54, 80, 90, 91, 92, 94}
M_OK = {0, 1, 2, 3, 4, 5, 7, 8, 9, 30}


def fmt(v):
    return ",".join("%.3f" % c for c in v)


class Grbl:
    def __init__(self, fd):
        self.fd, self.settings, self.alarm, self.line = fd, dict(SETTINGS), 0, b""
        self.pos = [0.0, 0.0, 0.0]      # 送られた移動の終点 (機械座標)
        self.g54, self.g92 = [0.0] * 3, [0.0] * 3
        self.moves, self.hold = [], None  # (始点, 終点, 開始時刻, 終了時刻, ジョグか)
        self.reset_modes()

    def reset_modes(self):
        self.motion, self.absolute, self.feed, self.spindle, self.speed = 0, True, 0.0, 5, 0.0

    def send(self, text):
        os.write(self.fd, (text + "\r\n").encode())

    def now(self):
        return self.hold if self.hold is not None else time.monotonic()

    def current(self):
        """Position now, and the move under way (None when standing)."""
        t = self.now()
        while self.moves and self.moves[0][3] <= t:
            self.moves.pop(0)
        if not self.moves:
            return list(self.pos), None
        a, b, t0, t1, jog = m = self.moves[0]
        k = max(0.0, min(1.0, (t - t0) / (t1 - t0)))
        return [p + (q - p) * k for p, q in zip(a, b)], m

    def stop(self):
        self.pos, _ = self.current()
        self.moves, self.hold = [], None

    def status(self):
        p, m = self.current()
        state = "Alarm" if self.alarm else "Hold:0" if self.hold is not None else \
            ("Jog" if m[4] else "Run") if m else "Idle"
        wco = [a + b for a, b in zip(self.g54, self.g92)]
        return "<%s|MPos:%s|FS:%d,%d|WCO:%s>" % (state, fmt(p), self.feed if m else 0, self.speed, fmt(wco))

    def move(self, target, seconds, jog=False):
        start = self.moves[-1][3] if self.moves else self.now()
        self.moves.append((list(self.pos), list(target), start, start + seconds + 1e-6, jog))
        self.pos = list(target)

    def realtime(self, c):
        _, m = self.current()
        if c == b"?":
            self.send(self.status())
        elif c in (b"!", b"\x85") and m and m[4]:
            self.stop()                                  # ジョグ中の ! と 0x85 はジョグ取消
        elif c == b"!" and m:
            self.hold = time.monotonic()
        elif c == b"~" and self.hold is not None:
            dt = time.monotonic() - self.hold
            self.moves = [(a, b, t0 + dt, t1 + dt, j) for a, b, t0, t1, j in self.moves]
            self.hold = None
        elif c == b"\x18":
            moving = m and self.hold is None
            self.stop()
            self.g92, self.line = [0.0] * 3, b""
            self.reset_modes()
            if moving:
                self.alarm = 3
                self.send("ALARM:3")
            os.write(self.fd, BANNER.encode())
            if self.alarm:
                self.send("[MSG:'$H'|'$X' to unlock]")

    def execute(self, line):
        """One line, comments and spaces removed, upper case; returns the status code."""
        if not line:
            return 0
        if line == "$$":
            for k, v in self.settings.items():
                self.send("$%d=%s" % (k, "%.3f" % v if isinstance(v, float) else v))
            return 0
        if line == "$X":
            if self.alarm:
                self.send("[MSG:Caution: Unlocked]")
            self.alarm = 0
            return 0
        if line == "$H":
            if not self.settings[22]:
                return 5
            self.stop()
            self.pos, self.alarm = [0.0] * 3, 0
            return 0
        if line == "$G":
            self.send("[GC:G%d G54 G17 G21 G%d G94 M%d M9 T0 F%g S%g]" % (
                self.motion, 90 if self.absolute else 91, self.spindle, self.feed, self.speed))
            return 0
        m = re.fullmatch(r"\$(\d+)=(.*)", line)
        if m:
            k = int(m.group(1))
            if k not in self.settings:
                return 3
            try:
                v = float(m.group(2))
            except ValueError:
                return 2
            if v < 0:
                return 4
            if k == 20 and v and not self.settings[22]:
                return 10
            self.settings[k] = v if isinstance(self.settings[k], float) else int(v)
            return 0
        if line.startswith("$J="):
            if self.alarm or self.hold is not None or (self.current()[1] and not self.current()[1][4]):
                return 8
            return self.gcode(line[3:], jog=True)
        if line.startswith("$"):
            return 3
        if self.alarm:
            return 9
        if self.current()[1] and self.current()[1][4]:
            return 9
        return self.gcode(line)

    def gcode(self, line, jog=False):
        words = re.findall(r"([A-Z])([-+]?[0-9]*\.?[0-9]*)", line)
        if "".join(a + b for a, b in words) != line:
            return 1
        if any(not re.search(r"\d", v) for _, v in words):
            return 2
        w = {}
        g = [float(v) for k, v in words if k == "G"]
        for k, v in words:
            if k not in "GMXYZIJKRFSPLNT":
                return 20
            if k != "G" and k != "M":
                w[k] = float(v)
        if any(x not in G_OK for x in g) or any(float(v) not in M_OK for k, v in words if k == "M"):
            return 20
        absolute = self.absolute
        absolute = False if 91 in g else True if 90 in g else absolute
        if not jog:
            self.absolute = absolute
        feed = w.get("F", 0.0 if jog else self.feed)
        for k, v in words:
            if k == "M":
                self.spindle = int(float(v)) if float(v) in (3, 4, 5) else self.spindle
        self.speed = w.get("S", self.speed)
        axes = [w.get(a) for a in "XYZ"]
        wco = [a + b for a, b in zip(self.g54, self.g92)]
        if 92 in g:
            self.g92 = [p - o - v if v is not None else r for p, o, v, r in zip(self.pos, self.g54, axes, self.g92)]
            return 0
        if 10 in g:
            if w.get("L") == 20:
                self.g54 = [p - o - v if v is not None else r for p, o, v, r in zip(self.pos, self.g92, axes, self.g54)]
            elif w.get("L") == 2:
                self.g54 = [v if v is not None else r for v, r in zip(axes, self.g54)]
            else:
                return 3
            return 0
        if 4 in g:
            self.move(self.pos, w.get("P", 0.0))
            return 0
        motion = next((x for x in g if x in (0, 1, 2, 3, 38.2)), None)
        if motion is not None and motion != 38.2 and not jog:
            self.motion = int(motion)
        if motion is None and not jog:
            motion = self.motion if any(v is not None for v in axes) else None
        if not jog:
            self.feed = feed
        if motion is None and not jog:
            return 0
        if (jog or motion != 0) and feed <= 0:
            return 22
        target = [(v + o if absolute else p + v) if v is not None else p for p, o, v in zip(self.pos, wco, axes)]
        length = sum((a - b) ** 2 for a, b in zip(target, self.pos)) ** 0.5
        self.move(target, length / (self.settings[110] if motion == 0 and not jog else feed) * 60.0, jog)
        if motion == 38.2:
            self.send("[PRB:%s:1]" % fmt(target))
        return 0

    def receive(self, data):
        for i in range(len(data)):
            c = data[i:i + 1]
            if c in (b"?", b"!", b"~", b"\x18", b"\x85") or c[0] >= 0x80:
                self.realtime(c)
            elif c in (b"\r", b"\n"):
                text = re.sub(r"\([^)]*\)|;.*", "", self.line.decode("ascii", "replace")).replace(" ", "").upper()
                self.line = b""
                code = self.execute(text)
                self.send("ok" if code == 0 else "error:%d" % code)
                print(text, "->", "ok" if code == 0 else "error:%d" % code, flush=True)
            else:
                self.line += c


def main():
    link = sys.argv[1] if len(sys.argv) > 1 else "/dev/ttyUSB9"
    master, slave = os.openpty()
    tty.setraw(slave)   # 本機が開く前もエコーしない
    if os.path.lexists(link):
        os.unlink(link)
    os.symlink(os.ttyname(slave), link)
    signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
    try:
        grbl = Grbl(master)
        os.write(master, BANNER.encode())
        print("Grbl stand-in on %s (%s)" % (link, os.ttyname(slave)), flush=True)
        while True:
            grbl.receive(os.read(master, 1024))
    except KeyboardInterrupt:
        pass
    finally:
        os.unlink(link)


if __name__ == "__main__":
    main()
