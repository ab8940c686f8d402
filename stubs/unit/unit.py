#!/usr/bin/env python3
r"""Stand-in fit-test unit (a device stand-in, not the real instrument).

Speaks the unit's line protocol (stubs/README.md) on a serial link or over the LAN.
Serial (--tty /dev/ttyUSB40): socat makes the pty, and the port is recorded as the CP210x driver
records its ports (HKLM\SYSTEM\CurrentControlSet\Enum\USB\VID_10C4&PID_EA60\<serial>\
Device Parameters, value PortName; Mono keeps that registry in files); both go when it stops.
Without --tty or --lan it answers on stdin/stdout. LAN (--lan HOST:PORT): a TCP client of the
PC's listener, reconnecting whenever the link closes.
It keeps its own state and computes every reading from the conditions given on its command line.
SIGUSR1 toggles "stop answering" (the unit still reads, but replies nothing).
Extending: every stubs/unit/cmd_*.py is run in this module's namespace before the command line
is parsed; it may add options (parser.add_argument) and commands (@command("NAME")).
"""
import argparse, glob, os, random, shutil, signal, socket, subprocess, sys, time

COMMANDS = {}


def command(name):
    """Registers a handler for the lines that start with name; it gets (unit, rest of the line)
    and returns the reply line(s) without CR, or None for no reply."""
    def reg(f):
        COMMANDS[name] = f
        return f
    return reg


ERR_COMMAND, ERR_PARAMETER = "ER:COMMAND", "ER:PARAMETER"
PHASES = ["AP", "AS", "MP", "MS"]      # CommUnit.REPORT_Current: ambient purge/sample, mask purge/sample

parser = argparse.ArgumentParser(description="stand-in fit-test unit")
parser.add_argument("--tty", help="serial: the pty to make, e.g. /dev/ttyUSB40")
parser.add_argument("--lan", metavar="HOST:PORT", help="LAN: connect to the PC's listener")
parser.add_argument("--serial", default="FT0001", help="serial number (WSER)")
parser.add_argument("--ambient", type=float, default=3000.0, help="ambient particle concentration, /cc")
parser.add_argument("--ff", type=float, default=200.0, help="fit factor of the simulated mask")
parser.add_argument("--filter", choices=["none", "inlet", "tube"], default="none",
                    help="zero filter on the inlet (all counts --zero) or a filter on the sample tube (fit factor --tube-ff)")
parser.add_argument("--zero", type=float, default=0.0, help="count with the zero filter on the inlet")
parser.add_argument("--tube-ff", type=float, default=50000.0, help="fit factor with the filter on the sample tube")
parser.add_argument("--n95", action="store_true", help="the unit has the N95 option (BV, H1, REALTIME ...,1)")
parser.add_argument("--n95-share", type=float, default=0.05, help="share of the ambient counted in N95 mode")
parser.add_argument("--mask-purge", type=float, default=5.0, help="mask purge seconds (PGT)")
parser.add_argument("--warn", default="00000000", help="the eight warning flags sent with readings")
parser.add_argument("--noise", type=float, default=0.0, help="random spread of each reading, percent")
parser.add_argument("--mute-after", type=float, default=0.0,
                    help="stop answering this many seconds after a measurement starts (REALTIME, VALVE1); 0: never")


class Unit:
    def __init__(self, args):
        self.a = args
        self.remote = False
        self.valve = 0          # 1: the ambient line, 0: the sample tube
        self.n95 = False        # H1/H0
        self.run = None         # running measurement: dict(no, start, times [ap, as, mp], n95)
        self.macro = 0          # last macro number handed out, 1..9
        self.muted = False
        self.mute_at = None
        self.status = ""

    def next_macro(self):
        self.macro = self.macro % 9 + 1
        return str(self.macro)

    def start(self, run):
        """A measurement starts: a REALTIME run, or (run None) the valve opened for F readings."""
        self.run = run or self.run
        if self.a.mute_after > 0:
            self.mute_at = time.time() + self.a.mute_after

    def phase(self):
        """(phase index 0..3, seconds in it) of the running measurement."""
        t = time.time() - self.run["start"]
        for i, d in enumerate(self.run["times"]):
            if t < d:
                return i, t
            t -= d
        return 3, t

    def reading(self, line, n95=None):
        """Concentration counted on 'ambient' or 'sample', from the conditions."""
        a = self.a
        if a.filter == "inlet":
            v = a.zero
        else:
            v = a.ambient * (a.n95_share if (self.n95 if n95 is None else n95) else 1.0)
            if line == "sample":
                v /= a.tube_ff if a.filter == "tube" else a.ff
        if a.noise:
            v *= max(0.0, random.gauss(1.0, a.noise / 100.0))
        return v

    def handle(self, line):
        if self.mute_at and time.time() >= self.mute_at:
            self.muted, self.mute_at = True, None
        if self.muted:
            return None
        names = [n for n in COMMANDS if line.startswith(n)]
        if not names:
            return ERR_COMMAND
        name = max(names, key=len)
        try:
            return COMMANDS[name](self, line[len(name):])
        except (ValueError, IndexError):
            return ERR_PARAMETER


def fmt(v):
    return "%.2f" % v


@command("REMOTE")
def remote(u, p):
    if p not in ("0", "1"):
        return ERR_PARAMETER
    u.remote = p == "1"
    return "REMOTEOK"


@command("WSER")
def wser(u, p):
    return "WSER" + u.a.serial


@command("STATUS")
def status(u, p):
    u.status = p
    return "STATUSOK"


@command("N")
def keep_alive(u, p):
    return "AN" if p == "" else ERR_PARAMETER


@command("BV")
def bv(u, p):
    return "BV" + ("1" if u.a.n95 else "0")


@command("PGT")
def pgt(u, p):
    return "PGT%d" % round(u.a.mask_purge * 100)


@command("H")
def h(u, p):
    if p not in ("0", "1") or (p == "1" and not u.a.n95):
        return ERR_PARAMETER
    u.n95 = p == "1"
    return "H" + p


@command("VALVE")
def valve(u, p):
    u.valve = {"0": 0, "1": 1}[p]
    if u.valve:
        u.start(None)
    return "VALVEOK"


@command("F")
def sample(u, p):
    if p:
        return ERR_PARAMETER
    line = "ambient" if u.valve else "sample"
    if u.run:
        line = "ambient" if u.phase()[0] < 2 else "sample"
    return ["AF", "%s;%d;%s" % (fmt(u.reading(line)), u.valve, u.a.warn)]


@command("REALTIME")
def realtime(u, p):
    f = p.strip().split(",")
    if len(f) not in (4, 5) or (len(f) == 5 and f[4] != "1"):
        return ERR_PARAMETER
    n95 = len(f) == 5
    if n95 and not u.a.n95:
        return ERR_PARAMETER
    times = [float(f[0]), float(f[1]), float(f[2]) if f[2] else u.a.mask_purge]
    int(f[3])                                  # the PC's polling interval, ms
    u.start(dict(no=u.next_macro(), start=time.time(), times=times, n95=n95, ex=0))
    return "AREALTIME" + u.run["no"]


def running(u, p):
    if not u.run or p != u.run["no"]:
        raise ValueError(p)


@command("REPORT")
def report(u, p):
    running(u, p)
    ph, t = u.phase()
    mask, amb = u.reading("sample", u.run["n95"]), u.reading("ambient", u.run["n95"])
    f = ["AREPORT" + p, PHASES[ph], str(u.run.get("ex", 0)), fmt(mask), fmt(amb),
         fmt(amb / mask if mask > 0 else 0), "%.1f" % t, "%.1f" % (time.time() - u.run["start"])]
    f += ["0"] * (30 - len(f)) + [u.a.warn]
    return ",".join(f)


@command("MSTOP")
def mstop(u, p):
    running(u, p)
    u.run = None
    return "MSTOPOK"


for _f in sorted(glob.glob(os.path.join(os.path.dirname(os.path.abspath(__file__)), "cmd_*.py"))):
    exec(compile(open(_f).read(), _f, "exec"))


def log(*m):
    print("unit %s:" % ARGS.serial, *m, file=sys.stderr, flush=True)


def serve(u, recv, send, enc):
    """Reads CR-ended lines and answers them until the link closes."""
    buf = b""
    while True:
        data = recv()
        if not data:
            return
        buf += data
        while b"\r" in buf:
            raw, buf = buf.split(b"\r", 1)
            line = raw.replace(b"\n", b"").decode(enc, "replace")
            if not line:
                continue
            reply = u.handle(line)
            reply = [reply] if isinstance(reply, str) else reply or []
            log(">", line, "<", " | ".join(reply) or "(no answer)")
            send("".join(r + "\r" for r in reply).encode("ascii"))


def main():
    u = Unit(ARGS)

    def toggle(*_):
        u.muted, u.mute_at = not u.muted, None
        log("muted" if u.muted else "answering")
    signal.signal(signal.SIGUSR1, toggle)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    log("pid", os.getpid())
    if ARGS.tty:
        key = os.path.join(os.environ.get("MONO_REGISTRY_PATH", "/etc/mono/registry"), "LocalMachine", "system",
                           "currentcontrolset", "enum", "usb", "vid_10c4&pid_ea60", ARGS.serial.lower())
        os.makedirs(os.path.join(key, "device parameters"), exist_ok=True)
        with open(os.path.join(key, "device parameters", "values.xml"), "w") as f:
            f.write('<values>\n<value name="PortName"\ntype="string">%s</value>\n</values>\n' % ARGS.tty)
        p = subprocess.Popen(["socat", "PTY,link=%s,raw,echo=0" % ARGS.tty, "STDIO"],
                             stdin=subprocess.PIPE, stdout=subprocess.PIPE)
        try:
            serve(u, lambda: os.read(p.stdout.fileno(), 4096), lambda b: (p.stdin.write(b), p.stdin.flush()), "utf-8")
        finally:
            p.terminate()
            shutil.rmtree(key, ignore_errors=True)
        return
    if not ARGS.lan:
        serve(u, lambda: os.read(0, 4096), lambda b: os.write(1, b), "utf-8")
        return
    host, port = ARGS.lan.rsplit(":", 1)
    while True:                                # a unit keeps trying to reach the PC
        try:
            s = socket.create_connection((host, int(port)))
        except OSError:
            time.sleep(1)
            continue
        log("connected to", ARGS.lan)
        try:
            serve(u, lambda: s.recv(4096), s.sendall, "utf-8")
        except OSError:
            pass
        s.close()
        log("link closed")
        time.sleep(1)


ARGS = parser.parse_args()
if __name__ == "__main__":
    main()
