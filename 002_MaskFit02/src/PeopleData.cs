using System;
using System.Windows.Forms;

namespace MaskFit02
{
    public class PeopleData : Form
    {

        public PeopleData()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Name = "PeopleData";
            Text = Properties.Resources.MenuMain_People;
        }
    }
}
