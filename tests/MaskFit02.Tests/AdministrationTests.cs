/*
 * Drives the People, Respirators and Protocols administration forms by clicking their buttons,
 * while a Windows Forms timer answers the message boxes and editor dialogs that each click opens,
 * then checks the outcome by reading the database file back. The constructor replaces the
 * program's global Msr setting, database and selections with a default-data database saved to a
 * temporary folder, and Dispose puts the captured globals back and deletes the folder. Each Click
 * queues its dialog steps through Drive before pressing the button, because the press does not
 * return until its modal dialogs are closed. Answer records every message-box text in messages for
 * the assertions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MaskFit02;
using Xunit;

namespace MaskFit02.Tests
{
    /// <summary>
    /// Administration → People, Respirators and Protocols, driven through their buttons on a
    /// database of the default data in a temporary folder; each result is read back from the file.
    /// </summary>
    public class AdministrationTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder; the GUID
        /// keeps it apart from folders left by earlier runs.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "mf02-adm-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so these three fields hold the
        /// globals as they were before the constructor replaces them; Dispose restores them from
        /// here.
        /// </summary>
        private readonly Settings.SettingClass1 setting = Msr.Setting;
        private readonly DatabaseClass db1 = Msr.Db1, dbClone = Msr.DbClone;
        private readonly int[] select = { Msr.SelectPeopleNo, Msr.SelectRespiratorNo, Msr.SelectProtocolNo };
        private readonly List<string> messages = new List<string>();

        public AdministrationTests()
        {
            Directory.CreateDirectory(dir);
            Msr.Setting = Msr.ObjectCopy(setting);
            // Saved reads dir/Adm.mfdb, which matches the file name set here and the path set on
            // the next line.
            Msr.Setting.CurrentDatabaseFileName = "Adm";
            Msr.Setting.DatabasePath = dir;
            DatabaseClass d = new DatabaseClass();
            DatabaseSubClass.DatabaseAddDefaultData(ref d, true);
            Msr.Db1 = d;
            // Each list starts at entry 0; the tests then check that adding moves the selection to
            // the new entry's index, such as 2 for a third person.
            Msr.SelectPeopleNo = Msr.SelectRespiratorNo = Msr.SelectProtocolNo = 0;
            // Writes the default data to the file first, so Saved has something to read even
            // before a test saves.
            Assert.True(DatabaseSubClass.CurrentDatabaseSave(""));
        }

        public void Dispose()
        {
            Msr.Setting = setting;
            Msr.Db1 = db1;
            Msr.DbClone = dbClone;
            // The people test flags Ann as an operator; this list is not among the captured
            // fields, so clearing it keeps her out of later tests.
            Msr.Operator_Data.Clear();
            Msr.SelectPeopleNo = select[0];
            Msr.SelectRespiratorNo = select[1];
            Msr.SelectProtocolNo = select[2];
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Reads a fresh copy from the file on every call, so the asserts see what the form wrote
        /// rather than the in-memory Db1 or DbClone.
        /// </summary>
        private DatabaseClass Saved()
        {
            DatabaseClass d = new DatabaseClass();
            Assert.True(DatabaseSubClass.DatabaseFileRead(ref d, Path.Combine(dir, "Adm.mfdb"), false));
            return d;
        }

        /// <summary>
        /// Answers what opens while the test's click runs: each tick hands the top form to the
        /// first step left, which returns true once it has acted. Clicks that open a dialog are
        /// posted, so the tick returns first. Steps still left after 20 s fail the test.
        /// </summary>
        private Queue<Func<Form, bool>> Drive(params Func<Form, bool>[] steps)
        {
            // Click gets this queue back and asserts it is empty, so a step that never found its
            // form fails the test.
            Queue<Func<Form, bool>> queue = new Queue<Func<Form, bool>>(steps);
            // A Windows Forms timer ticks on the UI thread, including inside a modal dialog's
            // message loop, which lets it act while the test's click is still blocked in that
            // dialog.
            Timer timer = new Timer { Interval = 50 };
            int ticks = 0;
            timer.Tick += (s, e) =>
            {
                // No steps left or no window open ends the driving for good.
                if (queue.Count == 0 || Application.OpenForms.Count == 0)
                {
                    timer.Dispose();
                    return;
                }
                // The most recently opened form, which is taken to be the one in front.
                Form top = Application.OpenForms[Application.OpenForms.Count - 1];
                // 400 ticks of 50 ms make 20 s; from then on each tick cancels the modal form on
                // top so the click can return and Assert.Empty fails, while a non-modal top form
                // stops the timer.
                if (++ticks > 400)
                {
                    if (top.Modal) top.DialogResult = DialogResult.Cancel;
                    else timer.Dispose();
                }
                else if (queue.Peek()(top))
                {
                    // A step that returns false stays first and is tried again on the next tick
                    // with whatever form is on top then.
                    queue.Dequeue();
                }
            };
            timer.Start();
            return queue;
        }

        private Func<Form, bool> Answer(DialogResult r)
        {
            return f =>
            {
                // Any other form on top, such as the list or the editor, is let pass until a
                // message box appears.
                if (f.GetType().Name != "MessageBoxForm") return false;
                // The shown text is read from the message-box form's private msgbox_text field, so
                // the tests can compare it with resource strings.
                messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                // Setting DialogResult on a modal form closes it and ends its ShowDialog call.
                f.DialogResult = r;
                return true;
            };
        }

        private static Func<Form, bool> Editor(Action<Form> act)
        {
            // Accepts only the protocol editor, and only once its grid has its 12 rows; act is
            // posted with BeginInvoke, whose non-null result makes the step true, so the tick
            // returns before act clicks buttons that open further modal dialogs.
            return f => f is ProtocolDataEdit && Grid(f).Rows.Count == 12 && f.BeginInvoke(act, f) != null;
        }

        private static DataGridView Grid(Form f) => (DataGridView)f.Controls["dataGridView1"];

        /// <summary>
        /// Posting the click lets the current handler return first; a direct PerformClick here
        /// would block until its dialog closed.
        /// </summary>
        private static void Post(Form f, string button) => f.BeginInvoke((Action)(() => ((Button)f.Controls[button]).PerformClick()));

        private void Click(Form f, string button, params Func<Form, bool>[] steps)
        {
            // Steps are queued before the press, since PerformClick runs the handler at once and
            // any dialog it opens must already have something to answer it.
            Queue<Func<Form, bool>> left = Drive(steps);
            ((Button)f.Controls[button]).PerformClick();
            // Runs messages the click left queued, such as posted calls, before the queue is
            // checked.
            Application.DoEvents();
            Assert.Empty(left);
        }

        [Fact]
        public void PeopleAreAddedEditedAndDeletedAndANamelessEntryIsRefused()
        {
            using (PeopleData form = new PeopleData())
            {
                form.Show();
                Application.DoEvents();
                // With no steps, button1 opens no dialog; the fields filled next become a new
                // person when button2 saves.
                Click(form, "button1");
                form.Controls["FirstName"].Text = "Ann";
                form.Controls["LastName"].Text = "Lee";
                form.Controls["MaskSize"].Text = "M";
                ((CheckBox)form.Controls["Operator"]).Checked = true;
                DateTimePicker due = (DateTimePicker)form.Controls["DueDate"];
                due.Checked = true;
                // The due date is saved as text, so 2 January 2026 reads back as "2026-01-02",
                // while TestDate stays empty.
                due.Value = new DateTime(2026, 1, 2);
                Click(form, "button2", Answer(DialogResult.OK));
                // Index 2: the default data has two people, and the count of 3 below confirms the
                // new one was appended in DbClone as well.
                People_Datas ann = Saved().People_Data[2];
                // The respirator left empty is kept as "", as the sample people have it.
                Assert.Equal(new[] { "Ann", "Lee", "2026-01-02", "", "M", "" }, new[] { ann.FirstName, ann.LastName, ann.DueDate, ann.TestDate, ann.MaskSize, ann.Respirator });
                Assert.True(ann.Operator);
                Assert.Equal(2, Msr.SelectPeopleNo);
                Assert.Equal(3, Msr.DbClone.People_Data.Count);

                // Moving the current cell to row 0 loads that person into the fields.
                Grid(form).CurrentCell = Grid(form)[0, 0];
                Assert.Equal("John", form.Controls["FirstName"].Text);
                form.Controls["Company"].Text = "Acme";
                form.Controls["Respirator"].Text = "3M 1860";
                Click(form, "button2", Answer(DialogResult.OK));
                // Fields that were not touched, such as IdNumber and DueDate, keep their saved
                // values.
                Assert.Equal(new[] { "Acme", "1357", "2019-06-02", "3M 1860", "" }, new[] { Saved().People_Data[0].Company, Saved().People_Data[0].IdNumber, Saved().People_Data[0].DueDate, Saved().People_Data[0].Respirator, Saved().People_Data[0].MaskSize });
                // Ann is the only entry flagged as operator, so the operator list holds just her.
                Assert.Equal("Ann", Msr.Operator_Data.Single().FirstName);

                Grid(form).CurrentCell = Grid(form)[0, 1];
                // Row 1 is the second sample person; after deleting it John and Ann remain, in the
                // file and in the grid.
                Click(form, "button3", Answer(DialogResult.OK));
                Assert.Equal(new[] { "John", "Ann" }, Saved().People_Data.Select(p => p.FirstName));
                Assert.Equal(2, Grid(form).Rows.Count);

                Click(form, "button1");
                form.Controls["Company"].Text = "Nobody";
                // Two message boxes open; the last is the refusal, and the count staying at 2
                // shows the nameless entry was not saved.
                Click(form, "button2", Answer(DialogResult.OK), Answer(DialogResult.OK));
                Assert.Equal(Properties.Resources.MSG_InputName, messages.Last());
                Assert.Equal(2, Saved().People_Data.Count);
                form.Close();
            }
        }

        [Fact]
        public void RespiratorsGetTheAutoDescriptionAndAPassLevelMustBePositive()
        {
            using (RespiratorData form = new RespiratorData())
            {
                form.Show();
                Application.DoEvents();
                Click(form, "button1");
                form.Controls["Manufacturer"].Text = "3M";
                form.Controls["Model"].Text = "6200";
                form.Controls["MaskStyle"].Text = "HALF MASK";
                // With AutoDescription checked, Description follows Manufacturer, Model and
                // MaskStyle joined by single spaces.
                Assert.Equal("3M 6200 HALF MASK", form.Controls["Description"].Text);
                Click(form, "button2", Answer(DialogResult.OK));
                // Index 4: the default data has four respirators, so the new one is the fifth.
                Assert.Equal("3M 6200 HALF MASK", Saved().Respirator_Data[4].Description);
                Assert.Equal("3M 6200 HALF MASK", Msr.DbClone.Respirator_Data[4].Description);
                Assert.Equal(4, Msr.SelectRespiratorNo);

                Grid(form).CurrentCell = Grid(form)[0, 0];
                // Both a non-number and zero are refused with the same message, two boxes opening
                // each time.
                foreach (string level in new[] { "abc", "0" })
                {
                    form.Controls["FitFactorPassLevel"].Text = level;
                    Click(form, "button2", Answer(DialogResult.OK), Answer(DialogResult.OK));
                    Assert.Equal(Properties.Resources.MSG_InputPassLevel, messages.Last());
                }
                form.Controls["FitFactorPassLevel"].Text = "250";
                ((CheckBox)form.Controls["AutoDescription"]).Checked = false;
                form.Controls["Description"].Text = "Own text";
                Click(form, "button2", Answer(DialogResult.OK));
                Assert.Equal(250, Saved().Respirator_Data[0].FitFactorPassLevel);
                Assert.Equal("Own text", Saved().Respirator_Data[0].Description);

                Grid(form).CurrentCell = Grid(form)[0, 1];
                // Deleting row 1 removes the second sample respirator; the first keeps its edited
                // text and the new one stays last.
                Click(form, "button3", Answer(DialogResult.OK));
                Assert.Equal(new[] { "Own text", "MSA ULTRA ELITE FULL FACE", "3M 1870+ N95 MASK", "3M 6200 HALF MASK" }, Saved().Respirator_Data.Select(r => r.Description));
                form.Close();
            }
        }

        [Fact]
        public void ProtocolsAreCreatedEditedAndDeletedThroughTheEditorAndADuplicateNameIsRefused()
        {
            using (ProtocolData form = new ProtocolData())
            {
                form.Show();
                Application.DoEvents();
                DataGridView list = Grid(form);
                // Rows before the test; the new protocol lands at row n.
                int n = list.Rows.Count;
                string total = null, lastRow = null;
                // The second Editor step types the same name in other case and gets two boxes, the
                // last a duplicate refusal, so names are compared without regard to case; button11
                // then closes the editor.
                Click(form, "button1",
                    Editor(e =>
                    {
                        e.Controls.Find("textBox1", true)[0].Text = "My Test";
                        string[][] rows = { new[] { "A", "30" }, new[] { "B", "20" }, new[] { "C", "10" } };
                        for (int i = 0; i < 3; i++)
                        {
                            Grid(e)[1, i].Value = rows[i][0];
                            Grid(e)[2, i].Value = rows[i][1];
                        }
                        lastRow = (string)Grid(e)[3, 2].Value;
                        // Ticks the exclude box of row B, which is saved as Exclude2.
                        Grid(e)[0, 1].Value = true;
                        total = e.Controls.Find("label3", true)[0].Text;
                        Post(e, "button1");
                    }),
                    Answer(DialogResult.OK),
                    Editor(e =>
                    {
                        e.Controls.Find("textBox1", true)[0].Text = "my TEST";
                        Grid(e)[1, 0].Value = "A";
                        Grid(e)[2, 0].Value = "30";
                        Post(e, "button1");
                    }),
                    Answer(DialogResult.OK),
                    Answer(DialogResult.OK),
                    Editor(e => Post(e, "button11")));
                Assert.Equal(Properties.Resources.MSG_Duplication, messages.Last());
                Assert.Equal("100", total);
                Assert.Equal("30", lastRow);     // a row named, then timed, just below the others
                // The list row shows the new name and the same total the editor displayed.
                Assert.Equal(new object[] { "My Test", total }, new[] { list[0, n].Value, list[1, n].Value });
                Protocol_Datas p = Saved().Protocol_Data.Last();
                // Row B becomes exercise 2 with its time as the integer 20; exercise 4 stays empty
                // since only three rows were filled.
                Assert.Equal(new object[] { "My Test", "B", 20, true, "" }, new object[] { p.ProtocolName, p.Exercise2, p.MaskSample2, p.Exclude2, p.Exercise4 });
                Assert.Equal(n + 1, Saved().Protocol_Data.Count);

                list.CurrentCell = list[0, n];
                Click(form, "button2",
                    Editor(e =>
                    {
                        // Typed in the cell, as a user does: the commit raises the editor's handler mid-edit.
                        Grid(e).CurrentCell = Grid(e)[2, 0];
                        Grid(e).BeginEdit(true);
                        Grid(e).EditingControl.Text = "40";
                        Grid(e).EndEdit();
                        Post(e, "button2");
                    }),
                    Answer(DialogResult.OK),
                    Editor(e => Post(e, "button11")));
                Assert.Equal(40, Saved().Protocol_Data[n].MaskSample1);
                // Raising row A from 30 to 40 lifts the listed total by 10, from 100 to 110.
                Assert.Equal("110", list[1, n].Value);

                list.CurrentCell = list[0, n];
                // Deleting the selected row removes My Test from the file and brings the count
                // back to n.
                Click(form, "button3", Answer(DialogResult.OK));
                Assert.Equal(n, Saved().Protocol_Data.Count);
                Assert.DoesNotContain(Saved().Protocol_Data, x => x.ProtocolName == "My Test");
                form.Close();
            }
        }
    }
}
