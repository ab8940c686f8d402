/*
 * Lets the user choose the serial link or the LAN, and for the LAN an adapter and a port number,
 * then saves the choice and restarts communication. Shown fills the adapter list from CommNic and
 * preselects the saved adapter and link kind. FormLoadCompleted keeps the handlers idle and blocks
 * closing until that setup ends. Saving checks the port and, for the LAN, that an adapter is
 * chosen. It then stops CommServer, stores the values in Msr.Setting, writes the settings file,
 * starts CommServer again and closes. The adapter and port boxes are enabled only while the LAN
 * button is checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MaskFit02
{
    /// <summary>
    /// Setup → Communication: the link to the units (USB serial or LAN), and for the LAN the PC's
    /// network adapter and the port its listener uses. Saving writes the settings file and restarts
    /// the link with the new choice.
    /// </summary>
    public class CommunicationSetup : Form
    {
        /// <summary>
        /// The link to the units. The serial link goes by several names in the code; they are
        /// one value.
        /// </summary>
        public enum EnumCommunicationKind
        {
            Serial_USB = 0,
            /// <summary>
            /// SerialPort and RS232C equal Serial_USB, so any of the three names matches a saved
            /// serial setting.
            /// </summary>
            SerialPort = Serial_USB,
            RS232C = Serial_USB,
            Lan = 1,
            /// <summary>
            /// This form never saves Bluetooth. Saving picks only Lan or Serial_USB, and any kind
            /// other than Lan shows as serial.
            /// </summary>
            Bluetooth = 2
        }

        private int FormLoadCompleted = 0;

        public CommunicationSetup()
        {
            InitializeComponent();
        }

        private void CommunicationSetup_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (FormLoadCompleted < 2)
            {
                e.Cancel = true;
            }
        }

        private void CommunicationSetup_Shown(object sender, EventArgs e)
        {
            if (FormLoadCompleted > 0)
            {
                return;
            }
            FormLoadCompleted = 1;

            Msr.ChineseLangFontChkForm(this);
            Msr.SoftwareTitleDisp(this);

            // The adapters that are up now; the saved one is selected when it is among them.
            int i = CommNic.SearchCurrentNetworkAdapter();
            foreach (CommNic.NicAdapterClass nic in CommNic.NicAdapters)
            {
                comboBox1.Items.Add(nic.Name + " [" + nic.IPaddress + "]");
            }
            // i must be a valid index or -1. With -1 nothing is selected, and a LAN save then
            // shows the adapter error.
            comboBox1.SelectedIndex = i;
            textBox1.Text = Msr.Setting.CurrentIP_PortNo.ToString();
            radioButton2.Checked = Msr.Setting.CommunicationKind == EnumCommunicationKind.Lan;
            // Checking the buttons while FormLoadCompleted is 1 raises CheckedChanged, which
            // returns early, so the next line enables the groups instead.
            radioButton1.Checked = !radioButton2.Checked;
            groupBox2.Enabled = groupBox3.Enabled = radioButton2.Checked;

            FormLoadCompleted = 2;
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (FormLoadCompleted < 2)
            {
                return;
            }
            groupBox2.Enabled = groupBox3.Enabled = radioButton2.Checked;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (FormLoadCompleted < 2)
            {
                return;
            }
            EnumCommunicationKind kind = radioButton2.Checked ? EnumCommunicationKind.Lan : EnumCommunicationKind.Serial_USB;
            int port;
            // TryParse rejects empty text. The range check rejects 0, and also 70000, which fits
            // the five-character limit but is above 65535.
            if (!int.TryParse(textBox1.Text, out port) || port < 1 || port > 65535)
            {
                MessageBox.Show(Properties.Resources.CommunicationSetup_PortError, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // An adapter is required only for the LAN. With the serial link an empty adapter list
            // is accepted.
            if (kind == EnumCommunicationKind.Lan && comboBox1.SelectedIndex < 0)
            {
                MessageBox.Show(Properties.Resources.CommunicationSetup_AdapterError, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The running link is closed under the old kind, then opened again under the new one.
            Cursor = Cursors.WaitCursor;
            CommServer.Exit();
            Msr.Setting.CommunicationKind = kind;
            Msr.Setting.CurrentIP_PortNo = port;
            // With no selection, the adapter name saved earlier is kept.
            if (comboBox1.SelectedIndex >= 0)
            {
                Msr.Setting.Current_NicAdapterName = CommNic.NicAdapters[comboBox1.SelectedIndex].Name;
            }
            Settings.FileWrite(Msr.SettingFullPassFileName);
            // Init starts the link again from the updated Msr.Setting values.
            CommServer.Init(false);
            Cursor = Cursors.Default;
            Close();
        }

        private void button11_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace is let through so digits can be deleted; every other non-digit key is
            // dropped.
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != '\b')
            {
                e.Handled = true;
            }
        }

        #region Windows フォーム デザイナーで生成されたコード

        private GroupBox groupBox1;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private GroupBox groupBox2;
        private ComboBox comboBox1;
        private GroupBox groupBox3;
        private TextBox textBox1;
        private Button button1;
        private Button button11;

        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.groupBox2 = new GroupBox();
            this.comboBox1 = new ComboBox();
            this.groupBox3 = new GroupBox();
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.button11 = new Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            Font font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.ForeColor = Color.White;
            this.groupBox1.Location = new Point(20, 20);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(420, 60);
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = Properties.Resources.CommunicationSetup_Kind;
            // 
            // radioButton1
            // 
            this.radioButton1.Location = new Point(20, 24);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new Size(180, 24);
            this.radioButton1.Text = Properties.Resources.CommunicationSetup_Serial;
            this.radioButton1.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.Location = new Point(220, 24);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new Size(180, 24);
            this.radioButton2.Text = Properties.Resources.CommunicationSetup_Lan;
            this.radioButton2.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.comboBox1);
            this.groupBox2.ForeColor = Color.White;
            this.groupBox2.Location = new Point(20, 95);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(420, 60);
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = Properties.Resources.CommunicationSetup_Adapter;
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new Point(20, 24);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(380, 24);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBox1);
            this.groupBox3.ForeColor = Color.White;
            this.groupBox3.Location = new Point(20, 170);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(200, 60);
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = Properties.Resources.CommunicationSetup_PortNo;
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(20, 24);
            this.textBox1.MaxLength = 5;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(160, 24);
            this.textBox1.TextAlign = HorizontalAlignment.Right;
            this.textBox1.KeyPress += new KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // button1
            // 
            this.button1.BackColor = SystemColors.ButtonFace;
            this.button1.Font = font;
            this.button1.Location = new Point(190, 250);
            this.button1.Name = "button1";
            this.button1.Size = new Size(120, 50);
            this.button1.Text = Properties.Resources.CommunicationSetup_SAVE;
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button11
            // 
            this.button11.BackColor = SystemColors.ButtonFace;
            this.button11.Font = font;
            this.button11.Location = new Point(320, 250);
            this.button11.Name = "button11";
            this.button11.Size = new Size(120, 50);
            this.button11.Text = Properties.Resources.RealTimeData_EXIT;
            this.button11.UseVisualStyleBackColor = false;
            this.button11.Click += new EventHandler(this.button11_Click);
            // 
            // CommunicationSetup
            // 
            this.BackColor = Color.MidnightBlue;
            this.ClientSize = new Size(460, 320);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button11);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "CommunicationSetup";
            this.Text = Properties.Resources.MenuMain_Communication_Setup;
            this.Icon = Properties.Resources.AcuuFit9000;
            this.FormClosing += new FormClosingEventHandler(this.CommunicationSetup_FormClosing);
            this.Shown += new EventHandler(this.CommunicationSetup_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
