/*
 * Runs Dispatcher end to end on temporary folders. Run turns the Job rows into a table, creates
 * the jobs and starts the dispatcher with logging on and one thread. Each test then polls with
 * WaitUntil until files leave the input folder. After that it checks output names, the job
 * counter, log lines, the errors folder and retry timing. The dispatcher is stopped in finally, so
 * a failed assertion does not leave its threads running.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using static CopyJoe.Tests.Helpers;

namespace CopyJoe.Tests
{
    public class DispatcherTests
    {
        private static Dispatcher Run(System.Data.DataTable table, int logType, string log)
        {
            // One thread keeps the files in a single sequence, so counter-based names show the
            // order in which they were taken.
            Dispatcher dispatcher = new Dispatcher { IsUsingLog = true, LogType = logType, LogPath = log, numThreads = 1 };
            dispatcher.CreateJobs(table);
            dispatcher.Start();
            return dispatcher;
        }

        [Fact]
        public void ScheduledScanCopiesUnderTheTemplateDeletesTheSourceAndLogs()
        {
            string dir = TempFolder("in");
            File.WriteAllText(Path.Combine(dir, "in", "a.txt"), "a");
            string log = Path.Combine(dir, "log", "Log.txt");
            // No filter (UseFilter off, no masks): every file is taken.
            Dispatcher dispatcher = Run(Table(Job("1", "job", Path.Combine(dir, "in"), Path.Combine(dir, "out"), "Filter", "", "Counter", "7",
                "UseTemplateForTheFileName", "True", "TemplateForTheFileName", "%COUNTER%_%JOB_NAME%_%ORIGNAME%.%ORIGEXT%")), 0, log);
            try
            {
                // The source vanishing marks the end of the job's work on it, since the job
                // deletes it after copying.
                WaitUntil(() => !File.Exists(Path.Combine(dir, "in", "a.txt")));
                // Counter 7, job "job" and a.txt fill the template to 7_job_a.txt.
                Assert.Equal("a", File.ReadAllText(Path.Combine(dir, "out", "7_job_a.txt")));
                // The counter started at 7 and one file used it, so it now holds 8.
                Assert.Equal(8, dispatcher.counters["job"]);
                Assert.Contains(File.ReadAllLines(log), l => l.Contains("Skopiowany plik: " + Path.Combine(dir, "in", "a.txt")));
                // GetErrors must give back exactly the lines written to the log file.
                Assert.Equal(File.ReadAllLines(log), dispatcher.GetErrors());
            }
            finally { dispatcher.Stop(); }
        }

        [Fact]
        public void MasksDateLimitsAndSortChooseTheFilesAndTheirOrder()
        {
            string dir = TempFolder("in");
            foreach (string name in new[] { "a.txt", "b.log", "c.txt", "d.doc", "old.txt" }) File.WriteAllText(Path.Combine(dir, "in", name), name);
            File.SetLastWriteTime(Path.Combine(dir, "in", "old.txt"), DateTime.Now.AddDays(-2));
            // The masks drop d.doc, and ModifiedFrom one day back drops old.txt, which was set to
            // two days back; a, b and c remain, numbered from the default counter 1.
            Dispatcher dispatcher = Run(Table(Job("1", "job", Path.Combine(dir, "in"), Path.Combine(dir, "out"), "UseFilter", "True", "Filter", "*.txt, *.log",
                "KindOfSort", "1", "Ascending", "False", "SelectModifiedFrom", "True", "ModifiedFrom", DateTime.Now.AddDays(-1).ToString(),
                "UseTemplateForTheFileName", "True", "TemplateForTheFileName", "%COUNTER%_%ORIGNAME%")), 0, "");
            try
            {
                // Two files stay behind: the ones the masks and date limit left out.
                WaitUntil(() => Directory.GetFiles(Path.Combine(dir, "in")).Length == 2);
                // Sorted here so the check does not depend on the order GetFiles returns; the
                // names show c, b, a were taken in that order, and the template adds no extension.
                Assert.Equal(new[] { "1_c", "2_b", "3_a" }, Directory.GetFiles(Path.Combine(dir, "out")).Select(Path.GetFileName).OrderBy(n => n));
                Assert.Equal(new[] { "d.doc", "old.txt" }, Directory.GetFiles(Path.Combine(dir, "in")).Select(Path.GetFileName).OrderBy(n => n));
            }
            finally { dispatcher.Stop(); }
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void ReadOnlyFileGoesToTheErrorsFolderAndTheLogTypeChoosesTheLines(int logType)
        {
            // The "errors" subfolder is the job's PathToErrorsFolder, where the read-only file is
            // expected to end up.
            string dir = TempFolder("in", "errors");
            string readOnly = Path.Combine(dir, "in", "r.txt");
            File.WriteAllText(readOnly, "r");
            File.SetAttributes(readOnly, FileAttributes.ReadOnly);
            File.WriteAllText(Path.Combine(dir, "in", "w.txt"), "w");
            string log = Path.Combine(dir, "Log.txt");
            // A log named without a folder is written in the current folder.
            string current = Directory.GetCurrentDirectory();
            // Makes the bare "Log.txt" passed to Run resolve to dir\Log.txt; the old folder is
            // restored in finally.
            Directory.SetCurrentDirectory(dir);
            // logType comes from the theory's data: 1 for the run that expects the read-only error
            // line, 2 for the one that expects the copied-file line.
            Dispatcher dispatcher = Run(Table(Job("1", "job", Path.Combine(dir, "in"), Path.Combine(dir, "out"), "PathToErrorsFolder", Path.Combine(dir, "errors"))), logType, "Log.txt");
            try
            {
                // Both files leave the input folder: w.txt to the output folder and r.txt to the
                // errors folder.
                WaitUntil(() => Directory.GetFiles(Path.Combine(dir, "in")).Length == 0);
                Assert.True(File.Exists(Path.Combine(dir, "errors", "r.txt")));
                Assert.True(File.Exists(Path.Combine(dir, "out", "w.txt")));
                Thread.Sleep(500);
                string[] lines = File.ReadAllLines(log);
                // 1: errors only (the read-only file), 2: events only (the copied file)
                Assert.Equal(logType == 1, lines.Any(l => l.Contains("Plik jest tylko do odczytu: " + readOnly)));
                Assert.Equal(logType == 2, lines.Any(l => l.Contains("Skopiowany plik: " + Path.Combine(dir, "in", "w.txt"))));
            }
            finally { dispatcher.Stop(); Directory.SetCurrentDirectory(current); }
        }

        [Fact]
        public void ThreadCountRaisedWhileRunningLeavesTheRunningWorkersToStopCleanly()
        {
            string dir = TempFolder("in");
            File.WriteAllText(Path.Combine(dir, "in", "a.txt"), "a");
            Exception thrown = null;
            // Records an exception from any thread that goes unhandled during the run, so a worker
            // crash fails the test instead of passing unseen.
            UnhandledExceptionEventHandler record = (s, e) => thrown = (Exception)e.ExceptionObject;
            AppDomain.CurrentDomain.UnhandledException += record;
            Dispatcher dispatcher = Run(Table(Job("1", "job", Path.Combine(dir, "in"), Path.Combine(dir, "out"))), 0, "");
            // Waits for the copy, so the single worker has started and done its work before the
            // thread count changes.
            WaitUntil(() => File.Exists(Path.Combine(dir, "out", "a.txt")));
            // Raised after Start, so the count no longer matches the workers actually running.
            dispatcher.numThreads = 3;
            // The collecting thread waits for the one worker it started, not for three.
            dispatcher.Stop();
            AppDomain.CurrentDomain.UnhandledException -= record;
            Assert.Null(thrown);
        }

        [Fact]
        public void FailedCopyIsRetriedAfterTheWaitingTimeUntilMaxAttempts()
        {
            string dir = TempFolder("in1", "in2");
            File.WriteAllText(Path.Combine(dir, "in1", "a.txt"), "a");
            File.WriteAllText(Path.Combine(dir, "in2", "b.txt"), "b");
            // A file where the output folder should be: the copy cannot create the folder.
            File.WriteAllText(Path.Combine(dir, "block1"), "");
            File.WriteAllText(Path.Combine(dir, "block2"), "");
            string log = Path.Combine(dir, "Log.txt");
            DateTime started = DateTime.Now;
            Dispatcher dispatcher = Run(Table(
                Job("1", "one", Path.Combine(dir, "in1"), Path.Combine(dir, "block1", "out"), "MaxAttempts", "3", "WaitingTime", "2"),
                Job("2", "two", Path.Combine(dir, "in2"), Path.Combine(dir, "block2", "out"), "MaxAttempts", "2", "WaitingTime", "1")), 1, log);
            try
            {
                Thread.Sleep(500);
                // Removed 0.5 s in, after job one's first attempt, so a later attempt can create
                // block1\out.
                File.Delete(Path.Combine(dir, "block1"));
                WaitUntil(() => File.Exists(Path.Combine(dir, "block1", "out", "a.txt")));
                // The copy lands no sooner than 2 s after start, which is job one's WaitingTime
                // before its retry.
                Assert.True(DateTime.Now - started >= TimeSpan.FromSeconds(2));
                WaitUntil(() => File.Exists(log));
                // Gives job two time to use up both attempts before its log lines are counted.
                Thread.Sleep(3000);
                // The second job gave up: one error line, the source is left in place.
                Assert.Single(File.ReadAllLines(log), l => l.Contains(Path.Combine(dir, "in2", "b.txt")));
                Assert.True(File.Exists(Path.Combine(dir, "in2", "b.txt")));
            }
            finally { dispatcher.Stop(); }
        }
    }
}
