/*
 * Keeps a queue of file paths with a settling delay for each file: a queued file counts as ready
 * only once ProcessingDelay seconds have passed since it was added. Every queue method takes a
 * lock on the list, and that lock also covers the dictionary of queue times. Files leave the queue
 * only through QueueGetFile(false) or QueueClear.
 */
using System;
using System.Collections.Generic;

namespace CopyJoe
{
    public class Folder
    {

        private List<QueueFile> queue = new List<QueueFile>();
        private int processingDelay = 0;
        /// <summary>
        /// Time each path was queued, keyed by the path exactly as given, while the queue itself
        /// compares paths without regard to case.
        /// </summary>
        private Dictionary<string, DateTime> filesDelay = new Dictionary<string, DateTime>();

        public int ProcessingDelay
        {
            get { return processingDelay; }

            set { processingDelay = value; }
        }

        /// <summary>
        /// Path wrapper whose equality ignores case, so List.Contains and List.Remove treat
        /// C:\In\A.txt and c:\in\a.txt as the same file.
        /// </summary>
        public class QueueFile : IEquatable<QueueFile>, IEquatable<string>
        {
            private string filePath = "";
            private string lowerFilePath = "";

            public QueueFile(string filePath)
            {
                this.filePath = filePath;
                lowerFilePath = filePath.ToLower();
            }

            public string FilePath
            {
                get { return filePath; }
            }
            public string LowerFilePath
            {
                get { return lowerFilePath; }
            }

            public bool Equals(QueueFile other)
            {
                return other.lowerFilePath == lowerFilePath;
            }

            public bool Equals(string other)
            {
                return other.ToLower() == lowerFilePath;
            }
        }

        #region Очередь
        public bool QueueHasFile()
        {
            lock (queue)
            {
                foreach (QueueFile file in queue)
                {
                    if (filesDelay.ContainsKey(file.FilePath))
                    {
                        // With ProcessingDelay 5 and a file queued at 10:00:00, a check at
                        // 10:00:03 sees 3 seconds and skips it, while a check at 10:00:06 sees 6
                        // and reports it ready.
                        if ((DateTime.Now - filesDelay[file.FilePath]).TotalSeconds < processingDelay)
                        { continue; }
                    }

                    return true;
                }
            }

            return false;
        }

        public bool QueueAddFile(string filePath)
        {
            lock (queue)
            {
                QueueFile file = new QueueFile(filePath);
                // A path already queued in any letter case is rejected with false and keeps its
                // first timestamp, so adding it again does not restart its delay.
                if (!queue.Contains(file))
                {
                    filesDelay[filePath] = DateTime.Now;
                    queue.Add(file);
                    return true;
                }

                return false;
            }
        }

        public void QueueClear()
        {
            lock (queue)
            {
                queue.Clear();
                filesDelay.Clear();
            }
        }

        public int QueueGetFilesCount()
        {
            lock (queue)
            {
                int count = 0;
                foreach (QueueFile file in queue)
                {
                    if (filesDelay.ContainsKey(file.FilePath))
                    { if ((DateTime.Now - filesDelay[file.FilePath]).TotalSeconds < processingDelay) { continue; } }

                    count++;
                }

                return count;
            }
        }

        public QueueFile QueueGetFile(bool peek)
        {
            lock (queue)
            {
                QueueFile result = null;
                foreach (QueueFile file in queue)
                {
                    if (filesDelay.ContainsKey(file.FilePath))
                    {
                        if ((DateTime.Now - filesDelay[file.FilePath]).TotalSeconds < processingDelay)
                        { continue; }

                        result = file;
                        break;
                    }
                }

                // With peek true, the first ready file in the order of adding is only looked at.
                // With peek false, that file and its timestamp are removed so it is not returned
                // twice. A null result means no file is ready yet.
                if (!peek && result != null)
                {
                    if (filesDelay.ContainsKey(result.FilePath))
                    { filesDelay.Remove(result.FilePath); }

                    queue.Remove(result);
                }

                return result;
            }
        }
        #endregion
    }
}
