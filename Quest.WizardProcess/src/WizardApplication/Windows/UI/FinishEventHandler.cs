namespace Quest.WizardProcess.WizardApplication.Windows.UI
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Delegate for handling the Finish button in wizard
	/// </summary>
	[ComVisible(false)]
	public delegate void FinishEventHandler (object sender, EventArgs e);
}
