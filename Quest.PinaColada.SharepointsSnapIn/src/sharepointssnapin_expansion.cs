/*
 * Builds tree content lazily and renders the generated pages. Expanding a virtual server builds
 * its SPVirtualServer and fetches the top-level sites through SPBrowser. Typed list containers and
 * subsite containers fetch their items the same way when expanded. Show handlers assemble XML for
 * the Servers, virtual server and site nodes and turn it into a local page through links.xslt,
 * only when the base reports that the page needs reloading. Hiding one of these nodes stores its
 * current tab so it can be restored later.
 */
using System;
using System.Collections;
using System.Text;

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Principal;
using System.Xml.Xsl;

using System.ServiceProcess;

using System.Web.Services;

using Microsoft.Win32;
using Quest.MMC;
using Quest.MMC.Menu;
using Quest.MMC.Utils;

using mshtml;
using SHDocVw;

using Quest.PinaColada.Utils;
using Quest.PinaColada.ConfigurationStorage;

using Quest.SharePoint;
using Quest.SharePoint.Management;
using Quest.SharePoint.SnapinsShared;
using Quest.SharePoint.Core;
using Quest.SharePoint.Core.Browser;
using Quest.SharePoint.Core.Search;

using Quest.SharePoint.UI;
namespace Quest.PinaColada.SharepointsSnapIn
{
	public partial class SharepointsSnapin : SnapinBase
	{
		/// <summary>
		/// Runs only for direct children of the Servers node and only once per GUID. The GUID is
		/// recorded before the sites are fetched, so a failed fetch is not retried by expanding
		/// again, only by a refresh, which removes the GUID through CleanCacheBeforeRemove.
		/// </summary>
		private void OnVirtualServerExpand(SnapinNode node, bool isNativeEvent)
		{
			
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				if (node.Parent.GUID == SnapinsSharedIdentifiers.NodeGuids.Servers &&
					!m_VSConstructed.Contains(node.GUID))
				{
					
					// The menu list is emptied here and rebuilt by virtualServer_ShowEvent the
					// next time the node is shown.
					m_menuVirtualServers.Clear();
					
					m_VSConstructed.Add(node.GUID);
					
					Server server = (Server) node.Tag;
					// The Servers node's Tag2 is the EnterpriseSharePoint root, which becomes the
					// SPServer's config parent.
					ConfigSetTarget parent = (ConfigSetTarget) node.Parent.Tag2;

					SPVirtualServer vs = BuildHierarchy(server, parent);

					vs.NeedUseSSL = server.NeedEncryption;
					node.Tag2 = vs;
					// A new browser object is created for each virtual server expansion. Later
					// list and subsite expansions under any server re-point this same object
					// through InitializeBrowser.
					m_browser = new SPBrowser();
					InitializeBrowser(node);

					SPSites sites = m_browser.GetTopLevelSites();
					
					foreach (SPSite site in sites)
					{
						// Each top-level site records the virtual server both as its server and as
						// its config parent, which FindVirtualServer and the page builders rely on
						// later.
						site.VirtualServer = vs;
						site.ParentConfigSetTarget = vs;
						MakeSiteNode(node, site);
					}
					node.InsertAll(false);
				}
			}
			catch(Exception ex)
			{
				// After a failure, the node's menu is reduced to remove and properties, both
				// handled by RootMenu_Handler, so an unreachable server can still be removed or
				// inspected.
				node.TopMenu.Clear();
				SnapinMenuItem vsProperties = new SnapinMenuItem(GetString("MENU_SPSNAPIN_REMOVESERVER"), 
					GetString("MENU_SPSNAPIN_REMOVESERVER_DESCRIPTION"),
					IDC_SERVERREMOVE,
					new SnapinMenuHandler(this.RootMenu_Handler));
				node.TopMenu.Add(vsProperties);
				node.TopMenu.Add(new SnapinSeparatorMenuItem());
				vsProperties = new SnapinMenuItem(GetString("MENU_SPSNAPIN_VSPROPERTIES"), 
					GetString("MENU_SPSNAPIN_VSPROPERTIES_DESCRIPTION"),
					(int) VirtualServerMenuCmd.IDC_PROPERTIES,
					new SnapinMenuHandler(this.RootMenu_Handler));
				node.TopMenu.Add(vsProperties);
				
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}
			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}

		private void OnVirtualServerExpand(SnapinNode node)
		{
			OnVirtualServerExpand(node ,false);
		}


		private void virtualServer_Expand(SnapinNode node)
		{			
			OnVirtualServerExpand(node ,true);
		}
		
		/// <summary>
		/// Only sets and resets the cursor, because MakeSiteNode already created the site's
		/// containers.
		/// </summary>
		private void siteNode_Expand(SnapinNode node)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}

		#region container_EXPAND
		private void DLContainer_Expand(SnapinNode node)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				// node is a typed container, its parent the documents-and-lists container, and its
				// grandparent the site node whose Tag2 holds the SPSite.
				SPSite parentSite = (SPSite) node.Parent.Parent.Tag2;
				SPListsType type = (SPListsType) node.Tag;
				InitializeBrowser(node);
				m_browser.FillSPListsForSite(parentSite, type);

				SPLists lists = null;
				// FillSPListsForSite fills the site's collection for this type, and the switch
				// then reads back that same collection to build one node per list.
				switch (type)
				{
					case SPListsType.DISCUSSIONS :
						lists = parentSite.Discussions; 
						break;
					case SPListsType.DOCUMENT_LIBRARIES :
						lists = parentSite.DocumentLibraries; 
						break;
					case SPListsType.GENERIC_LIST :
						lists = parentSite.Lists; 
						break;
					case SPListsType.ISSUES :
						lists = parentSite.Issues; 
						break;
					case SPListsType.SURVEYS :
						lists = parentSite.Surveys; 
						break;
				}

				foreach (SPList list in lists)
				{
					MakeListNode(node, list, type);
				}

				node.InsertAll(false);
			}catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}
			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}
		#endregion

		#region container_EXPAND
		private void SContainer_Expand(SnapinNode node)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				// The subsites container sits directly under its site node. Each child site gets
				// the parent site as its config parent and the nearest virtual server as its
				// server.
				SPSite parentSite= (SPSite) node.Parent.Tag2;
				InitializeBrowser(node);

				m_browser.FillSiteCollectionForSpecifiedSite(parentSite);	
				foreach(SPSite site in parentSite.Sites)
				{
					site.ParentConfigSetTarget = parentSite;
					site.VirtualServer = FindVirtualServer(node);
					MakeSiteNode(node, site);
				}
				node.InsertAll(false);
			}
			catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}
			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}
		#endregion

		/// <summary>
		/// Climbs level parents, so level 2 gives the grandparent and level 0 gives the node
		/// itself.
		/// </summary>
		private SnapinNode GetNodeNLevelParent(SnapinNode node, int level)
		{
			SnapinNode currNode = node;
			for(int i=0;i<level;i++)
			{
				currNode = currNode.Parent;

			}
			return currNode;
		}

		/// <summary>
		/// Skips the attribute name plus two characters, for the "=" and the opening quote, and
		/// reads up to the next quote. With src `&lt;a href="x.htm"&gt;` and "href", the first
		/// Substring starts at 3+4+2=9, and the result is "x.htm".
		/// </summary>
		private string GetAttribute(string src, string attribute)
		{
			src = src.Substring(src.IndexOf(attribute)+attribute.Length+2);
			return src.Substring(0, src.IndexOf("\"")); 
 

		}

		
		/// <summary>
		/// On show, when the node's Href is local and due for reload, writes one tab listing every
		/// server child with its alias and URL, then transforms it into the node's page. On hide it
		/// stores the current tab. The finally block refreshes the view on every show, including
		/// after errors.
		/// </summary>
		private void servers_ShowEvent(SnapinNode node, bool show, int scopeHandler)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				if (show)
				{
					SnapinHtmlNode cNode = (SnapinHtmlNode)node;
					if (base.IsLocalLink(cNode.Href) && base.NeedReload(cNode.Href))
					{
						StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
						sb.Append("<root>");
						sb.AppendFormat("<top><name>{0}</name><description>{1}</description><icon>{2}</icon><background>{3}</background></top>", XSLTHelper.HtmlEncode(cNode.DisplayName), GetString("NODE_SPSNAPIN_SERVERS_DESCRIPTION"), "Images/SP-Servers-37x37.gif", "Images/SP-Servers-Back.gif");
						sb.Append("<tabs><buttons>");
						sb.Append("</buttons>");
						
						
						
						sb.AppendFormat("<tab id=\"{0}\"><content>", 0);
						sb.Append("<columns>");
						sb.Append("<icon/>");
					
						sb.AppendFormat("<column>{0}</column>", GetString("XSLT_CFTAB_NAME"));
						sb.AppendFormat("<column>{0}</column>", GetString("XSLT_CFTAB_URL"));
						
						sb.Append("</columns>");
						{
							foreach (SnapinHtmlNode child in node.ChildNodes)
							{
								Server server = (Server)(child.Tag);
								sb.Append("<configsettarget>");
								sb.AppendFormat("<icon>{0}</icon>", "Images/server.gif");
								sb.AppendFormat("<param>{0}</param>", XSLTHelper.HtmlEncode(server.Alias));
								string protocol = server.NeedEncryption?"https://":"http://";
								sb.AppendFormat("<param>{0}{1}:{2}</param>",protocol , XSLTHelper.HtmlEncode(server.AccessHostName), server.Port);
								sb.Append("</configsettarget>");
							}
						}
						sb.Append("</content></tab>");
						sb.Append("</tabs>");
						sb.Append("</root>");
						
						base.Transform(sb.ToString(),  "links.xslt", cNode.Href);
					}
				}
				else
					SaveLinksOptions(ref m_currentESPTabId);
			}catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}
			finally
			{
				if (show)
					RefreshBrowserView(((SnapinHtmlNode)node).Href);
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}

		}

		/// <summary>
		/// Asks the server whether SharePoint answers on its host and port, and turns the outcome
		/// into localized text. With current credentials or no stored user, the searcher is built
		/// without credentials. An exception becomes the "down" text, a line break and the
		/// exception message.
		/// </summary>
		private string GetSPState(Server server)
		{

			string result = string.Empty;
			//do request
			string url = server.AccessHostName;
			
			SharePointSearcher sps=null;
			SPSearchResults results = new SPSearchResults();
			ArrayList s = new ArrayList(new string[] {url});			
			//creating serchster
			if (server.DataServerUseCurrentCredentials || server.DataServerUserName == null)
			{
				sps = new SharePointSearcher(s, results);
			}
			else
			{
				sps = new SharePointSearcher(s, results, server.DataServerUserName, server.DataServerUserPsw);
			}

			try
			{
				result = sps.PingSharePoint(url, server.Port)?GetString("SPS_RUNNING"):GetString("SPS_DOWN");
			}catch(Exception ex)
			{
				result = GetString("SPS_DOWN") + ":\r\n" + ex.Message;
			}

			return result;
		}

		/// <summary>
		/// On each show, rebuilds the virtual server menu and, when the page is due for reload,
		/// writes the sites and front-end tabs. The front-end tab lists the server itself plus the
		/// front ends stored under its ID and pings each one through GetSPState, so every rebuild
		/// makes one network request per server. The sites tab reads the SPSite in each child's
		/// Tag2.
		/// </summary>
		private void virtualServer_ShowEvent(SnapinNode node, bool show, int scopeHandler)
		{

			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			
			try
			{
				if (show)
				{
                    //cleaning menu
					node.TopMenu.Clear();
					m_menuVirtualServers.Clear();
					//creating menu
					CreateVirtualServerMenu();					
					FillVirtualServerMenu(node.TopMenu);

					SnapinHtmlNode cNode = (SnapinHtmlNode)node;
					if (base.IsLocalLink(cNode.Href) && base.NeedReload(cNode.Href))
					{
						StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
						sb.Append("<root>");
						sb.AppendFormat("<top><name>{0}</name><description>{1}</description><icon>{2}</icon><background>{3}</background></top>", XSLTHelper.HtmlEncode(cNode.DisplayName), "", "Images/VirtualServer-Icon-37x37.gif", "Images/Virtual-Server-Back.gif");
						sb.Append("<tabs><buttons>");
						sb.AppendFormat("<button id=\"{0}\">{1}</button>", (int)tab.site_data, GetString("XSLT_CFTAB_SITES"));
	
						sb.AppendFormat("<button id=\"{0}\">{1}</button>", (int)tab.front_end, GetString("XSLT_CFTAB_FRONT_END"));
	
						// tab.site_config_agent is 3, so the agent button gets id 4.
						int index = (int)tab.site_config_agent + 1;
						if (IsManagementPersist)
						{
							sb.AppendFormat("<button id=\"{0}\">{1}</button>", (int)tab.site_config, GetString("XSLT_CFTAB_CFLINKS"));
							sb.AppendFormat("<button id=\"{0}\">{1}</button>", index, "*ConfigSet Agent");
                            
						}
						sb.Append("</buttons>");

						//front_end
						Server server = (Server)node.Tag;
						sb.AppendFormat("<tab id=\"{0}\"><content>", (int) tab.front_end);
						sb.Append("<columns>");
						sb.Append("<icon/>");
						sb.AppendFormat("<column>{0}</column>", GetString("XSLT_FETAB_NAME"));
						sb.AppendFormat("<column>{0}</column>", GetString("XSLT_CFTAB_URL"));
						sb.AppendFormat("<column>{0}</column>", GetString("XSLT_FETAB_STATE"));
						sb.Append("</columns>");
						// Front ends are loaded only for a server with a stored ID and a working
						// store connection. Otherwise the tab has headers but no rows.
						if (server.ID != string.Empty && base.Connect((ConfigurationStoreBase) m_EConfigurator))
						{
							Servers wfeServers = new Servers();
							wfeServers.Add(server);
							foreach(SPServerInfo wfeServer in m_EConfigurator.LoadFrontEndServersById(server.ID))
								wfeServers.Add(wfeServer);

							foreach (Server wfe in wfeServers)
							{
								sb.Append("<frontendserver>");
								sb.AppendFormat("<icon>{0}</icon>", "Images/server.gif");
								sb.AppendFormat("<param>{0}</param>", XSLTHelper.HtmlEncode(wfe.ServerName));
								string protocol = wfe.NeedEncryption?"https://":"http://";
								sb.AppendFormat("<param>{0}{1}:{2}</param>",protocol , XSLTHelper.HtmlEncode(wfe.ServerName), wfe.Port);
								sb.AppendFormat("<param>{0}</param>", GetSPState(wfe));
								sb.Append("</frontendserver>");
							}
						}
						sb.Append("</content></tab>");
						
						//sites
						sb.AppendFormat("<tab id=\"{0}\"><content>", (int) tab.site_data);
						sb.Append("<columns>");
						sb.Append("<icon/>");
						sb.AppendFormat("<column>{0}</column>", GetString("XSLT_CFTAB_NAME"));
						sb.AppendFormat("<column>{0}</column>", GetString("XSLT_CFTAB_URL"));
						sb.AppendFormat("<column>{0}</column>", GetString("XSLT_CFTAB_TYPE"));
						sb.Append("</columns>");
						foreach (SnapinHtmlNode child in node.ChildNodes)
						{
							SPSite site = (SPSite)child.Tag2;
							sb.Append("<configsettarget>");
							sb.AppendFormat("<icon>{0}</icon>", (site.IsPortalSite)?"Images/portal-site.gif":"Images/site.gif");
							sb.AppendFormat("<param>{0}</param>", XSLTHelper.HtmlEncode(site.Name));
							sb.AppendFormat("<param>{0}</param>", site.Url);
							sb.AppendFormat("<param>{0}</param>", (site.IsPortalSite)?GetString("XSLT_CFTAB_PORTAL"):GetString("XSLT_CFTAB_TOP"));
							sb.Append("</configsettarget>");
						}
						sb.Append("</content></tab>");
						//CF links
						FillLinks(node, sb, (int)tab.site_config, true);
						//agent CF links
						FillConfigSetAgent(node, sb,index);
						sb.Append("</tabs>");
						sb.Append("</root>");
					
				
						base.Transform(sb.ToString(), "links.xslt", cNode.Href);
					}
				}
				else
					SaveLinksOptions(ref m_currentVSTabId);
			}catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}
			finally
			{
				if (show)
					RefreshBrowserView(((SnapinHtmlNode)node).Href);
				
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}

		private void FillConfigSetAgent(SnapinNode node, StringBuilder xml,  int tabId)
		{
        
		}


		/// <summary>
		/// Stopped gives "*Stopped" and "(*Start)", Running gives "*Started" and "(*Restart)", and
		/// every other state gives two empty strings.
		/// </summary>
		private void GetServiceStatusStr(ServiceControllerStatus status, out string curr, out string next)
		{
			switch (status)
			{
				case ServiceControllerStatus.Stopped :
					curr = "*Stopped";
					next = "(*Start)";
					break;
				case ServiceControllerStatus.Running :
					curr = "*Started";
					next = "(*Restart)";
					break;
				default :
					curr = string.Empty;
					next = string.Empty;
					break;
			}
		}

		/// <summary>
		/// Plain navigation to the node's Href on show. Hiding does nothing here.
		/// </summary>
		private void simple_ShowEvent(SnapinNode node, bool show, int scopeHandler)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			if (show)
				Navigate(((SnapinHtmlNode)node).Href);
		}

		/// <summary>
		/// Builds a site page with only the config-link tab. Portal sites get no icon element. The
		/// stylesheet receives m_currentSPTabId as selectedTabId so the page opens on the
		/// remembered tab, and hiding stores the tab again.
		/// </summary>
		private void siteNode_ShowEvent(SnapinNode node, bool show, int scopeHandler)
		{
			
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				if (show)
				{
					SnapinHtmlNode cNode = (SnapinHtmlNode)node;
					if (base.IsLocalLink(cNode.Href) && base.NeedReload(cNode.Href))
					{
						StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
						sb.Append("<root>");
						sb.Append("<top>");
						sb.AppendFormat("<name>{0}</name><description>{1}</description>", XSLTHelper.HtmlEncode(cNode.DisplayName), "");
						SPSite curSite = node.Tag2 as SPSite;
						
						if (!curSite.IsPortalSite)
							sb.AppendFormat("<icon>{0}</icon>", "Images/Site-Icon-37x37.gif");
						
						
						sb.Append("</top>");
						sb.Append("<tabs><buttons>");

						if (IsManagementPersist)
							sb.AppendFormat("<button id=\"{0}\">{1}</button>", (int)tab.site_config, GetString("XSLT_CFTAB_CFLINKS"));
                    
						sb.Append("</buttons>");
						FillLinks(node, sb, (int)tab.site_config, true);
                        
						sb.Append("</tabs>");
						sb.Append("</root>");
						XsltArgumentList xslArgs = new XsltArgumentList();
						xslArgs.AddParam("selectedTabId", "", m_currentSPTabId);

						base.Transform(sb.ToString(), xslArgs, "links.xslt", cNode.Href);
					}
				}
				else
				{
					SaveLinksOptions(ref m_currentSPTabId);
				}
			}catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}
			finally
			{
				if (show)
					RefreshBrowserView(((SnapinHtmlNode)node).Href);
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}

		}

		
	}
}
