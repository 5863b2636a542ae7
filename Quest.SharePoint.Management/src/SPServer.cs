/*
 * Represents a server as a configuration target of type Server, holding its domain and the virtual
 * servers it hosts.
 */
using System;

namespace Quest.SharePoint.Management
{

	public class SPServer: ConfigSetTarget
	{
		private string m_Domain;

		/// <summary>
		/// Starts as an empty collection, so VirtualServers is non-null until it is replaced.
		/// </summary>
		private SPVirtualServers m_VirtualServers = new SPVirtualServers();

		public SPServer()
		{
		}

		public SPVirtualServers VirtualServers
		{
			set
			{
				this.m_VirtualServers = value;
			}
			get
			{
				return this.m_VirtualServers;
			}
		}

		public override ConfigSetTargetType Type
		{
			get
			{
				return ConfigSetTargetType.Server;
			}
		}

		public string Domain
		{
			set
			{
				this.m_Domain = value;
			}
			get
			{
				return this.m_Domain;
			}
		}
	}
}
