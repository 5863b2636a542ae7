/*
 * Supplies the discovery wizard's parts to FactoryBase: localized titles and images, the welcome
 * and finish pages, the data object, a mediator, two validation rules and five editor pages.
 * CreateEditors loads the existing virtual server infos once and gives the same Hashtable to all
 * five pages, so they share one view of servers already configured. CreateDefaultWizardPages
 * subscribes the finish page's ShowReportClicked to m_Mediator, so CreateMediator must already
 * have run on this factory; otherwise m_Mediator is null and building the handler throws.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quest.WizardProcess.WizardApplication;
using Quest.WizardProcess.WizardApplication.Windows.UI;
using Quest.PinaColada.ConfigurationStorage;
using Quest.PinaColada.Utils;
using Quest.SharePoint.UI.Pages;
using Quest.SharePoint.UI.Validators;

namespace Quest.SharePoint.UI
{
	public class WizardFactory : FactoryBase
	{
		private ILogger m_Logger;
		/// <summary>
		/// Set only by CreateMediator; read by CreateDefaultWizardPages to wire the show-report
		/// event.
		/// </summary>
		private WizardMediator	m_Mediator;


		public WizardFactory() : base()
		{
			m_Logger = Logger.Instances("Quest.SharePoint.Reporting.UI");
		}

		public override DefaultWizardPages CreateDefaultWizardPages()
		{
			DefaultWizardPages result = new DefaultWizardPages();
			// override the finish page.

			
			result.Welcome = new Quest.WizardProcess.WizardApplication.Windows.UI.WelcomeUI();

			// The finish page is replaced with DiscoveryFinishUI, and the cast is needed to reach
			// its ShowReportClicked event.
			result.Finish = new DiscoveryFinishUI();
			((DiscoveryFinishUI)result.Finish).ShowReportClicked += new EventHandler(m_Mediator.WizardMediator_ShowReportClicked);
			
			return result;
		}

		/// <summary>
		/// Wraps the caller's initial data in a plain DataBase; the parameterless overload below
		/// starts with an empty one.
		/// </summary>
		public override DataBase CreateData(object data)
		{
			return new DataBase(data);
		}

		public override String WizardName
		{
			get
			{
				return Language.GetString("SDW_WIZ_NAME");
			}
		}

		public override Image DefaultBannerPanel
		{
			get
			{
				return null;
			}
		}

		public override String FinishTitle
		{
			get
			{
				return Language.GetString("SDW_WIZ_FINISH_TITLE");
			}
		}

		public override String FinishTopText
		{
			get
			{
				return Language.GetString("SDW_WIZ_FINISH_TOP_TEXT");
			}
		}

		public override Boolean ShowInTaskBar
		{
			get
			{
				return true;
			}
		}

		public override String WelcomeDescription
		{
			get
			{
				// Joins the two localized strings with a blank line; for example "A" and "B" give
				// "A\n\nB".
				return String.Format("{0}\n\n{1}", Language.GetString("SDW_WIZ_WELCOME_DESCRIPTION"), Language.GetString("SDW_WIZ_BOTTOM_DESCRIPTION"));
			}
		}

		public override String WelcomeTitle
		{
			get
			{
				return Language.GetString("SDW_WIZ_WELCOME_TITLE");
			}
		}

		public override Image FinishLeftBackground
		{
			get
			{
                return Language.GetResImage("Test.FinishLeftBackground");
			}
		}
		#region Overriden properties from base class
		public override Image DefaultBannerIcon
		{
			get
			{
				return Language.GetResImage("Test.DefaultBannerIcon");
			}
		}

		public override Icon SystemMenuIcon
		{
			get
			{
				return Language.GetResIcon("Test.SystemMenuIcon");
			}
		}

		public override Image WelcomeLeftBackground
		{
			get
			{
				return Language.GetResImage("Test.WelcomeLeftBackground");
			}
		}

		#endregion

		public override DataMediatorBase CreateMediator()
		{
			DataMediatorBase mediator = null;

			try
			{
				m_Logger.LogInfo(Language.GetString("INFO_CREATE_WIZARD_MEDIATOR"), SeverityEnum.ERROR);

				// The same instance is returned to the framework and kept in m_Mediator, so the
				// finish page's handler reaches the mediator the wizard uses.
				mediator = m_Mediator = new WizardMediator();
			}
			catch (Exception e)
			{
				m_Logger.LogError(e, SeverityEnum.ERROR, true);
				// The error is logged and then rethrown to the caller; throw e restarts the
				// exception's stack trace at this method.
				throw e;
			}

			return mediator;
		}

		public override Quest.WizardProcess.WizardApplication.Windows.UI.ValidationRuleBase[] CreateValidationRules()
		{
			Quest.WizardProcess.WizardApplication.Windows.UI.ValidationRuleBase[] result = null;

			try
			{
				m_Logger.LogInfo(Language.GetString("INFO_CREATE_WIZARD_VALIDATION_RULES"), SeverityEnum.ERROR);

				// Contains exactly two rules, password confirmation first and discovery options
				// second.
				result = new Quest.WizardProcess.WizardApplication.Windows.UI.ValidationRuleBase[]
					{
						new PasswordConfirmValidator(),
						new DiscoveryOptionsValidator()
					};

			}
			catch (Exception e)
			{
				m_Logger.LogError(e, SeverityEnum.ERROR, true);
				throw e;
			}

			return result;
		}

		public override  DataBase CreateData()
		{
			return new DataBase();
		}

		public override DataEditorBase[] CreateEditors()
		{
			DataEditorBase[] result = null;

			try
			{
				m_Logger.LogInfo(Language.GetString("INFO_CREATE_WIZARD_PAGES"), SeverityEnum.ERROR);

				// Loaded once per CreateEditors call. If loading throws, the error is logged and
				// rethrown, and no pages are created.
				System.Collections.Hashtable existsServers = ConfigurationStores.GetInstanceForEnterpriseSharePointActivity().LoadExistSPVirtualServerInfos();

				DiscoveryOptions discoveryOptions = new DiscoveryOptions();
				discoveryOptions.ExistsServers = existsServers;

				DiscoverySecurity discoverySecurity = new DiscoverySecurity();
				discoverySecurity.ExistsServers = existsServers;

				DiscoveryProgress discoveryProgress = new DiscoveryProgress();
				discoveryProgress.ExistsServers = existsServers;

				FoundServers foundServers = new FoundServers();
				foundServers.ExistsServers = existsServers;

				DiscoveredServers discoveredServers = new DiscoveredServers();
				discoveredServers.ExistsServers = existsServers;



				// Returns the editors in the order options, security, progress, found servers,
				// discovered servers, all sharing the one existsServers table.
				result = new DataEditorBase[]
					{
						discoveryOptions,
						discoverySecurity,
						discoveryProgress,
						foundServers,
						discoveredServers
					};
			}
			catch (Exception e)
			{
				m_Logger.LogError(e, SeverityEnum.ERROR, true);
				throw e;
			}

			return result;
		}
	}
}
