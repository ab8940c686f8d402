using System;
using System.Windows.Forms;

namespace MaskFit02
{
    public class CommunicationChk : Form
    {

        public CommunicationChk()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Name = "CommunicationChk";
            Text = Properties.Resources.MenuMain_Communication_Setup;
        }
    }
}
