/*
 * Contract for a schedule editor whose schedule is a boxed ValueType and which raises
 * ValueChanged.
 */
using System;

namespace Quest.SharePoint.UI.Controls
{
	public interface IScheduleCtrl
	{
		string GroupBoxName {set;}
		ValueType Schedule {get;set;}
		DateTime StartTime {get;set;}
		string Banner {get;}

		event EventHandler ValueChanged;
	}
}
