/*
 * Runs a management-console snap-in that shows reports built from a statistics database and lets
 * the user run and edit the data-gathering job behind them. Expanding the root node hooks the
 * console command handler, gets the configuration store and adds a View Reports node. Expanding
 * that node puts the first stored job into its Tag and adds Details and Overview report nodes.
 * Showing a report node asks the remote scheduled task whether it is running, then either fetches
 * report XML or uses an empty root, and XSLT-transforms it into the node's HTML file. Menu items
 * go through menu_Click, and buttons in rendered pages are re-hooked after every page load. The
 * two selected-server ids and the cached database name are shared state that refresh handlers
 * reset to empty.
 */
using System;
using System.Text;
using System.Xml.Xsl;
using System.Windows;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Runtime.InteropServices;

using Quest.PinaColada;
using Quest.PinaColada.ConfigurationStorage;
using Quest.PinaColada.Utils;
using Quest.SharePoint.Reporting;
using Quest.SharePoint.Reporting.UI;
using Quest.MMC;
using Quest.MMC.Utils;
using Quest.MMC.Menu;
using ConsoleReports = Quest.SharePoint.Reporting.Console;

using Quest.SharePoint.SnapinsShared;
using mshtml;

namespace Quest.SharePoint.ReportingSnapIn
{
    #region Implementation
    [Quest.MMC.Utils.SnapinRegistration("Quest.PinaColada.ReportingSnapin"), Guid("C77A46B8-57C7-425c-848C-00F75D01AD7A"), ProgId("Quest.PinaColada.ReportingSnapin")]
    public partial class ReportingSnapin : Quest.SharePoint.SnapinsShared.SnapinBase
    {
        #region  private Members
        /// <summary>
        /// Static, so it is shared by every instance in the process: only the first expansion after
        /// load writes the INFO_BEFORE_NODE_EXPANDED log entry.
        /// </summary>
        static bool m_loaded = false;
        /// <summary>
        /// Set to the job node that job_ShowEvent last showed.
        /// </summary>
        private SnapinNode m_currentJobNode = null;
        /// <summary>
        /// Becomes true once ReportingSnapin_BrowserInitialized has taken the browser and hooked
        /// DocumentComplete.
        /// </summary>
        private Boolean m_browser_initialized = false;
        /// <summary>
        /// Server id picked in the Details page's cbServers list and passed to
        /// GetXMLForDetailsReport. It is reset to empty on job run, on report refresh and on
        /// container refresh.
        /// </summary>
        private String m_currentVSID = "";
        /// <summary>
        /// Overview counterpart of m_currentVSID. It is also set by the console "vs-report" command
        /// in ReportingSnapin_OnCommand.
        /// </summary>
        private String m_currentOVVSID = "";

        /// <summary>
        /// Filled from resources in the constructor. SaveReport, ReportingSnapin_ReportOnclick and
        /// report_RefreshEvent compare the selected node's DisplayName with these two names to
        /// decide which report and which server-id field they act on.
        /// </summary>
        private String REPORTS_DETAILS_NODE_NAME = "";
        private String REPORTS_OVERVIEW_NODE_NAME = "";
        /// <summary>
        /// Appended to the save path with its extension removed, so saving "report.htm" puts the
        /// images in a sibling folder "report.files".
        /// </summary>
        private String REPORTS_IMAGESFOLDER_SUFFIX = ".files";
        private UIManager m_uimanager = null;
        /// <summary>
        /// Cache behind StatisticsDBName. Empty means "read again"; it is cleared after the
        /// statistics database dialog saves and on refresh.
        /// </summary>
        private String m_dbName = "";
        /// <summary>
        /// Captions read from resources in the constructor. m_reporting and m_webreports are
        /// written into the root page XML, and m_webreports also names the View Reports node.
        /// </summary>
        private String m_reporting = null;
        private String m_collectdata = null;
        private String m_webreports = null;
        private String m_collectors = null;

        /// <summary>
        /// Compared with the scheduled task's Status in GetTaskStatusCode. A match makes the report
        /// pages render their "task running" state instead of querying the database.
        /// </summary>
        private const int SCHED_S_TASK_RUNNING = 0x41301;

        #endregion

        #region Public properties
        /// <summary>
        /// Casts the base class's store to the reporting interface. The store is assigned in the
        /// root branch of ReportingSnapin_BeforeNodeExpanded, so members using it belong after the
        /// root has been expanded.
        /// </summary>
        private IReportingConfigurationStore Configurator
        {
            get { return (IReportingConfigurationStore)m_Configurator; }
        }

        /// <summary>
        /// Lazily reads the database name. It queries only while the cache is empty and Connect
        /// succeeds, and it takes the StoreName of the first reporting connection. When there is no
        /// connection or Connect fails, it returns "" and tries again on the next read.
        /// </summary>
        private String StatisticsDBName
        {
            get
            {
                if (m_dbName.Length == 0 && this.Connect())
                {
                    StorageConnectionInfos infos = Configurator.GetReportingConnectionInfos(false);
                    if (infos.Count > 0)
                    {
                        m_dbName = infos[0].StoreName;
                    }
                }
                return m_dbName;
            }
        }

        #endregion
        #region  Constructor
        /// <summary>
        /// Reads every node caption from resources and subscribes to node expansion and browser
        /// start-up. The node tree itself is built later, as nodes are expanded.
        /// </summary>
        public ReportingSnapin()
            : base()
        {
            // Turns off dynamic images; node icons come from fixed ImageIndex16 values passed to
            // SetImages.
            this.IsDynamicImages = false;

            this.m_Logger = Quest.PinaColada.Utils.Logger.Instances("Quest.PinaColada.MigrationSnapIn");
            m_Logger.LogInfo(GetString("INFO_RPT_CONSTRUCTOR"), SeverityEnum.Information);

            REPORTS_DETAILS_NODE_NAME = GetString("RPSNAPIN_REPORTS_DETAILS_NODE_NAME");
            REPORTS_OVERVIEW_NODE_NAME = GetString("RPSNAPIN_REPORTS_OVERVIEW_NODE_NAME");
            m_reporting = GetString("RPSNAPIN_ROOT_NODE_NAME");
            m_collectdata = GetString("RPSNAPIN_COLLECTDATA_NODE_NAME");
            m_webreports = GetString("RPSNAPIN_VIEWREPORTS_NODE_NAME");
            m_collectors = GetString("RPSNAPIN_COLLECTORS_NODE_NAME");

            // All node building goes through this handler, which branches on the GUID of the node
            // being expanded.
            this.BeforeNodeExpanded += new NodeExpandHandler(ReportingSnapin_BeforeNodeExpanded);
            this.BrowserInitialized += new BrowserInitializedHandler(ReportingSnapin_BrowserInitialized);

            this.m_uimanager = new UIManager();
            this.m_connectionInfo = new StorageConnectionInfo();
            this.HelpFile = SystemHelper.CommonHelpFile;

            // The root node's caption is set here, before the first expansion creates any
            // children.
            StaticNode.DisplayName = GetString("RPSNAPIN_ROOT_NODE_NAME");
        }

        #endregion
        #region Jobs' operations
        /// <summary>
        /// Runs the job's Windows scheduled task at once. It takes the job from the node's Tag,
        /// builds the task name from the RPS_WIZ_SCHEDULING_TASK_NAME format and the job name, and
        /// opens the scheduler on the collector's server with the job's collector account. If the
        /// Tag holds no job or the task does not exist, the same "cannot find job" message appears.
        /// </summary>
        private void RunJob(SnapinNode node)
        {
            this.LogInfo(GetString("INFO_JOB_RUN"));
            // With no stored job the node's Tag holds none.
            GatheringJob job = node.Tag as GatheringJob;
            if (job == null)
            {
                MessageBox.Show(GetString("MESSAGE_CANNOT_FIND_JOB"), node.DisplayName,
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            string taskNameFormat = GetString("RPS_WIZ_SCHEDULING_TASK_NAME");
            // The same format and job name are used in GetNextRunTime and GetTaskStatusCode, so
            // all three methods address one task.
            string sysTaskName = string.Format(taskNameFormat, job.Name);

            // The server name is prefixed with two backslashes, so server "srv1" becomes "\\srv1".
            SchedulingTaskHelper taskHandler = new
                SchedulingTaskHelper("\\\\" + job.DataCollector.Server.ServerName,
                                     job.CollectorAccountUserName, job.CollectorAccountUserPassword);
            if (taskHandler.TaskExists(sysTaskName))
            {
                taskHandler.Run(sysTaskName);
                this.LogInfo(GetString("INFO_JOB_STARTED"));
            }
            else
            {
                MessageBox.Show(GetString("MESSAGE_CANNOT_FIND_JOB"), node.DisplayName,
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void NewJob(SnapinNode node)
        {
        }

        private void DeleteJob(SnapinNode node)
        {
        }

        private IGatheringJob CloneJob(IGatheringJob job)
        {
            IGatheringJob cloneJob = new GatheringJob();

            return cloneJob;
        }

        private void CopyJob(SnapinNode node, bool renameOnly)
        {
        }

        /// <summary>
        /// Lets the user change the job in the wizard. It needs a successful Connect and at least
        /// one reporting connection, reloads the job from the store into the Tag, and runs the
        /// wizard. Only when the wizard returns true are the changes saved and the node caption
        /// updated. It always finishes by reloading through job_RefreshEvent.
        /// </summary>
        private void EditJob(SnapinNode node)
        {
            m_Logger.LogInfo(GetString("INFO_JOB_EDIT"), SeverityEnum.Information);
            ((Quest.MMC.PrimarySnapinView)m_godNode.SnapIn).ConnectionCanceled = false;

            if (Connect())
            {
                StorageConnectionInfos infos = Configurator.GetReportingConnectionInfos(false);
                // With no reporting connection the wizard has nowhere to send data, so the user is
                // warned and nothing else happens.
                if (infos.Count == 0)
                {
                    // The extra arguments fill the message format: a line break and the statistics
                    // database caption.
                    MessageBox.Show(GetString("RPT_WIZARD_NO_STATSDB", Environment.NewLine, GetString("RPS_WIZ_STATS_DB")),
                        node.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                IGatheringJob job;

                job = (IGatheringJob)node.Tag;
                try
                {
                    // If the reload throws, the error is shown and the wizard continues with the
                    // job that was already in the Tag.
                    job = Configurator.GetGatheringJobForUI(job.DataCollector, (GatheringJob)job);
                    node.Tag = job;
                }
                catch (Exception ex)
                {
                    this.LogError(ex);
                    ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"), ex));
                }

                bool run = false;
                string defaultName = job.Name;
                if (!Connect())
                    return;

                // The wizard gets the store, the job and true, positioned in this order in the
                // ArrayList.
                ArrayList args = new ArrayList();
                args.Add(Configurator);
                args.Add(job);
                args.Add(true);

                run = m_uimanager.RunGatheringJobWizard(ParentWindowHwnd, args);

                if (run && job != null)
                {
                    try
                    {
                        // Saving comes before MarkJobAsAutoConfigured, and the Tag and caption are
                        // updated only after both succeed.
                        Configurator.Save(job);
                        Configurator.MarkJobAsAutoConfigured(job.DataCollector, job);

                        node.Tag = job;
                        node.DisplayName = job.Name;
                    }
                    catch (Exception ex)
                    {
                        m_Logger.LogError(ex, SeverityEnum.Error, true);
                        ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"), ex));
                    }
                }
                m_Logger.LogInfo(GetString("INFO_JOB_EDITED"), SeverityEnum.Information);

                // Reloads the job and recomputes its state and next run time, then refreshes the
                // selected node.
                this.job_RefreshEvent(node);
            }
        }
        #endregion
        #region Reports' operations

        /// <summary>
        /// Loads all stored jobs and keeps only the first in the node's Tag. With no jobs, or when
        /// Connect fails, the Tag is left unchanged. The report nodes reach this job through
        /// sender.Parent.Tag, and RunJob reads it from here.
        /// </summary>
        private void CollectJob(SnapinNode node)
        {
            if (Connect())
            {
                GatheringJobs jobs = Configurator.LoadAllJobs();

                if (null != jobs && jobs.Count > 0)
                {
                    node.Tag = jobs[0];
                }
            }
        }
        /// <summary>
        /// Saves the selected report as an HTML file plus an images folder. It builds the report
        /// XML with the "for save" flag, transforms it with report1.xslt straight to the chosen
        /// file, creates the folder, and copies each listed icon into it.
        /// </summary>
        private void SaveReport(SnapinNode node)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = GetString("ReportSnap.SaveReportFilter");
            if (null != this.SelectedNode)
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    string htmlToSave = "";
                    // Path.ChangeExtension with null drops the extension. For example,
                    // "C:\out\r.htm" becomes "C:\out\r" and then "C:\out\r.files".
                    string imagesFolder = Path.ChangeExtension(dlg.FileName, null) + REPORTS_IMAGESFOLDER_SUFFIX;

                    XsltArgumentList XslArg = new XsltArgumentList();
                    string vsid = "";
                    ConsoleReports.ReportManager mgmt = new ConsoleReports.ReportManager(this.StatisticsDBName);

                    // Which branch runs depends only on the selected node's caption, and each
                    // branch uses that report's own server id.
                    if (this.SelectedNode.DisplayName == REPORTS_DETAILS_NODE_NAME)
                    {
                        vsid = m_currentVSID;
                        // The third argument is true here, while the show handlers pass false for
                        // the on-screen version.
                        htmlToSave = mgmt.GetXMLForDetailsReport(REPORTS_DETAILS_NODE_NAME, m_currentVSID, true);
                        XslArg.AddParam("Title", "", REPORTS_DETAILS_NODE_NAME);
                        XslArg.AddParam("showDateRange", "", "True");
                    }
                    if (this.SelectedNode.DisplayName == REPORTS_OVERVIEW_NODE_NAME)
                    {
                        vsid = m_currentOVVSID;
                        htmlToSave = mgmt.GetXMLForOverviewReport(REPORTS_OVERVIEW_NODE_NAME, m_currentOVVSID, true);
                        XslArg.AddParam("Title", "", REPORTS_OVERVIEW_NODE_NAME);
                    }
                    DirectoryInfo res = new DirectoryInfo(imagesFolder);
                    // ForSave switches the stylesheet to saved output. ImagesFolder gets only the
                    // folder's own name (DirectoryInfo.Name, for example "r.files"), so image
                    // links are relative to the saved file.
                    XslArg.AddParam("ForSave", "", 1);
                    XslArg.AddParam("ImagesFolder", "", res.Name);
                    XslArg.AddParam("overflow", "", "visible");
                    // The selected server's name is looked up from the id of whichever report is
                    // being saved; "" when none was chosen.
                    XslArg.AddParam("selectedServer", "", mgmt.GetSelectedServerName(vsid));
                    Transform(htmlToSave, XslArg, "report1.xslt", dlg.FileName);
                    // The folder is created after the HTML is written; Create does nothing if the
                    // folder already exists.
                    res.Create();

                    // copy icons to folder of .htm file
                    String[] allPossibleFiles = GetString("RPSNAPIN_TECH_REPORTS_FILES").Split(new char[] { ';' });
                    // The file list is a ';'-separated resource. A file is copied only if it
                    // exists in the shared images folder and is not already in the target. Without
                    // the second check, saving again into the same folder would make File.Copy
                    // throw because the file exists.
                    String imagesFolderName = SystemHelper.ImagesFolder;
                    foreach (string possibleFileName in allPossibleFiles)
                    {
                        if ((File.Exists(Path.Combine(imagesFolderName, possibleFileName))) &&
                            (!File.Exists(Path.Combine(imagesFolder, possibleFileName))))
                            File.Copy(Path.Combine(imagesFolderName, possibleFileName), Path.Combine(imagesFolder, possibleFileName));
                    }
                }
            }
        }
        #endregion

        #region Snapin properties, root, reporting
        /// <summary>
        /// Edits the default collector account. It shows the current credentials from the store and
        /// writes them back only if the dialog returns true. If Connect fails, nothing happens.
        /// </summary>
        private void EditCollectorAccount(SnapinNode node)
        {
            ((Quest.MMC.PrimarySnapinView)m_godNode.SnapIn).ConnectionCanceled = false;
            if (!Connect()) return;

            string accountName = "", accountPassword = "";
            Configurator.GetDefaultCredentialsForCollectors(out accountName, out accountPassword);

            if (m_uimanager.RunCollectorAccountDialog(ref accountName, ref accountPassword))
            {
                Configurator.SetDefaultCredentialsForCollector(accountName, accountPassword);
            }
        }

        /// <summary>
        /// Edits the node's web report address. The node must be a SnapinHtmlNode. The new Href is
        /// set on the node at once, is saved to the store only if a second Connect succeeds, and
        /// the node is refreshed.
        /// </summary>
        private void ReportingProperties(SnapinNode node)
        {
            ((Quest.MMC.PrimarySnapinView)m_godNode.SnapIn).ConnectionCanceled = false;
            if (Connect())
            {
                UIManager uim = new UIManager();
                SnapinHtmlNode htmlNode = (SnapinHtmlNode)node;

                string url = htmlNode.Href;
                if (uim.RunReportsPropertiesDialog(ref url))
                {
                    htmlNode.Href = url;

                    if (Connect())
                    {
                        Configurator.SaveWebReportURL(htmlNode.Href);
                    }
                    node.Refresh();
                }
            }
        }

        /// <summary>
        /// Shows the statistics database settings and saves them when the dialog returns true.
        /// </summary>
        private void StatsDBProperties(SnapinNode node)
        {
            ((Quest.MMC.PrimarySnapinView)m_godNode.SnapIn).ConnectionCanceled = false;
            if (Connect())
            {
                if (!Connect())
                    return;

                StatisticDbInfo dbi = Configurator.GetStatisticDbInfo();
                bool closeArg = false;

                if (m_uimanager.RunStatsDBDialog(ref dbi, out closeArg))
                {
                    Configurator.SaveStatisticDBInfo(dbi);
                    // Clearing the cache makes the next StatisticsDBName read fetch the new
                    // database name.
                    m_dbName = "";
                }
            }
        }

        /// <summary>
        /// Writes a column header block. For {"A","B"} it appends
        /// "&lt;columns&gt;&lt;icon/&gt;&lt;column&gt;A&lt;/column&gt;&lt;column&gt;B&lt;/column&gt;&lt;/columns&gt;".
        /// Captions are inserted without encoding.
        /// </summary>
        private void FillColumns(string[] columns, StringBuilder xml)
        {
            xml.Append("<columns>");
            xml.Append("<icon/>");
            for (int c = 0; c < columns.Length; c++)
            {
                xml.AppendFormat("<column>{0}</column>", columns[c]);
            }
            xml.Append("</columns>");
        }

        #endregion

        #region SnapIn events

        /// <summary>
        /// Builds children on expansion. For the View Reports node it adds menu items, stores the
        /// job and creates the two report nodes. For the root it stores the node, hooks console
        /// commands, gets the configuration store and adds View Reports. The refresh handlers call
        /// it again to rebuild. Errors are shown as "cannot open node", and the cursor is always
        /// reset.
        /// </summary>
        private void ReportingSnapin_BeforeNodeExpanded(SnapinNode primaryNode)
        {
            try
            {
                if (!m_loaded)
                {
                    // Reads the Guid attribute declared on this class, so the log names the
                    // snap-in by its registration id.
                    string uniqueKey = ((GuidAttribute)this.GetType().GetCustomAttributes(typeof(GuidAttribute), true)[0]).Value;
                    m_Logger.LogInfo(GetString("INFO_BEFORE_NODE_EXPANDED", uniqueKey), SeverityEnum.Information);
                    m_loaded = true;
                }
                // The wait cursor is restored in finally, on every path including exceptions.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                //Root | Gathering Data | View Reports
                if (primaryNode.GUID == SnapinsSharedIdentifiers.NodeGuids.WebReports)
                {
                    // A single runNow item is added to this node and both report nodes. menu_Click
                    // finds the job either in the clicked node's Tag or in its parent's Tag.
                    SnapinMenuItem runNow = new SnapinMenuItem(GetString("ReportSnap.Run_now.Free"), GetString("ReportSnap.Run_now.Free.Description"), (int)Commands.job_Run, new SnapinMenuHandler(menu_Click));
                    primaryNode.TopMenu.Add(runNow);

                    SnapinMenuItem statisticsDatabase = new SnapinMenuItem(GetString("RPS_WIZ_STATS_DB"), GetString("RPS_WIZ_STATS_DB_DESCRIPTION"), (int)Commands.StatisticsDatabase, new SnapinMenuHandler(menu_Click));
                    primaryNode.TopMenu.Add(statisticsDatabase);

                    // The job has to be in this node's Tag before the report nodes are shown,
                    // because GetTaskStatusCode and GatheringTasksValid read it from the report
                    // node's parent.
                    this.CollectJob(primaryNode);

                    SnapinHtmlNode spDetails = this.AddHtmlChild(primaryNode, REPORTS_DETAILS_NODE_NAME, true);
                    // These GUIDs let ReportingSnapin_OnCommand find the report nodes with
                    // GetNodeByGUID.
                    spDetails.GUID = SnapinsSharedIdentifiers.NodeGuids.Report_Details;
                    spDetails.ShowEvent += new SnapinNode.ShowHandler(spDetails_ShowEvent);
                    spDetails.ContextHelp += new SnapinNode.ContextHelpHandler(reporting_ContextHelp);
                    spDetails.Refreshable = true;
                    this.SetImages(spDetails, ImageIndex16.Document);
                    spDetails.RefreshEvent += new SnapinNode.RefreshHandler(report_RefreshEvent);
                    spDetails.TopMenu.Add(runNow);

                    // One saveAs item is shared by both report nodes; SaveReport chooses the
                    // report by the selected node's caption.
                    SnapinMenuItem saveAs = new SnapinMenuItem(GetString("ReportSnap.SaveAs"), GetString("ReportSnap.SaveAs.Description"), (int)Commands.free_SaveAs, new SnapinMenuHandler(menu_Click));
                    spDetails.TopMenu.Add(saveAs);

                    SnapinHtmlNode spOverview = this.AddHtmlChild(primaryNode, REPORTS_OVERVIEW_NODE_NAME, true);
                    spOverview.GUID = SnapinsSharedIdentifiers.NodeGuids.Report_Summary;
                    this.SetImages(spOverview, ImageIndex16.Document);
                    spOverview.ShowEvent += new SnapinNode.ShowHandler(spOverview_ShowEvent);
                    spOverview.Refreshable = true;
                    spOverview.RefreshEvent += new SnapinNode.RefreshHandler(report_RefreshEvent);
                    spOverview.ContextHelp += new SnapinNode.ContextHelpHandler(reporting_ContextHelp);
                    spOverview.TopMenu.Add(runNow);
                    spOverview.TopMenu.Add(saveAs);

                    m_Logger.LogInfo(GetString("INFO_NODE_EXPANDED", SnapinsSharedIdentifiers.NodeGuids.WebReports), SeverityEnum.Information);
                }
                else if (primaryNode.GUID == new Guid(Quest.MMC.Utils.Common.nodeTypeGuid))
                {//ROOT
                    // Keeps the root; many handlers cast its SnapIn to reset ConnectionCanceled,
                    // and OnCommand searches under it for nodes.
                    m_godNode = primaryNode;
                    ((Quest.MMC.PrimarySnapinView)m_godNode.SnapIn).OnCommand += new Quest.MMC.CommandEventHandler(ReportingSnapin_OnCommand);
                    // This is where the store behind Configurator and Connect is set; the rest of
                    // the file depends on it.
                    m_Configurator = (ConfigurationStoreBase)ConfigurationStores.GetInstanceForReportingActivity();
                    // Keeps root re-expansion from adding a second ShowEvent handler.
                    // reporting_RefreshEvent clears the set, so a rebuild subscribes again.
                    if (!m_subscribedEvents.Contains(primaryNode.GUID))
                    {
                        primaryNode.ShowEvent += new SnapinNode.ShowHandler(shanghai_ShowEvent);
                        m_subscribedEvents.Add(primaryNode.GUID);
                    }

                    SnapinNode node;

                    //View Reports
                    node = AddHtmlChild(primaryNode, m_webreports, false);
                    node.GUID = SnapinsSharedIdentifiers.NodeGuids.WebReports;
                    node.ContextHelp += new SnapinNode.ContextHelpHandler(reporting_ContextHelp);
                    node.ShowEvent += new SnapinNode.ShowHandler(simple_ShowEvent);
                    node.RefreshEvent += new SnapinNode.RefreshHandler(containerNodes_RefreshEvent);
                    // Its children are made on the first expand: the console must offer one.
                    node.IsPlus = true;
                    SetImages(node, ImageIndex16.ReportingServices);
                }
                // Nodes with any other GUID get no children here.
                return;
            }
            catch (Exception ex)
            {
                // Logged as Error and shown as "cannot open node"; the expansion itself does not
                // throw.
                m_Logger.LogError(ex, SeverityEnum.Error, true);
                ExceptionHandler.HandleException(new UIException(GetString("ERR_CANNOT_OPEN_NODE"), ex));
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Dispatches menu commands by CommandID. Errors are logged and shown. In finally, the HTML
        /// cache of the node and of its HTML parent is always cleared, so the next show regenerates
        /// the page. The node is always refreshed; the parent is refreshed only after copy, rename
        /// or delete.
        /// </summary>
        private void menu_Click(object sender, SnapinMenuEventArgs e)
        {
            bool clearJobsCache = false;
            try
            {
                Quest.MMC.Menu.SnapinMenuItem item = (Quest.MMC.Menu.SnapinMenuItem)sender;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                switch ((Commands)item.CommandID)
                {
                    case Commands.StatisticsDatabase:
                        this.StatsDBProperties(e.Node);
                        break;

                    case Commands.ReportingServicesProperties:
                        this.ReportingProperties(e.Node);
                        break;

                    case Commands.collector_ChangeDefaultAccount:
                        this.EditCollectorAccount(e.Node);
                        break;

                    case Commands.job_Run:
                        // Both server ids are reset, so after a run both reports show the default
                        // selection.
                        m_currentVSID = "";
                        m_currentOVVSID = "";
                        // Clicked on View Reports, the node itself holds the job. Clicked on a
                        // report node, RunJob gets the parent, which holds it.
                        if (e.Node.Tag is GatheringJob)
                        {
                            this.RunJob(e.Node);
                        }
                        else
                        {
                            this.RunJob(e.Node.Parent);
                        }
                        break;

                    case Commands.job_New:
                        this.NewJob(e.Node);
                        break;

                    case Commands.job_Edit:
                        this.EditJob(e.Node);
                        break;

                    case Commands.job_Copy:
                        this.CopyJob(e.Node, false);
                        clearJobsCache = true;
                        break;

                    case Commands.job_Rename:
                        this.CopyJob(e.Node, true);
                        clearJobsCache = true;
                        break;

                    case Commands.job_Delete:
                        this.DeleteJob(e.Node);
                        clearJobsCache = true;
                        break;

                    case Commands.free_SaveAs:
                        this.SaveReport(e.Node);
                        break;
                }
            }
            catch (Exception ex)
            {
                m_Logger.LogError(ex, SeverityEnum.Warning, true);
                ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"), ex));
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                // The parent must be a SnapinHtmlNode for its cache to be cleared; other parents
                // are skipped.
                if (e.Node.Parent is SnapinHtmlNode)
                {
                    SnapinHtmlNode htmlParent = (SnapinHtmlNode)e.Node.Parent;
                    this.ClearHtmlCache(htmlParent.Href);
                    if (clearJobsCache)
                        htmlParent.Refresh();
                }
                if (e.Node is SnapinHtmlNode)
                {
                    SnapinHtmlNode html = (SnapinHtmlNode)e.Node;
                    this.ClearHtmlCache(html.Href);
                    html.Refresh();
                }
            }
        }
        #endregion

        #region shows
        /// <summary>
        /// Turns the collect mask into a comma-separated, HTML-encoded list of labels. Each flag is
        /// tested with (mask &amp; flag) == flag, each match adds its label plus ", ", and trailing
        /// commas and spaces are trimmed. For example, mask = User|Server gives "user, server, "
        /// and then "user, server". Mask 0 gives "".
        /// </summary>
        private string WhatToCollect(int mask)
        {
            byte userFlag = Convert.ToByte(GatheringJobCollectMaskFlags.User);
            byte serverFlag = Convert.ToByte(GatheringJobCollectMaskFlags.Server);
            byte storageFlag = Convert.ToByte(GatheringJobCollectMaskFlags.Storage);
            byte securityFlag = Convert.ToByte(GatheringJobCollectMaskFlags.Security);

            StringBuilder sb = new StringBuilder();
            if ((mask & userFlag) == userFlag)
            {
                sb.Append(GetString("RPS_WIZ_WHAT_TO_COLLECT_USER"));
                sb.Append(", ");
            }
            if ((mask & serverFlag) == serverFlag)
            {
                sb.Append(GetString("RPS_WIZ_WHAT_TO_COLLECT_SERVER"));
                sb.Append(", ");
            }
            if ((mask & storageFlag) == storageFlag)
            {
                sb.Append(GetString("RPS_WIZ_WHAT_TO_COLLECT_STORAGE"));
                sb.Append(", ");
            }
            if ((mask & securityFlag) == securityFlag)
            {
                sb.Append(GetString("RPS_WIZ_WHAT_TO_COLLECT_STORAGE"));
            }

            String result = XSLTHelper.HtmlEncode(sb.ToString());

            return result.TrimEnd(new char[] { ',', ' ' });
        }
        /// <summary>
        /// On show, reloads the root's page only when NeedRelink says its Href needs it.
        /// </summary>
        private void shanghai_ShowEvent(SnapinNode sender, Boolean show, Int32 scopeHandler)
        {
            if (show && NeedRelink(((SnapinHtmlNode)sender).Href))
                Navigate(((SnapinHtmlNode)sender).Href);
        }

        /// <summary>
        /// On show, when NeedReload reports the page is stale, builds the root page XML (title and
        /// a single View Reports entry) and transforms it with jobs.xslt into the node's Href.
        /// Errors are shown with an empty message. In finally it navigates if a relink is needed.
        /// </summary>
        private void reporting_ShowEvent(SnapinNode sender, Boolean show, Int32 scopeHandler)
        {
            if (show)
            {
                try
                {
                    SnapinHtmlNode snapinNode = (SnapinHtmlNode)sender;

                    if (this.NeedReload(snapinNode.Href))
                    {
                        StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                        xml.Append("<root>");
                        // The name is HTML-encoded; the description resource is written as it is.
                        xml.AppendFormat("<top><name>{0}</name><description>{1}</description></top>", XSLTHelper.HtmlEncode(m_reporting), GetString("RPSNAPIN_ROOT_NODE_NAME_DESCRIPTION"));

                        xml.Append("<types>");
                        //Reports
                        xml.Append("<type>");
                        xml.AppendFormat("<icon>{0}</icon>", @"Images/Reports-37x37.gif");
                        xml.AppendFormat("<name>{0}</name>", m_webreports);
                        xml.AppendFormat("<description>{0}</description>", GetString("ReportSnap.Reports.Description"));
                        xml.AppendFormat("<description2>{0}</description2>", GetString("REP_SNAPIN_LBL_DESCRIPTION2"));
                        xml.AppendFormat("<description3>{0}</description3>", GetString("REP_SNAPIN_LBL_DESCRIPTION3"));
                        xml.AppendFormat("<description4>{0}</description4>", GetString("REP_SNAPIN_LBL_DESCRIPTION4"));
                        xml.Append("</type>");
                        xml.Append("</types></root>");

                        Transform(xml.ToString(), "jobs.xslt", snapinNode.Href);
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.LogError(ex, SeverityEnum.Warning, true);
                    ExceptionHandler.HandleException(new UIException("", ex));
                }
                finally
                {
                    if (show && this.NeedRelink(((SnapinHtmlNode)sender).Href))
                        this.Navigate(((SnapinHtmlNode)sender).Href);
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
            }
        }

        /// <summary>
        /// On show, records the job node. When its page is stale, it builds job page XML with
        /// buttons, description, scope, last and next run, status, collector and one row per
        /// gathering task, then writes it with jobs.xslt. The browser view is refreshed in finally
        /// even after an error.
        /// </summary>
        private void job_ShowEvent(SnapinNode sender, Boolean show, Int32 scopeHandler)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                if (show)
                {
                    SnapinHtmlNode jobNode = (SnapinHtmlNode)sender;
                    GatheringJob job = (GatheringJob)jobNode.Tag;
                    m_currentJobNode = jobNode;

                    if (this.NeedReload(jobNode.Href))
                    {
                        this.ClearHtmlCache(jobNode.Href);
                        // The cache is cleared and the output folder created before writing, so
                        // the transform has a fresh target file.
                        Directory.CreateDirectory(Path.GetDirectoryName(jobNode.Href));

                        StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                        xml.Append("<root>");
                        xml.AppendFormat("<top><name>{0}</name><description>{1}</description><icon>{2}</icon><background>{3}</background></top>",
                            XSLTHelper.HtmlEncode(jobNode.DisplayName), "", "Images/GJobs-37x37.gif", "Images/GJobs-Back.gif");

                        xml.Append("<pares><pressbuttons>");
                        // Button ids come from a '|'-separated resource, and each becomes an empty
                        // pressbutton element. browser_DocumentComplete later hooks rendered
                        // buttons by id, for example "14561".
                        String[] buttons = GetString("RPS.GatheringJob.Xslt.Buttons").Split(new char[] { '|' });
                        foreach (string buttonId in buttons)
                        {
                            xml.AppendFormat("<pressbutton id=\"{0}\"></pressbutton>", buttonId);
                        }
                        xml.Append("</pressbuttons>");

                        // ValuePareFormat takes a label and a value in this order. Labels are
                        // always encoded; values are encoded where they are free text.
                        xml.AppendFormat(XSLTHelper.ValuePareFormat, XSLTHelper.HtmlEncode(GetString("ReportSnap.Description")), XSLTHelper.HtmlEncode(job.Description));
                        xml.AppendFormat(XSLTHelper.ValuePareFormat, XSLTHelper.HtmlEncode(GetString("ReportSnap.Scope")), WhatToCollect(job.WhatToCollectMask));

                        string lastRun;
                        // DateTime.MinValue means "never ran" and shows the no-data text. Other
                        // dates are turned into local time and shown as long date plus long time.
                        if (job.LastRunDate == DateTime.MinValue)
                        {
                            lastRun = GetString("XSLT_JOBS_NODATA");
                        }
                        else
                        {
                            DateTime localLastRun = job.LastRunDate.ToLocalTime();
                            lastRun = localLastRun.ToLongDateString() + " " + localLastRun.ToLongTimeString();
                        }
                        xml.AppendFormat(XSLTHelper.ValuePareFormat, XSLTHelper.HtmlEncode(GetString("ReportSnap.Last_run")), lastRun);

                        xml.AppendFormat(XSLTHelper.ValuePareFormat, XSLTHelper.HtmlEncode(GetString("ReportSnap.Status")), job.LastRunState);
                        xml.AppendFormat(XSLTHelper.ValuePareFormat, XSLTHelper.HtmlEncode(GetString("ReportSnap.Collector")), job.DataCollector.Name);
                        xml.AppendFormat(XSLTHelper.ValuePareFormat, XSLTHelper.HtmlEncode(GetString("ReportSnap.Next_Run")),
                            job.NextRunTime.ToLongDateString() + " " + job.NextRunTime.ToLongTimeString());

                        // The task table is written only when the job has a task list. A job with
                        // an empty list gets a header and no items.
                        if (null != job.GatheringTasks)
                        {
                            xml.Append("<list><content>");
                            string[] columns = new string[] {
                                GetString("ReportSnap.Server_2"),
                                GetString("ReportSnap.Last_Run_2"),
                                GetString("ReportSnap.Last_Run_Status"),
                                GetString("ReportSnap.Description_2") };
                            FillColumns(columns, xml);

                            xml.Append("<items>");
                            foreach (GatheringTask task in job.GatheringTasks)
                            {
                                xml.Append("<item>");
                                xml.AppendFormat("<icon>{0}</icon>", @"Images/server.gif");
                                xml.AppendFormat("<param>{0}</param>", XSLTHelper.HtmlEncode(task.SharePointServer.Alias));
                                if (task.LastRunDate == DateTime.MinValue)
                                {
                                    xml.AppendFormat("<param>{0}</param>", GetString("XSLT_JOBS_NODATA"));
                                }
                                else
                                {
                                    DateTime localTaskRun = task.LastRunDate.ToLocalTime();
                                    xml.AppendFormat("<param>{0} {1}</param>", localTaskRun.ToLongDateString(), localTaskRun.ToLongTimeString());
                                }
                                xml.AppendFormat("<param>{0}</param>", task.LastRunStatus);
                                xml.AppendFormat("<param>{0}</param>", XSLTHelper.HtmlEncode(task.LastRunStatusDescription));
                                xml.Append("</item>");
                            }
                            xml.Append("</items></content></list>");
                        }
                        xml.Append("</pares></root>");

                        Transform(xml.ToString(), "jobs.xslt", jobNode.Href);
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.LogError(ex, SeverityEnum.Warning, true);
                ExceptionHandler.HandleException(new UIException(GetString("ERR_SHOW_JOB_HTML"), ex));
            }
            finally
            {
                if (show)
                    this.RefreshBrowserView(((SnapinHtmlNode)sender).Href);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Navigates to the node's page on show.
        /// </summary>
        private void simple_ShowEvent(SnapinNode node, Boolean show, Int32 scopeHandler)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            if (show)
                this.Navigate(((SnapinHtmlNode)node).Href);
        }

        /// <summary>
        /// Renders the Details report on show. GetTaskStatusCode returns 1 while the scheduled task
        /// is running; then the database is not queried, an empty root is transformed, and
        /// GTaskInvalid is 1 if any task last ended in error. Otherwise the report manager supplies
        /// the XML for the current server id. The browser view is refreshed in finally, even after
        /// errors.
        /// </summary>
        private void spDetails_ShowEvent(SnapinNode sender, Boolean show, Int32 scopeHandler)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                if (show)
                {
                    SnapinHtmlNode snapinNode = (SnapinHtmlNode)sender;
                    // Returns 1 only when the task status equals SCHED_S_TASK_RUNNING. A missing
                    // job, a missing task or any error gives 0, so the report falls back to
                    // querying the database.
                    int taskRunning = GetTaskStatusCode(sender);
                    string reportXml = "";
                    XsltArgumentList XslArg = new XsltArgumentList();

                    if (taskRunning == 0)
                    {
                        ConsoleReports.ReportManager mgmt = new ConsoleReports.ReportManager(this.StatisticsDBName);
                        reportXml = mgmt.GetXMLForDetailsReport(REPORTS_DETAILS_NODE_NAME, m_currentVSID, false);
                    }
                    else
                    {
                        XslArg.AddParam("GTaskInvalid", "", GatheringTasksValid(sender) ? 0 : 1);
                        reportXml = "<root></root>";
                    }
                    XslArg.AddParam("Title", "", REPORTS_DETAILS_NODE_NAME);
                    XslArg.AddParam("TaskRunning", "", taskRunning);
                    // The result overwrites the node's Href file; Title and TaskRunning are passed
                    // in both cases.
                    Transform(reportXml, XslArg, "report1.xslt", snapinNode.Href);
                }
            }
            catch (Exception ex)
            {
                m_Logger.LogError(ex, SeverityEnum.Warning, true);
                ExceptionHandler.HandleException(new UIException(GetString("ERR_SHOW_JOB_HTML"), ex));
            }
            finally
            {
                if (show)
                    this.RefreshBrowserView(((SnapinHtmlNode)sender).Href);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Works like spDetails_ShowEvent for the Overview report, using GetXMLForOverviewReport
        /// and m_currentOVVSID.
        /// </summary>
        private void spOverview_ShowEvent(SnapinNode sender, Boolean show, Int32 scopeHandler)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                if (show)
                {
                    SnapinHtmlNode snapinNode = (SnapinHtmlNode)sender;
                    int taskRunning = GetTaskStatusCode(sender);
                    string reportXml = "";
                    XsltArgumentList XslArg = new XsltArgumentList();

                    if (taskRunning == 0)
                    {
                        ConsoleReports.ReportManager mgmt = new ConsoleReports.ReportManager(this.StatisticsDBName);
                        reportXml = mgmt.GetXMLForOverviewReport(REPORTS_OVERVIEW_NODE_NAME, m_currentOVVSID, false);
                    }
                    else
                    {
                        XslArg.AddParam("GTaskInvalid", "", GatheringTasksValid(sender) ? 0 : 1);
                        reportXml = "<root></root>";
                    }
                    XslArg.AddParam("Title", "", REPORTS_OVERVIEW_NODE_NAME);
                    XslArg.AddParam("TaskRunning", "", taskRunning);
                    Transform(reportXml, XslArg, "report1.xslt", snapinNode.Href);
                }
            }
            catch (Exception ex)
            {
                m_Logger.LogError(ex, SeverityEnum.Warning, true);
                ExceptionHandler.HandleException(new UIException(GetString("ERR_SHOW_JOB_HTML"), ex));
            }
            finally
            {
                if (show)
                    this.RefreshBrowserView(((SnapinHtmlNode)sender).Href);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        #endregion

        #region RefreshEvent
        /// <summary>
        /// Rebuilds the node and its children from scratch when it is expanded. After a successful
        /// Connect it blanks the browser, forgets the subscriptions, database name and server ids,
        /// removes the children, and runs the expand handler again. Insertion, refresh and
        /// navigation run even if Connect failed.
        /// </summary>
        private void reporting_RefreshEvent(SnapinNode sender)
        {
            if (sender.Expanded)
            {
                ((Quest.MMC.PrimarySnapinView)m_godNode.SnapIn).ConnectionCanceled = false;
                SnapinHtmlNode snapinNode = (SnapinHtmlNode)sender;
                if (Connect())
                {
                    // Navigating away first, before the children are removed.
                    this.Navigate("about:blank");
                    m_subscribedEvents.Clear();
                    m_dbName = "";
                    m_currentVSID = "";
                    m_currentOVVSID = "";

                    this.CleanCacheBeforeRemove(snapinNode);
                    this.CleanMenuBeforeRemove(snapinNode);
                    snapinNode.Remove(true);
                    ReportingSnapin_BeforeNodeExpanded(snapinNode);
                }
                snapinNode.InsertAll(false);
                snapinNode.Refresh();
                this.Navigate(snapinNode.Href);
            }
        }

        /// <summary>
        /// Rebuilds a container node when it is expanded. Its children are removed before Connect
        /// is tried, so if Connect fails the node is re-inserted without rebuilt children. Both
        /// server ids are reset.
        /// </summary>
        private void containerNodes_RefreshEvent(SnapinNode node)
        {
            if (node.Expanded)
            {
                ((Quest.MMC.PrimarySnapinView)m_godNode.SnapIn).ConnectionCanceled = false;
                this.Navigate("about:blank");
                this.CleanCacheBeforeRemove(node);
                this.CleanMenuBeforeRemove(node);
                node.Remove(true);
                m_currentVSID = "";
                m_currentOVVSID = "";

                if (Connect())
                {
                    this.ReportingSnapin_BeforeNodeExpanded(node);
                }
                node.InsertAll(false);
                node.Refresh();
            }
        }

        #endregion

        #region Events on html

        /// <summary>
        /// Takes the console's result-pane browser; the buttons of this snap-in's pages (known by
        /// their ids) are hooked each time a page loads.
        /// </summary>
        private void ReportingSnapin_BrowserInitialized()
        {
            // Keeps the console's browser as an IWebBrowser2 so the handlers below can reach its
            // current document.
            m_sie = (SHDocVw.IWebBrowser2)Browser;
            m_browser_initialized = true;
            ((SHDocVw.DWebBrowserEvents2_Event)m_sie).DocumentComplete += new SHDocVw.DWebBrowserEvents2_DocumentCompleteEventHandler(browser_DocumentComplete);
        }

        /// <summary>
        /// Runs after each page load and attaches click handlers to the buttons found by id. Each
        /// load brings new elements, so handlers must be attached again every time. Non-HTML
        /// documents are ignored, and so are buttons with other ids or no id.
        /// </summary>
        private void browser_DocumentComplete(object pDisp, ref object URL)
        {
            IHTMLDocument3 document = m_sie.Document as IHTMLDocument3;
            if (document == null)
                return;
            foreach (HTMLButtonElement button in document.getElementsByTagName("button"))
            {
                switch ((string)((IHTMLElement)button).getAttribute("id", 0))
                {
                    case "btnReport":
                        button.onclick += new HTMLButtonElementEvents2_onclickEventHandler(ReportingSnapin_ReportOnclick);
                        break;
                    case "btnRefresh":
                        button.onclick += new HTMLButtonElementEvents2_onclickEventHandler(ReportingSnapin_RefreshOnclick);
                        break;
                    // This id is the numeric value of Commands.job_Edit, and its handler runs that
                    // command.
                    case "14561":
                        button.onclick += new HTMLButtonElementEvents2_onclickEventHandler(ReportingSnapin_ModifyOnclick);
                        break;
                }
            }
        }

        /// <summary>
        /// Reloads the selected node's job from the store, recomputes its last run state and next
        /// run time, clears the page cache and forgets the database name. The node must be a
        /// SnapinHtmlNode whose Tag is a job. The node is refreshed even when Connect fails.
        /// </summary>
        private bool ReportingSnapin_RefreshOnclick(mshtml.IHTMLEventObj pEvtObj)
        {
            ((Quest.MMC.PrimarySnapinView)m_godNode.SnapIn).ConnectionCanceled = false;
            if (Connect())
            {
                SnapinHtmlNode htmlNode = (SnapinHtmlNode)base.SelectedNode;
                this.ClearHtmlCache(htmlNode.Href);
                m_dbName = "";
                IGatheringJob job = (IGatheringJob)htmlNode.Tag;
                job = Configurator.GetGatheringJobForUI(job.DataCollector, (GatheringJob)job);
                job.LastRunState = GetLastRunState(job);
                job.NextRunTime = GetNextRunTime(job);
                htmlNode.Tag = job;
            }
            base.SelectedNode.Refresh();
            return true;
        }

        /// <summary>
        /// Opens the edit wizard from a page button. It reloads the job into the Tag, then calls
        /// menu_Click with a new job_Edit item, so that method's finally clears the caches and
        /// refreshes the node. Errors are logged and shown; Connect failure does nothing.
        /// </summary>
        private bool ReportingSnapin_ModifyOnclick(mshtml.IHTMLEventObj pEvtObj)
        {
            ((Quest.MMC.PrimarySnapinView)m_godNode.SnapIn).ConnectionCanceled = false;
            if (Connect())
            {
                try
                {
                    SnapinHtmlNode htmlNode = (SnapinHtmlNode)base.SelectedNode;
                    this.ClearHtmlCache(htmlNode.Href);
                    IGatheringJob job = (IGatheringJob)htmlNode.Tag;

                    job = Configurator.GetGatheringJobForUI(job.DataCollector, (GatheringJob)job);
                    htmlNode.Tag = job;

                    SnapinMenuEventArgs sme = new SnapinMenuEventArgs(htmlNode);
                    SnapinMenuItem smi = new SnapinMenuItem("", "", (int)Commands.job_Edit, null);

                    this.menu_Click(smi, sme);
                }
                catch (Exception ex)
                {
                    this.LogError(ex);
                    ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"), ex));
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the value chosen in the page's cbServers list. Depending on which report node is
        /// selected, it passes the value through EnsureNull into the Details or Overview server id.
        /// It then clears the cache and refreshes, so the show handler rebuilds the report for that
        /// server.
        /// </summary>
        private bool ReportingSnapin_ReportOnclick(mshtml.IHTMLEventObj pEvtObj)
        {
            IHTMLDocument3 document = (m_sie.Document as IHTMLDocument3);
            HTMLSelectElement select = document.getElementById("cbServers") as HTMLSelectElement;

            if (this.SelectedNode.DisplayName == REPORTS_DETAILS_NODE_NAME)
            {
                m_currentVSID = this.EnsureNull(select.value);
            }
            if (this.SelectedNode.DisplayName == REPORTS_OVERVIEW_NODE_NAME)
            {
                m_currentOVVSID = this.EnsureNull(select.value);
            }
            this.ClearHtmlCache(((SnapinHtmlNode)base.SelectedNode).Href);
            base.SelectedNode.Refresh();

            return true;
        }
        #endregion

        /// <summary>
        /// Reloads the job in the node's Tag and recomputes its last run state and next run time;
        /// errors are shown and the Tag is left as it was. It ends by refreshing the selected node,
        /// which need not be the node passed in.
        /// </summary>
        private void job_RefreshEvent(SnapinNode node)
        {
            if (node.Tag is IGatheringJob)
            {
                ((Quest.MMC.PrimarySnapinView)m_godNode.SnapIn).ConnectionCanceled = false;
                if (Connect())
                {
                    try
                    {
                        this.CleanCacheBeforeRemove(node);
                        IGatheringJob job = (IGatheringJob)node.Tag;
                        job = Configurator.GetGatheringJobForUI(job.DataCollector, (GatheringJob)job);
                        job.LastRunState = GetLastRunState(job);
                        job.NextRunTime = GetNextRunTime(job);
                        node.Tag = job;
                    }
                    catch (Exception ex)
                    {
                        this.LogError(ex);
                        ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"), ex));
                    }
                }
            }
            base.SelectedNode.Refresh();
        }

        #region contextHelp

        /// <summary>
        /// Returns a compiled help topic path. With helpFile "x.chm" the default is
        /// "x.chm::/main.htm", and the View Reports node gets "x.chm::/Reports_fr.htm".
        /// </summary>
        private string reporting_ContextHelp(SnapinNode node, String helpFile)
        {
            string result = helpFile + "::/main.htm";
            if (node.GUID == SnapinsSharedIdentifiers.NodeGuids.WebReports)
            {
                result = helpFile + "::/Reports_fr.htm";
            }
            return result;
        }
        #endregion



        /// <summary>
        /// Combines task results into a job state. No task list gives Unknown, and an empty list
        /// gives Idle. The first Errored task ends the loop with Errored. An Unknown task sets
        /// Unknown but the loop goes on, so [Unknown, Errored] ends as Errored while [Unknown,
        /// Idle] ends as Unknown.
        /// </summary>
        private GatheringJobState GetLastRunState(IGatheringJob job)
        {
            GatheringJobState result = GatheringJobState.Unknown;
            if (null != job.GatheringTasks)
            {
                result = GatheringJobState.Idle;
                foreach (GatheringTask task in job.GatheringTasks)
                {
                    if (GatheringTaskState.Errored == task.LastRunStatus)
                    {
                        result = GatheringJobState.Errored;
                        break;
                    }
                    if (task.LastRunStatus == GatheringTaskState.Unknown)
                    {
                        result = GatheringJobState.Unknown;
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Asks the collector's scheduler, using the job's account, for the task's next run time. A
        /// missing task gives DateTime.MinValue, and so does any error, which is also logged and
        /// shown.
        /// </summary>
        private DateTime GetNextRunTime(IGatheringJob job)
        {
            DateTime result = DateTime.MinValue;
            try
            {

                SchedulingTaskHelper taskHandler = new
                    SchedulingTaskHelper("\\\\" + job.DataCollector.Server.ServerName,
                                         job.CollectorAccountUserName, job.CollectorAccountUserPassword);

                string taskNameFormat = GetString("RPS_WIZ_SCHEDULING_TASK_NAME");
                string sysTaskName = string.Format(taskNameFormat, job.Name);

                var taskInfo = taskHandler.GetTaskInfo(sysTaskName);
                if (null != taskInfo) result = taskInfo.NextRunTime;
            }
            catch (Exception ex)
            {
                this.LogError(ex);
                ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"), ex));
                result = DateTime.MinValue;
            }
            return result;
        }

        /// <summary>
        /// Returns false if any task of the parent node's job last ended in error. With no job in
        /// the parent's Tag it returns true.
        /// </summary>
        private bool GatheringTasksValid(SnapinNode sender)
        {
            GatheringJob job = (GatheringJob)sender.Parent.Tag;
            if (null != job)
            {
                foreach (GatheringTask task in job.GatheringTasks)
                {
                    if (task.LastRunStatus == GatheringTaskState.Errored)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Unlike RunJob and GetNextRunTime, this connects with the default collector credentials
        /// from the store. Errors are only logged, so the result stays 0 and the report is treated
        /// as not running.
        /// </summary>
        private int GetTaskStatusCode(SnapinNode sender)
        {
            int result = 0;
            try
            {
                TaskSchedulerEngine.Task task = null;
                GatheringJob job = (GatheringJob)sender.Parent.Tag;
                if (null != job)
                {
                    string accountName = "", accountPassword = "";
                    Configurator.GetDefaultCredentialsForCollectors(out accountName, out accountPassword);

                    string taskNameFormat = GetString("RPS_WIZ_SCHEDULING_TASK_NAME");
                    string sysTaskName = string.Format(taskNameFormat, job.Name);

                    // string.Format("\\\\{0}", ...) produces the same "\\server" form as the
                    // concatenation in RunJob.
                    SchedulingTaskHelper taskHandler = new
                        SchedulingTaskHelper(string.Format("\\\\{0}", job.DataCollector.Server.ServerName),
                                             accountName, accountPassword);
                    task = taskHandler.GetTask(sysTaskName);
                    if (null != task)
                    {
                        result = (int)task.Status == SCHED_S_TASK_RUNNING ? 1 : 0;
                    }
                }
            }
            catch (Exception ex)
            {
                this.LogInfo("GetTaskStatusCode: ");
                m_Logger.LogError(ex, SeverityEnum.Warning, true);
            }
            return result;
        }


        /// <summary>
        /// Handles console commands targeted at this snap-in's GUID. "vs-report" stores the
        /// overview server id and opens the report node given by the "value" GUID. "mmc-node"
        /// selects View Reports. Other commands are ignored. A missing property or cast failure is
        /// caught, logged and shown.
        /// </summary>
        private void ReportingSnapin_OnCommand(object sender, CommandEventArguments args)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if ((Guid)args.Properties["target"] == this.GUID)
                {
                    string command = args.Properties["command"].ToString();

                    switch (command)
                    {
                        case "vs-report":
                            m_currentOVVSID = args.Properties["vsid"].ToString();
                            // Navigation is blanked and blocked while View Reports is selected, so
                            // no page is rendered for that intermediate selection.
                            this.Navigate("about:blank");
                            this.AllowNavigation = false;

                            this.SetSelectedNode(this.GetNodeByGUID(m_godNode, SnapinsSharedIdentifiers.NodeGuids.WebReports));

                            // The report is looked up under the node just selected, and its cache
                            // is cleared. The final selection then renders it with the new id.
                            SnapinHtmlNode report = (SnapinHtmlNode)this.GetNodeByGUID(this.SelectedNode, (Guid)args.Properties["value"]);
                            this.ClearHtmlCache(report.Href);
                            this.AllowNavigation = true;
                            this.SetSelectedNode(report);
                            break;
                        case "mmc-node":
                            this.SetSelectedNode(this.GetNodeByGUID(m_godNode, SnapinsSharedIdentifiers.NodeGuids.WebReports));
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                this.LogError(ex);
                ExceptionHandler.HandleException(new UIException(GetString("ERR_SNAPIN_ACTION_FAILED"), ex));
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Refreshes a report when its node is expanded. The server id of that report goes back to
        /// empty, so the page returns to the default server. The cache is cleared before refresh
        /// and navigation so the show handler regenerates the file.
        /// </summary>
        private void report_RefreshEvent(SnapinNode sender)
        {
            if (sender.Expanded)
            {
                ((Quest.MMC.PrimarySnapinView)m_godNode.SnapIn).ConnectionCanceled = false;
                SnapinHtmlNode snapinNode = (SnapinHtmlNode)sender;
                if (snapinNode.DisplayName == REPORTS_DETAILS_NODE_NAME)
                {
                    m_currentVSID = "";
                }
                if (snapinNode.DisplayName == REPORTS_OVERVIEW_NODE_NAME)
                {
                    m_currentOVVSID = "";
                }
                this.ClearHtmlCache(snapinNode.Href);
                snapinNode.Refresh();
                this.Navigate(snapinNode.Href);
            }
        }

        #region Enums
        /// <summary>
        /// Reporting & Stats DB Context menu commands:
        /// </summary>
        /// <remarks>
        /// Used for simple calls to Commands.
        /// </remarks>
        protected enum Commands
        {
            /// <summary>
            /// The values run in order from 14560 to 14569. menu_Click casts item.CommandID back to
            /// this enum, and the page button id "14561" in browser_DocumentComplete equals
            /// job_Edit.
            /// </summary>
            job_New = 14560,            //Reporting & Stats DB / 'Actions' menu
            job_Edit = 14561,           //Reporting & Stats DB / 'Actions' menu
            job_Run = 14562,            //Reporting & Stats DB / 'Actions' menu
            job_Delete = 14563,         //Reporting & Stats DB / 'Actions' menu
            job_Copy = 14564,           //Reporting & Stats DB / 'Actions' menu
            job_Rename = 14565,         //Reporting & Stats DB / 'Actions' menu
            collector_ChangeDefaultAccount = 14566,
            StatisticsDatabase = 14567,  // Collect Data / toolbar
            ReportingServicesProperties = 14568,  // Root [properties menu]
            free_SaveAs = 14569  // free reports / 'Actions' menu
        }
        #endregion
    }
    #endregion
}
