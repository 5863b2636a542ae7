namespace Quest.WizardProcess.WizardApplication
{
	using System;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using Quest.WizardProcess.Wizard.UI;
	using Quest.WizardProcess.WizardApplication.Windows.UI;

	/// <summary>
	/// Builds a wizard from its factory and shows it
	/// </summary>
	[ComVisible(false)]
	public class ApplicationBase : IEditor
	{
		private DataBase			m_Data;
		private DataMediatorBase	m_Mediator;
		private WizardForm			m_Form;

		/// <summary>
		/// Creates the application
		/// </summary>
		public ApplicationBase()
		{
		}

		/// <summary>
		/// The wizard frame, once constructed
		/// </summary>
		public WizardForm Form
		{
			get { return m_Form; }
		}

		/// <summary>
		/// The mediator, once constructed
		/// </summary>
		public DataMediatorBase Mediator
		{
			get { return m_Mediator; }
		}

		/// <summary>
		/// Builds the wizard: data, mediator, pages (Welcome, the factory's pages, Finish), rules
		/// and frame; the mediator gets them all before any data is loaded.
		/// </summary>
		/// <param name="f">The factory</param>
		/// <param name="data">The caller's object, or null</param>
		public virtual void ConstructWizard(FactoryBase f, object data)
		{
			m_Data = data == null ? f.CreateData() : f.CreateData(data);
			// The mediator comes before the default pages: a factory may hook them to it.
			m_Mediator = f.CreateMediator();
			DataEditorBase[] editors = f.CreateEditors();
			ValidationRuleBase[] rules = f.CreateValidationRules();
			DefaultWizardPages defaults = f.CreateDefaultWizardPages();

			defaults.Welcome.Title = f.WelcomeTitle;
			defaults.Welcome.Description = f.WelcomeDescription;
			defaults.Welcome.LeftBackground = f.WelcomeLeftBackground;
			defaults.Finish.Title = f.FinishTitle;
			defaults.Finish.TopText = f.FinishTopText;
			defaults.Finish.LeftBackground = f.FinishLeftBackground;

			DataEditorBase[] pages = new DataEditorBase[editors.Length + DefaultWizardPages.Length];
			pages[0] = defaults.Welcome;
			editors.CopyTo(pages, 1);
			pages[pages.Length - 1] = defaults.Finish;
			System.Drawing.Image bannerIcon = f.DefaultBannerIcon;
			for (int i = 0; i < pages.Length; i++)
			{
				pages[i].Index = i;
				if (pages[i].TopBanner == null)
				{
					pages[i].TopBanner = bannerIcon;
				}
			}

			m_Form = new WizardForm(f.WizardName, pages, f.DefaultBannerPanel, f.WizardHelp);
			System.Drawing.Icon icon = f.SystemMenuIcon;
			if (icon != null)
			{
				m_Form.Icon = icon;
			}
			m_Form.ShowInTaskbar = f.ShowInTaskBar;
			m_Mediator.Attach(m_Form, pages, m_Data, new Validator(rules));
		}

		/// <summary>
		/// Loads the data into the pages and shows the wizard modally
		/// </summary>
		/// <param name="hwnd">The owner window, or 0</param>
		/// <returns>True if the user pressed Finish</returns>
		public virtual bool ShowWizard(int hwnd)
		{
			if (!m_Mediator.UploadDataToEditors())
			{
				return false;
			}
			IWin32Window owner = hwnd == 0 ? null : new OwnerWindow(new IntPtr(hwnd));
			return m_Form.ShowDialog(owner) == DialogResult.OK;
		}

		/// <summary>
		/// The caller's window, by its handle
		/// </summary>
		private class OwnerWindow : IWin32Window
		{
			private IntPtr m_Handle;

			public OwnerWindow(IntPtr handle)
			{
				m_Handle = handle;
			}

			public IntPtr Handle
			{
				get { return m_Handle; }
			}
		}
	}
}
