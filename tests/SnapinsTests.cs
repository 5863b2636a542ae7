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
using Quest.SharePoint;
using Quest.PinaColada.Utils;
using Quest.SharePoint.UI.Controls;
using Quest.WizardProcess.Wizard.UI;
using Xunit;

namespace Quest.Tests
{
	/// <summary>
	/// Behind the root's expiry check: this primary stands where the root would be (its root node has
	/// the root's node type, so the console loads the registered extensions, 009 and 022, under it)
	/// and hands them the store's connection data, as the root does.
	/// </summary>
	public class StorePrimarySnapin : PrimarySnapinView, IUserDataExchange
	{
		public StorePrimarySnapin(string store)
		{
			IsDynamicImages = false;
			StaticNode.GUID = new Guid(Common.nodeTypeGuid);
			DataField1 = "";
			DataField2 = store;
			DataField3 = "";
			DataField4 = "";
		}

		public override string CodeBase
		{
			get { return GetType().Assembly.CodeBase; }
		}

		public override bool ConnectionCanceled { get; set; }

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
	public class SnapinsTests
	{
		static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

		ConsoleHost m_host;
		ScopeItem m_root;

		/// <summary>
		/// A fresh store holding the given servers, and a console with the extensions under the
		/// stand-in root. Menu command ids are process-wide in 006: a test starts with none.
		/// </summary>
		void Open(params SPServerInfo[] servers)
		{
			StorageConnectionInfo info = ConfigurationStoreTests.UseEmptyStore();
			ConsoleHost.Install(Bin);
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
			m_root = m_host.AddPrimary(new StorePrimarySnapin(info.StoreName));
		}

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

		ScopeItem Child(ScopeItem parent, string name)
		{
			return m_host.Children(parent).Single(i => i.Name == name);
		}

		ScopeItem Servers()
		{
			ScopeItem servers = m_host.Children(m_root).Single(i => i.Node.GUID == SnapinsSharedIdentifiers.NodeGuids.Servers);
			m_host.Expand(servers);
			return servers;
		}

		static string PageText(ConsoleHost host)
		{
			return host.Browser.Page.Root.InnerText;
		}

		/// <summary>
		/// Runs a job as the console would; each modal window it opens is handed to answer once
		/// shown (a window answer leaves open is cancelled), so none is left waiting. Gives back the
		/// windows seen, as "type: caption".
		/// </summary>
		static List<string> Answering(Action job, Action<Form> answer)
		{
			List<string> seen = new List<string>();
			Exception failure = null;
			using (Timer timer = new Timer())
			{
				timer.Interval = 100;
				timer.Tick += delegate
				{
					foreach (Form form in new ArrayList(Application.OpenForms))
					{
						if (!form.Visible || !form.Modal || seen.Contains(form.GetType().Name + ": " + form.Text))
							continue;
						seen.Add(form.GetType().Name + ": " + form.Text);
						try
						{
							answer(form);
						}
						catch (Exception e)
						{
							failure = e;
						}
						if (form.DialogResult == DialogResult.None)
							form.DialogResult = DialogResult.Cancel;
					}
				};
				timer.Start();
				job();
			}
			if (failure != null)
				ExceptionDispatchInfo.Capture(failure).Throw();
			return seen;
		}

		static void Press(Form form, string button)
		{
			form.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
		}

		[Fact]
		public void ServersListsTheStoresVirtualServersAndItsPageNamesThem()
		{
			Open(Server("web1", 80, "Intranet"), Server("web2", 8080, "Extranet"));
			Assert.Contains(Language.GetString("NODE_SPSNAPIN_SERVERS_FREE"), m_host.Children(m_root).Select(i => i.Name));
			ScopeItem servers = Servers();
			Assert.Equal(new[] { "Extranet", "Intranet" }, m_host.Children(servers).Select(i => i.Name).OrderBy(n => n).ToArray());
			m_host.Select(servers);
			Assert.True(m_host.IsWebView);
			Assert.Contains("Intranet", PageText(m_host));
			Assert.Contains("http://web2:8080", PageText(m_host));
		}

		[Fact]
		public void EmptyStoreAsksForTheDiscoveryWizard()
		{
			Open();
			ScopeItem servers = m_host.Children(m_root).Single(i => i.Node.GUID == SnapinsSharedIdentifiers.NodeGuids.Servers);
			List<string> seen = Answering(delegate { m_host.Expand(servers); }, delegate(Form form) { });
			Assert.Equal(typeof(WizardForm).Name, seen.Single().Split(':')[0]);
			Assert.Empty(m_host.Children(servers));
		}

		[Fact]
		public void RemoveServerDeletesItAfterTheConfirmation()
		{
			Open(Server("web1", 80, "Intranet"), Server("web2", 80, "Extranet"));
			ScopeItem servers = Servers();
			ScopeItem intranet = Child(servers, "Intranet");
			m_host.Select(intranet);
			MmcHost.MenuItem remove = m_host.ContextMenu(intranet).Single(m => m.CommandID == 4001);

			// Cancelled, nothing changes.
			Answering(delegate { m_host.Command(remove); }, delegate(Form form) { Press(form, "Cancel"); });
			Assert.Equal(2, m_host.Children(servers).Count);

			List<string> seen = Answering(delegate { m_host.Command(remove); }, delegate(Form form) { Press(form, "OK"); });
			Assert.Single(seen);
			Assert.Equal(new[] { "Extranet" }, m_host.Children(servers).Select(i => i.Name).ToArray());
			Assert.Equal(1, ConfigurationStores.GetInstanceForEnterpriseSharePointActivity().GetVirtualServersCount());
			Assert.DoesNotContain("Intranet", PageText(m_host));
		}

		[Fact]
		public void VirtualServerPropertiesSavesTheChange()
		{
			Open(Server("web1", 80, "Intranet"));
			ScopeItem intranet = Child(Servers(), "Intranet");
			m_host.Select(intranet);
			MmcHost.MenuItem properties = m_host.ContextMenu(intranet).Single(m => m.CommandID == 2207);
			Answering(delegate { m_host.Command(properties); }, delegate(Form form)
			{
				VSProperties dialog = (VSProperties)form;
				dialog.Port = "8081";
				((Button)dialog.AcceptButton).PerformClick();
			});
			IEnterpriseSharePointConfigurationStore store = ConfigurationStores.GetInstanceForEnterpriseSharePointActivity();
			Assert.Equal(8081, store.LoadAllServers().Cast<Server>().Single().Port);
		}

		[Fact]
		public void VirtualServerExpandsIntoTheSitesAndListsOfTheSharePointSite()
		{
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
	}
}
