/*
 * Calls the SharePoint-side provider web service over SOAP and hands back its answers. Each web
 * method posts its name and arguments with Invoke, then casts element 0 of the returned array to
 * the declared type. GetAvailableSharePoints is the only method that goes further: it calls the
 * XML form and maps every SharePoint element into a Servers collection of SPServerInfo. The
 * constructor's url must already be the full service endpoint, as SPBrowser builds it.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

namespace Quest.SharePoint.Core.Browser
{
	/// <summary>
	/// SOAP client of the QsSPProvider web service that runs on a SharePoint server
	/// (<c>/_vti_bin/QsSPProvider.asmx</c>). The XML answers are turned into the console's objects.
	/// </summary>
	[WebServiceBinding(Name = "QsSPProviderSoap", Namespace = "http://tempuri.org/")]
	public class QsSPProvider : SoapHttpClientProtocol
	{
		/// <summary>
		/// Each SoapDocumentMethod action is this prefix plus the method name, so it must match the
		/// namespace the server publishes.
		/// </summary>
		private const string NS = "http://tempuri.org/";

		public QsSPProvider(string url)
		{
			// Invoke posts every call to this address.
			this.Url = url;
		}

		[SoapDocumentMethod(NS + "GetDomain")]
		public string GetDomain()
		{
			// Invoke returns the return value first and then any out parameters, so element 0 is
			// the result.
			return (string)Invoke("GetDomain", new object[0])[0];
		}

		[SoapDocumentMethod(NS + "GetWebServersInFarm")]
		public string[] GetWebServersInFarm()
		{
			return (string[])Invoke("GetWebServersInFarm", new object[0])[0];
		}

		/// <summary>
		/// The virtual servers of the host, each with its top-level sites.
		/// </summary>
		public Servers GetAvailableSharePoints()
		{
			Servers servers = new Servers();
			// descendant-or-self also matches the root itself, so one SharePoint element or a
			// wrapper holding several both work. A missing child element makes SelectSingleNode
			// return null, and the InnerText access below then throws.
			foreach (XmlNode sp in GetAvailableSharePointsXml().SelectNodes("descendant-or-self::SharePoint"))
			{
				SPServerInfo info = new SPServerInfo();
				XmlNode vs = sp.SelectSingleNode("VirtualServer");
				info.AccessHostName = sp.SelectSingleNode("HostName").InnerText;
				info.SPVirtualServer.ID = vs.SelectSingleNode("ID").InnerText;
				info.SPVirtualServer.Name = vs.SelectSingleNode("Name").InnerText;
				// int.Parse throws FormatException when the port text is not numeric.
				info.Port = int.Parse(vs.SelectSingleNode("Port").InnerText);
				info.Url = vs.SelectSingleNode("Url").InnerText;
				// The check ignores case: "HTTPS:..." is lowered to "https:..." and gives true,
				// while "http:..." gives false.
				info.NeedEncryption = info.Url.ToLower().StartsWith("https:");
				// With no matching sites this yields an empty array rather than null.
				XmlNodeList sites = vs.SelectNodes("TopLevelSites/TopLevelSite/Url");
				info.TopLevelSites = new string[sites.Count];
				for (int i = 0; i < sites.Count; i++)
					info.TopLevelSites[i] = sites[i].InnerText;
				servers.Add(info);
			}
			return servers;
		}

		/// <summary>
		/// Invoke finds this attribute by the C# name GetAvailableSharePointsXml. The request and
		/// response element names let the wire operation be called GetAvailableSharePoints.
		/// </summary>
		[SoapDocumentMethod(NS + "GetAvailableSharePoints", RequestElementName = "GetAvailableSharePoints", ResponseElementName = "GetAvailableSharePointsResponse")]
		[return: System.Xml.Serialization.XmlElement("GetAvailableSharePointsResult")]
		public XmlNode GetAvailableSharePointsXml()
		{
			return (XmlNode)Invoke("GetAvailableSharePointsXml", new object[0])[0];
		}

		[SoapDocumentMethod(NS + "GetTopLevelSites")]
		public XmlNode GetTopLevelSites(string virtualServerUrl)
		{
			// The virtual server's URL is the operation's single SOAP parameter.
			return (XmlNode)Invoke("GetTopLevelSites", new object[] { virtualServerUrl })[0];
		}

		[SoapDocumentMethod(NS + "IsTemplateInstalledForSpecifiedSite")]
		public bool IsTemplateInstalledForSpecifiedSite(string siteUrl)
		{
			return (bool)Invoke("IsTemplateInstalledForSpecifiedSite", new object[] { siteUrl })[0];
		}

		[SoapDocumentMethod(NS + "GetSiteCollectionForSpecifiedSite")]
		public XmlNode GetSiteCollectionForSpecifiedSite(string siteUrl)
		{
			return (XmlNode)Invoke("GetSiteCollectionForSpecifiedSite", new object[] { siteUrl })[0];
		}

		[SoapDocumentMethod(NS + "GetSurveysForSite")]
		public XmlNode GetSurveysForSite(string siteUrl)
		{
			return (XmlNode)Invoke("GetSurveysForSite", new object[] { siteUrl })[0];
		}

		[SoapDocumentMethod(NS + "GetIssuesForSite")]
		public XmlNode GetIssuesForSite(string siteUrl)
		{
			return (XmlNode)Invoke("GetIssuesForSite", new object[] { siteUrl })[0];
		}

		[SoapDocumentMethod(NS + "GetDocLibsForSite")]
		public XmlNode GetDocLibsForSite(string siteUrl)
		{
			return (XmlNode)Invoke("GetDocLibsForSite", new object[] { siteUrl })[0];
		}

		[SoapDocumentMethod(NS + "GetDiscussionsForSite")]
		public XmlNode GetDiscussionsForSite(string siteUrl)
		{
			return (XmlNode)Invoke("GetDiscussionsForSite", new object[] { siteUrl })[0];
		}

		[SoapDocumentMethod(NS + "GetListsForSite")]
		public XmlNode GetListsForSite(string siteUrl)
		{
			return (XmlNode)Invoke("GetListsForSite", new object[] { siteUrl })[0];
		}
	}
}
