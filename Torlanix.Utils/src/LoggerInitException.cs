/*
 * Declares a serializable exception type whose three constructors pass an optional message and
 * inner exception straight to Exception.
 */
using System;

namespace Torlanix.Utils
{
	[Serializable]
	public class LoggerInitException : Exception
	{
		public LoggerInitException(string p_Message) : base(p_Message)
		{
		}

		public LoggerInitException(string p_Message, Exception p_InnerException) : base(p_Message, p_InnerException)
		{
		}

		public LoggerInitException()
		{
		}
	}
}
