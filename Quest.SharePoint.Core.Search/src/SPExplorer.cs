/*
 * Finds details of a SharePoint server from its URL: the virtual server whose last-modified server
 * matches the URL's host, and the URLs of the top-level sites. The virtual-server lookup reads the
 * configuration database DSN from the host's remote registry, rebuilds a SQL connection string
 * from it and runs a stored procedure. The site lookup queries the Site Directory's Lists web
 * service. Both results are computed again on every property read, and all logging and message
 * text go through shared static logger and resource helpers.
 */
using System;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Web.Services.Protocols;
using System.Diagnostics;
using System.Collections;
using System.Text;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Win32;

using Quest.PinaColada.Utils;

namespace Quest.SharePoint.Core.Search
{
	public class SPExplorer
	{
		// Constructors
		public SPExplorer( string sUrl )
			: this( sUrl, CredentialCache.DefaultCredentials ){}
		public SPExplorer( string sUrl, ICredentials cred )
			: this( new Uri( sUrl ), cred ){}
		/// <summary>
		/// Stores the target and the credentials; the credentials are used only for the Lists web
		/// service call, not for the SQL connection built in GetVirtualServer.
		/// </summary>
		public SPExplorer( Uri url, ICredentials cred )
		{
			LogInfo( GetString( "INFO_SPEXPLORER_CONSTRUCTOR", url.ToString() ) );
			m_Url  = url;
			m_Cred = cred;
		}

		// Properties
		public SPVirtualServerInfo 	VirtualServer
		{
			// Each read opens the remote registry and queries SQL again; returns null when no
			// row's LastModifiedServer equals the URL host.
			get { return GetVirtualServer(); }
		}
		public string[] 			TopLevelSites
		{
			get { return GetTopLevelSites(); }
		}

		// Operation
		private SPVirtualServerInfo GetVirtualServer()
		{
			LogInfo( GetString( "INFO_SPEXPLORER_GETVIRTSERVER_START" ) );
			SPVirtualServerInfo vsInfo = null;

			// Needs remote registry access to the host named in the URL; the DSN value read there
			// is split on semicolons into segments.
			RegistryKey hklm           = RegistryKey.OpenRemoteBaseKey( RegistryHive.LocalMachine, @"\\" + m_Url.Host );
			RegistryKey configDbKey    = hklm.OpenSubKey( s_DbKey );
			Regex       regDataSource  = new Regex( @"[^;]+", RegexOptions.Compiled | RegexOptions.IgnoreCase );
			string      strDataSource  = configDbKey.GetValue( "dsn" ).ToString();
			MatchCollection matches    = regDataSource.Matches( strDataSource );
			// Segment 0 is skipped; segments 1 and 2 are copied as they are, and segments 3 and 4,
			// when present, supply the credentials.
			if( matches.Count < 3 )
				throw new Exception( GetString( "ERR_SPEXPLORER_GETVIRTSERVER_INVALID_KEY_VALUE", strDataSource ) );

			StringBuilder sb = new StringBuilder( matches[1].ToString() );
			sb.Append( ';' );
			sb.Append( matches[2].ToString() );
			sb.Append( ';' );

			//Check if the config db uses the integrated security options
			if( matches.Count < 5 || matches[3].Value.IndexOf( '=' ) == ( matches[3].Length-1 ) )
				sb.Append( "Integrated Security=SSPI;" );
			else
			{
				sb.Append( matches[3].ToString() );
				sb.Append( ';' );
				sb.Append( matches[4].ToString() );
				sb.Append( ';' );
			}

			//Create a connection to the config db (just using its connection string)
			//and execute the stored proc 'proc_getVirtualServers'
			using( SqlDataAdapter adapter = new SqlDataAdapter( "proc_getVirtualServers", sb.ToString() ) )
			{
				DataTable datatable = new DataTable();
				adapter.Fill( datatable );

				//Process the results, looking for the row where the server name
				//matches the last modified server column
				string sServerName = m_Url.Host;
				for( int ii=0; ii<datatable.Rows.Count; ++ii )
				{
					// Host names are matched case-insensitively, and only the first matching row
					// is used.
					if( String.Compare( sServerName, datatable.Rows[ii]["LastModifiedServer"].ToString(), true ) == 0 )
					{
						vsInfo = new SPVirtualServerInfo();
						vsInfo.ID   = datatable.Rows[ii]["VirtualServerId"].ToString();
						vsInfo.Name = datatable.Rows[ii]["Name"].ToString();
						break;
					}
				}
			}

			LogInfo( GetString( "INFO_SPEXPLORER_GETVIRTSERVER_END" ) );
			return vsInfo;
		}

		private string[] GetTopLevelSites()
		{
			LogInfo( GetString( "INFO_SPEXPLORER_GETTOPSITES_START" ) );

			ArrayList list = new ArrayList();
			try
			{
				// The trailing slash is trimmed so the appended service path does not repeat it.
				string site = m_Url.ToString().TrimEnd( '/' );
				using( Lists lists = new Lists( site ) )
				{
					lists.Url        = site + "/SiteDirectory/_vti_bin/Lists.asmx";
					lists.Proxy      = WebProxy.GetDefaultProxy();
					lists.Credentials = m_Cred;
						
					//Get the TopSites list
					XmlNode listCollection = lists.GetListCollection();
					// The first list in the collection whose items carry a site URL is taken as the
					// top-sites list.
					XmlNode node = null;
					// Each probe is a separate web service round trip, made list by list until one
					// matches.
					foreach( XmlNode listNode in listCollection.ChildNodes )
					{
						//Find out which sites are top-level
						XmlNode items = lists.GetListItems( listNode.Attributes["ID"].Value, null, null, null, null, null );
						if( items.SelectSingleNode( ".//*[@ows_SiteURL]" ) != null )
						{
							node = items;
							break;
						}
					}
					// When no list carries site URLs, an empty array is returned rather than null.
					if( node == null )
					{
						LogInfo( GetString( "INFO_SPEXPLORER_GETTOPSITES_END" ) );
						return new string[0];
					}
					XmlNamespaceManager ns = new XmlNamespaceManager( node.OwnerDocument.NameTable );
					ns.AddNamespace( "rs",	 "urn:schemas-microsoft-com:rowset" );
					ns.AddNamespace( "z",	 "#RowsetSchema" );

					// Rows sit under rs:data as z:row elements, in the rowset namespaces
					// registered above.
					XmlNode  dataNode = node.SelectSingleNode( "//rs:data", ns );
					XmlNodeList rows  = dataNode.SelectNodes( "./z:row", ns );
					int nRowCount     = rows.Count;

					for( int jj=0; jj<nRowCount; ++jj )
					{
						XmlNode topLevelSite = rows[jj];

						string url = topLevelSite.Attributes["ows_SiteURL"].Value;
						// Relative values get the base site prefixed; absolute http or https URLs
						// are kept as returned.
						if( !url.StartsWith( "http:" ) && !url.StartsWith( "https:" ) )
							url = url.Insert( 0, site );

						list.Add( url );
					}
				}
			}
			catch( WebException ex ) //Site may not be found, if this is a top-level site, or not all site directory features are activated
			{
				// Only an HTTP 404 is swallowed, and whatever was collected so far is returned;
				// any other web failure is logged at verbose level and rethrown.
				HttpWebResponse response = ex.Response as HttpWebResponse;
				if( response == null || response.StatusCode != HttpStatusCode.NotFound )
				{
					LogErrorInfo( ex, SeverityEnum.Verbose );
					throw;
				}
				LogInfo( GetString( "INFO_SPEXPLORER_GETTOPSITES_NOTFOUND" ) );
			}

			LogInfo( GetString( "INFO_SPEXPLORER_GETTOPSITES_END" ) );
			return (string[])list.ToArray( typeof(string) );
		}

		// Local helpers
		private static void LogInfo( string sText )
		{
			// Logging is skipped silently when no logger instance exists for this assembly name.
			if( s_Logger != null )
				s_Logger.LogInfo( sText, SeverityEnum.Verbose );
		}
		private static void LogErrorInfo( Exception ex, SeverityEnum sev )
		{
			if( s_Logger != null )
				s_Logger.LogError( ex, sev, true );
		}
		private static string GetString( string sID )
		{
			return Language.GetString( sID, s_AsmLoc );
		}
		/// <summary>
		/// Looks up the resource text by ID, then fills its format placeholders with args.
		/// </summary>
		public static string GetString( string formatVal, params object[] args )
		{
			return string.Format( Language.GetString( formatVal, s_AsmLoc ), args );
		}
	
		// Local fields
		private const string			s_AsmMgr   = "Quest.SharePoint.Core.Search";
		private static readonly Assembly	s_AsmLoc   = null;
		private static readonly ILogger s_Logger = Logger.Instances( s_AsmMgr ); 
		private static readonly string 	s_DbKey  = @"SOFTWARE\Microsoft\Shared Tools\Web Server Extensions\Secure\ConfigDb";

		// Local fields
		private ICredentials	m_Cred;		
		private Uri				m_Url;
	}
}
