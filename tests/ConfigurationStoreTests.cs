/*
 * Tests of the configuration stores. Each test first overwrites one temp database file with the
 * shipped empty database and writes the registry values the stores read. It then connects an
 * enterprise, reporting or migration store from ConfigurationStores to that file. Data saved
 * through one store is read back through the same or another store. Some tests also open the file
 * directly with SQLite to check the raw columns, for example that a password is not held as given,
 * or that a second save updated an existing row. The last test fills a separately copied
 * statistics database and checks the XML that ReportManager builds from it.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Mono.Data.Sqlite;
using Quest.PinaColada.ConfigurationStorage;
using Quest.SharePoint;
using Quest.SharePoint.Management;
using Quest.SharePoint.Reporting;
using Quest.SharePoint.Reporting.Console;
using Xunit;

namespace Quest.Tests
{
	/// <summary>
	/// The stores through ConfigurationStores, on a copy of the empty configuration database that
	/// the build makes in bin/ from the Jet data provider's schema; the registry holds what the
	/// install writes.
	/// </summary>
	public class ConfigurationStoreTests
	{
		/// <summary>
		/// The folder of the assembly holding ConfigurationStores; Configuration.mdb and
		/// Statistics.mdb are copied from here.
		/// </summary>
		public static readonly string Bin = Path.GetDirectoryName(typeof(ConfigurationStores).Assembly.Location);
		/// <summary>
		/// One path for the whole class run; each UseEmptyStore overwrites it. xUnit runs a class's
		/// tests one at a time, so tests never share a live copy.
		/// </summary>
		public static readonly string StoreFile = Path.Combine(Path.GetTempPath(), "store-tests-" + Guid.NewGuid().ToString("N") + ".mdb");
		/// <summary>
		/// The ID the shipped database is expected to give its first data collector, checked
		/// against the collector of a saved job.
		/// </summary>
		const string CollectorGuid = "77553c5a-91c9-4b66-bb5f-487861b07941";
		/// <summary>
		/// The virtual server ID that most tests save and then look up.
		/// </summary>
		const string VSGuid = "3f2504e0-4f89-11d3-9a0c-0305e82c3301";

		/// <summary>
		/// Each test starts from a fresh copy of the empty database; the registry values are those
		/// that the stores and SystemHelper read (SystemHelper keeps the first it reads: call this
		/// before ConfigurationStores).
		/// </summary>
		public static StorageConnectionInfo UseEmptyStore()
		{
			// Overwriting is allowed so that each test replaces the previous test's data.
			File.Copy(Path.Combine(Bin, "Configuration.mdb"), StoreFile, true);
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\QUEST SOFTWARE\SharePoint Manager"))
			{
				key.SetValue("ConsoleInstallPath", Bin);
				key.SetValue("StorageProvider", "Jet");
				key.SetValue("StorageName", StoreFile);
			}
			// Only StoreName is set; the other connection values are left at their defaults.
			StorageConnectionInfo info = new StorageConnectionInfo();
			info.StoreName = StoreFile;
			return info;
		}

		/// <summary>
		/// Resets the database before connecting, so any test that starts here begins empty.
		/// </summary>
		static IEnterpriseSharePointConfigurationStore Enterprise()
		{
			StorageConnectionInfo info = UseEmptyStore();
			IEnterpriseSharePointConfigurationStore store = ConfigurationStores.GetInstanceForEnterpriseSharePointActivity();
			store.Connect(info);
			return store;
		}

		/// <summary>
		/// Does not reset the database. It connects to whatever StoreFile holds, so it must follow
		/// Enterprise or UseEmptyStore.
		/// </summary>
		static IReportingConfigurationStore Reporting()
		{
			IReportingConfigurationStore store = ConfigurationStores.GetInstanceForReportingActivity();
			store.Connect(new StorageConnectionInfo { StoreName = StoreFile });
			return store;
		}

		/// <summary>
		/// Builds one server instance whose virtual server has the given ID and the alias "Portal",
		/// with data server credentials filled in so they can be checked after a round trip.
		/// </summary>
		static SPServerInfo Discovered(string name, int port, string vsGuid)
		{
			SPServerInfo server = new SPServerInfo();
			server.ServerName = name;
			server.Port = port;
			server.SPVirtualServer.ID = vsGuid;
			server.SPVirtualServer.Name = "Portal";
			server.DataServerUserName = "sa";
			server.DataServerUserPsw = "data-secret";
			return server;
		}

		/// <summary>
		/// All given servers are saved in one SaveServers call.
		/// </summary>
		static void Save(IEnterpriseSharePointConfigurationStore store, params IServer[] found)
		{
			Servers servers = new Servers();
			foreach (IServer server in found)
				servers.Add(server);
			store.SaveServers(servers);
		}

		static SPVirtualServer VirtualServer(string id)
		{
			SPVirtualServer vs = new SPVirtualServer();
			vs.ID = id;
			return vs;
		}

		[Fact]
		public void MigrationStoreConnectsOnlyToAnExistingDatabase()
		{
			StorageConnectionInfo info = UseEmptyStore();
			// The migration store used is the manager-side store obtained from the migration
			// activity.
			IMigrationConfigurationStoreForManager store = ConfigurationStores.GetInstanceForMigrationActivity().GetConfigurationStoreForManager();
			store.Connect(info);
			StorageConnectionInfo missing = new StorageConnectionInfo();
			missing.StoreName = StoreFile + ".missing";
			// Connecting to a file that does not exist must fail; ThrowsAny also accepts derived
			// exception types.
			Assert.ThrowsAny<Exception>(() => store.Connect(missing));
		}

		[Fact]
		public void ServersSavedAndLoadedBackWithTheirCredentials()
		{
			IEnterpriseSharePointConfigurationStore store = Enterprise();
			SPServerInfo server = Discovered("web01", 80, VSGuid);
			server.NetUserName = @"CORP\admin";
			server.NetUserPsw = "net-secret";
			Save(store, server);

			Servers loaded = store.LoadAllServers();
			Assert.Equal(1, store.GetVirtualServersCount());
			// The loaded Server takes its ID from the virtual server and its Alias from the
			// virtual server's name.
			Server back = (Server)loaded[0];
			Assert.Equal(VSGuid, back.ID);
			Assert.Equal("web01", back.ServerName);
			Assert.Equal("Portal", back.Alias);
			Assert.Equal("data-secret", back.DataServerUserPsw);
			Assert.Equal(@"CORP\admin", back.NetUserName);
			Assert.Equal("net-secret", back.NetUserPsw);
			Assert.True(store.LoadExistSPVirtualServerInfos().ContainsKey(VSGuid));
			// Reads the raw column directly, so the check is on what is stored and not on what the
			// store decrypts.
			using (SqliteConnection db = new SqliteConnection("Data Source=" + StoreFile))
			{
				db.Open();
				Assert.NotEqual("data-secret", new SqliteCommand("SELECT DataServerUserPsw FROM Servers WHERE Name='web01'", db).ExecuteScalar());
			}
		}

		[Fact]
		public void SavingAServerAgainAddsNoInstances()
		{
			IEnterpriseSharePointConfigurationStore store = Enterprise();
			SPServerInfo server = Discovered("web01", 80, VSGuid);
			// The child list holds a second instance on the same machine, on port 8080 and with
			// its own virtual server ID.
			server.Servers = new Servers();
			server.Servers.Add(Discovered("web01", 8080, Guid.NewGuid().ToString()));
			// a front end of the same virtual server, and a server with no virtual server attached
			SPServerInfo frontEnd = Discovered("web02", 80, VSGuid);
			frontEnd.IsBrother = true;
			SPServerInfo bare = Discovered("web03", 80, null);
			// A server with no virtual server object at all.
			bare.SPVirtualServer = null;
			Save(store, server, frontEnd, bare);
			// The second save changes the front end's alias and the bare server's user name; the
			// asserts below expect updates in place, not added rows.
			frontEnd.SPVirtualServer.Name = "Front end";
			bare.DataServerUserName = "reader";
			Save(store, server, frontEnd, bare);

			Server back = (Server)store.LoadAllServers()[0];
			// Two instances are expected under the first server after both saves.
			Assert.Equal(2, back.Servers.Count);
			Assert.Equal("Front end", ((Server)Assert.Single(store.LoadFrontEndServersById(VSGuid))).Alias);
			using (SqliteConnection db = new SqliteConnection("Data Source=" + StoreFile))
			{
				db.Open();
				Assert.Equal("reader", new SqliteCommand("SELECT DataServerUserName FROM Servers WHERE Name='web03'", db).ExecuteScalar());
			}
		}

		[Fact]
		public void VirtualServerPropertiesUpdated()
		{
			IEnterpriseSharePointConfigurationStore store = Enterprise();
			Save(store, Discovered("web01", 80, VSGuid));

			// Virtual server properties are found by ID alone, so the helper sets nothing but the
			// ID.
			SPServerInfo properties = store.GetVirtualServerProperties(VirtualServer(VSGuid));
			Assert.Equal(80, properties.Port);
			Assert.Equal("data-secret", properties.DataServerUserPsw);
			properties.NeedEncryption = true;
			properties.DataServerUserName = "reader";
			properties.DataServerUserPsw = "changed";
			store.UpdateVirtualServerProperties(properties);

			properties = store.GetVirtualServerProperties(VirtualServer(VSGuid));
			// Encryption flag, user name and password must all survive the update.
			Assert.True(properties.NeedEncryption);
			Assert.Equal("reader", properties.DataServerUserName);
			Assert.Equal("changed", properties.DataServerUserPsw);
		}

		[Fact]
		public void PortOfAnotherInstanceIsRefused()
		{
			IEnterpriseSharePointConfigurationStore store = Enterprise();
			string other = Guid.NewGuid().ToString();
			// Two instances on one machine: VSGuid on port 80 and another ID on port 8080.
			Save(store, Discovered("web01", 80, VSGuid), Discovered("web01", 8080, other));

			SPServerInfo properties = store.GetVirtualServerProperties(VirtualServer(VSGuid));
			properties.Port = 8080;
			// Moving VSGuid onto the other instance's port throws, and the following line checks
			// that the stored port stays 80.
			Assert.Throws<Exception>(() => store.UpdateVirtualServerProperties(properties));
			Assert.Equal(80, store.GetVirtualServerProperties(VirtualServer(VSGuid)).Port);
		}

		[Fact]
		public void VirtualServerDeletedWithItsServer()
		{
			IEnterpriseSharePointConfigurationStore store = Enterprise();
			Save(store, Discovered("web01", 80, VSGuid));
			Server server = (Server)store.LoadAllServers()[0];

			// Deleting must also clear the server from the reporting side, checked through a
			// separate reporting store.
			store.DeleteVirtualServer(server);
			Assert.Equal(0, store.GetVirtualServersCount());
			Assert.Empty(store.LoadExistSPVirtualServerInfos());
			Assert.Empty(Reporting().GetAllServers());
		}

		[Fact]
		public void VirtualServerWithAGatheringTaskIsNotDeleted()
		{
			IEnterpriseSharePointConfigurationStore store = Enterprise();
			Save(store, Discovered("web01", 80, VSGuid));
			IReportingConfigurationStore reporting = Reporting();
			// The job's task references the only saved server, which is what blocks the delete
			// below.
			reporting.Save(NewJob(reporting, "Daily"));

			Server server = (Server)store.LoadAllServers()[0];
			Assert.Throws<SPServerAccessViolationException>(() => store.DeleteVirtualServer(server));
			Assert.Equal(1, store.GetVirtualServersCount());
		}

		/// <summary>
		/// Builds a job from the first collector, the first reporting connection and the first
		/// server in the store, with an explicit collector account. At least one server must have
		/// been saved first.
		/// </summary>
		static GatheringJob NewJob(IReportingConfigurationStore store, string name)
		{
			GatheringJob job = new GatheringJob();
			job.Name = name;
			job.Description = "Collects usage";
			// The two collect flags are combined and stored as an int mask.
			job.WhatToCollectMask = (int)(GatheringJobCollectMaskFlags.UserActivity | GatheringJobCollectMaskFlags.ContentStorage);
			job.DataCollector = store.GetAllCollectors()[0];
			job.ReportingDBInfo = store.GetReportingConnectionInfos(false)[0];
			job.UseDefaultCollectorAccount = false;
			job.CollectorAccountUserName = @"CORP\collector";
			job.CollectorAccountUserPassword = "job-secret";
			job.GatheringTasks = new GatheringTasks();
			GatheringTask task = new GatheringTask();
			task.SharePointServer = store.GetAllServers()[0];
			job.GatheringTasks.Add(task);
			return job;
		}

		[Fact]
		public void GatheringJobWithItsTasksSavedAndLoaded()
		{
			Save(Enterprise(), Discovered("web01", 80, VSGuid));
			IReportingConfigurationStore store = Reporting();
			GatheringJob job = NewJob(store, "Daily");
			store.Save(job);

			GatheringJobs jobs = store.LoadAllJobs();
			// The shipped job, which has no name, comes first.
			Assert.Equal(2, jobs.Count);
			// Index 1 is the job saved above, because the shipped job sorts first.
			IGatheringJob back = jobs[1];
			Assert.Equal(job.ID, back.ID);
			Assert.Equal("Collects usage", back.Description);
			Assert.Equal(job.WhatToCollectMask, back.WhatToCollectMask);
			Assert.Equal("job-secret", back.CollectorAccountUserPassword);
			Assert.Equal(CollectorGuid, back.DataCollector.ID);
			Assert.Equal("localhost", back.DataCollector.Server.ServerName);
			Assert.Equal(job.ReportingDBInfo.ID, back.ReportingDBInfo.ID);
			Assert.Equal(1, back.GatheringTasks.Count);
			IGatheringTask task = back.GatheringTasks[0];
			Assert.Equal("web01", task.SharePointServer.ServerName);
			Assert.Equal("Portal", task.SharePointServer.Alias);

			Assert.Equal("Daily", store.GetGatheringJobForUI(back.DataCollector, back).Name);
			// The job's own name does not count as taken. A new job named "DAILY" does, so the
			// check ignores case and excludes the job itself.
			Assert.False(store.IsJobNameExists(back));
			Assert.True(store.IsJobNameExists(NewJob(store, "DAILY")));
		}

		[Fact]
		public void StatisticsDatabaseSettingsSavedAndReadBack()
		{
			UseEmptyStore();
			IReportingConfigurationStore store = Reporting();
			// Starts from the stored settings and changes them, so the save updates the existing
			// entry.
			StatisticDbInfo info = store.GetStatisticDbInfo();
			info.UseCurrentCredentials = false;
			info.DataUserName = "stats";
			info.DataPassword = "db-secret";
			info.EnableAutoPurgingData = true;
			info.PurgeDataOlderThanValue = 3;
			info.PurgeDataOlderThanValueType = TimeInterval.month;
			store.SaveStatisticDBInfo(info);
			// The Properties dialog saves what it read: OK twice keeps the password.
			store.SaveStatisticDBInfo(store.GetStatisticDbInfo());

			info = store.GetStatisticDbInfo();
			Assert.Equal("stats", info.DataUserName);
			Assert.Equal("db-secret", info.DataPassword);
			Assert.True(info.EnableAutoPurgingData);
			Assert.Equal(3, info.PurgeDataOlderThanValue);
			Assert.Equal(TimeInterval.month, info.PurgeDataOlderThanValueType);
			// RunCleanupEveryValueType was never set and is expected to read back as Unknown.
			Assert.Equal(TimeInterval.Unknown, info.RunCleanupEveryValueType);
			// The default reporting connection must carry the same password as the statistics
			// settings.
			Assert.Equal("db-secret", store.GetReportingConnectionInfos(false)[0].DataPassword);
		}

		[Fact]
		public void NewStatisticsDatabaseIsTheDefault()
		{
			UseEmptyStore();
			IReportingConfigurationStore store = Reporting();
			// A new settings object is saved; the following asserts expect it to become the one
			// returned and to add a second reporting connection.
			StatisticDbInfo info = new StatisticDbInfo();
			info.DataHost = "(local)";
			info.StoreName = "Other.mdb";
			info.UseCurrentCredentials = true;
			info.PurgeDataOlderThanValueType = TimeInterval.Unknown;
			info.RunCleanupEveryValueType = TimeInterval.Unknown;
			store.SaveStatisticDBInfo(info);

			Assert.Equal("Other.mdb", store.GetStatisticDbInfo().StoreName);
			// The original connection is kept alongside the new one.
			Assert.Equal(2, store.GetReportingConnectionInfos(false).Count);
		}

		[Fact]
		public void DefaultCollectorCredentialsSavedAndReadBack()
		{
			Save(Enterprise(), Discovered("web01", 80, VSGuid));
			IReportingConfigurationStore store = Reporting();
			store.SetDefaultCredentialsForCollector(@"CORP\collector", "Default1");

			string user, password;
			store.GetDefaultCredentialsForCollectors(out user, out password);
			Assert.Equal(@"CORP\collector", user);
			Assert.Equal("Default1", password);

			GatheringJob job = NewJob(store, "Weekly");
			// With the default account in use, the stored job is expected to report the collector
			// default's user name.
			job.UseDefaultCollectorAccount = true;
			store.Save(job);
			Assert.Equal(@"CORP\collector", store.LoadAllJobs()[0].CollectorAccountUserName);
		}

		[Fact]
		public void ReportManagerTurnsStatisticsRowsIntoXml()
		{
			UseEmptyStore();
			IReportingConfigurationStore store = Reporting();
			// A separate, uniquely named copy of the statistics database, so rows inserted here
			// stay apart from the configuration file.
			string statistics = Path.Combine(Path.GetTempPath(), "store-tests-" + Guid.NewGuid().ToString("N") + ".mdb");
			File.Copy(Path.Combine(Bin, "Statistics.mdb"), statistics, true);
			StatisticDbInfo info = store.GetStatisticDbInfo();
			info.StoreName = statistics;
			// Pointing the statistics settings at the copy is how ReportManager gets its path,
			// through the reporting connection info.
			store.SaveStatisticDBInfo(info);
			string collectionA = "10000000-0000-0000-0000-00000000000a", collectionB = "20000000-0000-0000-0000-00000000000b";
			// BinaryGUID=False makes SQLite store GUID parameters as text instead of blobs.
			using (SqliteConnection db = new SqliteConnection("Data Source=" + statistics + ";BinaryGUID=False"))
			{
				db.Open();
				SqliteCommand insert = new SqliteCommand("INSERT INTO VirtualServers (VSID, VSName, VsURL, Uptime, FreeUsedSpace) VALUES (@v, 'Portal', 'http://web01', '99%', '120/80')", db);
				insert.Parameters.AddWithValue("@v", new Guid(VSGuid));
				insert.ExecuteNonQuery();
				// Collection B is inserted before A, and A gets two sites. The report is expected
				// to sort by URL and group sites by collection.
				foreach (string[] site in new string[][] { new string[] { collectionB, "/sites/b", "Team" }, new string[] { collectionA, "/sites/a", "Home" }, new string[] { collectionA, "/sites/a", "News" } })
				{
					insert = new SqliteCommand("INSERT INTO Sites (VSID, SiteID, SiteCollection, Site, Author, HitCount) VALUES (@v, @c, @u, @s, 'admin', 7)", db);
					insert.Parameters.AddWithValue("@v", new Guid(VSGuid));
					insert.Parameters.AddWithValue("@c", new Guid(site[0]));
					insert.Parameters.AddWithValue("@u", site[1]);
					insert.Parameters.AddWithValue("@s", site[2]);
					insert.ExecuteNonQuery();
				}
			}
			ReportManager reports = new ReportManager(store.GetReportingConnectionInfos(false)[0].StoreName);
			// ReportManager is given the ID wrapped in braces, while the overview XML is expected
			// to carry it without them.
			string vsid = "{" + VSGuid + "}";

			string overview = reports.GetXMLForOverviewReport("Overview", vsid, false);
			Assert.Contains("<value selected=\"True\" id=\"" + VSGuid + "\">Portal</value>", overview);
			Assert.Contains("http://web01", overview);
			Assert.Contains("99%", overview);
			// "120" is the first part of the FreeUsedSpace value "120/80".
			Assert.Contains("120", overview);
			Assert.Equal("Portal", reports.GetSelectedServerName(vsid));

			string details = reports.GetXMLForDetailsReport("Details", vsid, true);
			// With true passed as the third argument, the details XML is expected to have no
			// filters element.
			Assert.DoesNotContain("<filters>", details);
			int a = details.IndexOf("<url>/sites/a</url>"), b = details.IndexOf("<url>/sites/b</url>");
			Assert.True(a > 0 && b > a);
			// Home and News must both fall between the /sites/a and /sites/b entries, that is,
			// inside collection A.
			Assert.True(details.IndexOf("<name>Home</name>") > a && details.IndexOf("<name>News</name>") < b);
			// Exactly two sites elements are expected, one per collection, so the two sites of A
			// share one group.
			Assert.Equal(2, details.Split(new string[] { "<sites>" }, StringSplitOptions.None).Length - 1);
		}
	}
}
