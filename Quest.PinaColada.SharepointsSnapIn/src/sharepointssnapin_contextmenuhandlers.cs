/*
 * Handles the context menu commands of every node kind. A handler casts sender to SnapinMenuItem,
 * logs its display name, maps CommandID to an administration page and sends the node's browser
 * there, either through GoToUrl or through SimpleNavigateCommandHandler (site root) or
 * CommonNavigateCommandHandler (site layouts). RootMenu_Handler also removes servers, runs
 * discovery, creates gathering jobs, edits virtual server properties and asks the reporting
 * snap-in for a report, and SharedDocumentsMenu_Handler can delete a list through the Lists web
 * service. Failures are logged and shown through ExceptionHandler, and the wait cursor is put back
 * at the end.
 */
using System;
using System.Collections;

using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Principal;

using System.ServiceProcess;

using System.Web.Services;
using System.Web.Services.Protocols;
using System.Net;

using Microsoft.Win32;
using System.Runtime.InteropServices;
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
		/// Browse starts true with default.aspx, and commands that do not open a page set it to
		/// false. The navigating commands append the page directly to AdministrationUrl, with no
		/// separator. An unrecognized id, CAMenuCmd.WinSPServices included, still opens
		/// default.aspx.
		/// </summary>
		private void RootMenu_Handler(object sender, SnapinMenuEventArgs e)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				SnapinMenuItem mi = (SnapinMenuItem) sender;
				LogInfo(GetString("INFO_SPS_MENU_COMMAND", mi.DisplayName));
				SnapinNode node = e.Node;
				bool Browse = true;
				string page = "default.aspx";
				switch (mi.CommandID)
				{

					case IDC_SERVERREMOVE :
						Browse = false;
						// DeleteServer asks for confirmation itself.
						DeleteServer(node);
						break;
					case IDC_SEARCH :
						Browse = false;

						UIManager um = new UIManager();
						Servers serversToAdd = new Servers();
						
						((PrimarySnapinView)m_godNode.SnapIn).ConnectionCanceled = false;
						// The && order means the wizard runs only after Connect succeeds and the
						// servers are saved only if the wizard returned at least one.
						if (Connect() && um.RunServersDiscoveryWizard(base.ParentWindowHwnd, serversToAdd) && serversToAdd.Count>0)
						{
							m_IsNewServer = true;
							Configurator.SaveServers(serversToAdd);
							serversToAdd = Configurator.LoadAllServers();
							
							// Rebuilds the Servers node so the new servers appear.
							// servers_RefreshEvent does this only while the node is expanded.
							servers_RefreshEvent(node);
							SetPreconfigForJobAndRun();

						}
						break;
					case (int) VirtualServerMenuCmd.IDC_GATHERSTAT :
						Browse = false;
						if (IsReportingPersist)
						{
							// IsReportingPersist is always true, so this always opens the
							// gathering job wizard for the server in node.Tag.
							NewJob(node);
						}
						break;
					case (int) VirtualServerMenuCmd.IDC_PROPERTIES :
						Browse = false;
						UIManager uim = new UIManager();
						// A server not expanded yet has no SPVirtualServer in Tag2.
						SPVirtualServer vsInfo = node.Tag2 as SPVirtualServer;
						// The fallback hierarchy, with a null parent, serves only for the
						// properties lookup and is not stored in Tag2.
						if (vsInfo == null)
							vsInfo = BuildHierarchy((Server)node.Tag, null);
						SPServerInfo serverInfo = Configurator.GetVirtualServerProperties(vsInfo);
						if (uim.ShowVirtualServerPropertiesDialog(serverInfo))
						{
							Configurator.UpdateVirtualServerProperties(serverInfo);
						}
						break;
					case (int) VirtualServerMenuCmd.IDC_VSINFORMATION :
						Browse = false;
						PrimarySnapinView primarySnapin = (PrimarySnapinView)m_godNode.SnapIn;
						// Property bag sent to the reporting snap-in: its GUID as target, the
						// summary report node, the "vs-report" command and the server ID in
						// braces, so an ID "abc" travels as "{abc}".
						System.Collections.Hashtable properties = new System.Collections.Hashtable(4);
						properties.Add("target", new Guid(SnapinsSharedIdentifiers.SnapinGuid.ReportingSnapin)); 
						properties.Add("value", SnapinsSharedIdentifiers.NodeGuids.Report_Summary);
						properties.Add("command", "vs-report");
						properties.Add("vsid", '{'+((Server)node.Tag).ID+'}');
					
						primarySnapin.DoCommand("vsreport", properties);
						break;
					case (int) CAMenuCmd.SPPortalServer :
						page = "SPS/Default.aspx";
						break;
					case (int) CAMenuCmd.SPAdministrationGroup :
						page = "ntadmingroup.aspx";
						break;
					case (int) CAMenuCmd.Antivir :
						page = "AVAdmin.aspx";
						break;
					case (int) CAMenuCmd.Email :
						page = "globalemailconfig.aspx";
						break;
					case (int) CAMenuCmd.WebServerList :
						page = "wfelist.aspx";
						break;
					case (int) CAMenuCmd.ConfigDB :
						page = "configdb.aspx";
						break;
					case (int) CAMenuCmd.FullTextSearch :
						page = "SearchAdmin.aspx";
						break;
					case (int) CAMenuCmd.AnalysisProc :
						page = "LogUsage.aspx";
						break;
					case (int) CAMenuCmd.Storage :
						page = "Quota.aspx";
						break;
					default :
						break;
				}

				if (Browse)
				{
					SPVirtualServer serverBase = (SPVirtualServer) e.Node.Tag2;
					string directUrl = string.Format("{0}{1}", serverBase.AdministrationUrl, page);
					GoToUrl((SnapinHtmlNode)e.Node, directUrl);
				}
			}
			catch(Exception ex)
			{

				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
				
			}
			finally
			{
				// Clears the new-server flag after every command, whichever branch ran.
				m_IsNewServer = false;
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}


		
		private void VirtualServerMenu_Handler(object sender, SnapinMenuEventArgs e)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			SnapinMenuItem mi = (SnapinMenuItem) sender;
			LogInfo(GetString("INFO_SPS_MENU_COMMAND", mi.DisplayName));
			string page = "";
			m_commonUrl = false;
			switch (mi.CommandID)
			{
				case (int) VirtualServerMenuCmd.IDC_CENTERADMIN :
					page = "VSSettings.aspx";
					break;
				case (int) VirtualServerMenuCmd.IDC_CREATETOPLEVEL :
					m_commonUrl = true;
					page = "scsignup.aspx";
					break;
				case (int) VirtualServerMenuCmd.IDC_CONFIGSELFSITE :
					page = "configssc.aspx";
					break;
				case (int) VirtualServerMenuCmd.IDC_CONFIGAUTODEL:
					page = "DeleteSiteConfig.aspx";
					break;
				case (int) VirtualServerMenuCmd.IDC_VIRTSERVSET :
					page = "vsgeneralsettings.aspx";
					break;
				default :
					break;
			}//switch
			try
			{
				SPVirtualServer serverBase = (SPVirtualServer) e.Node.Tag2;
				string directUrl = "";

				if (!m_commonUrl)
				{
					directUrl = string.Format("{0}/{1}?VirtualServer={2}", serverBase.AdministrationUrl, page, serverBase.Url);
				}
				else
				{
					directUrl = string.Format("{0}/_layouts/{1}/{2}", serverBase.Url, CODEPAGE, page);
				}
				GoToUrl((SnapinHtmlNode)e.Node, directUrl);
			}
			catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SPSNAPIN_SOME_ACTION"),ex));
			}
			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}
		

		
		/// <summary>
		/// Takes one of three routes. Delete opens deleteweb.aspx under layouts and then clears the
		/// cached pages of the node and its parent. The home page opens the site root when a
		/// template is installed and templatepick.aspx under layouts when none is. Every other id
		/// opens a layouts page.
		/// </summary>
		private void SiteMenu_Handler(object sender, SnapinMenuEventArgs e)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				SnapinMenuItem mi = (SnapinMenuItem)sender;
				LogInfo(GetString("INFO_SPS_MENU_COMMAND", mi.DisplayName));
				SnapinNode node = e.Node;
				SPSite site = (SPSite) node.Tag2;

				string page = "settings.aspx";
				bool Browse = false;
				bool HomeBrowse = false;
				switch (mi.CommandID)
				{
					case (int) SiteMenuCmd.IDC_SITESET :
						page = "settings.aspx";
						break;
					case (int) SiteMenuCmd.IDC_SITEADMIN :
						page = "webadmin.aspx";
						break;
					case (int) SiteMenuCmd.IDC_NEWLIST :
						page = "create.aspx";
						break;
					case (int) SiteMenuCmd.IDC_NEWSUBSITE :
						page = "newsbweb.aspx";
						break;
					case (int) SiteMenuCmd.IDC_SITE_DELETE:
						page = "deleteweb.aspx";
						HomeBrowse = true;
						break;
					case (int) SiteMenuCmd.IDC_HOMEPAGE :
						// A separate SPBrowser, set up from the site's virtual server alone,
						// checks the template, so the shared m_browser is left as it was.
						SPBrowser spb = new SPBrowser();
						spb.Intialize(site.VirtualServer);
						if (!spb.IsTemplateInstalledForSpecifiedSite(site))
							page = "templatepick.aspx";
						else
						{
							Browse = true;
							page = "default.aspx";
						}
						break;
					default :
						break;
				}
				if (HomeBrowse)
				{
					CommonNavigateCommandHandler(e, page);
					SnapinHtmlNode parent  = (SnapinHtmlNode)node.Parent;
					SnapinHtmlNode _node  = (SnapinHtmlNode) node;
					ClearHtmlCache(parent.Href);
					ClearHtmlCache(_node.Href);
					
				}
				else if (Browse )
				{
					SimpleNavigateCommandHandler(e, page);
				}
				else
				{
					CommonNavigateCommandHandler(e, page);
				}
					
				
			}catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}

			System.Windows.Forms.Cursor.Current = Cursors.Default;

		}
		
		/// <summary>
		/// The home page opens default.aspx at the site root, and every other id opens a layouts
		/// page of the owning site.
		/// </summary>
		private void PortalSiteMenu_Handler(object sender, SnapinMenuEventArgs e)
		{

			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				SnapinMenuItem mi = (SnapinMenuItem)sender;
				LogInfo(GetString("INFO_SPS_MENU_COMMAND", mi.DisplayName));
				SnapinNode node = e.Node;
				
				string page="settings.aspx";
				bool Browse = false;
				switch (mi.CommandID)
				{
					case (int) PortalSiteMenuCmd.IDC_SITESET :
						page = "settings.aspx";
						break;
					case (int) PortalSiteMenuCmd.IDC_CONFIGSEARCH_AND_INDEXING :
						page = "SearchSettings.aspx";
						break;
					case (int) PortalSiteMenuCmd.IDC_MANAGEPROFILEDB :
						page = "ProfMain.aspx";
						break;
					case (int) PortalSiteMenuCmd.IDC_MANAGEAUDIENCES :
						page = "Audience_Main.aspx";
						break;
					case (int) PortalSiteMenuCmd.IDC_MANAGEPERSONALSITES :
						page = "PersonalSites.aspx";
						break;
					case (int) PortalSiteMenuCmd.IDC_MANAGEALERTSETTINGS :
						page = "AlertsAdmin.aspx";
						break;
					case (int) PortalSiteMenuCmd.IDC_HOMEPAGE :
						page = "default.aspx";
						Browse = true;
						break;
					default :
						break;
				}

				if (Browse)
					SimpleNavigateCommandHandler(e, page);
				else
					CommonNavigateCommandHandler(e, page);

			}catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}
			
			System.Windows.Forms.Cursor.Current = Cursors.Default;

		}
		

		/// <summary>
		/// IDC_MANAGEUSERS has no case of its own, so it reaches the default branch and user.aspx,
		/// as any unknown id does.
		/// </summary>
		private void UserMenu_Handler(object sender, SnapinMenuEventArgs e)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				SnapinMenuItem mi = (SnapinMenuItem) sender;
				LogInfo(GetString("INFO_SPS_MENU_COMMAND", mi.DisplayName));
				SnapinNode node = e.Node;
				
				string page ="";

				switch (mi.CommandID)
				{
					case (int) UsersMenuCmd.IDC_NEWSITEUSER :
						page = "aclinv.aspx";
						break;
					case (int) UsersMenuCmd.IDC_NEWSITEGROUP :
						page = "addrole.aspx";
						break;
					case (int) UsersMenuCmd.IDC_MANAGESITEGROUPS :
						page = "role.aspx";
						break;
					case (int) UsersMenuCmd.IDC_MANAGECROSSSITEGROUPS:
						page = "mygrps.aspx";
						break;
					case (int) UsersMenuCmd.IDC_MANAGEANONYMOUSACCESS :
						page = "setanon.aspx";
						break;
					default :
						page = "user.aspx";
						break;
				}
				CommonNavigateCommandHandler(e, page);
			}
			catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}

			System.Windows.Forms.Cursor.Current = Cursors.Default;

		}
		
		/// <summary>
		/// The URL is built from the virtual server of the SPSite in the parent node's Tag2, not
		/// from the site URL. This relies on the users node sitting directly under its site node,
		/// as AddUsersNode places it. An unknown id leaves the page empty, so the URL ends with a
		/// slash.
		/// </summary>
		private void PortalUserMenu_Handler(object sender, SnapinMenuEventArgs e)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				SnapinMenuItem mi = (SnapinMenuItem) sender;
				LogInfo(GetString("INFO_SPS_MENU_COMMAND", mi.DisplayName));
				SnapinNode node = e.Node;
				string page = "";
				switch (mi.CommandID)
				{
					case (int) PortalUsersMenuCmd.IDC_NEWSITEUSER :
						page = "spsaclinv.aspx";
						break;
					case (int) PortalUsersMenuCmd.IDC_NEWSITEGROUP :
						page = "spaddrole.aspx";
						break;
					case (int) PortalUsersMenuCmd.IDC_MANAGEUSERS :
						page = "User.aspx";
						break;
					case (int) PortalUsersMenuCmd.IDC_MANAGESITEGROUPS:
						page = "role.aspx";
						break;
					case (int) PortalUsersMenuCmd.IDC_MANAGEANONYMOUSACCESS :
						page = "spanon.aspx";
						break;
					default :
						break;
				}
				SPSite site = (SPSite) e.Node.Parent.Tag2;
				string directUrl = "";
				directUrl = string.Format("{0}/_layouts/{1}/{2}",site.VirtualServer.Url, CODEPAGE,page);
				GoToUrl((SnapinHtmlNode)e.Node, directUrl);

			}
			catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}

			System.Windows.Forms.Cursor.Current = Cursors.Default;

		}


		/// <summary>
		/// The page starts as viewlsts.aspx, so an unknown id still opens the list overview.
		/// </summary>
		private void DocsAndListsMenu_Handler(object sender, SnapinMenuEventArgs e)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				SnapinMenuItem mi = (SnapinMenuItem) sender;
				LogInfo(GetString("INFO_SPS_MENU_COMMAND", mi.DisplayName));
				SnapinNode node = e.Node;
				string page = "viewlsts.aspx";

				switch (mi.CommandID)
				{
					case (int) DocsAndListsMenuCmd.IDC_CREATELIST :
						page = "create.aspx";
						break;
					case (int) DocsAndListsMenuCmd.IDC_BROWSE :
						page = "viewlsts.aspx";
						break;
					case (int) DocsAndListsMenuCmd.IDC_MODIFYSITE :
						page = "mcontent.aspx";
						break;
					default :
						break;
				}
				CommonNavigateCommandHandler(e, page);
			}
			catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}

			System.Windows.Forms.Cursor.Current = Cursors.Default;

		}
		
		/// <summary>
		/// BaseType=1 on both pages narrows them to one list kind. The other list menus use 0, 3, 4
		/// and 5.
		/// </summary>
		private void DocLibMenu_Handler(object sender, SnapinMenuEventArgs e)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				SnapinMenuItem mi = (SnapinMenuItem) sender;
				LogInfo(GetString("INFO_SPS_MENU_COMMAND", mi.DisplayName));
				SnapinNode node = e.Node;
				string page = "viewlsts.aspx";

				switch (mi.CommandID)
				{
					case (int) DocLibMenuCmd.IDC_CREATEDOCLIB :
						page = "create.aspx?BaseType=1";
						break;
					case (int) DocLibMenuCmd.IDC_BROWSE :
						page = "viewlsts.aspx?BaseType=1";
						break;
					default :
						break;
				}
				CommonNavigateCommandHandler(e, page);
			}
			catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}

			System.Windows.Forms.Cursor.Current = Cursors.Default;

		}
		

		/// <summary>
		/// Same pattern as the document library handler, with BaseType=0.
		/// </summary>
		private void GenericListsMenu_Handler(object sender, SnapinMenuEventArgs e)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				SnapinMenuItem mi = (SnapinMenuItem) sender;
				LogInfo(GetString("INFO_SPS_MENU_COMMAND", mi.DisplayName));
				SnapinNode node = e.Node;
				string page = "viewlsts.aspx";

				switch (mi.CommandID)
				{
					case (int) GenericListsMenuCmd.IDC_CREATE :
						page = "create.aspx?BaseType=0";
						break;
					case (int) GenericListsMenuCmd.IDC_BROWSE :
						page = "viewlsts.aspx?BaseType=0";
						break;
					default :
						break;
				}
				CommonNavigateCommandHandler(e, page);
			}
			catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}

			System.Windows.Forms.Cursor.Current = Cursors.Default;

		}
		
		/// <summary>
		/// Create opens new.aspx with fixed template and base type values, and browse opens
		/// viewlsts.aspx with BaseType=3.
		/// </summary>
		private void DiscBoardsMenu_Handler(object sender, SnapinMenuEventArgs e)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				SnapinMenuItem mi = (SnapinMenuItem) sender;
				LogInfo(GetString("INFO_SPS_MENU_COMMAND", mi.DisplayName));
				SnapinNode node = e.Node;
				string page = "viewlsts.aspx";

				switch (mi.CommandID)
				{
					case (int) DiscBoardsMenuCmd.IDC_CREATE :
						page = "new.aspx?ListTemplate=108&ListBaseType=3";
						break;
					case (int) DiscBoardsMenuCmd.IDC_BROWSE :
						page = "viewlsts.aspx?BaseType=3";
						break;
					default :
						break;
				}
				CommonNavigateCommandHandler(e, page);
			}
			catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}

			System.Windows.Forms.Cursor.Current = Cursors.Default;

		}
		
		/// <summary>
		/// Same pattern for surveys, with BaseType=4 for browsing.
		/// </summary>
		private void SurveysMenu_Handler(object sender, SnapinMenuEventArgs e)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				SnapinMenuItem mi = (SnapinMenuItem) sender;
				LogInfo(GetString("INFO_SPS_MENU_COMMAND", mi.DisplayName));
				SnapinNode node = e.Node;
				string page = "viewlsts.aspx";
				switch (mi.CommandID)
				{
					case (int) SurveysMenuCmd.IDC_CREATE :
						page = "new.aspx?ListTemplate=102&ListBaseType=4";
						break;
					case (int) SurveysMenuCmd.IDC_BROWSE :
						page = "viewlsts.aspx?BaseType=4";
						break;
					default :
						break;
				}
				CommonNavigateCommandHandler(e, page);
			}
			catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}

			System.Windows.Forms.Cursor.Current = Cursors.Default;

		}
		
		/// <summary>
		/// Same pattern for issue lists, with BaseType=5 for browsing.
		/// </summary>
		private void IssuesMenu_Handler(object sender, SnapinMenuEventArgs e)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				SnapinMenuItem mi = (SnapinMenuItem) sender;
				LogInfo(GetString("INFO_SPS_MENU_COMMAND", mi.DisplayName));
				SnapinNode node = e.Node;
				string page = "viewlsts.aspx";

				switch (mi.CommandID)
				{
					case (int) IssuesMenuCmd.IDC_CREATE :
						page = "new.aspx?ListTemplate=1100&ListBaseType=5";
						break;
					case (int) IssuesMenuCmd.IDC_BROWSE :
						page = "viewlsts.aspx?BaseType=5";
						break;
					default :
						break;
				}
				CommonNavigateCommandHandler(e, page);
			}
			catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}

			System.Windows.Forms.Cursor.Current = Cursors.Default;

		}
		
		/// <summary>
		/// The node's Tag2 must be the SPList set by MakeListNode. Browse goes straight to the list
		/// view over plain http on the server's host and port, the three settings pages go through
		/// layouts with the list ID in URL-encoded braces, and delete changes data without opening
		/// any page.
		/// </summary>
		private void SharedDocumentsMenu_Handler(object sender, SnapinMenuEventArgs e)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				SnapinMenuItem mi = (SnapinMenuItem) sender;
				LogInfo(GetString("INFO_SPS_MENU_COMMAND", mi.DisplayName));
				SnapinNode node = e.Node;
				SPList list = (SPList)node.Tag2;
				Server server = FindServer(node);
				string page = "";
				switch (mi.CommandID)
				{
					case (int) SharedDocsMenuCmd.IDC_BROWSE :
						page =  "http://" + server.AccessHostName + ":" + server.Port + list.ViewUrl;
						break;
					case (int) SharedDocsMenuCmd.IDC_CUSTOMIZE :
						page = string.Format("listedit.aspx?List=%7B{0}%7D", list.ID);
						break;
					case (int) SharedDocsMenuCmd.IDC_CHANGEGS:
						page = string.Format("LstSetng.aspx?List=%7B{0}%7D", list.ID);
						break;
					case (int) SharedDocsMenuCmd.IDC_CHANGEPERM:
						page = string.Format("ShrOpt.aspx?obj=%7B{0}%7D,doclib", list.ID);
						break;
					case (int) SharedDocsMenuCmd.IDC_DELETE :
						page = "viewlsts.aspx";
						DialogResult rs = MessageBox.Show(GetString("SPSNAPIN_DELETELIST_MESSAGE"), node.DisplayName,
							MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
						if (rs == DialogResult.OK)
						{
							SPSite site = FindSPSite(node);
							// The Lists service is addressed at the owning site's URL. Stored
							// credentials lose their domain prefix, so "CORP\svc" becomes "svc",
							// and the domain comes from server.Domain instead.
							Quest.SharePoint.Core.Search.Lists listService = new Quest.SharePoint.Core.Search.Lists(site.Url);
							if (!server.DataServerUseCurrentCredentials)
							{
								string configUser = server.DataServerUserName;
								int index = configUser.IndexOf("\\");
								if (index >= 0)
								{
									configUser = configUser.Substring(index + 1);
								}
								NetworkCredential netCredentials = new NetworkCredential(configUser, server.DataServerUserPsw, server.Domain);
								
								listService.Credentials = netCredentials;
							}
							else
							{
								listService.Credentials = CredentialCache.DefaultCredentials;
							}
							// The list is deleted by name. Only after the call returns is the node
							// removed and the parent's cached page cleared.
							listService.DeleteList(list.Name);
							SnapinNode parent = node.Parent;
							node.Remove();
							CleanCacheBeforeRemove(node);
							
							ClearHtmlCache(((SnapinHtmlNode)parent).Href);
							// An emptied container gets its expander back so it can be expanded
							// and fetched again.
							if (parent.ChildNodes.Count == 0)
								parent.IsPlus = true;
							parent.Refresh();
						}
						break;
					default :
						break;
				}
				if (mi.CommandID == (int) SharedDocsMenuCmd.IDC_BROWSE)
				{
					page = page.Replace(" ", "%20");
					GoToUrl((SnapinHtmlNode)node,page);
				}
				else if (mi.CommandID != (int) SharedDocsMenuCmd.IDC_DELETE)
					CommonNavigateCommandHandler(e, page);
			}
			catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}

			System.Windows.Forms.Cursor.Current = Cursors.Default;

		}

		/// <summary>
		/// There is no default branch, so an unknown id leaves the page empty and opens the bare
		/// layouts folder.
		/// </summary>
		private void AreasMenu_Handler(object sender, SnapinMenuEventArgs e)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				SnapinMenuItem mi = (SnapinMenuItem) sender;
				LogInfo(GetString("INFO_SPS_MENU_COMMAND", mi.DisplayName));
				SnapinNode node = e.Node;
				string page = "";
				switch (mi.CommandID)
				{
					case (int) AreasMenuCmd.CreateSubarea :
						page = "spnewcategory.aspx";
						break;
					case (int) AreasMenuCmd.AddListing :
						page = "spnewlisting.aspx";
						break;
					case (int) AreasMenuCmd.ChangeSettings :
						page = "SPEditCategory.aspx";
						break;
					case (int) AreasMenuCmd.ManageSecirity:
						page = "PortalSettings.aspx";
						break;
					case (int) AreasMenuCmd.ManageContent :
						page = "spsviewlsts.aspx";
						break;
				}
				CommonNavigateCommandHandler(e, page);
			}
			catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}

			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}

		#region CFMenu
		/// <summary>
		/// Receives the config-set items and the task parent items and takes no action on them.
		/// </summary>
		protected void CFMenu_Handler(object sender, SnapinMenuEventArgs e)
		{
			
		}
		#endregion

		/// <summary>
		/// Both ids open layouts pages of the site above the subsites container, and
		/// mngsubwebs.aspx is also the default.
		/// </summary>
		private void SitesParentNodeMenu_Handler(object sender, SnapinMenuEventArgs e)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				SnapinMenuItem mi = (SnapinMenuItem) sender;
				LogInfo(GetString("INFO_SPS_MENU_COMMAND", mi.DisplayName));
				SnapinNode node = e.Node;
				string page = "mngsubwebs.aspx";

				switch (mi.CommandID)
				{
					case (int) SitesParentNodeMenuCmd.IDC_MANAGESITES :
						page = "mngsubwebs.aspx";
						break;
					case (int) SitesParentNodeMenuCmd.IDC_CREATESITE :
						page = "newsbweb.aspx";
						break;
					default :
						break;
				}
				CommonNavigateCommandHandler(e, page);
			}
			catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}

			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}


	}
}
