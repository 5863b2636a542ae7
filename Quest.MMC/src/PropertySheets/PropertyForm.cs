using System.Windows.Forms;

namespace Quest.MMC.PropertySheets
{
	/// <summary>
	/// A node's property sheet, shown as the snap-in's own modal dialog: each page is a tab of
	/// PropertySheet.
	/// </summary>
	public class PropertyForm : Form
	{
		private InternalTabControl m_propertySheet = new InternalTabControl();

		public PropertyForm()
		{
			m_propertySheet.Dock = DockStyle.Fill;
			Controls.Add(m_propertySheet);
		}

		public TabControl PropertySheet
		{
			get { return m_propertySheet; }
		}

		public DialogResult ShowModal()
		{
			return ShowDialog();
		}
	}
}
