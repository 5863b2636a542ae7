/*
 * Moves a gathering job between the job wizard pages and a job object, and turns the chosen
 * schedules into a scheduled task on the data collector's server. UploadDataToEditors receives the
 * configuration store, the job and an optional server or edit flag, fills each page, and reads any
 * existing task for the job to prefill the scheduling page. When the finish page is selected,
 * DownloadDataFromEditors writes the page values back into the job and builds summary XML, which
 * an XSLT turns into the finish page text. During that pass CollectSchedulerProps only decides
 * whether the job changed. On Finish a changed job is collected again with task creation enabled
 * and saved to the scheduler, while an unchanged edited job is started at once if run-now was
 * chosen.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Quest.WizardProcess.WizardApplication;
using Quest.WizardProcess.WizardApplication.Windows.UI;
using Quest.WizardProcess.Wizard.UI;
using System.Text;
using Quest.PinaColada.ConfigurationStorage;
using Quest.SharePoint.Reporting.UI.Pages;

using TaskSchedulerEngine;
using Quest.PinaColada.Utils;
using Quest.SharePoint;
using Quest.SharePoint.UI.Controls;
using Quest.WizardProcess.Wizard;
using System.Reflection;
using System.ComponentModel;

namespace Quest.SharePoint.Reporting.UI
{

    /// <summary>
    /// Defines data transfer protocol for all gathering job creation wizard pages 
    /// in a library that comes with GUI. 
    /// </summary>
    public class WizardMediator : DataMediatorBase
    {

        /// <summary>
        /// Logger named after the executing assembly, created in the constructor and used by every
        /// method for debug and error traces.
        /// </summary>
        private ILogger m_Logger;
        /// <summary>
        /// Job being created or edited. It comes from ExternalData in UploadDataToEditors and is
        /// overwritten field by field in DownloadDataFromEditors.
        /// </summary>
        private IGatheringJob m_job;
        /// <summary>
        /// Configuration store from ExternalData; supplies servers, collectors, default collector
        /// credentials and reporting connections.
        /// </summary>
        private IReportingConfigurationStore m_Configurator;
        /// <summary>
        /// Job name captured at upload. A later name that differs from it counts as a change, and
        /// on save the task under this old name is deleted.
        /// </summary>
        private string m_jobOldName;
        /// <summary>
        /// Summary XML produced by DownloadDataFromEditors and transformed for the finish page.
        /// </summary>
        private string finish_xml;
        /// <summary>
        /// Scheduler task built by CollectSchedulerProps during a finishing pass. Save and run use
        /// it when it is set, and fall back to the task name when it is null.
        /// </summary>
        private Task m_task = null;
        /// <summary>
        /// Server passed as the optional third upload argument. When it is set, it is the only
        /// preselected target on the source-server page.
        /// </summary>
        private Server m_selectedServer;
        /// <summary>
        /// Set by CollectSchedulerProps. The Finishing handler reads it to choose between
        /// rebuilding and saving the task or just running it.
        /// </summary>
        private bool m_jobChanged = false;
        /// <summary>
        /// Run-now choice copied from the scheduling page by CollectSchedulerProps.
        /// </summary>
        private bool m_runNow = false;
        /// <summary>
        /// Servers of the job's existing gathering tasks at upload. It stays empty when a server
        /// was passed in or the job had no tasks.
        /// </summary>
        private Servers m_pickedServers = new Servers();
        /// <summary>
        /// Set in DownloadDataFromEditors from a comparison of server counts only; it is one of the
        /// change signals in CollectSchedulerProps.
        /// </summary>
        private bool m_serversCanged = false;
        bool m_showPreconfigureWarning = false;
        /// <summary>
        /// Edit flag from the optional third upload argument. It is passed to pages, and in the
        /// Finishing handler it lets an unchanged edited job be run.
        /// </summary>
        private bool m_isEditJob = false;
        /// <summary>
        /// True only while the Finishing handler runs DownloadDataFromEditors.
        /// CollectSchedulerProps then really deletes and creates the task instead of only flagging
        /// the change.
        /// </summary>
        private bool m_finishing = false;

        /// <summary>
        /// Associate internal trace source with a unique instance name.
        /// </summary>
        public WizardMediator()
        {
            m_Logger = Quest.PinaColada.Utils.Logger.Instances(Assembly.GetExecutingAssembly().GetName().Name);
        }

        /// <summary>
        /// Downloads data from particular GUI control into the external source.
        /// </summary>
        public override void  DownloadDataFromEditors()
         {
            // The summary XML is built alongside the job updates in this order: source servers,
            // name and description, collector, sources, schedules.
            StringBuilder sb = new StringBuilder();
            sb.Append("<job>");            
            // Extracts values from the controls one-by-one 
            // and calls appropriate setters of the gathering job object   
            m_Logger.LogInfo(GetString("INFO_WIZARD_COLLECTING_DATA"), SeverityEnum.Debug);

            // Pages are found by interface type. Each variable keeps the last matching editor and
            // stays null if none matches, so the dereferences below need all five pages to be
            // present.
            IJobInfo jobInfoDlg = null;
            IChooseDataSource chooseDataSourceDlg = null;
            IChooseSourceSharepoint chooseSPDlg = null;
            IScheduling schedDlg = null;
            IDataCollector collDlg = null;

            foreach (object o in m_Editors)
            {
                // The checks run in this order, so an editor that implements several of these
                // interfaces is taken only as the first one matched.
                if (o is IJobInfo)
                { jobInfoDlg = (IJobInfo)o; }
                else if (o is IChooseDataSource)
                { chooseDataSourceDlg = (IChooseDataSource)o; }
                else if (o is IChooseSourceSharepoint)
                { chooseSPDlg = (IChooseSourceSharepoint)o; }
                else if (o is IScheduling)
                { schedDlg = (IScheduling)o; }
                else if (o is IDataCollector)
                { collDlg = (IDataCollector)o; }
            }

            // Gathering tasks are rebuilt from scratch: one task for each server in the page's
            // target list. This replaces the job's previous set.
            IGatheringTasks  gTasks = new GatheringTasks();
            sb.Append("<sps>");
            foreach(Server s in chooseSPDlg.SharePoints.Target)
            {
                IGatheringTask gTask = new GatheringTask();
                gTask.SharePointServer = s;
                gTasks.Add(gTask);
                sb.AppendFormat("<sp>{0}</sp>",s.ServerName);
            }
            sb.Append("</sps>");
            // Example: two servers uploaded and three now selected gives true. Equal counts give
            // false.
            m_serversCanged = !(m_pickedServers.Count == chooseSPDlg.SelectedServers.Count);
            m_job.GatheringTasks = gTasks;
            m_job.Name = jobInfoDlg.Name;
            m_job.Description = jobInfoDlg.Description;
            m_job.WhatToCollectMask = chooseDataSourceDlg.WhatToCollectMask;
            // Preconfiguration is always stored as true here, whatever the data-source page showed
            // at upload.
            m_job.PreConfigureSPServers = true;
            m_job.CollectFromAllServers = chooseSPDlg.CollectAll;
            m_job.DataCollector = collDlg.SelectedCollector;
            m_job.UseDefaultCollectorAccount = collDlg.UseDefaultAccount;
            // Name and description are HTML-encoded so that markup characters in them cannot break
            // the summary XML. UploadDataToEditors decodes the description again when loading.
            sb.AppendFormat("<name>{0}</name><description>{1}</description>", XSLTHelper.HtmlEncode(m_job.Name), XSLTHelper.HtmlEncode(m_job.Description));
            sb.AppendFormat("<dc>{0}</dc>", m_job.DataCollector.Server.ServerName);
            // Appends the sources element, with one entry for each collect flag set in the mask.
            WhatToCollect(m_job.WhatToCollectMask, sb);

            // With the default account, the stored default credentials overwrite whatever the
            // collector page holds. The account written to the job below therefore comes from the
            // store.
            if (collDlg.UseDefaultAccount)
            {
                string login = "";
                string pass = "";
                string domain = "";

                m_Configurator.GetDefaultCredentialsForCollectors(out login, out pass);

                // Null results from the store become empty strings, so that IndexOf and the
                // concatenation below do not fail.
                login = login == null ? String.Empty : login;
                pass = pass == null ? String.Empty : pass;

                if (login.IndexOf('\\') > -1)
                {
                    domain = login.Split('\\')[0];
                    login = login.Split('\\')[1];
                }

                collDlg.Domain = domain;
                collDlg.UserName = login;
                collDlg.Password = pass;

            }

            m_job.CollectorAccountUserName = collDlg.Domain + "\\" + collDlg.UserName;
            m_job.CollectorAccountUserPassword = collDlg.Password;

            // Only the first reporting connection is used. When there is none, the job's existing
            // reporting database info is left unchanged.
            Quest.SharePoint.StorageConnectionInfos sci = m_Configurator.GetReportingConnectionInfos(false);

            if (sci.Count > 0) { m_job.ReportingDBInfo = sci[0]; }

            // Must follow the job assignments above, because CollectSchedulerProps reads the job
            // name, ID and collector and compares the name with m_jobOldName.
            CollectSchedulerProps(schedDlg, collDlg, m_job, sb);
            
            sb.Append("</job>");
            // Kept for EditorSelected, which transforms it into the finish page summary.
            finish_xml= sb.ToString();            
        }

           /// <summary>
        /// Uploads data from external source into GUI control.
        /// </summary>
        public override bool UploadDataToEditors()
        {
            m_Logger.LogInfo(GetString("INFO_WIZARD_UPLOADING_DATA"), SeverityEnum.Debug);
            // Without external data nothing is loaded and false is returned.
            if (m_Data.ExternalData == null) { return false; }
            // ExternalData is an ArrayList: [0] is the store, [1] is the job, and an optional [2]
            // is either a Server to preselect or a bool edit flag. Any other type at [2] is
            // ignored.
            ArrayList args = (ArrayList)m_Data.ExternalData;            
            m_Configurator = (IReportingConfigurationStore) args[0];
            m_job =(IGatheringJob)args[1];
            
            if(args.Count > 2)
            {
                if (args[2] is Server)
                {
                    m_selectedServer = (Server)args[2];
                }
                else if (args[2] is bool)
                {
                    m_isEditJob = (bool)args[2];
                }
            }

            // Captured before any page can change the name, so that a rename can be detected at
            // collection time.
            m_jobOldName = m_job.Name;

            // Extracts values from the gathering job object        
            // and loads them into appropriate GUI controls
            IEnumerator e = m_Editors.GetEnumerator();

            // Hooks Finish, so that the scheduler is only written when the user completes the
            // wizard.
            m_WizardForm.Finishing += new WizardControlEventHandler(m_WizardForm_Finishing);

            ((FinishUI)m_Editors[m_Editors.Length - 1]).AdvancedLinkShow = false;
            
            // Each page is recognized by type, given its help topic and loaded from the job or the
            // store.
            while (e.MoveNext())
            {
                if (e.Current is WelcomeUI)
                {
                    WelcomeUI dlg = (WelcomeUI)e.Current;
                    dlg.HelpInfo = new HelpInfo(SystemHelper.GatheringJobHelpFile, null, "Welcome_to_the_Job_Wizard_fr.htm");
                    
                }
                else if(e.Current is FinishUI)
                {
                    FinishUI dlg = (FinishUI)e.Current;
                    dlg.HelpInfo = new HelpInfo(SystemHelper.GatheringJobHelpFile, null, "newjobwiz_completing_page.htm");
                }
                else if (e.Current is IJobInfo)
                {
                    IJobInfo dlg = (IJobInfo)e.Current;
                    ((JobInfo)dlg).HelpInfo = new HelpInfo(SystemHelper.GatheringJobHelpFile, null, "NewJobWiz_Job_Settings.htm");
                    dlg.Name = m_job.Name;
                    // Reverses the HTML encoding applied when the job was collected.
                    dlg.Description = XSLTHelper.HtmlDecode(m_job.Description);
                    dlg.Configurator = m_Configurator;
                    dlg.Job = m_job;
                }
                else if (e.Current is IChooseDataSource)
                {
                    IChooseDataSource dlg = (IChooseDataSource)e.Current;
                    ((ChooseDataSource)dlg).HelpInfo = new HelpInfo(SystemHelper.GatheringJobHelpFile, null, "Welcome_to_the_Job_Wizard_fr.htm");
                    // The stored mask and flag are assigned while constraint checking is off, and
                    // checking is switched back on after both are set.
                    dlg.CheckForConstraint = false;
                    dlg.PreConfigureSPServers = m_job.PreConfigureSPServers;
                    dlg.WhatToCollectMask = m_job.WhatToCollectMask;
                    dlg.CheckForConstraint = true;
                    dlg.IsEditJob = m_isEditJob;
                }
                else if (e.Current is IChooseSourceSharepoint)
                {
                    IChooseSourceSharepoint dlg = (IChooseSourceSharepoint)e.Current;
                    ((ChooseSourceSharepoint)dlg).HelpInfo = new HelpInfo(SystemHelper.GatheringJobHelpFile, null, "NewJobWiz_Select_Source_Servers.htm");
                    
                    // A server passed in at upload takes precedence and becomes the only
                    // preselected target. Otherwise every server of the job's tasks is preselected
                    // and also remembered in m_pickedServers.
                    Servers servers = new Servers();
                    if (m_selectedServer != null)
                    {
                        servers.Add(m_selectedServer);
                    }                    
                    else if(m_job.GatheringTasks != null)
                    {
                        foreach (IGatheringTask gTask in m_job.GatheringTasks)
                        {
                            servers.Add(gTask.SharePointServer);
                            m_pickedServers.Add(gTask.SharePointServer);
                        }
                    }

                    // Target is the preselected list. Source is every server known to the store.
                    dlg.SharePoints.Target=servers;
                    dlg.SharePoints.Source = m_Configurator.GetAllServers();
                    dlg.CollectAll = m_job.CollectFromAllServers;
                }
                else if (e.Current is IScheduling)
                {
                    IScheduling dlg = (IScheduling)e.Current;
                    ((Scheduling)dlg).HelpInfo = new HelpInfo(SystemHelper.GatheringJobHelpFile, null, "NewJobWiz_Specify_Job_Schedule.htm");
                    
                    // Looks up the job's existing task on the current collector's server under the
                    // localized task-name pattern filled with the job name. Any connection or
                    // lookup failure is logged and treated as no task.
                    TaskScheduler t = new TaskScheduler();
                    TaskSchedulerEngine.Task task = null;

                    try
                    {
                        t.Connect(@"\\" + m_job.DataCollector.Server.ServerName);
                        string name = GetString("RPS_WIZ_SCHEDULING_TASK_NAME", m_job.Name);
                        task = t.Tasks[name];
                    }
                    catch (Exception e1)
                    {
                        PinaColada.UIException error = new PinaColada.UIException("", e1);
                        m_Logger.LogError(error, PinaColada.Utils.SeverityEnum.Critical);
                    }

                    // if the scheduler has no task for this job then show default scheduling dialog
                    if (task == null || task.Schedules == null || task.Schedules.Count == 0)
                    {
                        // Create daily schedule by default.
                        SchedulerTime[] stTasks = new SchedulerTime[1];
                        // The default is a schedule for every day, starting at midnight today.
                        DateTime dt = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 0, 0, 0);
                        // Every = 1 means each day. This single entry replaces whatever schedule
                        // list the page had.
                        Daily dly = new Daily();
                        dly.Every = 1;
                        stTasks.SetValue(new SchedulerTime(dt, dly), 0);
                        dlg.Scheduler.Schedules = stTasks;
                    }
                    else
                    {
                        // An existing task with schedules prefills the page from the scheduler
                        // instead.
                        LoadSchedulerProps(dlg, task);
                    }
                }
                else if (e.Current is IDataCollector)
                {
                    IDataCollector dlg = (IDataCollector)e.Current;
                    ((DataCollector)dlg).HelpInfo = new HelpInfo(SystemHelper.GatheringJobHelpFile, null, "Specify_User_Account.htm");
                    // The collector list comes from the store, and the job's current collector is
                    // preselected.
                    dlg.Collectors = m_Configurator.GetAllCollectors();
                    dlg.SelectedCollector = m_job.DataCollector;

                    string login = string.Empty;
                    string pass = string.Empty;

                    // The default account is shown when the job says so or has no stored user
                    // name. An empty name is treated the same as null.
                    if (m_job.UseDefaultCollectorAccount || (m_job.CollectorAccountUserName == null || m_job.CollectorAccountUserName.Length == 0))
                    {
                        dlg.UseDefaultAccount = true;
                        m_Configurator.GetDefaultCredentialsForCollectors(out login, out pass);
                    }
                    else
                    {
                        dlg.UseDefaultAccount = false;
                        login = m_job.CollectorAccountUserName;
                        pass = m_job.CollectorAccountUserPassword;
                    }

                    // Domain, user and password are only pushed to the page when the login
                    // contains a backslash. A login without one leaves the page fields, including
                    // the password, as they were.
                    if (login != null && login.IndexOf(@"\") > -1)
                    {
                        ((DataCollector)dlg).IsEditJob = m_isEditJob;
                        dlg.Domain = login.Split('\\')[0];
                        dlg.UserName = login.Split('\\')[1];
                        dlg.Password = pass;
                    }
                }            
            }

            
            // Returns true once every page has been visited, whether or not a scheduler task was
            // found.
            return true;
        }

        #region Events

        /// <summary>
        /// Page changes are not tracked here. CollectSchedulerProps reads the Changed flags of the
        /// scheduling and collector pages instead.
        /// </summary>
        protected override void EditorChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Errors from moving back are logged and reported with the page's banner caption instead
        /// of escaping to the form.
        /// </summary>
        protected override void EditorMovePrev(object sender, EventArgs e)
        {
            try
            {
                base.EditorMovePrev(sender, e);
            }
            catch (Exception exc)
            {
                PinaColada.UIException error = new PinaColada.UIException(
                    string.Format(PinaColada.Utils.Language.GetString("ERR_MOVE_PREV"), ((DataEditorBase)sender).BannerCaption),
                    exc);
                m_Logger.LogError(error, SeverityEnum.Critical);
                PinaColada.Utils.ExceptionHandler.HandleException(error);
            }
        }

        /// <summary>
        /// Only the collector, job-info and source-server pages are validated. A failed validation
        /// sets Cancel, and the base step is then skipped. Other pages move on unchecked.
        /// </summary>
        protected  override void EditorMoveNext(object sender, CancelEventArgs e)
        {
            try
            {

                if (sender is DataCollector)
                {
                    e.Cancel = !m_Validator.Validate((DataEditorBase)sender);
                }
                else if (sender is JobInfo)
                {
                    e.Cancel = !m_Validator.Validate((DataEditorBase)sender);
                }
                else if (sender is ChooseSourceSharepoint)
                {
                    e.Cancel = !m_Validator.Validate((DataEditorBase)sender);
                }
                else
                {
                }

                if (!e.Cancel)
                {
                    base.EditorMoveNext(sender, e);
                }
            }
            catch (Exception exc)
            {
                PinaColada.UIException error = new PinaColada.UIException(
                    string.Format(PinaColada.Utils.Language.GetString("ERR_MOVE_NEXT"), ((DataEditorBase)sender).BannerCaption),
                    exc);
                m_Logger.LogError(error, SeverityEnum.Critical);
                PinaColada.Utils.ExceptionHandler.HandleException(error);
            }

            

        }

        /// <summary>
        /// The base selection runs first. Reaching the data-source, job-info or source-server page
        /// then jumps straight to the neighbouring step in the direction of travel, so these pages
        /// are passed over. For example, reaching index 2 going forward selects 3, and going back
        /// selects 1.
        /// </summary>
        protected override void EditorSelected(object sender, WizardControlEventArgs e)
        {
            base.EditorSelected(sender, e);

            m_Logger.LogInfo(GetString("INFO_WIZARD_PAGE_SELECTED", ((DataEditorBase)sender).BannerCaption), SeverityEnum.Debug);

            if (sender is ChooseDataSource)
            {
                int idx = Array.IndexOf(m_Editors, (ChooseDataSource)sender);
                int dir = (e.Direction == WizardDirection.Forward) ? +1: -1;
                m_WizardForm.SelectStep(idx + dir);
                
            }
            else if (sender is JobInfo)
            {
                int idx = Array.IndexOf(m_Editors, (JobInfo)sender);
                int dir = (e.Direction == WizardDirection.Forward) ? +1 : -1;
                m_WizardForm.SelectStep(idx + dir); 
            }
            else if (sender is ChooseSourceSharepoint)
            {
                int idx = Array.IndexOf(m_Editors, (ChooseSourceSharepoint)sender);
                int dir = (e.Direction == WizardDirection.Forward) ? +1 : -1;
                m_WizardForm.SelectStep(idx + dir); 
            }
            else if (sender is FinishUI)
            {                                               
                // Reaching the finish page collects the job and builds the summary. A collection
                // failure is reported and cancels the page change.
                try
                {
                    DownloadDataFromEditors();                    
                }
                catch (Exception exc)
                {
                    ExceptionHandler.HandleException(new PinaColada.UIException(GetString("Wizard.GJ.AbstractError", System.Environment.NewLine), exc));
                    e.Cancel = true;
                    return;
                }

                // A transform failure is logged and reported but does not cancel, so the finish
                // page keeps the summary it already had.
                try
                {
                    m_Logger.LogInfo(GetString("INFO_XML_TRANSFORM", finish_xml.Length, "summary.xslt", "", SystemHelper.ConsoleInstallPath), SeverityEnum.Debug);
                    ((FinishUI)sender).Summary = XSLTHelper.Transform(finish_xml, "summary.xslt");                    
                    m_Logger.LogInfo(GetString("INFO_XML_TRANSFORM_COMPLETE"), SeverityEnum.Debug);
                }
                catch (Exception exc1)
                {
                    m_Logger.LogError(exc1, SeverityEnum.Error, true);
                    ExceptionHandler.HandleException(new PinaColada.UIException(GetString("ERR_XSLT_TRANSFORM"), exc1));
                }
            }

        }


        #endregion

        #region Form events

        /// <summary>
        /// Runs on Finish. A changed job is collected a second time with m_finishing set, which
        /// makes CollectSchedulerProps replace the task, and is then saved. Any failure disables
        /// Finish, cancels closing and shows the error. An unchanged edited job with run-now set is
        /// only started. In every other case nothing happens here.
        /// </summary>
        void m_WizardForm_Finishing(object sender, WizardControlEventArgs e)
        {
            m_Logger.LogInfo(GetString("INFO_WIZARD_FINISHING"), SeverityEnum.Debug);

            // Comes from the collection pass that ran when the finish page was selected.
            if (m_jobChanged)
            {
                m_finishing = true;
                try
                {
                    // The task is built now, so the job keeps its old task until Finish.
                    DownloadDataFromEditors();
                    SaveSchedulerProperties();
                    // Leaving the handler without cancelling lets the wizard close, and the
                    // finally block still resets m_finishing.
                    return;
                }
                catch (Exception er)
                {
                    // Finish is disabled and closing is cancelled, so the wizard stays open with
                    // the error message.
                    m_WizardForm.SetButtonEnabled(WizardButtonType.Finish, false);
                    e.Cancel = true;
                    MessageBox.Show(GetString("err_Task_creation_failed") + er.Message, GetString("err_Task_creation_failed_caption"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    // Reset in every case, so that later collection passes only flag changes
                    // again.
                    m_finishing = false;
                }
            }
            else if (m_isEditJob && m_runNow)
            {
                try
                {
                    // No task is rebuilt here; the existing task is started by name.
                    RunExistingJob();
                }
                catch (Exception er)
                {
                    e.Cancel = true;
                    MessageBox.Show(er.Message, GetString("err_Task_creation_failed_caption"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }


        }
        
        /// <summary>
        /// Appends the page's schedule strings to the summary XML, records run-now and sets
        /// m_jobChanged. Only during a finishing pass does it delete any same-named task on the
        /// collector server and build a new one from the page's schedules, which is kept in m_task
        /// for SaveSchedulerProperties. The m_job parameter hides the field of the same name.
        /// </summary>
        private void CollectSchedulerProps(IScheduling sched, IDataCollector coll,IGatheringJob m_job,StringBuilder xml)
        {
            try
            {
                m_Logger.LogInfo(GetString("INFO_RPT_SCHEDULER_CONNECTING", m_job.Name), SeverityEnum.Debug);

                TaskSchedulerEngine.Task task = null;
                // Same name pattern that UploadDataToEditors uses to look up an existing task,
                // filled with the current job name.
                string nameFormat = GetString("RPS_WIZ_SCHEDULING_TASK_NAME");
                string name = String.Format(nameFormat, m_job.Name);

                SchedulingTaskHelper h = new SchedulingTaskHelper(string.Format(@"\\{0}", coll.SelectedCollector.Server.ServerName),
                    string.Format(@"{0}\{1}", coll.Domain, coll.UserName), coll.Password);
                
                // Schedule strings are inserted into the XML as they are, without encoding.
                xml.Append("<schedules>");
                foreach (string item in sched.Scheduler.SchedulesStrings)
                {
                    xml.AppendFormat("<schedule>{0}</schedule>", item);
                }
                xml.Append("</schedules>");

                // Stored here so that the Finishing handler and SaveSchedulerProperties know
                // whether to start the task.
                m_runNow = sched.RunNow;
                m_Logger.LogInfo(GetString("INFO_RPT_SCHEDULER_RUNNOW", m_runNow), SeverityEnum.Debug);
               
                // Any of four signals marks a change: the scheduling page, a rename, the collector
                // page, or a different server count.
                if (sched.Changed || m_jobOldName != m_job.Name || coll.Changed || m_serversCanged)
                {
                    // we need to create schedule for job
                    m_jobChanged = true;
                    // Shown on the finish page only: the scheduler is left as it is until Finish.
                    if (!m_finishing)
                        return;
                    // Trying to delete task if it is already scheduled under the same name. 
                    if (h.TaskExists(name)) 
                        h.DeleteTask(name); 
                    
                    // Trying to create new task
                    task = h.CreateTask(name);

                    // Returning here also skips the assignment to m_task at the end of the try
                    // block.
                    if (task == null)
                        return;

                    // The task runs the collector's executable with the job ID as an argument; for
                    // example, ID 42 gives /jobid 42.
                    task.Settings.ApplicationName = m_job.DataCollector.CollectorPath;
                    task.Settings.Parameters = @"/jobid " + m_job.ID;

                    // Each schedule on the page becomes one schedule of the same task.
                    foreach (SchedulerTime st in sched.Scheduler.Schedules)
                    {                     
                        // create one schedule of this task for each schedule of the dialog
                        TaskSchedule ts = task.CreateSchedule();
                        // Hour and minute come from the same start time; for example, 14:30 gives
                        // StartHour 14 and StartMinute 30.
                        ts.Settings.BeginDate = st.StartTime;
                        ts.Settings.StartHour = (ushort)st.StartTime.Hour;
                        ts.Settings.StartMinute = (ushort)st.StartTime.Minute;
                        // The end date is always copied, and the HasEndDate flag marks whether it
                        // applies.
                        ts.Settings.EndDate = st.Advanced.EndDate;
                        if (st.Advanced.IsEndDate)
                            ts.Settings.Flags |= TaskSchedule.ScheduleFlags.HasEndDate;
                        // Repeat settings are written only when repeating is on. For example,
                        // RepeatTime 2 in hours gives MinutesInterval 120, and 15 in minutes gives
                        // 15.
                        if (st.Advanced.IsRepeatTask)
                        {
                            // The repeat time is in minutes or hours; the duration is in minutes.
                            ts.Settings.MinutesInterval = (uint)(st.Advanced.RepeatTimeIsMinutes ? st.Advanced.RepeatTime : st.Advanced.RepeatTime * 60);
                            ts.Settings.MinutesDuration = (uint)st.Advanced.Duration;
                            if (st.Advanced.StopIfStillRunning)
                                ts.Settings.Flags |= TaskSchedule.ScheduleFlags.KillAtDurationEnd;
                        }

                        // The period type picks the schedule type and its matching union
                        // structure. Once, startup and logon need no union.
                        if (st.TimePeriod is Daily)
                        {
                            ts.Settings.Type = TaskSchedule.ScheduleType.Daily;
                            Daily daily = (Daily)st.TimePeriod;
                            TaskSchedule.Daily dl = new TaskSchedule.Daily();
                            // Every is narrowed to ushort for the days interval.
                            dl.DaysInterval = (ushort)daily.Every;
                            ts.Settings.ScheduleUnion = dl;
                        }
                        else if (st.TimePeriod is Weekly)
                        {
                            ts.Settings.Type = TaskSchedule.ScheduleType.Weekly;
                            Weekly weekly = (Weekly)st.TimePeriod;
                            TaskSchedule.Weekly week = new TaskSchedule.Weekly();
                            // The helper converts the page's day values into the scheduler's
                            // weekday form.
                            week.DaysOfTheWeek = SchedulingTaskHelper.UIDaysToAPIDays(weekly.Days);
                            week.WeeksInterval = (ushort)weekly.NumberOfWeek;
                            ts.Settings.ScheduleUnion = week;
                        }
                        else if (st.TimePeriod is Monthly)
                        {
                            Monthly month = (Monthly)st.TimePeriod;
                            // IsDate chooses between a fixed day of the month and a weekday within
                            // a week of the month.
                            if (month.IsDate)
                            {
                                // Only a single day bit is set; for example, DayNumber 5 gives 1u
                                // << 4 = 16.
                                ts.Settings.Type = TaskSchedule.ScheduleType.MonthlyDate;
                                TaskSchedule.MonthlyDate monthlyDate = new TaskSchedule.MonthlyDate();
                                // One bit per day of the month: bit 0 is day 1.
                                monthlyDate.Days = 1u << (month.DayNumber - 1);
                                monthlyDate.Months = SchedulingTaskHelper.UIMonthsToAPIMonths(month.Months);
                                ts.Settings.ScheduleUnion = monthlyDate;
                            }
                            else
                            {
                                // The single chosen weekday is converted through the helper, and
                                // the week number is cast directly to WhichWeek.
                                ts.Settings.Type = TaskSchedule.ScheduleType.MonthlyDoW;
                                TaskSchedule.MonthlyDOW monthlyDOW = new TaskSchedule.MonthlyDOW();
                                monthlyDOW.Months = SchedulingTaskHelper.UIMonthsToAPIMonths(month.Months);
                                monthlyDOW.DaysOfTheWeek = SchedulingTaskHelper.UIDaysToAPIDays(new DayOfWeek[] { month.WeekDay });
                                monthlyDOW.WhichWeek = (ushort)month.weekNumber;
                                ts.Settings.ScheduleUnion = monthlyDOW;
                            }
                        }
                        else if (st.TimePeriod is Once)
                        {
                            ts.Settings.Type = TaskSchedule.ScheduleType.Once;                                                        
                        }
                        else if (st.TimePeriod is SystemStartup)
                        {
                            ts.Settings.Type = TaskSchedule.ScheduleType.AtSystemStart;                          
                        }
                        else if (st.TimePeriod is Quest.SharePoint.UI.Controls.Logon)
                        {
                            ts.Settings.Type = TaskSchedule.ScheduleType.AtLogon;     
                        }
                       
                        // for idle we need to specify run only if computer is idle for one particular time period                    
                        else if (st.TimePeriod is Quest.SharePoint.UI.Controls.Idle)
                        {
                            // IdleWait is set on the task rather than the schedule, so with
                            // several idle schedules the last one's minutes remain. The second
                            // IdleWait value is 0.
                            ts.Settings.Type = TaskSchedule.ScheduleType.OnIdle;
                            Quest.SharePoint.UI.Controls.Idle idle = (Quest.SharePoint.UI.Controls.Idle)st.TimePeriod;                           
                            Task.IdleWait iw = new Task.IdleWait((ushort)idle.IdleMinutes, (ushort)0);
                            task.Settings.IdleWait = iw;
                        }
                    }
                }
                else
                    m_jobChanged = false;

                
                // Set current task and schedule for later using.
                m_task = task;

            }
            catch (Exception e)
            {
                // Logged and rethrown, so that EditorSelected or the Finishing handler can report
                // the error and cancel.
                PinaColada.UIException ex = new PinaColada.UIException("", e);
                m_Logger.LogError(ex, SeverityEnum.Error, true);
                throw e;
            }            

        }

        /// <summary>
        /// Saves all properties to the target scheduler
        /// </summary>
        private void SaveSchedulerProperties()
        {
            try
            {
                m_Logger.LogInfo(GetString("INFO_RPT_SAVING_SCHEDULER"), SeverityEnum.Debug);
                string nameFormat = GetString("RPS_WIZ_SCHEDULING_TASK_NAME");
                string name = String.Format(nameFormat, m_job.Name);

                SchedulingTaskHelper t = new SchedulingTaskHelper(string.Format(@"\\{0}", m_job.DataCollector.Server.ServerName),
                    m_job.CollectorAccountUserName, m_job.CollectorAccountUserPassword, false);

                // Only a task built in this finishing pass is written. After a rename, for example
                // Old to New, the task for Old is deleted, then any task named New is deleted, and
                // then m_task is stored.
                if (m_task != null)
                {
                    if (m_jobOldName != m_job.Name)
                    {
                        // delete task with old name
                        m_Logger.LogInfo(GetString("INFO_RPT_BEFORE_RENAME", m_jobOldName, m_job.Name), SeverityEnum.Debug);
                        t.DeleteTask(String.Format(nameFormat, m_jobOldName));
                    }
                    
                    // ensure that the task does not exist yet
                    m_Logger.LogInfo(GetString("INFO_RPT_ENSURE_TASK_NAME", m_jobOldName, m_job.Name), SeverityEnum.Debug);

                    // Removes any task already holding the new name before the built task is
                    // written.
                    t.DeleteTask(name);

                    t.UpdateTask(ref m_task);

                  
                }

                // Run-now starts the built task, or the existing task by name when none was built.
                if (m_runNow)
                {
                    if (m_task == null)
                    {
                        t.Run(name);
                    }
                    else
                    {
                        t.Run(m_task);
                    }
                }
                else
                {
                    m_Logger.LogInfo(GetString("INFO_TASK_IS_NULL", m_job.Name), SeverityEnum.Debug);
                }

                m_Logger.LogInfo(GetString("INFO_RPT_SAVED_SCHEDULER"), SeverityEnum.Debug);
            }
            catch (Exception ex)
            {
                // Rethrown so that the Finishing handler disables Finish and shows the error.
                m_Logger.LogError(ex, SeverityEnum.Error, true);
                throw ex;
            }

        }
        /// <summary>
        /// Loads all properties from the source scheduler
        /// </summary>
        /// <param name="schedDlg"></param>
        /// <param name="t"></param>
        private void LoadSchedulerProps(IScheduling schedDlg, TaskSchedulerEngine.Task t)
        {
            m_Logger.LogInfo(GetString("INFO_WIZARD_LOADING_SCHEDULING"), SeverityEnum.Debug);

            // A null task only logs, and the page keeps its current schedules.
            if (t == null)
            {
                m_Logger.LogInfo(GetString("INFO_TASK_IS_NULL", m_job.Name), SeverityEnum.Debug);
                return;
            }

            schedDlg.Scheduler.IsMultiply = true;

            // Two lists are built side by side: stTasks holds the page's schedule objects, and
            // schedules holds the scheduler's own text for each task schedule. A schedule type not
            // handled below still adds its text but no object.
            ArrayList stTasks = new ArrayList();
            ArrayList schedules = new ArrayList(t.Schedules.Count);

            m_Logger.LogInfo(GetString("INFO_WIZARD_SCHEDULING_COUNT", t.Schedules.Count), SeverityEnum.Debug);
            foreach (TaskSchedule s in t.Schedules)
            {
                schedules.Add(s.Settings.ScheduleString);// std API is used

                // to prevent hanging at SchedulerControl start date combobox
                if (s.Settings.BeginDate < DateTime.MinValue) { s.Settings.BeginDate = DateTime.Today; }

                // The date part comes from BeginDate and the time from StartHour and StartMinute,
                // with seconds set to zero; for example, hour 6 and minute 15 give 06:15:00 on
                // that day.
                DateTime beginDate = new DateTime(s.Settings.BeginDate.Year, s.Settings.BeginDate.Month, s.Settings.BeginDate.Day,
                    s.Settings.StartHour, s.Settings.StartMinute, 0);

                if (s.Settings.Type == TaskSchedule.ScheduleType.Daily)
                {
                    Daily daily = new Daily();
                    TaskSchedule.Daily apiDaily = (TaskSchedule.Daily)s.Settings.ScheduleUnion;
                    daily.Every = apiDaily.DaysInterval;
                    stTasks.Add(new SchedulerTime(beginDate, daily));
                }
                else if (s.Settings.Type == TaskSchedule.ScheduleType.Weekly)
                {
                    Weekly weekly = new Weekly();
                    TaskSchedule.Weekly apiWeekly = (TaskSchedule.Weekly)s.Settings.ScheduleUnion;
                    weekly.Days = SchedulingTaskHelper.APIDaysToUIDays(apiWeekly.DaysOfTheWeek);
                    weekly.NumberOfWeek = apiWeekly.WeeksInterval;
                    stTasks.Add(new SchedulerTime(beginDate, weekly));
                }
                else if (s.Settings.Type == TaskSchedule.ScheduleType.MonthlyDate)
                {
                    Monthly month = new Monthly();
                    TaskSchedule.MonthlyDate apiDate = (TaskSchedule.MonthlyDate)s.Settings.ScheduleUnion;
                    month.Months = SchedulingTaskHelper.APIMonthsToUIMonths(apiDate.Months);
                    month.IsDate = true;
                    // The first day whose bit is set.
                    month.DayNumber = 1;
                    // Scans upward from day 1 for the first set bit. Days = 16 (bit 4) stops at 5,
                    // and with no bit set among days 1 to 30 the scan stops at 31. Any later set
                    // days are not loaded.
                    while (month.DayNumber < 31 && (apiDate.Days & (1u << (month.DayNumber - 1))) == 0)
                        month.DayNumber++;
                    stTasks.Add(new SchedulerTime(beginDate, month));
                }
                else if (s.Settings.Type == TaskSchedule.ScheduleType.MonthlyDoW)
                {
                    Monthly month = new Monthly();
                    TaskSchedule.MonthlyDOW apiMonth = (TaskSchedule.MonthlyDOW)s.Settings.ScheduleUnion;
                    month.Months = SchedulingTaskHelper.APIMonthsToUIMonths(apiMonth.Months);
                    // Only the first weekday returned is kept. WhichWeek is cast straight to
                    // WeekNumber, the reverse of the cast used when saving.
                    month.WeekDay = SchedulingTaskHelper.APIDaysToUIDays(apiMonth.DaysOfTheWeek)[0];
                    month.weekNumber = (WeekNumber)apiMonth.WhichWeek;
                    stTasks.Add(new SchedulerTime(beginDate, month));
                }
                else if (s.Settings.Type == TaskSchedule.ScheduleType.OnIdle)
                {
                    Quest.SharePoint.UI.Controls.Idle idle = new Quest.SharePoint.UI.Controls.Idle();
                    // Idle minutes are read from the task-level IdleWait, the same place
                    // CollectSchedulerProps writes them.
                    idle.IdleMinutes = t.Settings.IdleWait.IdleMinutes;
                    stTasks.Add(new SchedulerTime(beginDate, idle));
                            
                }
                else if (s.Settings.Type == TaskSchedule.ScheduleType.Once)
                {
                    Once once = new Once(beginDate);
                    stTasks.Add(new SchedulerTime(beginDate, once));                    

                }
                else if (s.Settings.Type == TaskSchedule.ScheduleType.AtSystemStart)
                {
                    stTasks.Add(new SchedulerTime(beginDate, new SystemStartup()));
                }
                else if (s.Settings.Type == TaskSchedule.ScheduleType.AtLogon)
                {
                    stTasks.Add(new SchedulerTime(beginDate, new Quest.SharePoint.UI.Controls.Logon()));                    
                }

                // The begin and end dates and the repeat settings go with the schedule just read.
                if (stTasks.Count > 0)
                {
                    // Takes the entry most recently added to stTasks and applies this schedule's
                    // start date, end date and repeat settings to it.
                    SchedulerTime last = (SchedulerTime)stTasks[stTasks.Count - 1];
                    AdvancedSettings adv = last.Advanced;
                    adv.StartDate = beginDate;
                    // The end date is only copied when the HasEndDate flag is set.
                    adv.IsEndDate = (s.Settings.Flags & TaskSchedule.ScheduleFlags.HasEndDate) != 0;
                    if (adv.IsEndDate) { adv.EndDate = s.Settings.EndDate; }
                    adv.IsRepeatTask = s.Settings.MinutesInterval > 0;
                    if (adv.IsRepeatTask)
                    {
                        // The interval is shown in hours when it divides evenly by 60: 120 gives 2
                        // hours, while 90 stays 90 minutes.
                        adv.RepeatTimeIsMinutes = s.Settings.MinutesInterval % 60 != 0;
                        adv.RepeatTime = (int)(adv.RepeatTimeIsMinutes ? s.Settings.MinutesInterval : s.Settings.MinutesInterval / 60);
                        adv.Duration = (int)s.Settings.MinutesDuration;
                        adv.StopIfStillRunning = (s.Settings.Flags & TaskSchedule.ScheduleFlags.KillAtDurationEnd) != 0;
                    }
                    // A new SchedulerTime with the updated advanced settings replaces the entry in
                    // the list.
                    stTasks[stTasks.Count - 1] = new SchedulerTime(beginDate, last.TimePeriod, adv);
                }
               
            }
            
            // Both lists are assigned together once every task schedule has been read.
            schedDlg.SchedulesStrings = schedules;
            schedDlg.Scheduler.Schedules = stTasks;
        }
        #endregion


        private string GetString(string val)
        {
            return Language.GetString(val);
        }

        /// <summary>
        /// Formats the localized text with the arguments. When the text has no placeholders, the
        /// arguments are ignored.
        /// </summary>
        private string GetString(string formatVal, params object [] args)
        {
            return string.Format(Language.GetString(formatVal), args);
        }

        /// <summary>
        /// Wraps one localized source entry for each flag fully present in the mask inside a
        /// sources element. Each flag is converted to a byte first, so a flag value above 255 would
        /// make Convert throw. For example, a mask with the user and server bits set yields two
        /// entries.
        /// </summary>
        private void WhatToCollect(int mask,StringBuilder str)
        {
            byte user = Convert.ToByte(GatheringJobCollectMaskFlags.UserActivity);
            byte server = Convert.ToByte(GatheringJobCollectMaskFlags.ServerPerformance);
            byte storage =  Convert.ToByte(GatheringJobCollectMaskFlags.ContentStorage);
            byte storageAll = Convert.ToByte(GatheringJobCollectMaskFlags.ConfigSetApplication);

            str.Append("<sources>");
            if ((mask & user) == user)
            {
                str.AppendFormat("<source>{0}</source>", GetString("RPS_WIZ_WHAT_TO_COLLECT_USER"));
            }
            if((mask & server) == server)
            {
                str.AppendFormat("<source>{0}</source>", GetString("RPS_WIZ_WHAT_TO_COLLECT_SERVER"));
            }
            if((mask & storage) == storage)
            {
                str.AppendFormat("<source>{0}</source>",GetString("RPS_WIZ_WHAT_TO_COLLECT_STORAGE"));
            }

            if ((mask & storageAll) == storageAll)
            {
                str.AppendFormat("<source>{0}</source>", GetString("RPS_WIZ_WHAT_TO_COLLECT_STORAGE"));
            }

            str.Append("</sources>");
        }

        private bool NewServersAdded(Servers addedServers)
        {
            bool res = false;
          
            int countOld = m_pickedServers.Count;
            int countNew = addedServers.Count;

            int eqcontest = 0;

            if (countOld <= 0)
            {
                res = true;
            }
            else if (countOld < countNew)
            {
                res = true;
            }
            else
            {
                res = true;
                bool find;

                foreach (Server addS in addedServers)
                {
                    find = false;
                    foreach (Server oldS in m_pickedServers)
                    {
                        if (addS.Alias == oldS.Alias)
                        {
                            eqcontest++;
                            find = true;
                            break;
                        }
                    }
                    if (find == true && eqcontest == countNew)
                    {
                        res = false;
                        break;

                    }
                }
            }

            return res;

        }

         /// <summary>
        /// Runs gathering job
        /// </summary>
        private void RunExistingJob()
        {
            try
            {
                m_Logger.LogInfo(GetString("INFO_RPT_RUN_SELECTED_TASK"), SeverityEnum.Debug);
                
                // Connects to the collector server named on the job, with the job's stored
                // account.
                SchedulingTaskHelper t = new SchedulingTaskHelper(string.Format(@"\\{0}", m_job.DataCollector.Server.ServerName),
                    m_job.CollectorAccountUserName, m_job.CollectorAccountUserPassword, false);

                string nameFormat = GetString("RPS_WIZ_SCHEDULING_TASK_NAME");
                string name = String.Format(nameFormat, m_job.Name);


                // On the Finishing path the job is unchanged, so the last collection pass left
                // m_task null and the task is started by its name.
                if (m_task == null)
                {
                    t.Run(name);
                }
                else
                {
                    t.Run(m_task);
                }

                m_Logger.LogInfo(GetString("INFO_RPT_RUN_SELECTED_TASK_FINISH"), SeverityEnum.Debug);
            }
            catch (Exception ex)
            {
                // Rethrown so that the Finishing handler cancels closing and shows the message.
                m_Logger.LogError(ex, SeverityEnum.Error, true);
                throw ex;
            }

        }
    }
}
