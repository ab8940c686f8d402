/*
 * Lists the respirators of Msr.Db1 in a grid and edits the chosen one in text boxes and check
 * boxes that are built in code and named after Respirator_Datas members, so every read and write
 * goes through Controls[name]. Msr.SelectRespiratorNo links the grid row to the list entry.
 * FormLoadCompleted is dropped to 1 whenever code fills controls, so the change events it raises
 * do not reach the handlers. Saving and deleting change Msr.Db1 first. DataSave then writes the
 * database, copies it to DbClone and refills the grid through ListDisp.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace MaskFit02
{
    /// <summary>
    /// Administration → Respirators: the respirators of Msr.Db1 in a list, and the fields of the
    /// chosen one (Msr.SelectRespiratorNo). NEW ENTRY empties the fields, and SAVE ENTRY then adds
    /// a respirator; otherwise it overwrites the chosen one.
    /// </summary>
    public class RespiratorData : Form
    {
        /// <summary>
        /// 0 before Shown, 1 while the controls are being filled, 2 when handlers may act.
        /// </summary>
        private int FormLoadCompleted = 0;
        /// <summary>
        /// CREATE makes SAVE ENTRY append a new record and makes DELETE ENTRY do nothing. EDIT
        /// makes SAVE ENTRY overwrite the record at SelectRespiratorNo.
        /// </summary>
        private EnumEditKind EditKind = EnumEditKind.EDIT;

        /// <summary>
        /// Respirator_Datas members shown, in screen order; each control is named after its member.
        /// </summary>
        private static readonly string[] TextFields = { "Manufacturer", "Model", "MaskStyle", "Approval", "FitFactorPassLevel", "Description" };
        /// <summary>
        /// The check boxes sit under the six text boxes, at y = 220 and 250.
        /// </summary>
        private static readonly string[] CheckFields = { "Class", "AutoDescription" };

        private DataGridView dataGridView1;
        private Button button1;
        private Button button2;
        private Button button3;
        private Button button11;

        public RespiratorData()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rows are 34 px apart, so Description (i = 5) is at y = 180. Manufacturer, Model and
        /// MaskStyle (i &lt; 3) and both check boxes raise Description_Refresh. The Description box
        /// does not, so writing the generated text into it cannot call the refresh again. The
        /// buttons sit 225 px apart at x = 10, 235, 460 and 685.
        /// </summary>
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
            dataGridView1.Size = new Size(480, 400);
            dataGridView1.ReadOnly = true;
            dataGridView1.MultiSelect = false;
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView1.Columns.Add("Description", Properties.Resources.RespiratorData_Description);
            dataGridView1.Columns.Add("FitFactorPassLevel", Properties.Resources.RespiratorData_FitFactorPassLevel);
            dataGridView1.Columns[0].Width = 330;
            dataGridView1.SelectionChanged += new EventHandler(dataGridView1_SelectionChanged);

            string[] textLabels = { Properties.Resources.RespiratorData_Manufacturer, Properties.Resources.RespiratorData_Model, Properties.Resources.RespiratorData_MaskStyle,
                Properties.Resources.RespiratorData_Approval, Properties.Resources.RespiratorData_FitFactorPassLevel, Properties.Resources.RespiratorData_Description };
            string[] checkLabels = { Properties.Resources.RespiratorData_Class, Properties.Resources.RespiratorData_AutoDescription };
            for (int i = 0; i < TextFields.Length; i++)
            {
                Controls.Add(new Label { Location = new Point(505, 14 + i * 34), Size = new Size(150, 20), ForeColor = Color.White, Text = textLabels[i] });
                TextBox t = new TextBox { Name = TextFields[i], Location = new Point(660, 10 + i * 34), Size = new Size(230, 22) };
                if (i < 3)
                {
                    t.TextChanged += new EventHandler(Description_Refresh);
                }
                Controls.Add(t);
            }
            for (int i = 0; i < CheckFields.Length; i++)
            {
                CheckBox c = new CheckBox { Name = CheckFields[i], Location = new Point(660, 220 + i * 30), Size = new Size(230, 24), ForeColor = Color.White, Text = checkLabels[i] };
                c.CheckedChanged += new EventHandler(Description_Refresh);
                Controls.Add(c);
            }

            Button[] buttons = { button1, button2, button3, button11 };
            string[] texts = { Properties.Resources._Common_New_Entry, Properties.Resources.ProtocolDataEdit_SAVE_ENTRY, Properties.Resources._Common_Delete_Entry, Properties.Resources.ProtocolDataEdit_EXIT };
            EventHandler[] clicks = { button1_Click, button2_Click, button3_Click, button11_Click };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].BackColor = SystemColors.ButtonFace;
                buttons[i].Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
                buttons[i].Location = new Point(10 + i * 225, 425);
                buttons[i].Name = "button" + (i < 3 ? i + 1 : 11);
                buttons[i].Size = new Size(200, 50);
                buttons[i].Text = texts[i];
                buttons[i].UseVisualStyleBackColor = false;
                buttons[i].Click += clicks[i];
                Controls.Add(buttons[i]);
            }

            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.MidnightBlue;
            ClientSize = new Size(900, 485);
            Controls.Add(dataGridView1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "RespiratorData";
            Text = Properties.Resources.MenuMain_Respirators;
            Shown += new EventHandler(RespiratorData_Shown);
            FormClosing += new FormClosingEventHandler(RespiratorData_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(dataGridView1)).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// The window cannot close until Shown has finished filling it.
        /// </summary>
        private void RespiratorData_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (FormLoadCompleted < 2)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The guard means the setup runs only on the first Shown.
        /// </summary>
        private void RespiratorData_Shown(object sender, EventArgs e)
        {
            if (FormLoadCompleted > 0)
            {
                return;
            }
            FormLoadCompleted = 1;
            Msr.ChineseLangFontChkForm(this);
            Icon = Properties.Resources.AcuuFit9000;
            Text = Properties.Resources.MenuMain_Respirators;
            Msr.SoftwareTitleDisp(this);
            ListDisp();
            FormLoadCompleted = 2;
        }

        /// <summary>
        /// Refills the list and shows the respirator at Msr.SelectRespiratorNo, or empty fields for
        /// a new entry when there is none.
        /// </summary>
        private void ListDisp()
        {
            // ListDisp runs from Shown with the flag at 1 and from DataSave with it at 2. Holding
            // 1 here stops Rows.Clear, Rows.Add and the CurrentCell assignment from firing
            // SelectionChanged and overwriting SelectRespiratorNo. The caller's value is restored
            // afterwards.
            int keep = FormLoadCompleted;
            FormLoadCompleted = 1;
            dataGridView1.Rows.Clear();
            foreach (Respirator_Datas r in Msr.Db1.Respirator_Data)
            {
                dataGridView1.Rows.Add(r.Description, r.FitFactorPassLevel);
            }
            // This clamps the index into range. With 4 entries, an index of 4 becomes 3. With
            // none, Min gives -1 and Max lifts it to 0.
            Msr.SelectRespiratorNo = Math.Max(0, Math.Min(Msr.SelectRespiratorNo, Msr.Db1.Respirator_Data.Count - 1));
            if (Msr.Db1.Respirator_Data.Count == 0)
            {
                EditKind = EnumEditKind.CREATE;
                DataDisp(new Respirator_Datas());
            }
            else
            {
                EditKind = EnumEditKind.EDIT;
                // Setting CurrentCell selects and scrolls to the row. Its SelectionChanged is
                // ignored while the flag is 1.
                dataGridView1.CurrentCell = dataGridView1[0, Msr.SelectRespiratorNo];
                DataDisp(Msr.Db1.Respirator_Data[Msr.SelectRespiratorNo]);
            }
            FormLoadCompleted = keep;
        }

        private void DataDisp(Respirator_Datas r)
        {
            // This stops the TextChanged and CheckedChanged events raised below from running
            // Description_Refresh. That refresh would rebuild the description from a half-filled
            // form.
            int keep = FormLoadCompleted;
            FormLoadCompleted = 1;
            Controls["Manufacturer"].Text = r.Manufacturer;
            Controls["Model"].Text = r.Model;
            Controls["MaskStyle"].Text = r.MaskStyle;
            Controls["Approval"].Text = r.Approval;
            // ToString and the parse in DataGet both use the current culture, so the shown value
            // reads back unchanged.
            Controls["FitFactorPassLevel"].Text = r.FitFactorPassLevel.ToString();
            Controls["Description"].Text = r.Description;
            ((CheckBox)Controls["Class"]).Checked = r.Class;
            ((CheckBox)Controls["AutoDescription"]).Checked = r.AutoDescription;
            ((TextBox)Controls["Description"]).ReadOnly = r.AutoDescription;
            FormLoadCompleted = keep;
        }

        /// <summary>
        /// Copies the fields into r. The pass level must be a positive number; otherwise false is
        /// returned and r is left partly filled.
        /// </summary>
        private bool DataGet(Respirator_Datas r)
        {
            r.Manufacturer = Controls["Manufacturer"].Text;
            r.Model = Controls["Model"].Text;
            r.MaskStyle = Controls["MaskStyle"].Text;
            r.Approval = Controls["Approval"].Text;
            r.Description = Controls["Description"].Text;
            r.Class = ((CheckBox)Controls["Class"]).Checked;
            r.AutoDescription = ((CheckBox)Controls["AutoDescription"]).Checked;
            // A generated description replaces whatever the Description box holds.
            if (r.AutoDescription)
            {
                r.Description = DatabaseAddClass.MakeRespiratorDescription(r);
            }
            // On a failed parse TryParse stores 0, so "abc", "0" and "-5" all return false.
            // NumberStyles.Float takes a sign, decimal point and exponent but no group separators,
            // so "1,000" fails under en-US.
            return double.TryParse(Controls["FitFactorPassLevel"].Text, NumberStyles.Float, CultureInfo.CurrentCulture, out r.FitFactorPassLevel)
                && r.FitFactorPassLevel > 0;
        }

        /// <summary>
        /// While AutoDescription is set, the description follows manufacturer, model and style and
        /// cannot be typed.
        /// </summary>
        private void Description_Refresh(object sender, EventArgs e)
        {
            if (FormLoadCompleted < 2)
            {
                return;
            }
            // The record is used only to get the description, so a bad pass level is ignored here.
            Respirator_Datas r = new Respirator_Datas();
            DataGet(r);
            Controls["Description"].Text = r.Description;
            ((TextBox)Controls["Description"]).ReadOnly = r.AutoDescription;
        }

        /// <summary>
        /// Writes the database and brings DbClone, which the reports read, in step.
        /// </summary>
        private void DataSave()
        {
            // The order matters: the file is written, DbClone is replaced by a copy, and then the
            // grid is refilled and reselects SelectRespiratorNo.
            DatabaseSubClass.CurrentDatabaseSave("");
            Msr.DbClone = Msr.ObjectCopy(Msr.Db1);
            ListDisp();
        }

        /// <summary>
        /// This uses the current row's index as the position in Respirator_Data and switches to
        /// editing that entry.
        /// </summary>
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            if (FormLoadCompleted < 2 || dataGridView1.CurrentRow == null)
            {
                return;
            }
            Msr.SelectRespiratorNo = dataGridView1.CurrentRow.Index;
            EditKind = EnumEditKind.EDIT;
            DataDisp(Msr.Db1.Respirator_Data[Msr.SelectRespiratorNo]);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // 新規入力
            if (FormLoadCompleted < 2)
            {
                return;
            }
            EditKind = EnumEditKind.CREATE;
            // With no current cell, SelectionChanged finds CurrentRow null and returns, so the
            // empty fields stay.
            dataGridView1.CurrentCell = null;
            DataDisp(new Respirator_Datas { AutoDescription = true, FitFactorPassLevel = 100 });
            Controls["Manufacturer"].Focus();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // 登録
            if (FormLoadCompleted < 2)
            {
                return;
            }
            // The prompt tells creating apart from saving. Anything but OK leaves the data
            // untouched.
            if (MessageBox.Show(EditKind == EnumEditKind.CREATE ? Properties.Resources.MSG_CreateData : Properties.Resources.MSG_Save,
                    Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) != DialogResult.OK)
            {
                return;
            }
            // An edit starts from a copy, so the members not on screen are kept.
            Respirator_Datas r = EditKind == EnumEditKind.CREATE ? new Respirator_Datas() : Msr.ObjectCopy(Msr.Db1.Respirator_Data[Msr.SelectRespiratorNo]);
            // A bad pass level stops the save before Msr.Db1 is changed.
            if (!DataGet(r))
            {
                MessageBox.Show(Properties.Resources.MSG_InputPassLevel, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (EditKind == EnumEditKind.CREATE)
            {
                // The index is taken before Add, so it points at the new entry. With 3 entries it
                // becomes 3, and ListDisp then selects that row.
                Msr.SelectRespiratorNo = Msr.Db1.Respirator_Data.Count;
                Msr.Db1.Respirator_Data.Add(r);
            }
            else
            {
                Msr.Db1.Respirator_Data[Msr.SelectRespiratorNo] = r;
            }
            DataSave();
        }

        /// <summary>
        /// In CREATE mode no stored entry is chosen, so there is nothing to delete.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            // 削除
            if (FormLoadCompleted < 2 || EditKind == EnumEditKind.CREATE)
            {
                return;
            }
            // Button2 (Cancel) is the default, so pressing Enter does not delete.
            if (MessageBox.Show(Properties.Resources.MSG_Delete, Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) != DialogResult.OK)
            {
                return;
            }
            // Deleting the last of 4 entries (index 3) leaves the index at 3, and ListDisp clamps
            // it to 2. Deleting a middle entry keeps the index, so the next entry is shown.
            Msr.Db1.Respirator_Data.RemoveAt(Msr.SelectRespiratorNo);
            DataSave();
        }

        private void button11_Click(object sender, EventArgs e)
        {
            // 終了
            if (FormLoadCompleted < 2)
            {
                return;
            }
            // The flag is 2 here, so FormClosing lets the window close.
            Close();
        }
    }
}
