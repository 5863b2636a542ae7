using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Torlanix.Utils
{
	/// <summary>
	/// A named log: Instances gives one shared log per name, and every record posted after Init is
	/// appended to the file given there, one LogRecord at a time. Filtering is left to the caller.
	/// </summary>
	public class ErrorLog : ILogger
	{
		private static Hashtable s_Instances = new Hashtable();

		private string m_sFileName = null;
		private string m_sLogPrefix = "";
		private int m_iMaxSize = 0;
		private bool m_bLogInnerExceptions = true;
		// One lock for all logs: several named logs may share one file.
		private static object s_FileLock = new object();

		public static ErrorLog Instances(string name)
		{
			lock (s_Instances.SyncRoot)
			{
				ErrorLog log = (ErrorLog)s_Instances[name];
				if (log == null)
				{
					log = new ErrorLog();
					log.LogPrefix = name;
					s_Instances[name] = log;
				}
				return log;
			}
		}

		public string LogPrefix
		{
			get
			{
				return m_sLogPrefix;
			}
			set
			{
				m_sLogPrefix = value;
			}
		}

		/// <summary>
		/// Bytes; when the file has grown past it, the file is started again. Zero means no limit.
		/// </summary>
		public int MaxSize
		{
			get
			{
				return m_iMaxSize;
			}
			set
			{
				m_iMaxSize = value;
			}
		}

		public bool LogInnerExceptions
		{
			get
			{
				return m_bLogInnerExceptions;
			}
			set
			{
				m_bLogInnerExceptions = value;
			}
		}

		public bool IsLoggerInited
		{
			get
			{
				return m_sFileName != null;
			}
		}

		public void Init(string sFileName)
		{
			try
			{
				string dir = Path.GetDirectoryName(Path.GetFullPath(sFileName));
				if (!Directory.Exists(dir))
				{
					Directory.CreateDirectory(dir);
				}
				m_sFileName = sFileName;
			}
			catch (Exception e)
			{
				throw new LoggerInitException(sFileName, e);
			}
		}

		public void Close()
		{
			m_sFileName = null;
		}

		public void Dispose()
		{
			Close();
		}

		public void Assert(bool bExpression, string sInfo)
		{
			if (!bExpression)
			{
				PostMessage(MakeRecord("Assert", sInfo, new StackTrace(1, true).ToString()));
			}
		}

		public void LogError(Exception exception)
		{
			LogError(exception, m_bLogInnerExceptions);
		}

		public void LogError(Exception exception, bool bLogInnerException)
		{
			while (exception != null)
			{
				PostMessage(MakeRecord(exception.GetType().FullName, exception.Message, exception.StackTrace));
				exception = bLogInnerException ? exception.InnerException : null;
			}
		}

		public void LogInfo(string sInfo)
		{
			PostMessage(MakeRecord("Info", sInfo, null));
		}

		public void PostMessage(string sMessage)
		{
			PostMessage(MakeRecord("Message", sMessage, null));
		}

		public void PostMessage(LogRecord record)
		{
			lock (s_FileLock)
			{
				if (m_sFileName == null)
				{
					return;
				}
				try
				{
					if (m_iMaxSize > 0 && File.Exists(m_sFileName) && new FileInfo(m_sFileName).Length > m_iMaxSize)
					{
						File.Delete(m_sFileName);
					}
					File.AppendAllText(m_sFileName, record.ToString() + "\r\n");
				}
				catch (Exception e)
				{
					throw new PostLogException(m_sFileName, e);
				}
			}
		}

		private LogRecord MakeRecord(string name, string description, string stack)
		{
			LogRecord record = new LogRecord();
			record.PostDate = DateTime.Now;
			record.ProcessId = Thread.CurrentThread.ManagedThreadId;
			record.ErrorName = name;
			record.Prefix = m_sLogPrefix;
			record.Description = description;
			record.Stack = stack;
			return record;
		}
	}
}
