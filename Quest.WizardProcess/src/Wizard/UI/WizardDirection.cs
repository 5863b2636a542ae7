namespace Quest.WizardProcess.Wizard.UI
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Wizard direction
	/// </summary>
	/// <remarks>Used by the ValidateControl event in WizardControl</remarks>
	[ComVisible(false)]
	public enum WizardDirection
	{
		/// <summary>
		/// Direction is not specified
		/// </summary>
		NotDefined,
		/// <summary>
		/// Direction is forward
		/// </summary>
		Forward,
		/// <summary>
		/// Direction is forward (another name for Forward)
		/// </summary>
		Next = Forward,
		/// <summary>
		/// Direction is backward
		/// </summary>
		Backward,
		/// <summary>
		/// Direction is finishing the wizard
		/// </summary>
		Finishing,
		/// <summary>
		/// Direction is to finish the wizard
		/// </summary>
		Finish,
		/// <summary>
		/// Direction is to cancel the wizard. 
		/// </summary>
		/// <Value>Used by the ValidateControl event in WizardControl</Value>
		Cancel,
	}
}
