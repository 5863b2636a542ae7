/*
 * Declares a read-write RunNow flag, a read-only scheduler dialog and Changed flag, and a
 * write-only non-generic collection of schedule strings.
 */
using System.Collections.Generic;
using Quest.SharePoint.UI.Controls;
using System.Collections;


namespace Quest.SharePoint.Reporting.UI.Pages
{
    public interface IScheduling
    {
        bool RunNow { get; set; }        
        ISchedulingDialog Scheduler { get; }
        bool Changed { get; }
        ICollection SchedulesStrings { set; }

    }
}
