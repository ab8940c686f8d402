/*
 * Drives the Settings form against a settings file in a temp folder. The constructor saves the
 * file path and Msr.Setting, switches to a new file, loads fresh settings, applies their language
 * and shows the form; Dispose undoes each of these. One test saves entered values and rereads them
 * into a new settings object. The other enters bad values one at a time and expects each to be
 * refused.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MaskFit02;
using Xunit;

namespace MaskFit02.Tests
{
    /// <summary>
    /// Setup → Settings on a settings file of its own; Msr.Setting and the language are put back.
    /// </summary>
    public class GlobalSettingsTests : IDisposable
    {
        private readonly string saved = Msr.SettingFullPassFileName;
        private readonly Settings.SettingClass1 setting = Msr.Setting;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "mf02gs-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initialisers run before the constructor body, so the form is built while the
        /// previous settings are still current.
        /// </summary>
        private readonly GlobalSettings form = new GlobalSettings();

        public GlobalSettingsTests()
        {
            Directory.CreateDirectory(dir);
            Msr.SettingFullPassFileName = Path.Combine(dir, "SettingFile.json");
            Msr.Setting = new Settings.SettingClass1();
            Settings.OpenFileRead(Msr.SettingFullPassFileName);
            // The fresh settings' language is applied before the form is shown.
            Msr.MultilingualSet();
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Dispose();
            Msr.SettingFullPassFileName = saved;
            Msr.Setting = setting;
            // After the old settings are back, the language is applied again so later tests see
            // it.
            Msr.MultilingualSet();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Searches the form at every depth and takes the first control with this name.
        /// </summary>
        private Control C(string name) => form.Controls.Find(name, true)[0];

        [Fact]
        public void SavedSettingsReadBackWithThePasswordEncryptedInTheFile()
        {
            ((ComboBox)C("comboBox1")).SelectedIndex = Language.Japanese;
            ((CheckBox)C("checkBox1")).Checked = true;
            C("textBox1").Text = "Secret-123";
            C("textBox4").Text = "1200";
            C("textBox10").Text = "3100";
            C("textBox14").Text = "127.0.0.2";
            C("textBox19").Text = "6.5";
            ((Button)C("button2")).PerformClick();
            Assert.False(form.Visible);
            // The typed password must not appear as plain text in the saved file.
            Assert.DoesNotContain("Secret-123", File.ReadAllText(Msr.SettingFullPassFileName));

            Msr.Setting = new Settings.SettingClass1();
            Settings.OpenFileRead(Msr.SettingFullPassFileName);
            Settings.SettingClass1 s = Msr.Setting;
            Assert.Equal(new object[] { 4, true, "Secret-123", 1200, 3100, "127.0.0.2", 6.5 },
                new object[] { s.LangKind, s.UsePassword, s.Password, s.ValidationCheckParameter.MinParticlePassLevel, s.GenaratorON, s.Generator_IPAddr, s.PassLevel });
            // With Japanese selected, MakeDateStr formats dates as yyyy/MM/dd.
            Assert.Equal(DateTime.Today.ToString("yyyy/MM/dd"), Msr.MakeDateStr(DateTime.Today));
        }

        [Fact]
        public void ValuesOutOfRangeOrNotNumbersAreRefusedAndTheOldValueKept()
        {
            // The array holds pairs of control name and bad value, read two at a time.
            string[] bad = { "textBox2", "0", "textBox4", "400", "textBox5", "31", "textBox6", "9999", "textBox7", "9", "textBox8", "0",
                "textBox9", "99", "textBox10", "50", "textBox11", "30001", "textBox14", "192.168.2", "textBox15", "3", "textBox16", "100",
                "textBox17", "26", "textBox18", "x", "textBox19", "0.5" };
            // This snapshot shows that no refused value reached Msr.Setting.
            string before = Newtonsoft.Json.JsonConvert.SerializeObject(Msr.Setting);
            for (int i = 0; i < bad.Length; i += 2)
            {
                string old = C(bad[i]).Text;
                C(bad[i]).Text = bad[i + 1];
                // SettingsTake returns non-null when it refuses a value and puts the control's old
                // text back.
                Assert.NotNull(form.SettingsTake());
                Assert.Equal(old, C(bad[i]).Text);
            }
            Assert.Equal(before, Newtonsoft.Json.JsonConvert.SerializeObject(Msr.Setting));
            // Null comes back once every field holds a valid value.
            Assert.Null(form.SettingsTake());
        }
    }
}
