/*
 * Shared helpers for the tests. They build jobs as string dictionaries with a full set of default
 * columns and turn them into a dtJobs DataTable. That table feeds the dispatcher directly or is
 * written as the settings file through XML. Other helpers run bodies on an STA thread and poll
 * with WaitUntil. Modal forms, message boxes included, are answered from WinForms timers that find
 * them in Application.OpenForms and reach private members by reflection. SettingsFileTest saves
 * the shared settings file before each test and puts it back afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The programs share one settings file, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CopyJoe.Tests
{
    static class Helpers
    {
        /// <summary>
        /// Fixed machine-wide path under CommonApplicationData, the file WriteSettings overwrites
        /// and SettingsFileTest restores.
        /// </summary>
        public static readonly string SettingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CopyJoe", "CopyJoe.xml");

        public static string TempFolder(params string[] sub)
        {
            // The "N" format gives 32 hex digits without hyphens, so each call gets a fresh
            // folder; the folders are left in place.
            string path = Path.Combine(Path.GetTempPath(), "cj" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            foreach (string s in sub) Directory.CreateDirectory(Path.Combine(path, s));
            return path;
        }

        /// <summary>A job with every value the programs read; pairs ("Name", "value", ...) override the defaults.</summary>
        public static Dictionary<string, string> Job(string id, string name, string input, string output, params string[] pairs)
        {
            string now = DateTime.Now.ToString();
            var job = new Dictionary<string, string>
            {
                { "ID", id }, { "CheckForScan", "True" }, { "JobName", name }, { "PathToInputFolder", input },
                { "KeepSubfolderStructure", "False" }, { "DeleteFolderStructure", "False" }, { "PathToOutputFolder", output },
                { "PathToErrorsFolder", "" }, { "ParseSubfolders", "False" }, { "UseFilter", "False" }, { "Filter", "*.*" },
                { "KindOfSort", "2" }, { "Ascending", "True" }, { "UseTemplateForTheFileName", "False" }, { "TemplateForTheFileName", "" },
                { "Counter", "1" }, { "UseArchiveFolder", "False" }, { "PathToArchiveFolder", "" }, { "KeepSubfolderStructureForArchive", "False" },
                { "MonitoringMethod", "0" }, { "DelaySeconds", "0" }, { "BlockSize", "1000" }, { "ScanInterval", "True" }, { "TimeInterval", "1" },
                { "ScanDate", now }, { "IsDaily", "False" }, { "IsWeekly", "False" },
                { "SelectCreatedFrom", "False" }, { "CreatedFrom", now }, { "SelectCreatedTo", "False" }, { "CreatedTo", now },
                { "SelectModifiedFrom", "False" }, { "ModifiedFrom", now }, { "SelectModifiedTo", "False" }, { "ModifiedTo", now },
                { "NextScan", "" }, { "PreviousScan", "" }, { "MaxAttempts", "5" }, { "WaitingTime", "1" }
            };
            // Pairs are read two at a time; an odd count makes pairs[i + 1] throw
            // IndexOutOfRangeException on the last name.
            for (int i = 0; i < pairs.Length; i += 2) job[pairs[i]] = pairs[i + 1];
            return job;
        }

        public static DataTable Table(params Dictionary<string, string>[] jobs)
        {
            DataTable table = new DataTable("dtJobs");
            // Columns come from the first job only, and values are placed by position, so every
            // job must list the same keys in the same order.
            foreach (string column in jobs[0].Keys) table.Columns.Add(column);
            foreach (var job in jobs) table.Rows.Add(job.Values.Cast<object>().ToArray());
            return table;
        }

        /// <summary>Writes the settings file the way the desktop program does, through its XML class.</summary>
        public static void WriteSettings(Dictionary<string, string> settings, params Dictionary<string, string>[] jobs)
        {
            XML xml = new XML();
            xml.dtJobs = Table(jobs);
            // A null settings argument writes an empty dictionary.
            xml.DictionarySettings = settings ?? new Dictionary<string, string>();
            xml.WriteXml(SettingsPath);
        }

        /// <summary>A daily job due this minute, with a.txt in its input folder; returns the job's folder.</summary>
        public static string DailyJobDueNow()
        {
            string dir = TempFolder("in");
            File.WriteAllText(Path.Combine(dir, "in", "a.txt"), "a");
            WriteSettings(null, Job("1", "daily", Path.Combine(dir, "in"), Path.Combine(dir, "out"), "ScanInterval", "False", "IsDaily", "True",
                "ScanDate", DateTime.Now.ToString()));
            return dir;
        }

        public static void WaitUntil(Func<bool> done, int seconds = 30)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            // Polls every 100 ms, pumping messages so that WinForms timers and forms on the
            // calling thread keep running while it waits.
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
            // Checks done once more, so a run that times out after the default 30 s fails here.
            Assert.True(done());
        }

        /// <summary>Runs the test body on its own STA thread, as the program's UI thread.</summary>
        public static void OnUiThread(Action body)
        {
            Exception error = null;
            // Any exception is caught on the thread and rethrown below. ExceptionDispatchInfo
            // keeps its original stack trace on the test's own thread.
            Thread thread = new Thread(() => { try { body(); } catch (Exception e) { error = e; } });
            // WinForms forms and dialogs are meant to run on an STA thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>When a modal form that fits shows up, answer it (fill it in and close it).</summary>
        public static void Answer(Func<Form, bool> fits, Action<Form> answer)
        {
            // A WinForms timer ticks through the message loop of the thread that created it, so
            // its ticks run inside a modal ShowDialog loop on that thread.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // Only visible forms count, so one that has been created but not shown, or has
                // already closed, is passed over.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && fits(f));
                if (form == null) return;
                // Stopped before answer runs, so answer runs once; if answer opens another modal
                // form, this timer cannot tick into it again.
                timer.Stop();
                answer(form);
            };
            timer.Start();
        }

        public static void AnswerMessage(DialogResult result, List<string> texts = null)
        {
            Answer(f => f.GetType().Name == "MessageBoxForm", f =>
            {
                // Reads the box's text from a non-public field named msgbox_text by reflection.
                if (texts != null) texts.Add(Field<string>(f, "msgbox_text"));
                // Setting DialogResult on a modal form closes it and ends its ShowDialog.
                f.DialogResult = result;
            });
        }

        public static object Call(object target, string method, params object[] args)
        {
            // Only non-public instance methods are found; an unknown name makes GetMethod return
            // null, so Invoke throws NullReferenceException.
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        public static T Field<T>(object target, string name)
        {
            // Public or non-public instance fields; the value is cast to T, so a wrong T throws
            // InvalidCastException.
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(target);
        }
    }

    /// <summary>Keeps the settings file that was there before a test and puts it back afterwards.</summary>
    public abstract class SettingsFileTest : IDisposable
    {
        /// <summary>
        /// Read in the constructor, and xUnit creates a test class instance for each test, so each
        /// test saves the file as it was before that test ran.
        /// </summary>
        private readonly byte[] saved = File.Exists(Helpers.SettingsPath) ? File.ReadAllBytes(Helpers.SettingsPath) : null;

        public void Dispose()
        {
            // Puts the saved bytes back, or deletes the file a test created when none existed
            // before.
            if (saved != null) File.WriteAllBytes(Helpers.SettingsPath, saved);
            else File.Delete(Helpers.SettingsPath);
        }
    }
}
