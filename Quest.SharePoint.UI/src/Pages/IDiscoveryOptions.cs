/*
 * Contract for the options page; the mediator parses every Ports item with int.Parse, so each item
 * must be a numeric string.
 */
using System.Collections;

using Quest.WizardProcess;
using Quest.WizardProcess.Wizard;
using Quest.WizardProcess.WizardApplication.Windows.UI;

namespace Quest.SharePoint.UI.Pages
{
    public interface IDiscoveryOptions
    {
        ICollection Ports { get; set; }
        bool ScanDomain { get; }
        string DiscoveryScope { get; }
    }
}
