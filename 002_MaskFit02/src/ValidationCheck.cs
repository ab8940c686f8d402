using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace MaskFit02
{
    /// <summary>
    /// Daily check of the connected units against Setting.ValidationCheckParameter: the particle
    /// check (ambient count), the zero check (zero filter on the inlet) and the maximum fit factor
    /// check (filter on the sample tube). Counts are read as RealTimeData's concentration mode reads
    /// them (VALVE1, then F each tick), the fit factor as its fit-factor mode does (REALTIME, then
    /// REPORT in mask sample). The sequence runs on the UI thread from timer1; the operator fits each
    /// filter and presses NEXT. Each finished unit is recorded as a Daily_Datas in Msr.Db1.
    /// </summary>
    public class ValidationCheck : Form
    {
        private enum StepEnum { Idle, AskParticle, Particle, AskZero, Zero, AskMaxFF, MaxFF }
        /// <summary>
        /// Grid rows under the unit checkboxes; the values also index ValueLabel.
        /// </summary>
        private enum RowEnum { SerialNumber, Particle, Zero, MaxFF, Result, ENUM_MAX }

        /// <summary>
        /// Readings averaged for each check and unit.
        /// </summary>
        public const int SAMPLE_VOL = 10;
        /// <summary>
        /// As in RealTimeData, the 20th exchange in a row without a reply stops the unit (timeout).
        /// </summary>
        private const int NON_RECV_MAX = 20;

        private int FormLoadCompleted = 0; // 1:Shown 処理中、2:初期化完了後
        private StepEnum Step = StepEnum.Idle;
        private DateTime StepStartTime;
        private bool PreventReEntryFlag = false;
        /// <summary>
        /// Set by STOP and acted on by the next tick, as RealTimeData does.
        /// </summary>
        private bool HalfwayStopInstruction = false;
        private int[] N95Mode = new int[(int)UnitEnum.ENUM_MAX];
        private int[] MaskPurgeTime = new int[(int)UnitEnum.ENUM_MAX];
        /// <summary>
        /// Readings of the running check: counts, or the ambient counts of the fit factor check,
        /// whose mask counts go to MaskSamples.
        /// </summary>
        private List<double>[] Samples = new List<double>[(int)UnitEnum.ENUM_MAX];
        private List<double>[] MaskSamples = new List<double>[(int)UnitEnum.ENUM_MAX];
        private Daily_Datas[] Result = new Daily_Datas[(int)UnitEnum.ENUM_MAX];
        /// <summary>
        /// Why a unit stopped before the end (no reply, error reply); null while it runs.
        /// </summary>
        private string[] StopStr = new string[(int)UnitEnum.ENUM_MAX];

        public ValidationCheck()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Pass or fail of the particle, zero and maximum fit factor checks of d, with the N95
        /// levels when d.N95Compliant; d.Pass is set when all three pass.
        /// </summary>
        public static bool[] Judge(Daily_Datas d)
        {
            Settings.ValidationCheckParameters p = Msr.Setting.ValidationCheckParameter;
            bool n95 = d.N95Compliant;
            bool[] ret = new bool[]
            {
                d.Particle >= (n95 ? p.MinParticlePassLevel_N95 : p.MinParticlePassLevel),
                d.Zero <= (n95 ? p.ZeroCountPassLevel_N95 : p.ZeroCountPassLevel),
                d.MaximumFitFactor >= (n95 ? p.MaxFFPassLevel_N95 : p.MaxFFPassLevel)
            };
            d.Pass = ret.All(b => b);
            return ret;
        }

        /// <summary>
        /// Fit factor of an ambient and a mask count; a zero mask count is given as a value above
        /// FitFactors.Infinity, as RealTimeData does.
        /// </summary>
        private static double FitFactor(double ambient, double mask)
        {
            return mask > 0 ? ambient / mask : (ambient / 0.01) + FitFactors.Infinity;
        }

        private bool Running(int ch)
        {
            return CommServer.UnitInfo[ch].Use && CommServer.UnitInfo[ch].MeasuringFlag;
        }

        private int RunBits(bool n95Only = false)
        {
            int bits = 0;
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                if (Running(ch) && (!n95Only || N95Mode[ch] == 1))
                {
                    bits |= FitTestData.UnitBitPattern[ch];
                }
            }
            return bits;
        }

        /// <summary>
        /// One command to the units of bits, and their replies, under the locks the Comm* code uses.
        /// </summary>
        private void Exchange(string cmd, RecvKindEnum ack, int bits)
        {
            CommUnit.CmdSendRecvAck_AllAtOnce(cmd, ack, bits, N95Mode);
        }

        /// <summary>
        /// True when the reply flag came; otherwise an error reply stops the unit at once and a
        /// missing reply counts toward NON_RECV_MAX.
        /// </summary>
        private bool ReplyChk(int ch, RecvKindEnum ack)
        {
            CommServer.ClientInfoClass u = CommServer.UnitInfo[ch];
            if (u.CommandRecvFlag[(int)ack])
            {
                u.AREPORT_NonRecvCnt = 0;
                return true;
            }
            if (u.CommandRecvFlag[(int)RecvKindEnum.ER_COMMAND] || u.CommandRecvFlag[(int)RecvKindEnum.ER_PARAMETER])
            {
                UnitStop(ch, Properties.Resources.ValidationCheck_ErrorReply);
            }
            else if (++u.AREPORT_NonRecvCnt >= NON_RECV_MAX)
            {
                UnitStop(ch, Properties.Resources._Common_Error_Stop1);
            }
            return false;
        }

        private void UnitStop(int ch, string s)
        {
            CommServer.UnitInfo[ch].MeasuringFlag = false;
            CommServer.UnitInfo[ch].MiddleStopOrFailFlag = true;
            StopStr[ch] = s;
            ShowValue(ch, RowEnum.Result, s, false);
        }

        private void ShowValue(int ch, RowEnum row, string s, bool ok)
        {
            Label l = ValueLabel[(int)row, ch];
            l.Text = s;
            l.ForeColor = ok ? Color.Black : Color.Red;
        }

        /// <summary>
        /// Sends REMOTE1 or REMOTE0 to the connected units on a serial link, as RealTimeData does
        /// when it opens and closes.
        /// </summary>
        private void SerialRemote(string cmd)
        {
            if (Msr.Setting.CommunicationKind != CommunicationSetup.EnumCommunicationKind.Serial_USB)
            {
                return;
            }
            CommServer.InstructTryFlag = false;
            CommUnit.CmdSendRecvAck_AllAtOnce(cmd, RecvKindEnum.REMOTEOK, CommUnit.ConnectedBits(), null);
            Msr.RemoteCommOn = (cmd == "REMOTE1");
        }

        private void ValidationCheck_Shown(object sender, EventArgs e)
        {
            if (FormLoadCompleted > 0)
            {
                return;
            }
            FormLoadCompleted = 1;
            Icon = Properties.Resources.AcuuFit9000;
            Text = Properties.Resources.MenuMain_Validation_Check;
            Msr.SoftwareTitleDisp(this);
            Msr.ChineseLangFontChkForm(this);
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                // Cleared so the idle tick sends each connected unit its number and checks it.
                CommServer.UnitInfo[ch].SendUnitNumberCompleteFlag = false;
                CommServer.UnitInfo[ch].MeasuringFlag = false;
            }
            Msr.DuringFlag = false;
            SerialRemote("REMOTE1");
            CommServer.InstructTryFlag = true;
            LabelMsg.Text = Properties.Resources.ValidationCheck_Msg_Start;
            FormLoadCompleted = 2;
            timer1.Start();
        }

        private void ValidationCheck_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused until Shown has finished and while a check runs.
            if (FormLoadCompleted < 2 || Step != StepEnum.Idle)
            {
                e.Cancel = true;
                return;
            }
            FormLoadCompleted = 0;
        }

        private void ValidationCheck_FormClosed(object sender, FormClosedEventArgs e)
        {
            timer1.Stop();
            timer1.Dispose();
            SerialRemote("REMOTE0");
            CommServer.InstructTryFlag = true;
            Msr.DuringFlag = false;
        }

        private void BtnExit_Click(object sender, EventArgs e)
        {
            if (FormLoadCompleted < 2)
            {
                return;
            }
            Close();
        }

        private void BtnStop_Click(object sender, EventArgs e)
        {
            if (FormLoadCompleted < 2 || Step == StepEnum.Idle)
            {
                return;
            }
            HalfwayStopInstruction = true;
        }

        /// <summary>
        /// START begins a check with the checked units; during a check the same button is NEXT,
        /// pressed once the operator has fitted the filter asked for.
        /// </summary>
        private void BtnStartNext_Click(object sender, EventArgs e)
        {
            if (FormLoadCompleted < 2 || PreventReEntryFlag)
            {
                return;
            }
            PreventReEntryFlag = true;
            switch (Step)
            {
                case StepEnum.Idle:
                    StartOperation();
                    break;
                case StepEnum.AskParticle:
                case StepEnum.AskZero:
                    // Count checks: N95 units are switched to N95 counting (H1) and the valves
                    // opened, as RealTimeData's concentration mode does.
                    Exchange("H1", RecvKindEnum.H, RunBits(true));
                    Exchange("VALVE1", RecvKindEnum.VALVEOK, RunBits());
                    StepChange(Step + 1, Properties.Resources.ValidationCheck_Msg_Measuring);
                    break;
                case StepEnum.AskMaxFF:
                    for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
                    {
                        if (Running(ch))
                        {
                            Exchange(RealTimeCmdMake(ch), RecvKindEnum.AREALTIME, FitTestData.UnitBitPattern[ch]);
                        }
                    }
                    StepChange(StepEnum.MaxFF, Properties.Resources.ValidationCheck_Msg_Measuring);
                    break;
            }
            PreventReEntryFlag = false;
        }

        private void StartOperation()
        {
            int cnt = 0;
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                CommServer.ClientInfoClass u = CommServer.UnitInfo[ch];
                u.Use = u.Connect && u.SoftConnect && CheckExecute[ch].Checked;
                u.MeasuringFlag = u.Use;
                for (int r = 0; r < (int)RowEnum.ENUM_MAX; r++)
                {
                    ShowValue(ch, (RowEnum)r, r == (int)RowEnum.SerialNumber ? ValueLabel[r, ch].Text : "", true);
                }
                if (!u.Use)
                {
                    continue;
                }
                cnt++;
                // A new check replaces the last result, so a unit runs unvalidated until it passes.
                u.ValidationSuccessFlag = false;
                u.NormalCompleteFlag = false;
                u.MiddleStopOrFailFlag = false;
                u.AREPORT_NonRecvCnt = 0;
                StopStr[ch] = null;
                Result[ch] = new Daily_Datas();
                N95Mode[ch] = CheckN95[ch].Checked ? 1 : 0;
                if (N95Mode[ch] == 1)
                {
                    // The unit's BV reply can veto N95 mode, as in RealTimeData.StartOperation.
                    Exchange("BV", RecvKindEnum.BV, FitTestData.UnitBitPattern[ch]);
                    string bv = u.RecvStr;
                    if (bv.Length < 3 || bv.Substring(2, 1) == "0")
                    {
                        N95Mode[ch] = 0;
                        CheckN95[ch].Checked = false;
                    }
                }
            }
            if (cnt == 0)
            {
                MessageBox.Show(Properties.Resources.FitTestData_No_connection_unit, Properties.Resources.ExitStr2, MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }
            foreach (CheckBox c in CheckExecute.Concat(CheckN95))
            {
                c.Enabled = false;
            }
            HalfwayStopInstruction = false;
            Msr.DuringFlag = true;
            BtnExit.Enabled = false;
            BtnStop.Enabled = true;
            BtnStartNext.Text = Properties.Resources.ValidationCheck_NEXT;
            StepChange(StepEnum.AskParticle, Properties.Resources.ValidationCheck_Msg_Particle);
        }

        private void StepChange(StepEnum s, string msg)
        {
            Step = s;
            StepStartTime = DateTime.Now;
            LabelMsg.Text = msg;
            BtnStartNext.Enabled = (s == StepEnum.AskParticle || s == StepEnum.AskZero || s == StepEnum.AskMaxFF);
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                Samples[ch] = new List<double>();
                MaskSamples[ch] = new List<double>();
            }
        }

        /// <summary>
        /// The REALTIME command of RealTimeData.RealTimeCmdMake: the mask purge time comes from the
        /// unit's PGT reply (hundredths of a second), 5 s when it reads zero, 7 s when unreadable.
        /// </summary>
        private string RealTimeCmdMake(int ch)
        {
            Exchange("PGT", RecvKindEnum.PGT, FitTestData.UnitBitPattern[ch]);
            string s = CommServer.UnitInfo[ch].RecvStr;
            int pgt;
            if (s.Length < 4 || !int.TryParse(s.Substring(3), out pgt))
            {
                pgt = 700;
            }
            MaskPurgeTime[ch] = pgt / 100 == 0 ? 5 : pgt / 100;
            return "REALTIME 5,5," + MaskPurgeTime[ch] + ",500";
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // CmdSendAck pumps messages, so a tick may arrive inside a tick; it is dropped.
            if (FormLoadCompleted < 2 || PreventReEntryFlag)
            {
                return;
            }
            PreventReEntryFlag = true;
            if (Step == StepEnum.Idle)
            {
                UnitConnectInfoDisp();
            }
            else if (HalfwayStopInstruction)
            {
                StopOperation(Properties.Resources.ValidationCheck_Msg_UserStop);
            }
            else if (Step == StepEnum.Particle || Step == StepEnum.Zero)
            {
                CountSeq();
            }
            else if (Step == StepEnum.MaxFF)
            {
                MaxFFSeq();
            }
            if (Step != StepEnum.Idle && RunBits() == 0)
            {
                // Every unit has stopped on no reply or an error reply.
                Finish();
            }
            PreventReEntryFlag = false;
        }

        /// <summary>
        /// While idle, shows the connected units and checks each newly connected one, after sending
        /// it its unit number, as RealTimeData.UnitConnectInfoDisp does.
        /// </summary>
        private void UnitConnectInfoDisp()
        {
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                CommServer.ClientInfoClass u = CommServer.UnitInfo[ch];
                if (u.SoftConnect && !u.SendUnitNumberCompleteFlag)
                {
                    Msr.ConnectExecutedFlag = true;
                    CommUnit.SendUnitNumber(ch, Properties.Resources._Common_Connected_to_PC);
                    CheckExecute[ch].Checked = true;
                }
                CheckExecute[ch].Enabled = u.SoftConnect;
                CheckN95[ch].Enabled = u.SoftConnect;
                if (!u.SoftConnect)
                {
                    CheckExecute[ch].Checked = false;
                }
                string sn = u.SoftConnect ? u.SerialName : "";
                if (ValueLabel[(int)RowEnum.SerialNumber, ch].Text != sn)
                {
                    ShowValue(ch, RowEnum.SerialNumber, sn, true);
                }
            }
        }

        /// <summary>
        /// Particle and zero checks: one F exchange per tick until each running unit has SAMPLE_VOL
        /// readings; their mean is the check's value.
        /// </summary>
        private void CountSeq()
        {
            Exchange("F", RecvKindEnum.AF, RunBits());
            bool done = true;
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                if (!Running(ch) || Samples[ch].Count >= SAMPLE_VOL)
                {
                    continue;
                }
                // Both the AF reply and its sample line must come, as in RealTimeData.ChkRecvDataA.
                if (ReplyChk(ch, RecvKindEnum.AF) && CommServer.UnitInfo[ch].CommandRecvFlag[(int)RecvKindEnum.AF_DATA] && CommServer.UnitInfo[ch].RecvSampleData >= 0)
                {
                    Samples[ch].Add(CommServer.UnitInfo[ch].RecvSampleData);
                }
                done &= !Running(ch) || Samples[ch].Count >= SAMPLE_VOL;
            }
            if (!done)
            {
                return;
            }
            Exchange("VALVE0", RecvKindEnum.VALVEOK, RunBits());
            Exchange("H0", RecvKindEnum.H, RunBits(true));
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                if (!Running(ch))
                {
                    continue;
                }
                double v = Samples[ch].Average();
                Result[ch].N95Compliant = N95Mode[ch] == 1;
                if (Step == StepEnum.Particle)
                {
                    Result[ch].Particle = v;
                    ShowValue(ch, RowEnum.Particle, v.ToString("F0"), Judge(Result[ch])[0]);
                }
                else
                {
                    Result[ch].Zero = v;
                    ShowValue(ch, RowEnum.Zero, v.ToString("F0"), Judge(Result[ch])[1]);
                }
            }
            if (Step == StepEnum.Particle)
            {
                StepChange(StepEnum.AskZero, Properties.Resources.ValidationCheck_Msg_Zero);
            }
            else
            {
                StepChange(StepEnum.AskMaxFF, Properties.Resources.ValidationCheck_Msg_MaxFF);
            }
        }

        /// <summary>
        /// Maximum fit factor check: after the ambient purge, ambient sample and mask purge of the
        /// REALTIME command, one REPORT per unit and tick until SAMPLE_VOL reports; the fit factor
        /// is the mean ambient over the mean mask count, the minimum the lowest single report's.
        /// </summary>
        private void MaxFFSeq()
        {
            bool done = true;
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                if (!Running(ch) || Samples[ch].Count >= SAMPLE_VOL)
                {
                    continue;
                }
                done = false;
                if ((DateTime.Now - StepStartTime).TotalSeconds < 10 + MaskPurgeTime[ch])
                {
                    continue;
                }
                lock (CommServer.CmdSendAckLock)
                {
                    CommUnit.CmdSendAck(ch, "REPORT", RecvKindEnum.AREPORT);
                }
                if (!ReplyChk(ch, RecvKindEnum.AREPORT) || !CommUnit.ReportAckStrLineDiv(ch))
                {
                    continue;
                }
                // A report has 31 fields, or starts "AREPORT P"; field 3 is the mask count and
                // field 4 the ambient count (RealTimeData.RealtimeSeq_CALC).
                List<string> r = CommUnit.ReportAckStr[ch];
                double mask, amb;
                if ((r.Count == 31 || r[0] == "AREPORT P") && r.Count > 4
                    && double.TryParse(r[3], NumberStyles.Float, CultureInfo.InvariantCulture, out mask) && mask >= 0
                    && double.TryParse(r[4], NumberStyles.Float, CultureInfo.InvariantCulture, out amb) && amb >= 0)
                {
                    MaskSamples[ch].Add(mask);
                    Samples[ch].Add(amb);
                }
            }
            if (!done)
            {
                return;
            }
            Exchange("MSTOP", RecvKindEnum.MSTOPOK, RunBits());
            Exchange("H0", RecvKindEnum.H, RunBits(true));
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                if (!Running(ch))
                {
                    continue;
                }
                Daily_Datas d = Result[ch];
                d.Ambient = Samples[ch].Average();
                d.Sample = MaskSamples[ch].Average();
                d.MaximumFitFactor = FitFactor(d.Ambient, d.Sample);
                d.MinimumFitFactor = Enumerable.Range(0, SAMPLE_VOL).Min(i => FitFactor(Samples[ch][i], MaskSamples[ch][i]));
                ShowValue(ch, RowEnum.MaxFF, FitFactors.SimpleFormat(d.MaximumFitFactor, d.N95Compliant, false), Judge(d)[2]);
                CommServer.UnitInfo[ch].NormalCompleteFlag = true;
            }
            Finish();
        }

        /// <summary>
        /// Records every unit of the check in Msr.Db1 and saves it; a unit passes, and gets
        /// ValidationSuccessFlag, only when it ran to the end and all three checks passed.
        /// </summary>
        private void Finish()
        {
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                CommServer.ClientInfoClass u = CommServer.UnitInfo[ch];
                if (!u.Use || Result[ch] == null)
                {
                    continue;
                }
                Daily_Datas d = Result[ch];
                d.SerialNumber = u.SerialName;
                d.Date = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                d.N95Compliant = N95Mode[ch] == 1;
                Judge(d);
                d.Pass &= u.NormalCompleteFlag && StopStr[ch] == null;
                u.ValidationSuccessFlag = d.Pass;
                if (StopStr[ch] == null)
                {
                    ShowValue(ch, RowEnum.Result, d.Pass ? Properties.Resources.PrintPmp_PASS : Properties.Resources.ValidationCheck_FAIL, d.Pass);
                }
                Msr.Db1.Daily_Data.Add(d);
                Result[ch] = null;
            }
            DatabaseSubClass.CurrentDatabaseSave("");
            EndOperation(Properties.Resources.ValidationCheck_Msg_Done);
        }

        /// <summary>
        /// STOP: the running units' measurement is ended and nothing is recorded or validated.
        /// </summary>
        private void StopOperation(string msg)
        {
            if (Step == StepEnum.Particle || Step == StepEnum.Zero)
            {
                Exchange("VALVE0", RecvKindEnum.VALVEOK, RunBits());
            }
            else if (Step == StepEnum.MaxFF)
            {
                Exchange("MSTOP", RecvKindEnum.MSTOPOK, RunBits());
            }
            Exchange("H0", RecvKindEnum.H, RunBits(true));
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                Result[ch] = null;
            }
            EndOperation(msg);
        }

        private void EndOperation(string msg)
        {
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                CommServer.UnitInfo[ch].MeasuringFlag = false;
            }
            HalfwayStopInstruction = false;
            Msr.DuringFlag = false;
            StepChange(StepEnum.Idle, msg);
            BtnStartNext.Text = Properties.Resources.RealTimeData_BtnStartStop1;
            BtnStartNext.Enabled = true;
            BtnStop.Enabled = false;
            BtnExit.Enabled = true;
            UnitConnectInfoDisp();
        }

        private Timer timer1;
        private TableLayoutPanel tableLayoutPanel1;
        private Label LabelMsg;
        private Button BtnStartNext;
        private Button BtnStop;
        private Button BtnExit;
        private CheckBox[] CheckExecute = new CheckBox[(int)UnitEnum.ENUM_MAX];
        private CheckBox[] CheckN95 = new CheckBox[(int)UnitEnum.ENUM_MAX];
        private Label[,] ValueLabel = new Label[(int)RowEnum.ENUM_MAX, (int)UnitEnum.ENUM_MAX];

        /// <summary>
        /// One column per unit: Execute and N95 checkboxes, then the serial number, the three
        /// check values and the result; the operator's instruction and the buttons below.
        /// </summary>
        private void InitializeComponent()
        {
            timer1 = new Timer();
            tableLayoutPanel1 = new TableLayoutPanel();
            LabelMsg = new Label();
            BtnStartNext = new Button();
            BtnStop = new Button();
            BtnExit = new Button();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            Font font = new Font(Msr.SetteingFont, 12F, FontStyle.Bold);
            string[] rowText =
            {
                "", Properties.Resources.RealTimeData_ListItemClm_PortaCount1, Properties.Resources.AdvancedDatabaseTools_ListExportValidationCheckLabel07,
                Properties.Resources.PrintPmp_SERIAL_NUMBER, Properties.Resources.PrintPmp_PARTICLE, Properties.Resources.PrintPmp_ZERO,
                Properties.Resources.PrintPmp_MAX_FF, Properties.Resources.PrintPmp_Results
            };
            string[] unitText =
            {
                Properties.Resources.RealTimeData_ListItemLaw1, Properties.Resources.RealTimeData_ListItemLaw2,
                Properties.Resources.RealTimeData_ListItemLaw3, Properties.Resources.RealTimeData_ListItemLaw4
            };
            tableLayoutPanel1.ColumnCount = 5;
            tableLayoutPanel1.RowCount = rowText.Length;
            tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tableLayoutPanel1.BackColor = Color.White;
            tableLayoutPanel1.Location = new Point(12, 12);
            tableLayoutPanel1.Size = new Size(860, 330);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 24F));
            for (int c = 0; c < (int)UnitEnum.ENUM_MAX; c++)
            {
                tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 19F));
            }
            for (int r = 0; r < rowText.Length; r++)
            {
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F / rowText.Length));
                tableLayoutPanel1.Controls.Add(new Label { Text = rowText[r], Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft }, 0, r);
                for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
                {
                    Control ctl;
                    if (r == 1 || r == 2)
                    {
                        CheckBox cb = new CheckBox { Name = (r == 1 ? "checkBoxExecute" : "checkBoxN95") + (ch + 1), Enabled = false };
                        (r == 1 ? CheckExecute : CheckN95)[ch] = cb;
                        ctl = cb;
                    }
                    else
                    {
                        Label l = new Label { Text = r == 0 ? unitText[ch] : "", TextAlign = ContentAlignment.MiddleCenter };
                        if (r > 2)
                        {
                            l.Name = "label" + (RowEnum)(r - 3) + (ch + 1);
                            ValueLabel[r - 3, ch] = l;
                        }
                        ctl = l;
                    }
                    ctl.Dock = DockStyle.Fill;
                    tableLayoutPanel1.Controls.Add(ctl, ch + 1, r);
                }
            }
            LabelMsg.Font = font;
            LabelMsg.ForeColor = Color.White;
            LabelMsg.Location = new Point(12, 352);
            LabelMsg.Name = "LabelMsg";
            LabelMsg.Size = new Size(860, 90);
            LabelMsg.TextAlign = ContentAlignment.MiddleLeft;
            Button[] btn = { BtnStartNext, BtnStop, BtnExit };
            string[] btnName = { "BtnStartNext", "BtnStop", "BtnExit" };
            string[] btnText = { Properties.Resources.RealTimeData_BtnStartStop1, Properties.Resources.RealTimeData_BtnStartStop2, Properties.Resources.RealTimeData_EXIT };
            EventHandler[] btnClick = { BtnStartNext_Click, BtnStop_Click, BtnExit_Click };
            for (int i = 0; i < btn.Length; i++)
            {
                btn[i].BackColor = SystemColors.ButtonFace;
                btn[i].Font = font;
                btn[i].Location = new Point(i == 2 ? 752 : 12 + i * 132, 452);
                btn[i].Name = btnName[i];
                btn[i].Size = new Size(120, 50);
                btn[i].Text = btnText[i];
                btn[i].UseVisualStyleBackColor = false;
                btn[i].Click += btnClick[i];
                Controls.Add(btn[i]);
            }
            BtnStop.Enabled = false;
            timer1.Interval = 500;
            timer1.Tick += new EventHandler(timer1_Tick);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.MidnightBlue;
            ClientSize = new Size(884, 514);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(LabelMsg);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            MaximizeBox = false;
            Name = "ValidationCheck";
            Text = Properties.Resources.MenuMain_Validation_Check;
            Shown += new EventHandler(ValidationCheck_Shown);
            FormClosing += new FormClosingEventHandler(ValidationCheck_FormClosing);
            FormClosed += new FormClosedEventHandler(ValidationCheck_FormClosed);
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
