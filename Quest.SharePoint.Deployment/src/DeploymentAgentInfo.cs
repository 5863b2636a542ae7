using System;
using System.Collections;

namespace Quest.SharePoint.Deployment
{
	/// <summary>
	/// The agent to deploy or manage: the server it runs on, its name, the installer's command line
	/// properties and the account its service runs as.
	/// </summary>
	public class DeploymentAgentInfo
	{
		private IServer m_Server = null;
		private string m_Name = null;
		private Hashtable m_MSICommandLineParameters = null;
		private string m_ServiceAccount = null;
		private string m_ServicePassword = null;

		public DeploymentAgentInfo()
		{
		}

		public IServer Server
		{
			get { return m_Server; }
			set { m_Server = value; }
		}

		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		/// <summary>
		/// Installer properties, passed to the package as KEY="value".
		/// </summary>
		public Hashtable MSICommandLineParameters
		{
			get { return m_MSICommandLineParameters; }
			set { m_MSICommandLineParameters = value; }
		}

		/// <summary>
		/// Account the agent service runs as; null runs it as LocalSystem.
		/// </summary>
		public string ServiceAccount
		{
			get { return m_ServiceAccount; }
			set { m_ServiceAccount = value; }
		}

		public string ServicePassword
		{
			get { return m_ServicePassword; }
			set { m_ServicePassword = value; }
		}
	}
}
