using System;
using System.Windows.Forms;

namespace MaskFit02
{
    public class DeviceInfo : Form
    {

        public DeviceInfo()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Name = "DeviceInfo";
            Text = Properties.Resources.MenuMain_Version_Info;
        }
    }
}
