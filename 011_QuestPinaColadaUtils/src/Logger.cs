#region Imported Namespaces

using System;

#endregion

namespace Quest.PinaColada.Utils
{
	#region Public Enums

	/// <summary>
	/// Lower numbers are more severe: Critical is 0 and Minor is 3.
	/// </summary>
	public enum SeverityEnum
	{
		Critical=0, 
		Major=1, 
		Medium=2, 
		Minor=3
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
		/// The bool overrides LogInnerExceptions for this one call.
		/// </summary>
		void LogError(Exception exception, SeverityEnum severuty, bool bLogInnerException);

		void LogInfo(string sInfo, SeverityEnum severuty);
		#endregion
	}

	#endregion
}
