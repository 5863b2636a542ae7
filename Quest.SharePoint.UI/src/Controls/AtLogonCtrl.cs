/*
 * A user control that serves the IScheduleCtrl contract for a run-at-logon schedule. It keeps no
 * settings, so every setter drops its value and the getters build fixed results.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Quest.PinaColada.Utils;

namespace Quest.SharePoint.UI.Controls
{
	public class AtLogonCtrl : System.Windows.Forms.UserControl, IScheduleCtrl
	{
		public event EventHandler ValueChanged;
		private System.ComponentModel.Container components = null;

		public AtLogonCtrl()
		{
		}

		private void InitializeComponent()
		{
            Name = Language.GetString("Scheduling.AtLogonCtrl");
		}

		#region IScheduleCtrl
		public string GroupBoxName { set {} }

		public ValueType Schedule
		{
			get 
			{ 
				// A new boxed Logon value is built on each read, so a value passed to the setter
				// never comes back.
				return new Logon();
			}
			set {}
		}

		public System.DateTime StartTime
		{
			// Reports the current clock time on each read, because the setter stores nothing.
			get { return System.DateTime.Now; }
			set {}
		}

		public string Banner
		{
			get { return Language.GetString("Scheduling.Run_at_logon"); }
		}
		#endregion IScheduleCtrl

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if( components != null )
					components.Dispose();
			base.Dispose( disposing );
		}
	}
}
