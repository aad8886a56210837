namespace CopyJoe
{
    partial class JobSettingsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblJobName = new System.Windows.Forms.Label();
            this.txtJobName = new System.Windows.Forms.TextBox();
            this.lblInputFolder = new System.Windows.Forms.Label();
            this.txtInputFolder = new System.Windows.Forms.TextBox();
            this.btnInputFolder = new System.Windows.Forms.Button();
            this.chkParseSubfolders = new System.Windows.Forms.CheckBox();
            this.chkKeepSubfolderStructure = new System.Windows.Forms.CheckBox();
            this.chkDeleteFolderStructure = new System.Windows.Forms.CheckBox();
            this.lblOutputFolder = new System.Windows.Forms.Label();
            this.txtOutputFolder = new System.Windows.Forms.TextBox();
            this.btnOutputFolder = new System.Windows.Forms.Button();
            this.lblErrorsFolder = new System.Windows.Forms.Label();
            this.txtErrorsFolder = new System.Windows.Forms.TextBox();
            this.btnErrorsFolder = new System.Windows.Forms.Button();
            this.chkUseFilter = new System.Windows.Forms.CheckBox();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.lblSort = new System.Windows.Forms.Label();
            this.cmbKindOfSort = new System.Windows.Forms.ComboBox();
            this.chkAscending = new System.Windows.Forms.CheckBox();
            this.chkUseTemplate = new System.Windows.Forms.CheckBox();
            this.txtTemplate = new System.Windows.Forms.TextBox();
            this.lblCounter = new System.Windows.Forms.Label();
            this.numCounter = new System.Windows.Forms.NumericUpDown();
            this.chkUseArchiveFolder = new System.Windows.Forms.CheckBox();
            this.txtArchiveFolder = new System.Windows.Forms.TextBox();
            this.btnArchiveFolder = new System.Windows.Forms.Button();
            this.chkKeepSubfolderStructureForArchive = new System.Windows.Forms.CheckBox();
            this.lblMonitoring = new System.Windows.Forms.Label();
            this.cmbMonitoringMethod = new System.Windows.Forms.ComboBox();
            this.lblDelaySeconds = new System.Windows.Forms.Label();
            this.numDelaySeconds = new System.Windows.Forms.NumericUpDown();
            this.lblBlockSize = new System.Windows.Forms.Label();
            this.numBlockSize = new System.Windows.Forms.NumericUpDown();
            this.rbScanInterval = new System.Windows.Forms.RadioButton();
            this.numTimeInterval = new System.Windows.Forms.NumericUpDown();
            this.rbScanDate = new System.Windows.Forms.RadioButton();
            this.dtpScanDate = new System.Windows.Forms.DateTimePicker();
            this.cmbRepeat = new System.Windows.Forms.ComboBox();
            this.lblCreatedFrom = new System.Windows.Forms.Label();
            this.dtpCreatedFrom = new System.Windows.Forms.DateTimePicker();
            this.lblCreatedTo = new System.Windows.Forms.Label();
            this.dtpCreatedTo = new System.Windows.Forms.DateTimePicker();
            this.lblModifiedFrom = new System.Windows.Forms.Label();
            this.dtpModifiedFrom = new System.Windows.Forms.DateTimePicker();
            this.lblModifiedTo = new System.Windows.Forms.Label();
            this.dtpModifiedTo = new System.Windows.Forms.DateTimePicker();
            this.lblMaxAttempts = new System.Windows.Forms.Label();
            this.numMaxAttempts = new System.Windows.Forms.NumericUpDown();
            this.lblWaitingTime = new System.Windows.Forms.Label();
            this.numWaitingTime = new System.Windows.Forms.NumericUpDown();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numCounter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDelaySeconds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBlockSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxAttempts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWaitingTime)).BeginInit();
            this.SuspendLayout();
            // 
            // lblJobName
            // 
            this.lblJobName.Location = new System.Drawing.Point(12, 15);
            this.lblJobName.Name = "lblJobName";
            this.lblJobName.Size = new System.Drawing.Size(150, 20);
            this.lblJobName.Text = Properties.Resources.JobName;
            // 
            // txtJobName
            // 
            this.txtJobName.Location = new System.Drawing.Point(170, 12);
            this.txtJobName.Name = "txtJobName";
            this.txtJobName.Size = new System.Drawing.Size(370, 23);
            // 
            // lblInputFolder
            // 
            this.lblInputFolder.Location = new System.Drawing.Point(12, 45);
            this.lblInputFolder.Name = "lblInputFolder";
            this.lblInputFolder.Size = new System.Drawing.Size(150, 20);
            this.lblInputFolder.Text = Properties.Resources.InputFolder;
            // 
            // txtInputFolder
            // 
            this.txtInputFolder.Location = new System.Drawing.Point(170, 42);
            this.txtInputFolder.Name = "txtInputFolder";
            this.txtInputFolder.Size = new System.Drawing.Size(330, 23);
            // 
            // btnInputFolder
            // 
            this.btnInputFolder.Location = new System.Drawing.Point(506, 42);
            this.btnInputFolder.Name = "btnInputFolder";
            this.btnInputFolder.Size = new System.Drawing.Size(34, 23);
            this.btnInputFolder.Text = "...";
            this.btnInputFolder.Tag = this.txtInputFolder;
            this.btnInputFolder.Click += new System.EventHandler(this.btnFolder_Click);
            // 
            // chkParseSubfolders
            // 
            this.chkParseSubfolders.AutoSize = true;
            this.chkParseSubfolders.Location = new System.Drawing.Point(170, 72);
            this.chkParseSubfolders.Name = "chkParseSubfolders";
            this.chkParseSubfolders.Size = new System.Drawing.Size(160, 24);
            this.chkParseSubfolders.Text = Properties.Resources.ParseSubfolders;
            // 
            // chkKeepSubfolderStructure
            // 
            this.chkKeepSubfolderStructure.AutoSize = true;
            this.chkKeepSubfolderStructure.Location = new System.Drawing.Point(340, 72);
            this.chkKeepSubfolderStructure.Name = "chkKeepSubfolderStructure";
            this.chkKeepSubfolderStructure.Size = new System.Drawing.Size(200, 24);
            this.chkKeepSubfolderStructure.Text = Properties.Resources.KeepSubfolderStructure;
            // 
            // chkDeleteFolderStructure
            // 
            this.chkDeleteFolderStructure.AutoSize = true;
            this.chkDeleteFolderStructure.Location = new System.Drawing.Point(170, 102);
            this.chkDeleteFolderStructure.Name = "chkDeleteFolderStructure";
            this.chkDeleteFolderStructure.Size = new System.Drawing.Size(200, 24);
            this.chkDeleteFolderStructure.Text = Properties.Resources.DeleteFolderStructure;
            // 
            // lblOutputFolder
            // 
            this.lblOutputFolder.Location = new System.Drawing.Point(12, 135);
            this.lblOutputFolder.Name = "lblOutputFolder";
            this.lblOutputFolder.Size = new System.Drawing.Size(150, 20);
            this.lblOutputFolder.Text = Properties.Resources.OutputFolder;
            // 
            // txtOutputFolder
            // 
            this.txtOutputFolder.Location = new System.Drawing.Point(170, 132);
            this.txtOutputFolder.Name = "txtOutputFolder";
            this.txtOutputFolder.Size = new System.Drawing.Size(330, 23);
            // 
            // btnOutputFolder
            // 
            this.btnOutputFolder.Location = new System.Drawing.Point(506, 132);
            this.btnOutputFolder.Name = "btnOutputFolder";
            this.btnOutputFolder.Size = new System.Drawing.Size(34, 23);
            this.btnOutputFolder.Text = "...";
            this.btnOutputFolder.Tag = this.txtOutputFolder;
            this.btnOutputFolder.Click += new System.EventHandler(this.btnFolder_Click);
            // 
            // lblErrorsFolder
            // 
            this.lblErrorsFolder.Location = new System.Drawing.Point(12, 165);
            this.lblErrorsFolder.Name = "lblErrorsFolder";
            this.lblErrorsFolder.Size = new System.Drawing.Size(150, 20);
            this.lblErrorsFolder.Text = Properties.Resources.ErrorFolder;
            // 
            // txtErrorsFolder
            // 
            this.txtErrorsFolder.Location = new System.Drawing.Point(170, 162);
            this.txtErrorsFolder.Name = "txtErrorsFolder";
            this.txtErrorsFolder.Size = new System.Drawing.Size(330, 23);
            // 
            // btnErrorsFolder
            // 
            this.btnErrorsFolder.Location = new System.Drawing.Point(506, 162);
            this.btnErrorsFolder.Name = "btnErrorsFolder";
            this.btnErrorsFolder.Size = new System.Drawing.Size(34, 23);
            this.btnErrorsFolder.Text = "...";
            this.btnErrorsFolder.Tag = this.txtErrorsFolder;
            this.btnErrorsFolder.Click += new System.EventHandler(this.btnFolder_Click);
            // 
            // chkUseFilter
            // 
            this.chkUseFilter.AutoSize = true;
            this.chkUseFilter.Location = new System.Drawing.Point(12, 192);
            this.chkUseFilter.Name = "chkUseFilter";
            this.chkUseFilter.Size = new System.Drawing.Size(150, 24);
            this.chkUseFilter.Text = Properties.Resources.UseFilter;
            // 
            // txtFilter
            // 
            this.txtFilter.Location = new System.Drawing.Point(170, 192);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(370, 23);
            // 
            // lblSort
            // 
            this.lblSort.Location = new System.Drawing.Point(12, 225);
            this.lblSort.Name = "lblSort";
            this.lblSort.Size = new System.Drawing.Size(150, 20);
            this.lblSort.Text = Properties.Resources.Sort;
            // 
            // cmbKindOfSort
            // 
            this.cmbKindOfSort.Location = new System.Drawing.Point(170, 222);
            this.cmbKindOfSort.Name = "cmbKindOfSort";
            this.cmbKindOfSort.Size = new System.Drawing.Size(160, 23);
            this.cmbKindOfSort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // chkAscending
            // 
            this.chkAscending.AutoSize = true;
            this.chkAscending.Location = new System.Drawing.Point(340, 222);
            this.chkAscending.Name = "chkAscending";
            this.chkAscending.Size = new System.Drawing.Size(150, 24);
            this.chkAscending.Text = Properties.Resources.Ascending;
            // 
            // chkUseTemplate
            // 
            this.chkUseTemplate.AutoSize = true;
            this.chkUseTemplate.Location = new System.Drawing.Point(12, 252);
            this.chkUseTemplate.Name = "chkUseTemplate";
            this.chkUseTemplate.Size = new System.Drawing.Size(150, 24);
            this.chkUseTemplate.Text = Properties.Resources.UseTemplate;
            // 
            // txtTemplate
            // 
            this.txtTemplate.Location = new System.Drawing.Point(170, 252);
            this.txtTemplate.Name = "txtTemplate";
            this.txtTemplate.Size = new System.Drawing.Size(370, 23);
            // 
            // lblCounter
            // 
            this.lblCounter.Location = new System.Drawing.Point(12, 285);
            this.lblCounter.Name = "lblCounter";
            this.lblCounter.Size = new System.Drawing.Size(150, 20);
            this.lblCounter.Text = Properties.Resources.Counter;
            // 
            // numCounter
            // 
            this.numCounter.Location = new System.Drawing.Point(170, 282);
            this.numCounter.Name = "numCounter";
            this.numCounter.Size = new System.Drawing.Size(100, 23);
            this.numCounter.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numCounter.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            // 
            // chkUseArchiveFolder
            // 
            this.chkUseArchiveFolder.AutoSize = true;
            this.chkUseArchiveFolder.Location = new System.Drawing.Point(12, 315);
            this.chkUseArchiveFolder.Name = "chkUseArchiveFolder";
            this.chkUseArchiveFolder.Size = new System.Drawing.Size(150, 20);
            this.chkUseArchiveFolder.Text = Properties.Resources.ArchiveFolder;
            // 
            // txtArchiveFolder
            // 
            this.txtArchiveFolder.Location = new System.Drawing.Point(170, 312);
            this.txtArchiveFolder.Name = "txtArchiveFolder";
            this.txtArchiveFolder.Size = new System.Drawing.Size(330, 23);
            // 
            // btnArchiveFolder
            // 
            this.btnArchiveFolder.Location = new System.Drawing.Point(506, 312);
            this.btnArchiveFolder.Name = "btnArchiveFolder";
            this.btnArchiveFolder.Size = new System.Drawing.Size(34, 23);
            this.btnArchiveFolder.Text = "...";
            this.btnArchiveFolder.Tag = this.txtArchiveFolder;
            this.btnArchiveFolder.Click += new System.EventHandler(this.btnFolder_Click);
            // 
            // chkKeepSubfolderStructureForArchive
            // 
            this.chkKeepSubfolderStructureForArchive.AutoSize = true;
            this.chkKeepSubfolderStructureForArchive.Location = new System.Drawing.Point(170, 342);
            this.chkKeepSubfolderStructureForArchive.Name = "chkKeepSubfolderStructureForArchive";
            this.chkKeepSubfolderStructureForArchive.Size = new System.Drawing.Size(200, 24);
            this.chkKeepSubfolderStructureForArchive.Text = Properties.Resources.KeepSubfolderStructure;
            // 
            // lblMonitoring
            // 
            this.lblMonitoring.Location = new System.Drawing.Point(12, 375);
            this.lblMonitoring.Name = "lblMonitoring";
            this.lblMonitoring.Size = new System.Drawing.Size(150, 20);
            this.lblMonitoring.Text = Properties.Resources.Monitoring;
            // 
            // cmbMonitoringMethod
            // 
            this.cmbMonitoringMethod.Location = new System.Drawing.Point(170, 372);
            this.cmbMonitoringMethod.Name = "cmbMonitoringMethod";
            this.cmbMonitoringMethod.Size = new System.Drawing.Size(150, 23);
            this.cmbMonitoringMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblDelaySeconds
            // 
            this.lblDelaySeconds.Location = new System.Drawing.Point(12, 405);
            this.lblDelaySeconds.Name = "lblDelaySeconds";
            this.lblDelaySeconds.Size = new System.Drawing.Size(150, 20);
            this.lblDelaySeconds.Text = Properties.Resources.DelaySeconds;
            // 
            // numDelaySeconds
            // 
            this.numDelaySeconds.Location = new System.Drawing.Point(170, 402);
            this.numDelaySeconds.Name = "numDelaySeconds";
            this.numDelaySeconds.Size = new System.Drawing.Size(100, 23);
            this.numDelaySeconds.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numDelaySeconds.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
            // 
            // lblBlockSize
            // 
            this.lblBlockSize.Location = new System.Drawing.Point(340, 405);
            this.lblBlockSize.Name = "lblBlockSize";
            this.lblBlockSize.Size = new System.Drawing.Size(90, 20);
            this.lblBlockSize.Text = Properties.Resources.BlockSize;
            // 
            // numBlockSize
            // 
            this.numBlockSize.Location = new System.Drawing.Point(440, 402);
            this.numBlockSize.Name = "numBlockSize";
            this.numBlockSize.Size = new System.Drawing.Size(100, 23);
            this.numBlockSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numBlockSize.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            // 
            // rbScanInterval
            // 
            this.rbScanInterval.AutoSize = true;
            this.rbScanInterval.Location = new System.Drawing.Point(12, 432);
            this.rbScanInterval.Name = "rbScanInterval";
            this.rbScanInterval.Size = new System.Drawing.Size(150, 24);
            this.rbScanInterval.Text = Properties.Resources.Every;
            // 
            // numTimeInterval
            // 
            this.numTimeInterval.Location = new System.Drawing.Point(170, 432);
            this.numTimeInterval.Name = "numTimeInterval";
            this.numTimeInterval.Size = new System.Drawing.Size(100, 23);
            this.numTimeInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numTimeInterval.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            // 
            // rbScanDate
            // 
            this.rbScanDate.AutoSize = true;
            this.rbScanDate.Location = new System.Drawing.Point(12, 462);
            this.rbScanDate.Name = "rbScanDate";
            this.rbScanDate.Size = new System.Drawing.Size(150, 24);
            this.rbScanDate.Text = Properties.Resources.At;
            // 
            // dtpScanDate
            // 
            this.dtpScanDate.Location = new System.Drawing.Point(170, 462);
            this.dtpScanDate.Name = "dtpScanDate";
            this.dtpScanDate.Size = new System.Drawing.Size(160, 23);
            this.dtpScanDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpScanDate.CustomFormat = "dd.MM.yyyy HH:mm";
            // 
            // cmbRepeat
            // 
            this.cmbRepeat.Location = new System.Drawing.Point(340, 462);
            this.cmbRepeat.Name = "cmbRepeat";
            this.cmbRepeat.Size = new System.Drawing.Size(120, 23);
            this.cmbRepeat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblCreatedFrom
            // 
            this.lblCreatedFrom.Location = new System.Drawing.Point(12, 495);
            this.lblCreatedFrom.Name = "lblCreatedFrom";
            this.lblCreatedFrom.Size = new System.Drawing.Size(150, 20);
            this.lblCreatedFrom.Text = Properties.Resources.CreatedFrom;
            // 
            // dtpCreatedFrom
            // 
            this.dtpCreatedFrom.Location = new System.Drawing.Point(170, 492);
            this.dtpCreatedFrom.Name = "dtpCreatedFrom";
            this.dtpCreatedFrom.Size = new System.Drawing.Size(180, 23);
            this.dtpCreatedFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpCreatedFrom.CustomFormat = "dd.MM.yyyy HH:mm";
            this.dtpCreatedFrom.ShowCheckBox = true;
            // 
            // lblCreatedTo
            // 
            this.lblCreatedTo.Location = new System.Drawing.Point(12, 525);
            this.lblCreatedTo.Name = "lblCreatedTo";
            this.lblCreatedTo.Size = new System.Drawing.Size(150, 20);
            this.lblCreatedTo.Text = Properties.Resources.CreatedTo;
            // 
            // dtpCreatedTo
            // 
            this.dtpCreatedTo.Location = new System.Drawing.Point(170, 522);
            this.dtpCreatedTo.Name = "dtpCreatedTo";
            this.dtpCreatedTo.Size = new System.Drawing.Size(180, 23);
            this.dtpCreatedTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpCreatedTo.CustomFormat = "dd.MM.yyyy HH:mm";
            this.dtpCreatedTo.ShowCheckBox = true;
            // 
            // lblModifiedFrom
            // 
            this.lblModifiedFrom.Location = new System.Drawing.Point(12, 555);
            this.lblModifiedFrom.Name = "lblModifiedFrom";
            this.lblModifiedFrom.Size = new System.Drawing.Size(150, 20);
            this.lblModifiedFrom.Text = Properties.Resources.ModifiedFrom;
            // 
            // dtpModifiedFrom
            // 
            this.dtpModifiedFrom.Location = new System.Drawing.Point(170, 552);
            this.dtpModifiedFrom.Name = "dtpModifiedFrom";
            this.dtpModifiedFrom.Size = new System.Drawing.Size(180, 23);
            this.dtpModifiedFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpModifiedFrom.CustomFormat = "dd.MM.yyyy HH:mm";
            this.dtpModifiedFrom.ShowCheckBox = true;
            // 
            // lblModifiedTo
            // 
            this.lblModifiedTo.Location = new System.Drawing.Point(12, 585);
            this.lblModifiedTo.Name = "lblModifiedTo";
            this.lblModifiedTo.Size = new System.Drawing.Size(150, 20);
            this.lblModifiedTo.Text = Properties.Resources.ModifiedTo;
            // 
            // dtpModifiedTo
            // 
            this.dtpModifiedTo.Location = new System.Drawing.Point(170, 582);
            this.dtpModifiedTo.Name = "dtpModifiedTo";
            this.dtpModifiedTo.Size = new System.Drawing.Size(180, 23);
            this.dtpModifiedTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpModifiedTo.CustomFormat = "dd.MM.yyyy HH:mm";
            this.dtpModifiedTo.ShowCheckBox = true;
            // 
            // lblMaxAttempts
            // 
            this.lblMaxAttempts.Location = new System.Drawing.Point(12, 615);
            this.lblMaxAttempts.Name = "lblMaxAttempts";
            this.lblMaxAttempts.Size = new System.Drawing.Size(150, 20);
            this.lblMaxAttempts.Text = Properties.Resources.MaxAttempts;
            // 
            // numMaxAttempts
            // 
            this.numMaxAttempts.Location = new System.Drawing.Point(170, 612);
            this.numMaxAttempts.Name = "numMaxAttempts";
            this.numMaxAttempts.Size = new System.Drawing.Size(100, 23);
            this.numMaxAttempts.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numMaxAttempts.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            // 
            // lblWaitingTime
            // 
            this.lblWaitingTime.Location = new System.Drawing.Point(340, 615);
            this.lblWaitingTime.Name = "lblWaitingTime";
            this.lblWaitingTime.Size = new System.Drawing.Size(90, 20);
            this.lblWaitingTime.Text = Properties.Resources.WaitingTime;
            // 
            // numWaitingTime
            // 
            this.numWaitingTime.Location = new System.Drawing.Point(440, 612);
            this.numWaitingTime.Name = "numWaitingTime";
            this.numWaitingTime.Size = new System.Drawing.Size(100, 23);
            this.numWaitingTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numWaitingTime.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(364, 648);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 27);
            this.btnOK.Text = Properties.Resources.OK;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(455, 648);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 27);
            this.btnCancel.Text = Properties.Resources.Cancel;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // JobSettingsForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(552, 680);
            this.Controls.Add(this.lblJobName);
            this.Controls.Add(this.txtJobName);
            this.Controls.Add(this.lblInputFolder);
            this.Controls.Add(this.txtInputFolder);
            this.Controls.Add(this.btnInputFolder);
            this.Controls.Add(this.chkParseSubfolders);
            this.Controls.Add(this.chkKeepSubfolderStructure);
            this.Controls.Add(this.chkDeleteFolderStructure);
            this.Controls.Add(this.lblOutputFolder);
            this.Controls.Add(this.txtOutputFolder);
            this.Controls.Add(this.btnOutputFolder);
            this.Controls.Add(this.lblErrorsFolder);
            this.Controls.Add(this.txtErrorsFolder);
            this.Controls.Add(this.btnErrorsFolder);
            this.Controls.Add(this.chkUseFilter);
            this.Controls.Add(this.txtFilter);
            this.Controls.Add(this.lblSort);
            this.Controls.Add(this.cmbKindOfSort);
            this.Controls.Add(this.chkAscending);
            this.Controls.Add(this.chkUseTemplate);
            this.Controls.Add(this.txtTemplate);
            this.Controls.Add(this.lblCounter);
            this.Controls.Add(this.numCounter);
            this.Controls.Add(this.chkUseArchiveFolder);
            this.Controls.Add(this.txtArchiveFolder);
            this.Controls.Add(this.btnArchiveFolder);
            this.Controls.Add(this.chkKeepSubfolderStructureForArchive);
            this.Controls.Add(this.lblMonitoring);
            this.Controls.Add(this.cmbMonitoringMethod);
            this.Controls.Add(this.lblDelaySeconds);
            this.Controls.Add(this.numDelaySeconds);
            this.Controls.Add(this.lblBlockSize);
            this.Controls.Add(this.numBlockSize);
            this.Controls.Add(this.rbScanInterval);
            this.Controls.Add(this.numTimeInterval);
            this.Controls.Add(this.rbScanDate);
            this.Controls.Add(this.dtpScanDate);
            this.Controls.Add(this.cmbRepeat);
            this.Controls.Add(this.lblCreatedFrom);
            this.Controls.Add(this.dtpCreatedFrom);
            this.Controls.Add(this.lblCreatedTo);
            this.Controls.Add(this.dtpCreatedTo);
            this.Controls.Add(this.lblModifiedFrom);
            this.Controls.Add(this.dtpModifiedFrom);
            this.Controls.Add(this.lblModifiedTo);
            this.Controls.Add(this.dtpModifiedTo);
            this.Controls.Add(this.lblMaxAttempts);
            this.Controls.Add(this.numMaxAttempts);
            this.Controls.Add(this.lblWaitingTime);
            this.Controls.Add(this.numWaitingTime);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JobSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.numCounter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDelaySeconds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBlockSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxAttempts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWaitingTime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblJobName;
        private System.Windows.Forms.TextBox txtJobName;
        private System.Windows.Forms.Label lblInputFolder;
        private System.Windows.Forms.TextBox txtInputFolder;
        private System.Windows.Forms.Button btnInputFolder;
        private System.Windows.Forms.CheckBox chkParseSubfolders;
        private System.Windows.Forms.CheckBox chkKeepSubfolderStructure;
        private System.Windows.Forms.CheckBox chkDeleteFolderStructure;
        private System.Windows.Forms.Label lblOutputFolder;
        private System.Windows.Forms.TextBox txtOutputFolder;
        private System.Windows.Forms.Button btnOutputFolder;
        private System.Windows.Forms.Label lblErrorsFolder;
        private System.Windows.Forms.TextBox txtErrorsFolder;
        private System.Windows.Forms.Button btnErrorsFolder;
        private System.Windows.Forms.CheckBox chkUseFilter;
        private System.Windows.Forms.TextBox txtFilter;
        private System.Windows.Forms.Label lblSort;
        private System.Windows.Forms.ComboBox cmbKindOfSort;
        private System.Windows.Forms.CheckBox chkAscending;
        private System.Windows.Forms.CheckBox chkUseTemplate;
        private System.Windows.Forms.TextBox txtTemplate;
        private System.Windows.Forms.Label lblCounter;
        private System.Windows.Forms.NumericUpDown numCounter;
        private System.Windows.Forms.CheckBox chkUseArchiveFolder;
        private System.Windows.Forms.TextBox txtArchiveFolder;
        private System.Windows.Forms.Button btnArchiveFolder;
        private System.Windows.Forms.CheckBox chkKeepSubfolderStructureForArchive;
        private System.Windows.Forms.Label lblMonitoring;
        private System.Windows.Forms.ComboBox cmbMonitoringMethod;
        private System.Windows.Forms.Label lblDelaySeconds;
        private System.Windows.Forms.NumericUpDown numDelaySeconds;
        private System.Windows.Forms.Label lblBlockSize;
        private System.Windows.Forms.NumericUpDown numBlockSize;
        private System.Windows.Forms.RadioButton rbScanInterval;
        private System.Windows.Forms.NumericUpDown numTimeInterval;
        private System.Windows.Forms.RadioButton rbScanDate;
        private System.Windows.Forms.DateTimePicker dtpScanDate;
        private System.Windows.Forms.ComboBox cmbRepeat;
        private System.Windows.Forms.Label lblCreatedFrom;
        private System.Windows.Forms.DateTimePicker dtpCreatedFrom;
        private System.Windows.Forms.Label lblCreatedTo;
        private System.Windows.Forms.DateTimePicker dtpCreatedTo;
        private System.Windows.Forms.Label lblModifiedFrom;
        private System.Windows.Forms.DateTimePicker dtpModifiedFrom;
        private System.Windows.Forms.Label lblModifiedTo;
        private System.Windows.Forms.DateTimePicker dtpModifiedTo;
        private System.Windows.Forms.Label lblMaxAttempts;
        private System.Windows.Forms.NumericUpDown numMaxAttempts;
        private System.Windows.Forms.Label lblWaitingTime;
        private System.Windows.Forms.NumericUpDown numWaitingTime;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
