/*
 * Contract for the credentials page; when UseCurrentCredentilas is false, the mediator passes
 * UserName and Password to both searchers.
 */
using Quest.WizardProcess;
using Quest.WizardProcess.Wizard;
using Quest.WizardProcess.WizardApplication.Windows.UI;

namespace Quest.SharePoint.UI.Pages
{
    public interface IDiscoverySecurity
    {
        bool UseCurrentCredentilas { get; set; }
        bool PasswordConfirmed { get; }
        string UserName { get; set; }
        string Password { get; set; }
    }
}
