/*
 * Drives RealTimeData's private sequence and display methods by reflection on one form per test.
 * LAN settings are copied from the saved ones, unit 0 is flagged connected and measuring, and
 * DispInit runs before any test body. Readings come in one of two ways: a split REPORT reply
 * written straight into CommUnit.ReportAckStr[0], or a loopback socket set as unit 0's TCP link
 * with a thread answering F. RealTimeTests puts Msr.Setting, the UnitInfo slots and the CommTCP
 * slots back in Dispose. RealTimeJobTests runs the whole window against separately started unit
 * processes over a virtual adapter and pumps the message loop while it waits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MaskFit02;
using Xunit;

namespace MaskFit02.Tests
{
    /// <summary>
    /// RealTimeData's rules, run through its own (private) methods on a form built as Shown builds
    /// it, with unit 0 in the run; and the smart plug client against a listener on the plug's port.
    /// </summary>
    public class RealTimeTests : IDisposable
    {
        /// <summary>
        /// Captured when the instance is built, before the constructor body swaps in a copy, so
        /// Dispose can put this same object back.
        /// </summary>
        private readonly Settings.SettingClass1 savedSetting = Msr.Setting;
        /// <summary>
        /// Array.Clone copies only the references, so Dispose restores which object sits in each
        /// slot, not those objects' field values.
        /// </summary>
        private readonly CommServer.ClientInfoClass[] savedUnits = (CommServer.ClientInfoClass[])CommServer.UnitInfo.Clone();
        /// <summary>
        /// Built before the constructor body runs; the form is never shown, so DispInit below lays
        /// out its grids instead.
        /// </summary>
        private readonly RealTimeData form = new RealTimeData();

        public RealTimeTests()
        {
            // Each test changes a copy and leaves the saved object as it was.
            Msr.Setting = Msr.ObjectCopy(savedSetting);
            Msr.Setting.CommunicationKind = CommunicationSetup.EnumCommunicationKind.Lan;
            Msr.Setting.Current_NicAdapterName = ""; // no listener: only the receive buffers
            CommUnit.Init();
            CommTCP.Init();
            CommServer.InitUnitInfo(true);
            CommServer.ClientInfoClass u = CommServer.UnitInfo[0];
            // All four flags are set so that unit 0 counts as a unit taking part in the run that
            // the sequence methods walk.
            u.Connect = u.SoftConnect = u.Use = u.MeasuringFlag = true;
            // Lays out the grids the assertions read by row; Cell would find no rows otherwise.
            Call("DispInit");
        }

        public void Dispose()
        {
            form.Dispose();
            // Clears the slots the plug test fills with a server-side socket, so later tests again
            // see unit 0 with no link.
            CommTCP.Client[0] = null;
            CommTCP.ClientStream[0] = null;
            // Copies into the existing array object rather than assigning a new one.
            Array.Copy(savedUnits, CommServer.UnitInfo, savedUnits.Length);
            Msr.Setting = savedSetting;
        }

        private object Call(string name, params object[] args)
        {
            // Looks only among non-public instance methods. An unknown name makes GetMethod return
            // null and Invoke throw NullReferenceException, and exceptions from the method arrive
            // wrapped in TargetInvocationException.
            return typeof(RealTimeData).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        private T Field<T>(string name)
        {
            return (T)typeof(RealTimeData).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        private void SetField(string name, object value)
        {
            typeof(RealTimeData).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, value);
        }

        private string Cell(string grid, int row)
        {
            // The DataGridView indexer takes the column first, so column 0 is unit 0. The rows
            // read by these tests are 0 ambient, 1 mask, 2 fit factor and 3 the stop error.
            return (string)Field<DataGridView>(grid)[0, row].Value;
        }

        private bool Report(string ambient, string mask)
        {
            // Puts an already-split REPORT reply where RealtimeSeq_CALC reads unit 0's last
            // answer: the mask count is the fourth field and the ambient count the fifth.
            CommUnit.ReportAckStr[0] = new List<string> { "AREPORT1", "MS", "20", mask, ambient };
            return (bool)Call("RealtimeSeq_CALC", 0);
        }

        [Fact]
        public void FitFactorIsTheMeanAmbientOverTheCurrentMaskReading()
        {
            // Before MaskSamplingFlag is set the reading is accepted but no fit factor is shown,
            // and the later values show it is left out of the mean.
            Assert.True(Report("3000", "20"));
            Assert.Null(Cell("dataGridView1", 2)); // not evaluated before mask sampling
            SetField("MaskSamplingFlag", true);
            // One ambient reading of 3000 over a mask count of 20 gives 3000 / 20 = 150.
            Assert.True(Report("3000", "20"));
            Assert.Equal(new[] { "3000", "20", "150" }, new[] { Cell("dataGridView1", 0), Cell("dataGridView1", 1), Cell("dataGridView1", 2) });
            Assert.True(Report("1000", "20"));
            Assert.Equal("100", Cell("dataGridView1", 2)); // (3000 + 1000) / 2 / 20
            // The mean is now (3000 + 1000 + 2000) / 3 = 2000, and a zero mask count is divided as
            // 0.01, giving 200000, shown with a leading "> ".
            Assert.True(Report("2000", "0"));
            Assert.Equal("> 200000", Cell("dataGridView1", 2)); // no mask count: mean / 0.01
            Assert.True(Report("x", "20")); // a report that does not parse is skipped
            Assert.False(Report("-999999", "20"));
        }

        [Fact]
        public void PhasesFollowTheSecondsSinceStartAndMaskSampleLatches()
        {
            // The array is the form's own, so writing index 0 sets unit 0's mask purge time
            // without further reflection.
            int[] purge = Field<int[]>("MaskPurgeTimeN95");
            purge[0] = 7;
            List<int> phases = new List<int>();
            // Each start time is backdated by s seconds. The expected phase changes between 3.9
            // and 4.1, 8.9 and 9.1, and 15.9 and 16.1 seconds, and the last gap of 7 seconds is
            // the purge time set above. The final 1 second checks that phase 4 is kept once
            // reached.
            foreach (double s in new[] { 0, 3.9, 4.1, 8.9, 9.1, 15.9, 16.1, 1 })
            {
                SetField("SeqStartTime", DateTime.Now.AddSeconds(-s));
                Call("RealtimeSeq_ChkUpDate", 0);
                phases.Add(Field<int>("CheckSeqCnt"));
            }
            Assert.Equal(new[] { 1, 1, 2, 2, 3, 3, 4, 4 }, phases);
            // Reaching phase 4 also writes the mask sample status into the first status row and
            // sets MaskSamplingFlag, the flag the first test sets before a fit factor is shown.
            Assert.Equal(Properties.Resources.RealTimeData_Status_Mask_Sample, Cell("dataGridView2", 0));
            Assert.True(Field<bool>("MaskSamplingFlag"));
        }

        [Fact]
        public void TwentyMissedReportsInARowStopTheUnitWithTheError()
        {
            // Puts unit 0 straight into the mask sample phase, the phase where the missed-report
            // count below applies.
            SetField("CheckSeqCnt", (int)SeqStatusEnum.MaskSample);
            CommServer.UnitInfo[0].AREPORT_NonRecvCnt = 18; // unit 0 has no link: every REPORT is missed
            // The count goes from 18 to 19: the call fails, but the unit keeps measuring and no
            // error is shown yet.
            Assert.False((bool)Call("RealtimeSeq_EachCh", 0));
            Assert.True(CommServer.UnitInfo[0].MeasuringFlag);
            Assert.Null(Cell("dataGridView1", 3));
            // The 20th miss stops the unit, marks it as stopped or failed, and writes the stop
            // error into row 3.
            Assert.False((bool)Call("RealtimeSeq_EachCh", 0));
            Assert.False(CommServer.UnitInfo[0].MeasuringFlag);
            Assert.True(CommServer.UnitInfo[0].MiddleStopOrFailFlag);
            Assert.Equal(Properties.Resources._Common_Error_Stop1, Cell("dataGridView1", 3));
        }

        [Fact]
        public void ANewUnitWhoseBVReplyIsTooShortGetsNoN95Box()
        {
            // Load stage 2 and the cleared flag make UnitConnectInfoDisp treat unit 0 as newly
            // connected and ask it for BV.
            SetField("FormLoadCompleted", 2);
            CommServer.UnitInfo[0].SendUnitNumberCompleteFlag = false;
            CommServer.UnitInfo[0].RecvStr = "";     // unit 0 has no link: no BV reply
            form.UnitConnectInfoDisp();
            // An empty reply gives no N95 option, so unit 0's N95 box stays disabled.
            Assert.False(Field<CheckBox>("checkBox5").Enabled);
        }

        [Fact]
        public void PlugGoesOffAtTheOnLevelAndOnAgainAtTheOffLevelOnlyAfterTheMinute()
        {
            Msr.Setting.GeneratorUse = true;
            Msr.Setting.Generator_IPAddr = "127.0.0.1";
            // The ON level of 3000 sits below the OFF level of 5000; the ambient values below are
            // chosen on either side of them.
            Msr.Setting.GenaratorON = 3000;
            Msr.Setting.GenaratorOFF = 5000;
            // Captured by the AnswerF closure, so a later assignment changes what the unit reports
            // from its next F on.
            double ambient = 2000;
            List<int> states = new List<int>();
            List<byte[]> frames = new List<byte[]>();
            // The plug client connects to this fixed port. ServePlug runs on a background thread,
            // so a pending accept cannot keep the test host alive.
            TcpListener plug = new TcpListener(IPAddress.Loopback, 9999);
            plug.Start();
            new Thread(() => ServePlug(plug, states, frames)) { IsBackground = true }.Start();
            // Port 0 lets the system pick a free port; the accepted server-side socket becomes
            // unit 0's TCP link.
            TcpListener unitPort = new TcpListener(IPAddress.Loopback, 0);
            unitPort.Start();
            using (TcpClient unit = new TcpClient("127.0.0.1", ((IPEndPoint)unitPort.LocalEndpoint).Port))
            {
                CommTCP.Client[0] = unitPort.AcceptTcpClient();
                CommTCP.ClientStream[0] = CommTCP.Client[0].GetStream();
                new Thread(() => AnswerF(unit, () => ambient)) { IsBackground = true }.Start();
                try
                {
                    // Each call sends F and reads back the sample line from AnswerF; ten readings
                    // of 2000 are not yet enough for the plug to be sent anything.
                    for (int i = 0; i < 10; i++) Call("ChkRecvDataA");
                    Assert.Empty(states); // the average waits for more than ten readings
                    Call("ChkRecvDataA");
                    // After the eleventh reading, with the mean at 2000, the plug is sent state 0.
                    Assert.Equal(new[] { 0 }, states);
                    Assert.Equal("2000", Cell("dataGridView1", 0));
                    // This is above the OFF level of 5000. State 1 is sent only after the
                    // one-minute timer has run, and the test fires its handler directly instead of
                    // waiting.
                    ambient = 30000;
                    Call("ChkRecvDataA");
                    Assert.Equal(new[] { 0 }, states.Distinct()); // 1 waits for the minute
                    Call("OnOffTimer_Elapsed", null, null);
                    Call("ChkRecvDataA");
                    Assert.Equal(new[] { 0, 1 }, states.Distinct());
                    // After the switch the flag is expected to be clear again.
                    Assert.False(Field<bool>("OnOffFlg"));
                }
                finally
                {
                    // Stops the form's timer first. Stopping the plug listener then makes
                    // ServePlug's pending accept throw, which ends its thread.
                    Field<System.Timers.Timer>("OnOffTimer").Stop();
                    plug.Stop();
                    unitPort.Stop();
                }
            }
            // The plug's framing and cipher, as its local protocol has them for {"state":1}.
            Assert.Equal("AAAAKtDygfiL/5r31e+UtsWg1Iv5nPCR6LfEsNGlwOLYo4HyhueT9tTu36Lfog==", Convert.ToBase64String(frames.Last()));
            // With the listener stopped the connection is refused, and the call is expected to
            // return without throwing.
            new TP_LinkClass.TP_Link().SendToSmartPlugOrSwitch("127.0.0.1", 1); // no plug: returns
        }

        // The plug's side: each message is a 4-byte length and the autokey-XOR text; it answers an
        // empty message.
        private static void ServePlug(TcpListener plug, List<int> states, List<byte[]> frames)
        {
            // Loops until the listener is stopped; the accept then throws and the empty catch ends
            // the thread quietly.
            try
            {
                while (true)
                {
                    using (TcpClient c = plug.AcceptTcpClient())
                    {
                        NetworkStream s = c.GetStream();
                        byte[] buf = new byte[256];
                        int n = 0;
                        while (n < 4 || n < 4 + buf[3]) n += s.Read(buf, n, buf.Length - n);
                        byte[] plain = new byte[n - 4];
                        // Autokey XOR: each body byte is XORed with the cipher byte before it, and
                        // the first with 171. This is why key takes buf[i] before i advances.
                        for (int i = 4, key = 171; i < n; key = buf[i], i++) plain[i - 4] = (byte)(key ^ buf[i]);
                        string json = Encoding.UTF8.GetString(plain);
                        // Both lists are filled under one lock on states, because the test thread
                        // reads states while this thread writes to it.
                        lock (states) { frames.Add(buf.Take(n).ToArray()); states.Add(json.Contains("\"state\":1") ? 1 : 0); }
                        // Answers with an empty message: a header of four zero bytes and no body.
                        s.Write(new byte[4], 0, 4);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        // A unit that answers each F with AF and a sample line; anything else goes unanswered.
        private static void AnswerF(TcpClient unit, Func<double> ambient)
        {
            try
            {
                NetworkStream s = unit.GetStream();
                string line = "";
                while (true)
                {
                    // Builds lines byte by byte up to a carriage return; a read of -1 means the
                    // program closed its end, which ends the thread.
                    int b = s.ReadByte();
                    if (b < 0) return;
                    if (b != '\r') { line += (char)b; continue; }
                    if (line == "F")
                    {
                        // The reply is two carriage-return-ended lines: AF, then the ambient count
                        // followed by fixed fields. ambient() is evaluated per reply, so the
                        // test's changes take effect from the next F.
                        byte[] reply = Encoding.ASCII.GetBytes("AF\r" + ambient() + ";0;00000000\r");
                        s.Write(reply, 0, reply.Length);
                    }
                    line = "";
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// The job: Real-Time opened on stand-in units over the LAN, fit-factor mode from START to STOP.
    /// </summary>
    public class RealTimeJobTests
    {
        [Fact]
        public void FitFactorModeWalksThePhasesShowsTheFitFactorAndStopEndsTheRun()
        {
            // The saved reference is put back in finally; the test works on a copy.
            Settings.SettingClass1 saved = Msr.Setting;
            Msr.Setting = Msr.ObjectCopy(saved);
            Msr.Setting.CommunicationKind = CommunicationSetup.EnumCommunicationKind.Lan;
            Msr.Setting.Current_NicAdapterName = "mfpc";
            Msr.Setting.CurrentIP_PortNo = 9051;
            // Creates the veth pair only when mfpc does not exist yet, and gives mfpc a
            // loopback-range address for the program's listener to bind and the units to reach.
            System.Diagnostics.Process.Start("sh", "-c \"ip link show mfpc >/dev/null 2>&1 || (ip link add mfpc type veth peer name mfunit; ip link set mfpc up; ip link set mfunit up; ip addr add 127.0.0.2/8 dev mfpc)\"").WaitForExit();
            // The first unit is running before CommServer.Init, so it is found in the first
            // connection pass; the others join while the window is open.
            List<System.Diagnostics.Process> units = new List<System.Diagnostics.Process> { UnitLinkTests.StartUnit("--lan 127.0.0.2:9051 --serial RT1 --ff 40") };
            CommUnit.Init();
            CommServer.Init(true);
            CommServer.InstructTryFlag = true;
            try
            {
                // Waits up to 10 seconds, pumping messages, for unit 0 to finish its handshake.
                Assert.True(Pump(() => CommServer.UnitInfo[0].SoftConnect, 10));
                using (RealTimeData form = new RealTimeData())
                {
                    form.Show();
                    Button start = (Button)form.Controls.Find("BtnStartStop", true)[0];
                    DataGridView status = (DataGridView)form.Controls.Find("dataGridView2", true)[0];
                    DataGridView values = (DataGridView)form.Controls.Find("dataGridView1", true)[0];
                    // Row 2 of the status grid holds each unit's serial name, one column per unit,
                    // so RT1 in column 0 means the form has read unit 0's details.
                    Assert.True(Pump(() => status[0, 2].Value as string == "RT1", 10));
                    // Units that connect while the window is open get their own BV (no N95 option: box off).
                    units.Add(UnitLinkTests.StartUnit("--lan 127.0.0.2:9051 --serial RT2 --ff 40"));
                    Assert.True(Pump(() => status[1, 2].Value as string == "RT2", 10));
                    // The values asserted below for this unit are 3000 ambient, 20 mask and a fit
                    // factor of 150, which agree with these arguments since 3000 / 20 = 150.
                    units.Add(UnitLinkTests.StartUnit("--lan 127.0.0.2:9051 --serial RT3 --ff 150 --ambient 3000"));
                    Assert.True(Pump(() => status[2, 2].Value as string == "RT3", 10));
                    Assert.False(form.Controls.Find("checkBox6", true)[0].Enabled);
                    // Only unit 3 runs: its REALTIME goes to its own bit.
                    ((CheckBox)form.Controls.Find("checkBox1", true)[0]).Checked = false;
                    ((CheckBox)form.Controls.Find("checkBox2", true)[0]).Checked = false;
                    start.PerformClick();
                    List<string> phases = new List<string>();
                    // Each pump records unit 3's phase text with trailing dots removed, until a
                    // fit factor appears in its values column or 30 seconds pass.
                    Assert.True(Pump(() => { phases.Add(((string)status[2, 0].Value ?? "").TrimEnd('.')); return "" + values[2, 2].Value != ""; }, 30));
                    // Empty samples and the initialize text are dropped, and Distinct keeps first
                    // occurrences in order, so this checks the order of the four phases.
                    Assert.Equal(new[] { Properties.Resources.RealTimeData_Status_Ambient_Purge, Properties.Resources.RealTimeData_Status_Ambient_Sample, Properties.Resources.RealTimeData_Status_Mask_Purge, Properties.Resources.RealTimeData_Status_Mask_Sample },
                        phases.Where(p => p != "" && p != Properties.Resources.RealTimeData_Status_Initialize).Distinct());
                    Assert.Equal(new object[] { "3000", "20", "150" }, new[] { values[2, 0].Value, values[2, 1].Value, values[2, 2].Value });
                    // Unit 1 was unchecked and never measured, so its fit factor cell stays empty.
                    Assert.Equal("", values[0, 2].Value);
                    // A second click on the same button stops the run.
                    start.PerformClick();
                    Assert.True(Pump(() => !Msr.DuringFlag, 10));
                    Assert.False(CommServer.UnitInfo[2].MeasuringFlag);
                    // Sent under the same lock the program's senders take; after the stop the unit
                    // rejects the REPORT.
                    lock (CommServer.CmdSendAckLock) Assert.False(CommUnit.CmdSendAck(2, "REPORT", RecvKindEnum.AREPORT));
                    Assert.True(CommServer.UnitInfo[2].CommandRecvFlag[(int)RecvKindEnum.ER_PARAMETER]); // the unit's run has ended
                    form.Close();
                }
            }
            finally
            {
                // Runs even when an assertion fails, so the listener and the unit processes do not
                // outlive the test.
                CommServer.Exit();
                units.ForEach(u => UnitLinkTests.Signal(u, "TERM"));
                Msr.Setting = saved;
                Msr.RemoteCommOn = false;
            }
        }

        /// <summary>
        /// Runs the message loop every 20 ms so the form's timers and events advance. Returns true
        /// as soon as done holds, and false once the given number of seconds has passed.
        /// </summary>
        private static bool Pump(Func<bool> done, int seconds)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(20))
            {
                Application.DoEvents();
                if (done()) return true;
            }
            return false;
        }
    }
}
