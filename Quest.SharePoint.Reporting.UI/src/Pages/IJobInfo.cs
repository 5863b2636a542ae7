/*
 * Declares read-write name and description text, write-only slots for a configuration store and a
 * gathering job, and read-only flags for name existence, name validity and text lengths.
 */
using Quest.SharePoint.Reporting;
using Quest.PinaColada.ConfigurationStorage;

namespace Quest.SharePoint.Reporting.UI.Pages
{
    public interface IJobInfo
    {
        string Name
        {
            get;
            set;
        }

        string Description
        {
            get;
            set;
        }

        bool JobNameExist { get;      }

        /// <summary>
        /// Write-only, so callers can hand over a store but cannot read it back through this
        /// interface.
        /// </summary>
        IReportingConfigurationStore Configurator { set;}

        IGatheringJob Job { set; }

        bool NotValidJobName { get; }
        bool ValidJobNameLenght { get; }
        bool ValidDescriptionLenght { get; }
    }
}
