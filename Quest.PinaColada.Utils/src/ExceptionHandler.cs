using System;
using System.Windows.Forms;

namespace Quest.PinaColada.Utils
{
	/// <summary>
	/// Logs an error and shows it to the user in a message box.
	/// </summary>
	public sealed class ExceptionHandler
	{
		private ExceptionHandler()
		{
		}

		public static void HandleException(Exception exception)
		{
			Logger.Instances("Quest.PinaColada.Utils").LogError(exception, SeverityEnum.Error, true);
			MessageBox.Show(GetMessage(exception), Language.GetString("ERR_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// The exception's message, then the messages of the exceptions inside it, one a line; an
		/// empty message (a UIException made only to carry its cause) is left out.
		/// </summary>
		private static string GetMessage(Exception exception)
		{
			string message = "";
			for (Exception e = exception; e != null; e = e.InnerException)
			{
				if (e.Message != null && e.Message.Length > 0)
				{
					message += (message.Length > 0 ? Environment.NewLine : "") + e.Message;
				}
			}
			return message;
		}
	}
}
