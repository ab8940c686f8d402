/*
 * Holds a fixed-layout form that loads Msr.Setting into its controls the first time it is shown,
 * checks each edited value, and on save writes them back to Msr.Setting and then to the settings
 * file. The Shown handler fills the controls and registers every number box through AddNum. The
 * save button calls SettingsTake, then Settings.FileWrite and Msr.MultilingualSet. SettingsTake
 * checks every value before it assigns any, so a refused value leaves Msr.Setting untouched.
 * FormLoadCompleted blocks the buttons and cancels closing until loading has finished.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MaskFit02
{
    /// <summary>
    /// 共通設定フォーム: edits Msr.Setting and saves it with Settings.FileWrite. A value out of its
    /// range, or not a number, is refused and its old value put back.
    /// </summary>
    public class GlobalSettings : Form
    {
        /// <summary>
        /// While this is 0 the Shown handler has not run yet. Until it reaches 2, the buttons do
        /// nothing and any close is cancelled.
        /// </summary>
        private int FormLoadCompleted = 0; // 1:画面表示ループ開始後、2:初期判定完了後

        /// <summary>
        /// A number box: its label, its check and where its value goes in Msr.Setting. Box.Tag
        /// holds the text it was loaded with.
        /// </summary>
        private class NumItem
        {
            public TextBox Box;
            public string Name;
            /// <summary>
            /// When true the text must parse as an int, so "3.5" is refused even if it lies in
            /// range. When false any double reaches Chk.
            /// </summary>
            public bool Int;
            /// <summary>
            /// Gets the parsed value. For Int items the int is widened to double, and the lambdas
            /// cast it back with (int).
            /// </summary>
            public Func<double, bool> Chk;
            public Action<double> Set;
        }
        /// <summary>
        /// Kept in AddNum call order, so SettingsTake reports the first failing box in that order.
        /// </summary>
        private List<NumItem> NumItems = new List<NumItem>();

        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private ComboBox comboBox1;
        private Label label1;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private CheckBox checkBox3;
        private TextBox textBox1;
        private TextBox textBox2;
        private TextBox textBox3;
        private TextBox textBox4;
        private TextBox textBox5;
        private TextBox textBox6;
        private TextBox textBox7;
        private TextBox textBox8;
        private TextBox textBox9;
        private TextBox textBox10;
        private TextBox textBox11;
        private TextBox textBox12;
        private TextBox textBox13;
        private TextBox textBox14;
        private TextBox textBox15;
        private TextBox textBox16;
        private TextBox textBox17;
        private TextBox textBox18;
        private TextBox textBox19;
        private TextBox textBox20;
        private Button button1;
        private Button button2;
        private Button button11;

        public GlobalSettings()
        {
            InitializeComponent();
        }

        private void AddNum(TextBox box, double value, bool isInt, Func<double, bool> chk, Action<double> set)
        {
            box.Text = value.ToString();
            box.Tag = box.Text;
            // Name is the text of the control added just before the box in its group. Row adds the
            // label there when it is given text, e.g. the Copies label just before textBox2.
            NumItems.Add(new NumItem { Box = box, Name = box.Parent.Controls[box.Parent.Controls.IndexOf(box) - 1].Text, Int = isInt, Chk = chk, Set = set });
        }

        private void GlobalSettings_Shown(object sender, EventArgs e)
        {
            // Returns at once if filling has already begun, so the combo items and NumItems are
            // never added twice.
            if (FormLoadCompleted > 0)
            {
                return;
            }
            FormLoadCompleted = 1;
            Msr.ChineseLangFontChkForm(this);
            Text = Properties.Resources.MenuMain_Settings;
            Settings.SettingClass1 s = Msr.Setting;
            comboBox1.Items.AddRange(new object[] { Properties.Resources.GlobalSettings_Lang0, Properties.Resources.GlobalSettings_Lang1, Properties.Resources.GlobalSettings_Lang2,
                Properties.Resources.GlobalSettings_Lang3, Properties.Resources.GlobalSettings_Lang4, Properties.Resources.GlobalSettings_Lang5,
                Properties.Resources.GlobalSettings_Lang6, Properties.Resources.GlobalSettings_Lang7 });
            // A LangKind outside 0..Language.KorVersion shows as index 0. Setting SelectedIndex
            // also runs comboBox1_SelectedIndexChanged, which fills label1 with the sample date.
            comboBox1.SelectedIndex = (s.LangKind >= 0 && s.LangKind <= Language.KorVersion) ? s.LangKind : 0;
            checkBox1.Checked = s.UsePassword;
            textBox1.Text = s.Password;
            checkBox2.Checked = s.AutomaticPrint;
            // Copies must be a whole number from 1 to 99, so "0" or "100" is refused.
            AddNum(textBox2, s.PrintCoppies, true, v => v >= 1 && v <= 99, v => Msr.Setting.PrintCoppies = (int)v);
            textBox3.Text = s.DatabasePath;
            // The six validation limits use the range checks in Settings.ValChk_*, each given the
            // value cast to int.
            AddNum(textBox4, s.ValidationCheckParameter.MinParticlePassLevel, true, v => Settings.ValChk_MinAmbientPassLevel((int)v), v => Msr.Setting.ValidationCheckParameter.MinParticlePassLevel = (int)v);
            AddNum(textBox5, s.ValidationCheckParameter.ZeroCountPassLevel, true, v => Settings.ValChk_ZeroCountPassLevel((int)v), v => Msr.Setting.ValidationCheckParameter.ZeroCountPassLevel = (int)v);
            AddNum(textBox6, s.ValidationCheckParameter.MaxFFPassLevel, true, v => Settings.ValChk_MaxFF_PassLevel((int)v), v => Msr.Setting.ValidationCheckParameter.MaxFFPassLevel = (int)v);
            AddNum(textBox7, s.ValidationCheckParameter.MinParticlePassLevel_N95, true, v => Settings.ValChk_MinAmbientPassLevel_N95((int)v), v => Msr.Setting.ValidationCheckParameter.MinParticlePassLevel_N95 = (int)v);
            AddNum(textBox8, s.ValidationCheckParameter.ZeroCountPassLevel_N95, true, v => Settings.ValChk_ZeroCountPassLevel_N95((int)v), v => Msr.Setting.ValidationCheckParameter.ZeroCountPassLevel_N95 = (int)v);
            AddNum(textBox9, s.ValidationCheckParameter.MaxFFPassLevel_N95, true, v => Settings.ValChk_MaxFF_PassLevel_N95((int)v), v => Msr.Setting.ValidationCheckParameter.MaxFFPassLevel_N95 = (int)v);
            checkBox3.Checked = s.GeneratorUse;
            // All four generator times share one check.
            AddNum(textBox10, s.GenaratorON, true, v => Settings.ValChk_Generator((int)v), v => Msr.Setting.GenaratorON = (int)v);
            AddNum(textBox11, s.GenaratorOFF, true, v => Settings.ValChk_Generator((int)v), v => Msr.Setting.GenaratorOFF = (int)v);
            AddNum(textBox12, s.GenaratorONN95, true, v => Settings.ValChk_Generator((int)v), v => Msr.Setting.GenaratorONN95 = (int)v);
            AddNum(textBox13, s.GenaratorOFFN95, true, v => Settings.ValChk_Generator((int)v), v => Msr.Setting.GenaratorOFFN95 = (int)v);
            textBox14.Text = s.Generator_IPAddr;
            // The IP box is not a NumItem, so its loaded text is kept in Tag here for SettingsTake
            // to restore.
            textBox14.Tag = textBox14.Text;
            // The fit check's purge times keep the protocol limits (ProtocolDataEdit); its sample
            // times, whose defaults lie below the protocol's, 1 to 99 seconds.
            AddNum(textBox15, s.APTime, true, v => v >= 4 && v <= 25, v => Msr.Setting.APTime = (int)v);
            AddNum(textBox16, s.ASTime, true, v => v >= 1 && v <= 99, v => Msr.Setting.ASTime = (int)v);
            AddNum(textBox17, s.MPTime, true, v => v >= 11 && v <= 25, v => Msr.Setting.MPTime = (int)v);
            AddNum(textBox18, s.MSTime, true, v => v >= 1 && v <= 99, v => Msr.Setting.MSTime = (int)v);
            // PassLevel is the only fractional item, so "2.5" is accepted; its range is 1 to
            // 10000.
            AddNum(textBox19, s.PassLevel, false, v => v >= 1 && v <= 10000, v => Msr.Setting.PassLevel = v);
            FormLoadCompleted = 2;
        }

        private void GlobalSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (FormLoadCompleted < 2)
            {
                // Blocks closing before or during the fill, so the form never closes half-loaded.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Takes every value into Msr.Setting. On the first value out of range or not a number,
        /// its old value goes back into its box, Msr.Setting is left as it was, and the message is
        /// returned; null when all were taken.
        /// </summary>
        public string SettingsTake()
        {
            foreach (NumItem it in NumItems)
            {
                int n;
                double v = 0;
                // The && only runs Chk after a successful parse. For Int items, "v = n" stores the
                // parsed int in v as it is passed. The text is trimmed, so " 12 " gives 12.
                bool ok = it.Int ? int.TryParse(it.Box.Text.Trim(), out n) && it.Chk(v = n) : double.TryParse(it.Box.Text.Trim(), out v) && it.Chk(v);
                if (!ok)
                {
                    // Restores the text the box was loaded with, not the value the user last
                    // typed.
                    it.Box.Text = (string)it.Box.Tag;
                    return string.Format(Properties.Resources.GlobalSettings_MSG_Range, it.Name);
                }
            }
            System.Net.IPAddress ip;
            // TryParse also accepts shortened or IPv6 forms. Requiring four dot-separated parts
            // admits only the full dotted four-part form, so a three-part form is refused.
            if (!System.Net.IPAddress.TryParse(textBox14.Text.Trim(), out ip) || textBox14.Text.Trim().Split('.').Length != 4)
            {
                textBox14.Text = (string)textBox14.Tag;
                return string.Format(Properties.Resources.GlobalSettings_MSG_Range, Properties.Resources.GlobalSettings_Generator_IP);
            }
            foreach (NumItem it in NumItems)
            {
                // Reached only after every check has passed. double.Parse cannot fail here,
                // because the same trimmed text has just parsed.
                it.Set(double.Parse(it.Box.Text.Trim()));
            }
            // These are taken without checks. The password is kept as typed, while the path and IP
            // are trimmed.
            Msr.Setting.LangKind = comboBox1.SelectedIndex;
            Msr.Setting.UsePassword = checkBox1.Checked;
            Msr.Setting.Password = textBox1.Text;
            Msr.Setting.AutomaticPrint = checkBox2.Checked;
            Msr.Setting.DatabasePath = textBox3.Text.Trim();
            Msr.Setting.GeneratorUse = checkBox3.Checked;
            Msr.Setting.Generator_IPAddr = textBox14.Text.Trim();
            return null;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows today's date as Msr.MakeDateStr writes it in the language chosen.
            int k = Msr.Setting.LangKind;
            // MakeDateStr reads Msr.Setting.LangKind, so the choice is set here only for the call.
            Msr.Setting.LangKind = comboBox1.SelectedIndex;
            label1.Text = Properties.Resources.GlobalSettings_Date + " " + Msr.MakeDateStr(DateTime.Today);
            // Puts the saved language back, so picking a language changes nothing until
            // SettingsTake runs.
            Msr.Setting.LangKind = k;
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
                    // Replaces the path box only on OK. Cancelling leaves the typed path.
                    textBox3.Text = fbd.SelectedPath;
                }
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // 保存ボタン
            if (FormLoadCompleted < 2)
            {
                return;
            }
            string msg = SettingsTake();
            if (msg != null)
            {
                // The form stays open, with the refused box already reset, so the user can correct
                // it and save again.
                MessageBox.Show(msg, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // Runs only after every value has been taken, so the file is written from a complete,
            // checked Msr.Setting.
            Settings.FileWrite(Msr.SettingFullPassFileName);
            Msr.MultilingualSet();
            Close();
        }

        private void button11_Click(object sender, EventArgs e)
        {
            // 終了ボタン (保存しない)
            if (FormLoadCompleted < 2)
            {
                return;
            }
            // Closes without calling SettingsTake, so edits never reach Msr.Setting or the file.
            Close();
        }

        private static GroupBox Group(string name, string text, int x, int y, int rows)
        {
            GroupBox g = new GroupBox();
            g.ForeColor = Color.White;
            g.Location = new Point(x, y);
            g.Name = name;
            // Each row adds 30 to the height. groupBox1 with 8 rows is 275 high from y 10, ending
            // at 285, above groupBox4 at y 305.
            g.Size = new Size(445, 35 + rows * 30);
            g.Text = text;
            return g;
        }

        /// <summary>
        /// Adds a label and the control in row "row" of the group.
        /// </summary>
        private static T Row<T>(GroupBox g, int row, string text, T c, string name) where T : Control
        {
            // A null text puts the control at x 10, 420 wide, across the whole row. With text, the
            // label takes x 10 to 260 and the control sits at x 265, 165 wide.
            if (text != null)
            {
                g.Controls.Add(new Label { Text = text, Location = new Point(10, 25 + row * 30), Size = new Size(250, 22) });
            }
            c.Name = name;
            // The control sits 3 above its label's y. Row 3 gives label y 115 and control y 112.
            c.Location = new Point(text == null ? 10 : 265, 22 + row * 30);
            c.Size = new Size(text == null ? 420 : 165, 24);
            g.Controls.Add(c);
            return c;
        }

        /// <summary>
        /// Builds each group through Group and Row. Inside a group, each number box must follow its
        /// own labelled Row call, because AddNum takes the label from the control just before the
        /// box. label1 is given "" rather than null, so an empty label is added in front of it.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.groupBox1 = Group("groupBox1", Properties.Resources.GlobalSettings_General, 15, 10, 8);
            this.comboBox1 = Row(groupBox1, 0, Properties.Resources.GlobalSettings_Language, new ComboBox(), "comboBox1");
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            this.label1 = Row(groupBox1, 1, "", new Label(), "label1");
            this.checkBox1 = Row(groupBox1, 2, null, new CheckBox { Text = Properties.Resources.GlobalSettings_Use_Password }, "checkBox1");
            this.textBox1 = Row(groupBox1, 3, Properties.Resources.GlobalSettings_Password, new TextBox { PasswordChar = '*' }, "textBox1");
            this.checkBox2 = Row(groupBox1, 4, null, new CheckBox { Text = Properties.Resources.GlobalSettings_Automatic_Print }, "checkBox2");
            this.textBox2 = Row(groupBox1, 5, Properties.Resources.GlobalSettings_Copies, new TextBox(), "textBox2");
            this.button1 = Row(groupBox1, 6, Properties.Resources.GlobalSettings_Database_Folder, new Button { Text = Properties.Resources.AdvancedDatabaseTools_Folder, ForeColor = Color.Black, BackColor = SystemColors.ButtonFace }, "button1");
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.textBox3 = Row(groupBox1, 7, null, new TextBox(), "textBox3");
            this.groupBox4 = Group("groupBox4", Properties.Resources.GlobalSettings_Fit_Check, 15, 305, 5);
            this.textBox15 = Row(groupBox4, 0, Properties.Resources.GlobalSettings_APTime, new TextBox(), "textBox15");
            this.textBox16 = Row(groupBox4, 1, Properties.Resources.GlobalSettings_ASTime, new TextBox(), "textBox16");
            this.textBox17 = Row(groupBox4, 2, Properties.Resources.GlobalSettings_MPTime, new TextBox(), "textBox17");
            this.textBox18 = Row(groupBox4, 3, Properties.Resources.GlobalSettings_MSTime, new TextBox(), "textBox18");
            this.textBox19 = Row(groupBox4, 4, Properties.Resources.GlobalSettings_PassLevel, new TextBox(), "textBox19");
            this.groupBox2 = Group("groupBox2", Properties.Resources.GlobalSettings_Validation_Check, 475, 10, 6);
            this.textBox4 = Row(groupBox2, 0, Properties.Resources.GlobalSettings_Min_Particle, new TextBox(), "textBox4");
            this.textBox5 = Row(groupBox2, 1, Properties.Resources.GlobalSettings_Zero_Count, new TextBox(), "textBox5");
            this.textBox6 = Row(groupBox2, 2, Properties.Resources.GlobalSettings_Max_FF, new TextBox(), "textBox6");
            this.textBox7 = Row(groupBox2, 3, Properties.Resources.GlobalSettings_Min_Particle_N95, new TextBox(), "textBox7");
            this.textBox8 = Row(groupBox2, 4, Properties.Resources.GlobalSettings_Zero_Count_N95, new TextBox(), "textBox8");
            this.textBox9 = Row(groupBox2, 5, Properties.Resources.GlobalSettings_Max_FF_N95, new TextBox(), "textBox9");
            this.groupBox3 = Group("groupBox3", Properties.Resources.GlobalSettings_Generator, 475, 230, 6);
            this.checkBox3 = Row(groupBox3, 0, null, new CheckBox { Text = Properties.Resources.GlobalSettings_Use_Generator }, "checkBox3");
            this.textBox10 = Row(groupBox3, 1, Properties.Resources.GlobalSettings_Generator_ON, new TextBox(), "textBox10");
            this.textBox11 = Row(groupBox3, 2, Properties.Resources.GlobalSettings_Generator_OFF, new TextBox(), "textBox11");
            this.textBox12 = Row(groupBox3, 3, Properties.Resources.GlobalSettings_Generator_ON_N95, new TextBox(), "textBox12");
            this.textBox13 = Row(groupBox3, 4, Properties.Resources.GlobalSettings_Generator_OFF_N95, new TextBox(), "textBox13");
            this.textBox14 = Row(groupBox3, 5, Properties.Resources.GlobalSettings_Generator_IP, new TextBox(), "textBox14");
            // 
            // button2
            // 
            this.button2 = new System.Windows.Forms.Button();
            this.button2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.button2.Location = new System.Drawing.Point(600, 450);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(150, 50);
            this.button2.Text = Properties.Resources.GlobalSettings_SAVE;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button11
            // 
            this.button11 = new System.Windows.Forms.Button();
            this.button11.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button11.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.button11.Location = new System.Drawing.Point(770, 450);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(150, 50);
            this.button11.Text = Properties.Resources.ProtocolDataEdit_EXIT;
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // GlobalSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.MidnightBlue;
            this.ClientSize = new System.Drawing.Size(935, 520);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button11);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "GlobalSettings";
            this.Text = "GlobalSettings";
            this.Shown += new System.EventHandler(this.GlobalSettings_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GlobalSettings_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
