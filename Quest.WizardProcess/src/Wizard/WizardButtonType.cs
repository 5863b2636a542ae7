namespace Quest.WizardProcess.Wizard
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// The buttons of the wizard form
	/// </summary>
	/// <remarks>Next and Finish name the same button: it reads "Finish" on the last page</remarks>
	[ComVisible(false)]
	public enum WizardButtonType
	{
		/// <summary>
		/// The Back button
		/// </summary>
		Back,
		/// <summary>
		/// The Next button
		/// </summary>
		Next,
		/// <summary>
		/// The Finish button
		/// </summary>
		Finish,
		/// <summary>
		/// The Cancel button
		/// </summary>
		Cancel,
		/// <summary>
		/// The Help button
		/// </summary>
		Help
	}
}
