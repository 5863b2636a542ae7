using System;
using System.Runtime.InteropServices;
using TaskSchedulerEngine.Internal;
using System.Threading;

namespace TaskSchedulerEngine
{
	/// <summary>
	/// A scheduled task.
	/// </summary>
	public class Task : IDisposable
	{
		[FlagsAttribute]
		public enum TaskFlags : uint
		{
			Interactive = 0x1,
			DeleteWhenDone = 0x2,
			Disabled = 0x4,
			StartOnlyIfIdle = 0x10,
			KillOnIdleEnd = 0x20,
			DontStartIfOnBatteries = 0x40,
			KillIfGoingOnBatteries = 0x80,
			RunOnlyIfDocked = 0x100,
			Hidden = 0x200,
			RunIfConnectedToInternet = 0x400,
			RestartOnIdleResume = 0x800,
			SystemRequired = 0x1000,
			RunOnlyIfLoggedOn = 0x2000
		}

		public enum TaskPriority
		{
			RealTime = 0x00000100,
			High = 0x00000080,
			Normal = 0x00000020,
			Idle = 0x00000040
		}

		public enum TaskStatus : uint
		{
			Ready = 267008,
			Running = 267009,
			NotScheduled = 267013
		}

		public struct IdleWait
		{
			public IdleWait( ushort nIdleMinutes, ushort nDeadLineMinutes )
			{
				m_nIdleMinutes = nIdleMinutes;
				m_nDeadLineMinutes = nDeadLineMinutes;
			}

			public ushort IdleMinutes
			{
				get { return m_nIdleMinutes; }
				set { m_nIdleMinutes = value; }
			}

			public ushort DeadLineMinutes
			{
				get { return m_nDeadLineMinutes; }
				set { m_nDeadLineMinutes = value; }
			}

			private ushort m_nIdleMinutes;
			private ushort m_nDeadLineMinutes;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="sName">The task name.</param>
		/// <param name="task">The ITask COM object.</param>
		internal Task( string sName, ITask task )
		{
			// A task always needs a COM object and a non-empty name, because later lookups and
			// deletes go by name.
			if( task == null || sName == null || sName.Length == 0 )
			{
				throw new ArgumentException();
			}

			m_sName = sName;
			m_task = task;
			m_settings = new TaskSettings();
			m_schedules = new TaskScheduleCollection();
		}

		/// <summary>
		/// The task name.
		/// </summary>
		public string Name
		{
			get { return m_sName; }
		}

		/// <summary>
		/// The task settings.
		/// </summary>
		public TaskSettings Settings
		{
			get { return m_settings; }
		}

		/// <summary>
		/// A collection with all the task schedules.
		/// </summary>
		public TaskScheduleCollection Schedules
		{
			get { return m_schedules; }
		}
		
		/// <summary>
		/// True if the task has been deleted.
		/// </summary>
		public bool IsDeleted
		{
			get { return m_bDeleted; }
		}

		/// <summary>
		/// Gets the current task status.
		/// </summary>
		public TaskStatus Status
		{
			get
			{ 
				uint status;
				// The raw status is cast directly, so codes other than the three listed members
				// come back as unnamed enum values.
				m_task.GetStatus( out status );
				return (TaskStatus)status;
			}
		}

		/// <summary>
		/// Creates a schedule for the task.
		/// </summary>
		public TaskSchedule CreateSchedule()
		{
			CheckTaskState();

			ushort nTrigger;
			ITaskTrigger trigger;

			// Create a new trigger
			m_task.CreateTrigger( out nTrigger, out trigger );

			// Create a new schedule and add it to the schedule collection
			TaskSchedule schedule = new TaskSchedule( trigger, nTrigger );
			Schedules.Add( schedule );

			return schedule;
		}

		/// <summary>
		/// Runs the task.
		/// </summary>
		public void Run()
		{
			CheckTaskState();

			// Task changes won't take effect until they are saved.
			Save();

			m_task.Run();
		}

		/// <summary>
		/// Stops the task.
		/// </summary>
		public void Terminate()
		{
			CheckTaskState();

			// Terminate is only sent while the service reports Running; in any other state the
			// call does nothing.
			if( Status == TaskStatus.Running )
			{
				m_task.Terminate();
			}
		}
		
		///	<summary>
		///	Gets the task's exit code.
		/// </summary>
		public uint GetExitCode()
		{
			CheckTaskState();

			uint nExitCode;
			m_task.GetExitCode( out nExitCode );

			return nExitCode;
		}

		/// <summary>
		/// Compares 2 tasks.
		/// </summary>
		public bool Equals( Task task )
		{
			if( task == null || task.IsDeleted )
			{
				throw new ArgumentException();
			}

			CheckTaskState();

			// Tasks match by reference or by name. The name test is case-sensitive, so "Backup"
			// and "backup" differ.
			return Object.Equals( this, task ) || task.Name.Equals(this.Name);
		}

		/// <summary>
		/// Loads the contents of this task.
		/// </summary>
		internal void Load()
		{
			CheckTaskState();

			// Any failure while reading disposes the task, which marks it deleted. The exception
			// is swallowed, so callers must check IsDeleted afterwards.
			try
			{
				LoadSettings();
				LoadSchedules();
			}
			catch
			{
				Dispose();
			}
		}

		/// <summary>
		/// Saves the changes made to this task.
		/// </summary>
		internal void Save()
		{
			CheckTaskState();

			// Both dirty flags are read before saving, because SaveSettings and SaveSchedules
			// clear them and the persist step below would otherwise be skipped.
			bool bChanged = false;

			bChanged |= Settings.IsDirty;
			bChanged |= Schedules.IsDirty;

			if( Settings.IsDirty ) 
			{ 
				SaveSettings(); 
			}

			if( Schedules.IsDirty ) 
			{
				SaveSchedules(); 
			}

			// If any of the settings has been changed we must persist the file so the changes take effect.
			if( bChanged )
			{
				((IPersistFile)m_task).Save( null, true );
			}
		}

		/// <summary>
		/// Loads the task settings.
		/// </summary>
		private void LoadSettings()
		{
			string sBuf;
			m_task.GetApplicationName( out sBuf );
			Settings.ApplicationName = sBuf;

			sBuf = null;
			m_task.GetWorkingDirectory( out sBuf );
			Settings.WorkingDirectory = sBuf;

			sBuf = null;
			m_task.GetParameters( out sBuf );
			Settings.Parameters = sBuf;

			sBuf = null;
			m_task.GetComment( out sBuf );
			Settings.Comment = sBuf;

			sBuf = null;
			m_task.GetCreator( out sBuf );
			Settings.Creator = sBuf;

			ushort usBuf, usBuf2;
			uint uiBuf;

			m_task.GetMaxRunTime( out uiBuf );
			Settings.MaxRunTimes = uiBuf;

			m_task.GetPriority( out uiBuf );
			Settings.Priority = (TaskPriority)uiBuf;

			m_task.GetFlags( out uiBuf );
			Settings.Flags = (TaskFlags)uiBuf;

			sBuf = null;
			try
			{
				m_task.GetAccountInformation( out sBuf );
			}
			catch( COMException )
			{
				// SCHED_E_ACCOUNT_INFORMATION_NOT_SET: the task has no account.
			}

			// An empty name is the SYSTEM account; the user name then stays empty.
			if( sBuf != null && sBuf.Length > 0 )
			{
				Settings.UserName = sBuf;
			}

			byte[] rgUserData;
			// The length reported by the call is discarded; the array carries its own size.
			m_task.GetWorkItemData( out usBuf, out rgUserData );
			Settings.WorkItemData = rgUserData;

			m_task.GetIdleWait( out usBuf, out usBuf2 );
			Settings.IdleWait = new IdleWait( usBuf, usBuf2 );

			double fVarTime;
			
			SYSTEMTIME st;
			m_task.GetMostRecentRunTime( out st );
			// DateTime has no SYSTEMTIME constructor, so the time goes through an OLE automation
			// date.
			TaskSchedulerConsts.SystemTimeToVariantTime( ref st, out fVarTime );
			Settings.MostRecentRunTime = DateTime.FromOADate( fVarTime );

			m_task.GetNextRunTime( out st );
			TaskSchedulerConsts.SystemTimeToVariantTime( ref st, out fVarTime );
			Settings.NextRunTime = DateTime.FromOADate( fVarTime );

			// The assignments above may mark the settings dirty, so the flag is cleared to show
			// that the loaded state matches the job.
			Settings.IsDirty = false;
		}
		
		/// <summary>
		/// Saves the task settings.
		/// </summary>
		private void SaveSettings()
		{
			if( Settings.IsDirty )
			{
				m_task.SetApplicationName( Settings.ApplicationName );
				m_task.SetWorkingDirectory( Settings.WorkingDirectory );
				m_task.SetParameters( Settings.Parameters );
				m_task.SetComment( Settings.Comment );
				m_task.SetCreator( Settings.Creator );
				m_task.SetMaxRunTime( Settings.MaxRunTimes );
				m_task.SetPriority( (uint)Settings.Priority );
				m_task.SetFlags( (uint)Settings.Flags );
				m_task.SetAccountInformation( Settings.UserName, Settings.Password );

				if( Settings.WorkItemData != null )
				{
					// The length is narrowed to ushort, so an array of 65536 bytes would be
					// reported as length 0.
					m_task.SetWorkItemData( (ushort)Settings.WorkItemData.Length, Settings.WorkItemData );
				}

				m_task.SetIdleWait( Settings.IdleWait.IdleMinutes, Settings.IdleWait.DeadLineMinutes );

				Settings.IsDirty = false;
			}
		}

		/// <summary>
		/// Loads all the task schedules.
		/// </summary>
		private void LoadSchedules()
		{
			ushort nSchedsCounter;
			m_task.GetTriggerCount( out nSchedsCounter );

			for( ushort i = 0; i < nSchedsCounter; ++i )
			{
				ITaskTrigger trigger;
				// The loop index is also the trigger number stored in the schedule, so the
				// schedules stay in the service's trigger order.
				m_task.GetTrigger( i, out trigger );

				TaskSchedule schedule = new TaskSchedule( trigger, i );
				schedule.Load();

				Schedules.Add( schedule );
			}
		}

		/// <summary>
		/// Saves all the task schedules.
		/// </summary>
		private void SaveSchedules()
		{
			foreach( TaskSchedule schedule in Schedules )
			{
				schedule.Save();
			}
		}

		/// <summary>
		/// Tells us if this task is a valid one.
		/// </summary>
		private void CheckTaskState()
		{
			if( IsDeleted )
			{
				throw new InvalidOperationException( TaskSchedulerConsts.s_ResMgr.GetString("ERR_TASK_DELETED", Thread.CurrentThread.CurrentUICulture) );
			}
		}

		/// <summary>
		/// Releases the task and its schedules.
		/// </summary>
		public void Dispose()
		{
			// Dispose runs only once. Afterwards the task counts as deleted, and every call that
			// goes through CheckTaskState throws InvalidOperationException.
			if( !m_bDeleted )
			{
				m_task = null;
				// Clearing the collection also disposes each schedule and drops its trigger.
				m_schedules.Clear();
				m_schedules = null;
				m_settings = null;
				m_bDeleted = true;
				GC.SuppressFinalize( this );
			}
		}

		TaskSettings			m_settings;
		TaskScheduleCollection	m_schedules;
		ITask					m_task;
		string					m_sName;
		bool					m_bDeleted;
	}
}
