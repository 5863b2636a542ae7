namespace Quest.WizardProcess.WizardApplication.Windows.UI
{
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using Quest.WizardProcess.Wizard.UI;

	/// <summary>
	/// The first page of a wizard: a picture at the left, a title and a description
	/// </summary>
	[ComVisible(false)]
	public class WelcomeUI : DataEditorBase
	{
		private PictureBox	m_Picture;
		private Label		m_Title;
		private Label		m_Description;

		/// <summary>
		/// Creates the page
		/// </summary>
		public WelcomeUI()
		{
			m_Picture = NewPicture(this);
			m_Title = NewTitle();
			m_Description = new Label();
			m_Description.Dock = DockStyle.Fill;
			Panel text = NewTextPanel(this, m_Title);
			text.Controls.Add(m_Description);
			m_Description.BringToFront();
		}

		/// <summary>The title</summary>
		public string Title
		{
			get { return m_Title.Text; }
			set { m_Title.Text = value; }
		}

		/// <summary>The description</summary>
		public string Description
		{
			get { return m_Description.Text; }
			set { m_Description.Text = value; }
		}

		/// <summary>The picture at the left</summary>
		public Image LeftBackground
		{
			get { return m_Picture.Image; }
			set { m_Picture.Image = value; }
		}

		/// <summary>The page draws the whole frame: it has no banner</summary>
		public override OwnerDrawMode OwnerDrawMode
		{
			get { return OwnerDrawMode.FullWindow; }
		}

		/// <summary>
		/// Adds the picture at the left of a full-window page
		/// </summary>
		internal static PictureBox NewPicture(Control page)
		{
			PictureBox picture = new PictureBox();
			picture.Dock = DockStyle.Left;
			picture.Width = 164;
			picture.SizeMode = PictureBoxSizeMode.StretchImage;
			page.Controls.Add(picture);
			return picture;
		}

		/// <summary>
		/// Creates the large title of a full-window page
		/// </summary>
		internal static Label NewTitle()
		{
			Label title = new Label();
			title.Dock = DockStyle.Top;
			title.Height = 48;
			title.Font = new Font(Control.DefaultFont.FontFamily, 12F, FontStyle.Bold);
			return title;
		}

		/// <summary>
		/// Adds the text area, with its title, beside the picture of a full-window page
		/// </summary>
		internal static Panel NewTextPanel(Control page, Label title)
		{
			Panel text = new Panel();
			text.Dock = DockStyle.Fill;
			text.Padding = new Padding(12);
			text.BackColor = SystemColors.Window;
			text.Controls.Add(title);
			page.Controls.Add(text);
			text.BringToFront();
			return text;
		}
	}
}
