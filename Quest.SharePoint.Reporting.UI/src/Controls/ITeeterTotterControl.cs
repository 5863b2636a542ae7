/*
 * Declares a pair of read-write Servers properties, Source and Target, for implementers to expose.
 */
namespace Quest.SharePoint.Reporting.UI.Controls
{
    public interface ITeeterTotterControl
    {
        Servers Source { get; set; }
        Servers Target { get; set; }
    }
}
