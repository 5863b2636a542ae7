/*
 * Models a place that configuration sets can be linked to, forming a tree through
 * ParentConfigSetTarget. Each target keeps its direct links, and AllLinks gathers those plus every
 * ancestor's links, nearest first. Subclasses report their kind by overriding Type.
 */
using System;
namespace Quest.SharePoint.Management
{

	/// <summary>
	/// Has the same signature as IsDirectConfigSet, so a target's method can be bound to it.
	/// </summary>
	public delegate bool IsDirectConfigSetDelegate(ConfigSet cs);

	public enum ConfigSetTargetType
	{
		NotDefined,
		Server,
		VirtualServer,
		Site,
		Enterprise
	}

	public class ConfigSetTarget
	{
		/// <summary>
		/// Each target gets a fresh GUID string as its ID; SPSite replaces it with its Url.
		/// </summary>
		private string m_ID = Guid.NewGuid().ToString();
		private string m_Name;
		private ConfigSetLinks m_DirectLinks;
		private bool m_BlockInheritedConfigSets;
		private ConfigSetTarget m_ParentConfigSetTarget;

		public ConfigSetTarget()
		{
			m_DirectLinks = new ConfigSetLinks();
		}

		/// <summary>
		/// Matches IDs case-insensitively over direct links only, and a null DirectLinks gives
		/// false. configSet and each link's ConfigSet must be non-null.
		/// </summary>
		public bool IsDirectConfigSet(ConfigSet configSet){
			if(DirectLinks!=null){
				foreach (ConfigSetLink link in DirectLinks){
					if(string.Compare(link.ConfigSet.ID, configSet.ID, true)==0){
						return true;
					}
				}
			}
			return false;
		}

		public string ID
		{
			set
			{
				this.m_ID = value;
			}
			get
			{
				return this.m_ID;
			}
		}

		public virtual ConfigSetTargetType Type
		{
			get
			{
				return ConfigSetTargetType.NotDefined;
			}
		}

		public ConfigSetLinks DirectLinks
		{
			set
			{
				this.m_DirectLinks = value;
			}
			get
			{
				return this.m_DirectLinks;
			}
		}

		/// <summary>
		/// Builds a new collection on every read, holding the same link objects. For a site whose
		/// parent is a virtual server whose parent is a server, the site's links come first, then
		/// the virtual server's, then the server's. The parent chain must end in null, because the
		/// getter recurses upward.
		/// </summary>
		public ConfigSetLinks AllLinks
		{
			get
			{
				ConfigSetLinks retLinks = new ConfigSetLinks();
				if(m_DirectLinks!=null){
					retLinks.AddRange(m_DirectLinks);
				}
				
				ConfigSetTarget parent = this.ParentConfigSetTarget;
					
				if(parent!=null){
					retLinks.AddRange(parent.AllLinks);
				}

				return retLinks;
			}
		}

		public bool BlockInheritedConfigSets
		{
			set
			{
				this.m_BlockInheritedConfigSets = value;
			}
			get
			{
				return this.m_BlockInheritedConfigSets;
			}
		}

		public ConfigSetTarget ParentConfigSetTarget
		{
			set
			{
				this.m_ParentConfigSetTarget = value;
			}
			get
			{
				return this.m_ParentConfigSetTarget;
			}
		}

		public string Name
		{
			set
			{
				this.m_Name = value;
			}
			get
			{
				return this.m_Name;
			}
		}
	}

	public class EnterpriseSharePoint : ConfigSetTarget
	{
		public EnterpriseSharePoint(){}
		public override ConfigSetTargetType Type
		{
			get
			{
				return ConfigSetTargetType.Enterprise;
			}
		}
	}
}
