using System;

namespace Quest.PinaColada
{
	/// <summary>
	/// An error to show to the user: the message says what failed, the inner exception why.
	/// </summary>
	[Serializable]
	public class UIException : Exception
	{
		public UIException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
