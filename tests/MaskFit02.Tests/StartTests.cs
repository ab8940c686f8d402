/*
 * Tests the start-up menu and the settings file reader. The menu test clicks buttons that swap the
 * menu's captions and open a database window, which a WinForms timer closes from inside that
 * window's modal loop. The settings test writes a JSON file with out-of-range values, reads it,
 * and checks the repairs, the defaults and the rewritten file. The assembly attribute makes every
 * test in the assembly run one at a time, since the tests share static settings and unit tables.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MaskFit02;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MaskFit02.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainMenuShowsTheMainButtonsAndBackReturns()
        {
            using (MenuMain menu = new MenuMain())
            {
                menu.Show();
                Application.DoEvents();
                TableLayoutPanel grid = menu.Controls.OfType<TableLayoutPanel>().Single();
                Assert.Equal(3, grid.RowStyles.Count);
                Assert.Equal(3, grid.ColumnCount);
                Button b1 = (Button)grid.Controls["button1"];
                Assert.Equal(Properties.Resources.MenuMain_Fit_Test, b1.Text);
                Assert.Contains(Properties.Resources._Common_Software_Title_String, menu.Text);
                // The configured path may hold backslashes, so both it and the form with the
                // platform separator are checked.
                Assert.True(File.Exists(Msr.SettingFullPassFileName.Replace('\\', Path.DirectorySeparatorChar)) || File.Exists(Msr.SettingFullPassFileName));

                ((Button)grid.Controls["button4"]).PerformClick();
                // button4 swaps the first button to the people caption, and button8 below swaps it
                // back.
                Assert.Equal(Properties.Resources.MenuMain_People, b1.Text);
                // A form the menu opened is disposed once closed: left to the finalizer, one that
                // showed a message box lays itself out with its fonts already finalized (Mono).
                Form opened = null;
                // This is the WinForms timer. Its ticks run on the UI thread, including while the
                // form opened by button5 runs its modal loop, which is how the handler can click
                // that form's close button.
                Timer exit = new Timer { Interval = 100 };
                exit.Tick += (s, e) =>
                {
                    // Waits until the newest open form is a visible SelectDatabase, then disposes
                    // the timer so the handler acts once, and clicks button11 to close the form.
                    if (Application.OpenForms[Application.OpenForms.Count - 1] is SelectDatabase f && f.Visible)
                    {
                        exit.Dispose();
                        opened = f;
                        ((Button)f.Controls.Find("button11", true)[0]).PerformClick();
                    }
                };
                exit.Start();
                ((Button)grid.Controls["button5"]).PerformClick();
                // The assert follows the click directly, so it relies on button5 returning only
                // after the opened form has closed.
                Assert.True(opened.IsDisposed);
                ((Button)grid.Controls["button8"]).PerformClick();
                Assert.Equal(Properties.Resources.MenuMain_Fit_Test, b1.Text);
                menu.Hide();
            }
        }
    }

    public class SettingsTests
    {
        private static string TempFile()
        {
            // A fresh directory per call keeps the file apart from the program's own settings and
            // from other runs.
            string dir = Path.Combine(Path.GetTempPath(), "mf02-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, "SettingFile.json");
        }

        [Fact]
        public void FileReadRepairsOutOfRangeValuesAndRewritesTheFile()
        {
            string file = TempFile();
            string saved = Msr.SettingFullPassFileName;
            // Points the program at the temp file; the finally block puts the old path back.
            Msr.SettingFullPassFileName = file;
            try
            {
                File.WriteAllText(file, "{\"Password\":\"\",\"ValidationCheckParameter\":{\"MinParticlePassLevel\":400,\"ZeroCountPassLevel\":31,\"MaxFFPassLevel\":9999,\"MinParticlePassLevel_N95\":9,\"ZeroCountPassLevel_N95\":0,\"MaxFFPassLevel_N95\":99},\"APTime\":7}");
                Settings.FileRead(file);
                Settings.ValidationCheckParameters v = Msr.Setting.ValidationCheckParameter;
                // Each out-of-range value is replaced: 400 becomes 1000, 31 becomes 30, 9999
                // becomes 10000, and the N95 values 9, 0 and 99 become 30, 30 and 200.
                Assert.Equal(new[] { 1000, 30, 10000, 30, 30, 200 }, new[] { v.MinParticlePassLevel, v.ZeroCountPassLevel, v.MaxFFPassLevel, v.MinParticlePassLevel_N95, v.ZeroCountPassLevel_N95, v.MaxFFPassLevel_N95 });
                Assert.Equal(7, Msr.Setting.APTime);
                // Keys missing from the file take their defaults, while APTime keeps the 7 that
                // was read.
                Assert.Equal(5, Msr.Setting.ASTime);
                Assert.Equal("192.168.2.2", Msr.Setting.Generator_IPAddr);
                Assert.True(Msr.Setting.Generator_WiFi);
                // The repaired value has been written back as indented JSON.
                Assert.Contains("\"MinParticlePassLevel\": 1000", File.ReadAllText(file));
                File.WriteAllText(file, "");                   // an interrupted write: the settings stay
                Settings.FileRead(file);
                Assert.Equal(7, Msr.Setting.APTime);
            }
            finally
            {
                Msr.SettingFullPassFileName = saved;
            }
        }
    }
}
