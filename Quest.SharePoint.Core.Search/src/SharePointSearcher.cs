/*
 * Finds SharePoint web servers among a list of host names, installs a companion web service on
 * each one it finds, and collects the sites that service reports. Search or IsSharePointHHPresent
 * runs, under network impersonation when explicit credentials were given, a loop that takes hosts
 * from the head of the shared pending list. For each host and port, PingSharePoint looks for the
 * MicrosoftSharePointTeamServices response header. On a hit, the provider files are copied over an
 * administrative share, and the provider is asked for virtual servers and for farm peers, which
 * join the pending list. Per-host failures go into a static table and become failed results once
 * the host's ports are done.
 */
using System;
using System.Web.Services.Protocols;
using System.Net;
using Quest.SharePoint.Core.Browser;
using System.Threading;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.DirectoryServices;
using Microsoft.Win32;

using Quest.SharePoint.Core.Search;
using Quest.PinaColada.Utils;

/// This class silently searches for SharePoint host on the network
namespace Quest.SharePoint.Core.Search
{
	/// <summary>
	/// Searches for sharepoint
	/// </summary>
	public sealed class SharePointSearcher
	{
		#region Private Consts




		/// <summary>
		/// Shared by every instance. LogInfo and LogErrorInfo return without logging when it is
		/// null.
		/// </summary>
		private static readonly ILogger s_Logger = Quest.PinaColada.Utils.Logger.Instances("Quest.SharePoint.Core.Search");

        /// <summary>
        /// PingSharePoint tries this prefix first and switches to PROTOCOL_HTTPS only after a
        /// timeout.
        /// </summary>
        private static readonly string DEFAULT_PROTOCOL = "http://";
        private static readonly string PROTOCOL_HTTPS = "https://";

        /// <summary>
        /// Appended to the probe URL. Only the response header decides whether SharePoint is
        /// present, never the body.
        /// </summary>
        private static readonly string VIRTUAL_PATH = "/_vti_bin/owssvr.dll?Cmd=GetProjSchema";


		private static readonly string URL_FORMAT = "{0}{1}";
        private static readonly string URL_FORMAT2 = "{0}{1}:{2}";


        /// <summary>
        /// Subfolder of SystemHelper.ConsoleInstallPath that holds QsSPProvider.asmx and
        /// QsSPProvider.dll, the files copied to each host.
        /// </summary>
        private static readonly string PROXY_WEB_SERVICE_DISTRIB_FOLDER = "Packages";

		/// <summary>
		/// Same numeric value as RegistryHive.LocalMachine. It is above int.MaxValue, so the cast
		/// to the enum needs unchecked.
		/// </summary>
		private const uint HKEY_LOCAL_MACHINE = 0x80000002;
		/// <summary>
		/// Key whose "Location" value gives the install root on the remote host;
		/// GetSPWebServicesPathOnRemoteHost appends ISAPI to it.
		/// </summary>
		private static readonly string SP_WEB_SERVICES_KEY = @"SOFTWARE\Microsoft\Shared Tools\Web Server Extensions\6.0";

		#endregion

        #region Events


        /// <summary>
        /// Backing delegates for the public events below, which only add or remove handlers. Every
        /// On... method checks for null before raising.
        /// </summary>
        private event HasFoundSPEventHandler m_SharePointFound;
        private event HostProcessedEventHandler m_HostProcessed;
        private event HostCountEventHandler m_HostCount;
        public event HostProcessedEventHandler HostProcessed
        {
            add
            {
                this.m_HostProcessed += value;
            }
            remove
            {
                this.m_HostProcessed -= value;
            }
        }
        public event HostCountEventHandler HostCount
        {
            add
            {
                this.m_HostCount += value;
            }
            remove
            {
                this.m_HostCount -= value;
            }
        }
        public event HasFoundSPEventHandler SharePointFound
        {
            add
            {
                this.m_SharePointFound += value;
            }
            remove
            {
                this.m_SharePointFound -= value;
            }
        }
        private event HasErrorSPEventHandler m_SharePointError;
        public event HasErrorSPEventHandler SharePointError
        {
            add
            {
                this.m_SharePointError += value;
            }
            remove
            {
                this.m_SharePointError -= value;
            }
        }

        #endregion

        #region Private Members
        /// <summary>
        /// Null means the search never stops early. Once it is set, CheckForStop polls it between
        /// steps.
        /// </summary>
        private ManualResetEvent m_StopEvent;
        /// <summary>
        /// Used by the ping and by SPExplorer. The second constructor always stores a
        /// NetworkCredential here, which Search relies on when it casts.
        /// </summary>
        private ICredentials m_Cred;
        /// <summary>
        /// Raw user and password. An empty user makes the provider calls and failed results use the
        /// current process credentials.
        /// </summary>
        private string m_sUser;
        private string m_sPwd;
        /// <summary>
        /// Set to true only by the first constructor and left false by the second. It chooses
        /// impersonation in Search and IsSharePointHHPresent.
        /// </summary>
        private bool m_UseCurrentCredentilas;
		
		/// <summary>
		/// Every host already claimed by InternalSearchHost; it is never cleared. It stops farm
		/// discovery from queueing a host again and stops a host from being processed twice.
		/// </summary>
		private System.Collections.ArrayList m_ProcessedHosts = new System.Collections.ArrayList();


        #endregion

        #region Public Members
        /// <summary>
        /// Static, so setting NeedToThrowSPNotFoundException on one searcher changes
        /// PingSharePoint's behaviour for every instance.
        /// </summary>
        private static bool m_NeedToThrowSPNotFoundException = false;
		/// <summary>
		/// The caller's own ArrayList, not a copy. Its entries are uppercased in place, and it
		/// shrinks and grows while the search runs.
		/// </summary>
		private System.Collections.ArrayList m_Hosts;
		/// <summary>
		/// Maps an uppercased host to its last exception, or to null after a successful listing. It
		/// is static because the static PingSharePoint writes to it too.
		/// </summary>
		private static System.Collections.Hashtable m_FaildServers;
		public IntPtr HwndOwner;

		/// <summary>
		/// The caller's collection; the search appends results to it under its SyncRoot.
		/// </summary>
		private SPSearchResults m_SearchResults;

        #endregion

        #region Constructors
		/// <param name="hosts">host names</param>
		/// <param name="searchResults">the search results will be returned via this paramter</param>
		public SharePointSearcher(System.Collections.ArrayList hosts, SPSearchResults searchResults)
		{
            m_SearchResults = searchResults;
            m_Hosts = hosts;
            // Uppercasing in place keeps Contains and Remove consistent with the uppercased farm
            // server names added later.
            for (int i = 0; i < m_Hosts.Count; i++)
                m_Hosts[i] = ((string)m_Hosts[i]).ToUpper();
            
            m_Cred = CredentialCache.DefaultCredentials;
            m_UseCurrentCredentilas = true;
            // The failure table is static and shared by all instances. It is replaced for each new
            // searcher, not by each Search call: several workers search with one searcher at once.
            m_FaildServers = new Hashtable();

            LogInfo(GetString("INFO_SPSEARCHER_CONSTRUCTOR", ""));

            m_sUser = string.Empty;
            m_sPwd = string.Empty;
        }

        public SharePointSearcher(System.Collections.ArrayList hosts, SPSearchResults searchResults, string sUser, string sPwd)
        {
            m_SearchResults = searchResults;
            LogInfo(String.Format(Language.GetString("INFO_SPSEARCHER_CONSTRUCTOR2"), "", sUser));

            m_Hosts = hosts;
            for (int i = 0; i < m_Hosts.Count; i++)
                m_Hosts[i] = ((string)m_Hosts[i]).ToUpper();

            m_sUser = sUser;
            m_sPwd = sPwd;
            m_FaildServers = new Hashtable();

            // Splits on either '\' or '@'. Which piece is the user and which the domain depends
            // only on whether a backslash is present.
            string[] domains = sUser.Split("\\@".ToCharArray());
            string user;
            string domain = string.Empty;
            if (sUser.IndexOf("\\") > -1)
                user = domains[1];
            else
                user = domains[0];

            if (sUser.IndexOf("\\") > -1)
                domain = domains[0];
            else if (domains.Length > 1)
                domain = domains[1];
            m_Cred = new NetworkCredential(user, sPwd, domain);
        }
        #endregion

        #region internal default public properties

        /// <summary>
        /// Reads and writes a static field, so the value is shared by all searchers.
        /// </summary>
        public bool NeedToThrowSPNotFoundException
        {
            get { return m_NeedToThrowSPNotFoundException; }
            set { m_NeedToThrowSPNotFoundException = value; }
        }



        public ManualResetEvent StopEvent
        {
            get { return m_StopEvent; }
            set { m_StopEvent = value; }
        }


        #endregion

        #region Private Methods
        /// <summary>
        /// Returns true once the stop event is signaled. While it is unset, WaitOne blocks for the
        /// full 100 ms, so each checkpoint in a search adds up to 100 ms.
        /// </summary>
        private bool CheckForStop()
        {
                if (m_StopEvent != null)
                    if (m_StopEvent.WaitOne(100, false))
                return true;
            return false;
        }
        /// <summary>
        /// Handles one host. It claims the host, then tries each port in turn: ping, a one-time
        /// install of the provider, listing the sites, then the farm query. The loop breaks after
        /// the first port where all of these succeed, and a failing step moves on to the next port.
        /// </summary>
        private void InternalSearchHost(string host, string hostname, int[] ports)
        {
            bool bScriptInstalled = false;
            bool mustUseSSL = false;

			// Removing the host from the pending list and recording it as processed happen under
			// nested locks, taken in the same order as in the farm step. A second worker that
			// reaches an already processed host returns here.
			lock(m_Hosts.SyncRoot)
			{
				m_Hosts.Remove(host);
				lock(m_ProcessedHosts.SyncRoot)
				{
					if (m_ProcessedHosts.Contains(host))
						return;

					m_ProcessedHosts.Add(host);
				}
			}
			

			if (CheckForStop())
                    return;

            {
                // Raised once for each claimed host, before any port is probed, including hosts
                // that then turn out to have no SharePoint.
                OnHostProcessed(new HostEventArgs(host));
                foreach (int port in ports)
                {
                    if (CheckForStop())
                       return ;
                    LogInfo(String.Format(Language.GetString("INFO_SPSEARCHER_SEARCH_SP_START"),host, port));

                    // When a hostname is supplied, it is the address that is contacted, while host
                    // stays the key for the failure table and the results.
                    string strHost = (hostname == string.Empty || hostname == null) ? host : hostname;

                    if (PingSharePoint(strHost, port, m_Cred, out mustUseSSL))
                    {
                        if (CheckForStop())
                            return  ;
                        LogInfo(String.Format(Language.GetString("INFO_SPSEARCHER_PING_SP"), host, port.ToString()));
                        // only installing QS provider for conformance
                        // since sharepoints only install QSProvider service when first installing
                        try
                        {
                            // The copy is attempted only once per host, even when several ports
                            // answer the ping.
                            if (bScriptInstalled == false)
                            {
                                LogInfo(GetString("INFO_SPSEARCHER_INSTALLING_QSPROVIDER_START"));

                                InstallQsSPProviderService(host);
                                bScriptInstalled = true;

                                LogInfo(GetString("INFO_SPSEARCHER_INSTALLING_QSPROVIDER_END"));
                            }
                        }
                        catch (SearcherStopException ex)
                        {
                            // Stop exceptions are rethrown so they escape both the port loop and
                            // InternalSearch. Every other failure is stored against the host and
                            // the next port is tried.
                            throw ex;
                        }
                        catch (Exception ex)
                        {
                            LogErrorInfo(ex, SeverityEnum.VERBOSE);
                            lock (m_FaildServers.SyncRoot)
                            {
                                m_FaildServers[host.ToUpper()] = ex;
                            }
                            continue;
                        }

                        string serviceUrl = string.Format("{2}{0}:{1}/_vti_bin/QsSPProvider.asmx", 
                            strHost,
                            port,
                            mustUseSSL ? PROTOCOL_HTTPS : DEFAULT_PROTOCOL);
                        LogInfo(String.Format(GetString("INFO_SPSEARCHER_ADDSHAREPOINTS__START"), serviceUrl));
                        QsSPProvider qsSPProvider = new QsSPProvider(serviceUrl);
                        string[] strSplit;
                        if (CheckForStop())
                            return;

                        // caring about "null" user names
                        if (m_sUser == string.Empty)
                            qsSPProvider.Credentials = CredentialCache.DefaultCredentials;
                        else
                        {
                            // Splits only on a backslash, unlike the constructor. A "user@domain"
                            // name is therefore passed whole as the user name, with no domain.
                            strSplit = m_sUser.Split('\\');
                            if (strSplit.Length == 2)
                                qsSPProvider.Credentials = new NetworkCredential(strSplit[1], m_sPwd, strSplit[0]);
                            else
                                qsSPProvider.Credentials = new NetworkCredential(m_sUser, m_sPwd);
                        }
                        try
                        {
                            // Clearing the entry to null after a successful listing means the
                            // end-of-host check adds no failed result for it, even if an earlier
                            // port had failed.
                            AddAvailableSharePointsOnHost(qsSPProvider, host, port);
                            lock (m_FaildServers.SyncRoot)
                            {
                                m_FaildServers[host.ToUpper()] = null;
                            }
                        }
                        catch (SearcherStopException ex)
                        {
                            throw ex;
                        }
                        catch (Exception ex)
                        {
                            LogErrorInfo(ex, SeverityEnum.VERBOSE);
                            lock (m_FaildServers.SyncRoot)
                            {
                                m_FaildServers[host.ToUpper()] = ex;
                            }
                            continue;
                        }


                        //
                        // Scan for servers in same farm 
                        //
                        try
                        {

                            // Farm peers are queued uppercased, unless they are already pending or
                            // processed. The while loop in InternalSearch picks them up after the
                            // current host.
                            string[] servers = qsSPProvider.GetWebServersInFarm();
                            lock (m_Hosts.SyncRoot)
                            {
                                foreach (string server in servers)
                                {
                                    string upperServer = server.ToUpper();
                                    if (!m_Hosts.Contains(upperServer))
                                        if (!m_ProcessedHosts.Contains(upperServer))
                                            m_Hosts.Add(upperServer);
                                }


                            }
                            // Ends the port loop once the farm query has succeeded, so the
                            // remaining ports are not probed.
                            break;
                        }
                        catch (SearcherStopException ex)
                        {
                            throw ex;
                        }
                        catch (Exception ex)
                        {
                            LogErrorInfo(ex, SeverityEnum.MEDIUM);
                            lock (m_FaildServers.SyncRoot)
                            {
                                m_FaildServers[host.ToUpper()] = ex;
                            }
                            continue;
                        }
                    }
                    else
                    {
                        // When the ping fails and a separate hostname was probed, any failure
                        // recorded under that hostname is copied to the host's own key, so it is
                        // reported in the check below.
                        lock (m_FaildServers.SyncRoot)
                        {
                            if (hostname != null)
                                if (m_FaildServers[hostname.ToUpper()] != null)
                                {
                                    m_FaildServers[host.ToUpper()] = m_FaildServers[hostname.ToUpper()];
                                    continue;
                                }
                        }
                    }




                }
               
                // Runs after the port loop finishes or breaks. A non-null entry turns into a
                // SharePointError event plus a failed result with port 0. A host that simply did
                // not answer, with nothing recorded, yields no result.
                lock (m_FaildServers.SyncRoot)
                {
                    if (m_FaildServers[host.ToUpper()] != null)
                    {
                        Exception ex = (Exception)m_FaildServers[host.ToUpper()];
                        SPSearchResult result = this.MakeSearchResult(host, 0, false, ex.Message);
                        this.OnSharePointError(new SharePointErrorEventArgs(ex));
                        lock (m_SearchResults.SyncRoot)
                        {
                            m_SearchResults.Add(result);
                        }
                    }
                }

            }
            
        }


		/// <summary>
		/// The head of the pending list, or null when it is empty. It is read under the lock,
		/// because the other workers remove hosts from the same list.
		/// </summary>
		private string NextHost()
		{
			lock(m_Hosts.SyncRoot)
			{
				// Only reads the head. InternalSearchHost removes it, even when it returns early
				// for an already processed host, which is what lets the while loops advance.
				return m_Hosts.Count != 0 ? m_Hosts[0].ToString() : null;
			}
		}


        /// <summary>
        /// Search SPWeb sites on particular port(s) on hosts
        /// </summary>
        /// <param name="hosts"></param>
        /// <param name="ports"></param>
        private void InternalSearch(System.Collections.ArrayList hosts, int[] ports)
        {
            LogInfo(String.Format(GetString("INFO_SPSEARCHER_SEARCH_END"), m_SearchResults.Count));
            try
            {
				// hosts is the same list as m_Hosts. InternalSearchHost removes the head and may
				// append farm servers, so the head is read again under the lock on each pass.
				string host;
				while((host = NextHost()) != null)
                {
					LogInfo(host);
					// Passing null as hostname makes each host be probed by its own name.
					InternalSearchHost(host, null, ports);
                }
            }
            catch (SearcherStopException ex)
            {
                LogErrorInfo(ex, SeverityEnum.INFORM);
                throw ex;
            }
            catch (Exception ex)
            {
                // Other exceptions are logged and rethrown, so the first unexpected failure ends
                // the whole search.
                LogErrorInfo(ex, SeverityEnum.INFORM);
                throw ex;
            }
            LogInfo(String.Format(GetString("INFO_SPSEARCHER_SEARCH_END"), m_SearchResults.Count));
        }

        /// <summary>
        /// Search SPWeb sites on particular port(s) on hosts
        /// </summary>
        /// <param name="hosts"></param>
        /// <param name="ports"></param>
        private void InternalSearch(System.Collections.ArrayList hosts, string hostname, int[] ports)
        {
            try
            {
				string host;
				// Every pending host is probed at the same hostname. Only stop exceptions are
				// logged here, and any other exception propagates unlogged.
				while((host = NextHost()) != null)
                {
					InternalSearchHost(host, hostname, ports);
                }
            }
            catch (SearcherStopException ex)
            {
                LogErrorInfo(ex, SeverityEnum.INFORM);
                throw ex;
            }
            LogInfo(String.Format(GetString("INFO_SPSEARCHER_SEARCH_END"), m_SearchResults.Count));
        }
        /// <summary>
        /// Search SPWeb sites on particular port(s) on hosts
        /// </summary>
        /// <param name="ports"></param>
        public void Search(int[] ports)
        {
            LogInfo(GetString("INFO_SPSEARCHER_SEARCH_START"));

            if (ports == null)
                throw new ArgumentNullException();

            // Explicit credentials are applied by impersonating for the whole loop. The
            // impersonation ends when the using block disposes the Impersonator, even if the
            // search throws.
            if (m_UseCurrentCredentilas == false)
            {
                using (Impersonator impersonator = new Impersonator())
                {
                    impersonator.NetworkImpersonate(((NetworkCredential)m_Cred).Domain, ((NetworkCredential)m_Cred).UserName, ((NetworkCredential)m_Cred).Password);
					InternalSearch(this.m_Hosts, ports);
                }
            }
            else
			{
				InternalSearch(this.m_Hosts, ports);
			}


        }

        /// <summary>
        /// Resets the static failure table, reports the pending count through HostCount, runs the
        /// search, and returns the same results object that was passed to the constructor.
        /// </summary>
        public SPSearchResults IsSharePointHHPresent(string hostname, int[] ports)
        {
            LogInfo(String.Format(GetString("INFO_SPSEARCHER_LOOKUP_SP_START"), hostname));
            m_FaildServers = new Hashtable();
            OnHostCount(m_Hosts.Count);
            if (m_UseCurrentCredentilas == false)
            {
                using (Impersonator impersonator = new Impersonator())
                {
                    impersonator.NetworkImpersonate(((NetworkCredential)m_Cred).Domain, ((NetworkCredential)m_Cred).UserName, ((NetworkCredential)m_Cred).Password);
					InternalSearch(this.m_Hosts, hostname, ports);
                }
            }
            else
                InternalSearch(this.m_Hosts, hostname, ports);

            LogInfo(String.Format(GetString("INFO_SPSEARCHER_LOOKUP_SP_END"), hostname));
            return this.m_SearchResults;
        }


        /// <summary>
        /// Exceptions from the provider calls propagate to InternalSearchHost, which records them
        /// as the host's failure.
        /// </summary>
        private void AddAvailableSharePointsOnHost(QsSPProvider qsSPProvider, string host, int port)
        {
            if (CheckForStop())
                return;

            LogInfo(string.Format("qsSPProvider.GetAvailableSharePoints() {0}:{1}", host, port));
            Servers availableServers = qsSPProvider.GetAvailableSharePoints();
            LogInfo(string.Format("qsSPProvider.GetAvailableSharePoints() end"));

            LogInfo(string.Format(GetString("INFO_SPSEARCHER_SP__FOUND"), availableServers.Count.ToString()));

            foreach (SPServerInfo serverInfo in availableServers)
            {
                // Host and virtual server name are combined, so "SRV01" and "Default Web Site"
                // give "SRV01.Default Web Site" as both the alias and the name. This keeps servers
                // with equal names apart across hosts.
                serverInfo.Alias = string.Format("{0}.{1}", host, serverInfo.SPVirtualServer.Name);
                serverInfo.SPVirtualServer.Name = string.Format("{0}.{1}", host, serverInfo.SPVirtualServer.Name);
                // One provider call is made for each server in the list, not one per host.
                serverInfo.Domain = qsSPProvider.GetDomain();
                serverInfo.ServerName = host;
                if (CheckForStop())
                    return;

                OnSharePointFound(new SharePointFoundEventArgs(serverInfo));
                SPSearchResult result = MakeSearchResult(serverInfo, true, string.Empty);
                if (result != null)
                {
                    lock (m_SearchResults.SyncRoot)
                    {
                        m_SearchResults.Add(result);
                    }
                }
            }

            LogInfo(GetString("INFO_SPSEARCHER_ADDSHAREPOINTS__END"));
        }


        private string GetSPWebServicesPathOnRemoteHost(string host)
        {
            string currentDirectory = null;
            // Reads HKLM on the remote machine over the network, so this needs access rights on
            // that host.
            RegistryKey rKey = RegistryKey.OpenRemoteBaseKey(unchecked((RegistryHive)HKEY_LOCAL_MACHINE), host).OpenSubKey(SP_WEB_SERVICES_KEY);
            try
            {
                // For example, a Location of "C:\Program Files\X\60" gives "C:\Program
                // Files\X\60\ISAPI". Any failure while reading yields null.
                string actualLocation = rKey.GetValue("Location").ToString();
                currentDirectory = Path.Combine(actualLocation, "ISAPI");
            }
            catch 
            {
                currentDirectory = null; 
            }
            rKey.Close();
            return currentDirectory;
        }

        /// <summary>
        /// Installs Query Service
        /// </summary>
        /// <param name="host"></param>
        private void InstallQsSPProviderService(string host)
        {
            // Copies the .asmx into the remote ISAPI folder and the .dll into its BIN subfolder,
            // overwriting both. A failed copy is rethrown only when the destination file does not
            // exist.
            string packageFolder = Path.Combine(SystemHelper.ConsoleInstallPath, PROXY_WEB_SERVICE_DISTRIB_FOLDER);

            string remoteISAPIFolder = null;
            remoteISAPIFolder = GetSPWebServicesPathOnRemoteHost(host);

            
            // A null folder makes pathRoot null, so the Split below throws, and InternalSearchHost
            // records that exception as the host's failure.
            string pathRoot = Path.GetPathRoot(remoteISAPIFolder);

            // Maps the local path to the administrative share. With host "SRV01" and root "C:\",
            // the share is "\\SRV01\C$\", and "C:\...\ISAPI" becomes "\\SRV01\C$\...\ISAPI".
            string remoteISAPINetworkFolder = string.Format(@"\\{0}\{1}$\",host, pathRoot.Split(':')[0]);
            remoteISAPINetworkFolder = remoteISAPIFolder.Replace(pathRoot, remoteISAPINetworkFolder);

			LogInfo(String.Format(GetString("INFO_SPSEARCHER_GET_QSSPPROVIDER_INSTALL_INFO"), packageFolder, remoteISAPINetworkFolder));

            FileInfo fromFile = new FileInfo(Path.Combine(packageFolder, @"QsSPProvider.asmx"));
            string destPath = Path.Combine(remoteISAPINetworkFolder, @"QsSPProvider.asmx");
            try
            {
                fromFile.CopyTo(destPath, true);
            }
            catch (Exception ex)
            {
                FileInfo destFile = new FileInfo(destPath);
				if(!destFile.Exists)
					throw ex;
                //ignored in case this file is placed already and is locked by IIS
            }
            fromFile = new FileInfo(Path.Combine(packageFolder, @"QsSPProvider.dll"));
            remoteISAPINetworkFolder = Path.Combine(remoteISAPINetworkFolder, "BIN");
            string destBinPath = Path.Combine(remoteISAPINetworkFolder, "QsSPProvider.dll");
            try
            {
                fromFile.CopyTo(destBinPath, true);
            }
            catch (Exception ex)
            {
                FileInfo destFile = new FileInfo(destBinPath);
                if(!destFile.Exists)
					throw ex;
                //ignored in case this file is placed already and is locked by IIS
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Discards the SSL flag and uses the instance's credentials.
        /// </summary>
        public bool PingSharePoint(string host, int port)
        {
            bool bDummy = false;
            return PingSharePoint(host, port, m_Cred, out bDummy);
        }

        public bool PingSharePoint(string host, int port, out bool mustUseSSL)
        {
            return PingSharePoint(host,port, m_Cred,out mustUseSSL);
        }

        /// <summary>
        /// Returns true when the probe response carries the MicrosoftSharePointTeamServices header.
        /// Only a timeout triggers the HTTPS retry, and mustUseSSL is set to true as soon as that
        /// retry completes without an exception.
        /// </summary>
        public static bool PingSharePoint(string host, int port, ICredentials cred, out bool mustUseSSL)
        {
            if (host == null || cred == null)
                throw new ArgumentNullException();
			bool result = false;
            bool mustUseSSLConnection = false;
            mustUseSSL = false;
            string serviceUrl = string.Format(URL_FORMAT2, DEFAULT_PROTOCOL, host, port) + VIRTUAL_PATH;
            HttpWebResponse response = null;
            try 
            {
                try
                {
                    // Error statuses such as 401 make GetResponse throw a WebException that still
                    // has a Response, so the header checks below also work for refused requests.
                    result = PingSPInternal(host, serviceUrl, cred, out response);
                    mustUseSSLConnection = result;
                }
                catch (WebException webEx)
                {
                    if (webEx.Status == WebExceptionStatus.Timeout)
                    {
                        serviceUrl = string.Format(URL_FORMAT2, PROTOCOL_HTTPS, host, port) + VIRTUAL_PATH;
                        try 
                        {
                            result = PingSPInternal(host, serviceUrl, cred, out response);
                            mustUseSSLConnection = result;
                            mustUseSSL = true;
                        }
                        catch (WebException webEx1)
                        {
                            LogErrorInfo(webEx, SeverityEnum.MEDIUM);
                            ServicePointManager.CertificatePolicy = null;
                            result = false;
                            if (webEx1.Response != null)
                            {
                                string header = webEx1.Response.Headers["MicrosoftSharePointTeamServices"];
                                if (header != null && header.Length > 0)
                                {
                                    if (m_FaildServers != null)
                                    {
                                        LogErrorInfo(webEx1, SeverityEnum.MEDIUM);
                                        m_FaildServers[host.ToUpper()] = webEx1;
                                    }
                                }
                            }
                        }
                    }
                    else
                    if (webEx.Response != null)
                    {
                        result = false;
                        System.Net.HttpWebResponse hwResp = (System.Net.HttpWebResponse)webEx.Response;
                        HttpStatusCode status = hwResp.StatusCode;
                        string header = webEx.Response.Headers["MicrosoftSharePointTeamServices"];
                        // An error response that carries the header is a SharePoint server that
                        // rejected the request. It is recorded as the host's failure, and result
                        // stays false.
                        if (header != null && header.Length > 0)
                        {
                            if (m_FaildServers != null)
                            {
                                LogErrorInfo(webEx, SeverityEnum.MEDIUM);
                                m_FaildServers[host.ToUpper()] = webEx;
                            }
                            else
                                throw webEx;
                        }
                        else
                        {
                            // With the flag set, a server that answered without the header is
                            // recorded as failed, yet true is returned, so InternalSearchHost goes
                            // on to install and query it.
                            if (m_NeedToThrowSPNotFoundException)
                            {
                                m_FaildServers[host.ToUpper()] = webEx;
                                LogErrorInfo(webEx, SeverityEnum.MEDIUM);
                                result = true;
                            }
                        }
                    }
                    else
                    {
                        // No response at all, for example when the name cannot be resolved or the
                        // connection is refused. It is recorded only when the flag is set, and the
                        // result is false in both cases.
                        if (m_NeedToThrowSPNotFoundException)
                        {
                            lock (m_FaildServers.SyncRoot)
                                m_FaildServers[host.ToUpper()] = webEx;
                            LogErrorInfo(webEx, SeverityEnum.MEDIUM);
                            result = false;
                        }
                        else
                        result = false;
                    }
                }
               
                catch (Exception ex) 
                {
                    LogErrorInfo(ex, SeverityEnum.MEDIUM);
                    result = false;
                }
            }
            catch (Exception ex) 
            {
                LogErrorInfo(ex, SeverityEnum.MEDIUM);
                result = false;
            }
            finally
            {
                if (response != null)
                    response.Close();
            }
            // mustUseSSLConnection only mirrors result and is used for nothing but this log line.
            LogInfo(String.Format(Language.GetString("INFO_SPSEARCHER_ISSPPRESENT_END"),host,port, mustUseSSLConnection));
            return result;
        }
       
		/// <summary>
		/// Fills the credential fields: the flag alone for current credentials, otherwise the user
		/// and password. The Url is always plain http with the server's port, whatever protocol the
		/// ping used.
		/// </summary>
		private SPSearchResult MakeSearchResult(SPServerInfo spServerInfo, bool isSuccess, string desc)
		{
			LogInfo(GetString("INFO_SPSEARCHER_MAKERESULT_START"));

            if (m_UseCurrentCredentilas)
			spServerInfo.DataServerUseCurrentCredentials = true;
            else
            {
				spServerInfo.DataServerUserName = m_sUser;
				spServerInfo.DataServerUserPsw = m_sPwd;
			}

			spServerInfo.Alias = spServerInfo.SPVirtualServer.Name;


			SPSearchResult result = new SPSearchResult();
			result.IsSuccess = isSuccess;

			spServerInfo.Url= string.Format("http://{0}:{1}", spServerInfo.ServerName, spServerInfo.Port);

			result.SPServerInfo = spServerInfo;

			result.ResultDescription = desc;

			LogInfo(GetString("INFO_SPSEARCHER_MAKERESULT_END"));
			return result;
		}
		private SPSearchResult MakeSearchResult(string host, int port,bool bSuccess,string sDesc)
		{
			LogInfo(GetString("INFO_SPSEARCHER_MAKERESULT_START"));
            SPServerInfo spServerInfo=new SPServerInfo();
			spServerInfo.ServerName=host;
            spServerInfo.DataServerUseCurrentCredentials=m_UseCurrentCredentilas;
            spServerInfo.Port=port;
            spServerInfo.DataServerUserName=m_sUser;
            spServerInfo.DataServerUserPsw=m_sPwd;
            // Overrides the assignment a few lines above, so the stored flag depends on whether a
            // user name was given, not on which constructor was used.
            spServerInfo.DataServerUseCurrentCredentials=m_sUser.Length==0;
            spServerInfo.Url = string.Format(URL_FORMAT, (port != 443) ? DEFAULT_PROTOCOL : PROTOCOL_HTTPS, host);
            if (bSuccess)
            {
                // On success, SPExplorer connects to the URL with the searcher's credentials to
                // load the top-level sites and the virtual server.
                SPExplorer spe = new SPExplorer(spServerInfo.Url, m_Cred);
                spServerInfo.TopLevelSites=spe.TopLevelSites;
                spServerInfo.SPVirtualServer = spe.VirtualServer;
				spServerInfo.Alias = spe.VirtualServer.Name;
            }
            else
            {
                spServerInfo.SPVirtualServer = new SPVirtualServerInfo();
                // The placeholder virtual server with ID "failed" gives a consumer a non-null
                // SPVirtualServer to test on failed results.
                spServerInfo.SPVirtualServer.ID = @"failed";
            }

            SPSearchResult result = new SPSearchResult();
            result.SPServerInfo=spServerInfo;
            result.IsSuccess=bSuccess;
            result.ResultDescription=sDesc;
            LogInfo(GetString("INFO_SPSEARCHER_MAKERESULT_END"));
			return result;
        }

        /// <summary>
        /// All three raisers call handlers synchronously on the thread running the search, so a
        /// slow handler delays the scan.
        /// </summary>
        private void OnHostProcessed(HostEventArgs e)
        {
            if (m_HostProcessed != null)
                m_HostProcessed(this, e);
        }

        private void OnSharePointFound(SharePointFoundEventArgs e)
        {
            if (m_SharePointFound != null)
                m_SharePointFound(this, e);
        }

        private void OnSharePointError(SharePointErrorEventArgs e)
        {
            if (m_SharePointError != null)
                m_SharePointError(this, e);
        }

        #endregion

        #region static methods to reduce code

        /// <summary>
        /// All info messages are logged at MEDIUM severity.
        /// </summary>
        private static void LogInfo(string sText)
        {
            if (s_Logger == null) return;
            s_Logger.LogInfo(sText, SeverityEnum.MEDIUM);
        }
        private static void LogErrorInfo(Exception ex, SeverityEnum sev)
        {
            if (s_Logger == null) return;
            s_Logger.LogError(ex, sev, true);
        }
        private static string GetString(string sID)
        {
            return Language.GetString(sID);
        }
        /// <summary>
        /// Looks up a localized format string and fills it with args.
        /// </summary>
        public static string GetString(string formatVal, params object[] args)
        {
            return string.Format(Language.GetString(formatVal), args);
        }

        #endregion

        #region SharePointSearcher event handlers
        private void m_Searcher_HostCount(object sender, int count)
        {
            OnHostCount(count);
        }
        /// <summary>
        /// Raised only from IsSharePointHHPresent, with the number of hosts pending before the
        /// search starts.
        /// </summary>
        private void OnHostCount(int count)
        {
            if (m_HostCount != null)
            m_HostCount(this, count);
        }

        #endregion

        #region PingSharePoint methods

        /// <summary>
        /// Sends a GET with a 20 s timeout, so one port can take about 40 s when the HTTPS retry
        /// also times out. It returns true only for a successful response that carries the header.
        /// </summary>
        private static bool PingSPInternal(string host, string serviceUrl, ICredentials cred, out HttpWebResponse response)
        {
            bool result = false;
            response = null;
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(serviceUrl);
            webRequest.Method = "GET";
            webRequest.Timeout = 20000;	// for time out with too many pools
            // Bypass list entries are regular expressions matched against the request URI, so the
            // host name matches itself and the request is sent directly, not through the proxy.
            webRequest.Proxy = new System.Net.WebProxy(host, true, new string[] { host }, cred);
            webRequest.Credentials = cred;
            try
            {

                response = (HttpWebResponse)webRequest.GetResponse();
                // Any non-empty header value counts as SharePoint.
                string header = response.Headers["MicrosoftSharePointTeamServices"];
                if (header != null && header.Length > 0)
                    result = true;
            }
            finally
            {
                // The response is closed here, but the out parameter still refers to it, and
                // PingSharePoint closes it again.
                if (response != null)
                    response.Close();
            }
            return result;
        }
        #endregion


    }
}
