"""Stand-in unit, validation check part (stubs/README.md): the filter the operator fits.

The validation check asks the operator for no filter, then the zero filter on the inlet, then a
filter on the sample tube. --filter-file FILE stands for those hands: the filter fitted now (none,
inlet or tube, as --filter) is read from FILE at every reading; a missing or empty file is none.
"""
parser.add_argument("--filter-file", help="file naming the filter fitted now (none, inlet, tube); read at every reading")
_reading = Unit.reading


def _fitted_reading(self, line, n95=None):
    if self.a.filter_file:
        try:
            with open(self.a.filter_file) as f:
                self.a.filter = f.read().strip() or "none"
        except OSError:
            self.a.filter = "none"
    return _reading(self, line, n95)


Unit.reading = _fitted_reading
