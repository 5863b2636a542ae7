/*
 * Implements the SharePoint management configuration store for the Jet data provider, on top of
 * DataProviderConfigurationStoreBase. Every member returns at once without doing any work. Loaders
 * and lookups return null, the name check returns false, and the save, fill, update, register,
 * delete and connect methods change nothing. No state is kept, so calls need no particular order.
 */
using Quest.PinaColada;
using Quest.PinaColada.ConfigurationStorage;
using Quest.SharePoint.Management;

namespace Quest.SharePoint.DataProvider.Jet
{
    public class SharePointManagementConfigurationStore : DataProviderConfigurationStoreBase,Quest.PinaColada.ConfigurationStorage.ISharePointManagementConfigurationStore
    {
        #region Public Interface

        public SharePointManagementConfigurationStore()
        {
        }

        /// <summary>
        /// Returns null for any ID, including null or empty ones, so callers get no ConfigSet.
        /// </summary>
        public ConfigSet LoadConfigSetById(string configSetID)
        {
            return null;
        }

        public void FillConfigSetAgentInfo(ConfigSetAgent agent)
        {
        }

        public void RegisterConfigSetAgent(ConfigSetAgent agent)
        {
        }

        public System.Collections.Hashtable GetAvailableSPSettingsGroupsMap()
        {
            return null;
        }

        /// <summary>
        /// Returns false whatever configSet holds, so no name is ever reported as already in use.
        /// </summary>
        public bool IsConfigSetNameExists(ConfigSet configSet)
        {
            return false;
        }

        public void SaveConfigSetLinksForConfigSetTarget(ConfigSetTarget target)
        {
        }

        public ConfigSets LoadAvailableConfigSets(bool isBase)
        {
            return null;
        }

        public void UpdateDefaultScheduleInfo(ScheduleTypeEnum scheduleType, object scheduleInfo)
        {
        }

        public void SaveConfigSet(ConfigSet configSet, bool isNew)
        {
        }

        public void FillDirectConfigSetLinksToTarget(ConfigSetTarget target)
        {
        }

        public void DeleteConfigSet(ConfigSet configSet)
        {
        }

        public SPServer GetConfigSetWorkingHierarchyForAgent(ConfigSetAgent agent)
        {
            return null;
        }

        public ConfigSet LoadDefaultConfigSet()
        {
            return null;
        }

        public void UpdateConfigSetAgentScheduleInfo(ConfigSetAgent agent)
        {
        }
        /// <summary>
        /// Keeps nothing from connectionInfo, so later calls behave the same whether or not Connect
        /// ran.
        /// </summary>
        public void Connect(IStorageConnectionInfo connectionInfo)
        {
        }

        /// <summary>
        /// Returns null for every server, so no agent is ever found.
        /// </summary>
        public Quest.SharePoint.Management.ConfigSetAgent GetConfigSetAgentOnServer(IServer server)
        {
          return null;
        }

        #endregion
    }
}
