/*
 * Shows a read-only grid with one column per unit and three rows: connection state, port and
 * serial number, read from CommServer.UnitInfo. Shown sets the grid's size and headers once, fills
 * the grid at once, and starts a one-second timer whose ticks fill it again. Ticks that arrive
 * before setup ends do nothing. A unit counts as connected only when both Connect and SoftConnect
 * are true; otherwise its port and serial cells are left blank.
 */
using System;
using System.Windows.Forms;

namespace MaskFit02
{
    /// <summary>
    /// Shows the units' connection state (CommServer.UnitInfo): per unit whether it is connected to
    /// the PC, its port and its serial number, refreshed every second while the window is open.
    /// </summary>
    public class CommunicationChk : Form
    {
        private int FormLoadCompleted = 0;
        private DataGridView dataGridView1;
        private Timer timer1;

        public CommunicationChk()
        {
            InitializeComponent();
        }

        private void CommunicationChk_Shown(object sender, EventArgs e)
        {
            if (FormLoadCompleted > 0)
            {
                return;
            }
            FormLoadCompleted = 1;
            this.Icon = Properties.Resources.AcuuFit9000;
            // Headers are set for columns 0 to 3 only, so ENUM_MAX must be at least 4 or
            // Columns[3] throws.
            dataGridView1.ColumnCount = (int)UnitEnum.ENUM_MAX;
            dataGridView1.Columns[0].HeaderText = Properties.Resources.RealTimeData_ListItemLaw1;
            dataGridView1.Columns[1].HeaderText = Properties.Resources.RealTimeData_ListItemLaw2;
            dataGridView1.Columns[2].HeaderText = Properties.Resources.RealTimeData_ListItemLaw3;
            dataGridView1.Columns[3].HeaderText = Properties.Resources.RealTimeData_ListItemLaw4;
            dataGridView1.RowCount = 3;
            dataGridView1.Rows[0].HeaderCell.Value = Properties.Resources.RealTimeData_ListItemClm_Communication1;
            dataGridView1.Rows[1].HeaderCell.Value = Properties.Resources.RealTimeData_ListItemClm_Communication2;
            dataGridView1.Rows[2].HeaderCell.Value = Properties.Resources.RealTimeData_ListItemClm_Communication3;
            FormLoadCompleted = 2;
            // The grid is filled once here so it shows data before the timer's first tick a second
            // later.
            timer1_Tick(this, EventArgs.Empty);
            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            if (FormLoadCompleted < 2)
            {
                return;
            }
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                CommServer.ClientInfoClass unit = CommServer.UnitInfo[ch];
                bool connected = unit.Connect && unit.SoftConnect;
                dataGridView1[ch, 0].Value = connected ? Properties.Resources._Common_Connected_to_PC : Properties.Resources.DeviceInfo_NotConnected;
                // The cells are cleared rather than kept, so a unit that drops off shows no old
                // port or serial number.
                dataGridView1[ch, 1].Value = connected ? unit.PortName : "";
                dataGridView1[ch, 2].Value = connected ? unit.SerialName : "";
            }
        }

        /// <summary>
        /// Builds the grid and timer in code. The timer is disposed in FormClosed, which ends the
        /// ticks.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView1 = new DataGridView();
            this.timer1 = new Timer();
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.RowHeadersWidth = 130;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.ClientSize = new System.Drawing.Size(640, 88);
            this.Controls.Add(this.dataGridView1);
            this.Name = "CommunicationChk";
            this.Text = Properties.Resources.CommunicationChk_Title;
            this.Shown += new EventHandler(this.CommunicationChk_Shown);
            this.FormClosed += (s, e) => timer1.Dispose();
        }
    }
}
