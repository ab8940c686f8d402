using System;
using System.Windows.Forms;

namespace MaskFit02
{
    public class GlobalSettings : Form
    {

        public GlobalSettings()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Name = "GlobalSettings";
            Text = Properties.Resources.MenuMain_Settings;
        }
    }
}
