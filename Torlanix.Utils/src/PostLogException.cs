/*
 * Declares a serializable Exception subclass whose constructors only forward an optional message
 * and inner exception to the base class.
 */
using System;

namespace Torlanix.Utils
{
	[Serializable]
	public class PostLogException : Exception
	{
		public PostLogException(string message) : base(message)
		{
		}

		public PostLogException(string message, Exception innerException) : base(message, innerException)
		{
		}

		public PostLogException()
		{
		}
	}
}
