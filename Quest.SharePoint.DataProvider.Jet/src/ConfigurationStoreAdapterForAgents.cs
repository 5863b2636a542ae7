/*
 * Meets the agent-side migration store contract on top of DataProviderConfigurationStoreBase
 * without reading or writing anything. The two job-changing methods return at once, and each
 * loader and the agent lookup returns null. Callers therefore get null rather than an empty
 * collection and must allow for it.
 */
using System.Data.OleDb;
using Quest.PinaColada.ConfigurationStorage;
using Quest.PinaColada.Utils;
using Quest.PinaColada;

namespace Quest.SharePoint.DataProvider.Jet
{
	#region v ConfigurationStoreAdapterForAgents
	/// <summary>
	/// This class represent adapter for previous storage for agents launcher for Pina Colada migration
	/// </summary>
	public class ConfigurationStoreAdapterForAgents :
		DataProviderConfigurationStoreBase,
		IMigrationConfigurationStoreForAgents
	{
		public ConfigurationStoreAdapterForAgents() {}

		public void UpdateJobsState(MigrationJobs jobs, Agent agent)
		{
		}

		public void DeleteCommitedJobs(MigrationJobs jobs, Agent agent)
		{
		}

		public MigrationJobs LoadDeletedJobsForAgent(Agent agent)
		{
			return null;
		}

		public MigrationJobTemplates LoadJobTemplatesForAgent(Agent agent)
		{
			return null;
		}

		public Agents GetAgentsForAgentConfigurator(string agentConfiguratorID)
		{
			return null;
		}

		public MigrationJobs LoadExistsJobsForAgent(Agent agent)
		{
			return null;
		}
	}
	#endregion ^ ConfigurationStoreAdapterForAgents
}
