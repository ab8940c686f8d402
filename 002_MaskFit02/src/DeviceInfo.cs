/*
 * Shows the software title and assembly version, and a grid with one column per unit giving
 * connection state, port and serial number from CommServer.UnitInfo. Shown builds the four columns
 * and three rows once, fills the grid, clears the current cell and starts a one-second timer. Each
 * tick calls UnitInfoDisp again. FormLoadCompleted blocks closing and keeps UnitInfoDisp idle
 * until setup ends.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MaskFit02
{
    /// <summary>
    /// Setup → Version Info: the software's title and version, and for each unit whether it is
    /// connected, its port and its serial number, refreshed every second.
    /// </summary>
    public class DeviceInfo : Form
    {
        private int FormLoadCompleted = 0;

        public DeviceInfo()
        {
            InitializeComponent();
        }

        private void DeviceInfo_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (FormLoadCompleted < 2)
            {
                e.Cancel = true;
                return;
            }
            // The timer is stopped only when the close goes ahead; a close cancelled during setup
            // leaves it as it is.
            timer1.Stop();
        }

        private void DeviceInfo_Shown(object sender, EventArgs e)
        {
            if (FormLoadCompleted > 0)
            {
                return;
            }
            FormLoadCompleted = 1;

            Msr.ChineseLangFontChkForm(this);
            Msr.SoftwareTitleDisp(this);
            label1.Text = Properties.Resources._Common_Software_Title_String;
            label2.Text = Properties.Resources.DeviceInfo_Version + " " + typeof(DeviceInfo).Assembly.GetName().Version;

            // Exactly four columns are added here, while UnitInfoDisp loops up to ENUM_MAX, so
            // that value must not be more than 4.
            string[] units = { Properties.Resources.RealTimeData_ListItemLaw1, Properties.Resources.RealTimeData_ListItemLaw2, Properties.Resources.RealTimeData_ListItemLaw3, Properties.Resources.RealTimeData_ListItemLaw4 };
            foreach (string s in units)
            {
                dataGridView1.Columns.Add(s, s);
            }
            dataGridView1.RowCount = 3;
            dataGridView1.Rows[0].HeaderCell.Value = Properties.Resources.RealTimeData_ListItemClm_Communication1;
            dataGridView1.Rows[1].HeaderCell.Value = Properties.Resources.RealTimeData_ListItemClm_Communication2;
            dataGridView1.Rows[2].HeaderCell.Value = Properties.Resources.RealTimeData_ListItemClm_Communication3;

            FormLoadCompleted = 2;
            UnitInfoDisp();
            // Clearing the current cell removes the default selection from the first cell, so no
            // value appears highlighted.
            dataGridView1.CurrentCell = null;
            timer1.Start();
        }

        /// <summary>
        /// One column a unit: connected or not, then its port and serial number while connected.
        /// </summary>
        private void UnitInfoDisp()
        {
            if (FormLoadCompleted < 2)
            {
                return;
            }
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                CommServer.ClientInfoClass u = CommServer.UnitInfo[ch];
                bool on = u.Connect && u.SoftConnect;
                dataGridView1[ch, 0].Value = on ? Properties.Resources.DeviceInfo_Connected : Properties.Resources.DeviceInfo_NotConnected;
                // These cells are blanked while a unit is disconnected, so a unit that drops off
                // shows no old port or serial number.
                dataGridView1[ch, 1].Value = on ? u.PortName : "";
                dataGridView1[ch, 2].Value = on ? u.SerialName : "";
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            UnitInfoDisp();
        }

        private void button11_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// This container holds timer1, so Dispose below disposes the timer along with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private DataGridView dataGridView1;
        private Button button11;
        private Timer timer1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new Label();
            this.label2 = new Label();
            this.dataGridView1 = new DataGridView();
            this.button11 = new Button();
            this.timer1 = new Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new Font("MS UI Gothic", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(20, 16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(740, 28);
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.label2.ForeColor = Color.White;
            this.label2.Location = new Point(20, 50);
            this.label2.Name = "label2";
            this.label2.Size = new Size(740, 24);
            this.label2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.Location = new Point(20, 90);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersWidth = 160;
            this.dataGridView1.ScrollBars = ScrollBars.None;
            this.dataGridView1.Size = new Size(740, 100);
            // 
            // button11
            // 
            this.button11.BackColor = SystemColors.ButtonFace;
            this.button11.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.button11.Location = new Point(640, 210);
            this.button11.Name = "button11";
            this.button11.Size = new Size(120, 50);
            this.button11.Text = Properties.Resources.RealTimeData_EXIT;
            this.button11.UseVisualStyleBackColor = false;
            this.button11.Click += new EventHandler(this.button11_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // DeviceInfo
            // 
            this.BackColor = Color.MidnightBlue;
            this.ClientSize = new Size(780, 280);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.button11);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "DeviceInfo";
            this.Text = Properties.Resources.MenuMain_Version_Info;
            this.Icon = Properties.Resources.AcuuFit9000;
            this.FormClosing += new FormClosingEventHandler(this.DeviceInfo_FormClosing);
            this.Shown += new EventHandler(this.DeviceInfo_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
