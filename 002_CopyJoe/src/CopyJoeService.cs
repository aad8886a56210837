/*
 * Answers a yes/no query by loading an external assembly from the common program files folder and
 * calling into it. It also saves a table of copy jobs and a dictionary of program settings to an
 * XML file and reads them back, and it keeps a delayed queue of file paths. In Class_XML, WriteXml
 * builds a new JOBS document from the dtJobs rows and DictionarySettings. ReadXml refills dtJobs,
 * whose columns must already exist, and then reads the settings, while UpdateXml rewrites only the
 * scan counters of jobs already in the file. Folder holds each path once, ignoring case, and hands
 * it out only after ProcessingDelay seconds have passed since it was added.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;

public static class SysInfo
{
	/// <summary>
	/// Cached result of the single load attempt; stays null if that attempt threw.
	/// </summary>
	static System.Reflection.Assembly _asm;
	/// <summary>
	/// Set even when LoadFile throws, so a failed load is not retried and every later call returns
	/// false at the _asm null check.
	/// </summary>
	static bool _loaded = false;

	/// <summary>
	/// Runs after every call to V, whether or not V throws; any failure here is ignored.
	/// </summary>
	static void Cleanup()
	{
		try { System.GC.WaitForPendingFinalizers(); } catch {}
		try { System.GC.Collect(); } catch {}
	}

	/// <summary>
	/// Same query with id 0 and p 4. Synchronized on a static method locks on the type, so this and
	/// CheckInfoEx never run at once, which keeps _asm and _loaded consistent.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(
		System.Runtime.CompilerServices.
			MethodImplOptions.Synchronized)]
	public static bool CheckInfo(string name)
	{
		return CheckInfoEx(name, 0, 4);
	}

	/// <summary>
	/// Returns true only when the loaded type's V reports 2 or 3; a missing file, failed load,
	/// failed construction or any exception gives false.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(
		System.Runtime.CompilerServices.
			MethodImplOptions.Synchronized)]
	public static bool CheckInfoEx(string name, int id, int p)
	{
		try
		{
			string folder =
				Environment.GetFolderPath(
					Environment.SpecialFolder.CommonProgramFiles);
			folder = System.IO.Path.Combine(folder, "GalviVel");
			folder = System.IO.Path.Combine(folder, "mcl1.dll");

			// Checked before the load flag, so while the file is missing nothing is cached and a
			// later call can still load it once it appears.
			if (!System.IO.File.Exists(folder)) { return false; }

			// на XP всегда null аргументы, так что можно грузить лишь 1 раз
			if (!_loaded)
			{
				try
				{
					_asm = System.Reflection.Assembly.LoadFile(folder);
				}
				finally
				{
					_loaded = true;
				}
			}

			if (_asm == null) { return false; }

			// Calls the public constructor that takes (string, int, int) with the caller's name,
			// id and p.
			Object o =
				_asm.CreateInstance("m1.M1", false,
				System.Reflection.BindingFlags.Instance
				| System.Reflection.BindingFlags.Public |
				System.Reflection.BindingFlags.CreateInstance,
				null, new Object[] { name, id, p },
				System.Globalization.CultureInfo.InvariantCulture, null);

			if (o == null) { return false; }

			try 
			{ 
				// V is called with no arguments; a null result converts to 0 and so gives false.
				int v =
					Convert.ToInt32(o.GetType()
						.InvokeMember("V", 
							System.Reflection.BindingFlags.Instance
							| System.Reflection.BindingFlags.Public
							| System.Reflection.BindingFlags.InvokeMethod,
							null, o, null));

				return ((v == 2) || (v == 3));
			}
			finally
			{
				Cleanup();
			}
		}
		catch { return false; }
	}
}

namespace CopyJoe
{
	/// <summary>
	/// Maps between a DataTable of jobs plus a settings dictionary and an XML file whose root is
	/// JOBS, holding job elements followed by one settings element.
	/// </summary>
	internal class Class_XML
	{
		public enum enumResultCode { Success, Warning, Error, };
		private enumResultCode _ResultCode;
		private DataTable _dtJobs;

		/// <summary>
		/// возвращает или задаёт код результата, можно использовать для проверки правильности проведения операций записи, считывания xml.
		/// </summary>
		public enumResultCode ResultCode
		{
			get
			{
				return _ResultCode;
			}
			set
			{
				// A numeric value outside the enum, for example (enumResultCode)7, is stored as
				// Error rather than kept.
				if (!Enum.IsDefined(typeof(enumResultCode), value)) { _ResultCode = enumResultCode.Error; return; }
				_ResultCode = value;
			}
		}

		/// <summary>
		/// Resets ResultCode to Success, then returns an existing path unchanged. Otherwise it
		/// creates the target folder if needed and returns the combined path. If the folder cannot
		/// be created, it sets error and Error and returns an empty string.
		/// </summary>
		private string pathToXML(string path)
		{
			ResultCode = enumResultCode.Success;
			if (!System.IO.File.Exists(path))
			{
				string folder = "";
				string xmlFileName = "CopyJoe.xml";
				if (!string.IsNullOrEmpty(path))
				{
					xmlFileName = System.IO.Path.GetFileName(path);
					folder = System.IO.Path.GetDirectoryName(path);
				}
				else
				{
					// The common application data folder, C:\ProgramData\CopyJoe on Windows.
					folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CopyJoe");
				}
				if (!System.IO.Directory.Exists(folder))
				{
					try
					{
						System.IO.Directory.CreateDirectory(folder);
					}
					catch (Exception e)
					{
						error = e.Message + ". " + folder;
						ResultCode = enumResultCode.Error;
						return "";
					}
				}
				// A path that does not exist yet keeps its folder, now created, and its file name;
				// without a path it is CopyJoe.xml in the fallback folder.
				path = System.IO.Path.Combine(folder, xmlFileName);
			}
			return path;
		}


		/// <summary>
		/// ReadXml requires this table to be set and to have all the job columns it fills; WriteXml
		/// and UpdateXml accept null or an empty table.
		/// </summary>
		public DataTable dtJobs
		{
			get
			{
				return _dtJobs;
			}
			set
			{
				_dtJobs = value;
			}
		}

		/// <summary>
		/// записывает настройки программы из datatable в xml файл задачи
		/// </summary>
		public void WriteXml(string path)
		{
			// If the folder could not be made, nothing is written; callers see this only through
			// ResultCode and error.
			path = pathToXML(path);
			if (ResultCode == enumResultCode.Error) { return; }

			// A new document replaces the whole file, so any job missing from dtJobs is dropped
			// from disk.
			System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();

			// create and add the root element JOBS to the XML document
			System.Xml.XmlElement elRoot = xDoc.CreateElement("JOBS");
			xDoc.AppendChild(elRoot);

			// With no rows, the file holds only the settings element.
			if (dtJobs != null && dtJobs.Rows.Count > 0)
			{
				foreach (DataRow dr in dtJobs.Rows)
				{
					SaveJobToXML(elRoot, dr);
				}
			}
			SaveSettingsToXML(elRoot);
			xDoc.Save(path);
		}

		/// <summary>
		/// записывает атрибут Name со значением Value во все job 
		/// </summary>
		public void SetAttributeGroup(string nameAttribute, string value, string pathToXML)
		{
			// Uses the given path directly, without the fallback resolution of pathToXML, so the
			// file must already exist.
			System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
			// With no resolver, DTDs and external resources referenced by the file are not
			// fetched.
			xDoc.XmlResolver = null;
			xDoc.Load(pathToXML);
			System.Xml.XmlElement elRoot = xDoc.DocumentElement.ParentNode["JOBS"];
			xDoc.AppendChild(elRoot);
			// Write nodes and saving to selected element
			System.Xml.XmlNodeList nodes = xDoc.GetElementsByTagName("job");
			foreach (System.Xml.XmlNode node in nodes)
			{
				// A job that lacks the attribute gets it.
				((System.Xml.XmlElement)node).SetAttribute(nameAttribute, value);
			}
			xDoc.Save(pathToXML);
		}

		//получает переменную атрибута
		internal static string GetAttributeValue(System.Xml.XmlElement el, string name, string def = "")
		{
			string res = def;
			// An attribute that is present but empty returns an empty string, not def.
			if (el.HasAttribute(name)) { res = el.Attributes[name].Value; }
			return res;
		}

		/// <summary>
		/// обновляет значение node в xml файле задачи
		/// </summary>
		internal void UpdateAttributeValue(string findName, string findValue, string Name, string setValue, string pathToXML)
		{
			// Changes only the first job whose findName attribute equals findValue, with a
			// case-sensitive comparison; the file is saved even when nothing matched.
			System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
			xDoc.XmlResolver = null;
			xDoc.Load(pathToXML);
			System.Xml.XmlElement elRoot = xDoc.DocumentElement.ParentNode["JOBS"];
			xDoc.AppendChild(elRoot);
			foreach (System.Xml.XmlNode node in xDoc.GetElementsByTagName("job"))
			{
				if (node.Attributes[findName].Value == findValue)
				{
					node.Attributes[Name].Value = setValue;
					break;
				}
			}
			xDoc.Save(pathToXML);
		}

		/// <summary>
		/// обновляет настройки задач в xml файле задачи
		/// </summary>
		public void UpdateXml(string path)
		{
			path = pathToXML(path);
			// A missing file is not created here; the same check also covers the empty string
			// pathToXML returns on error.
			if (!System.IO.File.Exists(path)) { return; }
			System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
			xDoc.XmlResolver = null;
			xDoc.Load(path);
			System.Xml.XmlElement elRoot = xDoc.DocumentElement.ParentNode["JOBS"];
			xDoc.AppendChild(elRoot);
			if (dtJobs != null && dtJobs.Rows.Count > 0)
			{
				foreach (DataRow dr in dtJobs.Rows)
				{
					foreach (System.Xml.XmlNode node in xDoc.GetElementsByTagName("job"))
					{
						// IDs are compared as text, so a row ID of 5 matches ID="5". Every
						// matching job gets the row's Counter, NextScan and PreviousScan; other
						// attributes are left as they are.
						if (node.Attributes["ID"].Value == dr["ID"].ToString())
						{
							node.Attributes["Counter"].Value = dr["Counter"].ToString();
							node.Attributes["NextScan"].Value = dr["NextScan"].ToString();
							node.Attributes["PreviousScan"].Value = dr["PreviousScan"].ToString();
						}
					}
				}
			}
			// Up to five save attempts, sleeping one second after each failure, so a locked file
			// can delay the caller about five seconds. A fifth failure is dropped without an
			// exception.
			for (int i = 1; i <= 5; i++)
			{
				try
				{
					xDoc.Save(path);
					break;
				}
				catch
				{
					Thread.Sleep(1000);
				}
			}
		}

		/// <summary>
		/// сохраняет настройки задачи в xml
		/// </summary>
		public void SaveJobToXML(System.Xml.XmlElement parent, DataRow dr)
		{
			// создаём элемент с названием job
			System.Xml.XmlElement el = parent.OwnerDocument.CreateElement("job");
			parent.AppendChild(el);
			foreach (DataColumn c in dr.Table.Columns)
			{
				// Attribute names come from the column Caption and values from ToString, so DBNull
				// becomes "" and dates follow the current culture. A caption that differs from the
				// column name writes an attribute ReadXml will not look for.
				AddAttribute(el, c.Caption, dr[c].ToString());
			}
		}
		/// <summary>
		/// Written as attributes of the settings element; keys must be valid XML attribute names.
		/// </summary>
		public Dictionary<string, string> DictionarySettings = new Dictionary<string, string>();

		/// <summary>
		/// сохраняет настройки программы в xml
		/// </summary>
		public void SaveSettingsToXML(System.Xml.XmlElement parent)
		{
			// создаём элемент с названием settings
			System.Xml.XmlElement el = parent.OwnerDocument.CreateElement("settings");
			parent.AppendChild(el);
			if (DictionarySettings != null)
			{
				foreach (KeyValuePair<string, string> pair in DictionarySettings)
				{
					AddAttribute(el, pair.Key, pair.Value);
				}
			}
		}

		/// <summary>
		/// Reuses an existing attribute of the same name, so a repeated name keeps the last value
		/// written.
		/// </summary>
		public void AddAttribute(System.Xml.XmlElement el, string name, string value)
		{
			System.Xml.XmlAttribute attr;
			if (el.HasAttribute(name))
			{
				attr = el.Attributes[name];
			}
			else
			{
				attr = el.OwnerDocument.CreateAttribute(name);
				el.Attributes.Append(attr);
			}
			attr.Value = value;
		}

		/// <summary>
		/// считывает настройки задач из xml файла
		/// </summary>
		public void ReadXml(string path)
		{
			// A missing file leaves dtJobs and DictionarySettings as they were.
			path = pathToXML(path);
			if (!System.IO.File.Exists(path)) { return; }
			System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
			xDoc.XmlResolver = null;
			xDoc.Load(path);
			// Rows are cleared only after Load succeeds, so a file that fails to parse leaves the
			// previous rows in place.
			dtJobs.Rows.Clear();
			foreach (System.Xml.XmlElement job in xDoc.DocumentElement)
			{
				// Skips the settings element, which ReadSettingsFromXML handles afterwards.
				if (job.Name == "job")
				{
					int iID = 0;
					int.TryParse(GetAttributeValue(job, "ID", ""), out iID);
					// Only the text "true" in any case gives true, so "True" is true while "1" or
					// a missing attribute is false.
					bool iCheckForScan = GetAttributeValue(job, "CheckForScan", "").ToUpper() == "TRUE";
					string iJobName = GetAttributeValue(job, "JobName", "");
					string iPathToInputFolder = GetAttributeValue(job, "PathToInputFolder", "");
					bool iKeepSubfolderStructure = GetAttributeValue(job, "KeepSubfolderStructure", "").ToUpper() == "TRUE";
					bool iDeleteFolderStructure = GetAttributeValue(job, "DeleteFolderStructure", "").ToUpper() == "TRUE";
					string iPathToOutputFolder = GetAttributeValue(job, "PathToOutputFolder", "");
					string iPathToErrorsFolder = GetAttributeValue(job, "PathToErrorsFolder", "");
					bool iParseSubfolders = GetAttributeValue(job, "ParseSubfolders", "").ToUpper() == "TRUE";
					bool iUseFilter = GetAttributeValue(job, "UseFilter", "").ToUpper() == "TRUE";
					string iFilter = GetAttributeValue(job, "Filter", "");
					int iKindOfSort;
					// Defaults when the attribute is missing or not a number: KindOfSort 2,
					// Counter 1, BlockSize 1000; the other integers fall back to 0.
					if (!int.TryParse(GetAttributeValue(job, "KindOfSort", ""), out iKindOfSort)) { iKindOfSort = 2; }
					bool iAscending = GetAttributeValue(job, "Ascending", "").ToUpper() == "TRUE";
					bool iUseTemplateForTheFileName = GetAttributeValue(job, "UseTemplateForTheFileName", "").ToUpper() == "TRUE";
					string iTemplateForTheFileName = GetAttributeValue(job, "TemplateForTheFileName", "");

					int iCounter;
					if (!int.TryParse(GetAttributeValue(job, "Counter", ""), out iCounter)) { iCounter = 1; }

					bool iUseArchiveFolder = GetAttributeValue(job, "UseArchiveFolder", "").ToUpper() == "TRUE";
					string iPathToArchiveFolder = GetAttributeValue(job, "PathToArchiveFolder", "");
					bool iKeepSubfolderStructureForArchive = GetAttributeValue(job, "KeepSubfolderStructureForArchive", "").ToUpper() == "TRUE";
					
					int iMonitoringMethod = 0;
					int.TryParse(GetAttributeValue(job, "MonitoringMethod", ""), out iMonitoringMethod);
					int iDelaySeconds = 0;
					int.TryParse(GetAttributeValue(job, "DelaySeconds", ""), out iDelaySeconds);
					int iBlockSize;
					if (!int.TryParse(GetAttributeValue(job, "BlockSize", ""), out iBlockSize)) { iBlockSize = 1000; }

					bool iScanInterval = GetAttributeValue(job, "ScanInterval", "").ToUpper() == "TRUE";
					int iTimeInterval = 0;
					int.TryParse(GetAttributeValue(job, "TimeInterval", ""), out iTimeInterval);

					DateTime iScanDate;
					// ScanDate and the four range dates fall back to the current time when missing
					// or unparsable, using the current culture.
					if (!DateTime.TryParse(GetAttributeValue(job, "ScanDate", ""), out iScanDate)) { iScanDate = DateTime.Now; }
					bool iIsDaily = GetAttributeValue(job, "IsDaily", "").ToUpper() == "TRUE";
					bool iIsWeekly = GetAttributeValue(job, "IsWeekly", "").ToUpper() == "TRUE";

					DateTime iCreatedFrom = ToDateTime(GetAttributeValue(job, "CreatedFrom", ""), DateTime.Now);
					bool iSelectCreatedFrom = GetAttributeValue(job, "SelectCreatedFrom", "").ToUpper() == "TRUE";
					DateTime iCreatedTo = ToDateTime(GetAttributeValue(job, "CreatedTo", ""), DateTime.Now);
					bool iSelectCreatedTo = GetAttributeValue(job, "SelectCreatedTo", "").ToUpper() == "TRUE";
					DateTime iModifiedFrom = ToDateTime(GetAttributeValue(job, "ModifiedFrom", ""), DateTime.Now);
					bool iSelectModifiedFrom = GetAttributeValue(job, "SelectModifiedFrom", "").ToUpper() == "TRUE";
					DateTime iModifiedTo = ToDateTime(GetAttributeValue(job, "ModifiedTo", ""), DateTime.Now);
					bool iSelectModifiedTo = GetAttributeValue(job, "SelectModifiedTo", "").ToUpper() == "TRUE";

					int iMaxAttempts = 0;
					int.TryParse(GetAttributeValue(job, "MaxAttempts", ""), out iMaxAttempts);
					int iWaitingTime = 0;
					int.TryParse(GetAttributeValue(job, "WaitingTime", ""), out iWaitingTime);

					// NextScan and PreviousScan are not read back, so they keep the column
					// defaults; a column missing from dtJobs makes the indexer throw.
					DataRow dr = dtJobs.NewRow();
					dr["ID"] = iID;
					dr["CheckForScan"] = iCheckForScan;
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
			// The settings replace the values of the same keys in DictionarySettings.
			ReadSettingsFromXML(xDoc.DocumentElement);
		}

		/// <summary>
		/// считывает настройки программы из xml файла и сохраняет в текущем экземпляре класса
		/// </summary>
		public void ReadSettingsFromXML(System.Xml.XmlElement parent)
		{
			// Takes the first direct child named settings; without one the dictionary keeps its
			// earlier contents.
			System.Xml.XmlElement el = parent["settings"];
			if (el != null)
			{
				// Missing attributes are stored as empty strings, so these seven keys are always
				// present once a settings element is found; a second read replaces their values.
				DictionarySettings["MaxThreads"] = GetAttributeValue(el, "MaxThreads", "");
				DictionarySettings["EndPosition"] = GetAttributeValue(el, "EndPosition", "");
				DictionarySettings["Lang"] = GetAttributeValue(el, "Lang", "");

				DictionarySettings["IsUsingLog"] = GetAttributeValue(el, "IsUsingLog", "");
				DictionarySettings["LogType"] = GetAttributeValue(el, "LogType", "");
				DictionarySettings["LogFolder"] = GetAttributeValue(el, "LogFolder", "");
				DictionarySettings["LogName"] = GetAttributeValue(el, "LogName", "");
			}
		}

		/// <summary>
		/// Returns the fallback for null, blank or unparsable text. Parsing uses the current
		/// culture, the same culture ToString used when the date was written.
		/// </summary>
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
		/// <summary>
		/// Holds the message from a failed folder creation; it is not cleared by later successful
		/// calls.
		/// </summary>
		public string error = "";
	}
}

namespace CopyJoe
{
	public class Folder
	{
		/// <summary>
		/// A queued path whose equality ignores case, so List.Contains treats C:\A.txt and c:\a.txt
		/// as the same file.
		/// </summary>
		public class QueueFile : IEquatable<QueueFile>, IEquatable<string>
		{
			private string filePath = "";
			private string lowerFilePath = "";

			public QueueFile(string filePath)
			{
				this.filePath = filePath;
				// Cached once, so every comparison uses the same lower-case form.
				this.lowerFilePath = filePath.ToLower();
			}

			public string FilePath
			{
				get
				{
					return filePath;
				}
			}
			public string LowerFilePath
			{
				get
				{
					return lowerFilePath;
				}
			}
			public bool Equals(QueueFile other)
			{
				return other.lowerFilePath == this.lowerFilePath;
			}
			public bool Equals(string other)
			{
				return other.ToLower() == this.lowerFilePath;
			}
		}
		/// <summary>
		/// Insertion order decides which ready file QueueGetFile returns first.
		/// </summary>
		private List<QueueFile> queue = new List<QueueFile>();
		/// <summary>
		/// Holds the time each path was added, keyed by the exact string given, so it is
		/// case-sensitive unlike the queue; it is guarded by the same lock on queue.
		/// </summary>
		private Dictionary<string, DateTime> filesDelay = new Dictionary<string, DateTime>();
		private int processingDelay;
		/// <summary>
		/// In seconds. At 0 or below, every queued file is ready at once.
		/// </summary>
		public int ProcessingDelay
		{
			get
			{
				return processingDelay;
			}
			set
			{
				processingDelay = value;
			}
		}

		/// <summary>
		/// возвращает false если очередь пуста. является ли текущий файл валидным в зависимости от таймаута с момента последнего обращения.
		/// </summary>
		public bool QueueHasFile()
		{
			// Example: with a delay of 5 and a file added at 10:00:00, it is not ready at 10:00:03
			// and ready from 10:00:05.
			lock (queue)
			{
				foreach (var i in queue)
				{
					if (filesDelay.ContainsKey(i.FilePath))
					{
						if ((DateTime.Now - filesDelay[i.FilePath]).TotalSeconds < processingDelay) { continue; }
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// добавляет файл в очередь, если его там ещё нет
		/// </summary>
		public bool QueueAddFile(string filePath)
		{
			// A path already queued, whatever its case, is rejected and its timestamp is not
			// refreshed, so the delay still counts from the first add.
			lock (queue)
			{
				var file = new QueueFile(filePath);
				if (!queue.Contains(file))
				{
					filesDelay[filePath] = DateTime.Now;
					queue.Add(file);
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// очищает очередь и список задержек
		/// </summary>
		public void QueueClear()
		{
			lock (queue)
			{
				queue.Clear();
				filesDelay.Clear();
			}
		}

		/// <summary>
		/// возвращает количество валидных файлов (с учетом задержки (секунды))
		/// </summary>
		public int QueueGetFilesCount()
		{
			// Uses the same readiness test as QueueHasFile, so the count is above zero exactly
			// when that method returns true.
			lock (queue)
			{
				int count = 0;
				foreach (var i in queue)
				{
					if (filesDelay.ContainsKey(i.FilePath))
					{
						if ((DateTime.Now - filesDelay[i.FilePath]).TotalSeconds < processingDelay) { continue; }
					}
					count++;
				}
				return count;
			}
		}

		/// <summary>
		/// возвращает либо null если в настоящее время нет готовых файлов в очереди либо reference на файл. если peek = false, удаляет файл из списка файлов в очереди и из списка времени последнего обращения к файлу
		/// </summary>
		public QueueFile QueueGetFile(bool peek)
		{
			// Returns the earliest-added file whose delay has passed. With peek it stays queued;
			// otherwise it is removed from both the list and the timestamps.
			lock (queue)
			{
				QueueFile file = null;
				foreach (var i in queue)
				{
					if (filesDelay.ContainsKey(i.FilePath))
					{
						// Still inside its delay; move on to the next file.
						if ((DateTime.Now - filesDelay[i.FilePath]).TotalSeconds < processingDelay) { /* Объект обрабатывается */}
						else { file = i; break; }
					}
				}
				if (!peek && file != null)
				{
					if (filesDelay.ContainsKey(file.FilePath)) { filesDelay.Remove(file.FilePath); }
					queue.Remove(file);
				}
				return file;
			}
		}
	}
}
