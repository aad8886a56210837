/*
 * Runs the Windows service class against a written settings file by calling its private start and
 * stop methods by name, then polls the folders and the settings file for the service's work. The
 * start test covers a watching job, a job listing its folder once and a job reading subfolders.
 * Other tests check that the scan state is written each cycle and taken back on stop, and that a
 * daily job runs once in its minute. The service's own settings class must read the file twice and
 * write a copy to a chosen path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Xunit;
using static CopyJoe.Tests.Helpers;

namespace CopyJoe.Tests
{
    public class ServiceTests : SettingsFileTest
    {
        private static string Attribute(string jobName, string attribute)
        {
            // The file is loaded fresh on each call, so values written by the running service are
            // seen; Single throws unless exactly one job has the name.
            return XDocument.Load(SettingsPath).Root.Elements("job").Single(j => (string)j.Attribute("JobName") == jobName).Attribute(attribute).Value;
        }

        [Fact]
        public void OnStartRunsEventAndBlockJobsAndClearsEmptySubfolders()
        {
            string dir = TempFolder("events/a/b", "events/c", "block/sub", "deep/sub");
            File.WriteAllText(Path.Combine(dir, "events", "c", "keep.tmp"), "");
            foreach (string name in new[] { "block/x.txt", "block/y.log", "block/z.doc", "block/sub/w.txt", "deep/sub/v.txt" }) File.WriteAllText(Path.Combine(dir, name), name);
            // Method 1 picks up new.txt written after start; method 2 moves the files that already
            // exist.
            WriteSettings(null,
                Job("1", "events", Path.Combine(dir, "events"), Path.Combine(dir, "out1"), "MonitoringMethod", "1", "ParseSubfolders", "True",
                    "UseFilter", "True", "Filter", "*.txt", "DeleteFolderStructure", "True"),
                Job("2", "block", Path.Combine(dir, "block"), Path.Combine(dir, "out2"), "MonitoringMethod", "2", "UseFilter", "True", "Filter", "*.txt,*.log"),
                Job("3", "deep", Path.Combine(dir, "deep"), Path.Combine(dir, "out3"), "MonitoringMethod", "2", "ParseSubfolders", "True"));
            ServiceCopyJoe service = new ServiceCopyJoe();
            Call(service, "OnStart", new object[] { new string[0] });
            try
            {
                // One second passes before new.txt is written, so the file appears only after the
                // service has started.
                System.Threading.Thread.Sleep(1000);
                File.WriteAllText(Path.Combine(dir, "events", "new.txt"), "new");
                WaitUntil(() => File.Exists(Path.Combine(dir, "out1", "new.txt")));
                WaitUntil(() => File.Exists(Path.Combine(dir, "out2", "x.txt")) && File.Exists(Path.Combine(dir, "out2", "y.log")));
                // "deep" reads subfolders, so sub/v.txt is moved and lands directly in out3.
                WaitUntil(() => File.Exists(Path.Combine(dir, "out3", "v.txt")));
                // DeleteFolderStructure removes the emptied a/b, while c stays because keep.tmp is
                // still in it.
                WaitUntil(() => !Directory.Exists(Path.Combine(dir, "events", "a")));
                Assert.True(Directory.Exists(Path.Combine(dir, "events", "c")));
                // Block listing without subfolders and outside the masks leaves these alone.
                Assert.True(File.Exists(Path.Combine(dir, "block", "z.doc")));
                Assert.True(File.Exists(Path.Combine(dir, "block", "sub", "w.txt")));
            }
            finally { Call(service, "OnStop"); }
        }

        [Fact]
        public void ScheduledJobWritesItsStateEveryCycleAndOnStopResetsIt()
        {
            string dir = TempFolder("in");
            File.WriteAllText(Path.Combine(dir, "in", "a.txt"), "a");
            WriteSettings(null,
                Job("1", "scheduled", Path.Combine(dir, "in"), Path.Combine(dir, "out"), "Counter", "5",
                    "UseTemplateForTheFileName", "True", "TemplateForTheFileName", "%COUNTER%.%ORIGEXT%"),
                Job("2", "unticked", Path.Combine(dir, "none"), Path.Combine(dir, "out"), "CheckForScan", "False", "NextScan", "x"));
            ServiceCopyJoe service = new ServiceCopyJoe();
            Call(service, "OnStart", new object[] { new string[0] });
            try
            {
                WaitUntil(() => File.Exists(Path.Combine(dir, "out", "5.txt")));
                // A non-empty PreviousScan shows that the state was written to the file during a
                // cycle.
                WaitUntil(() => Attribute("scheduled", "PreviousScan") != "");
                Assert.Matches(@"^\d\d\.\d\d\.\d{4} \d\d:\d\d$", Attribute("scheduled", "NextScan"));
            }
            finally { Call(service, "OnStop"); }
            // Read after OnStop, so the saved counter reflects the one copied file.
            Assert.Equal("6", Attribute("scheduled", "Counter"));
            foreach (string job in new[] { "scheduled", "unticked" })
            {
                Assert.Equal("Missing", Attribute(job, "NextScan"));
                Assert.Equal("", Attribute(job, "PreviousScan"));
            }
        }

        [Fact]
        public void DailyJobRunsOnceInItsMinute()
        {
            // Two scheduler cycles, about 12 s apart, must fall into the job's minute.
            while (DateTime.Now.Second > 30) Thread.Sleep(500);
            string dir = DailyJobDueNow();
            ServiceCopyJoe service = new ServiceCopyJoe();
            Call(service, "OnStart", new object[] { new string[0] });
            try
            {
                WaitUntil(() => File.Exists(Path.Combine(dir, "out", "a.txt")));
                File.WriteAllText(Path.Combine(dir, "in", "b.txt"), "b");
                // Fifteen seconds covers the next cycle, so b.txt still in the input folder shows
                // that no second run happened in the minute.
                Thread.Sleep(15000);
                Assert.True(File.Exists(Path.Combine(dir, "in", "b.txt")));
            }
            finally { Call(service, "OnStop"); }
        }

        [Fact]
        public void SettingsClassReadsTheFileTwiceAndWritesANewFileWhereItIsTold()
        {
            WriteSettings(new Dictionary<string, string> { { "MaxThreads", "4" } }, Job("1", "job", "/a", "/b"));
            Class_XML xml = new Class_XML { dtJobs = Table(Job("0", "", "", "")).Clone() };
            xml.ReadXml(SettingsPath);
            xml.ReadXml(SettingsPath);
            Assert.Equal("4", xml.DictionarySettings["MaxThreads"]);
            string file = Path.Combine(TempFolder(), "chosen", "jobs.xml");
            xml.WriteXml(file);
            // The copy written to the chosen path keeps the job read from the settings file.
            Assert.Equal("job", XDocument.Load(file).Root.Element("job").Attribute("JobName").Value);
        }
    }
}
