/*
 * Builds the root node of an MMC snap-in whose result pane is a browser showing a generated HTML
 * task page. The constructor sets up logging and the node's icon, name and page path, clears
 * previously generated pages, and hooks the load, show, help and browser events. When the node is
 * shown and its page file is missing, an XML list of task items is run through an XSLT into that
 * file, and the browser then navigates to the page or refreshes it. After a page finishes loading,
 * button clicks on the root page become DoCommand calls built from the buttons' sp* attributes.
 * Connection settings are read into m_creds and handed out as a UserData object, which also
 * becomes the node's Tag on load.
 */
using System;
using Microsoft.Win32;
using mshtml;
using System.Reflection;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Xsl;
using System.Collections;
using Quest.MMC.Utils;
using System.Runtime.InteropServices;
using SHDocVw;

using Quest.MMC;
using Quest.MMC.Menu;
using Quest.MMC.External;
using Quest.PinaColada.Utils;
using Quest.PinaColada.ConfigurationStorage;

using Quest.SharePoint;

namespace Quest.PinaColada.SnapIn
{
	[
	ProgId("Quest.PinaColada.RootSnapin"),
	Guid("2E556C42-A295-4b56-AFCF-813D0F8E1845"),
	SnapinRegistration("Quest Discovery Wizard for SharePoint")
	]
	public partial class RootSnapin : PrimarySnapinView
	{
		#region Constants
		/// <summary>
		/// Navigate loads this page when a local path has no file behind it.
		/// </summary>
		protected const string BLANK_PAGE = "about:blank";
        protected const string HTML_FILE_EXTENSION = "html";
        /// <summary>
        /// This is a prefix test only, so it also matches https. StaticNode_ShowEvent never
        /// generates a page for an Href that starts with it.
        /// </summary>
        protected const string HTTP = "http";
        /// <summary>
        /// These are the values of the type attribute on each task item's link element in the
        /// generated XML.
        /// </summary>
        protected const string MMC_COMMAND = "mmc-command";
        protected const string MMC_NODE = "mmc-node";
        protected const string MMC_LINK = "link";
        protected const string MMC_PRIMARY_REFRESH = "CMD_PRIMARY_REFRESH";
        /// <summary>
        /// This is the text of the one task item link that points outside the console rather than
        /// at a snap-in or a node.
        /// </summary>
        protected const string HTTP_SHAREPOINT_PORTAL = "http://portal.example/sharepoint";
        #endregion
        #region Members

		/// <summary>
		/// The logger.
		/// </summary>
		private ILogger m_Logger;
		/// <summary>
		/// Changed through ConnectionCanceled. While it is true, RequestSnapinForData reloads
		/// settings only when forced and returns no data.
		/// </summary>
		private bool m_connectionCanceled = false;
		
        /// <summary>
        /// LoadFromRegistry fills these settings, and RequestSnapinForData copies them field by
        /// field into UserData.
        /// </summary>
        private StorageConnectionInfo m_creds;
		private CryptoWrapper m_cw;
        /// <summary>
        /// Null until BrowserInitialized fires. Until then RefreshBrowserView does nothing, and
        /// NeedRelink and Navigate return false.
        /// </summary>
        private IWebBrowser2 m_sie;
        private bool m_browser_initialized = false;
        #endregion

        #region Properties
		public override string CodeBase
		{
			get
			{
				// The on-disk path of the executing assembly, reported to the base class as the
				// snap-in's code base.
				return Assembly.GetExecutingAssembly().Location;
			}
		}
		public override bool ConnectionCanceled
		{
			get{ return m_connectionCanceled;}
			set{ m_connectionCanceled = value;}
		}
		#endregion

        #region Constructors and Destructors
        public RootSnapin()
		{
			try
			{
				IsDynamicImages = false;

				// ScopeImages and ResultImages are reached as static members, so images load only
				// while both lists are empty. Once the lists are filled, later constructions skip
				// loading. The loader is disposed right after use.
				if(Quest.MMC.Images.SnapinImageList.ScopeImages.Count == 0 
					&& Quest.MMC.Images.SnapinImageList.ResultImages.Count == 0)
				{
                    using (SnapinImagesLoader snapinImagesLoader = new SnapinImagesLoader())
                    {
                        snapinImagesLoader.LoadImages();
                    } // using
				}
                HelpFile = SystemHelper.CommonHelpFile;

                #region Beta2 September Expiration Validation
                DateTime expirationDate = new DateTime(2006, 12, 31);
                // Past this fixed day a warning is shown and the constructor returns early.
                // Loggers, event handlers, the node's name, page path and task menu are then never
                // set up.
                if (DateTime.Today > expirationDate)
                {
                    MessageBox.Show(GetString("RootSnap.Expired.Text"), GetString("RootSnap.Expired.Caption"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                } // if
                #endregion


                // The named loggers must be initialized before the SnapIn logger is fetched and
                // written to just below.
                InitializeLoggers();

                m_Logger = Logger.Instances("Quest.PinaColada.SnapIn");
				m_Logger.LogInfo(GetString("INFO_ROOT_CONSTRUCTOR"), SeverityEnum.VERBOSE);

				// OnLoad stores connection data in the node's Tag. BrowserInitialized captures the
				// browser that every navigation helper depends on.
				OnLoad += new Quest.MMC.SnapinView.LoadHandler(RootSnapin_OnLoad);
                BrowserInitialized += new Quest.MMC.SnapinView.BrowserInitializedHandler(RootSnapin_BrowserInitialized);

				m_cw = new CryptoWrapper();
				m_creds = new StorageConnectionInfo();

                // All four image slots use the same index, so the icon stays the same whether the
                // node is open, closed, small or large.
                StaticNode.OpenImageIndex = 29;
                StaticNode.CloseImageIndex = 29;
                StaticNode.LargeImageIndex = 29;
                StaticNode.SmallImageIndex = 29;

                // StaticNode_ShowEvent generates the page only when its file is missing. Emptying
                // the HTML folder here makes it rebuild the page on the first show.
                RemoveHtmlCache();

                string html = Path.Combine(SystemHelper.ConsoleInstallPath, "HTML");
                StaticNode.DisplayName = GetString("SHANGHAI_NODE_NAME");
                // The GUID has to be set before Href is built, because it becomes the page file
                // name: the install folder, then HTML, then the GUID followed by .html.
                StaticNode.GUID = new Guid(Common.nodeTypeGuid);
                html = Path.Combine(html, StaticNode.GUID + "." + HTML_FILE_EXTENSION);
				((SnapinHtmlNode)StaticNode).Href = html;
				StaticNode.ShowEvent += new Quest.MMC.SnapinNode.ShowHandler(StaticNode_ShowEvent);
                StaticNode.ContextHelp += new SnapinNode.ContextHelpHandler(statisNode_contextHelp);

                SnapinMenuItem menuRefresh = null;
                // This task menu entry deletes the generated pages, so the next show of the node
                // regenerates its page.
                menuRefresh = new SnapinMenuItem(GetString("CLEAR_HTML_CACHE"), GetString("CLEAR_HTML_CACHE_DESCRIPTION"), new Quest.MMC.Menu.SnapinMenuHandler(Clear_Cache));
                StaticNode.TaskMenu.Add(menuRefresh);
			}
			catch (Exception exception)
			{
				// A failure before the logger is fetched still gets logged.
				Logger.Instances("Quest.PinaColada.SnapIn").LogError(exception, SeverityEnum.CRITICAL, true);
				ExceptionHandler.HandleException(exception);
			}
        }
        
        #endregion
        
        #region Public Methods
        /// <summary>
        /// Settings are reloaded unless the connection was cancelled; anyway=true forces a reload
        /// even then. Whatever anyway is, the result stays null while cancelled. For example,
        /// cancelled=true with anyway=true reloads m_creds but still returns null.
        /// </summary>
        public override object RequestSnapinForData(bool anyway)
		{
			if (!m_connectionCanceled || anyway)
				EnsureDBCredentials(anyway); //if connection to DB is not Ok - new wizard created and binded.

			UserData ud = null;
			if (!m_connectionCanceled)
			{
				// The four untyped fields carry, in order, host, store name, user name and
				// password.
				ud = new UserData();
				ud.DataField1 = m_creds.DataHost;
				ud.DataField2 = m_creds.StoreName;
				ud.DataField3 = m_creds.DataUserName;
				ud.DataField4 = m_creds.DataPassword;
			}
			return ud;
		}
        #endregion

        #region Private Methods

        /// <summary>
        /// Initializes loggers.
        /// </summary>
        private void InitializeLoggers()
        {
            // All fifteen logger names below are initialized to this one file in the console
            // install folder at verbose level, so their output shares a single log.
            string logFile = "DiscoveryWizard.log";

            ILogger l1 = Quest.PinaColada.Utils.Logger.Instances("Quest.PinaColada.SnapIn");
            l1.Init(Path.Combine(SystemHelper.ConsoleInstallPath, logFile), SeverityEnum.VERBOSE);

            ILogger l2 = Quest.PinaColada.Utils.Logger.Instances("Quest.PinaColada.MigrationSnapIn");
            l2.Init(Path.Combine(SystemHelper.ConsoleInstallPath, logFile), SeverityEnum.VERBOSE);

            ILogger l3 = Quest.PinaColada.Utils.Logger.Instances("Quest.PinaColada");
            l3.Init(Path.Combine(SystemHelper.ConsoleInstallPath, logFile), SeverityEnum.VERBOSE);

            ILogger l4 = Quest.PinaColada.Utils.Logger.Instances("Quest.PinaColada.UI");
            l4.Init(Path.Combine(SystemHelper.ConsoleInstallPath, logFile), SeverityEnum.VERBOSE);

            ILogger l5 = Quest.PinaColada.Utils.Logger.Instances("Quest.PinaColada.ConfigurationStorage");
            l5.Init(Path.Combine(SystemHelper.ConsoleInstallPath, logFile), SeverityEnum.VERBOSE);

            ILogger l6 = Quest.PinaColada.Utils.Logger.Instances("Quest.PinaColada.Console");
            l6.Init(Path.Combine(SystemHelper.ConsoleInstallPath, logFile), SeverityEnum.VERBOSE);

            ILogger l7 = Quest.PinaColada.Utils.Logger.Instances("Quest.PinaColada.Utils");
            l7.Init(Path.Combine(SystemHelper.ConsoleInstallPath, logFile), SeverityEnum.VERBOSE);

            ILogger l8 = Quest.PinaColada.Utils.Logger.Instances("Quest.PinaColada.SharepointsSnapin");
            l8.Init(Path.Combine(SystemHelper.ConsoleInstallPath, logFile), SeverityEnum.VERBOSE);

            ILogger l9 = Quest.PinaColada.Utils.Logger.Instances("Quest.SharePoint.ReportingSnapIn");
            l9.Init(Path.Combine(SystemHelper.ConsoleInstallPath, logFile), SeverityEnum.VERBOSE);

            ILogger la = Quest.PinaColada.Utils.Logger.Instances("Quest.SharePoint.Reporting.UI");
            la.Init(Path.Combine(SystemHelper.ConsoleInstallPath, logFile), SeverityEnum.VERBOSE);

            ILogger lb = Quest.PinaColada.Utils.Logger.Instances("Quest.SharePoint.Core.Search");
            lb.Init(Path.Combine(SystemHelper.ConsoleInstallPath, logFile), SeverityEnum.VERBOSE);

			//LOG: Core Browser Namespace
			ILogger lc = Quest.PinaColada.Utils.Logger.Instances("Quest.SharePoint.Core.Browser");
			lc.Init(Path.Combine(SystemHelper.ConsoleInstallPath, logFile), SeverityEnum.VERBOSE);

			ILogger ld = Quest.PinaColada.Utils.Logger.Instances("Quest.SharePoint.ManagementSnapIn");
			ld.Init(Path.Combine(SystemHelper.ConsoleInstallPath, logFile), SeverityEnum.VERBOSE);

			ILogger le = Quest.PinaColada.Utils.Logger.Instances("Quest.SharePoint.SnapinsShared");
			le.Init(Path.Combine(SystemHelper.ConsoleInstallPath, logFile), SeverityEnum.VERBOSE);

			ILogger lf = Quest.PinaColada.Utils.Logger.Instances("Quest.SharePoint.UI");
			lf.Init(Path.Combine(SystemHelper.ConsoleInstallPath, logFile), SeverityEnum.VERBOSE);
        }

        /// <summary>
        /// Applies XSL transformation.
        /// </summary>
        /// <param name="xml">XML.</param>
        /// <param name="args">Parameters.</param>
        /// <param name="xsltfile">XSLT file.</param>
        /// <param name="outputfile">Output file.</param>
        private void Transform(string xml, XsltArgumentList args, string xsltfile, string outputfile)
		{
			// The localized INFO_XML_TRANSFORM text is filled with the XML length, the XSLT name,
			// the output path and the install path.
			m_Logger.LogInfo(GetString("INFO_XML_TRANSFORM", xml.Length, xsltfile, outputfile, SystemHelper.ConsoleInstallPath), SeverityEnum.VERBOSE);
			XSLTHelper.Transform(xml, args, xsltfile, outputfile);
			m_Logger.LogInfo(GetString("INFO_XML_TRANSFORM_COMPLETE"), SeverityEnum.VERBOSE);
		}

        /// <summary>
        /// Connects to the database.
        /// </summary>
        /// <returns>True if connected, false otherwise.</returns>
		private bool Connect()
		{
			IMigrationConfigurationStore config_factory = ConfigurationStores.GetInstanceForMigrationActivity();
			IMigrationConfigurationStoreForManager configStore = config_factory.GetConfigurationStoreForManager();
			try
			{
				configStore.Connect(m_creds);
				return true;
			}
			catch
			{
				return false;
			}
        }

        /// <summary>
        /// Removes the html cache.
        /// </summary>
        private void RemoveHtmlCache()
        {
            try
            {
                string html = Path.Combine(SystemHelper.ConsoleInstallPath, "HTML");
                if (Directory.Exists(html))
                {
                    m_Logger.LogInfo(GetString("ROOT_DELETING_HTML_CACHE"), SeverityEnum.VERBOSE);
                    // Only *.html files directly inside the folder are deleted. If one deletion
                    // throws, the loop stops there, the rest stay, and the error is logged below.
                    string[] files = Directory.GetFiles(html, "*.html");
                    foreach (string filename in files)
                    {
                        File.Delete(filename);
                    }
                    m_Logger.LogInfo(GetString("ROOT_HTML_CACHE_DELETED"), SeverityEnum.VERBOSE);
                }
            }
            catch (Exception exc)
            {
                m_Logger.LogError(exc, SeverityEnum.VERBOSE, true);
            }
        }

        /// <summary>
        /// Ensures database credentials.
        /// </summary>
        private void EnsureDBCredentials()
		{
			EnsureDBCredentials(false);
		}

        /// <summary>
        /// Ensures database credentials.
        /// </summary>
        /// <param name="anyway">Whether the credentials are requested regardless of a cancelled connection.</param>
        private void EnsureDBCredentials(bool anyway)
		{
			m_Logger.LogInfo(GetString("INFO_ROOT_GETTING_CREDS"), SeverityEnum.VERBOSE);
			// Each call overwrites m_creds with the values SystemHelper currently holds.
			LoadFromRegistry(ref m_creds);
		}

		private void RefreshSnapins()
		{
	        Hashtable data = new Hashtable();
			DoCommand(MMC_PRIMARY_REFRESH, data);
		}

        /// <summary>
        /// Copies host, store, user name and password from SystemHelper into st. A null or empty
        /// user name sets UseCurrentCredentials. The result is true when host and store together
        /// are non-empty: host "SRV" with an empty store gives "SRV", length 3, so true; both null
        /// gives an empty string and false.
        /// </summary>
        private bool LoadFromRegistry(ref StorageConnectionInfo st)
		{
			st.DataHost = SystemHelper.ACStorageMachineName;
			st.StoreName = SystemHelper.ACStorageName;
			st.UseCurrentCredentials = (SystemHelper.ACStorageUserName == null || SystemHelper.ACStorageUserName.Length == 0);
			st.DataUserName = SystemHelper.ACStorageUserName;
			st.DataPassword = SystemHelper.ACStorageUserPsw;
			return (string.Format("{0}{1}", st.DataHost, st.StoreName).Length > 0);
		}
        #endregion

        #region Private Helpers
		private string GetString(string val)
		{
            return Language.GetString(val, null);
		}
		/// <summary>
		/// The localized text is used as a string.Format pattern, so its placeholders must match
		/// args. A call with only a key binds to the one-argument overload and is not formatted.
		/// </summary>
		private string GetString(string formatVal, params object[] args)
		{
            return string.Format(Language.GetString(formatVal, null), args);
        }
        #endregion

        #region Event Handlers

        #region Delegates
        private void RootSnapin_OnLoad()
		{
			// On load, the node's Tag gets the UserData, or null if the connection was cancelled.
			StaticNode.Tag = RequestSnapinForData(false);
        }

        /// <summary>
        /// Takes the result-pane browser, so that pages are navigated and refreshed, and hooks the
        /// page load in which the root page's buttons get their click handler.
        /// </summary>
        private void RootSnapin_BrowserInitialized()
        {
            m_sie = (IWebBrowser2)Browser;
            m_browser_initialized = true;
            ((DWebBrowserEvents2_Event)m_sie).DocumentComplete += new DWebBrowserEvents2_DocumentCompleteEventHandler(browser_DocumentComplete);
        }

        /// <summary>
        /// The browser is shared with the extensions, so only the root page's buttons are hooked.
        /// </summary>
        private void browser_DocumentComplete(object pDisp, ref object URL)
        {
            // NeedRelink returns false when the browser's current file name matches the end of the
            // root page's Href. Only then are buttons hooked, and pages without IHTMLDocument3 are
            // skipped.
            IHTMLDocument3 document = m_sie.Document as IHTMLDocument3;
            if (document != null && !NeedRelink(((SnapinHtmlNode)StaticNode).Href))
            {
                // Every button element on the page gets btnEvent_onclick, whatever attributes it
                // carries.
                foreach (HTMLButtonElement button in document.getElementsByTagName("button"))
                {
                    button.onclick += new HTMLButtonElementEvents2_onclickEventHandler(btnEvent_onclick);
                }
            }
        }

        private void Clear_Cache(object sender, SnapinMenuEventArgs e)
        {
            RemoveHtmlCache();
        }

		private void DBCreds_Edit(object sender, SnapinMenuEventArgs e)
		{
			m_connectionCanceled = false;
			EnsureDBCredentials(true);
		}
        private void StaticNode_ShowEvent(SnapinNode node, bool show, int scopeHandler)
        {
            // The finally block restores the wait cursor whether or not page generation throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                SnapinHtmlNode n = (SnapinHtmlNode)node;
                // A page is generated only when the node is shown, its Href file is absent and
                // Href does not start with http. An existing file is reused unchanged; for
                // example, after Clear_Cache deletes it, the next show rebuilds it.
                if (show && !File.Exists(n.Href) && !n.Href.StartsWith(HTTP))
                {
                    // The XML holds a top element with the node's name and description, then a
                    // snapins list of task-item elements. Each task item has an icon path, a name,
                    // a link and description parts.
                    StringBuilder xml = new StringBuilder(@"<?xml version=""1.0"" encoding=""UTF-8""?>");
                    xml.Append(@"<root>");
                    xml.AppendFormat(@"<top><name>{0}</name><description>{1}</description></top>", StaticNode.DisplayName, GetString("SHANGHAI_NODE_NAME_DESCRIPTION"));

                    xml.Append(@"<snapins>");

                    xml.Append(@"<task-item>");
                    xml.AppendFormat(@"<icon>{0}</icon>", "Images/Discover-SP-Servers-49x49.gif");
                    xml.AppendFormat(@"<name>{0}</name>", GetString("RootSnap.Discover_SPS"));
                    // A command link names the target snap-in GUID, and its element text is a
                    // command number passed unchanged.
                    xml.AppendFormat(@"<link type=""{0}"" target=""{1}"">{2}</link>", MMC_COMMAND, SnapinsSharedIdentifiers.SnapinGuid.ESPSnapin, 1002);
                    xml.Append(@"<description>");
                    xml.AppendFormat(@"<part><value>{0}</value></part>", GetString("RootSnap.Discover_SPS_descr"));
                    xml.Append(@"</description>");
                    xml.Append(@"</task-item>");

                    xml.Append(@"<task-item>");
                    xml.AppendFormat(@"<icon>{0}</icon>", "Images/Navigate-SP-Resources-49x49.gif");
                    xml.AppendFormat(@"<name>{0}</name>", GetString("RootSnap.Explore_SP_res"));
                    // A node link names the target snap-in and the GUID of the node to open within
                    // it.
                    xml.AppendFormat(@"<link type=""{0}"" target=""{1}"">{2}</link>", MMC_NODE, SnapinsSharedIdentifiers.SnapinGuid.ESPSnapin, SnapinsSharedIdentifiers.NodeGuids.Servers);
                    xml.Append(@"<description>");
                    xml.AppendFormat(@"<part><value>{0}</value></part>", GetString("RootSnap.Explore_SP_res_descr"));
                    xml.Append(@"</description>");
                    xml.Append(@"</task-item>");

                    xml.Append(@"<task-item>");
                    xml.AppendFormat(@"<icon>{0}</icon>", "Images/Sumury-Reports-49x49.gif");
                    xml.AppendFormat(@"<name>{0}</name>", GetString("RootSnap.View_Summary"));
                    xml.AppendFormat(@"<link type=""{0}"" target=""{1}"">{2}</link>", MMC_NODE, SnapinsSharedIdentifiers.SnapinGuid.ReportingSnapin, SnapinsSharedIdentifiers.NodeGuids.WebReports);
                    xml.Append(@"<description>");
                    xml.Append(@"<part>");
                    xml.AppendFormat(@"<value>{0}</value>", GetString("RootSnap.View_Summary_Descr_1"));
                    xml.Append(@"</part>");
                    xml.Append(@"</description>");
                    xml.Append(@"</task-item>");
        
                    xml.Append(@"<task-item>");
                    xml.AppendFormat(@"<icon>{0}</icon>", "Images/Visit-Website-49x49.gif");
                    xml.AppendFormat(@"<name>{0}</name>", GetString("RootSnap.Visit_Website"));
                    // An external link has no target attribute, only the address as its text.
                    xml.AppendFormat(@"<link type=""{0}"">{1}</link>", MMC_LINK, HTTP_SHAREPOINT_PORTAL);
                    xml.Append(@"<description>");
                    xml.AppendFormat(@"<part><value>{0}</value></part>", GetString("RootSnap.Visit_Website_descr"));
                    xml.Append(@"</description>");
                    xml.Append(@"</task-item>");

                    xml.Append(@"</snapins>");
                    xml.Append(@"</root>");
                    // shanghai.xslt turns the XML into the page file at Href, with no XSLT
                    // argument list.
                    Transform(xml.ToString(), null, "shanghai.xslt", n.Href);
                }
            }
            catch (Exception exc)
            {
				// A failure is wrapped in a UIException with a localized message and sent to the
				// shared handler instead of leaving the event.
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"), exc));
            }
            finally
            {
                // This also runs after a failed generation, so the browser still moves to Href or
                // refreshes it. A missing local file can then end on the blank page through
                // Navigate.
                if (show)
                {
                    RefreshBrowserView(((SnapinHtmlNode)node).Href);
                }
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion
        #endregion

        #region Web Navigation Management
        /// <summary>
        /// Does a full navigation when the browser shows a different file or is still loading;
        /// otherwise it only refreshes the current page.
        /// </summary>
        protected void RefreshBrowserView(string url)
        {
            if (m_sie != null)
            {
                if (NeedRelink(url) || m_sie.ReadyState == tagREADYSTATE.READYSTATE_LOADING)
                {
                    Navigate(url);
                } // if
                else
                {
                    m_sie.Refresh();
                } // else
            } // if
        } // RefreshBrowserView

        protected bool IsLocalLink(string url)
        {
            return !((url.StartsWith("http://") || url.StartsWith("https://")));
        } // IsLocalLink

        protected bool NeedReload(string url)
        {
            return !File.Exists(url);
        } // NeedReload

        protected bool NeedRelink(string url)
        {
            if (m_sie != null)
            {
                // Only file names are compared: the text after the last / or \ of LocationURL, or
                // the whole URL if there is neither. A location ending in /HTML/abc.html gives
                // abc.html, so a url ending in \HTML\abc.html needs no relink. A location ending
                // in / gives an empty name, which always relinks.
                string fileName = m_sie.LocationURL.Substring(m_sie.LocationURL.LastIndexOfAny(new char[] { '/', '\\' }) + 1);

                return (fileName.Length <= 0) || !url.EndsWith(fileName);
            }
            return false;
        } // NeedRelink

        /// <summary>
        /// Returns true only when url itself was passed to Navigate2. A local path without a file
        /// navigates to the blank page and returns false. A thrown COM error or a missing browser
        /// also gives false.
        /// </summary>
        protected bool Navigate(string url)
        {
            bool result = false;
            if (m_sie != null)
            {
                // Type.Missing fills the four optional Navigate2 arguments: flags, target frame,
                // post data and headers.
                object o = Type.Missing;

                try
                {
                    object objUrl = url;

                    result = true;
                    if (IsLocalLink(url) && !File.Exists(url))
                    {
                        objUrl = BLANK_PAGE;
                        result = false;
                    } // if
                    m_sie.Navigate2(ref objUrl, ref o, ref o, ref o, ref o);
                } // try
                catch
                {
                    result = false;
                } // catch
            } // if
            return result;
        } // Navigate

		private string statisNode_contextHelp(SnapinNode node, string helpFile)
		{
			// Appends the topic in compiled-help syntax, so help.chm becomes
			// help.chm::/Overview.htm.
			return helpFile + @"::/Overview.htm";
		}

        private bool btnEvent_onclick(IHTMLEventObj pEvtObj)
        {
            // The clicked button's spcommand, spvalue and sptarget attributes are read, and
            // sptarget must parse as a GUID. The spvalue text is the command name passed to
            // DoCommand, and the table also carries all three values under target, command and
            // value.
            HTMLButtonElement button = (HTMLButtonElement)pEvtObj.srcElement;
            if (button != null)
            {
                string command = ((DispHTMLButtonElement)button).getAttribute("spcommand", 0).ToString();
                string value = ((DispHTMLButtonElement)button).getAttribute("spvalue", 0).ToString();
                string target = ((DispHTMLButtonElement)button).getAttribute("sptarget", 0).ToString();

                Hashtable data = new Hashtable(3);
                data.Add("target", new Guid(target));
                data.Add("command", command);
                data.Add("value", value);
                DoCommand(value, data);
            } // if
            // Returning false from the MSHTML click handler cancels the browser's default action
            // for the click.
            return false;
        } // btnEvent_onclick

        #endregion
    }

	#region class UserData
	/// <summary>
	/// UserData is a class for transferring information between
	/// the snap-ins and the resources wizard.
	/// </summary>
	internal class UserData : IUserDataExchange
	{
		private object m_field1 = null;
		private object m_field2 = null;
		private object m_field3 = null;
		private object m_field4 = null;

		/// <summary>
		/// Initializes a new instance of the UserData class.
		/// </summary>
		public UserData()
		{
		}
        

		/// <summary>
		/// RequestSnapinForData fills the four untyped fields in order with host, store name, user
		/// name and password.
		/// </summary>
		public object DataField1
		{
			get
			{
				return m_field1;
			}
			set
			{
				m_field1 = value;
			}
		}
		public object DataField2
		{
			get
			{
				return m_field2;
			}
			set
			{
				m_field2 = value;
			}
		}
		public object DataField3
		{
			get
			{
				return m_field3;
			}
			set
			{
				m_field3 = value;
			}
		}
		public object DataField4
		{
			get
			{
				return m_field4;
			}			
			set
			{
				m_field4 = value;
			}			
		}
	}
	#endregion
}
