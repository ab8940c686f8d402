/*
 * Lets the user copy the current database as a .mfdb file to a removable drive picked from a list
 * or to a folder picked in a dialog. The Shown handler fills the drive list once and then raises
 * FormLoadCompleted to 2. Until then every button and the list handler do nothing, and closing the
 * window is refused. DriveNameList and VolumeLabelList are filled side by side, and list entry 0
 * stands for no drive, so list entry n+1 is drive n. The copy button checks that a database is
 * open and a target is set, then calls DatabaseCopy and shows the result in a message box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MaskFit02
{
    /// <summary>
    /// ツールボックス: copies the current database to a removable drive or a chosen folder.
    /// </summary>
    public class AdvancedDatabaseTools : Form
    {
        private int FormLoadCompleted = 0; // 1:画面表示ループ開始後、2:初期判定完了後
        /// <summary>
        /// Filled by USB_DriveListGet in step with VolumeLabelList; element i is shown as combo
        /// entry i+1.
        /// </summary>
        private List<string> DriveNameList = new List<string>();
        private List<string> VolumeLabelList = new List<string>();
        private GroupBox groupBox1;
        private ComboBox comboBox1;
        private TextBox textBox1;
        private Button button1;
        private Button button2;
        private Button button11;

        public AdvancedDatabaseTools()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Writes Msr.Db1 as "&lt;current name&gt;.mfdb" into the folder, which DatabaseFileWrite
        /// creates on a removable drive or a network share. Returns the file, or null when the
        /// write failed.
        /// </summary>
        public static string DatabaseCopy(string DirName)
        {
            // For example, DirName "E:\\Data" and the current name "abc" give
            // "E:\\Data\\abc.mfdb".
            string file = System.IO.Path.Combine(DirName, Msr.Setting.CurrentDatabaseFileName + ".mfdb");
            // When DatabaseFileWrite returns false the result is null, which button2_Click reports
            // as a copy error.
            return DatabaseSubClass.DatabaseFileWrite(Msr.Db1, file, true) ? file : null;
        }

        private void AdvancedDatabaseTools_Shown(object sender, EventArgs e)
        {
            // Setup runs only once, so the drive entries are not added to the list a second time.
            if (FormLoadCompleted > 0)
            {
                return;
            }
            FormLoadCompleted = 1;
            Msr.ChineseLangFontChkForm(this);
            Msr.ChineseLangFontChkGroupBox(groupBox1);
            Text = Properties.Resources.MenuMain_Toolbox;
            groupBox1.Text = Properties.Resources.AdvancedDatabaseTools_Copy_Database;
            button1.Text = Properties.Resources.AdvancedDatabaseTools_Folder;
            button2.Text = Properties.Resources.AdvancedDatabaseTools_COPY;
            button11.Text = Properties.Resources.ProtocolDataEdit_EXIT;
            comboBox1.Items.Add(Properties.Resources.AdvancedDatabaseTools_No_Drive);
            JsonFileClass.USB_DriveListGet(ref DriveNameList, ref VolumeLabelList);
            for (int i = 0; i < DriveNameList.Count; i++)
            {
                comboBox1.Items.Add(DriveNameList[i] + " " + VolumeLabelList[i]);
            }
            // Setting index 0 while FormLoadCompleted is still 1 raises SelectedIndexChanged,
            // which returns early, so textBox1 stays empty.
            comboBox1.SelectedIndex = 0;
            FormLoadCompleted = 2;
        }

        private void AdvancedDatabaseTools_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (FormLoadCompleted < 2)
            {
                e.Cancel = true;
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A drive chosen replaces the folder: the copy goes to its AccuFit9000 folder.
            if (FormLoadCompleted < 2 || comboBox1.SelectedIndex < 1)
            {
                return;
            }
            // Subtracting one skips the no-drive entry, so combo entry 2 reads DriveNameList[1].
            // The folder name is appended to the drive name with no separator added.
            textBox1.Text = DriveNameList[comboBox1.SelectedIndex - 1] + "AccuFit9000";
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // フォルダ選択ボタン
            if (FormLoadCompleted < 2)
            {
                return;
            }
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                if (fbd.ShowDialog(this) == DialogResult.OK)
                {
                    // Sets the list back to its no-drive entry so it no longer shows a drive that
                    // the chosen folder replaces. The list handler ignores index 0, so it does not
                    // overwrite the path set on the next line.
                    comboBox1.SelectedIndex = 0;
                    textBox1.Text = fbd.SelectedPath;
                }
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // コピーボタン
            if (FormLoadCompleted < 2)
            {
                return;
            }
            string msg;
            // The checks run in order: a missing database is reported first, then a missing
            // target. A copy is tried only when both checks pass.
            if (string.IsNullOrEmpty(Msr.Setting.CurrentDatabaseFileName))
            {
                msg = Properties.Resources.AdvancedDatabaseTools_MSG_NoDatabase;
            }
            else if (textBox1.Text == "")
            {
                msg = Properties.Resources.AdvancedDatabaseTools_MSG_NoTarget;
            }
            else
            {
                // The copy runs on the UI thread, so the wait cursor stays until it returns.
                Cursor = Cursors.WaitCursor;
                string file = DatabaseCopy(textBox1.Text);
                Cursor = Cursors.Default;
                // The Copied message is a format string, and the path of the written file is
                // passed to it as the argument.
                msg = file == null ? Properties.Resources.AdvancedDatabaseTools_MSG_CopyError : string.Format(Properties.Resources.AdvancedDatabaseTools_MSG_Copied, file);
            }
            MessageBox.Show(msg, Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void button11_Click(object sender, EventArgs e)
        {
            // 終了ボタン
            if (FormLoadCompleted < 2)
            {
                return;
            }
            Close();
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button11 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBox1);
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.button2);
            this.groupBox1.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(20, 20);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(520, 170);
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(15, 30);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(320, 24);
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(15, 75);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(320, 23);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Location = new System.Drawing.Point(350, 65);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(150, 40);
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.button2.ForeColor = System.Drawing.Color.Black;
            this.button2.Location = new System.Drawing.Point(350, 115);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(150, 45);
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button11
            // 
            this.button11.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button11.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.button11.Location = new System.Drawing.Point(390, 205);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(150, 50);
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // AdvancedDatabaseTools
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.MidnightBlue;
            this.ClientSize = new System.Drawing.Size(560, 270);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button11);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "AdvancedDatabaseTools";
            this.Text = "AdvancedDatabaseTools";
            this.Shown += new System.EventHandler(this.AdvancedDatabaseTools_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AdvancedDatabaseTools_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
