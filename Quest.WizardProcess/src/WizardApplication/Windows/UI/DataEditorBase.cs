namespace Quest.WizardProcess.WizardApplication.Windows.UI
{
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using Quest.WizardProcess.Wizard;
	using Quest.WizardProcess.Wizard.UI;

	/// <summary>
	/// A wizard page: a user control with a banner caption and text, help, and the page events
	/// the wizard frame raises in order (first select, selecting, selected, deselecting, deselected).
	/// </summary>
	[ComVisible(false)]
	public class DataEditorBase : UserControl, IWizardControl
	{
		private string		m_StepName;
		private int			m_Index;
		private string		m_BannerCaption;
		private string		m_Caption;
		private string		m_BannerText;
		private Image		m_TopBanner;
		private string		m_HelpPageName;
		private HelpInfo	m_HelpInfo;
		private IWizardForm	m_WizardForm;

		/// <summary>
		/// Set by a page whose data the user changed
		/// </summary>
		protected bool m_Changed;

		/// <summary>
		/// Creates the page
		/// </summary>
		public DataEditorBase()
		{
		}

		#region Properties
		/// <summary>The step name used for data binding</summary>
		public string StepName
		{
			get { return m_StepName; }
			set { m_StepName = value; }
		}

		/// <summary>The index of the page in the wizard</summary>
		public int Index
		{
			get { return m_Index; }
			set { m_Index = value; }
		}

		/// <summary>The caption of the banner</summary>
		public string BannerCaption
		{
			get { return m_BannerCaption; }
			set { m_BannerCaption = value; }
		}

		/// <summary>The title of the wizard frame on this page; the wizard's name when empty</summary>
		public string Caption
		{
			get { return m_Caption; }
			set { m_Caption = value; }
		}

		/// <summary>The text of the banner</summary>
		public string BannerText
		{
			get { return m_BannerText; }
			set { m_BannerText = value; }
		}

		/// <summary>The icon of the banner</summary>
		public Image TopBanner
		{
			get { return m_TopBanner; }
			set { m_TopBanner = value; }
		}

		/// <summary>Whether the user changed the page</summary>
		public bool Changed
		{
			get { return m_Changed; }
		}

		/// <summary>The topic of this page in the wizard's help file</summary>
		public string HelpPageName
		{
			get { return m_HelpPageName; }
			set { m_HelpPageName = value; }
		}

		/// <summary>The help the Help button shows on this page</summary>
		public HelpInfo HelpInfo
		{
			get { return m_HelpInfo; }
			set { m_HelpInfo = value; }
		}

		/// <summary>The wizard frame the page is in</summary>
		public IWizardForm WizardForm
		{
			get { return m_WizardForm; }
			set { m_WizardForm = value; }
		}

		/// <summary>What the page draws: the page area under the banner</summary>
		public virtual OwnerDrawMode OwnerDrawMode
		{
			get { return OwnerDrawMode.ControlArea; }
		}

		/// <summary>Whether the page draws the whole frame</summary>
		public bool OwnerDraw
		{
			get { return OwnerDrawMode == OwnerDrawMode.FullWindow; }
		}

		/// <summary>Whether the frame shows the banner above the page</summary>
		public bool HasBanner
		{
			get { return !OwnerDraw; }
		}
		#endregion

		#region Validation
		/// <summary>
		/// Raises ValidateControl
		/// </summary>
		/// <returns>False if a handler found the page invalid</returns>
		public bool IsValid()
		{
			return IsValid(ValidationMode.NotDefined);
		}

		/// <summary>
		/// Raises ValidateControl for a move
		/// </summary>
		/// <param name="validationMode">Deselect for Next, Finish for Finish</param>
		/// <returns>False if a handler found the page invalid</returns>
		public bool IsValid(ValidationMode validationMode)
		{
			WizardDirection direction = validationMode == ValidationMode.Deselect ? WizardDirection.Forward
				: validationMode == ValidationMode.Finish ? WizardDirection.Finish : WizardDirection.NotDefined;
			WizardControlEventArgs e = new WizardControlEventArgs(direction);
			if (ValidateControl != null)
			{
				ValidateControl(this, e);
			}
			return e.IsValid;
		}
		#endregion

		#region Events
		/// <summary>Raised before the page is selected the first time</summary>
		public event WizardControlEventHandler FirstSelect;

		/// <summary>Raised before the page is shown</summary>
		public event WizardControlEventHandler Selecting;

		/// <summary>Raised when the page has been shown</summary>
		public event WizardControlEventHandler Selected;

		/// <summary>Raised when the page is checked for validity</summary>
		public event WizardControlEventHandler ValidateControl;

		/// <summary>Raised when the page changes its state</summary>
		public event WizardControlEventHandler StateChanged;

		/// <summary>Raised when the page changed, for the wizard's state</summary>
		public event WizardControlEventHandler StateChangedInternal;

		/// <summary>Raised when the page is about to be left</summary>
		public event WizardControlEventHandler Deselecting;

		/// <summary>Raised when the page has been left</summary>
		public event WizardControlEventHandler Deselected;

		/// <summary>Called before the page is selected the first time</summary>
		public virtual void OnFirstSelect()
		{
			if (FirstSelect != null)
			{
				FirstSelect(this, new WizardControlEventArgs(WizardDirection.NotDefined));
			}
		}

		/// <summary>Called before the page is shown; Cancel keeps the page before</summary>
		public virtual void OnSelecting(WizardControlEventArgs e)
		{
			if (Selecting != null)
			{
				Selecting(this, e);
			}
		}

		/// <summary>Called when the page has been shown</summary>
		public virtual void OnSelected(WizardControlEventArgs e)
		{
			if (Selected != null)
			{
				Selected(this, e);
			}
		}

		/// <summary>Called when the page is about to be left; Cancel keeps it</summary>
		public virtual void OnDeselecting(WizardControlEventArgs e)
		{
			if (Deselecting != null)
			{
				Deselecting(this, e);
			}
		}

		/// <summary>Called when the page has been left</summary>
		public virtual void OnDeselected(WizardControlEventArgs e)
		{
			if (Deselected != null)
			{
				Deselected(this, e);
			}
		}
		#endregion

		/// <summary>
		/// Gives the page the focus, which raises its Enter event
		/// </summary>
		public virtual void SetFocus()
		{
			Form form = FindForm();
			if (form != null)
			{
				form.ActiveControl = this;
			}
		}
	}
}
