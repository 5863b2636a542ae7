/*
 * Forms the core of a console snap-in that browses SharePoint servers. The constructor binds the
 * enterprise SharePoint configuration store and hooks the node-expansion, browser and deactivate
 * events, and the rest happens in two expansion stages. Expanding the root node adds a Servers
 * node whose Tag2 holds an EnterpriseSharePoint root. Expanding the Servers node builds every
 * shared menu item list, may run a server discovery wizard, and adds one child per stored server,
 * with the Server kept in Tag. Helpers then walk up the parents to find the SPSite,
 * SPVirtualServer or Server a node belongs to, build page URLs from it and point the result-pane
 * browser there.
 */
using System;
using System.Collections;
using System.Text;

using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Principal;
using System.Threading;

using System.ServiceProcess;

using System.Web.Services;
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
	[	Guid("B219CFED-BAFC-4317-9C29-58970536C0EC"), 
		ProgId("Quest.PinaColada.SharepointSnapin"),
		SnapinRegistration("Quest.PinaColada.SharepointSnapin")]	
	public partial class SharepointsSnapin : SnapinBase
	{
		private const int CODEPAGE = 1033;
		private const int IDC_ADDSERVER = 1001;
		/// <summary>
		/// Command id of the search item on the Servers node. RootMenu_Handler answers it by
		/// running the server discovery wizard, and SharepointsSnapin_OnCommand can trigger the
		/// same path when another snap-in sends this number as an "mmc-command" value.
		/// </summary>
		private const int IDC_SEARCH = 1002;
		/// <summary>
		/// Command id of the remove-server item. It is placed on virtual server menus by
		/// CreateVirtualServerMenu and also by the fallback menu that OnVirtualServerExpand builds
		/// after a failed expansion. RootMenu_Handler routes it to DeleteServer.
		/// </summary>
		private const int IDC_SERVERREMOVE = 4001;
		private const string IDT_SITESNODE = "Sites";
		private const string PinaColadaRegKey = "SOFTWARE\\LORLEFEN\\Pina Colada";

		/// <summary>
		/// OnVirtualServerExpand creates a new SPBrowser here, and InitializeBrowser re-points it
		/// before each list or subsite query. Expanding a list container or a subsites container
		/// therefore needs a virtual server expansion to have run first.
		/// </summary>
		private SPBrowser m_browser;
		private bool m_browser_initialized = false;
		/// <summary>
		/// Enterprise SharePoint and reporting configuration stores, fetched again on every
		/// root-node expansion. The reporting store supplies the uptime settings and the enterprise
		/// store supplies the front-end server lists for the virtual server page.
		/// </summary>
		private IEnterpriseSharePointConfigurationStore m_EConfigurator;
		private IReportingConfigurationStore m_RPConfigurator;
		/// <summary>
		/// Hold the GUIDs of nodes whose children are already built. OnVirtualServerExpand skips
		/// any virtual server whose GUID is in m_VSConstructed. CleanCacheBeforeRemove takes GUIDs
		/// out again, which lets a refresh rebuild the node.
		/// </summary>
		private ArrayList m_SPConstructed = new ArrayList();
		private ArrayList m_VSConstructed = new ArrayList();
		/// <summary>
		/// Remembered tab ids for the virtual server, Servers and site pages. SaveLinksOptions
		/// updates them when a page is left, and SwitchTab replays them when that page loads again.
		/// </summary>
		private int m_currentVSTabId = 0;
		private int m_currentESPTabId = 0;
		/// <summary>
		/// Starts at 2, the value of tab.site_config, so a site page first opens on its config-link
		/// tab. siteNode_ShowEvent also passes it to the stylesheet as selectedTabId.
		/// </summary>
		private int m_currentSPTabId = 2;
		/// <summary>
		/// Uptime tracking settings, filled by GetUptimeTrackingInfo when the reporting store
		/// connects. They stay 0, "" and 0 otherwise. SetUptimeTrackingInfo copies them into the
		/// Servers page inputs.
		/// </summary>
		private int m_UpInterval = 0;
		private string m_UpPath = "";
		private int m_UpSize = 0;
		/// <summary>
		/// Set after the discovery wizard saves new servers. RootMenu_Handler resets it in its
		/// finally block, so it stays true only while that command is running.
		/// </summary>
		private bool m_IsNewServer = false;
		/// <summary>
		/// Created in the signaled state by the constructor.
		/// </summary>
		private ManualResetEvent m_CsaOpComplete;
		/// <summary>
		/// Lets the discovery wizard open by itself at most once. It is cleared before the wizard
		/// runs and also by an incoming "mmc-command".
		/// </summary>
		private bool m_ShowWizard = true;
		private bool m_rpt_logged = false;
		private bool m_mngr_logged = false;

		/// <summary>
		/// Prebuilt menu item lists, one per kind of node. The Create... methods append to them
		/// when the Servers node expands, FillMenu copies them into node menus, and ClearMenu
		/// empties them all before a Servers refresh rebuilds them.
		/// </summary>
		private ArrayList m_menuCF_VS = new ArrayList();
		private ArrayList m_menuCF_SP = new ArrayList();
		private ArrayList m_menuCF_ESP = new ArrayList();
		private ArrayList m_menuVirtualServers = new ArrayList();
		private ArrayList m_SPSTask = new ArrayList();
		private ArrayList m_menuSite = new ArrayList();
		private ArrayList m_menuPortalSite = new ArrayList();
		private ArrayList m_menuAreas = new ArrayList();
		private ArrayList m_menuListsAndDocs = new ArrayList();
		private ArrayList m_DocLibMenu = new ArrayList();
		private ArrayList m_GenericListsMenu = new ArrayList();
		private ArrayList m_DiscBoardsMenu = new ArrayList();
		private ArrayList m_SurveysMenu = new ArrayList();
		private ArrayList m_IssuesMenu = new ArrayList();
		private ArrayList m_SharedDocumentsMenu = new ArrayList();
		private ArrayList m_menuSitesParentNode = new ArrayList();
		private ArrayList m_menuUsers = new ArrayList();
		private ArrayList m_fullMenuUsers = new ArrayList();
		private ArrayList m_menuPortalUsers = new ArrayList();

		/// <summary>
		/// Chosen again on every VirtualServerMenu_Handler call. When true, the page is built as a
		/// layouts URL on the virtual server itself instead of on the administration site.
		/// </summary>
		private bool m_commonUrl = false;
		/// <summary>
		/// Set by the F5 button click handler and consumed by browser_event_DownloadComplete.
		/// </summary>
		private bool m_isF5 = false;

		/// <summary>
		/// Typed view of the base m_Configurator, which the constructor sets to the enterprise
		/// SharePoint store.
		/// </summary>
		private IEnterpriseSharePointConfigurationStore Configurator
		{
			get
			{
				return (IEnterpriseSharePointConfigurationStore) m_Configurator;
			}
		}

		/// <summary>
		/// Sets up logging first so the constructor's own log lines work, then binds the
		/// configuration store, subscribes the base events, names the static node and points help
		/// at the shared help file.
		/// </summary>
		public SharepointsSnapin()
		{
			base.IsDynamicImages = false;
			m_Logger = Logger.Instances("Quest.PinaColada.SharepointsSnapin");
			LogInfo(GetString("INFO_SPSNAPIN_CONSTRUCTOR"));
			// The store is assigned before any handler is hooked, so Configurator is valid when
			// BeforeNodeExpanded reaches the Servers branch.
			m_Configurator = (ConfigurationStoreBase) ConfigurationStores.GetInstanceForEnterpriseSharePointActivity();
			base.BeforeNodeExpanded += new NodeExpandHandler(SharepointsSnapin_BeforeNodeExpanded);
			base.BrowserInitialized += new BrowserInitializedHandler(SharepointsSnapin_BrowserInitialized);
			base.Deactivate += new DeactivateHandler(SharepointsSnapin_Deactivate);
			base.StaticNode.DisplayName = GetString("NODE_SPSNAPIN_SERVERS_FREE");
			base.HelpFile = SystemHelper.CommonHelpFile;
			LogInfo(GetString("Info.ESP.HelpPath", base.HelpFile));
			m_CsaOpComplete = new ManualResetEvent(true);
		}

		/// <summary>
		/// Always true, so the gather-statistics command in RootMenu_Handler always goes on to
		/// NewJob.
		/// </summary>
		private bool IsReportingPersist
		{
			get { return true; }
		}

		/// <summary>
		/// Always false, so the config-set task menus, the config-link tab buttons and the link
		/// tabs written by FillLinks are never produced on the paths shown here.
		/// </summary>
		private bool IsManagementPersist
		{
			get { return false; }
		}

		/// <summary>
		/// Command ids of the areas menu, handled by AreasMenu_Handler. The new modifier hides an
		/// inherited member with the same name.
		/// </summary>
		internal new enum AreasMenuCmd :int{
			CreateSubarea		 =	32725,
			AddListing		 =	32726,
			ChangeSettings	 =	32727,
			ManageSecirity	 =	32728,
			ManageContent	 =	32729,
		}

		/// <summary>
		/// Tab ids of the virtual server and site pages.
		/// </summary>
		internal enum tab : int
		{
			/// <summary>
			/// Values 0 to 3 serve as button and tab ids in the generated pages.
			/// virtualServer_ShowEvent gives the agent tab site_config_agent + 1, which is 4.
			/// </summary>
			site_data,
			front_end,
			site_config,
			site_config_agent
		}

		/// <summary>
		/// Items of the config-set task submenus, all bound to CFMenu_Handler. AgentConfig is not
		/// placed on any menu built here.
		/// </summary>
		internal enum CFCmd : int
		{
			CreateAndLink = 32701,
			ExistingLink = 32702,
			Apply = 32703,
			AgentConfig = 32704,
			AgentInstall = 32705,
		}

		/// <summary>
		/// Ids for the discussion boards menu. Each menu kind uses its own numeric range, so one
		/// handler can switch on CommandID without clashing with another menu's ids.
		/// </summary>
		internal enum DiscBoardsMenuCmd : int
		{
			IDC_CREATE = 16401,
			IDC_BROWSE = 16402,
		}

		/// <summary>
		/// Ids for the document library menu, handled by DocLibMenu_Handler.
		/// </summary>
		internal enum DocLibMenuCmd : int
		{
			IDC_CREATEDOCLIB = 16101,
			IDC_BROWSE = 16102,
		}

		/// <summary>
		/// Ids for the documents-and-lists container menu, handled by DocsAndListsMenu_Handler.
		/// </summary>
		internal enum DocsAndListsMenuCmd : int
		{
			IDC_CREATELIST = 2101,
			IDC_BROWSE = 2102,
			IDC_MODIFYSITE = 2103,
		}

		/// <summary>
		/// Ids for the generic lists menu, handled by GenericListsMenu_Handler.
		/// </summary>
		internal enum GenericListsMenuCmd : int
		{
			IDC_CREATE = 16301,
			IDC_BROWSE = 16302,
		}

		/// <summary>
		/// Ids for the issues menu, handled by IssuesMenu_Handler.
		/// </summary>
		internal enum IssuesMenuCmd : int
		{
			IDC_CREATE = 16601,
			IDC_BROWSE = 16602,
		}

		/// <summary>
		/// Ids for the portal site menu, handled by PortalSiteMenu_Handler. IDC_HOMEPAGE goes to
		/// the site root, and every other id goes to a layouts page.
		/// </summary>
		internal enum PortalSiteMenuCmd : int
		{
			IDC_SITESET = 15301,
			IDC_CONFIGSEARCH_AND_INDEXING = 15302,
			IDC_MANAGEPROFILEDB = 15303,
			IDC_MANAGEAUDIENCES = 15304,
			IDC_MANAGEPERSONALSITES = 15305,
			IDC_MANAGEALERTSETTINGS = 15306,
			IDC_HOMEPAGE = 15307,
		}

		/// <summary>
		/// Ids for the users menu of portal sites with unique permissions, handled by
		/// PortalUserMenu_Handler.
		/// </summary>
		internal enum PortalUsersMenuCmd : int
		{
			IDC_NEWSITEUSER = 16701,
			IDC_NEWSITEGROUP = 16702,
			IDC_MANAGEUSERS = 16703,
			IDC_MANAGESITEGROUPS = 16704,
			IDC_MANAGEANONYMOUSACCESS = 16705,
		}

		/// <summary>
		/// Ids for the menu of a single list node, handled by SharedDocumentsMenu_Handler.
		/// </summary>
		internal enum SharedDocsMenuCmd : int
		{
			IDC_BROWSE = 16201,
			IDC_CUSTOMIZE = 16202,
			IDC_CHANGEGS = 16203,
			IDC_CHANGEPERM = 16204,
			IDC_DELETE = 16205,
		}

		/// <summary>
		/// Ids for the site menu, handled by SiteMenu_Handler. IDC_SITE_DELETE and IDC_HOMEPAGE
		/// take their own navigation paths there.
		/// </summary>
		internal enum SiteMenuCmd : int
		{
			IDC_SITESET = 2301,
			IDC_SITEADMIN = 2302,
			IDC_NEWLIST = 2303,
			IDC_NEWSUBSITE = 2304,
			IDC_SITE_DELETE = 2305,
			IDC_HOMEPAGE = 2306,
		}

		/// <summary>
		/// Ids for the subsites container menu, handled by SitesParentNodeMenu_Handler.
		/// </summary>
		internal enum SitesParentNodeMenuCmd : int
		{
			IDC_MANAGESITES = 2401,
			IDC_CREATESITE = 2402,
		}

		/// <summary>
		/// Ids for the surveys menu, handled by SurveysMenu_Handler.
		/// </summary>
		internal enum SurveysMenuCmd : int
		{
			IDC_CREATE = 16501,
			IDC_BROWSE = 16502,
		}

		/// <summary>
		/// Ids shared by the full and the disabled users menus, handled by UserMenu_Handler.
		/// </summary>
		internal enum UsersMenuCmd : int
		{
			IDC_NEWSITEUSER = 2501,
			IDC_NEWSITEGROUP = 2502,
			IDC_MANAGEUSERS = 2503,
			IDC_MANAGESITEGROUPS = 2504,
			IDC_MANAGECROSSSITEGROUPS = 2505,
			IDC_MANAGEANONYMOUSACCESS = 2506,
		}

		/// <summary>
		/// Split between two handlers. RootMenu_Handler takes properties, information and
		/// gather-statistics, and VirtualServerMenu_Handler maps the administration ids to pages.
		/// </summary>
		internal enum VirtualServerMenuCmd : int
		{
			IDC_CENTERADMIN = 2201,
			IDC_CREATETOPLEVEL = 2202,
			IDC_CONFIGSELFSITE = 2203,
			IDC_CONFIGAUTODEL = 2204,
			IDC_VIRTSERVSET = 2205,
			IDC_GATHERSTAT = 2206,
			IDC_PROPERTIES = 2207,
			IDC_VSINFORMATION = 2208,
		}
		
		/// <summary>
		/// Dispatches on the GUID of the node being expanded. The root node gets the Servers child,
		/// and the Servers node gets its menus and server children. servers_RefreshEvent calls this
		/// again with the Servers node to rebuild it, and that rebuild depends on ClearMenu having
		/// emptied the menu lists first.
		/// </summary>
		void SharepointsSnapin_BeforeNodeExpanded(SnapinNode primaryNode)
        {  
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try
            {
				// m_loaded is static, so the GUID line is logged once per process, not once per
				// snap-in instance.
				if ( !m_loaded )
				{
					// Reads the type's own Guid attribute for the log line and falls back to
					// placeholder text if the cast gives null.
					string snapinGUID = typeof (SharepointsSnapin).GetCustomAttributes(typeof(GuidAttribute), true)[0]
						as GuidAttribute == null ? "GUID is unknown" : (typeof (SharepointsSnapin).GetCustomAttributes(typeof(GuidAttribute), true)[0]
						as GuidAttribute).Value;
					LogInfo(GetString("INFO_BEFORE_NODE_EXPANDED", snapinGUID));
					m_loaded = true;
				}
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            if (primaryNode.GUID == new Guid(Common.nodeTypeGuid ))
            {
                // Kept for later use. Refresh and command handlers cast its SnapIn to
                // PrimarySnapinView to reset ConnectionCanceled and to send commands to other
                // snap-ins.
                m_godNode = primaryNode;
                ((PrimarySnapinView) m_godNode.SnapIn).OnCommand += new Quest.MMC.CommandEventHandler(SharepointsSnapin_OnCommand);

                SnapinHtmlNode esNode = AddHtmlChild(m_godNode, GetString("NODE_SPSNAPIN_SERVERS_FREE"),true);
                // This GUID is what routes the next expansion of the new node into the Servers
                // branch below.
                esNode.GUID = SnapinsSharedIdentifiers.NodeGuids.Servers;
				esNode.ContextHelp +=new SnapinNode.ContextHelpHandler(containers_ContextHelp);
                
                esNode.IsPlus = true;

                // An empty-named EnterpriseSharePoint with a null ID acts as the root config-set
                // target. BuildHierarchy parents each SPServer to it, and SetUptimeTrackingInfo
                // and SwitchTab recognize the Servers page by its type.
                EnterpriseSharePoint root = new EnterpriseSharePoint();
                root.Name = string.Empty;
                root.ID = null;

                esNode.Tag2 = root;

				esNode.RefreshEvent += new SnapinNode.RefreshHandler(servers_RefreshEvent);
				esNode.ShowEvent    += new SnapinNode.ShowHandler(servers_ShowEvent);
				esNode.ContextHelp  +=new SnapinNode.ContextHelpHandler(containers_ContextHelp);


				// Uptime settings are read only when the reporting store connects. Otherwise the
				// fields keep their earlier values.
				m_RPConfigurator = ConfigurationStores.GetInstanceForReportingActivity();
				m_EConfigurator = ConfigurationStores.GetInstanceForEnterpriseSharePointActivity();

				if (Connect( (ConfigurationStoreBase) m_RPConfigurator ))
				{
					m_RPConfigurator.GetUptimeTrackingInfo(out m_UpInterval, out m_UpPath, out m_UpSize);
					LogInfo(GetString("Info.ESP.UptimeInfo.Loaded"));
				}

                SetImages(esNode, ImageIndex16.ENTERPRISE_SHAREPOINT);
            }//if GodNode
            else if (primaryNode.GUID == SnapinsSharedIdentifiers.NodeGuids.Servers)
            {
                //preparing site menu
                CreateSiteMenu();
                // Each Create... call appends to its list, so this runs against empty lists on the
                // first expansion and against lists ClearMenu has emptied during a refresh.
                CreatePortalSiteMenu();

                //preparing document/lists menu
                CreateDocsAndListsMenu();
                CreateDocLibMenu();
                CreateGenericListsMenu();
                CreateDiscBoardsMenu();
                CreateSurveysMenu();
                CreateIssuesMenu();
                CreateSharedDocumentsMenu();

                CreateSitesParentNodeMenu();

                CreateFullUsersMenu();
                CreatePortalUsersMenu();
                // Builds the users menu in which every item but the cross-site groups item is
                // disabled. AddUsersNode uses it for sites without unique permissions.
                CreateDisabledUsersMenu();

                //areas
                CreateAreasMenu();
                
                if (IsManagementPersist)
                {
                    //preparing CF menu
                    CreateCFMenu_ESP();
                    CreateCFMenu_SP();
                }
                // The search item goes straight onto the Servers node menu. servers_RefreshEvent
                // clears node.TopMenu before re-entering here, so it is not added twice.
                primaryNode.TopMenu.Add(new Quest.MMC.Menu.SnapinMenuItem(GetString("MENU_SPSNAPIN_SEARCH"),
                    GetString("MENU_SPSNAPIN_SEARCH_DESCRIPTION"), IDC_SEARCH, new Quest.MMC.Menu.SnapinMenuHandler(this.RootMenu_Handler)));
                 
                if (IsManagementPersist)
                    AddCFMenu_ESP(primaryNode.TopMenu);
				// Without a connection, expansion stops with the menus built but no server
				// children.
				if (!Connect())
					return;
                //Launch wizard
				if (Configurator.GetVirtualServersCount() <= 0 && m_ShowWizard == true)
                {
					m_ShowWizard = false;
                    UIManager um = new UIManager();
                    Servers serversToAdd = new Servers();
					((PrimarySnapinView)m_godNode.SnapIn).ConnectionCanceled = false;
					if (um.RunServersDiscoveryWizard(base.ParentWindowHwnd, serversToAdd) && serversToAdd.Count > 0)
                    {
                        m_IsNewServer = true;
                        // New servers are saved before SetPreconfigForJobAndRun marks the stored
                        // gathering jobs and starts the first one's scheduled task.
                        Configurator.SaveServers(serversToAdd);
                        SetPreconfigForJobAndRun();
                    }
                }


                Servers servers = Configurator.LoadAllServers();
                // A null result logs a count of 0 and leaves the node without children.
                if (servers == null)
                {
                    LogInfo(GetString("INFO_SPS_LOADING_SERVERS_FROM_DB", 0));
                    LogInfo(GetString("INFO_SPS_SERVERS_FROM_DB_LOADED"));
                    return;
                }

                LogInfo(GetString("INFO_SPS_LOADING_SERVERS_FROM_DB", servers.Count));
                
                LoadVirtualServers(primaryNode, servers);

                LogInfo(GetString("INFO_SPS_SERVERS_FROM_DB_LOADED"));
            }//if Servers

		    }
		    catch(Exception ex)
		    {
                // A license failure is recognized by comparing the message text with a resource
                // string, and it gets a plain information box instead of the general error
                // handler.
                LogError(ex);
                if (ex.Message == GetString("ERR_LICENSE_NOTFOUND"))
                {
                    MessageBox.Show(GetString("ERR_LICENSE_NOTFOUND_MESSAGE"), ex.Message, MessageBoxButtons.OK,MessageBoxIcon.Information);
                }
                else
                {
                    ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"), ex));
                }
            }
            finally
            {
                // Runs on the early returns as well, so the wait cursor is always reset.
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }
		private static bool m_loaded = false;
		/// <summary>
		/// Adds one node per server, then commits them with a single InsertAll(false).
		/// </summary>
		private void LoadVirtualServers(SnapinNode node, Servers servers)
		{
			foreach (Server server in servers)
			{
				LoadVirtualServer(node, server);
			}
			node.InsertAll(false);
		}
		/// <summary>
		/// Creates the server node showing the Alias, with the Server in Tag. Tag2 stays empty
		/// until OnVirtualServerExpand builds the SPVirtualServer. IsPlus shows an expander
		/// although no children exist yet, so the Expand event can fire.
		/// </summary>
		private void LoadVirtualServer(SnapinNode node, Server server)
		{
			m_Logger.LogInfo(GetString("INFO_SPS_ADDING_SERVER", server.ServerName, server.Domain, base.EnsureNull( server.DataServerUserName )), SeverityEnum.Verbose);

			SnapinHtmlNode vsNode = null;
			vsNode = AddHtmlChild(node, server.Alias,true);
			vsNode.Tag = server;
			
			vsNode.Expand += new SnapinNode.ExpandHandler(virtualServer_Expand);
			vsNode.ShowEvent += new SnapinNode.ShowHandler(virtualServer_ShowEvent);
			vsNode.RefreshEvent += new SnapinNode.RefreshHandler(virtualServer_RefreshEvent);
			vsNode.ContextHelp +=new SnapinNode.ContextHelpHandler(containers_ContextHelp);
			vsNode.IsPlus = true;

			SetImages(vsNode, ImageIndex16.VIRTUAL_SERVER);
		}


		

		/// <summary>
		/// Asks for confirmation, connects, and deletes the server from the store before touching
		/// the tree, so the node stays if the store call fails. Only
		/// SPServerAccessViolationException is handled here. Other exceptions rise to
		/// RootMenu_Handler's catch.
		/// </summary>
		private void DeleteServer(SnapinNode node)
		{
			if (RunDeleteConfirmMessageBox())
            {
                if (!Connect())
					return;
				Server server = (Server)node.Tag;
				if (server != null)
				{
					UIException exc;
					try
					{
						LogInfo(GetString("Info.ESP.ServerDelete.1", server.ServerName));
						Configurator.DeleteVirtualServer(server);
						LogInfo(GetString("Info.ESP.ServerDelete.2", server.ServerName));

						// Runs before Remove, while the node's children are still reachable, so
						// their GUIDs and cached pages are dropped too.
						CleanCacheBeforeRemove(node);
						node.Remove();

						// The parent's generated page lists every server, so its cache is cleared
						// and the page is built again without this server.
						ClearHtmlCache(((SnapinHtmlNode)node.Parent).Href);
						node.Parent.Refresh();
						LogInfo(GetString("Info.ESP.ServerDelete.3", node.DisplayName));
					}
					catch (SPServerAccessViolationException ex)
					{
						exc = new  UIException("", ex);
						m_Logger.LogError(exc, SeverityEnum.Critical);
						ExceptionHandler.HandleException(exc);
					}
				}
			}
		}


		/// <summary>
		/// Asks the user to confirm the removal of a server.
		/// </summary>
		private bool RunDeleteConfirmMessageBox()
		{
			return MessageBox.Show(GetString("MENU_SPSNAPIN_REMOVESERVER_DESCRIPTION"), GetString("MENU_SPSNAPIN_REMOVESERVER"),
				MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
		}

		private void FillMenu(SnapinMenu menu, ArrayList menuHolder)
		{
			FillMenu(menu, menuHolder, false);
		}
		/// <summary>
		/// When add is false, items are copied only into a menu that is non-null and empty, so
		/// repeated fills of a populated menu change nothing. For example, a menu that already has
		/// 2 items stays unchanged. When add is true, the items are appended even after existing
		/// ones.
		/// </summary>
		private void FillMenu(SnapinMenu menu, ArrayList menuHolder, bool add)
		{
			if (menu == null||menu.Count > 0)
				if  (!add )
					return;
			foreach (SnapinMenuItem item in menuHolder)
				menu.Add(item);
		}

		

		/// <summary>
		/// Each wrapper below pairs a node menu with one prebuilt list and uses the
		/// fill-only-if-empty rule.
		/// </summary>
		private void FillVirtualServerMenu(SnapinMenu menu)
		{
			FillMenu(menu, m_menuVirtualServers);
		}

		/// <summary>
		/// Portal sites and ordinary sites get different lists because their commands lead to
		/// different admin pages.
		/// </summary>
		private void FillSiteMenu(SnapinMenu menu, bool portal)
		{
			if (portal)
				FillMenu(menu, m_menuPortalSite);
			else
				FillMenu(menu, m_menuSite);
		}
		private void FillAreasMenu(SnapinMenu menu)
		{
			FillMenu(menu, m_menuAreas);
		}
		private void FillListsAndDocMenu(SnapinMenu menu)
		{
			FillMenu(menu, m_menuListsAndDocs);
		}
		private void FillSitesParentNodeMenu(SnapinMenu menu)
		{
			FillMenu(menu, m_menuSitesParentNode);
		}

		private void FillFullUsersMenu(SnapinMenu menu)
		{
			FillMenu(menu, m_fullMenuUsers);
		}
		private void FillPortalUsersMenu(SnapinMenu menu)
		{
			FillMenu(menu, m_menuPortalUsers);
		}
		/// <summary>
		/// Uses m_menuUsers, the list CreateDisabledUsersMenu leaves mostly disabled.
		/// </summary>
		private void FillDisabledUsersMenu(SnapinMenu menu)
		{
			FillMenu(menu, m_menuUsers);
		}

		private void FillDocumentLibrariesMenu(SnapinMenu menu)
		{
			FillMenu(menu, m_DocLibMenu);
		}
		private void FillGenericListsMenu(SnapinMenu menu)
		{
			FillMenu(menu, m_GenericListsMenu);
		}
		private void FillDiscBoardsMenu(SnapinMenu menu)
		{
			FillMenu(menu, m_DiscBoardsMenu);
		}
		private void FillSurveysMenu(SnapinMenu menu)
		{
			FillMenu(menu, m_SurveysMenu);
		}
		private void FillIssuesMenu(SnapinMenu menu)
		{
			FillMenu(menu, m_IssuesMenu);
		}
		private void FillSharedDocumentsMenu(SnapinMenu menu)
		{
			FillMenu(menu, m_SharedDocumentsMenu);
		}
		
		

		
		/// <summary>
		/// The AddCFMenu wrappers append with add=true, so the config-set submenu can follow items
		/// a node already has.
		/// </summary>
		private void AddCFMenu_ESP(SnapinMenu menu)
		{
			FillMenu(menu, m_menuCF_ESP, true);
		}
		
		private void AddCFMenu_SP(SnapinMenu menu)
		{
			FillMenu(menu, m_menuCF_SP, true);
		}
		
		private void AddCFMenu_VS(SnapinMenu menu)
		{
			FillMenu(menu, m_menuCF_VS, true);
		}

		/// <summary>
		/// Points the node's Href at the target only for the length of these calls and restores it
		/// afterwards, so later shows still load the node's own page. A node with no Href is first
		/// sent to about:blank and refreshed before the real navigation.
		/// </summary>
		private void GoToUrl(SnapinHtmlNode node, string url)
		{
			LogInfo(GetString("Info.ESP.NavigatingTo", url));
			string oldHref = node.Href;
			bool emptyHref = node.Href == null || node.Href.Length == 0;
			node.Href = url;
			if (emptyHref)
			{
				base.Navigate("about:blank");
				node.Refresh();
			}
			base.Navigate(url);
			node.Href = oldHref;
		}

		/// <summary>
		/// For ["Name","URL"] this appends
		/// "&lt;columns&gt;&lt;icon/&gt;&lt;column&gt;Name&lt;/column&gt;&lt;column&gt;URL&lt;/column&gt;&lt;/columns&gt;".
		/// Column texts are inserted without encoding.
		/// </summary>
		private void FillColumns(string[] columns, StringBuilder xml)
		{
			xml.Append("<columns>");
			xml.Append("<icon/>");
			for (int i = 0; i < columns.Length; i++)
			{
				xml.AppendFormat("<column>{0}</column>", columns[i]);
			}
			xml.Append("</columns>");
		}

		/// <summary>
		/// Direct links carry an order attribute and inherited links a precedence attribute, and
		/// moveable repeats the direct flag. So order 1, cookie 5, direct true and id 7 give
		/// &lt;link order="1" cookie="5" moveable="True" id="7"&gt;. The config-set name is
		/// HTML-encoded.
		/// </summary>
		private void FillLink(SnapinNode node, ConfigSetLink link, int order, StringBuilder xml, bool direct)
		{
			if (direct)
				xml.AppendFormat("<link order=\"{0}\" cookie=\"{1}\" moveable=\"{2}\" id=\"{3}\">", order, node.Cookie, direct, link.ID);
			else
				xml.AppendFormat("<link precedence=\"{0}\" cookie=\"{1}\" moveable=\"{2}\" id=\"{3}\">", order, node.Cookie, direct, link.ID);
			xml.AppendFormat("<configset id=\"{0}\">{1}</configset>", link.ConfigSet.ID, XSLTHelper.HtmlEncode(link.ConfigSet.Name));
			xml.Append("</link>");
		}

		/// <summary>
		/// Writes nothing while IsManagementPersist is false. Otherwise it writes one tab with a
		/// direct-links section and, for anything but the EnterpriseSharePoint root, an inherited
		/// section. The block-inheritance checkbox is included only when addInherited is set. Tag2
		/// must be a ConfigSetTarget.
		/// </summary>
		private void FillLinks(SnapinNode node, StringBuilder xml, int tabId, bool addInherited)
		{
			if (IsManagementPersist)
			{
				ConfigSetTarget target = (ConfigSetTarget) node.Tag2;
				xml.AppendFormat("<tab id=\"{0}\"><direct><links type=\"direct\">", tabId);
				xml.AppendFormat("<name>{0}</name>", GetString("XSLT_CFTAB_LINKS"));
				xml.AppendFormat("<up>{0}</up>", GetString("XSLT_CFTAB_UP"));
				xml.AppendFormat("<down>{0}</down>", GetString("XSLT_CFTAB_DOWN"));
				xml.Append("</links></direct>");
				if (target.GetType() != typeof(EnterpriseSharePoint))
				{
					xml.Append("<inherited><links type=\"inherited\">");
					xml.AppendFormat("<name>{0}</name>", GetString("XSLT_CFTAB_INHERITANCE"));
					if (addInherited)
						xml.AppendFormat("<checkbox checked=\"{0}\"><name>{1}</name></checkbox>", target.BlockInheritedConfigSets, GetString("XSLT_CFTAB_BLOCKCHK"));
					xml.Append("</links></inherited>");
				}
				xml.Append("</tab>");
			}
		}

		private void SimpleNavigateCommandHandler(SnapinMenuEventArgs e, string page)
		{
			try
			{
				SnapinNode node = e.Node;
				string directUrl = string.Format("{0}/{1}", FindSPSite(node).Url, page);
				GoToUrl((SnapinHtmlNode)node, directUrl);
			}
			catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SPSNAPIN_SOME_ACTION"),ex));
			}
		}

		/// <summary>
		/// Builds "{site}/_layouts/1033/{page}" from the nearest ancestor SPSite. A page with a
		/// query string such as "create.aspx?BaseType=1" is passed through unchanged.
		/// </summary>
		private void CommonNavigateCommandHandler(SnapinMenuEventArgs e, string page)
		{
			try
			{
				SnapinNode node = e.Node;
				string directUrl = string.Format("{0}/_layouts/{1}/{2}", FindSPSite(node).Url, CODEPAGE, page);
				GoToUrl((SnapinHtmlNode)node, directUrl);
			}
			catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SPSNAPIN_SOME_ACTION"),ex));
			}
		}

		/// <summary>
		/// Starts at the node itself and climbs parents until Tag2 holds an SPSite, so it assumes
		/// such an ancestor exists.
		/// </summary>
		private SPSite FindSPSite(SnapinNode node)
		{
			SnapinNode current = node;
			while (!(current.Tag2 is SPSite))
				current = current.Parent;
			return (SPSite) current.Tag2;
		}

		/// <summary>
		/// Same climb as FindSPSite, stopping at the first SPVirtualServer in Tag2, which
		/// OnVirtualServerExpand puts there.
		/// </summary>
		private SPVirtualServer FindVirtualServer(SnapinNode node)
		{
			SnapinNode current = node;
			while (!(current.Tag2 is SPVirtualServer))
				current = current.Parent;
			return (SPVirtualServer) current.Tag2;
		}

		/// <summary>
		/// Climbs by Tag, not Tag2, because server nodes keep their Server in Tag.
		/// </summary>
		private Server FindServer(SnapinNode node)
		{
			SnapinNode current = node;
			while (!(current.Tag is Server))
				current = current.Parent;
			return (Server) current.Tag;
		}

		private void InitializeBrowser(SnapinNode node)
		{
			Server server = FindServer(node);
			SPVirtualServer vs = FindVirtualServer(node);
			string domain = "";
			string user = "";
			if (server.DataServerUserName != null && server.DataServerUserName.IndexOf("\\") > -1)
			{
				domain = server.DataServerUserName.Split(new char[] { '\\' })[0];
				user = server.DataServerUserName.Split(new char[] { '\\' })[1];
			}
			if (server.DataServerUseCurrentCredentials)
				m_browser.Intialize(vs);
			else
				m_browser.Intialize(vs, user, server.DataServerUserPsw, domain);
		}

		/// <summary>
		/// Drops the node's GUID from both constructed lists and clears its cached page when the
		/// Href is local rather than "http...". It then recurses into each child, also removing the
		/// child from m_subscribedEvents so MakeSiteNode subscribes a rebuilt child again. The
		/// node's own subscription entry is kept.
		/// </summary>
		private void CleanCacheBeforeRemove(SnapinNode node)
		{
			SnapinHtmlNode htmlNode = node as SnapinHtmlNode;
			m_VSConstructed.Remove(node.GUID);
			m_SPConstructed.Remove(node.GUID);
			if (htmlNode != null && !htmlNode.Href.StartsWith("http"))
				ClearHtmlCache(htmlNode.Href);

			foreach (SnapinNode child in node.ChildNodes)
			{
				m_SPConstructed.Remove(child.GUID);
				m_subscribedEvents.Remove(child.GUID);
				CleanCacheBeforeRemove(child);
				if (htmlNode != null && !htmlNode.Href.StartsWith("http"))
					ClearHtmlCache(htmlNode.Href);
			}
		}

		private SPVirtualServer BuildHierarchy(Server server, ConfigSetTarget parent)
		{
			SPServer spServer = new SPServer();
			spServer.Name = server.ServerName;
			spServer.Domain = server.Domain;
			spServer.ParentConfigSetTarget = parent;

			SPVirtualServer vs = new SPVirtualServer();
			vs.ParentConfigSetTarget = spServer;
			vs.Name = server.ServerName;
			vs.Port = server.Port;
			vs.ID = server.ID;
			if (server.NeedEncryption)
				vs.Url = string.Format("https://{0}:{1}", server.AccessHostName, server.Port);
			else
				vs.Url = string.Format("http://{0}:{1}", server.AccessHostName, server.Port);
			return vs;
		}

		/// <summary>
		/// Saves the Servers page's current tab when the snap-in loses focus.
		/// </summary>
		private void SharepointsSnapin_Deactivate()
		{
			SaveLinksOptions(ref m_currentESPTabId);
		}

	}//SharePointsSnapin
}
