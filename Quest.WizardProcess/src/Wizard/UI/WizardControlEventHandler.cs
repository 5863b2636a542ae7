namespace Quest.WizardProcess.Wizard.UI
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Event Handler method used for various events in WizardControl.
	/// </summary>
	[ComVisible(false)]
	public delegate void WizardControlEventHandler (object sender, WizardControlEventArgs e);
}
