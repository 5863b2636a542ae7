/*
 * Implements the reporting configuration store by forwarding every call to a provider
 * implementation chosen at construction. The constructor hooks the shared assembly resolver and
 * loads the provider assembly named after SystemHelper.CurrentDataStorageProvider from this
 * assembly's directory. It then finds the provider's ReportingConfigurationStore type, ignoring
 * case, and creates it. Each member passes its arguments, return value and out parameters through
 * unchanged. The class derives from ConfigurationStoreBase, whose Connect it overrides.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Quest.SharePoint;
using Quest.SharePoint.Reporting;
using Quest.PinaColada.Utils;

namespace Quest.PinaColada.ConfigurationStorage
{
    #region configuration store for reporting
    
    /// <summary>
    /// GuidAttribute fixes the class id used when the type is registered for COM.
    /// </summary>
    [GuidAttribute("2312B0E2-F580-4ace-96AA-F26E1220B16B")]
    public class ReportingConfigurationStore : ConfigurationStoreBase, IReportingConfigurationStore
    {
        /// <summary>
        /// {0} in both templates receives SystemHelper.CurrentDataStorageProvider, matching the
        /// file name pattern that ConfigurationStores uses.
        /// </summary>
        private const string DATA_PROVIDER_ASSEMBLY_NAME = "Quest.SharePoint.DataProvider.{0}.dll";
        private const string DATA_PROVIDER_REPORTING_TYPE_NAME = "Quest.SharePoint.DataProvider.{0}.ReportingConfigurationStore";

        /// <summary>
        /// The constructor either sets this or throws, and nothing reassigns it afterwards; every
        /// member below calls through it.
        /// </summary>
        private IReportingConfigurationStore m_Reporting = null;

        /// <summary>
        /// A missing file, type or interface throws out of the constructor, so no half-built
        /// wrapper is returned, and ConfigurationStores leaves its cached instance null.
        /// </summary>
        public ReportingConfigurationStore()
        {
            FileInfo thisFileInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
            String thisDirectory = thisFileInfo.Directory.FullName;
            // The handler is added on each construction, before LoadFile, so dependencies of the
            // provider are searched for beside this assembly.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(ConfigurationStores.CurrentDomain_AssemblyResolve);
            Assembly reportingAssembly = Assembly.LoadFile(Path.Combine(thisDirectory, String.Format(ReportingConfigurationStore.DATA_PROVIDER_ASSEMBLY_NAME, SystemHelper.CurrentDataStorageProvider)));
            // throwOnError and ignoreCase are both true, so a missing type throws and the case of
            // the name does not matter.
            Type providerType = reportingAssembly.GetType(String.Format(ReportingConfigurationStore.DATA_PROVIDER_REPORTING_TYPE_NAME, SystemHelper.CurrentDataStorageProvider), true, true);
            // The provider type implements this same interface, which makes this class a thin
            // pass-through; the cast throws if it does not.
            m_Reporting = (IReportingConfigurationStore)Activator.CreateInstance(providerType);
        }

        /// <summary>
        /// Through the abstract base, this also fulfils IReportingConfigurationStore.Connect,
        /// DispId 1.
        /// </summary>
        public override void Connect(IStorageConnectionInfo connectionInfo)
        {
            m_Reporting.Connect(connectionInfo);
        }

        #region IReportingConfigurationStore
        public GatheringJobs LoadAllJobs()
        {
            return m_Reporting.LoadAllJobs();
        }

        public Servers GetAllServers()
        {
            return m_Reporting.GetAllServers();
        }

        public Collectors GetAllCollectors()
        {
            return m_Reporting.GetAllCollectors();
        }

        public bool IsJobNameExists(IGatheringJob gatheringJob)
        {
            return m_Reporting.IsJobNameExists(gatheringJob);
        }

        /// <summary>
        /// The provider's out values are handed straight to the caller's out parameters.
        /// </summary>
        public void GetDefaultCredentialsForCollectors(out string userName, out string password)
        {
            m_Reporting.GetDefaultCredentialsForCollectors(out userName, out password);
        }

        public StorageConnectionInfos GetReportingConnectionInfos(bool isAllRegistered)
        {
            return m_Reporting.GetReportingConnectionInfos(isAllRegistered);
        }

        public StatisticDbInfo GetStatisticDbInfo()
        {
            return m_Reporting.GetStatisticDbInfo();
        }

        public string GetWebReportURL()
        {
            return m_Reporting.GetWebReportURL();
        }

        public IStatisticDbInfo GetReportingConnectionInfo(ICollector collector, IGatheringJob gatheringJob)
        {
            return m_Reporting.GetReportingConnectionInfo(collector, gatheringJob);
        }

        public IGatheringJob GetGatheringJobForCollector(ICollector collector, IGatheringJob gatheringJob)
        {
            return m_Reporting.GetGatheringJobForCollector(collector, gatheringJob);
        }

        public IGatheringJob GetGatheringJobForUI(ICollector collector, IGatheringJob gatheringJob)
        {
            return m_Reporting.GetGatheringJobForUI(collector, gatheringJob);
        }

        public void Save(IGatheringJob gatheringJob)
        {
            m_Reporting.Save(gatheringJob);
        }

        public void DeleteGatheringJob(IGatheringJob gatheringJob)
        {
            m_Reporting.DeleteGatheringJob(gatheringJob);
        }

        public void SetDefaultCredentialsForCollector(string userName, string password)
        {
            m_Reporting.SetDefaultCredentialsForCollector(userName, password);
        }

        public void SaveUptimeTrackingInfo(int loggingInterval, string logPath, int maxLogSize)
        {
            m_Reporting.SaveUptimeTrackingInfo(loggingInterval, logPath, maxLogSize);
        }
        
        public void SaveReportingConnectionInfo(StorageConnectionInfo reportingConnectionInfo)
        {
            m_Reporting.SaveReportingConnectionInfo(reportingConnectionInfo);
        }

        public void SaveStatisticDBInfo(StatisticDbInfo reportingConnectionInfo)
        {
            m_Reporting.SaveStatisticDBInfo(reportingConnectionInfo);
        }

        public void SaveWebReportURL(string url)
        {
            m_Reporting.SaveWebReportURL(url);
        }
        #endregion

        #region ITransactionManager
        /// <summary>
        /// These six members are the ones the interface exposes to COM, under DispIds 4 to 9.
        /// </summary>
        public void MarkJobOnStart(ICollector collector, IGatheringJob gatheringJob)
        {
            m_Reporting.MarkJobOnStart(collector, gatheringJob);
        }

        public void SetTaskStateInformation(ICollector collector, IGatheringJob gatheringJob, IGatheringTask gatheringTask)
        {
            m_Reporting.SetTaskStateInformation(collector, gatheringJob, gatheringTask);
        }

        public void MarkJobOnFinish(ICollector collector, IGatheringJob gatheringJob)
        {
            m_Reporting.MarkJobOnFinish(collector, gatheringJob);
        }

        public void MarkJobAsAutoConfigured(ICollector collector, IGatheringJob gatheringJob)
        {
            m_Reporting.MarkJobAsAutoConfigured(collector, gatheringJob);
        }

        /// <summary>
        /// All three uptime values come straight from the provider through out parameters.
        /// </summary>
        public void GetUptimeTrackingInfo(out int loggingInterval, out string logPath, out int maxLogSize)
        {
            m_Reporting.GetUptimeTrackingInfo(out loggingInterval, out logPath, out maxLogSize);
        }

        /// <summary>
        /// Returns the provider's own answer unchanged.
        /// </summary>
        public string GetDataProviderType()
        {
            return m_Reporting.GetDataProviderType();
        }
        #endregion
    }
    #endregion
}
