// Replacement for the GarbageCollection.Folder library, which is not part of this project and
// which no package registry serves. It holds only the members CopyJoe calls: queued folders are
// cleared of empty subfolders by MaxThreads worker threads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace GarbageCollection.Folder
{
    public class GCFolder
    {
        public volatile bool shouldStop;
        public int MaxThreads { get; set; }

        private readonly List<string> queue = new List<string>();
        private readonly List<Thread> threads = new List<Thread>();

        public void Clear()
        {
            lock (queue)
            {
                queue.Clear();
            }
        }

        public void CreateJobs(List<string> folders)
        {
            lock (queue)
            {
                foreach (string folder in folders)
                {
                    if (!queue.Contains(folder)) queue.Add(folder);
                }
            }
        }

        public void Start()
        {
            for (int i = 0; i < MaxThreads; i++)
            {
                Thread t = new Thread(Work) { IsBackground = true };
                threads.Add(t);
                t.Start();
            }
        }

        public void Stop()
        {
            shouldStop = true;
            foreach (Thread t in threads)
            {
                t.Join();
            }
            threads.Clear();
        }

        private void Work()
        {
            while (!shouldStop)
            {
                string folder = null;
                lock (queue)
                {
                    if (queue.Count > 0)
                    {
                        folder = queue[0];
                        queue.RemoveAt(0);
                    }
                }
                if (folder == null) Thread.Sleep(500);
                else DeleteEmptySubfolders(folder);
            }
        }

        // Deepest first, so a folder that held only empty folders goes as well; the folder itself stays.
        private static void DeleteEmptySubfolders(string folder)
        {
            try
            {
                foreach (string sub in Directory.GetDirectories(folder))
                {
                    DeleteEmptySubfolders(sub);
                    if (Directory.GetFileSystemEntries(sub).Length == 0) Directory.Delete(sub);
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
    }
}
