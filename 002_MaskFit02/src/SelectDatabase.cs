using System;
using System.Windows.Forms;

namespace MaskFit02
{
    public class SelectDatabase : Form
    {

        public SelectDatabase()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Name = "SelectDatabase";
            Text = Properties.Resources.MenuMain_Select_Database;
        }
    }
}
