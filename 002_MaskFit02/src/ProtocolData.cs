using System;
using System.Drawing;
using System.Windows.Forms;

namespace MaskFit02
{
    /// <summary>
    /// Administration → Protocols: the protocols of Msr.Db1 with their total times. NEW ENTRY and
    /// EDIT ENTRY open ProtocolDataEdit with Msr.SelectProtocolNo -1 or the chosen row.
    /// </summary>
    public class ProtocolData : Form
    {
        /// <summary>
        /// 0 before Shown, 1 while the list is being filled, 2 when handlers may act.
        /// </summary>
        private int FormLoadCompleted = 0;

        private DataGridView dataGridView1;
        private Button button1;
        private Button button2;
        private Button button3;
        private Button button11;

        public ProtocolData()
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
            dataGridView1.Size = new Size(560, 400);
            dataGridView1.ReadOnly = true;
            dataGridView1.MultiSelect = false;
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView1.Columns.Add("ProtocolName", Properties.Resources.ProtocolData_ProtocolName);
            dataGridView1.Columns.Add("TotalTime", Properties.Resources.ProtocolData_TotalTime);
            dataGridView1.Columns[0].Width = 420;
            dataGridView1.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView1.SelectionChanged += new EventHandler(dataGridView1_SelectionChanged);

            Button[] buttons = { button1, button2, button3, button11 };
            string[] texts = { Properties.Resources._Common_New_Entry, Properties.Resources._Common_Edit_Entry, Properties.Resources._Common_Delete_Entry, Properties.Resources.ProtocolDataEdit_EXIT };
            EventHandler[] clicks = { button1_Click, button2_Click, button3_Click, button11_Click };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].BackColor = SystemColors.ButtonFace;
                buttons[i].Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
                buttons[i].Location = new Point(590, 10 + i * 70);
                buttons[i].Name = "button" + (i < 3 ? i + 1 : 11);
                buttons[i].Size = new Size(180, 50);
                buttons[i].Text = texts[i];
                buttons[i].UseVisualStyleBackColor = false;
                buttons[i].Click += clicks[i];
                Controls.Add(buttons[i]);
            }
            button11.Top = 360;

            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.MidnightBlue;
            ClientSize = new Size(780, 420);
            Controls.Add(dataGridView1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "ProtocolData";
            Text = Properties.Resources.MenuMain_Protocols;
            Shown += new EventHandler(ProtocolData_Shown);
            FormClosing += new FormClosingEventHandler(ProtocolData_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(dataGridView1)).EndInit();
            ResumeLayout(false);
        }

        private void ProtocolData_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Refuses to close until Shown has filled the list.
            if (FormLoadCompleted < 2)
            {
                e.Cancel = true;
            }
        }

        private void ProtocolData_Shown(object sender, EventArgs e)
        {
            // Fills the list only on the first Shown.
            if (FormLoadCompleted > 0)
            {
                return;
            }
            FormLoadCompleted = 1;
            Msr.ChineseLangFontChkForm(this);
            Icon = Properties.Resources.AcuuFit9000;
            Text = Properties.Resources.MenuMain_Protocols;
            Msr.SoftwareTitleDisp(this);
            ListDisp();
            FormLoadCompleted = 2;
        }

        /// <summary>
        /// Refills the list from Msr.Db1, selects Msr.SelectProtocolNo, and brings DbClone, where
        /// ProtocolDataEdit looks for duplicate names and the reports read, in step with Db1.
        /// </summary>
        private void ListDisp()
        {
            // Clearing, adding rows and setting CurrentCell all raise SelectionChanged. State 1
            // makes that handler ignore them, so SelectProtocolNo is not reset to row 0. The
            // previous state comes back at the end.
            int keep = FormLoadCompleted;
            FormLoadCompleted = 1;
            Msr.DbClone = Msr.ObjectCopy(Msr.Db1);
            dataGridView1.Rows.Clear();
            foreach (Protocol_Datas p in Msr.Db1.Protocol_Data)
            {
                dataGridView1.Rows.Add(p.ProtocolName, TotalTime(p).ToString("F0"));
            }
            // Clamps the selection to an existing row. With 3 protocols, 5 becomes 2 and -1
            // becomes 0. With none it stays 0 and no cell is selected.
            Msr.SelectProtocolNo = Math.Max(0, Math.Min(Msr.SelectProtocolNo, Msr.Db1.Protocol_Data.Count - 1));
            if (Msr.Db1.Protocol_Data.Count > 0)
            {
                dataGridView1.CurrentCell = dataGridView1[0, Msr.SelectProtocolNo];
            }
            // Called from Shown this restores 1, and Shown then sets 2.
            FormLoadCompleted = keep;
        }

        /// <summary>
        /// The total time ProtocolDataEdit shows: the exercises up to the first one without a name,
        /// each its mask sample, plus mask purge, ambient sample and ambient purge when it is not
        /// excluded. With Algorithm 1 only the first and last exercises get them, the last without
        /// the mask purge.
        /// </summary>
        private static int TotalTime(Protocol_Datas p)
        {
            string[] names;
            int[] sample;
            bool[] exclude;
            int vol = Exercises(p, out names, out sample, out exclude);
            int total = 0;
            for (int i = 0; i < vol; i++)
            {
                // Only Algorithm 1 has a "last" exercise. With a single exercise it is both first
                // and last, so it gets no mask purge.
                bool last = p.Algorithm == 1 && i == vol - 1;
                total += sample[i];
                // With samples 30 and 40, purge 4, ambient sample 5 and ambient purge 4:
                // 30+13+40+13 = 96. With Algorithm 1 and three exercises of 30: 43+30+39 = 112.
                if (!exclude[i] && (p.Algorithm != 1 || i == 0 || last))
                {
                    total += (last ? 0 : p.MaskPurge) + p.AmbientSample + p.AmbientPurge;
                }
            }
            return total;
        }

        /// <summary>
        /// The protocol's twelve exercise names, mask sample times and exclude flags; returns how
        /// many come before the first one without a name.
        /// </summary>
        public static int Exercises(Protocol_Datas p, out string[] names, out int[] sample, out bool[] exclude)
        {
            names = new[] { p.Exercise1, p.Exercise2, p.Exercise3, p.Exercise4, p.Exercise5, p.Exercise6, p.Exercise7, p.Exercise8, p.Exercise9, p.Exercise10, p.Exercise11, p.Exercise12 };
            sample = new[] { p.MaskSample1, p.MaskSample2, p.MaskSample3, p.MaskSample4, p.MaskSample5, p.MaskSample6, p.MaskSample7, p.MaskSample8, p.MaskSample9, p.MaskSample10, p.MaskSample11, p.MaskSample12 };
            exclude = new[] { p.Exclude1, p.Exclude2, p.Exclude3, p.Exclude4, p.Exclude5, p.Exclude6, p.Exclude7, p.Exclude8, p.Exclude9, p.Exclude10, p.Exclude11, p.Exclude12 };
            // Named exercises after the first blank one are not counted.
            int vol = Array.FindIndex(names, string.IsNullOrEmpty);
            // -1 means all twelve have names.
            return vol < 0 ? 12 : vol;
        }

        /// <summary>
        /// Opens the editor for Msr.SelectProtocolNo (-1 for a new protocol) and shows the result.
        /// </summary>
        private void EditorOpen(int no)
        {
            // Restored below when the editor leaves -1, so a cancelled new entry keeps the old row
            // selected.
            int keep = Msr.SelectProtocolNo;
            Msr.SelectProtocolNo = no;
            Form form = new ProtocolDataEdit { StartPosition = FormStartPosition.CenterScreen };
            form.ShowDialog();
            form.Dispose();
            // A closed editor leaves -1 when nothing was created.
            if (Msr.SelectProtocolNo < 0)
            {
                Msr.SelectProtocolNo = keep;
            }
            // Refreshes both the list and DbClone, whether the editor saved or not.
            ListDisp();
        }

        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            if (FormLoadCompleted < 2 || dataGridView1.CurrentRow == null)
            {
                return;
            }
            Msr.SelectProtocolNo = dataGridView1.CurrentRow.Index;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // 新規作成
            if (FormLoadCompleted < 2)
            {
                return;
            }
            EditorOpen(-1);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // 編集
            if (FormLoadCompleted < 2 || dataGridView1.CurrentRow == null)
            {
                return;
            }
            EditorOpen(dataGridView1.CurrentRow.Index);
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // 削除
            if (FormLoadCompleted < 2 || dataGridView1.CurrentRow == null)
            {
                return;
            }
            // Cancel is the default, so Enter does not delete.
            if (MessageBox.Show(Properties.Resources.MSG_Delete, Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) != DialogResult.OK)
            {
                return;
            }
            // Saved at once. ListDisp then clamps the selection; deleting the last of 3 rows moves
            // it from 2 to 1.
            Msr.Db1.Protocol_Data.RemoveAt(dataGridView1.CurrentRow.Index);
            DatabaseSubClass.CurrentDatabaseSave("");
            ListDisp();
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
