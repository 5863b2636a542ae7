namespace Quest.WizardProcess.WizardApplication.Windows.UI
{
	using System;
	using System.Drawing;
	using System.Net;
	using System.Runtime.InteropServices;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;
	using Quest.WizardProcess.Wizard.UI;

	/// <summary>
	/// The last page of a wizard: a picture at the left, a title, a text and the summary of what
	/// the wizard will do
	/// </summary>
	[ComVisible(false)]
	public class FinishUI : DataEditorBase
	{
		private PictureBox	m_Picture;
		private Label		m_Title;
		private Label		m_TopText;
		private System.Windows.Forms.TextBox m_SummaryBox;
		private string		m_Summary;
		private bool		m_AdvancedLinkShow;
		private bool		m_SelectSummary;

		/// <summary>
		/// Creates the page
		/// </summary>
		public FinishUI()
		{
			m_Picture = WelcomeUI.NewPicture(this);
			m_Title = WelcomeUI.NewTitle();
			m_TopText = new Label();
			m_TopText.Dock = DockStyle.Top;
			m_TopText.Height = 40;
			m_SummaryBox = new System.Windows.Forms.TextBox();
			m_SummaryBox.Dock = DockStyle.Fill;
			m_SummaryBox.Multiline = true;
			m_SummaryBox.ReadOnly = true;
			m_SummaryBox.ScrollBars = ScrollBars.Vertical;
			Panel text = NewTextPanel();
			text.Controls.Add(m_TopText);
			text.Controls.Add(m_SummaryBox);
			m_TopText.BringToFront();
			m_SummaryBox.BringToFront();
		}

		private Panel NewTextPanel()
		{
			return WelcomeUI.NewTextPanel(this, m_Title);
		}

		/// <summary>The title</summary>
		public string Title
		{
			get { return m_Title.Text; }
			set { m_Title.Text = value; }
		}

		/// <summary>The text above the summary</summary>
		public string TopText
		{
			get { return m_TopText.Text; }
			set { m_TopText.Text = value; }
		}

		/// <summary>The picture at the left</summary>
		public Image LeftBackground
		{
			get { return m_Picture.Image; }
			set { m_Picture.Image = value; }
		}

		/// <summary>
		/// The summary, as HTML; the page shows its text
		/// </summary>
		public string Summary
		{
			get { return m_Summary; }
			set
			{
				m_Summary = value;
				string text = value == null ? string.Empty : Regex.Replace(value, @"<br\s*/?>|</(p|div|li|tr|h\d)>", Environment.NewLine, RegexOptions.IgnoreCase);
				m_SummaryBox.Text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", string.Empty)).Trim();
			}
		}

		/// <summary>
		/// Whether the link to advanced settings shows; this framework has no advanced settings page
		/// </summary>
		public bool AdvancedLinkShow
		{
			get { return m_AdvancedLinkShow; }
			set { m_AdvancedLinkShow = value; }
		}

		/// <summary>
		/// Whether the summary text is selected when the page is shown
		/// </summary>
		public bool SelectSummary
		{
			get { return m_SelectSummary; }
			set { m_SelectSummary = value; }
		}

		/// <summary>The page draws the whole frame: it has no banner</summary>
		public override OwnerDrawMode OwnerDrawMode
		{
			get { return OwnerDrawMode.FullWindow; }
		}

		/// <summary>
		/// Focuses the summary, selecting its text if asked
		/// </summary>
		public override void SetFocus()
		{
			base.SetFocus();
			if (m_SelectSummary)
			{
				m_SummaryBox.Focus();
				m_SummaryBox.SelectAll();
			}
		}
	}
}
