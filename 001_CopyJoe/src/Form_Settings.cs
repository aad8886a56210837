using System;
using System.Windows.Forms;

namespace CopyJoe
{
    /// <summary>
    /// Program settings: the number of worker threads of the dispatcher.
    /// </summary>
    public partial class Form_Settings : Form
    {
        private int maxThreads;

        public Form_Settings()
        {
            InitializeComponent();
            Text = Properties.Resources.tSettings;
        }

        // Cancel keeps the value that was given.
        public int MaxThreads
        {
            get { return maxThreads; }
            set
            {
                maxThreads = value;
                numMaxThreads.Value = Math.Min(Math.Max(value, numMaxThreads.Minimum), numMaxThreads.Maximum);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            maxThreads = (int)numMaxThreads.Value;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
