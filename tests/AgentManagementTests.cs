/*
 * Tests of the agent-side management code. They cover reading session log XML files into session
 * records, and driving a Windows service through ServiceManager by machine name. They also cover
 * removing an agent through AgentManager and loading settings-group plugins from a compiled
 * assembly that the registry points to. Managers built for the same machine name see each other's
 * changes. Each test therefore takes a fresh random machine name so that services left by one test
 * cannot collide with another's.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using AEADMINLib;
using Microsoft.CSharp;
using Microsoft.Win32;
using Quest.SharePoint;
using Quest.SharePoint.Deployment;
using Quest.SharePoint.Management;
using Quest.SharePoint.Management.Console;
using Quest.SharePoint.Management.Plugins;
using Quest.SharePoint.Management.Plugins.Interfaces;
using Xunit;

namespace Quest.Tests
{
	public class AgentManagementTests
	{
		[Fact]
		public void SessionLogsBecomeSessionsWithTheirDatesStatesAndSources()
		{
			// Each run writes its session files into its own new temp folder.
			string folder = NewFolder();
			string good = WriteSession(folder, "1.xml", "<ID>2006-11-20 03:00:12</ID><Error />");
			// The second session carries error text; an empty Error element is expected to give
			// "*Success", and text is expected to give "*Failed: " followed by that text.
			string bad = WriteSession(folder, "2.xml", "<ID>2006-11-21 03:00:09</ID><Error>Access is denied.</Error>");

			AgentSessionLogParser parser = new AgentSessionLogParser();
			// Sessions are expected in the order the paths are passed, each keeping its own path
			// as Source.
			parser.Parse(new string[] { good, bad });

			Assert.Equal(2, parser.Sessions.Count);
			Assert.Equal("2006-11-20 03:00:12", parser.Sessions[0].Date);
			Assert.Equal("*Success", parser.Sessions[0].Status);
			Assert.Equal(good, parser.Sessions[0].Source);
			Assert.Equal("2006-11-21 03:00:09", parser.Sessions[1].Date);
			Assert.Equal("*Failed: Access is denied.", parser.Sessions[1].Status);
			Assert.Equal(bad, parser.Sessions[1].Source);
		}

		[Fact]
		public void ServiceManagerInstallsStartsReadsAndRemovesTheAgentService()
		{
			string machine = NewMachine();
			// A null account gives the agent no service account or password, so the service is
			// expected to run as LocalSystem.
			ServiceManager manager = NewManager(machine, null, aeSERVICE_START_TYPE.SERVICE_AUTO_START);

			Assert.True(manager.ServiceInstall());
			Assert.True(manager.ServiceStart());

			// a second manager of the same machine sees what the first one did
			ServiceManager reader = NewManager(machine, null, aeSERVICE_START_TYPE.SERVICE_AUTO_START);
			// The reader is a separate instance, so install and start must be visible through the
			// machine name rather than through the first manager's own state.
			Assert.Equal(aeSERVICE_STATE.SERVICE_RUNNING, reader.ServiceState);
			ServiceInfo info = reader.ServiceInfo;
			Assert.Equal(aeSERVICE_STATE.SERVICE_RUNNING, info.State);
			Assert.Equal("SharePoint Policy Agent", info.DisplayName);
			Assert.Equal(@"C:\Program Files\Policy Agent\SPPolicyAgent.exe", info.PathToExecutable);
			Assert.Equal(aeSERVICE_START_TYPE.SERVICE_AUTO_START, info.StartType);
			Assert.Equal("LocalSystem", info.RunServiceAs);

			// a running service is stopped, then removed
			Assert.True(reader.ServiceUninstall());
			// Removal is done through the reader but checked through the first manager, again
			// relying on state held per machine.
			Assert.Equal(aeSERVICE_STATE.SERVICE_NOT_EXIST, manager.ServiceState);
		}

		[Fact]
		public void InstalledServiceRunsAsTheAgentsServiceAccount()
		{
			// AgentManager clears the data server credentials on the server before ServiceManager
			// installs
			ServiceManager manager = NewManager(NewMachine(), @"CORP\spagent", aeSERVICE_START_TYPE.SERVICE_AUTO_START);
			// The data server credentials are cleared to match what AgentManager would do before
			// installing.
			manager.Agent.Server.DataServerUserName = null;
			manager.Agent.Server.DataServerUserPsw = null;

			manager.ServiceInstall();

			Assert.Equal(@"CORP\spagent", manager.ServiceInfo.RunServiceAs);
		}

		[Fact]
		public void ServiceUpdateChangesTheAccountButRefusesADisabledService()
		{
			string machine = NewMachine();
			ServiceManager manager = NewManager(machine, null, aeSERVICE_START_TYPE.SERVICE_AUTO_START);
			manager.ServiceInstall();
			// ServiceUpdate takes the new account and password from the Agent object, not from
			// ServiceInfo.
			manager.Agent.ServiceAccount = @"CORP\other";
			manager.Agent.ServicePassword = "secret";
			Assert.True(manager.ServiceUpdate());
			Assert.Equal(@"CORP\other", manager.ServiceInfo.RunServiceAs);
			// a service that is not there is not updated
			Assert.False(NewManager(NewMachine(), null, aeSERVICE_START_TYPE.SERVICE_AUTO_START).ServiceUpdate());

			ServiceManager disabled = NewManager(NewMachine(), null, aeSERVICE_START_TYPE.SERVICE_DISABLED);
			disabled.ServiceInstall();
			disabled.Agent.ServiceAccount = @"CORP\other";
			disabled.Agent.ServicePassword = "secret";
			// A disabled service makes the update throw, and the next line checks that the account
			// was left unchanged.
			Assert.Throws<Exception>(() => disabled.ServiceUpdate());
			Assert.Equal("LocalSystem", disabled.ServiceInfo.RunServiceAs);
		}

		[Fact]
		public void MachineErrorsThrowExceptAMissingService()
		{
			ServiceManager manager = NewManager(NewMachine(), null, aeSERVICE_START_TYPE.SERVICE_AUTO_START);

			// error 1060, the service does not exist: no exception, the call fails
			Assert.False(manager.ServiceStart());

			// Installing once here makes the next install meet an existing service.
			manager.ServiceInstall();
			// error 1073, the service exists already
			Assert.Throws<Exception>(() => manager.ServiceInstall());
		}

		[Fact]
		public void AgentManagerRemoveStopsTheAgentServiceAndUninstallsTheProduct()
		{
			string machine = NewMachine();
			ServiceManager manager = NewManager(machine, null, aeSERVICE_START_TYPE.SERVICE_AUTO_START);
			manager.ServiceInstall();
			manager.ServiceStart();
			// The ConfigSetAgent shares the Server object of the manager's agent, so Remove
			// addresses the same machine name.
			ConfigSetAgent agent = new ConfigSetAgent();
			agent.Name = "agent";
			agent.Server = manager.Agent.Server;
			agent.Server.DataServerUseCurrentCredentials = true;

			AgentManager.Remove(agent);

			Assert.Equal(aeSERVICE_STATE.SERVICE_STOPPED, manager.ServiceState);
			// The uninstall command is read from a per-machine ".commands" file under the temp
			// folder, named after the machine.
			string commands = File.ReadAllText(Path.Combine(Path.Combine(Path.GetTempPath(), "AERCMD2Lib"), machine + ".commands"));
			Assert.Contains("msiexec /x {18E56957-DB94-4642-AAC8-7C4628E8BB4F}", commands);
		}

		[Fact]
		public void PluginFactoryCreatesTheTypeTaggedWithTheGroupIgnoringCase()
		{
			string folder = NewFolder();
			// The two plugin classes are compiled against the interface assembly and written under
			// the exact file name used below, in a folder of their own.
			CompilerParameters options = new CompilerParameters(new string[] { typeof(ISPSettingsGroupPlugin).Assembly.Location },
				Path.Combine(folder, "Quest.SharePoint.Management.Agent.SPSettingsGroupPlugins.dll"));
			CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(options,
				"using Quest.SharePoint.Management.Plugins.Interfaces;" +
				"[SPSettingsGroupPlugin(\"Alerts\")] public class AlertsPlugin : ISPSettingsGroupPlugin {}" +
				"[SPSettingsGroupPlugin(\"Quotas\")] public class QuotasPlugin : ISPSettingsGroupPlugin {}");
			Assert.Empty(compiled.Errors);
			// InstallPath points the factory at the folder that holds the compiled assembly.
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\QUEST SOFTWARE\SharePoint Manager\ConfigSetAgent"))
			{
				key.SetValue("InstallPath", folder);
			}

			// "QUOTAS" must match the attribute value "Quotas" regardless of case, and an unknown
			// group must give null rather than throw.
			ISPSettingsGroupPlugin plugin = SPSettingsGroupPluginFactory.CreateSPSettingsGroupPlugin("QUOTAS", PluginType.ForAgent);

			Assert.Equal("QuotasPlugin", plugin.GetType().Name);
			Assert.Null(SPSettingsGroupPluginFactory.CreateSPSettingsGroupPlugin("Unknown", PluginType.ForAgent));
		}

		/// <summary>
		/// Builds a manager for one machine, with a fixed service name, display name and executable
		/// path; a password is set only when an account is given.
		/// </summary>
		private static ServiceManager NewManager(string machine, string account, aeSERVICE_START_TYPE startType)
		{
			DeploymentAgentInfo agent = new DeploymentAgentInfo();
			agent.Server = new Server();
			agent.Server.ServerName = machine;
			agent.ServiceAccount = account;
			agent.ServicePassword = (account == null) ? null : "secret";
			ServiceInfo info = new ServiceInfo("SPPolicyAgent");
			info.DisplayName = "SharePoint Policy Agent";
			info.PathToExecutable = @"C:\Program Files\Policy Agent\SPPolicyAgent.exe";
			info.StartType = startType;
			return new ServiceManager(agent, info);
		}

		private static string NewMachine()
		{
			// "N" formats the GUID as 32 hex digits; the first 8 are kept, so names are "SP"
			// followed by 8 upper-case hex characters, 10 characters in all.
			return "SP" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
		}

		private static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			return folder;
		}

		private static string WriteSession(string folder, string name, string fields)
		{
			string file = Path.Combine(folder, name);
			// Wraps the given fields in an XMLAgentSession root element with a UTF-8 XML
			// declaration, so callers pass only the inner elements.
			File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><XMLAgentSession>" + fields + "</XMLAgentSession>");
			return file;
		}
	}
}
