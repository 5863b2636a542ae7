using System;
using System.Windows.Forms;

namespace Quest.SharePoint.UI.Controls
{
	/// <summary>
	/// Keeps the inner parts of a composite control (the edit box and the spin buttons of an
	/// up-down control) enabled or disabled with the control itself.
	/// </summary>
	public class FullCtrlDisabler
	{
		private Control m_Control;

		public FullCtrlDisabler(Control ctrl)
		{
			m_Control = ctrl;
			m_Control.EnabledChanged += new EventHandler(Control_EnabledChanged);
		}

		private void Control_EnabledChanged(object sender, EventArgs e)
		{
			foreach (Control child in m_Control.Controls)
			{
				child.Enabled = m_Control.Enabled;
			}
		}
	}
}
