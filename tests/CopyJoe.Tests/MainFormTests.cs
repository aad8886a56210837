/*
 * Drives the desktop main form on a UI thread against a settings file that each test writes first,
 * and checks both the grid the user sees and the data table behind it. The helpers open and show
 * the form, reach its private grid, move the current row and call private event handlers by name.
 * A dialog opened by a handler is answered by a callback registered before the click. The callback
 * reads and fills the dialog's controls and presses a button, so by the time the click returns the
 * test can check what the dialog showed and what the form stored. Tests that start scanning call
 * the stop handler in a finally block, so it also runs when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using Xunit;
using static CopyJoe.Tests.Helpers;

namespace CopyJoe.Tests
{
    public class MainFormTests : SettingsFileTest
    {
        /// <summary>
        /// Show raises the form's load handling and DoEvents drains pending window messages, so the
        /// grid is filled before a test reads it; callers either dispose the form or close it
        /// themselves.
        /// </summary>
        private static MainForm Open()
        {
            MainForm form = new MainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static DataGridView Grid(MainForm form)
        {
            return Field<DataGridView>(form, "dataGridView_Jobs");
        }

        /// <summary>
        /// Column 1 is the tick column (the overlap test edits cell [1, row] and checks
        /// CheckForScan), and setting the current cell moves the current row that the Edit, Copy,
        /// Rename and Delete handlers act on.
        /// </summary>
        private static void Select(MainForm form, int row)
        {
            Grid(form).CurrentCell = Grid(form).Rows[row].Cells[1];
        }

        /// <summary>
        /// The handler is called directly with the form as sender, so the button's Enabled state
        /// plays no part.
        /// </summary>
        private static void Click(MainForm form, string handler)
        {
            Call(form, handler, form, EventArgs.Empty);
        }

        private static IEnumerable<string> Column(MainForm form, string column)
        {
            // ToList takes a snapshot, so a result already read does not change with the grid;
            // WaitUntil callers call this again on each poll to see fresh values.
            return Grid(form).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[column].Value.ToString()).ToList();
        }

        /// <summary>
        /// Job takes an id, a name, an input and an output folder, then attribute name/value pairs;
        /// the two jobs here are rows 0 and 1 in the tests below.
        /// </summary>
        private static void TwoJobs(Dictionary<string, string> settings = null)
        {
            WriteSettings(settings, Job("1", "first", "/a", "/b", "NextScan", "Missing"), Job("2", "second", "/c", "/d", "NextScan", "14.12.2026 10:00"));
        }

        [Fact]
        public void OpenShowsTheJobsOfTheSettingsFileAtTheSavedRow()
        {
            // EndPosition holds the saved grid row: with 1, the form must open with the second job
            // current.
            TwoJobs(new Dictionary<string, string> { { "EndPosition", "1" } });
            OnUiThread(() =>
            {
                using (MainForm form = Open())
                {
                    Assert.Equal(new[] { "first", "second" }, Column(form, "JobName"));
                    Assert.Equal(new[] { "Missing", "14.12.2026 10:00" }, Column(form, "NextScan"));
                    Assert.Equal(1, Grid(form).CurrentRow.Index);
                    // A job is selected and nothing is running, so Edit is enabled and Stop is
                    // not.
                    Assert.True(Field<Button>(form, "btnEdit").Enabled);
                    Assert.False(Field<Button>(form, "button_Stop").Enabled);
                }
            });
        }

        [Fact]
        public void NewJobProposesANameAndOkAddsTheRow()
        {
            TwoJobs();
            OnUiThread(() =>
            {
                using (MainForm form = Open())
                {
                    string proposed = null;
                    Form dialog = null;
                    // The callback is registered before the click because the dialog is closed by
                    // the time the click handler returns.
                    Answer(f => f is JobSettingsForm, f =>
                    {
                        dialog = f;
                        proposed = Field<TextBox>(f, "txtJobName").Text;
                        Field<TextBox>(f, "txtInputFolder").Text = "/in";
                        Field<TextBox>(f, "txtOutputFolder").Text = "/out";
                        Field<NumericUpDown>(f, "numTimeInterval").Value = 15;
                        Field<Button>(f, "btnOK").PerformClick();
                    });
                    Click(form, "btnNew_Click");
                    // Two jobs exist, so the proposed name carries the number 3.
                    Assert.Equal("new job (3)", proposed);
                    DataRow row = form.dtJobs.Rows[2];
                    // Only the name, folders and interval were filled in, so the remaining columns
                    // hold the dialog's defaults for a new job: not ticked, KindOfSort 2,
                    // MaxAttempts 5.
                    Assert.Equal(new object[] { "new job (3)", "/in", "/out", 15, false, 2, 5 },
                        new[] { row["JobName"], row["PathToInputFolder"], row["PathToOutputFolder"], row["TimeInterval"], row["CheckForScan"], row["KindOfSort"], row["MaxAttempts"] });
                    Assert.Equal(3, Grid(form).Rows.Count);
                    // The form disposes the dialog once it is closed, not just hides it.
                    Assert.True(dialog.IsDisposed);
                }
            });
        }

        [Fact]
        public void EditShowsTheJobAndOkStoresTheChange()
        {
            TwoJobs();
            OnUiThread(() =>
            {
                using (MainForm form = Open())
                {
                    Select(form, 1);
                    string shown = null;
                    Form dialog = null;
                    Answer(f => f is JobSettingsForm, f =>
                    {
                        dialog = f;
                        // The dialog must be filled from row 1, the selected job, and not from the
                        // first row.
                        shown = Field<TextBox>(f, "txtJobName").Text + " " + Field<TextBox>(f, "txtInputFolder").Text;
                        Field<TextBox>(f, "txtOutputFolder").Text = "/new";
                        // The combo index is stored unchanged as MonitoringMethod, so index 2
                        // reads back as 2.
                        Field<ComboBox>(f, "cmbMonitoringMethod").SelectedIndex = 2;
                        Field<Button>(f, "btnOK").PerformClick();
                    });
                    Click(form, "btnEdit_Click");
                    Assert.Equal("second /c", shown);
                    Assert.Equal(new object[] { "second", "/new", 2 }, new[] { form.dtJobs.Rows[1]["JobName"], form.dtJobs.Rows[1]["PathToOutputFolder"], form.dtJobs.Rows[1]["MonitoringMethod"] });
                    Assert.True(dialog.IsDisposed);
                }
            });
        }

        [Fact]
        public void CopyStartsFromTheSelectedJobWithANewName()
        {
            TwoJobs();
            OnUiThread(() =>
            {
                using (MainForm form = Open())
                {
                    Select(form, 0);
                    Form dialog = null;
                    // OK is pressed without changes, so the new row keeps whatever the dialog was
                    // given.
                    Answer(f => f is JobSettingsForm, f => { dialog = f; Field<Button>(f, "btnOK").PerformClick(); });
                    Click(form, "btnCopy_Click");
                    // The copy takes the folders of selected row 0 but not its name; it gets the
                    // next proposed name and is appended as row 2.
                    Assert.Equal(new object[] { "new job (3)", "/a", "/b" }, new[] { form.dtJobs.Rows[2]["JobName"], form.dtJobs.Rows[2]["PathToInputFolder"], form.dtJobs.Rows[2]["PathToOutputFolder"] });
                    Assert.True(dialog.IsDisposed);
                }
            });
        }

        [Fact]
        public void RenameChangesTheName()
        {
            TwoJobs();
            OnUiThread(() =>
            {
                using (MainForm form = Open())
                {
                    Select(form, 0);
                    string shown = null;
                    Form dialog = null;
                    Answer(f => f is Form_RenameJob, f =>
                    {
                        dialog = f;
                        shown = Field<TextBox>(f, "txtJobName").Text;
                        Field<TextBox>(f, "txtJobName").Text = "renamed";
                        Field<Button>(f, "btnOK").PerformClick();
                    });
                    Click(form, "btnRename_Click");
                    // The rename dialog opens with the selected job's current name.
                    Assert.Equal("first", shown);
                    Assert.Equal(new[] { "renamed", "second" }, Column(form, "JobName"));
                    Assert.True(dialog.IsDisposed);
                }
            });
        }

        [Fact]
        public void DeleteRemovesTheJobOnlyOnYes()
        {
            TwoJobs();
            OnUiThread(() =>
            {
                using (MainForm form = Open())
                {
                    Select(form, 1);
                    List<string> messages = new List<string>();
                    // With No, both rows stay; the same confirmation text is expected again for
                    // the Yes run.
                    AnswerMessage(DialogResult.No, messages);
                    Click(form, "btnDelete_Click");
                    Assert.Equal(2, form.dtJobs.Rows.Count);
                    AnswerMessage(DialogResult.Yes, messages);
                    Click(form, "btnDelete_Click");
                    // Both the table and the grid must lose the row, checked one after the other.
                    Assert.Equal(new[] { "first" }, form.dtJobs.AsEnumerable().Select(r => r["JobName"]));
                    Assert.Equal(new[] { "first" }, Column(form, "JobName"));
                    Assert.Equal(new[] { "Delete the selected job?", "Delete the selected job?" }, messages);
                    // The grid shows what is edited after the delete.
                    Answer(f => f is JobSettingsForm, f => { Field<TextBox>(f, "txtJobName").Text = "edited"; Field<Button>(f, "btnOK").PerformClick(); });
                    Click(form, "btnEdit_Click");
                    Assert.Equal(new[] { "edited" }, Column(form, "JobName"));
                }
            });
        }

        [Fact]
        public void TickingAJobWhoseInputFolderOverlapsAnotherTickedJobIsRefused()
        {
            // "outer" is ticked, as jobs are when CheckForScan is not given. "/x/sub" lies inside
            // "/x", so ticking it must be refused. "/xy" only shares the text "/x" and is a
            // separate folder, so ticking it must be accepted, which shows the check compares
            // folder boundaries, not plain string prefixes.
            WriteSettings(null, Job("1", "outer", "/x", "/o1"), Job("2", "inner", "/x/sub", "/o2", "CheckForScan", "False"),
                Job("3", "apart", "/xy", "/o3", "CheckForScan", "False"));
            OnUiThread(() =>
            {
                using (MainForm form = Open())
                {
                    List<string> messages = new List<string>();
                    AnswerMessage(DialogResult.OK, messages);
                    Select(form, 1);
                    Grid(form)[1, 1].Value = true;
                    // The refusal message is waited for, then the tick must have been taken back
                    // in the table.
                    WaitUntil(() => messages.Count == 1);
                    Assert.False((bool)form.dtJobs.Rows[1]["CheckForScan"]);
                    Select(form, 2);
                    Grid(form)[1, 2].Value = true;
                    Assert.True((bool)form.dtJobs.Rows[2]["CheckForScan"]);
                    // Exactly one message in total shows that the second tick raised none.
                    Assert.Equal(new[] { "The input folders of the jobs ticked for scanning must not be the same or lie inside one another." }, messages);
                }
            });
        }

        [Fact]
        public void StartCopiesTheFilesOfATickedScheduledJobAndShowsTheNextScan()
        {
            // TempFolder returns a root folder with the named subfolder created under it.
            string dir = TempFolder("in");
            File.WriteAllText(Path.Combine(dir, "in", "a.txt"), "a");
            WriteSettings(null, Job("1", "job", Path.Combine(dir, "in"), Path.Combine(dir, "out")));
            OnUiThread(() =>
            {
                using (MainForm form = Open())
                {
                    Click(form, "button_Start_Click");
                    try
                    {
                        // The file counts as copied only once it is in the output folder and gone
                        // from the input folder.
                        WaitUntil(() => File.Exists(Path.Combine(dir, "out", "a.txt")) && !File.Exists(Path.Combine(dir, "in", "a.txt")));
                        WaitUntil(() => Column(form, "NextScan").Single() != "");
                        // NextScan must hold a date and time to the minute, written with dots
                        // between the date parts.
                        Assert.Matches(@"^\d\d\.\d\d\.\d{4} \d\d:\d\d$", Column(form, "NextScan").Single());
                        // While running, Start is disabled and Stop enabled.
                        Assert.False(Field<Button>(form, "button_Start").Enabled);
                        Assert.True(Field<Button>(form, "button_Stop").Enabled);
                    }
                    finally { Click(form, "button_Stop_Click"); }
                }
            });
        }

        [Fact]
        public void StartRunsADailyJobOnceInItsMinute()
        {
            while (DateTime.Now.Second > 45) Thread.Sleep(500);
            string dir = DailyJobDueNow();
            OnUiThread(() =>
            {
                using (MainForm form = Open())
                {
                    Click(form, "button_Start_Click");
                    try
                    {
                        WaitUntil(() => File.Exists(Path.Combine(dir, "out", "a.txt")));
                        // b.txt is written after the minute's run, so if it is still in the input
                        // folder 4 s later, no second run happened in that minute.
                        File.WriteAllText(Path.Combine(dir, "in", "b.txt"), "b");
                        DateTime until = DateTime.Now.AddSeconds(4);
                        WaitUntil(() => DateTime.Now > until);
                        Assert.True(File.Exists(Path.Combine(dir, "in", "b.txt")));
                    }
                    finally { Click(form, "button_Stop_Click"); }
                }
            });
        }

        [Fact]
        public void StopTakesTheCountersBackAndResetsTheScanStatesInTheFile()
        {
            string dir = TempFolder("in");
            File.WriteAllText(Path.Combine(dir, "in", "a.txt"), "a");
            // With Counter 3 and the template %COUNTER%, the copied file is named "3" and the
            // counter moves on to 4.
            WriteSettings(null, Job("1", "job", Path.Combine(dir, "in"), Path.Combine(dir, "out"), "Counter", "3",
                    "UseTemplateForTheFileName", "True", "TemplateForTheFileName", "%COUNTER%"),
                Job("2", "idle", "/none", "/none2", "CheckForScan", "False", "NextScan", "x", "PreviousScan", "y"));
            OnUiThread(() =>
            {
                using (MainForm form = Open())
                {
                    Click(form, "button_Start_Click");
                    // Stop is clicked only after the copy is seen, so one counter step has been
                    // used.
                    WaitUntil(() => File.Exists(Path.Combine(dir, "out", "3")));
                    Click(form, "button_Stop_Click");
                    Assert.Equal(4, form.dtJobs.Rows[0]["Counter"]);
                    // Both jobs show "Missing" after stop, including "idle", whose NextScan was
                    // "x".
                    Assert.Equal(new[] { "Missing", "Missing" }, Column(form, "NextScan"));
                    Assert.True(Field<Button>(form, "button_Start").Enabled);
                }
            });
            // Read after the form is disposed: every job in the file has NextScan "Missing" and an
            // empty PreviousScan, so "idle"'s "y" is cleared too.
            foreach (XElement job in XDocument.Load(SettingsPath).Root.Elements("job"))
            {
                Assert.Equal("Missing", job.Attribute("NextScan").Value);
                Assert.Equal("", job.Attribute("PreviousScan").Value);
            }
        }

        [Fact]
        public void SettingsStoresMaxThreadsOnOkAndKeepsItOnCancel()
        {
            TwoJobs(new Dictionary<string, string> { { "MaxThreads", "3" } });
            // The log settings are taken from the program's registry key.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\CopyJoe")) key.SetValue("LogName", "Journal");
            OnUiThread(() =>
            {
                using (MainForm form = Open())
                {
                    decimal shown = 0;
                    Form dialog = null;
                    Answer(f => f is Form_Settings, f =>
                    {
                        dialog = f;
                        shown = Field<NumericUpDown>(f, "numMaxThreads").Value;
                        Field<NumericUpDown>(f, "numMaxThreads").Value = 7;
                        Field<Button>(f, "btnOK").PerformClick();
                    });
                    Click(form, "button_Settings_Click");
                    // The dialog is filled from the MaxThreads entry of the settings file.
                    Assert.Equal(3, shown);
                    Assert.True(dialog.IsDisposed);
                    // The file is polled until the new value appears in the settings element.
                    WaitUntil(() => XDocument.Load(SettingsPath).Root.Element("settings").Attribute("MaxThreads").Value == "7");
                    // On OK, the log name taken from the registry is also written into the
                    // settings file.
                    Assert.Equal("Journal", XDocument.Load(SettingsPath).Root.Element("settings").Attribute("LogName").Value);
                    Answer(f => f is Form_Settings, f =>
                    {
                        Field<NumericUpDown>(f, "numMaxThreads").Value = 9;
                        Field<Button>(f, "btnCancel").PerformClick();
                    });
                    Click(form, "button_Settings_Click");
                    // Cancel discards the 9 that was typed, so the form keeps 7.
                    Assert.Equal(7, form.MaxThreads);
                }
            });
            // Removes the registry value set above.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\CopyJoe")) key.DeleteValue("LogName");
        }

        [Fact]
        public void InfoShowsTheProgramNameAndVersion()
        {
            TwoJobs();
            OnUiThread(() =>
            {
                using (MainForm form = Open())
                {
                    string shown = null;
                    Form dialog = null;
                    Answer(f => f is Form_Info, f =>
                    {
                        dialog = f;
                        shown = Field<Label>(f, "lblProduct").Text;
                        Field<Button>(f, "btnClose").PerformClick();
                    });
                    Click(form, "button_Info_Click");
                    // The label shows the program name followed by the assembly version.
                    Assert.Equal("CopyJoe " + typeof(MainForm).Assembly.GetName().Version, shown);
                    Assert.True(dialog.IsDisposed);
                }
            });
        }

        [Fact]
        public void CloseWhileRunningSavesEverythingAndTheNextLaunchStartsAgainWhereItWas()
        {
            string dir = TempFolder("in");
            File.WriteAllText(Path.Combine(dir, "in", "a.txt"), "a");
            WriteSettings(null, Job("1", "job", Path.Combine(dir, "in"), Path.Combine(dir, "out"), "Counter", "3",
                    "UseTemplateForTheFileName", "True", "TemplateForTheFileName", "%COUNTER%"),
                Job("2", "other", "/o", "/p", "CheckForScan", "False"));
            OnUiThread(() =>
            {
                // No using block here, because the form is closed inside this callback and a
                // second form is opened later.
                MainForm form = Open();
                Click(form, "button_Start_Click");
                WaitUntil(() => File.Exists(Path.Combine(dir, "out", "3")));
                form.Location = new Point(123, 45);
                // Closing while a scan runs asks for confirmation, answered here with Yes.
                AnswerMessage(DialogResult.Yes);
                form.Close();
                // StartProgram set to "True" in the file is what makes the next launch resume
                // scanning.
                WaitUntil(() => File.ReadAllText(SettingsPath).Contains("StartProgram=\"True\""));
            });
            // The service reads what the desktop program wrote.
            Class_XML serviceXml = new Class_XML { dtJobs = Table(Job("0", "", "", "")) };
            serviceXml.ReadXml(SettingsPath);
            Assert.Equal(new[] { "job", "other" }, serviceXml.dtJobs.AsEnumerable().Select(r => r["JobName"].ToString()));
            // One file was copied on counter 3 before the close, so 4 must have been saved.
            Assert.Equal("4", serviceXml.dtJobs.Rows[0]["Counter"].ToString());
            OnUiThread(() =>
            {
                using (MainForm form = Open())
                {
                    try
                    {
                        // An enabled Stop button on the new form shows that scanning resumed, and
                        // the saved location is restored.
                        Assert.True(Field<Button>(form, "button_Stop").Enabled);
                        Assert.Equal(new Point(123, 45), form.Location);
                    }
                    finally { Click(form, "button_Stop_Click"); }
                }
            });
        }

        [Fact]
        public void SettingsFileKeepsDefaultsCanBeReadTwiceAndGetsMissingAttributes()
        {
            // BlockSize is written empty to check that reading falls back to the default.
            WriteSettings(new Dictionary<string, string> { { "MaxThreads", "4" } }, Job("1", "job", "/a", "/b", "BlockSize", ""));
            XDocument doc = XDocument.Load(SettingsPath);
            // The PreviousScan attribute is removed so SetAttributeGroup has to add it back.
            doc.Root.Element("job").Attribute("PreviousScan").Remove();
            doc.Save(SettingsPath);
            // Clone gives an empty table with the job columns, so only rows from the file appear.
            XML xml = new XML { dtJobs = Table(Job("0", "", "", "")).Clone() };
            xml.ReadXml(SettingsPath);
            // A second read of the same file must not fail or change the values checked below.
            xml.ReadXml(SettingsPath);
            Assert.Equal("4", xml.DictionarySettings["MaxThreads"]);
            // The empty BlockSize comes back as the default "1000".
            Assert.Equal("1000", xml.dtJobs.Rows[0]["BlockSize"]);
            xml.SetAttributeGroup("PreviousScan", "", SettingsPath);
            // After the call, the removed PreviousScan attribute exists again with the given empty
            // value.
            Assert.Equal("", XDocument.Load(SettingsPath).Root.Element("job").Attribute("PreviousScan").Value);
        }

        [Fact]
        public void TooltipListsTheFoldersOfTheJob()
        {
            WriteSettings(null, Job("1", "job", "/in", "/out", "PathToErrorsFolder", "/err", "PathToArchiveFolder", "/arch"));
            OnUiThread(() =>
            {
                using (MainForm form = Open())
                {
                    // Entering column 2 of row 0 must set that cell's tooltip.
                    Call(form, "dataGridView_Jobs_CellMouseEnter", Grid(form), new DataGridViewCellEventArgs(2, 0));
                    // The tooltip lists the four folders, each on its own line ending in a
                    // newline.
                    Assert.Equal("Input folder: /in\nOutput folder: /out\nErrors folder: /err\nArchive folder: /arch\n", Grid(form).Rows[0].Cells[2].ToolTipText);
                }
            });
        }
    }
}
