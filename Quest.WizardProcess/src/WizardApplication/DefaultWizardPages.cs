namespace Quest.WizardProcess.WizardApplication
{
	using Quest.WizardProcess.WizardApplication.Windows.UI;
	using Quest.WizardProcess.Wizard.UI;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Structure encapsulating wizard pages
	/// </summary>
	[ComVisible(false)]
	public struct DefaultWizardPages
	{
		/// <summary>
		/// Length of controls
		/// </summary>
		public const int Length	=	2;

		/// <summary>
		/// The welcome UI that provides for a welcome screen to the wizard
		/// </summary>
		public WelcomeUI Welcome;

		/// <summary>
		/// The finish UI that is the end of the wizard
		/// </summary>
		public FinishUI Finish;
	}
}
