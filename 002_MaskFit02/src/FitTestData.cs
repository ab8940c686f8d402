using System;
using System.Windows.Forms;

namespace MaskFit02
{
    public class FitTestData : Form
    {
        /// <summary>
        /// Unit ch's bit in the unit bit patterns that CommUnit and CommServer send to.
        /// </summary>
        public static readonly int[] UnitBitPattern = { 1, 2, 4, 8 };

        public FitTestData(bool ShowConfirmScreenFlag)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Name = "FitTestData";
            Text = Properties.Resources.MenuMain_Fit_Test;
        }
    }
}
