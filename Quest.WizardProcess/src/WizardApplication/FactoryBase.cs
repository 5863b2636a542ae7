namespace Quest.WizardProcess.WizardApplication
{
	using System.Drawing;
	using System.Runtime.InteropServices;
	using Quest.WizardProcess.Wizard;
	using Quest.WizardProcess.WizardApplication.Windows.UI;

	/// <summary>
	/// Supplies a wizard's data, mediator, pages, validation rules, texts and images
	/// </summary>
	[ComVisible(false)]
	public abstract class FactoryBase
	{
		/// <summary>
		/// Creates the factory
		/// </summary>
		protected FactoryBase()
		{
		}

		/// <summary>The title of the wizard frame</summary>
		public abstract string WizardName { get; }

		/// <summary>The title of the welcome page</summary>
		public abstract string WelcomeTitle { get; }

		/// <summary>The text of the welcome page</summary>
		public abstract string WelcomeDescription { get; }

		/// <summary>The picture at the left of the welcome page</summary>
		public abstract Image WelcomeLeftBackground { get; }

		/// <summary>The title of the finish page</summary>
		public abstract string FinishTitle { get; }

		/// <summary>The text at the top of the finish page</summary>
		public abstract string FinishTopText { get; }

		/// <summary>The picture at the left of the finish page</summary>
		public abstract Image FinishLeftBackground { get; }

		/// <summary>The banner icon of pages that have none</summary>
		public abstract Image DefaultBannerIcon { get; }

		/// <summary>The banner background, or null</summary>
		public abstract Image DefaultBannerPanel { get; }

		/// <summary>The icon of the wizard frame</summary>
		public abstract Icon SystemMenuIcon { get; }

		/// <summary>Whether the wizard frame shows in the task bar</summary>
		public abstract bool ShowInTaskBar { get; }

		/// <summary>
		/// The help of pages that have none; null for no help
		/// </summary>
		public virtual HelpInfo WizardHelp
		{
			get { return null; }
		}

		/// <summary>Creates the data when the caller gives none</summary>
		public abstract DataBase CreateData();

		/// <summary>Creates the data over the caller's object</summary>
		public abstract DataBase CreateData(object data);

		/// <summary>Creates the wizard's own pages, in the order they are shown</summary>
		public abstract DataEditorBase[] CreateEditors();

		/// <summary>Creates the mediator between the data and the pages</summary>
		public abstract DataMediatorBase CreateMediator();

		/// <summary>Creates the rules run when Next is pressed</summary>
		public abstract ValidationRuleBase[] CreateValidationRules();

		/// <summary>
		/// Creates the welcome and finish pages
		/// </summary>
		public virtual DefaultWizardPages CreateDefaultWizardPages()
		{
			DefaultWizardPages pages = new DefaultWizardPages();
			pages.Welcome = new WelcomeUI();
			pages.Finish = new FinishUI();
			return pages;
		}
	}
}
