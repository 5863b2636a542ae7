/*
 * Exercises the discovery client end to end against one locally started SharePoint site fixture.
 * It covers a port ping, the browser's walk from a virtual server down to its top-level sites,
 * subsites and lists, and the host searcher's events and results, including many threads sharing
 * one searcher. The farm XML is started once per test class through the Farm fixture. Each test
 * takes the fixture's address and port from that shared instance.
 */
using System;
using System.Collections;
using System.Threading;
using Quest.SharePoint.Core.Browser;
using Quest.SharePoint.Core.Search;
using Quest.SharePoint.Management;
using Xunit;

namespace Quest.Tests
{
	/// <summary>
	/// The discovery and browsing client against the SharePoint site stand-in, whose farm has one
	/// virtual server: the site itself.
	/// </summary>
	public class DiscoveryClientTests : IClassFixture<DiscoveryClientTests.Farm>
	{
		/// <summary>
		/// Home has one subweb with unique permissions, one list of each kind the browser asks for,
		/// and a file, which the template check in the browser test relies on; the second site is
		/// marked as a portal by template SPS and portalUrl.
		/// </summary>
		private const string SiteXml = @"<Farm lcid='1033'>
  <VirtualServer url='http://127.0.0.1:{PORT}/' description='Intranet'>
    <Site url='/' title='Home'>
      <File name='default.aspx' />
      <List title='Docs' baseType='DocumentLibrary' />
      <List title='Talk' baseType='DiscussionBoard' />
      <List title='News' template='Announcements' />
      <Web url='team' title='Team' uniquePerm='true'>
        <List title='Team Docs' baseType='DocumentLibrary' />
      </Web>
    </Site>
    <Site url='/sites/portal' title='Portal' template='SPS' portalUrl='http://127.0.0.1:{PORT}/sites/portal/' />
  </VirtualServer>
</Farm>";

		/// <summary>
		/// xUnit builds one Farm for the whole class, hands it to every test's constructor and
		/// disposes it after the last test, so the site is started and stopped once.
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

		public DiscoveryClientTests(Farm farm)
		{
			m_Site = farm.Site;
		}

		[Fact]
		public void PingFindsTheSiteAndNotAClosedPort()
		{
			SharePointSearcher searcher = new SharePointSearcher(new ArrayList(), new SPSearchResults());
			Assert.True(searcher.PingSharePoint("127.0.0.1", m_Site.Port));
			Assert.False(searcher.PingSharePoint("127.0.0.2", m_Site.Port));
		}

		[Fact]
		public void BrowserGivesTheSitesSubSitesAndListsOfTheVirtualServer()
		{
			// The browser is given only the virtual server's URL, and the fixture's own address is
			// used so its requests reach the running site.
			SPVirtualServer vs = new SPVirtualServer();
			vs.Url = m_Site.Url;
			SPBrowser browser = new SPBrowser();
			browser.Intialize(vs);

			SPSites sites = browser.GetTopLevelSites();
			// Order matters: Home is expected first and the portal second, as they appear in the
			// farm XML.
			Assert.Equal(2, sites.Count);
			SPSite home = sites[0];
			Assert.Equal("Home", home.Name);
			Assert.False(home.IsPortalSite);
			Assert.True(sites[1].IsPortalSite);
			// Each site points back at the same SPVirtualServer object it was browsed from, not a
			// copy.
			Assert.Same(vs, home.VirtualServer);

			// Subsites and lists are not loaded with the site; each Fill call populates one
			// collection on the site object it is given.
			browser.FillSiteCollectionForSpecifiedSite(home);
			Assert.Equal("Team", ((SPSite)Assert.Single(home.Sites)).Name);
			Assert.True(home.Sites[0].HasUniquePermissions);

			browser.FillSPListsForSite(home, SPListsType.DocumentLibraries);
			Assert.Equal("Docs", ((SPList)Assert.Single(home.DocumentLibraries)).Name);
			// GenericList holds only lists outside the library and discussion types, so Docs and
			// Talk stay out and News, built from the Announcements template, is the single entry.
			browser.FillSPListsForSite(home, SPListsType.GenericList);
			SPList news = (SPList)Assert.Single(home.Lists);
			Assert.Equal("News", news.Name);
			Assert.Equal("Announcements", news.BaseTemplateName);
			browser.FillSPListsForSite(home, SPListsType.Discussions);
			Assert.Equal("Talk", ((SPList)Assert.Single(home.Discussions)).Name);
			// Filling works the same on a subsite object returned by
			// FillSiteCollectionForSpecifiedSite.
			browser.FillSPListsForSite(home.Sites[0], SPListsType.DocumentLibraries);
			Assert.Equal("Team Docs", ((SPList)Assert.Single(home.Sites[0].DocumentLibraries)).Name);

			Assert.True(browser.IsTemplateInstalledForSpecifiedSite(home));
		}

		[Fact]
		public void SearchReportsEachHostThroughItsEvents()
		{
			// Two hosts: the fixture's address and a name under the reserved .invalid domain,
			// which cannot resolve.
			ArrayList hosts = new ArrayList(new string[] { "127.0.0.1", "no-such-host.invalid" });
			SPSearchResults results = new SPSearchResults();
			SharePointSearcher searcher = new SharePointSearcher(hosts, results);
			ArrayList processed = new ArrayList();
			ArrayList errors = new ArrayList();
			searcher.HostProcessed += delegate(object sender, HostEventArgs e) { processed.Add(e.Host); };
			searcher.SharePointError += delegate(object sender, SharePointErrorEventArgs e) { errors.Add(e.Exception); };
			// With this flag set, the expected outcome is a failed result and an error event for
			// every host, the reachable one included; the flag is put back in finally so it is off
			// again even when Search throws.
			searcher.NeedToThrowSPNotFoundException = true;
			try
			{
				searcher.Search(new int[] { m_Site.Port });
			}
			finally
			{
				searcher.NeedToThrowSPNotFoundException = false;
			}

			// Hosts are reported in list order, and the name comes back upper-cased, so code that
			// compares reported hosts must not rely on the case given.
			Assert.Equal(new string[] { "127.0.0.1", "NO-SUCH-HOST.INVALID" }, processed.ToArray());
			Assert.Equal(2, errors.Count);
			Assert.Equal(2, results.Count);
			foreach (SPSearchResult result in results)
			{
				Assert.False(result.IsSuccess);
				// Failed results carry a virtual server whose ID is the text failed.
				Assert.Equal("failed", result.SPServerInfo.SPVirtualServer.ID);
			}
			// Search takes hosts out of the list it was given, leaving it empty after the run.
			Assert.Empty(hosts);
		}
		[Fact]
		public void SeveralWorkersOnOneSearcherReportEveryHostOnce()
		{
			// The discovery wizard runs several workers, each calling Search on the same searcher.
			for (int round = 0; round < 10; round++)
			{
				// Each of ten fresh rounds gives a race between workers another chance to show:
				// four hosts are shared by ten threads, and each host must be taken from the list
				// exactly once, so exactly four results appear and none twice.
				ArrayList hosts = new ArrayList(new string[] { "127.0.0.1", "127.0.0.2", "no-such-host.invalid", "127.0.0.3" });
				SPSearchResults results = new SPSearchResults();
				SharePointSearcher searcher = new SharePointSearcher(hosts, results);
				// Synchronized because worker threads may add exceptions at the same time.
				ArrayList failures = ArrayList.Synchronized(new ArrayList());
				searcher.NeedToThrowSPNotFoundException = true;
				Thread[] workers = new Thread[10];
				try
				{
					for (int i = 0; i < workers.Length; i++)
					{
						workers[i] = new Thread(delegate()
						{
							try
							{
								searcher.Search(new int[] { m_Site.Port });
							}
							catch (Exception ex)
							{
								// An exception escaping Search on a worker is collected here,
								// because an unhandled one on a plain Thread would end the process
								// rather than fail the test.
								failures.Add(ex);
							}
						});
						workers[i].Start();
					}
					foreach (Thread worker in workers)
						worker.Join();
				}
				finally
				{
					searcher.NeedToThrowSPNotFoundException = false;
				}
				Assert.Empty(failures);
				Assert.Equal(4, results.Count);
			}
		}
	}
}
