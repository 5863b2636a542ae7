/*
 * Meets the manager-side migration store contract on top of DataProviderConfigurationStoreBase.
 * Only LoadAvailableServers reaches stored data. Every other method with a return value gives null
 * or false, and each void method returns at once without touching storage.
 */
using System.Data.OleDb;
using Quest.SharePoint.Management;
using Quest.PinaColada.ConfigurationStorage;
using Quest.PinaColada.Utils;
using Quest.PinaColada;

namespace Quest.SharePoint.DataProvider.Jet
{
	#region v ConfigurationStoreAdapterForManager
	/// <summary>
	/// This class represent adapter for previous storage for configurator of Pina Colada migration
	/// </summary>
	public class ConfigurationStoreAdapterForManager :
		DataProviderConfigurationStoreBase,
		IMigrationConfigurationStoreForManager
	{
		public ConfigurationStoreAdapterForManager() {}

        public ItemFields LoadSourceFields(string templateId, ItemType sourceItemType, bool isCustomFileds)
		{
			return null;
		}

		public bool SaveAgent(Agent agent)
		{
			return false;
		}

		public MigrationJobTemplate LoadJobTemplateById(string templateID, bool needToLoadFileds)
		{
			return null;
		}

		public ItemContainers LoadContainers(string migartionTypeId)
		{
			return null;
		}

		public MigrationJobTemplates LoadAllJobTemplates(string migartionTypeId)
		{
			return null;
		}

		public MigrationJobTemplates DeleteTemplates(MigrationJobTemplates templates)
		{
			return null;
		}

		public Agents GetAgentsFromStorageByMigrationType(string migrationTypeId)
		{
			return null;
		}

		public MigrationJobs LoadAllJobs(string migrationTypeId)
		{
			return null;
		}

		public void DeleteAgentFromStorage(Agent agent)
		{
			return;
		}

		public Agent GetAgentFromStorageByServer(string migrationTypeId, Server server, bool isSource)
		{
			return null;
		}

		public MigrationJob LoadJobById(string jobID)
		{
			return null;
		}

		public ItemContainerPermissions LoadSourceContainerPermissions(string templateId)
		{
			return null;
		}

		/// <summary>
		/// When isSource is false, servers come from LoadAvailableSPServers, which takes no
		/// migration type, so migrationTypeId is ignored for them. Source servers are loaded by the
		/// base class for the given migration type.
		/// EnterpriseSharePointConfigurationStoreAdapter.LoadAllServers returns the same list that
		/// is returned here for isSource false.
		/// </summary>
		public Servers LoadAvailableServers(string migrationTypeId, bool isSource)
		{
			if(isSource == false)
				return LoadAvailableSPServers();

			return base.LoadAvailableServers(migrationTypeId, isSource);
		}

		public void LoadIncludedSourceContainersForScope(
			string migrationTypeId,
			ItemContainers sourcesIncluded,
			Server server)
		{
			return;
		}

		public void LoadExcludedSourceContainersForScope(
			string migrationTypeId,
			ItemContainers sourcesExcluded,
			Server server)
		{
			return;
		}

		public bool SaveTemplates(
			MigrationJobTemplates jobTemplates,
			string migartionTypeId)
		{
			return false;
		}

        public ItemFields LoadTargetFields(string templateId, ItemType sourceItemType, ItemContainer targetContainer)
		{
			return null;
		}

		public void DeleteJobs(MigrationJobs jobs)
		{
		}

		public ItemTypes LoadItemTypes(string migrationTypeId)
		{
			return null;
		}

		public bool Save(MigrationJobs jobs)
		{
			return false;
		}

		public void SaveExcludedSourceContainersForScope(
			string migrationTypeId,
			ItemContainers sourcesExcluded,
			Server server)
		{
			return;
		}

		public MigrationJobTemplates LoadAllJobTemplatesNamesOnly(string migrationTypeId)
		{
			return null;
		}

		/// <summary>
		/// The servers passed in are discarded.
		/// EnterpriseSharePointConfigurationStoreAdapter.SaveServers, by contrast, forwards them to
		/// the base class.
		/// </summary>
		public void SaveServers(Servers servers)
		{
		}
	}
	#endregion ^ ConfigurationStoreAdapterForManager
}
