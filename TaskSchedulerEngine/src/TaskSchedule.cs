/*
 * Wraps one Task Scheduler trigger of a Task, moving its fields between the native TASK_TRIGGER
 * structure and a ScheduleSettings object. Task creates these objects; Task.LoadSchedules calls
 * Load, which fills the settings and clears the dirty flag its own setter calls raised.
 * Task.SaveSchedules calls Save, which writes every field back in one SetTrigger call, and only
 * while that flag is set. The type-specific part travels as a boxed Daily, Weekly, MonthlyDate or
 * MonthlyDOW struct in ScheduleSettings.ScheduleUnion.
 */
using System;
using System.Runtime.InteropServices;
using TaskSchedulerEngine.Internal;

namespace TaskSchedulerEngine
{
	/// <summary>
	/// A schedule of a task.
	/// </summary>
	public class TaskSchedule : IDisposable
	{
		/// <summary>
		/// Load and Save cast this enum directly to and from TASK_TRIGGER_TYPE, so member order
		/// fixes each value: Once is 0, Weekly 2, AtLogon 7; reordering breaks the mapping.
		/// </summary>
		[FlagsAttribute]
		public enum ScheduleType
		{
			Once,
			Daily,
			Weekly,
			MonthlyDate,
			MonthlyDoW,
			OnIdle,
			AtSystemStart,
			AtLogon
		}

		/// <summary>
		/// Cast straight to and from TASK_TRIGGER.rgFlags, so values combine as bits:
		/// HasEndDate|Disabled is 0x1|0x4 = 0x5.
		/// </summary>
		[FlagsAttribute]
		public enum ScheduleFlags : uint
		{
			HasEndDate = 0x1,
			Disabled = 0x4,
			KillAtDurationEnd = 0x2
		}

		/// <summary>
		/// Numbering starts at 1, so Last is 5.
		/// </summary>
		public enum WeekNumber
		{
			First = 1,
			Second,
			Thrid,
			Fourth,
			Last
		}

		/// <summary>
		/// Bits for the ushort day masks in Weekly and MonthlyDOW: Monday|Friday is 0x2|0x20 =
		/// 0x22.
		/// </summary>
		[FlagsAttribute]
		public enum DaysOfWeek : ushort
		{
			Sunday = 0x1,
			Monday = 0x2,
			Tuesday = 0x4,
			Wednesday = 0x8,
			Thursday = 0x10,
			Friday = 0x20,
			Saturday = 0x40,
		}

		/// <summary>
		/// Bits for the ushort month masks in MonthlyDate and MonthlyDOW: January|December is
		/// 0x1|0x800 = 0x801.
		/// </summary>
		[FlagsAttribute]
		public enum Months
		{
			January = 0x1,
			February = 0x2,
			March = 0x4,
			April = 0x8,
			May = 0x10,
			June = 0x20,
			July = 0x40,
			August = 0x80,
			September = 0x100,
			October = 0x200,
			November = 0x400,
			December = 0x800
		}

		/// <summary>
		/// Each struct below copies one member of TRIGGER_TYPE_UNION through its internal
		/// constructor during Load, and GetTypeUnionFromObject reads it back field by field during
		/// Save.
		/// </summary>
		public struct Daily
		{
			internal Daily( DAILY d )
			{
				m_nDaysInterval = d.DaysInterval;
			}
			
			public ushort DaysInterval
			{
				get { return m_nDaysInterval; }
				set { m_nDaysInterval = value; }
			}

			private ushort m_nDaysInterval;
		}

		public struct Weekly
		{
			internal Weekly( WEEKLY w )
			{
				m_nWeeksInterval = w.WeeksInterval;
				m_nDaysOfTheWeek = w.rgfDaysOfTheWeek;
			}

			public ushort WeeksInterval
			{
				get { return m_nWeeksInterval; }
				set { m_nWeeksInterval = value; }
			}

			public ushort DaysOfTheWeek
			{
				get { return m_nDaysOfTheWeek; }
				set { m_nDaysOfTheWeek = value; }
			}

			private ushort m_nWeeksInterval;
			private ushort m_nDaysOfTheWeek;
		}

		public struct MonthlyDate
		{
			internal MonthlyDate( MONTHLYDATE md )
			{
				m_nDays = md.rgfDays;
				m_nMonths = md.rgfMonths;
			}

			public uint Days
			{
				get { return m_nDays; }
				set { m_nDays = value; }
			}

			public ushort Months
			{
				get { return m_nMonths; }
				set { m_nMonths = value; }
			}

			private uint m_nDays;
			private ushort m_nMonths;
		}

		public struct MonthlyDOW
		{
			internal MonthlyDOW( MONTHLYDOW mdw )
			{
				m_nDaysOfTheWeek = mdw.rgfDaysOfTheWeek;
				m_nMonths = mdw.rgfMonths;
				m_nWhichWeek = mdw.wWhichWeek;
			}

			public ushort WhichWeek
			{
				get { return m_nWhichWeek; }
				set { m_nWhichWeek = value; }
			}

			public ushort DaysOfTheWeek
			{
				get { return m_nDaysOfTheWeek; }
				set { m_nDaysOfTheWeek = value; }
			}

			public ushort Months
			{
				get { return m_nMonths; }
				set { m_nMonths = value; }
			}

			private ushort m_nWhichWeek;
			private ushort m_nDaysOfTheWeek;
			private ushort m_nMonths;
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="trigger">The ITaskTrigger object</param>
		/// <param name="nTrigger">The trigger number associated.</param>
		internal TaskSchedule( ITaskTrigger trigger, ushort nTrigger )
		{
			if( trigger == null )
			{
				throw new ArgumentNullException();
			}

			m_nTrigger = nTrigger;
			m_trigger = trigger;
			// A new ScheduleSettings starts dirty, so a schedule made by Task.CreateSchedule is
			// written on the next Save even if no setting changes.
			m_settings = new ScheduleSettings();
		}

		/// <summary>
		/// Loads schedule attributes.
		/// </summary>
		internal void Load()
		{
			string buf;
			m_trigger.GetTriggerString( out buf );
			Settings.SetScheduleString( buf );

			TASK_TRIGGER task;
			m_trigger.GetTrigger( out task );

			Settings.MinutesDuration = task.MinutesDuration;
			Settings.MinutesInterval = task.MinutesInterval;
			Settings.Flags = (TaskSchedule.ScheduleFlags)task.rgFlags;
			Settings.Type = (ScheduleType)task.TriggerType;

			Settings.ScheduleUnion = GetObjectFromTypeUnion( task.TriggerType, task.TypeUnion );

			// A zero date part leaves BeginDate at its default, DateTime.MinValue, instead of
			// making the DateTime constructor throw on month or day 0.
			if( task.wBeginYear != 0 && task.wBeginMonth != 0 && task.wBeginDay != 0 )
			{
				Settings.BeginDate = new DateTime( task.wBeginYear, task.wBeginMonth, task.wBeginDay );
			}

			if( task.wEndYear != 0 && task.wEndMonth != 0 && task.wEndDay != 0 )
			{
				Settings.EndDate = new DateTime( task.wEndYear, task.wEndMonth, task.wEndDay );
			}

			Settings.StartHour = task.wStartHour;
			Settings.StartMinute = task.wStartMinute;

			// The setter calls above raised IsDirty for every changed value; clearing it marks the
			// loaded state as already saved.
			Settings.IsDirty = false;
		}

		/// <summary>
		/// Saves the schedule settings.
		/// </summary>
		internal void Save()
		{
			// Changing only ScheduleUnion does not raise IsDirty, because its setter leaves the
			// flag alone, so such a change is written only together with another setting.
			if( Settings.IsDirty )
			{
				TASK_TRIGGER task;
				// The struct is declared without new, so every field must be assigned before it is
				// passed by ref.
				task.cbTriggerSize = (ushort)Marshal.SizeOf( typeof(TASK_TRIGGER) );
				task.Reserved1 = 0;
				task.Reserved2 = 0;
				task.wRandomMinutesInterval = 0;
				task.MinutesDuration = Settings.MinutesDuration;
				task.MinutesInterval = Settings.MinutesInterval;
				task.rgFlags = (uint)Settings.Flags;
				task.TriggerType = (TASK_TRIGGER_TYPE)Settings.Type;
				task.TypeUnion = GetTypeUnionFromObject( Settings.Type );
				// An unset date is DateTime.MinValue and is written as year 1, month 1, day 1,
				// which Load reads back as the same value.
				task.wBeginDay = (ushort)Settings.BeginDate.Day;
				task.wBeginMonth = (ushort)Settings.BeginDate.Month;
				task.wBeginYear = (ushort)Settings.BeginDate.Year;
				task.wEndDay = (ushort)Settings.EndDate.Day;
				task.wEndMonth = (ushort)Settings.EndDate.Month;
				task.wEndYear = (ushort)Settings.EndDate.Year;
				task.wStartHour = Settings.StartHour;
				task.wStartMinute = Settings.StartMinute;

				m_trigger.SetTrigger( ref task );

				Settings.IsDirty = false;
			}
		}

		/// <summary>
		/// Builds the schedule data object for a trigger type.
		/// </summary>
		/// <param name="type">The trigger type.</param>
		/// <param name="uni">The raw trigger data.</param>
		/// <returns>The schedule data, or null if the type carries none.</returns>
		private object GetObjectFromTypeUnion( TASK_TRIGGER_TYPE type, TRIGGER_TYPE_UNION uni )
		{
			// Once, OnIdle, AtSystemStart and AtLogon match no case and return null.
			object obj = null;

			switch( type )
			{
				case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_DAILY:
					obj = new Daily(uni.Daily);
					break;

				case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_MONTHLYDATE:
					obj = new MonthlyDate(uni.MonthlyDate );
					break;

				case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_MONTHLYDOW:
					obj = new MonthlyDOW(uni.MonthlyDOW);
					break;

				case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_WEEKLY:
					obj = new Weekly(uni.Weekly);
					break;
			}

			return obj;
		}

		/// <summary>
		/// Builds the raw trigger data from the schedule data object.
		/// </summary>
		/// <param name="type">The schedule type.</param>
		/// <returns>The raw trigger data.</returns>
		private TRIGGER_TYPE_UNION GetTypeUnionFromObject( ScheduleType type )
		{
			// For the four typed schedules, ScheduleUnion must hold a boxed struct of the matching
			// type: unboxing throws InvalidCastException for another struct and
			// NullReferenceException for null. Other types leave the union all zeros.
			TRIGGER_TYPE_UNION uni = new TRIGGER_TYPE_UNION();

			switch( type )
			{
				case ScheduleType.Daily:
					Daily daily = (Daily)Settings.ScheduleUnion;
					uni.Daily.DaysInterval = daily.DaysInterval;
					break;

				case ScheduleType.MonthlyDate:
					MonthlyDate monthly = (MonthlyDate)Settings.ScheduleUnion;
					uni.MonthlyDate.rgfDays = monthly.Days;
					uni.MonthlyDate.rgfMonths = monthly.Months;
					break;

				case ScheduleType.MonthlyDoW:
					MonthlyDOW mDOW = (MonthlyDOW)Settings.ScheduleUnion;
					uni.MonthlyDOW.rgfDaysOfTheWeek = mDOW.DaysOfTheWeek;
					uni.MonthlyDOW.rgfMonths = mDOW.Months;
					uni.MonthlyDOW.wWhichWeek = mDOW.WhichWeek;
					break;

				case ScheduleType.Weekly:
					Weekly weekly = (Weekly)Settings.ScheduleUnion;
					uni.Weekly.rgfDaysOfTheWeek = weekly.DaysOfTheWeek;
					uni.Weekly.WeeksInterval = weekly.WeeksInterval;
					break;
			}

			return uni;
		}

		/// <summary>
		/// The schedule settings.
		/// </summary>
		public ScheduleSettings Settings
		{
			get { return m_settings; }
		}

		/// <summary>
		/// The trigger number of this schedule.
		/// </summary>
		public ushort ID
		{
			get { return m_nTrigger; }
		}

		/// <summary>
		/// Disposes all resources.
		/// </summary>
		public void Dispose()
		{
			// The flag makes repeated calls harmless; TaskScheduleCollection.Clear calls this for
			// each schedule. Afterwards Settings returns null.
			if( !m_bDisposed )
			{
				m_settings = null;
				m_trigger = null;
				m_bDisposed = true;
				GC.SuppressFinalize( this );
			}
		}

		private ScheduleSettings m_settings;
		private ITaskTrigger m_trigger;
		private ushort m_nTrigger;
		private bool m_bDisposed;
	}
}
