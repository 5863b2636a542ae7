namespace Quest.WizardProcess.WizardApplication
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// The data a wizard edits: the caller's object itself, which the mediator reads and fills
	/// </summary>
	[ComVisible(false)]
	public class DataBase
	{
		private object m_ExternalData;

		/// <summary>
		/// Data with no external object
		/// </summary>
		public DataBase()
		{
		}

		/// <summary>
		/// Data over the caller's object
		/// </summary>
		/// <param name="data">The caller's object</param>
		public DataBase(object data)
		{
			m_ExternalData = data;
		}

		/// <summary>
		/// The caller's object
		/// </summary>
		public object ExternalData
		{
			get { return m_ExternalData; }
		}
	}
}
