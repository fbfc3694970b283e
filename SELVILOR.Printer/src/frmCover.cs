/*
 * Hosts a browser control that loads a site when the form is constructed and swaps in a fixed HTML
 * snippet when the button is clicked.
 */
using System;
using System.Windows.Forms;

namespace SELVILOR.Printer
{
    public partial class frmCover : Form
    {
       
        public frmCover()
        {
            InitializeComponent();
            wb.Navigate("google.com");
        }

        private void button1_Click(object sender, EventArgs e)
        {
            wb.DocumentText = "<p>hi there</p>";
        }
    }
}
