using System;
using System.Collections.Generic;
using System.IO;


namespace CopyJoe
{
    public class Job
    {
        //класс, описывающий задание на копирование
        private int _MaxAttempts;
        private int _WaitingTime;
        private string _Error;

        internal String JobName { get; set; }
        internal String InputFolder { get; set; }
        internal String FilePath { get; set; } //имя файла и его полный путь
        internal String PathToOutputFolder { get; set; }
        internal String CurrentFileName { get; set; }
        internal String Template { get; set; }
        internal DateTime DateAndTime { get; set; } //дата и время

        internal bool UseArchiveFolder { get; set; } //использовать ли архивную папку
        internal String PathToArchiveFolder { get; set; } //путь к архивной папке
        internal String PathToErrorsFolder { get; set; } //путь к папке ошибок

        internal int MaxAttempts //максимальное количество попыток выполнения операций с файлом
        {
            get
            {
                // Zero or negative configured attempts are read as 1, so every job gets at least
                // one try.
                if (_MaxAttempts > 0) return _MaxAttempts; else return 1;
            }
            set
            {
                _MaxAttempts = value;
            }
        }

        internal int WaitingTime //занчение таймаута перед повторением попытки выполнения операции
        {
            get
            {
                // Zero or negative wait is read as 10; the dispatcher uses it as seconds.
                if (_WaitingTime > 0) return _WaitingTime; else return 10;
            }
            set
            {
                _WaitingTime = value;
            }
        }

        /// <summary>
        /// Only checked by the dispatcher once CountAttempts is above zero; a fresh job starts at
        /// once.
        /// </summary>
        internal DateTime AllowedStartTime; //разрешенное время старта задания

        internal int CountAttempts { get; set; } //текущее кол-во выполненных попыток выполения сценария
        internal int Counter { get; set; } //текущее значение счетчика
        internal int ID { get; set; } //идентификатор процесса

        //формирует новое имя в зависимости от шаблона, который передается в параметрах при обращении к методу
        private string NewName(string FullName = "", string Template = "", Boolean CheckFileName = true, Boolean CheckPath = false)
        {
            // %SIGN_PROFILE% is listed but falls to the default branch, so it stays in the name
            // literally.
            string[] Marks = { "%DATE%", "%TIME%", "%COUNTER%", "%ORIGNAME%", "%ORIGEXT%", "%JOB_NAME%", "%SIGN_PROFILE%" };//массив возможных структурных элементов имени
            string output = Template;

            //в зависимости от того, какие элементы присутствуют в шаблоне, генерируется соответветствующее содержимое
            foreach(string str in Marks)
            {
                switch(str)
                {
                    case "%DATE%":
                        // %DATE% and %TIME% use the moment of naming, not the file time; e.g.
                        // "%DATE%_%ORIGNAME%" for a.txt gives "2024.05.01_a" (no extension unless
                        // %ORIGEXT% is used).
                        output = output.Replace(str, DateTime.Now.ToString("yyyy.MM.dd"));
                        break;
                    case "%TIME%":
                        output = output.Replace(str, DateTime.Now.ToString("HH.mm.ss.fff"));
                        break;
                    case "%COUNTER%":
                        // Counter is -1 until the dispatcher assigns one, so a template renamed
                        // before assignment would print "-1".
                        output = output.Replace(str, Counter.ToString());
                        break;
                    case "%ORIGNAME%":
                        output = output.Replace(str, Path.GetFileNameWithoutExtension(FullName));
                        break;
                    case "%ORIGEXT%":
                        // Strips every dot, not only the leading one; "x.tar.gz" gives "gz", and a
                        // name with no extension gives an empty string.
                        output = output.Replace(str, (Path.GetExtension(FullName).Replace(@".", "")));
                        break;
                    case "%JOB_NAME%":
                        output = output.Replace(str, JobName);
                        break;
                    default:
                        break;
                }
            }

            //проверяет полученную строку, заменяя все отсутствующие символы на подчеркивания
            if(CheckFileName)
                foreach(char ch in Path.GetInvalidFileNameChars())
                    output = output.Replace(ch.ToString(), @"_");

            // The folder-template callers pass CheckFileName false, so separators and colons in
            // paths survive; only characters invalid anywhere in a path are replaced.
            if(CheckPath)
                foreach(char ch in Path.GetInvalidPathChars())
                    output = output.Replace(ch.ToString(), @"_");

            return output;
        }

        internal string Error
        {
            get { return _Error; }
            // Every assignment, including clearing to "", counts as a failed attempt; set
            // CountAttempts after Error when resetting both.
            set { _Error = value; CountAttempts ++; }
        } //сообщение ошибки

        internal Boolean Working { get; set; }  //запущено ли задание
                                                //значение true не дает запустить задание повторно, значение false снимает блокировку

        //сценарии выполнения задания на копирование
        internal enum jobStatus
        {
            collected, //собрано на одном из этапов сортировок
            stopped, //остановлено из-за неудчных попыток доступа к файлу или каталогу
            copied, //скопировано в целевую директорию
            archived, //перемещено в архив
            deleted, //удалено из-за ошибки 
            finished//выполнено полностью
        };

        internal jobStatus Status { get; set; } //текущий статус задания

        internal string Profile { get; set; }
        internal List<String> events = new List<String>(); //создание пустого события

        //задание на создание копии работы вывода
        internal Job(String JobName, String inputFolder, Boolean KeepSubfolderStructure, String filePath, String pathToOutputFolder, String template,
                     Boolean useArchiveFolder, String pathArchiveFolder, Boolean KeepSubfolderStructureForArchive, String pathToErrorsFolder,
                     int maxAttempts, int waitingTime)
        {
            //присваивание параметров
            InputFolder = inputFolder;
            FilePath = filePath;
            CurrentFileName = Path.GetFileName(filePath);
            // Taken once at construction and used as the date sort key.
            DateAndTime = File.GetLastWriteTime(filePath);
            Template = template;
            UseArchiveFolder = useArchiveFolder;
            PathToErrorsFolder = pathToErrorsFolder;
            MaxAttempts = maxAttempts;
            WaitingTime = waitingTime;
            this.JobName = JobName;

            string temp; //для создания шаблонов(в основном для имен каталогов)

            if (KeepSubfolderStructure)//при использовании структуры подкаталогов
            {
                //соответствующим образом формируется путь
                temp = NewName("", pathToOutputFolder, false, true);
                // Plain substring replace of the input folder by the expanded template, then the
                // directory part; e.g. input C:\in, file C:\in\s\a.txt, output D:\out gives
                // D:\out\s. Case must match exactly for the replace to apply.
                PathToOutputFolder = Path.GetDirectoryName(filePath.Replace(inputFolder, temp));
            }
            else//если структура не сохраняется -- создание подкаталога
            {
                PathToOutputFolder = NewName("", pathToOutputFolder, false, true);
            }

            if (KeepSubfolderStructureForArchive)//формирование архивного пути
            {
                temp = NewName("", pathArchiveFolder, false, true);
                PathToArchiveFolder = Path.GetDirectoryName(filePath.Replace(inputFolder, temp));
            }
            else
            {
                PathToArchiveFolder = NewName("", pathArchiveFolder, false, true);
            }

            // -1 marks "no counter yet"; GetNextJob assigns one only while it is -1, so a retried
            // job keeps its number.
            Counter = -1; //в изначальный момент счетчик выключен

            Status = jobStatus.collected; //изначальный статус задания - collected, работа не запущена

            this.Working = false;
            _Error = "";
        }

        /* Если файл можно только читать, то использовать его нельзя,
        * так как при сохранении сразу будет выдаваться исключение (Access is denied).
        * Поэтому проверяется возможность открытия файла на запись,
        * а не только на чтение.
        */
        public static bool IsLocked(string filePath)
        {
            try
            {
                // OpenWrite creates the file when it is missing, so calling this for a vanished
                // path creates an empty file and reports it unlocked.
                using (FileStream stream = System.IO.File.OpenWrite(filePath))
                {
                    stream.Close();
                }
                return false;
            }
            catch
            {
            }

            return true;
        } //метод определяет, открыт ли файл в другой программе

        private bool IsFileReadOnly(string filePath)
        {
            //Этот метод проверяет Read-only свойство файла
            return new FileInfo(filePath).IsReadOnly;
        }//проверка файла на Read-only
    
        //обработка одного шага в задании
        internal void ProcessOneStep()
        {
            //если отсутствует шаблон
            string newName = CurrentFileName;
            // The name is rebuilt on every step, so %DATE%/%TIME% follow the time of the current
            // attempt.
            if (!String.IsNullOrWhiteSpace(Template)) newName = NewName(newName, Template, true); //формирование имени файла в соответствии с шаблоном

            //если выполняемая операция соответствует первому шагу
            if (Status == jobStatus.collected)
            {
                //если файл существует
                if (File.Exists(FilePath))
                {
                    //проверка на Read-only 
                    if (this.IsFileReadOnly(FilePath))
                    {
                        //в случае, если файл блокирован от записи, происходит обработка данной ошибки
                        Error = JobsDispatcher.Properties.Resources.ReadOnly;
                        //если путь к папке ошибок существует
                        if (Directory.Exists(PathToErrorsFolder))
                        {
                            //происходит перемещение файла 
                            try
                            {
                                // Delete before Move, because File.Move fails when the target
                                // exists.
                                if (File.Exists(Path.Combine(PathToErrorsFolder, Path.GetFileName(FilePath))))
                                {
                                    File.Delete(Path.Combine(PathToErrorsFolder, Path.GetFileName(FilePath)));
                                }
                                File.Move(FilePath, Path.Combine(PathToErrorsFolder, Path.GetFileName(FilePath)));
                                // stopped makes the dispatcher log and drop the job, so no retry
                                // follows.
                                Status = jobStatus.stopped;

                                //добавление информации о копировании и ошибках в соответствии с типом их возникновения
                                AddEvent(JobsDispatcher.Properties.Resources.eventCopied + ": " + FilePath + " ---> " + Path.Combine(PathToErrorsFolder, Path.GetFileName(FilePath)));
                                AddEvent(JobsDispatcher.Properties.Resources.eventDeleted + ": "+FilePath);
                            }
                            catch (Exception e)
                            {
                                Error = e.Message;
                            }
                            // Returns whether or not the move succeeded; on failure the Error
                            // setter has counted an attempt and the job stays collected for a
                            // retry.
                            return;
                        }
                        else
                        {
                            //если каталога не существует, то статус просто принимает значение stopped и обработка прекращается
                            Status = jobStatus.stopped;
                            return;
                        }
                    }
                    else
                    {
                        //проверка на блокированность файла
                        if (IsLocked(FilePath))//если файл заблокирован
                        {
                            //в случае, если файл заблокирован, в Error записывается соответвующее значение
                            //и обработка прекращается
                            Error = JobsDispatcher.Properties.Resources.FileIsBlocked;
                            return;
                        }
                        else//или копирование файла при отсуствии ошибок
                        {
                            //создание каталога, если он отсутствнует по пути
                            //и дальнейшее копирование файла
                            try
                            {
                                if (!Directory.Exists(PathToOutputFolder)) Directory.CreateDirectory(PathToOutputFolder);
                                // Overwrites an existing output file with the same templated name.
                                File.Copy(FilePath, Path.Combine(PathToOutputFolder, newName), true);
                                Status = jobStatus.copied;
                                // Each successful stage resets the attempt count so later stages
                                // get their full MaxAttempts.
                                CountAttempts = 0;
                                AddEvent(JobsDispatcher.Properties.Resources.eventCopied + ": " + FilePath + " ---> " + Path.Combine(PathToOutputFolder, newName));
                            }
                            catch (Exception e)
                            {
                                Error = e.Message;
                                return;
                            }
                        }
                    }
                }
                else
                {
                    //в случае, если файл не существует, в Error записывается сообщение об ошибке
                    //и обработка прекращается
                    Error = JobsDispatcher.Properties.Resources.FileNotExist;
                    return;
                }
            }

            // Falls through from the copy stage within one call, so a clean run copies, archives
            // and deletes in a single step.
            if (Status == jobStatus.copied)
            {
                //если используется архивация
                if (UseArchiveFolder)
                {
                    if (IsLocked(FilePath))
                    {
                        Error = JobsDispatcher.Properties.Resources.FileIsBlocked+ ": " + FilePath;
                    }
                    else
                    {
                        // Archive keeps the original file name, not the templated one.
                        string NewPath = Path.Combine(PathToArchiveFolder, CurrentFileName);
                        if (File.Exists(NewPath))
                        {
                            AddEvent(JobsDispatcher.Properties.Resources.FileIsOverwritten + " : " + NewPath);//запись в лог-файл
                        }
                        try
                        {
                            if (!Directory.Exists(PathToArchiveFolder))
                                Directory.CreateDirectory(PathToArchiveFolder);
                            File.Copy(FilePath, NewPath, true);
                            Status = jobStatus.archived;
                            CountAttempts = 0;
                            AddEvent(JobsDispatcher.Properties.Resources.eventCopied + ": " + FilePath + " ---> " + NewPath);//запись в лог-файл
                        }
                        catch (Exception e)
                        {
                            Error = e.Message;
                            return;
                        }
                    }
                }
                else
                {
                    // Without archiving this stage is a no-op that just advances to deletion.
                    Status = jobStatus.archived;
                    CountAttempts = 0;
                }
            }
            
            //если используется архив
            if (Status == jobStatus.archived)
            {
                try
                {
                    // The original is removed only after copy and optional archive both succeeded.
                    File.Delete(FilePath);
                    Status = jobStatus.finished;
                    CountAttempts = 0;
                    AddEvent(JobsDispatcher.Properties.Resources.eventDeleted + ": " + FilePath);
                }
                catch (Exception e)
                {
                    Error = e.Message;
                    return;
                }
            }
            return;
        }

        //запись события в лог
        private void AddEvent(String str)
        {
            // events is locked so writes here don't interleave with the dispatcher reading it.
            lock(events)
            {
                events.Add("[" + DateTime.Now.ToString() + "]; #" + ID + "; " + str); //добавление события в форматоавнном виде
            }
        }
    }
}
