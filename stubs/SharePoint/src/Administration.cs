// Stand-in for the SharePoint administration object model (Microsoft.SharePoint.Administration):
// the farm, its web servers, usage settings and virtual servers, read from the site-tree file.
using System;
using System.Collections;
using System.Globalization;
using System.Xml;

namespace Microsoft.SharePoint.Administration
{
	public enum SPVirtualServerState
	{
		Ready,
		NeedExtend
	}

	/// <summary>
	/// The farm: the root element of the site-tree file.
	/// </summary>
	public class SPGlobalAdmin
	{
		private SiteTree m_Tree = SiteTree.Load();

		public static CultureInfo ServerCulture
		{
			// The culture comes from the farm element's lcid attribute, or 1033 when that
			// attribute is missing, rather than from the server's own settings as in SharePoint.
			get { return new CultureInfo(int.Parse(SiteTree.Attribute(SiteTree.Load().Farm, "lcid", "1033"))); }
		}

		public Uri AdminPortUrl
		{
			get { return new Uri(m_Tree.Farm.GetAttribute("adminPortUrl")); }
		}

		public SPGlobalConfig Config
		{
			get { return new SPGlobalConfig(m_Tree); }
		}

		public SPVirtualServerCollection VirtualServers
		{
			get { return new SPVirtualServerCollection(m_Tree); }
		}

		public SPUsageSettings UsageSettings
		{
			get
			{
				XmlElement settings = m_Tree.Farm["UsageSettings"];
				return new SPUsageSettings(m_Tree, settings != null ? settings : m_Tree.Add(m_Tree.Farm, "UsageSettings"));
			}
		}

		/// <summary>
		/// The virtual server answering at the URL's scheme, host and port, or null.
		/// </summary>
		public SPVirtualServer OpenVirtualServer(Uri url)
		{
			foreach (SPVirtualServer server in VirtualServers)
			{
				if (server.Serves(url))
				{
					return server;
				}
			}
			return null;
		}
	}

	public class SPGlobalConfig
	{
		private SiteTree m_Tree;

		internal SPGlobalConfig(SiteTree tree)
		{
			m_Tree = tree;
		}

		public SPWebServerCollection WebServers
		{
			get { return new SPWebServerCollection(m_Tree.Farm.SelectNodes("WebServer")); }
		}
	}

	public class SPWebServerCollection
	{
		private XmlNodeList m_Servers;

		internal SPWebServerCollection(XmlNodeList servers)
		{
			m_Servers = servers;
		}

		public int Count
		{
			get { return m_Servers.Count; }
		}

		public SPWebServer this[int index]
		{
			get { return new SPWebServer(((XmlElement)m_Servers[index]).GetAttribute("address")); }
		}
	}

	public class SPWebServer
	{
		private string m_Address;

		internal SPWebServer(string address)
		{
			m_Address = address;
		}

		public string Address
		{
			get { return m_Address; }
		}
	}

	/// <summary>
	/// Usage-log settings, kept as attributes of the farm's UsageSettings element; Update saves them.
	/// </summary>
	public class SPUsageSettings
	{
		private SiteTree m_Tree;
		private XmlElement m_Element;

		internal SPUsageSettings(SiteTree tree, XmlElement element)
		{
			m_Tree = tree;
			m_Element = element;
		}

		public bool LoggingEnabled
		{
			get { return SiteTree.Flag(m_Element, "loggingEnabled"); }
			set { m_Element.SetAttribute("loggingEnabled", value ? "true" : "false"); }
		}

		public string LogFilesDirectory
		{
			get { return m_Element.GetAttribute("logFilesDirectory"); }
			set { m_Element.SetAttribute("logFilesDirectory", value); }
		}

		public int NumberLogFiles
		{
			get { return int.Parse(SiteTree.Attribute(m_Element, "numberLogFiles", "0")); }
			set { m_Element.SetAttribute("numberLogFiles", value.ToString()); }
		}

		public void Update()
		{
			m_Tree.Save();
		}
	}

	public class SPVirtualServerCollection : IEnumerable
	{
		private SiteTree m_Tree;

		internal SPVirtualServerCollection(SiteTree tree)
		{
			m_Tree = tree;
		}

		public IEnumerator GetEnumerator()
		{
			ArrayList servers = new ArrayList();
			foreach (XmlElement element in m_Tree.Farm.SelectNodes("VirtualServer"))
			{
				servers.Add(new SPVirtualServer(m_Tree, element));
			}
			return servers.GetEnumerator();
		}
	}

	/// <summary>
	/// A VirtualServer element: url (required), hostName, description, state, id; denied="true"
	/// makes its site list unreadable to the caller.
	/// </summary>
	public class SPVirtualServer
	{
		private SiteTree m_Tree;
		private XmlElement m_Element;
		private Uri m_Url;

		internal SPVirtualServer(SiteTree tree, XmlElement element)
		{
			m_Tree = tree;
			m_Element = element;
			m_Url = new Uri(element.GetAttribute("url"));
		}

		public Uri Url
		{
			get { return m_Url; }
		}

		public string HostName
		{
			get { return SiteTree.Attribute(m_Element, "hostName", m_Url.Host); }
		}

		public int Port
		{
			get { return m_Url.Port; }
		}

		public string Description
		{
			get { return m_Element.GetAttribute("description"); }
		}

		public Guid VirtualServerId
		{
			// A virtual server without an id attribute gets an MD5-based GUID of its scheme, host
			// and port in place of an identifier stored by SharePoint, so it changes if the url
			// attribute changes.
			get { return SiteTree.Id(m_Element, m_Url.GetLeftPart(UriPartial.Authority)); }
		}

		public SPVirtualServerState State
		{
			get { return (SPVirtualServerState)Enum.Parse(typeof(SPVirtualServerState), SiteTree.Attribute(m_Element, "state", "Ready"), true); }
		}

		public SPSiteCollection Sites
		{
			get
			{
				if (SiteTree.Flag(m_Element, "denied"))
				{
					throw new UnauthorizedAccessException("Access to the sites of " + m_Url + " is denied.");
				}
				return new SPSiteCollection(m_Tree, m_Element);
			}
		}

		internal bool Serves(Uri url)
		{
			return url.Scheme == m_Url.Scheme && url.Port == m_Url.Port
				&& string.Compare(url.Host, m_Url.Host, true) == 0;
		}
	}
}
