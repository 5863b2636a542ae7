/*
 * Edits a daily schedule whose task runs every N days, as an IScheduleCtrl. Schedule reads the
 * spinner into a new Daily and loads a Daily back into it. ValueChanged is raised for user edits
 * only, because loads set m_IsInit around the change. Banner gives the localized text for the
 * current interval, and StartTime is kept as the caller sets it.
 */
using System;
using System.Windows.Forms;
using Quest.PinaColada.Utils;

namespace Quest.SharePoint.UI.Controls
{
	/// <summary>
	/// Edits a daily schedule: the task runs every N days.
	/// </summary>
	public class DailyCtrl : UserControl, IScheduleCtrl
	{
		private GroupBox m_grpDaily;
		private Label m_lblEvery;
		private NumericUpDownEx m_numUDEvery;
		private Label m_lblDays;
		private DateTime m_StartTime;
		private bool m_IsInit;

		public event EventHandler ValueChanged;

		public DailyCtrl()
		{
			m_grpDaily = new GroupBox();
			m_grpDaily.Dock = DockStyle.Fill;
			m_lblEvery = new Label();
			m_lblEvery.SetBounds(8, 24, 40, 20);
			m_lblEvery.Text = Language.GetString("Scheduling.Every");
			m_numUDEvery = new NumericUpDownEx();
			m_numUDEvery.SetBounds(52, 22, 64, 20);
			// The range 1 to 9999 keeps Daily's interval from ever being zero.
			m_numUDEvery.Minimum = 1;
			m_numUDEvery.Maximum = 9999;
			m_numUDEvery.Value = 1;
			m_lblDays = new Label();
			m_lblDays.SetBounds(122, 24, 80, 20);
			m_lblDays.Text = Language.GetString("Scheduling.day_s");
			m_grpDaily.Controls.AddRange(new Control[] { m_lblEvery, m_numUDEvery, m_lblDays });
			Controls.Add(m_grpDaily);
			Size = new System.Drawing.Size(360, 120);
			m_numUDEvery.ValueChanged += new EventHandler(m_numUDEvery_ValueChanged);
		}

		public string GroupBoxName
		{
			set
			{
				m_grpDaily.Text = value + Language.GetString("Scheduling._Daily");
			}
		}

		public ValueType Schedule
		{
			get
			{
				// The spinner's decimal value is cast to int for the Daily interval.
				return new Daily((int)m_numUDEvery.Value);
			}
			set
			{
				// Loading a value raises no ValueChanged.
				m_IsInit = true;
				// A value that is not a boxed Daily throws InvalidCastException, and an interval
				// outside 1 to 9999 is rejected by the spinner.
				m_numUDEvery.Value = ((Daily)value).Every;
				m_IsInit = false;
			}
		}

		public DateTime StartTime
		{
			get { return m_StartTime; }
			set { m_StartTime = value; }
		}

		public string Banner
		{
			get
			{
				// Example: with 3, the "every {0} days" text gets 3; with 1, the fixed every-day
				// text is used.
				if (m_numUDEvery.Value > 1)
				{
					return string.Format(Language.GetString("Scheduling._every_0_days"), m_numUDEvery.Value);
				}
				return Language.GetString("Scheduling._every_day");
			}
		}

		private void m_numUDEvery_ValueChanged(object sender, EventArgs e)
		{
			if (!m_IsInit && ValueChanged != null)
			{
				ValueChanged(this, e);
			}
		}
	}
}
