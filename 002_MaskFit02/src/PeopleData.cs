using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace MaskFit02
{
    /// <summary>
    /// Administration → People: the people of Msr.Db1 in a list, and the fields of the chosen one.
    /// The chosen row is Msr.SelectPeopleNo. NEW ENTRY empties the fields, and SAVE ENTRY then adds
    /// a person; otherwise it overwrites the chosen one.
    /// </summary>
    public class PeopleData : Form
    {
        /// <summary>
        /// 0 before Shown, 1 while the controls are being filled, 2 when handlers may act.
        /// </summary>
        private int FormLoadCompleted = 0;
        /// <summary>
        /// CREATE means SAVE ENTRY adds a person and DELETE ENTRY does nothing. EDIT means both act
        /// on Msr.SelectPeopleNo.
        /// </summary>
        private EnumEditKind EditKind = EnumEditKind.EDIT;

        /// <summary>
        /// People_Datas members shown, in screen order; each control is named after its member.
        /// The dates are kept as the file keeps them, "yyyy-MM-dd", or "" when unset (the picker's
        /// box is cleared).
        /// </summary>
        private static readonly string[] TextFields = { "FirstName", "MiddleName", "LastName", "Furikana", "IdNumber", "Company", "Location", "PeopleNote",
            "Custom1Label", "Custom1Data", "Custom2Label", "Custom2Data", "Custom3Label", "Custom3Data", "Custom4Label", "Custom4Data", "Respirator", "MaskSize" };
        private static readonly string[] DateFields = { "DueDate", "TestDate" };
        private static readonly string[] CheckFields = { "Inactive", "MedicalClearance", "Operator" };
        /// <summary>
        /// Used both as the picker's display format and, with the invariant culture, as the stored
        /// text.
        /// </summary>
        private const string DateFormat = "yyyy-MM-dd";

        private DataGridView dataGridView1;
        private Button button1;
        private Button button2;
        private Button button3;
        private Button button11;

        public PeopleData()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            dataGridView1 = new DataGridView();
            button1 = new Button();
            button2 = new Button();
            button3 = new Button();
            button11 = new Button();
            ((System.ComponentModel.ISupportInitialize)(dataGridView1)).BeginInit();
            SuspendLayout();

            dataGridView1.Location = new Point(10, 10);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.Size = new Size(420, 580);
            dataGridView1.ReadOnly = true;
            dataGridView1.MultiSelect = false;
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView1.Columns.Add("LastName", Properties.Resources.PeopleData_LastName);
            dataGridView1.Columns.Add("FirstName", Properties.Resources.PeopleData_FirstName);
            dataGridView1.Columns.Add("IdNumber", Properties.Resources.PeopleData_IdNumber);
            dataGridView1.Columns.Add("Company", Properties.Resources.PeopleData_Company);
            dataGridView1.SelectionChanged += new EventHandler(dataGridView1_SelectionChanged);

            string[] textLabels = { Properties.Resources.PeopleData_FirstName, Properties.Resources.PeopleData_MiddleName, Properties.Resources.PeopleData_LastName,
                Properties.Resources.PeopleData_Furikana, Properties.Resources.PeopleData_IdNumber, Properties.Resources.PeopleData_Company,
                Properties.Resources.PeopleData_Location, Properties.Resources.PeopleData_PeopleNote, Properties.Resources.PeopleData_Custom1Label,
                Properties.Resources.PeopleData_Custom1Data, Properties.Resources.PeopleData_Custom2Label, Properties.Resources.PeopleData_Custom2Data,
                Properties.Resources.PeopleData_Custom3Label, Properties.Resources.PeopleData_Custom3Data, Properties.Resources.PeopleData_Custom4Label,
                Properties.Resources.PeopleData_Custom4Data, Properties.Resources.PeopleData_Respirator, Properties.Resources.PeopleData_MaskSize };
            string[] dateLabels = { Properties.Resources.PeopleData_DueDate, Properties.Resources.PeopleData_TestDate };
            string[] checkLabels = { Properties.Resources.PeopleData_Inactive, Properties.Resources.PeopleData_MedicalClearance, Properties.Resources.PeopleData_Operator };
            // The names and note in the first column, the custom pairs, respirator and mask size in
            // the second.
            for (int i = 0; i < TextFields.Length; i++)
            {
                Controls.Add(FieldLabel(textLabels[i], i < 8 ? 445 : 775, 14 + (i < 8 ? i : i - 8) * 32));
                Controls.Add(new TextBox { Name = TextFields[i], Location = new Point(i < 8 ? 565 : 895, 10 + (i < 8 ? i : i - 8) * 32), Size = new Size(195, 22) });
            }
            for (int i = 0; i < DateFields.Length; i++)
            {
                Controls.Add(FieldLabel(dateLabels[i], 445, 270 + i * 32));
                Controls.Add(new DateTimePicker { Name = DateFields[i], Location = new Point(565, 266 + i * 32), Size = new Size(195, 22),
                    Format = DateTimePickerFormat.Custom, CustomFormat = DateFormat, ShowCheckBox = true });
            }
            for (int i = 0; i < CheckFields.Length; i++)
            {
                Controls.Add(new CheckBox { Name = CheckFields[i], Location = new Point(565, 334 + i * 30), Size = new Size(195, 24), ForeColor = Color.White,
                    Text = checkLabels[i] });
            }

            Button[] buttons = { button1, button2, button3, button11 };
            string[] texts = { Properties.Resources._Common_New_Entry, Properties.Resources.ProtocolDataEdit_SAVE_ENTRY, Properties.Resources._Common_Delete_Entry, Properties.Resources.ProtocolDataEdit_EXIT };
            EventHandler[] clicks = { button1_Click, button2_Click, button3_Click, button11_Click };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].BackColor = SystemColors.ButtonFace;
                buttons[i].Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
                buttons[i].Location = new Point(445 + i * 165, 540);
                buttons[i].Name = "button" + (i < 3 ? i + 1 : 11);
                buttons[i].Size = new Size(150, 50);
                buttons[i].Text = texts[i];
                buttons[i].UseVisualStyleBackColor = false;
                buttons[i].Click += clicks[i];
                Controls.Add(buttons[i]);
            }

            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.MidnightBlue;
            ClientSize = new Size(1110, 600);
            Controls.Add(dataGridView1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "PeopleData";
            Text = Properties.Resources.MenuMain_People;
            Shown += new EventHandler(PeopleData_Shown);
            FormClosing += new FormClosingEventHandler(PeopleData_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(dataGridView1)).EndInit();
            ResumeLayout(false);
        }

        private static Label FieldLabel(string text, int x, int y)
        {
            return new Label { Location = new Point(x, y), Size = new Size(115, 20), ForeColor = Color.White, Text = text };
        }

        private void PeopleData_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing waits until Shown has filled the form.
            if (FormLoadCompleted < 2)
            {
                e.Cancel = true;
            }
        }

        private void PeopleData_Shown(object sender, EventArgs e)
        {
            if (FormLoadCompleted > 0)
            {
                return;
            }
            FormLoadCompleted = 1;
            Msr.ChineseLangFontChkForm(this);
            Icon = Properties.Resources.AcuuFit9000;
            Text = Properties.Resources.MenuMain_People;
            Msr.SoftwareTitleDisp(this);
            ListDisp();
            FormLoadCompleted = 2;
        }

        /// <summary>
        /// Refills the list and shows the person at Msr.SelectPeopleNo, or empty fields for a new
        /// entry when there is nobody.
        /// </summary>
        private void ListDisp()
        {
            // While ListDisp refills the grid, SelectionChanged fires on Clear, Add and
            // CurrentCell. Holding the flag at 1 makes those events be ignored. The caller's state
            // is then restored: 1 from Shown, 2 from DataSave.
            int keep = FormLoadCompleted;
            FormLoadCompleted = 1;
            dataGridView1.Rows.Clear();
            foreach (People_Datas p in Msr.Db1.People_Data)
            {
                dataGridView1.Rows.Add(p.LastName, p.FirstName, p.IdNumber, p.Company);
            }
            // Keeps the index within the list. After the last of 5 people is deleted, index 4 of a
            // 4-long list becomes 3. With nobody left it becomes Max(0, -1) = 0.
            Msr.SelectPeopleNo = Math.Max(0, Math.Min(Msr.SelectPeopleNo, Msr.Db1.People_Data.Count - 1));
            if (Msr.Db1.People_Data.Count == 0)
            {
                EditKind = EnumEditKind.CREATE;
                DataDisp(new People_Datas());
            }
            else
            {
                EditKind = EnumEditKind.EDIT;
                // Selecting the row here is ignored by SelectionChanged, because the flag is 1.
                dataGridView1.CurrentCell = dataGridView1[0, Msr.SelectPeopleNo];
                DataDisp(Msr.Db1.People_Data[Msr.SelectPeopleNo]);
            }
            FormLoadCompleted = keep;
        }

        private void DataDisp(People_Datas p)
        {
            string[] texts = { p.FirstName, p.MiddleName, p.LastName, p.Furikana, p.IdNumber, p.Company, p.Location, p.PeopleNote,
                p.Custom1Label, p.Custom1Data, p.Custom2Label, p.Custom2Data, p.Custom3Label, p.Custom3Data, p.Custom4Label, p.Custom4Data, p.Respirator, p.MaskSize };
            for (int i = 0; i < TextFields.Length; i++)
            {
                // A null member is shown as empty, so DataGet then saves "" for it.
                Controls[TextFields[i]].Text = texts[i] ?? "";
            }
            string[] dates = { p.DueDate, p.TestDate };
            for (int i = 0; i < DateFields.Length; i++)
            {
                DateTimePicker d = (DateTimePicker)Controls[DateFields[i]];
                DateTime dt;
                // Text that is not exactly "yyyy-MM-dd", including "" or null, leaves the picker
                // unchecked. DateGet then returns "" for it.
                d.Checked = DateTime.TryParseExact(dates[i], DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);
                // An unchecked picker still needs a value, and today's date is only a placeholder.
                d.Value = d.Checked ? dt : DateTime.Today;
            }
            ((CheckBox)Controls["Inactive"]).Checked = p.Inactive;
            ((CheckBox)Controls["MedicalClearance"]).Checked = p.MedicalClearance;
            ((CheckBox)Controls["Operator"]).Checked = p.Operator;
        }

        private void DataGet(People_Datas p)
        {
            p.FirstName = Controls["FirstName"].Text;
            p.MiddleName = Controls["MiddleName"].Text;
            p.LastName = Controls["LastName"].Text;
            p.Furikana = Controls["Furikana"].Text;
            p.IdNumber = Controls["IdNumber"].Text;
            p.Company = Controls["Company"].Text;
            p.Location = Controls["Location"].Text;
            p.PeopleNote = Controls["PeopleNote"].Text;
            p.Custom1Label = Controls["Custom1Label"].Text;
            p.Custom1Data = Controls["Custom1Data"].Text;
            p.Custom2Label = Controls["Custom2Label"].Text;
            p.Custom2Data = Controls["Custom2Data"].Text;
            p.Custom3Label = Controls["Custom3Label"].Text;
            p.Custom3Data = Controls["Custom3Data"].Text;
            p.Custom4Label = Controls["Custom4Label"].Text;
            p.Custom4Data = Controls["Custom4Data"].Text;
            p.Respirator = Controls["Respirator"].Text;
            p.MaskSize = Controls["MaskSize"].Text;
            p.DueDate = DateGet("DueDate");
            p.TestDate = DateGet("TestDate");
            p.Inactive = ((CheckBox)Controls["Inactive"]).Checked;
            p.MedicalClearance = ((CheckBox)Controls["MedicalClearance"]).Checked;
            p.Operator = ((CheckBox)Controls["Operator"]).Checked;
        }

        private string DateGet(string name)
        {
            DateTimePicker d = (DateTimePicker)Controls[name];
            // The invariant culture keeps the stored text in the Gregorian calendar and ASCII
            // digits, whatever the current culture.
            return d.Checked ? d.Value.ToString(DateFormat, CultureInfo.InvariantCulture) : "";
        }

        /// <summary>
        /// Writes the database, rebuilds the operator list from it and brings DbClone, which the
        /// reports read, in step.
        /// </summary>
        private void DataSave()
        {
            // The database is written first, and then the operator list is cleared and rebuilt
            // from Db1. DbClone is copied after both, so it matches what was saved.
            DatabaseSubClass.CurrentDatabaseSave("");
            Msr.Operator_Data.Clear();
            DatabaseSubClass.OperatorList_Chg();
            Msr.DbClone = Msr.ObjectCopy(Msr.Db1);
            ListDisp();
        }

        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            // CurrentRow is null when the grid is empty or when NEW ENTRY clears CurrentCell.
            if (FormLoadCompleted < 2 || dataGridView1.CurrentRow == null)
            {
                return;
            }
            Msr.SelectPeopleNo = dataGridView1.CurrentRow.Index;
            EditKind = EnumEditKind.EDIT;
            DataDisp(Msr.Db1.People_Data[Msr.SelectPeopleNo]);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // 新規入力
            if (FormLoadCompleted < 2)
            {
                return;
            }
            EditKind = EnumEditKind.CREATE;
            // Clearing the cell raises SelectionChanged with no current row, which returns without
            // touching EditKind.
            dataGridView1.CurrentCell = null;
            DataDisp(new People_Datas());
            Controls["FirstName"].Focus();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // 登録
            if (FormLoadCompleted < 2)
            {
                return;
            }
            // Confirmation comes before the name check, so a refused name still shows the confirm
            // box first.
            if (MessageBox.Show(EditKind == EnumEditKind.CREATE ? Properties.Resources.MSG_CreateData : Properties.Resources.MSG_Save,
                    Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) != DialogResult.OK)
            {
                return;
            }
            // An edit starts from a copy, so the members not on screen are kept.
            People_Datas p = EditKind == EnumEditKind.CREATE ? new People_Datas() : Msr.ObjectCopy(Msr.Db1.People_Data[Msr.SelectPeopleNo]);
            DataGet(p);
            // At least one of the first or last name must be non-blank. "" plus " " is refused.
            if (string.IsNullOrWhiteSpace(p.FirstName + p.LastName))
            {
                MessageBox.Show(Properties.Resources.MSG_InputName, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (EditKind == EnumEditKind.CREATE)
            {
                // Count before the Add is the new person's index, so ListDisp selects the added
                // row.
                Msr.SelectPeopleNo = Msr.Db1.People_Data.Count;
                Msr.Db1.People_Data.Add(p);
            }
            else
            {
                Msr.Db1.People_Data[Msr.SelectPeopleNo] = p;
            }
            DataSave();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // 削除
            if (FormLoadCompleted < 2 || EditKind == EnumEditKind.CREATE)
            {
                return;
            }
            // Cancel is the default button, so Enter does not delete.
            if (MessageBox.Show(Properties.Resources.MSG_Delete, Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) != DialogResult.OK)
            {
                return;
            }
            // The index may now be past the end. ListDisp in DataSave clamps it.
            Msr.Db1.People_Data.RemoveAt(Msr.SelectPeopleNo);
            DataSave();
        }

        private void button11_Click(object sender, EventArgs e)
        {
            // 終了
            if (FormLoadCompleted < 2)
            {
                return;
            }
            Close();
        }
    }
}
