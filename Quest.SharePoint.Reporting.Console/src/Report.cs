/*
 * Reads SharePoint virtual server statistics from a Jet database file through OLE DB and turns
 * them into XML strings for reports. ReportManager keeps one connection built from the file path.
 * Each query method checks that the file exists, opens that shared connection, copies rows into
 * the RP data holders and closes everything in a finally block, so calls on one instance must run
 * one at a time. The two XML builders write localized labels, then an optional list of every
 * virtual server, then overview or detail data for one server ID. RPVirtualServer,
 * RPSiteCollection and RPSite nest as server, site collections, sites.
 */
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Text;
using Quest.PinaColada.Utils;
using Quest.SharePoint.Reporting.Console;

namespace Quest.SharePoint.Reporting.Console {
	/// <summary>
	/// Each instance is bound to one database file, and every query reuses the same connection
	/// object.
	/// </summary>
	public class ReportManager {
		private OleDbConnection m_connection;
		private string m_dbPath="";
		private string m_connString="";
		/// <summary>
		/// dbName is the file path placed into the connection string as Data Source. Nothing is
		/// opened here, so a missing file is noticed only when a query checks File.Exists.
		/// </summary>
		public ReportManager(string dbName) {
			m_dbPath=dbName;
			m_connString="Provider=Microsoft.Jet.OLEDB.4.0;User ID=Admin;Data Source={0};Persist Security Info=False";
			m_connString=string.Format(m_connString, m_dbPath);
			m_connection=new OleDbConnection(m_connString);
		}
		/// <summary>
		/// Runs the stored query vwVirtualServers and returns an ArrayList of DictionaryEntry with
		/// Key = VSID and Value = VSName. A missing file gives an empty list. Any exception is
		/// caught here, so callers get whatever rows were read before the failure, often none.
		/// </summary>
		public ICollection GetVirtualServers() {
			OleDbDataReader reader=null;
			ArrayList servers=new ArrayList();
			try {
				if (File.Exists(m_dbPath)) {
					m_connection.Open();
					OleDbCommand command=new OleDbCommand("vwVirtualServers", m_connection);
					command.CommandType=CommandType.StoredProcedure;
					reader=command.ExecuteReader();
					while (reader.Read()) {
						servers.Add(new DictionaryEntry(reader["VSID"], reader["VSName"]));
					}
				}
			} catch (Exception exc) {
				string error=exc.Message;
			} finally {
				if (reader!=null) reader.Close();
				// The finally runs even when the file check skipped Open, and closing a connection
				// that is already closed does not throw.
				m_connection.Close();
			}
			return servers;
		}
		/// <summary>
		/// Returns one RPVirtualServer per row of the overview view that matches serverID. Errors
		/// are swallowed as in GetVirtualServers. A malformed serverID makes new Guid throw inside
		/// the try, so the result is an empty collection rather than an exception.
		/// </summary>
		public RPVirtualServerCollection GetEnterpriseSharePointOverview(string serverID) {
			OleDbDataReader reader=null;
			RPVirtualServerCollection servers=new RPVirtualServerCollection();
			try {
				if (File.Exists(m_dbPath)) {
					m_connection.Open();
					// serverID is parsed as a Guid and written back in its hyphenated form inside
					// a Jet GUID literal, giving text like "where VSID = {guid
					// xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}". Only hex digits and hyphens from the
					// parsed value reach the SQL text.
					string sql=string.Format("select * from vwEnterpriseSharePointOverview where VSID = {0}{1}{2}",
						"{guid ", new Guid(serverID).ToString(), "}");
					OleDbCommand command=new OleDbCommand(sql, m_connection);
					command.CommandType=CommandType.Text;
					reader=command.ExecuteReader();
					while (reader.Read()) {
						RPVirtualServer server=new RPVirtualServer();
						// Text columns go through GetDBString, so a NULL becomes "" and never
						// DBNull. A NULL date becomes DateTime.MinValue.
						server.Name=this.GetDBString(reader, "VirtualServer");
						server.LastCollectionTime=this.GetDBDateTime(reader, "LastCollectTime");
						server.Uptime=this.GetDBString(reader, "Uptime");
						server.Availability=this.GetDBString(reader, "Availability");
						server.FreeSpace=this.GetDBString(reader, "FreeSpace");
						server.UsedSpace=this.GetDBString(reader, "VSSizeMB");
						server.FreeSlashUsedSpace=this.GetDBString(reader, "FreeUsedSpace");
						server.TransactionsPerSecond=this.GetDBString(reader, "AvgTransPerSec");
						server.ResponceTime=this.GetDBString(reader, "AvgUserResponceTimeSec");
						server.Url=this.GetDBString(reader, "VsURL");
						
						servers.Items.Add(server);
					}
				}
			} catch (Exception exc) {
				string error=exc.Message;
			} finally {
				if (reader!=null) reader.Close();
				m_connection.Close();
			}
			return servers;
		}
		
		/// <summary>
		/// Builds one server with its site collections and sites from the detail view. Unlike the
		/// other two queries, any error is thrown on to the caller after the reader and connection
		/// are closed. With no rows, the server comes back with null fields and no site
		/// collections.
		/// </summary>
		public RPVirtualServer GetSharePointServerDetails(string serverID) { 
			OleDbDataReader reader=null;
			RPVirtualServer server=new RPVirtualServer();
			try {
				if (File.Exists(m_dbPath)) {
					m_connection.Open();
					string sql=string.Format("select * from vwSharePointServerDetails where VSID =  {0}{1}{2}",
						"{guid ", new Guid(serverID).ToString(), "}");
					OleDbCommand command=new OleDbCommand(sql, m_connection);
					command.CommandType=CommandType.Text;
					reader=command.ExecuteReader();
					// When rows exist, an empty collection is added up front. Its ID is still
					// Guid.Empty, and the first row fills it in through the check below.
					if (reader.HasRows) {
						bool first=true;
						RPSiteCollection scoll=new RPSiteCollection();
						server.SiteCollections.Add(scoll);
						#region Read properties
						while (reader.Read()) {
							// Server-level fields repeat on every row, so they are read only from
							// the first row.
							if (first==true) {
								server.Name=this.GetDBString(reader, "VirtualServer");
								server.Url=this.GetDBString(reader, "VSUrl");
								server.UsedSpace=this.GetDBString(reader, "VSSizeMB");
								first=false;
							}
							RPSite site = new RPSite();
							site.SiteName=this.GetDBString(reader, "Site");
							site.Author=this.GetDBString(reader, "Author");
							site.Url=this.GetDBString(reader, "URL");
							site.LastModified=this.GetDBDateTime(reader, "LastModificationDate");
							site.Accessed=this.GetDBDateTime(reader, "LastAccessedDate");
							site.HitCount=this.GetDBInt32(reader, "HitCount");
							site.Size=this.GetDBString(reader, "SiteSizeMB");
							// SiteID must parse as a GUID. A NULL column gives "", and new Guid
							// then throws, which ends the whole call.
							Guid id=new Guid(this.GetDBString(reader, "SiteID"));
                           
							if (scoll.ID==Guid.Empty) { 
								scoll.ID=id;
							}
							// A new collection starts whenever SiteID differs from the current
							// one, so grouping depends on the view returning each collection's
							// rows next to each other. Rows with ids A, A, B, A produce three
							// collections: A (two sites), B, and A again.
							if (scoll.ID!=id) { 
								scoll=new RPSiteCollection();
								scoll.ID=id;
								server.SiteCollections.Add(scoll);
							}
							scoll.Sites.Add(site);
							
							// Assinging the values at a later stage might not be a good idea
							// Lets assign them here itself
							scoll.Size=this.GetDBString(reader, "SCSizeMB");
							scoll.Url=this.GetDBString(reader, "SiteCollection");
						}
						#endregion
					}
				}
			} catch (Exception exc) {
				throw (exc);
			} finally {
				if (reader!=null) reader.Close();
				m_connection.Close();
			}
			return server;
		}
		/// <summary>
		/// Re-runs the full server list on every call and returns the VSName whose VSID matches, or
		/// "" when VSID is empty or not found. Both sides are compared as Guid values, so case or
		/// brace differences in the text still match. A non-GUID VSID throws FormatException once
		/// the list has any entry.
		/// </summary>
		public string GetSelectedServerName(string VSID) {
			string result="";
			ArrayList list=(ArrayList)this.GetVirtualServers();
			foreach (DictionaryEntry de in list) {
				if (VSID.Length>0 && new Guid(de.Key.ToString())==new Guid(VSID)) {
					result=de.Value.ToString();
					break;
				}
			}
			return result;
		}
		/// <summary>
		/// Produces the overview XML: a localization block, then the server picker unless forSave
		/// is true, then details for VSID when it is not empty. Every path closes the root element,
		/// so the output is one well-formed document even when VSID is "".
		/// </summary>
		public string GetXMLForOverviewReport(string reportName, string VSID, bool forSave) {
			StringBuilder sb=new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
			sb.Append("<root>");
			{//Localization
				sb.Append("<localization>");
				sb.AppendFormat("<company>{0}</company>", XSLTHelper.HtmlEncode("Quest Software"));
				sb.AppendFormat("<report>{0}</report>", XSLTHelper.HtmlEncode(reportName));
				// Today's date at midnight, written as a short date in the current culture.
				sb.AppendFormat("<date>{0}</date>", XSLTHelper.HtmlEncode(
                    DateTime.Today.ToLocalTime().ToShortDateString()
                    ));
				sb.AppendFormat("<server>{0}</server>", XSLTHelper.HtmlEncode(GetString("Reports.Virtual_server")));
				sb.AppendFormat("<filter>{0}</filter>", XSLTHelper.HtmlEncode(GetString("Reports.FilterFor")));
				sb.AppendFormat("<values>{0}</values>", XSLTHelper.HtmlEncode(GetString("Reports.Values")));
				sb.AppendFormat("<range>{0}</range>", XSLTHelper.HtmlEncode(GetString("Reports.Date_range")));
				sb.Append("</localization>");
			}
			if (!forSave) {
				ArrayList servers=(ArrayList)this.GetVirtualServers();
				sb.Append("<filters>");
				{//Virtual servers
					sb.Append("<virtualservers>");
					{//Localization
						sb.Append("<localization>");
						sb.AppendFormat("<name>{0}</name>", GetString("Reports.Select_virtual_server"));
						sb.Append("</localization>");
					}
					foreach (DictionaryEntry de in servers) {
						string format="";
						// The matching server gets selected="True" so the picker can preselect it.
						// The id is written from the raw key without encoding, while the name is
						// HTML-encoded.
						if (VSID.Length>0 && new Guid(de.Key.ToString())==new Guid(VSID)) {
							format="<value selected=\"True\" id=\"{0}\">{1}</value>";
						} else {
							format="<value id=\"{0}\">{1}</value>";
						}
						sb.AppendFormat(format, de.Key, XSLTHelper.HtmlEncode(de.Value.ToString()));
					}
					sb.Append("</virtualservers>");
				}
				sb.Append("</filters>");
			}//forSave==false
			{
				if (VSID.Length>0) {
					// Errors in the overview query are swallowed, so a bad VSID yields an empty
					// virtualservers element instead of an exception.
					RPVirtualServerCollection servs=this.GetEnterpriseSharePointOverview(VSID);
					sb.Append("<virtualservers>");
					foreach (RPVirtualServer server in servs.Items) {
						sb.Append("<virtualserver-details>");
						{//Data
							sb.AppendFormat("<initial><name>{0}</name><value>{1}</value><url>{2}</url></initial>", 
								GetString("Reports.Virtual_server"), XSLTHelper.HtmlEncode(server.Name), XSLTHelper.HtmlEncode(server.Url));
							sb.Append("<pares>");
							// The date is written through DateTime formatting without encoding. A
							// NULL collection time appears as DateTime.MinValue converted to local
							// time.
							sb.AppendFormat(XSLTHelper.XML.ValuePareFormat, GetString("Reports.Last_collection_time"), server.LastCollectionTime.ToLocalTime());
							sb.AppendFormat(XSLTHelper.XML.ValuePareFormat, GetString("Reports.Uptime"), XSLTHelper.HtmlEncode(server.Uptime));
							sb.AppendFormat(XSLTHelper.XML.ValuePareFormat, GetString("Reports.Availability"), XSLTHelper.HtmlEncode(server.Availability));
							sb.AppendFormat(XSLTHelper.XML.ValuePareFormat, GetString("Reports.Free_space"), XSLTHelper.HtmlEncode(server.FreeSpace));
							sb.AppendFormat(XSLTHelper.XML.ValuePareFormat, GetString("Reports.Used_space"), XSLTHelper.HtmlEncode(server.UsedSpace));
							// A value such as "120/80" is split into free = "120" and used = "80".
							// The output is "120" + free label + "/ " + "80" + used label. Parts
							// after the second slash are dropped. Without a slash, the raw text
							// (possibly "") is written as is.
							if (server.FreeSlashUsedSpace!=null && server.FreeSlashUsedSpace.IndexOf("/")>-1) {
								string free=server.FreeSlashUsedSpace.Split('/')[0];
								string used=server.FreeSlashUsedSpace.Split('/')[1];
								sb.AppendFormat(XSLTHelper.XML.ValuePareFormat, GetString("Reports.Free_Used"), XSLTHelper.HtmlEncode(
									free+GetString("Reports.Free_Used_free")+"/ "+used+GetString("Reports.Free_Used_used")));
							} else {
								sb.AppendFormat(XSLTHelper.XML.ValuePareFormat, GetString("Reports.Free_Used"), 
									XSLTHelper.HtmlEncode(server.FreeSlashUsedSpace));
							}
							sb.AppendFormat(XSLTHelper.XML.ValuePareFormat, GetString("Reports.Average_responce"), XSLTHelper.HtmlEncode(server.ResponceTime));
							sb.Append("</pares>");
						}//Data
						sb.Append("</virtualserver-details>");
					}
					sb.Append("</virtualservers>");
				}
				sb.Append("</root>");
				return sb.ToString();
			}//Overview Report
		}
		/// <summary>
		/// Produces the details XML with the same header and picker as the overview. It then writes
		/// one virtualserver element containing a sites element per site collection and a site
		/// element per site, each repeating its own localization labels. Because
		/// GetSharePointServerDetails rethrows, database errors from that query reach the caller,
		/// while errors in the picker list do not.
		/// </summary>
		public string GetXMLForDetailsReport(string reportName, string VSID, bool forSave) {
			StringBuilder sb=new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
			sb.Append("<root>");
			{//Localization
				sb.Append("<localization>");
				sb.AppendFormat("<company>{0}</company>", XSLTHelper.HtmlEncode("Quest Software"));
				sb.AppendFormat("<report>{0}</report>", XSLTHelper.HtmlEncode(reportName));
				sb.AppendFormat("<date>{0}</date>", XSLTHelper.HtmlEncode(
                    DateTime.Today.ToLocalTime().ToShortDateString()
                    ));
				sb.AppendFormat("<server>{0}</server>", XSLTHelper.HtmlEncode(GetString("Reports.Virtual_server")));
				sb.AppendFormat("<filter>{0}</filter>", XSLTHelper.HtmlEncode(GetString("Reports.FilterFor")));
				sb.AppendFormat("<values>{0}</values>", XSLTHelper.HtmlEncode(GetString("Reports.Values")));
				sb.AppendFormat("<range>{0}</range>", XSLTHelper.HtmlEncode(GetString("Reports.Date_range")));
				sb.Append("</localization>");
			}
			if (!forSave) {
				ArrayList servers=(ArrayList)this.GetVirtualServers();
				sb.Append("<filters>");
				{//Virtual servers
					sb.Append("<virtualservers>");
					{//Localization
						sb.Append("<localization>");
						sb.AppendFormat("<name>{0}</name>", GetString("Reports.Select_virtual_server"));
						sb.Append("</localization>");
					}
					foreach (DictionaryEntry de in servers) {
						string format="";
						if (VSID.Length>0 && new Guid(de.Key.ToString())==new Guid(VSID)) {
							format="<value selected=\"True\" id=\"{0}\">{1}</value>";
						} else {
							format="<value id=\"{0}\">{1}</value>";
						}
						sb.AppendFormat(format, de.Key, XSLTHelper.HtmlEncode(de.Value.ToString()));
					}
					sb.Append("</virtualservers>");
				}
				sb.Append("</filters>");
			}//forSave==false
			{
				if (VSID.Length>0) {
					RPVirtualServer server=this.GetSharePointServerDetails(VSID);
					sb.Append("<virtualserver>");
					{//Localization
						sb.Append("<localization>");
						sb.AppendFormat("<name>{0}</name>", GetString("Reports.Virtual_server"));
						sb.AppendFormat("<size>{0}</size>", GetString("Reports.Size"));
						sb.Append("</localization>");
					}
					sb.AppendFormat("<name>{0}</name>", XSLTHelper.HtmlEncode(server.Name));
					sb.AppendFormat("<size>{0}</size>", XSLTHelper.HtmlEncode(server.UsedSpace));
					sb.AppendFormat("<url>{0}</url>", XSLTHelper.HtmlEncode(server.Url));
					// Collections and sites are written in the order the grouping loop created
					// them, which is the view's row order.
					foreach (RPSiteCollection scoll in server.SiteCollections) {
						sb.Append("<sites>");
						{//Localization
							sb.Append("<localization>");
							sb.AppendFormat("<name>{0}</name>", GetString("Reports.Site_collection"));
							sb.AppendFormat("<size>{0}</size>", GetString("Reports.Size"));
							sb.Append("</localization>");
						}
						sb.AppendFormat("<name>{0}</name>", XSLTHelper.HtmlEncode(scoll.Url));
						sb.AppendFormat("<size>{0}</size>", XSLTHelper.HtmlEncode(scoll.Size));
						sb.AppendFormat("<url>{0}</url>", XSLTHelper.HtmlEncode(scoll.Url));

						foreach (RPSite site in scoll.Sites) { 
							sb.Append("<site>");
							{//Localization
								sb.Append("<localization>");
								sb.AppendFormat("<name>{0}</name>", GetString("Reports.Site"));
								sb.AppendFormat("<size>{0}</size>", GetString("Reports.Size"));
								sb.AppendFormat("<author>{0}</author>", GetString("Reports.Author"));
								sb.AppendFormat("<modified>{0}</modified>", GetString("Reports.Last_modification"));
								sb.AppendFormat("<accessed>{0}</accessed>", GetString("Reports.Last_accessed"));
								sb.AppendFormat("<hits>{0}</hits>", GetString("Reports.Hit_count"));
								sb.Append("</localization>");
							}

							sb.AppendFormat("<name>{0}</name>", XSLTHelper.HtmlEncode(site.SiteName));
							sb.AppendFormat("<size>{0}</size>", XSLTHelper.HtmlEncode(site.Size));
							sb.AppendFormat("<author>{0}</author>", XSLTHelper.HtmlEncode(site.Author));
							sb.AppendFormat("<modified>{0}</modified>", site.LastModified.ToLocalTime());
                            // DateTime.MinValue is what GetDBDateTime returns for a NULL column,
                            // so a site with no recorded access shows the localized "none" label
                            // instead of a date.
                            if (site.Accessed == DateTime.MinValue)
                            {
                                sb.AppendFormat("<accessed>{0}</accessed>",
                                  GetString("Reports.LastAssess.None"));
                            }
                            else
                            {
                                sb.AppendFormat("<accessed>{0}</accessed>", site.Accessed.ToLocalTime());
                            }
							// HitCount is 0 when the column was NULL, so zero hits and a missing
							// count look the same.
							sb.AppendFormat("<hits>{0}</hits>", XSLTHelper.HtmlEncode(site.HitCount.ToString()));
							sb.Append("</site>");
						}

						sb.Append("</sites>");
					}
					
					
					sb.Append("</virtualserver>");
				}
				sb.Append("</root>");
				return sb.ToString();
			}//Details Report
		}

		/// <summary>
		/// Looks up localized text by resource key through the Language helper, passing null as its
		/// second argument.
		/// </summary>
		protected string GetString(string val) {
			return Quest.PinaColada.Utils.Language.GetString(val, null);
		}

		/// <summary>
		/// Returns the column as text, or "" for DBNull. An unknown column name makes the reader's
		/// indexer throw.
		/// </summary>
		protected string GetDBString(OleDbDataReader dr, string name) {
			object val=DBNull.Value;
			val = dr[name];
			if (val != DBNull.Value) {
				return val.ToString();
			}
			return "";
		}
		/// <summary>
		/// Converts through the column's string form, so "12" gives 12, DBNull gives 0, and text
		/// such as "1.5" throws FormatException.
		/// </summary>
		protected int GetDBInt32(OleDbDataReader dr, string name) {
			object val=DBNull.Value;
			val = dr[name];
			if (val != DBNull.Value) {
				return Convert.ToInt32(val.ToString());
			}
			return 0;
		}
		/// <summary>
		/// Like GetDBInt32, but parses the string form as a decimal in the current culture, with 0
		/// for DBNull.
		/// </summary>
		protected Decimal GetDBDecimal(OleDbDataReader dr, string name) {
			object val=DBNull.Value;
			val = dr[name];
			if (val != DBNull.Value) {
				return Convert.ToDecimal(val.ToString());
			}
			return 0;
		}

		/// <summary>
		/// Converts through the string form, so the text is parsed back using the current culture's
		/// date format. DBNull gives DateTime.MinValue, which callers treat as "no date".
		/// </summary>
		protected DateTime GetDBDateTime(OleDbDataReader dr, string name) {
			object val=DBNull.Value;
			val = dr[name];
			if (val != DBNull.Value) {
				return Convert.ToDateTime(val.ToString());
			}
			return DateTime.MinValue;
		}
	}
	/// <summary>
	/// Wraps an ArrayList of RPVirtualServer. Items hands out the list itself, so callers add to it
	/// directly.
	/// </summary>
	public class RPVirtualServerCollection {
		private ArrayList m_al;
		public RPVirtualServerCollection() {
			m_al=new ArrayList();
		}

		public ArrayList Items {
			get {  return m_al; }
		}
	}
	/// <summary>
	/// Groups RPSite objects under one site collection. ID stays Guid.Empty until it is assigned,
	/// which the detail query uses to detect a collection that has not been filled yet.
	/// </summary>
	public class RPSiteCollection {
		private ArrayList m_al;
		private string m_size;
		private string m_url;

        //guid for site collections - to identify which group the sites belong to
        private Guid m_id;
		public RPSiteCollection() {
			m_al=new ArrayList();
		}

        public Guid ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

		public ArrayList Sites {
			get {  return m_al; }
		}

		public string Size {
			get {  return m_size; } 
			set { m_size=value; } 
		}
		public string Url {
			get {  return m_url; } 
			set { m_url=value; } 
		}
	}
	/// <summary>
	/// Holds one site row. The dates stay DateTime.MinValue unless set.
	/// </summary>
	public class RPSite {
		private string m_dn;
		private string m_url;
		private string m_size;
		private string m_author;
		private DateTime m_lastModified;
		private DateTime m_accessed;
		private int m_hits;
		public RPSite() {
		}

		public string SiteName {
			get {  return m_dn; } 
			set { m_dn=value; } 
		}
		public string Url {
			get {  return m_url; } 
			set { m_url=value; } 
		}
		public string Size {
			get {  return m_size; } 
			set { m_size=value; } 
		}
		public string Author {
			get {  return m_author; } 
			set { m_author=value; } 
		}
		public DateTime LastModified {
			get {  return m_lastModified; } 
			set { m_lastModified=value; } 
		}
		public DateTime Accessed {
			get {  return m_accessed; } 
			set { m_accessed=value; } 
		}
		public int HitCount {
			get {  return m_hits; } 
			set { m_hits=value; } 
		}
	}
	/// <summary>
	/// Holds one virtual server's figures as text, apart from the collection time. SiteCollections
	/// is created in the constructor, so it is never null. Only the detail query fills it, and
	/// overview rows leave it empty.
	/// </summary>
	public class RPVirtualServer {
		private string m_dn;
		private string m_url;
		private DateTime m_lastCollTime;
		private string m_uptime;
		private string m_availability;
		private string m_freeSpace;
		private string m_usedSpace;
		private string m_freeSlashUsed;
		private string m_trans;
		private string m_responceTime;

		private ArrayList m_SiteCollections = null;
		public RPVirtualServer() {
			m_SiteCollections = new ArrayList();
		}

		public ArrayList SiteCollections {
			get {  return m_SiteCollections; }
		}

		public string Name {
			get {  return m_dn; } 
			set { m_dn=value; } 
		}
		public string Url {
			get {  return m_url; } 
			set { m_url=value; } 
		}
		public DateTime LastCollectionTime {
			get {  return m_lastCollTime; } 
			set { m_lastCollTime=value; } 
		}
		public string Uptime {
			get {  return m_uptime; } 
			set { m_uptime=value; } 
		}
		public string Availability {
			get {  return m_availability; } 
			set { m_availability=value; } 
		}
		public string FreeSpace {
			get {  return m_freeSpace; } 
			set { m_freeSpace=value; } 
		}
		public string UsedSpace {
			get {  return m_usedSpace; } 
			set { m_usedSpace=value; } 
		}
		public string FreeSlashUsedSpace {
			get {  return m_freeSlashUsed; } 
			set { m_freeSlashUsed=value; } 
		}
		public string TransactionsPerSecond {
			get {  return m_trans; } 
			set { m_trans=value; } 
		}
		public string ResponceTime {
			get {  return m_responceTime; } 
			set { m_responceTime=value; } 
		}
	}

    /// <summary>
    /// SystemManager has no members apart from an empty constructor.
    /// </summary>
    public class SystemManager
    {
        public SystemManager()
        {
        }
    }
}
