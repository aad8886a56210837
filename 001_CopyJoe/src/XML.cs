using System;
using System.Xml;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Reflection;
using System.Collections.Generic;

namespace CopyJoe
{
    class XML
    {
        #region Переменные

        public string error = "";

		#region ResultCode
		public enum enumResultCode
		{
			Success = 0,
			Warning = 1,
			Error = 2
		}
		private enumResultCode _ResultCode;
		public enumResultCode ResultCode
		{
			get { return _ResultCode; }
			set
			{
				//Если в enumResultCode нет резуьтата _ResultCode то будет Error
				if (!Enum.IsDefined(typeof(enumResultCode), value))
				{ _ResultCode = enumResultCode.Error; }
				else
				{ _ResultCode = value; }
			}
		}
		#endregion ResultCode
        #endregion Переменные

        /// <summary>
        /// Возвращает полный путь к .XML
        /// или если каталог для файла не найден он его создаст, 
        /// и также вернёт полный путь
        /// </summary>
        /// <param name="path">Путь используюмый по умолчанию (File.Exists(path))");</param>
        /// <returns></returns>
        private string pathToXML(string path)
        {
            // Returns the XML path and ensures its folder exists. An existing file keeps its folder
            // and name; otherwise it is CopyJoe.xml in the common folder. On failure returns ""
            // with ResultCode Error and the message in error.
            ResultCode = enumResultCode.Success;
            //Путь к XML- ю
            string FileName = "CopyJoe.xml";
            string Directoryname = "";

            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                FileName = Path.GetFileName(path);
                Directoryname = Path.GetDirectoryName(path);

            }
            else
            {
                //1. Определение полного пути к XML- ю
                // The common application data folder, "C:\ProgramData\CopyJoe" on Windows.
                Directoryname = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CopyJoe");
            }

            #region Создание каталога XML в случае его отсутствия
            //а) Создание папки в которой храниться XML- файл 
            if (!Directory.Exists(Directoryname))
            {
                try
                {
                    Directory.CreateDirectory(Directoryname);
                }
                catch
                {
                    error = Properties.Resources.mesDeniedAccess + " " + Directoryname;
                    ResultCode = enumResultCode.Error;
                    return "";
                }

            }
            #endregion Создание каталога XML в случае его отсутствия

            path = Path.Combine(Directoryname, FileName);

            return path;
        }


        /// <summary>
        /// Создаёт файл XML и записывает в XML-содержимое dtJobs
        /// </summary>
        /// <param name="path">Путь по умолчанию (File.Exists(path))</param>
        public void WriteXml(string path = "")
        {
            // Writes every job row and then the settings under one JOBS root, replacing the whole
            // file.
            path = pathToXML(path);
            if (ResultCode == enumResultCode.Error)
            {
                return;
            }

            //2. Создание XML документа
            XmlDocument xmlD = new XmlDocument();

            //5. Создание корня дерева элементов- файла XML
            XmlElement elRoot = xmlD.CreateElement("JOBS");
            xmlD.AppendChild(elRoot);

            //6. Добавление элементов в главный узел XML- файла
            if (dtJobs!=null)
            if (dtJobs.Rows.Count > 0)
            {
                foreach (DataRow dr in dtJobs.Rows)
                {
                    SaveJobToXML(elRoot, dr);
                }
            }
            SaveSettingsToXML(elRoot);

            //7. Сохранение файла XML в каталоге
            xmlD.Save(path);
        }

		public DataTable dtJobs
		{
			get { return _dtJobs; }
			set { _dtJobs = value; }
		}

        /// <summary>
        /// Записывает строку задания как элемент job, каждая колонка становится атрибутом
        /// </summary>
        public void SaveJobToXML(XmlElement parent, DataRow dr)
        {
            // Each column caption becomes an attribute name, so captions must be valid XML names;
            // ToString turns DBNull into an empty string.
            XmlElement job = parent.OwnerDocument.CreateElement("job");
            parent.AppendChild(job);
            foreach (DataColumn column in dr.Table.Columns)
            {
                AddAttribute(job, column.Caption, dr[column].ToString());
            }
        }

        public void SaveSettingsToXML(XmlElement parent)
        {
            XmlElement settings = parent.OwnerDocument.CreateElement("settings");
            parent.AppendChild(settings);
            // Keys become attribute names in the same way as job columns.
            if (DictionarySettings != null)
            {
                foreach (KeyValuePair<string, string> kv in DictionarySettings)
                {
                    AddAttribute(settings, kv.Key, kv.Value);
                }
            }
        }

        //Здесь хранятся параметры заданий и настройки программы
        //которые считываяются или запишутся в процессе работы
        public Dictionary<string, string> DictionarySettings = new Dictionary<string, string>();

        private DataTable _dtJobs;
        /// <summary>
        /// Добавление атрибутов
        /// Метод, как видно из названия, реализует добавление атрибутов
        /// к элементам XML - документа. 
        /// </summary>
        /// <param name="el"></param>
        /// <param name="name">Имя атрибута</param>
        /// <param name="value">Значение атрибута</param>
        public void AddAttribute(XmlElement el, string name, string value)
        {
            //Если атрибут с таким именем уже есть, то просто заменим значение
            XmlAttribute attribute;
            // Setting an existing attribute overwrites its value instead of adding a second one.
            if (el.HasAttribute(name))
            {
                //Существует
                attribute = el.Attributes[name];
            }
            else
            {
                //Создаём
                attribute = el.OwnerDocument.CreateAttribute(name);
                el.Attributes.Append(attribute);
            }

            attribute.Value = value;
        }


        /// <summary>
        /// Sets the attribute nameAttribute to value on every job, adding it where a job lacks it.
        /// </summary>
        public void SetAttributeGroup(string nameAttribute, string value, string pathToXML)
        {
            XmlDocument xDoc = new XmlDocument();
            // No resolver, so external entities and DTDs in the file are not fetched.
            xDoc.XmlResolver = null;

            // Загрузка xml из файла
            xDoc.Load(pathToXML);

            // Получим корневой элемент

            XmlElement groupElement = xDoc.DocumentElement.ParentNode["JOBS"];

            xDoc.AppendChild(groupElement);

            // Поиск и изменение атрибута
            XmlNodeList jobNodes = xDoc.GetElementsByTagName("job");
            foreach (XmlNode node in jobNodes)
            {
                ((XmlElement)node).SetAttribute(nameAttribute, value);
            }

            // Сохранение файла после редактирования атрибута
            xDoc.Save(pathToXML);
        }


        /// <summary>
        /// Считывает файл XML, внутренние записи которого будут записаны в dtJobs
        /// При отсутствии каталога для XML он будет создан
        /// По окончанию выполнения процедуры заполенные записями dtJobs готовы к использованию(отображению в TABLE или т.д.)
        /// </summary>
        /// <param name="path">Путь к XML файлу. Если не задать файл будет искаться в "CopyJoe\\CopyJoe.xml" в CommonApplicationData</param>
        public void ReadXml(string path = "")
        {
            //1. Определение пути к XML- файлу и создание каталога в случае его отсутствия
            path = pathToXML(path);

            //2. Если в корневом каталоге есть файл(существует по определённому пути)
            if (File.Exists(path))
            {
                //3. Загружает XML- документ из файла
                XmlDocument xmlD = new XmlDocument();
                xmlD.XmlResolver = null;
                xmlD.Load(path);

                //4. Проходит во всем элементам загруженного XML- документа
                dtJobs.Rows.Clear();
                // Assumes every child of the root is an element; a comment node would make this
                // cast throw.
                foreach (XmlElement xnode in xmlD.DocumentElement)
                {
                    //Если в XML- файле нет элемента JOB то не будет добавлен, 
                    //т.е. будут добавлены только записи определённые пользователем программы (не зависят от значений по умолчанию в данном цикле)
                    if (xnode.Name == "job")
                    {
                        int iID = 0;
                        // Missing or non-numeric numbers become 0 unless a default is given below.
                        int.TryParse(GetAttributeValue(xnode, "ID", ""), out iID);
						// Boolean attributes are true only for "true" in any case; anything else,
						// including missing, is false.
						bool iCheckForScan = GetAttributeValue(xnode, "CheckForScan", "").ToUpper() == "TRUE";
						string iJobName = GetAttributeValue(xnode, "JobName", "");
						string iPathToInputFolder = GetAttributeValue(xnode, "PathToInputFolder", "");
                        bool iKeepSubfolderStructure = GetAttributeValue(xnode, "KeepSubfolderStructure", "").ToUpper() == "TRUE";
						bool iDeleteFolderStructure = GetAttributeValue(xnode, "DeleteFolderStructure", "").ToUpper() == "TRUE";
						string iPathToOutputFolder = GetAttributeValue(xnode, "PathToOutputFolder", "");
						string iPathToErrorsFolder = GetAttributeValue(xnode, "PathToErrorsFolder", "");
						bool iParseSubfolders = GetAttributeValue(xnode, "ParseSubfolders", "").ToUpper() == "TRUE";
						bool iUseFilter = GetAttributeValue(xnode, "UseFilter", "").ToUpper() == "TRUE";
						string iFilter = GetAttributeValue(xnode, "Filter", "");
						int iKindOfSort = 2;
						if (!int.TryParse(GetAttributeValue(xnode, "KindOfSort", ""), out iKindOfSort)) iKindOfSort = 2;
						bool iAscending = GetAttributeValue(xnode, "Ascending", "").ToUpper() == "TRUE";
						bool iUseTemplateForTheFileName = GetAttributeValue(xnode, "UseTemplateForTheFileName", "").ToUpper() == "TRUE";
						string iTemplateForTheFileName = GetAttributeValue(xnode, "TemplateForTheFileName", "");
						bool iUseArchiveFolder = GetAttributeValue(xnode, "UseArchiveFolder", "").ToUpper() == "TRUE";
						string iPathToArchiveFolder = GetAttributeValue(xnode, "PathToArchiveFolder", "");
						bool iKeepSubfolderStructureForArchive = GetAttributeValue(xnode, "KeepSubfolderStructureForArchive", "").ToUpper() == "TRUE";
						int iCounter = 1;
						if (!int.TryParse(GetAttributeValue(xnode, "Counter", ""), out iCounter)) iCounter = 1;
						int iMonitoringMethod = 0;
						int.TryParse(GetAttributeValue(xnode, "MonitoringMethod", ""), out iMonitoringMethod);
						int iDelaySeconds = 0;
						int.TryParse(GetAttributeValue(xnode, "DelaySeconds", ""), out iDelaySeconds);
						int iBlockSize = 1000;
						if (!int.TryParse(GetAttributeValue(xnode, "BlockSize", ""), out iBlockSize)) iBlockSize = 1000;
						bool iScanInterval = GetAttributeValue(xnode, "ScanInterval", "").ToUpper() == "TRUE";
						int iTimeInterval = 0;
						int.TryParse(GetAttributeValue(xnode, "TimeInterval", ""), out iTimeInterval);
						DateTime iScanDate = DateTime.Now;
						// A bad or missing ScanDate becomes the current time.
						if (!DateTime.TryParse(GetAttributeValue(xnode, "ScanDate", ""), out iScanDate)) iScanDate = DateTime.Now;
						string iNextScan = GetAttributeValue(xnode, "NextScan", "");
						bool iIsDaily = GetAttributeValue(xnode, "IsDaily", "").ToUpper() == "TRUE";
						bool iIsWeekly = GetAttributeValue(xnode, "IsWeekly", "").ToUpper() == "TRUE";
						// Like ScanDate, these dates fall back to the current time when missing
						// or invalid.
						DateTime iCreatedFrom = ToDateTime(GetAttributeValue(xnode, "CreatedFrom", ""),DateTime.Now);
						bool iSelectCreatedFrom = GetAttributeValue(xnode, "SelectCreatedFrom", "").ToUpper() == "TRUE";
					    DateTime iCreatedTo = ToDateTime(GetAttributeValue(xnode, "CreatedTo", ""), DateTime.Now);
						bool iSelectCreatedTo = GetAttributeValue(xnode, "SelectCreatedTo", "").ToUpper() == "TRUE";
						DateTime iModifiedFrom = ToDateTime(GetAttributeValue(xnode, "ModifiedFrom", ""), DateTime.Now);
						bool iSelectModifiedFrom = GetAttributeValue(xnode, "SelectModifiedFrom", "").ToUpper() == "TRUE";
						DateTime iModifiedTo = ToDateTime(GetAttributeValue(xnode, "ModifiedTo", ""), DateTime.Now);
						bool iSelectModifiedTo = GetAttributeValue(xnode, "SelectModifiedTo", "").ToUpper() == "TRUE";
						int iMaxAttempts = 0;
						int.TryParse(GetAttributeValue(xnode, "MaxAttempts", ""), out iMaxAttempts);
						int iWaitingTime = 0;
						int.TryParse(GetAttributeValue(xnode, "WaitingTime", ""), out iWaitingTime);
						

						DataRow dr = dtJobs.NewRow();
						dr["ID"] =  iID;
						dr["CheckForScan"] =  iCheckForScan;
						dr["JobName"] = iJobName;
						dr["PathToInputFolder"] = iPathToInputFolder;
						dr["KeepSubfolderStructure"] = iKeepSubfolderStructure;
						dr["DeleteFolderStructure"] = iDeleteFolderStructure;
						dr["PathToOutputFolder"] = iPathToOutputFolder;
						dr["PathToErrorsFolder"] = iPathToErrorsFolder;
						dr["ParseSubfolders"] = iParseSubfolders;
						dr["UseFilter"] = iUseFilter;
						dr["Filter"] = iFilter;
						dr["KindOfSort"] = iKindOfSort;
						dr["Ascending"] = iAscending;
						dr["UseTemplateForTheFileName"] = iUseTemplateForTheFileName;
						dr["TemplateForTheFileName"] = iTemplateForTheFileName;
						dr["Counter"] = iCounter;
						dr["UseArchiveFolder"] = iUseArchiveFolder;
						dr["PathToArchiveFolder"] = iPathToArchiveFolder;
						dr["KeepSubfolderStructureForArchive"] = iKeepSubfolderStructureForArchive;
						dr["MonitoringMethod"] = iMonitoringMethod;
						dr["DelaySeconds"] = iDelaySeconds;
						dr["BlockSize"] = iBlockSize;
						dr["ScanInterval"] = iScanInterval;
						dr["TimeInterval"] = iTimeInterval;
						dr["ScanDate"] = iScanDate;
						dr["NextScan"] = iNextScan;
						dr["IsDaily"] = iIsDaily;
						dr["IsWeekly"] = iIsWeekly;
						dr["CreatedFrom"] = iCreatedFrom;
						dr["SelectCreatedFrom"] = iSelectCreatedFrom;
						dr["CreatedTo"] = iCreatedTo;
						dr["SelectCreatedTo"] = iSelectCreatedTo;
						dr["ModifiedFrom"] = iModifiedFrom;
						dr["SelectModifiedFrom"] = iSelectModifiedFrom;
						dr["ModifiedTo"] = iModifiedTo;
						dr["SelectModifiedTo"] = iSelectModifiedTo;
						dr["MaxAttempts"] = iMaxAttempts;
						dr["WaitingTime"] = iWaitingTime;
						dtJobs.Rows.Add(dr);
                    }
               }


               //5. Вычитывание записей XML() об установках программы
               ReadSettingsFromXML(xmlD.DocumentElement);
            }
        }


        public void ReadSettingsFromXML(XmlElement parent)
        {
            // Only these eight keys are read, each as "" if absent. A second call on the same object
            // replaces their values.
            XmlElement settings = parent["settings"];
            if (settings!=null)
            {
                DictionarySettings["MaxThreads"] = GetAttributeValue(settings, "MaxThreads","");
                DictionarySettings["EndPosition"] = GetAttributeValue(settings, "EndPosition", "");
                DictionarySettings["Lang"] = GetAttributeValue(settings, "Lang", "");
                DictionarySettings["IsUsingLog"] = GetAttributeValue(settings, "IsUsingLog", "");
                DictionarySettings["LogType"] = GetAttributeValue(settings, "LogType", "");
                DictionarySettings["LogFolder"] = GetAttributeValue(settings, "LogFolder", "");
                DictionarySettings["LogName"] = GetAttributeValue(settings, "LogName", "");
                DictionarySettings["StartProgram"] = GetAttributeValue(settings, "StartProgram", "");
            }
        }

        /// <summary>
        /// Получение атрибута из элемента XML- файла
        /// </summary>
        /// <param name="el">Получаемый элемент</param>
        /// <param name="name">Имя атрибута</param>
        /// <param name="def">Значение по умолчанию(удолчанию атрибут "остаётся в покое" - остаётся в xml-я)</param>
        /// <returns></returns>
        static internal string GetAttributeValue(XmlElement el, string name, string def = "")
        {
            string value = def;

            //Если получено значение(возможно, что оно будет пустым) сохраним его
            if (el.HasAttribute(name))
            {
                value = el.Attributes[name].Value;
            }

            //Возвращаем полученное значение
            return value;
        }

        /// <summary>
        /// Поиск задания по значению атрибута и изменение другого его атрибута
        /// </summary>
        /// <param name="findName">Имя атрибута, по которому ищется задание</param>
        /// <param name="findValue">Искомое значение атрибута</param>
        /// <param name="Name">Имя изменяемого атрибута</param>
        /// <param name="setValue">Новое значение атрибута</param>
        /// <param name="pathToXML">Путь к XML файлу</param>
        internal void UpdateAttributeValue(string findName, string findValue, string Name, string setValue, string pathToXML)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;

            // Загрузка xml из файла
            xDoc.Load(pathToXML);

            // Получим корневой элемент

            XmlElement groupElement = xDoc.DocumentElement.ParentNode["JOBS"];

            // The element is already the root; re-appending it does not change the document.
            xDoc.AppendChild(groupElement);

            // Поиск и изменение атрибута
            XmlNodeList jobNodes = xDoc.GetElementsByTagName("job");
            foreach (XmlNode node in jobNodes)
            {
                if (node.Attributes[findName].Value == findValue)
                {
                    node.Attributes[Name].Value = setValue;
                    xDoc.Save(pathToXML);
                    return;
                }
            }
        }

        public void LoadFromXMLElement(XmlElement parent)
        {
           
        }

        /// <summary>
        /// Проверяет на валидность строку и преобразует ее в дату
        /// </summary>
        /// <param name="str"></param>
        /// <param name="iValue"></param>
        /// <returns></returns>
        private DateTime ToDateTime(string str, DateTime iValue)
        {
            if (!string.IsNullOrWhiteSpace(str))
            {
                try
                {
                    iValue = Convert.ToDateTime(str);
                }
                catch { }
            }
            return iValue;
        }
    }
}
