/*
 * Calls the methods of the QsSPProvider SOAP service on a locally started site fixture and checks
 * the XML they return against a farm with two web servers, four virtual servers and a nested site
 * tree. Call builds the envelope and posts it. Texts pulls node texts out of the result with
 * XPath, and each test compares those arrays in order. The farm is started once for the class
 * through Farm and shared by every test.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;
using Xunit;

namespace Quest.Tests
{
	/// <summary>
	/// The QsSPProvider web service as the console reaches it: deployed in the SharePoint site
	/// stand-in, which serves the farm written below, and called over SOAP.
	/// </summary>
	public class SharePointSiteTests : IClassFixture<SharePointSiteTests.Farm>
	{
		/// <summary>
		/// The farm is built so each filter is visible: web2 still needs extending, web3 is denied,
		/// web1:8080 has no sites, one library is hidden, and the SPSMSITE and SPSPERS templates
		/// sit beside ordinary sites and webs.
		/// </summary>
		private const string SiteXml = @"<Farm lcid='1033'>
  <WebServer address='web1' />
  <WebServer address='web2' />
  <VirtualServer url='http://web1/' description='Intranet'>
    <Site url='/' title='Home'>
      <File name='default.aspx' />
      <List title='Docs' baseType='DocumentLibrary' />
      <List title='Hidden Docs' baseType='DocumentLibrary' hidden='true' />
      <List title='Talk' baseType='DiscussionBoard' />
      <List title='Bugs' baseType='Issue' />
      <List title='Poll' baseType='Survey' />
      <List title='News' template='Announcements' />
      <Web url='team' title='Team' uniquePerm='true'>
        <Web url='deep' title='Deep' />
      </Web>
      <Web url='me' title='My Site' template='SPSPERS' />
    </Site>
    <Site url='/sites/portal' title='Portal' template='SPS' portalUrl='http://web1/sites/portal' />
    <Site url='/sites/people' title='People' template='SPSMSITE' />
  </VirtualServer>
  <VirtualServer url='http://web1:8080/' description='Extranet' />
  <VirtualServer url='http://web2/' description='Not extended' state='NeedExtend' />
  <VirtualServer url='http://web3/' description='Locked' denied='true' />
</Farm>";

		/// <summary>
		/// One Farm per test class; xUnit disposes it after the last test, which stops the site.
		/// </summary>
		public class Farm : IDisposable
		{
			public readonly SharePointSiteFixture Site = SharePointSiteFixture.Start(SiteXml);

			public void Dispose()
			{
				Site.Dispose();
			}
		}

		private SharePointSiteFixture m_Site;

		public SharePointSiteTests(Farm farm)
		{
			m_Site = farm.Site;
		}

		[Fact]
		public void DetectionRequestAnswersWithTheTeamServicesHeader()
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(m_Site.Url + "/_vti_bin/owssvr.dll?Cmd=GetProjSchema");
			// Proxy is cleared so the request goes straight to the local fixture instead of
			// through any system proxy.
			request.Proxy = null;
			using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
			{
				Assert.Equal(HttpStatusCode.OK, response.StatusCode);
				// Only the header's presence is checked, not its value.
				Assert.False(string.IsNullOrEmpty(response.Headers["MicrosoftSharePointTeamServices"]));
			}
		}

		[Fact]
		public void AvailableSharePointsAreTheReadyVirtualServersWhoseSitesCanBeRead()
		{
			XmlElement result = Call("GetAvailableSharePoints");

			// Only web1 and web1:8080 appear: web2 is in the NeedExtend state and web3 is denied,
			// so both are dropped.
			Assert.Equal(new[] { "http://web1/", "http://web1:8080/" }, Texts(result, "SharePoints/SharePoint/VirtualServer/Url"));
			XmlNode intranet = result.SelectSingleNode("SharePoints/SharePoint[1]");
			Assert.Equal("web1", intranet.SelectSingleNode("HostName").InnerText);
			Assert.Equal("80", intranet.SelectSingleNode("VirtualServer/Port").InnerText);
			Assert.Equal("Intranet", intranet.SelectSingleNode("VirtualServer/Name").InnerText);
			Assert.Equal(new[] { "http://web1", "http://web1/sites/portal", "http://web1/sites/people" },
				Texts(intranet, "VirtualServer/TopLevelSites/TopLevelSite/Url"));
			// A virtual server with no sites has no TopLevelSites element at all, not an empty
			// one.
			Assert.Null(result.SelectSingleNode("SharePoints/SharePoint[2]/VirtualServer/TopLevelSites"));
		}

		[Fact]
		public void FarmAnswersItsWebServersAndDomain()
		{
			// The * path takes every child element of the result, one per web server, in farm
			// order.
			Assert.Equal(new[] { "web1", "web2" }, Texts(Call("GetWebServersInFarm"), "*"));
			// The domain is only checked to be non-empty.
			Assert.NotEqual("", Call("GetDomain").InnerText);
		}

		[Fact]
		public void TopLevelSitesLeaveOutPersonalSitesAndMarkThePortal()
		{
			XmlElement result = Call("GetTopLevelSites", "virtualServerUrl", "http://web1/");

			// People, with template SPSMSITE, is left out; the portal keeps its place after Home.
			Assert.Equal(new[] { "Home", "Portal" }, Texts(result, "TopLevelSites/TopLevelSite/Name"));
			Assert.Equal(new[] { "False", "True" }, Texts(result, "TopLevelSites/TopLevelSite/IsPortalSite"));
		}

		[Fact]
		public void SubSitesAreTheDirectChildWebsOfTheOpenedWeb()
		{
			XmlElement root = Call("GetSiteCollectionForSpecifiedSite", "siteUrl", "http://web1/");
			XmlElement team = Call("GetSiteCollectionForSpecifiedSite", "siteUrl", "http://web1/team");

			// Only direct children are returned: the root lists team, but neither team/deep nor
			// the me web, whose template is SPSPERS.
			Assert.Equal(new[] { "http://web1/team" }, Texts(root, "SiteCollection/Site/Url"));
			Assert.Equal(new[] { "True" }, Texts(root, "SiteCollection/Site/HasUniquePerm"));
			// Opening team, one level down, gives its own child Deep.
			Assert.Equal(new[] { "Deep" }, Texts(team, "SiteCollection/Site/Name"));
		}

		[Fact]
		public void ListsOfEachTypeAreTheVisibleListsOfThatBaseType()
		{
			// Hidden Docs is a document library too but is hidden, so only Docs is returned.
			Assert.Equal(new[] { "Docs" }, Texts(Call("GetDocLibsForSite", "siteUrl", "http://web1/"), "DocLibs/DocLib/Name"));
			Assert.Equal(new[] { "Talk" }, Texts(Call("GetDiscussionsForSite", "siteUrl", "http://web1/"), "Discussions/Discussion/Name"));
			Assert.Equal(new[] { "Bugs" }, Texts(Call("GetIssuesForSite", "siteUrl", "http://web1/"), "Issues/Issue/Name"));
			Assert.Equal(new[] { "Poll" }, Texts(Call("GetSurveysForSite", "siteUrl", "http://web1/"), "Surveys/Survey/Name"));
			// GetListsForSite returns only the lists outside the other base types, here News, and
			// BaseTemplate carries that list's template name.
			XmlElement lists = Call("GetListsForSite", "siteUrl", "http://web1/");
			Assert.Equal(new[] { "News" }, Texts(lists, "Lists/List/Name"));
			Assert.Equal(new[] { "Announcements" }, Texts(lists, "Lists/List/BaseTemplate"));
		}

		[Fact]
		public void TemplateCountsAsInstalledOnlyWhereTheWebHasFiles()
		{
			// The root web has default.aspx in the farm XML and the team web has no file; the
			// service answers true or false in lower case.
			Assert.Equal("true", Call("IsTemplateInstalledForSpecifiedSite", "siteUrl", "http://web1/").InnerText);
			Assert.Equal("false", Call("IsTemplateInstalledForSpecifiedSite", "siteUrl", "http://web1/team").InnerText);
		}

		/// <summary>
		/// Posts a SOAP request for the web method with its (name, value) parameters and returns the
		/// method's result element.
		/// </summary>
		private XmlElement Call(string method, params string[] parameters)
		{
			StringBuilder envelope = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>"
				+ "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>");
			envelope.AppendFormat("<{0} xmlns=\"http://tempuri.org/\">", method);
			// Parameters come as name, value pairs, so an odd count makes parameters[i + 1] run
			// past the array; values are XML-escaped, but names and the method are written as
			// given.
			for (int i = 0; i < parameters.Length; i += 2)
			{
				envelope.AppendFormat("<{0}>{1}</{0}>", parameters[i], SecurityElement.Escape(parameters[i + 1]));
			}
			envelope.AppendFormat("</{0}></soap:Body></soap:Envelope>", method);
			using (WebClient client = new WebClient())
			{
				client.Proxy = null;
				client.Headers["Content-Type"] = "text/xml; charset=utf-8";
				// SOAPAction is the quoted tempuri.org namespace plus the method name, the same
				// namespace the body element declares.
				client.Headers["SOAPAction"] = "\"http://tempuri.org/" + method + "\"";
				XmlDocument reply = new XmlDocument();
				// A SOAP fault comes back as an HTTP error, which UploadString raises as a
				// WebException; otherwise the reply's element named after the method plus Result
				// in that namespace is returned.
				reply.LoadXml(client.UploadString(m_Site.Url + "/_vti_bin/QsSPProvider.asmx", envelope.ToString()));
				return (XmlElement)reply.GetElementsByTagName(method + "Result", "http://tempuri.org/")[0];
			}
		}

		/// <summary>
		/// Returns the InnerText of every node the XPath selects under node, in document order, or
		/// an empty array when nothing matches.
		/// </summary>
		private static string[] Texts(XmlNode node, string xpath)
		{
			List<string> texts = new List<string>();
			foreach (XmlNode found in node.SelectNodes(xpath))
			{
				texts.Add(found.InnerText);
			}
			return texts.ToArray();
		}
	}
}
