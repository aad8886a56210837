/*
 * Keeps a list of folder jobs in the in-memory table dtJobs, which is shown in a four-column grid,
 * and runs the checked jobs through background threads. The constructor reads the jobs and a
 * settings dictionary from the shared XML file. New, Copy, Edit and Rename open dialogs on copies
 * of the table and then write the dialog's values into dtJobs, found by ID. Start checks that
 * checked input folders do not overlap, saves the file, configures the Jobs dispatcher and starts
 * three threads: a once-per-second scheduler for MonitoringMethod 0, a launcher giving each other
 * checked job its own watcher thread, and the folder collector. These threads share dtJobs and the
 * ShouldStop flag, which Stop and closing set before stopping the dispatcher and copying its
 * counters back into the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using JobsDispatcher;
using GarbageCollection.Folder;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Win32;
using ProcessingFramework;

namespace CopyJoe
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// GetFocus from user32 returns the handle of the window that has keyboard focus for the
        /// calling thread, or zero when there is none. GetFocusControl maps that handle to a
        /// WinForms control.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true)]
        internal static extern IntPtr GetFocus();

        /// <summary>
        /// Dispatcher that receives due rows and single files through CreateJobs from the
        /// monitoring threads. Its per-job-name counters are copied into the Counter column by
        /// UpdateCounter. It is started in StartTheProgram and stopped by Stop and by closing.
        /// </summary>
        Dispatcher Jobs = new Dispatcher();
        /// <summary>
        /// Folder collector that receives lists of input folders through CreateJobs from GCFolder
        /// and ProcessEventFunction. StartGC resets it and sets its thread count on every start,
        /// and Stop and closing stop it.
        /// </summary>
        GarbageCollection.Folder.GCFolder GCF = new GarbageCollection.Folder.GCFolder();
        /// <summary>
        /// Sits between dtJobs and the grid. Because dtJobs is replaced by DeleteJob and ReadXML,
        /// DataTableToBindingSource reassigns its DataSource after each such change so that the
        /// grid follows the current table.
        /// </summary>
        BindingSource BindingSource_Folders = new BindingSource();

        // Constants
        const string AppName = "CopyJoe";
        internal const int constMaxAttempts = 5;
        /// <summary>
        /// A new job's waiting time. It is also the retry limit in DataTableToBindingSource: with a
        /// 500 ms pause per failure it allows up to 11 attempts, about 5.5 seconds in all.
        /// </summary>
        internal const int constWaitingTime = 10;

        // Path of setting: C:\ProgramData\CopyJoe\CopyJoe.xml on Windows, the same file as the service's
        static readonly string pathSettings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CopyJoe", "CopyJoe.xml");

        // Store in memory
        public DataTable dtJobs = new DataTable("dtJobs");
        /// <summary>
        /// Copy of dtJobs with an extra InWorking column, rebuilt by MonitoringFolderEventsOrBlock
        /// on every start. GetMonitoringFolder hands out its rows one per watcher thread by setting
        /// InWorking, so no row is claimed twice.
        /// </summary>
        public DataTable dtJobsTemp = new DataTable("dtJobsTemp");

        // Settings
        private Dictionary<string, string> DictionarySetting = new Dictionary<string, string>();

        /// <summary>
        /// Shared stop flag read by MonitoringFolderTime, by every ProcessEventFunction loop and by
        /// UpdateInformationNextScan. Only StartTheProgram sets it false. The constructor and Stop
        /// set it true before calling UpdateInformationNextScan, so that call makes one pass and
        /// returns.
        /// </summary>
        bool ShouldStop = false;

        /// <summary>
        /// Thread running MonitoringFolderTime; StartTheProgram replaces it on each start.
        /// </summary>
        Thread collectFoldersThread = null;
        /// <summary>
        /// Thread running MonitoringFolderEventsOrBlock; StartTheProgram replaces it on each start.
        /// </summary>
        Thread collectFoldersThreadEventFunc = null;

        /// <summary>
        /// Thread running StartGC; StartTheProgram replaces it on each start.
        /// </summary>
        Thread ThreadGC = null;

        /// <summary>
        /// Set to false once a start succeeds and back to true by Stop.
        /// </summary>
        bool _AccessToEdit = true;
        public bool AccessToEdit { set { _AccessToEdit = value; } get { return _AccessToEdit; } }

        // settings
        public bool StartProgram
        {
            // Reads the StartProgram entry of the settings dictionary. A missing or unparsable
            // entry gives false. A successful start sets it to true and Stop sets it to false.
            // Closing does not change it, so a job set closed while running is started again by
            // Form1_Load at the next launch, once WriteToXML has saved the dictionary.
            get
            {
                bool sp = false;
                if (DictionarySetting.ContainsKey("StartProgram"))
                {
                    bool.TryParse(DictionarySetting["StartProgram"], out sp);
                }
                return sp;
            }
            set { DictionarySetting["StartProgram"] = value.ToString(); }
        }

        // Maximum number of threads
        public int MaxThreads
        {
            // Falls back to 5 in three cases: the key is missing, the text fails to parse
            // (TryParse then leaves i at 0), or the number is zero or negative. For example, "8"
            // gives 8, while "0", "-2" and "abc" each give 5. StartTheProgram hands this value to
            // the dispatcher as its thread count.
            get
            {
                int threads = 5;
                int i = threads;
                if (DictionarySetting.ContainsKey("MaxThreads"))
                {
                    int.TryParse(DictionarySetting["MaxThreads"], out i);
                }
                return i > 0 ? i : threads;
            }
            set { DictionarySetting["MaxThreads"] = value.ToString(); }
        }

        /// <summary>
        /// Row index of the grid's current row, saved when the form closes and used by Form1_Load
        /// to select that row again. Negative or unparsable stored values read as 0.
        /// </summary>
        public int EndPositionInGrid
        {
            get
            {
                int pos = 0;
                if (DictionarySetting.ContainsKey("EndPosition"))
                {
                    int.TryParse(DictionarySetting["EndPosition"], out pos);
                }
                return pos >= 0 ? pos : 0;
            }
            set { DictionarySetting["EndPosition"] = value.ToString(); }
        }

        /// <summary>
        /// ID text of the grid's current row, read from the bound ID column. It is an empty string
        /// when the grid has no current row. Every caller checks it with IsNullOrWhiteSpace before
        /// matching rows in dtJobs.
        /// </summary>
        private string CurrentID
        {
            get
            {
                if (dataGridView_Jobs.CurrentRow != null)
                {
                    int index = dataGridView_Jobs.CurrentRow.Index;
                    if (index >= 0)
                    {
                        return dataGridView_Jobs["ID", index].Value.ToString();
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Replaces the combo box items with the array. When saveValue is true, the old text is put
        /// back only if that text is still one of the new items. Otherwise the text is left as
        /// Items.Clear set it.
        /// </summary>
        private void SetArrayToComboBox(string[] array, ref ComboBox cb, bool saveValue = true, string oldValue = "")
        {
            cb.Items.Clear();
            cb.Items.AddRange(array);
            if (saveValue)
            {
                if (cb.Items.Contains(oldValue))
                {
                    cb.Text = oldValue;
                }
            }
        }

        // Constructor ====================
        public MainForm()
        {
            // The designer controls must exist before anything below touches the grid, menu or
            // buttons.
            InitializeComponent();

            // Right-clicking the grid opens the New/Edit/Copy/Rename/Delete menu.
            dataGridView_Jobs.ContextMenuStrip = mnuJobs;

            // The grid has no data source yet and so no rows, which means PanelSetting disables
            // every edit button and every menu item except the first.
            PanelSetting();

            // The ID column auto-increments from 1 in steps of 1. NewRow still assigns the ID
            // explicitly from CreateJobName. All ID comparisons in this form go through ToString,
            // so they do not depend on the column's type.
            DataColumn poID = new DataColumn("ID");
            poID.AutoIncrement = true;
            poID.AutoIncrementSeed = 1;
            poID.AutoIncrementStep = 1;

            // Create the DataTable
            dtJobs.Columns.Add(poID);

            // ReadXML and UpdateInformationNextScan hand a copy of this table to the XML reader.
            // The columns defined here are therefore the shape that the stored jobs are read into.
            dtJobs.Columns.Add("CheckForScan", typeof(bool));
            dtJobs.Columns.Add("JobName", typeof(string));
            dtJobs.Columns.Add("Information", typeof(string));
            dtJobs.Columns.Add("PathToInputFolder", typeof(string));
            dtJobs.Columns.Add("KeepSubfolderStructure", typeof(bool));
            dtJobs.Columns.Add("DeleteFolderStructure", typeof(bool));
            dtJobs.Columns.Add("PathToOutputFolder", typeof(string));
            dtJobs.Columns.Add("PathToErrorsFolder", typeof(string));
            dtJobs.Columns.Add("ParseSubfolders", typeof(bool));
            dtJobs.Columns.Add("UseFilter", typeof(bool));
            dtJobs.Columns.Add("Filter", typeof(string));
            dtJobs.Columns.Add("KindOfSort", typeof(int));
            dtJobs.Columns.Add("Ascending", typeof(bool));
            dtJobs.Columns.Add("UseTemplateForTheFileName", typeof(bool));
            dtJobs.Columns.Add("TemplateForTheFileName", typeof(string));
            dtJobs.Columns.Add("Counter", typeof(int));
            dtJobs.Columns.Add("UseArchiveFolder", typeof(bool));
            dtJobs.Columns.Add("PathToArchiveFolder", typeof(string));
            dtJobs.Columns.Add("KeepSubfolderStructureForArchive", typeof(bool));
            dtJobs.Columns.Add("MonitoringMethod", typeof(int));
            dtJobs.Columns.Add("DelaySeconds", typeof(int));
            dtJobs.Columns.Add("BlockSize", typeof(int));
            dtJobs.Columns.Add("ScanInterval", typeof(bool));
            dtJobs.Columns.Add("TimeInterval", typeof(int));
            dtJobs.Columns.Add("ScanDate", typeof(DateTime));
            dtJobs.Columns.Add("IsDaily", typeof(bool));
            dtJobs.Columns.Add("IsWeekly", typeof(bool));
            dtJobs.Columns.Add("SelectCreatedFrom", typeof(bool));
            dtJobs.Columns.Add("CreatedFrom", typeof(DateTime));
            dtJobs.Columns.Add("SelectCreatedTo", typeof(bool));
            dtJobs.Columns.Add("CreatedTo", typeof(DateTime));
            dtJobs.Columns.Add("SelectModifiedFrom", typeof(bool));
            dtJobs.Columns.Add("ModifiedFrom", typeof(DateTime));
            dtJobs.Columns.Add("SelectModifiedTo", typeof(bool));
            dtJobs.Columns.Add("ModifiedTo", typeof(DateTime));
            // NextScan and PreviousScan are text columns. NextScan holds a "dd.MM.yyyy HH:mm" time
            // or a Never/Missing marker. MonitoringFolderTime parses PreviousScan back with
            // DateTime.TryParse.
            dtJobs.Columns.Add("NextScan", typeof(string));
            dtJobs.Columns.Add("PreviousScan", typeof(string));
            dtJobs.Columns.Add("MaxAttempts", typeof(int));
            dtJobs.Columns.Add("WaitingTime", typeof(int));

            // ReadXML runs on its own thread with the invariant culture, so stored numbers and
            // dates are parsed the same way whatever the user's locale is. The constructor waits
            // for it, since everything below uses the table and the settings it reads.
            Thread reading = new Thread(ReadXML);
            reading.CurrentCulture = CultureInfo.InvariantCulture;
            reading.CurrentUICulture = CultureInfo.InvariantCulture;
            reading.Start();
            reading.Join();

            // With the flag already true, UpdateInformationNextScan below refreshes once and
            // returns, instead of looping every 5 seconds on the UI thread.
            ShouldStop = true;

            // Copies Counter, PreviousScan and NextScan from the file into dtJobs and makes the
            // first binding of BindingSource_Folders.
            UpdateInformationNextScan();

            // Only the four columns added below are shown. Every other dtJobs column stays in the
            // table but gets no grid column.
            dataGridView_Jobs.AutoGenerateColumns = false;

            // Add columns
            AddColumnsToDataGrid columns = new AddColumnsToDataGrid();
            // The order of these calls fixes the column indices used elsewhere: ID 0, CheckForScan
            // 1, JobName 2, NextScan 3. Cells[1], checkBoxColumn = 1 and the widths in
            // ColumnWidthChanged all rely on that order.
            columns.Add_TextBox_Columns(dataGridView_Jobs, 100, "ID", "ID", Color.White, Color.Black, false, true, DataGridViewContentAlignment.MiddleLeft);
            columns.Add_CheckBox_Columns(dataGridView_Jobs, 65, "CheckForScan", "", Color.White, Color.Black, true, false, DataGridViewContentAlignment.MiddleCenter);
            columns.Add_TextBox_Columns(dataGridView_Jobs, 316, "JobName", "Name", Color.White, Color.Black, true, true, DataGridViewContentAlignment.MiddleLeft);
            columns.Add_TextBox_Columns(dataGridView_Jobs, 292, "NextScan", CopyJoe.Properties.Resources.clNextScan, Color.White, Color.Black, true, true, DataGridViewContentAlignment.BottomLeft);

            // Bind columns and tables
            dataGridView_Jobs.Columns["ID"].DataPropertyName = "ID";
            // DataPropertyName ties each grid column to the dtJobs column of the same name, so
            // edits in the grid reach the table through the BindingSource.
            dataGridView_Jobs.Columns["JobName"].DataPropertyName = "JobName";
            dataGridView_Jobs.Columns["CheckForScan"].DataPropertyName = "CheckForScan";
            dataGridView_Jobs.Columns["NextScan"].DataPropertyName = "NextScan";
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Rebinds to the dtJobs that the constructor read, then attaches the grid to the
            // BindingSource.
            BindingSource_Folders.DataSource = dtJobs;
            dataGridView_Jobs.DataSource = BindingSource_Folders;
            // Restores the window position stored under the registry key formed from the resource
            // prefix and the application name.
            WindowsPosition.LoadPosition(CopyJoe.Properties.Resources.RegistryKey + AppName, "", this);

            // An empty table leaves no row to select.
            if (dataGridView_Jobs.Rows.Count > 0)
            {
                // Selects the CheckForScan cell of the row that was current when the form last
                // closed.
                dataGridView_Jobs.CurrentCell = dataGridView_Jobs.Rows[EndPositionInGrid].Cells[1];
            }

            // Starts the checked jobs at once when the previous session was closed while running.
            if (StartProgram)
            {
                StartTheProgram();
            }
        }

        /// <summary>
        /// Add new record
        /// </summary>
        private void NewJob()
        {
            // A null row opens the dialog for a new job. The dialog gets a copy of the table, so
            // nothing it does to that copy reaches dtJobs.
            JobSettingsForm EditJob = new JobSettingsForm(null, CopyJoe.Properties.Resources.tNew, dtJobs.Copy());
            int newID = 1;

            // Proposes the next free ID and a unique "new job (N)" name. For example, with IDs 1
            // to 3 and no job named "new job (4)", this gives 4 and "new job (4)".
            string newName = CreateJobName(ref newID);

            EditJob.NewID = newID;
            EditJob.JobName = newName;

            EditJob.ShowDialog();

            if (EditJob.IsOKPressed == true)
            {
                // NewRow calls CreateJobName again. The table has not changed while the modal
                // dialog was open, so it gets the same ID that was proposed here.
                NewRow(EditJob);

                DataTableToBindingSource(ref BindingSource_Folders, ref dtJobs);

                // dtJobs.Rows.Add appends, so the new job is the last grid row while the binding
                // is neither sorted nor filtered. Its CheckForScan cell becomes current.
                dataGridView_Jobs.CurrentCell = dataGridView_Jobs.Rows[dataGridView_Jobs.Rows.Count - 1].Cells[1];
            }
            EditJob.Dispose();
        }

        /// <summary>
        /// Edit existing record
        /// </summary>
        private void EditJob()
        {
            // The grid's row index is used directly as an index into dtJobs.Rows, so grid order
            // must match table order.
            if (dataGridView_Jobs.CurrentRow != null)
            {
                int index = dataGridView_Jobs.CurrentRow.Index;
                if (index >= 0)
                {
                    // Create object for editing record

                    DataRow row = dtJobs.NewRow();

                    // The dialog edits a detached clone made with NewRow and ItemArray. Cancelling
                    // therefore leaves dtJobs untouched.
                    DataRow dr = dtJobs.Rows[index];
                    row.ItemArray = dr.ItemArray.Clone() as object[];

                    JobSettingsForm EditJob = new JobSettingsForm(row, CopyJoe.Properties.Resources.tEdit, dtJobs.Copy());

                    EditJob.ShowDialog();

                    // Save record if OK Pressed

                    if (EditJob.IsOKPressed == true)
                    {
                        // On OK, the dialog's values are written into the row whose ID matches the
                        // current grid row. CheckForScan, NextScan and PreviousScan keep their old
                        // values because they are not assigned below.
                        string id = CurrentID;
                        if (string.IsNullOrWhiteSpace(id) == false)
                        {
                            // BeginEdit and EndEdit group all the assignments, so the row raises a
                            // single change when the edit ends rather than one change per column.
                            dtJobs.AsEnumerable().Where(p => p["ID"].ToString() == id).ToList().ForEach(cell =>
                            {
                                cell.BeginEdit();
                                cell["JobName"] = EditJob.JobName;
                                cell["PathToInputFolder"] = EditJob.PathToInputFolder;
                                cell["KeepSubfolderStructure"] = EditJob.KeepSubfolderStructure;
                                cell["DeleteFolderStructure"] = EditJob.DeleteFolderStructure;
                                cell["PathToOutputFolder"] = EditJob.PathToOutputFolder;
                                cell["PathToErrorsFolder"] = EditJob.PathToErrorsFolder;
                                cell["ParseSubfolders"] = EditJob.ParseSubfolders;
                                cell["UseFilter"] = EditJob.UseFilter;
                                cell["Filter"] = EditJob.Filter;
                                cell["KindOfSort"] = EditJob.KindOfSort;
                                cell["Ascending"] = EditJob.Ascending;
                                cell["UseTemplateForTheFileName"] = EditJob.UseTemplateForTheFileName;
                                cell["TemplateForTheFileName"] = EditJob.TemplateForTheFileName;
                                cell["Counter"] = EditJob.Counter;
                                cell["UseArchiveFolder"] = EditJob.UseArchiveFolder;
                                cell["PathToArchiveFolder"] = EditJob.PathToArchiveFolder;
                                cell["KeepSubfolderStructureForArchive"] = EditJob.KeepSubfolderStructureForArchive;
                                cell["MonitoringMethod"] = EditJob.MonitoringMethod;
                                cell["DelaySeconds"] = EditJob.DelaySeconds;
                                cell["BlockSize"] = EditJob.BlockSize;
                                cell["ScanInterval"] = EditJob.ScanInterval;
                                cell["TimeInterval"] = EditJob.TimeInterval;
                                cell["ScanDate"] = EditJob.ScanDate;
                                cell["IsDaily"] = EditJob.IsDaily;
                                cell["IsWeekly"] = EditJob.IsWeekly;
                                cell["CreatedFrom"] = EditJob.CreatedFrom;
                                cell["SelectCreatedFrom"] = EditJob.IsCreatedFromSelect;
                                cell["CreatedTo"] = EditJob.CreatedTo;
                                cell["SelectCreatedTo"] = EditJob.IsCreatedToSelect;
                                cell["ModifiedFrom"] = EditJob.ModifiedFrom;
                                cell["SelectModifiedFrom"] = EditJob.IsModifiedFromSelect;
                                cell["ModifiedTo"] = EditJob.ModifiedTo;
                                cell["SelectModifiedTo"] = EditJob.IsModifiedToSelect;
                                cell["MaxAttempts"] = EditJob.MaxAttempts;
                                cell["WaitingTime"] = EditJob.WaitingTime;
                                cell.EndEdit();
                            });
                        }
                    }
                    EditJob.Dispose();
                }
            }
        }

        /// <summary>
        /// Copy record
        /// </summary>
        private void CopyJob()
        {
            // Starts the dialog from the selected job's values but with a fresh ID and name. On OK
            // a new row is added and the source job is left unchanged.
            if (dataGridView_Jobs.CurrentRow != null)
            {
                int index = dataGridView_Jobs.CurrentRow.Index;
                if (index >= 0)
                {
                    // Create object for editing record

                    DataRow row = dtJobs.NewRow();

                    DataRow dr = dtJobs.Rows[index];
                    row.ItemArray = dr.ItemArray.Clone() as object[];

                    // The dialog's title resource marks this as a copy. The dialog also receives a
                    // table copy, as it does for New and Edit.
                    JobSettingsForm EditJob = new JobSettingsForm(row, CopyJoe.Properties.Resources.tCopy, dtJobs.Copy());

                    int newID = 1;

                    string newName = CreateJobName(ref newID);

                    EditJob.NewID = newID;
                    EditJob.JobName = newName;

                    EditJob.ShowDialog();

                    if (EditJob.IsOKPressed == true)
                    {
                        NewRow(EditJob);

                        DataTableToBindingSource(ref BindingSource_Folders, ref dtJobs);

                        dataGridView_Jobs.CurrentCell = dataGridView_Jobs.Rows[dataGridView_Jobs.Rows.Count - 1].Cells[1];
                    }
                    EditJob.Dispose();
                }
            }
        }

        private void NewRow(JobSettingsForm EditJob)
        {
            // The generated name is not used here; JobName comes from the dialog. Only the
            // recomputed ID is taken.
            int newID = 1;
            string newName = CreateJobName(ref newID);

            DataRow row = dtJobs.NewRow();
            row["ID"] = newID;
            // New and copied jobs start unchecked, so they join a scan only after the user ticks
            // them. NextScan and PreviousScan are left empty.
            row["CheckForScan"] = false;
            row["JobName"] = EditJob.JobName;
            row["PathToInputFolder"] = EditJob.PathToInputFolder;
            row["KeepSubfolderStructure"] = EditJob.KeepSubfolderStructure;
            row["DeleteFolderStructure"] = EditJob.DeleteFolderStructure;
            row["PathToOutputFolder"] = EditJob.PathToOutputFolder;
            row["PathToErrorsFolder"] = EditJob.PathToErrorsFolder;
            row["ParseSubfolders"] = EditJob.ParseSubfolders;
            row["UseFilter"] = EditJob.UseFilter;
            row["Filter"] = EditJob.Filter;
            row["KindOfSort"] = EditJob.KindOfSort;
            row["Ascending"] = EditJob.Ascending;
            row["UseTemplateForTheFileName"] = EditJob.UseTemplateForTheFileName;
            row["TemplateForTheFileName"] = EditJob.TemplateForTheFileName;
            row["Counter"] = EditJob.Counter;
            row["UseArchiveFolder"] = EditJob.UseArchiveFolder;
            row["PathToArchiveFolder"] = EditJob.PathToArchiveFolder;
            row["KeepSubfolderStructureForArchive"] = EditJob.KeepSubfolderStructureForArchive;
            row["MonitoringMethod"] = EditJob.MonitoringMethod;
            row["DelaySeconds"] = EditJob.DelaySeconds;
            row["BlockSize"] = EditJob.BlockSize;
            row["ScanInterval"] = EditJob.ScanInterval;
            row["TimeInterval"] = EditJob.TimeInterval;
            row["ScanDate"] = EditJob.ScanDate;
            row["IsDaily"] = EditJob.IsDaily;
            row["IsWeekly"] = EditJob.IsWeekly;
            row["CreatedFrom"] = EditJob.CreatedFrom;
            row["SelectCreatedFrom"] = EditJob.IsCreatedFromSelect;
            row["CreatedTo"] = EditJob.CreatedTo;
            row["SelectCreatedTo"] = EditJob.IsCreatedToSelect;
            row["ModifiedFrom"] = EditJob.ModifiedFrom;
            row["SelectModifiedFrom"] = EditJob.IsModifiedFromSelect;
            row["ModifiedTo"] = EditJob.ModifiedTo;
            row["SelectModifiedTo"] = EditJob.IsModifiedToSelect;
            row["MaxAttempts"] = EditJob.MaxAttempts;
            row["WaitingTime"] = EditJob.WaitingTime;

            // The row is appended at the end of the table, which is what NewJob and CopyJob rely
            // on when they select the last grid row.
            dtJobs.Rows.Add(row);
        }

        /// <summary>
        /// Rename record
        /// </summary>
        private void RenameJob()
        {
            if (dataGridView_Jobs.CurrentRow != null)
            {
                int index = dataGridView_Jobs.CurrentRow.Index;
                if (index >= 0)
                {
                    // The old name and the ID are read from the grid before the dialog opens, and
                    // the row is later found by that ID.
                    string ChosenJobName = dataGridView_Jobs["JobName", index].Value.ToString();
                    string currentID = dataGridView_Jobs["ID", index].Value.ToString();

                    // The rename dialog gets the current name and a copy of the table.
                    Form_RenameJob RenameJob = new Form_RenameJob(ChosenJobName, dtJobs.Copy());
                    RenameJob.ShowDialog();
                    if (RenameJob.pressOK == true)
                    {
                        if (string.IsNullOrWhiteSpace(currentID) == false)
                        {
                            string newName = RenameJob.JobName;
                            // Dispatcher counters and counter updates in the file are matched by
                            // JobName, so after a rename the counts are recorded under the new
                            // name.
                            dtJobs.AsEnumerable().Where(p => p["ID"].ToString() == currentID).ToList().ForEach(cell =>
                            {
                                cell.BeginEdit();
                                cell["JobName"] = newName;
                                cell.EndEdit();
                            });

                            DataTableToBindingSource(ref BindingSource_Folders, ref dtJobs);
                        }
                    }
                    RenameJob.Dispose();
                }
            }
        }

        /// <summary>
        /// Delete record
        /// </summary>
        private void DeleteJob()
        {
            string id = CurrentID;
            if (string.IsNullOrWhiteSpace(id) == false)
            {
                // Nothing is removed unless the user answers Yes.
                DialogResult dlResult = MessageBoxEx.Show(this,
                    CopyJoe.Properties.Resources.mesConfirmToDeleteJob,        // Сообщение
                    AppName,                           // Заголовок
                    MessageBoxButtons.YesNo);          // Кнопки
                if (dlResult == DialogResult.Yes)
                {
                    // The delete works on a copy and then replaces dtJobs. The grid row is removed
                    // from the previous table below, and the grid is then bound to the new one.
                    DataTable temp = dtJobs.Copy();

                    // Only the first row with a matching ID is marked for deletion.
                    foreach (DataRow row in temp.Rows)
                    {
                        if (row["ID"].ToString() == id)
                        {
                            row.Delete();
                            break;
                        }
                    }
                    // A row removed with Delete stays in the table in the Deleted state until
                    // AcceptChanges. AcceptChanges drops it from Rows for good, so grid indices
                    // and dtJobs.Rows indices line up again.
                    dtJobs = temp.Copy();
                    dtJobs.AcceptChanges();

                    // Delete current row in table DataGridView
                    dataGridView_Jobs.Rows.RemoveAt(dataGridView_Jobs.CurrentRow.Index);
                    DataTableToBindingSource(ref BindingSource_Folders, ref dtJobs);
                }
            }
        }

        /// <summary>
        /// Write data to file
        /// </summary>
        private void WriteToXML()
        {
            // Path to Window registry
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(CopyJoe.Properties.Resources.RegistryKey + AppName))
            {
                // Registry values overwrite these keys before every save. The second argument is
                // the value used when the entry is absent, for example LogFolder
                // C:\ProgramData\CopyJoe (beside the settings file) and LogName Log.
                DictionarySetting["Lang"] = key.GetValue("DefaultLanguage", "").ToString();
                // For example, with no IsUsingLog entry in the registry the dictionary gets
                // "true", and with no LogType entry it gets "0".
                DictionarySetting["IsUsingLog"] = key.GetValue("IsUsingLog", "true").ToString();
                DictionarySetting["LogType"] = key.GetValue("LogType", "0").ToString();
                DictionarySetting["LogFolder"] = key.GetValue("LogFolder", Path.GetDirectoryName(pathSettings)).ToString();
                DictionarySetting["LogName"] = key.GetValue("LogName", "Log").ToString();
            }

            // The XML object gets a copy of the jobs but the same dictionary instance, including
            // the registry values just set. Closing runs this on a separate thread with the
            // invariant culture, while the Settings button calls it on the UI thread.
            XML xml = new XML();
            xml.dtJobs = dtJobs.Copy();
            xml.DictionarySettings = DictionarySetting;
            // This writes both the jobs and the settings dictionary to the settings file.
            xml.WriteXml(pathSettings);
        }

        /// <summary>
        /// Read data from file
        /// </summary>
        private void ReadXML()
        {
            // Runs on the reading thread created in the constructor. It replaces DictionarySetting
            // with the reader's dictionary and dtJobs with a copy of the reader's table, so
            // references to the old dtJobs no longer refer to the table in use.
            XML xml = new XML();
            xml.dtJobs = dtJobs.Copy();
            xml.ReadXml(pathSettings);
            DictionarySetting = xml.DictionarySettings;
            dtJobs = xml.dtJobs.Copy();
        }

        /// <summary>
        /// Returns a name of the form "new job (N)" that no job has yet, and through newID the
        /// number N, which is one more than the largest ID or higher.
        /// </summary>
        private string CreateJobName(ref int newID)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();

            if (dtJobs != null)
            {
                for (int p = 0; p < dtJobs.Rows.Count; p++)
                {
                    string s = dtJobs.Rows[p]["JobName"].ToString();
                    try
                    {
                        // Jobs that share a name make Add throw. The exception is swallowed, so
                        // each name is recorded once.
                        dict.Add(s, s);
                    }
                    catch
                    {
                    }
                }
            }

            // On an empty table, Max over object values returns null. newID then keeps the value
            // the caller passed in, which is 1 for every caller here.
            object Value = dtJobs.Select().Max(s => s["ID"]);
            if (Value != null)
            {
                if (int.TryParse(Value.ToString(), out newID))
                {
                    newID += 1;
                }
            }

            string result = "";
            // Each name that is already taken throws on Add, which moves N up by one. For example,
            // with a highest ID of 3 and "new job (4)" taken, the loop returns "new job (5)" and
            // sets newID to 5.
            while (true)
            {
                try
                {
                    result = "new job (" + newID.ToString() + ")";
                    dict.Add(result, result);

                    break;
                }
                catch
                {
                    newID += 1;
                }
            }
            return result;
        }

        /// <summary>
        /// Управление кнопками в панели редактирования
        /// </summary>
        private void PanelSetting()
        {
            // Edit, Copy, Rename and Delete are enabled only while the grid has rows. The loop
            // starts at 1, so the first menu item, New, is never disabled here.
            int count = dataGridView_Jobs.Rows.Count;

            bool enabled = count > 0;
            btnEdit.Enabled = enabled;
            btnCopy.Enabled = enabled;
            btnRename.Enabled = enabled;
            btnDelete.Enabled = enabled;

            // Для панели редактирования
            for (int i = 1; i < mnuJobs.Items.Count; i++)
            {
                mnuJobs.Items[i].Enabled = enabled;
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When the current job is checked and the checked input folders overlap, the current
            // job is unchecked and closing is cancelled. The user has to resolve the overlap
            // before the form can close.
            if (dataGridView_Jobs.Rows.Count > 0)
            {
                bool ForScan = ToBool(dataGridView_Jobs["CheckForScan", dataGridView_Jobs.CurrentRow.Index].Value.ToString());
                if (ForScan)
                {
                    if (FindingErrors())
                    {
                        if (dataGridView_Jobs.CurrentRow != null)
                        {
                            dataGridView_Jobs["CheckForScan", dataGridView_Jobs.CurrentRow.Index].Value = false;
                        }
                        e.Cancel = true;
                        return;
                    }
                }
            }

            DialogResult dlResult = MessageBoxEx.Show(this,
                CopyJoe.Properties.Resources.questionClose,                 // Информационное сообщение
                AppName,                           // Заголовок
                MessageBoxButtons.YesNo);          // Кнопки

            // Any answer other than Yes keeps the form open.
            if (dlResult != DialogResult.Yes)
            {
                e.Cancel = true;
            }
            else
            {
                if (dataGridView_Jobs.CurrentRow != null)
                {
                    // Stored in the dictionary, which WriteToXML writes to the file below.
                    EndPositionInGrid = dataGridView_Jobs.CurrentRow.Index;
                }

                // Path to Window registry
                WindowsPosition.SavePosition(CopyJoe.Properties.Resources.RegistryKey + AppName, "", this);

                // The flag stops the monitoring loops first; DoEvents lets pending UI work run
                // before the dispatcher is stopped. Its counters go into dtJobs before the save.
                ShouldStop = true;
                Application.DoEvents();
                Jobs.Stop();
                UpdateCounter();

                // A Thread is a foreground thread unless IsBackground is set, so the process keeps
                // running until this save finishes, even after the form has gone.
                Thread writing = new Thread(WriteToXML);
                writing.CurrentCulture = CultureInfo.InvariantCulture;
                writing.CurrentUICulture = CultureInfo.InvariantCulture;
                writing.Start();
            }
        }

        /// <summary>
        /// Calls the base method, which raises FormClosing and so runs Form1_FormClosing.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Calls the base method, which raises Load and so runs Form1_Load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Returns true and shows one message when the checked jobs' input folders overlap. Overlap
        /// is the only check made.
        /// </summary>
        private bool FindingErrors()
        {
            string result = "";

            if (UniquePaths() == false)
            {
                result += CopyJoe.Properties.Resources.mesUniqueInFolders + "";
            }

            if (string.IsNullOrWhiteSpace(result))
            {
                // none errors
                return false;
            }
            else
            {
                // errors
                MessageBoxEx.Show(this,
                    result,                                        // Информационное сообщение
                    AppName,                                  // Заголовок
                    MessageBoxButtons.OK,                     // Кнопки
                    MessageBoxIcon.Exclamation);
                return true;
            }
        }

        /// <summary>
        /// Empty, whitespace or unparsable text gives false. Convert.ToBoolean accepts "True" or
        /// "false" in any case but throws on "1", so "1" also gives false. DBNull.ToString is
        /// empty, so an empty cell gives false.
        /// </summary>
        private bool ToBool(string str)
        {
            bool val = false;

            if (string.IsNullOrWhiteSpace(str) == false)
            {
                try
                {
                    val = Convert.ToBoolean(str);
                }
                catch
                {
                    // none error
                }
            }

            return val;
        }

        /// <summary>
        /// Returns the fallback iValue when the text is empty or does not convert. For example,
        /// ToInt("", 1000) gives 1000 and ToInt("abc") gives 0. The conversion uses the calling
        /// thread's culture.
        /// </summary>
        private int ToInt(string str, int iValue = 0)
        {
            if (string.IsNullOrWhiteSpace(str) == false)
            {
                try
                {
                    iValue = Convert.ToInt32(str);
                }
                catch
                {
                    // none error
                }
            }

            return iValue;
        }

        /// <summary>
        /// Returns the given default when the text is empty or does not convert, using the calling
        /// thread's culture.
        /// </summary>
        private DateTime ToDateTime(string str, DateTime iValue)
        {
            if (string.IsNullOrWhiteSpace(str) == false)
            {
                try
                {
                    iValue = Convert.ToDateTime(str);
                }
                catch
                {
                    // none error
                }
            }

            return iValue;
        }

        /// <summary>
        /// Choose folder
        /// </summary>
        private void setFolder(ref TextBox tb, string defaultPath = "", string[] paths = null)
        {
            // A null result leaves the text box unchanged.
            OpenDialog op = new OpenDialog();
            string selectedPath = op.OpenFolderDialog(defaultPath);

            if (selectedPath != null)
            {
                if (paths != null)
                {
                    // A folder that overlaps any of the other paths is rejected with a message,
                    // and the box is cleared.
                    if (UniquePaths(selectedPath, paths))
                    {
                        tb.Text = selectedPath;
                    }
                    else
                    {
                        MessageBoxEx.Show(this,
                            CopyJoe.Properties.Resources.mesSeparateFolders,                                        // Информационное сообщение
                            AppName,                                  // Заголовок
                            MessageBoxButtons.OK,                     // Кнопки
                            MessageBoxIcon.Exclamation);
                        tb.Text = "";
                    }
                }
                else
                {
                    tb.Text = selectedPath;
                }
            }
        }

        /// <summary>
        /// Checks whether the pathes match
        /// </summary>
        /// <param name="selectedPath">The chosen path</param>
        /// <param name="paths">Other pathes</param>
        private bool UniquePaths(string selectedPath, string[] paths)
        {
            // Two paths clash when one, with a trailing backslash added and both in upper case,
            // contains the other. For example, C:\Data and C:\Data2 give "C:\DATA\" and
            // "C:\DATA2\" and do not clash, but C:\Data and C:\data\In do. Equal paths always
            // clash. Blank entries are skipped.
            if (paths != null)
            {
                foreach (string p in paths)
                {
                    if (string.IsNullOrWhiteSpace(p) == false)
                    {
                        if ((selectedPath + @"\").ToUpper().Contains((p + @"\").ToUpper()) ||
                            (p + @"\").ToUpper().Contains((selectedPath + @"\").ToUpper()))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks whether the pathes match
        /// </summary>
        /// <param name="paths">Pathes</param>
        private bool UniquePaths(string[] paths)
        {
            // Checks every pair once, using the same backslash-and-case rule: n paths take
            // n(n-1)/2 comparisons. The method returns at the first clash.
            if (paths != null)
            {
                for (int i = 0; i < paths.Length; i++)
                {
                    for (int k = i + 1; k < paths.Length; k++)
                    {
                        if (string.IsNullOrWhiteSpace(paths[i]) == false &&
                            string.IsNullOrWhiteSpace(paths[k]) == false)
                        {
                            if ((paths[i] + @"\").ToUpper().Contains((paths[k] + @"\").ToUpper()) ||
                                (paths[k] + @"\").ToUpper().Contains((paths[i] + @"\").ToUpper()))
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks whether the pathes match
        /// </summary>
        private bool UniquePaths()
        {
            // Only checked jobs take part. CopyToDataTable throws when no row matches, so at least
            // one checked job is expected by the time this runs.
            var result = from order in dtJobs.AsEnumerable()
                         where ToBool(order["CheckForScan"].ToString()) == true
                         select order;

            DataTable dt = result.CopyToDataTable<DataRow>();
            string sep = Path.DirectorySeparatorChar.ToString();
            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    for (int k = i + 1; k < dt.Rows.Count; k++)
                    {
                        if (string.IsNullOrWhiteSpace(dt.Rows[i]["PathToInputFolder"].ToString()) == false &&
                            string.IsNullOrWhiteSpace(dt.Rows[k]["PathToInputFolder"].ToString()) == false)
                        {
                            // This is the same trailing separator and case-insensitive containment
                            // rule as in the array overloads, applied to PathToInputFolder, with the
                            // system's separator ("\" on Windows, "/" under Mono on Linux).
                            if ((dt.Rows[i]["PathToInputFolder"] + sep).ToUpper().Contains((dt.Rows[k]["PathToInputFolder"] + sep).ToUpper()) ||
                                (dt.Rows[k]["PathToInputFolder"] + sep).ToUpper().Contains((dt.Rows[i]["PathToInputFolder"] + sep).ToUpper()))
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }

        // Set the DataSource property of a BindingSource to a DataTable
        private void DataTableToBindingSource(ref BindingSource BS, ref DataTable DT)
        {
            // Retries assigning the table to the BindingSource, sleeping 500 ms after each
            // exception. If every attempt fails, the loop stops and no error is raised, so the
            // binding keeps its previous source. The sleeps block whatever thread calls it.
            int failedAttempts = 0;
            while (true)
            {
                if (failedAttempts > constWaitingTime)
                {
                    break;
                }
                try
                {
                    BS.DataSource = DT;
                    break;
                }
                catch
                {
                    failedAttempts += 1; Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Save record
        /// </summary>
        private void SaveRecord()
        {
            // Copies the current grid row's checkbox into the dtJobs row with the same ID. It runs
            // on every cell change and again just before a start, so the table holds the ticks the
            // scan uses.
            string id = CurrentID;
            if (string.IsNullOrWhiteSpace(id) == false)
            {
                dtJobs.AsEnumerable().Where(p => p["ID"].ToString() == id).ToList().ForEach(cell =>
                {
                    cell.BeginEdit();
                    cell["CheckForScan"] = ToBool(dataGridView_Jobs["CheckForScan", dataGridView_Jobs.CurrentRow.Index].Value.ToString());
                    cell.EndEdit();
                });
            }
        }

        private void button_Start_Click(object sender, EventArgs e)
        {
            StartTheProgram();
        }

        private void StartTheProgram()
        {
            // An empty job list stops the start with a message.
            if (dtJobs.Rows.Count < 1)
            {
                MessageBoxEx.Show(this,
                    CopyJoe.Properties.Resources.mesAddJob,                                        // Информационное сообщение
                    AppName,                                  // Заголовок
                    MessageBoxButtons.OK,                     // Кнопки
                    MessageBoxIcon.Exclamation);
                return;
            }

            // The overlap check runs only when the current row is checked. On failure the current
            // row is unchecked and nothing starts.
            bool ForScan = ToBool(dataGridView_Jobs["CheckForScan", dataGridView_Jobs.CurrentRow.Index].Value.ToString());
            if (ForScan)
            {
                if (FindingErrors())
                {
                    if (dataGridView_Jobs.CurrentRow != null)
                    {
                        dataGridView_Jobs["CheckForScan", dataGridView_Jobs.CurrentRow.Index].Value = false;
                    }
                    return;
                }
            }

            SaveRecord();

            // If no job is checked, a message is shown and nothing starts.
            var result = from order in dtJobs.AsEnumerable()
                         where (bool)order["CheckForScan"]
                         select order;

            int rows = result.Count<DataRow>();
            if (rows < 1)
            {
                MessageBoxEx.Show(this,
                    CopyJoe.Properties.Resources.mesActivateJob,                                        // Информационное сообщение
                    AppName,                                  // Заголовок
                    MessageBoxButtons.OK,                     // Кнопки
                    MessageBoxIcon.Exclamation);
                return;
            }

            // The edit buttons are disabled before the save, and only Stop enables them again.
            panel_buttons.Enabled = false;
            XML xml = new XML();
            // Only the jobs table is handed to the writer here; the settings dictionary is not
            // assigned on this object.
            xml.dtJobs = dtJobs.Copy();
            // The jobs are saved before the threads start. Only the Success result code lets the
            // start go ahead.
            xml.WriteXml(pathSettings);
            if (xml.ResultCode != XML.enumResultCode.Success)
            {
                MessageBoxEx.Show(this,
                    CopyJoe.Properties.Resources.mesDataNotSaved,                                        // Информационное сообщение
                    AppName,                                  // Заголовок
                    MessageBoxButtons.OK,                     // Кнопки
                    MessageBoxIcon.Exclamation);
            }
            else
            {
                button_Start.Enabled = false;
                // Cleared before the threads start, so their loops run until Stop or closing sets
                // it again.
                ShouldStop = false;
                AccessToEdit = false;

                // Logging follows the dictionary. The path is LogFolder joined with LogName plus
                // ".txt", for example C:\ProgramData\CopyJoe\Log.txt. An unparsable LogType gives
                // 0. Without an IsUsingLog entry, the dispatcher's logging setting is left as it
                // was.
                if (DictionarySetting.ContainsKey("IsUsingLog"))
                {
                    if (DictionarySetting["IsUsingLog"].ToLower() == "true")
                    {
                        Jobs.IsUsingLog = true;

                        if (DictionarySetting.ContainsKey("LogFolder") && DictionarySetting.ContainsKey("LogName"))
                        {
                            Jobs.LogPath = Path.Combine(DictionarySetting["LogFolder"], DictionarySetting["LogName"] + ".txt");

                            if (DictionarySetting.ContainsKey("LogType"))
                            {
                                int lt = 0;
                                int.TryParse(DictionarySetting["LogType"], out lt);
                                Jobs.LogType = lt;
                            }
                        }
                    }
                    else
                    {
                        Jobs.IsUsingLog = false;
                    }
                }

                // The thread count comes from MaxThreads, so a value changed in Settings applies
                // from the next start.
                Jobs.numThreads = MaxThreads;
                Jobs.Start();

                // This thread is given the UI thread's culture, which its DateTime parsing and
                // formatting use. The other two threads are started without setting a culture.
                collectFoldersThread = new Thread(MonitoringFolderTime);
                collectFoldersThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
                collectFoldersThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                collectFoldersThread.Start();

                collectFoldersThreadEventFunc = new Thread(MonitoringFolderEventsOrBlock);
                collectFoldersThreadEventFunc.Start();

                ThreadGC = new Thread(StartGC);
                ThreadGC.Start();

                // Marked as running in the dictionary, so that a close while running saves the
                // flag and the next launch starts again.
                StartProgram = true;
                button_Stop.Enabled = true;
            }
        }

        private void StartGC()
        {
            // Resets the collector for a new run. Its thread count equals the number of checked
            // jobs with DeleteFolderStructure. For example, three checked jobs of which two delete
            // folder structure give 2.
            GCF.shouldStop = false;

            GCF.MaxThreads = dtJobs.AsEnumerable().Where(x => (bool)x["DeleteFolderStructure"] == true && (bool)x["CheckForScan"] == true).Count();

            GCF.Clear();

            //  Пути: Использовать входную папку
            GCFolder();

            GCF.Start();
        }

        /// <summary>
        /// Garbage collection
        /// </summary>
        private void GCFolder()
        {
            // Queues the input folders of checked, time-monitored jobs (MonitoringMethod 0) that
            // delete folder structure. Event and block jobs queue their folder for each file in
            // ProcessEventFunction. This runs at start and on a new thread after each
            // time-triggered batch.
            List<string> tempListDelFolder = new List<string>();

            if (dtJobs != null)
            {
                for (int i = 0; i < dtJobs.Rows.Count; i++)
                {
                    bool delFolder = Convert.ToBoolean(dtJobs.Rows[i]["DeleteFolderStructure"].ToString());
                    if (delFolder)
                    {
                        if (ToBool(dtJobs.Rows[i]["CheckForScan"].ToString()))
                        {
                            if (dtJobs.Rows[i]["MonitoringMethod"].ToString() == "0")
                            {
                                try
                                {
                                    tempListDelFolder.Add(dtJobs.Rows[i]["PathToInputFolder"].ToString());
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }

                GCF.CreateJobs(tempListDelFolder);
            }
        }

        /// <summary>
        /// Кнопка остановки сканирования
        /// </summary>
        private void button_Stop_Click(object sender, EventArgs e)
        {
            // The flag is set first so that the monitoring loops stop. DoEvents lets pending UI
            // work run before the collector and the dispatcher are stopped.
            Cursor = Cursors.WaitCursor;

            ShouldStop = true;
            StartProgram = false;
            AccessToEdit = true;

            Application.DoEvents();

            GCF.Stop();
            Jobs.Stop();

            // The dispatcher's counters go into dtJobs before the file is updated.
            UpdateCounter();

            XML xml = new XML();
            // The counters go into the file as well, since UpdateInformationNextScan reads them
            // back from there.
            foreach (KeyValuePair<string, int> keyValue in Jobs.counters)
            {
                // Each counter is written into the stored job with the same name.
                xml.UpdateAttributeValue("JobName", keyValue.Key, "Counter", keyValue.Value.ToString(), pathSettings);
            }

            // Every stored job gets the "Missing" marker as NextScan and an empty PreviousScan.
            // UpdateInformationNextScan then reads these back and shows the localised Missing
            // text.
            xml.SetAttributeGroup("NextScan", "Missing", pathSettings);
            xml.SetAttributeGroup("PreviousScan", "", pathSettings);
            UpdateInformationNextScan();

            button_Stop.Enabled = false;

            ShouldStop = true;
            button_Start.Enabled = true;
            panel_buttons.Enabled = true;

            Cursor = Cursors.Default;
        }

        private void UpdateCounter()
        {
            // Sets Counter on every row whose JobName equals a counter's key. Rows with no
            // matching key are left alone, and rows that share a name all get the same count.
            foreach (KeyValuePair<string, int> keyValue in Jobs.counters)
            {
                dtJobs.AsEnumerable().Where(p => p["JobName"].ToString() == keyValue.Key).ToList().ForEach(cell =>
                    {
                        cell.BeginEdit();
                        cell["Counter"] = keyValue.Value;
                        cell.EndEdit();
                    }
                );
            }

            // The rebinding is started on a thread-pool task and not awaited.
            Task.Factory.StartNew(() =>
                DataTableToBindingSource(ref BindingSource_Folders, ref dtJobs)
            );
        }

        /// <summary>
        /// Monitoring the folders by Watcher function
        /// </summary>
        private void MonitoringFolderEventsOrBlock()
        {
            // The copy is made under a lock on dtJobs, the object that UpdateRowFromDataTable and
            // UpdateInformationNextScan also lock.
            lock (dtJobs)
            {
                // copy to temp table to set flag InWorking from the function GetMonitoringFolder
                dtJobsTemp = dtJobs.Copy();
                dtJobsTemp.Columns.Add("InWorking", typeof(bool));
            }

            // Selects the checked jobs that use event or block monitoring, that is
            // MonitoringMethod other than 0.
            var monitoringFolders = from row in dtJobs.AsEnumerable()
                                    where ToBool(row["CheckForScan"].ToString()) && ToInt(row["MonitoringMethod"].ToString()) != 0
                                    select row;

            if (monitoringFolders.Count() > 0)
            {
                DataTable dt = monitoringFolders.CopyToDataTable<DataRow>();

                int n = dt.Rows.Count;
                // Starts one thread per selected job, 100 ms apart. Each thread claims its own row
                // through GetMonitoringFolder, which filters the same way. For example, three
                // checked jobs with methods 0, 1 and 2 give two threads.
                Thread[] tArray = new Thread[n];
                for (int i = 0; i < n; i++)
                {
                    tArray[i] = new Thread(ProcessEventFunction);
                    tArray[i].Start();
                    Thread.Sleep(100);
                }

                // Polls every 500 ms until every watcher thread has ended, which happens once
                // ShouldStop stops their loops.
                while (true)
                {
                    bool finished = true;
                    for (int i = 0; i < n; i++)
                    {
                        if(tArray[i].IsAlive)
                        {
                            finished = false;
                            break;
                        }
                    }
                    if (finished)
                    {
                        break;
                    }
                    Thread.Sleep(500);
                }
            }
        }

        private void ProcessEventFunction()
        {
            // A null row means every eligible job is already claimed, and the thread ends at once.
            DataRow dr = GetMonitoringFolder();
            if (dr != null)
            {
                int delaySeconds = 0;
                int.TryParse(dr["DelaySeconds"].ToString(), out delaySeconds);

                ProcessingFramework.FolderMonitorType folderMonitorType = ProcessingFramework.FolderMonitorType.FileSystemWatcher;
                int blockSize = 1000;

                string MonitoringMethod = dr["MonitoringMethod"].ToString();
                // Method "2" watches in blocks, with BlockSize defaulting to 1000 when empty or
                // unparsable. Any other value keeps the FileSystemWatcher type.
                if (MonitoringMethod == "2")
                {
                    folderMonitorType = ProcessingFramework.FolderMonitorType.Block;
                    blockSize = ToInt(dr["BlockSize"].ToString(), 1000);
                }

                // Folder to garbage collection
                List<string> FolderToClear = new List<string>();
                FolderToClear.Add(dr["PathToInputFolder"].ToString());

                // Clear queue
                Folder _folder = new Folder();
                _folder.ProcessingDelay = delaySeconds;
                _folder.QueueClear();

                // Each job's monitor gets a fixed limit of 5 processing threads, separate from the
                // MaxThreads setting. With UseFilter off the filter is "*.*".
                ProcessingFramework.ParallelProcessing monitoring =
                    new ProcessingFramework.ParallelProcessing()
                    {
                        MaxThreads = 5,
                        MonitoredFolders = new ProcessingFramework.FolderMonitor[]
                    {
                        new ProcessingFramework.FolderMonitor()
                        {
                            // monitoring settings
                            MonitorType = folderMonitorType,
                            BlockSize = blockSize,
                            RootFolder = dr["PathToInputFolder"].ToString(),
                            Subfolders = ToBool(dr["ParseSubfolders"].ToString()),
                            Filter = ToBool(dr["UseFilter"].ToString()) ? dr["Filter"].ToString() : "*.*"
                        }
                    },
                        ProcessingFunction = new ProcessingFramework.ParallelProcessingFunctionDelegate((ProcessingFramework.FolderMonitor monitoredFolder, string file) =>
                        {
                            // With no delay, each reported file goes straight to the dispatcher.
                            // Otherwise it is queued, and the loop below takes it from the queue.
                            if (delaySeconds == 0)
                            {
                                // Create job
                                Jobs.CreateJobs(dr, file);

                                // Clear folders if folder structure isn't needed
                                if (ToBool(dr["DeleteFolderStructure"].ToString()))
                                {
                                    GCF.CreateJobs(FolderToClear);
                                }
                            }
                            else
                            {
                                _folder.QueueAddFile(file);
                            }
                        })
                    };
                monitoring.Start();

                // Each pass takes at most one file from the queue and then sleeps 500 ms, so ten
                // queued files need about five seconds. Setting ShouldStop stops the collector and
                // the monitor and ends the thread.
                while (true)
                {
                    if (ShouldStop)
                    {
                        GCF.shouldStop = true;
                        monitoring.Stop(500);
                        break;
                    }

                    if (_folder.QueueHasFile())
                    {
                        // Create job
                        Jobs.CreateJobs(dr, _folder.QueueGetFile(false).FilePath);

                        // Clear folders if folder structure isn't needed
                        if (ToBool(dr["DeleteFolderStructure"].ToString()))
                        {
                            GCF.CreateJobs(FolderToClear);
                        }
                    }

                    Thread.Sleep(500);
                }
            }
        }

        DataRow GetMonitoringFolder()
        {
            // The check and the setting of InWorking happen under one lock on dtJobsTemp, so two
            // threads cannot claim the same row. Null is returned when no unclaimed event or block
            // job is left.
            foreach (DataRow row in dtJobsTemp.Rows)
            {
                lock (dtJobsTemp)
                {
                    if (ToBool(row["CheckForScan"].ToString()) && !ToBool(row["InWorking"].ToString()))
                    {
                        if (ToInt(row["MonitoringMethod"].ToString()) != 0)
                        {
                            row["InWorking"] = true;
                            return row;
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Monitoring the folders by time function
        /// </summary>
        private void MonitoringFolderTime()
        {
            // Each pass runs about once per second until Stop or close sets the flag. The flag is
            // checked after the pause, so no pass starts once Stop or close has begun.
            while (true)
            {
                Thread.Sleep(1000);

                if (ShouldStop) { break; }

                // Each pass copies the checked time-monitored jobs into dt. Jobs that are not due
                // are removed from that copy, so dtJobs itself is never deleted from here.
                var monitoringFolders = from row in dtJobs.AsEnumerable()
                                        where ToBool(row["CheckForScan"].ToString()) && ToInt(row["MonitoringMethod"].ToString()) == 0
                                        select row;

                if (monitoringFolders.Count() > 0)
                {
                    DataTable dt = monitoringFolders.CopyToDataTable<DataRow>();
                    foreach (DataRow row in dt.Rows)
                    {
                        DateTime currentTime = DateTime.Now;

                        DateTime prevTime = currentTime;

                        // noPreviousScan is true when PreviousScan is empty or unparsable. Such a
                        // job counts as due at once, and prevTime becomes now.
                        bool noPreviousScan = !DateTime.TryParse(row["PreviousScan"].ToString(), out prevTime);
                        if (noPreviousScan)
                        {
                            prevTime = currentTime;
                        }

                        // Every X minute
                        if (ToBool(row["ScanInterval"].ToString()))
                        {
                            // Interval jobs are due when PreviousScan plus TimeInterval minutes
                            // has been reached. For example, with PreviousScan 10:00 and
                            // TimeInterval 15, a pass at 10:14:59 skips the job and a pass at
                            // 10:15:00 runs it. The NextScan text written is that reached time,
                            // 10:15.
                            int MinutesFromForm = Convert.ToInt32(row["TimeInterval"].ToString());

                            DateTime NextTime = prevTime.AddMinutes(MinutesFromForm);

                            if ((NextTime - currentTime).TotalMinutes <= 0 || noPreviousScan)
                            {
                                UpdateRowFromDataTable(currentTime, NextTime.ToString("dd.MM.yyyy HH:mm"), row["ID"].ToString());
                            }
                            else
                            {
                                row.Delete();
                            }
                        }

                        // Every day at XX:XX
                        else if (!ToBool(row["ScanInterval"].ToString()))
                        {
                            // Parse date
                            DateTime dScanDate = DateTime.Now;
                            // A ScanDate that does not parse marks the job as not due on every
                            // pass.
                            bool parseDate = DateTime.TryParse(row["ScanDate"].ToString(), out dScanDate);
                            // A job whose PreviousScan already lies in this minute is not run again
                            // in it.
                            if (parseDate && (noPreviousScan || prevTime.ToString("dd.MM.yyyy HH:mm") != currentTime.ToString("dd.MM.yyyy HH:mm")))
                            {
                                // One-off jobs, with neither Daily nor Weekly set, run when
                                // ScanDate matches the current minute exactly, and NextScan
                                // becomes the Never marker.
                                if (!ToBool(row["IsDaily"].ToString()) && !ToBool(row["IsWeekly"].ToString()) &&
                                    dScanDate.ToString("dd.MM.yyyy HH:mm") == currentTime.ToString("dd.MM.yyyy HH:mm"))
                                {
                                    UpdateRowFromDataTable(currentTime, "Never", row["ID"].ToString());
                                }
                                else if (ToBool(row["IsDaily"].ToString()) && dScanDate.Hour == currentTime.Hour && dScanDate.Minute == currentTime.Minute)
                                {
                                    // Daily jobs run when hour and minute match, and NextScan is
                                    // set to one day after now.
                                    UpdateRowFromDataTable(currentTime, currentTime.AddDays(1).ToString("dd.MM.yyyy HH:mm"), row["ID"].ToString());
                                }
                                else if (ToBool(row["IsWeekly"].ToString()) && dScanDate.Hour == currentTime.Hour &&
                                    dScanDate.Minute == currentTime.Minute && dScanDate.DayOfWeek == currentTime.DayOfWeek)
                                {
                                    // Weekly jobs also need the same weekday. For example, a
                                    // ScanDate on a Monday at 08:30 runs on any Monday at 08:30,
                                    // and NextScan is set to seven days after now.
                                    UpdateRowFromDataTable(currentTime, currentTime.AddDays(7).ToString("dd.MM.yyyy HH:mm"), row["ID"].ToString());
                                }
                                else
                                {
                                    row.Delete();
                                }
                            }
                            else
                            {
                                row.Delete();
                            }
                        }
                    }
                    // AcceptChanges drops the rows marked Deleted, so only the due jobs remain
                    // counted.
                    dt.AcceptChanges();

                    if (dt.Rows.Count > 0)
                    {
                        // All due jobs go to the dispatcher in one call. The collector's folders
                        // for them are queued on a separate thread.
                        Jobs.CreateJobs(dt);

                        // Garbage collection
                        Thread GCFolderThread = new Thread(GCFolder);
                        GCFolderThread.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Update information about the next scan function
        /// </summary>
        private void UpdateInformationNextScan()
        {
            // Each pass reads the file afresh into a copy of the table's shape. It copies Counter,
            // PreviousScan and NextScan into the dtJobs rows with the same ID. Jobs that are in
            // the file but not in dtJobs are ignored.
            while (true)
            {
                XML xml = new XML();
                xml.dtJobs = dtJobs.Copy();
                xml.ReadXml(pathSettings);
                DataTable dt = xml.dtJobs;

                lock (dtJobs)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        dtJobs.AsEnumerable().Where(p => p["ID"].ToString() == dr["ID"].ToString()).ToList().ForEach(cell =>
                        {
                            cell.BeginEdit();

                            string NextScanValue = dr["NextScan"].ToString();
                            // Both the English and the German stored markers are replaced by the
                            // text from the current resources.
                            if (NextScanValue == "Missing" || NextScanValue == "Fehlt")
                            {
                                NextScanValue = CopyJoe.Properties.Resources.mesMissing;
                            }
                            else if (NextScanValue == "Never" || NextScanValue == "Nie")
                            {
                                NextScanValue = CopyJoe.Properties.Resources.mesNever;
                            }

                            cell["Counter"] = dr["Counter"].ToString();
                            cell["PreviousScan"] = dr["PreviousScan"].ToString();
                            cell["NextScan"] = NextScanValue;
                            cell.EndEdit();
                        });
                    }
                }

                // Both callers run on the UI thread. From the constructor this is the first
                // binding, so it is made here and not on a pool task that Load would race.
                DataTableToBindingSource(ref BindingSource_Folders, ref dtJobs);

                // With ShouldStop set, which is the case for both callers, this returns after one
                // pass. Otherwise it repeats every 5 seconds.
                if (ShouldStop) { break; }
                System.Threading.Thread.Sleep(5000);
            }
        }

        private void UpdateRowFromDataTable(DateTime PreviousTime, string NextTime, string ID)
        {
            // The grid is bound to dtJobs, so the change is made on the UI thread.
            if (InvokeRequired)
            {
                // Invoke waits until the UI thread has updated the row. The next pass of
                // MonitoringFolderTime therefore sees the new PreviousScan, and a daily or weekly
                // job is not run twice in one minute.
                Invoke(new Action(() => UpdateRowFromDataTable(PreviousTime, NextTime, ID)));
                return;
            }

            lock (dtJobs)
            {
                dtJobs.AsEnumerable().Where(p => p["ID"].ToString() == ID).ToList().ForEach(cell =>
                {
                    cell.BeginEdit();
                    // PreviousScan gets the time of this run, and NextScan gets the text prepared
                    // by the caller.
                    cell["PreviousScan"] = PreviousTime;
                    cell["NextScan"] = NextTime;
                    cell.EndEdit();
                });
            }

            DataTableToBindingSource(ref BindingSource_Folders, ref dtJobs);
        }

        string GetFocusControl()
        {
            try
            {
                // Returns the Name of the focused control. A control with an empty Name is
                // reported by its grandparent's name. Any exception, for example from a missing
                // grandparent, gives an empty string.
                Control focusControl = null;

                // To get hwnd for the control which is having the focus
                IntPtr focusedControlHandle = GetFocus();

                // To get the control for the handle we have received
                if (focusedControlHandle != IntPtr.Zero)
                    focusControl = Control.FromHandle(focusedControlHandle);

                // To get the parent control
                if (focusControl != null)
                {
                    // To check weather the focused control have Parent.Parent
                    if (focusControl.Name.Length == 0)
                        return focusControl.Parent.Parent.Name;

                    //return Parent name
                    return focusControl.Name;
                }
                return "";
            }
            catch
            {
                return "";
            }
        }

        private void dataGridView_Jobs_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // When focus has left the grid, for example for a button, validation is allowed
            // without checks.
            if (GetFocusControl() != "dataGridView_Jobs")
            {
                e.Cancel = false;
            }
            else
            {
                string id = CurrentID;
                if (string.IsNullOrWhiteSpace(id) == false)
                {
                    // A checked current job whose input folder overlaps another checked job is
                    // unchecked, and validation is cancelled, which keeps focus in the cell.
                    bool ForScan = ToBool(dataGridView_Jobs["CheckForScan", dataGridView_Jobs.CurrentRow.Index].Value.ToString());

                    if (ForScan)
                    {
                        if (FindingErrors())
                        {
                            dataGridView_Jobs["CheckForScan", dataGridView_Jobs.CurrentRow.Index].Value = false;
                            e.Cancel = true;
                        }
                    }
                }
            }
        }

        #region Events of dataGridView_Jobs

        private void button_Info_Click(object sender, EventArgs e)
        {
            // Shows the information dialog modally and disposes it when it closes.
            Form_Info Info = new Form_Info();
            Info.ShowDialog();
            Info.Dispose();
        }

        private void button_Settings_Click(object sender, EventArgs e)
        {
            // The dialog starts with the current thread count, and its value is read back however
            // the dialog was closed.
            Form_Settings Settings = new Form_Settings();
            Settings.MaxThreads = MaxThreads;
            Settings.ShowDialog();

            // WriteToXML then saves the new value together with the jobs, and it also refreshes
            // the registry-derived entries.
            MaxThreads = Settings.MaxThreads;
            Settings.Dispose();

            // Write to the file
            WriteToXML();
        }

        /// <summary>
        /// Resize column 
        /// </summary>
        private void dataGridView_Jobs_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Column 3, NextScan, takes the width left after columns 1 and 2 and one pixel. For
            // example, a 700-pixel grid with widths 65 and 316 gives 318. The result depends only
            // on those values, so the nested event raised by this assignment computes the same
            // width again.
            dataGridView_Jobs.Columns[3].Width = dataGridView_Jobs.Size.Width - (dataGridView_Jobs.Columns[1].Width + dataGridView_Jobs.Columns[2].Width + 1);
        }

        /// <summary>
        /// An empty handler stops the grid from showing its default dialog for data errors.
        /// </summary>
        private void dataGridView_Jobs_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Update DataGridView when the row was changed
        /// </summary>
        private void dataGridView_Jobs_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Committing at once makes a checkbox click raise CellValueChanged immediately,
            // instead of only when the cell loses focus.
            if (dataGridView_Jobs.IsCurrentCellDirty)
            {
                dataGridView_Jobs.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// SaveRecord runs before the overlap check, so the newly ticked job is already checked in
        /// dtJobs when UniquePaths compares folders.
        /// </summary>
        private void dataGridView_Jobs_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Save record
            SaveRecord();

            int checkBoxColumn = 1;
            if (e.ColumnIndex == checkBoxColumn)
            {
                if ((bool)dataGridView_Jobs[checkBoxColumn, e.RowIndex].Value == true)
                {
                    string id = CurrentID;
                    if (string.IsNullOrWhiteSpace(id) == false)
                    {
                        bool ForScan = ToBool(dataGridView_Jobs["CheckForScan", dataGridView_Jobs.CurrentRow.Index].Value.ToString());
                        if (ForScan)
                        {
                            if (FindingErrors())
                            {
                                // Unchecking raises CellValueChanged again with false, and that
                                // second call only saves the record.
                                dataGridView_Jobs["CheckForScan", dataGridView_Jobs.CurrentRow.Index].Value = false;
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Events of toolbar

        /// <summary>
        /// Each toolbar button and its matching menu item call the same method, and double-clicking
        /// a cell also opens the editor.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            NewJob();
        }

        private void mnuJobsNew_Click(object sender, EventArgs e)
        {
            NewJob();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            EditJob();
        }

        private void mnuJobsEdit_Click(object sender, EventArgs e)
        {
            EditJob();
        }

        private void dataGridView_Jobs_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            EditJob();
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            CopyJob();
        }

        private void mnuJobsCopy_Click(object sender, EventArgs e)
        {
            CopyJob();
        }

        private void btnRename_Click(object sender, EventArgs e)
        {
            RenameJob();
        }

        private void mnuJobsRename_Click(object sender, EventArgs e)
        {
            RenameJob();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteJob();
        }

        private void mnuJobsDelete_Click(object sender, EventArgs e)
        {
            DeleteJob();
        }

        #endregion

        #region Management of ownaddjobs's control buttons

        /// <summary>
        /// Refreshes the edit buttons whenever rows are added to the grid.
        /// </summary>
        private void dataGridView_Jobs_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            PanelSetting();
        }

        /// <summary>
        /// Refreshes the edit buttons whenever rows are removed from the grid, so an empty grid
        /// disables them again.
        /// </summary>
        private void dataGridView_Jobs_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            PanelSetting();
        }

        /// <summary>
        /// Mono raises no RowsAdded for rows that come through data binding, but the current cell
        /// changes after each of them, so the buttons are set here too.
        /// </summary>
        private void dataGridView_Jobs_CurrentCellChanged(object sender, EventArgs e)
        {
            PanelSetting();
        }

        #endregion

        private void dataGridView_Jobs_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report an index of -1, so only data cells get a tooltip. The tooltip is
            // rebuilt on every hover, so it reflects the current paths.
            if (e.ColumnIndex >= 0 & e.RowIndex >= 0)
            {
                DataGridViewCell cell = dataGridView_Jobs.Rows[e.RowIndex].Cells[e.ColumnIndex];
                cell.ToolTipText = JobDescription(e.RowIndex);
            }
        }

        private string JobDescription(int index)
        {
            // The grid row index is used as an index into dtJobs.Rows. Each non-blank folder adds
            // one labelled line ending in "\n". For example, a job with only input and output
            // folders gives two lines.
            DataRow dr = dtJobs.Rows[index];
            string path_input_folder = dr["PathToInputFolder"].ToString();
            string path_output_folder = dr["PathToOutputFolder"].ToString();
            string path_error_folder = dr["PathToErrorsFolder"].ToString();
            string path_archive_folder = dr["PathToArchiveFolder"].ToString();

            string description = "";

            if (string.IsNullOrWhiteSpace(path_input_folder) == false)
            {
                description += CopyJoe.Properties.Resources.InputFolder + ": " + path_input_folder + "\n";
            }

            if (string.IsNullOrWhiteSpace(path_output_folder) == false)
            {
                description += CopyJoe.Properties.Resources.OutputFolder + ": " + path_output_folder + "\n";
            }

            if (string.IsNullOrWhiteSpace(path_error_folder) == false)
            {
                description += CopyJoe.Properties.Resources.ErrorFolder + ": " + path_error_folder + "\n";
            }

            if (string.IsNullOrWhiteSpace(path_archive_folder) == false)
            {
                description += CopyJoe.Properties.Resources.ArchiveFolder + ": " + path_archive_folder + "\n";
            }

            return description;
        }
    }
}
