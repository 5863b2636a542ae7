/*
 * Runs the extension snap-ins inside a console host against a fresh store. Open seeds the store
 * with the given servers, installs, clears the process-wide menu list and starts a timer whose
 * Watch answers every modal window. It then adds StorePrimarySnapin as the primary, so the
 * extensions load under it. Each test then expands and selects scope items and runs context-menu
 * commands by id. Before a command that opens a dialog, a test sets m_answer; afterwards it checks
 * m_seen, the store, the statistics rows or the text of the browser page. Dispose stops the timer
 * and rethrows any exception an answer threw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using MmcHost;
using Quest.MMC;
using Quest.MMC.Menu;
using Quest.MMC.External;
using Quest.MMC.Utils;
using Quest.PinaColada.ConfigurationStorage;
using Mono.Data.Sqlite;
using Quest.SharePoint;
using Quest.SharePoint.Reporting;
using TaskSchedulerEngine;
using Quest.PinaColada.Utils;
using Quest.SharePoint.UI.Controls;
using Quest.WizardProcess.Wizard.UI;
using Xunit;

namespace Quest.Tests
{
	/// <summary>
	/// Behind the root's expiry check: this primary stands where the root would be (its root node has
	/// the root's node type, so the console loads the registered SharePoints and reporting snap-ins
	/// under it) and hands them the store's connection data, as the root does.
	/// </summary>
	public class StorePrimarySnapin : PrimarySnapinView, IUserDataExchange
	{
		/// <summary>
		/// Open passes info.StoreName here, and it travels in DataField2; the other three fields
		/// hold empty strings rather than null.
		/// </summary>
		public StorePrimarySnapin(string store)
		{
			IsDynamicImages = false;
			StaticNode.GUID = new Guid(Common.nodeTypeGuid);
			DataField1 = "";
			DataField2 = store;
			DataField3 = "";
			DataField4 = "";
		}

		/// <summary>
		/// Points at this test assembly, so the console resolves the primary from the test's own
		/// binaries.
		/// </summary>
		public override string CodeBase
		{
			get { return GetType().Assembly.CodeBase; }
		}

		public override bool ConnectionCanceled { get; set; }

		/// <summary>
		/// Always hands back this same instance whatever anyway is, so the four data fields above
		/// are what the extensions read.
		/// </summary>
		public override object RequestSnapinForData(bool anyway)
		{
			return this;
		}

		public object DataField1 { get; set; }
		public object DataField2 { get; set; }
		public object DataField3 { get; set; }
		public object DataField4 { get; set; }
	}

	/// <summary>
	/// The extension snap-ins' jobs, through the console host stand-in, on a store made from the
	/// shipped schema.
	/// </summary>
	public class SnapinsTests : IDisposable
	{
		/// <summary>
		/// Install, the Statistics.mdb copy and the Collector.log that
		/// RunNowStartsTheShippedJobsTask polls for all use this folder.
		/// </summary>
		static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

		ConsoleHost m_host;
		ScopeItem m_root;
		Timer m_timer = new Timer();
		/// <summary>
		/// One-shot handler for the next modal window; Watch clears it before calling it.
		/// </summary>
		Action<Form> m_answer;
		List<string> m_seen = new List<string>();
		/// <summary>
		/// A form stays in Application.OpenForms for a tick or more after its DialogResult is set,
		/// so this set keeps it from being recorded or answered twice.
		/// </summary>
		HashSet<Form> m_handled = new HashSet<Form>();
		/// <summary>
		/// Holds an exception thrown by an answer inside a timer tick, where throwing would not
		/// reach the test; only the latest one is kept.
		/// </summary>
		Exception m_failure;

		/// <summary>
		/// A fresh store holding the given servers, and a console with the extensions under the
		/// stand-in root. Menu command ids are process-wide in the MMC framework: a test starts
		/// with none.
		/// </summary>
		void Open(params SPServerInfo[] servers)
		{
			StorageConnectionInfo info = ConfigurationStoreTests.UseEmptyStore();
			ConsoleHost.Install(Bin);
			// With no servers the store stays empty, which EmptyStoreAsksForTheDiscoveryWizard
			// relies on to get the discovery wizard.
			if (servers.Length > 0)
			{
				IEnterpriseSharePointConfigurationStore store = ConfigurationStores.GetInstanceForEnterpriseSharePointActivity();
				store.Connect(info);
				Servers list = new Servers();
				foreach (SPServerInfo server in servers)
					list.Add(server);
				store.SaveServers(list);
			}
			SnapinMenu.MenuItems = new ArrayList();
			m_host = new ConsoleHost();
			m_timer.Interval = 100;
			// The timer ticks only while a message loop runs; a modal dialog's own loop is what
			// lets Watch run while the command that opened it is still blocked in the test.
			m_timer.Tick += Watch;
			m_timer.Start();
			// The returned item is the parent whose children are the extension nodes that the
			// tests look up.
			m_root = m_host.AddPrimary(new StorePrimarySnapin(info.StoreName));
		}

		/// <summary>
		/// Each call makes a new random virtual-server id, so statistics rows must be keyed by the
		/// id read back from the returned object.
		/// </summary>
		static SPServerInfo Server(string host, int port, string vsName)
		{
			SPServerInfo server = new SPServerInfo();
			server.ServerName = host;
			server.Port = port;
			server.SPVirtualServer.ID = Guid.NewGuid().ToString();
			server.SPVirtualServer.Name = vsName;
			server.DataServerUseCurrentCredentials = true;
			return server;
		}

		/// <summary>
		/// Single fails the test when no child, or more than one child, has the name.
		/// </summary>
		ScopeItem Child(ScopeItem parent, string name)
		{
			return m_host.Children(parent).Single(i => i.Name == name);
		}

		ScopeItem Servers()
		{
			// Found by node GUID rather than by its localized name; the expand makes its children
			// available to list.
			ScopeItem servers = m_host.Children(m_root).Single(i => i.Node.GUID == SnapinsSharedIdentifiers.NodeGuids.Servers);
			m_host.Expand(servers);
			return servers;
		}

		static string PageText(ConsoleHost host)
		{
			return host.Browser.Page.Root.InnerText;
		}

		/// <summary>
		/// Each modal window that shows while the test runs goes to the answer the test set, once
		/// (a window the answer leaves open, or one no answer was set for, is cancelled), so none is
		/// left waiting; m_seen keeps them as "type: caption".
		/// </summary>
		void Watch(object sender, EventArgs e)
		{
			// Copied first because setting DialogResult closes the form and changes OpenForms
			// while it is being enumerated.
			foreach (Form form in new ArrayList(Application.OpenForms))
			{
				if (!form.Visible || !form.Modal || m_handled.Contains(form))
					continue;
				m_handled.Add(form);
				m_seen.Add(form.GetType().Name + ": " + form.Text);
				// Taking and clearing the answer before calling it means an answer serves exactly
				// one window; a second window in the same command gets no answer and is cancelled
				// below.
				Action<Form> answer = m_answer;
				m_answer = null;
				try
				{
					if (answer != null)
						answer(form);
				}
				catch (Exception failure)
				{
					m_failure = failure;
				}
				// Setting DialogResult on a modal form closes it, so no dialog stays waiting for
				// input.
				if (form.DialogResult == DialogResult.None)
					form.DialogResult = DialogResult.Cancel;
			}
		}

		public void Dispose()
		{
			if (m_timer != null)
				m_timer.Dispose();
			// Rethrown after the timer is gone; ExceptionDispatchInfo keeps the answer's original
			// stack trace.
			if (m_failure != null)
				ExceptionDispatchInfo.Capture(m_failure).Throw();
		}

		static void Press(Form form, string button)
		{
			// Searches only the form's direct controls, and expects exactly one button with that
			// caption.
			form.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
		}

		[Fact]
		public void ServersListsTheStoresVirtualServersAndItsPageNamesThem()
		{
			Open(Server("web1", 80, "Intranet"), Server("web2", 8080, "Extranet"));
			// Ordering by a bool puts false first, so the reports node sorts last whatever order
			// the host returns.
			Assert.Equal(new[] { Language.GetString("NODE_SPSNAPIN_SERVERS_FREE"), Language.GetString("RPSNAPIN_VIEWREPORTS_NODE_NAME") },
				m_host.Children(m_root).Select(i => i.Name).OrderBy(n => n == Language.GetString("RPSNAPIN_VIEWREPORTS_NODE_NAME")).ToArray());
			// Selected before it was ever expanded: the console expands it first.
			ScopeItem servers = m_host.Children(m_root).Single(i => i.Node.GUID == SnapinsSharedIdentifiers.NodeGuids.Servers);
			m_host.Select(servers);
			Assert.True(m_host.IsWebView);
			Assert.Contains("Intranet", PageText(m_host));
			Assert.Contains("http://web2:8080", PageText(m_host));
			Assert.Equal(new[] { "Extranet", "Intranet" }, m_host.Children(servers).Select(i => i.Name).OrderBy(n => n).ToArray());
		}

		[Fact]
		public void EmptyStoreAsksForTheDiscoveryWizard()
		{
			Open();
			ScopeItem servers = m_host.Children(m_root).Single(i => i.Node.GUID == SnapinsSharedIdentifiers.NodeGuids.Servers);
			m_host.Expand(servers);
			// Exactly one modal window was seen while expanding; the part before ':' in its "type:
			// caption" entry is the form's type name.
			Assert.Equal(typeof(WizardForm).Name, m_seen.Single().Split(':')[0]);
			Assert.Empty(m_host.Children(servers));
		}

		[Fact]
		public void RemoveServerDeletesItAfterTheConfirmation()
		{
			Open(Server("web1", 80, "Intranet"), Server("web2", 80, "Extranet"));
			ScopeItem servers = Servers();
			ScopeItem intranet = Child(servers, "Intranet");
			m_host.Select(intranet);
			// Selecting it expands it first: web1 can't be reached, which the snap-in reports.
			Assert.Single(m_seen);
			// The remove command is picked by its numeric command id.
			MmcHost.MenuItem remove = m_host.ContextMenu(intranet).Single(m => m.CommandID == 4001);

			// Cancelled, nothing changes.
			m_answer = delegate(Form form) { Press(form, "Cancel"); };
			m_host.Command(remove);
			Assert.Equal(2, m_host.Children(servers).Count);

			m_answer = delegate(Form form) { Press(form, "OK"); };
			m_host.Command(remove);
			// Three windows in all: the unreachable-server report, the cancelled confirmation and
			// the accepted one.
			Assert.Equal(3, m_seen.Count);
			Assert.Equal(new[] { "Extranet" }, m_host.Children(servers).Select(i => i.Name).ToArray());
			// Counted through a fresh store instance, so it reflects what was saved, not the
			// snap-in's in-memory list.
			Assert.Equal(1, ConfigurationStores.GetInstanceForEnterpriseSharePointActivity().GetVirtualServersCount());
			Assert.DoesNotContain("Intranet", PageText(m_host));
		}

		[Fact]
		public void VirtualServerPropertiesSavesTheChange()
		{
			Open(Server("web1", 80, "Intranet"));
			ScopeItem intranet = Child(Servers(), "Intranet");
			m_host.Select(intranet);
			// The answer sets the port as text; the store is then expected to hold the number
			// 8081.
			MmcHost.MenuItem properties = m_host.ContextMenu(intranet).Single(m => m.CommandID == 2207);
			m_answer = delegate(Form form)
			{
				VSProperties dialog = (VSProperties)form;
				dialog.Port = "8081";
				((Button)dialog.AcceptButton).PerformClick();
			};
			m_host.Command(properties);
			IEnterpriseSharePointConfigurationStore store = ConfigurationStores.GetInstanceForEnterpriseSharePointActivity();
			Assert.Equal(8081, store.LoadAllServers().Cast<Server>().Single().Port);
		}

		[Fact]
		public void VirtualServerExpandsIntoTheSitesAndListsOfTheSharePointSite()
		{
			// The fixture replaces {PORT} with its own port, so the virtual server's URL is the
			// running site.
			using (SharePointSiteFixture site = SharePointSiteFixture.Start(@"<Farm lcid='1033'>
  <VirtualServer url='http://127.0.0.1:{PORT}/' description='Intranet'>
    <Site url='/' title='Home'>
      <List title='Docs' baseType='DocumentLibrary' />
      <List title='Tasks' baseType='GenericList' />
      <Web url='team' title='Team' />
    </Site>
  </VirtualServer>
</Farm>"))
			{
				Open(Server("127.0.0.1", site.Port, "Intranet"));
				ScopeItem vs = m_host.Children(Servers()).Single();
				m_host.Expand(vs);
				ScopeItem home = Child(vs, "Home");
				m_host.Expand(home);
				// Picked by position: the first child holds the list folders and the second the
				// subsites.
				ScopeItem docsAndLists = m_host.Children(home)[0];
				m_host.Expand(docsAndLists);
				Dictionary<string, string[]> lists = new Dictionary<string, string[]>();
				foreach (ScopeItem folder in m_host.Children(docsAndLists))
				{
					m_host.Expand(folder);
					lists[folder.Name] = m_host.Children(folder).Select(i => i.Name).ToArray();
				}
				Assert.Contains(new[] { "Docs" }, lists.Values);
				Assert.Contains(new[] { "Tasks" }, lists.Values);
				ScopeItem sites = m_host.Children(home)[1];
				m_host.Expand(sites);
				Assert.Equal("Team", m_host.Children(sites).Single().Name);
			}
		}
	
		ScopeItem Reports()
		{
			ScopeItem reports = m_host.Children(m_root).Single(i => i.Node.GUID == SnapinsSharedIdentifiers.NodeGuids.WebReports);
			m_host.Expand(reports);
			return reports;
		}

		/// <summary>
		/// A copy of the shipped statistics database as the store's default, holding one virtual
		/// server row and one site row per given VS id and name.
		/// </summary>
		static void Statistics(params string[] vsIdAndName)
		{
			// Tests call this after Open, which prepares the store file it connects to.
			IReportingConfigurationStore store = ConfigurationStores.GetInstanceForReportingActivity();
			store.Connect(new StorageConnectionInfo { StoreName = ConfigurationStoreTests.StoreFile });
			string statistics = ConfigurationStoreTests.StoreFile + ".statistics.mdb";
			// Overwrites any earlier copy, so each test starts from the shipped database.
			File.Copy(Path.Combine(Bin, "Statistics.mdb"), statistics, true);
			StatisticDbInfo info = store.GetStatisticDbInfo();
			info.StoreName = statistics;
			store.SaveStatisticDBInfo(info);
			// BinaryGUID=False makes the GUID parameters go in as text rather than as binary.
			using (SqliteConnection db = new SqliteConnection("Data Source=" + statistics + ";BinaryGUID=False"))
			{
				db.Open();
				// Arguments come in id/name pairs: for (id1, "Intranet", id2, "Extranet") the loop
				// runs at i = 0 and i = 2. An odd count indexes past the end.
				for (int i = 0; i < vsIdAndName.Length; i += 2)
				{
					SqliteCommand insert = new SqliteCommand("INSERT INTO VirtualServers (VSID, VSName, VsURL, Uptime) VALUES (@v, @n, @u, '99%')", db);
					insert.Parameters.AddWithValue("@v", new Guid(vsIdAndName[i]));
					insert.Parameters.AddWithValue("@n", vsIdAndName[i + 1]);
					insert.Parameters.AddWithValue("@u", "http://" + vsIdAndName[i + 1]);
					insert.ExecuteNonQuery();
					insert = new SqliteCommand("INSERT INTO Sites (VSID, SiteID, SiteCollection, Site, Author, HitCount) VALUES (@v, @c, '/', @s, 'admin', 7)", db);
					insert.Parameters.AddWithValue("@v", new Guid(vsIdAndName[i]));
					insert.Parameters.AddWithValue("@c", Guid.NewGuid());
					// Gives the "<name> home site" text that the details report is checked for.
					insert.Parameters.AddWithValue("@s", vsIdAndName[i + 1] + " home site");
					insert.ExecuteNonQuery();
				}
			}
		}

		[Fact]
		public void ReportsShowTheStatisticsFilteredByVirtualServer()
		{
			SPServerInfo extranet = Server("web2", 80, "Extranet");
			using (SharePointSiteFixture site = SharePointSiteFixture.Start(@"<Farm lcid='1033'>
  <VirtualServer url='http://127.0.0.1:{PORT}/' description='Intranet'><Site url='/' title='Home' /></VirtualServer>
</Farm>"))
			{
				SPServerInfo intranet = Server("127.0.0.1", site.Port, "Intranet");
				Open(intranet, extranet);
				Statistics(intranet.SPVirtualServer.ID, "Intranet", extranet.SPVirtualServer.ID, "Extranet");

				// Overview through the virtual server's VS information command, Reports never opened.
				ScopeItem vs = Child(Servers(), "Intranet");
				m_host.Select(vs);
				// The command picked by this id moves the selection to the summary report node;
				// the next assertion checks that.
				m_host.Command(m_host.ContextMenu(vs).Single(m => m.CommandID == 2208));
				Assert.Equal(SnapinsSharedIdentifiers.NodeGuids.Report_Summary, m_host.Selected.Node.GUID);
				Assert.Contains("http://Intranet", PageText(m_host));
				Assert.DoesNotContain("http://Extranet", PageText(m_host));
			}

			// Details: the page lists the servers; the one picked in cbServers filters the report.
			ScopeItem details = m_host.Children(Reports()).Single(i => i.Node.GUID == SnapinsSharedIdentifiers.NodeGuids.Report_Details);
			m_host.Select(details);
			HostSelect servers = (HostSelect)m_host.Browser.Page.getElementById("cbServers");
			Assert.Contains("Extranet", servers.Options.Select(o => o.Value));
			Assert.DoesNotContain("home site", PageText(m_host));
			// The report is not filtered until btnReport is clicked, which is why the page shows
			// no site rows before this.
			servers.value = extranet.SPVirtualServer.ID;
			((HostElement)m_host.Browser.Page.getElementById("btnReport")).click();
			Assert.Contains("Extranet home site", PageText(m_host));
			Assert.DoesNotContain("Intranet home site", PageText(m_host));
			// No modal window opened anywhere in this test.
			Assert.Empty(m_seen);
		}

		[Fact]
		public void RunNowStartsTheShippedJobsTask()
		{
			Open();
			string log = Path.Combine(Bin, "Collector.log");
			File.Delete(log);
			m_host.Command(m_host.ContextMenu(Reports()).Single(m => m.CommandID == 14562));
			Assert.Empty(m_seen);
			// Polls up to 100 times at 100 ms, about ten seconds, for the task to write its log.
			for (int wait = 0; wait < 100 && !File.Exists(log); wait++)
				System.Threading.Thread.Sleep(100);
			// Only the end of the log is checked, since the text before the job-id argument is not
			// fixed by the test.
			Assert.EndsWith(" /jobid 4e7ff859-1b2a-4a8f-b322-baa108b0fe4e", File.ReadAllText(log).Trim());
		}

		[Fact]
		public void SaveAsWritesTheReportAndItsImagesFolder()
		{
			SPServerInfo intranet = Server("web1", 80, "Intranet");
			Open(intranet);
			Statistics(intranet.SPVirtualServer.ID, "Intranet");
			ScopeItem overview = m_host.Children(Reports()).Single(i => i.Node.GUID == SnapinsSharedIdentifiers.NodeGuids.Report_Summary);
			m_host.Select(overview);
			((HostSelect)m_host.Browser.Page.getElementById("cbServers")).value = intranet.SPVirtualServer.ID;
			((HostElement)m_host.Browser.Page.getElementById("btnReport")).click();
			// Given without an extension; the save writes file + ".htm" and a sibling file +
			// ".files" folder.
			string file = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N"));
			m_answer = delegate(Form form)
			{
				// The only combo box with empty text receives the path.
				form.Controls.OfType<ComboBox>().Single(c => c.Text == "").Text = file;
				Press(form, "Save");
			};
			m_host.Command(m_host.ContextMenu(overview).Single(m => m.CommandID == 14569));
			// The save dialog was the only modal window.
			Assert.Single(m_seen);
			Assert.Contains("Intranet", File.ReadAllText(file + ".htm"));
			Assert.True(File.Exists(Path.Combine(file + ".files", "Reports-37x37.gif")));
		}
	}
}
