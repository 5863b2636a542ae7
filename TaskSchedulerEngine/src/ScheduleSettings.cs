using System;
using TaskSchedulerEngine.Internal;

namespace TaskSchedulerEngine
{
	using ScheduleType = TaskSchedule.ScheduleType;
	using ScheduleFlags = TaskSchedule.ScheduleFlags;

	/// <summary>
	/// Scheduling settings.
	/// </summary>
	public class ScheduleSettings
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		internal ScheduleSettings() 
		{
			// A new instance starts dirty so that a freshly created schedule is written on the
			// next save. Load clears the flag after reading from the trigger.
			m_bDirty = true;
		}

		/// <summary>
		/// Schedule Type
		/// </summary>
		public ScheduleType Type 
		{
			get { return m_type; }
			set 
			{
				// Setters mark the schedule dirty only when the value really changes, so assigning
				// the current value again does not force a rewrite.
				if( !value.Equals(m_type) )
				{
					IsDirty = true;
					m_type = value; 
				}
			}
		}

		/// <summary>
		/// Schedule description.
		/// </summary>
		public string ScheduleString
		{
			get { return m_sScheduleString; }
		}

		/// <summary>
		/// Schedule start date.
		/// </summary>
		public DateTime BeginDate
		{
			get { return m_BeginDate; }
			set 
			{
				if( !value.Equals(m_BeginDate) )
				{
					IsDirty = true;
					m_BeginDate = value; 
				}
			}
		}

		/// <summary>
		/// Schedule end date.
		/// </summary>
		public DateTime EndDate
		{
			get { return m_EndDate; }
			set 
			{
				if( !value.Equals(m_EndDate) )
				{
					IsDirty = true;
					m_EndDate = value; 
				}
			}
		}

		/// <summary>
		/// Duration of the schedule, in minutes.
		/// </summary>
		public uint MinutesDuration
		{
			get { return m_nMinutesDuration; }
			set 
			{
				if( !value.Equals(m_nMinutesDuration) )
				{
					IsDirty = true;
					m_nMinutesDuration = value; 
				}
			}
		}

		/// <summary>
		/// Interval between runs, in minutes.
		/// </summary>
		public uint MinutesInterval
		{
			get { return m_nMinutesInterval; }
			set 
			{
				if( !value.Equals(m_nMinutesInterval) )
				{
					IsDirty = true;
					m_nMinutesInterval = value; 
				}
			}
		}

		/// <summary>
		/// Scheduling flags.
		/// </summary>
		public ScheduleFlags Flags
		{
			get { return m_rgFlags; }
			set 
			{
				if( !value.Equals(m_rgFlags) )
				{
					IsDirty = true;
					m_rgFlags = value; 
				}
			}
		}

		/// <summary>
		/// Schedules starting hour.
		/// </summary>
		public ushort StartHour
		{
			get { return m_nStartHour; }
			set 
			{
				if( !value.Equals(m_nStartHour) )
				{
					IsDirty = true;
					m_nStartHour = value; 
				}
			}
		}

		/// <summary>
		/// Schedules starting minutes.
		/// </summary>
		public ushort StartMinute
		{
			get { return m_nStartMinute; }
			set 
			{
				if( !value.Equals(m_nStartMinute) )
				{
					IsDirty = true;
					m_nStartMinute = value; 
				}
			}
		}

		/// <summary>
		/// Schedule user defined data, should be a TaskSchedule object with any of its inner structures.
		/// </summary>
		public object ScheduleUnion
		{
			get { return m_ScheduleUnion; }
			// This setter does not touch IsDirty, so changing only this value does not by itself
			// cause a save. Its runtime type must match Type, because saving casts it to Daily,
			// Weekly, MonthlyDate or MonthlyDOW.
			set { m_ScheduleUnion = value; }
		}
		
		/// <summary>
		/// Set only from the trigger text on load or when copying; Save never writes this text back
		/// to the trigger.
		/// </summary>
		internal void SetScheduleString( string sText )
		{
			m_sScheduleString = sText;
		}

		internal bool IsDirty
		{
			get { return m_bDirty; }
			set { m_bDirty = value; }
		}

		private bool m_bDirty;

		private ScheduleType m_type;
		private string m_sScheduleString;
		private DateTime m_BeginDate;
		private DateTime m_EndDate;
		private uint m_nMinutesDuration;
		private uint m_nMinutesInterval;
		private ScheduleFlags m_rgFlags;
		private ushort m_nStartHour;
		private ushort m_nStartMinute;
		private object m_ScheduleUnion;
	}
}
