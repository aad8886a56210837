/*
 * Edits a job name in a dialog that starts from the current name, and rejects empty names or names
 * already in the JobName column of the shared jobs table. After the dialog closes, the caller
 * reads pressOK and JobName; pressOK stays false on Cancel or window close.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace CopyJoe
{
    /// <summary>
    /// New name for a job; jobs holds all jobs, for the check that names stay unique.
    /// </summary>
    public partial class Form_RenameJob : Form
    {
        private string oldName;
        private DataTable jobs;

        public Form_RenameJob(string jobName, DataTable jobs)
        {
            InitializeComponent();
            Text = Properties.Resources.tRename;
            oldName = jobName;
            this.jobs = jobs;
            txtJobName.Text = jobName;
        }

        /// <summary>
        /// Set only once validation passes, so it is the one signal that JobName was accepted.
        /// </summary>
        public bool pressOK { get; private set; }

        public string JobName { get { return txtJobName.Text; } }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string message = null;
            // Whitespace-only names fail, and an unchanged name skips the duplicate scan, so it
            // never counts against itself.
            if (string.IsNullOrWhiteSpace(JobName))
            {
                message = Properties.Resources.mesEmptyName;
            }
            else if (JobName != oldName && jobs.AsEnumerable().Any(r => r["JobName"].ToString() == JobName))
            {
                message = Properties.Resources.mesNameExists;
            }

            if (message != null)
            {
                MessageBoxEx.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            pressOK = true;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
