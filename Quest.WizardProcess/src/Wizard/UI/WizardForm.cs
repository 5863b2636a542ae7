namespace Quest.WizardProcess.Wizard.UI
{
	using System;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using Quest.WizardProcess.Wizard;
	using DataEditorBase = Quest.WizardProcess.WizardApplication.Windows.UI.DataEditorBase;
	using ValidationMessage = Quest.WizardProcess.WizardApplication.Windows.UI.ValidationMessage;

	/// <summary>
	/// The wizard frame: a banner with the page's caption and text, the page area, a message line,
	/// and the Help, Back, Next (Finish on the last page) and Cancel buttons.
	/// </summary>
	/// <remarks>
	/// The IWizardForm members may be called from worker threads: they are handed to the UI thread.
	/// Next, Back, Finish and Cancel do what the buttons do, so a caller can drive the wizard.
	/// </remarks>
	[ComVisible(false)]
	public class WizardForm : Form, IWizardForm
	{
		private delegate void StepHandler(int index);
		private delegate void ButtonHandler(WizardButtonType button, bool enabled);
		private delegate void LockHandler(bool locked);

		private DataEditorBase[]	m_Pages;
		private bool[]				m_FirstSelected;
		private int					m_Current = -1;
		private bool				m_Locked;
		private bool				m_Jumping;
		private bool				m_BackEnabled;
		private bool				m_NextEnabled;
		private bool				m_CancelEnabled;
		private bool				m_HelpEnabled;
		private string				m_WizardName;
		private HelpInfo			m_WizardHelp;
		private ValidationMessage	m_Message;

		private Panel		m_Banner;
		private Label		m_BannerLine;
		private Label		m_BannerCaption;
		private Label		m_BannerText;
		private PictureBox	m_BannerIcon;
		private Panel		m_PageArea;
		private Panel		m_MessagePanel;
		private Label		m_MessageCaption;
		private Label		m_MessageText;
		private Button		m_BtnHelp;
		private Button		m_BtnBack;
		private Button		m_BtnNext;
		private Button		m_BtnCancel;

		/// <summary>
		/// Raised when the user presses Finish; Cancel keeps the wizard open
		/// </summary>
		public event WizardControlEventHandler Finishing;

		/// <summary>
		/// Creates the frame and puts the pages in it
		/// </summary>
		/// <param name="wizardName">The title of the frame</param>
		/// <param name="pages">The pages: Welcome, the wizard's pages, Finish</param>
		/// <param name="bannerPanel">The banner background, or null</param>
		/// <param name="wizardHelp">The help of pages that have none, or null</param>
		public WizardForm(string wizardName, DataEditorBase[] pages, Image bannerPanel, HelpInfo wizardHelp)
		{
			m_WizardName = wizardName;
			m_Pages = pages;
			m_FirstSelected = new bool[pages.Length];
			m_WizardHelp = wizardHelp;

			this.Text = wizardName;
			this.ClientSize = new Size(497, 400);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;

			m_PageArea = new Panel();
			m_PageArea.Dock = DockStyle.Fill;

			m_MessageCaption = new Label();
			m_MessageCaption.Dock = DockStyle.Top;
			m_MessageCaption.Height = 16;
			m_MessageCaption.Font = new Font(this.Font, FontStyle.Bold);
			m_MessageText = new Label();
			m_MessageText.Dock = DockStyle.Fill;
			m_MessagePanel = new Panel();
			m_MessagePanel.Dock = DockStyle.Bottom;
			m_MessagePanel.Height = 48;
			m_MessagePanel.Padding = new Padding(12, 4, 12, 4);
			m_MessagePanel.BackColor = SystemColors.Info;
			m_MessagePanel.ForeColor = SystemColors.InfoText;
			m_MessagePanel.Visible = false;
			m_MessagePanel.Controls.Add(m_MessageText);
			m_MessagePanel.Controls.Add(m_MessageCaption);

			Panel buttons = new Panel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 46;
			Label line = new Label();
			line.BorderStyle = BorderStyle.Fixed3D;
			line.Dock = DockStyle.Top;
			line.Height = 2;
			m_BtnHelp = NewButton(buttons, "Help", 8, new EventHandler(OnHelpClick));
			m_BtnBack = NewButton(buttons, "< Back", 246, new EventHandler(OnBackClick));
			m_BtnNext = NewButton(buttons, "Next >", 321, new EventHandler(OnNextClick));
			m_BtnCancel = NewButton(buttons, "Cancel", 410, new EventHandler(OnCancelClick));
			buttons.Controls.Add(line);
			this.CancelButton = m_BtnCancel;

			m_BannerCaption = new Label();
			m_BannerCaption.Font = new Font(this.Font, FontStyle.Bold);
			m_BannerCaption.BackColor = Color.Transparent;
			m_BannerCaption.SetBounds(16, 8, 400, 16);
			m_BannerText = new Label();
			m_BannerText.BackColor = Color.Transparent;
			m_BannerText.SetBounds(32, 26, 384, 30);
			m_BannerIcon = new PictureBox();
			m_BannerIcon.SizeMode = PictureBoxSizeMode.CenterImage;
			m_BannerIcon.BackColor = Color.Transparent;
			m_BannerIcon.SetBounds(437, 4, 52, 52);
			m_Banner = new Panel();
			m_Banner.Dock = DockStyle.Top;
			m_Banner.Height = 60;
			m_Banner.BackColor = SystemColors.Window;
			m_Banner.BackgroundImage = bannerPanel;
			m_Banner.Controls.AddRange(new Control[] { m_BannerCaption, m_BannerText, m_BannerIcon });
			m_BannerLine = new Label();
			m_BannerLine.BorderStyle = BorderStyle.Fixed3D;
			m_BannerLine.Dock = DockStyle.Top;
			m_BannerLine.Height = 2;

			// Docking lays out the last added first: banner on top, buttons at the bottom.
			this.Controls.Add(m_PageArea);
			this.Controls.Add(m_MessagePanel);
			this.Controls.Add(buttons);
			this.Controls.Add(m_BannerLine);
			this.Controls.Add(m_Banner);

			for (int i = 0; i < pages.Length; i++)
			{
				pages[i].Visible = false;
				pages[i].Dock = DockStyle.Fill;
				pages[i].WizardForm = this;
				m_PageArea.Controls.Add(pages[i]);
			}
		}

		#region State a caller can read
		/// <summary>
		/// The pages: Welcome, the wizard's pages, Finish
		/// </summary>
		public DataEditorBase[] Pages
		{
			get { return m_Pages; }
		}

		/// <summary>
		/// The index of the page shown, -1 before the first is shown
		/// </summary>
		public int SelectedIndex
		{
			get { return m_Current; }
		}

		/// <summary>
		/// True while the page is locked
		/// </summary>
		public bool Locked
		{
			get { return m_Locked; }
		}

		/// <summary>
		/// The validation message shown on the page, or null
		/// </summary>
		public ValidationMessage Message
		{
			get { return m_Message; }
		}

		/// <summary>
		/// Gets whether the user can press a button
		/// </summary>
		/// <param name="button">The button</param>
		/// <returns>True if it is enabled and not locked</returns>
		public bool IsButtonEnabled(WizardButtonType button)
		{
			switch (button)
			{
				case WizardButtonType.Back:		return m_BtnBack.Enabled;
				case WizardButtonType.Cancel:	return m_BtnCancel.Enabled;
				case WizardButtonType.Help:		return m_BtnHelp.Visible && m_BtnHelp.Enabled;
				default:						return m_BtnNext.Enabled;
			}
		}

		/// <summary>
		/// True while a page jump raises the move event of the page it leaves
		/// </summary>
		internal bool Jumping
		{
			get { return m_Jumping; }
		}
		#endregion

		#region IWizardForm
		/// <summary>
		/// Jumps to a page, raising the move event of the page that is left but not validating it
		/// </summary>
		/// <param name="index">The index of the page</param>
		public void SelectStep(int index)
		{
			if (Marshalled(new StepHandler(SelectStep), index))
			{
				return;
			}
			if (index < 0 || index >= m_Pages.Length || index == m_Current)
			{
				return;
			}
			WizardDirection direction = index > m_Current ? WizardDirection.Forward : WizardDirection.Backward;
			if (m_Current >= 0)
			{
				// The page is left without the user's Next: its rules are not run.
				WizardControlEventArgs e = new WizardControlEventArgs(direction);
				m_Jumping = true;
				try
				{
					m_Pages[m_Current].OnDeselecting(e);
				}
				finally
				{
					m_Jumping = false;
				}
				if (e.Cancel)
				{
					return;
				}
				m_Pages[m_Current].OnDeselected(e);
			}
			ShowPage(index, direction);
		}

		/// <summary>
		/// Enables or disables a button until the next page is shown
		/// </summary>
		/// <param name="button">The button; Next and Finish are the same button</param>
		/// <param name="enabled">True to enable it</param>
		public void SetButtonEnabled(WizardButtonType button, bool enabled)
		{
			if (Marshalled(new ButtonHandler(SetButtonEnabled), button, enabled))
			{
				return;
			}
			switch (button)
			{
				case WizardButtonType.Back:		m_BackEnabled = enabled; break;
				case WizardButtonType.Cancel:	m_CancelEnabled = enabled; break;
				case WizardButtonType.Help:		m_HelpEnabled = enabled; break;
				default:						m_NextEnabled = enabled; break;
			}
			ApplyButtons();
		}

		/// <summary>
		/// Stops the user from leaving the page (Back, Next and Finish) until unlocked
		/// </summary>
		public void LockSelectedControl()
		{
			SetLocked(true);
		}

		/// <summary>
		/// Lets the user leave the page again
		/// </summary>
		public void UnlockSelectedControl()
		{
			SetLocked(false);
		}
		#endregion

		#region The buttons
		/// <summary>
		/// Presses Next: the page's move event (which runs its rules) may keep the page; on the last page this is Finish
		/// </summary>
		public void Next()
		{
			int index = m_Current;
			if (index < 0 || m_Locked || !m_NextEnabled)
			{
				return;
			}
			ClearMessage();
			DataEditorBase page = m_Pages[index];
			if (index == m_Pages.Length - 1)
			{
				WizardControlEventArgs f = new WizardControlEventArgs(WizardDirection.Finishing);
				if (Finishing != null)
				{
					Finishing(this, f);
				}
				if (!f.Cancel && page.IsValid(ValidationMode.Finish))
				{
					Close(DialogResult.OK);
				}
				return;
			}
			WizardControlEventArgs e = new WizardControlEventArgs(WizardDirection.Forward);
			page.OnDeselecting(e);
			if (e.Cancel || !page.IsValid(ValidationMode.Deselect))
			{
				return;
			}
			page.OnDeselected(e);
			ShowPage(index + 1, WizardDirection.Forward);
		}

		/// <summary>
		/// Presses Finish (Next on the last page)
		/// </summary>
		public void Finish()
		{
			if (m_Current == m_Pages.Length - 1)
			{
				Next();
			}
		}

		/// <summary>
		/// Presses Back
		/// </summary>
		public void Back()
		{
			int index = m_Current;
			if (index <= 0 || m_Locked || !m_BackEnabled)
			{
				return;
			}
			ClearMessage();
			WizardControlEventArgs e = new WizardControlEventArgs(WizardDirection.Backward);
			m_Pages[index].OnDeselecting(e);
			if (e.Cancel)
			{
				return;
			}
			m_Pages[index].OnDeselected(e);
			ShowPage(index - 1, WizardDirection.Backward);
		}

		/// <summary>
		/// Presses Cancel
		/// </summary>
		public void Cancel()
		{
			if (m_CancelEnabled)
			{
				Close(DialogResult.Cancel);
			}
		}
		#endregion

		/// <summary>
		/// Shows a validation message under the page until the page is left or Next is pressed again
		/// </summary>
		/// <param name="message">The message</param>
		internal void ShowMessage(ValidationMessage message)
		{
			m_Message = message;
			m_MessageCaption.Text = message.Caption;
			m_MessageText.Text = message.Message;
			m_MessagePanel.Visible = true;
		}

		/// <summary>
		/// Shows the first page
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (m_Current < 0 && m_Pages.Length > 0)
			{
				ShowPage(0, WizardDirection.Forward);
			}
		}

		/// <summary>
		/// Selects page k: its first-select (once), selecting, focus (Enter) and selected calls.
		/// A page may jump on from its selected event; one that cancels it gives the page before back.
		/// </summary>
		private void ShowPage(int k, WizardDirection direction)
		{
			int prev = m_Current;
			DataEditorBase page = m_Pages[k];
			m_Current = k;
			ClearMessage();
			ResetButtons();
			if (!m_FirstSelected[k])
			{
				m_FirstSelected[k] = true;
				page.OnFirstSelect();
			}
			WizardControlEventArgs e = new WizardControlEventArgs(direction);
			page.OnSelecting(e);
			if (e.Cancel)
			{
				Restore(prev);
				return;
			}
			Display(page);
			page.SetFocus();
			page.OnSelected(e);
			if (m_Current == k && e.Cancel)
			{
				Restore(prev);
			}
		}

		private void Restore(int prev)
		{
			m_Current = prev;
			if (prev >= 0)
			{
				Display(m_Pages[prev]);
				ResetButtons();
			}
		}

		private void Display(DataEditorBase page)
		{
			m_Banner.Visible = page.HasBanner;
			m_BannerLine.Visible = page.HasBanner;
			m_BannerCaption.Text = page.BannerCaption;
			m_BannerText.Text = page.BannerText;
			m_BannerIcon.Image = page.TopBanner;
			this.Text = (page.Caption == null || page.Caption.Length == 0) ? m_WizardName : page.Caption;
			page.Visible = true;
			foreach (DataEditorBase other in m_Pages)
			{
				if (other != page)
				{
					other.Visible = false;
				}
			}
		}

		private void ResetButtons()
		{
			bool last = m_Current == m_Pages.Length - 1;
			m_BackEnabled = m_Current > 0;
			m_NextEnabled = true;
			m_CancelEnabled = true;
			m_HelpEnabled = true;
			m_BtnNext.Text = last ? "Finish" : "Next >";
			m_BtnHelp.Visible = CurrentHelp() != null;
			ApplyButtons();
		}

		private void ApplyButtons()
		{
			m_BtnBack.Enabled = m_BackEnabled && !m_Locked;
			m_BtnNext.Enabled = m_NextEnabled && !m_Locked;
			m_BtnCancel.Enabled = m_CancelEnabled;
			m_BtnHelp.Enabled = m_HelpEnabled;
		}

		private void SetLocked(bool locked)
		{
			if (Marshalled(new LockHandler(SetLocked), locked))
			{
				return;
			}
			m_Locked = locked;
			ApplyButtons();
		}

		private void ClearMessage()
		{
			m_Message = null;
			m_MessagePanel.Visible = false;
		}

		private HelpInfo CurrentHelp()
		{
			DataEditorBase page = m_Pages[m_Current];
			if (page.HelpInfo != null || m_WizardHelp == null)
			{
				return page.HelpInfo;
			}
			if (page.HelpPageName != null && page.HelpPageName.Length > 0)
			{
				return new HelpInfo(m_WizardHelp.HelpFile, null, page.HelpPageName);
			}
			return m_WizardHelp;
		}

		private void Close(DialogResult result)
		{
			this.DialogResult = result;
			if (!this.Modal)
			{
				Close();
			}
		}

		/// <summary>
		/// Hands a call from another thread to the UI thread
		/// </summary>
		/// <returns>True if the call was handed on</returns>
		private bool Marshalled(Delegate method, params object[] args)
		{
			if (!InvokeRequired)
			{
				return false;
			}
			if (!IsDisposed)
			{
				BeginInvoke(method, args);
			}
			return true;
		}

		private Button NewButton(Panel panel, string text, int left, EventHandler click)
		{
			Button button = new Button();
			button.Text = text;
			button.SetBounds(left, 12, 75, 23);
			button.Click += click;
			panel.Controls.Add(button);
			return button;
		}

		private void OnHelpClick(object sender, EventArgs e)
		{
			HelpInfo help = CurrentHelp();
			if (help != null)
			{
				help.Show(this);
			}
		}

		private void OnBackClick(object sender, EventArgs e)
		{
			Back();
		}

		private void OnNextClick(object sender, EventArgs e)
		{
			Next();
		}

		private void OnCancelClick(object sender, EventArgs e)
		{
			Cancel();
		}
	}
}
