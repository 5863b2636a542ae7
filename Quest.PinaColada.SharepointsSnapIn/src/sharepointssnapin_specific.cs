/*
 * Connects the snap-in to the result-pane browser. Once the browser exists, its DocumentComplete
 * and DownloadComplete events are hooked. When the selected node's page finishes loading, the
 * uptime inputs are filled on the Servers page and the remembered tab is selected through page
 * script. Also handles gathering job setup through the reporting configuration store and commands
 * sent by other snap-ins through the primary view.
 */
using System;
using System.Collections;

using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Principal;

using System.ServiceProcess;

using System.Web.Services;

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

		private void FillConfigSetLinks()
		{
		}

		/// <summary>
		/// Acts only when the selected node is the Servers node, recognized by the
		/// EnterpriseSharePoint in its Tag2. Each input is written only if the page contains it.
		/// </summary>
		private void SetUptimeTrackingInfo()
		{
			SnapinNode current = base.SelectedNode;
			Type type2 = current.Tag2.GetType();
			if (type2 == typeof(EnterpriseSharePoint))
			{
				IHTMLDocument2 document = m_sie.Document as IHTMLDocument2;
				HTMLInputElement element = ((IHTMLDocument3)document).getElementById(INPUT_TEXT_UPTIME_INTERVAL) as HTMLInputElement;
				if (element != null)
				{
					element.value = m_UpInterval.ToString();
				}
				element = ((IHTMLDocument3)document).getElementById(INPUT_TEXT_UPTIME_PATH) as HTMLInputElement;
				if (element != null)
				{
					element.value = m_UpPath;
				}
				element = ((IHTMLDocument3)document).getElementById(INPUT_TEXT_UPTIME_SIZE) as HTMLInputElement;
				if (element != null)
				{
					element.value = m_UpSize.ToString();
				}
			}
		}
		

		/// <summary>
		/// Runs the page's SwitchTab script with the tab remembered for the selected node's kind,
		/// so m_currentVSTabId 1 runs "SwitchTab(1)". Pages without the hidden current-tab input
		/// are not generated tab pages and are skipped.
		/// </summary>
		private void SwitchTab()
		{
			SnapinNode current = base.SelectedNode;
			Type type2 = current.Tag2.GetType();
			IHTMLDocument2 document = m_sie.Document as IHTMLDocument2;
			HTMLInputElement element = ((IHTMLDocument3)document).getElementById(INPUT_HIDDEN_CURRENT_TAB_ID) as HTMLInputElement;
			if (element != null)
			{
				if (type2 == typeof(SPVirtualServer))
				{
					document.parentWindow.execScript(string.Format("SwitchTab({0})", m_currentVSTabId), "javascript");
				}
				else if (type2 == typeof(SPSite))
				{
					document.parentWindow.execScript(string.Format("SwitchTab({0})", m_currentSPTabId), "javascript");
				}
				else if (type2 == typeof(EnterpriseSharePoint))
				{
					document.parentWindow.execScript(string.Format("SwitchTab({0})", m_currentESPTabId), "javascript");
				}
			}
		}

		
		/// <summary>
		/// Uses the same last-segment match as SaveLinksOptions to check that the loaded page
		/// belongs to the selected node. Nodes with no model object in Tag2 are skipped.
		/// </summary>
		private void OnDocumentCompleteAction(string url)
		{
		
			string element = url.Substring(url.LastIndexOfAny(new char[] { '/', '\\' }) + 1);

			if (((SnapinHtmlNode)base.SelectedNode).Href.EndsWith(CutTail(element, "#")) && base.SelectedNode.Tag2 != null)
			{
				SetUptimeTrackingInfo();
				SwitchTab();
			}
		}

		

		/// <summary>
		/// Takes the console's result-pane browser and hooks its page events.
		/// </summary>
		private void SharepointsSnapin_BrowserInitialized()
		{
			// Stores the browser that every DOM routine here reads. SaveLinksOptions checks for
			// null, but SetUptimeTrackingInfo and SwitchTab run only from document events, after
			// this point.
			m_sie = (IWebBrowser2)Browser;
			m_browser_initialized = true;
			((DWebBrowserEvents2_Event)m_sie).DocumentComplete += new DWebBrowserEvents2_DocumentCompleteEventHandler(browser_event_DocumentComplete);
			((DWebBrowserEvents2_Event)m_sie).DownloadComplete += new DWebBrowserEvents2_DownloadCompleteEventHandler(browser_event_DownloadComplete);
		}

		/// <summary>
		/// Reacts only for HTML nodes and only to URLs that contain a slash, so "about:blank",
		/// which the refresh handlers load, is ignored.
		/// </summary>
		private void browser_event_DocumentComplete(object pDisp, ref object URL)
		{
		  	
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				if (base.SelectedNode is SnapinHtmlNode)
				{
					string url = (string)URL;
					if (url != null && url.Length != 0)
					{
						if (url.IndexOfAny(new char[] { '/', '\\' }) > -1)
						{
								
							OnDocumentCompleteAction(url);
						}
					}
				}
			
			}catch(Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"),ex));
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}

        
		/// <summary>
		/// Records the F5 click so the next interactive DownloadComplete can react to it.
		/// </summary>
		private bool btnF5Event_onclick(IHTMLEventObj pEvtObj)
		{
			m_isF5 = true;
			return false;
		}

        
		private void ResultPane_F5_Handler()
		{
		}

		
		/// <summary>
		/// Proceeds only when the page is interactive and an F5 click is pending. The flag is
		/// cleared before the handler runs, so one click triggers one call.
		/// </summary>
		private void browser_event_DownloadComplete()
		{
			if (m_sie.ReadyState != tagREADYSTATE.READYSTATE_INTERACTIVE)
			{
				return;
			}
			if (!m_isF5)
			{
				return;
			}
			m_isF5 = false;
			ResultPane_F5_Handler();
		}
		#region containers-ContextHelp
		/// <summary>
		/// Every node gets the same topic inside the help file, so "x.chm" becomes
		/// "x.chm::/main.htm".
		/// </summary>
		private string containers_ContextHelp(SnapinNode node, string helpFile)
		{
			return helpFile + @"::/main.htm";
		}
		#endregion


		/// <summary>
		/// Marks every stored gathering job to preconfigure its SharePoint servers and saves it. It
		/// then runs the scheduled task named after the first job, on that job's collector server
		/// addressed as "\\name", if the task exists. With no jobs it shows an error, and without a
		/// connection it does nothing.
		/// </summary>
		private void SetPreconfigForJobAndRun()
		{
			LogInfo(GetString("INFO_JOB_SET_PRECONFIG"));

			if (Connect())
			{

				IReportingConfigurationStore config = ConfigurationStores.GetInstanceForReportingActivity();
				Quest.SharePoint.Reporting.UI.UIManager um = new Quest.SharePoint.Reporting.UI.UIManager();

				Quest.SharePoint.Reporting.GatheringJobs jobsList = new Quest.SharePoint.Reporting.GatheringJobs();

				jobsList = config.LoadAllJobs();
				if (jobsList != null && jobsList.Count > 0)
				{
					foreach (Quest.SharePoint.Reporting.GatheringJob job in jobsList)
					{
						job.PreConfigureSPServers = true;
						config.Save(job);
					}

					string tName = GetString("RPS_WIZ_SCHEDULING_TASK_NAME");
					string name = string.Format(tName, jobsList[0].Name);
					string cName = "\\\\" + jobsList[0].DataCollector.Server.ServerName;

					Quest.SharePoint.Reporting.UI.SchedulingTaskHelper sth = new Quest.SharePoint.Reporting.UI.SchedulingTaskHelper(cName, jobsList[0].CollectorAccountUserName, jobsList[0].CollectorAccountUserPassword);
					if (sth.TaskExists(name))
					{
						sth.Run(name);
						LogInfo(GetString("INFO_JOB_STARTED"));
					}

				}
				else
				{
					MessageBox.Show(GetString("MESSAGE_CANNOT_FIND_JOB"), GetString("MSG_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Requires at least one reporting connection before the wizard opens. The wizard receives
		/// the store, the new job and the server in that order. Saving and auto-configuration
		/// errors are handled here, and the final log line is written whether or not the wizard
		/// completed, though not after the missing-database return.
		/// </summary>
		private void NewJob(SnapinNode node)
		{
			LogInfo(GetString("INFO_JOB_CREATE"));
			((PrimarySnapinView)m_godNode.SnapIn).ConnectionCanceled = false;
			if (base.Connect())
			{
				IReportingConfigurationStore config = ConfigurationStores.GetInstanceForReportingActivity();

				Quest.SharePoint.Reporting.UI.UIManager um = new Quest.SharePoint.Reporting.UI.UIManager();

				if (config.GetReportingConnectionInfos(false).Count == 0)
				{
					MessageBox.Show(GetString("RPT_WIZARD_NO_STATSDB", Environment.NewLine, GetString("RPS_WIZ_STATS_DB")), node.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				Quest.SharePoint.Reporting.IGatheringJob job = new Quest.SharePoint.Reporting.GatheringJob();
				bool ret = false;
				Server serverBase = (Server)node.Tag;
				// The wizard reads everything it needs from this one list.
				ArrayList par = new ArrayList();       // List of the all parameters, which need to find servers for report, 

				par.Add(config);              // and they are: reporting configurator, 
				par.Add(job);                 // job, which we are creating, 
				par.Add(serverBase);        // server.

				ret = um.RunGatheringJobWizard(base.ParentWindowHwnd, par);

				if (ret)
				{
					if (job != null)
					{
						try
						{
							config.Save(job);
							config.MarkJobAsAutoConfigured(job.DataCollector, job);
						}
						catch (Exception ex)
						{
							m_Logger.LogError(ex, SeverityEnum.Error, true);
							ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"), ex));
						}
					}
				}
			}

			m_Logger.LogInfo(GetString("INFO_JOB_CREATED"), SeverityEnum.Verbose);
		}

		/// <summary>
		/// Ids 2601 to 2610. RootMenu_Handler maps nine of them to administration pages, and
		/// WinSPServices falls through to default.aspx.
		/// </summary>
		internal enum CAMenuCmd
		{
			WinSPServices = 2601,
			SPPortalServer = 2602,
			SPAdministrationGroup = 2603,
			Antivir = 2604,
			Email = 2605,
			WebServerList = 2606,
			ConfigDB = 2607,
			FullTextSearch = 2608,
			AnalysisProc = 2609,
			Storage = 2610
		}

		private void SharepointsSnapin_OnCommand(object sender, CommandEventArguments args)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				if ((Guid)args.Properties["target"] == base.GUID )
				{
					string command = args.Properties["command"].ToString();
					switch (command)
					{
						case "mmc-node":
							{
								base.SelectedNode = base.GetNodeByGUID(m_godNode, new Guid(args.Properties["value"].ToString()));
								break;
							}
						case "mmc-command":
							{
								m_ShowWizard = false;
								base.SelectedNode = base.GetNodeByGUID(m_godNode, SnapinsSharedIdentifiers.NodeGuids.Servers);
								int iParam = int.Parse(args.Properties["value"].ToString());
								RootMenu_Handler(new SnapinMenuItem(string.Format("mmc-command:{0}", iParam), "", iParam, null),
												new SnapinMenuEventArgs(base.SelectedNode));

								break;
							}
						default: break;
					}
				}
				
			}
			catch (Exception ex)
			{
				LogError(ex);
				ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"), ex));
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}
	}
}
