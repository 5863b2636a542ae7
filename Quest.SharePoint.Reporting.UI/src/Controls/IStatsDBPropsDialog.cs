/*
 * Declares a read-only completion flag and a read-write StatisticDbInfo property for implementers.
 */
namespace Quest.SharePoint.Reporting.UI.Controls
{
    public interface IStatsDBPropsDialog
    {
        bool WizardCompleted { get; }
        StatisticDbInfo DBInfo { get; set; }
    }
}
