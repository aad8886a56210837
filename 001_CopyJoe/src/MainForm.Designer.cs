namespace CopyJoe
{
    partial class MainForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.dataGridView_Jobs = new System.Windows.Forms.DataGridView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel_buttons = new System.Windows.Forms.Panel();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnRename = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.button_Settings = new System.Windows.Forms.Button();
            this.button_Stop = new System.Windows.Forms.Button();
            this.button_Start = new System.Windows.Forms.Button();
            this.button_Info = new System.Windows.Forms.Button();
            this.toolTip_Jobs = new System.Windows.Forms.ToolTip(this.components);
            this.mnuJobs = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuJobsNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuJobsEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuJobsCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuJobsRename = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuJobsDelete = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Jobs)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel_buttons.SuspendLayout();
            this.mnuJobs.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView_Jobs
            // 
            resources.ApplyResources(this.dataGridView_Jobs, "dataGridView_Jobs");
            this.dataGridView_Jobs.AllowUserToAddRows = false;
            this.dataGridView_Jobs.AllowUserToDeleteRows = false;
            this.dataGridView_Jobs.AllowUserToResizeRows = false;
            this.dataGridView_Jobs.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridView_Jobs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView_Jobs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_Jobs.MultiSelect = false;
            this.dataGridView_Jobs.Name = "dataGridView_Jobs";
            this.dataGridView_Jobs.RowHeadersVisible = false;
            this.dataGridView_Jobs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.toolTip_Jobs.SetToolTip(this.dataGridView_Jobs, resources.GetString("dataGridView_Jobs.ToolTip"));
            this.dataGridView_Jobs.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_Jobs_CellDoubleClick);
            this.dataGridView_Jobs.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_Jobs_CellMouseEnter);
            this.dataGridView_Jobs.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridView_Jobs_CellValidating);
            this.dataGridView_Jobs.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_Jobs_CellValueChanged);
            this.dataGridView_Jobs.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridView_Jobs_ColumnWidthChanged);
            this.dataGridView_Jobs.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView_Jobs_CurrentCellDirtyStateChanged);
            this.dataGridView_Jobs.CurrentCellChanged += new System.EventHandler(this.dataGridView_Jobs_CurrentCellChanged);
            this.dataGridView_Jobs.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView_Jobs_DataError);
            this.dataGridView_Jobs.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView_Jobs_RowsAdded);
            this.dataGridView_Jobs.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dataGridView_Jobs_RowsRemoved);
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.panel_buttons);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.dataGridView_Jobs);
            this.panel2.Name = "panel2";
            this.toolTip_Jobs.SetToolTip(this.panel2, resources.GetString("panel2.ToolTip"));
            // 
            // panel_buttons
            // 
            resources.ApplyResources(this.panel_buttons, "panel_buttons");
            this.panel_buttons.Controls.Add(this.btnEdit);
            this.panel_buttons.Controls.Add(this.btnCopy);
            this.panel_buttons.Controls.Add(this.btnRename);
            this.panel_buttons.Controls.Add(this.btnDelete);
            this.panel_buttons.Controls.Add(this.btnNew);
            this.panel_buttons.Name = "panel_buttons";
            this.toolTip_Jobs.SetToolTip(this.panel_buttons, resources.GetString("panel_buttons.ToolTip"));
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.FlatAppearance.BorderSize = 0;
            this.btnEdit.Name = "btnEdit";
            this.toolTip_Jobs.SetToolTip(this.btnEdit, resources.GetString("btnEdit.ToolTip"));
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnCopy
            // 
            resources.ApplyResources(this.btnCopy, "btnCopy");
            this.btnCopy.FlatAppearance.BorderSize = 0;
            this.btnCopy.Name = "btnCopy";
            this.toolTip_Jobs.SetToolTip(this.btnCopy, resources.GetString("btnCopy.ToolTip"));
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnRename
            // 
            resources.ApplyResources(this.btnRename, "btnRename");
            this.btnRename.FlatAppearance.BorderSize = 0;
            this.btnRename.Name = "btnRename";
            this.toolTip_Jobs.SetToolTip(this.btnRename, resources.GetString("btnRename.ToolTip"));
            this.btnRename.UseVisualStyleBackColor = true;
            this.btnRename.Click += new System.EventHandler(this.btnRename_Click);
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.Name = "btnDelete";
            this.toolTip_Jobs.SetToolTip(this.btnDelete, resources.GetString("btnDelete.ToolTip"));
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnNew
            // 
            resources.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.FlatAppearance.BorderSize = 0;
            this.btnNew.Name = "btnNew";
            this.toolTip_Jobs.SetToolTip(this.btnNew, resources.GetString("btnNew.ToolTip"));
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            this.toolTip_Jobs.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
            // 
            // button_Settings
            // 
            resources.ApplyResources(this.button_Settings, "button_Settings");
            this.button_Settings.FlatAppearance.BorderSize = 0;
            this.button_Settings.Name = "button_Settings";
            this.toolTip_Jobs.SetToolTip(this.button_Settings, resources.GetString("button_Settings.ToolTip"));
            this.button_Settings.UseVisualStyleBackColor = true;
            this.button_Settings.Click += new System.EventHandler(this.button_Settings_Click);
            // 
            // button_Stop
            // 
            resources.ApplyResources(this.button_Stop, "button_Stop");
            this.button_Stop.FlatAppearance.BorderSize = 0;
            this.button_Stop.Name = "button_Stop";
            this.toolTip_Jobs.SetToolTip(this.button_Stop, resources.GetString("button_Stop.ToolTip"));
            this.button_Stop.UseVisualStyleBackColor = true;
            this.button_Stop.Click += new System.EventHandler(this.button_Stop_Click);
            // 
            // button_Start
            // 
            resources.ApplyResources(this.button_Start, "button_Start");
            this.button_Start.FlatAppearance.BorderSize = 0;
            this.button_Start.Name = "button_Start";
            this.toolTip_Jobs.SetToolTip(this.button_Start, resources.GetString("button_Start.ToolTip"));
            this.button_Start.UseVisualStyleBackColor = true;
            this.button_Start.Click += new System.EventHandler(this.button_Start_Click);
            // 
            // button_Info
            // 
            resources.ApplyResources(this.button_Info, "button_Info");
            this.button_Info.FlatAppearance.BorderSize = 0;
            this.button_Info.Name = "button_Info";
            this.toolTip_Jobs.SetToolTip(this.button_Info, resources.GetString("button_Info.ToolTip"));
            this.button_Info.UseVisualStyleBackColor = true;
            this.button_Info.Click += new System.EventHandler(this.button_Info_Click);
            // 
            // mnuJobs
            // 
            resources.ApplyResources(this.mnuJobs, "mnuJobs");
            this.mnuJobs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuJobsNew,
            this.mnuJobsEdit,
            this.mnuJobsCopy,
            this.mnuJobsRename,
            this.mnuJobsDelete});
            this.mnuJobs.Name = "mnuMain";
            this.toolTip_Jobs.SetToolTip(this.mnuJobs, resources.GetString("mnuJobs.ToolTip"));
            // 
            // mnuJobsNew
            // 
            resources.ApplyResources(this.mnuJobsNew, "mnuJobsNew");
            this.mnuJobsNew.Name = "mnuJobsNew";
            this.mnuJobsNew.Click += new System.EventHandler(this.mnuJobsNew_Click);
            // 
            // mnuJobsEdit
            // 
            resources.ApplyResources(this.mnuJobsEdit, "mnuJobsEdit");
            this.mnuJobsEdit.Name = "mnuJobsEdit";
            this.mnuJobsEdit.Click += new System.EventHandler(this.mnuJobsEdit_Click);
            // 
            // mnuJobsCopy
            // 
            resources.ApplyResources(this.mnuJobsCopy, "mnuJobsCopy");
            this.mnuJobsCopy.Name = "mnuJobsCopy";
            this.mnuJobsCopy.Click += new System.EventHandler(this.mnuJobsCopy_Click);
            // 
            // mnuJobsRename
            // 
            resources.ApplyResources(this.mnuJobsRename, "mnuJobsRename");
            this.mnuJobsRename.Name = "mnuJobsRename";
            this.mnuJobsRename.Click += new System.EventHandler(this.mnuJobsRename_Click);
            // 
            // mnuJobsDelete
            // 
            resources.ApplyResources(this.mnuJobsDelete, "mnuJobsDelete");
            this.mnuJobsDelete.Name = "mnuJobsDelete";
            this.mnuJobsDelete.Click += new System.EventHandler(this.mnuJobsDelete_Click);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button_Info);
            this.Controls.Add(this.button_Start);
            this.Controls.Add(this.button_Stop);
            this.Controls.Add(this.button_Settings);
            this.Controls.Add(this.panel2);
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.toolTip_Jobs.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Jobs)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel_buttons.ResumeLayout(false);
            this.mnuJobs.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dataGridView_Jobs;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button button_Settings;
        private System.Windows.Forms.Button button_Stop;
        private System.Windows.Forms.Button button_Start;
        private System.Windows.Forms.Button button_Info;
        private System.Windows.Forms.ToolTip toolTip_Jobs;
        private System.Windows.Forms.ContextMenuStrip mnuJobs;
        private System.Windows.Forms.ToolStripMenuItem mnuJobsNew;
        private System.Windows.Forms.ToolStripMenuItem mnuJobsEdit;
        private System.Windows.Forms.ToolStripMenuItem mnuJobsCopy;
        private System.Windows.Forms.ToolStripMenuItem mnuJobsRename;
        private System.Windows.Forms.ToolStripMenuItem mnuJobsDelete;
        private System.Windows.Forms.Panel panel_buttons;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnRename;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnNew;
    }
}
