"""MACRO for the stand-in unit (fit test and fit check, stubs/README.md): the unit runs the steps
the PC hands it, and REPORT gives the phase code of the running step, its number (the step count
once all have run) and the readings. Loaded by unit.py like every stubs/unit/cmd_*.py."""


@command("MACRO")
def macro(u, p):
    f = p.strip().split(",")
    n95 = f[-1] == "1"
    if n95:
        f = f[:-1]
        if not u.a.n95:
            return ERR_PARAMETER
    steps = [(PHASES.index(s[:2]), float(s[2:])) for s in f]   # e.g. AP4 -> (0, 4.0)
    u.start(dict(no=u.next_macro(), start=time.time(), times=[], steps=steps, n95=n95, ex=0))
    return "AMACRO" + u.run["no"]


_realtime_phase = Unit.phase


def _phase(self):
    steps = self.run.get("steps")
    if steps is None:
        return _realtime_phase(self)
    t = time.time() - self.run["start"]
    for i, (ph, d) in enumerate(steps):
        if t < d:
            self.run["ex"] = i
            return ph, t
        t -= d
    self.run["ex"] = len(steps)
    return steps[-1][0], t


Unit.phase = _phase
