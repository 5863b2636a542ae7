using System;
using System.Collections;
using System.IO;
using System.Text;

using AEADMINLib;
using AERCMD2Lib;

using Quest.PinaColada.Utils;

namespace Quest.SharePoint.Deployment
{
	/// <summary>
	/// Deploys and removes an agent on its server: the helper names the agent's install package,
	/// product code and services.
	/// </summary>
	public class GeneralAgentManager
	{
		private IAgentHelper m_Helper = null;

		public GeneralAgentManager(IAgentHelper helper)
		{
			m_Helper = helper;
		}

		/// <summary>
		/// Copies the install package from the console's folder to the server's installer share,
		/// installs it there with the agent's installer properties, then starts the agent services.
		/// </summary>
		public void Deploy(DeploymentAgentInfo agent)
		{
			string package = m_Helper.GetInstallPackageFileName();
			string target = Path.Combine(string.Format(SystemHelper.INSTALLER_TEMPORARY_SHARE_NAME, agent.Server.ServerName), package);
			File.Copy(Path.Combine(SystemHelper.ConsoleInstallPath, package), target, true);

			StringBuilder command = new StringBuilder(string.Format("msiexec /i \"{0}\" /qn", target));
			foreach (DictionaryEntry parameter in agent.MSICommandLineParameters)
			{
				command.AppendFormat(" {0}=\"{1}\"", parameter.Key, parameter.Value);
			}
			Execute(agent, command.ToString());

			foreach (string name in m_Helper.GetAgentServiceNames())
			{
				new ServiceManager(agent, new ServiceInfo(name)).ServiceStart();
			}
		}

		/// <summary>
		/// Stops the agent services that run, then uninstalls the agent's product from the server.
		/// </summary>
		public void Remove(DeploymentAgentInfo agent)
		{
			foreach (string name in m_Helper.GetAgentServiceNames())
			{
				ServiceManager manager = new ServiceManager(agent, new ServiceInfo(name));
				if (manager.ServiceState == aeSERVICE_STATE.SERVICE_RUNNING)
					manager.ServiceStop();
			}
			Execute(agent, string.Format("msiexec /x {0} /qn", m_Helper.GetProductCode()));
		}

		private void Execute(DeploymentAgentInfo agent, string command)
		{
			aeRemoteCommandClass remote = new aeRemoteCommandClass();
			remote.System = agent.Server.ServerName;
			if (!remote.Execute(command) || remote.ExitCode != 0)
				throw new Exception(string.Format(Language.GetString("ERROR_GENERAL_AGENT_MANAGER_INSTALLER"), agent.Server.ServerName, remote.ExitCode));
		}
	}
}
