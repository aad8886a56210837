// Replacement for the ProcessingFramework library (ProcessingFramework.dll), which is not part of
// this project and which no package registry serves. It holds only the members CopyJoe calls:
// folders are watched (FileSystemWatcher) or listed in blocks, and each matching file is handed to
// ProcessingFunction on at most MaxThreads worker threads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace ProcessingFramework
{
    public enum FolderMonitorType { FileSystemWatcher, Block }

    public class FolderMonitor
    {
        public FolderMonitorType MonitorType { get; set; }
        public int BlockSize { get; set; }
        public string RootFolder { get; set; }
        public bool Subfolders { get; set; }
        public string Filter { get; set; }

        // "*.txt, *.doc": several masks separated by commas, matched without regard to case.
        internal bool Matches(string file)
        {
            string name = Path.GetFileName(file);
            foreach (string mask in (Filter ?? "*").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string m = mask.Trim() == "*.*" ? "*" : mask.Trim();
                string pattern = "^" + Regex.Escape(m).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
                if (Regex.IsMatch(name, pattern, RegexOptions.IgnoreCase)) return true;
            }
            return false;
        }
    }

    public delegate void ParallelProcessingFunctionDelegate(FolderMonitor monitoredFolder, string file);

    public class ParallelProcessing
    {
        public int MaxThreads { get; set; }
        public FolderMonitor[] MonitoredFolders { get; set; }
        public ParallelProcessingFunctionDelegate ProcessingFunction { get; set; }

        private readonly Queue<KeyValuePair<FolderMonitor, string>> queue = new Queue<KeyValuePair<FolderMonitor, string>>();
        private readonly HashSet<string> queued = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<FileSystemWatcher> watchers = new List<FileSystemWatcher>();
        private readonly List<Thread> threads = new List<Thread>();
        private volatile bool stopping;

        public void Start()
        {
            stopping = false;
            foreach (FolderMonitor monitor in MonitoredFolders)
            {
                FolderMonitor m = monitor;
                if (m.MonitorType == FolderMonitorType.Block)
                {
                    StartThread(() => ListBlocks(m));
                }
                else
                {
                    FileSystemWatcher watcher = new FileSystemWatcher(m.RootFolder);
                    watcher.IncludeSubdirectories = m.Subfolders;
                    watcher.Created += (s, e) => Report(m, e.FullPath);
                    watcher.Renamed += (s, e) => Report(m, e.FullPath);
                    watcher.EnableRaisingEvents = true;
                    watchers.Add(watcher);
                }
            }
            for (int i = 0; i < Math.Max(1, MaxThreads); i++)
            {
                StartThread(Work);
            }
        }

        public void Stop(int timeout)
        {
            stopping = true;
            foreach (FileSystemWatcher watcher in watchers)
            {
                watcher.Dispose();
            }
            watchers.Clear();
            lock (queue)
            {
                Monitor.PulseAll(queue);
            }
            DateTime until = DateTime.Now.AddMilliseconds(timeout);
            foreach (Thread t in threads)
            {
                t.Join(TimeSpan.FromTicks(Math.Max(0, (until - DateTime.Now).Ticks)));
            }
            threads.Clear();
        }

        private void StartThread(ThreadStart start)
        {
            Thread t = new Thread(start) { IsBackground = true };
            threads.Add(t);
            t.Start();
        }

        private void Report(FolderMonitor m, string file)
        {
            if (stopping || !File.Exists(file) || !m.Matches(file)) return;
            lock (queue)
            {
                if (queued.Add(file))
                {
                    queue.Enqueue(new KeyValuePair<FolderMonitor, string>(m, file));
                    Monitor.Pulse(queue);
                }
            }
        }

        private void ListBlocks(FolderMonitor m)
        {
            while (!stopping)
            {
                try
                {
                    SearchOption option = m.Subfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
                    foreach (string file in Directory.EnumerateFiles(m.RootFolder, "*", option).Where(m.Matches).Take(m.BlockSize > 0 ? m.BlockSize : int.MaxValue))
                    {
                        Report(m, file);
                    }
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
                Thread.Sleep(1000);
            }
        }

        private void Work()
        {
            while (true)
            {
                KeyValuePair<FolderMonitor, string> item;
                lock (queue)
                {
                    while (queue.Count == 0 && !stopping) Monitor.Wait(queue);
                    if (stopping) return;
                    item = queue.Dequeue();
                }
                ProcessingFunction(item.Key, item.Value);
                lock (queue)
                {
                    queued.Remove(item.Value);
                }
            }
        }
    }
}
