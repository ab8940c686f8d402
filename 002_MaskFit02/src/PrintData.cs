using System;
using System.Windows.Forms;

namespace MaskFit02
{
    public class PrintData : Form
    {

        public PrintData()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Name = "PrintData";
            Text = Properties.Resources.MenuMain_Reports;
        }
    }
}
