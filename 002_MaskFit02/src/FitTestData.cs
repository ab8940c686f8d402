/*
 * Runs a respirator fit test, or a quick fit check, on several measuring units at once. Each unit
 * follows its own sequence of timed steps. When the window is shown, it fills the per-unit choices
 * and puts serial units under remote control. A 500 ms timer then tracks which units are
 * connected. Start builds a UnitRun for each checked unit and sends it a MACRO. From then on, each
 * tick polls REPORT, feeds the replies to that run and redraws the grid. When no unit is still
 * measuring, finished fit tests are stored in Db1, saved and optionally printed. Msr.DuringFlag
 * and the CommServer.UnitInfo flags carry the running state shared with the communication code.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace MaskFit02
{
    /// <summary>
    /// Fit test (ShowConfirmScreenFlag true: person, respirator and protocol per unit, confirmed,
    /// recorded) and fit check (false: the settings' quick check, nothing recorded). Each unit runs
    /// the steps of a MACRO command on its own; the form polls REPORT and works out the fit factors.
    /// </summary>
    public class FitTestData : Form
    {
        /// <summary>
        /// Unit ch's bit in the unit bit patterns that CommUnit and CommServer send to.
        /// </summary>
        public static readonly int[] UnitBitPattern = { 1, 2, 4, 8 };

        /// <summary>
        /// One unit's test: the exercises, the macro steps (phase index into
        /// CommUnit.REPORT_Current, seconds, exercise index) and the concentrations gathered per
        /// step (ambient in an ambient sample, mask in a mask sample).
        /// </summary>
        public class UnitRun
        {
            /// <summary>
            /// Person, Respirator and Protocol are set only for a fit test. A fit check leaves them
            /// null and never reaches Record.
            /// </summary>
            public People_Datas Person;
            public Respirator_Datas Respirator;
            public Protocol_Datas Protocol;
            public string[] Exercise;
            public bool[] Exclude;
            public int Algorithm;
            public double PassLevel;
            public bool N95;
            public bool EndOnFail;
            /// <summary>
            /// Each step is {phase index, seconds, exercise index}. Sum and Cnt are indexed in
            /// parallel with Steps.
            /// </summary>
            public List<int[]> Steps = new List<int[]>();
            public double[] Sum;
            public int[] Cnt;
            /// <summary>
            /// Highest step number the unit has reported so far. It never goes back. Reaching
            /// Steps.Count means the unit has run every step.
            /// </summary>
            public int Step;
            /// <summary>
            /// Index of the last reported phase code in CommUnit.REPORT_Current. It stays -1 until
            /// the first reply and after an unknown code. ShowResults uses it to index PhaseStr.
            /// </summary>
            public int Phase = -1;
            /// <summary>
            /// Ended early at a failed exercise (EndOnFail); Done once the unit has run every step.
            /// </summary>
            public bool Early;
            public bool Done;

            /// <summary>
            /// Steps as ProtocolDataEdit times them: Algorithm 0 puts ambient purge, ambient sample
            /// and mask purge before every counted exercise's mask sample; Algorithm 1 only before
            /// the first and the ambient purge and sample after the last. An excluded exercise gets
            /// its mask sample alone.
            /// </summary>
            public UnitRun(int ap, int asT, int mp, int alg, string[] ex, int[] ms, bool[] excl)
            {
                // Example with ap 4, asT 5, mp 11, ms {30,30,30} and exercise 2 excluded.
                // Algorithm 0 gives AP AS MP MS(1), then MS(2), then AP AS MP MS(3): nine steps.
                // Algorithm 1 gives AP AS MP MS(1), MS(2), MS(3), AP AS: eight steps.
                Exercise = ex;
                Exclude = excl;
                Algorithm = alg;
                int n = ex.Length;
                for (int i = 0; i < n; i++)
                {
                    // In Algorithm 1 the leading ambient steps come only with exercise 0, and only
                    // when it is counted. An excluded first exercise leaves no ambient sample at
                    // the start.
                    if (!excl[i] && (alg != 1 || i == 0))
                    {
                        Steps.Add(new[] { 0, ap, i });
                        Steps.Add(new[] { 1, asT, i });
                        Steps.Add(new[] { 2, mp, i });
                    }
                    Steps.Add(new[] { 3, ms[i], i });
                    // In Algorithm 1 the trailing ambient purge and sample are added only when the
                    // last exercise is counted.
                    if (alg == 1 && i == n - 1 && !excl[i])
                    {
                        Steps.Add(new[] { 0, ap, i });
                        Steps.Add(new[] { 1, asT, i });
                    }
                }
                // One running total and count per step. Only ambient and mask sample steps ever
                // receive values (see AddReport).
                Sum = new double[Steps.Count];
                Cnt = new int[Steps.Count];
            }

            /// <summary>
            /// The protocol's exercises up to the first empty name, passing at the respirator's
            /// level, in N95 mode for an N95-class respirator.
            /// </summary>
            public static UnitRun Of(Protocol_Datas p, Respirator_Datas r)
            {
                string[] ex;
                int[] ms;
                bool[] excl;
                // ProtocolData.Exercises returns the count n. The three arrays are cut to n, so
                // every per-exercise array here has exactly one entry per exercise.
                int n = ProtocolData.Exercises(p, out ex, out ms, out excl);
                return new UnitRun(p.AmbientPurge, p.AmbientSample, p.MaskPurge, p.Algorithm, ex.Take(n).ToArray(), ms.Take(n).ToArray(), excl.Take(n).ToArray())
                {
                    Protocol = p,
                    Respirator = r,
                    PassLevel = r.FitFactorPassLevel,
                    N95 = r.Class,
                    EndOnFail = p.EndOnExFitFactorFail && Msr.Setting.TerminateFittestEarly
                };
            }

            /// <summary>
            /// "MACRO AP4,AS5,MP11,MS30,..." (stubs/README.md).
            /// </summary>
            public string MacroCommand()
            {
                // Each step becomes its phase code from REPORT_Current followed by its seconds, in
                // Steps order. AddReport treats the unit's reported step number as an index into
                // this same list, so the two orders must stay in step.
                return "MACRO " + string.Join(",", Steps.Select(s => CommUnit.REPORT_Current[s[0]] + s[1]));
            }

            /// <summary>
            /// Mean of one step's gathered values, or NaN when that step has no values yet.
            /// </summary>
            private double Mean(int k)
            {
                return Cnt[k] > 0 ? Sum[k] / Cnt[k] : double.NaN;
            }

            /// <summary>
            /// Averages the means of the ambient sample steps (phase 1) that have at least one
            /// value. Each step counts equally, whatever its number of readings. Returns NaN when
            /// none has been sampled.
            /// </summary>
            public double AmbientMean()
            {
                double[] a = Enumerable.Range(0, Steps.Count).Where(k => Steps[k][0] == 1 && Cnt[k] > 0).Select(Mean).ToArray();
                return a.Length > 0 ? a.Average() : double.NaN;
            }

            /// <summary>
            /// Each exercise's fit factor: the ambient over the mean mask concentration of its mask
            /// sample, the ambient being the last ambient sample before it (Algorithm 0) or the mean
            /// of the ambient samples (Algorithm 1). A zero mask mean gives a value above
            /// FitFactors.Infinity, as in RealTimeData. NaN where nothing was sampled yet.
            /// </summary>
            public double[] ExerciseFF()
            {
                // Starts at NaN for every exercise, so an exercise still shows NaN if its mask
                // sample has no values yet or no ambient is known.
                double[] ff = Exercise.Select(x => double.NaN).ToArray();
                // In Algorithm 1 the single ambient is the current mean of all ambient samples.
                // Earlier fit factors are therefore recomputed whenever the trailing ambient
                // sample adds readings.
                double amb = Algorithm == 1 ? AmbientMean() : double.NaN;
                for (int k = 0; k < Steps.Count; k++)
                {
                    double m = Mean(k);
                    if (double.IsNaN(m))
                    {
                        continue;
                    }
                    // In Algorithm 0 the walk keeps the most recent sampled ambient. This relies
                    // on each ambient sample preceding its mask sample in Steps. An excluded
                    // exercise's lone mask sample uses the ambient of the counted exercise before
                    // it.
                    if (Steps[k][0] == 1 && Algorithm != 1)
                    {
                        amb = m;
                    }
                    else if (Steps[k][0] == 3 && !double.IsNaN(amb))
                    {
                        // Example: ambient 5000 and mask mean 50 give 100. A mask mean of 0 gives
                        // 5000 / 0.01 = 500000 plus FitFactors.Infinity. Overall subtracts
                        // Infinity again to recover 500000.
                        ff[Steps[k][2]] = m > 0 ? amb / m : amb / 0.01 + FitFactors.Infinity;
                    }
                }
                return ff;
            }

            /// <summary>
            /// Harmonic mean of the counted exercises' fit factors.
            /// </summary>
            public double Overall()
            {
                // Excluded exercises and those with no value yet are left out. Example: fit
                // factors 100 and 400 give s = 0.01 + 0.0025 = 0.0125, and 2 / 0.0125 = 160. If
                // nothing is counted, the result is NaN.
                double[] ff = ExerciseFF();
                double s = 0;
                int n = 0;
                for (int i = 0; i < ff.Length; i++)
                {
                    if (!Exclude[i] && !double.IsNaN(ff[i]))
                    {
                        // A value marked with FitFactors.Infinity is un-marked first, so a zero
                        // mask mean counts as ambient / 0.01 and not as the inflated value.
                        s += 1 / (ff[i] >= FitFactors.Infinity ? ff[i] - FitFactors.Infinity : ff[i]);
                        n++;
                    }
                }
                return n > 0 ? n / s : double.NaN;
            }

            /// <summary>
            /// An early end always fails the test. A NaN overall also fails, because comparing NaN
            /// with &gt;= is false.
            /// </summary>
            public bool OverallPass()
            {
                return !Early && Overall() >= PassLevel;
            }

            /// <summary>
            /// Takes one REPORT reply split on ',' ([1] phase code, [2] step, [3] mask, [4]
            /// ambient). Returns true once the unit has run every step, or, with EndOnFail, when a
            /// counted exercise's mask sample has ended below the pass level.
            /// </summary>
            public bool AddReport(List<string> f)
            {
                // The numbers are parsed with the invariant culture, so a decimal point is
                // expected whatever the PC's regional settings are.
                int k;
                double mask, amb;
                // A short or unparsable reply returns false and changes nothing. The caller's
                // no-reply counter is only reset, not increased, for such a reply.
                if (f.Count < 5 || !int.TryParse(f[2], out k) || !double.TryParse(f[3], NumberStyles.Float, CultureInfo.InvariantCulture, out mask) || !double.TryParse(f[4], NumberStyles.Float, CultureInfo.InvariantCulture, out amb))
                {
                    return false;
                }
                // These fit factors come from the values gathered before this reply, which is when
                // the steps being passed have just finished.
                double[] ff = ExerciseFF();
                // Each step between the last known step and the reported one is checked once, as
                // the unit moves past it. A NaN fit factor is never below the pass level, so an
                // unsampled exercise cannot end the test.
                for (int j = Step; j < k && j < Steps.Count; j++)
                {
                    if (EndOnFail && Steps[j][0] == 3 && !Exclude[Steps[j][2]] && ff[Steps[j][2]] < PassLevel)
                    {
                        Early = true;
                    }
                }
                // IndexOf gives -1 for a code not in REPORT_Current. That never matches a step
                // phase, so such a reply adds no value but still advances Step.
                Phase = CommUnit.REPORT_Current.IndexOf(f[1]);
                // Values are counted only when the reported phase is the phase planned for that
                // step and is odd, meaning ambient sample (1) or mask sample (3). Purge readings
                // are never averaged.
                if (k >= 0 && k < Steps.Count && Phase == Steps[k][0] && Phase % 2 == 1)
                {
                    double v = Phase == 1 ? amb : mask;
                    // A negative reading is ignored and not counted.
                    if (v >= 0)
                    {
                        Sum[k] += v;
                        Cnt[k]++;
                    }
                }
                Step = Math.Max(Step, k);
                // Example: with nine steps, a report of step 9 sets Done. A negative or
                // out-of-range step adds nothing, and Math.Max keeps Step where it was.
                Done = Step >= Steps.Count;
                return Early || Done;
            }

            /// <summary>
            /// The result: the person, protocol and respirator copied member by member, then the
            /// test's own values. The due date is Period months after the test date.
            /// </summary>
            public FitTest_Datas Record(string serial, string op, string opCompany, DateTime now)
            {
                // Person, Protocol and Respirator must be set, so this works only for a fit test
                // run.
                FitTest_Datas d = new FitTest_Datas();
                d.FirstName = Person.FirstName;
                d.MiddleName = Person.MiddleName;
                d.LastName = Person.LastName;
                d.IdNumber = Person.IdNumber;
                d.Company = Person.Company;
                d.Location = Person.Location;
                d.PeopleNote = Person.PeopleNote;
                d.Custom1Label = Person.Custom1Label;
                d.Custom1Data = Person.Custom1Data;
                d.Custom2Label = Person.Custom2Label;
                d.Custom2Data = Person.Custom2Data;
                d.Custom3Label = Person.Custom3Label;
                d.Custom3Data = Person.Custom3Data;
                d.Custom4Label = Person.Custom4Label;
                d.Custom4Data = Person.Custom4Data;
                d.MaskSize = Person.MaskSize;
                d.ProtocolName = Protocol.ProtocolName;
                d.AmbientPurge = Protocol.AmbientPurge;
                d.AmbientSample = Protocol.AmbientSample;
                d.MaskPurge = Protocol.MaskPurge;
                d.Exercise1 = Protocol.Exercise1; d.MaskSample1 = Protocol.MaskSample1; d.Exclude1 = Protocol.Exclude1;
                d.Exercise2 = Protocol.Exercise2; d.MaskSample2 = Protocol.MaskSample2; d.Exclude2 = Protocol.Exclude2;
                d.Exercise3 = Protocol.Exercise3; d.MaskSample3 = Protocol.MaskSample3; d.Exclude3 = Protocol.Exclude3;
                d.Exercise4 = Protocol.Exercise4; d.MaskSample4 = Protocol.MaskSample4; d.Exclude4 = Protocol.Exclude4;
                d.Exercise5 = Protocol.Exercise5; d.MaskSample5 = Protocol.MaskSample5; d.Exclude5 = Protocol.Exclude5;
                d.Exercise6 = Protocol.Exercise6; d.MaskSample6 = Protocol.MaskSample6; d.Exclude6 = Protocol.Exclude6;
                d.Exercise7 = Protocol.Exercise7; d.MaskSample7 = Protocol.MaskSample7; d.Exclude7 = Protocol.Exclude7;
                d.Exercise8 = Protocol.Exercise8; d.MaskSample8 = Protocol.MaskSample8; d.Exclude8 = Protocol.Exclude8;
                d.Exercise9 = Protocol.Exercise9; d.MaskSample9 = Protocol.MaskSample9; d.Exclude9 = Protocol.Exclude9;
                d.Exercise10 = Protocol.Exercise10; d.MaskSample10 = Protocol.MaskSample10; d.Exclude10 = Protocol.Exclude10;
                d.Exercise11 = Protocol.Exercise11; d.MaskSample11 = Protocol.MaskSample11; d.Exclude11 = Protocol.Exclude11;
                d.Exercise12 = Protocol.Exercise12; d.MaskSample12 = Protocol.MaskSample12; d.Exclude12 = Protocol.Exclude12;
                d.Period = Protocol.Period;
                d.Algorithm = Protocol.Algorithm;
                d.Manufacturer = Respirator.Manufacturer;
                d.Model = Respirator.Model;
                d.MaskStyle = Respirator.MaskStyle;
                d.Approval = Respirator.Approval;
                d.Description = Respirator.Description;
                d.Class = Respirator.Class;
                d.ProtocolModel = Protocol.Model;
                // Date and time are stored as invariant-culture text, so the format does not
                // follow the PC's regional settings.
                d.TestDate = now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                d.TestTime = now.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                // AddMonths keeps the day of month where it can. Protocol.Period is counted in
                // months from the test date.
                d.DueDate = now.AddMonths(Protocol.Period).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                d.Operator = op;
                d.OperatorCompany = opCompany ?? "";
                d.SerialNumber = serial;
                d.FitFactorPassLevel = PassLevel;
                double[] ff = ExerciseFF();
                // There are always twelve slots. Slots past the exercise count stay 0 and false.
                // An exercise with no fit factor is stored as 0 and so is recorded as failed.
                double[] f = new double[12];
                bool[] pass = new bool[12];
                for (int i = 0; i < ff.Length; i++)
                {
                    f[i] = double.IsNaN(ff[i]) ? 0 : ff[i];
                    // Pass is set against the pass level for excluded exercises too. Only the
                    // overall value leaves them out.
                    pass[i] = f[i] >= PassLevel;
                }
                d.FitFactor1 = f[0]; d.Pass1 = pass[0];
                d.FitFactor2 = f[1]; d.Pass2 = pass[1];
                d.FitFactor3 = f[2]; d.Pass3 = pass[2];
                d.FitFactor4 = f[3]; d.Pass4 = pass[3];
                d.FitFactor5 = f[4]; d.Pass5 = pass[4];
                d.FitFactor6 = f[5]; d.Pass6 = pass[5];
                d.FitFactor7 = f[6]; d.Pass7 = pass[6];
                d.FitFactor8 = f[7]; d.Pass8 = pass[7];
                d.FitFactor9 = f[8]; d.Pass9 = pass[8];
                d.FitFactor10 = f[9]; d.Pass10 = pass[9];
                d.FitFactor11 = f[10]; d.Pass11 = pass[10];
                d.FitFactor12 = f[11]; d.Pass12 = pass[11];
                double o = Overall();
                d.OverallFitFactor = double.IsNaN(o) ? 0 : o;
                // Computed from the same data as Overall above, so an early end records a failed
                // overall even when the stored overall fit factor reaches the pass level.
                d.OverallPass = OverallPass();
                double a = AmbientMean();
                d.AverageAmbient = double.IsNaN(a) ? 0 : a;
                return d;
            }
        }

        /// <summary>
        /// True for a recorded fit test, false for a fit check. It also decides in
        /// InitializeComponent which controls and grid columns are visible.
        /// </summary>
        private readonly bool ShowConfirmScreenFlag;
        /// <summary>
        /// 0 before the window is shown and again once closing is allowed. 1 while
        /// FitTestData_Shown runs. 2 once ready. Handlers do nothing below 2, so combo events
        /// raised while filling the boxes are ignored.
        /// </summary>
        private int FormLoadCompleted = 0;
        /// <summary>
        /// Set while a tick or a start is running. A timer tick that arrives during a start or a
        /// long tick returns at once and does not poll units halfway through.
        /// </summary>
        private bool PreventReEntryFlag = false;
        /// <summary>
        /// Set by the Start/Stop button while running. The next tick stops polling, ends every unit
        /// and records nothing.
        /// </summary>
        private bool HalfwayStopInstruction = false;
        /// <summary>
        /// One run per unit slot. It is null for an unused unit and for one that ended with an
        /// error, which keeps it out of ShowResults and out of the records.
        /// </summary>
        private UnitRun[] Runs = new UnitRun[(int)UnitEnum.ENUM_MAX];
        /// <summary>
        /// 1 where the unit runs in N95 mode. It is passed with every command and tells UnitEnd to
        /// send H0.
        /// </summary>
        private int[] N95Mode = new int[(int)UnitEnum.ENUM_MAX];
        /// <summary>
        /// Last connection state seen per unit. The check box is changed only on a change of state,
        /// so a user who unchecks a connected unit keeps that choice.
        /// </summary>
        private bool[] WasConnected = new bool[(int)UnitEnum.ENUM_MAX];
        /// <summary>
        /// Db1 index of each entry of the person combo boxes (inactive people are left out).
        /// </summary>
        private List<int> PeopleIdx = new List<int>();
        /// <summary>
        /// Indexed by UnitRun.Phase, so the order follows REPORT_Current: ambient purge, ambient
        /// sample, mask purge, mask sample.
        /// </summary>
        private static readonly string[] PhaseStr =
        {
            Properties.Resources.RealTimeData_Status_Ambient_Purge, Properties.Resources.RealTimeData_Status_Ambient_Sample,
            Properties.Resources.RealTimeData_Status_Mask_Purge, Properties.Resources.RealTimeData_Status_Mask_Sample
        };

        public FitTestData(bool ShowConfirmScreenFlag)
        {
            this.ShowConfirmScreenFlag = ShowConfirmScreenFlag;
            InitializeComponent();
        }

        /// <summary>
        /// Shown can fire more than once, and the guard makes the setup run only once.
        /// </summary>
        private void FitTestData_Shown(object sender, EventArgs e)
        {
            if (FormLoadCompleted > 0)
            {
                return;
            }
            FormLoadCompleted = 1;
            Msr.ChineseLangFontChkForm(this);
            Icon = Properties.Resources.AcuuFit9000;
            Text = ShowConfirmScreenFlag ? Properties.Resources.MenuMain_Fit_Test : Properties.Resources.MENU_FitCheck;
            Msr.SoftwareTitleDisp(this);
            for (int i = 0; i < Msr.Db1.People_Data.Count; i++)
            {
                if (!Msr.Db1.People_Data[i].Inactive)
                {
                    PeopleIdx.Add(i);
                }
            }
            // Operators are listed by "first last" with duplicates dropped. StopOperation looks up
            // the operator's company by this same text.
            foreach (People_Datas p in Msr.Operator_Data)
            {
                string s = p.FirstName + " " + p.LastName;
                if (!comboBox1.Items.Contains(s))
                {
                    comboBox1.Items.Add(s);
                }
            }
            if (comboBox1.Items.Count > 0)
            {
                comboBox1.SelectedIndex = 0;
            }
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                PeopleCombo[ch].Items.AddRange(PeopleIdx.Select(i => (object)PersonName(Msr.Db1.People_Data[i])).ToArray());
                RespiratorCombo[ch].Items.AddRange(Msr.Db1.Respirator_Data.Select(r => (object)(r.Manufacturer + " " + r.Model)).ToArray());
                ProtocolCombo[ch].Items.AddRange(Msr.Db1.Protocol_Data.Select(p => (object)p.ProtocolName).ToArray());
                // The last chosen person is preselected when active. Otherwise IndexOf gives -1
                // and the first entry is chosen, or none when there are no active people.
                PeopleCombo[ch].SelectedIndex = Math.Max(PeopleIdx.IndexOf(Msr.SelectPeopleNo), PeopleIdx.Count > 0 ? 0 : -1);
                // A remembered respirator or protocol index is used only when it is still inside
                // the list. Otherwise the first entry is chosen, or none if the list is empty.
                RespiratorCombo[ch].SelectedIndex = Msr.SelectRespiratorNo >= 0 && Msr.SelectRespiratorNo < Msr.Db1.Respirator_Data.Count ? Msr.SelectRespiratorNo : RespiratorCombo[ch].Items.Count > 0 ? 0 : -1;
                ProtocolCombo[ch].SelectedIndex = Msr.Setting.ProtocolNo >= 0 && Msr.Setting.ProtocolNo < Msr.Db1.Protocol_Data.Count ? Msr.Setting.ProtocolNo : ProtocolCombo[ch].Items.Count > 0 ? 0 : -1;
            }
            Msr.DuringFlag = false;
            // As in RealTimeData, serial units are under remote control while the window is open,
            // and units are looked for while it is.
            SendAll("REMOTE1", RecvKindEnum.REMOTEOK, CommUnit.ConnectedBits(), true);
            // Lets CommServer keep looking for units while the form is idle. UnitConnectInfoDisp
            // shows the result on each tick.
            CommServer.InstructTryFlag = true;
            FormLoadCompleted = 2;
            UnitConnectInfoDisp();
            dataGridView1.CurrentCell = null;
            timer1.Start();
        }

        private static string PersonName(People_Datas p)
        {
            return p.LastName + ", " + p.FirstName + (string.IsNullOrEmpty(p.IdNumber) ? "" : " (" + p.IdNumber + ")");
        }

        private void FitTestData_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while the window is still loading and while units are measuring.
            // The operator must stop first.
            if (FormLoadCompleted < 2 || Msr.DuringFlag)
            {
                e.Cancel = true;
                return;
            }
            FormLoadCompleted = 0;
        }

        /// <summary>
        /// The timer is stopped before REMOTE0 so no further poll reaches the units once they leave
        /// remote control.
        /// </summary>
        private void FitTestData_FormClosed(object sender, FormClosedEventArgs e)
        {
            timer1.Stop();
            SendAll("REMOTE0", RecvKindEnum.REMOTEOK, CommUnit.ConnectedBits(), true);
            Msr.DuringFlag = false;
        }

        /// <summary>
        /// One command to the units in bits and their replies, under the send and receive locks.
        /// SerialOnly sends nothing on other links (the REMOTE exchanges RealTimeData also makes).
        /// </summary>
        private void SendAll(string cmd, RecvKindEnum ack, int bits, bool SerialOnly = false)
        {
            // Returns before sending, so RemoteCommOn is also left unchanged on non-serial links.
            if (SerialOnly && Msr.Setting.CommunicationKind != CommunicationSetup.EnumCommunicationKind.Serial_USB)
            {
                return;
            }
            CommUnit.CmdSendRecvAck_AllAtOnce(cmd, ack, bits, N95Mode);
            // Keeps Msr.RemoteCommOn matching the last REMOTE command actually sent.
            if (cmd.StartsWith("REMOTE"))
            {
                Msr.RemoteCommOn = cmd == "REMOTE1";
            }
        }

        /// <summary>
        /// Measuring ticks run the test. Idle ticks only refresh the unit controls.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (FormLoadCompleted < 2 || PreventReEntryFlag)
            {
                return;
            }
            PreventReEntryFlag = true;
            try
            {
                if (Msr.DuringFlag)
                {
                    RunTick();
                }
                else
                {
                    UnitConnectInfoDisp();
                }
            }
            finally
            {
                PreventReEntryFlag = false;
            }
        }

        /// <summary>
        /// While idle: a unit that connects is offered (checked), one that goes away is unchecked.
        /// </summary>
        private void UnitConnectInfoDisp()
        {
            // Only a unit that is both connected and soft-connected can be chosen. Its check box
            // and combos are disabled otherwise.
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                CommServer.ClientInfoClass u = CommServer.UnitInfo[ch];
                bool c = u.Connect && u.SoftConnect;
                UnitCheck[ch].Enabled = PeopleCombo[ch].Enabled = RespiratorCombo[ch].Enabled = ProtocolCombo[ch].Enabled = c;
                if (c != WasConnected[ch])
                {
                    UnitCheck[ch].Checked = c;
                    WasConnected[ch] = c;
                }
                // The port and serial text is rewritten only when it changes, so the label does
                // not redraw on every tick.
                string s = c ? u.PortName + " " + u.SerialName : "";
                if (UnitLabel[ch].Text != s)
                {
                    UnitLabel[ch].Text = s;
                }
            }
        }

        private void BtnStartStop_Click(object sender, EventArgs e)
        {
            if (FormLoadCompleted < 2)
            {
                return;
            }
            if (Msr.DuringFlag)
            {
                // The next tick stops every unit; nothing is recorded.
                HalfwayStopInstruction = true;
                return;
            }
            // Blocks timer ticks while the units are being set up, because StartOperation sends
            // commands and waits for replies itself.
            PreventReEntryFlag = true;
            try
            {
                StartOperation();
            }
            finally
            {
                PreventReEntryFlag = false;
            }
        }

        /// <summary>
        /// Closing also goes through FitTestData_FormClosing, which refuses while measuring. The
        /// button is disabled then as well.
        /// </summary>
        private void BtnExit_Click(object sender, EventArgs e)
        {
            if (FormLoadCompleted < 2)
            {
                return;
            }
            Close();
        }

        private void Combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (FormLoadCompleted < 2)
            {
                return;
            }
            ComboBox c = (ComboBox)sender;
            // People combo positions map back through PeopleIdx to Db1 indexes, because inactive
            // people are missing from the list. The choices are kept in Msr to preselect them next
            // time.
            if (PeopleCombo.Contains(c) && c.SelectedIndex >= 0)
            {
                Msr.SelectPeopleNo = PeopleIdx[c.SelectedIndex];
            }
            else if (RespiratorCombo.Contains(c))
            {
                Msr.SelectRespiratorNo = c.SelectedIndex;
            }
            else if (ProtocolCombo.Contains(c))
            {
                Msr.SelectProtocolNo = c.SelectedIndex;
            }
        }

        private void StartOperation()
        {
            // Units are chosen from the check boxes and their live connection state at the moment
            // Start is pressed.
            List<int> chs = Enumerable.Range(0, (int)UnitEnum.ENUM_MAX).Where(ch => UnitCheck[ch].Checked && CommServer.UnitInfo[ch].Connect && CommServer.UnitInfo[ch].SoftConnect).ToList();
            if (chs.Count == 0)
            {
                MessageBox.Show(Properties.Resources.FitTestData_No_connection_unit, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            string conf = "";
            // Runs from a previous test are dropped, so a failed selection below leaves no run
            // behind. No unit has been started at that point.
            Runs = new UnitRun[(int)UnitEnum.ENUM_MAX];
            foreach (int ch in chs)
            {
                if (!ShowConfirmScreenFlag)
                {
                    // A fit check is one Algorithm 0 exercise using the settings' times and pass
                    // level. It has no person, respirator or protocol.
                    Runs[ch] = new UnitRun(Msr.Setting.APTime, Msr.Setting.ASTime, Msr.Setting.MPTime, 0, new[] { Properties.Resources.MENU_FitCheck }, new[] { Msr.Setting.MSTime }, new[] { false });
                    Runs[ch].PassLevel = Msr.Setting.PassLevel;
                    continue;
                }
                // One unit with a missing choice cancels the whole start, before any unit is sent
                // anything.
                if (PeopleCombo[ch].SelectedIndex < 0 || RespiratorCombo[ch].SelectedIndex < 0 || ProtocolCombo[ch].SelectedIndex < 0)
                {
                    MessageBox.Show(Properties.Resources.FitTestData_Select, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                Runs[ch] = UnitRun.Of(Msr.Db1.Protocol_Data[ProtocolCombo[ch].SelectedIndex], Msr.Db1.Respirator_Data[RespiratorCombo[ch].SelectedIndex]);
                Runs[ch].Person = Msr.Db1.People_Data[PeopleIdx[PeopleCombo[ch].SelectedIndex]];
                conf += UnitCheck[ch].Text + ": " + PeopleCombo[ch].Text + " / " + RespiratorCombo[ch].Text + " / " + ProtocolCombo[ch].Text + "\n";
            }
            if (ShowConfirmScreenFlag)
            {
                conf += Properties.Resources.PrintPmp_Operator_ + " " + comboBox1.Text + "\n\n" + Properties.Resources.FitTestData_Confirm;
                if (MessageBox.Show(conf, Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }
                // The first unit's protocol becomes the default for the next time the window
                // opens, and the settings file is written.
                Msr.Setting.ProtocolNo = ProtocolCombo[chs[0]].SelectedIndex;
                Settings.FileWrite(Msr.SettingFullPassFileName);
            }

            // DuringFlag first: CommServer.DoWork leaves the units alone while it is set.
            Msr.DuringFlag = true;
            // Cleared here so a stop requested during the previous test does not end this one at
            // the first tick.
            HalfwayStopInstruction = false;
            SetIdleControls(false);
            // Every row is cleared, including units not in this test, so no earlier result remains
            // on screen.
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                for (int col = 0; col < dataGridView1.ColumnCount; col++)
                {
                    dataGridView1[col, ch].Value = "";
                    dataGridView1[col, ch].Style.ForeColor = Color.Black;
                }
            }
            foreach (int ch in chs)
            {
                UnitRun r = Runs[ch];
                CommServer.ClientInfoClass u = CommServer.UnitInfo[ch];
                // These flags tell CommServer the unit is busy. AREPORT_NonRecvCnt restarts the
                // run of missed polls used by RunTick.
                u.Use = true;
                u.MeasuringFlag = true;
                u.AREPORT_NonRecvCnt = 0;
                dataGridView1[0, ch].Value = Properties.Resources.RealTimeData_Status_Initialize;
                // The unit receives the person's name and respirator for a fit test, or the fit
                // check label and an empty second text.
                CommUnit.SendUnitNumber(ch, ShowConfirmScreenFlag ? r.Person.FirstName + " " + r.Person.LastName : Properties.Resources.MENU_FitCheck, ShowConfirmScreenFlag ? RespiratorCombo[ch].Text : "");
                // N95 mode is asked for only for an N95-class respirator. It is cleared again when
                // the unit's BV reply shows it cannot run it.
                N95Mode[ch] = r.N95 ? 1 : 0;
                if (r.N95)
                {
                    // A unit whose BV reply has '0' at character 2 cannot run N95 mode.
                    SendAll("BV", RecvKindEnum.BV, UnitBitPattern[ch]);
                    if (u.RecvStr.Length < 3 || u.RecvStr[2] == '0')
                    {
                        N95Mode[ch] = 0;
                    }
                }
                // Sent to this unit alone through its bit, with the N95Mode just decided.
                SendAll(r.MacroCommand(), RecvKindEnum.AMACRO, UnitBitPattern[ch]);
                // A slow unit gets up to five more seconds to hand out the macro number.
                for (int i = 0; i < 50 && !u.CommandRecvFlag[(int)RecvKindEnum.AMACRO] && !u.CommandRecvFlag[(int)RecvKindEnum.ER_COMMAND] && !u.CommandRecvFlag[(int)RecvKindEnum.ER_PARAMETER]; i++)
                {
                    lock (CommServer.CmdRecvAckLock)
                    {
                        CommUnit.CmdRecvAck_AllAtOnce(RecvKindEnum.AMACRO, UnitBitPattern[ch]);
                    }
                }
                // Without an AMACRO reply the unit is stopped and its run dropped. The other units
                // carry on.
                if (!u.CommandRecvFlag[(int)RecvKindEnum.AMACRO])
                {
                    UnitEnd(ch, Properties.Resources._Common_Error_Stop1);
                }
            }
            ShowResults();
        }

        /// <summary>
        /// Also disables the unit, combo and operator choices while measuring, so a running test's
        /// settings cannot change.
        /// </summary>
        private void SetIdleControls(bool idle)
        {
            BtnStartStop.Text = idle ? Properties.Resources.RealTimeData_BtnStartStop1 : Properties.Resources.RealTimeData_BtnStartStop2;
            BtnExit.Enabled = idle;
            tableLayoutPanel2.Enabled = idle;
            comboBox1.Enabled = idle;
        }

        /// <summary>
        /// Each tick polls every measuring unit with REPORT; twenty polls in a row without a reply,
        /// or a network error, end that unit with an error.
        /// </summary>
        private void RunTick()
        {
            // The stop flag is checked before each unit, so a stop pressed during a tick skips the
            // units not yet polled.
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX && !HalfwayStopInstruction; ch++)
            {
                CommServer.ClientInfoClass u = CommServer.UnitInfo[ch];
                if (!u.MeasuringFlag)
                {
                    continue;
                }
                // A network error ends only that unit, and the flag is cleared so it is not
                // handled twice.
                if (CommTCP.TcpErrOccurrFlag[ch])
                {
                    CommTCP.TcpErrOccurrFlag[ch] = false;
                    UnitEnd(ch, Properties.Resources._Common_TCP_Error);
                    continue;
                }
                bool ret;
                // The send lock is held across the receive, so no other command reaches the units
                // between REPORT and its reply.
                lock (CommServer.CmdSendAckLock)
                {
                    ret = CommUnit.CmdSendAck(ch, "REPORT", RecvKindEnum.AREPORT);
                    lock (CommServer.CmdRecvAckLock)
                    {
                        CommUnit.CmdRecvAck_AllAtOnce(RecvKindEnum.AREPORT, UnitBitPattern[ch]);
                    }
                }
                // A failed send, no reply or an unreadable reply each count as a miss. Twenty
                // misses in a row take at least twenty ticks, about ten seconds at the 500 ms
                // interval.
                if (!ret || !u.CommandRecvFlag[(int)RecvKindEnum.AREPORT] || !CommUnit.ReportAckStrLineDiv(ch))
                {
                    if (++u.AREPORT_NonRecvCnt >= 20)
                    {
                        UnitEnd(ch, Properties.Resources._Common_Error_Stop1);
                    }
                    continue;
                }
                u.AREPORT_NonRecvCnt = 0;
                // A true result is a normal end, either every step done or an early end on a
                // failed exercise. UnitEnd with null keeps the run for recording.
                if (Runs[ch].AddReport(CommUnit.ReportAckStr[ch]))
                {
                    UnitEnd(ch, null);
                }
            }
            if (HalfwayStopInstruction)
            {
                StopOperation(false);
                return;
            }
            ShowResults();
            // The test ends only when no unit is measuring, so units that finish early wait for
            // the rest before anything is recorded.
            if (!Enumerable.Range(0, (int)UnitEnum.ENUM_MAX).Any(ch => CommServer.UnitInfo[ch].MeasuringFlag))
            {
                StopOperation(true);
            }
        }

        /// <summary>
        /// Ends one unit's macro (MSTOP, and H0 in N95 mode, as RealTimeData stops). A non-null
        /// error marks the unit failed: it shows the error and gives no record.
        /// </summary>
        private void UnitEnd(int ch, string err)
        {
            // Commands go to this unit alone through its bit in UnitBitPattern.
            int bit = UnitBitPattern[ch];
            SendAll("MSTOP", RecvKindEnum.MSTOPOK, bit);
            if (N95Mode[ch] == 1)
            {
                SendAll("H0", RecvKindEnum.H, bit);
            }
            CommServer.UnitInfo[ch].MeasuringFlag = false;
            // Exactly one of the two flags is set, to report how the unit ended.
            CommServer.UnitInfo[ch].MiddleStopOrFailFlag = err != null;
            CommServer.UnitInfo[ch].NormalCompleteFlag = err == null;
            if (err != null)
            {
                // With the run gone, ShowResults skips this row, so the red error stays in the
                // status cell.
                Runs[ch] = null;
                dataGridView1[0, ch].Value = err;
                dataGridView1[0, ch].Style.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Stop (Record false) ends every unit and records nothing. At the normal end each
        /// finished fit test becomes a FitTest_Datas in Db1, saved, and printed as a card with
        /// AutomaticPrint.
        /// </summary>
        private void StopOperation(bool Record)
        {
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                // Units still measuring end as stopped, which drops their runs. After a stop, only
                // units that had already finished still hold a run.
                if (CommServer.UnitInfo[ch].MeasuringFlag)
                {
                    UnitEnd(ch, Properties.Resources.FitTestData_Stopped);
                }
                CommServer.UnitInfo[ch].Use = false;
            }
            List<int> items = new List<int>();
            // Records are made only at a normal end and only for a fit test. A fit check is never
            // stored.
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX && Record && ShowConfirmScreenFlag; ch++)
            {
                if (Runs[ch] != null)
                {
                    // The operator's company is looked up by the displayed "first last" text. If
                    // no operator matches it is null, and Record stores "".
                    FitTest_Datas d = Runs[ch].Record(CommServer.UnitInfo[ch].SerialName, comboBox1.Text, Msr.Operator_Data.Where(p => p.FirstName + " " + p.LastName == comboBox1.Text).Select(p => p.Company).FirstOrDefault(), DateTime.Now);
                    Msr.Db1.FitTest_Data.Add(d);
                    // The person's own entry in Db1 also gets the latest test date and due date.
                    Runs[ch].Person.TestDate = d.TestDate;
                    Runs[ch].Person.DueDate = d.DueDate;
                    // Index of the new record in FitTest_Data, later used to choose which cards to
                    // print.
                    items.Add(Msr.Db1.FitTest_Data.Count - 1);
                }
            }
            if (items.Count > 0)
            {
                // The database is saved once for all new records, and only when at least one was
                // added.
                DatabaseSubClass.CurrentDatabaseSave("");
                if (Msr.Setting.AutomaticPrint)
                {
                    PrintCards(items);
                }
            }
            Msr.DuringFlag = false;
            SetIdleControls(true);
            // Clears the flag on every unit so the name is sent again at the next start.
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                CommServer.UnitInfo[ch].SendUnitNumberCompleteFlag = false;
            }
        }

        /// <summary>
        /// The test cards of the new records (PrintPmp from DbClone, as PrintData prints them) go
        /// to the card printer with PrintCoppies copies.
        /// </summary>
        private void PrintCards(List<int> items)
        {
            // The current print style is kept and put back in finally, whether or not printing
            // succeeds.
            PrintStyleKindEnum kind = Msr.PrintStyleKind;
            try
            {
                // Printing works from a copy of Db1 that includes the new records. The items are
                // indexes into that copy.
                Msr.DbClone = Msr.ObjectCopy(Msr.Db1);
                Msr.PrintStyleKind = PrintStyleKindEnum.Test_Card;
                new PrintDoc1();
                PrintPmp.PrintPageDataCreate(3, items, false);
                if (!string.IsNullOrEmpty(Msr.Setting.CardPrinter))
                {
                    // Without a card printer set, the print document's printer is left as it is.
                    PrintDoc1.printDocument1.PrinterSettings.PrinterName = Msr.Setting.CardPrinter;
                }
                PrintDoc1.printDocument1.PrinterSettings.Copies = (short)Msr.Setting.PrintCoppies;
                PrintDoc1.printDocument1.Print();
            }
            catch (Exception ex)
            {
                // A printing error is shown to the user instead of propagating. The records are
                // already saved.
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                Msr.PrintStyleKind = kind;
            }
        }

        /// <summary>
        /// Per unit: the phase and exercise, each exercise's fit factor (excluded ones grey, failed
        /// ones red), the overall fit factor and, at the end, pass or fail.
        /// </summary>
        private void ShowResults()
        {
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                // Units without a run are left as they are: unused, or showing their error.
                UnitRun r = Runs[ch];
                if (r == null)
                {
                    continue;
                }
                double[] ff = r.ExerciseFF();
                for (int i = 0; i < ff.Length; i++)
                {
                    // Column 0 is status, columns 1–12 are the exercises, 13 is the overall fit
                    // factor and 14 is pass or fail.
                    DataGridViewCell c = dataGridView1[1 + i, ch];
                    c.Value = double.IsNaN(ff[i]) ? "" : FitFactors.NormalFormat(ff[i], r.N95);
                    c.ToolTipText = r.Exercise[i];
                    // A NaN fit factor is not below the pass level, so an unsampled exercise stays
                    // black.
                    c.Style.ForeColor = r.Exclude[i] ? Color.Gray : ff[i] < r.PassLevel ? Color.Red : Color.Black;
                }
                double o = r.Overall();
                dataGridView1[13, ch].Value = double.IsNaN(o) ? "" : FitFactors.NormalFormat(o, r.N95);
                bool running = CommServer.UnitInfo[ch].MeasuringFlag;
                // While running, the status shows the phase and the exercise of the last reported
                // step. Before any reply, Phase is -1 and Initialize is shown.
                if (running && r.Step < r.Steps.Count)
                {
                    int ex = r.Steps[r.Step][2];
                    dataGridView1[0, ch].Value = (r.Phase >= 0 ? PhaseStr[r.Phase] : Properties.Resources.RealTimeData_Status_Initialize) + " " + (ex + 1) + "/" + r.Exercise.Length + " " + r.Exercise[ex];
                }
                else if (!running)
                {
                    // Once the unit has stopped, the result column shows pass or fail from
                    // OverallPass, which counts an early end as a fail.
                    dataGridView1[0, ch].Value = HalfwayStopInstruction ? Properties.Resources.FitTestData_Stopped : Properties.Resources.FitTestData_Complete;
                    dataGridView1[14, ch].Value = r.OverallPass() ? Properties.Resources.PrintPmp_PASS : Properties.Resources.FitTestData_FAIL;
                    dataGridView1[14, ch].Style.ForeColor = r.OverallPass() ? Color.Green : Color.Red;
                }
            }
        }

        /// <summary>
        /// Releases the timer through components when the form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the whole layout in code: a unit panel on top, the result grid, then the operator
        /// and button row. Hidden person, respirator and protocol columns and exercise columns make
        /// the fit check view. The grid gets one row per unit and the column order that ShowResults
        /// and StartOperation write to. The 500 ms timer and the form events are wired here too.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel2 = new TableLayoutPanel();
            tableLayoutPanel3 = new TableLayoutPanel();
            dataGridView1 = new DataGridView();
            label1 = new Label();
            comboBox1 = new ComboBox();
            BtnStartStop = new Button();
            BtnExit = new Button();
            timer1 = new Timer(components);
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridView1).BeginInit();
            SuspendLayout();

            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 170F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 70F));
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 0, 0);
            tableLayoutPanel1.Controls.Add(dataGridView1, 0, 1);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel3, 0, 2);
            tableLayoutPanel1.Name = "tableLayoutPanel1";

            // Units: a check box per unit, then (fit test only) its person, respirator and
            // protocol, then its port and serial number.
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.ColumnCount = 5;
            tableLayoutPanel2.RowCount = 5;
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            float[] widths = ShowConfirmScreenFlag ? new[] { 12F, 26F, 22F, 22F, 18F } : new[] { 20F, 0F, 0F, 0F, 80F };
            foreach (float w in widths)
            {
                tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, w));
            }
            string[] heads = { "", Properties.Resources.MenuMain_People, Properties.Resources.MenuMain_Respirators, Properties.Resources.MenuMain_Protocols, Properties.Resources.RealTimeData_ListItemClm_Communication3 };
            for (int col = 0; col < 5; col++)
            {
                tableLayoutPanel2.Controls.Add(new Label { Text = heads[col], Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft }, col, 0);
            }
            string[] units = { Properties.Resources._Common_UnitNo1, Properties.Resources._Common_UnitNo2, Properties.Resources._Common_UnitNo3, Properties.Resources._Common_UnitNo4 };
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
                UnitCheck[ch] = new CheckBox { Name = "checkBox" + (ch + 1), Text = units[ch], Dock = DockStyle.Fill, Enabled = false };
                UnitLabel[ch] = new Label { Name = "label" + (ch + 2), Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
                tableLayoutPanel2.Controls.Add(UnitCheck[ch], 0, ch + 1);
                ComboBox[][] combos = { PeopleCombo, RespiratorCombo, ProtocolCombo };
                for (int k = 0; k < 3; k++)
                {
                    combos[k][ch] = new ComboBox { Name = "comboBox" + (2 + k * 4 + ch), DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill, Visible = ShowConfirmScreenFlag };
                    combos[k][ch].SelectedIndexChanged += new EventHandler(Combo_SelectedIndexChanged);
                    tableLayoutPanel2.Controls.Add(combos[k][ch], k + 1, ch + 1);
                }
                tableLayoutPanel2.Controls.Add(UnitLabel[ch], 4, ch + 1);
            }

            // Results: a row per unit; status, exercises 1-12, overall fit factor, pass or fail.
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.Name = "dataGridView1";
            dataGridView1.ReadOnly = true;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToResizeRows = false;
            dataGridView1.RowHeadersWidth = 90;
            dataGridView1.Columns.Add("Status", Properties.Resources.RealTimeData_ListItemClm_Communication1);
            dataGridView1.Columns[0].Width = 260;
            for (int i = 1; i <= 12; i++)
            {
                dataGridView1.Columns.Add("Ex" + i, i.ToString());
                dataGridView1.Columns[i].Width = 55;
                dataGridView1.Columns[i].Visible = ShowConfirmScreenFlag;
            }
            dataGridView1.Columns.Add("Overall", ShowConfirmScreenFlag ? Properties.Resources.PrintPmp_OVERALL_FF : Properties.Resources.RealTimeData_FIT_FACTOR);
            dataGridView1.Columns.Add("Result", Properties.Resources.PrintPmp_Results);
            dataGridView1.Rows.Add((int)UnitEnum.ENUM_MAX);
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                dataGridView1.Rows[ch].HeaderCell.Value = units[ch];
            }

            tableLayoutPanel3.Dock = DockStyle.Fill;
            tableLayoutPanel3.ColumnCount = 4;
            tableLayoutPanel3.RowCount = 1;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            label1.Text = Properties.Resources.PrintPmp_Operator_;
            label1.Dock = DockStyle.Fill;
            label1.TextAlign = ContentAlignment.MiddleRight;
            label1.Visible = ShowConfirmScreenFlag;
            comboBox1.Name = "comboBox1";
            comboBox1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            comboBox1.Visible = ShowConfirmScreenFlag;
            BtnStartStop.Name = "BtnStartStop";
            BtnStartStop.Dock = DockStyle.Fill;
            BtnStartStop.Font = new Font("MS UI Gothic", 14F, FontStyle.Bold);
            BtnStartStop.Text = Properties.Resources.RealTimeData_BtnStartStop1;
            BtnStartStop.Click += new EventHandler(BtnStartStop_Click);
            BtnExit.Name = "BtnExit";
            BtnExit.Dock = DockStyle.Fill;
            BtnExit.Font = new Font("MS UI Gothic", 14F, FontStyle.Bold);
            BtnExit.Text = Properties.Resources.RealTimeData_EXIT;
            BtnExit.Click += new EventHandler(BtnExit_Click);
            tableLayoutPanel3.Controls.Add(label1, 0, 0);
            tableLayoutPanel3.Controls.Add(comboBox1, 1, 0);
            tableLayoutPanel3.Controls.Add(BtnStartStop, 2, 0);
            tableLayoutPanel3.Controls.Add(BtnExit, 3, 0);

            timer1.Interval = 500;
            timer1.Tick += new EventHandler(timer1_Tick);

            ClientSize = new Size(1200, 600);
            Controls.Add(tableLayoutPanel1);
            Name = "FitTestData";
            Text = Properties.Resources.MenuMain_Fit_Test;
            Shown += new EventHandler(FitTestData_Shown);
            FormClosing += new FormClosingEventHandler(FitTestData_FormClosing);
            FormClosed += new FormClosedEventHandler(FitTestData_FormClosed);
            ((System.ComponentModel.ISupportInitialize)dataGridView1).EndInit();
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel3;
        private DataGridView dataGridView1;
        private Label label1;
        private ComboBox comboBox1;
        private Button BtnStartStop;
        private Button BtnExit;
        private Timer timer1;
        /// <summary>
        /// Per-unit controls indexed by unit slot. InitializeComponent creates them, and they are
        /// addressed by the same slot as CommServer.UnitInfo and Runs.
        /// </summary>
        private CheckBox[] UnitCheck = new CheckBox[(int)UnitEnum.ENUM_MAX];
        private Label[] UnitLabel = new Label[(int)UnitEnum.ENUM_MAX];
        private ComboBox[] PeopleCombo = new ComboBox[(int)UnitEnum.ENUM_MAX];
        private ComboBox[] RespiratorCombo = new ComboBox[(int)UnitEnum.ENUM_MAX];
        private ComboBox[] ProtocolCombo = new ComboBox[(int)UnitEnum.ENUM_MAX];
    }
}
