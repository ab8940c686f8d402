/*
 * Tests creating, selecting, copying and loading databases through the static Msr state, each in a
 * new temporary working folder. The constructor saves Msr's settings, both databases and a copy of
 * the operator list. It then moves the process into the temp folder and installs empty settings
 * and databases. Dispose reverses each step. Results are checked through SavedName, which rereads
 * the settings file, and Read, which loads a database file, so the tests check what was written to
 * disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MaskFit02;
using Xunit;

namespace MaskFit02.Tests
{
    /// <summary>
    /// Database jobs in a fresh start folder: "C:\..." lands under it (MONO_IOMAP). Msr's state is
    /// put back afterwards.
    /// </summary>
    public class DatabaseTests : IDisposable
    {
        /// <summary>
        /// The constructor changes the process-wide current directory, so Dispose must return to
        /// this one or later tests would run inside a deleted folder.
        /// </summary>
        private readonly string cwd = Directory.GetCurrentDirectory();
        /// <summary>
        /// The "N" format gives 32 hex digits without dashes, so each test instance gets a folder
        /// of its own.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "mf02db-" + Guid.NewGuid().ToString("N"));
        private readonly Settings.SettingClass1 setting = Msr.Setting;
        private readonly DatabaseClass db1 = Msr.Db1, dbClone = Msr.DbClone;
        /// <summary>
        /// A copy is taken because Dispose clears Msr.Operator_Data in place and then refills it
        /// from this list.
        /// </summary>
        private readonly List<People_Datas> operators = Msr.Operator_Data.ToList();
        /// <summary>
        /// Database files are expected in this folder; tests build paths as Dir + name + ".mfdb".
        /// </summary>
        private const string Dir = "C:/Users/Public/Documents/AccuFit9000/";

        public DatabaseTests()
        {
            Directory.CreateDirectory(root);
            // The folder is created first because SetCurrentDirectory throws for a folder that
            // does not exist.
            Directory.SetCurrentDirectory(root);
            Msr.Setting = new Settings.SettingClass1();
            Msr.Db1 = new DatabaseClass();
            Msr.DbClone = new DatabaseClass();
            Settings.OpenFileRead(Msr.SettingFullPassFileName);
        }

        public void Dispose()
        {
            // Leaves root before deleting it, so the folder being removed is not the current
            // directory.
            Directory.SetCurrentDirectory(cwd);
            Directory.Delete(root, true);
            Msr.Setting = setting;
            Msr.Db1 = db1;
            Msr.DbClone = dbClone;
            // Clear plus AddRange keeps the same list object, so any holder of Msr.Operator_Data
            // sees the restored operators.
            Msr.Operator_Data.Clear();
            Msr.Operator_Data.AddRange(operators);
        }

        private static string SavedName()
        {
            // The "?" marker means a returned name came from the reread settings file, not from
            // earlier in-memory state.
            Msr.Setting.CurrentDatabaseFileName = "?";
            Settings.OpenFileRead(Msr.SettingFullPassFileName);
            return Msr.Setting.CurrentDatabaseFileName;
        }

        private static DatabaseClass Read(string file)
        {
            DatabaseClass d = null;
            // The file is read through ref into a null variable, and success is asserted, so a
            // failed read stops the test here rather than with a null later.
            Assert.True(DatabaseSubClass.DatabaseFileRead(ref d, file, false));
            return d;
        }

        [Fact]
        public void FirstStartThenSelectDatabaseCreatesAndSelectsLab1()
        {
            Msr.InitDatabaseFile();
            using (SelectDatabase form = new SelectDatabase())
            {
                form.Show();
                // DoEvents lets the form's load handlers fill the list before it is inspected.
                Application.DoEvents();
                ListBox list = (ListBox)form.Controls.Find("listBox1", true)[0];
                Assert.Equal(new object[] { "Demo" }, list.Items.Cast<object>());
                form.Controls.Find("textBox1", true)[0].Text = "Lab1";
                ((Button)form.Controls.Find("button2", true)[0]).PerformClick();
                Assert.Equal("Lab1", list.SelectedItem);
                ((Button)form.Controls.Find("button1", true)[0]).PerformClick();
                Assert.False(form.Visible);
            }
            // These counts are the default contents of a newly created database. People stay empty
            // because no sample people were asked for here.
            Assert.Equal(18, Msr.Db1.Protocol_Data.Count);
            Assert.Equal(4, Msr.DbClone.Respirator_Data.Count);
            Assert.Empty(Msr.Db1.People_Data);
            Assert.Equal("Lab1", SavedName());
        }

        [Fact]
        public void CreateRefusesEmptyAndTakenNamesAndAddsSamplePeopleWhenAsked()
        {
            // DatabaseCreate returns null on success and a message string on refusal.
            Assert.Equal(Properties.Resources.SelectDatabase_MSG_NoName, SelectDatabase.DatabaseCreate("", true));
            Assert.Null(SelectDatabase.DatabaseCreate("Lab1", true));
            Assert.Equal(2, Read(Dir + "Lab1.mfdb").People_Data.Count);
            // "LAB1" differs from the existing name only in case and is still refused, leaving the
            // file's two people untouched.
            Assert.Equal(Properties.Resources.SelectDatabase_MSG_NameUsed, SelectDatabase.DatabaseCreate("LAB1", false));
            Assert.Equal(2, Read(Dir + "Lab1.mfdb").People_Data.Count);
            Assert.Empty(Msr.DbClone.People_Data);
            Assert.False(JsonFileClass.DatabaseFileCreate(Dir + "missing", "Lab2"));     // no folder, no file
        }

        [Fact]
        public void SelectTakesTheNewOperatorsAndAFailedReadChangesNothing()
        {
            DatabaseClass d = new DatabaseClass();
            d.People_Data.Add(new People_Datas { LastName = "New", Operator = true });
            Directory.CreateDirectory(Dir);
            // Site.mfdb holds one operator "New", while Db1 and Operator_Data hold "Old".
            // Selecting Site must replace the operator list.
            Assert.True(DatabaseSubClass.DatabaseFileWrite(d, Dir + "Site.mfdb", false));
            Msr.Db1.People_Data.Add(new People_Datas { LastName = "Old", Operator = true });
            Msr.Operator_Data.Add(Msr.Db1.People_Data[0]);

            Assert.True(SelectDatabase.DatabaseSelect("Site"));
            Assert.Equal(new[] { "New" }, Msr.Operator_Data.Select(p => p.LastName));
            // A missing file and an empty file both make DatabaseSelect return false, and the
            // settings and Db1 keep naming Site.
            Assert.False(SelectDatabase.DatabaseSelect("Gone"));
            File.WriteAllText(Dir + "Blank.mfdb", "");         // an interrupted write
            Assert.False(SelectDatabase.DatabaseSelect("Blank"));
            Assert.Equal("Site", SavedName());
            Assert.Equal("New", Msr.Db1.People_Data[0].LastName);
        }

        [Fact]
        public void ToolboxCopyReadsBackWithTheSameRecords()
        {
            Assert.Null(SelectDatabase.DatabaseCreate("Lab1", true));
            Assert.True(SelectDatabase.DatabaseSelect("Lab1"));
            // Copying to a folder that does not exist returns null. Once the folder exists, the
            // returned path is read back.
            string copy = AdvancedDatabaseTools.DatabaseCopy(Path.Combine(root, "usb"));
            Assert.Null(copy);
            Directory.CreateDirectory(Path.Combine(root, "usb"));
            copy = AdvancedDatabaseTools.DatabaseCopy(Path.Combine(root, "usb"));
            // Serialising both databases to JSON compares every record and field in one assertion.
            Assert.Equal(Newtonsoft.Json.JsonConvert.SerializeObject(Read(Dir + "Lab1.mfdb")), Newtonsoft.Json.JsonConvert.SerializeObject(Read(copy)));
        }

        [Fact]
        public void InitDatabaseFileBranches()
        {
            // Empty name: the Demo database is made, nothing is loaded.
            Msr.Db1.People_Data.Add(new People_Datas());
            // The four branches run in order on shared state, each starting from what the previous
            // one left in Msr and the settings file.
            Assert.True(Msr.InitDatabaseFile());
            Assert.Equal(2, Read(Dir + "Demo.mfdb").People_Data.Count);
            Assert.Empty(Msr.Db1.People_Data);
            // "Demo": made again, and the name is blanked in the settings file.
            Msr.Setting.CurrentDatabaseFileName = "Demo";
            Assert.True(Msr.InitDatabaseFile());
            Assert.Equal("", SavedName());
            // A file that is there is read and backed up under ValteRio\Restore.
            Assert.Null(SelectDatabase.DatabaseCreate("Lab1", true));
            Msr.Setting.CurrentDatabaseFileName = "Lab1";
            Assert.True(Msr.InitDatabaseFile());
            Assert.Equal(2, Msr.Db1.People_Data.Count);
            // Exactly one backup matching Lab1*.mfdb is expected after a single load.
            Assert.Single(Directory.GetFiles("C:/Users/Public/Documents/ValteRio/Restore", "Lab1*.mfdb"));
            // A missing file clears the database and blanks the name.
            Msr.Setting.CurrentDatabaseFileName = "Gone";
            // The return value is not asserted for a missing file; only the cleared protocols and
            // the blanked name are checked.
            Msr.InitDatabaseFile();
            Assert.Empty(Msr.Db1.Protocol_Data);
            Assert.Equal("", SavedName());
        }
    }
}
