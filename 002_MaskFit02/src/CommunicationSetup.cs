using System;
using System.Windows.Forms;

namespace MaskFit02
{
    public class CommunicationSetup : Form
    {
        /// <summary>
        /// The link to the units. The serial link goes by several names in the code; they are
        /// one value.
        /// </summary>
        public enum EnumCommunicationKind
        {
            Serial_USB = 0,
            SerialPort = Serial_USB,
            RS232C = Serial_USB,
            Lan = 1,
            Bluetooth = 2
        }

        public CommunicationSetup()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Name = "CommunicationSetup";
            Text = Properties.Resources.MenuMain_Communication_Setup;
        }
    }
}
