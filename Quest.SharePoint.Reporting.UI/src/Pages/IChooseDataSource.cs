/*
 * Declares an integer mask and several boolean settings; AlreadyPreConfigureSPServers can only be
 * read, while IsEditJob can only be set by callers.
 */
using Quest.SharePoint.Reporting;

namespace Quest.SharePoint.Reporting.UI.Pages
{
    public interface IChooseDataSource
    {
        int WhatToCollectMask { get; set; }
        bool PreConfigureSPServers { get; set; }
        bool CheckForConstraint { get; set; }

        bool AlreadyPreConfigureSPServers { get; }

        bool IsEditJob { set; }
    }
}
