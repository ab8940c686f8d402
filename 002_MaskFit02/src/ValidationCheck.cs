using System;
using System.Windows.Forms;

namespace MaskFit02
{
    public class ValidationCheck : Form
    {

        public ValidationCheck()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Name = "ValidationCheck";
            Text = Properties.Resources.MenuMain_Validation_Check;
        }
    }
}
