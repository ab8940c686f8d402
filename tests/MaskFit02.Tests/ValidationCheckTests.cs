/*
 * Runs the validation check form against three unit processes on the LAN and a pure test of the
 * per-check thresholds. The fields snapshot the global settings and databases at construction, and
 * Dispose restores them. Dispose also stops the server, terminates the unit processes and deletes
 * the temporary directory. The form test must configure the settings before it starts the units
 * and Init calls. It waits for connection before opening the form, then feeds one filter value per
 * step before checking flags, saved records and print output.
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
    /// ValidationCheck against stand-in units on the LAN; the operator's filters go through the
    /// stand-ins' --filter-file.
    /// </summary>
    public class ValidationCheckTests : IDisposable
    {
        /// <summary>
        /// Holds each started unit process so that Dispose can terminate any that are still
        /// running.
        /// </summary>
        private readonly List<Process> units = new List<Process>();
        /// <summary>
        /// Taken before any test changes Msr.Setting; Dispose assigns it back.
        /// </summary>
        private readonly Settings.SettingClass1 setting = Msr.ObjectCopy(Msr.Setting);
        /// <summary>
        /// The form test replaces Msr.Db1 and reads into Msr.DbClone, so the previous references
        /// are kept here and restored in Dispose.
        /// </summary>
        private readonly DatabaseClass db1 = Msr.Db1, dbClone = Msr.DbClone;
        /// <summary>
        /// Unique per test instance; it holds the filter file and the database file.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "mf02-vc-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Set only after CommServer.Init, so Dispose never calls Exit on a server that was never
        /// started.
        /// </summary>
        private bool started;

        public void Dispose()
        {
            if (started) CommServer.Exit();
            foreach (Process p in units.Where(p => !p.HasExited)) UnitLinkTests.Signal(p, "TERM");
            Msr.Setting = setting;
            Msr.Db1 = db1;
            Msr.DbClone = dbClone;
            Msr.DuringFlag = false;
            Msr.RemoteCommOn = false;
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        /// <summary>
        /// Polls every 50 ms while pumping WinForms messages, so form handlers run on this thread.
        /// After the deadline it asserts the condition once more, so a timeout fails the test.
        /// </summary>
        private static void Pump(Func<bool> until, int seconds)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); !until() && DateTime.Now < end; Thread.Sleep(50)) Application.DoEvents();
            Assert.True(until());
        }

        [Fact]
        public void PassingUnitIsValidatedFailedZeroAndSilentUnitAreNotAndAllAreRecordedAndPrinted()
        {
            Directory.CreateDirectory(dir);
            string filter = Path.Combine(dir, "filter");
            Settings.CreateDefaultData();
            Msr.MultilingualSet();
            Msr.Setting.CommunicationKind = CommunicationSetup.EnumCommunicationKind.Lan;
            Msr.Setting.Current_NicAdapterName = "mfpc";
            Msr.Setting.CurrentIP_PortNo = 9111;
            Msr.Setting.DatabasePath = dir;
            Msr.Setting.CurrentDatabaseFileName = "vc";
            Msr.Db1 = new DatabaseClass();
            // Every unit reads the same filter file, so a single write per step reaches all three.
            foreach (string a in new[] { "--serial VC1", "--serial VC2 --zero 50", "--serial VC3 --mute-after 2" })
                units.Add(UnitLinkTests.StartUnit("--lan 127.0.0.2:9111 --filter-file " + filter + " " + a));
            CommUnit.Init();
            CommServer.Init(true);
            started = true;
            // The first three UnitInfo entries are expected to be these units.
            Pump(() => CommServer.UnitInfo.Take(3).All(u => u.SoftConnect), 20);

            using (ValidationCheck v = new ValidationCheck())
            {
                v.Show();
                Button next = (Button)v.Controls["BtnStartNext"], exit = (Button)v.Controls["BtnExit"];
                // The first click waits until each unit has received its unit number.
                Pump(() => CommServer.UnitInfo.Take(3).All(u => u.SendUnitNumberCompleteFlag), 10);
                next.PerformClick();
                // Each step waits for the Next button to re-enable, then writes that step's filter
                // value before clicking.
                foreach (string f in new[] { "none", "inlet", "tube" })
                {
                    Pump(() => next.Enabled, 60);
                    File.WriteAllText(filter, f);
                    next.PerformClick();
                }
                Pump(() => exit.Enabled, 60);
                Assert.Equal(Properties.Resources.ValidationCheck_Msg_Done, v.Controls["LabelMsg"].Text);
                v.Close();
            }

            // ToDictionary throws on a repeated serial, so the three serials must be distinct.
            Dictionary<string, CommServer.ClientInfoClass> unit = CommServer.UnitInfo.Take(3).ToDictionary(u => u.SerialName);
            Assert.True(unit["VC1"].ValidationSuccessFlag);
            Assert.False(unit["VC2"].ValidationSuccessFlag);
            Assert.False(unit["VC3"].ValidationSuccessFlag);

            // The form saved to DatabasePath plus CurrentDatabaseFileName with the .mfdb
            // extension.
            Assert.True(DatabaseSubClass.DatabaseFileRead(ref Msr.DbClone, Path.Combine(dir, "vc.mfdb"), false));
            Dictionary<string, Daily_Datas> d = Msr.DbClone.Daily_Data.ToDictionary(x => x.SerialNumber);
            Assert.Equal(3, d.Count);
            Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), d["VC1"].Date);
            Assert.True(d["VC1"].Pass);
            // A precision of 0 compares the values rounded to whole numbers.
            Assert.Equal(3000, d["VC1"].Particle, 0);
            Assert.Equal(0, d["VC1"].Zero, 0);
            Assert.Equal(50000, d["VC1"].MaximumFitFactor, 0);
            Assert.Equal(3000, d["VC1"].Ambient, 0);
            Assert.False(d["VC2"].Pass);
            Assert.Equal(50, d["VC2"].Zero, 0);
            Assert.Equal(50000, d["VC2"].MaximumFitFactor, 0);
            Assert.False(d["VC3"].Pass);

            // Builds the print list from record indices 0 to 2 and keeps only the serial lines,
            // sorted.
            PrintPmp.Daily_CheckCreate(new List<int> { 0, 1, 2 });
            Assert.Equal(new[] { "VC1", "VC2", "VC3" }, PrintPmp.PrtList.Select(p => p.PrintStr).Where(s => s.StartsWith("VC")).OrderBy(s => s));
        }

        [Fact]
        public void EachCheckFailsBelowItsLevelAndN95UnitsUseTheN95Levels()
        {
            Settings.CreateDefaultData();
            Func<double, double, double, bool, bool[]> judge = (particle, zero, ff, n95) =>
                ValidationCheck.Judge(new Daily_Datas { Particle = particle, Zero = zero, MaximumFitFactor = ff, N95Compliant = n95 });
            // Boundaries: a particle count of 1000 or more, zero at most 30 and a fit factor of
            // 10000 or more pass; one unit past each level fails it.
            Assert.Equal(new[] { true, true, true }, judge(1000, 30, 10000, false));
            Assert.Equal(new[] { false, false, false }, judge(999, 31, 9999, false));
            // N95 units pass a particle count of 30 and a fit factor of 200, while the zero level
            // stays 30.
            Assert.Equal(new[] { true, true, true }, judge(30, 30, 200, true));
            Assert.Equal(new[] { false, false, false }, judge(29, 31, 199, true));
            // A zero mask count gives a fit factor above FitFactors.Infinity; one failed check fails the unit.
            Daily_Datas d = new Daily_Datas { Particle = 3000, Zero = 31, MaximumFitFactor = 1e9 };
            // Only the zero check fails here, and Judge also clears Pass.
            Assert.Equal(new[] { true, false, true }, ValidationCheck.Judge(d));
            Assert.False(d.Pass);
        }
    }
}
