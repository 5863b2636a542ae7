/*
 * Defines the value types that describe a task schedule (monthly, weekly and idle patterns, plus
 * advanced, completion, idle and power settings), and the contract of a dialog that edits a
 * collection of such schedules and reports validity and trigger choices. The structs are plain
 * field holders with no logic of their own.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Quest.SharePoint.UI.Controls
{
	/// <summary>
	/// ComVisible(false) hides this type from COM; AdvancedSettings and the later settings structs
	/// carry no attribute and keep the assembly default.
	/// </summary>
	[ComVisible(false)]
	public enum Months
	{
		January = 1,
		February = 2,
		March = 3,
		April = 4,
		May = 5,
		June = 6,
		July = 7,
		August = 8,
		September = 9,
		October = 10,
		November = 11,
		December = 12
	}

	[ComVisible(false)]
	public enum WeekNumber
	{
		First = 1,
		Second = 2,
		Third = 3,
		Fourth = 4,
		Last = 5
	}
	[ComVisible(false)]
	public struct Monthly
	{
		public bool IsDate;
		public int DayNumber;
		
		public DayOfWeek WeekDay;
		public WeekNumber weekNumber;
		/// <summary>
		/// An array field of a struct is a reference, so copying a Monthly value shares the same
		/// Months array.
		/// </summary>
		public Months[] Months;
	}
	[ComVisible(false)]
	public struct Weekly
	{
		public int NumberOfWeek;
		
		/// <summary>
		/// As with Monthly.Months, copies of a Weekly value share one Days array.
		/// </summary>
		public DayOfWeek[] Days;
	}

	[ComVisible(false)]
	public struct Idle
	{
		public int IdleMinutes;
	}

	public struct AdvancedSettings 
	{
		public DateTime	StartDate;
		
		public bool IsEndDate;
		public DateTime EndDate;

		public bool IsRepeatTask;
		public int RepeatTime;
		public bool RepeatTimeIsMinutes;
		public int Duration;

		public bool StopIfStillRunning;
	}

	public struct TaskCompletedSettings 
	{
		public bool DeleteIfNotScheduledAgain;	
		public bool StopIfRunsSomeTime;
		public int Hours;
		public int Minutes;
	}
	public struct IdleTimeSettings 
	{
		public bool StopIfCeasesToBeIdle;	
		public bool StartIfIdleSomeTime;
		public int Minutes;
		public int UpToMinutes;
	}
	public struct PowerSettings 
	{
		public bool WakeForTask;
		public bool StopIfBatteryBegins;
		public bool DontStartOnBatteries;
	}

	public interface ISchedulingDialog 
	{
		/// <summary>
		/// The collection is untyped; its items are not constrained by this contract.
		/// </summary>
		ICollection Schedules
		{get;set;}
		ICollection SchedulesStrings
		{get;}

		string TaskName {get;set;}

		bool IsValid {get;}
		
		bool IsAdvanced
		{get;set;}
		bool IsMultiplyVisible
		{get;set;}

		bool IsMultiply
		{get;set;}
		bool IsUseWhenLogon
		{get;set;}
		bool IsUseWhenStartup
		{get;set;}
		bool IsUseWhenIdle
		{get;set;}
		bool IsTaskNotScheduled
		{get;}

		/// <summary>
		/// Returns the Windows Forms DialogResult of the modal dialog.
		/// </summary>
		DialogResult ShowDialog();
	}
}
