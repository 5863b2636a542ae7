/*
 * Declares the contracts through which configuration storage is reached. There is a migration
 * store that hands out separate manager and agent views, plus stores for enterprise SharePoint,
 * reporting and SharePoint management, and an abstract base with a single Connect. Every interface
 * except the top-level migration one declares Connect taking an IStorageConnectionInfo. The
 * reporting and management interfaces carry fixed Guids and are dual COM interfaces. In the
 * reporting one most members are hidden from COM, and only nine keep DispIds.
 */
using System.Runtime.InteropServices;
using Quest.SharePoint;
using Quest.SharePoint.Reporting;

namespace Quest.PinaColada.ConfigurationStorage
{
    #region main interface for configuration strore
    
    #region stores for migration
    /// <summary>
    /// Gives access to two separate views of migration configuration, one for the manager side and
    /// one for agents; ComVisible(false) keeps it out of COM type export.
    /// </summary>
    [ComVisible(false)]
    public interface IMigrationConfigurationStore
    {
        /// <summary>
        /// ConfigurationStoreAdapter creates this view once and hands the same object to every
        /// later caller.
        /// </summary>
        IMigrationConfigurationStoreForManager GetConfigurationStoreForManager();
        /// <summary>
        /// The agent view is created lazily and cached in the same way, but under its own lock.
        /// </summary>
        IMigrationConfigurationStoreForAgents GetConfigurationStoreForAgent();
    }

    /// <summary>
    /// Agent-side contract: reads and updates jobs and templates scoped to one Agent, plus a lookup
    /// of agents by a configurator id string.
    /// </summary>
    [ComVisible(false)]
    public interface IMigrationConfigurationStoreForAgents
    {
        void Connect(IStorageConnectionInfo connectionInfo);

        MigrationJobs LoadExistsJobsForAgent(Agent agent);

        MigrationJobs LoadDeletedJobsForAgent(Agent agent);

        Agents GetAgentsForAgentConfigurator(string agentConfiguratorID);

        MigrationJobTemplates LoadJobTemplatesForAgent(Agent agent);

        /// <summary>
        /// Both DeleteCommitedJobs and UpdateJobsState take a whole MigrationJobs collection
        /// together with an Agent, so a batch is handled in one call.
        /// </summary>
        void DeleteCommitedJobs(MigrationJobs jobs, Agent agent);

        void UpdateJobsState(MigrationJobs jobs, Agent agent);
    }

    /// <summary>
    /// Manager-side contract: many members take a migration type id string to scope loads and
    /// saves, while template-level members take a template id instead.
    /// </summary>
    [ComVisible(false)]
    public interface IMigrationConfigurationStoreForManager
    {
        void Connect(IStorageConnectionInfo connectionInfo);

        MigrationJobs LoadAllJobs(string migrationTypeId);

        MigrationJob LoadJobById(string jobID);

        Agent GetAgentFromStorageByServer(string migrationTypeId, Quest.SharePoint.Server server, bool isSource);

        Agents GetAgentsFromStorageByMigrationType(string migrationTypeId);

        /// <summary>
        /// The included and excluded scope members all take a caller-supplied ItemContainers
        /// together with the migration type id and a server; the load variants return void, so
        /// loaded data reaches the caller through that collection.
        /// </summary>
        void LoadIncludedSourceContainersForScope(string migrationTypeId, ItemContainers sourcesIncluded, Quest.SharePoint.Server server);

        void LoadExcludedSourceContainersForScope(string migrationTypeId, ItemContainers sourcesExcluded, Quest.SharePoint.Server server);

        /// <summary>
        /// A names-only load sits beside the full LoadAllJobTemplates, and LoadJobTemplateById
        /// takes a flag that says whether fields are loaded too.
        /// </summary>
        MigrationJobTemplates LoadAllJobTemplatesNamesOnly(string migrationTypeId);

        MigrationJobTemplates LoadAllJobTemplates(string migartionTypeId);

        MigrationJobTemplate LoadJobTemplateById(string templateID, bool needToLoadFileds);

        ItemTypes LoadItemTypes(string migrationTypeId);

        ItemContainers LoadContainers(string migartionTypeId);

        /// <summary>
        /// Source fields take an isCustomFileds flag, while target fields also depend on the target
        /// container passed in.
        /// </summary>
        ItemFields LoadSourceFields(string templateId, ItemType sourceItemType, bool isCustomFileds);

        ItemFields LoadTargetFields(string templateId, ItemType sourceItemType, ItemContainer targetContainer);

        ItemContainerPermissions LoadSourceContainerPermissions(string templateId);

        Quest.SharePoint.Servers LoadAvailableServers(string migrationTypeId, bool isSource);

        void DeleteJobs(MigrationJobs jobs);

        /// <summary>
        /// Save, SaveAgent and SaveTemplates report their outcome as a bool, while SaveServers and
        /// the excluded-scope save return nothing.
        /// </summary>
        bool Save(MigrationJobs jobs);

        bool SaveAgent(Agent agent);

        void SaveServers(Quest.SharePoint.Servers servers);

        void SaveExcludedSourceContainersForScope(string migrationTypeId, ItemContainers sourcesExcluded, Quest.SharePoint.Server server);

        bool SaveTemplates(MigrationJobTemplates jobTemplates, string migartionTypeId);

        /// <summary>
        /// Unlike DeleteJobs, this returns a MigrationJobTemplates collection to the caller.
        /// </summary>
        MigrationJobTemplates DeleteTemplates(MigrationJobTemplates templates);

        void DeleteAgentFromStorage(Agent agent);
    }
    #endregion

    #region configuration store for ehterprise sharepOint

    /// <summary>
    /// Enterprise SharePoint contract covering servers, front-end servers looked up by id, and
    /// virtual server properties; it is also kept out of COM.
    /// </summary>
    [ComVisible(false)]
    public interface IEnterpriseSharePointConfigurationStore
    {
        void Connect(IStorageConnectionInfo connectionInfo);
    
        Quest.SharePoint.Servers LoadAllServers();

        /// <summary>
        /// Returns an untyped Hashtable, so the compiler does not check key and value types and
        /// callers must cast entries.
        /// </summary>
        System.Collections.Hashtable LoadExistSPVirtualServerInfos();

        Quest.SharePoint.Servers LoadFrontEndServersById(string id);
        
        int GetVirtualServersCount();

        /// <summary>
        /// Takes a management-namespace SPVirtualServer and returns an SPServerInfo;
        /// UpdateVirtualServerProperties takes that SPServerInfo type back.
        /// </summary>
        Quest.SharePoint.SPServerInfo GetVirtualServerProperties(Quest.SharePoint.Management.SPVirtualServer virtualServerInfo);

        void SaveServers(Quest.SharePoint.Servers servers);

        /// <summary>
        /// DeleteServer and DeleteVirtualServer both take an IServer, so the caller chooses the
        /// kind of deletion by which method it calls.
        /// </summary>
        void DeleteServer(IServer server);
        
        void DeleteVirtualServer(IServer server);

        void UpdateVirtualServerProperties(Quest.SharePoint.SPServerInfo virtualServerInfo);
    }
    #endregion

    /// <summary>
    /// Abstract base whose only member is Connect; ReportingConfigurationStore derives from it, and
    /// its override also satisfies IReportingConfigurationStore.Connect.
    /// </summary>
    [ComVisible(false)]
    public abstract class ConfigurationStoreBase
    {
        public abstract void Connect(IStorageConnectionInfo connectionInfo);
    }

    #region configuration store for reporting
    /// <summary>
    /// The fixed Guid gives the interface a stable COM identity, and InterfaceIsDual exposes it to
    /// both vtable and IDispatch callers. Members marked ComVisible(false) are hidden from COM, so
    /// the nine with DispIds form the whole COM surface.
    /// </summary>
    [Guid("34774B6F-E840-4429-896B-1AEA1B9C24B1")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IReportingConfigurationStore
    {
        /// <summary>
        /// DispIds are the numbers that late-bound callers dispatch on, so renumbering one breaks
        /// COM clients that call by id.
        /// </summary>
        [DispId(1)]
        void Connect(IStorageConnectionInfo connectionInfo);

        [ComVisible(false)]
        GatheringJobs LoadAllJobs();

        [ComVisible(false)]
        Servers GetAllServers();

        [ComVisible(false)]
        Collectors GetAllCollectors();

        [ComVisible(false)]
        bool IsJobNameExists(IGatheringJob gatheringJob);

        /// <summary>
        /// Both credentials come back through out parameters; SetDefaultCredentialsForCollector
        /// takes the same string pair.
        /// </summary>
        [ComVisible(false)]
        void GetDefaultCredentialsForCollectors(out string userName, out string password);

        [ComVisible(false)]
        StorageConnectionInfos GetReportingConnectionInfos(bool isAllRegistered);

        [ComVisible(false)]
        StatisticDbInfo GetStatisticDbInfo();

        [ComVisible(false)]
        string GetWebReportURL();

        /// <summary>
        /// Hidden from COM, whereas GetGatheringJobForCollector, with the same parameters, is
        /// exposed under DispId 3.
        /// </summary>
        [ComVisible(false)]
        IGatheringJob GetGatheringJobForUI(ICollector collector, IGatheringJob gatheringJob);

        [DispId(2)]
        IStatisticDbInfo GetReportingConnectionInfo(ICollector collector, IGatheringJob gatheringJob);

        [DispId(3)]
        IGatheringJob GetGatheringJobForCollector(ICollector collector, IGatheringJob gatheringJob);

        [ComVisible(false)]
        void Save(IGatheringJob gatheringJob);

        [ComVisible(false)]
        void DeleteGatheringJob(IGatheringJob gatheringJob);

        [ComVisible(false)]
        void SetDefaultCredentialsForCollector(string userName, string password);

        /// <summary>
        /// Takes the same three values that GetUptimeTrackingInfo returns through out parameters,
        /// but only that read side is visible to COM.
        /// </summary>
        [ComVisible(false)]
        void SaveUptimeTrackingInfo(int loggingInterval, string logPath, int maxLogSize);
        
        [ComVisible(false)]
        void SaveReportingConnectionInfo(StorageConnectionInfo reportingConnectionInfo);

        [ComVisible(false)]
        void SaveStatisticDBInfo(StatisticDbInfo dbInfo);

        [ComVisible(false)]
        void SaveWebReportURL(string url);

        [DispId(4)]
        void MarkJobOnStart(ICollector collector, IGatheringJob gatheringJob);

        [DispId(5)]
        void SetTaskStateInformation(ICollector collector, IGatheringJob gatheringJob, IGatheringTask gatheringTask);

        [DispId(6)]
        void MarkJobOnFinish(ICollector collector, IGatheringJob gatheringJob);

        [DispId(7)]
        void MarkJobAsAutoConfigured(ICollector collector, IGatheringJob gatheringJob);

        [DispId(8)]
        void GetUptimeTrackingInfo(out int loggingInterval, out string logPath, out int maxLogSize);
        
        [DispId(9)]
        string GetDataProviderType();
    }
    #endregion

    #region configuration store for sharePoint management
    /// <summary>
    /// A second dual COM interface with a fixed Guid; none of its members carries DispId or
    /// ComVisible(false), so their dispatch ids are left to the interop defaults.
    /// </summary>
    [Guid("C07CCC82-8DBD-33F2-B411-6CA5C391BAC9")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISharePointManagementConfigurationStore
    {
        void Connect(IStorageConnectionInfo connectionInfo);
        
        void FillConfigSetAgentInfo(Quest.SharePoint.Management.ConfigSetAgent agent);

        Quest.SharePoint.Management.SPServer GetConfigSetWorkingHierarchyForAgent(Quest.SharePoint.Management.ConfigSetAgent agent);

        /// <summary>
        /// Another untyped Hashtable result, so entry types are not enforced.
        /// </summary>
        System.Collections.Hashtable GetAvailableSPSettingsGroupsMap();

        Quest.SharePoint.Management.ConfigSet LoadConfigSetById(string configSetID);

        Quest.SharePoint.Management.ConfigSet LoadDefaultConfigSet();

        Quest.SharePoint.Management.ConfigSets LoadAvailableConfigSets(bool isBase);

        bool IsConfigSetNameExists(Quest.SharePoint.Management.ConfigSet configSet);
        
        void DeleteConfigSet(Quest.SharePoint.Management.ConfigSet configSet);

        void FillDirectConfigSetLinksToTarget(Quest.SharePoint.Management.ConfigSetTarget target);

        Quest.SharePoint.Management.ConfigSetAgent GetConfigSetAgentOnServer(IServer server);

        void RegisterConfigSetAgent(Quest.SharePoint.Management.ConfigSetAgent agent);
        
        void SaveConfigSetLinksForConfigSetTarget(Quest.SharePoint.Management.ConfigSetTarget target);
        
        void SaveConfigSet(Quest.SharePoint.Management.ConfigSet configSet, bool isNew);

        void UpdateConfigSetAgentScheduleInfo(Quest.SharePoint.Management.ConfigSetAgent agent);

        /// <summary>
        /// The schedule details arrive as a plain object next to the ScheduleTypeEnum, so this
        /// signature does not fix their runtime type.
        /// </summary>
        void UpdateDefaultScheduleInfo(Quest.SharePoint.Management.ScheduleTypeEnum scheduleType, object scheduleInfo);
    }
    #endregion

    #endregion
}
