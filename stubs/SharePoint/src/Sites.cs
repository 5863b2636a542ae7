// Stand-in for the SharePoint site object model (Microsoft.SharePoint): site collections (the
// Site elements of a virtual server), their webs (the Site element is the root web, Web elements
// the sub-webs), files and web templates, read from the site-tree file.
using System;
using System.Collections;
using System.IO;
using System.Xml;
using Microsoft.SharePoint.Administration;

namespace Microsoft.SharePoint
{
	public class SPSiteCollection : IEnumerable
	{
		private SiteTree m_Tree;
		private XmlElement m_Server;

		internal SPSiteCollection(SiteTree tree, XmlElement server)
		{
			m_Tree = tree;
			m_Server = server;
		}

		public int Count
		{
			get { return m_Server.SelectNodes("Site").Count; }
		}

		public IEnumerator GetEnumerator()
		{
			ArrayList sites = new ArrayList();
			foreach (XmlElement site in m_Server.SelectNodes("Site"))
			{
				sites.Add(new SPSite(m_Tree, m_Server, site, SPSite.UrlOf(site)));
			}
			return sites.GetEnumerator();
		}
	}

	/// <summary>
	/// A site collection: a Site element (url = its server-relative path, default "/"). Opened by
	/// URL, it is the collection with the longest path that holds the URL, on the virtual server
	/// answering at the URL's scheme, host and port.
	/// </summary>
	public class SPSite : IDisposable
	{
		private SiteTree m_Tree;
		private XmlElement m_Element;
		private string m_Authority;
		private string m_RequestPath;

		public SPSite(string requestUrl)
		{
			Uri url = new Uri(requestUrl);
			string path = Uri.UnescapeDataString(url.AbsolutePath).TrimEnd('/');
			m_RequestPath = path.Length == 0 ? "/" : path;
			m_Tree = SiteTree.Load();
			foreach (XmlElement server in m_Tree.Farm.SelectNodes("VirtualServer"))
			{
				if (!new SPVirtualServer(m_Tree, server).Serves(url))
				{
					continue;
				}
				foreach (XmlElement site in server.SelectNodes("Site"))
				{
					string siteUrl = UrlOf(site);
					if (SiteTree.Under(m_RequestPath, siteUrl) && (m_Element == null || siteUrl.Length > UrlOf(m_Element).Length))
					{
						m_Element = site;
						m_Authority = new Uri(server.GetAttribute("url")).GetLeftPart(UriPartial.Authority);
					}
				}
			}
			if (m_Element == null)
			{
				throw new FileNotFoundException("There is no site at " + requestUrl + ".");
			}
		}

		internal SPSite(SiteTree tree, XmlElement server, XmlElement element, string requestPath)
		{
			m_Tree = tree;
			m_Element = element;
			m_Authority = new Uri(server.GetAttribute("url")).GetLeftPart(UriPartial.Authority);
			m_RequestPath = requestPath;
		}

		internal SiteTree Tree
		{
			get { return m_Tree; }
		}

		internal string Authority
		{
			get { return m_Authority; }
		}

		internal static string UrlOf(XmlElement site)
		{
			return "/" + SiteTree.Attribute(site, "url", "/").Trim('/');
		}

		public SPWeb RootWeb
		{
			get { return new SPWeb(this, m_Element, UrlOf(m_Element)); }
		}

		/// <summary>
		/// The deepest web whose URL holds the URL the site was opened with.
		/// </summary>
		public SPWeb OpenWeb()
		{
			SPWeb web = RootWeb;
			bool deeper = true;
			while (deeper)
			{
				deeper = false;
				foreach (SPWeb child in web.Webs)
				{
					if (SiteTree.Under(m_RequestPath, child.ServerRelativeUrl))
					{
						web = child;
						deeper = true;
						break;
					}
				}
			}
			return web;
		}

		/// <summary>
		/// The farm's WebTemplate elements for the language (lcid attribute, default 1033).
		/// </summary>
		public SPWebTemplateCollection GetWebTemplates(uint lcid)
		{
			ArrayList templates = new ArrayList();
			foreach (XmlElement template in m_Tree.Farm.SelectNodes("WebTemplate"))
			{
				if (SiteTree.Attribute(template, "lcid", "1033") == lcid.ToString())
				{
					templates.Add(new SPWebTemplate(template.GetAttribute("name")));
				}
			}
			return new SPWebTemplateCollection(templates);
		}

		/// <summary>
		/// The custom list templates of the site collection: the ListTemplate elements of its Site.
		/// </summary>
		public SPListTemplateCollection GetCustomListTemplates(SPWeb web)
		{
			return new SPListTemplateCollection(m_Element.SelectNodes("ListTemplate"));
		}

		public void Dispose()
		{
		}
	}

	/// <summary>
	/// A web: the Site element (root web) or a Web element (url = its segment under the parent).
	/// Attributes: title, template (default STS), portalUrl, uniquePerm, id; File and List
	/// children are its files and lists.
	/// </summary>
	public class SPWeb : IDisposable
	{
		private SPSite m_Site;
		private XmlElement m_Element;
		private string m_ServerRelativeUrl;

		internal SPWeb(SPSite site, XmlElement element, string serverRelativeUrl)
		{
			m_Site = site;
			m_Element = element;
			m_ServerRelativeUrl = serverRelativeUrl;
		}

		internal SPSite Site
		{
			get { return m_Site; }
		}

		internal XmlElement Element
		{
			get { return m_Element; }
		}

		public Guid ID
		{
			get { return SiteTree.Id(m_Element, Url); }
		}

		public string Url
		{
			get { return m_Site.Authority + (m_ServerRelativeUrl == "/" ? "" : m_ServerRelativeUrl); }
		}

		public string ServerRelativeUrl
		{
			get { return m_ServerRelativeUrl; }
		}

		public string Title
		{
			get { return m_Element.GetAttribute("title"); }
		}

		public string WebTemplate
		{
			get { return SiteTree.Attribute(m_Element, "template", "STS"); }
		}

		public string PortalUrl
		{
			get { return m_Element.GetAttribute("portalUrl"); }
		}

		public bool HasUniquePerm
		{
			get { return SiteTree.Flag(m_Element, "uniquePerm"); }
		}

		public SPFileCollection Files
		{
			get { return new SPFileCollection(m_Element.SelectNodes("File").Count); }
		}

		public SPWebCollection Webs
		{
			get { return new SPWebCollection(this); }
		}

		public SPListCollection Lists
		{
			get { return new SPListCollection(this); }
		}

		/// <summary>
		/// The farm's ListTemplate elements.
		/// </summary>
		public SPListTemplateCollection ListTemplates
		{
			get { return new SPListTemplateCollection(m_Site.Tree.Farm.SelectNodes("ListTemplate")); }
		}

		public void Dispose()
		{
		}
	}

	public class SPWebCollection : IEnumerable
	{
		private SPWeb m_Parent;

		internal SPWebCollection(SPWeb parent)
		{
			m_Parent = parent;
		}

		public IEnumerator GetEnumerator()
		{
			ArrayList webs = new ArrayList();
			foreach (XmlElement web in m_Parent.Element.SelectNodes("Web"))
			{
				webs.Add(new SPWeb(m_Parent.Site, web, SiteTree.Combine(m_Parent.ServerRelativeUrl, web.GetAttribute("url"))));
			}
			return webs.GetEnumerator();
		}

		/// <summary>
		/// Adds a sub-web to the site-tree file and saves it.
		/// </summary>
		public SPWeb Add(string url, string title, string description, uint lcid, SPWebTemplate template, bool useUniquePermissions, bool convertIfThere)
		{
			XmlElement web = m_Parent.Site.Tree.Add(m_Parent.Element, "Web");
			web.SetAttribute("url", url);
			web.SetAttribute("title", title);
			web.SetAttribute("description", description);
			web.SetAttribute("template", template.Name);
			web.SetAttribute("uniquePerm", useUniquePermissions ? "true" : "false");
			m_Parent.Site.Tree.Save();
			return new SPWeb(m_Parent.Site, web, SiteTree.Combine(m_Parent.ServerRelativeUrl, url));
		}
	}

	public class SPFileCollection
	{
		private int m_Count;

		internal SPFileCollection(int count)
		{
			m_Count = count;
		}

		public int Count
		{
			get { return m_Count; }
		}
	}

	public class SPWebTemplate
	{
		private string m_Name;

		internal SPWebTemplate(string name)
		{
			m_Name = name;
		}

		public string Name
		{
			get { return m_Name; }
		}
	}

	public class SPWebTemplateCollection
	{
		private ArrayList m_Templates;

		internal SPWebTemplateCollection(ArrayList templates)
		{
			m_Templates = templates;
		}

		public SPWebTemplate this[int index]
		{
			get { return (SPWebTemplate)m_Templates[index]; }
		}
	}
}
