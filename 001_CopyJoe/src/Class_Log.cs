/*
 * Appends one line of text to a Log.txt file inside a given folder, creating the folder first when
 * it is missing.
 */
using System.IO;
namespace CopyJoe
{
    class Class_Log
    {
        public void AddRecord(string JobName, string pathLog, string error)
        {

            bool folderReady = true;

            // A null, empty or whitespace folder means nothing is logged, and a folder that cannot
            // be created also ends the call without writing or throwing.
            if (!string.IsNullOrWhiteSpace(pathLog))
            {
                if (!Directory.Exists(pathLog))
                {
                    //создаем каталог, если задание запущено первый раз
                    try
                    {
                        Directory.CreateDirectory(pathLog);
                    }
                    catch
                    {
                        folderReady = false;
                    }
                }

                if (folderReady)
                {
                    // For pathLog D:\Logs\Job1 the file is D:\Logs\Job1\Log.txt; an existing file
                    // is appended to, a missing one is created, and each call adds error as one
                    // line.
                    string sPath = pathLog + "\\Log.txt";

                    if (File.Exists(sPath))
                    {
                        using (StreamWriter writer = new StreamWriter(new FileStream(sPath, FileMode.Append, FileAccess.Write)))
                        {
                            writer.WriteLine(error);
                            writer.Close();
                        }

                    }
                    else
                    {
                        using (StreamWriter writer = new StreamWriter(new FileStream(sPath, FileMode.Create, FileAccess.Write)))
                        {
                            writer.WriteLine(error);
                            writer.Close();
                        }
                    }
                }
            }
        }

    }
}
