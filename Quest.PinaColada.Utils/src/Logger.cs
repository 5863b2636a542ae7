#region Imported Namespaces

using System;

#endregion

namespace Quest.PinaColada.Utils
{
	#region Public Enums

	/// <summary>
	/// Lower numbers are more severe: Critical is 0 and Verbose is 5. The other names that callers
	/// use stand for one of these six levels.
	/// </summary>
	public enum SeverityEnum
	{
		Critical=0, 
		Major=1, 
		Medium=2, 
		Minor=3,
		Debug=4,
		Verbose=5,

		CRITICAL=Critical,
		FATAL=Critical,
		Panic=Critical,
		Severe=Critical,
		Error=Major,
		ERROR=Major,
		Exception=Major,
		DebugError=Major,
		MEDIUM=Medium,
		Warning=Medium,
		Info=Minor,
		Information=Minor,
		INFORM=Minor,
		INFORMATIONAL=Minor,
		DebugInfo=Minor,
		DEBUG=Debug,
		Fine=Debug,
		FE=Debug,
		VERBOSE=Verbose,
		VE=Verbose,
		DebugVerbose=Verbose,
		DbgLowStackTrace=Verbose
	}

	#endregion

	#region ILogger

	public interface ILogger: IDisposable
	{
		#region Get/Set Props

		string LogPrefix { get; set; }
		int MaxSize { get; set; }
		bool LogInnerExceptions { get; set; }
		bool IsLoggerInited{get;}

		#endregion

		#region Public Methods & Functions

		/// <summary>
		/// This opens the log file. IsLoggerInited reports whether Init has run.
		/// </summary>
		void Init(string p_sFileName, SeverityEnum severuty);
		void Close();

		void Assert(bool bExpression, string sInfo);

		void LogError(Exception p_Exception, SeverityEnum severuty);
		/// <summary>
		/// Logs at SeverityEnum.Error.
		/// </summary>
		void LogError(Exception exception);
		/// <summary>
		/// The bool overrides LogInnerExceptions for this one call.
		/// </summary>
		void LogError(Exception exception, SeverityEnum severuty, bool bLogInnerException);

		void LogInfo(string sInfo, SeverityEnum severuty);
		#endregion
	}

	#endregion

	#region Logger

	/// <summary>
	/// Hands out one shared logger per name; a logger writes nothing until Init is called on it.
	/// </summary>
	public sealed class Logger
	{
		private static System.Collections.Hashtable s_Loggers = new System.Collections.Hashtable();

		private Logger()
		{
		}

		public static ILogger Instances(string name)
		{
			lock (s_Loggers.SyncRoot)
			{
				ILogger logger = (ILogger)s_Loggers[name];
				if (logger == null)
				{
					logger = new AULogger(name);
					s_Loggers[name] = logger;
				}
				return logger;
			}
		}
	}

	#endregion
}
