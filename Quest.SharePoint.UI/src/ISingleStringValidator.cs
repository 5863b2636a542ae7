/*
 * Contract for a validator that tests one string and exposes an error message.
 */
using Quest.WizardProcess;
using Quest.WizardProcess.Wizard;
using Quest.WizardProcess.Wizard.UI;
using Quest.WizardProcess.WizardApplication.Windows.UI;


namespace Quest.SharePoint.UI
{
	public interface ISingleStringValidator
	{
        bool IsValid(string str);
        string ErrorMessage { get; }
	}
}
