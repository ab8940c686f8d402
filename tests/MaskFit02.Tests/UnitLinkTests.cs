/*
 * Runs the program's communication classes against unit.py processes, reached through the serial
 * device /dev/ttyUSB40 or over a veth pair whose mfpc end carries the program's listener. Start
 * sets the connection kind, adapter and port, launches the units with their stderr collected in
 * log, calls CommServer.Init and waits until each unit has finished its handshake. Dispose exits
 * the server, ends the remaining units with TERM and restores the three settings read at
 * construction. Commands go out through Send under CmdSendAckLock, and the tests check reply text,
 * CommandRecvFlag entries and the units' logged lines.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace MaskFit02.Tests
{
    /// <summary>
    /// The program's own link code (CommServer, CommUnit, CommSERIAL, CommTCP, CommNic, CommCP2102)
    /// against the stand-in unit (stubs/unit/unit.py) on a serial pty and over the LAN.
    /// </summary>
    public class UnitLinkTests : IDisposable
    {
        // A registry of our own, so only our stand-ins' ports are seen (Mono and unit.py honour it);
        // on tmpfs, which lists the newest entry first.
        static UnitLinkTests() => Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", "/dev/shm/mf02-registry-" + Process.GetCurrentProcess().Id);

        /// <summary>
        /// Adapter entries with a PortName value live under this key; the serial test adds one
        /// here.
        /// </summary>
        private const string Adapters = @"SYSTEM\CurrentControlSet\Enum\USB\VID_10C4&PID_EA60\";
        private readonly List<Process> units = new List<Process>();
        private readonly List<string> log = new List<string>();
        /// <summary>
        /// Read when the instance is built, so Dispose can restore what Start overwrites.
        /// </summary>
        private readonly CommunicationSetup.EnumCommunicationKind kind = Msr.Setting.CommunicationKind;
        private readonly string nic = Msr.Setting.Current_NicAdapterName;
        private readonly int port = Msr.Setting.CurrentIP_PortNo;
        /// <summary>
        /// Set only after CommServer.Init has succeeded, so Dispose calls Exit only when the server
        /// was started.
        /// </summary>
        private bool started;

        public static string Root()
        {
            string d = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(d, "stubs"))) d = Path.GetDirectoryName(d);
            return d;
        }

        /// <summary>
        /// Starts a stand-in unit with these arguments (e.g. "--tty /dev/ttyUSB40 --serial A1"); the
        /// lines it logs go to log when one is given.
        /// </summary>
        public static Process StartUnit(string args, List<string> log = null)
        {
            // python3 runs the unit script. Stderr is redirected only when a log list is given,
            // and lines are added under a lock because the handler runs on another thread.
            Process p = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Root(), "stubs", "unit", "unit.py") + "\" " + args) { UseShellExecute = false, RedirectStandardError = log != null });
            if (log != null)
            {
                p.ErrorDataReceived += (s, e) => { lock (log) log.Add(e.Data); };
                p.BeginErrorReadLine();
            }
            // Waits up to 5 seconds for the serial device when the arguments name /dev/ttyUSB40;
            // otherwise it sleeps six 100 ms steps and stops when i reaches 6.
            for (int i = 0; i < 50 && !(args.Contains("--tty /dev/ttyUSB40") ? File.Exists("/dev/ttyUSB40") : i > 5); i++) Thread.Sleep(100);
            return p;
        }

        /// <summary>
        /// Uses the kill command so USR1 and TERM reach the process as signals.
        /// </summary>
        public static void Signal(Process p, string sig) => Process.Start("kill", "-" + sig + " " + p.Id).WaitForExit();

        private void Start(CommunicationSetup.EnumCommunicationKind k, params string[] unitArgs)
        {
            Msr.Setting.CommunicationKind = k;
            Msr.Setting.Current_NicAdapterName = "mfpc";
            Msr.Setting.CurrentIP_PortNo = 9041;
            if (k == CommunicationSetup.EnumCommunicationKind.Lan)
                Process.Start("sh", "-c \"ip link show mfpc >/dev/null 2>&1 || (ip link add mfpc type veth peer name mfunit; ip link set mfpc up; ip link set mfunit up; ip addr add 127.0.0.2/8 dev mfpc)\"").WaitForExit();
            foreach (string a in unitArgs) units.Add(StartUnit(a, log));
            CommUnit.Init();
            Assert.True(CommServer.Init(true));
            started = true;
            CommServer.InstructTryFlag = true;
            // Polls up to 10 seconds until the first unitArgs.Length channels have all connected;
            // the assertion after it names any that did not.
            for (int i = 0; i < 100 && CommServer.UnitInfo.Take(unitArgs.Length).Any(u => !u.SoftConnect); i++) Thread.Sleep(100);
            Assert.All(CommServer.UnitInfo.Take(unitArgs.Length), u => Assert.True(u.Connect && u.SoftConnect));
        }

        public void Dispose()
        {
            if (started) CommServer.Exit();
            // Units a test has already ended are skipped.
            foreach (Process p in units.Where(p => !p.HasExited)) Signal(p, "TERM");
            Msr.Setting.CommunicationKind = kind;
            Msr.Setting.Current_NicAdapterName = nic;
            Msr.Setting.CurrentIP_PortNo = port;
            Msr.RemoteCommOn = false;
        }

        private static bool Send(int ch, string cmd, RecvKindEnum ack)
        {
            lock (CommServer.CmdSendAckLock) return CommUnit.CmdSendAck(ch, cmd, ack);
        }

        [Fact]
        public void SerialUnitIsFoundByItsDriverEntryAnswersAndGoesAway()
        {
            Start(CommunicationSetup.EnumCommunicationKind.SerialPort);
            // Holds off connection attempts until both the unit and the extra adapter entry below
            // exist.
            CommServer.InstructTryFlag = false;
            units.Add(StartUnit("--tty /dev/ttyUSB40 --serial SN40A --mask-purge 7"));
            // An adapter seen later, whose port does not open (here not a tty), is tried first.
            using (Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(Adapters + @"SN39B\Device Parameters"))
                k.SetValue("PortName", "/dev/ttyUSB39");
            // The link makes the entry's port exist as a file, so trying it fails at opening
            // rather than at lookup.
            Process.Start("ln", "-sf /dev/null /dev/ttyUSB39").WaitForExit();
            try
            {
                CommServer.InstructTryFlag = true;
                // Lets the search run for up to 10 seconds until unit 0 connects; the cleanup in
                // finally runs even if it never does.
                for (int i = 0; i < 100 && !CommServer.UnitInfo[0].SoftConnect; i++) Thread.Sleep(100);
            }
            finally
            {
                File.Delete("/dev/ttyUSB39");
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(Adapters + "SN39B");
            }
            Assert.True(CommServer.UnitInfo[0].SoftConnect);
            Assert.Equal("/dev/ttyUSB40", CommServer.UnitInfo[0].PortName);
            Assert.Equal("SN40A", CommServer.UnitInfo[0].SerialName);
            Assert.Equal("sn40a", CommSERIAL.TrySerialName[0]);     // Mono's registry keeps key names in lower case
            Assert.Equal(0, CommCP2102.GetFreeSerialPort());           // the port in use is not free

            Assert.True(Send(0, "PGT", RecvKindEnum.PGT));
            Assert.Equal("PGT700", CommServer.UnitInfo[0].RecvStr);
            // An error reply ends the wait at once, and is also recognised when a line is read on its own.
            Assert.False(Send(0, "XYZ", RecvKindEnum.AN));
            Assert.True(CommServer.UnitInfo[0].CommandRecvFlag[(int)RecvKindEnum.ER_COMMAND]);
            // Sent raw, outside CmdSendAck, so the error line is picked up by the single-line
            // check below.
            CommSERIAL.Send(0, "REMOTE7");
            Thread.Sleep(300);
            Assert.False(CommUnit.RecvAckLineCmdChk(0));
            Assert.True(CommServer.UnitInfo[0].CommandRecvFlag[(int)RecvKindEnum.ER_PARAMETER]);
            // A sample line read after AF is taken as the sample; the line after it is a reply again.
            lock (CommServer.CmdSendAckLock)
            {
                // Clears earlier flags, then sends F and N one at a time, reading the receive
                // buffer after each 300 ms wait.
                CommUnit.RecvAckFlagClr(0);
                foreach (string cmd in new[] { "F", "N" })
                {
                    CommSERIAL.Send(0, cmd);
                    Thread.Sleep(300);
                    CommUnit.ReadReceiveFIFO(0);
                }
            }
            Assert.True(CommServer.UnitInfo[0].CommandRecvFlag[(int)RecvKindEnum.AF_DATA]);
            Assert.True(CommServer.UnitInfo[0].CommandRecvFlag[(int)RecvKindEnum.AN]);
            // Draining a port that was never opened fails at once.
            bool? drained = null;
            // Runs on its own thread, and Join bounds the wait at 5 seconds, so a hang fails the
            // test instead of blocking it.
            Thread drain = new Thread(() => drained = CommSERIAL.RecvUntil(3)) { IsBackground = true };
            drain.Start();
            Assert.True(drain.Join(5000));
            Assert.False(drained);

            Signal(units[0], "USR1");                                  // stops answering
            Assert.False(Send(0, "N", RecvKindEnum.AN));
            Signal(units[0], "TERM");                                  // unplugged
            units[0].WaitForExit();
            Thread.Sleep(300);
            // Use is set just for this check and cleared afterwards; with unit 0's process ended,
            // the check is expected to return CH1.
            CommServer.UnitInfo[0].Use = true;
            Assert.Equal(UnitEnum.CH1, CommSERIAL.SerialPortExistChk());
            CommServer.UnitInfo[0].Use = false;
        }

        // Runs act while a timer closes the first message box it opens; returns that box's caption (null: none).
        private static string AnswerMessageBox(Action act)
        {
            string caption = null;
            // A WinForms timer ticks on the UI thread, including while the message box runs its
            // own modal loop, so it can close the box that act is blocked on.
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 300 };
            t.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
                if (box != null) { caption = box.Text; box.Close(); }
            };
            t.Start();
            act();
            t.Stop();
            return caption;
        }

        [Fact]
        public void CommunicationSetupRefusesABadPortThenSwitchesToLanAndHoldsIt()
        {
            string saved = Msr.SettingFullPassFileName;
            // A new directory name under the temp path, so saving does not touch the program's own
            // settings file.
            Msr.SettingFullPassFileName = Path.Combine(Path.GetTempPath(), "mf02-" + Guid.NewGuid().ToString("N"), "SettingFile.json");
            try
            {
                Start(CommunicationSetup.EnumCommunicationKind.SerialPort);
                units.Add(StartUnit("--lan 127.0.0.2:9042 --serial CS42"));
                using (CommunicationSetup form = new CommunicationSetup())
                {
                    form.Show();
                    Application.DoEvents();
                    ((RadioButton)form.Controls.Find("radioButton2", true)[0]).Checked = true;
                    ComboBox nics = (ComboBox)form.Controls.Find("comboBox1", true)[0];
                    nics.SelectedIndex = nics.Items.Cast<string>().ToList().FindIndex(n => n.StartsWith("mfpc "));
                    TextBox port = (TextBox)form.Controls.Find("textBox1", true)[0];
                    Button save = (Button)form.Controls["button1"];
                    // Port 0 is refused with a message box, and the connection kind stays serial.
                    port.Text = "0";
                    Assert.NotNull(AnswerMessageBox(save.PerformClick));
                    Assert.Equal(CommunicationSetup.EnumCommunicationKind.SerialPort, Msr.Setting.CommunicationKind);
                    port.Text = "9042";
                    // A valid port saves without a message box and closes the form.
                    Assert.Null(AnswerMessageBox(save.PerformClick));
                    Assert.False(form.Visible);
                }
                for (int i = 0; i < 50 && !CommServer.UnitInfo[0].SoftConnect; i++) Thread.Sleep(100);
                Assert.Equal("CS42", CommServer.UnitInfo[0].SerialName);     // the LAN link runs on the new port
                // Reset in memory, so the FileRead below can only bring LAN back from the saved
                // file.
                Msr.Setting.CommunicationKind = CommunicationSetup.EnumCommunicationKind.SerialPort;
                Settings.FileRead(Msr.SettingFullPassFileName);
                Assert.Equal(new object[] { CommunicationSetup.EnumCommunicationKind.Lan, "mfpc", 9042 }, new object[] { Msr.Setting.CommunicationKind, Msr.Setting.Current_NicAdapterName, Msr.Setting.CurrentIP_PortNo });
            }
            finally
            {
                Msr.SettingFullPassFileName = saved;
            }
        }

        [Fact]
        public void TwoLanUnitsConnectToTheListenerOnTheChosenAdapter()
        {
            // The first unit gets --n95 and the second does not, which decides how each answers H1
            // below.
            Start(CommunicationSetup.EnumCommunicationKind.Lan, "--lan 127.0.0.2:9041 --serial LAN1 --n95", "--lan 127.0.0.2:9041 --serial LAN2");
            Assert.Equal("127.0.0.2", CommNic.CurrentNicAdapter.IPaddress.ToString());
            // Which unit takes which channel depends on connection order, so the names are sorted.
            Assert.Equal(new[] { "LAN1", "LAN2" }, CommServer.UnitInfo.Take(2).Select(u => u.SerialName).OrderBy(s => s));
            Assert.All(CommServer.UnitInfo.Take(2), u => Assert.StartsWith("127.", u.PortName));
            using (DeviceInfo info = new DeviceInfo())
            {
                info.Show();
                Application.DoEvents();
                DataGridView grid = (DataGridView)info.Controls["dataGridView1"];
                for (int ch = 0; ch < 4; ch++)
                {
                    Assert.Equal(ch < 2 ? Properties.Resources.DeviceInfo_Connected : Properties.Resources.DeviceInfo_NotConnected, grid[ch, 0].Value);
                    // Rows 1 and 2 show port name and serial name; joined, they match the unit's
                    // fields, and both are empty for the two free channels.
                    Assert.Equal(ch < 2 ? CommServer.UnitInfo[ch].PortName + CommServer.UnitInfo[ch].SerialName : "", "" + grid[ch, 1].Value + grid[ch, 2].Value);
                }
                info.Close();
            }

            // Finds the channel the --n95 unit took, since connection order is not fixed.
            int n95 = CommServer.UnitInfo[0].SerialName == "LAN1" ? 0 : 1;     // the channel of units[0]
            lock (CommServer.CmdSendAckLock)
            {
                // Sends H1 to every connected unit, then collects the replies, both under the
                // command lock.
                CommUnit.CmdSendAck_AllAtOnce("H1", RecvKindEnum.H, 3);
                CommUnit.CmdRecvAck_AllAtOnce(RecvKindEnum.H, 3);
            }
            // Only the --n95 unit echoes H1; the other is expected to answer with a parameter
            // error.
            Assert.Equal("H1", CommServer.UnitInfo[n95].RecvStr);
            Assert.True(CommServer.UnitInfo[1 - n95].CommandRecvFlag[(int)RecvKindEnum.ER_PARAMETER]);
            CommUnit.SendUnitNumber(n95, "1+1");
            // The unit's log shows the STATUS line it received ending in the sent number, and its
            // STATUSOK reply.
            lock (log) Assert.Contains(log, l => l != null && l.StartsWith("unit LAN1: > STATUS ") && l.EndsWith(",1+1, < STATUSOK"));

            Signal(units[1], "TERM");
            units[1].WaitForExit();
            Thread.Sleep(300);
            // The first send to the ended unit fails, and after the second the TCP error flag is
            // expected set, while the other unit keeps answering.
            Assert.False(Send(1 - n95, "N", RecvKindEnum.AN));
            Send(1 - n95, "N", RecvKindEnum.AN);
            Assert.True(CommTCP.TcpErrOccurrFlag[1 - n95]);
            Assert.True(Send(n95, "N", RecvKindEnum.AN));
        }

        [Fact]
        public void FourLanUnitsFillEverySlotAndAreStillKeptAlive()
        {
            Start(CommunicationSetup.EnumCommunicationKind.Lan, Enumerable.Range(1, 4).Select(i => "--lan 127.0.0.2:9041 --serial Q" + i).ToArray());
            // Counts the keep-alive exchanges the units logged: an N command answered with AN.
            Func<int> keepAlives = () => { lock (log) return log.Count(l => l != null && l.Contains(": > N < AN")); };
            int before = keepAlives();
            Thread.Sleep(3000);
            // Over 3 seconds the four units together log at least four more, so keep-alives
            // continue with all four channels in use.
            Assert.True(keepAlives() >= before + 4);
        }
    }
}
