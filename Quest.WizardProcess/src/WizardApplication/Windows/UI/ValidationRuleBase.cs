namespace Quest.WizardProcess.WizardApplication.Windows.UI
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// A rule checked on a page when Next is pressed
	/// </summary>
	[ComVisible(false)]
	public abstract class ValidationRuleBase
	{
		/// <summary>
		/// Checks a page
		/// </summary>
		/// <param name="ctl">The page; a rule passes pages that are not its own</param>
		/// <returns>The message for the user, or null when the page passes</returns>
		public abstract ValidationMessage GetValidationMessage(DataEditorBase ctl);
	}
}
