/*
 * Tests the fit test arithmetic on FitTestData.UnitRun alone, then whole fit test and fit check
 * runs through the FitTestData form over a local LAN link. The rule tests build protocols by
 * reflection and check the MACRO command a run sends. They feed REPORT replies step by step and
 * check exercise fit factors, the harmonic-mean overall factor, pass results and the record built
 * from a run. The job tests point settings and database at a temp folder and start two unit
 * processes and the communication server. They click Start/Stop while pumping the message loop,
 * then check stored records, the saved file, the grid and the logged commands.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MaskFit02;
using Xunit;

namespace MaskFit02.Tests
{
    /// <summary>
    /// Only the end-on-fail test touches shared Msr.Setting, and it puts the flag back in finally.
    /// </summary>
    public class FitTestRuleTests
    {
        // Feeds step k one REPORT reply as the unit sends it: phase code, step, mask, ambient.
        private static bool Report(FitTestData.UnitRun r, int k, double mask, double amb)
        {
            // Step k's first element picks the phase code the unit reports; any k past the last
            // step is sent as "MS".
            string ph = k < r.Steps.Count ? CommUnit.REPORT_Current[r.Steps[k][0]] : "MS";
            // The fields are header, phase, step number, mask count, ambient count and a trailing
            // "0". AddReport returns true once the run ends.
            return r.AddReport(new List<string> { "AREPORT1", ph, k.ToString(), mask.ToString(), amb.ToString(), "0" });
        }

        /// <summary>
        /// Fills Exercise, MaskSample and Exclude 1..n for as many exercises as there are flags.
        /// Mask sample times count down from 30 (30, 29, 28), so each exercise's MS step is
        /// recognisable in the macro.
        /// </summary>
        private static Protocol_Datas Protocol(int alg, bool endOnFail, params bool[] excl)
        {
            Protocol_Datas p = new Protocol_Datas { ProtocolName = "P", Model = "M1", AmbientPurge = 4, AmbientSample = 5, MaskPurge = 11, Period = 12, Algorithm = alg, EndOnExFitFactorFail = endOnFail };
            for (int i = 0; i < excl.Length; i++)
            {
                // GetField finds only public fields, so these members must stay fields for the
                // helper to work.
                typeof(Protocol_Datas).GetField("Exercise" + (i + 1)).SetValue(p, "Ex" + (i + 1));
                typeof(Protocol_Datas).GetField("MaskSample" + (i + 1)).SetValue(p, 30 - i);
                typeof(Protocol_Datas).GetField("Exclude" + (i + 1)).SetValue(p, excl[i]);
            }
            return p;
        }

        [Fact]
        public void Algorithm0SamplesAmbientBeforeEachCountedExerciseAndLeavesExcludedOnesOut()
        {
            FitTestData.UnitRun r = FitTestData.UnitRun.Of(Protocol(0, false, false, true, false), new Respirator_Datas { FitFactorPassLevel = 100 });
            // The excluded second exercise (MS29) gets no ambient block of its own; ambient purge
            // and sample precede only the counted exercises.
            Assert.Equal("MACRO AP4,AS5,MP11,MS30,MS29,AP4,AS5,MP11,MS28", r.MacroCommand());
            // Index k is the step. The ambient 1000 at step 1 over masks 4 and 100 gives 250 and
            // 10, and the ambient 2000 at step 6 over mask 10 gives 200.
            double[] mask = { 0, 0, 0, 4, 100, 0, 0, 0, 10 };
            double[] amb = { 0, 1000, 0, 0, 0, 0, 2000, 0, 0 };
            for (int k = 0; k < 9; k++)
            {
                Assert.False(Report(r, k, mask[k], amb[k]));
            }
            // Step 9 lies past the nine steps, so it arrives as "MS" and ends the run.
            Assert.True(Report(r, 9, 0, 0));
            Assert.Equal(new[] { 250.0, 10, 200 }, r.ExerciseFF());
            // The excluded exercise (10) fails but does not count: harmonic mean of 250 and 200.
            Assert.Equal(2 / (1 / 250.0 + 1 / 200.0), r.Overall(), 6);
            // The overall factor of about 222 is over the pass level of 100.
            Assert.True(r.OverallPass());
        }

        [Fact]
        public void Algorithm1SamplesAmbientOnlyAroundTheExercisesAndFailsBelowThePassLevel()
        {
            FitTestData.UnitRun r = FitTestData.UnitRun.Of(Protocol(1, false, false, false, false), new Respirator_Datas { FitFactorPassLevel = 100 });
            // Under algorithm 1, ambient is sampled once before the first exercise and once after
            // the last.
            Assert.Equal("MACRO AP4,AS5,MP11,MS30,MS29,MS28,AP4,AS5", r.MacroCommand());
            Report(r, 1, 0, 1000);
            Report(r, 3, 10, 0);
            // Before the closing ambient sample the first one stands alone.
            Assert.Equal(100, r.ExerciseFF()[0]);
            Report(r, 4, 20, 0);
            Report(r, 5, 40, 0);
            // The closing ambient of 3000 averages with 1000 to 2000, giving 2000/10 = 200,
            // 2000/20 = 100 and 2000/40 = 50.
            Report(r, 7, 0, 3000);
            Assert.True(Report(r, 8, 0, 0));
            Assert.Equal(new[] { 200.0, 100, 50 }, r.ExerciseFF());
            Assert.Equal(3 / (1 / 200.0 + 1 / 100.0 + 1 / 50.0), r.Overall(), 6);
            // 3/(0.005+0.01+0.02) is about 85.7, below 100, so the run fails.
            Assert.False(r.OverallPass());
        }

        [Fact]
        public void EndOnFailEndsAtTheFirstFailedExerciseAndTheRecordCopiesEverything()
        {
            bool early = Msr.Setting.TerminateFittestEarly;
            Msr.Setting.TerminateFittestEarly = true;
            try
            {
                Respirator_Datas resp = new Respirator_Datas { Manufacturer = "3M", Model = "1860", FitFactorPassLevel = 100, Class = true };
                FitTestData.UnitRun r = FitTestData.UnitRun.Of(Protocol(0, true, false, false, false), resp);
                r.Person = new People_Datas { FirstName = "Ann", LastName = "Lee", IdNumber = "7", MaskSize = "M", Custom2Data = "c2" };
                // Ambient 5000 over mask 20 gives 250, a pass.
                Report(r, 1, 0, 5000);
                Report(r, 3, 20, 0);
                Assert.False(Report(r, 5, 0, 5000));
                // Ambient 5000 over mask 100 gives 50, below 100, so exercise 2 fails. With
                // end-on-fail set, the next step ends the run early, and exercise 3 stays at 0 and
                // fails.
                Report(r, 7, 100, 0);
                Assert.True(Report(r, 8, 0, 0));
                Assert.True(r.Early);
                Assert.False(r.Done);
                // An N95-class respirator runs the unit in N95 mode.
                Assert.True(r.N95);

                // DueDate is the test date plus the protocol's Period of 12 months, as the next
                // assertion shows.
                FitTest_Datas d = r.Record("SN9", "Op One", "OpCo", new DateTime(2024, 1, 31, 9, 5, 0));
                Assert.Equal(new object[] { "Ann", "Lee", "7", "M", "c2", "3M", "1860", true, 100.0, "P", "M1", 11, "Ex2", 29, 12 },
                    new object[] { d.FirstName, d.LastName, d.IdNumber, d.MaskSize, d.Custom2Data, d.Manufacturer, d.Model, d.Class, d.FitFactorPassLevel, d.ProtocolName, d.ProtocolModel, d.MaskPurge, d.Exercise2, d.MaskSample2, d.Period });
                Assert.Equal(new object[] { "2024-01-31", "09:05:00", "2025-01-31", "Op One", "OpCo", "SN9", 5000.0 },
                    new object[] { d.TestDate, d.TestTime, d.DueDate, d.Operator, d.OperatorCompany, d.SerialNumber, d.AverageAmbient });
                Assert.Equal(new object[] { 250.0, true, 50.0, false, 0.0, false }, new object[] { d.FitFactor1, d.Pass1, d.FitFactor2, d.Pass2, d.FitFactor3, d.Pass3 });
                Assert.False(d.OverallPass);
                Assert.Equal("MaskFit.Models.Database.FitTest", d.TypeName);
            }
            finally
            {
                Msr.Setting.TerminateFittestEarly = early;
            }
        }
    }

    /// <summary>
    /// Main → Fit Test and Main → Fit Check through FitTestData as MenuMain opens it, with LAN
    /// stand-in units, on a database and settings file of its own.
    /// </summary>
    public class FitTestJobTests : IDisposable
    {
        /// <summary>
        /// A copy is taken because the constructor edits Msr.Setting in place; Dispose puts this
        /// copy back.
        /// </summary>
        private readonly Settings.SettingClass1 setting = Msr.ObjectCopy(Msr.Setting);
        private readonly DatabaseClass db = Msr.Db1;
        private readonly string settingFile = Msr.SettingFullPassFileName, dir = Path.Combine(Path.GetTempPath(), "mf02-fit-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Unit processes are kept so Dispose can signal any that are still running.
        /// </summary>
        private readonly List<Process> units = new List<Process>();
        // The confirmation box is answered OK as soon as it opens.
        private readonly System.Windows.Forms.Timer ok = new System.Windows.Forms.Timer { Interval = 200 };

        public FitTestJobTests()
        {
            Directory.CreateDirectory(dir);
            // The handler runs on the UI thread while Pump calls DoEvents. Setting DialogResult
            // closes the modal box, and ToList snapshots the open forms before they change.
            ok.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList()) f.DialogResult = DialogResult.OK; };
            Msr.SettingFullPassFileName = Path.Combine(dir, "SettingFile.json");
            Msr.Setting.CommunicationKind = CommunicationSetup.EnumCommunicationKind.Lan;
            Msr.Setting.Current_NicAdapterName = "mfpc";
            Msr.Setting.DatabasePath = dir;
            // With this name and DatabasePath the run's database is saved as Job.mfdb in dir.
            Msr.Setting.CurrentDatabaseFileName = "Job";
            Msr.Setting.AutomaticPrint = false;
            Msr.Db1 = new DatabaseClass();
        }

        public void Dispose()
        {
            ok.Dispose();
            // DuringFlag is cleared before the server exits, so a run still in progress stops
            // first.
            Msr.DuringFlag = false;
            CommServer.Exit();
            foreach (Process u in units.Where(u => !u.HasExited))
            {
                UnitLinkTests.Signal(u, "TERM");
            }
            Msr.Setting = setting;
            Msr.Db1 = db;
            Msr.SettingFullPassFileName = settingFile;
            Msr.RemoteCommOn = false;
        }

        private static void Pump(int ms, Func<bool> until)
        {
            // The loop waits up to ms milliseconds or until the predicate holds. A timeout returns
            // silently, so the assertions after it report the failure.
            for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end && !until();)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Two stand-in units, fit factor 250 and 60, on the listener at port; each command line
        /// they log goes to log.
        /// </summary>
        private void Connect(int port, List<string> log = null)
        {
            // The port is set before the units and server start, so both sides use it.
            Msr.Setting.CurrentIP_PortNo = port;
            units.Add(UnitLinkTests.StartUnit("--lan 127.0.0.2:" + port + " --serial FF250 --ff 250", log));
            units.Add(UnitLinkTests.StartUnit("--lan 127.0.0.2:" + port + " --serial FF60 --ff 60", log));
            // Links other tests left running end first: each one's loop spins while a test runs.
            if (CommServer.Thread1 != null)
            {
                CommServer.Exit();
                Thread.Sleep(1500);
            }
            CommUnit.Init();
            CommServer.Init(true);
            CommServer.InstructTryFlag = true;
            // Waits up to 10 s for the first two units to report SoftConnect.
            Pump(10000, () => CommServer.UnitInfo.Take(2).All(u => u.SoftConnect));
        }

        [Fact]
        public void FitTestOnTwoLanUnitsRecordsBothAndStopRecordsNothing()
        {
            // Exercise B is excluded, so only A counts and the overall factor equals FitFactor1.
            Protocol_Datas p = new Protocol_Datas { ProtocolName = "P2", AmbientPurge = 1, AmbientSample = 2, MaskPurge = 1, Exercise1 = "A", MaskSample1 = 3, Exercise2 = "B", MaskSample2 = 2, Exclude2 = true, Period = 12 };
            Msr.Db1.People_Data.Add(new People_Datas { FirstName = "Ann", LastName = "Lee" });
            Msr.Db1.Respirator_Data.Add(new Respirator_Datas { Manufacturer = "3M", Model = "1860", FitFactorPassLevel = 100 });
            Msr.Db1.Protocol_Data.Add(p);
            Connect(9121);
            using (FitTestData form = new FitTestData(ShowConfirmScreenFlag: true))
            {
                form.Show();
                Pump(1500, () => false);
                Button start = (Button)form.Controls.Find("BtnStartStop", true)[0];
                // The timer starts just before the click because the click opens the confirmation
                // box.
                ok.Start();
                start.PerformClick();
                Assert.True(Msr.DuringFlag);
                Pump(30000, () => !Msr.DuringFlag);
                // Ordering by serial puts "FF250" before "FF60", as '2' sorts before '6'.
                FitTest_Datas[] t = Msr.Db1.FitTest_Data.OrderBy(d => d.SerialNumber).ToArray();
                Assert.Equal(new object[] { "FF250", 250.0, 250.0, true, "FF60", 60.0, 60.0, false },
                    new object[] { t[0].SerialNumber, t[0].FitFactor1, t[0].OverallFitFactor, t[0].OverallPass, t[1].SerialNumber, t[1].FitFactor1, t[1].OverallFitFactor, t[1].OverallPass });
                Assert.Equal(DateTime.Today.AddMonths(12).ToString("yyyy-MM-dd"), t[1].DueDate);
                DatabaseClass saved = new DatabaseClass();
                // Reading Job.mfdb shows the records were written to disk as well as kept in
                // memory.
                Assert.True(DatabaseSubClass.DatabaseFileRead(ref saved, Path.Combine(dir, "Job.mfdb"), false));
                Assert.Equal(2, saved.FitTest_Data.Count);

                // This second run is started and then stopped after 2 s, and the record count must
                // stay at two.
                start.PerformClick();
                Pump(2000, () => false);
                start.PerformClick();
                Pump(5000, () => !Msr.DuringFlag);
                Assert.False(Msr.DuringFlag);
                Assert.Equal(2, Msr.Db1.FitTest_Data.Count);
                form.Close();
            }
        }

        [Fact]
        public void FitCheckRunsTheSettingsTimesPassesAtThePassLevelAndRecordsNothing()
        {
            // A fit check takes its times and pass level from the settings, and the logged MACRO
            // line must show these four times.
            Msr.Setting.APTime = 1;
            Msr.Setting.ASTime = 2;
            Msr.Setting.MPTime = 3;
            Msr.Setting.MSTime = 4;
            Msr.Setting.PassLevel = 100;
            List<string> log = new List<string>();
            Connect(9122, log);
            using (FitTestData form = new FitTestData(ShowConfirmScreenFlag: false))
            {
                form.Show();
                Pump(1500, () => false);
                ((Button)form.Controls.Find("BtnStartStop", true)[0]).PerformClick();
                Assert.True(Msr.DuringFlag);
                Pump(30000, () => !Msr.DuringFlag);
                DataGridView grid = (DataGridView)form.Controls.Find("dataGridView1", true)[0];
                for (int ch = 0; ch < 2; ch++)
                {
                    // At pass level 100, column 14 shows PASS for the unit serialised FF250 and
                    // FAIL for FF60.
                    Assert.Equal(CommServer.UnitInfo[ch].SerialName == "FF250" ? Properties.Resources.PrintPmp_PASS : Properties.Resources.FitTestData_FAIL, grid[14, ch].Value);
                }
                // The lock is taken because log is written from the unit processes' output while
                // the test reads it.
                lock (log)
                {
                    Assert.Equal(2, log.Count(l => l.Contains("> MACRO AP1,AS2,MP3,MS4 <")));
                }
                Assert.Empty(Msr.Db1.FitTest_Data);
                Assert.False(File.Exists(Path.Combine(dir, "Job.mfdb")));
                form.Close();
            }
        }
    }
}
