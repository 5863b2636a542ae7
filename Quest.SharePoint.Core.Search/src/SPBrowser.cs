/*
 * Browses one virtual server through the provider web service and fills the management objects
 * with its answers. One of the Intialize overloads must be called first, because every call reads
 * m_VirtualServer and m_Credentials. Each public method builds a fresh QsSPProvider for the
 * server's endpoint, calls one web method and maps the returned XML into SPSite or SPList objects.
 * The Fill methods replace the child collections of the site they are given.
 */
using System;
using System.Net;
using System.Xml;
using Quest.SharePoint.Management;

namespace Quest.SharePoint.Core.Browser
{
	/// <summary>
	/// Browses the sites and lists of one virtual server through the QsSPProvider web service on
	/// that server, and fills the management objects with what it answers.
	/// </summary>
	public class SPBrowser
	{
		/// <summary>
		/// Appended to the server URL after its trailing slashes are removed.
		/// </summary>
		private const string SERVICE_PATH = "/_vti_bin/QsSPProvider.asmx";

		private SPVirtualServer m_VirtualServer;
		private ICredentials m_Credentials;

		public SPBrowser()
		{
		}

		public void Intialize(SPVirtualServer virtualServer)
		{
			m_VirtualServer = virtualServer;
			// DefaultCredentials are those of the current process's security context.
			m_Credentials = CredentialCache.DefaultCredentials;
		}

		public void Intialize(SPVirtualServer virtualServer, string user, string password, string domain)
		{
			m_VirtualServer = virtualServer;
			m_Credentials = new NetworkCredential(user, password, domain);
		}

		public SPSites GetTopLevelSites()
		{
			SPSites sites = new SPSites();
			XmlNode answer = CreateProvider().GetTopLevelSites(m_VirtualServer.Url);
			// Matches the root too, so the answer may be a single TopLevelSite or a wrapper around
			// several.
			foreach (XmlNode node in answer.SelectNodes("descendant-or-self::TopLevelSite"))
			{
				SPSite site = MakeSite(node);
				// bool.Parse accepts "True" or "false" in any case and throws on any other text,
				// such as "1".
				site.IsPortalSite = bool.Parse(node.SelectSingleNode("IsPortalSite").InnerText);
				sites.Add(site);
			}
			return sites;
		}

		public void FillSiteCollectionForSpecifiedSite(SPSite parentSite)
		{
			XmlNode answer = CreateProvider().GetSiteCollectionForSpecifiedSite(parentSite.Url);
			// The clear happens only after the call returns, so a call that throws leaves the old
			// children in place.
			parentSite.Sites.Clear();
			foreach (XmlNode node in answer.SelectNodes("descendant-or-self::Site"))
			{
				SPSite site = MakeSite(node);
				site.HasUniquePermissions = bool.Parse(node.SelectSingleNode("HasUniquePerm").InnerText);
				parentSite.Sites.Add(site);
			}
		}

		public void FillSPListsForSite(SPSite site, SPListsType type)
		{
			QsSPProvider provider = CreateProvider();
			XmlNode answer;
			SPLists lists;
			switch (type)
			{
				case SPListsType.Discussions:
					answer = provider.GetDiscussionsForSite(site.Url);
					lists = site.Discussions;
					break;
				case SPListsType.DocumentLibraries:
					answer = provider.GetDocLibsForSite(site.Url);
					lists = site.DocumentLibraries;
					break;
				case SPListsType.Surveys:
					answer = provider.GetSurveysForSite(site.Url);
					lists = site.Surveys;
					break;
				case SPListsType.Issues:
					answer = provider.GetIssuesForSite(site.Url);
					lists = site.Issues;
					break;
				default:
					answer = provider.GetListsForSite(site.Url);
					lists = site.Lists;
					break;
			}
			// As above, the old lists are dropped only once an answer has arrived.
			lists.Clear();
			// Each answer is a root element holding one element per list.
			XmlNode root = answer is XmlDocument ? ((XmlDocument)answer).DocumentElement : answer;
			// Every child node must hold ID, Name and ViewUrl elements.
			foreach (XmlNode node in root.ChildNodes)
			{
				SPList list = new SPList();
				list.ID = node.SelectSingleNode("ID").InnerText;
				list.Name = node.SelectSingleNode("Name").InnerText;
				list.ViewUrl = node.SelectSingleNode("ViewUrl").InnerText;
				// BaseTemplate is optional; when it is absent, BaseTemplateName keeps its default.
				XmlNode template = node.SelectSingleNode("BaseTemplate");
				if (template != null)
					list.BaseTemplateName = template.InnerText;
				lists.Add(list);
			}
		}

		public bool IsTemplateInstalledForSpecifiedSite(SPSite site)
		{
			return CreateProvider().IsTemplateInstalledForSpecifiedSite(site.Url);
		}

		private SPSite MakeSite(XmlNode node)
		{
			SPSite site = new SPSite();
			site.Url = node.SelectSingleNode("Url").InnerText;
			site.Name = node.SelectSingleNode("Name").InnerText;
			// Each site is linked back to the virtual server it was read from.
			site.VirtualServer = m_VirtualServer;
			return site;
		}

		private QsSPProvider CreateProvider()
		{
			// TrimEnd removes any trailing slashes, so a server URL with or without one gives a
			// single slash before the service path.
			QsSPProvider provider = new QsSPProvider(m_VirtualServer.Url.TrimEnd('/') + SERVICE_PATH);
			provider.Credentials = m_Credentials;
			return provider;
		}
	}
}
