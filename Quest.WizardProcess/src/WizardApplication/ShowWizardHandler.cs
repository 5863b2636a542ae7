namespace Quest.WizardProcess.WizardApplication
{
	/// <summary>
	/// Delegate that is used when ShowWizard method is called
	/// </summary>
	public delegate bool ShowWizardHandler(int hwnd);
}
