namespace Quest.WizardProcess.Wizard.UI
{
	using System.ComponentModel;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Event data of the wizard page events: the direction of the move, and Cancel to refuse it.
	/// </summary>
	[ComVisible(false)]
	public class WizardControlEventArgs : CancelEventArgs
	{
		private WizardDirection m_Direction;
		private bool m_IsValid = true;

		/// <summary>
		/// Creates the event data for a move in a direction
		/// </summary>
		/// <param name="direction">The direction of the move</param>
		public WizardControlEventArgs(WizardDirection direction)
		{
			m_Direction = direction;
		}

		/// <summary>
		/// The direction of the move
		/// </summary>
		public WizardDirection Direction
		{
			get { return m_Direction; }
		}

		/// <summary>
		/// Gets/Sets whether the page is valid (ValidateControl handlers clear it)
		/// </summary>
		public bool IsValid
		{
			get { return m_IsValid; }
			set { m_IsValid = value; }
		}
	}
}
