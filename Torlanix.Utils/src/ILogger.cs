/*
 * Disposable logger contract: initialise with a file name, then post plain text or records.
 */
using System;

namespace Torlanix.Utils
{
	public interface ILogger:IDisposable
	{
		void Init( string sFileName );
		void Close();
		void PostMessage( string sMessage );
		void PostMessage( LogRecord record );
	}
}
