using System;
using System.Windows.Forms;

namespace Quest.SharePoint.UI.Controls
{
	/// <summary>
	/// A date and time picker that, like NumericUpDownEx, has no context menu of its own and is
	/// wholly disabled (its inner parts too) when it is disabled.
	/// </summary>
	public class DateTimePickerEx : DateTimePicker
	{
		FullCtrlDisabler m_ctrlDisabler;

		public DateTimePickerEx()
		{
			ContextMenu = new ContextMenu();
			m_ctrlDisabler = new FullCtrlDisabler(this);
		}
	}
}
