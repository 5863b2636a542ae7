namespace Quest.WizardProcess.Wizard.UI
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Specifies modes for validating the controls.
	/// </summary>
	[ComVisible(false)]
	public enum ValidationMode
	{
		/// <summary>
		/// Default mode
		/// </summary>
		NotDefined,
		/// <summary>
		/// Deselect mode
		/// </summary>
		Deselect,
		/// <summary>
		/// Finish mode
		/// </summary>
		Finish,
		/// <summary>
		/// Complete mode
		/// </summary>
		Complete
	}
}
