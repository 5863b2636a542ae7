/*
 * A user control that mirrors the logon control for a run-at-startup schedule. It holds no
 * settings, so the group box name, schedule and start time setters discard their values, and the
 * getters return a new boxed SystemStartup value or the localized banner.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Quest.SharePoint.UI.Controls
{
	public class AtSystemStartup : System.Windows.Forms.UserControl, IScheduleCtrl
	{
		public event EventHandler ValueChanged;
		private System.ComponentModel.Container components = null;

		public AtSystemStartup()
		{
		}

        #region IScheduleCtrl
        public string GroupBoxName { set { } }

        public ValueType Schedule
        {
            get
            {
                return new SystemStartup();
            }
            set { }
        }

        public System.DateTime StartTime
        {
            // Read from the clock each time, so two reads can differ and a value set earlier never
            // sticks.
            get { return System.DateTime.Now; }
            set { }
        }

        public string Banner
        {
            get { return Quest.PinaColada.Utils.Language.GetString("Scheduling.Run_at_startup"); }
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
