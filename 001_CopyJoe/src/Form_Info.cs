/*
 * Shows a fixed dialog with the product name and version; Close, also bound to Enter and Escape,
 * ends it.
 */
using System;
using System.Windows.Forms;

namespace CopyJoe
{
    /// <summary>
    /// The program's name and version.
    /// </summary>
    public partial class Form_Info : Form
    {
        public Form_Info()
        {
            InitializeComponent();
            Text = Properties.Resources.tInfo;
            // The version is read from this form's assembly metadata.
            lblProduct.Text = Application.ProductName + " " + GetType().Assembly.GetName().Version;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
