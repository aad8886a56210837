using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using System.Data;


namespace CopyJoe
{
    public class Dispatcher
    {
        private Dictionary<String, Job> jobs = new Dictionary<String, Job>(); //хранилище заданий
        /// <summary>
        /// Next counter value per job name; shared across all files of that job and advanced when a
        /// job is handed out.
        /// </summary>
        public Dictionary<String, int> counters = new Dictionary<String, int>(); //хранилище счетчиков
        private List<String> errors = new List<String>(); //хранилище ошибок

        public bool IsUsingLog { get; set; }//использование лог-файла
        public string LogPath { get; set; } //путь к лог-файлу

        public int LogType { get; set; } //тип логирования

        private int _numThreads; //кол-во потоков
        public int numThreads //обёртка
        {
            get
            {
                if (_numThreads > 0) return _numThreads; else return 1;
            }
            set
            {
                _numThreads = value;
            }
        }

        public String[] GetErrors() //метод возвращает массив ошибок
        {
            return errors.ToArray();
        }


        private Thread collectFilesThread; //поток, управляющий другими потоками

        //извлечение задания из списка заданий
        //он возвращает первый в списке незапущенный на данный момент и еще не выполненный на этапе 
        //копирования и/или архивирования результат
        internal Job GetNextJob()
        {
            // Worker threads and CreateJobs share this dictionary, so every access goes through
            // this lock.
            lock (jobs) //блокировка доступа к хранилищу заданий
            {
                //перебор значений коллекции jobs
                foreach (Job j in jobs.Values)
                {
                    //если значения проходят проверку на соответствие, то возвращается то значение, которое соответсвует проверке
                    if (!j.Working && ((j.CountAttempts > 0 && j.AllowedStartTime <= DateTime.Now) || j.CountAttempts == 0) && j.CountAttempts < j.MaxAttempts)
                    {

                        //если в шаблоне имени присутствет счетчик и в задании не задано конкретное значение счетчика, то оно задается
                        //перед выполнением самого задания
                        if (j.Template.Contains("%COUNTER%") && j.Counter == -1)
                        {
                            // counters is read here under a second lock; a job name missing from
                            // counters throws KeyNotFoundException.
                            lock (counters)
                            {
                                j.Counter = counters[j.JobName];
                                counters[j.JobName]++;
                            }
                        }
                        // A new process ID is taken on every hand-out, so one file's retries carry
                        // different IDs in the log.
                        j.ID = ProcessID.ID;
                        // Set inside the jobs lock so two workers can't take the same job.
                        j.Working = true;
                        return j;
                    }
                }
            }

            return null;
        }

        public bool GetShouldStop
        {
            get { return shouldStop; }
        }


        //удалить задание из хранилища
        internal void RemoveJob(Job job)
        {
            lock(jobs)
            {
                // Keyed by full file path, the same key CreateJobs uses.
                jobs.Remove(job.FilePath);
            }
        }

        //запуск распредилителя заданий
        public void Start()
        {
            collectFilesThread = new Thread(CollectFiles);
            // Copies the caller's culture so resource strings and date formats match the starting
            // thread.
            collectFilesThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            collectFilesThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            collectFilesThread.Start();
        }

        private bool shouldStop; //флаг, останавливающий работу рабочих потоков

        //метод, остановливающий распределитель заданий
        public void Stop()
        {
            // Workers check this flag only between steps, so a step in progress finishes first.
            shouldStop = true; //рабочие потоки видят, что они должны прекратить работу
            //ожидание закрытия рабочих потоков перед их переводом
            if (collectFilesThread != null)
                while (collectFilesThread.IsAlive)
                    Thread.Sleep(100);

            lock (jobs) //очистка хранилища заданий
            {
                // Jobs still waiting for retry are discarded; the next CreateJobs must find the
                // files again.
                jobs.Clear();
            }

            //возврат значения в 0
            shouldStop = false; //рабочие потоки уже закрыты, значит флаг можно возвращать в 0
        }


        //собирает файлы для дальнейшей работы с ними
        private void CollectFiles()
        {
            // numThreads is read once here; changing it afterwards doesn't affect running workers.
            int count = numThreads;
            Thread[] threads = new Thread[count];
            //запуск потока, управляющего рабочими потоками
            for (int i = 0; i < count; i++)
            {
                threads[i] = new Thread(ProcessJobs);
                //считывание текущих значений времени и языка из основного потока
                threads[i].CurrentCulture = Thread.CurrentThread.CurrentCulture;
                threads[i].CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                threads[i].Start();
            }

            //ожидание окончания работы рабочих потоков
            while (true)
            {
                // Polls every 500 ms because the workers are not joined; this thread ends once all
                // workers have exited.
                Boolean finished = true;
                //если все его рабочие потоки остановились, то сообщить об этом остальным процессам
                for (int i = 0; i < count; i++)
                {
                    if (threads[i].IsAlive)
                    {
                        finished = false;
                        break;
                    }
                }

                //если все потоки остановлены, то прекратить их ждать
                if (finished) break;

                Thread.Sleep(500);
            }
        }


        //создание заданий по всем строкам настроек
        public void CreateJobs(DataTable folders)
        {
            if (folders != null)
            {
                for(int j = 0; j < folders.Rows.Count; j++)
                {

                    String inputFolder = folders.Rows[j]["PathToInputFolder"].ToString(); //путь к входной папке
                    // Convert.ToBoolean accepts only "True"/"False" text (any case); other text
                    // throws and aborts the whole call, including rows not yet read.
                    Boolean KeepSubfolderStructure = Convert.ToBoolean(folders.Rows[j]["KeepSubfolderStructure"].ToString()); //сохранение структуры каталогов
                    String pathToOutputFolder = folders.Rows[j]["PathToOutputFolder"].ToString(); //путь к выходной папке

                    Boolean processSubfolders = Convert.ToBoolean(folders.Rows[j]["ParseSubfolders"].ToString()); //подключить вложенные папки

                    Boolean useFilter = Convert.ToBoolean(folders.Rows[j]["UseFilter"].ToString()); //использование фильтра
                    String filters = folders.Rows[j]["Filter"].ToString(); //сами фильтры *.txt, *.doc и тп

                    String JobName = folders.Rows[j]["JobName"].ToString(); //получение имени задания

                    //параметры сортировки
                    int kindOfSort =  Convert.ToInt32(folders.Rows[j]["KindOfSort"].ToString()); //вид сортировки(по имени или дате)
                    Boolean ascending =  Convert.ToBoolean(folders.Rows[j]["Ascending"].ToString()); //по возрастанию

                    //параметры архивации
                    Boolean useArchiveFolder = Convert.ToBoolean(folders.Rows[j]["UseArchiveFolder"].ToString()); //использовать архив
                    String pathArchiveFolder = folders.Rows[j]["PathToArchiveFolder"].ToString(); //путь к архиву
                    Boolean KeepSubfolderStructureForArchive = Convert.ToBoolean(folders.Rows[j]["KeepSubfolderStructureForArchive"].ToString()); //сохранение структуры каталогов

                    //параметры шаблонов
                    Boolean UseTemplateForTheFileName = Convert.ToBoolean(folders.Rows[j]["UseTemplateForTheFileName"].ToString()); //для использования шаблонов
                    String TemplateForTheFileName = folders.Rows[j]["TemplateForTheFileName"].ToString(); //шаблоны

                    //параметры обработки ошибок
                    String pathToErrorsFolder = folders.Rows[j]["PathToErrorsFolder"].ToString(); //путь к папке ошибок
                    int MaxAttempts = Convert.ToInt32(folders.Rows[j]["MaxAttempts"].ToString()); //максимальное количество попыток
                    int WaitingTime = Convert.ToInt32(folders.Rows[j]["WaitingTime"].ToString()); //время ожидания до повторной попытки

                    //начальное значение счетчика
                    int Counter = Convert.ToInt32(folders.Rows[j]["Counter"].ToString());

                    //следующие параметры - для ручной настройки таймфреймов
                    Boolean SelectCreatedFrom = (folders.Rows[j]["SelectCreatedFrom"].ToString().ToUpper() == "TRUE");
                    // The date columns are parsed even when their flag is off, so they must always
                    // hold a valid date.
                    DateTime CreatedFrom = Convert.ToDateTime(folders.Rows[j]["CreatedFrom"].ToString());
                    Boolean SelectCreatedTo = (folders.Rows[j]["SelectCreatedTo"].ToString().ToUpper() == "TRUE");
                    DateTime CreatedTo = Convert.ToDateTime(folders.Rows[j]["CreatedTo"].ToString());
                    Boolean SelectModifiedFrom = (folders.Rows[j]["SelectModifiedFrom"].ToString().ToUpper() == "TRUE");
                    DateTime ModifiedFrom = Convert.ToDateTime(folders.Rows[j]["ModifiedFrom"].ToString());
                    Boolean SelectModifiedTo = (folders.Rows[j]["SelectModifiedTo"].ToString().ToUpper() == "TRUE");
                    DateTime ModifiedTo = Convert.ToDateTime(folders.Rows[j]["ModifiedTo"].ToString());

                    try
                    {
                        // Add throws for a repeated job name; the exception is swallowed so the
                        // counter keeps its running value rather than the configured start.
                        // Workers take counters under the same lock.
                        lock (counters)
                        {
                            counters.Add(JobName, Counter); //установка начального значения счетчика для текущиего задания
                        }

                    }
                    catch { } //если задание уже есть - игнорирует без ошибки

                    //обрабатывается сразу же несколько фильтров
                    // Without UseFilter every file is taken, as the event and block path does.
                    String[] filtArray = (useFilter ? filters : "*.*").Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                    String template = null; //для создания шаблонов
                    if (UseTemplateForTheFileName) //если используется шаблон имени
                    {
                        template = TemplateForTheFileName;
                    }

                    //создание списка заданий
                    List<Job> List = new List<Job>();

                    //для каждого фильтра из списка
                    foreach (String mask in filtArray)
                    {
                        //найденные файлы добавляются в List
                       AddFilesToList(JobName, ref List, inputFolder, KeepSubfolderStructure, pathToOutputFolder, mask.Trim(), processSubfolders, useArchiveFolder, pathArchiveFolder, KeepSubfolderStructureForArchive, UseTemplateForTheFileName, template, pathToErrorsFolder, MaxAttempts, WaitingTime);
                    }
                        // Filtering and sorting apply to the combined result of all masks; a file
                        // matching two masks appears twice in the list.
                        FilterFiles(ref List, SelectCreatedFrom, CreatedFrom, SelectCreatedTo, CreatedTo, SelectModifiedFrom, ModifiedFrom, SelectModifiedTo, ModifiedTo);
                   
                    //затем происходит сортировка
                    SortList(ref List, kindOfSort, ascending);

                    //для каждой позиции списка создаётся отдельное задание на копирование (объект) с параметрами, 
                    //полученными при исполнении метода CreateJobs (из настроек,полученных из db)
                    foreach (Job job in List)
                    {
                        lock (jobs) //блокировка list
                        {
                            try
                            {
                                // A file already queued is not replaced; the existing job is reset
                                // to start over from the copy stage.
                                jobs.Add(job.FilePath, job);
                            }
                            catch (ArgumentException)
                            {
                                // Clearing Error bumps CountAttempts through its setter, so
                                // CountAttempts must be zeroed after it.
                                jobs[job.FilePath].Error = "";
                                jobs[job.FilePath].CountAttempts = 0;
                                jobs[job.FilePath].Status = Job.jobStatus.collected;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Queues a single given file with a row's settings, without masks, date limits or sorting.
        /// </summary>
        public void CreateJobs(DataRow dr, String file)
        //создание задания согласно заранее подготовленой DataTable
        {
            //получение параметров конфигурации из заранее подготовленной DataTable

            String inputFolder = dr["PathToInputFolder"].ToString();
            Boolean KeepSubfolderStructure =
                Convert.ToBoolean(dr["KeepSubfolderStructure"].ToString());
            String pathToOutputFolder = dr["PathToOutputFolder"].ToString();
            Boolean processSubfolders =
                Convert.ToBoolean(dr["ParseSubfolders"].ToString());
            Boolean useFilter =
                Convert.ToBoolean(dr["UseFilter"].ToString());
            String filters = dr["Filter"].ToString();
            String JobName = dr["JobName"].ToString();
            int kindOfSort =
                Convert.ToInt32(dr["KindOfSort"].ToString());
            Boolean ascending =
                Convert.ToBoolean(dr["Ascending"].ToString());

            Boolean useArchiveFolder =
                Convert.ToBoolean(dr["UseArchiveFolder"].ToString());
            String pathArchiveFolder = dr["PathToArchiveFolder"].ToString();
            Boolean KeepSubfolderStructureForArchive =
                Convert.ToBoolean(dr["KeepSubfolderStructureForArchive"].ToString());

            Boolean UseTemplateForTheFileName =
                Convert.ToBoolean(dr["UseTemplateForTheFileName"].ToString());
            String TemplateForTheFileName =
                dr["TemplateForTheFileName"].ToString();

            String pathToErrorsFolder =
                dr["PathToErrorsFolder"].ToString();
            int MaxAttempts =
                Convert.ToInt32(dr["MaxAttempts"].ToString());
            int WaitingTime =
                Convert.ToInt32(dr["WaitingTime"].ToString());

            int Counter =
                Convert.ToInt32(dr["Counter"].ToString());

            try
            {
                //установка соответствующего значения счетчика
                lock (counters)
                {
                    counters.Add(JobName, Counter);
                }

            }
            catch { } /*ничего не происходит если задание уже существует*/

            //подготовка строки для шаблона
            String template = null; //для создания шаблонов
            if (UseTemplateForTheFileName)
            {
                template = TemplateForTheFileName;
            }

            //создание списка заданий(новый метод для каждой заявки)
            List<Job> List = new List<Job>();
            //Принудительное добавление файлов в список
            Job J = new Job(JobName, inputFolder, KeepSubfolderStructure, file, pathToOutputFolder,
                                UseTemplateForTheFileName ? template : "", useArchiveFolder,
                                pathArchiveFolder, KeepSubfolderStructureForArchive, pathToErrorsFolder,
                                MaxAttempts, WaitingTime);
            try
            {
                List.Add(J);
            }
            catch { }


            //добавление заданий в хранилище, если файл существует
            foreach (Job j in List)
            {
                lock (jobs)
                {
                    try
                    {
                        // Missing files are skipped, and a path already queued is left untouched,
                        // unlike the table overload which resets it.
                        if (File.Exists(j.FilePath))
                            jobs.Add(j.FilePath, j);
                    }
                    catch (ArgumentException)
                    {
                    }
                }
            }
        }

        //добавление файла в список Job-ов
        private void AddFilesToList(String JobName, ref List<Job> List, String pathToInputFolder, Boolean KeepSubfolderStructure,
                                    String pathToOutputFolder, String filter, Boolean processSubfolders, Boolean useArchiveFolder,
                                    String pathArchiveFolder, Boolean KeepSubfolderStructureForArchive, Boolean UseTemplateForTheFileName,
                                    String Template, String pathToErrorsFolder, int maxAttempts, int waitingTime)
        {
            String[] files = null;

            try
            {
                // An unreadable or missing input folder is swallowed and simply contributes no
                // files.
                files = Directory.GetFiles(pathToInputFolder, filter,
                                           processSubfolders ?
                                               SearchOption.AllDirectories : 
                                               SearchOption.TopDirectoryOnly);
            }
            catch { }

            if (files != null)
                foreach (String curr in files)
                {
                    Job j = new Job(JobName, pathToInputFolder, KeepSubfolderStructure, curr,
                                    pathToOutputFolder, UseTemplateForTheFileName ? 
                                    Template : "", useArchiveFolder,
                                    pathArchiveFolder, KeepSubfolderStructureForArchive, 
                                    pathToErrorsFolder, maxAttempts, waitingTime);
                    try
                    {
                        //если Job d текущей позиции успешо создался - происходит его добавление в List
                        List.Add(j);
                    }
                    catch { }

                }
        }

        //фильтрация файлов для отсеивания файлов, несоответствующих критериям
        private void FilterFiles(ref List<Job> List, Boolean SelectCreatedFrom, DateTime CreatedFrom, Boolean SelectCreatedTo,
                                 DateTime CreatedTo, Boolean SelectModifiedFrom, DateTime ModifiedFrom, Boolean SelectModifiedTo,
                                 DateTime ModifiedTo)
        {
            //у границ таймфреймов отбрасываются секунды
            CreatedFrom = DeleteSeconds(CreatedFrom);
            // Limits and file times are both truncated to whole minutes, so both bounds are
            // inclusive to the minute; e.g. limit 10:05:59 accepts a file written at 10:05:00.
            CreatedTo = DeleteSeconds(CreatedTo);
            ModifiedFrom = DeleteSeconds(ModifiedFrom);
            ModifiedTo = DeleteSeconds(ModifiedTo);

            for (int i = 0; i < List.Count; i++)
            {
                if (SelectCreatedFrom || SelectCreatedTo) //если таймфрейм установлен
                {
                    //у времени создания файла отбрасываются секунды для сравнения
                    DateTime FileCreated = File.GetCreationTime(List[i].FilePath);
                    FileCreated = new DateTime(FileCreated.Year, FileCreated.Month,
                                               FileCreated.Day, FileCreated.Hour,
                                               FileCreated.Minute, 0);
                    if (SelectCreatedFrom && DateTime.Compare(FileCreated, CreatedFrom) < 0)
                    {
                        // Removing shifts the next item into index i, so i is stepped back before
                        // continuing.
                        List.RemoveAt(i);//удаление
                        i--;
                        continue;
                    }
                    if (SelectCreatedTo && DateTime.Compare(FileCreated ,CreatedTo) > 0)
                    {
                        List.RemoveAt(i);//удаление
                        i--;
                        continue;
                    }
                }
                if (SelectModifiedFrom || SelectModifiedTo)
                {
                    //проделывается аналогичный шаг с датой модифицирования файла
                    DateTime FileModified = File.GetLastWriteTime(List[i].FilePath);
                    FileModified = new DateTime(FileModified.Year, FileModified.Month,
                                                FileModified.Day, FileModified.Hour,
                                                FileModified.Minute, 0);
                    if (SelectModifiedFrom && DateTime.Compare(FileModified, ModifiedFrom) < 0)
                    {
                        List.RemoveAt(i);//удаление
                        i--;
                        continue;
                    }
                    if (SelectModifiedTo && DateTime.Compare(FileModified, ModifiedTo) > 0)
                    {
                        List.RemoveAt(i);//удаление
                        i--;
                    }
                }
            }
        }

        //удаление секунд для создания таймфреймов
        private DateTime DeleteSeconds(DateTime DTime)
        {
            // Also drops milliseconds, since only year to minute are copied.
            return  new DateTime(DTime.Year, DTime.Month, DTime.Day, DTime.Hour, DTime.Minute, 0);
        }

        //сортировка списка
        private void SortList(ref List<Job> List, int KindOfSort, Boolean ascending)
        {
            //мы можем отсортировать список заданий по дате записи или по имени
            //Comparison<Job> - делегат. Проще говоря - мегауказатель на функцию, которая производит вычисления и возвращает какое либо значение
            switch (KindOfSort)
            {
                //сортировка по дате записи
                case 0:
                    // KindOfSort values other than 0 and 1 leave the list in search order.
                    if (ascending)
                    {
                        //сортировка по дате записи в зависимости от направления
                         List.Sort(
                            delegate(Job x, Job y)
                            {
                                return x.DateAndTime.CompareTo(y.DateAndTime);
                            }
                            );
                    }
                    else
                    {
                        List.Sort(
                            delegate(Job x, Job y)
                            {
                                return y.DateAndTime.CompareTo(x.DateAndTime);
                            }
                            );
                    }
                    break;

                //сортировка по имени 
                case 1:
                    if (ascending)
                    {
                        List.Sort(
                            delegate(Job x, Job y)
                            {
                                // String.CompareTo is culture-sensitive, so name order follows the
                                // thread culture set at Start.
                                return x.CurrentFileName.CompareTo(y.CurrentFileName);
                            }
                            );
                    }
                    else
                    {
                        List.Sort(
                             delegate(Job x, Job y)
                             {
                                 return y.CurrentFileName.CompareTo(x.CurrentFileName);
                             }
                             );
                    }
                    break;
            }
        }

        //обработка заданий рабочим потоком до получения флага остановки
        private void ProcessJobs()
        {
            while (true)
            {
                if (shouldStop) break;
                Job j = GetNextJob(); //получение задания на выполнение операции
                // Idle workers poll once a second.
                if (j == null) Thread.Sleep(1000); //если задания нет - ожидание
                else
                {
                    //выполнение операции, соответствующей текущему пункту в настройках
                    j.ProcessOneStep();

                    //задание остановлено: файл только для чтения
                    if (j.Status == Job.jobStatus.stopped)
                    {
                        // Type 1 marks errors; LogType 0 logs everything, otherwise only the
                        // matching type.
                        AddError(j, 1);
                        RemoveJob(j);
                    }

                    //окончание выполнения задания
                    else if (j.Status == Job.jobStatus.finished)
                    {
                        // Events are written only when the job finishes; events of a stopped or
                        // abandoned job are never logged.
                        foreach (String str in j.events)
                        {
                            AddError(str, 2);
                        }
                        RemoveJob(j);
                    }

                    //попытки исчерпаны
                    else if (j.CountAttempts >= j.MaxAttempts)
                    {
                        // A job out of attempts stays in the dictionary and is never handed out
                        // again, so it blocks re-queuing only until CreateJobs resets it.
                        if (!String.IsNullOrWhiteSpace(j.Error))
                        {
                            AddError(j, 1);
                        }
                    }

                    //попытки еще есть - задание повторно ставится на выполнение после таймаута
                    else if (j.CountAttempts < j.MaxAttempts)
                    {
                        // Uses the dictionary entry, which is j itself unless CreateJobs replaced
                        // nothing; the wait is in seconds. CreateJobs writes the dictionary under
                        // the same lock.
                        lock (jobs)
                        {
                            jobs[j.FilePath].AllowedStartTime = DateTime.Now.AddSeconds(j.WaitingTime);
                            jobs[j.FilePath].CountAttempts = j.CountAttempts;
                        }
                    }

                    // Cleared last so no other worker picks the job up while its outcome is still
                    // being recorded.
                    j.Working = false; //делает возможной обработку той же работы потоком
                }
            }
        }

        //добавление сообщений в лог
        private void AddError(Job job, int type)
        {
            if (IsUsingLog)
            {
                if (LogType == 0 || LogType == type)
                {
                    lock (errors)
                    {
                        String err = "[" + DateTime.Now.ToString() + "]; #" + job.ID +
                                     "; " + job.Error +": " + job.FilePath; //формирование строки информации согласно формату
                        errors.Add(err); //добавление ошибки в лог
                        new Log().AddRecord(LogPath, err); //запись в лог-файл
                        // Clearing Error also increments CountAttempts through the Job setter.
                        job.Error = ""; //очистка ошибки
                    }
                }
            }

        }

        /// <summary>
        /// Takes preformatted event lines; the job's Error is left as it is.
        /// </summary>
        private void AddError(String err, int type)
        {
            if(IsUsingLog)
            {
                if (LogType == 0 || LogType == type)
                {
                    lock(errors)
                    {
                        errors.Add(err);
                        new Log().AddRecord(LogPath, err);
                    }
                }
            }
        }
    }
}
