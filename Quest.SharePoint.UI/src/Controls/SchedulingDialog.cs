/*
 * Wraps a RecurrenceScheduler in a fixed dialog, with OK and Cancel buttons laid out under it.
 * Every property forwards to the scheduler and nothing is cached in the dialog. The caller sets
 * the schedules and flags, shows the dialog, then reads Schedules or SchedulesStrings from the
 * same editor. Enter goes through the OK handler and its validity check, while Escape or Cancel
 * close with a Cancel result and no check.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Quest.PinaColada.Utils;

namespace Quest.SharePoint.UI.Controls
{
	/// <summary>
	/// The scheduling dialog: a RecurrenceScheduler with OK and Cancel. OK closes the dialog only
	/// when the schedule shown is valid; the schedules are read from the dialog afterwards.
	/// </summary>
	public class SchedulingDialog : Form, ISchedulingDialog
	{
		private RecurrenceScheduler m_Scheduler;
		private Button m_btnOK;
		private Button m_btnCancel;

		public SchedulingDialog()
		{
			m_Scheduler = new RecurrenceScheduler();
			m_Scheduler.Location = new Point(0, 0);
			m_btnOK = new Button();
			m_btnOK.Text = Language.GetString("BTN_OK");
			m_btnOK.Click += new EventHandler(m_btnOK_Click);
			m_btnCancel = new Button();
			m_btnCancel.Text = Language.GetString("BTN_CANCEL");
			// Setting the button's DialogResult makes a click close the modal dialog with Cancel,
			// with no handler needed.
			m_btnCancel.DialogResult = DialogResult.Cancel;
			int top = m_Scheduler.Height + 8;
			// Cancel ends 8 pixels from the right edge (Width - 83 + 75). OK ends at Width - 89,
			// which leaves 6 pixels between the two buttons.
			m_btnCancel.SetBounds(m_Scheduler.Width - 83, top, 75, 23);
			m_btnOK.SetBounds(m_Scheduler.Width - 164, top, 75, 23);
			Controls.AddRange(new Control[] { m_Scheduler, m_btnOK, m_btnCancel });
			AcceptButton = m_btnOK;
			CancelButton = m_btnCancel;
			// The height leaves room for the 23-pixel buttons plus an 8-pixel bottom margin.
			ClientSize = new Size(m_Scheduler.Width, top + 31);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = Language.GetString("Scheduling.Task_Scheduler");
		}

		/// <summary>
		/// The editor the dialog holds
		/// </summary>
		public RecurrenceScheduler Scheduler
		{
			get { return m_Scheduler; }
		}

		public ICollection Schedules
		{
			// Reading returns whatever the scheduler returns, and writing replaces the scheduler's
			// schedules.
			get { return m_Scheduler.Schedules; }
			set { m_Scheduler.Schedules = value; }
		}

		public ICollection SchedulesStrings
		{
			get { return m_Scheduler.SchedulesStrings; }
		}

		public string TaskName
		{
			get { return m_Scheduler.TaskName; }
			set { m_Scheduler.TaskName = value; }
		}

		public bool IsValid
		{
			get { return m_Scheduler.IsValid; }
		}

		public bool IsAdvanced
		{
			get { return m_Scheduler.IsAdvanced; }
			set { m_Scheduler.IsAdvanced = value; }
		}

		public bool IsMultiplyVisible
		{
			get { return m_Scheduler.IsMultiplyVisible; }
			set { m_Scheduler.IsMultiplyVisible = value; }
		}

		public bool IsMultiply
		{
			get { return m_Scheduler.IsMultiply; }
			set { m_Scheduler.IsMultiply = value; }
		}

		public bool IsUseWhenLogon
		{
			get { return m_Scheduler.IsUseWhenLogon; }
			set { m_Scheduler.IsUseWhenLogon = value; }
		}

		public bool IsUseWhenStartup
		{
			get { return m_Scheduler.IsUseWhenStartup; }
			set { m_Scheduler.IsUseWhenStartup = value; }
		}

		public bool IsUseWhenIdle
		{
			get { return m_Scheduler.IsUseWhenIdle; }
			set { m_Scheduler.IsUseWhenIdle = value; }
		}

		public bool IsTaskNotScheduled
		{
			get { return m_Scheduler.IsTaskNotScheduled; }
		}

		private void m_btnOK_Click(object sender, EventArgs e)
		{
			// An invalid schedule has been reported by IsValid; the dialog stays open.
			if (m_Scheduler.IsValid)
			{
				// Setting DialogResult on a modal form closes it.
				DialogResult = DialogResult.OK;
			}
		}
	}
}
