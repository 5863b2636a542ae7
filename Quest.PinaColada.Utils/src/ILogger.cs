/*
 * Defines the logger contract: Init with a file name and severity threshold, then LogError,
 * LogInfo and Assert calls tagged with a severity, and finally Close.
 */
using System;

namespace Quest.PinaColada.Utils
{
	public interface ILogger
	{
		string LogPrefix
		{
			get;
			set;
		}

		int MaxSize
		{
			get;
			set;
		}

		bool LogInnerExceptions
		{
			get;
			set;
		}

		bool IsLoggerInited
		{
			get;
		}

		void Init(string p_sFileName, SeverityEnum severity );

		void Close();

		void Assert(bool bExpression, string sInfo);

		void LogError(System.Exception exception, SeverityEnum severuty);

		void LogError(System.Exception exception, SeverityEnum severuty, bool bLogInnerException);

		void LogInfo(string sInfo, SeverityEnum severuty);
	}
}
