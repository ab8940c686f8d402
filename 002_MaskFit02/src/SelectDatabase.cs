/*
 * Chooses which database file the program works on, or creates a new one. Static helpers hold the
 * logic: DatabaseDir gives the folder, DatabaseList its database names, DatabaseSelect loads one
 * and DatabaseCreate makes one. The form's buttons call these helpers and refresh the list box.
 * Loading replaces Msr.Db1, copies it to Msr.DbClone, records the name in Msr.Setting and writes
 * the settings file. FormLoadCompleted keeps handlers and closing idle until Shown has filled the
 * form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MaskFit02
{
    /// <summary>
    /// データベース選択フォーム: lists the databases of the database folder, reads the chosen one
    /// into Msr.Db1 (and DbClone) and keeps its name in the settings file, or creates a new one.
    /// </summary>
    public class SelectDatabase : Form
    {
        private int FormLoadCompleted = 0; // 1:画面表示ループ開始後、2:初期判定完了後
        private Label label1;
        private ListBox listBox1;
        private Button button1;
        private Button button2;
        private Button button11;
        private GroupBox groupBox1;
        private TextBox textBox1;
        private CheckBox checkBox1;

        public SelectDatabase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The folder of the databases: Setting.DatabasePath, else the public documents folder.
        /// </summary>
        public static string DatabaseDir()
        {
            // A null or empty setting falls back to the fixed folder.
            if (string.IsNullOrEmpty(Msr.Setting.DatabasePath))
            {
                return @"C:\Users\Public\Documents\AccuFit9000";
            }
            return Msr.Setting.DatabasePath;
        }

        public static List<string> DatabaseList()
        {
            List<string> list = new List<string>();
            // The list is filled through the ref argument. The names are later joined with ".mfdb"
            // to form file paths.
            JsonFileClass.DatabaseFileListGet(DatabaseDir(), ref list);
            return list;
        }

        /// <summary>
        /// Reads the database into Msr.Db1 and DbClone and saves its name as the current one. A
        /// failed read changes nothing and returns false.
        /// </summary>
        public static bool DatabaseSelect(string name)
        {
            // The name "Lab1" becomes "<folder>\Lab1.mfdb".
            if (!DatabaseSubClass.DatabaseFileRead(ref Msr.Db1, DatabaseDir() + @"\" + name + ".mfdb", true))
            {
                return false;
            }
            // These steps run only after a successful read, so a failure leaves DbClone and the
            // settings as they were.
            Msr.DbClone = Msr.ObjectCopy(Msr.Db1);
            Msr.Setting.CurrentDatabaseFileName = name;
            Settings.FileWrite(Msr.SettingFullPassFileName);
            return true;
        }

        /// <summary>
        /// Creates the database with the default respirators and protocols (and the sample people
        /// when asked). Returns null when made, else the message that refuses it.
        /// </summary>
        public static string DatabaseCreate(string name, bool PeopleAddFlag)
        {
            // button2_Click trims the text and strips any extension first, so an entry of only
            // spaces arrives here as "".
            if (name == "")
            {
                return Properties.Resources.SelectDatabase_MSG_NoName;
            }
            // File names on Windows ignore case, so "lab1" is taken when "Lab1" is there.
            if (DatabaseList().Exists(s => string.Equals(s, name, StringComparison.OrdinalIgnoreCase)))
            {
                return Properties.Resources.SelectDatabase_MSG_NameUsed;
            }
            JsonFileClass.DatabaseFileCreate(DatabaseDir(), name);
            // DatabaseAddDefaultData names the JIS protocols in DbClone, so the new data is built
            // there, then DbClone goes back to the loaded database.
            Msr.DbClone = new DatabaseClass();
            DatabaseSubClass.DatabaseAddDefaultData(ref Msr.DbClone, PeopleAddFlag);
            bool rt = DatabaseSubClass.Database_CopySave(DatabaseDir() + @"\" + name + ".mfdb", name);
            // DbClone is restored from Msr.Db1 whether or not the save worked.
            Msr.DbClone = Msr.ObjectCopy(Msr.Db1);
            return rt ? null : Properties.Resources.SelectDatabase_MSG_CreateError;
        }

        /// <summary>
        /// The list is rebuilt from the folder and the entry equal to name is selected.
        /// </summary>
        private void ListRefresh(string name)
        {
            listBox1.Items.Clear();
            foreach (string s in DatabaseList())
            {
                listBox1.Items.Add(s);
            }
            listBox1.SelectedItem = name;
        }

        private void SelectDatabase_Shown(object sender, EventArgs e)
        {
            if (FormLoadCompleted > 0)
            {
                return;
            }
            FormLoadCompleted = 1;
            Msr.ChineseLangFontChkForm(this);
            Msr.ChineseLangFontChkGroupBox(groupBox1);
            Text = Properties.Resources.MenuMain_Select_Database;
            label1.Text = Properties.Resources.SelectDatabase_Databases;
            button1.Text = Properties.Resources.SelectDatabase_SELECT;
            button2.Text = Properties.Resources.SelectDatabase_CREATE;
            button11.Text = Properties.Resources.ProtocolDataEdit_EXIT;
            groupBox1.Text = Properties.Resources.SelectDatabase_New_Database;
            checkBox1.Text = Properties.Resources.SelectDatabase_Sample_People;
            // The database in use is preselected.
            ListRefresh(Msr.Setting.CurrentDatabaseFileName);
            FormLoadCompleted = 2;
        }

        private void SelectDatabase_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (FormLoadCompleted < 2)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// A double-click on the list box also runs this. A double-click with nothing selected
        /// shows the choose message.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // 選択ボタン
            if (FormLoadCompleted < 2)
            {
                return;
            }
            if (listBox1.SelectedItem == null)
            {
                MessageBox.Show(Properties.Resources.SelectDatabase_MSG_Choose, Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // On a read failure the form stays open so another database can be chosen.
            if (!DatabaseSelect((string)listBox1.SelectedItem))
            {
                MessageBox.Show(Properties.Resources.SelectDatabase_MSG_ReadError, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // 新規作成ボタン
            if (FormLoadCompleted < 2)
            {
                return;
            }
            // Folders and the extension are dropped, so "C:\x\Lab1.mfdb" becomes "Lab1".
            string name = System.IO.Path.GetFileNameWithoutExtension(textBox1.Text.Trim());
            Cursor = Cursors.WaitCursor;
            string msg = DatabaseCreate(name, checkBox1.Checked);
            Cursor = Cursors.Default;
            if (msg != null)
            {
                MessageBox.Show(msg, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // The new database is only selected in the list. It is not loaded until SELECT is
            // pressed.
            textBox1.Text = "";
            ListRefresh(name);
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

        /// <summary>
        /// Captions are left empty here and set from the resources in SelectDatabase_Shown. Button2
        /// gets black text because it sits inside the group box, whose text is white.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button11 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(20, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(300, 22);
            // 
            // listBox1
            // 
            this.listBox1.BackColor = System.Drawing.Color.White;
            this.listBox1.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.listBox1.Location = new System.Drawing.Point(20, 40);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(300, 250);
            this.listBox1.DoubleClick += new System.EventHandler(this.button1_Click);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.button1.Location = new System.Drawing.Point(340, 40);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(160, 50);
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button11
            // 
            this.button11.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button11.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.button11.Location = new System.Drawing.Point(340, 240);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(160, 50);
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Controls.Add(this.checkBox1);
            this.groupBox1.Controls.Add(this.button2);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(20, 305);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(480, 95);
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.textBox1.Location = new System.Drawing.Point(10, 25);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(290, 23);
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(10, 60);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(290, 24);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button2.ForeColor = System.Drawing.Color.Black;
            this.button2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.button2.Location = new System.Drawing.Point(320, 25);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(150, 55);
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // SelectDatabase
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.MidnightBlue;
            this.ClientSize = new System.Drawing.Size(520, 420);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button11);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "SelectDatabase";
            this.Text = "SelectDatabase";
            this.Shown += new System.EventHandler(this.SelectDatabase_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectDatabase_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
