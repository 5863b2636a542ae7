using System;
using System.Drawing;
using Quest.PinaColada.Utils;
using Quest.SharePoint.Reporting.UI.Pages;
using Quest.SharePoint.Reporting.UI.Validators;
using Quest.WizardProcess.Wizard;
using Quest.WizardProcess.WizardApplication;
using Quest.WizardProcess.WizardApplication.Windows.UI;

namespace Quest.SharePoint.Reporting.UI
{
	/// <summary>
	/// Wizard factory class
	/// </summary>
	public class WizardFactory : FactoryBase
	{
		#region Instance members
		/// <summary>
		/// Event logger instance
		/// </summary>
		private ILogger m_Logger;
		#endregion

		#region Constructor
		/// <summary>
		/// Construct new instance of WizardFactory class
		/// </summary>
		public WizardFactory()
		{
			// The logger is obtained by this name once per factory instance and shared by all of
			// the Create methods.
			m_Logger = Logger.Instances("Quest.SharePoint.Reporting.UI");
		}
		#endregion

		#region FactoryBase overridden members

        /// <summary>
        /// Gets the default banner panel.
        /// </summary>
        /// <value>The default banner panel.</value>
		public override Image DefaultBannerPanel
		{
			// No banner panel image is supplied, so callers of this property must handle a null
			// value.
			get { return null; }
		}

		/// <summary>
		/// Create data instance
		/// </summary>
		/// <param name="data">Wizard data</param>
		/// <returns>Data instance using for provide user data</returns>
		public override DataBase CreateData(object data)
		{
			// This wraps caller-supplied wizard data, for example when an existing job is opened.
			// The parameterless CreateData is used to start a new job.
			return new DataBase(data);
		}

		/// <summary>
		/// Wizard name
		/// </summary>
		public override string WizardName
		{
			get	{ return Language.GetString("RPS_WIZ_NAME"); }
		}

        /// <summary>
        /// Finish dialog title
        /// </summary>
        public override string FinishTitle
        {
            get { return Language.GetString("CAP_WIZ_FINISH_TITLE"); }
        }

        /// <summary>
        /// Finish dialog top text
        /// </summary>
        public override string FinishTopText
        {
            get { return Language.GetString("CAP_WIZ_FINISH_TOP_TEXT"); }
        }
		/// <summary>
		/// Is wizard dialogs should be shown in taskbar or not
		/// </summary>
		public override bool ShowInTaskBar
		{
			get { return true; }
		}

		/// <summary>
		/// Wizard help support information
		/// </summary>
		public override HelpInfo WizardHelp
		{
			// A new HelpInfo is built on every read, so it always reflects the current
			// SystemHelper.HelpPath.
			get	{ return new HelpInfo(SystemHelper.HelpPath); }
		}
        
        /// <summary>
        /// Welcome page description
        /// </summary>
        public override string WelcomeDescription
        {
            // This uses the "_FREE" variant of the welcome description text.
            get { return Language.GetString("CAP_WIZ_WELCOME_DESCRIPTION_FREE"); }
        }
        
        /// <summary>
        /// Welcome page title
        /// </summary>
        public override string WelcomeTitle
        {
            get { return Language.GetString("CAP_WIZ_WELCOME_TITLE"); }
        }


        /// <summary>
        /// Finish dialog left panel background
        /// </summary>
        public override Image FinishLeftBackground
		{
			// These image and icon resources are looked up through Language on every read, so each
			// access repeats the resource lookup.
			get { return Language.GetResImage("Test.FinishLeftBackground"); }
		}

		/// <summary>
		/// Default banner icon
		/// </summary>
		public override Image DefaultBannerIcon
		{
			get { return Language.GetResImage("Test.DefaultBannerIcon"); }
		}

        /// <summary>
        /// System menu icon
        /// </summary>
        public override System.Drawing.Icon SystemMenuIcon
        {
			get { return Language.GetResIcon("Test.SystemMenuIcon"); }
        }

        /// <summary>
        /// Welcome page background
        /// </summary>
        public override Image WelcomeLeftBackground
		{
			get {return Language.GetResImage("Test.WelcomeLeftBackground"); }
        }

		/// <summary>
		/// Create mediator instance
		/// </summary>
		/// <returns>Data mediator instance using for providing communication between data pages</returns>
		public override DataMediatorBase CreateMediator()
		{
			WizardMediator mdtr = null;
			try
			{
				m_Logger.LogInfo(Language.GetString("INFO_CREATE_WIZARD_MEDIATOR"), SeverityEnum.Fine);
				mdtr = new WizardMediator();
			}
			catch (Exception ex)
			{
				// The error is logged at Panic severity before rethrowing, so a failure to build
				// the mediator is recorded even if the caller swallows the exception.
				m_Logger.LogError(ex, SeverityEnum.Panic, true);
				// Rethrowing with "throw ex" resets the stack trace to this method, so callers see
				// the failure as coming from CreateMediator. The original location is only kept in
				// the entry logged just above.
				throw ex;
			}

			return mdtr;
		}

        /// <summary>
        /// Create values validation rules
        /// </summary>
        /// <returns>Array of page data validators instances</returns>
        public override ValidationRuleBase[] CreateValidationRules()
        {
            ValidationRuleBase[] vrs = null;

            try
            {
                m_Logger.LogInfo(Language.GetString("INFO_CREATE_WIZARD_VALIDATION_RULES"), SeverityEnum.Fine);
                // Every validator in this array is created on each call. A validator added or
                // removed here changes which page data checks the wizard runs.
                vrs = new ValidationRuleBase[]
                    {
                        new PasswordConfirmValidator(),
						new JobNameValidator(),
						new SharePointsValidator(),
						new DataCollectorValidator()
                    };
            }
            catch (Exception ex)
            {
                m_Logger.LogError(ex, SeverityEnum.Panic, true);
                throw ex;
            }

            return vrs;
        }

		/// <summary>
		/// Create wizard default data, used for new operation starting
		/// </summary>
		/// <returns>Default data instance</returns>
		public override DataBase CreateData()
		{
            return new DataBase();
		}

		/// <summary>
		/// Create editors instances
		/// </summary>
		/// <returns>Array of pages editors</returns>
		public override DataEditorBase[] CreateEditors()
		{
			// This stays null only if construction throws, and in that case the exception is
			// rethrown, so a successful return always holds all five editors.
			DataEditorBase[] edts = null;

			try
			{
				m_Logger.LogInfo(Language.GetString("INFO_CREATE_WIZARD_PAGES"), SeverityEnum.Fine);
				// The order of this array is the order the wizard shows its pages: job details,
				// source sites, data source, schedule, then data collection. Reordering it changes
				// the page sequence the user steps through.
				edts = new DataEditorBase[]
                               {
                                   new JobInfo(),
                                   new ChooseSourceSharepoint(),
                                   new ChooseDataSource(),
                                   new Scheduling(),
                                   new DataCollector()
                               };
			}
			catch (Exception ex)
			{
				m_Logger.LogError(ex, SeverityEnum.Panic, true);
				throw ex;
			}
			return edts;
		}
		#endregion
    }
}
