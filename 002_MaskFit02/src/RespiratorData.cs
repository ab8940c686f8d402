using System;
using System.Windows.Forms;

namespace MaskFit02
{
    public class RespiratorData : Form
    {

        public RespiratorData()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Name = "RespiratorData";
            Text = Properties.Resources.MenuMain_Respirators;
        }
    }
}
