/*
 * Builds an HTML discovery report from scan results. Create splits the results into successful
 * ones, grouped by server name, and failed ones, leaving out any virtual server whose lowercased
 * ID is already in existsServers. It writes these groups, together with the scope, ports, user and
 * computer count from the constructor, as indented UTF-8 XML in memory. It then passes that text
 * to XSLTHelper.Transform with DiscoveryResult.xslt to produce DiscoveryResult.html under the
 * console install path's HTML folder, and returns that path. The two collections are instance
 * fields that are never cleared, so a second Create on the same object also reports the first
 * call's results.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using Quest.PinaColada.Utils;
using Quest.SharePoint.Core;
using Quest.SharePoint.Core.Search;

namespace Quest.SharePoint.UI
{
	internal class ReportCreator
	{
		#region Private Members

		private string m_Scope;
		private string m_PortsScanned;
		private string m_UserName;
		private int m_TotalComputersScanned;
		/// <summary>
		/// Maps each ServerName to an SPSearchResults holding that server's successful results,
		/// giving one entry per server.
		/// </summary>
		private Hashtable m_Servers = new Hashtable();

		/// <summary>
		/// Holds every failed result in arrival order; existsServers does not filter these, because
		/// only successful results are checked against it.
		/// </summary>
		private SPSearchResults m_FailedServers = new SPSearchResults();

		#endregion

		#region Public Methods

		public ReportCreator(string scope, string portsScanned, string userName, int totalComputersScanned)
		{
			m_Scope = scope;
			m_PortsScanned = portsScanned;
			m_UserName = userName;
			m_TotalComputersScanned = totalComputersScanned;
		}

		public string Create(SPSearchResults searchResults, Hashtable existsServers)
		{
			// The output file sits at a fixed location and is the same path that Create returns.
			string htmlPath = System.IO.Path.Combine(SystemHelper.ConsoleInstallPath, @"HTML");
			htmlPath = System.IO.Path.Combine(htmlPath, @"DiscoveryResult.html");
			SPSearchResults servers;
			foreach(SPSearchResult result in searchResults)
			{
				if(result.IsSuccess)
				{
					// The virtual server ID is lowercased before the lookup. A result already
					// present in existsServers is left out entirely: it is neither listed nor
					// counted.
					if(!existsServers.Contains(result.SPServerInfo.SPVirtualServer.ID.ToLower()))
					{
						// The Hashtable indexer gives null for a missing key, so the first result
						// for a server creates its group and later ones append. For example,
						// results A(srv1), B(srv1), C(srv2) become srv1:[A,B] and srv2:[C].
						if(m_Servers[((Server)result.SPServerInfo).ServerName] == null)
						{
							servers = new SPSearchResults();
							servers.Add(result);
							m_Servers[((Server)result.SPServerInfo).ServerName] = servers;
						}
						else
							((SPSearchResults)m_Servers[((Server)result.SPServerInfo).ServerName]).Add(result);
					}
				}
				else
					m_FailedServers.Add(result);
			}

			string userName;

			// The writer owns the memory stream, and the Close in the finally block releases both.
			MemoryStream ms = new MemoryStream();
			XmlTextWriter writer = new XmlTextWriter(ms, Encoding.UTF8);

			try
			{
				writer.WriteStartDocument();
				writer.Formatting = Formatting.Indented;
				writer.Indentation = 4;
				writer.WriteStartElement("root");
				writer.WriteStartElement("DiscoveryResults");
				writer.WriteAttributeString("Name", XSLTHelper.HtmlEncode(Language.GetString("LBL_DISCOVERY_RESULTS")));
				writer.WriteStartElement("DiscoveryScope");
				writer.WriteAttributeString("Name", XSLTHelper.HtmlEncode(Language.GetString("LBL_DISCOVERY_SCOPE")));
				writer.WriteString(XSLTHelper.HtmlEncode(m_Scope));
				writer.WriteEndElement();

				writer.WriteStartElement("PortsScanned");
				writer.WriteAttributeString("Name", XSLTHelper.HtmlEncode(Language.GetString("LBL_PORTS_SCANNED")));
				writer.WriteString(XSLTHelper.HtmlEncode(m_PortsScanned));
				writer.WriteEndElement();

				writer.WriteStartElement("UserCredentials");
				writer.WriteAttributeString("Name", XSLTHelper.HtmlEncode(Language.GetString("LBL_USER_CREDENTIALS")));
				writer.WriteString(XSLTHelper.HtmlEncode(m_UserName));
				writer.WriteEndElement();

				writer.WriteStartElement("DiscoveryTime");
				writer.WriteAttributeString("Name", XSLTHelper.HtmlEncode(Language.GetString("LBL_DISCOVERY_TIME")));
				writer.WriteString(DateTime.Now.ToString());
				writer.WriteEndElement();

				writer.WriteStartElement("TotalComputersScanned");
				writer.WriteAttributeString("Name", XSLTHelper.HtmlEncode(Language.GetString("LBL_TOTAL_COMPUTERS_SCANNED")));
				writer.WriteString(m_TotalComputersScanned.ToString());
				writer.WriteEndElement();

				writer.WriteStartElement("ComputersRunningSharePointFound");
				writer.WriteAttributeString("Name", XSLTHelper.HtmlEncode(Language.GetString("LBL_COMPUTERS_RUNNING_SHAREPOINT_FOUND")));
				// Counts server groups, not virtual servers, plus each failed result. For example,
				// two servers with three virtual servers between them and three failures give 2 +
				// 3 = 5.
				int total = m_Servers.Count + m_FailedServers.Count;
				writer.WriteString(total.ToString());
				writer.WriteEndElement();

				writer.WriteEndElement();



				writer.WriteStartElement("SucceedServers");
				writer.WriteAttributeString("Name", Language.GetString("LBL_ACCESS_GAINED"));
				writer.WriteAttributeString("Title", XSLTHelper.HtmlEncode(Language.GetString("LBL_TITLE_ACCESS_GAINED")));
				writer.WriteAttributeString("Count", m_Servers.Count.ToString());

				writer.WriteElementString("ComputerNameTitle", XSLTHelper.HtmlEncode(Language.GetString("LBL_COMPUTER_NAME")));
				writer.WriteElementString("CredentialsTitle", XSLTHelper.HtmlEncode(Language.GetString("LBL_CREDENTIALS_TITLE")));
				writer.WriteElementString("VirtualServersTitle", XSLTHelper.HtmlEncode(Language.GetString("LBL_VIRTUAL_SERVERS_TITLE")));

				foreach(string serverName in m_Servers.Keys)
				{
					writer.WriteStartElement("Server");
					// The credential text comes from the first result in the group only; the
					// localized current-user label is used when that server uses current
					// credentials.
					userName = ((Server)((SPSearchResults)m_Servers[serverName])[0].SPServerInfo).DataServerUseCurrentCredentials ? 
						Language.GetString("LBL_CURRENT_USER") : 
						((Server)((SPSearchResults)m_Servers[serverName])[0].SPServerInfo).DataServerUserName;

					writer.WriteAttributeString("Name", Language.GetString("LBL_REPORT_SERVER"));
					writer.WriteAttributeString("ServerName", serverName);
					writer.WriteAttributeString("User", userName);
					

					writer.WriteStartElement("VirtualServers");
					writer.WriteAttributeString("Name", XSLTHelper.HtmlEncode(Language.GetString("LBL_VIRTUAL_SERVERS")));
					foreach(SPSearchResult result in (SPSearchResults)m_Servers[serverName])
					{
						writer.WriteStartElement("VirtualServer");
						writer.WriteElementString("Name", XSLTHelper.HtmlEncode(result.SPServerInfo.SPVirtualServer.Name));
						writer.WriteElementString("Url", XSLTHelper.HtmlEncode(result.SPServerInfo.Url));
						writer.WriteEndElement();
					}
					writer.WriteEndElement();

					writer.WriteEndElement();
				}
				writer.WriteEndElement();


				writer.WriteStartElement("FailedServers");
				writer.WriteAttributeString("Name", XSLTHelper.HtmlEncode(Language.GetString("LBL_FAILED_SERVERS")));
				writer.WriteAttributeString("Title", XSLTHelper.HtmlEncode(Language.GetString("LBL_TITLE_FAILED_SERVERS")));
				writer.WriteAttributeString("Count", m_FailedServers.Count.ToString());
				writer.WriteAttributeString("ComputerName", XSLTHelper.HtmlEncode(Language.GetString("LBL_COMPUTER_NAME")));
				writer.WriteAttributeString("FailureReson", XSLTHelper.HtmlEncode(Language.GetString("LBL_FAILURE_RESON")));
				// Each failed result becomes its own FailedServer element, so failures with the
				// same server name are not merged.
				foreach(SPSearchResult result in m_FailedServers)
				{
					writer.WriteStartElement("FailedServer");
					writer.WriteAttributeString("Name", XSLTHelper.HtmlEncode(((Server)result.SPServerInfo).ServerName));
					writer.WriteStartElement("FailureReason");
					writer.WriteString(XSLTHelper.HtmlEncode(result.ResultDescription));
					writer.WriteEndElement();

					writer.WriteEndElement();
				}
				writer.WriteEndElement();



				writer.WriteEndDocument();
				// Flush pushes the buffered XML into the stream, and rewinding to 0 lets the
				// reader see it from the start; without both steps the transform would receive an
				// empty or partial document.
				writer.Flush();

				ms.Position = 0;

				StreamReader sr = new StreamReader(ms);



                
                // The whole XML text goes through XSLTHelper.HtmlDecode before the transform
                // writes htmlPath.
                XSLTHelper.Transform(XSLTHelper.HtmlDecode(sr.ReadToEnd()), @"DiscoveryResult.xslt", htmlPath);
			}
			finally
			{
				// Runs even when the transform throws; the exception still reaches the caller, and
				// the path is then not returned.
				writer.Close();
			}
			
			return htmlPath;
		}

		#endregion
	}
}
