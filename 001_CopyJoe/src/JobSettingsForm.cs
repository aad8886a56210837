/*
 * Fills a job-settings dialog either with defaults or with a job's row, exposes each control's
 * current value through properties, and validates the name before closing. The constructor adds
 * the combo items first, because their order fixes the index meaning: sort is date, name, none;
 * monitoring is schedule, events, block; repeat is once, daily, weekly. Row values go through
 * SetNumber and SetDate, which clamp them to what the controls accept. After the dialog closes,
 * the caller checks IsOKPressed and reads the properties, which reflect the controls rather than
 * the row.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace CopyJoe
{
    /// <summary>
    /// The settings of one job. row is null for a new job, otherwise a detached copy of the job whose
    /// values fill the controls; jobs holds all jobs, for the check that names stay unique.
    /// </summary>
    public partial class JobSettingsForm : Form
    {
        private DataRow row;
        private DataTable jobs;

        public JobSettingsForm(DataRow row, string title, DataTable jobs)
        {
            InitializeComponent();
            this.row = row;
            this.jobs = jobs;
            Text = title;
            // The items must exist before any SelectedIndex is set below; otherwise that setter
            // throws ArgumentOutOfRangeException.
            cmbKindOfSort.Items.AddRange(new object[] { Properties.Resources.SortByDate, Properties.Resources.SortByName, Properties.Resources.SortNone });
            cmbMonitoringMethod.Items.AddRange(new object[] { Properties.Resources.MonSchedule, Properties.Resources.MonEvents, Properties.Resources.MonBlock });
            cmbRepeat.Items.AddRange(new object[] { Properties.Resources.Once, Properties.Resources.Daily, Properties.Resources.Weekly });

            if (row == null)
            {
                // Defaults of a new job
                numCounter.Value = 1;
                numMaxAttempts.Value = MainForm.constMaxAttempts;
                numWaitingTime.Value = MainForm.constWaitingTime;
                numBlockSize.Value = 1000;
                // Index 2 is the third item added above, the unsorted option.
                cmbKindOfSort.SelectedIndex = 2;
                cmbMonitoringMethod.SelectedIndex = 0;
                cmbRepeat.SelectedIndex = 0;
                txtFilter.Text = "*.*";
                rbScanInterval.Checked = true;
                numTimeInterval.Value = 1;
                // With all four pickers unchecked, every Is…Select property returns false for a
                // new job.
                dtpCreatedFrom.Checked = dtpCreatedTo.Checked = dtpModifiedFrom.Checked = dtpModifiedTo.Checked = false;
                return;
            }

            txtJobName.Text = row["JobName"].ToString();
            txtInputFolder.Text = row["PathToInputFolder"].ToString();
            // These casts need non-null booleans in the row; a DBNull value throws
            // InvalidCastException.
            chkKeepSubfolderStructure.Checked = (bool)row["KeepSubfolderStructure"];
            chkDeleteFolderStructure.Checked = (bool)row["DeleteFolderStructure"];
            txtOutputFolder.Text = row["PathToOutputFolder"].ToString();
            txtErrorsFolder.Text = row["PathToErrorsFolder"].ToString();
            chkParseSubfolders.Checked = (bool)row["ParseSubfolders"];
            chkUseFilter.Checked = (bool)row["UseFilter"];
            txtFilter.Text = row["Filter"].ToString();
            // Clamping keeps a stored value outside 0..2 selectable: 5 becomes 2 and -1 becomes 0.
            cmbKindOfSort.SelectedIndex = Math.Min(Math.Max((int)row["KindOfSort"], 0), 2);
            chkAscending.Checked = (bool)row["Ascending"];
            chkUseTemplate.Checked = (bool)row["UseTemplateForTheFileName"];
            txtTemplate.Text = row["TemplateForTheFileName"].ToString();
            SetNumber(numCounter, row["Counter"]);
            chkUseArchiveFolder.Checked = (bool)row["UseArchiveFolder"];
            txtArchiveFolder.Text = row["PathToArchiveFolder"].ToString();
            chkKeepSubfolderStructureForArchive.Checked = (bool)row["KeepSubfolderStructureForArchive"];
            cmbMonitoringMethod.SelectedIndex = Math.Min(Math.Max((int)row["MonitoringMethod"], 0), 2);
            SetNumber(numDelaySeconds, row["DelaySeconds"]);
            SetNumber(numBlockSize, row["BlockSize"]);
            // Both buttons are set explicitly, because unchecking one radio button does not check
            // its partner.
            rbScanInterval.Checked = (bool)row["ScanInterval"];
            rbScanDate.Checked = !rbScanInterval.Checked;
            SetNumber(numTimeInterval, row["TimeInterval"]);
            // The scan date is always marked selected, whatever the row holds.
            SetDate(dtpScanDate, row["ScanDate"], true);
            // IsDaily wins if both flags are true; with neither set, the repeat is once (index 0).
            cmbRepeat.SelectedIndex = (bool)row["IsDaily"] ? 1 : (bool)row["IsWeekly"] ? 2 : 0;
            SetDate(dtpCreatedFrom, row["CreatedFrom"], (bool)row["SelectCreatedFrom"]);
            SetDate(dtpCreatedTo, row["CreatedTo"], (bool)row["SelectCreatedTo"]);
            SetDate(dtpModifiedFrom, row["ModifiedFrom"], (bool)row["SelectModifiedFrom"]);
            SetDate(dtpModifiedTo, row["ModifiedTo"], (bool)row["SelectModifiedTo"]);
            SetNumber(numMaxAttempts, row["MaxAttempts"]);
            SetNumber(numWaitingTime, row["WaitingTime"]);
        }

        /// <summary>
        /// Set for a new or copied job; then no other job may have its name.
        /// </summary>
        public int NewID { get; set; }

        public bool IsOKPressed { get; private set; }

        /// <summary>
        /// This is the only property with a setter, so the caller can replace the name before
        /// showing the form.
        /// </summary>
        public string JobName { get { return txtJobName.Text; } set { txtJobName.Text = value; } }
        public string PathToInputFolder { get { return txtInputFolder.Text; } }
        public bool KeepSubfolderStructure { get { return chkKeepSubfolderStructure.Checked; } }
        public bool DeleteFolderStructure { get { return chkDeleteFolderStructure.Checked; } }
        public string PathToOutputFolder { get { return txtOutputFolder.Text; } }
        public string PathToErrorsFolder { get { return txtErrorsFolder.Text; } }
        public bool ParseSubfolders { get { return chkParseSubfolders.Checked; } }
        public bool UseFilter { get { return chkUseFilter.Checked; } }
        public string Filter { get { return txtFilter.Text; } }
        // 0 date, 1 name, 2 none
        public int KindOfSort { get { return cmbKindOfSort.SelectedIndex; } }
        public bool Ascending { get { return chkAscending.Checked; } }
        public bool UseTemplateForTheFileName { get { return chkUseTemplate.Checked; } }
        public string TemplateForTheFileName { get { return txtTemplate.Text; } }
        /// <summary>
        /// The decimal-to-int cast drops any fractional part.
        /// </summary>
        public int Counter { get { return (int)numCounter.Value; } }
        public bool UseArchiveFolder { get { return chkUseArchiveFolder.Checked; } }
        public string PathToArchiveFolder { get { return txtArchiveFolder.Text; } }
        public bool KeepSubfolderStructureForArchive { get { return chkKeepSubfolderStructureForArchive.Checked; } }
        // 0 schedule, 1 file events, 2 block scanning
        public int MonitoringMethod { get { return cmbMonitoringMethod.SelectedIndex; } }
        public int DelaySeconds { get { return (int)numDelaySeconds.Value; } }
        public int BlockSize { get { return (int)numBlockSize.Value; } }
        public bool ScanInterval { get { return rbScanInterval.Checked; } }
        public int TimeInterval { get { return (int)numTimeInterval.Value; } }
        public DateTime ScanDate { get { return dtpScanDate.Value; } }
        /// <summary>
        /// Both flags come from one combo box, so at most one of IsDaily and IsWeekly is true.
        /// </summary>
        public bool IsDaily { get { return cmbRepeat.SelectedIndex == 1; } }
        public bool IsWeekly { get { return cmbRepeat.SelectedIndex == 2; } }
        public DateTime CreatedFrom { get { return dtpCreatedFrom.Value; } }
        /// <summary>
        /// The date values are returned even when their picker is unchecked; these flags tell
        /// whether each bound applies.
        /// </summary>
        public bool IsCreatedFromSelect { get { return dtpCreatedFrom.Checked; } }
        public DateTime CreatedTo { get { return dtpCreatedTo.Value; } }
        public bool IsCreatedToSelect { get { return dtpCreatedTo.Checked; } }
        public DateTime ModifiedFrom { get { return dtpModifiedFrom.Value; } }
        public bool IsModifiedFromSelect { get { return dtpModifiedFrom.Checked; } }
        public DateTime ModifiedTo { get { return dtpModifiedTo.Value; } }
        public bool IsModifiedToSelect { get { return dtpModifiedTo.Checked; } }
        public int MaxAttempts { get { return (int)numMaxAttempts.Value; } }
        public int WaitingTime { get { return (int)numWaitingTime.Value; } }

        /// <summary>
        /// The value is clamped between Minimum and Maximum so the Value setter cannot throw; with
        /// Maximum 999, a stored 5000 becomes 999. Convert.ToDecimal throws on DBNull and returns 0
        /// for null.
        /// </summary>
        private void SetNumber(NumericUpDown number, object value)
        {
            number.Value = Math.Min(Math.Max(Convert.ToDecimal(value), number.Minimum), number.Maximum);
        }

        /// <summary>
        /// A non-DateTime value such as DBNull is first replaced by now, then the range check
        /// catches dates outside MinDate..MaxDate. The check state is applied after the value.
        /// </summary>
        private void SetDate(DateTimePicker picker, object value, bool selected)
        {
            // A date the picker cannot show (such as an unreadable one) is replaced by now.
            DateTime date = value is DateTime ? (DateTime)value : DateTime.Now;
            picker.Value = date < picker.MinDate || date > picker.MaxDate ? DateTime.Now : date;
            picker.Checked = selected;
        }

        private void btnFolder_Click(object sender, EventArgs e)
        {
            // One handler serves every browse button; each button's Tag must hold the TextBox it
            // fills, or the cast throws.
            TextBox box = (TextBox)((Button)sender).Tag;
            string path = new OpenDialog().OpenFolderDialog(box.Text);
            // A null path leaves the box unchanged.
            if (path != null)
            {
                box.Text = path;
            }
        }

        /// <summary>
        /// The name is checked first for being blank or whitespace, then for uniqueness using
        /// exact, case-sensitive string equality, so "Job" and "job" can coexist. When editing (row
        /// set, NewID 0), the job's own ID is excluded. For a new or copied job the excluded ID is
        /// null, so every row with the same name counts as a clash.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // When editing, the job's own row does not count as another job with that name.
            string ownID = row != null && NewID == 0 ? row["ID"].ToString() : null;
            string message = null;
            if (string.IsNullOrWhiteSpace(JobName))
            {
                message = Properties.Resources.mesEmptyName;
            }
            else if (jobs.AsEnumerable().Any(r => r["JobName"].ToString() == JobName && r["ID"].ToString() != ownID))
            {
                message = Properties.Resources.mesNameExists;
            }

            // On failure the form stays open and IsOKPressed stays false.
            if (message != null)
            {
                MessageBoxEx.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // The flag is set before Close, so the caller sees it once the dialog returns.
            IsOKPressed = true;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel, like closing the window any other way, leaves IsOKPressed false.
            Close();
        }
    }
}
