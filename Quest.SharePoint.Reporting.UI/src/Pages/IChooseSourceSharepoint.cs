/*
 * Declares a read-write CollectAll flag, plus read-only access to an ITeeterTotterControl
 * instance, a validity flag and the selected Servers.
 */
using Quest.SharePoint.Reporting;
using Quest.SharePoint.Reporting.UI.Controls;

namespace Quest.SharePoint.Reporting.UI.Pages
{
    public interface IChooseSourceSharepoint
    {
        bool CollectAll { get;set;}
        ITeeterTotterControl SharePoints { get; }
        bool IsValid { get;}
        Servers SelectedServers{ get; }
    }

    
}
