/*
 * Supplies fixed installer details for one agent: a package file name, a product code and a list
 * holding one service name.
 */
using System;
using System.Collections;
using Quest.SharePoint.Deployment;

namespace Quest.SharePoint.Management.Console
{
	/// <summary>
	/// Summary description for AgentHelper.
	/// </summary>
	public class AgentHelper : IAgentHelper
	{

		private ArrayList m_arrNames;
		public AgentHelper()
		{
			
			m_arrNames = new ArrayList();
			m_arrNames.Add("SPPolicyAgent");

		}

		#region IAgentHelper Members

		public string GetInstallPackageFileName()
		{
			return "shgpa.msi";
		}

		/// <summary>
		/// Returns the list built in the constructor, not a new one, so a caller that edits it
		/// changes what later calls return.
		/// </summary>
		public ArrayList GetAgentServiceNames()
		{
			return m_arrNames;
		}

		public string GetProductCode()
		{
			return "{18E56957-DB94-4642-AAC8-7C4628E8BB4F}";
		}

		#endregion
	}
}
