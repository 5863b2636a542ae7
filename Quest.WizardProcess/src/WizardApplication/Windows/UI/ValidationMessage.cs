namespace Quest.WizardProcess.WizardApplication.Windows.UI
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// What a failed validation rule tells the user
	/// </summary>
	[ComVisible(false)]
	public class ValidationMessage
	{
		private string m_Caption;
		private string m_Message;

		/// <summary>
		/// Creates the message
		/// </summary>
		/// <param name="caption">Its caption</param>
		/// <param name="message">Its text</param>
		public ValidationMessage(string caption, string message)
		{
			m_Caption = caption;
			m_Message = message;
		}

		/// <summary>The caption</summary>
		public string Caption
		{
			get { return m_Caption; }
		}

		/// <summary>The text</summary>
		public string Message
		{
			get { return m_Message; }
		}
	}
}
