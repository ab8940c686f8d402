using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MaskFit02
{
    /// <summary>
    /// Reports: one tab per list PrintPmp.PrintPageDataCreate knows (0 people, 1 respirators,
    /// 2 protocols, 3 fit tests, 4 daily checks). The checked rows of the shown tab go to PrintPmp
    /// as indexes into Msr.DbClone, and PrintDoc1 previews or prints the pages.
    /// </summary>
    public class PrintData : Form
    {
        /// <summary>
        /// 0 until Shown starts. Closing, printing and exit all wait for 2, so nothing acts on
        /// half-filled lists.
        /// </summary>
        private int FormLoadCompleted = 0; // 1:画面表示処理中、2:初期化完了後

        public PrintData()
        {
            InitializeComponent();
        }

        #region コントロールイベント

        private void PrintData_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Refuses to close until Shown has filled every list.
            if (FormLoadCompleted < 2)
            {
                e.Cancel = true;
            }
        }

        private void PrintData_FormClosed(object sender, FormClosedEventArgs e)
        {
            PrintDoc1.DeInit();
        }

        private void PrintData_Shown(object sender, EventArgs e)
        {
            // Shown fills the lists only once, so a second call must not add the rows again.
            if (FormLoadCompleted > 0)
            {
                return;
            }
            FormLoadCompleted = 1;

            // 各コントロールの言語合わせ(印刷フォントSetteingFontもここで決まる)
            Msr.ChineseLangFontChkForm(this);

            // PrintPmp reads the records from DbClone, so the rows listed here are its indexes.
            Msr.DbClone = Msr.ObjectCopy(Msr.Db1);
            foreach (People_Datas p in Msr.DbClone.People_Data)
            {
                ListAdd(0, p.LastName, p.FirstName, p.IdNumber, p.Company);
            }
            foreach (Respirator_Datas r in Msr.DbClone.Respirator_Data)
            {
                ListAdd(1, r.Description, r.Manufacturer, r.Model, r.MaskStyle);
            }
            foreach (Protocol_Datas p in Msr.DbClone.Protocol_Data)
            {
                ListAdd(2, p.ProtocolName);
            }
            foreach (FitTest_Datas f in Msr.DbClone.FitTest_Data)
            {
                ListAdd(3, f.LastName, f.FirstName, f.IdNumber, Msr.MakeDateStrFromStr(f.TestDate), Msr.MakeDateStrFromStr(f.DueDate), f.ProtocolName);
            }
            foreach (Daily_Datas d in Msr.DbClone.Daily_Data)
            {
                ListAdd(4, d.SerialNumber, Msr.MakeDateStrFromStr(d.Date), d.Particle.ToString("F0"), d.Zero.ToString("F0"), d.MaximumFitFactor.ToString("F0"));
            }

            FormLoadCompleted = 2;
        }

        /// <summary>
        /// TabNo indexes ListViews, which InitializeComponent fills in tab order. A null field
        /// becomes an empty cell, so each row keeps one text per column.
        /// </summary>
        private void ListAdd(int TabNo, params string[] Items)
        {
            ListViews[TabNo].Items.Add(new ListViewItem(Array.ConvertAll(Items, s => s ?? "")));
        }

        /// <summary>
        /// プレビュー
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            PrintOut(true);
        }

        /// <summary>
        /// プリント
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            PrintOut(false);
        }

        private void button11_Click(object sender, EventArgs e)
        {
            if (FormLoadCompleted < 2)
            {
                return;
            }
            Close();
        }

        #endregion

        private void PrintOut(bool PreviewFlg)
        {
            if (FormLoadCompleted < 2)
            {
                return;
            }
            // The tab index is also the ListViews index and the list number PrintPageDataCreate
            // takes, because tabs and lists were added together in the same order.
            int TabNo = tabControl1.SelectedIndex;
            List<int> ItemList = new List<int>();
            // The rows were added in DbClone order and the lists are not sorted, so each checked
            // index is also the record's index in its DbClone list.
            foreach (int i in ListViews[TabNo].CheckedIndices)
            {
                ItemList.Add(i);
            }
            // PrintPmp's list paths read the first index before any end check.
            if (ItemList.Count == 0)
            {
                MessageBox.Show(Properties.Resources.PrintData_NoSelect, Properties.Resources.MenuMain_Reports,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The style is read by PrintPageDataCreate and, for the page direction, by PrintDoc1's
            // constructor, so it is set before both.
            Msr.PrintStyleKind = PrintStyleKindEnum.Normal;
            // The style buttons only count on their own tab. Other tabs, and radioButton1 on the
            // people tab, keep Normal.
            if (TabNo == 0 && radioButton2.Checked)
            {
                Msr.PrintStyleKind = PrintStyleKindEnum.Next_Due;
            }
            else if (TabNo == 0 && radioButton3.Checked)
            {
                Msr.PrintStyleKind = PrintStyleKindEnum.Past_Due;
            }
            else if (TabNo == 3)
            {
                Msr.PrintStyleKind = radioButton5.Checked ? PrintStyleKindEnum.Test_Card : PrintStyleKindEnum.Test_Report;
            }
            PrintPmp.PrintPageDataCreate(TabNo, ItemList, checkBox1.Checked);
            new PrintDoc1();

            // Cards go to the card printer, everything else to the report printer.
            int PrinterSele = Msr.PrintStyleKind == PrintStyleKindEnum.Test_Card ? 1 : 0;
            if (PreviewFlg)
            {
                // The form's WindowState is passed on to the preview.
                PrintDoc1.Preview(true, PrinterSele, WindowState);
            }
            else
            {
                PrintDoc1.Print(true, PrinterSele);
            }
        }

        private TabControl tabControl1;
        /// <summary>
        /// One list per tab, in the order of TabText: 0 people to 4 daily checks.
        /// </summary>
        private List<ListView> ListViews = new List<ListView>();
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton3;
        private RadioButton radioButton4;
        private RadioButton radioButton5;
        private CheckBox checkBox1;
        private Button button1;
        private Button button2;
        private Button button11;

        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button11 = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1: one page and one checked list per report, columns as printed
            // 
            string[] TabText = { Properties.Resources.MenuMain_People, Properties.Resources.MenuMain_Respirators,
                Properties.Resources.MenuMain_Protocols, Properties.Resources.MenuMain_Fit_Test, Properties.Resources.MenuMain_DaylyCheck };
            string[][] Clm = {
                new[] { Properties.Resources.PrintPmp_LAST_NAME, Properties.Resources.PrintPmp_FIRST_NAME, Properties.Resources.PrintPmp_ID_NUMBER, Properties.Resources.PrintPmp_COMPANY },
                new[] { Properties.Resources.PrintPmp_DESCRIPTION, Properties.Resources.PrintPmp_MANUFACTURER, Properties.Resources.PrintPmp_MODEL, Properties.Resources.PrintPmp_STYLE },
                new[] { Properties.Resources.PrintPmp_PROTOCOL_NAME },
                new[] { Properties.Resources.PrintPmp_LAST_NAME, Properties.Resources.PrintPmp_FIRST_NAME, Properties.Resources.PrintPmp_ID_NUMBER, Properties.Resources.PrintPmp_TEST_DATE, Properties.Resources.PrintPmp_DUE_DATE, Properties.Resources.PrintPmp_PROTOCOL },
                new[] { Properties.Resources.PrintPmp_SERIAL_NUMBER, Properties.Resources.PrintPmp_DATE, Properties.Resources.PrintPmp_PARTICLE, Properties.Resources.PrintPmp_ZERO, Properties.Resources.PrintPmp_MAX_FF } };
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size(732, 570);
            this.tabControl1.TabIndex = 0;
            for (int i = 0; i < TabText.Length; i++)
            {
                TabPage tp = new TabPage(TabText[i]);
                ListView lv = new ListView();
                lv.CheckBoxes = true;
                lv.FullRowSelect = true;
                lv.GridLines = true;
                lv.View = View.Details;
                lv.Location = new System.Drawing.Point(6, 6);
                lv.Name = "listView" + (i + 1);
                // The pages with a style choice leave room for it below the list.
                lv.Size = new System.Drawing.Size(712, (i == 0 || i == 3) ? 450 : 530);
                foreach (string s in Clm[i])
                {
                    lv.Columns.Add(s, 680 / Clm[i].Length);
                }
                tp.Controls.Add(lv);
                ListViews.Add(lv);
                this.tabControl1.TabPages.Add(tp);
            }
            // 
            // groupBox1: people report style
            // 
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButton3);
            this.groupBox1.Location = new System.Drawing.Point(6, 462);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(712, 70);
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = Properties.Resources.PrintData_Style;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(20, 28);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(200, 24);
            this.radioButton1.Text = Properties.Resources.PrintPmp_PEOPLE_REPORT;
            this.radioButton2.Location = new System.Drawing.Point(250, 28);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(200, 24);
            this.radioButton2.Text = Properties.Resources.PrintPmp_NEXT_DUE_REPORT;
            this.radioButton3.Location = new System.Drawing.Point(480, 28);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(200, 24);
            this.radioButton3.Text = Properties.Resources.PrintPmp_PAST_DUE_REPORT;
            this.tabControl1.TabPages[0].Controls.Add(this.groupBox1);
            // 
            // groupBox2: fit test report or cards, and one card per person and protocol
            // 
            this.groupBox2.Controls.Add(this.radioButton4);
            this.groupBox2.Controls.Add(this.radioButton5);
            this.groupBox2.Controls.Add(this.checkBox1);
            this.groupBox2.Location = new System.Drawing.Point(6, 462);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(712, 70);
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = Properties.Resources.PrintData_Style;
            this.radioButton4.Checked = true;
            this.radioButton4.Location = new System.Drawing.Point(20, 28);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(200, 24);
            this.radioButton4.Text = Properties.Resources.PrintPmp_FIT_TEST_REPORT;
            this.radioButton5.Location = new System.Drawing.Point(250, 28);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(200, 24);
            this.radioButton5.Text = Properties.Resources.PrintPmp_Respirator_Fit_Test_Card;
            this.checkBox1.Location = new System.Drawing.Point(480, 20);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(220, 40);
            this.checkBox1.Text = Properties.Resources.PrintData_GroupCards;
            this.tabControl1.TabPages[3].Controls.Add(this.groupBox2);
            // 
            // button1, button2, button11: preview, print, exit
            // 
            Button[] Btn = { this.button1, this.button2, this.button11 };
            string[] BtnText = { Properties.Resources.PrintData_PREVIEW, Properties.Resources.PrintData_PRINT, Properties.Resources.PrintData_EXIT };
            int[] BtnX = { 8, 140, 620 };
            for (int i = 0; i < Btn.Length; i++)
            {
                Btn[i].BackColor = System.Drawing.SystemColors.ButtonFace;
                Btn[i].Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
                Btn[i].Location = new System.Drawing.Point(BtnX[i], 590);
                Btn[i].Name = i < 2 ? "button" + (i + 1) : "button11";
                Btn[i].Size = new System.Drawing.Size(120, 50);
                Btn[i].TabIndex = i + 1;
                Btn[i].Text = BtnText[i];
                Btn[i].UseVisualStyleBackColor = false;
            }
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button2.Click += new System.EventHandler(this.button2_Click);
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // PrintData
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.MidnightBlue;
            this.ClientSize = new System.Drawing.Size(748, 650);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button11);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "PrintData";
            this.Text = Properties.Resources.MenuMain_Reports;
            this.Shown += new System.EventHandler(this.PrintData_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrintData_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PrintData_FormClosed);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
