using System;
using System.Linq;
using System.IO;

namespace CopyJoe
{
    //класс для взаимодействия с лог-файлом
    class Log
    {
        //должен получить путь к лог-файлу и строку с данными.
        //Если указанный файл не сущетсвует, то при неоходимости создает 
        //соответствующую папку и файл. Затем добавляет строку в конец файла

        public void AddRecord(String pathLog, String error)
        {
            // Stays true unless creating the directory fails; only then is the record dropped
            // silently.
            Boolean folderReady = true;
            //проверка возможности добавления записи
            //если передана непустая строка
            if (!String.IsNullOrWhiteSpace(pathLog))
            {
                //если путь существует, то проверка переходит к следующему шагу
                // - проверка доступности файла на запись

                String currentDir = Path.GetDirectoryName(pathLog);
                // Path.GetDirectoryName returns an empty string for a bare file name; such a log
                // is written in the current folder, with no directory to create.
                if (currentDir != "" && !Directory.Exists(currentDir))
                {
                    //если определенные каталоги не найдены, 
                    //то их следует создать
                    try
                    {
                        Directory.CreateDirectory(currentDir);
                    }
                    catch 
                    {
                        //если невозможно создать каталоги, 
                        //данные не могут быть добавлены
                        folderReady = false;
                    }
                }

                // Errors from the write itself are not caught here and propagate to the caller.
                if (folderReady)
                {
                    //если файл существует, все данные записываются в конец файла
                    if (File.Exists(pathLog))
                    {
                        // FileMode.Append also creates a missing file, so this branch and the
                        // Create branch end in the same appended line.
                        using (StreamWriter log = new StreamWriter(
                                             new FileStream(pathLog, 
                                                 FileMode.Append, 
                                                 FileAccess.Write)))
                        {
                            
                            log.WriteLine(error);
                            log.Close();
                        }
                    }
                    else
                    {
                        //если же файла не существует, то он создается
                        using (StreamWriter log = new StreamWriter(
                                                  new FileStream(pathLog, 
                                                      FileMode.Create, 
                                                      FileAccess.Write)))
                        {
                          
                            log.WriteLine(error);
                            log.Close();
                        }
                    }
                }
            }
        }
    }
}
