using System;
using System.Windows.Forms;
using Quest.SharePoint.Reporting.UI.Controls;

namespace Quest.SharePoint.Reporting.UI
{
    /// <summary>
    /// Holder for Task information
    /// </summary>
    public class TaskInfo
    {
        private DateTime m_NextRunTime;
        /// <summary>
        /// Next scheduled task run time
        /// </summary>
        public DateTime NextRunTime
        {
            get { return m_NextRunTime;}
            set { m_NextRunTime = value;}
        }
    }

    /// <summary>
    /// Reports configuration dialogs manager
    /// </summary>
    public class UIManager
    {
        /// <summary>
        /// Kept so jd_ValidateEvent can ask whether a name is taken while the job name dialog is
        /// open.
        /// </summary>
        private Quest.PinaColada.ConfigurationStorage.IReportingConfigurationStore m_Configurator;
        private IGatheringJob m_job;

        /// <summary>
        /// Creates instance of object
        /// </summary>
        public UIManager()
        {}

        /// <summary>
        /// Reports Url dialog run
        /// </summary>
        /// <param name="URL">Reports Url (input parameter)</param>
        /// <returns>
        /// 	<c>true</c> if dialog was closed by OK button, otherwise, <c>false</c> means cancelled.
        /// </returns>
        public bool RunReportsPropertiesDialog(ref string URL)
        {
            bool res = false;
            ReportsPropertiesDialog dlg = new ReportsPropertiesDialog();
            dlg.URL = URL;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                res = true;
                URL = dlg.URL;
            }

            return res;
        }

        /// <summary>
        /// Run Statistics Database dialog
        /// </summary>
        /// <param name="dbInfo">Database information</param>
        /// <returns>
        /// 	<c>true</c> if dialog was closed by OK button, otherwise, <c>false</c> means cancelled.
        /// </returns>
        public bool RunStatsDBDialog(
			ref StatisticDbInfo dbInfo,
			out bool dbChanged)
        {
            bool res = false;
			// Set before the dialog opens because an out parameter must be assigned on every path,
			// including cancel.
			dbChanged = false;

            IStatsDBPropsDialog dlg = new StatsDBPropsDialog();
            dlg.DBInfo = dbInfo;

            if (((Form) dlg).ShowDialog() == DialogResult.OK)
            {
                res = true;
            	// Shows whether the database wizard inside the dialog was finished, which is
            	// separate from the dialog being closed with OK.
            	dbChanged = dlg.WizardCompleted;
                dbInfo = dlg.DBInfo;
            }

            return res;
        }

        /// <summary>
        /// Job Name dialog
        /// </summary>
        /// <param name="job">Current job</param>
        /// <returns>
        /// 	<c>true</c> if dialog was closed by OK button, otherwise, <c>false</c> means cancelled.
        /// </returns>
        public bool RunJobNameDialog(IGatheringJob job, string dialogCaption, Quest.PinaColada.ConfigurationStorage.IReportingConfigurationStore configurator)
        {
            bool res = false;
            JobNameDialog dlg = new JobNameDialog();

            // These fields are stored before the dialog opens because the validate handler reads
            // them while the dialog is shown.
            m_job = job;
            m_Configurator = configurator;
            dlg.DialogName = dialogCaption;

            dlg.JobName = job.Name;
            // A handler is added to each new dialog, so the delegate is only held by that dialog.
            dlg.ValidateEvent +=new JobNameDialog.ValidateHandler(jd_ValidateEvent);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                job.Name = dlg.JobName;
                res = true;
            }

            return res;
        }

        /// <summary>
        /// Collector dialog
        /// </summary>
        /// <param name="username">User name</param>
        /// <param name="password">User password</param>
        /// <returns>
        /// 	<c>true</c> if dialog was closed by OK button, otherwise, <c>false</c> means cancelled.
        /// </returns>
        public bool RunCollectorAccountDialog(ref string username, ref string password)
        {
            bool res = false;
            CollectorAccount dlg = new CollectorAccount();
            dlg.UserName = username;
            dlg.Password = password;
            // Confirmation is filled with the same password so an unchanged account can be
            // accepted as it is.
            dlg.ConfirmPassword = password;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                username = dlg.UserName;
                password = dlg.Password;
                res = true;
            }

            return res;
        }

        /// <summary>
        /// Runs Job editor wizard
        /// </summary>
        /// <param name="HWND">Parent HWND</param>
        /// <param name="params">Dummy</param>
        /// <returns></returns>
        public bool RunGatheringJobWizard(int HWND, object @params)
        {
        	WizardProcess.WizardApplication.FactoryBase w = new WizardFactory();
            WizardApplication wizard = new WizardApplication();
            wizard.ConstructWizard(w, @params);
			return wizard.ShowWizard(HWND);
        }

        private void jd_ValidateEvent(string name, ref bool isValid)
        {
            // The name is checked with the current job's ID, so the job that is being renamed is
            // left out of the check.
            IGatheringJob job = new GatheringJob();
            job.Name = name;
            job.ID = m_job.ID;

            // isValid is only ever set to true here and never reset, so the caller has to pass in
            // false.
            if (!m_Configurator.IsJobNameExists(job) && name.Length > 0 && !NotValidJobName(name))
                isValid = true;
        }

        private bool NotValidJobName(string JobName)
        {
            // True when the name has any character outside the set: word characters, space, the
            // listed punctuation, and the range from '&' to the apostrophe. For example "a/b"
            // matches because of the slash, while "Job 1" does not. An empty name does not match.
            bool res = System.Text.RegularExpressions.Regex.IsMatch(JobName, @"[^\w ;.~!@#$%^&-'`()+={}\[\]]");
            return res;
        }

    }
}
