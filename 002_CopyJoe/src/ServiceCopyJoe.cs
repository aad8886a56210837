/*
 * Windows service that loads copy-job definitions and settings from an XML file and runs them on
 * background threads. OnStart reads the file into the job table dtFolders and the settings
 * dictionary, configures the job dispatcher, then starts four threads: the dispatcher, a scheduler
 * loop for time-based jobs, a supervisor that starts one watcher thread per event- or
 * block-monitored job, and a folder garbage collector. The scheduler and the watchers pass due
 * jobs or single files to the shared dispatcher and request folder clearing from the shared
 * GCFolder. dtFolders doubles as the lock that orders row updates, XML saves and the stop flag.
 * OnStop sets ShouldStop, stops the dispatcher and writes the job counters and scan states back to
 * the XML file.
 */
using System.IO;
using System.ServiceProcess;
using System.Globalization;
using System.Threading;
using JobsDispatcher;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Data;
using ProcessingFramework;
using System;
using GarbageCollection.Folder;

namespace CopyJoe
{
    public class ServiceCopyJoe : ServiceBase
    {

        #region Declarations

        /// <summary>
        /// Thread for MonitoringFolderTime, the scheduler loop for jobs whose MonitoringMethod is
        /// 0.
        /// </summary>
        private Thread collectFoldersThread;
        /// <summary>
        /// Thread for MonitoringFolderEventsOrBlock, which starts and then waits on the watcher
        /// threads.
        /// </summary>
        private Thread collectFoldersThreadEventFunc;
        private Thread JobThread;
        private Thread ThreadGC;
        /// <summary>
        /// Set in OnStart and reused by the scheduler's saves and by OnStop's write-back.
        /// </summary>
        public string path_XML;
        /// <summary>
        /// Set only in OnStop, under the dtFolders lock; the scheduler and every watcher thread
        /// poll it to leave their loops.
        /// </summary>
        private bool ShouldStop = false;
        private IContainer components;

        #region services properties
        /// <summary>
        /// Reads the "MaxThreads" setting and clamps it to at least 1. A failed TryParse writes 0
        /// into Threads, so a value such as "abc" or "0" returns 1, while "4" returns 4.
        /// </summary>
        public int MaxThreads
        {
            get 
            { 
                int Threads = 1;
                if (DictionarySetting.ContainsKey("MaxThreads"))
                {
                    int.TryParse(DictionarySetting["MaxThreads"], out Threads);
                }
                if (Threads >= 1)
                {
                    return Threads;
                }
                else
                {
                    return 1;
                }
            }
            // Writes into DictionarySetting, which OnStart replaces with the file's dictionary
            // when the XML file exists.
            set { DictionarySetting["MaxThreads"] = value.ToString();}
        }
        #endregion

        /// <summary>
        /// Executes the copy jobs: it receives whole tables of due rows from the scheduler and
        /// single files from the watchers, and its per-job counters are saved in OnStop.
        /// </summary>
        private Dispatcher Jobs = new Dispatcher();
        /// <summary>
        /// Master job table, one row per job with the columns from AddColumnToDataTable; it is also
        /// the lock object for row updates, saves and the stop flag.
        /// </summary>
        private DataTable dtFolders = new DataTable();
        /// <summary>
        /// Start-up copy of dtFolders with an extra InWorking column, used so that each watcher
        /// thread claims a different job row.
        /// </summary>
        private DataTable dtFoldersTemp = new DataTable();
        private GCFolder GCF = new GCFolder();

        /// <summary>
        /// Key/value settings from the XML file; keys read here include MaxThreads, IsUsingLog,
        /// LogFolder, LogName, LogType and Lang.
        /// </summary>
        private Dictionary<string, string> DictionarySetting = new Dictionary<string, string>();
        #endregion

        public ServiceCopyJoe()
        {
            InitializeComponent();
            // The columns must exist before OnStart, because the copy of dtFolders handed to
            // Class_XML carries this schema.
            AddColumnToDataTable();
        }

        #region OnStart
        /// <summary>
        /// Run when the service starts
        /// </summary>
        /// <param name="arg"></param>
        protected override void OnStart(string[] arg)
        {
            // With the invariant culture, the parsing of numeric settings in OnStart does not
            // depend on the machine's regional format.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
            // C:\ProgramData\CopyJoe\CopyJoe.xml on Windows, the same file as the desktop program's.
            path_XML = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CopyJoe", "CopyJoe.xml");
            // Without the file, dtFolders stays empty, so no jobs run, and the defaults apply: one
            // dispatcher thread and en-US.
            if (File.Exists(path_XML))
            {
                Class_XML classXML = new Class_XML();
                classXML.dtJobs = dtFolders.Copy();
                classXML.ReadXml(path_XML);
                // The whole dictionary is replaced, so any earlier setter values are dropped.
                DictionarySetting = classXML.DictionarySettings;
                dtFolders = classXML.dtJobs.Copy();
            }
            // Logging is changed only when IsUsingLog exists; "true" in any letter case enables
            // it. LogPath is set only when both LogFolder and LogName exist, e.g. folder D:\Logs
            // and name copy give D:\Logs\copy.txt. An unparsable LogType becomes 0.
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
                            int logType = 0;
                            int.TryParse(DictionarySetting["LogType"], out logType);
                            Jobs.LogType = logType;
                        }
                    }
                }
                else
                {
                    Jobs.IsUsingLog = false;
                }
            }
            // numThreads must be set before Jobs.Start runs on JobThread below.
            Jobs.numThreads = MaxThreads;

            JobThread = new Thread(new ThreadStart(Jobs.Start));

            string langSetting="";
            // A missing or empty Lang gives en-US; after trimming and lowering, only "de-de"
            // selects German, and any other value falls back to en-US. This culture affects only
            // the dispatcher thread.
            string lang= (!DictionarySetting.TryGetValue("Lang", out langSetting)||string.IsNullOrEmpty(langSetting))?"en-US":langSetting.Trim();
            switch(lang.ToLower())
            {
                case "de-de":
                    JobThread.CurrentCulture = new CultureInfo("de-DE");
                    JobThread.CurrentUICulture = new CultureInfo("de-DE");
                    break;
                default:
                    JobThread.CurrentCulture = new CultureInfo("en-US");
                    JobThread.CurrentUICulture = new CultureInfo("en-US");
                    break;
            }

            JobThread.Start();

            // The invariant culture keeps DateTime.TryParse of the stored scan times and the
            // dd.MM.yyyy HH:mm strings independent of the machine's culture.
            collectFoldersThread = new Thread(new ThreadStart(MonitoringFolderTime));
            collectFoldersThread.CurrentCulture = CultureInfo.InvariantCulture;
            collectFoldersThread.CurrentUICulture = CultureInfo.InvariantCulture;
            collectFoldersThread.Start();

            // Runs with the default culture; it returns once all of its watcher threads have
            // ended.
            collectFoldersThreadEventFunc = new Thread(new ThreadStart(MonitoringFolderEventsOrBlock));
            collectFoldersThreadEventFunc.Start();

            // StartGC configures and starts the shared folder garbage collector.
            ThreadGC = new Thread(new ThreadStart(StartGC));
            ThreadGC.Start();

        }
        #endregion
        #region OnStop
        /// <summary>
        /// Run when the service stops
        /// </summary>
        protected override void OnStop()
        {
            // Tells the scheduler loop and each event-monitoring thread to exit at its next check.
            // The threads are not joined; the lock waits for a save of the scheduler in progress.
            lock (dtFolders)
            {
                ShouldStop = true;
            }
            // Called after the flag is set, so the scheduler no longer passes new tables to the
            // dispatcher.
            Jobs.Stop();

            Class_XML classXML = new Class_XML();
            // Each dispatcher counter is stored on the job whose JobName equals the key.
            foreach (KeyValuePair<string, int> item in Jobs.counters)
            {
                classXML.UpdateAttributeValue("JobName", item.Key, "Counter", item.Value.ToString(), path_XML);
            }
            // Every job's NextScan becomes "Missing" and PreviousScan is emptied; if an empty
            // PreviousScan is read back, the scheduler treats that job as never scanned and an
            // interval job runs in its first cycle.
            classXML.SetAttributeGroup("NextScan", "Missing", path_XML);
            classXML.SetAttributeGroup("PreviousScan", "", path_XML);
        }
        #endregion
        #region PDFSignUnlock
        /// <summary>
        /// Returns exactly the result of SysInfo.CheckInfo("2SS").
        /// </summary>
        private bool PDFSignUnlock()
        {
            if(!SysInfo.CheckInfo("2SS")) 
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion
        #region AddColumnToDataTable
        /// <summary>
        /// Add all columns for the Folders DataTable
        /// </summary>
        private void AddColumnToDataTable()
        {
            // The ID starts at 1 and rises by 1 per row; rows in copies keep their ID, which lets
            // UpdateRowFromDataTable find the master row from a copied row.
            DataColumn c_ID = new DataColumn("ID")
                              {
                                  AutoIncrement = true,
                                  AutoIncrementSeed = 1,
                                  AutoIncrementStep = 1
                              };
            dtFolders.Columns.Add(c_ID);
            dtFolders.Columns.Add("CheckForScan", typeof(bool));
            dtFolders.Columns.Add("JobName", typeof(string));
            dtFolders.Columns.Add("Information", typeof(string));
            dtFolders.Columns.Add("PathToInputFolder", typeof(string));
            dtFolders.Columns.Add("KeepSubfolderStructure", typeof(bool));
            dtFolders.Columns.Add("DeleteFolderStructure", typeof(bool));
            dtFolders.Columns.Add("PathToOutputFolder", typeof(string));
            dtFolders.Columns.Add("PathToErrorsFolder", typeof(string));
            dtFolders.Columns.Add("ParseSubfolders", typeof(bool));
            dtFolders.Columns.Add("UseFilter", typeof(bool));
            dtFolders.Columns.Add("Filter", typeof(string));
            dtFolders.Columns.Add("KindOfSort", typeof(int));
            dtFolders.Columns.Add("Ascending", typeof(bool));
            dtFolders.Columns.Add("UseTemplateForTheFileName", typeof(bool));
            dtFolders.Columns.Add("TemplateForTheFileName", typeof(string));
            dtFolders.Columns.Add("Counter", typeof(int));
            dtFolders.Columns.Add("UseArchiveFolder", typeof(bool));
            dtFolders.Columns.Add("PathToArchiveFolder", typeof(string));
            dtFolders.Columns.Add("KeepSubfolderStructureForArchive", typeof(bool));
            // 0 means scheduled by MonitoringFolderTime; any other value means a watcher thread,
            // and 2 selects block monitoring.
            dtFolders.Columns.Add("MonitoringMethod", typeof(int));
            dtFolders.Columns.Add("DelaySeconds", typeof(int));
            dtFolders.Columns.Add("BlockSize", typeof(int));
            // True runs the job every TimeInterval minutes; false runs it at ScanDate, once, daily
            // or weekly.
            dtFolders.Columns.Add("ScanInterval", typeof(bool));
            dtFolders.Columns.Add("TimeInterval", typeof(int));
            dtFolders.Columns.Add("ScanDate", typeof(DateTime));
            dtFolders.Columns.Add("IsDaily", typeof(bool));
            dtFolders.Columns.Add("IsWeekly", typeof(bool));
            dtFolders.Columns.Add("CreatedFrom", typeof(DateTime));
            dtFolders.Columns.Add("SelectCreatedFrom", typeof(bool));
            dtFolders.Columns.Add("CreatedTo", typeof(DateTime));
            dtFolders.Columns.Add("SelectCreatedTo", typeof(bool));
            dtFolders.Columns.Add("ModifiedFrom", typeof(DateTime));
            dtFolders.Columns.Add("SelectModifiedFrom", typeof(bool));
            dtFolders.Columns.Add("ModifiedTo", typeof(DateTime));
            dtFolders.Columns.Add("SelectModifiedTo", typeof(bool));
            dtFolders.Columns.Add("MaxAttempts", typeof(int));
            dtFolders.Columns.Add("WaitingTime", typeof(int));
            // Stored as text, because it holds either a formatted time or a word such as "Never".
            dtFolders.Columns.Add("NextScan", typeof(string));
            dtFolders.Columns.Add("PreviousScan", typeof(DateTime));
        }
        #endregion
        #region MonitoringFolderTime
        /// <summary>
        /// Determine which folders to scan by schedule, and they get in the Dispatcher jobs. The Dispatcher service takes the directories in charge.
        /// </summary>
        private void MonitoringFolderTime()
        {

            while (true)
            {

                if (ShouldStop)
                {
                    break;
                }

                // The 2 s sleep here plus the 10 s sleep at the end gives about a 12 s cycle. This
                // is shorter than a minute, so minute-level matches are not missed; a job whose
                // PreviousScan already lies in the current minute is not matched again.
                Thread.Sleep(2000);
                // A stop during this sleep must not write the scan states back after OnStop reset them.
                if (ShouldStop)
                {
                    break;
                }

                // Active scheduled jobs only; an empty or unparsable MonitoringMethod counts as 0.
                var folders =
                            from row in dtFolders.AsEnumerable() where ToBool(row["CheckForScan"].ToString()) && ToInt(row["MonitoringMethod"].ToString(), 0) == 0
                            select row;
                if (folders.Count() > 0)
                {
                    // The copy lets rows that are not due be deleted without touching dtFolders;
                    // the rows left over form the batch for the dispatcher.
                    DataTable dt = folders.CopyToDataTable();
                    foreach (DataRow dr in dt.Rows)
                    {
                        DateTime TimeNow = DateTime.Now;
                        DateTime PreviousTime = TimeNow;
                        // A missing or unparsable PreviousScan is replaced by now, and IsDateTime
                        // stays false to mark the job as never scanned.
                        bool IsDateTime = DateTime.TryParse(dr["PreviousScan"].ToString(), out PreviousTime);
                        if (!IsDateTime)
                        {
                            PreviousTime = TimeNow;
                        }

                        if (ToBool(dr["ScanInterval"].ToString()))
                        {
                            // With PreviousScan 10:00 and an interval of 30, the job is due at
                            // 10:30: at 10:29:50 secondsToScan is 10 and the row is dropped, while
                            // at 10:30:02 it runs and NextScan shows 10:30, the computed due time.
                            // A job with no valid PreviousScan runs at once, with NextScan at now
                            // plus the interval.
                            int interval = Convert.ToInt32(dr["TimeInterval"].ToString());
                            DateTime time = PreviousTime.AddMinutes(interval);

                            double secondsToScan = (time - TimeNow).TotalSeconds;

                            if (secondsToScan <= 0 || !IsDateTime)
                            {
                                UpdateRowFromDataTable(TimeNow, time.ToString("dd.MM.yyyy HH:mm"), dr["ID"].ToString());
                            }
                            else
                            {
                                dr.Delete();
                            }
                        }
                        else if (!ToBool(dr["ScanInterval"].ToString()))
                        {
                            DateTime ScanDate = DateTime.Now;
                            bool parseDate = DateTime.TryParse(dr["ScanDate"].ToString(), out ScanDate);
                            // A date job is checked only if ScanDate parses and the job has not
                            // already run in the current minute.
                            if (parseDate && (!IsDateTime || PreviousTime.ToString("dd.MM.yyyy HH:mm") != TimeNow.ToString("dd.MM.yyyy HH:mm")))
                            {
                                string ScanDate_ = ScanDate.ToString("dd.MM.yyyy HH:mm");

                                string TimeNow_ = TimeNow.ToString("dd.MM.yyyy HH:mm");

                                // A one-time job runs only when date, hour and minute all match
                                // the current minute; NextScan then becomes "Never".
                                if (!ToBool(dr["IsDaily"].ToString()) && !ToBool(dr["IsWeekly"].ToString()) && ScanDate_ == TimeNow_)
                                {
                                    UpdateRowFromDataTable(TimeNow, "Never", dr["ID"].ToString());
                                }
                                else
                                {
                                    // Daily and weekly jobs compare only hour and minute, e.g. a
                                    // ScanDate at 08:15 matches any cycle during 08:15; a weekly
                                    // job must also fall on the same weekday.
                                    bool ReachedTimeForScan = ScanDate.Hour == TimeNow.Hour && ScanDate.Minute == TimeNow.Minute;
                                    if (ReachedTimeForScan && ToBool(dr["IsDaily"].ToString()))
                                    {
                                        UpdateRowFromDataTable(TimeNow, TimeNow.AddDays(1).ToString("dd.MM.yyyy HH:mm"), dr["ID"].ToString());
                                    }
                                    else if (ReachedTimeForScan && ToBool(dr["IsWeekly"].ToString()) && ScanDate.DayOfWeek == TimeNow.DayOfWeek)
                                    {
                                        UpdateRowFromDataTable(TimeNow, TimeNow.AddDays(7).ToString("dd.MM.yyyy HH:mm"), dr["ID"].ToString());
                                    }
                                    else
                                    {
                                        dr.Delete();
                                    }
                                }
                            }
                            else
                            {
                                dr.Delete();
                            }
                        }
                    }
                    // AcceptChanges removes the deleted rows, so only due jobs remain in dt.
                    dt.AcceptChanges();
                    if (dt.Rows.Count > 0)
                    {
                        // OnStop sets ShouldStop under this lock before it stops the dispatcher.
                        lock (dtFolders)
                        {
                            if (!ShouldStop)
                            {
                                Jobs.CreateJobs(dt);
                            }
                        }

                        // After each batch, a separate thread queues clearing for every active
                        // scheduled job with DeleteFolderStructure set.
                        Thread GCFolderThread = new Thread(new ThreadStart(GCFolder));
                        GCFolderThread.Start();
                    }
                }

                Class_XML classXML = new Class_XML();
                // Persists PreviousScan and NextScan every cycle, so the schedule survives a
                // restart. No save follows OnStop's write of the counters and scan states.
                classXML.dtJobs = dtFolders.Copy();
                lock (dtFolders)
                {
                    if (ShouldStop)
                    {
                        break;
                    }
                    classXML.UpdateXml(path_XML);
                }
                Thread.Sleep(10000);
            }

        }
        #endregion
        #region MonitoringFolderEventsOrBlock
        /// <summary>
        ///  Page through the table with which folders should be monitored and then start a thread for each monitored folder.
        /// </summary>
        private void MonitoringFolderEventsOrBlock()
        {
            // The new InWorking column starts as DBNull, which ToBool reads as false, so every row
            // is unclaimed.
            lock (dtFolders)
            {
                dtFoldersTemp = dtFolders.Copy();
                dtFoldersTemp.Columns.Add("InWorking", typeof(bool));
            }

            var folders =
                from row in dtFoldersTemp.AsEnumerable() where ToBool(row["CheckForScan"].ToString()) && ToInt(row["MonitoringMethod"].ToString(), 0) != 0
                select row;
            if (folders.Count() > 0)
            {
                // One thread per qualifying row; each thread claims its own row through
                // GetMonitoringFolder, not by index.
                int numFolders = folders.CopyToDataTable().Rows.Count;
                Thread[] thread = new Thread[numFolders];

                for (int i = 0; i < numFolders; i++)
                {
                    thread[i] = new Thread(new ThreadStart(ProcessEventFunction));
                    thread[i].Start();
                }

                // Polls every 500 ms until all watchers have ended, which happens after ShouldStop
                // is set; with no such jobs the method returns at once.
                while (true)
                {
                    bool finished = true;
                    for (int i = 0; i < numFolders; i++)
                    {
                            if (thread[i].IsAlive)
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
        #endregion
        #region ProcessEventFunction
        /// <summary>
        /// Execute jobs through ProcessingFramework.dll and there find the monitored folders through event function or block.
        /// </summary>
        private void ProcessEventFunction()
        {
            // A null result means no unclaimed row was left, and the thread ends at once.
            DataRow dr = GetMonitoringFolder();
            if (dr != null)
            {
                // Delay and block settings come from the start-up copy, so later changes to
                // dtFolders do not reach a running watcher.
                int delaySeconds = 0;
                int.TryParse(dr["DelaySeconds"].ToString(), out delaySeconds);
                FolderMonitorType folderMonitorType = FolderMonitorType.FileSystemWatcher;
                int blockSize = 1000;
                // Only the text "2" selects block monitoring, with a BlockSize of 1000 when
                // unparsable; any other non-zero method uses a FileSystemWatcher.
                if (dr["MonitoringMethod"].ToString() == "2")
                {
                    folderMonitorType = FolderMonitorType.Block;
                    blockSize = ToInt(dr["BlockSize"].ToString(), 1000);
                }
                //For Folder clearing and garbage collection
                List<string> FolderToClear = new List<string>();
                FolderToClear.Add(dr["PathToInputFolder"].ToString());
                //ProcessingFramework.Folder fl -> Delays command. The ProcessingFramework.Folder operates on the first in - first out principle, used
                //for delay. Can also be used for observing folders without delay, therefore the if query.
                Folder fl = new Folder();
                // QueueClear drops any queued files before this Folder instance is used.
                fl.ProcessingDelay = delaySeconds;
                fl.QueueClear();
                //ProcessingFramework.ParallelProcessing pp -> For file processing. There are no delays here.
                ParallelProcessing pp;
                // Five processing threads per watched folder; the filter is "*.*" unless UseFilter
                // is set.
                pp = new ParallelProcessing
                {
                    MaxThreads = 5,
                    MonitoredFolders = new FolderMonitor[]{new FolderMonitor()
                    {
                        MonitorType = folderMonitorType,
                        BlockSize = blockSize,
                        RootFolder = dr["PathToInputFolder"].ToString(),
                        Subfolders = ToBool(dr["ParseSubfolders"].ToString()),
                        Filter = ToBool(dr["UseFilter"].ToString()) ? dr["Filter"].ToString() : "*.*"}},
                    ProcessingFunction = (monitoredFolder, file) =>
                    {
                        //Without delay the jobs are created directly, otherwise the file is added to the ProcessingFramework.Folder queue.
                        if (delaySeconds == 0)
                        {
                            // With no delay each file becomes a dispatcher job right in the
                            // callback, and clearing is queued for the input folder.
                            Jobs.CreateJobs(dr, file);
                            if (ToBool(dr["DeleteFolderStructure"].ToString()))
                            {
                                GCF.CreateJobs(FolderToClear);
                            }
                        }
                        else
                        {
                            fl.QueueAddFile(file);
                        }
                    }
                };
                pp.Start();

                //ProcessingFramework.Folder
                while (true)
                {
                    // GCF.shouldStop is shared, so the first watcher to stop also stops the
                    // collector for all jobs; pp is given 500 to stop.
                    if (ShouldStop)
                    {
                        GCF.shouldStop = true;
                        pp.Stop(500);
                        break;
                    }

                    // Takes at most one queued file per 500 ms pass and turns it into a dispatcher
                    // job.
                    if (fl.QueueHasFile())
                    {
                        Jobs.CreateJobs(dr, fl.QueueGetFile(false).FilePath);
                        if (ToBool(dr["DeleteFolderStructure"].ToString()))
                        {
                            GCF.CreateJobs(FolderToClear);
                        }
                    }
                    Thread.Sleep(500);
                }
            }
        }
        #endregion
        #region GetMonitoringFolder
        /// <summary>
        /// Uses the temporary  DataTable dtFoldersTemp (which were previously filled in the function MonitoringFolderEventsOrBlock)  to find out which directory is monitored next.
        /// </summary>
        private DataRow GetMonitoringFolder()
        {
            // The lock keeps two watcher threads from claiming the same row; rows are claimed in
            // table order.
            lock (dtFoldersTemp)
            {
                foreach (DataRow dr in dtFoldersTemp.Rows)
                {
                    if (ToBool(dr["CheckForScan"].ToString()) && !ToBool(dr["InWorking"].ToString()) && ToInt(dr["MonitoringMethod"].ToString(), 0) != 0)
                    {
                        // The returned row belongs to dtFoldersTemp, and the InWorking flag keeps
                        // later calls from returning it again.
                        dr["InWorking"] = true;
                        return dr;
                    }
                }
            }
            return null;
        }
        #endregion
        #region GCFolder
        /// <summary>
        /// Start  the GarbageCollection to clear the folder if "DeleteFolderStructure" is active.
        /// </summary>
        private void StartGC()
        {
            // The collector's thread count equals the number of active jobs, of any monitoring
            // method, that have DeleteFolderStructure set.
            GCF.shouldStop = false;
            GCF.MaxThreads = (from x in dtFolders.AsEnumerable() where (bool)x["DeleteFolderStructure"] && (bool)x["CheckForScan"] select x).Count();
            GCF.Clear();
            GCF.Start();
        }
        /// <summary>
        /// Uses the DataTable dtFolders (every job execute this function) to find out which directories have to be cleared.
        /// </summary>
        private void GCFolder()
        {
            List<string> FolderToClear = new List<string>();
            if (dtFolders != null)
            {
                for (int i = 0; i < dtFolders.Rows.Count; i++)
                {
                    // Only scheduled jobs (MonitoringMethod "0") are collected here; event and
                    // block jobs queue their own folders in ProcessEventFunction.
                    if (Convert.ToBoolean(dtFolders.Rows[i]["DeleteFolderStructure"].ToString()) && ToBool(dtFolders.Rows[i]["CheckForScan"].ToString()) && dtFolders.Rows[i]["MonitoringMethod"].ToString() == "0")
                    {
                        try
                        {
                            FolderToClear.Add(dtFolders.Rows[i]["PathToInputFolder"].ToString());
                        }
                        catch { }
                    }
                }
                GCF.CreateJobs(FolderToClear);
            }
        }
        /// <summary>
        /// Creates a clearing job for a single given directory.
        /// </summary>
        private void GCFolder(string path)
        {
            // Wraps a single path in a one-element list for GCF.CreateJobs.
            List<string> FolderToClear = new List<string>();

            try
            {
                FolderToClear.Add(path);
            }
            catch
            {
            }
            GCF.CreateJobs(FolderToClear);
        }
        #endregion
        #region UpdateRowFromDataTable
        /// <summary>
        /// To Update a value in a row where an ID is given 
        /// </summary>
        private void UpdateRowFromDataTable(DateTime PreviousTime, string NextTime, string ID)
        {
            // Runs under the same lock as the scheduler's save and OnStop's flag, so an edit
            // cannot land halfway through a save.
            lock (dtFolders)
            {
                // IDs are compared as text; every row with a matching ID is updated, and none is
                // when no row matches.
                dtFolders.AsEnumerable().Where(p => p["ID"].ToString() == ID).ToList().ForEach(cell =>
                {
                    cell.BeginEdit();
                    cell["PreviousScan"] = PreviousTime;
                    cell["NextScan"] = NextTime;
                    cell.EndEdit();
                });
            }
        }
        #endregion
        #region ToBool
        /// <summary>
        /// Convert to bool
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private bool ToBool(string str)
        {
            // Empty, whitespace or DBNull text (which gives "") and any text other than "true" or
            // "false", in any letter case, all give false.
            bool b = false;
            if (!string.IsNullOrWhiteSpace(str))
            {
                try
                {
                    b = Convert.ToBoolean(str);
                }
                catch { }
            }
            return b;
        }
        #endregion
        #region ToInt
        /// <summary>
        /// Convert to int
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private int ToInt(string str, int iValue = 0)
        {
            // The default is returned for empty, non-numeric or out-of-range text, e.g.
            // ToInt("abc", 1000) gives 1000 and ToInt("2") gives 2.
            if (!string.IsNullOrWhiteSpace(str))
            {
                try
                {
                    iValue = Convert.ToInt32(str);
                }
                catch { }
            }
            return iValue;
        }
        #endregion
        #region Component
        /// <summary>
        /// Release the used resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent, so it is disposed here only when
            // managed disposal is requested.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ServiceName is the name under which the service control manager knows this service.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ServiceName = "Service_CopyJoe";
        }
        #endregion
    }
}
