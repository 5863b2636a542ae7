/*
 * Adapts a named ErrorLog instance to ILogger and adds a severity filter on top of it. Init must
 * run first: it stores the threshold and opens the file in ErrorLog. LogError and LogInfo write
 * only when the severity they are given compares less than or equal to that threshold. LogInfo
 * also appends the calling method, source file and line. The property calls and Close and Dispose
 * pass straight through to the shared ErrorLog.
 */
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using Torlanix.Utils;

namespace Quest.PinaColada.Utils
{
	class AULogger	: ILogger , IDisposable
	{
		ErrorLog m_LogInternal;
		/// <summary>
		/// Threshold set by Init; until then it holds the enum's zero value, so only severities at
		/// or below it pass.
		/// </summary>
		SeverityEnum m_Severity;

		internal AULogger(string name)
		{
			m_LogInternal = ErrorLog.Instances(name);
		}

		#region ILogger Members

		public string LogPrefix
		{
			get
			{
				return m_LogInternal.LogPrefix;
			}
			set
			{
				m_LogInternal.LogPrefix = value;
			}
		}

		public int MaxSize
		{
			get
			{
				return m_LogInternal.MaxSize;
			}
			set
			{
				m_LogInternal.MaxSize = value;
			}
		}

		public bool LogInnerExceptions
		{
			get
			{
				return m_LogInternal.LogInnerExceptions;
			}
			set
			{
				m_LogInternal.LogInnerExceptions = value;
			}
		}

		public bool IsLoggerInited
		{
			get
			{
				return m_LogInternal.IsLoggerInited;
			}
		}

		#region Methods

		public void Init(string p_sFileName, SeverityEnum severity)
		{
			m_Severity = severity;
			m_LogInternal.Init(p_sFileName);
		}

		public void Close()
		{
			m_LogInternal.Close();
		}

		public void Assert(bool bExpression, string sInfo)
		{
			m_LogInternal.Assert(bExpression, sInfo);

		}

		public void LogError(System.Exception exception, SeverityEnum severuty)
		{
			if( severuty <= m_Severity)
			{
				m_LogInternal.LogError(exception);
			}
		}
		/// <summary>
		/// Severity Error is the default, so this overload writes only when Error is within the
		/// threshold.
		/// </summary>
		public void LogError(System.Exception exception)
		{
			LogError(exception, SeverityEnum.Error);
		}

		/// <summary>
		/// Only reachable through an ILogger reference; it adds the per-call choice of logging
		/// inner exceptions.
		/// </summary>
		void ILogger.LogError(System.Exception exception, SeverityEnum severuty, bool bLogInnerException)
		{
			if( severuty <= m_Severity)
			{
				m_LogInternal.LogError(exception, bLogInnerException);
			}
		}

		public void LogInfo(string sInfo, SeverityEnum severuty)
		{
			if( severuty <= m_Severity)
			{
				// Skipping one frame drops LogInfo itself, so frame 0 is the caller. The text then
				// ends like "; Ns.Cls.Method, file - X.cs, line - 42". Without debug symbols the
				// file part is empty and the line is 0.
				StackTrace _trace = new StackTrace(1, true);
				StackFrame _frame = _trace.GetFrame(0);
				sInfo = String.Format("{0}; {1}.{2}, file - {3}, line - {4}",
					sInfo,
					_frame.GetMethod().DeclaringType.ToString(),
					_frame.GetMethod().Name,
					Path.GetFileName(_frame.GetFileName()),
					_frame.GetFileLineNumber());

				m_LogInternal.LogInfo(sInfo);
			}
		}
		#endregion
		#endregion
		#region IDisposable Members

		public void Dispose()
		{
			m_LogInternal.Dispose();
		}

		#endregion
	}
}
