using System;
using System.Collections;
using System.ServiceProcess;
using Quest.PinaColada.Utils;
using Quest.SharePoint.Deployment;

namespace Quest.SharePoint.Management.Console
{
	/// <summary>
	/// Summary description for AgentManager.
	/// </summary>
	public class AgentManager: ServiceController
	{

		#region public constructors

		/// <summary>
		/// Gets the instance of the agent manager
		/// </summary>
		public AgentManager()
		{
		}

		#endregion

		#region public methods

		/// <summary>
		/// Determines new agent status
		/// </summary>
		/// <returns> True if found agent with name equal to ServiceName</returns>
		public bool IsAgentPresent()
		{
			bool retVal = false;

			// Enumerates every service on the target machine.
			foreach(ServiceController svc in ServiceController.GetServices(base.MachineName))
			{
				// Case-sensitive ordinal match, so a service name that differs only in case counts
				// as absent.
				if (String.Compare(svc.ServiceName,base.ServiceName) == 0)
				{
					retVal = true;
					break;
				}
			}	

			return retVal;
		}

		/// <summary>
		/// Restarts the agent service
		/// </summary>
		/// <param name="waitForStatus">If true, method will also block until the started service is running; it always waits for the service to stop, as only a stopped service can be started</param>
		/// <returns></returns>
		public bool Restart(bool waitForStatus)
		{
			//Make Attempt to stop service
			if(CanStop)
			{
				// Stop only issues the request: the service is waited for, so that the Stopped
				// check below does not see StopPending and skip the start.
				base.Stop();
				//wait for service to stop
				base.WaitForStatus( ServiceControllerStatus.Stopped );
			}
			
			//We can start only if service is not Running
			if( base.Status == ServiceControllerStatus.Stopped )
			{
				//Start Service
				base.Start();
				//wait for service to start
				if( waitForStatus )
				{
					base.WaitForStatus( ServiceControllerStatus.Running );
				}
				// Returns true once Start was issued, even when not waiting for Running.
				return true;
			}
			return false;
		}
		#endregion

		#region setup methods
		
		/// <summary>
		/// Deploys the agent
		/// </summary>
		/// <param name="agent">
		/// Agent data
		/// </param>
		public static void Deploy(ConfigSetAgent agent)
		{
			DeploymentAgentInfo agentInfo = Convert(agent);
			
			GeneralAgentManager agentManager = new GeneralAgentManager(new AgentHelper());
			agentManager.Deploy(agentInfo);
		}

		
		/// <summary>
		/// Removes the agent
		/// </summary>
		/// <param name="agent"></param>
		public static void Remove(ConfigSetAgent agent)
		{
			DeploymentAgentInfo agentInfo = Convert(agent);
			
			GeneralAgentManager agentManager = new GeneralAgentManager(new AgentHelper());
			agentManager.Remove(agentInfo);
		}

		private static DeploymentAgentInfo Convert(ConfigSetAgent agent)
		{
			DeploymentAgentInfo agentInfo = new DeploymentAgentInfo();

			agentInfo.Server = agent.Server;
			agentInfo.Name = agent.Name;
			agentInfo.MSICommandLineParameters = new Hashtable();
			
			// Null account or password are sent as empty strings, since the parameter table always
			// carries both keys.
			agentInfo.MSICommandLineParameters.Add("PCA_USER",(agent.ServiceAccount == null) ? string.Empty : agent.ServiceAccount);
			agentInfo.MSICommandLineParameters.Add("PCA_PWD",(agent.ServicePassword == null) ? string.Empty : agent.ServicePassword);
			agentInfo.MSICommandLineParameters.Add("SPPA_DB_SERVERNAME", SystemHelper.ACStorageMachineName);
			agentInfo.MSICommandLineParameters.Add("SPPA_DB_DATABASENAME", SystemHelper.ACStorageName);

			bool trusted = agent.Server.DataServerUseCurrentCredentials;

			// The installer gets "1" for the current Windows credentials, "0" for a SQL login that
			// needs the UID and password below.
			agentInfo.MSICommandLineParameters.Add("SPPA_DB_LOGIN_TRUSTED",trusted ? "1" : "0");
			
			// Credentials are only added for a non-trusted login; the parameters are built from
			// them before the server object is cleared.
			if (!trusted)
			{
				agentInfo.MSICommandLineParameters.Add("SPPA_DB_LOGIN_UID",agent.Server.DataServerUserName);
				agentInfo.MSICommandLineParameters.Add("SPPA_DB_LOGIN_PASSWORD",agent.Server.DataServerUserPsw);
			}
			
			//clear data server username and password as it is not needed in future operations
			agentInfo.Server.DataServerUserName = null;
			// Clears them on the shared server object taken from the agent, so the caller's copy
			// loses them too; a second Convert of the same agent would pass null credentials.
			agentInfo.Server.DataServerUserPsw = null;
			
			return agentInfo;
		}
		#endregion
	}
}
