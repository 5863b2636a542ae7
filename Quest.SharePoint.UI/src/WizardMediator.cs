/*
 * Drives a SharePoint discovery wizard whose pages sit at fixed positions in m_Editors: options at
 * 1, credentials at 2, progress at 3, non-configured servers at 4 and discovered servers at 5.
 * Leaving the credentials page reads the options, builds a host list (a domain search or a
 * comma-separated list), wires a SharePointSearcher to the progress page and starts PoolSearchSP
 * on a pool thread. That method runs m_DiscoveryThreadCount workers on one shared searcher, and
 * each worker's completion goes through SearchSPStoped on the UI thread, where the last one
 * unlocks the wizard and reports any error. Later page changes pass the search results forward,
 * skip the failures page when it is empty, copy the selected servers into m_Data.ExternalData and
 * turn them into an XML summary for the finish page.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Runtime.CompilerServices;
using System.Data.SqlTypes;
using System.ComponentModel;
using System.Threading;
using System.IO;
using System.Text;
using System.Resources;
using System.Diagnostics;
using System.Security;

using Quest.SharePoint.Core.Search;
using Quest.SharePoint.UI.Pages;
using Quest.SharePoint.UI.Controls;

using Quest.PinaColada;
using Quest.PinaColada.Utils;
using Quest.WizardProcess.Wizard;
using Quest.WizardProcess.Wizard.UI;
using Quest.WizardProcess.WizardApplication;
using Quest.WizardProcess.WizardApplication.Windows.UI;

namespace Quest.SharePoint.UI
{
	public class WizardMediator : Quest.WizardProcess.WizardApplication.DataMediatorBase
	{
		/// <summary>
		/// The stop event starts unsignaled; a fresh one replaces it before every search.
		/// </summary>
		public WizardMediator()
		{
			m_Logger = Logger.Instances("Quest.SharePoint.Reporting.UI");
			m_StopEvent = new ManualResetEvent(false);
		}

		/// <summary>
		/// Builds m_FinishXml from the Servers in m_Data.ExternalData, which must not be null.
		/// Example: three servers, one of them with IsBrother set, give the found caption and two
		/// spinfo entries. The caption counts every server, brothers included, while the list
		/// leaves brothers out. Names are HTML-encoded so characters such as &lt; or &amp; do not
		/// break the XML.
		/// </summary>
		public override void DownloadDataFromEditors() 
		{
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<discovering caption=\"{0}\">", GetString("INFO_SEARCHING_RESULTS"));
			m_Logger.LogInfo(this.GetString("INFO_WIZARD_COLLECTING_DATA"), SeverityEnum.Debug);
			string caption = string.Empty;
			if (((Servers)this.m_Data.ExternalData).Count != 0)
			{
				caption = this.GetString("INFO_DISC_SERVERS_FOUND");
			}
			else
			{
				caption = this.GetString("INFO_DISC_SERVERS_NOT_FOUND");
			}
			sb.AppendFormat("<spinfos caption=\"{0}\">", caption);
			foreach (IServer server in ((Servers)this.m_Data.ExternalData))
			{
                SPServerInfo spsi = (SPServerInfo)server;
                if (!spsi.IsBrother)
                {
                    sb.AppendFormat("<spinfo>{0}</spinfo>", XSLTHelper.HtmlEncode(spsi.SPVirtualServer.Name));
                }
			}
            sb.Append("</spinfos>");
            sb.Append("</discovering>");
            m_FinishXml = sb.ToString();
		}

		/// <summary>
		/// Only attaches a help topic to each known page type; the result is true in every case.
		/// </summary>
		public override bool UploadDataToEditors() 
		{
			this.m_Logger.LogInfo(this.GetString("INFO_WIZARD_UPLOADING_DATA"), SeverityEnum.Debug);
			foreach (object val in this.m_Editors)
			{
				if (val is WelcomeUI)
				{
					WelcomeUI welcomeUI = (WelcomeUI) val;
					welcomeUI.HelpInfo = new Quest.WizardProcess.Wizard.HelpInfo(SystemHelper.DiscoveryWizardHelpFile, null, "SearchWiz_Welcome_Screen.htm");
				}
				else
				{
					if (val is FinishUI)
					{
						FinishUI finishUI = (FinishUI) val;
                        finishUI.HelpInfo = new Quest.WizardProcess.Wizard.HelpInfo(SystemHelper.DiscoveryWizardHelpFile, null, "SearchWiz_Completing_Page.htm");
						continue;
                    }
                    else if (val is DiscoveredServers)
                    {
                        DiscoveredServers discoveredServers = (DiscoveredServers)val;
                        discoveredServers.HelpInfo = new Quest.WizardProcess.Wizard.HelpInfo(SystemHelper.DiscoveryWizardHelpFile, null, "SearchWiz_Found_Servers.htm");
                    }
                    else if (val is DiscoveryOptions)
                    {
                        DiscoveryOptions dopt = (DiscoveryOptions)val;
                        dopt.HelpInfo = new Quest.WizardProcess.Wizard.HelpInfo(SystemHelper.DiscoveryWizardHelpFile, null, "SearchWiz_Select_Search_Mode.htm");
                    }

                    else if (val is DiscoveryProgress)
                    {
                        DiscoveryProgress dpro = (DiscoveryProgress)val;
                        dpro.HelpInfo = new Quest.WizardProcess.Wizard.HelpInfo(SystemHelper.DiscoveryWizardHelpFile, null, "SearchWiz_Searching_SharePoint.htm");
                    }
                    else if (val is DiscoverySecurity)
                    {
                        DiscoverySecurity dsec = (DiscoverySecurity)val;
                        dsec.HelpInfo = new Quest.WizardProcess.Wizard.HelpInfo(SystemHelper.DiscoveryWizardHelpFile, null, "SearchWiz_Specify_Account.htm");
                    }
                    else if (val is FoundServers)
                    {
                        FoundServers fserv = (FoundServers)val;
                        fserv.HelpInfo = new Quest.WizardProcess.Wizard.HelpInfo(SystemHelper.DiscoveryWizardHelpFile, null, "SearchWiz_Non-configured_Servers.htm");
                    }
                }
			}
			return true;
		}

		/// <summary>
		/// The override has no body, so the base class's change handling never runs.
		/// </summary>
		protected override void EditorChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Any failure from the base move is logged and shown with the page's banner caption, and
		/// is not rethrown, so the wizard stays on the current page.
		/// </summary>
		protected override void EditorMovePrev(object sender, EventArgs e)
		{
			try
			{
				base.EditorMovePrev(sender, e);
			}
			catch (Exception exception)
			{
				UIException uiException = new UIException(string.Format(Quest.PinaColada.Utils.Language.GetString("ERR_MOVE_PREV", null), ((DataEditorBase)sender).BannerCaption), exception);
				this.m_Logger.LogError(uiException, SeverityEnum.Error);
				Quest.PinaColada.Utils.ExceptionHandler.HandleException(uiException);
			}
		}

		/// <summary>
		/// After the base has validated the move, the branch depends on which page is being left.
		/// The casts in each branch rely on the fixed page positions, and any exception lands in
		/// the catch, which cancels the move.
		/// </summary>
		protected override void EditorMoveNext(object sender, CancelEventArgs e)
		{
			try
			{
				base.EditorMoveNext(sender, e);
				if (!e.Cancel)
				{
                    // A sender not found in m_Editors gives -1, and the indexer then throws into
                    // the catch below.
                    int num = Array.IndexOf((Array)this.m_Editors, sender);
					if (this.m_Editors[num] is IDiscoverySecurity)
					{
                        string scope = string.Empty;
                        m_ScanDomain = ((IDiscoveryOptions)this.m_Editors[1]).ScanDomain;
                        scope = ((IDiscoveryOptions)this.m_Editors[1]).DiscoveryScope;
                        // Each port string becomes an int in order, for example "80" and "443"
                        // give {80, 443}; a non-numeric entry throws FormatException and cancels
                        // the move.
                        m_Ports = new int[((IDiscoveryOptions)this.m_Editors[1]).Ports.Count];
                        int i = 0;
                        foreach (string port in ((IDiscoveryOptions)this.m_Editors[1]).Ports)
                        {
                            m_Ports[i] = int.Parse(port);
                            i++;
                        }
						// The page stays locked until SearchSPStoped handles the last worker, or
						// until the catch below unlocks it if setup fails.
						base.WizardForm.LockSelectedControl();
						this.m_SPSearchResults = null;
						// A new event is needed because SearchSPStoped closes and clears the
						// previous one when a search ends.
						this.m_StopEvent = new ManualResetEvent(false);
						this.m_StopEvent.Reset();

                        IDiscoverySecurity dscr = (IDiscoverySecurity)this.m_Editors[2];
                        DiscoveryProgress progressPage = (DiscoveryProgress)this.m_Editors[3];

                        ArrayList serversList = null;

                        if (m_ScanDomain)
                        {
                            // Discover SharePoint in whole domain
                            ComputerSearcher cs = null;

                            if (dscr.UseCurrentCredentilas)
                            {
                                cs = new ComputerSearcher(scope);
                            }
                            else
                            {
                                cs = new ComputerSearcher(scope, dscr.UserName, dscr.Password);
                            }

                            serversList = cs.Search();
                        }
                        else
                        {
                            // Discover SharePoint on specific servers
                            scope = scope.Replace(" ", string.Empty);
                            serversList = new ArrayList(scope.Split(','));
                        }

                        this.m_SPSearchResults = new SPSearchResults();

                        SharePointSearcher shs = null;

                        if (dscr.UseCurrentCredentilas)
                        {
                            shs = new SharePointSearcher(serversList, this.m_SPSearchResults);
                        }
                        else
                        {
                            shs = new SharePointSearcher(serversList, this.m_SPSearchResults, dscr.UserName, dscr.Password);
                        }


                        shs.HwndOwner = this.m_WizardForm.Handle;
                        // Set only for an explicit host list, and not for a domain scan.
                        shs.NeedToThrowSPNotFoundException = !m_ScanDomain;

                        // The searcher reports host counts, progress, finds and errors straight to
                        // the progress page's handlers.
                        shs.HostCount += new HostCountEventHandler(progressPage.HostCountHandle);
                        shs.HostProcessed += new HostProcessedEventHandler(progressPage.HostProcessedHandle);

                        shs.SharePointFound += new HasFoundSPEventHandler(progressPage.SharePointFoundHandle);
                        shs.SharePointError += new HasErrorSPEventHandler(progressPage.SharePointErrorHandle);

                        // The searcher and the progress page share the event that SearchSPStoped
                        // sets once a worker has recorded an error.
                        shs.StopEvent = this.m_StopEvent;

						progressPage.StopEvent = this.m_StopEvent;
						progressPage.Entry();

                        // The counters are zeroed before any worker starts, so no earlier run's
                        // totals remain.
                        progressPage.ShowHostCount(serversList.Count);
                        progressPage.ShowHostProcessed(0);
                        progressPage.ShowSharePointFound(0);
						progressPage.ShowSharePointError(0);


                        SearcherHandler searcher = null;
                        // The shared error and completion count are reset, and the worker count is
                        // read once, so it stays fixed for this search.
                        m_Exception = null;
                        m_ProcessedThread = 0;
                        m_DiscoveryThreadCount = SystemHelper.DiscoveryThreadCount;

                        searcher = new SearcherHandler(this.PoolSearchSP);
                        // The delegate's BeginInvoke runs PoolSearchSP on a pool thread, so the UI
                        // thread returns at once and the move to the progress page completes.
                        searcher.BeginInvoke(m_Ports, shs, progressPage, null, null);
					}
                    else if (this.m_Editors[num] is DiscoveryProgress)
                    {
                        // Write log for diagnostic purpose
                        m_Logger.LogInfo(m_SPSearchResults.ToString(), SeverityEnum.Error);
                        // The adapter counts the hosts that failed; only when there are some does
                        // the following page (4) receive the results and ports and bind its list.
                        m_SpAdapter = new SPSearchResultsFailureAdapter(m_SPSearchResults);
                        if (m_SpAdapter.Count != 0)
                        {
                            FoundServers foundServers = (FoundServers)this.m_Editors[num + 1];
                            foundServers.SPSearchResults = this.m_SPSearchResults;
                            foundServers.Ports = m_Ports;
                            foundServers.BindServers();	
                        }
					}
                    else if (this.m_Editors[num] is FoundServers)
                    {
                        ((DiscoveredServers)this.m_Editors[num + 1]).SPSearchResults = this.m_SPSearchResults;
                        ((DiscoveredServers)this.m_Editors[num + 1]).BindServers();	
					}
                    else if (this.m_Editors[num] is DiscoveredServers && this.m_Data.ExternalData != null)
					{
						// The shared Servers collection is emptied and refilled with only the
						// servers selected on this page.
						Servers servers = (Servers)this.m_Data.ExternalData;
						servers.Clear();
                        foreach (SPSearchResult spr in ((DiscoveredServers)this.m_Editors[num]).SelectedServers)
						{
							servers.Add(spr.SPServerInfo);
						}
					}
				}
			}
			catch (Exception exception)
			{
				// Cancelling keeps the wizard on the current page, and unlocking undoes the lock
				// taken before the search setup.
				e.Cancel = true;
                UIException uiException = new UIException(string.Format(Quest.PinaColada.Utils.Language.GetString("ERR_MOVE_NEXT", null), ((DataEditorBase)sender).BannerCaption), exception);
				this.m_Logger.LogError(uiException, SeverityEnum.Error);
                base.WizardForm.UnlockSelectedControl();
                Quest.PinaColada.Utils.ExceptionHandler.HandleException(uiException);
			}
		}

		/// <summary>
		/// The index is computed first because the FoundServers branch uses it to skip a step.
		/// </summary>
		protected override void EditorSelected(object sender, WizardControlEventArgs e)
		{
			base.EditorSelected(sender, e);
            int index = Array.IndexOf((Array)this.m_Editors, sender);
            if (sender is FinishUI)
            {
                ((FinishUI)sender).AdvancedLinkShow = false;
                ((FinishUI)sender).SelectSummary = false;
                // The summary XML is rebuilt every time the finish page is shown; if that fails,
                // the selection is cancelled and no transform runs.
                this.m_WizardForm.SetButtonEnabled(WizardButtonType.Finish, true);
                try
                {
                    this.DownloadDataFromEditors();
                }
                catch (Exception ex)
                {
                    ExceptionHandler.HandleException(new UIException(GetString("Wizard.GJ.AbstractError", new object[1] { Environment.NewLine }), ex));
                    e.Cancel = true;
                    return;
                }

                try
                {
                    // The format arguments fill the message placeholders with the XML length,
                    // stylesheet name and install path.
                    this.m_Logger.LogInfo(GetString("INFO_XML_TRANSFORM", m_FinishXml.Length, "summary.xslt", "", SystemHelper.ConsoleInstallPath), SeverityEnum.Debug);
                    ((FinishUI)sender).Summary = XSLTHelper.Transform(m_FinishXml, "summary.xslt");
                    this.m_Logger.LogInfo(GetString("INFO_XML_TRANSFORM_COMPLETE"), SeverityEnum.Debug);
                }
                catch (Exception ex)
                {
                    // A transform failure is logged only as a warning, and the page stays shown
                    // without a new summary.
                    this.m_Logger.LogError(ex, SeverityEnum.Warning, true);
                    ExceptionHandler.HandleException(new UIException(GetString("ERR_XSLT_TRANSFORM"), ex));
                }
            }
            else if (sender is FoundServers)
            {
                // With no failed hosts, the page is skipped in the direction of travel: arriving
                // at 4 going next selects 5, and going back from 5 selects 3.
                this.m_SpAdapter = new SPSearchResultsFailureAdapter(this.m_SPSearchResults);
                if (this.m_SpAdapter.Count == 0)
                {
                    int step = (e.Direction == WizardDirection.Next) ? 1 : -1;
                    this.m_WizardForm.SelectStep(index + step);
                }
            }
			this.m_Logger.LogInfo(GetString("INFO_WIZARD_PAGE_SELECTED", ((DataEditorBase)sender).BannerCaption), SeverityEnum.Debug);
		}

		/// <summary>
		/// Rebuilds m_FinishXml from the current ExternalData before logging the finish.
		/// </summary>
		private void m_WizardForm_Finishing(object sender, WizardControlEventArgs e)
		{
			this.DownloadDataFromEditors();
            m_Logger.LogInfo(GetString("INFO_WIZARD_FINISHING"), SeverityEnum.Debug);
		}

		private string GetString(string val)
		{
			// The resource lookup passes null as its second argument.
			return Quest.PinaColada.Utils.Language.GetString(val, null);
		}

		private string GetString(string formatVal, params object[] args)
		{
			// The resource text is used as a format string, so its placeholders must match the
			// number of args.
			return string.Format(Quest.PinaColada.Utils.Language.GetString(formatVal, null), args);
		}

		/// <summary>
		/// Completion callback for each worker. Its count only reaches m_DiscoveryThreadCount once
		/// every worker has finished, and only that call does the cleanup. Example: with three
		/// workers, the first two callbacks only signal the stop event when an error is recorded,
		/// and the third unlocks the page and reports.
		/// </summary>
		private void SearchSPStoped(IAsyncResult ar)
		{
			// The workers call back on pool threads: the wizard's controls are used on its own.
			Control form = (Control)this.m_WizardForm;
			if (form.InvokeRequired)
			{
				// Re-enters itself on the UI thread with the same IAsyncResult and returns, so the
				// counting below runs only there.
				form.BeginInvoke(new AsyncCallback(this.SearchSPStoped), new object[] { ar });
				return;
			}
			// Once the wizard is closed the callbacks count here on their pool threads, several at
			// once: the increment is atomic.
			if (Interlocked.Increment(ref this.m_ProcessedThread) == this.m_DiscoveryThreadCount)
			{
				this.m_WizardForm.UnlockSelectedControl();
				this.m_StopEvent.Close();
				this.m_StopEvent = null;
				if (this.m_Exception != null)
				{
					// A SearcherStopException only shows a warning and leaves Next enabled; any
					// other error disables Next and goes through the exception handler.
					if (!(this.m_Exception is SearcherStopException))
					{
						this.m_WizardForm.SetButtonEnabled(WizardButtonType.Next, false);
						Quest.PinaColada.Utils.ExceptionHandler.HandleException(new UIException(this.GetString("ERR_SEARCH"), this.m_Exception));
					}
					else
					{
                        MessageBox.Show(this.m_WizardForm, this.m_Exception.Message, this.GetString("MSG_WARNING"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
                    this.m_Logger.LogError(this.m_Exception, SeverityEnum.Error, true);
				}
		
			}
			else if (this.m_Exception != null)
			{
				// An error from one worker signals the shared event while other workers are still
				// running.
				this.m_StopEvent.Set();
			}
		}

		/// <summary>
		/// Runs one search on the calling thread and, on success or failure, clears the progress
		/// page's StopEvent, keeping any exception in m_Exception.
		/// </summary>
		private void SearchSP(int[] ports, SharePointSearcher shs, DiscoveryProgress progressPage)
		{
			try
			{
				shs.Search(ports);
				progressPage.StopEvent = null;
			}
			catch (Exception ex)
			{
				this.m_Exception = ex;
				progressPage.StopEvent = null;
			}
		}

		/// <summary>
		/// Worker body; the state array must hold ports, searcher and event in the order
		/// PoolSearchSP packs them.
		/// </summary>
		private void SearchSP(object state)
		{
			Array array = (Array)state;
            int[] ports = (int[])array.GetValue(0);
			SharePointSearcher shs = (SharePointSearcher) array.GetValue(1);
            ManualResetEvent stopEvent = (ManualResetEvent)array.GetValue(2);
			try
			{
                shs.Search(ports);
			}
			catch (Exception ex)
			{
				// Only the first recorded exception is kept, so a later worker does not replace
				// it.
				if (this.m_Exception == null)
				{
					this.m_Exception = ex;
				}
			}
			finally
			{
				// Signalled in every case, so the WaitAll in PoolSearchSP can return even when
				// this worker fails.
				stopEvent.Set();
			}
		}

        /// <summary>
        /// Runs on a pool thread and starts m_DiscoveryThreadCount workers. All of them share the
        /// same ports and searcher, and each has its own event. The delegate BeginInvoke queues
        /// SearchSP with SearchSPStoped as its callback.
        /// </summary>
        private void PoolSearchSP(int[] ports, SharePointSearcher shs, DiscoveryProgress progressPage)
		{
			this.m_Exception = null;
			try
			{
                this.m_DateBegin = DateTime.Now;
                ManualResetEvent[] stopEvents = new ManualResetEvent[this.m_DiscoveryThreadCount];
                for (byte i = 0; i < this.m_DiscoveryThreadCount; i += 1)
				{
                    stopEvents[i] = new ManualResetEvent(false);
                    Array array = new object[3] { ports, shs, stopEvents[i] };

					WaitCallback call = new WaitCallback(this.SearchSP);
					call.BeginInvoke(array, new AsyncCallback(this.SearchSPStoped), null);
				}
                // Blocks until every worker's finally has run; WaitHandle.WaitAll accepts at most
                // 64 handles, so larger counts throw into the catch below.
                WaitHandle.WaitAll(stopEvents);
				progressPage.StopEvent = null;
			}
            catch (SearcherStopException e)
			{
				this.m_Exception = e;
				progressPage.StopEvent = null;
			}
			catch (Exception exception)
			{
				this.m_Exception = exception;
				progressPage.StopEvent = null;
			}
		}

        /// <summary>
        /// Builds a report of the last search and opens it in Internet Explorer. m_Ports is only
        /// filled when the credentials page is left, so it must not be null here.
        /// </summary>
        internal void WizardMediator_ShowReportClicked(object sender, EventArgs e)
        {
			string pstr = string.Empty;
			string separator = string.Empty;

            // The separator is empty for the first port only, so {80, 443} becomes "80, 443".
            foreach (int port in m_Ports)
			{
				pstr += string.Format("{0}{1}", separator, port);
				if (separator == string.Empty)  
				{
					separator = ", ";
				}
			}

            IDiscoveryOptions discrScope = (IDiscoveryOptions)m_Editors[1];
            IDiscoverySecurity credentials = (IDiscoverySecurity)m_Editors[2];
            DiscoveryProgress progress = (DiscoveryProgress)m_Editors[3];
            DiscoveredServers foundServers = (DiscoveredServers)m_Editors[5];

            // With current credentials, the report shows a localized label instead of a user name.
            string user = credentials.UseCurrentCredentilas ? Quest.PinaColada.Utils.Language.GetString("LBL_CURRENT_USER", null) : credentials.UserName;
            ReportCreator rc = new ReportCreator(discrScope.DiscoveryScope, pstr, user, progress.HostProcessed);
            try
            {
                string path = rc.Create(m_SPSearchResults, foundServers.ExistsServers);
                // The path is quoted so a path with spaces reaches the browser as one argument.
                Process.Start("IExplore", "\"" + path + "\"");
            }
            catch (Exception ex)
            {
                this.m_Logger.LogError(ex, SeverityEnum.Error, true);
                ExceptionHandler.HandleException(new UIException(Quest.PinaColada.Utils.Language.GetString("ERR_CANT_CREATE_REPORT", null), ex));
            }
        }

		/// <summary>
		/// Matches PoolSearchSP's signature so that it can be started with BeginInvoke.
		/// </summary>
		private delegate void SearcherHandler(int[] ports, SharePointSearcher shs, DiscoveryProgress progressPage);

		// Fields
		private ILogger m_Logger;
		/// <summary>
		/// Written by worker threads and read by SearchSPStoped; reset before each search.
		/// </summary>
		private Exception m_Exception;
        private SPSearchResults m_SPSearchResults;
		/// <summary>
		/// Recreated per search, and closed and set to null by the last completion callback.
		/// </summary>
		private ManualResetEvent m_StopEvent;
        private SPSearchResultsFailureAdapter m_SpAdapter;
        /// <summary>
        /// The number of workers started, and the target that m_ProcessedThread must reach.
        /// </summary>
        private byte m_DiscoveryThreadCount;
        /// <summary>
        /// Incremented with Interlocked once per finished worker.
        /// </summary>
        private int m_ProcessedThread;
        private DateTime m_DateBegin;
        private bool m_ScanDomain;
        /// <summary>
        /// Parsed ports from the options page, reused by FoundServers and the report.
        /// </summary>
        private int[] m_Ports;
        /// <summary>
        /// Summary XML produced by DownloadDataFromEditors and transformed for the finish page.
        /// </summary>
        private string m_FinishXml;
        private string m_DiscoveryScope;

	}
}
