using System;
using System.Windows.Forms;

namespace MaskFit02
{
    public class ProtocolData : Form
    {

        public ProtocolData()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Name = "ProtocolData";
            Text = Properties.Resources.MenuMain_Protocols;
        }
    }
}
