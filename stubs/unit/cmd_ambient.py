# Stand-in unit extension (Realtime, the generator's smart plug): the ambient concentration changes
# during a measurement, as the particle generator's output does. --ambient-steps "S:C,S:C,..." counts
# ambient C /cc from S seconds after the measurement starts (REALTIME, VALVE1); before the first
# step, --ambient.
parser.add_argument("--ambient-steps", default="", help='e.g. "0:5000,20:2000,90:6000": ambient C from S seconds into a measurement')
_unit_start, _unit_reading = Unit.start, Unit.reading


def _start_steps(self, run):
    self.steps_t0 = time.time()
    _unit_start(self, run)


def _reading_steps(self, line, n95=None):
    base = self.a.ambient
    t = time.time() - getattr(self, "steps_t0", time.time())
    for step in filter(None, self.a.ambient_steps.split(",")):
        s, c = step.split(":")
        if t >= float(s):
            self.a.ambient = float(c)
    try:
        return _unit_reading(self, line, n95)
    finally:
        self.a.ambient = base


Unit.start, Unit.reading = _start_steps, _reading_steps
