using System;
using System.Windows.Forms;

namespace MaskFit02
{
    public class AdvancedDatabaseTools : Form
    {

        public AdvancedDatabaseTools()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Name = "AdvancedDatabaseTools";
            Text = Properties.Resources.MenuMain_Toolbox;
        }
    }
}
