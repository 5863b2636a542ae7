/*
 * Drives the server discovery wizard and two dialogs in-process through their controls.
 * StartWizard connects an empty configuration store, builds the wizard and shows its frame without
 * a modal loop, so each test moves through the pages with form.Next and checks form.SelectedIndex.
 * The search test pumps messages until the progress page unlocks the form, then hands the
 * found-servers page a successful result itself. The dialog tests press OK from inside the
 * dialog's own modal loop, through ReportingUITests.Drive or the Shown event, and then check the
 * objects they passed in.
 */
using System;
using System.Collections;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Quest.SharePoint;
using Quest.SharePoint.Core.Search;
using Quest.SharePoint.UI;
using Quest.SharePoint.UI.Controls;
using Quest.SharePoint.UI.Pages;
using Quest.WizardProcess.Wizard;
using Quest.WizardProcess.Wizard.UI;
using DataEditorBase = Quest.WizardProcess.WizardApplication.Windows.UI.DataEditorBase;
using WelcomeUI = Quest.WizardProcess.WizardApplication.Windows.UI.WelcomeUI;
using Xunit;

namespace Quest.Tests
{
	/// <summary>
	/// The discovery wizard as UIManager.RunServersDiscoveryWizard builds it (its factory, its
	/// mediator), driven through the frame's buttons without a modal loop; the properties and
	/// scheduling dialogs through their OK buttons, pressed once the dialog shows.
	/// </summary>
	public class DiscoveryUITests
	{
		/// <summary>
		/// UploadDataToEditors is asserted before the form shows, so a failed load fails here
		/// rather than at a later page step; Show instead of ShowDialog returns at once, which
		/// leaves the test free to press the buttons.
		/// </summary>
		private static WizardForm StartWizard(Servers servers)
		{
			// The SharePoints snap-in runs the wizard on the connected store.
			StorageConnectionInfo info = ConfigurationStoreTests.UseEmptyStore();
			Quest.PinaColada.ConfigurationStorage.ConfigurationStores.GetInstanceForEnterpriseSharePointActivity().Connect(info);
			WizardApplication wizard = new WizardApplication();
			wizard.ConstructWizard(new WizardFactory(), servers);
			Assert.True(wizard.Mediator.UploadDataToEditors());
			wizard.Form.Show();
			return wizard.Form;
		}

		/// <summary>
		/// Find searches every descendant, and Single throws when no control or more than one
		/// control has the name, so a renamed or duplicated control fails the test at lookup.
		/// </summary>
		private static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		[Fact]
		public void WizardHasAllItsPagesAndKeepsAnEmptyScopeOnTheOptionsPage()
		{
			WizardForm form = StartWizard(new Servers());
			try
			{
				Assert.Equal(new Type[] { typeof(WelcomeUI), typeof(DiscoveryOptions), typeof(DiscoverySecurity), typeof(DiscoveryProgress),
					typeof(FoundServers), typeof(DiscoveredServers), typeof(DiscoveryFinishUI) }, form.Pages.Select(p => p.GetType()).ToArray());
				// The first Next leaves the welcome page; index 1 must then be the selected
				// options page.
				form.Next();
				DataEditorBase options = form.Pages[1];
				Assert.Same(options, form.Pages[form.SelectedIndex]);
				Find<RadioButton>(options, "rbScanComps").Checked = true;
				TextBox scope = Find<TextBox>(options, "txtDiscoveryScopeComps");
				scope.Text = string.Empty;
				// With the computer scan chosen, an empty scope text disables the Next button
				// outright.
				Assert.False(form.IsButtonEnabled(WizardButtonType.Next));

				// A list of no host names passes the button's check; the rule keeps the page.
				scope.Text = " , ";
				// The page stays at index 1, and the frame's message shows the ERR_EMPTY_SCOPE
				// text from the language resources.
				form.Next();
				Assert.Equal(1, form.SelectedIndex);
				Assert.Equal(Quest.PinaColada.Utils.Language.GetString("ERR_EMPTY_SCOPE"), form.Message.Message);
			}
			finally
			{
				// Disposed in finally, so a failed assertion does not leave the shown form open
				// for the next test.
				form.Dispose();
			}
		}

		[Fact]
		public void SearchShowsFailedHostsAndReturnsThePickedServers()
		{
			Servers servers = new Servers();
			using (SharePointSiteFixture site = SharePointSiteFixture.Start("<Farm lcid='1033'><VirtualServer url='http://127.0.0.1:1/' description='Intranet'><Site url='/' title='Home' /></VirtualServer></Farm>"))
			{
				WizardForm form = StartWizard(servers);
				try
				{
					form.Next();
					DiscoveryOptions options = (DiscoveryOptions)form.Pages[1];
					Find<RadioButton>(options, "rbScanComps").Checked = true;
					// There are two hosts to search, and the .invalid name cannot resolve;
					// HostProcessed of 2 later confirms that each host was counted, the failing
					// one included.
					Find<TextBox>(options, "txtDiscoveryScopeComps").Text = "127.0.0.1, nosuchhost.invalid";
					options.Ports = new string[] { site.Port.ToString() };
					form.Next();
					Assert.IsType<DiscoverySecurity>(form.Pages[form.SelectedIndex]);
					form.Next();
					Assert.IsType<DiscoveryProgress>(form.Pages[form.SelectedIndex]);
					// The search runs while the form is Locked, at most 1200 × 50 ms, which is 60
					// s; DoEvents lets its updates reach the form because no modal loop is
					// running.
					for (int wait = 0; form.Locked && wait < 1200; wait++)
					{
						Application.DoEvents();
						Thread.Sleep(50);
					}
					// Checking Locked again tells a timeout apart from a finished search.
					Assert.False(form.Locked);
					Assert.Equal(2, ((DiscoveryProgress)form.Pages[3]).HostProcessed);

					// The site answers, but its registry cannot be read from here: a failed host.
					form.Next();
					Assert.IsType<FoundServers>(form.Pages[form.SelectedIndex]);
					// Page 4 lists the failed hosts in lvServers; the text of each item is the
					// host name.
					ListView failed = Find<ListView>(form.Pages[4], "lvServers");
					Assert.Contains("127.0.0.1", failed.Items.Cast<ListViewItem>().Select(i => i.Text));

					form.Next();
					DiscoveredServers found = (DiscoveredServers)form.Pages[form.SelectedIndex];
					// No host can succeed here: the page gets a found server as the mediator binds it.
					SPServerInfo info = new SPServerInfo();
					info.ServerName = "127.0.0.1";
					info.SPVirtualServer.ID = Guid.NewGuid().ToString();
					info.SPVirtualServer.Name = "127.0.0.1.Intranet";
					SPSearchResult result = new SPSearchResult();
					result.SPServerInfo = info;
					result.IsSuccess = true;
					SPSearchResults results = new SPSearchResults();
					results.Add(result);
					// Setting SPSearchResults and then calling BindServers fills the page the way
					// the mediator does.
					found.SPSearchResults = results;
					found.BindServers();
					form.Next();

					Assert.IsType<DiscoveryFinishUI>(form.Pages[form.SelectedIndex]);
					Assert.Contains("127.0.0.1.Intranet", ((DiscoveryFinishUI)form.Pages[6]).Summary);
					form.Finish();
					Assert.Equal(DialogResult.OK, form.DialogResult);
					// Finish closes the wizard with OK, and servers holds exactly the SPServerInfo
					// built above, the same instance rather than a copy.
					Assert.Same(info, Assert.Single(servers.Cast<object>()));
				}
				finally
				{
					form.Dispose();
				}
			}
		}

		[Fact]
		public void VirtualServerPropertiesEditPortSslAndCredentials()
		{
			SPServerInfo server = new SPServerInfo();
			server.Alias = "web1.Intranet";
			server.Port = 80;
			server.DataServerUseCurrentCredentials = true;
			// Drive's result is asserted true after the second delegate has edited the fields and
			// pressed the accept button.
			Assert.True(ReportingUITests.Drive<VSProperties>(delegate { return new UIManager().ShowVirtualServerPropertiesDialog(server); }, delegate(VSProperties dialog)
			{
				Assert.Equal("80", dialog.Port);
				dialog.Port = "8443";
				dialog.UseSSL = true;
				dialog.UseCurrentCredentilas = false;
				dialog.UserName = @"CORP\admin";
				dialog.Password = "secret";
				((Button)dialog.AcceptButton).PerformClick();
			}));
			// The port text "8443" comes back as the integer 8443, UseSSL as NeedEncryption, and
			// UseCurrentCredentilas as DataServerUseCurrentCredentials.
			Assert.Equal(8443, server.Port);
			Assert.True(server.NeedEncryption);
			Assert.False(server.DataServerUseCurrentCredentials);
			Assert.Equal(@"CORP\admin", server.DataServerUserName);
			Assert.Equal("secret", server.DataServerUserPsw);
		}

		[Fact]
		public void SchedulingDialogGivesBackAWeeklyScheduleWithTheUsersChange()
		{
			SchedulingDialog dialog = new SchedulingDialog();
			dialog.IsMultiply = true;
			Weekly weekly = new Weekly();
			weekly.NumberOfWeek = 2;
			weekly.Days = new DayOfWeek[] { DayOfWeek.Tuesday, DayOfWeek.Thursday };
			// A single schedule at 9:30 every second week, on Tuesday and Thursday.
			dialog.Schedules = new object[] { new SchedulerTime(new DateTime(2026, 12, 14, 9, 30, 0), weekly) };
			// Shown fires once ShowDialog has displayed the form, so the edits and the OK press
			// happen inside the modal loop, and the click ends that loop with OK.
			dialog.Shown += delegate
			{
				// The user unticks Thursday, then presses OK.
				Find<CheckBox>(dialog, "m_chkThu").Checked = false;
				((Button)dialog.AcceptButton).PerformClick();
			};
			Assert.Equal(DialogResult.OK, dialog.ShowDialog());

			SchedulerTime schedule = (SchedulerTime)Assert.Single(dialog.Schedules.Cast<object>());
			Weekly back = Assert.IsType<Weekly>(schedule.TimePeriod);
			Assert.Equal(2, back.NumberOfWeek);
			Assert.Equal(new DayOfWeek[] { DayOfWeek.Tuesday }, back.Days);
			// The start date is the one of the advanced settings: the time of day is the schedule's.
			Assert.Equal(new TimeSpan(9, 30, 0), schedule.StartTime.TimeOfDay);
			// Each schedule's text is numbered, so the one schedule begins with "1. ".
			Assert.StartsWith("1. ", (string)Assert.Single(dialog.SchedulesStrings.Cast<object>()));
			Assert.False(dialog.IsTaskNotScheduled);
			// A form closed from ShowDialog is not disposed by WinForms, so the test disposes it.
			dialog.Dispose();
		}
	}
}
